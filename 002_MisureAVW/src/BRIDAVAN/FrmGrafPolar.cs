/*
 * Shows a polar chart of one main series plus up to three overlays, drawn onto an off-screen
 * bitmap that the picture box displays. The caller fills the data arrays, axis range, labels and
 * formats through the properties, then calls DisegnaGrafico; passing true copies those values into
 * the GT_GRAF_Polar options before drawing. Resizing recreates the bitmap and redraws, and the
 * menus invert the background, cycle trace thickness, save a PNG, show help, or open a property
 * grid that edits the live options and triggers a redraw when closed. TabY must hold data before
 * Load runs, because Load, the option setup and the tooltip all read it.
 */
using ZALDAVAN_Polar;
using GT_NS_FRMTESTO;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;


namespace BRIDAVAN // ver. 1.0.0 2024.08.18
{
  public partial class FrmGrafPolar : Form
  {
    const string CRLF = "\r\n";           // CR + LF  (13 + 10)

    /// <summary>
    /// The bitmap starts at the picture box's designer size, and MOD_Graphics draws into it; every
    /// drawing call goes through that Graphics object, passed by ref.
    /// </summary>
    public FrmGrafPolar()
    {
      InitializeComponent();
      MOD_Bmp = null;
      MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
      MOD_Graphics = Graphics.FromImage(MOD_Bmp);
    }

    /// <summary>
    /// Off-screen canvas replaced on every resize, so MOD_Graphics has to be recreated at the same
    /// time or drawing would go to the old bitmap.
    /// </summary>
    Bitmap MOD_Bmp;
    Graphics MOD_Graphics;

    Color MOD_ColMax = Color.Black;

    GT_GRAF_Polar MOD_GraGtPolar = new GT_GRAF_Polar();
    /// <summary>
    /// Closed and disposed together with this form when it is set.
    /// </summary>
    FrmGrafPolar MOD_FrmAux;
    string MOD_StringaFormatX = "";
    string MOD_StringaFormatY = "";
    string MOD_Title = "";
    float MOD_WidthLegYFrm = 90f;   // default: al max 90 caratteri a sinistra, chi usa Frm.cs può modificarne il valore.
    bool MOD_BloccaMedieDaA = false;
    string MOD_DescrX;
    string MOD_DescrY;

    double[] MOD_TabY;
    /// <summary>
    /// A null array is skipped when drawing, so the overlays are optional one by one.
    /// </summary>
    double[] MOD_TabY_2;      // se valorizzati verranno visualizzate due funzioni sullo stesso grafico
    double[] MOD_TabY_3;      // se valorizzati verranno visualizzate due funzioni sullo stesso grafico
    double[] MOD_TabY_4;      // se valorizzati verranno visualizzate due funzioni sullo stesso grafico

    /// <summary>
    /// X values of the first and last sample of TabY; the tooltip interpolates between them.
    /// </summary>
    double MOD_XValMax;             // estremi del grafico sull'asse x
    double MOD_XValMin;


    #region ROBETROP

    public bool BloccaMedieDaA {
      get { return MOD_BloccaMedieDaA; }
      set { MOD_BloccaMedieDaA = value; }

    }
    public Color ColMax {
      get { return MOD_ColMax; }
      set { MOD_ColMax = value; }
    }
    public string DescrX {
      get { return MOD_DescrX; }
      set { MOD_DescrX = value; }
    }
    public string DescrY {
      get { return MOD_DescrY; }
      set { MOD_DescrY = value; }
    }
    internal GT_GRAF_Polar GraGtPolar {
      get { return MOD_GraGtPolar; }
      set { MOD_GraGtPolar = value; }
    }
    public string StringaFormatX {
      get { return MOD_StringaFormatX; }
      set { MOD_StringaFormatX = value; }
    }
    public string StringaFormatY {
      get { return MOD_StringaFormatY; }
      set { MOD_StringaFormatY = value; }
    }
    public double[] TabY {
      get { return MOD_TabY; }
      set { MOD_TabY = value; }
    }
    public double[] TabY_2 {
      get { return MOD_TabY_2; }
      set { MOD_TabY_2 = value; }
    }
    public double[] TabY_3 {
      get { return MOD_TabY_3; }
      set { MOD_TabY_3 = value; }
    }
    public double[] TabY_4 {
      get { return MOD_TabY_4; }
      set { MOD_TabY_4 = value; }
    }

