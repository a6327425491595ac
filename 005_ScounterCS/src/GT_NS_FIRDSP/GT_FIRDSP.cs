/*
 * Low-pass filters audio sample blocks with a Blackman-windowed sinc FIR filter. The filter keeps
 * a copy of the previous block between calls, so samples at the start of a block are convolved
 * with the tail of the block before it. Coefficients are rebuilt on every call and scaled so they
 * sum to 1, which gives a gain of 1 at zero frequency. Blocks must be passed in stream order
 * through one instance.
 */
using System;

namespace GT_NS_FIRDSP
{
    public class GT_FIRDSP
    {
        private const double VAL_DB_MINIMO = -199;       // for internal decision
        /// <summary>
        /// Copy of the last input block, null until the first call; it supplies the samples before
        /// index 0 of the next block.
        /// </summary>
        private double[] W01_BuffInpPrec;

        // *****************************************************************
        // ************************************************************
        // PUBLIC REGION
        // ************************************************************
        // *****************************************************************
        public double[] FiltraLowPassDatiAudio(int inp_FirLen, double inp_BWNormal, double[] inp_Buffer)
        {
            return (W01_FiltraLowPassDatiAudio(inp_FirLen, inp_BWNormal, inp_Buffer));
        }

        public double[] RendiCoeffFiltroFirLP(int inp_FirLen, double inp_BWNormal)
        {
            return (W02_RendiCoeffFiltroFirLP(inp_FirLen, inp_BWNormal));
        }

        // *****************************************************************
        // GESTIONE
        // *****************************************************************

        private double[] W01_FiltraLowPassDatiAudio(int inp_FirLen, double inp_BWNormal, double[] inp_Buffer)
        {
            // BWRatio = (Upper Normal - Lower Normal) / 2
            // Normal freq = Freq * (2 / Sample rate)
            double[] RetVal;
            // The filter has inp_FirLen + 1 taps, so each output sample looks back up to
            // inp_FirLen input samples.
            double[] Coeff = W02_RendiCoeffFiltroFirLP(inp_FirLen, inp_BWNormal);
            double[] Results = new double[inp_Buffer.Length];
            // On the first call there is no earlier block, so the input array itself is returned
            // unfiltered.
            if (W01_BuffInpPrec != null)
            {
                for (int IND_Buffer = 0; IND_Buffer < inp_Buffer.Length; IND_Buffer++)
                {
                    Results[IND_Buffer] = 0;
                    int IndWbuffPrec;
                    for (int IndFir = 0; IndFir < Coeff.Length; IndFir++)
                    {
                        // Taps that reach before the start of this block read from the end of the
                        // previous block; for example, with a previous length of 1024, IND_Buffer
                        // 2 and IndFir 5, the index is 1024 + 2 - 5 = 1021. The previous block
                        // must therefore hold at least inp_FirLen samples, or the index goes
                        // negative.
                        if (IND_Buffer - IndFir < 0)
                        {
                            IndWbuffPrec = W01_BuffInpPrec.Length + IND_Buffer - IndFir;
                            Results[IND_Buffer] += W01_BuffInpPrec[IndWbuffPrec] * Coeff[IndFir];
                        }
                        else
                            Results[IND_Buffer] += inp_Buffer[IND_Buffer - IndFir] * Coeff[IndFir];
                    }
                }
            }
            else
                Results = inp_Buffer;

            // Stored as a copy so later changes to the caller's array do not change the history
            // used by the next call.
            W01_BuffInpPrec = new double[inp_Buffer.Length];
            Array.Copy(inp_Buffer, W01_BuffInpPrec, inp_Buffer.Length);
            RetVal = Results;
            return (RetVal);
        }
        private double[] W02_RendiCoeffFiltroFirLP(int inp_FirLen, double inp_BWRatio)
        {
            // BWR = (BWNORMAL hi - CWNORMAL LO) / 2

            // INVIO FIR Coeff!!, NON IL BUFFER!
            double[] RetVal;
            // This variable holds 2π, so sin(pi*BW*k)/k is the ideal low-pass sinc and pi*BW is
            // its limit at the centre tap.
            double pi = 2 * Math.PI;
            // M is the centre tap; with inp_FirLen 64 the taps run from m = 0 to 64 and are
            // symmetric around m = 32.
            int M = inp_FirLen / 2;
            // Scratch array of fixed size, so inp_FirLen must be below 5000.
            double[] PrepCoeff = new double[5000];
            for (int m = 0; m <= inp_FirLen; m++)
            {
                double h;
                if (m - M == 0)
                    h = pi * inp_BWRatio;
                else
                    h = Math.Sin((pi * inp_BWRatio) * (m - M)) / (m - M);

                // Blackman window, 0.42 - 0.5·cos(2πm/N) + 0.08·cos(4πm/N), with N = inp_FirLen.
                h *= 0.42 - 0.5 * Math.Cos(pi * m / inp_FirLen)
                + 0.08 * Math.Cos(2 * pi * m / inp_FirLen);

                PrepCoeff[m] = h;
            }
            RetVal = new double[inp_FirLen + 1];
            Array.Copy(PrepCoeff, RetVal, RetVal.Length);

            // NORMALIZE SUM = 1
            double MOD_08B_SumCoeffTotali = 0;
            // If the raw coefficients sum to zero, the division below gives infinities or NaN.
            for (int IndNorm = 0; IndNorm < RetVal.Length; IndNorm++)
                MOD_08B_SumCoeffTotali += RetVal[IndNorm];
            for (int IndNorm = 0; IndNorm < RetVal.Length; IndNorm++)
                RetVal[IndNorm] = RetVal[IndNorm] / MOD_08B_SumCoeffTotali;
            return (RetVal);
        }
    }
}
