using System;

namespace GT_NS_MAT
{
    /// <summary>
    /// Static helpers that turn a sampled series into derivative, running-integral or
    /// percent-change series. Each result array has the same length as the input.
    /// </summary>
    class GT_MAT
    {

        /// <summary>
        /// Crea la tabella di valori delta% a partire dalla tabella originale
        /// </summary>
        /// <param name="inp_TabVal">Non può essere null</param>
        /// <param name="inp_DistPunti">Corrisponde al 2° parametro della funzione diff</param>
        /// <param name="inp_ParteDaElemZero">y(i+1) - y(i)  /  y(i+1)</param>
        public static double[] RendiTabDeltaPerc (double[] inp_TabVal, int inp_DistPunti = 1, bool inp_ParteDaElemZero = true)
        {
            return W03_RendiTabDeltaPerc (inp_TabVal, inp_DistPunti, inp_ParteDaElemZero);
        }
        /// <summary>
        /// Crea la tabella valori derivati a partire dalla tabella originale
        /// </summary>
        /// <param name="inp_TabVal">Non può essere null</param>
        public static double[] RendiTabDerivata (double[] inp_TabVal, int inp_DistPunti = 1, double inp_ValPunto = 1, bool inp_ParteDaElemZero = true)
        {
            return W01_RendiTabDerivata (inp_TabVal, inp_DistPunti, inp_ValPunto, inp_ParteDaElemZero);
        }
        public static double[] RendiTabIntegrale (double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            return W02_RendiTabIntegrale (inp_TabVal, inp_DeltaX, inp_Costante);
        }
        /// <summary>
        /// Calcolo della tabella derivata
        /// </summary>
        /// <param name="inp_TabVal">Tabella dei valori</param>
        /// <param name="inp_DeltaPunti">Serve a ingrandire il delta sulla x</param>
        /// <param name="inp_ValPunto">Valore reale di 1 punto</param>
        /// <param name="inp_ParteDaElemZero">False: parte da elemento1</param>
        /// <returns></returns>
        private static double[] W01_RendiTabDerivata (double[] inp_TabVal, int inp_DeltaPunti, 
                                                        double inp_ValPunto, bool inp_ParteDaElemZero)
        {
            // L'ultimo elemento viene calcolato uguale al penultimo
            double[] rOut0 = new double[inp_TabVal.Length];
            // Each result uses the sample inp_DeltaPunti positions ahead, so the loop stops that
            // many elements before the end. The tail slots are filled by the copy loop below.
            for (int i0 = 0; i0 < inp_TabVal.Length - inp_DeltaPunti; i0++)
            {
                double delta = inp_TabVal[i0 + inp_DeltaPunti] - inp_TabVal[i0];
                // When false, every result is stored one slot to the right, so element 0 stays
                // zero. Example: values 0,2,6 with step 1 and ValPunto 1 give the deltas 2 and 4,
                // stored as 2,4 from slot 0 or as 0,2,4.
                if (inp_ParteDaElemZero)
                {
                    rOut0[i0] = delta / (inp_DeltaPunti * inp_ValPunto);
                }
                else
                {
                    rOut0[i0 + 1] = delta / (inp_DeltaPunti * inp_ValPunto);
                }
            }
            // Clamped to zero so that a step longer than the table still gives a valid index.
            int ixult = rOut0.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1);
            if (ixult < 0)
            { ixult = 0; }
            // Every slot after ixult receives the value held at ixult.
            for (int i1 = ixult + 1; i1 < rOut0.Length; i1++)
            {
                rOut0[i1] = rOut0[ixult];
            }

