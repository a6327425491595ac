/*
 * Draws a polar chart with GDI+ onto a caller-supplied Graphics surface. A full draw clears the
 * surface, computes the pixel layout into MOD_DimGraf, rounds the Y extremes outward when the
 * options ask for it, and writes titles and notes. It then writes the linear and angular legends,
 * draws the spokes and the concentric rings, and traces the data last. An overlay draw only traces
 * a new series in a rotating colour, reusing the layout, extremes and format strings left by the
 * last full draw, so a full draw must come first. The four extremes are copied from the options in
 * the constructor and again by RefreshDaOpzioniIniziali.
 */
using System;
using System.Drawing;
using System.Linq;

namespace ZALDAVAN_Polar
{
    public class GT_GRAF_Polar
    {
        /// <summary>
        /// The one font for all text. Its point size also serves as an estimated character width in
        /// pixels when titles and notes are centred or right-aligned.
        /// </summary>
        private Font MOD_Fnt = new Font("Courier New", 8.0F);
        /// <summary>
        /// Filled only by T01_RendiDimGrafAvvalorate during a full draw. Overlay drawing and
        /// RendiAngoloDaXYGraf read it, so before the first full draw every field is zero.
        /// </summary>
        private GtDimGraf MOD_DimGraf;
        private ZALDAVAN.GT_GRAF_Opzioni MOD_OpzGraf;
        /// <summary>
        /// Default -1 means the overlay colour cycles. Any value of 0 or more replaces the cycled
        /// index in T15A01_RendiPennaColoriCambiati.
        /// </summary>
        public int NumColoreSovrappForzato { get => MOD_NumColoreSovrappForzato; set => MOD_NumColoreSovrappForzato = value; }
        private GtDimGraf DimGraf { get => MOD_DimGraf; set => MOD_DimGraf = value; }
        public ZALDAVAN.GT_GRAF_Opzioni OpzGraf { get => MOD_OpzGraf; set => MOD_OpzGraf = value; }
        /// <summary>
        /// An empty string makes the full draw compute a format from the current range. Once set, a
        /// format stays in use on later draws, because only an empty value is recomputed.
        /// </summary>
        public string StringaFormatX { get => MOD_StringaFormatX; set => MOD_StringaFormatX = value; }
        public string StringaFormatY { get => MOD_StringaFormatY; set => MOD_StringaFormatY = value; }
        /// <summary>
        /// Pixels reserved on the left for the Y legend (default 90). This shifts the plotting area
        /// and its centre to the right.
        /// </summary>
        public float WidthLegY { get => MOD_WidthLegY; set => MOD_WidthLegY = value; }
        public double XValMax { get => MOD_XValMax; set => MOD_XValMax = value; }
        public double XValMin { get => MOD_XValMin; set => MOD_XValMin = value; }
        public double YValMax { get => MOD_YValMax; set => MOD_YValMax = value; }
        public double YValMin { get => MOD_YValMin; set => MOD_YValMin = value; }
        public GT_GRAF_Polar()
        {
            MOD_OpzGraf = new ZALDAVAN.GT_GRAF_Opzioni();

            W25_RefreshDaOpzioniIniziali();
        }
        ~GT_GRAF_Polar()
        {
        }

        /// <summary>
        /// Fills the whole surface with the options' background colour and draws nothing else.
        /// </summary>
        public void DisegnaGraficoClear(ref Graphics io_Graphics)
        {
            T00_PulisciAreaDisegno(ref io_Graphics);
        }

        public void DisegnaGraficoCompleto(double[] inp_TabY, ref Graphics io_Graphics, double[] inp_TabX = null)
        {
            T_DisegnaGraficoCompleto(inp_TabY, ref io_Graphics, inp_TabX);
        }

        /// <summary>
        /// Clears nothing and draws no grid. Only the trace is drawn, with a pen recoloured by the
        /// overlay colour sequence, on the geometry from the previous full draw.
        /// </summary>
        public void DisegnaGraficoSovrapposto(double[] inp_TabY, ref Graphics io_Graphics, double[] inp_TabX = null)
        {
            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics, true);
        }

