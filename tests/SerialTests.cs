using Xunit;

/// <summary>Each program reads its instrument through its own FrmMain, the SerialPort stand-in and the
/// device stand-in on a pseudo-terminal.</summary>
public class SerialTests
{
    [Fact]
    public void MisureAvwShowsTheMeterReadings()
    {
        using (var device = new Device("powermeter.py", "COM4"))
        using (var form = new MisureAVW.FrmMain())
        {
            form.Show();
            Assert.True(Device.Pump(() => Device.Text(form, "TxtDati").Contains("227,500"), 15), Device.Text(form, "TxtDati"));
            device.Dispose();   // the instrument stops before the window goes
        }
    }

    [Fact]
    public void MisureFa2ShowsTheCounterFrequency()
    {
        using (var device = new Device("counter.py", "COM4"))
        using (var form = new MisureFA2.FrmMain())
        {
            form.Show();
            Assert.True(Device.Pump(() => Device.Text(form, "TxtDati").Contains("10.000.000,0"), 15), Device.Text(form, "TxtDati"));
            device.Dispose();   // the instrument stops before the window goes
        }
    }

    [Fact]
    public void MisureGpsShowsPositionAndSatellites()
    {
        using (var device = new Device("gps.py", "COM5"))
        using (var form = new MisureGps.FrmMain())
        {
            form.Show();
            Assert.True(Device.Pump(() => Device.Text(form, "txtDati").Contains("45,502") && Device.Text(form, "txtDati").Contains("PRN 28"), 15), Device.Text(form, "txtDati"));
            device.Dispose();   // the instrument stops before the window goes
        }
    }
}
