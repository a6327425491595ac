/*
 * Renders a table of values as a chart on a caller-supplied Graphics, and converts between data
 * values and pixel positions on that chart. A complete draw clears the surface and works out the
 * layout from the visible clip bounds. It can round the axis ranges to tidy steps, then writes
 * titles, notes, axis labels and grid, plots the trace and shades the highlight areas. The visible
 * X window is kept as fractions XRelMin..XRelMax of XValMin..XValMax, and every X mapping, index
 * lookup and label goes through that window. Overlay draws and the public coordinate conversions
 * reuse the layout and ranges stored by the last complete draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALDAVAN
{
    public class GT_GRAF
    {
        /// <summary>
        /// Shared by every instance: each constructor increments it and takes the new value as its
        /// own number, so the first instance created is number 1.
        /// </summary>
        private static int MOD_StaticNumIstanzeCreate = 0;
        /// <summary>
        /// One font for all text; title and note placement estimate a string's width as font size
        /// times character count, about 8 pixels per character here.
        /// </summary>
        private Font MOD_Fnt = new Font("Courier New", 8f);
        private GtDimGraf MOD_DimGraf;
        /// <summary>
        /// Seven highlight slots, each drawn with the colour at the same index of
        /// OpzGraf.ColAreaEvid. A slot left zero-filled (Valore, BandaX and BandaY all 0) ends up
        /// as a zero-height rectangle and draws nothing.
        /// </summary>
        private StructAreaDaEvid[] MOD_AreeDaEvid = new StructAreaDaEvid[7];
        /// <summary>
        /// Density threshold: T15 compares the number of samples per pixel of plot width with this
        /// value, and at or above it plots max/min/mean envelopes instead of every sample.
        /// </summary>
        private int MOD_MaxNumPixelPerX = 250;
        /// <summary>
        /// Negative means no forced colour; zero or more pins every overlay trace to the colour
        /// RendiColoreDaSovrapporre gives for this index.
        /// </summary>
        private int MOD_NumColoreSovrappForzato = -1;
        private int MOD_NumIstanza;
        private GT_GRAF_Opzioni MOD_OpzGraf;
        private bool MOD_LegXIsLog = false;
        private bool MOD_LegYIsLog = false;
        private string MOD_StringaFormatX = "";
        private string MOD_StringaFormatY = "";
        /// <summary>
        /// Width in pixels reserved for the Y labels; T01 also subtracts it on the right side, so
        /// the plot width is the surface width minus twice this.
        /// </summary>
        private float MOD_WidthLegY = 90f;
        /// <summary>
        /// The visible X window as fractions of XValMin..XValMax; 0 and 1 show the whole range.
        /// </summary>
        private double MOD_XRelMax = 1;
        private double MOD_XRelMin = 0;
        /// <summary>
        /// Defaults only: the constructor replaces the X and Y limits and YStep with the option
        /// values, and XStep too unless X auto-ranging is on.
        /// </summary>
        private double MOD_XStep = 2000.0;
        private double MOD_XValMax = 24000.0;
        private double MOD_XValMin = 0;
        private double MOD_YStep = 10.0;
        private double MOD_YValMax = 0;
        private double MOD_YValMin = -120.0;
        /// <summary>
        /// Set when T15 had to switch MostraTutti off because the data were too dense; a later call
        /// with fewer samples per pixel switches it back on and clears this.
        /// </summary>
        private bool MOD_T15_ToltoMostraTutti;  // prima chiamata
        /// <summary>
        /// Current position in the overlay colour cycle, kept across calls so successive overlaid
        /// traces take successive colours.
        /// </summary>
        private int MOD_T15A01_IndColore = 0;


        //==== PROPERTIES =============

        //-----    TabAreeDaEvid -abbreviato TAE ------------
        public StructAreaDaEvid[] AreeDaEvid
        {
            get { return MOD_AreeDaEvid; }
            set { MOD_AreeDaEvid = value; }
        }

        //-----    DimGraf --------
        private GtDimGraf DimGraf                //  = T01_RendiDimGrafAvvalorato()
        {
            // Only the complete draw assigns it; every other drawing step and the coordinate
            // conversions read the layout stored there.
            get { return MOD_DimGraf; }
            set { MOD_DimGraf = value; }
        }

        //-----    MaxNumPixelPerX -abbreviato MNPPX- -----------
        public int MaxNumPixelPerX
        {
            get { return MOD_MaxNumPixelPerX; }
            set { MOD_MaxNumPixelPerX = value; }
        }

        //-----    NumColoreSovrappForzato ----------
        public int NumColoreSovrappForzato
        {
            get { return MOD_NumColoreSovrappForzato; }
            set { MOD_NumColoreSovrappForzato = value; }      // 0 = aqua    6=rosso
        }
        //-----    NumIstanza: RO -----
        public int NumIstanza   //  = MOD_NumIstanza
        {
            get { return MOD_NumIstanza; }
        }
        //-----    OpzGraf -----
        public GT_GRAF_Opzioni OpzGraf
        {
            get { return MOD_OpzGraf; }
            set { MOD_OpzGraf = value; }    //   New GT_GRAF_Opzioni()
        }
        //-----    LegXIsLog ----------
        public bool LegXIsLog
        {
            get { return MOD_LegXIsLog; }
            set { MOD_LegXIsLog = value; }
        }

        //-----    LegYIsLog ------
        public bool LegYIsLog
        {
            get { return MOD_LegYIsLog; }
            set { MOD_LegYIsLog = value; }
        }

        //-----     MOD_StringaFormatX ----
        public string StringaFormatX
        {
            get { return MOD_StringaFormatX; }
            set { MOD_StringaFormatX = value; }
        }

        //-----    StringaFormatY ------
        public string StringaFormatY
        {
            get { return MOD_StringaFormatY; }
            set { MOD_StringaFormatY = value; }        //    ""
        }

        //-----    WidthLegY ---
        public float WidthLegY
        {
            get { return MOD_WidthLegY; }          //     90
            set { MOD_WidthLegY = value; }
        }

        //-----    XRelMax -----
        public double XRelMax
        {
            get { return MOD_XRelMax; }
            set
            {
                // Values outside 0..1 are silently ignored and the previous fraction stays;
                // nothing checks that XRelMin is below XRelMax.
                if (value >= 0.0 && value <= 1.0)
                {
                    MOD_XRelMax = value;
                }
            }
        }

        //-----    XRelMin ------
        public double XRelMin
        {
            get { return MOD_XRelMin; }
            set
            {
                if (value >= 0.0 && value <= 1.0)
                {
                    MOD_XRelMin = value;
                }
            }
        }           //  0#

        //-----    XStep ----
        public double XStep
        {
            get { return MOD_XStep; }
            set { MOD_XStep = value; }       //  2000.0#
        }

        //-----    XValMax -----
        public double XValMax
        {
            get { return MOD_XValMax; }
            set { MOD_XValMax = value; }         //  24000#
        }

        //-----    XValMin ------
        public double XValMin
        {
            get { return MOD_XValMin; }
            set { MOD_XValMin = value; }     //  0#
        }

        //-----    YStep -----
        public double YStep
        {
            get { return MOD_YStep; }
            set { MOD_YStep = value; }   //  10.0#
        }

        //-----    YValMax -----
        public double YValMax
        {
            get { return MOD_YValMax; }
            set { MOD_YValMax = value; }    //  0#
        }

        //-----    YValMin ----
        public double YValMin
        {
            get { return MOD_YValMin; }
            set { MOD_YValMin = value; }   //  -120.0#
        }

        //  CREAZIONE/DISTRUZIONE  =================================
        public GT_GRAF()
        {
            MOD_StaticNumIstanzeCreate++;
            MOD_NumIstanza = MOD_StaticNumIstanzeCreate;

            // The options must exist before the refresh, which reads every initial value from
            // them.
            MOD_OpzGraf = new GT_GRAF_Opzioni();
            W25_RefreshDaOpzioniIniziali();
        }

        ~GT_GRAF()       //      Class_Terminate
        {
        }

        //  METODI pubblici ============================================
        public void DisegnaGraficoClear(Graphics io_Graphics)
        {
            T00_PulisciAreaDisegno(io_Graphics);
        }

        /// <summary>
        /// Full redraw: clears, recomputes the layout from the Graphics size, rounds the ranges if
        /// asked, then draws labels, grid, trace and areas.
        /// </summary>
        public void DisegnaGraficoCompleto(double[] inp_TabY, Graphics io_Graphics,
            double[] inp_TabX = null)
        {
            T_DisegnaGraficoCompleto(inp_TabY, io_Graphics, inp_TabX);
        }

        /// <summary>
        /// Adds one trace over what is already drawn, without clearing, re-laying-out or redrawing
        /// axes, so it uses the layout and ranges of the last complete draw. The trace takes the
        /// next overlay colour, and the highlight areas are painted again over it.
        /// </summary>
        public void DisegnaGraficoSovrapposto(double[] inp_TabY, Graphics io_Graphics,
              double[] inp_TabX = null)
        {
            T15_DisegnaGraficoSolo(inp_TabY, io_Graphics, inp_TabX, true);  // sovrapp
            T24_EvidenziaAree(io_Graphics);

        }

        /// <summary>
        /// Turns slot inp_IndArea into a horizontal band centred on Y value inp_ValY, inp_BandaY
        /// tall in data units; BandaX 0 is what marks it horizontal for T24A. Indexes at or past
        /// the array end are ignored.
        /// </summary>
        public void PreparaAreaDaEvidOrizz(double inp_ValY, double inp_BandaY, int inp_IndArea)
        {
            if(inp_IndArea >= AreeDaEvid.Length) { return; }

            AreeDaEvid[inp_IndArea].BandaX = 0;
            AreeDaEvid[inp_IndArea].BandaY = inp_BandaY;
            AreeDaEvid[inp_IndArea].Valore = inp_ValY;
        }

        /// <summary>
        /// Turns the slot into a vertical band centred on X value inp_ValX, inp_BandaX wide in data
        /// units; T24A takes its vertical branch only when this band is nonzero.
        /// </summary>
        public void PreparaAreaDaEvidVert(double inp_ValX, double inp_BandaX, int inp_IndArea)
        {
            if (inp_IndArea >= AreeDaEvid.Length) { return; }

            AreeDaEvid[inp_IndArea].BandaX = inp_BandaX;
            AreeDaEvid[inp_IndArea].BandaY = 0;
            AreeDaEvid[inp_IndArea].Valore = inp_ValX;

        }

        /// <summary>
        /// Resets the zoom window, ranges and steps to the option values; call it after changing
        /// OpzGraf's initial fields.
        /// </summary>
        public void RefreshDaOpzioniIniziali()
        {
            W25_RefreshDaOpzioniIniziali();
        }

        /// <summary>
        /// Codes 0..7 pick a fixed colour, and anything else, negatives included, gives Yellow. The
        /// automatic overlay cycle reaches only 0..6, so 7 and the default come only through
        /// NumColoreSovrappForzato.
        /// </summary>
        public Color RendiColoreDaSovrapporre(int inp_ColSovrappForz)
        {
            Color RendiColoreDaSovrapporre;

            switch (inp_ColSovrappForz)
            {

                case 0:
                    RendiColoreDaSovrapporre = Color.Aqua;
                    break;
                case 1:
                    RendiColoreDaSovrapporre = Color.Lime;
                    break;
                case 2:
                    RendiColoreDaSovrapporre = Color.MediumSpringGreen;
                    break;
                case 3:
                    RendiColoreDaSovrapporre = Color.Magenta;
                    break;
                case 4:
                    RendiColoreDaSovrapporre = Color.CadetBlue;
                    break;

                case 5:
                    RendiColoreDaSovrapporre = Color.Tomato;
                    break;

                case 6:
                    RendiColoreDaSovrapporre = Color.Red;
                    break;

                case 7:
                    RendiColoreDaSovrapporre = Color.DarkOrange;
                    break;

                default:
                    RendiColoreDaSovrapporre = Color.Yellow;
                    break;
            }
            return RendiColoreDaSovrapporre;
        }

        /// <summary>
        /// Converts a pixel X to a data value inside the visible window. With the lever true the
        /// pixel is absolute and the Y-legend width is subtracted first; with false it counts from
        /// the plot's left edge. Example: wLY 90, plot 620, visible 2000..22000, pixel 400 gives
        /// 2000 + 20000 × 310/620 = 12000.
        /// </summary>
        public double RendiValXDaXGraf(float inp_XGraf, bool inp_LevaAscLegY = true)
        {
            //   se inp_LevaAscLegY e' false avremo un XGraf crescente lungo tutto il grafico
            return W15_RendiValXDaXGraf(inp_XGraf, inp_LevaAscLegY);
        }

        /// <summary>
        /// Finds the sample for an X value by mapping the whole XValMin..XValMax range onto the
        /// table length, not the visible window; X is clamped to that range first.
        /// </summary>
        public double RendiValYDaXCurva(double inp_AscCurva, double[] inp_TabY)
        {
            double RendiValYDaXCurva = inp_AscCurva;
            if (RendiValYDaXCurva < XValMin) { RendiValYDaXCurva = XValMin; }
            if (RendiValYDaXCurva > XValMax) { RendiValYDaXCurva = XValMax; }

            // Example: 1000 samples over 0..24000 and X 12000 give index 500; X equal to XValMax
            // gives 1000, which the next check pulls back to the last index, 999.
            int i = (int)(inp_TabY.Length * (RendiValYDaXCurva - XValMin) / (XValMax - XValMin));
            if (i < 0) { i = 0; }
            if (i >= inp_TabY.Length) { i = (inp_TabY.Length - 1); }

            return inp_TabY[i];
        }

        /// <summary>
        /// Inverse of the Y mapping; with the lever true the pixel is absolute and the title strip
        /// height is removed first.
        /// </summary>
        public double RendiValYDaYGraf(float inp_YGraf, bool inp_LevaOrdTit = true)
        {
            return W17_RendiValYDaYGraf(inp_YGraf, inp_LevaOrdTit);
        }

        /// <summary>
        /// Returns a pixel length, not a position: subtracting the mapping of 0 cancels the window
        /// offset and leaves plot width × value / visible span. Example: width 620, span 20000 and
        /// value 2000 give 62; with the lever false the Y-legend width is added, giving 152 when it
        /// is 90.
        /// </summary>
        public float RendiXGrafDaValX(double inp_ValX, bool inp_LevaAscLegY = true)
        {
            float RendiXGrafDaValX = 0;

            double zero = 0;
            float n0;
            float n1;
            n0 = W14_RendiXGrafDaValX(zero, inp_LevaAscLegY);
            n1 = W14_RendiXGrafDaValX(inp_ValX, inp_LevaAscLegY);

            //   se inp_LevaAscLegY e' false non resetto lo 0 e ho un XGraf continuo lungo tutto il grafico
            if (inp_LevaAscLegY == false)
            {
                n1 = n1 + DimGraf.wLY;
            }

            RendiXGrafDaValX = n1 - n0;

            return RendiXGrafDaValX;
        }

        public float RendiYGrafDaValY(double inp_ValY)
        {
            return W16_RendiYGrafDaValY(inp_ValY);
        }

        //  METODI DI CLASSE =========================================

        //-----    T_DisegnaGraficoCompleto -----------
        private void T_DisegnaGraficoCompleto(
                        double[] inp_TabY,
                        Graphics io_Graphics,
                        double[] inp_TabX
                        )
        {
            // Clearing first removes anything left from an earlier draw or an earlier surface
            // size.
            T00_PulisciAreaDisegno(io_Graphics);

            //--- prepara le variabili MOD_DimGraf
            //------ sostanzialmente rappresentano le dimensioni del disegno con le legende

            //'-----  MOD_DimGraf viene qui sistemata a seconda della dimensione effettiva del grafico
            DimGraf = T01_RendiDimGrafAvvalorato(io_Graphics);
            //'------------------------------------
            T02_EstremiAutomatici();       //-------  calcola gli estremi in modo automatico ---------------

            //'----- queste trattano direttamente il privato
            T02_EstremiAutomatici();

            // Title and notes need only the layout and the options; the labels below also need the
            // ranges T02 has just rounded.
            T04_ScriviTitolo(io_Graphics);    //  Titolo

            T06_ScriviNote(io_Graphics);       //  Note

            // A format is derived only while the property is empty. Once set, it is kept for later
            // draws even if the ranges change, until a caller sets it back to an empty string.
            if (StringaFormatX == "")
            {
                StringaFormatX =
                    T07_RendiStringaFormatoAscisse(XValMin, XValMax, LegXIsLog);
            }
            T08_ScriviLegendaX(io_Graphics);

            if (StringaFormatY == "")
            {
                StringaFormatY =
                     T09_RendiStringaFormatoOrdinate(YValMin, YValMax, LegYIsLog);
            }

            T10_ScriviLegendaY(io_Graphics);

            // Grid lines come after the labels and before the trace, so the trace lies over the
            // grid.
            T20_DisegnaScalaX(io_Graphics);     //  Scala

            T22_DisegnaScalaY(io_Graphics);

            // Areas are painted last with a translucent fill, so the trace stays visible under
            // them.
            T15_DisegnaGraficoSolo(inp_TabY, io_Graphics, inp_TabX);              //  Grafico SOLO + aree
            T24_EvidenziaAree(io_Graphics);
        }

        //-----    T00_PulisciAreaDisegno -----------
        private void T00_PulisciAreaDisegno(Graphics io_Graphics)
        {
            io_Graphics.Clear(OpzGraf.ColSfondo);
        }

        //-----    T01_RendiDimGrafAvvalorato  ----------
        private GtDimGraf T01_RendiDimGrafAvvalorato(Graphics io_Graphics)
        {
            GtDimGraf T01_RendiDimGrafAvvalorato;
            var DimGraf = new GtDimGraf();
            // The clip bounds give the drawable size, with any fractional part dropped.
            DimGraf.hP = (int)io_Graphics.VisibleClipBounds.Height;       //=-----   override delle dimensioni del PictureBox
            DimGraf.hLX = 20;      //=-----   override delle dimensioni legenda Ascisse
            DimGraf.hTN = 20;
            // The plot height leaves one strip for the X labels, a title strip above and a notes
            // strip below. Example: 300 pixels high gives 300 - 20 - 40 = 240, with the plot from
            // y 20 to 260, labels at 263 and notes at 280.
            DimGraf.hY = DimGraf.hP - DimGraf.hLX - 2 * DimGraf.hTN;

            DimGraf.wP = (int)io_Graphics.VisibleClipBounds.Width;           //=-----   override delle dimensioni del PictureBox
            DimGraf.wLY = WidthLegY;     //     QUESTA E' LA VARIABILE PRIVATA VERA da impostare 
            // The Y-legend width is reserved on both sides: 800 wide with 90 gives a 620-pixel
            // plot from x 90 to 710.
            DimGraf.wX = DimGraf.wP - 2 * DimGraf.wLY;

            DimGraf.xTopX = DimGraf.wLY;
            DimGraf.yTopX = DimGraf.hTN;

            T01_RendiDimGrafAvvalorato = DimGraf;
            return T01_RendiDimGrafAvvalorato;
        }

        //-----    T02_EstremiAutomatici ---------
        private void T02_EstremiAutomatici()
        {
            var Ini_Fin = new StructIniFin();
            var estremiAut = new StructDAP();

            // X rounding works on the visible window and then turns the rounded values back into
            // fractions; XValMin and XValMax themselves are not changed.
            if ((OpzGraf.XEstremiAuto == true))
            {
                Ini_Fin = T02A_RendiXEstremiAscisseDIPartenza();
                estremiAut = T02C_RendiEstremiAutomatici(Ini_Fin.Ini, Ini_Fin.Fin);

                // If rounding goes past the data range, the fraction falls outside 0..1 and the
                // setter keeps the old value. Example: data 100..24100 with step 2000 rounds the
                // start down to 0, giving -100/24000, which is ignored.
                XRelMin = (estremiAut.Da - XValMin) / (XValMax - XValMin);
                XRelMax = (estremiAut.A - XValMin) / (XValMax - XValMin);

                XStep = estremiAut.Passo;
            }


            if ((OpzGraf.YEstremiAuto == true))
            {
                // Y rounding replaces the limits directly, so the range can only grow outward to
                // whole steps. Example: -117..-3 gets step 10 and becomes -120..0.
                estremiAut = T02C_RendiEstremiAutomatici(YValMin, YValMax);
                YValMin = estremiAut.Da;
                YValMax = estremiAut.A;
                YStep = estremiAut.Passo;
            }
        }

        //-----    T02A_RendiXEstremiAscisseDIPartenza  --
        private StructIniFin T02A_RendiXEstremiAscisseDIPartenza()
        {
            StructIniFin T02A_RendiXEstremiAscisseDIPartenza;
            var Ini_Fin = new StructIniFin();
            Ini_Fin.Ini = W30_RendiMinValXVisibile();
            Ini_Fin.Fin = W31_RendiMaxValXVisibile();            //------ si puo' ovviamente parlare in termini di Rel
            T02A_RendiXEstremiAscisseDIPartenza = Ini_Fin;

            return T02A_RendiXEstremiAscisseDIPartenza;
        }

        //-----    T02C_RendiEstremiAutomatici ---------
        private StructDAP T02C_RendiEstremiAutomatici(double inp_valOrigDa, double inp_valOrigA)
        {
            StructDAP T02C_RendiEstremiAutomatici;
            var DAP = new StructDAP();
            double PassoRestituito;
            PassoRestituito = T02C01_RendiValPassoDaDelta(inp_valOrigA - inp_valOrigDa);

            // Flooring and ceiling to multiples of the step widen the range so it encloses both
            // original ends.
            DAP.Da = Math.Floor(inp_valOrigDa / PassoRestituito) * PassoRestituito;
            DAP.A = Math.Ceiling(inp_valOrigA / PassoRestituito) * PassoRestituito;

            DAP.Passo = PassoRestituito;
            T02C_RendiEstremiAutomatici = DAP;
            return T02C_RendiEstremiAutomatici;
        }

        //-----    T02C01_RendiValPassoDaDelta
        //'  passi con 0.1  0.2  0.5  1
        private double T02C01_RendiValPassoDaDelta(double inp_delta)
        {
            double T02C01_RendiValPassoDaDelta = 0;

            // Splits delta into a mantissa r in 1..10 and a power of ten, then picks 0.1, 0.2, 0.5
            // or 1 times that power. Example: 24000 gives n 4, r 2.4, step 0.2 × 10^4 = 2000; 120
            // gives r 1.2 and step 10. Delta must be positive for the logarithm to be finite.
            double n = Math.Floor(Math.Log10(inp_delta));
            double r = inp_delta / Math.Pow(10, n);

            if (r < 1.5)
            {
                r = 0.1;
            }
            else if (r < 3)
            {
                r = 0.2;
            }
            else if (r < 8)
            {
                r = 0.5;
            }
            else
            {
                r = 1;
            }

            T02C01_RendiValPassoDaDelta = r * Math.Pow(10, n);

            return T02C01_RendiValPassoDaDelta;

        }

        //-----    T04_ScriviTitolo --------------
        private void T04_ScriviTitolo(Graphics io_Graphics)
        {
            var ba = new SolidBrush(OpzGraf.ColLegNoteTit);
            float Xp;
            float Fs;

            Fs = MOD_Fnt.Size;

            io_Graphics.DrawString(OpzGraf.TitleLeft, MOD_Fnt, ba, 0, 0);

            // Centres the text by estimating its width as font size per character. Example: 800
            // wide, a 10-character title and size 8 give 400 - 40 = 360.
            Xp = MOD_DimGraf.wP / 2 - Fs * OpzGraf.TitleCenter.Length / 2;
            io_Graphics.DrawString(OpzGraf.TitleCenter, MOD_Fnt, ba, Xp, 0);

            // Right-aligns with the same estimate, so the text ends at the right edge of the
            // surface.
            Xp = MOD_DimGraf.wP - Fs * OpzGraf.TitleRight.Length;
            io_Graphics.DrawString(OpzGraf.TitleRight, MOD_Fnt, ba, Xp, 0);

            ba.Dispose();
        }

        //-----    T06_ScriviNote -------------
        private void T06_ScriviNote(Graphics io_Graphics)
        {
            //------ sub generica      cui nota che le coordinate assolute vengono precalcolate
            var ba = new SolidBrush(OpzGraf.ColLegNoteTit);
            float Xp , Yt , Fs ;

            Fs = MOD_Fnt.Size;
            Xp = 0;
            // Notes sit below the X-label strip, in the bottom strip T01 reserves.
            Yt = MOD_DimGraf.hTN + MOD_DimGraf.hY + MOD_DimGraf.hLX;         // precalcolato
            io_Graphics.DrawString(OpzGraf.NoteLeft, MOD_Fnt, ba, Xp, Yt);

            Xp = MOD_DimGraf.wP / 2 - Fs * OpzGraf.NoteCenter.Length / 2;
            io_Graphics.DrawString(OpzGraf.NoteCenter, MOD_Fnt, ba, Xp, Yt);

            Xp = MOD_DimGraf.wP - Fs * OpzGraf.NoteRight.Length;
            io_Graphics.DrawString(OpzGraf.NoteRight, MOD_Fnt, ba, Xp, Yt);

            ba.Dispose();
        }

        //-----    T07_RendiStringaFormatoAscisse  ----------
        private string T07_RendiStringaFormatoAscisse(double inp_XValMin, double inp_XValMax, bool inp_LegXIsLog)
        {
            double dis = inp_XValMax - inp_XValMin;
            short lenScritta = 12;
            // Default for wide spans: an integer with thousands grouping, left-aligned in 8
            // characters.
            string ste = "{0,-8:####,###,##0}";

            // On a log axis the stored values are exponents, so the span is measured between the
            // powers of ten actually shown.
            if (inp_LegXIsLog == true)
            {
                dis = (Math.Pow(10, inp_XValMax) - Math.Pow(10, inp_XValMin));
            }



            // Narrower spans get more decimals: below 0.00001 nine, below 0.01 six, below 10
            // three, below 100 two, below 1000 one; 1000 or more keeps the integer default.
            if (dis < 0.00001)
            {
                ste = "{0,lenScritta:####,###,##0.000 000 000}";


            }
            else if (dis < 0.01)
            {
                ste = "{0,lenScritta:####,###,##0.000 000}";
            }
            else if (dis < 10)
            {
                ste = "{0,lenScritta:####,###,##0.000}";

            }
            else if (dis < 100)
            {
                ste = "{0,lenScritta:###,##0.00}";

            }
            else if (dis < 1000)
            {
                ste = "{0,lenScritta:###,##0.0}";
            }
            // The placeholder becomes -12, so each label is left-aligned in 12 characters, e.g.
            // {0,-12:###,##0.00}.
            ste = ste.Replace("lenScritta", (-(lenScritta)).ToString());

            return ste;

        }

        //-----    T08_ScriviLegendaX -----------
        private void T08_ScriviLegendaX(Graphics io_Graphics)
        {
            //------  legenda di passo W13_RendiIncrementoAscDaXStep simpatica......

            SolidBrush ba = new SolidBrush(OpzGraf.ColLegNoteTit);
            float axg, xga, yta;
            double axv, an;
            Point xy = new Point(0, 0);

            xga = MOD_DimGraf.wLY;
            xga = xga + MOD_DimGraf.wX;

            // Pixel spacing of one XStep. Example: a 620-pixel plot with visible span 20000 and
            // step 2000 gives a label every 62 pixels from x 90.
            axg = W13_RendiIncrementoAscDaXStep();

            // Labels start at the first visible value, not at XValMin, and each label adds one
            // XStep.
            an = XValMin + (XValMax - XValMin) * XRelMin;

            axv = XStep;

            yta = MOD_DimGraf.hTN + MOD_DimGraf.hY + 3;
            xy.Y = (int)yta;

            string ste;
            for (float gra = MOD_DimGraf.wLY; gra <= xga; gra += axg)
            {
                xy.X = (int)gra - 4;
                //' IL SISTEMA NON E' GIUSTO PER NUMERI MOLTO PICCOLI...............
                if (LegXIsLog == true)
                {
                    // On a log axis the value is an exponent, so the label shows 10 to that power.
                    ste = string.Format(StringaFormatX, Math.Pow(10, an));
                }
                else
                {
                    ste = string.Format(StringaFormatX, an);

                }

                io_Graphics.DrawString(ste, MOD_Fnt, ba, xy);

                an = an + axv;
            }
            ba.Dispose();
        }

        //-----    T09_RendiStringaFormatoOrdinate -------------
        private string T09_RendiStringaFormatoOrdinate(double inp_YValMin, double inp_YValMax,
            bool inp_LegYIsLog = false)
        {
            short lenScritta = 12;
            // Same thresholds as the X format but with no one-decimal case. The width becomes +12,
            // so Y labels are right-aligned in 12 characters.
            string ste = "{0,lenScritta:####,###,##0}";

            double glo = inp_YValMax - inp_YValMin;
            if (inp_LegYIsLog == true)
            {
                glo = Math.Pow(10, inp_YValMax) - Math.Pow(10, inp_YValMin);

            }
            if (glo < 0.00001)
            {
                ste = "{0,lenScritta:####,###,##0.000 000 000}";
            }
            else if (glo < 0.01)
            {
                ste = "{0,lenScritta:####,###,##0.000 000}";
            }
            else if (glo < 10)
            {
                ste = "{0,lenScritta:####,###,##0.000}";
            }
            else if (glo < 100)
            {
                ste = "{0,lenScritta:####,###,##0.00}";
            }

            ste = ste.Replace("lenScritta", lenScritta.ToString());
            return ste;
        }

        //-----    T10_ScriviLegendaY ---------
        private void T10_ScriviLegendaY(Graphics io_Graphics)
        {
            //------  legenda di passo YStep

            var ba = new SolidBrush(OpzGraf.ColLegNoteTit);
            float gya, gyl;
            double asc = 0;
            var xy = new Point(0, 0);

            
            gyl = MOD_DimGraf.hTN;

            gyl = gyl + MOD_DimGraf.hY;

            // Pixels per YStep. Example: plot height 240, range -120..0 and step 10 give 20
            // pixels, so 13 labels run from YValMax at the top down to YValMin.
            gya = (gyl - MOD_DimGraf.hTN) * (float)(YStep / (YValMax - YValMin));

            string ste;
            asc = YValMax;
            for (float grx = MOD_DimGraf.hTN; grx <= gyl; grx += gya)
            {
                xy.Y = (int)(grx) - 4;
                if (LegYIsLog == true)
                {
                    ste = String.Format(StringaFormatY, Math.Pow(10, asc));
                }
                else
                {
                    ste = String.Format(StringaFormatY, asc);
                }

                io_Graphics.DrawString(ste, MOD_Fnt, ba, xy);
                // The label within half a step of zero is written again in LightSeaGreen to mark
                // the zero level; the grid does the same for its line.
                if (Math.Abs(asc) < YStep / 2)
                {
                    io_Graphics.DrawString(ste, MOD_Fnt,
                        new SolidBrush(Color.LightSeaGreen), xy);
                }

                asc = asc - YStep;
            }

            ba.Dispose();
        }

        //-----    T15_DisegnaGraficoSolo ---------
        //' sub generica
        private void T15_DisegnaGraficoSolo(double[] inp_TabY, Graphics io_Graphics,
              double[] inp_TabX, bool inp_Sovrapp = false)
        {
            // Samples per pixel is a float division because the plot width is a float. Example:
            // 100000 samples over 620 pixels is about 161, under the default 250, so a flag set
            // earlier restores MostraTutti.
            if (MOD_T15_ToltoMostraTutti == true && inp_TabY.Length / MOD_DimGraf.wX < MaxNumPixelPerX)
            {
                OpzGraf.MostraTutti = true;
                MOD_T15_ToltoMostraTutti = false;
            }

            // All points are drawn only while the density stays under the threshold. Otherwise the
            // mode switches to envelopes, turns on max and min if no envelope was chosen, and
            // records the switch so it can be undone later.
            if (OpzGraf.MostraTutti == true)
            {
                if (inp_TabY.Length / MOD_DimGraf.wX < MaxNumPixelPerX)
                {
                    T15A_DisegnaGraficoTuttiPunti(
                        inp_TabY,
                        OpzGraf.ColMax, io_Graphics, inp_Sovrapp);
                }
                else
                {
                    OpzGraf.MostraTutti = false;

                    if (OpzGraf.MostraMax == false && OpzGraf.MostraMed == false && OpzGraf.MostraMin == false)
                    {
                        OpzGraf.MostraMax = true;
                        OpzGraf.MostraMed = false;
                        OpzGraf.MostraMin = true;
                    }
                    MOD_T15_ToltoMostraTutti = true;      //---- rende disponibile per la prossima prima chiamata
                }
            }

            if (OpzGraf.MostraTutti == false)
            {
                //-- numero di punti ricampionati: larghezza del grafico riferita all'intervallo visibile
                int W_KP = (int)(DimGraf.wX / (XRelMax - XRelMin));
                if (W_KP > inp_TabY.Length)
                {
                    W_KP = inp_TabY.Length;
                }

                // Envelopes are drawn max, then min, then mean, each as a full trace in its own
                // option colour; in overlay mode each takes the next colour of the cycle instead.
                if (OpzGraf.MostraMax == true)
                {
                    double[] tmpMax;
                    tmpMax = W20_RendiTabMaxY(inp_TabY, W_KP);
                    T15A_DisegnaGraficoTuttiPunti(
                        tmpMax,
                        OpzGraf.ColMax, io_Graphics, inp_Sovrapp);
                }

                if (OpzGraf.MostraMin == true)
                {
                    double[] tmpMin;
                    tmpMin = W22_RendiTabMinY(inp_TabY, W_KP);
                    T15A_DisegnaGraficoTuttiPunti(
                        tmpMin,
                        OpzGraf.ColMin, io_Graphics, inp_Sovrapp);
                }

                if (OpzGraf.MostraMed == true)
                {
                    double[] tmpMed;
                    tmpMed = W21_RendiTabMedY(inp_TabY, W_KP);
                    T15A_DisegnaGraficoTuttiPunti(tmpMed,
                        OpzGraf.ColMed, io_Graphics, inp_Sovrapp);
                }
            }
        }

        //-----    T15A_DisegnaGraficoTuttiPunti  ------
        private void T15A_DisegnaGraficoTuttiPunti(double[] inp_TabY,
            Color inp_color, Graphics io_Graphics, bool inp_Sovrapp = false)
        {
            // float.MinValue marks that the broken-line mode has no previous point yet.
            float xgraf_priprec = float.MinValue;
            float ygraf_priprec = 0;
            float xgraf, ygraf, yti;
            int indmin, indmax;

            Pen pen = new Pen(inp_color);
            if (inp_Sovrapp == true)
            {
                // Overlay traces use a recoloured copy of the pen.
                pen = T15A01_RendiPennaColoriCambiati(pen);
            }

            pen.Width = (float)MOD_OpzGraf.SpessoreTracce;

            // Only indices inside the visible window are walked; W12 turns each into a pixel X
            // relative to that window.
            indmin = W10_RendiIndiceDaXRelMin(inp_TabY);
            indmax = W11_RendiIndiceADaXRelMax(inp_TabY);

            // Bottom of the plot, where histogram bars start.
            yti = MOD_DimGraf.hTN + MOD_DimGraf.hY;

            for (int gpi = indmin; gpi <= indmax; gpi++)
            {
                xgraf = W12_RendiXGrafDaIndTabY(inp_TabY.Length, gpi);
                ygraf = W16_RendiYGrafDaValY(inp_TabY[gpi]);

                // W12 returns -1 for indices outside the window, and those are skipped.
                if (xgraf >= 0 && ygraf >= 0)
                {
                    if (OpzGraf.TipoGrafico == EnumTipoGrafico.Punti)
                    {
                        io_Graphics.DrawLine(pen, xgraf, ygraf, xgraf, ygraf + 1);
                    }
                    else if (OpzGraf.TipoGrafico == EnumTipoGrafico.Istogramma)
                    {
                        io_Graphics.DrawLine(pen, xgraf, yti, xgraf, ygraf);
                    }
                    else if (OpzGraf.TipoGrafico == EnumTipoGrafico.Spezzata)
                    {
                        // The first point draws a 1-pixel stub from just above itself, so a lone
                        // point is visible; later points join to the previous one.
                        if ((xgraf_priprec == float.MinValue))
                        {
                            xgraf_priprec = xgraf;
                            ygraf_priprec = ygraf - 1;
                        }
                        io_Graphics.DrawLine(pen, xgraf_priprec, ygraf_priprec, xgraf, ygraf);
                        xgraf_priprec = xgraf;
                        ygraf_priprec = ygraf;
                    }
                }
            }

            pen.Dispose();
        }

        //-----    T15A01_RendiPennaColoriCambiati --------
        private Pen T15A01_RendiPennaColoriCambiati(Pen inp_Penna)
        {
            Pen T15A01_RendiPennaColoriCambiati;

            Pen tmpPenna = (Pen)inp_Penna.Clone();

            // The index advances before the colour is chosen. Without forcing, the first overlay
            // gets 1 (Lime), and the sequence runs 1..6 and then 0 (Aqua), seven colours in all.
            MOD_T15A01_IndColore = MOD_T15A01_IndColore + 1;

            if (MOD_T15A01_IndColore >= 7)
            {
                MOD_T15A01_IndColore = 0;
            }

            // A forced colour overrides the cycle and also becomes the cycle position, so once
            // forcing is cleared the cycle resumes from the index after it.
            if (NumColoreSovrappForzato >= 0)  //  inizializzato a -1 non valido
            {
                MOD_T15A01_IndColore = NumColoreSovrappForzato;
            }

            Color colo;
            colo = RendiColoreDaSovrapporre(MOD_T15A01_IndColore);
            tmpPenna.Color = colo;
            T15A01_RendiPennaColoriCambiati = tmpPenna;

            return T15A01_RendiPennaColoriCambiati;
        }

        //-----    T20_DisegnaScalaX -----------
        private void T20_DisegnaScalaX(Graphics io_Graphics)
        {
            float apx, xg, yt, yb;
            var pen = new Pen(OpzGraf.ColScale);
            xg = MOD_DimGraf.wLY;
            apx = W13_RendiIncrementoAscDaXStep();
            xg = xg + MOD_DimGraf.wX;

            yt = MOD_DimGraf.hTN;
            yb = yt + MOD_DimGraf.hY;

            // Shortening the step by 0.02% keeps accumulated float rounding from pushing the last
            // line past the right edge; over ten 62-pixel steps it moves lines by at most about
            // 0.12 pixels.
            for (float gra = MOD_DimGraf.wLY; gra <= xg; gra += 0.9998f * apx)
            {
                io_Graphics.DrawLine(pen, gra, yt, gra, yb);
            }

            pen.Dispose();
        }

        //-----    T22_DisegnaScalaY  --------
        private void T22_DisegnaScalaY(Graphics io_Graphics)
        {
            var pen = new Pen(OpzGraf.ColScale);
            float xs, xd, yh, apy;
            double ay = YValMax;

            xs = MOD_DimGraf.wLY;
            xd = xs + MOD_DimGraf.wX;
            yh = MOD_DimGraf.hTN;
            float yk = yh + MOD_DimGraf.hY;

            // The same 0.02% shortening applies to the horizontal lines, which run from YValMax at
            // the top down by YStep.
            apy = 0.9998f * (yk - yh) * (float)(YStep / (YValMax - YValMin));
            for (float gry = yh; gry <= yk; gry += apy)
            {
                io_Graphics.DrawLine(pen, xs, gry, xd, gry);
                // The line within half a step of zero is drawn again in LightSeaGreen.
                if (Math.Abs(ay) < YStep / 2)
                {
                    io_Graphics.DrawLine(new Pen(Color.LightSeaGreen), xs, gry, xd, gry);
                }
                ay = ay - YStep;
            }
            pen.Dispose();
        }

        //-----    T24_EvidenziaAree      ---------
        private void T24_EvidenziaAree(Graphics io_Graphics)
        {
            for (int i = 0; i < AreeDaEvid.Length; i++)
            {
                // Every slot is drawn on each call, so OpzGraf.ColAreaEvid needs at least as many
                // entries as AreeDaEvid.
                T24A_EvidenziaSingolaArea(AreeDaEvid[i], OpzGraf.ColAreaEvid[i], io_Graphics);
            }
        }

        //-----    T24A_EvidenziaSingolaArea  -------
        private void T24A_EvidenziaSingolaArea(StructAreaDaEvid inp_AreaEvid, Color inp_colore,
                     Graphics io_Graphics)
        {
            RectangleF rctf = new RectangleF();
            // Horizontal band: full plot width, centred on the Y pixel of Valore, with height
            // scaled from BandaY. Example: a plot 240 high over a range of 120 with BandaY 3 gives
            // 6 pixels, whose top is 3 pixels above the centre.
            if (inp_AreaEvid.BandaX == 0)     //--------  se == 0 area orizzontale
            {
                rctf.X = (float)DimGraf.wLY;
                rctf.Y = W16_RendiYGrafDaValY(inp_AreaEvid.Valore);
                rctf.Height = (float)DimGraf.hY * (float)(inp_AreaEvid.BandaY / (YValMax - YValMin));
                // Thin bands are widened to 2 pixels so they stay visible, but not when Valore is
                // 0, so an untouched zero slot keeps height 0 and is skipped below.
                if ((rctf.Height < 2 && inp_AreaEvid.Valore != 0)) { rctf.Height = 2; }       //********* 0=area picc
                rctf.Y = rctf.Y - rctf.Height / 2;

                rctf.Width = MOD_DimGraf.wX;
            }
            else
            {
                // Vertical band: absolute pixel X of Valore, full plot height, width scaled from
                // BandaX against the visible span, and at least 2 pixels when Valore is not 0.
                rctf.X = W14_RendiXGrafDaValX(inp_AreaEvid.Valore, false);
                rctf.Y = DimGraf.hTN;
                rctf.Height = DimGraf.hY;
                rctf.Width = DimGraf.wX * (float)(inp_AreaEvid.BandaX / (W31_RendiMaxValXVisibile() - W30_RendiMinValXVisibile()));
                if ((rctf.Width < 2) && inp_AreaEvid.Valore != 0) { rctf.Width = 2; }
                rctf.X = rctf.X - rctf.Width / 2;
            }

            // Zero-sized rectangles are not filled; this is how empty slots are skipped.
            if (rctf.Width == 0 || rctf.Height == 0)
            {
                return;
            }
            var ba = new SolidBrush(inp_colore);
            // Alpha 64 of 255 makes the fill about a quarter opaque, so the trace and grid show
            // through.
            ba.Color = Color.FromArgb(64, inp_colore.R, inp_colore.G, inp_colore.B);
            io_Graphics.FillRectangle(ba, rctf);

            ba.Dispose();

        }

        //==== METODI DI CLASSE SEZIONE W  =========================================================

        //-----    W10_RendiIndiceDaXRelMin -------
        private int W10_RendiIndiceDaXRelMin(double[] inp_TabY)
        {
            // Truncates: with 1001 samples and XRelMin 0.25, the first drawn index is 250.
            return (int)((inp_TabY.Length - 1) * XRelMin);
        }

        //-----    W11_RendiIndiceADaXRelMax ---------
        private int W11_RendiIndiceADaXRelMax(double[] inp_TabY)
        {
            // With 1001 samples and XRelMax 0.75, the last drawn index is 750.
            return (int)((inp_TabY.Length - 1) * XRelMax);
        }

        //-----    W12_RendiXGrafDaIndTabY ----------
        private int W12_RendiXGrafDaIndTabY(int inp_TabYLen, double inp_IndX)
        {
            double ind1, ind2;
            double xlen = inp_TabYLen - 1;
            ind2 = XRelMin * xlen;
            ind1 = XRelMax * xlen;

            // ind2 and ind1 are the window ends in index units; indices outside them return -1.
            if (inp_IndX < ind2 || inp_IndX > ind1)
            {
                return -1;
            }

            // Maps the window linearly onto the plot width, adds the legend offset and truncates
            // to whole pixels. Example: window 250..750, plot 620 and legend 90 put index 500 at
            // 90 + 620 × 250/500 = 400.
            int W12_RendiXGrafDaIndTabY = (int)(MOD_DimGraf.wX * (inp_IndX - ind2) / (ind1 - ind2) + MOD_DimGraf.wLY);

            return W12_RendiXGrafDaIndTabY;
        }

        //-----    W13_RendiIncrementoAscDaXStep ------
        private float W13_RendiIncrementoAscDaXStep()
        {
            float xdx;
            double as1, as2;

            as2 = W30_RendiMinValXVisibile();
            as1 = W31_RendiMaxValXVisibile() - as2;
            xdx = (float)MOD_DimGraf.wLY;

            // The legend offset cancels out, leaving plot width × XStep / visible span.
            float W13_RendiIncrementoAscDaXStep =
                         ((xdx + MOD_DimGraf.wX -
                         xdx) * (float)(XStep / as1));
            return W13_RendiIncrementoAscDaXStep;
        }

        //-----    W14_RendiXGrafDaValX ---------
        private float W14_RendiXGrafDaValX(double inp_ValX, bool inp_LevaAscLegY = false)
        {
            //-----------      ' a questo punto la divisione di asse lungo e' fissa -------------
            float xsx, xdx;
            double as1, as2;

            float W14_RendiXGrafDaValX = 0;
                
            as2 = W30_RendiMinValXVisibile();
            as1 = W31_RendiMaxValXVisibile() - as2;
            xsx = MOD_DimGraf.wLY;
            xdx = xsx + MOD_DimGraf.wX;

            // With the lever true the legend offset is left out and the result counts from the
            // plot's left edge; false gives an absolute pixel. Example: visible 2000..22000 and
            // plot 620 put value 12000 at 310, or at 400 with a 90 legend.
            W14_RendiXGrafDaValX =
                (inp_LevaAscLegY == true ? 0 : xsx)
                        + (float)((xdx - xsx) * (inp_ValX - as2) / as1);

            return W14_RendiXGrafDaValX;
        }

        //-----    W15_RendiValXDaXGraf ---------
        private double W15_RendiValXDaXGraf(float inp_XGraf, bool inp_LevaAscLegY = true)
        {
            float xsx, xdx;
            double as1, as2;

            double W15_RendiValXDaXGraf;

            as2 = W30_RendiMinValXVisibile();
            as1 = W31_RendiMaxValXVisibile() - as2;
            xsx = MOD_DimGraf.wLY;
            xdx = xsx + MOD_DimGraf.wX;

            W15_RendiValXDaXGraf = as2 + as1 * ((inp_XGraf - (inp_LevaAscLegY == true ? MOD_DimGraf.wLY : 0)) / (xdx - xsx));

            return W15_RendiValXDaXGraf;
        }

        //-----    W16_RendiYGrafDaValY ----------
        private float W16_RendiYGrafDaValY(double inp_ValY)
        {
            double Yi, Ys, Yg;
            Ys = YValMax;
            Yi = YValMin;
            // Y grows downward, so YValMax maps to the top. Example: range -120..0 and height 240
            // put -30 at 60, and at 80 once the title strip is added.
            Yg = DimGraf.hY * (Ys - inp_ValY) / (Ys - Yi);

            // Values below the range are pinned 2 pixels under the plot, and values above it 1
            // pixel over it, so out-of-range samples draw just outside the frame.
            if (Yg > DimGraf.hY)
            {
                Yg = DimGraf.hY + 2;
            }

            if (Yg < 0)
            {
                Yg = -1;
            }

            Yg = Yg + DimGraf.hTN;

            return (float)Yg;
        }

        //-----    W17_RendiValYDaYGraf  ----
        private double W17_RendiValYDaYGraf(float inp_YGraf, bool inp_LevaOrdTit = true)
        {
            double W17_RendiValYDaYGraf;
            double Yi = YValMax - YValMin;
            float yti, ybi;
            float ygr;
            yti = DimGraf.hTN;
            ybi = yti + DimGraf.hY;

            ygr = inp_YGraf - (inp_LevaOrdTit == true ? DimGraf.hTN : 0);
            // Example: pixel 80 with a 20-pixel strip, height 240 and range -120..0 gives 0 - 120
            // × 60/240 = -30.
            W17_RendiValYDaYGraf = YValMax - Yi * (ygr / (ybi - yti));

            return W17_RendiValYDaYGraf;
        }


        //==== COMPRESSIONE - SOTTOCAMPIONAMENTO -------------------------------------

        //-----    W20_RendiTabMaxY -------------------
        private double[] W20_RendiTabMaxY(double[] inp_TabY, int inp_LenNewTab)
        {
            double[] W20_RendiTabMaxY = new double[inp_LenNewTab];
            double rap;
            double r = 0;
            
            // Equal lengths mean no reduction: the input array itself is returned, so the result
            // shares storage with it.
            if (inp_LenNewTab == inp_TabY.Length)
            {
                W20_RendiTabMaxY = inp_TabY;
                return W20_RendiTabMaxY;
            }


            // Each output slot covers source indices from floor(gpi × rap) to that plus
            // floor(rap), inclusive, clamped to the last index. Example: 10 samples into 4 gives
            // rap 2.5 and ranges 0..2, 2..4, 5..7, 7..9, so neighbouring ranges can share a
            // sample.
            rap = (double)inp_TabY.Length / inp_LenNewTab;
            for (int gpi = 0; gpi < inp_LenNewTab; gpi++)
            {
                int ind1 = (int)(gpi * rap);
                int ind2 = ind1 + (int)rap;
                if (ind2 >= inp_TabY.Length)
                {
                    ind2 = inp_TabY.Length - 1;
                }
                // Starting from Double.MinValue lets any real sample in the range replace it.
                r = Double.MinValue;

                for (int j = ind1; j <= ind2; j++)
                {
                    if (inp_TabY[j] > r)
                    {
                        r = inp_TabY[j];
                    }
                }

                W20_RendiTabMaxY[gpi] = r;
            }

            return W20_RendiTabMaxY;
        }

        //-----    W21_RendiTabMedY ---------
        private double[] W21_RendiTabMedY(double[] inp_TabY, int inp_LenNewTab)
        {
            int i;
            double rap, r;
            double[] W21_RendiTabMedY = new double[inp_LenNewTab];

            if (inp_LenNewTab == inp_TabY.Length)
            {
                W21_RendiTabMedY = inp_TabY;
                return W21_RendiTabMedY;
            }

            rap = (double)inp_TabY.Length / inp_LenNewTab;
            for (int gpi = 0; gpi < inp_LenNewTab; gpi++)
            {
                int ind1 = (int)(gpi * rap);
                int ind2 = ind1 + (int)rap;
                if (ind2 >= inp_TabY.Length)
                {
                    ind2 = inp_TabY.Length - 1;
                }
                // Arithmetic mean over the same inclusive ranges the max and min tables use; i
                // counts the samples, and each range holds at least one because ind2 is never
                // below ind1.
                r = 0;
                i = 0;
                for (int P = ind1; P <= ind2; P++)
                {
                    i++;
                    r = r + inp_TabY[P];
                }
                W21_RendiTabMedY[gpi] = r / i;
            }
            return W21_RendiTabMedY;
        }

        //-----    W22_RendiTabMinY   ----
        private double[] W22_RendiTabMinY(double[] inp_TabY, int inp_LenNewTab)
        {
            double[] W22_RendiTabMinY = new double[inp_LenNewTab];
            double rap, r;

            if (inp_LenNewTab == inp_TabY.Length)
            {
                W22_RendiTabMinY = inp_TabY;
                return W22_RendiTabMinY;
            }

            rap = (double)inp_TabY.Length / inp_LenNewTab;
            for (int gpi = 0; gpi < inp_LenNewTab; gpi++)
            {
                int ind1 = (int)(gpi * rap);
                int ind2 = ind1 + (int)rap;
                if (ind2 >= inp_TabY.Length)
                {
                    ind2 = inp_TabY.Length - 1;
                }
                // Mirror of the max table, starting from Double.MaxValue.
                r = Double.MaxValue;

                for (int P = ind1; P <= ind2; P++)
                {
                    if (inp_TabY[P] < r)
                    {
                        r = inp_TabY[P];
                    }
                }

                W22_RendiTabMinY[gpi] = r;
            }
            return W22_RendiTabMinY;
        }

        //-----    W25_RefreshDaOpzioniIniziali ---------   note
        private void W25_RefreshDaOpzioniIniziali()
        {
            // The fraction setters ignore initial values outside 0..1, keeping the current window.
            XRelMax = OpzGraf.XRelMaxIniziale;  //    Function refresh
            XRelMin = OpzGraf.XRelMinIniziale;  //    SOLO XStep  e quelle di X ed Y...
            // With X auto-ranging on, each complete draw recomputes XStep, so the initial step is
            // not applied.
            if (OpzGraf.XEstremiAuto == false)
            {
                XStep = OpzGraf.XStepIniziale;
            }

            XValMax = OpzGraf.XValMaxIniziale;
            XValMin = OpzGraf.XValMinIniziale;
            YStep = OpzGraf.YStepIniziale;
            YValMax = OpzGraf.YValMaxIniziale;
            YValMin = OpzGraf.YValMinIniziale;
        }

        //-----    W30_RendiMinValXVisibile ------
        //' a questo punto la divisione di asse lungo e' fissa ------------------------
        private double W30_RendiMinValXVisibile()
        {
            double difv;
            difv = XValMax - XValMin;
            // First visible X value. Example: 0..24000 with XRelMin 0.25 gives 6000.
            return (double)(XValMin + difv * XRelMin);
        }

        //-----    W31_RendiMaxValXVisibile ------
        private double W31_RendiMaxValXVisibile()
        {
            double difv;
            difv = XValMax - XValMin;
            // Last visible X value. Example: 0..24000 with XRelMax 0.75 gives 18000.
            return (double)(XValMin + difv * XRelMax);
        }

        //-----    RendiColoreInverso
        public static Color RendiColoreInverso(Color inp_Colore)
        {
            // Complements each channel and forces full opacity: (255, 128, 0) becomes (0, 127,
            // 255).
            int coTmp1 = 255 - inp_Colore.R;
            int coTmp2 = 255 - inp_Colore.G;
            int coTmp3 = 255 - inp_Colore.B;
            return Color.FromArgb(255, coTmp1, coTmp2, coTmp3);
        }

        //============ STRUTTURE =====================
        private struct GtDimGraf
        {
            /// <summary>
            /// All set in T01: hP and wP hold the drawable height and width, hLX the X-label strip,
            /// hTN each of the title and note strips, hY and wX the plot size, wLY the Y-label
            /// width, and xTopX, yTopX the plot's top-left corner.
            /// </summary>
            public float hP;
            public float hLX;
            public float hTN;
            public float hY;
            public float wP;
            public float wLY;
            public float wX;
            public float xTopX;
            public float yTopX;
        }

        public struct StructAreaDaEvid
        {
            /// <summary>
            /// Centre of the band: a Y value for a horizontal band, an X value for a vertical one.
            /// </summary>
            public double Valore;
            /// <summary>
            /// Zero selects the horizontal form in T24A; otherwise it is the width in X units.
            /// </summary>
            public double BandaX;
            public double BandaY;
        }

        private struct StructIniFin
        {
            /// <summary>
            /// Visible X range before rounding.
            /// </summary>
            public double Ini;
            public double Fin;
        }

        private struct StructDAP
        {
            /// <summary>
            /// Rounded range start and end, and the step used both for the rounding and for grid
            /// spacing.
            /// </summary>
            public double Da;
            public double A;
            public double Passo;
        }

    }

}
