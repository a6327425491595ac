/*
 * Shows a single continuous-time graph window and keeps it in MOD_FrmGr between calls. The window
 * plots a chosen quantity from the AA channel, and also from BB and CC when their nominal
 * frequencies are above zero. MostraGrafContinuo creates or reuses the form, clears io_Checked
 * once the user has closed it, and skips all work while it is minimized. It then sets the titles,
 * the time axis and one Y range shared by all series before showing and drawing the form.
 * EliminaFormGrafContinuo closes, disposes and forgets the form, so the next show builds a fresh
 * one, and MaxValOK and MinValOK are passed unchanged to every value extraction.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Scounter_CS
{
    internal class SCounter_GrafCont
    {


        //MOD==========================================================

        private double MOD_MaxValOK;
        private double MOD_MinValOK;
        /// <summary>
        /// Null until the first MostraGrafContinuo; a form the user closed stays here, disposed,
        /// until EliminaFormGrafContinuo clears it.
        /// </summary>
        private GT_NS_FRMGRAF.FrmGraf MOD_FrmGr;

        //PROPERTIES==========================================================

        public double MaxValOK
        {
            get { return MOD_MaxValOK; }
            set { MOD_MaxValOK = value; }
        }

        public double MinValOK
        {
            get { return MOD_MinValOK; }
            set { MOD_MinValOK = value; }
        }

        //METODI PUBBLICI==========================================================

        public void EliminaFormGrafContinuo()
        {
            // Passed by ref so the helper can set the field itself to null.
            A_EliminaFormGrafContinuo(ref MOD_FrmGr);
        }

        public void MostraGrafContinuo(JALROBEX.GT_DSP inp_Dsp, JALROBEX.EnumDatoVoluto inp_DatoVoluto, ref bool io_Checked)
        {
            B_MostraGrafContinuo(inp_Dsp, inp_DatoVoluto, ref io_Checked, ref MOD_FrmGr);
        }

        //METODI only PRIVATE==========================================================

        private void A_EliminaFormGrafContinuo(ref GT_NS_FRMGRAF.FrmGraf io_FrmGr)
        {
            // Nothing to do if no form was ever created or it was already cleared.
            if (io_FrmGr is object)
            {
                io_FrmGr.Close();
                io_FrmGr.Dispose();
                // With the field null, B00_SeOccorrePreparaForm builds a new form on the next
                // show.
                io_FrmGr = null;
            }
        }

        private void B_MostraGrafContinuo(JALROBEX.GT_DSP inp_Dsp, JALROBEX.EnumDatoVoluto inp_DatoVoluto, ref bool io_Checked, ref GT_NS_FRMGRAF.FrmGraf io_FrmGr)
        {

            JALROBEX.GT_DSP_DUT VE_Aa = inp_Dsp.DspDutAA;
            // An existing form is reused even when disposed, so after the user closes it every
            // later call takes the return below and keeps io_Checked false.
            B00_SeOccorrePreparaForm(ref io_FrmGr);

            if (io_FrmGr.IsDisposed) { io_Checked = false; return; } // se l'utente chiude il grafico tramite X

            if (io_FrmGr.WindowState == FormWindowState.Minimized) { return; } // se l'utente  ha minimizzato il grafico 

            GT_NS_FRMGRAF.FrmGraf VE_FrmGrErr = io_FrmGr;

            // ------PREPARAZIONE DEL FORM DEL GRAFICO
            B02_PreparaFormGrafContinuo(inp_DatoVoluto, VE_Aa.OpzDsp, ref VE_FrmGrErr);




            double[] VE_double = JALROBEX.GT_DSP_Estrai.RendiTabValori(VE_Aa, inp_DatoVoluto, 0, MaxValOK, MinValOK);
            // Time axis: each extracted value spans one buffer of LenBuffer / SRVero seconds, so
            // 100 values with 0.1 s buffers give an axis from 0 to 10 s.
            VE_FrmGrErr.XValMax = VE_double.Length * (inp_Dsp.OpzDsp.LenBuffer / inp_Dsp.SRVero);
            VE_FrmGrErr.XValMin = 0d;
            VE_FrmGrErr.TabY = VE_double;
            // The Y range starts from AA and is widened by BB and CC below, so every plotted
            // series fits one scale; LINQ Min and Max throw on an empty array, and these calls run
            // outside the try around drawing.
            double Y_Min = VE_double.Min();
            double Y_Max = VE_double.Max();
            // A positive nominal frequency is the same test B02 uses to list BB and CC in the
            // title.
            if (inp_Dsp.OpzDsp.FreqDutNomBB > 0d)
            {
                double[] VE_SecondataFft = JALROBEX.GT_DSP_Estrai.RendiTabValori(inp_Dsp.DspDutBB, inp_DatoVoluto, 0, MaxValOK, MinValOK);
                VE_FrmGrErr.TabY_2 = VE_SecondataFft;
                if (VE_SecondataFft.Min() < Y_Min) Y_Min = VE_SecondataFft.Min();
                if (VE_SecondataFft.Max() > Y_Max) Y_Max = VE_SecondataFft.Max();
            }

            if (inp_Dsp.OpzDsp.FreqDutNomCC > 0d)
            {
                double[] VE_TerzataFft = JALROBEX.GT_DSP_Estrai.RendiTabValori(inp_Dsp.DspDutCC, inp_DatoVoluto, 0, MaxValOK, MinValOK);
                VE_FrmGrErr.TabY_3 = VE_TerzataFft;
                if (VE_TerzataFft.Min() < Y_Min) Y_Min = VE_TerzataFft.Min();
                if (VE_TerzataFft.Max() > Y_Max) Y_Max = VE_TerzataFft.Max();
            }

            VE_FrmGrErr.GraGt.YValMax = Y_Max;
            VE_FrmGrErr.GraGt.YValMin = Y_Min;
            VE_FrmGrErr.GraGt.OpzGraf.NoteCenter = JALROBEX.GT_DSP_Nomi.RendiNomeTipoDato(inp_DatoVoluto, true);
            VE_FrmGrErr.GraGt.NumColoreSovrappForzato = 0; // per avere la sovrapposizione di un grafico alla volta
            VE_FrmGrErr.EseguiAsincrono = false;          // se asincrono non va 

            // The form is shown before drawing, and a drawing exception is only written to the
            // trace output, so the caller sees no error.
            VE_FrmGrErr.Show();

            try
            {
                VE_FrmGrErr.DisegnaGrafico(true);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Errore in B_MostraGrafContinuo Eccezione: " + e.Message);
            }

        }



        private void B00_SeOccorrePreparaForm(ref GT_NS_FRMGRAF.FrmGraf io_FrmGr)
        {
            // Runs once per form: any existing form, even a disposed one, is kept as is.
            if (io_FrmGr is object) { return; }
            // ------------------
            io_FrmGr = null;
            io_FrmGr = new GT_NS_FRMGRAF.FrmGraf();
            // Trace width 1, an orange max colour and an opaque dark-blue background are set only
            // when the form is created, not on each update.
            io_FrmGr.GraGt.OpzGraf.SpessoreTracce = 1;
            io_FrmGr.ColMax = Color.Orange;
            io_FrmGr.GraGt.OpzGraf.ColSfondo = Color.FromArgb(255, 0, 0, 48);


        }

        private void B02_PreparaFormGrafContinuo(JALROBEX.EnumDatoVoluto inp_DatoVoluto, JALROBEX.GT_DSP_Opzioni inp_OpzDsp, ref GT_NS_FRMGRAF.FrmGraf io_FrmGrErr)
        {
            // preparativi
            string VE_DutStr = " AA" + (inp_OpzDsp.FreqDutNomBB > 0d ? ", BB" : "") + (inp_OpzDsp.FreqDutNomCC > 0d ? ", CC" : "");

            // The title lists the channels in use: with BB active and CC off the suffix is " AA,
            // BB", and the window caption puts the product name in front.
            io_FrmGrErr.Title = JALROBEX.GT_DSP_Nomi.RendiNomeTipoDato(inp_DatoVoluto, true) + VE_DutStr;
            io_FrmGrErr.DescrX = "Tempo in s ";
            io_FrmGrErr.DescrY = JALROBEX.GT_DSP_Nomi.RendiNomeTipoDato(inp_DatoVoluto, false);
            io_FrmGrErr.Text = Application.ProductName + " - " + io_FrmGrErr.Title;

            io_FrmGrErr.GraGt.MaxNumPixelPerX = 2;

        }


    }
}
