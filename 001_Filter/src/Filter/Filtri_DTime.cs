using System;
using System.Linq;
using ALRALIA;

namespace Filter
{
    /// <summary>
    /// Time-domain processing on samples that are expected to lie in ±1; MAX_SEGNALE keeps a margin
    /// below full scale.
    /// </summary>
    class Filtri_DTime
    {
        const double MAX_SEGNALE = 0.990; //for no clipping


        public void Amplifica(double inp_MaxGain, ref double[] io_TabAmp)
        {
            C_Amplifica(inp_MaxGain, ref io_TabAmp);
        }


        /// <summary>
        /// The time constant and sample rate are accepted but not passed on; the AGC used here
        /// scales the whole block instantly.
        /// </summary>
        public void ApplicaAGC(double inp_MaxGain, double inp_TimeConstMs, double inp_SampleRate, ref double[] io_TabAmp)
        {
            B_ApplicaAGC(inp_MaxGain, ref io_TabAmp);
        }


        public void ApplicaANL(double inp_AttenPicchiDB, double inp_SogliaDB, ref double[] io_TabAmp)
        {
            D_ApplicaANL(inp_AttenPicchiDB, inp_SogliaDB, ref io_TabAmp);
        }


        /// <summary>
        /// One gain for the whole block: the target gain, lowered so the largest absolute sample
        /// reaches at most 0.99. For example, a peak of 0.5 with +6 dB (×1.995) is capped to ×1.98.
        /// </summary>
        private void B_ApplicaAGC(double inp_MaxGainDB, ref double[] io_TabAmp)
        {
            //
            // Versione istantanea, senza costante di decadimento
            //
            double wAmpMax = io_TabAmp.Max();
            if (-io_TabAmp.Min() > wAmpMax)
            {
                wAmpMax = -io_TabAmp.Min();
            }


            //converto guad da db a valore
            double wGain = Math.Pow(10, inp_MaxGainDB / 20);


            if (wGain * wAmpMax > MAX_SEGNALE)
            {
                wGain = MAX_SEGNALE / wAmpMax;
            }


            //Applico il guadagno a tutti i punti della TabAmp
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                io_TabAmp[i] *= wGain;
            }
        }


