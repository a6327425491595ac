using System;

/********************************************************
 * modulo SCounter_GrafStoria.CS
 *
 * Mostra i grafici delle storie dati
 *		La scala tempi (X) parte da zero alla partenza del SW
 *		La storia dati della semiperiodica viene ripercorsa per calcolare i grafici
 *		Si copre l'intera storia, anche se viene chiesta uua cancellazione del grafico precedente
 *
 * ***************************************/
namespace Scounter_CS
{
	/// <summary>
	/// Builds one graph window per recorded series, for each signal under test, from the history
	/// held in the DSP objects. The X axis is seconds since the first stored sample.
	/// </summary>
	internal class SCounter_GrafStoria
	{
		#region VARIABILI DI MODULO 
		/********* VARIABILI DI MODULO *************/
		const int COST_NUM_MAX_FRMGRAF = 30;
		/// <summary>
		/// Fixed pool of graph windows. Graphs requested after the pool is full are silently
		/// dropped, so raise this constant if more series are added.
		/// </summary>
		GT_NS_FRMGRAF.FrmGraf[] MOD_FrmGr = new GT_NS_FRMGRAF.FrmGraf[COST_NUM_MAX_FRMGRAF];
		/// <summary>
		/// Index of the last window handed out by AW1_MostraUnGrafico. -1 means none is used yet,
		/// and it is reset only by W92_EliminaFrmGrafEsistenti.
		/// </summary>
		int MOD_UltIndFrmGraf = -1;

		#endregion


		#region PROCEDURE GRAFICI STORICI PUBBLICHE

		/* **************************************
		 *  GRAFICI STORICI PUBBLICI
		 * *************************************/
		public void EliminaFrmGrafEsistenti()
		{
			W92_EliminaFrmGrafEsistenti(ref MOD_FrmGr);

		} // fine     public void EliminaFrmGrafEsistenti


		/// <summary>
		/// Rebuilds every graph from scratch: it closes the old windows, allocates a fresh pool and
		/// then plots AA always, BB and CC only when their nominal frequency is positive.
		/// </summary>
		public void MostraIGrafici(JALROBEX.GT_DSP inp_Dsp, SC_Opzioni inp_OpzSC)
		{
			// Closing first also resets the window index to -1. Without it the new graphs would
			// start after the stale index and could hit the pool limit at once.
			W92_EliminaFrmGrafEsistenti(ref MOD_FrmGr);

			// The pool must be refilled after closing, because the closed forms are disposed and
			// cannot be shown again.
			W91_PreparaFrmGrafVuoti(ref MOD_FrmGr);
			A_MostraGraficiConStoriaDati(inp_Dsp.DspDutAA, inp_OpzSC, ref MOD_FrmGr);
			if (inp_Dsp.OpzDsp.FreqDutNomBB > 0) A_MostraGraficiConStoriaDati(inp_Dsp.DspDutBB, inp_OpzSC, ref MOD_FrmGr);
			if (inp_Dsp.OpzDsp.FreqDutNomCC > 0) A_MostraGraficiConStoriaDati(inp_Dsp.DspDutCC, inp_OpzSC, ref MOD_FrmGr);

		} // fine		public void MostraIGrafici


		#endregion // fine procedure pubbliche smaltimento grafici storici

		#region PROCEDURE PRIVATE PER CREARE I GRAFICI

		/***********************************************
		 * PROCEDURE PRIVATE - CREA I GRAFICI STORICI
		 * *********************************************/
		private void A_MostraGraficiConStoriaDati(JALROBEX.GT_DSP_DUT inp_DspDut, SC_Opzioni inp_OpzSC, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			// The RF path is chosen only when the harmonic, the RF frequency of the signal and the
			// reference RF frequency are all positive. Otherwise the audio-frequency graphs are
			// drawn.
			bool RFUsata;
			if (inp_DspDut.OpzDsp.RFArmonicaDut > 0 && inp_DspDut.OpzDsp.RFFreqDut > 0 && inp_DspDut.OpzDsp.RFFreqRif > 0)
			{
				RFUsata = true;
			}
			else
			{
				RFUsata = false;
			}

			var localInp_DspDut = inp_DspDut; // non toccare l'input!
			// The time stamps are cut to NumCicliDaResetStorici elements so the duration matches
			// the length of the plotted series. An empty history would leave no element at index
			// 0.
			var tmpDateBBb = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStTime, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto
			if (tmpDateBBb == null || tmpDateBBb.Length == 0) return; // nessun campione storico
			int indUltimo = tmpDateBBb.Length - 1; // indice ultimo elemento
			// The X span is the last time stamp minus the first. For example, stamps 10 s apart
			// over 61 samples give 600 s.
			var tmpSec = (tmpDateBBb[indUltimo] - tmpDateBBb[0]).TotalSeconds; // ultimo campione meno primo in sec

			if (RFUsata)
			{
				A01_MostraGraficiStoriaDatiRF(inp_DspDut, inp_OpzSC, tmpSec, ref io_FrmGraf);
			}
			else
			{
				A02_MostraGraficiStoriaDatiDut(inp_DspDut, tmpSec, ref io_FrmGraf);
			}


			// The secondary graphs are added only when the option asks for the full history.
			// Otherwise only the main frequency, error and Allan graphs are shown.
			if (inp_OpzSC.MostraTuttiDatiStorici == false) { return; }


			A03_MostraGraficiStoriaDatiPocoImportanti(inp_DspDut, tmpSec, ref io_FrmGraf);

		} // fine		private void A_MostraGraficiConStoriaDati


