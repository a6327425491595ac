/*
 * Builds a plain-text statistics report for the value table: a heading, the summary measures,
 * equal-width frequency tables and, on request, a data listing. The summary calls RendiMediana,
 * which fills the sorted value table and the index table through W12. The listing that follows
 * reads TabValoriSel and TabIndSel, so this order must be kept. W13 counts values into bins, and
 * W11C prints those bins with their bounds, a running total and the mode.
 */
using System;
using System.Linq;
using System.Text;

namespace ALRALIA
{
    partial class GT_STAT
    {

        /// <summary>
        /// Compone il prospetto completo delle statistiche
        /// </summary>
        string W11_RendiProspettoStatistiche(double inp_XDa, double inp_XA, String inp_Titolo, bool inp_MostraDati,
                                             int inp_ShifIndElem, bool inp_XLogaritmico)
        {
            StringBuilder aa_Testo = new StringBuilder(10000);

            W11A_MettiTestata(inp_Titolo, ref aa_Testo);
            W11B_MettiMediaESimili(ref aa_Testo);

            // The decile table is added from 100 elements of TabValori, and the centile table is
            // added as well from 1000, so smaller tables get only the summary.
            if (TabValori.Length >= 100)
                W11C_MettiProspettoUnQuartile(inp_XDa, inp_XA, 10, ref aa_Testo);
            if (TabValori.Length >= 1000)
                W11C_MettiProspettoUnQuartile(inp_XDa, inp_XA, 100, ref aa_Testo);

            if (inp_MostraDati)
                W11Z_AggiungiDatiInTabValori(inp_XDa, inp_XA, inp_ShifIndElem, inp_XLogaritmico, ref aa_Testo);

            return aa_Testo.ToString();
        }

        /// <summary>
        /// Mette la testata del prospetto, media e considerazioni simili
        /// </summary>
        void W11A_MettiTestata(String inp_Titolo, ref StringBuilder io_Testo)
        {
            // An empty title falls back to the default heading, while a null title is not equal to
            // "" and is appended as an empty line.
            if (inp_Titolo == "")
            {
                io_Testo.Append("PROSPETTO STATISTICHE\r\n");
            }
            else
            {
                io_Testo.Append(inp_Titolo + CRLF);
            }

            io_Testo.Append("Statistiche calcolate su " + String.Format("{0:#,###,###,##0}", TabValori.Length) + " elementi." + CRLF);
            io_Testo.Append("Secondo i dati esaminati, alcune statistiche potrebbero non avere un significato.\r\n");
            io_Testo.Append(CRLF);
        }

        void W11B_MettiMediaESimili(ref StringBuilder io_Testo)
        {

            // Each figure is left-aligned in a 30-character field so that labels and values line
            // up in columns.
            io_Testo.Append(String.Format("Media:                {0, -30:0.### ### ### ### #0 E+0}", RendiMedia()) + CRLF);
            io_Testo.Append(String.Format("Deviazione standard:  {0, -30:0.### ### ### ### #0 E+0}", RendiDevStd()) + CRLF);
            io_Testo.Append(String.Format("Varianza:             {0, -30:0.### ### ### ### #0 E+0}", RendiVarianza()) + CRLF);
            io_Testo.Append(CRLF);
            io_Testo.Append(String.Format("Media armonica:       {0, -30:0.### ### ### ### #0 E+0}", RendiMediaArmonica()) + CRLF);
            io_Testo.Append(String.Format("Media geometrica:     {0, -30:0.### ### ### ### #0 E+0}", RendiMediaGeometrica()) + CRLF);
            io_Testo.Append(String.Format("Mediana:              {0, -30:0.### ### ### ### #0 E+0}", RendiMediana()) + CRLF);
            io_Testo.Append(String.Format("Media quadratica:     {0, -30:0.### ### ### ### #0 E+0}", RendiMediaQuadratica()) + CRLF);

            io_Testo.Append(CRLF);
            // Minimum and maximum are taken from the whole TabValori array through LINQ, and the
            // range is their difference.
            io_Testo.Append(String.Format("Minimo:               {0, -30:0.### ### ### ### #0 E+0}", TabValori.Min()) + CRLF);
            io_Testo.Append(String.Format("Massimo:              {0, -30:0.### ### ### ### #0 E+0}", TabValori.Max()) + CRLF);
            io_Testo.Append(String.Format("Campo di variazione:  {0, -30:0.### ### ### ### #0 E+0}", TabValori.Max() - TabValori.Min()) + CRLF);
        }