        /// <summary>
        /// Call this after changing the initial extremes in OpzGraf, so the next draw uses them.
        /// </summary>
        public void RefreshDaOpzioniIniziali()
        {
            W25_RefreshDaOpzioniIniziali();
        }

        /// <summary>Rende coordinata angolare a partire da coordinate di grafico.
        /// </summary>
        /// <remarks>inp_XGraf, inp_YGraf [in] - coordinate in tabella grafica
        /// 
        ///  Restituisce il valore dell'angolo compreso tra [0 e 2*PI].
        /// </remarks>
        public double RendiAngoloDaXYGraf(float inp_XGraf, float inp_YGraf, bool inp_LevaAscLegY = true)
        {
            // Screen Y grows downward, so dY is flipped and angles run counter-clockwise from the
            // positive X axis. Example: a point 50 px straight above the centre gives dX=0, dY=50,
            // and an angle of PI/2.
            double dX = (inp_XGraf - DimGraf.cX);
            double dY = (DimGraf.cY - inp_YGraf);

            double theta = Math.Atan2(dY, dX);
            // Atan2 returns values in (-PI, PI], and adding 2*PI moves the negative ones into (PI,
            // 2*PI). Example: a point straight below the centre gives -PI/2, which becomes 3*PI/2.
            if (theta < 0)
            {
                theta += 2 * Math.PI;
            }
            return theta;
        }
        /// <summary>Rende il colore da sovrapporre a seguito di indice di sovrapposizione.
        /// </summary>
        public Color RendiColoreDaSovrapporre(int inp_ColSovrappForz)
        {
            Color RtnVal;

            // Indices 0 to 7 have fixed colours, and any other value, negatives included, gives
            // Yellow.
            switch (inp_ColSovrappForz)
            {
                case  0:
                    RtnVal = Color.Aqua;
                    break;

                case 1:
                    RtnVal = Color.Lime;
                    break;

                case 2:
                    RtnVal = Color.MediumSpringGreen;
                    break;

                case 3:
                    RtnVal = Color.Magenta;
                    break;

                case 4:
                    RtnVal = Color.CadetBlue;
                    break;

                case 5:
                    RtnVal = Color.Tomato;
                    break;

                case 6:
                    RtnVal = Color.Red;
                    break;

                case 7:
                    RtnVal = Color.DarkOrange;
                    break;

                default:
                    RtnVal = Color.Yellow;
                    break;
            }
            return RtnVal;
        }
        /// <summary>Rende l'inverso del colore.
        /// </summary>
        /// <remarks>
        /// Funzione subordinata utilizzata per fornire il colore inverso a quello scelto.
        /// Agisce sulla singola dimensione del colore RGB.
        /// </remarks>        
        public static Color RendiColoreInverso(Color inp_Colore)
        {
            // Each channel is complemented and alpha is forced to 255, so the input alpha is
            // dropped. Example: (255,128,0) becomes (0,127,255).
            int ColVal = 255 - inp_Colore.R;
            int ColGrn = 255 - inp_Colore.G;
            int ColBlu = 255 - inp_Colore.B;

            return Color.FromArgb(255, ColVal, ColGrn, ColBlu);
        }

        /// <summary>Scrive grafico completo di titoli, legenda, scala.
        /// </summary>
        /// <remarks>inp_TabY  [in] - vettore dei valori Y da rappresentare o aggiungere
        ///     inp_TabX  [in] - OPTIONAL vettore valori X da rappresentare o aggiungere
        /// 
        /// 
        /// io_Graphics [in/out] Porta Box di Grafico sulla quale scrivere il disegno.
        /// </remarks>
        private void T_DisegnaGraficoCompleto(double[] inp_TabY, ref Graphics io_Graphics, double[] inp_TabX)
        {
            // The surface is cleared first. The layout must be computed before any step that reads
            // MOD_DimGraf, and the extremes must be settled before the formats and legends are
            // derived from them.
            T00_PulisciAreaDisegno(ref io_Graphics);

            DimGraf = T01_RendiDimGrafAvvalorate(ref io_Graphics);
            T02_EstremiAutomatici();
            T02_EstremiAutomatici();
            T04_ScriviTitolo(ref io_Graphics);
            T06_ScriviNote(ref io_Graphics);

            // The X and Y formats are built only when empty, so a caller-supplied format takes
            // priority.
            if (StringaFormatX == "")
            {
                StringaFormatX = T07_RendiStringaFormatoAscisse(XValMin, XValMax);
            }
            T08_ScriviLegendaXAng(ref io_Graphics);

            if (StringaFormatY == "")
            {
                StringaFormatY = T09_RendiStringaFormatoOrdinate(YValMin, YValMax);
            }
            T10_ScriviLegendaYMod(ref io_Graphics);

            T20_DisegnaScalaXAng(ref io_Graphics);
            T22_DisegnaScalaYMod(ref io_Graphics);

            // The trace is drawn last so that it sits on top of the spokes and rings.
            T15_DisegnaGraficoSolo(inp_TabY, inp_TabX, ref io_Graphics);
        }

