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
            string W05;
            W05 = A_RendiTestoHelp();

            GT_NS_FRMTESTO.GT_Frm_Testo W06 = new GT_NS_FRMTESTO.GT_Frm_Testo
            {
                ReadOnly = false,
                NomeFileSalva = W01_RendiNomeFileHelp(),
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                Testo = W05,
                Titolo = "HELP di " + System.Windows.Forms.Application.ProductName,
                WindowState = System.Windows.Forms.FormWindowState.Maximized
            };

            W06.Show();
        }
        //
        private string A_RendiTestoHelp()
        {
            string W03 = W01_RendiNomeFileHelp();
            if (!File.Exists(W03))
            {
                // A missing file is reported as help text instead of an exception.
                return "*** ATTENZIONE *** IL FILE " + CRLF + W03 + CRLF + "NON ESISTE";
            }

            // Encoding.Default with BOM detection, and a 32 KB buffer.
            StreamReader W02 = new StreamReader(W03, Encoding.Default, true, 32 * 1024);
            string W04;

            W04 = W02.ReadToEnd();

            W02.Close();
            W02.Dispose();

            return W04;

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
