/*
 * Draws the main strip chart into an off-screen 32-bit bitmap that is shown in a PictureBox, with
 * one pixel column per measurement. DisegnaGrafMain creates the bitmap on first use or rebuilds it
 * to match the box size. It then calls C_DisegnaGrafMain, which picks the visible index window
 * kDa..kA from the scroll mode and skips the redraw when nothing needs it. Otherwise it clears the
 * bitmap and draws the Da/A markers, then the primary series as vertical bars, then the grid and
 * labels. Last it overlays the secondary series as yellow dots on its own Y range. The last drawn
 * window is kept in MOD_C_KDaPrec/MOD_C_KAPrec between calls.
 */
using System;
using System.Drawing;
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using form = System.Windows.Forms.Control;
using NS_MisureFa2_Opzioni;

namespace NS_MisureFa2_GrafMain
{
	class MisureFa2_GrafMain
	{
		//================
		private const int BYTE_PER_PIXEL = 4;
		//----
		private Bitmap MOD_Bmp;
		/// <summary>
		/// Drawing surface bound to MOD_Bmp; it is always replaced together with the bitmap.
		/// </summary>
		private Graphics MOD_Graph;
		/// <summary>
		/// Bounds of the last drawn window, compared against the new ones to decide whether a
		/// redraw is needed.
		/// </summary>
		private int MOD_C_KAPrec;
		private int MOD_C_KDaPrec;

		//================