        private void NEW_B_ApplicaAGC(double inp_MaxGainDB, double inp_TimeConstMs, double inp_SampleRate, ref double[] io_TabAmp)
        {
            // Nuovo prototipo con TC
            double wNumSampleTC = inp_TimeConstMs / 1000 * inp_SampleRate;
            double wGainLin = Math.Pow(10, inp_MaxGainDB / 20);


            //Trovo la max ampiezza anche includendo il guadagno
            double wInitialGain = B1_RendiMaxGainIniziale(wGainLin, wNumSampleTC, io_TabAmp);


            //Applico il guadagno
            double[] wTabGain = B3_RendiTabGain(wGainLin, wNumSampleTC, wInitialGain, io_TabAmp);


            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                io_TabAmp[i] *= wTabGain[i];
            }
        }


        private double B1_RendiMaxGainIniziale(double inp_MaxGainLin, double inp_NumSampleTC, double[] inp_TabAmp)
        {
            //Trovo il massimo guad. iniziale partendo dalla max TC.
            double wMaxGain = inp_MaxGainLin;

            // The <= includes the sample at the end of the time constant; the buffer must be
            // longer than NumSampleTC.
            for (int i = 0; i <= inp_NumSampleTC; i++) //devo includere anche la fine delle TC
            {
                if (Math.Abs(wMaxGain * inp_TabAmp[i]) > MAX_SEGNALE)
                {
                    wMaxGain = MAX_SEGNALE / Math.Abs(inp_TabAmp[i]);
                }
            }

            return wMaxGain;
        }


        private double[] B3_RendiTabGain(double inp_MaxGainLin, double inp_NumSampleTC, double inp_initialGain, double[] inp_TabAmp)
        {
            /*
            * Scansione del buffer:
            * - si calcola il guadagno maggiore che fa arrivare a fine scala.
            * - si applica il guadagno al valore e tutti quelli successivi per N sample
            * finchè non ri salta sopra la soglia di fine scala.
            * - Mi porto il guadagno da MAXGAIN al guardagno finale per tutta la 
            * fine della TC prossima, tenendo conto che il guadagno scende ma non 
            * oltre MAXGAIN
            * - Riapplico il passo 2 e poi di nuovo il passo 3 finchè le N sample 
            * iniziali o i valori di arrivo della TC non sforano MAXGAIN
            */
            double wGain = inp_initialGain;
            double wPrevGain = inp_initialGain;
            int wLastSatSampleInd = 0;
            double[] wTabGain = new double[inp_TabAmp.Length];


            // Per tutti i campioni
            for (int i = 0; i < inp_TabAmp.Length; i++)
            {
                //
                // Se non sono in saturazione, mi pontio da MinGain a wMaxGain in
                // progressione aritmetica.
                //
                if ((i - wLastSatSampleInd) < inp_NumSampleTC)
                {
                    // Gain rises linearly from the last saturation gain to the maximum over
                    // NumSampleTC samples.
                    wGain = wPrevGain + (inp_MaxGainLin - wPrevGain) * (i - wLastSatSampleInd) / inp_NumSampleTC;
                }


                //
                // Se Entro in saturazione, calcolo il nuovo guadagno
                // e memorizzo l'indice dove sono entrato in saturazione
                //
                if (Math.Abs(wGain * inp_TabAmp[i]) >= MAX_SEGNALE)
                {
                    // Caps the gain so this sample lands exactly at MAX_SEGNALE, and restarts the
                    // ramp from here.
                    wGain = MAX_SEGNALE / Math.Abs(inp_TabAmp[i]);
                    wPrevGain = wGain;
                    wLastSatSampleInd = i;
                }


                //
                // Trap di sicurezza
                //
                if (wGain <= 0)
                {
                    System.Diagnostics.Trace.WriteLine(wGain.ToString());
                }


                if (wGain > inp_MaxGainLin)
                {
                    System.Diagnostics.Trace.WriteLine(wGain.ToString());
                    wTabGain[i] = 0;
                }


                wTabGain[i] = wGain;
            }


            return wTabGain;
        }


        /// <summary>
        /// Gain from dB, lowered separately for the positive and the negative peak so neither goes
        /// past ±0.99.
        /// </summary>
        private void C_Amplifica(double inp_AmpDB, ref double[] io_TabAmp)
        {
            //converto guad da db a valore
            double wGain = Math.Pow(10, inp_AmpDB / 20);

            //Taglio il guadagno se sforo
            if (io_TabAmp.Max() * wGain > MAX_SEGNALE)
            {
                wGain = MAX_SEGNALE / io_TabAmp.Max();
            }

            if (io_TabAmp.Min() * wGain < -MAX_SEGNALE)
            {
                wGain = MAX_SEGNALE / -io_TabAmp.Min();
            }


            //Applico il guadagno a tutti i punti della TabAmp
            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                io_TabAmp[i] *= wGain;
            }
        }


        private void D_ApplicaANL(double inp_AttenPicchiDB, double inp_SogliaDB, ref double[] io_TabAmp)
        {
            // Both dB values are taken as levels below full scale: a threshold of 6 dB gives about
            // 0.501, and an attenuation of 6 dB multiplies by about 0.501.
            double wAtten = Math.Pow(10, -inp_AttenPicchiDB / 20);
            double wSoglia = Math.Pow(10, -inp_SogliaDB / 20);


            for (int i = 0; i < io_TabAmp.Length; i++)
            {
                // Only samples above the threshold are scaled, so the waveform is not continuous
                // at the threshold.
                if (Math.Abs(io_TabAmp[i]) > wSoglia)
                {
                    io_TabAmp[i] *= wAtten;
                }
            }
        }
    }
}
