/*
 * Maps each measurement type to a display name: a long descriptive name cut or padded to 45
 * characters, or a short unpadded label. Instantaneous types come first, then the averages, minima
 * and maxima since the last reset. Each group covers current, power factor, frequency, apparent,
 * real and reactive power, and voltage. Any other value falls to a placeholder text instead of
 * throwing.
 */
namespace NS_MisureAvw_Nomi
{
    /// <summary>
    /// Holds only this one static lookup and no instance state.
    /// </summary>
    public class MisureAvw_Nomi
    {
        /// <summary>
        /// Rende la descrizione estesa del tipo di misura indicato
        /// </summary>
        public static string RendiNomeTipoDato(NS_MisureAvw_Common.EnumTipoMisura inp_TipoMis, bool inp_NomeLungo = true)
        {
            // Both names are set in every branch, including default, so the switch leaves them
            // definitely assigned.
            string tmpNomeLungo;
            string tmpNomeBreve;

            // Long names carry the unit after "in", while short names end with the bare unit
            // symbol; power factor has no unit in either.
            switch (inp_TipoMis)
            {
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCorr:
                    // This long name has no trailing space, unlike most others; the padding to 45
                    // characters makes that invisible in the result.
                    tmpNomeLungo = "Corrente in A"; tmpNomeBreve = "Corrente A";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCosFi:
                    tmpNomeLungo = "Fattore di potenza "; tmpNomeBreve = "Cos fi";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoFreq:
                    tmpNomeLungo = "Frequenza in Hz "; tmpNomeBreve = "Frequenza Hz";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotApp:
                    tmpNomeLungo = "Potenza apparente in VA "; tmpNomeBreve = "Pot.App. VA";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotReale:
                    tmpNomeLungo = "Potenza reale in W "; tmpNomeBreve = "Pot.reale W";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotReatt:
                    tmpNomeLungo = "Potenza reattiva in VAR "; tmpNomeBreve = "Pot.Reattiva VAR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoTens:
                    // Every voltage long name starts with "Tens". The main chart's max/min routine
                    // tests for that prefix and widens the Y margin to 0.1 instead of 0.01.
                    tmpNomeLungo = "Tensione in V "; tmpNomeBreve = "Tensione V";
                    break;
                // medie di periodo
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCorrMedUR:
                    tmpNomeLungo = "Corrente media da ultimo reset in A"; tmpNomeBreve = "Corrente med.UR A";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCosFiMedUR:
                    tmpNomeLungo = "Fattore di potenza medio da ultimo reset "; tmpNomeBreve = "Cos fi med.UR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoFreqMedUR:
                    tmpNomeLungo = "Frequenza media da ultimo reset in Hz "; tmpNomeBreve = "Freq.med.UR Hz";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotAppMedUR:
                    // At 46 characters this long name loses its trailing space when cut to 45; the
                    // same holds for the reactive power average.
                    tmpNomeLungo = "Potenza apparente media da ultimo reset in VA "; tmpNomeBreve = "Pot.app. med.UR VA";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotRealeMedUR:
                    tmpNomeLungo = "Potenza reale media da ultimo reset in W "; tmpNomeBreve = "Pot.reale med.UR W";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotReattMedUR:
                    tmpNomeLungo = "Potenza reattiva media da ultimo reset in VAR "; tmpNomeBreve = "Pot.reatt.med.UR VAR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoTensMedUR:
                    tmpNomeLungo = "Tensione media da ultimo reset in V "; tmpNomeBreve = "Tensione med.UR V";
                    break;
                // minime di periodo
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCorrMin:
                    // Minima and maxima write "ult.reset" in the long name, while the averages
                    // spell out "ultimo reset".
                    tmpNomeLungo = "Corrente minima da ult.reset in A"; tmpNomeBreve = "Corr.min.UR A";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCosFiMin:
                    tmpNomeLungo = "Fattore di potenza minimo da ult.reset "; tmpNomeBreve = "Cos fi min.UR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoFreqMin:
                    tmpNomeLungo = "Frequenza minima da ult.reset in Hz "; tmpNomeBreve = "Freq.min.UR  Hz";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotAppMin:
                    tmpNomeLungo = "Potenza apparente minima da ult.reset in VA "; tmpNomeBreve = "Pot.app. min.UR VA";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotRealeMin:
                    tmpNomeLungo = "Potenza reale minima da ult.reset in W "; tmpNomeBreve = "Pot.reale min.UR W";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotReattMin:
                    tmpNomeLungo = "Potenza reattiva minima da ult.reset in VAR "; tmpNomeBreve = "Pot.reatt.min.UR VAR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoTensMin:
                    tmpNomeLungo = "Tensione minima da ult.reset in V "; tmpNomeBreve = "Tensione min.UR V";
                    break;
                // massime di periodo
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCorrMax:
                    tmpNomeLungo = "Corrente massima da ult.reset in A"; tmpNomeBreve = "Corr.max.UR A";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoCosFiMax:
                    tmpNomeLungo = "Fattore di potenza massimo da ult.reset "; tmpNomeBreve = "Cos fi max.UR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoFreqMax:
                    tmpNomeLungo = "Frequenza massima da ult.reset in Hz "; tmpNomeBreve = "Freq.max.UR  Hz";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotAppMax:
                    tmpNomeLungo = "Potenza apparente massima da ult.reset in VA "; tmpNomeBreve = "Pot.app. max.UR VA";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotRealeMax:
                    tmpNomeLungo = "Potenza reale massima da ult.reset in W "; tmpNomeBreve = "Pot.reale max.UR W";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoPotReattMax:
                    tmpNomeLungo = "Potenza reattiva massima da ult.reset in VAR "; tmpNomeBreve = "Pot.reatt.max.UR VAR";
                    break;
                case NS_MisureAvw_Common.EnumTipoMisura.tipoTensMax:
                    tmpNomeLungo = "Tensione massima da ult.reset in V "; tmpNomeBreve = "Tensione max.UR V";
                    break;
                // Reached by any value not listed above, including a number cast to the enum that
                // matches no member.
                default:
                    // This 51-character text is cut to its first 45 characters, so the long form
                    // ends at "RendiNomeTipoDa".
                    tmpNomeLungo = "*** TIPO DATO NON PREVISTO IN RendiNomeTipoDato ***";
                    tmpNomeBreve = "*** TIPO DATO IGNOTO RendiNomeTipoDato ***";
                    break;
            }
            // allunggo con caratteri vuoti per garantire le lunghezze
            tmpNomeLungo = (tmpNomeLungo + "                                             ").Substring(0, 45);
            // By here the long name has been padded with spaces and cut to 45 characters; for
            // example "Tensione in V " (14 characters) gains 31 spaces. Callers that want the bare
            // text trim it, as the chart window title does.
            if (inp_NomeLungo) return tmpNomeLungo;

            // The short name is returned as written, with no padding, so its length varies by
            // type.
            return tmpNomeBreve;
        }
    }
}
