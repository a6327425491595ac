using System;
using System.Linq;
using System.Text;

namespace ALRALIA
{
    /// <summary>Contains different static functions :
    /// - for calculating statistics
    /// - for transforming arrays
    /// </summary>
    class GT_STAT
    {
        #region Costanti
        /// <summary>
        /// Report lines end with CR+LF so the text shows line breaks in Windows text boxes and
        /// files.
        /// </summary>
        private const string CRLF = "\r\n";
        /// <summary>
        /// Starting size of every internal table; AEAddElem grows the tables when the next index
        /// reaches this length.
        /// </summary>
        private const int LEN_TAB = 1024;	//lunghezza iniziale tabelle. Da raddoppiare se servono nuove celle	
        #endregion



        #region Campi/Proprietà interni
        /// <summary>
        /// Index of the last valid element, -1 when empty; every "count" below is MOD_IndUltElemOK
        /// + 1, not the array length.
        /// </summary>
        private int MOD_IndUltElemOK = -1; //index registered last element

        /// <summary>
        /// Filled by W12_CreaTabValoriSel: after sorting, TabIndSel[k] is the original position of
        /// the k-th smallest value.
        /// </summary>
        private int[] MOD_TabIndSel = new int[LEN_TAB];        //index of sorted elements use RendiMediana()

        /* properties for cicle aggiungi elem 
        */
        private double[] MOD_TabValori = new double[LEN_TAB];	//array for adding values for cicle aggiungi elem

        /// <summary>
        /// Its contents are taken as "already built" once any value is non-zero, so it is only
        /// rebuilt while it is all zeros.
        /// </summary>
        private double[] MOD_TabValoriSel = new double[LEN_TAB];//sorted values of MOD_TabValori, use RendiMediana()


        /* properties for cicle aggiungi elem,
built if necessary
*/
        private double[] MOD_AETabDevStd = new double[LEN_TAB]; //array of stdev, built if necessary	
        private double[] MOD_AETabMedia = new double[LEN_TAB];	//array of mean,	built if necessary
        private double[] MOD_AETabVarianza = new double[LEN_TAB];	//array of variance, built if necessary	

        private double MOD_AEDevStd; //current stdev updated adding an elem		
        private double MOD_AEMedia;	//current mean, updated adding an elem
        private double MOD_AEMediaSomma;//sum for incremental mean, updated by aggiungi elem
        private double MOD_AEVarianza;//current variance, updated adding an elem
        private double MOD_AEVarianzaSomma;//sum for incremental variance, updated adding an elem

        /// <summary>Index values : indici dei valori, i relativi sono TabValoriSel</summary>
        public int[] TabIndSel { get { return MOD_TabIndSel; } }

        /// <summary>Array with elements, raising MOD_IndUltElemOK, property indicates last used table position 
        /// </summary>
        public double[] TabValori { get { return MOD_TabValori; } set { AccettaNuovaTabVal(value); } }


        /// <summary>Values sorted of TabValori: use RendiMediana() to obtain this vector</summary>
        public double[] TabValoriSel { get { return MOD_TabValoriSel; } }


        /// <summary> Stddev for cicle AE . Append element to rebuild </summary>
        public double AEDevStd { get { return MOD_AEDevStd; } }

        /// <summary>Media for cicle AE . Append element to rebuild</summary>
        public double AEMedia { get { return MOD_AEMedia; } }

        /// <summary>Variance for cicle AE. Append element to rebuild</summary>
        public double AEVarianza { get { return MOD_AEVarianza; } }


        #endregion

        #region Metodi

        #region Scansione valore singolo
        /// <summary>Scansiona sequenzialmente una serie di valori e mantiene i risultati</summary>
        public void AEAddElem(double inp_NewElem)
        {
            // The index is advanced first, so the resize check and the write below both use the
            // new element's position.
            MOD_IndUltElemOK++;
            // Must run before the store on the next line; the four tables are grown together so
            // they stay the same length.
            W02_SeServeRidimensionaArray(ref MOD_TabValori, ref MOD_AETabDevStd, ref MOD_AETabMedia, ref MOD_AETabVarianza, MOD_IndUltElemOK);
            MOD_TabValori[MOD_IndUltElemOK] = inp_NewElem;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            // Running statistics are updated from the value just stored; they depend on the sums
            // kept across calls.
            W01_AggiornaProprAE(MOD_TabValori, MOD_IndUltElemOK);
            MOD_AETabDevStd[MOD_IndUltElemOK] = MOD_AEDevStd;
            MOD_AETabMedia[MOD_IndUltElemOK] = MOD_AEMedia;
            MOD_AETabVarianza[MOD_IndUltElemOK] = MOD_AEVarianza;
        }

        /// <summary>Rendi tabella devstd con la lunghezza di AETabMedia</summary>
        public double[] AERendiTabDevStd()
        {
            // Copies only the valid part; with no elements added the result is an empty array.
            double[] TabDevStd = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabDevStd, TabDevStd, MOD_IndUltElemOK + 1);
            return TabDevStd;
        }

        /// <summary>Rendi tabella medie dino a IndexUltElem</summary>
        public double[] AERendiTabMedie()
        {
            double[] TabMedie = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabMedia, TabMedie, MOD_IndUltElemOK + 1);