		/// <summary>
		/// RF graphs are the mean RF frequency, its ppb error and the Allan deviation. Mean values
		/// can optionally be filtered by a minimum SINAD.
		/// </summary>
		private void A01_MostraGraficiStoriaDatiRF(JALROBEX.GT_DSP_DUT inp_DspDut, SC_Opzioni inp_OpzSC, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			var localInp_DspDut = inp_DspDut; // non toccare l'input!
			string stTag = inp_DspDut.NomeDut;

			var tabTmp = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStRFDutFreqMed, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			if (inp_OpzSC.SinadMinErrRF > 0)
			{
				// Samples are filtered using the SINAD history as the guide table. This is done
				// only when the threshold is positive, so zero disables the filter.
				tabTmp = ALRALIA.GT_STAT.ST_RendiTabPurgataDaTabGuida(tabTmp, localInp_DspDut.TabStSinad, inp_OpzSC.SinadMinErrRF); // filtro in base a SINAD
			}

			AW1_MostraUnGrafico(tabTmp, "RF, frequenza media RF del DUT " + stTag, "Freq med RF DUT in Hz", inp_DurataInSec, ref io_FrmGraf);

			//--------- valore	 ppb freq media RF ----------
			tabTmp = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStRFDutErrFreqMedPpb, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			if (inp_OpzSC.SinadMinErrRF > 0)
			{
				tabTmp = ALRALIA.GT_STAT.ST_RendiTabPurgataDaTabGuida(tabTmp, localInp_DspDut.TabStSinad, inp_OpzSC.SinadMinErrRF); // filtro in base a SINAD
			}
			AW1_MostraUnGrafico(tabTmp, "RF, errore rel.freq.media RF del DUT " + stTag, "Err.rel.freq.med.RF ppb", inp_DurataInSec, ref io_FrmGraf);

			//--------- deviaz di Allan ----------
			double tmpTauXMax, tmpTauXMin;
			// This value is the interval between acquisitions in seconds: buffer length over the
			// true sample rate. For example, 48000 samples at 48000 Hz gives 1 s.
			double SRUsato = inp_DspDut.OpzDsp.LenBuffer / inp_DspDut.SRVero;
			// The Allan graph uses the RF mean frequency and the nominal RF frequency, so the ppb
			// scale refers to the RF value, not the audio one.
			tabTmp = AW3_PreparaDeviazioneAllan(localInp_DspDut.TabStRFDutFreqMed, localInp_DspDut.NumCicliDaResetStorici, SRUsato, localInp_DspDut.RFFreqDutNom, out tmpTauXMax, out tmpTauXMin);

			// For Allan graphs the X limits are the log10 tau range returned by AW3, not the
			// elapsed time.
			AW1_MostraUnGrafico(tabTmp, "Deviazione di Allan (frequenza RF 'istantanea') DUT " + stTag, "Dev.di Allan in ppb",
				tmpTauXMax, ref io_FrmGraf, tmpTauXMin);

		}// fine		private void A01_MostraGraficiStoriaDatiRF


