/*
 * Shows the program's help text in a maximized, centred text window. One window object is reused,
 * and a new one is created once the old one has been disposed. MostraHelp reads the text through
 * A_RendiTestoHelp, which returns a warning when the file is missing, and sets the window's save
 * name to the same path.
 */
using System;
using System.Text;

using GT_NS_FRMTESTO;
using System.Windows.Forms;
using System.IO;

// 2016-02-10

namespace GT_NS_HELP
{
    class GT_Help
    {
        // VSN dichiarazioni
        GT_Frm_Testo MOD_FrmTesto = new GT_NS_FRMTESTO.GT_Frm_Testo();
        const string CRLF = "\r\n";
        public bool SonoChiuso
        {
            // Becomes true after ChiudiHelp, and also when the user closes the window, because
            // WinForms disposes a form shown with Show when it closes.
            get { return MOD_FrmTesto.IsDisposed; }
        }
        public void ChiudiHelp()
        {
            MOD_FrmTesto.Close();
            MOD_FrmTesto.Dispose();
        }
        public void MostraHelp()
        {
            string inp_TestoHelp = A_RendiTestoHelp();

            // A disposed form cannot be shown again, so a new one replaces it here.
            if (MOD_FrmTesto.IsDisposed == true)
            {
                MOD_FrmTesto = new GT_Frm_Testo();
            }

            MOD_FrmTesto.ReadOnly = false;
            MOD_FrmTesto.NomeFileSalva = W01_RendiNomeFileHelp();
            MOD_FrmTesto.StartPosition = FormStartPosition.CenterScreen;
            MOD_FrmTesto.Testo = inp_TestoHelp;
            MOD_FrmTesto.Titolo = "HELP di " + Application.ProductName;
            MOD_FrmTesto.WindowState = FormWindowState.Maximized;
            MOD_FrmTesto.Show();
        }
        string A_RendiTestoHelp()
        {
            string C_NomeCompletoHelpFile = W01_RendiNomeFileHelp();
            // A missing file yields a warning text rather than an exception, so the help window
            // still opens.
            if (File.Exists(C_NomeCompletoHelpFile) == false)
            {
                return "*** ATTENZIONE *** IL FILE " + CRLF
                    + C_NomeCompletoHelpFile + CRLF
                    + "NON ESISTE";
            }

            StreamReader MOD_File = new StreamReader(C_NomeCompletoHelpFile, System.Text.Encoding.Default, true, 32 * 1024);
            string C_Testo;
            C_Testo = MOD_File.ReadToEnd();
            MOD_File.Close();
            MOD_File.Dispose();

            return C_Testo;
        }
        string W01_RendiNomeFileHelp()
        {
            // The help file sits next to the executable, e.g. App.exe becomes App_HELP.txt.
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_HELP.txt";
        }
    }
}
