/*
 * Opens a fixed set of history chart windows, one for each whole-fix data code from -1 to -7, each
 * covering the whole recorded table. A pool of ten FrmGraf forms is kept. Every drawing first
 * closes and disposes all of them, fills the pool with new forms, and then hands them out in order
 * through W02. The X axis runs from 0 to the seconds between the first and last records, and its
 * label precision depends on that duration. Display options are copied from a template GT_GRAF
 * instance.
 */
using System;
using System.Windows.Forms;
using GT_NS_FRMGRAF;
using ZALDAVAN;
using NS_MisureGps_Common;
using NS_MisureGps_Estrai;

namespace NS_MisureGps_GrafStor
   {
   class MisureGps_GrafStor
      {
      /// <summary>
      /// Pool of ten forms, of which the seven charts use the first seven.
      /// </summary>
      private readonly FrmGraf[] MOD_FrmGr = new FrmGraf[10];


      /// <summary>
      /// Template whose OpzGraf settings are copied into every window, so all windows share them.
      /// </summary>
      private readonly GT_GRAF MOD_GrafGt = new GT_GRAF();


      private int MOD_UltIndFrmGraf                    = -1;


      #region PUBLIC
      public void DisegnaGrafStor(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis)
         {
         A_DisegnaGrafStor(inp_IndUltElemTabMis, inp_TabMis);
         }


      public void EliminaGrafStor()
         {
         W01_EliminaGrafStor();
         }
      #endregion
      #region UTILITY
      private void A_DisegnaGrafStor(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis)
         {
         // Closing first also resets the pool index to -1, so the new forms are handed out from
         // slot 0.
         W01_EliminaGrafStor();

         A1_PreparaFrmGrafVuoti(); //--- frmGrafStorici

         DateTime[] tabOraUTC = A2_RendiTabTempo(inp_IndUltElemTabMis,inp_TabMis);
         // The duration uses records 0 through the last index inclusive.
         var tempoTotale = (tabOraUTC[tabOraUTC.Length - 1] - tabOraUTC[0]).TotalSeconds;

         A5_MostraGraficiStoriaDati(inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec: tempoTotale);
         }



      private void A1_PreparaFrmGrafVuoti()
         {
         for (int k = 0; k < MOD_FrmGr.Length; k++) MOD_FrmGr[k] = new FrmGraf();
         }




      DateTime[] A2_RendiTabTempo(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis)
         {
            DateTime[] ret_tabOraUTC = new DateTime[inp_IndUltElemTabMis + 1];


            for (var k = 0; k <= inp_IndUltElemTabMis; k++) ret_tabOraUTC[k] = inp_TabMis[k].oraUTC;

            return ret_tabOraUTC;
         }



      void A5_MostraGraficiStoriaDati(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis, double inp_DurataInSec)
         {
            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -1, inp_DurataInSec: inp_DurataInSec);

            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -2, inp_DurataInSec: inp_DurataInSec);

            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -3, inp_DurataInSec: inp_DurataInSec);

            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -4, inp_DurataInSec: inp_DurataInSec);

            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -5, inp_DurataInSec: inp_DurataInSec,
                                 inp_MaskY: "{0,12:##0.000 000}");

            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -6, inp_DurataInSec: inp_DurataInSec,
                                 inp_MaskY: "{0,12:##0.000 000}");


            A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, inp_DatoVoluto: -7, inp_DurataInSec: inp_DurataInSec,
                                 inp_MaskY: "{0,12:#0.0}");
         }


      void A5W1_MostraUnGrafico(int inp_IndUltElemTabMis, DatiGps[] inp_TabMis, int inp_DatoVoluto, double inp_DurataInSec, string inp_MaskY = "{0,12:##0.0}",
                                string inp_DescrX           = "Tempo in sec",
                                double[] inp_TabY2          = null)
         {
         string descDatoVoluto = MisureGps_Estrai.RendiDescrDaCodDato(inp_CodDatoVoluto: inp_DatoVoluto);

         // Passes one less than the last index, so the series covers records 0 through last-1.
         double[] tabY = MisureGps_Estrai.RendiTabValori(inp_IndUltElemTabMis: inp_IndUltElemTabMis - 1,
                                                         inp_TabMis: inp_TabMis,
                                                         inp_CodDatoVoluto: inp_DatoVoluto);

         FrmGraf frmGraf = W02_RendiNextFrmGrafFree();
         frmGraf.Text = Application.ProductName + " - " + descDatoVoluto;

         frmGraf.DescrX = inp_DescrX;
         frmGraf.DescrY = descDatoVoluto;

         // X label precision follows the duration. For example, 45 s falls under 100 and gets one
         // decimal place.
         if (inp_DurataInSec < 10) frmGraf.StringaFormatX = "{0,-8:###,##0.00}";
         else if (inp_DurataInSec < 100) frmGraf.StringaFormatX = "{0,-8:###,##0.0}";
         else frmGraf.StringaFormatX = "{0,-8:#,###,##0}";

         frmGraf.StringaFormatY = inp_MaskY;
         frmGraf.TabY = tabY;
         // The second series is set only when given; none of the calls in A5 pass one.
         if (inp_TabY2 != null) frmGraf.TabY_2 = inp_TabY2;
         frmGraf.Title = descDatoVoluto;

         frmGraf.GraGt.OpzGraf.SpessoreTracce = MOD_GrafGt.OpzGraf.SpessoreTracce;
         frmGraf.XValMax = inp_DurataInSec;
         frmGraf.XValMin = 0;
         frmGraf.GraGt.OpzGraf.MostraMax = MOD_GrafGt.OpzGraf.MostraMax;
         frmGraf.GraGt.OpzGraf.MostraMed = MOD_GrafGt.OpzGraf.MostraMed;
         frmGraf.GraGt.OpzGraf.MostraMin = MOD_GrafGt.OpzGraf.MostraMin;
         frmGraf.GraGt.OpzGraf.MostraTutti = MOD_GrafGt.OpzGraf.MostraTutti;

         frmGraf.ColMax = System.Drawing.Color.Yellow;

         frmGraf.Show();
         frmGraf.DisegnaGrafico(inp_RifaiExNovo: true);
         // DoEvents lets each window process its pending messages before the next one is built.
         Application.DoEvents();
         }


      void W01_EliminaGrafStor()
         {
         // Slots keep references to the disposed forms until A1 refills the pool.
         foreach (FrmGraf frmGr in MOD_FrmGr)
            {
            if (frmGr != null)
               {
               frmGr.Close();
               frmGr.Dispose();
               }
            }
         MOD_UltIndFrmGraf = -1; // reset
         }



      FrmGraf W02_RendiNextFrmGrafFree()
      {
         //--- serve tenere un considerevole numero di oggetti in quanto nel caso di vari grafici statistici,
         // --- uno si sovrapporrebbe all'altro
         if (MOD_UltIndFrmGraf < MOD_FrmGr.Length - 1) MOD_UltIndFrmGraf++;

         return MOD_FrmGr[MOD_UltIndFrmGraf];
      }
      #endregion WORKER
      #region EVENTI
      #endregion
      }
   }
