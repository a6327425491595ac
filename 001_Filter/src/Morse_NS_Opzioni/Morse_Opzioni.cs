/*
 * Holds the Morse transmit and receive settings, loads them from a text file beside the executable
 * when constructed, and can write them back. Every setter silently ignores values outside its
 * range, keeping the previous one, and the two weights are kept so that PesoSpazio is never below
 * PesoLinea. Loading falls back to the defaults when the file is missing or a line cannot be read.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace Morse_NS_Opzioni
{

    public class Morse_Opzioni
    {
        double MOD_FrequenzaTX   = 600;
        double MOD_LevTrans      = 0.20;
        double MOD_PesoLinea     = 3;
        double MOD_PesoSpazio    = 5;
        double MOD_VelocitaCarMin = 50;   // caratteri minuto


        public Morse_Opzioni() 
        {
            W07_LeggiOpzioniDaFile();    // attenzione: chiama W06
        }

        // *****************************************************************
        // I/O delle Opzioni
        // *****************************************************************
        public double FrequenzaTX
        {
            get { return MOD_FrequenzaTX; }
            set
            {  if (value >= 400  &&  value <= 1500)
               {  MOD_FrequenzaTX = value; }
            }
        }

        public double LevTrans
        {
            get { return MOD_LevTrans; }
            set
            {
                if (value >= 0.025  &&  value <= 0.50)
                    MOD_LevTrans = value;
            }
        }

        public double PesoLinea
        {
            get { return MOD_PesoLinea; }
            set
            {
                if (value >= 1.50  &&  value <= 5)
                    MOD_PesoLinea = value;
                // Raising PesoLinea above PesoSpazio pulls PesoSpazio up: with PesoSpazio 3,
                // setting 4.5 leaves both at 4.5.
                if (PesoLinea > PesoSpazio)
                     PesoSpazio = PesoLinea;
            }
        }

        public double PesoSpazio
        {
            get { return MOD_PesoSpazio; }
            set
            {
                if (value >= 1.50 && value <= 5)
                    MOD_PesoSpazio = value;
                // A value below PesoLinea is raised to it: with PesoLinea 3, setting 2 first
                // stores 2, then the nested set stores 3, which ends the recursion.
                if (PesoSpazio < PesoLinea)
                     PesoSpazio = PesoLinea;
            }
        }

        public double VelocitaCarMin
        {
            get { return MOD_VelocitaCarMin; }
            set
            {
                if (value >= 10  &&  value <= 300)
                    MOD_VelocitaCarMin = value;
            }
        }

        // ************************************************
        public void MettiOpzioniDiDefault()
        {
            W06_MettiOpzioniDiDefault();
        }

        // ************************************************
        public void ScriviOpzioniSuFile()
        {
            W08_ScriviOpzioniSuFile();
        }

        // *****************************************************************
        void W06_MettiOpzioniDiDefault()
        {
            // LevTrans is not among the defaults and keeps its current value.
            FrequenzaTX    = 600;
            PesoLinea      = 3;
            PesoSpazio     = 5;
            VelocitaCarMin = 50;
        }

        // ************************************************
        void W07_LeggiOpzioniDaFile()
        {
            string wk_NomeFile = W07A_W08A_RendiNomeFileOpzioni();
            if (!File.Exists(wk_NomeFile))
            {  W06_MettiOpzioniDiDefault();  return;  }

            // A missing line, a line under 25 characters or an unparsable number lands in the
            // catch: the four defaults are applied, while a LevTrans already read is kept.
            StreamReader wk_FIn = new StreamReader(wk_NomeFile, Encoding.ASCII);
            try
            {
            // Lines are read in the order W08_ScriviOpzioniSuFile writes them, and the first 25
            // characters of each are parsed in the current culture; values pass through the
            // setters, so out-of-range ones are ignored.
            string wk_Riga = wk_FIn.ReadLine();
            FrequenzaTX    = Convert.ToDouble(wk_Riga.Substring(0, 25));

            wk_Riga = wk_FIn.ReadLine();
            LevTrans       = Convert.ToDouble(wk_Riga.Substring(0, 25));

            wk_Riga = wk_FIn.ReadLine();
            PesoLinea      = Convert.ToDouble(wk_Riga.Substring(0, 25));

            wk_Riga = wk_FIn.ReadLine();
            PesoSpazio     = Convert.ToDouble(wk_Riga.Substring(0, 25));

            wk_Riga = wk_FIn.ReadLine();
            VelocitaCarMin = Convert.ToDouble(wk_Riga.Substring(0, 25));

            }
            catch (Exception)
            {  W06_MettiOpzioniDiDefault();  }
            finally
            {  wk_FIn.Close();  wk_FIn.Dispose();  }
        }

        // **********************************************************
        string W07A_W08A_RendiNomeFileOpzioni()
        {
            // The settings file sits beside the executable, named after it with
            // "_Morse_Opzioni.cfg" in place of its extension.
            string out_NomeFile = Path.ChangeExtension(Application.ExecutablePath, null) + "_Morse_Opzioni.cfg";
            return out_NomeFile;
        }

        // ************************************************
        void W08_ScriviOpzioniSuFile()
        {
            string wk_NomeFile = W07A_W08A_RendiNomeFileOpzioni();
            StreamWriter wk_FOut = new StreamWriter(wk_NomeFile, false, Encoding.ASCII);

            // Each value is left-aligned in a 25-character field followed by its name, the layout
            // the reader expects; the file is overwritten.
            wk_FOut.WriteLine(String.Format("{0,-25} FrequenzaTX",    FrequenzaTX   .ToString() ));
            wk_FOut.WriteLine(String.Format("{0,-25} LevTrans",       LevTrans      .ToString() ));
            wk_FOut.WriteLine(String.Format("{0,-25} PesoLinea",      PesoLinea     .ToString() ));
            wk_FOut.WriteLine(String.Format("{0,-25} PesoSpazio",     PesoSpazio    .ToString() ));
            wk_FOut.WriteLine(String.Format("{0,-25} VelocitaCarMin", VelocitaCarMin.ToString() ));

            wk_FOut.Close();  wk_FOut.Dispose();
           }

    }       // FINE classe Morse_Opzioni

}       // FINE namespace
