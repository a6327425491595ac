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
	/// Peak level that B_RendiSegnaleComposito rescales its output to, so the composite stays just
	/// inside the -1..+1 range.
	/// </summary>
	private const double B_AMP_MAX = +0.99;
	//
	private double[] MOD_W01_SaveFase = new double[NUM_SAVE];
	/// <summary>
	/// Elapsed time in seconds per slot, kept between calls so the triangle continues where the
	/// previous buffer stopped.
	/// </summary>
	private double[] MOD_W03_TabSave = new double[NUM_SAVE];
	//
	private double[] MOD_W03OE_TabSave = new double[NUM_SAVE];
	/// <summary>
	/// Current slope direction of W03_RendiOndaTriangOndaEsatta; it is shared by every slot, so two
	/// slots used together flip each other's direction.
	/// </summary>
	private double MOD_W03OE_Segno = 1;
	//
	private double[] MOD_W04_TabSave = new double[NUM_SAVE];
	/// <summary>
	/// Half-cycles still to emit for the burst in progress in each slot; it carries over into the
	/// next buffer when a burst straddles the end.
	/// </summary>
	private double[] MOD_W05_ImpRimasti = new double[NUM_SAVE];
	/// <summary>
	/// Sample counter per slot; a new burst starts whenever it crosses a multiple of the burst
	/// spacing.
	/// </summary>
	private double[] MOD_W05_TabSave = new double[NUM_SAVE];
	private double[] MOD_W06_TabSave = new double[NUM_SAVE];
	private double[] MOD_W07_TabSave = new double[NUM_SAVE];
	//
	private double[] MOD_W92_TabSave = new double[NUM_SAVE];
	//
	private int MOD_B07_Ctr = 0;

    /// <summary>
    /// Character picked by the last call to B07A_RendiModulanteCW; static, so every instance and
    /// any reader share the same value.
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
		// The public order (length, then sample rate) differs from the private one (sample rate,
		// then length); keep the swap when editing either signature.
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
	/// <summary>
	/// inp_Num picks a phase slot in 0..49; two signals sharing a slot advance each other's phase.
	/// </summary>
	public double[] RendiSinusoide(double inp_Frequenza, double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate, int inp_Num = 49)
	{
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
		double[] W02;

        // Built at 0.9 of the requested amplitude, though the following rescale sets the final
        // peak anyway.
        W02 = B07_RendiSegnVeroCW(0.9 * inp_Ampiezza, inp_LenBuffer, inp_SampleRate);

		// Rescales so the largest absolute sample equals B_AMP_MAX, whatever the noise and the
		// keying added.
		W02 = W98_RendiBufferStandardLevel(W02, B_AMP_MAX);


		return W02;

	}
	private double[] B01_RendiSegnProvaNR(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04, W05, W06;

		W03 = W02_RendiNoise(inp_Ampiezza, inp_LenBuffer);
		// Each tone uses its own phase slot (1, 2, 3) so the phases stay continuous from one call
		// to the next.
		W04 = W01_RendiSinusoide(1000, (inp_Ampiezza / 4), inp_SampleRate,inp_LenBuffer, 1);
		W02 = W90_RendiSegnaleMixato(W04, W03);

		W05 = W01_RendiSinusoide(440, (inp_Ampiezza / 6), inp_SampleRate,inp_LenBuffer, 2);
		W02 = W90_RendiSegnaleMixato(W05, W02);
		W06 = W01_RendiSinusoide(1760, (inp_Ampiezza / 8), inp_SampleRate,inp_LenBuffer, 3);
		W02 = W90_RendiSegnaleMixato(W06, W02);

		return W02;

	}
	private double[] B02_RendiSegnProvaANL(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04;

		W02 = W01_RendiSinusoide(1000, (inp_Ampiezza / 10), inp_SampleRate,inp_LenBuffer, 4);
		// Ten times the amplitude so the bursts stand well above the tone, e.g. amplitude 0.1
		// gives a 0.01 tone and bursts peaking at 1.0.
		W03 = W05_RendiScariche(5, (10 * inp_Ampiezza), inp_SampleRate, inp_LenBuffer);
		W04 = W90_RendiSegnaleMixato(W02, W03);
		return W04;

	}
	private double[] B03_RendiSegnProvaNotchMan(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04, W06;

		W02 = W02_RendiNoise((inp_Ampiezza / 10), inp_LenBuffer);
		W03 = W03_RendiOndaTriang(10, (inp_Ampiezza / 10), 0, inp_SampleRate, inp_LenBuffer);
		W04 = W91_RendiSegnModulAmp(W02, W03);
		W06 = W01_RendiSinusoide(500, inp_Ampiezza / 10, inp_SampleRate,inp_LenBuffer, 6);
		W02 = W90_RendiSegnaleMixato(W04, W06);
		// Two strong tones only 39 Hz apart (1100 and 1139).
		W06 = W01_RendiSinusoide(1100, inp_Ampiezza - (0.05), inp_SampleRate,inp_LenBuffer, 7);
		W02 = W90_RendiSegnaleMixato(W02, W06);
		W06 = W01_RendiSinusoide(1139, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 8);
		W02 = W90_RendiSegnaleMixato(W02, W06);


		return W02;

	}
	private double[] B04_RendiSegnProvaNotchAuto(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04, W06, W07;

		W02 = W02_RendiNoise((inp_Ampiezza / 10), inp_LenBuffer);
		W03 = W03_RendiOndaTriang(60, (inp_Ampiezza / 10), 0, inp_SampleRate, inp_LenBuffer);
		W04 = W91_RendiSegnModulAmp(W02, W03);
		W06 = W01_RendiSinusoide(1300, inp_Ampiezza / 10, inp_SampleRate,inp_LenBuffer, 9);
		W02 = W90_RendiSegnaleMixato(W04, W06);
		// A 0.01 Hz sine used as a slowly varying modulator for the frequency sweep below.
		W06 = W01_RendiSinusoide(0.01, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 22);
		// Swings 1000 Hz by up to 25 Hz per unit of the modulator.
		W07 = W92_RendiSinusModulFreq(1000, (inp_Ampiezza / 100), 25, inp_SampleRate, inp_LenBuffer, W06, 1);
		W02 = W90_RendiSegnaleMixato(W02, W07);

		return W02;

	}
	private double[] B05_RendiSegnProvaContour(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03;

		W02 = W02_RendiNoise(inp_Ampiezza / 10 , inp_LenBuffer);
		W03 = W01_RendiSinusoide(2500, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 9);
		W02 = W90_RendiSegnaleMixato(W02, W03);
		return W02;

	}
	private double[] B06_RendiSegnTipoCW(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04, W05;

		W02 = W07_RendiOndaMorse(20, inp_Ampiezza, inp_Ampiezza, inp_SampleRate, inp_LenBuffer,49);
		W03 = W01_RendiSinusoide(600, inp_Ampiezza, inp_SampleRate,inp_LenBuffer, 10);
		W04 = W91_RendiSegnModulAmp( W02, W03);
		W05 = W02_RendiNoise(inp_Ampiezza / 5, inp_LenBuffer);
		W04 = W90_RendiSegnaleMixato(W05, W04);
		W05 = W05_RendiScariche(5, inp_Ampiezza, inp_SampleRate, inp_LenBuffer);
		W04 = W90_RendiSegnaleMixato(W05, W04);

		return W04;

	}
	private double[] B07_RendiSegnVeroCW(double inp_Ampiezza, int inp_LenBuffer, double inp_SampleRate)
	{
		double[] W02, W03, W04;

		// 600 Hz carrier at half amplitude; multiplying it by the keying (0 or inp_Ampiezza)
		// switches it on and off.
		W02 = W01_RendiSinusoide(600, inp_Ampiezza / 2, inp_SampleRate,inp_LenBuffer, 11);

		W03 = B07A_RendiModulanteCW(inp_Ampiezza, inp_LenBuffer);

		W04 = W91_RendiSegnModulAmp(W03, W02);
		// Noise as strong as the keying amplitude, so the keyed tone is partly buried in it.
		W03 = W02_RendiNoise(inp_Ampiezza, inp_LenBuffer);
		W04 = W90_RendiSegnaleMixato(W03, W04);
		return W04;


	}
	private double[] B07A_RendiModulanteCW(double inp_Ampiezza, int inp_LenBuffer)
	{
        Random W08 = new Random();
		double[] W04 = new double[inp_LenBuffer];
		//
		int W06;   
		// Steps through 72 positions of the text below, one character per call, then wraps around.
		W06 = MOD_B07_Ctr % 72; MOD_B07_Ctr++;
		//
		String[] W05;

        String W01 = "ffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff";

        GTGT_CharTrasm = W01.Substring(W06, 1); W05 = Morse_NS_Code.Morse_Code.RendiTabMorseDaTesto(GTGT_CharTrasm);

		// Each entry is a duration in samples; its sign says whether the key is down (positive) or
		// up.
		double[] W02 = MOD_TX.RendiTabDurateDaTabMorse(W05, 600, 2);

		int W03 = 0;

		for (int W00 = 0; W00 < W02.Length; W00++)
		{
			int W07 = W03;
			// Run end; the last sample of each run stays 0, leaving a one-sample gap between
			// elements. Elements that would reach the end of the buffer are dropped, so the buffer
			// has to hold the whole character.
			int W09 = W07 + (int)Math.Abs(W02[W00]) - 1; if (W09 >= W04.Length)  break;

			for (int I00 = W07; I00 < W09; I00++)
			{
				// Key down gives inp_Ampiezza, key up gives 0.
				W04[I00] = W02[W00] > 0 ? inp_Ampiezza : 0;
			}

			W03 = W03 + (int)Math.Abs(W02[W00]);
		}

		return W04;

	}
	//
	private double[] W01_RendiSinusoide(double inp_Freq, double inp_Ampiezza, double inp_SampleRate, int inp_LenBuffer, int inp_Num)
	{
		double[] W02 = new double[inp_LenBuffer];

        // Phase step per sample in radians, e.g. 600 Hz at 48000 Hz gives 2*pi*600/48000 ≈ 0.0785.
        double W03 = 2 * Math.PI * inp_Freq / inp_SampleRate;
		// Starts from the phase left by the last call on this slot, so consecutive buffers join
		// without a jump.
		double W04 = MOD_W01_SaveFase[inp_Num];

		for (int I01 = 0; I01 < W02.Length; I01++)
		{
			W04 = W04 + W03;
			// Subtracts only one 2*pi per sample; this is enough while the frequency stays below
			// the sample rate.
			if (W04 > 2 * Math.PI)
				W04 = W04 - 2 * Math.PI;

			W02[I01] = inp_Ampiezza * Math.Sin(W04); 
		}

		MOD_W01_SaveFase[inp_Num] = W04;

		return W02;

	}
	//
	// NUMERI CASUALI - CON AMPIEZZA INP_AMPIEZZA
	//
	private double[] W02_RendiNoise(double inp_Ampiezza, int inp_LenBuffer)
	{
		// A new Random each call is seeded from the clock, so two calls very close together can
		// give the same sequence.
		Random W03 = new Random();

		double[] W02 = new double[inp_LenBuffer];

		for (int I02 = 0; I02 < W02.Length; I02++)
		{
			// Uniform values in [-inp_Ampiezza, +inp_Ampiezza).
			W02[I02] = 2 * inp_Ampiezza * (W03.NextDouble() - 0.5);
		}

		return W02;

	}
	//
	// ONDA TRIANGOLARE - AMPIEZZA INP_AMPIEZZA PIU' INP_OFFSET
	//
	private double[] W03_RendiOndaTriang(double inp_Freq, double inp_Ampiezza, 
							double inp_Offset,  double inp_SampleRate,  int inp_LenBuffer, 
							int inp_Num = NUM_SAVE-1)
	{
		double[] W02 = new double[inp_LenBuffer];
        double W03 = 1.0 / inp_Freq;
        double W05 = 1.0 / inp_SampleRate;
        double W07 = 0.0;

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
            // Fraction of the period elapsed: elapsed seconds divided by the period W03.
            double W04 = (MOD_W03_TabSave[inp_Num] / W03);
            double W06 = Math.Floor(W04);
            double W08 = W04 - W06;

			// Rises 0..A in the first quarter, falls A..-A in the middle half, and rises -A..0 in
			// the last quarter.
			if ( W08 <= 0.25)
			{
				W07 = inp_Ampiezza * W08 / 0.25;
			}
			else if (W08 > 0.25 && W08 <= 0.75 )
			{
				W07 = inp_Ampiezza * (0.5 - W08) / 0.25;  
			}
			else
			{
				W07 = inp_Ampiezza * ((W08 - 0.75) / 0.25 - 1);
			}

			W02[I03] = W07 + inp_Offset ;

			MOD_W03_TabSave[inp_Num] += W05;
		}

		return W02;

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

		double[] W02 = new double[inp_LenBuffer];
        // Samples per period; e.g. 8000 / 500 = 16 samples, step 4*A/16 = A/4 per sample.
        double W03 = inp_SampleRate / inp_Freq;
        double W04 = 4 * inp_Ampiezza / W03;
        double W06 = MOD_W03OE_TabSave[inp_Num];

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
			// The sign flips once the level reaches ±A, so a peak can overshoot by up to one step.
			if (Math.Abs(W06) >= inp_Ampiezza)
				MOD_W03OE_Segno = -MOD_W03OE_Segno;

			W06 = W06 + MOD_W03OE_Segno * W04;
			W02[I03] = W06 + inp_Offset;
			
		}

		MOD_W03OE_TabSave[inp_Num] = W06;

		return W02;

	}
	//
	// ONDA QUADRA
	//
	private double[] W04_RendiOndaQuadra(double inp_Freq, double inp_Ampiezza, 
						double inp_Offset, double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{
		double[] W02 = new double[inp_LenBuffer];
        double W01 = 1.0 / inp_Freq;
        double W03 = 1.0 / inp_SampleRate;
        double W05 = 0.0;

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
            // Fraction of the period elapsed; the first half is +1 and the second half -1.
            double W04 = MOD_W04_TabSave[inp_Num] / W01;
            double W07 = Math.Floor(W04);

			if ((W04 - W07) < 0.5)
			{
				W05 =1;
			}
			else
			{
				W05 = -1;

			}

			W02[I03] = W05 * inp_Ampiezza + inp_Offset;
			MOD_W04_TabSave[inp_Num] += W03;

		}

		return W02;

	}
	//
	// ONDA SCARICHE
	//
	private double[] W05_RendiScariche(int inp_NumScariche,  double inp_Ampiezza,
								double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{
		double[] W02 = new double[inp_LenBuffer];
        // Samples between bursts, using integer division; e.g. 1000 samples with 5 bursts gives
        // 200. inp_NumScariche must not be zero.
        double W03 = inp_LenBuffer / inp_NumScariche;

		for (int I03 = 0; I03 < W02.Length; I03++)
		{

			MOD_W05_TabSave[inp_Num]++;

			// With an integer spacing and a counter stepping by 1, this is true exactly when the
			// counter is a multiple of W03.
			if (MOD_W05_TabSave[inp_Num] % W03 < 0.1)
			{
				MOD_W05_ImpRimasti[inp_Num] = 10;
			}

			if (MOD_W05_ImpRimasti[inp_Num] > 0)
			{
				// Decays linearly over 10 samples, from full amplitude down to one tenth, with the
				// sign alternating sample by sample.
				W02[I03] = inp_Ampiezza * MOD_W05_ImpRimasti[inp_Num] / 10;
				if (I03 % 2 == 0)
				{
					W02[I03] = -W02[I03];
				}

				MOD_W05_ImpRimasti[inp_Num]--;

			}
		}

		return W02;

	}
	//
	// DENTE DI SEGA
	//
	private double[] W06_RendiDenteSega(double inp_Freq, double inp_Ampiezza, double inp_SampleRate, 
						int inp_LenBuffer, double inp_Offset, int inp_Num )
	{

		double[] W02 = new double[inp_LenBuffer];
        double W03 = 1.0 / inp_Freq;
        double W05 = 1.0 / inp_SampleRate;
        double W07 = -inp_Ampiezza;

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
            double W04 = MOD_W06_TabSave[inp_Num] / W03;
            double W06 = Math.Floor(W04);
            double W08 = W04 - W06;

			// A ramp from -A up toward +A over each period.
			W07 = -inp_Ampiezza + 2 * inp_Ampiezza * W08;

            if (W08 >= 1.0)
			{
				W07 = -inp_Ampiezza;

			}

			W02[I03] = W07 + inp_Offset;
			MOD_W06_TabSave[inp_Num] += W05;

		}
		return W02;

	}
	//
	// ONDA MORSE
	//
	private double[] W07_RendiOndaMorse(double inp_Freq, double inp_Ampiezza, double inp_Offset,
									double inp_SampleRate, int inp_LenBuffer, int inp_Num = NUM_SAVE-1)
	{

		double[] W02 = new double[inp_LenBuffer];
        // Duty cycle: the fraction of each period spent at +1.
        double W06 = 0.5;
        double W03 = 1.0 / inp_Freq;
        double W04 = 1.0 / inp_SampleRate;
        double W07 = 0.0;
        Random W09 = new Random();

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
            // Uses the square wave's time table, so a call on the same slot also moves the timing
            // of W04_RendiOndaQuadra.
            double W05 = MOD_W04_TabSave[inp_Num] / W03;
            double W09a = Math.Floor(W05);

			if ((W05 - W09a) < W06)
			{
				W07 = 1;
			}
			else
			{
				W07 = -1;

			}

			// Every 400 samples the duty is randomly set to 0.3 or 0.7, and at multiples of 1700
			// it is forced to 0.1. Both steps run on sample 0, so each buffer starts at 0.1.
			if (I03 % 400 == 0)
			{
				if (W09.NextDouble() < 0.5)
				{
					W06 = 0.3;
				}
				else
				{
					W06 = 0.7;
				}

			}

			if (I03 % 1700 == 0)
			{
				W06 = 0.1;
			}

			W02[I03] = W07 * inp_Ampiezza + inp_Offset;
			MOD_W04_TabSave[inp_Num] += W04;

		}

		return W02;

	}
	//
	private double[] W90_RendiSegnaleMixato(double[] inp_BufferUno, double[] inp_BufferDue)
	{

		// Output length follows the first buffer; the second must be at least as long.
		double[] W02 = new double[inp_BufferUno.Length];

		for (int I02 = 0; I02 < W02.Length; I02++)
		{
			W02[I02] = inp_BufferUno[I02];
			W02[I02] += inp_BufferDue[I02];
		}


		return W02;

	}
	private double[] W91_RendiSegnModulAmp(double[] inp_BufferUno, double[] inp_BufferDue)
	{
		double[] W02 = new double[inp_BufferUno.Length];

		for (int I02 = 0; I02 < W02.Length; I02++)
		{
			W02[I02] = inp_BufferUno[I02];
			W02[I02] *= inp_BufferDue[I02];
		}

		return W02;

	}
	/// <summary>
	/// The saved value is the accumulated phase of each slot, so each buffer continues from the
	/// phase where the previous one stopped.
	/// </summary>
	private double[] W92_RendiSinusModulFreq(double inp_FreqCentrale, double inp_Ampiezza,
							double inp_DevMax, double inp_SampleRate, int inp_LenBuffer,
							double[] inp_BuffModulante, int inp_Num)
	{

		double[] W02 = new double[inp_LenBuffer];

		//
		// W03 in funzione della frequenza con cui la var modulante viene accoppiata, 
		// per esempio se la var modulante e' uguale a 0 da 0 a 1000 e' uguale a 1 
		// da 1000 a 2000, W03 coincide colla var incrementale della sinusoide in tale intervallo, 
		// e se stiamo facendo una modula di 2 kHz avremo che nel suo buffer stanno 2000 var modulanti.
		//
		// W04 = la frequenza moltiplicata per tabsave non va bene se ci sono vari escursioni
		// intere della sinusoide occorse nei vari giri del loop di chiamata
		// springitur sempre piu spesso spesso verso la fine  o all'inizio del buffer inviato
		//
		double W03 = MOD_W92_TabSave[inp_Num];

		for (int I03 = 0; I03 < W02.Length; I03++)
		{
            double W01 = inp_FreqCentrale + (inp_BuffModulante[I03] * inp_DevMax);
            // Phase is the running sum of the instantaneous frequency, kept within one turn.
            W03 = (W03 + 2 * Math.PI * W01 / inp_SampleRate) % (2 * Math.PI);
            double W04 = W03;
            W02[I03] = inp_Ampiezza * Math.Sin(W04);
        }

		MOD_W92_TabSave[inp_Num] = W03;

		return W02;

	}
	//
	private double W97_RendiMaxValAbsInBuffer(double[] inp_Buffer)
	{
        // Largest absolute value. An empty buffer throws in Max().
        double W01 = inp_Buffer.Max();

        if (inp_Buffer.Min() < -W01)
            W01 = -(inp_Buffer.Min());

        return W01;

	}
    private double[] W98_RendiBufferStandardLevel(double[] inp_Buffer, double inp_StandardLevel)
    {
        double W03 = W97_RendiMaxValAbsInBuffer(inp_Buffer);


        // Works on a copy, so the caller's buffer is left unchanged.
        double[] W02 = (double[])inp_Buffer.Clone();

        // An all-zero buffer gives a peak of 0, so the gain is infinite and the samples become
        // NaN.
        double W01 = inp_StandardLevel / W03;

        if (W01 == 1)
            return W02;

        for (int W00 = 0; W00 < W02.Length; W00++)
        {
            W02[W00] = W02[W00] * W01;
        }

        return W02;

    }
}
#endregion "CLASSE GT_SEGNADSP - GENERA SEGNALI SIMULATI"
//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
}
