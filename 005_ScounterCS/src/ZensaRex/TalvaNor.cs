/*
 * Builds a text report of filter selectivity from an averaged FFT amplitude spectrum in dB whose
 * indices span 0 to half of SampleRateVero. RendiProspettoSelettivita first collects the figures
 * through A_RendiDatiSelettivita: peak level and frequency, the -6 dB edges, the ripple over 90%
 * and 75% of the passband, and bandwidths from 3 to 60 dB down. It then formats them with
 * B_RendiTestoDatiSelettivita. Each edge search finds the peak with W11 and walks outward with W13
 * or W14. Index/frequency conversions through W12 and W15 read the shared static SampleRateVero,
 * which must be set before a report is requested.
 */
using System;
using System.Linq;

namespace ZensaRex
{
    class TalvaNor
    {
        #region Dati e Costanti

        /// <summary>
        /// Backing field for SampleRateVero; because it is static, every report uses the last value
        /// set.
        /// </summary>
        private static double  MOD_SampleRateVero;
        public static double SampleRateVero
        {
            get { return TalvaNor.MOD_SampleRateVero; }
            set { TalvaNor.MOD_SampleRateVero = value; }
        }

        const string CRLF = "\r\n";
        #endregion Dati e Costanti

        /******************************   PUBLIC   ***************************/
        public static string RendiProspettoSelettivita(double [] inp_TabAmpDBFFTMedia)
        {
            // ritornamento testo con dati
            return B_RendiTestoDatiSelettivita(A_RendiDatiSelettivita(SampleRateVero, 
                                                                      inp_TabAmpDBFFTMedia));
        }



        /******************************   PRIVATE   ***************************/
        private static TipoDatiSelett  A_RendiDatiSelettivita
                                                    (   double inp_SRVero, 
                                                        double[] inp_TabAmpDbFftMed)
        {
            TipoDatiSelett outDatiSelettivita = new TipoDatiSelett();

            // calcolo dati selettivita massima e relativo indice
            outDatiSelettivita.MaxLevInDB = A02_RendiMaxLivelloInDB(inp_TabAmpDbFftMed);

            // calcolo frequenza massimo livello 
            outDatiSelettivita.FreqMaxLevel = A03_RendiFreqMaxLevel (   inp_SRVero, inp_TabAmpDbFftMed);

            // ripple 90%
            //      valori per il calcolo del Ripple
            const int   PERC_BANDA_RIPPLE_90 = 90;
            // The 6 dB edges bound the slice for both ripple figures; the 75% case passes this
            // same attenuation with a smaller band percentage.
            const double  ATTEN_RIPPLE_90 = 6.0;

            // Edge frequencies 6 dB below the peak, printed as Freq.L and Freq.H.
            outDatiSelettivita.FreqMeno06Low  = W13_RendiFreqLow ( ATTEN_RIPPLE_90, inp_TabAmpDbFftMed);
            outDatiSelettivita.FreqMeno06High = W14_RendiFreqHigh( ATTEN_RIPPLE_90, inp_TabAmpDbFftMed);

            // calcolo ampiezza della ripple
            outDatiSelettivita.Ripple90PC = A04_RendiRipple
                                            (   ATTEN_RIPPLE_90, PERC_BANDA_RIPPLE_90,
                                                inp_TabAmpDbFftMed);
            
            // ripple 75%
            //      valori per il calcolo del Ripple
            const int   PERC_BANDA_RIPPLE_75 = 75;

            //  calcolo ampiezza della ripple
            outDatiSelettivita.Ripple75PC = A04_RendiRipple
                                            (   ATTEN_RIPPLE_90, PERC_BANDA_RIPPLE_75,
                                                inp_TabAmpDbFftMed);

            // banda a -3
            outDatiSelettivita.TabBande = A06_RendiTabBande(inp_TabAmpDbFftMed);
            
            return outDatiSelettivita;
        }

        // restituisce il massimo livello in DB in FFT media
        private static double A02_RendiMaxLivelloInDB( double[] inp_TabAmpDB)
        {
            return inp_TabAmpDB.Max();
        }

