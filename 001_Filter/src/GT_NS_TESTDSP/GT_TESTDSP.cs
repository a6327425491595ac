/*
 * Runs a small regression test of GT_DSP on signals built by GT_SEGNADSP, and shows a text window
 * only when some check fails. EseguiTestDiGT_DSP sets the sample rate, then runs the
 * frequency/amplitude, SINAD and total-noise subtests in turn on one shared GT_DSP instance. Each
 * check returns an empty string when within tolerance, or a formatted error line otherwise. An
 * all-empty result is replaced by a text beginning with TUTTO_BENE, and a summary of the main DSP
 * options is appended either way. Expected values are computed separately from the test buffers,
 * as mean-square power.
 */
using System;
using System.Windows.Forms;
using JALROBEX;
using GT_NS_FRMTESTO;
using GT_NS_SEGNADSP;

namespace GT_NS_TESTDSP
{
    public class GT_TESTDSP
    {
        //
        //===========================================
        //                         MEMBRI
        //===========================================
        //
        private const string CRLF = "\r\n";

        private const string TUTTO_BENE = "TUTTO OK";

        private const double VAL_DB_MINIMO = -199;

        /// <summary>
        /// All subtests reuse this one instance, so state left by one, such as FreqDutNom, carries
        /// into the next.
        /// </summary>
        private GT_DSP MOD_Dsp = new GT_DSP();

        private GT_SEGNADSP MOD_SignalTest = new GT_SEGNADSP();

        //
        //===========================================
        //                       PUBLIC
        //===========================================
        public void EseguiTestDiGT_DSP(double inp_SRPerWindows)
        {
            //
            // AGGIORNA IL SR DSP E PERWINDOWS
            MOD_Dsp.SRNom = inp_SRPerWindows;
            MOD_Dsp.DspDutAA.SRNom = inp_SRPerWindows;
            MOD_Dsp.OpzDsp.SinadMediaLunga = false;
            //
            string inp_Testo = B_EseguiTestDiGT_DSP(MOD_SignalTest, ref MOD_Dsp);
            //
            if (inp_Testo.IndexOf(TUTTO_BENE) == 0)
            {
                return;
            }
            //
            // solo se ci sono errori segnala in una finestrella
            GT_Frm_Testo Frmt = new GT_Frm_Testo();
            Frmt.StartPosition = FormStartPosition.WindowsDefaultBounds;
            Frmt.Testo = inp_Testo;
            Frmt.Titolo = "Segnalazioni di errori di regressione nella classe GT_DSP ";
            Frmt.ReadOnly = false;
            // Show is not modal and the form is not kept, so the method returns at once.
            Frmt.Show();
        }

