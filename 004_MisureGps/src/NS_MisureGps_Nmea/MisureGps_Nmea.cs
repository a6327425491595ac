/*
 * Parses NMEA sentences read from a serial line and collects them into a growing table of GPS
 * measurements owned by the caller, who passes the table and the index of its last element by ref.
 * A line is first filtered by sentence type, then checked against its XOR checksum, then routed by
 * type. A GGA sentence opens a new element with time, position and fix quality. GSA and GSV
 * sentences that follow fill that same element with the active satellites, DOP values and
 * per-satellite data. When the last GSV record of a group arrives, tracked satellites are marked,
 * their mean SNR is computed and a ten-element moving average is stored, so GSA must arrive before
 * that record for the marking to see its PRN list.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using PrinoVel;
using NS_MisureGps_Common;

namespace NS_MisureGps_Nmea
 {
    static class MisureGps_Nmea
      {
        /// <summary>
        /// Shared start time for every call. The default value (year 1) means no GGA has been
        /// stored yet, and it is never reset here.
        /// </summary>
        private static System.DateTime MOD_A05_TimePrimaMisura;

        public static void ElabRigaDellaSeriale(string  inp_RigaLetta, bool inp_ColCambiato, ref DatiGps[] io_TabMis, ref int io_IndUltElem)
          {
            A_ElabRigaDellaSeriale(inp_RigaLetta, inp_ColCambiato, ref io_TabMis, ref io_IndUltElem);
            return;
          } // Fine funzione ElabRigaDellaSeriale

        /// <summary>
        /// Each line updates at most one element. Only GGA moves the index forward, and GSA and GSV
        /// always write to the element GGA last opened.
        /// </summary>
        private static void A_ElabRigaDellaSeriale(string  inp_RigaLetta, bool inp_ColCambiato, ref DatiGps[] io_TabMis, ref int io_IndUltElem)
          {
            // Contains matches the tag anywhere in the line. GLL, RMC and VTG are dropped
            // silently, and other unknown lines are traced before they are dropped.
            if ( !inp_RigaLetta.Contains("$GPGGA")  &&  !inp_RigaLetta.Contains("$GPGSA")  &&  !inp_RigaLetta.Contains("$GPGSV") )
              {
                if ( !inp_RigaLetta.Contains("$GPGLL")  &&  !inp_RigaLetta.Contains("$GPRMC")  &&  !inp_RigaLetta.Contains("$GPVTG") )
                    Trace.WriteLine("Scartata: " + inp_RigaLetta);
                return;
              }

            if ( !A00_RendiSeChecksumOK(inp_RigaLetta) )
              {
                Trace.Write("Checksum errato; " + inp_RigaLetta);
                return;
              }

            if (  inp_RigaLetta.Contains("$GPGGA") )
              {
                // The GGA parser reads fields 1 to 9, so ten comma-separated fields are the
                // minimum.
                if (A01_RendiNumCampi(inp_RigaLetta) < 10)
                  {
                    Trace.WriteLine("Campi insufficienti: " + inp_RigaLetta);
                    return;
                  }

                Dati_GGA wDatiGGA = A93_RendiDatiGGADaStringa(inp_RigaLetta);
                // The index is incremented before the table is grown, so the new index always has
                // a slot before it is written.
                io_IndUltElem = io_IndUltElem + 1;
                A02_SeServeIngrandisciTabMisure(io_IndUltElem, ref io_TabMis);
                A05_AggiornaDatiSatAttiviDaRigaGGA(wDatiGGA, io_IndUltElem, inp_ColCambiato, ref io_TabMis[io_IndUltElem]);
                return;
              }

            if (  inp_RigaLetta.Contains("$GPGSA") )
              {
                if (io_IndUltElem < 0)       // Se non sono ancora arrivato a una nuova misura non c'è niente da fare
                    return;

                // The GSA parser reads fields up to index 17, so 18 fields are required.
                if (A01_RendiNumCampi(inp_RigaLetta) < 18)
                  {
                    Trace.WriteLine("Campi insufficienti: " + inp_RigaLetta);
                    return;
                  }

                A06_AggiornaDatiSatAttivi(A94_RendiDatiGSADaStringa(inp_RigaLetta), ref io_TabMis[io_IndUltElem]);
                return;
              }

            if (  inp_RigaLetta.Contains("$GPGSV") )
              {
                if (io_IndUltElem < 0)       // Se non sono ancora arrivato a una nuova misura non c'è niente da fare
                    return;

                // Only the header fields 1 to 3 are guaranteed here. The satellite blocks are
                // bounds-checked inside the parser.
                if (A01_RendiNumCampi(inp_RigaLetta) < 4)
                  {
                    Trace.WriteLine("Campi insufficienti: " + inp_RigaLetta);
                    return;
                  }

                Dati_GSV wDatiGSV = A95_RendiDatiGSVDaStringa(inp_RigaLetta);
                A07_AggiornaDatiSatVisibili(wDatiGSV, ref io_TabMis[io_IndUltElem]);
                // Runs once per GSV group, at the same point where the element's mean SNR has just
                // been computed, so the moving average includes the current value.
                if (wDatiGSV.numRecord == wDatiGSV.numTotRecord)
                    A08_AggiornaSNMediaMobile(io_IndUltElem, 10, ref io_TabMis);
                return;
              }
            System.Diagnostics.Trace.WriteLine("Riga sconosciuta: " + inp_RigaLetta);
            return;

          } // Fine funzione A_ElabRigaDellaSeriale

        /// <summary>
        /// XORs the UTF-8 bytes between the '$' and the '*' and compares the result with the two
        /// hex digits. The line must end with '*', two digits and exactly one more character. For
        /// example, "$AB*03" plus one trailing character gives "AB", 0x41^0x42 = 0x03, and "03"
        /// matches. X2 yields uppercase hex, so a lowercase checksum fails.
        /// </summary>
        private static bool A00_RendiSeChecksumOK(string  inp_RigaLetta)
          {
            Encoding    wEnc = Encoding.UTF8;
            byte        wBt;
            byte        wByteChk     = 0x00;
            string      wRigaLettaSB = inp_RigaLetta.Substring(1, inp_RigaLetta.Length - 5);      // Toglie: $. poi * + checksum + <CR><LF>
            byte[]      wTabCaratt   = wEnc.GetBytes(wRigaLettaSB);

            for (int i=0;  i < wTabCaratt.Length; i++)        // Per ciascun carattere...
              {
                wBt = wTabCaratt[i];   wByteChk ^= wBt;     // Esegui il Byte XOR bit per bit
              }
            wBt = wByteChk;

            if (wBt.ToString("X2") == inp_RigaLetta.Substring(inp_RigaLetta.Length - 3, 2))
                return true;
            else
                return false;
          } // Fine funzione A00_RendiSeChecksumOK

        /// <summary>
        /// Counts the tag as a field. For example, "$GPGSV,3,1,12" gives 4.
        /// </summary>
        private static int A01_RendiNumCampi(string  inp_RigaLetta)
          {
            return inp_RigaLetta.Split(',').Length;
          } // Fine funzione A01_RendiNumCampi

        /// <summary>
        /// Grows only when the index equals the length, because the index rises by one per GGA. The
        /// doubled array replaces the caller's reference, and a table of length zero would stay at
        /// length zero.
        /// </summary>
        private static void A02_SeServeIngrandisciTabMisure(int inp_IndUltElemTabMis, ref DatiGps[] io_TabMis)
          {
            if (inp_IndUltElemTabMis >= io_TabMis.Length)       // Devo aggiungere un elemento perché questo non l'ho mai visto
                io_TabMis = GT_Array.RendiPreserveArrayGenRedim(io_TabMis, 2 * io_TabMis.Length);

            return;
          } // Fine funzione A02_SeServeIngrandisciTabMisure

        private static void A05_AggiornaDatiSatAttiviDaRigaGGA(Dati_GGA inp_DatiGGA, int inp_IndUltElemTabMis, bool inp_ColCambiato, ref DatiGps io_ElemTabMis)
          {
            io_ElemTabMis.oraUTC         = inp_DatiGGA.oraUTC;
            io_ElemTabMis.numSatTracked  = inp_DatiGGA.numSatTracked;
            io_ElemTabMis.latFix         = inp_DatiGGA.latFix;
            io_ElemTabMis.latNordSud     = inp_DatiGGA.latNordSud;
            io_ElemTabMis.lonFix         = inp_DatiGGA.lonFix;
            io_ElemTabMis.lonEstWest     = inp_DatiGGA.lonEstWest;
            io_ElemTabMis.altSLM         = inp_DatiGGA.altSLM;
            io_ElemTabMis.horDOP         = inp_DatiGGA.horDOP;
            io_ElemTabMis.qualitaFix     = inp_DatiGGA.qualitaFix;

            // NumCicli stores the element's own index in the table.
            io_ElemTabMis.NumCicli       = inp_IndUltElemTabMis;
            io_ElemTabMis.coloreCambiato = (byte) (inp_ColCambiato ? 1 : 0);

            // The first GGA sets the start time, so its TimeInSec is 0 and later elements count
            // seconds from it.
            if (MOD_A05_TimePrimaMisura.Year == 1)
                MOD_A05_TimePrimaMisura = System.DateTime.Now;
            io_ElemTabMis.TimeInSec      = (DateTime.Now - MOD_A05_TimePrimaMisura).TotalSeconds;
          } // Fine funzione A05_AggiornaDatiSatAttiviDaRigaGGA

        private static void A06_AggiornaDatiSatAttivi(Dati_GSA inp_DatiGSA, ref DatiGps io_ElemTabMis)
          {
            io_ElemTabMis.selezAutoOrManual = inp_DatiGSA.selezAutoOrManual;
            io_ElemTabMis.tipoFix           = inp_DatiGSA.tipoFix;
            io_ElemTabMis.posDOP            = inp_DatiGSA.posDOP;
            io_ElemTabMis.verDOP            = inp_DatiGSA.verDOP;
            io_ElemTabMis.satFixPRN         = inp_DatiGSA.satFixPRN;
          } // Fine funzione A06_AggiornaDatiSatAttivi

        /// <summary>
        /// datiSat is indexed by PRN (0 to 40). The first record of a group clears it, and later
        /// records of the same group add to it.
        /// </summary>
        private static void A07_AggiornaDatiSatVisibili(Dati_GSV inp_DatiGSV, ref DatiGps io_ElemTabMis)
          {
            io_ElemTabMis.numSatInView = inp_DatiGSV.numSatInView;
            if (inp_DatiGSV.numRecord == 1  ||  io_ElemTabMis.datiSat == null)       // Ogni numero di misurazioni devo reazzerare i dati dei satelliti
                io_ElemTabMis.datiSat = new DatiSatellite[41];    // Indici da 0 a 40 compresi

            for (int i=0;  i<inp_DatiGSV.datiSat.Length;  i++)
              {
                // PRNs of 41 or more are dropped. A satellite slot that the GSV line did not fill
                // has PRN 0 and lands in index 0.
                if (inp_DatiGSV.datiSat[i].satPRN < io_ElemTabMis.datiSat.Length)
                    io_ElemTabMis.datiSat[inp_DatiGSV.datiSat[i].satPRN] = inp_DatiGSV.datiSat[i];
              }
            
            if (inp_DatiGSV.numRecord == inp_DatiGSV.numTotRecord)
                A07A_AggiornaDatiSatelliti(ref io_ElemTabMis);
          } // Fine funzione A07_AggiornaDatiSatVisibili

        /// <summary>
        /// Marks every PRN listed by GSA as tracked and sums their SNR, but divides by the GGA
        /// satellite count. For example, PRNs with SNR 40 and 30 and a count of 2 give 35, while a
        /// count of 3 gives about 23.3.
        /// </summary>
        private static void A07A_AggiornaDatiSatelliti(ref DatiGps io_ElemTabMis)
          {
            float wSNRSum = 0;
            // satFixPRN stays null when no GSA has updated this element, and the mean then comes
            // out as 0.
            for (int i=0;  io_ElemTabMis.satFixPRN != null  &&  i<io_ElemTabMis.satFixPRN.Length;  i++)
              {
                // Zero entries are empty GSA slots and are skipped.
                if (io_ElemTabMis.satFixPRN[i] > 0  &&  io_ElemTabMis.satFixPRN[i] < io_ElemTabMis.datiSat.Length)
                  {
                    io_ElemTabMis.datiSat[io_ElemTabMis.satFixPRN[i]].sat1IfTraked = 1;
                    wSNRSum += io_ElemTabMis.datiSat[io_ElemTabMis.satFixPRN[i]].satSNR;
                  }
              }

            if (io_ElemTabMis.numSatTracked > 0)
                io_ElemTabMis.snrMedioSatTracked = wSNRSum / io_ElemTabMis.numSatTracked;
            else
                io_ElemTabMis.snrMedioSatTracked = 0;
          } // Fine funzione A07A_AggiornaDatiSatelliti

        private static void A08_AggiornaSNMediaMobile(int inp_IndUltElemTabMis, int inp_NumInMM, ref DatiGps[] io_TabMis)
          // Calcolo della media mobile del SNR medio su inp_NumInMM valori. Agisce sull'elemento di inp_IndUltElemTabMis di io_TabMis[]
          {
            int wN = 0;
            double wSomma = 0;
            // The window stops at index 0, so early elements average fewer values. At index 3 with
            // a window of 10, elements 0 to 3 give wN = 4.
            for (int i = inp_IndUltElemTabMis;  i >= 0  && i > (inp_IndUltElemTabMis - inp_NumInMM);  i--)
              {
                wN++;
                wSomma += io_TabMis[i].snrMedioSatTracked;
              }
            io_TabMis[inp_IndUltElemTabMis].snrMedioSatTrackedMedMob = wSomma / wN;
          } // Fine funzione A08_AggiornaSNMediaMobile

        private static Dati_GGA A93_RendiDatiGGADaStringa(string inp_RigaLetta)
         {
           char[]       wArSep = {'@'};
           string[]     wTabStr;
           Dati_GGA     wDatiGGA;

           // Commas become the field separator, then dots become commas, so TryParse with the
           // format below expects a comma as the decimal separator.
           inp_RigaLetta = inp_RigaLetta.Replace(',', '@');
           inp_RigaLetta = inp_RigaLetta.Replace('.', ',');
           NumberFormatInfo wNfi = new NumberFormatInfo { NumberDecimalSeparator = "," };

           wDatiGGA = new Dati_GGA();
           wTabStr  = inp_RigaLetta.Split(wArSep);

           // An empty time field is padded to six blanks so the substrings cannot go out of range.
           // The blanks then fail the parse below, and an element with only default values is
           // returned.
           if (wTabStr[1].Length < 6)       // Pulizia in caso di Time non valorizzato
               wTabStr[1] = wTabStr[1].PadRight(6);
           
           wTabStr[1]          = wTabStr[1].Substring(0, 6);
           int wHour;
           if (!int.TryParse(wTabStr[1].Substring(1, 2), out wHour))   // 1° Char non è un'ora, allora return
               return wDatiGGA;
           
           int wHH, wMM, wSS;
           int.TryParse(wTabStr[1].Substring(0, 2), out wHH);   // Controlli non necessari, tanto sappiamo che  char sono numeriche
           int.TryParse(wTabStr[1].Substring(2, 2), out wMM);
           int.TryParse(wTabStr[1].Substring(4, 2), out wSS);
           // Out-of-range time parts leave every other field at its default. The date part of
           // oraUTC is fixed, so only the time of day carries information.
           if (wHH < 0 || wHH > 23 || wMM < 0 || wMM > 59 || wSS < 0 || wSS > 59)
               return wDatiGGA;
           wDatiGGA.oraUTC     = new DateTime(2000, 1, 1, wHH, wMM, wSS);

           double wLat, wLon;
           // ddmm.mmmm to degrees: 4530.6000 gives floor(45.306) = 45, then 30.6 / 60 = 0.51, so
           // 45.51.
           if (double.TryParse(wTabStr[2], NumberStyles.Float, wNfi, out wLat))    // Conversione da decimal degree + decimal minute in decimal degree
             {
               double wInt     = Math.Floor(wLat / 100.0);
               wDatiGGA.latFix = wInt  +  ( (wLat - 100.0 * wInt) / 60.0);
               // Any value other than "N" is stored as 'S'.
               wDatiGGA.latNordSud = (wTabStr[3] == "N") ? 'N' : 'S';
             }

           if (double.TryParse(wTabStr[4], NumberStyles.Float, wNfi, out wLon))    // Conversione da decimal degree + decimal minute in decimal degree
             {
               double wInt     = Math.Floor(wLon / 100.0);
               wDatiGGA.lonFix = wInt  +  ( (wLon - 100.0 * wInt) / 60.0);
               // Any value other than "E" is stored as 'W'.
               wDatiGGA.lonEstWest = (wTabStr[5] == "E") ? 'E' : 'W';
             }

           byte wByte;
           if (byte.TryParse(wTabStr[6], out wByte))
               wDatiGGA.qualitaFix = wByte;

           if (byte.TryParse(wTabStr[7], out wByte))
               wDatiGGA.numSatTracked = wByte;

           float wFloat;
           if (float.TryParse(wTabStr[8], NumberStyles.Float, wNfi, out wFloat))
               wDatiGGA.horDOP = wFloat;

           if (float.TryParse(wTabStr[9], NumberStyles.Float, wNfi, out wFloat))
               wDatiGGA.altSLM = wFloat;

           return wDatiGGA;
         } // Fine funzione A93_RendiDatiGGADaStringa

        /// <summary>
        /// Field layout: 1 is the selection mode, 2 the fix type, 3 to 14 the twelve PRN slots, 15
        /// PDOP, 16 HDOP and 17 VDOP followed by the checksum.
        /// </summary>
        private static Dati_GSA A94_RendiDatiGSADaStringa(string inp_RigaLetta)
          {
            char[]      wArSep = {'@'};
            string[]    wTabStr;
            Dati_GSA    wDatiGSA;

            inp_RigaLetta = inp_RigaLetta.Replace(',', '@');
            inp_RigaLetta = inp_RigaLetta.Replace('.', ',');
            NumberFormatInfo wNfi = new NumberFormatInfo { NumberDecimalSeparator = "," };

            wDatiGSA = new Dati_GSA();
            wTabStr  = inp_RigaLetta.Split(wArSep);

            // Any value other than "A" is stored as 'M'.
            wDatiGSA.selezAutoOrManual  = (wTabStr[1] == "A") ? 'A' : 'M';

            byte wByte;
            if (byte.TryParse(wTabStr[2], out wByte))
                wDatiGSA.tipoFix = wByte;

            wDatiGSA.satFixPRN = new byte[12];
            for (int i=0;  i < 12;  i++)
              {
                byte wByte1;
                // Empty PRN fields leave a zero, which the tracked-satellite step skips.
                if (byte.TryParse(wTabStr[3 + i], out wByte1))
                    wDatiGSA.satFixPRN[i] = wByte1;
              }

            float wFloat;
            if (float.TryParse(wTabStr[15], NumberStyles.Float, wNfi, out wFloat))
                wDatiGSA.posDOP = wFloat;
            if (float.TryParse(wTabStr[16], NumberStyles.Float, wNfi, out wFloat))
                wDatiGSA.horDOP = wFloat;

            // The last field still carries "*hh", so it is cut at the asterisk before it is
            // parsed.
            int wPosAst = wTabStr[17].IndexOf('*');
            if (wPosAst >= 0)
                wTabStr[17] = wTabStr[17].Substring(0, wPosAst);
            if (float.TryParse(wTabStr[17], NumberStyles.Float, wNfi, out wFloat))
                wDatiGSA.verDOP = wFloat;
            
            return wDatiGSA;
          } // Fine funzione A94_RendiDatiGSADaStringa

        private static Dati_GSV A95_RendiDatiGSVDaStringa(string inp_RigaLetta)
          {
            char[]              wArSep = {'@'};
            string[]            wTabStr;
            Dati_GSV            wDatiGSV;
            byte                wByte;

            inp_RigaLetta = inp_RigaLetta.Replace(',', '@');
            inp_RigaLetta = inp_RigaLetta.Replace('.', ',');

            wDatiGSV = new Dati_GSV();
            wTabStr  = inp_RigaLetta.Split(wArSep);

            // The last field holds the checksum after '*', which is removed here.
            int wNumParImp = wTabStr.Length - 1;
            int wPosAst = wTabStr[wNumParImp].IndexOf('*');
            if (wPosAst >= 0)
                wTabStr[wNumParImp] = wTabStr[wNumParImp].Substring(0, wPosAst);
            if (wTabStr[wNumParImp] == "")      // Cioè l'ultimo campo che doveva essere il Signal ID è vuoto. Lo metto pari a "0"
                wTabStr[wNumParImp] = "0";

            if (byte.TryParse(wTabStr[1], out wByte))
                wDatiGSV.numTotRecord = wByte;

            if (byte.TryParse(wTabStr[2], out wByte))
                wDatiGSV.numRecord = wByte;

            if (byte.TryParse(wTabStr[3], out wByte))
                wDatiGSV.numSatInView = wByte;

            // Satellite blocks have four fields each (PRN, elevation, azimuth, SNR), starting at
            // index 4. A block missing any of its fields stops the loop.
            wDatiGSV.datiSat = new DatiSatellite[4];
            for (int i=0;  i<4;  i++)
              {
                // For example, a last record with three satellites has 16 fields. Block 2 ends at
                // index 15 and fits, while block 3 would need index 19, so that slot keeps PRN 0.
                if (4 + 4*i + 3 >= wTabStr.Length)
                    break;
                byte wByte1;
                if (byte.TryParse(wTabStr[4 + 4*i], out wByte1))
                    wDatiGSV.datiSat[i].satPRN = wByte1;

                if (byte.TryParse(wTabStr[4 + 4*i + 1], out wByte1))
                    wDatiGSV.datiSat[i].satElevation = wByte1;

                short wShort;
                if (short.TryParse( wTabStr[4 + 4*i + 2], out wShort))
                    wDatiGSV.datiSat[i].satAzimuth = wShort;

                // An empty SNR field leaves 0, which then counts as zero in the tracked mean.
                if (byte.TryParse(wTabStr[4 + 4*i + 3], out wByte1))
                    wDatiGSV.datiSat[i].satSNR = wByte1;

              }
            return wDatiGSV;
          } // Fine funzione A95_RendiDatiGSVDaStringa
      } // Fine classe     MisureGps_Nmea
 } // Fine namespace NS_MisureGps_Nmea
