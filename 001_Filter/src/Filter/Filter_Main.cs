/*
 * Runs each audio block through three filter stages driven by one options snapshot. First,
 * time-domain filters work on a copy of the input. Then the block joins the previous one in a
 * double-length buffer, which goes through the shared GT_DSP for an FFT. The frequency-domain
 * filters edit the log amplitude, and the signal is rebuilt with the original phase, an inverse
 * FFT and an inverse window. Last, the centre half is kept and the AGC is applied. The only state
 * kept between calls is the double-length history buffer, so blocks must arrive in playback order.
 */
using System;

using ALRALIA;
using ZENVELIA;
using JALROBEX;
using GT_NS_Oscilloscopio;

namespace Filter
{
    class Filter_Main
    {
        /// <summary>
        /// The analysis buffer holds this many blocks: the previous one followed by the current
        /// one.
        /// </summary>
        const int NUM_BUF_MULTIPLI = 2;


        public double[] TAB_GTGTGT, // TEST
                        TAB_GTGT_BIS;    // TEST

        private Filtri_DTime MOD_FiltriDTime = new Filtri_DTime();
        private Filtri_DFreq MOD_FiltriDFreq = new Filtri_DFreq();

        /// <summary>
        /// Persists between calls. The first half holds the previous block and the second half the
        /// newest. It is reallocated, and so zeroed, whenever the block length changes.
        /// </summary>
        private double[] MOD_E1_BuffMultiplo;


        public void ApplicaFiltri(double[] inp_TabAudio, ref GT_DSP io_Dsp
                                 ,out double[] out_TabAudioFiltrata, out double[] out_TabAmpLogFFT)
        {
            // The Nyquist frequency of the actual sample rate goes into the shared static options
            // before the snapshot used by every stage is built.
            Filtri_GestioneOpz.FreqMassima = io_Dsp.SRVero / 2;
            StructOpzFiltri wStrutOpzFiltri = Filtri_GestioneOpz.RendiOpzFiltri();

            // D: filtri PRIMA della FFT.
            double[] wTabAmpDTAnte;
            D_ApplicaFiltriDTAnte(inp_TabAudio, wStrutOpzFiltri, out wTabAmpDTAnte);

            //E: filtri DurantE FFT
            E_ApplicaFiltriFFT(wTabAmpDTAnte,wStrutOpzFiltri, ref io_Dsp
                              ,out out_TabAudioFiltrata, out out_TabAmpLogFFT); 
                                //out_TabAudioFiltrata è quello principale che deve essere riprodotto
                                //out_TabAmpLogFFT è la FFT in output dopo i filtri.

            // F: filtri DOPO la FFT. 
            F_ApplicaFiltriDTPost(wStrutOpzFiltri, 50, io_Dsp.SRVero, ref out_TabAudioFiltrata);
        }


        private void D_ApplicaFiltriDTAnte(double[] inp_TabAudio, StructOpzFiltri inp_OpzFiltri, out double[] out_TabAmp)
        {
            // The filters below change the array in place, so working on a clone leaves the
            // caller's input untouched.
            out_TabAmp = (double[])inp_TabAudio.Clone();
            //ANL
            if (inp_OpzFiltri.AnlAttivo)
            {
                // ANL runs before the volume gain, so its threshold compares against the
                // unamplified levels.
                MOD_FiltriDTime.ApplicaANL(inp_OpzFiltri.AnlAtten, inp_OpzFiltri.AnlSoglia, ref out_TabAmp);
            }

            // Volume
            if (inp_OpzFiltri.VolumeAttivo)
            {
                MOD_FiltriDTime.Amplifica(inp_OpzFiltri.VolumeAmplif, ref out_TabAmp);
            }
        }


