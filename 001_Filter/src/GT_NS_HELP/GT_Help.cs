/*
 * Shows the program's help text: reads a text file named after the executable and opens it in a
 * maximized text form. MostraHelp is the entry point, and both A_RendiTestoHelp and the form get
 * the file path from W01_RendiNomeFileHelp.
 */
using System;
using System.Text;
using System.IO;

namespace GT_NS_HELP
{
    #region "CLASSE PER GESTIONE HELP"
    /// <summary>
    /// CLASSE PER GESTIONE HELP
    /// </summary>
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    class GT_Help
    {
        const string CRLF = "\r\n";
        //
        public void MostraHelp()
        {
            string wTestoHelp;
            wTestoHelp = A_RendiTestoHelp();

            // The form gets the same path the text was read from, even when that file is missing.
            GT_NS_FRMTESTO.GT_Frm_Testo wFrmHelp = new GT_NS_FRMTESTO.GT_Frm_Testo
            {
                ReadOnly = false,
                NomeFileSalva = W01_RendiNomeFileHelp(),
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                Testo = wTestoHelp,
                Titolo = "HELP di " + System.Windows.Forms.Application.ProductName,
                WindowState = System.Windows.Forms.FormWindowState.Maximized
            };

            wFrmHelp.Show();
        }
        //
        private string A_RendiTestoHelp()
        {
            // For an executable Filter.exe, the path is Filter_HELP.txt in the same folder.
            string wNomeFile = W01_RendiNomeFileHelp();
            // A missing file gives a warning text instead of an exception, and the form still
            // opens to show it.
            if (!File.Exists(wNomeFile))
            {
                return "*** ATTENZIONE *** IL FILE " + CRLF + wNomeFile + CRLF + "NON ESISTE";
            }

            // Encoding.Default is used unless a byte order mark at the start of the file says
            // otherwise. The last argument sets a 32 KB buffer.
            StreamReader wFile = new StreamReader(wNomeFile, Encoding.Default, true, 32 * 1024);
            string wTesto;

            wTesto = wFile.ReadToEnd();

            wFile.Close();
            wFile.Dispose();

            return wTesto;

        }
        //
        private string W01_RendiNomeFileHelp()
        {
            // Replaces only the extension of the executable path, whatever its case.
            return Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, null) + "_HELP.txt";
        }
    }
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    #endregion "CLASSE PER GESTIONE HELP"
}
