using PrinoVel;
using ZENVELIA;
using JalriTro;
using System;
using System.Diagnostics;
using System.Linq;

namespace JALROBEX
{
    //*======================================================================

    public class GT_DSP_FFT
    {

        #region "PROPRIETA'"

        // Quanti bit usa ogni valore del buffer
        private int MOD_NumBit = 16;
        /// <summary>
        /// Only 8, 16 and 24 are accepted; any other value is ignored and the previous setting
        /// stays.
        /// </summary>
        public int NumBit
        {
            get { return this.MOD_NumBit; }
            set
            {
                switch (value)
                {
                    case 8:
                    case 16:
                    case 24:
                        {
                            this.MOD_NumBit = value;
                            break;
                        }
                }
            }
        }

        #endregion

        #region "DICHIARAZIONI"

        //-----( Dati dopo FFT non mediate )
        private double[] MOD_TabAmpLinFFT;
        public double[] TabAmpLinFFT
        {
            get { return this.MOD_TabAmpLinFFT; }
        }

        private double[] MOD_TabAmpLogFFT;
        public double[] TabAmpLogFFT
        {
            get { return this.MOD_TabAmpLogFFT; }
        }

        private double[] MOD_TabFaseFFT;
        public double[] TabFaseFFT
        {
            get { return this.MOD_TabFaseFFT; }
        }

        private double[] MOD_TabRealFFT;
        public double[] TabRealFFT
        {
            get { return this.MOD_TabRealFFT; }
        }

        private double[] MOD_TabImagFFT;
        public double[] TabImagFFT
        {
            get { return this.MOD_TabImagFFT; }
        }

        //-----( Dati dopo FFT yes mediate )
        private double[] MOD_TabAmpLinFFTMedia;
        public double[] TabAmpLinFFTMedia
        {
            get { return this.MOD_TabAmpLinFFTMedia; }
        }

        private double[] MOD_TabAmpLogFFTMedia;
        public double[] TabAmpLogFFTMedia
        {
            get { return this.MOD_TabAmpLogFFTMedia; }
        }

        //-----( Dati Dal Buffer DopoTrattamento )
        // Dati inseriti nel DSP e uscenti dal buffer dopo tutti i trattamenti necesari
        //  Es ATC -- InvertiPhaseQuadratura -- Spianatura Offset -- Limitazione QuadBuffer
        //  Lunghezza:   Numero di campioni dell'intero segnale
        // NUMERI REALI IN SCALA 10^-1 .. 10^+1 Es: da 0.3 a 1.5
        private double[] MOD_TabDatiAudio;
        public double[] TabDatiAudio
        {
            get { return this.MOD_TabDatiAudio; }
        }

        //-----( Varie )
        // Array di Oggetti per Fare Medie in modo semplice

        private PrinoVel.GT_Array MOD_ArrayGt;

        #endregion

        #region "METODI"

        #region "=== >> GALBERIX PRINCIPALI USATE"