        private void E_ApplicaFiltriFFT(double[] inp_TabAudio, StructOpzFiltri inp_OpzFiltri, ref GT_DSP io_Dsp

                                        ,out double[] out_TabAudioFiltrata, out double[] out_TabAmpLogFFT)
        {
            TAB_GTGTGT = null;  // TEST
            TAB_GTGT_BIS = null; // TEST

            double[] wTabAudioBuffMulti, wTabAmp, wTabLog, wTabFase, wTabReal, wTabImm;

            // The FFT sees two blocks' worth of samples, the previous and the current.
            wTabAudioBuffMulti = E1_RendiBufferMultiplo(inp_TabAudio);

            //FFT e filtro logaritmico
            io_Dsp.ElaboraDatiAudio(wTabAudioBuffMulti);
            // The phase and log amplitude are cloned from the DSP's FFT result because E2 edits
            // the amplitude in place. The untouched phase is paired later with the filtered
            // amplitude.
            wTabFase = (double[])io_Dsp.DspFft.TabFaseFFT.Clone();
            wTabAmp = (double[])io_Dsp.DspFft.TabAmpLogFFT.Clone();

            // Notch e altri filtri
            E2_PassaDaiFiltriDF(inp_OpzFiltri, ref io_Dsp
                           , ref wTabAmp);

            // The same array becomes both the caller's spectrum output and the input for
            // rebuilding the real and imaginary parts.
            wTabLog = out_TabAmpLogFFT = wTabAmp;

            //RendiTabRealEImm da TabAmpLogFFT e TabFaseFFT
            TALROTIX.TrasformaFFTLogInRealEImm(wTabLog, wTabFase
                                            , out wTabReal, out wTabImm);

            //Calcola IFFT
            TALROTIX.CalcolaFFTInversa(wTabReal, wTabImm
                                          , out out_TabAudioFiltrata, out wTabFase);


            //Finestra inversa
            TALROTIX.ApplicaFinestraInversa(io_Dsp.OpzDsp.TipoFinestra
                                         , ref out_TabAudioFiltrata);

            //RendiBufferCentrale
            out_TabAudioFiltrata = E3_RendiCentroBuffer(out_TabAudioFiltrata);
        }


        private double[] E1_RendiBufferMultiplo(double[] inp_TabAudio)
        {
            int wNumElInizio = inp_TabAudio.Length;
            // Reallocates only when there is no buffer yet or the block length has changed.
            // Otherwise the history from the previous call is kept.
            if ((MOD_E1_BuffMultiplo == null) || (MOD_E1_BuffMultiplo.Length != NUM_BUF_MULTIPLI * wNumElInizio))
            {
                MOD_E1_BuffMultiplo = new double[NUM_BUF_MULTIPLI * wNumElInizio];
            }


            // Shifts the second half into the first half, so the previous block becomes the older
            // half. For example, with 1024-sample blocks, elements 1024..2047 move to 0..1023, and
            // then the new block fills 1024..2047.
            for (int i = 0; i < MOD_E1_BuffMultiplo.Length - wNumElInizio; i++)
            {
                MOD_E1_BuffMultiplo[i] = MOD_E1_BuffMultiplo[i + wNumElInizio];
            }

            for (int i = 0; i < inp_TabAudio.Length; i++)
            {
                MOD_E1_BuffMultiplo[i + wNumElInizio] = inp_TabAudio[i];
            }


            // A clone is returned so that the DSP processing cannot alter the stored history.
            return (double[])MOD_E1_BuffMultiplo.Clone();
        }


