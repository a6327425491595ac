/*
 * Tests the 004 MisureGps main window and its NMEA parser with the recorded sentences in gps.nmea.
 * Start resets the static averages and builds the form, accepting its port error box. Feed hands
 * lines to A_ElabDataReceived, and Fixes and Fix read the private fix table. Parse calls
 * MisureGps_Nmea.ElabRigaDellaSeriale directly on a two-entry table, so the position, checksum and
 * satellite rules are tested without a window. Two polling tests run a simulated receiver on COM5
 * and end the form's reading loop from a timer through EndPolling. Check builds the checksum that
 * edited or made-up sentences need.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using NS_MisureGps_Common;
using NS_MisureGps_Estrai;
using NS_MisureGps_Nmea;
using NS_MisureGps_Opzioni;
using Xunit;

/// <summary>004 MisureGps: NMEA sentences (those of stubs/devices/gps.nmea) through FrmMain's own reading path
/// (A_ElabDataReceived, the method the DataReceived handler hands each line to) and MisureGps_Nmea.</summary>
public class MisureGpsTests : IDisposable
{
    /// <summary>
    /// The recorded sentences are read once, from the repository's devices folder.
    /// </summary>
    static readonly string[] Nmea = File.ReadAllLines(Path.Combine(Device.Repo(), "stubs", "devices", "gps.nmea"));
    MisureGps.FrmMain _form;

    public MisureGpsTests() { Priv.ForgetOptions(); }

    void Start()
    {
        NS_MisureGps_Prosp.MisureGps_Prosp.ResetDatiMedie();   // static: as at a program start
        Environment.CurrentDirectory = Path.GetTempPath();   // no COM5 here: the form shows its own error box
        Priv.AcceptDialogs(() => { _form = new MisureGps.FrmMain(); _form.Show(); });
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
    void Feed(params string[] lines) { foreach (string l in lines) Priv.Call(_form, "A_ElabDataReceived", l + "\r"); }

    int Fixes => Priv.Get<int>(_form, "MOD_IndUltElemTabMis") + 1;

    DatiGps Fix(int i) => Priv.Get<DatiGps[]>(_form, "MOD_TabMis")[i];

    static (DatiGps[] tab, int last) Parse(params string[] lines)
    {
        var tab = new DatiGps[2];
        // last starts at −1 and becomes 0 once an accepted GGA sentence stores a fix, which tells
        // refused sentences from accepted ones.
        int last = -1;
        foreach (string l in lines) MisureGps_Nmea.ElabRigaDellaSeriale(l + "\r", false, ref tab, ref last);
        return (tab, last);
    }

    /// <summary>The polling loop ends when closing is asked for.</summary>
    void EndPolling() => typeof(MisureGps.FrmMain).GetField("MOD_ChiestaFine", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(_form, true);

    [Fact]
    public void PollingModeReadsTheReceiverOnceTheWindowIsShown()
    {
        // With event-driven reading off, the form reads the port in its own polling loop.
        new MisureGps_Opzioni { SerialeEventDriven = false }.ScriviOpzioniSuFile();
        using (new Device("gps.py", "COM5"))
        {
            _form = new MisureGps.FrmMain();
            bool shown = false, shownWhileReading = false;
            _form.Shown += (s, e) => shown = true;
            using (var stop = new Timer { Interval = 4000 })
            {
                // The WinForms timer ticks on the UI thread after 4 s; recording shown here proves
                // the window was shown while the loop was still reading.
                stop.Tick += (s, e) => { stop.Stop(); shownWhileReading = shown; EndPolling(); };
                stop.Start();
                _form.Show();
                // Pump runs until the stop timer has fired, with a limit of 10.
                Device.Pump(() => !stop.Enabled, 10);
            }
            Assert.True(shownWhileReading);
            Assert.True(Fixes >= 2, Device.Text(_form, "txtDati"));
            // The latitude 45.502 appears with a comma decimal in the text view.
            Assert.Contains("45,502", Device.Text(_form, "txtDati"));
        }
    }

    [Fact]
    public void PollingModeReadsOnceASerialResetOpensTheRightPort()
    {
        new MisureGps_Opzioni { SerialeEventDriven = false, PortName = "COM7" }.ScriviOpzioniSuFile();   // no device there
        using (new Device("gps.py", "COM5"))
        using (var reset = new Timer { Interval = 1000 })
        using (var stop = new Timer { Interval = 4000 })
        {
            _form = new MisureGps.FrmMain();
            // as the error box says: the port in the options, then Reset seriale
            reset.Tick += (s, e) => { reset.Stop(); Priv.Get<MisureGps_Opzioni>(_form, "MOD_Opzioni").PortName = "COM5"; Priv.Menu(_form, "menuFileResetSeriale"); };
            stop.Tick += (s, e) => { stop.Stop(); EndPolling(); };
            reset.Start();
            stop.Start();
            // The error box about the empty COM7 is accepted, and polling goes on until the reset
            // opens COM5.
            Priv.AcceptDialogs(() => _form.Show());
            Device.Pump(() => !stop.Enabled, 10);
            Assert.True(Fixes >= 2, Device.Text(_form, "txtDati"));
        }
    }

    /// <summary>
    /// The single line holding Alt.media, trimmed so that EndsWith sees its value.
    /// </summary>
    string MeanAltitude => Device.Text(_form, "txtDati").Split('\n').Single(l => l.Contains("Alt.media")).Trim();

    [Fact]
    public void TextSheetShowsEachCompleteFixAndTheAveragesSinceReset()
    {
        Start();
        Feed(Nmea.Take(12).ToArray());                         // fixes 0, 1 complete, 2 started
        string text = Device.Text(_form, "txtDati");
        Assert.Contains("122,00", text);                       // fix 1's altitude
        Assert.EndsWith("121,70", MeanAltitude);               // mean of 121.4 and 122.0
        Assert.Contains("Sat.in vista PRN 28", text);
        // Satellite data are indexed by PRN: satellite 3 in fix 1 has SNR 37.
        Assert.Equal(37, Fix(1).datiSat[3].satSNR);
    }

    [Fact]
    public void CompleteResetRestartsTheAverages()
    {
        Start();
        Feed(Nmea.Take(12).ToArray());
        Priv.AcceptDialogs(() => Priv.Menu(_form, "menuStrumentiResetCompleto"));
        Feed(Nmea.Skip(12).Concat(Nmea.Take(8)).ToArray());   // fixes 3, 0, 1
        Assert.Equal(3, Fixes);
        Assert.EndsWith("121,65", MeanAltitude);               // fixes 3 and 0, the first two after the reset
    }

    [Fact]
    public void MainGraphStepsThroughTheCodesAndTheSatellites()
    {
        Start();
        var opz = Priv.Get<MisureGps_Opzioni>(_form, "MOD_Opzioni");
        Priv.Menu(_form, "menuVediAlternaTestoGrafico");
        Feed(Nmea);
        opz.PrnDiCuiGrafPri = -7;
        opz.PrnDiCuiGrafPri -= 1;                               // below -7: refused
        Assert.Equal(-7, opz.PrnDiCuiGrafPri);
        opz.PrnDiCuiGrafPri = 40;
        opz.PrnDiCuiGrafPri += 1;                               // past the 41 PRN slots: refused
        Assert.Equal(40, opz.PrnDiCuiGrafPri);
        var tab = Priv.Get<DatiGps[]>(_form, "MOD_TabMis");
        // Index 3 is the newest of the four fixes, so each call gives one value per fix, from fix
        // 0 to fix 3.
        Assert.Equal(new double[] { 6, 6, 5, 6 }, MisureGps_Estrai.RendiTabValori(3, tab, -7));
        Assert.Equal(new double[] { 40, 39, 41, 40 }, MisureGps_Estrai.RendiTabValori(3, tab, 19));
        // Codes from 0 up name a satellite by its PRN.
        Assert.Equal("SN sat num 19", MisureGps_Estrai.RendiDescrDaCodDato(19));
    }

    [Fact]
    public void HistoryOpensSevenGraphsAndContinuousGraphFollows()
    {
        Start();
        Feed(Nmea);
        Priv.Menu(_form, "menuStrumentiDatiRaccolti");
        // The history opens seven graphs.
        Assert.Equal(7, Application.OpenForms.OfType<FrmGraf>().Count());
        Priv.CloseOthers(_form);
        Priv.Menu(_form, "menuStrumentiGrafCont");
        Feed(Nmea.Take(4).ToArray());
        Assert.Equal(Fixes - 1, Application.OpenForms.OfType<FrmGraf>().Single().TabY.Length);   // the fix still open is not drawn
    }

    [Fact]
    public void OptionsAreKeptInTheirFile()
    {
        new MisureGps_Opzioni { PortName = "COM9", PrnDiCuiGrafSec = 22, SerialeEventDriven = false }.ScriviOpzioniSuFile();
        var next = new MisureGps_Opzioni();
        Assert.Equal("COM9", next.PortName);
        Assert.Equal(22, next.PrnDiCuiGrafSec);
        Assert.False(next.SerialeEventDriven);
        string file = Path.ChangeExtension(Application.ExecutablePath, null) + "_Opzioni.cfg";
        File.WriteAllLines(file, File.ReadAllLines(file).Take(3));             // a cut file: the rest keeps its defaults
        // PortName is within the first three lines, so it survives the cut.
        Assert.Equal("COM9", new MisureGps_Opzioni().PortName);
    }

    [Fact]
    public void PositionIsConvertedFromDegreesAndMinutes()
    {
        // Replace swaps the written checksum for the computed one, so this edited sentence passes
        // the checksum rule.
        var (tab, last) = Parse("$GPGGA,120000.00,4530.1200,S,00911.4500,W,1,06,0.9,121.4,M,47.3,M,,*6F".Replace("*6F", "*" + Check("GPGGA,120000.00,4530.1200,S,00911.4500,W,1,06,0.9,121.4,M,47.3,M,,")));
        Assert.Equal(0, last);
        // 4530.1200 is 45° 30.12′, so 45 + 30.12 / 60 = 45.502.
        Assert.Equal(45.502, tab[0].latFix, 6);
        // The hemisphere letter is kept in its own field, and the value stays positive.
        Assert.Equal('S', tab[0].latNordSud);
        // 00911.4500 is 9° 11.45′, so 9 + 11.45 / 60 = 9.190833.
        Assert.Equal(9.190833, tab[0].lonFix, 6);
        Assert.Equal('W', tab[0].lonEstWest);
        // A GGA sentence carries only the time, so the date is 1 January 2000.
        Assert.Equal(new DateTime(2000, 1, 1, 12, 0, 0), tab[0].oraUTC);
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");   // a dot for decimals, a comma for thousands
        // The same sentence must give the same latitude under a culture with different separators.
        try { Assert.Equal(45.502, Parse(Nmea[0]).tab[0].latFix, 6); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Fact]
    public void SentencesWithAWrongChecksumOrTooFewFieldsAreDiscarded()
    {
        string gga = Nmea[0], gsa = Nmea[1];
        // The two checksum digits are replaced with 00, which makes the sentence fail the checksum
        // rule.
        Assert.Equal(-1, Parse(gga.Substring(0, gga.Length - 2) + "00").last);
        // Here the checksum is lowercased and any f is turned into e, and that sentence must be
        // refused too.
        Assert.Equal(-1, Parse(gga.Substring(0, gga.Length - 2) + gga.Substring(gga.Length - 2).ToLower().Replace("f", "e")).last);
        string shortGga = "GPGGA,120000.00,4530.1200,N,00911.4500,E,1,06";
        // A GGA sentence with only eight fields is refused even with a right checksum.
        Assert.Equal(-1, Parse("$" + shortGga + "*" + Check(shortGga)).last);
        string shortGsa = "GPGSA,A,3,3,7,11";
        var (tab, last) = Parse(gga, "$" + shortGsa + "*" + Check(shortGsa));
        Assert.Equal(0, last);
        // The short GSA keeps the fix stored by GGA but leaves satFixPRN unset.
        Assert.Null(tab[0].satFixPRN);
        // A complete GSA fills the position DOP.
        Assert.Equal(1.6f, Parse(gga, gsa).tab[0].posDOP);
    }

    [Fact]
    public void SatellitesOfAGroupAndTheirMeanSignalToNoise()
    {
        // The first four sentences complete fix 0 together with its satellites.
        var (tab, _) = Parse(Nmea.Take(4).ToArray());
        Assert.Equal(6, tab[0].numSatInView);
        // datiSat is indexed by PRN, and PRN 28 is marked as tracked.
        Assert.Equal(25, tab[0].datiSat[28].satSNR);
        Assert.Equal(1, tab[0].datiSat[28].sat1IfTraked);
        // The mean is taken over the six tracked satellites: 210 / 6 = 35.
        Assert.Equal((38 + 42 + 35 + 40 + 30 + 25) / 6.0, tab[0].snrMedioSatTracked, 4);
    }

    /// <summary>
    /// XOR of every character of the body between $ and *, written as two uppercase hex digits as
    /// NMEA sentences use; callers pass only that body.
    /// </summary>
    static string Check(string body) => body.Aggregate(0, (a, c) => a ^ c).ToString("X2");
}
