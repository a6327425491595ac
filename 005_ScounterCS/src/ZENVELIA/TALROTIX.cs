/*
 * Provides a radix-2 FFT and a direct DFT, window functions and their inverses, and conversions
 * between decibel and linear levels, all working in place on double arrays or returning new ones.
 * A forward spectrum comes from CalcolaFFT, whose output is divided by N/2 - 0.5 in
 * W02_CalcolaFFTAmpAggiustate. CalcolaFFTInversa multiplies that factor back in, so a spectrum
 * made by CalcolaFFT returns to the original samples. ApplicaFinestra applies a window to the real
 * time samples before the FFT by dispatching to one W01 routine per window, and
 * ApplicaFinestraInversa divides the same window back out through the matching W5 routine. The
 * amplitude/phase helpers convert between the first half of a real signal's spectrum and the full
 * conjugate-symmetric real/imaginary pair.
 */
using System;
using System.Diagnostics;

namespace ZENVELIA
{
    public static class TALROTIX
    {
        /// <summary>
        /// Window selector, stored as a short, shared by the window, inverse window, amplitude
        /// correction and noise bandwidth methods.
        /// </summary>
        public enum TipoFinestra : short
        {
            blackman = 0,
            blackmanHann = 1, 
            flatTop = 2,  
            hamming = 3,
            hann = 4, 
            rectangle = 5,  
            triangle = 6
        }

        /// <summary>
        /// Level returned by the dB conversions when the linear value is zero or negative, where
        /// the logarithm would be undefined.
        /// </summary>
        const double VAL_DB_MINIMO = (-199.0);

        /// <summary>
        /// Multiplies the samples in place by the chosen window, including its amplitude correction
        /// factor; rectangle and values outside the enum leave the array untouched.
        /// </summary>
        public static void ApplicaFinestra( TipoFinestra inp_tipoFinestra, 
                                            ref double[] io_TabReal)
        {
            W01_ApplicaFinestra(inp_tipoFinestra, ref io_TabReal);
            return;
        }

        /// <summary>
        /// Reverses ApplicaFinestra in place by dividing each sample by the same window value and
        /// correction; wherever the window is exactly zero the sample becomes 0, because the
        /// original value cannot be recovered there.
        /// </summary>
        public static void ApplicaFinestraInversa
                                        ( TipoFinestra inp_tipoFinestra,
                                          ref double[] io_TabReal)
        {
            W05_ApplicaFinestraInversa( inp_tipoFinestra, ref io_TabReal);
            return;
        }


