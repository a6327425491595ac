/*
 * Builds a plain-text report of the spectral peaks of DUT AA that stand above the noise, and shows
 * it in a text window. The public entry hands off to A_CreaProspettoPicchiSopraNoise, which takes
 * the peak table from DspDutAA and writes a header with the threshold and current time. It then
 * adds one fixed-width row per peak from A01_RendiRigaDelPicco and a summary block from
 * A02_RendeRigheTHD. Each call opens a new window and keeps no reference to it.
 */
using JALROBEX;
using GT_NS_FRMTESTO;
using System;
using System.Drawing;
using System.Text;

/********************************************************
 * modulo SCounter_ProspPicchi.CS
 *
 * Crea il prospetto dei  picchi
 *
 * ********************************************************/
namespace Scounter_CS
{
    internal class SCounter_ProspPicchi
    {
        #region VARIABILI DI MODULO 
        /********* VARIABILI DI MODULO *************/
        const string CRLF = "\r\n";
        #endregion //  fine 	VARIABILI DI MODULO 


        #region		PROCEDURE PUBBLICHE

        /// <summary>
        /// Only the DUT AA peak table is listed, but a row can still be labelled with the DUT BB or
        /// DUT CC fundamental when the frequencies match.
        /// </summary>
        public void CreaProspettoPicchiSopraNoise(JALROBEX.GT_DSP inp_Dsp)
        {
            A_CreaProspettoPicchiSopraNoise(inp_Dsp);

        } // fine  public void CreaProspettoPicchiSopraNoise

        #endregion // fine procedure pubbliche


        #region		PROCEDURE PRIVATE PER CREARE IL PROSPETTO PICCHI

        private void A_CreaProspettoPicchiSopraNoise(GT_DSP inp_Dsp)
        {
            string stLin;
            StructPicchi[] structPicchi;

            StringBuilder sbTmp = new StringBuilder(10000);

            structPicchi = inp_Dsp.DspDutAA.RendiTabPicchi();
            // A null table ends here and no window opens. An empty non-null array still produces
            // the header and the THD summary.
            if (structPicchi == null) return; //nessun picco trovato

            sbTmp.Append("PICCHI " + inp_Dsp.OpzDsp.PicchiMinSuNoise + " dB OLTRE IL LIVELLO DEL NOISE (" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ")" + CRLF);
            // The column headers line up with the widths used in A01_RendiRigaDelPicco (3, 12, 8,
            // 10, 10, 8, 10), so changing one means changing the other.
            sbTmp.Append("Num  Freq.media  Amp.PK  PK/DUTAA  PK/noise   Noise   Amp.lin Note " + CRLF);
            sbTmp.Append(" PK          Hz      dB        dB   loc. dB    loc.       0-1      " + CRLF);

            //**** CICLO TRA I PICCHI DEL DUTAA ********************
            for (int I = 0; I < structPicchi.Length; I++)
            {
                // The index is passed so the row number printed is 1-based: the peak at I = 0
                // shows as 1.
                stLin = A01_RendiRigaDelPicco(inp_Dsp, I, structPicchi[I]);

                sbTmp.Append(stLin);
            }

            sbTmp.Append(CRLF); // riga vuota
            stLin = A02_RendeRigheTHD(inp_Dsp);

            sbTmp.Append(stLin);

            // A fresh form is shown on every call, so earlier reports stay open alongside the new
            // one.
            GT_Frm_Testo frmTesto = new GT_Frm_Testo();
            frmTesto.Testo = sbTmp.ToString();
            frmTesto.ColoreSfondo = Color.FromArgb(0, 0, 64);
            frmTesto.Show();

        } // fine	  private void A_CreaProspettoPicchiSopraNoise

