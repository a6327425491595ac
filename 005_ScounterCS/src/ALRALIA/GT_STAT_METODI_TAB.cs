/*
 * Converts tables between decibel and linear form and averages them, either plainly or with an
 * exponentially damped running mean. A dB value becomes 10^(dB/20) and goes back through 20·log10,
 * so a dB table is averaged in the linear domain and the result is returned in dB.
 */
using System;
using System.Diagnostics;        // Per gli stack-trace

// GESTIONE TABELLE NUMERICHE

namespace ALRALIA
{
    partial class GT_STAT
    {
        /// <summary>
        /// Rende la Media di una tabella.
        /// </summary>
        public static double RendiMediaDaTabInDB(double[] inp_TabValDB)
        {   // in DB
            // The average is taken on linear values, not on the dB figures: 0 dB and 20 dB become
            // 1 and 10, whose mean 5.5 gives about 14.8 dB rather than 10.
            double[] aa_TabVaDaConv = RendiTabDaDBALin(inp_TabValDB);
            double aa_SommaValori = 0;
            for (int n = 0; n < aa_TabVaDaConv.Length; n++)
            {
                aa_SommaValori += aa_TabVaDaConv[n];
            }
            return 20 * Math.Log10(aa_SommaValori / aa_TabVaDaConv.Length);
        }

        public static double RendiMediaDaTabLin(double[] inp_TabVal)
        {   // in Lin
            double aa_SommaValori = 0;
            for (int n = 0; n < inp_TabVal.Length; n++)
            {
                aa_SommaValori += inp_TabVal[n];
            }
            return aa_SommaValori / inp_TabVal.Length;
        }

        public static double[] RendiTabDaDBALin(double[] inp_TabValDB)
        {
            double[] aa_TabOut = new double[inp_TabValDB.Length];
            for (int n = 0; n < inp_TabValDB.Length; n++)
            {
                aa_TabOut[n] = Math.Pow(10, inp_TabValDB[n] / 20);
            }
            return aa_TabOut;
        }

        public static double[] RendiTabDaLinADB(double[] inp_TabVaLin)
        {
            double[] aa_TabOut = new double[inp_TabVaLin.Length];
            for (int n = 0; n < inp_TabVaLin.Length; n++)
            {
                aa_TabOut[n] = 20 * Math.Log10(inp_TabVaLin[n]);
            }
            return aa_TabOut;
        }


        public static double[] RendiTabMediaSmorzata(double[] inp_TabVal, int inp_NumElemMedia)
        {
            // The factor is clamped below 1 so that older values fade. A count of 14 gives 0.9, a
            // count of 1 or less gives the near-zero floor, and a negative count is capped at
            // 0.999.
            double aa_Fatt = 1 - 1.4 / inp_NumElemMedia;
            if (aa_Fatt <= 0) aa_Fatt = 1e-9;
            if (aa_Fatt >= 1) aa_Fatt = 0.999;

            double aa_Bk = 1;
            double aa_Bn = 1;
            double aa_Xn = 0;
            double[] aa_RetTab = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length; k++)
            {
                // aa_Xn sums past inputs weighted by powers of the factor, and aa_Bn sums those
                // same weights, so their ratio is a weighted mean. With factor 0.9 and inputs 1
                // then 2, the second output is (0.9+2)/1.9 ≈ 1.53.
                aa_Xn *= aa_Fatt;
                aa_Xn += inp_TabVal[k];
                double aa_Sn = aa_Xn / aa_Bn;
                aa_RetTab[k] = aa_Sn;
                //
                aa_Bk *= aa_Fatt;
                aa_Bn += aa_Bk;
            }
            return aa_RetTab;
        }
        public static double[] RendiTabMediaSmorzataLOG(double[] inp_TabValDB, int inp_NumElemMedia)
        {
            return RendiTabDaLinADB(RendiTabMediaSmorzata(RendiTabDaDBALin(inp_TabValDB), inp_NumElemMedia));
        }
    }
}
