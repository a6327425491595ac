using System;
using System.IO;

/// <summary>WAV files the tests feed to the WinMM stand-in, and what the programs write back.</summary>
static class Wav
{
    /// <summary>A mono 16-bit file of the sum of the given tones (Hz, peak), keyed on and off by the pattern if any.</summary>
    public static string Tones(int rate, double seconds, params (double hz, double peak)[] tones) => Keyed(rate, seconds, null, 0, tones);

    public static string Keyed(int rate, double seconds, string onOff, double unitSeconds, params (double hz, double peak)[] tones)
    {
        string path = Path.Combine(Path.GetTempPath(), "gt-" + Guid.NewGuid().ToString("N") + ".wav");
        int n = (int)(rate * seconds);
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * n); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(2 * rate); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(2 * n);
            for (int i = 0; i < n; i++)
            {
                double v = 0;
                foreach (var t in tones) v += t.peak * Math.Sin(2 * Math.PI * t.hz * i / rate);
                if (onOff != null && onOff[(int)(i / (unitSeconds * rate)) % onOff.Length] != '1') v = 0;
                w.Write((short)v);
            }
        }
        return path;
    }

    /// <summary>The samples of a file the WinMM stand-in wrote (44-byte header).</summary>
    public static short[] Samples(string path)
    {
        byte[] b = File.ReadAllBytes(path);
        var s = new short[(b.Length - 44) / 2];
        Buffer.BlockCopy(b, 44, s, 0, 2 * s.Length);
        return s;
    }

    /// <summary>Amplitude of one frequency in the samples (Goertzel).</summary>
    public static double Level(short[] s, int from, int count, double hz, int rate)
    {
        double k = 2 * Math.Cos(2 * Math.PI * hz / rate), a = 0, b = 0;
        for (int i = from; i < from + count; i++) { double c = s[i] + k * a - b; b = a; a = c; }
        return Math.Sqrt(a * a + b * b - k * a * b) * 2 / count;
    }
}
