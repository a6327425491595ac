/*
 * Shows small SINAD windows, one each for DUT AA, BB and CC, and can also return the same text
 * without a window. The windows live in MOD_FrmProsp, an array of ten forms created on first use,
 * of which indices 0 to 2 are used here. MostraProspettiSinad refreshes each window whose nominal
 * frequency is positive and whose form has not been disposed. A window the user has closed is not
 * recreated until EliminaProspettiAperti clears the array and it is prepared again.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/********************************************************
 * modulo SCounter_ProspSinad.CS
 *
 *     Crea il prospetto SINAD dei dati presenti
 *
 * ********************************************************/
namespace Scounter_CS
{
	internal class SCounter_ProspSinad
	{
		#region VARIABILI DI MODULO 
		/********* VARIABILI DI MODULO *************/
		const string CRLF = "\r\n";

		/// <summary>
		/// This is null until PreparaFrmTestoVuoti or the first MostraProspettiSinad, and
		/// EliminaProspettiAperti sets it back to null.
		/// </summary>
		private GT_NS_FRMTESTO.GT_Frm_Testo[] MOD_FrmProsp;
		DateTime MOD_DataOraInizio = DateTime.Now;

		#endregion // fine VARIABILI DI MODULO 


		#region	PROCEDURE PUBBLICHE

		internal void EliminaProspettiAperti()
		{
			W39_EliminaFrmTestoEsistenti(ref MOD_FrmProsp);

		}// fine	  internal void EliminaProspettiAperti


		internal void MostraProspettiSinad(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, JALROBEX.GT_DSP inp_Dsp)
		{
			A_MostraProspettiDeiDut(inp_DecimOgni, inp_SRPerWindows,  inp_FattCalibrAmpDB, inp_Dsp, ref MOD_FrmProsp);
		}// fine	  internal void MostraProspettiSinad


		internal void PreparaFrmTestoVuoti()
		{
			W40_PreparaFrmTestoVuoti(ref MOD_FrmProsp);

		}// fine	  internal void PreparaFrmTestoVuoti


		/// <summary>
		/// Returns true when any form is not disposed and its Text contains "SINAD del DUT", the
		/// phrase A1_MostraUnProspetto puts in the title. It returns false while the array is null.
		/// </summary>
		internal bool RendiSeProspSinadAperto()
		{
			bool TestFrmAperto = false;

			if (MOD_FrmProsp != null)
			{
				foreach (var itmf in MOD_FrmProsp)
				{
					if ((itmf.IsDisposed == false) && (itmf.Text.Contains("SINAD del DUT")))
					{
						TestFrmAperto = true;
					}
				}
			}
			return TestFrmAperto;

		} // fine  internal bool RendiSeProspSinadAperto


		/// <summary>
		/// Returns the same text as a window would show, without touching any form. A name other
		/// than "BB" or "CC" falls back to DUT AA.
		/// </summary>
		internal string RendiTestoDiUnProspetto(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, JALROBEX.GT_DSP inp_Dsp, string inp_NomeDUT)
		{
			return C_RendiTestoPerTBoxDati(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB,  inp_Dsp, inp_NomeDUT);

		}// fine	  internal string RendiTestoDiUnProspetto

        #endregion // fine PROCEDURE PUBBLICHE



        #region	PROCEDURE PRIVATE PER CREARE IL PROSPETTO SINAD

        private void A_MostraProspettiDeiDut(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, JALROBEX.GT_DSP inp_GtDsp, ref GT_NS_FRMTESTO.GT_Frm_Testo[] io_TabFrmTesto)
		{
			//**** se non c'è creo i form ***
			if (io_TabFrmTesto == null)
			{
				// Passed by ref, so the new array is stored in MOD_FrmProsp and reused on later
				// calls.
				W40_PreparaFrmTestoVuoti(ref io_TabFrmTesto);
			}

			//*************** DUT AA c'è sempre ********
			bool tmpVisib = io_TabFrmTesto[0].IsDisposed;
			// A form the user has closed is disposed, so its DUT is skipped here rather than
			// reopened.
			if (inp_GtDsp.OpzDsp.FreqDutNomAA > 0) 
			{ 
				if (io_TabFrmTesto[0].IsDisposed == false)
				{ 
					A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows,inp_FattCalibrAmpDB, inp_GtDsp, "AA", ref io_TabFrmTesto[0]);
				} 
			}