        /// <summary>
        /// Full pipeline for one buffer: copy and scale the samples, window, FFT, zero out-of-band
        /// bins, then amplitude, phase and dB, and finally fold the new spectrum into the running
        /// average. Each call adds one cycle to the average, so calling it twice with the same
        /// buffer weights that buffer twice.
        /// </summary>
        public void ElaboraDatiDaAudioAdFFT(double[] inp_TabAmpDT, GT_DSP_Opzioni inp_OpzDsp, double inp_SRVero,
            double inp_SRNom, string inp_NomeDevAudioInp)
        {
            // The input is cloned so the scaling below never changes the caller's array.
            this.MOD_TabDatiAudio = (double[])inp_TabAmpDT.Clone();

            // Se le ampiezz sono intere, le trasforma in double da -1 a +1
            // Importantissimo perchè le elaborazioni FFT riportano valori DB RMS riferiti ad un dato tra -1 e +1
            W00_SeServeDaShortADoubleMen1Piu1(ref this.MOD_TabDatiAudio);

            // ----( Calcola la FFT )
            this.MOD_TabRealFFT = (double[])this.MOD_TabDatiAudio.Clone();
            // The imaginary part starts at zero because the input is a real signal. It must have
            // the same length as the real part for the FFT call.
            this.MOD_TabImagFFT = new double[this.MOD_TabDatiAudio.Length];
            TALROTIX.ApplicaFinestra(inp_OpzDsp.TipoFinestra, ref this.MOD_TabRealFFT);
            TALROTIX.CalcolaFFT(ref this.MOD_TabRealFFT, ref this.MOD_TabImagFFT);
            // Zeroing happens on the complex bins before they become amplitude and phase. The
            // removed bins then read as zero amplitude, and as minus infinity or a floor value in
            // dB, depending on TrasformaFFTAmpDaLinInDb.
            W12_AzzeraBinFreqTroppoBassa(inp_OpzDsp.FreqMinNonAzzerata, inp_SRVero, ref this.MOD_TabRealFFT,
                ref this.MOD_TabImagFFT);
            W13_AzzeraBinFreqTroppoAlta(inp_OpzDsp.FreqMaxNonAzzerata, inp_SRVero, ref this.MOD_TabRealFFT,
                                        ref this.MOD_TabImagFFT);
            TALROTIX.TrasformaFFTInAmpiezzaEFase(this.MOD_TabRealFFT, this.MOD_TabImagFFT, out this.MOD_TabAmpLinFFT,
                                                out this.MOD_TabFaseFFT);

            // Normalizza TabAmpLinFFT in modo tale che un picco dell'ADC equivaalga a 0dB
            if (inp_OpzDsp.NormalizzaADC)
            {
                this.MOD_TabAmpLinFFT = GT_DSP_Normalizza.RendiFftAmpNorm(this.MOD_TabAmpLinFFT);
            }

            TALROTIX.TrasformaFFTAmpDaLinInDb(this.MOD_TabAmpLinFFT, out this.MOD_TabAmpLogFFT);

            // ---( Calcola gli Array Con le Medie )
            if (this.MOD_ArrayGt == null)
            {
                // The averaging object is sized from the first spectrum length. A later change of
                // buffer length with the same NumCicliMedia does not rebuild it.
                this.MOD_ArrayGt = new GT_Array(this.MOD_TabAmpLinFFT.Length, inp_OpzDsp.NumCicliMedia);
            }

            // Deve anche rifare la classe nei casi in cui è cambiato NumCicliMedia
            if ((this.MOD_ArrayGt != null) && (this.MOD_ArrayGt.NumElemMedia != inp_OpzDsp.NumCicliMedia))
            {
                // A new object discards every accumulated cycle, so changing NumCicliMedia
                // restarts the average from empty.
                this.MOD_ArrayGt = new GT_Array(this.MOD_TabAmpLinFFT.Length, inp_OpzDsp.NumCicliMedia);
            }

            // Calcola Medie - Trasformazioni in Db
            //* I risultati saranno dei double tipo N con scala da 1E-1 a 1E+1 (Può essere assoluta o dB )

            // YES MEDIA
            this.MOD_TabAmpLinFFTMedia = this.MOD_ArrayGt.RendiArrayMediaLunga(this.MOD_TabAmpLinFFT);
            // The dB average comes from the averaged linear amplitudes, not from averaging dB
            // values. For example, the dB of the mean of 0.1 and 1.0 is about -5.2 dB, not -10.
            TALROTIX.TrasformaFFTAmpDaLinInDb(this.MOD_TabAmpLinFFTMedia, out this.MOD_TabAmpLogFFTMedia);
        }

        /// <summary>
        /// Clears the accumulated cycles without rebuilding the object; before the first analysis
        /// there is nothing to clear.
        /// </summary>
        public void ResetArrayMediaLunga()
        {
            if (this.MOD_ArrayGt != null)
            {
                this.MOD_ArrayGt.ResetMediaInRendiArrayMediaLunga();
            }
        }

        /// <summary>
        /// Memberwise copy: the result shares the same arrays and the same averaging object, so
        /// later analysis on either instance also moves the other's average.
        /// </summary>
        public GT_DSP_FFT ShallowCopy()
        {
            return (GT_DSP_FFT)this.MemberwiseClone();
        }
        #endregion

