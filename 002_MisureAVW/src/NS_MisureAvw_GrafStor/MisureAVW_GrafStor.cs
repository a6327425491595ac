/*
 * Opens fourteen chart windows, one per measurement type, for a recorded series of measurements,
 * with values plotted against elapsed seconds. A draw call first closes any windows left from the
 * previous draw and refills a fixed pool of twenty empty chart forms. It then takes the time span
 * from the first sample to the last and hands out forms from the pool one at a time through a
 * shared cursor. The delete call closes and disposes every pooled form and resets that cursor, so
 * the next draw starts again from slot 0.
 */
using System;
using System.Linq;
using ZALDAVAN;
using GT_NS_FRMGRAF;
using NS_MisureAvw_Common;

namespace NS_MisureAvw_GrafStor
{
    class MisureAvw_GrafStor
    {
        /// <summary>
        /// Pool of chart forms. One draw uses fourteen slots, so six stay unused.
        /// </summary>
        FrmGraf[] MOD_FrmGr = new FrmGraf[20];
        /// <summary>
        /// Only its display options are read: trace thickness and the max, mean, min and all flags
        /// are copied into each form.
        /// </summary>
        GT_GRAF MOD_GrafGt = new GT_GRAF();
        /// <summary>
        /// Index of the last form handed out. -1 means none yet, so the first W02 call returns slot
        /// 0.
        /// </summary>
        int MOD_UltIndFrmGraf = -1;

        public void DisegnaGrafStoriaDati(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis)
        {
            A_DisegnaGraficiStoriaDati(inp_IndUltElemTabMis, inp_TabMis);
        }

        public void EliminaGrafStoriaDati()
        {
            W01_EliminaGrafStoriaDati();
        }




        void A_DisegnaGraficiStoriaDati(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis)
        {
            // apre n form con grafici
            // prepara curve con valori da gestire
            W01_EliminaGrafStoriaDati();
            // Must come after W01: the old forms were just closed and disposed, so every slot gets
            // a fresh form before any is shown.
            A1_PreparaFrmGrafVuoti();
            // Duration is the last sample time minus the first. For example, samples from 10:00:00
            // to 10:02:30 give 150 s, which sets the x range and a whole-number label format. With
            // a last index of 0 the duration is 0.
            DateTime[] tabtempo = A2_RendiTabTempo(inp_IndUltElemTabMis, inp_TabMis);
            // calcola la durata totale
            double durata = (tabtempo[tabtempo.Length - 1] - tabtempo[0]).TotalSeconds;



            A3_MostraGraficiStoriaDati(inp_IndUltElemTabMis, inp_TabMis, durata);
        }



        void A1_PreparaFrmGrafVuoti()
        {
            for (int k = 0; k < MOD_FrmGr.Length; k++)
            {
                MOD_FrmGr[k] = new FrmGraf();
            }
        }


        DateTime[] A2_RendiTabTempo(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis)
        {
            // The size is the last valid index plus one, so any input entries after that index are
            // ignored.
            DateTime[] tabtempo = new DateTime[(inp_IndUltElemTabMis+1)];
            for (int k = 0; k <= inp_IndUltElemTabMis; k++)
            {
                tabtempo[k] = inp_TabMis[k].Ora;
            }
            return tabtempo;
        }


