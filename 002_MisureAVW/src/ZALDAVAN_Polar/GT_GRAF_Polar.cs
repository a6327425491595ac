/*
 * Draws a polar chart onto a System.Drawing.Graphics, mapping sample index to angle and value to
 * radius. A full draw clears the surface, lays out title, note and legend bands, rounds the value
 * ranges, writes the axis labels, draws spokes and rings, and then draws the trace. The layout in
 * DimGraf and the X/Y ranges are instance state set during a full draw. Overlay draws and
 * RendiAngoloDaXYGraf reuse that state, so a full draw has to come first. Ranges start from the
 * options object and RefreshDaOpzioniIniziali copies them back; format strings, once computed, are
 * kept for later draws.
 */
using System;
using System.Linq;


namespace ZALDAVAN_Polar
{
    /// <summary>
    /// Disegna grafici polari
    /// </summary>
    public class GT_GRAF_Polar
    {

        //*************************************************************
        //********************** struct
        //*************************************************************
        /// <summary>
        /// dimensioni grafico polare (polare)
        /// </summary>
        private struct GtDimGraf
        {
            /// <summary>
            /// Centre of the circle in pixels, computed in T01 as the middle of the plot area to
            /// the right of the Y legend and between the title row and the X legend row.
            /// </summary>
            public float cX;
            public float cY;
            public float hP;       /// altezza pannello
            public float hLX;      /// altezza legenda X
            public float hTN;      /// altezza titolo note
            public float hY;       /// altezza sezione y
            public float wP;       /// larghezza pannello
            public float wLY;      /// larghezza legenda y
            public float wX;       /// larghezza sezione x
            public float xTopX;    /// posizione x top sezione X
            public float yTopX;    /// posizione y top sezione X
        }

        /// <summary>
        /// Range rounded outward to a multiple of Passo, as returned by T02C: Da is the lower end
        /// and A the upper end.
        /// </summary>
        private struct StructDAP
        {
            public double A;
            public double Da;
            public double Passo;
        }

        /// <summary>
        /// Start and end of a range before rounding.
        /// </summary>
        private struct StructIniFin
        {
            public double Ini;
            public double Fin;
        }




        //******************************************************** MODULE
        //******************************************************** MODULE
        //******************************************************** MODULE
        //******************************************************** MODULE

        private GtDimGraf MOD_DimGraf;

        /// <summary>
        /// Colours, titles, notes, chart type, trace width and initial ranges all come from this
        /// options object.
        /// </summary>
        private ZALDAVAN.GT_GRAF_Opzioni MOD_OpzGraf;
        /// <summary>
        /// Every text uses this font. Title and note placement estimate text width as its Size
        /// times the character count.
        /// </summary>
        private System.Drawing.Font MOD_Fnt = new System.Drawing.Font("Courier New", 8);
        /// <summary>
        /// Colour index for overlays: -1 lets each overlay take the next colour in turn, while 0 or
        /// more fixes the colour for every overlay.
        /// </summary>
        private int MOD_NumColoreSovrappForzato = -1;
        /// <summary>
        /// Empty means the next full draw picks a format from the X range and stores it here, where
        /// it is kept for later draws.
        /// </summary>
        private string MOD_StringaFormatX = "";
        private string MOD_StringaFormatY = "";
        /// <summary>
        /// Width in pixels of the left band for Y labels, read at each full draw when the layout is
        /// computed.
        /// </summary>
        private float MOD_WidthLegY = 90;
        /// <summary>
        /// Current ranges are set from the options and, when automatic extremes are on, rounded in
        /// place by T02. Repeated full draws therefore start from already rounded values.
        /// </summary>
        private double MOD_XValMax;
        private double MOD_XValMin;
        private double MOD_YValMax;
        private double MOD_YValMin;

        //**************************************************      Props
        //**************************************************      Props
        //**************************************************      Props
        private GtDimGraf DimGraf { get => MOD_DimGraf; set => MOD_DimGraf = value; }
        /// <summary>
        /// legge lo scopo del colore da sovrapporre
        /// Se -1 lo calcola in automatico
        /// altrimenti lo usa perennemente
        /// </summary>
        public int NumColoreSovrappForzato { get => MOD_NumColoreSovrappForzato; set => MOD_NumColoreSovrappForzato = value; }

        /// <summary>
        /// opzioni grafico
        /// </summary>
        public ZALDAVAN.GT_GRAF_Opzioni OpzGraf { get => MOD_OpzGraf; set => MOD_OpzGraf = value; }

