/*
 * Generates simulated sample buffers for testing signal processing: sine, noise, triangle, square,
 * sawtooth, discharge pulses, keyed square waves and Morse-keyed tones. Helpers add, multiply and
 * normalize buffers. Generators with a slot number keep their phase, time or level in per-slot
 * arrays of NUM_SAVE entries, so successive buffers on the same slot join without a jump; the slot
 * must be 0 to 49. The B methods build composite test signals by mixing generators. The public
 * methods forward to the private ones, with some arguments reordered.
 */
using System;
using System.Linq;
using System.Timers;

namespace GT_NS_SEGNADSP
{
#region "Classe GT_SEGNADSP:  classe di gestione di segnali simulati"
//
//
// CLASSE PER LA GENERAZIONE DI SEGNALI  SIMULATI
// da usare ppe programmi di segnali audio digitali, 
// primo fra tutti il programma chiamato "Scope go" 
// (difatti questa classe e' contenuta in tale programma )
//
//
//
//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
public class GT_SEGNADSP
{
	//
	//
	//==================================================================
	//                DICHIARAZIONE DELLE VARIABILI
	//==================================================================
	private const int NUM_SAVE = 50;
	//
	private Morse_NS_TX.Morse_TX MOD_TX = new Morse_NS_TX.Morse_TX();
	//
	private const double VAL_DB_MINIMO = -199;
	/// <summary>
	/// Peak level that B_RendiSegnaleComposito scales its output to.
	/// </summary>
	private const double B_AMP_MAX = +0.99;
	//
	private double[] MOD_W01_SaveFase = new double[NUM_SAVE];
	/// <summary>
	/// Elapsed seconds per slot for the triangle wave. The fractional part, counted in periods,
	/// sets the position in the cycle.
	/// </summary>
	private double[] MOD_W03_TabSave = new double[NUM_SAVE];
	//
	private double[] MOD_W03OE_TabSave = new double[NUM_SAVE];
	/// <summary>
	/// Direction of the exact triangle ramp, +1 or -1. A single value serves all slots, unlike the
	/// level array.
	/// </summary>
	private double MOD_W03OE_Segno = 1;
	//
	private double[] MOD_W04_TabSave = new double[NUM_SAVE];
	/// <summary>
	/// Samples still to emit per slot for the current discharge, counting down from 10.
	/// </summary>
	private double[] MOD_W05_ImpRimasti = new double[NUM_SAVE];
	/// <summary>
	/// Sample counter per slot for discharges. It keeps counting across buffers, so the spacing
	/// continues from one buffer to the next.
	/// </summary>
	private double[] MOD_W05_TabSave = new double[NUM_SAVE];
	/// <summary>
	/// Elapsed seconds per slot for the sawtooth.
	/// </summary>
	private double[] MOD_W06_TabSave = new double[NUM_SAVE];
	private double[] MOD_W07_TabSave = new double[NUM_SAVE];
	//
	private double[] MOD_W92_TabSave = new double[NUM_SAVE];
	//
	private int MOD_B07_Ctr = 0;

