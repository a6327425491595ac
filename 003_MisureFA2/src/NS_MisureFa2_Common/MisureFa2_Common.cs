using System;

namespace NS_MisureFa2_Common
{
    // Enumerativi e strutture dati dichiarate a livello di MODULE
    public struct DatiGrafico
    {
        public int IndTabMisDa;  // Indice iniziale tabella misure
        public int IndTabMisA; // Indice finale tabella misure
        public int NumRisposteKO; // Numero risposte errate
        public int NumRisposteOK; // Numero risposte corrette
        public int NumRisposteTot; // Numero risposte totali
        public EnumSpostamento Spostamento; // Spostamento nelle pagine della vista grafica
    }

    // Struttura che contiene i dati rilevati dal frequenzimetro
    public struct DatiMis
    {
        public DateTime Ora; // Orario della lettura
        public double TimeDaUR; // secondi dall'ultimo reset
        public int NumCicli; // Numero di letture
        public double Freq; // Frequenza in Hz
        public double Errore; // Errore in ppb rispetto a FreqNominale
        public double FreqMediaMob10;
        public double FreqMediaMob100;
        public double ErrMediaMob10;
        public double ErrMediaMob100;
        public double FreqMediaDaReset;
        public double ErrMediaDaReset;
        public double MaxFreq;
        public double MinFreq;
        public byte ColoreCambiato;
    }

    public struct DatiStatDaA
    {
        public int IndElemDa;  // INDICE ELEMENTO INIZIALE TABELLA DATI IN OGGETTO
        public int IndElemA; // INDICE ELEMENTO FINALE TABELLA DATI IN OGGETTO
        public bool DaRicalcolare;
        public DatiMis DatiMisSoloStat;
    }

    // Per memorizzazione struttura dati: i valori sono salvati nel file opzioni
    public enum EnumTipoMisura
    {
        tipoErrore,
        tipoErrMediaDaReset,
        tipoErrMM10,
        tipoErrMM100,
        tipoDevAllan,
        tipoFreq,
        tipoMaxFreq,
        tipoFreqMediaDaReset,
        tipoFreqMM10,
        tipoFreqMM100,
        tipoMinFreq,
    }

    public enum EnumSpostamento
    {
        Fine = 0,
        Continua = Fine, // il grafico segue le nuove letture
        Inizio = 1,
        PagAvanti = 2,
        PagIndietro = 3,
        RestaDoveSei = 4
    }
}
