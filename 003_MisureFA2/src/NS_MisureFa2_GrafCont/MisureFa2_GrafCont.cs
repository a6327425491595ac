/*
 * Keeps one secondary graph window (FrmGraf) for the chosen measurement type and redraws it on
 * each call. DisegnaGrafCont thins Allan deviation redraws, then B_DisegnaGrafCont makes the
 * window on first use and sets titles and number formats through B1_PreparaFrmGrCont. It then
 * pulls the primary and optional secondary series from MisureFa2_Estrai, sets the axis limits and
 * draws. MOD_CtrAllan and MOD_FrmGrafCont are shared between calls, and both are reset by
 * EliminaGrafCont, which closes the window so the next draw starts with a fresh one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZALDAVAN;
using GT_NS_FRMGRAF;
using NS_MisureFa2_Common;
using System.Drawing;
using NS_MisureFa2_Nomi;
using NS_MisureFa2_Estrai;

namespace NS_MisureFa2_GrafCont
{
	public class MisureFa2_GrafCont
	{
		//--
		private GT_GRAF MOD_GrafGt = new GT_GRAF();
		/// <summary>
		/// Counts tipoDevAllan draw requests since the window was created or removed; it is reset
		/// in both places.
		/// </summary>
		int MOD_CtrAllan;
		/// <summary>
		/// Null until the first draw with at least two samples, and again after EliminaGrafCont.
		/// </summary>
		private FrmGraf MOD_FrmGrafCont;

		//=================
		public void DisegnaGrafCont(int inp_IndUltElem, DatiMis[] inp_TabMis,
			int inp_IndUltElemSec, DatiMis[] inp_TabMisSec,
			EnumTipoMisura inp_TipoMis, double inp_FreqNom, ref Boolean io_MenuChecked)
		{

			if (inp_TipoMis == EnumTipoMisura.tipoDevAllan)
			{
				// After 1000 requests only every tenth one draws: at 1005 the call returns, at
				// 1010 it proceeds.
				MOD_CtrAllan++;
				if (MOD_CtrAllan > 1000)
				{
					if (MOD_CtrAllan % 10 != 0) return;

				}
			}
			B_DisegnaGrafCont(inp_IndUltElem, inp_TabMis,
				inp_IndUltElemSec, inp_TabMisSec,
				MOD_GrafGt.OpzGraf, inp_TipoMis, inp_FreqNom,
				ref io_MenuChecked, ref MOD_FrmGrafCont);

		}

		//============
		public void EliminaGrafCont()
		{
			MOD_CtrAllan = 0;
			C_EliminaGrafCont(ref MOD_FrmGrafCont);

		}
		//---------------
		private void B_DisegnaGrafCont(int inp_IndUltElem, DatiMis[] inp_TabMis,
	int inp_IndUltElemSec, DatiMis[] inp_TabMisSec,
	GT_GRAF_Opzioni inp_OpzGraf, EnumTipoMisura inp_TipoMis, double inp_FreqNom,
	ref Boolean io_MenuChecked, ref FrmGraf io_FrmGr)
		{
			// An index below 1 means at most one sample, so no window is created and nothing is
			// drawn.
			if (inp_IndUltElem < 1) return;
			if (io_FrmGr == null)
			{
				io_FrmGr = new FrmGraf();
				MOD_CtrAllan = 0;
			}
			// A window the user has closed stays disposed and is not recreated while the reference
			// is non-null; the caller's menu flag is cleared instead.
			if (io_FrmGr.IsDisposed)
			{
				io_MenuChecked = false;
				return;
			}
			// Minimized windows are skipped so no data is extracted for an invisible chart.
			if (io_FrmGr.WindowState == FormWindowState.Minimized)
			{
				return;
			}
			FrmGraf FrmGrErr = io_FrmGr;



			// Runs before the new limits are set, so the Y format it chooses is based on the
			// limits left from the previous draw.
			B1_PreparaFrmGrCont(inp_OpzGraf, inp_TipoMis, ref FrmGrErr);
			//-----
			DatiMis strAlaStruct;
			strAlaStruct = inp_TabMis[inp_IndUltElem];
			double[] tab;
			double lim1 = 0;
			double lim2 = 0;
			if (inp_TipoMis == EnumTipoMisura.tipoDevAllan)
			{
				// The Allan deviation table is only built once index 15 is reached.
				if (inp_IndUltElem < 15) return;
				tab = MisureFa2_Estrai.RendiTabDevAllan(inp_IndUltElem, inp_TabMis, inp_FreqNom, out lim1, out lim2);

			}
			else
			{
				tab = MisureFa2_Estrai.RendiTabMisura(inp_IndUltElem, inp_TabMis, inp_TipoMis, 0);
			}

			//----
			FrmGrErr.TabY = tab;
			// Linear X span in seconds from the first sample to the last, e.g. 10:00:00 to
			// 10:02:30 gives 150.
			FrmGrErr.XValMax = (inp_TabMis[inp_IndUltElem].Ora - inp_TabMis[0].Ora).TotalSeconds;
			FrmGrErr.XValMin = 0;
			FrmGrErr.GraGt.YValMax = tab.Max();
			FrmGrErr.GraGt.YValMin = tab.Min();
			FrmGrErr.GraGt.LegXIsLog = false;
			FrmGrErr.GraGt.LegYIsLog = false;
			if (FrmGrErr.IsDisposed == false)
			{
				FrmGrErr.Show();//x non dare errore se non aperta
			}
			//mostro
			io_FrmGr.ColMax = Color.Yellow;
			// For Allan deviation, the linear X range set above is replaced by the limits returned
			// from RendiTabDevAllan, and both axes become logarithmic.
			if (inp_TipoMis == EnumTipoMisura.tipoDevAllan)
			{

				FrmGrErr.XValMax = lim2;
				FrmGrErr.XValMin = lim1;
				FrmGrErr.GraGt.LegXIsLog = true;
				FrmGrErr.GraGt.LegYIsLog = true;
				FrmGrErr.ColMax = Color.White;
			}
			// The title set in B1_PreparaFrmGrCont decides this; a text containing "Errore" turns
			// the max colour orange.
			if (FrmGrErr.Text.IndexOf("Errore") >= 0)
			{
				FrmGrErr.ColMax = System.Drawing.Color.Orange;
			}

			//----
			if (inp_IndUltElemSec > 0)
			{
				double[] tabY2;
				if (inp_TipoMis == EnumTipoMisura.tipoDevAllan)
				{
					if (inp_IndUltElem < 15) return;
					tabY2 = MisureFa2_Estrai.RendiTabDevAllan(inp_IndUltElemSec, inp_TabMisSec, inp_FreqNom, out lim1, out lim2);
				}
				else
				{
					tabY2 = MisureFa2_Estrai.RendiTabMisura(inp_IndUltElemSec, inp_TabMisSec, inp_TipoMis, 0);
				}


				// The secondary series goes into TabY_2 and is drawn with the primary on the same
				// axes.
				FrmGrErr.TabY_2 = tabY2;
				if (tabY2.Min() < FrmGrErr.GraGt.YValMin)
				{
					tab[0] = tabY2.Min();
				}

				if (tabY2.Max() > FrmGrErr.GraGt.YValMax)
				{
					tab[1] = tabY2.Max();
				}

			}
			//----


			FrmGrErr.DisegnaGrafico(true);

		}
		//----

		//---------------
		private void B1_PreparaFrmGrCont(GT_GRAF_Opzioni inp_OpzGraf, EnumTipoMisura inp_TipoMis, ref FrmGraf io_FrmGrErr)
		{
			//----
			string strAlaNomeModelloMod;
			//--
			strAlaNomeModelloMod = MisureFa2_Nomi.RendiNomeTipoDato(inp_TipoMis, true).Trim();
			//-----
			//---
			io_FrmGrErr.Title = strAlaNomeModelloMod;
			//--
			io_FrmGrErr.DescrX = "Tempo in s ";
			//--
			io_FrmGrErr.DescrY = MisureFa2_Nomi.RendiNomeTipoDato(inp_TipoMis, false);
			//--
			io_FrmGrErr.StringaFormatX = "{0, -9:#,###,##0}";
															 //--

			if 
				(
					(
					io_FrmGrErr.GraGt.LegYIsLog == true &&
						io_FrmGrErr.GraGt.YValMax < 0 &&
						io_FrmGrErr.GraGt.YValMin < 0) ||
						(
						io_FrmGrErr.GraGt.LegYIsLog == false && 
								Math.Abs(io_FrmGrErr.GraGt.YValMax) < 1 &&
								Math.Abs(io_FrmGrErr.GraGt.YValMin) < 1)
						||
						io_FrmGrErr.DescrY.IndexOf("Freq") >= 0
						
					)   //per vedere se ho a che fare con devvallan che ha x minore di zero)
			{
				// Six decimals are used for log Y with both limits negative, for linear Y with
				// both limits inside (-1, 1), or when the Y description contains "Freq"; otherwise
				// three.
				io_FrmGrErr.StringaFormatY = "{0, 12:###,##0.000 000}";
			}
			else
			{
				io_FrmGrErr.StringaFormatY = "{0, 12:###,##0.000}";
			}
			//----
			io_FrmGrErr.Text = Application.ProductName + " - " + io_FrmGrErr.Title;
			//---
			io_FrmGrErr.GraGt.OpzGraf.MostraMax = inp_OpzGraf.MostraMax;
			io_FrmGrErr.GraGt.OpzGraf.MostraMed = inp_OpzGraf.MostraMed;
			io_FrmGrErr.GraGt.OpzGraf.MostraMin = inp_OpzGraf.MostraMin;
			io_FrmGrErr.GraGt.OpzGraf.MostraTutti = inp_OpzGraf.MostraTutti;
			// Set on every call along with the display options copied from inp_OpzGraf.
			io_FrmGrErr.GraGt.MaxNumPixelPerX = 2;
		}

		//--------
		private void C_EliminaGrafCont(ref FrmGraf io_FrmGrafCont)
		{
			//----
			if (io_FrmGrafCont == null)
			{
				// Nothing to remove when no window was ever created.
				return;
			}
			// Close then Dispose; the reference is then set to null so the next draw builds a new
			// window.
			io_FrmGrafCont.Close();
			io_FrmGrafCont.Dispose();
			//--
			io_FrmGrafCont = null;

		}


	}
}