    /// <summary>
    /// Static: the last character picked by B07A_RendiModulanteCW, readable from outside and shared
    /// by all instances.
    /// </summary>
    public static String GTGT_CharTrasm = "";
	//
	// 
	//
	//==================================================================
	//     FUNZIONI PUBBLICHE - CHIAMABILI DALL'ESTERNO DELLA CLASSE    
	//==================================================================
	//
        //
    public double[] RendiBufferStdLevel(double[] inp_Buffer, double inp_StandardLevel = 1)
    {
        return W98_RendiBufferStandardLevel(inp_Buffer, inp_StandardLevel);
    }
    public double RendiMaxValAbsInBuffer(double[] inp_Buffer)
    {
        return W97_RendiMaxValAbsInBuffer(inp_Buffer);
    }
    //
    // BASE
    //
     //
	public double[] RendiNoise(double inp_Ampiezza, int inp_LenBuffer)
	{
		return W02_RendiNoise(inp_Ampiezza, inp_LenBuffer);
	}
	public double[] RendiOndaQuadra(double inp_Frequenza, double inp_Ampiezza, double inp_Offset, 
				int inp_LenBuffer, double inp_SampleRate)
	{
		// The private generators take the sample rate before the length, the reverse of these
		// public signatures.
		return W04_RendiOndaQuadra(inp_Frequenza, inp_Ampiezza, inp_Offset, inp_SampleRate, inp_LenBuffer);
	}
	public double[] RendiOndaTriang(double inp_Frequenza, double inp_Ampiezza, double inp_Offset, 
				int inp_LenBuffer, double inp_SampleRate)
	{
		return W03_RendiOndaTriang(inp_Frequenza, inp_Ampiezza, inp_Offset, inp_SampleRate, inp_LenBuffer);
	}
	public double[] RendiScariche(int inp_NumScarInBuffer, double inp_Ampiezza,  int inp_LenBuffer, double inp_SampleRate)
	{
		return W05_RendiScariche(inp_NumScarInBuffer, inp_Ampiezza, inp_SampleRate, inp_LenBuffer);
	}
	public double[] RendiSegnaleComposito(double inp_Ampiezza,  int inp_LenBuffer, double inp_SampleRate)
	{
		return B_RendiSegnaleComposito(inp_Ampiezza, inp_LenBuffer, inp_SampleRate);
	}
	public double[] RendiSegnModulAmp(double[] inp_BufferPortante, double[] inp_BufferModulante)
	{
		return W91_RendiSegnModulAmp(inp_BufferPortante, inp_BufferModulante);
	}
	public double[] RendiSegnaliMixati(double[] inp_BufferUno, double[] inp_BufferDue)
	{
		return W90_RendiSegnaleMixato(inp_BufferUno, inp_BufferDue);
	}
	public double[] RendiSinusModulFreq(double inp_FreqCentrale, double inp_Ampiezza, 
					double inp_DevMax, int inp_SampleRate, int inp_LenBuffer, double[] inp_BuffModulante, int inp_Num = 0)
	{
		return W92_RendiSinusModulFreq(inp_FreqCentrale,  inp_Ampiezza, 
						inp_DevMax, inp_SampleRate, inp_LenBuffer, inp_BuffModulante, inp_Num);
	}
	public double[] RendiSinusoide(double inp_Frequenza, double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate, int inp_Num = 49)
	{
		// Calls that share a slot number continue each other's phase. Separate tones need separate
		// slots, as in the B methods.
		return W01_RendiSinusoide(inp_Frequenza, inp_Ampiezza, inp_SampleRate, inp_LenBuffer, inp_Num);
	}
	//
	//==================================================================
	//     FUNZIONI PRIVATE - CHIAMABILI SOLO DALL'INTERNO DELLA CLASSE    
	//==================================================================
	// 
	//
	private double[] B_RendiSegnaleComposito(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wSegnale;

        // The CW signal is built at 0.9 of the amplitude, then rescaled so its peak is exactly
        // B_AMP_MAX, whatever the added noise reached.
        wSegnale = B07_RendiSegnVeroCW(0.9 * inp_Ampiezza, inp_LenBuffer, inp_SampleRate);

		wSegnale = W98_RendiBufferStandardLevel(wSegnale, B_AMP_MAX);


		return wSegnale;

	}
	private double[] B01_RendiSegnProvaNR(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wSegnale, wRumore, wTono1000, wTono440, wTono1760;

		wRumore = W02_RendiNoise(inp_Ampiezza, inp_LenBuffer);
		// Each tone has its own phase slot (1, 2, 3) so it continues smoothly across buffers. The
		// tones are a quarter, a sixth and an eighth of the noise amplitude.
		wTono1000 = W01_RendiSinusoide(1000, (inp_Ampiezza / 4), inp_SampleRate,inp_LenBuffer, 1);
		wSegnale = W90_RendiSegnaleMixato(wTono1000, wRumore);

		wTono440 = W01_RendiSinusoide(440, (inp_Ampiezza / 6), inp_SampleRate,inp_LenBuffer, 2);
		wSegnale = W90_RendiSegnaleMixato(wTono440, wSegnale);
		wTono1760 = W01_RendiSinusoide(1760, (inp_Ampiezza / 8), inp_SampleRate,inp_LenBuffer, 3);
		wSegnale = W90_RendiSegnaleMixato(wTono1760, wSegnale);

		return wSegnale;

	}
	private double[] B02_RendiSegnProvaANL(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wTono, wScariche, wSegnale;

		wTono = W01_RendiSinusoide(1000, (inp_Ampiezza / 10), inp_SampleRate,inp_LenBuffer, 4);
		// Five discharges per buffer at ten times the amplitude, over a tone at a tenth of it.
		wScariche = W05_RendiScariche(5, (10 * inp_Ampiezza), inp_SampleRate, inp_LenBuffer);
		wSegnale = W90_RendiSegnaleMixato(wTono, wScariche);
		return wSegnale;

	}
	private double[] B03_RendiSegnProvaNotchMan(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wSegnale, wTriang, wRumoreModulato, wTono;

		wSegnale = W02_RendiNoise((inp_Ampiezza / 10), inp_LenBuffer);
		wTriang = W03_RendiOndaTriang(10, (inp_Ampiezza / 10), 0, inp_SampleRate, inp_LenBuffer);
		// Noise at a tenth of the amplitude is multiplied by a 10 Hz triangle, so its level swells
		// and fades; three tones are then added.
		wRumoreModulato = W91_RendiSegnModulAmp(wSegnale, wTriang);
		wTono = W01_RendiSinusoide(500, inp_Ampiezza / 10, inp_SampleRate,inp_LenBuffer, 6);
		wSegnale = W90_RendiSegnaleMixato(wRumoreModulato, wTono);
		wTono = W01_RendiSinusoide(1100, inp_Ampiezza - (0.05), inp_SampleRate,inp_LenBuffer, 7);
		wSegnale = W90_RendiSegnaleMixato(wSegnale, wTono);
		wTono = W01_RendiSinusoide(1139, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 8);
		wSegnale = W90_RendiSegnaleMixato(wSegnale, wTono);


		return wSegnale;

	}
	private double[] B04_RendiSegnProvaNotchAuto(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wSegnale, wTriang, wRumoreModulato, wTono, wSinusModul;

		wSegnale = W02_RendiNoise((inp_Ampiezza / 10), inp_LenBuffer);
		wTriang = W03_RendiOndaTriang(60, (inp_Ampiezza / 10), 0, inp_SampleRate, inp_LenBuffer);
		wRumoreModulato = W91_RendiSegnModulAmp(wSegnale, wTriang);
		wTono = W01_RendiSinusoide(1300, inp_Ampiezza / 10, inp_SampleRate,inp_LenBuffer, 9);
		wSegnale = W90_RendiSegnaleMixato(wRumoreModulato, wTono);
		// A 0.01 Hz sine serves as a slow modulator. With unit amplitude and deviation 25, the
		// 1000 Hz tone drifts between 975 and 1025 Hz.
		wTono = W01_RendiSinusoide(0.01, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 22);
		wSinusModul = W92_RendiSinusModulFreq(1000, (inp_Ampiezza / 100), 25, inp_SampleRate, inp_LenBuffer, wTono, 1);
		wSegnale = W90_RendiSegnaleMixato(wSegnale, wSinusModul);

		return wSegnale;

	}
	private double[] B05_RendiSegnProvaContour(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wSegnale, wTono;

		// A 2500 Hz tone over noise ten times weaker.
		wSegnale = W02_RendiNoise(inp_Ampiezza / 10 , inp_LenBuffer);
		wTono = W01_RendiSinusoide(2500, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 9);
		wSegnale = W90_RendiSegnaleMixato(wSegnale, wTono);
		return wSegnale;

	}
	private double[] B06_RendiSegnTipoCW(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wOndaMorse, wTono, wSegnale, wDisturbo;

		// A 20 Hz keyed square with offset equal to its amplitude swings between 0 and 2A.
		// Multiplying it by a 600 Hz tone gives on/off bursts, and noise and discharges are then
		// added.
		wOndaMorse = W07_RendiOndaMorse(20, inp_Ampiezza, inp_Ampiezza, inp_SampleRate, inp_LenBuffer,49);
		wTono = W01_RendiSinusoide(600, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 10);
		wSegnale = W91_RendiSegnModulAmp( wOndaMorse, wTono);
		wDisturbo = W02_RendiNoise(inp_Ampiezza / 5, inp_LenBuffer);
		wSegnale = W90_RendiSegnaleMixato(wDisturbo, wSegnale);
		wDisturbo = W05_RendiScariche(5, inp_Ampiezza, inp_SampleRate, inp_LenBuffer);
		wSegnale = W90_RendiSegnaleMixato(wDisturbo, wSegnale);

		return wSegnale;

	}
	private double[] B07_RendiSegnVeroCW(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] wPortante, wDaCombinare, wSegnale;