    public string Title {
      get { return MOD_Title; }
      set { MOD_Title = value; }
    }
    public float WidthLegYFrm {
      get { return MOD_WidthLegYFrm; }
      set { MOD_WidthLegYFrm = value; }
    }
    public double XValMax {
      get { return MOD_XValMax; }
      set { MOD_XValMax = value; }
    }
    public double XValMin {
      get { return MOD_XValMin; }
      set { MOD_XValMin = value; }
    }
    #endregion


    /// <summary>
    /// Does nothing while minimized. Pass true for the first draw or after changing the data or
    /// properties; false redraws with the current options, keeping edits made in the grid or from
    /// the menus.
    /// </summary>
    public void DisegnaGrafico(bool inp_RifaiExNovo = false) // 1.4.0 2024-05-19
    {

      if (this.WindowState == FormWindowState.Minimized) {
        return;
      }

      A_DisegnaGrafico(inp_RifaiExNovo);       // chiamato anche da quello che chiama il FrmGraf.

    }

    private void A_DisegnaGrafico(bool inp_RifaiExNovo = false)  // 1.6.0 2024-06-06
    {

      if (inp_RifaiExNovo) {
        A01_ImpostaOpzioniGrafiche();
      }
      A03_DisegnaGraficoCompletoSincrono();
    }

    /// <summary>
    /// TabY must be non-empty here, because Linq Max and Min throw on an empty array.
    /// </summary>
    private void A01_ImpostaOpzioniGrafiche()   // 1.6.0 2024-06-06
    {

      GraGtPolar.OpzGraf.ColMax = ColMax;
      GraGtPolar.OpzGraf.NoteRight = DescrX;
      GraGtPolar.OpzGraf.TitleLeft = DescrY;
      GraGtPolar.OpzGraf.TitleCenter = Title;

      GraGtPolar.OpzGraf.XValMinIniziale = XValMin;
      GraGtPolar.OpzGraf.XValMaxIniziale = XValMax;
      GraGtPolar.OpzGraf.YValMaxIniziale = TabY.Max();
      GraGtPolar.OpzGraf.YValMinIniziale = TabY.Min();
      GraGtPolar.StringaFormatX = StringaFormatX;
      GraGtPolar.StringaFormatY = StringaFormatY;
      GraGtPolar.WidthLegY = WidthLegYFrm;

      // Runs last, after every option above has been assigned.
      GraGtPolar.RefreshDaOpzioniIniziali();

    }


    /// <summary>
    /// The main series is drawn first, then each present overlay, with its colour index (1, 3, 4)
    /// set just before that overlay is drawn.
    /// </summary>
    private void A03_DisegnaGraficoCompletoSincrono()  // 1.6.0 2024-06-03
    {

      AW01_DisegnaGraficoCompletoSincrono();

      if (TabY_2 != null) {
        GraGtPolar.NumColoreSovrappForzato = 1;
        AW02SovrapponiGraficoSincrono(TabY_2);
      }

      if (TabY_3 != null) {
        GraGtPolar.NumColoreSovrappForzato = 3;
        AW02SovrapponiGraficoSincrono(TabY_3);
      }

      if (TabY_4 != null) {
        GraGtPolar.NumColoreSovrappForzato = 4;
        AW02SovrapponiGraficoSincrono(TabY_4);
      }

    }

    private void AW01_DisegnaGraficoCompletoSincrono()  // 1.3.0 2024-06-03
    {
      try {
        // If drawing throws, the exception is only written to Trace and the picture box image is
        // not reassigned.
        GraGtPolar.DisegnaGraficoCompleto(TabY, ref MOD_Graphics, null);
        PicBGraf.Image = MOD_Bmp;
      } catch (Exception excp) {
        Trace.WriteLine("AW01_DisegnaGraficoCompletoSincrono, eccezione: " + excp.Message);
      }
    }

