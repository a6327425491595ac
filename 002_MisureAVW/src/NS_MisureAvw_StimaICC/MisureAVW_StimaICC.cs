using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using NS_MisureAvw_Common;

namespace NS_MisureAvw_StimaICC
{
    /// <summary>
    /// Estimates the short-circuit current from the voltage and current steps that occur when the
    /// load switches between high and low current. The limits are static, so they carry over from
    /// one run to the next.
    /// </summary>
    class MisureAvw_StimaICC
    {
        const string CRLF = "\r\n";
        /// <summary>
        /// Smallest current step between two measurements that can yield an estimate. It is also
        /// the threshold used in the final calculation.
        /// </summary>
        const double DELTA_I_MIN = 1.0;        // rip. min. tra 2 misure successive
        const double DELTA_V_MIN = 0.5;        // rip. min. tra 2 misure successive
        const double MAX_CORR_ALTA = 100.00;   // il max che si puo' dare per il minLim della corrente alta 
        const double MAX_CORR_BASSA = 1.00;    // il max che si puo' dare per il limite della corrente bassa
        const double MIN_CORR_ALTA = 1;        // il min che si puo' dare per il minLim della corrente alta 
        const double MIN_CORR_BASSA = 0.00;    // il min che si puo' dare per il limite della corrente bassa
        /// <summary>
        /// Starts at ten times the allowed maximum. The setter can never produce this value, so B3
        /// reads "above MAX_CORR_ALTA" as "high limit never set".
        /// </summary>
        static double MOD_LimMinCorrAlta = MAX_CORR_ALTA * 10;
        static double MOD_LimMaxCorrBassa = 0.0;    // A limite corrente bassa max
        /// <summary>
        /// Holds the cos phi of the latest high-current sample. Low-current samples then reuse the
        /// power factor of the load that caused the step.
        /// </summary>
        static double MOD_A1C_SaveCosFi = 1;
        const int NUM_MIN_MISURE = 100;        // num min di misure richiesto x calcolare la icc
        const double TENS_DI_RETE_NOM = 230.0; // V di rete nominale

        static double LimMinCorrAlta
        {
            get { return MOD_LimMinCorrAlta; }
            // Out-of-range values are dropped without notice and the previous limit stays.
            set { if ((value >= MIN_CORR_ALTA) && (value <= MAX_CORR_ALTA)) { MOD_LimMinCorrAlta = value; } }
        }

        static double LimMaxCorrBassa
        {
            get { return MOD_LimMaxCorrBassa; }
            // The low limit must stay below half of the high limit. The high limit must therefore
            // be set first, or a valid low value can be rejected against the old high limit.
            set { if ((value >= MIN_CORR_BASSA) && (value <= MAX_CORR_BASSA) && (value < MOD_LimMinCorrAlta / 2)) { MOD_LimMaxCorrBassa = value; } }
        }

        public static string RendiProspettoStimeICC(NS_MisureAvw_Common.DatiMis[] inp_TabMisure, int inp_IndUltElemTabMis)
        {
            return B_RendiProspettoStimeICC(A_RendiStimeCorrenteCC(inp_TabMisure, inp_IndUltElemTabMis));
        }




        public static DatiPerICC[] RendiStimeICC(NS_MisureAvw_Common.DatiMis[] inp_TabMisure, int inp_IndUltElemTabMis)
        {
            return A_RendiStimeCorrenteCC(inp_TabMisure, inp_IndUltElemTabMis);
        }




        static DatiPerICC[] A_RendiStimeCorrenteCC(NS_MisureAvw_Common.DatiMis[] inp_TabMisure, int inp_IndUltElemTabMis)
        {
            // Fewer than NUM_MIN_MISURE cycles returns null, and the report turns null into a
            // retry message.
            if (inp_IndUltElemTabMis < NUM_MIN_MISURE) return null;


            // copia in TabMis solo i dati necessari
            DatiMis[] tabmisure = new DatiMis[inp_IndUltElemTabMis + 1];
            // Works only on elements 0..inp_IndUltElemTabMis. The later statistics use
            // tabmisure.Length as the real count.
            Array.Copy(inp_TabMisure, 0, tabmisure, 0, tabmisure.Length);

            // ....A0_ imposta i limiti di corrente alta e bassa
            A0_ImpostaLimitiCorrente(tabmisure);
            // If the band between low and high current is under DELTA_I_MIN, no clean step can
            // pass the later checks.
            if (LimMinCorrAlta - LimMaxCorrBassa < DELTA_I_MIN) return null;

            // ....A1_ costruisce la tabella con delta I, delta V  alta e bassa con relativi valori di tension e current
            DatiPerICC[] tabdaticc = A1_RendiTabDatiPerICC(tabmisure);
            if (tabdaticc == null) return null;


            // ....A2_ aggiunge la stima della Icc nella tabella con delta I, delta V  alta e bassa con relativi valori di tension e corrente ed ora cosfi
            A2_CalcolaStimaICC(ref tabdaticc);
            return tabdaticc;
        }





