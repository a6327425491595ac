using System;
using System.Diagnostics;        // Per gli stack-trace

// GESTIONE TABELLE NUMERICHE

namespace ALRALIA
{
    partial class GT_STAT
    {
        //
        // COSTANTI
        //
        const string CRLF = "\r\n";
        const int LEN_TAB = 1024;

        //
        // VARIABILI E COSTANTI DI ELABORAZIONI DI TIPO ALLAN
        //
        int MOD_IndUltElemOK = -1;
        /// <summary>
        /// MOD_TabIndSel and MOD_TabValoriSel are filled by W12_CreaTabValoriSel; until then
        /// MOD_TabValoriSel is all zeros, and that all-zero state is what W12 reads as "not yet
        /// sorted".
        /// </summary>
        int[] MOD_TabIndSel = new int[1024];
        /// <summary>
        /// MOD_TabValori may be longer than the data; only indices 0..MOD_IndUltElemOK hold
        /// readings, so every per-element loop must stop there and not at Length.
        /// </summary>
        double[] MOD_TabValori = new double[1024];
        double[] MOD_TabValoriSel = new double[1024];
        double MOD_AEDevStd;
        double MOD_AEMedia;
        double MOD_AEMediaSomma;
        double MOD_AEVarianza;
        double MOD_AEVarianzaSomma;
        double[] MOD_AETabDevStd = new double[1024];
        double[] MOD_AETabMedia = new double[1024];
        double[] MOD_AETabVarianza = new double[1024];

        //
        // PROPRIETA'
        //


        public int[] TabIndSel { get { return MOD_TabIndSel; } }
        /// <summary>
        /// Setting the table copies the input and counts every element as valid, so the length of
        /// the new array becomes the element count.
        /// </summary>
        public double[] TabValori { get { return MOD_TabValori; } set { AccettaNuovaTabVal(value); } }
        public double[] TabValoriSel { get { return MOD_TabValoriSel; } }

        public double AEDevStd { get { return MOD_AEDevStd; } }
        public double AEMedia { get { return MOD_AEMedia; } }
        public double AEVarianza { get { return MOD_AEVarianza; } }

        //
        // METODI
        //

        // ALLAN E SIMILI

        /// <summary>
        /// Aggiunge l'elemento facendo le statistiche di Allan per ogni singolo elemento accettato.
        /// READ AE... dopo ogni elemento accettato vanno a prendere gli opportuni parametri
        /// </summary>
        public void AEAddElem(double inp_NewElem)
        {
            // The index is advanced before the resize check, so W02 sees the slot about to be
            // written; -1 means an empty table.
            MOD_IndUltElemOK++;
            W02_SeServeRidimensionaArray(ref MOD_TabValori, ref MOD_AETabDevStd, ref MOD_AETabMedia, ref MOD_AETabVarianza, MOD_IndUltElemOK);
            MOD_TabValori[MOD_IndUltElemOK] = inp_NewElem;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            // This must run after the value is stored, because W01 reads the new element from the
            // table at this index.
            W01_AggiornaProprAE(MOD_TabValori, MOD_IndUltElemOK);
            MOD_AETabDevStd[MOD_IndUltElemOK] = MOD_AEDevStd;
            MOD_AETabMedia[MOD_IndUltElemOK] = MOD_AEMedia;
            MOD_AETabVarianza[MOD_IndUltElemOK] = MOD_AEVarianza;
        }

