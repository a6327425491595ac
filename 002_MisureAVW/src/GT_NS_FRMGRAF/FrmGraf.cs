/*
 * Plots one primary Y table and up to three overlay tables over the X range XValMin..XValMax. It
 * draws through a GT_GRAF object into an off-screen bitmap that the picture box shows. Callers
 * fill the public properties (TabY at least, before the form loads) and call DisegnaGrafico, which
 * goes through A_DisegnaGrafico: that method uses IstanzaLibera as a busy flag, writes the mean
 * between two clicked indices into caption and Title, marks those indices, then draws the primary
 * curve and the overlays in one pass or as separate UI-thread tasks. Keys, clicks and menu items
 * change zoom, pan and moving or group averages, which are recomputed from copies saved by W17.
 * Tool items open one auxiliary FrmGraf at a time, closed when replaced or when this form closes.
 * Data files hold one "#n#value" line per point for tables 1 to 4, followed by eleven parameter
 * lines; W13 writes them and W90 reads them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;

using BRIDAVAN;
using Microsoft.VisualBasic;


using ALRALIA;
using ZALDAVAN;
using GT_NS_MAT;
using PrinoVel;

namespace GT_NS_FRMGRAF
{
    //==========================================================
    public class FrmGraf : Form
    {
        //==========================================================
        // VARIABILI E PROPRIETÀ

        const string CRLF = "\r\n";
        /// <summary>
        /// Equals the number of parameter lines that W13C_AccodaParametri appends after the data
        /// rows and that W90B_ImpostaParametriDaArray reads back in the same order.
        /// </summary>
        const int NUM_PARAM_IN_FILE_DATI = 11;

        /// <summary>
        /// Step of every zoom click: zoom factors are divided or multiplied by it.
        /// W25_SpostaAscisse also divides the visible width by it, so a pan moves half a screen.
        /// </summary>
        readonly double INCR_DIM_ZOOM = 2;
        /// <summary>
        /// Off-screen image that all drawing goes into. W12_RidimensionaControlli recreates it,
        /// together with MOD_Graphics, at the picture box size whenever the window is resized.
        /// </summary>
        System.Drawing.Bitmap MOD_Bmp;
        System.Drawing.Color MOD_ColMax = Color.Black;
        System.Drawing.Graphics MOD_Graphics;
        /// <summary>
        /// Offered as the default in W32_RendiDeltaPuntiDaUtente; the value the user types is
        /// returned to the caller and is not written back here.
        /// </summary>
        int MOD_DeltaPuntiDerivata = 1;
        /// <summary>
        /// Single slot shared by every tool window (derivative, integral, delta percent, copy,
        /// averages, one-every-n). Each tool closes and disposes whatever the slot holds before
        /// creating its own window, so opening one tool window replaces the previous one.
        /// </summary>
        FrmGraf MOD_FrmAux;
        /// <summary>
        /// Same closing-and-replacing scheme as MOD_FrmAux, but kept apart so the polar window can
        /// stay open next to a tool window.
        /// </summary>
        BRIDAVAN.FrmGrafPolar MOD_FrmGrafPol;
        /// <summary>
        /// 1 means the full X range. Each Ctrl+click halves it; W29_FaiResetDegliZoom sets it back
        /// to 1.
        /// </summary>
        double MOD_FattZoomAsc = 1;
        /// <summary>
        /// 1 means the initial Y range. It is halved or doubled per Shift+click and kept within
        /// (0.0001, 1000) by MenuVediZoomOrdinate_Click.
        /// </summary>
        double MOD_FattZoomOrd = 1;
        /// <summary>
        /// Holds the drawing options (OpzGraf) and the current scale (XRel*, YValMin/Max, steps)
        /// that zoom and pan change between draws.
        /// </summary>
        ZALDAVAN.GT_GRAF MOD_GraGt = new GT_GRAF();
        /// <summary>
        /// Busy flag for drawing. A_DisegnaGrafico sets it false, and A02 or A03 set it true again
        /// only after the last overlay is drawn. While it is false, DisegnaGrafico drops the
        /// request and reports it through A00.
        /// </summary>
        bool MOD_IstanzaLibera = true;
        /// <summary>
        /// Default offered by W39_RendiNumElemDaUtente; as with DeltaPuntiDerivata, the value typed
        /// by the user is not stored back.
        /// </summary>
        int MOD_NumElemMediaSmorzata = 10;
        string MOD_StringaFormatX = "";
        string MOD_StringaFormatY = "";
        string MOD_Title = "";
        /// <summary>
        /// Width handed to GraGt.WidthLegY in A01_ImpostaOpzioniGrafiche each time the options are
        /// rebuilt.
        /// </summary>
        float MOD_WidthLegYFrm = 90;
        /// <summary>
        /// Copy of GraGt.OpzGraf.XEstremiAuto taken at Load. Panning and X zoom overwrite the
        /// option, and W29_FaiResetDegliZoom restores it from here.
        /// </summary>
        bool MOD_XSaveEstremiAuto = true;

        /// <summary>
        /// When true, A04 and A05 ignore the clicked indices, so neither the mean nor the markers
        /// appear.
        /// </summary>
        Boolean MOD_BloccaMedieDaA;
        Double MOD_CostanteIntegrazione;
        String MOD_DescrX;
        String MOD_DescrY;
        /// <summary>
        /// Picks A02 (drawing steps queued as separate UI-thread tasks) or A03 (all drawing in one
        /// call) in A_DisegnaGrafico.
        /// </summary>
        Boolean MOD_EseguiAsincrono;
        /// <summary>
        /// Switches W28_RendiTabMedieMobili between group means and moving means, and the wording
        /// written into the caption and Title.
        /// </summary>
        Boolean MOD_MediaAGruppi;
        /// <summary>
        /// Read only at Load, where it makes the otherwise hidden normalisation menu item visible.
        /// </summary>
        bool MOD_MostraMenuNormalizz;
        bool MOD_MostraMenuSelett;
        /// <summary>
        /// Primary table. W14, W15 and W90 pass this field by ref, which skips the TabY setter; in
        /// those paths the comparison extremes are reset inside W90 instead.
        /// </summary>
        Double[] MOD_TabY;
        // Max and min of the tables compared with TabY (W91): they widen its Y scale so all curves fit.
        Double[] MOD_EstremiConfronto = new Double[0];
        /// <summary>
        /// Overlay tables; null means the overlay is absent, and every drawing, saving and
        /// averaging step checks for that.
        /// </summary>
        Double[] MOD_TabY_2;
        Double[] MOD_TabY_3;
        Double[] MOD_TabY_4;
        /// <summary>
        /// With XValMin, maps point index i to X as i*(XValMax-XValMin)/(Length-1) in A04 and W30,
        /// so the first and last points sit at the two ends.
        /// </summary>
        Double MOD_XValMax;
        Double MOD_XValMin;
        /// <summary>
        /// When true, A03 scales TabY_2 to its own min and max while drawing it, then restores the
        /// primary scale.
        /// </summary>
        Boolean MOD_YValMinMaxDaTabY_2;
        /// <summary>
        /// Together with MOD_IndMediaDa, delimits the clicked span, both ends inclusive. Both equal
        /// to 0 means no selection; W30 keeps Da &lt;= A.
        /// </summary>
        int MOD_IndMediaA;
        int MOD_IndMediaDa;
        /// <summary>
        /// Window size of the current moving or group average; 0 shows the raw data.
        /// MenuVediMedieMobili_Click cycles it 0, 2, 4, 8 and so on.
        /// </summary>
        int MOD_NumElemMedMobGru;
        /// <summary>
        /// Copies of the tables as loaded. Averages are always computed from them, so changing the
        /// window size never averages an already averaged table.
        /// </summary>
        Double[] MOD_TabSaveTabY;
        Double[] MOD_TabSaveTabY_2;
        Double[] MOD_TabSaveTabY_3;
        Double[] MOD_TabSaveTabY_4;
        /// <summary>
        /// True when the next click on the plot sets the start index, false when it sets the end
        /// index; the M key toggles it.
        /// </summary>
        bool W30_TurnoDiIndMediaDa;

        public Boolean BloccaMedieDaA
        {
            get { return MOD_BloccaMedieDaA; }
            set { MOD_BloccaMedieDaA = value; }
        }
        public Color ColMax
        {
            get { return MOD_ColMax; }
            set { MOD_ColMax = value; }
        }
        public Double CostanteIntegrazione
        {
            get { return MOD_CostanteIntegrazione; }
            set { MOD_CostanteIntegrazione = value; }
        }
        public int DeltaPuntiDerivata
        {
            get { return MOD_DeltaPuntiDerivata; }
            set { MOD_DeltaPuntiDerivata = value; }
        }
        public String DescrX
        {
            get { return MOD_DescrX; }
            set { MOD_DescrX = value; }
        }
        public String DescrY
        {
            get { return MOD_DescrY; }
            set { MOD_DescrY = value; }
        }
        public Boolean EseguiAsincrono
        {
            get { return MOD_EseguiAsincrono; }
            set { MOD_EseguiAsincrono = value; }
        }
        public double FattZoomAsc
        {
            get { return MOD_FattZoomAsc; }
            set { MOD_FattZoomAsc = value; }
        }
        public double FattZoomOrd
        {
            get { return MOD_FattZoomOrd; }
            set { MOD_FattZoomOrd = value; }
        }
        /// <summary>
        /// Internal so that the tool methods can reach the GT_GRAF of the child FrmGraf they create
        /// and copy the background colour into it.
        /// </summary>
        internal GT_GRAF GraGt
        {
            get { return MOD_GraGt; }
            set { MOD_GraGt = value; }
        }
        public Boolean IstanzaLibera
        {
            get { return MOD_IstanzaLibera; }
            set { MOD_IstanzaLibera = value; }
        }
        public Boolean MediaAGruppi
        {
            get { return MOD_MediaAGruppi; }
            set { MOD_MediaAGruppi = value; }
        }
        public bool MostraMenuNormalizz
        {
            get { return MOD_MostraMenuNormalizz; }
            set { MOD_MostraMenuNormalizz = value; }
        }
        public bool MostraMenuSelett
        {
            get { return MOD_MostraMenuSelett; }
            set { MOD_MostraMenuSelett = value; }
        }

        public int NumElemMediaSmorzata
        {
            get { return MOD_NumElemMediaSmorzata; }
            set { MOD_NumElemMediaSmorzata = value; }
        }
        public String StringaFormatX
        {
            get { return MOD_StringaFormatX; }
            set { MOD_StringaFormatX = value; }
        }
        public String StringaFormatY
        {
            get { return MOD_StringaFormatY; }
            set { MOD_StringaFormatY = value; }
        }
        public Double[] TabY
        {
            get { return MOD_TabY; }
            // Replacing the primary table clears the extremes that W91 gathered from compared
            // tables, so the next A01 scales Y on the new table alone.
            set { MOD_TabY = value; MOD_EstremiConfronto = new Double[0]; }
        }
        public Double[] TabY_2
        {
            get { return MOD_TabY_2; }
            set { MOD_TabY_2 = value; }
        }
        public Double[] TabY_3
        {
            get { return MOD_TabY_3; }
            set { MOD_TabY_3 = value; }
        }
        public Double[] TabY_4
        {
            get { return MOD_TabY_4; }
            set { MOD_TabY_4 = value; }
        }
        public String Title
        {
            get { return MOD_Title; }
            set { MOD_Title = value; }
        }
        public float WidthLegYFrm
        {
            get { return MOD_WidthLegYFrm; }
            set { MOD_WidthLegYFrm = value; }
        }
        public Double XValMax
        {
            get { return MOD_XValMax; }
            set { MOD_XValMax = value; }
        }

        public double XValMin
        {
            get { return MOD_XValMin; }
            set { MOD_XValMin = value; }
        }

        public Boolean YValMinMaxDaTabY_2
        {
            get { return MOD_YValMinMaxDaTabY_2; }
            set { MOD_YValMinMaxDaTabY_2 = value; }
        }

        int IndMediaA
        {
            get { return MOD_IndMediaA; }
            set { MOD_IndMediaA = value; }
        }
        int IndMediaDa
        {
            get { return MOD_IndMediaDa; }
            set { MOD_IndMediaDa = value; }
        }
        private bool XSaveEstremiAuto
        {
            get { return MOD_XSaveEstremiAuto; }
            set { MOD_XSaveEstremiAuto = value; }
        }
        //==========================================================
        private static Stopwatch MOD_sWatch = new Stopwatch();
        /// <summary>
        /// Static, so the count and sum behind the average printed by W06 cover every FrmGraf in
        /// the process, not just this window.
        /// </summary>
        private static int MOD_W06_NumMis = 0;
        private static double MOD_W06_Somma = 0;
        //==========================================================
        // INIZIALIZZAZIONE MAIN  
        public FrmGraf()
        {
            // The picture box gets its designer size here, so the bitmap and its Graphics can only
            // be created after this call.
            InitializeComponent();
            MOD_Bmp = null;
            // The bitmap matches the picture box pixel size (800x404 from the designer) until the
            // first resize replaces it.
            MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
            MOD_Graphics = System.Drawing.Graphics.FromImage(MOD_Bmp);
        }
        //==========================================================
        // METODI BAM
        public void DisegnaGrafico(Boolean inp_RifaiExNovo = false)
        {
            // Nothing is drawn while the window is minimized.
            if (this.WindowState == FormWindowState.Minimized) return;
            // A request that arrives while a draw is still running is dropped, not queued; A00
            // only reports it.
            if (!IstanzaLibera)
            {
                A00_SegnalaIstanzaOccupata();
                return;
            }

            A_DisegnaGrafico(inp_RifaiExNovo);
        }
        //==========================================================
        private void A_DisegnaGrafico(Boolean inp_RifaiExNovo = false)
        {
            // Checked again because key and menu handlers call this method directly, bypassing
            // DisegnaGrafico; here a busy instance just returns without any report.
            if (!IstanzaLibera) return;
            IstanzaLibera = false;

            // Runs before A01 because it rewrites Title with the mean, and A01 copies Title into
            // the drawn title.
            A05_MostraMediaTraClicDelMouse();

            // Only a full rebuild resets GraGt from the initial options. Otherwise the current
            // zoom and pan, which live in GraGt, are kept.
            if (inp_RifaiExNovo) A01_ImpostaOpzioniGrafiche();
            // Updates the two vertical markers before the curves are drawn, so they show up in
            // this draw.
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
        //==========================================================
        DateTime MOD_A00_UltimaSegnalazione = new DateTime(2000,01,01,0,0,0);
        int MOD_A00_NumSegnalFatte = 0;

        /// <summary>
        /// Each call writes a trace line. A message box appears only from the second call onward,
        /// and at most once every 120 seconds: the first call returns after the trace, and the
        /// second passes the time test because the initial timestamp lies far in the past.
        /// </summary>
        private async void A00_SegnalaIstanzaOccupata()
        {
            // stampa su Trace e analizza params 
            MOD_A00_NumSegnalFatte++;
            Trace.WriteLine("*** LenBuffer piccola o SR grande o troppi grafici agg.cont. Segn. "
                                    +  MOD_A00_NumSegnalFatte.ToString("###,###,##0") + " in " + Title);
            // Example: signals at 0 s (count 1, no box), 10 s (box), 60 s (no box), 140 s (box).
            if (  (DateTime.Now.Subtract(MOD_A00_UltimaSegnalazione).TotalSeconds < 120)
                  ||
                  (MOD_A00_NumSegnalFatte == 1) ) return;
            MOD_A00_UltimaSegnalazione = DateTime.Now;

            // stampa su grafico e messaggi
            var mess = "";
            mess += "Forse lenbuffer è troppo piccola " +
                        "o sample rate è troppo grande " +
                        "o ci sono troppi grafici aggiornati continuamente " +
                        "(oscilloscopio, errore, errore da ult.reset)." + CRLF;
            mess += "Segnalazioni fatte " + MOD_A00_NumSegnalFatte.ToString("###,###,###,##0") + CRLF + CRLF;
            mess += "Se il disegno è fluido, non fare niente." + CRLF;
            mess += "Se il disegno è a scatti:" + CRLF;
            mess += "- chiudi qualche grafico o riducilo a icona;" + CRLF;
            mess += "- aumenta LenBuffer, evitando 1024 o 2048;" + CRLF;
            mess += "- riduci il sample rate (SR nominale)." + CRLF;

            // The box is shown from a thread-pool task, so the drawing that triggered the signal
            // is not held up waiting for OK.
            await Task.Run(() =>
            {
                MessageBox.Show(mess, Title + " - LEGGI E PROVVEDI ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        //==========================================================
        private void A01_ImpostaOpzioniGrafiche()
        {
            // Copies the form properties into GraGt.OpzGraf and then rebuilds the scale from them;
            // it runs only when A_DisegnaGrafico is asked to redo from scratch.
            GraGt.OpzGraf.ColMax = ColMax;
            GraGt.OpzGraf.NoteRight = DescrX;
            GraGt.OpzGraf.TitleLeft = DescrY;
            GraGt.OpzGraf.TitleCenter = Title;

            GraGt.OpzGraf.XValMinIniziale = XValMin;
            GraGt.OpzGraf.XValMaxIniziale = XValMax;
            // Y extremes come from TabY together with the max and min stored by W91 for compared
            // tables. Example: TabY spans 0..5 and W91 stored {8, -1}, so Y runs from -1 to 8.
            // TabY must not be null, because Concat and Max throw in that case.
            GraGt.OpzGraf.YValMaxIniziale = TabY.Concat(MOD_EstremiConfronto).Max();
            GraGt.OpzGraf.YValMinIniziale = TabY.Concat(MOD_EstremiConfronto).Min();

            GraGt.StringaFormatX = StringaFormatX;
            GraGt.StringaFormatY = StringaFormatY;

            GraGt.WidthLegY = WidthLegYFrm;

            // Must come last so the scale is recomputed from all the values set above.
            GraGt.RefreshDaOpzioniIniziali();
        }
        //==========================================================
        private async void A02_DisegnaGraficoCompletoAsync()
        {
            // per convenzione disegno sempre il grafico primario qui
            var schedUI = TaskScheduler.FromCurrentSynchronizationContext();
            // A02 queues each drawing step on the UI thread's scheduler and awaits it, so input is
            // processed between the primary curve and each overlay. It must start on the UI
            // thread, where FromCurrentSynchronizationContext finds a context.
            await Task.Factory.StartNew(() =>
            {
                AW01_DisegnaGraficoCompletoSincrono();
            }, CancellationToken.None, TaskCreationOptions.None, schedUI);

            // ci sono molti elementi, disegna un grafico sovrapposto in un passo separato
            int saveNumColoreSovrappForzato = GraGt.NumColoreSovrappForzato;
            int cumColSovrForz = GraGt.NumColoreSovrappForzato;
            if (TabY_2 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Factory.StartNew(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_2);
                }, CancellationToken.None, TaskCreationOptions.None, schedUI);
            }
            if (TabY_3 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Factory.StartNew(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_3);
                }, CancellationToken.None, TaskCreationOptions.None, schedUI);
            }
            if (TabY_4 != null)
            {
                GraGt.NumColoreSovrappForzato = ++cumColSovrForz;
                await Task.Factory.StartNew(() =>
                {
                    AW02SovrapponiGraficoSincrono(TabY_4);
                }, CancellationToken.None, TaskCreationOptions.None, schedUI);
            }
            // Put back so later draws, including A03, start from the original forced colour.
            GraGt.NumColoreSovrappForzato = saveNumColoreSovrappForzato;


            // Released only after the last await, so requests made while the tasks run are refused
            // through A00.
            IstanzaLibera = true;
        }
        //==========================================================
        private void A03_DisegnaGraficoCompletoSincrono() // tutto FIX, non riduce mai il max impostato sulla curva 1
        {
            // per convenzione disegno sempre il grafico primario qui
            AW01_DisegnaGraficoCompletoSincrono();

            // ci sono pochi elementi, disegna un grafico sovrapposto in questo thread, nell'area grafica
            if (TabY_2 != null)
            {
                // The Y scale is saved because YValMinMaxDaTabY_2 may replace it for TabY_2 alone.
                // Restoring it keeps TabY_3, TabY_4 and the next draw on the primary scale.
                var saveMax = GraGt.YValMax;
                var saveMin = GraGt.YValMin;

                if (YValMinMaxDaTabY_2)
                {
                    GraGt.YValMax = TabY_2.Max();
                    GraGt.YValMin = TabY_2.Min();
                }

                // Fixed colour numbers 1, 3 and 4 here, unlike the running count in A02.
                GraGt.NumColoreSovrappForzato = 1;
                AW02SovrapponiGraficoSincrono(TabY_2);

                GraGt.YValMax = saveMax;
                GraGt.YValMin = saveMin;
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

            // In this path the flag is released at once, because every step above ran
            // synchronously.
            IstanzaLibera = true;
        }
        //==========================================================
        private void A04_EvidenziaEstremiXPerMedie()
        {
            // With no selection, or when selection is blocked, both marker slots (0 and 1) are
            // prepared with zero width, which removes any marker from an earlier selection.
            if (BloccaMedieDaA || ((IndMediaDa == 0) && (IndMediaA == 0)))
            {
                // nessun intervallo di indici, disegna aree vunote 1 e 2
                MOD_GraGt.PreparaAreaDaEvidVert(0, 0, 0);
                MOD_GraGt.PreparaAreaDaEvidVert(0, 0, 1);
                return;
            }


            // X da
            double valXDa = (XValMax - XValMin) * IndMediaDa / (TabY.Length - 1);
            // Marker width is about four pixels of X at the current zoom. Example: range 10,
            // picture 800 px wide, zoom 1 gives 0.05; zoom 0.5 gives 0.025, so the marker keeps
            // roughly the same screen width.
            double areaEvidZero = 4 * MOD_FattZoomAsc * (XValMax - XValMin) / PicBGraf.Width;
            // The last argument picks the slot: 0 holds the start marker and 1 the end marker,
            // each overwritten on every draw.
            MOD_GraGt.PreparaAreaDaEvidVert(valXDa, areaEvidZero, 0);

            // X a
            double valXA = (XValMax - XValMin) * IndMediaA / (TabY.Length - 1);
            MOD_GraGt.PreparaAreaDaEvidVert(valXA, areaEvidZero, 1);
        }
        /// <summary>
        /// Writes the mean of TabY over the selected indices into the caption and the Title,
        /// between '#' marks. It does nothing when selection is blocked, when there is no
        /// selection, or when IndMediaA no longer fits TabY (for example after a group average
        /// shortened the table).
        /// </summary>
        private void A05_MostraMediaTraClicDelMouse()
        {
            // ci vuole il caso sotto altrimenti ci sono errori di IndiceFuoriDalTabArray
            if ( BloccaMedieDaA || (((IndMediaDa == 0) && (IndMediaA == 0))) || (IndMediaA >=TabY.Length)) return;

            // imposta il testo della media tra i due indici
            double mediaDa = A05A_RendiMediaTraIndiciDaA(TabY, IndMediaDa, IndMediaA);

            // cambia text del form - togliendo prima il precendente YParam finale se c'è
            String str = this.Text;
            // Removes the section appended by an earlier call. Everything from the space before
            // the first '#' onward is cut, so "Rumore # Media ... #" becomes "Rumore". A caption
            // that starts with '#' (index 0) is left whole.
            int ind = str.IndexOf("#");
            if (ind > 0)
            {
                str = str.Substring(0, ind - 1);
            }
            // Tells the user which index the next click will set, following W30_TurnoDiIndMediaDa.
            var c = (W30_TurnoDiIndMediaDa) ? "Da" : "A";
            str = str + String.Format(" # Media Da-A  {0:###,###,##0.000 000}  Clic imposta {1} (M cambia)", mediaDa, c);
            // The current averaging window, when one is active, is added so the user knows the
            // mean is taken over averaged data.
            if (MOD_NumElemMedMobGru > 0)
            {
                if (MediaAGruppi) str = str + String.Format(" - Media Gruppi {0:###,##0}", MOD_NumElemMedMobGru);
                else str = str + String.Format(" - Media Mobile {0:###,##0}", MOD_NumElemMedMobGru);
            } 
            // The closing '#' lets W92_RendiSenzaParteTraCancelletti and the next call find and
            // strip the whole section.
            this.Text = str + " #";

            // cambia Title del form
            str = Title;
            ind = str.IndexOf("#");
            if (ind > 0)
            {
                str = str.Substring(0, ind - 1);
            }
            str = str + String.Format(" # Media Da-A  {0:###,###,##0.000 000}", mediaDa);
            if (MOD_NumElemMedMobGru > 0)
            {
                if (MediaAGruppi) str = str + String.Format(" # Media Gruppi {0:###,##0}", MOD_NumElemMedMobGru);
                else str = str + String.Format(" # Media Mobile {0:###,##0}", MOD_NumElemMedMobGru);
            }
            // The Title carries the mean as well, so it reaches the drawn title (through A01), the
            // statistics window and the saved file names.
            Title = str + " #";
        }
        /// <summary>
        /// Plain mean over the inclusive span. Example: indices 2..4 of {1,2,3,4,5} give (3+4+5)/3
        /// = 4. It needs inp_IndDa &lt;= inp_IndA, both within the table, which W30 and the check
        /// in A05 provide.
        /// </summary>
        private Double A05A_RendiMediaTraIndiciDaA(Double[] inp_TabY, int inp_IndDa, int inp_IndA)
        {
            Double cum = 0.0;
            for (int i = inp_IndDa; i <= inp_IndA; i++)
            {
                cum += inp_TabY[i];
            }
            return cum / (inp_IndA - inp_IndDa + 1);
        }
        //==========================================================
        private void AW01_DisegnaGraficoCompletoSincrono()
        {
            try
            {
                // Draws into MOD_Graphics, that is into MOD_Bmp. Reassigning the bitmap to the
                // picture box is what puts the new drawing on screen.
                GraGt.DisegnaGraficoCompleto(TabY, MOD_Graphics, null);
                PicBGraf.Image = MOD_Bmp;
            }
            catch (Exception ex) // genera eccezioni se le tabelle sono vuote o null
            {
                // Exceptions are only traced. The caller therefore goes on with the overlays and
                // still releases IstanzaLibera, and the picture keeps its last good image.
                Trace.WriteLine("AW01_DisegnaGraficoCompletoSincrono, eccezione: " + ex.Message);
            }


        }
        //==========================================================
        private void AW02SovrapponiGraficoSincrono(Double[] inp_TabY)
        {
            try
            {
                // Overlays are drawn over the primary drawing in the same bitmap, so they must
                // follow AW01 within the same draw.
                GraGt.DisegnaGraficoSovrapposto(inp_TabY, MOD_Graphics, null);
                PicBGraf.Image = MOD_Bmp;
            }
            catch (Exception ex) // genera eccezioni se le tabelle sono vuote o null
            {
                Trace.WriteLine("AW02SovrapponiGraficoSincrono, eccezione: " + ex.Message);
            }
        }
        //==========================================================
        private void W01MostraMessaggio(String inpMessage)
        {
            // Writes program name, company and message into the caption; W06 uses it to show
            // timings.
            String mess = Application.ProductName + ", by " + Application.CompanyName + " - ";
            mess = mess + inpMessage + CRLF;
            this.Text = mess + CRLF;
        }
        //==========================================================
        static private void W05AvviaTimer()
        {
            // Static stopwatch shared by all instances; W05 starts a measurement and W06 ends it.
            MOD_sWatch.Restart();
        }
        //==========================================================
        private void W06MostraDurataDaTimer(String inpMessage, double inpMultiplier = 1.0)
        {
            MOD_sWatch.Stop();
            // Elapsed ticks (minus one) turned into milliseconds, then scaled by the caller's
            // multiplier. Example: 2,000,001 ticks at 10,000,000 ticks per second gives 200 ms.
            double multiplier = 1000.0d * (MOD_sWatch.ElapsedTicks - 1) / Stopwatch.Frequency;
            multiplier = multiplier * inpMultiplier;
            // Running count and sum across every measurement since the process started, giving the
            // average printed next to the single value.
            MOD_W06_NumMis++;
            MOD_W06_Somma += multiplier;
            var mediaDaStart = MOD_W06_Somma / MOD_W06_NumMis;
            String mess = String.Format("{0:###,###,##0.00} ms - media: {1:###,###,##0.000} ms / {2:###,###,##0} cicli",
                                         multiplier,
                                         mediaDaStart,
                                         MOD_W06_NumMis);
            W01MostraMessaggio(inpMessage + mess);
        }
        //==========================================================
        private void W11_ScriviFilePngConGrafico()
        {
            // Saves the image currently shown by the picture box, so a graph must already have
            // been drawn. FileMode.Create overwrites a file of the same name.
            FileStream fs = new FileStream(W11A_RendiNomeFilePng(), FileMode.Create);

            PicBGraf.Image.Save(fs, System.Drawing.Imaging.ImageFormat.Png);

            // Close flushes the PNG bytes to disk before the stream is released.
            fs.Close();
            fs.Dispose();
        }
        private string W11A_RendiNomeFilePng()
        {
            // The file sits next to the executable, named after it with its extension removed.
            String nomeFile = Application.ExecutablePath;
            // The file name is the executable path with its extension replaced by a timestamp and the
            // title. Dots become underscores so that they do not look like extensions.
            var charsToReplace = Title.Replace(".", "_").TrimEnd();
            var datetime = DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff");
            charsToReplace = "_" + datetime + "_" + charsToReplace + ".png";
            // Example: "Prog.exe" and title "V 1.2" give "Prog_<timestamp>_V 1_2.png" in the same
            // folder.
            nomeFile = Path.ChangeExtension(nomeFile, null) + charsToReplace;
            return nomeFile;

        }
        //==========================================================
        private void W12_RidimensionaControlli()
        {
            // Lays the picture box out between menu and status strip, and makes a new bitmap at
            // the new size.
            if (this.WindowState == FormWindowState.Minimized) return;

            // Enforces a minimum window size of 600x400.
            if (this.Height < 400) this.Height = 400;
            if (this.Width < 600) this.Width = 600;
            PicBGraf.Left = 0;
            // The picture box starts at x = 0. W21_RendiXMouseSuPicBGraf depends on this, because
            // it measures the mouse from the form's left edge.
            PicBGraf.Width = this.Size.Width - this.DefaultMargin.Size.Width;
            PicBGraf.Top = MenuStripGraf.Height;
            // Height left over after menu strip and status strip.
            PicBGraf.Height = (this.ClientSize.Height - MenuStripGraf.Height - staStrip.Height) - MenuStripGraf.Top;

            // A new bitmap of the new size replaces the old one, so later draws fill the resized
            // picture box; the old image is not rescaled.
            if ((MOD_Bmp != null) && (PicBGraf.Visible))
            {
                MOD_Bmp = null;
                MOD_Bmp = new Bitmap(PicBGraf.Width, PicBGraf.Height);
                MOD_Graphics = System.Drawing.Graphics.FromImage(MOD_Bmp);
            }
        }
        //==========================================================
        private void W13_ScriviFileTxtConDati()
        {
            // Writes a text file that W90 can read back: the value lines of every table present,
            // then the eleven parameter lines. FileMode.Create overwrites.
            FileStream fs = new FileStream(W13A_RendiNomeFileDati(), FileMode.Create);
            StreamWriter FsDati = new StreamWriter(fs, Encoding.ASCII);

            // TabY is always written, and it must not be null. Overlays are written only when
            // present, each with its own tag number.
            W13B_SalvaUnaTabY_XXSuFile(1, TabY, ref FsDati);
            if (TabY_2 != null) { W13B_SalvaUnaTabY_XXSuFile(2, TabY_2, ref FsDati); }
            if (TabY_3 != null) { W13B_SalvaUnaTabY_XXSuFile(3, TabY_3, ref FsDati); }
            if (TabY_4 != null) { W13B_SalvaUnaTabY_XXSuFile(4, TabY_4, ref FsDati); }

            // Parameters go after all value lines, because W90B finds them as the lines following
            // the last one that starts with '#'.
            W13C_AccodaParametri(ref FsDati);

            // Close flushes the writer and its underlying stream.
            FsDati.Close();
            FsDati.Dispose();
        }
        //==========================================================
        private string W13A_RendiNomeFileDati()
        {
            String nomeFile = Application.ExecutablePath;
            // Same naming scheme as the PNG, with "_DATI_" added. W36 swaps that marker for
            // "_STAT_" to name the statistics file, and W14A1 compares the last part after '_'
            // (the title).
            var charsToReplace = "_DATI_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") + "_" + Title.Replace(".", "_") + ".txt";
            nomeFile = Path.ChangeExtension(nomeFile, null) + charsToReplace;
            return nomeFile;
        }
        //==========================================================
        private void W13B_SalvaUnaTabY_XXSuFile(int inp_NumTab, Double[] inp_TabXX, ref StreamWriter io_FsDati)
        {
            // One line per value, in table order, so W90A rebuilds the same order.
            for (int i = 0; i < inp_TabXX.Length; i++)
            {
                var x = inp_TabXX[i];
                // Example: table 2, value 3.5 gives "#2#3.5" with a '.' decimal separator.
                // ToString here and TryParse in W90A both use the current culture, so a file reads
                // back correctly under the culture it was written in. The tag is exactly three
                // characters for tables 1 to 4, which W90A relies on.
                io_FsDati.WriteLine("#" + inp_NumTab.ToString() + "#" + x.ToString());
            }
        }
        //==========================================================
        private void W13C_AccodaParametri(ref StreamWriter io_FsDati)
        {
            // Order must match W90B_ImpostaParametriDaArray line for line. The caption is saved
            // with its '#' mean section.
            io_FsDati.WriteLine(Title);
            io_FsDati.WriteLine(this.Text);
            io_FsDati.WriteLine(DescrX);
            io_FsDati.WriteLine(DescrY);
            io_FsDati.WriteLine(StringaFormatX);
            io_FsDati.WriteLine(StringaFormatY);
            // Color.Name gives the name of a named colour and an ARGB hex string otherwise; W90B
            // handles both forms.
            io_FsDati.WriteLine(GraGt.OpzGraf.ColSfondo.Name);
            // Culture-dependent text, parsed back by Double.TryParse under the current culture.
            io_FsDati.WriteLine(XValMin.ToString());
            io_FsDati.WriteLine(XValMax.ToString());
            io_FsDati.WriteLine(GraGt.LegXIsLog.ToString());
            io_FsDati.WriteLine(GraGt.LegYIsLog.ToString());
        }
        //==========================================================
        private void W14_ConfrontaPiuFileDati(String[] inp_NomeFile)
        {
            // Overlays 3 and 4 are cleared first, so a comparison of fewer files does not keep
            // tables from an earlier one.
            TabY_3 = null;
            TabY_4 = null;
            // Scratch arrays that receive tables 2 to 4 of each file. They are thrown away, so
            // only table 1 of every file takes part.
            Double[] parT2 = new Double[] { 0.0 };
            Double[] parT3 = new Double[] { 0.0 };
            Double[] parT4 = new Double[] { 0.0 };

            // The first file also sets the parameters (titles, formats, X range, log scales) and
            // resets the comparison extremes.
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[0], true, ref MOD_TabY, ref parT2, ref parT3, ref parT4);
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[1], false, ref MOD_TabY_2, ref parT2, ref parT3, ref parT4);
            // With two names, only TabY and TabY_2 are filled. Names after the fourth are ignored.
            if (inp_NomeFile.Length >= 3)
            {
                W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[2], false, ref MOD_TabY_3, ref parT2, ref parT3, ref parT4);
            }
            if (inp_NomeFile.Length >= 4)
            {
                W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile[3], false, ref MOD_TabY_4, ref parT2, ref parT3, ref parT4);
            }

            // Copies are taken before W91 shortens the tables, so averaging later starts again
            // from the full lengths.
            W17_SalvaContenutiTabelle();

            // Each comparison is made against TabY, which W91 may already have shortened and whose
            // XValMax it may have reduced. W91 also adds each compared table's max and min, which
            // widen the Y scale in A01.
            W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_2);

            if (TabY_3 != null) { W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_3); }
            if (TabY_4 != null) { W91_UniformaDueTabelle(ref MOD_TabY, ref MOD_TabY_4); }

            // disegna
            DisegnaGrafico(true);
        }
        //==========================================================
        private Boolean W14A_RendiSeCiSonoErrori(string inp_NomeFileUno, string inp_NomeFileDue)
        {
            // Returns true, after warning the user, when the parts of the two file names after
            // their last '_' differ.
            Boolean T14_ciSonoErrori = false;
            String nomeUno = W14A1_RendiParteFinaleNome(inp_NomeFileUno);
            String nomeDue = W14A1_RendiParteFinaleNome(inp_NomeFileDue);
            if (nomeUno != nomeDue)
            {
                String mess = "I file non sono dello stesso tipo: i loro nomi hanno parti finali diverse: ";
                mess += CRLF + nomeUno + CRLF + nomeDue + "\r\nRichiesta annullata.";
                MessageBox.Show(mess, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                T14_ciSonoErrori = true;
            }
            return T14_ciSonoErrori;
        }
        /// <summary>
        /// Keeps the part of the name from the last '_' to the end, underscore included. Example:
        /// "Prog_DATI_&lt;timestamp&gt;_Rumore.txt" gives "_Rumore".
        /// </summary>
        private string W14A1_RendiParteFinaleNome(string inp_NomeFile)
        {
            var nomeFileSenzaExt = System.IO.Path.GetFileNameWithoutExtension(inp_NomeFile);
            var ind = nomeFileSenzaExt.LastIndexOf('_');

            String parteFinaleNome = nomeFileSenzaExt.Substring(ind, nomeFileSenzaExt.Length - ind);

            return parteFinaleNome;
        }
        //===================================================
        private void W15_MostraUnFileDati(String inp_NomeFile)
        {
            // Tables 1 to 4 and the parameters all come from one file; an absent table becomes
            // null, so that overlay is not drawn.
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFile, true, ref MOD_TabY, ref MOD_TabY_2, ref MOD_TabY_3, ref MOD_TabY_4);

            // New saved copies are needed, because the averages must be computed from the tables
            // just loaded.
            W17_SalvaContenutiTabelle();

            // disegna
            DisegnaGrafico(true);
        }
        //===================================================
        private void W17_SalvaContenutiTabelle()
        {
            // Copies into new arrays, so the saved values stay raw even after TabY is replaced by
            // averaged tables. TabY must be set, because its length is read directly.
            MOD_TabSaveTabY = new Double[TabY.Length];
            Array.Copy(TabY, MOD_TabSaveTabY, TabY.Length);

            // A null overlay leaves its earlier saved copy untouched. This does no harm, because
            // the averaging handlers use a saved copy only when the live overlay is not null.
            if (TabY_2 != null)
            {
                MOD_TabSaveTabY_2 = new Double[TabY_2.Length];
                Array.Copy(TabY_2, MOD_TabSaveTabY_2, TabY_2.Length);
            }
            if (TabY_3 != null)
            {
                MOD_TabSaveTabY_3 = new Double[TabY_3.Length];
                Array.Copy(TabY_3, MOD_TabSaveTabY_3, TabY_3.Length);
            }
            if (TabY_4 != null)
            {
                MOD_TabSaveTabY_4 = new Double[TabY_4.Length];
                Array.Copy(TabY_4, MOD_TabSaveTabY_4, TabY_4.Length);
            }
        }
        //===================================================
        private void W18_InvertiColoriSfondo()
        {
            // Inverts the form's colour, the option colour and the background together, so the
            // next draw uses the new pair.
            ColMax = GT_GRAF.RendiColoreInverso(ColMax);
            GraGt.OpzGraf.ColMax = GT_GRAF.RendiColoreInverso(GraGt.OpzGraf.ColMax);
            GraGt.OpzGraf.ColSfondo = GT_GRAF.RendiColoreInverso(GraGt.OpzGraf.ColSfondo);
        }
        //===================================================
        private void W19_PreparaZoomAscisse(float inp_AscMouse, double inp_FattZoom)
        {
            // A negative mouse position is taken as the left edge.
            if (inp_AscMouse < 0) inp_AscMouse = 0;
            // calcolo quale tempo sta sotto il mouse
            Double tempoSottoIlMouse = GraGt.RendiValXDaXGraf(inp_AscMouse, true);
            // Relative position under the mouse. Example: X 0..10 and the mouse over 7 gives 0.7.
            Double posRelXSottoIlMouse = (tempoSottoIlMouse - XValMin) / (XValMax - XValMin);

            // calcola XRelMax e XRelMin corrispondenti al fattZoom
            Double addAsc = inp_FattZoom / 2;
            // The visible relative width equals the zoom factor, centred on the mouse and clipped
            // to 0..1. Example: mouse at 0.7 with zoom 0.5 gives 0.45..0.95. At 0.9 it gives
            // 0.65..1, a narrower window.
            Double XRMax = posRelXSottoIlMouse + addAsc;
            if (XRMax > 1) XRMax = 1;
            Double XRMin = posRelXSottoIlMouse - addAsc;
            if (XRMin < 0) XRMin = 0;

            GraGt.XRelMin = XRMin;
            GraGt.XRelMax = XRMax;
            // With fixed extremes, the grid step is scaled by the same factor, so the number of
            // grid lines stays about the same.
            if (!GraGt.OpzGraf.XEstremiAuto) GraGt.XStep = GraGt.OpzGraf.XStepIniziale * inp_FattZoom;
        }
        //===================================================
        System.Windows.Forms.ToolTip MOD_W20_tTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Static stopwatch, so the 300 ms update limit is shared by every FrmGraf window.
        /// </summary>
        static System.Diagnostics.Stopwatch MOD_W20_sWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Shows the mouse X, the mouse Y and the curve Y under the pointer in a tooltip, refreshed
        /// at most every 300 ms.
        /// </summary>
        private void W20_MostraDatiSorvolatiDaMouse(
            object sender, MouseEventArgs e)
        {
            // AutoPopDelay serves as a "configured" marker. The first call sets the tooltip up and
            // starts the stopwatch; later calls skip this block.
            if (MOD_W20_tTip.AutoPopDelay != 1010)
            {
                MOD_W20_tTip.AutoPopDelay = 1010; // tempo sempre acceso
                MOD_W20_tTip.InitialDelay = 500; // tempo di ritardo apparizione
                MOD_W20_tTip.ShowAlways = false;
                MOD_W20_tTip.ForeColor = Color.Navy;
                MOD_W20_sWatch.Restart();
            }

            // Mouse moves within 300 ms of the last update are ignored, which keeps the coordinate
            // conversions from running on every pixel of movement.
            if ((MOD_W20_sWatch.ElapsedMilliseconds < 300)) return;

            String testo = W20A_RendiTestoPerTooltip(sender, e);
            MOD_W20_tTip.SetToolTip(this.PicBGraf, testo);
            MOD_W20_sWatch.Stop();
            MOD_W20_sWatch.Restart();
        }
        //===================================================
        private String W20A_RendiTestoPerTooltip(object sender, MouseEventArgs e)
        {
            // Converts the pixel under the mouse into plot units. With a logarithmic axis the plot
            // holds log10 values, so 10^x is shown: 2 becomes 100.
            var xGrafDouble = e.X;
            double xCoordMouse = MOD_GraGt.RendiValXDaXGraf(xGrafDouble, true);
            double valoreSullaX = xCoordMouse;
            if (GraGt.LegXIsLog) xCoordMouse = Math.Pow(10, xCoordMouse);
            // The unit is taken from the end of the axis description, so "Frequenza Hz" shows
            // values followed by "Hz".
            String strUnitaX = W24_RendiUnitaMisuraDaFineTesto(DescrX);

            double yCoordMouse = MOD_GraGt.RendiValYDaYGraf(e.Y, true);
            double valoreSullaY = yCoordMouse;
            if (GraGt.LegYIsLog) yCoordMouse = Math.Pow(10, yCoordMouse);
            String strUnitaY = W24_RendiUnitaMisuraDaFineTesto(DescrY);

            // Only the primary table is looked up, so overlays never appear in the tooltip.
            double yCurva = MOD_GraGt.RendiValYDaXCurva(valoreSullaX, TabY);
            if (GraGt.LegYIsLog) yCurva = Math.Pow(10, yCurva);

            String risultatoStr = "";


            risultatoStr = risultatoStr + String.Format("X mouse {0:###,##0.0}   ", xCoordMouse) + strUnitaX + CRLF;
            // A description containing "ppb" gets six decimals, because values in that unit are
            // very small.
            if (DescrY.Contains("ppb"))
            {
                risultatoStr = risultatoStr + String.Format("Y mouse {0:###,##0.000 000}   ", yCoordMouse) + strUnitaY + CRLF;
                risultatoStr = risultatoStr + String.Format("Y curva {0:###,##0.000 000}   ", yCurva) + strUnitaY + CRLF;
            }
            else
            {
                risultatoStr = risultatoStr + String.Format("Y mouse {0:###,##0.000}   ", yCoordMouse) + strUnitaY + CRLF;
                risultatoStr = risultatoStr + String.Format("Y curva {0:###,##0.000}   ", yCurva) + strUnitaY + CRLF;
            }

            return risultatoStr;
        }
        //===================================================
        private float W21_RendiXMouseSuPicBGraf()
        {
            // The cursor's screen X relative to the form's left edge serves as the picture box X,
            // because W12 keeps PicBGraf.Left at 0.
            var xMouse = Cursor.Position.X - this.Left;

            return xMouse;
        }
        //===================================================
        private float W22_RendiYMouseSuPicBGraf()
        {
            // The cursor's screen Y minus the form top, the picture box top, the menu height and a
            // margin, as the picture box Y used by the ordinate zoom.
            var yMouse = Cursor.Position.Y - this.Top - PicBGraf.Top - MenuStripGraf.Height 
                         - this.DefaultMargin.Size.Width;

            return yMouse;

        }
        //===================================================
        private void W23_PreparaZoomOrdinate(float inp_OrdMouse, double inp_FattZoom)
        {
            // A negative position is taken as the top edge.
            if (inp_OrdMouse < 0) inp_OrdMouse = 0;

            // calcolo il valore della Y sotto il mouse
            Double valYSottoIlMouse = GraGt.RendiValYDaYGraf(inp_OrdMouse, true);

            // calcolo nuovi estremi
            Double delta = (GraGt.OpzGraf.YValMaxIniziale - GraGt.OpzGraf.YValMinIniziale) / 2 * inp_FattZoom;
            // New half-range = initial range / 2 × zoom factor, centred on the value under the
            // mouse. Example: initial 0..100, zoom 0.5, mouse at 60 gives 35..85. The initial
            // range is used, not the current one, so the zoom depends only on the factor.
            Double vecchioRange = GraGt.YValMax - GraGt.YValMin;
            GraGt.YValMax = valYSottoIlMouse + delta;
            GraGt.YValMin = valYSottoIlMouse - delta;

            // With fixed extremes, the Y step is scaled by new range over old range: going from
            // 100 to 50 halves the step.
            if (!GraGt.OpzGraf.YEstremiAuto) GraGt.YStep *= (2 * delta) / vecchioRange;
        }

        //===================================================
        private string W24_RendiUnitaMisuraDaFineTesto(string inp_Testo)
        {
            // Returns the first unit in the list that ends the text, or "" when none does. No unit
            // is a suffix of another, so the list order does not change the result.
            string risultato = "";
            string[] tabUnita = new string[] { "ADC (0-1)", "dB", "Hz", "ppb", "sec" };
            for (int i = 0; i < tabUnita.Length; i++)
            {
                if (inp_Testo.EndsWith(tabUnita[i]))
                {
                    risultato = tabUnita[i];
                    break;
                }
            }
            return risultato;
        }
        //===================================================
        private void W25_SpostaAscisse(int inp_Segno)
        {
            // Pans X by half the visible relative width, keeps that width, and clamps at both
            // ends. Example: 0.2..0.6 moved right gives 0.4..0.8, then 0.6..1.0, then stays there.
            // 0.1..0.5 moved left gives 0..0.4.
            var xRelMax = GraGt.XRelMax;
            var xRelMin = GraGt.XRelMin;

            Double delta = inp_Segno * ((GraGt.XRelMax - GraGt.XRelMin) / INCR_DIM_ZOOM);
            // Automatic X extremes are turned off before redrawing; W29_FaiResetDegliZoom brings
            // back the value saved at Load.
            GraGt.OpzGraf.XEstremiAuto = false;

            if (xRelMin + delta >= 0)
            {
                xRelMin = xRelMin + delta;
                if (xRelMax + delta <= 1)
                {
                    xRelMax = xRelMax + delta;
                }
                else
                {
                    xRelMax = 1;
                    xRelMin = xRelMax - (GraGt.XRelMax - GraGt.XRelMin);
                }
            }
            else
            {
                xRelMin = 0;
                xRelMax = xRelMin + (GraGt.XRelMax - GraGt.XRelMin);
            }
            GraGt.XRelMax = xRelMax;
            GraGt.XRelMin = xRelMin;
            
            // Redraws directly without setting the busy flag; FrmGraf_KeyDown checks IstanzaLibera
            // before calling here.
            A03_DisegnaGraficoCompletoSincrono();
        }
        //===================================================
        private void W26_SpostaOrdinate(int inp_Segno)
        {
            // Pans Y by a quarter of the visible range. The move is undone when the window would
            // lie wholly above the data maximum or below its minimum. Example: data 0..10 and view
            // 9..13, one step up gives 10..14 (kept, since 10 is not above 10); the next step
            // would give 11..15, which is undone.
            var yValMaxSave = GraGt.YValMax;
            var yValMinSave = GraGt.YValMin;

            Double delta = inp_Segno * ((GraGt.YValMax - GraGt.YValMin) / 4);
            GraGt.YValMax = GraGt.YValMax + delta;
            GraGt.YValMin = GraGt.YValMin + delta;

            if ((GraGt.YValMin > TabY.Max()) || (GraGt.YValMax < TabY.Min()))
            {
                GraGt.YValMax = yValMaxSave;
                GraGt.YValMin = yValMinSave;
            }

            A03_DisegnaGraficoCompletoSincrono();
        }
        //===================================================
        private void W27_SpostaAscisseAUnEstremo(Boolean inp_AscAlMassimo)
        {
            // Jumps to the start or the end of the data and keeps the visible width. Example:
            // width 0.3 to the end gives 0.7..1.
            Double range = GraGt.XRelMax - GraGt.XRelMin;
            GraGt.OpzGraf.XEstremiAuto = false;

            if (inp_AscAlMassimo)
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
        //===================================================
        private Double[] W28_RendiTabMedieMobili(Double[] inp_TabValori, int inp_NumElemInMed)
        {
            // A size of 0 returns a new copy, so the live table and its saved copy are never the
            // same array.
            Double[] ris;

            if (inp_NumElemInMed == 0)
            {
                // ritorna l'originale
                ris = new Double[inp_TabValori.Length];
                Array.Copy(inp_TabValori, ris, inp_TabValori.Length);
                return ris;
            }

            // rimpiazza la tabella da graficare con quella delle medie mobili richiesta dall'utente
            GT_STAT stat = new GT_STAT();
            stat.TabValori = inp_TabValori;
            if (MediaAGruppi) ris = stat.RendiTabMedieGruppi(inp_NumElemInMed);
            else ris = stat.RendiTabMedieMobili(inp_NumElemInMed);
            return ris;
        }
        //===================================================
        private void W29_FaiResetDegliZoom()
        {
            // Puts both zoom factors back to 1, unchecks the zoom menus and restores automatic X
            // extremes. Callers redraw afterwards.
            MOD_FattZoomAsc = 1;
            MenuVediZoomAscisse.Checked = false;
            MOD_FattZoomOrd = 1;
            MenuVediZoomOrdinate.Checked = false;
            GraGt.OpzGraf.XEstremiAuto = XSaveEstremiAuto;
        }
        //===================================================
        private void W30_SetIndiciMedieDaClicMouse(float inp_AscMouseSuPicBGraf)
        {
            // converte in tempo
            var puntoDoveClic = GraGt.RendiValXDaXGraf(inp_AscMouseSuPicBGraf, true);
            // Index = (Length-1) × relative click position, truncated. Example: 101 points over
            // 0..10 and a click at 3.47 give 34.
            var ind = (int)((TabY.Length - 1) * (puntoDoveClic - XValMin) / (XValMax - XValMin));

            if (W30_TurnoDiIndMediaDa)
            {
                // The start index is clamped to 0..IndMediaA. While IndMediaA is still 0, a start
                // click therefore gives 0, so the end has to be set first.
                IndMediaDa = ind;
                if (IndMediaDa < 0) IndMediaDa = 0;
                if (IndMediaDa > IndMediaA) IndMediaDa = IndMediaA;
            }
            else
            {
                // The end index is clamped to the last point, to at least 0 and to at least the
                // start index, so the span stays inclusive and valid for A05A.
                IndMediaA = ind;
                if (IndMediaA > (TabY.Length - 1)) IndMediaA = TabY.Length - 1;
                if (IndMediaA < 0) IndMediaA = 0;
                if (IndMediaA < IndMediaDa) IndMediaA = IndMediaDa;
            }
        }
        //===================================================
        private void W31_MostraGraficoDerivata(double[] inp_TabY, int inp_DeltaPunti, ref FrmGraf io_FrmDer)
        {
            // The previous window in the shared slot is closed and disposed before this one
            // replaces it.
            if (io_FrmDer != null)
            {
                io_FrmDer.Close();
                io_FrmDer.Dispose();
            }
            io_FrmDer = new FrmGraf();

            // X distance between neighbouring points. Example: 0..10 over 101 points gives 0.1.
            var deltaX = (XValMax - XValMin) / (TabY.Length - 1);
            // The flag passed to GT_MAT is false only when the product name contains a particular
            // word.
            bool accendiModuli = !(Application.ProductName.Contains("Epidemia"));
            Double[] tabDeriv = GT_MAT.RendiTabDerivata(inp_TabY, inp_DeltaPunti, deltaX, accendiModuli);

            // The '#' mean section of this window is removed, so the child starts with a clean
            // caption and Title.
            io_FrmDer.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - DERIVATA ";
            io_FrmDer.Title = "DERIVATA di " + W92_RendiSenzaParteTraCancelletti(this.Title);

            io_FrmDer.TabY = tabDeriv;
            io_FrmDer.DescrX = DescrX;
            io_FrmDer.DescrY = "Deriv." + DescrY;
            io_FrmDer.StringaFormatX = StringaFormatX;
            io_FrmDer.StringaFormatY = StringaFormatY;
            io_FrmDer.XValMax = XValMax;
            io_FrmDer.XValMin = XValMin;
            io_FrmDer.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmDer.ColMax = ColMax;

            // The child is fully configured and drawn before it is shown.
            io_FrmDer.DisegnaGrafico(true);
            io_FrmDer.Show();
        }
        //===================================================
        private int W32_RendiDeltaPuntiDaUtente()
        {
            // The accepted range is 1 to Length/10+1; for 1000 points that is 1..101. A decimal
            // such as 2.7 is truncated to 2. Cancel returns an empty string, which gets the
            // non-numeric warning and keeps the default.
            var x = DeltaPuntiDerivata;
            var inizialeConsigliata = TabY.Length / 10 + 1;
            Double double_delta;
            if (Double.TryParse(Interaction.InputBox(
                                                    "Inserisci il delta in punti (1 - " + inizialeConsigliata.ToString() + ")",
                                                    "DELTA +-",
                                                    x.ToString(),
                                                   -1, -1),
                                  out double_delta))
            {
                if ((double_delta >= 1) && (double_delta <= inizialeConsigliata)) x = (int)double_delta;
                else MessageBox.Show("Valore inserito fuori dai limiti (1 - " + inizialeConsigliata.ToString() + "), si prende " + x.ToString(),
                                     "ERRORE DELTA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + x.ToString(),
                                "ERRORE DELTA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return x;
        }
        //===================================================
        private String W33_RendiTestoHelp()
        {
            // inizializza e legge il file anche di esempio
            String nomeFile = W33A_RendiNomeFileHelp();

            // The relative name is looked up in the process's current working directory. A missing
            // file returns a warning text instead of the help text.
            if (!System.IO.File.Exists(nomeFile))
            {
                return "*** ATTENZIONE *** IL FILE " + CRLF + nomeFile + " " + CRLF + "NON ESISTE";
            }

            // Reads with the system default encoding, detects a byte-order mark, and uses a 32 KB
            // buffer.
            var fs = new System.IO.StreamReader(nomeFile, Encoding.Default, true, 32768);
            String txt = fs.ReadToEnd();
            fs.Close();
            fs.Dispose();

            return txt;
        }
        //===================================================
        private String W33A_RendiNomeFileHelp()
        {
            // A bare file name, so the help file is found relative to the current directory.
            String nomeFile = "FrmGraf_HELP.txt";
            return nomeFile;
        }
        //===================================================
        private void W34_MostraGraficoIntegrale(double[] inp_TabY, double inp_CostIntegrazione, ref FrmGraf io_FrmInt)
        {
            if (io_FrmInt != null)
            {
                io_FrmInt.Close();
                io_FrmInt.Dispose();
            }
            io_FrmInt = new FrmGraf();

            // The point spacing comes from the table passed in; for the menu call that is TabY.
            var deltaX = (XValMax - XValMin) / (inp_TabY.Length - 1);
            Double[] tabInt = GT_MAT.RendiTabIntegrale(inp_TabY, deltaX, inp_CostIntegrazione);

            io_FrmInt.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - INTEGRALE ";
            io_FrmInt.Title = "INTEGRALE di " + W92_RendiSenzaParteTraCancelletti(this.Title);

            io_FrmInt.TabY = tabInt;
            io_FrmInt.DescrX = DescrX;
            io_FrmInt.DescrY = "Integr " + DescrY;
            io_FrmInt.StringaFormatX = StringaFormatX;
            io_FrmInt.StringaFormatY = StringaFormatY;
            io_FrmInt.XValMax = XValMax;
            io_FrmInt.XValMin = XValMin;
            io_FrmInt.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmInt.ColMax = ColMax;

            io_FrmInt.DisegnaGrafico(true);
            io_FrmInt.Show();
        }
        //===================================================
        private double W35_RendiCostanteIntegrazioneDaUtente()
        {
            // Any number is accepted, with no range check.
            var x = CostanteIntegrazione;
            Double double_cost;
            if (Double.TryParse(Interaction.InputBox(
                                                    "Inserisci il la costante d'integrazione",
                                                    "COSTANTE D'INTEGRAZIONE",
                                                    x.ToString(),
                                                   -1, -1),
                                  out double_cost))
            {
                x = double_cost;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + x.ToString(),
                                "ERRORE COST. INTEGRAZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return x;
        }
        //===================================================
        private void W36_MostraProspettoStatistiche(double inp_XValMin, double inp_XValMax,
                                                    double[] inp_TabY, string inp_AddTitle = "",
                                                    int inp_ShifIndElem = 0)
        {
            // se le scale verticali sono logaritmiche, 
            //       le copia in una tabella ausiliaria con 10^y
            Boolean scalaVertLog = false;
            // On a logarithmic Y scale the statistics are computed on 10^y, and the flag tells
            // GT_STAT that the source scale was logarithmic.
            GT_STAT stat = new GT_STAT();
            if (GraGt.LegYIsLog)
            {
                stat.TabValori = W36A_RendiTabCon10AllaY(inp_TabY);
                scalaVertLog = true;
            }
            else
            {
                stat.TabValori = inp_TabY;
            }

            Double minX = inp_XValMin;
            Double maxX = inp_XValMax;

            // rendi testo e fai vedere
            String addTitleProspetto = inp_AddTitle + "\r\n"
                                       + "Ascissa:  " + DescrX + "\r\n"
                                       + "Ordinata: " + DescrY;
            // inp_ShifIndElem passes on where a selected slice starts within the full table.
            var ris = stat.RendiProspettoStatistiche(minX, maxX, Title + addTitleProspetto,
                                                      true, inp_ShifIndElem, scalaVertLog);
            GT_NS_FRMTESTO.GT_Frm_Testo FrmTesto = new GT_NS_FRMTESTO.GT_Frm_Testo();
            FrmTesto.ReadOnly = false;
            // The statistics file is named after the data file of this graph, with "_STAT_" in
            // place of "_DATI_".
            FrmTesto.NomeFileSalva = W13A_RendiNomeFileDati().Replace("_DATI_", "_STAT_");
            FrmTesto.Text = this.Title + inp_AddTitle;
            FrmTesto.StartPosition = FormStartPosition.CenterScreen;
            FrmTesto.Testo = ris.ToString();
            FrmTesto.ColoreSfondo = GraGt.OpzGraf.ColSfondo;
            FrmTesto.WindowState = FormWindowState.Maximized;
            FrmTesto.Show();
        }
        //===================================================
        private Double[] W36A_RendiTabCon10AllaY(Double[] inp_TabYLog)
        {
            // Undoes the log10 scale point by point: -3 becomes 0.001 and 2 becomes 100.
            Double[] risTab = new Double[inp_TabYLog.Length];
            for (int i = 0; i < inp_TabYLog.Length; i++)
            {
                risTab[i] = Math.Pow(10, inp_TabYLog[i]);
            }

            return risTab;
        }
        //===================================================
        private void W37_MostraGraficoMediaDaInizio(double inp_XValMin, double inp_XValMax, 
                                                    double[] inp_TabY, string inp_AddTitle, 
                                                    ref FrmGraf io_FrmMedIni)
        {
            // Opens the running mean from the first element, in the shared slot, for the whole
            // table or a selected slice.
            if (io_FrmMedIni != null)
            {
                io_FrmMedIni.Close();
                io_FrmMedIni.Dispose();
            }
            io_FrmMedIni = new FrmGraf();

            GT_STAT stat = new GT_STAT();
            stat.TabValori = inp_TabY;
            Double[] tabMedia = stat.RendiTabMediaDaInizio();

            io_FrmMedIni.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - MEDIA DALL'INIZIO " + inp_AddTitle;
            io_FrmMedIni.Title = "MEDIA DALL'INIZIO di " + W92_RendiSenzaParteTraCancelletti(this.Title) + " " + inp_AddTitle;

            io_FrmMedIni.TabY = tabMedia;
            io_FrmMedIni.DescrX = DescrX;
            io_FrmMedIni.DescrY = "Med.INI " + DescrY;
            io_FrmMedIni.StringaFormatX = StringaFormatX;
            io_FrmMedIni.StringaFormatY = StringaFormatY;
            // The X range comes from the caller, so a slice keeps its own start and end instead of
            // stretching over the full range.
            io_FrmMedIni.XValMax = inp_XValMax;
            io_FrmMedIni.XValMin = inp_XValMin;
            io_FrmMedIni.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmMedIni.ColMax = ColMax;

            io_FrmMedIni.DisegnaGrafico(true);
            io_FrmMedIni.Show();
        }
        //===================================================
        private void W38_MostraGraficoMediaSmorzata(double[] inp_TabY,int inp_NumElem, ref FrmGraf io_FrmSmorz)
        {
            // Opens the damped average of the given table in the shared slot; the element count
            // appears in the child's Title.
            if (io_FrmSmorz != null)
            {
                io_FrmSmorz.Close();
                io_FrmSmorz.Dispose();
            }
            io_FrmSmorz = new FrmGraf();

            var tabMedia = GT_STAT.RendiTabMediaSmorzata(inp_TabY, inp_NumElem);

            io_FrmSmorz.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - MEDIA SMORZATA ";
            io_FrmSmorz.Title = "MEDIA SMORZATA di " + inp_NumElem.ToString() + " elem " + W92_RendiSenzaParteTraCancelletti(this.Title);

            io_FrmSmorz.TabY = tabMedia;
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
        //===================================================
        private int W39_RendiNumElemDaUtente()
        {
            // Any integer is accepted, with no range check here.
            var x = NumElemMediaSmorzata;
            int int_nel;
            if (int.TryParse(Interaction.InputBox(
                                                    "Inserisci il numero di elementi da considerare per la media 'smorzata'",
                                                    "NUMERO ELEMENTI",
                                                    x.ToString(),
                                                   -1, -1),
                                  out int_nel))
            {
                x = int_nel;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + x.ToString(),
                                "ERRORE NUM. ELEMENTI IN MEDIA SMORZATA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return x;
        }

        //===================================================
        private void W40_CombinaDueFileDati(String inp_NomeFileUno, String inp_NomeFileDue)
        {
            // The operator is asked for before either file is read.
            var tipoOper = W40A_RendiTipoOperDaUtente();
            Double[] newT2 = new Double[1];
            Double[] newT3 = new Double[1];
            Double[] newT4 = new Double[1];

            // Placeholders only; W90 replaces them with the tables it reads, and tables 2 to 4 are
            // discarded.
            Double[] tabUno = new Double[1];
            Double[] tabDue = new Double[1];

            // Only the first file sets the parameters. Only table 1 of each file takes part.
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFileUno, true, ref tabUno, ref newT2, ref newT3, ref newT4);
            W90_LeggiTutteTabYeDatiDaFile(inp_NomeFileDue, false, ref tabDue, ref newT2, ref newT3, ref newT4);

            // Both tables are brought to the same length. The extremes W91 stores are cleared
            // again by the TabY setter below, so the Y scale follows the result alone.
            W91_UniformaDueTabelle(ref tabUno, ref tabDue);

            // effettua l'operazione
            TabY = W40B_RendiTabRisultOper(tabUno, tabDue, tipoOper);
            // The fields are set directly, so the overlays vanish from drawing, saving and
            // averaging.
            MOD_TabY_2 = null;
            MOD_TabY_3 = null;
            MOD_TabY_4 = null;

            W17_SalvaContenutiTabelle();

            // disegna
            DisegnaGrafico(true);
        }
        //===================================================
        private EnumTipoOper W40A_RendiTipoOperDaUtente()
        {
            // "+" is the default. Any other input, including the empty string Cancel returns, also
            // means addition.
            var tstr = Interaction.InputBox("Inserisci il simbolo dell'operazione che vuoi fare ai dati del primo grafico con quelli del secondo. \r\n" +
                                            "Puoi scegliere tra + - * /"  
                                           
                                           , "SCELTA TIPO OPERAZIONE TRA GRAFICI",
                                            "+", -1, -1);
            switch (tstr)
            {
                case "+":
                    return EnumTipoOper.Somma;
                case "-":
                    return EnumTipoOper.Sottrai;
                case "*":
                    return EnumTipoOper.Moltiplica;
                case "/":
                    return EnumTipoOper.Dividi;
                default:
                    return EnumTipoOper.Somma;
            }
        }

        //===================================================
        private Double[] W40B_RendiTabRisultOper(Double[] inp_TabUno, Double[] inp_TabDue,
                                                   EnumTipoOper inp_TipoOper)
        {
            // The result has the length of the first table; after W91 both tables have the same
            // length.
            var risTab = new Double[inp_TabUno.Length];

            for (int i = 0; i < inp_TabUno.Length; i++)
            {
                switch (inp_TipoOper)
                {
                    case EnumTipoOper.Dividi:
                        // Division by zero repeats the previous result, or gives 0 at the first
                        // point. Example: {6,8,9} / {2,0,3} gives {3,3,3}.
                        if (inp_TabDue[i] != 0)
                        {
                            risTab[i] = inp_TabUno[i] / inp_TabDue[i];
                        }
                        else
                        {
                            if (i > 0) risTab[i] = risTab[i - 1];
                            else risTab[i] = 0;
                        }
                        break;
                    case EnumTipoOper.Moltiplica:
                        risTab[i] = inp_TabUno[i] * inp_TabDue[i];
                        break;
                    case EnumTipoOper.Somma:
                        risTab[i] = inp_TabUno[i] + inp_TabDue[i];
                        break;
                    case EnumTipoOper.Sottrai:
                        risTab[i] = inp_TabUno[i] - inp_TabDue[i];
                        break;
                }
            }
            return risTab;
        }
        //===================================================
        private void W41_MostraGraficoDeltaPercent(double[] inp_TabY, int inp_DeltaPunti, ref FrmGraf io_FrmDelta)
        {
            if (io_FrmDelta != null)
            {
                io_FrmDelta.Close();
                io_FrmDelta.Dispose();
            }
            io_FrmDelta = new FrmGraf();

            // The flag is fixed to true here, unlike in the derivative.
            var accendiModuli = true;

            Double[] tabDeltaPerc = GT_MAT.RendiTabDeltaPerc(inp_TabY, inp_DeltaPunti, accendiModuli);


            io_FrmDelta.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - DELTA % ";
            io_FrmDelta.Title = "DELTA PERC di " + W92_RendiSenzaParteTraCancelletti(this.Title);

            io_FrmDelta.TabY = tabDeltaPerc;
            io_FrmDelta.DescrX = DescrX;

            io_FrmDelta.DescrY = "Delta %" + DescrY;
            io_FrmDelta.StringaFormatX = StringaFormatX;
            io_FrmDelta.StringaFormatY = StringaFormatY;
            io_FrmDelta.XValMax = XValMax;
            io_FrmDelta.XValMin = XValMin;
            io_FrmDelta.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmDelta.ColMax = ColMax;

            io_FrmDelta.DisegnaGrafico(true);
            io_FrmDelta.Show();
        }
        //===================================================
        private void W42_CreaFotoConGraficoStatico(double[] inp_TabY,
                                                   double[] inp_TabY_2,
                                                   double[] inp_TabY_3,
                                                   double[] inp_TabY_4,
                                                   ref FrmGraf io_FrmFoto)
        {
            // Opens a frozen duplicate with all four tables, the same X range and colours, in the
            // shared slot.
            if (io_FrmFoto != null)
            {
                io_FrmFoto.Close();
                io_FrmFoto.Dispose();
            }
            io_FrmFoto = new FrmGraf();

            io_FrmFoto.Text = W92_RendiSenzaParteTraCancelletti(this.Text).TrimEnd() + " - COPIA ";
            io_FrmFoto.Title = "COPIA di " + W92_RendiSenzaParteTraCancelletti(this.Title);

            // The array references are assigned, not cloned, while the highlight-area array below
            // is cloned.
            io_FrmFoto.TabY = inp_TabY;
            io_FrmFoto.TabY_2 = inp_TabY_2;
            io_FrmFoto.TabY_3 = inp_TabY_3;
            io_FrmFoto.TabY_4 = inp_TabY_4;
            io_FrmFoto.GraGt.AreeDaEvid = (GT_GRAF.StructAreaDaEvid[])GraGt.AreeDaEvid.Clone();

            io_FrmFoto.DescrX = DescrX;
            io_FrmFoto.DescrY = "Copia " + DescrY;
            io_FrmFoto.StringaFormatX = StringaFormatX;
            io_FrmFoto.StringaFormatY = StringaFormatY;
            io_FrmFoto.XValMax = XValMax;
            io_FrmFoto.XValMin = XValMin;
            io_FrmFoto.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmFoto.ColMax = ColMax;

            io_FrmFoto.DisegnaGrafico(true);
            io_FrmFoto.Show();
        }
        //===================================================
        private void W43_ChiediNOgniNDa(int inp_LenTabY, out int out_NDa, out int out_NOgni)
        {
            // The step defaults to 1 and is capped at the square root of the length: 10000 points
            // allow 100. Values of 0 or less become 1.
            out_NOgni = 1;
            var maxNOgniConsigliabile = (int)Math.Sqrt(inp_LenTabY);
            int outNOgni;
            if (Int32.TryParse(Interaction.InputBox(
                                                       "Inserisci ogni quanti elementi ne vuoi prendere uno",
                                                       "NUM. OGNI",
                                                       out_NOgni.ToString(),
                                                       -1, -1),
                                      out outNOgni))
            {
                if (outNOgni > maxNOgniConsigliabile)
                {
                    outNOgni = maxNOgniConsigliabile;
                    MessageBox.Show("Valore troppo grande, si prende: radice quadrata del numero elementi "
                                                    + outNOgni.ToString(),
                                      "NUM. ELEMENTI OGNI TROPPO GRANDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                if (outNOgni <= 0) outNOgni = 1;
                out_NOgni = outNOgni;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + out_NOgni.ToString(),
                                "ERRORE NUM. ELEMENTI OGNI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The start is asked for as 1-based, from 1 to the step, and is returned 0-based. A
            // non-numeric answer keeps 1, which also becomes 0.
            out_NDa = 1;
            int outNDa;
            if (Int32.TryParse(Interaction.InputBox(
                                                       "Inserisci elemento da cui partire (da 1 a " + out_NOgni.ToString() + ")",
                                                       "NUM. DA",
                                                       out_NDa.ToString(),
                                                       -1, -1),
                                      out outNDa))
            {
                if (outNDa > out_NOgni)
                {
                    outNDa = out_NOgni;
                    MessageBox.Show("Valore troppo grande, si prende: num.elem.ogni "
                                                    + outNDa.ToString(),
                                      "NUM. ELEMENTO DA TROPPO GRANDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                if (outNDa <= 0) outNDa = 1;
                out_NDa = outNDa;
                out_NDa = out_NDa - 1;
            }
            else
            {
                MessageBox.Show("Valore inserito non numerico, si prende " + out_NDa.ToString(),
                                "ERRORE NUM. ELEMENTI OGNI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                out_NDa = out_NDa - 1;
            }
        }
        //===================================================
        private void W44_MostraGraficoUnoOgniN(double[] inp_TabY, int inp_NumDa, int inp_NumOgni, ref FrmGraf io_FrmOgni)
        {
            // The reduced table is built before the old window is closed.
            var tabRis = W44A_RendiTabOgni(inp_TabY, inp_NumDa, inp_NumOgni);


            if (io_FrmOgni != null)
            {
                io_FrmOgni.Close();
                io_FrmOgni.Dispose();
            }
            io_FrmOgni = new FrmGraf();

            io_FrmOgni.Text = W92_RendiSenzaParteTraCancelletti(this.Text) + " - COPIA ";
            io_FrmOgni.Title = W92_RendiSenzaParteTraCancelletti(this.Title) + " uno ogni " + inp_NumOgni.ToString() + " da " + inp_NumDa.ToString();

            io_FrmOgni.TabY = tabRis;
            io_FrmOgni.DescrX = DescrX;
            io_FrmOgni.DescrY = DescrY;
            io_FrmOgni.StringaFormatX = StringaFormatX;
            io_FrmOgni.StringaFormatY = StringaFormatY;
            io_FrmOgni.XValMax = XValMax;
            io_FrmOgni.XValMin = XValMin;
            io_FrmOgni.GraGt.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmOgni.ColMax = ColMax;

            io_FrmOgni.DisegnaGrafico(true);
            io_FrmOgni.Show();
        }
        //===================================================
        private double[] W44A_RendiTabOgni(double[] inp_TabY, int inp_NumDa, int inp_NumOgni)
        {
            // Length = floor(length / step), taking indices start, start+step, and so on. Example:
            // 10 points, step 3, start 2 give indices 2, 5, 8. The clamp keeps the index in range
            // for a start beyond what W43 allows.
            var tabRis = new double[inp_TabY.Length / inp_NumOgni];
            for (int i = 0; i < tabRis.Length; i++)
            {
                var ind = inp_NumDa + i * inp_NumOgni;
                if (ind >= inp_TabY.Length) ind = inp_TabY.Length - 1;
                tabRis[i] = inp_TabY[ind];
            }
            return tabRis;
        }
        //===================================================
        private void W45_MostraDiagrammaPolare(double[] inp_TabY, double[] inp_TabY_2, int inp_IndMediaDa, int inp_IndMediaA,
                                               ref BRIDAVAN.FrmGrafPolar io_FrmPolar)
        {
            // Opens a polar view in its own slot, independent of the shared tool slot.
            if (io_FrmPolar != null)
            {
                io_FrmPolar.Close();
                io_FrmPolar.Dispose();
            }
            io_FrmPolar = new BRIDAVAN.FrmGrafPolar();
            Double[] tabUno = null;
            Double[] tabDue = null;
            // With no selection, both tables are cloned whole. With a selection, only TabY is cut
            // to the inclusive span, while TabY_2 is still cloned whole.
            if ((inp_IndMediaDa == 0) && (inp_IndMediaA == 0))
            {
                tabUno = (double[])inp_TabY.Clone();
                if (inp_TabY_2 != null) tabDue = (double[])inp_TabY_2.Clone();
            }
            else
            {
                tabUno = new double[inp_IndMediaA - inp_IndMediaDa + 1];
                Array.Copy(inp_TabY, inp_IndMediaDa, tabUno, 0, tabUno.Length);
                if (inp_TabY_2 != null)
                {

                    tabDue = (double[])inp_TabY_2.Clone();
                }
            }

            io_FrmPolar.Text = W92_RendiSenzaParteTraCancelletti(this.Text).TrimEnd() + " - POLARE ";
            io_FrmPolar.Title = "Diagramma polare di " + W92_RendiSenzaParteTraCancelletti(this.Title);

            io_FrmPolar.TabY = tabUno;
            if (inp_TabY_2 != null) io_FrmPolar.TabY_2 = tabDue;

            io_FrmPolar.DescrX = DescrX;
            io_FrmPolar.DescrY = DescrY;
            io_FrmPolar.StringaFormatX = StringaFormatX;
            io_FrmPolar.StringaFormatY = StringaFormatY;
            io_FrmPolar.XValMax = XValMax;
            io_FrmPolar.XValMin = XValMin;
            io_FrmPolar.GraGtPolar.OpzGraf.ColSfondo = GraGt.OpzGraf.ColSfondo;
            io_FrmPolar.ColMax = ColMax;

            io_FrmPolar.DisegnaGrafico(true);
            io_FrmPolar.Show();
        }
        //===================================================
        private String W47_RendiNomeFileUltimoSuGraf()
        {
            // Returns the chosen path, or "" when the dialog is cancelled; callers check for "".
            var openFile = new OpenFileDialog();
            if (openFile.InitialDirectory == null)
            {
                openFile.InitialDirectory = "C:\\";
            }
            openFile.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFile.FilterIndex = 1;
            openFile.Multiselect = false;
            DialogResult result = openFile.ShowDialog();

            string s = "";
            if (result == DialogResult.OK)
            {
                s = openFile.FileNames[0];
            }
            openFile.Dispose();
            return s;
        }
        //===================================================
        private string[] W48_RendiNomiAltriFilePrimiSuGraf()
        {
            // Returns all selected paths, or an empty array when the dialog is cancelled.
            var openFile = new OpenFileDialog();
            openFile.Title = "Scegli da 2 a 4 file. PRENDE SOLO IL DUT AA DI OGNI FILE.";
            if (openFile.InitialDirectory == null)
            {
                openFile.InitialDirectory = "C:\\";
            }
            openFile.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFile.FilterIndex = 1;
            openFile.Multiselect = true;
            DialogResult result = openFile.ShowDialog();

            string[] s = new string[0];
            if (result == DialogResult.OK)
            {
                s = openFile.FileNames;
            }
            openFile.Dispose();
            return s;
        }
        //===================================================
        // legge TAB-Y primo PAR prima posizione.
        // inp_UsaParametri conviene solo se unico file, perchè li ridefinisce.
        private void W90_LeggiTutteTabYeDatiDaFile(String inp_NomeFileDati, Boolean inp_UsaParametri,
                                                   ref Double[] io_TabY, ref Double[] io_TabY_2,
                                                   ref Double[] io_TabY_3, ref Double[] io_TabY_4)

        {
            // Reads the whole file as ASCII and fills the four tables by tag; an absent tag leaves
            // its table null. With inp_UsaParametri it also loads the parameter lines and resets
            // the comparison extremes.
            StreamReader SrDati = new StreamReader(inp_NomeFileDati, Encoding.ASCII);

            // legge tutto, poi decodifica per tabelle
            String allTab = SrDati.ReadToEnd();

            // splitta in righe
            String[] tabRighe = allTab.Split(new string[] { CRLF }, StringSplitOptions.None);

            // predispone le 4 tabelle
            W90A_MettiDatiInTabXXIndicata(tabRighe, 1, ref io_TabY);
            // Each call scans every line again for its own tag.
            W90A_MettiDatiInTabXXIndicata(tabRighe, 2, ref io_TabY_2);
            W90A_MettiDatiInTabXXIndicata(tabRighe, 3, ref io_TabY_3);
            W90A_MettiDatiInTabXXIndicata(tabRighe, 4, ref io_TabY_4);

            // The extremes are reset only together with new parameters, so in W14 the files after
            // the first keep adding to them through W91.
            if (inp_UsaParametri) { W90B_ImpostaParametriDaArray(tabRighe); MOD_EstremiConfronto = new Double[0]; }
        }
        //===================================================
        private void W90A_MettiDatiInTabXXIndicata(string[] inp_TabRighe, int inp_NumTabOK, ref Double[] io_TabOK)
        {
            // cerca se c'è o no la tabella che cerca
            string tag = "#" + inp_NumTabOK.ToString("0") + "#";
            // Sized to the line count as an upper bound; cum counts the values actually parsed.
            io_TabOK = new Double[inp_TabRighe.Length];
            var cum = 0;
            for (int i = 0; i < inp_TabRighe.Length; i++)
            {
                // Only lines containing '#' are candidates. The caption and Title lines may
                // contain '#' from the mean section, but they do not begin with the
                // three-character tag.
                if (inp_TabRighe[i].IndexOf("#") >= 0)
                {
                    // è una riga di dati, al netto dei separatori
                    if (inp_TabRighe[i].Substring(0, 3) == tag)
                    {
                        string strNum = inp_TabRighe[i].Substring(3, inp_TabRighe[i].Length - 3);
                        Double doubl;
                        // Lines whose number does not parse are skipped without advancing cum, so
                        // the table is packed without gaps.
                        if (Double.TryParse(strNum, out doubl))
                        {
                            Double.TryParse(strNum, out io_TabOK[cum]);
                            cum++;
                        }
                    }
                }
            }
            // A table with no values becomes null, which every caller treats as "absent".
            if (cum > 0)
            {
                // GT_Array.RendiPreserveArrayGenRedim receives the array and the count of values
                // parsed.
                io_TabOK = GT_Array.RendiPreserveArrayGenRedim(io_TabOK, cum);
            }
            else
            {
                io_TabOK = null;
            }
        }
        //===================================================
        private void W90B_ImpostaParametriDaArray(string[] inp_TabRighe)
        {
            // recupera l'ultimo elemento
            var ind = 0;
            // Finds the last line that begins with '#', that is the last value line; the eleven
            // parameters follow it in the order W13C writes them.
            for (int i = 0; i < inp_TabRighe.Length; i++)
            {
                if (inp_TabRighe[i].IndexOf("#") == 0)
                {
                    ind = i;
                }
            }

            ind++;
            Title = inp_TabRighe[ind++];
            this.Text = inp_TabRighe[ind++];

            DescrX = inp_TabRighe[ind++];
            DescrY = inp_TabRighe[ind++];
            StringaFormatX = inp_TabRighe[ind++];
            StringaFormatY = inp_TabRighe[ind++];

            // A named colour is read by name. Any other string yields a colour with alpha 0, and
            // is then read as an ARGB hex number: "ff102030" becomes 0xff102030.
            GraGt.OpzGraf.ColSfondo = Color.FromName(inp_TabRighe[ind]);
            Color col = GraGt.OpzGraf.ColSfondo;
            if (col.A == 0)
            {
                col = Color.FromArgb(Convert.ToInt32(inp_TabRighe[ind], 16));
                GraGt.OpzGraf.ColSfondo = col;
            }
            ind++;
            // Parsed straight into the fields; a line that fails to parse leaves 0.
            Double.TryParse(inp_TabRighe[ind++], out MOD_XValMin);
            Double.TryParse(inp_TabRighe[ind++], out MOD_XValMax);

            Boolean LegXIsLogTemp;
            // A line that fails to parse gives false, that is a linear axis.
            Boolean.TryParse(inp_TabRighe[ind++], out LegXIsLogTemp);
            GraGt.LegXIsLog = LegXIsLogTemp;

            Boolean LegYIsLogTemp;
            Boolean.TryParse(inp_TabRighe[ind++], out LegYIsLogTemp);
            GraGt.LegYIsLog = LegYIsLogTemp;
        }
        //===================================================
        private void W91_UniformaDueTabelle(ref double[] io_TabUNO, ref double[] io_TabDUE)
        {
            // Le uniforma: ne rendo una più corta dell'altra così come sono i grafici

            if (io_TabDUE.Length > io_TabUNO.Length) // rendo DUE una più corta della UNO
            {
                // A longer second table is simply cut to the length of the first.
                io_TabDUE = GT_Array.RendiPreserveArrayGenRedim(io_TabDUE, io_TabUNO.Length);
            }

            // When the first table is longer, X is rescaled before cutting it. Example: 200 points
            // over 0..20 and a second table of 150 give XValMax = 150×20/200 = 15. The max and min
            // of the second table are then added to the comparison extremes.
            if (io_TabUNO.Length > io_TabDUE.Length) // viceversa 
            {
                XValMax = XValMin + io_TabDUE.Length * (XValMax - XValMin) / io_TabUNO.Length;
                io_TabUNO = GT_Array.RendiPreserveArrayGenRedim(io_TabUNO, io_TabDUE.Length);
            }

            // calcola max e min tra i due, che allargano la scala Y (A01)
            MOD_EstremiConfronto = MOD_EstremiConfronto.Concat(new[] { io_TabDUE.Max(), io_TabDUE.Min() }).ToArray();
        }
        //===================================================
        private String W92_RendiSenzaParteTraCancelletti(String inp_StrOrig)
        {
            // Removes the first "#...#" section, both marks included. Example: "Rumore # Media ...
            // #" becomes "Rumore " with the trailing space kept, which is why some callers add
            // TrimEnd.
            var l = inp_StrOrig.IndexOf("#", 0);
            var r = inp_StrOrig.IndexOf("#", l + 1);
            if ((l < 0) || (r < 0)) return inp_StrOrig;

            var parte = inp_StrOrig.Substring(l, r - l + 1);
            return inp_StrOrig.Replace(parte, "");

        }
        //===================================================


        //==========================================================
        // EVENTI

        private void FrmGraf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the auxiliary and polar windows with this one, because they belong to it.
            if (MOD_FrmAux != null)
            {
                MOD_FrmAux.Close();
                MOD_FrmAux.Dispose();
            }
            if (MOD_FrmGrafPol != null)
            {
                MOD_FrmGrafPol.Close();
                MOD_FrmGrafPol.Dispose();
            }
        }

        /// <summary>
        /// KeyPreview, set in InitializeComponent, lets this handler see keys before the controls
        /// do.
        /// </summary>
        private void FrmGraf_KeyDown(object sender, KeyEventArgs e)
        {

            // Escape works in steps: first it closes the options grid, then it clears a selection
            // and redraws, and only then does it close the window.
            if (e.KeyCode == Keys.Escape)
            {
                if (propGridGraf.Visible)
                {
                    MenuStrumentiOpzioniGrafiche_Click(sender, e);
                    return;
                }
                else
                {
                    if ((IndMediaDa != 0) || (IndMediaA != 0))
                    {
                        IndMediaDa = 0;
                        IndMediaA = 0;
                        A_DisegnaGrafico(false);
                        return;
                    }
                    else
                    {
                        MenuFileEsci_Click(sender, e);
                    }
                }
            }

            // Navigation keys are ignored while a draw is running.
            if (!IstanzaLibera) return;

            if (e.KeyCode == Keys.Home) W27_SpostaAscisseAUnEstremo(false);
            if (e.KeyCode == Keys.End) W27_SpostaAscisseAUnEstremo(true);
            if (e.KeyCode == Keys.Down) W26_SpostaOrdinate(-1);
            if (e.KeyCode == Keys.Left) W25_SpostaAscisse(-1);
            if (e.KeyCode == Keys.Right) W25_SpostaAscisse(+1);
            if (e.KeyCode == Keys.Up) W26_SpostaOrdinate(1);
            // Redrawing right away shows the new "Clic imposta" hint in the caption.
            if (e.KeyCode == Keys.M)
            {
                W30_TurnoDiIndMediaDa = !W30_TurnoDiIndMediaDa;
                A_DisegnaGrafico(false);
            }
        }

        private void FrmGraf_Load(object sender, EventArgs e)
        {
            // The tables are copied at load, so callers must set TabY, and any overlays, before
            // showing the form.
            W17_SalvaContenutiTabelle();
            propGridGraf.SelectedObject = GraGt.OpzGraf;
            propGridGraf.Text = "Ctrl+G quando finito";
            // Keeps the original X-extremes option for W29, because panning and zoom overwrite it.
            XSaveEstremiAuto = GraGt.OpzGraf.XEstremiAuto;

            var lenTab = TabY.Length;
            // A table of one point or none gets a warning in the caption. The optional menus then
            // stay hidden.
            if (lenTab <= 1)
            {
                this.Text = "*** LA TABELLA CON I DATI E' TROPPO PICCOLA, NON SI PUO' FARE IL GRAFICO ***";
                return;
            }

            if (MostraMenuNormalizz) MenuStrumentiNormalizzazione.Visible = true;
            if (MostraMenuSelett) MenuStrumentiSelettivita.Visible = true;
        }

        /// <summary>
        /// Every resize rebuilds the bitmap, resets the zooms and redraws with the current options.
        /// </summary>
        private void FrmGraf_SizeChanged(object sender, EventArgs e)
        {
            W12_RidimensionaControlli();
            W29_FaiResetDegliZoom();
            A_DisegnaGrafico(false);
        }

        private void MenuFileConfronta_Click(object sender, EventArgs e)
        {
            String mess = "";
            mess += "ALLA PRIMA RICHIESTA seleziona il file da sovrapporre per ultimo." + CRLF;
            mess += "PER ANNULLARE, alla richiesta del nome premi Escape, o clicca su Annulla." + CRLF;
            mess += CRLF;
            mess += "POI ALLA SECONDA RICHIESTA seleziona da 1 a 3 file da mostrare sovrapposti per primi" + CRLF;
            mess += "PER ANNULLARE, alla richiesta dei nomi premi Escape, o clicca su Annulla." + CRLF;
            MessageBox.Show(mess, "FILE DA CONFRONTARE", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // prima richiesta: nome del file che verrà mostrato in secondo piano per ultimo
            var nomeUltimo = W47_RendiNomeFileUltimoSuGraf();
            // Cancelling the first dialog ends the request.
            if (nomeUltimo == "") return;

            // successiva richiesta
            var nomiPrimi = W48_RendiNomiAltriFilePrimiSuGraf();
            if ((nomeUltimo == "") || (nomiPrimi.Length == 0) || (nomiPrimi[0] == "")) return;

            // The file chosen first goes at the end of the list, so it is read last and becomes
            // the highest-numbered overlay.
            String[] tabNomiIn = new string[nomiPrimi.Length + 1];

            Array.Copy(nomiPrimi, tabNomiIn, nomiPrimi.Length);
            tabNomiIn[tabNomiIn.Length - 1] = nomeUltimo;

            // disegna
            this.W14_ConfrontaPiuFileDati(tabNomiIn);
        }

        private void MenuFileCombinaGrafici_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Title = "SCEGLI DUE FILE. PRENDE SOLO IL DUT AA DI OGNUNO.";
            if (openFile.InitialDirectory == null)
            {
                openFile.InitialDirectory = "C:\\";
            }
            openFile.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFile.FilterIndex = 1;
            openFile.Multiselect = true;
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                string[] nomiFile = openFile.FileNames;
                // Exactly two files are required; their order is the order the dialog returns.
                if (nomiFile.Length == 2)
                {
                    W40_CombinaDueFileDati(nomiFile[0], nomiFile[1]);
                }
                else
                {
                    MessageBox.Show("Devi selezionare due file! E dello stesso tipo!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            openFile.Dispose();
        }

        private void MenuFileEsci_Click(object sender, EventArgs e)
        {
            // The busy flag is released before closing.
            IstanzaLibera = true;
            this.Close();
        }

        private void MenuFileMostraDati_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            if (openFile.InitialDirectory == null)
            {
                openFile.InitialDirectory = "C:\\";
            }
            openFile.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFile.FilterIndex = 1;
            openFile.Multiselect = false;
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                string[] nomiFile = openFile.FileNames;
                // The dialog is single-select, so the length test guards against anything other
                // than one name.
                if (nomiFile.Length == 1)
                {
                    W15_MostraUnFileDati(nomiFile[0]);
                }
                else
                {
                    MessageBox.Show("Devi selezionare un solo file!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            openFile.Dispose();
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
            // Shows the help text in a maximized, centred text window.
            GT_NS_FRMTESTO.GT_Frm_Testo FrmAux = new GT_NS_FRMTESTO.GT_Frm_Testo();
            FrmAux.StartPosition = FormStartPosition.CenterScreen;
            FrmAux.WindowState = FormWindowState.Maximized;
            var txt = W33_RendiTestoHelp();
            FrmAux.Testo = txt;
            FrmAux.Show();
        }

        private void MenuStrumentiDeltaPC_Click(object sender, EventArgs e)
        {
            int deltaPunti = W32_RendiDeltaPuntiDaUtente();
            W41_MostraGraficoDeltaPercent(TabY, deltaPunti, ref MOD_FrmAux);
        }

        private void MenuStrumentiDerivata_Click(object sender, EventArgs e)
        {
            var deltaPunti = W32_RendiDeltaPuntiDaUtente();
            W31_MostraGraficoDerivata(TabY, deltaPunti, ref MOD_FrmAux);
        }

        private void MenuStrumentiFoto_Click(object sender, EventArgs e)
        {
            W42_CreaFotoConGraficoStatico(TabY, TabY_2, TabY_3, TabY_4, ref MOD_FrmAux);
        }

        private void MenuStrumentiIntegrale_Click(object sender, EventArgs e)
        {
            var costIntegrazione = W35_RendiCostanteIntegrazioneDaUtente();
            W34_MostraGraficoIntegrale(TabY, costIntegrazione, ref MOD_FrmAux);
        }

        private void MenuStrumentiMediaDaIni_Click(object sender, EventArgs e)
        {

            // Refused for titles containing "ALLAN" or "ULT RESET" (case-insensitive) or
            // "DALL'INIZIO" (as W37 itself writes it), so a running mean is never applied to such
            // a table.
            var maiuscolo = this.Title.ToUpper();
            if (maiuscolo.Contains("ALLAN") || maiuscolo.Contains("ULT RESET") ||
                this.Title.Contains("DALL'INIZIO"))
            {
                MessageBox.Show("Per dev. di Allan o medie da inizio o ultimo reset\r\nLA MEDIA DALL'INIZIO NON È AMMESSA",
                            "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Equal indices, including the no-selection case 0/0, mean the whole table.
            if (IndMediaDa == IndMediaA)
            {
                W37_MostraGraficoMediaDaInizio(XValMin, XValMax, TabY, " - TUTTI GLI ELEMENTI", ref MOD_FrmAux);
            }
            else
            {
                // Inclusive slice of the raw primary table, labelled with 1-based element numbers.
                Double[] tabTemp = new Double[IndMediaA - IndMediaDa + 1];
                Array.Copy(MOD_TabY, IndMediaDa, tabTemp, 0, tabTemp.Length);
                var addStr = String.Format(" - Elementi Da {0:####,###,##0} A {1:####,###,##0}", IndMediaDa + 1, IndMediaA + 1);
                // X bounds of the slice, passed on so the child window spans only the selected
                // part.
                var valXDa = XValMin + IndMediaDa * (XValMax - XValMin) / TabY.Length;
                var valXA = XValMin + IndMediaA * (XValMax - XValMin) / TabY.Length;
                W37_MostraGraficoMediaDaInizio(valXDa, valXA, tabTemp, addStr, ref MOD_FrmAux);
            }
        }

        private void MenuStrumentiMediaSmorzata_Click(object sender, EventArgs e)
        {
            var numElem = W39_RendiNumElemDaUtente();
            W38_MostraGraficoMediaSmorzata(TabY, numElem, ref MOD_FrmAux);
        }

        private void MenuStrumentiNormalizzazione_Click(object sender, EventArgs e)
        {
         
        }

        private void MenuStrumentiOpzioniGrafiche_Click(object sender, EventArgs e)
        {
            // When shown, the grid fills the window for editing GraGt.OpzGraf. When hidden, the
            // edited options are applied and the graph is redrawn.
            propGridGraf.Visible = !propGridGraf.Visible;
            if (propGridGraf.Visible)
            {
                // abilita propgrid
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
                A_DisegnaGrafico(false);
            }
            this.MenuStrumentiOpzioniGrafiche.Checked = propGridGraf.Visible;
        }

        private void MenuStrumentiPolare_Click(object sender, EventArgs e)
        {
            // The polar view is offered only for linear axes.
            if (GraGt.LegXIsLog || GraGt.LegYIsLog)
            {
                MessageBox.Show("Si fa il diagramma polare solo di grafici con scala lineare",
                                "SCALA LOGARITMICA");
                return;
            }
            // The fields are passed directly, so a selection restricts the polar view to its span.
            W45_MostraDiagrammaPolare(TabY, TabY_2, MOD_IndMediaDa, MOD_IndMediaA, ref MOD_FrmGrafPol);
        }

        private void MenuStrumentiSelettivita_Click(object sender, EventArgs e)
        {
        }

        private void MenuStrumentiStatistiche_Click(object sender, EventArgs e)
        {
            // mostra il frammento tutto
            W36_MostraProspettoStatistiche(XValMin, XValMax, TabY, " - TUTTI GLI ELEMENTI GRUPPO 1");

            // A second statistics window follows for the selected slice whenever the two indices
            // differ.
            if (0 != IndMediaA - IndMediaDa)
            {
                // mostra il frammento selezionato
                Double[] tabTemp = new Double[IndMediaA - IndMediaDa + 1];
                Array.Copy(MOD_TabY, IndMediaDa, tabTemp, 0, tabTemp.Length);
                var addStr = String.Format(" - Elementi Da {0:####,###,##0} A {1:####,###,##0} GRUPPO 1", IndMediaDa + 1, IndMediaA + 1);
                var valXDa = XValMin + IndMediaDa * (XValMax - XValMin) / TabY.Length;
                var valXA = XValMin + IndMediaA * (XValMax - XValMin) / TabY.Length;
                W36_MostraProspettoStatistiche(valXDa, valXA, tabTemp, addStr, IndMediaDa);
            }
        }

        private void MenuStrumentiUnoOgni_Click(object sender, EventArgs e)
        {
            int numDa;
            int numOgni;

            // Asks for step and start, then opens the reduced table in the shared slot.
            W43_ChiediNOgniNDa(TabY.Length, out numDa, out numOgni);
            W44_MostraGraficoUnoOgniN(TabY, numDa, numOgni, ref MOD_FrmAux);
        }

        private void MenuVediMedieAGruppi_Click(object sender, EventArgs e)
        {
            // Switching between group and moving means keeps the current window size and
            // recomputes every present table from its saved copy.
            W29_FaiResetDegliZoom();
            MenuVediMedieAGruppi.Checked = !MenuVediMedieAGruppi.Checked;
            MediaAGruppi = MenuVediMedieAGruppi.Checked;

            // verifica se c'è da ricalcolarle, se non ci sono non fa nulla
            if (MOD_TabSaveTabY == null) return;

            // Assigning through the property also clears the comparison extremes.
            TabY = W28_RendiTabMedieMobili(MOD_TabSaveTabY, MOD_NumElemMedMobGru);
            if (TabY_2 != null) { TabY_2 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_2, MOD_NumElemMedMobGru); }
            if (TabY_3 != null) { TabY_3 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_3, MOD_NumElemMedMobGru); }
            if (TabY_4 != null) { TabY_4 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_4, MOD_NumElemMedMobGru); }

            A_DisegnaGrafico(false);
        }

        private void MenuVediMedieMobili_Click(object sender, EventArgs e)
        {
            // The zooms are reset because the averaged table may have a different length.
            W29_FaiResetDegliZoom();

            var maiuscolo = this.Title.ToUpper();
            if (maiuscolo.Contains("ALLAN") || maiuscolo.Contains("ULT RESET") ||
                this.Title.Contains("DALL'INIZIO"))
            {
                MessageBox.Show("Per dev. di Allan o medie da inizio o ultimo reset\r\nLA MEDIA MOBILE NON È AMMESSA",
                            "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Cycle of window sizes: 0, 2, then doubling while below Length/4, then back to 0. For
            // 100 points that is 0, 2, 4, 8, 16, 32, 0.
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

            // Always computed from the saved raw copies, so each step averages raw data.
            TabY = W28_RendiTabMedieMobili(MOD_TabSaveTabY, MOD_NumElemMedMobGru);
            if (TabY_2 != null) { TabY_2 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_2, MOD_NumElemMedMobGru); }
            if (TabY_3 != null) { TabY_3 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_3, MOD_NumElemMedMobGru); }
            if (TabY_4 != null) { TabY_4 = W28_RendiTabMedieMobili(MOD_TabSaveTabY_4, MOD_NumElemMedMobGru); }

            A_DisegnaGrafico(false);
        }

        private void MenuVediSfondoChiaro_Click(object sender, EventArgs e)
        {
            // The check mark only tracks the toggle; the colours themselves are inverted by W18.
            MenuVediSfondoChiaro.Checked = !MenuVediSfondoChiaro.Checked;
            W18_InvertiColoriSfondo();
            A_DisegnaGrafico(false);
        }

        private void MenuVediSpessore_Click(object sender, EventArgs e)
        {
            // si muove nel range 1-3
            GraGt.OpzGraf.SpessoreTracce = (byte)((GraGt.OpzGraf.SpessoreTracce % 3) + 1);
            // Trace thickness cycles 1, 2, 3, 1; a value of 0 becomes 1.
            A_DisegnaGrafico(false);
        }

        private void MenuVediZoomAscisse_Click(object sender, EventArgs e)
        {
            // Each click halves the visible X fraction, centred on the mouse.
            MOD_FattZoomAsc /= INCR_DIM_ZOOM;

            // se troppo stretta dopo il click la chiude
            if (TabY.Length * MOD_FattZoomAsc < 10)
            {
                // Fewer than 10 visible points resets the zoom. Example: 1000 points give 15.6
                // after six clicks; the seventh gives 7.8, so the view returns to the full range.
                MenuVediZoomAscisse.Checked = false;
                GraGt.RefreshDaOpzioniIniziali();
                MOD_FattZoomAsc = 1;
                MOD_FattZoomOrd = 1;
                A03_DisegnaGraficoCompletoSincrono();
            }
            else
            {
                // setta il flag e i valori dei cursori
                GraGt.OpzGraf.XEstremiAuto = true;
                MenuVediZoomAscisse.Checked = true;
                // The mouse is read from the screen, so a position outside the picture box falls
                // back to the left edge.
                var x = W21_RendiXMouseSuPicBGraf();
                if ((x < 0) || (x > PicBGraf.Width)) x = 0;
                W19_PreparaZoomAscisse(x, MOD_FattZoomAsc);
                A03_DisegnaGraficoCompletoSincrono();
            }
        }

        private void MenuVediZoomInverti_Click(object sender, EventArgs e)
        {
            // Only the ordinate zoom reads this: when checked, Shift+click zooms out instead of
            // in.
            MenuVediZoomInverti.Checked = !MenuVediZoomInverti.Checked;
        }

        private void MenuVediZoomOrdinate_Click(object sender, EventArgs e)
        {
            // The factor is divided to zoom in, or multiplied when the invert option is checked.
            if (MenuVediZoomInverti.Checked)
            {
                MOD_FattZoomOrd *= INCR_DIM_ZOOM;
            }
            else
            {
                MOD_FattZoomOrd /= INCR_DIM_ZOOM;
            }

            // se nei range proporzionali conservati, calcola
            if ((MOD_FattZoomOrd > 0.0001) && (MOD_FattZoomOrd < 1000))
            {
                // Inside (0.0001, 1000) the Y window is rebuilt around the mouse. Outside that
                // range both zooms reset to the initial options.
                MenuVediZoomOrdinate.Checked = true;
                var y = W22_RendiYMouseSuPicBGraf();
                if ((y < 0) || (y > PicBGraf.Width)) y = 0;
                W23_PreparaZoomOrdinate(y, MOD_FattZoomOrd);
            }
            else
            {
                // se no torna agli estremi
                MenuVediZoomOrdinate.Checked = false;
                GraGt.RefreshDaOpzioniIniziali();
                MOD_FattZoomOrd = 1;
                MOD_FattZoomAsc = 1;
            }

            A03_DisegnaGraficoCompletoSincrono();
        }

        private void MenuVediZoomReset_Click(object sender, EventArgs e)
        {
            // Rebuilds the options as well, so the scale returns to the initial X and Y extremes.
            W29_FaiResetDegliZoom();
            A_DisegnaGrafico(true);
        }

        private void PicBGraf_Click(object sender, EventArgs e)
        {
            // Reads the live modifier state. Ctrl+Shift resets, Ctrl zooms X, Shift zooms Y, and a
            // plain click sets one of the two mean indices.
            Microsoft.VisualBasic.Devices.Keyboard kb = new Microsoft.VisualBasic.Devices.Keyboard();
            if (kb.CtrlKeyDown && kb.ShiftKeyDown) { MenuVediZoomReset_Click(sender, e); return; }
            if (kb.CtrlKeyDown) { MenuVediZoomAscisse_Click(sender, e); return; }
            if (kb.ShiftKeyDown) { MenuVediZoomOrdinate_Click(sender, e); return; }

            var x = W21_RendiXMouseSuPicBGraf();
            this.W30_SetIndiciMedieDaClicMouse(x);
            A_DisegnaGrafico(false);
        }

        private void PicBGraf_MouseMove(object sender, MouseEventArgs e)
        {
            // Every move goes through the tooltip logic, which applies its own 300 ms limit.
            W20_MostraDatiSorvolatiDaMouse(sender, e);
        }

        //==========================================================
        // LAYOUT

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip MenuStripGraf;
        private System.Windows.Forms.ToolStripMenuItem MenuFile;
        private System.Windows.Forms.ToolStripMenuItem MenuFileEsci;
        private System.Windows.Forms.ToolStripMenuItem MenuFileSalva;
        /// <summary>
        /// Shows MOD_Bmp. It holds the Click and MouseMove handlers that drive selection, zoom and
        /// the tooltip.
        /// </summary>
        private System.Windows.Forms.PictureBox PicBGraf;
        private System.Windows.Forms.StatusStrip staStrip;
        /// <summary>
        /// Bound at Load to GraGt.OpzGraf. Edits take effect only when the grid is hidden again
        /// (menu, Ctrl+G or Escape).
        /// </summary>
        private System.Windows.Forms.PropertyGrid propGridGraf;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumenti;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiOpzioniGrafiche;
        private System.Windows.Forms.ToolStripMenuItem MenuFileSalvaDati;
        private System.Windows.Forms.ToolStripMenuItem MenuFileConfronta;
        private System.Windows.Forms.ToolStripMenuItem MenuHelp;
        private System.Windows.Forms.ToolStripMenuItem MenuHelpHelp;
        private System.Windows.Forms.ToolStripMenuItem MenuFileMostraDati;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiStatistiche;
        private System.Windows.Forms.ToolStripSeparator MenuStrumentiSep1;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiDerivata;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiIntegrale;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiMediaDaIni;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiMediaSmorzata;
        private System.Windows.Forms.ToolStripMenuItem MenuFileCombinaGrafici;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiFoto;
        private System.Windows.Forms.ToolStripMenuItem MenuVedi;
        private System.Windows.Forms.ToolStripMenuItem MenuVediSfondoChiaro;
        private System.Windows.Forms.ToolStripMenuItem MenuVediSpessore;
        private System.Windows.Forms.ToolStripMenuItem MenuVediZoomAscisse;
        private System.Windows.Forms.ToolStripMenuItem MenuVediZoomOrdinate;
        private System.Windows.Forms.ToolStripMenuItem MenuVediZoomReset;
        private System.Windows.Forms.ToolStripMenuItem MenuVediMedieMobili;
        private System.Windows.Forms.ToolStripMenuItem MenuVediZoomInverti;
        private System.Windows.Forms.ToolStripMenuItem MenuVediMedieAGruppi;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiDeltaPC;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiUnoOgni;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiPolare;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiNormalizzazione;
        private System.Windows.Forms.ToolStripMenuItem MenuStrumentiSelettivita;

        /// <summary>
        /// The container of designer components is disposed together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the File, Vedi, Strumenti and "?" menus with their shortcut keys, the picture
        /// box, the status strip and the hidden property grid. It wires every handler and sets
        /// KeyPreview so FrmGraf_KeyDown sees keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.MenuStripGraf = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileSalva = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileSalvaDati = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileConfronta = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileCombinaGrafici = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileMostraDati = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVedi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediSfondoChiaro = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediSpessore = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomAscisse = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomOrdinate = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomInverti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediMedieMobili = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuVediMedieAGruppi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiDeltaPC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiDerivata = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiPolare = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiFoto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiIntegrale = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiMediaDaIni = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiMediaSmorzata = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiUnoOgni = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiStatistiche = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuStrumentiOpzioniGrafiche = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiNormalizzazione = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrumentiSelettivita = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.PicBGraf = new System.Windows.Forms.PictureBox();
            this.staStrip = new System.Windows.Forms.StatusStrip();
            this.propGridGraf = new System.Windows.Forms.PropertyGrid();
            this.MenuStripGraf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStripGraf
            // 
            this.MenuStripGraf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuVedi,
            this.MenuStrumenti,
            this.MenuHelp});
            this.MenuStripGraf.Location = new System.Drawing.Point(0, 0);
            this.MenuStripGraf.Name = "MenuStripGraf";
            this.MenuStripGraf.Size = new System.Drawing.Size(800, 24);
            this.MenuStripGraf.TabIndex = 0;
            this.MenuStripGraf.Text = "menuStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFileSalva,
            this.MenuFileSalvaDati,
            this.MenuFileConfronta,
            this.MenuFileCombinaGrafici,
            this.MenuFileMostraDati,
            this.MenuFileEsci});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(37, 20);
            this.MenuFile.Text = "&File";
            // 
            // MenuFileSalva
            // 
            this.MenuFileSalva.Name = "MenuFileSalva";
            this.MenuFileSalva.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.MenuFileSalva.Size = new System.Drawing.Size(286, 22);
            this.MenuFileSalva.Text = "&Salva come file .PNG";
            this.MenuFileSalva.Click += new System.EventHandler(this.MenuFileSalva_Click);
            // 
            // MenuFileSalvaDati
            // 
            this.MenuFileSalvaDati.Name = "MenuFileSalvaDati";
            this.MenuFileSalvaDati.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.MenuFileSalvaDati.Size = new System.Drawing.Size(286, 22);
            this.MenuFileSalvaDati.Text = "Salva i &Dati";
            this.MenuFileSalvaDati.Click += new System.EventHandler(this.MenuFileSalvaDati_Click);
            // 
            // MenuFileConfronta
            // 
            this.MenuFileConfronta.Name = "MenuFileConfronta";
            this.MenuFileConfronta.Size = new System.Drawing.Size(286, 22);
            this.MenuFileConfronta.Text = "Confronta più gruppi di dati salvati (2-4)";
            this.MenuFileConfronta.Click += new System.EventHandler(this.MenuFileConfronta_Click);
            // 
            // MenuFileCombinaGrafici
            // 
            this.MenuFileCombinaGrafici.Name = "MenuFileCombinaGrafici";
            this.MenuFileCombinaGrafici.Size = new System.Drawing.Size(286, 22);
            this.MenuFileCombinaGrafici.Text = "Combina due grafici con +-*/";
            this.MenuFileCombinaGrafici.Click += new System.EventHandler(this.MenuFileCombinaGrafici_Click);
            // 
            // MenuFileMostraDati
            // 
            this.MenuFileMostraDati.Name = "MenuFileMostraDati";
            this.MenuFileMostraDati.Size = new System.Drawing.Size(286, 22);
            this.MenuFileMostraDati.Text = "Mostra un file di dati";
            this.MenuFileMostraDati.Click += new System.EventHandler(this.MenuFileMostraDati_Click);
            // 
            // MenuFileEsci
            // 
            this.MenuFileEsci.Name = "MenuFileEsci";
            this.MenuFileEsci.ShortcutKeyDisplayString = "Escape o CRTL+E";
            this.MenuFileEsci.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.MenuFileEsci.Size = new System.Drawing.Size(286, 22);
            this.MenuFileEsci.Text = "&Esci";
            this.MenuFileEsci.Click += new System.EventHandler(this.MenuFileEsci_Click);
            // 
            // MenuVedi
            // 
            this.MenuVedi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuVediSfondoChiaro,
            this.MenuVediSpessore,
            this.MenuVediZoomAscisse,
            this.MenuVediZoomOrdinate,
            this.MenuVediZoomInverti,
            this.MenuVediZoomReset,
            this.MenuVediMedieMobili,
            this.MenuVediMedieAGruppi});
            this.MenuVedi.Name = "MenuVedi";
            this.MenuVedi.Size = new System.Drawing.Size(41, 20);
            this.MenuVedi.Text = "&Vedi";
            // 
            // MenuVediSfondoChiaro
            // 
            this.MenuVediSfondoChiaro.Name = "MenuVediSfondoChiaro";
            this.MenuVediSfondoChiaro.ShortcutKeyDisplayString = "";
            this.MenuVediSfondoChiaro.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.MenuVediSfondoChiaro.Size = new System.Drawing.Size(396, 22);
            this.MenuVediSfondoChiaro.Text = "Sfondo &Chiaro";
            this.MenuVediSfondoChiaro.Click += new System.EventHandler(this.MenuVediSfondoChiaro_Click);
            // 
            // MenuVediSpessore
            // 
            this.MenuVediSpessore.Name = "MenuVediSpessore";
            this.MenuVediSpessore.ShortcutKeyDisplayString = "";
            this.MenuVediSpessore.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.MenuVediSpessore.Size = new System.Drawing.Size(396, 22);
            this.MenuVediSpessore.Text = "&Spessore tracce";
            this.MenuVediSpessore.Click += new System.EventHandler(this.MenuVediSpessore_Click);
            // 
            // MenuVediZoomAscisse
            // 
            this.MenuVediZoomAscisse.Name = "MenuVediZoomAscisse";
            this.MenuVediZoomAscisse.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.MenuVediZoomAscisse.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomAscisse.Text = "Zoom &Ascisse";
            this.MenuVediZoomAscisse.Click += new System.EventHandler(this.MenuVediZoomAscisse_Click);
            // 
            // MenuVediZoomOrdinate
            // 
            this.MenuVediZoomOrdinate.Name = "MenuVediZoomOrdinate";
            this.MenuVediZoomOrdinate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.MenuVediZoomOrdinate.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomOrdinate.Text = "&Zoom Ordinate";
            this.MenuVediZoomOrdinate.Click += new System.EventHandler(this.MenuVediZoomOrdinate_Click);
            // 
            // MenuVediZoomInverti
            // 
            this.MenuVediZoomInverti.Name = "MenuVediZoomInverti";
            this.MenuVediZoomInverti.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomInverti.Text = "Zoom, Inverti azione (Solo Ordinate)";
            this.MenuVediZoomInverti.Click += new System.EventHandler(this.MenuVediZoomInverti_Click);
            // 
            // MenuVediZoomReset
            // 
            this.MenuVediZoomReset.Name = "MenuVediZoomReset";
            this.MenuVediZoomReset.Size = new System.Drawing.Size(396, 22);
            this.MenuVediZoomReset.Text = "Zoom, Reset degli    (anche Shift+Ctrl+clic)";
            this.MenuVediZoomReset.Click += new System.EventHandler(this.MenuVediZoomReset_Click);
            // 
            // MenuVediMedieMobili
            // 
            this.MenuVediMedieMobili.Name = "MenuVediMedieMobili";
            this.MenuVediMedieMobili.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.MenuVediMedieMobili.Size = new System.Drawing.Size(396, 22);
            this.MenuVediMedieMobili.Text = "Medie mobili o a gruppi 1-3-9-27...";
            this.MenuVediMedieMobili.Click += new System.EventHandler(this.MenuVediMedieMobili_Click);
            // 
            // MenuVediMedieAGruppi
            // 
            this.MenuVediMedieAGruppi.Name = "MenuVediMedieAGruppi";
            this.MenuVediMedieAGruppi.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.G)));
            this.MenuVediMedieAGruppi.Size = new System.Drawing.Size(396, 22);
            this.MenuVediMedieAGruppi.Text = "Medie a gruppi (se checked, se no mobili)";
            this.MenuVediMedieAGruppi.Click += new System.EventHandler(this.MenuVediMedieAGruppi_Click);
            // 
            // MenuStrumenti
            // 
            this.MenuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStrumentiDeltaPC,
            this.MenuStrumentiDerivata,
            this.MenuStrumentiPolare,
            this.MenuStrumentiFoto,
            this.MenuStrumentiIntegrale,
            this.MenuStrumentiMediaDaIni,
            this.MenuStrumentiMediaSmorzata,
            this.MenuStrumentiUnoOgni,
            this.MenuStrumentiStatistiche,
            this.MenuStrumentiSep1,
            this.MenuStrumentiOpzioniGrafiche,
            this.MenuStrumentiNormalizzazione,
            this.MenuStrumentiSelettivita});
            this.MenuStrumenti.Name = "MenuStrumenti";
            this.MenuStrumenti.Size = new System.Drawing.Size(71, 20);
            this.MenuStrumenti.Text = "&Strumenti";
            // 
            // MenuStrumentiDeltaPC
            // 
            this.MenuStrumentiDeltaPC.Name = "MenuStrumentiDeltaPC";
            this.MenuStrumentiDeltaPC.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.P)));
            this.MenuStrumentiDeltaPC.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiDeltaPC.Text = "Delta % f(n) / f(n-1)";
            this.MenuStrumentiDeltaPC.Click += new System.EventHandler(this.MenuStrumentiDeltaPC_Click);
            // 
            // MenuStrumentiDerivata
            // 
            this.MenuStrumentiDerivata.Name = "MenuStrumentiDerivata";
            this.MenuStrumentiDerivata.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.MenuStrumentiDerivata.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiDerivata.Text = "&Derivata prima";
            this.MenuStrumentiDerivata.Click += new System.EventHandler(this.MenuStrumentiDerivata_Click);
            // 
            // MenuStrumentiPolare
            // 
            this.MenuStrumentiPolare.Name = "MenuStrumentiPolare";
            this.MenuStrumentiPolare.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.KeysO)));
            this.MenuStrumentiPolare.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiPolare.Text = "Diagramma polare";
            this.MenuStrumentiPolare.Click += new System.EventHandler(this.MenuStrumentiPolare_Click);
            // 
            // MenuStrumentiFoto
            // 
            this.MenuStrumentiFoto.Name = "MenuStrumentiFoto";
            this.MenuStrumentiFoto.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.MenuStrumentiFoto.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiFoto.Text = "Foto, crea grafico duplicato";
            this.MenuStrumentiFoto.Click += new System.EventHandler(this.MenuStrumentiFoto_Click);
            // 
            // MenuStrumentiIntegrale
            // 
            this.MenuStrumentiIntegrale.Name = "MenuStrumentiIntegrale";
            this.MenuStrumentiIntegrale.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.I)));
            this.MenuStrumentiIntegrale.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiIntegrale.Text = "&Integrale di y in dx";
            this.MenuStrumentiIntegrale.Click += new System.EventHandler(this.MenuStrumentiIntegrale_Click);
            // 
            // MenuStrumentiMediaDaIni
            // 
            this.MenuStrumentiMediaDaIni.Name = "MenuStrumentiMediaDaIni";
            this.MenuStrumentiMediaDaIni.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            this.MenuStrumentiMediaDaIni.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiMediaDaIni.Text = "Media progressiva dall'inizio";
            this.MenuStrumentiMediaDaIni.Click += new System.EventHandler(this.MenuStrumentiMediaDaIni_Click);
            // 
            // MenuStrumentiMediaSmorzata
            // 
            this.MenuStrumentiMediaSmorzata.Name = "MenuStrumentiMediaSmorzata";
            this.MenuStrumentiMediaSmorzata.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Z)));
            this.MenuStrumentiMediaSmorzata.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiMediaSmorzata.Text = "Media \"smorzata\"";
            this.MenuStrumentiMediaSmorzata.Click += new System.EventHandler(this.MenuStrumentiMediaSmorzata_Click);
            // 
            // MenuStrumentiUnoOgni
            // 
            this.MenuStrumentiUnoOgni.Name = "MenuStrumentiUnoOgni";
            this.MenuStrumentiUnoOgni.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiUnoOgni.Text = "Solo un valore ogni n...";
            this.MenuStrumentiUnoOgni.Click += new System.EventHandler(this.MenuStrumentiUnoOgni_Click);
            // 
            // MenuStrumentiStatistiche
            // 
            this.MenuStrumentiStatistiche.Name = "MenuStrumentiStatistiche";
            this.MenuStrumentiStatistiche.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.T)));
            this.MenuStrumentiStatistiche.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiStatistiche.Text = "S&tatistiche";
            this.MenuStrumentiStatistiche.Click += new System.EventHandler(this.MenuStrumentiStatistiche_Click);
            // 
            // MenuStrumentiSep1
            // 
            this.MenuStrumentiSep1.Name = "MenuStrumentiSep1";
            this.MenuStrumentiSep1.Size = new System.Drawing.Size(325, 6);
            // 
            // MenuStrumentiOpzioniGrafiche
            // 
            this.MenuStrumentiOpzioniGrafiche.Name = "MenuStrumentiOpzioniGrafiche";
            this.MenuStrumentiOpzioniGrafiche.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.MenuStrumentiOpzioniGrafiche.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiOpzioniGrafiche.Text = "Opzioni &Grafiche";
            this.MenuStrumentiOpzioniGrafiche.Click += new System.EventHandler(this.MenuStrumentiOpzioniGrafiche_Click);
            // 
            // MenuStrumentiNormalizzazione
            // 
            this.MenuStrumentiNormalizzazione.Name = "MenuStrumentiNormalizzazione";
            this.MenuStrumentiNormalizzazione.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.N)));
            this.MenuStrumentiNormalizzazione.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiNormalizzazione.Text = "Crea file per normalizzazione";
            this.MenuStrumentiNormalizzazione.Visible = false;
            this.MenuStrumentiNormalizzazione.Click += new System.EventHandler(this.MenuStrumentiNormalizzazione_Click);
            // 
            // MenuStrumentiSelettivita
            // 
            this.MenuStrumentiSelettivita.Name = "MenuStrumentiSelettivita";
            this.MenuStrumentiSelettivita.Size = new System.Drawing.Size(328, 22);
            this.MenuStrumentiSelettivita.Text = "Selettività dal grafico";
            this.MenuStrumentiSelettivita.Visible = false;
            this.MenuStrumentiSelettivita.Click += new System.EventHandler(this.MenuStrumentiSelettivita_Click);
            // 
            // MenuHelp
            // 
            this.MenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelpHelp});
            this.MenuHelp.Name = "MenuHelp";
            this.MenuHelp.Size = new System.Drawing.Size(24, 20);
            this.MenuHelp.Text = "&?";
            // 
            // MenuHelpHelp
            // 
            this.MenuHelpHelp.Name = "MenuHelpHelp";
            this.MenuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.MenuHelpHelp.Size = new System.Drawing.Size(118, 22);
            this.MenuHelpHelp.Text = "Help";
            this.MenuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelp_Click);
            // 
            // PicBGraf
            // 
            this.PicBGraf.BackColor = System.Drawing.Color.Black;
            this.PicBGraf.Location = new System.Drawing.Point(0, 24);
            this.PicBGraf.Name = "PicBGraf";
            this.PicBGraf.Size = new System.Drawing.Size(800, 404);
            this.PicBGraf.TabIndex = 1;
            this.PicBGraf.TabStop = false;
            this.PicBGraf.Click += new System.EventHandler(this.PicBGraf_Click);
            this.PicBGraf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicBGraf_MouseMove);
            // 
            // staStrip
            // 
            this.staStrip.BackColor = System.Drawing.Color.LightGray;
            this.staStrip.Location = new System.Drawing.Point(0, 428);
            this.staStrip.Name = "staStrip";
            this.staStrip.Size = new System.Drawing.Size(800, 22);
            this.staStrip.TabIndex = 2;
            this.staStrip.Text = "statusStrip1";
            // 
            // propGridGraf
            // 
            this.propGridGraf.Location = new System.Drawing.Point(0, 295);
            this.propGridGraf.Name = "propGridGraf";
            this.propGridGraf.Size = new System.Drawing.Size(130, 130);
            this.propGridGraf.TabIndex = 3;
            this.propGridGraf.ViewBackColor = System.Drawing.Color.PaleGreen;
            this.propGridGraf.Visible = false;
            // 
            // FrmGraf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.propGridGraf);
            this.Controls.Add(this.staStrip);
            this.Controls.Add(this.PicBGraf);
            this.Controls.Add(this.MenuStripGraf);
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenuStripGraf;
            this.Name = "FrmGraf";
            this.Text = "FrmGraf";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGraf_FormClosing);
            this.Load += new System.EventHandler(this.FrmGraf_Load);
            this.SizeChanged += new System.EventHandler(this.FrmGraf_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGraf_KeyDown);
            this.MenuStripGraf.ResumeLayout(false);
            this.MenuStripGraf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBGraf)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
//==========================================================
