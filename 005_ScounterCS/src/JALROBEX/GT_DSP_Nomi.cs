/*
 * Maps each EnumDatoVoluto value to an Italian label for display, in a long or a short form. The
 * switch handles the same fifteen values that GT_DSP_Estrai extracts.
 */
namespace JALROBEX
{
    //*======================================================================
    public class GT_DSP_Nomi
    {
        #region "METODI"


        #region "=== >> GALBERIX PUBBLICHE USATE"

        // Rende il nome di un tipo di misura in campi testo piu lunghi
        public static string RendiNomeTipoDato(EnumDatoVoluto inp_TipoMis, bool inp_NomeLungo = true)
        {
            // Every branch, including default, assigns both names, so either one can be returned
            // after the switch.
            string vl_NomeLungo;
            string vl_NomeCorto;

            // A new EnumDatoVoluto value needs a case both here and in GT_DSP_Estrai. Without one
            // here it only shows the marker text, while the extractor asserts.
            switch (inp_TipoMis)
            {
                case EnumDatoVoluto.TabStAmpMaxAudio:
                    {
                        vl_NomeLungo = "Ampiezza massima audio";
                        vl_NomeCorto = "Amp max audio";
                        break;
                    }

                // Plain frequency entries carry Hz in the long label. Error entries carry ppb.
                case EnumDatoVoluto.TabStDutFreq:
                    {
                        vl_NomeLungo = "Frequenza DUT Hz";
                        vl_NomeCorto = "Freq DUT";
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqErrPpb:
                    {
                        vl_NomeLungo = "Errore frequenza DUT ppb";
                        vl_NomeCorto = "Err f DUT ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMedia:
                    {
                        vl_NomeLungo = "Frequenza media DUT";
                        vl_NomeCorto = "Freq med DUT";
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMediaErrPpb:
                    {
                        vl_NomeLungo = "Errore freq DUT media ppb";
                        vl_NomeCorto = "Err f DUT med ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMediaUltResetErrorePpb:
                    {
                        vl_NomeLungo = "Errore freq med ult reset DUT";
                        vl_NomeCorto = "Err f med UR ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStDutPotInDb:
                    {
                        vl_NomeLungo = "Potenza DUT in dB";
                        vl_NomeCorto = "Pot DUT dB";
                        break;
                    }

                case EnumDatoVoluto.TabStPkAmpInDbDaFft:
                    {
                        vl_NomeLungo = "Ampiezza picco FFT in dB";
                        vl_NomeCorto = "Amp pk dB";
                        break;
                    }

                // The RF entries repeat the frequency labels with an RF prefix, matching the
                // separate RF tables read in GT_DSP_Estrai.
                case EnumDatoVoluto.TabStRFDutErrFreqMedPpb:
                    {
                        vl_NomeLungo = "RF Errore frequenza media DUT ppb";
                        vl_NomeCorto = "RF err freq med DUT ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStRFDutErrFreqPpbUltReset:
                    {
                        vl_NomeLungo = "RF Errore frequenza media Ult Reset DUT ppb";
                        vl_NomeCorto = "RF err freq med UR DUT ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStRFDutFreqMed:
                    {
                        vl_NomeLungo = "RF Frequenza media DUT in Hz";
                        vl_NomeCorto = "RF freq medi DUT Hz";
                        break;
                    }

                case EnumDatoVoluto.TabStSinad:
                    {
                        vl_NomeLungo = "SINAD del DUT in dB";
                        vl_NomeCorto = "SINAD dB";
                        break;
                    }

                case EnumDatoVoluto.TabStSRVero:
                    {
                        vl_NomeLungo = "Sampe Rate vero in Hz";
                        vl_NomeCorto = "SR vero Hz";
                        break;
                    }

                case EnumDatoVoluto.TabStSRVeroErrorePpb:
                    {
                        vl_NomeLungo = "Errore Sampe Rate vero in ppb";
                        vl_NomeCorto = "Err SR vero ppb";
                        break;
                    }

                case EnumDatoVoluto.TabStTime:
                    {
                        // Matches the extractor, which turns timestamps into seconds counted from
                        // the first stored entry.
                        vl_NomeLungo = "Tempo da Ultimo Reset in s";
                        vl_NomeCorto = "tempo da UR s";
                        break;
                    }

                // Returns visible marker text instead of throwing, so a label is still produced
                // for an unhandled value.
                default:
                    {
                        vl_NomeLungo = "*** TIPO DATO NON PREVISTO IN RendiNomeTipoDato ***";
                        vl_NomeCorto = "*** TIPO DATO IGNOTO RendiNomeTipoDato ***";
                        break;
                    }
            }

            // The long form is the default because inp_NomeLungo defaults to true.
            if (inp_NomeLungo)
            {
                return vl_NomeLungo;
            }
            else
            {
                return vl_NomeCorto;
            }
        }

        #endregion

        #endregion

    }

}
