/*
 * Runs each block of audio samples through one shared FFT stage, then lets the AA measurement
 * object derive its results from that FFT. The BB and CC objects do the same when they exist and
 * their nominal frequency in the options is positive. W01_AllocaDspDeiDut hands the options object
 * to every measurement object it creates, so all of them read the same settings. The AA object's
 * estimate of the true sample rate is fed back for the next block. Resets cascade to the
 * measurement objects and do nothing while BloccaIReset is set. The Z_ methods push a known sine
 * through this path and write any deviations to Trace.
 */
using System;
using System.Diagnostics;

using ZENVELIA;

namespace JALROBEX
{
	class GT_DSP
	{
		private const double VAL_DB_MINIMO = -199;

		/// <summary>
		/// The options object must exist before W01_AllocaDspDeiDut runs, because allocation reads
		/// the nominal frequencies and hands the options object to each measurement object.
		/// </summary>
		public GT_DSP()
		{
			MOD_OpzDsp = new GT_DSP_Opzioni();
			W01_AllocaDspDeiDut();
			MOD_DspFft = new GT_DSP_FFT();
		}

		private GT_DSP_DUT MOD_DspDutAA;
		public GT_DSP_DUT DspDutAA 
		{
			get { return MOD_DspDutAA; }
			set { MOD_DspDutAA = value; }
		}

		private GT_DSP_DUT MOD_DspDutBB;
		public GT_DSP_DUT DspDutBB 
		{
			get { return MOD_DspDutBB; }
			set { MOD_DspDutBB = value; }
		}

		private GT_DSP_DUT MOD_DspDutCC;
		public GT_DSP_DUT DspDutCC 
		{
			get { return MOD_DspDutCC; }
			set { MOD_DspDutCC = value; }
		}

		private GT_DSP_FFT MOD_DspFft;
		public GT_DSP_FFT DspFft 
		{
			get { return MOD_DspFft; }
			set { MOD_DspFft = value; }
		}

		private GT_DSP_Opzioni MOD_OpzDsp;
		public GT_DSP_Opzioni OpzDsp 
		{
			get { return MOD_OpzDsp; }
			set { MOD_OpzDsp = value; }
		}

		private bool MOD_BloccaIReset;
		public bool BloccaIReset 
		{
			get { return MOD_BloccaIReset; }
			set { MOD_BloccaIReset = value; }
		}

		/// <summary>
		/// The negative start value makes W01_AllocaDspDeiDut take FreqDutNomAA from the options on
		/// first allocation.
		/// </summary>
		private double MOD_FreqDutNom = -999999;
		public double FreqDutNom
		{
			get { return MOD_FreqDutNom; }
			set 
			{ 
				// The setter accepts 0, or a value from 20 to 96000 that is also below SRNom/2 -
				// 100. Any other value is ignored and the old one is kept. With SRNom 48000 the
				// limit is 23900, so 23899 is accepted and 24000 is not.
				if (    (value == 0) 
					||(   (value >= 20) 
						&&(value <= 96000) 
						&&(value < (SRNom/2) - 100) )  )
				{
					MOD_FreqDutNom = value;
				}
			}
		}

		private string MOD_NomeDevAudioInp = "";
		public string NomeDevAudioInp
		{
			get { return MOD_NomeDevAudioInp; }
			set { MOD_NomeDevAudioInp = value; }
		}

		private int MOD_NumCicli;
		public int NumCicli
		{ get { return MOD_NumCicli; } }

		private int MOD_NumCicliDaResetCompleto;
		private int NumCicliDaResetCompleto
		{ get { return MOD_NumCicliDaResetCompleto; } }

		private int MOD_NumCicliDaResetMedia;
		private int NumCicliDaResetMedia
		{ get { return MOD_NumCicliDaResetMedia; } }

		private int MOD_NumCicliDaResetStorici;
		private int NumCicliDaResetStorici
		{ get { return MOD_NumCicliDaResetStorici; } }

