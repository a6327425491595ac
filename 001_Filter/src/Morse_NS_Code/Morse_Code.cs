/*
 * Translates between plain characters and Morse code strings using two parallel tables loaded from
 * a text file beside the executable. Each public method loads the tables on its first call,
 * checking only the plain-character table for null, then hands both to a worker that does a linear
 * search. The two tables share indexes, so entry i of one matches entry i of the other. Single
 * lookups map one string either way, while the table forms turn a whole text into one Morse string
 * per character or join decoded characters back into text.
 */
using System.IO;
using System.Windows.Forms;
using System;
using System.Diagnostics;

namespace Morse_NS_Code
{

    static class Morse_Code
    {
        const string  CRLF = "\r\n"; 

        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
        //   METODI PUBBLICI DELLA CLASSE ( W = WORKER )
        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX

        // ****************************************
        public static string RendiChiaroDaMorse(string inp_Morse)
        {
            // If loading throws, the static tables stay null, because they are only assigned after
            // the file has been read, so the next call tries again.
            if (MOD_TabChiaro == null)  W01_CaricaTabDaFile(out MOD_TabChiaro, out MOD_TabMorse);
            return W02_RendiChiaroDaMorse(inp_Morse, MOD_TabChiaro, MOD_TabMorse);
        }

        // ****************************************
        public static string RendiMorseDaChiaro(string inp_Chiaro)
        {
            if (MOD_TabChiaro == null) W01_CaricaTabDaFile(out MOD_TabChiaro, out MOD_TabMorse);
            return W03_RendiMorseDaChiaro(inp_Chiaro, MOD_TabChiaro, MOD_TabMorse);
        }

        // ************************************
        public static string RendiTestoDaTabMorse(string[] inp_TabCharMorse)
        {
            if (MOD_TabChiaro == null)  W01_CaricaTabDaFile(out MOD_TabChiaro, out MOD_TabMorse); 
            return W04_RendiTestoDaTabMorse(inp_TabCharMorse, MOD_TabChiaro, MOD_TabMorse);
        }

        // ************************************
        public static string[] RendiTabMorseDaTesto(string inp_Testo)
        {
            if (MOD_TabChiaro == null) W01_CaricaTabDaFile(out MOD_TabChiaro, out MOD_TabMorse);
            return W05_RendiTabMorseDaTesto(inp_Testo, MOD_TabChiaro, MOD_TabMorse);
        }

        // ********************************
        static void W01_CaricaTabDaFile(out string[] out_TabChiaro, out string[] out_TabMorse)
        {
            // For a kept line such as "A .-", the plain entry is "A" and the code is ".-"; the
            // character at index 1 is skipped.
            string[] wk_TabLetta = W01A_RendiTabLettaDaFile();
            out_TabChiaro = new string[wk_TabLetta.Length];
            out_TabMorse = new string[wk_TabLetta.Length];

            for (int ii = 0; ii < wk_TabLetta.Length; ++ii)
            {
                out_TabChiaro[ii] = wk_TabLetta[ii].Substring(0, 1);
                out_TabMorse[ii] = wk_TabLetta[ii].Substring(2, wk_TabLetta[ii].Length - 2);
            }
        }        // FINE W01_CaricaTabDaFile

        // *********************
        static string[] W01A_RendiTabLettaDaFile()
        {
            string[] wk_TabLetta = File.ReadAllLines(W01A1_RendiNomeFileCodice());
            string[] wk_TabLetta2 = new string[wk_TabLetta.Length];

            // wk_Cont is the index of the last kept line, so it starts at -1 and the kept count is
            // wk_Cont + 1. Lines of two characters or fewer, such as blank lines, are dropped,
            // which leaves every kept line with at least one code character after index 1.
            int wk_Cont = -1;
            for (int ii = 0; ii < wk_TabLetta.Length; ++ii)
            {
                if (wk_TabLetta[ii].Length > 2)
                {
                    wk_Cont++;
                    wk_TabLetta2[wk_Cont] = wk_TabLetta[ii];
                }
            }

            string[] out_TabLetta = new string[wk_Cont + 1];
            Array.Copy(wk_TabLetta2, out_TabLetta, wk_Cont + 1);

            return out_TabLetta;
        }        // FINE W01A_RendiTabLettaDaFile

