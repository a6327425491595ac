/*
 * Draws the FFT spectrum into an off-screen bitmap that is handed to a PictureBox, with one
 * GT_GRAF object holding the axes, colours and highlight areas. The bitmap and its Graphics are
 * created together on the first DisegnaSpettro, replaced together when the box is resized, and
 * released by DisposeGrafica. Each draw does a full plot of the first enabled series and overlays
 * the others, plus a noise threshold, in forced colours. It then refreshes the numbered highlight
 * areas, including one that follows the mouse position set through PosMouse. The zoom and
 * conversion methods only read or change GT_GRAF's axis values; they do not draw anything
 * themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace Scounter_CS
{
    internal class SCounter_GrafSpettro
    {

        /// <summary>
        /// Shared by drawing, zoom and pixel-to-value conversion, so a zoom changes what every
        /// later conversion returns.
        /// </summary>
        public ZALDAVAN.GT_GRAF MOD_GtGraf = new ZALDAVAN.GT_GRAF(); // il grafico dello spettro FFT
        /// <summary>
        /// Stays at (0,0) until the caller sets PosMouse; C1 tests it against the X axis and the
        /// box height to place the mouse highlight.
        /// </summary>
        private PointF MOD_PosMouse = new Point(0, 0);


        //MOD private==========================================================
        private Bitmap MOD_Bmp;
        /// <summary>
        /// Created with MOD_Bmp and replaced with it in RidimensionaGrafica, so it always draws
        /// into the current bitmap.
        /// </summary>
        private Graphics MOD_Graphics;


        //PROPERTIES==========================================================

        public PointF PosMouse // usata soltanto per la funzione di evidenziazione della frequenza col puntatore estemerno
        {
            get { return MOD_PosMouse; }
            set { MOD_PosMouse = value; }
        }

        // METODI PUBBLICI==========================================================

        public void AggiustaAscisseMassime(JALROBEX.GT_DSP inp_Dsp)
        {
            // X axis up to half the sample rate, both as current and initial value: 48000 gives
            // 24000 Hz.
            MOD_GtGraf.OpzGraf.XValMaxIniziale = inp_Dsp.SRVero / 2d;
            MOD_GtGraf.XValMax = inp_Dsp.SRVero / 2d;
        }

        public void ClearImage(ref PictureBox io_PicMain)
        {
            // Draws onto the shared bitmap, so DisegnaSpettro must have created it first;
            // reassigning the image makes the box show the cleared result.
            MOD_GtGraf.DisegnaGraficoClear(MOD_Graphics);
            io_PicMain.Image = MOD_Bmp;
        }

        public void DisegnaSpettro(SC_Opzioni inp_OpzSC, JALROBEX.GT_DSP inp_GtDsp, ref PictureBox io_PicMain)
        {
            // First call only: the bitmap takes the box's current size and the default axes take
            // the current sample rate; later sample-rate changes go through
            // AggiustaAscisseMassime.
            if (MOD_Bmp is null)
            {
                B_PredisponiGrafica(io_PicMain, ref MOD_Bmp, ref MOD_Graphics);
                W27_MettiDefautInGrafGt(inp_GtDsp.SRVero, ref MOD_GtGraf);
            }
            C_PreparaGraficiSpettro(inp_OpzSC, inp_GtDsp, ref MOD_GtGraf, ref MOD_Graphics, ref MOD_Bmp, ref io_PicMain);
        }

        public void DisposeGrafica()
        {
            if (MOD_Bmp is object)
            {
                MOD_Bmp.Dispose();
            }

            if (MOD_Graphics is object)
            {
                MOD_Graphics.Dispose();
            }
        }

        public void InvertiColoriGraf()
        {
            // Only the colour options change here; nothing is redrawn.
            MOD_GtGraf.OpzGraf.ColMax = ZALDAVAN.GT_GRAF.RendiColoreInverso(MOD_GtGraf.OpzGraf.ColMax);
            MOD_GtGraf.OpzGraf.ColSfondo = ZALDAVAN.GT_GRAF.RendiColoreInverso(MOD_GtGraf.OpzGraf.ColSfondo);
        }

        public void RefreshDaOpzioniIniziali()
        {
            MOD_GtGraf.RefreshDaOpzioniIniziali();
        }

        public double RendiValXDaXGraf(float inp_XGraf, bool inp_LevaAscLegY)
        {
            // The result follows the current axis range, so it reflects any zoom in effect.
            return MOD_GtGraf.RendiValXDaXGraf(inp_XGraf, inp_LevaAscLegY);
        }

        // 'come sopra ma riferita alla Y
        public double RendiValYDaYGraf(float inp_YGraf, bool inp_LevaOrdTit = true)
        {
            return MOD_GtGraf.RendiValYDaYGraf(inp_YGraf, inp_LevaOrdTit);
        }

        public void RidimensionaGrafica(PictureBox inp_PicMain)
        {
            // se non ho ancora mai reso visibile il Main Panel il Bmp non è stato ancora istanziato
            if (MOD_Bmp is object && inp_PicMain.Visible)
            {
                // The previous bitmap is released once the picture box shows the new one.
                Bitmap bmpPrec = MOD_Bmp;
                // The old Graphics targets the old bitmap, so it is rebuilt on the new one; the
                // new bitmap stays blank until the next DisegnaSpettro.
                MOD_Graphics.Dispose();
                MOD_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, PixelFormat.Format32bppRgb);
                MOD_Graphics = Graphics.FromImage(MOD_Bmp);
                inp_PicMain.Image = MOD_Bmp;
                bmpPrec.Dispose();
            }
        }


        public void SalvaSpettroSuFilePng(PictureBox inp_PicMain)
        {
            W32_SalvaSpettroSuFilePng(inp_PicMain);
        }

        public byte SpessoreTracce()
        {
            // Cycles the trace width through 1, 2 and 3: 1 becomes 2, 2 becomes 3, 3 becomes 1,
            // and 0 becomes 1.
            MOD_GtGraf.OpzGraf.SpessoreTracce = (byte)(MOD_GtGraf.OpzGraf.SpessoreTracce % 3 + 1);
            return MOD_GtGraf.OpzGraf.SpessoreTracce;

        }

        public void ZoomAmpiezza(float inp_OrdMouse, double inp_FattZoom)
        {
            // Only the Y limits (and step) in MOD_GtGraf change; no drawing happens here.
            D_FaiZoomAmpiezza(inp_OrdMouse, inp_FattZoom, ref MOD_GtGraf);
        }

        public void ZoomFrequenza(float inp_AscMouse, double inp_FattZoom, JALROBEX.GT_DSP inp_GtDsp)
        {
            E_FaiZoomFrequenza(inp_AscMouse, inp_FattZoom, inp_GtDsp, ref MOD_GtGraf);
        }

        //METODI PRIVATI=====================================================================================================

        private void B_PredisponiGrafica(PictureBox inp_PicMain, ref Bitmap io_Bmp, ref Graphics io_Graphics)
        {

            // Checks the field rather than io_Bmp; DisegnaSpettro passes MOD_Bmp itself by ref, so
            // both refer to the same bitmap.
            if (MOD_Bmp is object) { return; }
            // Format32bppRgb has no alpha channel, and the size stays fixed until
            // RidimensionaGrafica replaces the bitmap.
            io_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, PixelFormat.Format32bppRgb);
            io_Graphics = Graphics.FromImage(io_Bmp);
        }


        // DISEGNA SPETTRO
        // ================================================================
        private void C_PreparaGraficiSpettro(SC_Opzioni inp_OpzSC, JALROBEX.GT_DSP inp_GtDsp, ref ZALDAVAN.GT_GRAF io_GtGraf, ref Graphics io_Graphics, ref Bitmap io_BitMap, ref PictureBox io_PicMain)
        {


            // The first enabled series gets a full draw and each later one is overlaid with a
            // forced colour index: 0 for the mean, 3 for max, 4 for min and 5 for the noise
            // threshold; with only max and min enabled, max is drawn complete and min is overlaid
            // in colour 4.
            bool VE_PrimoGraficoGiaDisegnato = false;

            if (inp_OpzSC.MostraFFTNoMedia)
            {
                double[] VE_TabFFTLog = inp_GtDsp.DspFft.TabAmpLogFFT;
                io_GtGraf.DisegnaGraficoCompleto(VE_TabFFTLog, io_Graphics);
                VE_PrimoGraficoGiaDisegnato = true;
            }

            if (inp_OpzSC.MostraFFTMedia)
            {
                double[] VE_TabFFTLogMedia = inp_GtDsp.DspFft.TabAmpLogFFTMedia;

                if (VE_PrimoGraficoGiaDisegnato)
                {
                    io_GtGraf.NumColoreSovrappForzato = 0;
                    io_GtGraf.DisegnaGraficoSovrapposto(VE_TabFFTLogMedia, io_Graphics);
                }
                else
                {
                    io_GtGraf.DisegnaGraficoCompleto(VE_TabFFTLogMedia, io_Graphics);
                    VE_PrimoGraficoGiaDisegnato = true;
                }
            }

            if (inp_OpzSC.MostraFFTMax)
            {
                // Max and min come from the AA channel, while the last-cycle and mean spectra come
                // from DspFft.
                double[] VE_TabFFTMax = inp_GtDsp.DspDutAA.TabMaxAmpLogFFT;

                if (VE_PrimoGraficoGiaDisegnato)
                {
                    io_GtGraf.NumColoreSovrappForzato = 3;
                    io_GtGraf.DisegnaGraficoSovrapposto(VE_TabFFTMax, io_Graphics);
                }
                else
                {
                    io_GtGraf.DisegnaGraficoCompleto(VE_TabFFTMax, io_Graphics);
                    VE_PrimoGraficoGiaDisegnato = true;
                }
            }

            if (inp_OpzSC.MostraFFTMin)
            {
                double[] VE_TabFFTMin = inp_GtDsp.DspDutAA.TabMinAmpLogFFT;

                if (VE_PrimoGraficoGiaDisegnato)
                {
                    io_GtGraf.NumColoreSovrappForzato = 4;
                    io_GtGraf.DisegnaGraficoSovrapposto(VE_TabFFTMin, io_Graphics);
                }
                else
                {
                    io_GtGraf.DisegnaGraficoCompleto(VE_TabFFTMin, io_Graphics);
                    VE_PrimoGraficoGiaDisegnato = true;
                }
            }

            if (inp_GtDsp.OpzDsp.PicchiMinSuNoise > 0d)
            {
                // Threshold line: local noise in dB raised by PicchiMinSuNoise, so -90 dB noise
                // with 6 gives a line at -84 dB; this line is always overlaid, never drawn
                // complete.
                double[] VE_TabNoise = inp_GtDsp.DspDutAA.RendiTabNoiseLocaleDB();
                for (int i = 0, loopTo = VE_TabNoise.Length - 1; i <= loopTo; i++)
                    VE_TabNoise[i] = VE_TabNoise[i] + inp_GtDsp.OpzDsp.PicchiMinSuNoise;
                io_GtGraf.NumColoreSovrappForzato = 5;
                io_GtGraf.DisegnaGraficoSovrapposto(VE_TabNoise, io_Graphics);
            }

            // Sets the forced colour index to -1 once all overlays are drawn, instead of leaving
            // it at the last one used.
            io_GtGraf.NumColoreSovrappForzato = -1;

            //prepara eventuali aree da evidenziare                                     
            C1_PreparaAereeDaEvidenziare(inp_GtDsp, io_PicMain, ref io_GtGraf);

            // Assigning the bitmap makes the PictureBox show what was drawn into it above.
            io_PicMain.Image = io_BitMap;


        }

        /// <summary>
        /// Fills numbered highlight slots: 0 for the AA nominal frequency, 1 for the horizontal
        /// band at the AA noise level, 2 for calibration, 4 for the mouse, 5 for BB and 6 for CC.
        /// Slots that do not apply get (0, 0), so a highlight from the previous draw is
        /// overwritten, and every vertical band passes BandaMax as its second argument.
        /// </summary>
        private void C1_PreparaAereeDaEvidenziare(JALROBEX.GT_DSP inp_GtDsp, PictureBox inp_PicMain, ref ZALDAVAN.GT_GRAF io_GtGraf)
        {
            // per A-A
            io_GtGraf.PreparaAreaDaEvidVert(inp_GtDsp.DspDutAA.FreqDutNom, inp_GtDsp.OpzDsp.BandaMax, 0);
            io_GtGraf.PreparaAreaDaEvidOrizz(inp_GtDsp.DspDutAA.NoiseInDB, 4d, 1);

            double VA_FreqCalCont = inp_GtDsp.OpzDsp.FreqCalCont;
            // The calibration frequency is highlighted only when it is set above zero and
            // continuous calibration is on for AA.
            if (VA_FreqCalCont > 0d && inp_GtDsp.DspDutAA.CalibrContOn)
            {
                //evidenziazione della freq di calibrazione continua (se non è già evidenziato il relativo spot)
                io_GtGraf.PreparaAreaDaEvidVert(VA_FreqCalCont, inp_GtDsp.OpzDsp.BandaMax, 2);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0d, 0d, 2);
            }

            //evidenziazione della cella del grafico su cui passa il mouse
            {
                double VA_FreqXCellaMouse;
                VA_FreqXCellaMouse = io_GtGraf.RendiValXDaXGraf(PosMouse.X, true);
                // The mouse highlight appears only when the pointer maps to a frequency between 0
                // and the current XValMax and lies within the box height.
                if (VA_FreqXCellaMouse >= 0d && VA_FreqXCellaMouse <= io_GtGraf.XValMax && PosMouse.Y >= 0f && PosMouse.Y <= inp_PicMain.Height)
                {
                    io_GtGraf.PreparaAreaDaEvidVert(VA_FreqXCellaMouse, inp_GtDsp.OpzDsp.BandaMax, 4);
                }
                else
                {
                    io_GtGraf.PreparaAreaDaEvidVert(0d, 0d, 4);
                }
            }


            //per B-B se esiste e per C-C se esiste
            if (inp_GtDsp.OpzDsp.FreqDutNomBB > 0d)
            {
                io_GtGraf.PreparaAreaDaEvidVert(inp_GtDsp.DspDutBB.FreqDutNom, inp_GtDsp.OpzDsp.BandaMax, 5);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0d, 0d, 5);
            }

            if (inp_GtDsp.OpzDsp.FreqDutNomCC > 0d)
            {
                io_GtGraf.PreparaAreaDaEvidVert(inp_GtDsp.DspDutCC.FreqDutNom, inp_GtDsp.OpzDsp.BandaMax, 6);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0d, 0d, 6);
            }
        }

        private void D_FaiZoomAmpiezza(float inp_OrdMouse, double inp_DeltaZoom, ref ZALDAVAN.GT_GRAF io_GtGraf)
        {
            // centra sulla cella in cui si trova inp_OrdMouse
            // decrementa scala in ogni caso (anche se l'escursione iniziale non è MinY-MaxY, ma è una scala impostata)


            if (inp_OrdMouse < 0f) { inp_OrdMouse = 0f; }


            // An ordinate above the top edge was clamped to 0 just before this. The value under
            // the cursor is then rounded down to a multiple of the zoom step, and one step is
            // shown on each side: with step 10 and -37 dB under the cursor, the centre is -40 and
            // the axis runs from -50 to -30.
            double VE_YCentroCella = io_GtGraf.RendiValYDaYGraf(inp_OrdMouse, true);

            VE_YCentroCella = inp_DeltaZoom * Math.Floor(VE_YCentroCella / inp_DeltaZoom);



            io_GtGraf.YValMax = VE_YCentroCella + inp_DeltaZoom;
            io_GtGraf.YValMin = VE_YCentroCella - inp_DeltaZoom;

            // With fixed extremes the grid step is a fifth of the zoom step, so a step of 10 gives
            // 2 dB and ten intervals over the 20 dB span.
            if (!io_GtGraf.OpzGraf.YEstremiAuto)
            {
                io_GtGraf.YStep = inp_DeltaZoom / 5.0;
            }

        }

        private void E_FaiZoomFrequenza(float inp_AscMouse, double inp_FattZoom, JALROBEX.GT_DSP inp_GtDsp, ref ZALDAVAN.GT_GRAF io_GtGraf)
        {
            // effettua lo zoom sull'asse x con fattore pari a inp_FattZoom 
            // centrando sul picco vicino alla posizione inp_AscMouse


            // inserito 20/11/2019  se mouse inizia a sinistra dell'asse al posto del nr negativo di pixel metto 0 pixel 
            if (inp_AscMouse < 0f) { inp_AscMouse = 0f; }

            // rendi frequenza assoluta nella posizione del mouse se specificata
            double VE_AscCellaCentrM2 = io_GtGraf.RendiValXDaXGraf(inp_AscMouse, true);

            // rendi valore in Hz del picco vicino alla posizione originale
            double VE_Picco = inp_GtDsp.DspDutAA.RendiFreqPkDaFft(VE_AscCellaCentrM2);

            // prepara frequenza relativa corrispondente
            double VE_FreqAlCentro = inp_GtDsp.DspDutAA.RendiFreqRelDaFreqHz(VE_Picco);



            // aggiunge le metà in basso e in alto che servono, ma blocca a 1
            double VE_Allarg = VE_FreqAlCentro + inp_FattZoom / 2d;
            // The window is centred on the peak nearest the mouse rather than on the mouse itself.
            // Each side is clamped on its own, so the window narrows near the ends: a centre of
            // 0.95 with factor 0.2 gives 0.85 to 1 instead of 0.85 to 1.05.
            if (VE_Allarg > 1d)
            {
                VE_Allarg = 1d;
            }

            // rimuove le metà in basso e in alto che servono, ma blocca a 0 
            double VE_Ristring = VE_FreqAlCentro - inp_FattZoom / 2d;
            if (VE_Ristring < 0d)
            {
                VE_Ristring = 0d;
            }

            // prepara il grafico
            io_GtGraf.XRelMin = VE_Ristring;
            // Limits are relative, from 0 to 1 of the full axis: a peak at 0.3 with factor 0.2
            // gives 0.2 to 0.4.
            io_GtGraf.XRelMax = VE_Allarg;

            if (!io_GtGraf.OpzGraf.XEstremiAuto)
            {
                // The fixed step scales with the factor, so the 2000 Hz default step with factor
                // 0.2 becomes 400 Hz.
                io_GtGraf.XStep = io_GtGraf.OpzGraf.XStepIniziale * inp_FattZoom;
            }
        }

        // 'prepara in OpzioniCorrenti le nuove impostazioni del grafico
        private void W27_MettiDefautInGrafGt(double inp_SampleRateNom, ref ZALDAVAN.GT_GRAF io_GtGraf)
        {
            // Defaults: X from 0 to half the sample rate in 2000 Hz steps, and Y from -120 to 0 dB
            // in 10 dB steps; RefreshDaOpzioniIniziali is called only after all of them are set.
            io_GtGraf.OpzGraf.NoteRight = "Frequenza in Hz";
            io_GtGraf.OpzGraf.TitleCenter = "Spettro";
            io_GtGraf.OpzGraf.TitleLeft = "Ampiezza in dB";
            io_GtGraf.OpzGraf.XStepIniziale = 2000d;
            io_GtGraf.OpzGraf.XValMaxIniziale = inp_SampleRateNom / 2d;
            io_GtGraf.OpzGraf.YStepIniziale = 10d;
            io_GtGraf.OpzGraf.YValMaxIniziale = 0d;
            io_GtGraf.OpzGraf.YValMinIniziale = -120d;

            io_GtGraf.RefreshDaOpzioniIniziali();

        }


        private void W32_SalvaSpettroSuFilePng(PictureBox inp_PicMain)
        {
            // FileMode.Create overwrites an existing file of the same name, and the picture box
            // must already hold an image to save.
            FileStream VE_FileStr = new FileStream(W32A_RendiNomeFilePng(), FileMode.Create);
            inp_PicMain.Image.Save(VE_FileStr, ImageFormat.Png);
            VE_FileStr.Close();
            VE_FileStr.Dispose();
        }

        private string W32A_RendiNomeFilePng()
        {
            string VE_NomeBase = Application.ExecutablePath;
            // The name is the executable path without its extension, then "_", a timestamp to the
            // millisecond and "_Spettro.png", so Scounter.exe gives
            // Scounter_<timestamp>_Spettro.png and saves within the same second still get distinct
            // names.
            string VE_Data = "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_Spettro.png";
            return Path.ChangeExtension(VE_NomeBase, null) + VE_Data;

        }






    }
}