        /// <summary> Cancella area di disegno.
        /// </summary>
        private void T00_PulisciAreaDisegno(ref Graphics io_Graphics)
        {
            io_Graphics.Clear(OpzGraf.ColSfondo);
        }

        /// <summary>Aggiustamento Dimensioni Grafico per Legende fuori area di disegno.
        /// </summary>
        /// <remarks>Rende Grandezze di disegno.
        /// </remarks>
        private GtDimGraf T01_RendiDimGrafAvvalorate(ref Graphics io_Graphics)
        {
            GtDimGraf tmpDimGraf;

            // Example: a 400x300 surface with WidthLegY 90 gives hY = 300-20-2*20 = 240, wX = 310,
            // and a centre of (90+155, 20+120) = (245, 140).
            tmpDimGraf.hP = (int)io_Graphics.VisibleClipBounds.Height;
            tmpDimGraf.hLX = 20;
            tmpDimGraf.hTN = 20;
            // hTN is subtracted twice because one band holds the titles at the top and the other
            // holds the notes at the bottom.
            tmpDimGraf.hY = tmpDimGraf.hP - tmpDimGraf.hLX - 2 * tmpDimGraf.hTN;
            tmpDimGraf.wP = (int)io_Graphics.VisibleClipBounds.Width;
            tmpDimGraf.wLY = WidthLegY;
            tmpDimGraf.wX = tmpDimGraf.wP - tmpDimGraf.wLY;
            tmpDimGraf.xTopX = tmpDimGraf.wLY;
            tmpDimGraf.yTopX = tmpDimGraf.hTN;

            tmpDimGraf.cX = (tmpDimGraf.xTopX + tmpDimGraf.wX / 2);
            tmpDimGraf.cY = (tmpDimGraf.yTopX + tmpDimGraf.hY / 2);


            return tmpDimGraf;
        }

        /// <summary>Scopre della finestra di visualizzazione.
        /// </summary>
        private void T02_EstremiAutomatici()
        {
            if (OpzGraf.XEstremiAuto)
            {
                StructIniFin E = T02A_RendiXEstremiAscisseDIPartenza();
                T02C_RendiEstremiAutomatici(E.Ini, E.Fin);
            }

            // Y extremes are replaced by the rounded bounds, which are pushed outward to multiples
            // of the computed step.
            if (OpzGraf.YEstremiAuto)
            {
                var EappoDAP = T02C_RendiEstremiAutomatici(YValMin, YValMax);
                YValMin = EappoDAP.Da;
                YValMax = EappoDAP.A;
            }
        }

        /// <summary>Rende Estremi di Partenza Ascisse.
        /// </summary>
        private StructIniFin T02A_RendiXEstremiAscisseDIPartenza()
        {
            StructIniFin RtnVal;

            RtnVal.Ini = XValMin;
            RtnVal.Fin = XValMax;

            return RtnVal;
        }

        private StructDAP T02C_RendiEstremiAutomatici(double inp_valOrigDa, double inp_valOrigA)
        {
            StructDAP RtnVal;

            // Example: 3..87 has a range of 84, which gives a step of 10, so Da=floor(0.3)*10=0
            // and A=ceil(8.7)*10=90.
            double PassoY = T02C01_RendiValPassoDaDelta(inp_valOrigA - inp_valOrigDa);

            RtnVal.Da = Math.Floor(inp_valOrigDa / PassoY) * PassoY;
            RtnVal.A = Math.Ceiling(inp_valOrigA / PassoY) * PassoY;
            RtnVal.Passo = PassoY;

            return RtnVal;
        }