        /// <summary>
        /// The call order fixes the window order and pool slots: the seven plain types take slots
        /// 0–6 and the seven MedUR types take slots 7–13.
        /// </summary>
        void A3_MostraGraficiStoriaDati(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_DurataInSec)
        {
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoTens, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoCorr, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);                       
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotReale, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoCosFi, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotApp, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotReatt, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoFreq, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);

            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoTensMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoCorrMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotRealeMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoCosFiMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotAppMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoPotReattMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
            A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura.tipoFreqMedUR, inp_IndUltElemTabMis, inp_TabMis, inp_DurataInSec);
        }
        /// <summary>
        /// When inp_Colore is 0 the default colours stay. Any other value is read as an ARGB colour
        /// for the max trace. None of the shown calls pass it.
        /// </summary>
        void A3A_MostraUnGrafico(NS_MisureAvw_Common.EnumTipoMisura inp_TipoMis, int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_DurataInSec,int inp_Colore=0)
        {
            FrmGraf frmgraf;
            frmgraf = W02_RendiNextFrmGrafFree();
            frmgraf.Text = System.Windows.Forms.Application.ProductName + " - " + NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato(inp_TipoMis, true).TrimEnd();
            frmgraf.DescrX = "Tempo in sec";
            frmgraf.DescrY = NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato(inp_TipoMis, false);
            frmgraf.ColMax = System.Drawing.Color.Yellow;
            // A caption containing "medi" (case-sensitive) switches the max trace from yellow to
            // aqua.
            if (frmgraf.Text.Contains("medi"))
            {
                frmgraf.ColMax = System.Drawing.Color.Aqua;
            }

            // X-label decimals depend on duration: under 10 s gives two, under 100 s gives one,
            // and anything longer gives none.
            if (inp_DurataInSec < 10)
            {
                frmgraf.StringaFormatX = "{0,-8:###,##0.00}";
            }
            else if (inp_DurataInSec < 100)
            {
                frmgraf.StringaFormatX = "{0,-8:###,##0.0}";
            }
            else
            {
                frmgraf.StringaFormatX = "{0,-8:#,###,##0}";
            }
            string stringaformatY = "{0,12:####,###,##0.00}";
            // A Y description containing "Hz" gets three decimals instead of two.
            if (frmgraf.DescrY.Contains("Hz"))
            {
                stringaformatY = "{0,12:####,###,##0.000}";
            }
            frmgraf.StringaFormatY = stringaformatY;


            // Values for this type are taken from element 0 through the last index. Only Y values
            // are passed, and the x axis spans 0 to the duration.
            double[] tabxy = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiTabValori(inp_IndUltElemTabMis, inp_TabMis, inp_TipoMis, 0);
            frmgraf.TabY = tabxy;
            frmgraf.Title = frmgraf.Text;
            frmgraf.GraGt.OpzGraf.SpessoreTracce = MOD_GrafGt.OpzGraf.SpessoreTracce;
            frmgraf.XValMax = inp_DurataInSec;
            frmgraf.XValMin = 0;
            frmgraf.GraGt.OpzGraf.MostraMax= MOD_GrafGt.OpzGraf.MostraMax;
            frmgraf.GraGt.OpzGraf.MostraMed = MOD_GrafGt.OpzGraf.MostraMed;
            frmgraf.GraGt.OpzGraf.MostraMin = MOD_GrafGt.OpzGraf.MostraMin;
            frmgraf.GraGt.OpzGraf.MostraTutti = MOD_GrafGt.OpzGraf.MostraTutti;

            if (inp_Colore != 0)
            {
                frmgraf.ColMax =  System.Drawing.Color.FromArgb(inp_Colore);
            }

            frmgraf.Show();
            frmgraf.DisegnaGrafico(true);
            // Lets pending window messages run so each form can paint before the next one is built
            // within the same call.
            System.Windows.Forms.Application.DoEvents();
        }



        /// <summary>
        /// Null slots are skipped, so calling this before any draw only resets the cursor.
        /// </summary>
        void W01_EliminaGrafStoriaDati()
        {
            foreach (var item in MOD_FrmGr)
            {
                if (item != null)
                {
                    item.Close();
                    item.Dispose();
                }
            }
            MOD_UltIndFrmGraf = -1;
        }

        FrmGraf W02_RendiNextFrmGrafFree()
        {
            // The cursor stops at the last slot, so a twenty-first request returns slot 19 again
            // and reconfigures that form instead of opening a new one.
            if (MOD_UltIndFrmGraf < (MOD_FrmGr.Length - 1))
            {
                MOD_UltIndFrmGraf++;
            }
            return MOD_FrmGr[MOD_UltIndFrmGraf];
        }
    }
}