		//==================
		public void DisegnaGrafMain(DatiMis[] inp_TabMis, int inp_IndUltElem, MisureFa2_Opzioni inp_Opz,
			DatiStatDaA inp_StatDaA, ref DatiGrafico io_DatiGra, ref System.Windows.Forms.PictureBox io_PicMain)
		{
			//---
			if (MOD_Bmp == null)
			{
				// Only on the first call; after that the bitmap is only rebuilt when the size
				// changes.
				B_PredisponiGrafica(io_PicMain, ref MOD_Bmp, ref MOD_Graph);
			}
			// A resized PictureBox gets a new bitmap of the same size, so one column still maps to
			// one pixel.
			if (MOD_Bmp.Height != io_PicMain.Height || MOD_Bmp.Width != io_PicMain.Width)
			{
				RidimensionaGrafica(io_PicMain);
			}
			//---
			C_DisegnaGrafMain(inp_TabMis, inp_IndUltElem, inp_Opz, inp_StatDaA, ref io_DatiGra,
				ref MOD_Graph, ref MOD_Bmp, ref io_PicMain);

		}
		//=================
		public void DisposeGrafica()
		{
			if (MOD_Bmp != null)
			{
				MOD_Bmp.Dispose();
			}
			if (MOD_Graph != null)
			{
				MOD_Graph.Dispose();
			}
		}
		//================
		public void RidimensionaGrafica(System.Windows.Forms.PictureBox inp_PicMain)
		{
			if (MOD_Bmp != null)
			{

				// Acts only after the first bitmap exists; a new bitmap and a Graphics on it
				// replace the fields.
				MOD_Bmp = new Bitmap(inp_PicMain.Width,
												inp_PicMain.Height,
												System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				MOD_Graph = Graphics.FromImage(MOD_Bmp);
			}
		}
		//================
		void B_PredisponiGrafica(System.Windows.Forms.PictureBox inp_PicMain, ref Bitmap io_Bmp, ref Graphics io_Graph)
		{
			//---
			if (MOD_Bmp != null)
			{
				return;
			}
			// Format32bppRgb gives 4 bytes per pixel, which BYTE_PER_PIXEL relies on when bytes
			// are written directly.
			io_Bmp = new Bitmap(inp_PicMain.Width,
											inp_PicMain.Height,
											System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			io_Graph = Graphics.FromImage(io_Bmp);
			//-----
		}


		//===============
		private void C_DisegnaGrafMain(DatiMis[] inp_TabMis, int inp_IndUltElem, MisureFa2_Opzioni inp_Opz, DatiStatDaA inp_StatDaA, ref DatiGrafico io_DatiGra,
			ref Graphics io_Graphic, ref System.Drawing.Bitmap io_Bmp, ref System.Windows.Forms.PictureBox io_PicMain)
		{
			//===========
			int kDa, kA;
			EnumTipoMisura tipoMisura = inp_Opz.TipoMisPri;
			EnumTipoMisura tipoSec = inp_Opz.TipoMisSec;
			// Allan deviation is not plotted on the main chart: the primary type falls back to
			// tipoFreq and the secondary to tipoFreqMM10.
			if (tipoMisura == EnumTipoMisura.tipoDevAllan)
			{
				tipoMisura = EnumTipoMisura.tipoFreq;
			}
			if (tipoSec == EnumTipoMisura.tipoDevAllan)
			{
				tipoSec = EnumTipoMisura.tipoFreqMM10;
			}
			//------
			C01_PreparaIndiciDaA(
				inp_IndUltElem, io_DatiGra.IndTabMisDa, io_Bmp.Width, ref io_DatiGra.Spostamento,
				out kDa, out kA
				);
			// With an unchanged window, a single-element Da/A selection skips the redraw;
			// otherwise it draws only when the last element's NumCicli is a multiple of 3, e.g. 7
			// returns and 9 draws.
			if (kDa == MOD_C_KDaPrec && kA == MOD_C_KAPrec)
			{
				//da non ridisegnare a meno di nuovi dati misurati                    
				if (inp_StatDaA.IndElemA == inp_StatDaA.IndElemDa)
				{
					//sto puntando a un solo elemento (a un solo secondo)
					return;
				}
				else
				{   //disegno solo se sono cresciuti di 3
					if (inp_TabMis[inp_IndUltElem].NumCicli % 3 != 0)// per disegnare alese va messo a 1
						return;
				}
			}
			// Stored before drawing so the next call can compare; the window is also written back
			// into io_DatiGra for the caller.
			MOD_C_KAPrec = kA;
			MOD_C_KDaPrec = kDa;
			io_DatiGra.IndTabMisDa = kDa;
			io_DatiGra.IndTabMisA = kA;

			//------------
			byte[] tabColoreCambiato = C03_RendiTabColCambiato(inp_TabMis, kDa, kA);

			//------------
			double[] tabValDaMostrare;
			double valYMax, valYMin;
			tabValDaMostrare = C02_RendiTabValDaMostrare(inp_TabMis, tipoMisura, kDa, kA, inp_IndUltElem);

			//---------------
			C04_PreparaValMaxEMin(tabValDaMostrare, tipoMisura, out valYMax, out valYMin);
			// With a single scale, the Y limits come from all samples from 0 to the last one, so
			// the scale does not change while scrolling.
			if (inp_Opz.UsaScalaUnica)
			{
				double[] tabTutti;
				tabTutti = C02_RendiTabValDaMostrare(inp_TabMis, tipoMisura, 0, inp_IndUltElem, inp_IndUltElem);
				C04_PreparaValMaxEMin(tabTutti, tipoMisura, out valYMax, out valYMin);
				tabTutti = null;
			}

			//------------
			io_Graphic.Clear(io_PicMain.BackColor);
			C07_MostraIndiciDaASuGrafico(kDa, kA, inp_StatDaA, ref io_Graphic, ref io_Bmp);    //vado a mettere fond , se ci fosse gia grafico verde lo cancellerebbe
																							  //--------
			C10_DisegnaGraficoExNovo(tabValDaMostrare, tabColoreCambiato, valYMin, valYMax, ref io_Graphic, ref io_Bmp);
																															//----
			C06_DisegnaScalaAscisse(inp_TabMis, kDa, kA, ref io_Graphic, ref io_Bmp);
			// Grid lines and labels are drawn after the bars so they stay visible on top of them.
			C05_DisegnaScalaOrdinate(valYMin, valYMax, inp_Opz.FreqNominale, ref io_Graphic, ref io_Bmp);
			//----
			//--------
			tabValDaMostrare = C02_RendiTabValDaMostrare(inp_TabMis, tipoSec, kDa, kA, inp_IndUltElem);
			//---------------
			C04_PreparaValMaxEMin(tabValDaMostrare, tipoSec, out valYMax, out valYMin);
			if (inp_Opz.UsaScalaUnica)
			{
				double[] tabTutti;
				tabTutti = C02_RendiTabValDaMostrare(inp_TabMis, tipoSec, 0, inp_IndUltElem, inp_IndUltElem);
				C04_PreparaValMaxEMin(tabTutti, tipoSec, out valYMax, out valYMin);
				tabTutti = null;
			}

			// The secondary series uses its own Y limits, so its dots share no numeric scale with
			// the labels drawn for the primary.
			C11_SovrapponiGraficoFillrectangle(tabValDaMostrare, valYMin, valYMax, ref io_Graphic, ref io_Bmp);


			//-----------
			//---------------
			io_PicMain.Image = io_Bmp;
		}

		//================
		private void C01_PreparaIndiciDaA(int inp_IndUltElem, int inp_KDaPrec, int inp_BmpWidth, ref EnumSpostamento io_Spost,
			out int out_KDa, out int out_KA)
		{
			// RestaDoveSei and Fine keep the previous start index unchanged.
			out_KDa = inp_KDaPrec;
			if (io_Spost == EnumSpostamento.Continua)
			{
				out_KDa = inp_KDaPrec;
				// When the span passes 97% of the width, the start jumps so the last sample sits
				// at 75%: width 800, last 1000, previous start 200 gives 800 > 776, so start =
				// 1000 - 600 = 400.
				if (inp_IndUltElem - out_KDa > 0.97 * inp_BmpWidth)
				{
					out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
				}
			}
			else if (io_Spost == EnumSpostamento.Inizio)
			{
				out_KDa = 0;
			}
			else if (io_Spost == EnumSpostamento.PagAvanti)
			{
				// One page forward, then the mode drops to RestaDoveSei; if that passes the tail
				// position, the start is clamped to 75% from the end (never below 0) and the mode
				// becomes Fine.
				out_KDa = inp_KDaPrec + inp_BmpWidth;
				io_Spost = EnumSpostamento.RestaDoveSei;
				if (out_KDa > inp_IndUltElem - (int)(0.75 * inp_BmpWidth))
				{
					out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
					if (out_KDa < 0)
					{
						out_KDa = 0;
					}
					io_Spost = EnumSpostamento.Fine;
				}
			}
			else if (io_Spost == EnumSpostamento.PagIndietro)
			{
				// One page back, clamped at 0; the mode drops to RestaDoveSei so the move happens
				// once.
				out_KDa = inp_KDaPrec - inp_BmpWidth;
				io_Spost = EnumSpostamento.RestaDoveSei;
				if (out_KDa < 0)
				{
					out_KDa = 0;
				}
			}
			//--------------
			out_KA = inp_IndUltElem;
			// The end is capped so the window has at most width columns: start 400, last 1300,
			// width 800 gives 900 >= 800, so the end is 1199.
			if (out_KA - out_KDa >= inp_BmpWidth)
			{
				out_KA = out_KDa + inp_BmpWidth - 1;
			}
			//------------
		}
		//=========================
		private double[] C02_RendiTabValDaMostrare(DatiMis[] inp_TabMis, EnumTipoMisura inp_TipoMis, int inp_KDa, int inp_KA, int inp_IndUltElem)
		{
			double[] tabY = new double[inp_KA - inp_KDa + 1];
			// The whole series from index 0 is extracted; it is returned directly when the window
			// covers everything, else the visible slice is copied.
			tabY = MisureFa2_Estrai.RendiTabMisura(inp_IndUltElem, inp_TabMis, inp_TipoMis, 0);
			if (inp_KDa == 0 && inp_KA == inp_IndUltElem) return tabY;

			double[] tabyRet = new double[inp_KA - inp_KDa + 1];
			for (int k = inp_KDa; k <= inp_KA; k++)
			{
				tabyRet[k - inp_KDa] = tabY[k];
			}
			return tabyRet;
		}

		//==================
		private byte[] C03_RendiTabColCambiato(DatiMis[] inp_TabMis, int inp_KDa, int inp_KA)
		{
			// One flag per visible column; a non-zero flag draws that column's bar in dark red.
			byte[] tabColoreCambiato = new byte[inp_KA - inp_KDa + 1];
			for (int k = inp_KDa; k <= inp_KA; k++)
			{
				tabColoreCambiato[k - inp_KDa] = inp_TabMis[k].ColoreCambiato;
			}
			return tabColoreCambiato;
		}

		//==============
		private void C04_PreparaValMaxEMin(double[] inp_TabY, EnumTipoMisura inp_TipoMis, out double out_MaxY, out double out_MinY)
		{
			double StepMinimoAutomatico = 0.000000001;
			double MaxY = Double.MinValue;
			double MinY = Double.MaxValue;
			//---------------
			for (int k = 0; k < inp_TabY.Length; k++)
			{
				if (inp_TabY[k] > MaxY)
				{
					MaxY = inp_TabY[k];
				}
				if (inp_TabY[k] < MinY)
				{
					MinY = inp_TabY[k];
				}
			}
			//---
			if (MinY == MaxY)
				MaxY = MaxY + 0.001;

			// The step is the power of ten at or below a tenth of the range: min 49.9995, max
			// 50.0012 gives 0.00017, log10 -3.77, floor -4, step 0.0001; the limits round outward
			// to 50.0012 and 49.9995 and then widen by one step.
			StepMinimoAutomatico = (MaxY - MinY) / 10;
			double FreqStepMinimoAutomatico = Math.Log10(StepMinimoAutomatico);
			FreqStepMinimoAutomatico = Math.Floor(FreqStepMinimoAutomatico);
			StepMinimoAutomatico = 1 * Math.Pow(10, FreqStepMinimoAutomatico);
			//--

			double FreqMaxY;
			double FreqMinY;

			FreqMaxY = MaxY / StepMinimoAutomatico;
			MaxY = StepMinimoAutomatico * Math.Ceiling(FreqMaxY);
			FreqMinY = MinY / StepMinimoAutomatico;
			MinY = StepMinimoAutomatico * Math.Floor(FreqMinY);
			//-----
			out_MaxY = MaxY + StepMinimoAutomatico;
			out_MinY = MinY - StepMinimoAutomatico;
		}
		//==================
		private void C05_DisegnaScalaOrdinate(double inp_ValYMin, double inp_ValYMax, double inp_FreqNom,
			ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{
			//----
			int bmpHeigth = io_Bmp.Height;
			int bmpWidth = io_Bmp.Width;
			//-----
			System.Drawing.Font FontScalaY = new System.Drawing.Font("CourierNew", 8.25f, FontStyle.Regular);
			//-------------------
			Pen penScalaY = new Pen(Color.SlateGray);
			double stepY = W11_RendiStepDaEstremi(inp_ValYMin, inp_ValYMax);
			string strFormatYA = "{0:####,###,##0.000 000 000}";
			// When a nominal frequency is set, labels use six decimals instead of nine.
			if (inp_FreqNom > 0)
			{
				strFormatYA = "{0:#,###,###,##0.000 000}";
			}
			for (double FY = inp_ValYMin; FY < inp_ValYMax; FY = FY + stepY)       //dal min al max con step di inc
			{
				// The value maps to a pixel row with the minimum at the bottom edge and the
				// maximum at the top.
				int timY = (int)(bmpHeigth - bmpHeigth * ((FY - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));
				io_Graphic.DrawLine(penScalaY, 0, timY, bmpWidth, timY);
				string strA;
				strA = string.Format(strFormatYA, FY);
				io_Graphic.DrawString(strA, FontScalaY, Brushes.White, 0, timY);//atutti lo stesso valore della scala , scala Y
				//--
			}
			//------
		}
		//-------------------
		private void C06_DisegnaScalaAscisse(DatiMis[] inp_TabMis, int inp_KDa, int inp_KA, ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{//------
			int bmpHeigth = io_Bmp.Height;
			int bmpWidth = io_Bmp.Width;
			//------
			DateTime iniTime = new DateTime();
			//-------------------
			System.Drawing.Font FontScalaX = new System.Drawing.Font("CourierNew", 8.25f, FontStyle.Regular);
			//---
			Pen penScalaX = new Pen(Color.SlateGray);
			// Labels a minute boundary only once when several samples share second 0; the flag is
			// re-armed once a sample at second 28 or 58 is seen.
			bool giaScritto = false;
			for (int idmax = 0; idmax < bmpWidth; idmax++)
			{   //
				// Stops at the end of the table or at an entry whose time is the default DateTime
				// value.
				if (idmax + inp_KDa >= inp_TabMis.Length || inp_TabMis[idmax + inp_KDa].Ora == iniTime)
					break;
				if (inp_TabMis[idmax + inp_KDa].Ora.Second % 60 == 0 && giaScritto == false)
				{
					giaScritto = true;
					io_Graphic.DrawLine(penScalaX, idmax, 0, idmax, bmpHeigth);
					string strX;
					strX = string.Format("{0:HH:mm:ss}", inp_TabMis[idmax + inp_KDa].Ora);
					io_Graphic.DrawString(strX, FontScalaX, Brushes.White, idmax, bmpHeigth - 12);
				}
				//----   
				else if (inp_TabMis[idmax + inp_KDa].Ora.Second % 30 == 28)
				{
					giaScritto = false;
				}
			}
		}
		//------------------------

		//==

		//---------------
		private void C07_MostraIndiciDaASuGrafico(int inp_kDa, int inp_kA, DatiStatDaA inp_StatDaA, ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{//indiciDaA per vedere dove disegnare
		 //----
			if (inp_StatDaA.IndElemDa == 0 && inp_StatDaA.IndElemA == 0)
			{
				// Both indices zero means no Da/A selection is marked.
				return;
			}
			int bmpHeigth = io_Bmp.Height;
			//-----
			//-----
			if ((inp_StatDaA.IndElemDa) >= inp_kDa && (inp_StatDaA.IndElemDa <= inp_kA))//metti le du cosa solo se sono nel visibile 
			{
				Pen penDa = new Pen(Color.Yellow);
				// The marker column is the element index minus the window start; yellow marks Da
				// and red marks A.
				float scrDa = (inp_StatDaA.IndElemDa) - inp_kDa;
				io_Graphic.DrawLine(penDa, scrDa, 0, scrDa, bmpHeigth);
			}
			//-----------------
			if (inp_StatDaA.IndElemA >= inp_kDa && inp_StatDaA.IndElemA <= inp_kA)
			{
				Pen penA = new Pen(Color.Red);
				float scrA = (inp_StatDaA.IndElemA) - inp_kDa;
				io_Graphic.DrawLine(penA, scrA, 0, scrA, bmpHeigth);
			}
		}
		//---
		//==================================
		private void C10_DisegnaGraficoExNovo(double[] inp_tabY, byte[] inp_TabColCambiato,
			double inp_ValYMin, double inp_ValYMax,
			ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{
			// One less than the height, so a value at the minimum draws on the last pixel row.
			int bmpHeigth = io_Bmp.Height - 1;
			int numElementi = inp_tabY.Length;
			Pen penUno = new Pen(Color.ForestGreen);
			Pen penDueCambiato = new Pen(Color.DarkRed);

			//----------
			for (int k = 0; k < numElementi; k++)
			{
				int modY = (int)(bmpHeigth - (bmpHeigth) * (double)((inp_tabY[k] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));
				if (inp_TabColCambiato[k] == 0)
				{
					io_Graphic.DrawLine(penUno, k, bmpHeigth, k, modY);
				}
				else
				{
					io_Graphic.DrawLine(penDueCambiato, k, bmpHeigth, k, modY);
				}
			}
			//-----           
		}
		//================================

		//================================
		private void C11_SovrapponiGraficoLockBitsWithPtr(double[] inp_tabY,
			double inp_ValYMin, double inp_ValYMax,
			 ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{
			//--------
			int bmpHeigth = io_Bmp.Height;
			int numElementi = inp_tabY.Length;
			Color linea27Color = Color.White;

			//----
			unsafe
			{
				System.Drawing.Imaging.BitmapData bmpData = io_Bmp.LockBits(
					new Rectangle(0, 0, io_Bmp.Width, io_Bmp.Height), //rettangolo totale bitmap
					System.Drawing.Imaging.ImageLockMode.ReadWrite,
					io_Bmp.PixelFormat);
				//-----------

				byte* pInit = (byte*)bmpData.Scan0;

				// The row length in bytes comes from Stride, which can include padding beyond
				// width times 4.
				int larghezzaM = Math.Abs(bmpData.Stride);  //intero = arrotondato per eccesso di larghezzabitmap * 3 /4

				int dimTotaleM = bmpHeigth * larghezzaM;
				//---
				for (int Py = 0; Py < numElementi; Py++)
				{
					int modx = Py;
					int modY = (int)(bmpHeigth - (bmpHeigth) * (double)((inp_tabY[Py] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));

					// Byte offset of pixel (x, y) in the locked buffer; offsets outside the
					// buffer, such as a row equal to the height, are skipped.
					int indicePer = BYTE_PER_PIXEL * modx + modY * larghezzaM;
					if (indicePer >= 0 && indicePer < dimTotaleM)
					{
						// Bytes are stored in blue, green, red order within each 32-bit pixel, and
						// the fourth byte is left as is.
						pInit[0 + indicePer] = linea27Color.B;
						pInit[1 + indicePer] = linea27Color.G;
						pInit[2 + indicePer] = linea27Color.R;
					}

				}
				io_Bmp.UnlockBits(bmpData);
				//--------
			}
		}

		//================================
		//================================
		private void C11_SovrapponiGraficoFillrectangle(double[] inp_tabY,
			double inp_ValYMin, double inp_ValYMax,
			 ref Graphics io_Graphic, ref Bitmap io_Bmp)
		{
			//--------
			int bmpHeigth = io_Bmp.Height;

			//--------
			SolidBrush mypen = new SolidBrush(Color.Yellow);
			// Each value becomes a 2×2 yellow square at its column; a value at the maximum lands
			// on row 0.
			for (int Py = 0; Py < inp_tabY.Length; Py++)
			{
				int modx = Py;
				int modY = (int)(bmpHeigth - (bmpHeigth) * (double)((inp_tabY[Py] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));
				io_Graphic.FillRectangle(mypen, modx, modY, 2, 2);
				//----
			}
		}

		//==================
		private double W11_RendiStepDaEstremi(double inp_ValYMin, double inp_ValYMax)
		{
			// Always about ten grid lines, since the scale loop steps from the minimum up to the
			// maximum by a tenth of the range.
			double stepY = (inp_ValYMax - inp_ValYMin) / 10;
			return stepY;
		}
	}
}
