/*
 * Drives one graph form (FrmGraf) as an oscilloscope-like display of a sample buffer, with up to
 * three more traces in Tab2 to Tab4. The form is held in MOD_FrmScope. CreaFormOscilloscopio
 * replaces it with a new one, EliminaFormOscilloscopio closes and disposes it, and both reset
 * MOD_C_PrimaVolta. Each show call goes through C_MostraOscilloscopio. That method sets the Y
 * limits and traces, shows the form while it is hidden, and redraws it once it is visible. A
 * static counter gives each instance its own number.
 */
using System.Linq;

namespace GT_NS_Oscilloscopio
{
    #region "CLASSE PER GESTIONE OSCILLOSCOPIO"
    /// <summary>
    /// CLASSE PER GESTIONE OSCILLOSCOPIO
    /// </summary>
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    class GT_Oscilloscopio
    {
        //
        //
        //==================================================================
        //                DICHIARAZIONE DELLE VARIABILI
        //==================================================================
        //
        //
        //
        GT_NS_FRMGRAF.FrmGraf MOD_FrmScope = new GT_NS_FRMGRAF.FrmGraf();
        //
        //
        static int MOD_CtrIstanzeStatic;
        //
        // serve per assegnare un numero univoco alla form 
        // in modo da poterle identificare
        int MOD_NumIstanza = MOD_CtrIstanzeStatic;
        //
        bool MOD_PrimaCallMostraFast = true;
        //
        //
        // 
        double[] MOD_Tab2;
        /// <summary>
        /// Extra traces: when non-null, they are handed to the form on each show call.
        /// </summary>
        double[] MOD_Tab3;
        double[] MOD_Tab4;
        string MOD_Title = "";
        /// <summary>
        /// Becomes true after the form is created or removed. The next redraw of a visible form
        /// then turns on automatic Y limits and draws once with DisegnaGrafico(true), after which
        /// the flag is cleared.
        /// </summary>
        bool MOD_C_PrimaVolta = true;
        //
        //
        //==================================================================
        //     FUNZIONI PRINCIPALI  
        //==================================================================
        //
        // 
        public GT_Oscilloscopio()
        {
            // Field initializers run before this body, so MOD_NumIstanza gets the count before the
            // increment: the first instance is 0 and the second is 1. checked makes an overflow
            // throw instead of wrapping.
            MOD_CtrIstanzeStatic =checked ( MOD_CtrIstanzeStatic + 1);
        }
        //
        public double[] Tab2
        {
            get
            {
                return MOD_Tab2;
            }

            set
            {
                MOD_Tab2 = value;
            }
        }
        public double[] Tab3
        {
            get
            {
                return MOD_Tab3;
            }

            set
            {
                MOD_Tab3 = value;
            }
        }
        public double[] Tab4
        {
            get
            {
                return MOD_Tab4;
            }

            set
            {
                MOD_Tab4 = value;
            }
        }
        public string Title
        {
            get
            {
                return MOD_Title;
            }

            set
            {
                MOD_Title = value;
            }
        }
        //
        public void CreaFormOscilloscopio()
        {
            // Replaces the form held in MOD_FrmScope with a new one built by
            // A_CreaFormOscilloscopio.
            A_CreaFormOscilloscopio(ref MOD_FrmScope);
            //
            MOD_C_PrimaVolta = true;
            //
        }
        public void EliminaFormOscilloscopio()
        {
            // The field still refers to the disposed form afterwards. Later show calls therefore
            // return early until CreaFormOscilloscopio runs again.
            B_EliminaFormOscilloscopio(ref MOD_FrmScope);
            //
            MOD_C_PrimaVolta = true;
            //
        }
        public void EvidenziaUnLivello(double inp_Livello, int inp_NumAreaDaEvid = 2)
        {
            MOD_FrmScope.GraGt.PreparaAreaDaEvidOrizz(inp_Livello, 0, inp_NumAreaDaEvid);

        }
        /// <summary>
        /// io_Checked is written only when the form is disposed. It is then set to false, so a
        /// caller's toggle can follow the form being gone.
        /// </summary>
        public void MostraOscilloscopio(double[] inp_Buffer, bool inp_EseguiAsincrono, ref bool io_Checked )
        {
            // An empty Title leaves the caption the form already has.
            if (this.Title != "")
            {
                MOD_FrmScope.Text =  Title;
            }
            //
            //
            C_MostraOscilloscopio(inp_Buffer, inp_EseguiAsincrono, ref MOD_FrmScope, ref io_Checked);
            //

        }
        /// <summary>
        /// Always draws synchronously. On the first call it creates the form and runs
        /// C_MostraOscilloscopio twice. The first pass finds the form hidden and shows it. The
        /// second finds it visible and, with MOD_C_PrimaVolta still true, draws it with automatic Y
        /// limits. Later calls run only the pass at the end.
        /// </summary>
        public void MostraOscilloscopioFast(double[] inp_Buffer)
        {
            //
            // NOTA
            // OGNI VOLTA CHE VIENE PASSATO IL VALORE FALSE PER L' ARGOMENTA inp_EseguiAsincrono
            // VIENE ABORTITOFRM
            // PER CUI LA PRIMA VOLTA NON VIENE VISUALIZZATO NEANCHE UN VALORE
            // E BISOGNA RICLICCARE IL TASTO PER ESSERCI
            //
            bool wChecked = false;

            // Relativo sempre alla nota sopra
            //
            if (this.MOD_PrimaCallMostraFast)
            {
                CreaFormOscilloscopio();
                //
                this.MOD_PrimaCallMostraFast = false;
                //
                //
                C_MostraOscilloscopio(inp_Buffer, false, ref MOD_FrmScope, ref wChecked);
            }
            //
            if (this.Title != "")
            {
                MOD_FrmScope.Text = Title;
            }
            //
            //
            C_MostraOscilloscopio(inp_Buffer, false, ref MOD_FrmScope, ref wChecked);
        }
        //
        //==================================================================
        //     FUNZIONI DI SERVIZIO 
        //     (NORMALMENTE NON SERVONO AL DI FUORI DELLE FUNZ PRIMCIPALI)
        //==================================================================
        //
        private void A_CreaFormOscilloscopio(ref GT_NS_FRMGRAF.FrmGraf io_FrmScope)
        {
            io_FrmScope = null;
            io_FrmScope = new GT_NS_FRMGRAF.FrmGraf();

            io_FrmScope.Text = System.Windows.Forms.Application.ProductName + " - Dati vari - istanza " + MOD_NumIstanza.ToString ();  
            io_FrmScope.ColMax = System.Drawing.Color.Yellow;
            io_FrmScope.DescrX = "Numero dato";
            io_FrmScope.DescrY = "Valore";
            //
            io_FrmScope.Text = Title ;
            //
        }
        //
        private void B_EliminaFormOscilloscopio(ref GT_NS_FRMGRAF.FrmGraf io_FrmScope)
        {
            if (io_FrmScope != null)
            {
                //
                io_FrmScope.Close();
                io_FrmScope.Dispose();
                //
            }
        }
        //
        private void C_MostraOscilloscopio(double[] inp_Buffer, bool inp_EseguiAsincrono, ref GT_NS_FRMGRAF.FrmGraf io_FrmScope, ref bool io_Checked  )
        {
            // Windows Forms disposes a form shown with Show when the user closes it, and
            // EliminaFormOscilloscopio disposes it too. In both cases nothing is drawn.
            if (io_FrmScope.IsDisposed)
            {
                io_Checked = false;
                return;  
            }
            //
            double[] wTabY = PrinoVel.GT_Array.RendiPreserveArrayGenRedim<double>(inp_Buffer, inp_Buffer.Length);

            // The limits come from the data, except when the data spans exactly -1 to 1; then the
            // form's current limits stay. An empty buffer makes Max throw.
            if (wTabY.Max() != 1 || wTabY.Min() != -1)
            {
                io_FrmScope.GraGt.YValMax = wTabY.Max();
                io_FrmScope.GraGt.YValMin = wTabY.Min();
            }
            //
            io_FrmScope.TabY = wTabY;
            //
            if (Tab2 != null)
            {
                // A null trace leaves whatever trace the form already holds. A trace set once
                // therefore stays on this form until it is replaced.
                io_FrmScope.TabY_2 = Tab2;
            }
            if (Tab3 != null)
            {
                io_FrmScope.TabY_3 = Tab3;
            }
            if (Tab4 != null)
            {
                io_FrmScope.TabY_4 = Tab4;
            }
            //
            // 
            io_FrmScope.EseguiAsincrono = inp_EseguiAsincrono;
            //
            //
            if (!io_FrmScope.Visible)
            {
                // X limits are set only while the form is hidden, running from 0 to the number of
                // samples.
                io_FrmScope.XValMax = wTabY.Length;
                io_FrmScope.XValMin = 0;

                if (!io_FrmScope.IsDisposed)
                    io_FrmScope.Show();
            }
            else
            {
                // First redraw after creation or removal: automatic Y limits are turned on, and a
                // DisegnaGrafico(true) pass runs before the regular DisegnaGrafico(false).
                if (MOD_C_PrimaVolta)
                {
                    MOD_C_PrimaVolta = false;
                    io_FrmScope.GraGt.OpzGraf.YEstremiAuto = true;
                    io_FrmScope.DisegnaGrafico(true);
                }
                io_FrmScope.DisegnaGrafico(false);
            }
        }
        //
    }
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    #endregion "CLASSE PER GESTIONE OSCILLOSCOPIO"
}