        //  calcolo frequenza massimo livello 
        private static double A03_RendiFreqMaxLevel( double inp_SRVero, double[] inp_TabAmpDB)
        {
            int IndexMaxLevel = W11_RendiIndexMaxLevel( inp_TabAmpDB);
            return W12_RendiFreqDaIndex( IndexMaxLevel, inp_TabAmpDB.Length);
        }

        /// <summary>
        /// Returns the smallest peak-to-peak level found in any contiguous run covering the given
        /// share of the passband. The passband is the slice between the edge indices at
        /// inp_AttenDB, and a window of that share slides across it.
        /// </summary>
        private static double A04_RendiRipple
                                        (   double inp_AttenDB, int inp_PercBanda,
                                            double[] inp_TabAmpDB)
        {
            // Starts at MaxValue so the first window always replaces it; the value is returned
            // unchanged when the slice is too short for any window position.
            double outRipple = double.MaxValue;

            double lowne   = W13_RendiFreqLow ( inp_AttenDB, inp_TabAmpDB);
            double highne  = W14_RendiFreqHigh( inp_AttenDB, inp_TabAmpDB);

            //  traslazione da FFT Freq a indice array FFT per calcolo valori perc
            int preIndexLow90 = W15_RendiIndexDaFreq( lowne, inp_TabAmpDB.Length);
            // Edges are converted back to array indices; an edge that was not found arrives as 0
            // Hz and maps to index 0.
            int preIndexHigh90 = W15_RendiIndexDaFreq(highne, inp_TabAmpDB.Length);

            // 17.6		Estrazione del sottoinsieme di indici di interesse
            double[] preTabIndex = new double[preIndexHigh90 - preIndexLow90 + 1];

            // estrazione dei valori di preTrab interessati
            Array.Copy(inp_TabAmpDB, preIndexLow90, preTabIndex, 0, preTabIndex.Length);

            //  17.7	Variazione della parte di array da livellare
            int lunbanda;
            // Integer division truncates. Example: a 41-sample slice at 90% gives 36 samples, and
            // the loop tries start positions 0 to 4.
            lunbanda = (inp_PercBanda * preTabIndex.Length) / 100;

            double[] indxBanda= new double[ lunbanda ];
            double valMax;
            double ripple;

            for (int i = 0; i < preTabIndex.Length - lunbanda; i++)
            {
                // finestra mobile su lunbanda campioni
                Array.Copy (preTabIndex, i , indxBanda, 0, lunbanda);
                
                // Spread of the current window in dB; the smallest spread over all positions is
                // kept.
                valMax = indxBanda.Max();
				ripple = valMax - indxBanda.Min();
				//  sceglie il minimo ripple
				if(ripple < outRipple)
				{
					outRipple = ripple;
				}
			}
            return outRipple;
        }