        /// <summary>
        /// Builds one report row ending in CRLF. The DUT label is tested in the order AA, BB, CC,
        /// so a later match overwrites an earlier one: if BB and CC sit within 1 Hz of the same
        /// peak, the row reads "DUT CC".
        /// </summary>
        private string A01_RendiRigaDelPicco(GT_DSP inp_Dsp, int inp_IndElemInEsame, JALROBEX.StructPicchi inp_ElemPk)
        {
            string stLin;
            string stNote = "";
            string stDutUsato = "";

            JALROBEX.GT_DSP_DUT localDsp = inp_Dsp.DspDutAA;

            //--------------- eventuale spazio vuoto -------------
            if (inp_ElemPk.Freq == 0 && inp_ElemPk.AmpDB == 0 && inp_ElemPk.AmpLin == 0)
            {
                return (CRLF); // riga vuota
            }

            // Uses a 1 Hz tolerance, so a peak at 1000.4 Hz with FreqDut at 1000 Hz is labelled
            // DUT AA.
            if (Math.Abs(inp_ElemPk.Freq - localDsp.FreqDut) < 1) // è la fondam DUT AA
            {
                stDutUsato = "DUT AA";
            }
            if ((inp_Dsp.DspDutBB != null) && (Math.Abs(inp_ElemPk.Freq - inp_Dsp.DspDutBB.FreqDut) < 1)) // è la fondam DUT BB
            {
                stDutUsato = "DUT BB";
            }

            if ((inp_Dsp.DspDutCC != null) && (Math.Abs(inp_ElemPk.Freq - inp_Dsp.DspDutCC.FreqDut) < 1)) // è la fondam DUT CC
            {
                stDutUsato = "DUT CC";
            }
            // The peak matches when it lies within half of BandaMax from FreqCalCont. For example,
            // BandaMax 10 Hz gives a window of ±5 Hz. The test is ignored when FreqCalCont is 0.
            bool TestBanda = (Math.Abs(inp_ElemPk.Freq - inp_Dsp.OpzDsp.FreqCalCont) < (inp_Dsp.OpzDsp.BandaMax / 2));
            if (inp_Dsp.OpzDsp.FreqCalCont > 0 & TestBanda) // è la fondam calibr cont
            {
                stNote = "FREQ.CALCONT";
            }
            stLin = "";
            stLin = stLin + String.Format("{0,3:##0}", (inp_IndElemInEsame + 1));
            stLin = stLin + String.Format("{0,12:###,##0.000}", inp_ElemPk.Freq);
            stLin = stLin + String.Format("{0,8:##0.0}", inp_ElemPk.AmpDB);
            // In the PK/DUTAA column, the peak's dB minus the DUT AA amplitude at its mean
            // frequency, so the DUT AA fundamental itself reads near 0 dB.
            stLin = stLin + String.Format("{0,10:##0.0}", inp_ElemPk.AmpDB - localDsp.RendiAmpPkInDbDaFftMedia(localDsp.FreqDutMedia)); //-----
            stLin = stLin + String.Format("{0,10:##0.0}", inp_ElemPk.AmpDB - inp_ElemPk.NoiseLocaleDB);
            stLin = stLin + String.Format("{0,8:##0.0}", inp_ElemPk.NoiseLocaleDB);
            stLin = stLin + String.Format("{0,10:0.000000}", inp_ElemPk.AmpLin);
            // The DUT label and the calibration note are joined with no separator.
            stLin = stLin + " " + stDutUsato + stNote + CRLF;
            return stLin;

        } // fine	  private string A01_RendiRigaDelPicco(

        private string A02_RendeRigheTHD(JALROBEX.GT_DSP inp_Dsp)
        {
            JALROBEX.GT_DSP_DUT localDsp;

            StringBuilder sbTmp = new StringBuilder(1000);

            localDsp = inp_Dsp.DspDutAA;

            double tmpPotPk = localDsp.RendiPotPiccoDaFftInDb(localDsp.FreqDut); // se RF dovrrei essere indipendente dalla freq media!

            sbTmp.Append("Potenza segnale DUT AA:   ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB RMS", tmpPotPk));
            sbTmp.Append(CRLF);

            double tmpPotTHD = localDsp.THDInDB; // sommatoria potenza di multipli di fondam con potenza ciascuno + 3dB
            sbTmp.Append("THD potenza armoniche:    ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB RMS", tmpPotTHD));
            sbTmp.Append(CRLF);