        private double T02C01_RendiValPassoDaDelta(double inp_delta)
        {
            // The range is split into a mantissa and a power of ten, and the mantissa picks 0.1,
            // 0.2, 0.5 or 1 of that power. Examples: 84 gives Pow=1 and Val=8.4, so the step is
            // 10. A range of 0.37 gives Pow=-1 and Val=3.7, so the step is 0.05. With a zero
            // range, Log10 is negative infinity and the step comes out as zero.
            double Pow = Math.Floor(Math.Log10(inp_delta));
            double Val = inp_delta / Math.Pow(10.0, Pow);

            if (Val < 1.5)
            {
                Val = 0.1;
            }
            else if (Val < 3)
            {
                Val = 0.2;
            }
            else if (Val < 8)
            {
                Val = 0.5;
            }
            else
            {
                Val = 1.0;
            }
            return Val * Math.Pow(10.0, Pow);
        }

        /// <summary>Scrittura Titolo Grafico.
        /// </summary>
        private void T04_ScriviTitolo(ref Graphics io_Graphics)
        {
            SolidBrush B = new SolidBrush(OpzGraf.ColLegNoteTit);
            // Example: with wP=400 and the 8-point font, a 5-character centre title starts at 200
            // - 8*5/2 = 180.
            float LenStr = MOD_Fnt.Size;

            // Scrivo titolo sinistra
            io_Graphics.DrawString(OpzGraf.TitleLeft, MOD_Fnt, B, 0, 0);

            // Scrivo titolo centrale
            float PosX = MOD_DimGraf.wP / 2.0F - LenStr * OpzGraf.TitleCenter.Length / 2.0F;
            io_Graphics.DrawString(OpzGraf.TitleCenter, MOD_Fnt, B, PosX, 0.0F);

            // Scrivo titolo destra          
            PosX = MOD_DimGraf.wP - LenStr * OpzGraf.TitleRight.Length;
            io_Graphics.DrawString(OpzGraf.TitleRight, MOD_Fnt, B, PosX, 0.0F);

            B.Dispose();
        }

        private void T06_ScriviNote(ref Graphics io_Graphics)
        {
            SolidBrush B = new SolidBrush(OpzGraf.ColLegNoteTit);
            float LenStr = MOD_Fnt.Size;
            float PosX = 0;
            // Notes sit below the X legend band. With hY=240 that is 20+240+20 = 280.
            float PosY = MOD_DimGraf.hTN + MOD_DimGraf.hY + MOD_DimGraf.hLX;

            io_Graphics.DrawString(OpzGraf.NoteLeft, MOD_Fnt, B, PosX, PosY);

            PosX = MOD_DimGraf.wP / 2.0F - LenStr * OpzGraf.NoteCenter.Length / 2.0F;
            io_Graphics.DrawString(OpzGraf.NoteCenter, MOD_Fnt, B, PosX, PosY);

            PosX = MOD_DimGraf.wP - LenStr * OpzGraf.NoteRight.Length;
            io_Graphics.DrawString(OpzGraf.NoteRight, MOD_Fnt, B, PosX, PosY);

            B.Dispose();
        }

