using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Filter;
using JALROBEX;
using Morse_NS_Digit;
using Xunit;

/// <summary>001 Filter: sound from WAV files through the WinMM stand-in into FrmMain's own cycle (WaveIn_DataReady, B01).</summary>
public class FilterTests
{
    FrmMain _form;
    readonly string _out = System.IO.Path.GetTempFileName();
    const int Rate = 12000;

    public FilterTests()
    {
        Priv.ForgetOptions();
        Filtri_GestioneOpz.MettiOpzioniDiDefault();
    }

    /// <summary>Starts the program on the WAV file, runs the test, closes the audio as on exit.</summary>
    void Run(string wav, Action test) => Priv.RunSound(wav, _out, () => _form = new FrmMain(), test);

    int Cycles => Priv.Get<int>(_form, "MOD_B01_Ctr");

    /// <summary>Runs the program until its output holds the seconds of sound asked for, then the last second of it.</summary>
    short[] Output(double seconds)
    {
        Assert.True(Device.Pump(() => Wav.Samples(_out).Length >= seconds * Rate, 20), "no output");
        short[] s = Wav.Samples(_out);
        return s.Skip(s.Length - Rate).ToArray();
    }

    static void SetFilters(Func<StructOpzFiltri, StructOpzFiltri> change) =>
        typeof(Filtri_GestioneOpz).GetField("MOD_OpzFiltri", BindingFlags.Static | BindingFlags.NonPublic)
                                  .SetValue(null, change(Filtri_GestioneOpz.RendiOpzFiltri()));

    [Fact]
    public void LiveFilteringPlaysTheSoundAndDrawsTheSpectrum() => Run(Wav.Tones(Rate, 3, (1000, 8000), (3000, 4000)), () =>
    {
        short[] s = Output(2);
        Assert.InRange(Wav.Level(s, 0, Rate, 1000, Rate), 6000, 10000);
        Assert.InRange(Wav.Level(s, 0, Rate, 3000, Rate), 3000, 5000);
        var spectrum = (PictureBox)_form.Controls.Find("PicBSpettro", true)[0];
        System.Drawing.Image drawn = spectrum.Image;
        _form.Width += 40;                                                  // a resize gives the spectrum a bitmap of the new size
        Assert.Throws<ArgumentException>(() => drawn.Width);               // and releases the old one
        Assert.Equal(spectrum.Width, spectrum.Image.Width);
    });

    [Fact]
    public void ManualNotchOnOneToneRemovesItWhileTheOtherStays() => Run(Wav.Tones(Rate, 3, (1000, 8000), (3000, 4000)), () =>
    {
        SetFilters(o => { o.NotchMan1Attivo = true; o.NotchMan1Freq = 1000; return o; });
        short[] s = Output(2);
        Assert.True(Wav.Level(s, 0, Rate, 1000, Rate) < 100, Wav.Level(s, 0, Rate, 1000, Rate).ToString());
        Assert.InRange(Wav.Level(s, 0, Rate, 3000, Rate), 3000, 5000);
    });

    [Fact]
    public void KeysChooseAFilterSwitchItOnAndStepItsOption()
    {
        Filtri_GestioneOpz.FreqMassima = Rate / 2;   // as the cycle sets it
        foreach (Keys k in new[] { Keys.Tab, Keys.Tab, Keys.Tab, Keys.Space, Keys.Down, Keys.Right, Keys.Return })
            Filtri_GestioneOpz.GestioneTasti(null, new KeyEventArgs(k));   // notch 1: on, then attenuation, frequency + 1
        Assert.True(Filtri_GestioneOpz.RendiOpzFiltri().NotchMan1Attivo);
        Assert.Equal(1, Filtri_GestioneOpz.RendiOpzFiltri().NotchMan1Freq);
    }

    [Fact]
    public void NormalisationOnKeepsTheCycleRunning() => Run(Wav.Tones(Rate, 3, (1000, 8000)), () =>
    {
        Priv.Get<GT_DSP>(_form, "MOD_GtDsp").OpzDsp.NormalizzaADC = true;
        int before = Cycles;
        Assert.True(Device.Pump(() => Cycles > before + 40, 20));
        Assert.Equal(Rate, JalriTro.GT_DSP_Normalizza.SampleRateNom);
    });

    // "PARIS " at 15 words a minute: 80 ms a unit, 960 samples a dot, 2880 a dash, keyed 700 Hz tone
    [Fact]
    public void MorseDecoderFollowsAKeyedToneAndKeepsDecoding() =>
        Run(Wav.Keyed(Rate, 10, "10111011101000101110001011101000101000101010000000", 0.08, (700, 12000)), () =>
    {
        // the decoder reads its code table beside the program, where Filter's build puts it
        System.IO.File.Copy(System.IO.Path.Combine(Device.Repo(), "001_Filter", "Morse_Codice.txt"),
                            System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Morse_Codice.txt"), true);
        Priv.Menu(_form, "menuStrumentiMorse");
        var morse = Application.OpenForms.OfType<FrmMorse>().Single();
        Assert.True(Device.Pump(() => Cycles > 150, 40));
        Assert.InRange(Morse_Digit.NumMinSampleLinea, 961, 2879);   // the line between dots and dashes
        Assert.False(morse.IsDisposed);
    });
}
