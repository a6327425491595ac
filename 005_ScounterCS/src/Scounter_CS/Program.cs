/*
 * Starts the Windows Forms application with visual styles and GDI text rendering, then runs the
 * message loop on a new FrmMain until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Scounter_CS
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
