/*
 * Turns successive blocks of audio samples into signed run lengths, positive for tone and negative
 * for silence, which the receive decoder reads as dots, dashes and gaps. Each block is rectified,
 * flattened into zones at their peak level and shifted in behind the previous block in a
 * double-length buffer kept between calls; the first call only fills that buffer. The buffer is
 * thresholded to 0/1, short gaps and peaks are smoothed, a dash length is estimated and published
 * statically, and the part up to a long enough silence is returned and then cleared in the buffer.
 * Optional windows show the intermediate signals.
 */
using System;
using Morse_NS_Opzioni;
using GT_NS_Oscilloscopio;
using Morse_NS_RX;
using Morse_NS_Segni;


namespace Morse_NS_Digit
{
    class Morse_Digit
    {
        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
        const double LEVEL_HIGH =  1;
        const double LEVEL_LOW  =  0;

        int  MOD_LarghZone  = 128;
        public int LarghZone
        {
            get { return MOD_LarghZone; }
            set
            {
                MOD_LarghZone = value;

                // Only odd widths are changed, rounded down to a power of two: 5 gives log2 5 ≈
                // 2.32, floored to 2, so 4. Even widths such as 6 are kept as they are.
                if ((MOD_LarghZone % 2) != 0)                       // multiplo di 2
                {
                    double wk_Pot = Math.Log10(MOD_LarghZone) / Math.Log10(2.00);
                    wk_Pot        = Math.Floor(wk_Pot);
                    MOD_LarghZone = (int)Math.Pow(2, wk_Pot);
                }
            }
        }


        public double LevelTransOnOff { get; set; }

        /// <summary>
        /// Static, so one estimate is shared by every instance; W03_RendiMinDurLineaInSample writes
        /// it and Morse_RX reads it as its dot/dash and gap threshold.
        /// </summary>
        public static int NumMinSampleLinea
        {
            get { return MOD_NumMinSampleLinea; }
            set { MOD_NumMinSampleLinea = value; }
        }
        static int MOD_NumMinSampleLinea = 1000;

 
        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
        GT_Oscilloscopio MOD_Scope1 = new GT_Oscilloscopio();
        GT_Oscilloscopio MOD_Scope2 = new GT_Oscilloscopio();
        GT_Oscilloscopio MOD_Scope3 = new GT_Oscilloscopio();

        GT_Oscilloscopio MOD_ScopeDiagno;
        GT_Oscilloscopio MOD_ScopeLiv;

        /// <summary>
        /// First half holds the previous block, second half the newest one. After the first call it
        /// holds 0/1 levels rather than raw samples, since the processing steps edit it in place.
        /// </summary>
        double[] MOD_TabLev2Buff;
 
        Morse_Opzioni   MOD_OpzCW;
        Morse_NS_Segni.FrmSegni   MOD_FrmSegni;

        // *************************************************
        public void IndirizzaOpzioniCW(ref Morse_Opzioni io_OpzCW)
        {
           MOD_OpzCW = io_OpzCW;
        }

        // *****************************************************************

        public double[] RendiTabDurateDaSuono(double[] inp_Buffer, bool inp_MostraDiagno, bool inp_MostraLiv)
        {
            // The display fields are passed by reference so the helpers can create or drop their
            // windows and keep them for later calls.
            return A_RendiTabDurateDaSuono(inp_Buffer, inp_MostraDiagno, inp_MostraLiv,
                                                       ref MOD_ScopeLiv, ref MOD_ScopeDiagno);
        }

