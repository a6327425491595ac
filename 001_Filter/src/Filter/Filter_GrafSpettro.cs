/*
 * Draws a spectrum graph into an off-screen bitmap that the class holds, and shows it in a
 * WinForms PictureBox. The first DisegnaSpettro call creates the bitmap and its Graphics at the
 * picture box size and loads default axis options into MOD_GtGraf. Every call then draws the DSP's
 * FFT amplitude table, overlays the filtered table passed in, sets the highlighted regions and
 * assigns the bitmap to the picture box. The bitmap, its Graphics, the GT_GRAF object and the
 * mouse position are state shared by all methods. The zoom, colour and thickness methods only
 * change MOD_GtGraf and show on a later draw, RidimensionaGrafica replaces the bitmap, and
 * DisposeGrafica releases both drawing objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JALROBEX;
using ZALDAVAN;

namespace Filter
{
    class Filter_GrafSpettro
    {
        //
        //===========================================
        //                        MEMBRI
        //===========================================
        // 

        //===========================================
        //           PROPRIETA MEMBRI PUBBLICI
        //===========================================
        //
        // 
        public GT_GRAF MOD_GtGraf = new GT_GRAF();

        /// <summary>
        /// Set from outside with the cursor position in picture box coordinates.
        /// C1_PreparaAereeDaEvidenziare reads it on each draw to place the cursor-frequency marker.
        /// </summary>
        public PointF PosMouse
        {
            get { return MOD_PosMouse; }
            set { MOD_PosMouse = value; }
        }

        //===========================================
        //                     PUBLIC
        //===========================================
        //
        // 
        public void AggiustaAscisseMassime(GT_DSP inp_Dsp)
        {
            // Aggiorna le ascisse massime dal SR del DSP
            MOD_GtGraf.OpzGraf.XValMaxIniziale = inp_Dsp.SRNom / 2;
            // Like the initial maximum set just above, the current X maximum becomes half the
            // nominal sample rate, the Nyquist limit of the FFT; SRNom 48000 gives 24000 Hz.
            MOD_GtGraf.XValMax = inp_Dsp.SRNom / 2;
        }

        /// <summary>
        /// MOD_Graphics and MOD_Bmp are only created by the first DisegnaSpettro call, so before
        /// that call both are still null here.
        /// </summary>
        public void ClearImage(ref PictureBox io_PicMain)
        {
            MOD_GtGraf.DisegnaGraficoClear(MOD_Graphics);
            io_PicMain.Image = MOD_Bmp;
        }

        /// <summary>
        /// A null bitmap marks the first call. Only then is the bitmap sized to the picture box and
        /// are the defaults loaded, so zoom and colour changes made later are not reset by each
        /// redraw.
        /// </summary>
        public void DisegnaSpettro(Filter_Opzioni inp_OpzSC, GT_DSP inp_GtDsp, double[] inp_TabAmpLogFFTFilt, ref PictureBox io_PicMain)
        {
            //
            //==================================
            // CARICA OPZIONI IN CASO DI FIRST
            //==================================
            //
            if (MOD_Bmp == null)
            {
                //
                //==================================
                // CARICA OPZIONI PRIMA VOLTA
                //==================================
                //
                B_PredisponiGrafica(io_PicMain, ref MOD_Bmp, ref MOD_Graphics);
                W27_MettiDefautInGrafGt(inp_GtDsp.SRNom, ref MOD_GtGraf);
            }
            //
            //==================================
            // CHIAMA DISEGNA GRAFICO E MOSTRA
            //==================================
            //
            C_PreparaGraficiSpettro(inp_OpzSC, inp_GtDsp, inp_TabAmpLogFFTFilt, ref MOD_GtGraf, ref MOD_Graphics, 
                ref MOD_Bmp, ref io_PicMain);
        }

        /// <summary>
        /// The fields keep their references after disposal, so the null test in DisegnaSpettro will
        /// not create new ones; this belongs at the end of the instance's use.
        /// </summary>
        public void DisposeGrafica()
        {
            //===============================================
            // MANCANDO QUESTI DISPOSE SI LEAKA E VA IN OUT DI MEMORIA
            //===============================================
            if (MOD_Bmp != null) MOD_Bmp.Dispose();
            if (MOD_Graphics != null) MOD_Graphics.Dispose();
        }

        public void InvertiColoriGraf()
        {
            //===========================================
            // INVERTI COLORI
            //===========================================
            MOD_GtGraf.OpzGraf.ColMax = GT_GRAF.RendiColoreInverso(MOD_GtGraf.OpzGraf.ColMax);
            // Only these two colours of the graph options change, each replaced by what
            // GT_GRAF.RendiColoreInverso returns for it.
            MOD_GtGraf.OpzGraf.ColSfondo = GT_GRAF.RendiColoreInverso(MOD_GtGraf.OpzGraf.ColSfondo);
        }

        public void RefreshDaOpzioniIniziali()
        {
            // The initial values used here are the ones set by W27_MettiDefautInGrafGt and by
            // AggiustaAscisseMassime.
            MOD_GtGraf.RefreshDaOpzioniIniziali();
        }

        public double RendiValXDaXGraf(float inp_XGraf, bool inp_LevaAscLegY)
        {
            // Converts a graph X coordinate to a frequency through MOD_GtGraf. This is the same
            // conversion that the frequency zoom and the mouse marker use.
            return MOD_GtGraf.RendiValXDaXGraf(inp_XGraf, inp_LevaAscLegY);
        }

        public double RendiValYDaYGraf(float inp_YGraf, bool inp_LevaOrdTit = true)
        {
            // Converts a graph Y coordinate to an amplitude through MOD_GtGraf; the second
            // argument defaults to true.
            return MOD_GtGraf.RendiValYDaYGraf(inp_YGraf, inp_LevaOrdTit);
        }

        public void RidimensionaGrafica(PictureBox inp_PicMain)
        {
            //==============================================
            // RICREA BITMAP E RIDIMENSIONA
            //==============================================
            if (MOD_Bmp != null)
            {
                if (inp_PicMain.Visible)
                {
                    // Nothing happens before the first draw or while the picture box is hidden; in
                    // those cases the current bitmap stays as it is. The old one is released once
                    // the picture box shows the new one.
                    Bitmap bmpPrec = MOD_Bmp;
                    // This Graphics draws on the old bitmap, so it is disposed and a new one is
                    // made from the new bitmap.
                    MOD_Graphics.Dispose();
                    // The new bitmap takes the picture box's current size, in the same 32-bit
                    // format as B_PredisponiGrafica, and stays blank until the next
                    // DisegnaSpettro.
                    MOD_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                    MOD_Graphics = Graphics.FromImage(MOD_Bmp);
                    inp_PicMain.Image = MOD_Bmp;
                    bmpPrec.Dispose();
                }
            }
        }

        public void SalvaSpettroSuFilePng(PictureBox inp_PicMain)
        {
            W32_SalvaSpettroSuFilePng(inp_PicMain);
        }

        public byte SpessoreTracce()
        {
            // Spessore tracce ciclico da 1 a 3
            MOD_GtGraf.OpzGraf.SpessoreTracce = (byte)(MOD_GtGraf.OpzGraf.SpessoreTracce % 3 + 1);
            // Each call steps the thickness and returns it: 1 becomes 2, 2 becomes 3 and 3 becomes
            // 1. Any other stored value v becomes v % 3 + 1, so 0 gives 1 and 5 gives 3.
            return MOD_GtGraf.OpzGraf.SpessoreTracce;
        }

        public void ZoomAmpiezza(float inp_OrdMouse, double inp_FattZoom)
        {
            D_FaiZoomAmpiezza(inp_OrdMouse, inp_FattZoom, ref MOD_GtGraf);
        }

        public void ZoomFrequenza(float inp_AscMouse, double inp_FattZoom, GT_DSP inp_GtDsp)
        {
            //
            //=======================================
            // CONVERTE INP_ASCMOUSE IN FREQUENZA PK HZ
            //=======================================
            E_FaiZoomFrequenza(inp_AscMouse, inp_FattZoom, inp_GtDsp, ref MOD_GtGraf);
        }

        //===========================================
        //                    MEMBRI
        //===========================================
        //
        //
        private Bitmap MOD_Bmp;

        //  problema con punto nullo: usiamo gli X e Y
        //     nei sistemi grafici è più usato Point
        //     Ovvero per x, y usiamo PointF
        private PointF MOD_PosMouse = new Point(0, 0);

        /// <summary>
        /// Drawing surface over MOD_Bmp; it is created, replaced and disposed together with that
        /// bitmap.
        /// </summary>
        private Graphics MOD_Graphics;

        //===========================================
        //                    PRIVATE
        //===========================================
        //
        //
        //===========================================
        //      ROUTINE DI SUPPORTO
        //===========================================
        private void B_PredisponiGrafica(PictureBox inp_PicMain, ref Bitmap io_Bmp, ref Graphics io_Graphics)
        {
            // The test reads the field, not io_Bmp, but in the one call shown io_Bmp is that same
            // field passed by ref, so an existing bitmap is never replaced here.
            if (MOD_Bmp != null)
            {
                return; //==============================================================
            }
            //
            io_Bmp = new Bitmap(inp_PicMain.Width, inp_PicMain.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            // The bitmap matches the picture box size at the first draw; only RidimensionaGrafica
            // follows a later size change.
            io_Graphics = Graphics.FromImage(io_Bmp);
        }

        private void C_PreparaGraficiSpettro(Filter_Opzioni inp_OpzSC, 
                                                GT_DSP inp_GtDsp, 
                                                double[] inp_TabAmpLogFFTFilt, 
                                                ref GT_GRAF io_GtGraf, 
                                                ref Graphics io_Graphics, 
                                                ref Bitmap io_BitMap, 
                                                ref PictureBox io_PicMain)
        {
            //
            //==================================
            // CALCOLA DATI GRAFICI DA MOSTRARE
            //==================================
            //
            io_GtGraf.OpzGraf.ColMax = Color.LimeGreen;
            // The base trace comes from inp_GtDsp.DspFft.TabAmpLogFFT and is drawn in full first,
            // so the table passed in as inp_TabAmpLogFFTFilt is then drawn over it.
            double[] inp_Tab = inp_GtDsp.DspFft.TabAmpLogFFT;
            //
            io_GtGraf.DisegnaGraficoCompleto(inp_Tab, io_Graphics);
            //
            //===============================================
            // DISEGNE QUI LE TRACCE SOVRAPPONENDOLE AL GRAFICO SOPRA
            //===============================================
            inp_Tab = inp_TabAmpLogFFTFilt;
            // Colour index 7 is forced only for the overlaid filtered trace. Setting -1 back right
            // after keeps the forced value from applying beyond this one overlay.
            io_GtGraf.NumColoreSovrappForzato = 7;
            io_GtGraf.DisegnaGraficoSovrapposto(inp_Tab, io_Graphics);
            io_GtGraf.NumColoreSovrappForzato = -1;
            //
            C1_PreparaAereeDaEvidenziare(inp_GtDsp, io_PicMain, ref io_GtGraf);
            //
            //==================================
            // MOSTRA DATI GRAFICI NELLA PICTUREBOX
            //==================================
            io_PicMain.Image = io_BitMap;
        }

        /// <summary>
        /// Sets four region types on every call: vertical marks for the DUT frequency, the
        /// calibration frequency and the mouse frequency, and a horizontal band for the noise. Each
        /// vertical type gets (0, 0) when its condition fails, so no type keeps the values from an
        /// earlier draw.
        /// </summary>
        private void C1_PreparaAereeDaEvidenziare(GT_DSP inp_GtDsp, PictureBox inp_PicMain, ref GT_GRAF io_GtGraf)
        {
            //==============================================
            // EVIDENZIA CALIB CONT
            //==============================================
            if (inp_GtDsp.DspDutAA.FreqDutNom > 0)
            {
                io_GtGraf.PreparaAreaDaEvidVert(inp_GtDsp.DspDutAA.FreqDutNom, inp_GtDsp.OpzDsp.BandaMax, (int)GT_GRAF.TIPOREGIONE._1_EvidVert);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0, 0, (int)GT_GRAF.TIPOREGIONE._1_EvidVert);
            }
            //==============================================
            // EVIDENZIA NOISE
            //==============================================
            io_GtGraf.PreparaAreaDaEvidOrizz(inp_GtDsp.DspDutAA.NoiseInDB, 4, (int)GT_GRAF.TIPOREGIONE._2_EvidOrizz);
            //
            //==============================================
            // EVIDENZIA FRQUENZA DI CALIBRAZIONE CONTINUA
            //==============================================
            double inp_FreqCal = inp_GtDsp.OpzDsp.FreqCalCont;
            // The calibration mark needs both a positive frequency and continuous calibration
            // switched on.
            if (inp_FreqCal > 0 && inp_GtDsp.DspDutAA.CalibrContOn)
            {
                io_GtGraf.PreparaAreaDaEvidVert(inp_FreqCal, inp_GtDsp.OpzDsp.BandaMax, (int)GT_GRAF.TIPOREGIONE._3_EvidVert);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0, 0, (int)GT_GRAF.TIPOREGIONE._3_EvidVert);
            }
            //
            //==============================================
            // EVIDENZIA FRQUENZA DOVE CE IL MOUSE
            //==============================================
            double inp_FreqPos = io_GtGraf.RendiValXDaXGraf(PosMouse.X, true);
            if (inp_FreqPos >= 0 && (inp_FreqPos <= io_GtGraf.XValMax && PosMouse.Y >= 0 && PosMouse.Y <= inp_PicMain.Height))
            {
                io_GtGraf.PreparaAreaDaEvidVert(inp_FreqPos, inp_GtDsp.OpzDsp.BandaMax, (int)GT_GRAF.TIPOREGIONE._5_EvidVert);
            }
            else
            {
                io_GtGraf.PreparaAreaDaEvidVert(0, 0, (int)GT_GRAF.TIPOREGIONE._5_EvidVert);
            }
        }

        /// <summary>
        /// Centres a window of ±inp_DeltaZoom on the amplitude under the mouse, rounded down to a
        /// multiple of the delta. For a mouse at -47.3 dB with delta 20: -47.3/20 = -2.365, floor
        /// gives -3, the centre is -60, so YValMin is -80 and YValMax is -40.
        /// </summary>
        private void D_FaiZoomAmpiezza(float inp_OrdMouse, double inp_DeltaZoom, ref GT_GRAF io_GtGraf)
        {
            //
            if (inp_OrdMouse < 0)
            {
                inp_OrdMouse = 0;
            }
            //
            double inp_ZoomVal = io_GtGraf.RendiValYDaYGraf(inp_OrdMouse);
            inp_ZoomVal = inp_DeltaZoom * Math.Floor((inp_ZoomVal / inp_DeltaZoom));
            io_GtGraf.YValMax = inp_ZoomVal + inp_DeltaZoom;
            io_GtGraf.YValMin = inp_ZoomVal - inp_DeltaZoom;
            //
            if (!io_GtGraf.OpzGraf.YEstremiAuto)
            {
                // With manual Y limits the grid step follows the zoom: delta 20 gives a step of 4,
                // which is ten steps across the 40 dB window.
                io_GtGraf.YStep = inp_DeltaZoom / 5;
            }
        }

        /// <summary>
        /// Works in relative frequency, where the window is clamped to 0..1. The mouse X becomes a
        /// frequency, passes through RendiFreqPkDaFft, is made relative, and a window of width
        /// inp_FattZoom is centred on it. Relative 0.9 with factor 0.4 gives 0.7..1.1, clamped to
        /// 0.7..1.0, so near an edge the window narrows instead of shifting.
        /// </summary>
        private void E_FaiZoomFrequenza(float inp_AscMouse, double inp_FattZoom, GT_DSP inp_GtDsp, ref GT_GRAF io_GtGraf)
        {
            //
            if (inp_AscMouse < 0)
            {
                inp_AscMouse = 0;
            }
            double inp_FreqHzPos = io_GtGraf.RendiValXDaXGraf(inp_AscMouse, true);
            inp_FreqHzPos = inp_GtDsp.DspDutAA.RendiFreqPkDaFft(inp_FreqHzPos);
            double inp_FreqRel = inp_GtDsp.DspDutAA.RendiFreqRelDaFreqHz(inp_FreqHzPos);
            //
            double inp_XRelMax = inp_FreqRel + (inp_FattZoom / 2);
            //
            if (inp_XRelMax > 1)
            {
                inp_XRelMax = 1;
            }
            //
            double inp_XRelMin = inp_FreqRel - (inp_FattZoom / 2);
            if (inp_XRelMin < 0)
            {
                inp_XRelMin = 0;
            }
            //
            io_GtGraf.XRelMin = inp_XRelMin;
            io_GtGraf.XRelMax = inp_XRelMax;
            //
            if (!io_GtGraf.OpzGraf.XEstremiAuto)
            {
                // With manual X limits the step scales with the factor: the default XStepIniziale
                // of 2000 with factor 0.25 gives 500.
                io_GtGraf.XStep = io_GtGraf.OpzGraf.XStepIniziale * inp_FattZoom;
            }
        }

        /// <summary>
        /// Runs once, on the first draw. The X axis spans up to half the nominal rate in steps of
        /// 2000, and Y spans -120 to 0 dB in steps of 10. RefreshDaOpzioniIniziali is called only
        /// after all the initial values are set.
        /// </summary>
        private void W27_MettiDefautInGrafGt(double inp_SampleRateNom, ref GT_GRAF io_GtGraf)
        {
            //====================================================
            // INIZIALIZZA GRAF GT CON DEFAULT
            //====================================================
            io_GtGraf.OpzGraf.NoteRight = "Frequenza in Hz";
            io_GtGraf.OpzGraf.TitleCenter = "Spettro";
            io_GtGraf.OpzGraf.TitleLeft = "Ampiezza in dB";
            //
            io_GtGraf.OpzGraf.XStepIniziale = 2000;
            io_GtGraf.OpzGraf.XValMaxIniziale = inp_SampleRateNom / 2;

            io_GtGraf.OpzGraf.YStepIniziale = 10;
            io_GtGraf.OpzGraf.YValMaxIniziale = 0;
            io_GtGraf.OpzGraf.YValMinIniziale = -120;
            //
            io_GtGraf.RefreshDaOpzioniIniziali();
        }

        /// <summary>
        /// Saves whatever image the picture box holds at that moment; after a draw that image is
        /// MOD_Bmp.
        /// </summary>
        private void W32_SalvaSpettroSuFilePng(PictureBox inp_PicMain)
        {
            //======================================================
            // SALVA SU FILE PNG
            //======================================================
            //
            FileStream MyStream;

            // FileMode.Create overwrites a file of the same name. Because the name carries the
            // time to the millisecond, each save normally makes a new file.
            MyStream = new FileStream(W32A_RendiNomeFilePng(), FileMode.Create);
            inp_PicMain.Image.Save(MyStream, System.Drawing.Imaging.ImageFormat.Png);
            
            MyStream.Close();
            MyStream.Dispose();
        }

        private string W32A_RendiNomeFilePng()
        {
            string MioNomeDir = Application.ExecutablePath;
            //
            string NomeFile = "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_Spettro.png";
            // The executable path loses its extension and gets the suffix appended, so
            // …\Filter.exe becomes …\Filter_<local time>_Spettro.png in the same folder.
            string NomeTutti = Path.ChangeExtension(MioNomeDir, null) + NomeFile;
            //
            return NomeTutti;
        }
    }
}
