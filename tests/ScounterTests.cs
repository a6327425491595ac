/*
 * These tests play a generated two-tone WAV file into the main form, wait for its measurement
 * cycles, and then check the DSP results, menus, graphs, reports, calibration, audio playback and
 * option files. Run is the path every test but the last two uses: it builds the form, runs the
 * test body, and closes the audio. The DSP module is read from a private field of the form. Option
 * files are cleared before each test, and some tests write them before the form starts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using GT_NS_FRMTESTO;
using JALROBEX;
using Scounter_CS;
using Xunit;

/// <summary>005 Scounter_CS: a WAV file (1 kHz strong, 3 kHz 32 dB below) through the WinMM stand-in into
/// FrmMain's own cycle (WaveIn_DataReady, B01_CicloDatiAudio).</summary>
public class ScounterTests
{
    /// <summary>
    /// Set only by the factory passed to Priv.RunSound, so it is valid only inside a test body.
    /// </summary>
    FrmMain _form;
    const int Rate = 48000;
    /// <summary>
    /// Path of the input file, shared by all tests: four seconds at 48 kHz with amplitudes 12000
    /// and 300.
    /// </summary>
    static readonly string Dut = Wav.Tones(Rate, 4, (1000, 12000), (3000, 300));

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from default options.
    /// </summary>
    public ScounterTests() { Priv.ForgetOptions(); }

    /// <summary>Starts the program, runs the test, closes the audio as on exit.</summary>
    void Run(Action test) => Priv.RunSound(Dut, null, () => _form = new FrmMain(), test);

    /// <summary>
    /// Read again on each access, so it always returns the form's current DSP module.
    /// </summary>
    GT_DSP Dsp => Priv.Get<GT_DSP>(_form, "MOD_GtDsp");

    /// <summary>
    /// Pumps the form until the DSP has finished the given number of cycles, giving up after the
    /// limit of 30.
    /// </summary>
    void Measure(int cycles) => Assert.True(Device.Pump(() => Dsp.DspDutAA.NumCicli >= cycles, 30), "no cycles");

    [Fact]
    public void LiveMeasurementGivesDutFrequencyLevelAndSinad() => Run(() =>
    {
        Measure(4);
        Assert.Equal(1000, Dsp.DspDutAA.FreqDut, 1);
        Assert.InRange(Dsp.DspDutAA.SinadDutInDB, 30, 34);              // 20 log(12000 / 300) = 32 dB
        Assert.Contains("1.000,0", Device.Text(_form, "tBoxDati"));
    });

    [Fact]
    public void HistoryAndStaticSpectraOfTheCollectedDataAndTheSampleRateRightAfterAReset() => Run(() =>
    {
        Measure(2);
        Priv.Menu(_form, "menuStrumentiResetCompleto");
        // Exact equality: right after a reset the real rate comes only from the nominal rate times
        // the calibration factor.
        Assert.Equal(Dsp.SRNom * Dsp.OpzDsp.FattCalibrSrVero, Dsp.DspDutAA.SRVero);   // from the options, before any new buffer
        Measure(2);
        Priv.Menu(_form, "menuStrumentiDatiRaccolti");
        Priv.Menu(_form, "menuStrumentiGrafSpettroStatici");
        Assert.Contains(Application.OpenForms.OfType<FrmGraf>(), f => f.Text.Contains("Spettro medio"));
    });

    [Fact]
    public void ContinuousGraphOfTheTimeSinceResetInSeconds() => Run(() =>
    {
        // Set before the graph opens, so the graph plots elapsed time.
        Priv.Get<SC_Opzioni>(_form, "MOD_OpzSC").DatoInGrafCont = EnumDatoVoluto.TabStTime;
        Priv.Menu(_form, "menuStrumentiGrafCont");
        Measure(4);
        double[] t = Application.OpenForms.OfType<FrmGraf>().Single().TabY;
        // Elapsed time is counted from the reset, so the first point is zero.
        Assert.Equal(0, t[0]);
        Assert.InRange(t[t.Length - 1] - t[t.Length - 2], 0.1, 1.0);     // a cycle: 16384 samples at 48 kHz, 0.34 s
    });

    [Fact]
    public void PeaksReportListsBothTones() => Run(() =>
    {
        Priv.Menu(_form, "menuStrumentiOpzioniDSP");         // the DSP grid: closing it applies the options
        // Changed between the two openings of the grid, so closing it applies the new value.
        Priv.Get<GT_DSP_Opzioni>(_form, "MOD_MSOD_SAVE_OpzDsp").PicchiMinSuNoise = 20;
        Priv.Menu(_form, "menuStrumentiOpzioniDSP");
        Measure(3);
        Priv.Menu(_form, "menuVediPicchi");
        string report = Application.OpenForms.OfType<GT_Frm_Testo>().Single().Testo;
        // Reports use dots to group thousands and a comma for decimals.
        Assert.Contains("1.000,", report);
        Assert.Contains("3.000,", report);
    });

    [Fact]
    public void FrequencyCalibrationSetsTheSampleRateFactor() => Run(() =>
    {
        Measure(2);
        // Answering 1001 while the 1000 Hz tone is measured gives a factor of 1001 / 1000 = 1.001.
        Priv.AcceptDialogs(() => Priv.Menu(_form, "menuStrumentiCalibrazioneFrequenza"), "1001", 3000);
        Assert.Equal(1.001, Dsp.OpzDsp.FattCalibrSrVero, 4);
    });

    [Fact]
    public void AudioOutputPlaysTheInputBack()
    {
        // Written before the form is built, so the form starts with audio output on.
        new SC_Opzioni { AudioOutputON = true }.ScriviOpzioniSuFile();
        string played = System.IO.Path.GetTempFileName();
        Priv.RunSound(Dut, played, () => _form = new FrmMain(), () => Measure(2));
        short[] back = Wav.Samples(played);
        Assert.NotEmpty(back);
        // The played data must match the start of the input sample for sample.
        Assert.Equal(Wav.Samples(Dut).Take(back.Length), back);               // negative samples too, down to -12300
    }

    [Fact]
    public void OptionsAreKeptInTheirFiles()
    {
        new SC_Opzioni { SRPerWindows = 44100, DatoInGrafCont = EnumDatoVoluto.TabStSinad }.ScriviOpzioniSuFile();
        new GT_DSP_Opzioni { PicchiMinSuNoise = 12, FreqDutNomAA = 1000 }.ScriviOpzioniSuFile();
        // A new instance reads its values back from the file.
        Assert.Equal(44100, new SC_Opzioni().SRPerWindows);
        Assert.Equal(EnumDatoVoluto.TabStSinad, new SC_Opzioni().DatoInGrafCont);
        Assert.Equal(12, new GT_DSP_Opzioni().PicchiMinSuNoise);
        Assert.Equal(1000, new GT_DSP_Opzioni().FreqDutNomAA);
        string dsp = System.IO.Path.ChangeExtension(Application.ExecutablePath, null) + "_GT_DSP_Opzioni.cfg";
        System.IO.File.WriteAllLines(dsp, System.IO.File.ReadAllLines(dsp).Take(4));   // a cut file: the rest keeps its defaults
        Assert.Equal(1000, new GT_DSP_Opzioni().FreqDutNomAA);
    }
}
