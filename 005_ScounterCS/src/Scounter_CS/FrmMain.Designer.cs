namespace Scounter_CS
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
            PicBSpettro = new System.Windows.Forms.PictureBox();
            staStrip = new System.Windows.Forms.StatusStrip();
            staStripProgBar = new System.Windows.Forms.ToolStripProgressBar();
            staStripLed = new System.Windows.Forms.ToolStripStatusLabel();
            staStripLbl = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            tBoxDati = new System.Windows.Forms.TextBox();
            menuStr = new System.Windows.Forms.MenuStrip();
            menuFile = new System.Windows.Forms.ToolStripMenuItem();
            menuFileSalvaPng = new System.Windows.Forms.ToolStripMenuItem();
            menuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            menuVedi = new System.Windows.Forms.ToolStripMenuItem();
            menuVediPicchi = new System.Windows.Forms.ToolStripMenuItem();
            menuVediRuotaPannelli = new System.Windows.Forms.ToolStripMenuItem();
            menuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
            menuVediSpessoreTracce = new System.Windows.Forms.ToolStripMenuItem();
            menuVediZoomAmpiezza = new System.Windows.Forms.ToolStripMenuItem();
            menuVediZoomFrequenza = new System.Windows.Forms.ToolStripMenuItem();
            menuVediZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            menuVediOscilloscopio = new System.Windows.Forms.ToolStripMenuItem();
            menuVediDevices = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiCalibrazioneFrequenza = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiDatiRaccolti = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiProspettiDUT = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiProspettoSinad = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiErrore = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiErroreUR = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiGrafCont = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiGrafSpettroStatici = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiInseguiPiccoMax = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiRisoluzione = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            menuStrumentiOpzioni = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiOpzioniDSP = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiOpzioniGrafiche = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            menuStrumentiResetMedia = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiResetStorici = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiResetCompleto = new System.Windows.Forms.ToolStripMenuItem();
            menuStrumentiResetBloccati = new System.Windows.Forms.ToolStripMenuItem();
            menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            menuHelpSu = new System.Windows.Forms.ToolStripMenuItem();
            propGridSC = new System.Windows.Forms.PropertyGrid();
            propGridGraf = new System.Windows.Forms.PropertyGrid();
            propGridDsp = new System.Windows.Forms.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)PicBSpettro).BeginInit();
            staStrip.SuspendLayout();
            menuStr.SuspendLayout();
            SuspendLayout();
            // 
            // PicBSpettro
            // 
            PicBSpettro.BackColor = System.Drawing.Color.Black;
            PicBSpettro.Location = new System.Drawing.Point(-1, 296);
            PicBSpettro.Name = "PicBSpettro";
            PicBSpettro.Size = new System.Drawing.Size(828, 252);
            PicBSpettro.TabIndex = 0;
            PicBSpettro.TabStop = false;
            PicBSpettro.Click += PicBSpettro_Click;
            PicBSpettro.DoubleClick += PicBSpettro_DoubleClick;
            PicBSpettro.MouseMove += PicBSpettro_MouseMove;
            // 
            // staStrip
            // 
            staStrip.BackColor = System.Drawing.Color.LightGray;
            staStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { staStripProgBar, staStripLed, staStripLbl, toolStripStatusLabel1 });
            staStrip.Location = new System.Drawing.Point(0, 545);
            staStrip.Name = "staStrip";
            staStrip.Size = new System.Drawing.Size(828, 22);
            staStrip.TabIndex = 1;
            // 
            // staStripProgBar
            // 
            staStripProgBar.BackColor = System.Drawing.Color.DarkGray;
            staStripProgBar.ForeColor = System.Drawing.Color.Gold;
            staStripProgBar.Name = "staStripProgBar";
            staStripProgBar.Size = new System.Drawing.Size(200, 16);
            // 
            // staStripLed
            // 
            staStripLed.BackColor = System.Drawing.Color.LightGray;
            staStripLed.Name = "staStripLed";
            staStripLed.Size = new System.Drawing.Size(16, 17);
            staStripLed.Text = "   ";
            // 
            // staStripLbl
            // 
            staStripLbl.AutoSize = false;
            staStripLbl.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            staStripLbl.ForeColor = System.Drawing.Color.Black;
            staStripLbl.Name = "staStripLbl";
            staStripLbl.Size = new System.Drawing.Size(525, 17);
            staStripLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // tBoxDati
            // 
            tBoxDati.Anchor = System.Windows.Forms.AnchorStyles.None;
            tBoxDati.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            tBoxDati.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tBoxDati.ForeColor = System.Drawing.Color.Yellow;
            tBoxDati.Location = new System.Drawing.Point(-1, 72);
            tBoxDati.Multiline = true;
            tBoxDati.Name = "tBoxDati";
            tBoxDati.ReadOnly = true;
            tBoxDati.Size = new System.Drawing.Size(831, 218);
            tBoxDati.TabIndex = 2;
            tBoxDati.TabStop = false;
            tBoxDati.Text = "ATTENDI";
            // 
            // menuStr
            // 
            menuStr.BackColor = System.Drawing.SystemColors.MenuBar;
            menuStr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuFile, menuVedi, menuStrumenti, menuHelp });
            menuStr.Location = new System.Drawing.Point(0, 0);
            menuStr.Name = "menuStr";
            menuStr.Size = new System.Drawing.Size(828, 24);
            menuStr.TabIndex = 3;
            menuStr.Text = "menuStrip1";
            // 
            // menuFile
            // 
            menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuFileSalvaPng, menuFileEsci });
            menuFile.Name = "menuFile";
            menuFile.Size = new System.Drawing.Size(37, 20);
            menuFile.Text = "&File";
            // 
            // menuFileSalvaPng
            // 
            menuFileSalvaPng.Name = "menuFileSalvaPng";
            menuFileSalvaPng.Size = new System.Drawing.Size(223, 22);
            menuFileSalvaPng.Text = "Salva spettro come file .PNG";
            menuFileSalvaPng.Click += menuFileSalvaPng_Click;
            // 
            // menuFileEsci
            // 
            menuFileEsci.Name = "menuFileEsci";
            menuFileEsci.ShortcutKeyDisplayString = "Escape";
            menuFileEsci.Size = new System.Drawing.Size(223, 22);
            menuFileEsci.Text = "&Esci";
            menuFileEsci.Click += menuFileEsci_Click;
            // 
            // menuVedi
            // 
            menuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuVediPicchi, menuVediRuotaPannelli, menuVediSfondoChiaro, menuVediSpessoreTracce, menuVediZoomAmpiezza, menuVediZoomFrequenza, menuVediZoomReset, menuVediOscilloscopio, menuVediDevices });
            menuVedi.Name = "menuVedi";
            menuVedi.Size = new System.Drawing.Size(41, 20);
            menuVedi.Text = "&Vedi";
            // 
            // menuVediPicchi
            // 
            menuVediPicchi.Name = "menuVediPicchi";
            menuVediPicchi.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            menuVediPicchi.Size = new System.Drawing.Size(293, 22);
            menuVediPicchi.Text = "&Picchi, prospetto con i";
            menuVediPicchi.Click += menuVediPicchi_Click;
            // 
            // menuVediRuotaPannelli
            // 
            menuVediRuotaPannelli.Name = "menuVediRuotaPannelli";
            menuVediRuotaPannelli.ShortcutKeyDisplayString = "Tab";
            menuVediRuotaPannelli.Size = new System.Drawing.Size(293, 22);
            menuVediRuotaPannelli.Text = "Ruota i pannelli";
            menuVediRuotaPannelli.Click += menuVediRuotaPannelli_Click;
            // 
            // menuVediSfondoChiaro
            // 
            menuVediSfondoChiaro.Name = "menuVediSfondoChiaro";
            menuVediSfondoChiaro.ShortcutKeyDisplayString = "";
            menuVediSfondoChiaro.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            menuVediSfondoChiaro.Size = new System.Drawing.Size(293, 22);
            menuVediSfondoChiaro.Text = "&Sfondo chiaro";
            menuVediSfondoChiaro.Click += menuVediSfondoChiaro_Click;
            // 
            // menuVediSpessoreTracce
            // 
            menuVediSpessoreTracce.Name = "menuVediSpessoreTracce";
            menuVediSpessoreTracce.ShortcutKeyDisplayString = "s";
            menuVediSpessoreTracce.Size = new System.Drawing.Size(293, 22);
            menuVediSpessoreTracce.Text = "&Spessore tracce (1/2/3) ";
            menuVediSpessoreTracce.Click += menuVediSpessoreTracce_Click;
            // 
            // menuVediZoomAmpiezza
            // 
            menuVediZoomAmpiezza.Name = "menuVediZoomAmpiezza";
            menuVediZoomAmpiezza.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            menuVediZoomAmpiezza.Size = new System.Drawing.Size(293, 22);
            menuVediZoomAmpiezza.Text = "Zoom &Ampiezza";
            menuVediZoomAmpiezza.Click += menuVediZoomAmpiezza_Click;
            // 
            // menuVediZoomFrequenza
            // 
            menuVediZoomFrequenza.Name = "menuVediZoomFrequenza";
            menuVediZoomFrequenza.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
            menuVediZoomFrequenza.Size = new System.Drawing.Size(293, 22);
            menuVediZoomFrequenza.Text = "Zoom &Frequenza";
            menuVediZoomFrequenza.Click += menuVediZoomFrequenza_Click;
            // 
            // menuVediZoomReset
            // 
            menuVediZoomReset.Name = "menuVediZoomReset";
            menuVediZoomReset.Size = new System.Drawing.Size(293, 22);
            menuVediZoomReset.Text = "Zoom Reset di tutti";
            menuVediZoomReset.Click += menuVediZoomReset_Click;
            // 
            // menuVediOscilloscopio
            // 
            menuVediOscilloscopio.Name = "menuVediOscilloscopio";
            menuVediOscilloscopio.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            menuVediOscilloscopio.Size = new System.Drawing.Size(293, 22);
            menuVediOscilloscopio.Text = "Oscilloscopio";
            menuVediOscilloscopio.Click += menuVediOscilloscopio_Click;
            // 
            // menuVediDevices
            // 
            menuVediDevices.Name = "menuVediDevices";
            menuVediDevices.Size = new System.Drawing.Size(293, 22);
            menuVediDevices.Text = "Dispositivi audio presenti";
            menuVediDevices.Click += menuVediDevices_Click;
            // 
            // menuStrumenti
            // 
            menuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuStrumentiCalibrazioneFrequenza, menuStrumentiDatiRaccolti, menuStrumentiProspettiDUT, menuStrumentiProspettoSinad, menuStrumentiErrore, menuStrumentiErroreUR, menuStrumentiGrafCont, menuStrumentiGrafSpettroStatici, menuStrumentiInseguiPiccoMax, menuStrumentiRisoluzione, toolStripMenuItem1, menuStrumentiOpzioni, menuStrumentiOpzioniDSP, menuStrumentiOpzioniGrafiche, toolStripMenuItem2, menuStrumentiResetMedia, menuStrumentiResetStorici, menuStrumentiResetCompleto, menuStrumentiResetBloccati });
            menuStrumenti.Name = "menuStrumenti";
            menuStrumenti.Size = new System.Drawing.Size(71, 20);
            menuStrumenti.Text = "&Strumenti";
            // 
            // menuStrumentiCalibrazioneFrequenza
            // 
            menuStrumentiCalibrazioneFrequenza.Name = "menuStrumentiCalibrazioneFrequenza";
            menuStrumentiCalibrazioneFrequenza.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
            menuStrumentiCalibrazioneFrequenza.Size = new System.Drawing.Size(366, 22);
            menuStrumentiCalibrazioneFrequenza.Text = "Calibrazione &Frequenza (una tantum)";
            menuStrumentiCalibrazioneFrequenza.Click += menuStrumentiCalibrazioneFrequenza_Click;
            // 
            // menuStrumentiDatiRaccolti
            // 
            menuStrumentiDatiRaccolti.Name = "menuStrumentiDatiRaccolti";
            menuStrumentiDatiRaccolti.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            menuStrumentiDatiRaccolti.Size = new System.Drawing.Size(366, 22);
            menuStrumentiDatiRaccolti.Text = "Dati raccolti, mostra &Storia";
            menuStrumentiDatiRaccolti.Click += menuStrumentiDatiRaccolti_Click;
            // 
            // menuStrumentiProspettiDUT
            // 
            menuStrumentiProspettiDUT.Name = "menuStrumentiProspettiDUT";
            menuStrumentiProspettiDUT.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            menuStrumentiProspettiDUT.Size = new System.Drawing.Size(366, 22);
            menuStrumentiProspettiDUT.Text = "Prospetti info DUT separati, mostra i";
            menuStrumentiProspettiDUT.Click += menuStrumentiProspettiDUT_Click;
            // 
            // menuStrumentiProspettoSinad
            // 
            menuStrumentiProspettoSinad.Name = "menuStrumentiProspettoSinad";
            menuStrumentiProspettoSinad.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            menuStrumentiProspettoSinad.Size = new System.Drawing.Size(366, 22);
            menuStrumentiProspettoSinad.Text = "Prospetto semplificato SINAD";
            menuStrumentiProspettoSinad.Click += menuStrumentiProspettoSinad_Click;
            // 
            // menuStrumentiErrore
            // 
            menuStrumentiErrore.Name = "menuStrumentiErrore";
            menuStrumentiErrore.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            menuStrumentiErrore.Size = new System.Drawing.Size(366, 22);
            menuStrumentiErrore.Text = "&Errore, mostra continuamente";
            menuStrumentiErrore.Click += menuStrumentiErrore_Click;
            // 
            // menuStrumentiErroreUR
            // 
            menuStrumentiErroreUR.Name = "menuStrumentiErroreUR";
            menuStrumentiErroreUR.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control;
            menuStrumentiErroreUR.Size = new System.Drawing.Size(366, 22);
            menuStrumentiErroreUR.Text = "Errore da ult reset, mostra continuamente";
            menuStrumentiErroreUR.Click += menuStrumentiErroreUR_Click;
            // 
            // menuStrumentiGrafCont
            // 
            menuStrumentiGrafCont.Name = "menuStrumentiGrafCont";
            menuStrumentiGrafCont.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            menuStrumentiGrafCont.Size = new System.Drawing.Size(366, 22);
            menuStrumentiGrafCont.Text = "Grafico ad aggiornamento continuo";
            menuStrumentiGrafCont.Click += menuStrumentiGrafCont_Click;
            // 
            // menuStrumentiGrafSpettroStatici
            // 
            menuStrumentiGrafSpettroStatici.Name = "menuStrumentiGrafSpettroStatici";
            menuStrumentiGrafSpettroStatici.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            menuStrumentiGrafSpettroStatici.Size = new System.Drawing.Size(366, 22);
            menuStrumentiGrafSpettroStatici.Text = "Grafici statici spettro";
            menuStrumentiGrafSpettroStatici.Click += menuStrumentiGrafSpettroStatici_Click;
            // 
            // menuStrumentiInseguiPiccoMax
            // 
            menuStrumentiInseguiPiccoMax.Name = "menuStrumentiInseguiPiccoMax";
            menuStrumentiInseguiPiccoMax.ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control;
            menuStrumentiInseguiPiccoMax.Size = new System.Drawing.Size(366, 22);
            menuStrumentiInseguiPiccoMax.Text = "Insegui p&icco massimo";
            menuStrumentiInseguiPiccoMax.Click += menuStrumentiInseguiPiccoMax_Click;
            // 
            // menuStrumentiRisoluzione
            // 
            menuStrumentiRisoluzione.Name = "menuStrumentiRisoluzione";
            menuStrumentiRisoluzione.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            menuStrumentiRisoluzione.Size = new System.Drawing.Size(366, 22);
            menuStrumentiRisoluzione.Text = "&Risoluzione, cambia la";
            menuStrumentiRisoluzione.Click += menuStrumentiRisoluzione_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(363, 6);
            // 
            // menuStrumentiOpzioni
            // 
            menuStrumentiOpzioni.Name = "menuStrumentiOpzioni";
            menuStrumentiOpzioni.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            menuStrumentiOpzioni.Size = new System.Drawing.Size(366, 22);
            menuStrumentiOpzioni.Text = "&Opzioni";
            menuStrumentiOpzioni.Click += menuStrumentiOpzioni_Click;
            // 
            // menuStrumentiOpzioniDSP
            // 
            menuStrumentiOpzioniDSP.Name = "menuStrumentiOpzioniDSP";
            menuStrumentiOpzioniDSP.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            menuStrumentiOpzioniDSP.Size = new System.Drawing.Size(366, 22);
            menuStrumentiOpzioniDSP.Text = "Opzioni &DSP";
            menuStrumentiOpzioniDSP.Click += menuStrumentiOpzioniDSP_Click;
            // 
            // menuStrumentiOpzioniGrafiche
            // 
            menuStrumentiOpzioniGrafiche.BackColor = System.Drawing.SystemColors.Control;
            menuStrumentiOpzioniGrafiche.Name = "menuStrumentiOpzioniGrafiche";
            menuStrumentiOpzioniGrafiche.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control;
            menuStrumentiOpzioniGrafiche.Size = new System.Drawing.Size(366, 22);
            menuStrumentiOpzioniGrafiche.Text = "Opzioni Grafiche";
            menuStrumentiOpzioniGrafiche.Click += menuStrumentiOpzioniGrafiche_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(363, 6);
            // 
            // menuStrumentiResetMedia
            // 
            menuStrumentiResetMedia.Name = "menuStrumentiResetMedia";
            menuStrumentiResetMedia.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            menuStrumentiResetMedia.Size = new System.Drawing.Size(366, 22);
            menuStrumentiResetMedia.Text = "&Media, fa il reset della";
            menuStrumentiResetMedia.Click += menuStrumentiResetMedia_Click;
            // 
            // menuStrumentiResetStorici
            // 
            menuStrumentiResetStorici.Name = "menuStrumentiResetStorici";
            menuStrumentiResetStorici.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Alt;
            menuStrumentiResetStorici.Size = new System.Drawing.Size(366, 22);
            menuStrumentiResetStorici.Text = "Reset dei soli dati storici";
            menuStrumentiResetStorici.Click += menuStrumentiResetStorici_Click;
            // 
            // menuStrumentiResetCompleto
            // 
            menuStrumentiResetCompleto.Name = "menuStrumentiResetCompleto";
            menuStrumentiResetCompleto.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            menuStrumentiResetCompleto.Size = new System.Drawing.Size(366, 22);
            menuStrumentiResetCompleto.Text = "Reset Completo";
            menuStrumentiResetCompleto.Click += menuStrumentiResetCompleto_Click;
            // 
            // menuStrumentiResetBloccati
            // 
            menuStrumentiResetBloccati.Name = "menuStrumentiResetBloccati";
            menuStrumentiResetBloccati.Size = new System.Drawing.Size(366, 22);
            menuStrumentiResetBloccati.Text = "&Blocca i reset (anche cambio opzioni)";
            menuStrumentiResetBloccati.Click += menuStrumentiResetBloccati_Click;
            // 
            // menuHelp
            // 
            menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuHelpHelp, menuHelpSu });
            menuHelp.Name = "menuHelp";
            menuHelp.Size = new System.Drawing.Size(24, 20);
            menuHelp.Text = "&?";
            // 
            // menuHelpHelp
            // 
            menuHelpHelp.Name = "menuHelpHelp";
            menuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            menuHelpHelp.Size = new System.Drawing.Size(229, 22);
            menuHelpHelp.Text = "&Help";
            menuHelpHelp.Click += menuHelpHelp_Click;
            // 
            // menuHelpSu
            // 
            menuHelpSu.Name = "menuHelpSu";
            menuHelpSu.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift;
            menuHelpSu.Size = new System.Drawing.Size(229, 22);
            menuHelpSu.Text = "Su SCounter_CS";
            menuHelpSu.Click += menuHelpSu_Click;
            // 
            // propGridSC
            // 
            propGridSC.Location = new System.Drawing.Point(5, 342);
            propGridSC.Name = "propGridSC";
            propGridSC.Size = new System.Drawing.Size(130, 130);
            propGridSC.TabIndex = 4;
            propGridSC.ViewBackColor = System.Drawing.Color.PaleTurquoise;
            propGridSC.Visible = false;
            // 
            // propGridGraf
            // 
            propGridGraf.Location = new System.Drawing.Point(141, 342);
            propGridGraf.Name = "propGridGraf";
            propGridGraf.Size = new System.Drawing.Size(130, 130);
            propGridGraf.TabIndex = 5;
            propGridGraf.ViewBackColor = System.Drawing.Color.PaleGreen;
            propGridGraf.Visible = false;
            // 
            // propGridDsp
            // 
            propGridDsp.Location = new System.Drawing.Point(277, 342);
            propGridDsp.Name = "propGridDsp";
            propGridDsp.Size = new System.Drawing.Size(130, 130);
            propGridDsp.TabIndex = 6;
            propGridDsp.ViewBackColor = System.Drawing.Color.Khaki;
            propGridDsp.Visible = false;
            // 
            // FrmMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.LightGray;
            ClientSize = new System.Drawing.Size(828, 567);
            Controls.Add(propGridDsp);
            Controls.Add(propGridGraf);
            Controls.Add(propGridSC);
            Controls.Add(tBoxDati);
            Controls.Add(staStrip);
            Controls.Add(menuStr);
            Controls.Add(PicBSpettro);
            ForeColor = System.Drawing.Color.Navy;
            KeyPreview = true;
            MainMenuStrip = menuStr;
            Name = "FrmMain";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "SCounter_CS";
            FormClosing += FrmMain_FormClosing;
            Load += FrmMain_Load;
            SizeChanged += FrmMain_SizeChanged;
            KeyDown += FrmMain_KeyDown;
            KeyPress += FrmMain_KeyPress;
            ((System.ComponentModel.ISupportInitialize)PicBSpettro).EndInit();
            staStrip.ResumeLayout(false);
            staStrip.PerformLayout();
            menuStr.ResumeLayout(false);
            menuStr.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox PicBSpettro;
        private System.Windows.Forms.StatusStrip staStrip;
        private System.Windows.Forms.TextBox tBoxDati;
        private System.Windows.Forms.ToolStripStatusLabel staStripLbl;

        private System.Windows.Forms.MenuStrip menuStr;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileEsci;

        private System.Windows.Forms.ToolStripMenuItem menuVedi;
        private System.Windows.Forms.ToolStripMenuItem menuVediRuotaPannelli;
        private System.Windows.Forms.ToolStripMenuItem menuVediSpessoreTracce;
        private System.Windows.Forms.ToolStripMenuItem menuVediPicchi;
        private System.Windows.Forms.ToolStripMenuItem menuVediSfondoChiaro;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomAmpiezza;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomFrequenza;

        private System.Windows.Forms.ToolStripMenuItem menuStrumenti;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiCalibrazioneFrequenza;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiRisoluzione;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiInseguiPiccoMax;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiDatiRaccolti;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiResetMedia;

        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpSu;

        private System.Windows.Forms.PropertyGrid propGridSC;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiOpzioni;
        private System.Windows.Forms.PropertyGrid propGridGraf;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiOpzioniGrafiche;
        private System.Windows.Forms.PropertyGrid propGridDsp;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiOpzioniDSP;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripProgressBar staStripProgBar;
        private System.Windows.Forms.ToolStripStatusLabel staStripLed;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiResetCompleto;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiResetBloccati;
        private System.Windows.Forms.ToolStripMenuItem menuFileSalvaPng;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem menuVediOscilloscopio;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiResetStorici;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiErrore;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiErroreUR;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomReset;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiProspettiDUT;
        private System.Windows.Forms.ToolStripMenuItem menuVediDevices;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiProspettoSinad;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiGrafSpettroStatici;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiGrafCont;
    }
}
