/*
 * Static routines that turn a sample array into an array of the same length: a finite-difference
 * derivative, a running integral and a percentage change between samples. Each public method
 * forwards to a private worker. The derivative and percentage workers share one layout. Results
 * start at index 0, or at index 1 when the last flag is false, and every slot after the last
 * computed one is filled with that last value.
 */
using System;

namespace GT_NS_MAT
{
    class GT_MAT
    {
        /// <summary>
        /// temp= data[n]-data[n-1]
        /// DerivataDataMedia=((data[n]-data[n-1])/delta)/valdelta
        /// </summary>
        public static double[] RendiTabDerivata(double[] inp_TabVal, int inp_DistPunti = 1, double inp_ValPunto = 1, bool inp_ParteDaElemZero = true)
        {
            return W01_RendiTabDerivata(inp_TabVal, inp_DistPunti, inp_ValPunto, inp_ParteDaElemZero);
        }

        public static double[] RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            return W02_RendiTabIntegrale(inp_TabVal, inp_DeltaX, inp_Costante);
        }

        public static double[] RendiTabDeltaPerc(double[] inp_TabVal, int inp_DistPunti = 1, bool inp_ParteDaElemZero = true)
        {
            return W03_RendiTabDeltaPerc(inp_TabVal, inp_DistPunti, inp_ParteDaElemZero);
        }

        static double[] W01_RendiTabDerivata(double[] inp_TabVal, int inp_DeltaPunti, double inp_ValPunto, bool inp_ParteDaElemZero)
        {
            // Trace with {0,2,6,12}, step 1 and point value 1: starting from index 0 the loop
            // gives {2,4,6} and the tail copy makes {2,4,6,6}. With the flag false it gives
            // {0,2,4,6}, and index 0 stays zero.
            double[] C_TabResult = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length - inp_DeltaPunti; k += 1)
            {
                double C_Temp = inp_TabVal[k + inp_DeltaPunti] - inp_TabVal[k];

                if (inp_ParteDaElemZero)
                {
                    C_TabResult[k] = C_Temp / (inp_DeltaPunti * inp_ValPunto);
                }
                else
                {
                    C_TabResult[k + 1] = C_Temp / (inp_DeltaPunti * inp_ValPunto);
                }
            }
            // iDim is the index of the last value written. It is clamped to 0 when the array holds
            // no more samples than the step; in that case the loop computes nothing and the result
            // stays all zeros.
            int iDim = C_TabResult.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero == true ? 0 : 1);

            if (iDim < 0)
            {
                iDim = 0;
            }

            for (int k = iDim + 1; k < C_TabResult.Length; k += 1)
            {
                C_TabResult[k] = C_TabResult[iDim];
            }
            return C_TabResult;
        }

        static double[] W02_RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            double[] C_TabResult = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length; k += 1)
            {
                if (k > 0)
                {
                    double v_1 = inp_TabVal[k - 1];
                    double v0 = inp_TabVal[k];
                    // Ordering the pair by value lets the cases below test only the smaller and
                    // the larger sample. A segment's area does not depend on which end comes
                    // first.
                    if (v_1 > inp_TabVal[k])
                    {
                        // scambio le variabili per tenere i calcoli dell'itegrale
                        v_1 = inp_TabVal[k];
                        v0 = inp_TabVal[k - 1];
                    }

                    // CASO 1) ENTRAMBI I VALORI SONO >= 0
                    if (v_1 >= 0 && v0 >= 0)
                    {
                        // With both samples non-negative, this is the rectangle under the smaller
                        // sample plus a triangle, i.e. dx*(a+b)/2. The all-negative case below is
                        // the same trapezoid and gives a negative area.
                        C_TabResult[k] = inp_DeltaX * v_1;
                        C_TabResult[k] += (inp_DeltaX * (v0 - v_1)) / 2;
                    }
                    else if (v_1 < 0 && v0 < 0)
                    {
                        C_TabResult[k] = (inp_DeltaX) * v0;
                        C_TabResult[k] += (inp_DeltaX * (v_1 - v0)) / 2;
                    }
                    else
                    {
                        // 2015_12_17 estratto la parte che calcola la frazione del segmeto da considerare
                        double C_Perc = (inp_DeltaX * (Math.Abs(v_1))) / (v0 - v_1);

                        // Calcolo la parte sotto lo 0
                        double C_VolParteSottoZero = C_Perc * (v_1) / 2;

                        // Calcolo la parte sopra lo 0
                        double C_VolParteSopraZero = (inp_DeltaX - C_Perc) * (v0) / 2;

                        // When the signs differ, C_Perc is the x distance from the negative sample
                        // to the zero crossing, and the two triangles are added. With -1 and 3 and
                        // dx 1: C_Perc is 0.25, the part below zero is -0.125, the part above is
                        // 1.125, and the total is 1.0. The divisor is positive here because the
                        // smaller value is negative and the larger is not.
                        C_TabResult[k] = C_VolParteSottoZero + C_VolParteSopraZero;
                    }
                    // Accumulates, so each element holds the area from sample 0 onward. Element 0
                    // stays 0 until the constant is added: {1,3} with dx 1 and constant 10 gives
                    // {10,12}.
                    C_TabResult[k] += C_TabResult[k - 1];
                }
            }

            for (int k = 0; k < inp_TabVal.Length; k += 1)
            {
                C_TabResult[k] += inp_Costante;
            }
            return C_TabResult;
        }

        static double[] W03_RendiTabDeltaPerc(double[] inp_TabVal, int inp_DeltaPunti, bool inp_ParteDaElemZero)
        {
            double[] C_TabResult = new double[inp_TabVal.Length];
            for (int k = 0; k < inp_TabVal.Length - inp_DeltaPunti; k += 1)
            {
                double C_Temp = inp_TabVal[k + inp_DeltaPunti] - inp_TabVal[k];
                // This is the previous sample; its absolute value is the divisor,
                // and a zero is replaced by 1 to avoid dividing by zero.
                double C_VlnPrecedente = inp_TabVal[k];
                if (C_VlnPrecedente == 0)
                    C_VlnPrecedente = 1;
                else
                    C_VlnPrecedente = Math.Abs(C_VlnPrecedente);
                if (inp_ParteDaElemZero)
                {
                    // e.g. from 50 to 100 the change is 100 * 50 / 50 = 100, measured against the
                    // previous value.
                    C_TabResult[k] = 100 * C_Temp / C_VlnPrecedente;
                }
                else
                {
                    C_TabResult[k + 1] = 100 * C_Temp / C_VlnPrecedente;
                }
            }
            // Uses the same padding as the derivative. A negative previous value divides by its
            // magnitude, so going from -50 to -25 gives +50.
            int iDim = C_TabResult.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero == true ? 0 : 1);

            if (iDim < 0)
            {
                iDim = 0;
            }

            for (int k = iDim + 1; k < C_TabResult.Length; k += 1)
            {
                C_TabResult[k] = C_TabResult[iDim];
            }
            return C_TabResult;
        }
    }
}
