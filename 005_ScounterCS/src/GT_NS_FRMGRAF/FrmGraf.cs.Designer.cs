using System;
using System.Windows.Forms;

namespace GT_NS_FRMGRAF
{
    partial class FrmGraf 
    {

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. 
        /// Non modificare il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.MenuStripGraf = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileSalva = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileSalvaDati = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileConfronta = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileCombinaGrafici = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileMostraDati = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediSpessore = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomAscisse = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomOrdinate = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomInverti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediMedieMobili = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediMedieAGruppi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiDeltaPC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiDerivata = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiPolare = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiFoto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiIntegrale = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiMediaDaIni = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiMediaSmorzata = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiUnoOgni = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiStatistiche = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuStrumentiOpzioniGrafiche = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.PicBGraf = new System.Windows.Forms.PictureBox();
            this.staStrip = new System.Windows.Forms.StatusStrip();
            this.propGridGraf = new System.Windows.Forms.PropertyGrid();
            this.MenuStrumentiSelettivita = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiNormalizzazione = new System.Windows.Forms.ToolStripMenuItem();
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
            this.MenuStripGraf.Size = new System.Drawing.Size(800, 24);
            this.MenuStripGraf.TabIndex = 0;
            this.MenuStripGraf.Text = "menuStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFileSalva,
            this.MenuFileSalvaDati,
            this.MenuFileConfronta,
            this.MenuFileCombinaGrafici,
            this.MenuFileMostraDati,
            this.MenuFileEsci});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(37, 20);
            this.MenuFile.Text = "&File";
            // 
            // MenuFileSalva
            // 
            this.MenuFileSalva.Name = "MenuFileSalva";
            this.MenuFileSalva.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.MenuFileSalva.Size = new System.Drawing.Size(286, 22);
            this.MenuFileSalva.Text = "&Salva come file .PNG";
            this.MenuFileSalva.Click += new System.EventHandler(this.MenuFileSalva_Click);
            // 
            // MenuFileSalvaDati
            // 
            this.MenuFileSalvaDati.Name = "MenuFileSalvaDati";
            this.MenuFileSalvaDati.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            this.MenuFileSalvaDati.Size = new System.Drawing.Size(286, 22);
            this.MenuFileSalvaDati.Text = "Salva i &Dati";
            this.MenuFileSalvaDati.Click += new System.EventHandler(this.MenuFileSalvaDati_Click);
            // 
            // MenuFileConfronta
            // 
            this.MenuFileConfronta.Name = "MenuFileConfronta";
            this.MenuFileConfronta.Size = new System.Drawing.Size(286, 22);
            this.MenuFileConfronta.Text = "Confronta più gruppi di dati salvati (2-4)";
            this.MenuFileConfronta.Click += new System.EventHandler(this.MenuFileConfronta_Click);
            // 
            // MenuFileCombinaGrafici
            // 
            this.MenuFileCombinaGrafici.Name = "MenuFileCombinaGrafici";
            this.MenuFileCombinaGrafici.Size = new System.Drawing.Size(286, 22);
            this.MenuFileCombinaGrafici.Text = "Combina due grafici con +-*/";
            this.MenuFileCombinaGrafici.Click += new System.EventHandler(this.MenuFileCombinaGrafici_Click);
            // 
            // MenuFileMostraDati
            // 
            this.MenuFileMostraDati.Name = "MenuFileMostraDati";
            this.MenuFileMostraDati.Size = new System.Drawing.Size(286, 22);
            this.MenuFileMostraDati.Text = "Mostra un file di dati";
            this.MenuFileMostraDati.Click += new System.EventHandler(this.MenuFileMostraDati_Click);
            // 
            // MenuFileEsci
            // 
            this.MenuFileEsci.Name = "MenuFileEsci";
            this.MenuFileEsci.ShortcutKeyDisplayString = "Escape o CRTL+E";
            this.MenuFileEsci.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            this.MenuFileEsci.Size = new System.Drawing.Size(286, 22);
            this.MenuFileEsci.Text = "&Esci";
            this.MenuFileEsci.Click += new System.EventHandler(this.MenuFileEsci_Click);
            // 
            // MenuVedi
            // 
            this.MenuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuVediSfondoChiaro,
            this.MenuVediSpessore,
            this.MenuVediZoomAscisse,
            this.MenuVediZoomOrdinate,
            this.MenuVediZoomInverti,
            this.MenuVediZoomReset,
            this.MenuVediMedieMobili,
            this.MenuVediMedieAGruppi});
            this.MenuVedi.Name = "MenuVedi";
            this.MenuVedi.Size = new System.Drawing.Size(41, 20);
            this.MenuVedi.Text = "&Vedi";
            // 
            // MenuVediSfondoChiaro
            // 
            this.MenuVediSfondoChiaro.Name = "MenuVediSfondoChiaro";
            this.MenuVediSfondoChiaro.ShortcutKeyDisplayString = "";
            this.MenuVediSfondoChiaro.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.MenuVediSfondoChiaro.Size = new System.Drawing.Size(396, 22);
            this.MenuVediSfondoChiaro.Text = "Sfondo &Chiaro";
            this.MenuVediSfondoChiaro.Click += new System.EventHandler(this.MenuVediSfondoChiaro_Click);
            // 
            // MenuVediSpessore
            // 
            this.MenuVediSpessore.Name = "MenuVediSpessore";
            this.MenuVediSpessore.ShortcutKeyDisplayString = "";
            this.MenuVediSpessore.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            this.MenuVediSpessore.Size = new System.Drawing.Size(396, 22);
            this.MenuVediSpessore.Text = "&Spessore tracce";
            this.MenuVediSpessore.Click += new System.EventHandler(this.MenuVediSpessore_Click);
            // 
            // MenuVediZoomAscisse
            // 
            this.MenuVediZoomAscisse.Name = "MenuVediZoomAscisse";
            this.MenuVediZoomAscisse.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.MenuVediZoomAscisse.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomAscisse.Text = "Zoom &Ascisse";
            this.MenuVediZoomAscisse.Click += new System.EventHandler(this.MenuVediZoomAscisse_Click);
            // 
            // MenuVediZoomOrdinate
            // 
            this.MenuVediZoomOrdinate.Name = "MenuVediZoomOrdinate";
            this.MenuVediZoomOrdinate.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
            this.MenuVediZoomOrdinate.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomOrdinate.Text = "&Zoom Ordinate";
            this.MenuVediZoomOrdinate.Click += new System.EventHandler(this.MenuVediZoomOrdinate_Click);
            // 
            // MenuVediZoomInverti
            // 
            this.MenuVediZoomInverti.Name = "MenuVediZoomInverti";
            this.MenuVediZoomInverti.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomInverti.Text = "Zoom, Inverti azione (Solo Ordinate)";
            this.MenuVediZoomInverti.Click += new System.EventHandler(this.MenuVediZoomInverti_Click);
            // 
            // MenuVediZoomReset
            // 
            this.MenuVediZoomReset.Name = "MenuVediZoomReset";
            this.MenuVediZoomReset.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomReset.Text = "Zoom, Reset degli    (anche Shift+Ctrl+clic)";
            this.MenuVediZoomReset.Click += new System.EventHandler(this.MenuVediZoomReset_Click);
            // 
            // MenuVediMedieMobili
            // 
            this.MenuVediMedieMobili.Name = "MenuVediMedieMobili";
            this.MenuVediMedieMobili.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            this.MenuVediMedieMobili.Size = new System.Drawing.Size(396, 22);
            this.MenuVediMedieMobili.Text = "Medie mobili o a gruppi 1-3-9-27...";
            this.MenuVediMedieMobili.Click += new System.EventHandler(this.MenuVediMedieMobili_Click);
            // 
            // MenuVediMedieAGruppi
            // 
            this.MenuVediMedieAGruppi.Name = "MenuVediMedieAGruppi";
            this.MenuVediMedieAGruppi.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.MenuVediMedieAGruppi.Size = new System.Drawing.Size(396, 22);
            this.MenuVediMedieAGruppi.Text = "Medie a gruppi (se checked, se no mobili)";
            this.MenuVediMedieAGruppi.Click += new System.EventHandler(this.MenuVediMedieAGruppi_Click);
            // 
            // MenuStrumenti
            // 
            this.MenuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStrumentiDeltaPC,
            this.MenuStrumentiDerivata,
            this.MenuStrumentiPolare,
            this.MenuStrumentiFoto,
            this.MenuStrumentiIntegrale,
            this.MenuStrumentiMediaDaIni,
            this.MenuStrumentiMediaSmorzata,
            this.MenuStrumentiUnoOgni,
            this.MenuStrumentiStatistiche,
            this.MenuStrumentiSep1,
            this.MenuStrumentiOpzioniGrafiche,
            this.MenuStrumentiNormalizzazione,
            this.MenuStrumentiSelettivita});
            this.MenuStrumenti.Name = "MenuStrumenti";
            this.MenuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.MenuStrumenti.Text = "&Strumenti";
            // 
            // MenuStrumentiDeltaPC
            // 
            this.MenuStrumentiDeltaPC.Name = "MenuStrumentiDeltaPC";
            this.MenuStrumentiDeltaPC.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.P)));
            this.MenuStrumentiDeltaPC.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiDeltaPC.Text = "Delta % f(n) / f(n-1)";
            this.MenuStrumentiDeltaPC.Click += new System.EventHandler(this.MenuStrumentiDeltaPC_Click);
            // 
            // MenuStrumentiDerivata
            // 
            this.MenuStrumentiDerivata.Name = "MenuStrumentiDerivata";
            this.MenuStrumentiDerivata.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.MenuStrumentiDerivata.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiDerivata.Text = "&Derivata prima";
            this.MenuStrumentiDerivata.Click += new System.EventHandler(this.MenuStrumentiDerivata_Click);
            // 
            // MenuStrumentiPolare
            // 
            this.MenuStrumentiPolare.Name = "MenuStrumentiPolare";
            this.MenuStrumentiPolare.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
            this.MenuStrumentiPolare.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiPolare.Text = "Diagramma polare";
            this.MenuStrumentiPolare.Click += new System.EventHandler(this.MenuStrumentiPolare_Click);
            // 
            // MenuStrumentiFoto
            // 
            this.MenuStrumentiFoto.Name = "MenuStrumentiFoto";
            this.MenuStrumentiFoto.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.MenuStrumentiFoto.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiFoto.Text = "Foto, crea grafico duplicato";
            this.MenuStrumentiFoto.Click += new System.EventHandler(this.MenuStrumentiFoto_Click);
            // 
            // MenuStrumentiIntegrale
            // 
            this.MenuStrumentiIntegrale.Name = "MenuStrumentiIntegrale";
            this.MenuStrumentiIntegrale.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.I)));
            this.MenuStrumentiIntegrale.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiIntegrale.Text = "&Integrale di y in dx";
            this.MenuStrumentiIntegrale.Click += new System.EventHandler(this.MenuStrumentiIntegrale_Click);
            // 
            // MenuStrumentiMediaDaIni
            // 
            this.MenuStrumentiMediaDaIni.Name = "MenuStrumentiMediaDaIni";
            this.MenuStrumentiMediaDaIni.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            this.MenuStrumentiMediaDaIni.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiMediaDaIni.Text = "Media progressiva dall'inizio";
            this.MenuStrumentiMediaDaIni.Click += new System.EventHandler(this.MenuStrumentiMediaDaIni_Click);
            // 
            // MenuStrumentiMediaSmorzata
            // 
            this.MenuStrumentiMediaSmorzata.Name = "MenuStrumentiMediaSmorzata";
            this.MenuStrumentiMediaSmorzata.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Z)));
            this.MenuStrumentiMediaSmorzata.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiMediaSmorzata.Text = "Media \"smorzata\"";
            this.MenuStrumentiMediaSmorzata.Click += new System.EventHandler(this.MenuStrumentiMediaSmorzata_Click);
            // 
            // MenuStrumentiUnoOgni
            // 
            this.MenuStrumentiUnoOgni.Name = "MenuStrumentiUnoOgni";
            this.MenuStrumentiUnoOgni.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiUnoOgni.Text = "Solo un valore ogni n...";
            this.MenuStrumentiUnoOgni.Click += new System.EventHandler(this.MenuStrumentiUnoOgni_Click);
            // 
            // MenuStrumentiStatistiche
            // 
            this.MenuStrumentiStatistiche.Name = "MenuStrumentiStatistiche";
            this.MenuStrumentiStatistiche.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.T)));
            this.MenuStrumentiStatistiche.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiStatistiche.Text = "S&tatistiche";
            this.MenuStrumentiStatistiche.Click += new System.EventHandler(this.MenuStrumentiStatistiche_Click);
            // 
            // MenuStrumentiSep1
            // 
            this.MenuStrumentiSep1.Name = "MenuStrumentiSep1";
            this.MenuStrumentiSep1.Size = new System.Drawing.Size(325, 6);
            // 
            // MenuStrumentiOpzioniGrafiche
            // 
            this.MenuStrumentiOpzioniGrafiche.Name = "MenuStrumentiOpzioniGrafiche";
            this.MenuStrumentiOpzioniGrafiche.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control;
            this.MenuStrumentiOpzioniGrafiche.Size = new System.Drawing.Size(328, 22);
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
            this.MenuHelpHelp.Size = new System.Drawing.Size(118, 22);
            this.MenuHelpHelp.Text = "Help";
            this.MenuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelp_Click);
            // 
            // PicBGraf
            // 
            this.PicBGraf.BackColor = System.Drawing.Color.Black;
            this.PicBGraf.Location = new System.Drawing.Point(0, 24);
            this.PicBGraf.Name = "PicBGraf";
            this.PicBGraf.Size = new System.Drawing.Size(800, 404);
            this.PicBGraf.TabIndex = 1;
            this.PicBGraf.TabStop = false;
            this.PicBGraf.Click += new System.EventHandler(this.PicBGraf_Click);
            this.PicBGraf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBGraf_MouseMove);
            // 
            // staStrip
            // 
            this.staStrip.BackColor = System.Drawing.Color.LightGray;
            this.staStrip.Location = new System.Drawing.Point(0, 428);
            this.staStrip.Name = "staStrip";
            this.staStrip.Size = new System.Drawing.Size(800, 22);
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
            // MenuStrumentiSelettivita
            // 
            this.MenuStrumentiSelettivita.Name = "MenuStrumentiSelettivita";
            this.MenuStrumentiSelettivita.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiSelettivita.Text = "Selettività dal grafico";
            this.MenuStrumentiSelettivita.Visible = false;
            this.MenuStrumentiSelettivita.Click += new System.EventHandler(this.MenuStrumentiSelettivita_Click);
            // 
            // MenuStrumentiNormalizzazione
            // 
            this.MenuStrumentiNormalizzazione.Name = "MenuStrumentiNormalizzazione";
            this.MenuStrumentiNormalizzazione.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.N)));
            this.MenuStrumentiNormalizzazione.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiNormalizzazione.Text = "Crea file per normalizzazione";
            this.MenuStrumentiNormalizzazione.Visible = false;
            this.MenuStrumentiNormalizzazione.Click += new System.EventHandler(this.MenuStrumentiNormalizzazione_Click);
            // 
            // FrmGraf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.propGridGraf);
            this.Controls.Add(this.staStrip);
            this.Controls.Add(this.PicBGraf);
            this.Controls.Add(this.MenuStripGraf);
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenuStripGraf;
            this.Name = "FrmGraf";
            this.Text = "FrmGraf";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGraf_FormClosing);
            this.Load += new System.EventHandler(this.FrmGraf_Load);
            this.SizeChanged += new System.EventHandler(this.FrmGraf_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGraf_KeyDown);
            this.MenuStripGraf.ResumeLayout(false);
            this.MenuStripGraf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