        //  3.1	Funzione per il calcolo della trasformata di Fourier
        //      (algoritmo di Cooley-Tukey).
        public static void CalcolaFFT(ref double[] io_TabReal, ref double[] io_tab_imag)
        {
            long i;
            int j;
            int k;
            int n;
            int le;
            int le1;
            int ip;
            int nm1;
            int nv2;
            double ur;
            double ui;
            double wr;
            double wi;
            double tr;
            double ti;

            // In-place radix-2 decimation-in-time transform. Both arrays must have the same
            // length, a power of two, and hold the real and imaginary input; on return they hold
            // the spectrum divided by N/2 - 0.5.
            int NP = io_TabReal.Length;
            nm1 = NP - 1;
            nv2 = NP / 2;

            // Number of butterfly stages, which is log2 of the length; for 1024 samples n = 10.
            n = (int)((Math.Log(NP) / Math.Log(2)));

            j = nv2;

            // Bit-reversal reordering: j tracks the bit-reversed counterpart of i, and each pair
            // is swapped only once, when i < j. For N = 8 the swapped pairs are (1,4) and (3,6),
            // since 001 reverses to 100 and 011 to 110. Indices 0 and N-1 are their own reverse,
            // and the loop bounds skip them.
            for(i = 1;i <= NP - 2;i++)
            {
                if (i < j)
                {
                    tr = io_TabReal[j];
                    ti = io_tab_imag[j];
                    io_TabReal[j] = io_TabReal[i];
                    io_tab_imag[j] = io_tab_imag[i];
                    io_TabReal[i] = tr;
                    io_tab_imag[i] = ti;
                }

                k = nv2;

                // Adds one to j in reversed bit order by clearing the leading set bits from the
                // top down, then setting the first clear one. Trace for N = 8 with j = 6 at i = 3:
                // k = 4 ≤ 6 gives j = 2, k = 2 ≤ 2 gives j = 0, then k = 1 > 0, so j becomes 1 for
                // i = 4.
                while (k <= j)
                {
                    j -= k;
                    k /= 2;
                }

                j += k;

            }

            // Stage k combines blocks of le = 2^k points, each made of two halves of le1 points;
            // stage 1 pairs neighbours, and the last stage spans the whole array.
            for (k = 1; k <= n; k++)
            {
                int l1;
                le = (int)(Math.Pow(2, k));
                le1 = le / 2;
                ur = 1.0;
                ui = 0.0;

                // Twiddle step e^(-iπ/le1); the minus sign on the sine gives the forward-transform
                // convention. ur and ui start at 1 + 0i and are rotated by this step once per j.
                wr = (double)(Math.Cos(Math.PI / (double)le1));
                wi = (double)(-Math.Sin(Math.PI / (double)le1));

                for (j = 1; j <= le1; j++)
                {
                    // Butterfly: the lower element i and the upper element i + le1 become a + w·b
                    // and a - w·b, with w = ur + i·ui. i steps by le, so it visits the same
                    // position in every block. Writing the upper element first is harmless because
                    // tr and ti already hold w·b and the lower element is still unchanged.
                    for (i = j - 1; i <= nm1; i += le)
                    {
                        l1 = (int)(i + le1);
                        tr = io_TabReal[l1] * ur - io_tab_imag[l1] * ui;
                        ti = io_TabReal[l1] * ui + io_tab_imag[l1] * ur;
                        io_TabReal[l1] = io_TabReal[i] - tr;
                        io_tab_imag[l1] = io_tab_imag[i] - ti;
                        io_TabReal[i] = io_TabReal[i] + tr;
                        io_tab_imag[i] = io_tab_imag[i] + ti;
                    }
 
                    // Complex multiply u = u·w; tr keeps the old ur because ur is overwritten
                    // before ui is computed from it.
                    tr = ur;
                    ur = (tr * wr) - (ui * wi);
                    ui = (tr * wi) + (ui * wr);
                }

            }

            // Amplitude scaling: a sine of amplitude A centred on a bin yields a magnitude of
            // about A·N/2, so dividing by N/2 - 0.5 brings it close to A. CalcolaFFTInversa
            // depends on this exact factor.
            W02_CalcolaFFTAmpAggiustate(ref io_TabReal, ref io_tab_imag);
            return;
        }

        //  Funzione per il calcolo della trasformata di Fourier inversa
        //      (algoritmo di Cooley-Tukey), restituisce la serie temporale del segnale
        public static void CalcolaFFTInversa(double[] inp_TabFFTReal, double[] inp_TabFFTImm,
                                         out double[] io_TabReal, out double[] io_TabImag)
        {
            // Inverse computed by the conjugate method: IDFT(X) = conj(DFT(conj(X)))/N. The inputs
            // are cloned so the caller's spectrum is not modified, and their length must be the
            // same power of two.
            io_TabReal = (double[])inp_TabFFTReal.Clone();
            io_TabImag = (double[])inp_TabFFTImm.Clone();

            // The two multiplications by N/2 - 0.5 cancel two divisions: the one applied when
            // CalcolaFFT produced the spectrum, and the one CalcolaFFT applies again inside this
            // method. A round trip through both methods therefore returns the original samples.
            W03_CalcolaFFTInversaAmpAggiustate( ref io_TabReal, ref io_TabImag);

            W03_CalcolaFFTInversaAmpAggiustate( ref io_TabReal, ref io_TabImag);

            for( int i = 0;i <io_TabImag.Length;i++)
            {
                // Conjugates the input before the forward transform.
                io_TabImag[i] = (-1)*io_TabImag[i];
            }
            TALROTIX.CalcolaFFT(ref io_TabReal, ref io_TabImag);

            // Plain 1/N normalisation followed by the final conjugation; for a real signal the
            // imaginary results should come out near zero.
            double n = (double)io_TabImag.Length;
            for( int i = 0;i < (int)io_TabImag.Length;i++)
            {
                io_TabReal[i] = io_TabReal[i]/n;
                io_TabImag[i] = -io_TabImag[i]/n;
            }

            return;
        }

