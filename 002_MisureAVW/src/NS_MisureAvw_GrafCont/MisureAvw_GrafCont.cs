/*
 * Shows a separate chart window for the whole recorded table: the primary measurement is plotted
 * against seconds since the first sample, with the secondary measurement overlaid. One FrmGraf is
 * created on the first draw call and reused on later calls. EliminaGrafCont closes it and resets
 * the field to null, so the next draw builds a new window. Drawing is skipped while the window is
 * minimized.
 */
using NS_MisureAvw_Common;
using System;
using System.Linq;
using ZALDAVAN;
using GT_NS_FRMGRAF;
using System.Drawing;
using System.Windows.Forms;
using NS_MisureAvw_Opzioni;

namespace NS_MisureAvw_GrafCont
{
    public class MisureAvw_GrafCont
    {
        /// <summary>
        /// Only its OpzGraf is used here, as the source of the Max/Med/Min/all display flags copied
        /// into the window on every draw.
        /// </summary>
        private GT_GRAF MOD_GrafGt = new GT_GRAF();
        /// <summary>
        /// Null until the first draw and again after EliminaGrafCont; passed by ref so the private
        /// helpers can create or clear it.
        /// </summary>
        private FrmGraf MOD_FrmGrafCont;

        /// <summary>
        /// Wrapper disegna grafico totale
        /// </summary>
        public void DisegnaGrafCont(int inp_IndUltElem, DatiMis[] inp_TabMis, MisureAvw_Opzioni inp_Opz, ref bool io_MenuChecked)
        {
            B_DisegnaGrafCont(inp_IndUltElem, inp_TabMis, inp_Opz, MOD_GrafGt.OpzGraf, ref io_MenuChecked,ref MOD_FrmGrafCont);
        }

        /// <summary>
        /// Wrapper Elimina grafico di storico dati
        /// </summary>
        public void EliminaGrafCont()
        {
            C_EliminaGrafCont(ref MOD_FrmGrafCont);
        }

        
        #region Metodi module private

        /// <summary>
        /// Disegna grafico registratore totale
        /// </summary>
        private void B_DisegnaGrafCont(int inp_IndUltElem, DatiMis[] inp_TabMis, MisureAvw_Opzioni inp_Opz,
                                             GT_GRAF_Opzioni inp_OpzGraf, ref bool io_MenuChecked, ref FrmGraf io_FrmGrafCont)
        {
            if (io_FrmGrafCont == null)
            {
                io_FrmGrafCont = new FrmGraf();
                io_FrmGrafCont.ColMax = Color.Orange;

            }
            // A window closed by the user stays disposed and is not recreated here, so every later
            // call just clears the menu flag until EliminaGrafCont sets the field back to null.
            if (io_FrmGrafCont.IsDisposed)
            {
                io_MenuChecked = false;
                return;
            }
            if (io_FrmGrafCont.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            FrmGraf tmpFrmGrafCont = io_FrmGrafCont;
            B1_PreparaFrmGrafCont(inp_Opz.TipoMisuraPri, inp_OpzGraf, ref tmpFrmGrafCont);

            DatiMis tmpDatMis = inp_TabMis[inp_IndUltElem];
            // traduco la tabella delle misurazioni semplici dal tipo datomis a double
            var tmpTabY = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiTabValori(inp_IndUltElem, inp_TabMis, inp_Opz.TipoMisuraPri, 0);
            tmpFrmGrafCont.TabY = tmpTabY;
            // ditto ma ora per la misurazione secondaria
            var tmpTabY_2 = NS_MisureAvw_Estrai.MisureAvw_Estrai.RendiTabValori(inp_IndUltElem, inp_TabMis, inp_Opz.TipoMisuraSec, 0);
            tmpFrmGrafCont.TabY_2 = tmpTabY_2;
            // propago le date inziale e finale al contenitore grafico
            tmpFrmGrafCont.XValMax = (inp_TabMis[inp_IndUltElem].Ora - inp_TabMis[0].Ora).TotalSeconds;
            tmpFrmGrafCont.XValMin = 0;
            // The Y range comes from the primary values only.
            tmpFrmGrafCont.GraGt.YValMax = tmpTabY.Max();
            tmpFrmGrafCont.GraGt.YValMin = tmpTabY.Min();
            // stabilisco che devo usare la scala per Y corrente per la misurazione secondaria
            tmpFrmGrafCont.YValMinMaxDaTabY_2 = true;
            if (!tmpFrmGrafCont.IsDisposed)
            {
                tmpFrmGrafCont.Show();
            }
            tmpFrmGrafCont.DisegnaGrafico(true);

        }


        private void B1_PreparaFrmGrafCont(EnumTipoMisura inp_TipoMisSec, GT_GRAF_Opzioni inp_OpzGraf, ref FrmGraf io_FrmGrErr)
        {
            // The long name comes back padded with spaces to 45 characters, so TrimEnd strips them
            // before it is used as title and window caption.
            io_FrmGrErr.Title = NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato(inp_TipoMisSec).TrimEnd();
            io_FrmGrErr.DescrX = "Tempo in s ";
            io_FrmGrErr.DescrY = NS_MisureAvw_Nomi.MisureAvw_Nomi.RendiNomeTipoDato(inp_TipoMisSec, false);
            // Left-aligned in 9 characters with thousand separators and no decimals; the Y format
            // uses 11 characters and three decimals.
            io_FrmGrErr.StringaFormatX = "{0,-9:#,###,##0}";
            io_FrmGrErr.StringaFormatY = "{0,-11:###,##0.000}";
            io_FrmGrErr.Text = Application.ProductName + " - " + io_FrmGrErr.Title;
            io_FrmGrErr.GraGt.OpzGraf.MostraMax = inp_OpzGraf.MostraMax;
            io_FrmGrErr.GraGt.OpzGraf.MostraMed = inp_OpzGraf.MostraMed;
            io_FrmGrErr.GraGt.OpzGraf.MostraMin = inp_OpzGraf.MostraMin;
            io_FrmGrErr.GraGt.OpzGraf.MostraTutti = inp_OpzGraf.MostraTutti;
            io_FrmGrErr.GraGt.MaxNumPixelPerX = 2;
        }

        private void C_EliminaGrafCont(ref FrmGraf io_FrmGrafCont)
        {
            if (io_FrmGrafCont != null)
            {
                // Close and then Dispose, then null the field so the next DisegnaGrafCont builds a
                // fresh window.
                io_FrmGrafCont.Close();
                io_FrmGrafCont.Dispose();
                io_FrmGrafCont = null;
            }

        }

        #endregion

    }
}
