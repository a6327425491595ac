using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

/// <summary>Each program reads its instrument through its own FrmMain, the SerialPort stand-in and the
/// device stand-in on a pseudo-terminal.</summary>
public class SerialTests
{
    static void ShowsReadings(string script, string port, Func<Form> start, string view, string[] expected, Action<Form> then = null)
    {
        using (var device = new Device(script, port))
        using (var form = start())
        {
            form.Show();
            Assert.True(Device.Pump(() => expected.All(Device.Text(form, view).Contains), 15), Device.Text(form, view));
            then?.Invoke(form);
            device.Dispose();   // the instrument stops before the window goes
        }
    }

    [Fact]
    public void MisureAvwShowsTheMeterReadings() => ShowsReadings("powermeter.py", "COM4", () => new MisureAVW.FrmMain(), "TxtDati", new[] { "227,500" });

    [Fact]
    public void MisureFa2ShowsTheCounterFrequency() => ShowsReadings("counter.py", "COM4", () => new MisureFA2.FrmMain(), "TxtDati", new[] { "10.000.000,0" });

    /// <summary>Seconds from the fix on 004's sheet to now: the receiver stamps each fix with the second it sends
    /// it in, and the sheet shows the last complete fix, so while the program keeps up this is under 2.</summary>
    static double SheetLag(Form form)
    {
        var ora = TimeSpan.ParseExact(Regex.Match(Device.Text(form, "txtDati"), @"Ora UTC\s+(\S+)").Groups[1].Value, @"hh\.mm\.ss", null);
        double lag = (DateTime.UtcNow.TimeOfDay - ora).TotalSeconds;
        return lag < 0 ? lag + 86400 : lag;
    }

    /// <summary>Event mode, the default once the options file is gone.</summary>
    [Fact]
    public void MisureGpsKeepsUpWithTheReceiverAndAfterAReset() => ShowsReadings("gps.py", "COM5", () => { Priv.ForgetOptions(); return new MisureGps.FrmMain(); }, "txtDati", new[] { "45,50", "PRN 28" }, form =>
    {
        Device.Pump(() => false, 5);
        Assert.True(SheetLag(form) < 3, Device.Text(form, "txtDati"));
        Priv.Menu(form, "menuStrumentiResetCompleto");
        Assert.True(Device.Pump(() => SheetLag(form) < 3 && Device.Text(form, "txtDati").Contains("45,50"), 5), Device.Text(form, "txtDati"));
    });
}
