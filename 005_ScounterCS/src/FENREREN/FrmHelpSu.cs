/*
 * Shows an about box: Load fills two read-only text boxes, one with an author credit built from
 * Application.CompanyName and one with the product name, version, the executable's last write
 * date, the caller's DescrizionePgrm and a disclaimer, and pressing Esc closes the form. A static
 * counter shared by every instance goes up on Load and down on FormClosing, and a form loaded
 * while the count is above zero calls Close.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FENREREN
{
    public partial class FrmHelpSu : Form
    {
        private const string CRLF = "\r\n";
        private static int MOD_NumIstanza;
        private string MOD_DescrizionePgrm = "";
        /// <summary>
        /// Read only once, inside Load, so it must be set before the form is shown; a later change
        /// does not reach the text box.
        /// </summary>
        public string DescrizionePgrm
        {
            get { return MOD_DescrizionePgrm; }
            set { MOD_DescrizionePgrm = value; }

        }

        public FrmHelpSu()
        {
            InitializeComponent();
        }

        private void FrmHelpSu_FormClosing(object sender, FormClosingEventArgs e)
        {
            MOD_NumIstanza -= 1;
        }

        /// <summary>
        /// The designer sets KeyPreview, so Esc reaches this handler even while a text box has
        /// focus.
        /// </summary>
        private void FrmHelpSu_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Escape)
                Close();

        }

        private void FrmHelpSu_Load(object sender, EventArgs e)
        {

            if (MOD_NumIstanza > 0)
                Close();

            W11_AvvaloraTextBoxAutore();
            W12_AvvaloraTextBoxCommento();

            MOD_NumIstanza += 1;

        }


        private void W11_AvvaloraTextBoxAutore()
        {

            string wT = "";


            wT += CRLF + "Programma ideato, progettato, scritto e provato " + CRLF;
            wT = wT + "da " + Application.CompanyName + "." + CRLF;
            wT += CRLF;
            wT += "E gli errori?" + CRLF;
            wT += "Miei anche quelli :-)";


            tBoxAutore.Text = wT;
            // Puts the caret at the start with nothing selected, so the text is not shown
            // highlighted.
            tBoxAutore.SelectionStart = 0;
            tBoxAutore.SelectionLength = 0;

        }

        private void W12_AvvaloraTextBoxCommento()
        {

            string wT = "";

            wT += CRLF;
            wT = wT + Application.ProductName + ", release " + Application.ProductVersion;
            // In a custom format the '/' stands for the culture's date separator, so the output
            // may show '.' or '-' instead.
            wT = wT + " del " + File.GetLastWriteTime(Application.ExecutablePath).ToString("yyyy/MM/dd") + "." + CRLF;

            wT += CRLF;
            wT = wT + DescrizionePgrm + CRLF;

            wT += CRLF;
            wT += "ATTENZIONE: questo software è gratuito, l'AUTORE DECLINA OGNI RESPONSABILITÀ per danni " + "e malfunzionamenti di ogni genere anche se dovuti a propri errori. " + "Chi non è d'accordo non l'usi.";
            wT += "\r\n\r\n";
            wT += "Premi Esc per chiudere.";

            tBoxCommento.Text = wT;
            tBoxCommento.SelectionStart = 0;
            tBoxCommento.SelectionLength = 0;

        }

    }
}