        // **************************************************************
        double[] A_RendiTabDurateDaSuono(double[] inp_Buffer, bool inp_MostraDiagno, bool inp_MostraLiv,
                                         ref GT_Oscilloscopio  io_ScopeLiv, ref GT_Oscilloscopio  io_ScopeDiagno)
        {

            // Works on a copy so the caller's samples are not rectified or flattened.
            double[] wk_Buffer1 = (double[])inp_Buffer.Clone();
            A0_MettiMaxLevelPerZone(ref wk_Buffer1);

            // On the first call, or when the block size changes, the buffer is reallocated and a
            // one-element array is returned instead of durations.
            if (MOD_TabLev2Buff == null  ||  MOD_TabLev2Buff.Length != 2 * wk_Buffer1.Length)
            {
                MOD_TabLev2Buff = new double[2 * wk_Buffer1.Length];
                Array.Copy(wk_Buffer1, MOD_TabLev2Buff, wk_Buffer1.Length);
                return new double[1];
            }

            A1_AccodaNuovoBuffer(wk_Buffer1, ref MOD_TabLev2Buff);


            // A. Preparo i diagrammi Diagno
            double[] wk_Tab1Diagno = null;
            // Copy taken before thresholding, only for the diagnostic scope; it stays null
            // otherwise, and W04 reads it only when the flag is set.
            if (inp_MostraDiagno) wk_Tab1Diagno = (double[])MOD_TabLev2Buff.Clone();


            // 1. Metto a livello "high" o "low"
            A2_MettiLivelliHighELow(ref MOD_TabLev2Buff);


            // 2. Alzo i buchi più piccoli di qualche "zona maxlevel"
            int wk_NumSampleTC = 2 * LarghZone;
            // Gaps are filled before short peaks are removed, both with a limit of two zones: with
            // LarghZone 8, runs shorter than 16 samples are flipped to the other level.
            A3_AlzaBuchiBrevi(wk_NumSampleTC, ref MOD_TabLev2Buff);


            // 3. Abbasso i picchi più piccoli di qualche "zona maxlevel"
            A4_SpianaPicchiBrevi(wk_NumSampleTC, ref MOD_TabLev2Buff);


            // 4. Elimino i blocchi precedenti troppo corti (comprese le possibili parti molto lunghe)
            int wk_DurataLineaMinInSample = W03_RendiMinDurLineaInSample(MOD_TabLev2Buff);
            // The dash length is estimated over the whole double buffer, old levels included,
            // before the completed part is cut off.
            double[] wk_TabWithOnlyNew  = A5_RendiSoloBufferOld(wk_DurataLineaMinInSample, ref MOD_TabLev2Buff);
            if (wk_TabWithOnlyNew.Length == 1) return wk_TabWithOnlyNew;


            // 5. Traduco in tab di + o - i livelli << High >> e << Low >>
            double[] wk_TabDurate = W01_RendiTabDurateSegni(wk_TabWithOnlyNew);



            // 10. Mostro Scope diagnostico prima
            W04_MostraScopeDiagno(inp_MostraDiagno, LevelTransOnOff, MOD_TabLev2Buff, wk_Tab1Diagno, ref MOD_ScopeDiagno);


            // 11. Mostro Scope dei livelli
            W05_MostraScopeLivelli(inp_MostraLiv, wk_TabWithOnlyNew, wk_TabDurate, ref io_ScopeLiv, ref MOD_FrmSegni);


            // One entry per run of equal levels, alternating in sign, such as [120, -40, 360].
            return wk_TabDurate;

        }        // FINE A_RendiTabDurateDaSuono
        // ***************************************************************************


        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
        //   METODI PRIVATI ( A = High,  2XX = Worker )
        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX

        // 0. Metto a livello costante il tratto di alzo (DurZona) massimo delle sample lette
        void A0_MettiMaxLevelPerZone(ref double[] io_Buffer)
        {
            // correggo il senso negativo
            for (int ii = 0; ii < io_Buffer.Length; ++ii)
                if (io_Buffer[ii] < 0) io_Buffer[ii] = -io_Buffer[ii];

            
            // Sets the property, so the zone width also drives the threshold step in
            // A2A_RendiLivelloTransizione and the gap/peak limit: 1024 samples give 8, while 640
            // give 5, which becomes 4.
            LarghZone = io_Buffer.Length/128;
            int wk_DurZona1 = LarghZone;

            // Zones run back to back; samples past the last whole zone keep their rectified value,
            // e.g. 650 samples with width 4 cover 648 and leave 2.
            for (int ii = 0; ii <= io_Buffer.Length - wk_DurZona1; ii += wk_DurZona1)
            {
                double wk_LevelMax = 0;
                for (int i1 = 0; i1 < wk_DurZona1; ++i1)
                {
                    if (io_Buffer[ii + i1] > wk_LevelMax)
                        wk_LevelMax = io_Buffer[ii + i1];
                }

                // metto tutte le altre samples della zona a questo livello
                for (int i1 = 0; i1 < wk_DurZona1; ++i1)
                {
                    io_Buffer[ii + i1] = wk_LevelMax;
                }

            }
        }

