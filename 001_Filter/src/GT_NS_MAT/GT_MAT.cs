using System;

namespace GT_NS_MAT
{
    #region "GESTIONE CLASSE SCOPE GO - EFFETTUA VARIE ELABORAZIONI MATAEMATICHE"
    /// <summary>
    /// CLASSE SCOPE GO 1.6 - EFFETTUA VARIE ELAB MATEMATICHE
    /// </summary>
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    class GT_MAT
    {
        //
        //
        //==================================================================
        //                DICHIARAZIONE DELLE VARIABILI
        //==================================================================
        //
        // 
        public static double[] RendiTabDeltaPerc(double[] inp_TabVal, int inp_DistPunti = 1, bool inp_ParteDaElemZero = true)
        {
            // Relative change in percent between samples inp_DistPunti apart. The last entries
            // repeat the final value that was computed.
            return W03_RendiTabDeltaPerc(inp_TabVal, inp_DistPunti, inp_ParteDaElemZero);
        }
        public static double[] RendiTabDerivata(double[] inp_TabVal, int inp_DistPunti = 1, double inp_ValPunto = 1, bool inp_ParteDaElemZero = true)
        {
            return W01_RendiTabDerivata(inp_TabVal, inp_DistPunti, inp_ValPunto, inp_ParteDaElemZero);
        }
        public static double[] RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            return W02_RendiTabIntegrale(inp_TabVal, inp_DeltaX, inp_Costante);
        }
        //
        // 
        private static double[] W01_RendiTabDerivata(double[] inp_TabVal, int inp_DeltaPunti, double inp_ValPunto, bool inp_ParteDaElemZero)
        {
            double[] W03;
            double W04;
            int W05;

            W03 =   new double [inp_TabVal.Length];

            // Forward difference divided by (distance × step); e.g. values 2 and 5 with distance 1
            // and step 0.5 give 6.
            for (int W06 = 0; W06 <= W03.Length - inp_DeltaPunti - 1; W06++)
            {
                W04 = inp_TabVal[W06 + inp_DeltaPunti] - inp_TabVal[W06];
                if (inp_ParteDaElemZero)
                {
                    W03[W06] = W04 / (inp_DeltaPunti * inp_ValPunto);
                }
                else
                {
                    // Stored one position later, so element 0 stays 0.
                    W03[W06 + 1] = W04 / (inp_DeltaPunti * inp_ValPunto);
                }
            }

            // Last index of the computed range. Each later element copies it, to fill the tail
            // the difference cannot reach.
            W05 = checked((int)(W03.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : +1)));
            if (W05 < 0)
                W05 = 0;

            for (int I08 = W05 + 1; I08 < W03.Length; I08++)
            {
                W03[I08] = W03[W05];
            }


            return W03;

        }
        //
        // 
        private static double[] W02_RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            double[] W03;

            W03 = new double[inp_TabVal.Length];

            for (int I09 = 0; I09 < inp_TabVal.Length; I09++)
            {
                if (I09 > 0)
                {
                    double W06 = inp_TabVal[I09 - 1];
                    double W07 = inp_TabVal[I09];

                    // Orders the pair so W06 <= W07 before choosing among the three trapezoid
                    // cases.
                    if (W06 > inp_TabVal[I09])
                    {
                        W06 = inp_TabVal[I09];
                        W07 = inp_TabVal[I09 - 1];
                    }

                    if (W06 >= 0 && W07 >= 0)
                    {
                        W03[I09] = inp_DeltaX * W06;
                        W03[I09] = W03[I09] + inp_DeltaX * (W07 - W06) / 2;
                    }
                    else if (W06 < 0 && W07 < 0)
                    {
                        W03[I09] = inp_DeltaX * W07;
                        W03[I09] = W03[I09] + inp_DeltaX * (W06 - W07) / 2;
                    }
                    else
                    {
                        // The segment crosses zero: W04 is the x where it does, and the two
                        // triangles are summed with their signs. E.g. dx = 1, values -1 and 1 give
                        // 0.
                        double W04 = inp_DeltaX * Math.Abs(W06) / (W07 - W06);
                        double W05 = W04 * W06 / 2;
                        double W08 = (inp_DeltaX - W04) * W07 / 2;
                        W03[I09] = W05 + W08;
                    }

                    // Running sum, so each element is the integral from element 0; element 0 stays
                    // 0 before the constant is added.
                    W03[I09] = W03[I09] + W03[I09 - 1];

                }
            }

            for (int I10 = 0; I10 < inp_TabVal.Length; I10++)
            {
                W03[I10] = W03[I10] + inp_Costante;
            }

            return W03;

        }
        //
        //
        // 
        private static double[] W03_RendiTabDeltaPerc(double[] inp_TabVal, int inp_DeltaPunti, bool inp_ParteDaElemZero)
        {
            double[] W03;
            double W04;
            int W05;

            W03 = new double[inp_TabVal.Length];

            for (int W06 = 0; W06 <= W03.Length - inp_DeltaPunti - 1; W06++)
            {
                W04 = inp_TabVal[W06 + inp_DeltaPunti] - inp_TabVal[W06];

                double W07 = inp_TabVal[W06];

                // Divides by the absolute value of the previous sample, and by 1 when that sample is
                // 0, to avoid dividing by zero.
                W07 = (W07 == 0 ? 1 : Math.Abs(W07));

                if (inp_ParteDaElemZero)
                {
                    W03[W06] = 100 * W04 / W07;
                }
                else
                {
                    W03[W06 + 1] = 100 * W04 / W07;
                }

            }

            W05 = checked((int)(W03.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1)));

            if (W05 < 0)
                W05 = 0;

            for (int I08 = W05 + 1; I08 < W03.Length; I08++)
            {
                W03[I08] = W03[W05];
            }


            return W03;

        }

            //
        //
        //
        //
    }
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    #endregion "CLASSE SCOPE GO - EFFETUA VARIE ELAB MATEMATICHE"
}
