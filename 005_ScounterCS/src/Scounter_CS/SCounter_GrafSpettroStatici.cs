/*
 * Opens the spectrum statistics as separate graph windows: maximum since the last reset, last
 * cycle, mean and minimum, in that order. The windows come from a fixed pool of 30 FrmGraf in
 * MOD_FrmGr, and MOD_UltIndFrmGraf holds the last slot used, with -1 meaning none. Each
 * MostraIGrafici closes and disposes every existing window, refills the pool with new empty forms
 * and resets the index, then fills the slots one after another. Spectrum tables are cloned before
 * values below the floor are raised to it, so the DSP data itself stays unchanged.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Scounter_CS
{
    internal class SCounter_GrafSpettroStatici
    {
        // MOD=================================================================
        private GT_NS_FRMGRAF.FrmGraf[] MOD_FrmGr = new GT_NS_FRMGRAF.FrmGraf[30];
        /// <summary>
        /// Options for the next window are set at index + 1 before AW1_MostraUnGrafico moves the
        /// index into that slot.
        /// </summary>
        private int MOD_UltIndFrmGraf = -1;



        // METODI PUBBLICI=================================================================
        public void EliminaFrmGrafEsistenti()
        {
            W92_EliminaFrmGrafEsistenti(ref MOD_FrmGr);
        }

        public void MostraIGrafici(JALROBEX.GT_DSP inp_Dsp, SC_Opzioni inp_OpzSC, double inp_YValMinIni)
        {
            // Order matters: disposal resets the index to -1 and W91 replaces the disposed forms,
            // so the windows below start at slot 0 on fresh forms.
            W92_EliminaFrmGrafEsistenti(ref MOD_FrmGr);
            W91_PreparaFrmGrafVuoti(ref MOD_FrmGr);
            A_MostraGraficiConStoriaSpettro(inp_Dsp, inp_OpzSC, inp_YValMinIni, ref MOD_UltIndFrmGraf, ref MOD_FrmGr);
        }

        // METODI SOLO PRIVATI=================================================================

        private void A_MostraGraficiConStoriaSpettro(JALROBEX.GT_DSP inp_Dsp, SC_Opzioni inp_OpzSC, double inp_YValMinIni, ref int io_UltIndFrmGraf, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)

        {

            // VARIABILI INTERNE 
            string VI_TitoloGrafico;


            double[] VI_TabYGraf;

            double VI_FreqMassima;
            // Every window shares the same X span, from 0 to half the sample rate.
            VI_FreqMassima = inp_Dsp.SRVero / 2d;

            // prepara il titolo con i cicli
            string VI_Cicli = inp_Dsp.NumCicli.ToString();
            string VI_CicliDaReset = inp_Dsp.DspDutAA.NumCicliDaResetCompleto.ToString();


            // MAX
            VI_TitoloGrafico = "Spettro con i massimi dall'ult.reset al ciclo " + VI_CicliDaReset;
            VI_TabYGraf = (double[])inp_Dsp.DspDutAA.TabMaxAmpLogFFT.Clone();
            // Menus go on the slot AW1 is about to use: normalization and selection for the max
            // window, selection only for the mean.
            io_FrmGraf[io_UltIndFrmGraf + 1].MostraMenuNormalizz = true;
            io_FrmGraf[io_UltIndFrmGraf + 1].MostraMenuSelett = true;
            // Colour index 3 for max, 0 for the mean and 4 for min are the same indices the live
            // spectrum view uses for its overlays.
            AW1_MostraUnGrafico(VI_TitoloGrafico, "Max dB", VI_FreqMassima, 3, inp_YValMinIni, ref VI_TabYGraf, ref io_UltIndFrmGraf, ref io_FrmGraf);

            // ULTIMO CICLO
            VI_TitoloGrafico = "Spettro al ciclo " + VI_CicliDaReset + " dall'ult.reset (ciclo " + VI_Cicli + " dall'inizio)";
            VI_TabYGraf = (double[])inp_Dsp.DspFft.TabAmpLogFFT.Clone();
            AW1_MostraUnGrafico(VI_TitoloGrafico, "Ult.ciclo dB", VI_FreqMassima, -1, inp_YValMinIni, ref VI_TabYGraf, ref io_UltIndFrmGraf, ref io_FrmGraf);

            // MEDIO 
            VI_TitoloGrafico = "Spettro medio al ciclo " + VI_CicliDaReset + " dall'ultimo reset. Medie su " + inp_Dsp.OpzDsp.NumCicliMedia.ToString() + " cicli";
            VI_TabYGraf = (double[])inp_Dsp.DspFft.TabAmpLogFFTMedia.Clone();
            io_FrmGraf[io_UltIndFrmGraf + 1].MostraMenuSelett = true;
            AW1_MostraUnGrafico(VI_TitoloGrafico, "Medio dB", VI_FreqMassima, 0, inp_YValMinIni, ref VI_TabYGraf, ref io_UltIndFrmGraf, ref io_FrmGraf);

            // MIN
            VI_TitoloGrafico = "Spettro con i minimi dall'ult.reset al ciclo " + VI_CicliDaReset;
            VI_TabYGraf = (double[])inp_Dsp.DspDutAA.TabMinAmpLogFFT.Clone();
            // The min window's floor is 20 dB below the others, so an initial -120 gives -140 dB.
            AW1_MostraUnGrafico(VI_TitoloGrafico, "Min dB", VI_FreqMassima, 4, inp_YValMinIni - 20d, ref VI_TabYGraf, ref io_UltIndFrmGraf, ref io_FrmGraf);



        }





        private void AW1_MostraUnGrafico(string inp_Titolo, string inp_DescrY, double inp_MaxFreq, int inp_ColSovrappForz, double inp_YValMinIni, ref double[] io_TabY, ref int io_UltIndFrmGraf, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf, double inp_XValMin = 0d)
        {
            // Once all 30 slots are used, the window is skipped without any message.
            if (io_UltIndFrmGraf + 1 >= io_FrmGraf.Length) { return; }
            io_UltIndFrmGraf = io_UltIndFrmGraf + 1;
            GT_NS_FRMGRAF.FrmGraf VE_FrmGr = io_FrmGraf[io_UltIndFrmGraf];
            VE_FrmGr.Text = Application.ProductName + " - " + inp_Titolo;
            VE_FrmGr.DescrX = "Freq. in Hz";
            VE_FrmGr.DescrY = inp_DescrY;
            for (int i = 0, loopTo = io_TabY.Length - 1; i <= loopTo; i++)
            {
                // Values below the floor are raised to it in place, so -150 with a floor of -120
                // becomes -120; this is why callers pass clones.
                if (io_TabY[i] < inp_YValMinIni)
                    io_TabY[i] = inp_YValMinIni;
            }
            VE_FrmGr.TabY = io_TabY;
            VE_FrmGr.Title = inp_Titolo;
            VE_FrmGr.XValMax = inp_MaxFreq;
            VE_FrmGr.XValMin = inp_XValMin;
            VE_FrmGr.GraGt.OpzGraf.ColSfondo = Color.Black;
            // The trace colour comes from the overlay palette index and is drawn on a black
            // background.
            VE_FrmGr.ColMax = VE_FrmGr.GraGt.RendiColoreDaSovrapporre(inp_ColSovrappForz);
            VE_FrmGr.Show();
            VE_FrmGr.DisegnaGrafico(true);
            Application.DoEvents();   // importante per  dare modo di disprgere le eventuali richieste di refresh
        }


        private void AW2_PreparaSovrapposizioneGrafico(double[] inp_TabY_2, double[] inp_TabY_3, double[] inp_TabY_4, ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
        {
            if (inp_TabY_2 is null) { return; }

            // Targets the slot the next AW1 call will fill; the tables are assigned in order and
            // stop at the first null, so TabY_3 is set only if TabY_2 is.
            GT_NS_FRMGRAF.FrmGraf VE_Frm = io_FrmGraf[MOD_UltIndFrmGraf + 1];
            VE_Frm.TabY_2 = inp_TabY_2;

            if (inp_TabY_3 is null) { return; }
            VE_Frm.TabY_3 = inp_TabY_3;

            if (inp_TabY_4 is null) { return; }
            VE_Frm.TabY_4 = inp_TabY_4;

        }

        /// <summary>
        /// Replaces every slot with a new form, which is not shown until AW1 uses it.
        /// </summary>
        private void W91_PreparaFrmGrafVuoti(ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
        {

            // prepara i form dei grafici vuoti
            for (int i = 0, loopTo = io_FrmGraf.Length - 1; i <= loopTo; i++)
                io_FrmGraf[i] = new GT_NS_FRMGRAF.FrmGraf();
        }

        private void W92_EliminaFrmGrafEsistenti(ref GT_NS_FRMGRAF.FrmGraf[] io_FrmGraf)
        {
            // Closes every non-null slot, whether shown or not; before the first MostraIGrafici
            // all slots are null.
            foreach (Form VE_FrmGrErr in io_FrmGraf)
            {
                if (VE_FrmGrErr is object)
                {
                    VE_FrmGrErr.Close();
                    VE_FrmGrErr.Dispose();
                }
            }

            // Writes the field, not a parameter, so the pool counts as empty afterwards.
            MOD_UltIndFrmGraf = -1;
        }


    }
}