        /// <summary>
        /// Crea il prospetto delle frequenze
        /// </summary>
        void W11C_MettiProspettoUnQuartile(double inp_XDa, double inp_XA, int inp_Ragione, ref StringBuilder io_Testo)
        {
            double aa_Min = TabValori.Min();
            double aa_Amp = TabValori.Max() - aa_Min;
            int aa_Tot = 0;

            int[] aa_TabQuantile = this.W13_RendiTabellaQuantili(inp_XDa, inp_XA, inp_Ragione);

            String aa_Categoria;
            String aa_Titolo;
            if (inp_Ragione == 10)
            {
                aa_Categoria = "Decile";
                aa_Titolo = "FREQUENZE DEI DECILI";
            }
            else if (inp_Ragione == 100)
            {
                aa_Categoria = "Centile";
                aa_Titolo = "FREQUENZE DEI CENTILI";
            }
            else
            {
                aa_Categoria = "Quantile";
                aa_Titolo = String.Format("FREQUENZE DEI QUANTILI ({0:###,##0})", inp_Ragione);
            }

            io_Testo.Append(CRLF + aa_Titolo + " (numero, valore da, valore a, frequenza, frequenza cumulata):\r\n");

            // Every bin whose count equals the largest count is tagged MODA, so ties mark several
            // bins.
            int aa_ValoreMaggiore = aa_TabQuantile.Max();

            for (int i = 0; i < aa_TabQuantile.Length; i++)
            {
                // These bounds split the range evenly by inp_Ragione, matching the bins used by W13.
                double aa_Da = aa_Min + aa_Amp * i / aa_TabQuantile.Length;
                // The bounds use the range as it is. When all values are equal, both bounds show
                // the minimum, whereas W13 substitutes a range of 1 and puts every value into the
                // first bin.
                double aa_A = aa_Min + aa_Amp * (i + 1) / aa_TabQuantile.Length;
                // aa_Tot accumulates the counts, so the last column is the cumulative frequency
                // and it ends at the element count.
                aa_Tot = aa_Tot + aa_TabQuantile[i];

                io_Testo.Append(String.Format("{0} {1, 4:#,##0}  ", aa_Categoria, i + 1));                                   // Numero del quartile
                io_Testo.Append(String.Format("Da {0, -25:0.### ### ### ### #0 E+0} ", aa_Da));                              // Valore minimo
                io_Testo.Append(String.Format("A {0, -25:0.### ### ### ### #0 E+0} ", aa_A));                                // Valore massimo
                io_Testo.Append(String.Format("{0, 12:####,###,##0}", aa_TabQuantile[i]));                                  // Numero di elementi in quartile
                if (aa_TabQuantile[i] == aa_ValoreMaggiore)
                    io_Testo.Append(" MODA ");
                else
                    io_Testo.Append("      ");
                io_Testo.Append(String.Format("{0, 12:####,###,##0}", aa_Tot) + CRLF);                                       // Frequnza cumulata
            }
        }

