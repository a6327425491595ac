/*
 * Holds a chart's display options (chart type, colours, which traces to show, titles, notes, axis
 * limits and steps) and saves them to a plain text file, one file per numbered instance, or loads
 * them from it. Both public methods build the file name from the executable's path and the
 * instance number, then pass it to the private writer or reader. The writer puts one option on
 * each line: the value, padded to 25 columns, followed by a label. The reader walks those lines in
 * the same fixed order into a fresh instance, parsing the first 25 columns or, for texts,
 * everything before the label. Loading never changes the instance it is called on, and a missing
 * file yields a fresh instance holding the field defaults.
 */
using System;

namespace ZALDAVAN {
  
  /// <summary>
  /// Kind of chart. The writer saves it as its short number and the reader casts that number back,
  /// so saved files depend on the numeric values, not on the names or their order. Renumbering a
  /// member makes older files load as a different kind.
  /// </summary>
  public enum EnumTipoGrafico : short {
    GT_GRAF_TIPO_GRAFICO_BARRE = 1,
    GT_GRAF_TIPO_GRAFICO_DISTRIBUZIONE_BARRE = 5,
    GT_GRAF_TIPO_GRAFICO_DISTRIBUZIONE_SEGMENTI = 6,
    GT_GRAF_TIPO_GRAFICO_LINEE = 4,
    GT_GRAF_TIPO_GRAFICO_NESSUNO = 0,
    GT_GRAF_TIPO_GRAFICO_TORTA = 3,
    GT_GRAF_TIPO_GRAFICO_XY = 2,
  }

  /// <summary>
  /// Every setter stores its value as given except SpessoreTracce, XRelMaxIniziale and
  /// XRelMinIniziale. Those three drop an out-of-range value without error and keep the previous
  /// one.
  /// </summary>
  public class GT_GRAF_Opzioni {
    //{{{
    #region "Dichiarazioni di Metodi di Classe => Pubblici   //{{{"
    public static readonly System.Drawing.Color COL_SFONDO_DUT_AA = System.Drawing.Color.FromArgb(0,24,0);
    public static readonly System.Drawing.Color COL_SFONDO_DUT_BB = System.Drawing.Color.FromArgb(24,24,24);
    public static readonly System.Drawing.Color COL_SFONDO_DUT_CC = System.Drawing.Color.FromArgb(12,12,12);
    #endregion "Dichiarazioni di Metodi di Classe => Pubblici   //}}}
    //}}}

