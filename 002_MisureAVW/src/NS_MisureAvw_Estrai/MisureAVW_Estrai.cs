/*
 * Turns DatiMis measurement records into plain double values chosen by an EnumTipoMisura.
 * RendiValMisura reads one record, and RendiTabValori reads a run of records into an array. Both
 * public entry points go through W02_RendiValoreDaDatiMis, a switch that maps each measurement
 * kind (plain, MedUR, Min, Max) to one DatiMis field. RendiTabValori can also overwrite the first
 * entries of the array with a later entry, so a chart built from it does not start with an
 * oversized Y range. The class holds no state, so calls can come in any order.
 */
using System.Diagnostics;
using NS_MisureAvw_Common;
using NS_MisureAvw_Nomi;

namespace NS_MisureAvw_Estrai
{
    /// <summary>
    /// Stateless helper: every member is static and works only on its arguments.
    /// </summary>
    class MisureAvw_Estrai
    {
        //------------------------
        // #######   PUBBLICHE
        //------------------------

        public static double[] RendiTabValori(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, EnumTipoMisura inp_TipoMisVoluta, int inp_NumDaSpianare = 0)
        {
            // inp_IndUltElemTabMis is the index of the last record to read, not a count.
            // inp_NumDaSpianare defaults to 0, which turns the start-of-table flattening off.
            return A_RendiTabValori(inp_IndUltElemTabMis, inp_TabMis, inp_TipoMisVoluta, inp_NumDaSpianare);
        }

        public static double RendiValMisura(DatiMis inp_DatiMis, EnumTipoMisura inp_TipoMisVoluta)
        {
            // Uses the same field selection as each entry of RendiTabValori, so a single reading
            // and a table entry of the same kind always agree.
            return W02_RendiValoreDaDatiMis(inp_DatiMis,  inp_TipoMisVoluta);
        }

        //------------------------
        // #######    PRIVATE
        //------------------------

        private static double[] A_RendiTabValori(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, EnumTipoMisura inp_TipoMisVoluta, int inp_NumDaSpianare)
        {
            // Sized as last index + 1, so index 9 gives 10 entries and an index of -1 gives an
            // empty array. Records after the last index are ignored, but inp_TabMis must hold at
            // least inp_IndUltElemTabMis + 1 records or the loop throws IndexOutOfRangeException.
            double[] W_TabRit = new double[inp_IndUltElemTabMis + 1];

            for (int W_i = 0; W_i <= inp_IndUltElemTabMis; W_i++)
            {
                // Each entry is taken from the record at the same position, and kinds not handled
                // by the switch come back as 0.
                W_TabRit[W_i] = W02_RendiValoreDaDatiMis(inp_TabMis[W_i],
                                                         inp_TipoMisVoluta);
            }

            // Spianamento iniziale: copia il primo valore accettabile nelle entry d'inizio per  
            // evitare l'inizializzazione del grafico troppo ampia in Y
            if (inp_NumDaSpianare > 0 &&
                inp_NumDaSpianare < (inp_IndUltElemTabMis / 5)) 
            {
                // This only runs when inp_NumDaSpianare is positive and below a fifth of the last
                // index, using integer division. With last index 99 and 10 to flatten, 99 / 5 = 19
                // and 10 < 19, so entries 0..9 become copies of entry 10. With last index 20 and 4
                // to flatten, 20 / 5 = 4 and 4 < 4 fails, so nothing changes.
                for (int W_i = 0; W_i < inp_NumDaSpianare; W_i++)
                {
                    // The source is always the entry at index inp_NumDaSpianare. The loop stops
                    // just before it, so that entry keeps the value read from the table.
                    W_TabRit[W_i] = W_TabRit[inp_NumDaSpianare];
                }
            }

            return W_TabRit;
        }