        // 1. Accodo Nuovobuffer al secondo metà di Tab2Buffer
        // **************************
        void A1_AccodaNuovoBuffer(double[] inp_Buffer, ref double[] io_Tab2Buff)
        {
            // 1° salvo la 2^ metà di Tab2Buffer nella 1^ metà
            for (int ii = 0; ii < inp_Buffer.Length; ++ii)
            {  io_Tab2Buff[ii] = io_Tab2Buff[ii + inp_Buffer.Length]; }

            // 2° metto il nuovo Buffer nella 2^ metà
            for (int ii = 0; ii < inp_Buffer.Length; ++ii)
            {
                // The buffer must be exactly twice the block length, which the caller checks
                // first; the old second half has already been moved down before it is overwritten
                // here.
                io_Tab2Buff[ii + inp_Buffer.Length] = inp_Buffer[ii];
            }
        }

        // 2. Metto a LOW e HIGH le samples
        // **************************
        void A2_MettiLivelliHighELow(ref double[] io_Tab2Buff)
        {
           double wk_LevTrans = A2A_RendiLivelloTransizione(io_Tab2Buff);

            for (int ii = 0; ii < io_Tab2Buff.Length; ++ii)
            {
                // A sample equal to the threshold counts as LOW. Old 0/1 levels in the first half
                // keep their level whenever the threshold lies from 0 up to below 1.
                if (Math.Abs(io_Tab2Buff[ii]) > wk_LevTrans)
                     io_Tab2Buff[ii] = LEVEL_HIGH;
                else io_Tab2Buff[ii] = LEVEL_LOW;
            }
            // Kept for the diagnostic scope, which marks this level.
            LevelTransOnOff = wk_LevTrans;
        }

        // ***************************
        double A2A_RendiLivelloTransizione(double[] inp_Tab2Buff)
        {
            // Guardo solo la seconda metà
            double[] wk_Tab = new double[inp_Tab2Buff.Length / 2];
            // Only the newest block, already flattened into zones, decides the threshold; sorting
            // puts its zone levels in ascending order.
            Array.Copy(inp_Tab2Buff, inp_Tab2Buff.Length / 2, wk_Tab, 0, wk_Tab.Length);
            Array.Sort(wk_Tab);

            //  A. Salto le samples che non indicano un cambio significativo
            int wk_IndxCont = 0;
            // Below any jump, so that a block with none (silence) takes the first one
            double wk_MaxStacco = -1;
            int wk_SpazioAgg = 16 * LarghZone;
            // Probes every 16 zones and measures the rise across 16 zones on each side; the
            // threshold becomes the midpoint of the two values at the ends of the largest rise.
            // With 1024 samples per block, LarghZone is 8, the step 128, and the probes sit at
            // 128, 256, …, 768.
            for (int ii = wk_SpazioAgg; ii < wk_Tab.Length - wk_SpazioAgg; ii += wk_SpazioAgg)
            {
                double wk_Stacco = (wk_Tab[ii + wk_SpazioAgg]) - (wk_Tab[ii - wk_SpazioAgg]);
                if (wk_Stacco > wk_MaxStacco)
                {
                    wk_MaxStacco = wk_Stacco;
                    wk_IndxCont = ii;
                }
            }

            // B. Calcolo il ValLevelCtrl
            double out_LevTrans = (wk_Tab[wk_IndxCont + wk_SpazioAgg] + wk_Tab[wk_IndxCont - wk_SpazioAgg]) / 2;


            // Shares the sorted levels with the diagnostic scope when it is open.
            if (MOD_ScopeDiagno != null)
            {
                MOD_ScopeDiagno.Tab3 = (double[])wk_Tab.Clone();
            }

            return out_LevTrans;
        }



        // 3. Alzo com LEVEL_HIGH i buchi più piccoli di qualche "zona"
        // ****************************
        void A3_AlzaBuchiBrevi(double inp_NumSampleTC, ref double[] io_Tab2Buff)
        {
            int wk_IndxInzioFondo = -1;
            int wk_IndxFine = 0;
            int wk_NumZeriDaBorsa = 0;

            // A LOW run is only judged when a HIGH ends it, so a run reaching the end of the
            // buffer is left alone. With a limit of 16, a run of 10 LOW between HIGHs becomes
            // HIGH, while a run of 16 stays.
            while (wk_IndxFine < io_Tab2Buff.Length)
            {
                if (io_Tab2Buff[wk_IndxFine] == LEVEL_LOW)
                {   wk_NumZeriDaBorsa++;
                    if (wk_IndxInzioFondo <= 0)  wk_IndxInzioFondo = wk_IndxFine;
                }
                else
                {
                    if (wk_NumZeriDaBorsa < inp_NumSampleTC  &&  wk_NumZeriDaBorsa > 0)
                    {
                        for (int ww = wk_IndxInzioFondo; ww < wk_IndxFine; ++ww)
                        {
                            io_Tab2Buff[ww] = LEVEL_HIGH;
                        }
                    }

                    wk_IndxInzioFondo = -1;
                    wk_NumZeriDaBorsa = 0;
                }

                wk_IndxFine++;
            }        //  FINE while (wk_IndxFine ...)
        }

