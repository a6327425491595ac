namespace MisureAVW {
    partial class FrmMain {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulisce le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.PicBoxGraph = new System.Windows.Forms.PictureBox();
            this.menuBar = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileResetSeriale = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiOpzioni = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiDatiRaccolti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiGrafCont = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiStimaICC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiResetCompleto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiBloccaReset = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediCambiaColoreGrafico = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediAlternaTestoGrafico = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelpSu = new System.Windows.Forms.ToolStripMenuItem();
            this.PortaSeriale = new System.IO.Ports.SerialPort(this.components);
            this.TmrRichSeriale = new System.Windows.Forms.Timer(this.components);
            this.propGridMain = new System.Windows.Forms.PropertyGrid();
            this.TxtDati = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxGraph)).BeginInit();
            this.menuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // PicBoxGraph
            // 
            this.PicBoxGraph.BackColor = System.Drawing.Color.Black;
            this.PicBoxGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicBoxGraph.Location = new System.Drawing.Point(0, 24);
            this.PicBoxGraph.Name = "PicBoxGraph";
            this.PicBoxGraph.Size = new System.Drawing.Size(907, 405);
            this.PicBoxGraph.TabIndex = 0;
            this.PicBoxGraph.TabStop = false;
            this.PicBoxGraph.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PicBoxGraph_MouseDoubleClick);
            this.PicBoxGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBoxGraph_MouseMove);
            // 
            // menuBar
            // 
            this.menuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuStrumenti,
            this.MenuVedi,
            this.MenuHelp});
            this.menuBar.Location = new System.Drawing.Point(0, 0);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(907, 24);
            this.menuBar.TabIndex = 1;
            this.menuBar.Text = "menuStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFileResetSeriale,
            this.MenuFileEsci});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(37, 20);
            this.MenuFile.Text = "&File";
            // 
            // MenuFileResetSeriale
            // 
            this.MenuFileResetSeriale.Name = "MenuFileResetSeriale";
            this.MenuFileResetSeriale.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.MenuFileResetSeriale.Size = new System.Drawing.Size(188, 22);
            this.MenuFileResetSeriale.Text = "Reset Seriale";
            this.MenuFileResetSeriale.Click += new System.EventHandler(this.MenuFileResetSeriale_Click);
            // 
            // MenuFileEsci
            // 
            this.MenuFileEsci.Name = "MenuFileEsci";
            this.MenuFileEsci.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.MenuFileEsci.Size = new System.Drawing.Size(188, 22);
            this.MenuFileEsci.Text = "&Esci";
            this.MenuFileEsci.Click += new System.EventHandler(this.MenuFileEsci_Click);
            // 
            // MenuStrumenti
            // 
            this.MenuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStrumentiOpzioni,
            this.MenuStrumentiDatiRaccolti,
            this.MenuStrumentiGrafCont,
            this.MenuStrumentiStimaICC,
            this.MenuStrumentiResetCompleto,
            this.MenuStrumentiBloccaReset});
            this.MenuStrumenti.Name = "MenuStrumenti";
            this.MenuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.MenuStrumenti.Text = "&Strumenti";
            // 
            // MenuStrumentiOpzioni
            // 
            this.MenuStrumentiOpzioni.Name = "MenuStrumentiOpzioni";
            this.MenuStrumentiOpzioni.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.MenuStrumentiOpzioni.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiOpzioni.Text = "&Opzioni";
            this.MenuStrumentiOpzioni.Click += new System.EventHandler(this.MenuStrumentiOpzioni_Click);
            // 
            // MenuStrumentiDatiRaccolti
            // 
            this.MenuStrumentiDatiRaccolti.Name = "MenuStrumentiDatiRaccolti";
            this.MenuStrumentiDatiRaccolti.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.MenuStrumentiDatiRaccolti.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiDatiRaccolti.Text = "Dati raccolti, mostra &Storia";
            this.MenuStrumentiDatiRaccolti.Click += new System.EventHandler(this.MenuStrumentiDatiRaccolti_Click);
            // 
            // MenuStrumentiGrafCont
            // 
            this.MenuStrumentiGrafCont.Name = "MenuStrumentiGrafCont";
            this.MenuStrumentiGrafCont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.MenuStrumentiGrafCont.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiGrafCont.Text = "Grafico continuo, sempre aggiornato";
            this.MenuStrumentiGrafCont.Click += new System.EventHandler(this.MenuStrumentiGrafCont_Click);
            // 
            // MenuStrumentiStimaICC
            // 
            this.MenuStrumentiStimaICC.Name = "MenuStrumentiStimaICC";
            this.MenuStrumentiStimaICC.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.MenuStrumentiStimaICC.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiStimaICC.Text = "Stima corrente di cortocircuito (Icc)";
            this.MenuStrumentiStimaICC.Click += new System.EventHandler(this.MenuStrumentiStimaICC_Click);
            // 
            // MenuStrumentiResetCompleto
            // 
            this.MenuStrumentiResetCompleto.Name = "MenuStrumentiResetCompleto";
            this.MenuStrumentiResetCompleto.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            this.MenuStrumentiResetCompleto.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiResetCompleto.Text = "Reset completo";
            this.MenuStrumentiResetCompleto.Click += new System.EventHandler(this.MenuStrumentiResetCompleto_Click);
            // 
            // MenuStrumentiBloccaReset
            // 
            this.MenuStrumentiBloccaReset.Name = "MenuStrumentiBloccaReset";
            this.MenuStrumentiBloccaReset.Size = new System.Drawing.Size(319, 22);
            this.MenuStrumentiBloccaReset.Text = "Blocca i reset (anche cambio Opzioni)";
            this.MenuStrumentiBloccaReset.Click += new System.EventHandler(this.MenuStrumentiBloccaReset_Click);
            // 
            // MenuVedi
            // 
            this.MenuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuVediCambiaColoreGrafico,
            this.MenuVediAlternaTestoGrafico});
            this.MenuVedi.Name = "MenuVedi";
            this.MenuVedi.Size = new System.Drawing.Size(41, 20);
            this.MenuVedi.Text = "&Vedi";
            // 
            // MenuVediCambiaColoreGrafico
            // 
            this.MenuVediCambiaColoreGrafico.Name = "MenuVediCambiaColoreGrafico";
            this.MenuVediCambiaColoreGrafico.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.MenuVediCambiaColoreGrafico.Size = new System.Drawing.Size(241, 22);
            this.MenuVediCambiaColoreGrafico.Text = "Cambia colore grafico";
            this.MenuVediCambiaColoreGrafico.Click += new System.EventHandler(this.MenuVediCambiaColoreGrafico_Click);
            // 
            // MenuVediAlternaTestoGrafico
            // 
            this.MenuVediAlternaTestoGrafico.Name = "MenuVediAlternaTestoGrafico";
            this.MenuVediAlternaTestoGrafico.ShortcutKeyDisplayString = "Tab";
            this.MenuVediAlternaTestoGrafico.Size = new System.Drawing.Size(241, 22);
            this.MenuVediAlternaTestoGrafico.Text = "Alterna testo e grafico";
            this.MenuVediAlternaTestoGrafico.Click += new System.EventHandler(this.MenuVediAlternaTestoGrafico_Click);
            // 
            // MenuHelp
            // 
            this.MenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelpHelp,
            this.MenuHelpSu});
            this.MenuHelp.Name = "MenuHelp";
            this.MenuHelp.Size = new System.Drawing.Size(24, 20);
            this.MenuHelp.Text = "&?";
            // 
            // MenuHelpHelp
            // 
            this.MenuHelpHelp.Name = "MenuHelpHelp";
            this.MenuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.MenuHelpHelp.Size = new System.Drawing.Size(236, 22);
            this.MenuHelpHelp.Text = "Help";
            this.MenuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelp_Click);
            // 
            // MenuHelpSu
            // 
            this.MenuHelpSu.Name = "MenuHelpSu";
            this.MenuHelpSu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F1)));
            this.MenuHelpSu.Size = new System.Drawing.Size(236, 22);
            this.MenuHelpSu.Text = "Sul programma...";
            this.MenuHelpSu.Click += new System.EventHandler(this.MenuHelpSu_Click);
            // 
            // TmrRichSeriale
            // 
            this.TmrRichSeriale.Interval = 1000;
            this.TmrRichSeriale.Tick += new System.EventHandler(this.TmrRichSeriale_Tick);
            // 
            // propGridMain
            // 
            this.propGridMain.Location = new System.Drawing.Point(0, 24);
            this.propGridMain.Name = "propGridMain";
            this.propGridMain.Size = new System.Drawing.Size(130, 130);
            this.propGridMain.TabIndex = 2;
            this.propGridMain.Visible = false;
            // 
            // TxtDati
            // 
            this.TxtDati.BackColor = System.Drawing.Color.DarkGreen;
            this.TxtDati.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtDati.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.TxtDati.Location = new System.Drawing.Point(0, 160);
            this.TxtDati.Multiline = true;
            this.TxtDati.Name = "TxtDati";
            this.TxtDati.ReadOnly = true;
            this.TxtDati.Size = new System.Drawing.Size(130, 122);
            this.TxtDati.TabIndex = 3;
            this.TxtDati.TabStop = false;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(907, 429);
            this.Controls.Add(this.TxtDati);
            this.Controls.Add(this.propGridMain);
            this.Controls.Add(this.PicBoxGraph);
            this.Controls.Add(this.menuBar);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuBar;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmMain_KeyPress);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxGraph)).EndInit();
            this.menuBar.ResumeLayout(false);
            this.menuBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox PicBoxGraph;
        private System.Windows.Forms.MenuStrip menuBar;
        private System.Windows.Forms.ToolStripMenuItem MenuFile;
        private System.Windows.Forms.ToolStripMenuItem MenuFileEsci;
        private System.IO.Ports.SerialPort PortaSeriale;
        private System.Windows.Forms.Timer TmrRichSeriale;
        private System.Windows.Forms.ToolStripMenuItem MenuFileResetSeriale;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumenti;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiOpzioni;
        private System.Windows.Forms.PropertyGrid propGridMain;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiDatiRaccolti;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiResetCompleto;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiBloccaReset;
        private System.Windows.Forms.ToolStripMenuItem MenuVedi;
        private System.Windows.Forms.ToolStripMenuItem MenuVediCambiaColoreGrafico;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiGrafCont;
        private System.Windows.Forms.ToolStripMenuItem MenuHelp;
        private System.Windows.Forms.ToolStripMenuItem MenuHelpHelp;
        private System.Windows.Forms.ToolStripMenuItem MenuHelpSu;
        private System.Windows.Forms.TextBox TxtDati;
        private System.Windows.Forms.ToolStripMenuItem MenuVediAlternaTestoGrafico;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiStimaICC;
    }
}
