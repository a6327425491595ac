/*
 * Draws a chart of a sampled Y table onto a GDI+ Graphics surface, with title, notes, axis labels,
 * grid lines and translucent highlight bands. A full draw clears the surface and computes the
 * pixel layout into MOD_DimGraf. It can then round the axis ranges to tidy steps, writes text and
 * grid, and finally plots the data and the bands. An overlaid draw reuses the layout and ranges
 * left by the last full draw and only adds data in a cycling colour plus the bands. X is handled
 * as XValMin/XValMax plus the visible fractions XRelMin/XRelMax, Y directly as YValMin/YValMax,
 * and the W1x helpers convert between values, table indexes and pixels. Tables with too many
 * samples per pixel are reduced bucket by bucket to maxima, minima or means before plotting.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZALDAVAN;
using Microsoft.VisualBasic;

namespace ZALDAVAN
{
    public class GT_GRAF
    {
        // slot di AreeDaEvid usati per le aree da evidenziare
        public enum TIPOREGIONE { _1_EvidVert = 0, _2_EvidOrizz = 1, _3_EvidVert = 2, _5_EvidVert = 4 }

        // **********************************************************
        public void DisegnaGraficoClear( System.Drawing.Graphics io_Graphics )
        {
            // Only paints the background colour; layout, ranges and highlight slots are left as
            // they were.
            T00_PulisciAreaDisegno( io_Graphics );
        }//end: DisegnaGraficoClear()
        // **********************************************************
        public void DisegnaGraficoCompleto( double[] inp_TabY, System.Drawing.Graphics io_Graphics, double[] inp_TabX = null )
        {
            // Needs a Graphics whose VisibleClipBounds gives the drawing size, because the layout
            // is recomputed from it on every full draw.
            T_DisegnaGraficoCompleto( inp_TabY, io_Graphics, inp_TabX ); 
        }//end: DisegnaGraficoCompleto()
        public void DisegnaGraficoSovrapposto( double[] inp_TabY, System.Drawing.Graphics io_Graphics, double[] inp_TabX = null )
        {
            // Relies on MOD_DimGraf, the ranges and the format strings left by a previous
            // DisegnaGraficoCompleto, since nothing here recomputes them; without one, the layout
            // is all zeros. Passing true makes every trace take the next overlay colour.
            T15_DisegnaGraficoSolo( inp_TabY, io_Graphics, inp_TabX, true );
            T24_EvidenziaAree( io_Graphics );
        }//end: DisegnaGraficoSovrapposto()
        // **********************************************************
        public void PreparaAreaDaEvidOrizz( double inp_ValY, double inp_BandaY, int inp_IndArea )
        {
            // An index past the 7 slots is ignored silently; the slot keeps its old contents.
            if ( inp_IndArea >= AreeDaEvid.Length ) { return; }
            // BandaX = 0 is what later marks the slot as a horizontal band in
            // T24A_EvidenziaSingolaArea.
            this.AreeDaEvid[inp_IndArea].BandaX = 0;
            this.AreeDaEvid[inp_IndArea].BandaY = inp_BandaY;
            this.AreeDaEvid[inp_IndArea].Valore = inp_ValY;
        }//end: PreparaAreaDaEvidOrizz()
        public void PreparaAreaDaEvidVert( double inp_ValX, double inp_BandaX, int inp_IndArea )
        {
            if ( inp_IndArea >= AreeDaEvid.Length ) { return; }
            // A non-zero BandaX selects the vertical-band branch when drawing; BandaY is zeroed so
            // the slot holds a single kind of band.
            this.AreeDaEvid[inp_IndArea].BandaX = inp_BandaX;
            this.AreeDaEvid[inp_IndArea].BandaY = 0;
            this.AreeDaEvid[inp_IndArea].Valore = inp_ValX;
        }//end: PreparaAreaDaEvidVert()
        // **********************************************************
        public void RefreshDaOpzioniIniziali()
        {
            // Resets the range and step properties from OpzGraf; call it after changing the
            // options so the next full draw uses them.
            W25_RefreshDaOpzioniIniziali();
        }//end: RefreshDaOpzioniIniziali()
        // **********************************************************
        public Color RendiColoreDaSovrapporre( int inp_ColSovrappForz )
        {
            // Indexes 0 to 6 are reached by the automatic overlay cycle in T15A01; 7 and any other
            // value only through NumColoreSovrappForzato.
            switch ( inp_ColSovrappForz )
            {
                case 0: return Color.Aqua;
                case 1: return Color.Lime;
                case 2: return Color.MediumSpringGreen;
                case 3: return Color.Magenta;
                case 4: return Color.CadetBlue;
                case 5: return Color.Tomato;
                case 6: return Color.Red;
                case 7: return Color.DarkOrange;
                default: return Color.Yellow;
            }//end: switch
            
        }//end: RendiColoreDaSovrapporre()
        // ************************************************************
        public double RendiValXDaXGraf( float inp_XGraf, bool inp_LevaAscLegY = true )
        {
            // The flag true means the pixel includes the left legend width, which is subtracted
            // before mapping; see W15.
            return W15_RendiValXDaXGraf( inp_XGraf, inp_LevaAscLegY );
        }//end: RendiValXDaXGraf
        // ************************************************************
        public double RendiValYDaXCurva( double inp_AscCurva, double[] inp_TabY )
        {
            double valy;
            System.Int32 indx;

            // The X value is clamped to the full XValMin..XValMax range, not the visible window,
            // and mapped proportionally over the whole table. Example: range 0..24000, 1024
            // samples, X 12000 gives index 512.
            valy = inp_AscCurva;

            if ( valy < XValMin ) { valy = XValMin; }
            if ( valy > XValMax ) { valy = XValMax; }
            indx = (System.Int32)( (double)(inp_TabY.Length) * (valy - XValMin) / (XValMax - XValMin) );
            if ( indx < 0 ) { indx = 0; }
            // At exactly XValMax the index equals the table length, so it is pulled back to the
            // last element.
            if ( indx >= inp_TabY.Length ) { indx = inp_TabY.Length - 1; }
            return inp_TabY[indx];
        }//end; RendiValYDaXCurva()
        // ************************************************************
        public double RendiValYDaYGraf( float inp_YGraf, bool inp_LevaOrdTit = true )
        {
            return W17_RendiValYDaYGraf( inp_YGraf, inp_LevaOrdTit );
        }//end: RendiValYDaYGraf()
        // **********************************************************
        public float RendiXGrafDaValX( double inp_ValX, bool inp_LevaAscLegY = true )
        {
            float wx1, wx2;
            // a. iniziali

            wx1 = W14_RendiXGrafDaValX( 0, inp_LevaAscLegY );
            // Result is the pixel distance from the position of X value 0 to the position of
            // inp_ValX. With the visible window 0..24000, wX 620 and wLY 90, value 6000 gives 155
            // with the flag true. With the flag false W14 already includes wLY, wx2 becomes
            // 90+155+90 and the result is 245.
            wx2 = W14_RendiXGrafDaValX( inp_ValX, inp_LevaAscLegY );
            if ( !inp_LevaAscLegY ) { wx2 = wx2 + DimGraf.wLY; }

            return wx2 - wx1;
        }//end: RendiXGrafDaValX()
        public float RendiYGrafDaValY( double inp_ValY )
        {
            // Pixel row measured from the top of the surface, including the title band; see W16
            // for clamping.
            return W16_RendiYGrafDaValY( inp_ValY );
        }//end: RendiYGrafDaValY()
        // **********************************************************
        // a. parti principali
        private void T_DisegnaGraficoCompleto( double[] inp_TabY, Graphics io_Graphics, double[] inp_TabX)
        {
            // The order matters: the layout must be set before any text or grid is placed. The
            // ranges must be final before the format strings and scales are derived from them.
            T00_PulisciAreaDisegno( io_Graphics );                  // pulisce l' area 
            DimGraf = T01_RendiDimGrafAvvalorato( io_Graphics );    // definisce le misure globali del grafico 
            // The second call starts from the values the first one stored (Y ranges and the X
            // fractions), so a step chosen on the rounded range can round the ends again.
            T02_EstremiAutomatici();                                // se c'è l'autoset, avvalora la prima volta XRelMin- XRelMax- XStep- YValMin- YValMax- YStep
            T02_EstremiAutomatici();                                // se c'è l'autoset, li avvalora la seconda volta
                                                                    //   la doppia esecuzione aiuta a raffinare meglio il risultato

            T04_ScriviTitolo( io_Graphics );                        // disegna il titolo
            T06_ScriviNote( io_Graphics );                          // disegna le note
            // The format string is built only while empty, so after the first draw it stays fixed
            // even if the X range changes later; reset it to "" to rebuild it.
            if ( this.StringaFormatX == "" ) { this.StringaFormatX = T07_RendiStringaFormatoAscisse( XValMin, XValMax, this.LegXIsLog ); }
            T08_ScriviLegendaX( io_Graphics );                      // disegna la legenda dell' asse x (orizzontale => tempo)
            if ( this.StringaFormatY == "" ) { this.StringaFormatY = T09_RendiStringaFormatoOrdinate( YValMin, YValMax, this.LegYIsLog ); }
            T10_ScriviLegendaY( io_Graphics );                      // disegna, in verticale, la legenda dell' asse y (ampiezza)
                                                                    
            T20_DisegnaScalaX( io_Graphics );
            T22_DisegnaScalaY( io_Graphics );

            // The data is plotted after the grid so the trace is drawn over the lines, and the
            // bands come last as translucent overlays.
            T15_DisegnaGraficoSolo( inp_TabY, io_Graphics, inp_TabX );    // disegna il primo grafico
            T24_EvidenziaAree( io_Graphics );

        }//end: T_DisegnaGraficoCompleto()
        // ************************************************************
        private void T00_PulisciAreaDisegno( Graphics io_Graphics )
        {
            io_Graphics.Clear( OpzGraf.ColSfondo );
        }//end: T00_PulisciAreaDisegno()
        /// <summary>
        /// Example for a 800×400 surface with WidthLegY 90: hY = 400 − 20 − 40 = 340 pixels of plot
        /// height, wX = 800 − 180 = 620 pixels of plot width starting at x = 90, y = 20.
        /// </summary>
        private GtDimGraf T01_RendiDimGrafAvvalorato( Graphics io_Graphics )
        {

            GtDimGraf t;

            // a. base
            t.hP  = (System.Int32) io_Graphics.VisibleClipBounds.Height;
            t.hLX = 20f;
            t.hTN = 20f;
            // One hTN band is kept above for the title and one below for the notes, plus hLX for
            // the X legend between the plot and the notes.
            t.hY = t.hP - t.hLX - 2.0f * t.hTN;
            t.wP = (System.Int32) io_Graphics.VisibleClipBounds.Width;
            t.wLY = this.WidthLegY;
            // The legend width is reserved on both sides, leaving the plot centred horizontally.
            t.wX = t.wP - 2.0f * t.wLY;
            t.xTopX = t.wLY;
            t.yTopX = t.hTN;

            return t;

        }//end: T01_RendiDimGrafAvvalorato()
        private void T02_EstremiAutomatici()
        {
            GT_GRAF.StructIniFin x;
            GT_GRAF.StructDAP xDAP;
            GT_GRAF.StructDAP yDAP;

            // a. input
            if ( OpzGraf.XEstremiAuto )
            {
                // X rounding works on the currently visible window, then stores the rounded ends
                // back as fractions of XValMin..XValMax. XValMin and XValMax themselves never
                // change here. Example: full 0..24000, visible 0..23000, step 5000 gives Da 0, A
                // 25000, XRelMax ≈ 1.04; the XRelMax setter rejects values above 1, so the old
                // fraction stays.
                x = T02A_RendiXEstremiAscisseDIPartenza();
                xDAP = T02C_RendiEstremiAutomatici( x.Ini, x.Fin );
                XRelMin = ( xDAP.Da - XValMin ) / ( XValMax - XValMin );
                XRelMax = ( xDAP.A - XValMin ) / ( XValMax - XValMin );
                XStep = xDAP.Passo;
            }//end: if
            if ( OpzGraf.YEstremiAuto )
            {
                // Y rounding overwrites the Y range itself, widening it outward to whole multiples
                // of the step.
                yDAP = T02C_RendiEstremiAutomatici( this.YValMin, this.YValMax );
                YValMin = yDAP.Da;
                YValMax = yDAP.A;
                YStep = yDAP.Passo;
            }//end: if

        }//end: T02_EstremiAutomatici()
        private GT_GRAF.StructIniFin T02A_RendiXEstremiAscisseDIPartenza()
        {
            GT_GRAF.StructIniFin t;
            t.Ini = W30_RendiMinValXVisibile();
            t.Fin = W31_RendiMaxValXVisibile();

            return t;

        }//end: T02A_RendiXEstremiAscisseDIPartenza()
        private GT_GRAF.StructDAP T02C_RendiEstremiAutomatici( double inp_valOrigDa, double inp_valOrigA )
        {
            GT_GRAF.StructDAP t;
            double passo;

            // a. input

            passo = T02C01_RendiValPassoDaDelta( inp_valOrigA - inp_valOrigDa );
            // Floor and Ceiling round the ends outward, so the data range is always inside the
            // result. Example: −117..−3 has delta 114, step 10, giving −120..0.
            t.Da = Math.Floor( inp_valOrigDa / passo ) * passo;
            t.A = Math.Ceiling( inp_valOrigA / passo ) * passo;
            t.Passo = passo;

            return t;

        }//end: T02C_RendiEstremiAutomatici()
        private double T02C01_RendiValPassoDaDelta( double inp_delta )
        {
            double exp, lmant;

            // a. input
            exp = Math.Floor( Math.Log10( inp_delta ) );
            lmant = inp_delta / Math.Pow( 10.0d, exp );
            if ( lmant < 1.5d ) { lmant = 0.1d; } else if ( lmant < 3d ) { lmant = 0.2d; } else if ( lmant < 8d ) { lmant = 0.5d; } else { lmant = 1.0d; }
            return lmant * Math.Pow( 10.0d, exp );
        }//end: T02C01_RendiValPassoDaDelta
        private void T04_ScriviTitolo( Graphics io_Graphics )
        {

            System.Drawing.SolidBrush scrittTit = new System.Drawing.SolidBrush( this.OpzGraf.ColLegNoteTit );
            // The font size is used as an estimated character width, so centring and right
            // alignment are approximate and depend on string length.
            System.Single lfont = this.MOD_Fnt.Size;
            System.Single x;

            // a. a sinistra
            io_Graphics.DrawString( this.OpzGraf.TitleLeft, this.MOD_Fnt, scrittTit, (System.Single)(0), (System.Single)(0));
            // b. al centro
            x = this.MOD_DimGraf.wP / 2 - ( lfont * this.OpzGraf.TitleCenter.Length / 2 );
            io_Graphics.DrawString( this.OpzGraf.TitleCenter, this.MOD_Fnt, scrittTit, x, (System.Single)(0));
            // c. a destra
            x = this.MOD_DimGraf.wP - ( lfont * this.OpzGraf.TitleRight.Length );
            io_Graphics.DrawString( this.OpzGraf.TitleRight, this.MOD_Fnt, scrittTit, x, (System.Single)(0));

            scrittTit.Dispose();

        }//end: T04_ScriviTitolo()
        private void T06_ScriviNote( Graphics io_Graphics )
        {

            System.Drawing.SolidBrush scrittTit = new System.Drawing.SolidBrush( this.OpzGraf.ColLegNoteTit );
            System.Single lfont = this.MOD_Fnt.Size;
            System.Single xLeft, yTop, xYCenter; // risp. x sinistra, y superiore, x centro

            // a. 
            yTop = this.MOD_DimGraf.hTN + this.MOD_DimGraf.hY + this.MOD_DimGraf.hLX;
            xLeft = 0;
            io_Graphics.DrawString( this.OpzGraf.NoteLeft, this.MOD_Fnt, scrittTit, xLeft, yTop );
            // b.
            xYCenter = this.MOD_DimGraf.wP / 2 - ( (lfont * this.OpzGraf.NoteCenter.Length) / 2 );
            io_Graphics.DrawString( this.OpzGraf.NoteCenter, this.MOD_Fnt, scrittTit, xYCenter, yTop );
            // c. 
            xLeft = this.MOD_DimGraf.wP - (( lfont * this.OpzGraf.NoteRight.Length));
            io_Graphics.DrawString( this.OpzGraf.NoteRight, this.MOD_Fnt, scrittTit, xLeft, yTop );

            scrittTit.Dispose();

        }//end: T06_ScriviNote()
        private string T07_RendiStringaFormatoAscisse( double inp_XValMin, double inp_XValMax, bool inp_LegXIsLog )
        {

            string valformat;
            double xdelta;
            System.Int32 lenScritta;

            // a. iniziali
            xdelta = inp_XValMax - inp_XValMin;
            lenScritta = 12;
            // This default keeps a left-aligned width of 8 and no decimals when the span reaches
            // 1000, because it contains no placeholder to replace.
            valformat = "{0,-8:####,###,##0}";
            if ( inp_LegXIsLog ) { xdelta = Math.Pow( 10, inp_XValMax ) - Math.Pow( 10, inp_XValMin ); }


            // b. 
            if ( xdelta < 0.00001d ) { valformat = "{0,lenScritta:####,###,##0.000 000 000}"; } else
            if ( xdelta < 0.01d ) { valformat = "{0,lenScritta:####,###,##0.000 000}"; } else
            if ( xdelta < 10d ) { valformat = "{0,lenScritta:####,###,##0.000}"; } else
            if ( xdelta < 100d ) { valformat = "{0,lenScritta:###,##0.00}"; } else
            if ( xdelta < 1000d ) { valformat = "{0,lenScritta:###,##0.0}"; }

            // c. regolazioni
            valformat = valformat.Replace( "lenScritta", ( 0 - lenScritta).ToString());

            return valformat;
        }//end: T07_RendiStringaFormatoAscisse()
        private void T08_ScriviLegendaX( Graphics io_Graphics )
        {

            System.Drawing.SolidBrush scrittLeg = new System.Drawing.SolidBrush( this.OpzGraf.ColLegNoteTit );
            System.Single xStep, xDa, xA, yFont;
            double xVal, xValoreStep;
            Point pUT = new Point( 0, 0);
            string valore;

            // a. estremi
            xDa = this.MOD_DimGraf.wLY;
            xA = xDa + this.MOD_DimGraf.wX;
            yFont = this.MOD_DimGraf.hTN + this.MOD_DimGraf.hY + 3;
            pUT.Y = (System.Int32)(yFont);
            
            xStep = W13_RendiIncrementoAscDaXStep();

            xVal = this.XValMin + ( this.XValMax - this.XValMin ) * this.XRelMin;
            xValoreStep = this.XStep;

            while ( (System.Single)xDa <= (System.Single)xA)
            {
                // Shifted 4 pixels left so the text starts slightly before its grid line.
                pUT.X = (System.Int32)(xDa - 4);
                
                valore = String.Format( StringaFormatX, xVal);
                // On a log axis the label shows 10 raised to the stored value.
                if (this.LegXIsLog ) { valore = String.Format(StringaFormatX, Math.Pow( 10, xVal)); }

                io_Graphics.DrawString( valore, this.MOD_Fnt, scrittLeg, pUT);  // DRAW

                xVal = xVal + xValoreStep;
                xDa = xDa + xStep;
            }//end: while

            scrittLeg.Dispose();

        }//end: T08_ScriviLegendaX()
        private string T09_RendiStringaFormatoOrdinate( double inp_YValMin, double inp_YValMax, bool inp_LegYIsLog = false )
        {

            string valformat;
            double ydelta;
            System.Int32 lenScritta;

            // a. iniziali
            lenScritta = 12;
            // Unlike the X version, every Y pattern has a positive width of 12, which right-aligns
            // the numbers in the left legend column.
            valformat = "{0,lenScritta:####,###,##0}";
            ydelta = inp_YValMax - inp_YValMin;
            if ( inp_LegYIsLog ) { ydelta = Math.Pow( 10, inp_YValMax ) - Math.Pow( 10, inp_YValMin ); }

            // b. qui pubblica la forma mask del double, secondo l'estensione della y
            if ( ydelta < 0.00001d ) { valformat = "{0,lenScritta:####,###,##0.000 000 000}"; } else
            if ( ydelta < 0.01d ) { valformat = "{0,lenScritta:####,###,##0.000 000}"; } else
            if ( ydelta < 10 ) { valformat = "{0,lenScritta:####,###,##0.000}"; } else
            if ( ydelta < 100 ) { valformat = "{0,lenScritta:####,###,##0.00}"; }
            

            // c. a. regolazioni
            valformat = valformat.Replace( "lenScritta", lenScritta.ToString());

            return valformat;

        }//end: T09_RendiStringaFormatoOrdinate()
        private void T10_ScriviLegendaY( Graphics io_Graphics )
        {

            System.Drawing.SolidBrush scrittLeg = new System.Drawing.SolidBrush( this.OpzGraf.ColLegNoteTit );
            System.Single yStep, yDa, yA;
            double yVal;
            Point pLF = new Point( 0, 0 );
            string valore;

            // a. preimpostazioni
            yDa = this.MOD_DimGraf.hTN;
            yA = yDa + this.MOD_DimGraf.hY;
            // Pixels per YStep: plot height times the share of the Y span one step covers.
            // Example: hY 340, step 10 over −120..0 gives 28.33 pixels.
            yStep = (yA - yDa) * (System.Single)(this.YStep / ( this.YValMax - this.YValMin ));
            // Labels run from the top at YValMax downward, one step at a time.
            yVal = this.YValMax;
            
            while ( (System.Single)yDa <= (System.Single)yA)
            {
                pLF.Y = (System.Int32)(yDa- 4);

                valore = String.Format( StringaFormatY, yVal );
                if (this.LegYIsLog ) { valore = String.Format( StringaFormatY, Math.Pow( 10, yVal )); }

                io_Graphics.DrawString( valore, this.MOD_Fnt, scrittLeg, pLF );

                // The row whose value is within half a step of zero is written again in
                // LightSeaGreen, marking the zero line.
                if ( Math.Abs( yVal ) < this.YStep / 2) 
                { 
                    io_Graphics.DrawString( valore, this.MOD_Fnt, new System.Drawing.SolidBrush( Color.LightSeaGreen ), pLF );
                }

                yVal = yVal - YStep;
                yDa = yDa + yStep;
            }

            scrittLeg.Dispose();

        }//end: T10_ScriviLegendaY()
        private void T15_DisegnaGraficoSolo( double[] inp_TabY, Graphics io_Graphics, double[] inp_TabX, bool inp_Sovrapp = false )
        {
            double[] tabY;
            System.Int32 lenyvisibile;
            
            // se in precedenza era stato tolto il "mostra tutti", verifica se ora lo si può ripristinare
            if ( this.MOD_T15_ToltoMostraTutti && ( inp_TabY.Length / this.MOD_DimGraf.wX < this.MaxNumPixelPerX ) )
            {
                this.OpzGraf.MostraTutti = true;
                this.MOD_T15_ToltoMostraTutti = false;
            }

            if ( OpzGraf.MostraTutti)
            {
                // Example: wX 620 and MaxNumPixelPerX 250 allow up to about 155000 samples to be
                // drawn one by one.
                if ( ( inp_TabY.Length / this.MOD_DimGraf.wX ) < this.MaxNumPixelPerX)
                {
                    T15A_DisegnaGraficoTuttiPunti( inp_TabY, OpzGraf.ColMax, io_Graphics, inp_Sovrapp );
                }
                else
                {
                    // Too dense: full detail is turned off, and if no reduced trace is enabled,
                    // max and min are enabled so something is still drawn. The flag remembers that
                    // the switch was automatic, so it can be undone.
                    this.OpzGraf.MostraTutti = false;
                    if ( !this.OpzGraf.MostraMax && !this.OpzGraf.MostraMed && !this.OpzGraf.MostraMin)
                    {
                        this.OpzGraf.MostraMax = true;
                        this.OpzGraf.MostraMed = false;
                        this.OpzGraf.MostraMin = true;
                    } //end: if
                    this.MOD_T15_ToltoMostraTutti = true;
                }//end: if
            }//end: if

            if ( !OpzGraf.MostraTutti )
            {
                // Reduced length chosen so the visible fraction holds about wX samples. Example:
                // wX 620 with 0.25..0.75 visible gives 1240, capped at the table length.
                lenyvisibile = (System.Int32)(DimGraf.wX/ (XRelMax - XRelMin));
                if ( lenyvisibile > inp_TabY.Length ) { lenyvisibile = inp_TabY.Length; }
                
                // b. preparo le tabelle di visualizzazione
                if ( OpzGraf.MostraMax)
                {
                    // The reduced tables still span the whole X range, so W10/W11 pick the visible
                    // part from them the same way as from the raw table.
                    tabY = W20_RendiTabMaxY( inp_TabY, lenyvisibile );
                    T15A_DisegnaGraficoTuttiPunti( tabY, OpzGraf.ColMax, io_Graphics, inp_Sovrapp );
                        
                }//end: if
                if ( OpzGraf.MostraMin ) 
                {
                    tabY = W22_RendiTabMinY( inp_TabY, lenyvisibile );
                    T15A_DisegnaGraficoTuttiPunti( tabY, OpzGraf.ColMin, io_Graphics, inp_Sovrapp );    
                }//end: if
                if ( OpzGraf.MostraMed ) 
                {
                    tabY = W21_RendiTabMedY( inp_TabY, lenyvisibile );
                    T15A_DisegnaGraficoTuttiPunti( tabY, OpzGraf.ColMed, io_Graphics, inp_Sovrapp );
                }//end: if
            }//end: if
            
        }//end: T15_DisegnaGraficoSolo()
        private void T15A_DisegnaGraficoTuttiPunti( double[] inp_TabY, Color inp_color, Graphics io_Graphics, bool inp_Sovrapp = false )
        {

            System.Single ydPrec;
            System.Single yd;
            System.Single x;
            System.Single y;
            System.Int32 xx;
            System.Int32 ultimoindiceTabYcalcolato;
            
            // Single.MinValue acts as a marker for "no previous point yet" for the Curva style;
            // ydPrec holds the previous x pixel and yd the previous y pixel.
            ydPrec = Single.MinValue;

            System.Drawing.Pen pen = new System.Drawing.Pen( inp_color );
            // The clone replaces the local pen, and only that clone is disposed at the end.
            if ( inp_Sovrapp ) { pen = T15A01_RendiPennaColoriCambiati( pen ); }
            pen.Width= (System.Single)(OpzGraf.SpessoreTracce);

            yd = 0f;

            // Only indexes inside the visible fraction are walked, from the first to the last
            // visible one inclusive.
            xx = W10_RendiIndiceDaXRelMin( inp_TabY );
            ultimoindiceTabYcalcolato = W11_RendiIndiceADaXRelMax( inp_TabY );
            
            // Bottom of the plot area, used as the base of each histogram bar.
            var dephist = DimGraf.hTN + DimGraf.hY;
            for ( ; xx <= ultimoindiceTabYcalcolato; xx = xx + 1)
            {
                x = W12_RendiXGrafDaIndTabY( inp_TabY.Length, xx);
                y = W16_RendiYGrafDaValY(inp_TabY[xx]);
                // W12 returns −1 for indexes outside the visible window, which skips them; W16
                // clamps values past the Y range to just outside the plot edges instead of
                // skipping them.
                if (x >= 0 && y >= 0)
                {
                   
                    switch (OpzGraf.TipoGrafico)
                    {
                        case EnumTipoGrafico.Punti:
                            // A point is drawn as a 1-pixel-long vertical segment.
                            io_Graphics.DrawLine(pen, x, y, x, y + 1);
                            break;
                        case EnumTipoGrafico.Istogramma:
                            io_Graphics.DrawLine(pen, x, dephist, x, y);
                            break;
                        case EnumTipoGrafico.Curva:
                            if (ydPrec == Single.MinValue )
                            {
                                // The first curve point is joined to a pixel just above itself so
                                // it shows as a dot. Each later point is joined to the previous
                                // one.
                                ydPrec = x;
                                yd = y-1;
                            }   
                            io_Graphics.DrawLine(pen, ydPrec, yd, x, y);
                            ydPrec = x;
                            yd = y;

                            break;
                        default:
                            break;
                    }// end : switch
                }//end: if

            } //end: for

            pen.Dispose();

        }//end: T15A_DisegnaGraficoTuttiPunti()
        private System.Drawing.Pen T15A01_RendiPennaColoriCambiati( System.Drawing.Pen inp_Penna)
        {

            System.Drawing.Pen t;

            // a. 
            t = (System.Drawing.Pen)inp_Penna.Clone();

            // b. altro
            this.MOD_T15A01_IndColore = this.MOD_T15A01_IndColore + 1;
            if (this.MOD_T15A01_IndColore >= 7) { this.MOD_T15A01_IndColore = 0; }
            // A forced colour from 0 upward replaces the cycled index. The forced value is stored
            // in the index too, so the cycle continues from there when the forcing is removed.
            if (this.NumColoreSovrappForzato >= 0) { this.MOD_T15A01_IndColore = this.NumColoreSovrappForzato; }
            Color tt = this.RendiColoreDaSovrapporre(this.MOD_T15A01_IndColore);
            t.Color = tt;

            return t;

        }//end: T15A01_RendiPennaColoriCambiati()
        private void T20_DisegnaScalaX( Graphics io_Graphics )
        {

            System.Single xStep, xInizio, xx, fine, yy, yy1;
            System.Drawing.Pen penna = (System.Drawing.Pen)(new System.Drawing.Pen( OpzGraf.ColScale));
            
            xInizio = (System.Single)(this.MOD_DimGraf.wLY);
            fine = xInizio + MOD_DimGraf.wX;
            
            yy = (System.Single)(MOD_DimGraf.hTN);
            yy1 = yy + MOD_DimGraf.hY;

            // Shrinking the step by 0.02% keeps float rounding from pushing the last line just
            // past the right edge, so the final grid line is still drawn.
            xStep = 0.9998f * W13_RendiIncrementoAscDaXStep();

            while ( (System.Single)xInizio <= (System.Single)fine)
            {
                io_Graphics.DrawLine(penna, xInizio, yy, xInizio, yy1);
                xInizio = xInizio + xStep;
            }//end: while

            penna.Dispose();
            
        }//end: T20_DisegnaScalaX()
        private void T22_DisegnaScalaY( Graphics io_Graphics )
        {

            System.Single yStep, xInizio, xFine, yy, yFine;
            System.Drawing.Pen penna = (System.Drawing.Pen)(new System.Drawing.Pen( OpzGraf.ColScale));

            xInizio = (System.Single)(MOD_DimGraf.wLY);
            xFine = xInizio + MOD_DimGraf.wX;
            yy = (System.Single)(MOD_DimGraf.hTN);
            yFine = yy + MOD_DimGraf.hY;

            var yValor = this.YValMax;
            // Same pixels-per-step calculation as the Y legend, shrunk slightly for the same
            // end-of-loop reason as the X scale.
            yStep = 0.9998f *  (yFine- yy) * (System.Single)(this.YStep / ( this.YValMax - this.YValMin ));      // non mettere decimal o simil
            while ( (System.Single)yy <= (System.Single)yFine)
            {
                io_Graphics.DrawLine(penna, xInizio, yy, xFine, yy);

                // The grid row at or near value zero is drawn over again in LightSeaGreen,
                // matching the green zero label.
                if ( Math.Abs(yValor) < this.YStep / 2.0) 
                { 
                    io_Graphics.DrawLine( new System.Drawing.Pen( Color.LightSeaGreen ), xInizio, yy, xFine, yy );
                }

                yValor -= this.YStep;
                yy = yy + yStep;
            }//end: while

            penna.Dispose();
            
        }//end: DisegnaScalaY()
        // **********************************************************
        // 24. altre varie
        private void T24_EvidenziaAree( System.Drawing.Graphics io_Graphics )
        {

            for ( System.Int32 i = 0; i < AreeDaEvid.Length; i++)
            {
                // Every slot is drawn, including unused ones; an all-zero slot produces a
                // zero-size rectangle and is skipped inside.
                T24A_EvidenziaSingolaArea( this.AreeDaEvid[i], OpzGraf.ColAreaEvid[i], io_Graphics );
            }

        }//end: T24_EvidenziaAree()
        private void T24A_EvidenziaSingolaArea( GT_GRAF.StructAreaDaEvid inp_AreaEvid, System.Drawing.Color inp_colore, System.Drawing.Graphics io_Graphics )
        {

            System.Drawing.RectangleF resizeRect;
            System.Drawing.SolidBrush fillbrush;

            resizeRect = default( System.Drawing.RectangleF );
            // BandaX = 0 selects a horizontal band across the full plot width, centred on Valore
            // in Y; otherwise a full-height vertical band centred on Valore in X.
            if ( inp_AreaEvid.BandaX == 0)
            {
                resizeRect.X = this.DimGraf.wLY;
                resizeRect.Y = W16_RendiYGrafDaValY( inp_AreaEvid.Valore );
                // Band height in pixels is its share of the Y span. Example: BandaY 5 over a span
                // of 120 with hY 340 gives about 14 pixels.
                resizeRect.Height  = this.DimGraf.hY * (float)(inp_AreaEvid.BandaY/( this.YValMax - this.YValMin));
                // Bands thinner than 2 pixels are widened to 2 so they stay visible. This is
                // skipped when Valore is 0, which keeps empty slots at zero size.
                if (resizeRect.Height < 2 && inp_AreaEvid.Valore != 0 ) { resizeRect.Height = 2; }
                resizeRect.Y = resizeRect.Y - (resizeRect.Height / 2);
                resizeRect.Width = this.DimGraf.wX;
            }
            else
            {
                // Uses the pixel position that includes the left legend offset, so the band lines
                // up with the plotted data.
                resizeRect.X = W14_RendiXGrafDaValX( inp_AreaEvid.Valore, false );
                resizeRect.Y = this.DimGraf.hTN;
                resizeRect.Height =  this.DimGraf.hY;
                // Width is the band as a fraction of the visible X span.
                resizeRect.Width = this.DimGraf.wX * (float)(inp_AreaEvid.BandaX / (W31_RendiMaxValXVisibile() - W30_RendiMinValXVisibile()));
                if (resizeRect.Width < 2 && inp_AreaEvid.Valore != 0) { resizeRect.Width = 2; }
                resizeRect.X = resizeRect.X - (resizeRect.Width / 2);
            }//end: if

            // Nothing is drawn for a band of zero size, such as an empty slot.
            if ( resizeRect.Width == 0 || resizeRect.Height == 0 ) { return; }

            fillbrush = new System.Drawing.SolidBrush( inp_colore ) ;
            // Alpha 64 of 255 makes the band translucent, so the trace and grid show through.
            fillbrush.Color = Color.FromArgb( 64, inp_colore.R, inp_colore.G, inp_colore.B );
            io_Graphics.FillRectangle( (System.Drawing.Brush)fillbrush, resizeRect );
            fillbrush.Dispose();
        }//end: T24A_EvidenziaSingolaArea()
        // **********************************************************
        // 1. Calcoli
        private System.Int32 W10_RendiIndiceDaXRelMin( double[] inp_TabY)
        {
            // Example: 1000 samples and XRelMin 0.25 give first index (999 × 0.25) truncated =
            // 249.
            return (System.Int32)( ( (double)(inp_TabY.Length) - 1 ) * this.XRelMin );
        }//end: W10_RendiIndiceDaXRelMin()
        private System.Int32 W11_RendiIndiceADaXRelMax( double[] inp_TabY )
        {
            // Same rule for the last visible index: XRelMax 0.75 on 1000 samples gives 749. T15A
            // walks up to and including it.
            return (System.Int32)((inp_TabY.Length - 1) * this.XRelMax);
        }//end: W10_RendiIndiceADaXRelMax()
        private System.Int32 W12_RendiXGrafDaIndTabY( System.Int32 inp_TabYLen, double inp_IndX )
        {

            double xIndTabYMin, xIndTabYMax;
            double xDimTab;

            xDimTab = inp_TabYLen;
            xIndTabYMin = (xDimTab - 1) * this.XRelMin;
            xIndTabYMax = (xDimTab - 1) * this.XRelMax;
            // Indexes outside the visible range return −1, which callers treat as "do not draw".
            if (inp_IndX<xIndTabYMin || inp_IndX>xIndTabYMax) { return -1; }

            // Linear map of the visible index range onto wLY..wLY+wX. Example: index 499 in
            // 249..749 lands at the middle, 90 + 310 = 400.
            return (System.Int32)( this.MOD_DimGraf.wX * (inp_IndX - xIndTabYMin) / (xIndTabYMax - xIndTabYMin) + this.MOD_DimGraf.wLY );

        }//end: W12_RendiXGrafDaIndTabY()
        private System.Single W13_RendiIncrementoAscDaXStep()
        {

            System.Single xDife, xDifeRis, xInizio;
            double xValDife;

            xInizio = (System.Single)(this.MOD_DimGraf.wLY);
            xValDife = this.W31_RendiMaxValXVisibile() - this.W30_RendiMinValXVisibile();
            xDife = xInizio;
            // The two wLY terms cancel, so this is simply the plot width wX.
            xDifeRis = (System.Single)this.MOD_DimGraf.wLY + (System.Single)this.MOD_DimGraf.wX - xDife;
            // Pixels per XStep over the visible span. Example: wX 620, step 2000, span 24000 gives
            // about 51.7 pixels.
            return (System.Single)( xDifeRis * (float)(this.XStep / xValDife ) );

        }//end: W13_RendiIncrementoAscDaXStep()
        private System.Single W14_RendiXGrafDaValX( double inp_ValX, bool inp_LevaAscLegY = false )
        {

            System.Single xa, xx;
            double val, xValDife;

            // inizio
            val = W30_RendiMinValXVisibile();
            xValDife = W31_RendiMaxValXVisibile() - val;
            xa = MOD_DimGraf.wLY;
            xx = xa + MOD_DimGraf.wX;
            
            // Flag true gives a position relative to the plot's left edge; false includes the
            // legend width. The default here is false, the opposite of the public wrapper.
            if (inp_LevaAscLegY) { xa = 0; xx = MOD_DimGraf.wX; }
            // The visible minimum maps to xa and the visible maximum to xx; values outside the
            // window give positions outside the plot.
            return  xa + (xx - xa) * (float)((inp_ValX - val) / xValDife);

        } // end: W14_RendiXGrafDaValX
        private double W15_RendiValXDaXGraf( float inp_XGraf, bool inp_LevaAscLegY = true )
        {

            System.Single xa, xx;
            double val, xValDife;

            // inizio
            val = W30_RendiMinValXVisibile();
            xValDife = W31_RendiMaxValXVisibile() - val;

            xa = (MOD_DimGraf.wLY);
            xx = xa + MOD_DimGraf.wX;

            // With the flag true this is the inverse of W14 with the flag false: subtract the
            // legend width, then scale back to X units. Example: 245 with wLY 90 and wX 620 on
            // 0..24000 gives 6000.
            return val + xValDife * (inp_XGraf - (inp_LevaAscLegY ? MOD_DimGraf.wLY : 0)) / (xx - xa);

        }//end: W15_RendiValXDaXGraf()

        private System.Single W16_RendiYGrafDaValY( double inp_ValY )
        {
            double yValDife, yyGraf;

            yValDife = this.YValMax - this.YValMin;
            // Y grows downward, so YValMax maps to the top of the plot and YValMin to its bottom.
            yyGraf = this.MOD_DimGraf.hY * (this.YValMax - inp_ValY) / yValDife;
            // Values outside the Y range are pinned 2 pixels below the bottom or 1 pixel above the
            // top. With hTN 20 the high clamp gives 19, which still passes the y >= 0 check in
            // T15A.
            if (yyGraf > MOD_DimGraf.hY) { yyGraf = MOD_DimGraf.hY + 2; }
            if (yyGraf < 0) { yyGraf = -1; }
            yyGraf = yyGraf + this.MOD_DimGraf.hTN;
            return (System.Single)yyGraf;
        }//end: W16_RendiYGrafDaValY
        private double W17_RendiValYDaYGraf( System.Single inp_YGraf, bool inp_LevaOrdTit = true )
        {

            System.Single ya, yy;
            double yval;

            yval = (this.YValMax - this.YValMin);
            ya = (System.Single)(this.MOD_DimGraf.hTN);
            yy = (System.Single)(ya + this.MOD_DimGraf.hY);
            
            // Inverse of W16 inside the plot: with the flag true the title band is removed first.
            // Example: pixel 190 with hTN 20 and hY 340 on −120..0 gives −60.
            return (double)(this.YValMax - (yval) * (inp_YGraf - (inp_LevaOrdTit ? this.MOD_DimGraf.hTN : 0)) / (yy - ya));
        }//end: RendiValYDaYGraf
        private double[] W20_RendiTabMaxY( double[] inp_TabY, System.Int32 inp_LenNewTab)
        {

            double xxMassimo;
            double[] lnewTab;
            System.Int32 np;
            System.Int32 ini, fin;
            double step;
            
            lnewTab = new double[inp_LenNewTab];
            // When no reduction is needed, the input array itself is returned, so the caller gets
            // the same array rather than a copy.
            if ( inp_LenNewTab == inp_TabY.Length ) { lnewTab = inp_TabY; return lnewTab; }
            // b. riduzione della tabella
            step = (double)(inp_TabY.Length) / (double)(inp_LenNewTab);
            
            for (System.Int32 pp = 0; pp < inp_LenNewTab; pp++)
            {
                ini = (System.Int32)(pp * step);
                // The end index is inclusive, so neighbouring buckets can share a sample; the last
                // one is clamped to the table end.
                fin = ini + (System.Int32)(step);
                if ( fin >= inp_TabY.Length ) { fin = inp_TabY.Length - 1; }

                // Starting at Double.MinValue ensures any sample replaces it, keeping the true
                // maximum of each bucket.
                xxMassimo = Double.MinValue;
                for (np = ini; np <= fin; np++)
                {
                    if (inp_TabY[np] > xxMassimo) { xxMassimo = inp_TabY[np]; }
                }//end: for
                lnewTab[pp] = xxMassimo;
            }//end: for

            return lnewTab;

        }//end: W20_RendiTabMaxY()
        private double[] W21_RendiTabMedY( double[] inp_TabY, System.Int32 inp_LenNewTab )
        {

            double xxMassimo;
            System.Int32 nn, pp;
            double[] lnewTab;
            double step;
            System.Int32 ini, fin;

            lnewTab = new double[inp_LenNewTab];
            // Same bucketing as the maximum version, but each output point is the arithmetic mean
            // of its bucket.
            if ( inp_LenNewTab == inp_TabY.Length ) { lnewTab = inp_TabY; return lnewTab; }

            step = (double)(inp_TabY.Length) / (double)(inp_LenNewTab);

            for ( pp = 0; pp < inp_LenNewTab; pp++)
            {
                ini = (System.Int32)(pp * step);
                fin = ini + (System.Int32)(step);
                if ( fin >= inp_TabY.Length ) { fin = inp_TabY.Length - 1; }

                xxMassimo = 0;
                nn = 0;
                for (System.Int32 n2 = ini; n2 <= fin; n2++)
                {
                    // nn counts the samples actually summed, which varies with the clamped end of
                    // the last bucket.
                    nn++;
                    xxMassimo = xxMassimo + inp_TabY[n2];
                }//end: for
                lnewTab[pp] = xxMassimo /nn;
            }//end: for

            return lnewTab;

        }//end: W21_RendiTabMedY()
        private double[] W22_RendiTabMinY( double[] inp_TabY, System.Int32 inp_LenNewTab)
        {

            double xxMassimo;
            double[] lnewTab;
            System.Int32 nn, pp;
            System.Int32 ini, fin;
            double step;
            
            lnewTab = new double[inp_LenNewTab];
            // Same bucketing as the maximum version, keeping the smallest sample of each bucket.
            if ( inp_LenNewTab == inp_TabY.Length ) { lnewTab = inp_TabY; return lnewTab; }
            step = (double)(inp_TabY.Length) / (double)(inp_LenNewTab);

            for ( pp = 0; pp < inp_LenNewTab; pp++)
            {
                ini = (System.Int32)(pp * step);
                fin = ini + (System.Int32)(step);
                if ( fin >= inp_TabY.Length ) { fin = inp_TabY.Length - 1; }

                // Starting at Double.MaxValue ensures any sample replaces it.
                xxMassimo = Double.MaxValue;
                for ( nn = ini; nn <= fin; nn++)
                {
                    if (inp_TabY[nn] < xxMassimo) { xxMassimo = inp_TabY[nn]; }
                }//end: for 
                lnewTab[pp] = xxMassimo;
            }//end: for

            return lnewTab;
        }//end: W22_RendiTabMinY()
        private void W25_RefreshDaOpzioniIniziali()
        {

            this.XRelMax = this.OpzGraf.XRelMaxIniziale;
            this.XRelMin = this.OpzGraf.XRelMinIniziale;
            // With automatic X limits the step is left as computed by the last full draw, because
            // T02 sets it from the data.
            if ( !this.OpzGraf.XEstremiAuto ) { this.XStep = this.OpzGraf.XStepIniziale; }
            this.XValMax = this.OpzGraf.XValMaxIniziale;
            this.XValMin= this.OpzGraf.XValMinIniziale;

            this.YStep = this.OpzGraf.YStepIniziale;
            this.YValMax = this.OpzGraf.YValMaxIniziale;
            this.YValMin = this.OpzGraf.YValMinIniziale;

        } // END::: RefreshDaOpzioniIniziali()
        // **********************************************************
        // C. 
        private double W30_RendiMinValXVisibile( )
        {
            // The visible minimum is the fraction XRelMin of the full X span. Example: 0..24000
            // with XRelMin 0.25 gives 6000.
            double difeValASilito;

            difeValASilito = this.XValMax - this.XValMin;
            return this.XValMin + difeValASilito * this.XRelMin;
        }//end: W30_RendiMinValXVisibile()
        private double W31_RendiMaxValXVisibile()
        {
            double difeValASilito;

            difeValASilito = this.XValMax - this.XValMin;
            // Visible maximum, the same way with XRelMax; W14, W15 and W13 all depend on this
            // pair.
            return this.XValMin + difeValASilito * this.XRelMax;
        }//end: W31_RendiMaxValXVisibile()
        // **********************************************************

        // **********************************************************
        // CLASSE PRINCIPALE
        // **********************************************************
        private static System.Int32 MOD_StaticNumIstanzeCreate = 0;
        // *************************************************************************
        public GT_GRAF_Opzioni OpzGraf { get; set; }
        // **********************************************************
        public struct StructAreaDaEvid
        {
            public double Valore;
            public double BandaX;
            public double BandaY;
        }//end: StructAreaDaEvid
        /// <summary>
        /// Seven highlight slots, all zero at start. A zero slot draws nothing, so slots only
        /// appear once prepared with a non-zero value.
        /// </summary>
        public StructAreaDaEvid[] AreeDaEvid { get; set; } = new StructAreaDaEvid[ 7 ];
        // . dimensioni varie
        private struct GtDimGraf
        {
            /// <summary>
            /// h = heights, w = widths in pixels: P whole surface, LX X-legend row, TN title or
            /// notes band, Y and X plot area, LY legend column width.
            /// </summary>
            public System.Single hP;
            public System.Single hLX;
            public System.Single hTN;
            public System.Single hY;
            public System.Single wP;
            public System.Single wLY;
            public System.Single wX;
            /// <summary>
            /// Top-left corner of the plot area, equal to (wLY, hTN).
            /// </summary>
            public System.Single xTopX;
            public System.Single yTopX;
        };//end: GtDimGraf
        private struct StructDAP
        {
            /// <summary>
            /// Rounded range end (A), start (Da) and step (Passo) from T02C.
            /// </summary>
            public double A;
            public double Da;
            public double Passo;
        }//end: StructDAP
        private struct StructIniFin
        {
            public double Ini;
            public double Fin;
        }//end: StructIniFin
        private GtDimGraf MOD_DimGraf;
        /// <summary>
        /// DimGraf and MOD_DimGraf are the same storage; code uses either name.
        /// </summary>
        private GtDimGraf DimGraf { get { return MOD_DimGraf; } set { MOD_DimGraf = value; } }
        // **********************************************************
        // **********************************************************
        private System.Int32 MOD_NumIstanza;
        // ************************************************************
        private System.Drawing.Font MOD_Fnt = new System.Drawing.Font( "Courier New", 8 );
        /// <summary>
        /// Maximum samples per pixel drawn one by one; above it T15 switches to reduced
        /// max/min/mean traces.
        /// </summary>
        private System.Int32 MOD_MaxNumPixelPerX = 250;
        /// <summary>
        /// −1 means no forcing; 0 or more fixes the overlay colour index in T15A01.
        /// </summary>
        public int NumColoreSovrappForzato { get; set; } = -1;
        public System.Int32 NumIstanza
        {
            get
            {
                return MOD_NumIstanza;
            }//end: get
        }//end: NumIstanza
        //
        private bool MOD_T15_ToltoMostraTutti = false;
        /// <summary>
        /// Starts at −1 so the first increment yields colour 0.
        /// </summary>
        private int MOD_T15A01_IndColore = -1;
        //
        // **********************************************************
        // __1__. FACOLTATIVE : ci pensa la sub dentro perché tanto il programma le aggiusta
        //          MOD_XRelMin ed MOD_XStep
        //
        private bool MOD_LegXIsLog;
        public bool LegXIsLog { get { return MOD_LegXIsLog; } set { MOD_LegXIsLog = value; } } // logaritmica do che no
        /// <summary>
        /// Empty means "build from the range on the next full draw"; a non-empty value is used as
        /// the String.Format pattern unchanged.
        /// </summary>
        public string StringaFormatX { get; set; } = "";
        public string StringaFormatY { get; set; } = "";
        // ************************************************************
        private bool MOD_LegYIsLog;
        public bool LegYIsLog { get { return MOD_LegYIsLog; } set { MOD_LegYIsLog = value; } }
        // ************************************************************
        public float WidthLegY { get; set; } = 90f;
        // ************************************************************
        private double MOD_XRelMin;
        private double MOD_XRelMax = 1.0d;
        public double XRelMax
        {
            get
            {
                return MOD_XRelMax;
            } //end: get
            set
            {
                // Values outside 0..1 are ignored silently; nothing keeps XRelMin below XRelMax.
                if ( value >= 0d && value <= 1d ) { MOD_XRelMax = value; }
            }//end: set
        }//end: property XRelMax
        // ************************************************************
        public double XRelMin
        {
            get
            {
                return MOD_XRelMin;
            } //end: get
            // FACOLTATIVA
            set
            {
                if ( value >= 0d && value <= 1d ) { MOD_XRelMin = value; }
            }//end: set
        }//end: property XRelMin
        // ************************************************************
        public double XStep { get; set; } = 2000;
        // ************************************************************
        public double XValMax { get; set; } = 24000.0d;
        // ************************************************************
        private double MOD_XValMin;
        public double XValMin { get { return MOD_XValMin; } set { MOD_XValMin = value; } }
        // ************************************************************
        public double YStep { get; set; } = 10.0d;
        // ************************************************************
        public double YValMax { get; set; } = 0.0d;
        // ************************************************************
        public double YValMin { get; set; } = - 120.0d;
        // ************************************************************
        // **********************************************************
        // **********************************************************
        public System.Int32 MaxNumPixelPerX
        {
            get
            {
                return MOD_MaxNumPixelPerX;
            }//end: get
            set
            {
                MOD_MaxNumPixelPerX = value;
            }//end: set
        }//end: Property MaxNumPixelPerX
        // **********************************************************


        // **********************************************************
        public GT_GRAF()
        {
            // Numbering starts at 1 for the first instance.
            MOD_StaticNumIstanzeCreate++;
            this.MOD_NumIstanza = MOD_StaticNumIstanzeCreate;
            this.OpzGraf = new GT_GRAF_Opzioni();
            // The constructor loads ranges from the freshly created options, so its initial values
            // replace the property defaults above.
            W25_RefreshDaOpzioniIniziali();          
        } //GT_GRAF()
        ~ GT_GRAF() {
        } // plugs

        public static System.Drawing.Color RendiColoreInverso( System.Drawing.Color inp_Colore ) 
        { 
            // Each RGB channel is reflected about 255, and the result is always fully opaque
            // whatever the input alpha. Example: (10, 200, 255) gives (245, 55, 0).
            var tr = 255 - inp_Colore.R;
            var tg = 255 - inp_Colore.G;
            var tb = 255 - inp_Colore.B;
            return System.Drawing.Color.FromArgb( 255, tr, tg, tb );
        }//end: RendiColoreInverso()
    }    // GT_GRAF
}//namespace ZALDAVAN