        private void E2_PassaDaiFiltriDF(StructOpzFiltri inp_OpzFiltri, ref GT_DSP io_Dsp
                                        , ref double[] io_TabAmpLogFilt)
        {
            // NotchAuto
            if (inp_OpzFiltri.NotchAutoAttivo)
            {
                // Each enabled filter subtracts from or adds to the same log-amplitude array in
                // turn. Their effects add up in dB in this fixed order.
                MOD_FiltriDFreq.ApplicaNotchAuto(inp_OpzFiltri.NotchAutoAtten, inp_OpzFiltri.NotchAutoLarghBanda, inp_OpzFiltri.NotchAutoNumVolteConsec, inp_OpzFiltri.NotchAutoAmpMinDaElim, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // NotchMan 1
            if (inp_OpzFiltri.NotchMan1Attivo)
            {
                MOD_FiltriDFreq.ApplicaNotchMan(inp_OpzFiltri.NotchMan1Atten, inp_OpzFiltri.NotchMan1Freq, inp_OpzFiltri.NotchMan1LarghBanda, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // NotchMan 2
            if (inp_OpzFiltri.NotchMan2Attivo)
            {
                MOD_FiltriDFreq.ApplicaNotchMan(inp_OpzFiltri.NotchMan2Atten, inp_OpzFiltri.NotchMan2Freq, inp_OpzFiltri.NotchMan2LarghBanda, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // NoiseRid
            if (inp_OpzFiltri.NoiseRidAttivo)
            {
                MOD_FiltriDFreq.ApplicaNoiseReduction(inp_OpzFiltri.NoiseRidAtten, inp_OpzFiltri.NoiseRidDBOltreNoise, inp_OpzFiltri.NoiseRidHzPresiLatiOK, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // PAlto
            if (inp_OpzFiltri.PAltoAttivo)
            {
                MOD_FiltriDFreq.ApplicaPassaAlto(inp_OpzFiltri.PAltoAtten, inp_OpzFiltri.PAltoFreq, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // PBanda fissa
            if (inp_OpzFiltri.PBandaAttivo && (!inp_OpzFiltri.PBandaSeguePicco))
            {
                MOD_FiltriDFreq.ApplicaBandPass(inp_OpzFiltri.PBandaAtten, inp_OpzFiltri.PBandaFreq, inp_OpzFiltri.PBandaLarghBanda, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            //PBanda mobile
            if (inp_OpzFiltri.PBandaAttivo && inp_OpzFiltri.PBandaSeguePicco)
            {
                // In tracking mode, the search window spans twice the bandwidth on each side of
                // the configured frequency. The peak that DspDutAA finds inside that window
                // becomes the centre of the band-pass, in place of the fixed frequency.
                double wFreqRIIni = io_Dsp.DspDutAA.RendiFreqRelDaFreqHz(inp_OpzFiltri.PBandaFreq - 2 * inp_OpzFiltri.PBandaLarghBanda); //Inclusa COnversione
                double wFreqRIFine = io_Dsp.DspDutAA.RendiFreqRelDaFreqHz(inp_OpzFiltri.PBandaFreq + 2 * inp_OpzFiltri.PBandaLarghBanda); //Inclusa COnversione

                double wFreqPicco = io_Dsp.DspDutAA.RendiFreqPkDaFft(wFreqRIIni, wFreqRIFine);        //tiene conto conversione
                MOD_FiltriDFreq.ApplicaBandPass(inp_OpzFiltri.PBandaAtten, wFreqPicco, inp_OpzFiltri.PBandaLarghBanda, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // PBasso
            if (inp_OpzFiltri.PBassoAttivo)
            {
                MOD_FiltriDFreq.ApplicaPassaBasso(inp_OpzFiltri.PBassoAtten, inp_OpzFiltri.PBassoFreq, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }

            // Contour
            if (inp_OpzFiltri.ContourAttivo)
            {
                // The contour gain is read from Filtri_GestioneOpz directly, not from the options
                // snapshot.
                MOD_FiltriDFreq.ApplicaContour(Filtri_GestioneOpz.ContourGain, inp_OpzFiltri.ContourFreq, inp_OpzFiltri.ContourLarghBanda
                                              ,inp_OpzFiltri.ContourArmoniche, io_Dsp.SRVero, ref io_TabAmpLogFilt);
            }
        }


        private double[] E3_RendiCentroBuffer(double[] inp_Buffer)
        {
            // Keeps the middle half. For a 2048-sample result, the output is 1024 samples starting
            // at 2048/2 - 1024/2 = 512, that is, elements 512..1535.
            int wLenBufFin = inp_Buffer.Length / 2;

            int wIndIni = inp_Buffer.Length / 2 - wLenBufFin / 2;

            double[] wTabOut = new double[wLenBufFin];
            for (int i = 0; i < wLenBufFin; i++)
            {
                wTabOut[i] = inp_Buffer[i + wIndIni];
            }

            return (double[])wTabOut.Clone();
        }


        /// <summary>
        /// A test filter: it floors to -119 every bin more than 50 bins from index 2500. The peak
        /// search result is replaced by that fixed index before the filter is applied.
        /// </summary>
        private void E10_ApplicaFiltroDiProvaLog(ref double[] io_TabAmpLogFFT)
        {
            int wIndPicco = 0;
            double wLivPicco = -999;

            //Trovo Picco TEST
            for (int i = 0; i < io_TabAmpLogFFT.Length; i++)
            {
                if (io_TabAmpLogFFT[i] > wLivPicco)
                {
                    wLivPicco = io_TabAmpLogFFT[i];
                    wIndPicco = i;
                }
            }
            wIndPicco = 2500;

            //Applico filtro TEST
            for (int i = 0; i < io_TabAmpLogFFT.Length; i++)
            {

                if (Math.Abs(i - wIndPicco) > 50)
                {
                    io_TabAmpLogFFT[i] = -119;
                }
            }
        }


        private void F_ApplicaFiltriDTPost(StructOpzFiltri inp_OpzFiltri, double inp_TimeConstMs, double inp_SampleRate
                                          , ref double[] io_TabAmp)
        {
            // AGC
            if (inp_OpzFiltri.AgcAttivo)
            {
                // Receives the 50 ms time constant and the actual sample rate passed by
                // ApplicaFiltri.
                MOD_FiltriDTime.ApplicaAGC(inp_OpzFiltri.AgcAmplif, inp_TimeConstMs, inp_SampleRate, ref io_TabAmp);
            }
        }
    }







}