        public double[] RendiSegnaleDiProva(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
        {
            return MOD_SignalTest.RendiSegnaleComposito(inp_Ampiezza, inp_LenBuffer, inp_SampleRate);
        }

        //
        //===========================================
        //                       PRIVATE
        //===========================================
        private string B_EseguiTestDiGT_DSP(GT_SEGNADSP inp_SignalDsp, ref GT_DSP io_Dsp)
        {
            string inp_Testo = "";
            //
            inp_Testo += B01_ProveSinusoideFreqAmp(inp_SignalDsp, ref io_Dsp);
            //
            inp_Testo += B02_ProveSinad(inp_SignalDsp, ref io_Dsp);
            //
            inp_Testo += B03_ProveNoiseTotale(inp_SignalDsp, ref io_Dsp);
            //
            if (inp_Testo == "") inp_Testo = B90_RendiTestoDelTuttoOK();
            //
            inp_Testo += B91_MostraOpzioniDspPrincipali(io_Dsp);
            //
            return inp_Testo;
        }

        //============================================
        //  SUBTEST: PROVE FREQ-AMP SINUSOIDE
        //============================================
        private string B01_ProveSinusoideFreqAmp(GT_SEGNADSP inp_SignalDsp, ref GT_DSP io_Dsp)
        {
            //
            // GENERA SINUSOIDALE
            double[] Tab;
            Tab = inp_SignalDsp.RendiSinusoide(1234.56789012, 0.5, io_Dsp.OpzDsp.LenBuffer, io_Dsp.SRNom, 48);
            //
            // ELABORA LA SINUSOIDE
            io_Dsp.ElaboraDatiAudio(Tab);
            //
            // VERIFICA RISULTATI FREQUENZA E AMPIEZZA
            string inp_Testo = "";
            inp_Testo += B01A_VerificaFrequenza(io_Dsp.DspDutAA.RendiFreqPkDaFft(0, 1), 1234.56789012);
            inp_Testo += B01B_VerificaAmpiezza(io_Dsp.DspDutAA.RendiAmpPkInDbDaFft(0, 1, 1), 0.5);
            //
            return inp_Testo;
        }

        private string B01A_VerificaFrequenza(double inp_FreqLetta, double inp_FreqGen)
        {
            //
            string inp_Testo = "";
            //
            double inp_ErrPpm = 1000000 * ((inp_FreqLetta - inp_FreqGen) / inp_FreqGen);
            if (Math.Abs(inp_ErrPpm) > 1e-3)
            {
                inp_Testo += "RendiFreqPkDaFft()    imprecisa: ";
                inp_Testo += string.Format("{0:###,##0.000 000 000}", inp_FreqLetta) + " Hz ";
                inp_Testo += "(OK ";
                inp_Testo += string.Format("{0:###,##0.000 000 000}", inp_FreqGen) + " Hz) ";
                inp_Testo += "errore ";
                inp_Testo += string.Format("{0:###,##0.000}", inp_ErrPpm) + " ppm ";
                inp_Testo += CRLF;
            }
            //
            return inp_Testo;
        }

        private string B01B_VerificaAmpiezza(double inp_AmpLettaDB, double inp_AmpLinGenerata)
        {
            //
            string inp_Testo = "";
            //
            double inp_AmpOkDB = 20 * Math.Log10(inp_AmpLinGenerata);
            double inp_ErrDB = inp_AmpLettaDB - inp_AmpOkDB;
            if (Math.Abs(inp_ErrDB) > 0.05)
            {
                inp_Testo += "RendiAmpPkInDbDaFft() imprecisa: ";
                inp_Testo += string.Format("{0:##0.0000}", inp_AmpLettaDB) + " dB ";
                inp_Testo += "(OK ";
                inp_Testo += string.Format("{0:##0.0000}", inp_AmpOkDB) + " dB) ";
                inp_Testo += "errore ";
                inp_Testo += string.Format("{0:##0.0000}", inp_ErrDB) + " dB ";
                inp_Testo += CRLF;
            }
            //
            return inp_Testo;
        }

        //============================================
        //  SUBTEST: PROVE SINAD
        //============================================
        private string B02_ProveSinad(GT_SEGNADSP inp_SignalDsp, ref GT_DSP io_Dsp)
        {
            //
            string inp_Testo = "";
            //
            //===========================================
            // TEST 1: TUTTO A LIVELLO COSTANTE
            //===========================================
            io_Dsp.DspDutAA.FreqDutNom = 1000; // resetta DUT: poi di questo non ce ne occupiamo più
            //
            double[] Tab;
            // The same noise buffer is mixed with sines of amplitude 1, 0.1 and 0.01 in the three
            // tests, so the ratio of signal to noise falls from test to test.
            double[] TabN = inp_SignalDsp.RendiNoise(0.1, io_Dsp.OpzDsp.LenBuffer);
            Tab = inp_SignalDsp.RendiSinusoide(1000, 1, io_Dsp.OpzDsp.LenBuffer, io_Dsp.SRNom, 47);
            double[] TabMixed = inp_SignalDsp.RendiSegnaliMixati(Tab, TabN);
            io_Dsp.ElaboraDatiAudio(TabMixed);
            inp_Testo += B02A_VerificaSinad(io_Dsp.DspDutAA.SinadDutInDB, TabN, TabMixed);
            //
            //===========================================
            // TEST 2: SINUSOIDE AMPIEZZA VARIABILE
            //===========================================
            Tab = inp_SignalDsp.RendiSinusoide(1000, 0.1, io_Dsp.OpzDsp.LenBuffer, io_Dsp.SRNom, 46);
            TabMixed = inp_SignalDsp.RendiSegnaliMixati(Tab, TabN);
            io_Dsp.DspDutAA.FreqDutNom = 1000; // resetta DUT: poi di questo non ce ne occupiamo più
            io_Dsp.ElaboraDatiAudio(TabMixed);
            inp_Testo += B02A_VerificaSinad(io_Dsp.DspDutAA.SinadDutInDB, TabN, TabMixed);
            //
            //===========================================
            // TEST 3
            //===========================================
            Tab = inp_SignalDsp.RendiSinusoide(1000, 0.01, io_Dsp.OpzDsp.LenBuffer, io_Dsp.SRNom, 45);
            TabMixed = inp_SignalDsp.RendiSegnaliMixati(Tab, TabN);
            io_Dsp.ElaboraDatiAudio(TabMixed);
            inp_Testo += B02A_VerificaSinad(io_Dsp.DspDutAA.SinadDutInDB, TabN, TabMixed);
            //
            return inp_Testo;
        }


        private string B02A_VerificaSinad(double inp_SinadInDB, double[] inp_TabNoise, double[] inp_TabMixed)
        {
            //
            string inp_Testo = "";
            //
            double inp_PotRelTabNoise = B92_RendiPotenzaRel(inp_TabNoise);
            double inp_PotRelMixed = B92_RendiPotenzaRel(inp_TabMixed);
            // Expected SINAD is the mean-square power of the mix over that of the noise alone, in
            // dB. A mix with 100 times the noise power gives 20 dB, and the DSP value must lie
            // within ±0.5 dB.
            double inp_SinadCalcolata = 10 * Math.Log10(inp_PotRelMixed / inp_PotRelTabNoise);
            double inp_ErrDb = inp_SinadInDB - inp_SinadCalcolata;
            if (Math.Abs(inp_ErrDb) > 0.5)
            {
                //
                inp_Testo += "SinadDutInDB impreciso: ";
                inp_Testo += string.Format("{0, 8:##0.000}", inp_SinadInDB) + " dB ";
                inp_Testo += "(OK ";
                inp_Testo += string.Format("{0:##0.000}", inp_SinadCalcolata) + " dB) ";
                inp_Testo += "errore ";
                inp_Testo += string.Format("{0, 8:##0.000}", inp_ErrDb) + " dB ";
                inp_Testo += CRLF;
            }
            //
            return inp_Testo;
        }

        //============================================
        //  SUBTEST: PROVE NOISE TOTALE
        //============================================
        private string B03_ProveNoiseTotale(GT_SEGNADSP inp_SignalDsp, ref GT_DSP io_Dsp)
        {
            //
            string inp_Testo = "";
            //
            double[] TabN = inp_SignalDsp.RendiNoise(0.1, io_Dsp.OpzDsp.LenBuffer);
            io_Dsp.ElaboraDatiAudio(TabN);
            // The DSP reports noise normalised to 1 Hz. Adding 10·log10(SRVero/2) scales it to the
            // whole band up to Nyquist; at 48000 Hz that adds about 43.8 dB.
            double inp_NoiseTotDB = io_Dsp.DspDutAA.NoiseNorm1HzInDB + 10 * Math.Log10(io_Dsp.SRVero / 2);
            inp_Testo += this.B03A_VerificaNoiseTot(inp_NoiseTotDB
                                                  , 0.1
                                                  , TabN);
            //
            return inp_Testo;
        }

        private string B03A_VerificaNoiseTot(double inp_NoiseTotDB, double inp_LivLinNoise, double[] inp_TabNoise)
        {
            //
            string inp_Testo = "";
            //
            double inp_PotRelTabNoise = B92_RendiPotenzaRel(inp_TabNoise);
            // The reference is the buffer's mean-square power in dB plus a fixed 1.7 dB, and the
            // DSP value must lie within ±0.3 dB of it.
            double inp_NoiseCalcolato = 10 * Math.Log10(inp_PotRelTabNoise) + 1.7;
            double inp_ErrDb = inp_NoiseTotDB - inp_NoiseCalcolato;
            if (Math.Abs(inp_ErrDb) > 0.3)
            {
                //
                inp_Testo += "Noise totale impreciso: ";
                inp_Testo += string.Format("{0, 8:##0.000}", inp_NoiseTotDB) + " dB ";
                inp_Testo += "(OK ";
                inp_Testo += string.Format("{0:##0.000}", inp_NoiseCalcolato) + " dB) ";
                inp_Testo += "errore ";
                inp_Testo += string.Format("{0, 8:##0.000}", inp_ErrDb) + " dB ";
                inp_Testo += CRLF;
            }
            //
            return inp_Testo;
        }

        //============================================
        //  ROUTINE DI SUPPORTO
        //============================================
        private string B90_RendiTestoDelTuttoOK()
        {
            // TUTTO_BENE must come first, because EseguiTestDiGT_DSP checks for it at index 0.
            string inp_Testo = "";
            //
            inp_Testo += TUTTO_BENE;
            inp_Testo += CRLF;
            inp_Testo += "Le prove fatte (limitate) non hanno rilevato grossi errori." + CRLF;
            inp_Testo += "Ovviamente ciò non significa che non ce ne siano." + CRLF;
            inp_Testo += "Queste prove NON verificano l'accuratezza delle misure." + CRLF;
            inp_Testo += CRLF;
            inp_Testo += "Chiudi questa finestra premendo Escape." + CRLF;
            //
            return inp_Testo;
        }

        private string B91_MostraOpzioniDspPrincipali(GT_DSP io_Dsp)
        {
            //
            string inp_Testo = "";
            //
            inp_Testo += CRLF;
            // Values are joined by string concatenation, so numbers use the current culture's
            // default formatting.
            inp_Testo += "Fatt.calibrazione SR:  " + io_Dsp.OpzDsp.FattCalibrSrVero + CRLF;
            inp_Testo += "Freq.calibr.cont. SR:  " + io_Dsp.OpzDsp.FreqCalCont + CRLF;
            inp_Testo += "Freq.min.non azzerata: " + io_Dsp.OpzDsp.FreqMinNonAzzerata + CRLF;
            inp_Testo += "LenBuffer usata:       " + io_Dsp.OpzDsp.LenBuffer + CRLF;
            inp_Testo += "Num.cicli in media:    " + io_Dsp.OpzDsp.NumCicliMedia + CRLF;
            inp_Testo += "Picchi min.su noise:   " + io_Dsp.OpzDsp.PicchiMinSuNoise + CRLF;
            inp_Testo += "SampleRate usato:      " + io_Dsp.SRVero + CRLF;
            inp_Testo += "Tipo finestra usata:   " + io_Dsp.OpzDsp.TipoFinestra + CRLF;
            //
            return inp_Testo;
        }

        /// <summary>
        /// Mean of the squared samples, giving linear mean-square power: {1, -1, 0, 0} gives 0.5.
        /// An empty buffer gives 0/0, which is NaN for double.
        /// </summary>
        private double B92_RendiPotenzaRel(double[] inp_Buffer)
        {
            double inp_TotPot = 0;
            for (int Indice = 0; Indice <= inp_Buffer.Length - 1; Indice += 1)
            {
                inp_TotPot += inp_Buffer[Indice] * inp_Buffer[Indice];
            }
            //
            inp_TotPot /= inp_Buffer.Length;
            //
            return inp_TotPot;
        }
    }
}