        public static double RendiAmpLinDaAmpLogInDb
                                    (   double inp_AmpInDb,
                                        double inp_Opt_ValRif = (1.0))
        {
            // Returns 10^(dB/20) times the reference: 20 dB gives 10, and -6 dB gives about 0.501.
            return (Math.Pow( (10.0), (inp_AmpInDb/(20.0)))) * inp_Opt_ValRif;
        }
        public static double RendiAmpLogInDbDaAmpLin
                                    (   double inp_AmpLin,
                                        double inp_Opt_ValRif = (1.0))
        {
            double out_DB;
            // Zero or negative amplitudes map to VAL_DB_MINIMO instead of reaching Log10. Example:
            // 0.1 with reference 1.0 gives -20 dB.
            if( inp_AmpLin > 0.0 )
            {
                out_DB = 20.0 * Math.Log10( inp_AmpLin/inp_Opt_ValRif);
            }
            else
            {
                out_DB = VAL_DB_MINIMO;
            }
            return out_DB;
        }

        public static double RendiCorrezioneMediaAmpiezza
                                        (   TipoFinestra inp_tipoFinestra)
        {
            double outCorrAmpiezza;
            // Per-window amplitude correction; triangle has no case of its own and, like any value
            // outside the enum, receives 1.0.
            switch (inp_tipoFinestra)
            {

                case TipoFinestra.blackman:
                    outCorrAmpiezza = 0.9595 ;
                    break;
                case TipoFinestra.blackmanHann:
                    outCorrAmpiezza = 0.9734;
                    break;
                case TipoFinestra.flatTop:
                    outCorrAmpiezza = 1.42;
                    break; 
                case TipoFinestra.hamming:
                    outCorrAmpiezza = 0.9372;
                    break;
                case TipoFinestra.hann:
                    outCorrAmpiezza = 0.9486;
                    break;
                case TipoFinestra.rectangle:
                    outCorrAmpiezza = 0.872;
                    break;
                default:
                    outCorrAmpiezza = 1.0;
                    break;
            }
            return outCorrAmpiezza;
        }

        public static double RendiEquivalentNoiseBW (TipoFinestra inp_tipoFinestra )
        {
            // Equivalent noise bandwidth in bins for each window, with rectangle at 1.0; an
            // unlisted value fails the assertion and the method returns 0.0.
            double outEquivNoiseBandWidth = 0.0;
            switch (inp_tipoFinestra)
            {
                case TipoFinestra.blackman: 
                    outEquivNoiseBandWidth = 1.727 ;
                    break;
                case TipoFinestra.blackmanHann:
                    outEquivNoiseBandWidth = 2.1495;
                    break;
                case TipoFinestra.flatTop :
                    outEquivNoiseBandWidth = 3.77;
                    break;
                case TipoFinestra.hamming :
                    outEquivNoiseBandWidth = 1.363;
                    break;
                case TipoFinestra.hann :
                    outEquivNoiseBandWidth = 1.5;
                    break;
                case TipoFinestra.rectangle :
                    outEquivNoiseBandWidth = 1.0;
                    break;
                case TipoFinestra.triangle :
                    outEquivNoiseBandWidth = 1.3335;
                    break; 
                default:
                    Trace.Assert(false, "TALROTIX.RendiEquivalentNoiseBW tipo finestra non previsto inp_tipoFinestra: " + 
                                        inp_tipoFinestra.ToString());
                    break;
            }
            return outEquivNoiseBandWidth;
        }
        public static double RendiPotLogInDbDaPotLin
                                    (   double inp_PotLin,
                                        double inp_Opt_ValRif = (1.0))
        {
            double out_DB;
            // Power version using 10·log10, so 100 gives 20 dB; zero or negative powers give
            // VAL_DB_MINIMO.
            if( inp_PotLin > 0.0 )
            {
                out_DB = 10.0 * Math.Log10(inp_PotLin/inp_Opt_ValRif);
            }
            else
            {
                out_DB = VAL_DB_MINIMO;
            }
            return out_DB;
        }

