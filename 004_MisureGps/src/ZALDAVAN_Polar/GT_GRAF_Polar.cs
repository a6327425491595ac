/*
 * Draws a polar plot on a GDI+ Graphics. A full draw runs these steps in order: it clears the
 * surface, computes the layout from the visible clip bounds into DimGraf, rounds the extremes when
 * they are automatic, writes titles, notes and legends, draws spokes and concentric circles, and
 * then traces the samples. Each sample is placed at an evenly spaced angle over a full turn, and
 * its value sets its distance from the center. An overlaid draw reuses the layout, extremes and
 * format strings left by the last full draw, so a full draw must come first. Each overlaid trace
 * gets a rotating or forced color.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZALDAVAN_Polar
{
    public class GT_GRAF_Polar
    {
        /// <summary>
        /// A value of -1 or any negative value means no forcing. Zero or more pins every overlaid
        /// trace to that entry of RendiColoreDaSovrapporre.
        /// </summary>
        private int MOD_NumColoreSovrappForzato = -1;
        /// <summary>
        /// An empty string means the first full draw builds a format from XValMin and XValMax.
        /// After that the format is kept, even if the range changes, until it is reset to empty.
        /// </summary>
        private string MOD_StringaFormatX = "";
        private string MOD_StringaFormatY = "";
        private float MOD_WidthLegY = 90;
        /// <summary>
        /// Holds the zero default until the first full draw fills it through T01. Any drawing or
        /// angle query before that uses a center at (0,0) and zero sizes.
        /// </summary>
        private GtDimGraf MOD_DimGraf;
        private GtDimGraf DimGraf
        {
            get { return MOD_DimGraf; }
            set { MOD_DimGraf = value; }
        }
        /// <summary>
        /// Courier New is monospaced. The title and note placement estimates text width as font
        /// size times character count.
        /// </summary>
        private Font MOD_Fnt = new Font("Courier New", 8);
        private ZALDAVAN.GT_GRAF_Opzioni MOD_OpzGraf;
        private double MOD_XValMax;
        private double MOD_XValMin;
        private double MOD_YValMax;
        private double MOD_YValMin;
        /// <summary>
        /// Holds the last color index used for overlays. It advances on each overlaid draw and is
        /// overwritten by a forced color number.
        /// </summary>
        private int MOD_T15A01_IndColore;
        public int NumColoreSovrappForzato
        {
            get { return MOD_NumColoreSovrappForzato; }
            set { MOD_NumColoreSovrappForzato = value; }
        }
        public ZALDAVAN.GT_GRAF_Opzioni OpzGraf
        {
            get { return MOD_OpzGraf; }
            set { MOD_OpzGraf = value; }
        }
        public string StringaFormatX
        {
            get { return MOD_StringaFormatX; }
            set { MOD_StringaFormatX = value; }
        }
        public string StringaFormatY
        {
            get { return MOD_StringaFormatY; }
            set { MOD_StringaFormatY = value; }
        }
        public float WidthLegY
        {
            get { return MOD_WidthLegY; }
            set { MOD_WidthLegY = value; }
        }
        public double XValMax
        {
            get { return MOD_XValMax; }
            set { MOD_XValMax = value; }
        }
        public double XValMin
        {
            get { return MOD_XValMin; }
            set { MOD_XValMin = value; }
        }
        public double YValMax
        {
            get { return MOD_YValMax; }
            set { MOD_YValMax = value; }
        }
        public double YValMin
        {
            get { return MOD_YValMin; }
            set { MOD_YValMin = value; }
        }
        /// <summary>
        /// The options object is created first because W25 reads the initial extremes from it.
        /// </summary>
        public GT_GRAF_Polar()
        {
            this.MOD_OpzGraf = new ZALDAVAN.GT_GRAF_Opzioni();
            W25_RefreshDaOpzioniIniziali();
        }
        ~GT_GRAF_Polar()
        {
        }
        /// <summary>
        /// Cancella tutto il grafico
        /// </summary>
        public void DisegnaGraficoClear(ref System.Drawing.Graphics io_Graphics)
        {
            T00_PulisciAreaDisegno(ref io_Graphics);
        }
        /// <summary>
        /// Clears the surface and redraws layout, legends, scales and the trace. This is the call
        /// that sets up what DisegnaGraficoSovrapposto relies on.
        /// </summary>
        public void DisegnaGraficoCompleto(double[] inp_TabY, ref System.Drawing.Graphics io_Graphics, double[] inp_TabX=null)
        {
            T_DisegnaGraficoCompleto(inp_TabY, ref io_Graphics, inp_TabX);
        }
        /// <summary>
        /// Il grafico è sovrapposto al precedente
        /// </summary>
        public void DisegnaGraficoSovrapposto(double[] inp_TabY, ref System.Drawing.Graphics io_Graphics, double[] inp_TabX = null)
        {
            // Does not clear the surface or recompute layout or extremes. It only adds a trace in
            // an overlay color on top of what is already drawn.
            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics, true);
        }
        public void RefreshDaOpzioniIniziali()
        {
            this.W25_RefreshDaOpzioniIniziali();
        }
        /// <summary>
        /// Viene chiamato quando si evidenzia un marker e si rende utile sapere l'angolo polare nel luogo indicato
        /// </summary>
        /// <param name="inp_XGraf">X del grafico</param>
        /// <param name="inp_YGraf">Y grafico</param>
        /// <param name="inp_LevaAscLegY">scala y</param>
        public double RendiAngoloDaXYGraf(float inp_XGraf, float inp_YGraf, bool inp_LevaAscLegY=true)
        {
            // The angle is measured at the plot center stored by the last full draw. Screen y
            // grows downward, so the difference is flipped to make angles counterclockwise.
            double difX = inp_XGraf - DimGraf.cX;
            double difY = DimGraf.cY - inp_YGraf;
            double angPolare = Math.Atan2(difY, difX);
            // Atan2 returns values in (-π, π]. Negative angles are shifted so the result lies in
            // [0, 2π). For example, a point directly below the center gives -π/2, which becomes
            // 3π/2.
            if (angPolare < 0)
                angPolare += 2 * Math.PI;
            return angPolare;
        }
        /// <summary>
        /// Indices 0 to 7 each have a fixed color. Any other value, negative ones included, gives
        /// yellow.
        /// </summary>
        public Color RendiColoreDaSovrapporre(int inp_ColSovrappForz)
        {
            Color rColSovrapp;
            switch (inp_ColSovrappForz)
            {
                case 0:
                    rColSovrapp = Color.Aqua;
                    break;
                case 1:
                    rColSovrapp = Color.Lime;
                    break;
                case 2:
                    rColSovrapp = Color.MediumSpringGreen;
                    break;
                case 3:
                    rColSovrapp = Color.Magenta;
                    break;
                case 4:
                    rColSovrapp = Color.CadetBlue;
                    break;
                case 5:
                    rColSovrapp = Color.Tomato;
                    break;
                case 6:
                    rColSovrapp = Color.Red;
                    break;
                case 7:
                    rColSovrapp = Color.DarkOrange;
                    break;
                default:
                    rColSovrapp = Color.Yellow;
                    break;
            }
            return rColSovrapp;
        }
        public static Color RendiColoreInverso(Color inp_Colore)
        {
            // Each RGB channel is complemented and alpha is forced to opaque. For example, (10,
            // 200, 255) becomes (245, 55, 0).
            int rComp = 255 - inp_Colore.R;
            int rCoGr = 255 - inp_Colore.G;
            int rCoBl = 255 - inp_Colore.B;
            return Color.FromArgb(255, rComp, rCoGr, rCoBl);
        }
        /// <summary>
        /// Disegna tutto - griglia, legende, eccetera
        /// </summary>
        private void T_DisegnaGraficoCompleto(double[] inp_TabY, ref System.Drawing.Graphics io_Graphics, double[] inp_TabX)
        {
            // The layout must be computed before the titles, legends, scales and trace, because
            // every later step reads DimGraf or MOD_DimGraf.
            T00_PulisciAreaDisegno(ref io_Graphics);
            // Ridà le dimensioni del grafico
            this.DimGraf = this.T01_RendiDimGrafAvvalorate(ref io_Graphics);
            T02_EstremiAutomatici();
            T02_EstremiAutomatici();

            T04_ScriviTitolo(ref io_Graphics);
            T06_ScriviNote(ref io_Graphics);

            // The X format string is built only while empty, so it is fixed by the range seen at
            // the first full draw.
            if (StringaFormatX == "")
            {
                StringaFormatX = T07_RendiStringaFormatoAscisse(XValMin, XValMax);
            }
            this.T08_ScriviLegendaXAng(ref io_Graphics);
            if (StringaFormatY == "")
            {
                StringaFormatY = T09_RendiStringaFormatoOrdinate(YValMin, YValMax);
            }
            this.T10_ScriviLegendaYMod(ref io_Graphics);

            this.T20_DisegnaScalaXAng(ref io_Graphics);
            this.T22_DisegnaScalaYMod(ref io_Graphics);

            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics);

        } // End T_DisegnaGraficoCompleto()
        /// <summary>
        /// Pulisce tutt'incluso - chiama Clear
        /// </summary>
        private void T00_PulisciAreaDisegno(ref System.Drawing.Graphics io_Graphics)
        {
            io_Graphics.Clear(OpzGraf.ColSfondo);
        }
        private GtDimGraf T01_RendiDimGrafAvvalorate(ref System.Drawing.Graphics io_Graphics)
        {
            GtDimGraf rGtDimGraf = new GtDimGraf();

            // The plot height is the panel height minus a 20 px band for the X legend and 20 px
            // each for the title and notes. For example, a 400x300 panel gives hY = 300 - 20 - 40
            // = 240, wX = 400 - 90 = 310, and a center at (245, 140).
            rGtDimGraf.hP = (int)io_Graphics.VisibleClipBounds.Height;
            rGtDimGraf.hLX = 20;
            rGtDimGraf.hTN = 20;
            rGtDimGraf.hY = rGtDimGraf.hP - rGtDimGraf.hLX - 2 * rGtDimGraf.hTN;

            rGtDimGraf.wP = (int)io_Graphics.VisibleClipBounds.Width;
            rGtDimGraf.wLY = WidthLegY;
            // The left band of width WidthLegY is reserved for the Y legend. The plot uses the
            // rest of the width.
            rGtDimGraf.wX = rGtDimGraf.wP - rGtDimGraf.wLY;

            rGtDimGraf.xTopX = rGtDimGraf.wLY;
            rGtDimGraf.yTopX = rGtDimGraf.hTN;

            // The polar center sits in the middle of the plot rectangle, whose top-left corner is
            // (xTopX, yTopX).
            rGtDimGraf.cX = rGtDimGraf.xTopX + (rGtDimGraf.wX / 2);
            rGtDimGraf.cY = rGtDimGraf.yTopX + (rGtDimGraf.hY / 2);

            return rGtDimGraf;
        }
        /// <summary>
        /// Gli estremi, se automatici, sono recalcolati
        /// </summary>
        private void T02_EstremiAutomatici()
        {
            // X extremes are rounded outward from the current XValMin and XValMax. Y extremes are
            // rounded from the current YValMin and YValMax. Neither is taken from the data.
            if (OpzGraf.XEstremiAuto)
            {
                StructIniFin ovalori = this.T02A_RendiXEstremiAscisseDIPartenza();
                StructDAP wXEstremi = this.T02C_RendiEstremiAutomatici(ovalori.Ini, ovalori.Fin);
                this.XValMin = wXEstremi.Da;
                this.XValMax = wXEstremi.A;
            }
            if (OpzGraf.YEstremiAuto)
            {
                StructDAP wYEstremi = this.T02C_RendiEstremiAutomatici(YValMin, YValMax);
                this.YValMin = wYEstremi.Da;
                this.YValMax = wYEstremi.A;
            }
        }
        private StructIniFin T02A_RendiXEstremiAscisseDIPartenza()
        {
            StructIniFin rXEstremi;
            rXEstremi.Ini = XValMin;
            rXEstremi.Fin = XValMax;

            return rXEstremi;
        }
        /// <summary>
        /// Per gli estremi automatici determina il valore di passo fra i risultati finali
        /// </summary>
        private StructDAP T02C_RendiEstremiAutomatici(double inp_valOrigDa, double inp_valOrigA)
        {
            StructDAP rEstremiDefiniti;
            // The step comes from the span between the extremes. The lower bound is then rounded
            // down and the upper bound rounded up to multiples of that step. For example, 3 to 40
            // gives a span of 37 and a step of 5, so the range becomes 0 to 40.
            double xPasso = T02C01_RendiValPassoDaDelta(inp_valOrigA - inp_valOrigDa);
            rEstremiDefiniti.Da = Math.Floor(inp_valOrigDa / xPasso) * xPasso;
            rEstremiDefiniti.A = Math.Ceiling(inp_valOrigA / xPasso) * xPasso;
            rEstremiDefiniti.Passo = xPasso;
            return rEstremiDefiniti;
        }
        private double T02C01_RendiValPassoDaDelta(double inp_delta)
        {
            double rPasso;
            // The span is split into a power of ten and a mantissa in [1, 10). The mantissa picks
            // a step of 0.1, 0.2, 0.5 or 1 times that power. For example, 37 gives power 1 and
            // mantissa 3.7, which falls in the 0.5 band, so the step is 5.
            double potenza = Math.Floor(Math.Log10(inp_delta));
            double effettivo = inp_delta / (Math.Pow(10, potenza));
            if (effettivo < 1.5)
            { rPasso = 0.1; }
            else if (effettivo < 3)
            { rPasso = 0.2; }
            else if (effettivo < 8)
            { rPasso = 0.5; }
            else
            { rPasso = 1; }
            rPasso *= Math.Pow(10, potenza);
            return rPasso;
        }
        private void T04_ScriviTitolo(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColLegNoteTit);
            float lunSerif = MOD_Fnt.Size; 

            io_Graphics.DrawString(OpzGraf.TitleLeft, MOD_Fnt, serSol, 0, 0);

            // The center title is placed at half the panel width minus half its estimated width.
            // The right title ends near the right edge. Both use font size times character count
            // as the width.
            float lunCar = MOD_DimGraf.wP / 2 - (lunSerif *  OpzGraf.TitleCenter.Length/2);
            io_Graphics.DrawString(OpzGraf.TitleCenter, MOD_Fnt, serSol, lunCar, 0);

            lunCar = MOD_DimGraf.wP - (lunSerif * OpzGraf.TitleRight.Length);
            io_Graphics.DrawString(OpzGraf.TitleRight, MOD_Fnt, serSol, lunCar, 0);
            serSol.Dispose();
        }
        private void T06_ScriviNote(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColLegNoteTit);
            float lunSerif = MOD_Fnt.Size;

            float punXCar = 0;
            // The notes row is placed below the plot and the X legend band, in the last 20 px of
            // the panel.
            float punYCar = MOD_DimGraf.hTN + MOD_DimGraf.hY + MOD_DimGraf.hLX;
            io_Graphics.DrawString(OpzGraf.NoteLeft, MOD_Fnt, serSol, punXCar, punYCar);

            punXCar = MOD_DimGraf.wP / 2 - (lunSerif * OpzGraf.NoteCenter.Length / 2);
            io_Graphics.DrawString(OpzGraf.NoteCenter, MOD_Fnt, serSol, punXCar, punYCar);

            punXCar = MOD_DimGraf.wP - (lunSerif * OpzGraf.NoteRight.Length);
            io_Graphics.DrawString(OpzGraf.NoteRight, MOD_Fnt, serSol, punXCar, punYCar);
            serSol.Dispose();
        }
        private string T07_RendiStringaFormatoAscisse(double inp_XValMin, double inp_XValMax)
        {
            double delta = inp_XValMax - inp_XValMin;
            int skw = 12; //4+1+3;
            // Only this default has no lenScritta placeholder, so it keeps its width of -8. The
            // other branches get -12, meaning left-aligned in 12 characters. A span of 1000 or
            // more gives an integer with grouping. For example, a span of 50 gives
            // "{0,-12:###,##0.00}".
            string rStrTmp = "{0,-8:####,###,##0}";
            if (delta < 0.00001)
            { rStrTmp = "{0,lenScritta:####,###,##0.000 000 000}"; }
            else if (delta < 0.01)
            { rStrTmp = "{0, lenScritta:####,###,##0.000 000}"; }
            else if (delta < 10)
            { rStrTmp = "{0, lenScritta:####,###,##0.000}"; }
            else if (delta < 100)
            { rStrTmp = "{0, lenScritta:###,##0.00}"; }
            else if (delta < 1000)
            { rStrTmp = "{0, lenScritta:###,##0.0}"; }

            rStrTmp = rStrTmp.Replace("lenScritta", (-skw).ToString());
            return rStrTmp;
        }
        private void T08_ScriviLegendaXAng(ref System.Drawing.Graphics io_Graphics)
        {
            this.T08A_ScriviValoriXOrigine(ref io_Graphics);
            this.T08B_ScriviValoriAngoloOrizz(ref io_Graphics);
            this.T08C_ScriviValoriAngoloCirc(ref io_Graphics);
        }
        /// <summary>
        /// Nei punti X
        /// </summary>
        private void T08A_ScriviValoriXOrigine(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColLegNoteTit);
            System.Drawing.Point puntoPausaRegOr = new System.Drawing.Point();

            float xIniCal = MOD_DimGraf.wLY;
            float xFinCal = xIniCal + MOD_DimGraf.wX;
            // Labels are placed every wX/8 pixels from the left edge of the plot to its right
            // edge. Each value is interpolated linearly between XValMin at the left edge and
            // XValMax at the right edge.
            float stepCal = this.W13_RendiIncrementoAsc();

            // The label row sits 3 px below the bottom of the plot area.
            puntoPausaRegOr.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3);
            float xCur = xIniCal;
            while (xCur <= xFinCal) 
            {
                puntoPausaRegOr.X = (int)xCur - 4; // Il segno - in quanto sta a cavallo dell'assex(60 altezza dei caratteri, / 2)
                double xvalForm = XValMin + (xCur - xIniCal) * (XValMax - XValMin) / (xFinCal - xIniCal);
                string sTmpX = String.Format(StringaFormatX, xvalForm);
                io_Graphics.DrawString(sTmpX, MOD_Fnt, serSol, puntoPausaRegOr);
                xCur += stepCal;
            }

            serSol.Dispose();
        }
        /// <summary>
        /// Angolo orizz.
        /// </summary>
        private void T08B_ScriviValoriAngoloOrizz(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColMax);
            System.Drawing.Point puntoPausaRegOr = new System.Drawing.Point();

            float xIniCal = MOD_DimGraf.wLY;
            float xFinCal = xIniCal + MOD_DimGraf.wX;
            float stepCal = this.W13_RendiIncrementoAsc();

            // This row is 12 px above the XValMin–XValMax row. Each step of wX/8 pixels adds 45
            // degrees, so 180 falls at the center column and is not written.
            puntoPausaRegOr.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3) - 12; 
            int angVal = 0;
            float xCur = xIniCal;
            while (xCur <= xFinCal)
            {
                puntoPausaRegOr.X = (int)xCur - 4; // Il segno - in quanto sta a cavallo dell'assex(60 altezza dei caratteri, / 2)
                if(angVal!=180)
                    io_Graphics.DrawString(angVal.ToString("##0"), MOD_Fnt, serSol, puntoPausaRegOr);

                angVal += 45;
                xCur += stepCal;
            }

            serSol.Dispose();
        }
        /// <summary>
        /// Angolo gradi su circonferenza
        /// </summary>
        private void T08C_ScriviValoriAngoloCirc(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColMax);
            System.Drawing.Point puntoPausaRegOr = new System.Drawing.Point();
            // Angle labels sit on a circle 10 px outside the outer scale circle. X gets an extra
            // 15 px outward push along the cosine.
            double raggioScritte = this.W18_RendiMaxModulo();
            raggioScritte += 10;
            for (int iAng = 0; iAng < 360; iAng += 45)
            {
                double angRad = 2*Math.PI*iAng/360;
                // Angles grow counterclockwise from the right, matching RendiAngoloDaXYGraf.
                // Labels on the left half are moved 10 px left and labels on the upper half 10 px
                // up, so the text stays clear of the circle. The 270 label at the bottom is not
                // written.
                puntoPausaRegOr.X = (int)(DimGraf.cX + raggioScritte * Math.Cos(angRad) + 15*Math.Cos(angRad));
                if (iAng >= 90 && iAng < 270)
                    puntoPausaRegOr.X -= 10;
                puntoPausaRegOr.Y = (int)(DimGraf.cY - raggioScritte * Math.Sin(angRad));
                if (iAng >= 0 && iAng <= 180)
                    puntoPausaRegOr.Y -= 10; // Il segno - in quanto sta a cavallo dell'assex(60 altezza dei caratteri, / 2)
                if(iAng!=270)
                    io_Graphics.DrawString(iAng.ToString("##0"), MOD_Fnt, serSol, puntoPausaRegOr);
            }
            serSol.Dispose();
        }
        private string T09_RendiStringaFormatoOrdinate(double inp_YValMin, double inp_YValMax)
        {
            int skw = 12; //4+1+3;
            // Unlike the X format, every branch gets width 12, which is right-aligned. A span of
            // 100 or more gives an integer.
            string rStrTmp = "{0,lenScritta:####,###,##0}";
            double delta = inp_YValMax - inp_YValMin;
            if (delta < 0.00001)
            { rStrTmp = "{0,lenScritta:####,###,##0.000 000 000}"; }
            else if (delta < 0.01)
            { rStrTmp = "{0,lenScritta:####,###,##0.000 000}"; }
            else if (delta < 10)
            { rStrTmp = "{0,lenScritta:####,###,##0.000}"; }
            else if (delta < 100)
            { rStrTmp = "{0,lenScritta:####,###,##0.00}"; }

            rStrTmp = rStrTmp.Replace("lenScritta", skw.ToString());
            return rStrTmp;
        }
        private void T10_ScriviLegendaYMod(ref System.Drawing.Graphics io_Graphics)
        {
            SolidBrush serSol = new SolidBrush(OpzGraf.ColLegNoteTit);
            System.Drawing.Point puntoPausaRegOr = new System.Drawing.Point();

            float yIniCal = MOD_DimGraf.hTN;
            // The Y legend covers only the upper half of the plot, from the top edge down to the
            // center. It gives nine labels per eighth of that height. YValMax is at the top and
            // YValMin is at the center, read as the radius of the trace.
            float yFinCal = yIniCal + (MOD_DimGraf.hY/2); // Fino al centro
            
            float stepCal = (yFinCal - yIniCal)/8;
            float yCur = yIniCal;
            while (yCur <= yFinCal)
            {
                // Calcola il valore corrispondente alla posizione 
                double yValForm = YValMax - ((yCur - yIniCal) * (YValMax - YValMin) / (yFinCal - yIniCal)); // Il // sta per le scritte sulle x
                string sTmpY = String.Format(StringaFormatY, yValForm);
                // The X of the label point stays 0, so Y labels start at the left edge of the
                // panel.
                puntoPausaRegOr.Y = (int)yCur - 4; // Anche questo è per le scritte sulle x
                io_Graphics.DrawString(sTmpY, MOD_Fnt, serSol, puntoPausaRegOr);
                yCur += stepCal;
            }
            serSol.Dispose();
        }
        /// <summary>
        /// La parte principale del disegno
        /// </summary>
        /// <param name="inp_TabX">Quando null assunti valori a passi fissi della y</param>
        /// <param name="inp_TabY">Non null</param>
        /// <param name="inp_Sovrapp"></param>
        private void T15_DisegnaGraficoSolo(double[] inp_TabY, double[] inp_TabX, ref System.Drawing.Graphics io_Graphics, bool inp_Sovrapp = false)
        {
            float xVecchio=float.MinValue, yVecchio=0;
            // An overlaid trace swaps the ColMax pen for a clone in the next overlay color. A full
            // draw keeps ColMax.
            Pen penDaUsare = new Pen(OpzGraf.ColMax);

            if (inp_Sovrapp)
            {
                penDaUsare = T15A01_RendiPennaColoriCambiati(penDaUsare);
            }

            penDaUsare.Width = (float)MOD_OpzGraf.SpessoreTracce;
            double deltaVal = YValMax - YValMin;
            double maxRaggio = this.W18_RendiMaxModulo();
            // The radius is measured from the smallest sample, not from YValMin, and then scaled
            // by the YValMax-YValMin span. The array must not be empty, because Min() throws on an
            // empty sequence.
            double minIniz = inp_TabY.Min();
            for (int index = 0; index < inp_TabY.Length ; index++)
            {
                // The angle divides by Length-1, so the first sample sits at 0 and the last at 2π.
                // The two meet at the same direction and close the curve.
                double angRad = 2 * Math.PI * index / (inp_TabY.Length - 1);
                // A 5 px offset keeps the smallest sample off the exact center. For example, with
                // maxRaggio 110, a span of 40, a minimum of 3 and a value of 23, the radius is
                // 110*20/40 + 5 = 60 px.
                double distRaggio = maxRaggio * (inp_TabY[index] - minIniz) / deltaVal + 5;

                float xGraf = DimGraf.cX + (float)(distRaggio * Math.Cos(angRad));
                float yGraf = DimGraf.cY - (float)(distRaggio * Math.Sin(angRad));
                // Points with a negative screen coordinate are skipped. In line mode the next
                // drawn segment joins the last point that was drawn.
                if ( xGraf >= 0 && yGraf >= 0 )
                {
                    if (OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Punti || OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Istogramma)
                    {
                        // Point and histogram modes both draw a 1 px vertical tick at each sample.
                        io_Graphics.DrawLine(penDaUsare, xGraf, yGraf, xGraf, yGraf+1);
                    }
                    // ******************************************************************
                    // INIZIO LINEE
                    else if (OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Linea)
                    {
                        // The first drawn point in line mode has no predecessor. It is joined to a
                        // point 1 px above itself so that it still shows.
                        if (xVecchio == float.MinValue)
                        {
                            xVecchio = xGraf;
                            yVecchio = yGraf-1;
                        }
                        io_Graphics.DrawLine(penDaUsare, xVecchio, yVecchio, xGraf, yGraf);
                        xVecchio = xGraf;
                        yVecchio = yGraf;
                    }
                    // ******************************************************************
                    // FINE LINEE
                }

            } // End for index

            penDaUsare.Dispose();
        }
        private Pen T15A01_RendiPennaColoriCambiati(Pen inp_Penna)
        {
            // The caller's pen is cloned, so its color is left unchanged.
            Pen rPen = (Pen)inp_Penna.Clone();
            // The index is incremented before use and wraps at 7. Rotation therefore cycles
            // through indices 0 to 6, and the first overlay after construction gets index 1
            // (Lime).
            MOD_T15A01_IndColore++;
            if (MOD_T15A01_IndColore >= 7)
                MOD_T15A01_IndColore = 0;
            // A forced color also overwrites the stored index. If forcing is later turned off,
            // rotation continues from the forced value.
            if (NumColoreSovrappForzato >= 0)
                MOD_T15A01_IndColore = NumColoreSovrappForzato;
            Color loCol = RendiColoreDaSovrapporre(MOD_T15A01_IndColore);
            rPen.Color = loCol;
            return rPen;
        }
        private void T20_DisegnaScalaXAng(ref System.Drawing.Graphics io_Graphics)
        {
            Pen penScala = new Pen(OpzGraf.ColScale);

            int ierchioni = 8;
            double distRaggio = W18_RendiMaxModulo();

            // DISEGNA CONTORNO
            for (int kAng = 0; kAng < ierchioni; kAng++)
            {
                // Eight spokes run from the center to the outer circle at 45-degree steps. A spoke
                // is skipped if its outer end would have a negative coordinate.
                double angRad = 2 * Math.PI * kAng / ierchioni ;

                float xFin = DimGraf.cX + (float)(distRaggio * Math.Cos(angRad));
                float yFin = DimGraf.cY - (float)(distRaggio * Math.Sin(angRad));
                if (xFin >= 0 && yFin >= 0)
                {
                    io_Graphics.DrawLine(penScala, xFin, yFin, DimGraf.cX, DimGraf.cY);
                }
            } // End for index
            penScala.Dispose();
        }
        private void T22_DisegnaScalaYMod(ref System.Drawing.Graphics io_Graphics)
        {
            Pen penScala = new Pen(OpzGraf.ColScale);

            int ierchioni = 8;
            double distRaggio = W18_RendiMaxModulo();

            // DISEGNA Cerchi
            for (int kAng = 0; kAng <= ierchioni; kAng++)
            {
                // Circles are drawn at radii of 0, 1/8, ... 8/8 of the outer radius. The first one
                // has zero size.
                float raggioCer = (float)(distRaggio * kAng / ierchioni);
                io_Graphics.DrawEllipse(penScala, DimGraf.cX - raggioCer, DimGraf.cY - raggioCer, 2 * raggioCer, 2 * raggioCer);
            } // End for index
            penScala.Dispose();
        }
        /// <summary>
        /// "Incremento" - Quanti pixel vengono equidistanziati sulle scale x
        /// </summary>
        private float W13_RendiIncrementoAsc()
        {
            return DimGraf.wX / 8;
        }
        private double W18_RendiMaxModulo()
        {
            // The outer radius leaves 10 px between the trace area and the top and bottom of the
            // plot. For example, hY 240 gives 110.
            return DimGraf.hY/2 - 10;
        }
        private void W25_RefreshDaOpzioniIniziali()
        {
            // These values are overwritten on the next full draw if the options mark the extremes
            // as automatic.
            XValMax = OpzGraf.XValMaxIniziale;
            XValMin = OpzGraf.XValMinIniziale;
            YValMax = OpzGraf.YValMaxIniziale;
            YValMin = OpzGraf.YValMinIniziale;
        }
        private struct StructIniFin
        {
            public double Ini;
            public double Fin;
        }
        /// <summary>
        /// Da is the rounded lower bound, A the rounded upper bound and Passo the step between
        /// them.
        /// </summary>
        private struct StructDAP
        {
            public double A;
            public double Da;
            public double Passo;
        }
        private struct GtDimGraf
        {
            public float cX, cY;
            public float hP; // H Panel
            public float hLX, hTN;
            public float hY; // Tantura 
            /// <summary>
            /// L X e Y formatt. X
            /// </summary>
            public float wP; // W Panel
            public float wLY;
            public float wX;
            /// <summary>
            /// Alto sx del grafico
            /// </summary>
            public float xTopX;
            public float yTopX;
        }
    } // End GT_GRAF_Polar
}