        public string StringaFormatX { get => MOD_StringaFormatX; set => MOD_StringaFormatX = value; }
        public string StringaFormatY { get => MOD_StringaFormatY; set => MOD_StringaFormatY = value; }
        public float WidthLegY { get => MOD_WidthLegY; set => MOD_WidthLegY = value; }
        public double XValMax { get => MOD_XValMax; set => MOD_XValMax = value; }
        public double XValMin { get => MOD_XValMin; set => MOD_XValMin = value; }
        public double YValMax { get => MOD_YValMax; set => MOD_YValMax = value; }
        public double YValMin { get => MOD_YValMin; set => MOD_YValMin = value; }







        //*************************************************************
        //**************************************************      COSTR
        //*************************************************************
        public GT_GRAF_Polar()
        {
            // Default options are created first because W25 reads the initial ranges from them.
            // Replacing OpzGraf later does not copy its ranges until RefreshDaOpzioniIniziali is
            // called.
            MOD_OpzGraf = new ZALDAVAN.GT_GRAF_Opzioni();
            W25_RefreshDaOpzioniIniziali();
        }
        //*************************************************************
        //**************************************************      ~COSTR
        //*************************************************************
        ~GT_GRAF_Polar() { }



        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        //*********************************************                  METODI 
        //*********************************************                  METODI
        //*********************************************                  METODI
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        

        /// <summary>
        /// clear grafico
        /// </summary>
        public void DisegnaGraficoClear(
            ref System.Drawing.Graphics io_Graphics)
        {
            T00_PulisciAreaDisegno(ref io_Graphics);
        }



        /// <summary>
        /// disegna grafico completo
        /// </summary>
        public void DisegnaGraficoCompleto(
            double[] inp_TabY,
            ref System.Drawing.Graphics io_Graphics,
            double[] inp_TabX = null)
        {
            T_DisegnaGraficoCompleto(inp_TabY, ref io_Graphics, inp_TabX);
        }



        /// <summary>
        /// disegna grafico sovrapposto
        /// </summary>
        public void DisegnaGraficoSovrapposto(
            double[] inp_TabY,
            ref System.Drawing.Graphics io_Graphics,
            double[] inp_TabX = null)
        {
            // Draws only the trace in an overlay colour, without clearing or scales, using the
            // layout and Y range left by the last full draw.
            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics, true);
        }



        /// <summary>
        /// refresh estremi grafico
        /// </summary>
        public void RefreshDaOpzioniIniziali()
        {
            W25_RefreshDaOpzioniIniziali();
        }




        /// <summary>
        /// calcola angolo dalle coordinate grafico
        /// </summary>
        public double RendiAngoloDaXYGraf(
            float inp_XGraf,
            float inp_YGraf,
            bool inp_LevaAscLegY = true)
        {
            // Takes offsets from the centre stored by the last full draw, with y flipped because
            // screen y grows downward. Angles therefore run counter-clockwise from the right, as
            // in T15.
            double LO_X = inp_XGraf - DimGraf.cX;
            double LO_Y = DimGraf.cY - inp_YGraf;
            double LO_Ang = Math.Atan2(LO_Y, LO_X);
            if (LO_Ang<0)
            {
                // Atan2 returns values in (-π, π]; adding 2π maps the result into [0, 2π). A point
                // straight below the centre gives -π/2, which is returned as 3π/2.
                LO_Ang += 2 * Math.PI;
            }
            return LO_Ang;

        }


        /// <summary>
        /// calcola colore sovrapp forzato
        /// </summary>
        public System.Drawing.Color RendiColoreDaSovrapporre(
            int inp_ColSovrappForz)
        {

            System.Drawing.Color LO_ColOut = System.Drawing.Color.Cyan;
            // Indices 0 to 7 each have their own colour; any other value, negative ones included,
            // gives yellow.
            switch (inp_ColSovrappForz)
            {
                case 0: LO_ColOut = System.Drawing.Color.Aqua; break;
                case 1: LO_ColOut = System.Drawing.Color.Lime; break;
                case 2: LO_ColOut = System.Drawing.Color.MediumSpringGreen; break;
                case 3: LO_ColOut = System.Drawing.Color.Magenta; break;
                case 4: LO_ColOut = System.Drawing.Color.CadetBlue; break;
                case 5: LO_ColOut = System.Drawing.Color.Tomato; break;
                case 6: LO_ColOut = System.Drawing.Color.Red; break;
                case 7: LO_ColOut = System.Drawing.Color.DarkOrange; break;
                default: LO_ColOut = System.Drawing.Color.Yellow; break;
            };
            return LO_ColOut;
        }


        /// <summary>
        /// calcola colore inverso
        /// </summary>
        public static System.Drawing.Color RendiColoreInverso(
            System.Drawing.Color inp_Colore)
        {
            // Each channel is complemented and alpha is set to opaque, so (10, 200, 255) gives
            // (245, 55, 0).
            int xr = 255 - inp_Colore.R;
            int xg = 255 - inp_Colore.G;
            int xb = 255 - inp_Colore.B;
            return (System.Drawing.Color.FromArgb(255, xr, xg, xb));
        }







