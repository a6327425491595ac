/*
 * Holds the DSP processing options and persists them in a text file beside the executable. The
 * constructor starts from the field defaults and overwrites them with values read from that file
 * when it exists. Every value read goes through its property setter, so range checks apply to file
 * contents as they do to code. Most numeric setters silently ignore out-of-range values and keep
 * the previous one. ScriviOpzioniSuFile writes one line per option in the fixed order that the
 * reader expects.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ZENVELIA;
using System.Text;

namespace JALROBEX
{
    //*======================================================================

    // Opzioni di elaborazione del DSP, salvate e rilette da file
    public class GT_DSP_Opzioni
    {

        #region "DICHIARAZIONI"

        // **** INIZIO VARIABILI CHE INFLUISCONO SU Calcola_FFT ******************

        // Pettine che deve passare una Misura Per Essere Utillizzata
        //  Espresso in dBFs

        private double MOD_PicchiMinSuNoise;
        /// <summary>
        /// Accepts 0, or any value from 1 to 75. Anything else leaves the stored value unchanged.
        /// </summary>
        public double PicchiMinSuNoise
        {
            get { return this.MOD_PicchiMinSuNoise; }
            set
            {
                // & binds tighter than |, so this reads as value == 0 | (value >= 1 & value <=
                // 75). Both operators evaluate both sides.
                if (value == 0 | value >= 1 & value <= 75)
                {
                    this.MOD_PicchiMinSuNoise = value;
                }
            }
        }

        // Finestra considerata sul segnale prima di passare nella FFT
        // La Finestra rettangolare è uguale a nessuna finestra
        private TALROTIX.TipoFinestra MOD_TipoFinestra = TALROTIX.TipoFinestra.blackmanHann;
        /// <summary>
        /// Accepts any value without a check. It is saved as a short and read back by casting the
        /// short.
        /// </summary>
        public TALROTIX.TipoFinestra TipoFinestra
        {
            get { return this.MOD_TipoFinestra; }
            set { this.MOD_TipoFinestra = value; }
        }

        // Frequenze sotto cui azzerare i BIN per eliminare micro oscillazioni a 0Hz
        //  ma che potrebbero nascondere microvibrazioni generate dalle placche del DUT
        private double MOD_FreqMinNonAzzerata = 30;
        /// <summary>
        /// Accepts 0 to 10000, with a default of 30. GT_DSP_FFT zeroes the FFT bins below this
        /// frequency.
        /// </summary>
        public double FreqMinNonAzzerata
        {
            get { return this.MOD_FreqMinNonAzzerata; }
            set
            {
                if (value >= 0 & value <= 10000)
                {
                    this.MOD_FreqMinNonAzzerata = value;
                }
            }
        }


        // Frequenze sopra cui azzerare i BIN (0 = nessun azzeramento)
        private double MOD_FreqMaxNonAzzerata = 0;
        /// <summary>
        /// Accepts 0, meaning no zeroing, or a value above the current FreqMinNonAzzerata. The
        /// check happens only at set time, so raising the minimum later is not checked against it.
        /// This option is not among the lines written or read, so a new instance starts at 0.
        /// </summary>
        public double FreqMaxNonAzzerata
        {
            get { return this.MOD_FreqMaxNonAzzerata; }
            set
            {
                if (value == 0 | value > this.MOD_FreqMinNonAzzerata)
                {
                    this.MOD_FreqMaxNonAzzerata = value;
                }
            }
        }

        // **** FINE VARIABILI CHE INFLUISCONO SU Calcola_FFT ******************

        #endregion

        #region "PROPRIETA'"

        private double MOD_FreqCalCont;
        /// <summary>
        /// Accepts 0, or 2000 to 23000. The default is 0.
        /// </summary>
        public double FreqCalCont
        {
            get { return this.MOD_FreqCalCont; }
            set
            {
                if (value == 0 | value >= 2000 & value <= 23000)
                {
                    this.MOD_FreqCalCont = value;
                }
            }
        }

        private double MOD_FreqDutNomAA = 1000;
        /// <summary>
        /// Accepts 0, or 20 to 48000, with a default of 1000. FreqDutNomBB and FreqDutNomCC use the
        /// same rule but default to 0.
        /// </summary>
        public double FreqDutNomAA
        {
            get { return this.MOD_FreqDutNomAA; }
            set
            {
                if (value == 0 | value >= 20 & value <= 48000)
                {
                    this.MOD_FreqDutNomAA = value;
                }
            }

        }

        private double MOD_FreqDutNomBB;
        public double FreqDutNomBB
        {
            get { return this.MOD_FreqDutNomBB; }
            set
            {
                if (value == 0 | value >= 20 & value <= 48000)
                {
                    this.MOD_FreqDutNomBB = value;
                }
            }
        }

        private double MOD_FreqDutNomCC;
        public double FreqDutNomCC
        {
            get { return this.MOD_FreqDutNomCC; }
            set
            {
                if (value == 0 | value >= 20 & value <= 48000)
                {
                    this.MOD_FreqDutNomCC = value;
                }
            }
        }

        private double MOD_FattCalibrSrVero = 1;
        /// <summary>
        /// Accepts only 0.9 to 1.1, with a default of 1. The value 0 is not accepted here.
        /// </summary>
        public double FattCalibrSrVero
        {
            get { return this.MOD_FattCalibrSrVero; }
            set
            {
                if (value >= 0.9 & value <= 1.1)
                {
                    this.MOD_FattCalibrSrVero = value;
                }
            }
        }

        private bool MOD_RFSegnoErrPiu = true;
        public bool RFSegnoErrPiu
        {
            get { return this.MOD_RFSegnoErrPiu; }
            set { this.MOD_RFSegnoErrPiu = value; }
        }

        private double MOD_RFFreqRif;
        public double RFFreqRif
        {
            get { return this.MOD_RFFreqRif; }
            set { this.MOD_RFFreqRif = value; }
        }

        private double MOD_RFFreqDut;
        public double RFFreqDut
        {
            get { return this.MOD_RFFreqDut; }
            set { this.MOD_RFFreqDut = value; }
        }

        private double MOD_RFArmonicaDut;
        public double RFArmonicaDut
        {
            get { return this.MOD_RFArmonicaDut; }
            set { this.MOD_RFArmonicaDut = value; }
        }

        /// <summary>
        /// Derived and not stored. It is true only when the harmonic, the DUT frequency and the
        /// reference frequency are all greater than 0.
        /// </summary>
        public bool RFMisuraEterodina
        {
            get
            {
                if (this.RFArmonicaDut > 0 & this.RFFreqDut > 0 & this.RFFreqRif > 0)
                {
                    return true;
                }

                return false;
            }

        }

        // USB o LSB
        private bool MOD_RFSegnaleUSB;
        public bool RFSegnaleUSB
        {
            get { return this.MOD_RFSegnaleUSB; }
            set { this.MOD_RFSegnaleUSB = value; }
        }

        private int MOD_NumCicliMedia = 10;
        /// <summary>
        /// Accepts 0 to 10000, plus the single value 999999. GT_DSP_FFT rebuilds its averaging
        /// array when this value changes.
        /// </summary>
        public int NumCicliMedia
        {
            get { return this.MOD_NumCicliMedia; }
            set
            {
                if ((value >= 0 & value <= 10000) | value == 999999)
                {
                    this.MOD_NumCicliMedia = value;
                }
            }

        }

        private int MOD_LenBuffer = 16384;
        public int LenBuffer
        {
            get { return this.MOD_LenBuffer; }
            set
            {
                double vl_LogInBase2;
                // Base-2 logarithm of the value. The check below requires a whole number. For
                // example, 3000 gives about 11.55 and is rejected, while 2048 gives 11 and is
                // accepted when the floating-point result comes out exact.
                vl_LogInBase2 = Math.Log(value) / Math.Log(2);
                if (value >= 1024 & value <= 524288 & vl_LogInBase2 == Math.Floor(vl_LogInBase2))
                {
                    this.MOD_LenBuffer = value;
                }
            }

        }

        private bool MOD_NormalizzaADC;
        public bool NormalizzaADC
        {
            get { return this.MOD_NormalizzaADC; }
            set { this.MOD_NormalizzaADC = value; }
        }

        private double MOD_BandaMax = 200;
        /// <summary>
        /// Accepts 0.1 to 10000, with a default of 200.
        /// </summary>
        public double BandaMax
        {
            get { return this.MOD_BandaMax; }
            set
            {
                if (value >= 0.1 & value <= 10000)
                {
                    this.MOD_BandaMax = value;
                }
            }

        }

        private bool MOD_SinadMediaLunga;
        public bool SinadMediaLunga
        {
            get { return this.MOD_SinadMediaLunga; }
            set { this.MOD_SinadMediaLunga = value; }
        }

        #endregion

        #region "METODI"

        #region "INIZIALIZZAZIONI"

        /// <summary>
        /// Field initializers have already set the defaults by the time this runs, so any option
        /// missing from the file keeps its default.
        /// </summary>
        public GT_DSP_Opzioni()
        {
            W07_LeggiOpzioniDaFile();
        }

        #endregion

        #region "GALBERIX PUBBLICHE USATE"

        public string RendiNomeFileOpzioni()
        {
            return W10_RendiNomeFileOpzioni();
        }

        /// <summary>
        /// Every field is a value type, so the copy shares no state with the original.
        /// </summary>
        public GT_DSP_Opzioni ShallowCopy()
        {
            return (GT_DSP_Opzioni)this.MemberwiseClone();
        }

        public void ScriviOpzioniSuFile()
        {
            W08_ScriviOpzioniSuFile();
        }

        #endregion

        #region "GALBERIX PRIVATE USATE"

        // Prova a leggere le opzioni da un file, se il file non esiste inizializza da se
        private void W07_LeggiOpzioniDaFile()
        {
            string VL_NomeFile;

            // Apre lo stesso file salvato con le opzioni
            VL_NomeFile = this.W10_RendiNomeFileOpzioni();

            //' Controlla se esiste
            if (File.Exists(VL_NomeFile) == false)
            {
                // Without a file, the defaults stay in place. The file is not created here; only
                // ScriviOpzioniSuFile writes it.
                return;
            }
            
            // The format is fixed: one value per line, in exactly the order written by
            // W08_ScriviOpzioniSuFile, with the value in the first 25 characters. A shorter line,
            // a missing line or text that does not parse stops the reading, and the values not
            // yet read keep their defaults. Numbers are parsed with the current culture, just as they are written.
            var vl_streamReader = new StreamReader(VL_NomeFile, Encoding.ASCII);
            string vl_RigaLetta;
            // The reader is opened before the try, so an error opening the file is not caught here
            // and reaches the caller of the constructor.
            try
            {

            vl_RigaLetta = vl_streamReader.ReadLine();
            // A line missing at the end of the file makes ReadLine return null, and Substring then
            // throws. The handler below stops the reading at that point.
            this.BandaMax = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FattCalibrSrVero = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FreqCalCont = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FreqDutNomAA = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FreqDutNomBB = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FreqDutNomCC = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.FreqMinNonAzzerata = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            // If the value is not a power of two within range, the setter ignores it and the
            // default of 16384 stays.
            this.LenBuffer = Convert.ToInt32(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.NormalizzaADC = Convert.ToBoolean(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.NumCicliMedia = Convert.ToInt32(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.PicchiMinSuNoise = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.RFArmonicaDut = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.RFFreqDut = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.RFFreqRif = Convert.ToDouble(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.RFSegnaleUSB = Convert.ToBoolean(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.RFSegnoErrPiu = Convert.ToBoolean(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            this.SinadMediaLunga = Convert.ToBoolean(vl_RigaLetta.Substring(0, 25));

            vl_RigaLetta = vl_streamReader.ReadLine();
            // The cast accepts any Int16, even one that matches no named window type.
            this.TipoFinestra = (TALROTIX.TipoFinestra)Convert.ToInt16(vl_RigaLetta.Substring(0, 25));

            }
            catch (Exception)
            {
                // I valori non letti restano ai valori di default
            }
            finally
            {
                // Runs on both success and failure, so the file is released even when parsing
                // stops early.
                vl_streamReader.Close();
                vl_streamReader.Dispose();
            }

        }

        private void W08_ScriviOpzioniSuFile()
        {
            // false means the file is overwritten, not appended to. Characters outside ASCII are
            // replaced when encoded.
            StreamWriter VL_File = new StreamWriter(W10_RendiNomeFileOpzioni(), false, Encoding.ASCII);

            // The value is left-aligned and padded to 25 characters, then followed by a space and
            // the name. For example, 200 becomes "200", padded to 25, then " BandaMax". The reader
            // takes only those first 25 characters.
            VL_File.WriteLine($"{this.BandaMax.ToString(),-25} BandaMax");
            VL_File.WriteLine($"{this.FattCalibrSrVero.ToString(),-25} FattCalibrSrVero");
            VL_File.WriteLine($"{this.FreqCalCont.ToString(),-25} FreqCalCont");
            VL_File.WriteLine($"{this.FreqDutNomAA.ToString(),-25} FreqDutNomAA");
            VL_File.WriteLine($"{this.FreqDutNomBB.ToString(),-25} FreqDutNomBB");
            VL_File.WriteLine($"{this.FreqDutNomCC.ToString(),-25} FreqDutNomCC");
            VL_File.WriteLine($"{this.FreqMinNonAzzerata.ToString(),-25} FreqMinNonAzzerata");
            VL_File.WriteLine($"{this.LenBuffer.ToString(),-25} LenBuffer");
            VL_File.WriteLine($"{this.NormalizzaADC.ToString(),-25} NormalizzaADC");
            VL_File.WriteLine($"{this.NumCicliMedia.ToString(),-25} NumCicliMedia");
            VL_File.WriteLine($"{this.PicchiMinSuNoise.ToString(),-25} PicchiMinSuNoise");
            VL_File.WriteLine($"{this.RFArmonicaDut.ToString(),-25} RFArmonicaDut");
            VL_File.WriteLine($"{this.RFFreqDut.ToString(),-25} RFFreqDut");
            VL_File.WriteLine($"{this.RFFreqRif.ToString(),-25} RFFreqRif");
            VL_File.WriteLine($"{this.RFSegnaleUSB.ToString(),-25} RFSegnaleUSB");
            VL_File.WriteLine($"{this.RFSegnoErrPiu.ToString(),-25} RFSegnoErrPiu");
            VL_File.WriteLine($"{this.SinadMediaLunga.ToString(),-25} SinadMediaLunga");
            // Written as a short so that the reader's Int16 conversion gets the same number back.
            VL_File.WriteLine($"{((short)this.TipoFinestra).ToString(),-25} TipoFinestra");
            VL_File.Close();
            VL_File.Dispose();

        }

        private string W10_RendiNomeFileOpzioni()
        {
            // The configuration file sits next to the executable.
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_GT_DSP_Opzioni.cfg";
        }
        #endregion

        #endregion

    }
}