    //{{{
    #region "Dichiarazioni di Variabili di Classe => Pubbliche   //{{{"
    private bool MOD_MostraTutti = true;
    /// <summary>
    /// Returns the array itself, so changing an element changes these options; the setter swaps in
    /// the caller's array. The writer reads elements 0 to 6, so a replacement array with fewer than
    /// seven colours throws IndexOutOfRangeException when saving.
    /// </summary>
    public System.Drawing.Color[] ColAreaEvid {
      get { return MOD_ColAreaEvid; }
      set { MOD_ColAreaEvid = value; }
    }
    public System.Drawing.Color ColLegNoteTit {
      get { return MOD_ColLegNoteTit; }
      set { MOD_ColLegNoteTit = value; }
    }
    public System.Drawing.Color ColMax {
      get { return MOD_ColMax; }
      set { MOD_ColMax = value; }
    }
    public System.Drawing.Color ColMed {
      get { return MOD_ColMed; }
      set { MOD_ColMed = value; }
    }
    public System.Drawing.Color ColMin {
      get { return MOD_ColMin; }
      set { MOD_ColMin = value; }
    }
    public System.Drawing.Color ColScale {
      get { return MOD_ColScale; }
      set { MOD_ColScale = value; }
    }
    public System.Drawing.Color ColSfondo {
      get { return MOD_ColSfondo; }
      set { MOD_ColSfondo = value; }
    }
    /// <summary>
    /// Defaults for a fresh instance, and so for one loaded from a missing file: X runs from 0 to
    /// 10 with step 1, Y from 0 to 1 with step 1, and the relative X range from 0 to 1.
    /// </summary>
    private double MOD_XRelMaxIniziale = 1.0;
    private double MOD_YValMaxIniziale = 1;
    public bool MostraMax {
      get { return MOD_MostraMax; }
      set { MOD_MostraMax = value; }
    }
    public bool MostraMed {
      get { return MOD_MostraMed; }
      set { MOD_MostraMed = value; }
    }
    public bool MostraMin {
      get { return MOD_MostraMin; }
      set { MOD_MostraMin = value; }
    }
    /// <summary>
    /// Defaults to true, while the three single-trace flags default to false.
    /// </summary>
    public bool MostraTutti {
      get { return MOD_MostraTutti; }
      set { MOD_MostraTutti = value; }
    }
    public string NoteCenter {
      get { return MOD_NoteCenter; }
      set { MOD_NoteCenter = value; }
    }
    public string NoteLeft {
      get { return MOD_NoteLeft; }
      set { MOD_NoteLeft = value; }
    }
    public string NoteRight {
      get { return MOD_NoteRight; }
      set { MOD_NoteRight = value; }
    }
    public bool ScalaLog {
      get { return MOD_ScalaLog; }
      set { MOD_ScalaLog = value; }
    }
    private byte MOD_SpessoreTracce = 1;
    public byte SpessoreTracce {
      get { return MOD_SpessoreTracce; }
      // Values outside 1 to 3 are dropped without error and the thickness keeps its earlier value,
      // e.g. setting 5 on a fresh instance leaves 1.
      set { if (value >= 1 && value <= 3) { MOD_SpessoreTracce = value; } }
    }
    public EnumTipoGrafico TipoGrafico {
      get { return MOD_TipoGrafico; }
      set { MOD_TipoGrafico = value; }
    }
    public string TitleCenter {
      get { return MOD_TitleCenter; }
      set { MOD_TitleCenter = value; }
    }
    public string TitleLeft {
      get { return MOD_TitleLeft; }
      set { MOD_TitleLeft = value; }
    }
    public string TitleRight {
      get { return MOD_TitleRight; }
      set { MOD_TitleRight = value; }
    }
    public double XRelMaxIniziale {
      get { return MOD_XRelMaxIniziale; }
      // Accepts only 0.0 to 1.0; NaN fails both comparisons and is dropped too. Minimum and
      // maximum are each checked alone, never against each other.
      set { if (value >= 0.0 && value <= 1.0) { MOD_XRelMaxIniziale = value; } }
    }
    public double XRelMinIniziale {
      get { return MOD_XRelMinIniziale; }
      set { if (value >= 0.0 && value <= 1.0) { MOD_XRelMinIniziale = value; } }
    }
    public bool XEstremiAuto {
      get { return MOD_XEstremiAuto; }
      set { MOD_XEstremiAuto = value; }
    }
    private double MOD_XStepIniziale = 1;
    public double XStepIniziale {
      get { return MOD_XStepIniziale; }
      set { MOD_XStepIniziale = value; }
    }
    public double XValMaxIniziale {
      get { return MOD_XValMaxIniziale; }
      set { MOD_XValMaxIniziale = value; }
    }
    public double XValMinIniziale {
      get { return MOD_XValMinIniziale; }
      set { MOD_XValMinIniziale = value; }
    }
    public bool YEstremiAuto {
      get { return MOD_YEstremiAuto; }
      set { MOD_YEstremiAuto = value; }
    }
    private double MOD_YStepIniziale = 1;
    public double YStepIniziale {
      get { return MOD_YStepIniziale; }
      set { MOD_YStepIniziale = value; }
    }
    public double YValMaxIniziale {
      get { return MOD_YValMaxIniziale; }
      set { MOD_YValMaxIniziale = value; }
    }
    public double YValMinIniziale {
      get { return MOD_YValMinIniziale; }
      set { MOD_YValMinIniziale = value; }
    }
    /// <summary>
    /// Seven highlight colours by default, matching the seven lines, indexes 0 to 6, that the file
    /// format keeps for them.
    /// </summary>
    private System.Drawing.Color[] MOD_ColAreaEvid = new System.Drawing.Color[] {
      System.Drawing.Color.LimeGreen,
      System.Drawing.Color.Red,
      System.Drawing.Color.DarkSalmon,
      System.Drawing.Color.DarkOrange,
      System.Drawing.Color.Magenta,
      System.Drawing.Color.White,
      System.Drawing.Color.Gray
    };
    private System.Drawing.Color MOD_ColLegNoteTit = System.Drawing.Color.Gray;
    private System.Drawing.Color MOD_ColMax = System.Drawing.Color.Yellow;
    private System.Drawing.Color MOD_ColMed = System.Drawing.Color.Green;
    private System.Drawing.Color MOD_ColMin = System.Drawing.Color.Red;
    private System.Drawing.Color MOD_ColScale = System.Drawing.Color.Gray;
    private System.Drawing.Color MOD_ColSfondo = System.Drawing.Color.Black;
    private bool MOD_MostraMax;
    private bool MOD_MostraMed;
    private bool MOD_MostraMin;
    private bool MOD_ScalaLog;
    private string MOD_NoteCenter = " ";
    private string MOD_NoteLeft = " ";
    private string MOD_NoteRight = " ";
    private string MOD_TitleCenter = " ";
    private string MOD_TitleLeft = " ";
    private string MOD_TitleRight = " ";
    /// <summary>
    /// Left at its default of 0, which is GT_GRAF_TIPO_GRAFICO_NESSUNO.
    /// </summary>
    private EnumTipoGrafico MOD_TipoGrafico;
    private double MOD_XRelMinIniziale;
    private bool MOD_XEstremiAuto = true;
    private double MOD_XValMaxIniziale = 10;
    private double MOD_XValMinIniziale;
    private bool MOD_YEstremiAuto = true;
    private double MOD_YValMinIniziale;
    #endregion "Dichiarazioni di Variabili di Classe => Pubbliche   //}}}
    //}}}

