/*
 * Opens one chart window for each measured quantity over a stored series of DatiMis records. Each
 * chart's values come from MisureFa2_Estrai and its captions from MisureFa2_Nomi. Every draw
 * rebuilds a pool of ten FrmGraf windows: the old windows are closed and disposed, fresh empty
 * ones are created, and each chart then takes the next slot through a running index. The X span of
 * the time charts is the number of seconds between the first and last record's Ora. The error and
 * Allan charts are skipped when the nominal frequency is zero.
 */
using System;
using GT_NS_FRMGRAF;
using ZALDAVAN;
using ALRALIA;
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using NS_MisureFa2_Nomi;
using System.Windows.Forms;
using System.Drawing;

namespace NS_MisureFa2_GrafStor
{
	internal class MisureFa2_GrafStor
	{
		/// <summary>
		/// Pool of chart windows. With a nonzero nominal frequency nine charts are drawn, so the
		/// tenth slot stays unused.
		/// </summary>
		private FrmGraf[] MOD_FrmGr = new FrmGraf[10];
		/// <summary>
		/// Never shown itself: its OpzGraf settings serve as the template copied into every new
		/// chart's trace width and Mostra flags.
		/// </summary>
		private GT_GRAF MOD_GrafGt = new ZALDAVAN.GT_GRAF();
		/// <summary>
		/// Index of the last slot handed out. At -1 none has been given yet, so the first request
		/// returns slot 0.
		/// </summary>
		private int MOD_UltIndFrmGraf = -1;


		public void DisegnaGrafStor(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_FreqNom)
		{
			A_DisegnaGrafStor(inp_IndUltElemTabMis, inp_TabMis, inp_FreqNom);
		}

		public void EliminaGrafStor()
		{
			W01_EliminaGrafStor();
		}

		private void A_DisegnaGrafStor(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_FreqNom)
		{
			// Elimina frame precedenti

			W01_EliminaGrafStor();

			// Prepara i Frame grafici nuovi

			A1_PreparaFrmGrafVuoti();

			// Rende la tabella dei tempi

			System.DateTime[] Ora = A2_RendiTabTempo(inp_IndUltElemTabMis, inp_TabMis);

			// Calcola il tempo totale

			double Durata = (Ora[Ora.Length - 1] - Ora[0]).TotalSeconds;

			// Mostra i Grafici

			A5_MostraGraficiStoriaDati(inp_IndUltElemTabMis, inp_TabMis, Durata, inp_FreqNom);
		}

		/// <summary>
		/// Must run after W01_EliminaGrafStor, because the closed and disposed windows stay in the
		/// array until they are replaced here.
		/// </summary>
		private void A1_PreparaFrmGrafVuoti()
		{
			for (int i = 0; i < MOD_FrmGr.Length; i++)
			{
				MOD_FrmGr [i] = new FrmGraf() ;
			}
		}

		private DateTime[] A2_RendiTabTempo(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis)
		{
			DateTime [] RIS = new DateTime [inp_IndUltElemTabMis + 1] ;

			for (int i = 0; i <= inp_IndUltElemTabMis; i++)
			{
				RIS [i] = inp_TabMis [i].Ora ;
			}

			return RIS ;
		}

		private void A5_MostraGraficiStoriaDati(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_DurataInSec, double inp_FreqNom)
		{
			// mostra il plot grafico della frequenza

			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoFreq, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoFreqMM10, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoFreqMM100, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoFreqMediaDaReset, inp_DurataInSec, inp_FreqNom);

			// With a zero nominal frequency only the four frequency charts are drawn. The error
			// charts and the Allan chart, whose values subtract Log10 of the nominal, are skipped.
			if (inp_FreqNom == 0) return;