        /// <summary>
        /// Only the first MOD_IndUltElemOK + 1 entries are returned; with no elements the result is
        /// an empty array.
        /// </summary>
        public double[] AERendiTabDevStd()
        {
            double[] aa_TabVal = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabDevStd, aa_TabVal, MOD_IndUltElemOK + 1);
            return aa_TabVal;
        }
        public double[] AERendiTabMedie()
        {
            double[] aa_TabVal = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabMedia, aa_TabVal, MOD_IndUltElemOK + 1);
            return aa_TabVal;
        }
        public double[] AERendiTabVarianza()
        {
            double[] aa_TabVal = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabVarianza, aa_TabVal, MOD_IndUltElemOK + 1);
            return aa_TabVal;
        }

        /// <summary>
        /// The running sums must be cleared here as well, or the AE mean and variance would carry
        /// on from the previous series.
        /// </summary>
        public void AEResetEVuota()
        {
            MOD_TabValori = new double[LEN_TAB];
            MOD_AEMediaSomma = 0;
            MOD_AEVarianzaSomma = 0;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            MOD_AETabDevStd = new double[LEN_TAB];
            MOD_AETabMedia = new double[LEN_TAB];
            MOD_AETabVarianza = new double[LEN_TAB];
            MOD_IndUltElemOK = -1;
        }

        /// <summary>
        /// The caller's array is copied, so later changes to it do not reach this object.
        /// </summary>
        public void AccettaNuovaTabVal(double[] inp_NewTabVal)
        {
            double[] TabVal = new double[inp_NewTabVal.Length];
            Array.Copy(inp_NewTabVal, TabVal, TabVal.Length);
            MOD_TabValori = TabVal;
            MOD_IndUltElemOK = MOD_TabValori.Length - 1;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            MOD_AEMediaSomma = 0;
            MOD_AEVarianzaSomma = 0;
            for (int k = 0; k <= MOD_IndUltElemOK; k++)
                W01_AggiornaProprAE(MOD_TabValori, k);
        }

        public StructAllan[] RendiDatiAllan(double inp_Interval, bool inp_Overlapped = true)
        {
            StructAllan[] aa_RetArray = new StructAllan[1];

            // Only the valid count is passed, so the unused tail of a grown table is not read.
            aa_RetArray = W10_RendiDatiAllan(TabValori, MOD_IndUltElemOK + 1, inp_Interval, inp_Overlapped);
            return aa_RetArray;
        }

        public double RendiDevStd()
        {
            return Math.Sqrt(RendiVarianza());
        }
        public double RendiMedia()
        {
            // With no elements this divides by zero and gives NaN.
            double aa_Sum = 0;
            for (int k = 0; k <= MOD_IndUltElemOK; k++) aa_Sum += TabValori[k];
            return aa_Sum / (MOD_IndUltElemOK + 1);
        }

        public double RendiMediaArmonica()
        {
            // A zero reading adds an infinite reciprocal, and the harmonic mean then comes out as
            // 0.
            double aa_Totale = 0;
            for (int x = 0; x <= MOD_IndUltElemOK; x++)
                aa_Totale += 1 / TabValori[x];

            return 1 / (aa_Totale / (MOD_IndUltElemOK + 1));
        }
        public double RendiMediaGeometrica()
        {
            // Zeros are skipped in the log sum but still counted in the divisor, and negative
            // values enter by magnitude. For example, {4, 0, 16} gives log sum log10(64) over 3,
            // which is 4 rather than 8.
            double aa_Sum = 0;
            for (int x = 0; x <= MOD_IndUltElemOK; x++)
                if (TabValori[x] != 0)
                    aa_Sum += System.Math.Log10(Math.Abs(TabValori[x]));
            aa_Sum = aa_Sum / (MOD_IndUltElemOK + 1);
            return Math.Pow(10, aa_Sum);
        }
        public double RendiMediana()
        {
            double aa_Mediana = 0;

            // The sorted table is built once for each set of values; a change to them clears it.
            W12_CreaTabValoriSel();

            int aa_N = MOD_TabValoriSel.Length / 2;
            // An even count averages the two middle values: four sorted values a b c d give (b +
            // c) / 2.
            if (MOD_TabValoriSel.Length % 2 == 0)
                aa_Mediana = (MOD_TabValoriSel[aa_N - 1] + MOD_TabValoriSel[aa_N]) / 2;
            else
                aa_Mediana = MOD_TabValoriSel[aa_N];

            return aa_Mediana;
        }

        public double RendiMediaQuadratica()
        {
            double aa_Totale = 0;
            for (int x = 0; x <= MOD_IndUltElemOK; x++)
                aa_Totale += MOD_TabValori[x] * MOD_TabValori[x];

            aa_Totale = System.Math.Sqrt(aa_Totale / (MOD_IndUltElemOK + 1));
            return aa_Totale;
        }

        /// <summary>
        /// Rende un prospetto a righe in stringa. Se gli indici sono tutti a zero non mostra le ascisse.
        /// </summary>
        public string RendiProspettoStatistiche(double inp_XDa = 0, double inp_XA = 0, String inp_Titolo = "",
                                          bool inp_MostraDati = false, int inp_ShifIndElem = 0, bool inp_XLogaritmico = false)
        {
            return W11_RendiProspettoStatistiche(inp_XDa, inp_XA, inp_Titolo, inp_MostraDati, inp_ShifIndElem, inp_XLogaritmico);
        }

        /// <summary>
        /// This uses the valid count rather than the whole array length, so the unused tail of a
        /// table grown by AEAddElem is not read.
        /// </summary>
        public double[] RendiTabDevStd(bool inp_InPpb = true)
        {
            double aa_TotQuad = 0;
            double aa_Tot = 0;
            double[] aa_TabOut = new double[MOD_IndUltElemOK + 1];

            for (int n = 0; n <= MOD_IndUltElemOK; n++)
            {
                aa_Tot += TabValori[n];
                double aa_Media = aa_Tot / (n + 1);
                // Each squared deviation is taken from the running mean at that step, not from the
                // final mean, so the result is not the plain standard deviation of the prefix.
                aa_TotQuad += (aa_Media - TabValori[n]) * (aa_Media - TabValori[n]);
                double aa_DevStd = Math.Sqrt(aa_TotQuad / (n + 1));
                if (inp_InPpb)
                    aa_DevStd = 1000000000 * aa_DevStd / aa_Media;
                aa_TabOut[n] = aa_DevStd;
            }

            return aa_TabOut;
        }

        /// <summary>
        /// Crea una tabella di differenze tra ciascun elemento di MOD_TabValori e il ValoreNominale
        /// </summary>
        public double[] RendiTabErroriDaTabValoriENominale(double inp_ValNominale)
        {
            double[] aa_TabOut = new double[MOD_IndUltElemOK + 1];
            for (int n = 0; n <= MOD_IndUltElemOK; n++)
            {
                aa_TabOut[n] = TabValori[n] - inp_ValNominale;
            }
            return aa_TabOut;
        }

        /// <summary>
        /// Crea una tabella di medie da inzio tabella
        /// </summary>
        public double[] RendiTabMediaDaInizio()
        {
            double aa_Tot = 0;
            double[] aa_TabOut = new double[MOD_IndUltElemOK + 1];

            for (int n = 0; n <= MOD_IndUltElemOK; n++)
            {
                aa_Tot += TabValori[n];
                double aa_Media = aa_Tot / (n + 1);
                aa_TabOut[n] = aa_Media;
            }

            return aa_TabOut; ;
        }

        /// <summary>
        /// Crea una tabella di pari lunghezza a quella di ingresso nella quale tutti gli elementi sono riempiti
        /// con la media tra NumMedia elementi centrata su ogni elemento della tabella passata in ingresso.
        /// </summary>
        public double[] RendiTabMedieGruppi(int inp_NumInMed)
        {
            // The group half-width is inp_NumInMed / 2, so an even inp_NumInMed gives groups of
            // inp_NumInMed + 1 elements. Groups step by inp_NumInMed, and each element of a group
            // receives that group's single mean.
            int aa_NumInMedia = inp_NumInMed / 2;
            // The loop bound runs half a group past the end, so the last partial group, cut off by
            // the breaks below, is still written.
            int aa_Num = (MOD_IndUltElemOK + 1) + aa_NumInMedia;
            double[] aa_TabRet = new double[MOD_IndUltElemOK + 1];
            for (int n = aa_NumInMedia; n < aa_Num; n += inp_NumInMed)
            {
                int aa_ElementiSommati = 0;
                double aa_Tot = 0;
                for (int k = 0 - aa_NumInMedia; k <= aa_NumInMedia; k++)
                {
                    if (n + k >= MOD_IndUltElemOK + 1)
                        break;
                    aa_Tot += TabValori[n + k];
                    aa_ElementiSommati++;
                }
                for (int k = 0 - aa_NumInMedia; k <= aa_NumInMedia; k++)
                {
                    if (n + k >= MOD_IndUltElemOK + 1)
                        break;
                    aa_TabRet[n + k] = aa_Tot / aa_ElementiSommati;
                }
            }
            return aa_TabRet;
        }

        /// <summary>
        /// Crea una tabella di pari lunghezza a quella di ingresso nella quale ogni elemento è una media
        /// di inp_NumInMed valori centrata su quell'elemento.
        /// </summary>
        public double[] RendiTabMedieMobili(int inp_NumInMed)
        {
            double[] aa_TabVal = new double[MOD_IndUltElemOK + 1];
            Array.Copy(TabValori, aa_TabVal, MOD_IndUltElemOK + 1);
            return RendiTabMedieMobili(aa_TabVal, inp_NumInMed);
        }
        public static double[] RendiTabMedieMobili(double[] inp_TabVal, int inp_NumInMed)
        {
            // The window spans k - half to k + half. The running sum is primed with elements
            // 0..half-1, and the first pass of the loop adds element half.
            int aa_NumInMedia = inp_NumInMed / 2;

            int aa_ElementiSommati = 0;
            double aa_Tot = 0;
            for (int n = 0; n < aa_NumInMedia; n++)
            {
                aa_Tot += inp_TabVal[n];
                aa_ElementiSommati++;
            }

            double[] aa_TabRet = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length; k++)
            {
                // The element leaving the window sits one place before its start. Near the edges
                // the window is shorter and the divisor follows the count that was actually
                // summed.
                int idx1 = k - aa_NumInMedia - 1;
                if (idx1 >= 0)
                {
                    aa_Tot -= inp_TabVal[idx1];
                    aa_ElementiSommati--;
                }

                int idx2 = k + aa_NumInMedia;
                if (idx2 < inp_TabVal.Length)
                {
                    aa_Tot += inp_TabVal[idx2];
                    aa_ElementiSommati++;
                }

                aa_TabRet[k] = aa_Tot / aa_ElementiSommati;
            }
            return aa_TabRet;
        }

        public double RendiVarianza()
        {
            double aa_Differenza = 0;
            double aa_Varianza = 0;
            double aa_MediaLocale = this.RendiMedia();

            for (int x = 0; x <= MOD_IndUltElemOK; x++)
            {
                aa_Differenza = TabValori[x] - aa_MediaLocale;
                aa_Varianza += aa_Differenza * aa_Differenza;
            }
            // This is the population variance, divided by N and not by N - 1.
            aa_Varianza /= (MOD_IndUltElemOK + 1);
            return aa_Varianza;
        }

        public static double[] ST_RendiTabPurgataDaTabGuida(double[] inp_TabDaModif, double[] inp_TabGuida, double inp_ValGuidaLimite,
                                                           bool inp_OKSoloSeMaggiori = true)
        {

            return W20_RendiTabPurgataDaTabGuida(inp_TabDaModif, inp_TabGuida, inp_ValGuidaLimite, inp_OKSoloSeMaggiori);
        }

        /// <summary>
        /// Restituisce una tabella nella quale se un elemento ha un valore assoluto maggiore di inp_ValoreLimite
        /// gli viene assegnato inp_ValoreLimite.
        /// In questo modo ad esempio si puvrga una tabella con valori tipo /4 \4 /4 /8 \8 per avere: /4 \4 /4 /6 \6
        /// </summary>
        public static double[] ST_RendiTabPurgataDaValAssBig(double[] inp_TabDaModif, double inp_ValoreLimite)
        {
            return W21_RendiTabPurgataDaValAssBig(inp_TabDaModif, inp_ValoreLimite);
        }

        /// <summary>
        /// Restituisce una tabella nella quale se un elemento ha valori esterni ai limiti gli viene assegnato il valore del limite
        /// In questo modo ad esempio si puvrga una tabella con valori tipo /4 \4 /4 /8 \8 per avere min=0 max= 5)
        /// </summary>
        public static double[] ST_RendiTabPurgataDaValFuoriLimiti(double[] inp_TabDaModif, double inp_ValMin, double inp_ValMax)
        {
            return W22_RendiTabPurgataDaValFuoriLimiti(inp_TabDaModif, inp_ValMin, inp_ValMax);
        }

        //
        // ROUTINE INTERNE
        //

        //
        // ---------------- ALLAN ---------------------
        //
        /// <summary>
        /// Aggiorna le proprietà AE... dopo ogni elemento accettato
        /// </summary>
        void W01_AggiornaProprAE(double[] inp_TabVal, int inp_IndUltElem)
        {
            // This is a running update from sums. Each new squared deviation uses the mean as it
            // stands at that moment, so the AE variance differs from RendiVarianza over the same
            // data.
            MOD_AEMediaSomma = MOD_AEMediaSomma + inp_TabVal[inp_IndUltElem];
            MOD_AEMedia = MOD_AEMediaSomma / (inp_IndUltElem + 1);
            System.Double aa_Diff = Math.Abs(inp_TabVal[inp_IndUltElem] - MOD_AEMedia);
            MOD_AEVarianzaSomma = MOD_AEVarianzaSomma + aa_Diff * aa_Diff;
            MOD_AEVarianza = MOD_AEVarianzaSomma / (inp_IndUltElem + 1);
            MOD_AEDevStd = Math.Sqrt(MOD_AEVarianza);
        }

        void W02_SeServeRidimensionaArray(ref double[] io_TabValori, ref double[] io_TabAEDevStd, ref double[] io_TabAEMedia,
                                   ref double[] io_TabAEVarianza, int inp_IndUltElemOk)
        {
            if (inp_IndUltElemOk >= io_TabValori.Length)
            {
                // The new size is twice the index, so for an index of 1024 the table grows to
                // 2048.
                double[] aa_Temp = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabValori, aa_Temp, io_TabValori.Length);
                io_TabValori = aa_Temp;

                double[] aa_TempDev = new double[2 * inp_IndUltElemOk];
                // This copies no more than fits in the new table, since the AE tables may be
                // longer than the value table.
                Array.Copy(io_TabAEDevStd, aa_TempDev, Math.Min(io_TabAEDevStd.Length, aa_TempDev.Length));
                io_TabAEDevStd = aa_TempDev;

                double[] aa_TempMedie = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabAEMedia, aa_TempMedie, Math.Min(io_TabAEMedia.Length, aa_TempMedie.Length));
                io_TabAEMedia = aa_TempMedie;

                double[] aa_TempVarianza = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabAEVarianza, aa_TempVarianza, Math.Min(io_TabAEVarianza.Length, aa_TempVarianza.Length));
                io_TabAEVarianza = aa_TempVarianza;
            }
        }


        /// <summary>
        /// Rende un array di 1000 elementi compilati fino all'inizio dei dati nulli per poterne
        /// cambiare il numero in base al numero di dati fruibili.
        /// SE NON CI SONO DATI TAU = 0.
        /// </summary>
        StructAllan[] W10_RendiDatiAllan(double[] inp_TabVal, int inp_LenOkTabVal, double inp_Interval, bool inp_Overlapped)
        {

            // At most 1000 tau steps are stored; the growth factor keeps the number of steps well
            // under that for any int-sized table.
            StructAllan[] aa_StructAllan = new StructAllan[1000];
            int aa_Ind = 0;

            int aa_NumInCluster = 1;
            double aa_Interval = inp_Interval;
            double aa_RetVal;

            do
            {
                if (inp_Overlapped)
                {
                    aa_RetVal = W10A_RendiVarAllanOverlapped(inp_TabVal, inp_LenOkTabVal, aa_NumInCluster); //tutte in double
                }
                else
                {
                    aa_RetVal = W10B_RendiVarAllanNormale(inp_TabVal, inp_LenOkTabVal, aa_NumInCluster);  //tutte in double
                }

                aa_StructAllan[aa_Ind].AllanVar = aa_RetVal;
                aa_StructAllan[aa_Ind].AllanDev = Math.Sqrt(aa_RetVal);
                aa_StructAllan[aa_Ind].AllanTau = aa_Interval;
                // A zero variance gives a log of -infinity, and a negative or NaN value gives NaN.
                aa_StructAllan[aa_Ind].AllanVarLog = Math.Log10(aa_RetVal);
                aa_StructAllan[aa_Ind].AllanDevLog = Math.Log10(Math.Sqrt(aa_RetVal));
                aa_StructAllan[aa_Ind].AllanTauLog = Math.Log10(aa_Interval);

                // The cluster grows by about 9% per step, with +1 so it always increases: 1, 2, 3,
                // 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, ...
                aa_NumInCluster = (int)(aa_NumInCluster * 1.090507733) + 1;
                aa_Interval = inp_Interval * aa_NumInCluster;
                aa_Ind++;
            } while (aa_NumInCluster <= inp_LenOkTabVal / 4);

            StructAllan[] aa_RetAll = new StructAllan[aa_Ind];
            Array.Copy(aa_StructAllan, aa_RetAll, aa_RetAll.Length);
            return aa_RetAll;
        }

        /// <summary>
        /// Rende la varianza di ALLAN nella configurazione overlapped
        /// </summary>
        double W10A_RendiVarAllanOverlapped(double[] inp_TabVal, int inp_LenOkTabVal, int inp_NumInCluster)
        {
            double aa_Val1 = 0;
            for (int n = 0; n < inp_NumInCluster; n++)
                aa_Val1 += inp_TabVal[n];

            double aa_Val2 = 0;
            for (int n = inp_NumInCluster; n < 2 * inp_NumInCluster; n++)
                aa_Val2 += inp_TabVal[n];

            double aa_VarianzaTotale = 0;
            double aa_Media1, aa_Media2;
            // The loop starts at k = 1 because the first pair of sums was built above, and each
            // pass slides both windows one element forward.
            for (int k = 1; k < inp_LenOkTabVal - 2 * inp_NumInCluster; k++)
            {
                aa_Media1 = aa_Val1 / inp_NumInCluster;
                aa_Media2 = aa_Val2 / inp_NumInCluster;
                aa_VarianzaTotale += (aa_Media2 - aa_Media1) * (aa_Media2 - aa_Media1);
                //
                aa_Val1 -= inp_TabVal[k - 1];
                aa_Val1 += inp_TabVal[k + inp_NumInCluster - 1];
                //
                aa_Val2 -= inp_TabVal[k + inp_NumInCluster - 1];
                aa_Val2 += inp_TabVal[k + 2 * inp_NumInCluster - 1];
            }
            int aa_Fisso = inp_LenOkTabVal - 2 * inp_NumInCluster;
            // The divisor uses the number of pair positions minus one. If the length equals 2 *
            // cluster + 1, this divides by zero.
            return aa_VarianzaTotale / (2 * (aa_Fisso - 1));
        }

        /// <summary>
        /// Rende la varianza di ALLAN nella configurazione normale
        /// </summary>
        double W10B_RendiVarAllanNormale(double[] inp_TabVal, int inp_LenOkTabVal, int inp_NumInCluster)
        {
            int aa_Ind = 0, aa_Ind1 = 0, aa_Ind2 = 0;
            // Pairs of adjacent clusters that do not overlap are taken, stepping one cluster at a
            // time.
            int aa_Ind2Max = inp_LenOkTabVal - 2 * inp_NumInCluster;
            double aa_VarianzaTotale = 0;
            double aa_Media1, aa_Media2;
            do
            {
                aa_Media1 = 0;
                for (int n = aa_Ind1; n < aa_Ind1 + inp_NumInCluster; n++)
                    aa_Media1 += inp_TabVal[n];
                aa_Media1 = aa_Media1 / inp_NumInCluster;
                //
                aa_Media2 = 0;
                for (int n = aa_Ind1 + inp_NumInCluster; n < aa_Ind1 + 2 * inp_NumInCluster; n++)
                    aa_Media2 += inp_TabVal[n];
                aa_Media2 = aa_Media2 / inp_NumInCluster;
                //
                aa_VarianzaTotale += (aa_Media2 - aa_Media1) * (aa_Media2 - aa_Media1);
                aa_Ind1 += inp_NumInCluster;
                aa_Ind2++;
            } while (aa_Ind1 < aa_Ind2Max);
            aa_Ind = 2 * aa_Ind2;
            // Each of the aa_Ind2 pairs adds one squared difference to the total.
            return aa_VarianzaTotale / aa_Ind;
        }
    }
}