    //{{{
    #region "Metodi"
    public GT_GRAF_Opzioni LeggiOpzioniDaFile(int inp_NumIstanza) {
      //{{{
      // Rende un'istanza di GT_GRAF_Opzioni letta da un apposito file
      string NomeFile;
      // The options come back as a new instance and this one is left untouched, so the caller must
      // use the return value.
      NomeFile = W09_RendiNomeFileOpzioni(inp_NumIstanza);
      return W07_RendiOpzioniDaFile(NomeFile);
      //}}}
    }
    public void ScriviOpzioniSuFile(int inp_NumIstanza) {
      //{{{
      string NomeFile;
      // Writes to the same name the loader reads for this number, so saving and loading with one
      // number round-trips the options.
      NomeFile = W09_RendiNomeFileOpzioni(inp_NumIstanza);
      W08_ScriviOpzioniSuFile(NomeFile);
      //}}}
    }
    #endregion "Metodi"
    //}}}

    //{{{
    #region "Funzioni di Lavoro => Private"
    private GT_GRAF_Opzioni W07_RendiOpzioniDaFile(string inp_NomeFile) {
      //{{{
      string selStr;
      // Filled from the file on top of a new instance's defaults; those defaults are also what a
      // missing file returns.
      GT_GRAF_Opzioni locGrOpz = new GT_GRAF_Opzioni();
      if ( !(System.IO.File.Exists(inp_NomeFile)) ) {
        return locGrOpz;
      } // Fine del blocco If --------------------------------------------------
      // Lines are read strictly in the writer's order and the labels are never checked, so the two
      // methods must change together. An option added or moved in only one of them shifts every
      // later value onto the wrong property. Each Substring(0, 25) needs a line of at least 25
      // characters, so a shorter hand-edited line throws ArgumentOutOfRangeException. A file that
      // ends early makes ReadLine return null, and the next call on it throws.
      var locStream = new System.IO.StreamReader(inp_NomeFile, System.Text.Encoding.ASCII);
      selStr = locStream.ReadLine();
      // Area colours go straight to FromName, not through W10_RendiColoreDaNome.
      locGrOpz.ColAreaEvid[0] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[1] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[2] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[3] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[4] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[5] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColAreaEvid[6] = System.Drawing.Color.FromName(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // Color.FromName gives a colour with zero ARGB for an unknown name rather than throwing.
      // Colours made with FromArgb save their hex Name, which the lines below read back as ARGB.
      locGrOpz.ColLegNoteTit = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColMax = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColMed = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColMin = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColScale = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.ColSfondo = W10_RendiColoreDaNome(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // Convert.ToBoolean accepts True or False in any letter case, which covers what
      // bool.ToString writes.
      locGrOpz.MostraMax = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.MostraMed = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.MostraMin = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.MostraTutti = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // Trim removes the padding, so the default " " titles and notes come back as empty strings,
      // and leading or trailing spaces in any text are lost. Texts are read up to the label, so
      // one longer than 25 characters comes back whole.
      locGrOpz.NoteCenter = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.NoteLeft = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.NoteRight = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.ScalaLog = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // A saved 0 or 4 parses but the setter drops it, leaving 1. A value above 255 throws
      // OverflowException.
      locGrOpz.SpessoreTracce = Convert.ToByte(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // The cast accepts any short, so a number with no matching member still loads, as an unnamed
      // enum value.
      locGrOpz.TipoGrafico = (EnumTipoGrafico)Convert.ToInt16(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.TitleCenter = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.TitleLeft = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.TitleRight = selStr.Remove(selStr.LastIndexOf(' ')).Trim();
      selStr = locStream.ReadLine();
      locGrOpz.XEstremiAuto = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      // Out-of-range values parse but the setter drops them, leaving the defaults 1 and 0.
      locGrOpz.XRelMaxIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.XRelMinIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.XStepIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.XValMaxIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.XValMinIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.YEstremiAuto = Convert.ToBoolean(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.YStepIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.YValMaxIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      selStr = locStream.ReadLine();
      locGrOpz.YValMinIniziale = Convert.ToDouble(selStr.Substring(0, 25).Trim());
      locStream.Close();
      locStream.Dispose();
      return locGrOpz;
      //}}}
    }
    private void W08_ScriviOpzioniSuFile(string inp_NomeFile) {
      //{{{
      var locStream = new System.IO.StreamWriter(inp_NomeFile, false, System.Text.Encoding.ASCII);
      // "{0,-25}" left-aligns the value in 25 columns, so a value of 25 characters or more pushes
      // the label along; the reader takes titles and notes up to the label.
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[0]", this.ColAreaEvid[0].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[1]", this.ColAreaEvid[1].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[2]", this.ColAreaEvid[2].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[3]", this.ColAreaEvid[3].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[4]", this.ColAreaEvid[4].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[5]", this.ColAreaEvid[5].Name));
      locStream.WriteLine(string.Format("{0,-25} ColAreaEvid[6]", this.ColAreaEvid[6].Name));
      locStream.WriteLine(string.Format("{0,-25} ColLegNoteTit", this.ColLegNoteTit.Name));
      locStream.WriteLine(string.Format("{0,-25} ColMax", this.ColMax.Name));
      locStream.WriteLine(string.Format("{0,-25} ColMed", this.ColMed.Name));
      locStream.WriteLine(string.Format("{0,-25} ColMin", this.ColMin.Name));
      locStream.WriteLine(string.Format("{0,-25} ColScale", this.ColScale.Name));
      locStream.WriteLine(string.Format("{0,-25} ColSfondo", this.ColSfondo.Name));
      locStream.WriteLine(string.Format("{0,-25} MostraMax", this.MostraMax.ToString()));
      locStream.WriteLine(string.Format("{0,-25} MostraMed", this.MostraMed.ToString()));
      locStream.WriteLine(string.Format("{0,-25} MostraMin", this.MostraMin.ToString()));
      locStream.WriteLine(string.Format("{0,-25} MostraTutti", this.MostraTutti.ToString()));
      // ToString on a null text throws NullReferenceException. The setters accept null, so titles
      // and notes must be non-null before saving.
      locStream.WriteLine(string.Format("{0,-25} NoteCenter", this.NoteCenter.ToString()));
      locStream.WriteLine(string.Format("{0,-25} NoteLeft", this.NoteLeft.ToString()));
      locStream.WriteLine(string.Format("{0,-25} NoteRight", this.NoteRight.ToString()));
      locStream.WriteLine(string.Format("{0,-25} ScalaLog", this.ScalaLog.ToString()));
      locStream.WriteLine(string.Format("{0,-25} SpessoreTracce", this.SpessoreTracce.ToString()));
      // Saved as the enum's number, e.g. GT_GRAF_TIPO_GRAFICO_LINEE is written as 4.
      locStream.WriteLine(string.Format("{0,-25} TipoGrafico", ((short)this.TipoGrafico).ToString()));
      locStream.WriteLine(string.Format("{0,-25} TitleCenter", this.TitleCenter.ToString()));
      locStream.WriteLine(string.Format("{0,-25} TitleLeft", this.TitleLeft.ToString()));
      locStream.WriteLine(string.Format("{0,-25} TitleRight", this.TitleRight.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XEstremiAuto", this.XEstremiAuto.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XRelMaxIniziale", this.XRelMaxIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XRelMinIniziale", this.XRelMinIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XStepIniziale", this.XStepIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XValMaxIniziale", this.XValMaxIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} XValMinIniziale", this.XValMinIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} YEstremiAuto", this.YEstremiAuto.ToString()));
      locStream.WriteLine(string.Format("{0,-25} YStepIniziale", this.YStepIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} YValMaxIniziale", this.YValMaxIniziale.ToString()));
      locStream.WriteLine(string.Format("{0,-25} YValMinIniziale", this.YValMinIniziale.ToString()));
      locStream.Close();
      locStream.Dispose();
      //}}}
    }
    private string W09_RendiNomeFileOpzioni(int inp_NumIstanza) {
      //{{{
      return System.IO.Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, null) + "_" + "GT_GRAF_Opzioni" + "_" + inp_NumIstanza.ToString("000") + ".cfg";
      //}}}
    }
    /// <summary>
    /// Turns a saved colour name back into a colour. A known name such as Red is taken from
    /// FromName; any other text is tried as a hexadecimal ARGB number.
    /// </summary>
    private static System.Drawing.Color W10_RendiColoreDaNome(string inp_Nome) {
      //{{{
      System.Drawing.Color locCol = System.Drawing.Color.FromName(inp_Nome);
      int locArgb;
      // Hex parsing into int reads eight digits as a bit pattern, so ff181818 gives
      // FromArgb(-15198184): alpha 255, red, green and blue 24. An unknown name made only of hex
      // digits also parses as a number, with alpha 0 if it has six digits or fewer.
      if ( !locCol.IsKnownColor && int.TryParse(inp_Nome, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out locArgb) ) {
        return System.Drawing.Color.FromArgb(locArgb);
      }
      // Names that are neither known nor hex come back exactly as FromName returned them.
      return locCol;
      //}}}
    }
    #endregion "Funzioni di Lavoro => Private"
    //}}}

  } // Fine della Classe GT_GRAF_Opzioni ------------------------------

} // Fine dello Spazio di Lavoro ZALDAVAN ------------
