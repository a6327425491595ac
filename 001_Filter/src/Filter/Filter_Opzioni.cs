/*
 * Keeps the sound-device options: input and output device numbers, sample rate and an async flag.
 * It stores them in a text file next to the executable. The constructor reads that file, if it
 * exists, through the property setters, so any value out of range is ignored and the field default
 * stays. ScriviOpzioniSuFile writes the current values back in the same line order, each value
 * left-aligned in a 25-character field followed by a label. The reader keeps only those first 25
 * characters.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JALROBEX;

namespace Filter
{
    public class Filter_Opzioni
    {
        //      opzioni dell'applicazione verso la device sound

        private int MOD_NumDeviceInp;
        private int MOD_NumDeviceOut;
        /// <summary>
        /// 12000 stays when there is no file or when the file holds a rate not in the accepted
        /// list.
        /// </summary>
        private int MOD_SRPerWindows = 12000;
        private bool MOD_ZAsyncMeglioFalse;

        //
        // Opzioni Fisse di Programma
        public Filter_Opzioni()
        {
            // DATI DA ULTIMA SESSIONE PRECEDENTE
            //
            W07_LeggiOpzioniDaFile();
        }

        //=====================================================
        // MEMBRI PUBBLICI
        //=====================================================
        //
        //
        public int NumDeviceInp
        {
            //************
            //* Numero Device
            //************
            get { return MOD_NumDeviceInp; }
            set
            {
                // Only -1 to 5 are accepted; any other value is dropped with no error and the old
                // value stays.
                if (value >= -1 && value <= 5)
                {
                    MOD_NumDeviceInp = value;
                }
            }
        }
        public int NumDeviceOut
        {
            //************
            //* Numero Device
            //************
            get { return MOD_NumDeviceOut; }
            set
            {
                // Same range rule as NumDeviceInp.
                if (value >= -1 && value <= 5)
                {
                    MOD_NumDeviceOut = value;
                }
            }
        }
        public int SRPerWindows
        {
            //************
            //* Frequenza di campionamento per Windows
            //************
            get
            {
                return MOD_SRPerWindows;
            }
            set
            {
                // Only the listed rates are stored; 96000 or 44000, for example, leave the current
                // value unchanged with no error.
                switch (value)
                {
                    case 8000:
                    case 11025:
                    case 12000:
                    case 16000:
                    case 22050:
                    case 24000:
                    case 32000:
                    case 44100:
                    case 48000:
                        MOD_SRPerWindows = value;
                        break;
                    default:
                        break;
                }
            }
        }
        public bool ZAsyncMeglioFalse
        {
            //************
            //* dice se è meglio usare Async a False:
            //*     serve per gestione bachi di windows
            //************
            get
            {
                return MOD_ZAsyncMeglioFalse;
            }
            set
            {
                MOD_ZAsyncMeglioFalse = value;
            }
        }

        public void ScriviOpzioniSuFile()
        {
            // Nothing in the class saves on its own; changes are kept only when this is called.
            W08_ScriviOpzioniSuFile();
        }

        private void W07_LeggiOpzioniDaFile()
        {
            string NomeTutti = W07A_W08A_RendiNomeFileOpzioni();
            //
            if (!File.Exists(NomeTutti))
            {
                return;
            }
            //
            StreamReader MyStream;
            string MyStringa;
            //
            MyStream = new StreamReader(NomeTutti, Encoding.ASCII);
            try
            {
            MyStringa = MyStream.ReadLine();
            // Substring(0, 25) cuts off the label; Convert.ToInt32 accepts the padding spaces, so
            // "-1" padded to 25 characters reads as -1.
            NumDeviceInp = Convert.ToInt32(MyStringa.Substring(0, 25));
            //
            MyStringa = MyStream.ReadLine();
            NumDeviceOut = Convert.ToInt32(MyStringa.Substring(0, 25));
            //
            MyStringa = MyStream.ReadLine();
            // An unlisted rate in the file goes through the setter and is dropped, leaving the
            // current value.
            SRPerWindows = Convert.ToInt32(MyStringa.Substring(0, 25));
            //
            MyStringa = MyStream.ReadLine();
            // bool.ToString wrote True or False, which Convert.ToBoolean reads back after trimming
            // the padding.
            ZAsyncMeglioFalse = Convert.ToBoolean(MyStringa.Substring(0, 25));
            }
            catch (Exception)
            {
                // A missing or short line leaves the values not read as they were, as a missing file does.
                MyStream.Close();
                return;
            }
            //
            MyStream.Close();
            MyStream.Dispose();
        }

        private string W07A_W08A_RendiNomeFileOpzioni()
        {
            string MioNomeDir = Application.ExecutablePath;
            string NomeFile = "_Opzioni.cfg";
            // Same naming rule as the PNG: the extension of the executable path becomes "_Opzioni.cfg".
            string NomeTutti = Path.ChangeExtension(MioNomeDir, null) + NomeFile;
            //
            return NomeTutti;
        }

        private void W08_ScriviOpzioniSuFile()
        {
            string NomeTutti = W07A_W08A_RendiNomeFileOpzioni();
            //
            StreamWriter MyStream;
            // false means no append: the whole file is rewritten on every save.
            MyStream = new StreamWriter(NomeTutti, false, Encoding.ASCII);
            // {0,-25} pads the value to the 25 characters the reader cuts. Both device lines carry
            // the label NumDevice, so only their position tells input from output.
            MyStream.WriteLine(string.Format("{0,-25} NumDevice", NumDeviceInp.ToString()));
            MyStream.WriteLine(string.Format("{0,-25} NumDevice", NumDeviceOut.ToString()));
            MyStream.WriteLine(string.Format("{0,-25} SRPerWindows", SRPerWindows.ToString()));
            MyStream.WriteLine(string.Format("{0,-25} ZAsyncMeglioFalse", ZAsyncMeglioFalse.ToString()));
            //
            MyStream.Close();
            MyStream.Dispose();
        }
    }
}