            // THD power minus signal power gives the harmonics relative to the signal, in dB.
            double tmpDifferPot = tmpPotTHD - tmpPotPk;
            sbTmp.Append("THD pot.armon / pot.DUT:  ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB RMS", tmpDifferPot));
            sbTmp.Append(CRLF);

            // Turns the dB difference into a percentage as an amplitude ratio: -40 dB gives 100 ×
            // 10^-2 = 1 %.
            double tmpTHDRapp = 100 * Math.Pow(10, (tmpDifferPot / 20)); // 20 * log10(tmpTHDRapp/100)
            sbTmp.Append("THD dist.armonica %:      ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} %", tmpTHDRapp));
            sbTmp.Append(CRLF);

            sbTmp.Append("Noise totale:             ");
            // Scales the 1 Hz noise density to half the sample rate. With SRVero 48000, this adds
            // 10·log10(24000) ≈ 43.8 dB.
            double tmpNoise1HZSuBanda = localDsp.NoiseNorm1HzInDB + (10 * Math.Log10(localDsp.SRVero / 2)); // dB sul semispettro, su banda convertita in DC
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB PK", tmpNoise1HZSuBanda));
            sbTmp.Append(CRLF);

            sbTmp.Append("Noise + THD:              ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB RMS", localDsp.NoiseEDistInDB));
            sbTmp.Append(CRLF);

            sbTmp.Append("Noise medio su spettro    ");
            sbTmp.Append(String.Format("{0,10:##,##0.000} dB (NON USATO PER I PICCHI)", localDsp.NoiseInDB));
            sbTmp.Append(CRLF);

            sbTmp.Append(CRLF);

            // ********* RIPROPONE PARAM USATI **********
            sbTmp.Append("LenBuffer usata          ");
            sbTmp.Append(String.Format("{0,7:###,##0}     Sample", localDsp.OpzDsp.LenBuffer));
            sbTmp.Append(CRLF);

            sbTmp.Append("NumCicliMedia usata      ");
            sbTmp.Append(String.Format("{0,7:###,##0}     cicli", localDsp.OpzDsp.NumCicliMedia));
            sbTmp.Append(CRLF);

            sbTmp.Append("PicchiMinSuNoise usata    ");
            sbTmp.Append(String.Format("{0,8:##,##0.0}   dB", localDsp.OpzDsp.PicchiMinSuNoise));
            sbTmp.Append(CRLF);

            sbTmp.Append("BandaMax usata            ");
            sbTmp.Append(String.Format("{0,8:##,##0.0}   Hz", localDsp.OpzDsp.BandaMax));
            sbTmp.Append(CRLF);

            double tmpDistMinPicchi = localDsp.RendiMinimaDistanzaPicchi();
            sbTmp.Append("Min. distanza tra picchi  ");
            sbTmp.Append(String.Format("{0,8:##,##0.0}   Hz", (tmpDistMinPicchi)));
            sbTmp.Append(CRLF);

            // Reports the larger of the minimum peak spacing and half of BandaMax. A spacing of 3
            // Hz with BandaMax 10 Hz gives 5 Hz.
            double tmpPossibileRisoluzioneFreq = (tmpDistMinPicchi > localDsp.OpzDsp.BandaMax / 2) ? (tmpDistMinPicchi) : (localDsp.OpzDsp.BandaMax / 2); // min spazio tra picchi diviso 2
            sbTmp.Append("''   '' rilevabile        ");
            sbTmp.Append(String.Format("{0,8:##,##0.0}   Hz", (tmpPossibileRisoluzioneFreq)));
            sbTmp.Append(CRLF);

            // Prints the value returned for 50 Hz with harmonics up to 9, minus 3 dB, left-aligned
            // in 19 characters. The unit text is inside the format pattern.
            sbTmp.Append(String.Format("Amp 50 Hz e armoniche 2-9    {0,-19:##0.000 dB RMS} ", (localDsp.RendiAmpFondamConArmoniche(50, 9) - 3)));
            sbTmp.Append(CRLF);

            return sbTmp.ToString();

        } // fine		  private string A02_RendeRigheTHD


        #endregion
    } // fine	public class SCounter_ProspPicchi
} // fine SCounter_CS
