/*
 * Polls an electrical meter over a serial port, decodes each reply into a measurement record, and
 * shows it as text or graphs. A form timer writes a fixed 8-byte request each tick.
 * PortaSeriale_DataReceived runs on the serial port's worker thread and passes only exact 17-byte
 * replies to A_ElabLetturaSerPort through BeginInvoke, so all later work runs on the UI thread.
 * That method decodes and range-checks the reading, appends it to MOD_TabMis, updates running and
 * selected-range statistics, then redraws the text view or main graph and the optional continuous
 * graph. Mouse and keyboard handlers only change the shared state (MOD_DatiGra, MOD_StatDaA,
 * MOD_Opzioni) that the next arrival reads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MisureAVW {
    public partial class FrmMain : Form {
        /// <summary>
        /// Measures one processing cycle, from W05AvviaTimer at the start of A_ElabLetturaSerPort
        /// to W06MostraDurataDaTimer at its end; static, so every instance shares it.
        /// </summary>
        private static Stopwatch MOD_sWatch = new Stopwatch ();
        /// <summary>
        /// Count and running sum of cycle durations, used for the average in the title bar;
        /// W32_ResetCompleto sets both back to zero.
        /// </summary>
        private static Int32 MOD_W06_NumMis = 0;
        private static Double MOD_W06_Somma = 0;

        const Int32 BYTE_PER_PIXEL = 3; //per bitmap rgb, 3 byte per pixel.

        const String CRLF = "\r\n";

        /// <summary>
        /// Draws the continuous graph when Strumenti &gt; Grafico continuo is checked;
        /// A03_SeDeviMostraGrafCont removes it otherwise.
        /// </summary>
        NS_MisureAvw_GrafCont.MisureAvw_GrafCont MOD_DisGrafCont = new NS_MisureAvw_GrafCont.MisureAvw_GrafCont ();
        /// <summary>
        /// Draws into PicBoxGraph; also resized on form resize and disposed on closing.
        /// </summary>
        NS_MisureAvw_GrafMain.MisureAvw_GrafMain MOD_DisGrafMain = new NS_MisureAvw_GrafMain.MisureAvw_GrafMain ();
        /// <summary>
        /// Draws the history graph only on demand from the Strumenti menu, from a snapshot of the
        /// table at that moment.
        /// </summary>
        NS_MisureAvw_GrafStor.MisureAvw_GrafStor MOD_DisGrafStor = new NS_MisureAvw_GrafStor.MisureAvw_GrafStor ();
        /// <summary>
        /// Passed by ref to the main graph drawer; holds the request and response counters used by
        /// the timer's check, the pending scroll request and the table window
        /// IndTabMisDa..IndTabMisA that the mouse handlers map pixels onto.
        /// </summary>
        NS_MisureAvw_Common.DatiGrafico MOD_DatiGra;
        /// <summary>
        /// Selected range IndElemDa..IndElemA; equal indexes mean no selection. DaRicalcolare asks
        /// B02_AggiornaStatDaA to refill DatiMisSoloStat on the next arrival.
        /// </summary>
        NS_MisureAvw_Common.DatiStatDaA MOD_StatDaA;
        /// <summary>
        /// Edited live through propGridMain; its port, baud rate and read interval are applied at
        /// construction and on closing the grid, and it is written to file on closing the form.
        /// </summary>
        NS_MisureAvw_Opzioni.MisureAvw_Opzioni MOD_Opzioni = new NS_MisureAvw_Opzioni.MisureAvw_Opzioni ();
        /// <summary>
        /// Index of the last stored reading; -1 means the table is empty, so the first accepted
        /// reading goes to index 0.
        /// </summary>
        Int32 MOD_IndUltElemTabMis = -1;
        /// <summary>
        /// Growable table of accepted readings; slots above MOD_IndUltElemTabMis are unused and the
        /// length doubles when full.
        /// </summary>
        NS_MisureAvw_Common.DatiMis[] MOD_TabMis = new NS_MisureAvw_Common.DatiMis[1024];

        /// <summary>
        /// Throttles tooltip updates in W20_MostraDatiSorvolatiDaMouse to at most one every 250 ms.
        /// </summary>
        private static Stopwatch MOD_W20_sWatch = new Stopwatch ();
        ToolTip MOD_W20_tTip = new ToolTip ();

        /// <summary>
        /// Costruttore
        /// </summary>
        public FrmMain () {
            // Must run first: every line below uses controls and the serial port it creates.
            InitializeComponent ();

            // Binds the grid before anything reads the options, so the grid shows the same object
            // the port settings come from.
            W22_AssociaPropertyGridConOpzioni ();

            PortaSeriale.PortName = MOD_Opzioni.PortName;
            PortaSeriale.BaudRate = MOD_Opzioni.BaudRate;
            // A 64 KB driver buffer, far above the 17-byte replies.
            PortaSeriale.ReadBufferSize = 65536;
            // If Open throws, the message lists every port name found so the user can pick one in
            // Opzioni. The early return skips attaching the handler and enabling the timer (the
            // designer leaves it disabled), so nothing is polled until a serial reset succeeds.
            try {
                PortaSeriale.Open ();
            } catch (Exception Ecc) {
                String ERR = "Errore seriale " + MOD_Opzioni.PortName + ". " + Ecc.Message + " PORTE PRESENTI:\r\n";
                System.Collections.ArrayList PP = new System.Collections.ArrayList (System.IO.Ports.SerialPort.GetPortNames ());
                foreach (String NOME in PP) {
                    ERR += NOME + CRLF;
                }
                ERR += "SCEGLI, DAI OK, CAMBIA IN OPZIONI, RIPARTI\r\n";
                System.Windows.Forms.MessageBox.Show (ERR, "ERRORE IN OPEN SERIALE");
                return;
            }
            // Attached only after a successful Open; W21_ResetSeriale detaches and reattaches it
            // so there is a single subscription.
            PortaSeriale.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler (PortaSeriale_DataReceived);

            // Starts polling at the configured interval, replacing the designer's 1000 ms.
            TmrRichSeriale.Interval = MOD_Opzioni.IntervalRead;
            TmrRichSeriale.Enabled = true;

            // Starts the main graph at the newest data.
            MOD_DatiGra.Spostamento = NS_MisureAvw_Common.EnumSpostamento.Fine;
        }

        /// <summary>
        /// Evento form che sta chiudendo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosing (object sender, FormClosingEventArgs e) {
            // Stops polling while the confirmation box is up, since the modal box keeps pumping
            // timer messages and would keep writing to the port.
            TmrRichSeriale.Stop ();
            TmrRichSeriale.Enabled = false;
            // Turns off the continuous graph before asking; it stays off even if the user cancels,
            // and A03_SeDeviMostraGrafCont then removes its window on the next reading.
            MenuStrumentiGrafCont.Checked = false;
            if (MessageBox.Show ("Vuoi chiudere il programma? ", "RICHIESTA DI CHIUSURA",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) {
                // Cancel keeps the form open and restarts polling exactly as before.
                e.Cancel = true;
                TmrRichSeriale.Enabled = true;
                TmrRichSeriale.Start ();
                return;
            }

            // Teardown order: free the graph resources, detach the handler so no callback arrives
            // during Close, close and dispose the port, and only then save the options.
            MOD_DisGrafMain.DisposeGrafica ();
            PortaSeriale.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler (PortaSeriale_DataReceived);
            if (PortaSeriale.IsOpen) { PortaSeriale.Close (); }
            PortaSeriale.Dispose ();

            MOD_Opzioni.ScriviOpzioniSuFile ();
        }

        /// <summary>
        /// Eventi tastiera
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_KeyDown (object sender, KeyEventArgs e) {
            // The navigation keys only record a request in MOD_DatiGra.Spostamento; it is passed
            // to the main graph drawer on the next reading.
            if (e.KeyCode == Keys.End) { MOD_DatiGra.Spostamento = NS_MisureAvw_Common.EnumSpostamento.Fine; }
            if (e.KeyCode == Keys.Home) { MOD_DatiGra.Spostamento = NS_MisureAvw_Common.EnumSpostamento.Inizio; }
            if (e.KeyCode == Keys.PageDown) { MOD_DatiGra.Spostamento = NS_MisureAvw_Common.EnumSpostamento.PagAvanti; }
            if (e.KeyCode == Keys.PageUp) { MOD_DatiGra.Spostamento = NS_MisureAvw_Common.EnumSpostamento.PagIndietro; }

            // Reads the live modifier state, used to tell Ctrl+arrow from Shift+arrow.
            Microsoft.VisualBasic.Devices.Keyboard MOD_KBD = new Microsoft.VisualBasic.Devices.Keyboard ();

            // Ctrl+Left/Right steps the primary measure type (named VERDE in the title) and
            // Shift+Left/Right the secondary one (GIALLO); with both modifiers held both change.
            if (e.KeyCode == Keys.Left && MOD_KBD.CtrlKeyDown) { MOD_Opzioni.TipoMisuraPri--; }
            if (e.KeyCode == Keys.Right && MOD_KBD.CtrlKeyDown) { MOD_Opzioni.TipoMisuraPri++; }

            if (e.KeyCode == Keys.Left && MOD_KBD.ShiftKeyDown) { MOD_Opzioni.TipoMisuraSec--; }
            if (e.KeyCode == Keys.Right && MOD_KBD.ShiftKeyDown) { MOD_Opzioni.TipoMisuraSec++; }

            // Escape undoes the nearest state first: it closes the options grid (which also
            // applies the options), else clears a range selection, else asks to exit.
            if (e.KeyCode == Keys.Escape) {
                if (propGridMain.Visible) {
                    this.MenuStrumentiOpzioni_Click (sender, e);
                    return;
                }

                // Setting both ends to 0 makes them equal, which every reader treats as no
                // selection.
                if (MOD_StatDaA.IndElemA != MOD_StatDaA.IndElemDa) {
                    MOD_StatDaA.IndElemDa = 0;
                    MOD_StatDaA.IndElemA = 0;
                    MOD_StatDaA.DaRicalcolare = false;
                    return;
                }
                // Application.Exit raises FormClosing, so the user is still asked to confirm.
                this.MenuFileEsci_Click (sender, e);
            }
        }

        /// <summary>
        /// Evento tastiera su carattere premuto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_KeyPress (object sender, KeyPressEventArgs e) {
            // KeyPreview is on, so Tab reaches the form even when a child control has focus.
            if (e.KeyChar == '\t') { this.MenuVediAlternaTestoGrafico_Click (sender, e); }
        }

        /// <summary>
        /// Evento form che si sta caricando
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Load (object sender, EventArgs e) {
            // The designer gives TxtDati a fixed size; filling the client area here lets the text
            // view cover PicBoxGraph, which is docked the same way, until Tab swaps them.
            TxtDati.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Evento form che sta cambiando dimensione
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Resize (object sender, EventArgs e) {
            // A minimized form has no usable client area, so the graphics are not resized.
            if (WindowState == FormWindowState.Minimized) { return; }

            MOD_DisGrafMain.RidimensionaGrafica (PicBoxGraph);
        }

        /// <summary>
        /// Evento menu click su Esci
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuFileEsci_Click (object sender, EventArgs e) {
            // Closes the history and continuous graph windows before Application.Exit; they are
            // closed even if the user then cancels the confirmation in FrmMain_FormClosing.
            MOD_DisGrafStor.EliminaGrafStoriaDati ();
            MOD_DisGrafCont.EliminaGrafCont ();

            Application.Exit ();
        }

        /// <summary>
        /// Evento menu click su Reset Seriale
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuFileResetSeriale_Click (object sender, EventArgs e) {
            // Reopens the port with the current options; the timer check also calls this handler
            // directly.
            W21_ResetSeriale (MOD_Opzioni);
        }

        /// <summary>
        /// Evento menu click su Aiuto.Help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuHelpHelp_Click (object sender, EventArgs e) {
            // Reads the help file next to the executable and shows it maximized in a non-modal
            // text window; a missing file yields a warning text instead.
            String BUFF = W28_RendiTestoHelp ();

            GT_NS_FRMTESTO.GT_Frm_Testo FRMHELP = new GT_NS_FRMTESTO.GT_Frm_Testo ();
            FRMHELP.StartPosition = FormStartPosition.CenterScreen;
            FRMHELP.Testo = BUFF.ToString ();
            FRMHELP.WindowState = FormWindowState.Maximized;
            FRMHELP.Show ();
        }

        /// <summary>
        /// Evento menu click su Aiuto.Su
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuHelpSu_Click (object sender, EventArgs e) {
            // Non-modal about window; only its description text is set here.
            FENREREN.FrmHelpSu FRMSU = new FENREREN.FrmHelpSu ();

            String P = "";
            P += "Il programma MisureAVW legge le misure fatte da uno strumento Hiking con uscita RS-485, ";
            P += "convertita in RS-232, le mostra e le rielabora in varie forme grafiche... ";
            FRMSU.DescrizionePgrm = P;
            FRMSU.Show ();
        }

        /// <summary>
        /// Evento menu On-off su Strumenti.Blocca i reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiBloccaReset_Click (object sender, EventArgs e) {
            // Locking disables the three menu items that reset the port or the data, including
            // Opzioni, whose closing resets the port. The automatic reset in TmrRichSeriale_Tick
            // calls MenuFileResetSeriale_Click directly, so it still runs while locked.
            MenuStrumentiBloccaReset.Checked = !MenuStrumentiBloccaReset.Checked;
            if (MenuStrumentiBloccaReset.Checked) {
                MenuStrumentiOpzioni.Enabled = false;
                MenuStrumentiResetCompleto.Enabled = false;
                MenuFileResetSeriale.Enabled = false;
                MenuStrumentiBloccaReset.Text = "Sblocca i reset (anche cambio opzioni)";
            } else {
                MenuStrumentiOpzioni.Enabled = true;
                MenuStrumentiResetCompleto.Enabled = true;
                MenuFileResetSeriale.Enabled = true;
                MenuStrumentiBloccaReset.Text = "Blocca i reset (anche cambio opzioni)";
            }
        }

        /// <summary>
        /// Evento menu click su Strumenti.Storia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiDatiRaccolti_Click (object sender, EventArgs e) {
            // Closes any open history window first, then draws a new one from the readings up to
            // MOD_IndUltElemTabMis.
            MOD_DisGrafStor.EliminaGrafStoriaDati ();
            MOD_DisGrafStor.DisegnaGrafStoriaDati (MOD_IndUltElemTabMis, MOD_TabMis);
        }

        /// <summary>
        /// Evento menu On-off su Strumenti.Grafico continuo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiGrafCont_Click (object sender, EventArgs e) {
            // Only the flag changes here; A03_SeDeviMostraGrafCont draws or removes the graph on
            // the next reading.
            MenuStrumentiGrafCont.Checked = !MenuStrumentiGrafCont.Checked;
        }

        /// <summary>
        /// Evento menu click su Strumenti.Opzioni
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiOpzioni_Click (object sender, EventArgs e) {
            // Showing the grid docks it over the whole client area; hiding it undocks it, returns
            // focus to the form and applies the options.
            propGridMain.Visible = !propGridMain.Visible;
            if (propGridMain.Visible) {
                // Si accende, occupa tutto il pannello.
                propGridMain.Enabled = true;
                propGridMain.Dock = DockStyle.Fill;
                propGridMain.BringToFront ();
            } else {
                // Si spegne, torna alla dimensione originale.
                propGridMain.Enabled = false;
                propGridMain.Dock = DockStyle.None;
                this.Focus ();
                // Applied on every close, even with no change, so closing the grid always reopens
                // the serial port.
                W23_ForzaCoerenzaOpzioni (MOD_Opzioni);
            }
            // The menu check mark follows the grid's visibility, including when Escape closes it.
            MenuStrumentiOpzioni.Checked = propGridMain.Visible;
        }

        /// <summary>
        /// Evento menu click su Strumenti.Reset Completo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiResetCompleto_Click (object sender, EventArgs e) {
            W32_ResetCompleto ();
        }

        /// <summary>
        /// Evento menu click su Strumenti.Stima ICC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuStrumentiStimaICC_Click (object sender, EventArgs e) {
            W26_StimaScriviMostraICC ();
        }

        /// <summary>
        /// Evento menu on-off su Vedi.Alterna testo e grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuVediAlternaTestoGrafico_Click (object sender, EventArgs e) {
            // Checked means graph mode: the text view is hidden and PicBoxGraph shown, then
            // refitted to the current client size.
            MenuVediAlternaTestoGrafico.Checked = !MenuVediAlternaTestoGrafico.Checked;
            TxtDati.Visible = !MenuVediAlternaTestoGrafico.Checked;
            PicBoxGraph.Visible = MenuVediAlternaTestoGrafico.Checked;
            if (PicBoxGraph.Visible) { MOD_DisGrafMain.RidimensionaGrafica (PicBoxGraph); }
        }

        /// <summary>
        /// Evento menu on-off su Vedi.Cambia colore grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuVediCambiaColoreGrafico_Click (object sender, EventArgs e) {
            // Only the flag changes; A01_RendiDatiMisuraDaDatiSeriale copies it into
            // ColoreCambiato of each new reading.
            MenuVediCambiaColoreGrafico.Checked = !MenuVediCambiaColoreGrafico.Checked;
        }

        /// <summary>
        /// Evento doppio click su Picture box grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">E.X = coordinata in pixel dell'evento.</param>
        private void PicBoxGraph_MouseDoubleClick (object sender, MouseEventArgs e) {
            // Shift+double-click sets the start of the statistics range and Ctrl+double-click its
            // end.
            W25_ImpostaIndiciStatDaA (e, MOD_DatiGra, ref MOD_StatDaA);
        }

        /// <summary>
        /// Evento movimento mouse su Picture box grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">E.X = coordinata in pixel dell'evento.</param>
        private void PicBoxGraph_MouseMove (object sender, MouseEventArgs e) {
            // The tooltip can be switched off in the options.
            if (MOD_Opzioni.MostraToolTip == false) { return; }

            W20_MostraDatiSorvolatiDaMouse (sender, e, MOD_TabMis, MOD_StatDaA, MOD_DatiGra);
        }

        /// <summary>
        /// Evento dati ricevuti su seriale.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PortaSeriale_DataReceived (object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {
            // Runs on the port's worker thread. It acts only when exactly 17 bytes are pending;
            // with fewer it returns and the next event sees the grown count, and with more it
            // returns without reading.
            System.IO.Ports.SerialPort sp = (System.IO.Ports.SerialPort)sender;
            Int32 NLetti = sp.BytesToRead;
            if (NLetti != 17) { return; }

            Byte[] BUFFERSEG = new Byte[NLetti];
            // Read can return fewer bytes than asked; a short read is traced and dropped.
            Int32 NLetti2 = sp.Read (BUFFERSEG, 0, NLetti);
            if (NLetti2 != 17) {
                System.Diagnostics.Trace.WriteLine ("NON arrivati 17 byte, ma " + NLetti2.ToString ());
                return;
            }

            // Control updates and the shared table must run on the UI thread; BeginInvoke queues
            // the call without blocking the serial thread.
            MOD_Delegate_ReadSeriale DEL = new MOD_Delegate_ReadSeriale (A_ElabLetturaSerPort);
            this.BeginInvoke (DEL, BUFFERSEG);
        }

        /// <summary>
        /// Evento Ciclo del timer di richiesta seriale contattore
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TmrRichSeriale_Tick (object sender, EventArgs e) {
            // Fixed request frame written whole each tick; the reply handled by
            // PortaSeriale_DataReceived is 17 bytes long.
            Byte[] BUFFERSEG = new Byte[] { 0x01, 0x03, 0x00, 0x0C, 0x00, 0x06, 0x05, 0xCB };
            try {
                PortaSeriale.Write (BUFFERSEG, 0, 8);
            } catch (Exception Ecc) {
                TmrRichSeriale.Enabled = false;
                MessageBox.Show ("Errore sulla seriale in TmrRichSeriale_Tick: " + Ecc.Message);
                MenuFileEsci_Click (sender, e);
                return;
            }

            // Counts requests; A_ElabLetturaSerPort counts every decoded reply, rejected ones
            // included.
            MOD_DatiGra.NumRichieste += 1;

            //Verifico se contatore remoto è spento e resetto.
            if (MOD_DatiGra.NumRichieste > (MOD_DatiGra.NumRisposteTot + 5)) {
                System.Diagnostics.Trace.WriteLine ("TmrRichSeriale_Tick, NumRichieste = " + MOD_DatiGra.NumRichieste.ToString ()
                    + "  -  NumRisposteTot = " + MOD_DatiGra.NumRisposteTot.ToString ());

                this.MenuFileResetSeriale_Click (sender, e);
                MOD_DatiGra.NumRichieste = MOD_DatiGra.NumRisposteTot + 1;
            }
        }

        /// <summary>
        /// Elabora il buffer arrivato su seriale da dati del contatore.
        /// </summary>
        /// <param name="inp_TabByte">Dati provenienti da seriale</param>
        private void A_ElabLetturaSerPort (Byte[] inp_TabByte) {
            // Starts timing the whole cycle, shown by W06MostraDurataDaTimer at the end.
            W05AvviaTimer ();

            // Returns a record with zero Tens and Freq for frames it rejects.
            NS_MisureAvw_Common.DatiMis MOD_BUFF = A01_RendiDatiMisuraDaDatiSeriale (inp_TabByte);

            MOD_DatiGra.NumRisposteTot += 1;

            // A rejected reading is counted as KO and not stored, so the table, statistics and
            // graphs are left unchanged.
            if (MOD_BUFF.Tens == 0 && MOD_BUFF.Freq == 0) {
                MOD_DatiGra.NumRisposteKO += 1;
                return;
            }

            // Growth by doubling: when the index reaches 1024 on a 1024-slot table, the table
            // becomes the array returned for 2048 slots.
            MOD_IndUltElemTabMis += 1;
            if (MOD_IndUltElemTabMis >= MOD_TabMis.Length) {
                MOD_TabMis = PrinoVel.GT_Array.RendiPreserveArrayGenRedim (MOD_TabMis, 2 * MOD_TabMis.Length);
            }
            MOD_TabMis[MOD_IndUltElemTabMis] = MOD_BUFF;

            MOD_DatiGra.NumRisposteOK += 1;

            // Order matters: statistics read the newly stored element and its predecessor, and
            // both displays then read those statistics.
            B_AggiornaStatistiche (MOD_IndUltElemTabMis, ref MOD_TabMis, ref MOD_StatDaA);
            A02_MostraProspOrGrafMain ();
            A03_SeDeviMostraGrafCont ();

            // Ends the timing begun at the top and writes it to the title bar.
            W06MostraDurataDaTimer ("Durata ciclo ");
        }

        /// <summary>
        /// Elabora il buffer arrivato su seriale da dati del contatore.
        /// </summary>
        /// <param name="inp_TabByte">Dati provenienti da seriale</param>
        private NS_MisureAvw_Common.DatiMis A01_RendiDatiMisuraDaDatiSeriale (Byte[] inp_TabByte) {
            NS_MisureAvw_Common.DatiMis MOD_Dat = new NS_MisureAvw_Common.DatiMis ();

            // Each value is a big-endian byte pair scaled to units: bytes 3–4 in tenths of a volt,
            // 5–6 in hundredths of an ampere, 11–12 in thousandths of cos phi, 13–14 in hundredths
            // of a hertz. Example: 0x08, 0xFC gives 2300, so 230.0 V. Bytes 7–10 are not read.
            MOD_Dat.Tens = 256 * inp_TabByte[3] + inp_TabByte[4];
            MOD_Dat.Tens /= 10.0f;
            MOD_Dat.Corr = 256 * inp_TabByte[5] + inp_TabByte[6];
            MOD_Dat.Corr /= 100.0f;

            MOD_Dat.CosFi = 256 * inp_TabByte[11] + inp_TabByte[12];
            MOD_Dat.CosFi /= 1000.0f;
            MOD_Dat.Freq = 256 * inp_TabByte[13] + inp_TabByte[14];
            MOD_Dat.Freq /= 100.0f;

            // Powers from volts, amperes and cos phi: with 230 V, 2 A and 0.8 this gives 460 VA
            // apparent, 368 W real and, since sin(acos 0.8) = 0.6, 276 var reactive.
            MOD_Dat.PotApp = MOD_Dat.Tens * MOD_Dat.Corr;
            MOD_Dat.PotReale = MOD_Dat.Tens * MOD_Dat.Corr * MOD_Dat.CosFi;
            MOD_Dat.PotReatt = MOD_Dat.Tens * MOD_Dat.Corr * Math.Sin (Math.Acos (MOD_Dat.CosFi));

            MOD_Dat.Ora = DateTime.Now;

            // Counts decoded frames, rejected ones included; the first after start or a full reset
            // sets the time origin.
            MOD_A01_NumCicli += 1;
            if (MOD_A01_NumCicli == 1) {
                MOD_A01_OraInizio = DateTime.Now;
            }
            // Seconds since that origin, e.g. 2.5 for a frame arriving 2500 ms after the first.
            MOD_Dat.TimeDaUR = (MOD_Dat.Ora - MOD_A01_OraInizio).TotalMilliseconds / 1000.0f;

            // Scarto dati errati in partenza.
            if (inp_TabByte.Length != 17) { return new NS_MisureAvw_Common.DatiMis (); }
            if (MOD_Dat.Tens > 260.0f || MOD_Dat.Corr > 40.0f || MOD_Dat.CosFi > 1.0f || MOD_Dat.Freq > 60.0f) { return new NS_MisureAvw_Common.DatiMis (); }
            if (MOD_Dat.Tens < 90.0f || MOD_Dat.Corr < 0.0f || MOD_Dat.CosFi <= 0.0f || MOD_Dat.Freq < 40.0f) { return new NS_MisureAvw_Common.DatiMis (); }

            //Serve per cambiare colore al grafico principale... inserire valori max e min ben fuori scala.
            MOD_Dat.ColoreCambiato = (Byte)(MenuVediCambiaColoreGrafico.Checked ? 1 : 0);

            return MOD_Dat;
        }

        /// <summary>
        /// Disegna, se nuova, elaborazioni su statistiche da picco a picco.
        /// </summary>
        private void A02_MostraProspOrGrafMain () {
            // In text mode the font is 18 pt when maximized and 12 pt otherwise, and the text
            // shows the newest reading only; the return skips the graph, which is hidden then.
            if (TxtDati.Visible) {
                if (WindowState == FormWindowState.Maximized) {
                    Font F01 = (Font)TxtDati.Font.Clone ();
                    Font F02 = new Font (F01.Name, 18.0f, F01.Style);
                    TxtDati.Font = (Font)F02.Clone ();
                } else {
                    Font F01 = (Font)TxtDati.Font.Clone ();
                    Font F02 = new Font (F01.Name, 12.0f, F01.Style);
                    TxtDati.Font = (Font)F02.Clone ();
                }
                // On Mono a new font gives the docked text box back its designer height: dock it again.
                PerformLayout ();
                TxtDati.Text = NS_MisureAvw_Prosp.MisureAvw_Prosp.RendiProspDatiAvw (MOD_TabMis[MOD_IndUltElemTabMis]);
                return;
            }

            // No graph drawing while minimized.
            if (WindowState == FormWindowState.Minimized) { return; }

            // Passing MOD_DatiGra by ref lets the drawer update the visible index window used by
            // the mouse handlers.
            C_DisegnaGrafMain (MOD_TabMis, MOD_IndUltElemTabMis, MOD_Opzioni, MOD_StatDaA, ref MOD_DatiGra, ref PicBoxGraph);
        }

        /// <summary>
        /// Disegna grafico continuo.
        /// </summary>
        private void A03_SeDeviMostraGrafCont () {
            // ONOFF goes by ref so the drawer can turn the option off, and the menu check follows
            // its value.
            if (MenuStrumentiGrafCont.Checked) {
                Boolean ONOFF = MenuStrumentiGrafCont.Checked;
                MOD_DisGrafCont.DisegnaGrafCont (MOD_IndUltElemTabMis, MOD_TabMis, MOD_Opzioni, ref ONOFF);
                MenuStrumentiGrafCont.Checked = ONOFF;
            } else {
                MOD_DisGrafCont.EliminaGrafCont ();
            }
        }

        /// <summary>
        /// Aggiorna statistiche.
        /// </summary>
        /// <param name="inp_IndUltElem"></param>
        /// <param name="io_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B_AggiornaStatistiche (Int32 inp_IndUltElem, ref NS_MisureAvw_Common.DatiMis[] io_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // Running statistics chain from the previous element. For the first element the
            // predecessor is a fresh record given extreme starting values, so the first reading
            // becomes both minimum and maximum.
            NS_MisureAvw_Common.DatiMis MOD_MisPrec;
            if (inp_IndUltElem == 0) {
                MOD_MisPrec = new NS_MisureAvw_Common.DatiMis ();
                B09_MettiMassimiEMinimiDiPartenza (ref MOD_MisPrec);
            } else {
                MOD_MisPrec = io_TabDatMis[inp_IndUltElem - 1];
            }

            // Updates the new element in place through ref, then refreshes the range statistics if
            // a new selection is pending.
            B01_AggiornaStatMisuraAttuale (MOD_MisPrec, ref io_TabDatMis[inp_IndUltElem]);
            B02_AggiornaStatDaA (io_TabDatMis, ref io_StatDaA);
        }

        /// <summary>
        /// Aggiorna il record delle statistiche del contatore.
        /// </summary>
        /// <param name="inp_MisPrec"></param>
        /// <param name="io_Stat"></param>
        private void B01_AggiornaStatMisuraAttuale (NS_MisureAvw_Common.DatiMis inp_MisPrec, ref NS_MisureAvw_Common.DatiMis io_Stat) {
            // NumCicli counts readings since start or the last full reset, carried forward one
            // element at a time.
            io_Stat.NumCicli = inp_MisPrec.NumCicli + 1;

            // Incremental mean: old mean 2.0 over 2 readings and new value 5.0 give (2.0 × 2 +
            // 5.0) / 3 = 3.0, without summing the table again.
            io_Stat.CorrMedUR = (inp_MisPrec.CorrMedUR * (io_Stat.NumCicli - 1) + io_Stat.Corr) / io_Stat.NumCicli;
            io_Stat.CosFiMedUR = (inp_MisPrec.CosFiMedUR * (io_Stat.NumCicli - 1) + io_Stat.CosFi) / io_Stat.NumCicli;
            io_Stat.FreqMedUR = (inp_MisPrec.FreqMedUR * (io_Stat.NumCicli - 1) + io_Stat.Freq) / io_Stat.NumCicli;
            io_Stat.PotAppMedUR = (inp_MisPrec.PotAppMedUR * (io_Stat.NumCicli - 1) + io_Stat.PotApp) / io_Stat.NumCicli;
            io_Stat.PotRealeMedUR = (inp_MisPrec.PotRealeMedUR * (io_Stat.NumCicli - 1) + io_Stat.PotReale) / io_Stat.NumCicli;
            io_Stat.PotReattMedUR = (inp_MisPrec.PotReattMedUR * (io_Stat.NumCicli - 1) + io_Stat.PotReatt) / io_Stat.NumCicli;
            io_Stat.TensMedUR = (inp_MisPrec.TensMedUR * (io_Stat.NumCicli - 1) + io_Stat.Tens) / io_Stat.NumCicli;

            // Each maximum carries the predecessor's value and is raised only if the current
            // reading exceeds it.
            io_Stat.CorrMax = inp_MisPrec.CorrMax;
            if (io_Stat.Corr > io_Stat.CorrMax) { io_Stat.CorrMax = io_Stat.Corr; }
            io_Stat.CosFiMax = inp_MisPrec.CosFiMax;
            if (io_Stat.CosFi > io_Stat.CosFiMax) { io_Stat.CosFiMax = io_Stat.CosFi; }
            io_Stat.FreqMax = inp_MisPrec.FreqMax;
            if (io_Stat.Freq > io_Stat.FreqMax) { io_Stat.FreqMax = io_Stat.Freq; }
            io_Stat.PotAppMax = inp_MisPrec.PotAppMax;
            if (io_Stat.PotApp > io_Stat.PotAppMax) { io_Stat.PotAppMax = io_Stat.PotApp; }
            io_Stat.PotRealeMax = inp_MisPrec.PotRealeMax;
            if (io_Stat.PotReale > io_Stat.PotRealeMax) { io_Stat.PotRealeMax = io_Stat.PotReale; }
            io_Stat.PotReattMax = inp_MisPrec.PotReattMax;
            if (io_Stat.PotReatt > io_Stat.PotReattMax) { io_Stat.PotReattMax = io_Stat.PotReatt; }
            io_Stat.TensMax = inp_MisPrec.TensMax;
            if (io_Stat.Tens > io_Stat.TensMax) { io_Stat.TensMax = io_Stat.Tens; }

            // Minima follow the same rule, lowered only by a smaller current reading.
            io_Stat.CorrMin = inp_MisPrec.CorrMin;
            if (io_Stat.Corr < io_Stat.CorrMin) { io_Stat.CorrMin = io_Stat.Corr; }
            io_Stat.CosFiMin = inp_MisPrec.CosFiMin;
            if (io_Stat.CosFi < io_Stat.CosFiMin) { io_Stat.CosFiMin = io_Stat.CosFi; }
            io_Stat.FreqMin = inp_MisPrec.FreqMin;
            if (io_Stat.Freq < io_Stat.FreqMin) { io_Stat.FreqMin = io_Stat.Freq; }
            io_Stat.PotAppMin = inp_MisPrec.PotAppMin;
            if (io_Stat.PotApp < io_Stat.PotAppMin) { io_Stat.PotAppMin = io_Stat.PotApp; }
            io_Stat.PotRealeMin = inp_MisPrec.PotRealeMin;
            if (io_Stat.PotReale < io_Stat.PotRealeMin) { io_Stat.PotRealeMin = io_Stat.PotReale; }
            io_Stat.PotReattMin = inp_MisPrec.PotReattMin;
            if (io_Stat.PotReatt < io_Stat.PotReattMin) { io_Stat.PotReattMin = io_Stat.PotReatt; }
            io_Stat.TensMin = inp_MisPrec.TensMin;
            if (io_Stat.Tens < io_Stat.TensMin) { io_Stat.TensMin = io_Stat.Tens; }
        }

        /// <summary>
        /// Calcola statistiche da A a A.
        /// Nella selezione di statistica da A a B, il max punta da A ad A, solo dopo la selezione punta da A a B.
        /// </summary>
        /// <param name="inp_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B02_AggiornaStatDaA (NS_MisureAvw_Common.DatiMis[] inp_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // Recomputes only when W25_ImpostaIndiciStatDaA flagged a new range, so a double-click
            // takes effect on the next reading and is computed once.
            if (io_StatDaA.DaRicalcolare == false) { return; }

            io_StatDaA.DaRicalcolare = false;

            // Inclusive count: indexes 10 to 19 give 10 readings.
            io_StatDaA.DatiMisSoloStat.NumCicli = io_StatDaA.IndElemA - io_StatDaA.IndElemDa + 1;
            B02A_AggiornaMinimiDaA (inp_TabDatMis, ref io_StatDaA);
            B02B_AggiornaMassimiDaA (inp_TabDatMis, ref io_StatDaA);
            B02C_AggiornaMedieDaA (inp_TabDatMis, ref io_StatDaA);
            B02D_AggiornaLetturaAttuale (inp_TabDatMis, ref io_StatDaA);
        }

        /// <summary>
        /// Calcola minimi da A a A.
        /// Nella selezione di statistica da A a B, il min punta da A ad A, solo dopo la selezione punta da A a B.
        /// </summary>
        /// <param name="inp_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B02A_AggiornaMinimiDaA (NS_MisureAvw_Common.DatiMis[] inp_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // Sets both minimum and maximum starting values on the range record before scanning.
            B09_MettiMassimiEMinimiDiPartenza (ref io_StatDaA.DatiMisSoloStat);

            for (Int32 I = io_StatDaA.IndElemDa; I <= io_StatDaA.IndElemA; I++) {
                if (inp_TabDatMis[I].Corr < io_StatDaA.DatiMisSoloStat.CorrMin) { io_StatDaA.DatiMisSoloStat.CorrMin = inp_TabDatMis[I].Corr; }
                if (inp_TabDatMis[I].CosFi < io_StatDaA.DatiMisSoloStat.CosFiMin) { io_StatDaA.DatiMisSoloStat.CosFiMin = inp_TabDatMis[I].CosFi; }
                if (inp_TabDatMis[I].Freq < io_StatDaA.DatiMisSoloStat.FreqMin) { io_StatDaA.DatiMisSoloStat.FreqMin = inp_TabDatMis[I].Freq; }
                if (inp_TabDatMis[I].PotApp < io_StatDaA.DatiMisSoloStat.PotAppMin) { io_StatDaA.DatiMisSoloStat.PotAppMin = inp_TabDatMis[I].PotApp; }
                if (inp_TabDatMis[I].PotReale < io_StatDaA.DatiMisSoloStat.PotRealeMin) { io_StatDaA.DatiMisSoloStat.PotRealeMin = inp_TabDatMis[I].PotReale; }
                if (inp_TabDatMis[I].PotReatt < io_StatDaA.DatiMisSoloStat.PotReattMin) { io_StatDaA.DatiMisSoloStat.PotReattMin = inp_TabDatMis[I].PotReatt; }
                if (inp_TabDatMis[I].Tens < io_StatDaA.DatiMisSoloStat.TensMin) { io_StatDaA.DatiMisSoloStat.TensMin = inp_TabDatMis[I].Tens; }
            }
        }

        /// <summary>
        /// Calcola massimi da A a A.
        /// Nella selezione di statistica da A a B, il max punta da A ad A, solo dopo la selezione punta da A a B.
        /// </summary>
        /// <param name="inp_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B02B_AggiornaMassimiDaA (NS_MisureAvw_Common.DatiMis[] inp_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // Resets the maxima again; B02A_AggiornaMinimiDaA already did so through
            // B09_MettiMassimiEMinimiDiPartenza.
            B02B01_MettiMassimiDiPartenza (ref io_StatDaA);

            for (Int32 I = io_StatDaA.IndElemDa; I <= io_StatDaA.IndElemA; I++) {
                if (inp_TabDatMis[I].Corr > io_StatDaA.DatiMisSoloStat.CorrMax) { io_StatDaA.DatiMisSoloStat.CorrMax = inp_TabDatMis[I].Corr; }
                if (inp_TabDatMis[I].CosFi > io_StatDaA.DatiMisSoloStat.CosFiMax) { io_StatDaA.DatiMisSoloStat.CosFiMax = inp_TabDatMis[I].CosFi; }
                if (inp_TabDatMis[I].Freq > io_StatDaA.DatiMisSoloStat.FreqMax) { io_StatDaA.DatiMisSoloStat.FreqMax = inp_TabDatMis[I].Freq; }
                if (inp_TabDatMis[I].PotApp > io_StatDaA.DatiMisSoloStat.PotAppMax) { io_StatDaA.DatiMisSoloStat.PotAppMax = inp_TabDatMis[I].PotApp; }
                if (inp_TabDatMis[I].PotReale > io_StatDaA.DatiMisSoloStat.PotRealeMax) { io_StatDaA.DatiMisSoloStat.PotRealeMax = inp_TabDatMis[I].PotReale; }
                if (inp_TabDatMis[I].PotReatt > io_StatDaA.DatiMisSoloStat.PotReattMax) { io_StatDaA.DatiMisSoloStat.PotReattMax = inp_TabDatMis[I].PotReatt; }
                if (inp_TabDatMis[I].Tens > io_StatDaA.DatiMisSoloStat.TensMax) { io_StatDaA.DatiMisSoloStat.TensMax = inp_TabDatMis[I].Tens; }
            }
        }

        /// <summary>
        /// Mette dati di partenza massimi.
        /// </summary>
        /// <param name="io_StatDaA"></param>
        private void B02B01_MettiMassimiDiPartenza (ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            io_StatDaA.DatiMisSoloStat.CorrMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.CosFiMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.FreqMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.PotAppMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.PotRealeMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.PotReattMax = Double.MinValue;
            io_StatDaA.DatiMisSoloStat.TensMax = Double.MinValue;
        }

        /// <summary>
        /// Calcola medie da A a A.
        /// Nella selezione di statistica da A a B, il max punta da A ad A, solo dopo la selezione punta da A a B.
        /// </summary>
        /// <param name="inp_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B02C_AggiornaMedieDaA (NS_MisureAvw_Common.DatiMis[] inp_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // Means are full recomputations over the range: reset to zero, summed, then divided by
            // the count.
            io_StatDaA.DatiMisSoloStat.CorrMedUR = 0;
            io_StatDaA.DatiMisSoloStat.CosFiMedUR = 0;
            io_StatDaA.DatiMisSoloStat.FreqMedUR = 0;
            io_StatDaA.DatiMisSoloStat.PotAppMedUR = 0;
            io_StatDaA.DatiMisSoloStat.PotRealeMedUR = 0;
            io_StatDaA.DatiMisSoloStat.PotReattMedUR = 0;
            io_StatDaA.DatiMisSoloStat.TensMedUR = 0;

            // Cos phi is left out of the sums; its mean is derived below.
            for (Int32 I = io_StatDaA.IndElemDa; I <= io_StatDaA.IndElemA; I++) {
                io_StatDaA.DatiMisSoloStat.CorrMedUR += inp_TabDatMis[I].Corr;
                io_StatDaA.DatiMisSoloStat.FreqMedUR += inp_TabDatMis[I].Freq;
                io_StatDaA.DatiMisSoloStat.PotAppMedUR += inp_TabDatMis[I].PotApp;
                io_StatDaA.DatiMisSoloStat.PotRealeMedUR += inp_TabDatMis[I].PotReale;
                io_StatDaA.DatiMisSoloStat.PotReattMedUR += inp_TabDatMis[I].PotReatt;
                io_StatDaA.DatiMisSoloStat.TensMedUR += inp_TabDatMis[I].Tens;
            }

            // At least 2 whenever this runs, because W25_ImpostaIndiciStatDaA only flags a range
            // whose ends differ and the start cannot pass the end.
            Int32 NUMMIS = io_StatDaA.IndElemA - io_StatDaA.IndElemDa + 1;

            io_StatDaA.DatiMisSoloStat.CorrMedUR /= NUMMIS;
            io_StatDaA.DatiMisSoloStat.FreqMedUR /= NUMMIS;
            io_StatDaA.DatiMisSoloStat.PotAppMedUR /= NUMMIS;
            io_StatDaA.DatiMisSoloStat.PotRealeMedUR /= NUMMIS;
            io_StatDaA.DatiMisSoloStat.PotReattMedUR /= NUMMIS;
            io_StatDaA.DatiMisSoloStat.TensMedUR /= NUMMIS;

            // Power-weighted cos phi: both means share the same divisor, so this equals total real
            // power over total apparent power, e.g. 300 W over 500 VA gives 0.600.
            io_StatDaA.DatiMisSoloStat.CosFiMedUR = io_StatDaA.DatiMisSoloStat.PotRealeMedUR / io_StatDaA.DatiMisSoloStat.PotAppMedUR;
        }

        /// <summary>
        /// Calcola letture attuali da A a A.
        /// Nella selezione di statistica da A a B, il max punta da A ad A, solo dopo la selezione punta da A a B.
        /// </summary>
        /// <param name="inp_TabDatMis"></param>
        /// <param name="io_StatDaA"></param>
        private void B02D_AggiornaLetturaAttuale (NS_MisureAvw_Common.DatiMis[] inp_TabDatMis, ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {
            // The reading at the range end fills the current-value fields, so the tooltip shows
            // the last reading of the range next to its minimum, mean and maximum.
            NS_MisureAvw_Common.DatiMis BUFF = inp_TabDatMis[io_StatDaA.IndElemA];
            io_StatDaA.DatiMisSoloStat.Ora = BUFF.Ora;
            io_StatDaA.DatiMisSoloStat.Corr = BUFF.Corr;
            io_StatDaA.DatiMisSoloStat.CosFi = BUFF.CosFi;
            io_StatDaA.DatiMisSoloStat.Freq = BUFF.Freq;
            io_StatDaA.DatiMisSoloStat.PotApp = BUFF.PotApp;
            io_StatDaA.DatiMisSoloStat.PotReale = BUFF.PotReale;
            io_StatDaA.DatiMisSoloStat.PotReatt = BUFF.PotReatt;
            io_StatDaA.DatiMisSoloStat.Tens = BUFF.Tens;
        }

        /// <summary>
        /// Mette massimi e minimi, da inizializzazione.
        /// </summary>
        /// <param name="io_Stat"></param>
        private void B09_MettiMassimiEMinimiDiPartenza (ref NS_MisureAvw_Common.DatiMis io_Stat) {
            // Maxima start at the most negative double and minima at the largest, so the first
            // comparison always replaces them.
            io_Stat.CorrMax = Double.MinValue;
            io_Stat.CosFiMax = Double.MinValue;
            io_Stat.FreqMax = Double.MinValue;
            io_Stat.PotAppMax = Double.MinValue;
            io_Stat.PotRealeMax = Double.MinValue;
            io_Stat.PotReattMax = Double.MinValue;
            io_Stat.TensMax = Double.MinValue;

            io_Stat.CorrMin = Double.MaxValue;
            io_Stat.CosFiMin = Double.MaxValue;
            io_Stat.FreqMin = Double.MaxValue;
            io_Stat.PotAppMin = Double.MaxValue;
            io_Stat.PotRealeMin = Double.MaxValue;
            io_Stat.PotReattMin = Double.MaxValue;
            io_Stat.TensMin = Double.MaxValue;
        }

        /// <summary>
        /// Disegna il grafico principale.
        /// </summary>
        /// <param name="inp_TabMis"></param>
        /// <param name="inp_IndUltElem"></param>
        /// <param name="inp_Opz"></param>
        /// <param name="inp_StatDaA"></param>
        /// <param name="io_DatiGra"></param>
        /// <param name="io_PicMain"></param>
        private void C_DisegnaGrafMain (NS_MisureAvw_Common.DatiMis[] inp_TabMis, Int32 inp_IndUltElem,
            NS_MisureAvw_Opzioni.MisureAvw_Opzioni inp_Opz, NS_MisureAvw_Common.DatiStatDaA inp_StatDaA,
            ref NS_MisureAvw_Common.DatiGrafico io_DatiGra, ref PictureBox io_PicMain) {

            // Same guard as in A02_MostraProspOrGrafMain, for callers that reach here directly.
            if (WindowState == FormWindowState.Minimized) { return; }

            MOD_DisGrafMain.DisegnaGrafMain (inp_TabMis, inp_IndUltElem, inp_Opz, inp_StatDaA, ref io_DatiGra, ref io_PicMain);
        }

        /// <summary>
        /// Scrive un messaggio sulla barra del titolo.
        /// </summary>
        /// <param name="inpMessage"></param>
        private void W01MostraMessaggio (String inpMessage) {
            // The title carries product and company names, then in graph mode the names of the
            // measure types drawn in green and yellow, then the message.
            String CC = System.Windows.Forms.Application.ProductName + ", by " + System.Windows.Forms.Application.CompanyName + " - ";
            if (TxtDati.Visible == false) {

                CC += "VERDE: " + NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato (MOD_Opzioni.TipoMisuraPri, false) + ", ";
                CC += "GIALLO: " + NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato (MOD_Opzioni.TipoMisuraSec, false) + " - ";
            }
            CC += inpMessage + CRLF;
            this.Text = CC + CRLF;
        }

        /// <summary>
        /// Avvia il timer in avvio del ciclo.
        /// </summary>
        private static void W05AvviaTimer () {
            // Restart zeroes the elapsed time and starts counting again.
            MOD_sWatch.Restart ();
        }

        /// <summary>
        /// Mostra la durata dal timer precedente su title bar principale.
        /// </summary>
        /// <param name="inpMessage"></param>
        /// <param name="inpMultiplier"></param>
        private void W06MostraDurataDaTimer (String inpMessage, Double inpMultiplier = 1.0) {
            MOD_sWatch.Stop ();
            // Ticks to milliseconds: with a frequency of 10,000,000 and 50,001 elapsed ticks, 1000
            // × 50,000 / 10,000,000 = 5.00 ms, times the multiplier.
            double Mtlf = 1000.0 * (MOD_sWatch.ElapsedTicks - 1) / Stopwatch.Frequency * inpMultiplier;
            MOD_W06_NumMis += 1;
            MOD_W06_Somma += Mtlf;
            // Average over every cycle since start or the last full reset.
            Double Media = MOD_W06_Somma / MOD_W06_NumMis;

            String BUFF = String.Format ("{0:###,###,##0.00} ms - media: {1:###,###,##0.000} ms / {2:###,###,##0} cicli", Mtlf, Media, MOD_W06_NumMis);
            this.W01MostraMessaggio (inpMessage + BUFF);
        }

        /// <summary>
        /// Visualizza tooltip con dati sorvolati da mouse.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="inp_TabMis"></param>
        /// <param name="inp_StatDaA"></param>
        /// <param name="inp_DatiGrafico"></param>
        private void W20_MostraDatiSorvolatiDaMouse (Object sender, MouseEventArgs e, NS_MisureAvw_Common.DatiMis[] inp_TabMis,
            NS_MisureAvw_Common.DatiStatDaA inp_StatDaA, NS_MisureAvw_Common.DatiGrafico inp_DatiGrafico) {

            // AutoPopDelay doubles as an already-configured flag: the first call sets the delays
            // and starts the throttle watch.
            if (MOD_W20_tTip.AutoPopDelay != 1010) {
                MOD_W20_tTip.AutoPopDelay = 1010;
                MOD_W20_tTip.InitialDelay = 500;
                MOD_W20_tTip.ShowAlways = false;
                MOD_W20_sWatch.Restart ();
            }
            // At most one tooltip update every 250 ms.
            if (MOD_W20_sWatch.ElapsedMilliseconds < 250) { return; }

            float XX = e.X;

            int XDA = inp_DatiGrafico.IndTabMisDa;
            int XA = inp_DatiGrafico.IndTabMisA;
            // One pixel per reading from the start of the graph window: IndTabMisDa 1000 and X 37
            // give index 1037, clamped to IndTabMisA, e.g. 1020.
            int XX1 = XDA + (int)XX;
            if (XX1 > XA) { XX1 = XA; }

            String BUFF = "";
            // Without a selection the tooltip shows the reading under the cursor; with one it
            // shows the range statistics under a header with both indexes.
            if (inp_StatDaA.IndElemA == inp_StatDaA.IndElemDa) {
                NS_MisureAvw_Common.DatiMis BUFF1 = inp_TabMis[XX1];
                BUFF = W20A_RendiTestoPerTooltip (BUFF1);
            } else {
                BUFF = W20A_RendiTestoPerTooltip (inp_StatDaA.DatiMisSoloStat);
                BUFF = String.Format ("*** Min - med - max, CONSIDERATE LETTURE DALLA {0:###,###,##0} ALLA {1:###,###,##0} ***", inp_StatDaA.IndElemDa, inp_StatDaA.IndElemA) + CRLF + BUFF;
            }

            MOD_W20_tTip.SetToolTip (this.PicBoxGraph, BUFF);

            // Restarts the throttle from this update.
            MOD_W20_sWatch.Stop ();
            MOD_W20_sWatch.Restart ();
        }

        /// <summary>
        /// Rende testo per tooltip.
        /// </summary>
        /// <param name="inp_DatiMis"></param>
        /// <returns></returns>
        private String W20A_RendiTestoPerTooltip (NS_MisureAvw_Common.DatiMis inp_DatiMis) {
            StringBuilder BUFF = new StringBuilder (500);

            // Text outside the digit placeholders in each custom format string is copied
            // literally, so units, spacing and the opening bracket come from the format itself:
            // 230.04 becomes "230.0 V        (".
            BUFF.Append ("Data e ora: " + inp_DatiMis.Ora.ToString ("yyyy/MM/dd HH:mm:ss.f") + "     ( min - med - max )\r\n");
            BUFF.Append ("V: " + inp_DatiMis.Tens.ToString ("##0.0 V        ("));
            BUFF.Append (inp_DatiMis.TensMin.ToString ("##0.0 - "));
            BUFF.Append (inp_DatiMis.TensMedUR.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.TensMax.ToString ("##0.0 )") + CRLF);

            BUFF.Append ("I: " + inp_DatiMis.Corr.ToString ("#0.00 A           ("));
            BUFF.Append (inp_DatiMis.CorrMin.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.CorrMedUR.ToString ("##0.000 - "));
            BUFF.Append (inp_DatiMis.CorrMax.ToString ("##0.00 )") + CRLF);

            BUFF.Append ("CosFi: " + inp_DatiMis.CosFi.ToString ("0.000     ("));
            BUFF.Append (inp_DatiMis.CosFiMin.ToString ("0.000 - "));
            BUFF.Append (inp_DatiMis.CosFiMedUR.ToString ("0.000 - "));
            BUFF.Append (inp_DatiMis.CosFiMax.ToString ("0.000 )") + CRLF);

            BUFF.Append ("f: " + inp_DatiMis.Freq.ToString ("00.00 Hz        ("));
            BUFF.Append (inp_DatiMis.FreqMin.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.FreqMedUR.ToString ("##0.000 - "));
            BUFF.Append (inp_DatiMis.FreqMax.ToString ("##0.00 )") + CRLF);

            BUFF.Append ("P: " + inp_DatiMis.PotReale.ToString ("###,##0.00 W        ("));
            BUFF.Append (inp_DatiMis.PotRealeMin.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.PotRealeMedUR.ToString ("##0.000 - "));
            BUFF.Append (inp_DatiMis.PotRealeMax.ToString ("##0.00 )") + CRLF);

            BUFF.Append ("Q: " + inp_DatiMis.PotReatt.ToString ("###,##0.00 VAR     ("));
            BUFF.Append (inp_DatiMis.PotReattMin.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.PotReattMedUR.ToString ("##0.000 - "));
            BUFF.Append (inp_DatiMis.PotReattMax.ToString ("##0.00 )") + CRLF);

            BUFF.Append ("A: " + inp_DatiMis.PotApp.ToString ("###,##0.00 VA        ("));
            BUFF.Append (inp_DatiMis.PotAppMin.ToString ("##0.00 - "));
            BUFF.Append (inp_DatiMis.PotAppMedUR.ToString ("##0.000 - "));
            BUFF.Append (inp_DatiMis.PotAppMax.ToString ("##0.00 )") + CRLF);
            // A blank line closes the block.
            BUFF.Append (CRLF);

            return BUFF.ToString ();
        }

        /// <summary>
        /// Function ausiliaria che resetta la seriale.
        /// </summary>
        private void W21_ResetSeriale (NS_MisureAvw_Opzioni.MisureAvw_Opzioni inp_Opz) {
            // Pending bytes are dropped in both directions, the handler detached and the port
            // closed, then a 250 ms pause before reopening.
            if (PortaSeriale.IsOpen) {
                PortaSeriale.DiscardInBuffer ();
                PortaSeriale.DiscardOutBuffer ();

                PortaSeriale.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler (PortaSeriale_DataReceived);
                PortaSeriale.Close ();
                System.Threading.Thread.Sleep (250);
            }

            // The port name is assigned only when it differs, and the handler is reattached after
            // Open so it is subscribed once.
            try {
                if (inp_Opz.PortName != PortaSeriale.PortName) { PortaSeriale.PortName = inp_Opz.PortName; }
                PortaSeriale.Open ();
                PortaSeriale.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler (PortaSeriale_DataReceived);

                // Also enables polling, so after a failed open at startup a successful reset
                // starts the timer for the first time.
                TmrRichSeriale.Interval = MOD_Opzioni.IntervalRead;
                TmrRichSeriale.Enabled = true;
            } catch (Exception Ecc) {
                // On failure the port stays closed and the timer is left as it was.
                MessageBox.Show ("W21_ResetSeriale Open seriale fallita " + Ecc.Message);
            }
        }

        /// <summary>
        /// Associa oggetto principale opzioni alla griglia delle proprietà.
        /// </summary>
        private void W22_AssociaPropertyGridConOpzioni () {
            // The grid edits MOD_Opzioni directly; port changes take effect when the grid is
            // closed.
            this.propGridMain.SelectedObject = MOD_Opzioni;
            this.propGridMain.Text = "Ctrl+O quando finito";
        }

        /// <summary>
        /// Ricalcola i parametri in base alle opzioni attuali.
        /// </summary>
        private void W23_ForzaCoerenzaOpzioni (NS_MisureAvw_Opzioni.MisureAvw_Opzioni inp_Opz) {
            // Sets the timer interval from the options passed in, then reopens the port with their
            // port name.
            TmrRichSeriale.Interval = inp_Opz.IntervalRead;
            this.W21_ResetSeriale (inp_Opz);
        }

        /// <summary>
        /// Setta gli indici di statistica da A a B.
        /// </summary>
        /// <param name="inp_E"></param>
        /// <param name="inp_DatiGra"></param>
        /// <param name="io_StatDaA"></param>
        private void W25_ImpostaIndiciStatDaA (MouseEventArgs inp_E, NS_MisureAvw_Common.DatiGrafico inp_DatiGra,
            ref NS_MisureAvw_Common.DatiStatDaA io_StatDaA) {

            // Same pixel-to-index mapping as the tooltip, clamped to the visible window.
            float XX = inp_E.X;
            int XDA = inp_DatiGra.IndTabMisDa;
            int XA = inp_DatiGra.IndTabMisA;
            int XX1 = XDA + (int)XX;
            if (XX1 > XA) { XX1 = XA; }

            int XXA = io_StatDaA.IndElemA;
            int XXDA = io_StatDaA.IndElemDa;
            Microsoft.VisualBasic.Devices.Keyboard MOD_KBD = new Microsoft.VisualBasic.Devices.Keyboard ();

            // Shift moves the start and is ignored past the current end; Ctrl moves the end and is
            // ignored at or before the start. With both ends at 0, a Ctrl double-click at index 50
            // selects 0..50, and a later Shift double-click at 20 gives 20..50.
            if (MOD_KBD.ShiftKeyDown) {
                XXDA = XX1;
                if (XXDA > io_StatDaA.IndElemA) { return; }
            } else if (MOD_KBD.CtrlKeyDown) {
                XXA = XX1;
                if (XXA <= io_StatDaA.IndElemDa) { return; }
            }

            // Equal ends would select nothing, so the range is kept; otherwise it is stored and
            // flagged for recomputation on the next reading.
            if (XXA != XXDA) {
                io_StatDaA.IndElemDa = XXDA;
                io_StatDaA.IndElemA = XXA;
                io_StatDaA.DaRicalcolare = true;
            }
        }

        /// <summary>
        /// Stima, scrive e mostra il testo delle correnti di cortocirtuito (Icc).
        /// </summary>
        private void W26_StimaScriviMostraICC () {
            // The report is editable and has a file name to save to; it is shown maximized and
            // non-modal.
            String TESTO = NS_MisureAvw_StimaICC.MisureAvw_StimaICC.RendiProspettoStimeICC (MOD_TabMis, MOD_IndUltElemTabMis);
            GT_NS_FRMTESTO.GT_Frm_Testo FRMTESTO = new GT_NS_FRMTESTO.GT_Frm_Testo ();
            FRMTESTO.StartPosition = FormStartPosition.CenterScreen;
            FRMTESTO.Testo = TESTO.ToString ();
            FRMTESTO.ReadOnly = false;
            FRMTESTO.NomeFileSalva = W26A_RendiNomeFileStimaICC ();
            FRMTESTO.WindowState = FormWindowState.Maximized;
            FRMTESTO.Show ();
        }

        /// <summary>
        /// Rende nome statico del file di report su stima icc.
        /// </summary>
        /// <returns></returns>
        private String W26A_RendiNomeFileStimaICC () {
            // Report file in the executable's folder, stamped to the millisecond so each report
            // gets its own name.
            return System.IO.Path.Combine (System.IO.Path.GetDirectoryName (Application.ExecutablePath),
                "STIMA_ICC_" + DateTime.Now.ToString ("yyyy-MM-dd-HHmmss-fff") + "_MisureAVW.txt");
        }

        /// <summary>
        /// Rende testo dell'Help.
        /// </summary>
        /// <returns></returns>
        private String W28_RendiTestoHelp () {
            String N = W28A_RendiNomeFileHelp ();
            // A missing file yields a warning text naming the path, shown in place of the help.
            if (System.IO.File.Exists (N) == false) { return "*** ATTENZIONE *** IL FILE " + CRLF + N + CRLF + "NON ESISTE"; }

            // Reads with the system default encoding unless a byte-order mark selects another,
            // through a 32 KB buffer.
            System.IO.StreamReader SR = new System.IO.StreamReader (N, Encoding.Default, true, 32768);
            String BUFF = SR.ReadToEnd ();
            SR.Close ();
            SR.Dispose ();
            return BUFF;
        }

        /// <summary>
        /// Rende nomefile Help.
        /// </summary>
        /// <returns></returns>
        private String W28A_RendiNomeFileHelp () {
            // The help file is the executable path with its extension replaced by "_HELP.txt", in
            // the same folder.
            return System.IO.Path.ChangeExtension (Application.ExecutablePath, null) + "_HELP.txt";
        }

        /// <summary>
        /// Resetta tutto, mantenendo le opzioni attuali.
        /// </summary>
        private void W32_ResetCompleto () {
            // Clears the data and statistics but keeps the options: empty 1024-slot table, timing
            // average, selection and graph window back to zero, and the time origin reset on the
            // next frame.
            MOD_IndUltElemTabMis = -1;
            MOD_W06_NumMis = 0;
            MOD_W06_Somma = 0;
            MOD_TabMis = new NS_MisureAvw_Common.DatiMis[1024];
            MOD_StatDaA.IndElemDa = 0;
            MOD_StatDaA.IndElemA = 0;
            MOD_StatDaA.DaRicalcolare = false;
            MOD_DatiGra.IndTabMisDa = 0;
            MOD_DatiGra.IndTabMisA = 0;
            MOD_A01_NumCicli = 0;
            // Ends by reopening the port with the current options.
            W21_ResetSeriale (MOD_Opzioni);
        }

        /// <summary>
        /// Frame counter and time origin for TimeDaUR, set in A01_RendiDatiMisuraDaDatiSeriale and
        /// cleared by W32_ResetCompleto.
        /// </summary>
        Int32 MOD_A01_NumCicli;
        DateTime MOD_A01_OraInizio;

        /// <summary>
        /// Signature for the BeginInvoke call that hands the 17-byte buffer to
        /// A_ElabLetturaSerPort.
        /// </summary>
        private delegate void MOD_Delegate_ReadSeriale (Byte[] buffer);
    }
}