		// Carrier in phase slot 11 at half amplitude. After it is multiplied by the 0-or-A
		// envelope, its peak is A * A / 2.
		wPortante = W01_RendiSinusoide(600, inp_Ampiezza / 2, inp_SampleRate,inp_LenBuffer, 11);

		wDaCombinare = B07A_RendiModulanteCW(inp_Ampiezza, inp_LenBuffer);

		wSegnale = W91_RendiSegnModulAmp(wDaCombinare, wPortante);
		// Noise as strong as the amplitude is added after keying, so it is present in the gaps
		// too.
		wDaCombinare = W02_RendiNoise(inp_Ampiezza, inp_LenBuffer);
		wSegnale = W90_RendiSegnaleMixato(wDaCombinare, wSegnale);
		return wSegnale;


	}
	private double[] B07A_RendiModulanteCW(double inp_Ampiezza, int inp_LenBuffer)
	{
        Random wCasuale = new Random();
		double[] wModulante = new double[inp_LenBuffer];
		//
		int wIndCarattere;   
		// The counter advances on each call, so consecutive buffers take consecutive characters of
		// wTesto, wrapping after 72.
		wIndCarattere = MOD_B07_Ctr % 72; MOD_B07_Ctr++;
		//
		String[] wTabMorse;

        String wTesto = "ffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff";

        // The chosen character is turned into a Morse table, and MOD_TX then turns that table into
        // a duration table.
        GTGT_CharTrasm = wTesto.Substring(wIndCarattere, 1); wTabMorse = Morse_NS_Code.Morse_Code.RendiTabMorseDaTesto(GTGT_CharTrasm);

		double[] wTabDurate = MOD_TX.RendiTabDurateDaTabMorse(wTabMorse, 600, 2);

		int wInizio = 0;

		// The sign of each duration selects on (inp_Ampiezza) or off (0), and its absolute value
		// is a count of samples; wInizio advances by that count. A segment whose end would pass
		// the buffer stops the loop, leaving the rest at 0. The next call starts from the next
		// character, not from where this one stopped.
		for (int wIndDurata = 0; wIndDurata < wTabDurate.Length; wIndDurata++)
		{
			int wDa = wInizio;
			int wA = wDa + (int)Math.Abs(wTabDurate[wIndDurata]) - 1; if (wA >= wModulante.Length)  break;

			for (int wIx = wDa; wIx < wA; wIx++)
			{
				wModulante[wIx] = wTabDurate[wIndDurata] > 0 ? inp_Ampiezza : 0;
			}

			wInizio = wInizio + (int)Math.Abs(wTabDurate[wIndDurata]);
		}

		return wModulante;

	}
	//
	private double[] W01_RendiSinusoide(double inp_Freq, double inp_Ampiezza, double inp_SampleRate, int inp_LenBuffer, int inp_Num)
	{
		// The phase advances before each sample, so the first sample is one step past the saved
		// phase. Example: 1000 Hz at 48000 samples per second gives a step of 2π/48, about 0.131
		// rad, or 48 samples per cycle.
		double[] wBuffer = new double[inp_LenBuffer];

        double wPassoFase = 2 * Math.PI * inp_Freq / inp_SampleRate;
		double wFase = MOD_W01_SaveFase[inp_Num];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
			wFase = wFase + wPassoFase;
			// Subtracting one turn keeps the phase small; the saved value then carries it into the
			// next buffer.
			if (wFase > 2 * Math.PI)
				wFase = wFase - 2 * Math.PI;

			wBuffer[wIx] = inp_Ampiezza * Math.Sin(wFase); 
		}

