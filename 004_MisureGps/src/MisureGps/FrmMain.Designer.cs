namespace MisureGps
{
     partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PicBoxGraph = new System.Windows.Forms.PictureBox();
            this.menuBar = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileResetSeriale = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiOpzioni = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiDatiRaccolti = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiGrafCont = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiResetCompleto = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiBloccaReset = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediAlternaTestoGrafico = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediCambiaColoreGrafico = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSu = new System.Windows.Forms.ToolStripMenuItem();
            this.PortaSeriale = new System.IO.Ports.SerialPort(this.components);
            this.propGridMain = new System.Windows.Forms.PropertyGrid();
            this.txtDati = new System.Windows.Forms.TextBox();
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
            this.PicBoxGraph.Size = new System.Drawing.Size(1008, 542);
            this.PicBoxGraph.TabIndex = 0;
            this.PicBoxGraph.TabStop = false;
            this.PicBoxGraph.Visible = false;
            this.PicBoxGraph.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PicBoxGraph_MouseDoubleClick);
            this.PicBoxGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBoxGraph_MouseMove);
            // 
            // menuBar
            // 
            this.menuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuStrumenti,
            this.menuVedi,
            this.menuHelp});
            this.menuBar.Location = new System.Drawing.Point(0, 0);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(1008, 24);
            this.menuBar.TabIndex = 1;
            this.menuBar.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileResetSeriale,
            this.menuFileEsci});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // menuFileResetSeriale
            // 
            this.menuFileResetSeriale.Name = "menuFileResetSeriale";
            this.menuFileResetSeriale.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.menuFileResetSeriale.Size = new System.Drawing.Size(189, 22);
            this.menuFileResetSeriale.Text = "Reset Seriale";
            this.menuFileResetSeriale.Click += new System.EventHandler(this.MenuFileResetSeriale_Click);
            // 
            // menuFileEsci
            // 
            this.menuFileEsci.Name = "menuFileEsci";
            this.menuFileEsci.Size = new System.Drawing.Size(189, 22);
            this.menuFileEsci.Text = "&Esci";
            this.menuFileEsci.Click += new System.EventHandler(this.MenuFileEsci_Click);
            // 
            // menuStrumenti
            // 
            this.menuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStrumentiOpzioni,
            this.menuStrumentiDatiRaccolti,
            this.menuStrumentiGrafCont,
            this.menuStrumentiResetCompleto,
            this.menuStrumentiBloccaReset});
            this.menuStrumenti.Name = "menuStrumenti";
            this.menuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.menuStrumenti.Text = "&Strumenti";
            // 
            // menuStrumentiOpzioni
            // 
            this.menuStrumentiOpzioni.Name = "menuStrumentiOpzioni";
            this.menuStrumentiOpzioni.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuStrumentiOpzioni.Size = new System.Drawing.Size(289, 22);
            this.menuStrumentiOpzioni.Text = "&Opzioni";
            this.menuStrumentiOpzioni.Click += new System.EventHandler(this.MenuStrumentiOpzioni_Click);
            // 
            // menuStrumentiDatiRaccolti
            // 
            this.menuStrumentiDatiRaccolti.Name = "menuStrumentiDatiRaccolti";
            this.menuStrumentiDatiRaccolti.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuStrumentiDatiRaccolti.Size = new System.Drawing.Size(289, 22);
            this.menuStrumentiDatiRaccolti.Text = "Dati raccolti, mostra &Storia";
            this.menuStrumentiDatiRaccolti.Click += new System.EventHandler(this.MenuStrumentiDatiRaccolti_Click);
            // 
            // menuStrumentiGrafCont
            // 
            this.menuStrumentiGrafCont.Name = "menuStrumentiGrafCont";
            this.menuStrumentiGrafCont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.menuStrumentiGrafCont.Size = new System.Drawing.Size(289, 22);
            this.menuStrumentiGrafCont.Text = "Grafico continuo dato primario";
            this.menuStrumentiGrafCont.Click += new System.EventHandler(this.MenuStrumentiGrafCont_Click);
            // 
            // menuStrumentiResetCompleto
            // 
            this.menuStrumentiResetCompleto.Name = "menuStrumentiResetCompleto";
            this.menuStrumentiResetCompleto.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.M)));
            this.menuStrumentiResetCompleto.Size = new System.Drawing.Size(289, 22);
            this.menuStrumentiResetCompleto.Text = "Reset completo";
            this.menuStrumentiResetCompleto.Click += new System.EventHandler(this.MenuStrumentiResetCompleto_Click);
            // 
            // menuStrumentiBloccaReset
            // 
            this.menuStrumentiBloccaReset.Name = "menuStrumentiBloccaReset";
            this.menuStrumentiBloccaReset.Size = new System.Drawing.Size(289, 22);
            this.menuStrumentiBloccaReset.Text = "Blocca i reset (anche cambio Opzioni)";
            this.menuStrumentiBloccaReset.Click += new System.EventHandler(this.MenuStrumentiBloccaReset_Click);
            // 
            // menuVedi
            // 
            this.menuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVediAlternaTestoGrafico,
            this.menuVediCambiaColoreGrafico});
            this.menuVedi.Name = "menuVedi";
            this.menuVedi.Size = new System.Drawing.Size(41, 20);
            this.menuVedi.Text = "&Vedi";
            // 
            // menuVediAlternaTestoGrafico
            // 
            this.menuVediAlternaTestoGrafico.Name = "menuVediAlternaTestoGrafico";
            this.menuVediAlternaTestoGrafico.Size = new System.Drawing.Size(242, 22);
            this.menuVediAlternaTestoGrafico.Text = "&Alterna testo e grafico      Tab";
            this.menuVediAlternaTestoGrafico.Click += new System.EventHandler(this.MenuVediAlternaTestoGrafico_Click);
            // 
            // menuVediCambiaColoreGrafico
            // 
            this.menuVediCambiaColoreGrafico.Name = "menuVediCambiaColoreGrafico";
            this.menuVediCambiaColoreGrafico.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuVediCambiaColoreGrafico.Size = new System.Drawing.Size(242, 22);
            this.menuVediCambiaColoreGrafico.Text = "Cambia colore grafico";
            this.menuVediCambiaColoreGrafico.Click += new System.EventHandler(this.MenuVediCambiaColoreGrafico_Click);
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
            this.menuHelpHelp.Size = new System.Drawing.Size(227, 22);
            this.menuHelpHelp.Text = "Help";
            this.menuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelp_Click);
            // 
            // menuHelpSu
            // 
            this.menuHelpSu.Name = "menuHelpSu";
            this.menuHelpSu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift)));
            this.menuHelpSu.Size = new System.Drawing.Size(227, 22);
            this.menuHelpSu.Text = "Sul programma";
            this.menuHelpSu.Click += new System.EventHandler(this.MenuHelpSu_Click);
            // 
            // propGridMain
            // 
            this.propGridMain.Location = new System.Drawing.Point(0, 24);
            this.propGridMain.Name = "propGridMain";
            this.propGridMain.Size = new System.Drawing.Size(130, 130);
            this.propGridMain.TabIndex = 2;
            this.propGridMain.Visible = false;
            // 
            // txtDati
            // 
            this.txtDati.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.txtDati.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDati.ForeColor = System.Drawing.Color.White;
            this.txtDati.Location = new System.Drawing.Point(0, 160);
            this.txtDati.Multiline = true;
            this.txtDati.Name = "txtDati";
            this.txtDati.ReadOnly = true;
            this.txtDati.Size = new System.Drawing.Size(130, 96);
            this.txtDati.TabIndex = 3;
            this.txtDati.TabStop = false;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(1008, 566);
            this.Controls.Add(this.txtDati);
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
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileEsci;
        private System.IO.Ports.SerialPort PortaSeriale;
        private System.Windows.Forms.ToolStripMenuItem menuFileResetSeriale;
        private System.Windows.Forms.ToolStripMenuItem menuStrumenti;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiOpzioni;
        private System.Windows.Forms.PropertyGrid propGridMain;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiDatiRaccolti;
		private System.Windows.Forms.ToolStripMenuItem menuStrumentiGrafCont;
		private System.Windows.Forms.ToolStripMenuItem menuStrumentiResetCompleto;
		private System.Windows.Forms.ToolStripMenuItem menuStrumentiBloccaReset;
		private System.Windows.Forms.TextBox txtDati;
		private System.Windows.Forms.ToolStripMenuItem menuVedi;
		private System.Windows.Forms.ToolStripMenuItem menuVediAlternaTestoGrafico;
		private System.Windows.Forms.ToolStripMenuItem menuVediCambiaColoreGrafico;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuHelpSu;
		private System.Windows.Forms.ToolStripMenuItem menuHelpHelp;
	}
}