            return TabMedie;
        }

        /// <summary>Rendi tabella varianze dino a IndexUltElem</summary>
        public double[] AERendiTabVarianza()
        {
            double[] TabVarianza = new double[MOD_IndUltElemOK + 1];
            Array.Copy(MOD_AETabVarianza, TabVarianza, MOD_IndUltElemOK + 1);
            return TabVarianza;
        }

        /// <summary>Reset data about AE and set empty TabValori array</summary>
        public void AEResetEVuota()
        {
            // The running sums must be cleared together with the tables, otherwise the next
            // AEAddElem would carry old totals.
            MOD_TabValori = new double[LEN_TAB];	//array for adding values for cicle aggiungi elem
            MOD_AEMediaSomma = 0;
            MOD_AEVarianzaSomma = 0;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            MOD_AETabDevStd = new double[LEN_TAB];	//array for adding values for cicle aggiungi elem
            MOD_AETabMedia = new double[LEN_TAB];	//array for adding values for cicle aggiungi elem
            MOD_AETabVarianza = new double[LEN_TAB];	//array for adding values for cicle aggiungi elem	
            MOD_IndUltElemOK = -1;

        }


        /// <summary>Accetta una nuova tabella di valori, copiandola, e la considera tutta valida</summary>
        public void AccettaNuovaTabVal(double[] inp_NewTabVal)
        {
            // The caller's array is copied, so later changes to it do not affect this object.
            double[] TabVal = new double[inp_NewTabVal.Length];
            Array.Copy(inp_NewTabVal, TabVal, TabVal.Length);
            MOD_TabValori = TabVal;
            // Every element of the new table is treated as valid, so the count becomes its full
            // length.
            MOD_IndUltElemOK = MOD_TabValori.Length - 1;
            Array.Clear(MOD_TabValoriSel, 0, MOD_TabValoriSel.Length);
            MOD_AEMediaSomma = 0;
            MOD_AEVarianzaSomma = 0;
            for (int k = 0; k <= MOD_IndUltElemOK; k++)
                W01_AggiornaProprAE(MOD_TabValori, k);
        }

        /// <summary>Method RendiDatiAllan to which pass request interval</summary>
        public StructAllan[] RendiDatiAllan(double inp_Interval,
            bool inp_Overlapped = true)
        {
            StructAllan[] StructallanDati = new StructAllan[1];
            // Only the first MOD_IndUltElemOK + 1 values take part, even if TabValori is longer.
            StructallanDati = W10_RendiDatiAllan(TabValori, MOD_IndUltElemOK + 1, inp_Interval, inp_Overlapped);
            return StructallanDati;
        }

        /// <summary>Rendi Devstd tabella inizializzata</summary>
        public double RendiDevStd()
        {
            double RetVal = Math.Sqrt(RendiVarianza());
            return RetVal;
        }

        /// <summary>Rendi media tabella inizializzata </summary>
        public double RendiMedia()
        {
            double RetVal;
            double Acc;
            int i;

            Acc = 0;
            for (i = 0; i <= MOD_IndUltElemOK; i++)
            {
                Acc = Acc + TabValori[i];
            }
            // With no elements the divisor is zero and the result is NaN.
            RetVal = Acc / (MOD_IndUltElemOK + 1);

            return RetVal;
        }

        /// <summary>Rendi media armonica a partire da elementi inizializzati.
        /// </summary>
        public double RendiMediaArmonica()
        {
            double Acc = 0;
            double RetVal;
            int i;

            for (i = 0; i <= MOD_IndUltElemOK; i++)
            {
                // A zero value gives an infinite term; the result then becomes zero.
                Acc += 1 / TabValori[i];
            }
            RetVal = 1 / (Acc / (MOD_IndUltElemOK + 1));
            return RetVal;
        }

        /// <summary>Rendi media geometrica a partire da elementi inizializzati</summary>
        public double RendiMediaGeometrica()
        {
            double RetVal;
            double Acc = 0;
            int i;
            for (i = 0; i <= MOD_IndUltElemOK; i++)
            {
                // Zeros are skipped but still counted in the divisor, and absolute values are
                // used, so { -1, -1 } gives 1. Example: {2, 8} gives 10^((0.301+0.903)/2) = 4.
                if (TabValori[i] != 0)
                {	//anche -1 -1 devo poter restituire media nel caso -1 -1
                    Acc += Math.Log10(Math.Abs(TabValori[i]));
                }
            }
            Acc /= (MOD_IndUltElemOK + 1);
            RetVal = Math.Pow(10, Acc);
            return RetVal;
        }

        /// <summary>Rendi mediana. </summary>
        public double RendiMediana()
        {
            double RetVal = 0;
            int IndiceVal;
            W12_CreaTabValoriSel();
            // Length of the sorted copy is the valid count. Example: 4 values sorted {1,2,3,4}
            // give (2+3)/2 = 2.5; 3 values give the middle one.
            IndiceVal = TabValoriSel.Length / 2;
            if (TabValoriSel.Length % 2 == 0)
            {
                RetVal = (MOD_TabValoriSel[IndiceVal - 1] + MOD_TabValoriSel[IndiceVal]) / 2;
            }
            else
            {
                RetVal = MOD_TabValoriSel[IndiceVal];
            }
            return RetVal;
        }

        /// <summary>Rendi media quadratica. </summary>
        public double RendiMediaQuadratica()
        {
            double RetVal = 0;
            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                RetVal += TabValori[i] * TabValori[i];
            }
            // Root of the mean of squares. Example: {3, 4} gives sqrt((9+16)/2) ≈ 3.54.
            RetVal = Math.Sqrt(RetVal / (MOD_IndUltElemOK + 1));

            return RetVal;
        }

        /// <summary>Rendi la stringa con indicate tutte le statistiche </summary>
        public string RendiProspettoStatistiche(double inp_XDa = 0,
            double inp_XA = 0,
            string inp_Titolo = "",
            bool inp_MostraDati = false,
            int inp_ShifIndElem = 0,
            bool inp_XLogaritmico = false
            )
        {
            string RetVal = W11_RendiProspettoStatistiche(inp_XDa, inp_XA, inp_Titolo, inp_MostraDati, inp_ShifIndElem, inp_XLogaritmico);
            return RetVal;
        }

        /// <summary>Rendi tabella devstd progressiva sulla falsa riga HP53132 e HP59992, opzionalmente in ppb
        /// rispetto alla media</summary>
        public double[] RendiTabDevStd(bool inp_InPpb = true)
        {
            double DeltaVar = 0;
            double Media;
            double RetValElem;
            double acc = 0;
            // Uses the valid count, so the unused tail of a table grown by AEAddElem is not read.
            double[] RetVal = new double[MOD_IndUltElemOK + 1];

            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                acc += TabValori[i];
                Media = acc / (i + 1);
                // Each squared deviation is taken against the mean up to that step, not the final
                // mean.
                DeltaVar += (Media - TabValori[i]) * (Media - TabValori[i]);
                RetValElem = Math.Sqrt(DeltaVar / (i + 1));
                if (inp_InPpb)
                {
                    // Parts per billion of the current mean. Example: stdev 0.001 on mean 10e6
                    // gives 0.1 ppb.
                    RetValElem = 1e9 * RetValElem / Media;
                }
                RetVal[i] = RetValElem;
            }

            return RetVal;
        }

        /// <summary>Differenza tra vettore preso e valuiamo nominale, krlato a Trend in generale</summary>
        public double[] RendiTabErroriDaTabValoriENominale(double inp_ValNominale)
        {
            double[] RetVal = new double[MOD_IndUltElemOK + 1];
            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                RetVal[i] = TabValori[i] - inp_ValNominale;
            }
            return RetVal;
        }

        /// <summary>Media dati a partire dal primo dato riletto... Dino a questo dato</summary>
        public double[] RendiTabMediaDaInizio()
        {
            double Acc = 0;
            double Media;
            double[] RetVal = new double[MOD_IndUltElemOK + 1];

            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                Acc += TabValori[i];
                // Example: {2, 4, 9} gives {2, 3, 5}.
                Media = Acc / (i + 1);
                RetVal[i] = Media;
            }
            return RetVal;
        }

        /// <summary>Rendi tabella media gruppi con indicati numero elementi composti gruppo</summary>
        public double[] RendiTabMedieGruppi(int inp_NumInMed)
        {
            int num;
            double Acc;
            int numAcc;
            int mMin;
            int mMax;
            int nIni;
            int nFin;
            double[] RetVal = new double[MOD_IndUltElemOK + 1];
            // Half window, rounded down: 5 gives 2, so each group covers n-2..n+2. An even size
            // such as 4 gives 2 and the groups then overlap by one element.
            num = inp_NumInMed / 2;	//0 1 num/2
            nIni = num;
            nFin = (MOD_IndUltElemOK + 1) + num;	//0 1 num/2
            // n steps by the group size, so each group's mean is written to all its cells; the
            // last group may be short.
            for (int n = nIni; n < nFin; n = n + inp_NumInMed)
            {
                numAcc = 0;
                Acc = 0;
                mMin = -num;
                for (int m = mMin; m <= num; m++)
                {
                    // The last group is cut at the end of the table and averaged over the elements
                    // actually present.
                    if (n + m >= MOD_IndUltElemOK + 1)
                    {
                        break;
                    }
                    Acc = Acc + TabValori[n + m];		//cerco la MEDIA intorno all'elemento n
                    numAcc = numAcc + 1;
                }
                mMax = num;
                for (int m = mMin; m <= mMax; m++)
                {
                    if (n + m >= MOD_IndUltElemOK + 1)
                    {
                        break;
                    }
                    RetVal[n + m] = Acc / numAcc;
                }
            }

            return RetVal;
        }

        /// <summary>Rende tabella di medie mobili </summary>
        public double[] RendiTabMedieMobili(int inp_NumInMed)
        {
            double[] TabVal = new double[MOD_IndUltElemOK + 1];
            Array.Copy(TabValori, TabVal, MOD_IndUltElemOK + 1);
            double[] RetTabVal = RendiTabMedieMobili(TabVal, inp_NumInMed);
            return RetTabVal;
        }

        /// <summary>Rende tabella di medie mobili centrate su ogni elemento della tabella data</summary>
        public static double[] RendiTabMedieMobili(double[] inp_TabVal, int inp_NumInMed)
        {
            // Half window; the window around n spans n-num..n+num, so an even size behaves like
            // the next odd one.
            int num = inp_NumInMed / 2;
            int numAcc = 0;
            int IndEsce;
            int IndEntra;
            double Acc = 0;
            double[] RetTabVal = new double[inp_TabVal.Length];
            // Pre-loads elements 0..num-1 so that adding n+num at n = 0 completes the first
            // window.
            for (int i = 0; i < num; i++)
            {	//riempio la prima metà della finestra
                Acc += inp_TabVal[i];
                numAcc++;
            }
            for (int n = 0; n < inp_TabVal.Length; n++)
            {	//la finestra scorre di un elemento alla volta
                // The element leaving is the one just before the window's left edge.
                IndEsce = n - num - 1;
                if (IndEsce >= 0)
                {
                    Acc -= inp_TabVal[IndEsce];
                    numAcc--;
                }
                IndEntra = n + num;
                if (IndEntra < inp_TabVal.Length)
                {
                    Acc += inp_TabVal[IndEntra];
                    numAcc++;
                }
                // numAcc shrinks near both ends, so edge values are means of a shorter window.
                // Example: {1,2,3,4} with size 3 gives {1.5, 2, 3, 3.5}.
                RetTabVal[n] = Acc / numAcc;
            }
            return RetTabVal;
        }


        /// <summary>Rendi la varianza della matrice di valori</summary>
        public double RendiVarianza()
        {
            double RetVal;
            double Delta, Acc;
            double Media;

            Media = RendiMedia();

            Delta = 0;
            Acc = 0;
            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                Delta = TabValori[i] - Media;
                Acc = Acc + Delta * Delta;
            }
            // Divides by the count, not count - 1: population variance.
            Acc = Acc / (MOD_IndUltElemOK + 1);
            RetVal = Acc;

            return RetVal;
        }

        /// <summary>Rendi una tabella in cui viene rimosso il contenuto dai quei dati in cui un'altra (tabella guida)
        /// scontiene dati sotto un certo valore </summary>
        public static double[] ST_RendiTabPurgataDaTabGuida(double[] inp_TabDaModif,
            double[] inp_TabGuida,
            double inp_ValGuidaLimite,
            bool inp_OKSoloSeMaggiori = true)
        {
            double[] RetVal = W20_RendiTabPurgataDaTabGuida(
                inp_TabDaModif, inp_TabGuida,
                inp_ValGuidaLimite, inp_OKSoloSeMaggiori);
            return RetVal;
        }

        /// <summary>Rendi tabella in modo che i valori assoluti siano limitati a inp_ValoreLimite, mantenendo il segno</summary>
        public static double[] ST_RendiTabPurgataDaValAssBig(double[] inp_TabDaModif, double inp_ValoreLimite)
        {
            double[] RetVal = W21_RendiTabPurgataDaValAssBig(inp_TabDaModif, inp_ValoreLimite);
            return RetVal;
        }

        /// <summary>Rendi la tabella sostituendo con il limite il valore che fuoriesce dai limiti inp_ValMin inp_ValMax</summary>
        public static double[] ST_RendiTabPurgataDaValFuoriLimiti(double[] inp_TabDaModif, double inp_ValMin, double inp_ValMax)
        {
            double[] RetVal = W22_RendiTabPurgataDaValFuoriLimiti(inp_TabDaModif, inp_ValMin, inp_ValMax);
            return RetVal;
        }

        /// <summary>Rendi media a partire da una tabella di valori in DB. Prima li trasforma in lineari,
        /// poi fa media e poi li trasforma di nuovo in dB.</summary>
        public static double RendiMediaDaTabInDB(double[] inp_TabValDB)
        {
            double[] TabLin = RendiTabDaDBALin(inp_TabValDB);
            double Acc = 0;
            for (int i = 0; i < TabLin.Length; i++)
            {
                Acc = Acc + TabLin[i];
            }
            double valMed = Acc / TabLin.Length;
            // 20·log10, so values are treated as amplitude dB. Example: {0, 20} dB gives linear
            // {1, 10}, mean 5.5, about 14.8 dB.
            double valMedDB = 20 * Math.Log10(valMed);

            return valMedDB;
        }

        /// <summary>Rendi media calcolata su tabella data perla </summary>
        public static double RendiMediaDaTabLin(double[] inp_TabVal)
        {
            double Acc = 0;
            for (int i = 0; i < inp_TabVal.Length; i++)
            {
                Acc = Acc + inp_TabVal[i];
            }
            // An empty table gives 0/0, that is NaN.
            double val = Acc / inp_TabVal.Length;
            return val;
        }

        /// <summary>Rende tabella data in dB trasformata in lineare </summary>
        public static double[] RendiTabDaDBALin(double[] inp_TabValDB)
        {
            double[] RetVal = new double[inp_TabValDB.Length];
            for (int i = 0; i < inp_TabValDB.Length; i++)
            {
                RetVal[i] = Math.Pow(10, inp_TabValDB[i] / 20);
            }
            return RetVal;
        }

        /// <summary>Converte valori lineari in dB della tabella data </summary>
        public static double[] RendiTabDaLinADB(double[] inp_TabVaLin)
        {
            double[] RetVal = new double[inp_TabVaLin.Length];
            for (int i = 0; i < inp_TabVaLin.Length; i++)
            {
                // Zero gives negative infinity and a negative value gives NaN.
                RetVal[i] = 20 * Math.Log10(inp_TabVaLin[i]);
            }
            return RetVal;
        }

        /// <summary>Rendi tabella con medie smorzate calcolate avendo a riferimento
        /// inp_NumElemMedia (attribuisce ad inp_NumElemMedia dei MIN_SER_PUNTI elementi un peso del 95%)
        /// Il calcolo è semplice: Xm(t)=alpha*Xm(t-1)+(1=alpha)*X(t), con alpha = 1-n/INP_SER_PUNTI
        /// per cui (ho verficiato numericamente con MATLAB, è corretta): 
        /// Xm(t)=INP_SER_PUNTI/n+(1=alpha)*Somma(alpha^(k-1)*X(t-k+1), k=1..t)
        /// </summary>
        public static double[] RendiTabMediaSmorzata(double[] inp_TabVal, int inp_NumElemMedia)
        {
            double alpha; //vedi spiegazione nel sommario
            double DenK; //variabile di appoggio costantemente aggiornata in if (k>0) {DenK=DenK * alpha;}
            double Den; //denominatore dell'espressione di cui in sommario
            double Acc;
            double value;

            // Example: inp_NumElemMedia = 14 gives alpha = 0.9. A value of 1 makes alpha negative
            // and it is forced to a tiny positive number.
            alpha = 1 - 1.4 / inp_NumElemMedia;		//1.4 valore calcolato sperimentalmente, si sare può meglio   
            // Keeps alpha strictly between 0 and 1, which the series below needs to stay finite.
            if (alpha <= 0)
            {
                alpha = 0.000000001;		//come stop a HP53132 e HP59992 (calcolo devstd)
            }
            if (alpha >= 1)
            {
                alpha = 0.999;			//patch ptr pubblicazione
            }

            DenK = 1;
            Den = 1;
            Acc = 0;
            double[] RetTabVal = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length; k++)
            {	//spiegazione costruzione serie sotto e no errori
                // Acc = Σ alpha^(k-j)·X(j) and Den = Σ alpha^i over the same terms, so Acc/Den is
                // a normalised weighted mean. The first output always equals the first input.
                Acc = Acc * alpha;
                Acc = Acc + inp_TabVal[k];		//  Serie = <alpha^(k-1) X(k))
                value = Acc / Den;
                RetTabVal[k] = value;
                DenK = DenK * alpha;
                Den = Den + DenK;
            }
            return RetTabVal;
        }

        /// <summary>Rendi tabella con medie smorzate calcolate avendo a riferimento
        /// inp_NumElemMedia dei CNT_VAL_MIN_SER_PUNTI elementi un peso del 95%</summary>
        public static double[] RendiTabMediaSmorzataLOG(double[] inp_TabValDB, int inp_NumElemMedia)
        {
            // Smoothing happens on linear values; converting back to dB afterwards gives a
            // different result from smoothing the dB values directly.
            double[] RetTabVal = RendiTabDaLinADB(
                RendiTabMediaSmorzata(RendiTabDaDBALin(inp_TabValDB), inp_NumElemMedia));
            return RetTabVal;
        }

        #endregion
        #endregion


        #region Metodi Privati (alias workAround)
        //BLOCCO METODI AGGIUNTA ELEMENTI
        /// <summary>Data una tabella di valori di lunghezza generica calcola tutti i contenuti delle colonne MOD_AE...</summary>
        /// <param name="inp_TabVal">Valori originali di partenza</param>
        /// <param name="inp_IndUltElem">Indice dell'ultimo elemento valido</param>
        private void W01_AggiornaProprAE(double[] inp_TabVal, int inp_IndUltElem)
        {
            // Incremental mean: the running sum divided by the count including the new element.
            MOD_AEMediaSomma += inp_TabVal[inp_IndUltElem];
            MOD_AEMedia = MOD_AEMediaSomma / (inp_IndUltElem + 1);
            // The deviation uses the mean as of this step, so the result is a running
            // approximation, not the exact variance of all elements.
            double DifAlQuadStd =
                Math.Abs(inp_TabVal[inp_IndUltElem] - MOD_AEMedia);
            MOD_AEVarianzaSomma += DifAlQuadStd * DifAlQuadStd;
            MOD_AEVarianza =
                MOD_AEVarianzaSomma / (inp_IndUltElem + 1);
            MOD_AEDevStd = Math.Sqrt(MOD_AEVarianza);
        }

        private void W02_SeServeRidimensionaArray(ref double[] io_TabValori, ref double[] io_TabAEDevStd,
            ref double[] io_TabAEMedia, ref double[] io_TabAEVarianza, int inp_IndUltElemOk)
        {
            if (inp_IndUltElemOk >= io_TabValori.Length)
            {//devo ridimenzionare!
                // The new length is twice the index. Example: index 1024 gives 2048 cells, and the
                // element fits at index 1024.
                double[] Somma2 = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabValori, Somma2, io_TabValori.Length);
                io_TabValori = Somma2;
                double[] Somma3 = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabAEDevStd, Somma3, Math.Min(io_TabAEDevStd.Length, Somma3.Length));
                io_TabAEDevStd = Somma3;
                double[] Somma4 = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabAEMedia, Somma4, Math.Min(io_TabAEMedia.Length, Somma4.Length));
                io_TabAEMedia = Somma4;
                double[] Somma5 = new double[2 * inp_IndUltElemOk];
                Array.Copy(io_TabAEVarianza, Somma5, Math.Min(io_TabAEVarianza.Length, Somma5.Length));
                io_TabAEVarianza = Somma5;


            }
        }




        /// <summary>Nuova versione  ... il comportamento è più verosimile a hp53132a </summary>
        private StructAllan[] W10_RendiDatiAllan(double[] inp_TabVal, int inp_LenOkTabVal, double inp_Interval,
            bool inp_Overlapped)
        {
            // Fixed capacity of 1000 results; the loop below produces roughly logarithmic tau
            // steps, far fewer than that for practical lengths.
            StructAllan[] StructAllanTmp = new StructAllan[1000];
            // se 1000 quindi non permetto overflow
            int cnt = 0;
            // Cluster size in samples. Tau is this size times inp_Interval.
            int IndiceSegno = 1; //un indice che si parte da 1 e con il +1 si arriva a 2 del noto algoritmo per cui
            double intervalVar = inp_Interval;
            do
            {
                double AllanVar;
                if (inp_Overlapped)
                {
                    AllanVar = W10A_RendiVarAllanOverlapped(inp_TabVal, inp_LenOkTabVal, IndiceSegno);
                }
                else
                {
                    AllanVar = W10B_RendiVarAllanNormale(inp_TabVal, inp_LenOkTabVal, IndiceSegno);
                }

                StructAllanTmp[cnt].AllanVar = AllanVar;
                StructAllanTmp[cnt].AllanDev = Math.Sqrt(AllanVar);
                StructAllanTmp[cnt].AllanTau = intervalVar;

                // With a variance of zero the logarithms are negative infinity.
                StructAllanTmp[cnt].AllanVarLog = Math.Log10(AllanVar);
                StructAllanTmp[cnt].AllanDevLog = Math.Log10(Math.Sqrt(AllanVar));
                StructAllanTmp[cnt].AllanTauLog = Math.Log10(intervalVar);

                // Grows the cluster by about 9% plus one. Example: 1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
                // 11, 12, 14, ...
                IndiceSegno = (int)(IndiceSegno * 1.090507733) + 1;
                intervalVar = inp_Interval * IndiceSegno;
                cnt += 1;
            } while (IndiceSegno <= (inp_LenOkTabVal / 4));

            //creo tabella del numero corretto di elementi
            StructAllan[] RetVal = new StructAllan[cnt];
            Array.Copy(StructAllanTmp, RetVal, RetVal.Length);
            return RetVal;
        }

        /// <summary>Rendi varianza allan con overlapping </summary>
        /// <param name="inp_NumInCluster">Numero di elementi in ciascuno dei due cluster adiacenti</param>
        private double W10A_RendiVarAllanOverlapped(double[] inp_TabVal, int inp_LenOkTabVal, int inp_NumInCluster)
        {
            double AccPrimo = 0;
            double AccSecondo = 0;
            double SommaDiffQuad = 0;
            int NumDifferenze;

            for (int j = 0; j < inp_NumInCluster; j++)
            {	//somma del primo cluster
                AccPrimo += inp_TabVal[j];
            }
            // Second cluster starts where the first ends, at index inp_NumInCluster.
            for (int j = inp_NumInCluster; j < 2 * inp_NumInCluster; j++)
            {	//somma del secondo cluster, adiacente al primo
                AccSecondo += inp_TabVal[j];
            }

            // Each step first adds the current pair difference, then slides both sums by one: the
            // element leaving the first cluster is i-1, and the boundary element moves from the
            // second cluster to the first.
            for (int i = 1; i < inp_LenOkTabVal - (2 * inp_NumInCluster); i++)
            {	//i due cluster scorrono di un elemento alla volta
                double MediaPrimo = AccPrimo / inp_NumInCluster;
                double MediaSecondo = AccSecondo / inp_NumInCluster;
                SommaDiffQuad += (MediaSecondo - MediaPrimo) * (MediaSecondo - MediaPrimo);
                AccPrimo -= inp_TabVal[i - 1];
                AccPrimo += inp_TabVal[i + inp_NumInCluster - 1];
                AccSecondo -= inp_TabVal[i + inp_NumInCluster - 1];
                AccSecondo += inp_TabVal[i + (2 * inp_NumInCluster) - 1];
            }

            NumDifferenze = inp_LenOkTabVal - (2 * inp_NumInCluster);
            // Sum of squared differences of adjacent cluster means divided by 2·(count - 1), as in
            // the Allan definition.
            double retVal = SommaDiffQuad / (2 * (NumDifferenze - 1));
            return retVal;
        }

        /// <summary>Rendi varianza allan normale, con cluster non sovrapposti</summary>
        private double W10B_RendiVarAllanNormale(double[] inp_TabVal, int inp_LenOkTabVal, int inp_NumInCluster)
        {
            int iStart = 0;         //punto iniziale di conteggio
            int nPasso = inp_NumInCluster;     //valore di passo

            int i = 0;              //contatore per la media dei gruppi
            double stDevSigma = 0;   //valico sigma del cluster
            do
            {	//ciclo per N indipendente, fino a che ci sta
                double PrimoMediaCluster = 0;
                double SecondoMediaCluster;
                // Clusters do not overlap: the pair starting at iStart, then the next pair one
                // cluster further on.
                for (int j = iStart; j < iStart + nPasso; j++)
                {
                    PrimoMediaCluster += inp_TabVal[j];
                }
                PrimoMediaCluster /= nPasso;
                SecondoMediaCluster = 0;
                for (int j = iStart + nPasso; j < iStart + 2 * nPasso; j++)
                {
                    SecondoMediaCluster += inp_TabVal[j];
                }
                SecondoMediaCluster /= nPasso;
                stDevSigma += (SecondoMediaCluster - PrimoMediaCluster) * (SecondoMediaCluster - PrimoMediaCluster);
                iStart += nPasso;
                i++;
            } while (iStart < inp_LenOkTabVal - 2 * nPasso);
            // i is the number of pairs summed, each adding one squared difference.
            double retVal = stDevSigma / (2 * i);
            return retVal;
        }

        /// <summary>Rendi prospetto statistiche </summary>
        /// <param name="inp_XDa">Leggo con quale ascissa inizia la Y</param>
        /// <param name="inp_XA">Leggo con quale ascissa finisce la Y</param>
        /// <param name="inp_Titolo">Titolo stampa statistiche</param>
        /// <param name="inp_MostraDati">Se aggiungere in coda i dati su cui sono calcolate le statistiche</param>
        /// <param name="inp_ShifIndElem">Indici stampa da n=1</param>
        /// <param name="inp_XLogaritmico">Da convertire</param>
        private string W11_RendiProspettoStatistiche(
            double inp_XDa,
            double inp_XA,
            string inp_Titolo,
            bool inp_MostraDati,
            int inp_ShifIndElem,
            bool inp_XLogaritmico)
        {
            StringBuilder SB = new StringBuilder(10000);

            W11A_MettiTestata(inp_Titolo, ref SB);
            W11B_MettiMediaESimili(ref SB);
            // Deciles are printed from 100 elements on and centiles from 1000, so each bin has on
            // average at least 10 elements.
            if (TabValori.Length >= 10 * 10)
            {	//minimo 10 elementi per gruppo
                W11C_MettiProspettoUnQuartile(inp_XDa, inp_XA, 10, ref SB);
            }
            if (TabValori.Length >= 10 * 100)
            {	//minimo 10 elementi per gruppo
                W11C_MettiProspettoUnQuartile(inp_XDa, inp_XA, 100, ref SB);
            }
            if (inp_MostraDati)
            {
                W11Z_AggiungiDatiInTabValori(inp_XDa, inp_XA, inp_ShifIndElem, inp_XLogaritmico, ref SB);
            }
            string RetVal = SB.ToString();

            return RetVal;
        }
        /// <summary>Metto testata</summary>
        private void W11A_MettiTestata(string inp_Titolo, ref StringBuilder io_Testo)
        {
            if (inp_Titolo == "")
            {
                io_Testo.Append("PROSPETTO STATISTICHE" + CRLF);
            }
            else
            {
                io_Testo.Append(inp_Titolo + CRLF);
            }
            io_Testo.Append("Statistiche calcolate su " + string.Format("{0:#,###,###,##0}", TabValori.Length) + " elementi." + CRLF);
            io_Testo.Append("Secondo i dati esaminati, alcune statistiche potrebbero non avere un significato." + CRLF);
            io_Testo.Append(CRLF);
        }
        /// <summary>Metto media varianza e altre statistiche</summary>
        private void W11B_MettiMediaESimili(ref StringBuilder io_Testo)
        {
            io_Testo.Append(string.Format("Media:                {0, -30:0.### ### ### ### #0 E+0}", RendiMedia()) + CRLF);
            io_Testo.Append(string.Format("Deviazione standard:  {0, -30:0.### ### ### ### #0 E+0}", RendiDevStd()) + CRLF);
            io_Testo.Append(string.Format("Varianza:             {0, -30:0.### ### ### ### #0 E+0}", RendiVarianza()) + CRLF);
            io_Testo.Append(CRLF);
            io_Testo.Append(string.Format("Media armonica:       {0, -30:0.### ### ### ### #0 E+0}", RendiMediaArmonica()) + CRLF);
            io_Testo.Append(string.Format("Media geometrica:     {0, -30:0.### ### ### ### #0 E+0}", RendiMediaGeometrica()) + CRLF);
            io_Testo.Append(string.Format("Mediana:              {0, -30:0.### ### ### ### #0 E+0}", RendiMediana()) + CRLF);
            io_Testo.Append(string.Format("Media quadratica:     {0, -30:0.### ### ### ### #0 E+0}", RendiMediaQuadratica()) + CRLF);
            io_Testo.Append(CRLF);
            io_Testo.Append(string.Format("Minimo:               {0, -30:0.### ### ### ### #0 E+0}", TabValori.Take(MOD_IndUltElemOK + 1).Min()) + CRLF);
            io_Testo.Append(string.Format("Massimo:              {0, -30:0.### ### ### ### #0 E+0}", TabValori.Take(MOD_IndUltElemOK + 1).Max()) + CRLF);
            io_Testo.Append(string.Format("Campo di variazione:  {0, -30:0.### ### ### ### #0 E+0}", TabValori.Take(MOD_IndUltElemOK + 1).Max() - TabValori.Take(MOD_IndUltElemOK + 1).Min()) + CRLF);
        }
        /// <summary>Metto prospetto con quantili </summary>
        private void W11C_MettiProspettoUnQuartile(double inp_XDa, double inp_XA, int inp_Ragione,
            ref StringBuilder io_Testo)
        {
            double min = TabValori.Min();
            double amp = TabValori.Max() - min;
            int TotAccMostrato = 0;
            int[] TabQuartili = W13_RendiTabellaQuantili(inp_XDa, inp_XA, inp_Ragione);
            string FrasePartenza;
            string FraseDiTitolo;
            if (inp_Ragione == 10)
            {
                FrasePartenza = "Decile";
                FraseDiTitolo = "FREQUENZE DEI DECILI";
            }
            else if (inp_Ragione == 100)
            {
                FrasePartenza = "Centile";
                FraseDiTitolo = "FREQUENZE DEI CENTILI";
            }
            else
            {
                FrasePartenza = "Quantile";
                FraseDiTitolo = String.Format("FREQUENZE DEI QUANTILI ({0:###,##0})", inp_Ragione);
            }
            io_Testo.Append(CRLF + FraseDiTitolo +
                " (numero, valore da, valore a, frequenza, frequenza cumulata):" + CRLF);
            // Every bin whose count equals the maximum is marked, so ties show MODA more than
            // once.
            int moda = TabQuartili.Max();
            for (int i = 0; i < TabQuartili.Length; i++)
            {
                // Equal-width value bins between min and max, not quantiles in the rank sense.
                double valDa = min + ((amp * i) / TabQuartili.Length);
                double valA = min + ((amp * (i + 1)) / TabQuartili.Length);
                TotAccMostrato += TabQuartili[i];
                io_Testo.Append(String.Format("{0} {1, 4:#,##0}  ", FrasePartenza, i + 1));
                io_Testo.Append(String.Format("Da {0, -25:0.### ### ### ### #0 E+0} ", valDa));
                io_Testo.Append(String.Format("A {0, -25:0.### ### ### ### #0 E+0} ", valA));
                io_Testo.Append(String.Format("{0, 12:####,###,##0}", TabQuartili[i]));
                if (TabQuartili[i] == moda)
                {
                    io_Testo.Append(" MODA ");
                }
                else
                {
                    io_Testo.Append("      ");
                }
                io_Testo.Append(String.Format("{0, 12:####,###,##0}", TotAccMostrato) + CRLF);
            }
        }
        /// <summary>Aggiungo colonna con dati di base </summary>
        private void W11Z_AggiungiDatiInTabValori(double inp_XDa, double inp_XA, int inp_ShifIndElem, bool inp_XLogaritmico,
            ref StringBuilder io_Testo)
        {
            io_Testo.Append(CRLF + CRLF + "Dati su cui sono state calcolate le statistiche:" + CRLF);
            io_Testo.Append("Num.dato                          Ascissa                       Ordinata               Ordinata cresc Num.dato" + CRLF);
            int TabValoriLen = MOD_IndUltElemOK + 1;
            for (int k = 0; k < TabValoriLen; k++)
            {	//mostro valori k da 1 a DimTab
                io_Testo.Append(String.Format("{0, 8:#,###,###,##0}  ", k + inp_ShifIndElem + 1));
                // The abscissa column is written only when at least one bound is non-zero.
                if (inp_XDa != 0 || inp_XA != 0)
                {
                    // Abscissa is spread linearly from inp_XDa to inp_XA; when logarithmic, the
                    // values are treated as exponents of 10. A single element divides by zero.
                    double valX = inp_XDa + k * (inp_XA - inp_XDa) / (TabValoriLen - 1);
                    if (inp_XLogaritmico)
                    {
                        valX = Math.Pow(10, valX);
                    }
                    io_Testo.Append(String.Format("{0, 31:0.### ### ### ### #0 E+0}", valX));
                }
                io_Testo.Append(String.Format("{0, 31:0.### ### ### ### #0 E+0}    ", TabValori[k]));
                // Sorted values and their original indices; these are only filled after
                // RendiMediana has built them.
                io_Testo.Append(String.Format("{0, 25:0.### ### ### ### #0 E+0}", TabValoriSel[k]));
                io_Testo.Append(String.Format("{0, 9:#,###,###,##0} ", TabIndSel[k] + inp_ShifIndElem + 1));
                io_Testo.Append(CRLF);
            }
        }
        /// <summary>Creo tabelle ordinate di appoggio
        /// Crea tabvaloriSel e IndeSel to enable mediana and quantile calculation</summary>
        private void W12_CreaTabValoriSel()
        {
            // A built table is detected from its contents: any non-zero value means it is reused.
            // A table of all zeros is rebuilt each time.
            if (TabValoriSel.Max() != 0 || TabValoriSel.Min() != 0)
            {
                return;
            }
            MOD_TabValoriSel = new double[MOD_IndUltElemOK + 1];
            Array.Copy(TabValori, MOD_TabValoriSel, MOD_IndUltElemOK + 1);
            // Index table length is the full TabValori length while the value copy is the valid
            // count; Array.Sort requires both to match.
            MOD_TabIndSel = new int[TabValori.Length];
            for (int i = 0; i < MOD_TabIndSel.Length; i++)
            { //inizializzo TabInd
                MOD_TabIndSel[i] = i;
            }
            // Sorts the values and moves the indices with them, so TabIndSel keeps each value's
            // original position.
            Array.Sort(MOD_TabValoriSel, MOD_TabIndSel);
        }

        /// <summary>Crea tabella quantili</summary>
        private int[] W13_RendiTabellaQuantili(double inp_XDa, double inp_XA, int inp_Ragione)
        {
            int[] ConteggioElemInQuanto = new int[inp_Ragione];
            double valMin;
            double ampDelRange;

            valMin = TabValori.Min();
            ampDelRange = TabValori.Max() - valMin;
            // Avoids division by zero when all values are equal; every element then falls in bin
            // 0.
            if (ampDelRange == 0)
            {
                ampDelRange = 1;
            }
            for (int i = 0; i <= MOD_IndUltElemOK; i++)
            {
                // Scales by the number of bins, as the labels do; the maximum is put in the last
                // bin. Example: 10 bins, min 0, max 10, value 4.5 gives bin 4.
                int nElem = Math.Min(ConteggioElemInQuanto.Length - 1, (int)Math.Floor((double)ConteggioElemInQuanto.Length * (TabValori[i] - valMin) / ampDelRange));
                ConteggioElemInQuanto[nElem]++;
            }
            return ConteggioElemInQuanto;
        }

        //BLOCCHI DI ALGHORITMI PURGATORE
        /// <summary>(alias 2) do a table (inp_TabDaModif) that depends on another table (inp_TabGuida), return puried (x reference with previous value) table
        /// input, if a certain value it's under inp_ValmIn or over inp_ValMax a ronund element</summary>
        private static double[] W20_RendiTabPurgataDaTabGuida(
            double[] inp_TabDaModif,
            double[] inp_TabGuida,
            double inp_ValGuidaLimite,
            bool inp_OKSoloSeMaggiori)
        {
            double[] RetVal = new double[inp_TabDaModif.Length];	//tabella da restituire
            // Starts at the first index whose guide value does not pass, and that element is the
            // one repeated until a failing element is found.
            int nRipeti = 0;		//indica da quale elemento devo ripetere per il criterio esposto
            for (int i = 0; i < inp_TabDaModif.Length; i++)
            {	//metto nRipeti al primo elemento che non passa la condiz in tabGuida
                if (!W20A_RendiSeElemTabGuidaOK(inp_TabGuida, i, inp_ValGuidaLimite, inp_OKSoloSeMaggiori))
                {
                    nRipeti = i;	//agirò sull'elemento dt
                    break;
                }
            }
            for (int i = 0; i < inp_TabDaModif.Length; i++)
            {	//lettura e azione sequenziale
                // Where the guide passes, the output repeats the last held value; where it fails,
                // the input value is copied and becomes the new held value.
                if (W20A_RendiSeElemTabGuidaOK(inp_TabGuida, i, inp_ValGuidaLimite, inp_OKSoloSeMaggiori))
                {
                    RetVal[i] = inp_TabDaModif[nRipeti];
                    continue;	//in pratica non faccio nulla e continuo a leggere da RetTab
                }
                //if arrivo qui Trovai un elemento selezionato per essere trasformato (prima sostituzione
                RetVal[i] = inp_TabDaModif[i];
                nRipeti = i;
            }
            return RetVal;
        }

        /// <summary>Rello di lavoro guida su TabGuida</summary>
        private static bool W20A_RendiSeElemTabGuidaOK(double[] inp_TabGuida, int inp_k, double inp_ValGuidaLimite, bool inp_OKSoloSeMaggiori)
        {
            bool RetVal = false;
            // Past the end of a shorter guide the values are kept as they are.
            if (inp_k >= inp_TabGuida.Length)
            {
                return RetVal;
            }
            if (inp_OKSoloSeMaggiori)
            {
                if (inp_TabGuida[inp_k] >= inp_ValGuidaLimite)
                {
                    RetVal = true;
                }
                return RetVal;
            }

            if (inp_TabGuida[inp_k] <= inp_ValGuidaLimite)
            {
                RetVal = true;
            }
            return RetVal;
        }


        /// <summary> Replaces abs value over inp_ValoreLimite with the limit, keeping the sign
        /// Era Rendi_TabPurgataDaValAssBig! </summary>
        private static double[] W21_RendiTabPurgataDaValAssBig(double[] inp_TabDaModif, double inp_ValoreLimite)
        {

            System.Diagnostics.Trace.Assert(inp_ValoreLimite > 0, "GT_STAT W21_... inp_ValoreLimite deve essere maggiore di zero");
            double[] RetVal = new double[inp_TabDaModif.Length];
            for (int i = 0; i < inp_TabDaModif.Length; i++)
            {

                if ((Math.Abs(inp_TabDaModif[i]) > inp_ValoreLimite))
                {
                    // Math.Sign keeps the sign. Example: limit 5, value -7 gives -5.
                    RetVal[i] = Math.Sign(inp_TabDaModif[i]) * inp_ValoreLimite;
                }
                else
                {
                    RetVal[i] = inp_TabDaModif[i];
                }
            }
            return RetVal;
        }

        /// <summary> Replaces Value over or under limits with the limit </summary>
        private static double[] W22_RendiTabPurgataDaValFuoriLimiti(double[] inp_TabDaModif, double inp_ValMin, double inp_ValMax)
        {
            System.Diagnostics.Trace.Assert(inp_ValMin != 0 || inp_ValMax != 0, "GT_STAT W22_... inp_ValMin e inp_ValMax devono essere diversi tra loro");
            double[] RetVal = new double[inp_TabDaModif.Length];
            for (int i = 0; i < inp_TabDaModif.Length; i++)
            {

                // The minimum is checked first, so if inp_ValMin > inp_ValMax, values below the
                // minimum get inp_ValMin.
                if (inp_TabDaModif[i] < inp_ValMin)
                {
                    RetVal[i] = inp_ValMin;
                }
                else
                {
                    if (inp_TabDaModif[i] > inp_ValMax)
                    {
                        RetVal[i] = inp_ValMax;
                    }
                    else
                    {
                        RetVal[i] = inp_TabDaModif[i];
                    }
                }
            }

            return RetVal;
        }
        #endregion
    }
}
