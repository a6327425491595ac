/*
 * Measures elapsed time with a per-instance Stopwatch and appends values to a text trace file. A
 * measurement starts with StWatchAvvia and ends with StWatchRendiDurataMillisec, which stops the
 * watch, subtracts the tara (the measured overhead of an empty start/stop) and updates count, sum,
 * maximum and minimum. The two StWatchScriviSuTrace methods take a measurement and send it to
 * Trace. StWatchReset recomputes the tara and clears the statistics. The static trace-file methods
 * share one file name across all instances, generated on the first write when it is empty.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ELSALIA
{

    //*======================================================================

    internal class GT_DEBUG
    {

        #region "DICHIARAZIONI"

        /// <summary>
        /// Written literally as the line terminator of trace files, whatever the platform's newline
        /// is.
        /// </summary>
        private const string CRLF = "\r\n";

        // Controlla numero veri strumenti aperti
        private static int MOD_NumIstanze = 0;
        /// <summary>
        /// Copied from the static counter at construction. The finalizer lowers that counter, so a
        /// later instance can get the same number as one still alive: with A=1 and B=2, finalizing
        /// A and then creating C gives C the number 2.
        /// </summary>
        private int MOD_IstanzaNum;
        private Stopwatch MOD_StWatch = new Stopwatch();


        /// <summary>
        /// Starts at the opposite extreme so that the first measurement replaces it. Until a
        /// measurement is taken, StWatchDurMax and StWatchDurMin return these sentinel values.
        /// </summary>
        private double MOD_StWatchDurMax = double.MinValue;
        /// <summary>
        /// Assigned only in StWatchScriviSuTraceTutto, so StWatchDurMed returns the mean as of that
        /// method's last call, not a running value.
        /// </summary>
        private double MOD_StWatchDurMed;
        private double MOD_StWatchDurMedSomma;
        private double MOD_StWatchDurMin = double.MaxValue;
        private int MOD_StWatchNumCall;
        /// <summary>
        /// Average overhead, in ms, of an immediate Restart followed by Stop. It is subtracted from
        /// every measurement.
        /// </summary>
        private double MOD_StWatchTara;
        /// <summary>
        /// Static, so every instance writes to the same file. While it is empty, the next write
        /// builds a new name.
        /// </summary>
        private static string MOD_TracciaNomeFile = "";
        #endregion

        #region "PROPRIETA'"

        public int IstanzaNum
        {
            get { return this.MOD_IstanzaNum; }
        }

        public double StWatchDurMax
        {
            get { return this.MOD_StWatchDurMax; }
        }

        public double StWatchDurMed
        {
            get { return this.MOD_StWatchDurMed; }
        }

        public double StWatchDurMin
        {
            get { return this.MOD_StWatchDurMin; }
        }

        public int StWatchNumCall
        {
            get { return this.MOD_StWatchNumCall; }
        }

        public double StWatchTara
        {
            get { return this.MOD_StWatchTara; }
        }

        public static string TracciaNomeFile
        {
            get { return MOD_TracciaNomeFile; }
            set { MOD_TracciaNomeFile = value; }
        }
        #endregion

        #region "METODI"

        #region "INIZIALIZZAZIONI E AZZERAMENTI"

        /// <summary>
        /// The two trace calls below run while the tara is still 0. The final StWatchReset then
        /// sets the tara and clears the statistics, so these startup measurements are not counted
        /// in later figures.
        /// </summary>
        public GT_DEBUG()
        {
            MOD_NumIstanze += 1;
            this.MOD_IstanzaNum = MOD_NumIstanze;

            this.StWatchAvvia();
            this.StWatchScriviSuTraceDurata("INIZIALIZZAZIONE GT_DEBUG STOPWATCH StWatchScriviSuTraceDurata ", false);
            // The watch was stopped by the previous call and is not restarted here, so this
            // reports the same elapsed ticks again, as measurement number 2.
            this.StWatchScriviSuTraceTutto("INIZIALIZZAZIONE GT_DEBUG STOPWATCH StWatchScriviSuTraceTutto  ");
            this.StWatchReset();
        }


        ~GT_DEBUG()
        {
            MOD_NumIstanze -= 1;
        }

        #endregion

        #region "METODI PER LE MISURE DI STOPWATCH"

        public void StWatchAvvia()
        {
            this.MOD_StWatch.Restart();  // *** fonde Avvia e Reset e non accumula la misura precedente ***
        }

        /// <summary>
        /// The watch stays stopped after this call. Calling it again without StWatchAvvia reads the
        /// same elapsed time and counts it as another measurement.
        /// </summary>
        public double StWatchRendiDurataMillisec()
        {
            this.MOD_StWatch.Stop();
            // Converts ticks to ms. For example, 25,000 ticks at a Frequency of 10,000,000 gives
            // 25,000 / 10,000,000 × 1000 = 2.5 ms.
            double TempoTraMillis = Convert.ToDouble(this.MOD_StWatch.ElapsedTicks) / Stopwatch.Frequency * 1000;
            TempoTraMillis -= this.StWatchTara;
            // An interval shorter than the tara would come out negative, so it is clamped to 0.
            // This keeps the minimum from ever going below zero.
            if (Convert.ToDouble(TempoTraMillis) < 0)
            {
                TempoTraMillis = 0;
            }

            this.MOD_StWatchNumCall += 1;
            this.MOD_StWatchDurMedSomma += Convert.ToDouble(TempoTraMillis);

            if (Convert.ToDouble(TempoTraMillis) > this.MOD_StWatchDurMax)
                this.MOD_StWatchDurMax = Convert.ToDouble(TempoTraMillis);
            if (Convert.ToDouble(TempoTraMillis) < this.MOD_StWatchDurMin)
                this.MOD_StWatchDurMin = Convert.ToDouble(TempoTraMillis);
            return Convert.ToDouble(TempoTraMillis);
        }

        public void StWatchReset()
        {
            // The tara must be computed first, because W01_StWatchRendiTara runs real measurements
            // that change the count, sum, maximum and minimum. The lines after it then clear
            // those.
            this.MOD_StWatchTara = this.W01_StWatchRendiTara();
            this.MOD_StWatchDurMax = double.MinValue;
            this.MOD_StWatchDurMedSomma = 0;
            this.MOD_StWatchDurMin = double.MaxValue;
            this.MOD_StWatchNumCall = 0;
            // Leaves the watch stopped at zero, so StWatchAvvia must be called before the next
            // measurement.
            this.MOD_StWatch.Reset();
        }

        // Solo durata della Misura
        public void StWatchScriviSuTraceDurata(string inp_Descrizione = "*------* Durata ", bool inp_MostraNumCall = false)
        {
            double TempoTraMillis = this.StWatchRendiDurataMillisec();
            string MyLetturaStringa = inp_Descrizione;
            // Always three decimals, with group separators from the current culture; 1234.5
            // becomes "1,234.500 ms" in a culture that groups with commas.
            MyLetturaStringa += TempoTraMillis.ToString("###,###,##0.000") + " ms";
            if ( inp_MostraNumCall )
            {
                MyLetturaStringa += "   - Misura num. " + this.StWatchNumCall.ToString("#,###,###,##0");
            }
            
            Trace.WriteLine(MyLetturaStringa);

        }

        // Durata della misura con istanza, numero misure e durate media, massima e minima
        public void StWatchScriviSuTraceTutto(string inp_Descrizione = "*---* Durata ")
        {
            double TempoTraMillis = this.StWatchRendiDurataMillisec();
            // The call just above has incremented the count, so the divisor is at least 1 here.
            this.MOD_StWatchDurMed = this.MOD_StWatchDurMedSomma / this.MOD_StWatchNumCall;
            Trace.WriteLine(inp_Descrizione + TempoTraMillis.ToString("###,###,##0.000") + " ms"
                + " - Ist " + this.IstanzaNum.ToString("#,###,###,##0")
                + " - Mis num " + this.StWatchNumCall.ToString("#,###,###,##0")
                + " - Dur MED " + this.MOD_StWatchDurMed.ToString("###,###,##0.000 000") + " ms"
                + " - Dur MAX " + this.MOD_StWatchDurMax.ToString("###,###,##0.000") + " ms"
                + " - Dur MIN " + this.MOD_StWatchDurMin.ToString("###,###,##0.000") + " ms");
        }
        #endregion

        #region "METODI PER TRACCE IN FILE TXT"

        // Scrive un array di valori su una riga aggiungendo un CRLF dopo l'array
        public static void TracciaAccodaArrayDiValueSuFile<T>(T[] inp_TabVal)
        {
            // Each element is appended followed by " | ". The closing CRLF goes through the same
            // method, so the row ends with CRLF then " | ", and the next row therefore begins with
            // " | ".
            for ( int VL_Ind = 0, loopTo = inp_TabVal.Length - 1; VL_Ind <= loopTo; VL_Ind++ )
            {
                TracciaAccodaValueSuFile<T>(inp_TabVal[VL_Ind]);
            }

            TracciaAccodaValueSuFile<string>(CRLF);
        }

        // Accoda sul file di traccia
        public static void TracciaAccodaValueSuFile<T>(T inp_Valore)
        {
            // Choosing the name lazily means every write after the first goes to the same
            // timestamped file.
            if ( TracciaNomeFile == "" )
                TracciaNomeFile = W02_RendiNomeFileTraccia();
            // AppendAllText opens, appends and closes on each call, creating the file if it is
            // missing. A null value throws on ToString.
            File.AppendAllText(TracciaNomeFile, inp_Valore.ToString() + " | ");
        }

        // Scrive un array di valori su righe separate
        public static void TracciaScriviArrayDiValueSuRigheFile<T>(T[] inp_TabVal)
        {
            for ( int VL_Ind = 0, loopTo = inp_TabVal.Length - 1; VL_Ind <= loopTo; VL_Ind++ )
                TracciaScriviValueSuRigaFile<T>(inp_TabVal[VL_Ind]);
        }

        // Accoda una riga sul file di traccia
        public static void TracciaScriviValueSuRigaFile<T>(T inp_Valore)
        {
            if ( TracciaNomeFile == "" )
                TracciaNomeFile = W02_RendiNomeFileTraccia();
            File.AppendAllText(TracciaNomeFile, inp_Valore.ToString() + CRLF);
        }

        #endregion

        #region "METODI PRIVATI"
        /// <summary>
        /// Sets the tara to 0 first, so the ten readings are raw timings. For example, readings
        /// totalling 0.02 ms give a tara of 0.002 ms. These readings also pass through the
        /// statistics, which the caller then clears.
        /// </summary>
        private double W01_StWatchRendiTara()
        {
            double danno = 0;
            this.MOD_StWatchTara = 0;
            for ( int VL_Cnt = 0; VL_Cnt < 10; VL_Cnt++ )
            {
                StWatchAvvia();
                danno += StWatchRendiDurataMillisec();
            }
            return danno / 10;
        }

        private static string W02_RendiNomeFileTraccia()
        {
            // The path of the executable without its extension, followed by "_Traccia_", a
            // timestamp to the second and ".txt".
            return Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, null) + "_Traccia_" + 
                                                    DateTime.Now.ToString("yyyy-MM-dd--HH-mm-ss") + ".txt";
        }

        #endregion

        #endregion

    }

}
