using System;
using System.Diagnostics;
using ALRALIA;
using NS_MisureFa2_Common;

namespace NS_MisureFa2_Estrai
{
	/// <summary>
	/// Turns the measurement table into plain arrays for the charts.
	/// </summary>
	internal static class MisureFa2_Estrai
	{
		/// <summary>
		/// rende l'errore in ppb definito data una nominale di riferimento
		/// </summary>
		/// <param name="inp_Freq"></param>
		/// <param name="inp_FreqNom"></param>
		/// <returns></returns>
		public static double RendiErrPpbDaFrequenze(double inp_Freq, double inp_FreqNom)
		{
			double RIS;

			// A zero nominal gives 0 instead of dividing by zero. For example, 10,000,001 Hz
			// against 10,000,000 Hz gives 100 ppb.
			if (inp_FreqNom == 0) return 0 ;

			// errore in ppb

			RIS = 1.0E+9 * (inp_Freq - inp_FreqNom) / inp_FreqNom ;

			return RIS ;
		}

		/// <summary>
		/// estrae dalla tabella misure una tabella become by EnumTipoMisura
		/// </summary>
		/// <param name="inp_IndUltElemTabMis"></param>
		/// <param name="inp_TabMis"></param>
		/// <param name="inp_TipoMisVoluta"></param>
		/// <param name="inp_NumDaSpianare"></param>
		/// <returns></returns>
		public static double [] RendiTabMisura(int inp_IndUltElemTabMis, DatiMis [] inp_TabMis, EnumTipoMisura inp_TipoMisVoluta, int inp_NumDaSpianare = 0)
		{
			return A_RendiTabMisura(inp_IndUltElemTabMis, inp_TabMis, inp_TipoMisVoluta, inp_NumDaSpianare) ;
		}

		/// <summary>
		/// rende la tabella della deviazione di Allan (in ppb)
		/// </summary>
		/// <param name="inp_IndUltElemTabMis"></param>
		/// <param name="inp_TabMis"></param>
		/// <param name="inp_FreqNom"></param>
		/// <param name="out_XMin"></param>
		/// <param name="out_XMax"></param>
		/// <returns></returns>
		public static double[] RendiTabDevAllan(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_FreqNom, out double out_XMin, out double out_XMax)
		{
			return W01_RendiDevAllan (inp_IndUltElemTabMis, inp_TabMis, inp_FreqNom, out out_XMin, out out_XMax) ;
		}

		/// <summary>
		/// rende dalla DatiMis il dato acquisito in base a EnumTipoMisura
		/// </summary>
		/// <param name="inp_DatiMis"></param>
		/// <param name="inp_TipoMis"></param>
		/// <returns></returns>
		public static double RendiValMisura(DatiMis inp_DatiMis, EnumTipoMisura inp_TipoMis)
		{
			return W02_RendiValoreDaDatiMis(inp_DatiMis, inp_TipoMis) ;
		}

		/// <summary>
		/// rende la tabella becom by EnumTipoMisura, eventualmente spianando i primi NumDaSpianare valori con il valore NumDaSpianare + 1
		/// </summary>
		/// <param name="inp_IndUltElemTabMis"></param>
		/// <param name="inp_TabMis"></param>
		/// <param name="inp_TipoMis"></param>
		/// <param name="inp_NumDaSpianare"></param>
		/// <returns></returns>
		private static double [] A_RendiTabMisura(int inp_IndUltElemTabMis, DatiMis [] inp_TabMis, EnumTipoMisura inp_TipoMis, int inp_NumDaSpianare = 0)
		{
			double [] RIS = new double [inp_IndUltElemTabMis + 1] ;

			for (int i = 0; i <= inp_IndUltElemTabMis; i++)
			{
				RIS [i] = W02_RendiValoreDaDatiMis (inp_TabMis [i], inp_TipoMis) ;
			}

			if (inp_NumDaSpianare > 0)
			{
				// Smoothing applies only when the count is below a fifth of the last index. With a
				// last index of 100, at most 19 values are smoothed. The first N entries are
				// overwritten with entry N.
				if (inp_NumDaSpianare < inp_IndUltElemTabMis / 5)
				{
					for (int i = 0; i < inp_NumDaSpianare; i++)
					{
						RIS [i] = RIS [inp_NumDaSpianare] ;
					}
				}
			}

			return RIS ;
		}

