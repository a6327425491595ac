/*
 * Holds the program's settings in memory and saves them to a text file beside the executable. The
 * constructor loads that file if it exists, and ScriviOpzioniSuFile writes it back. Reading and
 * writing use one fixed line order. Each value sits in the first 25 characters of its line and is
 * followed by a label that is only for people reading the file. Loaded values go through the same
 * property setters as code does, so a value the setters reject leaves the field's default in
 * place.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Scounter_CS
{
    /// <summary>
    /// One instance per options set: building it reads the file at once, and nothing is saved until
    /// ScriviOpzioniSuFile is called.
    /// </summary>
    public class SC_Opzioni
    {
        /// <summary>
        /// Stays 0.0 unless the file or caller sets a value in the range the setter accepts.
        /// </summary>
        private double MOD_FattCalibrAmpInDb;
        private int MOD_NumBit = 16;
        private int MOD_NumDeviceInp;
        private int MOD_NumDeviceOut;
        private int MOD_SRPerWindows = 48000;
        private double MOD_MaxValOK;
        private double MOD_MinValOK;
        private bool MOD_MostraFFTMax;
        private bool MOD_MostraFFTMedia = true;
        private bool MOD_MostraFFTMin;
        private bool MOD_MostraFFTNoMedia;
        private bool MOD_MostraToolTip;
        private bool MOD_MostraTuttiDatiStorici;
        private bool MOD_AudioOutputON;
        private JALROBEX.EnumDatoVoluto MOD_DatoInGrafCont = JALROBEX.EnumDatoVoluto.TabStDutFreq;
        /// <summary>
        /// Starts at 1, one of the five powers of two the setter allows.
        /// </summary>
        private int MOD_DecimOgni = 1;
        private double MOD_SinadMinErrRF;
        private bool MOD_ZAsyncMeglioFalse;

        /// <summary>
        /// Loading runs in the constructor, so every new instance reflects the file as it is at
        /// that moment.
        /// </summary>
        public SC_Opzioni()
        {
            // Costruttore

            W07_LeggiOpzioniDaFile();
        }

        public bool AudioOutputON
        {
            get { return MOD_AudioOutputON; }
            set { MOD_AudioOutputON = value; }
        }

        public JALROBEX.EnumDatoVoluto DatoInGrafCont
        {
            get { return MOD_DatoInGrafCont; }
            set { MOD_DatoInGrafCont = value; }
        }

        /// <summary>
        /// Unlisted values return without changing anything: setting 3 keeps the previous value,
        /// for example 1.
        /// </summary>
        public int DecimOgni
        {
            get { return MOD_DecimOgni; }
            set
            {
                switch (value)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 8:
                    case 16:
                        {
                            MOD_DecimOgni = value;
                            break;
                        }

                    default:
                        {
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Only values from -80 to 80 inclusive are stored; 80.5 or NaN fails the guard and is
        /// dropped without error.
        /// </summary>
        public double FattCalibrAmpInDb
        {
            get { return MOD_FattCalibrAmpInDb; }
            set
            {
                switch (value)
                {
                    case var case1 when -80.0d <= case1 && case1 <= 80.0d:
                        {
                            MOD_FattCalibrAmpInDb = value;
                            break;
                        }
                }
            }
        }

        public double MaxValOK
        {
            get { return MOD_MaxValOK; }
            set { MOD_MaxValOK = value; }
        }

        public double MinValOK
        {
            get { return MOD_MinValOK; }
            set { MOD_MinValOK = value; }
        }

        public bool MostraFFTMax
        {
            get { return MOD_MostraFFTMax; }
            set { MOD_MostraFFTMax = value; }
        }

        public bool MostraFFTMedia
        {
            get { return MOD_MostraFFTMedia; }
            set { MOD_MostraFFTMedia = value; }
        }

        public bool MostraFFTMin
        {
            get { return MOD_MostraFFTMin; }
            set { MOD_MostraFFTMin = value; }
        }

        public bool MostraFFTNoMedia
        {
            get { return MOD_MostraFFTNoMedia; }
            set { MOD_MostraFFTNoMedia = value; }
        }

        public bool MostraToolTip
        {
            get { return MOD_MostraToolTip; }
            set { MOD_MostraToolTip = value; }
        }

        public bool MostraTuttiDatiStorici
        {
            get { return MOD_MostraTuttiDatiStorici; }
            set { MOD_MostraTuttiDatiStorici = value; }
        }

        /// <summary>
        /// Accepts only 8, 16 or 24; any other width keeps the current value, which starts at 16.
        /// </summary>
        public int NumBit
        {
            get { return MOD_NumBit; }
            set
            {
                switch (value)
                {
                    case 8:
                    case 16:
                    case 24:
                        {
                            MOD_NumBit = value;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Accepts -1 through 5 inclusive; 6 or -2 is ignored.
        /// </summary>
        public int NumDeviceInp
        {
            get { return MOD_NumDeviceInp; }
            set
            {
                switch (value)
                {
                    case var case1 when -1 <= case1 && case1 <= 5:
                        {
                            MOD_NumDeviceInp = value;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Same -1 to 5 range as NumDeviceInp, checked separately.
        /// </summary>
        public int NumDeviceOut
        {
            get { return MOD_NumDeviceOut; }
            set
            {
                switch (value)
                {
                    case var case1 when -1 <= case1 && case1 <= 5:
                        {
                            MOD_NumDeviceOut = value;
                            break;
                        }
                }
            }
        }

        public double SinadMinErrRF
        {
            get { return MOD_SinadMinErrRF; }
            set { MOD_SinadMinErrRF = value; }
        }

        /// <summary>
        /// Accepts only the eleven listed rates; 44000, for example, keeps the current value, which
        /// starts at 48000.
        /// </summary>
        public int SRPerWindows
        {
            get { return MOD_SRPerWindows; }
            set
            {
                switch (value)
                {
                    case 6000:
                    case 8000:
                    case 11025:
                    case 12000:
                    case 16000:
                    case 22050:
                    case 24000:
                    case 32000:
                    case 44100:
                    case 48000:
                    case 96000:
                        {
                            MOD_SRPerWindows = value;
                            break;
                        }
                }
            }
        }

        public bool ZAsyncMeglioFalse
        {
            get { return MOD_ZAsyncMeglioFalse; }
            set { MOD_ZAsyncMeglioFalse = value; }
        }

        // Metodi pubblici

        public void ScriviOpzioniSuFile()
        {
            // This public entry only forwards to the private writer, which shares the file name
            // builder with the loader.
            W08_ScriviOpzioniSuFile();
        }

        // Metodi privati

        private void W07_LeggiOpzioniDaFile()
        {
            string NomeFile;
            StreamReader Reader;
            string Riga;
            NomeFile = W07A_W08A_RendiNomeFileOpzioni();
            // Without a file the fields keep their initializers, such as NumBit 16 and
            // SRPerWindows 48000.
            if (!System.IO.File.Exists(NomeFile))
            {
                return;
            }

            // leggi valori vari da file

            Reader = new StreamReader(NomeFile, Encoding.ASCII);
            // The reads must stay in the same order as the WriteLine calls in
            // W08_ScriviOpzioniSuFile, because each line is matched by position and never by its
            // label.
            try
            {
            // Substring(0, 25) keeps the padded value and cuts off the label; the parsers accept
            // the trailing spaces left by the padding.
            Riga = Reader.ReadLine();
            AudioOutputON = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            // The value is read as a 16-bit integer, matching the short cast used when writing,
            // and then cast to the enum.
            DatoInGrafCont = (JALROBEX.EnumDatoVoluto)Convert.ToInt16(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            // Going through the property means a file value such as 5 is rejected by the setter
            // and the default 1 stays.
            DecimOgni = Convert.ToInt16(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            FattCalibrAmpInDb = Convert.ToDouble(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MaxValOK = Convert.ToDouble(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MinValOK = Convert.ToDouble(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraFFTMax = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraFFTMedia = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraFFTMin = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraFFTNoMedia = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraToolTip = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            MostraTuttiDatiStorici = Convert.ToBoolean(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            NumBit = Convert.ToInt32(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            NumDeviceInp = Convert.ToInt32(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            NumDeviceOut = Convert.ToInt32(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            SinadMinErrRF = Convert.ToDouble(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            SRPerWindows = Convert.ToInt32(Riga.Substring(0, 25));
            Riga = Reader.ReadLine();
            // If every line parses, this is the last of the eighteen values and any further lines
            // are ignored.
            ZAsyncMeglioFalse = Convert.ToBoolean(Riga.Substring(0, 25));
            }
            catch (Exception)
            {
                // A missing or short line leaves the values not read as they were, as a missing file does.
                Reader.Close();
                return;
            }
            Reader.Close();
            Reader.Dispose();
            return;
        }

        /// <summary>
        /// Used by both the loader and the writer, so both always refer to the same path.
        /// </summary>
        private string W07A_W08A_RendiNomeFileOpzioni()
        {
            // The file sits beside the executable, e.g. "C:\App\Scounter.exe" becomes
            // "C:\App\Scounter_SC_Opzioni.cfg".
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_SC_Opzioni.cfg";
        }

        /// <summary>
        /// No exception is caught here, so a failure to open or write the file reaches the caller.
        /// </summary>
        private void W08_ScriviOpzioniSuFile()
        {
            StreamWriter Writer;
            // Passing false replaces the file's content instead of appending to it.
            Writer = new StreamWriter(W07A_W08A_RendiNomeFileOpzioni(), false, Encoding.ASCII);
            // {0,-25} left-aligns the value in 25 characters, e.g. "True" followed by 21 spaces,
            // so the reader's Substring(0, 25) always has enough characters.
            Writer.WriteLine(string.Format("{0,-25} AudioOutputON", AudioOutputON));
            // The checked cast to short throws OverflowException for an enum value outside the
            // 16-bit range, which the loader's ToInt16 could not read back anyway.
            Writer.WriteLine(string.Format("{0,-25} DatoInGrafCont", checked((short)DatoInGrafCont)));
            Writer.WriteLine(string.Format("{0,-25} DecimOgni", DecimOgni));
            Writer.WriteLine(string.Format("{0,-25} FattCalibrAmpInDb", FattCalibrAmpInDb));
            Writer.WriteLine(string.Format("{0,-25} MaxValOK", MaxValOK));
            Writer.WriteLine(string.Format("{0,-25} MinValOK", MinValOK));
            Writer.WriteLine(string.Format("{0,-25} MostraFFTMax", MostraFFTMax));
            Writer.WriteLine(string.Format("{0,-25} MostraFFTMedia", MostraFFTMedia));
            // This writes the field directly and labels it with the field name, but the stored
            // value is the same one the MostraFFTMin property returns.
            Writer.WriteLine(string.Format("{0,-25} MOD_MostraFFTMin", MOD_MostraFFTMin));
            Writer.WriteLine(string.Format("{0,-25} MostraFFTNoMedia", MostraFFTNoMedia));
            Writer.WriteLine(string.Format("{0,-25} MostraToolTip", MostraToolTip));
            Writer.WriteLine(string.Format("{0,-25} MostraTuttiDatiStorici", MostraTuttiDatiStorici));
            Writer.WriteLine(string.Format("{0,-25} NumBit", NumBit));
            Writer.WriteLine(string.Format("{0,-25} NumDeviceInp", NumDeviceInp));
            Writer.WriteLine(string.Format("{0,-25} NumDeviceOut", NumDeviceOut));
            Writer.WriteLine(string.Format("{0,-25} SinadMinErrRF", SinadMinErrRF));
            Writer.WriteLine(string.Format("{0,-25} SRPerWindows", SRPerWindows));
            Writer.WriteLine(string.Format("{0,-25} ZAsyncMeglioFalse", ZAsyncMeglioFalse));
            // Close flushes the buffered lines to disk, so the file is complete only after this
            // call.
            Writer.Close();
            Writer.Dispose();
        }
    }
}