		private double MOD_SRNom = 48000;
		public double SRNom 
		{
			get { return MOD_SRNom; }
			set 
			{ 
				// Only these rates are accepted. Any other value is ignored and the previous rate
				// stays.
				if (    (value == 1500  )
					  ||(value == 2000  )
					  ||(value == 3000  )
					  ||(value == 4000  )
					  ||(value == 6000  )
					  ||(value == 8000  )
					  ||(value == 11025 )
					  ||(value == 12000 )
					  ||(value == 16000 )
					  ||(value == 22050 )
					  ||(value == 24000 )
					  ||(value == 32000 )
					  ||(value == 44100 )
					  ||(value == 48000 )
					  ||(value == 96000 ) )
				{
					MOD_SRNom = value;
				}
			}
		}

		private double MOD_SRVero = -999999999;
		public double SRVero
		{
			// When FreqCalCont is 0, every read recomputes the value as FattCalibrSrVero * SRNom
			// and stores it. Otherwise the read returns the last stored value, which
			// ElaboraDatiAudio takes from the AA object. A stored 0 falls back to SRNom.
			get 
			{ 
				if (OpzDsp.FreqCalCont == 0)
				{
					MOD_SRVero = OpzDsp.FattCalibrSrVero * SRNom;
				}

				if (MOD_SRVero == 0)
				{
					MOD_SRVero = SRNom;
				}

				return MOD_SRVero;
			}
		}

		public void ElaboraDatiAudio(Double[] inp_TabAmpDT)
		{
			MOD_NumCicli++;
			MOD_NumCicliDaResetCompleto++;
			MOD_NumCicliDaResetMedia++;
			MOD_NumCicliDaResetStorici++;

			// This seeds a calibrated rate while the stored value is still negative, as it is at
			// start. After that, the value comes from the AA object.
			if (SRVero < 0)
			{
				MOD_SRVero = (SRNom * OpzDsp.FattCalibrSrVero);
			}

			// The FFT is computed once per block, and the same result is passed to every
			// measurement object.
			DspFft.ElaboraDatiDaAudioAdFFT(inp_TabAmpDT, OpzDsp, SRVero, SRNom, NomeDevAudioInp);

			DspDutAA.ElaboraDatiFFTPerDSP(DspFft, OpzDsp);

			// The AA object's rate estimate is used by the next block's FFT. When FreqCalCont is
			// 0, the getter overwrites it instead.
			MOD_SRVero = DspDutAA.SRVero;

			//----   Campo BB
			if (    DspDutBB != null
				  &&OpzDsp.FreqDutNomBB > 0)
			{
				DspDutBB.ElaboraDatiFFTPerDSP(DspFft, OpzDsp);
			}

			//----   Campo CC
			if (    DspDutCC != null
				  &&OpzDsp.FreqDutNomCC > 0)
			{
				DspDutCC.ElaboraDatiFFTPerDSP(DspFft, OpzDsp);
			}
		}

		/// <summary>
		/// The result is twice the window's equivalent noise bandwidth, in bins, times the bin
		/// width SRNom/LenBuffer. For a bandwidth of 1.5 bins, with SRNom 48000 and LenBuffer 4096,
		/// this gives 2*1.5*11.71875 = 35.15625 Hz.
		/// </summary>
		public double RendiMinimoValOKBandaMax()
		{
			double noisebw = TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);
			return 2*noisebw * SRNom / OpzDsp.LenBuffer;
		}

		/// <summary>
		/// The average and history resets act on the current objects. W01_AllocaDspDeiDut then
		/// replaces them, so the final ResetCompleto calls act on the new objects. BB and CC need
		/// no null check here, because a positive frequency means allocation just created them.
		/// </summary>
		public void ResetCompleto()
		{
			if (BloccaIReset) { return; };
			ResetMediaFFT();
			ResetSoloDatiStorici();

			W01_AllocaDspDeiDut();

			DspDutAA.ResetCompleto();

			//----   Campo BB
			if (OpzDsp.FreqDutNomBB > 0)
			{
				DspDutBB.ResetCompleto();
			}

			//----   Campo CC
			if (OpzDsp.FreqDutNomCC > 0)
			{
				DspDutCC.ResetCompleto();
			}
			
			MOD_NumCicliDaResetCompleto = 0;
		}

