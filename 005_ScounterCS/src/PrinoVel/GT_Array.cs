/*
 * Keeps a running exponentially weighted average of arrays that arrive one at a time, plus static
 * helpers that resize arrays while keeping their leading elements. RendiArrayMediaLunga passes
 * each new array and NumElemMedia to W01, which decays the stored sums in MOD_ArrayConSomme, adds
 * the new values and divides by a running weight. That weight lives in MOD_W01Peso and
 * MOD_W01Moltip, and these three fields are the state carried between calls.
 * ResetMediaInRendiArrayMediaLunga zeroes the sums and resets the weights, and an input of a new
 * length does the same.
 */
using System.Linq;

namespace PrinoVel
{
    public class GT_Array
    {
        private double[] MOD_ArrayConSomme;
        private int MOD_NumElemMedia;
        public int NumElemMedia
        {
            get { return MOD_NumElemMedia; }
            set { MOD_NumElemMedia = value; }
        }


        /// <summary>
        /// Weight state for W01: MOD_W01Moltip is the current power of the decay factor and
        /// MOD_W01Peso the sum of all weights so far; both start at 1.
        /// </summary>
        private double MOD_W01Moltip = 1;
        private double MOD_W01Peso = 1;



        // costruttore
        public GT_Array(int inp_ArraySommeLength, int inp_NumElemMedia)
        {

            MOD_ArrayConSomme = new double[inp_ArraySommeLength];
            MOD_NumElemMedia = inp_NumElemMedia;

        }


        public GT_Array()
        {
            // NumElemMedia stays 0 here, which W01 clamps to an almost-zero decay, so it should be
            // set before averaging.
            MOD_ArrayConSomme = new double[0];
        }


        public static T[] RendiArrayGenDaIEnumerable<T>(System.Collections.Generic.IEnumerable<T> inp_Enumerable)
        {

            int wIx = 0;
            // Count() and the foreach each enumerate the source, so it must yield the same
            // elements both times.
            T[] wRet = new T[inp_Enumerable.Count()];

            foreach (T elem in inp_Enumerable)

            {

                wRet[wIx] = elem;
                wIx += 1;

            }

            return wRet;

        }



        public static T[] RendiPreserveArrayGenRedim<T>(T[] inpArray, int inpNewNumElem)
        {
            T[] wArr = new T[inpNewNumElem];

            // Copies the shorter of the two lengths: [1,2,3] resized to 5 gives [1,2,3,0,0], and
            // resized to 2 gives [1,2].
            if (inpNewNumElem >= inpArray.Length)
                System.Array.Copy(inpArray, wArr, inpArray.Length);

            else
                System.Array.Copy(inpArray, wArr, wArr.Length);

            return wArr;

        }


        public double[] RendiArrayMediaLunga(double[] inp_ArrayNoMedia)
        {

            double[] wTemp;
            wTemp = W01_RendiArrayMediaLunga(inp_ArrayNoMedia, NumElemMedia,
                                             false,
                                             ref MOD_ArrayConSomme);
            return wTemp;

        }


        public void ResetMediaInRendiArrayMediaLunga()
        {

            double[] wArrayNoMedia = new double[] { 1 };
            double[] wArrayConSomme = new double[] { 1 };

            double[] wTemp;

            // fa un reset
            MOD_ArrayConSomme = new double[MOD_ArrayConSomme.Length];
            // The sums were zeroed on the line above; this call only resets the two weights, and
            // its length-1 arrays and its result are discarded.
            wTemp = W01_RendiArrayMediaLunga(wArrayNoMedia, NumElemMedia,
                                             true,
                                             ref wArrayConSomme);

        }



        // ##############################################################
        // ############  Redim  PRESERVE  di un array di tipi diversi

        public static double[] RedimPreserveArray(double[] inpArray, int inpNewNumElem)
        {

            double[] wArr = new double[inpNewNumElem];

            System.Array.Copy(inpArray, wArr, System.Math.Min(inpArray.Length, inpNewNumElem));

            return wArr;

        }



        public static System.DateTime[] RedimPreserveArray(System.DateTime[] inpArray, int inpNewNumElem)

