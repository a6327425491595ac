/*
 * Maps each EnumTipoMisura to a caption: either a long descriptive name fixed at exactly 45
 * characters, or a short label returned as written.
 */
using NS_MisureFa2_Common;

namespace NS_MisureFa2_Nomi
{
  public class MisureFa2_Nomi
  {
    /// <summary>
    /// The chart code trims the long name for window titles and searches the short name for "Freq"
    /// to pick the Y number format, so the short labels of frequency types must keep that word.
    /// </summary>
    public static string RendiNomeTipoDato(EnumTipoMisura inp_TipoMis, bool inp_NomeLungo = true)
    {
      // i nomi vengono costruiti sulla stringa base e ricopiati sopra i 45 char

      string NomeStr;
      string RIS ;

      switch (inp_TipoMis)
      {
        case EnumTipoMisura.tipoErrore:
          NomeStr = "Errore in ppb" ;
          RIS = "Errore ppb" ;
          break;
        case EnumTipoMisura.tipoErrMediaDaReset:
          NomeStr = "Errore medio da ultimo reset in ppb " ;
          RIS = "Err.med.ult.res.ppb" ;
          break;
        case EnumTipoMisura.tipoErrMM10:
          NomeStr = "Errore media mobile 10 elementi in ppb " ;
          RIS = "Err.MM 10 el.ppb" ;
          break;
        case EnumTipoMisura.tipoErrMM100:
           NomeStr = "Errore media mobile 100 elementi in ppb " ;
          RIS = "Err.MM 100 el.ppb" ;
          break;
        case EnumTipoMisura.tipoDevAllan:
          NomeStr = "Deviazione di Allan in ppb " ;
          RIS = "Dev.Allan ppb " ;
          break;
        case EnumTipoMisura.tipoFreq:
          NomeStr = "Frequenza ultimo ciclo in Hz " ;
          RIS = "Freq. Hz " ;
          break;
        case EnumTipoMisura.tipoMaxFreq:
          NomeStr = "Frequenza massima in Hz " ;
          RIS = "Freq.max Hz " ;
          break;
        case EnumTipoMisura.tipoFreqMediaDaReset:
           NomeStr = "Frequenza media da ultimo reset in Hz " ;
          RIS = "Freq.med.ult.res. Hz " ;
          break;
        case EnumTipoMisura.tipoFreqMM10:
          NomeStr = "Frequenza media mobile 10 elementi in Hz " ;
          RIS = "Freq.MM 10 el. Hz " ;
          break;
        case EnumTipoMisura.tipoFreqMM100:
          NomeStr = "Frequenza media mobile 100 elementi in Hz " ;
          RIS = "Freq.MM 100 el. Hz " ;
          break;
        case EnumTipoMisura.tipoMinFreq:
          NomeStr = "Frequenza minima in Hz " ;
          RIS = "Freq.min. Hz " ;
          break;
				default:
          NomeStr = "*** TIPO DATO NON PREVISTO IN RendiNomeTipoDato ***" ;
          RIS = "*** TIPO DATO IGNOTO RendiNomeTipoDato ***" ;
          break;
			}

      // Appending 45 spaces and then taking the first 45 characters pads short names and cuts long
      // ones. For example, "Errore in ppb" (13 characters) gains 32 spaces, while the longer
      // default text is truncated.
      NomeStr = (NomeStr + "                                             ").Substring(0, 45);

      if (inp_NomeLungo)
      {
        return (NomeStr);
      }
      else
      {
        // Short labels are not padded, so some keep the trailing space written in the switch.
        return (RIS);
      }
    }
  }
}
