/*
 * Main window of a frequency-measurement program. It reads text lines from one or two serial
 * ports, turns each line that contains "F:" into a DatiMis record, and appends the record to a
 * growing table per device, with moving averages and running statistics. Each port's DataReceived
 * handler reads a line on the port's thread and posts it with BeginInvoke to
 * A_ElabSerEventDrivenPrimario or A_ElabSerEventDrivenSecondario. The rest of the work therefore
 * runs on the UI thread: A91 parses, A92 stores, B updates statistics, and only the primary then
 * draws text or graph. Whenever the nominal frequency or a port name changes in the options grid,
 * W23 calls W32, which clears every table and counter and reopens the ports.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PrinoVel;
using GT_NS_FRMTESTO;
using FENREREN;
using Microsoft.VisualBasic.Devices;
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using NS_MisureFA2_Calib;
using NS_MisureFa2_Nomi;
using NS_MisureFa2_Opzioni;
using NS_MisureFa2_Prosp;
using NS_MisureFa2_GrafCont;
using NS_MisureFa2_GrafMain;
using NS_MisureFa2_GrafStor;

namespace MisureFA2
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0044:Aggiungi modificatore readonly", Justification = "<In sospeso>")]
    public class FrmMain : Form
    {
        /// <summary>
        /// InitializeComponent must run first so that propGridMain exists before W22 binds the
        /// options object to it. The graph starts on the same Spostamento value that the End key
        /// sets.
        /// </summary>
        public FrmMain() : base()
        {
            InitializeComponent();
            W22_AssociaPropertyGridConOpzioni();

            MOD_DatiGra.Spostamento = EnumSpostamento.Fine;
        }

        // MAIN (contiene la applicazione)
        private void A_ElabSerEventDrivenPrimario(string inp_RigaLetta)
        {
            // Device index 0 selects the primary table, the primary counters and the calibration
            // factors in A91. For index 0, A_ElabSerEventDriven also refreshes the main display.
            A_ElabSerEventDriven(inp_RigaLetta, MOD_Opzioni, 0, 
                                 ref MOD_TabMis, ref MOD_IndUltElemTabMis, 
                                 ref MOD_StatDaA, ref MOD_DatiGra, ref PicBoxGraph);
        }

        // SECONDARIO
        private void A_ElabSerEventDrivenSecondario(string inp_RigaLetta)
        {
            // Device index 1 stores into the secondary table. A_ElabSerEventDriven returns right
            // after the statistics for this index, so nothing is drawn there.
            A_ElabSerEventDriven(inp_RigaLetta, MOD_Opzioni, 1, 
                                 ref MOD_TabMisSec, ref MOD_IndUltElemTabMisSec, 
                                 ref MOD_StatDaA, ref MOD_DatiGra, ref PicBoxGraph);
            // With a secondary device configured, the continuous graph is refreshed from here,
            // after each secondary reading, with both tables. Without one, the primary path
            // refreshes it instead.
            C_SeDeviMostraGrafCont(MOD_TabMis, MOD_IndUltElemTabMis, 
                                    MOD_TabMisSec, MOD_IndUltElemTabMisSec,
                                    MOD_Opzioni, MOD_StatDaA, ref MOD_DisGrafCont);
        }

        /// <summary>
        /// Not readonly because C_SeDeviMostraGrafCont receives it by ref.
        /// </summary>
        private NS_MisureFa2_GrafCont.MisureFa2_GrafCont MOD_DisGrafCont = new NS_MisureFa2_GrafCont.MisureFa2_GrafCont();
        private readonly MisureFa2_GrafMain MOD_DisGrafMain = new MisureFa2_GrafMain();

        private readonly MisureFa2_GrafStor MOD_DisGrafStor = new MisureFa2_GrafStor();

        /// <summary>
        /// Temporary calibration factor. A91 multiplies each primary reading by it together with
        /// the options' permanent factor, and the two calibration menu commands can change it
        /// through their ref argument.
        /// </summary>
        double MOD_FattCalibTemp = 1.00;

        private const string CRLF = "\r\n";
        /// <summary>
        /// Last values seen by W23. MinValue and "" make the first W23 call differ from the loaded
        /// options and so force a full reset.
        /// </summary>
        private double MOD_W23_FreqNominalePrec = double.MinValue;
        private string MOD_W23_PortNamePrec = "";
        private string MOD_W23_PortNameSecPrec = "";

        /// <summary>
        /// Bound to propGridMain, so edits in the grid change this object directly. It is written
        /// to file when the form closes.
        /// </summary>
        NS_MisureFa2_Opzioni.MisureFa2_Opzioni MOD_Opzioni = new NS_MisureFa2_Opzioni.MisureFa2_Opzioni();

        // aggiornati in MOD_W05_AvviaTimer e in MOD_W06_MostraDurataDaTimer
        static readonly Stopwatch MOD_sWatch = new Stopwatch();
        /// <summary>
        /// Running count and sum of the timings from W06. W32 clears them.
        /// </summary>
        static int MOD_W06_NumMis = 0;
        static double MOD_W06_Somma = 0.0;
        /// <summary>
        /// Index of the last valid entry in MOD_TabMis, with -1 meaning empty. The table starts at
        /// 1024 slots and A92 doubles it when it is full.
        /// </summary>
        int MOD_IndUltElemTabMis = -1;
        NS_MisureFa2_Common.DatiMis[] MOD_TabMis = new NS_MisureFa2_Common.DatiMis[1024];

        int MOD_IndUltElemTabMisSec = -1;
        NS_MisureFa2_Common.DatiMis[] MOD_TabMisSec = new NS_MisureFa2_Common.DatiMis[1024];
        /// <summary>
        /// Number of primary cycles counted by A03 while a nominal frequency is set. It is passed
        /// to the text view and to permanent calibration.
        /// </summary>
        private int MOD_NumCicliAnteCalib;

        /// <summary>
        /// Per-device reading counters and first-reading times, indexed by inp_NumFA2 (0 primary, 1
        /// secondary). W32 clears the counters.
        /// </summary>
        private int[] MOD_A91_NumCicli = new int[2];
        private DateTime[] MOD_A91_OraInizio = new DateTime[2];

        /// <summary>
        /// Tooltip for the graph, plus a stopwatch that limits its updates to one every 100 ms.
        /// </summary>
        readonly ToolTip MOD_W20_TTip = new ToolTip();
        static readonly Stopwatch MOD_W20_sWatch = new Stopwatch();
        /// <summary>
        /// Range selected on the graph with Shift or Ctrl double-clicks. When IndElemDa equals
        /// IndElemA, no range is selected.
        /// </summary>
        DatiStatDaA MOD_StatDaA;
        private NS_MisureFa2_Common.DatiGrafico MOD_DatiGra;

        /// <summary>
        /// Shared pipeline for both devices. It parses the line, appends the reading, updates the
        /// statistics, and for the primary only redraws and counts calibration cycles. The ref
        /// arguments let A92 swap in an enlarged table and let index or statistic changes reach the
        /// caller's fields.
        /// </summary>
        private void A_ElabSerEventDriven(string inp_RigaLetta, NS_MisureFa2_Opzioni.MisureFa2_Opzioni inp_Opz, 
                                          int inp_NumFA2, ref NS_MisureFa2_Common.DatiMis[] io_TabMis, 
                                          ref int io_IndUltElem, ref NS_MisureFa2_Common.DatiStatDaA io_StatDaA,
                                          ref NS_MisureFa2_Common.DatiGrafico io_DatiGra, ref PictureBox io_PicMain)
        {
            W05AvviaTimer();

            DatiMis datiMis = A91_RendiDatiMisuraDaDatiSeriale(inp_RigaLetta, inp_Opz, 
                                                               MOD_FattCalibTemp, inp_NumFA2);

            // The reading is appended before its frequency is checked, so a zero reading also
            // passes through the moving-average step.
            A92_AggiornaTabMis(datiMis, inp_Opz.FreqNominale, ref io_IndUltElem, ref io_TabMis);

            io_DatiGra.NumRisposteTot += 1;
            // A zero frequency comes from an unparsable line, because A91 then returns the default
            // record. It is counted as KO, and the index is stepped back so that the next reading
            // overwrites that slot.
            if (datiMis.Freq == 0.0)
            {
                io_DatiGra.NumRisposteKO += 1;
                io_IndUltElem -= 1;               // queste letture non li metto dentro
                return;
            }

            io_DatiGra.NumRisposteOK += 1;
            B_AggiornaStatistiche(io_IndUltElem, inp_Opz.FreqNominale, ref io_TabMis, ref io_StatDaA);

            // Secondary readings stop here. Display, continuous graph and calibration counting
            // follow only the primary.
            if (inp_NumFA2 > 0) return;

            A01_MostraProspOrGrafMain(io_TabMis, io_IndUltElem, inp_Opz, io_StatDaA, 
                                      ref io_DatiGra, ref PicBoxGraph);

            // Without a secondary port, nobody else refreshes the continuous graph, so the primary
            // does it here.
            if (inp_Opz.PortNameSec == "")
            {
                C_SeDeviMostraGrafCont(io_TabMis, io_IndUltElem, 
                                       MOD_TabMisSec, MOD_IndUltElemTabMisSec, 
                                       inp_Opz, io_StatDaA, ref MOD_DisGrafCont);
            }

            A03_ContaCicliPerCalib(MOD_Opzioni, MOD_FattCalibTemp, ref MOD_NumCicliAnteCalib);

            W06MostraDurataDaTimer("Durata A_... ");
        }

        /// <summary>
        /// Shows the latest reading either as text in TxtDati or as the main graph, depending on
        /// which view is visible.
        /// </summary>
        private void A01_MostraProspOrGrafMain(NS_MisureFa2_Common.DatiMis[] inp_TabMis, int inp_IndUltElem, NS_MisureFa2_Opzioni.MisureFa2_Opzioni inp_Opz, NS_MisureFa2_Common.DatiStatDaA inp_StatDaA, ref NS_MisureFa2_Common.DatiGrafico io_DatiGra, ref PictureBox io_PicMain)
        {
            if (TxtDati.Visible)
            {
                // The text is set to 18 points when maximized and 12 otherwise, keeping the
                // current font name and style.
                if (WindowState == FormWindowState.Maximized)
                {
                    {
                        var withBlock = TxtDati.Font;
                        TxtDati.Font = (Font)new Font(withBlock.Name, 18, withBlock.Style).Clone();
                    }
                }
                else
                {
                    {
                        var withBlock1 = TxtDati.Font;
                        TxtDati.Font = (Font)new Font(withBlock1.Name, 12, withBlock1.Style).Clone();
                    }
                }
                // On Mono a new font gives the docked text box back its designer height: dock it again.
                PerformLayout();

                // The text view shows only the newest table entry, formatted by MisureFa2_Prosp
                // with the current calibration state.
                TxtDati.Text = MisureFa2_Prosp.RendiProspDatiFa2(inp_TabMis[inp_IndUltElem], inp_Opz, MOD_NumCicliAnteCalib, MOD_FattCalibTemp);
            }
            else if (WindowState != FormWindowState.Minimized)
                MOD_DisGrafMain.DisegnaGrafMain(inp_TabMis, inp_IndUltElem, inp_Opz, inp_StatDaA, 
                                                ref io_DatiGra, ref io_PicMain);
        }

        // MODULI per MAIN
        private void A03_ContaCicliPerCalib(NS_MisureFa2_Opzioni.MisureFa2_Opzioni inp_Opz, double inp_FattCalibTemp, ref int io_NumCicliAnteCalib)
        {
            // With no nominal frequency set, the counter stays at 0. Otherwise it grows by one per
            // primary reading.
            if (inp_Opz.FreqNominale == 0.0)
                io_NumCicliAnteCalib = 0;
            else
                io_NumCicliAnteCalib += 1;
        }

        /// <summary>
        /// Builds a DatiMis from one received line. It parses the number, applies calibration,
        /// computes the error when a nominal frequency is set, and stamps time and per-device cycle
        /// count. If parsing fails, it returns the default record, whose Freq is 0, and the caller
        /// counts that as KO.
        /// </summary>
        private NS_MisureFa2_Common.DatiMis A91_RendiDatiMisuraDaDatiSeriale(string inp_RigaLetta, 
                 NS_MisureFa2_Opzioni.MisureFa2_Opzioni inp_Opz, 
                 double inp_FattCalibTemp, int inp_NumFA2)
        {
            var returnValue = default(NS_MisureFa2_Common.DatiMis);
            // Keeps everything after the first five characters except the last one. For a
            // 12-character line, characters 5 through 10 are kept.
            string strNum = inp_RigaLetta.Substring(5, inp_RigaLetta.Length - 6);

            // The decimal point is swapped for a comma, which TryParse reads as the decimal
            // separator whatever the culture.
            strNum = strNum.Replace('.', ',');
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "," };
            double dblNum;
            if (double.TryParse(strNum, System.Globalization.NumberStyles.Float, nfi, out dblNum))
            {
                double.TryParse(strNum, System.Globalization.NumberStyles.Float, nfi, out returnValue.Freq);
            }
            else
            {
                Trace.WriteLine("A91_RendiDatiMisuraDaDatiSeriale Dato non numerico" + inp_RigaLetta);
                return returnValue;
            }

            // Only the primary is calibrated. Example: temporary factor 1.0, permanent factor
            // 1.000002 and a reading of 10,000,000 give 10,000,020. Secondary readings use a
            // factor of 1.0.
            double facc = inp_NumFA2 == 0 ? inp_FattCalibTemp * inp_Opz.FattCalibPerm : 1.0;
            double frCalib = returnValue.Freq * facc;
            returnValue.Freq = frCalib;
            // With a nominal frequency of 0 or less, Errore keeps its default value.
            if (inp_Opz.FreqNominale > 0.0)
            {
                returnValue.Errore = 1.0E+09 * (frCalib - inp_Opz.FreqNominale) / inp_Opz.FreqNominale;
                returnValue.Errore = MisureFa2_Estrai.RendiErrPpbDaFrequenze(frCalib, inp_Opz.FreqNominale);
            }

            // The first reading of a device after start or reset records its start time. TimeDaUR
            // is then the number of seconds since that reading, so the first reading gets 0.
            MOD_A91_NumCicli[inp_NumFA2] += 1;
            returnValue.Ora = DateTime.Now;
            if (MOD_A91_NumCicli[inp_NumFA2] == 1)
                MOD_A91_OraInizio[inp_NumFA2] = DateTime.Now;
            returnValue.TimeDaUR = (returnValue.Ora - MOD_A91_OraInizio[inp_NumFA2]).TotalMilliseconds / 1000;
            returnValue.NumCicli = MOD_A91_NumCicli[inp_NumFA2];
            // Each reading is tagged 1 or 0 according to the "Cambia colore grafico" menu check at
            // the time it arrives.
            returnValue.ColoreCambiato = (byte)(MenuVediCambiaColoreGrafico.Checked ? 1 : 0);
            return returnValue;
        }

        /// <summary>
        /// Appends a reading and fills in its moving averages. When the next index reaches the
        /// array length, for example 1024, the table is replaced by the result of
        /// GT_Array.RendiPreserveArrayGenRedim with twice the length. That is why the table is
        /// passed by ref.
        /// </summary>
        private void A92_AggiornaTabMis(NS_MisureFa2_Common.DatiMis inp_UltMis, double inp_FreqNom, ref int io_IndUltElemTabMis, ref NS_MisureFa2_Common.DatiMis[] io_TabMis)
        {
            io_IndUltElemTabMis += 1;
            if (io_IndUltElemTabMis >= io_TabMis.Length)
            {
                io_TabMis = GT_Array.RendiPreserveArrayGenRedim(io_TabMis, 2 * io_TabMis.Length);
            }

            io_TabMis[io_IndUltElemTabMis] = inp_UltMis;
            A92A_AggiornaMediaMobile10(io_IndUltElemTabMis, inp_FreqNom, ref io_TabMis);
            A92B_AggiornaMediaMobile100(io_IndUltElemTabMis, inp_FreqNom, ref io_TabMis);
        }

        /// <summary>
        /// Averages Freq over the newest reading and up to nine before it. At index 3, entries 3..0
        /// (4 values) are used. At index 25, entries 25..16 are used. The index is at least 0 after
        /// A92, so numVal is never 0.
        /// </summary>
        private void A92A_AggiornaMediaMobile10(int inp_IndUltElemTabMis, double inp_FreqNom, 
                                                ref NS_MisureFa2_Common.DatiMis[] io_TabMis)
        {
            int numVal = 0;
            double sumVal = 0.0;
            for (int a = inp_IndUltElemTabMis; a >= 0; a--)
            {
                if (a <= inp_IndUltElemTabMis - 10) break;

                numVal += 1;
                sumVal += io_TabMis[a].Freq;
            }

            double dblMedia = sumVal / numVal;
            io_TabMis[inp_IndUltElemTabMis].FreqMediaMob10 = dblMedia;
            // The error in ppb is left unset when no nominal frequency is configured.
            if (inp_FreqNom != 0.0)
            {
                io_TabMis[inp_IndUltElemTabMis].ErrMediaMob10 = MisureFa2_Estrai.RendiErrPpbDaFrequenze(dblMedia, inp_FreqNom);
            }
        }

        /// <summary>
        /// Same scheme as A92A over up to 100 readings. At index 250, entries 250..151 are used.
        /// </summary>
        private void A92B_AggiornaMediaMobile100(int inp_IndUltElemTabMis, double inp_FreqNom, ref NS_MisureFa2_Common.DatiMis[] io_TabMis)
        {
            int numVal = 0;
            double sumVal = 0.0;
            for (int a = inp_IndUltElemTabMis; a >= 0; a--)
            {
                if (a <= inp_IndUltElemTabMis - 100) break;

                numVal += 1;
                sumVal += io_TabMis[a].Freq;
            }

            double dblMedia = sumVal / numVal;
            io_TabMis[inp_IndUltElemTabMis].FreqMediaMob100 = dblMedia;
            if (inp_FreqNom != 0.0)
            {
                io_TabMis[inp_IndUltElemTabMis].ErrMediaMob100 = MisureFa2_Estrai.RendiErrPpbDaFrequenze(dblMedia, inp_FreqNom);
            }
        }

        // STATISTICHE su MAIN
        private void B_AggiornaStatistiche(int inp_IndUltElem, double inp_FreqNom, 
                                           ref DatiMis[] io_TabDatMis, 
                                           ref DatiStatDaA io_StatDaA)
        {
            // The first reading has no predecessor. A default record is used with MaxFreq at
            // double.MinValue and MinFreq at double.MaxValue, so the first frequency becomes both
            // the maximum and the minimum.
            DatiMis misPrec;
            if (inp_IndUltElem == 0)
            {
                misPrec = default(DatiMis);
                B08_MettiMassimiDiPartenza(ref misPrec);
                B09_MettiMinimiDiPartenza(ref misPrec);
            }
            else
                misPrec = io_TabDatMis[inp_IndUltElem - 1];

            B01_AggiornaStatMisuraAttuale(misPrec, inp_FreqNom, ref io_TabDatMis[inp_IndUltElem]);
            B02_AggiornaStatDaA(io_TabDatMis, inp_FreqNom, ref io_StatDaA);
            // chiamata in questo modo perch? io_StatDaA.DatiMisSoloStat modificato nel corso della elaborazione
        }

        /// <summary>
        /// Carries the statistics forward from the previous entry. NumCicli is recomputed as the
        /// previous value plus one, replacing the value A91 set. The running mean: a previous mean
        /// of 10.0 over 2 readings and a new reading of 13 give (10.0·2 + 13) / 3 = 11.0.
        /// </summary>
        private void B01_AggiornaStatMisuraAttuale(NS_MisureFa2_Common.DatiMis inp_MisPrec, double inp_FreqNom, ref NS_MisureFa2_Common.DatiMis io_Stat)
        {
            io_Stat.NumCicli = inp_MisPrec.NumCicli + 1;
            io_Stat.FreqMediaDaReset = (inp_MisPrec.FreqMediaDaReset * (io_Stat.NumCicli - 1) + io_Stat.Freq) / io_Stat.NumCicli;
            io_Stat.ErrMediaDaReset = MisureFa2_Estrai.RendiErrPpbDaFrequenze(io_Stat.FreqMediaDaReset, inp_FreqNom);

            io_Stat.MaxFreq = inp_MisPrec.MaxFreq;
            if (io_Stat.Freq > io_Stat.MaxFreq)
                io_Stat.MaxFreq = io_Stat.Freq;

            io_Stat.MinFreq = inp_MisPrec.MinFreq;
            if (io_Stat.Freq < io_Stat.MinFreq)
                io_Stat.MinFreq = io_Stat.Freq;
        }

        /// <summary>
        /// Recomputes the statistics of the selected range only when W25 has flagged it, then
        /// clears the flag, so a selection is scanned once rather than on every reading. The range
        /// IndElemDa..IndElemA is inclusive: 5..9 counts 5 readings.
        /// </summary>
        private void B02_AggiornaStatDaA(NS_MisureFa2_Common.DatiMis[] inp_TabMis, double inp_FreqNom, ref NS_MisureFa2_Common.DatiStatDaA io_StatDaA)
        {
            if (!io_StatDaA.DaRicalcolare) return;

            io_StatDaA.DatiMisSoloStat.NumCicli = io_StatDaA.IndElemA - io_StatDaA.IndElemDa + 1;

            // Each helper rescans the whole range from its own starting value, so the results do
            // not depend on earlier values in DatiMisSoloStat.
            B02A_AggiornaMinimiDaA(inp_TabMis, ref io_StatDaA);
            B02B_AggiornaMassimiDaA(inp_TabMis, ref io_StatDaA);
            B02C_AggiornaMedieDaA(inp_TabMis, inp_FreqNom, ref io_StatDaA);
            B02D_AggiornaLetturaAttuale(ref io_StatDaA);

            // disattivo questo flag
            io_StatDaA.DaRicalcolare = false;
        }

        private void B02A_AggiornaMinimiDaA(DatiMis[] inp_TabMis, ref DatiStatDaA io_StatDaA)
        {
            B09_MettiMinimiDiPartenza(ref io_StatDaA.DatiMisSoloStat);

            for (int a = io_StatDaA.IndElemDa; a <= io_StatDaA.IndElemA; a++)
            {
                if (inp_TabMis[a].Freq < io_StatDaA.DatiMisSoloStat.MinFreq)
                    io_StatDaA.DatiMisSoloStat.MinFreq = inp_TabMis[a].Freq;
            }
        }

        private void B02B_AggiornaMassimiDaA(DatiMis[] inp_TabMis, ref DatiStatDaA io_StatDaA)
        {
            B02B01_MettiMassimiDiPartenza(ref io_StatDaA);

            for (int a = io_StatDaA.IndElemDa; a <= io_StatDaA.IndElemA; a++)
            {
                if (inp_TabMis[a].Freq > io_StatDaA.DatiMisSoloStat.MaxFreq)
                    io_StatDaA.DatiMisSoloStat.MaxFreq = inp_TabMis[a].Freq;
            }
        }

        private void B02B01_MettiMassimiDiPartenza(ref DatiStatDaA io_StatDaA)
        {
            io_StatDaA.DatiMisSoloStat.MaxFreq = double.MinValue;
        }

        private void B02C_AggiornaMedieDaA(DatiMis[] inp_TabMis, double inp_FreqNom, ref DatiStatDaA io_StatDaA)
        {
            io_StatDaA.DatiMisSoloStat.FreqMediaDaReset = 0.0;
            for (int a = io_StatDaA.IndElemDa; a <= io_StatDaA.IndElemA; a++)
                io_StatDaA.DatiMisSoloStat.FreqMediaDaReset += inp_TabMis[a].Freq;

            int numVal = io_StatDaA.IndElemA - io_StatDaA.IndElemDa + 1;
            io_StatDaA.DatiMisSoloStat.FreqMediaDaReset /= numVal;
            io_StatDaA.DatiMisSoloStat.ErrMediaDaReset = MisureFa2_Estrai.RendiErrPpbDaFrequenze(io_StatDaA.DatiMisSoloStat.FreqMediaDaReset, inp_FreqNom);
        }

        /// <summary>
        /// Ora and Freq are zeroed because the range record holds aggregates only, not one
        /// particular reading.
        /// </summary>
        private void B02D_AggiornaLetturaAttuale(ref NS_MisureFa2_Common.DatiStatDaA io_StatDaA)
        {
            io_StatDaA.DatiMisSoloStat.Ora = DateTime.MinValue;
            io_StatDaA.DatiMisSoloStat.Freq = 0.0;
        }

        private void B08_MettiMassimiDiPartenza(ref NS_MisureFa2_Common.DatiMis io_Stat)
        {
            io_Stat.MaxFreq = double.MinValue;
        }

        private void B09_MettiMinimiDiPartenza(ref NS_MisureFa2_Common.DatiMis io_Stat)
        {
            io_Stat.MinFreq = double.MaxValue;
        }

        /// <summary>
        /// Shows or closes the continuous graph according to the menu check. The check goes in by
        /// ref, and whatever value DisegnaGrafCont leaves in it is written back to the menu item.
        /// </summary>
        private void C_SeDeviMostraGrafCont(DatiMis[] inp_TabMis, int inp_IndUltElem, DatiMis[] inp_TabMisSec, int inp_IndUltElemSec, MisureFa2_Opzioni inp_Opz, DatiStatDaA inp_StatDaA, ref MisureFa2_GrafCont io_DisGrafCont)
        {
            // nel caso innesco anche il grafico continuo
            if (MenuStrumentiGrafCont.Checked)
            {
                bool flag = MenuStrumentiGrafCont.Checked;
                io_DisGrafCont.DisegnaGrafCont(inp_IndUltElem, inp_TabMis, inp_IndUltElemSec, 
                                               inp_TabMisSec, inp_Opz.TipoMisPri, 
                                               inp_Opz.FreqNominale,ref flag);
                MenuStrumentiGrafCont.Checked = flag;
            }
            else
                io_DisGrafCont.EliminaGrafCont();
        }

        /// <summary>
        /// Puts product name, company, legend and message in the window title. The Allan-deviation
        /// type is shown in the legend as frequency for the primary and as the 10-reading moving
        /// average for the secondary, the same mapping W20A uses.
        /// </summary>
        private void W01MostraMessaggio(string inpMessage)
        {
            string testo;

            testo = Application.ProductName + ", by " + Application.CompanyName + " - ";
            EnumTipoMisura tipoColPri = MOD_Opzioni.TipoMisPri;
            EnumTipoMisura tipoColSec = MOD_Opzioni.TipoMisSec;

            if (tipoColPri == EnumTipoMisura.tipoDevAllan)
                tipoColPri = EnumTipoMisura.tipoFreq;

            if (tipoColSec == EnumTipoMisura.tipoDevAllan)
                tipoColSec = EnumTipoMisura.tipoFreqMM10;

            // The colour legend only makes sense while the graph is visible, that is, while
            // TxtDati is hidden.
            if (!TxtDati.Visible)
            {
                testo += "Verde: " + MisureFa2_Nomi.RendiNomeTipoDato(tipoColPri, false);
                testo += " - Giallo: " + MisureFa2_Nomi.RendiNomeTipoDato(tipoColSec, false);
            }

            testo += " - " + inpMessage + CRLF;

            Text = testo;
        }

        private static void W05AvviaTimer()
        {
            MOD_sWatch.Restart();
        }

        /// <summary>
        /// Stops the stopwatch started by W05 and converts ticks to ms as 1000·(ticks −
        /// 1)/Frequency·multiplier. With Frequency 10,000,000 and 50,001 ticks, that is 5 ms. It
        /// also updates a running average over every call since the last W32.
        /// </summary>
        private void W06MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1.0)
        {
            MOD_sWatch.Stop();

            double elapsedMs;
            elapsedMs = 1000.0 * ((double)MOD_sWatch.ElapsedTicks - 1) / Stopwatch.Frequency * inpMultiplier;
            MOD_W06_NumMis += 1;
            MOD_W06_Somma += elapsedMs;
            double mediaMs = MOD_W06_Somma / MOD_W06_NumMis;

            string strOut = string.Format("{0:###,###,##0.00} ms - media: {1:###,###,##0.000} ms / {2:###,###,##0} prove", elapsedMs, mediaMs, MOD_W06_NumMis);
            W01MostraMessaggio(inpMessage + strOut);
        }

        private const int W20_MOD_NUMLETTEREMIN = 1000;
        /// <summary>
        /// Shows the values under the mouse on the graph as a tooltip.
        /// </summary>
        private void W20_MostraDatiSorvolatiDaMouse(MouseEventArgs e, DatiMis[] inp_TabMis, DatiStatDaA inp_StatDaA, DatiGrafico inp_DatiGrafico, MisureFa2_Opzioni inp_Opz)
        {
            // A once-only setup: the AutoPopDelay check is true only before the first
            // configuration, which also starts the throttling stopwatch.
            if (MOD_W20_TTip.AutoPopDelay != W20_MOD_NUMLETTEREMIN + 10)
            {
                MOD_W20_TTip.AutoPopDelay = W20_MOD_NUMLETTEREMIN + 10;
                MOD_W20_TTip.InitialDelay = 500;
                MOD_W20_TTip.ShowAlways = false;
                MOD_W20_sWatch.Restart();
            }

            // Mouse moves less than 100 ms after the last update are ignored.
            if (MOD_W20_sWatch.ElapsedMilliseconds < 100)
                return;

            float posX = e.X;
            int indFlexDa = inp_DatiGrafico.IndTabMisDa;
            int indFlexA = inp_DatiGrafico.IndTabMisA;
            // One pixel maps to one table entry, counted from the graph's first shown index. With
            // IndTabMisDa 200 and X 50, the entry is 250. If IndTabMisA is 240, the result is
            // capped at 240.
            int indTabMis = indFlexDa + (int)posX;
            if (indTabMis > indFlexA)
                indTabMis = indFlexA;

            string strMess;
            // Without a selected range, the tooltip shows the single reading under the mouse. With
            // a range, it shows the range statistics and the bounds used.
            if (inp_StatDaA.IndElemA == inp_StatDaA.IndElemDa)
            {
                DatiMis misura = inp_TabMis[indTabMis];
                strMess = W20A_RendiTestoPerTooltip(misura, inp_Opz);
            }
            else
            {
                strMess = W20A_RendiTestoPerTooltip(inp_StatDaA.DatiMisSoloStat, inp_Opz);
                strMess += string.Format("*** Min - med - max, CONSIDERATE LETTURE DALLA {0:###,###,##0} ALLA {1:###,###,##0} ***", inp_StatDaA.IndElemDa, inp_StatDaA.IndElemA) + CRLF;
            }

            MOD_W20_TTip.SetToolTip(PicBoxGraph, strMess);
            MOD_W20_sWatch.Stop();
            MOD_W20_sWatch.Restart();
        }

        /// <summary>
        /// Formats one DatiMis for the tooltip: time, cycle count, the primary and secondary
        /// display values, then mean, minimum, maximum and peak-to-peak frequency.
        /// </summary>
        private string W20A_RendiTestoPerTooltip(DatiMis inp_DatiMis, MisureFa2_Opzioni inp_Opz)
        {
            StringBuilder sb = new StringBuilder(500);
            sb.Append("Data e ora: " + inp_DatiMis.Ora.ToString("yyyy/MM/dd HH:mm:ss.f"));
            sb.Append("N MIS: " + inp_DatiMis.NumCicli.ToString("#,###,###,##0 misure fatte") + CRLF);
            sb.Append(CRLF);

            EnumTipoMisura tipoColPri = inp_Opz.TipoMisPri;
            EnumTipoMisura tipoColSec = inp_Opz.TipoMisSec;

            if (tipoColPri == EnumTipoMisura.tipoDevAllan)
                tipoColPri = EnumTipoMisura.tipoFreq;

            if (tipoColSec == EnumTipoMisura.tipoDevAllan)
                tipoColSec = EnumTipoMisura.tipoFreqMM10;


            // MAIN
            string strFmt = "#,###,###,##0.000 000 000 ";
            double valCol = MisureFa2_Estrai.RendiValMisura(inp_DatiMis, tipoColPri);
            string strTipoCol = MisureFa2_Nomi.RendiNomeTipoDato(tipoColPri, false);
            sb.Append(strTipoCol + " (Verde): " + valCol.ToString(strFmt) + CRLF);

            // SEC
            strFmt = "#,###,###,##0.000 000 ";
            valCol = MisureFa2_Estrai.RendiValMisura(inp_DatiMis, tipoColSec);
            strTipoCol = MisureFa2_Nomi.RendiNomeTipoDato(tipoColSec, false);
            sb.Append(strTipoCol + " (Giallo): " + valCol.ToString(strFmt) + CRLF);

            sb.Append(CRLF);

            string strFmtFreq = "#,###,###,##0.000 000 000 Hz";
            sb.Append("Freq MED UR: " + inp_DatiMis.FreqMediaDaReset.ToString(strFmtFreq) + CRLF);
            sb.Append("Freq MIN: " + inp_DatiMis.MinFreq.ToString(strFmtFreq) + CRLF);
            sb.Append("Freq MAX: " + inp_DatiMis.MaxFreq.ToString(strFmtFreq) + CRLF);
            sb.Append("Freq DIF P-P: " + (inp_DatiMis.MaxFreq - inp_DatiMis.MinFreq).ToString(strFmtFreq) + CRLF);

            return sb.ToString();
        }

        // FINE MODULI X MAIN
        private void W21_ResetSeriale(MisureFa2_Opzioni inp_Opz)
        {
            if (PortaSeriale.IsOpen)
            {
                PortaSeriale.DiscardInBuffer();
                PortaSeriale.DiscardOutBuffer();
                PortaSeriale.DataReceived -= PortaSeriale_DataReceived;
                PortaSeriale.Close();
                // Waits 250 ms after closing before the reopen below.
                Thread.Sleep(250); // ristabilizza i canali
            }


            try
            {

                // apro nuova porta suddetta
                if (inp_Opz.PortName != PortaSeriale.PortName)
                    PortaSeriale.PortName = inp_Opz.PortName;
                PortaSeriale.Open();
                PortaSeriale.DataReceived += PortaSeriale_DataReceived;
            }
            catch (Exception e)
            {
                MessageBox.Show("Open seriale fallita " + e.Message);
            }

            if (PortaSerialeSec.IsOpen)
            {
                PortaSerialeSec.DiscardInBuffer();
                PortaSerialeSec.DiscardOutBuffer();
                PortaSerialeSec.DataReceived -= PortaSerialeSec_DataReceived;
                PortaSerialeSec.Close();
                Thread.Sleep(250); // ristabilizza i canali
            }

            // Open seriale di quest'ultima
            if (!(inp_Opz.PortNameSec == "" || !PortaSeriale.IsOpen))
            {
                try
                {
                    if (inp_Opz.PortNameSec != PortaSerialeSec.PortName)
                        PortaSerialeSec.PortName = inp_Opz.PortNameSec;

                    PortaSerialeSec.Open();
                    PortaSerialeSec.DataReceived += PortaSerialeSec_DataReceived;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Open seriale secondo FA-2 fallita " + e.Message);
                }
            }
        }

        /// <summary>
        /// Edits in the grid change MOD_Opzioni in place. W23 applies their effects when the grid
        /// is hidden again.
        /// </summary>
        private void W22_AssociaPropertyGridConOpzioni()
        {
            propGridMain.SelectedObject = MOD_Opzioni;
            propGridMain.Text = "Ctrl+O quando finito";
        }

        /// <summary>
        /// Each changed field triggers its own full reset, so up to three resets can run in one
        /// call. After a call, the remembered values match the options, and the next call with
        /// unchanged options does nothing.
        /// </summary>
        private void W23_ForzaCoerenzaOpzioni(NS_MisureFa2_Opzioni.MisureFa2_Opzioni inp_Opz)
        {
            if (inp_Opz.FreqNominale != MOD_W23_FreqNominalePrec)
            {
                W32_ResetCompleto();
                MOD_W23_FreqNominalePrec = inp_Opz.FreqNominale;
            }


            if (inp_Opz.PortName != MOD_W23_PortNamePrec)
            {
                W32_ResetCompleto();
                MOD_W23_PortNamePrec = inp_Opz.PortName;
            }

            if (inp_Opz.PortNameSec != MOD_W23_PortNameSecPrec)
            {
                W32_ResetCompleto();
                MOD_W23_PortNameSecPrec = inp_Opz.PortNameSec;
            }
        }

        /// <summary>
        /// Sets the selected range from a double-click on the graph, using the same pixel-to-index
        /// mapping as W20. Shift sets the start, which must not be past the current end. Ctrl sets
        /// the end, which must be past the current start. Example: from 0..0, Shift at index 40 is
        /// rejected; Ctrl at 40 gives 0..40; then Shift at 10 gives 10..40.
        /// </summary>
        private void W25_ImpostaIndiciStatDaA(MouseEventArgs inp_E, DatiGrafico inp_DatiGra, ref DatiStatDaA io_StatDaA)
        {
            float posX = inp_E.X;
            int indFlexDa = inp_DatiGra.IndTabMisDa;
            int indFlexA = inp_DatiGra.IndTabMisA;
            int indTabMis = indFlexDa + (int)posX;
            if (indTabMis > indFlexA)
                indTabMis = indFlexA;

            var tastiera = new Keyboard();
            int indElemIni = io_StatDaA.IndElemDa;
            int indElemFin = io_StatDaA.IndElemA;
            if (tastiera.ShiftKeyDown)
            {
                indElemIni = indTabMis;
                if (indElemIni > io_StatDaA.IndElemA) return;
            }
            else if (tastiera.CtrlKeyDown)
            {
                indElemFin = indTabMis;
                if (indElemFin <= io_StatDaA.IndElemDa) return;
            }

            // A change is stored, and B02 is flagged to recompute, only when start and end differ.
            // A double-click with neither key re-flags the current range when it is not empty.
            if (indElemFin != indElemIni)
            {
                io_StatDaA.IndElemDa = indElemIni;
                io_StatDaA.IndElemA = indElemFin;
                io_StatDaA.DaRicalcolare = true;
            }
        }

        /// <summary>
        /// Returns the whole help file as text, or a warning naming the expected path when the file
        /// does not exist.
        /// </summary>
        private string W28_RendiTestoHelp()
        {
            var nomeHelp = W28A_RendiNomeFileHelp();
            if (!File.Exists(nomeHelp))
            {
                return "*** ATTENZIONE *** IL FILE \r\n" + nomeHelp + "\r\nNON ESISTE";
            }

            var inpFile = new StreamReader(nomeHelp, Encoding.Default, true, 1024 * 32);
            string testo = inpFile.ReadToEnd();
            inpFile.Close();
            inpFile.Dispose();

            return testo;
        }

        private string W28A_RendiNomeFileHelp()
        {
            // The help file sits next to the executable with "_HELP.txt" in place of its extension.
            var nomeHelp = Path.ChangeExtension(Application.ExecutablePath, null) + "_HELP.txt";

            return nomeHelp;
        }

        /// <summary>
        /// Returns to the start-up state: empty tables at 1024 slots, new graph data, zeroed timing
        /// and cycle counters. It then reopens the serial ports through W21.
        /// </summary>
        private void W32_ResetCompleto()
        {
            MOD_IndUltElemTabMis = -1;
            MOD_IndUltElemTabMisSec = -1;
            MOD_TabMis = new NS_MisureFa2_Common.DatiMis[1024];
            MOD_TabMisSec = new NS_MisureFa2_Common.DatiMis[1024];
            MOD_DatiGra = new NS_MisureFa2_Common.DatiGrafico();

            MOD_W06_NumMis = 0;
            MOD_W06_Somma = 0.0;

            MOD_A91_NumCicli = new int[MOD_A91_NumCicli.Length];

            MOD_NumCicliAnteCalib = 0;

            W21_ResetSeriale(MOD_Opzioni);
        }

        /// <summary>
        /// Sets name, baud rate, a 64 KB read buffer and a 12.5 s read timeout, which bounds
        /// ReadLine in the DataReceived handlers. It attaches no DataReceived handler itself. On
        /// failure, the message lists the port names currently present.
        /// </summary>
        private void W33_ApriSeriale(string inp_PortName, int inp_BaudRate, ref SerialPort io_SerPort)
        {
            io_SerPort.PortName = inp_PortName;
            io_SerPort.BaudRate = inp_BaudRate;
            io_SerPort.ReadBufferSize = 1024 * 64;  // Less influenced in high load
            io_SerPort.ReadTimeout = 12500;

            try
            {
                io_SerPort.Open();
            }
            catch (Exception e)
            {
                string strOut = "Errore seriale " + inp_PortName + ". " + e.Message + " PORTE PRESENTI:\r\n";
                foreach (string x in new ArrayList(SerialPort.GetPortNames()))
                    strOut += x + CRLF;

                strOut += "SCEGLI, DAI OK, CAMBIA IN OPZIONI, ATTENDI 2 VOLTE IL TEMPO DI GATE. SE NON FUNZIONA, RIPARTI\r\n";
                MessageBox.Show(strOut, "ERRORE IN OPEN SERIALE");
            }
        }

        /// <summary>
        /// Detaches, closes and disposes the primary port. The secondary port is handled only when
        /// a secondary name is configured.
        /// </summary>
        private void W34_ChiudiSeriali()
        {
            if (PortaSeriale.IsOpen)
            {
                PortaSeriale.DiscardInBuffer();
                PortaSeriale.DataReceived -= PortaSeriale_DataReceived;
                PortaSeriale.Close();
            }

            PortaSeriale.Dispose();

            if (MOD_Opzioni.PortNameSec == "")
                return;

            if (PortaSerialeSec.IsOpen)
            {
                PortaSerialeSec.DiscardInBuffer();
                PortaSerialeSec.DataReceived -= PortaSerialeSec_DataReceived;
                PortaSerialeSec.Close();
            }

            PortaSerialeSec.Dispose();
        }

        // PROGRAMMA PRINCIPALE CHIUSURA
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            MOD_DisGrafStor.EliminaGrafStor();

            // grafico continuo
            MOD_DisGrafCont.EliminaGrafCont();
            MenuStrumentiGrafCont.Checked = false;

            if (MessageBox.Show("Vuoi chiudere il programma? ", "RICHIESTA DI CHIUSURA", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }

            W34_ChiudiSeriali();

            MOD_DisGrafMain.DisposeGrafica();
            MOD_Opzioni.ScriviOpzioniSuFile();
        }

        // PROGRAMMA PRINCIPALE TASTIERA
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            var Tastiera = new Keyboard();
            // MAIN
            if (e.KeyCode == Keys.End)
            {
                MOD_DatiGra.Spostamento = EnumSpostamento.Fine;
            }

            if (e.KeyCode == Keys.Home)
            {
                MOD_DatiGra.Spostamento = EnumSpostamento.Inizio;
            }

            if (e.KeyCode == Keys.PageDown)
            {
                MOD_DatiGra.Spostamento = EnumSpostamento.PagAvanti;
            }

            if (e.KeyCode == Keys.PageUp)
            {
                MOD_DatiGra.Spostamento = EnumSpostamento.PagIndietro;
            }

            // FINE MAIN


            if (Tastiera.CtrlKeyDown)
            {
                if (e.KeyCode == Keys.Left)
                    MOD_Opzioni.TipoMisSec -= 1;

                if (e.KeyCode == Keys.Right)
                    MOD_Opzioni.TipoMisSec += 1;
            }
            else
            {
                if (e.KeyCode == Keys.Left)
                    MOD_Opzioni.TipoMisPri -= 1;

                if (e.KeyCode == Keys.Right)
                    MOD_Opzioni.TipoMisPri += 1;
            }

            // Escape works in stages: it first closes the options grid, which runs W23; otherwise
            // it clears a selected range; only then does it exit.
            if (e.KeyCode == Keys.Escape)
            {
                if (propGridMain.Visible)
                    MenuStrumentiOpzioni_Click(sender, e);
                else if (MOD_StatDaA.IndElemA != MOD_StatDaA.IndElemDa)
                {
                    MOD_StatDaA.IndElemDa = 0;
                    MOD_StatDaA.IndElemA = 0;
                    MOD_StatDaA.DaRicalcolare = false;
                }
                else
                    MenuFileEsci_Click(sender, e);
            }
        }

        /// <summary>
        /// Tab toggles between text and graph, matching the "Tab" shortcut text shown on the menu
        /// item.
        /// </summary>
        private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t')
            {
                MenuVediAlternaTestoGrafico_Click(sender, e);
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // MODIFICHE CARATTERI TESTO DATI
            Show();
            Focus();
            TxtDati.Dock = DockStyle.Fill;

            // Ports are opened here first. W23 below then finds the options different from its
            // initial remembered values and resets, which closes and reopens them through W21.
            W33_ApriSeriale(MOD_Opzioni.PortName, MOD_Opzioni.BaudRate, ref PortaSeriale);

            // FINE MODIFICHE
            if (MOD_Opzioni.PortNameSec != "")
            {
                W33_ApriSeriale(MOD_Opzioni.PortNameSec, MOD_Opzioni.BaudRate, ref PortaSerialeSec);
            }

            // The reset in W23 reopens the ports and attaches one DataReceived handler to each.
            W23_ForzaCoerenzaOpzioni(MOD_Opzioni);

            W23_ForzaCoerenzaOpzioni(MOD_Opzioni);
        }

        /// <summary>
        /// While minimized, the graph is not resized, matching A01, which does not draw then.
        /// </summary>
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                return;

            MOD_DisGrafMain.RidimensionaGrafica(PicBoxGraph);
        }

        // PROGRAMMA PRINCIPALE MENU FILE
        private void MenuFileEsci_Click(object sender, EventArgs e)
        {
            MOD_DisGrafStor.EliminaGrafStor();

            // grafico continuo
            MOD_DisGrafCont.EliminaGrafCont();
            MenuStrumentiGrafCont.Checked = false;

            Application.Exit();
        }

        private void MenuFileResetSeriale_Click(object sender, EventArgs e)
        {
            W21_ResetSeriale(MOD_Opzioni);
        }

        // PROGRAMMA PRINCIPALE MENU "?"
        private void MenuHelpHelp_Click(object sender, EventArgs e)
        {
            var testo = W28_RendiTestoHelp();

            var frmTesto = new GT_Frm_Testo();
            {
                var withBlock = frmTesto;
                withBlock.StartPosition = FormStartPosition.CenterScreen;
                withBlock.Testo = testo.ToString();
                withBlock.WindowState = FormWindowState.Maximized;
            }

            frmTesto.Show();
        }

        private void MenuHelpSu_Click(object sender, EventArgs e)
        {
            var frm = new FrmHelpSu();
            string strDesc;
            strDesc = "";
            strDesc += "Il programma MisureFA2 legge le misure di frequenza di un frequenzimetro FA-2 (di BG7TBL), ";
            strDesc += "le mostra e le rielabora in varie forme grafiche... ";

            frm.DescrizionePgrm = strDesc;
            frm.Show();
        }

        // PROGRAMMA PRINCIPALE MENU TOOLS
        private void MenuStrumentiBloccaReset_Click(object sender, EventArgs e)
        {
            MenuStrumentiBloccaReset.Checked = !MenuStrumentiBloccaReset.Checked;
            if (MenuStrumentiBloccaReset.Checked)
            {
                MenuFileResetSeriale.Enabled = false;
                MenuStrumentiCalibPerm.Enabled = false;
                MenuStrumentiCalibTemp.Enabled = false;
                MenuStrumentiOpzioni.Enabled = false;
                MenuStrumentiResetCompleto.Enabled = false;
                MenuStrumentiBloccaReset.Text = "Sblocca i reset (anche cambio opzioni)";
            }
            else
            {
                MenuFileResetSeriale.Enabled = true;
                MenuStrumentiCalibPerm.Enabled = true;
                MenuStrumentiCalibTemp.Enabled = true;
                MenuStrumentiOpzioni.Enabled = true;
                MenuStrumentiResetCompleto.Enabled = true;
                MenuStrumentiBloccaReset.Text = "Blocca i reset (anche cambio opzioni)";
            }
        }

        /// <summary>
        /// Calibrates from the running mean of the newest primary entry. When the calibration
        /// routine sets flCancella, all collected data are reset.
        /// </summary>
        private void MenuStrumentiCalibPerm_Click(object sender, EventArgs e)
        {
            bool flCancella = false;
            MisureFa2_Calib.CalibrazionePerm(MOD_TabMis[MOD_IndUltElemTabMis].FreqMediaDaReset, MOD_NumCicliAnteCalib,
                                             ref MOD_Opzioni, ref MOD_FattCalibTemp, ref flCancella);
            if (flCancella)
                W32_ResetCompleto();
        }

        private void MenuStrumentiCalibTemp_Click(object sender, EventArgs e)
        {
            bool flCancella = false;
            MisureFa2_Calib.CalibrazioneTemp(MOD_TabMis[MOD_IndUltElemTabMis].FreqMediaDaReset,
                                             MOD_Opzioni.FreqNominale,
                                             ref MOD_FattCalibTemp, ref flCancella);
            if (flCancella)
                W32_ResetCompleto();
        }

        private void MenuStrumentiDatiRaccolti_Click(object sender, EventArgs e)
        {
            MOD_DisGrafStor.DisegnaGrafStor(MOD_IndUltElemTabMis, MOD_TabMis, MOD_Opzioni.FreqNominale);
        }

        /// <summary>
        /// Only toggles the check. The continuous graph is opened or closed on the next reading by
        /// C_SeDeviMostraGrafCont.
        /// </summary>
        private void MenuStrumentiGrafCont_Click(object sender, EventArgs e)
        {
            MenuStrumentiGrafCont.Checked = !MenuStrumentiGrafCont.Checked;
        }

        /// <summary>
        /// Showing the grid docks it over the window. Hiding it runs W23, so a changed nominal
        /// frequency or port name takes effect, with a full reset, only at that point.
        /// </summary>
        private void MenuStrumentiOpzioni_Click(object sender, EventArgs e)
        {
            propGridMain.Visible = !propGridMain.Visible;
            if (propGridMain.Visible)
            {
                propGridMain.Enabled = true;
                propGridMain.Dock = DockStyle.Fill;
                propGridMain.BringToFront();
                propGridMain.Focus();
            }
            else
            {
                propGridMain.Enabled = false;
                propGridMain.Dock = DockStyle.None;
                Focus();
                W23_ForzaCoerenzaOpzioni(MOD_Opzioni);
            }

            MenuStrumentiOpzioni.Checked = propGridMain.Visible;
        }

        private void MenuStrumentiResetCompleto_Click(object sender, EventArgs e)
        {
            W32_ResetCompleto();
        }

        // PROGRAMMA PRINCIPALE MENU VIS
        private void MenuVediAlternaTestoGrafico_Click(object sender, EventArgs e)
        {
            // A checked item means the graph is shown. The graph is resized whenever it becomes
            // visible.
            MenuVediAlternaTestoGrafico.Checked = !MenuVediAlternaTestoGrafico.Checked;
            TxtDati.Visible = !MenuVediAlternaTestoGrafico.Checked;
            PicBoxGraph.Visible = MenuVediAlternaTestoGrafico.Checked;
            if (PicBoxGraph.Visible)
            {
                MOD_DisGrafMain.RidimensionaGrafica(PicBoxGraph);
            }
        }

        private void MenuVediCambiaColoreGrafico_Click(object sender, EventArgs e)
        {
            MenuVediCambiaColoreGrafico.Checked = !MenuVediCambiaColoreGrafico.Checked;
        }

        private void PicBoxGraph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            W25_ImpostaIndiciStatDaA(e, MOD_DatiGra, ref MOD_StatDaA);
        }

        /// <summary>
        /// Tooltips are built only when the MostraToolTip option is on.
        /// </summary>
        private void PicBoxGraph_MouseMove(object sender, MouseEventArgs e)
        {
            if (!MOD_Opzioni.MostraToolTip) return;

            W20_MostraDatiSorvolatiDaMouse(e, MOD_TabMis, MOD_StatDaA, MOD_DatiGra, MOD_Opzioni);
        }

        // PRINCIPALE
        private void PortaSeriale_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string datiRx;

            var serPort = (SerialPort) sender;
            A_Delegate_ReadSeriale SqNum;

            try
            {
                datiRx = serPort.ReadLine();
            }
            catch (TimeoutException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                Application.DoEvents();
                return;
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                return;
            }
            catch (IOException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                return;
            }

            if (!datiRx.Contains("F:"))
            {
                Trace.WriteLine("NON è arrivata la frequenza, ma: " + datiRx);
                return;
            }

            SqNum = A_ElabSerEventDrivenPrimario;
            BeginInvoke(SqNum, datiRx);
        }

        // SECONDARIO
        private void PortaSerialeSec_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string datiRx;

            var serPort = (SerialPort) sender;
            A_Delegate_ReadSeriale SqNum;
            try
            {
                datiRx = serPort.ReadLine();
            }
            catch (TimeoutException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                Application.DoEvents();
                return;
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                return;
            }
            catch (IOException ex)
            {
                Trace.WriteLine("serPort.ReadLine: " + ex.Message);
                return;
            }

            if (!datiRx.Contains("F:"))
            {
                Trace.WriteLine("NON è arrivata la frequenza, ma: " + datiRx);
                return;
            }

            SqNum = A_ElabSerEventDrivenSecondario;
            BeginInvoke(SqNum, datiRx);
        }

        /// <summary>
        /// Signature shared by the two wrappers that BeginInvoke posts to the UI thread.
        /// </summary>
        private delegate void A_Delegate_ReadSeriale(string inp_RigaLetta);

        // DESIGNER
        private IContainer components;
        private PictureBox PicBoxGraph;
        private MenuStrip MenuBar;
        private ToolStripMenuItem MenuFile;
        private ToolStripMenuItem MenuFileEsci;
        private SerialPort PortaSeriale;
        private ToolStripMenuItem MenuFileResetSeriale;
        private ToolStripMenuItem MenuStrumenti;
        private ToolStripMenuItem MenuStrumentiOpzioni;
        private PropertyGrid propGridMain;
        private ToolStripMenuItem MenuStrumentiDatiRaccolti;
        private ToolStripMenuItem MenuStrumentiGrafCont;
        private ToolStripMenuItem MenuStrumentiResetCompleto;
        private ToolStripMenuItem MenuStrumentiBloccaReset;
        private ToolStripMenuItem MenuVedi;
        private ToolStripMenuItem MenuVediCambiaColoreGrafico;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem MenuHelp;
        private ToolStripMenuItem MenuHelpHelp;
        private ToolStripMenuItem MenuHelpSu;
        private ToolStripMenuItem MenuVediAlternaTestoGrafico;
        private TextBox TxtDati;
        private ToolStripMenuItem MenuStrumentiCalibPerm;
        private ToolStripMenuItem MenuStrumentiCalibTemp;
        private ToolStripSeparator toolStripMenuItem2;
        private SerialPort PortaSerialeSec;

        /// <summary>
        /// The two serial ports are created with the components container, so disposing it also
        /// releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and menus, assigns their shortcut keys and wires all event handlers.
        /// The form's KeyPreview is set here, which the keyboard handling relies on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            PicBoxGraph = new PictureBox();
            MenuBar = new MenuStrip();
            MenuFile = new ToolStripMenuItem();
            MenuFileResetSeriale = new ToolStripMenuItem();
            MenuFileEsci = new ToolStripMenuItem();
            MenuStrumenti = new ToolStripMenuItem();
            MenuStrumentiDatiRaccolti = new ToolStripMenuItem();
            MenuStrumentiGrafCont = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            MenuStrumentiOpzioni = new ToolStripMenuItem();
            MenuStrumentiCalibPerm = new ToolStripMenuItem();
            MenuStrumentiCalibTemp = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            MenuStrumentiResetCompleto = new ToolStripMenuItem();
            MenuStrumentiBloccaReset = new ToolStripMenuItem();
            MenuVedi = new ToolStripMenuItem();
            MenuVediCambiaColoreGrafico = new ToolStripMenuItem();
            MenuVediAlternaTestoGrafico = new ToolStripMenuItem();
            MenuHelp = new ToolStripMenuItem();
            MenuHelpHelp = new ToolStripMenuItem();
            MenuHelpSu = new ToolStripMenuItem();
            PortaSeriale = new SerialPort(components);
            propGridMain = new PropertyGrid();
            TxtDati = new TextBox();
            PortaSerialeSec = new SerialPort(components);
            ((ISupportInitialize)PicBoxGraph).BeginInit();
            MenuBar.SuspendLayout();
            SuspendLayout();
            // 
            // PicBoxGraph
            // 
            PicBoxGraph.BackColor = Color.FromArgb(0, 0, 32);
            PicBoxGraph.Dock = DockStyle.Fill;
            PicBoxGraph.Location = new Point(0, 24);
            PicBoxGraph.Name = "PicBoxGraph";
            PicBoxGraph.Size = new Size(777, 426);
            PicBoxGraph.TabIndex = 0;
            PicBoxGraph.TabStop = false;
            PicBoxGraph.MouseDoubleClick += PicBoxGraph_MouseDoubleClick;
            PicBoxGraph.MouseMove += PicBoxGraph_MouseMove;
            // 
            // MenuBar
            // 
            MenuBar.Items.AddRange(new ToolStripItem[] { MenuFile, MenuStrumenti, MenuVedi, MenuHelp });
            MenuBar.Location = new Point(0, 0);
            MenuBar.Name = "MenuBar";
            MenuBar.Size = new Size(777, 24);
            MenuBar.TabIndex = 1;
            MenuBar.Text = "MenuStrip1";
            // 
            // MenuFile
            // 
            MenuFile.DropDownItems.AddRange(new ToolStripItem[] { MenuFileResetSeriale, MenuFileEsci });
            MenuFile.Name = "MenuFile";
            MenuFile.Size = new Size(37, 20);
            MenuFile.Text = "&File";
            // 
            // MenuFileResetSeriale
            // 
            MenuFileResetSeriale.Name = "MenuFileResetSeriale";
            MenuFileResetSeriale.ShortcutKeys = Keys.R | Keys.Control;
            MenuFileResetSeriale.Size = new Size(189, 22);
            MenuFileResetSeriale.Text = "Reset Seriale";
            MenuFileResetSeriale.Click += MenuFileResetSeriale_Click;
            // 
            // MenuFileEsci
            // 
            MenuFileEsci.Name = "MenuFileEsci";
            MenuFileEsci.Size = new Size(189, 22);
            MenuFileEsci.Text = "&Esci";
            MenuFileEsci.Click += MenuFileEsci_Click;
            // 
            // MenuStrumenti
            // 
            MenuStrumenti.DropDownItems.AddRange(new ToolStripItem[] { MenuStrumentiDatiRaccolti, MenuStrumentiGrafCont, toolStripMenuItem1, MenuStrumentiOpzioni, MenuStrumentiCalibPerm, MenuStrumentiCalibTemp, toolStripMenuItem2, MenuStrumentiResetCompleto, MenuStrumentiBloccaReset });
            MenuStrumenti.Name = "MenuStrumenti";
            MenuStrumenti.Size = new Size(71, 20);
            MenuStrumenti.Text = "&Strumenti";
            // 
            // MenuStrumentiDatiRaccolti
            // 
            MenuStrumentiDatiRaccolti.Name = "MenuStrumentiDatiRaccolti";
            MenuStrumentiDatiRaccolti.ShortcutKeys = Keys.S | Keys.Control;
            MenuStrumentiDatiRaccolti.Size = new Size(337, 22);
            MenuStrumentiDatiRaccolti.Text = "Dati raccolti, mostra &Storia";
            MenuStrumentiDatiRaccolti.Click += MenuStrumentiDatiRaccolti_Click;
            // 
            // MenuStrumentiGrafCont
            // 
            MenuStrumentiGrafCont.Name = "MenuStrumentiGrafCont";
            MenuStrumentiGrafCont.ShortcutKeys = Keys.G | Keys.Control;
            MenuStrumentiGrafCont.Size = new Size(337, 22);
            MenuStrumentiGrafCont.Text = "Grafico continuo, sempre aggiornato";
            MenuStrumentiGrafCont.Click += MenuStrumentiGrafCont_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(334, 6);
            // 
            // MenuStrumentiOpzioni
            // 
            MenuStrumentiOpzioni.Name = "MenuStrumentiOpzioni";
            MenuStrumentiOpzioni.ShortcutKeys = Keys.O | Keys.Control;
            MenuStrumentiOpzioni.Size = new Size(337, 22);
            MenuStrumentiOpzioni.Text = "&Opzioni";
            MenuStrumentiOpzioni.Click += MenuStrumentiOpzioni_Click;
            // 
            // MenuStrumentiCalibPerm
            // 
            MenuStrumentiCalibPerm.Name = "MenuStrumentiCalibPerm";
            MenuStrumentiCalibPerm.ShortcutKeys = Keys.C | Keys.Shift | Keys.Control | Keys.Alt;
            MenuStrumentiCalibPerm.Size = new Size(337, 22);
            MenuStrumentiCalibPerm.Text = "Calibrazione permanente";
            MenuStrumentiCalibPerm.Click += MenuStrumentiCalibPerm_Click;
            // 
            // MenuStrumentiCalibTemp
            // 
            MenuStrumentiCalibTemp.Name = "MenuStrumentiCalibTemp";
            MenuStrumentiCalibTemp.ShortcutKeys = Keys.C | Keys.Shift | Keys.Control;
            MenuStrumentiCalibTemp.Size = new Size(337, 22);
            MenuStrumentiCalibTemp.Text = "Calibrazione temporanea";
            MenuStrumentiCalibTemp.Click += MenuStrumentiCalibTemp_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(334, 6);
            // 
            // MenuStrumentiResetCompleto
            // 
            MenuStrumentiResetCompleto.Name = "MenuStrumentiResetCompleto";
            MenuStrumentiResetCompleto.ShortcutKeys = Keys.M | Keys.Shift | Keys.Control;
            MenuStrumentiResetCompleto.Size = new Size(337, 22);
            MenuStrumentiResetCompleto.Text = "Reset completo";
            MenuStrumentiResetCompleto.Click += MenuStrumentiResetCompleto_Click;
            // 
            // MenuStrumentiBloccaReset
            // 
            MenuStrumentiBloccaReset.Name = "MenuStrumentiBloccaReset";
            MenuStrumentiBloccaReset.Size = new Size(337, 22);
            MenuStrumentiBloccaReset.Text = "Blocca i reset (anche Calibrazioni e Opzioni)";
            MenuStrumentiBloccaReset.Click += MenuStrumentiBloccaReset_Click;
            // 
            // MenuVedi
            // 
            MenuVedi.DropDownItems.AddRange(new ToolStripItem[] { MenuVediCambiaColoreGrafico, MenuVediAlternaTestoGrafico });
            MenuVedi.Name = "MenuVedi";
            MenuVedi.Size = new Size(41, 20);
            MenuVedi.Text = "&Vedi";
            // 
            // MenuVediCambiaColoreGrafico
            // 
            MenuVediCambiaColoreGrafico.Name = "MenuVediCambiaColoreGrafico";
            MenuVediCambiaColoreGrafico.ShortcutKeys = Keys.C | Keys.Control;
            MenuVediCambiaColoreGrafico.Size = new Size(242, 22);
            MenuVediCambiaColoreGrafico.Text = "Cambia colore grafico";
            MenuVediCambiaColoreGrafico.Click += MenuVediCambiaColoreGrafico_Click;
            // 
            // MenuVediAlternaTestoGrafico
            // 
            MenuVediAlternaTestoGrafico.Name = "MenuVediAlternaTestoGrafico";
            MenuVediAlternaTestoGrafico.ShortcutKeyDisplayString = "Tab";
            MenuVediAlternaTestoGrafico.Size = new Size(242, 22);
            MenuVediAlternaTestoGrafico.Text = "Alterna testo e grafico";
            MenuVediAlternaTestoGrafico.Click += MenuVediAlternaTestoGrafico_Click;
            // 
            // MenuHelp
            // 
            MenuHelp.DropDownItems.AddRange(new ToolStripItem[] { MenuHelpHelp, MenuHelpSu });
            MenuHelp.Name = "MenuHelp";
            MenuHelp.Size = new Size(24, 20);
            MenuHelp.Text = "&?";
            // 
            // MenuHelpHelp
            // 
            MenuHelpHelp.Name = "MenuHelpHelp";
            MenuHelpHelp.ShortcutKeys = Keys.F1;
            MenuHelpHelp.Size = new Size(236, 22);
            MenuHelpHelp.Text = "Help";
            MenuHelpHelp.Click += MenuHelpHelp_Click;
            // 
            // MenuHelpSu
            // 
            MenuHelpSu.Name = "MenuHelpSu";
            MenuHelpSu.ShortcutKeys = Keys.F1 | Keys.Shift;
            MenuHelpSu.Size = new Size(236, 22);
            MenuHelpSu.Text = "Sul programma...";
            MenuHelpSu.Click += MenuHelpSu_Click;
            // 
            // propGridMain
            // 
            propGridMain.Location = new Point(0, 24);
            propGridMain.Name = "propGridMain";
            propGridMain.Size = new Size(130, 130);
            propGridMain.TabIndex = 2;
            propGridMain.Visible = false;
            // 
            // TxtDati
            // 
            TxtDati.BackColor = Color.DarkGreen;
            TxtDati.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            TxtDati.ForeColor = Color.White;
            TxtDati.Location = new Point(0, 160);
            TxtDati.Multiline = true;
            TxtDati.Name = "TxtDati";
            TxtDati.Size = new Size(130, 121);
            TxtDati.TabIndex = 3;
            TxtDati.TabStop = false;
            // 
            // PortaSerialeSec
            // 
            PortaSerialeSec.DataReceived += PortaSerialeSec_DataReceived;
            // 
            // FrmMain
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Red;
            ClientSize = new Size(777, 450);
            Controls.Add(TxtDati);
            Controls.Add(propGridMain);
            Controls.Add(PicBoxGraph);
            Controls.Add(MenuBar);
            KeyPreview = true;
            MainMenuStrip = MenuBar;
            Name = "FrmMain";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += FrmMain_FormClosing;
            Load += FrmMain_Load;
            KeyDown += FrmMain_KeyDown;
            KeyPress += FrmMain_KeyPress;
            Resize += FrmMain_Resize;
            ((ISupportInitialize)PicBoxGraph).EndInit();
            MenuBar.ResumeLayout(false);
            MenuBar.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
