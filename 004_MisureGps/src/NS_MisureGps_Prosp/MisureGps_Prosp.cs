/*
 * Builds a multi-line text report for one GPS reading and keeps running averages of altitude,
 * latitude and longitude across calls. RendiProspDatiGps folds each qualifying reading into the
 * averages and then passes the reading to A_RendiProspDatiGps. That method formats the time,
 * position, averages, fix quality and DOP values, and appends the tracked-satellite and in-view
 * sections when satellite data is present. The averages live in static fields shared by every
 * caller and restart only when ResetDatiMedie is called, so the report shows the means since the
 * last reset.
 */
using System;
using System.Text;

namespace NS_MisureGps_Prosp
{
    internal static class MisureGps_Prosp
    {

        #region PRIVATE DATA

        private const string CRLF = "\r\n";
        //Static storage for module
        private static double MOD_AltSLMMedUltReset;
        private static double MOD_LatFixMedUltReset;
        private static double MOD_LonFixMedUltReset; 
        private static int MOD_NumElemInMedie;

        #endregion


        #region PUBLIC FUNCTIONS

        public static string RendiProspDatiGps(NS_MisureGps_Common.DatiGps inp_DatiGps)
        {
             // Only readings with four or more tracked satellites enter the averages; other
             // readings are still reported but leave the means unchanged.
             if (inp_DatiGps.numSatTracked > 3)
             {
                MOD_NumElemInMedie++;
                if (MOD_NumElemInMedie > 0)
                {
                    // Incremental mean: the new mean is (old mean * (n-1) + value) / n, so no list
                    // of past readings is stored. For example, a mean of 100 over 2 readings plus
                    // an altitude of 103 gives n = 3 and (100*2 + 103) / 3 = 101.
                    MOD_AltSLMMedUltReset = (MOD_AltSLMMedUltReset * (MOD_NumElemInMedie - 1) 
                                             + inp_DatiGps.altSLM) / MOD_NumElemInMedie;
                    MOD_LatFixMedUltReset = (MOD_LatFixMedUltReset * (MOD_NumElemInMedie - 1) 
                                             + inp_DatiGps.latFix) / MOD_NumElemInMedie;
                    MOD_LonFixMedUltReset = (MOD_LonFixMedUltReset * (MOD_NumElemInMedie - 1) 
                                             + inp_DatiGps.lonFix) / MOD_NumElemInMedie;
                }
             }
            return A_RendiProspDatiGps(inp_DatiGps);
        }

        /// <summary>
        /// After this, the next qualifying reading becomes the mean itself, because with n = 1 the
        /// formula gives (0*0 + x) / 1 = x.
        /// </summary>
        public static void ResetDatiMedie()
        {
            MOD_NumElemInMedie = 0;
            MOD_AltSLMMedUltReset = 0;
            MOD_LatFixMedUltReset = 0;
            MOD_LonFixMedUltReset = 0;
        }

        #endregion


        #region PRIVATE FUNCTIONS

        private static string A_RendiProspDatiGps(NS_MisureGps_Common.DatiGps inp_DatiGps)
        {
            StringBuilder sb_MessGps = new StringBuilder(1000);
            // Fixed-width, right-aligned fields (12 for the time, 20 for the seconds) plus padding
            // keep each current value and its average side by side in columns.
            sb_MessGps.Append("Ora UTC       " + String.Format("{0, 12:HH.mm.ss}          ", 
                                                                inp_DatiGps.oraUTC));
            sb_MessGps.Append("Tempo da inizio " + String.Format("{0, 20:###,###,##0} s ", 
                                                                inp_DatiGps.TimeInSec) + CRLF);  
            // A NUL hemisphere character is replaced by a space so the column width holds; the
            // same letter is reused for the averaged latitude.
            String l_GpsLatNordSud = inp_DatiGps.latNordSud.ToString( ) != "\0" ? 
                                     inp_DatiGps.latNordSud.ToString( ) : " ";
            // The space inside the custom format is a literal, so the six decimals print in groups
            // of three, e.g. 45.1234567 becomes "45.123 457".
            sb_MessGps.Append("Latitudine   " + String.Format("{0, 13:" + "##0.000 000} ", 
                                                              inp_DatiGps.latFix) + l_GpsLatNordSud + 
                             "        ");
            sb_MessGps.Append("Lat.media da ult.reset " + String.Format("{0, 13:" + "##0.000 000} ", 
                                                                        MOD_LatFixMedUltReset) 
                             + l_GpsLatNordSud + CRLF);
            String l_GpsLonEstWest = inp_DatiGps.lonEstWest.ToString(  ) != "\0" ? 
                                     inp_DatiGps.lonEstWest.ToString( ) : " ";
            sb_MessGps.Append("Longitudine  " + String.Format("{0, 13:" + "##0.000 000} ", 
                                                              inp_DatiGps.lonFix) + l_GpsLonEstWest + 
                            "        ");
            sb_MessGps.Append("Lon.media da ult.reset " + String.Format("{0, 13:" + "##0.000 000} ", 
                                                                        MOD_LonFixMedUltReset) + 
                             l_GpsLonEstWest + CRLF);
            sb_MessGps.Append("Altezza SLM  " + String.Format("{0, 13:" + "###,##0.00} ", 
                                                              inp_DatiGps.altSLM) + "         ");
            sb_MessGps.Append("Alt.media da ult.reset " + String.Format("{0, 13:" + "###,##0.00} ", 
                                                                        MOD_AltSLMMedUltReset) + CRLF);
            sb_MessGps.Append("Qualità FIX     " + String.Format("{0:" + "##0} ", 
                                                                 inp_DatiGps.qualitaFix) + CRLF);
            sb_MessGps.Append("HDOP            " + String.Format("{0:" + "##0.00} ", 
                                                                 inp_DatiGps.horDOP) + CRLF); 
            // Without satellite data the report ends after HDOP, and both satellite sections are
            // skipped.
            if (inp_DatiGps.datiSat == null) return sb_MessGps.ToString( );
                    //Indica nessun messaggio di satelliti GSV ricevuto
            sb_MessGps.Append(A11B_RendiMessSatTracked(inp_DatiGps));
            sb_MessGps.Append(CRLF);             //Riga vuota di separazione riga
            sb_MessGps.Append(A11C_RendiMessSatInView(inp_DatiGps));
            return sb_MessGps.ToString( );
        }

