/*
 * Runs the main window of an audio frequency counter and spectrum viewer. WaveIn_DataReady unpacks
 * each WinMM input block of 16-bit or 24-bit samples into an int buffer, B_CicloGestDatiAudio
 * moves the work onto the UI thread, and B01_CicloDatiAudio scales, low-pass filters, decimates
 * and appends the samples to MOD_BigBuffer. Only when MOD_BigBuffer is full does the loop hand it
 * to GT_DSP, redraw the spectrum, update the status bar and refresh the extra windows that checked
 * menu items ask for. The three option sets are edited in property grids shown over the panels.
 * Closing a grid runs W16_ForzaCoerenzaOpzioni, which compares the options with startup snapshots
 * and either resets the measurements or closes the program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using MelviTec;
using ELSALIA;
using JALROBEX;
using JalriTro;
using JALROBEX_ProspInfo;
using ZensaRex;
using GT_NS_FIRDSP;
using GT_NS_HELP;
using GT_NS_Oscilloscopio;
using ALRALIA;
using FENREREN;

namespace Scounter_CS
{
    public partial class FrmMain : Form
    {
        private const string CRLF = "\r\n";
        /// <summary>
        /// Shared by W05AvviaTimer and W06MostraDurataDaTimer; being static, it is one watch for
        /// every instance of the form.
        /// </summary>
        static readonly Stopwatch MOD_sWatch = new Stopwatch();
        /// <summary>
        /// Samples in one WinMM block: WaveIn_DataReady unpacks a 2048-byte (16-bit) or 3072-byte
        /// (24-bit) block into exactly this many ints.
        /// </summary>
        private const int LEN_BUF_MIN = 1024;

        /// <summary>
        /// Three independent continuous graphs: the one plotting the option DatoInGrafCont, the
        /// frequency error graph and the error-since-last-reset graph, driven once per full buffer
        /// by B01O, B01G and B01H.
        /// </summary>
        private SCounter_GrafCont MOD_GrafCont = new SCounter_GrafCont();
        private SCounter_GrafCont MOD_GrafErrore = new SCounter_GrafCont();
        private SCounter_GrafCont MOD_GrafErroreUR = new SCounter_GrafCont();
        private SCounter_GrafSpettroStatici MOD_GrafSpettroStatici = new SCounter_GrafSpettroStatici();
        /// <summary>
        /// Accumulates decimated samples until it holds OpzDsp.LenBuffer values; W04 reallocates it
        /// when LenBuffer changes.
        /// </summary>
        private double[] MOD_BigBuffer;
        /// <summary>
        /// Filled in place by WaveIn_DataReady for every block and passed on to the processing
        /// loop; it is not reallocated per block.
        /// </summary>
        private int[] MOD_Buffer;
        /// <summary>
        /// Set once closing is accepted, so WaveIn_DataReady drops the blocks that arrive while
        /// audio is being shut down.
        /// </summary>
        private bool MOD_ChiestaFine = false;
        private GT_DSP MOD_GtDsp;
        /// <summary>
        /// Set before a forced exit so that FrmMain_FormClosing skips its confirmation dialog.
        /// </summary>
        private bool MOD_ForzaFine;
        /// <summary>
        /// Device tables built by W02B and W02C: display strings of the form "NumDevice id   name"
        /// and, at the same index, the bare input names used by W31.
        /// </summary>
        private string[] MOD_TabDevAudioInp;
        private string[] MOD_TabDevAudioOut;
        private string[] MOD_TabNomiDevAudioInp;

        private GT_Oscilloscopio MOD_Scope = new GT_Oscilloscopio();
        private SCounter_GrafSpettro MOD_GrafSpettro = new SCounter_GrafSpettro();
        private SCounter_GrafStoria MOD_GrafStoria = new SCounter_GrafStoria();
        private GT_Help MOD_Help = new GT_Help();
        private SC_Opzioni MOD_OpzSC = new SC_Opzioni();
        private GT_DSP_ProspInfo MOD_ProspInfo = new GT_DSP_ProspInfo();
        private SCounter_ProspPicchi MOD_ProspPicchi = new SCounter_ProspPicchi();
        private SCounter_ProspSinad MOD_ProspSinad = new SCounter_ProspSinad();
        private GT_AudioOUT MOD_AudioOut = new GT_AudioOUT();
        private GT_DEBUG MOD_GtDeb = new GT_DEBUG();

        /// <summary>
        /// Created in W02 and released in W03 while the form closes.
        /// </summary>
        private WinMM.WaveIn MOD_WIn;
        /// <summary>
        /// Index of the first free slot in MOD_BigBuffer; B01B returns the new value, and B01 sets
        /// it back to 0 after each full buffer.
        /// </summary>
        private int MOD_B01_1ElFreeBuf;
        /// <summary>
        /// Counts incoming blocks since start; only the first 32 go through the startup check in
        /// B01.
        /// </summary>
        private int MOD_B01_Ctr;
        /// <summary>
        /// Peak of the latest block relative to full scale; written by B01F_AggiornaMaxAmpiezza,
        /// then read and zeroed by B01F_AvvertiSegnalePocoOTroppo.
        /// </summary>
        private double MOD_B01F_MaxAmpiezza;
        private bool MOD_B01Z_TestFatto;

        /// <summary>
        /// Running sum of cycle durations, in ms, whose maximum is kept next to it;
        /// W33_ResetCompleto clears both.
        /// </summary>
        private double MOD_TotDurate;
        private double MOD_W06_MaxDur;
        /// <summary>
        /// Layout index cycled by W11_RuotaPannelli through 0, 1 and 2; it starts at 0, with both
        /// panels shown.
        /// </summary>
        private byte MOD_W11_VistaAttiva;
        /// <summary>
        /// Counts calls to W14, so that the test signal level alternates every 25 calls.
        /// </summary>
        private int MOD_W14_NumCall = 0;
        /// <summary>
        /// Last DecimOgni applied; starting at 0 makes the first W16 call apply the configured
        /// value.
        /// </summary>
        private int MOD_W16_DecimOgniPreced;
        /// <summary>
        /// Startup snapshots taken by the first W16_ForzaCoerenzaOpzioni call: 0 and -999999 mean
        /// not yet taken, and later calls compare the options against these values.
        /// </summary>
        private double MOD_W16_SRPerWindowsIni;
        private int MOD_W16_NumBit = -999999;
        private int MOD_W16_NumDeviceInp = -999999;
        private int MOD_W16_NumDeviceOut = -999999;
        /// <summary>
        /// Used as the number of test values in W99A and W99B, as the minimum form height in W12
        /// and as the first argument of the low-pass filter in W30.
        /// </summary>
        private const int W99_NUM_ELEM_STAT = 500;
        /// <summary>
        /// Throttle watch and tooltip for the hover readout on the spectrum, both set up in W20.
        /// </summary>
        private static Stopwatch MOD_W20_sWatch = new Stopwatch();
        private ToolTip MOD_W20_tTip = new ToolTip();
        private GT_FIRDSP MOD_W30_FirDsp = new GT_FIRDSP();

        /// <summary>
        /// Copy of the DSP options shown in the DSP grid while it is open; it replaces the live
        /// options only when the grid closes.
        /// </summary>
        private GT_DSP_Opzioni MOD_MSOD_SAVE_OpzDsp;
        /// <summary>
        /// Resolution step cycled 0, 1, 2 by menuStrumentiRisoluzione_Click; the first click moves
        /// to 1.
        /// </summary>
        private int MOD_MSR_Risoluzione = 0;
        /// <summary>
        /// Next amplitude zoom step, cycled by menuVediZoomAmpiezza_Click: 10, then 1, then 0,
        /// which means restore.
        /// </summary>
        private double MOD_mVZAA_DeltaZoom = 10;
        /// <summary>
        /// Current frequency zoom factor, divided by the square root of 10 on each zoom click and
        /// set back to 1 on restore.
        /// </summary>
        private double MOD_mVZFF_FattZoom = 1;

        /// <summary>
        /// Builds the DSP before the buffers, because MOD_BigBuffer takes its length from the DSP
        /// options. Opens audio before W16, so the device tables already exist when W16 looks up
        /// the input device name.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();

            MOD_GtDsp = new GT_DSP();
            // The FFT takes its bit depth from the saved options, the same value W02A uses to
            // choose a 24-bit capture format.
            MOD_GtDsp.DspFft.NumBit = MOD_OpzSC.NumBit;
 
            MOD_Buffer = new int[LEN_BUF_MIN];
            MOD_BigBuffer = new double[MOD_GtDsp.OpzDsp.LenBuffer];

            // Opens the output and input devices and starts capture with the saved sample rate and
            // device numbers.
            W02_PreparaAudioConWinMm(MOD_OpzSC.SRPerWindows, MOD_OpzSC.NumDeviceInp, MOD_OpzSC.NumDeviceOut);

            // The first call records the startup snapshots. Because MOD_W16_DecimOgniPreced is
            // still 0, it also sets SRNom from the decimation and does a full reset.
            W16_ForzaCoerenzaOpzioni();
            W34_AssociaPropertyGridConOpzioni(MOD_OpzSC);
        }
        
        /// <summary>
        /// Entry point for each audio block. When called from a thread other than the UI thread,
        /// the call is re-issued through Invoke, which waits until the UI thread has run
        /// B01_CicloDatiAudio. Exceptions on either path are only traced, so a failing block does
        /// not stop capture.
        /// </summary>
        private void B_CicloGestDatiAudio(int[] inpBuffer)
        {
            if (InvokeRequired)
            {
                DelegateGestAudio miaDeleg = new DelegateGestAudio(B_CicloGestDatiAudio);
                try { Invoke(miaDeleg, new object[] { inpBuffer }); }
                catch (Exception ex) { Trace.WriteLine("Errore B_CicloGestDatiAudio. Eccezione: " + ex.Message); }
            }
            else
            {
                try { B01_CicloDatiAudio(inpBuffer); }
                catch (Exception ex) { Trace.WriteLine("Errore in B_CicloGestDatiAudio chiamata di B01_CicloDatiAudio. Eccezione: " + ex.Message); }
            }
        }
        
        /// <summary>
        /// Per-block loop: convert with the amplitude calibration, record the peak, low-pass
        /// filter, then decimate into MOD_BigBuffer. The FFT analysis and all displays run only
        /// when the buffer is full. Example at DecimOgni 2 and LenBuffer 32768: each 1024-sample
        /// block adds 512 values, so the analysis runs every 64 blocks.
        /// </summary>
        private void B01_CicloDatiAudio(int[] inp_Buffer)
        {
            MOD_B01_Ctr++;

            // During the first 32 blocks, a block whose largest sample is 1 or -1 triggers a full
            // reset and is discarded instead of being accumulated.
            if (MOD_B01_Ctr <= 32 && Math.Abs(inp_Buffer.Max()) == 1)
            {
                W33_ResetCompleto();
                return;
            }

            // Must run before appending: if LenBuffer changed, the buffer is reallocated and the
            // fill index reset, so the append below writes into a buffer of the current size.
            W04_SeServeAdeguaBigBuffer(MOD_GtDsp.OpzDsp.LenBuffer, ref MOD_B01_1ElFreeBuf, ref MOD_BigBuffer);

            double[] tabDblFiltrata = W29_RendiBufferDoubleDaInt(inp_Buffer, MOD_OpzSC.FattCalibrAmpInDb);
            // The peak is taken before filtering, so the level check sees the gain-scaled but
            // unfiltered samples.
            B01F_AggiornaMaxAmpiezza(tabDblFiltrata);
            // The cut-off of 1/(2*DecimOgni) used in W30 matches the decimation applied next,
            // which keeps one sample in every DecimOgni.
            tabDblFiltrata = W30_FiltraDatiAudioConPassaBasso(tabDblFiltrata, MOD_OpzSC.DecimOgni);

            MOD_B01_1ElFreeBuf = B01B_AccodaInBigBufferConDecimazione(MOD_B01_1ElFreeBuf, MOD_OpzSC.DecimOgni, tabDblFiltrata, ref MOD_BigBuffer);
            // Buffer not full yet: wait for more blocks. The timer and the analysis only ever
            // cover complete buffers.
            if (MOD_B01_1ElFreeBuf < MOD_GtDsp.OpzDsp.LenBuffer)
            {
                return;
            }

            // Timing starts here, so W06 reports only the analysis and drawing time of a full
            // buffer.
            W05AvviaTimer();

            MOD_B01_1ElFreeBuf = 0;

            if (MOD_OpzSC.AudioOutputON)
            {
                MOD_AudioOut.PlayData(MOD_BigBuffer);
            }

            MOD_GtDsp.ElaboraDatiAudio(MOD_BigBuffer);

            // With peak following on, the nominal frequency moves each cycle to the strongest peak
            // over the whole relative range 0 to 1.
            if (menuStrumentiInseguiPiccoMax.Checked)
            {
                MOD_GtDsp.DspDutAA.FreqDutNom = MOD_GtDsp.DspDutAA.RendiFreqPkDaFft(0, 1);
            }

            // Drawing is skipped when W11 has hidden the spectrum panel or the form is minimised.
            if (PicBSpettro.Visible && this.WindowState != FormWindowState.Minimized)
            {
                MOD_GrafSpettro.PosMouse = new Point((int)W21_RendiXMouseSuPicBSpettro(), (int)W22_RendiYMouseSuPicBSpettro());
                MOD_GrafSpettro.DisegnaSpettro(MOD_OpzSC, MOD_GtDsp, ref PicBSpettro);
            }

            // Runs after the analysis because it reads DSP results such as AmpMaxAudio and
            // SinadDutInDB. It also uses the block peak recorded earlier by
            // B01F_AggiornaMaxAmpiezza.
            B01F_AvvertiSegnalePocoOTroppo(MOD_GtDsp, MOD_OpzSC.FattCalibrAmpInDb);
            
            // Each helper below opens, refreshes or closes its window according to its menu check,
            // and unchecks the menu when the user has closed the window.
            B01G_SeDeviMostraGrafErrore(MOD_GtDsp, MOD_OpzSC, ref menuStrumentiErrore, ref MOD_GrafErrore);
            B01H_SeDeviMostraGrafErroreUR(MOD_GtDsp, MOD_OpzSC, ref menuStrumentiErroreUR, ref MOD_GrafErroreUR);
            B01I_SeDeviMostraScope(MOD_GtDsp, MOD_OpzSC, ref menuVediOscilloscopio, ref MOD_Scope);

            B01L_SeDeviMostraDatiDut();
            B01M_SeDeviMostraProspettiInfo();
            B01N_SeDeviMostraProspettoSinad();

            B01O_SeDeviMostraGrafContinuo(MOD_GtDsp, MOD_OpzSC, ref menuStrumentiGrafCont, ref MOD_GrafCont);

            // Stops the timer started above and writes the duration into the title bar.
            W06MostraDurataDaTimer("Durata ciclo B01... ");
        }

        /// <summary>
        /// Diagnostic routine: sends fixed sample values, including the 16-bit limits 32767 and
        /// -32768, through PlayData_TEST and traces each input beside its converted output.
        /// </summary>
        private void B01A_TestAudioOutput(GT_AudioOUT io_AudioOut)
        {
            double[] bigBuffer = new double[] { 1, 127, 128, 255, 256, 4097, 32767, -1, -127, -128, -255, -256, -4097, -32767, -32768 };
         
            double[] dblRisu = MOD_AudioOut.PlayData_TEST(bigBuffer);

            for (int k = 0; k < dblRisu.Length; k++)
            {
                Trace.WriteLine("k " + k.ToString() +  "   BigBuffer " + bigBuffer[k].ToString() +   "   tabDbl " + dblRisu[k].ToString());
            }
        }
        
        /// <summary>
        /// Keeps the last sample of each group of inp_DecimOgni and writes it from inp_ind1ElFree
        /// onward, then returns the new first free index. Example with DecimOgni 4, a 1024-value
        /// block and index 256: k = 3, 7, 11... go to slots 256, 257, 258..., and 256 + 1024/4 =
        /// 512 is returned. With DecimOgni 1, every value is copied. Index plus Length/DecimOgni
        /// must stay within the buffer.
        /// </summary>
        private int B01B_AccodaInBigBufferConDecimazione(int inp_ind1ElFree, int inp_DecimOgni, double[] inp_Buffer, ref double[] io_BigBuffer)
        {
            for (int k = 0; k < inp_Buffer.Length; k++)
            {
                if (k % inp_DecimOgni == inp_DecimOgni - 1)
                {
                    io_BigBuffer[k / inp_DecimOgni + inp_ind1ElFree] = inp_Buffer[k];
                }
            }

            return inp_ind1ElFree + inp_Buffer.Length / inp_DecimOgni;
        }
        
        /// <summary>
        /// Creates the oscilloscope window on cycle 3 since the last average reset, only refreshes
        /// it on cycle 4, and does nothing on any other count.
        /// </summary>
        private void B01C_MostraDati(double[] inp_Buff, int inp_NumCicliDaResetMedia, bool inp_EseguiAsincrono, ref GT_Oscilloscopio io_Scope)
        {
            if (inp_NumCicliDaResetMedia == 3)
            {
                bool esistInd = true;

                io_Scope.CreaFormOscilloscopio();
                io_Scope.MostraOscilloscopio(inp_Buff, inp_EseguiAsincrono, ref esistInd);
            }
            else if (inp_NumCicliDaResetMedia == 4)
            {
                bool esistInd = true;
                io_Scope.MostraOscilloscopio(inp_Buff, inp_EseguiAsincrono, ref esistInd);
            }
        }
        
        /// <summary>
        /// Picks the full-scale reference by bit depth and stores the block peak. The new value
        /// replaces the previous one rather than being combined with it, so
        /// B01F_AvvertiSegnalePocoOTroppo sees the peak of the latest block only.
        /// </summary>
        private double B01F_AggiornaMaxAmpiezza(double[] inp_Buffer)
        {
            if (MOD_OpzSC.NumBit == 24)
            {
                MOD_B01F_MaxAmpiezza = B01F2_RendiMaxAmp24Bit(inp_Buffer);
            }
            else
            {
                MOD_B01F_MaxAmpiezza = B01F1_RendiMaxAmp16Bit(inp_Buffer);
            }

            return MOD_B01F_MaxAmpiezza;
        }

        /// <summary>
        /// Largest |sample| / 32767 in the block. A sample of -32768 gives about 1.00003, and an
        /// empty block returns double.MinValue. The samples already carry the calibration gain
        /// applied by W29.
        /// </summary>
        private double B01F1_RendiMaxAmp16Bit(double[] inp_Buffer)
        {
            double ampiezzaMax = double.MinValue;

            for (int k = 0; k < inp_Buffer.Length; k++)
            {
                if (Math.Abs(inp_Buffer[k] / 32767) > ampiezzaMax)
                {
                    ampiezzaMax = Math.Abs(inp_Buffer[k] / 32767);
                }
            }

            return ampiezzaMax;
        }

        /// <summary>
        /// Same scan as the 16-bit version, measured against the fixed reference held in
        /// ampiezzaFS.
        /// </summary>
        private double B01F2_RendiMaxAmp24Bit(double[] inp_Buffer)
        {
            double ampiezzaMax = double.MinValue;
            double ampiezzaFS = 8388352;

            for (int k = 0; k < inp_Buffer.Length; k++)
            {
                if (Math.Abs(inp_Buffer[k] / ampiezzaFS) > ampiezzaMax)
                {
                    ampiezzaMax = Math.Abs(inp_Buffer[k] / ampiezzaFS);
                }
            }

            return ampiezzaMax;
        }

        /// <summary>
        /// Sets the status LED colour and level text once per full buffer. Both the block peak and
        /// the DUT amplitude are divided by the calibration gain, so raw levels are compared.
        /// Example: with FattCalibrAmpInDb = 6 the gain is about 1.995, so a stored peak of 1.5
        /// becomes about 0.752.
        /// </summary>
        private void B01F_AvvertiSegnalePocoOTroppo(GT_DSP inp_Dsp, double inp_FattCalibrAmpInDb)
        {
            double perSco;
            GT_DSP_DUT dut = inp_Dsp.DspDutAA;

            double fattAmpCorrente = inp_FattCalibrAmpInDb == 0 ? 1 : Math.Pow(10, inp_FattCalibrAmpInDb / 20);

            double maxAmpCorrenteRaw = MOD_B01F_MaxAmpiezza / fattAmpCorrente;

            // Zeroed here so each peak is used once, until B01F_AggiornaMaxAmpiezza records the
            // next block.
            MOD_B01F_MaxAmpiezza = 0;

            double dutAmpMaxAudio = dut.AmpMaxAudio / fattAmpCorrente;

            // A raw peak above 0.975 overrides every other message: red LED and a full progress
            // bar. The early return skips the weak/OK grading.
            if (maxAmpCorrenteRaw > 0.975)
            {
                staStripLed.BackColor = Color.Red;
                staStripLbl.Text = "SEGNALE: " + maxAmpCorrenteRaw.ToString("0.000  ") + "TROPPO FORTE, ERRORE!";

                // The extra note appears when the raw peak exceeds 1.1 times the DUT amplitude,
                // e.g. a peak of 0.98 against a DUT amplitude of 0.5.
                if (maxAmpCorrenteRaw > 1.1 * dutAmpMaxAudio)
                {
                    staStripLbl.Text += "  MAX FUORI BANDA";
                }

                staStripProgBar.Value = staStripProgBar.Maximum;
                return;
            }

            staStripLed.BackColor = Color.LightGray;

            staStripLbl.Text = "SEGNALE: " + dutAmpMaxAudio.ToString("0.00000  ");

            // Grading by DUT amplitude: below 0.005 gives orange, below 0.1 gives yellow, anything
            // else green. Green drops to yellow when SINAD is under 20 dB.
            if (dutAmpMaxAudio < 0.005)
            {
                staStripLbl.Text += "TROPPO DEBOLE";
                staStripLed.BackColor = Color.Orange;
            }
            else if (dutAmpMaxAudio < 0.1)
            {
                staStripLbl.Text += "DEBOLE";
                staStripLed.BackColor = Color.Yellow;
            }
            else
            {
                staStripLbl.Text += "OK";
                staStripLed.BackColor = Color.Green;

                if (dut.SinadDutInDB < 20)
                {
                    staStripLbl.Text += " - SINAD < " + (20).ToString() + " dB";
                    staStripLed.BackColor = Color.Yellow;
                }
            }

            // Checked at every level, so a weak signal can carry both the weakness text and this
            // note.
            if (dut.SinadDutInDB < 1)
            {
                staStripLbl.Text += " - SINAD < " + (1).ToString() + " dB";
            }

            if (maxAmpCorrenteRaw > 1.1 * dutAmpMaxAudio)
            {
                staStripLbl.Text += "  MAX FUORI BANDA";
            }

            if (dut.CalibrContOn)
            {
                staStripLbl.Text += " - CALIBR.CONTINUA ON";
            }

            // Shown only for a non-zero calibration, since 0 dB maps to a gain of exactly 1.
            // Example: -3.5 is written as "CAL.AMP -3.50", and 2 as "CAL.AMP +2.00".
            if (fattAmpCorrente != 1)
            {
                staStripLbl.Text += " - CAL.AMP " + (inp_FattCalibrAmpInDb >= 0 ? "+" : "") + String.Format("{0:#0.00}", inp_FattCalibrAmpInDb);
            }

            // Bar length scales with the DUT amplitude and is clamped at the maximum; with the
            // default maximum of 100, an amplitude of 0.42 gives 42.
            perSco = staStripProgBar.Maximum * dutAmpMaxAudio;
            if (perSco > staStripProgBar.Maximum)
            {
                perSco = staStripProgBar.Maximum;
            }

            staStripProgBar.Value = (int)perSco;
        }

        /// <summary>
        /// Keeps the frequency error graph in step with its menu check. The data series depends on
        /// whether the DSP options select the heterodyne RF measurement.
        /// </summary>
        private void B01G_SeDeviMostraGrafErrore(GT_DSP inp_GtDsp, SC_Opzioni inp_ScOpz, ref ToolStripMenuItem io_MenuStrumentiErrore, ref SCounter_GrafCont io_GrafErrore)
        {
            if (io_MenuStrumentiErrore.Checked)
            {
                bool esistInd = true;
                io_GrafErrore.MaxValOK = inp_ScOpz.MaxValOK;
                io_GrafErrore.MinValOK = inp_ScOpz.MinValOK;

                if (inp_GtDsp.OpzDsp.RFMisuraEterodina)
                {
                    io_GrafErrore.MostraGrafContinuo(inp_GtDsp, EnumDatoVoluto.TabStRFDutErrFreqMedPpb, ref esistInd);
                }
                else
                {
                    io_GrafErrore.MostraGrafContinuo(inp_GtDsp, EnumDatoVoluto.TabStDutFreqMediaErrPpb, ref esistInd);
                }

                // esistInd comes back false when the graph window no longer exists. The menu is
                // then unchecked, so the next cycle takes the else branch and removes the graph
                // instead of reopening it.
                if (!esistInd)
                {
                    io_MenuStrumentiErrore.Checked = false;
                    return;
                }
            }
            else
            {
                io_GrafErrore.EliminaFormGrafContinuo();
            }
        }

        /// <summary>
        /// Same pattern as B01G, but plotting the error measured since the last reset.
        /// </summary>
        private void B01H_SeDeviMostraGrafErroreUR(GT_DSP inp_GtDsp, SC_Opzioni inp_ScOpz, ref ToolStripMenuItem io_MenuStrumentiErroreUR, ref SCounter_GrafCont io_GrafErroreUR)
        {
            if (io_MenuStrumentiErroreUR.Checked)
            {
                bool esistInd = true;
                io_GrafErroreUR.MaxValOK = inp_ScOpz.MaxValOK;
                io_GrafErroreUR.MinValOK = inp_ScOpz.MinValOK;

                if (inp_GtDsp.OpzDsp.RFMisuraEterodina)
                {
                    io_GrafErroreUR.MostraGrafContinuo(inp_GtDsp, EnumDatoVoluto.TabStRFDutErrFreqPpbUltReset, ref esistInd);
                }
                else
                {
                    io_GrafErroreUR.MostraGrafContinuo(inp_GtDsp, EnumDatoVoluto.TabStDutFreqMediaUltResetErrorePpb, ref esistInd);
                }

                if (!esistInd)
                {
                    io_MenuStrumentiErroreUR.Checked = false;
                    return;
                }
            }
            else
            {
                io_GrafErroreUR.EliminaFormGrafContinuo();
            }
        }

        /// <summary>
        /// Refreshes the oscilloscope with the DSP's current audio table. There is no else branch:
        /// the window is closed by menuVediOscilloscopio_Click.
        /// </summary>
        private void B01I_SeDeviMostraScope(GT_DSP inp_GtDsp, SC_Opzioni inp_ScOpz, ref ToolStripMenuItem io_MenuVediOscilloscopio, ref GT_Oscilloscopio io_Scope)
        {
            if (io_MenuVediOscilloscopio.Checked)
            {
                bool esistInd = true;
                io_Scope.MostraOscilloscopio(inp_GtDsp.DspFft.TabDatiAudio, inp_ScOpz.ZAsyncMeglioFalse, ref esistInd);
                if (!esistInd)
                {
                    io_MenuVediOscilloscopio.Checked = false;
                }
            }
        }

        /// <summary>
        /// Writes the DUT AA summary into the text panel, but only while the panel is visible and
        /// the form is not minimised.
        /// </summary>
        private void B01L_SeDeviMostraDatiDut()
        {
            if (tBoxDati.Visible && this.WindowState != FormWindowState.Minimized)
            {
                string strRis = MOD_ProspInfo.RendiTestoDiUnProspetto(MOD_OpzSC.DecimOgni,  MOD_OpzSC.SRPerWindows,  MOD_OpzSC.FattCalibrAmpInDb,  MOD_GtDsp,  "AA");

                string dataFromMouse = B01L1_TestoDatiSorvolatiDalMouse(MOD_GtDsp);

                // With tooltips off, the hover readout is inserted after the "DUT AA" header line;
                // with tooltips on, W20 shows it in the tooltip instead. If the header text is
                // absent, Replace leaves the text as it was.
                if (!MOD_OpzSC.MostraToolTip && dataFromMouse != "")
                {
                    strRis = strRis.Replace("DUT AA" + CRLF, "DUT AA" + CRLF + dataFromMouse + CRLF);
                }

                tBoxDati.Text = strRis;
            }
        }

        /// <summary>
        /// Builds two hover lines for the spectrum point under the mouse: instant and averaged peak
        /// frequency, then instant and averaged peak amplitude. Returns an empty string when the
        /// panel is hidden or the pointer is outside it. The position comes from the global cursor
        /// through W21 and W22, because this runs from the audio loop rather than from a mouse
        /// event.
        /// </summary>
        private string B01L1_TestoDatiSorvolatiDalMouse(GT_DSP inp_GtDsp)
        {
            float mouseX;
            float mouseY;
            string strRis;
            GT_DSP_DUT dut;
            double xValueOnGraf;

            if (!PicBSpettro.Visible)
            {
                return "";
            }

            mouseX = W21_RendiXMouseSuPicBSpettro();
            if (mouseX < 0 || mouseX > PicBSpettro.Width)
            {
                return "";
            }

            mouseY = W22_RendiYMouseSuPicBSpettro();
            if (mouseY < 0 || mouseY > PicBSpettro.Height)
            {
                return "";
            }

            strRis = "";
            xValueOnGraf = MOD_GrafSpettro.RendiValXDaXGraf(mouseX, true);
            dut = inp_GtDsp.DspDutAA;

            strRis += string.Format("Freq.mouse ist    {0,-20:###,##0.000 000 Hz}", dut.RendiFreqPkDaFft(xValueOnGraf));
            strRis += string.Format("Freq.mouse media  {0,-20:###,##0.000 000 Hz}", dut.RendiFreqPkDaFftMedia(xValueOnGraf)) + CRLF;

            strRis += string.Format("Amp.max mouse     {0,-20:###,##0.000}", dut.RendiAmpPkInDbDaFft(xValueOnGraf));
            strRis += string.Format("Amp.max mouse med {0,-20:###,##0.000}", dut.RendiAmpPkInDbDaFftMedia(xValueOnGraf)) + CRLF;

            return strRis;
        }

        /// <summary>
        /// Refreshes the separate info windows while checked. The check is cleared whenever none of
        /// them is open, which also covers the user closing them.
        /// </summary>
        private void B01M_SeDeviMostraProspettiInfo()
        {
            if (menuStrumentiProspettiDUT.Checked)
            {
                MOD_ProspInfo.MostraProspettiInfo(MOD_OpzSC.DecimOgni, MOD_OpzSC.SRPerWindows, MOD_OpzSC.FattCalibrAmpInDb, MOD_GtDsp);
            }
            if (!MOD_ProspInfo.RendiSeProspInfoAperti())
            {
                menuStrumentiProspettiDUT.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern for the SINAD window.
        /// </summary>
        private void B01N_SeDeviMostraProspettoSinad()
        {
            if (menuStrumentiProspettoSinad.Checked)
            {
                MOD_ProspSinad.MostraProspettiSinad(MOD_OpzSC.DecimOgni, MOD_OpzSC.SRPerWindows, MOD_OpzSC.FattCalibrAmpInDb, MOD_GtDsp);
            }
            if (!MOD_ProspSinad.RendiSeProspSinadAperto())
            {
                menuStrumentiProspettoSinad.Checked = false;
            }
        }

        /// <summary>
        /// Keeps the general continuous graph in step with its menu; the plotted quantity comes
        /// from the option DatoInGrafCont.
        /// </summary>
        private void B01O_SeDeviMostraGrafContinuo(GT_DSP inp_GtDsp, SC_Opzioni inp_ScOpz, ref ToolStripMenuItem io_MenuStrumentiGrafCont, ref SCounter_GrafCont io_GrafCont)
        {
            if (io_MenuStrumentiGrafCont.Checked)
            {
                bool esistInd = true;
                io_GrafCont.MaxValOK = inp_ScOpz.MaxValOK;
                io_GrafCont.MinValOK = inp_ScOpz.MinValOK;

                io_GrafCont.MostraGrafContinuo(inp_GtDsp, inp_ScOpz.DatoInGrafCont, ref esistInd);
                if (!esistInd)
                {
                    io_MenuStrumentiGrafCont.Checked = false;
                    return;
                }
            }
            else
            {
                io_GrafCont.EliminaFormGrafContinuo();
            }
        }

        /// <summary>
        /// One-time self test. Marks the text panel as waiting, sets FreqMinNonAzzerata to 0 in the
        /// live DSP options, then runs Z_TEST_GT_DSP for every combination of the tables: 1
        /// amplitude by 2 frequencies by 1 FFT size, so 2 runs. MOD_B01Z_TestFatto makes later
        /// calls return at once.
        /// </summary>
        private void B01Z_TestClassi_GT_DSP_E_TALROTIX(GT_DSP io_Dsp)
        {
            if (MOD_B01Z_TestFatto)
            {
                return;
            }

            tBoxDati.Text = "ATTENDI";
            // Refresh paints the text immediately, since the tests run on the UI thread without
            // going back to the message loop.
            tBoxDati.Refresh();

            MOD_GtDsp.OpzDsp.FreqMinNonAzzerata = 0;

            double[] tabAmp = new double[] { 1 };
            double[] tabFreq = new double[] { 59.123456789, 259.123456789 };
            int[] tabFft = new int[] { 4096 };

            foreach (double ampDb in tabAmp)
            {
                foreach (double freq in tabFreq)
                {
                    foreach (int maxBandaInFft in tabFft)
                    {
                        io_Dsp.Z_TEST_GT_DSP(ampDb, freq, MOD_GtDsp.SRNom, MOD_GtDsp.OpzDsp.FattCalibrSrVero, maxBandaInFft);
                    }
                }
            }

            MOD_B01Z_TestFatto = true;
        }

        /// <summary>
        /// Puts the message in the title bar after the product and company names taken from the
        /// assembly attributes.
        /// </summary>
        private void W01MostraMessaggio(string inpMessage)
        {
            Text = Application.ProductName + ", by " + Application.CompanyName + " - " + inpMessage + CRLF;
        }

        /// <summary>
        /// Opens output and input with one shared format. An invalid input number
        /// (ArgumentOutOfRangeException from WaveIn) falls back to -1 after a message; only the
        /// local copy becomes -1, and MOD_OpzSC.NumDeviceInp is not changed. The handler is
        /// attached before Open and Start, so the first block is delivered. The queue holds 256
        /// buffers of size 1024.
        /// </summary>
        private void W02_PreparaAudioConWinMm(int inp_SRPerWindows, int inp_NumDeviceInp, int inp_NumDeviceOut)
        {
            WinMM.WaveFormat audioFormat;

            // Must run only once per instance: the input object is created here and released only
            // in W03.
            Trace.Assert(MOD_WIn == null, "FrmMain, MOD_WIn != null");

            audioFormat = W02A_RendiSampleRatePerWinMM(inp_SRPerWindows);

            MOD_AudioOut.OpenWinMmOut(inp_NumDeviceOut, inp_SRPerWindows, audioFormat);

            try
            {
                MOD_WIn = new WinMM.WaveIn(inp_NumDeviceInp);
            }

            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show(string.Format("Opzione NumDevice non valida: {0:##0}, uso -1 (Default WAVE input)", 
                                              inp_NumDeviceInp), "USO NUM. DEVICE -1");

                inp_NumDeviceInp = -1;

                MOD_WIn = new WinMM.WaveIn(inp_NumDeviceInp);
            }

            Trace.WriteLine("- Device ID:    " + MOD_WIn.Capabilities.DeviceId);
            Trace.WriteLine("- Manufacturer: " + MOD_WIn.Capabilities.Manufacturer + "  -  Name: " + MOD_WIn.Capabilities.Name);

            MOD_WIn.BufferQueueSize = 256;
            MOD_WIn.BufferSize = 1024;

            MOD_WIn.DataReady += new EventHandler<WinMM.DataReadyEventArgs>(WaveIn_DataReady);
            MOD_WIn.Open(audioFormat);
            MOD_WIn.Start();

            W02B_PreparaTabDevAudioInp(out MOD_TabDevAudioInp, out MOD_TabNomiDevAudioInp);
            W02C_PreparaTabDevAudioOut(out MOD_TabDevAudioOut);
        }

        /// <summary>
        /// Maps the sample-rate option to a WinMM PCM mono format. 16-bit is used at every listed
        /// rate; 24-bit is used only at 48000 and 96000 when NumBit is 24. An unlisted rate fails
        /// the assertion and falls back to 48 kHz 16-bit.
        /// </summary>
        private WinMM.WaveFormat W02A_RendiSampleRatePerWinMM(double inp_SRNom)
        {
            WinMM.WaveFormat audioFormat;

            if (inp_SRNom == 8000)
            {
                audioFormat = WinMM.WaveFormat.Pcm8Khz16BitMono;
            }
            else if (inp_SRNom == 11025)
            {
                audioFormat = WinMM.WaveFormat.Pcm11Khz16BitMono;
            }
            else if (inp_SRNom == 12000)
            {
                audioFormat = WinMM.WaveFormat.Pcm12Khz16BitMono;
            }
            else if (inp_SRNom == 16000)
            {
                audioFormat = WinMM.WaveFormat.Pcm16Khz16BitMono;
            }
            else if (inp_SRNom == 22050)
            {
                audioFormat = WinMM.WaveFormat.Pcm22Khz16BitMono;
            }
            else if (inp_SRNom == 24000)
            {
                audioFormat = WinMM.WaveFormat.Pcm24Khz16BitMono;
            }
            else if (inp_SRNom == 32000)
            {
                audioFormat = WinMM.WaveFormat.Pcm32Khz16BitMono;
            }
            else if (inp_SRNom == 44100)
            {
                audioFormat = WinMM.WaveFormat.Pcm44Khz16BitMono;
            }
            else if (inp_SRNom == 48000)
            {
                audioFormat = WinMM.WaveFormat.Pcm48Khz16BitMono;
                if (MOD_OpzSC.NumBit == 24)
                {
                    audioFormat = WinMM.WaveFormat.Pcm48Khz24BitMono;
                }
            }

            else if (inp_SRNom == 96000)
            {
                audioFormat = WinMM.WaveFormat.Pcm96Khz16BitMono;
                if (MOD_OpzSC.NumBit == 24)
                {
                    audioFormat = WinMM.WaveFormat.Pcm96Khz24BitMono;
                }
            }
            else
            {
                Trace.Assert(false, "FrmMain, W02A_ImpostaSampleRateWinMM, SRNom non previsto: " + inp_SRNom);
                audioFormat = WinMM.WaveFormat.Pcm48Khz16BitMono;
            }

            return audioFormat;
        }

        /// <summary>
        /// Builds the input tables in device order: display strings for menuVediDevices and W31,
        /// plus the bare names at the same index.
        /// </summary>
        private void W02B_PreparaTabDevAudioInp(out string[] out_TabDevAudio, out string[] out_TabNomiDevAudioInp)
        {
            out_TabDevAudio = new string[WinMM.WaveIn.Devices.Count];
            out_TabNomiDevAudioInp = new string[WinMM.WaveIn.Devices.Count];
            WinMM.WaveInDeviceCaps[] arrayDev = new WinMM.WaveInDeviceCaps[WinMM.WaveIn.Devices.Count];

            WinMM.WaveIn.Devices.CopyTo(arrayDev, 0);

            for (int k = 0; k < arrayDev.Length; k++)
            {
                WinMM.WaveInDeviceCaps dev = arrayDev[k];

                out_TabDevAudio[k] = "NumDevice " + dev.DeviceId + "   " + dev.Name;
                out_TabNomiDevAudioInp[k] = dev.Name;
            }
        }

        /// <summary>
        /// Output device table, display strings only.
        /// </summary>
        private void W02C_PreparaTabDevAudioOut(out string[] io_TabDevAudio)
        {
            io_TabDevAudio = new string[WinMM.WaveOut.Devices.Count];
            WinMM.WaveOutDeviceCaps[] arrayDev = new WinMM.WaveOutDeviceCaps[WinMM.WaveOut.Devices.Count];

            WinMM.WaveOut.Devices.CopyTo(arrayDev, 0);

            for (int k = 0; k < arrayDev.Length; k++)
            {
                WinMM.WaveOutDeviceCaps dev = arrayDev[k];

                io_TabDevAudio[k] = "NumDevice " + dev.DeviceId + "   " + dev.Name;
            }
        }

        /// <summary>
        /// Shutdown order: detach the handler first so no new block is processed, then let pending
        /// window messages run, including Invoke calls from the audio side. After that it stops
        /// capture, waits again and disposes. The removal works with a new delegate instance
        /// because delegates compare by target and method.
        /// </summary>
        private void W03_ChiudiAudioWinMM()
        {
            MOD_WIn.DataReady -= new EventHandler<WinMM.DataReadyEventArgs>(WaveIn_DataReady);
            W03A_AspettaUnPoco();
            MOD_WIn.Stop();
            W03A_AspettaUnPoco();
            MOD_WIn.Dispose();
        }

        /// <summary>
        /// DoEvents processes queued window messages before the 100 ms sleep.
        /// </summary>
        private void W03A_AspettaUnPoco()
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }

        /// <summary>
        /// Reallocates MOD_BigBuffer when OpzDsp.LenBuffer differs from its length, e.g. after
        /// menuStrumentiRisoluzione_Click or after closing the DSP grid. Filling restarts from
        /// index 0, and the accumulated measurements are discarded with a full reset.
        /// </summary>
        private void W04_SeServeAdeguaBigBuffer(int inp_LenBuffer, ref int io_1ElFreeBuf, ref double[] io_BigBuffer)
        {
            if (io_BigBuffer.Length == inp_LenBuffer)
            {
                return;
            }
            io_BigBuffer = new double[inp_LenBuffer];
            io_1ElFreeBuf = 0;
            W33_ResetCompleto();
        }

        private void W05AvviaTimer()
        {
            MOD_sWatch.Restart();
        }

        /// <summary>
        /// Stops the shared watch and reports this cycle's duration, the average since the last
        /// full reset, the cycle count, the maximum and the time span of one buffer. Example:
        /// 250,001 ticks at 10,000,000 ticks/s gives 25 ms, since one tick is subtracted first.
        /// 16384 samples at SRVero 48000 span about 341.3 ms.
        /// </summary>
        private void W06MostraDurataDaTimer(string inpMessage, double inpMultiplier = 1)
        {
            double durataMS;

            MOD_sWatch.Stop();
        
            durataMS = ((MOD_sWatch.ElapsedTicks - 1.0) / Stopwatch.Frequency) * 1000.0 * inpMultiplier;
            if (durataMS > MOD_W06_MaxDur)
            {
                MOD_W06_MaxDur = durataMS;
            }
            MOD_TotDurate += durataMS;

            inpMessage += string.Format("{0,10:##,##0.000} ms", durataMS);
            // If NumCicliDaResetCompleto is 0, the division is done in double and yields infinity
            // or NaN rather than an exception.
            inpMessage += string.Format(" - Media {0,10:##,##0.000} ms",  MOD_TotDurate / MOD_GtDsp.DspDutAA.NumCicliDaResetCompleto);
            inpMessage += string.Format(" su {0:###,###,##0} cicli ", MOD_GtDsp.DspDutAA.NumCicliDaResetCompleto);
            inpMessage += string.Format(" - Max {0:##,##0.0}", MOD_W06_MaxDur);
            inpMessage += string.Format(" / {0:##,##0.0} ms", (1000 * MOD_GtDsp.OpzDsp.LenBuffer) / MOD_GtDsp.DspDutAA.SRVero);

            W01MostraMessaggio(inpMessage);
        }
        
        /// <summary>
        /// Cycles the layout: state 1 shows text only, 2 shows the spectrum only, and 0 shows both
        /// (the spectrum stays visible from state 2 and the text is turned back on). The spectrum
        /// image is cleared whenever it comes back, and the layout is recomputed afterwards.
        /// </summary>
        private void W11_RuotaPannelli(ref TextBox io_TBox, ref PictureBox io_PBox)
        {
            MOD_W11_VistaAttiva += 1;
            MOD_W11_VistaAttiva %= 3;

            switch (MOD_W11_VistaAttiva)
            {
                case 0:
                    io_TBox.Visible = true;
                    MOD_GrafSpettro.ClearImage(ref PicBSpettro);
                    break;

                case 1:
                    io_TBox.Visible = true;
                    io_PBox.Visible = false;
                    break;

                case 2:
                    MOD_GrafSpettro.ClearImage(ref PicBSpettro);
                    io_PBox.Visible = true;
                    io_TBox.Visible = false;
                    break;

                default:
                    Trace.Assert(false, "W11_RuotaPannelli, valore non previsto in MOD_W11_VistaAttiva: " + MOD_W11_VistaAttiva);
                    break;
            }

            W12_RidimensionaControlli(ref io_TBox, ref io_PBox);
        }

        /// <summary>
        /// Enforces a minimum size of 500 high (W99_NUM_ELEM_STAT) by 800 wide. The text box is
        /// sized before the picture box because the picture box's top and height follow the text
        /// box height.
        /// </summary>
        private void W12_RidimensionaControlli(ref TextBox io_TBox, ref PictureBox io_PBox)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            if (Height < W99_NUM_ELEM_STAT)
            {
                Height = W99_NUM_ELEM_STAT;
            }

            if (Width < 800)
            {
                Width = 800;
            }

            W12A_RidimensionaTextBox(io_PBox, ref io_TBox);
            W12B_RidimensionaFontDiTextBox(io_PBox, ref io_TBox);
            W12C_RidimensionaPictureBox(io_TBox, ref io_PBox);

            MOD_GrafSpettro.RidimensionaGrafica(PicBSpettro);
        }

        /// <summary>
        /// The text box spans the area between menu and status bar, or half of it when the spectrum
        /// is visible. Example: client height 567, menu 24 and status 22 leave 521, so 260 with
        /// integer division.
        /// </summary>
        private void W12A_RidimensionaTextBox(PictureBox inp_PBox, ref TextBox io_TBox)
        {
            io_TBox.Left = 0;
            io_TBox.Top = menuStr.Height;
            io_TBox.Width = Size.Width - DefaultMargin.Size.Width;
            if (inp_PBox.Visible)
            {
                io_TBox.Height = (ClientSize.Height - menuStr.Height - staStrip.Height) / 2;
            }
            else
            {
                io_TBox.Height = ClientSize.Height - menuStr.Height - staStrip.Height;
            }
        }

        /// <summary>
        /// The picture box takes the rest below the text box; with the numbers above, its top is
        /// 284 and its height 261. When the text box is hidden, it starts right below the menu.
        /// </summary>
        private void W12C_RidimensionaPictureBox(TextBox inp_TBox, ref PictureBox io_PBox)
        {
            io_PBox.Left = 0;
            io_PBox.Width = Size.Width - DefaultMargin.Size.Width;
            if (inp_TBox.Visible)
            {
                io_PBox.Top = inp_TBox.Height + menuStr.Height;
                io_PBox.Height = ClientSize.Height - inp_TBox.Height - menuStr.Height - staStrip.Height;
            }
            else
            {
                io_PBox.Top = menuStr.Height;
                io_PBox.Height = ClientSize.Height - menuStr.Height - staStrip.Height - menuStr.Top;
            }
        }

        /// <summary>
        /// Uses an 18-point font when the form is maximised with only the text visible, otherwise
        /// 12 point, keeping the font family and style.
        /// </summary>
        private void W12B_RidimensionaFontDiTextBox(PictureBox inp_PBox, ref TextBox io_TBox)
        {
            Font font;

            if (this.WindowState == FormWindowState.Maximized && !inp_PBox.Visible)
            {
                font = (Font)io_TBox.Font.Clone();
                var newFont = new Font(font.Name, 18, font.Style);
                io_TBox.Font = (Font)newFont.Clone();
            }
            else
            {
                font = (Font)io_TBox.Font.Clone();
                var newFont = new Font(font.Name, 12, font.Style);

                io_TBox.Font = (Font)newFont.Clone();
            }
        }

        /// <summary>
        /// Synthetic input for graphics tests: a 1000 Hz tone alternating between 0.9995 and 0.001.
        /// Calls 1-24 are strong, 25-49 weak, 50-74 strong again. Uniform noise up to 0.00025 is
        /// added to every sample.
        /// </summary>
        private double[] W14_RendiTabDatiAudioTestGrafica(GT_DSP inp_GtDsp)
        {
            double freq;
            double ampDb;
            double[] tabDbl;

            Random rnd = new Random();

            MOD_W14_NumCall += 1;
            if ((MOD_W14_NumCall / 25) % 2 == 0)
            {
                ampDb = 0.9995;
                freq = 1000;
            }
            else
            {
                ampDb = 0.001;
                freq = 1000;
            }

            tabDbl = inp_GtDsp.Z01_RendiSinusoideDiProva(ampDb, freq, MOD_GtDsp.OpzDsp.LenBuffer);

            for (int k = 0; k < tabDbl.Length; k++)
            {
                tabDbl[k] += 0.00025 * rnd.NextDouble();
            }

            return tabDbl;
        }

        /// <summary>
        /// Calibrates frequency against a value typed by the user. The correction is set to 1,
        /// averaging is made practically unlimited and the DSP is reset, so the average builds
        /// while the modal input box pumps messages and audio keeps being processed. The new factor
        /// is true / measured, e.g. 1000 / 1000.5 ≈ 0.9995. Entries more than 2% off are refused.
        /// </summary>
        private void W15_CalibrazioneFrequenzaUnaTantum(GT_DSP io_GtDsp)
        {
            double oldFattCalibr;
            int oldNumMedia;
            string freqNotaString;
            double vedoFreqMedia;
            double nuovaFrequenzaVera;
            double delta;

            if (!W15A_VaiAvanti())
            {
                return;
            }

            W15B_AvvertiPerSegnaleNonBuono(io_GtDsp);

            oldFattCalibr = io_GtDsp.OpzDsp.FattCalibrSrVero;
            io_GtDsp.OpzDsp.FattCalibrSrVero = 1;

            oldNumMedia = io_GtDsp.OpzDsp.NumCicliMedia;
            io_GtDsp.OpzDsp.NumCicliMedia = 999999;
            io_GtDsp.ResetCompleto();

            freqNotaString = Microsoft.VisualBasic.Interaction.InputBox("Inserisci la frequenza esatta della nota del DUT" + CRLF + CRLF +
                                                                             "Attendi qualche ciclo prima di dare l'OK (per fare la media)", "CALIBRAZIONE UNA TANTUM");

            // Read before the restore below, because ResetCompleto would discard the average.
            vedoFreqMedia = io_GtDsp.DspDutAA.FreqDutMedia;

            io_GtDsp.OpzDsp.FattCalibrSrVero = oldFattCalibr;
            io_GtDsp.OpzDsp.NumCicliMedia = oldNumMedia;
            io_GtDsp.ResetCompleto();

            // Cancel or an empty entry keeps the original calibration, which has already been
            // restored above.
            if (freqNotaString == "")
            {
                return;
            }

            // Parsed with the current culture, so the decimal separator must match the system
            // setting.
            if (!double.TryParse(freqNotaString, out nuovaFrequenzaVera))
            {
                return;
            }

            // Deviation in percent of the true value: a true 1000 Hz against a measured 1025 Hz
            // gives -2.5, which is refused.
            delta = 100 * (nuovaFrequenzaVera - vedoFreqMedia) / nuovaFrequenzaVera;
            if (Math.Abs(delta) > 2)
            {
                MessageBox.Show("La frequenza vera del DUT che hai indicato è troppo diversa da quella misurata:" + delta.ToString("###0.0") + "%. " +
                                 "Funzione annullata.",
                                "CALIBRAZIONE UNA TANTUM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                return;
            }

            io_GtDsp.OpzDsp.FattCalibrSrVero = nuovaFrequenzaVera / vedoFreqMedia;
            // The spectrum abscissa limits are recomputed from the DSP once the factor has
            // changed, before the full reset.
            MOD_GrafSpettro.AggiustaAscisseMassime(MOD_GtDsp);
            W33_ResetCompleto();
        }

        /// <summary>
        /// Confirmation dialog with Cancel as the default button; returns true only for OK.
        /// </summary>
        private bool W15A_VaiAvanti()
        {
            if (MessageBox.Show("La calibrazione elimina tutti i dati raccolti fino ad ora, vuoi andare avanti?", 
                                "CONFERMA SE VAI AVANTI", 
                                MessageBoxButtons.OKCancel, 
                                MessageBoxIcon.Question, 
                                MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Warns, without stopping, when the estimated S/N is below 20 dB. The 1 Hz noise density
        /// is raised to the whole band by adding 10·log10(SRVero/2), e.g. about 43.8 dB at 48000.
        /// That total is subtracted from the mean of the two peak estimates.
        /// </summary>
        private void W15B_AvvertiPerSegnaleNonBuono(GT_DSP inp_GtDsp)
        {
            GT_DSP_DUT dut = inp_GtDsp.DspDutAA;

            double noiseNorm1HzDb = dut.NoiseNorm1HzInDB + 10 * Math.Log10(inp_GtDsp.SRVero / 2);
            double freqMaxInDb = inp_GtDsp.DspDutAA.RendiAmpPkInDbDaFft(dut.FreqDut);
            double freqMaxShannonInDb = inp_GtDsp.DspDutAA.RendiPotPiccoDaFftInDb(dut.FreqDut);

            if ((freqMaxInDb + freqMaxShannonInDb) / 2 - noiseNorm1HzDb < 20)
            {
                MessageBox.Show("La stima di S/N del DUT è un valore basso, dovrebbe essere almeno " + (20).ToString() + " dB. " +
                                "FUNZIONE SCONSIGLIATA.",
                                "CALIBRAZIONE UNA TANTUM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Brings runtime state in line with the options after any edit. The first call only takes
        /// snapshots, so its exit checks pass. Later calls close the program if the sample rate, a
        /// device or the bit depth differ from startup, and reset on a decimation change. They then
        /// enable the peak list only when PicchiMinSuNoise is non-zero, push device name and rates
        /// to the shared normalisation classes, and raise BandaMax to the DSP minimum.
        /// </summary>
        private void W16_ForzaCoerenzaOpzioni()
        {
            if (MOD_W16_SRPerWindowsIni == 0)
            {
                MOD_W16_SRPerWindowsIni = MOD_OpzSC.SRPerWindows;
            }
            if (MOD_W16_NumDeviceInp < -20)
            {
                MOD_W16_NumDeviceInp = MOD_OpzSC.NumDeviceInp;
            }
            if (MOD_W16_NumDeviceOut < -20)
            {
                MOD_W16_NumDeviceOut = MOD_OpzSC.NumDeviceOut;
            }
            if (MOD_W16_NumBit < -20)
            {
                MOD_W16_NumBit = MOD_OpzSC.NumBit;
            }

            // Application.Exit starts closing and then returns, so the remaining steps here still
            // run.
            W16A_ForzaChiusuraPerCambioSampleRate();
            W16B_ForzaResetPerCambioDecimOgni();
            W16C_ForzaChiusuraPerCambioNumDevice();
            W16D_ForzaChiusuraPerCambioNumBit();

            MOD_GrafSpettro.AggiustaAscisseMassime(MOD_GtDsp);

            if (MOD_GtDsp.OpzDsp.PicchiMinSuNoise == 0)
            {
                menuVediPicchi.Enabled = false;
            }
            else
            {
                menuVediPicchi.Enabled = true;
            }

            MOD_GtDsp.NomeDevAudioInp = W31_RendiNomeDevInp(MOD_W16_NumDeviceInp, MOD_TabDevAudioInp, MOD_TabNomiDevAudioInp);

            // The nominal DUT frequency is set back to the option value on every call, replacing
            // one chosen by double click.
            MOD_GtDsp.DspDutAA.FreqDutNom = MOD_GtDsp.OpzDsp.FreqDutNomAA;
            MOD_GtDsp.FreqDutNom = MOD_GtDsp.OpzDsp.FreqDutNomAA;

            GT_DSP_Normalizza.NomeDeviceInp = W31_RendiNomeDevInp(MOD_W16_NumDeviceInp, MOD_TabDevAudioInp, MOD_TabNomiDevAudioInp);
            GT_DSP_Normalizza.SampleRateNom = MOD_GtDsp.SRNom;
            TalvaNor.SampleRateVero = MOD_GtDsp.SRVero;

            // BandaMax is only ever raised to the minimum the DSP accepts, never lowered.
            if (MOD_GtDsp.OpzDsp.BandaMax < MOD_GtDsp.RendiMinimoValOKBandaMax())
            {
                MOD_GtDsp.OpzDsp.BandaMax = (int)MOD_GtDsp.RendiMinimoValOKBandaMax();
            }
        }

        /// <summary>
        /// Compared with the startup snapshot, because the capture format is set only once, when
        /// W02 opens the devices. MOD_ForzaFine makes the closing skip its confirmation.
        /// </summary>
        private void W16A_ForzaChiusuraPerCambioSampleRate()
        {
            if (MOD_W16_SRPerWindowsIni != MOD_OpzSC.SRPerWindows)
            {
                MessageBox.Show("HAI CAMBIATO IL SAMPLE RATE: DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO SAMPLE RATE.", 
                                "CHIUDI IL PROGRAMMA E RILANCIALO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                MOD_ForzaFine = true;
                Application.Exit();
                return;
            }
        }

        /// <summary>
        /// Applies a new decimation without a restart. Empties the buffer, sets the nominal rate to
        /// the Windows rate divided by DecimOgni (e.g. 48000 / 4 = 12000) and resets all
        /// measurements.
        /// </summary>
        private void W16B_ForzaResetPerCambioDecimOgni()
        {
            if (MOD_OpzSC.DecimOgni != MOD_W16_DecimOgniPreced)
            {
                MOD_B01_1ElFreeBuf = 0;
                MOD_GtDsp.SRNom = MOD_OpzSC.SRPerWindows / MOD_OpzSC.DecimOgni;

                W33_ResetCompleto();
                MOD_W16_DecimOgniPreced = MOD_OpzSC.DecimOgni; ;
            }
        }

        /// <summary>
        /// Input and output device numbers are checked separately, and only the first difference
        /// found is reported.
        /// </summary>
        private void W16C_ForzaChiusuraPerCambioNumDevice()
        {
            if (MOD_W16_NumDeviceInp != MOD_OpzSC.NumDeviceInp)
            {
                MessageBox.Show("HAI CAMBIATO IL NUMERO DEVICE AUDIO DI INPUT: DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO DEVICE AUDIO.", 
                                "CHIUDI IL PROGRAMMA E RILANCIALO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                MOD_ForzaFine = true;
                Application.Exit();
                return;
            }
            if (MOD_W16_NumDeviceOut != MOD_OpzSC.NumDeviceOut)
            {
                MessageBox.Show("HAI CAMBIATO IL NUMERO DEVICE AUDIO DI OUTPUT: DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO DEVICE AUDIO.", 
                                "CHIUDI IL PROGRAMMA E RILANCIALO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                MOD_ForzaFine = true;
                Application.Exit();
                return;
            }
        }

        private void W16D_ForzaChiusuraPerCambioNumBit()
        {
            if (MOD_W16_NumBit != MOD_OpzSC.NumBit)
            {
                MessageBox.Show("HAI CAMBIATO IL NUMERO DI BIT: DEVO CHIUDERE IL PROGRAMMA. RILANCIALO, PARTIRA' COL NUOVO NUMERO DI BIT.", 
                                "CHIUDI IL PROGRAMMA E RILANCIALO",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                MOD_ForzaFine = true;
                Application.Exit();
                return;
            }
        }


        /// <summary>
        /// Double-click action. The clicked frequency becomes nominal, the DSP finds the actual
        /// peak near it, and that peak frequency is set as nominal on both the DSP and the DUT
        /// before a full reset.
        /// </summary>
        private void W18_CambiaFreqNotaDut(float inp_AscMouse, ref GT_DSP io_GtDsp)
        {
            double freqOnGraf = MOD_GrafSpettro.RendiValXDaXGraf(inp_AscMouse, true);

            io_GtDsp.DspDutAA.FreqDutNom = freqOnGraf;
            double freqDutVero = io_GtDsp.DspDutAA.RendiFreqPkDaFft(freqOnGraf);
            io_GtDsp.FreqDutNom = freqDutVero;
            io_GtDsp.DspDutAA.FreqDutNom = freqDutVero;

            W33_ResetCompleto();
        }

        /// <summary>
        /// Hover tooltip over the spectrum. An AutoPopDelay of 1010 doubles as a marker that the
        /// tooltip is configured, so setup and the first watch start happen once. After that the
        /// text is rebuilt at most every 300 ms, however often the mouse moves.
        /// </summary>
        private void W20_MostraDatiSorvolatiDaMouse(bool inp_MostraToolTip, object sender, MouseEventArgs e, GT_DSP inp_GtDsp)
        {
            string toolTip;

            if (!inp_MostraToolTip)
            {
                MOD_W20_tTip.Active = false;
                return;
            }

            MOD_W20_tTip.Active = true;

            if (MOD_W20_tTip.AutoPopDelay != 1010)
            {
                MOD_W20_tTip.AutoPopDelay = 1010;
                MOD_W20_tTip.InitialDelay = 500;
                MOD_W20_tTip.ShowAlways = false;
                MOD_W20_tTip.ForeColor = Color.Navy;
                MOD_W20_tTip.ToolTipTitle = "PICCO SORVOLATO DAL MOUSE";
                MOD_W20_sWatch.Restart();

            }
            if (MOD_W20_sWatch.ElapsedMilliseconds < 300)
            {
                return;
            }

            toolTip = W20A_RendiTestoPerTooltip(sender, e, inp_GtDsp);
            MOD_W20_tTip.SetToolTip(PicBSpettro, toolTip);

            MOD_W20_sWatch.Stop();
            MOD_W20_sWatch.Restart();
        }

        /// <summary>
        /// Converts mouse Y to an amplitude and mouse X to a frequency, and rejects frequencies
        /// below 0 Hz or above SRNom/2. It then searches a window of width BandaMax centred on the
        /// hover point. Example: hovering at 1000 Hz with BandaMax 100 searches 950 to 1050 Hz,
        /// converted to relative frequencies for the DSP.
        /// </summary>
        private string W20A_RendiTestoPerTooltip(object sender, MouseEventArgs e, GT_DSP inp_GtDsp)
        {
            double valY = MOD_GrafSpettro.RendiValYDaYGraf(e.Y, true);

            float mouseX = e.X;
            double xValueOnGraf = MOD_GrafSpettro.RendiValXDaXGraf(mouseX, true);
            if (xValueOnGraf < 0)
            {
                return "";
            }
            if (xValueOnGraf > inp_GtDsp.SRNom / 2)
            {
                return "";
            }

            double v1 = xValueOnGraf - inp_GtDsp.OpzDsp.BandaMax / 2;
            double v2 = xValueOnGraf + inp_GtDsp.OpzDsp.BandaMax / 2;

            double freqPkMedia = inp_GtDsp.DspDutAA.RendiFreqPkDaFftMedia(inp_GtDsp.DspDutAA.RendiFreqRelDaFreqHz(v1),
                                                                          inp_GtDsp.DspDutAA.RendiFreqRelDaFreqHz(v2));
            // The peak found in the window is passed back in to get its averaged frequency and to
            // read its amplitude.
            double freqPk = inp_GtDsp.DspDutAA.RendiFreqPkDaFftMedia(freqPkMedia);
            double ampPk = inp_GtDsp.DspDutAA.RendiAmpPkInDbDaFft(freqPkMedia);

            string ris = "";
            ris += string.Format("Freq.Med.pk vic.    {0:###,##0.000 000} Hz", freqPk) + CRLF;
            ris += string.Format("Freq. pk vicino     {0:###,##0.000 000} Hz", freqPkMedia) + CRLF;
            ris += string.Format("Amp. Max.pk vicino  {0:###,##0.000} dB", ampPk) + CRLF;

            ris += string.Format("Freq. sorvolata     {0:###,##0.0} Hz da X mouse", xValueOnGraf) + CRLF;
            ris += string.Format("Amp.  sorvolata     {0:###,##0.000} dB da Y mouse", valY) + CRLF;
            return ris;
        }

        /// <summary>
        /// Screen cursor X, made relative to the form's left edge minus the default margin; used
        /// where no mouse event is available.
        /// </summary>
        private float W21_RendiXMouseSuPicBSpettro()
        {
            return Control.MousePosition.X - this.Left - this.DefaultMargin.Size.Width;
        }

        /// <summary>
        /// Same for Y, also subtracting the picture box top and the menu height. Callers reject or
        /// clamp results that fall outside the picture.
        /// </summary>
        private float W22_RendiYMouseSuPicBSpettro()
        {
            return Control.MousePosition.Y - this.Top - PicBSpettro.Top - menuStr.Height - this.DefaultMargin.Size.Width;
        }

        /// <summary>
        /// Colours the text panel by decimation: the standard DUT background at 1, dark red
        /// otherwise. Light-background mode is switched off first, because inverting twice restores
        /// the colours and the new colour belongs to the dark scheme.
        /// </summary>
        private void W24_AdeguaColoriADecimOgni(int inp_DecimOgni)
        {
            if (menuVediSfondoChiaro.Checked)
            {
                menuVediSfondoChiaro_Click(new object(), new EventArgs());
            }

            if (inp_DecimOgni == 1)
            {
                tBoxDati.BackColor = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
            }
            else
            {
                tBoxDati.BackColor = Color.FromArgb(32, 0, 0);
            }
        }

        /// <summary>
        /// Converts samples to double with the calibration gain 10^(dB/20); 0 dB skips Pow and uses
        /// exactly 1. Example: 20 dB multiplies by 10, and -6 dB by about 0.501.
        /// </summary>
        private double[] W29_RendiBufferDoubleDaShort(short[] inp_BufferShort, double inp_FattCalibrAmpInDb)
        {
            double[] tabDbl = new double[inp_BufferShort.Length];

            double fattAmp = inp_FattCalibrAmpInDb == 0 ? 1 : Math.Pow(10, inp_FattCalibrAmpInDb / 20);

            for (int k = 0; k < inp_BufferShort.Length; k++)
            {
                tabDbl[k] = fattAmp * inp_BufferShort[k];
            }
            
            return tabDbl;
        }

        /// <summary>
        /// Same conversion for the int buffer filled by WaveIn_DataReady, used for both 16-bit and
        /// 24-bit data.
        /// </summary>
        private double[] W29_RendiBufferDoubleDaInt(int[] inp_BufferInt, double inp_FattCalibrAmpInDb)
        {
            double[] tabDbl = new double[inp_BufferInt.Length];

            double fattAmp = inp_FattCalibrAmpInDb == 0 ? 1 : Math.Pow(10, inp_FattCalibrAmpInDb / 20);
            
            for (int k = 0; k < inp_BufferInt.Length; k++)
            {
                tabDbl[k] = fattAmp * inp_BufferInt[k];
            }

            return tabDbl;
        }

        /// <summary>
        /// Low-pass filter applied before decimation, with the cut-off given as a fraction of the
        /// sample rate: DecimOgni 2 gives 0.25, and 4 gives 0.125. With DecimOgni 1, the input
        /// array itself is returned unfiltered.
        /// </summary>
        private double[] W30_FiltraDatiAudioConPassaBasso(double[] inp_Buffer, int inp_DecimOgni)
        {
            double[] tabFiltrata = new double[inp_Buffer.Length];

            if (inp_DecimOgni == 1)
            {
                return inp_Buffer;
            }

            double freqCutoff = (1.0 / (2 * inp_DecimOgni));
            tabFiltrata = MOD_W30_FirDsp.FiltraLowPassDatiAudio(W99_NUM_ELEM_STAT, freqCutoff, inp_Buffer);

            return tabFiltrata;
        }

        /// <summary>
        /// Returns the name of the first input device whose display string contains a space
        /// followed by the number, or an empty string when none does.
        /// </summary>
        private string W31_RendiNomeDevInp(int inp_NumDeviceInp, string[] inp_TabDevAudioInp, string[] inp_TabNomiDevAudioInp)
        {
            string strRis = "";

            for (int k = 0; k < inp_TabDevAudioInp.Length; k++)
            {
                if (inp_TabDevAudioInp[k].IndexOf(" " + inp_NumDeviceInp) >= 0)
                {
                    strRis = inp_TabNomiDevAudioInp[k];
                    break;
                }
            }
            
            return strRis;
        }

        /// <summary>
        /// Full reset used throughout the form: clears all DSP measurements, the timing statistics
        /// shown by W06 and the debug stopwatch.
        /// </summary>
        private void W33_ResetCompleto()
        {
            MOD_GtDsp.ResetCompleto();
            MOD_W06_MaxDur = 0;
            MOD_TotDurate = 0;
            MOD_GtDeb.StWatchReset();
        }
        
        /// <summary>
        /// Binds the program options and the graphics options directly to their grids, so edits
        /// change the live objects. The DSP grid is bound later, to a copy, in
        /// menuStrumentiOpzioniDSP_Click.
        /// </summary>
        private void W34_AssociaPropertyGridConOpzioni(SC_Opzioni inP_OpzSc)
        {
            propGridSC.SelectedObject = inP_OpzSc;

            propGridSC.Text = "Ctrl+O quando finito";
            propGridDsp.Text = "Ctrl+D quando finito";
            propGridGraf.Text = "Ctrl+G quando finito";

            propGridGraf.SelectedObject = MOD_GrafSpettro.MOD_GtGraf.OpzGraf;
        }

        /// <summary>
        /// Disables the menu commands that reset data or change options in ways that lead to a
        /// reset. The handlers also check menuStrumentiResetBloccati, because keys such as Escape
        /// call them directly.
        /// </summary>
        private void W36_DisableMenuCheFannoReset()
        {
            menuStrumentiCalibrazioneFrequenza.Enabled = false;
            menuStrumentiInseguiPiccoMax.Enabled = false;

            menuStrumentiOpzioni.Enabled = false;
            menuStrumentiOpzioniDSP.Enabled = false;

            menuStrumentiResetCompleto.Enabled = false;
            menuStrumentiResetMedia.Enabled = false;

            menuStrumentiRisoluzione.Enabled = false;
        }

        /// <summary>
        /// Re-enables exactly the items that W36 disables.
        /// </summary>
        private void W37_EnableMenuCheFannoReset()
        {
            menuStrumentiCalibrazioneFrequenza.Enabled = true;
            menuStrumentiInseguiPiccoMax.Enabled = true;

            menuStrumentiOpzioni.Enabled = true;
            menuStrumentiOpzioniDSP.Enabled = true;

            menuStrumentiResetCompleto.Enabled = true;
            menuStrumentiResetMedia.Enabled = true;

            menuStrumentiRisoluzione.Enabled = true;
        }

        #region Eventi

        /// <summary>
        /// Asks for confirmation unless the exit was forced; Cancel clears the end flag that
        /// menuFileEsci_Click may have set. Otherwise it marks the end so incoming audio blocks are
        /// dropped, and switches the light background off. It then writes both option sets and
        /// closes audio.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Windows.Forms.DialogResult risposta;

            if (MOD_ForzaFine)
            {
                risposta = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                risposta = MessageBox.Show("Vuoi chiudere il programma ? ", "RICHIESTA DI CHIUSURA", MessageBoxButtons.OKCancel);
            }

            if (risposta == System.Windows.Forms.DialogResult.Cancel)
            {
                MOD_ChiestaFine = false;
                e.Cancel = true;
                return;
            }

            MOD_ChiestaFine = true;

            if (menuVediSfondoChiaro.Checked)
            {
                menuVediSfondoChiaro_Click(sender, e);
            }

            MOD_OpzSC.ScriviOpzioniSuFile();
            MOD_GtDsp.OpzDsp.ScriviOpzioniSuFile();
            W03_ChiudiAudioWinMM();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first. Escape closes the first open grid in the
        /// order options, DSP, graphics, applying it as the menu does, and exits only when no grid
        /// is open. Tab rotates the panels unless a grid is open.
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (propGridSC.Visible)
                {
                    menuStrumentiOpzioni_Click(sender, e);
                    return;
                }
                if (propGridDsp.Visible)
                {
                    menuStrumentiOpzioniDSP_Click(sender, e);
                    return;
                }
                if (propGridGraf.Visible)
                {
                    menuStrumentiOpzioniGrafiche_Click(sender, e);
                    return;
                }
                menuFileEsci_Click(sender, e);
            }

            if (e.KeyCode == Keys.Tab)
            {
                if (propGridSC.Visible || propGridDsp.Visible || propGridGraf.Visible)
                {
                    return;
                }
                menuVediRuotaPannelli_Click(sender, e);
            }
        }

        /// <summary>
        /// Single-letter shortcuts in either case: c toggles the light background, s changes trace
        /// thickness.
        /// </summary>
        private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 'c' || e.KeyChar == 'C')
            {
                menuVediSfondoChiaro_Click(sender, e);
            }
            if (e.KeyChar == 's' || e.KeyChar == 'S')
            {
                menuVediSpessoreTracce_Click(sender, e);
            }
        }

        /// <summary>
        /// Names the UI thread for trace output, sets the text panel colours, shows the form, then
        /// runs the optional tests and lays out the panels.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            Thread.CurrentThread.Name = "MAIN THREAD ";

            tBoxDati.BackColor = ZALDAVAN.GT_GRAF_Opzioni.COL_SFONDO_DUT_AA;
            tBoxDati.ForeColor = Color.Yellow;

            Show();

            W99_EseguiEventualiProve();
            W12_RidimensionaControlli(ref tBoxDati, ref PicBSpettro);
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            W12_RidimensionaControlli(ref tBoxDati, ref PicBSpettro);
        }

        /// <summary>
        /// Closes every auxiliary window and clears its menu check, then asks the application to
        /// exit. FrmMain_FormClosing still asks for confirmation and clears MOD_ChiestaFine if the
        /// user cancels.
        /// </summary>
        private void menuFileEsci_Click(object sender, EventArgs e)
        {
            MOD_ChiestaFine = true;

            MOD_GrafSpettroStatici.EliminaFrmGrafEsistenti();
            MOD_GrafStoria.EliminaFrmGrafEsistenti();

            MOD_GrafCont.EliminaFormGrafContinuo();
            menuStrumentiGrafCont.Checked = false;

            MOD_GrafErrore.EliminaFormGrafContinuo();
            menuStrumentiErrore.Checked = false;

            MOD_GrafErroreUR.EliminaFormGrafContinuo();
            menuStrumentiErroreUR.Checked = false;

            MOD_Scope.EliminaFormOscilloscopio();

            MOD_ProspInfo.EliminaProspettiAperti();
            menuStrumentiProspettiDUT.Checked = false;

            Application.Exit();
        }

        private void menuFileSalvaPng_Click(object sender, EventArgs e)
        {
            MOD_GrafSpettro.SalvaSpettroSuFilePng(PicBSpettro);
        }

        private void menuHelpHelp_Click(object sender, EventArgs e)
        {
            MOD_Help.MostraHelp();
        }

        /// <summary>
        /// Shows the about window with a fixed description text.
        /// </summary>
        private void menuHelpSu_Click(object sender, EventArgs e)
        {
            FrmHelpSu frmSu = new FrmHelpSu();
            string descrizione = "";

            descrizione += "Il programma SCounter_CS consente raffinate misure di frequenza, stabilità, SINAD e altro ancora... ";
            descrizione += "Esso mostra, oltre ai principali valori in gioco, lo spettro del segnale esaminato, ";
            descrizione += "con varie possibilità di zoom in frequenza ed in ampiezza. " + CRLF;
            descrizione += "Questo programma fa uso della libreria open source WinMM, di Marco Ferri. ";
            descrizione += "Ho fatto alcune piccole modifiche alla libreria per supportare altri sample rate.";

            frmSu.DescrizionePgrm = descrizione;
            frmSu.Show();
        }

        /// <summary>
        /// Ignored while resets are locked, like every command that leads to a reset.
        /// </summary>
        private void menuStrumentiCalibrazioneFrequenza_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            W15_CalibrazioneFrequenzaUnaTantum(MOD_GtDsp);
        }

        private void menuStrumentiDatiRaccolti_Click(object sender, EventArgs e)
        {
            MOD_GrafStoria.MostraIGrafici(MOD_GtDsp, MOD_OpzSC);
        }

        /// <summary>
        /// Only toggles the check; B01G opens or closes the graph on the next full buffer.
        /// </summary>
        private void menuStrumentiErrore_Click(object sender, EventArgs e)
        {
            menuStrumentiErrore.Checked = !menuStrumentiErrore.Checked;
        }

        /// <summary>
        /// Only toggles the check; B01H acts on the next full buffer.
        /// </summary>
        private void menuStrumentiErroreUR_Click(object sender, EventArgs e)
        {
            menuStrumentiErroreUR.Checked = !menuStrumentiErroreUR.Checked;
        }

        /// <summary>
        /// Only toggles the check; B01O acts on the next full buffer.
        /// </summary>
        private void menuStrumentiGrafCont_Click(object sender, EventArgs e)
        {
            menuStrumentiGrafCont.Checked = !menuStrumentiGrafCont.Checked;
        }

        /// <summary>
        /// The static spectrum graphs start from the initial Y minimum currently set in the
        /// graphics options.
        /// </summary>
        private void menuStrumentiGrafSpettroStatici_Click(object sender, EventArgs e)
        {
            double yValMinIniziale = MOD_GrafSpettro.MOD_GtGraf.OpzGraf.YValMinIniziale;

            MOD_GrafSpettroStatici.MostraIGrafici(MOD_GtDsp, MOD_OpzSC, yValMinIniziale);
        }

        /// <summary>
        /// Turning peak following on moves the nominal frequency to the strongest peak at once, and
        /// B01 keeps doing so each cycle. Turning it off restores the nominal frequency from the
        /// DSP options.
        /// </summary>
        private void menuStrumentiInseguiPiccoMax_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            menuStrumentiInseguiPiccoMax.Checked = !menuStrumentiInseguiPiccoMax.Checked;

            if (menuStrumentiInseguiPiccoMax.Checked)
            {
                MOD_GtDsp.DspDutAA.FreqDutNom = MOD_GtDsp.DspDutAA.RendiFreqPkDaFft(0, 1);
            }
            else
            {
                MOD_GtDsp.DspDutAA.FreqDutNom = MOD_GtDsp.OpzDsp.FreqDutNomAA;
            }
        }

        /// <summary>
        /// Toggles the options grid over the whole window. Closing the grid is what applies the
        /// edits: W16 checks consistency, possibly closing the program, and the panel colour
        /// follows DecimOgni.
        /// </summary>
        private void menuStrumentiOpzioni_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            propGridSC.Visible = !propGridSC.Visible;

            if (propGridSC.Visible)
            {
                propGridSC.Enabled = true;
                propGridSC.Dock = DockStyle.Fill;
                propGridSC.BringToFront();
                propGridSC.Focus();
            }
            else
            {
                propGridSC.Enabled = false;
                propGridSC.Dock = DockStyle.None;
                this.Focus();

                W16_ForzaCoerenzaOpzioni();
                W24_AdeguaColoriADecimOgni(MOD_OpzSC.DecimOgni);
            }

            menuStrumentiOpzioni.Checked = propGridSC.Visible;
        }

        /// <summary>
        /// The DSP grid edits a shallow copy taken when it opens. On closing, a further copy
        /// replaces the live options, followed by a full reset and the consistency checks, so edits
        /// take effect only when the grid closes.
        /// </summary>
        private void menuStrumentiOpzioniDSP_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            propGridDsp.Visible = !propGridDsp.Visible;

            if (propGridDsp.Visible)
            {
                propGridDsp.Enabled = true;
                propGridDsp.Dock = DockStyle.Fill;
                propGridDsp.BringToFront();
                propGridDsp.Focus();

                MOD_MSOD_SAVE_OpzDsp = MOD_GtDsp.OpzDsp.ShallowCopy();
                propGridDsp.SelectedObject = MOD_MSOD_SAVE_OpzDsp;
            }
            else
            {
                propGridDsp.Enabled = false;
                propGridDsp.Dock = DockStyle.None;
                this.Focus();

                MOD_GtDsp.OpzDsp = MOD_MSOD_SAVE_OpzDsp.ShallowCopy();
                W33_ResetCompleto();
                W16_ForzaCoerenzaOpzioni();
            }

            menuStrumentiOpzioniDSP.Checked = propGridDsp.Visible;
        }

        /// <summary>
        /// Graphics options are edited live; closing the grid refreshes the spectrum from the
        /// initial settings and runs W16.
        /// </summary>
        private void menuStrumentiOpzioniGrafiche_Click(object sender, EventArgs e)
        {
            propGridGraf.Visible = !propGridGraf.Visible;

            if (propGridGraf.Visible)
            {
                propGridGraf.Enabled = true;
                propGridGraf.Dock = DockStyle.Fill;
                propGridGraf.BringToFront();
                propGridGraf.Focus();
            }
            else
            {
                propGridGraf.Enabled = false;
                propGridGraf.Dock = DockStyle.None;
                this.Focus();

                MOD_GrafSpettro.RefreshDaOpzioniIniziali();
                W16_ForzaCoerenzaOpzioni();
            }

            menuStrumentiOpzioniGrafiche.Checked = propGridGraf.Visible;
        }

        /// <summary>
        /// Checking creates empty info windows, which B01M fills each cycle; unchecking closes
        /// them.
        /// </summary>
        private void menuStrumentiProspettiDUT_Click(object sender, EventArgs e)
        {
            menuStrumentiProspettiDUT.Checked = !menuStrumentiProspettiDUT.Checked;

            if (menuStrumentiProspettiDUT.Checked)
            {
                MOD_ProspInfo.PreparaFrmTestoVuoti();
            }
            else
            {
                MOD_ProspInfo.EliminaProspettiAperti();
            }
        }

        /// <summary>
        /// Same pattern for the SINAD window, which B01N fills each cycle.
        /// </summary>
        private void menuStrumentiProspettoSinad_Click(object sender, EventArgs e)
        {
            menuStrumentiProspettoSinad.Checked = !menuStrumentiProspettoSinad.Checked;

            if (menuStrumentiProspettoSinad.Checked)
            {
                MOD_ProspSinad.PreparaFrmTestoVuoti();
            }
            else
            {
                MOD_ProspSinad.EliminaProspettiAperti();
            }
        }

        /// <summary>
        /// Locks or unlocks resets in the DSP and disables or re-enables the related menus to
        /// match.
        /// </summary>
        private void menuStrumentiResetBloccati_Click(object sender, EventArgs e)
        {
            menuStrumentiResetBloccati.Checked = !menuStrumentiResetBloccati.Checked;

            if (menuStrumentiResetBloccati.Checked)
            {
                MOD_GtDsp.BloccaIReset = true;
                W36_DisableMenuCheFannoReset();
            }
            else
            {
                MOD_GtDsp.BloccaIReset = false;
                W37_EnableMenuCheFannoReset();
            }
        }

        /// <summary>
        /// Full reset on demand; ignored while resets are locked.
        /// </summary>
        private void menuStrumentiResetCompleto_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            W33_ResetCompleto();
        }

        /// <summary>
        /// Resets only the FFT averaging.
        /// </summary>
        private void menuStrumentiResetMedia_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            MOD_GtDsp.ResetMediaFFT();
        }

        /// <summary>
        /// Clears only the historical data.
        /// </summary>
        private void menuStrumentiResetStorici_Click(object sender, EventArgs e)
        {
            if (menuStrumentiResetBloccati.Checked)
            {
                return;
            }

            MOD_GtDsp.ResetSoloDatiStorici();
        }

        /// <summary>
        /// Cycles LenBuffer and DecimOgni together: 16384 with 1, 32768 with 2, 65536 with 4. Each
        /// block then adds 1024, 512 or 256 values, so a buffer fills in 16, 64 or 256 blocks,
        /// about 0.34 s, 1.37 s or 5.46 s at 48000. W04 reallocates on the next block; W16 applies
        /// the decimation.
        /// </summary>
        private void menuStrumentiRisoluzione_Click(object sender, EventArgs e)
        {
            MOD_MSR_Risoluzione += 1;
            MOD_MSR_Risoluzione %= 3;

            switch (MOD_MSR_Risoluzione)
            {
                case 0:
                    MOD_GtDsp.OpzDsp.LenBuffer = 16384;
                    MOD_OpzSC.DecimOgni = 1;
                    break;

                case 1:
                    MOD_GtDsp.OpzDsp.LenBuffer = 32768;
                    MOD_OpzSC.DecimOgni = 2;
                    break;

                case 2:
                    MOD_GtDsp.OpzDsp.LenBuffer = 65536;
                    MOD_OpzSC.DecimOgni = 4;
                    break;
            }

            W16_ForzaCoerenzaOpzioni();
            W24_AdeguaColoriADecimOgni(MOD_OpzSC.DecimOgni);
        }

        /// <summary>
        /// Lists the device tables built at startup so they can be matched against NumDeviceInp and
        /// NumDeviceOut.
        /// </summary>
        private void menuVediDevices_Click(object sender, EventArgs e)
        {
            string elenco = "";

            elenco += "Dispositivi audio di INPUT sul PC, ";
            elenco += "verifica con NumDeviceInp del pannello Opzioni (Ctrl+O):" + CRLF;
            for (int k = 0; k < MOD_TabDevAudioInp.Length; k++)
            {
                elenco += MOD_TabDevAudioInp[k] + CRLF;
            }

            elenco += CRLF;
            elenco += "Dispositivi audio di OUTPUT, ";
            elenco += "verifica con NumDeviceOut del pannello Opzioni (Ctrl+O):" + CRLF;
            for (int k = 0; k < MOD_TabDevAudioOut.Length; k++)
            {
                elenco += MOD_TabDevAudioOut[k] + CRLF;
            }

            MessageBox.Show(elenco, "ELENCO DEVICE AUDIO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checking creates the scope window and draws the current audio table at once, and B01I
        /// then refreshes it each cycle; unchecking closes it.
        /// </summary>
        private void menuVediOscilloscopio_Click(object sender, EventArgs e)
        {
            menuVediOscilloscopio.Checked = !menuVediOscilloscopio.Checked;

            if (menuVediOscilloscopio.Checked)
            {
                MOD_Scope.CreaFormOscilloscopio();
                bool esistInd = true;
                MOD_Scope.MostraOscilloscopio(MOD_GtDsp.DspFft.TabDatiAudio, MOD_OpzSC.ZAsyncMeglioFalse, ref esistInd);
            }
            else
            {
                MOD_Scope.EliminaFormOscilloscopio();
            }
        }

        private void menuVediPicchi_Click(object sender, EventArgs e)
        {
            MOD_ProspPicchi.CreaProspettoPicchiSopraNoise(MOD_GtDsp);
        }

        private void menuVediRuotaPannelli_Click(object sender, EventArgs e)
        {
            W11_RuotaPannelli(ref tBoxDati, ref PicBSpettro);
        }

        /// <summary>
        /// Toggles between dark and light schemes by inverting the spectrum colours and the text
        /// panel colours; two calls restore the original colours.
        /// </summary>
        private void menuVediSfondoChiaro_Click(object sender, EventArgs e)
        {
            menuVediSfondoChiaro.Checked = !menuVediSfondoChiaro.Checked;

            W16_ForzaCoerenzaOpzioni();

            MOD_GrafSpettro.InvertiColoriGraf();
            tBoxDati.ForeColor = ZALDAVAN.GT_GRAF.RendiColoreInverso(tBoxDati.ForeColor);
            tBoxDati.BackColor = ZALDAVAN.GT_GRAF.RendiColoreInverso(tBoxDati.BackColor);
        }

        /// <summary>
        /// SpessoreTracce returns the thickness now in use, which is shown in the menu text; values
        /// above 1 are marked as slow.
        /// </summary>
        private void menuVediSpessoreTracce_Click(object sender, EventArgs e)
        {
            byte spessore = MOD_GrafSpettro.SpessoreTracce();

            menuVediSpessoreTracce.Text = string.Format("Spessore tracce (1/2/3)  Ora è {0} ", spessore);
            if (spessore > 1)
            {
                menuVediSpessoreTracce.Text += " (LENTO)";
            }
        }

        /// <summary>
        /// Three-click cycle. With step 10, then step 1, the amplitude axis zooms around the mouse
        /// Y, or around 0 when the mouse is outside the spectrum; with step 0 the initial view is
        /// restored. The check shows whether this click zoomed, and the step then moves 10 to 1 to
        /// 0 and back to 10.
        /// </summary>
        private void menuVediZoomAmpiezza_Click(object sender, EventArgs e)
        {
            if (MOD_mVZAA_DeltaZoom > 0)
            {
                float mouseY = W22_RendiYMouseSuPicBSpettro();
                if (mouseY < 0 || mouseY > PicBSpettro.Height)
                {
                    mouseY = 0;
                }
                MOD_GrafSpettro.ZoomAmpiezza(mouseY, MOD_mVZAA_DeltaZoom);
            }
            else
            {
                MOD_GrafSpettro.RefreshDaOpzioniIniziali();
            }

            menuVediZoomAmpiezza.Checked = MOD_mVZAA_DeltaZoom > 0;

            if (MOD_mVZAA_DeltaZoom == 10)
            {
                MOD_mVZAA_DeltaZoom = 1;
            }
            else if (MOD_mVZAA_DeltaZoom == 1)
            {
                MOD_mVZAA_DeltaZoom = 0;
            }
            else
            {
                MOD_mVZAA_DeltaZoom = 10;
            }
        }

        /// <summary>
        /// Each click divides the factor by √10 and zooms around the mouse X, clamped to the
        /// spectrum width. From 1 the factors are 0.316, 0.1, 0.0316, 0.01, 0.00316 and 0.001. The
        /// seventh click gives 0.000316, under 0.0005, which restores the full view and sets the
        /// factor back to 1.
        /// </summary>
        private void menuVediZoomFrequenza_Click(object sender, EventArgs e)
        {
            MOD_mVZFF_FattZoom /= Math.Sqrt(10);

            if (MOD_mVZFF_FattZoom > 0.0005)
            {
                menuVediZoomFrequenza.Checked = true;

                float mouseX = W21_RendiXMouseSuPicBSpettro();
                if (mouseX < 0)
                {
                    mouseX = 0;
                }
                if (mouseX > PicBSpettro.Width)
                {
                    mouseX = PicBSpettro.Width;
                }

                MOD_GrafSpettro.ZoomFrequenza(mouseX, MOD_mVZFF_FattZoom, MOD_GtDsp);
                return;
            }

            menuVediZoomFrequenza.Checked = false;
            MOD_GrafSpettro.RefreshDaOpzioniIniziali();
            MOD_mVZFF_FattZoom = 1;
        }

        /// <summary>
        /// A zero factor and a zero step make both zoom handlers take their restore branch.
        /// Afterwards the frequency factor is 1 and the amplitude step has cycled back to 10.
        /// </summary>
        private void menuVediZoomReset_Click(object sender, EventArgs e)
        {
            MOD_mVZFF_FattZoom = 0;
            menuVediZoomFrequenza_Click(sender, e);

            MOD_mVZAA_DeltaZoom = 0;
            menuVediZoomAmpiezza_Click(sender, e);
        }

        /// <summary>
        /// Click with modifiers: Ctrl+Shift resets both zooms, Ctrl alone zooms frequency, Shift
        /// alone zooms amplitude. The key state is read at click time through the Visual Basic
        /// Keyboard class.
        /// </summary>
        private void PicBSpettro_Click(object sender, EventArgs e)
        {
            Microsoft.VisualBasic.Devices.Keyboard tastiera = new Microsoft.VisualBasic.Devices.Keyboard();

            if (tastiera.CtrlKeyDown && tastiera.ShiftKeyDown)
            {
                menuVediZoomReset_Click(sender, e);
                return;
            }

            if (tastiera.CtrlKeyDown)
            {
                menuVediZoomFrequenza_Click(sender, e);
            }

            if (tastiera.ShiftKeyDown)
            {
                menuVediZoomAmpiezza_Click(sender, e);
            }
        }

        /// <summary>
        /// Double click picks a new DUT frequency at the cursor X; see W18.
        /// </summary>
        private void PicBSpettro_DoubleClick(object sender, EventArgs e)
        {
            float mouseX = W21_RendiXMouseSuPicBSpettro();

            W18_CambiaFreqNotaDut(mouseX, ref MOD_GtDsp);
        }

        private void PicBSpettro_MouseMove(object sender, MouseEventArgs e)
        {
            W20_MostraDatiSorvolatiDaMouse(MOD_OpzSC.MostraToolTip, sender, e, MOD_GtDsp);
        }

        /// <summary>
        /// Handles the WinMM DataReady event and unpacks the little-endian block into MOD_Buffer. A
        /// 2048-byte block holds 1024 16-bit samples and a 3072-byte block holds 1024 24-bit
        /// samples, so either one fills the 1024-element buffer exactly.
        /// </summary>
        private void WaveIn_DataReady(object sender, WinMM.DataReadyEventArgs e)
        {
            if (MOD_ChiestaFine)
            {
                return;
            }

            MemoryStream memStream = new MemoryStream(e.Data);

            if (memStream.Length == 2048)
            {
                int ind = 0;
                using (BinaryReader reader = new BinaryReader(memStream))
                {
                    while (memStream.Position != memStream.Length)
                    {
                        short campione = reader.ReadInt16();
                        MOD_Buffer[ind++] = campione;
                    }
                }
            }
            else if (memStream.Length == 3072)
            {
                int ind = 0;
                using (BinaryReader reader = new BinaryReader(memStream))
                {
                    while (memStream.Position != memStream.Length)
                    {
                        int campione = 0;
                        byte byteBasso = reader.ReadByte();
                        byte byteMedio = reader.ReadByte();
                        // The top byte is read as signed so the sign carries into the int. Bytes
                        // 01 02 03 give 1 + 512 + 196608 = 197121, while 00 00 FF give -65536.
                        sbyte byteAlto = reader.ReadSByte();

                        campione += byteBasso;
                        campione += 256 * byteMedio;
                        campione += 65536 * byteAlto;

                        MOD_Buffer[ind++] = campione;
                    }
                }
            }

            B_CicloGestDatiAudio(MOD_Buffer);
        }

        #endregion

        #region Prove varie

        /// <summary>
        /// Hook called from FrmMain_Load for optional test routines; its body is empty, so startup
        /// runs no test.
        /// </summary>
        private void W99_EseguiEventualiProve()
        {
        }

        /// <summary>
        /// Times GT_STAT on 500 values that fall by 0.2 per step, with odd positions 10 lower
        /// (10,000,000, then 9,999,989.8, then 9,999,999.6...). It traces the mean, standard
        /// deviation, Allan deviation and variance.
        /// </summary>
        private void W99A_ProvaStatistiche()
        {
            W05AvviaTimer();

            GT_STAT s = new GT_STAT();

            double[] tabVal = new double[W99_NUM_ELEM_STAT];
            for (int k = 0; k < tabVal.Length; k++)
            {
                tabVal[k] = 10000000 - k / 5.0;
                if (k % 2 == 1)
                {
                    tabVal[k] -= 10;
                }
            }

            s.AccettaNuovaTabVal(tabVal);

            Trace.WriteLine("MEDIA = " + s.RendiMedia().ToString("###,###,###.### ### "));
            Trace.WriteLine("DEVIAZIONE STANDARD = " + s.RendiDevStd().ToString("###,###,###.### ### "));

            Trace.WriteLine("DEVIAZIONE ALLAN = " + s.RendiDatiAllan(1, true)[0].AllanDev.ToString("###,###,###.### ### "));

            Trace.WriteLine("VARIANZA = " + s.RendiVarianza().ToString("###,###,###.### ### "));

            W06MostraDurataDaTimer("W99A_ProvaStatistiche ");

            Trace.WriteLine(Text);
        }

        /// <summary>
        /// Adds the values one at a time through the AE methods, which return running tables, and
        /// traces their last entries beside the batch results. The stored values run from 500 down
        /// to 1, so the final mean is 250.5.
        /// </summary>
        private void W99B_ProvaStatisticheAE()
        {
            W05AvviaTimer();

            GT_STAT s = new GT_STAT();
            Random rnd = new Random();

            double[] tabValAddizione = new double[W99_NUM_ELEM_STAT];
            for (int k = 0; k < tabValAddizione.Length; k++)
            {
                tabValAddizione[k] = (int)(10 * rnd.NextDouble());

                tabValAddizione[k] = W99_NUM_ELEM_STAT - k;

                s.AEAddElem(tabValAddizione[k]);
            }

            double[] tabDevStd = s.AERendiTabDevStd();
            double[] tabMedie = s.AERendiTabMedie();
            double[] tabVarianza = s.AERendiTabVarianza();

            Trace.WriteLine("MEDIA = " + tabMedie[tabMedie.Length - 1].ToString("###,###,##0.### ### "));
            Trace.WriteLine("DEVIAZIONE STANDARD FINALE = " + s.RendiDevStd().ToString("###,###,##0.### ### "));
            Trace.WriteLine("DEVIAZIONE STANDARD CORSA  = " + tabDevStd[tabDevStd.Length - 1].ToString("###,###,##0.### ### "));

            Trace.WriteLine("DEVIAZIONE ALLAN = " + s.RendiDatiAllan(1, true)[0].AllanDev.ToString("###,###,##0.### ### "));

            Trace.WriteLine("VARIANZA FINALE = " + s.RendiVarianza().ToString("###,###,##0.### ### "));
            Trace.WriteLine("VARIANZA CORSA  = " + tabVarianza[tabVarianza.Length - 1].ToString("###,###,##0.### ### "));

            W06MostraDurataDaTimer("W99B_ProvaStatisticheAE ");

            Trace.WriteLine(Text);
        }

        #endregion

        #region Delegati

        /// <summary>
        /// Same signature as B_CicloGestDatiAudio, so that method can be passed to Invoke.
        /// </summary>
        private delegate void DelegateGestAudio(int[] buffer);

        #endregion
    }
}