        /// <summary>Rende formato stringa ascisse.
        /// </summary>
        /// <remarks>In funzione di delta percorso
        /// </remarks>        
        private string T07_RendiStringaFormatoAscisse(double inp_XValMin, double inp_XValMax)
        {
            // Decimal places fall as the range grows: 9 below 0.00001, 6 below 0.01, 3 below 10, 2
            // below 100 and 1 below 1000. Ranges of 1000 or more keep the default.
            string StringaFormat;
            int LunIntera = 12;

            double Delta = inp_XValMax - inp_XValMin;

            // -8.01 000 000
            StringaFormat = "{0,-8:####,###,##0}";

            if (Delta < 0.00001)
            {
                // -15.01 000 000 000
                StringaFormat = "{0,lenScritta:####,###,##0.000 000 000}";
            }
            else if (Delta < 0.01)
            {
                StringaFormat = "{0, lenScritta:####,###,##0.000 000}";
            }
            else if (Delta < 10)
            {
                StringaFormat = "{0, lenScritta:####,###,##0.000}";
            }
            else if (Delta < 100)
            {
                StringaFormat = "{0, lenScritta:###,##0.00}";
            }
            else if (Delta < 1000)
            {
                StringaFormat = "{0, lenScritta:###,##0.0}";
            }

            // The placeholder becomes -12, which left-aligns the value in 12 characters. Example:
            // a range of 50 gives "{0,-12:###,##0.00}". The default string has no placeholder and
            // keeps its fixed -8.
            StringaFormat = StringaFormat.Replace("lenScritta", (0 - LunIntera).ToString());

            return StringaFormat;
        }

        private void T08_ScriviLegendaXAng(ref Graphics io_Graphics)
        {
            // The X values are written first, the degree labels 12 px above them, and the degree
            // labels around the rings last.
            T08A_ScriviValoriXOrigine(ref io_Graphics);
            T08B_ScriviValoriAngoloOrizz(ref io_Graphics);
            T08C_ScriviValoriAngoloCirc(ref io_Graphics);
        }

        /// <summary>Scrittura valori lungo asse delle X, riferiti al sistema originale.
        /// </summary>
        private void T08A_ScriviValoriXOrigine(ref Graphics io_Graphics)
        {
            SolidBrush BrushLegNoteTit = new SolidBrush(OpzGraf.ColLegNoteTit);

            var DiegAsc = new Point(0, 0);
            float XIni = MOD_DimGraf.wLY;
            float XEnd = XIni + MOD_DimGraf.wX;

            // The spacing is wX/8, so labels fall at 9 positions from XIni to XEnd, unless float
            // accumulation pushes the last one past XEnd.
            float Incremento = W13_RendiIncrementoAsc();

            // Labels sit 3 px below the plot area, inside the X legend band.
            DiegAsc.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3.0);
            float XAsc = XIni;

