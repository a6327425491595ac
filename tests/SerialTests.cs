using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>Each program reads its instrument through its own FrmMain, the SerialPort stand-in and the
/// device stand-in on a pseudo-terminal.</summary>
public class SerialTests
{
    static void ShowsReadings(string script, string port, Func<Form> start, string view, params string[] expected)
    {
        using (var device = new Device(script, port))
        using (var form = start())
        {
            form.Show();
            Assert.True(Device.Pump(() => expected.All(Device.Text(form, view).Contains), 15), Device.Text(form, view));
            device.Dispose();   // the instrument stops before the window goes
        }
    }

    [Fact]
    public void MisureAvwShowsTheMeterReadings() => ShowsReadings("powermeter.py", "COM4", () => new MisureAVW.FrmMain(), "TxtDati", "227,500");

    [Fact]
    public void MisureFa2ShowsTheCounterFrequency() => ShowsReadings("counter.py", "COM4", () => new MisureFA2.FrmMain(), "TxtDati", "10.000.000,0");

    [Fact]
    public void MisureGpsShowsPositionAndSatellites() => ShowsReadings("gps.py", "COM5", () => new MisureGps.FrmMain(), "txtDati", "45,502", "PRN 28");
}
