/*
 * Turns each new audio buffer and its FFT tables, taken from a GT_DSP_FFT, into measurements of
 * the tone near FreqDutNom: its peak frequency and ppb error, noise, SINAD, THD and peak list, a
 * sample rate that can be calibrated from a reference tone, and, in RF mode, a derived frequency.
 * ElaboraDatiFFTPerDSP is the per-cycle entry point: it stores the FFT and option objects, then
 * updates calibration, frequency, noise, SINAD and RF values in a fixed order and appends them as
 * one row of growable history tables. Peak searches take a ±BandaMax/2 window expressed as a
 * fraction of half of SRVero and pick the largest bin. They then refine amplitude by summing
 * neighbouring bin energy, or frequency by a power-weighted centroid. Several results are smoothed
 * across cycles through fields that hold running sums or exponential averages; the three Reset
 * methods clear these fields unless BloccaIReset is set.
 */
using System;
using PrinoVel;
using ZENVELIA;
using ALRALIA;

namespace JALROBEX
{
  //===============================================================================
  class GT_DSP_DUT
  {
    //===============================================================================
    const double VAL_DB_MINIMO = -199.0;
    /// <summary>
    /// Peak list written by W14_AvvaloraTabPicchiETHD; RendiTabPicchi and RendiTHD rebuild it from
    /// the current averaged spectrum on every call.
    /// </summary>
    StructPicchi[] MOD_TabPicchi;
    GT_DSP_FFT MOD_DspFft;
    GT_DSP_Opzioni MOD_OpzDsp;

    /// <summary>
    /// Start value that the setter can never produce, since it accepts only 0 or an in-range
    /// frequency; until it is set, the ppb errors in ElaboraDatiFFTPerDSP are computed against it.
    /// </summary>
    double MOD_FreqDutNom = -999999.0;
    double MOD_AmpMaxAudio;
    /// <summary>
    /// When true, ResetCompleto, ResetMediaFFT and ResetSoloDatiStorici return without changing any
    /// state.
    /// </summary>
    bool MOD_BloccaIReset = false;
    bool MOD_CalibrContOn;
    double MOD_FreqDut;
    double MOD_FreqDutErrPpb;
    double MOD_FreqDutMedia;
    double MOD_FreqDutMediaErrPpb;
    /// <summary>
    /// Sum of FreqDutMedia over the cycles since the last ResetCompleto; dividing it by
    /// MOD_NumCicliDaResetCompleto gives MOD_FreqDutMediaUltReset.
    /// </summary>
    double MOD_SommaPerFreqDutMediaUltReset;
    double MOD_FreqDutMediaUltReset;
    double MOD_FreqDutMediaUltResetErrPpb;
    double MOD_NoiseInDB;
    double MOD_NoiseNorm1HzInDB;
    double MOD_NoiseEDistInDB;
    string MOD_NomeDut = "*****";
    int MOD_NumCicli;
    int MOD_NumCicliDaResetCompleto;
    int MOD_NumCicliDaResetMedia;
    int MOD_NumCicliDaResetStorici;

    double MOD_RFErrAssHz;
    double MOD_RFErrRelPpb;
    double MOD_RFErrRelPpbUltReset;
    double MOD_RFFreqDutNom;
    double MOD_RFFreqMedVera;
    double MOD_SegnDutSuNoiseEDistInDB;
    double MOD_SinadDutInDB;
    /// <summary>
    /// Nominal sample rate; the SRNom setter only ever replaces it with a rate from a fixed list.
    /// </summary>
    double MOD_SRNom = 48000.0;
    /// <summary>
    /// Effective sample rate, written each cycle by W08_SeServeCalibrazioneContinua and also by the
    /// SRVero getter when no calibration tone is set.
    /// </summary>
    double MOD_SRVero;
    double MOD_SRVeroErrorePpb;
    double MOD_THDInDB;
    double[] MOD_TabMaxAmpLogFFT;
    double[] MOD_TabMinAmpLogFFT;
    double[] MOD_TabStAmpMaxAudio;
    double[] MOD_TabStDutFreq;
    double[] MOD_TabStDutFreqErrPpb;
    double[] MOD_TabStDutFreqMedia;
    double[] MOD_TabStDutFreqMediaErrPpb;
    double[] MOD_TabStDutFreqMediaUltResetErrorePpb;
    double[] MOD_TabStDutPotInDb;
    double[] MOD_TabStPkAmpInDbDaFft;
    double[] MOD_TabStPkFreqMedia;
    double[] MOD_TabStRFDutFreqMed;
    double[] MOD_TabStRFDutErrFreqMedPpb;
    double[] MOD_TabStRFDutErrFreqPpbUltReset;
    double[] MOD_TabStSinad;
    double[] MOD_TabStSRVero;
    double[] MOD_TabStSRVeroErrorePpb;
    DateTime[] MOD_TabStTime;

    /// <summary>
    /// Exponentially averaged signal power and distortion-plus-noise power for SINAD; a value of 0
    /// means not yet seeded, so the next measurement is taken as it is.
    /// </summary>
    double MOD_W05A_PotDut;
    double MOD_W05A_PotDistENoise;
    /// <summary>
    /// Exponentially averaged noise values, with the same rule as the SINAD state: 0 means the next
    /// measurement is used unchanged.
    /// </summary>
    double MOD_W06A_PotNoisePer1Hz;
    double MOD_W06A_PotNoiseSolo;
    /// <summary>
    /// Sum of the RF frequencies computed in USB mode since the last ResetCompleto, averaged in
    /// W09A_PreparaProprietaRF_USB.
    /// </summary>
    double MOD_W09A_SommaFreqRFDut;
    /// <summary>
    /// Next free row of the history tables, which is also the number of rows filled since the last
    /// history reset.
    /// </summary>
    int MOD_W10_Pel = 0;

    //-------------------------------------------------------------------------------
    public GT_DSP_DUT() { }

    //-------------------------------------------------------------------------------
    ~GT_DSP_DUT() { }

    //-------------------------------------------------------------------------------
    public GT_DSP_FFT DspFft
    {
      get { return MOD_DspFft; }
      set { MOD_DspFft = value; }
    }