		private void A02_MostraGraficiStoriaDatiDut(JALROBEX.GT_DSP_DUT inp_DspDut, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			string stTag = inp_DspDut.NomeDut;
			var localInp_DspDut = inp_DspDut; // non toccare l'input!

			var tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreqMedia, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Frequenza MEDIA DUT " + stTag, "Freq media in Hz", inp_DurataInSec, ref io_FrmGraf);



			//*--------- mostra ppb freq media -----------
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreqMediaErrPpb, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Errore rel.ppb freq.media DUT " + stTag, "Err.rel.freq.med. ppb", inp_DurataInSec, ref io_FrmGraf);


			//*************** GRAFICO POTENZA *******************
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutPotInDb, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Potenza RMS DUT LOG (in dB) " + stTag, "Pot.RMS DUT in dB", inp_DurataInSec, ref io_FrmGraf);

			//*--------- deviaz di Allan ----------
			double tmpTauXMax, tmpTauXMin;
			double SRUsato = inp_DspDut.OpzDsp.LenBuffer / inp_DspDut.SRVero;
			// Here the Allan deviation uses the instantaneous frequency history, not the mean, and
			// the nominal audio frequency.
			tmpTab = AW3_PreparaDeviazioneAllan(localInp_DspDut.TabStDutFreq, localInp_DspDut.NumCicliDaResetStorici, SRUsato, localInp_DspDut.FreqDutNom, out tmpTauXMax, out tmpTauXMin);

			AW1_MostraUnGrafico(tmpTab, "Deviazione di Allan DUT " + stTag, "Dev di Allan in ppb",
				tmpTauXMax, ref io_FrmGraf, tmpTauXMin);

		}// fine		private void A02_MostraGraficiStoriaDatiDut


		private void A03_MostraGraficiStoriaDatiPocoImportanti(JALROBEX.GT_DSP_DUT inp_DspDut, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			string stTag = inp_DspDut.NomeDut;
			var localInp_DspDut = inp_DspDut; // non toccare l'input!

			//****** GRAFICO FREQ ISTANTANEA **************************
			var tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreq, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			string stTitolo = "Frequenze 'istantanea' (un gruppo di campioni) ";
			// The title warns when continuous calibration is configured together with averaging
			// over more than one cycle.
			if (localInp_DspDut.OpzDsp.FreqCalCont > 0 && localInp_DspDut.OpzDsp.NumCicliMedia > 1) stTitolo += "- CALIB CONTINUA OFF - ";
			AW1_MostraUnGrafico(tmpTab, stTitolo + "DUT " + stTag, "Freqenza DUT in Hz", inp_DurataInSec, ref io_FrmGraf);

			//******** FREQUENZA DELTA PPB DA MEDIA ULT RESET ************
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreqMediaUltResetErrorePpb, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Errore ppb freq media da ult reset DUT", "Err.freq.media UR in ppb", inp_DurataInSec, ref io_FrmGraf);

			//************ GRAFICO DELTA PPB FREQUENZA (DA FREQ NOMINALE) *******************
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreqErrPpb, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			stTitolo = "Errore ppb freq istantanea ";
			if (localInp_DspDut.OpzDsp.FreqCalCont > 0 && localInp_DspDut.OpzDsp.NumCicliMedia > 1) stTitolo += "- CALIB CONTINUA OFF - ";
			AW1_MostraUnGrafico(tmpTab, stTitolo + "DUT " + stTag, "Err.freq.ist in ppb", inp_DurataInSec, ref io_FrmGraf);

			//******** VALORE SINAD *********
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStSinad, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "SINAD DUT " + stTag, "SINAD DUT in dB", inp_DurataInSec, ref io_FrmGraf);

			//**** GRAFICO MAX AUDIO IN UNITA *********
			tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStAmpMaxAudio, localInp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Ampiezza MAX audio (MAX ADC = 1)", "Ampiezza MAX / ADC (0-1)", inp_DurataInSec, ref io_FrmGraf);

			//*** GRAFICO VALORE SAMPLE RATE PPB ERRORE ********
			A03A_GraficoErroreSampleRate(inp_DspDut, inp_DurataInSec, ref io_FrmGraf);

			//*** GRAFICO DEVIAZIONE STANDARD FREQUENZA MEDIA ********
			A03B_GraficoDevStandardFreqMedia(inp_DspDut, inp_DurataInSec, ref io_FrmGraf);

			//*** GRAFICO ERRORE ASSOLUTO FREQUENZA MEDIA AUDIO ********
			A03C_GraficoErrAssolutoFreqAudioMedia(inp_DspDut, inp_DurataInSec, ref io_FrmGraf);

		}// fine		private void A03_MostraGraficiStoriaDatiPocoImportanti