            while (XAsc <= XEnd)
            {
                DiegAsc.X = (int)XAsc - 4;
                // Linear mapping of pixel to value. Example: wX=310 puts the third label 77.5 px
                // in, which shows XValMin plus a quarter of the range.
                double TmpXVal = XValMin + (XAsc - XIni) * (XValMax - XValMin) / (XEnd - XIni);
                string StrXVal = string.Format(StringaFormatX, TmpXVal);
                io_Graphics.DrawString(StrXVal, MOD_Fnt, BrushLegNoteTit, DiegAsc);
                XAsc = XAsc + Incremento;
            }
            BrushLegNoteTit.Dispose();
        }


        /// <summary>Scrittura valori lungo asse delle X, angoli orizzontali.
        /// </summary>
        private void T08B_ScriviValoriAngoloOrizz(ref Graphics io_Graphics)
        {
            SolidBrush B = new SolidBrush(OpzGraf.ColMax);

            var DiegAsc = new Point(0, 0);
            float XIni = MOD_DimGraf.wLY;
            float XEnd = XIni + MOD_DimGraf.wX;

            float Incremento = W13_RendiIncrementoAsc();

            // These labels share the X positions of the values but sit 12 px higher. Grad steps 0,
            // 45, ... up to 360 across the 8 intervals, and 180 is skipped.
            DiegAsc.Y = (int)(MOD_DimGraf.hTN + MOD_DimGraf.hY + 3.0) - 12;
            int Grad = 0;
            float XAsc = XIni;

            while (XAsc <= XEnd)
            {
                DiegAsc.X = (int)XAsc - 4;
                if (Grad != 180)
                {
                    io_Graphics.DrawString(Grad.ToString("##0"), MOD_Fnt, B, DiegAsc);
                }
                Grad = Grad + 45;
                XAsc = XAsc + Incremento;
            }

            B.Dispose();
        }

        /// <summary>Scrittura valori lungo asse delle X, angoli circolari.
        /// </summary>
        private void T08C_ScriviValoriAngoloCirc(ref Graphics io_Graphics)
        {
            SolidBrush B = new SolidBrush(OpzGraf.ColMax);

            Point DiegAsc = new Point(0, 0);

            // Labels go just outside the outer ring, 10 px further out, with 15 px more along X.
            double MaxMod = W18_RendiMaxModulo();
            MaxMod = MaxMod + 10;
            for (int Rot = 0; Rot < 360; Rot = Rot + 45)
            {
                {
                    double AngoloEsaminato = 2 * Math.PI * Rot / 360.0;
                    DiegAsc.X = (int)(DimGraf.cX + MaxMod * Math.Cos(AngoloEsaminato) + 15 * Math.Cos(AngoloEsaminato));
                    // Labels on the left half move 10 px left and labels on the upper half move 10
                    // px up, so the text clears the ring. Example: with hY=240 and centre Y 140,
                    // 90 degrees lands at y = 140-120-10 = 10.
                    if (Rot >= 90 && Rot < 270)
                    {
                        DiegAsc.X += - 10;
                    }

                    DiegAsc.Y = (int)(DimGraf.cY - MaxMod * Math.Sin(AngoloEsaminato));
                    if (Rot >= 0 && Rot <= 180)
                    {
                        DiegAsc.Y += - 10;
                    }

                    // 270 is not written, so only 7 of the 8 angles get a label.
                    if (Rot != 270)
                    {
                        io_Graphics.DrawString(Rot.ToString("##0"), MOD_Fnt, B, DiegAsc);
                    }
                }
            }

            B.Dispose();
        }

        private string T09_RendiStringaFormatoOrdinate(double inp_YValMin, double inp_YValMax)
        {
            string StringaFormat;
            // (-11,1)
            // -8123600.83
            int LunIntera = 12;

            // The same range tiers as the X format, without the one-decimal tier, so ranges of 100
            // or more show no decimals.
            StringaFormat = "{0,lenScritta:####,###,##0}";

            double Delta = inp_YValMax - inp_YValMin;
            if (Delta < 0.00001)
            {
                // -15.01 000 000 000
                StringaFormat = "{0,lenScritta:####,###,##0.000 000 000}";
            }
            else if (Delta < 0.01)
            {
                StringaFormat = "{0,lenScritta:####,###,##0.000 000}";
            }
            else if (Delta < 10)
            {
                StringaFormat = "{0,lenScritta:####,###,##0.000}";
            }
            else if (Delta < 100)
            {
                StringaFormat = "{0,lenScritta:####,###,##0.00}";
            }

            // A positive width of 12 right-aligns the Y values. Example: range 0..90 gives
            // "{0,12:####,###,##0.00}".
            StringaFormat = StringaFormat.Replace("lenScritta", LunIntera.ToString());

            return StringaFormat;
        }

        private void T10_ScriviLegendaYMod(ref Graphics io_Graphics)
        {
            var B = new SolidBrush(OpzGraf.ColLegNoteTit);

            var DiegAsc = new Point(0, 0);
            float YIni = MOD_DimGraf.hTN;
            // The legend covers only the top half of the plot height, from the top edge down to
            // the centre, along the vertical radius.
            float YEnd = YIni + MOD_DimGraf.hY / 2;

            // Eight intervals give 9 labels. Example: hY=240 gives YIni=20, YEnd=140 and a spacing
            // of 15 px.
            float Incremento = (YEnd - YIni) / 8.0F;

            float YAsc = YIni;
            while (YAsc <= YEnd)
            {
                // Values fall from YValMax at the top to YValMin at the centre. X stays 0, so
                // labels sit in the left legend strip.
                double TmpYVal = YValMax - (YAsc - YIni) * (YValMax - YValMin) / (YEnd - YIni);
                string StrYVal = string.Format(StringaFormatY, TmpYVal);

                DiegAsc.Y = (int)YAsc - 4;
                io_Graphics.DrawString(StrYVal, MOD_Fnt, B, DiegAsc);

                YAsc = YAsc + Incremento;
            }

            B.Dispose();
        }


        /// <summary>Disegna grafico.
        /// </summary>
        /// <remarks>Inp_TabY  [in] - vettore dei valori Y da rappresentare o aggiungere
        /// Inp_TabX  [in] - vettore dei valori X da rappresentare o aggiungere
        /// inp_Sovrapp  [in] - se true è sovrapposto
        /// 
        /// io_Graphics [in/out] - su che porta disegna
        /// </remarks>        
        private void T15_DisegnaGraficoSolo(double[] inp_TabY, double[] inp_TabX, ref Graphics io_Graphics, bool inp_Sovrapp = false)
        {
            float cascy0 = float.MinValue;
            float cascy1 = 0.0F;
            Pen Penna = new Pen(OpzGraf.ColMax);
            if (inp_Sovrapp == true)
            {
                Penna = T15A01_RendiPennaColoriCambiati(Penna);
            }
            Penna.Width = (float)MOD_OpzGraf.SpessoreTracce;

            double DeltaY = YValMax - YValMin;

            double MaxModulo = W18_RendiMaxModulo();

            // An empty array makes Min throw. The radius is measured from the data's own minimum
            // rather than from YValMin.
            double Minimo = inp_TabY.Min();         // Cosi non ho lo zero

            for (int ind = 0, loopTo = inp_TabY.Length - 1; ind <= loopTo; ind++)
            {
                // The samples are spread over 360 degrees with n-1 intervals, so the first and
                // last sample both sit at angle 0.
                double AngoloCorrente = 2 * Math.PI * ind / (inp_TabY.Length - 1);
                // Example: MaxModulo 110, Y range 0..100, minimum 10 and sample 60 give
                // 110*50/100+5 = 60 px. The +5 keeps the minimum off the exact centre.
                double Modulo = MaxModulo * (inp_TabY[ind] - Minimo) / DeltaY + 5.0;

                float CascX = DimGraf.cX + (float)(Modulo * Math.Cos(AngoloCorrente));
                float CascY = DimGraf.cY - (float)(Modulo * Math.Sin(AngoloCorrente));

                // Points with a negative pixel coordinate are not drawn. In line mode the next
                // segment then starts from the last drawn point.
                if (CascX >= 0 && CascY >= 0)
                {
                    // Point and histogram modes draw a 1 px mark per sample. In line mode, the
                    // first point draws a 1 px stub from just above itself, and each later point
                    // draws a segment from the previous one. Other chart types draw nothing.
                    if (OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Punti || OpzGraf.TipoGrafico == ZALDAVAN.EnumTipoGrafico.Istogramma)
                    {
                        io_Graphics.DrawLine(Penna, CascX, CascY, CascX, CascY + 1);
                    }
                    else if ((short)OpzGraf.TipoGrafico == (short)ZALDAVAN.EnumTipoGrafico.UniLinea)
                    {
                        if (cascy0 == float.MinValue)
                        {
                            cascy0 = CascX;
                            cascy1 = CascY - 1;
                        }
                        io_Graphics.DrawLine(Penna, cascy0, cascy1, CascX, CascY);
                        cascy0 = CascX;
                        cascy1 = CascY;
                    }
                }
            }
            Penna.Dispose();
        }

        private Pen T15A01_RendiPennaColoriCambiati(Pen inp_Penna)
        {
            // Duplicazione tecnica della Penna da restituire
            var RtnPenna = (Pen)inp_Penna.Clone();


            // Patch Gestione colore aggiuntiva per indice forzato
            MOD_T15A01_IndColore = MOD_T15A01_IndColore + 1;
            // The index is advanced before use and wraps at 7, so the cycle runs 1..6, then 0.
            // Index 7 is reached only through the forced number.
            if (MOD_T15A01_IndColore >= 7)
            {
                MOD_T15A01_IndColore = 0;
            }

            // The forced index is stored, so cycling resumes from it. Example: forcing 7 and then
            // resetting to -1 makes the next overlay advance to 8, which wraps to 0.
            if (NumColoreSovrappForzato >= 0)
            {
                MOD_T15A01_IndColore = NumColoreSovrappForzato;
            }

            Color ColoreRosGiaBloGia = RendiColoreDaSovrapporre(MOD_T15A01_IndColore);
            RtnPenna.Color = ColoreRosGiaBloGia;
            return RtnPenna;
        }

        /// <summary>Disegna la scala delle Ascisse
        /// </summary>
        private void T20_DisegnaScalaXAng(ref Graphics io_Graphics)
        {
            var Penna = new Pen(OpzGraf.ColScale);

            int NumSt = 8;

            double MaxModulo = W18_RendiMaxModulo();
            // Eight spokes, 45 degrees apart, run from the outer ring radius to the centre.
            for (int ind = 0; ind < NumSt; ind++)
            {
                {
                    double AngoloCorrente = 2 * Math.PI * ind / NumSt;

                    float CascX = DimGraf.cX + (float)(MaxModulo * Math.Cos(AngoloCorrente));
                    float CascY = DimGraf.cY - (float)(MaxModulo * Math.Sin(AngoloCorrente));

                    if (CascX >= 0 && CascY >= 0)
                    {
                        io_Graphics.DrawLine(Penna, CascX, CascY, DimGraf.cX, DimGraf.cY);
                    }
                }
            }

            Penna.Dispose();
        }

        /// <summary>Disegna la scala delle Ordinate
        /// </summary>
        private void T22_DisegnaScalaYMod(ref Graphics io_Graphics)
        {
            var Penna = new Pen(OpzGraf.ColScale);
            int NumSt = 8;
            double DeltaYGraf = YValMax - YValMin;
            double MaxModulo = W18_RendiMaxModulo();
            // Nine rings with radii 0 to MaxModulo in steps of MaxModulo/8. The first ring has
            // zero size.
            for (int ind = 0, loopTo = NumSt; ind <= loopTo; ind++)
            {
                float RagioDisegno = (float)(MaxModulo * ind / NumSt);
                io_Graphics.DrawEllipse(Penna, DimGraf.cX - RagioDisegno, DimGraf.cY - RagioDisegno, 2 * RagioDisegno, 2 * RagioDisegno);
            }

            Penna.Dispose();
        }

        /// <summary>Rende l'incremento in pixel di grafico per coordinate X
        /// </summary>
        private float W13_RendiIncrementoAsc()
        {
            // Eight pixel intervals across the plot width, matching the 45-degree steps of the
            // horizontal degree labels.
            return (DimGraf.wX / 8.0F);
        }
        private double W18_RendiMaxModulo()
        {
            // Half the plot height minus a 10 px margin. Example: hY=240 gives 110. If hY is below
            // 20, the result is negative.
            return (DimGraf.hY / 2 - 10);
        }

        /// <summary>Aggiornamento Parametri di traccia su OpzioniIniziali.
        /// </summary>
        private void W25_RefreshDaOpzioniIniziali()
        {
            // The working extremes are overwritten from the options, which discards any earlier
            // automatic rounding.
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
        /// Rounded lower and upper bounds, plus the step used to round them.
        /// </summary>
        private struct StructDAP
        {
            public double Da;
            public double A;
            public double Passo;
        }

        /// <summary>
        /// Pixel geometry of one full draw, rebuilt from the surface size on each call to
        /// T01_RendiDimGrafAvvalorate.
        /// </summary>
        private struct GtDimGraf         // GtDimGraf
        {
            public float cX;          // Center X
            public float cY;          // Center Y
            public float hP;          // Height Plottatore [pixel]
            public float hLX;         // Height Legenda Asse X [pixel]
            public float hTN;         // Height Fascia Titoli + Note [pixel]
            public float hY;          // Height Grafico [pixel]
            public float wP;          // Width Plotter 
            public float wLY;         // Width Legenda Yy
            public float wX;          // Width Grafico
            public float xTopX;       // Angolo X del grafico 
            public float yTopX;       // Angolo Y del grafico
        }

        private Double MOD_XValMax;
        private Double MOD_XValMin;
        private Double MOD_YValMax;
        private Double MOD_YValMin;
        /// <summary>
        /// The overlay colour index, kept across calls so each overlay gets the next colour.
        /// </summary>
        private int MOD_T15A01_IndColore;
        private int MOD_NumColoreSovrappForzato = -1;
        private string MOD_StringaFormatX = "";
        private string MOD_StringaFormatY = "";
        private float MOD_WidthLegY = 90.0F;
    }
}
