/*
 * Runs a live audio filter window. The constructor opens a WinMM input device and an output
 * device. Each WaveIn DataReady event unpacks the 16-bit samples and passes them to
 * B_CicloGestDatiAudio, which runs the B01 cycle on the UI thread: fill the big buffer, filter,
 * play, draw the spectrum and update the status bar. Menu and key handlers toggle the three option
 * grids, the oscilloscopes, the info panels, the Morse form and the zoom states. Closing a grid
 * re-runs W16_ForzaCoerenzaOpzioni, which quits the program when the sample rate or a device
 * number has changed. On close, WinMM is shut down and the three option sets are written to file.
 */
using Microsoft.VisualBasic.Devices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WinMM;
using ZALDAVAN;
using JALROBEX_ProspInfo;
using GT_NS_Oscilloscopio;
using JALROBEX;
using GT_NS_TESTDSP;
using MelviTec;
using ELSALIA;
using GT_NS_HELP;
using FENREREN;


namespace Filter
{
    public partial class FrmMain : Form
    {
        const string CRLF = "\r\n";
        /// <summary>
        /// Sizes MOD_Buffer and is passed to WaveIn as BufferSize in W02. B01 appends these blocks
        /// to MOD_BigBuffer until OpzDsp.LenBuffer samples are queued, so a LenBuffer of 4096 takes
        /// 4096 / 1024 = 4 events per filtering cycle.
        /// </summary>
        const int LEN_BUF_MIN = 1024;
    
        #region dichiarazione variabili e costanti del modulo - MOD_
        //
        MelviTec.GT_AudioOUT MOD_AudioOut = new MelviTec.GT_AudioOUT();
    
        /// <summary>
        /// Holds the normalized samples waiting for the next cycle. W04 reallocates it and zeroes
        /// the fill index whenever OpzDsp.LenBuffer no longer matches its length.
        /// </summary>
        double[] MOD_BigBuffer;
        short[] MOD_Buffer;
        /// <summary>
        /// Set when a close is confirmed or Esci is chosen, and cleared again if the close is
        /// cancelled. WaveIn_DataReady tests it first, so no buffer enters the cycle while the
        /// devices and forms are being torn down.
        /// </summary>
        bool MOD_ChiestaFine;
        /// <summary>
        /// Set by the W16 checks just before Application.Exit, so that FormClosing skips the
        /// confirmation dialog.
        /// </summary>
        bool MOD_ForzaFine;
    
        Filter_Main MOD_Filtri = new Filter_Main();
        Filter_GrafSpettro MOD_GrafSpettro = new Filter_GrafSpettro();
        JALROBEX.GT_DSP MOD_GtDsp = new JALROBEX.GT_DSP();
        ELSALIA.GT_DEBUG MOD_GtDeb = new ELSALIA.GT_DEBUG();
        GT_NS_HELP.GT_Help MOD_Help = new GT_NS_HELP.GT_Help();
        Filter_Opzioni MOD_Opzioni = new Filter_Opzioni();
        /// <summary>
        /// Null unless the Morse form is open. B01 feeds it the filtered buffer only when it is
        /// non-null.
        /// </summary>
        FrmMorse MOD_FrmMorse;
        JALROBEX_ProspInfo.GT_DSP_ProspInfo MOD_ProspInfo = new JALROBEX_ProspInfo.GT_DSP_ProspInfo();
        GT_NS_Oscilloscopio.GT_Oscilloscopio MOD_ScopeInp = new GT_NS_Oscilloscopio.GT_Oscilloscopio();
        GT_NS_Oscilloscopio.GT_Oscilloscopio MOD_ScopeOut = new GT_NS_Oscilloscopio.GT_Oscilloscopio();
        GT_NS_TESTDSP.GT_TESTDSP MOD_TestDsp = new GT_NS_TESTDSP.GT_TESTDSP();
    
        WinMM.WaveIn MOD_WIn;
    
        /// <summary>
        /// Shared by W05 and W06: W05 restarts it once a full big buffer is ready, and W06 stops it
        /// at the end of the cycle to report that cycle's duration.
        /// </summary>
        static readonly Stopwatch MOD_sWatch = new Stopwatch();
        #endregion
    
