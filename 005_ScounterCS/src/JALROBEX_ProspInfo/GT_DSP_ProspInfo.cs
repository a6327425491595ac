/*
 * Builds and shows one read-only text window per DUT (AA, BB and CC), filled with frequency,
 * noise, sample-rate and timing figures read from a GT_DSP object. The forms live in the shared
 * array MOD_FrmProsp, which is created as ten blank forms; the display code uses only slots 0, 1
 * and 2. Control runs from MostraProspettiInfo to A_MostraProspettiDeiDut, then to
 * A1_MostraUnProspetto for each DUT, and on to C_RendiTestoPerTBoxDati, which joins the sections
 * built by C01 to C05 in a fixed order. The expected order of calls is PreparaFrmTestoVuoti, then
 * MostraProspettiInfo as often as needed, then EliminaProspettiAperti. MostraProspettiInfo also
 * recreates the forms by itself when the array is null. MOD_DataOraInizio, set when the instance
 * is built, is the base for the elapsed time printed in every refresh.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using PrinoVel;
using JALROBEX;
using JalriTro;
using GT_NS_FRMTESTO;
using ZALDAVAN;
using ALRALIA;


namespace JALROBEX_ProspInfo
{
    // questa classe permette di fare il display della componente info
    // che si trova nel prospetto grafico/dati di DSP

    // Sequenza elementare d'uso

    // preparaFrmTestoVuoti
    // mostraProspettiInfo
    // eliminaProspettiAperti
    //

    internal class GT_DSP_ProspInfo
    {
        /// <summary>
        /// Separates lines in every section, and each section ends with a second one, which leaves
        /// a blank line between sections.
        /// </summary>
        private const string CRLF = "\r\n";


        // *** MODULE LEVEL ****
        private GT_Frm_Testo[] MOD_FrmProsp;
        /// <summary>
        /// Set once, when the instance is created; neither EliminaProspettiAperti nor
        /// PreparaFrmTestoVuoti resets it, so "Tempo da inizio" keeps growing across window
        /// rebuilds.
        /// </summary>
        private DateTime MOD_DataOraInizio = DateTime.Now;
        // *** MODULE LEVEL ****



        // *** METODI INTERNAZIONALI - INIZIO *** (viene richiamato dall'esterno con attenzione)

        internal void EliminaProspettiAperti()
        {
            // The helper closes and disposes every form and then, through ref, sets the field
            // itself to null, so the next MostraProspettiInfo builds a fresh set.
            W39_EliminaFrmTestoEsistenti(ref MOD_FrmProsp);
        }
        internal void MostraProspettiInfo(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, GT_DSP inp_Dsp)
        {
            // Passed by ref so that, when the field is null, the array created inside the helper
            // is stored back into MOD_FrmProsp.
            A_MostraProspettiDeiDut(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_Dsp, ref MOD_FrmProsp);
        }

        internal void PreparaFrmTestoVuoti()
        {
            // Overwrites the field with ten new, not yet shown forms; any forms it referred to
            // before are not closed by this call.
            W40_PreparaFrmTestoVuoti(out MOD_FrmProsp);
        }
        internal bool RendiSeProspInfoAperti()
        {
            // Returns false when the array is null; otherwise true if any form that is not
            // disposed has "DUT" in its caption. The loop visits every form and does not stop at
            // the first match.
            bool bResult = false;
            if (MOD_FrmProsp != null)
            {
                foreach (Form frmTesto in MOD_FrmProsp)
                {
                    if (!frmTesto.IsDisposed)
                    {
                        if (frmTesto.Text.Contains("DUT")) bResult = true;
                    }
                }
            }
            return bResult;
        }

        // questa è il subroutine che genera il testo della textbox DAT del
        // prospetto
        internal string RendiTestoDiUnProspetto(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, GT_DSP inp_Dsp, string inp_NomeDUT)
        {
            // Builds the same text the window would show, without creating or touching any form;
            // any name other than "BB" or "CC" yields the AA text.
            return C_RendiTestoPerTBoxDati(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_Dsp, inp_NomeDUT);
   
        }
        // *** METODI INTERNAZIONALI - FINE *** 
        // *** METODI PRIVATI - INIZIO ***


        // *** A *** MOSTRA PROSPETTI INFO *** INIZIO ***


        //************************************************************************
        private void A_MostraProspettiDeiDut(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, GT_DSP inp_GtDsp, ref GT_Frm_Testo[] io_TabFrmTesto)
        {
            // Lazy creation, so this method also works when it is called before
            // PreparaFrmTestoVuoti or after EliminaProspettiAperti.
            if (io_TabFrmTesto == null)
            {
                W40_PreparaFrmTestoVuoti(out io_TabFrmTesto);
            }

            // A DUT is shown only when its nominal frequency is positive and its form is not
            // disposed. A window the user has closed is thus skipped on every later refresh, until
            // the array is rebuilt.
            if (inp_GtDsp.OpzDsp.FreqDutNomAA > 0 && !io_TabFrmTesto[0].IsDisposed)   // solo se il controllo non è stato ellimato
            {
                A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, "AA", ref io_TabFrmTesto[0]);
            }
            if (inp_GtDsp.OpzDsp.FreqDutNomBB > 0 && !io_TabFrmTesto[1].IsDisposed)   // solo se il controllo non è stato ellimato
            {
                A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, "BB", ref io_TabFrmTesto[1]);
            }

            if (inp_GtDsp.OpzDsp.FreqDutNomCC > 0 && !io_TabFrmTesto[2].IsDisposed)  // solo se il controllo non è stato ellimato
            {
                A1_MostraUnProspetto(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, "CC", ref io_TabFrmTesto[2]);
            }
        }
        //************************************************************************

        //************************************************************************
        private void A1_MostraUnProspetto(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, GT_DSP inp_GtDsp, string inp_NomeDUT, ref GT_Frm_Testo io_FrmTesto)
        {
            // Only a hidden form gets its title, read-only flag and Show call, so these are set
            // once and not on every refresh.
            if (!io_FrmTesto.Visible)
            {
                io_FrmTesto.Titolo = "INFO generali e sul DUT " + inp_NomeDUT;
                io_FrmTesto.ReadOnly = true;
                io_FrmTesto.Show();
            }

            // A minimized window skips rebuilding its text and colour entirely, so its contents
            // stay at the last refresh made while it was visible.
            if (io_FrmTesto.WindowState != FormWindowState.Minimized)
            {
                string stStringa = C_RendiTestoPerTBoxDati(inp_DecimOgni, inp_SRPerWindows, inp_FattCalibrAmpDB, inp_GtDsp, inp_NomeDUT);
 
                io_FrmTesto.ColoreSfondo = W01_RendiColoreSfondo(inp_NomeDUT);
                io_FrmTesto.Testo = stStringa;
                io_FrmTesto.Modifica_Testo();
            }
        }
        //************************************************************************
        private string C_RendiTestoPerTBoxDati(int inp_DecimOgni, int inp_SRPerWindows, double inp_FattCalibrAmpDB, GT_DSP inp_Dsp, string inp_NomeDUT)
        {

            GT_DSP_DUT dspDut;
            // A switch on a null string falls to default, so null, "AA" or any unknown name all
            // select DspDutAA.
            switch (inp_NomeDUT)
            {
                case "BB":
                    dspDut = inp_Dsp.DspDutBB;
                    break;
                case "CC":
                    dspDut = inp_Dsp.DspDutCC;
                    break;
                default:
                    dspDut = inp_Dsp.DspDutAA;
                    break;
            }

            // dato l'ordine di inserimento dei diversi prospetti, bisogna mantenere sempre l'intestazione del DUT
            // all'inizio, pertanto ecco spiegate queste intestazioni
            var sbDati = new StringBuilder(10000);
            // The first line always names the DUT, whatever the sections below it contain.
            sbDati.Append("DUT " + inp_NomeDUT + CRLF);
            // C01 and C02 test the same zero-frequency guard but opposite values of RFSegnaleUSB,
            // so at most one RF block appears.
            sbDati.Append(C01_RendiTestoDatiRFSeRichiesti(inp_Dsp.OpzDsp, dspDut));
            sbDati.Append(C02_RendiTestoDatiRFUSBSeRichiesti(inp_Dsp.OpzDsp, dspDut));
            sbDati.Append(C03_RendiTestoDatiFondamentali(dspDut));
            sbDati.Append(C04_RendiTestoDatiDescrittivi(inp_DecimOgni, inp_SRPerWindows, inp_Dsp.OpzDsp, dspDut, inp_Dsp.NumCicli));
            sbDati.Append(C05_RendiTestoDatiSecondari(inp_FattCalibrAmpDB, inp_Dsp.OpzDsp, dspDut));

            return sbDati.ToString();
        }

        private string C01_RendiTestoDatiRFSeRichiesti(GT_DSP_Opzioni inp_OpzDsp, GT_DSP_DUT inp_DspDut)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;
            // A zero nominal or measured RF frequency means no RF data, so the whole block is left
            // out rather than printed with zeros.
            if (dspDut.RFFreqDutNom == 0 || dspDut.RFFreqMedVera == 0)  return "";

            if (inp_OpzDsp.RFSegnaleUSB) return "";

            // Each field is padded left-aligned to 20 characters, putting two label and value
            // pairs on one line.
            sb.Append(string.Format("Freq.med. DUT RF  {0,-20:####,###,##0.000 Hz}", dspDut.RFFreqMedVera));
            sb.Append(string.Format("Freq.nom. DUT RF  {0,-20:####,###,##0.000 Hz}", dspDut.RFFreqDutNom));
            sb.Append(CRLF);

            // Errors of at least 0.01 ppb get three decimals, while smaller ones get six, shown
            // with a literal space. For example, 0.004 ppb prints as "0.004 000 ppb" instead of
            // being rounded to 0.000.
            if (Math.Abs(dspDut.RFErrRelPpb) >= 0.01)
            {
                sb.Append(string.Format("ErrMedAss DUT RF  {0,-20:###,##0.000 Hz}", dspDut.RFErrAssHz));
                sb.Append(string.Format("Err.rel.  DUT RF  {0,-20:###,##0.000 ppb}", dspDut.RFErrRelPpb));
            }
            else
            {
                sb.Append(string.Format("ErrMedAss DUT RF  {0,-20:###,##0.000 000 Hz}", dspDut.RFErrAssHz));
                sb.Append(string.Format("Err.rel.  DUT RF  {0,-20:###,##0.000 000 ppb}", dspDut.RFErrRelPpb));
            }
            sb.Append(CRLF);


            sb.Append(string.Format("Freq.RIFERIM  RF  {0,-20:####,###,##0 Hz}", inp_OpzDsp.RFFreqRif));
            // This test uses a strict greater-than, so a value of exactly 0.01 ppb gets the
            // six-decimal format here but the three-decimal format in the USB block.
            if (Math.Abs(dspDut.RFErrRelPpbUltReset) > 0.01)
            { 
                sb.Append(string.Format("'' da ult. reset  {0,-20:###,##0.000 ppb}", dspDut.RFErrRelPpbUltReset)); 
            }
            else
            {
                sb.Append(string.Format("'' da ult. reset  {0,-20:###,##0.000 000 ppb}", dspDut.RFErrRelPpbUltReset));
            }
            sb.Append(CRLF);

            // The harmonic number comes from the options, not from the DUT's measurements.
            sb.Append(string.Format("Armonica  DUT RF  {0,-20:###,##0.000 000 }", inp_OpzDsp.RFArmonicaDut));
            sb.Append(CRLF);
            sb.Append(CRLF);
            return sb.ToString();

        }

        private string C02_RendiTestoDatiRFUSBSeRichiesti(GT_DSP_Opzioni inp_OpzDsp, GT_DSP_DUT inp_DspDut)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;
            // Same guard as C01: no RF frequencies means no USB block.
            if (dspDut.RFFreqDutNom == 0 || dspDut.RFFreqMedVera == 0) return "";

            // Only for the USB signal mode; the non-USB mode is handled by C01.
            if (!inp_OpzDsp.RFSegnaleUSB) return "";

            // Same layout as C01, but with "USB" added to every label.
            sb.Append(string.Format("Freq.med. DUT RF USB {0,-20:####,###,##0.000 Hz}", dspDut.RFFreqMedVera));
            sb.Append(string.Format("Freq.nom. DUT RF USB {0,-20:####,###,##0.000 Hz}", dspDut.RFFreqDutNom));
            sb.Append(CRLF);

            // Same precision switch as C01: at least 0.01 ppb gives three decimals, below that
            // six.
            if (Math.Abs(dspDut.RFErrRelPpb) >= 0.01)
            {
                sb.Append(string.Format("ErrMedAss DUT RF USB {0,-20:###,##0.000 Hz}", dspDut.RFErrAssHz));
                sb.Append(string.Format("Err.rel.  DUT RF USB {0,-20:###,##0.000 ppb}", dspDut.RFErrRelPpb));
            }
            else
            {
                sb.Append(string.Format("ErrMedAss DUT RF USB {0,-20:###,##0.000 000 Hz}", dspDut.RFErrAssHz));
                sb.Append(string.Format("Err.rel.  DUT RF USB {0,-20:###,##0.000 000 ppb}", dspDut.RFErrRelPpb));
            }
            sb.Append(CRLF);


            sb.Append(string.Format("Freq.RIFERIM  RF USB {0,-20:####,###,##0 Hz}", inp_OpzDsp.RFFreqRif));
            // Here the test is greater-than-or-equal, unlike the strict test in C01.
            if (Math.Abs(dspDut.RFErrRelPpbUltReset) >= 0.01)
            {
                sb.Append(string.Format("'' da ult. reset USB {0,-20:###,##0.000 ppb}", dspDut.RFErrRelPpbUltReset));
            }
            else
            {
                sb.Append(string.Format("'' da ult. reset USB {0,-20:###,##0.000 000 ppb}", dspDut.RFErrRelPpbUltReset));
            }
            sb.Append(CRLF);

            sb.Append(string.Format("Armonica  DUT RF USB {0,-20:###,##0.000 000 }", inp_OpzDsp.RFArmonicaDut));
            sb.Append(CRLF);
            sb.Append(CRLF);
            return sb.ToString();


        }

        private string C03_RendiTestoDatiFondamentali(GT_DSP_DUT inp_DspDut)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;

            // These fields are right-aligned (widths 20 and 18), unlike the left-aligned RF
            // fields, so the decimal points line up down the column.
            sb.Append(string.Format("Frequenza DUT ist {0, 20:###,##0.000 000 Hz   }", dspDut.FreqDut));
            sb.Append(string.Format("Freq.DUT media    {0, 18:###,##0.000 000 Hz}", dspDut.FreqDutMedia));
            sb.Append(CRLF);
            // Prints 18 spaces of label plus a blank padded to 20, so the last-reset mean sits
            // under the mean-frequency column of the line above.
            sb.Append(string.Format("                  {0, 20:}", " "));
            sb.Append(string.Format("'' ult. reset     {0, 18:###,##0.000 000 Hz}", dspDut.FreqDutMediaUltReset));
            sb.Append(CRLF);

            // A SINAD above 0.1 dB gets two decimals; smaller values get six, so a near-zero
            // result is not printed as 0.00.
            if (dspDut.SinadDutInDB > 0.1)
            {
                sb.Append(string.Format("SINAD             {0,6:#0.00} dB           ", dspDut.SinadDutInDB));
            }
            else
            {
                sb.Append(string.Format("SINAD          {0,9:0.000 000} dB           ", dspDut.SinadDutInDB));
            }
            sb.Append(string.Format("S/(N+D)           {0,7:##0.00} dB", dspDut.SegnDutSuNoiseEDistInDB));
            sb.Append(CRLF);

            // Both values are read from the current FFT at the instantaneous DUT frequency; the
            // first is printed as RMS power and the second as maximum amplitude.
            double dbAmpDutPicco = dspDut.RendiPotPiccoDaFftInDb(dspDut.FreqDut);
            double dbFondamentale = dspDut.RendiAmpPkInDbDaFft(dspDut.FreqDut);
            sb.Append(string.Format("Pot.RMS DUT LOG  {0,7:##0.00} dB RMS       ", dbAmpDutPicco));
            sb.Append(string.Format("Amp.max DUT LOG   {0,7:##0.00} dB", dbFondamentale));
            sb.Append(CRLF);

            sb.Append(string.Format("N+D RMS          {0,7:##0.00} dB RMS       ", dspDut.NoiseEDistInDB));
            sb.Append(string.Format("Noise spettro     {0,7:##0.00} dB", dspDut.NoiseInDB));
            sb.Append(CRLF);
            // Turns the noise density per 1 Hz into total noise over the band from 0 to SRVero/2.
            // For example, -140 dB/Hz at 48000 S/s gives -140 + 10·log10(24000) = -140 + 43.80 =
            // -96.20 dB. An SRVero of 0 makes Log10 return negative infinity.
            double dbNoiseTotSubBFS = dspDut.NoiseNorm1HzInDB + 10.0 * Math.Log10(dspDut.SRVero/2.0);
            sb.Append(string.Format("Noise normal./Hz {0,7:##0.00} dB           ", dspDut.NoiseNorm1HzInDB));
            sb.Append(string.Format("Noise tot.su SR/2 {0,7:##0.00} dB", dbNoiseTotSubBFS));
            sb.Append(CRLF);

            double ampDBPkMedia  = dspDut.RendiAmpPkInDbDaFftMedia(dspDut.FreqDut);
            double potPicDBMedia = dspDut.RendiPotPiccoDaFftMediaInDb(dspDut.FreqDut);
            // The averaged-FFT peak power and peak amplitude are averaged in dB, and the estimate
            // subtracts the total noise from above. For example, -10 and -7 give -8.5, and -8.5 -
            // (-96.20) gives 87.70 dB.
            double potAvgDBMedia = (potPicDBMedia + ampDBPkMedia) / 2.0;
            double stimaSNDBMedia = potAvgDBMedia - dbNoiseTotSubBFS;
            sb.Append(string.Format("Pot.RMS DUT media{0,7:##0.00} dB RMS       ", potPicDBMedia));
            sb.Append(string.Format("Stima S/N -D media{0,7:##0.00} dB", stimaSNDBMedia));
            sb.Append(CRLF);

            sb.Append(CRLF);
            return sb.ToString();
        }

        private string C04_RendiTestoDatiDescrittivi(int inp_DecimOgni, int inp_SRPerWindows, GT_DSP_Opzioni inp_OpzDsp, GT_DSP_DUT inp_DspDut, int inp_NumCicli)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;


            // The " 00" format gives a leading space and two digits, so 24 bits become " 24bit
            // ". It is glued after the 10-wide sample-rate field.
            string stNumBit = inp_DspDut.DspFft.NumBit.ToString(" 00") + "bit    ";
            sb.Append(string.Format("SR nominale       {0,-10:###,##0 S/s}" + stNumBit, dspDut.SRNom));
            // With continuous calibration on, the true sample rate is shown to six decimals,
            // because its small corrections matter; otherwise three decimals are shown.
            if (dspDut.CalibrContOn)
            {
                sb.Append(string.Format("SR vero cal.cont. {0,-20:###,##0.000 000 S/s}", dspDut.SRVero));
            }
            else
            {
                sb.Append(string.Format("SR vero           {0,-20:###,##0.000 S/s}", dspDut.SRVero));
            }
            sb.Append(CRLF);

            sb.Append(string.Format("Num. sample       {0,-20:###,##0 S}", dspDut.OpzDsp.LenBuffer));
            sb.Append(string.Format("Tipo finestra     {0,-20}", dspDut.OpzDsp.TipoFinestra.ToString()));
            sb.Append(CRLF);

            sb.Append(string.Format("Num.cicli media   {0,-20:###,##0}", dspDut.OpzDsp.NumCicliMedia));
            // A nonzero calibration frequency replaces the bandwidth field with the spread of the
            // true sample-rate history. Otherwise the bandwidth is shown, with two decimals only
            // when it is 5 Hz or less.
            if (inp_OpzDsp.FreqCalCont != 0)
            {
                // The SR history and the cycle count since the full reset go to GT_Array. GT_STAT
                // then gives a standard deviation, scaled to ppb of SRVero. For example, 0.048 S/s
                // at 48000 S/s is 1000 ppb.
                var arStSRVero = GT_Array.RendiPreserveArrayGenRedim<double>(dspDut.TabStSRVero, dspDut.NumCicliDaResetCompleto);
                GT_STAT stStat = new GT_STAT();
                stStat.AccettaNuovaTabVal(arStSRVero);
                sb.Append(string.Format("DevStd SRVero     {0,-20:###,###,##0.0 ppb}", 1E9 * stStat.RendiDevStd() / dspDut.SRVero));
            }
            else
            {
                if (dspDut.OpzDsp.BandaMax > 5)
                {
                    sb.Append(string.Format("Banda massima     {0,-20:###,##0 Hz}", dspDut.OpzDsp.BandaMax));
                }
                else
                {
                    sb.Append(string.Format("Banda massima     {0,-20:###,##0.00 Hz}", dspDut.OpzDsp.BandaMax));
                }
            }
            sb.Append(CRLF);

            sb.Append(string.Format("Cicli reset medie {0,-20:###,###,##0}", dspDut.NumCicliDaResetMedia));
            sb.Append(string.Format("Cicli reset tutto {0,-20:###,###,##0}", dspDut.NumCicliDaResetCompleto));
            sb.Append(CRLF);

           // ora troviamo un po' di dati sui tempi
            double durataCicloMisuraSec = inp_OpzDsp.LenBuffer / dspDut.SRVero;
            // Wall-clock seconds since this object was created, not since acquisition started.
            double tempoDaOraInizioSec  = DateTime.Now.Subtract(MOD_DataOraInizio).TotalSeconds;
            double tempoMaxResetSec     = durataCicloMisuraSec * dspDut.NumCicliDaResetCompleto;
            sb.Append(string.Format("Cicli da inizio   {0,-20:###,###,##0}", inp_NumCicli));
            sb.Append(string.Format("Durata ciclo      {0,-20:###,##0.000 s}", durataCicloMisuraSec));
            sb.Append(CRLF);
            sb.Append(string.Format("Tempo da inizio   {0,-20:###,###,##0.000 s}", tempoDaOraInizioSec));
            sb.Append(string.Format("Tempo reset tutto {0,-20:###,###,##0.000 s}", tempoMaxResetSec));
            sb.Append(CRLF);

            // In this custom format, "1 su " is literal text, so a decimation of 4 prints as "1 su
            // 4".
            sb.Append(string.Format("Decimazione       {0,-20:1 su ##0}", inp_DecimOgni));
            sb.Append(string.Format("SR per Windows    {0,-20:###,###,##0}", inp_SRPerWindows));
            sb.Append(CRLF);
            sb.Append(CRLF);
            return sb.ToString();
        }

        private string C05_RendiTestoDatiSecondari(double inp_FattCalibrAmpDB, GT_DSP_Opzioni inp_OpzDsp, GT_DSP_DUT inp_DspDut)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;

            // *** qui alcuni dati sulla qualità del segnale ottenuto e frequenza e Mini ottenuto
            var arStFreqAU = GT_Array.RendiPreserveArrayGenRedim<double>(dspDut.TabStDutFreq, dspDut.NumCicliDaResetCompleto);
            var stStat = new GT_STAT();
            stStat.AccettaNuovaTabVal(arStFreqAU);
            sb.Append(string.Format("DevStd FreqIst AU {0,-20:#,###,###,##0 ppb}", 1E9 * stStat.RendiDevStd() / dspDut.FreqDut));

            var stStatMedia = new GT_STAT();
            // If any of the RF harmonic, RF DUT frequency or RF reference is zero, the spread of
            // the audio mean frequency is shown, relative to FreqDut. Otherwise the RF
            // mean-frequency history is used, relative to RFFreqMedVera, with six decimals.
            if (dspDut.OpzDsp.RFArmonicaDut == 0 || dspDut.OpzDsp.RFFreqDut == 0 || dspDut.OpzDsp.RFFreqRif == 0)
            {
                var arStFreqAUMedia = GT_Array.RendiPreserveArrayGenRedim<double>(dspDut.TabStDutFreqMedia, dspDut.NumCicliDaResetCompleto);
                stStatMedia.AccettaNuovaTabVal(arStFreqAUMedia);
                sb.Append(string.Format("DevStd FreqMed AU {0,-20:###,###,##0.000 ppb}", 1E9 * stStatMedia.RendiDevStd() / dspDut.FreqDut));
            }
            else
            {
                var arStFreqRFDutMedia = GT_Array.RendiPreserveArrayGenRedim<double>(dspDut.TabStRFDutFreqMed, dspDut.NumCicliDaResetCompleto);
                stStatMedia.AccettaNuovaTabVal(arStFreqRFDutMedia);
                sb.Append(string.Format("DevStd FreqMed RF {0,-20:###,###,##0.000 000 ppb}", 1E9 * stStatMedia.RendiDevStd() / dspDut.RFFreqMedVera));
            }
            sb.Append(CRLF);


            // Unlike C03, these peak figures come from overloads called without a frequency
            // argument.
            sb.Append(string.Format("Freq.pk ist       {0,-20:###,##0.000 000 Hz}", dspDut.RendiFreqPkDaFft()));
            sb.Append(string.Format("Freq.pk media     {0,-20:###,##0.000 000 Hz}", dspDut.RendiFreqPkDaFftMedia()));
            sb.Append(CRLF);

            sb.Append(string.Format("Amp.pk FFT LIN    {0,-20:###,##0.000}", dspDut.RendiAmpPkDaFftLin()));
            sb.Append(string.Format("Amp.pk FFT LOG    {0,-20:###,##0.000 dB}", dspDut.RendiAmpPkInDbDaFft()));
            sb.Append(CRLF);

            sb.Append(string.Format("Potenza AUDIO     {0,-20:###,##0.000 dB RMS}", dspDut.RendiPotAudioDB()));
            sb.Append(string.Format("Potenza FFT       {0,-20:###,##0.000 dB RMS}", dspDut.RendiPotDaFftInDb()));
            sb.Append(CRLF);


            // Twelve decimals, because the SR calibration factor is a ratio close to one whose
            // tiny deviations are what matter.
            sb.Append(string.Format("Fatt.calibraz.SR  {0,-20:0.000 000 000 000}", inp_OpzDsp.FattCalibrSrVero));
            sb.Append(string.Format("Fatt.calibr.Amp.  {0,-7:#0.000} dB", inp_FattCalibrAmpDB));
            sb.Append(CRLF);

            // Width 19 plus a trailing space keeps this field at the same 20 columns as the
            // others.
            sb.Append(string.Format("Min.val.BandaMax  {0,-19:##0.000 Hz} ", dspDut.RendiMinimoValOKBandaMax()));
            // "SI" is printed only when the ADC-normalisation option is on and GT_DSP_Normalizza
            // also reports FFT normalisation.
            var boolNormalizzaAdc = inp_OpzDsp.NormalizzaADC && GT_DSP_Normalizza.RendiSeNormalizziFFT();
            sb.Append("Spettro normalizzato  " + (boolNormalizzaAdc ? "SI" : "NO"));
            sb.Append(CRLF);
            sb.Append(CRLF);

            return sb.ToString();
        }

        /// <summary>
        /// A diagnostic block with the extremes of the instantaneous and averaged log-amplitude FFT
        /// tables plus audio amplitudes. Enumerable.Max and Min throw InvalidOperationException if
        /// a table is empty.
        /// </summary>
        private string C09_RendiTestoDatiDiagnostici(GT_DSP inp_Dsp, GT_DSP_DUT inp_DspDut)
        {
            GT_DSP_DUT dspDut;
            var sb = new StringBuilder(10000);

            dspDut = inp_DspDut;

            sb.Append("*** DATI PER DIAGNOSTICA ***");
            sb.Append(CRLF);
            sb.Append(string.Format("TabAmpLogFFT.Max  {0,-20:##0.000 dB}", inp_Dsp.DspFft.TabAmpLogFFT.Max()));
            sb.Append(string.Format("TabAmpLogFFT.Min  {0,-20:##0.000 dB}", inp_Dsp.DspFft.TabAmpLogFFT.Min()));
            sb.Append(CRLF);

            sb.Append(string.Format("  ''   Media.Max  {0,-20:##0.000 dB}", inp_Dsp.DspFft.TabAmpLogFFTMedia.Max()));
            sb.Append(string.Format("  ''   Media.Min  {0,-20:##0.000 dB}", inp_Dsp.DspFft.TabAmpLogFFTMedia.Min()));
            sb.Append(CRLF);


            // The square root of the audio power gives the RMS amplitude in the same linear units
            // as the audio maximum beside it.
            sb.Append(string.Format("Amp.RMS AUDIO     {0,-20:###,##0.000}", Math.Sqrt(dspDut.RendiPotAudio())));
            sb.Append(string.Format("Amp.max AUDIO     {0,-20:###,##0.000}", dspDut.AmpMaxAudio));
            sb.Append(CRLF);
            sb.Append(CRLF);
            sb.Append(CRLF);
            return sb.ToString();
        }

        private Color W01_RendiColoreSfondo(string inp_NomeDUT)
        {

            // Uses the same name mapping as C_RendiTestoPerTBoxDati: anything that is not "BB" or
            // "CC" gets the AA colour.
            switch (inp_NomeDUT)
            {
                case "BB":
                    return GT_GRAF_Opzioni.COL_SFONDO_DUT_BB;
                case "CC":
                    return GT_GRAF_Opzioni.COL_SFONDO_DUT_CC;
                default:
                    return GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
            }

        }

        // *** A *** MOSTRA PROSPETTI INFO *** FINE ***


        private void W39_EliminaFrmTestoEsistenti(ref GT_Frm_Testo[] io_TabFrmTesto)
        {
            // Nothing to close if the forms were never prepared or were already removed.
            if (io_TabFrmTesto == null) return;

            foreach (Form frmTesto in io_TabFrmTesto)
            {
                if (frmTesto != null)
                {
                    // Close is followed by an explicit Dispose, so every form still referenced
                    // ends up disposed even if it was never shown.
                    frmTesto.Close();
                    frmTesto.Dispose();
                }
            }

            // Through ref, this clears the caller's field, which lets A_MostraProspettiDeiDut and
            // RendiSeProspInfoAperti see that no forms exist.
            io_TabFrmTesto = null;
        }


        private void W40_PreparaFrmTestoVuoti(out GT_Frm_Testo[] io_TabFrmTesto)
        {
            // Ten forms are created, but A_MostraProspettiDeiDut reads only slots 0 to 2; the
            // other slots stay unshown until they are disposed.
            io_TabFrmTesto = new GT_Frm_Testo[10];

            for (int i = 0; i < io_TabFrmTesto.Length; i++)
            {
                io_TabFrmTesto[i] = new GT_Frm_Testo();
            } 
        }
        // *** METODI PRIVATI - FINE ***


    }
}
