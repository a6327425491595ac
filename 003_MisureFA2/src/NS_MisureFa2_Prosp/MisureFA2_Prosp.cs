/*
 * Builds the multi-line text report of the current FA-2 measurements without changing any input.
 * The public entry joins two blocks. The first holds the timestamp, cycle counts, cycle duration
 * and frequency rows, plus error rows when a nominal frequency is set. The second holds minimum
 * and maximum, their absolute and relative spread, the nominal frequency and, when their product
 * is not 1, the calibration factors. Each measurement row takes its value from MisureFa2_Estrai
 * and its label from MisureFa2_Nomi.
 */
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using NS_MisureFa2_Nomi;
using NS_MisureFa2_Opzioni;
using System;
using System.Text;



namespace NS_MisureFa2_Prosp
{
    static class MisureFa2_Prosp
    {
        const string CRLF = "\r\n";



        public static string RendiProspDatiFa2(DatiMis inp_DatiMis,
                                               MisureFa2_Opzioni inp_Opz,
                                               double inp_NumCicliAnteCalib,
                                               double inp_FattCalibTemp)
        { return A_RendiProspDatiFa2(inp_DatiMis, inp_Opz, inp_NumCicliAnteCalib, inp_FattCalibTemp); }


        static string A_RendiProspDatiFa2(DatiMis inp_DatiMis,
                                          MisureFa2_Opzioni       inp_Opz,
                                          double inp_NumCicliAnteCalib,
                                          double inp_FattCalibTemp)
        {
            string w_Rit = "";

            w_Rit += A1_RendiProspDatiIstMed(inp_DatiMis, inp_Opz, inp_NumCicliAnteCalib);
            w_Rit += CRLF;
            w_Rit += A2_RendiProspDatiMinMax(inp_DatiMis, inp_Opz, inp_FattCalibTemp);

            return w_Rit;
        }


