/*
 * A window that shows a text string in a multiline text box, for reading or, when ReadOnly is
 * false, for editing and saving. Callers set the public properties before showing the form,
 * because the Load handler applies word wrap, read-only mode, text and title once. Search is
 * case-insensitive: Cerca asks for a term and runs the first search, and Continua ricerca repeats
 * it from the current selection, using the caret position as shared state. The help menu opens
 * another instance of this same form that shows the key list. The font size follows the window
 * state on every resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace GT_NS_FRMTESTO
{
    public class GT_Frm_Testo : Form
    {
        // *******************************************************************************
        // DATI
        // *******************************************************************************
        private const string CRLF = "\r\n";
        /// <summary>
        /// Opaque dark green, the same colour InitializeComponent gives the text box.
        /// </summary>
        private Color MOD_ColoreSfondo = Color.FromArgb(255, 0, 32, 0);
        private float MOD_FontSizeLarge = 12;
        private float MOD_FontSizeNorm = 12;
        private FontStyle MOD_StileFont;
        /// <summary>
        /// When set, the save goes to this path instead of the generated name.
        /// </summary>
        private string MOD_NomeFileSalva;
        private bool MOD_ReadOnly = true;
        private string MOD_Titolo = "Frm_Testo";
        private string MOD_Testo;
        private bool MOD_TBoxWordWrap = true;
        /// <summary>
        /// Search term kept in lowercase, null until the first search.
        /// </summary>
        private string MOD_W14_TestoCercato;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileEsci;
        private System.Windows.Forms.TextBox tBoxTesto;
        private System.Windows.Forms.ToolStripMenuItem menuFileSalva;
        private System.Windows.Forms.ToolStripMenuItem menuStrumenti;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiCerca;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiContinuaRicerca;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpHelp;

        // *******************************************************************************
        // PUBLIC PROPERTY
        // *******************************************************************************
        public System.Drawing.Color ColoreSfondo
        {
            get { return MOD_ColoreSfondo; }
            set
            {
                // A fully transparent colour is ignored and the current colour is kept.
                if (value.A == 0) return;
                MOD_ColoreSfondo = value;
                if (tBoxTesto.BackColor != this.ColoreSfondo)
                {
                    tBoxTesto.BackColor = this.ColoreSfondo;
                    tBoxTesto.Refresh();
                }
            }
        }
        public float FontSizeLarge { get { return MOD_FontSizeLarge; } set { MOD_FontSizeLarge = value; } }
        public float FontSizeNorm { get { return MOD_FontSizeNorm; } set { MOD_FontSizeNorm = value; } }
        public FontStyle StileFont { get { return MOD_StileFont; } set { MOD_StileFont = value; } }
        public string NomeFileSalva { get { return MOD_NomeFileSalva; } set { MOD_NomeFileSalva = value; } }
        public bool ReadOnly { get { return MOD_ReadOnly; } set { MOD_ReadOnly = value; } }
        public string Testo { get { return MOD_Testo; } set { MOD_Testo = value; } }
        public string Titolo { get { return MOD_Titolo; } set { MOD_Titolo = value; } }
        public bool TBoxWordWrap { get { return MOD_TBoxWordWrap; } set { MOD_TBoxWordWrap = value; } }

        // *******************************************************************************
        // PUBLIC METODI
        // *******************************************************************************
        public GT_Frm_Testo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-shows Testo after the caller has changed it while the form is open.
        /// </summary>
        public void Modifica_Testo()
        {
            W12_MostraTesto();
        }

        // *******************************************************************************
        // METODI PRIVATI
        // *******************************************************************************
        private void W11_ScriviTestoSuFile()
        {
            // Text longer than the box's MaxLength, 10,000,000 characters, is not written at all.
            if (tBoxTesto.Text.Length > tBoxTesto.MaxLength) return;
            string FilePath = W11A_RendiNomeFileTxt();
            if (!string.IsNullOrEmpty(this.MOD_NomeFileSalva)) FilePath = MOD_NomeFileSalva;

            // Overwrites any existing file, using the system default ANSI encoding.
            StreamWriter writer = new StreamWriter(FilePath, false, System.Text.Encoding.Default, 32768);
            writer.Write(tBoxTesto.Text);
            writer.Close();
            writer.Dispose();
        }
        private string W11A_RendiNomeFileTxt()
        {
            string RetVal = System.Windows.Forms.Application.ExecutablePath;
            // The name is the executable path without its extension, then "_", the window title, a
            // timestamp down to milliseconds, and ".txt". The file is written next to the program.
            string Suffix = "_" + this.Text + "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + ".txt";
            RetVal = Path.ChangeExtension(RetVal, null) + Suffix;
            return (RetVal);
        }
        private void W12_MostraTesto()
        {
            this.tBoxTesto.Text = Testo;
            // The caret goes to the start, so the first search begins at offset 0.
            tBoxTesto.SelectionLength = 0;
            tBoxTesto.SelectionStart = 0;
            tBoxTesto.ScrollToCaret();
        }
        private void W13_Imposta_MOD_W14_TestoCercato()
        {
            string RetVal = Microsoft.VisualBasic.Interaction.InputBox("Inserisci il testo da cercare (NO case sensitive)", "RICERCA TESTO", "", -1, -1);
            // InputBox also returns an empty string on Cancel; in that case the previous search
            // term is kept and the search repeats it.
            if (RetVal == "") return;
            MOD_W14_TestoCercato = RetVal.ToLower();
        }
        private void W14_CercaTesto()
        {
            if (MOD_W14_TestoCercato == null) return;
            if (MOD_W14_TestoCercato == "") return;

            int PosizioneTesto;
            // With the caret at the start and nothing selected, the search includes offset 0;
            // otherwise it starts one character past the selection start, so the match just found
            // is skipped.
            if (tBoxTesto.SelectionStart == 0 && tBoxTesto.SelectionLength == 0)
            {
                PosizioneTesto = tBoxTesto.Text.ToLower().IndexOf(MOD_W14_TestoCercato, tBoxTesto.SelectionStart);
            }
            else
            if (tBoxTesto.SelectionStart < tBoxTesto.TextLength)
            {
                PosizioneTesto = tBoxTesto.Text.ToLower().IndexOf(MOD_W14_TestoCercato, tBoxTesto.SelectionStart + 1);
            }
            else
                PosizioneTesto = -9999999;  // In modo da dare un messaggio di non trovato subito!

            if (PosizioneTesto < 0)
            {
                // The caret is reset to 0, so the next search starts again from the top.
                tBoxTesto.SelectionLength = 0;
                tBoxTesto.SelectionStart = 0;
                MessageBox.Show("IL TESTO CERCATO \r\n" + MOD_W14_TestoCercato + "\r\nNON È STATO TROVATO.\r\nUna nuova ricerca ripartirà dall'inizio.", "RICERCA TESTO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Selects the match; both sides were lowercased, so the offsets match the original
            // text.
            tBoxTesto.SelectionLength = MOD_W14_TestoCercato.Length;
            tBoxTesto.SelectionStart = PosizioneTesto;
            tBoxTesto.ScrollToCaret();
        }
        private string W15_RendiTestoHelpSuHelp()
        {
            string RetVal = "";
            RetVal = RetVal + "Uso di Frm_Testo, minilettore di file di testo:" + CRLF + CRLF;
            RetVal = RetVal + "PG UP e PG DOWN    si sposta indietro e avanti nel testo (una pagina)" + CRLF;
            RetVal = RetVal + "CSR UP e CSR DOWN  si sposta indietro e avanti nel testo (una riga)" + CRLF;
            RetVal = RetVal + "Ctrl + F3          cerca una stringa (da indicare)" + CRLF;
            RetVal = RetVal + "F3                 continua a cercare la stessa stringa" + CRLF;
            RetVal = RetVal + "Crtl + S           salva il testo, se modificabile" + CRLF;
            RetVal = RetVal + "Crtl + Inizio      va all'inizio del testo" + CRLF;
            RetVal = RetVal + "Crtl + Fine        va alla fine del testo" + CRLF;
            RetVal = RetVal + "Ctrl + C           copia il testo selezionato" + CRLF;
            RetVal = RetVal + "Ctrl + V           inserisce il testo da clipboard (solo se modificabile)" + CRLF + CRLF;
            RetVal = RetVal + "Esc                chiude questa finestra" + CRLF + CRLF;
            return (RetVal);
        }
        /// <summary>
        /// Uses FontSizeLarge when maximized and FontSizeNorm otherwise, and keeps the current font
        /// family. Both sizes default to 12, so nothing changes unless a caller sets them.
        /// </summary>
        private void W16_RedimFontTesto()
        {
            Font OldFont;
            Font NewFont;
            if (WindowState == FormWindowState.Maximized)
            {
                OldFont = (Font)(tBoxTesto.Font.Clone());
                NewFont = new Font(OldFont.Name, this.FontSizeLarge, this.StileFont);
                tBoxTesto.Font = (Font)NewFont.Clone();
                return;
            }
            Font font2 = new Font(((Font)(tBoxTesto.Font.Clone())).Name, this.FontSizeNorm, this.StileFont);
            tBoxTesto.Font = (Font)font2.Clone();
        }

        // *******************************************************************************
        // GESTIONE EVENTI
        // *******************************************************************************
        private void GT_Frm_Testo_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        private void GT_Frm_Testo_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even when the text box has focus.
            if (e.KeyCode == Keys.Escape)  menuFileEsci_Click(sender, (EventArgs)e); // QUI ESCAPE CHIUDE
        }
        private void GT_Frm_Testo_Load(object sender, EventArgs e)
        {
            // Word wrap is only switched off, never on. Without wrap, a horizontal scroll bar is
            // added.
            if (TBoxWordWrap == false)
            {
                tBoxTesto.WordWrap = TBoxWordWrap;
                tBoxTesto.ScrollBars = ScrollBars.Both;
            }
            tBoxTesto.ReadOnly = ReadOnly;
            // Read-only mode disables Salva, so Ctrl+S does nothing.
            if (tBoxTesto.ReadOnly == true)
            {
                menuFileSalva.Enabled = false;
            }
            W12_MostraTesto();
            this.Text = Titolo;

            W16_RedimFontTesto();
        }
        private void GT_Frm_Testo_Resize(object sender, EventArgs e)
        {
            W16_RedimFontTesto();
        }
        private void menuFileEsci_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void menuFileSalva_Click(object sender, EventArgs e)
        {
            W11_ScriviTestoSuFile();
        }
        /// <summary>
        /// The help window is a separate, non-modal instance. Its own Load applies its ReadOnly
        /// property, which is true by default.
        /// </summary>
        private void menuHelpHelp_Click(object sender, EventArgs e)
        {
            string TestoHelp = W15_RendiTestoHelpSuHelp();
            GT_Frm_Testo F2 = new GT_Frm_Testo();
            F2.StartPosition = FormStartPosition.CenterScreen;
            F2.Testo = TestoHelp;
            F2.tBoxTesto.BackColor = Color.FromArgb(32, 24, 0);
            F2.tBoxTesto.ReadOnly = true;
            F2.Show();
        }
        private void menuStrumentiCerca_Click(object sender, EventArgs e)
        {
            W13_Imposta_MOD_W14_TestoCercato();
            W14_CercaTesto();
        }
        private void menuStrumentiContinuaRicerca_Click(object sender, EventArgs e)
        {
            W14_CercaTesto();
        }

        // *******************************************************************************
        // *******************************************************************************
        //    SETUP WINDOWS FORM
        // *******************************************************************************
        // *******************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// KeyPreview is set here, and the Escape handling in KeyDown depends on it. The text box
        /// fills the form below the menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSalva = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiCerca = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiContinuaRicerca = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tBoxTesto = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuStrumenti,
            this.menuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(829, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileEsci,
            this.menuFileSalva});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // menuFileEsci
            // 
            this.menuFileEsci.Name = "menuFileEsci";
            this.menuFileEsci.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.menuFileEsci.Size = new System.Drawing.Size(150, 22);
            this.menuFileEsci.Text = "&Esci";
            this.menuFileEsci.Click += new System.EventHandler(this.menuFileEsci_Click);
            // 
            // menuFileSalva
            // 
            this.menuFileSalva.Name = "menuFileSalva";
            this.menuFileSalva.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuFileSalva.Size = new System.Drawing.Size(150, 22);
            this.menuFileSalva.Text = "&Salva";
            this.menuFileSalva.Click += new System.EventHandler(this.menuFileSalva_Click);
            // 
            // menuStrumenti
            // 
            this.menuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStrumentiCerca,
            this.menuStrumentiContinuaRicerca});
            this.menuStrumenti.Name = "menuStrumenti";
            this.menuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.menuStrumenti.Text = "&Strumenti";
            // 
            // menuStrumentiCerca
            // 
            this.menuStrumentiCerca.Name = "menuStrumentiCerca";
            this.menuStrumentiCerca.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.menuStrumentiCerca.Size = new System.Drawing.Size(180, 22);
            this.menuStrumentiCerca.Text = "&Cerca";
            this.menuStrumentiCerca.Click += new System.EventHandler(this.menuStrumentiCerca_Click);
            // 
            // menuStrumentiContinuaRicerca
            // 
            this.menuStrumentiContinuaRicerca.Name = "menuStrumentiContinuaRicerca";
            this.menuStrumentiContinuaRicerca.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.menuStrumentiContinuaRicerca.Size = new System.Drawing.Size(180, 22);
            this.menuStrumentiContinuaRicerca.Text = "Continua ricerca";
            this.menuStrumentiContinuaRicerca.Click += new System.EventHandler(this.menuStrumentiContinuaRicerca_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpHelp});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(24, 20);
            this.menuHelp.Text = "&?";
            // 
            // menuHelpHelp
            // 
            this.menuHelpHelp.Name = "menuHelpHelp";
            this.menuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuHelpHelp.Size = new System.Drawing.Size(118, 22);
            this.menuHelpHelp.Text = "&Help";
            this.menuHelpHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
            // 
            // tBoxTesto
            // 
            this.tBoxTesto.BackColor = System.Drawing.Color.FromArgb(0, 32, 0);
            this.tBoxTesto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tBoxTesto.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tBoxTesto.ForeColor = System.Drawing.Color.Ivory;
            this.tBoxTesto.Location = new System.Drawing.Point(0, 24);
            this.tBoxTesto.MaxLength = 10000000;
            this.tBoxTesto.Multiline = true;
            this.tBoxTesto.Name = "tBoxTesto";
            this.tBoxTesto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tBoxTesto.Size = new System.Drawing.Size(829, 437);
            this.tBoxTesto.TabIndex = 1;
            // 
            // GT_Frm_Testo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(829, 461);
            this.Controls.Add(this.tBoxTesto);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "GT_Frm_Testo";
            this.Text = "GT_Frm_Testo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GT_Frm_Testo_FormClosing);
            this.Load += new System.EventHandler(this.GT_Frm_Testo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GT_Frm_Testo_KeyDown);
            this.Resize += new System.EventHandler(this.GT_Frm_Testo_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
