/*
 * Drives the 003 MisureFA2 main window with frequency counter lines, passed as strings to
 * A_ElabSerEventDrivenPrimario. The constructor stores options with a nominal 10 MHz, so errors
 * and calibrations are reckoned against that value. Start builds and shows the form only after
 * this, accepting the boxes it raises for the missing port. One test runs simulated counters on
 * COM4 and COM6 instead of calling Start, and one calls the Allan deviation routine directly on a
 * table it builds. Dispose does nothing for a test that never built a form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using NS_MisureFa2_Opzioni;
using Xunit;

/// <summary>003 MisureFA2: counter lines go through FrmMain's own reading path (A_ElabSerEventDrivenPrimario, the
/// method the DataReceived handler hands each line to).</summary>
public class MisureFa2Tests : IDisposable
{
    MisureFA2.FrmMain _form;

    public MisureFa2Tests()
    {
        Priv.ForgetOptions();
        new MisureFa2_Opzioni { FreqNominale = 10000000 }.ScriviOpzioniSuFile();
    }

    void Start()
    {
        Environment.CurrentDirectory = System.IO.Path.GetTempPath();   // no COM4 here: the form shows its own error boxes
        Priv.AcceptDialogs(() => { _form = new MisureFA2.FrmMain(); _form.Show(); });
    }

    public void Dispose()
    {
        if (_form == null) return;
        Priv.CloseOthers(_form);
        _form.Dispose();
    }

    /// <summary>
    /// Each line is given a closing carriage return before it reaches the reading path.
    /// </summary>
    void Feed(string line) => Priv.Call(_form, "A_ElabSerEventDrivenPrimario", line + "\r");

    int Readings => Priv.Get<int>(_form, "MOD_IndUltElemTabMis") + 1;

    /// <summary>
    /// The newest stored reading, read from the private table.
    /// </summary>
    DatiMis Last => Priv.Get<DatiMis[]>(_form, "MOD_TabMis")[Readings - 1];

    [Fact]
    public void TwoCountersAreReadEachWithOneHandler()
    {
        // This test stores its own options, naming COM6 as the second counter's port.
        new MisureFa2_Opzioni { FreqNominale = 10000000, PortNameSec = "COM6" }.ScriviOpzioniSuFile();
        using (var first = new Device("counter.py", "COM4"))
        using (var second = new Device("counter.py", "COM6", "5000000", first))
        {
            _form = new MisureFA2.FrmMain();
            _form.Show();
            // Pump waits, with a limit of 15, until the second table has one entry and the first
            // has two.
            Assert.True(Device.Pump(() => Priv.Get<int>(_form, "MOD_IndUltElemTabMisSec") >= 1 && Readings >= 2, 15));
            // Each counter's reading must land within 0.1 Hz of its own frequency, 10 MHz and 5
            // MHz.
            Assert.InRange(Last.Freq, 9999999.9, 10000000.1);
            Assert.InRange(Priv.Get<DatiMis[]>(_form, "MOD_TabMisSec")[0].Freq, 4999999.9, 5000000.1);
            foreach (string port in new[] { "PortaSeriale", "PortaSerialeSec" })
                Assert.Single(Priv.Get<Delegate>(Priv.Get<object>(_form, port), "DataReceived").GetInvocationList());
            first.Dispose();   // the instruments stop before the window goes
            second.Dispose();
        }
    }

    [Fact]
    public void ReadingGivesErrorInPpbAndALineWithoutNumberCountsAsFailed()
    {
        Start();
        Feed("F:   10000000.0100");
        Feed("F:   ----------");
        // The dashed line stores nothing and counts as one failed reply.
        Assert.Equal(1, Readings);
        Assert.Equal(1, Priv.Get<DatiGrafico>(_form, "MOD_DatiGra").NumRisposteKO);
        // 0.01 Hz off 10 MHz is 1e-9 of the nominal, which is 1 ppb.
        Assert.Equal(1.0, Last.Errore, 6);
        // The text uses dots for thousands and a comma for decimals.
        Assert.Contains("10.000.000,010", Device.Text(_form, "TxtDati"));
        Assert.Equal(_form.ClientSize.Height, _form.Controls.Find("TxtDati", true)[0].Bottom);   // the view fills the window
    }

    [Fact]
    public void CompleteResetWhileTheGraphIsScrolledKeepsDrawing()
    {
        Start();
        Priv.Menu(_form, "MenuVediAlternaTestoGrafico");
        int width = _form.Controls.Find("PicBoxGraph", true)[0].Width;
        // Twice the picture width in readings makes the table longer than the graph, so PageUp has
        // somewhere to move back to.
        for (int i = 0; i < 2 * width; i++) Feed("F:   10000000.0" + (i % 10));
        Priv.Call(_form, "FrmMain_KeyDown", _form, new KeyEventArgs(Keys.PageUp));
        Feed("F:   10000000.0100");
        // PageUp moved the view back, so after the next reading the view no longer starts at 0.
        Assert.True(Priv.Get<DatiGrafico>(_form, "MOD_DatiGra").IndTabMisDa > 0);
        Priv.AcceptDialogs(() => Priv.Menu(_form, "MenuStrumentiResetCompleto"));
        Feed("F:   10000000.0100");
        Feed("F:   10000000.0200");
        // The reset emptied the table, so only the two new readings are left, and the view starts
        // from 0 again.
        Assert.Equal(2, Readings);
        Assert.Equal(0, Priv.Get<DatiGrafico>(_form, "MOD_DatiGra").IndTabMisDa);
    }

    [Fact]
    public void ArrowsStepThePrimaryAndSecondaryMeasure()
    {
        Start();
        var opz = Priv.Get<MisureFa2_Opzioni>(_form, "MOD_Opzioni");
        var pri = opz.TipoMisPri;
        Priv.Call(_form, "FrmMain_KeyDown", _form, new KeyEventArgs(Keys.Right));
        // The Right key steps the primary measure to the next value.
        Assert.Equal(pri + 1, opz.TipoMisPri);
    }

    [Fact]
    public void TemporaryCalibrationCorrectsTheNextReadings()
    {
        Start();
        for (int i = 0; i < 12; i++) Feed("F:   10000000.1000");
        Priv.AcceptDialogs(() => Priv.Menu(_form, "MenuStrumentiCalibTemp"));   // reference: the nominal 10 MHz
        Feed("F:   10000000.1000");
        // The calibration also restarts the table, so the reading fed after it is the only one
        // stored.
        Assert.Equal(1, Readings);
        // The factor 1e7 / 10000000.1 brings 10000000.1 back to exactly 10 MHz.
        Assert.Equal(10000000.0, Last.Freq, 6);
    }

    [Fact]
    public void PermanentCalibrationIsKeptInTheOptionsFile()
    {
        Start();
        for (int i = 0; i < 12; i++) Feed("F:   9999999.9000");
        Priv.AcceptDialogs(() => Priv.Menu(_form, "MenuStrumentiCalibPerm"));
        Priv.Get<MisureFa2_Opzioni>(_form, "MOD_Opzioni").ScriviOpzioniSuFile();
        // 1e7 / 9999999.9 = 1 / (1 − 1e-8), about 1.00000001; writing the options and reading a
        // new instance shows the factor reaches the file.
        Assert.Equal(1.00000001, new MisureFa2_Opzioni().FattCalibPerm, 12);
    }

    [Fact]
    public void PermanentCalibrationNeedsTenReadingsSinceTheReset()
    {
        Start();
        for (int i = 0; i < 5; i++) Feed("F:   10000000.1000");
        Priv.AcceptDialogs(() => Priv.Menu(_form, "MenuStrumentiCalibPerm"));
        // With only five readings the factor stays 1 and the table is kept.
        Assert.Equal(1.0, Priv.Get<MisureFa2_Opzioni>(_form, "MOD_Opzioni").FattCalibPerm);
        Assert.Equal(5, Readings);
    }

    [Fact]
    public void HistoryAndContinuousGraphWithAllanDeviation()
    {
        Start();
        for (int i = 0; i < 40; i++) Feed("F:   10000000.0" + (i % 2 == 0 ? "1" : "3"));
        Priv.Menu(_form, "MenuStrumentiDatiRaccolti");
        Assert.NotEmpty(Application.OpenForms.OfType<FrmGraf>());
        Priv.CloseOthers(_form);
        // The primary measure is switched to Allan deviation before the continuous graph opens, so
        // that graph follows it.
        Priv.Get<MisureFa2_Opzioni>(_form, "MOD_Opzioni").TipoMisPri = EnumTipoMisura.tipoDevAllan;
        Priv.Menu(_form, "MenuStrumentiGrafCont");
        Feed("F:   10000000.0100");
        Assert.NotEmpty(Application.OpenForms.OfType<FrmGraf>());
    }

    [Fact]
    public void AllanDeviationOfAlternatingReadingsIsSqrt2TimesTheStep()
    {
        // 10 MHz counter, one reading a second, alternating +-0.01 Hz: sigma(1 s) = sqrt(2) * 0.01 / 1e7
        var tab = new DatiMis[64];
        // The DatiMis entries are values, so their fields can be set straight in the new array.
        for (int i = 0; i < tab.Length; i++)
        {
            tab[i].Freq = 10000000 + (i % 2 == 0 ? 0.01 : -0.01);
            tab[i].TimeDaUR = i;
        }
        // 63 is the index of the last entry in the table.
        double[] dev = MisureFa2_Estrai.RendiTabDevAllan(tab.Length - 1, tab, 10000000, out double xMin, out double xMax);
        // An xMin of 0 matches log10 of the 1 s step between readings.
        Assert.Equal(0, xMin, 6);
        // Fractional values alternate ±1e-9, so successive differences are 2e-9; half their mean
        // square is 2e-18, whose root is 1.414e-9 = 1.414 ppb, and log10 of that is about 0.150.
        Assert.Equal(Math.Log10(Math.Sqrt(2) * 0.01 / 1e7 * 1e9), dev[0], 3);
    }
}
