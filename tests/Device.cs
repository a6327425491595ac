using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

// The programs' forms share the message loop and the current folder: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>An instrument stand-in of stubs/devices on a pseudo-terminal linked in a new folder, which
/// becomes the current folder so that the program's SerialPort finds it by its port name.</summary>
sealed class Device : IDisposable
{
    readonly Process _process;
    public readonly string Folder;

    public Device(string script, string port, string args = "")
    {
        Folder = Path.Combine(Path.GetTempPath(), "gt-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        _process = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(Repo(), "stubs", "devices", script)} {port} {args}")
            { WorkingDirectory = Folder, UseShellExecute = false });
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(Folder, port)); i++) { Thread.Sleep(100); }
        Environment.CurrentDirectory = Folder;
    }

    public static string Repo([CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), ".."));

    /// <summary>Runs the message loop until the condition holds or the seconds pass.</summary>
    public static bool Pump(Func<bool> until, double seconds)
    {
        var clock = Stopwatch.StartNew();
        while (!until() && clock.Elapsed.TotalSeconds < seconds) { Application.DoEvents(); Thread.Sleep(20); }
        return until();
    }

    public static string Text(Form form, string control) => form.Controls.Find(control, true)[0].Text;

    public void Dispose()
    {
        try { _process.Kill(); } catch (InvalidOperationException) { }
        _process.WaitForExit();
    }
}
