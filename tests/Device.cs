using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
    readonly string _folder;

    /// <summary>A second device (same folder) is given the first.</summary>
    public Device(string script, string port, string args = "", Device beside = null)
    {
        string folder = _folder = beside?._folder ?? Path.Combine(Path.GetTempPath(), "gt-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        _process = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(Repo(), "stubs", "devices", script)} {port} {args}")
            { WorkingDirectory = folder, UseShellExecute = false });
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(folder, port)); i++) { Thread.Sleep(100); }
        Environment.CurrentDirectory = folder;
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

/// <summary>Reaches a form's private handlers and fields the way its own events do.</summary>
static class Priv
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static object Call(object target, string method, params object[] args)
    {
        var type = target as Type ?? target.GetType();
        try { return type.GetMethod(method, All).Invoke(target is Type ? null : target, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public static T Get<T>(object target, string field)
    {
        var type = target as Type ?? target.GetType();
        return (T)type.GetField(field, All).GetValue(target is Type ? null : target);
    }

    /// <summary>Clicks the menu item as the user does (its shortcut runs the same handler).</summary>
    public static void Menu(Form form, string item) => Get<ToolStripMenuItem>(form, item).PerformClick();

    /// <summary>Runs the action and answers each dialog it opens (MessageBox, InputBox) with OK, typing the
    /// answer if one is given, once the milliseconds have passed.</summary>
    public static void AcceptDialogs(Action act, string answer = null, int afterMs = 200)
    {
        using (var timer = new System.Windows.Forms.Timer { Interval = afterMs })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.Modal))
                {
                    if (answer != null) foreach (TextBox t in f.Controls.OfType<TextBox>()) t.Text = answer;
                    (f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK") ?? f.AcceptButton as Button)?.PerformClick();
                }
            };
            timer.Start();
            act();
        }
    }

    /// <summary>The options files the programs keep beside the running executable (here the test host).</summary>
    public static void ForgetOptions()
    {
        string exe = Application.ExecutablePath;
        foreach (string f in Directory.GetFiles(Path.GetDirectoryName(exe), Path.GetFileNameWithoutExtension(exe) + "_*.cfg")) { File.Delete(f); }
    }

    /// <summary>Runs a test on a thread of its own, as a new start of the program: Filter's Load names its thread,
    /// which can be done once a thread.</summary>
    public static void OnOwnThread(Action test)
    {
        Exception failure = null;
        var t = new Thread(() => { try { test(); } catch (Exception e) { failure = e; } });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        if (failure != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw(); }
    }

    /// <summary>Starts a sound program (on a thread of its own) with the WAV files as its sound card, runs the
    /// test, then closes the audio as the program does on exit.</summary>
    public static void RunSound(string wavIn, string wavOut, Func<Form> start, Action test) => OnOwnThread(() =>
    {
        Environment.SetEnvironmentVariable("WINMM_WAVEIN", wavIn);
        Environment.SetEnvironmentVariable("WINMM_WAVEOUT", wavOut);
        Form form = start();
        form.Show();
        try { test(); }
        finally
        {
            Call(form, "W03_ChiudiAudioWinMM");
            CloseOthers(form);
            form.Dispose();
        }
    });

    public static void CloseOthers(Form keep)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f != keep) { f.Dispose(); }
    }
}
