/*
 * Shows one chart window that is refreshed on each call, plotting the series chosen by the
 * options' PrnDiCuiGrafPri through FrmGraf. The form is kept in a field and created lazily on the
 * first draw. If the user has closed it, the draw unchecks the caller's menu flag and stops; if it
 * is minimized, the redraw is skipped. Each draw resets titles and formats, then loads Y values
 * for the whole table and an X range in seconds from the first record. EliminaGrafCont closes and
 * disposes the form and clears the field, so the next draw builds a new one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using ZALDAVAN;
using NS_MisureGps_Common;
using NS_MisureGps_Estrai;
using NS_MisureGps_Opzioni;

namespace NS_MisureGps_GrafCont
   {
   public class MisureGps_GrafCont
      {
      GT_GRAF MOD_GrafGt = new GT_GRAF();
      /// <summary>
      /// Held across calls and passed by ref to the workers, so both B_DisegnaGrafCont and
      /// C_EliminaGrafCont can replace it.
      /// </summary>
      FrmGraf MOD_FrmGrafCont;

      #region PUBLIC
      public void DisegnaGrafCont(int inp_IndUltElem, DatiGps[] inp_TabMis, MisureGps_Opzioni inp_Opz,
                                  ref bool io_MenuChecked)
         {
         B_DisegnaGrafCont(inp_IndUltElem, inp_TabMis, inp_Opz, ref io_MenuChecked, ref MOD_FrmGrafCont);
         }
      public void EliminaGrafCont()
         {
         C_EliminaGrafCont(ref MOD_FrmGrafCont);
         }
      #endregion
      #region UTILITY
      void B_DisegnaGrafCont(int inp_IndUltElem, DatiGps[] inp_TabMis, MisureGps_Opzioni inp_Opz,
                             ref bool io_MenuChecked, ref FrmGraf io_FrmGr)
      {
         // Lazy creation; the orange max colour is set only once, when the form is new.
         if (io_FrmGr == null)
               {
               io_FrmGr = new FrmGraf();
            io_FrmGr.ColMax = System.Drawing.Color.Orange;
               }
         // A disposed form is not nulled here. Later calls keep returning with the menu flag false
         // until EliminaGrafCont clears the field.
         if (io_FrmGr.IsDisposed)
               {
               io_MenuChecked = false;
               return;

               }
         if (io_FrmGr.WindowState == FormWindowState.Minimized) return;


         B1_PreparaFrmGrCont(inp_NumDatoVoluto: inp_Opz.PrnDiCuiGrafPri, io_FrmGr: ref io_FrmGr);

            double[] tabDividendo = MisureGps_Estrai.RendiTabValori(inp_IndUltElemTabMis: inp_IndUltElem,
                                                                    inp_TabMis: inp_TabMis,
                                                                    inp_CodDatoVoluto: inp_Opz.PrnDiCuiGrafPri);
            io_FrmGr.TabY = tabDividendo;

            // The X range is the elapsed seconds between the first and last records. For example,
            // 10:00:00 to 10:05:30 gives 330.
            io_FrmGr.XValMax = (inp_TabMis[inp_IndUltElem].oraUTC - inp_TabMis[0].oraUTC).TotalSeconds;
            io_FrmGr.XValMin = 0;

            // LINQ Max and Min need a non-empty array. Here the array has inp_IndUltElem+1
            // entries, so it is non-empty whenever that index is 0 or more.
            io_FrmGr.GraGt.YValMax =   tabDividendo.Max();
            io_FrmGr.GraGt.YValMin =   tabDividendo.Min();

            if (!io_FrmGr.IsDisposed) io_FrmGr.Show();
            io_FrmGr.DisegnaGrafico(inp_RifaiExNovo:   true);
         }




      private void B1_PreparaFrmGrCont(int inp_NumDatoVoluto, ref FrmGraf io_FrmGr)
         {
            // The title has trailing spaces trimmed, while DescrY keeps the label unchanged.
            io_FrmGr.Title = MisureGps_Estrai.RendiDescrDaCodDato(inp_CodDatoVoluto: inp_NumDatoVoluto).TrimEnd();

            io_FrmGr.DescrX = "Tempo in s ";
            io_FrmGr.DescrY = MisureGps_Estrai.RendiDescrDaCodDato(inp_CodDatoVoluto: inp_NumDatoVoluto);

            io_FrmGr.StringaFormatY = MisureGps_Estrai.RendiFormatYDaCodDato(inp_CodDatoVoluto: inp_NumDatoVoluto);
            io_FrmGr.StringaFormatX = "{0,-9:#,###,##0}";

            io_FrmGr.StringaFormatY = MisureGps_Estrai.RendiFormatYDaCodDato(inp_CodDatoVoluto:   inp_NumDatoVoluto);

            io_FrmGr.Text = Application.ProductName + " - " + io_FrmGr.Title;
            io_FrmGr.GraGt.MaxNumPixelPerX = 2;
         }


      void C_EliminaGrafCont(ref FrmGraf io_FrmGrafCont)
         {
         // Nulling the field after Dispose is what lets the next DisegnaGrafCont create a fresh
         // form.
         if (io_FrmGrafCont != null)
               {
            io_FrmGrafCont.Close();
            io_FrmGrafCont.Dispose(); io_FrmGrafCont = null;
               }
         }
      #endregion
      #region WORKER
      #endregion
      #region MISC
      #endregion
      }
   }
