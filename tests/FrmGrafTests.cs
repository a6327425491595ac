/*
 * Drives the graph window of FrmGraf through its menus and private methods, starting from a
 * fixture of y = x² and y = x over 21 points that each test reuses. The constructor shows and
 * draws the graph before any menu is pressed. Derived and SavedData wrap the two round trips the
 * tests share: a Tools entry that opens a second graph, and a data save whose newest file is read
 * back. Dispose closes every open form and deletes the files the program wrote next to its
 * executable, so tests that look for a single file start from none.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALRALIA;
using BRIDAVAN;
using GT_NS_FRMGRAF;
using GT_NS_FRMTESTO;
using GT_NS_MAT;
using PrinoVel;
using Xunit;

/// <summary>The graph and text windows all five programs open, through their own menus.</summary>
public class FrmGrafTests : IDisposable
{
    /// <summary>
    /// Saved data and pictures land in this folder, so the tests search it for what the menus
    /// wrote.
    /// </summary>
    static readonly string ExeDir = Path.GetDirectoryName(Application.ExecutablePath);
    readonly FrmGraf _graf;

    public FrmGrafTests()
    {
        // y = x² for x = 0..20, and a second series y = x
        _graf = new FrmGraf { Title = "prova", XValMin = 0, XValMax = 20,
                              TabY = Enumerable.Range(0, 21).Select(x => (double)x * x).ToArray(),
                              TabY_2 = Enumerable.Range(0, 21).Select(x => (double)x).ToArray() };
        _graf.Show();
        _graf.DisegnaGrafico(true);
    }

    public void Dispose()
    {
        // ToArray takes a snapshot first, since disposing forms changes OpenForms while it is
        // being walked.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
        // Removes every file prefixed with the executable's name, which covers both the data and
        // PNG saves.
        foreach (string f in Directory.GetFiles(ExeDir, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + "_*")) File.Delete(f);
    }

    /// <summary>The window a Tools entry opened (the program keeps it as MOD_FrmAux).</summary>
    double[] Derived(string menu, string answer = null)
    {
        // The answer is handed to AcceptDialogs together with the menu action; entries that need
        // no input pass null.
        Priv.AcceptDialogs(() => Priv.Menu(_graf, menu), answer);
        return Priv.Get<FrmGraf>(_graf, "MOD_FrmAux").TabY;
    }

    string SavedData()
    {
        Priv.Menu(_graf, "MenuFileSalvaDati");
        // The newest match is taken because one test saves twice, and the second file must not be
        // mistaken for the first.
        return Directory.GetFiles(ExeDir, "*_DATI_*_prova.txt").OrderBy(File.GetLastWriteTime).Last();
    }

    [Fact]
    public void SavedDataLoadsBackToShowCompareAndCombine()
    {
        string file = SavedData();
        var shown = new FrmGraf();
        Priv.Call(shown, "W15_MostraUnFileDati", file);
        Assert.Equal(_graf.TabY, shown.TabY);
        Assert.Equal(_graf.TabY_2, shown.TabY_2);

        var compared = new FrmGraf();
        Priv.Call(compared, "W14_ConfrontaPiuFileDati", (object)new[] { file, file });
        Assert.Equal(_graf.TabY, compared.TabY_2);

        var combined = new FrmGraf();
        Priv.AcceptDialogs(() => Priv.Call(combined, "W40_CombinaDueFileDati", file, file), "*");
        // Combining a file with itself under "*" squares each value: x² · x² = x⁴, for example 100
        // · 100 at x = 10.
        Assert.Equal(_graf.TabY.Select(y => y * y), combined.TabY);
        Priv.AcceptDialogs(() => Priv.Call(combined, "W40_CombinaDueFileDati", file, file), "-");
        Assert.All(combined.TabY, y => Assert.Equal(0, y));
        _graf.TabY = _graf.TabY.Select(y => 2 * y).ToArray();
        string doubled = SavedData();                                               // a wider range than the first file
        Priv.AcceptDialogs(() => Priv.Call(combined, "W40_CombinaDueFileDati", file, doubled), "-");
        // The first file holds y and the doubled file 2y, so their difference is -y, which is
        // -(2y)/2 in terms of the current TabY.
        Assert.Equal(_graf.TabY.Select(y => -y / 2), combined.TabY);
        Priv.Call(compared, "W14_ConfrontaPiuFileDati", (object)new[] { file, doubled });
        Assert.Equal(shown.TabY, compared.TabY);                                    // the first curve keeps its samples
        // 800 is the doubled curve's peak, 2 · 20², so the shared scale reaches past the first
        // curve's 400.
        Assert.Equal(800, compared.GraGt.OpzGraf.YValMaxIniziale);                  // and its scale reaches the second's
    }

    [Fact]
    public void PictureIsSavedAsPng()
    {
        Priv.Menu(_graf, "MenuFileSalva");
        string png = Directory.GetFiles(ExeDir, "*prova*.png").Single();
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
    }

    [Fact]
    public void DerivedGraphsOfAKnownSeries()
    {
        // Tools entries open a second graph, and Derived reads its TabY back.
        Assert.Equal(21, Derived("MenuStrumentiDerivata", "1")[10]);                  // (11² - 10²) / 1
        Assert.Equal(100.0 * (121 - 100) / 100, Derived("MenuStrumentiDeltaPC", "1")[10], 6);   // change on the previous value
        double[] integral = Derived("MenuStrumentiIntegrale", "0");
        Assert.InRange(integral[20], 2600, 2750);                                    // ∫ x² dx from 0 to 20 = 2667
        Assert.Equal(5.0 / 3, Derived("MenuStrumentiMediaDaIni")[2], 9);              // (0 + 1 + 4) / 3
        // Every third sample from index 2 gives indices 2, 5, ..., 20, which makes seven squares.
        Assert.Equal(new double[] { 4, 25, 64, 121, 196, 289, 400 }, Derived("MenuStrumentiUnoOgni", "3"));
        Assert.Equal(_graf.TabY, Derived("MenuStrumentiFoto"));
        Assert.Equal(21, Derived("MenuStrumentiMediaSmorzata", "4").Length);
    }

    [Fact]
    public void StatisticsOpenInATextWindowCaptionedWithTheGraphTitle()
    {
        Priv.Menu(_graf, "MenuStrumentiStatistiche");
        var testo = Application.OpenForms.OfType<GT_Frm_Testo>().Single();
        Assert.StartsWith("prova", testo.Text);
        // The median of the 21 sorted squares is the 11th value, 10² = 100.
        Assert.Contains("Media:                1,366 666 666 666 67 E+2", testo.Testo);   // mean of x², 0..20 = 2870 / 21
        Assert.Contains("Mediana:              1,000 000 000 000 00 E+2", testo.Testo);
    }

    [Fact]
    public void PolarDiagramOfTheSeriesIsDrawnAndSaved()
    {
        Priv.Menu(_graf, "MenuStrumentiPolare");
        var polar = Application.OpenForms.OfType<FrmGrafPolar>().Single();
        Priv.Menu(polar, "MenuVediSfondoChiaro");
        Priv.Menu(polar, "MenuFileSalva");
        Assert.Single(Directory.GetFiles(ExeDir, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + "_*.png"));
    }

    [Fact]
    public void MovingMeansAverageNeighboursUntilSwitchedOff()
    {
        Priv.Menu(_graf, "MenuVediMedieMobili");                                      // 2 elements
        // With two elements the window spans one neighbour on each side: at x = 10 it averages 9²,
        // 10² and 11².
        Assert.Equal((81 + 100 + 121) / 3.0, _graf.TabY[10], 9);                     // centred on each element
        Assert.Equal(0.5, _graf.TabY_2[0], 9);                                        // the first has one neighbour
        foreach (int i in Enumerable.Range(0, 3)) Priv.Menu(_graf, "MenuVediMedieMobili");   // 4, then 8 is past a quarter: off
        Assert.Equal(Enumerable.Range(0, 21).Select(x => (double)x), _graf.TabY_2);
    }

    [Fact]
    public void TextWindowSavesAndFindsText()
    {
        string file = Path.GetTempFileName();
        var testo = new GT_Frm_Testo { Testo = "uno due tre due", NomeFileSalva = file, ReadOnly = false };
        testo.Show();
        Priv.Menu(testo, "menuFileSalva");
        Assert.Equal("uno due tre due", File.ReadAllText(file));
        Priv.AcceptDialogs(() => Priv.Menu(testo, "menuStrumentiCerca"), "DUE");
        var box = testo.Controls.OfType<TextBox>().Single();
        // The search is case-insensitive, so "DUE" matches "due" at index 4; continuing the search
        // finds the second "due" at 12.
        Assert.Equal(4, box.SelectionStart);
        Priv.Menu(testo, "menuStrumentiContinuaRicerca");
        Assert.Equal(12, box.SelectionStart);
    }

    [Fact]
    public void StatisticsRulesMeanDeviationAndArrays()
    {
        Assert.Equal(2870.0 / 21, GT_STAT.RendiMediaDaTabLin(_graf.TabY), 9);
        Assert.Equal(new double[] { 1, 3, 5 }, GT_MAT.RendiTabDerivata(new double[] { 0, 1, 4, 9 }).Take(3));
        // Growing the array keeps the old values and pads the rest with zero, while shrinking it
        // drops the tail.
        Assert.Equal(new[] { 1, 2, 0 }, GT_Array.RendiPreserveArrayGenRedim(new[] { 1, 2 }, 3));
        Assert.Equal(new[] { 1 }, GT_Array.RendiPreserveArrayGenRedim(new[] { 1, 2 }, 1));
    }
}