    private void AW02SovrapponiGraficoSincrono(double[] inp_TabY)  // 1.3.0 2024-06-03
    {
      try {
        GraGtPolar.DisegnaGraficoSovrapposto(inp_TabY, ref MOD_Graphics, null);   // OCCHIOOOO!!! scambia gli estremi asse X se sono al contrario!!!!
        PicBGraf.Image = MOD_Bmp;
      } catch (Exception excp) {
        Trace.WriteLine("AW02SovrapponiGraficoSincrono, eccezione: " + excp.Message);
      }

    }

    /// <summary>
    /// Saves whatever the picture box currently shows, so a chart must have been drawn first;
    /// FileMode.Create overwrites a file with the same name.
    /// </summary>
    private void W11_ScriviFilePngConGrafico()  // 1.5.7 2024-08-02
    {
      FileStream stream = new FileStream(W11A_RendiNomeFilePng(), FileMode.Create);

      PicBGraf.Image.Save(stream, ImageFormat.Png);

      stream.Close();
      stream.Dispose();

    }

    /// <summary>
    /// Example: for Prog.exe and the title "Giri 1.5 ", the dots become underscores, the trailing
    /// space is trimmed, and the result is Prog_&lt;yyyy-MM-dd-HHmmss-fff&gt;_Giri 1_5.png in the
    /// executable's folder. The milliseconds keep quick consecutive saves apart.
    /// </summary>
    private string W11A_RendiNomeFilePng()  //  5.6.0 2024-06-16
    {
      string nome = Application.ExecutablePath;

      string suff = Title.Replace(".", "_").TrimEnd();

      suff = "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_" + suff + ".png";

      nome = Path.ChangeExtension(nome, null) + suff;

      return nome;
    }


    private void W12_RidimensionaControlli()  // 1.6.3 2024.08.03
    {
      if (WindowState == FormWindowState.Minimized) {
        return;
      }

      // Enforcing the 600x400 minimum changes the size, which raises SizeChanged again and
      // re-enters this method.
      if (this.Height < 400) {       // minimo assoluto
        this.Height = 400;
      }
      if (this.Width < 600) {
        this.Width = 600;
      }

      PicBGraf.Left = 0;
      PicBGraf.Width = this.Size.Width - this.DefaultMargin.Size.Width;

      PicBGraf.Top = MenuStripGraf.Height;
      // The picture box fills the client height left between the menu strip and the status strip.
      PicBGraf.Height = this.ClientSize.Height - MenuStripGraf.Height - staStrip.Height - MenuStripGraf.Top;

      // ridimensiona il bitmap su cui disegnare
      if (MOD_Bmp != null) {
        // While the picture box is hidden, the bitmap keeps its old size.
        if (PicBGraf.Visible) {
          MOD_Bmp = null;
          MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
          MOD_Graphics = Graphics.FromImage(MOD_Bmp);
        }

      }


    }

    /// <summary>
    /// Both the ColMax property and the option are inverted, so a later rebuild with true, which
    /// copies ColMax into the options, keeps the inversion.
    /// </summary>
    private void W17_InvertiColoriSfondo()
    {
      ColMax = GT_GRAF_Polar.RendiColoreInverso(ColMax);
      GraGtPolar.OpzGraf.ColMax = GT_GRAF_Polar.RendiColoreInverso(GraGtPolar.OpzGraf.ColMax);
      GraGtPolar.OpzGraf.ColSfondo = GT_GRAF_Polar.RendiColoreInverso(GraGtPolar.OpzGraf.ColSfondo);
    }

    /// <summary>
    /// Static, so the 300 ms throttle is shared by all open chart windows.
    /// </summary>
    static Stopwatch MOD_W20_sWatch = new Stopwatch();

    System.Windows.Forms.ToolTip MOD_W20_tTip = new ToolTip();