			// mostra il plot grafico dell'errore

			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoErrore, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoErrMM10, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoErrMM100, inp_DurataInSec, inp_FreqNom);
			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoErrMediaDaReset, inp_DurataInSec, inp_FreqNom);

			// mostra il plot grafico della Dev.di Allan

			A5W1_MostraUnGrafico(inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoDevAllan, 0, inp_FreqNom);
		}

		// disegna il grafico

		private void A5W1_MostraUnGrafico(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, EnumTipoMisura inp_TipoMis, double inp_DurataInSec, double inp_FreqNom, string inp_DescrX = "Tempo in sec")
		{

			// prepara i dati del grafico

			double Durata = inp_DurataInSec;
			double XMin = 0;

			double [] TabY ;

			// For the Allan chart the X limits come back as the first and last AllanTauLog values,
			// replacing XMin 0 and the record duration.
			if (inp_TipoMis != EnumTipoMisura.tipoDevAllan)
			{
				TabY = MisureFa2_Estrai.RendiTabMisura(inp_IndUltElemTabMis, inp_TabMis, inp_TipoMis) ;
			}
			else
			{
				TabY = MisureFa2_Estrai.RendiTabDevAllan(inp_IndUltElemTabMis, inp_TabMis, inp_FreqNom, out XMin, out Durata) ;
			}

			// prende il frame grafico

			FrmGraf FrmGr = W02_RendiNextFrmGrafFree();

			// prepara alcuni campi del GT 

			FrmGr.Text = Application.ProductName + " - " + MisureFa2_Nomi.RendiNomeTipoDato(inp_TipoMis).Trim();
			FrmGr.DescrX = "Tempo in sec";
			FrmGr.DescrY = MisureFa2_Nomi.RendiNomeTipoDato(inp_TipoMis, false);
			// The duration sets the precision of the X labels: two decimals under 10 s, one under
			// 100 s, otherwise none. For example, 42.5 s gives one decimal.
			if (inp_DurataInSec < 10)
			{
				FrmGr.StringaFormatX = "{0,-8:###,##0.00}" ;
			}
			else if (inp_DurataInSec < 100)
			{
				FrmGr.StringaFormatX = "{0,-8:###,##0.0}" ;
			}
			else
			{
				FrmGr.StringaFormatX = "{0,-8:#,###,##0}" ;
			}

			string StrgFormat = "{0, 12:#,###,###,##0.000}" ;
			// Only the short names of frequency types contain "Freq", so frequency axes get nine
			// fractional digits grouped by literal spaces, while errors and Allan values get
			// three.
			if (FrmGr.DescrY.Contains("Freq"))
			{
				StrgFormat = "{0, 12:####,###,##0.000 000 000}" ;
			}

			FrmGr.StringaFormatY = StrgFormat ;

			FrmGr.TabY = TabY ;
			FrmGr.Title = FrmGr.Text;
			FrmGr.GraGt.OpzGraf.SpessoreTracce = MOD_GrafGt.OpzGraf.SpessoreTracce ;
			FrmGr.XValMax = Durata;
			FrmGr.XValMin = XMin;
			// The Allan call passes a duration of 0, so the two-decimal X format chosen above is
			// replaced here, and both axes become logarithmic.
			if (inp_TipoMis == EnumTipoMisura.tipoDevAllan)
			{
				FrmGr.GraGt.LegXIsLog = true ;
				FrmGr.GraGt.LegYIsLog = true ;
				FrmGr.DescrX = "Tau in sec" ;
				FrmGr.XValMax = Durata ;
				FrmGr.StringaFormatX = "{0,-8:###,##0.0}";
			}

			FrmGr.GraGt.OpzGraf.MostraMax = MOD_GrafGt.OpzGraf.MostraMax ;
			FrmGr.GraGt.OpzGraf.MostraMed = MOD_GrafGt.OpzGraf.MostraMed ;
			FrmGr.GraGt.OpzGraf.MostraMin = MOD_GrafGt.OpzGraf.MostraMin ;
			FrmGr.GraGt.OpzGraf.MostraTutti = MOD_GrafGt.OpzGraf.MostraTutti ;

			FrmGr.ColMax = Color.Yellow;
			// Tested on the padded long name: error captions contain "Errore" and the Allan
			// caption contains "Allan", while every other chart stays yellow.
			if (FrmGr.Text.IndexOf("Errore") >= 0) FrmGr.ColMax = Color.Orange ;
			if (FrmGr.Text.IndexOf("Allan") >= 0) FrmGr.ColMax = Color.White ;

			if (inp_FreqNom > 0)
			{
				FrmGr.WidthLegYFrm = 90f;
			}
			else
			{
				FrmGr.WidthLegYFrm = 150f;
			}

			// mostra il frame grafico

			FrmGr.Show();
			FrmGr.DisegnaGrafico(true);
			// Lets the new window handle its pending messages, so it paints before the next chart
			// is built.
			Application.DoEvents();
		}

		/// <summary>
		/// The disposed windows stay in the array; the pool is usable again only after this index
		/// reset and a new A1_PreparaFrmGrafVuoti.
		/// </summary>
		private void W01_EliminaGrafStor()
		{
			foreach (Form BB in MOD_FrmGr)
			{
				if (BB != null)
				{
					BB.Close();
					BB.Dispose();
				}
			}
			MOD_UltIndFrmGraf = -1;
		}

		private FrmGraf W02_RendiNextFrmGrafFree()
		{
			// Once the last slot is reached the index stops growing, so every later request
			// returns that same window.
			if (MOD_UltIndFrmGraf < MOD_FrmGr.Length - 1)
			{
				MOD_UltIndFrmGraf++;
			}

			return MOD_FrmGr [MOD_UltIndFrmGraf] ;
		}
	}

}