	/// <summary>
	/// Lists PRN and SNR only for satellites with positive sat1IfTraked, in array order, so the two
	/// lists line up column by column; it then appends the two SNR averages and the tracked count.
	/// </summary>
	private static string A11B_RendiMessSatTracked(NS_MisureGps_Common.DatiGps inp_DatiGps) 
	{
            StringBuilder sb_MessGps = new StringBuilder(1000);
            sb_MessGps.Append("VDOP            " + inp_DatiGps.verDOP.ToString("##0.00"));
            sb_MessGps.Append(CRLF);
            sb_MessGps.Append("PDOP            " + inp_DatiGps.posDOP.ToString("##0.00"));
            sb_MessGps.Append(CRLF);
            // Each PRN is written as two digits plus a space, e.g. 7 becomes "07 ".
            String l_SatTrkPRN = "";
            for (int ind_sat = 0; ind_sat < inp_DatiGps.datiSat.Length; ind_sat++)
            {
                //Se sat. è tracked (con segnale >0) riporta il codice PRN
                if (inp_DatiGps.datiSat[ind_sat].sat1IfTraked > 0)    
                                   l_SatTrkPRN += inp_DatiGps.datiSat[ind_sat].satPRN.ToString("00 ");
            }
            sb_MessGps.Append("Sat.tracked PRN " + l_SatTrkPRN + CRLF);  
            String l_SatTrkSNR = "";
            for (int ind_sat = 0; ind_sat < inp_DatiGps.datiSat.Length; ind_sat++)
            {
                //Se sat. è tracked (con segnale >0) riporta il suo S.N.R.
                if (inp_DatiGps.datiSat[ind_sat].sat1IfTraked > 0)
                                  l_SatTrkSNR += inp_DatiGps.datiSat[ind_sat].satSNR.ToString("00 ");
            }
            sb_MessGps.Append("Sat.tracked SN  " + l_SatTrkSNR + 
                              "SN medio " + inp_DatiGps.snrMedioSatTracked.ToString("00.0 "));
            sb_MessGps.Append(" SN MedMob " + inp_DatiGps.snrMedioSatTrackedMedMob.ToString("00.0 "));
            sb_MessGps.Append("/ " + inp_DatiGps.numSatTracked.ToString() + " sat.tracked\r\n");
            return sb_MessGps.ToString( );
        }

	/// <summary>
	/// Writes one line for each entry with PRN above zero, followed by flag letters E, A and S when
	/// elevation, azimuth and SNR are positive, and T when sat1IfTraked equals 1.
	/// </summary>
	private static string A11C_RendiMessSatInView(NS_MisureGps_Common.DatiGps inp_DatiGps) 
	{
            StringBuilder sb_MessGps = new StringBuilder(1000);
            int num_tot_sat_in_view = 0;
            for (int ind_sat = 0; ind_sat < inp_DatiGps.datiSat.Length; ind_sat++) 
            {
               if (inp_DatiGps.datiSat[ind_sat].satPRN > 0)
               {
                    sb_MessGps.Append("Sat.in vista PRN " + 
                                      inp_DatiGps.datiSat[ind_sat].satPRN.ToString("00   "));
                    sb_MessGps.Append("El "  + inp_DatiGps.datiSat[ind_sat].satElevation.ToString("00")+ "°   ");
                    sb_MessGps.Append("Az "  + inp_DatiGps.datiSat[ind_sat].satAzimuth.ToString("000")+ "°   ");
                    sb_MessGps.Append("SN "  + inp_DatiGps.datiSat[ind_sat].satSNR.ToString("00 "));
                    sb_MessGps.Append(inp_DatiGps.datiSat[ind_sat].satElevation > 0 ? "E" : " ");
                    sb_MessGps.Append(inp_DatiGps.datiSat[ind_sat].satAzimuth > 0 ? "A" : " ");
                    sb_MessGps.Append(inp_DatiGps.datiSat[ind_sat].satSNR > 0 ? "S" : " ");
                    sb_MessGps.Append(inp_DatiGps.datiSat[ind_sat].sat1IfTraked == 1 ? "T" : " ");
                    sb_MessGps.Append(CRLF);
               }
               // Counted apart from the PRN check, so an entry with PRN zero but positive SNR
               // still adds to the "with signal" count.
               if (inp_DatiGps.datiSat[ind_sat].satSNR > 0) num_tot_sat_in_view++;
            }
            // The in-view total comes from the input, while the with-signal figure is the count
            // computed above; the two need not agree.
            sb_MessGps.Append("Num.tot sat. in vista " + inp_DatiGps.numSatInView.ToString("#0 "));
            sb_MessGps.Append(" (di cui " + num_tot_sat_in_view.ToString("#0 ") + "con segnale ");
            sb_MessGps.Append("e " + inp_DatiGps.numSatTracked.ToString("#0 ") + "tracked)\r\n");
            return sb_MessGps.ToString( );
        }

        #endregion
    }
}
