namespace GT_NS_FRMTESTO
{
    partial class GT_Frm_Testo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.tBoxTesto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(0)))));
            this.tBoxTesto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tBoxTesto.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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

        #endregion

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
    }
}
