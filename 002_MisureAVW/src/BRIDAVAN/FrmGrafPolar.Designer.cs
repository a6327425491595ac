namespace BRIDAVAN
{
  partial class FrmGrafPolar
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.MenuStripGraf = new System.Windows.Forms.MenuStrip();
      this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuFileSalva = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuVedi = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuVediSpessore = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuStrumentiOpzioniGrafiche = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.PicBGraf = new System.Windows.Forms.PictureBox();
      this.staStrip = new System.Windows.Forms.StatusStrip();
      this.propGridGraf = new System.Windows.Forms.PropertyGrid();
      this.MenuStripGraf.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).BeginInit();
      this.SuspendLayout();
      // 
      // MenuStripGraf
      // 
      this.MenuStripGraf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuVedi,
            this.MenuStrumenti,
            this.MenuHelp});
      this.MenuStripGraf.Location = new System.Drawing.Point(0, 0);
      this.MenuStripGraf.Name = "MenuStripGraf";
      this.MenuStripGraf.Size = new System.Drawing.Size(659, 24);
      this.MenuStripGraf.TabIndex = 0;
      this.MenuStripGraf.Text = "menuStrip1";
      // 
      // MenuFile
      // 
      this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFileSalva,
            this.MenuFileEsci});
      this.MenuFile.Name = "MenuFile";
      this.MenuFile.Size = new System.Drawing.Size(35, 20);
      this.MenuFile.Text = "&File";
      // 
      // MenuFileSalva
      // 
      this.MenuFileSalva.Name = "MenuFileSalva";
      this.MenuFileSalva.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
      this.MenuFileSalva.Size = new System.Drawing.Size(218, 22);
      this.MenuFileSalva.Text = "&Salva come file .PNG";
      this.MenuFileSalva.Click += new System.EventHandler(this.MenuFileSalva_Click);
      // 
      // MenuFileEsci
      // 
      this.MenuFileEsci.Name = "MenuFileEsci";
      this.MenuFileEsci.ShortcutKeyDisplayString = "Escape o CRTL+E";
      this.MenuFileEsci.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.MenuFileEsci.Size = new System.Drawing.Size(218, 22);
      this.MenuFileEsci.Text = "&Esci";
      this.MenuFileEsci.Click += new System.EventHandler(this.MenuFileEsci_Click);
      // 
      // MenuVedi
      // 
      this.MenuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuVediSfondoChiaro,
            this.MenuVediSpessore});
      this.MenuVedi.Name = "MenuVedi";
      this.MenuVedi.Size = new System.Drawing.Size(39, 20);
      this.MenuVedi.Text = "&Vedi";
      // 
      // MenuVediSfondoChiaro
      // 
      this.MenuVediSfondoChiaro.Name = "MenuVediSfondoChiaro";
      this.MenuVediSfondoChiaro.ShortcutKeyDisplayString = "";
      this.MenuVediSfondoChiaro.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.MenuVediSfondoChiaro.Size = new System.Drawing.Size(197, 22);
      this.MenuVediSfondoChiaro.Text = "Sfondo &Chiaro";
      this.MenuVediSfondoChiaro.Click += new System.EventHandler(this.MenuVediSfondoChiaro_Click);
      // 
      // MenuVediSpessore
      // 
      this.MenuVediSpessore.Name = "MenuVediSpessore";
      this.MenuVediSpessore.ShortcutKeyDisplayString = "";
      this.MenuVediSpessore.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.MenuVediSpessore.Size = new System.Drawing.Size(197, 22);
      this.MenuVediSpessore.Text = "&Spessore tracce";
      this.MenuVediSpessore.Click += new System.EventHandler(this.MenuVediSpessore_Click);
      // 
      // MenuStrumenti
      // 
      this.MenuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStrumentiOpzioniGrafiche});
      this.MenuStrumenti.Name = "MenuStrumenti";
      this.MenuStrumenti.Size = new System.Drawing.Size(65, 20);
      this.MenuStrumenti.Text = "&Strumenti";
      // 
      // MenuStrumentiOpzioniGrafiche
      // 
      this.MenuStrumentiOpzioniGrafiche.Name = "MenuStrumentiOpzioniGrafiche";
      this.MenuStrumentiOpzioniGrafiche.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
      this.MenuStrumentiOpzioniGrafiche.Size = new System.Drawing.Size(199, 22);
      this.MenuStrumentiOpzioniGrafiche.Text = "Opzioni &Grafiche";
      this.MenuStrumentiOpzioniGrafiche.Click += new System.EventHandler(this.MenuStrumentiOpzioniGrafiche_Click);
      // 
      // MenuHelp
      // 
      this.MenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelpHelp});
      this.MenuHelp.Name = "MenuHelp";
      this.MenuHelp.Size = new System.Drawing.Size(24, 20);
      this.MenuHelp.Text = "&?";
      // 
      // MenuHelpHelp
      // 
      this.MenuHelpHelp.Name = "MenuHelpHelp";
      this.MenuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
      this.MenuHelpHelp.Size = new System.Drawing.Size(114, 22);
      this.MenuHelpHelp.Text = "Help";
      this.MenuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelp_Click);
      // 
      // PicBGraf
      // 
      this.PicBGraf.BackColor = System.Drawing.Color.Black;
      this.PicBGraf.Location = new System.Drawing.Point(0, 24);
      this.PicBGraf.Name = "PicBGraf";
      this.PicBGraf.Size = new System.Drawing.Size(659, 404);
      this.PicBGraf.TabIndex = 1;
      this.PicBGraf.TabStop = false;
      this.PicBGraf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBGraf_MouseMove);
      // 
      // staStrip
      // 
      this.staStrip.BackColor = System.Drawing.Color.LightGray;
      this.staStrip.Location = new System.Drawing.Point(0, 428);
      this.staStrip.Name = "staStrip";
      this.staStrip.Size = new System.Drawing.Size(659, 22);
      this.staStrip.TabIndex = 2;
      this.staStrip.Text = "statusStrip1";
      // 
      // propGridGraf
      // 
      this.propGridGraf.Location = new System.Drawing.Point(0, 295);
      this.propGridGraf.Name = "propGridGraf";
      this.propGridGraf.Size = new System.Drawing.Size(130, 130);
      this.propGridGraf.TabIndex = 3;
      this.propGridGraf.ViewBackColor = System.Drawing.Color.PaleGreen;
      this.propGridGraf.Visible = false;
      // 
      // FrmGrafPolar
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Yellow;
      this.ClientSize = new System.Drawing.Size(659, 450);
      this.Controls.Add(this.propGridGraf);
      this.Controls.Add(this.staStrip);
      this.Controls.Add(this.PicBGraf);
      this.Controls.Add(this.MenuStripGraf);
      this.KeyPreview = true;
      this.MainMenuStrip = this.MenuStripGraf;
      this.Name = "FrmGrafPolar";
      this.Text = "FrmGrafPolar";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGrafPolar_FormClosing);
      this.Load += new System.EventHandler(this.FrmGrafPolar_Load);
      this.SizeChanged += new System.EventHandler(this.FrmGrafPolar_SizeChanged);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGrafPolar_KeyDown);
      this.MenuStripGraf.ResumeLayout(false);
      this.MenuStripGraf.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.MenuStrip MenuStripGraf;
    private System.Windows.Forms.ToolStripMenuItem MenuFile;
    private System.Windows.Forms.ToolStripMenuItem MenuFileEsci;
    private System.Windows.Forms.ToolStripMenuItem MenuFileSalva;
    private System.Windows.Forms.PictureBox PicBGraf;
    private System.Windows.Forms.StatusStrip staStrip;
    private System.Windows.Forms.PropertyGrid propGridGraf;
    private System.Windows.Forms.ToolStripMenuItem MenuStrumenti;
    private System.Windows.Forms.ToolStripMenuItem MenuStrumentiOpzioniGrafiche;
    private System.Windows.Forms.ToolStripMenuItem MenuHelp;
    private System.Windows.Forms.ToolStripMenuItem MenuHelpHelp;
    private System.Windows.Forms.ToolStripMenuItem MenuVedi;
    private System.Windows.Forms.ToolStripMenuItem MenuVediSfondoChiaro;
    private System.Windows.Forms.ToolStripMenuItem MenuVediSpessore;
  }
}
