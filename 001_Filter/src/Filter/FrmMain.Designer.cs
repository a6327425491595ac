using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinMM;
using JALROBEX;
using MelviTec;
using ZALDAVAN;
using GT_NS_HELP;
using GT_NS_Oscilloscopio;


namespace Filter
{
    partial class FrmMain
    {
        // programma di analisi e filtro audio da finestra Windows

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
            this.PicBSpettro = new System.Windows.Forms.PictureBox();
            this.staStrip = new System.Windows.Forms.StatusStrip();
            this.staStripProgBar = new System.Windows.Forms.ToolStripProgressBar();
            this.staStripLed = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStripLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStr = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSalvaPng = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediRuotaPannelli = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediZoomAmpiezza = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediZoomFrequenza = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediOscilloscopioInp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediOscilloscopioOut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVediDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrumentiOpzioni = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiOpzioniDSP = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiOpzioniGrafiche = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrumentiResetCompleto = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiDefaultOpzFiltri = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrumentiProspettiDUT = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrumentiMorse = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSu = new System.Windows.Forms.ToolStripMenuItem();
            this.propGridSC = new System.Windows.Forms.PropertyGrid();
            this.propGridGraf = new System.Windows.Forms.PropertyGrid();
            this.propGridDsp = new System.Windows.Forms.PropertyGrid();
            this.LblOpzFil = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PicBSpettro)).BeginInit();
            this.staStrip.SuspendLayout();
            this.menuStr.SuspendLayout();
            this.SuspendLayout();
            // 
            // PicBSpettro
            // 
            this.PicBSpettro.BackColor = System.Drawing.Color.Black;
            this.PicBSpettro.Location = new System.Drawing.Point(3, 229);
            this.PicBSpettro.Name = "PicBSpettro";
            this.PicBSpettro.Size = new System.Drawing.Size(828, 223);
            this.PicBSpettro.TabIndex = 0;
            this.PicBSpettro.TabStop = false;
            this.PicBSpettro.Click += new System.EventHandler(this.PicBSpettro_Click);
            this.PicBSpettro.DoubleClick += new System.EventHandler(this.PicBSpettro_DoubleClick);
            this.PicBSpettro.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBSpettro_MouseMove);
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
            this.staStrip.Size = new System.Drawing.Size(831, 22);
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
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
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
            this.menuStr.Size = new System.Drawing.Size(831, 24);
            this.menuStr.TabIndex = 3;
            this.menuStr.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileSalvaPng,
            this.menuFileEsci});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // menuFileSalvaPng
            // 
            this.menuFileSalvaPng.Name = "menuFileSalvaPng";
            this.menuFileSalvaPng.Size = new System.Drawing.Size(223, 22);
            this.menuFileSalvaPng.Text = "Salva spettro come file .PNG";
            this.menuFileSalvaPng.Click += new System.EventHandler(this.menuFileSalvaPng_Click);
            // 
            // menuFileEsci
            // 
            this.menuFileEsci.Name = "menuFileEsci";
            this.menuFileEsci.ShortcutKeyDisplayString = "Escape";
            this.menuFileEsci.Size = new System.Drawing.Size(223, 22);
            this.menuFileEsci.Text = "&Esci";
            this.menuFileEsci.Click += new System.EventHandler(this.menuFileEsci_Click);
            // 
            // menuVedi
            // 
            this.menuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVediRuotaPannelli,
            this.menuVediSfondoChiaro,
            this.menuVediZoomAmpiezza,
            this.menuVediZoomFrequenza,
            this.menuVediZoomReset,
            this.menuVediOscilloscopioInp,
            this.menuVediOscilloscopioOut,
            this.menuVediDevices});
            this.menuVedi.Name = "menuVedi";
            this.menuVedi.Size = new System.Drawing.Size(41, 20);
            this.menuVedi.Text = "&Vedi";
            // 
            // menuVediRuotaPannelli
            // 
            this.menuVediRuotaPannelli.Name = "menuVediRuotaPannelli";
            this.menuVediRuotaPannelli.ShortcutKeyDisplayString = "S";
            this.menuVediRuotaPannelli.Size = new System.Drawing.Size(280, 22);
            this.menuVediRuotaPannelli.Text = "Ruota i pannelli";
            this.menuVediRuotaPannelli.Click += new System.EventHandler(this.menuVediRuotaPannelli_Click);
            // 
            // menuVediSfondoChiaro
            // 
            this.menuVediSfondoChiaro.Name = "menuVediSfondoChiaro";
            this.menuVediSfondoChiaro.ShortcutKeyDisplayString = "";
            this.menuVediSfondoChiaro.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuVediSfondoChiaro.Size = new System.Drawing.Size(280, 22);
            this.menuVediSfondoChiaro.Text = "&Sfondo chiaro";
            this.menuVediSfondoChiaro.Click += new System.EventHandler(this.menuVediSfondoChiaro_Click);
            // 
            // menuVediZoomAmpiezza
            // 
            this.menuVediZoomAmpiezza.Name = "menuVediZoomAmpiezza";
            this.menuVediZoomAmpiezza.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.menuVediZoomAmpiezza.Size = new System.Drawing.Size(280, 22);
            this.menuVediZoomAmpiezza.Text = "Zoom &Ampiezza";
            this.menuVediZoomAmpiezza.Click += new System.EventHandler(this.menuVediZoomAmpiezza_Click);
            // 
            // menuVediZoomFrequenza
            // 
            this.menuVediZoomFrequenza.Name = "menuVediZoomFrequenza";
            this.menuVediZoomFrequenza.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuVediZoomFrequenza.Size = new System.Drawing.Size(280, 22);
            this.menuVediZoomFrequenza.Text = "Zoom &Frequenza";
            this.menuVediZoomFrequenza.Click += new System.EventHandler(this.menuVediZoomFrequenza_Click);
            // 
            // menuVediZoomReset
            // 
            this.menuVediZoomReset.Name = "menuVediZoomReset";
            this.menuVediZoomReset.Size = new System.Drawing.Size(280, 22);
            this.menuVediZoomReset.Text = "Zoom Reset di tutti";
            this.menuVediZoomReset.Click += new System.EventHandler(this.menuVediZoomReset_Click);
            // 
            // menuVediOscilloscopioInp
            // 
            this.menuVediOscilloscopioInp.Name = "menuVediOscilloscopioInp";
            this.menuVediOscilloscopioInp.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
            this.menuVediOscilloscopioInp.Size = new System.Drawing.Size(280, 22);
            this.menuVediOscilloscopioInp.Text = "Oscilloscopio input";
            this.menuVediOscilloscopioInp.Click += new System.EventHandler(this.menuVediOscilloscopioInp_Click);
            // 
            // menuVediOscilloscopioOut
            // 
            this.menuVediOscilloscopioOut.Name = "menuVediOscilloscopioOut";
            this.menuVediOscilloscopioOut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O)));
            this.menuVediOscilloscopioOut.Size = new System.Drawing.Size(280, 22);
            this.menuVediOscilloscopioOut.Text = "Oscilloscopio output";
            this.menuVediOscilloscopioOut.Click += new System.EventHandler(this.menuVediOscilloscopioOut_Click);
            // 
            // menuVediDevices
            // 
            this.menuVediDevices.Name = "menuVediDevices";
            this.menuVediDevices.Size = new System.Drawing.Size(280, 22);
            this.menuVediDevices.Text = "Dispositivi audio presenti";
            this.menuVediDevices.Click += new System.EventHandler(this.menuVediDevices_Click);
            // 
            // menuStrumenti
            // 
            this.menuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.menuStrumentiOpzioni,
            this.menuStrumentiOpzioniDSP,
            this.menuStrumentiOpzioniGrafiche,
            this.toolStripMenuItem2,
            this.menuStrumentiResetCompleto,
            this.menuStrumentiDefaultOpzFiltri,
            this.toolStripMenuItem3,
            this.menuStrumentiProspettiDUT,
            this.menuStrumentiMorse});
            this.menuStrumenti.Name = "menuStrumenti";
            this.menuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.menuStrumenti.Text = "&Strumenti";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(322, 6);
            // 
            // menuStrumentiOpzioni
            // 
            this.menuStrumentiOpzioni.Name = "menuStrumentiOpzioni";
            this.menuStrumentiOpzioni.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuStrumentiOpzioni.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiOpzioni.Text = "&Opzioni";
            this.menuStrumentiOpzioni.Click += new System.EventHandler(this.menuStrumentiOpzioni_Click);
            // 
            // menuStrumentiOpzioniDSP
            // 
            this.menuStrumentiOpzioniDSP.Name = "menuStrumentiOpzioniDSP";
            this.menuStrumentiOpzioniDSP.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.menuStrumentiOpzioniDSP.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiOpzioniDSP.Text = "Opzioni &DSP";
            this.menuStrumentiOpzioniDSP.Click += new System.EventHandler(this.menuStrumentiOpzioniDSP_Click);
            // 
            // menuStrumentiOpzioniGrafiche
            // 
            this.menuStrumentiOpzioniGrafiche.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrumentiOpzioniGrafiche.Name = "menuStrumentiOpzioniGrafiche";
            this.menuStrumentiOpzioniGrafiche.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.menuStrumentiOpzioniGrafiche.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiOpzioniGrafiche.Text = "Opzioni Grafiche";
            this.menuStrumentiOpzioniGrafiche.Click += new System.EventHandler(this.menuStrumentiOpzioniGrafiche_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(322, 6);
            // 
            // menuStrumentiResetCompleto
            // 
            this.menuStrumentiResetCompleto.Name = "menuStrumentiResetCompleto";
            this.menuStrumentiResetCompleto.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            this.menuStrumentiResetCompleto.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiResetCompleto.Text = "Reset Completo";
            this.menuStrumentiResetCompleto.Click += new System.EventHandler(this.menuStrumentiResetCompleto_Click);
            // 
            // menuStrumentiDefaultOpzFiltri
            // 
            this.menuStrumentiDefaultOpzFiltri.Name = "menuStrumentiDefaultOpzFiltri";
            this.menuStrumentiDefaultOpzFiltri.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiDefaultOpzFiltri.Text = "Metti default opzioni filtri";
            this.menuStrumentiDefaultOpzFiltri.Click += new System.EventHandler(this.menuStrumentiDefaultOpzFiltri_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(322, 6);
            // 
            // menuStrumentiProspettiDUT
            // 
            this.menuStrumentiProspettiDUT.Name = "menuStrumentiProspettiDUT";
            this.menuStrumentiProspettiDUT.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.menuStrumentiProspettiDUT.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiProspettiDUT.Text = "Prospetto info DUT separato, mostra il";
            this.menuStrumentiProspettiDUT.Click += new System.EventHandler(this.menuStrumentiProspettiDUT_Click);
            // 
            // menuStrumentiMorse
            // 
            this.menuStrumentiMorse.Name = "menuStrumentiMorse";
            this.menuStrumentiMorse.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.menuStrumentiMorse.Size = new System.Drawing.Size(325, 22);
            this.menuStrumentiMorse.Text = "Decodifica Morse";
            this.menuStrumentiMorse.Click += new System.EventHandler(this.menuStrumentiMorse_Click);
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
            this.menuHelpSu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F1)));
            this.menuHelpSu.Size = new System.Drawing.Size(236, 22);
            this.menuHelpSu.Text = "Sul programma...";
            this.menuHelpSu.Click += new System.EventHandler(this.menuHelpSu_Click);
            // 
            // propGridSC
            // 
            this.propGridSC.Location = new System.Drawing.Point(0, 296);
            this.propGridSC.Name = "propGridSC";
            this.propGridSC.Size = new System.Drawing.Size(130, 130);
            this.propGridSC.TabIndex = 4;
            this.propGridSC.ViewBackColor = System.Drawing.Color.PaleTurquoise;
            this.propGridSC.Visible = false;
            // 
            // propGridGraf
            // 
            this.propGridGraf.Location = new System.Drawing.Point(136, 296);
            this.propGridGraf.Name = "propGridGraf";
            this.propGridGraf.Size = new System.Drawing.Size(130, 130);
            this.propGridGraf.TabIndex = 5;
            this.propGridGraf.ViewBackColor = System.Drawing.Color.PaleGreen;
            this.propGridGraf.Visible = false;
            // 
            // propGridDsp
            // 
            this.propGridDsp.Location = new System.Drawing.Point(272, 296);
            this.propGridDsp.Name = "propGridDsp";
            this.propGridDsp.Size = new System.Drawing.Size(130, 130);
            this.propGridDsp.TabIndex = 6;
            this.propGridDsp.ViewBackColor = System.Drawing.Color.Khaki;
            this.propGridDsp.Visible = false;
            // 
            // LblOpzFil
            // 
            this.LblOpzFil.BackColor = System.Drawing.Color.MidnightBlue;
            this.LblOpzFil.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblOpzFil.Location = new System.Drawing.Point(-13, 27);
            this.LblOpzFil.Name = "LblOpzFil";
            this.LblOpzFil.Size = new System.Drawing.Size(844, 200);
            this.LblOpzFil.TabIndex = 7;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(831, 477);
            this.Controls.Add(this.LblOpzFil);
            this.Controls.Add(this.propGridDsp);
            this.Controls.Add(this.propGridGraf);
            this.Controls.Add(this.propGridSC);
            this.Controls.Add(this.staStrip);
            this.Controls.Add(this.menuStr);
            this.Controls.Add(this.PicBSpettro);
            this.ForeColor = System.Drawing.Color.Navy;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStr;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.SizeChanged += new System.EventHandler(this.FrmMain_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmMain_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.PicBSpettro)).EndInit();
            this.staStrip.ResumeLayout(false);
            this.staStrip.PerformLayout();
            this.menuStr.ResumeLayout(false);
            this.menuStr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private delegate void DelegateGestAudio(short[] buffer);
    
        void B_CicloGestDatiAudio(short[] inpBuffer)
        {
            if (this.InvokeRequired)
            {
                DelegateGestAudio MSPS = new DelegateGestAudio(B_CicloGestDatiAudio);
                Invoke(MSPS, new object[] { inpBuffer });
                return;
            }
            B01_CicloDatiAudio(inpBuffer);
        }
    
        int MOD_B01_1ElFreeBuf;     // dimensione sottobuffer
        int MOD_B01_Ctr;        // contatore cicli
    
        #region modulo B01 - ciclo gestione dati audio
    
        private void B01_CicloDatiAudio(short[] inp_Buffer)
        {
            MOD_B01_Ctr++;
            if (MOD_B01_Ctr <= 32 && Math.Abs(inp_Buffer.Max()) == 1)
            {
                W33_ResetCompleto();
                return;
            }
    
            W04_SeServeAdeguaBigBuffer(MOD_GtDsp.OpzDsp.LenBuffer, ref MOD_B01_1ElFreeBuf, ref MOD_BigBuffer);
            double[] Buff1elFiltraggioOrig = W29_RendiBufferDoubleDaShort(inp_Buffer);
            MOD_B01_1ElFreeBuf = B01B_AccodaInBigBufferConDecimazione(MOD_B01_1ElFreeBuf, Buff1elFiltraggioOrig, ref MOD_BigBuffer);
            if (MOD_B01_1ElFreeBuf < MOD_GtDsp.OpzDsp.LenBuffer) { return; }
            W05_AvviaTimer();
    
            MOD_B01_1ElFreeBuf = 0; //reset puntatore riempitivo BigBuffer
            double[] BuffFiltrato;  // getsione filtri
            double[] BuffPkCaduta;  // come BuffFiltrato, ma comprensivo del exp div,
            //  cade lentamente per capire il max piu' realistico. 
            MOD_Filtri.ApplicaFiltri(MOD_BigBuffer, ref MOD_GtDsp, out BuffFiltrato, out BuffPkCaduta);
    
            W08_RiproduciSegnAudio(BuffFiltrato, MOD_AudioOut);
    
            if (PicBSpettro.Visible && this.WindowState != FormWindowState.Minimized)
            {
                MOD_GrafSpettro.PosMouse = new Point((int)W21_RendiXMouseSuPicBSpettro(), (int)W22_RendiYMouseSuPicBSpettro());
                MOD_GrafSpettro.DisegnaSpettro(MOD_Opzioni, MOD_GtDsp, BuffPkCaduta, ref PicBSpettro);
            }
            B01F_AvvertiSegnalePocoOTroppo(MOD_BigBuffer, BuffFiltrato);
            B01I_SeDeviMostraOscilloscopio(MOD_BigBuffer, MOD_Opzioni, "Buffer di input", ref menuVediOscilloscopioInp, ref MOD_ScopeInp);
            B01I_SeDeviMostraOscilloscopio(BuffFiltrato, MOD_Opzioni, "Buffer filtrato", ref menuVediOscilloscopioOut, ref MOD_ScopeOut);
            B01L_MostraDatiMouse(MOD_GtDsp);
            B01M_SeDeviMostraProspettiInfo();
    
            if (MOD_FrmMorse != null) { MOD_FrmMorse.ElaboraBuffer(BuffFiltrato); }
    
            W06_MostraDurataDaTimer("Durata ciclo B01... ");
        }
    
        private int B01B_AccodaInBigBufferConDecimazione(int inp_ind1ElFree, double[] inp_Buffer,
                                                                 ref double[] io_BigBuffer)
        {
            for (int i = 0; i < inp_Buffer.Length; i++)
            {
                io_BigBuffer[i + inp_ind1ElFree] = inp_Buffer[i];
            }
            return inp_ind1ElFree + inp_Buffer.Length;
        }
    
        private void B01F_AvvertiSegnalePocoOTroppo(double[] inp_Buffer, double[] inp_BufferFiltrato)
        {
            double K0 = inp_Buffer.Max();
            if (K0 < -inp_Buffer.Min()) { K0 = -inp_Buffer.Min(); }
            if (K0 > 0.995)
            {
                staStripLed.BackColor = Color.Red;
                staStripLbl.Text = "SEGNALE: " + K0.ToString("0.000  ");
                staStripLbl.Text += "TROPPO FORTE! ";
                staStripLbl.Text += "   Filtrato = " + inp_BufferFiltrato.Max().ToString("0.0000 ");
                staStripProgBar.Value = staStripProgBar.Maximum;
                if (!menuVediSfondoChiaro.Checked)
                {
                    LblOpzFil.BackColor = Color.FromArgb(255, 192, 0, 0);
                }
            }
            else
            {
                if (!menuVediSfondoChiaro.Checked)
                {
                    LblOpzFil.BackColor = GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
                }
                staStripLed.BackColor = Color.LightGray;
                staStripLbl.Text = "SEGNALE: " + K0.ToString("0.0000  ");
                if (K0 < 0.01)
                {
                    staStripLbl.Text += "TROPPO DEBOLE ";
                    staStripLed.BackColor = Color.Orange;
                }
                else if (K0 < 0.1)
                {
                    staStripLbl.Text += "DEBOLE        ";
                    staStripLed.BackColor = Color.Yellow;
                }
                else
                {
                    staStripLbl.Text += "OK            ";
                    staStripLed.BackColor = Color.Green;
                }
                double P0 = inp_BufferFiltrato.Max();
                if (P0 < -inp_BufferFiltrato.Min()) { P0 = -inp_BufferFiltrato.Min(); }
                staStripLbl.Text += "   Filtrato = " + P0.ToString("0.0000 ");
                if (P0 > 1) { staStripLbl.Text += " *** USA AGC ***"; staStripLed.BackColor = Color.Red; }
                int Q0 = (int)(staStripProgBar.Maximum * K0);
                if (Q0 > staStripProgBar.Maximum) { Q0 = staStripProgBar.Maximum; }
                staStripProgBar.Value = Q0;
            }
        }
    
        private void B01I_SeDeviMostraOscilloscopio(double[] inp_BufferFiltrato, Filter_Opzioni inp_ScOpz, string inp_Titolo,
                                                     ref ToolStripMenuItem io_MenuVediOscilloscopio, ref GT_Oscilloscopio io_Scope)
        {
            if (io_MenuVediOscilloscopio.Checked)
            {
                bool OK1 = true;
                io_Scope.Title = inp_Titolo;
                io_Scope.MostraOscilloscopio(inp_BufferFiltrato, inp_ScOpz.ZAsyncMeglioFalse, ref OK1);
                if (!OK1) { io_MenuVediOscilloscopio.Checked = false; }
            }
        }
    
        private void B01L_MostraDatiMouse(GT_DSP inp_Dsp)
        {
            string DatiWin = W19_TestoDatiSorvolatiDalMouse(inp_Dsp);
            W20_MostraDatiInToolTip(DatiWin);
        }
    
        private void B01M_SeDeviMostraProspettiInfo()
        {
            if (menuStrumentiProspettiDUT.Checked)
            {
                MOD_ProspInfo.MostraProspettiInfo(1, MOD_Opzioni.SRPerWindows, 0, MOD_GtDsp);
            }
            if (!MOD_ProspInfo.RendiSeProspInfoAperti()) { menuStrumentiProspettiDUT.Checked = false; }
        }
    
        #endregion
    
        #region modulo W01 - apertura pagina principale
    
        private void W01MostraMessaggio(string inpMessage)
        {
            // mostra messaggio nella Forms principale
            this.Text = Application.ProductName + ", by " + Application.CompanyName + " - " + inpMessage + CRLF;
        }
    
        #endregion
    
        #region modulo W02 - prepara device audio per WinMM
        //
        private void W02_PreparaAudioConWinMm(int inp_NumDeviceInp, int inp_NumDeviceOut, int inp_SRPerWindows)
        {
            System.Diagnostics.Trace.Assert(MOD_WIn == null, "FrmMain, MOD_WIn != null");
            var DatiFormatoWinMM = W02A_RendiSampleRatePerWinMM(MOD_Opzioni.SRPerWindows);
            MOD_AudioOut.OpenWinMmOut(inp_NumDeviceOut, inp_SRPerWindows, DatiFormatoWinMM);
            try
            {
                MOD_WIn = new WaveIn(inp_NumDeviceInp);
            }
            catch (ArgumentOutOfRangeException)
            {
                MOD_Opzioni.NumDeviceInp = -1;
                MessageBox.Show(string.Format("Opzione NumDeviceInp non valida: {0:##0}, ci forzo -1 (Default WAVE input)", inp_NumDeviceInp), "FORZATURA NUM. DEVICE");
                MOD_WIn = new WaveIn(MOD_Opzioni.NumDeviceInp);
            }
            Trace.WriteLine("- Device ID:    " + MOD_WIn.Capabilities.DeviceId.ToString());
            Trace.WriteLine("- Manufacturer: " + MOD_WIn.Capabilities.Manufacturer.ToString() + "  -  Name: " + MOD_WIn.Capabilities.Name.ToString());
            MOD_WIn.BufferQueueSize = 256;        // dimensione in short del buffer che arriva da WaveIN
            MOD_WIn.BufferSize = LEN_BUF_MIN;     // numero di sample per ogni buffer di WaveIN
            MOD_WIn.DataReady += WaveIn_DataReady;
            MOD_WIn.Open(DatiFormatoWinMM);
            MOD_WIn.Start();
            W02B_PreparaTabDevAudio(out MOD_TabDevAudioInp, out MOD_TabDevAudioOut);
        }
    
        private WaveFormat W02A_RendiSampleRatePerWinMM(double inp_SRNom)
        {
            // prepara gestione audio per libreria WinMM
            WaveFormat DatiFormatoWinMM;
            if (inp_SRNom == 8000) { DatiFormatoWinMM = WaveFormat.Pcm8Khz16BitMono; }
            else if (inp_SRNom == 11025) { DatiFormatoWinMM = WaveFormat.Pcm11Khz16BitMono; }
            else if (inp_SRNom == 12000) { DatiFormatoWinMM = WaveFormat.Pcm12Khz16BitMono; }
            else if (inp_SRNom == 16000) { DatiFormatoWinMM = WaveFormat.Pcm16Khz16BitMono; }
            else if (inp_SRNom == 22050) { DatiFormatoWinMM = WaveFormat.Pcm22Khz16BitMono; }
            else if (inp_SRNom == 24000) { DatiFormatoWinMM = WaveFormat.Pcm24Khz16BitMono; }
            else if (inp_SRNom == 32000) { DatiFormatoWinMM = WaveFormat.Pcm32Khz16BitMono; }
            else if (inp_SRNom == 44100) { DatiFormatoWinMM = WaveFormat.Pcm44Khz16BitMono; }
            else if (inp_SRNom == 48000) { DatiFormatoWinMM = WaveFormat.Pcm48Khz16BitMono; }
            else if (inp_SRNom == 96000) { DatiFormatoWinMM = WaveFormat.Pcm96Khz16BitMono; }
            else
            {
                System.Diagnostics.Trace.Assert(false, "FrmMain, W02A_ImpostaSampleRateWinMM, SRNom non previsto: " + inp_SRNom.ToString());
                DatiFormatoWinMM = WaveFormat.Pcm48Khz16BitMono;
            }
            return DatiFormatoWinMM;
        }
        private void W02B_PreparaTabDevAudio(out string[] io_TabDevAudioInp, out string[] io_TabDevAudioOut)
        {
            // prepara le liste delle device audio per poterle mostrare
            io_TabDevAudioInp = new string[WaveIn.Devices.Count];
            var MSP1 = new WaveInDeviceCaps[WaveIn.Devices.Count]; WaveIn.Devices.CopyTo(MSP1, 0);
            for (int i = 0; i < MSP1.Length; i++)
            {
                WaveInDeviceCaps P1 = MSP1[i];
                io_TabDevAudioInp[i] = "NumDevice " + P1.DeviceId.ToString() + "   " + P1.Name;
            }
    
            io_TabDevAudioOut = new string[WaveOut.Devices.Count];
            var MSP2 = new WaveOutDeviceCaps[WaveOut.Devices.Count]; WaveOut.Devices.CopyTo(MSP2, 0);
            for (int i = 0; i < MSP2.Length; i++)
            {
                WaveOutDeviceCaps P2 = MSP2[i];
                io_TabDevAudioOut[i] = "NumDevice " + P2.DeviceId.ToString() + "   " + P2.Name;
            }
        }
        #endregion
    
        #region modulo W03 - chiude device audio (prima della uscita)
    
        private void W03_ChiudiAudioWinMM()
        {
            MOD_WIn.DataReady -= WaveIn_DataReady;
            W03A_AspettaUnPoco();
            MOD_WIn.Stop();
            MOD_AudioOut.CloseWinMmOut();
            W03A_AspettaUnPoco();
            MOD_WIn.Dispose();
            MOD_WIn = null;
        }
    
        private void W03A_AspettaUnPoco()
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
        #endregion
    
        #region modulo W04 - se serve adegua big buffer iniziale
        //
        private void W04_SeServeAdeguaBigBuffer(int inp_LenBuffer, ref int io_1ElFreeBuf, ref double[] io_BigBuffer)
        {
            if (io_BigBuffer.Length == inp_LenBuffer) { return; }
            io_BigBuffer = new double[inp_LenBuffer];
            io_1ElFreeBuf = 0;
            W33_ResetCompleto();
        }
        #endregion
    
        #region modulo W05 - avvia timer per misure
    
        private void W05_AvviaTimer()
        {
            MOD_sWatch.Restart();
        }
        #endregion
    
        #region modulo W06 - mostra durata elaborazione dati interni
    
        int MOD_W06_CicliDaUltReset;
        double MOD_TotDurate;     // somma delle durate dall'ultimo reset, in ms
        double MOD_W06_MaxDur;
    
        private void W06_MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1)
        {
            MOD_sWatch.Stop();
            double DurataOElab = (double)(MOD_sWatch.ElapsedTicks - 1) / Stopwatch.Frequency * 1000 * inpMultiplier;
            if (MOD_W06_CicliDaUltReset == 1) { MOD_W06_MaxDur = 0; }
            if (DurataOElab > MOD_W06_MaxDur) { MOD_W06_MaxDur = DurataOElab; }
            MOD_TotDurate += DurataOElab;
            MOD_W06_CicliDaUltReset++;
            string M1 = string.Format("{0,10:##,##0.000} ms", DurataOElab);
            M1 += string.Format(" - Media {0,10:##,##0.000} ms", MOD_TotDurate / MOD_W06_CicliDaUltReset);
            M1 += string.Format(" su {0:###,###,##0} cicli ", MOD_W06_CicliDaUltReset);
            M1 += string.Format(" - Max {0:##,##0.0}", MOD_W06_MaxDur);
            M1 += string.Format(" / {0:##,##0.0} ms", 1000 * MOD_GtDsp.OpzDsp.LenBuffer / MOD_GtDsp.DspDutAA.SRVero);
            W01MostraMessaggio(inpMessage + M1);
        }
        #endregion
    
        #region modulo W07 - mette opzioni Dsp di default (in assenza di ficheri con opzioni)
        //
        private void W07_MettiOpzioniDspDefault(Filter_Opzioni inp_Opz, GT_DSP io_Dsp)
        {
            if (io_Dsp.OpzDsp.LenBuffer == 16384 && !File.Exists(io_Dsp.OpzDsp.RendiNomeFileOpzioni()))
            {
                io_Dsp.OpzDsp.LenBuffer = 4096;
            }
            io_Dsp.OpzDsp.FreqDutNomBB = 0;
            io_Dsp.OpzDsp.FreqDutNomCC = 0;
            io_Dsp.OpzDsp.FreqMinNonAzzerata = 0;
            io_Dsp.SRNom = inp_Opz.SRPerWindows;
            io_Dsp.DspDutAA.SRNom = io_Dsp.SRNom;
        }
        #endregion
    
        #region modulo W08 - riproduce segnale audio
    
        // passa segnale da suonare
        private void W08_RiproduciSegnAudio(double[] inp_BuffFiltrato, GT_AudioOUT inp_AudioOut)
        {
            // riproduce su Winmm, che pero' dice anche di volume
            double[] BuffPerAudio = W08A_MoltiplicaMaxShort(inp_BuffFiltrato);
            inp_AudioOut.PlayData(BuffPerAudio);
        }
    
        private double[] W08A_MoltiplicaMaxShort(double[] inp_Buffer)
        {
            const double K1 = 32767;
            double[] ans = new double[inp_Buffer.Length];
            for (int i = 0; i < inp_Buffer.Length; i++)
            {
                ans[i] = K1 * inp_Buffer[i];
            }
            return (double[])ans.Clone();
        }
    
        #endregion
    
        #region modulo W10 - gestioni opzioni filtri
        //
        private void W10_GestioneOpzioniFiltri(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (propGridSC.Visible || propGridDsp.Visible || propGridGraf.Visible) { return; }
    
            Filtri_GestioneOpz.FreqMassima = MOD_GtDsp.SRVero / 2;
            LblOpzFil.Text = Filtri_GestioneOpz.GestioneTasti(sender, e);
        }
    
        #endregion
    
        byte MOD_W11_VistaAttiva;
    
        #region W11 - ruota pannelli
    
        private void W11_RuotaPannelli(ref Label io_Lbl, ref PictureBox io_PBox)
        {
            MOD_W11_VistaAttiva++;
            MOD_W11_VistaAttiva = (byte)(MOD_W11_VistaAttiva % 2);
            switch (MOD_W11_VistaAttiva)
            {
                case 0:
                    PicBSpettro.Visible = true;
                    break;
                case 1:
                    PicBSpettro.Visible = false; ; break;
                default:
                    System.Diagnostics.Trace.Assert(false, "W11_RuotaPannelli, valore non previsto in MOD_W11_VistaAttiva: " + MOD_W11_VistaAttiva.ToString());
                    break;
            }
            W12_RidimensionaControlli(ref io_Lbl, ref io_PBox);
        }
        #endregion
    
        #region modulo W12 - ridimensiona controlli
        // riempie la forma in modo appropriato, stando attenti ai pannelli semichiusi
        private void W12_RidimensionaControlli(ref Label io_Lbl, ref PictureBox io_PBox)
        {
            if (WindowState == FormWindowState.Minimized) { return; }
    
            if (this.Height < 500) { this.Height = 500; }
            if (this.Width < 800) { this.Width = 800; }
    
            io_Lbl.Left = 0;
            io_Lbl.Top = menuStr.Height;
            io_Lbl.Width = Size.Width - this.DefaultMargin.Size.Width;
            if (io_PBox.Visible)
            {
                io_Lbl.Height = (ClientSize.Height - menuStr.Height - staStrip.Height) / 2;
            }
            else
            {
                io_Lbl.Height = ClientSize.Height - menuStr.Height - staStrip.Height;
            }
    
            io_PBox.Left = 0;
            io_PBox.Width = Size.Width - this.DefaultMargin.Size.Width;
            if (io_Lbl.Visible)
            {
                io_PBox.Top = io_Lbl.Height + menuStr.Height;
                io_PBox.Height = ClientSize.Height - io_Lbl.Height - menuStr.Height - staStrip.Height;
    
            }
            else
            {
                io_PBox.Top = menuStr.Height;
                io_PBox.Height = ClientSize.Height - menuStr.Height - staStrip.Height - menuStr.Top;
            }
            MOD_GrafSpettro.RidimensionaGrafica(PicBSpettro);
        }
    
        #endregion
    
    
        // Module W16.ForzaCoerenzaOpzioni 
        double MOD_W16_SRPerWindowsIni;
        int MOD_W16_NumDeviceInp = -999999;
        int MOD_W16_NumDeviceOut = -999999;
    
        #region modulo W16 - per forzare coerenza opzioni
    
        private void W16_ForzaCoerenzaOpzioni()
        {
            if (MOD_W16_SRPerWindowsIni == 0) { MOD_W16_SRPerWindowsIni = MOD_Opzioni.SRPerWindows; }
            if (MOD_W16_NumDeviceInp < -10) { MOD_W16_NumDeviceInp = MOD_Opzioni.NumDeviceInp; }
            if (MOD_W16_NumDeviceOut < -10) { MOD_W16_NumDeviceOut = MOD_Opzioni.NumDeviceOut; }
            W16A_ForzaChiusuraPerCambioSampleRate();
            W16C_ForzaChiusuraPerCambioNumDevice();
    
            MOD_GrafSpettro.AggiustaAscisseMassime(MOD_GtDsp);
            MOD_GtDsp.DspDutAA.FreqDutNom = MOD_GtDsp.OpzDsp.FreqDutNomAA;
            MOD_GtDsp.FreqDutNom = MOD_GtDsp.OpzDsp.FreqDutNomAA;
            JalriTro.GT_DSP_Normalizza.NomeDeviceInp = MOD_WIn.Capabilities.Name;
            JalriTro.GT_DSP_Normalizza.SampleRateNom = MOD_GtDsp.SRNom;
    
            if (MOD_GtDsp.OpzDsp.BandaMax < MOD_GtDsp.RendiMinimoValOKBandaMax())
            {
                MOD_GtDsp.OpzDsp.BandaMax = (int)MOD_GtDsp.RendiMinimoValOKBandaMax();
            }
    
            GT_GRAF_Opzioni OpzGraf = MOD_GrafSpettro.MOD_GtGraf.OpzGraf;
            if (OpzGraf.TipoGrafico != EnumTipoGrafico.Curva)  { OpzGraf.TipoGrafico = EnumTipoGrafico.Curva; }
            if (OpzGraf.SpessoreTracce > 1) { OpzGraf.SpessoreTracce = 1; }
        }
    
        private void W16A_ForzaChiusuraPerCambioSampleRate()
        {
            if (MOD_W16_SRPerWindowsIni != MOD_Opzioni.SRPerWindows)
            {
                MessageBox.Show("HAI CAMBIATO IL SAMPLE RATE: DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO SAMPLE RATE.", "CHIUDI IL PROGRAMMA E RILANCIALO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MOD_ForzaFine = true;
                Application.Exit();
            }
        }
    
    
        private void W16C_ForzaChiusuraPerCambioNumDevice()
        {
            if (MOD_Opzioni == null) { return; }
            if (MOD_W16_NumDeviceInp != MOD_Opzioni.NumDeviceInp)
            {
                MessageBox.Show("HAI CAMBIATO IL NUMERO DEVICE AUDIO (INPUT): DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO DEVICE AUDIO.", "CHIUDI IL PROGRAMMA E RILANCIALO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MOD_ForzaFine = true;
                Application.Exit();
                return;
            }
            if (MOD_W16_NumDeviceOut != MOD_Opzioni.NumDeviceOut)
            {
                MessageBox.Show("HAI CAMBIATO IL NUMERO DEVICE AUDIO (OUTPUT): DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO DEVICE AUDIO.", "CHIUDI IL PROGRAMMA E RILANCIALO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MOD_ForzaFine = true;
                Application.Exit();
            }
        }
    
        #endregion
    
        #region modulo W18.CambiaFreqNotaDut  -  cambio freq nota assegnandola in base al mouse
    
        private void W18_CambiaFreqNotaDut(float inp_AscMouse, ref GT_DSP io_GtDsp)
        {
            // n.b. dunque inp_AscMouse è in coordinate di picture grafico, occorre convertirla in coord Fft, funzioni sotto
            double FreqPuntMo = MOD_GrafSpettro.RendiValXDaXGraf(inp_AscMouse, true); // freq pore i DUT
            double Freq1 = io_GtDsp.DspDutAA.RendiFreqPkDaFft(FreqPuntMo);
            Freq1 = Math.Floor(Freq1 + 0.49);
            io_GtDsp.OpzDsp.FreqDutNomAA = Freq1;
            Filtri_GestioneOpz.FreqDoppioClic = Freq1;
    
            // azzera opzioni filtri
            W33_ResetCompleto();
            W16_ForzaCoerenzaOpzioni(); // accosta i parametri
        }
    
        #endregion
    
        #region modulo W19 - per gestire dati sorvolati dal mouse
        private string W19_TestoDatiSorvolatiDalMouse(GT_DSP inp_Dsp)
        {
            if (!PicBSpettro.Visible) { return ""; }
            float PosXMo = W21_RendiXMouseSuPicBSpettro();
            if (PosXMo < 0 || PosXMo > PicBSpettro.Width) { return ""; }
            float PosYMo = W22_RendiYMouseSuPicBSpettro();
            if (PosYMo < 0 || PosYMo > PicBSpettro.Height) { return ""; }
    
            double ValyDUTMo = MOD_GrafSpettro.RendiValYDaYGraf(PosYMo, true);
            string MtTempo1 = "";
            double P0 = MOD_GrafSpettro.RendiValXDaXGraf(PosXMo, true);
            GT_DSP_DUT MXDD = inp_Dsp.DspDutAA;
            MtTempo1 += string.Format("Picco mouse  {0,-10:###,##0.0} Hz   ", MXDD.RendiFreqPkDaFft(P0));
            MtTempo1 += string.Format("{0,-6:###0.0} dB", (MXDD.RendiAmpPkInDbDaFft(P0))); MtTempo1 += CRLF;
            MtTempo1 += string.Format("Punt. mouse  {0,-10:###,##0.0} Hz   ", P0);
            MtTempo1 += string.Format("{0,-6:####0.0} dB ", ValyDUTMo);
            return MtTempo1;
        }
    
        System.Windows.Forms.ToolTip MOD_W20_tTip = new System.Windows.Forms.ToolTip();
    
        private void W20_MostraDatiInToolTip(string inp_TestoDaMostrare)
        {
            MOD_W20_tTip.Active = true;
            if (MOD_W20_tTip.AutoPopDelay != 1010)
            {
                MOD_W20_tTip.AutoPopDelay = 1010;
                MOD_W20_tTip.InitialDelay = 500;
                MOD_W20_tTip.ShowAlways = false;
                MOD_W20_tTip.ForeColor = Color.Navy;
                MOD_W20_sWatch.Restart();
            }
            if (MOD_W20_sWatch.ElapsedMilliseconds < 300) { return; }
            MOD_W20_tTip.SetToolTip(PicBSpettro, inp_TestoDaMostrare);
            MOD_W20_sWatch.Stop(); MOD_W20_sWatch.Restart();
        }
    
        private float W21_RendiXMouseSuPicBSpettro()
        {
            return (Control.MousePosition.X - this.Left - this.DefaultMargin.Size.Width);
        }
    
    
        private float W22_RendiYMouseSuPicBSpettro()
        {
            return (Control.MousePosition.Y - this.Top - PicBSpettro.Top - menuStr.Height - this.DefaultMargin.Size.Width);
        }
        #endregion
    
        #region modulo W29 - conversione buffer da short a double
        //
    
        double[] W29_RendiBufferDoubleDaShort(short[] inp_BufferShort)
        {
            double[] ans = new double[inp_BufferShort.Length];
            double k1 = 1;   // fattore di normalizzazione
            for (int i = 0; i < inp_BufferShort.Length; i++)
            {
                ans[i] = k1 * inp_BufferShort[i] / (32768);
            }
            return ans;
        }
    
        #endregion
    
        #region modulo W33 - reset completo
        //
    
        private void W33_ResetCompleto()
        {
            MOD_GtDsp.ResetCompleto();
    
            MOD_W06_MaxDur = 0;
            MOD_W06_CicliDaUltReset = 0;
            MOD_TotDurate = 0;
            MOD_GtDeb.StWatchReset();
        }
    
        #endregion
    
        #region modulo W34 - associa le propertygrid con le opzioni
        //
        private void W34_AssociaPropertyGridConOpzioni(Filter_Opzioni inP_OpzSc)
        {
            propGridSC.SelectedObject = inP_OpzSc;
            propGridSC.Text = "Ctrl+O quando finito";
            propGridDsp.Text = "Ctrl+D quando finito";
            propGridGraf.SelectedObject = this.MOD_GrafSpettro.MOD_GtGraf.OpzGraf;
            propGridGraf.Text = "Ctrl+G quando finito";
        }
    
        #endregion

        private System.Windows.Forms.PictureBox PicBSpettro;
        private System.Windows.Forms.StatusStrip staStrip;
        private System.Windows.Forms.ToolStripStatusLabel staStripLbl;
        private System.Windows.Forms.MenuStrip menuStr;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileEsci;
        private System.Windows.Forms.ToolStripMenuItem menuVedi;
        private System.Windows.Forms.ToolStripMenuItem menuVediRuotaPannelli;
        private System.Windows.Forms.ToolStripMenuItem menuVediSfondoChiaro;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomAmpiezza;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomFrequenza;
        private System.Windows.Forms.ToolStripMenuItem menuStrumenti;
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
        private System.Windows.Forms.ToolStripMenuItem menuFileSalvaPng;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem menuVediOscilloscopioInp;
        private System.Windows.Forms.ToolStripMenuItem menuVediZoomReset;
        private System.Windows.Forms.ToolStripMenuItem menuVediDevices;
        private System.Windows.Forms.Label LblOpzFil;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiDefaultOpzFiltri;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiProspettiDUT;
        private System.Windows.Forms.ToolStripMenuItem menuStrumentiMorse;
        private System.Windows.Forms.ToolStripMenuItem menuVediOscilloscopioOut;
    }
}