        public static double RendiSommaInDbDaAmpInDb
                                            (double inp_Pot1, double inp_Pot2)
        {
            // Converts both levels to linear, combines them as a root sum of squares and returns
            // the result in dB: two 0 dB inputs give sqrt(2), about +3.01 dB.
            double pot1 = RendiAmpLinDaAmpLogInDb(inp_Pot1, 1.0);
            double pot2 = RendiAmpLinDaAmpLogInDb(inp_Pot2, 1.0);

            double potTot = Math.Sqrt(pot1 * pot1 + pot2 * pot2);

            double somma = 20.0 * Math.Log10(potTot);
            return somma;
        }

        public static void TrasformaFFTAmpDaLinInDb
                                        (   double[] inp_TabAmpLin,
                                            out double[] out_TabAmpInDb,
                                            double inp_Opt_ValRif = (1.0))
        {
            // The output has the input's length, and each element is converted separately, so
            // non-positive entries become VAL_DB_MINIMO.
            out_TabAmpInDb = new double[ inp_TabAmpLin.Length ];

            for (int i = 0; i < inp_TabAmpLin.Length; i++)
            {
                // The optional inp_Opt_ValRif argument is passed on as the reference level.
                out_TabAmpInDb[i] = RendiAmpLogInDbDaAmpLin(inp_TabAmpLin[i], inp_Opt_ValRif);
            }

            return;
        }
       
        public static void TrasformaFFTInAmpiezzaEFase
                            ( double[] inpTabReal, double[] inpTabImag, 
                              out double[] outTabAmp, out double[] outTabFase)
        {
            // Only the first N/2 bins are kept, the non-redundant half of a real signal's
            // spectrum; integer division means an input of 9 points yields 4 bins.
            outTabAmp = new double[inpTabReal.Length / 2];
            outTabFase = new double[inpTabReal.Length / 2];

            for (int i=0; i < outTabAmp.Length;i++)
            {
               outTabAmp[ i] = Math.Sqrt(inpTabReal[i]*inpTabReal[i] 
                                        + inpTabImag[i]*inpTabImag[i]);

               // Phase from Atan2 is in radians between -π and π, and is 0 for a bin whose two
               // parts are both zero.
               outTabFase[ i] = Math.Atan2(inpTabImag[i], inpTabReal[i]);
            }

            return;
        }

        //  3.32	Funzione per la costruzione di valori Real ed Immaginari
        //              di FFT a partire da ampiezza e fase
        public static void TrasformaFFTLinInRealEImm
                            (   double[] inp_TabAmpLin, double[] inp_TabFasi,
                                out double[] out_TabReal, out double[] out_TabImm)
        {
            // Builds a full spectrum twice the input length: the first M slots come from polar
            // form, and the rest are mirrored as complex conjugates so an inverse transform yields
            // a real signal.
            out_TabReal = new double[  2 * inp_TabAmpLin.Length];
            out_TabImm  = new double[ out_TabReal.Length ];

            for( int i= 0;i<inp_TabAmpLin.Length;i++)
            {
                out_TabReal[i] = inp_TabAmpLin[i] * Math.Cos(inp_TabFasi[i]);
                out_TabImm[i]  = inp_TabAmpLin[i] * Math.Sin(inp_TabFasi[i]);			
            }

            //	3.24.4 l'array fft è simmetrico ma con parte immaginaria negata
            for (int i =   inp_TabAmpLin.Length  ;i < out_TabReal.Length ; i++)
            {
                // Mirror index j = 2M - i. For M = 4, slots 5, 6 and 7 copy slots 3, 2 and 1
                // conjugated; slot 4 reads itself while still zero, so it stays 0, and slot 0 is
                // never mirrored.
                int j = out_TabReal.Length - i;
                out_TabReal[i] =  (  out_TabReal[j] );
                out_TabImm [i] =  ( -out_TabImm[j] );
            }

            return;
        }

