/*
 * Decodes Morse audio into text. Each buffer passed to ElaboraBuffer goes through MOD_Digit, which
 * turns the sound into a table of durations. MOD_RX turns those durations into Morse symbols, and
 * Morse_Code turns the symbols into text. The decoded text is appended to the RX box, and a
 * "previous transmitted character - decoded text" pair goes to the TX box, where mismatches are
 * counted as errors. A static Stopwatch brackets each decode, and the window title reports the
 * timing and then a level, sample and error summary. Setting ForzaFine stops any further decoding;
 * closing the form sets it, drops MOD_Digit and saves the options that the property grid edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic.Devices;
using System.ComponentModel;
using ELSALIA;
using ZALDAVAN;
using GT_NS_SEGNADSP;
using GT_NS_HELP;
using FENREREN;
using Morse_NS_Digit;
using Morse_NS_Opzioni;
using Morse_NS_RX;
using Morse_NS_Code;

namespace Filter
{
    public class FrmMorse : Form
    {
        /// <summary>
        /// Appended to the end of every title text that W01MostraMessaggio writes.
        /// </summary>
        private const string                  CRLF = "\r\n";
        /// <summary>
        /// Static, so all FrmMorse instances share one timer; W05_AvviaTimer restarts it and
        /// W06_MostraDurataDaTimer stops and reads it.
        /// </summary>
        private static readonly Stopwatch     MOD_sWatch = new Stopwatch();

        private Morse_Digit                   MOD_Digit = new Morse_Digit();
        private GT_Help                       MOD_Help = new GT_Help();
        private Morse_Opzioni                 MOD_OpzCW = new Morse_Opzioni();
        private Morse_RX                      MOD_RX = new Morse_RX();
        private GT_DEBUG                      MOD_GtDeb = new GT_DEBUG();
        /// <summary>
        /// Character read from GT_SEGNADSP.GTGT_CharTrasm at the end of the previous ElaboraBuffer
        /// call, so each decoded buffer is compared with the character stored one call earlier.
        /// </summary>
        private string                        MOD_DEB_CharTrasmPrec = "";
        private bool                          MOD_ForzaFine = false;
        private int                           MOD_DEB_NumErrori = 0;
        /// <summary>
        /// The sum is never cleared here, so the average in W06 covers every measured call.
        /// </summary>
        private double                        MOD_TotDurate = 0;                      //----- in millisecondi
        private double                        MOD_W06_MaxDur = 0;                     //
        /// <summary>
        /// Starts at 0 and is only incremented, never set back in the shown code.
        /// </summary>
        private int                           MOD_W06_CicliDaUltReset = 0;            //
        /// <summary>
        /// Only 0 and 1 are produced by W11_RuotaPannelli.
        /// </summary>
        private byte                          MOD_W11_VistaAttiva = 0;                // 0 = PICBGRAF,  1 = nessuna
        private System.ComponentModel.IContainer components;
        private PictureBox              PicBGraf;
        private StatusStrip               staStrip;
        private ToolStripStatusLabel            staStripLbl;
        private MenuStrip                menuStr;
        private ToolStripMenuItem          menuFile;
        private ToolStripMenuItem            menuFileEsci;
        private ToolStripMenuItem          menuVedi;
        private ToolStripMenuItem            menuVediRuotaPannelli;
        private ToolStripMenuItem            menuVediSfondoChiaro;
        private ToolStripMenuItem          menuStrumenti;
        private ToolStripMenuItem          menuHelp;
        private ToolStripMenuItem            menuHelpHelp;
        private ToolStripMenuItem            menuHelpSu;
        private ToolStripMenuItem            menuStrumentiOpzioni;
        private ToolStripSeparator      toolStripMenuItem1;
        private ToolStripProgressBar            staStripProgBar;
        private ToolStripStatusLabel            staStripLed;
        private ToolStripSeparator      toolStripMenuItem2;
        private ToolStripMenuItem            menuStrumentiDefaultOpzCW;
        private PropertyGrid          propGridCW;
        private ToolStripStatusLabel            toolStripStatusLabel1;
        private TextBox              tBoxRx;
        private TextBox              tBoxTx;
        private ToolStripMenuItem          menuVediOscilloscopioLivelli;
        private ToolStripMenuItem            menuVediOscilloscopioDiagno;
        //
        public bool ForzaFine
        {
            get
            {
                return MOD_ForzaFine;
            }
            set
            {
                MOD_ForzaFine = value;
            }
        }
        //==================================================
        public void ElaboraBuffer(double[] inp_Buffer)
        {
            double[] inp_TabDurate;
            string[] inp_TabMorse;
            string inp_TestoRX;
            string esito;
            //
            if (ForzaFine) return;
            //
            W05_AvviaTimer();
            //
            bool bOsc = menuVediOscilloscopioDiagno.Checked;
            // The two oscilloscope flags come straight from the menu check marks, so toggling
            // those items takes effect on the next buffer.
            inp_TabDurate = MOD_Digit.RendiTabDurateDaSuono(inp_Buffer, bOsc, menuVediOscilloscopioLivelli.Checked);
            //
            if (inp_TabDurate.Length == 1) return;
            //
            inp_TabMorse = MOD_RX.RendiTabMorseDaTabDurate(inp_TabDurate);
            inp_TestoRX = Morse_Code.RendiTestoDaTabMorse(inp_TabMorse);
            //
            W10_MostraInTBoxRx(inp_TestoRX);
            // Stopped here, after the RX box update; the timing message it writes to the title is
            // replaced by the summary at the end of this method.
            W06_MostraDurataDaTimer("FrmMorse.ElaboraBuffer ");
            // Example: previous character "E" and decoded text " E " give "E-E " in the TX box.
            W09_MostraInTBoxTx(MOD_DEB_CharTrasmPrec + "-" + inp_TestoRX.Trim() + " ");
            //
            esito = "OK";
            // On the first call MOD_DEB_CharTrasmPrec is "", so any non-blank decoded text counts
            // as an error.
            if (inp_TestoRX.Trim() != MOD_DEB_CharTrasmPrec)
            {
                MOD_DEB_NumErrori += 1;
                esito = "KO ERR";
            }
            //
            Trace.WriteLine(Morse_Digit.NumMinSampleLinea.ToString() + "  " + esito + "  " + MOD_DEB_CharTrasmPrec + "-" + inp_TestoRX.Trim());
            //
            MOD_DEB_CharTrasmPrec = GT_SEGNADSP.GTGT_CharTrasm.ToUpper().Trim();
            //
            W01MostraMessaggio("LEV.TRANS. " + MOD_Digit.LevelTransOnOff.ToString("#0.000") + "   SAMPLE MIN.LINEA " + Morse_Digit.NumMinSampleLinea.ToString("###,##0") + "   NUM.ERRORI " + MOD_DEB_NumErrori.ToString());
        }
        //==================================================
        private void W01MostraMessaggio(string inpMessage)
        {
            // Every status message replaces the whole caption, so only the last call's message
            // stays visible.
            this.Text = Application.ProductName + ", by " + Application.CompanyName + " - CW - " + inpMessage + CRLF;
        }
        //==================================================
        private void W05_AvviaTimer()
        {
            MOD_sWatch.Restart();
        }
        //==================================================
        private void W06_MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1.0)
        {
            string         sMs;
            double         lngTimerTicks;
            const long     lngUno = 1;
            const long     lngMille = 1000;


            MOD_sWatch.Stop();
            // Ticks over Frequency gives seconds, and times 1000 gives ms. Example: Frequency
            // 10,000,000 and 50,001 ticks give (50,001 − 1) / 10,000,000 × 1000 = 5 ms, times
            // inpMultiplier.
            lngTimerTicks = (MOD_sWatch.ElapsedTicks - lngUno) / (double)Stopwatch.Frequency * lngMille * inpMultiplier;

            // The counter is 1 only on the second measured call, so the max is cleared there and
            // the first call's duration is left out of the max, though not out of the average.
            if (MOD_W06_CicliDaUltReset == 1)
                MOD_W06_MaxDur = 0;
            if (lngTimerTicks > MOD_W06_MaxDur)
                MOD_W06_MaxDur = lngTimerTicks;
            MOD_TotDurate += lngTimerTicks;
            MOD_W06_CicliDaUltReset += 1;

            sMs =  string.Format("{0,10:##,##0.000} ms", lngTimerTicks);
            // The average is the running total divided by the count of calls just incremented, so
            // it is never a division by zero.
            sMs += string.Format(" - Media {0,10:##,##0.000} ms", MOD_TotDurate / MOD_W06_CicliDaUltReset);
            sMs += string.Format(" su {0:###,###,##0} cicli ", MOD_W06_CicliDaUltReset);
            sMs += string.Format(" - Max {0:##,##0.0}", MOD_W06_MaxDur);

            W01MostraMessaggio(inpMessage + sMs);
        }        
        //==================================================
        private void W09_MostraInTBoxTx(string inp_Testo)
        {
            tBoxTx.Text += inp_Testo;
            //----- metto il fuoco sul riquadro e scrollo fino alla fine
            tBoxTx.SelectionLength = 1;
            tBoxTx.SelectionStart = tBoxTx.Text.Length;
            tBoxTx.ScrollToCaret();
        }
        //==================================================
        private void W10_MostraInTBoxRx(string inp_Testo)
        {
            tBoxRx.Text += inp_Testo;
            //----- metto il fuoco sul riquadro e scrollo fino alla fine
            tBoxRx.SelectionLength = 1;
            tBoxRx.SelectionStart = tBoxRx.Text.Length;
            tBoxRx.ScrollToCaret();
        }
        //==================================================
        private void W11_RuotaPannelli(ref TextBox io_TBoxRx, ref TextBox io_TBoxTx, ref PictureBox io_PBox)
        {
            MOD_W11_VistaAttiva += 1;
            // The modulo keeps the value at 0 or 1, so the default branch is not reached from this
            // method.
            MOD_W11_VistaAttiva %= 2;
            //
            switch (MOD_W11_VistaAttiva)
            {
                case 0:
                    PicBGraf.Visible = true;
                    break;
                case 1:
                    PicBGraf.Visible = false;
                    break;
                default:
                    Trace.Assert(false, "W11_RuotaPannelli, valore non previsto in MOD_W11_VistaAttiva: " + MOD_W11_VistaAttiva.ToString());
                    break;
            }
            //
            W12_RidimensionaControlli(ref io_TBoxRx, ref io_TBoxTx, ref io_PBox);
        }
        //==================================================
        private void W12_RidimensionaControlli(ref TextBox io_TBoxRx, ref TextBox io_TBoxTx, ref PictureBox io_PBox)
        {
            int                    Alt;


            // Layout is skipped while the form is minimized.
            if (WindowState == FormWindowState.Minimized)
                return;

            // Setting Height or Width raises SizeChanged, whose handler calls this method again
            // before this call continues.
            if (this.Height < 500) this.Height = 500;
            if (this.Width < 800) this.Width = 800;


            if (io_PBox.Visible)
            {
                // Example: client height 477, menu 24 and status 22 give Alt 431, so each of the
                // three panels gets 143 (integer division).
                Alt = this.ClientSize.Height - menuStr.Height - staStrip.Height;
                io_TBoxRx.Height = Alt / 3;
                io_TBoxTx.Height = Alt / 3;
                io_PBox.Height = Alt / 3;
            }
            else
            {
                // With the picture hidden and Alt 431, RX gets 2 × 431 / 3 = 287 and TX gets 143.
                Alt = this.ClientSize.Height - menuStr.Height - staStrip.Height;
                io_TBoxRx.Height = 2 * Alt / 3;
                io_TBoxTx.Height = Alt / 3;
            }
            //--------------
            io_TBoxRx.Left = 0;
            // The boxes are stacked top-down under the menu: RX, then TX, then the picture if it
            // is visible.
            io_TBoxRx.Top = menuStr.Height;
            // The width comes from the outer form width minus the default margin width, not from
            // ClientSize.
            io_TBoxRx.Width = Size.Width - this.DefaultMargin.Size.Width;
            //
            io_TBoxTx.Left = 0;
            io_TBoxTx.Top = io_TBoxRx.Top + io_TBoxRx.Height;
            io_TBoxTx.Width = Size.Width - this.DefaultMargin.Size.Width;
            //--------------
            if (io_PBox.Visible)
            {
                io_PBox.Top = io_TBoxTx.Top + io_TBoxTx.Height;
                io_PBox.Width = Size.Width - this.DefaultMargin.Size.Width;
            }
        }
        //==================================================
        private float W21_RendiXMouseSuPicBGraf()
        {
            // Uses the screen mouse position minus the form's outer Left and the default margin
            // width.
            float        X  =  Control.MousePosition.X - this.Left - this.DefaultMargin.Size.Width;
            return X;
        }
        //==================================================
        private float W22_RendiYMouseSuPicBGraf()
        {
            // Subtracts the form Top, PicBGraf.Top and the menu height, plus the default margin
            // width used as a vertical offset.
            float        Y = Control.MousePosition.Y - this.Top - PicBGraf.Top - menuStr.Height - DefaultMargin.Size.Width;
            return Y;
        }        
        //==================================================
        private void W34_AssociaPropertyGridConOpzioni(Morse_Opzioni inP_OpzCW)
        {
            // The grid edits MOD_OpzCW directly, so changes land in the same object given to
            // MOD_Digit.
            propGridCW.SelectedObject = inP_OpzCW;
            propGridCW.Text = "Ctrl+O quando finito";
        }
        //==================================================
        public FrmMorse()
        {
            // Must run first, because the following calls use propGridCW, which it creates.
            InitializeComponent();
            W34_AssociaPropertyGridConOpzioni(MOD_OpzCW);
            // Passed by ref, so MOD_Digit works on the same options instance that the grid edits
            // and the close handler saves.
            MOD_Digit.IndirizzaOpzioniCW(ref MOD_OpzCW);
            //
        }
        //==================================================
        private void FrmMorse_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult DR;


            // When ForzaFine is already set, the form closes without asking.
            if (ForzaFine)
                DR = DialogResult.OK;
            else
                DR = MessageBox.Show("Vuoi chiudere la decodifica Morse ? ", "RICHIESTA CHIUSURA CW", MessageBoxButtons.OKCancel);
           
            if (DR == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }

            // The flag is set before MOD_Digit is nulled, so any later ElaboraBuffer call returns
            // before it touches MOD_Digit; the options are then written to file.
            ForzaFine = true;
            MOD_Digit = null;
            MOD_OpzCW.ScriviOpzioniSuFile();
        }
        //==================================================
        private void FrmMorse_KeyDown(object sender, KeyEventArgs e)
        {
            // The Visual Basic Keyboard class is used only to read the Shift state.
            Keyboard kb = new Keyboard();
            //
            if (e.KeyCode == Keys.S)                        //     ruota pannelli
            {
                // KeyPreview is on, so the form also sees keys typed in the text boxes and the
                // grid; S is ignored only while the grid is shown.
                if (propGridCW.Visible) return;
                menuVediRuotaPannelli_Click(sender, e);
            }
            // Escape without Shift closes the options grid if it is open; otherwise it goes
            // through Close, and so through the confirmation in FrmMorse_FormClosing.
            if ((e.KeyCode == Keys.Escape) && (!kb.ShiftKeyDown))
            {
                if (propGridCW.Visible)
                    menuStrumentiOpzioni_Click(sender, e);
                else
                    menuFileEsci_Click(sender, e);
            }
        }
        //==================================================
        private void FrmMorse_KeyPress(object sender, KeyPressEventArgs e)
        {       
        }
        //==================================================
        private void FrmMorse_Load(object sender, EventArgs e)
        {
            // These runtime colors replace the designer colors for both text boxes.
            tBoxRx.BackColor = Color.FromArgb(255, 0, 0, 0);
            tBoxRx.ForeColor = Color.Ivory;
            tBoxTx.BackColor = Color.FromArgb(255, 0, 0, 32);
            tBoxTx.ForeColor = Color.Ivory;

            Show();

            // Layout runs here on load and again on every SizeChanged.
            W12_RidimensionaControlli(ref tBoxRx, ref tBoxTx, ref PicBGraf);
        }
        //==================================================
        private void FrmMorse_SizeChanged(object sender, EventArgs e)
        {
            W12_RidimensionaControlli(ref tBoxRx, ref tBoxTx, ref PicBGraf);
        }
        //==================================================
        private void menuFileEsci_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //==================================================
        private void menuHelpHelp_Click(object sender, EventArgs e)
        {
            MOD_Help.MostraHelp();
        }
        //========================================================================
        private void menuHelpSu_Click(object sender, EventArgs e)
        {
            FrmHelpSu FormHelpSu = new FrmHelpSu();
            string DescrizionePgrm = "";

            DescrizionePgrm += "Il programma Filter ha anche funzioni di codifica e decodifica Morse. ";

            FormHelpSu.DescrizionePgrm = DescrizionePgrm;
            FormHelpSu.Show();
        }
        //==================================================
        private void menuStrumentiDefaultOpzCW_Click(object sender, EventArgs e)
        {
            MOD_OpzCW.MettiOpzioniDiDefault();
        }
        //==================================================
        private void menuStrumentiOpzioni_Click(object sender, EventArgs e)
        {
            // A visible grid is docked to Fill and brought to the front, so it covers the text
            // boxes and the picture until it is toggled off.
            propGridCW.Visible = !propGridCW.Visible;
            //
            if (propGridCW.Visible)
            {
                propGridCW.Enabled = true;
                propGridCW.Dock = DockStyle.Fill;
                propGridCW.BringToFront();
                propGridCW.Focus();
            }
            else
            {
                propGridCW.Enabled = false;
                propGridCW.Dock = DockStyle.None;
                // Focus returns to the form so its key handling applies again.
                this.Focus();
            }
            //
            menuStrumentiOpzioni.Checked = propGridCW.Visible;
        }
        //==================================================
        private void menuVediOscilloscopioDiagno_Click(object sender, EventArgs e)
        {
            menuVediOscilloscopioDiagno.Checked = !menuVediOscilloscopioDiagno.Checked;
        }
        //==================================================
        private void menuVediOscilloscopioLivelli_Click(object sender, EventArgs e)
        {
            menuVediOscilloscopioLivelli.Checked = !menuVediOscilloscopioLivelli.Checked;
        }
        //==================================================
        private void menuVediRuotaPannelli_Click(object sender, EventArgs e)
        {
            W11_RuotaPannelli(ref tBoxRx, ref tBoxTx, ref PicBGraf);
        }
        // ==================================================
        private void menuVediSfondoChiaro_Click(object sender, EventArgs e)
        {
            // The check mark is toggled on its own; the colors are switched by inverting whatever
            // each one currently is.
            menuVediSfondoChiaro.Checked = !menuVediSfondoChiaro.Checked;

            PicBGraf.BackColor = GT_GRAF.RendiColoreInverso(PicBGraf.BackColor);

            tBoxRx.ForeColor = GT_GRAF.RendiColoreInverso(tBoxRx.ForeColor);
            tBoxRx.BackColor = GT_GRAF.RendiColoreInverso(tBoxRx.BackColor);

            tBoxTx.ForeColor = GT_GRAF.RendiColoreInverso(tBoxTx.ForeColor);
            tBoxTx.BackColor = GT_GRAF.RendiColoreInverso(tBoxTx.BackColor);
        }
        //==================================================
        private void tBoxTx_KeyPress(object sender, KeyPressEventArgs e)
        {           
        }
        //==================================================
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls and menus, sets KeyPreview so the form receives key events first,
        /// and wires the Load, SizeChanged, KeyDown, KeyPress and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.PicBGraf = new System.Windows.Forms.PictureBox();
            this.staStrip = new System.Windows.Forms.StatusStrip();
            this.staStripProgBar = new System.Windows.Forms.ToolStripProgressBar();
            this.staStripLed = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStripLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStr = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediRuotaPannelli = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediOscilloscopioDiagno = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediOscilloscopioLivelli = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrumentiOpzioni = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrumentiDefaultOpzCW = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSu = new System.Windows.Forms.ToolStripMenuItem();
            this.propGridCW = new System.Windows.Forms.PropertyGrid();
            this.tBoxRx = new System.Windows.Forms.TextBox();
            this.tBoxTx = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).BeginInit();
            this.staStrip.SuspendLayout();
            this.menuStr.SuspendLayout();
            this.SuspendLayout();
            // 
            // PicBGraf
            // 
            this.PicBGraf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(0)))));
            this.PicBGraf.Location = new System.Drawing.Point(3, 312);
            this.PicBGraf.Name = "PicBGraf";
            this.PicBGraf.Size = new System.Drawing.Size(690, 140);
            this.PicBGraf.TabIndex = 0;
            this.PicBGraf.TabStop = false;
            // 
            // staStrip
            // 
            this.staStrip.BackColor = System.Drawing.Color.LightGray;
            this.staStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.staStripProgBar,
            this.staStripLed,
            this.staStripLbl,
            this.toolStripStatusLabel1});
            this.staStrip.Location = new System.Drawing.Point(0, 455);
            this.staStrip.Name = "staStrip";
            this.staStrip.Size = new System.Drawing.Size(695, 22);
            this.staStrip.TabIndex = 1;
            // 
            // staStripProgBar
            // 
            this.staStripProgBar.BackColor = System.Drawing.Color.DarkGray;
            this.staStripProgBar.ForeColor = System.Drawing.Color.Gold;
            this.staStripProgBar.Name = "staStripProgBar";
            this.staStripProgBar.Size = new System.Drawing.Size(200, 16);
            // 
            // staStripLed
            // 
            this.staStripLed.BackColor = System.Drawing.Color.LightGray;
            this.staStripLed.Name = "staStripLed";
            this.staStripLed.Size = new System.Drawing.Size(16, 17);
            this.staStripLed.Text = "   ";
            // 
            // staStripLbl
            // 
            this.staStripLbl.AutoSize = false;
            this.staStripLbl.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.staStripLbl.ForeColor = System.Drawing.Color.Black;
            this.staStripLbl.Name = "staStripLbl";
            this.staStripLbl.Size = new System.Drawing.Size(525, 17);
            this.staStripLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 0);
            // 
            // menuStr
            // 
            this.menuStr.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuVedi,
            this.menuStrumenti,
            this.menuHelp});
            this.menuStr.Location = new System.Drawing.Point(0, 0);
            this.menuStr.Name = "menuStr";
            this.menuStr.Size = new System.Drawing.Size(695, 24);
            this.menuStr.TabIndex = 3;
            this.menuStr.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileEsci});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // menuFileEsci
            // 
            this.menuFileEsci.Name = "menuFileEsci";
            this.menuFileEsci.ShortcutKeyDisplayString = "Escape";
            this.menuFileEsci.Size = new System.Drawing.Size(137, 22);
            this.menuFileEsci.Text = "&Esci";
            this.menuFileEsci.Click += new System.EventHandler(this.menuFileEsci_Click);
            // 
            // menuVedi
            // 
            this.menuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVediRuotaPannelli,
            this.menuVediSfondoChiaro,
            this.menuVediOscilloscopioDiagno,
            this.menuVediOscilloscopioLivelli});
            this.menuVedi.Name = "menuVedi";
            this.menuVedi.Size = new System.Drawing.Size(41, 20);
            this.menuVedi.Text = "&Vedi";
            // 
            // menuVediRuotaPannelli
            // 
            this.menuVediRuotaPannelli.Name = "menuVediRuotaPannelli";
            this.menuVediRuotaPannelli.ShortcutKeyDisplayString = "Tab";
            this.menuVediRuotaPannelli.Size = new System.Drawing.Size(279, 22);
            this.menuVediRuotaPannelli.Text = "Ruota i pannelli";
            this.menuVediRuotaPannelli.Click += new System.EventHandler(this.menuVediRuotaPannelli_Click);
            // 
            // menuVediSfondoChiaro
            // 
            this.menuVediSfondoChiaro.Name = "menuVediSfondoChiaro";
            this.menuVediSfondoChiaro.ShortcutKeyDisplayString = "";
            this.menuVediSfondoChiaro.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.menuVediSfondoChiaro.Size = new System.Drawing.Size(279, 22);
            this.menuVediSfondoChiaro.Text = "&Sfondo chiaro";
            this.menuVediSfondoChiaro.Click += new System.EventHandler(this.menuVediSfondoChiaro_Click);
            // 
            // menuVediOscilloscopioDiagno
            // 
            this.menuVediOscilloscopioDiagno.Name = "menuVediOscilloscopioDiagno";
            this.menuVediOscilloscopioDiagno.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt)));
            this.menuVediOscilloscopioDiagno.Size = new System.Drawing.Size(279, 22);
            this.menuVediOscilloscopioDiagno.Text = "Oscilloscopio diagnostica";
            this.menuVediOscilloscopioDiagno.Click += new System.EventHandler(this.menuVediOscilloscopioDiagno_Click);
            // 
            // menuVediOscilloscopioLivelli
            // 
            this.menuVediOscilloscopioLivelli.Name = "menuVediOscilloscopioLivelli";
            this.menuVediOscilloscopioLivelli.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.menuVediOscilloscopioLivelli.Size = new System.Drawing.Size(279, 22);
            this.menuVediOscilloscopioLivelli.Text = "Oscilloscopio livelli";
            this.menuVediOscilloscopioLivelli.Click += new System.EventHandler(this.menuVediOscilloscopioLivelli_Click);
            // 
            // menuStrumenti
            // 
            this.menuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.menuStrumentiOpzioni,
            this.toolStripMenuItem2,
            this.menuStrumentiDefaultOpzCW});
            this.menuStrumenti.Name = "menuStrumenti";
            this.menuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.menuStrumenti.Text = "&Strumenti";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            // 
            // menuStrumentiOpzioni
            // 
            this.menuStrumentiOpzioni.Name = "menuStrumentiOpzioni";
            this.menuStrumentiOpzioni.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.menuStrumentiOpzioni.Size = new System.Drawing.Size(208, 22);
            this.menuStrumentiOpzioni.Text = "&Opzioni";
            this.menuStrumentiOpzioni.Click += new System.EventHandler(this.menuStrumentiOpzioni_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(205, 6);
            // 
            // menuStrumentiDefaultOpzCW
            // 
            this.menuStrumentiDefaultOpzCW.Name = "menuStrumentiDefaultOpzCW";
            this.menuStrumentiDefaultOpzCW.Size = new System.Drawing.Size(208, 22);
            this.menuStrumentiDefaultOpzCW.Text = "Metti default opzioni filtri";
            this.menuStrumentiDefaultOpzCW.Click += new System.EventHandler(this.menuStrumentiDefaultOpzCW_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpHelp,
            this.menuHelpSu});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(24, 20);
            this.menuHelp.Text = "&?";
            // 
            // menuHelpHelp
            // 
            this.menuHelpHelp.Name = "menuHelpHelp";
            this.menuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuHelpHelp.Size = new System.Drawing.Size(236, 22);
            this.menuHelpHelp.Text = "&Help";
            this.menuHelpHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
            // 
            // menuHelpSu
            // 
            this.menuHelpSu.Name = "menuHelpSu";
            this.menuHelpSu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift)));
            this.menuHelpSu.Size = new System.Drawing.Size(236, 22);
            this.menuHelpSu.Text = "Sul programma...";
            this.menuHelpSu.Click += new System.EventHandler(this.menuHelpSu_Click);
            // 
            // propGridCW
            // 
            this.propGridCW.Location = new System.Drawing.Point(0, 322);
            this.propGridCW.Name = "propGridCW";
            this.propGridCW.Size = new System.Drawing.Size(130, 130);
            this.propGridCW.TabIndex = 4;
            this.propGridCW.ViewBackColor = System.Drawing.Color.PaleTurquoise;
            this.propGridCW.Visible = false;
            // 
            // tBoxRx
            // 
            this.tBoxRx.BackColor = System.Drawing.Color.Black;
            this.tBoxRx.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tBoxRx.ForeColor = System.Drawing.Color.Ivory;
            this.tBoxRx.Location = new System.Drawing.Point(0, 27);
            this.tBoxRx.Multiline = true;
            this.tBoxRx.Name = "tBoxRx";
            this.tBoxRx.ReadOnly = true;
            this.tBoxRx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tBoxRx.Size = new System.Drawing.Size(693, 175);
            this.tBoxRx.TabIndex = 5;
            // 
            // tBoxTx
            // 
            this.tBoxTx.BackColor = System.Drawing.Color.Navy;
            this.tBoxTx.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tBoxTx.ForeColor = System.Drawing.Color.Yellow;
            this.tBoxTx.Location = new System.Drawing.Point(1, 198);
            this.tBoxTx.Multiline = true;
            this.tBoxTx.Name = "tBoxTx";
            this.tBoxTx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tBoxTx.Size = new System.Drawing.Size(693, 118);
            this.tBoxTx.TabIndex = 6;
            this.tBoxTx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tBoxTx_KeyPress);
            // 
            // FrmMorse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(695, 477);
            this.Controls.Add(this.tBoxTx);
            this.Controls.Add(this.tBoxRx);
            this.Controls.Add(this.propGridCW);
            this.Controls.Add(this.staStrip);
            this.Controls.Add(this.menuStr);
            this.Controls.Add(this.PicBGraf);
            this.ForeColor = System.Drawing.Color.Navy;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStr;
            this.Name = "FrmMorse";
            this.Text = "Filter - MORSE - DECODIFICA CW";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMorse_FormClosing);
            this.Load += new System.EventHandler(this.FrmMorse_Load);
            this.SizeChanged += new System.EventHandler(this.FrmMorse_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMorse_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmMorse_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).EndInit();
            this.staStrip.ResumeLayout(false);
            this.staStrip.PerformLayout();
            this.menuStr.ResumeLayout(false);
            this.menuStr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
