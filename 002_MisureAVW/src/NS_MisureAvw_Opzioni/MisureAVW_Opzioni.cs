/*
 * Holds serial-link and display settings with defaults, loads them from a text file beside the
 * executable when constructed, and writes them back on request. Each file line holds a value in
 * its first 25 characters, followed by the setting name. Reading takes the seven lines in a fixed
 * order and passes each value through the property setters, so an out-of-range value keeps the
 * current one. A missing file leaves every default in place. A read or conversion failure keeps
 * whatever was set before the failing line.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace NS_MisureAvw_Opzioni
{
    public class MisureAvw_Opzioni
    {
        /// <summary>
        /// Default of 9600. The setter accepts 1200–115200 inclusive and ignores anything else
        /// without error.
        /// </summary>
        int MOD_BaudRate = 9600;
        int MOD_IntervalRead = 1000;   // durata in mS tra una lettura e la successiva, idealmente deve essere 1000
        bool MOD_MostraToolTip = true;
        string MOD_PortName = "COM4";
        NS_MisureAvw_Common.EnumTipoMisura MOD_TipoMisuraPri = NS_MisureAvw_Common.EnumTipoMisura.tipoTens;
        /// <summary>
        /// Has no initializer, so it starts at enum value 0 until the file sets it.
        /// </summary>
        NS_MisureAvw_Common.EnumTipoMisura MOD_TipoMisuraSec;
        bool MOD_UsaScalaUnica = true;

        public MisureAvw_Opzioni()
        {
            W07_LeggiOpzioniDaFile();
        }

        public int BaudRate
        {
            get { return MOD_BaudRate; }
            set
            {
                if ((value >= 1200) && (value <= 115200))
                {
                    MOD_BaudRate = value;
                }
            }
        }
        /// <summary>
        /// Accepts 333–10000 ms. For example, 200 is ignored and the previous value, 1000 by
        /// default, stays.
        /// </summary>
        public int IntervalRead
        {
            get { return MOD_IntervalRead; }
            set
            {
                if ((value >= 333) && (value <= 10000))
                {
                    MOD_IntervalRead = value;
                }
            }
        }

        public bool MostraToolTip
        {
            get { return MOD_MostraToolTip; }
            set { MOD_MostraToolTip = value; }
        }
        public string PortName
        {
            get { return MOD_PortName; }
            // Stored upper-case, so "com3" becomes "COM3".
            set { MOD_PortName = value.ToUpper(); }
        }

        public NS_MisureAvw_Common.EnumTipoMisura TipoMisuraPri
        {
            get { return MOD_TipoMisuraPri; }
            set
            {
                int xval = (int)value;
                // The range check uses the numeric value, so a number outside 0–27 cast from the
                // file is discarded.
                if ((xval >= 0) && (xval<=27))
                {
                    MOD_TipoMisuraPri = value;
                } 
            }
        }


        public NS_MisureAvw_Common.EnumTipoMisura TipoMisuraSec
        {
            get { return MOD_TipoMisuraSec; }
            set 
            {
                int xval = (int)value;
                if ((xval >= 0) && (xval <= 27))
                {
                    MOD_TipoMisuraSec = value;
                }
            }
        }

        public bool UsaScalaUnica
        {
            get { return MOD_UsaScalaUnica; }
            set { MOD_UsaScalaUnica = value; }
        }




        public void ScriviOpzioniSuFile()
        {
            W08_ScriviOpzioniSuFile();
        }




        void W07_LeggiOpzioniDaFile()
        {

            string nomefileopz = W07A_W08A_RendiNomeFileOpzioni();
            if (!File.Exists(nomefileopz))
            {
                return;
            }

            // ASCII, matching the encoding the writer uses.
            StreamReader inp_fopz = new StreamReader(nomefileopz, Encoding.ASCII);
            try
            {
            string strin = inp_fopz.ReadLine();

            // Substring(0, 25) needs every line to be at least 25 characters long, which the
            // writer's padding ensures. Int32 and Boolean parsing accept the trailing spaces,
            // while the port name is trimmed explicitly.
            BaudRate = Convert.ToInt32(strin.Substring(0, 25));

            strin = inp_fopz.ReadLine();
            IntervalRead= Convert.ToInt32(strin.Substring(0, 25));

            strin = inp_fopz.ReadLine();
            MostraToolTip = Convert.ToBoolean(strin.Substring(0, 25));

            strin = inp_fopz.ReadLine();
            PortName = strin.Substring(0, 25).Trim();

            strin = inp_fopz.ReadLine();
            // The enum is stored as its short number and cast back here. The setter's range check
            // still applies.
            TipoMisuraPri = (NS_MisureAvw_Common.EnumTipoMisura)Convert.ToInt16(strin.Substring(0, 25));

            strin = inp_fopz.ReadLine();
            TipoMisuraSec = (NS_MisureAvw_Common.EnumTipoMisura)Convert.ToInt16(strin.Substring(0, 25));

            strin = inp_fopz.ReadLine();
            UsaScalaUnica = Convert.ToBoolean(strin.Substring(0, 25));

            }
            catch (Exception)
            {
                // A missing or short line leaves the values not read as they were, as a missing file does.
                inp_fopz.Close();
                return;
            }
            inp_fopz.Close();
            inp_fopz.Dispose();
        }

        string W07A_W08A_RendiNomeFileOpzioni()
        {
            // Executable path without its extension plus a fixed suffix, so Misure.exe maps to
            // Misure_MAVW_Opzioni.cfg.
            return Path.ChangeExtension(Application.ExecutablePath, null) + "_MAVW_Opzioni.cfg";
        }

        void W08_ScriviOpzioniSuFile()
        {


            // false overwrites any existing file. The lines below must stay in the same order that
            // W07 reads them.
            StreamWriter out_fopz = new StreamWriter(W07A_W08A_RendiNomeFileOpzioni(), false, Encoding.ASCII);

            // The value is left-aligned in 25 characters and the name follows as a label. A value
            // longer than 25 characters would be cut when read back.
            out_fopz.WriteLine(String.Format("{0,-25} BaudRate", BaudRate.ToString()));
            out_fopz.WriteLine(String.Format("{0,-25} IntervalRead", IntervalRead.ToString()));
            out_fopz.WriteLine(string.Format("{0,-25} MostraToolTip", MostraToolTip.ToString()));
            out_fopz.WriteLine(String.Format("{0,-25} PortName", PortName.ToString()));
            out_fopz.WriteLine(String.Format("{0,-25} TipoMisuraPri", ((short)TipoMisuraPri).ToString()));
            out_fopz.WriteLine(String.Format("{0,-25} TipoMisuraSec", ((short)TipoMisuraSec).ToString()));
            out_fopz.WriteLine(String.Format("{0,-25} UsaScalaUnica", UsaScalaUnica.ToString()));

            out_fopz.Close();
            out_fopz.Dispose();
        }
    }
}