		/// <summary>
		/// rende la tabellona della Dev.di Allan
		/// </summary>
		/// <param name="inp_IndUltElemTabMis"></param>
		/// <param name="inp_TabMis"></param>
		/// <param name="inp_FreqNom"></param>
		/// <param name="out_XMin"></param>
		/// <param name="out_XMax"></param>
		/// <returns></returns>
		private static double[] W01_RendiDevAllan(int inp_IndUltElemTabMis, DatiMis[] inp_TabMis, double inp_FreqNom, out double out_XMin, out double out_XMax)
		{
			// This is the mean sampling interval: time since reset divided by the number of
			// intervals. For example, 100 s at last index 100 gives 1 s. It needs a last index
			// above 0.
			double Intervallo = inp_TabMis [inp_IndUltElemTabMis].TimeDaUR / inp_IndUltElemTabMis ;

			return W01A_RendiDeviazioneAllan (RendiTabMisura (inp_IndUltElemTabMis, inp_TabMis, EnumTipoMisura.tipoFreq), inp_IndUltElemOK: inp_IndUltElemTabMis, inp_Interv: Intervallo, inp_FreqNom: inp_FreqNom, out_XMin: out out_XMin, out_XMax: out out_XMax);
		}

		/// <summary>
		/// rende la deviazione di Allan in ppb rispetto ad inp_FreqNom, data la tabella delle frequenze inp_TabFreq e la inp_Interv ven. in sec
		/// </summary>
		/// <param name="inp_TabFreq"></param>
		/// <param name="inp_IndUltElemOK"></param>
		/// <param name="inp_Interv"></param>
		/// <param name="inp_FreqNom"></param>
		/// <param name="out_XMin"></param>
		/// <param name="out_XMax"></param>
		/// <returns></returns>
		private static double [] W01A_RendiDeviazioneAllan(double [] inp_TabFreq, int inp_IndUltElemOK, double inp_Interv, double inp_FreqNom, out double out_XMin, out double out_XMax)
		{
			GT_STAT GtStat = new GT_STAT (){TabValori = inp_TabFreq } ;
			// The Allan routine works on the raw frequencies in Hz, so the result is an absolute
			// deviation.
			StructAllan [] TabAllan = GtStat.RendiDatiAllan (inp_Interv, inp_Overlapped: true) ;
			double [] RIS = new double [TabAllan.Length] ;

			for (int i = 0; i < RIS.Length; i++)
			{
				// rende la stima della dev.Allan in ppb
				RIS [i] = TabAllan [i].AllanDevLog - Math.Log10 (inp_FreqNom) + 9;
			}

			// The X range runs from the first to the last tau, as log10, so the table must hold at
			// least one entry.
			out_XMin = TabAllan [0].AllanTauLog;
			out_XMax = TabAllan [TabAllan.Length - 1].AllanTauLog;
			return RIS ;
		}

		/// <summary>
		/// rende da un DatiMis il valore a seconda della EnumTipoMisura richiesta
		/// </summary>
		/// <param name="inp_DatiMis"></param>
		/// <param name="inp_TipoMis"></param>
		/// <returns></returns>
		private static double W02_RendiValoreDaDatiMis(DatiMis inp_DatiMis, EnumTipoMisura inp_TipoMis)
		{
			double RIS = 0 ;
			switch (inp_TipoMis)
			{
				case EnumTipoMisura.tipoErrore:
					RIS = inp_DatiMis.Errore;
					break;
				case EnumTipoMisura.tipoErrMediaDaReset:
					RIS = inp_DatiMis.ErrMediaDaReset;
					break;
				case EnumTipoMisura.tipoErrMM10:
					RIS = inp_DatiMis.ErrMediaMob10 ;
					break;
				case EnumTipoMisura.tipoErrMM100:
					RIS = inp_DatiMis.ErrMediaMob100 ;
					break;
				case EnumTipoMisura.tipoFreq:
					RIS = inp_DatiMis.Freq ;
					break;
				case EnumTipoMisura.tipoMaxFreq:
					RIS = inp_DatiMis.MaxFreq ;
					break;
				case EnumTipoMisura.tipoFreqMediaDaReset:
					RIS = inp_DatiMis.FreqMediaDaReset ;
					break;
				case EnumTipoMisura.tipoFreqMM10:
					RIS = inp_DatiMis.FreqMediaMob10 ;
					break;
				case EnumTipoMisura.tipoFreqMM100:
					RIS = inp_DatiMis.FreqMediaMob100 ;
					break;
				case EnumTipoMisura.tipoMinFreq:
					RIS = inp_DatiMis.MinFreq ;
					break;
				default:
					// tipoDevAllan is not listed here because it is computed elsewhere. Any
					// unlisted type asserts and returns 0.
					Trace.Assert(false, "ERRORE: inp_TipoMis NON PREVISTO in MisureFa2_Estrai W02_RendiValoreDaDatiMis");
					break;
			}


			return (RIS);
		}




	} ;
}
