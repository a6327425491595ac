/*
 * Derives new sample arrays from an array of values: a discrete derivative, a percent change
 * between samples, and a running trapezoid integral. The public static methods only forward their
 * arguments to the private workers, and nothing is kept between calls. The derivative and percent
 * workers share one pattern. Each takes a difference over inp_DistPunti samples and stores it at
 * the left sample or one place to the right. The tail that the difference cannot reach is filled
 * with the last computed value. Each result has the same length as the input.
 */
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
            double[] wTabDerivata;
            double wDelta;
            int wIndUltimo;

            // Example with values {0, 2, 6, 12}, a step of 1 point and inp_ValPunto 1. Starting
            // from element zero, the result is {2, 4, 6, 6}. Otherwise it is {0, 2, 4, 6}: element
            // 0 stays 0 and no tail is left to fill.
            wTabDerivata =   new double [inp_TabVal.Length];

            // The loop stops inp_DeltaPunti before the end so that wIx + inp_DeltaPunti stays
            // inside the array. If the step is not less than the length, the loop does not run and
            // the result stays all zero.
            for (int wIx = 0; wIx <= wTabDerivata.Length - inp_DeltaPunti - 1; wIx++)
            {
                wDelta = inp_TabVal[wIx + inp_DeltaPunti] - inp_TabVal[wIx];
                if (inp_ParteDaElemZero)
                {
                    // The divisor is the x distance covered, so inp_ValPunto is the spacing
                    // between two samples. With inp_DistPunti 0 the divisor is 0, and in double
                    // arithmetic the results are NaN or infinity.
                    wTabDerivata[wIx] = wDelta / (inp_DeltaPunti * inp_ValPunto);
                }
                else
                {
                    wTabDerivata[wIx + 1] = wDelta / (inp_DeltaPunti * inp_ValPunto);
                }
            }

            // Last index of the computed range. Each later element copies it, to fill the tail
            // the difference cannot reach.
            wIndUltimo = checked((int)(wTabDerivata.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : +1)));
            // Clamped to 0 so that a step as long as the array still leaves a valid index to copy
            // from. checked makes an int overflow throw.
            if (wIndUltimo < 0)
                wIndUltimo = 0;

            for (int wIxCoda = wIndUltimo + 1; wIxCoda < wTabDerivata.Length; wIxCoda++)
            {
                wTabDerivata[wIxCoda] = wTabDerivata[wIndUltimo];
            }


            return wTabDerivata;

        }
        //
        // 
        private static double[] W02_RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            double[] wTabIntegrale;

            // Element 0 has no segment before it and keeps 0 until the constant is added, so the
            // result starts at inp_Costante. An empty input returns an empty array.
            wTabIntegrale = new double[inp_TabVal.Length];

            for (int wIx = 0; wIx < inp_TabVal.Length; wIx++)
            {
                if (wIx > 0)
                {
                    double wMinore = inp_TabVal[wIx - 1];
                    double wMaggiore = inp_TabVal[wIx];

                    // Orders the pair so wMinore <= wMaggiore before choosing among the three trapezoid
                    // cases.
                    if (wMinore > inp_TabVal[wIx])
                    {
                        wMinore = inp_TabVal[wIx];
                        wMaggiore = inp_TabVal[wIx - 1];
                    }

                    // Each of the three branches works out to dx * (previous + current) / 2, the
                    // signed trapezoid area, so the swap above does not change the result.
                    // Example: dx 1 with values 1 and 3 gives 1 + 2/2 = 2; values -1 and -3 give
                    // -1 + (-2)/2 = -2.
                    if (wMinore >= 0 && wMaggiore >= 0)
                    {
                        wTabIntegrale[wIx] = inp_DeltaX * wMinore;
                        wTabIntegrale[wIx] = wTabIntegrale[wIx] + inp_DeltaX * (wMaggiore - wMinore) / 2;
                    }
                    else if (wMinore < 0 && wMaggiore < 0)
                    {
                        wTabIntegrale[wIx] = inp_DeltaX * wMaggiore;
                        wTabIntegrale[wIx] = wTabIntegrale[wIx] + inp_DeltaX * (wMinore - wMaggiore) / 2;
                    }
                    else
                    {
                        // The segment crosses zero: wXZero is the x where it does, and the two
                        // triangles are summed with their signs. E.g. dx = 1, values -1 and 1 give
                        // 0.
                        double wXZero = inp_DeltaX * Math.Abs(wMinore) / (wMaggiore - wMinore);
                        double wAreaSotto = wXZero * wMinore / 2;
                        double wAreaSopra = (inp_DeltaX - wXZero) * wMaggiore / 2;
                        wTabIntegrale[wIx] = wAreaSotto + wAreaSopra;
                    }

                    // Adding the previous total makes each element the integral from the first
                    // sample up to this one.
                    wTabIntegrale[wIx] = wTabIntegrale[wIx] + wTabIntegrale[wIx - 1];

                }
            }

            // inp_Costante shifts every element, acting as the integration constant.
            for (int wIxCost = 0; wIxCost < inp_TabVal.Length; wIxCost++)
            {
                wTabIntegrale[wIxCost] = wTabIntegrale[wIxCost] + inp_Costante;
            }

            return wTabIntegrale;

        }
        //
        //
        // 
        private static double[] W03_RendiTabDeltaPerc(double[] inp_TabVal, int inp_DeltaPunti, bool inp_ParteDaElemZero)
        {
            double[] wTabPerc;
            double wDelta;
            int wIndUltimo;

            // Example with values {100, 110, 99} and a step of 1: index 0 gets 100 * 10 / 100 =
            // 10, index 1 gets 100 * (-11) / 110 = -10, and index 2 copies -10 as the tail.
            wTabPerc = new double[inp_TabVal.Length];

            for (int wIx = 0; wIx <= wTabPerc.Length - inp_DeltaPunti - 1; wIx++)
            {
                wDelta = inp_TabVal[wIx + inp_DeltaPunti] - inp_TabVal[wIx];

                double wDivisore = inp_TabVal[wIx];

                // Divides by the absolute value of the previous sample, and by 1 when that sample is
                // 0, to avoid dividing by zero.
                wDivisore = (wDivisore == 0 ? 1 : Math.Abs(wDivisore));

                if (inp_ParteDaElemZero)
                {
                    // Because the divisor is absolute, the sign follows the direction of the
                    // change: going from -50 to -25 gives +50.
                    wTabPerc[wIx] = 100 * wDelta / wDivisore;
                }
                else
                {
                    wTabPerc[wIx + 1] = 100 * wDelta / wDivisore;
                }

            }

            // Same tail rule as the derivative: when not starting from element zero, the results
            // sit one place to the right, and so does the last computed index.
            wIndUltimo = checked((int)(wTabPerc.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1)));

            if (wIndUltimo < 0)
                wIndUltimo = 0;

            for (int wIxCoda = wIndUltimo + 1; wIxCoda < wTabPerc.Length; wIxCoda++)
            {
                wTabPerc[wIxCoda] = wTabPerc[wIndUltimo];
            }


            return wTabPerc;

        }

            //
        //
        //
        //
    }
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    #endregion "CLASSE SCOPE GO - EFFETUA VARIE ELAB MATEMATICHE"
}