        {

            System.DateTime[] wArr = new System.DateTime[inpNewNumElem];

            System.Array.Copy(inpArray, wArr, System.Math.Min(inpArray.Length, inpNewNumElem));

            return wArr;

        }

        public static string[] RedimPreserveArray(string[] inpArray, int inpNewNumElem)
        {

            // ################## Ridimensiona PRESERVE ###############


            // definisco gli oggetti locali
            int wIx, wUpper;
            // se il numElem è minore l'array viene rimpicciolito

            string[] wArr = new string[inpNewNumElem];

            // For a one-dimensional array GetUpperBound(0)+1 equals Length, so this copies the
            // same prefix as the other overloads.
            wUpper = inpArray.GetUpperBound(0) + 1;
            if (wUpper > inpNewNumElem)
                wUpper = inpNewNumElem;

            for (wIx = 0; wIx < wUpper; wIx++)

                wArr[wIx] = inpArray[wIx];

            return wArr;

        }







        private double[] W01_RendiArrayMediaLunga(double[] inp_ArrayNoMedia,
                                                  int inp_NumElemMedia,
                                                  bool inp_opt_FaiResetMedia,
                                                  ref double[] io_ArrayConSomme)
        {

            // A change of length starts the average over, with zero sums and weight 1.
            if (io_ArrayConSomme.Length != inp_ArrayNoMedia.Length)
            {
                io_ArrayConSomme = new double[inp_ArrayNoMedia.Length];
                MOD_W01Moltip = 1;
                MOD_W01Peso = 1;
            }

            // Clone gives the caller a separate array, so changing the result never alters the
            // stored sums; on reset the copy is what is returned.
            double[] wArrayMedia = (double[])io_ArrayConSomme.Clone();



            if (inp_opt_FaiResetMedia)
            {

                MOD_W01Moltip = 1;
                MOD_W01Peso = 1;

                return wArrayMedia;

            }





            // quanto riduco il precedente per lasciargli
            // mantenere comunque un 40% del peso relativo
            double wFattRiduz = 1 - 1.4 / inp_NumElemMedia;

            // ##### valori protetti dai limiti
            if (wFattRiduz <= 0.0)
                wFattRiduz = 0.000000001;

            // NumElemMedia 7 gives 1-0.2=0.8. A NumElemMedia of 1.4 or less, including 0, where
            // 1.4/0 is infinity, was set to 1e-9 above, so the output is nearly the latest array;
            // a negative NumElemMedia gives a factor above 1, cut here to 0.999.
            if (wFattRiduz >= 1)
                wFattRiduz = 0.999;



            System.Diagnostics.Trace.Assert(wFattRiduz <= 1 && wFattRiduz > 0, "GT_Array.W01_RendiArrayMediaLunga, fattRiduz fuori dai limiti");
            System.Diagnostics.Trace.Assert(inp_ArrayNoMedia.Length == io_ArrayConSomme.Length, "GT_Array.W01_RendiArrayMediaLunga, inp_ArrayNoMedia.Length != io_ArrayConSomme.Length");

            // --------- calcolo della media como se trattasse istantee di 1 msec   -----
            for (int wIx = 0; wIx < io_ArrayConSomme.Length; wIx++)
            {

                // Each sum decays and then adds the new value: with factor 0.8, after two calls it
                // holds 0.8*x1 + x2.
                io_ArrayConSomme[wIx] *= wFattRiduz;
                io_ArrayConSomme[wIx] += inp_ArrayNoMedia[wIx];

            }


            // Dividing by Peso normalizes: the first call divides by 1 and returns x1, and the
            // second divides by 1.8, the sum of the weights 0.8 and 1.
            for (int wIx = 0; wIx < io_ArrayConSomme.Length; wIx++)
                wArrayMedia[wIx] = io_ArrayConSomme[wIx] / MOD_W01Peso;


            // Updated after the division, so Peso is always the weight total for the next call;
            // with 0.8 it grows 1, 1.8, 2.44 and tends to 1/(1-0.8)=5.
            MOD_W01Moltip *= wFattRiduz;
            MOD_W01Peso += MOD_W01Moltip;
            // -------------------------------------------------------------------------

            return wArrayMedia;

        }


    }
}
