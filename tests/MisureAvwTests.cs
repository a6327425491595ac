/*
 * Drives the 002 MisureAVW main window with meter replies built in memory, so no serial port is
 * needed. Reply packs a reading into a 17-byte frame and Feed hands it to A_ElabLetturaSerPort.
 * The tests then check the text view, the graph bitmap, private counters and the windows the menus
 * open. Options are forgotten before each form is built, so every test starts from the defaults,
 * and Dispose closes the other windows before the form itself.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using GT_NS_FRMTESTO;
using NS_MisureAvw_Common;
using NS_MisureAvw_Opzioni;
using Xunit;

/// <summary>002 MisureAVW: the meter's replies go through FrmMain's own reading path (A_ElabLetturaSerPort, the
/// method the DataReceived handler hands each 17-byte reply to).</summary>
public class MisureAvwTests : IDisposable
{
    readonly MisureAVW.FrmMain _form;

    public MisureAvwTests()
    {
        Priv.ForgetOptions();
        Environment.CurrentDirectory = System.IO.Path.GetTempPath();   // no COM4 here: the form shows its own error box
        MisureAVW.FrmMain form = null;
        Priv.AcceptDialogs(() => form = new MisureAVW.FrmMain());
        _form = form;
        _form.Show();
    }

    public void Dispose()
    {
        Priv.CloseOthers(_form);
        _form.Dispose();
    }

    static byte[] Reply(double volt, double amp, double pf, double hz)
    {
        // Three header bytes 1, 3 and 12 come first, then values as 16-bit big-endian integers;
        // bytes 7–10, 15 and 16 stay zero.
        var r = new byte[17];
        r[0] = 1; r[1] = 3; r[2] = 12;
        // The value is rounded and then split: 230.0 V × 10 gives 2300 = 0x08FC, so r[at] = 0x08
        // and r[at + 1] = 0xFC, the byte cast keeping the low eight bits.
        void Put(int at, double v) { int n = (int)Math.Round(v); r[at] = (byte)(n >> 8); r[at + 1] = (byte)n; }
        // Scales: tenths of a volt, hundredths of an ampere, thousandths of power factor and
        // hundredths of a hertz.
        Put(3, volt * 10); Put(5, amp * 100); Put(11, pf * 1000); Put(13, hz * 100);
        return r;
    }

    void Feed(double volt, double amp, double pf = 0.9, double hz = 50) => Priv.Call(_form, "A_ElabLetturaSerPort", Reply(volt, amp, pf, hz));

    /// <summary>
    /// The private index of the last stored reading is −1 when the table is empty, so adding one
    /// gives the count.
    /// </summary>
    int Readings => Priv.Get<int>(_form, "MOD_IndUltElemTabMis") + 1;

    /// <summary>A load switching between 0.2 A and 10 A, the voltage dropping 2.5 V with it.</summary>
    void FeedSwitchingLoad(int count)
    {
        // Readings come in blocks of five: 0–4 draw the light load, 5–9 the heavy one, 10–14 the
        // light one again, and so on.
        for (int i = 0; i < count; i++) { if ((i / 5) % 2 == 0) Feed(230.0, 0.20, 0.95); else Feed(227.5, 10.00, 0.95); }
    }

    [Fact]
    public void ReadingShowsValuesPowersAndRunningStatistics()
    {
        Feed(230.0, 2.00, 0.800, 50.00);
        Feed(228.0, 4.00, 0.900, 49.98);
        string text = Device.Text(_form, "TxtDati");
        Assert.Contains("228,000", text);            // last voltage
        Assert.Contains("229,000", text);            // mean voltage since reset
        Assert.Contains("820,800", text);            // real power 228 V * 4 A * 0.9
        Assert.Equal(2, Readings);
        Assert.Equal(_form.ClientSize.Height, _form.Controls.Find("TxtDati", true)[0].Bottom);   // the view fills the window
    }

    [Fact]
    public void RepliesOutOfRangeCountAsFailedAndAreNotShown()
    {
        Feed(230.0, 2.00);
        Feed(275.0, 2.00);    // over 260 V
        Feed(230.0, 2.00, 0.9, 61);   // over 60 Hz
        // Only the first, in-range reply is stored.
        Assert.Equal(1, Readings);
        Assert.Equal(2, Priv.Get<DatiGrafico>(_form, "MOD_DatiGra").NumRisposteKO);
        // The refused voltage never reaches the text view.
        Assert.DoesNotContain("275", Device.Text(_form, "TxtDati"));
    }

    [Fact]
    public void MainGraphDrawsBarsAndEndFollowsTheNewestReadings()
    {
        Priv.Menu(_form, "MenuVediAlternaTestoGrafico");
        var pic = (PictureBox)_form.Controls.Find("PicBoxGraph", true)[0];
        int width = pic.Width;
        // With more readings than the picture has pixels, the graph has to scroll.
        FeedSwitchingLoad(width + 50);
        var bmp = (Bitmap)pic.Image;
        // The graph's middle row must hold a clearly green pixel (strong green, little red or
        // blue), where the bars are drawn.
        Assert.Contains(Enumerable.Range(0, bmp.Width).Select(x => bmp.GetPixel(x, bmp.Height / 2)), c => c.G > 60 && c.R < 40 && c.B < 40);

        Priv.Call(_form, "FrmMain_KeyDown", _form, new KeyEventArgs(Keys.Home));
        Feed(230.0, 0.2);
        // After Home, the next reading redraws the view from the first reading.
        Assert.Equal(0, Priv.Get<DatiGrafico>(_form, "MOD_DatiGra").IndTabMisDa);
        Priv.Call(_form, "FrmMain_KeyDown", _form, new KeyEventArgs(Keys.End));
        Feed(230.0, 0.2);
        var gra = Priv.Get<DatiGrafico>(_form, "MOD_DatiGra");
        // After End, the view ends on the newest reading, and with width + 52 readings stored it
        // starts past 0.
        Assert.True(gra.IndTabMisDa > 0 && gra.IndTabMisA == Readings - 1, $"{gra.IndTabMisDa}-{gra.IndTabMisA}");
    }

    [Fact]
    public void OptionsAreKeptInTheirFileAndReadAtTheNextStart()
    {
        var opz = new MisureAvw_Opzioni { IntervalRead = 500, PortName = "COM7", TipoMisuraPri = EnumTipoMisura.tipoCorr };
        opz.IntervalRead = 20;   // below 333 ms: refused
        opz.ScriviOpzioniSuFile();
        var next = new MisureAvw_Opzioni();
        // The refused 20 leaves 500, which the new instance reads back from the file together with
        // the port and the measure.
        Assert.Equal(500, next.IntervalRead);
        Assert.Equal("COM7", next.PortName);
        Assert.Equal(EnumTipoMisura.tipoCorr, next.TipoMisuraPri);
    }

    [Fact]
    public void HistoryOpensFourteenGraphsAndContinuousGraphFollows()
    {
        FeedSwitchingLoad(20);
        Priv.Menu(_form, "MenuStrumentiDatiRaccolti");
        Assert.Equal(14, Application.OpenForms.OfType<FrmGraf>().Count());
        Priv.CloseOthers(_form);
        Priv.Menu(_form, "MenuStrumentiGrafCont");
        Feed(230.0, 0.2);
        var cont = Application.OpenForms.OfType<FrmGraf>().Single();
        // Twenty readings fed before the graph opened and one after give 21 values.
        Assert.Equal(21, cont.TabY.Length);
    }

    [Fact]
    public void ShortCircuitCurrentIsEstimatedFromTheLoadSteps()
    {
        // 120 readings make 24 blocks of five, so the load steps up and down many times for the
        // estimate.
        FeedSwitchingLoad(120);
        Priv.AcceptDialogs(() => Priv.Menu(_form, "MenuStrumentiStimaICC"));
        var report = Application.OpenForms.OfType<GT_Frm_Testo>().Single();
        // 2.5 V drop for 9.8 A: 0.255 ohm; 230 V * 0.95 / 0.255 ohm = 857 A
        Assert.Contains("857 A", report.Testo);
    }

    [Fact]
    public void CompleteResetEmptiesTheTableUnlessResetsAreLocked()
    {
        FeedSwitchingLoad(10);
        Priv.AcceptDialogs(() =>
        {
            Priv.Menu(_form, "MenuStrumentiBloccaReset");
            Priv.Menu(_form, "MenuStrumentiResetCompleto");
            // With resets locked, the complete reset leaves all ten readings in place.
            Assert.Equal(10, Readings);
            // The second press unlocks resets, so the following complete reset empties the table.
            Priv.Menu(_form, "MenuStrumentiBloccaReset");
            Priv.Menu(_form, "MenuStrumentiResetCompleto");
        });
        Assert.Equal(0, Readings);
    }
}