        public FrmMain()
        {
            InitializeComponent();
    
            // Must run before the big buffer is allocated. It can drop LenBuffer from 16384 to
            // 4096 when no DSP options file exists, and MOD_BigBuffer is sized from LenBuffer.
            W07_MettiOpzioniDspDefault(MOD_Opzioni, MOD_GtDsp);
            MOD_Buffer = new short[LEN_BUF_MIN];
            MOD_BigBuffer = new double[MOD_GtDsp.OpzDsp.LenBuffer];
    
            // Must come before W16. W16 reads MOD_WIn.Capabilities.Name, and MOD_WIn is created
            // here.
            W02_PreparaAudioConWinMm(MOD_Opzioni.NumDeviceInp, MOD_Opzioni.NumDeviceOut, MOD_Opzioni.SRPerWindows);
            // On its first call W16 stores the start-up sample rate and device numbers, replacing
            // the 0 and -999999 sentinels. Every later call compares against these stored values.
            W16_ForzaCoerenzaOpzioni();
    
            W34_AssociaPropertyGridConOpzioni(MOD_Opzioni);
        }
    
        // --- EVENTI DEL FORM
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult ansFine;
            if (MOD_ForzaFine)
            {
                ansFine = DialogResult.OK;
            }
            else
            {
                ansFine = MessageBox.Show("Vuoi chiudere il programma ? ", "RICHIESTA DI CHIUSURA", MessageBoxButtons.OKCancel);
            }
            if (ansFine == DialogResult.Cancel)
            {
                MOD_ChiestaFine = false;
                e.Cancel = true;
            }
            else
            {
                MOD_ChiestaFine = true;
    
                // Unhooks DataReady, stops input, closes output and disposes MOD_WIn. The option
                // files are written only after this.
                W03_ChiudiAudioWinMM();
    
                if (MOD_FrmMorse != null) { MOD_FrmMorse.ForzaFine = true; };
                if (menuVediSfondoChiaro.Checked) { menuVediSfondoChiaro_Click(sender, e); }; // mette colore scuro, da chiaro che era
                MOD_Opzioni.ScriviOpzioniSuFile();
                MOD_GtDsp.OpzDsp.ScriviOpzioniSuFile();
                Filtri_GestioneOpz.ScriviOpzioniSuFile();
            }
        }
    
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Read from Microsoft.VisualBasic.Devices to get the Shift state at the moment of the
            // key event.
            Keyboard MOD_KeyH = new Keyboard();
    
            // tastiera  riguardante Filtri
            if (LblOpzFil.Visible) { W10_GestioneOpzioniFiltri(sender, e); }
    
