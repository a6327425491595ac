/*
 * Measures elapsed times with a per-instance Stopwatch and writes the results to the Trace
 * listeners, and also appends values to a shared text file. Each reading goes through
 * StWatchRendiDurataMillisec, which subtracts a calibrated overhead (the tara) and updates the
 * count, sum, max and min. The two trace writers read those statistics. Callers restart the watch
 * with StWatchAvvia before each measurement and read it afterwards. StWatchReset recalibrates the
 * tara and clears the statistics. The file helpers are static and share one file name across all
 * instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ELSALIA
{
    class GT_DEBUG
    {
        #region MOD - COSTANTI  __________________________________________
        private const string CRLF = "\r\n";

        #endregion

        #region MOD - CAMPI E PROPRIETA  __________________________________________
        /// <summary>
        /// Shared by all instances: the constructor increments it and the finalizer decrements it.
        /// Each instance keeps the value it got at construction in MOD_IstanzaNum.
        /// </summary>
        private static int MOD_NumIstanze = 0;
        private int MOD_IstanzaNum = 0;    // Init = 0; significa mai Init
        /// <summary>
        /// Max starts at double.MinValue and Min at double.MaxValue so that the first reading
        /// replaces both. The sum is turned into a mean only in StWatchScriviSuTraceTutto.
        /// </summary>
        private double MOD_StWatchDurMax = double.MinValue;
        private double MOD_StWatchDurMedSomma = 0;
        private double MOD_StWatchDurMed = 0;
        private double MOD_StWatchDurMin = double.MaxValue;
        private int MOD_StWatchNumCall = 0;
        /// <summary>
        /// Mean of ten back-to-back empty readings, in milliseconds, subtracted from every later
        /// reading.
        /// </summary>
        private double MOD_StWatchTara = 0;

        /// <summary>
        /// Static, so one trace file is shared by every caller. Empty means a name is built on the
        /// first write, and setting it back to "" makes the next write start a new file.
        /// </summary>
        private static string MOD_TracciaNomeFile = "";
        #endregion 

        #region MOD - TIPI PUBBLICI (INTERFACCIA)  ==================================================================
        public int IstanzaNum => MOD_IstanzaNum;

        public double StWatchDurMax => MOD_StWatchDurMax;
        public double StWatchDurMed => MOD_StWatchDurMed;
        public double StWatchDurMin => MOD_StWatchDurMin;
        public int StWatchNumCall => MOD_StWatchNumCall;
        public double StWatchTara => MOD_StWatchTara;

        public static string TracciaNomeFile { get => MOD_TracciaNomeFile; set => MOD_TracciaNomeFile = value; }
        #endregion

        #region MOD - DICHIARAZIONI (forse) _______________________________
        private Stopwatch MOD_StWatch = new Stopwatch();
        #endregion

        #region MOD - COSTRUTTORI  ======================================================================
        public GT_DEBUG()
        {
            MOD_NumIstanze++;
            MOD_IstanzaNum = MOD_NumIstanze;
            // The two trace writes report the first readings as construction output. StWatchReset
            // then calibrates the tara and clears the statistics they produced.
            StWatchAvvia();
            StWatchScriviSuTraceDurata("INIZIALIZZAZIONE GT_DEBUG STOPWATCH StWatchScriviSuTraceDurata ");
            StWatchScriviSuTraceTutto("INIZIALIZZAZIONE GT_DEBUG STOPWATCH StWatchScriviSuTraceTutto  ");
            StWatchReset();
        }

        ~GT_DEBUG()
        {
            MOD_NumIstanze--;
        }



        #endregion

        #region MOD - METODI PUBBLICI  ================================================================
        public void StWatchAvvia()
        {
            MOD_StWatch.Restart();
        }

        public double StWatchRendiDurataMillisec()
        {
            // The watch stays stopped. Calling this again without StWatchAvvia returns the same
            // elapsed time and counts it a second time.
            MOD_StWatch.Stop();
            // Ticks are converted to milliseconds. For example, 25,000 ticks at a frequency of
            // 10,000,000 per second gives 2.5 ms, and a tara of 0.01 leaves 2.49.
            var durTemp = (double)MOD_StWatch.ElapsedTicks / (double)Stopwatch.Frequency * (double)1000;
            durTemp -= StWatchTara;
            // A reading shorter than the tara would be negative, so it is reported as 0 ms.
            if (durTemp < 0) durTemp = 0;
            MOD_StWatchNumCall++;
            MOD_StWatchDurMedSomma += durTemp;
            if (durTemp > MOD_StWatchDurMax) MOD_StWatchDurMax = durTemp;
            if (durTemp < MOD_StWatchDurMin) MOD_StWatchDurMin = durTemp;

            return durTemp;
        }

        public void StWatchReset()
        {
            // The tara is computed first because its ten calibration readings also update count,
            // sum, max and min. Clearing them afterwards discards those readings.
            MOD_StWatchTara = W01_StWatchRendiTara();
            MOD_StWatchDurMax = double.MinValue;
            MOD_StWatchDurMedSomma = 0;
            MOD_StWatchDurMin = double.MaxValue;
            MOD_StWatchNumCall = 0;
            MOD_StWatch.Reset();
        }
        public void StWatchScriviSuTraceDurata(string inp_Descrizione = "*------* Durata ", bool inp_MostraNumCall = false)
        {
            var durTemp = StWatchRendiDurataMillisec();
            var strRaw = inp_Descrizione;
            strRaw += durTemp.ToString("###,###,##0.000") + " ms";
            if (inp_MostraNumCall) strRaw += "   - Misura num. " + StWatchNumCall.ToString("#,###,###,##0");
            Trace.WriteLine(strRaw);
        }

        public void StWatchScriviSuTraceTutto(string inp_Descrizione = "*---* Durata ")
        {
            var durTemp = StWatchRendiDurataMillisec();
            // The call just above has incremented the count, so the divisor is at least 1 here.
            MOD_StWatchDurMed = MOD_StWatchDurMedSomma / MOD_StWatchNumCall;
            Trace.WriteLine(
                inp_Descrizione +
                durTemp.ToString("###,###,##0.000") + " ms" +
                " - Ist " + IstanzaNum.ToString("#,###,###,##0") +
                " - Mis num " + StWatchNumCall.ToString("#,###,###,##0") +
                " - Dur MED " + MOD_StWatchDurMed.ToString("###,###,##0.000 000") + " ms" +
                " - Dur MAX " + MOD_StWatchDurMax.ToString("###,###,##0.000") + " ms" +
                " - Dur MIN " + MOD_StWatchDurMin.ToString("###,###,##0.000") + " ms"
            );
        }

        public static void TracciaAccodaArrayDiValueSuFile<T>(T[] inp_TabVal)
        {
            for (int ii = 0; ii < inp_TabVal.Length; ii++)
            {
                TracciaAccodaValueSuFile(inp_TabVal[ii]);
            }
            // The CRLF also passes through TracciaAccodaValueSuFile. An array [1, 2] is therefore
            // written as "1 | 2 | " followed by a newline and " | ", so the next line starts with
            // that separator. An empty array writes only the newline.
            TracciaAccodaValueSuFile(CRLF);
        }

        public static void TracciaAccodaValueSuFile<T>(T inp_Valore)
        {
            // The file name is created lazily on the first write and reused afterwards, because
            // File.AppendAllText creates the file or appends to it.
            if (TracciaNomeFile == "")
                TracciaNomeFile = W02_RendiNomeFileTraccia();
            File.AppendAllText(TracciaNomeFile, inp_Valore.ToString() + " | ");
        }
        public static void TracciaScriviArrayDiValueSuRigheFile<T>(T[] inp_TabVal)
        {
            for (int ii = 0; ii < inp_TabVal.Length; ii++)
            {
                TracciaScriviValueSuRigaFile(inp_TabVal[ii]);
            }
        }

        public static void TracciaScriviValueSuRigaFile<T>(T inp_Valore)
        {
            if (TracciaNomeFile == "")
                TracciaNomeFile = W02_RendiNomeFileTraccia();
            File.AppendAllText(TracciaNomeFile, inp_Valore.ToString() + CRLF);
        }
        #endregion

        #region MOD - METODI DI SERVIZIO  ==============================================================
        private double W01_StWatchRendiTara()
        {
            double tempTotale = 0;

            // The tara is zeroed so that the calibration readings are not reduced by a previous
            // tara.
            MOD_StWatchTara = 0;
            for (int ii = 0; ii < 10; ii++)
            {
                StWatchAvvia();
                tempTotale += StWatchRendiDurataMillisec();
            }

            return tempTotale / 10;
        }
        private static string W02_RendiNomeFileTraccia()
        {
            // The executable path loses its extension and gets "_Traccia_" plus a timestamp to the
            // second, so traces started within the same second share a file.
            return Path.ChangeExtension(Application.ExecutablePath, null) +
                "_Traccia_" +
                DateTime.Now.ToString(
                    "yyyy-MM-dd--HH-mm-ss") +
                ".txt";
        }
        #endregion
    }

}
