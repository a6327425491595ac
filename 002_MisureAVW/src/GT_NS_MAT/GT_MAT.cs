/*
 * Turns a series of equally spaced samples into another series of the same length. It can produce
 * a finite-difference derivative, a percent change over a span of samples, or a running
 * trapezoidal integral shifted by a constant. Each public method forwards to its private worker.
 * The derivative and percent workers share one layout: each difference lands at its starting
 * index, or one slot later when inp_ParteDaElemZero is false. The last computed value is then
 * copied into the tail slots that no difference reaches.
 */
using System;

namespace GT_NS_MAT
{
    internal class GT_MAT
    {

        /// <summary>
        /// Restituisce tabelle delle variazioni percentuali di una grandezza divise dalla grandezza cui si rapportano
        /// Attenzione se grandezza cui si rapportano è zero conta come 1
        /// </summary>
        public static double[] RendiTabDeltaPerc(
            double[] inp_TabVal, 
            int inp_DistPunti = 1,
            bool inp_ParteDaElemZero = true)
        {
            return W03_RendiTabDeltaPerc(inp_TabVal, inp_DistPunti, inp_ParteDaElemZero);
        }

 

        /// <summary>
        /// Restituisce tabella derivata
        /// </summary>
        public static double[] RendiTabDerivata(
            double[] inp_TabVal,
            int inp_DistPunti = 1,
            double inp_ValPunto = 1,
            bool inp_ParteDaElemZero = true)
        {
            return W01_RendiTabDerivata(inp_TabVal, inp_DistPunti, inp_ValPunto, inp_ParteDaElemZero);
        }


        public static double[] RendiTabIntegrale(
            double[] inp_TabVal,
            double inp_DeltaX,
            double inp_Costante)
        {
            return W02_RendiTabIntegrale(inp_TabVal, inp_DeltaX, inp_Costante);
        }


        /// <summary>
        /// Divides the difference over inp_DeltaPunti samples by the x distance inp_DeltaPunti *
        /// inp_ValPunto. Example with [0,1,4,9], span 1 and step 1: starting at zero gives
        /// [1,3,5,5]; otherwise it gives [0,1,3,5], with slot 0 left at zero. If the span is not
        /// less than the length, no difference is taken and the table stays all zero.
        /// </summary>
        private static double[] W01_RendiTabDerivata(
            double[] inp_TabVal,
            int inp_DeltaPunti,
            double inp_ValPunto,
            bool inp_ParteDaElemZero)
        {
            double[] LO_TabDerivata = new double[inp_TabVal.Length];
            for (int LI_Cont = 0; LI_Cont < inp_TabVal.Length - inp_DeltaPunti; LI_Cont++)
            {
                double LO_ValY = inp_TabVal[LI_Cont + inp_DeltaPunti] - inp_TabVal[LI_Cont];
                if (inp_ParteDaElemZero)
                {
                    LO_TabDerivata[LI_Cont] = LO_ValY / (inp_DeltaPunti * inp_ValPunto);
                }
                else
                {
                    LO_TabDerivata[LI_Cont + 1] = LO_ValY / (inp_DeltaPunti * inp_ValPunto);
                }
            }
            // This is the last slot the loop wrote: Length - span - 1, plus one in the shifted
            // mode. It is clamped to 0 when the span covers the whole table.
            int LO_PrimoElFinale = LO_TabDerivata.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1);
            if (LO_PrimoElFinale < 0)
            {
                LO_PrimoElFinale = 0;
            }
            // Copies that last value into the remaining slots so the table has no trailing zeros;
            // in the example, the 5 at index 2 fills index 3.
            for (int LI_Cont = LO_PrimoElFinale +1; LI_Cont < LO_TabDerivata.Length; LI_Cont++)
            {
                LO_TabDerivata[LI_Cont] = LO_TabDerivata[LO_PrimoElFinale];
            }
            return LO_TabDerivata;
        }