        public static void TrasformaFFTLogInRealEImm
                            (   double[] inp_TabAmpInDB, double[] inp_TabFasi,
                                out double[] out_TabAmpLin, out double[] out_TabImm)
        {
            double[] tabAmpLin = new double[inp_TabAmpInDB.Length];

            for (int i = 0; i < tabAmpLin.Length; i++)
            {
                // Decibel levels become linear amplitudes with reference 1.0 before the
                // polar-to-rectangular conversion; the first output receives the real parts.
                tabAmpLin[i] = RendiAmpLinDaAmpLogInDb(inp_TabAmpInDB[i], (1.0));
            }
           
            TrasformaFFTLinInRealEImm(tabAmpLin, inp_TabFasi,
                                     out out_TabAmpLin, 
                                     out out_TabImm);

            return;
        }

        /******************************   PRIVATE   ***************************/
        private static void W01_ApplicaFinestra
                                ( TipoFinestra inp_tipoFinestra, 
                                  ref double[] io_TabReal)
        {
            // Every routine uses N - 1 as the divisor in its cosine argument, except the triangle,
            // which uses N. Rectangle and unknown values fall through with the data unchanged.
            switch (inp_tipoFinestra)
            {
                case TipoFinestra.blackman:
                    W01A_ApplicaFinestraBlackman( inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.blackmanHann:
                    W01B_ApplicaFinestraBlackmanHann(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.flatTop:
                    W01C_ApplicaFinestraFlatTop(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.hamming :
                    W01D_ApplicaFinestraHamming(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.hann:
                    W01E_ApplicaFinestraHann(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.rectangle:
                    // niente da applicare
                    break;

                case TipoFinestra.triangle:
                    W01F_ApplicaFinestraTriangle(inp_tipoFinestra, ref io_TabReal);
                    break;

                default:
                    break;
            }
            return;
        }

        private static void W01A_ApplicaFinestraBlackman
                                        ( TipoFinestra inp_tipoFinestra, 
                                          ref double[] io_TabReal)
        {
            // Blackman window 0.42 - 0.5cos(2πi/(N-1)) + 0.08cos(4πi/(N-1)), symmetric, with ends
            // at zero in exact arithmetic. The factor 2.38095238 is 1/0.42, the reciprocal of the
            // window's mean, so a sine keeps its amplitude in the spectrum.
            int iTabMultiple = io_TabReal.Length - 1;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                io_TabReal[i] *=  (0.42 - 0.5 * Math.Cos(2 * Math.PI*i/iTabMultiple) 
                                    + 0.08 * Math.Cos(4 * Math.PI*i/iTabMultiple));

                //  3.25.7 correzione normalizzazione livello ampiezza finestra non rettangolare 2.38
                io_TabReal[i] *= 2.38095238;	
            }
            return;
        }

        private static void W01B_ApplicaFinestraBlackmanHann
                                        (   TipoFinestra inp_tipoFinestra,
                                            ref double[] io_TabReal)
        {
            // Product of Blackman and Hann samples; the product's mean is 0.21 + 0.125 = 0.335,
            // and 2.985069 is its reciprocal.
            int iTabMultiple = io_TabReal.Length - 1;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                //  calcolo campione blackman
                io_TabReal[i] *=  (0.42 - 0.5 * Math.Cos(2 * Math.PI*i/iTabMultiple) 
                                    + 0.08 * Math.Cos(4 * Math.PI*i/iTabMultiple));

                //	calcolo campione hanning
                io_TabReal[i]  *= (0.5 - 0.5 * Math.Cos(2 * Math.PI * i/iTabMultiple) );

                //  3.25.8 correzione normalizzazione livello ampiezza finestra Blackman-Hann 2.985069
                io_TabReal[i] *= 2.985069;	
            }
            return;
        }

        private static void W01C_ApplicaFinestraFlatTop
                                        (   TipoFinestra inp_tipoFinestra, 
                                            ref double[] io_TabReal)
        {
            // Five-term flat-top window, running from 0.004 at the ends to 4.64 at the centre. Its
            // constant term is 1.0, so its mean is already 1 and no correction factor follows.
            int iTabMultiple = io_TabReal.Length -1;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                io_TabReal[i] *=  1.0 - 1.93 * Math.Cos(2 * Math.PI * i/iTabMultiple) 
                                    + 1.29	* Math.Cos(4 * Math.PI * i/iTabMultiple)
                                    - 0.388 * Math.Cos(6 * Math.PI * i/iTabMultiple)
                                    + 0.032 * Math.Cos(8 * Math.PI * i/iTabMultiple) ;
            }
            return;
        }

        private static void W01D_ApplicaFinestraHamming
                                        (   TipoFinestra inp_tipoFinestra,
                                            ref double[] io_TabReal)
        {
            // Hamming window with mean 0.54; 1.851851851852 is 1/0.54.
            int iTabMultiple = io_TabReal.Length -1;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                io_TabReal[i] *= (0.54 - 0.46 * Math.Cos(2 * Math.PI*i/iTabMultiple));

                //  3.25.10 correzione ampiezza finestra Hamming 1.851851851852
                io_TabReal[i] *=  1.851851851852;
            }
            return;
        }

        private static void W01E_ApplicaFinestraHann
                                        (   TipoFinestra inp_tipoFinestra,
                                            ref double[] io_TabReal)
        {
            // Hann window with mean 0.5, hence the factor 2.0; its first sample is exactly zero.
            int iTabMultiple = io_TabReal.Length -1;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                io_TabReal[i] *=  0.5 - 0.5 * Math.Cos( 2 * Math.PI * i/iTabMultiple);

                //  3.25.9 correzione normalizzazione livello ampiezza finestra Hanning  2.0
                io_TabReal[i] *= 2.0;	
            }
            return;
        }