		private void A03A_GraficoErroreSampleRate(JALROBEX.GT_DSP_DUT inp_DspDut, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			// With no continuous-calibration frequency there is no sample-rate error history to
			// plot.
			if (inp_DspDut.OpzDsp.FreqCalCont == 0) return;

			var tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(inp_DspDut.TabStSRVeroErrorePpb, inp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			AW1_MostraUnGrafico(tmpTab, "Errore Sample Rate da calibr.cont.", "Errore SR in ppb", inp_DurataInSec, ref io_FrmGraf);

		} // fine		private void A03A_GraficoErroreSampleRate


		private void A03B_GraficoDevStandardFreqMedia(JALROBEX.GT_DSP_DUT inp_DspDut, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			var localInp_DspDut = inp_DspDut; // non toccare l'input!
			ALRALIA.GT_STAT tmpGtStat = new ALRALIA.GT_STAT();
			string stTag = inp_DspDut.NomeDut;
			double[] tmpTabErr;

			// This is the inverse of the RF test in A_MostraGraficiConStoriaDati. If any RF
			// parameter is zero, the audio mean frequency is used.
			if ( localInp_DspDut.OpzDsp.RFArmonicaDut == 0 || localInp_DspDut.OpzDsp.RFFreqDut == 0 || localInp_DspDut.OpzDsp.RFFreqRif == 0) //***** normale senza RF singola **********
			{
				// This graph uses NumCicliDaResetCompleto as its length, unlike the others, which
				// use NumCicliDaResetStorici.
				var tmpTabb = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStDutFreqMedia, localInp_DspDut.NumCicliDaResetCompleto); //preservo informazioni solo fino a indice giusto


				tmpGtStat.AccettaNuovaTabVal(tmpTabb);
				tmpTabErr = tmpGtStat.RendiTabDevStd();
			}
			else   //********** versione RF ************
			{
				var tmpTabb = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(localInp_DspDut.TabStRFDutFreqMed, localInp_DspDut.NumCicliDaResetCompleto); //preservo informazioni solo fino a indice giusto
  
				tmpGtStat.AccettaNuovaTabVal(tmpTabb);
				tmpTabErr = tmpGtStat.RendiTabDevStd();

			}

			AW1_MostraUnGrafico(tmpTabErr, "Dev.Standard freq media DUT " + stTag, "Dev.Std f med in ppb", inp_DurataInSec, ref io_FrmGraf);
		} // fine	private void A03B_GraficoDevStandardFreqMedia