    //-------------------------------------------------------------------------------
    public GT_DSP_Opzioni OpzDsp
    {
      get { return MOD_OpzDsp; }
      set { MOD_OpzDsp = value; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutNom
    {
      get { return MOD_FreqDutNom; }
      set
      {
        // Zero is always accepted. Any other value must lie in 20..96000 Hz and below SRNom/2 −
        // 100; with SRNom 48000 that means below 23900 Hz. Values outside these limits are
        // silently ignored, so SRNom must be set before FreqDutNom.
        if (value == 0)
          MOD_FreqDutNom = value;
        else if (value >= 20.0 && value <= 96000.0 && value < SRNom / 2.0 - 100.0)
          MOD_FreqDutNom = value;
      }
    }

    //-------------------------------------------------------------------------------
    public double AmpMaxAudio
    {
      // Largest absolute sample of the last audio buffer, refined by parabolic interpolation when
      // the neighbouring samples allow it.
      get { return MOD_AmpMaxAudio; }
    }

    //-------------------------------------------------------------------------------
    public bool BloccaIReset
    {
      get { return MOD_BloccaIReset; }
      set { MOD_BloccaIReset = value; }
    }

    //-------------------------------------------------------------------------------
    public bool CalibrContOn
    {
      // True only when the last cycle derived SRVero from a measured calibration tone.
      get { return MOD_CalibrContOn; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDut
    {
      get { return MOD_FreqDut; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutErrPpb
    {
      get { return MOD_FreqDutErrPpb; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutMedia
    {
      get { return MOD_FreqDutMedia; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutMediaErrPpb
    {
      get { return MOD_FreqDutMediaErrPpb; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutMediaUltReset
    {
      get { return MOD_FreqDutMediaUltReset; }
    }

    //-------------------------------------------------------------------------------
    public double FreqDutMediaUltResetErrPpb
    {
      get { return MOD_FreqDutMediaUltResetErrPpb; }
    }

    //-------------------------------------------------------------------------------
    public double NoiseInDB
    {
      get { return MOD_NoiseInDB; }
    }

    //-------------------------------------------------------------------------------
    public double NoiseNorm1HzInDB
    {
      get { return MOD_NoiseNorm1HzInDB; }
    }

    //-------------------------------------------------------------------------------
    public double NoiseEDistInDB
    {
      get { return MOD_NoiseEDistInDB; }
    }

    //-------------------------------------------------------------------------------
    public string NomeDut
    {
      get { return MOD_NomeDut; }
      set { MOD_NomeDut = value; }
    }

    //-------------------------------------------------------------------------------
    public int NumCicli
    {
      get { return MOD_NumCicli; }
    }

    //-------------------------------------------------------------------------------
    public int NumCicliDaResetCompleto
    {
      get { return MOD_NumCicliDaResetCompleto; }
    }

    //-------------------------------------------------------------------------------
    public int NumCicliDaResetMedia
    {
      get { return MOD_NumCicliDaResetMedia; }
    }

    //-------------------------------------------------------------------------------
    public int NumCicliDaResetStorici
    {
      get { return MOD_NumCicliDaResetStorici; }
    }

    //-------------------------------------------------------------------------------
    public double RFErrAssHz
    {
      get { return MOD_RFErrAssHz; }
    }

    //-------------------------------------------------------------------------------
    public double RFErrRelPpb
    {
      get { return MOD_RFErrRelPpb; }
    }

    //-------------------------------------------------------------------------------
    public double RFErrRelPpbUltReset
    {
      get { return MOD_RFErrRelPpbUltReset; }
    }

    //-------------------------------------------------------------------------------
    public double RFFreqDutNom
    {
      get { return MOD_RFFreqDutNom; }
    }

    //-------------------------------------------------------------------------------
    public double RFFreqMedVera
    {
      get { return MOD_RFFreqMedVera; }
    }

    //-------------------------------------------------------------------------------
    public double SegnDutSuNoiseEDistInDB
    {
      get { return MOD_SegnDutSuNoiseEDistInDB; }
    }

    //-------------------------------------------------------------------------------
    public double SinadDutInDB
    {
      get { return MOD_SinadDutInDB; }
    }

    //-------------------------------------------------------------------------------
    public double SRNom
    {
      get { return MOD_SRNom; }
      set
      {
        // Any rate not in this list is silently ignored, and the previous value (48000 by default)
        // is kept.
        if (value == 1500.0 ||
            value == 2000.0 ||
            value == 3000.0 ||
            value == 4000.0 ||
            value == 6000.0 ||
            value == 8000.0 ||
            value == 11025.0 ||
            value == 12000.0 ||
            value == 16000.0 ||
            value == 22050.0 ||
            value == 24000.0 ||
            value == 32000.0 ||
            value == 44100.0 ||
            value == 48000.0 ||
            value == 96000.0)
          MOD_SRNom = value;
      }
    }

    //-------------------------------------------------------------------------------
    public double SRVero
    {
      // With no calibration tone, the value is rebuilt from the current OpzDsp factor on every
      // read. Otherwise the getter returns what W08_SeServeCalibrazioneContinua stored last.
      // Either way OpzDsp must not be null.
      get
      {
        // usata per calcoli vari
        if (OpzDsp.FreqCalCont == 0.0)
          MOD_SRVero = OpzDsp.FattCalibrSrVero * SRNom;
        return MOD_SRVero;
      }
    }

    //-------------------------------------------------------------------------------
    public double SRVeroErrorePpb
    {
      get { return MOD_SRVeroErrorePpb; }
    }

    //-------------------------------------------------------------------------------
    public double THDInDB
    {
      get { return MOD_THDInDB; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabMaxAmpLogFFT
    {
      // Per-bin maximum of the log spectrum since the last ResetCompleto; it is null between a
      // reset and the next ElaboraDatiFFTPerDSP.
      get { return MOD_TabMaxAmpLogFFT; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabMinAmpLogFFT
    {
      // Per-bin minimum of the log spectrum, kept under the same rules as TabMaxAmpLogFFT.
      get { return MOD_TabMinAmpLogFFT; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStAmpMaxAudio
    {
      // History tables are longer than the data they hold: only rows below the current write index
      // are filled, and the rest stay at their default values.
      get { return MOD_TabStAmpMaxAudio; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutFreq
    {
      get { return MOD_TabStDutFreq; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutFreqErrPpb
    {
      get { return MOD_TabStDutFreqErrPpb; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutFreqMedia
    {
      get { return MOD_TabStDutFreqMedia; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutFreqMediaErrPpb
    {
      get { return MOD_TabStDutFreqMediaErrPpb; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutFreqMediaUltResetErrorePpb
    {
      get { return MOD_TabStDutFreqMediaUltResetErrorePpb; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStDutPotInDb
    {
      get { return MOD_TabStDutPotInDb; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStPkAmpInDbDaFft
    {
      get { return MOD_TabStPkAmpInDbDaFft; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStFreqPkMedia
    {
      get { return MOD_TabStPkFreqMedia; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStRFDutFreqMed
    {
      get { return MOD_TabStRFDutFreqMed; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStRFDutErrFreqMedPpb
    {
      get { return MOD_TabStRFDutErrFreqMedPpb; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStRFDutErrFreqPpbUltReset
    {
      get { return MOD_TabStRFDutErrFreqPpbUltReset; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStSinad
    {
      get { return MOD_TabStSinad; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStSRVero
    {
      get { return MOD_TabStSRVero; }
    }

    //-------------------------------------------------------------------------------
    public double[] TabStSRVeroErrorePpb
    {
      get { return MOD_TabStSRVeroErrorePpb; }
    }

    //-------------------------------------------------------------------------------
    public DateTime[] TabStTime
    {
      // Wall-clock time of each history row, taken with DateTime.Now when the row is written.
      get { return MOD_TabStTime; }
    }

    //------------------------------------------------------------------------------
    public void ElaboraDatiFFTPerDSP(GT_DSP_FFT inp_DspFft,
                                     GT_DSP_Opzioni io_OpzDsp)
    {
      // The four counters are incremented before any computation. Because of this,
      // MOD_NumCicliDaResetCompleto is at least 1 when it is used as a divisor below and in
      // W09A_PreparaProprietaRF_USB.
      DspFft = inp_DspFft;
      OpzDsp = io_OpzDsp;
      MOD_NumCicli++;
      MOD_NumCicliDaResetCompleto++;
      MOD_NumCicliDaResetMedia++;
      MOD_NumCicliDaResetStorici++;

      // Must run first, because it fixes SRVero, and every conversion between Hz and bins in the
      // following steps depends on it.
      W08_SeServeCalibrazioneContinua(ref MOD_SRVero,
                                      ref MOD_SRVeroErrorePpb);

      // The relative range 0..1 covers the whole audio buffer.
      MOD_AmpMaxAudio = W01_RendiAmpMaxAudio(DspFft.TabDatiAudio, 0.0, 1.0);
      // The single-argument overload is chosen here, so the search covers ±BandaMax/2 around the
      // nominal frequency in the latest spectrum, not the averaged one.
      MOD_FreqDut = RendiFreqPkDaFft(FreqDutNom);
      // Error in parts per billion: a measured 1000.001 Hz against a nominal 1000 Hz gives
      // 0.001/1000·1e9 = 1000 ppb.
      MOD_FreqDutErrPpb = (FreqDut - FreqDutNom) / FreqDutNom * 1000000000.0;
      // Same search on the long-averaged spectrum, which gives a steadier frequency than FreqDut.
      MOD_FreqDutMedia = RendiFreqPkDaFftMedia(FreqDutNom);
      MOD_FreqDutMediaErrPpb = (FreqDutMedia - FreqDutNom) / FreqDutNom * 1000000000.0;
      MOD_SommaPerFreqDutMediaUltReset += MOD_FreqDutMedia;
      // Average of the averaged frequency since ResetCompleto: after cycles at 1000.0, 1000.2 and
      // 1000.1 Hz, the sum 3000.3 divided by 3 gives 1000.1 Hz.
      MOD_FreqDutMediaUltReset = MOD_SommaPerFreqDutMediaUltReset / MOD_NumCicliDaResetCompleto;
      MOD_FreqDutMediaUltResetErrPpb = ((FreqDutMediaUltReset - FreqDutNom) / FreqDutNom) * 1000000000.0;
      // Noise is computed after W08, so the tone check in W08A_FreqCalContOK sees NoiseInDB from
      // the previous cycle.
      W06_AvvaloraProprietaPerNoise(ref MOD_NoiseInDB,
                                    ref MOD_NoiseNorm1HzInDB);
      W05_AvvaloraProprietaPerSinad(ref MOD_NoiseEDistInDB,
                                    ref MOD_SegnDutSuNoiseEDistInDB,
                                    ref MOD_SinadDutInDB);

      // Reads FreqDutMedia, FreqDutMediaUltReset and NumCicliDaResetCompleto, so it must come
      // after the frequency steps above.
      W09_AvvaloraProprietaRF(ref MOD_RFFreqDutNom,
                              ref MOD_RFFreqMedVera,
                              ref MOD_RFErrAssHz,
                              ref MOD_RFErrRelPpb,
                              ref MOD_RFErrRelPpbUltReset);

      // Stores every value computed above, the RF ones included, as one new row of each history
      // table.
      W10_AggiornaArrayStorici();   // deve essere subito dopo W09_AvvaloraProprietaRF
      // Per-bin hold of the highest and lowest log levels; if a reset has nulled a table, it is
      // seeded from this spectrum.
      W15_AggiornaMaxAmpFFT(DspFft.TabAmpLogFFT,
                            ref MOD_TabMaxAmpLogFFT);
      W16_AggiornaMinAmpFFT(DspFft.TabAmpLogFFT,
                            ref MOD_TabMinAmpLogFFT);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpFondamConArmoniche(double inp_FreqFondam = 50.0,
                                              int inP_NumArmon = 10)
    {
      // For a = 1..inP_NumArmon, finds the peak near a·inp_FreqFondam in the averaged spectrum and
      // adds the square of its amplitude. With the defaults, that means 50, 100, … 500 Hz.
      // Harmonics above half of SRVero are clamped to that limit by RendiFreqRelDaFreqHz.
      double somma = 0.0;
      for (int a = 1; a <= inP_NumArmon; a++)
      {
        double freq = RendiFreqPkDaFftMedia(inp_FreqFondam * a);
        double amp = RendiAmpPkDaFftMedia(freq);
        somma += amp * amp;
      }

      // Root-sum-square of the amplitudes, converted with 20·log10 because the values are
      // amplitudes: harmonics of 1.0 and 0.1 give sqrt(1.01) ≈ 1.005, which is about +0.04 dB.
      somma = Math.Sqrt(somma);
      return 20.0 * Math.Log10(somma);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkDaFftLin(double inp_FreqRelDa = 0.0,
                                 double inp_FreqRelA = 1.0)
    {
      // The bounds are fractions of half of SRVero, so the default 0..1 searches the whole linear
      // spectrum of the latest buffer.
      return W02_RendiAmpPkDaFftLin(DspFft.TabAmpLinFFT,
                                    inp_FreqRelDa,
                                    inp_FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkDaFftLin(double inp_FreqHz)
    {
      // A frequency of 0 yields amplitude 0 without searching.
      if (inp_FreqHz == 0.0)
        return 0.0;

      // The window is ±BandaMax/2 around the frequency, converted to relative bounds.
      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      return W02_RendiAmpPkDaFftLin(DspFft.TabAmpLinFFT,
                                    s.FreqRelDa,
                                    s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkInDbDaFft(double inp_FreqRelDa = 0.0,
                                      double inp_FreqRelA = 1.0,
                                      double inp_Opt_ValRif = 1.0)
    {
      // Same peak search as RendiAmpPkDaFftLin, with the linear amplitude passed to TALROTIX for
      // conversion to dB.
      double amp = W02_RendiAmpPkDaFftLin(DspFft.TabAmpLinFFT,
                                          inp_FreqRelDa,
                                          inp_FreqRelA);

      return TALROTIX.RendiAmpLogInDbDaAmpLin(amp);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkInDbDaFft(double inp_FreqHz)
    {
      // A frequency of 0 yields the floor value −199 dB without searching.
      if (inp_FreqHz == 0.0)
        return VAL_DB_MINIMO;

      double amp = RendiAmpPkDaFftLin(inp_FreqHz);
      return TALROTIX.RendiAmpLogInDbDaAmpLin(amp);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkDaFftMedia(double inp_FreqHz)
    {
      // A frequency of 0 yields 0. Otherwise the search uses the long-averaged linear spectrum
      // instead of the latest one.
      if (inp_FreqHz == 0.0)
        return 0.0;

      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      return W02_RendiAmpPkDaFftLin(DspFft.TabAmpLinFFTMedia,
                                    s.FreqRelDa,
                                    s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiAmpPkInDbDaFftMedia(double inp_FreqHz)
    {
      return TALROTIX.RendiAmpLogInDbDaAmpLin(RendiAmpPkDaFftMedia(inp_FreqHz));
    }

    //------------------------------------------------------------------------------
    public double RendiFreqPkDaFft(double inp_FreqRelDa = 0.0,
                                   double inp_FreqRelA = 1.0)
    {
      // Frequency of the strongest bin in the relative range of the latest spectrum, refined by
      // the power-weighted centroid in W03.
      return W03_RendiFreqPkDaFft(DspFft.TabAmpLinFFT,
                                  inp_FreqRelDa,
                                  inp_FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiFreqPkDaFft(double inp_FreqHz)
    {
      // A frequency of 0 returns 0 without searching; any other value searches ±BandaMax/2 around
      // it.
      if (inp_FreqHz == 0.0)
        return 0.0;

      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      return W03_RendiFreqPkDaFft(DspFft.TabAmpLinFFT,
                                  s.FreqRelDa,
                                  s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiFreqPkDaFftMedia(double inp_FreqRelDa = 0.0,
                                        double inp_FreqRelA = 1.0)
    {
      // Same as RendiFreqPkDaFft, but on the long-averaged spectrum.
      return W03_RendiFreqPkDaFft(DspFft.TabAmpLinFFTMedia,
                                  inp_FreqRelDa,
                                  inp_FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiFreqPkDaFftMedia(double inp_FreqHz)
    {
      // Unlike the latest-spectrum variant, 0 Hz gets no special case here; a window starting at 0
      // is searched.
      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);

      return W03_RendiFreqPkDaFft(DspFft.TabAmpLinFFTMedia,
                                  s.FreqRelDa,
                                  s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiFreqRelDaFreqHz(double inp_FreqHz)
    {
      // Maps Hz to a fraction of half of SRVero, clamped to 0..1: with SRVero 48000, 6000 Hz gives
      // 6000/24000 = 0.25, and 30000 Hz gives 1.0.
      if (inp_FreqHz < 0.0)
        inp_FreqHz = 0.0;

      if (inp_FreqHz > SRVero / 2.0)
        inp_FreqHz = SRVero / 2.0;

      // For finite input, the clamping above guarantees this condition.
      System.Diagnostics.Trace.Assert(inp_FreqHz <= SRVero / 2.0,
                                      "GT_DSP, RendiFreqRelDaFreqHz, inp_FreqHz > SRVero / 2: " + inp_FreqHz.ToString());

      return inp_FreqHz / (SRVero / 2.0);
    }

    //------------------------------------------------------------------------------
    public StructFreqRel RendiFreqRelDaEA_DaFreqHz(double inp_FreqHz)
    {
      // Window example: 1000 Hz with BandaMax 20 and SRVero 48000 gives 990/24000 = 0.04125 to
      // 1010/24000 ≈ 0.04208.
      double x1 = RendiFreqRelDaFreqHz(inp_FreqHz);
      StructFreqRel s;

      // When the tone is closer than BandaMax/2 to 0 Hz, the start is already clamped to 0 inside
      // RendiFreqRelDaFreqHz.
      s.FreqRelDa = RendiFreqRelDaFreqHz(inp_FreqHz - OpzDsp.BandaMax/2.0);
      if (s.FreqRelDa < 0.0)
        s.FreqRelDa = 0.0;

      s.FreqRelA = RendiFreqRelDaFreqHz(inp_FreqHz + OpzDsp.BandaMax / 2.0);
      if (s.FreqRelA > SRVero/2.0)
        s.FreqRelA = SRVero / 2.0;

      return s;
    }

    //------------------------------------------------------------------------------
    public double RendiMinimaDistanzaPicchi()
    {
      // Peaks in W14A_RendiTabPicchiDB must be farther apart than this width.
      return RendiMinimoValOKBandaMax();
    }

    //------------------------------------------------------------------------------
    public double RendiMinimoValOKBandaMax()
    {
      // Without options, a fixed 1 Hz is returned.
      if (OpzDsp == null)
        return 1.0;

      // Twice the window's equivalent noise bandwidth in Hz: an ENBW of 1.5 bins, SRNom 48000 and
      // LenBuffer 48000 give 2·1.5·1 = 3 Hz.
      double noiseEquBW = TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);
      return 2.0 * noiseEquBW * SRNom / OpzDsp.LenBuffer;
    }

    //------------------------------------------------------------------------------
    public double RendiPotAudio(double inp_IndRelDa = 0.0,
                                double inp_IndRelA = 1.0)
    {
      // Sum of squared audio samples in a relative index range, divided by the length of the whole
      // buffer, not the range. Over 0..1 it is the mean square of the buffer.
      int f, d;

      System.Diagnostics.Trace.Assert(inp_IndRelDa >= 0.0 &&
                                      inp_IndRelDa < 1.0 &&
                                      inp_IndRelDa <= inp_IndRelA,
                                      "GT_DSP.RendiPotenzaDaDatiAudio, errore in inp_IndRelDa: " + inp_IndRelDa.ToString());

      // Relative position to index, truncated: with 1000 samples, 0.5 gives (999·0.5) truncated to
      // 499.
      d = (int) ((DspFft.TabDatiAudio.Length - 1) * inp_IndRelDa);

      System.Diagnostics.Trace.Assert(inp_IndRelA > 0.0 &&
                                      inp_IndRelA <= 1.0 &&
                                      inp_IndRelA >= inp_IndRelDa,
                                      "GT_DSP.RendiPotenzaDaDatiAudio, errore in inp_IndRelA: " + inp_IndRelA.ToString());

      double pot = 0.0;
      f = (int) ((DspFft.TabDatiAudio.Length - 1) * inp_IndRelA);
      for (int x1 = d; x1 <= f; x1++)
        pot += DspFft.TabDatiAudio[x1] * DspFft.TabDatiAudio[x1];

      // Dividing by the full length means that a partial range returns its share of the
      // whole-buffer mean square, not its own mean.
      pot /= DspFft.TabDatiAudio.Length;
      return pot;
    }

    //------------------------------------------------------------------------------
    public double RendiPotAudioDB(double inp_IndRelDa = 0.0,
                                  double inp_IndRelA = 1.0)
    {
      // Power, so the conversion uses 10·log10; a silent range gives Math.Log10(0), which is
      // −Infinity.
      return 10.0 * Math.Log10(RendiPotAudio(inp_IndRelDa, inp_IndRelA));
    }

    //------------------------------------------------------------------------------
    public double RendiPotDaFftLin(double inp_FreqRelDa = 0.0,
                                   double inp_FreqRelA = 1.0)
    {
      int f, d;
      // Sums A²/2 over the bins, which is the power of a sine of peak amplitude A, and then
      // divides by the window's equivalent noise bandwidth. This corrects for the window spreading
      // one tone over several bins.
      d = (int) ((DspFft.TabAmpLinFFT.Length - 1) * inp_FreqRelDa);

      System.Diagnostics.Trace.Assert(inp_FreqRelDa >= 0.0 &&
                                      inp_FreqRelDa < 1.0 &&
                                      inp_FreqRelDa <= inp_FreqRelA,
                                      "GT_DSP.RendiPotDaFftLin, errore in inp_IndRelDa: " + inp_FreqRelDa.ToString());

      System.Diagnostics.Trace.Assert(inp_FreqRelA > 0.0 &&
                                      inp_FreqRelA <= 1.0 &&
                                      inp_FreqRelA >= inp_FreqRelDa,
                                      "GT_DSP.RendiPotDaFftLin, errore in inp_IndRelA: " + inp_FreqRelA.ToString());

      double pot = 0.0;
      f = (int) ((DspFft.TabAmpLinFFT.Length - 1) * inp_FreqRelA);
      for (int a = d; a <= f; a++)
        pot += DspFft.TabAmpLinFFT[a] * DspFft.TabAmpLinFFT[a] / 2.0;

      double EqBW = TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);
      pot = pot / EqBW;

      return pot;
    }

    //------------------------------------------------------------------------------
    public double RendiPotDaFftLin(double inp_FreqHz)
    {
      // Power in the ±BandaMax/2 band around the frequency.
      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      return RendiPotDaFftLin(s.FreqRelDa, s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiPotDaFftInDb(double inp_FreqRelDa = 0.0,
                                    double inp_FreqRelA = 1.0)
    {
      // Converts the band power to dB through TALROTIX.
      return TALROTIX.RendiPotLogInDbDaPotLin(RendiPotDaFftLin(inp_FreqRelDa,
                                                             inp_FreqRelA));
    }

    //------------------------------------------------------------------------------
    public double RendiPotDaFftInDb(double inp_FreqHz)
    {
      // Band power in dB, using the same ±BandaMax/2 window as the linear variant.
      StructFreqRel s = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      return RendiPotDaFftInDb(s.FreqRelDa, s.FreqRelA);
    }

    //------------------------------------------------------------------------------
    public double RendiPotPiccoDaFftInDb(double inp_FreqHz)
    {
      // Subtracting 3 dB turns the peak amplitude level into the power of a sine (10·log10(1/2) ≈
      // −3.01 dB).
      return RendiAmpPkInDbDaFft(inp_FreqHz) - 3.0;
    }

    //------------------------------------------------------------------------------
    public double RendiPotPiccoDaFftMediaInDb(double inp_FreqHz)
    {
      // Same −3 dB conversion as RendiPotPiccoDaFftInDb, applied to the averaged spectrum.
      return RendiAmpPkInDbDaFftMedia(inp_FreqHz) - 3.0;
    }

    //------------------------------------------------------------------------------
    public StructPicchi[] RendiTabPicchi()
    {
      // Recomputes both the peak list and THD each time, so successive calls follow the averaged
      // spectrum.
      W14_AvvaloraTabPicchiETHD(out MOD_TabPicchi,
                                out MOD_THDInDB);
      return MOD_TabPicchi;
    }

    //------------------------------------------------------------------------------
    public double[] RendiTabNoiseLocaleDB()
    {
      // Local noise floor in dB for every bin of the averaged spectrum.
      return W14A01_RendiTabNoiseLocaleDB(DspFft.TabAmpLinFFTMedia);
    }

    //------------------------------------------------------------------------------
    public double RendiTHD()
    {
      // Also rebuilds the peak list, because THD is computed from it.
      W14_AvvaloraTabPicchiETHD(out MOD_TabPicchi,
                                out MOD_THDInDB);
      return MOD_THDInDB;
    }

    //------------------------------------------------------------------------------
    public void ResetCompleto()
    {
      // Clears the averages and the history, then resets every value that is accumulated since the
      // last full reset. The next cycle then starts the long-term averages, the RF sum and the
      // max/min tables afresh.
      if (BloccaIReset)
        return;

      ResetMediaFFT();
      ResetSoloDatiStorici();
      // Reallocates the history tables and sets the write index back to 0.
      W10_AggiornaArrayStorici(true);

      MOD_NumCicliDaResetCompleto = 0;
      MOD_SommaPerFreqDutMediaUltReset = 0.0;
      // Null tables are reseeded from the next spectrum by W15_AggiornaMaxAmpFFT and
      // W16_AggiornaMinAmpFFT.
      MOD_TabMaxAmpLogFFT = null;
      MOD_TabMinAmpLogFFT = null;
      MOD_W09A_SommaFreqRFDut = 0.0;
    }

    //------------------------------------------------------------------------------
    public void ResetMediaFFT()
    {
      // Clears the FFT long average, if an FFT object is attached, together with the exponential
      // SINAD and noise state. The next cycle then seeds these values directly from its own
      // measurement.
      if (BloccaIReset)
        return;

      if (DspFft != null)
        DspFft.ResetArrayMediaLunga();

      W05_ResetMediePerSinad();
      W06_ResetMediePerNoise();

      MOD_NumCicliDaResetMedia = 0;
    }

    //------------------------------------------------------------------------------
    public void ResetSoloDatiStorici()
    {
      // Drops all stored rows by reallocating the tables; it leaves the averages untouched.
      if (BloccaIReset)
        return;

      W10_AggiornaArrayStorici(true);
      MOD_NumCicliDaResetStorici = 0;
    }

    //------------------------------------------------------------------------------
    public GT_DSP_DUT ShallowCopy()
    {
      // MemberwiseClone copies field references, so the copy shares every array, as well as DspFft
      // and OpzDsp, with the original.
      return (GT_DSP_DUT) this.MemberwiseClone();
    }

    //===============================================================================
    //                             M E T O D I     P R I V A T I
    //===============================================================================

    //------------------------------------------------------------------------------
    private double W01_RendiAmpMaxAudio(double[] inp_TabDatiAudio,
                                        double inp_IndRelDa,
                                        double inp_IndRelA)
    {
      // The largest absolute sample over the whole buffer is taken first. It is replaced by the
      // interpolated value only when that value is positive, which W01A uses to signal success.
      int indMax = W04_RendiIndicePiccoMax(inp_TabDatiAudio,
                                            inp_IndRelDa,
                                            inp_IndRelA,
                                            true);
      double ampMax = Math.Abs(inp_TabDatiAudio[indMax]);

      // elaborazione per aumentare risoluzione armoniche e picchi spurii
      double ampMax2 = W01A_RendiAmpMaxAudioInterpolata(inp_TabDatiAudio,
                                                        indMax);
      if (ampMax2 > 0.0)
        ampMax = ampMax2;
      return ampMax;
    }

    //-------------------------------------------------------------------------------
    private double W01A_RendiAmpMaxAudioInterpolata(double[] inp_tabDatiAudio,
                                                    int inp_indMax)
    {
      // Fits a parabola through the peak sample and its two neighbours. The vertex offset is r =
      // 0.5·(a1−a3)/(a1−2a2+a3), and the height is |a2 − 0.25·(a1−a3)·r|. For a1 = 0.9, a2 = 1.0,
      // a3 = 0.7: r = 0.1/−0.4 = −0.25, which gives 1.0125.
      double a1, a2, a3, d1, d2, r;

      // elaborazione per aumentare risoluzione armoniche e picchi spurii
      if (inp_indMax == 0)
        return 0.0;
      // A peak at either end of the buffer has no pair of neighbours, so 0 is returned and the
      // caller keeps the raw sample.
      if (inp_indMax == inp_tabDatiAudio.Length - 1)
        return 0.0;

      a1 = inp_tabDatiAudio[inp_indMax - 1];
      a2 = inp_tabDatiAudio[inp_indMax];
      a3 = inp_tabDatiAudio[inp_indMax + 1];

      // All three samples must share a sign; otherwise the parabola would span a zero crossing,
      // and 0 is returned.
      if (Math.Sign(a1) != Math.Sign(a2) ||
          Math.Sign(a1) != Math.Sign(a3))
        return 0.0;

      d1 = a1 - a3;
      d2 = a1 - 2.0 * a2 + a3;
      r = 0.5 * d1 / d2;
      double amp = Math.Abs(a2 - 0.25 * (a1 - a3) * r);
      return amp;
    }

    //-------------------------------------------------------------------------------
    private double W02_RendiAmpPkDaFftLin(double[] inp_TabFftAmp,
                                          double inp_FreqRelDa,
                                          double inp_FreqRelA)
    {
      // Finds the strongest bin in the window, then refines its amplitude.
      int i = W04_RendiIndicePiccoMax(inp_TabFftAmp,
                                      inp_FreqRelDa,
                                      inp_FreqRelA,
                                      true);

      // Position of the bin as a fraction of half of SRVero, on the same scale as the window
      // bounds.
      double freqRel = (double) i / (inp_TabFftAmp.Length - 1);
      double amp = inp_TabFftAmp[i];

      // The energy-sum refinement is used only when the peak lies strictly inside the window; a
      // peak on a window edge keeps the raw bin amplitude.
      if (freqRel > inp_FreqRelDa &&
          freqRel < inp_FreqRelA)
      {
        double amp2;

        amp2 = W02A_RendiAmpMaxDaFftLinInterpolata(inp_TabFftAmp, i);
        if (amp2 > 0.0)
          amp = amp2;
      }
      return amp;
    }

    //-------------------------------------------------------------------------------
    private double W02A_RendiAmpMaxDaFftLinInterpolata(double[] inp_TabFftAmp,
                                                       int inp_indMax)
    {
      // Adds A²/2 over the peak bin and up to three bins on each side, clipped at the array ends.
      // It then undoes the window's ENBW and converts the power back to a peak amplitude through
      // √2. For a single bin of 1.0 with ENBW 1, this gives √0.5·√2 = 1.0.
      int d1, d2;
      double ampF, sommaPotF;

      sommaPotF = 0.0;
      d1 = inp_indMax - 3;
      if (d1 < 0) d1 = 0;

      d2 = inp_indMax + 3;
      if (d2 >= inp_TabFftAmp.Length) d2 = inp_TabFftAmp.Length - 1;

      double noiseEquBW = TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);
      for (int a = d1; a <= d2; a++)
        sommaPotF += inp_TabFftAmp[a] * inp_TabFftAmp[a] / 2.0;

      ampF = Math.Sqrt(sommaPotF) / Math.Sqrt(noiseEquBW) * Math.Sqrt(2.0);
      return ampF;
    }

    //-------------------------------------------------------------------------------
    private double W03_RendiFreqPkDaFft(double[] inp_TabFftLin,
                                        double inp_FreqRelDa,
                                        double inp_FreqRelA)
    {
      // The strongest bin gives a coarse frequency, and the power-weighted centroid in W03A
      // replaces it when the centroid is positive.
      int indMax = -999999;
      double freqF, freqF2;

      indMax = W04_RendiIndicePiccoMax(inp_TabFftLin,
                                       inp_FreqRelDa,
                                       inp_FreqRelA,
                                       true);

      // Bin frequency: bin 100 of 4097 with SRVero 48000 gives 24000·100/4096 ≈ 585.94 Hz.
      freqF = (SRVero / 2.0) * indMax / (inp_TabFftLin.Length - 1);
      freqF2 = W03A_RendiFreqPkDaFftLinInterpolata(inp_TabFftLin,
                                                   indMax);

      // If every bin in the centroid span is zero, the centroid is 0/0 = NaN; NaN > 0 is false, so
      // the bin frequency is kept.
      if (freqF2 > 0.0)
        freqF = freqF2;

      return freqF;
    }

    //-------------------------------------------------------------------------------
    private double W03A_RendiFreqPkDaFftLinInterpolata(double[] inp_TabFftLin,
                                                      int inp_IndMax)
    {
      // Centroid over the peak bin ±4 bins, clipped at the array ends. Each bin index is weighted
      // by its power A²/2: powers 1, 2, 1 at bins 99, 100, 101 give 100.
      int d1, d2;
      double sommaPotF;
      double num = 0.0;
      double den = 0.0;
      double freqF;
      const int ESTENS_INTERP = 4;

      d1 = inp_IndMax - ESTENS_INTERP;
      if (d1 < 0) d1 = 0;

      d2 = inp_IndMax + ESTENS_INTERP;
      if (d2 >= inp_TabFftLin.Length) d2 = inp_TabFftLin.Length - 1;

      for (int a = d1; a <= d2; a++)
      {
        num += a * inp_TabFftLin[a] * inp_TabFftLin[a] / 2.0;
        den += inp_TabFftLin[a] * inp_TabFftLin[a] / 2.0;
      }

      sommaPotF = num / den;
      // Converts the fractional bin to Hz with (SRVero/2)/Length as the bin width: 100.25 with
      // 4097 bins at 48000 gives ≈ 587.26 Hz.
      freqF = sommaPotF * (SRVero / 2.0) / inp_TabFftLin.Length;
      return freqF;
    }

    //-------------------------------------------------------------------------------
    private int W04_RendiIndicePiccoMax(double[] inp_TabVal,
                                  double inp_IndRelDa,
                                  double inp_IndRelA,
                                  bool inp_UsaValAbs = false)
    {
      // Returns the index of the largest absolute value between relative bounds, clamped to
      // 0..0.999 and 0.001..1. Ties keep the first index, because the test is strictly greater.
      int indMax = int.MinValue;
      int f, d;
      double ampMax = Double.MinValue;

      if (inp_IndRelDa < 0.0)
        inp_IndRelDa = 0.0;

      if (inp_IndRelDa >= 1.0)
        inp_IndRelDa = 0.999;

      if (inp_IndRelA <= 0.0)
        inp_IndRelA = 0.001;

      if (inp_IndRelA > 1.0)
        inp_IndRelA = 1.0;

      System.Diagnostics.Trace.Assert(inp_IndRelDa >= 0.0 &&
                                      inp_IndRelDa < 1.0 &&
                                      inp_IndRelDa <= inp_IndRelA,
                                      "GT_DSP.W04_RendiIndicePiccoMax, errore in inp_IndRelDa: " + inp_IndRelDa.ToString());

      // Bounds become indexes by truncating (Length−1)·fraction; both ends are included in the
      // loop.
      d = (int) ((inp_TabVal.Length - 1) * inp_IndRelDa);

      System.Diagnostics.Trace.Assert(inp_IndRelA > 0.0 &&
                                      inp_IndRelA <= 1.0 &&
                                      inp_IndRelA >= inp_IndRelDa,
                                         "GT_DSP.W04_RendiIndicePiccoMax, errore in inp_IndRelA: " + inp_IndRelA.ToString());

      f = (int) ((inp_TabVal.Length - 1) * inp_IndRelA);
      for (int a = d; a <= f; a++)
      {
        // The comparison is always on the absolute value; every call in this class passes true, so
        // ampMax holds the absolute maximum.
        if (Math.Abs(inp_TabVal[a]) > ampMax)
        {
          indMax = a;
          if (inp_UsaValAbs)
            ampMax = Math.Abs(inp_TabVal[a]);
          else
            ampMax = inp_TabVal[a];
        }
      }
      return indMax;
    }

    //-------------------------------------------------------------------------------
    private void W05_AvvaloraProprietaPerSinad(ref double io_NoiseEDistInDB,
                                               ref double io_SegnDutSuNoiseEDistInDB,
                                               ref double io_SinadDutInDB)
    {
      // Copies the three SINAD results into the caller's fields.
      StructSinadSnN s = W05A_RendiProprietaPerSinad();

      io_NoiseEDistInDB = s.NoiseEDistInDB;
      io_SegnDutSuNoiseEDistInDB = s.sSuNoiseEDistInDB;
      io_SinadDutInDB = s.sinadDB;
    }

    //-------------------------------------------------------------------------------
    private void W05_ResetMediePerSinad()
    {
      // Zero marks the averages as unseeded for W05A_RendiProprietaPerSinad.
      MOD_W05A_PotDut = 0.0;
      MOD_W05A_PotDistENoise = 0.0;
    }

    //-------------------------------------------------------------------------------
    private StructSinadSnN W05A_RendiProprietaPerSinad()
    {
      // The weight n sets the exponential averaging: with n = 10, each result is (new +
      // 10·old)/11; with n = 0, only the new value counts.
      double n, potS, potN, sinad, sSuNoiseEDistInDB;
      StructSinadSnN s;
      s = new StructSinadSnN();

      n = MOD_OpzDsp.SinadMediaLunga ? 10 : 0;  // 10 media lunga : 0

      // Without a nominal tone there is nothing to measure, and an all-zero result is returned.
      if (FreqDutNom == 0.0)
        return s;

      // Signal power is measured in the ±BandaMax/2 band around the nominal frequency of the
      // latest spectrum.
      potS = RendiPotDaFftLin(FreqDutNom);
      if (MOD_W05A_PotDut == 0.0)
        MOD_W05A_PotDut = potS;

      // Averaging example: an old value of 1.0 and a new one of 2.0 with n = 10 give (2 + 10)/11 ≈
      // 1.091.
      potS += n * MOD_W05A_PotDut;
      potS /= (n + 1);
      MOD_W05A_PotDut = potS;

      potN = W05A01_RendiPotDistENoise();
      if (MOD_W05A_PotDistENoise == 0.0)
        MOD_W05A_PotDistENoise = potN;

      potN += n * MOD_W05A_PotDistENoise;
      potN /= n + 1;
      MOD_W05A_PotDistENoise = potN;

      s.NoiseEDistInDB = 10.0 * Math.Log10(potN);

      // SINAD = (S+N)/N in dB: S = 100 and N = 1 give 10·log10(101) ≈ 20.04 dB.
      sinad = (potS + potN) / potN;
      s.sinadDB = 10.0 * Math.Log10(sinad);

      // Ratio of signal to noise-plus-distortion alone: the same S = 100 and N = 1 give 20 dB.
      sSuNoiseEDistInDB = potS / potN;
      s.sSuNoiseEDistInDB = 10.0 * Math.Log10(sSuNoiseEDistInDB);

      return s;
    }

    //-------------------------------------------------------------------------------
    private double W05A01_RendiPotDistENoise()
    {
      // Total spectrum power with the tone bands removed, corrected for the window ENBW the same
      // way as in RendiPotDaFftLin.
      double potN = 0.0;
      // A copy is zeroed, so the FFT object's own table stays intact for the later steps.
      double[] x = (double[]) DspFft.TabAmpLinFFT.Clone();

      // cancella DUT
      W05A01W_AzzeraBandaZonaFreqIndicata(FreqDutNom, ref x);

      // The calibration tone band is removed as well, so that it is not counted as distortion.
      if (OpzDsp.FreqCalCont > 0)
        W05A01W_AzzeraBandaZonaFreqIndicata(OpzDsp.FreqCalCont, ref x);

      for (int f = 0; f < x.Length; f++)
        potN += x[f] * x[f] / 2.0;

      double noiseEquBW = TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);
      potN /= noiseEquBW;

      return potN;
    }

    //-------------------------------------------------------------------------------
    private void W05A01W_AzzeraBandaZonaFreqIndicata(double inp_FreqHz,
                                                     ref double[] io_TabFftWk)
    {
      // Zeroes the bins of the ±BandaMax/2 band around a frequency.
      StructFreqRel pp = RendiFreqRelDaEA_DaFreqHz(inp_FreqHz);
      int indD, indA;

      // Here indexes are fraction·Length: 0.04125 and 0.04208 with 4097 bins give bins 169 to 172;
      // the upper index is capped at the last bin.
      indD = (int) (pp.FreqRelDa * io_TabFftWk.Length);
      indA = (int) (pp.FreqRelA * io_TabFftWk.Length);
      if (indA >= io_TabFftWk.Length)
        indA = io_TabFftWk.Length - 1;

      for (int x = indD; x <= indA; x++)
        io_TabFftWk[x] = 0.0;
    }

    //-------------------------------------------------------------------------------
    private void W06_AvvaloraProprietaPerNoise(ref double io_NoiseInDB,
                                               ref double io_NoiseNorm1HzInDB)
    {
      // Copies the two averaged noise levels into the caller's fields.
      StructNoise s = W06A_RendiProprietaPerNoise();
      io_NoiseInDB = s.noiseDaSoloDB;
      io_NoiseNorm1HzInDB = s.noisePer1HzDB;
    }

    //-------------------------------------------------------------------------------
    private void W06_ResetMediePerNoise()
    {
      // Zero marks the noise averages as unseeded for W06A_RendiProprietaPerNoise.
      MOD_W06A_PotNoisePer1Hz = 0.0;
      MOD_W06A_PotNoiseSolo = 0.0;
    }

    //-------------------------------------------------------------------------------
    private StructNoise W06A_RendiProprietaPerNoise()
    {
      // Same exponential averaging as for SINAD, controlled by the same SinadMediaLunga option.
      double potN, n;
      n = MOD_OpzDsp.SinadMediaLunga ? 10 : 0;  // 10 media lunga : 0

      // RMS amplitude of the quietest 90% of bins in the latest spectrum.
      potN = W90_RendiNoiseDaSolo(DspFft.TabAmpLinFFT);
      if (MOD_W06A_PotNoiseSolo == 0.0)
        MOD_W06A_PotNoiseSolo = potN;

      potN += n * MOD_W06A_PotNoiseSolo;
      potN /= n + 1.0;
      MOD_W06A_PotNoiseSolo = potN;

      StructNoise s;
      // 20·log10, because the averaged value is an amplitude.
      s.noiseDaSoloDB = 20.0 * Math.Log10(potN);

      // The noise density is averaged separately, with its own seed.
      double potN2 = W06A02_RendiNoisePer1Hz();
      if (MOD_W06A_PotNoisePer1Hz == 0.0)
        MOD_W06A_PotNoisePer1Hz = potN2;

      potN2 += n * MOD_W06A_PotNoisePer1Hz;
      potN2 /= n + 1;
      MOD_W06A_PotNoisePer1Hz = potN2;

      s.noisePer1HzDB = 20.0 * Math.Log10(potN2);
      return s;
    }

    //-------------------------------------------------------------------------------
    private double W06A02_RendiNoisePer1Hz()
    {
      // Noise density per √Hz. The bins are sorted, the squares of the lowest 90% are summed and
      // the missing 10% are extrapolated. The total is then scaled by the bin count, the Hz per
      // bin and the window ENBW, and the square root is taken.
      double potN, sommaPotNoise, correzIntegli;
      sommaPotNoise = 0.0;
      double[] tab = (double[]) DspFft.TabAmpLinFFT.Clone();

      // calcola il valore del 90% del rumore
      Array.Sort(tab);
      // The index of the 90% cut is truncated: 1000 bins give 900.
      int f = (int) (0.9 * tab.Length);
      for (int x = 0; x < f; x++)
        sommaPotNoise += tab[x] * tab[x];

      // The top 10% are filled in at the mean square of the lowest 90%: a sum of 9.0 over 900 of
      // 1000 bins becomes 10.0.
      correzIntegli = 0.1 * sommaPotNoise / 0.9;
      sommaPotNoise += correzIntegli;

      // dividi per numCampioni
      sommaPotNoise /= tab.Length;

      // dividi per num di Hz per campione di FFT
      sommaPotNoise /= SRVero / 2d / tab.Length;

      // dividi per larghezza di banda equivalente di rumore della finestra
      sommaPotNoise /= TALROTIX.RendiEquivalentNoiseBW(OpzDsp.TipoFinestra);

      // da potenza a volt
      potN = Math.Sqrt(sommaPotNoise);

      // Square root of the scaled power; SRVero/2/Length is the bin width, e.g. 24000/4096 ≈ 5.86
      // Hz.
      return potN;
    }

    //------------------------------------------------------------------------------
    private void W08_SeServeCalibrazioneContinua(ref double io_SRVero,
                                                 ref double io_SRVeroErrorePpb)
    {
      // The default is the nominal rate times the configured factor, and it is kept unless a
      // usable calibration tone is found.
      io_SRVero = SRNom * OpzDsp.FattCalibrSrVero;
      MOD_CalibrContOn = false;

      // Without a calibration tone the ppb error is 0.
      if (OpzDsp.FreqCalCont == 0.0)
      {
        io_SRVeroErrorePpb = 0.0;
        return;
      }

      System.Diagnostics.Trace.Assert(io_SRVero > 0.0, "GT_DSP, W08_SeServeCalibrazioneContinua io_SRVero <= 0");

      // When the tone is too weak, the factor-based rate is kept and the ppb error is not written,
      // so it keeps its previous value.
      if (!W08A_FreqCalContOK())
      {
        io_SRVero = SRNom * OpzDsp.FattCalibrSrVero;
        return;
      }

      // io_SRVero refers to MOD_SRVero, which the SRVero getter returns while a tone is set.
      // Setting it to SRNom first makes the search below measure the tone on the nominal scale.
      io_SRVero = SRNom;
      double freqAF = RendiFreqPkDaFftMedia(OpzDsp.FreqCalCont);
      // Expected over measured: a 1000 Hz tone read as 1000.01 Hz gives a factor of ≈0.99999, so
      // with SRNom 48000 the rate becomes ≈47999.52.
      double fatt = OpzDsp.FreqCalCont / freqAF;
      MOD_CalibrContOn = true;
      io_SRVero = SRNom * fatt;

      // Continuing the example: (48000 − 47999.52)/48000·1e9 ≈ 10000 ppb.
      io_SRVeroErrorePpb = (SRNom - io_SRVero) / SRNom * 1000000000.0;
    }

    //------------------------------------------------------------------------------
    private bool W08A_FreqCalContOK()
    {
      bool esito;

      // The tone passes if its peak power is more than 5 dB above NoiseInDB, or if NoiseInDB is
      // still exactly 0, as it is before any noise has been computed.
      if (RendiPotPiccoDaFftInDb(OpzDsp.FreqCalCont) > NoiseInDB + 5.0 ||
          NoiseInDB == 0.0)
      {
        esito = true;
      }
      else
      {
        esito = false;
        System.Diagnostics.Trace.WriteLine("NOISE TROPPO ALTO IN W08A_FreqCalContOK " + NoiseInDB.ToString());
      }

      return esito;
    }

    //------------------------------------------------------------------------------
    private void W09_AvvaloraProprietaRF(ref double io_RFFreqDutNom,
                                         ref double io_RFFreqMedVera,
                                         ref double io_RFErrAssHz,
                                         ref double io_RFErrRelPpb,
                                         ref double io_RFErrRelPpbUltReset)
    {
      // With the heterodyne measurement off, every RF output is 0.
      if (!OpzDsp.RFMisuraEterodina)
      {
        io_RFFreqDutNom = 0.0;
        io_RFFreqMedVera = 0.0;
        io_RFErrAssHz = 0.0;
        io_RFErrRelPpb = 0.0;
        io_RFErrRelPpbUltReset = 0.0;
        return;
      }

      // RFSegnaleUSB selects the USB calculation; otherwise the AM one is used.
      if (OpzDsp.RFSegnaleUSB)
      {
        W09A_PreparaProprietaRF_USB(ref io_RFFreqDutNom,
                                    ref io_RFFreqMedVera,
                                    ref io_RFErrAssHz,
                                    ref io_RFErrRelPpb,
                                    ref io_RFErrRelPpbUltReset);
        return;
      }
      else
      {
        W09B_PreparaProprietaRF_AM(ref io_RFFreqDutNom,
                                   ref io_RFFreqMedVera,
                                   ref io_RFErrAssHz,
                                   ref io_RFErrRelPpb,
                                   ref io_RFErrRelPpbUltReset);
      }
    }

    //------------------------------------------------------------------------------
    private void W09A_PreparaProprietaRF_USB(ref double io_RFFreqDutNom,
                                             ref double io_RFFreqMedVera,
                                             ref double io_RFErrAssHz,
                                             ref double io_RFErrRelPpb,
                                             ref double io_RFErrRelPpbUltReset)
    {
      // parte per l'elaborazione USB
      double f, d, freqBase;
      // The averaged DUT frequency is the reference for the search.
      freqBase = FreqDutMedia;

      // frequenza nominale
      d = OpzDsp.RFFreqRif - OpzDsp.RFArmonicaDut * OpzDsp.RFFreqDut;

      // check se ampiezza inferiore a BandaMax
      // tanto vale cercare FFT subito a quella frequenza
      // grezzo ma sufficiente
      f = 3.0 * SRVero / OpzDsp.LenBuffer;
      // Guard width: 3·SRVero/LenBuffer, e.g. 48000/8192·3 ≈ 17.6 Hz, added to BandaMax/2. In this
      // branch, RFErrRelPpbUltReset and the RF sum keep their previous values.
      if (Math.Abs(d) < OpzDsp.BandaMax / 2.0 + f)
      {
        io_RFFreqDutNom = 0.0;
        io_RFFreqMedVera = 0.0;
        io_RFErrAssHz = 0.0;
        io_RFErrRelPpb = 0.0;
        return;
      }

      // Searches near freqBase + d: RFFreqRif 10000000, harmonic 1, RFFreqDut 9999000 and freqBase
      // 1000 give a search near 2000 Hz.
      f = RendiFreqPkDaFftMedia(freqBase + d);

      io_RFFreqDutNom = OpzDsp.RFFreqDut;
      // Continuing the example: a peak at 2000.5 gives (10000000 + 1000 − 2000.5)/1 = 9998999.5
      // Hz, an error of −0.5 Hz, or about −50 ppb.
      io_RFFreqMedVera = (OpzDsp.RFFreqRif + freqBase - f) / OpzDsp.RFArmonicaDut;
      io_RFErrAssHz = io_RFFreqMedVera - io_RFFreqDutNom;
      io_RFErrRelPpb = io_RFErrAssHz / io_RFFreqDutNom * 1.0E9;

      // prepara dati per reset completo
      MOD_W09A_SommaFreqRFDut += io_RFFreqMedVera;

      // Average of the RF frequency since ResetCompleto; the divisor is at least 1, because
      // ElaboraDatiFFTPerDSP increments it first.
      f = MOD_W09A_SommaFreqRFDut / NumCicliDaResetCompleto;
      f -= io_RFFreqDutNom;
      io_RFErrRelPpbUltReset = f / io_RFFreqDutNom * 1.0E9;
    }

    //------------------------------------------------------------------------------
    private void W09B_PreparaProprietaRF_AM(ref double io_RFFreqDutNom,
                                            ref double io_RFFreqMedVera,
                                            ref double io_RFErrAssHz,
                                            ref double io_RFErrRelPpb,
                                            ref double io_RFErrRelPpbUltReset)
    {
      int segno;
      double f;

      // RFSegnoErrPiu chooses whether the averaged audio frequency is added to or subtracted from
      // RFFreqRif.
      segno = OpzDsp.RFSegnoErrPiu ? 1 : -1;
      io_RFFreqDutNom = W09B1_RendiFreqNomDutRF();
      // Example: RFFreqRif 10000000, sign −1, FreqDutMedia 1000.2 and harmonic 1 give 9998999.8
      // Hz.
      io_RFFreqMedVera = (OpzDsp.RFFreqRif + segno * FreqDutMedia) / OpzDsp.RFArmonicaDut;
      io_RFErrAssHz = io_RFFreqMedVera - io_RFFreqDutNom;
      io_RFErrRelPpb = io_RFErrAssHz / io_RFFreqDutNom * 1.0E9;

      // prepara dati per reset completo
      f = (OpzDsp.RFFreqRif + segno * FreqDutMediaUltReset) / OpzDsp.RFArmonicaDut;
      // The same formula with the long-term average frequency gives the error since the last full
      // reset.
      f -= io_RFFreqDutNom;
      io_RFErrRelPpbUltReset = f / io_RFFreqDutNom * 1.0E9;
    }

    //------------------------------------------------------------------------------
    private double W09B1_RendiFreqNomDutRF()
    {
      // The nominal RF frequency depends on NomeDut. "AA" uses RFFreqDut directly; "BB" and "CC"
      // shift it by the difference between their nominal audio frequency and that of "AA". Any
      // other name, including the default, leaves −999999999.
      double d = -999999999.0;

      if (NomeDut == "AA")
        d = OpzDsp.RFFreqDut;
      else if (NomeDut == "BB")
      {
        d = OpzDsp.RFFreqDut - OpzDsp.FreqDutNomAA + OpzDsp.FreqDutNomBB;
      }
      else if (NomeDut == "CC")
      {
        d = OpzDsp.RFFreqDut - OpzDsp.FreqDutNomAA + OpzDsp.FreqDutNomCC;
      }

      return d;
    }

    //------------------------------------------------------------------------------
    private void W10_AggiornaArrayStorici(bool inp_OptFaiReset = false)
    {
      // The first call allocates the tables.
      if (MOD_TabStAmpMaxAudio == null)
        W10A_AllocaArrayStorici();

      // A reset reallocates fresh tables and rewinds the index without storing a row.
      if (inp_OptFaiReset)
      {
        W10A_AllocaArrayStorici();
        MOD_W10_Pel = 0;
        return;
      }

      // se pieno, allarga gli array
      if (MOD_W10_Pel == MOD_TabStAmpMaxAudio.Length - 1)
        W10B_IngrandisciArrayStorici();

      // aggiungi
      MOD_TabStAmpMaxAudio[MOD_W10_Pel] = AmpMaxAudio;

      // DUT columns are written only when a DUT frequency was measured; otherwise that row keeps
      // its default of 0.
      if (FreqDut != 0.0)
      {
        MOD_TabStDutFreq[MOD_W10_Pel] = FreqDut;
        MOD_TabStDutFreqErrPpb[MOD_W10_Pel] = FreqDutErrPpb;
        MOD_TabStDutFreqMedia[MOD_W10_Pel] = FreqDutMedia;
        MOD_TabStDutFreqMediaErrPpb[MOD_W10_Pel] = FreqDutMediaErrPpb;
        MOD_TabStDutFreqMediaUltResetErrorePpb[MOD_W10_Pel] = FreqDutMediaUltResetErrPpb;
        MOD_TabStDutPotInDb[MOD_W10_Pel] = RendiAmpPkInDbDaFft(FreqDut);
      }

      // Whole-spectrum peak level and averaged peak frequency are stored whether or not a DUT tone
      // is set.
      MOD_TabStPkAmpInDbDaFft[MOD_W10_Pel] = RendiAmpPkInDbDaFft();
      MOD_TabStPkFreqMedia[MOD_W10_Pel] = RendiFreqPkDaFftMedia();
      MOD_TabStRFDutErrFreqMedPpb[MOD_W10_Pel] = RFErrRelPpb;
      MOD_TabStRFDutErrFreqPpbUltReset[MOD_W10_Pel] = RFErrRelPpbUltReset;
      MOD_TabStRFDutFreqMed[MOD_W10_Pel] = RFFreqMedVera;

      if (FreqDut != 0.0)
        MOD_TabStSinad[MOD_W10_Pel] = SinadDutInDB;

      // The current effective rate, as returned by the SRVero getter.
      MOD_TabStSRVero[MOD_W10_Pel] = SRVero;
      MOD_TabStSRVeroErrorePpb[MOD_W10_Pel] = SRVeroErrorePpb;
      MOD_TabStTime[MOD_W10_Pel] = DateTime.Now;
      // The tables grow, doubling their length, once this index reaches Length − 1.
      MOD_W10_Pel++;
    }

    //------------------------------------------------------------------------------
    private void W10A_AllocaArrayStorici()
    {
      // Sixteen parallel tables of 10000 rows; they must stay the same length, because one index
      // addresses all of them.
      MOD_TabStAmpMaxAudio = new double[10000];
      MOD_TabStDutFreq = new double[10000];
      MOD_TabStDutFreqErrPpb = new double[10000];
      MOD_TabStDutFreqMedia = new double[10000];
      MOD_TabStDutFreqMediaErrPpb = new double[10000];
      MOD_TabStDutFreqMediaUltResetErrorePpb = new double[10000];
      MOD_TabStDutPotInDb = new double[10000];
      MOD_TabStPkAmpInDbDaFft = new double[10000];
      MOD_TabStPkFreqMedia = new double[10000];
      MOD_TabStRFDutErrFreqMedPpb = new double[10000];
      MOD_TabStRFDutErrFreqPpbUltReset = new double[10000];
      MOD_TabStRFDutFreqMed = new double[10000];
      MOD_TabStSinad = new double[10000];
      MOD_TabStSRVero = new double[10000];
      MOD_TabStSRVeroErrorePpb = new double[10000];
      MOD_TabStTime = new DateTime[10000];
    }

    //------------------------------------------------------------------------------
    private void W10B_IngrandisciArrayStorici()
    {
      // Every table gets the same doubled length, e.g. 10000 to 20000, so the tables stay
      // parallel.
      int t = MOD_TabStAmpMaxAudio.Length * 2;

      MOD_TabStAmpMaxAudio = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStAmpMaxAudio, t);
      MOD_TabStDutFreq = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutFreq, t);
      MOD_TabStDutFreqErrPpb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutFreqErrPpb, t);
      MOD_TabStDutFreqMedia = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutFreqMedia, t);
      MOD_TabStDutFreqMediaErrPpb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutFreqMediaErrPpb, t);
      MOD_TabStDutFreqMediaUltResetErrorePpb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutFreqMediaUltResetErrorePpb, t);
      MOD_TabStDutPotInDb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStDutPotInDb, t);
      MOD_TabStPkAmpInDbDaFft = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStPkAmpInDbDaFft, t);
      MOD_TabStPkFreqMedia = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStPkFreqMedia, t);
      MOD_TabStRFDutErrFreqMedPpb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStRFDutErrFreqMedPpb, t);
      MOD_TabStRFDutErrFreqPpbUltReset = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStRFDutErrFreqPpbUltReset, t);
      MOD_TabStRFDutFreqMed = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStRFDutFreqMed, t);
      MOD_TabStSinad = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStSinad, t);
      MOD_TabStSRVero = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStSRVero, t);
      MOD_TabStSRVeroErrorePpb = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStSRVeroErrorePpb, t);
      MOD_TabStTime = GT_Array.RendiPreserveArrayGenRedim(MOD_TabStTime, t);
    }

    //------------------------------------------------------------------------------
    private void W10C_CopiaElemInPrecedenti(int inp_IndElemDaCop)
    {
      // Fills every row before the given index with that row's value in the fifteen numeric
      // tables; the time table is not touched.
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStAmpMaxAudio);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutFreq);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutFreqErrPpb);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutFreqMedia);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutFreqMediaErrPpb);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutFreqMediaUltResetErrorePpb);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStDutPotInDb);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStPkAmpInDbDaFft);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStPkFreqMedia);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStRFDutErrFreqMedPpb);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStRFDutErrFreqPpbUltReset);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStRFDutFreqMed);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStSinad);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStSRVero);
      W10C1_CopiaPerUnaTab(inp_IndElemDaCop, ref MOD_TabStSRVeroErrorePpb);
    }

    //------------------------------------------------------------------------------
    private void W10C1_CopiaPerUnaTab(int inp_IndElemDaCop,
                                      ref double[] io_TabSt)
    {
      // Overwrites rows 0..inp_IndElemDaCop−1 with row inp_IndElemDaCop.
      for (int x = 0; x < inp_IndElemDaCop; x++)
        io_TabSt[x] = io_TabSt[inp_IndElemDaCop];
    }

    //------------------------------------------------------------------------------
    private void W14_AvvaloraTabPicchiETHD(out StructPicchi[] io_TabPicchi,
                                           out double io_THDInDB)
    {
      // Defaults apply if the peak table comes back null.
      io_TabPicchi = null;
      io_THDInDB = VAL_DB_MINIMO;

      // Only peaks that exceed the local noise by OpzDsp.PicchiMinSuNoise dB are kept.
      io_TabPicchi = W14A_RendiTabPicchiDB(OpzDsp.PicchiMinSuNoise);

      if (io_TabPicchi != null)
        io_THDInDB = W14B_RendiThdInDB(io_TabPicchi);

      // With no real peaks, the single empty entry gives a power sum of 0, log10(0) = −Infinity,
      // floored to −199. That is below −130, so THD falls back to NoiseInDB.
      if (io_THDInDB < -130.0)
        io_THDInDB = NoiseInDB;
    }

    //------------------------------------------------------------------------------
    private StructPicchi[] W14A_RendiTabPicchiDB(double inp_PicchiMinLivSuNoise)
    {
      // Scans every bin of the averaged log spectrum. Each bin above its local noise floor plus
      // the threshold is refined to a peak frequency and level, and a peak is recorded only when
      // it lies farther than the minimum spacing from the last refined peak.
      int picc = 0;
      StructPicchi[] pic = new StructPicchi[100];
      double freqBase = 0;

      double minimaDistanzaPicchi = RendiMinimaDistanzaPicchi();
      // The local noise table is indexed with the positions of the averaged log table, so the
      // linear and log averaged tables must have the same length.
      double[] TS_NoiseLocaleDB = W14A01_RendiTabNoiseLocaleDB(DspFft.TabAmpLinFFTMedia);
      for (int a = 0; a < DspFft.TabAmpLogFFTMedia.Length; a++)
      {
        double ampTop, ampLinTop, freqTop;
        if (DspFft.TabAmpLogFFTMedia[a] > TS_NoiseLocaleDB[a] + inp_PicchiMinLivSuNoise)
        {
          // Bin position to Hz, e.g. bin 100 of 4096 at SRVero 48000 is ≈585.94 Hz, then refined
          // within ±BandaMax/2 on the averaged linear spectrum.
          freqTop = RendiFreqPkDaFftMedia(SRVero / 2.0 / DspFft.TabAmpLogFFTMedia.Length * a);
          ampTop = RendiAmpPkInDbDaFftMedia(freqTop);
          ampLinTop = RendiAmpPkDaFftMedia(freqTop);

          // Neighbouring bins above the threshold usually refine to the same peak, and they are
          // recorded only once. freqBase starts at 0, so a peak within the minimum spacing of 0 Hz
          // is never recorded.
          if (Math.Abs(freqTop - freqBase) > minimaDistanzaPicchi)
          {
            pic[picc].Freq = freqTop;
            pic[picc].AmpDB = ampTop;
            pic[picc].AmpLin = ampLinTop;
            pic[picc].NoiseLocaleDB = TS_NoiseLocaleDB[a];
            picc++;
            // The table doubles in length whenever it fills up.
            if (picc >= pic.Length)
              pic = GT_Array.RendiPreserveArrayGenRedim(pic, 2 * picc);
          }

          // Updated for every bin over the threshold, whether or not the peak was recorded.
          freqBase = freqTop;
        }
      }

      // An empty result still keeps one default entry, with frequency and amplitude 0.
      if (picc == 0)
        picc = 1;

      // Trimmed to the number of peaks actually found.
      pic = GT_Array.RendiPreserveArrayGenRedim(pic, picc);
      return pic;
    }

    //------------------------------------------------------------------------------
    private double[] W14A01_RendiTabNoiseLocaleDB(double[] inp_TabAmpLinFFTMedia)
    {
      // Chunk width is LenBuffer/1000, with a minimum of 64 bins: 65536 gives 65, and 8192 gives
      // 64.
      int estens2 = OpzDsp.LenBuffer / 1000;
      if (estens2 < 64)
        estens2 = 64;

      double[] tabDB = new double[inp_TabAmpLinFFTMedia.Length];
      double[] temp = new double[inp_TabAmpLinFFTMedia.Length];

      int ind = 0;
      do
      {
        int t;
        // When fewer than two widths remain, the last chunk takes the remainder: 300 bins with
        // width 64 give chunks of 64, 64, 64 and 108.
        if (ind + 2 * estens2 < inp_TabAmpLinFFTMedia.Length)
          t = estens2;
        else
          t = inp_TabAmpLinFFTMedia.Length - ind;

        double[] tabChunk = new double[t];
        Array.Copy(inp_TabAmpLinFFTMedia, ind, tabChunk, 0, tabChunk.Length);
        // Each chunk's noise, the RMS of its quietest 90% of bins, is copied to all of its bins,
        // forming a step curve.
        double noiseChunk = W90_RendiNoiseDaSolo(tabChunk);
        for (int x = ind; x < ind + tabChunk.Length; x++)
          temp[x] = noiseChunk;
        ind += t;
      } while (ind < inp_TabAmpLinFFTMedia.Length);

      GT_STAT STAT = new GT_STAT();
      STAT.TabValori = temp;
      // GT_STAT.RendiTabMedieMobili smooths the step curve with the parameter estens2/2.
      temp = STAT.RendiTabMedieMobili(estens2 / 2);

      // 20·log10, because the values are amplitudes.
      for (int c = 0; c < temp.Length; c++)
        tabDB[c] = 20.0 * Math.Log10(temp[c]);

      return tabDB;
    }

    //------------------------------------------------------------------------------
    private double W14B_RendiThdInDB(StructPicchi[] inp_TabPicchi)
    {
      // Adds the powers A²/2 of all peaks except the fundamental and the calibration tone, then
      // returns 20·log10 of the square root. This is an absolute level, not a ratio to the
      // fundamental: peaks of 0.01 and 0.001 give ≈ −42.97 dB.
      double sommaPot = 0.0;
      for (int x = 0; x < inp_TabPicchi.Length; x++)
      {

        // salta la fondamentale e dintorni
        if (Math.Abs(inp_TabPicchi[x].Freq - FreqDutMedia) < OpzDsp.BandaMax / 10.0)
          continue;

        // salta tone-cal
        if (Math.Abs(inp_TabPicchi[x].Freq - OpzDsp.FreqCalCont) < OpzDsp.BandaMax / 2.0 &&
             OpzDsp.FreqCalCont > 0)
          continue;

        // Peaks within BandaMax/10 of FreqDutMedia, or within BandaMax/2 of an active calibration
        // tone, were skipped above.
        sommaPot += inp_TabPicchi[x].AmpLin * inp_TabPicchi[x].AmpLin / 2.0;
      }

      sommaPot = Math.Sqrt(sommaPot);
      double thUtili = 20.0 * Math.Log10(sommaPot);

      // With no peaks left, log10(0) is −Infinity, which this floor lifts to −199.
      if (thUtili < VAL_DB_MINIMO)
        thUtili = VAL_DB_MINIMO;

      return thUtili;
    }

    //------------------------------------------------------------------------------
    private void W15_AggiornaMaxAmpFFT(double[] inp_TabAmpLogFFT,
                                       ref double[] io_TabMaxAmp)
    {
      // The first spectrum after a null table seeds it; the comparisons below then start from
      // equal values.
      if (io_TabMaxAmp == null)
      {
        io_TabMaxAmp = new double[inp_TabAmpLogFFT.Length];
        inp_TabAmpLogFFT.CopyTo(io_TabMaxAmp, 0);
      }

      // Keeps the larger value per bin; the loop runs over the table's length from the seeding
      // spectrum.
      for (int x = 0; x < io_TabMaxAmp.Length; x++)
      {
        if (inp_TabAmpLogFFT[x] > io_TabMaxAmp[x])
          io_TabMaxAmp[x] = inp_TabAmpLogFFT[x];
      }
    }

    //------------------------------------------------------------------------------
    private void W16_AggiornaMinAmpFFT(double[] inp_TabAmpLogFFT,
                                       ref double[] io_TabMinAmp)
    {
      // Same seeding as the maximum table, keeping the smaller value per bin.
      if (io_TabMinAmp == null)
      {
        io_TabMinAmp = new double[inp_TabAmpLogFFT.Length];
        inp_TabAmpLogFFT.CopyTo(io_TabMinAmp, 0);
      }

      for (int x = 0; x < io_TabMinAmp.Length; x++)
      {
        if (inp_TabAmpLogFFT[x] < io_TabMinAmp[x])
          io_TabMinAmp[x] = inp_TabAmpLogFFT[x];
      }
    }

    //------------------------------------------------------------------------------
    private double W90_RendiNoiseDaSolo(double[] inp_TabAmpLinFFT)
    {
      // Sorts a copy ascending and returns the RMS of the lowest 90% of values: for 10 values, the
      // squares of the 9 smallest are summed, divided by 9, and the square root is taken.
      double potN = 0.0;
      double[] tab = (double[]) inp_TabAmpLinFFT.Clone();
      Array.Sort(tab);

      // calcola il valore del 90% del rumore
      int f = (int) (0.9 * tab.Length);
      for (int x = 0; x < f; x++)
        potN += tab[x] * tab[x];

      // The divisor 0.9·Length equals the count of summed values, up to the truncation of the cut
      // index.
      potN /= 0.9 * tab.Length;
      potN = Math.Sqrt(potN);

      return potN;
    }
  }
}
