/*
 * Builds a fixed-width text report for one DatiMis record. It starts with a header holding the
 * timestamp, cycle count, time since last reset and average cycle duration. One row per quantity
 * then pairs its plain value with its MedUR value, followed by a block of Min/Max rows. Every
 * numeric value is read through MisureAvw_Estrai.RendiValMisura and every label comes from
 * MisureAvw_Nomi.RendiNomeTipoDato, so the report uses the same field selection as other callers
 * of those helpers.
 */
using System;
using System.Text;
using NS_MisureAvw_Estrai;
using NS_MisureAvw_Common;
using NS_MisureAvw_Nomi;

namespace NS_MisureAvw_Prosp
{
    static class MisureAvw_Prosp
    {
        /// <summary>
        /// Used for every line break, so the report has CR LF line endings whatever
        /// Environment.NewLine is.
        /// </summary>
        const string CRLF = "\r\n";

        //------------------------
        // #######   PUBBLICHE
        //------------------------
        public static string RendiProspDatiAvw(DatiMis inp_DatiMis)
         {
            return A_RendiProspDatiAvw(inp_DatiMis);
        }

        //------------------------
        // #######    PRIVATE
        //------------------------

        private static string A_RendiProspDatiAvw(DatiMis inp_DatiMis)
        {
            // Each row from AW1_RendiRigaMisure already ends in CRLF, so this extra CRLF leaves
            // one blank line between the plain/MedUR block and the Min/Max block.
            return (("" + 
                        A1_RendiProspDatiIstMed(inp_DatiMis)) + CRLF) +
                        A2_RendiProspDatiMinMax(inp_DatiMis);
        }

        private static string A1_RendiProspDatiIstMed(DatiMis inp_DatiMis)
        {
            StringBuilder W_SB = new StringBuilder(1000);
            double W_TempoCiclo = 0;

            // Day name and date are left-aligned in 22 columns, followed by the time with dots as
            // separators. ToUpper upper-cases the day name, and names and formats follow the
            // current culture.
            W_SB.Append((String.Format("{0,-22:dddd yyyy/MM/dd}  {1:HH.mm.ss}   ",
                                       inp_DatiMis.Ora, inp_DatiMis.Ora ) ).ToUpper());

            // Cycle count is right-aligned in 11 columns with group separators, and 0 prints as 0.
            W_SB.Append(String.Format("- Cicli da ultimo reset {0,11:###,###,##0}", inp_DatiMis.NumCicli ) );
            W_SB.Append(CRLF);
            W_SB.Append(String.Format("Tempo da ult.reset    {0,10:##,###,##0} s ", inp_DatiMis.TimeDaUR));
            //In qualche caso "improbabile" il NumCicli può essere 0
            if (inp_DatiMis.NumCicli > 1)
                W_TempoCiclo = inp_DatiMis.TimeDaUR / (inp_DatiMis.NumCicli -1);
            // Average duration is time since reset / (NumCicli - 1): 120 s with 61 cycles gives
            // 120 / 60 = 2.000 s. With 0 or 1 cycles the guard above skips the division, which
            // would divide by -1 or zero, and 0 is shown.
            W_SB.Append(String.Format("- Durata ciclo          {0,11:###,##0.000} s",W_TempoCiclo));
            W_SB.Append(CRLF);
            W_SB.Append(CRLF);

            // Fixed row order: Tens, Corr, PotReale, CosFi, PotApp, PotReatt, Freq, each with the
            // plain value on the left and its MedUR value on the right.
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoTens,     EnumTipoMisura.tipoTensMedUR ));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoCorr,     EnumTipoMisura.tipoCorrMedUR ));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotReale, EnumTipoMisura.tipoPotRealeMedUR));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoCosFi,    EnumTipoMisura.tipoCosFiMedUR ));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotApp,   EnumTipoMisura.tipoPotAppMedUR));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotReatt, EnumTipoMisura.tipoPotReattMedUR ));
            W_SB.Append( AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoFreq,     EnumTipoMisura.tipoFreqMedUR  ));

            return W_SB.ToString();
        }

        private static string A2_RendiProspDatiMinMax(DatiMis inp_DatiMis)
        {
            StringBuilder W_SBminmax = new StringBuilder(1000);
            // Follows the same quantity order as the first block, with the Min value on the left
            // and the Max value on the right.
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoTensMin,     EnumTipoMisura.tipoTensMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoCorrMin,     EnumTipoMisura.tipoCorrMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotRealeMin, EnumTipoMisura.tipoPotRealeMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoCosFiMin,    EnumTipoMisura.tipoCosFiMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotAppMin,   EnumTipoMisura.tipoPotAppMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoPotReattMin, EnumTipoMisura.tipoPotReattMax));
            W_SBminmax.Append(AW1_RendiRigaMisure(inp_DatiMis, EnumTipoMisura.tipoFreqMin,     EnumTipoMisura.tipoFreqMax ));

            return W_SBminmax.ToString();
        }

        /// <summary>
        /// Formats two measurements side by side on one CRLF-terminated line. Each half is the
        /// label padded to 22 columns plus the value right-aligned in 12 columns, and five spaces
        /// separate the halves. Rows keep the same width as long as labels fit in 22 characters and
        /// values in 12.
        /// </summary>
        private static string AW1_RendiRigaMisure(DatiMis inp_DatiMis, 
                                                  EnumTipoMisura inp_TipoMisUno,
                                                  EnumTipoMisura inp_TipoMisDue)
        {
            string W_RetVal = "";

            double W_Valore = MisureAvw_Estrai.RendiValMisura(inp_DatiMis, inp_TipoMisUno );
            string W_Nome = MisureAvw_Nomi.RendiNomeTipoDato( inp_TipoMisUno, false);
            W_Nome = String.Format("{0,-22}", W_Nome);
            W_RetVal += W_Nome;
            // The format ###,##0.000 keeps at least one integer digit and three decimals with
            // group separators. For example, 1234.5 becomes 1,234.500 under comma grouping, and 0
            // becomes 0.000.
            W_RetVal += String.Format(" {0,12:###,##0.000} ", W_Valore );

            double W_Valore2 = MisureAvw_Estrai.RendiValMisura(inp_DatiMis, inp_TipoMisDue );
            string W_Nome2 = MisureAvw_Nomi.RendiNomeTipoDato( inp_TipoMisDue, false);
            W_Nome2 = String.Format("{0,-22}", W_Nome2);
            W_RetVal += ("     " + W_Nome2);
            W_RetVal += String.Format(" {0,12:###,##0.000} ", W_Valore2 );

            W_RetVal += CRLF;

            return W_RetVal;
        }
    }
}