        private static void W01F_ApplicaFinestraTriangle
                                ( TipoFinestra inp_tipoFinestra, 
                                  ref double[] io_TabReal)
        {
            // The length is held as a double so L/2 is not truncated: w = (L - 2|L/2 - i|)/L. For
            // L = 8, i = 0 gives 0, i = 4 gives 1 and i = 7 gives 0.25. The factor 2.0 offsets a
            // mean of about 0.5.
            double iTabLen = io_TabReal.Length;
            for(int i = 0;i < io_TabReal.Length; i++)
            {
                // calcolo campione
                io_TabReal[i] *=  (iTabLen - Math.Abs( (double)(iTabLen / 2) - i) * 2 ) / iTabLen;

                //  3.25.12 correzione normalizzazione livello ampiezza finestra triangolare 2.0
                io_TabReal[i] *= 2.0;	
            }
            return;
        }

        private static void W02_CalcolaFFTAmpAggiustate( ref double[] io_TabReal, ref double[] io_TabImag)
        {
            // x = N/2 - 0.5, for example 511.5 for 1024 points; both parts are divided by the same
            // value, so phases are unchanged.
            double x = (long)io_TabReal.Length / 2.0 - 0.5;

            for (long i = 0; i < io_TabReal.Length; i++)
            {
                io_TabReal[i] = io_TabReal[i] / x;
                io_TabImag[i] = io_TabImag[i] / x;
            }

            return;
        }


        static public void W03_CalcolaFFTInversaAmpAggiustate( ref double[] io_TabReal, ref double[] io_TabImag)
        {
            // Exact inverse of W02_CalcolaFFTAmpAggiustate: multiplies both parts by the same N/2
            // - 0.5.
            double x = io_TabReal.Length / 2.0 - 0.5;
            for (int i = 0; i < io_TabReal.Length; i++)
            {
                io_TabReal[i] = io_TabReal[i] * x;
                io_TabImag[i] = io_TabImag[i] * x;
            }
            return;
        }