        // 4. Abbasso com LEVEL_LOW i picchi più piccoli di qualche "zona"
        // **********************************
        void A4_SpianaPicchiBrevi(double inp_NumSampleTC, ref double[] io_Tab2Buff)
        {
            int wk_IndxInzioPicco = 0;
            int wk_IndxFine = 0;
            int wk_NumUniDaBorsa = 0;

            // Mirror of A3_AlzaBuchiBrevi for HIGH runs, with 0 as the no-start value; a peak
            // reaching the end is likewise kept.
            while (wk_IndxFine < io_Tab2Buff.Length)
            {
                if (io_Tab2Buff[wk_IndxFine] == LEVEL_HIGH)
                {   wk_NumUniDaBorsa++;
                    if (wk_IndxInzioPicco == 0) wk_IndxInzioPicco = wk_IndxFine;
                }
                else
                {
                    if (wk_NumUniDaBorsa < inp_NumSampleTC  &&  wk_NumUniDaBorsa > 0)
                    {
                        for (int ww = wk_IndxInzioPicco; ww < wk_IndxFine; ++ww)
                        {
                            io_Tab2Buff[ww] = LEVEL_LOW;
                        }
                    }

                    wk_IndxInzioPicco = 0;
                    wk_NumUniDaBorsa = 0;
                }

                wk_IndxFine++;
            }        //  FINE while (wk_IndxFine ...)
        }

        // 5. Elimino i blocchi precedenti troppo corti (comprese le possibili parti molto lunghe)
        // ***********************************
        double[] A5_RendiSoloBufferOld(int inp_DurMinLineaSample, ref double[] io_Tab2Buff)
        {
            double[] wk_TabTolto = (double[])io_Tab2Buff.Clone();

            int wk_LimiteInf = inp_DurMinLineaSample + 2;

            int wk_IndxLowFondo = wk_TabTolto.Length / 2;
            double MED_LEVELLO = wk_TabTolto[wk_IndxLowFondo];
            // The count starts with the LOW run that already ends the first half, so a gap
            // spanning both halves counts as one.
            int wk_IniziaGiaFondo = A5A_RendiNumElemLowFondoMetaBuffer(wk_TabTolto);

            // Cerco se ci sono blocchi di buco "LOW" troppo piccoli rispetto alla
            // linea minima che si aspetta, limite "inf"
            int wk_EliminoFino = (wk_TabTolto.Length / 2) - 1;
            // Walks the second half until a LOW run longer than wk_LimiteInf has been seen,
            // leaving wk_EliminoFino on the sample where the run first exceeded it. Example: half
            // 1024, estimated dash 40, limit 42; HIGH from 1024 and LOW from 1124 reach 43 at
            // 1166, so the prefix 0..1166 is returned.
            for (int ww = wk_TabTolto.Length / 2; ww < wk_TabTolto.Length; ++ww)
            {                
                if (wk_IniziaGiaFondo > wk_LimiteInf) break;

                // Conto gli eventuali zeri di seguito
                if (wk_TabTolto[ww] == LEVEL_LOW)
                     wk_IniziaGiaFondo++;
                else wk_IniziaGiaFondo = 0;

                wk_EliminoFino = ww;
            }
            // When no longer gap was found and the trailing LOW run is shorter than the limit,
            // only the first half is returned and the stored buffer is not cleared.
            if (wk_IniziaGiaFondo < wk_LimiteInf)  wk_EliminoFino = (wk_TabTolto.Length / 2) - 1;

            double[] out_Tab1Buffer = new double[wk_EliminoFino + 1];
            Array.Copy(wk_TabTolto, out_Tab1Buffer, out_Tab1Buffer.Length);

            // The returned part of the second half is set LOW in the stored buffer, so after the
            // next shift it reads as silence.
            for (int ww = io_Tab2Buff.Length / 2; ww <= wk_EliminoFino; ++ww)
            {
                io_Tab2Buff[ww] = LEVEL_LOW;
            }

            return out_Tab1Buffer;
        }        // FINE A5_RendiSoloBufferOld
        // *******************************************


