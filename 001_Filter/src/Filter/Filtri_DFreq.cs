/*
 * Applies frequency-domain filters to a log-amplitude spectrum in dB, where index i covers the
 * band from 0 to half the sample rate. Fixed filters turn Hz into a bin index and add or subtract
 * dB over a range. The automatic notch finds up to four strong peaks in each frame. It counts, in
 * a counter table kept between calls, how many frames in a row each peak stays on the same bin,
 * and notches only the peaks that reach the required count. Contour adds a rounded gain bump, with
 * optional harmonics, and noise reduction attenuates bins below the mean plus a margin.
 */
using System;
using System.Linq;

using ALRALIA;
using JALROBEX;
using GT_NS_Oscilloscopio;

namespace Filter
{
    class Filtri_DFreq
    {
        /// <summary>
        /// A sentinel for an empty peak slot; callers skip it because it is negative.
        /// </summary>
        const int B_IND_NON_OK = -999;
        /// <summary>
        /// The floor level in dB given to bins next to a detected peak.
        /// </summary>
        const double B_MIN_LEVEL = -199;
        /// <summary>
        /// The largest number of peaks that the automatic notch picks and tracks in each frame.
        /// </summary>
        const int B_MAX_NUM_PICCHI = 4;


        GT_Oscilloscopio MOD_Scope1 = new GT_Oscilloscopio();
        GT_Oscilloscopio MOD_Scope2 = new GT_Oscilloscopio();
        GT_Oscilloscopio MOD_Scope3 = new GT_Oscilloscopio();


        public void ApplicaBandPass(double inp_Atten, double inp_FreqDaElim, double inp_LargBanda
                                   , double inp_SampleRate, ref double[] io_TabAmp)
        {
            // The band edges are the centre plus or minus half the bandwidth. For 8000 Hz sampling
            // and 1024 bins, with centre 1000 and width 200, the high-pass cuts below bin 230 and
            // the low-pass above bin 281, so bins 230..281 are kept.
            ApplicaPassaAlto(inp_Atten, inp_FreqDaElim - inp_LargBanda / 2, inp_SampleRate, ref io_TabAmp);
            ApplicaPassaBasso(inp_Atten, inp_FreqDaElim + inp_LargBanda / 2, inp_SampleRate, ref io_TabAmp);
        }


        public void ApplicaContour(double inp_Amplif, double inp_FreqCentrale, double inp_LargBanda, bool inp_Armoniche
                                  , double inp_SampleRate, ref double[] io_TabAmp)
        {
            C_ApplicaContour(inp_Amplif, inp_FreqCentrale, inp_LargBanda, inp_Armoniche
                            , inp_SampleRate, ref io_TabAmp);
        }


        public void ApplicaNoiseReduction(double inp_AttenInDB, double inp_MinOltreNoiseDB, double inp_HzPresiLatiOK
                                         , double inp_SampleRate, ref double[] io_TabAmp)
        {
            D_ApplicaNoiseReduction(inp_AttenInDB, inp_MinOltreNoiseDB, inp_HzPresiLatiOK, inp_SampleRate
                                   , ref io_TabAmp);
        }


        public void ApplicaNotchAuto(double inp_AttenInDB, double inp_LargBanda, double inp_NumVolteConsec, double inp_AmpMinDaElim
                                   , double inp_SampleRate, ref double[] io_TabAmp)
        {
            B_ApplicaNotchAuto(inp_AttenInDB, inp_LargBanda, inp_NumVolteConsec, inp_AmpMinDaElim
                              , inp_SampleRate, ref io_TabAmp);
        }


        public void ApplicaNotchMan(double inp_AttenInDB, double inp_FreqDaElim, double inp_LargBanda, double inp_SampleRate
                                        , ref double[] io_TabAmp)
        {
            // The bin width is SampleRate/2/Length. At 8000 Hz with 1024 bins that is 3.90625 Hz,
            // so 1000 Hz maps to bin 256. A 50 Hz width gives a half-width of 6, and the strict
            // comparison attenuates bins 251..261.
            int wFreqEl = (int)(inp_FreqDaElim / (inp_SampleRate / 2 / io_TabAmp.Length));
            int wMezzaBanda = (int)(inp_LargBanda / (inp_SampleRate / 2 / io_TabAmp.Length) / 2);

            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                if (Math.Abs(i - wFreqEl) < wMezzaBanda)
                    io_TabAmp[i] = io_TabAmp[i] - inp_AttenInDB;
            }
        }