        private static void W05_ApplicaFinestraInversa( TipoFinestra inp_tipoFinestra,
                                                       ref double[] io_TabReal)
        {

            // Same dispatch as W01_ApplicaFinestra; each W5 routine repeats the formula and
            // correction of its W01 counterpart, so applying one after the other restores the
            // samples except where the window is zero.
            switch (inp_tipoFinestra)
            {
                case TipoFinestra.blackman:
                    W5A_ApplicaFinBlackmanInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.blackmanHann:
                    W5B_ApplicaFinBlackmanHannInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.flatTop:
                    W5C_ApplicaFinFlatTopInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.hamming:
                    W5D_ApplicaFinHammingInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.hann:
                    W5E_ApplicaFinHannInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                case TipoFinestra.rectangle:
                    // niente da applicare
                    break;

                case TipoFinestra.triangle:
                    W5F_ApplicaFinTriangleInv(inp_tipoFinestra, ref io_TabReal);
                    break;

                default:
                    break;
            }
            return;
        }

        private static void W5A_ApplicaFinBlackmanInv
                                       (TipoFinestra inp_tipoFinestra,
                                        ref double[] io_TabReal)
        {
            // Recomputes the Blackman sample, divides it out and then removes the 1/0.42 factor;
            // only a window value of exactly 0.0 is caught, and that sample is set to 0 instead of
            // being divided.
            int iTabMultiple = io_TabReal.Length - 1;
            for (int i = 0; i < io_TabReal.Length; i++)
            {
                // calcolo campione finestra 
                double feBlackan = 0.42 - 0.5 * Math.Cos(2 * Math.PI * i / iTabMultiple)
                                    + 0.08 * Math.Cos(4 * Math.PI * i / iTabMultiple);

                //  annullamento campione finestra
                if (feBlackan != 0.0)
                {
                    io_TabReal[i] = io_TabReal[i] / feBlackan;
                }
                else
                {
                    io_TabReal[i] = 0.0;
                }
                //  3.25.7 annullamento correzione normalizzazione livello ampiezza finestra non rettangolare 2.38
                io_TabReal[i] /= 2.38095238;

            }
            return;
        }

        private static void W5B_ApplicaFinBlackmanHannInv
                                        ( TipoFinestra inp_tipoFinestra, 
                                          ref double[] io_TabReal)
        {
            // Same Blackman-times-Hann product as W01B; where the Hann factor is exactly zero, as
            // at i = 0, the sample is set to 0.
            int iTabMultiple = io_TabReal.Length - 1;
            for (int i = 0; i < io_TabReal.Length; i++)
            {
                //   calcolo campione finestra 
                double feBlackan = 0.42 - 0.5 * Math.Cos(2 * Math.PI * i / iTabMultiple) + 
                                   0.08 * Math.Cos(4 * Math.PI * i / iTabMultiple);

                //  calcolo campione hanning
                feBlackan *= (0.5 - 0.5 * Math.Cos(2 * Math.PI * i / iTabMultiple));

                //   annullamento campione finestra
                if(feBlackan != 0.0)
                {
                    io_TabReal[i] = io_TabReal[ i] / feBlackan ;
	            }
                else
                {
                    io_TabReal[i] = 0.0;    
                }

                //  3.25.8 annullamento correzione normalizzazione livello ampiezza finestra Blackman-Hann 2.985069
                io_TabReal[i] /= 2.985069;
	        }
            return;
        }

        private static void W5C_ApplicaFinFlatTopInv( TipoFinestra inp_tipoFinestra, ref double[] io_TabReal)
        {
 	        // Divides the flat-top window out with no extra factor, matching W01C.
 	        int iTabMultiple = io_TabReal.Length - 1;
	        for(int i = 0;i < io_TabReal.Length; i++)
	        {	
		        // calcolo campione finestra 
		        double feFlatTop =  1.0 - 1.93 * Math.Cos(2 * Math.PI * i/iTabMultiple) 
                                     + 1.29	* Math.Cos(4 * Math.PI * i/iTabMultiple)
                                     - 0.388 * Math.Cos(6 * Math.PI * i/iTabMultiple)
                                     + 0.032 * Math.Cos(8 * Math.PI * i/iTabMultiple) ;
		
		        // annullamento campione
		        if(feFlatTop != 0.0)
                {
                    io_TabReal[i] = io_TabReal[i] / feFlatTop;
                }
		        else
                {
                    io_TabReal[i] = 0.0;
                }
	        }
            return;
        }

