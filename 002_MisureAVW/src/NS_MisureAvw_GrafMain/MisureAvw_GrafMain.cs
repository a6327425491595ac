using NS_MisureAvw_Common;
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NS_MisureAvw_Opzioni;
using NS_MisureAvw_Nomi;

namespace NS_MisureAvw_GrafMain
{
    /// <summary>
    /// Keeps one off-screen 24-bit bitmap and its Graphics across calls, redrawing into it and then
    /// assigning it to the PictureBox.
    /// </summary>
    class MisureAvw_GrafMain
    {

        // bytes per pixel
        private const int BYTE_PER_PIXEL = 4;

        // bitmap grafica principale
        Bitmap MOD_Bmp = null;
        // oggetto Graphics associato alla Bitmap "MOD_Bmp"
        Graphics MOD_Graph = null;
        // Indici delle ultime variabili disegnate
        private int MOD_C_KAPrec = 0;
        /// <summary>
        /// Start and end indices drawn last time; a redraw is skipped when the new window matches
        /// them, subject to the checks in C_DisegnaGrafMain.
        /// </summary>
        private int MOD_C_KDaPrec = 0;

        /// <summary>
        /// Disegna il grafico principale delle misure
        /// </summary>
        public void DisegnaGrafMain(DatiMis[] inp_TabMis, int inp_IndUltElem,
                                    MisureAvw_Opzioni inp_Opz, DatiStatDaA inp_StatDaA,
                                    ref DatiGrafico io_DatiGra, ref PictureBox io_PicMain)
        {
            // The bitmap is created lazily on the first draw so the PictureBox already has its
            // final size.
            if (MOD_Bmp == null)
            {
                B_PredisponiGrafica(io_PicMain, ref MOD_Bmp, ref MOD_Graph);
            }

            // Se ridimensionata la grafica devo conseguentemente aggiustare Bitmap e Graph
            if (MOD_Bmp.Width != io_PicMain.Width)
            {
                // Only a width change triggers a new bitmap; a height-only change keeps the old
                // bitmap and its scaling.
                RidimensionaGrafica(io_PicMain);
            }

            // Call order matters: the bitmap must exist and match the width before drawing, since
            // the window size in samples equals the bitmap width in pixels.
            C_DisegnaGrafMain(inp_TabMis, inp_IndUltElem, inp_Opz, inp_StatDaA,
                                 ref io_DatiGra, ref MOD_Graph, ref MOD_Bmp, ref io_PicMain);

        }

        /// <summary>
        /// Dispose Bitmap e Graphics
        /// </summary>
        public void DisposeGrafica()
        {
            // Bitmap and Graphics are disposed but the fields are kept, so this must only be
            // called when no more drawing follows.
            if (MOD_Bmp != null)
            {
                MOD_Bmp.Dispose();
            }
            if (MOD_Graph != null)
            {
                MOD_Graph.Dispose();
            }
        }

        /// <summary>
        /// Ridimensiona bitmap e Graph
        /// </summary>
        public void RidimensionaGrafica(PictureBox inp_PicMain)
        {
            if (MOD_Bmp != null)
            {
                // Does nothing when no bitmap exists yet; the first draw creates it instead.
                MOD_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, PixelFormat.Format32bppRgb);
                MOD_Graph = Graphics.FromImage(MOD_Bmp);
            }
        }


        #region Metodi module PRIVATE