		MOD_W01_SaveFase[inp_Num] = wFase;

		return wBuffer;

	}
	//
	// NUMERI CASUALI - CON AMPIEZZA INP_AMPIEZZA
	//
	private double[] W02_RendiNoise(double inp_Ampiezza, int inp_LenBuffer)
	{
		// Each sample is uniform in [-A, A): NextDouble lies in [0, 1), is shifted by -0.5 and is
		// scaled by 2A.
		Random wCasuale = new Random();

		double[] wBuffer = new double[inp_LenBuffer];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
			wBuffer[wIx] = 2 * inp_Ampiezza * (wCasuale.NextDouble() - 0.5);
		}

		return wBuffer;

	}
	//
	// ONDA TRIANGOLARE - AMPIEZZA INP_AMPIEZZA PIU' INP_OFFSET
	//
	private double[] W03_RendiOndaTriang(double inp_Freq, double inp_Ampiezza, 
							double inp_Offset,  double inp_SampleRate,  int inp_LenBuffer, 
							int inp_Num = NUM_SAVE-1)
	{
		double[] wBuffer = new double[inp_LenBuffer];
        // Time for the slot is kept in seconds and grows by one sample period per sample.
        double wPeriodo = 1.0 / inp_Freq;
        double wPassoTempo = 1.0 / inp_SampleRate;
        double wValore = 0.0;

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
            // Fraction of the period elapsed: elapsed seconds divided by the period wPeriodo.
            double wPeriodiTrascorsi = (MOD_W03_TabSave[inp_Num] / wPeriodo);
            double wPeriodiInteri = Math.Floor(wPeriodiTrascorsi);
            double wFrazPeriodo = wPeriodiTrascorsi - wPeriodiInteri;

			// Cycle shape: rising from 0 to A in the first quarter, falling from A to -A across
			// the middle half, and rising from -A to 0 in the last quarter. Example: fraction 0.5
			// gives A * 0 / 0.25 = 0; fraction 0.875 gives A * (0.5 - 1) = -A/2.
			if ( wFrazPeriodo <= 0.25)
			{
				wValore = inp_Ampiezza * wFrazPeriodo / 0.25;
			}
			else if (wFrazPeriodo > 0.25 && wFrazPeriodo <= 0.75 )
			{
				wValore = inp_Ampiezza * (0.5 - wFrazPeriodo) / 0.25;  
			}
			else
			{
				wValore = inp_Ampiezza * ((wFrazPeriodo - 0.75) / 0.25 - 1);
			}

			wBuffer[wIx] = wValore + inp_Offset ;

			MOD_W03_TabSave[inp_Num] += wPassoTempo;
		}

		return wBuffer;

	}
	//
	// MIGLIORE DELLA WTOR PRECEDENTE - QUANDO HA VALORI MASSIMI E MINIMI
	// COME QUI, QUESTA NON ARROTONDA GLI ANGOLI
	// 
	private double[] W03_RendiOndaTriangOndaEsatta(double inp_Freq, double inp_Ampiezza, 
						double inp_Offset, double inp_SampleRate,  int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{
		//
		if (inp_Freq > inp_SampleRate / 16)
			inp_Freq = inp_SampleRate / 16;

		double[] wBuffer = new double[inp_LenBuffer];
        // Frequency is first capped at a sixteenth of the sample rate, so a period has at least 16
        // samples. The level moves 4A per period: 48000 / 1000 = 48 samples gives a step of A/12.
        double wCampPerPeriodo = inp_SampleRate / inp_Freq;
        double wPasso = 4 * inp_Ampiezza / wCampPerPeriodo;
        double wLivello = MOD_W03OE_TabSave[inp_Num];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
			// The direction flips once the absolute level reaches or passes A; the level then
			// moves back by the same step.
			if (Math.Abs(wLivello) >= inp_Ampiezza)
				MOD_W03OE_Segno = -MOD_W03OE_Segno;

			wLivello = wLivello + MOD_W03OE_Segno * wPasso;
			wBuffer[wIx] = wLivello + inp_Offset;
			
		}

		// Only the level is saved per slot; the direction lives in MOD_W03OE_Segno.
		MOD_W03OE_TabSave[inp_Num] = wLivello;

		return wBuffer;

	}
	//
	// ONDA QUADRA
	//
	private double[] W04_RendiOndaQuadra(double inp_Freq, double inp_Ampiezza, 
						double inp_Offset, double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{
		double[] wBuffer = new double[inp_LenBuffer];
        double wPeriodo = 1.0 / inp_Freq;
        double wPassoTempo = 1.0 / inp_SampleRate;
        double wSegno = 0.0;

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
            double wPeriodiTrascorsi = MOD_W04_TabSave[inp_Num] / wPeriodo;
            double wPeriodiInteri = Math.Floor(wPeriodiTrascorsi);

			// The first half of each period gives +A and the second half -A, plus the offset.
			if ((wPeriodiTrascorsi - wPeriodiInteri) < 0.5)
			{
				wSegno =1;
			}
			else
			{
				wSegno = -1;

			}

			wBuffer[wIx] = wSegno * inp_Ampiezza + inp_Offset;
			MOD_W04_TabSave[inp_Num] += wPassoTempo;

		}

		return wBuffer;

	}
	//
	// ONDA SCARICHE
	//
	private double[] W05_RendiScariche(int inp_NumScariche,  double inp_Ampiezza,
								double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{
		double[] wBuffer = new double[inp_LenBuffer];
        // Integer division: 4096 samples with 5 discharges gives a spacing of 819, and 0
        // discharges throws DivideByZeroException.
        double wSpaziatura = inp_LenBuffer / inp_NumScariche;

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{

			MOD_W05_TabSave[inp_Num]++;

			// With an integer spacing and a counter stepping by 1, this is true exactly when the
			// counter is a multiple of wSpaziatura.
			if (MOD_W05_TabSave[inp_Num] % wSpaziatura < 0.1)
			{
				// A discharge lasts 10 samples, starting at full amplitude and dropping by a tenth
				// each sample.
				MOD_W05_ImpRimasti[inp_Num] = 10;
			}

			if (MOD_W05_ImpRimasti[inp_Num] > 0)
			{
				wBuffer[wIx] = inp_Ampiezza * MOD_W05_ImpRimasti[inp_Num] / 10;
				// Samples at even indexes are negated, so the burst alternates in sign by its
				// position in the buffer.
				if (wIx % 2 == 0)
				{
					wBuffer[wIx] = -wBuffer[wIx];
				}

				MOD_W05_ImpRimasti[inp_Num]--;

			}
		}

		return wBuffer;

	}
	//
	// DENTE DI SEGA
	//
	private double[] W06_RendiDenteSega(double inp_Freq, double inp_Ampiezza, double inp_SampleRate, 
						int inp_LenBuffer, double inp_Offset, int inp_Num )
	{

		double[] wBuffer = new double[inp_LenBuffer];
        double wPeriodo = 1.0 / inp_Freq;
        double wPassoTempo = 1.0 / inp_SampleRate;
        double wValore = -inp_Ampiezza;

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
            double wPeriodiTrascorsi = MOD_W06_TabSave[inp_Num] / wPeriodo;
            double wPeriodiInteri = Math.Floor(wPeriodiTrascorsi);
            double wFrazPeriodo = wPeriodiTrascorsi - wPeriodiInteri;

			// Ramps linearly from -A at the start of each period to just below +A at its end.
			wValore = -inp_Ampiezza + 2 * inp_Ampiezza * wFrazPeriodo;

            if (wFrazPeriodo >= 1.0)
			{
				wValore = -inp_Ampiezza;

			}

			wBuffer[wIx] = wValore + inp_Offset;
			MOD_W06_TabSave[inp_Num] += wPassoTempo;

		}
		return wBuffer;

	}
	//
	// ONDA MORSE
	//
	private double[] W07_RendiOndaMorse(double inp_Freq, double inp_Ampiezza, double inp_Offset,
									double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{

		double[] wBuffer = new double[inp_LenBuffer];
        // Duty is the fraction of each period spent at +A. It starts at 0.5 and changes while the
        // buffer is filled.
        double wDuty = 0.5;
        double wPeriodo = 1.0 / inp_Freq;
        double wPassoTempo = 1.0 / inp_SampleRate;
        double wSegno = 0.0;
        Random wCasuale = new Random();

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
            // Time is kept in the same slot array as the square wave, so both advance one shared
            // clock per slot.
            double wPeriodiTrascorsi = MOD_W04_TabSave[inp_Num] / wPeriodo;
            double wPeriodiInteri = Math.Floor(wPeriodiTrascorsi);

			if ((wPeriodiTrascorsi - wPeriodiInteri) < wDuty)
			{
				wSegno = 1;
			}
			else
			{
				wSegno = -1;

			}

			// The sign of a sample is decided before that sample's duty change, so sample 0 uses
			// 0.5. Every 400 samples the duty is picked at random as 0.3 or 0.7. Each multiple of
			// 1700 then sets it to 0.1, overriding a pick on the same index, as happens at index
			// 0.
			if (wIx % 400 == 0)
			{
				if (wCasuale.NextDouble() < 0.5)
				{
					wDuty = 0.3;
				}
				else
				{
					wDuty = 0.7;
				}

			}

			if (wIx % 1700 == 0)
			{
				wDuty = 0.1;
			}

			wBuffer[wIx] = wSegno * inp_Ampiezza + inp_Offset;
			MOD_W04_TabSave[inp_Num] += wPassoTempo;

		}

		return wBuffer;

	}
	//
	private double[] W90_RendiSegnaleMixato(double[] inp_BufferUno, double[] inp_BufferDue)
	{

		// Length comes from the first buffer. The second must be at least as long, and any extra
		// samples in it are ignored.
		double[] wBuffer = new double[inp_BufferUno.Length];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
			wBuffer[wIx] = inp_BufferUno[wIx];
			wBuffer[wIx] += inp_BufferDue[wIx];
		}


		return wBuffer;

	}
	private double[] W91_RendiSegnModulAmp(double[] inp_BufferUno, double[] inp_BufferDue)
	{
		// Sample-by-sample product: with a 0-or-A envelope and a tone, the tone passes only where
		// the envelope is on.
		double[] wBuffer = new double[inp_BufferUno.Length];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
			wBuffer[wIx] = inp_BufferUno[wIx];
			wBuffer[wIx] *= inp_BufferDue[wIx];
		}

		return wBuffer;

	}
	/// <summary>
	/// The saved value is the accumulated phase of each slot, so each buffer continues from the
	/// phase where the previous one stopped.
	/// </summary>
	private double[] W92_RendiSinusModulFreq(double inp_FreqCentrale, double inp_Ampiezza,
							double inp_DevMax, double inp_SampleRate, int inp_LenBuffer,
							double[] inp_BuffModulante, int inp_Num)
	{

		double[] wBuffer = new double[inp_LenBuffer];

		double wFase = MOD_W92_TabSave[inp_Num];

		for (int wIx = 0; wIx < wBuffer.Length; wIx++)
		{
            // Example: center 1000 Hz, deviation 25 and a modulating sample of 0.4 give 1010 Hz
            // for that sample.
            double wFreqIst = inp_FreqCentrale + (inp_BuffModulante[wIx] * inp_DevMax);
            // Phase is the running sum of the instantaneous frequency, kept within one turn.
            wFase = (wFase + 2 * Math.PI * wFreqIst / inp_SampleRate) % (2 * Math.PI);
            wBuffer[wIx] = inp_Ampiezza * Math.Sin(wFase);
        }

		MOD_W92_TabSave[inp_Num] = wFase;

		return wBuffer;

	}
	//
	private double W97_RendiMaxValAbsInBuffer(double[] inp_Buffer)
	{
        // Largest absolute value: the maximum, unless the minimum lies further below zero. {-3, 2}
        // gives 3, and {-3, -1} also gives 3. An empty buffer makes Max throw.
        double wMaxAbs = inp_Buffer.Max();

        if (inp_Buffer.Min() < -wMaxAbs)
            wMaxAbs = -(inp_Buffer.Min());

        return wMaxAbs;

	}
    private double[] W98_RendiBufferStandardLevel(double[] inp_Buffer, double inp_StandardLevel)
    {
        double wMaxAbs = W97_RendiMaxValAbsInBuffer(inp_Buffer);


        // Clone gives a new array, so the caller's buffer keeps its values.
        double[] wBuffer = (double[])inp_Buffer.Clone();

        // Example: a peak of 0.5 and a level of 0.99 give a gain of 1.98. An all-zero buffer with
        // a nonzero level gives an infinite gain, and 0 times infinity makes every sample NaN.
        double wGuadagno = inp_StandardLevel / wMaxAbs;

        // A gain of exactly 1 returns the copy unchanged and skips the loop.
        if (wGuadagno == 1)
            return wBuffer;

        for (int wIx = 0; wIx < wBuffer.Length; wIx++)
        {
            wBuffer[wIx] = wBuffer[wIx] * wGuadagno;
        }

        return wBuffer;

    }
}
#endregion "CLASSE GT_SEGNADSP - GENERA SEGNALI SIMULATI"
//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
}
