/*
 * Holds the display options of one graph: highlight and trace colours, which traces to show, log
 * scale, trace thickness, left/centre/right titles and notes, and the initial X and Y axis ranges
 * with their auto flags. Public properties wrap private fields, and a few setters drop
 * out-of-range values instead of storing them. LeggiOpzioniDaFile and ScriviOpzioniSuFile turn an
 * instance number into a .cfg file beside the executable. They read or write all 36 options, one
 * text line each, in a fixed order that both methods must keep identical. Colours are written by
 * name and turned back into colours by W10_ColoreDaNome.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace ZALDAVAN
{
    public class GT_GRAF_Opzioni
    {
        /// <summary>
        /// Fixed dark shades shared as static values. They belong to no instance, so they are never
        /// written to or read from the options file.
        /// </summary>
        public static readonly Color COL_SFONDO_DUT_AA = Color.FromArgb(  0, 24,  0 );
        public static readonly Color COL_SFONDO_DUT_BB = Color.FromArgb( 24, 24, 24 );
        public static readonly Color COL_SFONDO_DUT_CC = Color.FromArgb( 12, 12, 12 );

        //
        // Colori:
        //
        private Color[] MOD_ColAreaEvid = new Color[] 
        {
            Color.LimeGreen, 
            Color.Red, 
            Color.DarkSalmon, 
            Color.DarkOrange, 
            Color.Magenta, 
            Color.White, 
            Color.Gray
        };
        /// <summary>
        /// Each of these colours is saved by its Name, so a colour set from ARGB instead of a named
        /// colour is saved as a hex string.
        /// </summary>
        private Color MOD_ColLegNoteTit = Color.Gray;
        private Color MOD_ColMax        = Color.Yellow;
        private Color MOD_ColMed        = Color.Green;
        private Color MOD_ColMin        = Color.Red;
        private Color MOD_ColScale      = Color.Gray;
        private Color MOD_ColSfondo     = Color.Black;

        //
        // Tracce:
        //
        private bool MOD_MostraMax;
        private bool MOD_MostraMed;
        private bool MOD_MostraMin;
        /// <summary>
        /// By default all traces are shown and the separate max, mean and min flags are false.
        /// </summary>
        private bool MOD_MostraTutti  = true;
        private bool MOD_ScalaLog     = false;
        private EnumTipoGrafico MOD_TipoGrafico;

        //
        // Note e Titolo:
        //
        private string MOD_NoteCenter  = " ";
        private string MOD_NoteLeft    = " ";
        private string MOD_NoteRight   = " ";
        /// <summary>
        /// Kept in the range 1 to 3 by the SpessoreTracce setter; the default of 1 is already in
        /// range.
        /// </summary>
        private byte MOD_SpessoreTracce = 1;
        private string MOD_TitleCenter = " ";
        private string MOD_TitleLeft   = " ";
        private string MOD_TitleRight  = " ";

        //
        // Valori di interesse:
        //
        private double MOD_XRelMaxIniziale  = 1.0;
        /// <summary>
        /// Relative positions checked by their setters to lie between 0 and 1. Nothing requires the
        /// minimum to stay below the maximum.
        /// </summary>
        private double MOD_XRelMinIniziale  = 0.0;
        /// <summary>
        /// The auto flags and the initial value, step and range fields are stored as given, with no
        /// check.
        /// </summary>
        private bool   MOD_XEstremiAuto     = true;
        private double MOD_XStepIniziale    = 1.0;
        private double MOD_XValMaxIniziale  = 10.0;
        private double MOD_XValMinIniziale  = 0.0;
        private bool   MOD_YEstremiAuto     = true;
        private double MOD_YStepIniziale    = 1.0;
        private double MOD_YValMaxIniziale  = 1.0;
        private double MOD_YValMinIniziale  = 0.0;

        /// <summary>
        /// The getter hands out the array itself, so writing an element changes these options
        /// directly. The file reader fills it this way and expects seven entries, indices 0 to 6.
        /// </summary>
        public Color[] ColAreaEvid
        {
            get { return      MOD_ColAreaEvid; }
            set {             MOD_ColAreaEvid   = value;
            }
        }
        public Color ColLegNoteTit
        {
            get { return      MOD_ColLegNoteTit; }
            set {             MOD_ColLegNoteTit   = value;
            }
        }
        public Color ColMax
        {
            get { return      MOD_ColMax; }
            set {             MOD_ColMax   = value;
            }
        }
        public Color ColMed
        {
            get { return      MOD_ColMed; }
            set {             MOD_ColMed   = value;
            }
        }
        public Color ColMin
        {
            get { return      MOD_ColMin; }
            set {             MOD_ColMin   = value;
            }
        }
        public Color ColScale
        {
            get { return      MOD_ColScale; }
            set {             MOD_ColScale   = value;
            }
        }
        public Color ColSfondo
        {
            get { return      MOD_ColSfondo; }
            set {             MOD_ColSfondo   = value; 
            }
        }
        public bool MostraMax
        {
            get { return      MOD_MostraMax; }
            set {             MOD_MostraMax   = value;
            }
        }
        public bool MostraMed
        {
            get { return      MOD_MostraMed; }
            set {             MOD_MostraMed   = value;
            }
        }
        public bool MostraMin
        {
            get { return      MOD_MostraMin; }
            set {             MOD_MostraMin   = value;
            }
        }
        public bool MostraTutti
        {
            get { return      MOD_MostraTutti; }
            set {             MOD_MostraTutti   = value;
            }
        }
        public string NoteCenter
        {
            get { return      MOD_NoteCenter; }
            set {             MOD_NoteCenter   = value;
            }
        }
        public string NoteLeft
        {
            get { return      MOD_NoteLeft; }
            set {             MOD_NoteLeft   = value;
            }
        }
        public string NoteRight
        {
            get { return      MOD_NoteRight; }
            set {             MOD_NoteRight   = value;
            }
        }
        public bool ScalaLog
        {
            get { return      MOD_ScalaLog; }
            set {             MOD_ScalaLog   = value;
            }
        }
        public byte SpessoreTracce
        {
            get { return      MOD_SpessoreTracce; }
            // A value outside 1 to 3 is ignored without error and the previous thickness stays.
            // For example, 5 read from the file leaves 1 in place.
            set { if (value >= 1 && value <= 3)
                    MOD_SpessoreTracce   = value;
            }
        }
        public EnumTipoGrafico TipoGrafico
        {
            get { return      MOD_TipoGrafico; }
            set {             MOD_TipoGrafico   = value;
            }
        }
        public string TitleCenter
        {
            get { return      MOD_TitleCenter; }
            set {             MOD_TitleCenter   = value;
            }
        }
        public string TitleLeft
        {
            get { return      MOD_TitleLeft; }
            set {             MOD_TitleLeft   = value;
            }
        }
        public string TitleRight
        {
            get { return      MOD_TitleRight; }
            set {             MOD_TitleRight   = value;
            }
        }
        public double XRelMaxIniziale
        {
            get {
                return MOD_XRelMaxIniziale;
            }
            set {
                // Values outside 0 to 1 are ignored and the old value stays. NaN fails both
                // comparisons and is ignored too.
                if ( value >= 0.0 && value <= 1.0 )
                    MOD_XRelMaxIniziale = value; 
            }
        }
        public double XRelMinIniziale
        {
            get {
                return MOD_XRelMinIniziale;
            }
            set {
                // Same rule as XRelMaxIniziale: only 0 to 1 is stored.
                if ( value >= 0.0 && value <= 1.0 )
                    MOD_XRelMinIniziale = value; }
        }
        public bool XEstremiAuto
        {
            get {
                return MOD_XEstremiAuto;
            }
            set {
                MOD_XEstremiAuto = value;
            }
        }
        /// <summary>
        /// No check on sign or zero; a step of 0 or below is stored as given.
        /// </summary>
        public double XStepIniziale 
        {
            get{
                return MOD_XStepIniziale;
            }
            set {
                MOD_XStepIniziale = value;
            }
        }
        public double XValMaxIniziale 
        {
            get{
                return MOD_XValMaxIniziale;
            }
            set {
                MOD_XValMaxIniziale = value;
            }
        }
        public double XValMinIniziale 
        {
            get{
                return MOD_XValMinIniziale;
            }
            set {
                MOD_XValMinIniziale = value;
            }
        }
        public bool YEstremiAuto
        {
            get {
                return MOD_YEstremiAuto;
            }
            set {
                MOD_YEstremiAuto = value;
            }
        }
        public double YStepIniziale 
        {
            get{
                return MOD_YStepIniziale;
            }
            set {
                MOD_YStepIniziale = value;
            }
        }
        public double YValMaxIniziale 
        {
            get{
                return MOD_YValMaxIniziale;
            }
            set {
                MOD_YValMaxIniziale = value;
            }
        }
        public double YValMinIniziale 
        {
            get{
                return MOD_YValMinIniziale;
            }
            set {
                MOD_YValMinIniziale = value;
            }
        }

        
        /// <summary>
        /// Loads the options saved for this instance number over the current values. If the file
        /// does not exist, the current values stay.
        /// </summary>
        public void LeggiOpzioniDaFile( int inp_NumIstanza )
        {
            string fn = W09_RendiNomeFileOpzioni( inp_NumIstanza );
            W07_LeggiOpzioniDaFile( fn );
        }
        /// <summary>
        /// Saves every option to the file for this instance number and replaces any earlier file.
        /// I/O errors are not caught here, so they reach the caller.
        /// </summary>
        public void ScriviOpzioniSuFile(int inp_NumIstanza)
        {
            string fn = W09_RendiNomeFileOpzioni( inp_NumIstanza );
            W08_ScriviOpzioniSuFile( fn );
        }
        
        // W07_LeggiOpzioniDaFile:
        private void W07_LeggiOpzioniDaFile( string inp_NomeFile ) {
            string ss;
            
            // Without a file the defaults or values set earlier remain, so a first run needs no
            // file.
            if (!File.Exists(inp_NomeFile))
                return;
            
            // Read as ASCII to match the writer.
            StreamReader r; r = new StreamReader(inp_NomeFile, System.Text.Encoding.ASCII ); 
            try
            {
            // The first 25 characters hold the value, padded by the writer. The field name after
            // them is ignored, so the line order alone decides which option gets which value.
            ss = r.ReadLine(); ColAreaEvid[0] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[1] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[2] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[3] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[4] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[5] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColAreaEvid[6] = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColLegNoteTit  = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColMax         = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColMed         = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColMin         = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColScale       = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            ss = r.ReadLine(); ColSfondo      = W10_ColoreDaNome(ss.Substring(0,25).Trim() );
            // The slice still holds the padding spaces, which the boolean, integer and double
            // parsers accept around the value.
            ss = r.ReadLine(); MostraMax      = Convert.ToBoolean(ss.Substring(0,25));
            ss = r.ReadLine(); MostraMed      = Convert.ToBoolean(ss.Substring(0,25));
            ss = r.ReadLine(); MostraMin      = Convert.ToBoolean(ss.Substring(0,25));
            ss = r.ReadLine(); MostraTutti    = Convert.ToBoolean(ss.Substring(0,25));
            // Titles and notes are trimmed when read, so leading and trailing spaces are lost. The
            // default " " comes back as an empty string. They are read up to the field name, so a
            // text longer than 25 characters comes back whole.
            ss = r.ReadLine(); NoteCenter     = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); NoteLeft       = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); NoteRight      = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); ScalaLog       = Convert.ToBoolean(ss.Substring(0,25));
            // A value from 0 to 255 parses and then goes through the setter's 1 to 3 check. A
            // larger value overflows and raises an exception, which ends the read at this line.
            ss = r.ReadLine(); SpessoreTracce = Convert.ToByte(ss.Substring(0,25)); 
            // The stored number is cast straight to the enum, with no check that it names a
            // defined member.
            ss = r.ReadLine(); TipoGrafico    = (EnumTipoGrafico)Convert.ToInt16(ss.Substring(0,25));
            ss = r.ReadLine(); TitleCenter    = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); TitleLeft      = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); TitleRight     = ss.Remove(ss.LastIndexOf(' ')).Trim();
            ss = r.ReadLine(); XEstremiAuto   = Convert.ToBoolean(ss.Substring(0,25));
            // Doubles are parsed with the current culture, as the writer formats them. The setter
            // then drops values outside 0 to 1.
            ss = r.ReadLine(); XRelMaxIniziale= Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); XRelMinIniziale= Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); XStepIniziale  = Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); XValMaxIniziale= Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); XValMinIniziale= Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); YEstremiAuto   = Convert.ToBoolean(ss.Substring(0,25));
            ss = r.ReadLine(); YStepIniziale  = Convert.ToDouble(ss.Substring(0,25));
            ss = r.ReadLine(); YValMaxIniziale= Convert.ToDouble(ss.Substring(0,25));
            // All 36 options are read in the same order as the writer writes them. Adding or
            // moving an option means changing both methods the same way.
            ss = r.ReadLine(); YValMinIniziale= Convert.ToDouble(ss.Substring(0,25));
            }
            catch (Exception)
            {
                // A missing or short line leaves the values not read as they were, as a missing file does.
                r.Close();
                return;
            }
            r.Close(); r.Dispose();
        }
        // W08_ScriviOpzioniSuFile:
        private void W08_ScriviOpzioniSuFile( string inp_NomeFile ) {
            // Overwrites any existing file. Each value is left-aligned and padded to 25 characters
            // so the reader can cut it at a fixed width. A value longer than 25 characters is not
            // cut, so the field name shifts right; the reader takes titles and notes up to it.
            StreamWriter w; w = new StreamWriter(inp_NomeFile, false, System.Text.Encoding.ASCII );
            // The colour is stored by Name. Named colours read back through Color.FromName. A
            // colour built from ARGB stores a hex name, which the reader parses back to the
            // same ARGB value.
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[0]", ColAreaEvid[0].Name));
            // The order of these lines is the file format the reader depends on. Characters
            // outside ASCII in titles or notes are written as '?'.
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[1]", ColAreaEvid[1].Name));
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[2]", ColAreaEvid[2].Name));
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[3]", ColAreaEvid[3].Name));
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[4]", ColAreaEvid[4].Name));
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[5]", ColAreaEvid[5].Name));
            w.WriteLine(string.Format("{0,-25} ColAreaEvid[6]", ColAreaEvid[6].Name));
            w.WriteLine(string.Format("{0,-25} ColLegNoteTit",  ColLegNoteTit.Name));
            w.WriteLine(string.Format("{0,-25} ColMax",         ColMax.Name));
            w.WriteLine(string.Format("{0,-25} ColMed",         ColMed.Name));
            w.WriteLine(string.Format("{0,-25} ColMin",         ColMin.Name));
            w.WriteLine(string.Format("{0,-25} ColScale",       ColScale.Name));
            w.WriteLine(string.Format("{0,-25} ColSfondo",      ColSfondo.Name));
            // Booleans are written as "True" or "False", which Convert.ToBoolean reads back
            // without regard to case.
            w.WriteLine(string.Format("{0,-25} MostraMax",      MostraMax.ToString())); 
            w.WriteLine(string.Format("{0,-25} MostraMed",      MostraMed.ToString()));
            w.WriteLine(string.Format("{0,-25} MostraMin",      MostraMin.ToString()));
            w.WriteLine(string.Format("{0,-25} MostraTutti",    MostraTutti.ToString()));
            w.WriteLine(string.Format("{0,-25} NoteCenter",     NoteCenter.ToString()));
            w.WriteLine(string.Format("{0,-25} NoteLeft",       NoteLeft.ToString()));
            w.WriteLine(string.Format("{0,-25} NoteRight",      NoteRight.ToString()));
            w.WriteLine(string.Format("{0,-25} ScalaLog",       ScalaLog.ToString()));
            w.WriteLine(string.Format("{0,-25} SpessoreTracce", SpessoreTracce.ToString())); 
            // Written as its number so the reader can cast it back through Int16.
            w.WriteLine(string.Format("{0,-25} TipoGrafico",    ((Int16)TipoGrafico).ToString()));
            w.WriteLine(string.Format("{0,-25} TitleCenter",    TitleCenter.ToString()));
            w.WriteLine(string.Format("{0,-25} TitleLeft",      TitleLeft.ToString()));
            w.WriteLine(string.Format("{0,-25} TitleRight",     TitleRight.ToString()));
            w.WriteLine(string.Format("{0,-25} XEstremiAuto",   XEstremiAuto.ToString()));
            // The current culture formats the value, so the decimal separator follows the
            // machine's settings.
            w.WriteLine(string.Format("{0,-25} XRelMaxIniziale",XRelMaxIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} XRelMinIniziale",XRelMinIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} XStepIniziale",  XStepIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} XValMaxIniziale",XValMaxIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} XValMinIniziale",XValMinIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} YEstremiAuto",   YEstremiAuto.ToString()));
            w.WriteLine(string.Format("{0,-25} YStepIniziale",  YStepIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} YValMaxIniziale",YValMaxIniziale.ToString()));
            w.WriteLine(string.Format("{0,-25} YValMinIniziale",YValMinIniziale.ToString()));
            // Close flushes the buffered lines to disk. Without it the file could be left short,
            // and the reader would stop at the first missing line.
            w.Close(); w.Dispose();
        }
        // W09_RendiNomeFileOpzioni:
        private string W09_RendiNomeFileOpzioni( int inp_NumIstanza ) {
            // Builds the per-instance file name beside the executable. Example: "C:\App\Prog.exe"
            // with instance 7 becomes "C:\App\Prog_GT_GRAF_Opzioni_007.cfg".
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_GT_GRAF_Opzioni_" + inp_NumIstanza.ToString("000") + ".cfg";
        }
        // W10_ColoreDaNome:
        private static Color W10_ColoreDaNome( string inp_Nome ) {
            // Known names such as "Red" give the matching colour. Any other text gives a colour
            // that is not a known colour and whose ARGB value is all zero.
            Color c = Color.FromName(inp_Nome);
            int argb;
            // Hex names written for ARGB colours are parsed back. For example, Color.FromArgb(0,
            // 24, 0) has Name "ff001800", which parses to the same ARGB value. Text that is
            // neither a known name nor hex keeps the FromName result.
            if (!c.IsKnownColor && int.TryParse(inp_Nome, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                c = Color.FromArgb(argb);
            return c;
        }
    }
}