        /// <summary>
        /// Maps one measurement kind to its DatiMis field. Seven quantities (Corr, CosFi, Freq,
        /// PotApp, PotReale, PotReatt, Tens) each appear in four variants (plain, MedUR, Min, Max),
        /// giving 28 cases.
        /// </summary>
        private static double W02_RendiValoreDaDatiMis(DatiMis inp_DatiMis,
                                                       EnumTipoMisura inp_TipoMis)
        {
            // Stays 0 when the kind matches no case, so callers get 0 rather than an exception.
            double W_RetVal = 0;      //default

            switch (inp_TipoMis)
            {
                case EnumTipoMisura.tipoCorr:
                        W_RetVal = inp_DatiMis.Corr;
                    break;

                case EnumTipoMisura.tipoCosFi:
                    W_RetVal = inp_DatiMis.CosFi;
                    break;

                case EnumTipoMisura.tipoFreq:
                    W_RetVal = inp_DatiMis.Freq;
                    break;

                case EnumTipoMisura.tipoPotApp:
                    W_RetVal = inp_DatiMis.PotApp;
                    break;

                case EnumTipoMisura.tipoPotReale:
                    W_RetVal = inp_DatiMis.PotReale;
                    break;

                case EnumTipoMisura.tipoPotReatt:
                    W_RetVal = inp_DatiMis.PotReatt;
                    break;

                case EnumTipoMisura.tipoTens:
                    W_RetVal = inp_DatiMis.Tens;
                    break;

                case EnumTipoMisura.tipoCorrMedUR:
                    W_RetVal = inp_DatiMis.CorrMedUR;
                    break;

                case EnumTipoMisura.tipoCosFiMedUR:
                    W_RetVal = inp_DatiMis.CosFiMedUR;
                    break;

                case EnumTipoMisura.tipoFreqMedUR:
                    W_RetVal = inp_DatiMis.FreqMedUR;
                    break;

                case EnumTipoMisura.tipoPotAppMedUR:
                    W_RetVal = inp_DatiMis.PotAppMedUR;
                    break;

                case EnumTipoMisura.tipoPotRealeMedUR:
                    W_RetVal = inp_DatiMis.PotRealeMedUR;
                    break;

                case EnumTipoMisura.tipoPotReattMedUR:
                    W_RetVal = inp_DatiMis.PotReattMedUR;
                    break;

                case EnumTipoMisura.tipoTensMedUR:
                    W_RetVal = inp_DatiMis.TensMedUR;
                    break;

                case EnumTipoMisura.tipoCorrMin:
                    W_RetVal = inp_DatiMis.CorrMin;
                    break;

                case EnumTipoMisura.tipoCosFiMin:
                    W_RetVal = inp_DatiMis.CosFiMin;
                    break;

                case EnumTipoMisura.tipoFreqMin:
                    W_RetVal = inp_DatiMis.FreqMin;
                    break;

                case EnumTipoMisura.tipoPotAppMin:
                    W_RetVal = inp_DatiMis.PotAppMin;
                    break;

                case EnumTipoMisura.tipoPotRealeMin:
                    W_RetVal = inp_DatiMis.PotRealeMin;
                    break;

                case EnumTipoMisura.tipoPotReattMin:
                    W_RetVal = inp_DatiMis.PotReattMin;
                    break;

                case EnumTipoMisura.tipoTensMin:
                    W_RetVal = inp_DatiMis.TensMin;
                    break;

                case EnumTipoMisura.tipoCorrMax:
                    W_RetVal = inp_DatiMis.CorrMax;
                    break;

                case EnumTipoMisura.tipoCosFiMax:
                    W_RetVal = inp_DatiMis.CosFiMax;
                    break;

                case EnumTipoMisura.tipoFreqMax:
                    W_RetVal = inp_DatiMis.FreqMax;
                    break;

                case EnumTipoMisura.tipoPotAppMax:
                    W_RetVal = inp_DatiMis.PotAppMax;
                    break;

                case EnumTipoMisura.tipoPotRealeMax:
                    W_RetVal = inp_DatiMis.PotRealeMax;
                    break;

                case EnumTipoMisura.tipoPotReattMax:
                    W_RetVal = inp_DatiMis.PotReattMax;
                    break;

                case EnumTipoMisura.tipoTensMax:
                    W_RetVal = inp_DatiMis.TensMax;
                    break;

                // Any enum value outside the 28 cases lands here. Trace.Assert(false, ...) reports
                // the message through the Trace listeners, and execution then continues and
                // returns the 0 default.
                default:
                    //Deve restituire il valore di default, ma lo segnala
                    Trace.Assert(false, "ERRORE: inp_TipoMis NON PREVISTO in MisureAvw_Estrai W02_RendiValoreDaDatiMis");
                    break;
            }

            return W_RetVal;
        }
    }
}
