/*
 * Maps an integer data code to three things: a value read from a DatiGps record, a display label,
 * and a Y-axis format mask. Codes -7 through -1 select whole-fix fields of the record. Any other
 * code is used as an index into the record's datiSat array and returns that entry's satSNR. The
 * public methods only forward to the private workers. RendiTabValori applies the value mapping to
 * each record from index 0 up to a given last index, and can flatten the leading samples.
 */
using System.Windows.Forms;
using NS_MisureGps_Common;

namespace NS_MisureGps_Estrai
   {
   internal static class MisureGps_Estrai
      {
      #region PUBLIC
      /// <summary>
      /// Labels follow the same code set as W91_RendiValoreDaDatoMis, so a label always matches the
      /// value read for that code.
      /// </summary>
      public static string RendiDescrDaCodDato(int inp_CodDatoVoluto)
      {
         return W92_RendiDescrDaNumDato(inp_CodDatoVoluto: inp_CodDatoVoluto);
      }



      public static string RendiFormatYDaCodDato(int inp_CodDatoVoluto)
      {
         return W93_RendiFormatYDaCodDato(inp_CodDatoVoluto: inp_CodDatoVoluto);
      }



      /// <summary>
      /// inp_IndUltElemTabMis is an inclusive last index, not a count. inp_TabMis must therefore
      /// hold at least that many elements plus one.
      /// </summary>
      public static double[] RendiTabValori(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis, int inp_CodDatoVoluto, int inp_NumDaSpianare = 0)
      {
         return B_RendiTabValori(inp_IndUltElemTabMis, inp_TabMis, inp_CodDatoVoluto, inp_NumDaSpianare);
      }



      public static double RendiValoreDaDatoMis(DatiGps inp_ElemTabMis, int inp_CodDatoVoluto)
      {
         return W91_RendiValoreDaDatoMis(inp_ElemTabMis, inp_CodDatoVoluto);
      }
      #endregion PUBLIC
      #region UTILITY
      static  double[] B_RendiTabValori(int inp_IndUltElemTabMis,
                                        DatiGps[] inp_TabMis,
                                        int inp_PrnDiCuiGrafPri, int inp_NumDaSpianare = 0)
      {
            // The table is one longer than the last index because the index is inclusive. For
            // example, a last index of 99 gives 100 values.
            double[] ret_Tab          = new double[inp_IndUltElemTabMis + 1];
            for (int k                = 0; k <= inp_IndUltElemTabMis; k++)
               ret_Tab[k]             = W91_RendiValoreDaDatoMis(inp_ElemTabMis: inp_TabMis[k],
                                                                 inp_CodDatoVoluto: inp_PrnDiCuiGrafPri);
            // Flattening applies only when the count is positive and below one fifth of the last
            // index, using integer division. With a last index of 99 the limit is 19, so a count
            // of 5 copies ret_Tab[5] into ret_Tab[0..4]. A count of 19 or more is ignored.
            if (inp_NumDaSpianare > 0 && inp_NumDaSpianare < inp_IndUltElemTabMis / 5)
            for (int k = 0; k < inp_NumDaSpianare; k++) ret_Tab[k] = ret_Tab[inp_NumDaSpianare];

            return ret_Tab;
         }




      static double W91_RendiValoreDaDatoMis(DatiGps inp_ElemTabMis,
                                             int inp_CodDatoVoluto)
         {
         double ret_Val;

         switch (inp_CodDatoVoluto)
            {
            case -7: ret_Val    = inp_ElemTabMis.numSatTracked;                break;

            case -6: ret_Val    = inp_ElemTabMis.lonFix;                       break;
            case -5: ret_Val    = inp_ElemTabMis.latFix;                       break;
            case -4: ret_Val    = inp_ElemTabMis.altSLM;                       break;
            case -3: ret_Val    = inp_ElemTabMis.posDOP;                       break;
            case -2: ret_Val    = inp_ElemTabMis.snrMedioSatTrackedMedMob;     break;
            case -1: ret_Val    = inp_ElemTabMis.snrMedioSatTracked;           break;
            default:
                  // A record with no satellite table yields 0 for every satellite code instead of
                  // indexing into a null array.
                  if (inp_ElemTabMis.datiSat == null) return 0;
                  // The code is the array index itself. It must be non-negative and inside
                  // datiSat's bounds. Negative codes below -7 also reach this branch.
                  ret_Val       = inp_ElemTabMis.datiSat[inp_CodDatoVoluto].satSNR;
                  break;
            }

         return ret_Val;

         }




      static string W92_RendiDescrDaNumDato(int inp_CodDatoVoluto)
      {
         string ret_Desc;
         switch (inp_CodDatoVoluto)
            {
            case -7: ret_Desc = "Num sat trk";                  break;
            case -6: ret_Desc = "Longitudine";                  break;
            case -5: ret_Desc = "Latitudine";                   break;
            case -4: ret_Desc = "Altezza m slm";                break;
            case -3: ret_Desc = "Position DOP";                 break;
            case -2: ret_Desc = "Media mob SN medio sat trk";   break;
            case -1: ret_Desc = "SN medio sat trk";             break;
            // The "00" format pads single digits, so code 3 gives "SN sat num 03".
            default: ret_Desc = "SN sat num " + inp_CodDatoVoluto.ToString(format: "00"); break;
            }


         return ret_Desc;
      }



      /// <summary>
      /// Each mask is a composite format with a right-aligned field width of 12. MisureGps_GrafMain
      /// narrows it by replacing the text "12:", so that text must stay in these strings.
      /// </summary>
      static string W93_RendiFormatYDaCodDato(int inp_CodDatoVoluto)
      {
         string ret_Msk;
         switch (inp_CodDatoVoluto)
         {
            case -7: ret_Msk = "{0,12:#0.0}";                  break;
            case -6: ret_Msk = "{0,12:##0.000 000}"; break;
            case -5: ret_Msk = "{0,12:##0.000 000}";                   break;
            case -4: ret_Msk = "{0,12:###,##0.0}";                break;
            case -3: ret_Msk = "{0,12:#0.00}";                 break;
            case -2: ret_Msk = "{0,12:#0.0}";   break;
            case -1: ret_Msk = "{0,12:#0.0}";             break;
            default: ret_Msk = "{0,12:#0.0}";             break;
         }

         return ret_Msk;
      }
      #endregion
      }
   }