        // 5A.
        int  A5A_RendiNumElemLowFondoMetaBuffer(double[] inp_2Buffer)
        {
            int wk_NumLowZeroes  = 0;
            // Counts, walking backwards, the LOW samples that end the first half; a HIGH last
            // sample gives 0, and index 0 is never counted.
            if (inp_2Buffer[(inp_2Buffer.Length / 2) - 1] == LEVEL_HIGH)  return 0;

            for (int ww = inp_2Buffer.Length / 2 - 1; ww > 0; --ww)
            {
                if (inp_2Buffer[ww] != LEVEL_LOW)  break;
                wk_NumLowZeroes++;
            }

            return wk_NumLowZeroes;
        }



        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
        //   Worker
        // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX


        //     Traduco in tab di + o - i livelli alti e bassi
        // *******************************
        double[] W01_RendiTabDurateSegni(double[] inp_TabLevel)
        {
            // Run-length encoding: each run of equal levels becomes one entry, +1 per HIGH sample
            // and -1 per LOW, so [1,1,1,0,0,1] gives [3,-2,1]. Any level other than LEVEL_LOW
            // counts as HIGH.
            int wk_ElemTabWk = 0;
            double wk_LevelPrec = inp_TabLevel[0];

            double[] wk_TabDurWk = new double[inp_TabLevel.Length / 5];

            for (int ii = 0; ii < inp_TabLevel.Length; ++ii)
            {
                if (inp_TabLevel[ii] == wk_LevelPrec)
                     W01A_ContaLivelliUguali(inp_TabLevel[ii], ref wk_TabDurWk[wk_ElemTabWk]);
                else { wk_ElemTabWk++; W01A_ContaLivelliUguali(inp_TabLevel[ii], ref wk_TabDurWk[wk_ElemTabWk]); }

                wk_LevelPrec = inp_TabLevel[ii];
            }

            double[] out_Tab = new double[wk_ElemTabWk + 1];
            Array.Copy(wk_TabDurWk, out_Tab, out_Tab.Length);

            return out_Tab;
        }        // FINE W01_RendiTabDurateSegni



        // **************************
        void W01A_ContaLivelliUguali(double inp_Livello, ref double io_ElemTabDurWk)
        {
            if (inp_Livello == LEVEL_LOW)
                 io_ElemTabDurWk = io_ElemTabDurWk - 1;
            else io_ElemTabDurWk = io_ElemTabDurWk + 1;
        }


        // W03. Riconosce a che durata equivale una linea (unità "tipo" su tabella segni)
        // ********************************
        int W03_RendiMinDurLineaInSample(double[] inp_TabLevel)
        {
            // Sorted from the longest mark down to the longest gap, since marks are positive and
            // gaps negative.
            double[] wk_TabDurWk = (double[])W01_RendiTabDurateSegni(inp_TabLevel).Clone();
            Array.Sort(wk_TabDurWk);
            Array.Reverse(wk_TabDurWk);

            int wk_IndxMaxRaporto = 0;
            double wk_MaxRaporto = 0;
            // Looks for the biggest drop between neighbouring mark lengths and stops once the
            // entry after jj is a gap, so the shortest mark is never chosen.
            for (int jj = 1; jj < wk_TabDurWk.Length-1  &&  wk_TabDurWk.Length > 2; ++jj)
            {
                double wk_Raporto = (wk_TabDurWk[jj - 1]) / (wk_TabDurWk[jj]);

                if (jj > (wk_TabDurWk.Length - 2)  ||  wk_TabDurWk[jj+1] < 0) break;   // durate minori uguali a 0, il blocco di prima è troppo piccolo
                if (wk_Raporto > wk_MaxRaporto)
                {
                    wk_MaxRaporto = wk_Raporto;
                    wk_IndxMaxRaporto = jj;
                }
            }

            int wk_DurSampleLinea; 

            // Takes 1.25 times the longest mark below the drop, then averages it 1 to 3 with the
            // previous value. Marks 300, 290, 100, 95: the best ratio, 2.9, is at 100, giving 125,
            // and with the starting 1000 the result is (125 + 3000) / 4 = 781.
            if (wk_IndxMaxRaporto > 0  &&  wk_MaxRaporto >= 1.25)
            {
                 wk_DurSampleLinea = (int)(1.25 * wk_TabDurWk[wk_IndxMaxRaporto]);
                 wk_DurSampleLinea = (wk_DurSampleLinea + 3 * MOD_W03_ValPrec) / 4;
                 MOD_W03_ValPrec   = wk_DurSampleLinea;
            }
            else wk_DurSampleLinea = MOD_W03_ValPrec;

            // Without a drop of at least 1.25 the previous estimate is kept; either way it is
            // published for Morse_RX.
            NumMinSampleLinea = wk_DurSampleLinea;
            return wk_DurSampleLinea;

        }        // FINE  W03_RendiMinDurLineaInSample

