using System;
using System.Windows.Forms;

namespace FENREREN // 5.0.0 / 12-08-24  
{
  public partial class FrmHelpSu : Form
  {
    const string CRLF = "\r\n";

    public FrmHelpSu()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Static, so the count is shared by every instance of this form; Load increments it and
    /// FormClosing decrements it, so it is 0 while no instance is open.
    /// </summary>
    private static int MOD_NumIstanza = 0;  // n° di istanze attive di questa form meno gli eventuali ritiri e meno 1.

    // MOD_DescrizionePgrm può essere avvalorato da chi chiama prima che venga visualizzato questo Form:
    private string MOD_DescrizionePgrm = "";

    public string DescrizionePgrm {
      get { return MOD_DescrizionePgrm; }
      set { MOD_DescrizionePgrm = value; }
    }

    /// <summary>
    /// When an instance is already open, Close is requested but the rest of Load still runs, so the
    /// text boxes are filled and the counter is incremented anyway; FormClosing then brings it back
    /// down.
    /// </summary>
    private void FrmHelpSu_Load(object sender, EventArgs e)
    {
      // per l'utente finale non ci deve essere più di una istanza di questo Form, chi chiama deve controllare che non sia già aperto un Form
      // nel caso il codice alla Form_Load non deve essere eseguito:

      if (MOD_NumIstanza > 0) {
        Close();
      }

      W11_AvvaloraTextBoxAutore();
      W12_AvvaloraTextBoxCommento();

      MOD_NumIstanza++;
    }

    private void FrmHelpSu_FormClosing(object sender, FormClosingEventArgs e)
    {
      MOD_NumIstanza--;
    }

    private void FrmHelpSu_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape) {
        Close();
      }
    }

    /// <summary>
    /// Selection is reset to 0/0 after setting Text so the read-only box opens with the caret at
    /// the start and nothing highlighted.
    /// </summary>
    private void W11_AvvaloraTextBoxAutore()
    {
      string stringa = "";
      stringa += CRLF + "Programma ideato, progettato, scritto e provato " + CRLF;
      stringa += "da " + Application.CompanyName + "." + CRLF;
      stringa += CRLF;
      stringa += "E gli errori?" + CRLF;
      stringa += "Miei anche quelli :-)";
      tBoxAutore.Text = stringa;
      tBoxAutore.SelectionStart = 0;
      tBoxAutore.SelectionLength = 0;
    }

    private void W12_AvvaloraTextBoxCommento()
    {
      string stringa = "";
      stringa += CRLF;
      stringa += Application.ProductName + ", release " + Application.ProductVersion;
      // The date shown is the executable's last-write time on disk, formatted as year/month/day.
      stringa += " del " + System.IO.File.GetLastWriteTime(Application.ExecutablePath).ToString("yyyy/MM/dd") + "." + CRLF;
      stringa += CRLF;
      // DescrizionePgrm must be set before Show, because it is read only here, once, during Load.
      stringa += DescrizionePgrm + CRLF;
      stringa += CRLF;
      stringa += "ATTENZIONE: questo software è gratuito, l'AUTORE DECLINA OGNI RESPONSABILITÀ per danni ";
      stringa += "e malfunzionamenti di ogni genere anche se dovuti a propri errori. ";
      stringa += "Chi non è d'accordo non l'usi.";
      stringa += "\r\n\r\n";
      stringa += "Premi Esc per chiudere.";
      tBoxCommento.Text = stringa;
      tBoxCommento.SelectionStart = 0;
      tBoxCommento.SelectionLength = 0;
    }
  }
}
