/*
 * Wraps one chart form per instance to plot a double array as an oscilloscope trace. Tab2 to Tab4
 * can hold optional extra series, and Title can supply a caption. A static counter numbers the
 * instances for the default caption. Callers create the form with CreaFormOscilloscopio and then
 * call MostraOscilloscopio repeatedly; MostraOscilloscopioFast does the creation itself on its
 * first call. The first display call only shows the form. The first call made while the form is
 * visible turns on automatic Y extremes and does a full draw before the normal redraw.
 */
using System.Linq;

using PrinoVel;
using GT_NS_FRMGRAF;

namespace GT_NS_Oscilloscopio
{
    class GT_Oscilloscopio
    {
        // -----------------------------------------------
        //              V A R I A B I L I 
        // -----------------------------------------------
        // Contatore delle istanze create, usato per numerare le finestre.
        static int MOD_CtrIstanzeStatic;

        double[] MOD_Tab2;
        public double[] Tab2
        {
            get { return MOD_Tab2; }
            set { MOD_Tab2 = value; }
        }
        double[] MOD_Tab3;
        public double[] Tab3
        {
            get { return MOD_Tab3; }
            set { MOD_Tab3 = value; }
        }
        double[] MOD_Tab4;
        public double[] Tab4
        {
            get { return MOD_Tab4; }
            set { MOD_Tab4 = value; }
        }
        string MOD_Title = "";
        public string Title
        {
            get { return MOD_Title; }
            set { MOD_Title = value; }
        }

        FrmGraf MOD_FrmScope = new FrmGraf();
        /// <summary>
        /// Field initializers run before the constructor body, so the first instance gets number 0
        /// and the counter is raised only afterwards.
        /// </summary>
        int MOD_NumIstanza = MOD_CtrIstanzeStatic;

        // -----------------------------------------------
        //                  M  E  T  O  D  I 
        // -----------------------------------------------

        public GT_Oscilloscopio()
        {
            MOD_CtrIstanzeStatic += 1;
        }

        // VSN funzioni richieste dal'utilizzatore.

        // VSN 000 chiamate alla dll
        public void CreaFormOscilloscopio()
        {
            A_CreaFormOscilloscopio(ref MOD_FrmScope);
            // Resetting the flag makes the next display on a visible form do the full first draw
            // again.
            MOD_C_PrimaVolta = true;
        }

        public void EliminaFormOscilloscopio()
        {
            // Afterwards the field still holds the disposed form, so display calls set io_Checked
            // to false and return until CreaFormOscilloscopio is called.
            B_EliminaFormOscilloscopio(ref MOD_FrmScope);
            MOD_C_PrimaVolta = true;
        }

        public void EvidenziaUnLivello(double inp_Livello, int inp_NumAreaDaEvid = 2)
        {
            MOD_FrmScope.GraGt.PreparaAreaDaEvidOrizz(inp_Livello, 0, inp_NumAreaDaEvid);
        }

        public void MostraOscilloscopio(double[] inp_Buffer, bool inp_EseguiAsincrono, ref bool io_Checked)
        {
            if (Title != "")
            {
                MOD_FrmScope.Text = Title;
            }
            C_MostraOscilloscopio(inp_Buffer, inp_EseguiAsincrono, ref MOD_FrmScope, ref io_Checked);
        }

        // ^^^ chiamate alla dll

        // VSN scope LOCALI della classe
        bool MOD_PrimaCallMostraFast = true;
        public void MostraOscilloscopioFast(double[] inp_Buffer)
        {
            // Valore di ritorno non usato
            bool C_Checked_Non_Usato = false;

            // This flag is never set back. If the window is later closed, calls here find the form
            // disposed and draw nothing.
            if (MOD_PrimaCallMostraFast == true)
            {
                CreaFormOscilloscopio();
                MOD_PrimaCallMostraFast = false;
                // Prima chiamata: serve ad aprire la form, non disegna il grafico
                C_MostraOscilloscopio(inp_Buffer, false, ref MOD_FrmScope, ref C_Checked_Non_Usato);
            }

            if (Title != "")
            {
                MOD_FrmScope.Text = Title;
            }
            // On the first call, this second pass finds the form visible and does the full draw.
            C_MostraOscilloscopio(inp_Buffer, false, ref MOD_FrmScope, ref C_Checked_Non_Usato);
        }