			//******* segnali BB e CC ************
			if (inp_GtDsp.OpzDsp.FreqDutNomBB > 0)
			{
				if (io_TabFrmTesto[1].IsDisposed == false)
				{
					A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, "BB", ref io_TabFrmTesto[1]);
				} 
			}
			if (inp_GtDsp.OpzDsp.FreqDutNomCC > 0)
			{
				if (io_TabFrmTesto[2].IsDisposed == false)
				{
					A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, "CC", ref io_TabFrmTesto[2]);
				} 
			}
		}// fine	  private void A_MostraProspettiDeiDut


		private void A1_MostraUnProspetto(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, JALROBEX.GT_DSP inp_GtDsp, string inp_NomeDUT, ref GT_NS_FRMTESTO.GT_Frm_Testo io_FrmTesto)
		{
			// Title, read-only state and fonts are set only before the first Show. Later calls
			// reuse the window as it is.
			if (io_FrmTesto.Visible == false)
			{
				io_FrmTesto.Titolo = "INFO SINAD del DUT " + inp_NomeDUT;
				io_FrmTesto.ReadOnly = true;

				io_FrmTesto.FontSizeNorm = 36;
				io_FrmTesto.FontSizeLarge = 60;
				io_FrmTesto.StileFont = FontStyle.Bold | FontStyle.Underline;

				io_FrmTesto.Show();
			}


            // A minimised window keeps its old text and skips rebuilding it.
            if (io_FrmTesto.WindowState != FormWindowState.Minimized) // se è minimizzato lascia il vecchio!
            {
                string tmpTesto;
                tmpTesto = C_RendiTestoPerTBoxDati(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, inp_NomeDUT);

                io_FrmTesto.ColoreSfondo = W01_RendiColoreSfondo(inp_NomeDUT);
                io_FrmTesto.Testo = tmpTesto;
                io_FrmTesto.Modifica_Testo();
            }

		}// fine	  private void A1_MostraUnProspetto
		
		/// <summary>
		/// Maps the name to a DUT: "BB" and "CC" pick their own DUT, and anything else gives
		/// DspDutAA.
		/// </summary>
		private string C_RendiTestoPerTBoxDati(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, JALROBEX.GT_DSP inp_Dsp, string inp_NomeDUT)
		{
			JALROBEX.GT_DSP_DUT localDut;
			switch (inp_NomeDUT)
			{
				case "BB":
					localDut = inp_Dsp.DspDutBB;
					break;
				case "CC":
					localDut = inp_Dsp.DspDutCC;
					break;
				default:
					localDut = inp_Dsp.DspDutAA;
					break;
			}

			return C03_RendiTestoDatiSinad(localDut);


        } // fine	  private string C_RendiTestoPerTBoxDati

		/// <summary>
		/// The amplitude is read at FreqDut, while the frequency line shows FreqDutMedia.
		/// </summary>
		private string C03_RendiTestoDatiSinad(JALROBEX.GT_DSP_DUT inp_DspDut)
		{
			StringBuilder sbTmp = new StringBuilder(10000);
			var localDut = inp_DspDut;

			sbTmp.Append(string.Format("SINAD       {0, 11:#0.0} dB", localDut.SinadDutInDB) + CRLF);
			sbTmp.Append(CRLF);

			sbTmp.Append(string.Format("Freq. media {0, 11:###,##0.0} Hz", localDut.FreqDutMedia) + CRLF);
			var tmpAmp = localDut.RendiAmpPkInDbDaFftMedia(localDut.FreqDut);
			sbTmp.Append(string.Format("Amp.max (Vpk) {0, 9:##0.0} dB", tmpAmp) + CRLF);
			sbTmp.Append(CRLF);

			sbTmp.Append(string.Format("S/(N+D)     {0, 11:##0.0} dB", localDut.SegnDutSuNoiseEDistInDB) + CRLF);

			return sbTmp.ToString();

		} // fine	  private string C03_RendiTestoDatiSinad

		/// <summary>
		/// Uses the same name mapping as C_RendiTestoPerTBoxDati, so text and background colour
		/// always refer to the same DUT.
		/// </summary>
		private Color W01_RendiColoreSfondo(string inp_NomeDUT)
		{
			Color tmpCol;
			switch (inp_NomeDUT)
			{
				case "BB":
					tmpCol = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_BB;
					break;
				case "CC":
					tmpCol = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_CC;
					break;
				default:
					tmpCol = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
					break;
			}
			return tmpCol;
		} // fine	  private Color W01_RendiColoreSfondo


		private void W39_EliminaFrmTestoEsistenti(ref GT_NS_FRMTESTO.GT_Frm_Testo[] io_TabFrmTesto)
		{
			if (io_TabFrmTesto == null)
			{
				return;
			}

			foreach (System.Windows.Forms.Form ff in io_TabFrmTesto)
			{
				if (ff != null)
				{
					ff.Close();
					ff.Dispose();
				}
			}

			// Because of ref, this clears the field itself, so the next display builds a new set
			// of forms.
			io_TabFrmTesto = null;
		}// fine	  private void W39_EliminaFrmTestoEsistenti

		private void W40_PreparaFrmTestoVuoti(ref GT_NS_FRMTESTO.GT_Frm_Testo[] io_TabFrmTesto)
		{
			int I;

			// Allocates ten forms, although only indices 0 to 2 (AA, BB, CC) are used in this
			// class.
			io_TabFrmTesto = new GT_NS_FRMTESTO.GT_Frm_Testo[10];

			for (I = 0; I < io_TabFrmTesto.Length; I++)
			{
				io_TabFrmTesto[I] = new GT_NS_FRMTESTO.GT_Frm_Testo();
			}
		} // fine	  private void W40_PreparaFrmTestoVuoti

		#endregion // fine procedure private autonome prospetto SINAD
	}// fine	  internal class SCounter_ProspSinad

} // fine NAMESPACE SCOUNTER CS