        int MOD_W03_ValPrec = 1000;



        // 10. Mostro Scope diagnostico prima
        // **************************
        void W04_MostraScopeDiagno(
                     bool inp_MostraDiagno, double inp_LeveTrans, double[] inp_TabDiagno, double []inp_TabDiagnoDue,
                                                                        ref GT_Oscilloscopio io_ScopeDiagno)
        {
            // The window is created once and reused; Tab2 gets the second half of the
            // pre-threshold copy and the main trace the second half of the processed levels, so
            // only the newest block is drawn.
            if (inp_MostraDiagno)
            {
                if (io_ScopeDiagno == null)
                {
                    io_ScopeDiagno = new GT_Oscilloscopio();
                    io_ScopeDiagno.CreaFormOscilloscopio();
                }

                io_ScopeDiagno.Tab2 = new double[inp_TabDiagnoDue.Length/2];
                Array.Copy(inp_TabDiagnoDue, inp_TabDiagnoDue.Length/2, io_ScopeDiagno.Tab2, 0, io_ScopeDiagno.Tab2.Length);
                io_ScopeDiagno.EvidenziaUnLivello(inp_LeveTrans, 5);
                io_ScopeDiagno.Title = "Segnale normalizzato (giallo) - Segnale a zone max liv. (verde) max. liv. ordinati (fucsia)";

                double[] wk_Test = new double[inp_TabDiagno.Length / 2];
                Array.Copy(inp_TabDiagno, inp_TabDiagno.Length / 2, wk_Test, 0, wk_Test.Length);
                io_ScopeDiagno.MostraOscilloscopioFast(wk_Test);
                return;
            }

            // When disabled, the window is removed and the field cleared, so a later enable builds
            // a new one.
            if (io_ScopeDiagno != null)
            {
                io_ScopeDiagno.EliminaFormOscilloscopio();
                io_ScopeDiagno = null;
            }
        }        // FINE  W04_MostraScopeDiagno

        // 11. Mostro Scope dei livelli
        // *******************************
        void W05_MostraScopeLivelli(bool inp_MostraLivelli, double[] inp_TabLevel, double[] inp_TabDurate,
                                                                    ref GT_Oscilloscopio io_ScopeLiv, ref FrmSegni io_FrmSegni)
        {
            if (inp_MostraLivelli)
            {
                if (io_ScopeLiv == null)
                {
                    io_ScopeLiv = new GT_Oscilloscopio();
                    io_ScopeLiv.CreaFormOscilloscopio();
                }

                if (io_FrmSegni == null)
                {
                    io_FrmSegni = new FrmSegni();
                    io_FrmSegni.Show();
                }

                // Morse_RX reads the static estimate set earlier in this same call; its symbols
                // are joined for the title and the sign window.
                Morse_RX wkMorseRX = new Morse_RX();
                string[] wk_TabMorseDecod = wkMorseRX.RendiTabMorseDaTabDurate(inp_TabDurate);
                string wk_MorseDecod = "";
                for (int ii = 0; ii < wk_TabMorseDecod.Length; ++ii)
                {
                    wk_MorseDecod += wk_TabMorseDecod[ii];
                }

                io_ScopeLiv.Title = "SEGNALE NORMALIZZATO   -   SEGNI RILEVATI " + wk_MorseDecod;
                io_FrmSegni.MostraSegni(wk_MorseDecod);
                io_ScopeLiv.MostraOscilloscopioFast(inp_TabLevel);
                return;
            }

            // Turning the display off closes both windows and clears the fields.
            if (io_ScopeLiv != null)
            {
                io_ScopeLiv.EliminaFormOscilloscopio();
                io_ScopeLiv = null;
            }

            if (io_FrmSegni != null)
            {
                io_FrmSegni.Close();
                io_FrmSegni = null;
            }
        }        // FINE  W05_MostraScopeLivelli


    }       // FINE classe Morse_Digit

}           // FINE namespace