    private void W20_MostraDatiSorvolatiDaMouse(object sender, MouseEventArgs e)
    {

      // The value 1010 doubles as a first-call flag: the tooltip is set up only while AutoPopDelay
      // differs from it.
      if (MOD_W20_tTip.AutoPopDelay != 1010) {   // imposta il tooltip alla prima chiamata
        MOD_W20_tTip.AutoPopDelay = 1010;         // tempo maggiore di quello dei popup di tutti gli altri Forms
        MOD_W20_tTip.InitialDelay = 500;          // mezzo secondo dopo che il mouse è entrato nell'area di lavoro
        MOD_W20_tTip.ShowAlways = false;          // mostra solo se il form è attivo
        MOD_W20_tTip.ForeColor = Color.Navy;      // colore scritte del tooltip
        MOD_W20_sWatch.Restart();
      }

      // The stopwatch restarts after each update, so consecutive tooltip updates are at least 300
      // ms apart.
      if (MOD_W20_sWatch.ElapsedMilliseconds < 300) {           // aggiorna il tooltip al massimo ogni 300 ms
        return;
      }


      string testo = W20A_RendiTestoPerTooltip(sender, e);
      MOD_W20_tTip.SetToolTip(PicBGraf, testo);

      MOD_W20_sWatch.Stop();
      MOD_W20_sWatch.Restart();


    }

    /// <summary>
    /// Maps the pointer angle to the nearest sample. Example: with 361 samples and an angle of pi,
    /// the index is (int)(0.4999 + pi*360/(2*pi)) = 180, X is the midpoint of XValMin..XValMax, and
    /// the angle shown is 180 degrees.
    /// </summary>
    private string W20A_RendiTestoPerTooltip(object sender, MouseEventArgs e)  // 5.8.7 2024-07-14
    {

      float MODmouseX = e.X;
      float MODmouseY = e.Y;

      double angRad = GraGtPolar.RendiAngoloDaXYGraf(MODmouseX, MODmouseY, true);  // true per avere il valore approssimato allo step minimo psossibile

      if (TabY.Length == 0) {
        return "";
      }
      int indDato = (int)(0.4999 + angRad * (TabY.Length - 1) / (2 * Math.PI));
      double valY_1 = TabY[indDato];
      double valX = XValMin + indDato * (XValMax - XValMin) / (TabY.Length - 1);
      double angolo = 360 * angRad / (2 * Math.PI);


      string testo = "";

      testo += string.Format(string.Format("Angolo  {0: ###,##0.0}   ", angolo));
      testo += CRLF;

      testo += string.Format(string.Format("X mouse {0: ###,##0.0}   ", valX));
      testo += CRLF;

      testo += string.Format(string.Format("Y curva {0:###,##0.000}   ", valY_1));
      testo += CRLF;

      return testo;
    }

    /// <summary>
    /// Converts the screen cursor X into a position relative to the form's left edge.
    /// </summary>
    private float W21_RendiXMouseSuPicBGraf()
    {
      return Cursor.Position.X - this.Left;

    }

    /// <summary>
    /// Subtracts the form top, the picture box top, the menu height and the margin width from the
    /// screen cursor Y.
    /// </summary>
    private float W22_RendiYMouseSuPicBGraf()
    {
      return Cursor.Position.Y - this.Top - PicBGraf.Top - MenuStripGraf.Height - this.DefaultMargin.Size.Width;
    }

    /// <summary>
    /// When the file is missing, returns a warning that includes the name instead of throwing; the
    /// relative name is resolved against the current working directory.
    /// </summary>
    private string W33_RendiTestoHelp()
    {
      string nomeF = W33A_RendiNomeFileHelp();

      if (!System.IO.File.Exists(nomeF)) {
        return "*** ATTENZIONE *** IL FILE " + CRLF + nomeF + CRLF + "NON ESISTE";
      }

      // Reads with the system default encoding unless a byte order mark says otherwise.
      StreamReader MODstrmRd = new StreamReader(nomeF, Encoding.Default, true, 32768);
      string testo = MODstrmRd.ReadToEnd();
      MODstrmRd.Close();
      MODstrmRd.Dispose();

      return testo;

    }