        /// <summary>
        /// Disposiziona le variabili necessarie
        /// </summary>
        private void B_PredisponiGrafica(PictureBox inp_PicMain,
                                        ref Bitmap io_Bmp, ref Graphics io_Graph)
        {
            if (MOD_Bmp == null)
            {
                io_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, PixelFormat.Format32bppRgb);
                io_Graph = Graphics.FromImage(io_Bmp);
            }
        }

        /// <summary>
        /// Disegna lo schema della struttura
        /// </summary>
        private void C_DisegnaGrafMain(DatiMis[] inp_TabDatMis, int inp_IndUltElem,
                                   MisureAvw_Opzioni inp_Opz, DatiStatDaA inp_StatDaA,
                                   ref DatiGrafico io_DatiGra, ref Graphics io_Graphic, ref Bitmap io_Bmp, ref PictureBox io_PicMain)
        {
            int tmpKA;
            int tmpKDa;
            // Computes the visible window; one sample maps to one pixel column, so the window
            // holds at most as many samples as the bitmap is wide.
            C01_PreparaIndiciDaA(inp_IndUltElem, io_DatiGra.IndTabMisDa, io_Bmp.Width,
                                ref io_DatiGra.Spostamento, out tmpKDa, out tmpKA);
            // non rinfresco se non cambiati gli indici da - a
            // e se sono su misurazione logger in corso aspetto almeno tre cicli prima di rinfrescare
            if ((tmpKDa == MOD_C_KDaPrec) && (tmpKA == MOD_C_KAPrec))
            {
                // non rinfresco se la partenza coincide con la fine dell'intervallo
                if (inp_StatDaA.IndElemA == inp_StatDaA.IndElemDa)
                {
                    // An empty selection (start equal to end) with an unchanged window means
                    // nothing new to show.
                    return;
                }
                // rinfrescamento ogni tre cicli di misura quando sto misurando
                if (inp_TabDatMis[inp_IndUltElem].NumCicli % 3 != 0)
                {
                    // With an unchanged window, only every third measuring cycle causes a redraw,
                    // to limit repaint cost while recording.
                    return;
                }
            }
            // Sopravvento il rinfresco se è stato premuto tasto DateTimePicker di inizio/fine grafico
            if ((tmpKDa == MOD_C_KDaPrec) && (tmpKA == MOD_C_KAPrec)
                    && (inp_StatDaA.IndElemA != inp_StatDaA.IndElemDa) && (inp_TabDatMis[inp_IndUltElem].NumCicli % 3 != 0))
            {
                // Repeats the same condition as the block above and returns in the same cases.
                return;
            }

            // memorizzo gli indici appena convalidati
            MOD_C_KAPrec = tmpKA;
            MOD_C_KDaPrec = tmpKDa;
            // The validated indices are written back so the next call starts from this window.
            io_DatiGra.IndTabMisDa = tmpKDa;
            io_DatiGra.IndTabMisA = tmpKA;

            // rendo la tabella dei dati colore cambiato corrispondente all'intervallo in esame
            byte[] tmpTabColCambiato = C03_RendiTabColCambiato(inp_TabDatMis, tmpKDa, tmpKA);
            // rendo la tabella dei dati
            double[] tmpTabY = C02_RendiTabValDaMostrare(inp_TabDatMis, inp_Opz.TipoMisuraPri, tmpKDa, tmpKA);
            // valore massimo e minimo del grafico - lasciano un piccolo degradè
            double tmpValYMax;
            double tmpValYMin;
            // The primary and secondary readings get separate vertical scales; the primary one is
            // recomputed below when a single scale is chosen.
            C04_PreparaValMaxEMin(tmpTabY, inp_Opz.TipoMisuraPri, out tmpValYMax, out tmpValYMin);
            // se il max e min è su tutto il range devo tenerne conto
            if (inp_Opz.UsaScalaUnica)
            {
                var tmpTabY_Tutti = C02_RendiTabValDaMostrare(inp_TabDatMis, inp_Opz.TipoMisuraPri, 0, inp_IndUltElem);
                // With a single scale the range covers every sample from 0 to the last one, so the
                // axis does not jump while scrolling.
                C04_PreparaValMaxEMin(tmpTabY_Tutti, inp_Opz.TipoMisuraPri, out tmpValYMax, out tmpValYMin);
                tmpTabY_Tutti = null;
            }

            // CLEARARE lo sfondo
            io_Graphic.Clear(io_PicMain.BackColor);
            // disegno i moduli degli indici da e a 
            C07_MostraIndiciDaASuGrafico(tmpKDa, tmpKA, inp_StatDaA, ref io_Graphic, ref io_Bmp);
            // grafico nuovo, cancello il precedente
            C10_DisegnaGraficoExNovo(tmpTabY, tmpTabColCambiato, tmpValYMin, tmpValYMax, ref io_Graphic, ref io_Bmp);
            // Scala verticale
            C05_DisegnaScalaOrdinate(tmpValYMin, tmpValYMax, ref io_Graphic, ref io_Bmp);
            // Scala orizzontale
            C06_DisegnaScalaAscisse(inp_TabDatMis, tmpKDa, tmpKA, ref io_Graphic, ref io_Bmp);

            // rendo i dati sul grafico sovrapposto
            tmpTabY = C02_RendiTabValDaMostrare(inp_TabDatMis, inp_Opz.TipoMisuraSec, tmpKDa, tmpKA);

            // Recomputes the range for the secondary reading; it is overlaid with its own scale
            // and has no axis labels.
            C04_PreparaValMaxEMin(tmpTabY, inp_Opz.TipoMisuraSec, out tmpValYMax, out tmpValYMin);
            // se il max e min è su tutto il range devo tenerne conto
            if (inp_Opz.UsaScalaUnica)
            {
                var tmpTabY_Tutti = C02_RendiTabValDaMostrare(inp_TabDatMis, inp_Opz.TipoMisuraSec, 0, inp_IndUltElem);
                C04_PreparaValMaxEMin(tmpTabY_Tutti, inp_Opz.TipoMisuraSec, out tmpValYMax, out tmpValYMin);
                tmpTabY_Tutti = null;
            }

            // The overlay is drawn last so its points stay on top of the bars, markers and scales.
            C11_SovrapponiGraficoFillrectangle(tmpTabY, tmpValYMin, tmpValYMax, ref io_Graphic, ref io_Bmp);

            // mostro a video
            io_PicMain.Image = io_Bmp;

        }


        /// <summary>
        /// Prepara gli indici dei limiti da-a di visualizzazione 
        /// calcolandoli in base all'ultimo dato fornito e al parametro di spostamento richiesto.
        /// </summary>
        private void C01_PreparaIndiciDaA(int inp_IndUltElem, int inp_KDaPrec, int inp_BmpWidth, ref EnumSpostamento io_Spost,
                                                            out int out_KDa, out int out_KA)
        {
            // se stiamo aggiornando non dobbiamo perdere l'inizio del grafico per cui rinuncio alla visualizzazione dei 
            // secondi grezzi appena immagazzinati come funziona la funzione standard del grafico inp_Spostamento==E_SPO_DANT
            out_KDa = inp_KDaPrec;
            // While staying put or at the end, the window follows new data: once the last sample is
            // more than 97% of the width past the start, the start jumps so the last sample sits at
            // 75%. Example: width 800, start 0, last 780 > 776 gives start 780 - 600 = 180.
            if (io_Spost == EnumSpostamento.RestaDoveSei || io_Spost == EnumSpostamento.Fine)// resta dove sei
            {// niente va bene così
                out_KDa = inp_KDaPrec;
                // porto avanti se la distanza è troppa
                if (inp_IndUltElem - out_KDa > 0.97 * inp_BmpWidth)
                {
                    out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
                }
            }
            else if (io_Spost == EnumSpostamento.Inizio)
            {// vai all'Inizio
                out_KDa = 0;
            }
            else if (io_Spost == EnumSpostamento.PagAvanti)// pagina avanti
            {
                out_KDa = inp_KDaPrec + inp_BmpWidth;
                // Paging is a one-shot request, so the mode is set back to staying put for the
                // next call.
                io_Spost = EnumSpostamento.RestaDoveSei;
                // controllo se non oltre la fine
                if (out_KDa > inp_IndUltElem - (int)(0.75 * inp_BmpWidth))
                {
                    // Paging past the end clamps so the last sample sits at 75% of the width,
                    // never before index 0, and switches the mode to end.
                    out_KDa = inp_IndUltElem - (int)(0.75 * inp_BmpWidth);
                    if (out_KDa < 0)
                    {
                        out_KDa = 0;
                    }
                    io_Spost = EnumSpostamento.Fine;
                }
            }
            else if (io_Spost == EnumSpostamento.PagIndietro)// pagina indietro
            {
                out_KDa = inp_KDaPrec - inp_BmpWidth;
                io_Spost = EnumSpostamento.RestaDoveSei;
                if (out_KDa < 0)
                {
                    out_KDa = 0;
                }
            }

            // The end index is the start plus width minus 1, capped at the last sample. Example:
            // start 180, width 800, last 780 gives end 780.
            out_KA = Math.Min(out_KDa + inp_BmpWidth - 1, inp_IndUltElem);

        }
        /// <summary>
        /// Rende la tabella dei dati corrispondente all'intervallo in esame
        /// </summary>

        private double[] C02_RendiTabValDaMostrare(DatiMis[] inp_TabDatMis, EnumTipoMisura inp_TipoMis, int inp_KDa, int inp_KA)
        {
            // Holds one value per sample from start to end inclusive; index 0 is the start sample.
            double[] tmpTabY = new double[inp_KA - inp_KDa + 1];
            for (int cnt = inp_KDa; cnt <= inp_KA; cnt++)
            {
                tmpTabY[cnt - inp_KDa] = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiValMisura(inp_TabDatMis[cnt], inp_TipoMis);
            }
            return tmpTabY;
        }

        /// <summary>
        /// Rende la tabella dei flag colore cambiato eventualmente da prima di inp_KDa
        /// </summary>
        private byte[] C03_RendiTabColCambiato(DatiMis[] inp_TabMis, int inp_KDa, int inp_KA)
        {
            // Flags are copied per sample; a non-zero flag draws that bar in the alternate colour.
            byte[] tmpTabCol = new byte[inp_KA - inp_KDa + 1];
            for (int cnt = inp_KDa; cnt <= inp_KA; cnt++)
            {
                tmpTabCol[cnt - inp_KDa] = inp_TabMis[cnt].ColoreCambiato;
            }
            return tmpTabCol;
        }

        /// <summary>
        /// Calcola massimo e minimo valore da mostrare da tabella valori da mostrare
        /// con ritocco verso l'alto o il basso di 0.01 (0.1 per le tensioni)
        /// </summary>
        private void C04_PreparaValMaxEMin(double[] inp_TabY, EnumTipoMisura inp_TipoMis, out double out_MaxY, out double out_MinY)
        {
            double tmpOf = 0.0;
            // Min and Max throw on an empty array; the index window always holds at least one
            // sample when start does not exceed end.
            double tmpValYMin = inp_TabY.Min();
            double tmpValYMax = inp_TabY.Max();
            tmpOf = 0.01;
            // Voltage is spotted by its long name beginning with "Tens", so renaming those labels
            // changes the margin. Example: values 229.4 to 231.0 give a range of 229.3 to 231.1.
            if (MisureAvw_Nomi.RendiNomeTipoDato(inp_TipoMis, true).IndexOf("Tens") == 0)
            {
                tmpOf = 0.1;
            }
            out_MaxY = tmpValYMax + tmpOf;
            // The margin also keeps max and min apart when all values are equal, avoiding division
            // by zero in the pixel formulas.
            out_MinY = tmpValYMin - tmpOf;
        }

        /// <summary>
        /// Disegna la scala ordinate in corrispondenza dei valori inp_ValYMin e inp_ValYMax.
        /// </summary>
        private void C05_DisegnaScalaOrdinate(double inp_ValYMin, double inp_ValYMax, ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // altezza della bitmap
            int tmpHeight = io_Bmp.Height;
            // larghezza della bitmap
            int tmpWidth = io_Bmp.Width;
            // il font per la scala
            Font tmpFontScale = new Font("CourierNew", (float)8.25, FontStyle.Regular);
            // la penna per gli assi ordinate
            Pen tmpPen = new Pen(System.Drawing.Color.SlateGray);
            // calcolo l'incremento ordinate fra le linee orizzontali in base numero di tacche da 10 costanti
            var tmpStepY = W11_RendiStepDaEstremi(inp_ValYMin, inp_ValYMax);

            // disegno la scala
            for (double tmpY = inp_ValYMin; tmpY < inp_ValYMax; tmpY = tmpY + tmpStepY)
            {
                // rendo il numero di pixel dal basso corrispondenti ai valori di struttura risolutiva
                int tmpPixelY = (int)(tmpHeight - tmpHeight * (tmpY - inp_ValYMin) / (inp_ValYMax - inp_ValYMin));
                // traccio linea orizzontale
                io_Graphic.DrawLine(tmpPen, 0, tmpPixelY, tmpWidth, tmpPixelY);
                // scrivo la scala con 4 cifre intere formattate
                string tmpStScala = string.Format("{0:###0.00}", tmpY);
                io_Graphic.DrawString(tmpStScala, tmpFontScale, Brushes.White, 0, tmpPixelY);
            }
        }

        /// <summary>
        /// Disegna la scala delle ascisse
        /// </summary>
        private void C06_DisegnaScalaAscisse(DatiMis[] inp_TabDatMis, int inp_KDa, int inp_KA,
                                            ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // lesito della ricerca in tabella di un valore a 0 
            DateTime tmpZeroData = new DateTime();
            // altezza della bitmap
            int tmpHeight = io_Bmp.Height;
            // larghezza della bitmap
            int tmpWidth = io_Bmp.Width;
            // il font per la scala asci
            Font tmpFontScale = new Font("CourierNew", (float)8.25, FontStyle.Regular);
            // la penna per gli assi ascisse
            Pen tmpPen = new Pen(System.Drawing.Color.SlateGray);
            // variabile di esclusione della decina di secondi
            bool tmpPrimoGiro = false;

            // disegno la scala
            for (int tmpX = 0; tmpX < tmpWidth; tmpX++)
            {
                // Stops at the end of the table or at the first sample whose time is the default
                // DateTime, meaning not yet recorded.
                if ((tmpX + inp_KDa >= inp_TabDatMis.Length) ||
                    (inp_TabDatMis[tmpX + inp_KDa].Ora == tmpZeroData))
                {
                    break;
                }
                // se primo giro e limite minuto tracciare mostro linea verticale e ora
                if ((inp_TabDatMis[tmpX + inp_KDa].Ora.Second % 60 == 0) && !tmpPrimoGiro)
                {
                    tmpPrimoGiro = true;
                    // traccio linea verticale ascissa
                    io_Graphic.DrawLine(tmpPen, tmpX, 0, tmpX, tmpHeight);
                    string tmpStScala = string.Format("{0:HH:mm:ss}", inp_TabDatMis[tmpX + inp_KDa].Ora);
                    io_Graphic.DrawString(tmpStScala, tmpFontScale, Brushes.White, tmpX, tmpHeight - 12);
                }
                else if (inp_TabDatMis[tmpX + inp_KDa].Ora.Second % 30 == 28)
                {// a 28 secondi riabilito il tracciamento del minuto successivo
                    tmpPrimoGiro = false;
                }
            }
        }
        /// <summary>
        /// Disegna sul grafico gli indici di selezione da-a se non entrambi a zero
        /// </summary>
        private void C07_MostraIndiciDaASuGrafico(int inp_kDa, int inp_kA, DatiStatDaA inp_StatDaA,
                                                 ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // se valori zero non disegno
            if ((inp_StatDaA.IndElemDa == 0) && (inp_StatDaA.IndElemA == 0))
            {
                return;
            }
            // altezza della bitmap
            int tmpHeight = io_Bmp.Height;

            // disegno appare l'indice da se dentro range corrente
            if ((inp_StatDaA.IndElemDa >= inp_kDa) && (inp_StatDaA.IndElemDa <= inp_kA))
            {
                Pen tmpUnpeDa = new Pen(Color.Yellow);
                // Markers are positioned relative to the window start, matching one pixel column
                // per sample.
                float tmpExDa = inp_StatDaA.IndElemDa - inp_kDa;
                io_Graphic.DrawLine(tmpUnpeDa, tmpExDa, 0, tmpExDa, tmpHeight);
            }
            // disegno a se dentro range corrente
            if ((inp_StatDaA.IndElemA >= inp_kDa) && (inp_StatDaA.IndElemA <= inp_kA))
            {
                Pen tmpUnpeA = new Pen(Color.Red);
                float tmpExA = inp_StatDaA.IndElemA - inp_kDa;
                io_Graphic.DrawLine(tmpUnpeA, tmpExA, 0, tmpExA, tmpHeight);
            }
        }

        /// <summary>
        /// Disegna grafico nuovo a partire dai dati forniti
        /// </summary>
        private void C10_DisegnaGraficoExNovo(double[] inp_tabY, byte[] inp_ColoreCambiato, double inp_ValYMin, double inp_ValYMax,
                                              ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // Uses height minus 1 so the bar base lies on the last visible row.
            int tmpHeight = io_Bmp.Height - 1;
            int tmpCountMax = inp_tabY.Length;

            // creo le due penne per normale e cambiata
            Pen tmpPenNormale = new Pen(System.Drawing.Color.DarkGreen);
            Pen tmpPenCambiata = new Pen(System.Drawing.Color.DarkRed);

            // disegno la tabella nel precedente intervallo tabKDa-tabKA
            for (int tmpX = 0; tmpX < tmpCountMax; tmpX++)
            {
                // Same value-to-row mapping as the vertical scale, so bars line up with the scale
                // lines.
                int tmpPixelY = (int)(tmpHeight - tmpHeight * (inp_tabY[tmpX] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin));
                if (inp_ColoreCambiato[tmpX] == 0)
                {
                    // colonnine da zero
                    io_Graphic.DrawLine(tmpPenNormale, tmpX, tmpHeight, tmpX, tmpPixelY);
                }
                else
                {
                    // colonnine da zero
                    io_Graphic.DrawLine(tmpPenCambiata, tmpX, tmpHeight, tmpX, tmpPixelY);
                }
            }
        }

        /// <summary>
        /// Sovrappone grafico per dati di misura secondaria scrivendo direttamente i pixel della bitmap
        /// </summary>
        private unsafe void C11_SovrapponiGraficoLockBitsWithPtr(double[] inp_tabY, double inp_ValYMin, double inp_ValYMax, 
                                                                ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            int tmpHeight = io_Bmp.Height;
            int tmpCountMax = inp_tabY.Length;
 
            // creazione colore e penna per colore cambiato
            Color tmpColCambiato = Color.Yellow;

            // creazione bitmap tramite puntatori
            BitmapData bmpData = io_Bmp.LockBits(new Rectangle(0, 0, io_Bmp.Width, io_Bmp.Height), ImageLockMode.ReadWrite, io_Bmp.PixelFormat);
            // Writes bytes in BGR order with 4 bytes per pixel, which holds only for 32bpp bitmaps
            // like the one this class creates.
            byte* ptr = (byte*)(void*)bmpData.Scan0;
            int bmpStride = Math.Abs(bmpData.Stride);
            int bmpSize = io_Bmp.Height * bmpStride;
            // disegno la tabella nel precedente intervallo tabKDa-tabKA
            for (int tmpIrel = 0; tmpIrel < tmpCountMax; tmpIrel++)
            {
                // i assoluto ascissa
                int tmpI = tmpIrel;
                // j assoluto ordinata corrispondenti ai valori di struttura risolutiva
                int tmpJ = (int)(tmpHeight - tmpHeight * (inp_tabY[tmpIrel] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin));
                // pongo il valore sul punto corrispondente
                int offset = BYTE_PER_PIXEL * tmpI + tmpJ * (bmpStride);
                // Offsets outside the buffer are skipped, so values beyond the scale are not
                // drawn.
                if (offset >= 0 && offset < bmpSize)
                {
                    ptr[offset] = tmpColCambiato.B;
                    ptr[offset + 1] = tmpColCambiato.G;
                    ptr[offset + 2] = tmpColCambiato.R;
                }
                // Also paints the row below to make a two-pixel-tall dot.
                offset = BYTE_PER_PIXEL * tmpI + (tmpJ + 1) * bmpStride;
                if (offset >= 0 && offset < bmpSize)
                {
                    ptr[offset] = tmpColCambiato.B;
                    ptr[offset + 1] = tmpColCambiato.G;
                    ptr[offset + 2] = tmpColCambiato.R;
                }
            }
            io_Bmp.UnlockBits(bmpData);
        }
        /// <summary>
        /// Sovrappone grafico per dati di misura secondaria, fillrectagle che elimina effetto quadrettatura
        /// </summary>
        private void C11_SovrapponiGraficoFillrectangle(double[] inp_tabY, double inp_ValYMin, double inp_ValYMax,
                                                                ref Graphics io_Graphic, ref Bitmap io_Bmp)
        {
            // altezza bitmap
            int tmpHeight = io_Bmp.Height;

            // creazione colore e penna per colore cambiato
            SolidBrush tmpBrush = new SolidBrush(Color.Yellow);

            // disegno la tabella nel precedente intervallo tabKDa-tabKA
            for (int tmpIrel = 0; tmpIrel < inp_tabY.Length; tmpIrel++)
            {
                // i assoluto ascissa
                int tmpI = tmpIrel;
                // j assoluto ordinata corrispondenti ai valori di struttura risolutiva
                int tmpJ = (int)(tmpHeight - tmpHeight * (inp_tabY[tmpIrel] - inp_ValYMin) / (inp_ValYMax - inp_ValYMin));
                // pongo il valore sul punto corrispondente
                io_Graphic.FillRectangle(tmpBrush, tmpI, tmpJ, 2, 2);
            }
        }

        /// <summary>
        /// Rende lo step "estetico" dalla differenza fra ValMax e ValMin
        /// </summary>
        private double W11_RendiStepDaEstremi(double inp_ValYMin, double inp_ValYMax)
        {
            // Always one tenth of the range, so the scale draws ten lines whatever the values.
            return (inp_ValYMax - inp_ValYMin) / 10;
        }
        #endregion



    }
}
