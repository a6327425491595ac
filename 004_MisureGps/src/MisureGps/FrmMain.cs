/*
 * Main window that reads NMEA lines from a serial port and shows each finished group of readings
 * as text or as a graph. Lines arrive in one of two ways, fixed when the form loads: through the
 * port's DataReceived event, marshalled onto the UI thread with BeginInvoke, or through a polling
 * loop that runs on the UI thread and calls DoEvents. Both paths pass every line to
 * B_ElabRigaDellaSeriale. That call lets MisureGps_Nmea fill MOD_TabMis and advance
 * MOD_IndUltElemTabMis, then redraws once the index moves on. Menus and keys edit the shared
 * options, the scroll request and the Da-A range whose averages appear in the graph tooltip.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using System.IO.Ports;
using NS_MisureGps_Opzioni;
using NS_MisureGps_Common;
using NS_MisureGps_Nmea;
using NS_MisureGps_Estrai;
using NS_MisureGps_GrafCont;
using FENREREN;
using GT_NS_FRMTESTO;
using System.Collections;
using NS_MisureGps_Prosp;
using System.IO;
using System.Threading;
using NS_MisureGps_GrafMain;
using NS_MisureGps_GrafStor;
#pragma warning disable 162,1591

namespace MisureGps
{
    public partial class FrmMain : Form
    {
		#region "membri"
		// questi membri non sono costanti a tempo di compilazione; uso "MOD"
		const string CRLF = "\r\n";
		/// <summary>
		/// Each window helper is created once, and closing or resetting code calls its clean-up
		/// method rather than replacing it.
		/// </summary>
		private readonly MisureGps_GrafCont MOD_DisGrafCont = new MisureGps_GrafCont();
		private readonly MisureGps_GrafMain MOD_DisGrafMain = new MisureGps_GrafMain();
		private readonly MisureGps_GrafStor MOD_DisGrafStor = new MisureGps_GrafStor();
		private readonly MisureGps_Opzioni MOD_Opzioni = new MisureGps_Opzioni();
		/// <summary>
		/// Index of the record being filled; -1 means nothing has been parsed yet, and
		/// W32_ResetCompleto sets it back to this value.
		/// </summary>
		private int MOD_IndUltElemTabMis = -1;
		/// <summary>
		/// Measurement table of 1024 slots, passed by ref so the parser and W32_ResetCompleto can
		/// replace the array.
		/// </summary>
		private DatiGps[] MOD_TabMis = new DatiGps[1024] ;
		/// <summary>
		/// Set while closing is being confirmed or has been confirmed; both the polling loop and
		/// the DataReceived handler stop handling lines while it is true.
		/// </summary>
		private bool MOD_ChiestaFine;
		private DatiGrafico MOD_DatiGra;
		/// <summary>
		/// User-chosen range of table indices with its averages; IndElemDa equal to IndElemA means
		/// no range is active.
		/// </summary>
		private DatiMostraDaA MOD_MostraDaA;
		/// <summary>
		/// Last index whose group has already been handed to B1_MostraGruppoDati; it starts at 0,
		/// so display begins when the index first reaches 1.
		/// </summary>
		private int MOD_B_IndElemPrec;
		/// <summary>
		/// The timer and the duration statistics are static and shared by every timed call; only
		/// W32_ResetCompleto clears the statistics.
		/// </summary>
		private static readonly Stopwatch MOD_sWatch = new Stopwatch();
		private static double MOD_W06_MaxDurata = 0.0;
		private static int MOD_W06_NumMis = 0;
		private static double MOD_W06_Somma = 0.0;
		private readonly ToolTip MOD_W20_tTip = new ToolTip();
		private static readonly Stopwatch MOD_W20_sWatch = new Stopwatch();
		private bool MOD_W23_PrimaCall = true;
		private bool MOD_W23_SerEvenDrivPrec;
		/// <summary>
		/// Serial mode captured in FrmMain_Load; W21_ResetSeriale uses it to re-wire the event so
		/// the wiring always matches the mode that was started, even if the option changes later.
		/// </summary>
		private bool MOD_SerEvenDrivAvvio;

		#endregion

		#region "CTORs"
		/// <summary>
		/// InitializeComponent must run first because the property grid it creates is bound to the
		/// options straight afterwards.
		/// </summary>
		public FrmMain()
        {
            InitializeComponent();
            W22_AssociaPropertyGridConOpzioni();
            MOD_DatiGra.Spostamento = EnumSpostamento.Fine;
            // The first call to W23 only records the current SerialeEventDriven value as the
            // baseline for later change warnings.
            W23_ForzaCoerenzaOpzioni(MOD_Opzioni);
        }
		#endregion

		#region "SUB dei MENU"
		private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The flag is raised before the confirmation dialog, so lines arriving while it is
			// open are ignored; Cancel lowers it again. The continuous graph is closed even when
			// the user cancels.
			MOD_ChiestaFine = true;
			MOD_DisGrafCont.EliminaGrafCont();
		   menuStrumentiGrafCont.Checked = false;
			if (MessageBox.Show("Vuoi chiudere il programma? ", "RICHIESTA DI CHIUSURA", 
									MessageBoxButtons.OKCancel, MessageBoxIcon.Question, 
									MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
			{
				e.Cancel = true;
				MOD_ChiestaFine = false;	//vado in uno stato simile a quello in avvio
				return;
			}
			// Runs only after confirmation; the handler is detached before the port is closed so
			// no event fires on a closed port, and the options are saved to file last.
			MOD_DisGrafMain.DisposeGrafica();
			MOD_DisGrafStor.EliminaGrafStor();

			if (PortaSeriale.IsOpen == true)
			{
				PortaSeriale.DataReceived -= PortaSeriale_DataReceived;
				PortaSeriale.Close();
			}
			PortaSeriale.Dispose();
			MOD_Opzioni.ScriviOpzioniSuFile();
		}

		private void FrmMain_KeyDown(object sender, KeyEventArgs e)
		{
			// These keys only set a scroll request in MOD_DatiGra; DisegnaGrafMain applies it on
			// the next redraw.
			if (e.KeyCode == Keys.End) MOD_DatiGra.Spostamento = EnumSpostamento.Fine;
			if (e.KeyCode == Keys.Home) MOD_DatiGra.Spostamento = EnumSpostamento.Inizio;
			if (e.KeyCode == Keys.PageDown) MOD_DatiGra.Spostamento = EnumSpostamento.PagAvanti;
			if (e.KeyCode == Keys.PageUp) MOD_DatiGra.Spostamento = EnumSpostamento.PagIndietro;
			if (e.KeyCode == Keys.Tab) MenuVediAlternaTestoGrafico_Click(sender, e);
			// Reads the live Ctrl/Shift state. Ctrl+arrows step the code of the datum on the
			// primary (green) trace by one and Shift+arrows step the secondary (yellow) one, each
			// followed by the coherence check.
			Microsoft.VisualBasic.Devices.Keyboard kb = new Microsoft.VisualBasic.Devices.Keyboard();
			if (kb.CtrlKeyDown && e.KeyCode == Keys.Left) { MOD_Opzioni.PrnDiCuiGrafPri -= 1; W23_ForzaCoerenzaOpzioni(MOD_Opzioni); }
			if (kb.CtrlKeyDown && e.KeyCode == Keys.Right) { MOD_Opzioni.PrnDiCuiGrafPri += 1; W23_ForzaCoerenzaOpzioni(MOD_Opzioni); }
			if (kb.ShiftKeyDown && e.KeyCode == Keys.Left) { MOD_Opzioni.PrnDiCuiGrafSec -= 1; W23_ForzaCoerenzaOpzioni(MOD_Opzioni); }
			if (kb.ShiftKeyDown && e.KeyCode == Keys.Right) { MOD_Opzioni.PrnDiCuiGrafSec += 1; W23_ForzaCoerenzaOpzioni(MOD_Opzioni); }
			// Escape works in layers: first it closes the option grid, then it clears an active
			// Da-A range, and only when neither applies does it exit.
			if (e.KeyCode == Keys.Escape)
			{
				if (propGridMain.Visible) { MenuStrumentiOpzioni_Click(sender, e); return; }
				if (MOD_MostraDaA.IndElemA != MOD_MostraDaA.IndElemDa)
				{ MOD_MostraDaA.IndElemDa = 0; MOD_MostraDaA.IndElemA = 0; return; }
				MenuFileEsci_Click(sender, e);
			}
		}

		private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
		{

		}
		/// <summary>
		/// Show and Focus come first so the window is up before a possibly slow port open and any
		/// error box.
		/// </summary>
		private void FrmMain_Load(object sender, EventArgs e)
		{
			Show();
			Focus();
			txtDati.Dock = DockStyle.Fill;
			PortaSeriale.PortName = MOD_Opzioni.PortName;
			PortaSeriale.BaudRate = MOD_Opzioni.BaudRate;
			// Stored once here; switching SerialeEventDriven later only warns that the change
			// applies at the next start.
			MOD_SerEvenDrivAvvio = MOD_Opzioni.SerialeEventDriven;
			try
			{ PortaSeriale.Open(); }
			catch (Exception eee)
			{
				// The error text lists the ports that exist so one can be chosen in the options
				// and reopened with Reset Seriale. In event mode the handler is then left
				// unattached until W21_ResetSeriale attaches it; in polling mode the loop still
				// starts and keeps retrying.
				string mess = $"Seriale {MOD_Opzioni.PortName} {eee.Message} PORTE PRESENTI:{CRLF}";
				foreach (string nome in new ArrayList(SerialPort.GetPortNames())) mess += $"{nome}{CRLF}";
				mess += $"SCEGLI, DAI OK, CAMBIA IN OPZIONI, DAI RESET SERIALE{CRLF}";
				MessageBox.Show(mess, "ERRORE IN OPEN SERIALE");
				if (MOD_Opzioni.SerialeEventDriven) return;
			}
			if (MOD_Opzioni.SerialeEventDriven == true)
			{
				// In event mode ReadLine runs off the UI thread, so a one-second timeout is
				// allowed there.
				PortaSeriale.ReadTimeout = 1000;
				PortaSeriale.DataReceived += PortaSeriale_DataReceived;
				return;//esco... E' tutto asincrono!!!!
			}
			// A zero timeout stops ReadLine from blocking the UI thread in the polling loop;
			// having no complete line waiting falls into the loop's catch.
			PortaSeriale.ReadTimeout = 0;
			// The loop starts once Load has returned, so the window is already shown (a Show inside
			// Load does not map it on Mono); the state is set only after the polling loop has ended.
			BeginInvoke((Action)(() => { A_MainLoopProcedurale(MOD_Opzioni, ref MOD_IndUltElemTabMis, ref MOD_TabMis);
			                             WindowState = FormWindowState.Normal; }));
		}
		private void FrmMain_Resize(System.Object sender, System.EventArgs e)
		{ //tanto e' event driven anche nel caso loop procedurale
			// A minimized form is not redrawn; the graph is resized again on the next Resize
			// event.
			if (WindowState == FormWindowState.Minimized) return;
			MOD_DisGrafMain.RidimensionaGrafica(PicBoxGraph);
		}
		private void MenuFileEsci_Click(object sender, EventArgs e)
		{
			MOD_DisGrafStor.EliminaGrafStor();
			MOD_DisGrafCont.EliminaGrafCont();
		   menuStrumentiGrafCont.Checked = false;	//perche' ho chiuso il grafico
			// Application.Exit still goes through the FormClosing confirmation, which can cancel
			// the exit.
			Application.Exit();
		}
		private void MenuFileResetSeriale_Click(object sender, EventArgs e)
		{
			W21_ResetSeriale(MOD_Opzioni);
		}
		/// <summary>
		/// The help text opens in a non-modal window, so data keeps updating while it is open.
		/// </summary>
		private void MenuHelpHelp_Click(object sender, EventArgs e)
		{
			string testoHelp = W28_RendiTestoHelp();
			var frmHelp = new GT_Frm_Testo
			{
				StartPosition = FormStartPosition.CenterScreen,
				Testo = testoHelp.ToString(),
				WindowState = FormWindowState.Maximized
			};
			frmHelp.Show();
		}
		private void MenuHelpSu_Click(object sender, EventArgs e)
		{
			var frmHelp = new FrmHelpSu();
			string descrizione = "";
			descrizione += "Il programma MisureGPS legge le informazioni NMEA di un GPS (o GPSDO), ";
			descrizione += "le mostra e le rielabora in varie forme grafiche... ";

			frmHelp.DescrizionePgrm = descrizione;
			frmHelp.Show();
		}
		/// <summary>
		/// Toggles the lock: while checked, serial reset, option editing and full reset are
		/// disabled from the menu; the label text flips to describe the next click.
		/// </summary>
		private void MenuStrumentiBloccaReset_Click(object sender, EventArgs e)
		{
		   menuStrumentiBloccaReset.Checked = !menuStrumentiBloccaReset.Checked;
			if (menuStrumentiBloccaReset.Checked)
			{
				menuFileResetSeriale.Enabled = false;
				menuStrumentiOpzioni.Enabled = false;
				menuStrumentiResetCompleto.Enabled = false;
				menuStrumentiBloccaReset.Text = "Sblocca i reset (anche cambio opzioni)";
			}
			else
			{
				menuFileResetSeriale.Enabled = true;
				menuStrumentiOpzioni.Enabled = true;
				menuStrumentiResetCompleto.Enabled = true;
				menuStrumentiBloccaReset.Text = "Blocca i reset (anche cambio opzioni)";
			}
		}
		/// <summary>
		/// Draws the collected history from slot 0 up to the current index.
		/// </summary>
		private void MenuStrumentiDatiRaccolti_Click(object sender, EventArgs e)
		{
			MOD_DisGrafStor.DisegnaGrafStor(MOD_IndUltElemTabMis, MOD_TabMis);
		}
		/// <summary>
		/// Only the flag changes here; B1_MostraGruppoDati opens or closes the continuous graph on
		/// the next finished group.
		/// </summary>
		private void MenuStrumentiGrafCont_Click(object sender, EventArgs e)
		{
		   menuStrumentiGrafCont.Checked = !menuStrumentiGrafCont.Checked;
		}
		/// <summary>
		/// Toggles the option grid over the whole client area; the check mark follows its
		/// visibility.
		/// </summary>
		private void MenuStrumentiOpzioni_Click(object sender, EventArgs e)
		{
			propGridMain.Visible = !propGridMain.Visible;
			if (propGridMain.Visible)
			{
				propGridMain.Enabled = true;
				propGridMain.Dock = DockStyle.Fill;
				propGridMain.BringToFront();
			}
			else
			{
				propGridMain.Enabled = false;
				propGridMain.Dock = DockStyle.None;
				// After editing, the coherence check runs and focus goes back to the form so its
				// key handling (KeyPreview) works again.
				W23_ForzaCoerenzaOpzioni(MOD_Opzioni);
				Focus();
			}
		   menuStrumentiOpzioni.Checked = propGridMain.Visible;
		}
		private void MenuStrumentiResetCompleto_Click(object sender, EventArgs e)
		{
			W32_ResetCompleto();
		}
		/// <summary>
		/// Checked means graph view: the text box is hidden, and B1_MostraGruppoDati renders text
		/// only while the text box is visible.
		/// </summary>
		private void MenuVediAlternaTestoGrafico_Click(object sender, EventArgs e)
		{
		   menuVediAlternaTestoGrafico.Checked = !menuVediAlternaTestoGrafico.Checked;
			txtDati.Visible = !menuVediAlternaTestoGrafico.Checked;
			PicBoxGraph.Visible = menuVediAlternaTestoGrafico.Checked;
			if (PicBoxGraph.Visible) MOD_DisGrafMain.RidimensionaGrafica(PicBoxGraph);
		}
		/// <summary>
		/// The check state is passed into the NMEA parser with every line as inp_ColCambiato.
		/// </summary>
		private void MenuVediCambiaColoreGrafico_Click(object sender, EventArgs e)
		{
			menuVediCambiaColoreGrafico.Checked = !menuVediCambiaColoreGrafico.Checked;
		}
		/// <summary>
		/// A double-click with Shift or Ctrl sets one end of the Da-A range; see W25.
		/// </summary>
		private void PicBoxGraph_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			W25_ImpostaIndiciStatDaA(e, MOD_DatiGra, MOD_Opzioni, MOD_TabMis, ref MOD_MostraDaA);
		}
		/// <summary>
		/// Tooltips can be switched off in the options; the update is also throttled inside W20.
		/// </summary>
		private void PicBoxGraph_MouseMove(object sender, MouseEventArgs e)
		{
			if (MOD_Opzioni.MostraToolTip == false) return;
			W20_MostraDatiSorvolatiDaMouse(e, MOD_TabMis, MOD_Opzioni, MOD_MostraDaA, MOD_DatiGra);
		}
		#endregion

		#region "PortaSeriale_DataReceived"
		/// <summary>
		/// Signature used to marshal a received line onto the UI thread.
		/// </summary>
		private delegate void A_Delegate_ReadSeriale(string inp_RigaLetta);

		//riceve il segnale evento, ma esegue su altro thread e deve usare INVOKE
		private void PortaSeriale_DataReceived(System.Object sender, SerialDataReceivedEventArgs e)
		{
			// Runs on a serial worker thread; a read timeout or error is traced and that line is
			// dropped.
			if (MOD_ChiestaFine) return;
			SerialPort serPort = ((SerialPort)(sender));
			string rigaRicevuta; try
			{ rigaRicevuta = serPort.ReadLine(); }
			catch (TimeoutException eTO) { Trace.WriteLine($"serPort.ReadLine: {eTO.Message}"); return; }
			catch (InvalidOperationException eIO) { Trace.WriteLine($"serPort.ReadLine: {eIO.Message}"); return; }
			catch (IOException exc) { Trace.WriteLine($"serPort.ReadLine: {exc.Message}"); return; }
			// BeginInvoke queues the parsing on the UI thread, so the table and the controls are
			// only touched there, and this thread does not wait for it.
			var delSeriale = new A_Delegate_ReadSeriale(A_ElabDataReceived);
			object[] parametri = { rigaRicevuta };
			this.BeginInvoke(delSeriale, parametri);
		}
	
		/// <summary>
		/// Runs until closing is confirmed and keeps the UI alive with DoEvents; only then does the
		/// queued lambda in FrmMain_Load continue.
		/// </summary>
		private void A_MainLoopProcedurale(MisureGps_Opzioni inp_Opz, ref int io_IndUltElemTabMis, ref DatiGps[] io_TabMis)
		{
			// Back-off sleep in ms for reads that fail: 10 doubles to 20, 40, 80, then stays
			// capped at 160 until a non-empty line resets it to 10.
			int part = 10;
			while (!MOD_ChiestaFine)
			{
				Application.DoEvents();
				string rigaLetta;
				try
				{
					// The continue goes straight back to the while test, which ends the loop.
					if (MOD_ChiestaFine) continue;
					rigaLetta = PortaSeriale.ReadLine();
				}
				catch (Exception eLett) when (eLett is TimeoutException || eLett is InvalidOperationException || eLett is IOException)
				{
					// A closed or lost port waits the same way until a serial reset reopens it.
					rigaLetta = "";
					part = part * 2; if (part > 160) part = 160;
					Thread.Sleep(part);
				}
				// Empty lines are skipped and do not reset the back-off.
				if (rigaLetta.Length > 0)
				{
					part = 10;
					W05AvviaTimer();
					B_ElabRigaDellaSeriale(rigaLetta, inp_Opz, menuVediCambiaColoreGrafico.Checked, ref io_IndUltElemTabMis, ref io_TabMis);
					W06MostraDurataDaTimer("Dur.A LOOP ");
				}
			}
		}

		/// <summary>
		/// Event-mode counterpart of the loop body, already on the UI thread thanks to BeginInvoke.
		/// </summary>
		private void A_ElabDataReceived(string inp_RigaLetta)
		{
			W05AvviaTimer();
			B_ElabRigaDellaSeriale(inp_RigaLetta, MOD_Opzioni, menuVediCambiaColoreGrafico.Checked, ref MOD_IndUltElemTabMis, ref MOD_TabMis);
			W06MostraDurataDaTimer("Dur.A EVENT ");
		}
		
		private void B_ElabRigaDellaSeriale(string inp_RigaLetta, MisureGps_Opzioni inp_Opz, bool inp_ColCambiato
												, ref int inp_IndUltElemTabMis, ref DatiGps[] inp_TabMis)
		{
			// The parser is given the fields themselves; at both call sites the ref parameters
			// alias those same fields, so the comparison below sees the updated index.
			MisureGps_Nmea.ElabRigaDellaSeriale(inp_RigaLetta, inp_ColCambiato, ref MOD_TabMis, ref MOD_IndUltElemTabMis);
			// A changed index means a new record has started, so the previous, completed one
			// (MOD_B_IndElemPrec) is displayed. Example: the index goes from 4 to 5, record 4 is
			// shown and 5 becomes the new previous index.
			if (inp_IndUltElemTabMis >= 1 && inp_IndUltElemTabMis != MOD_B_IndElemPrec)
			{
				B1_MostraGruppoDati(inp_Opz, MOD_B_IndElemPrec, inp_TabMis);
				MOD_B_IndElemPrec = inp_IndUltElemTabMis;
			}
		}
				
		private void B1_MostraGruppoDati(MisureGps_Opzioni inp_Opz, int inp_IndUltElemTabMis, DatiGps[] inp_TabMis)
		{
			// Text view shows the report for one record. The graph redraw is skipped while closing
			// or minimized and may update MOD_DatiGra's visible range.
			if (txtDati.Visible)
			{
				txtDati.Text = MisureGps_Prosp.RendiProspDatiGps(inp_TabMis[inp_IndUltElemTabMis]);
			}
			else if (!MOD_ChiestaFine && WindowState != FormWindowState.Minimized)
			{
				MOD_DisGrafMain.DisegnaGrafMain(inp_TabMis, inp_IndUltElemTabMis, inp_Opz, MOD_MostraDaA, ref MOD_DatiGra, ref PicBoxGraph);
			}
			// The callee may change the flag through ref, and the menu check follows whatever it
			// returns.
			if (menuStrumentiGrafCont.Checked)
			{
				bool tmGC = menuStrumentiGrafCont.Checked;
				MOD_DisGrafCont.DisegnaGrafCont(inp_IndUltElemTabMis, inp_TabMis, inp_Opz, ref  tmGC);
				menuStrumentiGrafCont.Checked = tmGC;
			}
			else
			{
				MOD_DisGrafCont.EliminaGrafCont();
			}
		}
		#endregion

		#region "subroutine di utilita'"
		/// <summary>
		/// Title bar: product and company, the green and yellow datum descriptions when the graph
		/// is shown, then the message.
		/// </summary>
		private void W01MostraMessaggio(string inpMessage)
		{
			string primamess = Application.ProductName + ", " + Application.CompanyName + " - ";
			if (menuVediAlternaTestoGrafico.Checked)
			{
				primamess += "VERDE: " + MisureGps_Estrai.RendiDescrDaCodDato(MOD_Opzioni.PrnDiCuiGrafPri)
						   + " - GIALLO: " + MisureGps_Estrai.RendiDescrDaCodDato(MOD_Opzioni.PrnDiCuiGrafSec) + " - ";
			}
			this.Text = primamess + inpMessage + CRLF;
		}
		
		//Stopwatch (orologio ad alta precisione)
		private static void W05AvviaTimer()
		{
			MOD_sWatch.Restart();
		}
		private void W06MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1.0)
		{
			MOD_sWatch.Stop();
			// Elapsed time in ms; for example with Frequency 10,000,000 and 50,001 ticks,
			// 1000*50,000/10,000,000 = 5 ms. Max, count and running mean add up across every line
			// since the last full reset.
			double valDurata = (1000.0 * (MOD_sWatch.ElapsedTicks - 1)) / Stopwatch.Frequency * inpMultiplier;
			if (valDurata > MOD_W06_MaxDurata) MOD_W06_MaxDurata = valDurata;
			MOD_W06_NumMis += 1;
			MOD_W06_Somma += valDurata;
			double media = MOD_W06_Somma / MOD_W06_NumMis;
			string secondamess = $"{valDurata:###,###,##0.00} ms - media: {media:###,###,##0.000} ms / {MOD_W06_NumMis:###,###,##0} righe" + 
								 $"    Max dur. {MOD_W06_MaxDurata:###,##0.000} ms ";
			W01MostraMessaggio(inpMessage + secondamess);
		}

		private void W20_MostraDatiSorvolatiDaMouse(MouseEventArgs e, DatiGps[] inp_TabMis, MisureGps_Opzioni inp_Opz, 
							DatiMostraDaA inp_MostraDaA, DatiGrafico inp_DatiGrafico)
		{
			// AutoPopDelay 1010 marks the tooltip as already configured, so setup runs only on the
			// first call.
			if (MOD_W20_tTip.AutoPopDelay != 1010)
			{
				MOD_W20_tTip.AutoPopDelay = 1010;
				MOD_W20_tTip.InitialDelay = 500;
				MOD_W20_tTip.ShowAlways = false;
				MOD_W20_sWatch.Restart();
			}
			const int divTooltip = 100;
			// Limits tooltip updates to one every 100 ms of mouse movement.
			if (MOD_W20_sWatch.ElapsedMilliseconds < divTooltip) return;
			float eX = e.X;
			int ia = inp_DatiGrafico.IndTabMisDa;
			int ib = inp_DatiGrafico.IndTabMisA;
			// Each pixel column maps to one table slot from the first visible index. Example:
			// IndTabMisDa 200, IndTabMisA 700, X 350 gives 550; X 600 gives 800, clamped to 700.
			int indice = ia + (int)eX;
			if (indice > ib) indice = ib;
			string testo = W20A_RendiTestoTooltip(inp_TabMis, indice, inp_Opz, inp_MostraDaA);
			MOD_W20_tTip.SetToolTip(PicBoxGraph, testo);
			MOD_W20_sWatch.Stop();
			MOD_W20_sWatch.Restart();
		}

		private string W20A_RendiTestoTooltip (DatiGps[] inp_TabMis, int inp_IndTabMis, MisureGps_Opzioni inp_Opz, 
																  DatiMostraDaA inp_MostraDaA)
		{
			StringBuilder sbToolTip = new StringBuilder(500);
			string fsp = MisureGps_Estrai.RendiFormatYDaCodDato(inp_Opz.PrnDiCuiGrafPri);
			string fss = MisureGps_Estrai.RendiFormatYDaCodDato(inp_Opz.PrnDiCuiGrafSec);
			sbToolTip.Append("Data e ora: " + inp_TabMis[inp_IndTabMis].oraUTC.ToString("HH:mm:ss") + " UTC" + CRLF);
			sbToolTip.Append("MISURA num.: " + ((inp_TabMis[inp_IndTabMis].NumCicli).ToString("#,###,###,##0 misure fatte")) + CRLF);
			double valp = MisureGps_Estrai.RendiValoreDaDatoMis(inp_TabMis[inp_IndTabMis], inp_Opz.PrnDiCuiGrafPri);
			sbToolTip.Append("SORV. o ULT VERDE: " + string.Format(fsp, valp) + CRLF);
			double vals = MisureGps_Estrai.RendiValoreDaDatoMis(inp_TabMis[inp_IndTabMis], inp_Opz.PrnDiCuiGrafSec);
			sbToolTip.Append("SORV.o ULT GIALLO: " + string.Format(fss, vals) + CRLF);
			// The range lines and their averages appear only while a Da-A range is active.
			if (inp_MostraDaA.IndElemDa != inp_MostraDaA.IndElemA)
			{
				sbToolTip.Append("Dati Da-A: " + inp_MostraDaA.IndElemDa.ToString("##0") + " - " + inp_MostraDaA.IndElemA.ToString("##0")
						 + " - " + inp_TabMis[inp_MostraDaA.IndElemDa].oraUTC.ToString("HH:mm:ss ")
						 + " - " + inp_TabMis[inp_MostraDaA.IndElemA].oraUTC.ToString("HH:mm:ss") + CRLF);
				sbToolTip.Append("Media Pri  Da-A: " + string.Format(fsp, inp_MostraDaA.MediaPrnGrafPri) + CRLF);
				sbToolTip.Append("Media Sec Da-A: " + string.Format(fss, inp_MostraDaA.MediaPrnGrafSec) + CRLF);
			}
			sbToolTip.Append("VERDE: " + MisureGps_Estrai.RendiDescrDaCodDato(inp_Opz.PrnDiCuiGrafPri) + CRLF);
			sbToolTip.Append("GIALLO: " + MisureGps_Estrai.RendiDescrDaCodDato(inp_Opz.PrnDiCuiGrafSec) + CRLF);
			return sbToolTip.ToString();
		}

		/// <summary>
		/// Closes and reopens the port, picking up a changed PortName; it is used by the menu and
		/// by the full reset.
		/// </summary>
		private void W21_ResetSeriale(MisureGps_Opzioni inp_Opz)
		{
			if (PortaSeriale.IsOpen == true)
			{
				// The handler is detached and reattached only when the form started in event mode,
				// so polling mode never gains an event path.
				if (MOD_SerEvenDrivAvvio) PortaSeriale.DataReceived -= PortaSeriale_DataReceived;
				PortaSeriale.DiscardInBuffer();
				PortaSeriale.DiscardOutBuffer();
				PortaSeriale.Close();
				// A short pause after Close before the port is opened again.
				Thread.Sleep(250);
			}
			try
			{
				if (inp_Opz.PortName != PortaSeriale.PortName) PortaSeriale.PortName = inp_Opz.PortName;
				PortaSeriale.Open();
				if (MOD_SerEvenDrivAvvio) PortaSeriale.DataReceived += PortaSeriale_DataReceived;
			}
			catch (Exception e)
			{
				// In polling mode the loop keeps retrying reads against the closed port until a
				// later reset succeeds.
				MessageBox.Show($"Open seriale fallita {e.Message}");
			}
		}

		/// <summary>
		/// The grid edits the live options object, so changes take effect immediately.
		/// </summary>
		private void W22_AssociaPropertyGridConOpzioni()
		{
			propGridMain.SelectedObject = MOD_Opzioni;
			propGridMain.Text = $"Ctrl+O quando finito";
		}

		private void W23_ForzaCoerenzaOpzioni(MisureGps_Opzioni inp_Opz)
		{ 
			if (MOD_W23_PrimaCall)
			{
				MOD_W23_PrimaCall = false;
				MOD_W23_SerEvenDrivPrec = inp_Opz.SerialeEventDriven;
			}
			// Any change after the baseline only produces a warning, since the read mode was fixed
			// at load; the new value then becomes the baseline, so the warning appears once per
			// change.
			if (inp_Opz.SerialeEventDriven != MOD_W23_SerEvenDrivPrec)
			{
				string msg = $"Il cambio di SerialeEventDriven si vedrà al prossimo avvio.{CRLF}{CRLF}" +
					     	   $"Ora si lavora in:  { (MOD_W23_SerEvenDrivPrec ? "Event driven (addressing)" : "Loop lettura seriale (polling)") }{CRLF}" +
					     	   $"Al prossimo avvio: {  (inp_Opz.SerialeEventDriven ? "Event driven (addressing)" : "Loop lettura seriale (polling)") }{CRLF}";
				MessageBox.Show(msg, "CAMBIO POLLING / ADDRESSING ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			MOD_W23_SerEvenDrivPrec = inp_Opz.SerialeEventDriven;
		}

		/// <summary>
		/// Shift sets the start and is ignored if it would pass the current end; Ctrl sets the end
		/// and is ignored unless it lies after the start. From Da=A=0, a Ctrl double-click at 120
		/// gives range 0..120, then a Shift double-click at 40 gives 40..120.
		/// </summary>
		private void W25_ImpostaIndiciStatDaA(MouseEventArgs inp_E, DatiGrafico inp_DatiGra, MisureGps_Opzioni inp_Opzioni,
			 DatiGps[] inp_TabMis, ref DatiMostraDaA io_StatDaA)
		// imposta le medie tra due punti del grafico
		{
			float eX = inp_E.X;
			int ia = inp_DatiGra.IndTabMisDa;
			int ib = inp_DatiGra.IndTabMisA;
			int indice = ia + (int)eX;
			if (indice > ib) indice = ib;
			int ultimo = io_StatDaA.IndElemA;
			int primo = io_StatDaA.IndElemDa;
			Keyboard keyv = new Keyboard();
			if (keyv.ShiftKeyDown)
			{
				primo = indice;
				if (primo > io_StatDaA.IndElemA) return;
			}
			else if (keyv.CtrlKeyDown)
			{
				ultimo = indice;
				if (ultimo <= io_StatDaA.IndElemDa) return;
			}
			// Averages are recomputed only when the resulting range is not a single point.
			if (ultimo != primo)
			{
				io_StatDaA.IndElemDa = primo;
				io_StatDaA.IndElemA = ultimo;
				W25A_CalcolaMedie(inp_Opzioni, inp_TabMis, ref io_StatDaA);
			}
		}

		/// <summary>
		/// Inclusive means of the primary and secondary data over Da..A; for 40..120 that is 81
		/// records.
		/// </summary>
		private void W25A_CalcolaMedie(MisureGps_Opzioni inp_Opzioni, DatiGps[] inp_TabMis, ref DatiMostraDaA io_StatDaA)
		{
			double sommap = 0;
			double sommas = 0;
			for (int ii = io_StatDaA.IndElemDa; ii <= io_StatDaA.IndElemA; ii++)
			{ 
				sommap += MisureGps_Estrai.RendiValoreDaDatoMis(inp_TabMis[ii], inp_Opzioni.PrnDiCuiGrafPri);
				sommas += MisureGps_Estrai.RendiValoreDaDatoMis(inp_TabMis[ii], inp_Opzioni.PrnDiCuiGrafSec);
			}
			int deltaElem = io_StatDaA.IndElemA - io_StatDaA.IndElemDa + 1;
			if (deltaElem == 0) return;
			io_StatDaA.MediaPrnGrafPri = sommap / deltaElem;
			io_StatDaA.MediaPrnGrafSec = sommas / deltaElem;
		}

		/// <summary>
		/// Reads the whole help file, detecting its encoding, or returns a warning text naming the
		/// missing path.
		/// </summary>
		private string W28_RendiTestoHelp()
		{
			string nomefilehelp = W28A_RendiNomeFileHelp();
			if (File.Exists(nomefilehelp) == false)
			{
				return $"*** ATTENZIONE *** IL FILE {CRLF}{nomefilehelp}{CRLF}NON ESISTE";
			}
			StreamReader sr = new StreamReader(nomefilehelp, Encoding.Default, true, 32768);
			string testoHelp = sr.ReadToEnd();
			sr.Close();
			sr.Dispose();
			return testoHelp;
		}
		
		
		/// <summary>
		/// The help file sits beside the executable, with "_HELP.txt" in place of the extension:
		/// MisureGps.exe gives MisureGps_HELP.txt.
		/// </summary>
		private string W28A_RendiNomeFileHelp()
		{
			string exe = Application.ExecutablePath;  //compreso path e nome dell'eseguibile in esecuzione
			return Path.ChangeExtension(exe, null) + "_HELP.txt";
		}

		/// <summary>
		/// Returns the data state to its startup values (empty table, no record, zeroed timing
		/// statistics and report averages), then reopens the serial port.
		/// </summary>
		private void W32_ResetCompleto()
		{
			MOD_IndUltElemTabMis = -1;
			// Set to 0 to match the constructor, so display resumes once the index reaches 1
			// again.
			MOD_B_IndElemPrec = 0;
			MOD_W06_MaxDurata = 0;
			MOD_W06_NumMis = 0;
			MOD_W06_Somma = 0;
			MOD_TabMis = new DatiGps[1024];
			MisureGps_Prosp.ResetDatiMedie();
			W21_ResetSeriale(MOD_Opzioni);
		}
		#endregion
    }
}
