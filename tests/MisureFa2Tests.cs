using System;
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using Xunit;

public class MisureFa2Tests
{
    [Fact]
    public void AllanDeviationOfAlternatingReadingsIsSqrt2TimesTheStep()
    {
        // 10 MHz counter, one reading a second, alternating +-0.01 Hz: sigma(1 s) = sqrt(2) * 0.01 / 1e7
        var tab = new DatiMis[64];
        for (int i = 0; i < tab.Length; i++)
        {
            tab[i].Freq = 10000000 + (i % 2 == 0 ? 0.01 : -0.01);
            tab[i].TimeDaUR = i;
        }
        double[] dev = MisureFa2_Estrai.RendiTabDevAllan(tab.Length - 1, tab, 10000000, out double xMin, out double xMax);
        Assert.Equal(0, xMin, 6);
        Assert.Equal(Math.Log10(Math.Sqrt(2) * 0.01 / 1e7 * 1e9), dev[0], 3);
    }
}
