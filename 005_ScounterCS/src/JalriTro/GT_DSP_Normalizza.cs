/*
 * Applies a per-bin amplitude correction to an FFT spectrum, taken from a text file named after
 * the nominal sample rate and the input device. It can also write such a file from a measured
 * spectrum in dB. RendiFftAmpNorm loads and checks the file and turns its dB rows into one linear
 * coefficient per bin. It keeps that table until the spectrum length, the rate or the file's write
 * time changes, and multiplies the spectrum by it. On a missing or faulty file the spectrum is
 * returned unchanged and RendiSeNormalizziFFT reports false. Both public entries require
 * SampleRateNom and NomeDeviceInp to be set first.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace JalriTro 
{
	class GT_DSP_Normalizza 
	{
		private const string CRLF = "\r\n";
		/// <summary>
		/// A file is written only for spectra of at most MAX_LEN_BUFFER/2 = 2048 bins.
		/// </summary>
		private const int MAX_LEN_BUFFER = 4096;

		/// <summary>
		/// This holds the outcome of the latest RendiFftAmpNorm call: true only when a correction
		/// table was applied.
		/// </summary>
		private static bool MOD_NormalizzoFFT = false;

		private static string MOD_NomeDeviceInp = "";
		public static string NomeDeviceInp 
		{
			get { return MOD_NomeDeviceInp; }
			set { MOD_NomeDeviceInp = value; }
		}

		private static double MOD_SampleRateNom = 0;
		public static double SampleRateNom 
		{
			get { return MOD_SampleRateNom; }
			set { MOD_SampleRateNom = value; }
		}

		public static double[] RendiFftAmpNorm(double[] inp_TabAmpLinFFT)
		{
			W02_SeProprNonOKThrowException();

			return A_RendiFftAmpNorm(SampleRateNom, NomeDeviceInp, inp_TabAmpLinFFT);
		}

		public static bool RendiSeNormalizziFFT()
		{
			return MOD_NormalizzoFFT;
		}

		public static void ScriviFilePerNormalizzare(double[] inp_Taby)
		{
			W02_SeProprNonOKThrowException();

			B_ScriviFilePerNormalizzare(inp_Taby, SampleRateNom);
		}


		/// <summary>
		/// The steps run in a fixed order: error flag, file existence, cache check, load and
		/// validation, then multiplication. Any failure returns the input array itself, unmodified.
		/// </summary>
		private static double[] A_RendiFftAmpNorm(double inp_SRNominale, string inp_NomeDevAudioInp, double[] inp_TabAmpLinFFT)
		{
			string NomeFileBaseNorm;
			TipoNormBase[] TabBase;
			// Nothing in this class clears this flag once validation has failed, so normalization
			// stays off for the rest of the run.
			if (MOD_A_FileConErrori)
			{
				MOD_A_TabCoeffNorm = null;
				MOD_NormalizzoFFT = false;
				return inp_TabAmpLinFFT;
			}

			NomeFileBaseNorm = W01_RendiNomeFileBaseNorm(inp_SRNominale, inp_NomeDevAudioInp);

			if (!File.Exists(NomeFileBaseNorm))
			{
				MOD_A_TabCoeffNorm = null;
				MOD_NormalizzoFFT = false;
				return inp_TabAmpLinFFT;
			}

			// The table is rebuilt when there is none yet, when the spectrum length or rate
			// differs from the cached ones, or when the file has been rewritten since it was
			// loaded.
			if(   (MOD_A_TabCoeffNorm == null)
				||(MOD_A_TabCoeffNorm.Length != inp_TabAmpLinFFT.Length)
				||(MOD_A_SRNomin != inp_SRNominale)
				||(MOD_A_DataModFile != File.GetLastWriteTime(NomeFileBaseNorm)) )
			{
				TabBase = A1_RendiTabBaseDaFile(NomeFileBaseNorm, inp_TabAmpLinFFT.Length);
			
				if (A3_RendiESegnalaSeErrata(TabBase, inp_TabAmpLinFFT.Length, inp_SRNominale, NomeFileBaseNorm))
				{
					MOD_A_FileConErrori = true;
					MOD_NormalizzoFFT = false;
					return inp_TabAmpLinFFT;
				}

				MOD_A_DataModFile = File.GetLastWriteTime(NomeFileBaseNorm);
				MOD_A_TabCoeffNorm = A5_RendiTabCoeffNorm(TabBase, inp_SRNominale, inp_TabAmpLinFFT.Length);
			}

			MOD_A_SRNomin = inp_SRNominale;
			
			double[] ret = A7_RendiTabFFTNormalizzata(inp_TabAmpLinFFT, MOD_A_TabCoeffNorm);
			MOD_NormalizzoFFT = true;
			return ret;
		}

		/// <summary>
		/// These fields are the cache for A_RendiFftAmpNorm: the rate, the coefficient table and
		/// the write time of the file it came from, plus the sticky error flag.
		/// </summary>
		private static double MOD_A_SRNomin = 0;
		private static double[] MOD_A_TabCoeffNorm = null;
		private static DateTime MOD_A_DataModFile = DateTime.MinValue;
		private static bool MOD_A_FileConErrori = false;

		/// <summary>
		/// Only lines starting exactly with "SR-F-A" become rows, and all other lines are skipped.
		/// The oversized array is then trimmed to the number of rows found.
		/// </summary>
		private static TipoNormBase[] A1_RendiTabBaseDaFile(string inp_NomeFileBaseNorm, int inp_LenTabFFT)
		{
			string[] ListaRigheBase = File.ReadAllLines(inp_NomeFileBaseNorm);
			int ipunt = 0;
			
			TipoNormBase[] TabBase = new TipoNormBase[ListaRigheBase.Length];
			for(int k=0; k<ListaRigheBase.Length; k++)
			{
				if (ListaRigheBase[k].IndexOf("SR-F-A") == 0)
				{
					TipoNormBase ElemTabBase = A1A_RendiElemTabBase(ListaRigheBase[k]);
					TabBase[ipunt] = ElemTabBase;
					ipunt++;
				}
			}
			TipoNormBase[] tr = new TipoNormBase[ipunt];
			Array.Copy(TabBase, tr, ipunt);
			return tr;
		}

		/// <summary>
		/// Tokens are separated by spaces: token 1 is the rate, token 2 the frequency and token 3
		/// the correction in dB. A failed parse leaves 0, and a line with fewer than four tokens
		/// throws. With comma grouping, "SR-F-A 48000 1,000.000 0.2500" gives 48000, 1000 and 0.25.
		/// </summary>
		private static TipoNormBase A1A_RendiElemTabBase(string inp_Riga)
		{
			string[] TokenDellaRiga = inp_Riga.Split(new string[] {" "}, StringSplitOptions.RemoveEmptyEntries);

			TipoNormBase ret;

			int SR;
			int.TryParse(TokenDellaRiga[1], out SR);
			ret.SampleRate = SR;

			double Freq;
			double.TryParse(TokenDellaRiga[2], out Freq);
			ret.Freq = Freq;

			double Corr;
			double.TryParse(TokenDellaRiga[3], out Corr);
			ret.CorrAmpInDB = Corr;

			return ret;
		}

		/// <summary>
		/// Every row is checked and each fault shows its own message, so all problems are reported
		/// in one pass rather than stopping at the first.
		/// </summary>
		private static bool A3_RendiESegnalaSeErrata(TipoNormBase[] inp_TabBase, 
			int inp_LenTabFFT, double inp_SRNominale, string inp_NomeFileBaseNorm)
		{
			bool ret = false;
			// The ordering check keeps the previous frequency in a static field, so it must start
			// from 0 for each validation.
			MOD_A3B_FreqPrec = 0;
			for (int k=0; k<inp_TabBase.Length; k++)
			{
				if (A3A_RendiSeSRErrato(inp_SRNominale, inp_NomeFileBaseNorm, inp_TabBase[k]))
				{
					ret = true;
				}
				if (A3B_RendiSeFreqNonCresc(inp_SRNominale, inp_NomeFileBaseNorm, inp_TabBase[k]))
				{
					ret = true;
				}
				if (A3C_RendiSeFreqErrata(inp_SRNominale, inp_NomeFileBaseNorm, inp_TabBase[k]))
				{
					ret = true;
				}
			}

			// An empty table (no "SR-F-A" lines) is reported as an error before index 0 is read.
			if (inp_TabBase.Length == 0)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "Il file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "non contiene righe SR-F-A. \r\n\r\n"
						+ "CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				return true;
			}

			if (A3F_RendiSe1FreqNonZero(inp_SRNominale, inp_NomeFileBaseNorm, inp_TabBase[0]))
			{
				ret = true;
			}

			if (A3G_RendiSeUltFreqNoSRMezzi(inp_SRNominale, inp_NomeFileBaseNorm, inp_TabBase[inp_TabBase.Length - 1]))
			{
				ret = true;
			}

			if (A3H_RendiSeTabTroppoGrande(inp_TabBase.Length, inp_LenTabFFT, inp_NomeFileBaseNorm))
			{
				ret = true;
			}
			return ret;
		}

		private static bool A3A_RendiSeSRErrato(
			double inp_SRNominale, string inp_NomeFileBaseNorm, TipoNormBase inp_ElemTabBase)
		{
			bool ret = false;
			if (inp_ElemTabBase.SampleRate != inp_SRNominale)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+"Le righe del file \r\n" + inp_NomeFileBaseNorm + CRLF
						+" contengono almeno un sample rate diverso da quello giusto. \r\n\r\n"
						+"Sample Rate giusto " + inp_SRNominale.ToString() + CRLF
						+"Sample Rate errato " + inp_ElemTabBase.SampleRate.ToString() + "\r\n\r\n"
						+"CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);

				ret = true;
			}
			return ret;
		}

		private static bool A3B_RendiSeFreqNonCresc(
			double inp_SRNominale, string inp_NomeFileBaseNorm, TipoNormBase inp_ElemTabBase)
		{
			bool ret = false;
			// Equal consecutive frequencies pass; only a decrease is flagged.
			if (inp_ElemTabBase.Freq < MOD_A3B_FreqPrec)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+"Le righe del file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "contengono almeno una frequenza minore della precedente. \r\n\r\n"
						+ "Frequenza   " + inp_ElemTabBase.Freq.ToString() + "\r\n\r\n"
						+ "CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);

				ret = true;
			}
			MOD_A3B_FreqPrec = inp_ElemTabBase.Freq;
			return ret;
		}

		private static double MOD_A3B_FreqPrec = 0;

		private static bool A3C_RendiSeFreqErrata(
			double inp_SRNominale, string inp_NomeFileBaseNorm, TipoNormBase inp_ElemTabBase)
		{
			bool ret = false;
			double Val = inp_SRNominale / 2;
			if (inp_ElemTabBase.Freq > Val)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "Le righe del file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "contengono almeno una frequenza maggiore di Sample Rate diviso 2. \r\n\r\n"
						+ "Sample Rate/2   " + Val.ToString() + CRLF
						+ "Frequenza       " + inp_ElemTabBase.Freq.ToString() + "\r\n\r\n"
						+ "CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				ret = true;
			}
			return ret;
		}

		private static bool A3F_RendiSe1FreqNonZero(
			double inp_SRNominale, string inp_NomeFileBaseNorm, TipoNormBase inp_ElemTabBase)
		{
			bool ret = false;
			if (inp_ElemTabBase.Freq != 0)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "Le prima frequenza del file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "dev'essere zero. \r\n\r\n"
						+ "Prima frequenza presente " + inp_ElemTabBase.Freq.ToString() + "\r\n\r\n"
						+ "CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				ret = true;
			}
			return ret;
		}

		private static bool A3G_RendiSeUltFreqNoSRMezzi(
			double inp_SRNominale, string inp_NomeFileBaseNorm, TipoNormBase inp_ElemTabBase)
		{
			bool ret = false;
			double SRMezzi = inp_SRNominale / 2;
			// This is an exact comparison. At 44100 the last row must read exactly 22050, which
			// B_ScriviFilePerNormalizzare guarantees by forcing its last frequency.
			if (inp_ElemTabBase.Freq != SRMezzi)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "L'ultima frequenza del file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "dev'essere pari al Sample Rate diviso 2, ossia "
						+ (inp_SRNominale / 2).ToString() + "\r\n\r\n"
						+ "Ultima frequenza presente " + inp_ElemTabBase.Freq.ToString() + "\r\n\r\n"
						+ "CONTROLLA, CORREGGI IL FILE E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Lengths are doubled in the message to show them as buffer sizes, since a spectrum has
		/// half as many bins as the buffer.
		/// </summary>
		private static bool A3H_RendiSeTabTroppoGrande(int inp_LenTabBase,
			int inp_LenTabFFT, string inp_NomeFileBaseNorm)
		{
			bool ret = false;
			if (inp_LenTabBase > inp_LenTabFFT)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "Il file \r\n" + inp_NomeFileBaseNorm + CRLF
						+ "è stato creato con LenBuffer più grande di quello usato ora: " + CRLF
						+ "LenBuffer del file = " + (2 * inp_LenTabBase).ToString("###,##0") + CRLF
						+ "LenBuffer in uso   = " + (2 * inp_LenTabFFT).ToString("###,##0") + CRLF
						+ CRLF
						+ "CONTROLLA, SE DEL CASO RICREA IL FILE O ADEGUA LENBUFFER E RILANCIA IL PROGRAMMA\r\n",
						 "ERRORE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// The correction is interpolated linearly in dB between consecutive rows, mapped to bins
		/// through k = 2*N*f/SR, then converted with 10^(dB/20). With N 1024 and SR 48000, rows (0
		/// Hz, 0 dB) and (1000 Hz, 2 dB) give k = 42, so bins 0 to 41 get 2*k3/42 dB. The last row
		/// at SR/2 maps to N, so every bin is filled.
		/// </summary>
		private static double[] A5_RendiTabCoeffNorm(
			TipoNormBase[] inp_tabBase, double inp_SRNominale, int inp_NumElemFFT)
		{
			double[] TabCoeff = new double[inp_NumElemFFT];

			int k1, k;
			k1 = 0;
			for(int k2=0; k2<inp_tabBase.Length - 1; k2++)
			{
				if(inp_tabBase[k2].SampleRate == inp_SRNominale)
				{
					k = (int)(2 * inp_NumElemFFT * inp_tabBase[k2 + 1].Freq / inp_SRNominale);
					double DeltaCorrInDB = inp_tabBase[k2+1].CorrAmpInDB 
						                      - inp_tabBase[k2].CorrAmpInDB;

					for (int k3 = k1; k3 < k; k3++)
					{
						if ((k - k1) > 0)
						{
							double Corr = inp_tabBase[k2].CorrAmpInDB 
								            + (DeltaCorrInDB * (k3 - k1) / (k - k1)); 
							TabCoeff[k3] = Math.Pow(10, Corr / 20);
						}
						else
						{
							TabCoeff[k3] = 1;
						}
					}
					k1 = k;
				}
			}
			return TabCoeff;
		}

		/// <summary>
		/// Bins are multiplied one by one. The coefficient table has the spectrum's length, because
		/// the cache check rebuilds it whenever the length differs.
		/// </summary>
		private static double[] A7_RendiTabFFTNormalizzata(double[] inp_TabAmpLinFFT, double[] inp_TabCoeffNorm)
		{
			double[] TabAmpFFTNorm = new double[inp_TabAmpLinFFT.Length];
			for (int k = 0; k < TabAmpFFTNorm.Length; k++)
			{
				TabAmpFFTNorm[k] = inp_TabAmpLinFFT[k] * inp_TabCoeffNorm[k];
			}
			return TabAmpFFTNorm;
		}

		/// <summary>
		/// The file gets one row per bin, so reading it back with the same length passes the size
		/// check. Each correction is the reference level minus the bin level, which lifts quieter
		/// bins and lowers louder ones to the reference.
		/// </summary>
		private static void B_ScriviFilePerNormalizzare(double[] inp_TabFftDB, double inp_SRNom)
		{
			if (!B2_RendiSePuoiCreareIlFile(inp_TabFftDB.Length))
			{
				return;
			}

			double MaxAmpFFT;
			double[] TabFftDBDescrescente = B1_RendiTabSorted(inp_TabFftDB);
			// The reference is the lower middle value of the ascending sort. For 1024 bins, that
			// is element 511.
			MaxAmpFFT = TabFftDBDescrescente[(TabFftDBDescrescente.Length / 2) - 1];
			double FrequenzaMax = inp_SRNom / 2;


			System.Text.StringBuilder Sb = new System.Text.StringBuilder();
			for (int k = 0; k < inp_TabFftDB.Length; k++)
			{
				string RigaScrittura = "";

				RigaScrittura = RigaScrittura + "SR-F-A " + inp_SRNom.ToString() + " ";

				// The frequencies are spaced evenly from 0 to SR/2 over Length-1 steps. For 1025
				// bins at 48000, the step is 24000/1024 = 23.4375 Hz.
				double Freq = FrequenzaMax * k / (inp_TabFftDB.Length - 1);
				if (Freq > FrequenzaMax)
				{
					Freq = FrequenzaMax;
				}

				// Forcing the last row to exactly SR/2 lets the file pass the last-frequency check
				// when it is read back.
				if (k == (inp_TabFftDB.Length - 1))
				{
					Freq = FrequenzaMax;
				}

				RigaScrittura = RigaScrittura + Freq.ToString("###,##0.000") + " ";

				double Corr = (MaxAmpFFT - inp_TabFftDB[k]);
				RigaScrittura = RigaScrittura + Corr.ToString("#0.0000") + " \r\n";

				Sb.Append(RigaScrittura);
			}
			File.WriteAllText(W01_RendiNomeFileBaseNorm(SampleRateNom, NomeDeviceInp), Sb.ToString());
		}

		private static double[] B1_RendiTabSorted(double[] inp_Taby)
		{
			double[] ret = new double[inp_Taby.Length];
			Array.Copy(inp_Taby, ret, ret.Length);
			Array.Sort(ret);
			return ret;
		}

		private static bool B2_RendiSePuoiCreareIlFile(int inp_LenTabY)
		{
			bool ret = true;
			if (inp_LenTabY > MAX_LEN_BUFFER / 2)
			{
				MessageBox.Show(
						 "ATTENZIONE: \r\n\r\n"
						+ "Si crea il file di normalizzazione solo con LenBuffer fino a " + MAX_LEN_BUFFER + CRLF
						+ "LenBuffer NON può superare tale valore. \r\n"
						+ "CAMBIA LEN_BUFFER (TI CONSIGLIO 2048) E RIPROVA.\r\n",
						 "ERRORE CREAZIONE FILE NORMALIZZAZIONE",
						  MessageBoxButtons.OK,
						  MessageBoxIcon.Error);
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// The trailing spaces of the device name are dropped, so rate 48000 and "Line In  " give
		/// "DSP_BASE_NORMAL_48000_Line In.txt". The name has no folder, so it is resolved against
		/// the current working directory.
		/// </summary>
		private static string W01_RendiNomeFileBaseNorm(double inp_SRNominale, 
			string inp_NomeDevAudioInp)
		{
			return "DSP_BASE_NORMAL_" + inp_SRNominale.ToString()
						             + "_" + inp_NomeDevAudioInp.TrimEnd() + ".txt";
		}

		private static void W02_SeProprNonOKThrowException()
		{
			if (SampleRateNom == 0)
			{
				throw new Exception("RendiFftAmpNorm chiamata con SampleRateNom a zero");
			}

			if (NomeDeviceInp == "")
			{
				throw new Exception("RendiFftAmpNorm chiamata con NomeDeviceInp non avvalorato");
			}
		}
	}
}
