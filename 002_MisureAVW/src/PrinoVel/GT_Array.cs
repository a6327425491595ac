/*
 * Computes a running exponential average of equal-length double arrays. The state is kept across
 * calls as decayed per-element sums plus a running total weight that normalizes them.
 * RendiArrayMediaLunga feeds each new array into the shared worker.
 * ResetMediaInRendiArrayMediaLunga clears the sums and weights so the average starts over. Static
 * helpers convert enumerables to arrays and resize arrays while keeping their leading elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace PrinoVel
{
    public class GT_Array
    {
        #region MOD - CAMPI E PROPRIETA  __________________________________________
        /// <summary>
        /// Per-element decayed sums, kept between calls. Their length follows the length of the
        /// input arrays.
        /// </summary>
        private double[] MOD_ArrayConSomme;
        private int MOD_NumElemMedia;
        #endregion 

        #region MOD - TIPI PUBBLICI (INTERFACCIA)  ----------------------------
        public int NumElemMedia
        {
            get => MOD_NumElemMedia;
            set => MOD_NumElemMedia = value;
        }
        #endregion

        #region MOD - DICHIARAZIONI (forse) ____________________________________________________________
        /// <summary>
        /// Moltip is the decay factor raised to the number of calls so far. Peso is the total
        /// weight held in the sums, 1 + f + f² + …, which each sum is divided by.
        /// </summary>
        private double MOD_W01Moltip = 1;
        private double MOD_W01Peso = 1;
        #endregion

        #region MOD - COSTRUTTORI  __________________________________________________
        public GT_Array(int inp_ArraySommeLength, int inp_NumElemMedia)
        {
            MOD_ArrayConSomme = new double[inp_ArraySommeLength];
            MOD_NumElemMedia = inp_NumElemMedia;
        }

        /// <summary>
        /// The array starts empty and is reallocated to the input length on the first call.
        /// NumElemMedia stays 0 until set, which clamps the decay factor to almost zero.
        /// </summary>
        public GT_Array() { MOD_ArrayConSomme = new double[0]; }

        #endregion

        #region MOD - METODI PUBBLICI  ==============================
        public static T[] RendiArrayGenDaIEnumerable<T>(IEnumerable<T> inp_Enumerable)
        {
            int cnt = 0;
            // The sequence is enumerated twice, once by Count() to size the array and once to fill
            // it.
            var TmpArray = new T[inp_Enumerable.Count()];
            foreach (var item in inp_Enumerable)
            {
                TmpArray[cnt] = item;
                cnt++;
            }
            return TmpArray;
        }

        public static T[] RendiPreserveArrayGenRedim<T>(T[] inpArray, int inpNewNumElem)
        {
            var TmpArray = new T[inpNewNumElem];
            // Copies min(old, new) elements. Any extra slots keep their default value.
            if (inpNewNumElem >= inpArray.Length)
                // aumento la dimensione oppure resta
                Array.Copy(inpArray, TmpArray, inpArray.Length);
            else
                // diminuisco la dimensione
                Array.Copy(inpArray, TmpArray, TmpArray.Length);
            return TmpArray;
        }

        public double[] RendiArrayMediaLunga(double[] inp_ArrayNoMedia)
        {
            return W01_RendiArrayMediaLunga(
                inp_ArrayNoMedia, NumElemMedia, false, ref MOD_ArrayConSomme);
        }

        public void ResetMediaInRendiArrayMediaLunga()
        {
            double[] array_InpNull = new double[] { 1 };
            double[] array_OutNull = new double[] { 1 };
            // The sums are zeroed at their current length. The worker call below receives a
            // one-element dummy array and only resets Moltip and Peso, and its return value is
            // discarded.
            MOD_ArrayConSomme = new double[MOD_ArrayConSomme.Length];
            W01_RendiArrayMediaLunga(
                array_InpNull, NumElemMedia, true, ref array_OutNull);
        }

        public static double[] RedimPreserveArray(double[] inpArray, int inpNewNumElem)
        {
            double[] TmpArray = new double[inpNewNumElem];
            // The whole old array is copied, so the new size must be at least the old length or
            // Array.Copy throws.
            Array.Copy(inpArray, TmpArray, inpArray.Length);
            return TmpArray;
        }

        public static DateTime[] RedimPreserveArray(DateTime[] inpArray, int inpNewNumElem)
        {
            DateTime[] TmpArray = new DateTime[inpNewNumElem];
            Array.Copy(inpArray, TmpArray, inpArray.Length);
            return TmpArray;
        }

        public static string[] RedimPreserveArray(string[] inpArray, int inpNewNumElem)
        {
            int ii, UB;
            string[] TmpArray = new string[inpNewNumElem];
            UB = inpArray.Length;
            // Unlike the double and DateTime overloads, this one truncates when the new size is
            // smaller.
            if (UB > inpNewNumElem)
                UB = inpNewNumElem;
            for (ii = 0; ii < UB; ii++)
            {
                TmpArray[ii] = inpArray[ii];
            }
            return TmpArray;
        }

        #endregion

        #region MOD - METODI PRIVATI  ____________________________________________
        private double[] W01_RendiArrayMediaLunga(
            double[] inp_ArrayNoMedia,
            int inp_NumElemMedia,
            bool inp_opt_FaiResetMedia,
            ref double[] io_ArrayConSomme)
        {
            double fattRiduz;


            // An input of a different length restarts the average, with zeroed sums and unit
            // weights.
            if (io_ArrayConSomme.Length != inp_ArrayNoMedia.Length)
            {
                io_ArrayConSomme = new double[inp_ArrayNoMedia.Length];
                MOD_W01Moltip = 1;
                MOD_W01Peso = 1;
            }

            // The output is cloned before the reset check, so a reset call returns a copy of the
            // sums and leaves them unchanged.
            var arrayOut = (double[])io_ArrayConSomme.Clone();

            if (inp_opt_FaiResetMedia)
            {
                MOD_W01Moltip = 1;
                MOD_W01Peso = 1;
                return arrayOut;
            }

            // With NumElemMedia 14, f is 0.9. The first call gives sums x1 and output x1/1, then
            // Peso becomes 1.9. The second call gives sums 0.9·x1 + x2, divided by 1.9.
            fattRiduz = 1 - (1.4 / inp_NumElemMedia);

            // NumElemMedia ≤ 1.4 (including 0, where 1.4/0 is infinity) gives a factor ≤ 0, which
            // is clamped to almost no memory. A negative value gives a factor above 1, which is
            // clamped to 0.999.
            if (fattRiduz <= 0) fattRiduz = 0.000000001;
            if (fattRiduz >= 1) fattRiduz = 0.999;
            Trace.Assert(
                fattRiduz <= 1 & fattRiduz > 0,
                "GT_Array.W01_RendiArrayMediaLunga, fattRiduz fuori dai limiti");
            Trace.Assert(
                inp_ArrayNoMedia.Length == io_ArrayConSomme.Length,
                "GT_Array.W01_RendiArrayMediaLunga, inp_ArrayNoMedia.Length != io_ArrayConSomme.Length");

            for (int ii = 0; ii < io_ArrayConSomme.Length; ii++)
            {
                io_ArrayConSomme[ii] *= fattRiduz;
                io_ArrayConSomme[ii] += inp_ArrayNoMedia[ii];
            }

            for (int ii = 0; ii < io_ArrayConSomme.Length; ii++)
            {
                // Each output is divided by the weight before it is updated, which matches the
                // weight now held in the sums.
                arrayOut[ii] = io_ArrayConSomme[ii] / MOD_W01Peso;
            }
            MOD_W01Moltip *= fattRiduz;
            MOD_W01Peso += MOD_W01Moltip;
            return arrayOut;
        }

        #endregion
    }
}