        private static void W5D_ApplicaFinHammingInv
                                    ( TipoFinestra inp_tipoFinestra,
                                      ref double[] io_TabReal)
        {
            // Hamming never drops below 0.08, so every sample is divided; the 1/0.54 factor is
            // removed afterwards.
            int iTabMultiple = io_TabReal.Length - 1;

            for (int i = 0; i < io_TabReal.Length; i++)
            {
                //  calcolo campione finestra 
                double feHamming = 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / iTabMultiple);
		
		        //  annullamento campione 
		        if(feHamming != 0.0)
		        {
                    io_TabReal[i] = io_TabReal[i] / feHamming;
		        }
		        else
		        {
                    io_TabReal[i] = 0.0;
		        }
		
		        //  3.25.10 annullamento correzione ampiezza finestra Hamming:
	            io_TabReal[i] /= 1.851851851852;
	        }
            return;
        }

        private static void W5E_ApplicaFinHannInv
                                        ( TipoFinestra inp_tipoFinestra,
                                          ref double[] io_TabReal)
        {
            // The Hann value at i = 0 is exactly zero, so that sample becomes 0; the factor 2.0 is
            // removed afterwards.
            int iTabMultiple = io_TabReal.Length - 1;
            for(int i = 0;i < io_TabReal.Length; i++)
	        {	
		        // calcolo campione finestra 
		        double feHann =  0.5 - 0.5 * Math.Cos(2 * Math.PI * i/iTabMultiple);
		
		        //  annullamento campione 
		        if(feHann != 0.0)
                {
                    io_TabReal[i] = io_TabReal[i] / feHann;
                }
		        else
                {
                    io_TabReal[i] = 0.0;
                }
		
		        //  3.25.9 annullamento: correzione normalizzazione livello ampiezza finestra Hanning  2.0
		        io_TabReal[i] /= 2.0;
	        }
            return;
        }

        private static void W5F_ApplicaFinTriangleInv
                                ( TipoFinestra inp_tipoFinestra,
                                  ref double[] io_TabReal)
        {
	        // Same triangle as W01F, computed with a double length; at i = 0 the window is 0, so
	        // that sample is set to 0.
	        double iTabLen = io_TabReal.Length;
	        for(int i = 0;i < io_TabReal.Length; i++)
	        {	
		        // calcolo campione finestra 
		        double feTrianlge = (iTabLen - Math.Abs((double)(iTabLen/2) - i ) * 2 ) / iTabLen;
		
		        //   annullamento campione 
		        if(feTrianlge != 0.0)
                {
                    io_TabReal[i] = io_TabReal[i] / feTrianlge;
                }
		        else
                {
                    io_TabReal[i] = 0.0;
                }
		
		        //  3.25.12 annullamento: correzione normalizzazione livello ampiezza finestra triangolare 2.0
		        io_TabReal[i] /= 2.0;
	        }
            return;
        }

        /**********************   TEST   ***************/
        //  3.70	Funzione per il calcolo della trasformata di Fourier
        //              in forma diretta (DFT).
        public static void Z_TEST_CalcolaDFT( ref double[] io_TabReal, ref double[] io_tab_imag)
        {
            double re;
            double im;
            double R, i, xx;
            // Direct O(N²) DFT that serves as a reference for CalcolaFFT and works for any length.
            // It reads only the real input, from a copy taken before the array is overwritten. The
            // sine sum is negated to match the e^(-i) sign, and the same W02 scaling makes the
            // results comparable bin by bin.
            double[] xReal = (double[])io_TabReal.Clone();
            R = io_TabReal.Length;
            for (int n = 0; n < io_TabReal.Length; n++)
            {
                re = 0;
                im = 0;
                for (int k = 0; k < xReal.Length; k++)
                {
                    re += xReal[k] * Math.Cos(n * 2 * Math.PI * k / R);
                    im += xReal[k] * Math.Sin(n * 2 * Math.PI * k / R);
                }
                io_TabReal[n] = re;
                io_tab_imag[n] = -im;
            }

            W02_CalcolaFFTAmpAggiustate(ref io_TabReal, ref io_tab_imag);

            return;
        }
    }
}
