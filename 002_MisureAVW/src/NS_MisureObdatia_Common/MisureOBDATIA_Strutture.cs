using System;

namespace NS_MisureAvw_Common
{
    // Enumerativi e strutture dati dichiarate a livello di MODULE
    public struct DatiGrafico
    {
        /// <summary>
        /// Index range into the max/average/min data shown on the current chart page.
        /// </summary>
        public int IndMaxMediMinDa;  // Indice iniziale dati max/medi/min
        public int IndMaxMediMinA; // Indice finale dati max/medi/min
        /// <summary>
        /// Index range into the measurement table shown on the current chart page.
        /// </summary>
        public int IndTabMisDa;  // Indice iniziale tabella misure
        public int IndTabMisA; // Indice finale tabella misure
      
        public int NumRisposteKO; // Numero risposte errate
        public int NumRisposteOK; // Numero risposte corrette
        public int NumRichieste; // Numero richieste
        
        /// <summary>
        /// This is held separately from NumRisposteOK and NumRisposteKO, and nothing here keeps it
        /// equal to their sum.
        /// </summary>
        public int NumRisposteTot; // Numero risposte totali
       
        /// <summary>
        /// Requested page movement for the next redraw of the chart.
        /// </summary>
        public EnumSpostamento Spostamento; // Spostamento nelle pagine della vista grafica
 
    }
    // Struttura che contiene i dati da rilevare
    public struct DatiMis
    {
      // Variabili ORARIO
      public DateTime Ora; // Orario dei dati rilevati dall'analizzatore
      /// <summary>
      /// Reading time as a double, stored alongside the DateTime Ora.
      /// </summary>
      public double TimeDaUR; // Ora rilevazione

      // Variabili MISURE
      public double Corr; // Corrente
      public double CosFi; // Cosfi
      public double Freq; // Frequenza
      public double PotApp; // Potenza Apparente
      public double PotReale; // Potenza Reale
      public double PotReatt; // Potenza Reattiva
      public double Tens; // Tensione

      // Variabili MEDIO
      public double CorrMedUR; // Corrente
      /// <summary>
      /// The MedUR fields hold the averages taken over NumCicli cycles.
      /// </summary>
      public double CosFiMedUR; // Cosfi
      public double FreqMedUR; // Frequenza
      public double PotAppMedUR; // Potenza Apparente
      public double PotRealeMedUR; // Potenza Reale
      public double PotReattMedUR; // Potenza Reattiva
      public double TensMedUR; // Tensione

      // Variabili MINIMO
      public double CorrMin; // Corrente
      public double CosFiMin; // Cosfi
      public double FreqMin; // Frequenza
      public double PotAppMin; // Potenza Apparente
      public double PotRealeMin; // Potenza Reale
      public double PotReattMin; // Potenza Reattiva
      public double TensMin; // Tensione

      // Variabili MASSIMO
      public double CorrMax; // Corrente
      public double CosFiMax; // Cosfi
      public double FreqMax; // Frequenza
      public double PotAppMax; // Potenza Apparente
      public double PotRealeMax; // Potenza Reale
      public double PotReattMax; // Potenza Reattiva
      public double TensMax; // Tensione
      /// <summary>
      /// This is the cycle count behind the MedUR averages.
      /// </summary>
      public int NumCicli; // Numero di cicli su cui viene fatta la media
      public byte ColoreCambiato;

    } // fine DatiMis

    public struct DatiStatDaA {
      /// <summary>
      /// IndElemDa and IndElemA bound the rows these statistics cover.
      /// </summary>
      public int IndElemDa;  //'INDICE ELEMENTO TABELLA DATI IN OGGETTO
      public int IndElemA; //'INDICE ELEMENTO FINALE TABELLA DATI IN OGGETTO
      /// <summary>
      /// Set this when the statistics must be recomputed for the range.
      /// </summary>
      public bool DaRicalcolare;

      /// <summary>
      /// Only the statistical fields of this DatiMis are meaningful here.
      /// </summary>
      public DatiMis DatiMisSoloStat;
    }
    // Per memorizzazione struttura dati
    public enum EnumTipoMisura
    {
      /// <summary>
      /// The entries follow DatiMis field order: instantaneous values, then MedUR averages, then
      /// Min, then Max. Within each group the order is current, power factor, frequency, apparent,
      /// real and reactive power, then voltage.
      /// </summary>
      tipoCorr,
      tipoCosFi,
      tipoFreq,
      tipoPotApp,
      tipoPotReale,
      tipoPotReatt,
      tipoTens,
      tipoCorrMedUR,
      tipoCosFiMedUR,
      tipoFreqMedUR,
      tipoPotAppMedUR,
      tipoPotRealeMedUR,
      tipoPotReattMedUR,
      tipoTensMedUR,
      tipoCorrMin,
      tipoCosFiMin,
      tipoFreqMin,
      tipoPotAppMin,
      tipoPotRealeMin,
      tipoPotReattMin,
      tipoTensMin,
      tipoCorrMax,
      tipoCosFiMax,
      tipoFreqMax,
      tipoPotAppMax,
      tipoPotRealeMax,
      tipoPotReattMax,
      tipoTensMax,
    }
    public enum EnumSpostamento
    {
      /// <summary>
      /// Explicit values: Fine is the end, Inizio the start, and RestaDoveSei keeps the current
      /// page.
      /// </summary>
      Fine = 0,
      Inizio = 1,
      PagAvanti = 2,
      PagIndietro = 3,
      RestaDoveSei = 4
    }
}