        #region "=== >> GALBERIX PRIVATE USATE"

        /// <summary>
        /// Scaling is decided by the positive peak only. A buffer whose samples are all between -1
        /// and +1, or whose magnitude exceeds 1 only on negative samples, is left unscaled.
        /// </summary>
        private void W00_SeServeDaShortADoubleMen1Piu1(ref double[] io_TabRealFFT)
        {
            const double C_FULLCALEBYTEAUDIO = 127;
            const double C_FULLCALESHORTAUDIO = 32767;
            // 32768 * 256 - 1 = 8388607, the largest signed 24-bit value.
            const double C_FULLCALEAPPROSSDOUBLEAUDIO = (32768 * 256) - 1;

            // Se gli arrivano interi, userà un massimo di 16 bit e quindi dividerà per 32767
            // Se gli arrivano rappresentazioni approsimate di short in formato Double,
            //    userà comunque un massimo di 16 bit e dovrebbe arrivargli un array massimo massimo tra -1 e + 1
            if (Math.Abs(io_TabRealFFT.Max()) > 1)
            {
                double VL_FullScale;
                if (this.NumBit == 16)
                {
                    VL_FullScale = C_FULLCALESHORTAUDIO;
                }
                else if (this.NumBit == 24)
                {
                    VL_FullScale = C_FULLCALEAPPROSSDOUBLEAUDIO;
                }
                else if (this.NumBit == 8)
                {
                    VL_FullScale = C_FULLCALEBYTEAUDIO;
                }
                else
                {
                    // With an unexpected NumBit the assert fires; if execution continues, dividing
                    // by zero fills the buffer with infinities and NaN.
                    Trace.Assert(false,
                                    "GT_DSP_FFT, W00_SeServeDaShortADoubleMen1Piu1, NumBit non previsto " + this.NumBit);
                    VL_FullScale = 0;
                }

                // Every sample is divided by the same full scale. For example, with 16 bits, 16384
                // becomes about 0.5.
                for (int VL_Cnt = 0, loopTo = io_TabRealFFT.Length - 1; VL_Cnt <= loopTo; VL_Cnt++)
                {
                    io_TabRealFFT[VL_Cnt] /= VL_FullScale;
                }
            }

        }

        private void W12_AzzeraBinFreqTroppoBassa(double inp_FreqMinNonAzz, double inp_SRVero, ref double[] io_TabRealFFT,
                                ref double[] io_TabImagFFT)
        {
            // Bin width = SR / N. For example, with a 30 Hz limit, 48000 Hz SR and 16384 points,
            // the width is about 2.93 Hz, so bins 0..9 are cleared. The cast truncates, so the bin
            // holding the limit itself is kept.
            int VL_BinSup = (int)(inp_FreqMinNonAzz / (inp_SRVero / io_TabRealFFT.Length));
            // Only the lower bins are cleared; their mirror bins at the top of the array are left.
            for (int VL_Cnt = 0, loopTo = VL_BinSup - 1; VL_Cnt <= loopTo; VL_Cnt++)
            {
                io_TabRealFFT[VL_Cnt] = 0;
                io_TabImagFFT[VL_Cnt] = 0;
            }
        }

        private void W13_AzzeraBinFreqTroppoAlta(double inp_FreqMaxNonAzz, double inp_SRVero, ref double[] io_TabRealFFT,
                                                    ref double[] io_TabImagFFT)
        {
            // Zero means no upper limit.
            if (inp_FreqMaxNonAzz == 0) return;
            // From the computed bin up to the end of the array every bin is cleared, including the
            // mirrored negative-frequency half. A limit at or above SR makes the start index past
            // the end, so nothing is cleared.
            int VL_InizioBin = (int)(inp_FreqMaxNonAzz / (inp_SRVero / io_TabRealFFT.Length));
            for (int VL_Cnt = VL_InizioBin, loopTo = io_TabRealFFT.Length - 1; VL_Cnt <= loopTo; VL_Cnt++)
            {
                io_TabRealFFT[VL_Cnt] = 0;
                io_TabImagFFT[VL_Cnt] = 0;
            }
        }

        #endregion

        #endregion

    }

}