    private string W33A_RendiNomeFileHelp()
    {
      string nomeF = "FrmGraf_HELP.txt";
      return nomeF;
    }




    #region MENUS

    private void FrmGrafPolar_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (MOD_FrmAux != null) {
        MOD_FrmAux.Close();
        MOD_FrmAux.Dispose();
      }
    }

    /// <summary>
    /// KeyPreview lets the form see Escape first: it closes the options grid if that is open,
    /// otherwise it closes the window.
    /// </summary>
    private void FrmGrafPolar_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape) {
        if (propGridGraf.Visible) {
          MenuStrumentiOpzioniGrafiche_Click(sender, e);
        } else {
          MenuFileEsci_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// The grid is bound straight to the live options object, so edits take effect at the next
    /// redraw without copying.
    /// </summary>
    private void FrmGrafPolar_Load(object sender, EventArgs e)
    {
      propGridGraf.SelectedObject = GraGtPolar.OpzGraf;
      propGridGraf.Text = "Ctrl+G quando finito";
      if (TabY.Length <= 1) {
        this.Text = "*** LA TABELLA CON I DATI E' TROPPO PICCOLA, NON SI PUO' FARE IL GRAFICO ***";
        return;
      }
    }

    /// <summary>
    /// Redraws without rebuilding, so options changed in the grid or by the menus survive a resize.
    /// </summary>
    private void FrmGrafPolar_SizeChanged(object sender, EventArgs e)
    {
      W12_RidimensionaControlli();
      A_DisegnaGrafico(false);
    }

    private void MenuFileEsci_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void MenuFileSalva_Click(object sender, EventArgs e)
    {
      W11_ScriviFilePngConGrafico();
    }

    /// <summary>
    /// Each press opens a new maximized, non-modal text window.
    /// </summary>
    private void MenuHelpHelp_Click(object sender, EventArgs e)
    {
      GT_Frm_Testo FrmTesto = new GT_Frm_Testo();
      FrmTesto.StartPosition = FormStartPosition.CenterScreen;
      FrmTesto.WindowState = FormWindowState.Maximized;
      string testo = W33_RendiTestoHelp();
      FrmTesto.Testo = testo;
      FrmTesto.Show();
    }


    /// <summary>
    /// Opening docks the grid over the whole form; closing refreshes the chart object from its
    /// options and redraws.
    /// </summary>
    private void MenuStrumentiOpzioniGrafiche_Click(object sender, EventArgs e)
    {
      propGridGraf.Visible = !propGridGraf.Visible;

      if (propGridGraf.Visible) {
        propGridGraf.Enabled = true;
        propGridGraf.Dock = DockStyle.Fill;
        propGridGraf.BringToFront();
      } else {
        propGridGraf.Enabled = false;
        propGridGraf.Dock = DockStyle.None;
        Focus();

        GraGtPolar.RefreshDaOpzioniIniziali();

        A_DisegnaGrafico(false);
      }
      MenuStrumentiOpzioniGrafiche.Checked = propGridGraf.Visible;
    }


    private void MenuVediSfondoChiaro_Click(object sender, EventArgs e)
    {
      MenuVediSfondoChiaro.Checked = !MenuVediSfondoChiaro.Checked;
      W17_InvertiColoriSfondo();
      A_DisegnaGrafico(false);
    }

    private void MenuVediSpessore_Click(object sender, EventArgs e)
    {
      // Values 1, 2 and 3 become 2, 3 and 1; a starting value of 0 becomes 1.
      GraGtPolar.OpzGraf.SpessoreTracce = (byte)(GraGtPolar.OpzGraf.SpessoreTracce % 3 + 1);     // cicla fra 1, 2 e 3
      A_DisegnaGrafico(false);
    }

    #endregion


    private void PicBGraf_MouseMove(object sender, MouseEventArgs e) // 5.9.0
    {

      W20_MostraDatiSorvolatiDaMouse(sender, e);

    }
  }



}
