/*
 * Displays one main data curve and up to three overlaid curves as a plot drawn by a GT_GRAF into
 * an off-screen bitmap, which is shown in a PictureBox, and offers zoom, pan, averaging and
 * derived-curve tools on that plot. DisegnaGrafico is the entry point and the IstanzaLibera flag
 * is its busy guard. A_DisegnaGrafico clears the flag, puts the mean over the clicked index range
 * into the titles, optionally reloads the initial plot options, marks the range ends and draws the
 * main curve and then the overlays, either directly or through awaited tasks; the flag is set
 * again at the end. Tool menus build a new curve from TabY and show it in a fresh FrmGraf or
 * FrmGrafPolar held in a single field, closing the previous one first. Data round-trip through
 * text files of "#n#value" lines followed by eleven parameter lines, and untouched copies of the
 * loaded tables are kept so moving or group averages are always recomputed from the originals.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using PrinoVel;
using GT_NS_FRMTESTO;
using ZALDAVAN;
using GT_NS_MAT;
using ALRALIA;
using JalriTro;
using ZensaRex;

using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;
using BRIDAVAN;

namespace GT_NS_FRMGRAF
{
    public partial class FrmGraf : System.Windows.Forms.Form
    {
        #region "CAMPI  (MEMBRI)  PRIVATI  DI  CLASSE (STATIC)"
        /// <summary>
        /// Static, so one stopwatch is shared by every FrmGraf: W05AvviaTimer restarts it and
        /// W06MostraDurataDaTimer stops it and reads the elapsed ticks.
        /// </summary>
        private static System.Diagnostics.Stopwatch MOD_sWatch = new Stopwatch();

        /// <summary>
        /// Number of timings taken by W06MostraDurataDaTimer; it is static, so the average shown
        /// covers measurements from all instances.
        /// </summary>
        private static int MOD_W06_NumMis = 0;
        /// <summary>
        /// Running sum, in milliseconds, of those timings; it is divided by MOD_W06_NumMis to give
        /// the shown average.
        /// </summary>
        private static double MOD_W06_Somma = 0d;

        /// <summary>
        /// Throttle for the hover tooltip in W20: the text is rebuilt only when at least 300 ms
        /// have passed since the last rebuild. Because it is static, a rebuild in any open graph
        /// restarts the interval for all of them.
        /// </summary>
        private static readonly Stopwatch MOD_W20_sWatch = new Stopwatch();
        #endregion

        #region "CAMPI  (MEMBRI)  PRIVATI  DI  CLASSE (COSTANTI)"
        /// <summary>
        /// Line terminator used in messages and in the window title, and one of the separators used
        /// when a data file is split into lines.
        /// </summary>
        private const string CRLF = "\r\n";
        /// <summary>
        /// Equals the number of parameter lines that W13C_AccodaParametri writes after the data
        /// lines and that W90B_ImpostaParametriDaArray reads back.
        /// </summary>
        private const int NUM_PARAM_IN_FILE_DATI = 11;
        /// <summary>
        /// Step of the zoom and pan commands: each X zoom click halves MOD_FattZoomAsc, each Y zoom
        /// click halves or doubles MOD_FattZoomOrd, and W25 shifts the X window by half its width.
        /// </summary>
        private readonly double INCR_DIM_ZOOM = 2;

        #endregion

        #region "CAMPI  (MEMBRI)  PRIVATI  DI  CLASSE (NON COSTANTI)"

        /// <summary>
        /// Off-screen image that GT_GRAF draws into; AW01 and AW02 assign it to PicBGraf.Image
        /// after each draw. W12 replaces it with a bitmap of the new PictureBox size on resize.
        /// </summary>
        private System.Drawing.Bitmap MOD_Bmp;
        /// <summary>
        /// Drawing surface over MOD_Bmp; it is recreated together with the bitmap, so both always
        /// refer to the same image.
        /// </summary>
        private System.Drawing.Graphics MOD_Graphics;

        /// <summary>
        /// Colour that A01 passes to GraGt.OpzGraf.ColMax and that is copied to every derived
        /// window; W17 replaces it with its inverse.
        /// </summary>
        private System.Drawing.Color MOD_ColMax = System.Drawing.Color.Black;

        /// <summary>
        /// Default offered in the delta prompt (W32) for the derivative and delta-percent curves;
        /// the prompt does not write the chosen value back.
        /// </summary>
        private int MOD_DeltaPuntiDerivata = 1;
        /// <summary>
        /// Fraction of the full X range to show: 1 is the whole range, and each X zoom click halves
        /// it. A04 also multiplies the highlight bar width by it.
        /// </summary>
        private double MOD_FattZoomAsc = 1;
        /// <summary>
        /// Y zoom factor applied to half the initial Y span in W23; 1 means no zoom, and the Y zoom
        /// handler keeps it between 0.0001 and 1000.
        /// </summary>
        private double MOD_FattZoomOrd = 1;
        /// <summary>
        /// Plot engine holding options, axis limits and coordinate conversions; every draw, zoom,
        /// pan and mouse-to-value conversion goes through it.
        /// </summary>
        private ZALDAVAN.GT_GRAF MOD_GraGt = new GT_GRAF();

        /// <summary>
        /// Last derived-curve window (derivative, integral, copy, averages, delta %, one every n).
        /// Each tool closes and disposes the window held here before creating a new one, so only
        /// one is open per source form, and it is also closed when this form closes.
        /// </summary>
        private FrmGraf MOD_FrmAux;
        /// <summary>
        /// Polar diagram window, managed the same way as MOD_FrmAux.
        /// </summary>
        private BRIDAVAN.FrmGrafPolar MOD_FrmGrafPol;

        /// <summary>
        /// Busy guard for drawing: false from the start of A_DisegnaGrafico until A02 or A03
        /// finish. While it is false, DisegnaGrafico drops requests and the pan and jump keys are
        /// ignored.
        /// </summary>
        private bool MOD_IstanzaLibera = true;

        /// <summary>
        /// Default that W39 offers for the number of elements in the damped mean.
        /// </summary>
        private int MOD_NumElemMediaSmorzata = 10;

        private string MOD_StringaFormatX = "";
        private string MOD_StringaFormatY = "";
        private string MOD_Title = "";
        /// <summary>
        /// Width that A01 gives to GraGt.WidthLegY when options are reloaded.
        /// </summary>
        private float MOD_WidthLegYFrm = 90f;
        /// <summary>
        /// Value of OpzGraf.XEstremiAuto saved at Load; zoom and pan change that option, and W29
        /// restores this saved value.
        /// </summary>
        private bool MOD_XSaveEstremiAuto = true;
        /// <summary>
        /// When true, neither the clicked-range mean nor its highlight bars are shown.
        /// </summary>
        private bool MOD_BloccaMedieDaA;
        /// <summary>
        /// Default that W35 offers for the integration constant.
        /// </summary>
        private double MOD_CostanteIntegrazione;
        private string MOD_DescrX;
        private string MOD_DescrY;
        /// <summary>
        /// Selects A02 (awaited tasks) instead of A03 (direct calls) for each draw.
        /// </summary>
        private bool MOD_EseguiAsincrono;
        /// <summary>
        /// Chooses group means instead of moving means in W28; the Medie a gruppi menu item toggles
        /// it.
        /// </summary>
        private bool MOD_MediaAGruppi;
        /// <summary>
        /// Read in Load to make the normalisation menu item visible; the designer creates that item
        /// hidden.
        /// </summary>
        private bool MOD_MostraMenuNormalizz;
        /// <summary>
        /// Read in Load to make the selectivity menu item visible; the designer creates that item
        /// hidden.
        /// </summary>
        private bool MOD_MostraMenuSelett;
        /// <summary>
        /// Main curve. W30 maps a value x to index (Length − 1)·(x − XValMin)/(XValMax − XValMin),
        /// so element 0 sits at XValMin and the last element at XValMax.
        /// </summary>
        private double[] MOD_TabY;
        // Max and min of the tables compared with TabY (W91): they widen its Y scale so all curves fit.
        private double[] MOD_EstremiConfronto = new double[0];
        /// <summary>
        /// Overlay curves; null means absent, and the draw and save steps check for null before
        /// using them.
        /// </summary>
        private double[] MOD_TabY_2;
        /// <summary>
        /// Third curve, drawn as the second overlay.
        /// </summary>
        private double[] MOD_TabY_3;
        /// <summary>
        /// Fourth curve, drawn as the third overlay.
        /// </summary>
        private double[] MOD_TabY_4;
        /// <summary>
        /// X value of the last element of TabY; W91 reduces it when the main table is trimmed.
        /// </summary>
        private double MOD_XValMax;
        /// <summary>
        /// X value of the first element of TabY.
        /// </summary>
        private double MOD_XValMin;
        /// <summary>
        /// When true, A03 draws TabY_2 against its own minimum and maximum instead of TabY's Y
        /// limits, then restores those limits.
        /// </summary>
        private bool MOD_YValMinMaxDaTabY_2;
        /// <summary>
        /// End index (inclusive) of the clicked range in TabY; when it and MOD_IndMediaDa are both
        /// zero, no range is selected.
        /// </summary>
        private int MOD_IndMediaA;
        /// <summary>
        /// Start index of the clicked range; W30 keeps it between 0 and MOD_IndMediaA.
        /// </summary>
        private int MOD_IndMediaDa;
        /// <summary>
        /// Window size for moving or group means; 0 means raw data. The Medie mobili command steps
        /// it through 2, 4, 8, … and back to 0.
        /// </summary>
        private int MOD_NumElemMedMobGru;
        /// <summary>
        /// Untouched copies of the tables, taken at Load and after every file read, before any
        /// averaging. Moving and group means are always recomputed from these copies, so repeated
        /// commands never average data that is already averaged.
        /// </summary>
        private double[] MOD_TabSaveTabY;
        private double[] MOD_TabSaveTabY_2;
        private double[] MOD_TabSaveTabY_3;
        private double[] MOD_TabSaveTabY_4;

        /// <summary>
        /// Tooltip showing the values under the mouse; its settings are applied on the first mouse
        /// move, see W20.
        /// </summary>
        private System.Windows.Forms.ToolTip MOD_W20_tTip = new ToolTip();

        /// <summary>
        /// Which end of the range the next plain click sets: true sets the start, false the end. It
        /// starts false, and the M key toggles it.
        /// </summary>
        private bool W30_TurnoDiIndMediaDa = false;
        /// <summary>
        /// Count of draw requests dropped because a draw was still running.
        /// </summary>
        private int MOD_A00_NumSegnalFatte = 0;
        /// <summary>
        /// Time of the last warning box from A00. It starts at a fixed past instant, so the
        /// 120-second gap test passes the first time a box is due.
        /// </summary>
        private DateTime MOD_A00_UltimaSegnalazione = new DateTime(2000, 1, 1, 0, 0, 0);
        #endregion

        /// <summary>
        /// Creates the off-screen bitmap at the PictureBox's designer size; W12 replaces it on each
        /// resize.
        /// </summary>
        public FrmGraf()
        {
            InitializeComponent();
            MOD_Bmp = null;
            MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
            MOD_Graphics = Graphics.FromImage(MOD_Bmp);
        }

        #region "PROPRIETA'  PUBBLICHE"


        public bool BloccaMedieDaA
        {
            get
            {
                return MOD_BloccaMedieDaA;
            }

            set
            {
                MOD_BloccaMedieDaA = value;
            }
        }

        public System.Drawing.Color ColMax
        {
            get
            {
                return MOD_ColMax;
            }

            set
            {
                MOD_ColMax = value;
            }
        }

        public double CostanteIntegrazione
        {
            get
            {
                return MOD_CostanteIntegrazione;
            }

            set
            {
                MOD_CostanteIntegrazione = value;
            }
        }

        public int DeltaPuntiDerivata
        {
            get
            {
                return MOD_DeltaPuntiDerivata;
            }

            set
            {
                MOD_DeltaPuntiDerivata = value;
            }
        }

        public string DescrX
        {
            get
            {
                return MOD_DescrX;
            }

            set
            {
                MOD_DescrX = value;
            }
        }

        public string DescrY
        {
            get
            {
                return MOD_DescrY;
            }

            set
            {
                MOD_DescrY = value;
            }
        }

        public bool EseguiAsincrono
        {
            get
            {
                return MOD_EseguiAsincrono;
            }

            set
            {
                MOD_EseguiAsincrono = value;
            }
        }

        public double FattZoomAsc
        {
            get
            {
                return MOD_FattZoomAsc;
            }

            set
            {
                MOD_FattZoomAsc = value;
            }
        }

        public double FattZoomOrd
        {
            get
            {
                return MOD_FattZoomOrd;
            }

            set
            {
                MOD_FattZoomOrd = value;
            }
        }

        /// <summary>
        /// Internal, so a creating form can set options on the child's plot engine, as the tool
        /// methods here do with OpzGraf.ColSfondo.
        /// </summary>
        internal ZALDAVAN.GT_GRAF GraGt
        {
            get
            {
                return MOD_GraGt;
            }

            set
            {
                MOD_GraGt = value;
            }
        }

        public bool IstanzaLibera
        {
            get
            {
                return MOD_IstanzaLibera;
            }

            set
            {
                MOD_IstanzaLibera = value;
            }
        }

        public bool MediaAGruppi
        {
            get
            {
                return MOD_MediaAGruppi;
            }

            set
            {
                MOD_MediaAGruppi = value;
            }
        }

        public bool MostraMenuNormalizz
        {
            get
            {
                return MOD_MostraMenuNormalizz;
            }

            set
            {
                MOD_MostraMenuNormalizz = value;
            }
        }

        public bool MostraMenuSelett
        {
            get
            {
                return MOD_MostraMenuSelett;
            }

            set
            {
                MOD_MostraMenuSelett = value;
            }
        }

        public int NumElemMediaSmorzata
        {
            get
            {
                return MOD_NumElemMediaSmorzata;
            }

            set
            {
                MOD_NumElemMediaSmorzata = value;
            }
        }

        public string StringaFormatX
        {
            get
            {
                return MOD_StringaFormatX;
            }

            set
            {
                MOD_StringaFormatX = value;
            }
        }

        public string StringaFormatY
        {
            get
            {
                return MOD_StringaFormatY;
            }

            set
            {
                MOD_StringaFormatY = value;
            }
        }

        public double[] TabY
        {
            get
            {
                return MOD_TabY;
            }

            set
            {
                MOD_TabY = value;
                // Assigning a new main table clears the comparison extremes, so the next option
                // reload autoscales Y on this table alone. W14 and W15 write MOD_TabY through ref
                // and so bypass this setter; in that path W90 clears the extremes itself when it
                // also reads the parameters.
                MOD_EstremiConfronto = new double[0];
            }
        }

        public double[] TabY_2
        {
            get
            {
                return MOD_TabY_2;
            }

            set
            {
                MOD_TabY_2 = value;
            }
        }

        public double[] TabY_3
        {
            get
            {
                return MOD_TabY_3;
            }

            set
            {
                MOD_TabY_3 = value;
            }
        }

        public double[] TabY_4
        {
            get
            {
                return MOD_TabY_4;
            }

            set
            {
                MOD_TabY_4 = value;
            }
        }

        public string Title
        {
            get
            {
                return MOD_Title;
            }

            set
            {
                MOD_Title = value;
            }
        }

        public float WidthLegYFrm
        {
            get
            {
                return MOD_WidthLegYFrm;
            }

            set
            {
                MOD_WidthLegYFrm = value;
            }
        }

        public double XValMax
        {
            get
            {
                return MOD_XValMax;
            }

            set
            {
                MOD_XValMax = value;
            }
        }

        public double XValMin
        {
            get
            {
                return MOD_XValMin;
            }

            set
            {
                MOD_XValMin = value;
            }
        }

        public bool YValMinMaxDaTabY_2
        {
            get
            {
                return MOD_YValMinMaxDaTabY_2;
            }

            set
            {
                MOD_YValMinMaxDaTabY_2 = value;
            }
        }

        private int IndMediaA
        {
            get
            {
                return MOD_IndMediaA;
            }

            set
            {
                MOD_IndMediaA = value;
            }
        }

        private int IndMediaDa
        {
            get
            {
                return MOD_IndMediaDa;
            }

            set
            {
                MOD_IndMediaDa = value;
            }
        }

        private bool XSaveEstremiAuto
        {
            get
            {
                return MOD_XSaveEstremiAuto;
            }

            set
            {
                MOD_XSaveEstremiAuto = value;
            }
        }
        #endregion

        #region "METODI PUBBLICI"

        // SUB 0:  *** MET PUBLICO *** Chiamabile anche da fuori.  Disegna il graf.
        // Se l'oscilloscopio o il timer o il grafico chiama il graf ma il precedente è ancora in esecuzione
        // salta e non fa nulla.
        public void DisegnaGrafico(bool inp_RifaiExNovo = false)
        {

            // Nothing is drawn while the window is minimised.
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            // A request that arrives while a draw is running is dropped, not queued; it is only
            // counted and reported.
            if (!IstanzaLibera)
            {
                A00_SegnalaIstanzaOccupata();
                return;
            }

            A_DisegnaGrafico(inp_RifaiExNovo);
        }
        #endregion

        // ************************************************************************
        // SUB 1: *** PRIVATE ***
        //      CORPO PRINCIPALE DEL FORM.    SI TENTA DI DISEGNARE IL GRAFICO
        // ************************************************************************
        private void A_DisegnaGrafico(bool inp_RifaiExNovo = false)
        {
            // Checked again because keyboard, mouse and menu handlers call this method directly,
            // not through DisegnaGrafico.
            if (!IstanzaLibera)
            {
                return;
            }

            // Cleared here and set again only at the end of A02 or A03, so the guard also covers
            // the awaited steps of the async path.
            IstanzaLibera = false;
            // The title is updated before A01 so that, when options are reloaded, TitleCenter
            // takes the title with the current mean.
            A05_MostraMediaTraClicDelMouse();
            // Options are reloaded only on request; the zoom handlers use the same
            // RefreshDaOpzioniIniziali call when they reset the zoom.
            if (inp_RifaiExNovo)
            {
                A01_ImpostaOpzioniGrafiche();
            }

            // Highlight bars are prepared before drawing so they appear in this same draw.
            A04_EvidenziaEstremiXPerMedie();
            if (EseguiAsincrono)
            {
                A02_DisegnaGraficoCompletoAsync();
            }
            else
            {
                A03_DisegnaGraficoCompletoSincrono();
            }
        }

        /// <summary>
        /// Every dropped draw is counted and traced; a warning box appears only from the second
        /// drop on, and at most once every 120 seconds. Example: drop 1 is only traced, drop 2
        /// shows the box, and later drops within 120 s of it are only traced. The box is shown from
        /// Task.Run, so the form's thread does not wait for it to close.
        /// </summary>
        private async void A00_SegnalaIstanzaOccupata()
        {
            MOD_A00_NumSegnalFatte += 1;
            System.Diagnostics.Trace.WriteLine("*** LenBuffer piccola o SR grande o troppi grafici agg.cont. Segn. " + MOD_A00_NumSegnalFatte.ToString("###,###,##0") + " in " + Title);
            if (DateTime.Now.Subtract(MOD_A00_UltimaSegnalazione).TotalSeconds < 120 || MOD_A00_NumSegnalFatte == 1)
            {
                return;
            }

            MOD_A00_UltimaSegnalazione = DateTime.Now;
            string mess = "";
            mess += "Forse lenbuffer è troppo piccola ";
            mess += "o sample rate è troppo grande ";
            mess += "o ci sono troppi grafici aggiornati continuamente ";
            mess += "(oscilloscopio, errore, errore da ult.reset).\r\n";
            mess += "Segnalazioni fatte " + MOD_A00_NumSegnalFatte.ToString("###,###,###,##0") + "\r\n\r\n";
            mess += "Se il disegno è fluido, non fare niente.\r\n";
            mess += "Se il disegno è a scatti:\r\n";
            mess += "- chiudi qualche grafico o riducilo a icona;\r\n";
            mess += "- aumenta LenBuffer, evitando 1024 o 2048;\r\n";
            mess += "- riduci il sample rate (SR nominale).\r\n";
            await Task.Run(() =>
            {
                MessageBox.Show(mess, Title + " - LEGGI E PROVVEDI ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        /// <summary>
        /// Copies the form's settings into GraGt's initial options and applies them. The initial Y
        /// limits span TabY and the comparison extremes: with TabY in 2..5 and MOD_EstremiConfronto
        /// {7, 1}, the Y range is 1..7. Max and Min need TabY to be non-null and non-empty.
        /// </summary>
        private void A01_ImpostaOpzioniGrafiche()
        {
            GraGt.OpzGraf.ColMax = ColMax;
            GraGt.OpzGraf.NoteRight = DescrX;
            GraGt.OpzGraf.TitleLeft = DescrY;
            GraGt.OpzGraf.TitleCenter = Title;
            GraGt.OpzGraf.XValMinIniziale = XValMin;
            GraGt.OpzGraf.XValMaxIniziale = XValMax;
            GraGt.OpzGraf.YValMaxIniziale = TabY.Concat(MOD_EstremiConfronto).Max();
            GraGt.OpzGraf.YValMinIniziale = TabY.Concat(MOD_EstremiConfronto).Min();
            GraGt.StringaFormatX = StringaFormatX;
            GraGt.StringaFormatY = StringaFormatY;
            GraGt.WidthLegY = WidthLegYFrm;
            GraGt.RefreshDaOpzioniIniziali();
        }

        // Uguale al sincrono, aggiunge il fatto che mette il risultato nel pictureBox appena è pronto.
        // Da usare quando c'è molto da fare, altrimenti non è fluido
        // Deve rientrare tutto, il disegno, la barretta verde evid picco e la sovrapposizione del secondo grafico.
        private async void A02_DisegnaGraficoCompletoAsync()
        {
            // Runs on a pool thread, but AW01 at once marshals itself back to the UI thread with
            // Invoke, so the drawing itself stays on the UI thread. The awaits split the main
            // curve and each overlay into separate steps, and queued UI messages can run between
            // them.
            await Task.Run(() =>
            {
                AW01_DisegnaGraficoCompletoSincrono();
            });

            // Overlay colours are numbered on from the engine's current forced colour, counting
            // only the overlays present, and the original number is restored at the end. Example:
            // starting at 0 with TabY_2 and TabY_4 set, they get colours 1 and 2. A03 instead uses
            // the fixed numbers 1, 3 and 4, and it also applies YValMinMaxDaTabY_2, which this
            // path does not.
            int saveNumColoreSovrappForzato = GraGt.NumColoreSovrappForzato;
            int cumColSovrForz = GraGt.NumColoreSovrappForzato;
            if (TabY_2 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Run(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_2);
                });
            }

            if (TabY_3 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Run(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_3);
                });
            }

            if (TabY_4 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Run(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_4);
                });
            }

            GraGt.NumColoreSovrappForzato = saveNumColoreSovrappForzato;
            // Only from here on are new draw requests accepted again.
            IstanzaLibera = true;
        }

        private void A03_DisegnaGraficoCompletoSincrono()
        {
            // The main curve is drawn first; the overlays are drawn over the same bitmap and so
            // must follow it.
            AW01_DisegnaGraficoCompletoSincrono();
            if (TabY_2 != null)
            {
                // TabY's Y limits are saved so that scaling TabY_2 to its own range affects only
                // that overlay; they are restored before TabY_3 and TabY_4 are drawn.
                double saveYValMax = GraGt.YValMax;
                double saveYValMin = GraGt.YValMin;
                if (YValMinMaxDaTabY_2)
                {
                    GraGt.YValMax = TabY_2.Max();
                    GraGt.YValMin = TabY_2.Min();
                }

                // Fixed colour numbers per overlay (1, 3, 4), whether or not the other overlays
                // are present.
                GraGt.NumColoreSovrappForzato = 1;
                AW02SovrapponiGraficoSincrono(TabY_2);
                GraGt.YValMax = saveYValMax;
                GraGt.YValMin = saveYValMin;
            }

            if (TabY_3 != null)
            {
                GraGt.NumColoreSovrappForzato = 3;
                AW02SovrapponiGraficoSincrono(TabY_3);
            }

            if (TabY_4 != null)
            {
                GraGt.NumColoreSovrappForzato = 4;
                AW02SovrapponiGraficoSincrono(TabY_4);
            }

            // Sets the busy guard again; zoom and pan also call this method directly, when the
            // flag is already true.
            IstanzaLibera = true;
        }

        /// <summary>
        /// Prepares the two vertical highlight bars (slots 0 and 1) at the ends of the clicked
        /// range, or zero-width bars when averages are blocked or no range is selected. Positions
        /// are offsets from XValMin: with X 0..100, 101 elements and IndMediaDa 20, the start bar
        /// is at 20. Width is 4·FattZoomAsc·range/PicBGraf.Width, which is 0.5 for a range of 100
        /// on 800 pixels without zoom; the zoom factor keeps the bar about four pixels wide as the
        /// visible range shrinks.
        /// </summary>
        private void A04_EvidenziaEstremiXPerMedie()
        {
            if (BloccaMedieDaA || IndMediaDa == 0 && IndMediaA == 0)
            {
                MOD_GraGt.PreparaAreaDaEvidVert(0, 0, 0);
                MOD_GraGt.PreparaAreaDaEvidVert(0, 0, 1);
                return;
            }

            double xMinElem = (XValMax - XValMin) * IndMediaDa / (TabY.Length - 1);
            double deltaX = 4 * FattZoomAsc * (XValMax - XValMin) / PicBGraf.Width;  // Il 4 va per rendere più larga l'evidenz
            MOD_GraGt.PreparaAreaDaEvidVert(xMinElem, deltaX, 0);
            double xMaxElem = (XValMax - XValMin) * IndMediaA / (TabY.Length - 1);
            MOD_GraGt.PreparaAreaDaEvidVert(xMaxElem, deltaX, 1);
        }

        /// <summary>
        /// Shows the mean of TabY over the clicked range in the window text and in Title, together
        /// with the averaging window if one is active. It does nothing when averages are blocked,
        /// when no range is selected, or when the end index lies outside TabY, which can happen
        /// after TabY is replaced by a shorter table.
        /// </summary>
        private void A05_MostraMediaTraClicDelMouse()
        {
            if (BloccaMedieDaA || IndMediaDa == 0 && IndMediaA == 0 || IndMediaA >= TabY.Length)
            {
                return;
            }

            double inp_Media = A05A_RendiMediaTraIndiciDaA(TabY, IndMediaDa, IndMediaA);
            string testo = Text;
            // Any previous " # … #" tail is cut: Substring(0, index − 1) also drops the space
            // before the first '#'. Example: "Errore # Media Da-A 1,5 #" becomes "Errore". A '#'
            // at position 0 is left in place.
            int indcanop = testo.IndexOf("#");
            if (indcanop > 0)
            {
                testo = testo.Substring(0, indcanop - 1);
            }

            // Tells the user which end of the range the next click will set.
            string stringaDiA = W30_TurnoDiIndMediaDa ? "Da" : "A";
            testo += string.Format(" # Media Da-A  {0:###,###,##0.000 000}  Clic imposta {1} (M cambia)", inp_Media, stringaDiA);
            if (MOD_NumElemMedMobGru > 0)
            {
                if (MediaAGruppi)
                {
                    testo += string.Format(" - Media Gruppi {0:###,##0}", MOD_NumElemMedMobGru);
                }
                else
                {
                    testo += string.Format(" - Media Mobile {0:###,##0}", MOD_NumElemMedMobGru);
                }
            }
            // The closing " #" lets the cut above, and W92 in derived windows, remove the added
            // part.
            Text = testo + " #";

            testo = Title;
            indcanop = testo.IndexOf("#");
            if (indcanop > 0)
            {
                testo = testo.Substring(0, indcanop - 1);
            }

            testo += string.Format(" # Media Da-A  {0:###,###,##0.000 000}", inp_Media);
            if (MOD_NumElemMedMobGru > 0)
            {
                if (MediaAGruppi)
                {
                    testo += string.Format(" # Media Gruppi {0:###,##0}", MOD_NumElemMedMobGru);
                }
                else
                {
                    testo += string.Format(" # Media Mobile {0:###,##0}", MOD_NumElemMedMobGru);
                }
            }

            // Title keeps the mean too, so it appears as TitleCenter after the next option reload
            // and in saved file names.
            Title = testo + " #";
        }

        /// <summary>
        /// Arithmetic mean of elements inp_IndDa to inp_IndA inclusive: for values {3, 5, 7} at
        /// indices 2..4 it returns 15/3 = 5. It needs 0 ≤ inp_IndDa ≤ inp_IndA &lt; Length, which
        /// W30 keeps for the range indices; equal indices give that single element.
        /// </summary>
        private double A05A_RendiMediaTraIndiciDaA(double[] inp_TabY, int inp_IndDa, int inp_IndA)
        {
            double somma = 0.0;
            for (int i = inp_IndDa; i <= inp_IndA; i++)
            {
                somma += inp_TabY[i];
            }

            return somma / (inp_IndA - inp_IndDa + 1);
        }

        // Usato da
        //      - A03
        //      - A02_DisegnaGraficoCompletoAsync (imbozzolato in Task)
        private void AW01_DisegnaGraficoCompletoSincrono()
        {
            try
            {
                // When called from a Task.Run thread in A02, the method re-runs itself on the UI
                // thread through Invoke, which waits for it to finish, so GraGt, MOD_Graphics and
                // the PictureBox are only touched from the UI thread.
                if (PicBGraf.InvokeRequired)
                {
                    PicBGraf.Invoke((MethodInvoker)AW01_DisegnaGraficoCompletoSincrono);
                    return;
                }

                // Draws the full plot of TabY into MOD_Bmp; assigning the same bitmap to Image
                // again makes the PictureBox show the new content.
                GraGt.DisegnaGraficoCompleto(TabY, MOD_Graphics, null);
                PicBGraf.Image = MOD_Bmp;
            }
            catch (System.Exception e)
            {
                // Exceptions are written to the trace and not rethrown, so a failed draw leaves
                // the previous picture and the caller goes on to the overlays.
                Trace.WriteLine("AW01_DisegnaGraficoCompletoSincrono, eccezione: " + e.Message);
            }
        }

        /// <summary>
        /// Draws one table over the plot already in MOD_Bmp, using the engine's current Y limits
        /// and forced colour; it follows the same thread rule and exception handling as AW01.
        /// </summary>
        private void AW02SovrapponiGraficoSincrono(double[] inp_TabY)
        {
            try
            {
                if (PicBGraf.InvokeRequired)
                {
                    PicBGraf.Invoke((MethodInvoker)(() => AW02SovrapponiGraficoSincrono(inp_TabY)));
                    return;
                }

                GraGt.DisegnaGraficoSovrapposto(inp_TabY, MOD_Graphics, null);
                PicBGraf.Image = MOD_Bmp;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine("AW02SovrapponiGraficoSincrono, eccezione: " + e.Message);
            }
        }
        // *************
        // SUB 2:  *** PRIVATE *** Gestisce il cronometro secondario indipendente.  Richiede:
        private void W01MostraMessaggio(string inpMessage)
        {
            // Puts the product name, the company name and the message into the window text,
            // replacing whatever it held, including the mean shown by A05.
            string TestoForm = Application.ProductName + ", by " + Application.CompanyName + " - ";
            TestoForm = TestoForm + inpMessage + CRLF;
            Text = TestoForm + CRLF;
        }

        /// <summary>
        /// Starts a timing that W06MostraDurataDaTimer reads; the stopwatch is static, so
        /// overlapping measurements from different forms share it.
        /// </summary>
        private static void W05AvviaTimer()
        {
            MOD_sWatch.Restart();
        }

        private void W06MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1)
        {
            MOD_sWatch.Stop();
            // Elapsed ticks less one, converted to milliseconds and scaled. Example: 50 001 ticks
            // at a frequency of 10 000 000 per second give 5 ms, and a multiplier of 2 gives 10
            // ms.
            double durataMS = (MOD_sWatch.ElapsedTicks - 1) * 1000.0 / Stopwatch.Frequency * inpMultiplier;
            MOD_W06_NumMis += 1;
            MOD_W06_Somma += durataMS;
            // Average over every measurement since start, across all instances.
            double mediaMs = MOD_W06_Somma / MOD_W06_NumMis;
            string miceiMess = string.Format("{0:###,###,##0.00} ms - media: {1:###,###,##0.000} ms / {2:###,###,##0} cicli", durataMS, mediaMs, MOD_W06_NumMis);
            W01MostraMessaggio(inpMessage + miceiMess);
        }
        // *************
        // SUB 3:  *** PRIVATE *** Salva i dati (stampa, png, file, da file)
        private void W11_ScriviFilePngConGrafico()
        {
            // Writes the PictureBox image as PNG to the path from W11A, overwriting any file with
            // that name.
            var FsFile = new FileStream(W11A_RendiNomeFilePng(), FileMode.Create);
            PicBGraf.Image.Save(FsFile, System.Drawing.Imaging.ImageFormat.Png);

            FsFile.Close();
            FsFile.Dispose();
        }

        /// <summary>
        /// Builds the PNG path next to the executable: the executable's path without extension,
        /// then '_', a timestamp to the millisecond, '_', the title with dots turned into
        /// underscores and trailing spaces removed, and ".png". Example: for Prog.exe and the title
        /// "Segnale 1.5" the name is Prog_&lt;timestamp&gt;_Segnale 1_5.png. Replacing the dots
        /// keeps ".png" as the only extension in the added part.
        /// </summary>
        private string W11A_RendiNomeFilePng()
        {
            string NomeFileSalvataggio = Application.ExecutablePath;
            string daggiungere = Title.Replace(".", "_").TrimEnd();
            daggiungere = "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_" + daggiungere + ".png";
            NomeFileSalvataggio = Path.ChangeExtension(NomeFileSalvataggio, null) + daggiungere;
            return NomeFileSalvataggio;
        }

        /// <summary>
        /// Keeps the form at least 600 × 400, fills the area between the menu strip and the status
        /// strip with the PictureBox, and recreates the bitmap at the new size so the next draw
        /// matches the control.
        /// </summary>
        private void W12_RidimensionaControlli()
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            if (this.Height < 400)
            {
                this.Height = 400;
            }

            if (this.Width < 600)
            {
                this.Width = 600;
            }

            PicBGraf.Left = 0;
            PicBGraf.Width = Size.Width - this.DefaultMargin.Size.Width;
            PicBGraf.Top = MenuStripGraf.Height;
            PicBGraf.Height = (ClientSize.Height - MenuStripGraf.Height - staStrip.Height - MenuStripGraf.Top);
            // The bitmap is replaced only once it exists and only while the PictureBox is visible.
            if (MOD_Bmp != null && PicBGraf.Visible)
            {
                MOD_Bmp = null;
                MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
                MOD_Graphics = Graphics.FromImage(MOD_Bmp);
            }
        }

        /// <summary>
        /// Writes the data file: every value of each present table as "#n#value" with n from 1 to
        /// 4, then the parameter lines. Values use the current culture's number format, the same
        /// one W90A parses with, so a file round-trips on the same culture: 3.25 is written as
        /// "#1#3.25" or "#1#3,25".
        /// </summary>
        private void W13_ScriviFileTxtConDati()
        {
            StreamWriter FsDati = new StreamWriter(W13A_RendiNomeFileDati(), false, System.Text.Encoding.ASCII);
            W13B_SalvaUnaTabY_XXSuFile(1, TabY, ref FsDati);
            if (TabY_2 != null)
            {
                W13B_SalvaUnaTabY_XXSuFile(2, TabY_2, ref FsDati);
            }

            if (TabY_3 != null)
            {
                W13B_SalvaUnaTabY_XXSuFile(3, TabY_3, ref FsDati);
            }

            if (TabY_4 != null)
            {
                W13B_SalvaUnaTabY_XXSuFile(4, TabY_4, ref FsDati);
            }

            W13C_AccodaParametri(ref FsDati);

            FsDati.Close();
            FsDati.Dispose();
        }

        /// <summary>
        /// Same scheme as the PNG name, with "_DATI_" before the timestamp and ".txt" at the end.
        /// W36 reuses it, replacing "_DATI_" with "_STAT_".
        /// </summary>
        private string W13A_RendiNomeFileDati()
        {
            string NomeFileSalvataggio = Application.ExecutablePath;
            string daggiungere = "_DATI_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_" + Title.Replace(".", "_");
            daggiungere += ".txt";
            NomeFileSalvataggio = Path.ChangeExtension(NomeFileSalvataggio, null) + daggiungere;
            return NomeFileSalvataggio;
        }

        private void W13B_SalvaUnaTabY_XXSuFile(int inp_NumTab, double[] inp_TabXX, ref StreamWriter io_FsDati)
        {
            for (int i = 0; i < inp_TabXX.Length; i++)
            {
                io_FsDati.WriteLine("#" + inp_NumTab.ToString() + "#" + inp_TabXX[i].ToString());
            }
        }

        /// <summary>
        /// Writes the eleven parameter lines in the exact order W90B reads them, so a change here
        /// must be mirrored there. ColSfondo.Name is a colour name for known colours and a
        /// hexadecimal ARGB string otherwise, which is why W90B falls back to hex parsing.
        /// </summary>
        private void W13C_AccodaParametri(ref StreamWriter io_FsDati)
        {
            io_FsDati.WriteLine(Title);
            io_FsDati.WriteLine(Text);
            io_FsDati.WriteLine(DescrX);
            io_FsDati.WriteLine(DescrY);
            io_FsDati.WriteLine(StringaFormatX);
            io_FsDati.WriteLine(StringaFormatY);
            io_FsDati.WriteLine(GraGt.OpzGraf.ColSfondo.Name);
            io_FsDati.WriteLine(XValMin.ToString());
            io_FsDati.WriteLine(XValMax.ToString());
            io_FsDati.WriteLine(GraGt.LegXIsLog.ToString());
            io_FsDati.WriteLine(GraGt.LegYIsLog.ToString());
        }

        /// <summary>
        /// Loads 2 to 4 saved files for comparison. The first file supplies TabY and every
        /// parameter; the others supply only their series 1, as TabY_2, TabY_3 and TabY_4. Files
        /// beyond the fourth are ignored.
        /// </summary>
        private void W14_ConfrontaPiuFileDati(string[] inp_NomeFile)
        {
            // Clears the overlays of a previous load, so choosing fewer files leaves no old curves
            // behind.
            TabY_3 = null; TabY_4 = null;
            // Receives series 2–4 of each file, which are not used here; the same array variable
            // takes all three.
            double[] dummy = { };
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[0], true, ref MOD_TabY, ref dummy, ref dummy, ref dummy);
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[1], false, ref MOD_TabY_2, ref dummy, ref dummy, ref dummy);
            if (inp_NomeFile.Length >= 3)
            {
                W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[2], false, ref MOD_TabY_3, ref dummy, ref dummy, ref dummy);
            }

            if (inp_NomeFile.Length >= 4)
            {
                W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[3], false, ref MOD_TabY_4, ref dummy, ref dummy, ref dummy);
            }

            // The copies are saved before trimming, so the copies used for later averaging keep
            // each file's full length.
            W16_SalvaContenutiTabelle();
            // Every table is trimmed to a common length against TabY, and TabY's Y scale gets the
            // extremes of the others so autoscale shows all curves.
            W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_2);
            if (TabY_3 != null)
            {
                W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_3);
            }

            if (TabY_4 != null)
            {
                W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_4);
            }

            // Reloads the options so the new X range, title and widened Y limits take effect.
            DisegnaGrafico(true);
        }

        /// <summary>
        /// Shows an error and returns true when the two file names end in different "_…" parts, as
        /// compared by W14A1.
        /// </summary>
        private bool W14A_RendiSeCiSonoErrori(string inp_NomeFileUno, string inp_NomeFileDue)
        {
            bool bolloErrore = false;
            string ParteUno = W14A1_RendiParteFinaleNome(inp_NomeFileUno);
            string ParteDue = W14A1_RendiParteFinaleNome(inp_NomeFileDue);
            if (ParteUno != ParteDue)
            {
                string messErrore = "I file non sono dello stesso tipo: i loro nomi hanno parti finali diverse: ";
                messErrore += CRLF + ParteUno + CRLF + ParteDue + "\r\nRichiesta annullata.";
                MessageBox.Show(messErrore, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bolloErrore = true;
            }

            return bolloErrore;
        }

        /// <summary>
        /// Returns the file name without folder and extension, from its last underscore to the end,
        /// underscore included: "Prog_DATI_x_Errore" gives "_Errore".
        /// </summary>
        private string W14A1_RendiParteFinaleNome(string inp_NomeFile)
        {
            string NomeFileNoCart = Path.GetFileNameWithoutExtension(inp_NomeFile);
            int indUltimoUnderscore = NomeFileNoCart.LastIndexOf('_');
            return NomeFileNoCart.Substring(indUltimoUnderscore, NomeFileNoCart.Length - indUltimoUnderscore);
        }

        /// <summary>
        /// Loads all four series and the parameters of one file; a series missing from the file
        /// becomes null and is not drawn.
        /// </summary>
        private void W15_MostraUnFileDati(string inp_NomeFile)
        {
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile, true, ref MOD_TabY, ref MOD_TabY_2, ref MOD_TabY_3, ref MOD_TabY_4);
            W16_SalvaContenutiTabelle();
            DisegnaGrafico(true);
        }

        /// <summary>
        /// Copies the current tables into the MOD_TabSave fields that the averaging commands start
        /// from.
        /// </summary>
        private void W16_SalvaContenutiTabelle()
        {
            MOD_TabSaveTabY = new double[TabY.Length];
            TabY.CopyTo(MOD_TabSaveTabY, 0);
            if (TabY_2 != null)
            {
                MOD_TabSaveTabY_2 = new double[TabY_2.Length];
                TabY_2.CopyTo(MOD_TabSaveTabY_2, 0);
            }

            if (TabY_3 != null)
            {
                MOD_TabSaveTabY_3 = new double[TabY_3.Length];
                TabY_3.CopyTo(MOD_TabSaveTabY_3, 0);
            }

            if (TabY_4 != null)
            {
                MOD_TabSaveTabY_4 = new double[TabY_4.Length];
                TabY_4.CopyTo(MOD_TabSaveTabY_4, 0);
            }
        }
        // *************
        // SUB 4:  *** PRIVATE *** Varie

        private void W17_InvertiColoriSfondo()
        {
            // Inverts this form's maximum colour together with the engine's maximum and background
            // colours, as the Sfondo Chiaro menu item toggles.
            ColMax = GT_GRAF.RendiColoreInverso(ColMax);
            GraGt.OpzGraf.ColMax = GT_GRAF.RendiColoreInverso(GraGt.OpzGraf.ColMax);
            GraGt.OpzGraf.ColSfondo = GT_GRAF.RendiColoreInverso(GraGt.OpzGraf.ColSfondo);
        }

        /// <summary>
        /// Sets the visible X window to a width of inp_FattZoom (a fraction of the full range)
        /// centred on the value under the mouse, then clips it to 0..1 without moving it. Example:
        /// the mouse at 0.9 of the range with factor 0.5 gives 0.65..1.15, clipped to 0.65..1, so
        /// near the edges the window is narrower than the factor.
        /// </summary>
        private void W19_PreparaZoomAscisse(float inp_AscMouse, double inp_FattZoom)
        {
            if (inp_AscMouse < 0)
            {
                inp_AscMouse = 0;
            }

            double ValXMouseRel = (GraGt.RendiValXDaXGraf(inp_AscMouse, true) - XValMin) / (XValMax - XValMin);
            double XMaxRel = ValXMouseRel + inp_FattZoom / 2;
            if (XMaxRel > 1)
            {
                XMaxRel = 1;
            }

            double XMinRel = ValXMouseRel - inp_FattZoom / 2;
            if (XMinRel < 0)
            {
                XMinRel = 0;
            }

            GraGt.XRelMin = XMinRel;
            GraGt.XRelMax = XMaxRel;
            // With manual X limits, the tick step shrinks by the same factor as the window.
            if (!(GraGt.OpzGraf.XEstremiAuto))
            {
                GraGt.XStep = GraGt.OpzGraf.XStepIniziale * inp_FattZoom;
            }
        }

        // Mostra i dati d'ordinata e ascissa del punto sovrapposto in un comodo tooltip
        private void W20_MostraDatiSorvolatiDaMouse(object sender, MouseEventArgs e)
        {

            // An AutoPopDelay of 1010 marks the tooltip as configured, so these settings are
            // applied once, on the first mouse move.
            if (MOD_W20_tTip.AutoPopDelay != 1010)
            {
                MOD_W20_tTip.AutoPopDelay = 1010;
                MOD_W20_tTip.InitialDelay = 500;    // Prima che appaia
                MOD_W20_tTip.ShowAlways = false;
                MOD_W20_tTip.ForeColor = Color.Navy;
                MOD_W20_sWatch.Restart();
            }

            // Limits tooltip rebuilds to one every 300 ms while the mouse moves.
            if (MOD_W20_sWatch.ElapsedMilliseconds < 300)
            {
                return;
            }

            string StringaPerTooltip = W20A_RendiTestoPerTooltip(sender, e);
            MOD_W20_tTip.SetToolTip(PicBGraf, StringaPerTooltip);
            MOD_W20_sWatch.Stop();
            MOD_W20_sWatch.Restart();
        }

        /// <summary>
        /// Builds the tooltip text: the mouse position converted to X and Y values, and the TabY
        /// value at that X. On logarithmic axes the engine gives exponents, which are shown as
        /// 10^value; the exponent itself (givenX) is what is used to look up the curve.
        /// </summary>
        private string W20A_RendiTestoPerTooltip(object sender, MouseEventArgs e)
        {
            float valMouse = e.X;
            double valMouseX = MOD_GraGt.RendiValXDaXGraf(valMouse, true);
            double givenX = valMouseX;
            if (GraGt.LegXIsLog == true)
            {
                valMouseX = Math.Pow(10, valMouseX);
            }

            // Unit taken from the end of the axis description; empty when none matches.
            string unitaMisuraX = W24_RendiUnitaMisuraDaFineTesto(DescrX);

            double valMouseY = MOD_GraGt.RendiValYDaYGraf(e.Y, true);
            if (GraGt.LegYIsLog == true)
            {
                valMouseY = Math.Pow(10, valMouseY);
            }

            string unitaMisuraY = W24_RendiUnitaMisuraDaFineTesto(DescrY);
            double yDaCurva = MOD_GraGt.RendiValYDaXCurva(givenX, TabY);
            if (GraGt.LegYIsLog == true)
            {
                yDaCurva = Math.Pow(10, yDaCurva);
            }

            string stringa = "";
            stringa = stringa + string.Format(string.Format("X mouse {0:###,##0.0}   ", valMouseX)) + unitaMisuraX + CRLF;
            // Descriptions containing "ppb" get six decimals, split by a literal space into groups
            // of three: 1.2345678 shows as 1.234 568, with the culture's separators. Other
            // descriptions get three decimals.
            if (DescrY.Contains("ppb"))
            {
                stringa = stringa + string.Format(string.Format("Y mouse {0:###,##0.000 000}   ", valMouseY)) + unitaMisuraY + CRLF;
                stringa = stringa + string.Format(string.Format("Y curva {0:###,##0.000 000}   ", yDaCurva)) + unitaMisuraY + CRLF;
            }
            else
            {
                stringa = stringa + string.Format(string.Format("Y mouse {0:###,##0.000}   ", valMouseY)) + unitaMisuraY + CRLF;
                stringa = stringa + string.Format(string.Format("Y curva {0:###,##0.000}   ", yDaCurva)) + unitaMisuraY + CRLF;
            }

            return stringa;
        }

        /// <summary>
        /// Pixel column used by zoom and clicks, taken as the mouse's screen X minus the form's
        /// left edge; W12 places PicBGraf at Left 0.
        /// </summary>
        private float W21_RendiXMouseSuPicBGraf()
        {
            return MousePosition.X - Left;
        }

        /// <summary>
        /// Pixel row used by the Y zoom: the mouse's screen Y less the form's top, the PictureBox
        /// top, the menu height and the default margin.
        /// </summary>
        private float W22_RendiYMouseSuPicBGraf()
        {
            return MousePosition.Y - Top - PicBGraf.Top - MenuStripGraf.Height - this.DefaultMargin.Size.Width;
        }

        /// <summary>
        /// Centres a Y window on the value under the mouse, with a half-height equal to half the
        /// initial Y span times the factor; no clipping is applied. Example: an initial Y of 0..10,
        /// factor 0.5 and the mouse at 4 give 1.5..6.5. With manual Y limits, the tick step scales
        /// by the new span over the old span.
        /// </summary>
        private void W23_PreparaZoomOrdinate(float inp_OrdMouse, double inp_FattZoom)
        {
            if (inp_OrdMouse < 0)
            {
                inp_OrdMouse = 0;
            }

            double ValYMouse = GraGt.RendiValYDaYGraf(inp_OrdMouse, true);
            double SemiRange = (GraGt.OpzGraf.YValMaxIniziale - GraGt.OpzGraf.YValMinIniziale) / 2 * inp_FattZoom;
            double vecchioRange = GraGt.YValMax - GraGt.YValMin;
            GraGt.YValMax = ValYMouse + SemiRange;
            GraGt.YValMin = ValYMouse - SemiRange;
            if (!(GraGt.OpzGraf.YEstremiAuto))
            {
                GraGt.YStep = GraGt.YStep * (2 * SemiRange) / vecchioRange;
            }
        }

        /// <summary>
        /// Returns the first known unit suffix that ends the text, checked in array order, or an
        /// empty string when none matches.
        /// </summary>
        private string W24_RendiUnitaMisuraDaFineTesto(string inp_Testo)
        {
            string[] CercaUM = { "ADC (0-1)", "dB", "Hz", "ppb", "sec" };
            string StrUnitMis = "";
            foreach (string cerca in CercaUM)
            {
                if (inp_Testo.EndsWith(cerca))
                {
                    StrUnitMis = cerca;
                    break;
                }
            }

            return StrUnitMis;
        }

        /// <summary>
        /// Pans the X window by half its width in the direction of inp_Segno, keeping the width and
        /// staying inside 0..1. Examples: 0.2..0.6 moving right becomes 0.4..0.8; 0.5..0.9 moving
        /// right would reach 1.1, so it stops at 0.6..1; 0.1..0.5 moving left stops at 0..0.4.
        /// </summary>
        private void W25_SpostaAscisse(int inp_Segno)
        {
            double nuoMax = GraGt.XRelMax;
            double nuoMin = GraGt.XRelMin;
            double delta = inp_Segno * (GraGt.XRelMax - GraGt.XRelMin) / INCR_DIM_ZOOM;
            // Panning switches the X limits to manual; W29 puts back the setting saved at Load.
            GraGt.OpzGraf.XEstremiAuto = false;
            if (nuoMin + delta >= 0)
            {
                nuoMin += delta;
                if (nuoMax + delta <= 1)
                {
                    nuoMax += delta;
                }
                else
                {
                    nuoMax = 1;
                    nuoMin = nuoMax - (GraGt.XRelMax - GraGt.XRelMin);
                }
            }
            else
            {
                nuoMin = 0;
                nuoMax = nuoMin + (GraGt.XRelMax - GraGt.XRelMin);
            }

            GraGt.XRelMax = nuoMax;
            GraGt.XRelMin = nuoMin;


            // Draws directly, without the busy guard check; the key handler calls this method only
            // when IstanzaLibera is true.
            A03_DisegnaGraficoCompletoSincrono();
        }

        /// <summary>
        /// Shifts the Y window by a quarter of its height; the shift is undone if the window would
        /// then lie wholly above or below TabY's values. Example: with data in 0..10, the window
        /// 0..8 moved up gives 2..10 and then 4..12, and a move that would push the minimum above
        /// 10 is put back.
        /// </summary>
        private void W26_SpostaOrdinate(int inp_Segno)
        {
            double OldMax = GraGt.YValMax;
            double OldMin = GraGt.YValMin;

            double delta = inp_Segno * (GraGt.YValMax - GraGt.YValMin) / 4d;
            GraGt.YValMax += delta;
            GraGt.YValMin += delta;
            if (GraGt.YValMin > TabY.Max() || GraGt.YValMax < TabY.Min())
            {
                GraGt.YValMax = OldMax;
                GraGt.YValMin = OldMin;
            }

            A03_DisegnaGraficoCompletoSincrono();
        }

        /// <summary>
        /// Moves the X window to the start or the end of the data, keeping its width: a 0.3-wide
        /// window goes to 0..0.3 or to 0.7..1.
        /// </summary>
        private void W27_SpostaAscisseAUnEstremo(bool inp_AscAlMassimo)
        {
            double range = GraGt.XRelMax - GraGt.XRelMin;
            GraGt.OpzGraf.XEstremiAuto = false;
            if (inp_AscAlMassimo == true)
            {
                GraGt.XRelMax = 1;
                GraGt.XRelMin = 1 - range;
            }
            else
            {
                GraGt.XRelMax = range;
                GraGt.XRelMin = 0;
            }

            A03_DisegnaGraficoCompletoSincrono();
        }

        /// <summary>
        /// Returns a copy of the input for a window of 0, otherwise the group or moving means from
        /// GT_STAT, as chosen by MediaAGruppi. The copy keeps the saved originals separate from the
        /// displayed table.
        /// </summary>
        private double[] W28_RendiTabMedieMobili(double[] inp_TabValori, int inp_NumElemInMed)
        {
            double[] TabMediaMobile;
            if (inp_NumElemInMed == 0)
            {
                TabMediaMobile = new double[inp_TabValori.Length];
                inp_TabValori.CopyTo(TabMediaMobile, 0);
                return TabMediaMobile;
            }

            GT_STAT gtSta = new GT_STAT();
            gtSta.TabValori = inp_TabValori;
            if (MediaAGruppi)
            {
                TabMediaMobile = gtSta.RendiTabMedieGruppi(inp_NumElemInMed);
            }
            else
            {
                TabMediaMobile = gtSta.RendiTabMedieMobili(inp_NumElemInMed);
            }

            return TabMediaMobile;
        }

        /// <summary>
        /// Resets both zoom factors to 1, unchecks the zoom menu items and restores the X autoscale
        /// setting saved at Load; it does not redraw.
        /// </summary>
        private void W29_FaiResetDegliZoom()
        {
            MOD_FattZoomAsc = 1; MenuVediZoomAscisse.Checked = false;
            MOD_FattZoomOrd = 1; MenuVediZoomOrdinate.Checked = false;
            GraGt.OpzGraf.XEstremiAuto = XSaveEstremiAuto;
        }

        /// <summary>
        /// Turns a clicked pixel column into an index of TabY and stores it as the start or the end
        /// of the mean range. Index = (Length − 1)·(x − XValMin)/(XValMax − XValMin), truncated:
        /// 101 elements over X 0..50 and a click at 12.3 give 24.6, so 24. The start is kept within
        /// 0..end and the end within start..Length − 1, so while the end is still 0 a start click
        /// gives 0.
        /// </summary>
        private void W30_SetIndiciMedieDaClicMouse(float inp_AscMouseSuPicBGraf)
        {

            // Pszione X del mouse sul Graf
            double ValXMouseSuPicBGraf = GraGt.RendiValXDaXGraf(inp_AscMouseSuPicBGraf, true);
            int MouseInd = (int)((TabY.Length - 1) * (ValXMouseSuPicBGraf - XValMin) / (XValMax - XValMin));
            if (W30_TurnoDiIndMediaDa)
            {
                IndMediaDa = MouseInd;
                if (IndMediaDa < 0) { IndMediaDa = 0; }
                if (IndMediaDa > IndMediaA) { IndMediaDa = IndMediaA; }
            }
            else
            {
                IndMediaA = MouseInd;
                if (IndMediaA > TabY.Length - 1) { IndMediaA = TabY.Length - 1; }
                if (IndMediaA < 0) { IndMediaA = 0; }
                if (IndMediaA < IndMediaDa) { IndMediaA = IndMediaDa; }
            }
        }

        /// <summary>
        /// Replaces the child window with one showing the derivative of inp_TabY over
        /// inp_DeltaPunti points, with the sample spacing as dx: 11 elements over X 0..10 give dx =
        /// 1. The child copies labels, formats, X range and colours, with the "#…#" mean part
        /// stripped from its titles, and is drawn with its options loaded before it is shown.
        /// </summary>
        private void W31_MostraGraficoDerivata(double[] inp_TabY, int inp_DeltaPunti, ref FrmGraf io_FrmDer)
        {
            if (io_FrmDer != null)
            {
                io_FrmDer.Close();
                io_FrmDer.Dispose();
            }

            io_FrmDer = new FrmGraf();
            double deltaX = (XValMax - XValMin) / (TabY.Length - 1);
            // The last argument of RendiTabDerivata is false only when the product name contains
            // the given word.
            bool in2000 = !(Application.ProductName.Contains("Epidemia"));
            double[] TabDerivata = GT_MAT.RendiTabDerivata(inp_TabY, inp_DeltaPunti, deltaX, in2000);
            io_FrmDer.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - DERIVATA ";
            io_FrmDer.Title = "DERIVATA di " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmDer.TabY = TabDerivata;
            io_FrmDer.DescrX = DescrX;
            io_FrmDer.DescrY = "Deriv." + DescrY;
            io_FrmDer.StringaFormatX = StringaFormatX;
            io_FrmDer.StringaFormatY = StringaFormatY;
            io_FrmDer.XValMax = XValMax;
            io_FrmDer.XValMin = XValMin;
            io_FrmDer.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmDer.ColMax = ColMax;
            io_FrmDer.DisegnaGrafico(true); io_FrmDer.Show();
        }

        /// <summary>
        /// Prompts for the point delta and accepts 1 to Length/10 + 1 (26 for 250 elements).
        /// Decimals are truncated, so 3.7 becomes 3; a value out of range or not numeric keeps
        /// DeltaPuntiDerivata and shows a warning. The result is only returned, not stored.
        /// </summary>
        private int W32_RendiDeltaPuntiDaUtente()
        {
            int deltaPunti = DeltaPuntiDerivata;
            int maxDeltaPunti = TabY.Length / 10 + 1;
            double xDouble;
            string daUtente = Microsoft.VisualBasic.Interaction.InputBox("Inserisci il delta in punti (1 - " + maxDeltaPunti.ToString() + ")", "DELTA +-", deltaPunti.ToString());
            if (double.TryParse(daUtente, out xDouble))
            {
                if (xDouble >= 1 && xDouble <= maxDeltaPunti)
                {
                    deltaPunti = (int)xDouble;
                }
                else
                {
                    MessageBox.Show("Valore inserito fuori dai limiti (1 - " + maxDeltaPunti.ToString() + "), si prende " + deltaPunti.ToString(), "ERRORE DELTA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + deltaPunti.ToString(), "ERRORE DELTA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return deltaPunti;
        }

        /// <summary>
        /// Returns the help text, or a warning text naming the file when it does not exist. The
        /// name has no folder, so it is resolved against the current working directory. The reader
        /// detects a byte order mark and otherwise uses the system default encoding.
        /// </summary>
        private string W33_RendiTestoHelp()
        {
            string inp_NomeHelp = W33A_RendiNomeFileHelp();
            if (!(File.Exists(inp_NomeHelp)))
            {
                return "*** ATTENZIONE *** IL FILE " + CRLF + inp_NomeHelp + CRLF + "NON ESISTE";
            }

            StreamReader sr = new StreamReader(inp_NomeHelp, System.Text.Encoding.Default, true, 32768);
            string TestoRitorno = sr.ReadToEnd();
            sr.Close(); sr.Dispose();
            return TestoRitorno;
        }

        private string W33A_RendiNomeFileHelp()
        {
            return "FrmGraf_HELP.txt";
        }

        /// <summary>
        /// Child window with the integral of inp_TabY, using the sample spacing (XValMax −
        /// XValMin)/(Length − 1) as dx and the given integration constant; it is set up like the
        /// derivative window.
        /// </summary>
        private void W34_MostraGraficoIntegrale(double[] inp_TabY, double inp_CostIntegrazione, ref FrmGraf io_FrmInt)
        {
            if (io_FrmInt != null)
            {
                io_FrmInt.Close();
                io_FrmInt.Dispose();
            }

            io_FrmInt = new FrmGraf();
            double[] TabIntegrale = GT_MAT.RendiTabIntegrale(inp_TabY, (XValMax - XValMin) / (inp_TabY.Length - 1), inp_CostIntegrazione);
            io_FrmInt.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - INTEGRALE ";
            io_FrmInt.Title = "INTEGRALE di " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmInt.TabY = TabIntegrale;
            io_FrmInt.DescrX = DescrX;
            io_FrmInt.DescrY = "Integr " + DescrY;
            io_FrmInt.StringaFormatX = StringaFormatX;
            io_FrmInt.StringaFormatY = StringaFormatY;
            io_FrmInt.XValMax = XValMax;
            io_FrmInt.XValMin = XValMin;
            io_FrmInt.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmInt.ColMax = ColMax;
            io_FrmInt.DisegnaGrafico(true); io_FrmInt.Show();
        }

        /// <summary>
        /// Prompts for the integration constant, parsed in the current culture; a non-numeric entry
        /// keeps CostanteIntegrazione and shows a warning.
        /// </summary>
        private double W35_RendiCostanteIntegrazioneDaUtente()
        {
            double costInt = CostanteIntegrazione;
            double xDouble;
            string daUtente = Microsoft.VisualBasic.Interaction.InputBox("Inserisci il la costante d'integrazione", "COSTANTE D'INTEGRAZIONE", costInt.ToString());
            if (double.TryParse(daUtente, out xDouble))
            {
                costInt = xDouble;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + costInt.ToString(), "ERRORE COST. INTEGRAZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            return costInt;
        }

        /// <summary>
        /// Shows a statistics report for inp_TabY in an editable text window whose save name
        /// follows the data-file scheme with "_STAT_". With a logarithmic Y axis, the values are
        /// first turned back into 10^y and the report is told it is semi-logarithmic.
        /// inp_ShifIndElem carries the start index of a sub-range on to the report.
        /// </summary>
        private void W36_MostraProspettoStatistiche(double inp_XValMin, double inp_XValMax, double[] inp_TabY, string inp_AddTitle = "", int inp_ShifIndElem = 0)
        {
            bool tracciaSemiLog = false;
            GT_STAT gtSta = new GT_STAT();
            if (GraGt.LegYIsLog)
            {
                gtSta.TabValori = W36A_RendiTabCon10AllaY(inp_TabY);
                tracciaSemiLog = true;
            }
            else
            {
                gtSta.TabValori = inp_TabY;
            }


            double inp_XMin = inp_XValMin;
            double inp_XMax = inp_XValMax;
            string inp_AddTitoloGraf = inp_AddTitle + "\r\nAscissa:  " + DescrX + "\r\nOrdinata: " + DescrY;
            string TestoStat = gtSta.RendiProspettoStatistiche(inp_XMin, inp_XMax, Title + inp_AddTitoloGraf,
                                                                true, inp_ShifIndElem, tracciaSemiLog);

            GT_Frm_Testo gtfTesto = new GT_Frm_Testo();
            gtfTesto.ReadOnly = false;
            gtfTesto.NomeFileSalva = W13A_RendiNomeFileDati().Replace("_DATI_", "_STAT_");
            gtfTesto.Titolo = Title + inp_AddTitle;
            gtfTesto.StartPosition = FormStartPosition.CenterScreen;
            gtfTesto.Testo = TestoStat.ToString();
            gtfTesto.ColoreSfondo = GraGt.OpzGraf.ColSfondo;
            gtfTesto.WindowState = FormWindowState.Maximized;
            gtfTesto.Show();
        }

        /// <summary>
        /// Returns 10^y for each element, undoing the logarithmic Y scale: {0, 1, 2} gives {1, 10,
        /// 100}.
        /// </summary>
        private double[] W36A_RendiTabCon10AllaY(double[] inp_TabYLog)
        {
            double[] TabAllaY = new double[inp_TabYLog.Length];
            for (int i = 0; i < inp_TabYLog.Length; i++)
            {
                TabAllaY[i] = Math.Pow(10, inp_TabYLog[i]);
            }

            return TabAllaY;
        }

        /// <summary>
        /// Child window with the running mean from the first element of inp_TabY, using the given X
        /// range and title suffix, so a selected sub-range is shown on its own X span.
        /// </summary>
        private void W37_MostraGraficoMediaDaInizio(double inp_XValMin, double inp_XValMax, double[] inp_TabY, string inp_AddTitle, ref FrmGraf io_FrmMedIni)
        {
            if (io_FrmMedIni != null)
            {
                io_FrmMedIni.Close();
                io_FrmMedIni.Dispose();
            }

            io_FrmMedIni = new FrmGraf();
            GT_STAT gtSta = new GT_STAT();
            gtSta.TabValori = inp_TabY;
            double[] TabMediaDaIni = gtSta.RendiTabMediaDaInizio();
            io_FrmMedIni.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - MEDIA DALL'INIZIO " + inp_AddTitle;
            io_FrmMedIni.Title = "MEDIA DALL'INIZIO di " + W92_RendiSenzaParteTraCancelletti(Title) + " " + inp_AddTitle;
            io_FrmMedIni.TabY = TabMediaDaIni;
            io_FrmMedIni.DescrX = DescrX;
            io_FrmMedIni.DescrY = "Med.INI " + DescrY;
            io_FrmMedIni.StringaFormatX = StringaFormatX;
            io_FrmMedIni.StringaFormatY = StringaFormatY;
            io_FrmMedIni.XValMax = inp_XValMax;
            io_FrmMedIni.XValMin = inp_XValMin;
            io_FrmMedIni.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmMedIni.ColMax = ColMax;
            io_FrmMedIni.DisegnaGrafico(true); io_FrmMedIni.Show();
        }

        /// <summary>
        /// Child window with the damped mean over inp_NumElem elements from GT_STAT; the element
        /// count appears in the child's title.
        /// </summary>
        private void W38_MostraGraficoMediaSmorzata(double[] inp_TabY, int inp_NumElem, ref FrmGraf io_FrmSmorz)
        {
            if (io_FrmSmorz != null)
            {
                io_FrmSmorz.Close();
                io_FrmSmorz.Dispose();
            }

            io_FrmSmorz = new FrmGraf();
            double[] TabSmorzata = GT_STAT.RendiTabMediaSmorzata(inp_TabY, inp_NumElem);
            io_FrmSmorz.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - MEDIA SMORZATA ";
            io_FrmSmorz.Title = "MEDIA SMORZATA di " + inp_NumElem.ToString() + " elem " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmSmorz.TabY = TabSmorzata;
            io_FrmSmorz.DescrX = DescrX;
            io_FrmSmorz.DescrY = "Med.smorz." + DescrY;
            io_FrmSmorz.StringaFormatX = StringaFormatX;
            io_FrmSmorz.StringaFormatY = StringaFormatY;
            io_FrmSmorz.XValMax = XValMax;
            io_FrmSmorz.XValMin = XValMin;
            io_FrmSmorz.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmSmorz.ColMax = ColMax;

            io_FrmSmorz.DisegnaGrafico(true);

            io_FrmSmorz.Show();
        }

        /// <summary>
        /// Prompts for the damped-mean element count; any integer the parse accepts is returned,
        /// and a non-numeric entry keeps NumElemMediaSmorzata and shows a warning.
        /// </summary>
        private int W39_RendiNumElemDaUtente()
        {
            int numElem = NumElemMediaSmorzata;
            int xInt;
            string daUtente = Microsoft.VisualBasic.Interaction.InputBox("Inserisci il numero di elementi da considerare per la media 'smorzata'", "NUMERO ELEMENTI", numElem.ToString());
            if (int.TryParse(daUtente, out xInt))
            {
                numElem = xInt;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + numElem.ToString(), "ERRORE NUM. ELEMENTI IN MEDIA SMORZATA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            return numElem;
        }

        /// <summary>
        /// Combines two saved files element by element with the operator, which is chosen first.
        /// Only series 1 of each file is read, and the first file's parameters are applied. W91
        /// trims both tables to a common length. The result replaces TabY through its setter, which
        /// also clears the extremes W91 added, so the Y autoscale uses the result alone.
        /// </summary>
        private void W40_CombinaDueFileDati(string inp_NomeFileUno, string inp_NomeFileDue)
        {

            EnumTipoOper valOper = W40A_RendiTipoOperDaUtente();
            double[] dummy = { };
            double[] TabUno = new double[1]; double[] TabDue = new double[1];
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFileUno, true, ref TabUno, ref dummy, ref dummy, ref dummy);
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFileDue, false, ref TabDue, ref dummy, ref dummy, ref dummy);
            W91_UniformaDueTabelle(ref TabUno, ref TabDue);
            TabY = W40B_RendiTabRisultOper(TabUno, TabDue, valOper);
            TabY_2 = null; TabY_3 = null; TabY_4 = null;
            W16_SalvaContenutiTabelle();
            DisegnaGrafico(true);
        }

        /// <summary>
        /// Maps the typed symbol to an operation; anything else, an empty answer included, gives
        /// the sum.
        /// </summary>
        private EnumTipoOper W40A_RendiTipoOperDaUtente()
        {
            string operatore;
            operatore = Microsoft.VisualBasic.Interaction.InputBox("Inserisci il simbolo dell'operazione che vuoi fare ai dati del primo grafico con quelli del secondo. " + CRLF +
                                                                    "Puoi scegliere tra + - * /", "SCELTA TIPO OPERAZIONE TRA GRAFICI", "+");
            EnumTipoOper tipOper;

            switch (operatore)
            {
                case "+":
                    tipOper = EnumTipoOper.Somma;
                    break;
                case "-":
                    tipOper = EnumTipoOper.Sottrai;
                    break;
                case "*":
                    tipOper = EnumTipoOper.Moltiplica;
                    break;
                case "/":
                    tipOper = EnumTipoOper.Dividi;
                    break;
                default:
                    tipOper = EnumTipoOper.Somma;
                    break;
            }

            return tipOper;
        }

        /// <summary>
        /// Applies the operation per element over the first table's length; the second table must
        /// be at least as long, which W91 ensures. Division by zero repeats the previous result, or
        /// gives 0 at index 0: {4, 6, 9} divided by {2, 0, 3} gives {2, 2, 3}.
        /// </summary>
        private double[] W40B_RendiTabRisultOper(double[] inp_TabUno, double[] inp_TabDue, EnumTipoOper inp_TipoOper)
        {
            double[] tabRitorno = new double[inp_TabUno.Length];
            for (int i = 0; i < inp_TabUno.Length; i++)
            {
                switch (inp_TipoOper)
                {
                    case EnumTipoOper.Dividi:
                        if (inp_TabDue[i] != 0)
                        {
                            tabRitorno[i] = inp_TabUno[i] / inp_TabDue[i];
                        }
                        else if (i > 0)
                        {
                            tabRitorno[i] = tabRitorno[i - 1];
                        }
                        else
                        {
                            tabRitorno[i] = 0;
                        }

                        break;
                    case EnumTipoOper.Moltiplica:
                        tabRitorno[i] = inp_TabUno[i] * inp_TabDue[i];
                        break;
                    case EnumTipoOper.Somma:
                        tabRitorno[i] = inp_TabUno[i] + inp_TabDue[i];
                        break;
                    case EnumTipoOper.Sottrai:
                        tabRitorno[i] = inp_TabUno[i] - inp_TabDue[i];
                        break;
                    default:
                        break;
                }
            }

            return tabRitorno;
        }

        /// <summary>
        /// Child window with the percentage change over inp_DeltaPunti points from GT_MAT, called
        /// with the flag set to true; it is set up like the derivative window.
        /// </summary>
        private void W41_MostraGraficoDeltaPercent(double[] inp_TabY, int inp_DeltaPunti, ref FrmGraf io_FrmDelta)
        {
            if (io_FrmDelta != null)
            {
                io_FrmDelta.Close();
                io_FrmDelta.Dispose();
            }

            io_FrmDelta = new FrmGraf();
            bool inErrorePerc = true;
            double[] TabDeltaP = GT_MAT.RendiTabDeltaPerc(inp_TabY, inp_DeltaPunti, inErrorePerc);
            io_FrmDelta.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - DELTA % ";
            io_FrmDelta.Title = "DELTA PERC di " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmDelta.TabY = TabDeltaP;
            io_FrmDelta.DescrX = DescrX;
            io_FrmDelta.DescrY = "Delta %" + DescrY;
            io_FrmDelta.StringaFormatX = StringaFormatX;
            io_FrmDelta.StringaFormatY = StringaFormatY;
            io_FrmDelta.XValMax = XValMax;
            io_FrmDelta.XValMin = XValMin;
            io_FrmDelta.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmDelta.ColMax = ColMax;
            io_FrmDelta.DisegnaGrafico(true); io_FrmDelta.Show();
        }

        /// <summary>
        /// Opens a static copy of the current plot: the child gets the same four tables, labels and
        /// X range, with "Copia" added to its title and Y description.
        /// </summary>
        private void W42_CreaFotoConGraficoStatico(double[] inp_TabY, double[] inp_TabY_2, double[] inp_TabY_3, double[] inp_TabY_4, ref FrmGraf io_FrmFoto)
        {

            if (io_FrmFoto != null)
            {
                io_FrmFoto.Close();
                io_FrmFoto.Dispose();
            }

            io_FrmFoto = new FrmGraf();
            io_FrmFoto.Text = W92_RendiSenzaParteTraCancelletti(this.Text).TrimEnd() + " - COPIA ";
            io_FrmFoto.Title = "COPIA di " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmFoto.TabY = inp_TabY;
            io_FrmFoto.TabY_2 = inp_TabY_2;
            io_FrmFoto.TabY_3 = inp_TabY_3;
            io_FrmFoto.TabY_4 = inp_TabY_4;
            // The highlight array is cloned, so the copy keeps the current mean bars as they are
            // now.
            io_FrmFoto.GraGt.AreeDaEvid = (GT_GRAF.StructAreaDaEvid[])GraGt.AreeDaEvid.Clone();           // Per le evidenziazioni delle medie
            io_FrmFoto.DescrX = DescrX;
            io_FrmFoto.DescrY = "Copia " + DescrY;
            io_FrmFoto.StringaFormatX = StringaFormatX;
            io_FrmFoto.StringaFormatY = StringaFormatY;
            io_FrmFoto.XValMax = XValMax;
            io_FrmFoto.XValMin = XValMin;
            io_FrmFoto.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmFoto.ColMax = ColMax;
            io_FrmFoto.DisegnaGrafico(true); io_FrmFoto.Show();
        }

        /// <summary>
        /// Asks for n (take one element every n) and for the starting element. n is kept between 1
        /// and the integer square root of the length, which is 31 for 1000 elements. The start is
        /// asked from 1 to n, kept in that range and returned 0-based. Non-numeric answers give n =
        /// 1 and a start of 0.
        /// </summary>
        private void W43_ChiediNOgniNDa(int inp_LenTabY, out int out_NDa, out int out_NOgni)
        {
            out_NOgni = 1;
            int MaxNOgni = (int)Math.Sqrt(inp_LenTabY);
            int xInt;
            string daUtente = Microsoft.VisualBasic.Interaction.InputBox("Inserisci ogni quanti elementi ne vuoi prendere uno", "NUM. OGNI", out_NOgni.ToString());
            if (int.TryParse(daUtente, out xInt))
            {
                if (xInt > MaxNOgni)
                {
                    xInt = (int)MaxNOgni;
                    MessageBox.Show("Valore troppo grande, si prende: radice quadrata del numero elementi " + xInt.ToString(), "NUM. ELEMENTI OGNI TROPPO GRANDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (xInt <= 0)
                {
                    xInt = 1;
                }

                out_NOgni = xInt;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + out_NOgni.ToString(), "ERRORE NUM. ELEMENTI OGNI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            out_NDa = 1;
            int xIntNDa;
            string daUtenteNDa = Microsoft.VisualBasic.Interaction.InputBox("Inserisci elemento da cui partire (da 1 a " + out_NOgni.ToString() + ")", "NUM. DA", out_NDa.ToString());
            if (int.TryParse(daUtenteNDa, out xIntNDa))
            {
                if (xIntNDa > out_NOgni)
                {
                    xIntNDa = (int)out_NOgni;
                    MessageBox.Show("Valore troppo grande, si prende: num.elem.ogni " + xIntNDa.ToString(), "NUM. ELEMENTO DA TROPPO GRANDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (xIntNDa <= 0) xIntNDa = 1;
                out_NDa = xIntNDa;
                out_NDa = out_NDa - 1;          // 1-based -> 0-based
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + out_NDa.ToString(), "ERRORE NUM. ELEMENTI OGNI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                out_NDa = out_NDa - 1;
            }
        }

        /// <summary>
        /// Child window with every n-th element from the given start; its title shows n and the
        /// 0-based start.
        /// </summary>
        private void W44_MostraGraficoUnoOgniN(double[] inp_Tab, int inp_NumDa, int inp_NumOgni, ref FrmGraf io_FrmOgni)
        {
            double[] TabOgniN = W44A_RendiTabOgni(inp_Tab, inp_NumDa, inp_NumOgni);

            if (io_FrmOgni != null)
            {
                io_FrmOgni.Close();
                io_FrmOgni.Dispose();
            }

            io_FrmOgni = new FrmGraf();
            io_FrmOgni.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - COPIA ";
            io_FrmOgni.Title = W92_RendiSenzaParteTraCancelletti(Title) + " uno ogni " + inp_NumOgni.ToString() + " da " + inp_NumDa.ToString();
            io_FrmOgni.TabY = TabOgniN;
            io_FrmOgni.DescrX = DescrX;
            io_FrmOgni.DescrY = DescrY;
            io_FrmOgni.StringaFormatX = StringaFormatX;
            io_FrmOgni.StringaFormatY = StringaFormatY;
            io_FrmOgni.XValMax = XValMax;
            io_FrmOgni.XValMin = XValMin;
            io_FrmOgni.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmOgni.ColMax = ColMax;
            io_FrmOgni.DisegnaGrafico(true); io_FrmOgni.Show();
        }

        /// <summary>
        /// The output length is Length/n rounded down; element i is input[start + i·n], bounded to
        /// the last index. Example: 10 elements, n = 3 and start 2 give 3 values, from indices 2, 5
        /// and 8.
        /// </summary>
        private double[] W44A_RendiTabOgni(double[] inp_TabY, int inp_NumDa, int inp_NumOgni)
        {
            double[] TabRitorno = new double[(int)(inp_TabY.Length / inp_NumOgni)];
            for (int i = 0; i < TabRitorno.Length; i++)
            {
                int indice = inp_NumDa + i * inp_NumOgni;
                if (indice >= inp_TabY.Length)                 // Per evitare eccezioni di indice fuori campo
                {
                    indice = inp_TabY.Length - 1;
                }

                TabRitorno[i] = inp_TabY[indice];
            }

            return TabRitorno;
        }

        /// <summary>
        /// Opens the polar diagram of TabY, or of elements Da..A only when a range is selected: Da
        /// 10 and A 19 give 10 values. TabY_2, when present, is always passed whole. Clones or new
        /// arrays are passed, so the polar window never shares arrays with this form.
        /// </summary>
        private void W45_MostraDiagrammaPolare(double[] inp_TabY, double[] inp_TabY_2, int inp_IndMediaDa, int inp_IndMediaA, ref FrmGrafPolar io_FrmPolar)
        {
            if (io_FrmPolar != null)
            {
                io_FrmPolar.Close();
                io_FrmPolar.Dispose();
            }

            io_FrmPolar = new FrmGrafPolar();
            double[] tabModPolare = null;
            double[] tabModPolare_2 = null;
            if (inp_IndMediaDa == 0 && inp_IndMediaA == 0)
            {
                tabModPolare = (double[])inp_TabY.Clone();
                if (inp_TabY_2 != null)
                {
                    tabModPolare_2 = (double[])inp_TabY_2.Clone();
                }
            }
            else
            {
                tabModPolare = new double[inp_IndMediaA - inp_IndMediaDa + 1];
                System.Array.Copy(inp_TabY, inp_IndMediaDa, tabModPolare, 0, tabModPolare.Length);
                if (inp_TabY_2 != null)
                {
                    tabModPolare_2 = (double[])inp_TabY_2.Clone();
                }
            }

            io_FrmPolar.Text = W92_RendiSenzaParteTraCancelletti(this.Text).TrimEnd() + " - POLARE ";
            io_FrmPolar.Title = "Diagramma polare di " + W92_RendiSenzaParteTraCancelletti(Title);
            io_FrmPolar.TabY = tabModPolare;
            if (inp_TabY_2 != null)
            {
                io_FrmPolar.TabY_2 = tabModPolare_2;
            }

            io_FrmPolar.DescrX = DescrX;
            io_FrmPolar.DescrY = DescrY;
            io_FrmPolar.StringaFormatX = StringaFormatX;
            io_FrmPolar.StringaFormatY = StringaFormatY;
            io_FrmPolar.XValMax = XValMax;
            io_FrmPolar.XValMin = XValMin;
            io_FrmPolar.GraGtPolar.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmPolar.ColMax = ColMax;

            io_FrmPolar.DisegnaGrafico(true); io_FrmPolar.Show();
        }

        /// <summary>
        /// Writes the selectivity report that TalvaNor builds for inp_TabY to a "_SELETTIVITA_"
        /// file next to the executable, and shows the report in a text window.
        /// </summary>
        private void W46_PreparaFileSelettivita(double[] inp_TabY)
        {
            string ProsperRid = TalvaNor.RendiProspettoSelettivita(inp_TabY);
            File.WriteAllText(W46C_RendiNomeFileSelett(), ProsperRid);
            GT_Frm_Testo gtfTesto = new GT_Frm_Testo();
            gtfTesto.Text = Title + " Misura di selettività";
            gtfTesto.StartPosition = FormStartPosition.CenterScreen;
            gtfTesto.Testo = ProsperRid;
            gtfTesto.ColoreSfondo = GraGt.OpzGraf.ColSfondo;
            gtfTesto.WindowState = FormWindowState.Maximized;
            gtfTesto.Show();
        }

        /// <summary>
        /// Same naming scheme as the data file, with "_SELETTIVITA_" as the tag.
        /// </summary>
        private string W46C_RendiNomeFileSelett()
        {
            string NomeFileSalvataggio = Application.ExecutablePath;
            string daggiungere = "_SELETTIVITA_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_" + Title.Replace(".", "_");
            daggiungere += ".txt";
            NomeFileSalvataggio = Path.ChangeExtension(NomeFileSalvataggio, null) + daggiungere;
            return NomeFileSalvataggio;
        }

        // *************
        // SUB 9:  *** PRIVATE ***

        private void W90_LeggiTutteTabYeDatiDaFile(string inp_NomeFileDati, bool inp_UsaParametri, ref double[] io_TabY, ref double[] io_TabY_2, ref double[] io_TabY_3, ref double[] io_TabY_4)
        {
            // Reads the whole file as ASCII and fills up to four tables from its "#n#" lines; a
            // table with no lines becomes null. Parameters are applied only when inp_UsaParametri
            // is true, and in that case the comparison extremes are cleared, because the file
            // defines a new main curve.
            StreamReader FsDati = new StreamReader(inp_NomeFileDati, System.Text.Encoding.ASCII);

            string TuttoIlFile = FsDati.ReadToEnd();
            // Lines are split on CRLF, the terminator StreamWriter.WriteLine gives on Windows, or on
            // LF, the one it gives elsewhere.
            String[] RigheSuArray = TuttoIlFile.Split(new string[] { CRLF, "\n" }, StringSplitOptions.None);

            W90A_MettiDatiInTabXXIndicata(RigheSuArray, 1, ref io_TabY);
            W90A_MettiDatiInTabXXIndicata(RigheSuArray, 2, ref io_TabY_2);
            W90A_MettiDatiInTabXXIndicata(RigheSuArray, 3, ref io_TabY_3);
            W90A_MettiDatiInTabXXIndicata(RigheSuArray, 4, ref io_TabY_4);
            if (inp_UsaParametri)
            {
                W90B_ImpostaParametriDaArray(RigheSuArray);
                MOD_EstremiConfronto = new double[0];
            }
        }

        /// <summary>
        /// Collects, in file order, the values of lines that start exactly with "#n#" and whose
        /// rest parses as a number in the current culture. The buffer has one slot per line and is
        /// trimmed to the values found; when none are found the table is set to null, which is how
        /// absent overlays stay null.
        /// </summary>
        private void W90A_MettiDatiInTabXXIndicata(string[] inp_TabRighe, int inp_NumTabOK, ref double[] io_TabOK)
        {
            string confronto = "#" + inp_NumTabOK.ToString("0") + "#";
            io_TabOK = new double[inp_TabRighe.Length];
            int indiceTab = 0;
            for (int i = 0; i < inp_TabRighe.Length; i++)
            {
                // Lines without '#', mostly the parameter lines, are skipped before the
                // three-character prefix test.
                if (inp_TabRighe[i].IndexOf("#") < 0)
                {
                    continue;
                }

                if (inp_TabRighe[i].Substring(0, 3) != confronto)
                {
                    continue;
                }

                string striga = inp_TabRighe[i].Substring(3, inp_TabRighe[i].Length - 3);
                double xDouble;
                if (double.TryParse(striga, out xDouble))
                {
                    // The second parse writes straight into the next slot; the index advances only
                    // for lines that parse.
                    double.TryParse(striga, out io_TabOK[indiceTab++]);
                }
            }

            if (indiceTab > 0)
            {
                io_TabOK = GT_Array.RendiPreserveArrayGenRedim(io_TabOK, indiceTab);
                return;
            }

            io_TabOK = null;
        }

        /// <summary>
        /// Finds the last line that starts with '#', which is the last data line, and reads the
        /// eleven parameter lines after it in the order W13C writes them.
        /// </summary>
        private void W90B_ImpostaParametriDaArray(string[] inp_TabRighe)
        {
            int indiceTab = 0; // Inizia da 0.  Finchè non trova '#'
            for (int nr = 0; nr < inp_TabRighe.Length; nr++)
            {
                if (inp_TabRighe[nr].IndexOf("#") == 0)
                {
                    indiceTab = nr;
                }
            }

            int k = indiceTab + 1;
            Title = inp_TabRighe[k++];
            Text = inp_TabRighe[k++];
            DescrX = inp_TabRighe[k++];
            DescrY = inp_TabRighe[k++];
            StringaFormatX = inp_TabRighe[k++];
            StringaFormatY = inp_TabRighe[k++];
            // A known colour name gives the colour directly; other text gives a colour with alpha
            // 0, and the line is then read as hexadecimal ARGB, the form that ColSfondo.Name has
            // for unnamed colours: "ff336699" gives an opaque colour.
            GraGt.OpzGraf.ColSfondo = Color.FromName(inp_TabRighe[k]);
            Color ColSfondo = GraGt.OpzGraf.ColSfondo;
            if (ColSfondo.A == 0)
            {
                ColSfondo = Color.FromArgb(Convert.ToInt32(inp_TabRighe[k], 16)); GraGt.OpzGraf.ColSfondo = ColSfondo;
            }

            k++;
            // A value that does not parse leaves 0 in the field.
            double.TryParse(inp_TabRighe[k++], out MOD_XValMin);
            double.TryParse(inp_TabRighe[k++], out MOD_XValMax);
            bool legXIsLog; bool legYIsLog;
            // A flag that does not parse is taken as false.
            bool.TryParse(inp_TabRighe[k++], out legXIsLog);
            bool.TryParse(inp_TabRighe[k++], out legYIsLog);
            GraGt.LegXIsLog = legXIsLog;
            GraGt.LegYIsLog = legYIsLog;
        }

        /// <summary>
        /// Makes two tables the same length. A longer second table is cut to the first's length. A
        /// longer first table is cut to the second's length, and XValMax shrinks in proportion so
        /// the remaining points keep their X spacing: X 0..100 with 200 and 150 elements gives
        /// XValMax = 0 + 150·100/200 = 75. When called with ref MOD_TabY, the change applies to
        /// this form's X range.
        /// </summary>
        private void W91_UniformaDueTabelle(ref double[] io_TabUNO, ref double[] io_TabDUE)
        {
            if (io_TabDUE.Length > io_TabUNO.Length)
            {
                io_TabDUE = GT_Array.RendiPreserveArrayGenRedim(io_TabDUE, io_TabUNO.Length); // L'altra riduce se serve, se no fa nulla
            }

            if (io_TabUNO.Length > io_TabDUE.Length)
            {
                XValMax = XValMin + io_TabDUE.Length * (XValMax - XValMin) / io_TabUNO.Length;
                io_TabUNO = GT_Array.RendiPreserveArrayGenRedim(io_TabUNO, io_TabDUE.Length);
            }

            // The other table's max and min widen the Y autoscale (A01), so both curves fit.
            MOD_EstremiConfronto = MOD_EstremiConfronto.Concat(new[] { io_TabDUE.Max(), io_TabDUE.Min() }).ToArray();
        }

        /// <summary>
        /// Removes the first "#…#" segment, both marks included, wherever that exact text appears:
        /// "Errore # Media 1,5 #" becomes "Errore ". Text with fewer than two '#' is returned
        /// unchanged.
        /// </summary>
        private string W92_RendiSenzaParteTraCancelletti(string inp_StrOrig)
        {
            int indice1 = inp_StrOrig.IndexOf("#", 0);
            int indice2 = inp_StrOrig.IndexOf("#", indice1 + 1);
            if (indice1 < 0 || indice2 < 0)
            {
                return inp_StrOrig;
            }

            string daTogliere = inp_StrOrig.Substring(indice1, indice2 - indice1 + 1);
            return inp_StrOrig.Replace(daTogliere, "");
        }

        #region "EVENTI  INTERFACCIA"
        /// <summary>
        /// Closes the derived and polar windows this form opened, so none of them outlive it.
        /// </summary>
        private void FrmGraf_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MOD_FrmAux != null)
            {
                MOD_FrmAux.Close();
                MOD_FrmAux.Dispose();
            }

            if (MOD_FrmGrafPol != null)
            {
                MOD_FrmGrafPol.Close(); MOD_FrmGrafPol.Dispose();
            }
        }

        /// <summary>
        /// Escape undoes one level at a time: it closes the options grid if it is open (the toggle
        /// then applies the edits and redraws), otherwise it clears the selected range and redraws,
        /// and otherwise it closes the form.
        /// </summary>
        private void FrmGraf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (propGridGraf.Visible)
                {
                    MenuStrumentiOpzioniGrafiche_Click(sender, e);
                    return;
                }

                if (IndMediaDa != 0 || IndMediaA != 0)
                {
                    IndMediaDa = 0; IndMediaA = 0;
                    A_DisegnaGrafico();
                    return;
                }

                MenuFileEsci_Click(sender, e);
            }


            // ***  Da qui in poi il resto è disabilitato se la pagina sta facendo il redraw
            if (!IstanzaLibera)
            {
                return;
            }

            // Home and End jump to the start or end of the data, Left and Right pan X by half a
            // window, and Up and Down pan Y by a quarter of its height.
            if (e.KeyCode == Keys.Home)
            {
                W27_SpostaAscisseAUnEstremo(false);
            }

            if (e.KeyCode == Keys.End)
            {
                W27_SpostaAscisseAUnEstremo(true);
            }

            if (e.KeyCode == Keys.Down)
            {
                W26_SpostaOrdinate(-1);
            }

            if (e.KeyCode == Keys.Left)
            {
                W25_SpostaAscisse(-1);
            }

            if (e.KeyCode == Keys.Right)
            {
                W25_SpostaAscisse(1);
            }

            if (e.KeyCode == Keys.Up)
            {
                W26_SpostaOrdinate(1);
            }

            // M switches which end of the range the next click sets; the redraw updates the "Clic
            // imposta" hint in the window text.
            if (e.KeyCode == Keys.M)
            {
                W30_TurnoDiIndMediaDa = !W30_TurnoDiIndMediaDa;
                A_DisegnaGrafico();
            }
        }

        /// <summary>
        /// Saves the table copies used for averaging, binds the options grid to GraGt.OpzGraf so
        /// edits change the engine's options, and saves XEstremiAuto for the zoom reset. With one
        /// element or fewer, only a message is shown in the title and the optional menu items stay
        /// hidden.
        /// </summary>
        private void FrmGraf_Load(object sender, EventArgs e)
        {
            W16_SalvaContenutiTabelle();
            propGridGraf.SelectedObject = GraGt.OpzGraf;    // Collegamento tra opzioni su grafico e dele grad interattive
            propGridGraf.Text = "Ctrl+G quando finito";
            XSaveEstremiAuto = GraGt.OpzGraf.XEstremiAuto; // Da usare alla fine degli zoom
            if (TabY.Length <= 1)
            {
                Text = "*** LA TABELLA CON I DATI E' TROPPO PICCOLA, NON SI PUO' FARE IL GRAFICO ***";
                return;
            }

            if (MostraMenuNormalizz)
            {
                MenuStrumentiNormalizzazione.Visible = true;
            }

            if (MostraMenuSelett)
            {
                MenuStrumentiSelettivita.Visible = true;
            }
        }

        /// <summary>
        /// On every resize, the layout and bitmap are rebuilt and the zoom is reset; the plot is
        /// then redrawn without reloading options.
        /// </summary>
        private void FrmGraf_SizeChanged(object sender, EventArgs e)
        {
            W12_RidimensionaControlli();

            W29_FaiResetDegliZoom();
            A_DisegnaGrafico();
        }

        /// <summary>
        /// Lets the user pick several data files: two or more go to W14, and fewer show an error.
        /// </summary>
        private void MenuFileConfronta_Click(System.Object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Scegli da 2 a 4 file. PRENDE SOLO IL DUT AA DI OGNI FILE.";
            if (ofd.InitialDirectory == null)
            {
                ofd.InitialDirectory = @"C:\";
            }

            ofd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string[] nomeFileDati = ofd.FileNames;
                if (nomeFileDati.Length >= 2)
                {
                    W14_ConfrontaPiuFileDati(nomeFileDati);
                }
                else
                {
                    MessageBox.Show("Devi selezionare da due a quattro file! Di norma dello stesso tipo.", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            ofd.Dispose();
        }

        /// <summary>
        /// Combining requires exactly two files.
        /// </summary>
        private void MenuFileCombinaGrafici_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "SCEGLI DUE FILE. PRENDE SOLO IL DUT AA DI OGNUNO.";
            if (ofd.InitialDirectory == null)
            {
                ofd.InitialDirectory = @"C:\";
            }

            ofd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string[] nomeFileDati = ofd.FileNames;
                if (nomeFileDati.Length == 2)
                {
                    W40_CombinaDueFileDati(nomeFileDati[0], nomeFileDati[1]);
                }
                else
                {
                    MessageBox.Show("Devi selezionare due file! E dello stesso tipo!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            ofd.Dispose();
        }

        /// <summary>
        /// Releases the busy guard, then closes the form.
        /// </summary>
        private void MenuFileEsci_Click(object sender, EventArgs e)
        {
            IstanzaLibera = true;
            Close();
        }

        /// <summary>
        /// Takes a single file, which replaces all four tables and the parameters.
        /// </summary>
        private void MenuFileMostraDati_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.InitialDirectory == null)
            {
                ofd.InitialDirectory = @"C:\";
            }

            ofd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.Multiselect = false;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string[] nomeFileDati = ofd.FileNames;
                if (nomeFileDati.Length == 1)
                {
                    W15_MostraUnFileDati(nomeFileDati[0]);
                }
                else
                {
                    MessageBox.Show("Devi selezionare un solo file!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            ofd.Dispose();
        }

        private void MenuFileSalva_Click(object sender, EventArgs e)
        {
            W11_ScriviFilePngConGrafico();
        }

        private void MenuFileSalvaDati_Click(object sender, EventArgs e)
        {
            W13_ScriviFileTxtConDati();
        }

        private void MenuHelpHelp_Click(object sender, EventArgs e)
        {
            GT_Frm_Testo gtfTesto = new GT_Frm_Testo();
            gtfTesto.StartPosition = FormStartPosition.CenterScreen;
            gtfTesto.WindowState = FormWindowState.Maximized;
            string testo = W33_RendiTestoHelp();
            gtfTesto.Testo = testo;
            gtfTesto.Show();
        }

        /// <summary>
        /// Uses the same delta prompt as the derivative.
        /// </summary>
        private void MenuStrumentiDeltaPC_Click(object sender, EventArgs e)
        {
            int deltaPunti = W32_RendiDeltaPuntiDaUtente();
            W41_MostraGraficoDeltaPercent(TabY, deltaPunti, ref MOD_FrmAux);
        }

        private void MenuStrumentiDerivata_Click(object sender, EventArgs e)
        {
            int deltaPunti = W32_RendiDeltaPuntiDaUtente();
            W31_MostraGraficoDerivata(TabY, deltaPunti, ref MOD_FrmAux);
        }

        private void MenuStrumentiFoto_Click(object sender, EventArgs e)
        {
            W42_CreaFotoConGraficoStatico(TabY, TabY_2, TabY_3, TabY_4, ref MOD_FrmAux);
        }

        private void MenuStrumentiIntegrale_Click(object sender, EventArgs e)
        {
            double costInt = W35_RendiCostanteIntegrazioneDaUtente();
            W34_MostraGraficoIntegrale(TabY, costInt, ref MOD_FrmAux);
        }

        /// <summary>
        /// Refused for titles that already show a deviation-type or from-start quantity. Without a
        /// selected range (start equal to end) the whole table is used; otherwise only elements
        /// Da..A are used, with X limits taken proportionally from those indices and a title giving
        /// their 1-based numbers.
        /// </summary>
        private void MenuStrumentiMediaDaIni_Click(object sender, EventArgs e)
        {
            string upperTitleUp = Title.ToUpper();
            if (upperTitleUp.Contains("ALLAN") || upperTitleUp.Contains("ULT RESET") || Title.Contains("DALL'INIZIO"))
            {
                MessageBox.Show("Per dev. di Allan o medie da inizio o ultimo reset\r\nLA MEDIA DALL'INIZIO NON È AMMESSA", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (IndMediaDa == IndMediaA)
            {
                W37_MostraGraficoMediaDaInizio(XValMin, XValMax, TabY, " - TUTTI GLI ELEMENTI", ref MOD_FrmAux);
            }
            else
            {
                double[] MediaTraP = new double[IndMediaA - IndMediaDa + 1];
                Array.Copy(TabY, IndMediaDa, MediaTraP, 0, MediaTraP.Length);
                string strTitle = string.Format(" - Elementi Da {0:####,###,##0} A {1:####,###,##0}", IndMediaDa + 1, IndMediaA + 1);
                double tabXIniziale = XValMin + IndMediaDa * (XValMax - XValMin) / TabY.Length;
                double tabXFinale = XValMin + IndMediaA * (XValMax - XValMin) / TabY.Length;
                W37_MostraGraficoMediaDaInizio(tabXIniziale, tabXFinale, MediaTraP, strTitle, ref MOD_FrmAux);
            }
        }

        private void MenuStrumentiMediaSmorzata_Click(object sender, EventArgs e)
        {
            int numElem = W39_RendiNumElemDaUtente();
            W38_MostraGraficoMediaSmorzata(TabY, numElem, ref MOD_FrmAux);
        }

        /// <summary>
        /// Passes TabY to GT_DSP_Normalizza, which writes the normalisation file.
        /// </summary>
        private void MenuStrumentiNormalizzazione_Click(System.Object sender, System.EventArgs e)
        {
            GT_DSP_Normalizza.ScriviFilePerNormalizzare(TabY);
        }

        /// <summary>
        /// Toggles the options grid over the whole form. Hiding it gives focus back to the form,
        /// applies the edited initial options and redraws.
        /// </summary>
        private void MenuStrumentiOpzioniGrafiche_Click(System.Object sender, System.EventArgs e)
        {
            propGridGraf.Visible = !propGridGraf.Visible;
            if (propGridGraf.Visible)
            {
                propGridGraf.Enabled = true;
                propGridGraf.Dock = DockStyle.Fill;
                propGridGraf.BringToFront();
            }
            else
            {
                propGridGraf.Enabled = false;
                propGridGraf.Dock = DockStyle.None;
                this.Focus();
                GraGt.RefreshDaOpzioniIniziali();
                A_DisegnaGrafico();
            }

            MenuStrumentiOpzioniGrafiche.Checked = propGridGraf.Visible;
        }

        /// <summary>
        /// The polar diagram is refused when either axis is logarithmic.
        /// </summary>
        private void MenuStrumentiPolare_Click(object sender, EventArgs e)
        {
            if (GraGt.LegXIsLog || GraGt.LegYIsLog)
            {
                MessageBox.Show("Si fa il diagramma polare solo di grafici con scala lineare", "SCALA LOGARITMICA");
                return;
            }

            W45_MostraDiagrammaPolare(TabY, TabY_2, MOD_IndMediaDa, MOD_IndMediaA, ref MOD_FrmGrafPol);
        }

        private void MenuStrumentiSelettivita_Click(System.Object sender, System.EventArgs e)
        {
            W46_PreparaFileSelettivita(TabY);
        }

        /// <summary>
        /// Always reports the whole table. When a range is selected, a second report covers
        /// elements Da..A, with Da passed as the index shift and X limits taken from those indices.
        /// </summary>
        private void MenuStrumentiStatistiche_Click(object sender, EventArgs e)
        {

            // Fa tutti i dati con numero elem gruppo 1
            W36_MostraProspettoStatistiche(XValMin, XValMax, TabY, " - TUTTI GLI ELEMENTI GRUPPO 1");

            // Mostra anche il gruppo selezionato da barra verde
            if (IndMediaDa != IndMediaA)
            {
                double[] MediaTraP = new double[IndMediaA - IndMediaDa + 1];
                Array.Copy(TabY, IndMediaDa, MediaTraP, 0, MediaTraP.Length);
                string strTitle = string.Format(" - Elementi Da {0:####,###,##0} A {1:####,###,##0} GRUPPO 1", IndMediaDa + 1, IndMediaA + 1);
                int shiftIndice = IndMediaDa;
                double tabXIniziale = XValMin + IndMediaDa * (XValMax - XValMin) / TabY.Length;
                double tabXFinale = XValMin + IndMediaA * (XValMax - XValMin) / TabY.Length;
                W36_MostraProspettoStatistiche(tabXIniziale, tabXFinale, MediaTraP, strTitle, shiftIndice);
            }
        }

        /// <summary>
        /// Asks for n and the start, then opens the one-every-n window.
        /// </summary>
        private void MenuStrumentiUnoOgni_Click(object sender, EventArgs e)
        {
            int numDa;
            int numOgni;
            W43_ChiediNOgniNDa(TabY.Length, out numDa, out numOgni);
            W44_MostraGraficoUnoOgniN(TabY, numDa, numOgni, ref MOD_FrmAux);
        }

        /// <summary>
        /// Toggles group versus moving means and recomputes every present table from its saved copy
        /// with the current window size; if no copy has been saved, only the flag changes.
        /// </summary>
        private void MenuVediMedieAGruppi_Click(object sender, EventArgs e)
        {
            W29_FaiResetDegliZoom();
            MenuVediMedieAGruppi.Checked = !MenuVediMedieAGruppi.Checked;
            MediaAGruppi = MenuVediMedieAGruppi.Checked;
            if (MOD_TabSaveTabY == null)
            {
                return;
            }

            TabY = W28_RendiTabMedieMobili(MOD_TabSaveTabY, MOD_NumElemMedMobGru);
            if (TabY_2 != null)
            {
                TabY_2 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_2, MOD_NumElemMedMobGru);
            }

            if (TabY_3 != null)
            {
                TabY_3 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_3, MOD_NumElemMedMobGru);
            }

            if (TabY_4 != null)
            {
                TabY_4 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_4, MOD_NumElemMedMobGru);
            }

            A_DisegnaGrafico();
        }

        /// <summary>
        /// Steps the window 0 → 2 → 4 → 8 …, doubling while it is below Length/4, then back to 0.
        /// For 100 elements the sequence is 2, 4, 8, 16, 32 and then 0, because 32 is not below 25.
        /// Each table is recomputed from its saved copy, never from the table shown.
        /// </summary>
        private void MenuVediMedieMobili_Click(object sender, EventArgs e)
        {
            W29_FaiResetDegliZoom();
            string upperTitleUp = Title.ToUpper();
            if (upperTitleUp.Contains("ALLAN") || upperTitleUp.Contains("ULT RESET") || Title.Contains("DALL'INIZIO"))
            {
                MessageBox.Show("Per dev. di Allan o medie da inizio o ultimo reset\r\nLA MEDIA MOBILE NON È AMMESSA", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MOD_NumElemMedMobGru == 0)
            {
                MOD_NumElemMedMobGru = 2;
            }
            else if (MOD_NumElemMedMobGru < TabY.Length / 4)
            {
                MOD_NumElemMedMobGru = MOD_NumElemMedMobGru * 2;
            }
            else
            {
                MOD_NumElemMedMobGru = 0;
            }

            TabY = W28_RendiTabMedieMobili(MOD_TabSaveTabY, MOD_NumElemMedMobGru);
            if (TabY_2 != null)
            {
                TabY_2 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_2, MOD_NumElemMedMobGru);
            }

            if (TabY_3 != null)
            {
                TabY_3 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_3, MOD_NumElemMedMobGru);
            }

            if (TabY_4 != null)
            {
                TabY_4 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_4, MOD_NumElemMedMobGru);
            }

            A_DisegnaGrafico();
        }

        /// <summary>
        /// Toggles the check mark, inverts the colours and redraws.
        /// </summary>
        private void MenuVediSfondoChiaro_Click(object sender, EventArgs e)
        {
            MenuVediSfondoChiaro.Checked = !MenuVediSfondoChiaro.Checked;
            W17_InvertiColoriSfondo();
            A_DisegnaGrafico();
        }

        private void MenuVediSpessore_Click(object sender, EventArgs e)
        {
            // Cycles the trace width 1 → 2 → 3 → 1; any other value maps into that range, with 0
            // becoming 1.
            GraGt.OpzGraf.SpessoreTracce = (byte)(GraGt.OpzGraf.SpessoreTracce % 3 + 1);
            A_DisegnaGrafico();
        }

        /// <summary>
        /// Halves the X zoom factor around the mouse position. When fewer than 10 points would
        /// remain visible, the zoom is reset instead: with 1000 elements the seventh click gives
        /// 1000/128 ≈ 7.8 and resets. A mouse outside the PictureBox zooms around the left edge.
        /// </summary>
        private void MenuVediZoomAscisse_Click(object sender, EventArgs e)
        {
            MOD_FattZoomAsc /= INCR_DIM_ZOOM;
            if (TabY.Length * MOD_FattZoomAsc < 10)
            {
                MenuVediZoomAscisse.Checked = false;
                GraGt.RefreshDaOpzioniIniziali();
                MOD_FattZoomAsc = 1; MOD_FattZoomOrd = 1;
                A03_DisegnaGraficoCompletoSincrono();
                return;
            }

            GraGt.OpzGraf.XEstremiAuto = true;
            MenuVediZoomAscisse.Checked = true;
            float xMouse = W21_RendiXMouseSuPicBGraf();
            if (xMouse < 0 || xMouse > PicBGraf.Width)
            {
                xMouse = 0;
            }

            W19_PreparaZoomAscisse(xMouse, MOD_FattZoomAsc);

            A03_DisegnaGraficoCompletoSincrono();
        }

        /// <summary>
        /// Only toggles the check mark; MenuVediZoomOrdinate reads it to zoom out instead of in.
        /// </summary>
        private void MenuVediZoomInverti_Click(object sender, EventArgs e)
        {
            MenuVediZoomInverti.Checked = !MenuVediZoomInverti.Checked;
        }

        /// <summary>
        /// Halves the Y factor, or doubles it when Zoom Inverti is checked, and zooms around the
        /// mouse. Leaving the range 0.0001..1000 resets both zooms: starting from 1, the 14th
        /// halving (about 0.00006) or the 10th doubling (1024) resets them.
        /// </summary>
        private void MenuVediZoomOrdinate_Click(object sender, EventArgs e)
        {
            if (MenuVediZoomInverti.Checked == true)
            {
                MOD_FattZoomOrd *= INCR_DIM_ZOOM;
            }
            else
            {
                MOD_FattZoomOrd /= INCR_DIM_ZOOM;
            }

            if (MOD_FattZoomOrd > 0.0001 && MOD_FattZoomOrd < 1000)
            {
                MenuVediZoomOrdinate.Checked = true;
                float yMouse = W22_RendiYMouseSuPicBGraf();
                if (yMouse < 0 || yMouse > PicBGraf.Width)
                {
                    yMouse = 0;
                }

                W23_PreparaZoomOrdinate(yMouse, MOD_FattZoomOrd);
            }
            else
            {
                MenuVediZoomOrdinate.Checked = false;
                GraGt.RefreshDaOpzioniIniziali();
                MOD_FattZoomOrd = 1; MOD_FattZoomAsc = 1;
            }


            A03_DisegnaGraficoCompletoSincrono();
        }

        /// <summary>
        /// Resets both zoom factors and redraws with the initial options reloaded.
        /// </summary>
        private void MenuVediZoomReset_Click(object sender, EventArgs e)
        {
            W29_FaiResetDegliZoom();
            A_DisegnaGrafico(true);
        }

        /// <summary>
        /// Ctrl+Shift+click resets the zoom, Ctrl+click zooms X and Shift+click zooms Y; a plain
        /// click sets one end of the mean range and redraws.
        /// </summary>
        private void PicBGraf_Click(object sender, EventArgs e)
        {
            Microsoft.VisualBasic.Devices.Keyboard tastiera = new Microsoft.VisualBasic.Devices.Keyboard();
            if (tastiera.CtrlKeyDown && tastiera.ShiftKeyDown)
            {
                MenuVediZoomReset_Click(sender, e);
                return;
            }

            if (tastiera.CtrlKeyDown)
            {
                MenuVediZoomAscisse_Click(sender, e);
                return;
            }

            if (tastiera.ShiftKeyDown)
            {
                MenuVediZoomOrdinate_Click(sender, e);
                return;
            }

            float xMouse = W21_RendiXMouseSuPicBGraf();
            W30_SetIndiciMedieDaClicMouse(xMouse);
            A_DisegnaGrafico();
        }

        /// <summary>
        /// Forwards to the throttled tooltip update in W20.
        /// </summary>
        private void PicBGraf_MouseMove(Object sender, MouseEventArgs e)
        {
            W20_MostraDatiSorvolatiDaMouse(sender, e);
        }
        #endregion

    }
}