        /// <summary>
        /// The high limit is asked for and applied before the low limit. The low setter checks
        /// against the current high limit.
        /// </summary>
        static void A0_ImpostaLimitiCorrente(DatiMis[] inp_TabMisure)
        {
            double proptempvaltemp = 0.0;

            // calcola la media delle correnti alte
            double valcorrentemedia  = A0A_RendiMediaCorrAlte(inp_TabMisure);
            // se utente accetta valore calcolato aggiorna i limiti
            proptempvaltemp = A0D_RendiLimiteCorrAltaConOkUtente(valcorrentemedia, true);
            // se ha dato accettato il valore calcolato allora aggiorna limiti
            if (proptempvaltemp > 0) { LimMinCorrAlta = proptempvaltemp; }



            // calcola la media delle corrente basse
            valcorrentemedia = A0B_RendiMediaCorrBasse(inp_TabMisure);
            // se utente accetta valore calcolato aggiorna i limiti
            proptempvaltemp = A0E_RendiLimiteCorrBassaConOkUtente(valcorrentemedia, false);
            // se ha dato accettato il valore calcolato allora aggiorna limiti
            if (proptempvaltemp > 0) { LimMaxCorrBassa = proptempvaltemp; }
        }






        /// <summary>
        /// Proposes the high-current limit from the upper part of the sorted currents.
        /// </summary>
        static double A0A_RendiMediaCorrAlte(DatiMis[] inp_TabMisure)
        {
            // mette in TabValCorrAlte un buon 10 valori corrente elevati (senza gli 3 piu' alti) e calcola la media delle stime
            double[] tabcorentivuota = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiTabValori(inp_TabMisure.Length - 1, inp_TabMisure, NS_MisureAvw_Common.EnumTipoMisura.tipoCorr, 0);
            Array.Sort<double>(tabcorentivuota);

            // With L samples, indini = L - 13 and the copied length is L - indini - 3 = 10. This
            // takes the 10 values just below the top 3, so a few outlier peaks are skipped.
            int indini = inp_TabMisure.Length - 10 - 3;
            double[] tabvalcorentialte = new double[inp_TabMisure.Length - indini - 3];
            Array.Copy(tabcorentivuota, indini, tabvalcorentialte, 0, tabvalcorentialte.Length);

            // Applies a 5% margin below the mean, so typical high samples clear the limit.
            // Example: a mean of 20 A proposes 19 A.
            double media = 0.95 * ALRALIA.GT_STAT.RendiMediaDaTabLin(tabvalcorentialte); 
            return media;
        }

        /// <summary>
        /// Proposes the low-current limit from the lower part of the sorted currents.
        /// </summary>
        static double A0B_RendiMediaCorrBasse(DatiMis[] inp_TabMisure)
        {
            // mette in una tabella 10 valori corrente bassi (senza i 2 piu' bassi) e calcola la media delle stime
            double[] tabcorentivuota = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiTabValori(inp_TabMisure.Length - 1, inp_TabMisure, NS_MisureAvw_Common.EnumTipoMisura.tipoCorr, 0);
            Array.Sort<double>(tabcorentivuota);

            double[] tabvalcorentialte = new double[13 - 3];
            // Skips the 2 lowest values and takes the next 10 (indices 2..11).
            Array.Copy(tabcorentivuota, 2, tabvalcorentialte, 0, tabvalcorentialte.Length);

            // Applies a 15% margin above the mean. Example: a mean of 0.20 A proposes 0.23 A.
            double media = 1.15 * ALRALIA.GT_STAT.RendiMediaDaTabLin(tabvalcorentialte);
            return media;
        }