        public void ApplicaPassaAlto(double inp_Atten, double inp_FreqTaglio, double inp_SampleRate, ref double[] io_TabAmp)
        {
            //La frequenza in Hz viene convertita in indice del vettore. E' un
            //indice crescente da zero fino a len del vettore.

            int wFreqTaglio = (int)(inp_FreqTaglio / (inp_SampleRate / 2 / io_TabAmp.Length));

            // Only bins strictly below the cutoff index are attenuated; the cutoff bin itself is
            // kept.
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                if (i < wFreqTaglio)
                    io_TabAmp[i] -= inp_Atten;
            }
        }


        public void ApplicaPassaBasso(double inp_AttenInDB, double inp_FreqTaglio, double inp_SampleRate
                                    , ref double[] io_TabAmp)
        {
            //La frequenza in Hz viene convertita in indice del vettore. E' un
            //indice crescente da zero fino a len del vettore.

            int wFreqTaglio = (int)(inp_FreqTaglio / (inp_SampleRate / 2 / io_TabAmp.Length));

            // Only bins strictly above the cutoff index are attenuated, so the band-pass keeps
            // both edge bins.
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                if (i > wFreqTaglio)
                    io_TabAmp[i] -= inp_AttenInDB;

            }
        }


        private void B_ApplicaNotchAuto(double inp_AttenInDB, double inp_LargBanda, double inp_NumVolteConsec, double inp_AmpMinDaElim
                                      , double inp_SampleRate, ref double[] io_TabAmpDB)
        {
            // This is the half-width in bins, less one. With 3.90625 Hz bins, a 50 Hz width gives
            // 12 - 1 = 11.
            int wNumElSemiBanda = (int)(inp_LargBanda / (inp_SampleRate / (2 * io_TabAmpDB.Length))) - 1;

            // Up to four peak indices come back, strongest first, with unused slots set to
            // B_IND_NON_OK.
            int[] wTabIndCompattati = B1_RendiTabPicchi(io_TabAmpDB, inp_AmpMinDaElim, wNumElSemiBanda);


            // Peaks that have not yet stayed for the required number of consecutive frames come
            // back as B_IND_NON_OK.
            int[] wTabIndConsec = B2_RendiSoloPicchiRipetuti(wTabIndCompattati, inp_NumVolteConsec, io_TabAmpDB.Length);

            for (int i = 0; i < wTabIndConsec.Length; i++)
            {
                if (wTabIndConsec[i] != B_IND_NON_OK)
                {
                    // The bin index is converted back to Hz for ApplicaNotchMan. For example, 256
                    // * 8000 / 2048 gives 1000 Hz.
                    double wFreqEl = wTabIndConsec[i] * inp_SampleRate / (io_TabAmpDB.Length * 2);

                    ApplicaNotchMan(inp_AttenInDB, wFreqEl, inp_LargBanda, inp_SampleRate
                                              , ref io_TabAmpDB);
                }
            }
        }


        private int[] B1_RendiTabPicchi(double[] inp_TabAmpDB, double inp_AmpMinDaElim, int inp_NumElSemiBanda)
        {
            // The clone is sorted together with a table of indices, and both are reversed, so the
            // indices end up ordered by amplitude from high to low. The input spectrum is not
            // changed.
            double[] wTabAmp=(double[])inp_TabAmpDB.Clone();
            
            // Questa chiamata, in realtà, rende un array ad hoc della funzione TopN ma
            // è utile perchè mi rende gli indici ordinati per ampiezza decrescente.
            int[] wTabIndAmpiezza = new int[inp_TabAmpDB.Length];
            for (int i = 0; i < inp_TabAmpDB.Length; i++)
            {
                wTabIndAmpiezza[i] = i;
            }
            Array.Sort(wTabAmp, wTabIndAmpiezza);
            Array.Reverse(wTabAmp);
            Array.Reverse(wTabIndAmpiezza);

            // A second copy is used so that marking the neighbourhoods does not alter the spectrum
            // that the caller filters.
            double[] wTabAmpOrigAttenDint = (double[])inp_TabAmpDB.Clone();
            
            B1A_AzzeraDintorniPicchi(inp_NumElSemiBanda, wTabIndAmpiezza, inp_AmpMinDaElim
                                    , ref wTabAmpOrigAttenDint);


            // Ora che ho azzerato i dintorni, approffitto per rianalizzare la TabAmp e non
            // aumentarne l'ampiezza. Questo serve perchè lì ci sono numeri a -199
            wTabAmp = (double[])wTabAmpOrigAttenDint.Clone();

            //Analizzo i massimi parziali della TabAmp con dintorni attenuati
            for (int i = 0; i < inp_TabAmpDB.Length; i++)
            {
                wTabIndAmpiezza[i] = i;
            }
            Array.Sort(wTabAmp, wTabIndAmpiezza);
            Array.Reverse(wTabAmp);
            Array.Reverse(wTabIndAmpiezza);

            // Prima di restituire la tabella, prendo solo i primi N picchi
            int[] wTabPicchi = new int[B_MAX_NUM_PICCHI];
            // Both arrays are sorted in descending order, so the slots that pass the threshold are
            // always at the front. Peaks that were raised by 199 dB in B1A pass it easily.
            for (int i = 0; i < B_MAX_NUM_PICCHI; i++)
            {
                wTabPicchi[i] = B_IND_NON_OK;
                if (wTabAmp[i] >= inp_AmpMinDaElim)
                {
                    wTabPicchi[i] = wTabIndAmpiezza[i];
                }

            }


            return wTabPicchi;
        }


        private void B1A_AzzeraDintorniPicchi(int inp_NumElSemiBanda, int[] inp_TabIndAmp, double inp_AmpMinDaElim
                                                   ,ref double[] io_TabAmpOrig)
        {

            //Attenuo i dintorni dei primi picchi di un tot di db
            int wIndEffPicchi = inp_NumElSemiBanda * 4;

            // At most four half-widths of top-ranked indices are examined, capped at one less than
            // the array length.
            if (wIndEffPicchi >= inp_TabIndAmp.Length)
            {
                wIndEffPicchi = inp_TabIndAmp.Length - 1;
            }

            //Rimuovo anche i picchi minori.
            for (int j = 0; j < wIndEffPicchi; j++)
            {
                //Se l'ampiezza del picco che sto scansionando è minore della soglia di rimozione
                //esco perche i successivi picchi saranno anche minori e quindi non interessano.

                if (io_TabAmpOrig[inp_TabIndAmp[j]] < inp_AmpMinDaElim && io_TabAmpOrig[inp_TabIndAmp[j]] > B_MIN_LEVEL)
                {
                    // The scan stops at the first candidate below the threshold, since all later
                    // candidates are weaker. Candidates already at or below the -199 floor do not
                    // stop it.
                    break;
                }

                int wIndLim1 = inp_TabIndAmp[j] - inp_NumElSemiBanda;
                if (wIndLim1 < 0)
                {
                    wIndLim1 = 0;
                }


                // The range is end-exclusive, which is why one is added to cover the last
                // neighbour on the right.
                int wIndLim2 = inp_TabIndAmp[j] + inp_NumElSemiBanda + 1;
                if (wIndLim2 >= inp_TabIndAmp.Length)
                {
                    wIndLim2 = inp_TabIndAmp.Length - 1;
                }

                //ora azzero
                for (int i = wIndLim1; i < wIndLim2; i++)
                {
                    // The peak bin itself is raised by 199 dB, because subtracting -199 adds 199.
                    // The second sort then ranks it above its neighbours.
                    if (i == inp_TabIndAmp[j])
                    {
                        if (io_TabAmpOrig[i] > B_MIN_LEVEL)
                        {
                            io_TabAmpOrig[i] -= B_MIN_LEVEL;
                        }
                    }
                    else
                    {
                        // Neighbours at or below 0 dB are pinned to -199, so a wide peak's
                        // shoulders cannot count as separate peaks. Positive neighbours keep their
                        // level.
                        if (io_TabAmpOrig[i] != B_MIN_LEVEL && io_TabAmpOrig[i] <= 0)
                            io_TabAmpOrig[i] = B_MIN_LEVEL;
                    }
                }
            }
        }


        /// <summary>
        /// Holds one counter per bin across calls. It is reset to all zeros whenever the spectrum
        /// length changes.
        /// </summary>
        int[] MOD_B2_TabCtr = new int[1];
        private int[] B2_RendiSoloPicchiRipetuti(int[] inp_TabIndLastPk, double inp_NumVolteConsec, int inp_LenBuffer)
        {
            if (MOD_B2_TabCtr.Length != inp_LenBuffer)
            {
                MOD_B2_TabCtr = new int[inp_LenBuffer];
            }


            //conto i picchi validi
            int wNumPicchi = 0;
            // The valid peaks are contiguous at the front of the input, so counting them gives the
            // number of leading slots to read.
            for (int i = 0; i < inp_TabIndLastPk.Length; i++)
            {
                if (inp_TabIndLastPk[i] >= 0)
                    wNumPicchi++;
            }

            // Each bin that holds a peak in this frame gets its counter incremented.
            for (int i = 0; i < wNumPicchi; i++)
            {
                MOD_B2_TabCtr[inp_TabIndLastPk[i]]++;

            }

            // Bins that had a count but are not peaks in this frame are reset. This makes each
            // counter a run of consecutive frames.
            for (int i = 0; i < MOD_B2_TabCtr.Length; i++)
            {
                bool wElEsiste = false;
                if (MOD_B2_TabCtr[i] > 0)
                {
                    for (int j = 0; j < wNumPicchi; j++)
                    {
                        if (i == inp_TabIndLastPk[j])
                            wElEsiste = true;
                    }

                    if (wElEsiste == false)
                        MOD_B2_TabCtr[i] = 0;
                }
            }

            int[] wNotchFreqCount = new int[B_MAX_NUM_PICCHI];
            for (int i = 0; i < wNotchFreqCount.Length; i++)
            {
                wNotchFreqCount[i] = B_IND_NON_OK;
            }

            int wNumPk = 0;
            // At most four peaks can qualify, so wNumPk stays inside the result array. Qualifying
            // peaks are packed at the front, and the remaining slots stay B_IND_NON_OK.
            for (int i = 0; i < wNumPicchi; i++)
            {
                if (MOD_B2_TabCtr[inp_TabIndLastPk[i]] >= inp_NumVolteConsec)
                {
                    wNotchFreqCount[wNumPk] = inp_TabIndLastPk[i];
                    wNumPk++;
                }
            }

            return wNotchFreqCount;
        }


        private double[] C1_RendiTabGain(double inp_Amplif, double inp_FreqCentrale, double inp_LargBanda, bool inp_Armoniche
                                       , double inp_SampleRate, int inp_Length)
        {
            double[] wTabGain = new double[inp_Length];

            // Hz is converted to a bin index: with 8000 Hz sampling and 1024 bins, 1000 Hz gives
            // bin 256. A 50 Hz width gives a half-width of 12 / 2 = 6, so bins 250..261 are
            // visited.
            int wIndCentrale = (int)(inp_FreqCentrale * inp_Length / (inp_SampleRate / 2));
            int wMezzaBanda = (int)(inp_LargBanda * inp_Length / (inp_SampleRate / 2))/2;

            int wIndIniRif = wIndCentrale - wMezzaBanda;
            if (wIndIniRif < 0)
            {
                wIndIniRif = 0;
            }

            int wIndFinRif = wIndCentrale + wMezzaBanda;
            if (wIndFinRif >= inp_Length)
            {
                wIndFinRif = inp_Length - 1;
            }

            for (int i = wIndIniRif; i < wIndFinRif; i++)
            {
                double wDiffAng = Math.Abs(i - wIndCentrale);
                if (wDiffAng > wMezzaBanda)
                    wDiffAng = wMezzaBanda;

                if (wDiffAng < wMezzaBanda)
                {
                    double wGain;
                    // The gain is A * sin(acos(d/h)), a half-circle shape. For d = 3 and h = 6 it
                    // is 0.866 * A, and at d = h it would be zero. When the half-width is zero the
                    // loop does not run, so no gain is added.
                    double wMult = Math.Acos(wDiffAng / wMezzaBanda);
                    wGain = inp_Amplif * Math.Sin(wMult);
                    wTabGain[i] = wGain;

                    if (inp_Armoniche)
                    {
                        // Harmonic j copies bin i shifted by (j-1) times the centre index, divided
                        // by 1.5 + j/5. That divisor is 1.9 for j = 2 and 3.5 for j = 10. The loop
                        // stops at the first harmonic that falls past the end of the table.
                        for (int j = 2; j <= 10; j++)
                        {
                            int wIndiceDaScale = i + ((j - 1) * wIndCentrale);
                            if (wIndiceDaScale >= wTabGain.Length)
                            {
                                break;
                            }
                            wTabGain[wIndiceDaScale] = wGain / (1.5 + (double)j / 5);
                        }
                    }
                }
            }


            return wTabGain;
        }


        private void C_ApplicaContour(double inp_Amplif, double inp_FreqCentrale, double inp_LargBanda, bool inp_Armoniche
                                     , double inp_SampleRate, ref double[] io_TabAmp)
        {
            // Prendo la TabGain
            double[] wTabGain = C1_RendiTabGain(inp_Amplif, inp_FreqCentrale, inp_LargBanda, inp_Armoniche
                                               , inp_SampleRate, io_TabAmp.Length);

            //Applico alla TabAmp del guadagno calcolato
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                // The gain table holds dB to add, and zero outside the band and its harmonics.
                io_TabAmp[i] = io_TabAmp[i] + wTabGain[i];
            }
        }


        private void D_ApplicaNoiseReduction(double inp_AttenInDB, double inp_MinOltreNoiseDB, double inp_HzPresiLatiOK
                                            , double inp_SampleRate, ref double[] io_TabAmp)
        {
            // The threshold is the mean level returned by GT_STAT plus the margin in dB.
            double wAmpoMedia = GT_STAT.RendiMediaDaTabInDB(io_TabAmp) + inp_MinOltreNoiseDB;
            byte[] wMarcaMigliori = new byte[io_TabAmp.Length];

            // Attenuo sotto la soglia
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                if (io_TabAmp[i] < wAmpoMedia)
                {
                    io_TabAmp[i] = io_TabAmp[i] - inp_AttenInDB;
                }
                else
                {
                    // A mark of 255 means a bin at or above the threshold that was not attenuated.
                    // A mark of 0 means an attenuated bin, and 1 means an attenuated bin that was
                    // later restored.
                    wMarcaMigliori[i] = 255;
                }
            }


            //Rialzo sopra la soglia quelle attorno
            int wNumBins = (int)(inp_HzPresiLatiOK * 2 * io_TabAmp.Length / inp_SampleRate);
            // The side width is the Hz value divided by the bin width; for 20 Hz with 3.90625 Hz
            // bins it is 5. Marked bins closer than that to either end do not restore neighbours,
            // which keeps the inner loops in range.
            for (int i = wNumBins; i < io_TabAmp.Length - wNumBins; i++)
            {
                if (wMarcaMigliori[i] == 255)
                {
                    //per il valore prima
                    for (int j = i - wNumBins; j < i; j++)
                    {
                        if (wMarcaMigliori[j] == 0)
                        {
                            io_TabAmp[j] += inp_AttenInDB;
                            // Marking the bin 1 ensures each attenuated bin is restored only once,
                            // even when two marked bins share it.
                            wMarcaMigliori[j] = 1;
                        }
                    }

                    //per il valore dopo
                    for (int j = i + 1; j <= i + wNumBins; j++)
                    {
                        if (wMarcaMigliori[j] == 0)
                        {
                            io_TabAmp[j] += inp_AttenInDB;
                            wMarcaMigliori[j] = 1;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Uses the same thresholding and neighbour restoration as D_ApplicaNoiseReduction, written
        /// with a continue in place of a nested if.
        /// </summary>
        private void SAVE_D_ApplicaNoiseReduction(double inp_AttenInDB, double inp_MinOltreNoiseDB, double inp_HzPresiLatiOK
                                                 , double inp_SampleRate, ref double[] io_TabAmp)
        {
            double wSoglia = GT_STAT.RendiMediaDaTabInDB(io_TabAmp) + inp_MinOltreNoiseDB;
            byte[] wMarca = new byte[io_TabAmp.Length];

            // Attenuo quanto resta sotto la soglia, marco il resto
            for (int k = 0; k < io_TabAmp.Length; k++)
            {
                if (io_TabAmp[k] < wSoglia)
                    io_TabAmp[k] -= inp_AttenInDB;
                else
                    wMarca[k] = 255;
            }

            // Ripristino i bin vicini a quelli marcati
            int wLati = (int)(inp_HzPresiLatiOK * 2 * io_TabAmp.Length / inp_SampleRate);
            for (int k = wLati; k < io_TabAmp.Length - wLati; k++)
            {
                if (wMarca[k] != 255)
                    continue;

                for (int n = k - wLati; n < k; n++)
                {
                    if (wMarca[n] == 0)
                    {
                        io_TabAmp[n] += inp_AttenInDB;
                        wMarca[n] = 1;
                    }
                }

                for (int n = k + 1; n <= k + wLati; n++)
                {
                    if (wMarca[n] == 0)
                    {
                        io_TabAmp[n] += inp_AttenInDB;
                        wMarca[n] = 1;
                    }
                }
            }
        }
    }
}