		public void ResetMediaFFT()
		{
			if (BloccaIReset) { return; };

			DspDutAA.ResetMediaFFT();

			if (    DspDutBB != null
				  &&OpzDsp.FreqDutNomBB > 0)
			{
				DspDutBB.ResetMediaFFT();
			}

			if (    DspDutCC != null
				  &&OpzDsp.FreqDutNomCC > 0)
			{
				DspDutCC.ResetMediaFFT();
			}
			
			MOD_NumCicliDaResetMedia = 0;
		}

		public void ResetSoloDatiStorici()
		{
			if (BloccaIReset) { return; };

			DspDutAA.ResetSoloDatiStorici();

			if (    DspDutBB != null
				  &&OpzDsp.FreqDutNomBB > 0)
			{
				DspDutBB.ResetSoloDatiStorici();
			}

			if (    DspDutCC != null
				  && OpzDsp.FreqDutNomCC > 0)
			{
				DspDutCC.ResetSoloDatiStorici();
			}
			
			MOD_NumCicliDaResetStorici = 0;
		}

		/// <summary>
		/// MemberwiseClone copies references, so the copy shares its measurement, FFT and options
		/// objects with the original.
		/// </summary>
		public GT_DSP ShallowCopy()
		{
			return (GT_DSP)this.MemberwiseClone();
		}

		/// <summary>
		/// BloccaIReset is copied as a value when each object is created, so later changes on this
		/// object do not reach it. The options object is shared by reference. AA is always
		/// recreated. BB and CC are recreated only when their frequency is nonzero; otherwise any
		/// earlier instance stays.
		/// </summary>
		private void W01_AllocaDspDeiDut()
		{
			MOD_DspDutAA = new GT_DSP_DUT();

			DspDutAA.BloccaIReset = BloccaIReset;
			DspDutAA.OpzDsp = OpzDsp;

			DspDutAA.NomeDut = "AA";
			DspDutAA.SRNom = SRNom;

			if (FreqDutNom < 0)
			{
				FreqDutNom = OpzDsp.FreqDutNomAA;
			}

			if (DspDutAA.FreqDutNom < 0)
			{
				DspDutAA.FreqDutNom = FreqDutNom;
			}

			//----   Campo BB
			if (OpzDsp.FreqDutNomBB != 0)
			{
				MOD_DspDutBB = new GT_DSP_DUT();

				DspDutBB.BloccaIReset = BloccaIReset;
				DspDutBB.OpzDsp = OpzDsp;

				DspDutBB.NomeDut = "BB";
				DspDutBB.FreqDutNom = OpzDsp.FreqDutNomBB;
				DspDutBB.SRNom = SRNom;
			}

			//----   Campo CC
			if (OpzDsp.FreqDutNomCC != 0)
			{
				MOD_DspDutCC = new GT_DSP_DUT();

				DspDutCC.BloccaIReset = BloccaIReset;
				DspDutCC.OpzDsp = OpzDsp;

				DspDutCC.NomeDut = "CC";
				DspDutCC.FreqDutNom = OpzDsp.FreqDutNomCC;
				DspDutCC.SRNom = SRNom;
			}
		}

