/*
 * Draws the main scrolling chart into an off-screen 32bpp bitmap that is shown in a PictureBox,
 * using one pixel column per record. Each call picks a window of record indices [k_da, k_a] no
 * wider than the bitmap, according to the scroll mode in DatiGrafico. It skips the repaint when
 * the window has not moved, except in one periodic case. Otherwise it clears the bitmap and draws,
 * in order: the selected-range markers, the primary series as vertical bars coloured by
 * coloreCambiato, the time and value grids, and the secondary series as yellow pixels written
 * straight into the locked bitmap. The bitmap, its Graphics and the last drawn window are kept in
 * fields between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using NS_MisureGps_Common;
using NS_MisureGps_Estrai;
using NS_MisureGps_Opzioni;

namespace NS_MisureGps_GrafMain
{
    class MisureGps_GrafMain
    {
        /// <summary>
        /// Must match Format32bppRgb used to create the bitmap, since the pixel writes in the
        /// overlay step index bytes with it.
        /// </summary>
        const int BYTE_PER_PIXEL = 4;
        /// <summary>
        /// Created on the first draw at the PictureBox size; RidimensionaGrafica rebuilds both
        /// fields at the new size.
        /// </summary>
        Bitmap MOD_Bmp;
        Graphics MOD_Graph;
        /// <summary>
        /// Window bounds of the last repaint, compared on the next call to decide whether to skip
        /// it.
        /// </summary>
        int MOD_C_KAPrec;
        int MOD_C_KDaPrec;


        #region PUBLIC

        public void DisegnaGrafMain(DatiGps[] inp_TabMis, int inp_IndUltElem,
                                    MisureGps_Opzioni inp_Opz, DatiMostraDaA inp_MostraDaA, ref DatiGrafico io_DatiGra,
                                    ref PictureBox io_PicMain)
        {
            if (MOD_Bmp == null) B_PredisponiGrafica(io_PicMain, ref MOD_Bmp, ref MOD_Graph);

            C_DisegnaGrafMain(inp_TabMis, inp_IndUltElem, inp_Opz, inp_MostraDaA, ref io_DatiGra, ref MOD_Graph, ref MOD_Bmp,
                              ref io_PicMain);
        }



        public void DisposeGrafica()
        {
            if (MOD_Bmp != null) MOD_Bmp.Dispose();
            if (MOD_Graph != null) MOD_Graph.Dispose();
        }


        public void RidimensionaGrafica(PictureBox inp_PicMain)
        {
            // The bitmap is rebuilt only after a first draw has created it; before that,
            // DisegnaGrafMain creates it at the current size anyway.
            if (MOD_Bmp != null)
            {
                MOD_Bmp = new Bitmap(width: inp_PicMain.Width, height: inp_PicMain.Height, format: PixelFormat.Format32bppRgb);
                MOD_Graph = Graphics.FromImage(image: MOD_Bmp);
            }
        }
        #endregion






        void B_PredisponiGrafica(PictureBox inp_PicMain, ref Bitmap io_Bmp, ref Graphics io_Graph)
        {
            if (MOD_Bmp != null) return;

            io_Bmp = new Bitmap(width: inp_PicMain.Width, height: inp_PicMain.Height, format: PixelFormat.Format32bppRgb);
            io_Graph = Graphics.FromImage(image: io_Bmp);
        }



        void C_DisegnaGrafMain(DatiGps[] inp_TabMis, int inp_IndUltElem,
                               MisureGps_Opzioni inp_Opz, DatiMostraDaA inp_MostraDaA, ref DatiGrafico io_DatiGra,
                               ref Graphics io_Graphic, ref Bitmap io_Bmp, ref PictureBox io_PicMain)
        {
            //--- aggiusta valori scorrimento a seconda dello spostamento
            // --- e tenendo conto del max numero di elementi ricevuti
            int k_da;
            int k_a;
            // Sets the new window and may change the scroll mode through the ref argument, for
            // example from PagAvanti to RestaDoveSei or Fine.
            C01_PreparaIndiciDaA(inp_IndUltElem, inp_KDaPrec: io_DatiGra.IndTabMisDa, inp_BmpWidth: io_Bmp.Width, out k_da, out k_a,
                                 ref io_DatiGra.Spostamento);
            // With an unchanged window, a repaint happens only when a marker range with different
            // ends is set and the last index is a multiple of 3. For example, a last index of 301
            // is skipped and 300 is redrawn.
            if ((k_da == MOD_C_KDaPrec) && (k_a == MOD_C_KAPrec))
            {
                if (inp_MostraDaA.IndElemA == inp_MostraDaA.IndElemDa) return;

                if ((inp_IndUltElem % 3) != 0) return;
            }
            MOD_C_KAPrec = k_a;
            MOD_C_KDaPrec = k_da;



            // Stored back so the next call's C01 starts from this window.
            io_DatiGra.IndTabMisDa = k_da;
            io_DatiGra.IndTabMisA = k_a;


            //--- selettore dati grafici e gradazione
            byte[] tabColCambiato = C03_RendiTabColCambiato(inp_TabMis, inp_KDa: k_da, inp_KA: k_a);
            // Both arrays are indexed by k - k_da, so each entry's position is its pixel column.
            double[] tabGrafico = C02_RendiTabValDaMostrare(inp_TabMis, inp_Opz.PrnDiCuiGrafPri, k_da, k_a);

            double valYMax;
            double valYMin;
            C04_PreparaValMaxEMin(inp_TabY: tabGrafico, inp_PrnGraf: inp_Opz.PrnDiCuiGrafPri, out valYMax, out valYMin);
            // With a single scale, the Y bounds come from the whole table, so the scale does not
            // change while scrolling.
            if (inp_Opz.UsaScalaUnica)
            {
                double[] tabDiTutti = C02_RendiTabValDaMostrare(inp_TabMis, inp_Opz.PrnDiCuiGrafPri,
                                                                0, inp_IndUltElem);

                C04_PreparaValMaxEMin(inp_TabY: tabDiTutti, inp_PrnGraf: inp_Opz.PrnDiCuiGrafPri, out valYMax, out valYMin);
            }


            //--- cancella e ridisegna i dati base di cui non e' prevista la leggibilita' a parte
            io_Graphic.Clear(color: io_PicMain.BackColor);
            C07_MostraIndiciDaASuGrafico(k_da, k_a, inp_MostraDaA, ref io_Graphic, ref io_Bmp);
            C10_DisegnaGraficoExNovo(tabGrafico, tabColCambiato, valYMin, valYMax, ref io_Graphic, ref io_Bmp);


            //--- scala sui 2 assi
            C06_DisegnaScalaAscisse(inp_TabMis, k_da, k_a, ref io_Graphic, ref io_Bmp);
            C05_DisegnaScalaOrdinate(valYMin, valYMax, opz: inp_Opz, graphic: ref io_Graphic, bmp: ref io_Bmp);


            //--- agciunta grafico secondario
            double[] tabGraficoSec = C02_RendiTabValDaMostrare(inp_TabMis, inp_Opz.PrnDiCuiGrafSec, k_da, k_a);

            // The secondary series gets its own bounds, except when the primary is -1 and the
            // secondary is -2. In that case the primary's bounds are reused, so the two SNR series
            // share one scale.
            if ((inp_Opz.PrnDiCuiGrafPri != -1) || (inp_Opz.PrnDiCuiGrafSec != -2))
                C04_PreparaValMaxEMin(inp_TabY: tabGraficoSec, inp_PrnGraf: inp_Opz.PrnDiCuiGrafSec,
                                      out valYMax, out valYMin);

            if (inp_Opz.PrnDiCuiGrafSec == -7)
            {
                // Count of satellites tracked (code -7) is an integer series; widening by 0.05
                // keeps flat stretches inside the range.
                valYMax += 0.05; // cosi si fondono bene tutte le tonalita'
                valYMin -= 0.05;
            }

            // Runs after all Graphics drawing, so the yellow pixels land on top of the bars and
            // grids.
            C11_SovrapponiGraficoLockBitsWithPtr(tabGraficoSec, valYMin, valYMax, ref io_Graphic, ref io_Bmp);

            io_PicMain.Image = io_Bmp;
        }



        #region UTILITY
        /// <summary>
        /// The window start depends on the mode. CorreDoveSei follows the newest data: once the
        /// span exceeds 97% of the width, it jumps so the last index sits at 75% of the width. With
        /// width 400, a last index of 500 and a previous start of 100, the span 400 exceeds 388, so
        /// the start becomes 500-300=200. Modes not tested here, such as RestaDoveSei or Fine, keep
        /// the previous start.
        /// </summary>
        void C01_PreparaIndiciDaA(int inp_IndUltElem, int inp_KDaPrec, int inp_BmpWidth,
                                  out int out_KDa, out int out_KA, ref EnumSpostamento io_Spost)
        {
            out_KDa = inp_KDaPrec;

            if (io_Spost == EnumSpostamento.CorreDoveSei)
            {
                out_KDa = inp_KDaPrec;
                if (inp_IndUltElem - out_KDa > 0.97 * inp_BmpWidth) out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
            }
            else if (io_Spost == EnumSpostamento.Inizio)
                out_KDa = 0;

            else if (io_Spost == EnumSpostamento.PagAvanti)
            {
                // Paging forward moves one full width, then switches to RestaDoveSei so the page
                // is not advanced again on the next call.
                out_KDa = inp_KDaPrec + inp_BmpWidth;
                io_Spost = EnumSpostamento.RestaDoveSei;

                // If the page would pass the point that leaves 75% of a width of data, it clamps
                // to that point (not below 0) and switches to Fine.
                if (out_KDa > inp_IndUltElem - (int)(0.75 * inp_BmpWidth))
                {
                    out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
                    if (out_KDa < 0) out_KDa = 0;
                    io_Spost = EnumSpostamento.Fine;
                }
            }
            else if (io_Spost == EnumSpostamento.PagIndietro)
            {
                out_KDa = inp_KDaPrec - inp_BmpWidth;
                io_Spost = EnumSpostamento.RestaDoveSei;
                if (out_KDa < 0) out_KDa = 0;
            }




            out_KA = inp_IndUltElem;

            // Caps the window at the bitmap width. For example, a start of 200 with width 400
            // allows up to index 599, so a last index of 500 stays 500.
            if ((out_KA - out_KDa) >= inp_BmpWidth) out_KA = out_KDa + inp_BmpWidth - 1;
        }



        /// <summary>
        /// Values for the inclusive index range inp_KDa..inp_KA, read through MisureGps_Estrai with
        /// the same code set.
        /// </summary>
        double[] C02_RendiTabValDaMostrare(DatiGps[] inp_TabMis, int inp_NumDatoVoluto, int inp_KDa, int inp_KA)
        {
            double[] ret_TabDaMostrare = new double[inp_KA - inp_KDa + 1];

            for (int k = inp_KDa; k <= inp_KA; k++)
                ret_TabDaMostrare[k - inp_KDa] = MisureGps_Estrai.RendiValoreDaDatoMis(inp_ElemTabMis: inp_TabMis[k],
                                                                                       inp_CodDatoVoluto: inp_NumDatoVoluto);

            return ret_TabDaMostrare;
        }



        byte[] C03_RendiTabColCambiato(DatiGps[] inp_TabMis, int inp_KDa, int inp_KA)
        {
            byte[] ret_TabDaMostrare = new byte[inp_KA - inp_KDa + 1];

            for (int k = inp_KDa; k <= inp_KA; k++) ret_TabDaMostrare[k - inp_KDa] = inp_TabMis[k].coloreCambiato;

            return ret_TabDaMostrare;
        }





        /// <summary>
        /// Finds the min and max, then pads each by 1 unit, or by 0.00005 for codes below -4
        /// (longitude, latitude and satellite count). For example, values 30..40 with code -1 give
        /// 29..41.
        /// </summary>
        void C04_PreparaValMaxEMin(double[] inp_TabY, int inp_PrnGraf, out double out_MaxY, out double out_MinY)
        {
            double gradaz = 1;
            double maxY = double.MinValue;
            double minY = double.MaxValue;

            for (int k = 0; k < inp_TabY.Length; k++)
            {
                if (inp_TabY[k] > maxY) maxY = inp_TabY[k];
                if (inp_TabY[k] < minY) minY = inp_TabY[k];
            }

            // A flat series would give a zero range and a division by zero in the Y mapping;
            // adding 0.001 to max avoids it.
            if (minY == maxY) maxY = maxY + 0.001;



            gradaz = 1.0;
            if (inp_PrnGraf < -4) gradaz = 0.00005;

            out_MaxY = maxY + gradaz;
            out_MinY = minY - gradaz;
        }



        void C05_DisegnaScalaOrdinate(double inp_ValYMin, double inp_ValYMax, MisureGps_Opzioni opz, ref Graphics graphic,
                                      ref Bitmap bmp)
        {
            int dimYgraf = bmp.Height;
            int dimXgraf = bmp.Width;

            Font helvN825 = new Font(familyName: "CourierNew",
                                     emSize: 8.25F,
                                     style: FontStyle.Regular);

            Pen pen = new Pen(color: Color.SlateGray);


            double maxYStep = W11_RendiStepDaEstremi(inp_ValYMin: inp_ValYMin, inp_ValYMax: inp_ValYMax);

            string valYStrFormato = MisureGps_Estrai.RendiFormatYDaCodDato(opz.PrnDiCuiGrafPri);
            // For codes -4 and above, and for -7, the alignment width 12 is cut to 4 so labels
            // drawn at the left edge stay narrow.
            if ((opz.PrnDiCuiGrafPri >= -4) || (opz.PrnDiCuiGrafPri == -7)) valYStrFormato = valYStrFormato.Replace("12:", "4:");

            // Grid lines start at the minimum and repeat every tenth of the range, as set by W11.
            for (double valSstr = inp_ValYMin; valSstr < inp_ValYMax; valSstr = valSstr + maxYStep)
            {
                // The minimum maps to the bottom and the maximum to the top. For example, with
                // height 300 and range 0..100, the value 50 lands at y=150.
                int posY = (int)(dimYgraf - (dimYgraf * (valSstr - inp_ValYMin) / (inp_ValYMax - (double)inp_ValYMin)));

                graphic.DrawLine(pen: pen, x1: 0, y1: posY, x2: dimXgraf, y2: posY);

                string valYStr = string.Format(format: valYStrFormato, args: valSstr);
                graphic.DrawString(s: valYStr, font: helvN825, brush: Brushes.White, x: 0, y: posY);
            }
        }


        /// <summary>
        /// Walks one pixel column per record from k_da and stops at the end of the array or at a
        /// record whose time is still default(DateTime). At each record whose second is 0 it draws
        /// a vertical line and an HH:mm label; the first label also gets "UTC".
        /// </summary>
        void C06_DisegnaScalaAscisse(DatiGps[] inp_TabMis, int inp_KDa, int inp_KA, ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            int dimYgraf = io_Bmp.Height;
            int dimXgraf = io_Bmp.Width;

            Font helvN825 = new Font(familyName: "CourierNew",
                                     emSize: 8.25F,
                                     style: FontStyle.Regular);

            Pen pen = new Pen(color: Color.SlateGray);


            bool inizioSecondo = false;
            bool primaVolta = true;


            for (int k = 0; k < dimXgraf; k++)
            {
                if (((k + inp_KDa) >= inp_TabMis.Length) || (inp_TabMis[k + inp_KDa].oraUTC == default(DateTime))) break;


                if ((inp_TabMis[k + inp_KDa].oraUTC.Second % 60) == 0)
                {
                    // Several records can share second 0; the flag lets only the first of them
                    // draw.
                    if (inizioSecondo == false)
                    {
                        inizioSecondo = true;

                        io_Graphic.DrawLine(pen: pen, x1: k, y1: 0, x2: k, y2: dimYgraf);

                        string tmp = string.Format("{0:HH:mm} ", inp_TabMis[k + inp_KDa].oraUTC);
                        if (primaVolta)
                        {
                            tmp = tmp + "UTC";
                            primaVolta = false;
                        }
                        io_Graphic.DrawString(s: tmp, font: helvN825, brush: Brushes.White,
                                              x: k, y: dimYgraf - 12);
                    }
                }
                else
                {
                    // The flag is re-armed at seconds 28 and 58, so the next second 0 draws again.
                    if ((inp_TabMis[k + inp_KDa].oraUTC.Second % 30) == 28) inizioSecondo = false;
                }
            }
        }





        void C07_MostraIndiciDaASuGrafico(int inp_kDa, int inp_kA, DatiMostraDaA inp_MostraDaA, ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // Both indices at 0 means no selection, so no markers are drawn.
            if ((inp_MostraDaA.IndElemDa == 0) && (inp_MostraDaA.IndElemA == 0)) return;

            int dimYgraf = io_Bmp.Height;

            if ((inp_MostraDaA.IndElemDa >= inp_kDa) && (inp_MostraDaA.IndElemDa <= inp_kA))
            {
                Pen penY = new Pen(color: Color.Yellow);
                // Marker x is relative to the window start, matching the one-column-per-record
                // layout; yellow marks the start and red the end.
                float relPosX = inp_MostraDaA.IndElemDa - inp_kDa;

                io_Graphic.DrawLine(pen: penY, x1: relPosX, y1: 0, x2: relPosX, y2: dimYgraf);
            }
            if ((inp_MostraDaA.IndElemA >= inp_kDa) && (inp_MostraDaA.IndElemA <= inp_kA))
            {
                Pen penR = new Pen(color: Color.Red);
                float relPosX = inp_MostraDaA.IndElemA - inp_kDa;

                io_Graphic.DrawLine(pen: penR, x1: relPosX, y1: 0, x2: relPosX, y2: dimYgraf);
            }
        }




        void C10_DisegnaGraficoExNovo(double[] inp_tabY, byte[] inp_TabColCambiato, double inp_ValYMin, double inp_ValYMax,
                                      ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // Height-1 is the last pixel row, so the minimum maps onto the bottom row.
            int dimYgraf = io_Bmp.Height - 1;
            int dimTabGraf = inp_tabY.Length;

            Pen penGra = new Pen(color: Color.ForestGreen);
            Pen penRosso = new Pen(color: Color.DarkRed);



            for (int k = 0; k < dimTabGraf; k++)
            {
                int posY = (int)(dimYgraf - (dimYgraf * (inp_tabY[k] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));

                // Each record becomes a bar from the bottom row up to its value; the bar is green
                // when coloreCambiato is 0 and dark red otherwise.
                if (inp_TabColCambiato[k] == 0) io_Graphic.DrawLine(pen: penGra, x1: k, y1: dimYgraf, x2: k, y2: posY);
                else io_Graphic.DrawLine(pen: penRosso, x1: k, y1: dimYgraf, x2: k, y2: posY);
            }
        }





        /// <summary>
        /// Writes yellow pixels straight into the locked bitmap. Assumes 32bpp BGR byte order and
        /// positive row order from Scan0.
        /// </summary>
        unsafe void C11_SovrapponiGraficoLockBitsWithPtr(double[] inp_tabY, double inp_ValYMin, double inp_ValYMax, ref Graphics io_Graphic,
                                                         ref Bitmap io_Bmp)
        {
            int dimYgraf = io_Bmp.Height;
            int dimTabGraf = inp_tabY.Length;

            Color pixColDaConfr = Color.Yellow;

            BitmapData bmpData = io_Bmp.LockBits(rect: new Rectangle(0, 0, io_Bmp.Width, io_Bmp.Height),
                                                 flags: ImageLockMode.ReadWrite, format: io_Bmp.PixelFormat);
            byte* scan0 = (byte*)(void*)bmpData.Scan0;
            // Byte offset of a pixel is x*BYTE_PER_PIXEL + y*stride.
            int stride = Math.Abs(bmpData.Stride);
            int sizeData = dimYgraf * stride;



            for (int k = 0; k < dimTabGraf; k++)
            {
                int posX = k;
                // Unlike C10, this uses the full Height, so a value equal to the minimum gives
                // posY = Height. That lies past the last row and is dropped by the bound check
                // below.
                int posY = (int)(dimYgraf - (dimYgraf * (inp_tabY[k] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin)));

                int posPix = posX * BYTE_PER_PIXEL + posY * stride;
                // Points above the top (negative offset) or below the buffer are skipped. Only B,
                // G and R are written; the fourth byte is left as is.
                if ((posPix < 0) || (posPix >= sizeData)) continue;

                scan0[posPix] = pixColDaConfr.B;
                scan0[posPix + 1] = pixColDaConfr.G;
                scan0[posPix + 2] = pixColDaConfr.R;



                //--- per renderlo piu' visibile
                posPix = posX * BYTE_PER_PIXEL + (posY + 1) * stride;
                // A second pixel one row lower thickens the line. Only the upper bound is checked,
                // because this offset is larger than one that already passed the non-negative
                // test.
                if (posPix >= sizeData) continue;

                scan0[posPix] = pixColDaConfr.B;
                scan0[posPix + 1] = pixColDaConfr.G;
                scan0[posPix + 2] = pixColDaConfr.R;
            }
            // The written pixels are handed back to the bitmap here, before it is assigned to the
            // PictureBox.
            io_Bmp.UnlockBits(bitmapdata: bmpData);
        }
        #endregion





        #region WORKER
        /// <summary>
        /// A tenth of the range, giving about ten horizontal grid lines in C05.
        /// </summary>
        double W11_RendiStepDaEstremi(double inp_ValYMin, double inp_ValYMax)
        {
            return (inp_ValYMax - inp_ValYMin) / 10.0;
        }
        #endregion
        #region MISC
        #endregion
    }
}