            return rOut0;
        }
        /// <summary>
        /// Calcolo dell'integrale definito come differenza di aree sotto il grafico (se deltaX=1: area trapezio)
        /// Le aree valgono y(i) * deltaX
        /// </summary>
        /// <param name="inp_TabVal">Tabella dei valori</param>
        /// <param name="inp_DeltaX">Incremento della x</param>
        /// <param name="inp_Costante">Curva risulante è agganciata a questo valore</param>
        private static double[] W02_RendiTabIntegrale (double[] inp_TabVal, double inp_DeltaX, double inp_Costante)
        {
            // Element 0 is never assigned inside the loop, so after the constant is added it
            // equals inp_Costante.
            double[] rOut0 = new double[inp_TabVal.Length];
            for (int i0=0; i0<inp_TabVal.Length; i0++)
            {
                if (i0 > 0) {
                    double xBas = inp_TabVal[i0-1];
                    double xSop = inp_TabVal[i0];
                    // Orders the pair so that xBas <= xSop, which the sign tests below rely on.
                    if (xBas > inp_TabVal[i0]) 
                    {
                        xBas = inp_TabVal[i0];
                        xSop = inp_TabVal[i0-1];
                    }
                    // Both values are non-negative, so the strip area is a rectangle plus a
                    // triangle. Example: 2 and 4 with deltaX 1 give 2 + 1 = 3.
                    if (xBas >= 0 && xSop >= 0)
                    {
                        rOut0[i0] = inp_DeltaX * xBas;
                        rOut0[i0] += inp_DeltaX * (xSop-xBas) / 2;
                    }
                    else if (xBas < 0 && xSop < 0)
                    {
                        // Both values are negative, so the same trapezoid is built from the value
                        // closer to zero. The result is negative.
                        rOut0[i0] = inp_DeltaX * xSop;
                        rOut0[i0] += inp_DeltaX * (xBas-xSop) / 2;
                    }
                    else
                    {
                        // Caso di curva che taglia effettivamente lo zero
                        double dxPos = inp_DeltaX * Math.Abs(xBas) / (xSop-xBas);
                        // dxPos is the width up to the zero crossing, so the strip splits into two
                        // opposite-signed triangles. Example: -1 and 3 with deltaX 1 give dxPos
                        // 0.25 and areas -0.125 and 1.125, which sum to 1.0.
                        double areaPos = dxPos * xBas / 2;
                        double areaNeg = (inp_DeltaX-dxPos) * xSop / 2;
                        rOut0[i0] = (areaPos + areaNeg);
                    }
                    // Accumulates the strip areas, so each element is the integral from element 0
                    // up to i0.
                    rOut0[i0] += rOut0[i0-1];
                }
            }
            // The constant is added after accumulation so that it shifts every element exactly
            // once.
            for (int i1 = 0; i1 < inp_TabVal.Length; i1++)
            {
                rOut0[i1] += inp_Costante;
            }
            return rOut0;
        }
        /// <summary>
        /// Calcolo della tabella delta% originale
        /// </summary>
        /// <param name="inp_TabVal">Tabella valori</param>
        /// <param name="inp_DeltaPunti">Incremento di punti</param>
        /// <param name="inp_ParteDaElemZero">Tutto traslato a sinistra di un elemento</param>
        private static double[] W03_RendiTabDeltaPerc (double[] inp_TabVal, int inp_DeltaPunti, bool inp_ParteDaElemZero)
        {
            // L'ultimo elemento viene calcolato uguale al penultimo
            double[] rOut0 = new double[inp_TabVal.Length];
            // The same look-ahead bound as the derivative applies, and the tail is filled by
            // copying in the same way.
            for (int i0 = 0; i0 < inp_TabVal.Length - inp_DeltaPunti; i0++)
            {
                double numer = inp_TabVal[i0 + inp_DeltaPunti] - inp_TabVal[i0];
                double denom = inp_TabVal[i0];
                // A zero denominator is replaced by 1 to avoid dividing by zero. The absolute
                // value keeps the sign of the change. Example: 50 followed by 40 gives 100 * (40 -
                // 50) / 50 = -20.
                if (denom == 0)
                { denom = 1; }
                else
                { denom = Math.Abs(denom); }
                if (inp_ParteDaElemZero)
                {
                    rOut0[i0] = 100 * numer / denom;
                }
                else
                {
                    rOut0[i0 + 1] = 100 * numer / denom;
                }
            }
            int ixult = rOut0.Length - inp_DeltaPunti - 1 + (inp_ParteDaElemZero ? 0 : 1);
            if (ixult < 0)
            { ixult = 0; }
            for (int i1 = ixult + 1; i1 < rOut0.Length; i1++)
            {
                rOut0[i1] = rOut0[ixult];
            }

            return rOut0;
        }
    }
}