		/// <summary>
		/// SRNom passes through its setter, so a rate not in the allowed list leaves the previous
		/// rate in use for the test.
		/// </summary>
		public void Z_TEST_GT_DSP(double inp_Amp, double inp_Freq, double inp_SRNom, double inp_FattCalibrSrVero, int inp_NumElem)
		{
			Double[] tabAudioSenza = new double[inp_NumElem];

			OpzDsp.FattCalibrSrVero = inp_FattCalibrSrVero;
			OpzDsp.LenBuffer = inp_NumElem;

			SRNom = inp_SRNom;

			tabAudioSenza = Z01_RendiSinusoideDiProva(inp_Amp, inp_Freq, inp_NumElem);

			// The clone gives the direct DFT path its own copy of the samples, which the next
			// calls window and transform by reference.
			Double[] tabDatiTest = (Double[])tabAudioSenza.Clone();
			Double[] tabDatiOUT = new double[tabAudioSenza.Length];

			ElaboraDatiAudio(tabAudioSenza);
			Z00_ScriviTraceIntestazioneProva(inp_Amp, inp_Freq);

			TALROTIX.ApplicaFinestra(OpzDsp.TipoFinestra, ref tabDatiTest);

			TALROTIX.Z_TEST_CalcolaDFT(ref tabDatiTest, ref tabDatiOUT);

			// The FFT real part is compared with tabDatiTest as the windowing and DFT calls left
			// it.
			Z02_CercaDifferenze_FFT_DFT(inp_Amp, DspFft.TabRealFFT, tabDatiTest);

			Z03_ControllaMisureAmpiezza(inp_Amp);
			Z04_ControllaMisurePotenza(inp_Amp);
			Z05_ControllaMisureFrequenza(inp_Freq);
			Trace.WriteLine(" ");
		}

		private void Z00_ScriviTraceIntestazioneProva(double inp_Amp, double inp_Freq)
		{
			Trace.WriteLine(" ");
			Trace.Write("GT_DST MISURE DI TEST *---*   ");
			Trace.Write("Amp Max " + inp_Amp.ToString() + "   ");
			Trace.Write("Freq " + inp_Freq.ToString("###,##0.000 000 000 000") + " Hz   ");

			Trace.Write("Num.campioni: " + DspFft.TabDatiAudio.Length.ToString("###,##0") + "   ");
			Trace.Write("SR vero: " + SRVero.ToString("###,##0") + " S/s   ");

			Trace.WriteLine(" ");
		}

		/// <summary>
		/// The time of sample k is k/SRVero. With 1000 Hz at 48000 S/s, the phase advances by 2π/48
		/// per sample, and it starts at zero.
		/// </summary>
		public double[] Z01_RendiSinusoideDiProva(double inp_Amp, double inp_Freq, int inp_NumElem)
		{
			Random rnd = new Random();

			double durataSegnale;
			double tSec;
			double ampKK;
			double[] tabSinusoide = new double[inp_NumElem];

			double wt0;

			durataSegnale = inp_NumElem / SRVero;
			wt0 = 0;

			for (int k = 0; k < tabSinusoide.Length; k++)
			{
				tSec = durataSegnale * k / inp_NumElem;
				ampKK = inp_Amp;
				tabSinusoide[k] = ampKK * Math.Sin(wt0 + (inp_Freq * 2 * Math.PI * tSec));
			}
			return tabSinusoide;
		}

		/// <summary>
		/// A bin counts as an error when the difference exceeds 1e-7 of the amplitude, i.e. 100
		/// ppb. With amplitude 1, a difference of 2e-7 is traced as 200 ppb.
		/// </summary>
		private void Z02_CercaDifferenze_FFT_DFT(double inp_Amp, double[] inp_FFT_TabRealFFT, double[] inp_DFT_TabRealDFT)
		{
			double errAssol, errRapporto;
			double numErr = 0;

			for (int k = 0; k < inp_FFT_TabRealFFT.Length; k++)
			{
				errAssol = Math.Abs(inp_FFT_TabRealFFT[k] - inp_DFT_TabRealDFT[k]);
				errRapporto = errAssol / inp_Amp;

				if (errRapporto > (0.1 * 1e-6))
				{
					numErr++;
					Trace.WriteLine(   "ERRORI ABS " 
						             + numErr.ToString("###,##0")
									 + ",  k "
					                 + k.ToString()
					                 + ", errAbs "
					                 + errAssol.ToString()
					                 + "   FFT "
					                 + inp_FFT_TabRealFFT[k].ToString()
					                 + "   DFT "
					                 + inp_DFT_TabRealDFT[k].ToString()
					                 + ",  Rel ppb " + (1e9*errRapporto).ToString("######,##0") 
									 + ",   RAPPORTO "
									 + (inp_DFT_TabRealDFT[k] / inp_FFT_TabRealFFT[k]).ToString());
				}
			}

			if (numErr > 0)
			{
				Trace.WriteLine("Z_TEST_GT_DSP, differenza non trascurabile tra FFT e DFT, numErr = " + numErr.ToString());
			}

		}