        private static TipoDatiBanda[] A06_RendiTabBande( double[] inp_TabAmpDB)
        {
            // Twenty slots: the first eight are filled at 3, 6, 10, 20, 30, 40, 50 and 60 dB, and
            // the rest are left as new default instances. Slot 1 must stay the 6 dB band, because
            // B2_RendiTestoAttenIndicata divides by it for the shape factor.
            TipoDatiBanda[] xTabBande =
     														new TipoDatiBanda[20]
                                                            {
                                    A06A_RendiBandaPassante(  3.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante(  6.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 10.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 20.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 30.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 40.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 50.0,  inp_TabAmpDB),
                                    A06A_RendiBandaPassante( 60.0,  inp_TabAmpDB),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
														new TipoDatiBanda(),
													};
            return xTabBande;
        }

        private static TipoDatiBanda A06A_RendiBandaPassante(double inp_AttenDB, double[] inp_TabAmpDB)
        {
            double area3 = W13_RendiFreqLow(inp_AttenDB, inp_TabAmpDB);
            double area303 = W14_RendiFreqHigh(inp_AttenDB, inp_TabAmpDB);
            TipoDatiBanda Banda = new TipoDatiBanda();
            Banda.AttenDB = inp_AttenDB;
            // Bandwidth is the high edge minus the low edge, set only when both edges were found,
            // that is, when both are above 0 Hz; otherwise Banda keeps its initial value.
            if (area303 > 0 && area3 > 0)
            {
                Banda.Banda = area303 - area3;
            }
            return Banda;
        }

        private static string B_RendiTestoDatiSelettivita(TipoDatiSelett inp_DatiSel)
        {
            string outTestoProspettoSel = "";
            outTestoProspettoSel += B1_RendiTestatinaProspetto();

            for (int i = 0; i < inp_DatiSel.TabBande.Length; i++)
            {
                // Slots whose AttenDB is not above zero are skipped, so they produce no row.
                if (inp_DatiSel.TabBande[i].AttenDB > 0)
                {
                    outTestoProspettoSel += B2_RendiTestoAttenIndicata(i, inp_DatiSel.TabBande);
                }
            }
            outTestoProspettoSel += CRLF;

            // Frequencies print as whole hertz, right-aligned in seven characters with thousands
            // separators.
            outTestoProspettoSel += "Freq.L a -6 dB   "
                                    + string.Format("{0, 7:###,##0}", inp_DatiSel.FreqMeno06Low) + " Hz" + CRLF;

            outTestoProspettoSel += "Freq.H a -6 dB   "
                                    + string.Format("{0, 7:###,##0}", inp_DatiSel.FreqMeno06High) + " Hz" + CRLF;

            outTestoProspettoSel += "Freq.max livello "
                                    + string.Format("{0, 7:###,##0}", inp_DatiSel.FreqMaxLevel) + " Hz" + CRLF;
            outTestoProspettoSel += CRLF;

            outTestoProspettoSel += "Ripple 90%       "
                                    + string.Format("{0, 7:###,##0.0}", inp_DatiSel.Ripple90PC) + " dB  " +
                                    "per un 90% contiguo della banda passante " +  CRLF;
            
            outTestoProspettoSel += "Ripple 75%       "
                                    + string.Format("{0, 7:###,##0.0}", inp_DatiSel.Ripple75PC) + " dB  " +
                                    "per un 75% contiguo della banda passante " + CRLF; 
            
            outTestoProspettoSel += CRLF;
            
            outTestoProspettoSel += "Max livello      "
                                    + string.Format("{0, 7:###,##0.0}", inp_DatiSel.MaxLevInDB) + " dB" +  CRLF;
            outTestoProspettoSel += CRLF;

            return outTestoProspettoSel;
        }

        private static string B1_RendiTestatinaProspetto()
        {
            string outTestatina = "";
            // Header built from the Windows Forms application's product name and version plus the
            // executable's last write date, followed by the current time of the test.
            outTestatina += System.Windows.Forms.Application.ProductName + " " +
                           "Release " +
                           System.Windows.Forms.Application.ProductVersion +
                           " del " +
                           System.IO.File.GetLastWriteTime(System.Windows.Forms.Application.ExecutablePath).ToString("yyyy/MM/dd") +
                           ".\r\n";

            outTestatina += "MISURA DI SELETTIVITA' COL METODO DEL NOISE.\r\n";

            outTestatina +=  "Prova eseguita il " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + 
                             "\r\n\r\n";
            return outTestatina;
        }

        private static string B2_RendiTestoAttenIndicata(int inp_Index, TipoDatiBanda[] inp_TabBande)
        {
            string outTestoAtten="";

            outTestoAtten += "Banda a -" + string.Format("{0, 2:#0}", inp_TabBande[inp_Index].AttenDB) +
                           " dB   " + string.Format("{0, 7:###,##0}", inp_TabBande[inp_Index].Banda) + " Hz  ";
            // The shape factor is this band divided by the 6 dB band in slot 1; it is shown from
            // the 10 dB row onward and only when this band is positive. Example: 4800 Hz at 60 dB
            // over 2400 Hz at 6 dB prints 2.00.
            if( inp_Index > 1 && inp_TabBande[inp_Index].Banda > 0)
            {
                // fattori di forma
                double forma = (inp_TabBande[inp_Index].Banda / (inp_TabBande[1].Banda));
                outTestoAtten += "Fattore di forma " + string.Format("{0, 6:##0.00}", forma);
            }

            outTestoAtten += CRLF;
            return outTestoAtten;
        }
    
        // cerca il valore maggiore e ne restituisce l'indice
        private static int W11_RendiIndexMaxLevel( double[] inp_TabAmpDB)
        {
	        // Strict > keeps the first index among equal maxima; -999999 is returned when no
	        // element exceeds MinValue, as for an empty array.
	        double amplitudine = double.MinValue;
	        int outIndexMaxLevel = -999999;
        
	        // cerca il matiore nell'array 
	        for (int i = 0; i < inp_TabAmpDB.Length; i++)
	        {	
		        if(inp_TabAmpDB[i] > amplitudine)
		        {
			        amplitudine = inp_TabAmpDB[i];
			        outIndexMaxLevel = i ;
		        }
	        }
	        return outIndexMaxLevel;
        }

        private static double W12_RendiFreqDaIndex(int inp_Indice, int inp_LenTab)
        {
            // Index to frequency, with the table spanning 0 to SampleRateVero/2. With 48000 Hz and
            // 1024 points, index 100 gives 2343.75 Hz.
            return inp_Indice * (SampleRateVero /2) / inp_LenTab;
        }

        // calcola freq low all'attenuazione indicata
        private static double W13_RendiFreqLow ( double inp_AttenDB, double[] inp_TabAmpDB)
        {
	        double indFreqLow = 0.0;

	        // Scans down from the peak toward index 0 for samples at or below the peak level minus
	        // inp_AttenDB.
	        int indice = W11_RendiIndexMaxLevel(inp_TabAmpDB);

	        // calcolo limite low
	        double limLow6dB =  inp_TabAmpDB[indice] - inp_AttenDB;
	
	        // calcola low freq 
	        for(int i = indice;i >= 0;i--)
	        {
		        // For attenuations of 10 dB or less the first crossing is returned. For larger
		        // attenuations the scan continues: a sample back at or above the limit clears the
		        // result, and the next drop sets it again. Example at 20 dB with the peak at index
		        // 50: below from 40 to 35, back above at 34, then below from 33 down to 0 gives
		        // index 33. A crossing at index 0 gives 0 Hz, which reads as not found.
		        if(inp_TabAmpDB[i] <= limLow6dB && indFreqLow == 0)
		        {
			        indFreqLow = W12_RendiFreqDaIndex(i, inp_TabAmpDB.Length);
			        if(inp_AttenDB <= 10) break ;
		        }
		        else if (inp_TabAmpDB[i] >= limLow6dB && indFreqLow > 0)  
                { 
		            indFreqLow = 0.0;
		        }
	        }
	        return indFreqLow;
        }

        // calcola freq high all'attenuazione indicata
        private static double W14_RendiFreqHigh( double inp_AttenDB, double[] inp_TabAmpDB)
        {
	        double indFreqHigh = 0;
	
	        // Mirror of W13_RendiFreqLow, scanning up from the peak to the end of the array; the
	        // result stays 0 when the spectrum never falls by inp_AttenDB above the peak.
	        int indice = W11_RendiIndexMaxLevel(inp_TabAmpDB);
	
	        // calcolo limite high
	        double limHigh3dB =  inp_TabAmpDB[indice] - inp_AttenDB;

	        // calcola High freq 
	        for(int i = indice; i <inp_TabAmpDB.Length;i++)
	        {
		        if(inp_TabAmpDB[i] <= limHigh3dB && indFreqHigh == 0 )
		        {
			        indFreqHigh = W12_RendiFreqDaIndex(i, inp_TabAmpDB.Length);
			        if(inp_AttenDB <= 10) break;
		        }
		        else if (inp_TabAmpDB[i] >= limHigh3dB && indFreqHigh >0 )
                { 
                    indFreqHigh = 0.0;
		        }
	        }
	        return indFreqHigh;
        }

        private static int W15_RendiIndexDaFreq( double inp_Freq, int inp_LenTab)
        {
            // Frequency to index, the inverse of W12_RendiFreqDaIndex; the cast truncates toward
            // zero, so 2343.75 Hz with 48000 Hz and 1024 points gives 100, and any fraction of a
            // bin is dropped.
            return  (int)(inp_Freq / (TalvaNor.SampleRateVero / 2 / inp_LenTab));
        }
    }
}
