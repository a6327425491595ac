using System;
using System.Windows.Forms;

namespace Filter
{
    /// <summary>
    /// Entry point; it starts the main window FrmMain, not FrmMorse.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, which is why it comes before Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