		/// <summary>
		/// The time-domain peak must match within 1 ppm, while the FFT peak is allowed 500 ppm.
		/// With amplitude 1 and a measured 1.000002, the trace shows 2 ppm.
		/// </summary>
		private void Z03_ControllaMisureAmpiezza(double inp_Amp)
		{
			// controllo misure ampiezza
			double errAmp = Math.Abs(MOD_DspDutAA.AmpMaxAudio - inp_Amp) / inp_Amp * 1e6;
			if (errAmp > 1)
			{
				Trace.WriteLine(" Errore RendiAmpiezzaMassimaDaDatiAudio " + errAmp.ToString("######,##0.000") + " ppm");
			}

			double errAmpFft = Math.Abs(DspDutAA.RendiAmpPkDaFftLin(0, 1) - inp_Amp) / inp_Amp * 1e6;
			if (errAmpFft > 500)
			{
				Trace.WriteLine(" Errore RendiAmpiezzaMassimaDaFftLin    " + errAmpFft.ToString("######,##0.0") + " ppm");
			}
		}


		/// <summary>
		/// A sine of peak A has mean power A²/2. The errors are signed, so only measurements above
		/// the true power by more than the threshold are traced.
		/// </summary>
		private void Z04_ControllaMisurePotenza(double inp_Amp)
		{
			// controllo misure potenza
			double potVera = Math.Pow(inp_Amp, 2) / 2;

			double potDat = DspDutAA.RendiPotAudio(0, 1);
			double dErrPot = (potDat - potVera) / potVera * 1e6;
			if (dErrPot > 50)
			{
				Trace.WriteLine(" Errore RendiPotenzaDaDatiAudio        " + dErrPot.ToString("######,##0.0") + " ppm    Pot vera " + potVera.ToString() + "    Pot.Dati Audio " + potDat.ToString());
			}

			double potFft = DspDutAA.RendiPotDaFftLin(0, 1);
			double errPotFft = (potFft - potVera) / potVera * 1e6;
			if (errPotFft > 500)
			{
				Trace.WriteLine(" Errore RendiPotDaFftLin               " + errPotFft.ToString("######,##0.0") + " ppm    Pot vera " + potVera.ToString() + "    Pot.FFT " + potFft.ToString());
			}
		}

		/// <summary>
		/// The result is always traced, with the frequency error in parts per billion of the true
		/// frequency.
		/// </summary>
		private void Z05_ControllaMisureFrequenza(double inp_Freq)
		{
			double frqPic = DspDutAA.RendiFreqPkDaFft(0, 1);
			double errFrq = (frqPic - inp_Freq) / inp_Freq * 1e9;
			Trace.WriteLine(   " Freq vera " + inp_Freq.ToString("###,##0.000 000 000 000") + " Hz" 
				             + "  -  Freq picco da FFT " + frqPic.ToString("###,##0.000 000 000 000")
							 + "  -  Amp.da FFT " + DspDutAA.RendiAmpPkInDbDaFft(frqPic).ToString("##0.000 dB")
							 + "  -  Errore rel. " + errFrq.ToString("##,###,###,##0.000 000") + " ppb");
		}

	}
}
