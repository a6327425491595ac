/*
 * Keeps the settings of eleven filters and lets the user change them from the keyboard, then
 * builds a text panel with the key help and the filter being edited. GestioneTasti handles each
 * key press. On its first call it loads the settings file and saves a backup. It then passes the
 * key through A_GestioneTasti to one per-filter handler, which moves the selected value with
 * A90/A91 and wraps it back into its range. Return makes the working options the new backup,
 * Shift+Escape puts the backup back, and Tab or Shift+Tab changes filter. All state is static and
 * shared by every call, and the settings file is a 40-line text file that is written and read in
 * the same field order.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.VisualBasic.Devices;


namespace Filter
    {
    /// <summary>
    /// Has only static members, so there is one set of filter options and one edit position for the
    /// whole program. Callers use the public wrappers and never create an instance.
    /// </summary>
    class Filtri_GestioneOpz
        {
        // --------------------- DICHIARAZIONE COSTANTI ---------------------- //
        // ------------------------------------------------------------------- //

        private const double ATTEN_MAX = 120.0;
        /// <summary>
        /// Line break used in every string this class builds: the key help, the status panel and
        /// the generated code text.
        /// </summary>
        private const string CRLF = "\r\n";
        /// <summary>
        /// Step for Ctrl+arrow on frequency and bandwidth values. It is also the ceiling of
        /// NoiseRidHzPresiLatiOK in A05 and the default passband width. Attenuation has no Ctrl
        /// step.
        /// </summary>
        private const double DELTA_MAX = 100.0;
        /// <summary>
        /// Step for Shift+arrow on every value stepped through the keyboard. It is also reused as
        /// the ceiling of NotchAutoNumVolteConsec (1..10) and as the default for ContourAmplif and
        /// NoiseRidDBOltreNoise.
        /// </summary>
        private const double DELTA_MED = 10.0;
        /// <summary>
        /// Step for a plain arrow. ATTEN_MAX (120) is the top of the attenuation, AGC and raw
        /// contour ranges, and volume runs from -120 to +120.
        /// </summary>
        private const double DELTA_MIN = 1.0;
        /// <summary>
        /// Number of filters that Tab cycles through, so valid filter numbers are 0..10. A new
        /// filter needs this count raised together with the switch cases in
        /// A_GestioneTastiRestanti, C_RendiStatoFiltroInModif and C90_RendiNomeFiltro.
        /// </summary>
        private const int NUM_FILTRI = 11;
        /// <summary>
        /// Marker appended by the C0x/C10 text builders to the one option line that Left/Right will
        /// currently change.
        /// </summary>
        private const string OPZ_DA_VAR = " <-- --> Csr Left e Right";
        /// <summary>
        /// Text shown for a false flag; STR_ON below is shown for a true one. Each C0x builder uses
        /// them for the filter's own on/off line and for the extra toggles (I, A).
        /// </summary>
        private const string STR_OFF = "OFF";
        private const string STR_ON = "ON";


        // ------------------ DICHIARAZIONE VARIABILI DI MODULO -------------- //
        // ------------------------------------------------------------------- //

        // nome variabile modulo --> inizia con 'MOD_'.
        private static int MOD_NumFiltroInElab = 0;                 // è il numero del filtro in elaborazione
                                                                    //   =0 AGC       = 1 ANL     = 2 Notch Auto 
                                                                    //   =3 Notch Man1= 4 Notch Man2=5 Noise Red.
                                                                    //   =6 P.Alto    = 7 P.Banda = 8 P.Basso
                                                                    //   =9 Volume    =10 Contour
        private static bool MOD_PrimaVolta = true;                  // è true se e solo se è la prima volta che costruisce la outform
        /// <summary>
        /// Working options that every key press edits. RendiOpzFiltri returns them and
        /// ScriviOpzioniSuFile saves them, so edits not yet accepted with Return are included.
        /// </summary>
        private static StructOpzFiltri MOD_OpzFiltri;               // sono i dati dei filtri utilizzati dal prog
        /// <summary>
        /// Assigned after the first load and on every Return. Shift+Escape assigns it back to the
        /// working options. Equals against the working options decides whether a status message is
        /// shown.
        /// </summary>
        private static StructOpzFiltri MOD_SaveOpzFiltri;           // è una struttura di filtri usata come 'backup' se 'MOD_Opz_Filtri' 
                                                                    // viene variata e poi bisognerebbe riprendere i dati originali
        private static double MOD_ContourGain = 0.0;
        /// <summary>
        /// Only positive values get here, because the FreqDoppioClic setter ignores zero and
        /// negatives. Each stored value is pushed straight into the filter being edited.
        /// </summary>
        private static double MOD_FreqDoppioClic = 0.0;             // è per settare la frequenza del filtro in modifica 
                                                                    // tramite il doppio click del mouse su uno spettrogramma 
        private static double MOD_FreqMassima = 0.0;                // è la frequenza massima che si può settare ad un filtro
        /// <summary>
        /// The initializer runs while MOD_FreqMassima is still 0, so this starts at 0. While it is
        /// 0, A91 resets any width it raises (0+1 &gt; 0 → 0), so widths stay 0 until FreqMassima
        /// is assigned.
        /// </summary>
        private static double MOD_MaxBandWidth = FreqMassima/2;     // è la larghezza di banda massima del filtro
        /// <summary>
        /// Set only by Return and Shift+Escape in A_GestioneTasti. Tab and every key handed to
        /// A_GestioneTastiRestanti clear it, so a message lasts until the next key press.
        /// </summary>
        private static string MOD_StatoModif = "";                  // può contenere 'MODIFICHE SUI FILTRI PRESE' o 
                                                                    // contiene 'MODIFICHE SUI FILTRI SCARTATE' o rimane vuota
        // queste servono per indicare sempre quale delle opzioni gestite deve essere variata.
        private static int A00_OpzDaVariare = 0;
        /// <summary>
        /// Each AXX_OpzDaVariare is the option index that Up/Down selects for filter XX: 0
        /// attenuation/gain, 1 frequency-like, 2 width-like slot of A90/A91. Tab does not reset
        /// them, so a filter keeps its selection. For ANL (A01) the range is 0..1 (attenuation,
        /// threshold). A00 and A09 are never changed, so their single line always shows the marker.
        /// </summary>
        private static int A01_OpzDaVariare = 0;
        /// <summary>
        /// Notch auto selection, 0..3. Index 3 (minimum level) is not a slot of A90/A91, so A02
        /// steps it itself.
        /// </summary>
        private static int A02_OpzDaVariare = 0;
        /// <summary>
        /// Manual notch 1 selection, 0..2: attenuation, frequency, width.
        /// </summary>
        private static int A03_OpzDaVariare = 0;
        /// <summary>
        /// Manual notch 2 selection, 0..2, with the same layout as notch 1.
        /// </summary>
        private static int A04_OpzDaVariare = 0;
        /// <summary>
        /// Noise reduction selection, 0..2: attenuation, dB over noise, Hz taken beside the peak.
        /// </summary>
        private static int A05_OpzDaVariare = 0;
        /// <summary>
        /// High-pass selection, 0..1: attenuation and cut frequency. A06 binds the width slot to a
        /// local that is never reached.
        /// </summary>
        private static int A06_OpzDaVariare = 0;
        /// <summary>
        /// Band-pass selection, 0..2: attenuation, centre frequency, width.
        /// </summary>
        private static int A07_OpzDaVariare = 0;
        /// <summary>
        /// Low-pass selection, 0..1, with the same layout as high-pass.
        /// </summary>
        private static int A08_OpzDaVariare = 0;
        /// <summary>
        /// Volume has one value, so Left/Right in A09 change VolumeAmplif directly and this stays
        /// 0.
        /// </summary>
        private static int A09_OpzDaVariare = 0;
        /// <summary>
        /// Contour selection, 0..2: raw amplification, centre frequency, width.
        /// </summary>
        private static int A10_OpzDaVariare = 0;


        // ------------------- DEFINIZIONE PROPRIETA' ------------------------------ //
        // ------------------------------------------------------------------------ //
        public static double ContourGain
            {
            // ContourAmplif is kept in 0..120 by the attenuation slot of A90/A91 and is shown as a
            // gain of -60..+60 dB. The default 10 reads as -50 dB. It always reads the working
            // options, whatever struct a caller holds.
            get
                {
                return MOD_OpzFiltri.ContourAmplif - 60.0;
                }
            }
 
        /// <summary>
        /// Entry point for a frequency picked with a double click. The value becomes the frequency
        /// of the filter being edited, if that filter has one.
        /// </summary>
        public static double FreqDoppioClic
            {
            // serve per comunicare la frequenza che si sceglie con il doppio click
            // del mouse per settarla al filtro in modifica
            get
                {
                return MOD_FreqDoppioClic;
                }
            set
                {
                // Zero or negative values are ignored completely: nothing is stored, no filter
                // changes and no key is sent.
                if (value > 0.0)
                    {
                    MOD_FreqDoppioClic = value;

                    // setta la frequenza del filtro correntemente in modifica
                    A89_ImpostaFreqFiltroDaVariare
                                (inp_NumFiltroInElab: MOD_NumFiltroInElab,
                                 inp_FreqDoppioClic: MOD_FreqDoppioClic,
                                 io_OpzFiltri: ref MOD_OpzFiltri);
                    // Sends an "x" keystroke and waits for it to be processed, so the form's key
                    // handling runs again and redraws with the new frequency. If that key reaches
                    // GestioneTasti, no handler here has a case for X, so its only effect is to
                    // clear StatoModif.
                    Keyboard K = new Keyboard();
                    // simula la pressione del tasto x per ricostruire e mostrare lo schermo
                    K.SendKeys("x", true);
                    }
                }
            }

        /// <summary>
        /// Top frequency that A90/A91 allow before wrapping. Assign it before editing starts,
        /// because while it is 0 every raised frequency falls back to 0.
        /// </summary>
        public static double FreqMassima
            {
            // imposta la frequenza massima del segnale che il prog può gestire
            get
                {
                return MOD_FreqMassima;
                }
            set
                {
                // Setting the top frequency also sets the bandwidth limit to half of it, e.g.
                // 24000 → 12000. Both become the wrap limits used by A90/A91.
                MOD_FreqMassima = value;
                MaxBandWidth = value / 2;
                }
            }

        /// <summary>
        /// Read only by A90/A91 as the width ceiling, and written only through the FreqMassima
        /// setter.
        /// </summary>
        private static double MaxBandWidth
            {
            // è la larghezza di banda massima che può gestire il prog
            get
                {
                return MOD_MaxBandWidth;
                }
            set
                {
                MOD_MaxBandWidth = value;
                }
            }

        /// <summary>
        /// Readable by the form to show the last accept/discard result. The
        /// C_RendiStatoFiltroInModif panel also prints it as its first line, which is blank when
        /// the string is empty.
        /// </summary>
        public static string StatoModif
            {
            // laggiorna ogni volta lo stato delle modifiche sui filtri
            set
                {
                MOD_StatoModif = value;
                }
            get
                {
                return MOD_StatoModif;
                }
            }

        // -------------------------- METODI PUBBLICI ------------------------ //
        // ------------------------------------------------------------------- //

        public static string GestioneTasti(object sender, KeyEventArgs e)
            {
            // legge tutti i tasti possibili come input

            // se è la prima volta che viene lanciata cioè se è sul ctor della outform
            // allora legge le opzioni da disco
            if (MOD_PrimaVolta)
                {
                // Only the first call loads from disk. Later calls keep the in-memory options, so
                // changes made with the keyboard are not overwritten by the file.
                E_LeggiOpzioniDaFile(io_OpzFiltri: ref MOD_OpzFiltri);
                // The backup is taken after the load, so Shift+Escape with nothing accepted
                // returns to the values that came from the file, or to the defaults if the file
                // was missing or unreadable.
                MOD_SaveOpzFiltri = MOD_OpzFiltri;
                // Only this method clears the flag. Calling LeggiOpzioniDaDisco first does not
                // clear it, so the first key press still reloads the file and resets the backup.
                MOD_PrimaVolta = false;
                }

            // gestisce i tasti premuti
            A_GestioneTasti (sender: sender, 
                             e: e, 
                             io_OpzFiltri: ref MOD_OpzFiltri, 
                             io_SaveOpzFiltri: ref MOD_SaveOpzFiltri,
                             io_NumFiltroInElab: ref MOD_NumFiltroInElab);

            // mette le stringhe che descrivono come usare la tastiera
            string miniHelp = B_RendiMiniHelp();

            // legge lo stato di modifica dei filtri scelto
            string statoFiltroInModif = C_RendiStatoFiltroInModif
                                                    (inp_NumFiltroInElab: MOD_NumFiltroInElab, 
                                                     inp_OpzFiltriModif: MOD_OpzFiltri);
            // The key is handled before the text is built, so the panel returned already shows the
            // result of this key press.
            return miniHelp + statoFiltroInModif;
            }
        // ------------------------------------------------------------------- //
        public static void LeggiOpzioniDaDisco()
            {
            // Reloads the working options only. The backup and MOD_PrimaVolta stay as they are, so
            // a later Shift+Escape can bring back the options held before this reload.
            E_LeggiOpzioniDaFile(io_OpzFiltri: ref MOD_OpzFiltri);
            }
        // ------------------------------------------------------------------- //
        public static void MettiOpzioniDiDefault()
            {
            // Replaces the working options with the defaults without touching the backup. Until
            // Return is pressed, Shift+Escape can still undo this.
            D_MettiOpzioniDiDefault(io_OpzFiltri: ref MOD_OpzFiltri);
            }

        // ------------------------------------------------------------------- //
        public static StructOpzFiltri RendiOpzFiltri()
            {
            // rende la struttura che contiene le opzioni dei filtri in elaborazione
            return MOD_OpzFiltri;
            }

        // ------------------------------------------------------------------- //
        public static string RendiStatoFiltri()
            {
            // mette le stringhe che descrivono come usare la tastiera          
            string miniHelp = B_RendiMiniHelp();
            // legge lo stato di modifica dei filtri scelto
            string statoFiltroInModif = C_RendiStatoFiltroInModif
                                                    (inp_NumFiltroInElab: MOD_NumFiltroInElab,
                                                     inp_OpzFiltriModif: MOD_OpzFiltri);
            // Same text as GestioneTasti returns, but without handling a key or doing the first
            // load. It is meant for redrawing when no key was pressed.
            return miniHelp + statoFiltroInModif;
            }

        // ------------------------------------------------------------------- //
        public static void ScriviOpzioniSuFile()
            {
            // Saves the working options, so unaccepted edits are written too. Accepting first with
            // Return is up to the caller.
            F_ScriviOpzioniSuFile(inp_OpzFiltri: MOD_OpzFiltri);
            }

        // ------------------------------------------------------------------- //
        public static void ScriviCodicePerLeggiOpzioni()
            {
            // usa la reflection per produrre codice che serve a 'leggiOpzioni'
            // che legge automaticamente tutti i campi della OpzFiltri

            // prende il tipo
            Type tp = MOD_OpzFiltri.GetType();

            // prende i campi del tipo
            FieldInfo[] fi = tp.GetFields();

            // per ogni field crea la riga del codice per leggere opzioni
            string generatedCode = "";
            // For every public field of the options type this writes two text lines. For example,
            // a bool AgcAttivo gives a ReadLine line and "opzLette.AgcAttivo =
            // Convert.ToBoolean(riga.Substring(0, MAX_LEN_OPZ_SU_DK));". GetFields does not
            // promise declaration order, so the output has to be matched to the write order by
            // hand.
            foreach (FieldInfo field in fi)
                {
                // riga incisa su file
                generatedCode = generatedCode + "riga = fsOpz.ReadLine();" + CRLF;

                // legge l'opzione in riga
                generatedCode = generatedCode + "opzLette." + field.Name + " = " +
                                "Convert.To" + field.FieldType.Name.ToString() + 
                                "(riga.Substring(0, MAX_LEN_OPZ_SU_DK));" + CRLF;
                }

              // WriteAllText overwrites any previous output. It throws if the folder of the fixed
              // path does not exist, because nothing here catches exceptions.
              System.IO.File.WriteAllText(@"C:\Gt$$wtmp\CodicePerLeggiOpzioni.txt", generatedCode);
            }

        // ------------------------------------------------------------------- //
        public static void ScriviCodicePerSalvaOpzioni()
            {
            // usa la reflection per produrre codice che serve a 'ScriviOpzioni'
            // che scrive automaticamente tutti i campi della OpzFiltri

            // prende il tipo
            Type tp = MOD_OpzFiltri.GetType();

            // prende i campi del tipo
            FieldInfo[] fi = tp.GetFields();

            // per ogni field crea la riga del codice per scrivere opzioni
            string generatedCode = "";

            // Each field gives one WriteLine statement in the format F_ScriviOpzioniSuFile uses.
            // For example, AgcAttivo gives "fsOpz.WriteLine(string.Format("{0,-25} AgcAttivo",
            // inp_OpzFiltri.AgcAttivo.ToString()));".
            foreach (FieldInfo field in fi)
                { 
                // riga incisa su file
                generatedCode = generatedCode + "fsOpz.WriteLine(string.Format(\"{0,-25} " + field.Name +
                                "\", inp_OpzFiltri." + field.Name + ".ToString()));" + CRLF;
                }

            // Overwrites the previous output at a fixed path. The text is for pasting into code
            // and is never read back by this class.
            System.IO.File.WriteAllText(@"C:\Gt$$wtmp\CodicePerSalvaOpzioni.txt", generatedCode);
            }
        // ------------------------ METODI PRIVATI --------------------------- //
        // ------------------------------------------------------------------- //

        
        private static void A_GestioneTasti(object sender, KeyEventArgs e, ref StructOpzFiltri io_OpzFiltri, 
                                            ref StructOpzFiltri io_SaveOpzFiltri, ref int io_NumFiltroInElab)
            {
            // gestisce il tasto premuto
            // e è il KeyEventArgs con la lettera premuta

            Keyboard KeyB = new Keyboard();

            // KeyCode has no modifier bits, so Shift and Ctrl are read live from Keyboard here and
            // in the handlers. Shift+Tab therefore arrives as Keys.Tab and is told apart by
            // KeyB.ShiftKeyDown.
            switch (e.KeyCode)
                {
                // Return accepts the edits. A message is shown only if something differs from the
                // backup, so pressing Return with no edits clears any old message.
                case Keys.Return:
                    {
                    // accetta le modifiche
                    if (!io_SaveOpzFiltri.Equals(io_OpzFiltri))
                        StatoModif = "MODIFICHE SUI FILTRI PRESE";
                    else
                        StatoModif = "";

                    // From here on, Shift+Escape returns to these accepted values instead of to
                    // what was loaded.
                    io_SaveOpzFiltri = io_OpzFiltri;
                    break;
                    }
                // Tab moves to the next filter and Shift+Tab to the previous one, wrapping at both
                // ends. The per-filter option selections stay as they were.
                case Keys.Tab:
                    {
                    if (!KeyB.ShiftKeyDown)
                        {
                        // avanza la scelta del filtro da variare
                        StatoModif = "";  // cambiando filtro esce da ogni riga precedente

                        io_NumFiltroInElab = io_NumFiltroInElab + 1;
                        // The modulo wraps forward, e.g. filter 10 + 1 = 11, and 11 % 11 = 0
                        // (AGC).
                        io_NumFiltroInElab = io_NumFiltroInElab % NUM_FILTRI;
                        }
                    else
                        {
                        if (KeyB.ShiftKeyDown)
                            {
                            // torna indietro nella scelta del filtro da variare
                            StatoModif = "";  // cambiando filtro esce da ogni riga precedente

                            io_NumFiltroInElab = io_NumFiltroInElab - 1;
                            // Going back from 0 gives -1, which wraps to NUM_FILTRI-1 = 10
                            // (Contour).
                            if (io_NumFiltroInElab < 0)
                                io_NumFiltroInElab = NUM_FILTRI - 1;
                            }
                        }
                    break;
                        }
                // Only Shift+Escape discards edits. A plain Escape falls through to the filter
                // handlers, where no case matches, so it only clears StatoModif.
                case Keys.Escape:
                        {
                        if (KeyB.ShiftKeyDown)
                            {
                            // non accetta più le modifiche riprendendo quelli originari
                            if (!io_SaveOpzFiltri.Equals(io_OpzFiltri))
                                StatoModif = "MODIFICHE SUI FILTRI SCARTATE";
                            else
                                StatoModif = "";

                            // Discards every filter's edits at once, not just those of the current
                            // filter, back to the last Return or the first load.
                            io_OpzFiltri = io_SaveOpzFiltri;
                            }
                        else
                            {
                            // gestisce il tasto in modo che possa variare le opzioni
                            A_GestioneTastiRestanti(e.KeyCode, ref io_OpzFiltri, ref io_SaveOpzFiltri, ref io_NumFiltroInElab);
                            }
                        break;
                        }
                default:
                    {
                    // gestisce il tasto in modo che possa variare le opzioni
                    A_GestioneTastiRestanti(e.KeyCode, ref io_OpzFiltri, ref io_SaveOpzFiltri, ref io_NumFiltroInElab);
                    break;
                    }
                }
            }

        /// <summary>
        /// Routes a key to the handler of the filter numbered io_NumFiltroInElab. Only io_OpzFiltri
        /// is passed on; the backup and filter number are carried only to match A_GestioneTasti.
        /// </summary>
        private static void A_GestioneTastiRestanti(Keys inp_TastoPremuto,ref StructOpzFiltri io_OpzFiltri,         
                                    ref StructOpzFiltri io_SaveOpzFiltri, ref int io_NumFiltroInElab)
            {
            // Any key routed here, even one no handler uses, clears the last accept/discard
            // message.
            StatoModif = "";
            // There is no default case, so a filter number outside 0..10 would do nothing. Tab
            // keeps it in range.
            switch (io_NumFiltroInElab)
                {
                case 0:
                    {
                    A00_GestioneFiltroAGC(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 1:
                    {
                    A01_GestioneFiltroANL(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 2:
                    {
                    A02_GestioneFiltroNotchAuto(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 3:
                    {
                    A03_GestioneFiltroNotchMan1(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 4:
                    {
                    A04_GestioneFiltroNotchMan2(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 5:
                    {
                    A05_GestioneFiltroNoiseRid(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 6:
                    {
                    A06_GestioneFiltroPassaAlto(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 7:
                    {
                    A07_GestioneFiltroPassaBanda(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 8:
                    {
                    A08_GestioneFiltroPassaBasso(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 9:
                    {
                    A09_GestioneFiltroVolume(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                case 10:
                    {
                    A10_GestioneFiltroContour(inp_TastoPremuto: inp_TastoPremuto, io_OpzFiltri: ref io_OpzFiltri);
                    break;
                    }
                }
            }

        /// <summary>
        /// AGC has one value, so there is no Up/Down. Left/Right step AgcAmplif by 1, or by 10 with
        /// Shift, inside 0..120.
        /// </summary>
        private static void A00_GestioneFiltroAGC(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '0'
            Keyboard KeyB = new Keyboard();

            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.AgcAttivo = !io_OpzFiltri.AgcAttivo;
                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce l'amplificazione
                    if (KeyB.ShiftKeyDown)
                        io_OpzFiltri.AgcAmplif = io_OpzFiltri.AgcAmplif - DELTA_MED;
                    else
                        io_OpzFiltri.AgcAmplif = io_OpzFiltri.AgcAmplif - DELTA_MIN;

                    // Going below 0 wraps to the top instead of stopping, e.g. Shift+Left from 5 →
                    // -5 → 120.
                    if (io_OpzFiltri.AgcAmplif < 0.0)
                        io_OpzFiltri.AgcAmplif = ATTEN_MAX;

                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta l'amplificazione
                    if (KeyB.ShiftKeyDown)
                        io_OpzFiltri.AgcAmplif = io_OpzFiltri.AgcAmplif + DELTA_MED;
                    else
                        io_OpzFiltri.AgcAmplif = io_OpzFiltri.AgcAmplif + DELTA_MIN;

                    // Going above 120 wraps to 0, e.g. Shift+Right from 115 → 125 → 0.
                    if (io_OpzFiltri.AgcAmplif > ATTEN_MAX)
                        io_OpzFiltri.AgcAmplif = 0.0;

                    break;
                    }
                }
            }

        /// <summary>
        /// ANL has two values: attenuation (index 0) and threshold (index 1). The width slot of
        /// A90/A91 gets a throwaway local, and it is never reached because the index stays at most
        /// 1.
        /// </summary>
        private static void A01_GestioneFiltroANL(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '1'
            double inp_NumRepFerma = 0.0;
            Keyboard KeyB = new Keyboard();

            // switch(true) with when guards picks the first case whose key matches. Keys not
            // listed fall out of the switch and still reach the threshold wrap below.
            switch (true)
                {
                case bool _ when inp_TastoPremuto == Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.AnlAttivo = !io_OpzFiltri.AnlAttivo;
                    break;
                    }
                case bool _ when inp_TastoPremuto == Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A01_OpzDaVariare = A01_OpzDaVariare + 1;
                    if (A01_OpzDaVariare > 1)
                        A01_OpzDaVariare = 0;

                    break;
                    }
                case bool _ when inp_TastoPremuto == Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A01_OpzDaVariare = A01_OpzDaVariare - 1;
                    if (A01_OpzDaVariare < 0)
                        A01_OpzDaVariare = 1;

                    break;
                    }
                // The threshold is raised and lowered through the frequency slot, so Ctrl steps it
                // by 100 and its first wrap limits come from FreqMassima. The checks after the
                // switch then fold it into 0..80.
                case bool _ when inp_TastoPremuto == Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A01_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.AnlAtten, 
                                io_OpzFreq: ref io_OpzFiltri.AnlSoglia, 
                                io_OpzLargh: ref inp_NumRepFerma);
                    break;
                    }
                case bool _ when inp_TastoPremuto == Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width
                    A91_AumentaOpzione
                                (inp_OpzDaVariare: A01_OpzDaVariare, 
                                io_OpzAtt: ref io_OpzFiltri.AnlAtten, 
                                io_OpzFreq: ref io_OpzFiltri.AnlSoglia, 
                                io_OpzLargh: ref inp_NumRepFerma);
                    break;
                    }
                }

            // ciclo sulla soglia di attivazione ANL
            if (io_OpzFiltri.AnlSoglia > 1000.0)
                io_OpzFiltri.AnlSoglia = 80.0;
            // The threshold is kept in 0..80. Right from 80 → 81 → 0. Left from 0 → -1 → A90 sets
            // FreqMassima (e.g. 24000) → over 1000 → 80. These checks run after every key routed
            // here, even unhandled ones.
            if (io_OpzFiltri.AnlSoglia > 80.0)
                io_OpzFiltri.AnlSoglia = 0.0;
            }

        /// <summary>
        /// Four values: attenuation, consecutive count (frequency slot), width (width slot), and
        /// minimum level, which is stepped here by 5 in -80..0.
        /// </summary>
        private static void A02_GestioneFiltroNotchAuto(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '2'
            Keyboard KeyB =  new Keyboard();

            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.NotchAutoAttivo = !io_OpzFiltri.NotchAutoAttivo;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A02_OpzDaVariare = A02_OpzDaVariare + 1;
                    if (A02_OpzDaVariare > 3)
                        A02_OpzDaVariare = 0;

                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A02_OpzDaVariare = A02_OpzDaVariare - 1;
                    if (A02_OpzDaVariare < 0)
                        A02_OpzDaVariare = 3;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A02_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NotchAutoAtten, 
                                io_OpzFreq: ref io_OpzFiltri.NotchAutoNumVolteConsec, 
                                io_OpzLargh:ref io_OpzFiltri.NotchAutoLarghBanda);
                    // A90/A91 do nothing for index 3, so the minimum level is changed here with a
                    // fixed step of 5, whatever the modifiers.
                    if (A02_OpzDaVariare == 3)
                        {
                        io_OpzFiltri.NotchAutoAmpMinDaElim = io_OpzFiltri.NotchAutoAmpMinDaElim - 5.0;
                        // Wraps the level downward, e.g. -80 - 5 = -85, which becomes 0.
                        if (io_OpzFiltri.NotchAutoAmpMinDaElim < - 80.0)
                            io_OpzFiltri.NotchAutoAmpMinDaElim = 0.0;
                        }
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width
                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A02_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NotchAutoAtten, 
                                io_OpzFreq: ref io_OpzFiltri.NotchAutoNumVolteConsec, 
                                io_OpzLargh:ref io_OpzFiltri.NotchAutoLarghBanda);
                    if (A02_OpzDaVariare == 3)
                        {
                        io_OpzFiltri.NotchAutoAmpMinDaElim = io_OpzFiltri.NotchAutoAmpMinDaElim + 5.0;
                        // Wraps the level upward, e.g. 0 + 5 = 5, which becomes -80.
                        if (io_OpzFiltri.NotchAutoAmpMinDaElim > 0.0)
                            io_OpzFiltri.NotchAutoAmpMinDaElim = - 80.0;
                        }
                    break;
                    }
                default:
                    {
                    // Keys not listed return at once, so the wrap checks below run only after a
                    // recognised key.
                    return;
                    }
                }

            // ciclo sulla larghezza di banda che puo assumere
            if (io_OpzFiltri.NotchAutoLarghBanda > 1000.0)
                io_OpzFiltri.NotchAutoLarghBanda = 300.0;
            // Width is folded into 0..300. Ctrl+Right from 250 → 350 → 0. Left from 0 → -1 → A90
            // sets MaxBandWidth (e.g. 12000) → over 1000 → 300.
            if (io_OpzFiltri.NotchAutoLarghBanda > 300.0)
                io_OpzFiltri.NotchAutoLarghBanda = 0.0;

            // ciclo sul minimo di frequenze consecutive necessarie per attivare il filtro
            if (io_OpzFiltri.NotchAutoNumVolteConsec>DELTA_MED)
                io_OpzFiltri.NotchAutoNumVolteConsec = 1.0;
            // The count uses the frequency slot but is held in 1..10. Left from 1 → 0 → 10.
            // Shift+Right from 2 → 12 → 1.
            if (io_OpzFiltri.NotchAutoNumVolteConsec<1.0)
                io_OpzFiltri.NotchAutoNumVolteConsec = DELTA_MED;
            }

        /// <summary>
        /// Manual notch 1: attenuation, frequency and width are all stepped through A90/A91. Their
        /// ranges are the shared ones: 0..120, 0..FreqMassima, 0..MaxBandWidth.
        /// </summary>
        private static void A03_GestioneFiltroNotchMan1(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '3'
            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.NotchMan1Attivo = !io_OpzFiltri.NotchMan1Attivo;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A03_OpzDaVariare = A03_OpzDaVariare + 1;
                    if (A03_OpzDaVariare > 2)
                        A03_OpzDaVariare = 0;
                        
                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A03_OpzDaVariare = A03_OpzDaVariare - 1;
                    if (A03_OpzDaVariare < 0)
                        A03_OpzDaVariare = 2;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A03_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NotchMan1Atten, 
                                io_OpzFreq:ref io_OpzFiltri.NotchMan1Freq, 
                                io_OpzLargh:ref io_OpzFiltri.NotchMan1LarghBanda);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width
                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A03_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NotchMan1Atten, 
                                io_OpzFreq:ref io_OpzFiltri.NotchMan1Freq, 
                                io_OpzLargh:ref io_OpzFiltri.NotchMan1LarghBanda);
                    break;
                    }
                }
            }

        /// <summary>
        /// Same handling as notch 1, but on the NotchMan2 fields and the A04 selection.
        /// </summary>
        private static void A04_GestioneFiltroNotchMan2(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '4'
            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.NotchMan2Attivo = !io_OpzFiltri.NotchMan2Attivo;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A04_OpzDaVariare = A04_OpzDaVariare + 1;
                    if (A04_OpzDaVariare > 2)
                        A04_OpzDaVariare = 0;
 
                   break;
                    }
                case Keys.Up:
                    {
                   // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A04_OpzDaVariare = A04_OpzDaVariare - 1;
                    if (A04_OpzDaVariare < 0)
                        A04_OpzDaVariare = 2;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A04_OpzDaVariare, 
                                io_OpzAtt: ref io_OpzFiltri.NotchMan2Atten, 
                                io_OpzFreq: ref io_OpzFiltri.NotchMan2Freq, 
                                io_OpzLargh: ref io_OpzFiltri.NotchMan2LarghBanda);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width

                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A04_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NotchMan2Atten, 
                                io_OpzFreq: ref io_OpzFiltri.NotchMan2Freq, 
                                io_OpzLargh: ref io_OpzFiltri.NotchMan2LarghBanda);
                    break;
                    }
                }

            }

        /// <summary>
        /// Noise reduction: attenuation uses the shared 0..120 range. The other two values pass
        /// through the frequency and width slots and are then folded into 0..80 and 0..100 below.
        /// </summary>
        private static void A05_GestioneFiltroNoiseRid(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '5'
            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.NoiseRidAttivo = !io_OpzFiltri.NoiseRidAttivo;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione

                    A05_OpzDaVariare = A05_OpzDaVariare + 1;
                    if (A05_OpzDaVariare > 2)
                        A05_OpzDaVariare = 0;
                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A05_OpzDaVariare = A05_OpzDaVariare - 1;
                    if (A05_OpzDaVariare < 0)
                        A05_OpzDaVariare = 2;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A05_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.NoiseRidAtten,
                                io_OpzFreq: ref io_OpzFiltri.NoiseRidDBOltreNoise, 
                                io_OpzLargh: ref io_OpzFiltri.NoiseRidHzPresiLatiOK);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width

                    A91_AumentaOpzione
                                (inp_OpzDaVariare: A05_OpzDaVariare, 
                                io_OpzAtt: ref io_OpzFiltri.NoiseRidAtten, 
                                io_OpzFreq: ref io_OpzFiltri.NoiseRidDBOltreNoise, 
                                io_OpzLargh: ref io_OpzFiltri.NoiseRidHzPresiLatiOK);
                    break;
                    }
                }
            // ciclo sul DB oltre il livello di rumore medio
            if (io_OpzFiltri.NoiseRidDBOltreNoise > 1000.0)
                io_OpzFiltri.NoiseRidDBOltreNoise = 80.0;
            // dB over noise is kept in 0..80 in the same way as the ANL threshold. Right from 80
            // gives 0, and Left from 0 gives 80 once FreqMassima is over 1000.
            if (io_OpzFiltri.NoiseRidDBOltreNoise > 80.0)
                io_OpzFiltri.NoiseRidDBOltreNoise = 0.0;

            // ciclo sul numero di Hz presi a sx e a dx dell'okNoise per calcolare il rms medio
            if (io_OpzFiltri.NoiseRidHzPresiLatiOK > 1000.0)
                io_OpzFiltri.NoiseRidHzPresiLatiOK = DELTA_MAX;
            // Hz taken beside the peak is kept in 0..100. Right from 100 → 101 → 0. Left from 0 →
            // -1 → MaxBandWidth (e.g. 12000) → over 1000 → 100.
            if (io_OpzFiltri.NoiseRidHzPresiLatiOK > DELTA_MAX)
                io_OpzFiltri.NoiseRidHzPresiLatiOK = 0.0;
            }

        /// <summary>
        /// High-pass: attenuation and cut frequency only. The width slot is bound to a local that
        /// is never reached, because the index stays at most 1.
        /// </summary>
        private static void A06_GestioneFiltroPassaAlto(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '6'
            double inp_NumRepFerma = 0.0;

            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.PAltoAttivo = !io_OpzFiltri.PAltoAttivo;
                    break;
                    }
               case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A06_OpzDaVariare = A06_OpzDaVariare + 1;
                    if (A06_OpzDaVariare > 1)
                        A06_OpzDaVariare = 0;

                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A06_OpzDaVariare = A06_OpzDaVariare - 1;
                    if (A06_OpzDaVariare < 0)
                        A06_OpzDaVariare = 1;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width

                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A06_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.PAltoAtten, 
                                io_OpzFreq: ref io_OpzFiltri.PAltoFreq, 
                                io_OpzLargh:ref inp_NumRepFerma);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width

                    A91_AumentaOpzione
                                        (inp_OpzDaVariare: A06_OpzDaVariare, 
                                        io_OpzAtt:ref io_OpzFiltri.PAltoAtten, 
                                        io_OpzFreq: ref io_OpzFiltri.PAltoFreq, 
                                        io_OpzLargh:ref inp_NumRepFerma);
                    break;
                    }
                }
            }

        private static void A07_GestioneFiltroPassaBanda(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '7'
            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.PBandaAttivo = !io_OpzFiltri.PBandaAttivo;
                    break;
                    }
                // Keys.I toggles PBandaSeguePicco on any option line. The flag only changes here
                // and is only shown and saved by this class.
                case Keys.I:
                    {
                    // abilita il seguimento automatico del picco max 
                    io_OpzFiltri.PBandaSeguePicco = !io_OpzFiltri.PBandaSeguePicco;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A07_OpzDaVariare = A07_OpzDaVariare + 1;
                    if (A07_OpzDaVariare > 2)
                        A07_OpzDaVariare = 0;

                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A07_OpzDaVariare = A07_OpzDaVariare - 1;
                    if (A07_OpzDaVariare < 0)
                        A07_OpzDaVariare = 2;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A07_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.PBandaAtten, 
                                io_OpzFreq: ref io_OpzFiltri.PBandaFreq, 
                                io_OpzLargh:ref io_OpzFiltri.PBandaLarghBanda);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width

                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A07_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.PBandaAtten, 
                                io_OpzFreq: ref io_OpzFiltri.PBandaFreq, 
                                io_OpzLargh:ref io_OpzFiltri.PBandaLarghBanda);
                    break;
                    }
                }
            }

        /// <summary>
        /// Low-pass works like high-pass: attenuation and cut frequency, with the width slot bound
        /// to an unused local.
        /// </summary>
        private static void A08_GestioneFiltroPassaBasso(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '8'
            double inp_NumRepFerma = 0.0;

            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.PBassoAttivo = !io_OpzFiltri.PBassoAttivo;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A08_OpzDaVariare = A08_OpzDaVariare + 1;
                    if (A08_OpzDaVariare > 1)
                        A08_OpzDaVariare = 0;

                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A08_OpzDaVariare = A08_OpzDaVariare - 1;
                    if (A08_OpzDaVariare < 0)
                        A08_OpzDaVariare = 1;

                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A08_OpzDaVariare,
                                io_OpzAtt:ref io_OpzFiltri.PBassoAtten, 
                                io_OpzFreq: ref io_OpzFiltri.PBassoFreq, 
                                io_OpzLargh:ref inp_NumRepFerma);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width

                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A08_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.PBassoAtten, 
                                io_OpzFreq: ref io_OpzFiltri.PBassoFreq, 
                                io_OpzLargh:ref inp_NumRepFerma);
                    break;
                    }
                }
            }

        /// <summary>
        /// Volume has a single gain in -120..+120 dB, stepped directly with no Up/Down and no Ctrl
        /// step.
        /// </summary>
        private static void A09_GestioneFiltroVolume(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '9'
            Keyboard KeyB = new Keyboard();

            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.VolumeAttivo = !io_OpzFiltri.VolumeAttivo;
                    break;
                    }
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce il guadagno
                    if (KeyB.ShiftKeyDown)
                        io_OpzFiltri.VolumeAmplif = io_OpzFiltri.VolumeAmplif - DELTA_MED;
                    else
                        io_OpzFiltri.VolumeAmplif = io_OpzFiltri.VolumeAmplif - DELTA_MIN;

                    // Wraps downward to the top of the range, e.g. -120 - 1 = -121, which becomes
                    // +120.
                    if (io_OpzFiltri.VolumeAmplif < -ATTEN_MAX)
                        io_OpzFiltri.VolumeAmplif = ATTEN_MAX;

                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta il guadagno

                    if (KeyB.ShiftKeyDown)
                        io_OpzFiltri.VolumeAmplif = io_OpzFiltri.VolumeAmplif + DELTA_MED;
                    else
                        io_OpzFiltri.VolumeAmplif = io_OpzFiltri.VolumeAmplif + DELTA_MIN;

                    // Wraps upward to the bottom of the range, e.g. 115 + 10 = 125, which becomes
                    // -120.
                    if (io_OpzFiltri.VolumeAmplif > ATTEN_MAX)
                        io_OpzFiltri.VolumeAmplif = -ATTEN_MAX;

                    break;
                    }
                }
            }

        /// <summary>
        /// Contour: A toggles harmonics. The raw amplification uses the attenuation slot (0..120,
        /// shown as -60..+60 via ContourGain), and frequency and width use the shared ranges.
        /// </summary>
        private static void A10_GestioneFiltroContour(Keys inp_TastoPremuto, ref StructOpzFiltri io_OpzFiltri)
            {
            // gestione del tasto premuto per il filtro numero '10' 
            switch (inp_TastoPremuto)
                {
                case Keys.Space:
                    {
                    // accende o spegne il filtro 
                    io_OpzFiltri.ContourAttivo = !io_OpzFiltri.ContourAttivo;
                    break;
                    }
                // Keys.A flips ContourArmoniche on any option line. That line has no marker
                // because Up/Down never select it.
                case Keys.A:
                    {
                    // accende o spegne le armoniche 
                    io_OpzFiltri.ContourArmoniche = !io_OpzFiltri.ContourArmoniche;
                    break;
                    }
                case Keys.Down:
                    {
                    // freccia in basso
                    // passa sull'opzione dopo nella scelta dell'opzione
                    A10_OpzDaVariare = A10_OpzDaVariare + 1;
                    if (A10_OpzDaVariare > 2)
                        A10_OpzDaVariare = 0;

                    break;
                    }
                case Keys.Up:
                    {
                    // freccia in su
                    // passa sull'opzione precedente nella scelta dell'opzione
                    A10_OpzDaVariare = A10_OpzDaVariare - 1;
                    if (A10_OpzDaVariare < 0)
                        A10_OpzDaVariare = 2;

                    break;
                    }
                // Raw contour amplification below 0 wraps to 120, which ContourGain shows as a
                // jump from -60 dB to +60 dB.
                case Keys.Left:
                    {
                    // freccia a sx, diminuisce le attenuazioni o il Band width
                    A90_DiminuisciOpzione 
                                (inp_OpzDaVariare: A10_OpzDaVariare, 
                                io_OpzAtt: ref io_OpzFiltri.ContourAmplif, 
                                io_OpzFreq: ref io_OpzFiltri.ContourFreq, 
                                io_OpzLargh:ref io_OpzFiltri.ContourLarghBanda);
                    break;
                    }
                case Keys.Right:
                    {
                    // freccia a dx, aumenta le attenuazioni o il Band width
                    A91_AumentaOpzione 
                                (inp_OpzDaVariare: A10_OpzDaVariare, 
                                io_OpzAtt:ref io_OpzFiltri.ContourAmplif, 
                                io_OpzFreq: ref io_OpzFiltri.ContourFreq, 
                                io_OpzLargh:ref io_OpzFiltri.ContourLarghBanda);
                    break;
                    }
                }
            }

        /// <summary>
        /// Only filters with a settable frequency react: 3 and 4 (notch), 6 (high-pass), 7
        /// (band-pass), 8 (low-pass) and 10 (contour). For AGC, ANL, notch auto, noise reduction
        /// and volume the call changes nothing. The value is not checked against FreqMassima.
        /// </summary>
        private static void A89_ImpostaFreqFiltroDaVariare
            (int inp_NumFiltroInElab, double inp_FreqDoppioClic, ref StructOpzFiltri io_OpzFiltri)
            {
            // rende la frequenza 'inp_FreqDoppioClic' come frequenza del filtro in modifica
            // se il filtro in modifica non ha attributi di frequenza allora non fa nulla

            double loc_Freq = Math.Floor(inp_FreqDoppioClic + 0.49);

            // loc_Freq rounds up only from .51, e.g. 1234.5 → floor(1234.99) = 1234, while 1234.51
            // → floor(1235.0) = 1235.
            if (inp_NumFiltroInElab == 3)
                io_OpzFiltri.NotchMan1Freq = loc_Freq;
            if (inp_NumFiltroInElab == 4)
                io_OpzFiltri.NotchMan2Freq = loc_Freq;
            if (inp_NumFiltroInElab == 6)
                io_OpzFiltri.PAltoFreq = loc_Freq;
            if (inp_NumFiltroInElab == 7)
                io_OpzFiltri.PBandaFreq = loc_Freq;
            if (inp_NumFiltroInElab == 8)
                io_OpzFiltri.PBassoFreq = loc_Freq;
            if (inp_NumFiltroInElab == 10)
                io_OpzFiltri.ContourFreq = loc_Freq;
            }

        /// <summary>
        /// Lowers one of three values, chosen by inp_OpzDaVariare; the other two are untouched. An
        /// index of 3 or more does nothing, which A02 relies on. Each value wraps to its top when
        /// it goes below 0.
        /// </summary>
        private static void A90_DiminuisciOpzione
                (int inp_OpzDaVariare, ref double io_OpzAtt, ref double io_OpzFreq, ref double io_OpzLargh)
            {
            // freccia a sx, diminuisce le attenuazioni o il Band width
            Keyboard KeyB = new Keyboard();

            // Attenuation has only Shift (10) and plain (1) steps, so Ctrl+Left moves it by 1. It
            // wraps into 0..120.
            if (inp_OpzDaVariare == 0)
                {
                // è richiesta la diminuzione della l'attenuazione
                if (KeyB.ShiftKeyDown)
                    io_OpzAtt = io_OpzAtt - DELTA_MED;
                else
                    io_OpzAtt = io_OpzAtt - DELTA_MIN;

                if (io_OpzAtt < 0.0)
                    io_OpzAtt = ATTEN_MAX;
                }
            // Ctrl is tested before Shift, so Ctrl+Shift gives the 100 step.
            if (inp_OpzDaVariare == 1)
                {
                // è richiesta la diminuzione della frequenza centrale
                if (KeyB.CtrlKeyDown)
                    io_OpzFreq = io_OpzFreq - DELTA_MAX;
                else if (KeyB.ShiftKeyDown)
                    
                    io_OpzFreq = io_OpzFreq - DELTA_MED;
                else
                    io_OpzFreq = io_OpzFreq - DELTA_MIN;

                // Going below 0 wraps to FreqMassima. Callers such as A01, A02 and A05 fold this
                // value again into their own smaller ranges.
                if (io_OpzFreq < 0.0)
                    io_OpzFreq = FreqMassima;
                    }
            // Width has the same three steps as frequency, Ctrl 100, Shift 10 and plain 1, with
            // the same priority.
            if (inp_OpzDaVariare == 2)
                {
                // è richiesta la diminuzione della larghezza di banda
                if (KeyB.CtrlKeyDown)
                    io_OpzLargh = io_OpzLargh - DELTA_MAX;
                else if (KeyB.ShiftKeyDown)
                    io_OpzLargh = io_OpzLargh - DELTA_MED;
                else
                    io_OpzLargh = io_OpzLargh - DELTA_MIN;

                // Going below 0 wraps to MaxBandWidth, which is half of FreqMassima.
                if (io_OpzLargh < 0.0)
                    io_OpzLargh = MaxBandWidth;
                }
            }

        /// <summary>
        /// Raises one of three values, as A90 does in reverse. Each value wraps to 0 when it passes
        /// its top, and an index of 3 or more does nothing.
        /// </summary>
        private static void A91_AumentaOpzione
                (int inp_OpzDaVariare, ref double io_OpzAtt, ref double io_OpzFreq, ref double io_OpzLargh)
            {
            // freccia a dx, aumenta le attenuazioni o il Band width
            Keyboard KeyB = new Keyboard();

            if (inp_OpzDaVariare == 0)
                {
                // richiesto l'aumento della l'attenuazione
                if (KeyB.ShiftKeyDown)
                    io_OpzAtt = io_OpzAtt + DELTA_MED;
                else
                    io_OpzAtt = io_OpzAtt + DELTA_MIN;

                // Passing 120 wraps to 0, e.g. 118 + 10 = 128, which becomes 0.
                if (io_OpzAtt > ATTEN_MAX)
                    io_OpzAtt = 0.0;
                }
            if (inp_OpzDaVariare == 1)
                {
                // è richiesto l'aumento della frequenza centrale
                if (KeyB.CtrlKeyDown)
                    io_OpzFreq = io_OpzFreq + DELTA_MAX;
                else if (KeyB.ShiftKeyDown)
                    io_OpzFreq = io_OpzFreq + DELTA_MED;
                else
                    io_OpzFreq = io_OpzFreq + DELTA_MIN;

                // Passing FreqMassima wraps to 0. While FreqMassima is still 0, any raised value
                // here becomes 0.
                if (io_OpzFreq > FreqMassima)
                    io_OpzFreq = 0.0;
                }
            if (inp_OpzDaVariare == 2)
                {
                // è richiesto l'aumento della larghezza di banda
                if (KeyB.CtrlKeyDown) 
                    io_OpzLargh = io_OpzLargh + DELTA_MAX;
                else if (KeyB.ShiftKeyDown)
                    io_OpzLargh = io_OpzLargh + DELTA_MED;
                else
                    io_OpzLargh = io_OpzLargh + DELTA_MIN;

                // Passing MaxBandWidth wraps to 0, e.g. 11995 + 10 = 12005, which becomes 0 when
                // the limit is 12000.
                if (io_OpzLargh > MaxBandWidth)
                    io_OpzLargh = 0.0;
                }
            }

        /// <summary>
        /// Fixed five-line key guide. It does not depend on the current filter, so it is the same
        /// for all eleven.
        /// </summary>
        private static string B_RendiMiniHelp()
            {
            // mette le stringhe che descrivono come usare la tastiera
            string miniHelp = "";

            miniHelp = miniHelp +
                        "OPZIONI FILTRI, USO DELLA TASTIERA:" +
                        "    Mostra spettro:    S " + CRLF;
            miniHelp = miniHelp +
                        "Filtro ON/OFF:    Space                Cambio Filtro:     Tab o Shift + Tab" + CRLF;
            miniHelp = miniHelp +
                        "Cambio Opzione:   Csr UP/Down          Cambio val. +-1:   Csr Left/Right " + CRLF;
            miniHelp = miniHelp +
                        "Cambio val. +-10: Shift + Left/Right   Cambio val. +-100: Ctrl + Left/Right " + CRLF;
            miniHelp = miniHelp +
                        "Scarta modifiche: Shift + Escape       Accetta modifiche: Return" + CRLF;

            return miniHelp;
            }

        /// <summary>
        /// Builds the lower part of the panel: the last status message, a header with the filter
        /// name, then the lines of the selected filter with the marker on the selected option.
        /// </summary>
        private static string C_RendiStatoFiltroInModif(int inp_NumFiltroInElab, StructOpzFiltri inp_OpzFiltriModif)
            {
            // fornisce lo stato dei filtri come 'stringa' per mostrare in outform 
            // quale filtro voler modificare e quali sono le sue attuali opzioni
            string statoFiltriInModif = "";

            // An empty StatoModif still adds a blank line, so the header always starts on the
            // second line.
            statoFiltriInModif = statoFiltriInModif + StatoModif + CRLF;
            statoFiltriInModif = statoFiltriInModif + "*---------* STATO DEL FILTRO: " +
                                 C90_RendiNomeFiltro(inp_NumFiltroInElab);
            statoFiltriInModif = statoFiltriInModif + " *------------------*" + CRLF;

            switch (inp_NumFiltroInElab)
                {
                case 0:
                    {
                    // scrive lo stato del filtro '0' = AGC
                    statoFiltriInModif = statoFiltriInModif + C00_TestoOpzAGC(inp_OpzFiltriModif);
                    break;
                    }
                case 1:
                    {
                    // scrive lo stato del filtro '1' = ANL
                    statoFiltriInModif = statoFiltriInModif + C01_TestoOpzANL(inp_OpzFiltriModif);
                    break;
                    }
                case 2:
                    {
                    // scrive lo stato del filtro '2' = Notch Automatico
                    statoFiltriInModif = statoFiltriInModif + C02_TestoOpzNotchAuto(inp_OpzFiltriModif);
                    break;
                        }
                case 3:
                    {
                    // scrive lo stato del filtro '3' = Notch manuale 1
                    statoFiltriInModif = statoFiltriInModif + C03_TestoOpzNotchMan1(inp_OpzFiltriModif);
                    break;
                    }
                case 4:
                    {
                    // scrive lo stato del filtro '4' = Notch manuale 2
                    statoFiltriInModif = statoFiltriInModif + C04_TestoOpzNotchMan2(inp_OpzFiltriModif);
                    break;
                    }
                case 5:
                    {
                    // scrive lo stato del filtro '5' = Noise Reduction
                    statoFiltriInModif = statoFiltriInModif + C05_TestoOpzNoiseRid(inp_OpzFiltriModif);
                    break;
                    }
                case 6:
                    {
                    // scrive lo stato del filtro '6' = Passa Alto
                    statoFiltriInModif = statoFiltriInModif + C06_TestoOpzPassaAlto(inp_OpzFiltriModif);
                    break;
                    }
                case 7:
                    {
                    // scrive lo stato del filtro '7' = Passa Banda
                    statoFiltriInModif = statoFiltriInModif + C07_TestoOpzPassaBanda(inp_OpzFiltriModif);
                    break;
                    }
                case 8:
                    {
                    // scrive lo stato del filtro '8' = Passa Basso
                    statoFiltriInModif = statoFiltriInModif + C08_TestoOpzPassaBasso(inp_OpzFiltriModif);
                    break;
                    }
                case 9:
                    {
                    // scrive lo stato del filtro '9' = Volume
                    statoFiltriInModif = statoFiltriInModif + C09_TestoOpzVolume(inp_OpzFiltriModif);
                    break;
                    }
                case 10:
                    {
                    // scrive lo stato del filtro '10' = Contour
                    statoFiltriInModif = statoFiltriInModif + C10_TestoOpzContour(inp_OpzFiltriModif);
                    break;
                    }
                default:
                    {
                    // An unknown filter number returns only this word, without the status line or
                    // header. Tab keeps the number in 0..10.
                    return "ERRORE";
                    }
                }
            return statoFiltriInModif;
            }

        /// <summary>
        /// Each CXX builder follows the same layout. The first line is the name and ON/OFF, then
        /// one line per option as label, value and unit, with OPZ_DA_VAR on the option whose index
        /// equals AXX_OpzDaVariare.
        /// </summary>
        private static string C00_TestoOpzAGC(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro AGC
            string loc_TestoOpzAGC = "";
            loc_TestoOpzAGC = loc_TestoOpzAGC + C90_RendiNomeFiltro(0) + "  ";
            loc_TestoOpzAGC = loc_TestoOpzAGC + 
                              (inp_OpzFiltriModif.AgcAttivo ? STR_ON : STR_OFF) + CRLF;
            // Amplification is printed with the default double format, so a non-integer value
            // would show its decimals.
            loc_TestoOpzAGC = loc_TestoOpzAGC + "Amplificazione massima " + 
                              inp_OpzFiltriModif.AgcAmplif.ToString() + " dB";
            if (A00_OpzDaVariare == 0)
                { loc_TestoOpzAGC = loc_TestoOpzAGC + OPZ_DA_VAR; }
            loc_TestoOpzAGC = loc_TestoOpzAGC + CRLF;

            return loc_TestoOpzAGC;
            }

        private static string C01_TestoOpzANL(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro ANL
            string loc_TestoOpzANL = "";
            loc_TestoOpzANL = loc_TestoOpzANL + C90_RendiNomeFiltro(1) + "  ";
            loc_TestoOpzANL = loc_TestoOpzANL + 
                              (inp_OpzFiltriModif.AnlAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoOpzANL = loc_TestoOpzANL + "Attenuazione massima " + 
                              inp_OpzFiltriModif.AnlAtten.ToString() + " dB";
            if (A01_OpzDaVariare == 0) { loc_TestoOpzANL = loc_TestoOpzANL + OPZ_DA_VAR; }
            loc_TestoOpzANL = loc_TestoOpzANL + CRLF;
            // The threshold is stored positive and shown negated, e.g. 6 is shown as "-6 dB".
            loc_TestoOpzANL = loc_TestoOpzANL + "Soglia d'intervento  " + 
                              (-inp_OpzFiltriModif.AnlSoglia).ToString() + " dB";
            if (A01_OpzDaVariare == 1) { loc_TestoOpzANL = loc_TestoOpzANL + OPZ_DA_VAR; }
            loc_TestoOpzANL = loc_TestoOpzANL + CRLF;
            return loc_TestoOpzANL;
            }

        private static string C02_TestoOpzNotchAuto(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Notch Automatico
            string loc_TestoNotchAuto = "";
            loc_TestoNotchAuto = loc_TestoNotchAuto + C90_RendiNomeFiltro(2) + "  ";
            loc_TestoNotchAuto = loc_TestoNotchAuto +
                                 (inp_OpzFiltriModif.NotchAutoAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoNotchAuto = loc_TestoNotchAuto + "Attenuazione massima  " +
                                 inp_OpzFiltriModif.NotchAutoAtten.ToString() + " dB";
            if (A02_OpzDaVariare == 0) 
                { loc_TestoNotchAuto = loc_TestoNotchAuto + OPZ_DA_VAR; }
            loc_TestoNotchAuto = loc_TestoNotchAuto + CRLF;
            // The count is stepped in whole numbers from a whole default, so it prints without
            // decimals.
            loc_TestoNotchAuto = loc_TestoNotchAuto + "Num.volte consecutive " + 
                                 inp_OpzFiltriModif.NotchAutoNumVolteConsec.ToString() + " ";
            if (A02_OpzDaVariare == 1) 
                { loc_TestoNotchAuto = loc_TestoNotchAuto + OPZ_DA_VAR; }
            loc_TestoNotchAuto = loc_TestoNotchAuto + CRLF;
            loc_TestoNotchAuto = loc_TestoNotchAuto + "Banda da levare       " + 
                                 inp_OpzFiltriModif.NotchAutoLarghBanda.ToString() + " Hz";
            if (A02_OpzDaVariare == 2) 
                { loc_TestoNotchAuto = loc_TestoNotchAuto + OPZ_DA_VAR; }
            loc_TestoNotchAuto = loc_TestoNotchAuto + CRLF;
            // The minimum level is already negative (-80..0) and is printed as stored, e.g. -40
            // dB.
            loc_TestoNotchAuto = loc_TestoNotchAuto + "Livello minimo        " + 
                                 inp_OpzFiltriModif.NotchAutoAmpMinDaElim.ToString() + " dB";
            if (A02_OpzDaVariare == 3) 
                { loc_TestoNotchAuto = loc_TestoNotchAuto + OPZ_DA_VAR; }
            loc_TestoNotchAuto = loc_TestoNotchAuto + CRLF;

            return loc_TestoNotchAuto;
            }

        private static string C03_TestoOpzNotchMan1(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Notch Manuale 1
            string loc_TestoNotchMan1 = "";
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + C90_RendiNomeFiltro(3) + "  ";
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + 
                                 (inp_OpzFiltriModif.NotchMan1Attivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + "Attenuazione massima " +
                                 inp_OpzFiltriModif.NotchMan1Atten.ToString() + " dB";
            if (A03_OpzDaVariare == 0) 
                { loc_TestoNotchMan1 = loc_TestoNotchMan1 + OPZ_DA_VAR; }
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + CRLF;
            // "###,##0" prints whole hertz with group separators of the current culture, e.g. 3000
            // becomes "3,000" or "3.000".
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + "Frequenza da levare  " + 
                                 inp_OpzFiltriModif.NotchMan1Freq.ToString("###,##0") + " Hz";
            if (A03_OpzDaVariare == 1) 
                { loc_TestoNotchMan1 = loc_TestoNotchMan1 + OPZ_DA_VAR; }
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + CRLF;
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + "Banda da levare      " + 
                                 inp_OpzFiltriModif.NotchMan1LarghBanda.ToString() + " Hz";
            if (A03_OpzDaVariare == 2) 
                { loc_TestoNotchMan1 = loc_TestoNotchMan1 + OPZ_DA_VAR; }
            loc_TestoNotchMan1 = loc_TestoNotchMan1 + CRLF;

            return loc_TestoNotchMan1;
            }

        private static string C04_TestoOpzNotchMan2(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Notch Manuale 2
            string loc_TestoNotchMan2 = "";
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + C90_RendiNomeFiltro(4) + "  ";
            loc_TestoNotchMan2 = loc_TestoNotchMan2 +
                                 (inp_OpzFiltriModif.NotchMan2Attivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + "Attenuazione massima " +
                                 inp_OpzFiltriModif.NotchMan2Atten.ToString() + " dB";
            if (A04_OpzDaVariare == 0) 
                { loc_TestoNotchMan2 = loc_TestoNotchMan2 + OPZ_DA_VAR; }
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + CRLF;
            // Same frequency format as notch 1: whole hertz with culture separators.
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + "Frequenza da levare  " + 
                                 inp_OpzFiltriModif.NotchMan2Freq.ToString("###,##0") + " Hz";
            if (A04_OpzDaVariare == 1) 
                { loc_TestoNotchMan2 = loc_TestoNotchMan2 + OPZ_DA_VAR; }
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + CRLF;
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + "Banda da levare      " + 
                                 inp_OpzFiltriModif.NotchMan2LarghBanda.ToString() + " Hz";
            if (A04_OpzDaVariare == 2) 
                { loc_TestoNotchMan2 = loc_TestoNotchMan2 + OPZ_DA_VAR; }
            loc_TestoNotchMan2 = loc_TestoNotchMan2 + CRLF;
            return loc_TestoNotchMan2;
            }

        private static string C05_TestoOpzNoiseRid(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Noise Reduction
            string loc_TestoNoiseRid = "";
            loc_TestoNoiseRid = loc_TestoNoiseRid + C90_RendiNomeFiltro(5) + "  ";
            loc_TestoNoiseRid = loc_TestoNoiseRid + 
                                (inp_OpzFiltriModif.NoiseRidAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoNoiseRid = loc_TestoNoiseRid + "Attenuazione           " + 
                                inp_OpzFiltriModif.NoiseRidAtten.ToString() + " dB";
            if (A05_OpzDaVariare == 0) 
                { loc_TestoNoiseRid = loc_TestoNoiseRid + OPZ_DA_VAR; }
            loc_TestoNoiseRid = loc_TestoNoiseRid + CRLF;
            // dB over noise is shown as stored, e.g. the default 10 gives "10 dB".
            loc_TestoNoiseRid = loc_TestoNoiseRid + "DB oltre noise medio   " + 
                                inp_OpzFiltriModif.NoiseRidDBOltreNoise.ToString() + " dB";
            if (A05_OpzDaVariare == 1) 
                { loc_TestoNoiseRid = loc_TestoNoiseRid + OPZ_DA_VAR; }
            loc_TestoNoiseRid = loc_TestoNoiseRid + CRLF;
            loc_TestoNoiseRid = loc_TestoNoiseRid + "Hz presi ai lati di OK " + 
                                inp_OpzFiltriModif.NoiseRidHzPresiLatiOK.ToString() + " Hz ";
            if (A05_OpzDaVariare == 2) 
                { loc_TestoNoiseRid = loc_TestoNoiseRid + OPZ_DA_VAR; }
            loc_TestoNoiseRid = loc_TestoNoiseRid + CRLF;

            return loc_TestoNoiseRid;
            }

        private static string C06_TestoOpzPassaAlto(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro PassaAlto
            string loc_TestoPAlto = "";
            loc_TestoPAlto = loc_TestoPAlto + C90_RendiNomeFiltro(6) + "  ";
            loc_TestoPAlto = loc_TestoPAlto + 
                             (inp_OpzFiltriModif.PAltoAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoPAlto = loc_TestoPAlto + "Attenuazione massima " + 
                             inp_OpzFiltriModif.PAltoAtten.ToString() + " dB";
            if (A06_OpzDaVariare == 0) 
                { loc_TestoPAlto = loc_TestoPAlto + OPZ_DA_VAR; }
            loc_TestoPAlto = loc_TestoPAlto + CRLF;
            // Cut frequency uses the same whole-hertz, grouped format as the notch frequencies.
            loc_TestoPAlto = loc_TestoPAlto + "Frequenza di taglio  " + 
                            inp_OpzFiltriModif.PAltoFreq.ToString("###,##0") + " Hz";
            if (A06_OpzDaVariare == 1) 
                { loc_TestoPAlto = loc_TestoPAlto + OPZ_DA_VAR; }
            loc_TestoPAlto = loc_TestoPAlto + CRLF;
            return loc_TestoPAlto;
            }

        private static string C07_TestoOpzPassaBanda(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro PassaBanda
            string loc_TestoPBanda = "";
            loc_TestoPBanda = loc_TestoPBanda + C90_RendiNomeFiltro(7) + "  ";
            loc_TestoPBanda = loc_TestoPBanda + 
                              (inp_OpzFiltriModif.PBandaAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoPBanda = loc_TestoPBanda + "Insegue picco (I)    " + 
                              (inp_OpzFiltriModif.PBandaSeguePicco ? STR_ON : STR_OFF);
            loc_TestoPBanda = loc_TestoPBanda + CRLF;
            loc_TestoPBanda = loc_TestoPBanda + "Attenuazione massima " + 
                              inp_OpzFiltriModif.PBandaAtten.ToString() + " dB";
            if (A07_OpzDaVariare == 0) 
                { loc_TestoPBanda = loc_TestoPBanda + OPZ_DA_VAR; }
            loc_TestoPBanda = loc_TestoPBanda + CRLF;
            loc_TestoPBanda = loc_TestoPBanda + "Frequenza centrale   " + 
                              inp_OpzFiltriModif.PBandaFreq.ToString("###,##0") + " Hz";
            if (A07_OpzDaVariare == 1) 
                { loc_TestoPBanda = loc_TestoPBanda + OPZ_DA_VAR; }
            loc_TestoPBanda = loc_TestoPBanda + CRLF;
            loc_TestoPBanda = loc_TestoPBanda + "Larghezza di banda   " + 
                              inp_OpzFiltriModif.PBandaLarghBanda.ToString() + " Hz";
            if (A07_OpzDaVariare == 2) 
                { loc_TestoPBanda = loc_TestoPBanda + OPZ_DA_VAR; }
            loc_TestoPBanda = loc_TestoPBanda + CRLF;

            return loc_TestoPBanda;
            }
        private static string C08_TestoOpzPassaBasso(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro PassaBasso

            string loc_TestoPBasso = "";
            loc_TestoPBasso = loc_TestoPBasso + C90_RendiNomeFiltro(8) + "  ";
            loc_TestoPBasso = loc_TestoPBasso + 
                              (inp_OpzFiltriModif.PBassoAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoPBasso = loc_TestoPBasso + "Attenuazione massima " + 
                              inp_OpzFiltriModif.PBassoAtten.ToString() + " dB";
            if (A08_OpzDaVariare == 0) 
                { loc_TestoPBasso = loc_TestoPBasso + OPZ_DA_VAR; }
            loc_TestoPBasso = loc_TestoPBasso + CRLF;
            // Low-pass cut frequency, printed in whole hertz with group separators.
            loc_TestoPBasso = loc_TestoPBasso + "Frequenza di taglio  " + 
                              inp_OpzFiltriModif.PBassoFreq.ToString("###,##0") + " Hz";
            if (A08_OpzDaVariare == 1) 
                { loc_TestoPBasso = loc_TestoPBasso + OPZ_DA_VAR; }
            loc_TestoPBasso = loc_TestoPBasso + CRLF;
            return loc_TestoPBasso;
            }
        private static string C09_TestoOpzVolume(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Volume
            string loc_TestoVolume = "";
            loc_TestoVolume = loc_TestoVolume + C90_RendiNomeFiltro(9) + "  ";
            loc_TestoVolume = loc_TestoVolume + 
                              (inp_OpzFiltriModif.VolumeAttivo ? STR_ON : STR_OFF) + CRLF;
            // Volume gain can be negative, e.g. -12, and is printed with its sign.
            loc_TestoVolume = loc_TestoVolume + "Guadagno " + 
                              inp_OpzFiltriModif.VolumeAmplif.ToString() + " dB";
            if (A09_OpzDaVariare == 0) 
                { loc_TestoVolume = loc_TestoVolume + OPZ_DA_VAR; }
            loc_TestoVolume = loc_TestoVolume + CRLF;
            return loc_TestoVolume;
            }
        private static string C10_TestoOpzContour(StructOpzFiltri inp_OpzFiltriModif)
            {
            // mostra lo stato del filtro Contour
            string loc_TestoContour = "";
            loc_TestoContour = loc_TestoContour + C90_RendiNomeFiltro(10) + "  ";
            loc_TestoContour = loc_TestoContour + 
                               (inp_OpzFiltriModif.ContourAttivo ? STR_ON : STR_OFF) + CRLF;
            loc_TestoContour = loc_TestoContour + "Armoniche (A)        " + 
                               (inp_OpzFiltriModif.ContourArmoniche ? STR_ON : STR_OFF);
            loc_TestoContour = loc_TestoContour + CRLF;
            // Uses the ContourGain property, which reads the working options rather than
            // inp_OpzFiltriModif. Callers here pass the working options, so the line agrees with
            // the others.
            loc_TestoContour = loc_TestoContour + "Amplif. / Atten.     " + 
                               ContourGain.ToString() + " dB";
            if (A10_OpzDaVariare == 0) 
                { loc_TestoContour = loc_TestoContour + OPZ_DA_VAR; }
            loc_TestoContour = loc_TestoContour + CRLF;
            loc_TestoContour = loc_TestoContour + "Frequenza centrale   " + 
                               inp_OpzFiltriModif.ContourFreq.ToString("###,##0") + " Hz";
            if (A10_OpzDaVariare == 1) 
                { loc_TestoContour = loc_TestoContour + OPZ_DA_VAR; }
            loc_TestoContour = loc_TestoContour + CRLF;
            loc_TestoContour = loc_TestoContour + "Larghezza di banda   " + 
                               inp_OpzFiltriModif.ContourLarghBanda.ToString() + " Hz";
            if (A10_OpzDaVariare == 2) 
                { loc_TestoContour = loc_TestoContour + OPZ_DA_VAR; }
            loc_TestoContour = loc_TestoContour + CRLF;

            return loc_TestoContour;
            }

        /// <summary>
        /// Names are padded with spaces so they line up after the header text. The index order must
        /// match the numbering used by Tab and the handlers.
        /// </summary>
        private static string C90_RendiNomeFiltro(int inp_NumFiltroInElab)
            {
            // rende il nome del filtro in elaborazione
            switch (inp_NumFiltroInElab)
                {
                case 0:
                    return "AGC Aut.Gain Control  ";
                    
                case 1:
                    return "ANL Aut.Noise Limiter ";
                    
                 case 2:
                    return "Notch Automatico ";
                    
                 case 3:
                    return "Notch Manuale 1  ";
                    
                 case 4:
                    return "Notch Manuale 2  ";
                    
                 case 5:
                    return "Noise Reduction  ";
                    
                 case 6:
                    return "Passa Alto       ";
                    
                 case 7:
                    return "Passa Banda      ";
                    
                 case 8:
                    return "Passa Basso      ";
                    
                 case 9:
                    return "Volume           ";
                    
                 case 10:
                    return "Contour            ";
                 
                default:
                    return "*** ERRORE *** *** ***";
                }
            }

        /// <summary>
        /// Starts from a new StructOpzFiltri, so every on/off flag and every field not set below
        /// keeps the value the parameterless constructor gives. That includes the manual notch
        /// frequencies, volume gain and Hz beside the peak.
        /// </summary>
        private static void D_MettiOpzioniDiDefault(ref StructOpzFiltri io_OpzFiltri)
            {
            // inizializza le opzioni filtri
            io_OpzFiltri = new StructOpzFiltri();

            // AGC
            io_OpzFiltri.AgcAmplif = 40.0;

            // ANL
            io_OpzFiltri.AnlAtten = 60.0;
            io_OpzFiltri.AnlSoglia = 6.0;

            // Contour
            io_OpzFiltri.ContourAmplif = DELTA_MED;
            io_OpzFiltri.ContourFreq = 3000.0;
            io_OpzFiltri.ContourLarghBanda = 500.0;

            // Noise Reduction
            io_OpzFiltri.NoiseRidAtten = 15.0;
            io_OpzFiltri.NoiseRidDBOltreNoise = DELTA_MED;

            // Notch Automatico
            io_OpzFiltri.NotchAutoAmpMinDaElim = -40.0;
            io_OpzFiltri.NotchAutoAtten = 80.0;
            io_OpzFiltri.NotchAutoLarghBanda = 50.0;
            io_OpzFiltri.NotchAutoNumVolteConsec = 2.0;

            // Notch Manuale 1
            io_OpzFiltri.NotchMan1Atten = 80.0;
            io_OpzFiltri.NotchMan1LarghBanda = 50.0;

            // Notch Manuale 2
            io_OpzFiltri.NotchMan2Atten = 80.0;
            io_OpzFiltri.NotchMan2LarghBanda = 50.0;

            // Passa Alto
            io_OpzFiltri.PAltoAtten = 80.0;
            io_OpzFiltri.PAltoFreq = 300.0;

            // Passa Banda
            io_OpzFiltri.PBandaAtten = 80.0;
            io_OpzFiltri.PBandaFreq = 600.0;
            io_OpzFiltri.PBandaLarghBanda = DELTA_MAX;

            // Passa Basso
            io_OpzFiltri.PBassoAtten = 80.0;
            io_OpzFiltri.PBassoFreq = 3000.0;

            }

        private static void E_LeggiOpzioniDaFile(ref StructOpzFiltri io_OpzFiltri)
            {
            // legge i dati di io_OpzFiltri se esiste il file sennò usa i default
            string buffer; // dichiara una variabile temporanea

            // rende il nome del file
            string fileName = F_E_RendiNomeFileOpzioni();

            // se il file non esiste va per i valori default
            if (!System.IO.File.Exists(fileName))
                {
                // The defaults reach the working options through the public wrapper, not through
                // io_OpzFiltri. Every caller here passes MOD_OpzFiltri, so both end in the same
                // place.
                MettiOpzioniDiDefault();
                return;
                }

            // definisce la struttura per leggere le opzioni del prog
            StructOpzFiltri opzLette = new StructOpzFiltri();

            // apre lo stream in lettura
            StreamReader fsOpz = new StreamReader(fileName, Encoding.ASCII);
            // The lines are read in a fixed order and the field label after each value is ignored.
            // The sequence must stay the same as in F_ScriviOpzioniSuFile, 40 lines in all.
            try
            {

            // le opzioni verranno lette in ordine e non per campo letto

            // AGC
            buffer = fsOpz.ReadLine();
            // Only the first 25 characters hold the value, padded with spaces by the writer. The
            // parsers accept the trailing spaces, so "True" followed by 21 spaces reads as true.
            opzLette.AgcAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            // Numbers are parsed with the current culture, as the writer formats them. A file
            // written under a different decimal separator fails to parse and falls back to the
            // defaults.
            opzLette.AgcAmplif = Convert.ToDouble(buffer.Substring(0, 25));

            // ANL
            buffer = fsOpz.ReadLine();
            opzLette.AnlAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.AnlAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.AnlSoglia = Convert.ToDouble(buffer.Substring(0, 25));

            // Notch Automatico
            buffer = fsOpz.ReadLine();
            opzLette.NotchAutoAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchAutoAmpMinDaElim = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchAutoAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchAutoLarghBanda = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchAutoNumVolteConsec = Convert.ToDouble(buffer.Substring(0, 25));


            // Notch Manuale 1
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan1Attivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan1Atten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan1Freq = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan1LarghBanda = Convert.ToDouble(buffer.Substring(0, 25));

            // Notch Manuale 2
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan2Attivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan2Atten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan2Freq = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NotchMan2LarghBanda = Convert.ToDouble(buffer.Substring(0, 25));


            // Noise Reduction
            buffer = fsOpz.ReadLine();
            opzLette.NoiseRidAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NoiseRidAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NoiseRidDBOltreNoise = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.NoiseRidHzPresiLatiOK = Convert.ToDouble(buffer.Substring(0, 25));

            // Passa Alto
            buffer = fsOpz.ReadLine();
            opzLette.PAltoAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PAltoAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PAltoFreq = Convert.ToDouble(buffer.Substring(0, 25));

            // Passa Banda
            buffer = fsOpz.ReadLine();
            opzLette.PBandaAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBandaSeguePicco = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBandaAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBandaFreq = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBandaLarghBanda = Convert.ToDouble(buffer.Substring(0, 25));

            // Passa Basso
            buffer = fsOpz.ReadLine();
            opzLette.PBassoAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBassoAtten = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.PBassoFreq = Convert.ToDouble(buffer.Substring(0, 25));

            // Volume
            buffer = fsOpz.ReadLine();
            opzLette.VolumeAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.VolumeAmplif = Convert.ToDouble(buffer.Substring(0, 25));

            // Contour
            buffer = fsOpz.ReadLine();
            opzLette.ContourAttivo = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.ContourArmoniche = Convert.ToBoolean(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.ContourAmplif = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.ContourFreq = Convert.ToDouble(buffer.Substring(0, 25));
            buffer = fsOpz.ReadLine();
            opzLette.ContourLarghBanda = Convert.ToDouble(buffer.Substring(0, 25));

            }
            catch (Exception)
            {
                // A missing or short line puts the defaults, as a missing file does.
                fsOpz.Close();
                // A value that fails to parse also lands here. opzLette is then dropped, so no
                // partly read options reach the caller.
                MettiOpzioniDiDefault();
                return;
            }
            // chiude il file
            fsOpz.Close();
            // The options are handed back only after the whole file has been read without error.
            fsOpz.Dispose();

            // rende le opzioni lette
            io_OpzFiltri = opzLette;
            }

        /// <summary>
        /// Overwrites the settings file in ASCII, one "value padded to 25, space, label" line per
        /// field. The file name comes from F_E_RendiNomeFileOpzioni, and I/O errors are not caught
        /// here.
        /// </summary>
        private static void F_ScriviOpzioniSuFile(StructOpzFiltri inp_OpzFiltri)
            {
            // scrive le opzioni sul file

            // apre lo stream in Scrittura
            StreamWriter fsOpz = new StreamWriter(F_E_RendiNomeFileOpzioni(), false, Encoding.ASCII);

            // AGC
            fsOpz.WriteLine(string.Format("{0,-25} AgcAttivo", inp_OpzFiltri.AgcAttivo.ToString()));
            // Doubles are written with the default ToString of the current culture, e.g. 40 is
            // written as "40".
            fsOpz.WriteLine(string.Format("{0,-25} AgcAmplif", inp_OpzFiltri.AgcAmplif.ToString()));

            // ANL
            fsOpz.WriteLine(string.Format("{0,-25} AnlAttivo", inp_OpzFiltri.AnlAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} AnlAtten", inp_OpzFiltri.AnlAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} AnlSoglia", inp_OpzFiltri.AnlSoglia.ToString()));

            // Notch Automatico
            fsOpz.WriteLine(string.Format("{0,-25} NotchAutoAttivo", inp_OpzFiltri.NotchAutoAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchAutoAmpMinDaElim", inp_OpzFiltri.NotchAutoAmpMinDaElim.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchAutoAtten", inp_OpzFiltri.NotchAutoAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchAutoLarghBanda", inp_OpzFiltri.NotchAutoLarghBanda.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchAutoNumVolteConsec", inp_OpzFiltri.NotchAutoNumVolteConsec.ToString()));

            // Notch Manuale 1
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan1Attivo", inp_OpzFiltri.NotchMan1Attivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan1Atten", inp_OpzFiltri.NotchMan1Atten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan1Freq", inp_OpzFiltri.NotchMan1Freq.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan1LarghBanda", inp_OpzFiltri.NotchMan1LarghBanda.ToString()));

            // Notch Manuale 2
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan2Attivo", inp_OpzFiltri.NotchMan2Attivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan2Atten", inp_OpzFiltri.NotchMan2Atten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan2Freq", inp_OpzFiltri.NotchMan2Freq.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NotchMan2LarghBanda", inp_OpzFiltri.NotchMan2LarghBanda.ToString()));

            // Noise Reduction
            fsOpz.WriteLine(string.Format("{0,-25} NoiseRidAttivo", inp_OpzFiltri.NoiseRidAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NoiseRidAtten", inp_OpzFiltri.NoiseRidAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NoiseRidDBOltreNoise", inp_OpzFiltri.NoiseRidDBOltreNoise.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} NoiseRidHzPresiLatiOK", inp_OpzFiltri.NoiseRidHzPresiLatiOK.ToString()));

            // Passa Alto
            fsOpz.WriteLine(string.Format("{0,-25} PAltoAttivo", inp_OpzFiltri.PAltoAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PAltoAtten", inp_OpzFiltri.PAltoAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PAltoFreq", inp_OpzFiltri.PAltoFreq.ToString()));

            // Passa Banda
            fsOpz.WriteLine(string.Format("{0,-25} PBandaAttivo", inp_OpzFiltri.PBandaAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBandaSeguePicco", inp_OpzFiltri.PBandaSeguePicco.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBandaAtten", inp_OpzFiltri.PBandaAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBandaFreq", inp_OpzFiltri.PBandaFreq.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBandaLarghBanda", inp_OpzFiltri.PBandaLarghBanda.ToString()));

            // Passa Basso
            fsOpz.WriteLine(string.Format("{0,-25} PBassoAttivo", inp_OpzFiltri.PBassoAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBassoAtten", inp_OpzFiltri.PBassoAtten.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} PBassoFreq", inp_OpzFiltri.PBassoFreq.ToString()));

            // Volume
            fsOpz.WriteLine(string.Format("{0,-25} AmplifAttivo", inp_OpzFiltri.VolumeAttivo.ToString()));
            // The reader skips labels and goes by position only, so these Volume lines just have
            // to stay in this position.
            fsOpz.WriteLine(string.Format("{0,-25} AmplifAmplif", inp_OpzFiltri.VolumeAmplif.ToString()));

            // Contour
            fsOpz.WriteLine(string.Format("{0,-25} ContourAttivo", inp_OpzFiltri.ContourAttivo.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} ContourArmoniche", inp_OpzFiltri.ContourArmoniche.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} ContourAmplif", inp_OpzFiltri.ContourAmplif.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} ContourFreq", inp_OpzFiltri.ContourFreq.ToString()));
            fsOpz.WriteLine(string.Format("{0,-25} ContourLarghBanda", inp_OpzFiltri.ContourLarghBanda.ToString()));

            // chiude il file
            fsOpz.Close();
            // The stream is closed only at the end, so an exception partway leaves the file cut
            // short and its stream open. The next read then hits a short file and falls back to
            // the defaults.
            fsOpz.Dispose();
        }
        /// <summary>
        /// Path.ChangeExtension with null removes only the last extension, so the settings file is
        /// named after the executable without its extension.
        /// </summary>
        private static string F_E_RendiNomeFileOpzioni()
            {
            // The settings file sits beside the executable. For example, C:\radio\sdr.exe becomes
            // C:\radio\sdr_Opzioni_Filtri.cfg.
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_Opzioni_Filtri.cfg";
            }
        }
    }
