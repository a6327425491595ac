/*
 * Turns signed run lengths into Morse symbols using the dash estimate that Morse_Digit publishes
 * statically; marks shorter than it become dots, the others dashes.
 */
using System;
using Morse_NS_Digit;

namespace Morse_NS_RX
{
    class Morse_RX
    {
        public string[] RendiTabMorseDaTabDurate(double[] inp_TabDurate)
        {
            int wk_SampleLinea = Morse_Digit.NumMinSampleLinea;
            return A_RendiTabMorseDaTabDurate(inp_TabDurate, wk_SampleLinea);
        }

        // **********************************************
        string[] A_RendiTabMorseDaTabDurate(double[] inp_TabDurate, double inp_SampleLineaMin)
        {
            string[] OUT_Tab = new string[inp_TabDurate.Length+10];
            string wk_StrDigits = "";
            int wk_MaxIndx = 0;

            for (int ii = 0; ii < inp_TabDurate.Length; ++ii)
            {
                if (inp_TabDurate[ii] > 0)
                {
                    if (inp_TabDurate[ii] < inp_SampleLineaMin)
                         wk_StrDigits += ".";
                    else wk_StrDigits += "-";

                    continue;
                }

                // Only a gap longer than the estimate closes the symbol and adds a " " entry;
                // shorter gaps sit between elements, and a symbol still open at the end is
                // dropped. Estimate 100, [50,-40,150,-300] gives [".-", " "].
                if (Math.Abs(inp_TabDurate[ii]) > inp_SampleLineaMin)
                {
                    OUT_Tab[wk_MaxIndx] = wk_StrDigits;
                    wk_StrDigits = "";
                    wk_MaxIndx++;

                    if (Math.Abs(inp_TabDurate[ii]) > inp_SampleLineaMin)
                    {
                        OUT_Tab[wk_MaxIndx] = " ";
                        wk_MaxIndx++;
                    }
                }
            }

            string[] OUT_Tab1 = new string[wk_MaxIndx];
            Array.Copy(OUT_Tab, OUT_Tab1, OUT_Tab1.Length);
            return OUT_Tab1;

        }        // FINE A_RendiTabMorseDaTabDurate

    }       // FINE classe  Morse_RX

}           // FINE namespace