        /// <summary>
        /// Elenca i dati di tabella
        /// </summary>
        void W11Z_AggiungiDatiInTabValori(double inp_XDa, double inp_XA, int inp_ShifIndElem, bool inp_XLogaritmico,
                                          ref StringBuilder io_Testo)
        {
            io_Testo.Append("\r\n\r\nDati su cui sono state calcolate le statistiche:\r\n");
            io_Testo.Append("Num.dato                          Ascissa                       Ordinata               Ordinata cresc Num.dato\r\n");

            int aa_LenTab = TabValori.Length;
            for (int n = 0; n < aa_LenTab; n++)
            {
                io_Testo.Append(String.Format("{0, 8:#,###,###,##0}  ", n + inp_ShifIndElem + 1));
                // The abscissa column is printed only when a range is given; with both ends zero
                // it is left out entirely.
                if (inp_XDa != 0 || inp_XA != 0)
                {
                    double aa_X;
                    // Abscissas step linearly from inp_XDa to inp_XA across the elements, and with
                    // inp_XLogaritmico the step is in the exponent. For example, 0 to 3 over four
                    // elements gives 0, 1, 2, 3, and in log mode 1, 10, 100, 1000.
                    aa_X = inp_XDa + n * (inp_XA - inp_XDa) / (aa_LenTab - 1);
                    if (inp_XLogaritmico == true)
                        aa_X = Math.Pow(10, aa_X);
                    io_Testo.Append(String.Format("{0, 31:0.### ### ### ### #0 E+0}", aa_X));
                }

                io_Testo.Append(String.Format("{0, 31:0.### ### ### ### #0 E+0}    ", TabValori[n]));
                // The last two columns do not describe row n's own value: they show the n-th
                // smallest value and its original position, shifted by inp_ShifIndElem and made
                // 1-based.
                io_Testo.Append(String.Format("{0, 25:0.### ### ### ### #0 E+0}", TabValoriSel[n]));
                io_Testo.Append(String.Format("{0, 9:#,###,###,##0} ", TabIndSel[n] + inp_ShifIndElem + 1));
                io_Testo.Append(CRLF);
            }
        }

        /// <summary>
        /// Rende ordinato in caso di nuovi dati la sequenza degli elementi
        /// </summary>
        void W12_CreaTabValoriSel()
        {
            // A table holding any non-zero value counts as already sorted. The methods that change
            // the values clear it to zeros, which triggers a rebuild here, and an all-zero table
            // is rebuilt on every call.
            if (TabValoriSel.Max() != 0 || TabValoriSel.Min() != 0)             // Ha già fatto le elaborazioni?
                return;                                                                     // Si: esci

            // Only the valid elements are copied, so the median works on the filled part and not
            // on the array's spare capacity.
            MOD_TabValoriSel = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_TabValori, MOD_TabValoriSel, MOD_IndUltElemOK + 1);

            MOD_TabIndSel = new int[TabValori.Length];                                      // Crea tabella di indici armonica
            for (int n = 0; n < MOD_TabIndSel.Length; n++)
            {
                MOD_TabIndSel[n] = n;
            }

            // Sorting the index table alongside the values keeps each original index paired with
            // its value, so TabIndSel[n] tells where the n-th smallest value came from.
            Array.Sort(MOD_TabValoriSel, MOD_TabIndSel);    // Ordina la sequenza
        }

        int[] W13_RendiTabellaQuantili(double inp_XDa, double inp_XA, int inp_Ragione)
        {
            int[] aa_TabDist = new int[inp_Ragione];
            double aa_Min = TabValori.Min();
            double aa_Amp = TabValori.Max() - aa_Min;
            // A zero range is replaced by 1 to avoid dividing by zero, and every value then lands
            // in the first bin.
            if (aa_Amp == 0) aa_Amp = 1;

            for (int n = 0; n < TabValori.Length; n++)
            {
                // Scaling by inp_Ragione gives bins of equal width; the maximum is placed in the
                // last bin. With 10 bins, a value halfway through the range gives floor(5) = bin 5.
                int aa_Ind = Math.Min(aa_TabDist.Length - 1, (int)Math.Floor(aa_TabDist.Length * (TabValori[n] - aa_Min) / aa_Amp));
                // Each value increments exactly one bin, so the counts add up to the table length.
                aa_TabDist[aa_Ind]++;
            }
            return aa_TabDist;
        }

    }
}
