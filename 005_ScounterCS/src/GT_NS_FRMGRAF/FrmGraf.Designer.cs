namespace GT_NS_FRMGRAF
{
    using System.Windows.Forms;

    public partial class FrmGraf : Form
    {
        private System.ComponentModel.IContainer components = null;

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Il metodo Dispose esegue la pulitura finale del metodo dopo la sua rimozione
        /// nel metodo Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // NOTA: la procedura che segue è richiesta da Progettazione Windows Form
        // Può essere modificata in Progettazione Windows Form.  
        // Non modificarla nell'editor del codice.

        private MenuStrip MenuStripGraf;
        private ToolStripMenuItem MenuFile;
        private ToolStripMenuItem MenuFileEsci;
        private ToolStripMenuItem MenuFileSalva;
        private PictureBox PicBGraf;
        private System.Windows.Forms.StatusStrip staStrip;
        private PropertyGrid propGridGraf;
        private ToolStripMenuItem MenuStrumenti;
        private ToolStripMenuItem MenuStrumentiOpzioniGrafiche;
        private ToolStripMenuItem MenuFileSalvaDati;
        private ToolStripMenuItem MenuFileConfronta;
        private ToolStripMenuItem MenuHelp;
        private ToolStripMenuItem MenuHelpHelp;
        private ToolStripMenuItem MenuFileMostraDati;
        private ToolStripMenuItem MenuStrumentiStatistiche;
        private System.Windows.Forms.ToolStripSeparator MenuStrumentiSep1;
        private ToolStripMenuItem MenuStrumentiDerivata;
        private ToolStripMenuItem MenuStrumentiIntegrale;
        private ToolStripMenuItem MenuStrumentiMediaDaIni;
        private ToolStripMenuItem MenuStrumentiMediaSmorzata;
        private ToolStripMenuItem MenuFileCombinaGrafici;
        private ToolStripMenuItem MenuStrumentiFoto;
        private ToolStripMenuItem MenuVedi;
        private ToolStripMenuItem MenuVediSfondoChiaro;
        private ToolStripMenuItem MenuVediSpessore;
        private ToolStripMenuItem MenuVediZoomAscisse;
        private ToolStripMenuItem MenuVediZoomOrdinate;
        private ToolStripMenuItem MenuVediZoomReset;
        private ToolStripMenuItem MenuVediMedieMobili;
        private ToolStripMenuItem MenuVediZoomInverti;
        private ToolStripMenuItem MenuVediMedieAGruppi;
        private ToolStripMenuItem MenuStrumentiDeltaPC;
        private ToolStripMenuItem MenuStrumentiUnoOgni;
        private ToolStripMenuItem MenuStrumentiPolare;
        private ToolStripMenuItem MenuStrumentiNormalizzazione;
        private ToolStripMenuItem MenuStrumentiSelettivita;

        #endregion
    }
}