            // tastiera generale
            if (e.KeyCode == Keys.S)
            {
                // KeyPreview routes keys to the form first. Returning while a grid is open keeps
                // an S typed into a grid from also rotating the panels.
                if (propGridSC.Visible || propGridDsp.Visible || propGridGraf.Visible) { return; }
                menuVediRuotaPannelli_Click(sender, e);
            }
            // Escape closes the open grid through its own handler, so that handler's apply logic
            // runs, checking the SC, DSP and Graf grids in that order. Only when no grid is open
            // does Escape quit; Shift+Escape does nothing here.
            if (e.KeyCode == Keys.Escape && !MOD_KeyH.ShiftKeyDown)
            {
                if (propGridSC.Visible) { menuStrumentiOpzioni_Click(sender, e); return; }
                if (propGridDsp.Visible) { menuStrumentiOpzioniDSP_Click(sender, e); return; }
                if (propGridGraf.Visible) { menuStrumentiOpzioniGrafiche_Click(sender, e); return; }
                menuFileEsci_Click(sender, e);
            }
        }
    
        private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 'c' || e.KeyChar == 'C')
            {
                menuVediSfondoChiaro_Click(sender, e);
            }
        }
    
        private void FrmMain_Load(object sender, EventArgs e)
        {
            Thread.CurrentThread.Name = "MAIN THREAD ";
    
            // problema per colori Label
            this.LblOpzFil.BackColor = GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
            this.LblOpzFil.ForeColor = Color.Yellow;
            // A synthetic B key makes Filtri_GestioneOpz produce the first text for LblOpzFil.
            // Before that, W10 sets FreqMassima to half the real sample rate. The grids are still
            // hidden at load, so W10 does not return early.
            KeyEventArgs key_Filtri = new KeyEventArgs(System.Windows.Forms.Keys.B); W10_GestioneOpzioniFiltri(sender, key_Filtri);
    
            Show();
            W12_RidimensionaControlli(ref LblOpzFil, ref PicBSpettro);
        }
    
        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            W12_RidimensionaControlli(ref LblOpzFil, ref PicBSpettro);
        }

        // ----- eventi vari
        private void menuFileEsci_Click(object sender, EventArgs e)
        {
            // Set first so that incoming audio stops feeding the cycle while the oscilloscope and
            // info forms are removed.
            MOD_ChiestaFine = true;
            MOD_ScopeInp.EliminaFormOscilloscopio();
            MOD_ScopeOut.EliminaFormOscilloscopio();
            MOD_ProspInfo.EliminaProspettiAperti(); menuStrumentiProspettiDUT.Checked = false;
            Application.Exit();
        }
    
        private void menuFileSalvaPng_Click(object sender, EventArgs e)
        {
            MOD_GrafSpettro.SalvaSpettroSuFilePng(PicBSpettro);
        }
    
        private void menuHelpHelp_Click(object sender, EventArgs e)
        {
            MOD_Help.MostraHelp();
        }
    
        private void menuHelpSu_Click(object sender, EventArgs e)
        {
            FrmHelpSu FH = new FrmHelpSu();
            string ans;
            ans = "";
            ans += "Il programma Filter elabora il segnale audio con funzioni di AGC, notch, riduzione del rumore, ";
            ans += "filtri passa alto, passa banda, passa basso... ";
            ans += "Esso mostra le opzioni di un filtro alla volta, esse si variano da tastiera, il come è scritto ";
            ans += "in alto. \r\n";
            ans += "C'è anche una funzione, ancora sperimentale, di decodifica del codice Morse.\r\n";
            ans += "Questo programma fa uso della libreria open source WinMM, di Paolo Verdi. ";
            ans += "Ho fatto alcune piccole modifiche alla libreria per supportare altri sample rate.";
    
            FH.DescrizionePgrm = ans;
            FH.Show();
        }

        private void menuStrumentiMorse_Click(object sender, EventArgs e)
        {
            menuStrumentiMorse.Checked = !menuStrumentiMorse.Checked;
            if (menuStrumentiMorse.Checked)
            {
                MOD_FrmMorse = new FrmMorse();
                MOD_FrmMorse.Show();
            }
            else
            {
                // The field is set to null so FormClosing and B01 know the Morse form is gone;
                // if the user cancels the closing, the form stays and keeps getting audio.
                MOD_FrmMorse.Close();
                // Close disposes a modeless form that actually closes. IsDisposed is therefore
                // still false only when the Morse form cancelled its own closing.
                if (!MOD_FrmMorse.IsDisposed) { menuStrumentiMorse.Checked = true; return; }
                MOD_FrmMorse = null;
            }
        }

        private void menuStrumentiDefaultOpzFiltri_Click(object sender, EventArgs e)
        {
            Filtri_GestioneOpz.MettiOpzioniDiDefault();
            LblOpzFil.Text = Filtri_GestioneOpz.RendiStatoFiltri();
        }
    
        private void menuStrumentiOpzioni_Click(object sender, EventArgs e)
        {
            // The option grid is bound directly to MOD_Opzioni in W34, so edits take effect while
            // the grid is open. Hiding the grid runs W16, which ends the program if the sample
            // rate or a device number was changed.
            propGridSC.Visible = !propGridSC.Visible;
            if (propGridSC.Visible)
            {
                propGridSC.Enabled = true;
                propGridSC.Dock = DockStyle.Fill;
                propGridSC.BringToFront();
                propGridSC.Focus();
            }
            else
            {
                propGridSC.Enabled = false;
                propGridSC.Dock = DockStyle.None;
                this.Focus(); // clicco sul form, rendendo ef
                W16_ForzaCoerenzaOpzioni();
            }
            menuStrumentiOpzioni.Checked = propGridSC.Visible;
        }
    
        private void menuStrumentiOpzioniDSP_Click(object sender, EventArgs e)
        {
            propGridDsp.Visible = !propGridDsp.Visible;
            if (propGridDsp.Visible)
            {
                propGridDsp.Enabled = true;
                propGridDsp.Dock = DockStyle.Fill;
                propGridDsp.BringToFront();
                propGridDsp.Focus();
                // The DSP grid edits a copy, so the running filter keeps its current options until
                // the grid is closed.
                MOD_MSOD_SAVE_OpzDsp = MOD_GtDsp.OpzDsp.ShallowCopy();
                propGridDsp.SelectedObject = MOD_MSOD_SAVE_OpzDsp;
            }
            else
            {
                propGridDsp.Enabled = false;
                propGridDsp.Dock = DockStyle.None;
                this.Focus();
                // The edited copy is copied back into the live options. W33 then clears the DSP
                // state built on the old options, and W16 re-derives the nominal DUT frequency and
                // the minimum BandaMax. If LenBuffer changed, the next B01 cycle also resizes the
                // big buffer through W04.
                MOD_GtDsp.OpzDsp = MOD_MSOD_SAVE_OpzDsp.ShallowCopy();
                W33_ResetCompleto();
                W16_ForzaCoerenzaOpzioni();
            }
            menuStrumentiOpzioniDSP.Checked = propGridDsp.Visible;
        }
        
        private void menuStrumentiOpzioniGrafiche_Click(object sender, EventArgs e)
        {
            propGridGraf.Visible = !propGridGraf.Visible;
            if (propGridGraf.Visible)
            {
                propGridGraf.Enabled = true;
                propGridGraf.Dock = DockStyle.Fill;
                propGridGraf.BringToFront();
                propGridGraf.Focus();
            }
            else
            {
                propGridGraf.Enabled = false;
                propGridGraf.Dock = DockStyle.None;
                this.Focus();
                // OpzGraf is edited in place. After the refresh, W16 forces TipoGrafico back to
                // Curva and caps SpessoreTracce at 1, overriding those two choices made in the
                // grid.
                MOD_GrafSpettro.RefreshDaOpzioniIniziali();
                W16_ForzaCoerenzaOpzioni();
            }
            menuStrumentiOpzioniGrafiche.Checked = propGridGraf.Visible;
        }
        GT_DSP_Opzioni MOD_MSOD_SAVE_OpzDsp;
    
        private void menuStrumentiProspettiDUT_Click(object sender, EventArgs e)
        {
            menuStrumentiProspettiDUT.Checked = !menuStrumentiProspettiDUT.Checked;
            if (menuStrumentiProspettiDUT.Checked)
            {
                MOD_ProspInfo.PreparaFrmTestoVuoti();
            }
            else
            {
                MOD_ProspInfo.EliminaProspettiAperti();
            }
        }
    
        private void menuStrumentiResetCompleto_Click(object sender, EventArgs e)
        {
            W33_ResetCompleto();
        }
    
        string[] MOD_TabDevAudioInp;
        string[] MOD_TabDevAudioOut;
    
        /// <summary>
        /// Both tables are filled once by W02B at startup, so the list reflects the devices present
        /// when the program started.
        /// </summary>
        private void menuVediDevices_Click(object sender, EventArgs e)
        {
            string MSPH = "";
            MSPH += "Dispositivi audio presenti sul PC" + CRLF;
            MSPH += "scegli quello che vuoi e mettine il numero nel parametro NumDevice del pannello Opzioni (Ctrl+O)" + CRLF + CRLF;
    
            MSPH += "Dispositivi di INPUT" + CRLF;
            for (int i = 0; i < MOD_TabDevAudioInp.Length; i++)
            {
                MSPH += MOD_TabDevAudioInp[i] + CRLF;
            }
            MSPH += CRLF;
    
            MSPH += "Dispositivi di OUTPUT" + CRLF;
            for (int i = 0; i < MOD_TabDevAudioOut.Length; i++)
            {
                MSPH += MOD_TabDevAudioOut[i] + CRLF;
            }
            MessageBox.Show(MSPH, "ELENCO DEVICE AUDIO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    
        // ---------------  MOSTRA OSCILLOSCOPIO -----------
        private void menuVediOscilloscopioInp_Click(object sender, EventArgs e)
        {
            menuVediOscilloscopioInp.Checked = !menuVediOscilloscopioInp.Checked;
            if (menuVediOscilloscopioInp.Checked)
            {
                MOD_ScopeInp.CreaFormOscilloscopio();
            }
            else
            {
                MOD_ScopeInp.EliminaFormOscilloscopio();
            }
        }
        private void menuVediOscilloscopioOut_Click(object sender, EventArgs e)
        {
            menuVediOscilloscopioOut.Checked = !menuVediOscilloscopioOut.Checked;
            if (menuVediOscilloscopioOut.Checked)
            {
                MOD_ScopeOut.CreaFormOscilloscopio();
            }
            else
            {
                MOD_ScopeOut.EliminaFormOscilloscopio();
            }
        }
        private void menuVediRuotaPannelli_Click(object sender, EventArgs e)
        {
            W11_RuotaPannelli(ref LblOpzFil, ref PicBSpettro);
        }
    
        private void menuVediSfondoChiaro_Click(object sender, EventArgs e)
        {
            menuVediSfondoChiaro.Checked = !menuVediSfondoChiaro.Checked;
            W16_ForzaCoerenzaOpzioni();
            MOD_GrafSpettro.InvertiColoriGraf();
            this.LblOpzFil.ForeColor = GT_GRAF.RendiColoreInverso(LblOpzFil.ForeColor);
            this.LblOpzFil.BackColor = GT_GRAF.RendiColoreInverso(LblOpzFil.BackColor);
        }
        /// <summary>
        /// Holds the step for the next amplitude click. Clicks cycle 30, then 10, then 0: the first
        /// click zooms by 30, the second by 10, and the third restores the original scale. The
        /// check mark shows whether the last click applied a zoom.
        /// </summary>
        double MOD_mVZAA_DeltaZoom = 30;
        private void menuVediZoomAmpiezza_Click(object sender, EventArgs e)
        {
            if (MOD_mVZAA_DeltaZoom > 0)
            {
                float PosYMo = W22_RendiYMouseSuPicBSpettro();
                // A mouse outside the picture box zooms around Y = 0.
                if (PosYMo < 0 || PosYMo > PicBSpettro.Height) { PosYMo = 0; }
                
                MOD_GrafSpettro.ZoomAmpiezza(PosYMo, MOD_mVZAA_DeltaZoom);
            }
            else
            {
                MOD_GrafSpettro.RefreshDaOpzioniIniziali();
            }
            menuVediZoomAmpiezza.Checked = (MOD_mVZAA_DeltaZoom > 0);
            if (MOD_mVZAA_DeltaZoom == 30)
            {
                MOD_mVZAA_DeltaZoom = 10;
            }
            else if (MOD_mVZAA_DeltaZoom == 10)
            {
                MOD_mVZAA_DeltaZoom = 0;
            }
            else
            {
                MOD_mVZAA_DeltaZoom = 30;
            }
        }
    
        double MOD_mVZFF_FattZoom = 1;
        private void menuVediZoomFrequenza_Click(object sender, EventArgs e)
        {
            // Each click divides the factor by √10 ≈ 3.162: 1 → 0.316 → 0.1 → 0.0316 → 0.01. The
            // fifth click gives 0.00316, which is below 0.005, so it restores the full range and
            // sets the factor back to 1.
            MOD_mVZFF_FattZoom = MOD_mVZFF_FattZoom / Math.Sqrt(10);
            if (MOD_mVZFF_FattZoom > 0.005)
            {
                menuVediZoomFrequenza.Checked = true;
                float PosXMo = W21_RendiXMouseSuPicBSpettro();
                if (PosXMo < 0) { PosXMo = 0; }
                if (PosXMo > PicBSpettro.Width) { PosXMo = PicBSpettro.Width; }
    
                MOD_GrafSpettro.ZoomFrequenza(PosXMo, MOD_mVZFF_FattZoom, MOD_GtDsp);
            }
            else
            {
                menuVediZoomFrequenza.Checked = false;
                MOD_GrafSpettro.RefreshDaOpzioniIniziali();
                MOD_mVZFF_FattZoom = 1;
            }
        }
        private void menuVediZoomReset_Click(object sender, EventArgs e)
        {
            // Both states are set so that one call of each handler takes its reset branch: 0 / √10
            // = 0 < 0.005 restores the frequency range, and a step of 0 restores the amplitude
            // scale and re-arms the step at 30.
            MOD_mVZFF_FattZoom = 0;
            menuVediZoomFrequenza_Click(sender, e);
            MOD_mVZAA_DeltaZoom = 0;
            menuVediZoomAmpiezza_Click(sender, e);
        }
        private void PicBSpettro_Click(object sender, EventArgs e)
        {
            Keyboard MOD_KeyH = new Keyboard();
            // Ctrl+Shift resets both zooms and returns, Ctrl alone zooms frequency, and Shift
            // alone zooms amplitude.
            if (MOD_KeyH.CtrlKeyDown && MOD_KeyH.ShiftKeyDown)
            {
                menuVediZoomReset_Click(sender, e);
                return;
            }
            else if (MOD_KeyH.CtrlKeyDown)
            {
                menuVediZoomFrequenza_Click(sender, e);
            }
            if (MOD_KeyH.ShiftKeyDown)
            {
                menuVediZoomAmpiezza_Click(sender, e);
            }
        }
        private void PicBSpettro_DoubleClick(object sender, EventArgs e)
        {
            // Works only while the options label is shown. W18 converts the x position to a
            // frequency, snaps it to the FFT peak and rounds with Floor(f + 0.49), so 1000.51
            // becomes 1001 and 1000.50 becomes 1000. It then stores the result as FreqDutNomAA,
            // resets the DSP and re-runs W16.
            if (!LblOpzFil.Visible) { return; }
            float PosXMo = W21_RendiXMouseSuPicBSpettro();
            W18_CambiaFreqNotaDut(PosXMo, ref MOD_GtDsp);
        }
    
        /// <summary>
        /// Throttles the tooltip: W20 configures it on first use and then updates its text at most
        /// once every 300 ms. B01L in the audio cycle also calls W20 on each cycle.
        /// </summary>
        static System.Diagnostics.Stopwatch MOD_W20_sWatch = new System.Diagnostics.Stopwatch();
        private void PicBSpettro_MouseMove(object sender, MouseEventArgs e)
        {
            if (!LblOpzFil.Visible)
            {
                // mostra info punti del picturebox spettro
                string DatiWin = W19_TestoDatiSorvolatiDalMouse(MOD_GtDsp);
                W20_MostraDatiInToolTip(DatiWin);
            }
        }

        // ----- dati audio in arrivo da WaveIn
        private void WaveIn_DataReady(object sender, DataReadyEventArgs e)
        {
            if (MOD_ChiestaFine) { return; }
            int IndBuf = 0;
            // BinaryReader reads little-endian Int16 values, matching the 16-bit mono PCM formats
            // chosen in W02A. IndBuf starts at 0 on each event, so each block overwrites
            // MOD_Buffer from its start.
            using (MemoryStream MS = new MemoryStream(e.Data))
            {
                using (BinaryReader BR = new BinaryReader(MS))
                {
                    while (MS.Position != MS.Length)
                    {
                        MOD_Buffer[IndBuf++] = BR.ReadInt16();
                    }
                }
            }
            // When DataReady is raised off the UI thread, B_CicloGestDatiAudio uses Invoke. Invoke
            // blocks this handler until the B01 cycle finishes, so MOD_Buffer is not refilled
            // during a cycle. During the first 32 blocks, any block whose largest sample is
            // exactly ±1 triggers a full reset instead of being filtered.
            B_CicloGestDatiAudio(MOD_Buffer);
        }
    }
}