        static double A0D_RendiLimiteCorrAltaConOkUtente(double inp_ValProposto, bool inp_LimAlto)
        {
            double propostaval = inp_ValProposto;

            double resvaldaInputBox;
            string strInputBox;
            // chiede conferma all'utente se utilizzare il valore calcolato oppure utilizzare quello proposto
            strInputBox = Microsoft.VisualBasic.Interaction.InputBox("Limite min. corrente alta (minimo OK)", "VALORE LIMITE MINIMO CORRENTE ALTA", propostaval.ToString());
            // Cancel returns an empty string. TryParse then fails, so cancelling keeps the
            // proposed value after the message.
            if (double.TryParse(strInputBox, out resvaldaInputBox))
            {
                // Only the typed value is range-checked here. A computed proposal outside the
                // range is returned as is, and the property setter then ignores it.
                if ((resvaldaInputBox >= MIN_CORR_ALTA) && (resvaldaInputBox <= MAX_CORR_ALTA))
                {
                    propostaval = resvaldaInputBox;
                }
                else
                {
                    string msg;
                    msg = "Valore inserito fuori dai limiti (";
                    msg = msg + MIN_CORR_ALTA.ToString() + " - " + MAX_CORR_ALTA.ToString() + "), si prende " + propostaval.ToString();
                    System.Windows.Forms.MessageBox.Show(msg, "ERRORE VALORE LIMITE CORRENTE ALTA", System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Valore inserito non numerico, si prende " + propostaval.ToString(),"ERRORE VALORE LIMITE CORRENTE ALTA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                
            }
            return propostaval;
        }

        static double A0E_RendiLimiteCorrBassaConOkUtente(double inp_ValProposto, bool inp_LimAlto)
        {
            double propostaval = inp_ValProposto;

            double resvaldaInputBox;
            string strInputBox;
            // chiede conferma all'utente se utilizzare il valore calcolato oppure utilizzare quello proposto
            strInputBox= Microsoft.VisualBasic.Interaction.InputBox("Limite max. corrente bassa (massimo OK)", "VALORE LIMITE MASSIMO CORRENTE BASSA", propostaval.ToString());
            if (double.TryParse(strInputBox, out resvaldaInputBox))
            {
                // A typed value within 0..1 A can still be refused by the setter if it is not
                // below half the high limit.
                if ((resvaldaInputBox >= MIN_CORR_BASSA) && (resvaldaInputBox <= MAX_CORR_BASSA))
                {
                    propostaval = resvaldaInputBox;
                }
                else
                {
                    string msg;
                    msg = "Valore inserito fuori dai limiti (";
                    msg = msg + MIN_CORR_BASSA.ToString() + " - " + MAX_CORR_BASSA.ToString() + "), si prende " + propostaval.ToString();
                    System.Windows.Forms.MessageBox.Show(msg, "ERRORE VALORE LIMITE CORRENTE BASSA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Valore inserito non numerico, si prende " + propostaval.ToString(), "ERRORE VALORE LIMITE CORRENTE BASSA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }
            return propostaval;
        }




        /// <summary>
        /// Scans the samples as a two-state machine, low or high. Each crossing from one level to
        /// the other yields one candidate step. Samples between the two limits change nothing.
        /// </summary>
        static DatiPerICC[] A1_RendiTabDatiPerICC(DatiMis[] inp_TabMisure)
        {
            // usando la tabella delle misure costruisce una tabella con delta I, delta V  alta e bassa con relativi valori di tension e current

            int indelem = -1;                   // indice nella tabella di output
            // Fixed capacity of 10000 steps. A1A writes without a bounds check, so more valid
            // steps than this would overrun the table.
            DatiPerICC[] tabdaticc = new DatiPerICC[10000];   // se ci sono piu' di 10000 salti non calcola la icc tanto intanto sul circuito sono in corso troppe variazioni di stato
            // k0 is the latest sample index at the current level. -999 marks "no level seen yet",
            // so A1A skips the first crossing.
            int k0 = -999;                    //  indice nella tabella delle misure, indica il livello fatto di corrente alta o bassa, azzerato all'inizio
            // The scan starts in the low state, so the first high sample counts as a crossing.
            bool livprecalto = false;         // indica che il precedente livello di corrente era alto


            for (int k = 0; k < inp_TabMisure.Length; k++)
            {
                // salva il cosfi se cicliamo con corrente alta
                if (inp_TabMisure[k].Corr >= LimMinCorrAlta) MOD_A1C_SaveCosFi = inp_TabMisure[k].CosFi;
                // aggiorna il cosfi nell'ultimo elemento 
                if (indelem >= 0) tabdaticc[indelem].CosFi = MOD_A1C_SaveCosFi;


                //--------------------------------case corrente precedente alta
                if (livprecalto)
                {
                    //--------------------------------case misura corrente bassa arrivata
                    if (inp_TabMisure[k].Corr <= LimMaxCorrBassa)
                    {
                        //--------------------------------case paragona ultimo livello alto e misura corrente bassa in arrivo
                        A1A_AggiornaSeOK(inp_TabMisure, k, k0, livprecalto, ref indelem, ref tabdaticc);
                        // The step is measured from the last sample of the old level to the first
                        // sample of the new level. k0 moves to k even when A1A rejected the step.
                        livprecalto = !livprecalto;
                        k0 = k;
                    }
                    //--------------------------------case misura corrente alta arrivata
                    else if (inp_TabMisure[k].Corr >= LimMinCorrAlta)
                    {
                        // aggiorna indice dove va il nuovo livello alto
                        k0 = k;
                    }

                }

                //--------------------------------case corrente precedente bassa
                else
                {
                    //--------------------------------case misura corrente alta arrivata
                    if (inp_TabMisure[k].Corr >= LimMinCorrAlta)
                    {
                        //--------------------------------case paragona ultimo livello bas e misura corrente alta in arrivo
                        A1A_AggiornaSeOK(inp_TabMisure, k, k0, livprecalto, ref indelem, ref tabdaticc);
                        livprecalto = !livprecalto;
                        k0 = k;
                    }
                    //--------------------------------case misura corrente bassa arrivata
                    else if (inp_TabMisure[k].Corr <= LimMaxCorrBassa)
                    {
                        // aggiorna indice dove va il nuovo livello basso
                        k0 = k;
                    }

                    // esce quando la tabella di output e' piena
                    if (indelem >= tabdaticc.Length) break;
                }
            }

            // Returns null when no step passed the checks, and a trimmed copy of exactly indelem +
            // 1 elements otherwise.
            if (indelem >= 0)
            {
                tabdaticc = PrinoVel.GT_Array.RendiPreserveArrayGenRedim<DatiPerICC>(tabdaticc, indelem + 1);
            }
            else
            {
                tabdaticc = null;
            }
            return tabdaticc;

        }



        /// <summary>
        /// io_KPrec and io_LivPrecAlto are passed by value. Only the index and the table are
        /// updated for the caller.
        /// </summary>
        static void A1A_AggiornaSeOK(DatiMis[] inp_TabMisure, int inp_K, int io_KPrec, bool io_LivPrecAlto, ref int io_Ind1ElemFree, ref DatiPerICC[] io_TabDatiICC)

        {
            if (io_KPrec < 0) return; // non ha fatto vedere stati di alta e bassa corrente

            

            // nel caso abbia provocato scatti farebbe vedere delta V =0 quindi lo evito
            if (Math.Abs(inp_TabMisure[inp_K].Tens - inp_TabMisure[io_KPrec].Tens) < DELTA_V_MIN) return;

            // se il delta I e' troppo piccolo lo evito
            if (Math.Abs(inp_TabMisure[inp_K].Corr - inp_TabMisure[io_KPrec].Corr) < DELTA_I_MIN) return;

            // se e' tutto OK e' arrivato dove deve arrivare
            // aggiunge un elemento e lo aggiorna
            io_Ind1ElemFree++;

            // The deltas keep their sign. A high-to-low step gives negative DeltaI and usually
            // positive DeltaV, so A2 takes the absolute value.
            io_TabDatiICC[io_Ind1ElemFree].DeltaI = inp_TabMisure[inp_K].Corr - inp_TabMisure[io_KPrec].Corr;
            io_TabDatiICC[io_Ind1ElemFree].DeltaV = inp_TabMisure[inp_K].Tens - inp_TabMisure[io_KPrec].Tens;

            io_TabDatiICC[io_Ind1ElemFree].Tens = inp_TabMisure[inp_K].Tens;
            io_TabDatiICC[io_Ind1ElemFree].Corr = inp_TabMisure[inp_K].Corr;

            if (inp_TabMisure[inp_K].Corr >= LimMinCorrAlta) MOD_A1C_SaveCosFi = inp_TabMisure[inp_K].CosFi;
            io_TabDatiICC[io_Ind1ElemFree].CosFi = MOD_A1C_SaveCosFi;

            io_TabDatiICC[io_Ind1ElemFree].TimeDaUR = inp_TabMisure[inp_K].TimeDaUR;


        }


        /// <summary>
        /// Impedance = DeltaV / DeltaI, and Icc = V * cosfi / impedance. Example: DeltaV = -2 V and
        /// DeltaI = 10 A give 0.2 ohm, then 230 * 0.9 / 0.2 = 1035 A.
        /// </summary>
        static void A2_CalcolaStimaICC(ref DatiPerICC[] io_TabDatiICC)
        {
            // calcola la Icc
            for (int k = 0; k < io_TabDatiICC.Length; k++)
            {
                double xmin = io_TabDatiICC[k].DeltaV / io_TabDatiICC[k].DeltaI;    // ohm
                // Steps not strictly above DELTA_I_MIN keep StimaICC at its default value, and B2
                // prints them without an estimate.
                if (Math.Abs(io_TabDatiICC[k].DeltaI) > DELTA_I_MIN)
                {
                    // Uses the measured voltage, but never less than the 230 V nominal.
                    double tens4stima_V= io_TabDatiICC[k].Tens > TENS_DI_RETE_NOM ? io_TabDatiICC[k].Tens : TENS_DI_RETE_NOM;
                    io_TabDatiICC[k].StimaICC = tens4stima_V * io_TabDatiICC[k].CosFi / xmin;
                    
                    io_TabDatiICC[k].StimaICC = Math.Abs(io_TabDatiICC[k].StimaICC);
                }
            }
        }





        /// <summary>
        /// The OK band and the mean use the central part of the sorted estimates. Entries without
        /// an estimate still take part in the sort.
        /// </summary>
        static string B_RendiProspettoStimeICC(DatiPerICC[] inp_TabDatiICC)
        {
            // costruisce il prospetto testuale delle stime
            string str = "";

            str=B1_RendiTestoMinihelp();
            if (inp_TabDatiICC == null)
            {
                str += CRLF;
                // B3 is only reached with null here, so its first message always applies.
                str += B3_RendiCommentoErrori(inp_TabDatiICC);
                return str;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(str);

            double minstimaok = BW11_RendiMinStimaOK(inp_TabDatiICC);
            double maxstimaok = BW22_RendiMaxStimaOK(inp_TabDatiICC);

            for (int k = 0; k < inp_TabDatiICC.Length; k++)
            {
                str = B2_RendiRigaSingolaStima(inp_TabDatiICC[k]);
                // Marks the rows that fall inside the trimmed band used for the mean.
                if (inp_TabDatiICC[k].StimaICC>= minstimaok && inp_TabDatiICC[k].StimaICC <= maxstimaok)
                {
                    str += " OK";
                }
                str += CRLF;
                sb.Append(str);
            }

            sb.Append(B4_RendiStimaMedia(inp_TabDatiICC));

            return sb.ToString();

        }



        static string B1_RendiTestoMinihelp()
        {

            string str = "";
            str = str + "Prima di stimare la Icc fai almeno " + NUM_MIN_MISURE.ToString() + " cicli di misura. " + CRLF;

            str += "Circa meta' del tempo con corrente a zero (o bassa) e l'altra meta' con corrente alta. " + CRLF;
            str += "L'alternanza tra corrente bassa e alta dev'essere ogni 5 / 10 cicli di misura. " + CRLF;
            str += "Ad ogni alternanza si fara' una misura. " + CRLF;

            str = str + "La corrente deve oscillare tra meno di " + LimMaxCorrBassa.ToString("##0.00") + " A e piu' di " + LimMinCorrAlta.ToString("##0.00") + " A. " + CRLF;
            str = str + "La corrente a riposo NON deve superare " + DELTA_I_MIN.ToString("##0.00") + " A." + CRLF;

            str = str + "Il delta di corrente deve superare " + DELTA_I_MIN.ToString() + " A." + CRLF;
            str = str + "Il delta di tensione deve superare " + DELTA_V_MIN.ToString() + " V." + CRLF;

            str += "Ignora i valori troppo diversi dagli altri. " + CRLF;

            str += CRLF;
            return str;
        }

        static string B2_RendiRigaSingolaStima(DatiPerICC inp_DatiICC)
        {

            string str = "";
            str = str + "Sec " + string.Format("{0, -6:##,##0} ", inp_DatiICC.TimeDaUR);
            str = str + "V = " + string.Format("{0, -6:##0.0} ", inp_DatiICC.Tens);
            str = str + "I = " + string.Format("{0, -6:##0.00} ", inp_DatiICC.Corr);
            str = str + "CosFi = " + string.Format("{0, -6:0.000} ", inp_DatiICC.CosFi);
            if (inp_DatiICC.StimaICC > 0)
            {
                str = str + "Delta I = " + string.Format("{0, -6:##0.0} ", inp_DatiICC.DeltaI);
                str = str + "Delta V = " + string.Format("{0, -6:##0.0} ", inp_DatiICC.DeltaV);
                str += "  --> ";
                str = str + "STIMA ICC = " + string.Format("{0, 7:###,##0} A ", inp_DatiICC.StimaICC);
            }
            return str;

        }



        static string B3_RendiCommentoErrori(DatiPerICC[] inp_TabDatiICC)
        {
            string str = "";
            // A table shorter than NUM_MIN_MISURE steps is also treated as too few cycles, even
            // when estimates exist.
            if ((inp_TabDatiICC == null) || ((inp_TabDatiICC.Length < NUM_MIN_MISURE)))
            {
                str = str + "Riprova: hai fatto meno di " + NUM_MIN_MISURE.ToString() + " cicli di misura. " + CRLF;
                return str;
            }
            if (LimMinCorrAlta > MAX_CORR_ALTA)
            {
                str += "Riprova: minimo valore per considerare la corrente alta non calcolato. " + CRLF;
                str += "Forse non c'è stata alternanza di corrente tra alta e bassa. ";
                return str;
            }
            if (inp_TabDatiICC == null)
            {
                str = str + "Riprova: non ho trovato salti di corrente tra meno di " + LimMaxCorrBassa.ToString("##0.00") + " A";
                str = str + " e più di " + LimMinCorrAlta.ToString("###,###,##0.00") + " A. ";
                return str;
            }
            return str;
        }


        static string B4_RendiStimaMedia(DatiPerICC[] inp_TabDatiICC)
        {
            int num = 0;
            double somma = 0;

            string str;
            double minstimaok = BW11_RendiMinStimaOK(inp_TabDatiICC);
            double maxstimaok = BW22_RendiMaxStimaOK(inp_TabDatiICC);

            // somma le stime
            for (int k = 0; k < inp_TabDatiICC.Length; k++)
            {
                if (inp_TabDatiICC[k].StimaICC >= minstimaok && inp_TabDatiICC[k].StimaICC <= maxstimaok)
                {
                    somma += inp_TabDatiICC[k].StimaICC;
                    num++;
                }
            }

            // num is at least 1 whenever the table is non-empty, because the band bounds are
            // themselves elements of the table.
            double media = somma / num;
            str = CRLF;
            // The bounds drop 20% at each end, which leaves the central 60%. Equal estimates at a
            // bound are all included.
            str = str + "Media stime del 60% centrale = " + media.ToString("###,##0") + CRLF;
            str = str + "Prese " + num.ToString() + " stime da ";
            str = str + minstimaok.ToString("###,##0") + " A fino a " + maxstimaok.ToString("###,##0") + " A. " + CRLF;
            return str;

        }



        static double BW11_RendiMinStimaOK(DatiPerICC[] inp_TabDatiICC)
        {
            // Example: 10 estimates give indmin = 2 and indmax = 7, so sorted positions 2..7 form
            // the band (6 values).
            int indmin= (int)(0.20 * inp_TabDatiICC.Length);
            double[] tabdati= BW33_RendiTabStimeCrescenti(inp_TabDatiICC);
            return (tabdati[indmin]);

        }


        static double BW22_RendiMaxStimaOK(DatiPerICC[] inp_TabDatiICC)
        {
            int indmin = (int)(0.20 * inp_TabDatiICC.Length);
            int indmax = inp_TabDatiICC.Length - indmin - 1;
            double[] tabdati = BW33_RendiTabStimeCrescenti(inp_TabDatiICC);
            return (tabdati[indmax]);

        }

        static double[] BW33_RendiTabStimeCrescenti(DatiPerICC[] inp_TabDatiICC)
        {
            double[] tabstime = new double[(inp_TabDatiICC.Length)];
            for (int k = 0; k < inp_TabDatiICC.Length; k++)
            {
                tabstime[k]= inp_TabDatiICC[k].StimaICC;
            }
            Array.Sort(tabstime);
            return tabstime;
        }

    }
}