        private void A03C_GraficoErrAssolutoFreqAudioMedia(JALROBEX.GT_DSP_DUT inp_DspDut, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
        {
			string stTag = inp_DspDut.NomeDut;
			var tmpTab = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(inp_DspDut.TabStDutFreqMedia, inp_DspDut.NumCicliDaResetStorici); //preservo informazioni solo fino a indice giusto

			ALRALIA.GT_STAT tmpGt = new ALRALIA.GT_STAT();
			tmpGt.AccettaNuovaTabVal(tmpTab);
			// Converts absolute values into differences from the nominal frequency, in Hz.
			tmpTab = tmpGt.RendiTabErroriDaTabValoriENominale(inp_DspDut.FreqDutNom);  // freq nominale - freq attuale in Hz

			AW1_MostraUnGrafico(tmpTab, "Errore assoluto freq. media DUT " + stTag, "Err ass f med Hz", inp_DurataInSec, ref io_FrmGraf);

		} // fine	private void A03C_GraficoErrAssolutoFreqAudioMedia


		#endregion // fine procedure private aggiornamento grafici



		#region PROCEDURE PRIVATE PARAMETRIZZATE MOSTRA GRAFICO E SIMILI

		/// <summary>
		/// Takes the next free window from the pool and shows one series in it. When the pool is
		/// exhausted, the call returns without doing anything.
		/// </summary>
		private void AW1_MostraUnGrafico(double[] inp_TabY, string inp_Titolo, string inp_DescrY, double inp_DurataInSec, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf, double inp_XValMin = 0)
		{
			if (MOD_UltIndFrmGraf + 1 >= io_FrmGraf.Length) return;

			MOD_UltIndFrmGraf++;

			var localFrm = io_FrmGraf[MOD_UltIndFrmGraf];

			localFrm.Text = System.Windows.Forms.Application.ProductName + " - " + inp_Titolo;
			localFrm.DescrX = "Tempo in sec";
			localFrm.DescrY = inp_DescrY;

			// The graph type is detected from the title text. Any title containing "Allan"
			// switches both axes to a log scale, so keep that word in Allan titles.
			if (inp_Titolo.Contains("Allan"))  // è deviaz di Allan
			{
				localFrm.GraGt.LegXIsLog = true;
				localFrm.GraGt.LegYIsLog = true;

				localFrm.DescrX = "Tau in sec";
			}
			localFrm.TabY = inp_TabY;
			localFrm.Title = inp_Titolo;
			localFrm.XValMax = inp_DurataInSec;
			localFrm.XValMin = inp_XValMin; // valore 0 è minimo


			//******* COLORI FORM GRAFICO DI SFONDO ******
			if (inp_Titolo.Contains("DUT AA")) localFrm.GraGt.OpzGraf.ColSfondo = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
			if (inp_Titolo.Contains("DUT BB")) localFrm.GraGt.OpzGraf.ColSfondo = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_BB;
			if (inp_Titolo.Contains("DUT CC")) localFrm.GraGt.OpzGraf.ColSfondo = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_CC;

			// A Y label containing "ppb" selects an orange max colour. All other labels get
			// yellow.
			if (inp_DescrY.Contains("ppb"))
				localFrm.ColMax = System.Drawing.Color.Orange;
			else
				localFrm.ColMax = System.Drawing.Color.Yellow;

			localFrm.Show();
			// The graph must be drawn after Show, as the existing note requires.
			localFrm.DisegnaGrafico();  // dopo lo show!


			localFrm = null;
			// Lets the new window paint before the next graph is created in the same loop.
			System.Windows.Forms.Application.DoEvents();

		} // fine		private void AW1_MostraUnGrafico


		/// <summary>
		/// Sets overlay series on the next window to be used, which is MOD_UltIndFrmGraf + 1. It
		/// must therefore run before the AW1 call that consumes that slot. Each later table is set
		/// only when the earlier ones are non-null.
		/// </summary>
		private void AW2_PreparaSovrapposizioneGrafico(double[] inp_TabY_2, double[] inp_TabY_3, double[] inp_TabY_4, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			if (inp_TabY_2 == null) return;

			var localFrm = io_FrmGraf[MOD_UltIndFrmGraf + 1];
			localFrm.TabY_2 = inp_TabY_2;
			if (inp_TabY_3 == null) return;
			localFrm.TabY_3 = inp_TabY_3;
			if (inp_TabY_4 == null) return;
			localFrm.TabY_4 = inp_TabY_4;
			return;

		} // fine		private void AW2_PreparaSovrapposizioneGrafico

		/// <summary>
		/// Returns log10 of the Allan deviation in ppb for each tau, and gives the log10 tau range
		/// as X limits. An empty result from RendiDatiAllan would fail at index 0.
		/// </summary>
		private double[] AW3_PreparaDeviazioneAllan(double[] inp_TabFreqIst, int inp_IndUltElemOK, double inp_Interv, double inp_Freq, out double out_MaxValX, out double out_MinValX)
		{
			ALRALIA.GT_STAT gts = new ALRALIA.GT_STAT();
			var localinp_TabFreqIst = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(inp_TabFreqIst, inp_IndUltElemOK); //preservo informazioni solo fino a indice giusto

			gts.TabValori = localinp_TabFreqIst;
			var tmpStruc = gts.RendiDatiAllan(inp_Interv);  // con il ritardo di interv tra acq
			double[] tmpTab = new double[tmpStruc.Length];
			int I;
			for (I = 0; I < tmpTab.Length; I++)
			{
				// log10(dev / nominal * 1e9) = log10(dev) - log10(nominal) + 9. For example, a dev
				// of 0.001 Hz at 1000 Hz gives -3 - 3 + 9 = 0, which is 1 ppb.
				tmpTab[I] = tmpStruc[I].AllanDevLog - Math.Log10(inp_Freq) + 9; // log10 deviaz Allan - logaritmo di nominale + 9, log di nM diviso nominale in ppb
			}

			out_MinValX = tmpStruc[0].AllanTauLog;
			out_MaxValX = tmpStruc[tmpStruc.Length - 1].AllanTauLog;
			return tmpTab;

		} // private void AW3_PreparaDeviazioneAllan(





		#endregion // fine procedure private aggiornamento grafici


		#region PROCEDURE PRIVATE AUTONOME

		private void W91_PreparaFrmGrafVuoti(ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			int I;

			for (I = 0; I < io_FrmGraf.Length; I++)
			{
				io_FrmGraf[I] = new GT_NS_FRMGRAF.FrmGraf();
			}


		} // fine		private void W91_PreparaFrmGrafVuoti

		private void W92_EliminaFrmGrafEsistenti(ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
		{
			// Slots that were never filled are null and are skipped.
			foreach (System.Windows.Forms.Form ff in io_FrmGraf)
			{
				if (ff != null)
				{
					ff.Close();
					ff.Dispose();
				}
			}
			// Resetting the index here keeps the index and the pool in step for the next
			// MostraIGrafici.
			MOD_UltIndFrmGraf = -1;
		} // fine		private void W92_EliminaFrmGrafEsistenti(


		#endregion // fine procedure private autonome

	} // fine		internal class SCounter_GrafStoria
} // fine NAMESPACE SCOUNTER CS