        //**********+****************************************************
        //**********+****************************************************
        //**********+****************************************************
        //*****                                                PRIVATE
        //*****                                              ROUTINE
        //**********+****************************************************
        //**********+****************************************************
        //**********+****************************************************
        //**********+****************************************************
        //**********+****************************************************

        /// <summary>
        /// disegna grafico completo
        /// </summary>
        private void T_DisegnaGraficoCompleto(
            double[] inp_TabY,
            ref System.Drawing.Graphics io_Graphics,
            double[] inp_TabX)
        {

            // Order matters here: every later step reads the layout from DimGraf, and the format
            // strings need the ranges after rounding.
            T00_PulisciAreaDisegno(ref io_Graphics);
            DimGraf = T01_RendiDimGrafAvvalorate(ref io_Graphics);
            

            /*      elaborazione preliminare
             */
            T02_EstremiAutomatici();
            T02_EstremiAutomatici();
            
            


            /*      titoli e note
             */
            T04_ScriviTitolo(ref io_Graphics);
            T06_ScriviNote(ref io_Graphics);

            /*      legenda x e y
            */
            if (StringaFormatX == "")
            {
                // The format is chosen only while the string is empty. A range change on later
                // draws keeps the earlier format unless StringaFormatX is reset to empty.
                StringaFormatX = T07_RendiStringaFormatoAscisse(XValMin, XValMax);
            }
            T08_ScriviLegendaXAng(ref io_Graphics);

            if (StringaFormatY == "")
            {
                StringaFormatY = T09_RendiStringaFormatoOrdinate(YValMin, YValMax);
            }
            T10_ScriviLegendaYMod(ref io_Graphics);

            /*      disegna cella
            */
            T20_DisegnaScalaXAng(ref io_Graphics);

            // Spokes and rings are drawn before the trace, so the trace lies over them.
            T22_DisegnaScalaYMod(ref io_Graphics);

            /*      disegna grafico
             */
            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics);




        }


        /// <summary>
        /// pulisce sfondo grafico
        /// </summary>
        private void T00_PulisciAreaDisegno(
            ref System.Drawing.Graphics io_Graphics)
        {
            io_Graphics.Clear(OpzGraf.ColSfondo);
        }



        /// <summary>
        /// crea e avvalora dim grafico
        /// </summary>
        private GtDimGraf T01_RendiDimGrafAvvalorate(
            ref System.Drawing.Graphics io_Graphics)
        {
            GtDimGraf LO_DimGraf;

            // Sizes come from the visible clip bounds, truncated to whole pixels. With 600 x 400
            // and the default 90 px Y legend, hY = 400 - 20 - 2*20 = 340, wX = 510, and the centre
            // is (345, 190).
            LO_DimGraf.hP = (int)io_Graphics.VisibleClipBounds.Height;   /// altezza pannello
            LO_DimGraf.hLX = 20;                              /// altezza legenda X
            LO_DimGraf.hTN = 20;                              /// altezza titolo note
            // Plot height leaves one 20 px row each for the title, the notes and the X legend.
            LO_DimGraf.hY = LO_DimGraf.hP - LO_DimGraf.hLX - 2 * LO_DimGraf.hTN;

            LO_DimGraf.wP = (int)io_Graphics.VisibleClipBounds.Width;   /// larghezza pannello
            LO_DimGraf.wLY = WidthLegY;                         /// larghezza legenda y
            LO_DimGraf.wX = LO_DimGraf.wP - LO_DimGraf.wLY;

            LO_DimGraf.xTopX = LO_DimGraf.wLY;                  /// posizione x top sezione X
            LO_DimGraf.yTopX = LO_DimGraf.hTN;                  /// posizione y top sezione X

            LO_DimGraf.cX= LO_DimGraf.xTopX+ LO_DimGraf.wX/2;
            LO_DimGraf.cY = LO_DimGraf.yTopX + LO_DimGraf.hY / 2;


            return LO_DimGraf;
        }



        /// <summary>
        /// estremi automatici
        /// </summary>
        private void T02_EstremiAutomatici()
        {
            // Each range is rounded outward to a multiple of a step picked from its span. X and Y
            // are handled alike, except that X passes through T02A first.
            if (OpzGraf.XEstremiAuto)
            {
                StructIniFin LO_Struct = T02A_RendiXEstremiAscisseDIPartenza();
                StructDAP LO_StructDAPX = T02C_RendiEstremiAutomatici(LO_Struct.Ini, LO_Struct.Fin);
                XValMin = LO_StructDAPX.Da;
                XValMax = LO_StructDAPX.A;
            }
            if (OpzGraf.YEstremiAuto)
            {
                StructDAP LO_StructDAP = T02C_RendiEstremiAutomatici(YValMin, YValMax);
                YValMin = LO_StructDAP.Da;
                YValMax = LO_StructDAP.A;
            }
        }
        


        /// <summary>
        /// restituisce estremi come indicati dalle opzioni iniziali
        /// </summary>
        private StructIniFin T02A_RendiXEstremiAscisseDIPartenza()
        {
            StructIniFin LO_StructIF;
            LO_StructIF.Ini  = XValMin;
            LO_StructIF.Fin = XValMax;
            return LO_StructIF;
        }


        /// <summary>
        /// calcola estremi automatici
        /// </summary>
        private StructDAP T02C_RendiEstremiAutomatici(
            double inp_valOrigDa,
            double inp_valOrigA)
        {
            StructDAP LO_StructDAP;
            double LO_Passo; 
            LO_Passo = T02C01_RendiValPassoDaDelta(inp_valOrigA - inp_valOrigDa);
            // Floor and Ceiling push the ends outward, so 0.3 to 9.7 has step 1 and becomes 0 to
            // 10. The method expects inp_valOrigA to be greater than inp_valOrigDa, so the
            // logarithm in the step calculation has a positive argument.
            LO_StructDAP.Da = Math.Floor(inp_valOrigDa / LO_Passo) * LO_Passo;
            LO_StructDAP.A = Math.Ceiling(inp_valOrigA / LO_Passo) * LO_Passo;
            LO_StructDAP.Passo = LO_Passo;
            return LO_StructDAP;

        }

   


        /// <summary>
        /// calcola un valore di passo 0.1 0.2 0.5 o 1 per 1eXX
        /// </summary>
        private double T02C01_RendiValPassoDaDelta(double inp_delta)
        {
            // Order of magnitude of the span; LO_ValP below is the span scaled into [1, 10).
            double LO_OrdGrand = Math.Floor(Math.Log10(inp_delta));
            double LO_ValP = inp_delta / Math.Pow(10, LO_OrdGrand);
            // The thresholds on the scaled value pick a step that divides the span into roughly 6
            // to 16 steps. Span 250: magnitude 2, scaled value 2.5, step 0.2 * 100 = 20.
            if (LO_ValP < 1.5)
            {
                LO_ValP = 0.1;
            }
            else if (LO_ValP < 3)
            {
                LO_ValP = 0.2;
            }
            else if (LO_ValP < 8)
            {
                LO_ValP = 0.5;
            }
            else
            {
                LO_ValP = 1;
            }
            return LO_ValP * Math.Pow(10, LO_OrdGrand);
        }






        /// <summary>
        /// scrive titolo
        /// </summary>
        private void T04_ScriviTitolo(ref System.Drawing.Graphics io_Graphics)
        {

            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColLegNoteTit);
            float LO_ValX;

            /*      title left
             */
            io_Graphics.DrawString(OpzGraf.TitleLeft,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                0,
                0);

            /*      title center
             */
            LO_ValX = MOD_DimGraf.wP / 2 - MOD_Fnt.Size * OpzGraf.TitleCenter.Length / 2;
            // Centred by subtracting half the estimated width. TitleCenter and TitleRight must not
            // be null, since their Length is read.
            io_Graphics.DrawString(OpzGraf.TitleCenter,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                LO_ValX,
                0);


            /*      title right
            */
            LO_ValX = MOD_DimGraf.wP - MOD_Fnt.Size * OpzGraf.TitleRight.Length;
            // Right-aligned by starting the text its estimated width before the right edge.
            io_Graphics.DrawString(OpzGraf.TitleRight,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                LO_ValX,
                0);


            LO_PennelloGrafLegNoteTit.Dispose();
        }




        /// <summary>
        /// scrive note
        /// </summary>
        private void T06_ScriviNote(ref System.Drawing.Graphics io_Graphics)
        {

            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColLegNoteTit);
            float LO_ValX;
            // Notes go in the bottom row, below the plot area and the X legend.
            float LO_ValY = MOD_DimGraf.hTN + MOD_DimGraf.hY + MOD_DimGraf.hLX;

            /*      note left
             */
            LO_ValX = 0;
            io_Graphics.DrawString(OpzGraf.NoteLeft,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                LO_ValX,
                LO_ValY);

            /*      note center
             */
            LO_ValX = MOD_DimGraf.wP / 2 - MOD_Fnt.Size * OpzGraf.NoteCenter.Length / 2;
            io_Graphics.DrawString(OpzGraf.NoteCenter,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                LO_ValX,
                LO_ValY);


            /*      note right
            */
            LO_ValX = MOD_DimGraf.wP - MOD_Fnt.Size * OpzGraf.NoteRight.Length;
            io_Graphics.DrawString(OpzGraf.NoteRight,
                MOD_Fnt,
                LO_PennelloGrafLegNoteTit,
                LO_ValX,
                LO_ValY);


            LO_PennelloGrafLegNoteTit.Dispose();
        }



        /// <summary>
        ///  restituisce stringa formato per ax x
        ///      Strutture  base() + int(base)
        ///      1000    xxxx
        ///      100     xxx.x
        ///      10      xx.xx
        ///      0.1     x.xxx    
        /// </summary>
        private string T07_RendiStringaFormatoAscisse(
            double inp_XValMin,
            double inp_XValMax)
        {
            double LO_XValDelta = inp_XValMax - inp_XValMin;
            int LO_LngScritta = 12;
            // Default for spans of 1000 or more: an integer left-aligned in 8 characters. This
            // literal has no placeholder, so the Replace below leaves it unchanged.
            string LO_StrForm = "{0,-8:####,###,##0}";
            if (LO_XValDelta < 0.00001)
            {
                LO_StrForm = "{0,lenScritta:####,###,##0.000 000 000}";

            }
            else if (LO_XValDelta < 0.01)
            {
                LO_StrForm = "{0, lenScritta:####,###,##0.000 000}";
            }
            else if (LO_XValDelta < 10)
            {
                LO_StrForm = "{0, lenScritta:####,###,##0.000}";
            }
            else if (LO_XValDelta < 100)
            {
                LO_StrForm = "{0, lenScritta:###,##0.00}";
            }
            else if (LO_XValDelta < 1000)
            {
                LO_StrForm = "{0, lenScritta:###,##0.0}";
            }
            // The placeholder becomes -12, left-aligning the value in 12 characters. A span of 50
            // gives "{0, -12:###,##0.00}", so 1234.5 prints as 1,234.50 with the current culture's
            // separators.
            LO_StrForm = LO_StrForm.Replace("lenScritta", (-LO_LngScritta).ToString());

            return LO_StrForm;
        }



        /// <summary>
        ///         valori sotto a grafico x
        /// </summary>
        private void T08_ScriviLegendaXAng(
            ref System.Drawing.Graphics io_Graphics)
        {

            // Three label sets: interpolated X values on the bottom row, degree labels just above
            // them, and degree labels around the circle.
            T08A_ScriviValoriXOrigine(ref io_Graphics);
            T08B_ScriviValoriAngoloOrizz(ref io_Graphics);
            T08C_ScriviValoriAngoloCirc(ref io_Graphics);
        }





        /// <summary>
        /// in legenda inferiore scrive x origine
        /// </summary>
        private void T08A_ScriviValoriXOrigine(
            ref System.Drawing.Graphics io_Graphics)
        {

  

            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColLegNoteTit);
            System.Drawing.PointF LO_PuntoXTesto = new System.Drawing.Point(0, 0);


            float LO_ValXIniz = MOD_DimGraf.wLY;
            float LO_ValXFin = LO_ValXIniz + MOD_DimGraf.wX;
            // Places labels every eighth of the plot width, giving nine positions from the left
            // edge to the right edge of the plot area.
            float LO_ValXNumScala = W13_RendiIncrementoAsc();

            // Just below the plot area, in the X legend row.
            LO_PuntoXTesto.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3);
            float LO_ValX = LO_ValXIniz;
            while (LO_ValXNumScala > 0 && LO_ValX <= LO_ValXFin)
            {
                LO_PuntoXTesto.X = (int)LO_ValX - 4;
                // Linear map from pixel to X value: with an X range of 0 to 80, the labels read 0,
                // 10, ... 80.
                double LO_XValForm = XValMin + (LO_ValX - LO_ValXIniz) * (XValMax - XValMin) / (LO_ValXFin - LO_ValXIniz);
                string LO_TestoValY = string.Format(StringaFormatX, LO_XValForm);
                io_Graphics.DrawString(LO_TestoValY,
                    MOD_Fnt,
                    LO_PennelloGrafLegNoteTit,
                    LO_PuntoXTesto);
                LO_ValX += LO_ValXNumScala;
            }



            LO_PennelloGrafLegNoteTit.Dispose();

        }





        /// <summary>
        /// in legenda inferiore scrive angolo
        /// </summary>
        private void T08B_ScriviValoriAngoloOrizz(
            ref System.Drawing.Graphics io_Graphics)
        {


            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColMax);
            System.Drawing.PointF LO_PuntoXTesto = new System.Drawing.Point(0, 0);


            float LO_ValXIniz = MOD_DimGraf.wLY;
            float LO_ValXFin = LO_ValXIniz + MOD_DimGraf.wX;
            float LO_ValXNumScala = W13_RendiIncrementoAsc();

            // Twelve pixels above the X value labels.
            LO_PuntoXTesto.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3) - 12;
            int LO_GradiAttuali = 0;
            float LO_ValX = LO_ValXIniz;
            while (LO_ValXNumScala > 0 && LO_ValX <= LO_ValXFin)
            {
                LO_PuntoXTesto.X = (int)LO_ValX - 4;



                // Writes labels 0, 45, ... 360 at the same x positions as the values; 180 is not
                // written.
                if (LO_GradiAttuali != 180)
                {
                    io_Graphics.DrawString(LO_GradiAttuali.ToString("##0"),
                        MOD_Fnt,
                        LO_PennelloGrafLegNoteTit,
                        LO_PuntoXTesto);
                }
                LO_GradiAttuali += 45;

                LO_ValX += LO_ValXNumScala;
            }



            LO_PennelloGrafLegNoteTit.Dispose();

        }



        private void T08C_ScriviValoriAngoloCirc(
            ref System.Drawing.Graphics io_Graphics)
        {
            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColMax);
            System.Drawing.PointF LO_PuntoXTesto = new System.Drawing.Point(0, 0);
            // Labels sit 10 px outside the outer ring, and the cosine term below pushes them a
            // further 15 px outward horizontally.
            double LO_RaggioAsseX = W18_RendiMaxModulo();
            LO_RaggioAsseX = LO_RaggioAsseX + 10;
            for (int LO_GradiAttuali = 0; LO_GradiAttuali < 360; LO_GradiAttuali += 45)
            {
                // Converts degrees to radians. Since y is subtracted below, 90 sits above the
                // centre and angles grow counter-clockwise.
                double LO_valAngolo = 2 * Math.PI * LO_GradiAttuali / 360;
                LO_PuntoXTesto.X =(int)( DimGraf.cX + LO_RaggioAsseX * Math.Cos(LO_valAngolo)+15 * Math.Cos(LO_valAngolo));
                // Labels on the left half move 10 px left, and those from 0 to 180 degrees move 10
                // px up. The 270 label is not written.
                if (LO_GradiAttuali >= 90 && LO_GradiAttuali < 270)
                {
                    LO_PuntoXTesto.X -= 10;
                }
                LO_PuntoXTesto.Y = (int)( DimGraf.cY - LO_RaggioAsseX * Math.Sin(LO_valAngolo));
                if (LO_GradiAttuali >= 0 && LO_GradiAttuali <= 180)
                {
                    LO_PuntoXTesto.Y -= 10;
                }
                if (LO_GradiAttuali != 270)
                {
                    io_Graphics.DrawString(LO_GradiAttuali.ToString("##0"),
                        MOD_Fnt,
                        LO_PennelloGrafLegNoteTit,
                        LO_PuntoXTesto);
                }
            }



            LO_PennelloGrafLegNoteTit.Dispose();

        }



        /// <summary>
        ///  restituisce stringa formato per ax y
        ///      Strutture  base() + int(base)  nel caso base 1e-10...1e20 
        ///      1000    xxxx
        ///      100     xxx.x
        ///      10      xx.xx
        ///      0.1     x.xxx           
        ///                  
        /// </summary>
        private string T09_RendiStringaFormatoOrdinate(
            double inp_YValMin, 
            double inp_YValMax)
        {
            int LO_LngScritta = 12;
            // Uses the same tiers as the X format minus the under-1000 tier. The width is +12, so
            // values are right-aligned in 12 characters in the Y legend band.
            string LO_StrForm = "{0,lenScritta:####,###,##0}";

            double LO_YValDelta = inp_YValMax - inp_YValMin;
            if (LO_YValDelta < 0.00001)
            {
                LO_StrForm = "{0,lenScritta:####,###,##0.000 000 000}";

            }
            else if (LO_YValDelta < 0.01)
            {
                LO_StrForm = "{0,lenScritta:####,###,##0.000 000}";
            }
            else if (LO_YValDelta < 10)
            {
                LO_StrForm = "{0,lenScritta:####,###,##0.000}";
            }
            else if (LO_YValDelta < 100)
            {
                LO_StrForm = "{0,lenScritta:####,###,##0.00}";
            }
            LO_StrForm = LO_StrForm.Replace("lenScritta", (LO_LngScritta).ToString());

            return LO_StrForm;
        }





        /// <summary>
        /// mette a legenda valori asse Y
        /// </summary>
        private void T10_ScriviLegendaYMod(
            ref System.Drawing.Graphics io_Graphics)
        {

            System.Drawing.SolidBrush LO_PennelloGrafLegNoteTit;
            LO_PennelloGrafLegNoteTit = new System.Drawing.SolidBrush(OpzGraf.ColLegNoteTit);
            System.Drawing.PointF LO_PuntoYTesto = new System.Drawing.Point(0, 0);

            // Labels run from the top of the plot area down to the centre: nine values at steps of
            // hY / 16, from YValMax at the top to YValMin at the centre.
            float LO_ValYIniz = MOD_DimGraf.hTN;
            float LO_ValYFin = LO_ValYIniz + (MOD_DimGraf.hY / 2);
            float LO_ValYNumScala = (LO_ValYFin - LO_ValYIniz) / 8;

            float LO_ValY = LO_ValYIniz;
            while (LO_ValYNumScala > 0 && LO_ValY <= LO_ValYFin)
            {
                // Example with a Y range of 0 to 80: the labels read 80, 70, ... 0, with 0 level
                // with the centre.
                double LO_YValForm = YValMax - (LO_ValY - LO_ValYIniz) * (YValMax - YValMin) / (LO_ValYFin - LO_ValYIniz);
                string LO_TestoValY = string.Format(StringaFormatY, LO_YValForm);
                LO_PuntoYTesto.Y = (int)LO_ValY - 4;
                io_Graphics.DrawString(LO_TestoValY,
                    MOD_Fnt,
                    LO_PennelloGrafLegNoteTit,
                    LO_PuntoYTesto);
                LO_ValY += LO_ValYNumScala;
            }


            LO_PennelloGrafLegNoteTit.Dispose();
        }





        private void T15_DisegnaGraficoSolo(
            double[] inp_TabY, 
            double[] inp_TabX,
            ref System.Drawing.Graphics io_Graphics,
            bool inp_Sovrapp = false)
        {

            
            // float.MinValue marks that no point of the curve has been drawn yet.
            float LO_X0 = float.MinValue;  /// variabile per disegno
            float LO_Y0 = 0;  /// variabile per disegno


            /*      disegna grafico
            */
            System.Drawing.Pen LO_PennaGraf = new System.Drawing.Pen(OpzGraf.ColMax);
            if (inp_Sovrapp)
            {
                // Overlays get a cloned pen whose colour comes from the rotation or the forced
                // index.
                LO_PennaGraf = T15A01_RendiPennaColoriCambiati(LO_PennaGraf);
            }
            LO_PennaGraf.Width = (float)MOD_OpzGraf.SpessoreTracce;


            double LO_YValSpan = YValMax - YValMin;
            double LO_Mod = W18_RendiMaxModulo();
            // The radius is taken from YValMin, so the centre matches the Y legend.
            double LO_MinY = YValMin;

            for (int LI_Cont = 0; LI_Cont < inp_TabY.Length; LI_Cont++)
            {
                // Samples are spread evenly over a full turn in n - 1 steps, so the first and last
                // samples both land at angle 0. At least two samples are needed.
                double LO_Ang = 2 * Math.PI * LI_Cont / (inp_TabY.Length - 1);
                // Radius grows linearly from YValMin to YValMax over the outer ring radius, plus 5
                // px. Ring radius 160, range 0 to 80, value 40: 160 * 0.5 + 5 = 85 px.
                double LO_ValMod = LO_Mod * (inp_TabY[LI_Cont] - LO_MinY) / LO_YValSpan+5;
                float LO_XDiseg = this.DimGraf.cX + (float)(LO_ValMod * Math.Cos(LO_Ang));
                float LO_YDiseg = this.DimGraf.cY - (float)(LO_ValMod * Math.Sin(LO_Ang));
                // Points left of or above the surface are skipped; in Curva mode, the next drawn
                // point connects to the last one drawn.
                if (LO_XDiseg >= 0 && LO_YDiseg >= 0)
                {
                    // Only Punti, Istogramma and Curva produce marks; Punti and Istogramma both
                    // draw a one-pixel vertical tick at the point.
                    if (OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Punti ||
                        OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Istogramma)
                    {
                        io_Graphics.DrawLine(LO_PennaGraf, LO_XDiseg, LO_YDiseg, LO_XDiseg, LO_YDiseg + 1);

                    }
                    else if (OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Curva)
                    {
                        // The first point starts a one-pixel segment ending at itself, so it is
                        // visible; later points join the previous one.
                        if (LO_X0 == float.MinValue)
                        {
                            LO_X0 = LO_XDiseg;
                            LO_Y0 = LO_YDiseg - 1;
                        }
                        io_Graphics.DrawLine(LO_PennaGraf, LO_X0, LO_Y0, LO_XDiseg, LO_YDiseg);
                        LO_X0 = LO_XDiseg;
                        LO_Y0 = LO_YDiseg;
                    }
                }
            }
            LO_PennaGraf.Dispose();

        }



        /// <summary>
        /// cambia forzatamente il colore in caso di grafico sovrapposto
        /// </summary>
        private System.Drawing.Pen T15A01_RendiPennaColoriCambiati(
            System.Drawing.Pen inp_Penna)
        {
            // Clones the pen so only the clone's colour changes.
            System.Drawing.Pen LO_Out = (System.Drawing.Pen)inp_Penna.Clone();
            // The index is incremented before use, so overlays cycle 1, 2, ... 6, 0, 1. Index 7 is
            // reachable only through the forced value, which overrides the rotation whenever it is
            // 0 or more.
            MOD_T15A01_IndColore++;
            if (MOD_T15A01_IndColore >= 7)
            {
                MOD_T15A01_IndColore = 0;
            }
            if (this.NumColoreSovrappForzato >= 0)
            {
                MOD_T15A01_IndColore = this.NumColoreSovrappForzato;
            }
            System.Drawing.Color LO_ColOut = this.RendiColoreDaSovrapporre(MOD_T15A01_IndColore);
            LO_Out.Color = LO_ColOut;
            return LO_Out;
        }
        /// <summary>
        /// Rotation position for overlay colours, shared by all overlays on this instance and not
        /// reset by a full draw.
        /// </summary>
        private int MOD_T15A01_IndColore =0;




        /// <summary>
        /// disegna scala asse X
        /// </summary>
        private void T20_DisegnaScalaXAng(
            ref System.Drawing.Graphics  io_Graphics)
        {
            System.Drawing.Pen LO_Penna = new System.Drawing.Pen(OpzGraf.ColScale);


            // Eight spokes, one every 45 degrees, from the centre to the outer ring.
            int LO_IncrementiGradimento = 8;


            double LO_Mod = W18_RendiMaxModulo();



            for (int LI_Cont = 0; LI_Cont < LO_IncrementiGradimento; LI_Cont++)
            {
                double LO_Ang = 2 * Math.PI * LI_Cont / LO_IncrementiGradimento;

                float LO_XDiseg = this.DimGraf.cX + (float)(LO_Mod * Math.Cos(LO_Ang));
                float LO_YDiseg = this.DimGraf.cY - (float)(LO_Mod * Math.Sin(LO_Ang));
                // A spoke is skipped when its outer end falls left of or above the surface.
                if (LO_XDiseg >= 0 && LO_YDiseg >= 0)
                {
                    io_Graphics.DrawLine(LO_Penna, LO_XDiseg, LO_YDiseg, DimGraf.cX, DimGraf.cY);

                }
            }







            LO_Penna.Dispose();
        }





        /// <summary>
        /// disegna scala asse y
        /// </summary>
        private void T22_DisegnaScalaYMod(
            ref System.Drawing.Graphics io_Graphics)
        {
            System.Drawing.Pen LO_Penna = new System.Drawing.Pen(OpzGraf.ColScale);


            int LO_IncrementiGradimento = 8;




            double LO_Mod = W18_RendiMaxModulo();


            // Draws nine rings at radii Mod * k / 8 for k = 0..8, the first of zero size; with
            // radius 160 they are 0, 20, ... 160 px.
            for (int LI_Cont = 0; LI_Cont <= LO_IncrementiGradimento; LI_Cont++)
            {
                float LO_Rel = (float)(LO_Mod * LI_Cont / LO_IncrementiGradimento);
                io_Graphics.DrawEllipse(LO_Penna, DimGraf.cX - LO_Rel, DimGraf.cY - LO_Rel, 2 * LO_Rel, 2 * LO_Rel);
            }



            LO_Penna.Dispose();
        }







        //************************************************************
        //***************************************             WRAPPER  
        //***************************************          DIMENSIONI
        //************************************************************




        //************ incrementi ascisse ordinate
        private float W13_RendiIncrementoAsc()
        {
            // Pixel gap between X legend labels: the plot width split into eight intervals.
            return DimGraf.wX / 8;
        }
        private double W18_RendiMaxModulo()
        {
            // Outer ring radius is half the plot height less 10 px, for example 340 / 2 - 10 =
            // 160. Rings, spokes, circle labels and the trace all scale from it.
            return DimGraf.hY / 2-10;
        }






        //**************************************************      WRAPPPER
        //**************************************************          
        //**************************************************



        /// <summary>
        /// imposta max e min dalle opzioni iniziali
        /// </summary>
        private void W25_RefreshDaOpzioniIniziali()
        {
                // Copies the starting ranges from the options, undoing any outward rounding from
                // earlier full draws. The stored format strings are left as they are.
                XValMax = OpzGraf.XValMaxIniziale;
                XValMin = OpzGraf.XValMinIniziale;
                YValMax = OpzGraf.YValMaxIniziale;
                YValMin = OpzGraf.YValMinIniziale;
        }







    }
}
