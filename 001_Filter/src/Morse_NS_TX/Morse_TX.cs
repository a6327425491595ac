/*
 * Builds a table of signed durations in samples from Morse symbol strings, positive for tone and
 * negative for silence, in the same form that Morse_Digit produces.
 */
using System;

namespace Morse_NS_TX
{

    class Morse_TX
    {

        public double[] RendiTabDurateDaTabMorse(string[] inp_TabMorse,
                                  double inp_SamplePerPunto, double inp_PuntiPerLinea)
        {
            return A_RendiTabDurateDaTabMorse(inp_TabMorse, inp_SamplePerPunto, inp_PuntiPerLinea);
        }

        // ***********************************************************************
        double[] A_RendiTabDurateDaTabMorse(string[] inp_TabMorse,
                                  double inp_SamplePerPunto, double inp_PuntiPerLinea)
        {
            // Each character adds at most two entries, so 15 per string allows up to seven dots or
            // dashes plus the closing gap.
            double[] OUT_Tab = new double[15 * inp_TabMorse.Length];
            int wk_MaxIndx = 0;
            for (int ii = 0 ; ii < inp_TabMorse.Length; ++ii)
            {
                for (int i1 = 0; i1 < inp_TabMorse[ii].Length; ++i1)
                {
                    // Dots and dashes are each followed by a one-dot gap, a space adds a
                    // dash-length gap, and other characters are ignored.
                    if (inp_TabMorse[ii][i1] == '.')
                    {
                        OUT_Tab[wk_MaxIndx] =  inp_SamplePerPunto;
                        wk_MaxIndx++;
                        OUT_Tab[wk_MaxIndx] = -inp_SamplePerPunto;
                        wk_MaxIndx++;
                        continue;
                    }

                    if (inp_TabMorse[ii][i1] == '-')
                    {
                        OUT_Tab[wk_MaxIndx] =  (inp_PuntiPerLinea * inp_SamplePerPunto);
                        wk_MaxIndx++;
                        OUT_Tab[wk_MaxIndx] = -inp_SamplePerPunto;
                        wk_MaxIndx++;
                        continue;
                    }

                    if (inp_TabMorse[ii][i1] == ' ')
                    {
                        OUT_Tab[wk_MaxIndx] = -(inp_PuntiPerLinea * inp_SamplePerPunto);
                        wk_MaxIndx++;
                        continue;
                    }
                }
                // Every string ends with a dash-length gap. With 10 samples per dot and 3 dots per
                // dash, [".-"] gives [10, -10, 30, -10, -30].
                OUT_Tab[wk_MaxIndx] = -(inp_PuntiPerLinea * inp_SamplePerPunto);
                wk_MaxIndx++;
            }
            double[] OUT_Tab1 = new double[wk_MaxIndx];
            Array.Copy(OUT_Tab, OUT_Tab1, OUT_Tab1.Length);
            return OUT_Tab1;
        }        // ***********************************************************************

    }           // FINE classe  Morse_TX

}           // FINE namespace
