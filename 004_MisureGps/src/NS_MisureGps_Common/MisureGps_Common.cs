/*
 * Shared data shapes for GPS measurement and chart code. Dati_GGA, Dati_GSA and Dati_GSV carry
 * fields of the NMEA sentences of those names, and DatiGps merges them with timing and SNR values.
 * The remaining types hold chart index ranges, the scroll mode and the measurement kind.
 */
using System;

namespace NS_MisureGps_Common
{
    #region " Enum "
    public enum EnumSpostamento : int
    {
        Fine = 0,
        CorreDoveSei = Fine, // il grafico segue i dati piu' recenti
        /// <summary>
        /// Because CorreDoveSei aliases Fine, both are 0, and the members from Inizio on run 1 to
        /// 4; turning 0 into text may give either name.
        /// </summary>
        Inizio,
        PagAvanti,
        PagIndietro,
        RestaDoveSei
    }
    #endregion

    #region " Strutture "
    public struct Dati_GGA
    {
        public DateTime oraUTC;
        public double latFix;
        public char latNordSud;
        public double lonFix;
        public char lonEstWest;
        public byte qualitaFix;
        public byte numSatTracked;
        public float horDOP;
        public float altSLM;
    }

    public struct Dati_GSA
    {
        public char selezAutoOrManual;
        public byte tipoFix;
        /// <summary>
        /// Copying the struct copies only the array reference, so both copies share one satFixPRN;
        /// in a default instance it is null.
        /// </summary>
        public byte[] satFixPRN;
        public float posDOP;
        public float horDOP;
        public float verDOP;
    }

    public struct Dati_GSV
    {
        public byte numSatInView;
        public byte numTotRecord;
        public byte numRecord;
        public DatiSatellite[] datiSat;
    }

    public struct DatiSatellite
    {
        public byte satPRN;
        public byte satElevation;
        public short satAzimuth;
        public byte satSNR;
        public byte sat1IfTraked;
    }

    /// <summary>
    /// horDOP appears once here. As in the smaller structs, satFixPRN and datiSat are shared
    /// between copies and null in default(DatiGps).
    /// </summary>
    public struct DatiGps
    {
        public DateTime oraUTC;
        public double TimeInSec;
        public int NumCicli;
        public byte numSatTracked;
        public double latFix;
        public char latNordSud;
        public double lonFix;
        public char lonEstWest;
        public byte qualitaFix;
        public float horDOP;
        public float altSLM;
        //
        public char selezAutoOrManual;
        public byte tipoFix;
        public byte[] satFixPRN;
        public float posDOP;
        public float verDOP;
        //
        public byte numSatInView;
        public DatiSatellite[] datiSat;
        public double snrMedioSatTracked;
        public double snrMedioSatTrackedMedMob;
        public byte coloreCambiato;
    }

    public struct DatiMostraDaA
    {
        public int IndElemDa;
        public int IndElemA;
        public double MediaPrnGrafPri;
        public double MediaPrnGrafSec;
    }

    public struct DatiGrafico
    {
        public int IndTabMisDa;
        public int IndTabMisA;
        public EnumSpostamento Spostamento;
    }
    #endregion
}

namespace NS_MisureGps_Opzioni
{
    #region " Enum "
    public enum EnumTipoMisura
    {
        tipoValore,
        tipoMaxVal,
        tipoValMed,
        tipoValMM10,
        tipoValMM100,
        tipoMinVal
    }
    #endregion
}