        static string A1_RendiProspDatiIstMed(DatiMis inp_DatiMis,
                                              MisureFa2_Opzioni inp_Opz,
                                              double inp_NumCicliAnteCalib)
        {
            StringBuilder w_SB = new StringBuilder(1000);
            double w_Val = 0.0;

            // Date and time both come from Ora; the date is left-aligned in 20 characters, '/'
            // prints as the culture's date separator, and ToUpper capitalises the weekday name.
            w_SB.Append(string.Format("{0,-20:dddd yyyy/MM/dd} {1:HH.mm.ss}   ", inp_DatiMis.Ora, inp_DatiMis.Ora).ToUpper());
            w_SB.Append(string.Format("- Cicli da ult.reset {0:###,###,##0} ", inp_DatiMis.NumCicli));
            w_SB.Append(CRLF);

            w_SB.Append(string.Format("Tempo da ult.reset {0,10:##,###,##0} s ", inp_DatiMis.TimeDaUR));

            // N cycles span N - 1 intervals; e.g. 101 cycles in 1000 s gives 10.000 s per cycle,
            // and with 0 or 1 cycles the duration stays 0.
            if (inp_DatiMis.NumCicli > 1) { w_Val = inp_DatiMis.TimeDaUR / (inp_DatiMis.NumCicli - 1); }
            w_SB.Append(string.Format("- Durata ciclo       {0:###,##0.000} s", w_Val));
            // Calibration hints appear only while no permanent factor is set; a duration under 0.9
            // s is reported as a 0.1 s gate.
            if (inp_Opz.FattCalibPerm == 1.0)
            {
                w_SB.Append(CRLF);
                w_SB.Append(string.Format("Cicli per calibr.  {0,10:##,###,##0}   ", inp_NumCicliAnteCalib));
                if (w_Val < 0.9) { w_SB.Append("- NON OK: Gate 0,1 s "); }
                if (inp_Opz.FreqNominale == 0.0) { w_SB.Append("- NON OK: Freq.nom. = 0 "); }
                if ((w_Val > 0.9) && (inp_Opz.FreqNominale > 0.0)) { w_SB.Append("- Devono essere 100 o più (meglio più) "); }
            }


            w_SB.Append("\r\n\r\n");
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoFreq));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoFreqMediaDaReset));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoFreqMM10));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoFreqMM100));

            // With no nominal frequency the four error rows are left out and the block ends here.
            if (inp_Opz.FreqNominale == 0.0) { return w_SB.ToString(); }

            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoErrore));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoErrMediaDaReset));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoErrMM10));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoErrMM100));

            return w_SB.ToString();
        }


        static string A2_RendiProspDatiMinMax(DatiMis inp_DatiMis,
                                              MisureFa2_Opzioni inp_Opz,
                                              double inp_FattCalibTemp)
        {
            StringBuilder w_SB = new StringBuilder(1000);


            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoMinFreq));
            w_SB.Append(AW1_RendiRigaMisura(inp_DatiMis, NS_MisureFa2_Common.EnumTipoMisura.tipoMaxFreq));

            //;costruisco una riga con il delta assoluto, in Hz, tra max e min, assoluto, non relativo
            double w_DeltaAbsMaxMin = inp_DatiMis.MaxFreq - inp_DatiMis.MinFreq;
            // Spaces in the custom format are literal, so decimals print in groups, e.g.
            // 0.12345678 as 0.123 456 78, right-aligned in 26 characters.
            w_SB.Append(string.Format("Delta freq. max-min Hz                        {0,26:##,###,###,##0.000 000 00} ", w_DeltaAbsMaxMin));
            w_SB.Append(CRLF);

            //;costruisco una riga con il delta relativo, in parti per bilione (10^9), tra max e min
            
            if (inp_DatiMis.MinFreq > 0.0 && inp_Opz.FreqNominale > 0.0)
            {
                // ppb = 1e9 × spread / nominal; e.g. a 0.01 Hz spread on 10,000,000 Hz gives 1
                // ppb. The row needs a positive minimum and nominal, which also keeps the divisor
                // non-zero.
                double w_DeltaRelMaxMin = (1.0e9 * w_DeltaAbsMaxMin) / inp_Opz.FreqNominale;
                w_SB.Append(string.Format("Delta freq. rel max-min ppb                   {0,26:##,###,###,##0.000 000} ", w_DeltaRelMaxMin));
                w_SB.Append(CRLF);
            }

            //;costruisco una riga con la frequenza nominale indicata nell'accordions opzioni
            w_SB.Append(string.Format("Frequenza nominale di riferimento Hz          {0,26:##,###,###,##0.000 000} ", inp_Opz.FreqNominale));
            w_SB.Append(CRLF);

            w_SB.Append(CRLF);

            //;eventuale fatto di calibrazione
            double w_PrdFatt = inp_FattCalibTemp * inp_Opz.FattCalibPerm;
            // The total factor is the product of temporary and permanent; e.g. perm 0.99999995
            // with temp 1 gives 0.99999995. The three factor values appear only when the product
            // is not exactly 1.
            if (w_PrdFatt != 1.0)
            {
                w_SB.Append(string.Format("Fattore di calibrazione totale                {0,26:#####0.000 000 000 000 000} ", w_PrdFatt));
                w_SB.Append(CRLF);
                w_SB.Append(string.Format(" '' perm. {0,26:#####0.000 000 000 000 000} ", inp_Opz.FattCalibPerm));
                w_SB.Append(string.Format(" - temp. {0,26:#####0.000 000 000 000 000} ", inp_FattCalibTemp));
            }

            return w_SB.ToString();
        }


        static string AW1_RendiRigaMisura(DatiMis    inp_DatiMis,
                                          EnumTipoMisura inp_TipoMis)
        {
            string w_S = "";
            double w_Val = MisureFa2_Estrai.RendiValMisura(inp_DatiMis, inp_TipoMis);
            // An infinite value is printed as 0, the same as a zero value.
            if (w_Val == 0.0 || double.IsInfinity(w_Val)) { w_Val = 0.0; }

            // One row per call: the label, then the value right-aligned in a 26-character column
            // with grouped decimals, ending with CRLF.
            w_S += MisureFa2_Nomi.RendiNomeTipoDato(inp_TipoMis, true) +
                   string.Format(" {0,26:##,###,###,##0.000 000 00} ", w_Val) +
                   CRLF;
            return w_S;
        }
    }
}