        // ****************************
        static string W01A1_RendiNomeFileCodice()
        {
            // The code file is looked up beside the executable, in the folder that holds the
            // executable file.
            string out_NomeFileCodice = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Morse_Codice.txt");

            // When the file is missing, Trace.Assert shows the message and the IOException then
            // aborts loading; the relative path built here only appears in the message.
            if (!File.Exists(out_NomeFileCodice))
            {
                out_NomeFileCodice = Path.GetFileName(out_NomeFileCodice);
                out_NomeFileCodice = "..\\..\\" + out_NomeFileCodice;
                string wk_Esito = "IL FILE " + out_NomeFileCodice + " NON ESISTE: È INDISPENSABILE ";
                wk_Esito += CRLF + CRLF + "RECUPERALO DAL FILE D'INSTALLAZIONE ";
                wk_Esito += CRLF + "E METTILO INSIEME ALL'ESEGUIBILE" + CRLF + CRLF;
                Trace.Assert(false, wk_Esito);
                throw new IOException(wk_Esito);
            }
            return out_NomeFileCodice;
        }        // FINE W01A1_RendiNomeFileCodice


        // *************************
        static string W02_RendiChiaroDaMorse(string inp_Morse, string[] inp_TabChiaro, string[] inp_TabMorse)
        {
            string out_Chiaro = "";

            // A single space maps to itself before any search, so word gaps pass through. A code
            // with no match gives an empty string, and with duplicate entries the first match
            // wins.
            if (inp_Morse == " ") return " ";

            for (int ii = 0; ii < inp_TabMorse.Length; ++ii)
            {
                if (inp_Morse == inp_TabMorse[ii])
                {
                    out_Chiaro = inp_TabChiaro[ii];
                    break;
                }
            }

            return out_Chiaro;
        }        // FINE W02_RendiChiaroDaMorse

        // *************************
        static string W03_RendiMorseDaChiaro(string inp_Chiaro, string[] inp_TabChiaro, string[] inp_TabMorse)
        {
            string out_Morse = "";
            // Same rules in the other direction; the comparison is an exact, case-sensitive string
            // match, so a character absent from the table gives an empty string.
            if (inp_Chiaro == " ") return " ";

            for (int ii = 0; ii < inp_TabChiaro.Length; ++ii)
            {
                if (inp_Chiaro == inp_TabChiaro[ii])
                {
                    out_Morse = inp_TabMorse[ii];
                    break;
                }
            }

            return out_Morse;
        }        // FINE W03_RendiMorseDaChiaro

        // ***********************
        static string W04_RendiTestoDaTabMorse(string[] inp_TabCharMorse,
                                               string[] inp_TabChiaro, string[] inp_TabMorse)
        {
            string out_Testo = "";

            // Unknown codes decode to an empty string and simply vanish from the joined text.
            for (int ii = 0; ii < inp_TabCharMorse.Length; ++ii)
            {
                out_Testo += W02_RendiChiaroDaMorse(inp_TabCharMorse[ii], inp_TabChiaro, inp_TabMorse);
            }

            return out_Testo;
        }        // FINE W04_RendiTestoDaTabMorse

        // *********************
        static string[] W05_RendiTabMorseDaTesto(string inp_StrChiaro, string[] inp_TabChiaro, string[] inp_TabMorse)
        {
            // One output entry per input character, in order; each character is looked up as a
            // one-character string.
            string[] out_Tab = new string[inp_StrChiaro.Length];

            for (int ii = 0; ii < inp_StrChiaro.Length; ++ii)
            {
                out_Tab[ii] = W03_RendiMorseDaChiaro(inp_StrChiaro[ii].ToString(), inp_TabChiaro, inp_TabMorse);
            }

            return out_Tab;
        }        // FINE W05_RendiTabMorseDaTesto

        // ************************
        static string[] MOD_TabChiaro;
        static string[] MOD_TabMorse;
    }        // FINE classe Morse_Code
}