        /// <summary>
        /// Builds the cumulative area under the samples, one strip of width inp_DeltaX per pair of
        /// neighbours, starting from 0 at index 0. Every branch below works out to the trapezoid
        /// dx*(y0+y1)/2. Example with [1,3], dx 2 and constant 10: the strip is 2*1 + 2*2/2 = 4,
        /// giving [10,14].
        /// </summary>
        private static double[] W02_RendiTabIntegrale(double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            double[] LO_TabIntegrale = new double[inp_TabVal.Length];
            for (int LI_Cont = 0; LI_Cont < inp_TabVal.Length; LI_Cont++)
            {
                if (LI_Cont > 0)
                {
                    double LO_Y0 = inp_TabVal[LI_Cont - 1];
                    double LO_Y1 = inp_TabVal[LI_Cont];
                    // Orders the pair so LO_Y0 is the smaller value; the sign tests below rely on
                    // this.
                    if (LO_Y0>inp_TabVal[LI_Cont])
                    {
                        LO_Y0 = inp_TabVal[LI_Cont];
                        LO_Y1 = inp_TabVal[LI_Cont-1];
                    }
                    // When both samples are on the same side of zero, the strip is a rectangle on
                    // the value nearer zero plus the triangle up to the other value.
                    if (LO_Y0 >= 0 && LO_Y1 >=0)
                    {
                        LO_TabIntegrale[LI_Cont] = inp_DeltaX * LO_Y0;
                        LO_TabIntegrale[LI_Cont] += inp_DeltaX * (LO_Y1 - LO_Y0) / 2;
                    }
                    else if (LO_Y0 < 0 && LO_Y1 <0)
                    {
                        LO_TabIntegrale[LI_Cont] = inp_DeltaX * LO_Y1;
                        LO_TabIntegrale[LI_Cont] += inp_DeltaX * (LO_Y0 - LO_Y1) / 2;
                    }
                    else
                    {
                        //cambio di fase!
                        double LO_DxNeg = inp_DeltaX * Math.Abs(LO_Y0) / (LO_Y1 - LO_Y0);
                        // Mixed signs after the swap mean LO_Y0 < 0 <= LO_Y1, so the divisor above
                        // is positive. The strip is split where the line crosses zero into a
                        // negative and a positive triangle. For 2 and -2 with dx 1, the crossing
                        // is at 0.5 and the areas -0.5 and 0.5 cancel.
                        double LO_SuperficieNeg = LO_DxNeg * LO_Y0 / 2;
                        double LO_SuperficiePos = (inp_DeltaX - LO_DxNeg) * LO_Y1 / 2;
                        LO_TabIntegrale[LI_Cont] = LO_SuperficieNeg + LO_SuperficiePos;
                    }
                    // Adds the running total so each slot holds the area from the first sample
                    // onward.
                    LO_TabIntegrale[LI_Cont] += LO_TabIntegrale[LI_Cont - 1];
                }
            }
            // The constant is added afterwards to every slot, index 0 included, so it becomes the
            // value at the first sample.
            for (int LI_ContX = 0; LI_ContX < inp_TabVal.Length; LI_ContX++)
            {
                LO_TabIntegrale[LI_ContX] += inp_Costante;
            }

            return LO_TabIntegrale;
        }


        /// <summary>
        /// Computes the percent change over inp_DeltaPunti samples relative to the earlier sample,
        /// with the same slot layout and tail fill as the derivative. Example: [50,100,100] with
        /// span 1, starting at zero, gives [100,0,0].
        /// </summary>
        private static double[] W03_RendiTabDeltaPerc(double[] inp_TabVal, int inp_DeltaPunti, bool inp_ParteDaElemZero)
        {
            double[] LO_TabPerc = new double[inp_TabVal.Length];
            for (int LI_Cont = 0; LI_Cont < inp_TabVal.Length - inp_DeltaPunti; LI_Cont++)
            {
                double LO_ValY =inp_TabVal[LI_Cont + inp_DeltaPunti] - inp_TabVal[LI_Cont];
                double LO_ValYDenom = inp_TabVal[LI_Cont];
                // A zero previous sample becomes 1, and the absolute value keeps the sign set by the
                // difference: 50 to -100 gives 100*(-150)/50 = -300.
                LO_ValYDenom = (LO_ValYDenom == 0) ? 1 : Math.Abs(LO_ValYDenom);
                if (inp_ParteDaElemZero)
                {
                    LO_TabPerc[LI_Cont] = 100 * LO_ValY / LO_ValYDenom;
                }
                else
                {
                    LO_TabPerc[LI_Cont + 1] = 100 * LO_ValY / LO_ValYDenom;
                }
            }
            int LO_PrimoElFinale = LO_TabPerc.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1);
            if (LO_PrimoElFinale < 0)
            {
                LO_PrimoElFinale = 0;
            }
            for (int LI_Cont = LO_PrimoElFinale + 1; LI_Cont < LO_TabPerc.Length; LI_Cont++)
            {
                LO_TabPerc[LI_Cont] = LO_TabPerc[LO_PrimoElFinale];
            }
            return LO_TabPerc;
        }

    }
}
