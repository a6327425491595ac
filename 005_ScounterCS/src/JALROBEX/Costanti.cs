/*
 * Declares plain value types and enumerations in several namespaces, with no behaviour of their
 * own; any meaning comes from the code that fills and reads them.
 */
namespace JALROBEX
{
    /// <summary>
    /// Members take the implicit values 0 to 14 in declared order, so inserting or reordering names
    /// shifts the numeric value of every later member.
    /// </summary>
    public enum EnumDatoVoluto
    {   TabStAmpMaxAudio
    ,   TabStDutFreq
    ,   TabStDutFreqErrPpb
    ,   TabStDutFreqMedia
    ,   TabStDutFreqMediaErrPpb
    ,   TabStDutFreqMediaUltResetErrorePpb
    ,   TabStDutPotInDb
    ,   TabStPkAmpInDbDaFft
    ,   TabStRFDutErrFreqMedPpb
    ,   TabStRFDutErrFreqPpbUltReset
    ,   TabStRFDutFreqMed
    ,   TabStSinad
    ,   TabStSRVero
    ,   TabStSRVeroErrorePpb
    ,   TabStTime


	};



    public struct StructFreqRel
    {   public double FreqRelDa
    ,   FreqRelA;
    };
public struct StructNoise
{   public double noiseDaSoloDB
,   noisePer1HzDB;
};
public struct StructPicchi
{   public double   AmpDB
,   AmpLin
,   Freq
,   NoiseLocaleDB;
};
public struct StructSinadSnN
{   public double  sinadDB
,   sSuNoiseEDistInDB
,   NoiseEDistInDB;
};

}



namespace SELLAVAN
{
    public enum EnumTipoOper
    {   Dividi
    ,   Moltiplica
    ,   Somma
    ,   Sottrai
		
	};
}

namespace ZALDAVAN
{
    /// <summary>
    /// Stored as a short: Curva is 0, Istogramma 1, Punti 2.
    /// </summary>
    public enum EnumTipoGrafico : short
{   Curva
    ,   Istogramma
    ,   Punti
    };
}

namespace ALRALIA
{
public struct StructAllan
    {
        public double AllanDev
        ,   AllanVar
        ,   AllanTau
        ,   AllanDevLog
        ,   AllanVarLog
        ,   AllanTauLog
        ;
       
    };

}


namespace ZensaRex
    {
        public struct TipoDatiBanda
        {
            public double AttenDB
            ,   Banda;
        }

        public struct TipoDatiSelett
        {
            /// <summary>
            /// Copying a TipoDatiSelett copies only this array reference, so both copies share the
            /// same elements; in a default value the field is null.
            /// </summary>
            public TipoDatiBanda[] TabBande ;

           public double    FreqMaxLevel
            ,   FreqMeno06Low
            ,   FreqMeno06High
            ,   MaxLevInDB
            ,   Ripple90PC
            ,   Ripple75PC;
        }
    }



namespace JalriTro
{
    public struct TipoNormBase
    {
      public double CorrAmpInDB
      ,   Freq;
        public int SampleRate;
    }
}