        bool MOD_C_PrimaVolta = true;

        // VSN funzioni di LIVELLO INFERIORE
        void A_CreaFormOscilloscopio(ref FrmGraf io_FrmScope)
        {
            io_FrmScope = null;
            io_FrmScope = new GT_NS_FRMGRAF.FrmGraf();
            io_FrmScope.Text = System.Windows.Forms.Application.ProductName + " - Dati vari - istanza " + MOD_NumIstanza;
            io_FrmScope.ColMax = System.Drawing.Color.Yellow;

            io_FrmScope.DescrX = "Numero dato";
            io_FrmScope.DescrY = "Valore";

            io_FrmScope.Text = Title;
        }

        void B_EliminaFormOscilloscopio(ref FrmGraf io_FrmScope)
        {
            if (io_FrmScope != null)
            {
                io_FrmScope.Close();
                io_FrmScope.Dispose();
            }
        }

        void C_MostraOscilloscopio(double[] inp_Buffer, bool inp_EseguiAsincrono, ref FrmGraf io_FrmScope, ref bool io_Checked)
        {
            // Se non esiste 
            if (io_FrmScope.IsDisposed == true)
            {
                // io_Checked is changed only here, when the form is gone; otherwise it keeps the
                // value the caller passed in.
                io_Checked = false;
                return;
            }

            double[] C_TabErogazCMP = PrinoVel.GT_Array.RendiPreserveArrayGenRedim(inp_Buffer, inp_Buffer.Length);

            // The Y limits follow the data unless it spans exactly -1 to +1, in which case the
            // form's current limits are kept. An empty buffer makes Max throw.
            if ((C_TabErogazCMP.Max() != +1 || C_TabErogazCMP.Min() != -1))
            {
                io_FrmScope.GraGt.YValMax = C_TabErogazCMP.Max();
                io_FrmScope.GraGt.YValMin = C_TabErogazCMP.Min();
            }

            io_FrmScope.TabY = C_TabErogazCMP;

            // 2013-03-05 modifica
            if (Tab2 != null)
            {
                // A null extra series leaves whatever the form already holds for that trace.
                io_FrmScope.TabY_2 = Tab2;
            }
            // 2013-03-05 modifica
            if (Tab3 != null)
            {
                io_FrmScope.TabY_3 = Tab3;
            }
            // 2013-03-05 modifica
            if (Tab4 != null)
            {
                io_FrmScope.TabY_4 = Tab4;
            }

            io_FrmScope.EseguiAsincrono = inp_EseguiAsincrono;

            // ORA FACCIO UFFICIALMENTE CARICARE
            if (!io_FrmScope.Visible)
            {
                // When the form is not yet visible, the X range is set to 0 through the length and
                // the form is shown, with no explicit draw in this call.
                io_FrmScope.XValMax = C_TabErogazCMP.Length;
                io_FrmScope.XValMin = 0;
                if (!(io_FrmScope.IsDisposed == true))
                {
                    io_FrmScope.Show();
                }
            }
            else
            {
                // 2016-02-15 aggiungo
                if (MOD_C_PrimaVolta == true)
                {
                    MOD_C_PrimaVolta = false;
                    // 2013-03-05 modifica
                    io_FrmScope.GraGt.OpzGraf.YEstremiAuto = true;
                    io_FrmScope.DisegnaGrafico(true);
                }
                io_FrmScope.DisegnaGrafico(false);
            }
        }
    }
}
