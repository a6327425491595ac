/*
 * Builds a numeric series from one of a DUT object's stored history tables, chosen by an
 * EnumDatoVoluto value. A01_RendiArrayDatoVoluto copies the chosen table, or converts the
 * timestamps to seconds, and trims it to NumCicliDaResetStorici entries. A_RendiTabValori can then
 * clamp the values to a range and overwrite the first samples with a later one. Only copies are
 * changed, so the DUT's tables are left untouched.
 */
using System;
using System.Diagnostics;

namespace JALROBEX
{
    //*======================================================================

    internal class GT_DSP_Estrai
    {

        #region "METODI"

        #region "GALBERIX PUBBLICHE USATE"

        /// <summary>
        /// With the optional arguments left at 0, the values come back unclamped and unflattened.
        /// </summary>
        public static double[] RendiTabValori(GT_DSP_DUT inp_DspDut, EnumDatoVoluto inp_DatoVoluto,
                                    int inp_NumDaSpianare = 0, double inp_MaxValOK = 0, double inp_MinValOK = 0)
        {
            return A_RendiTabValori(inp_DspDut, inp_DatoVoluto, inp_NumDaSpianare, inp_MaxValOK, inp_MinValOK);

        }

        #endregion

        #region "METODI PRIVATI"
        private static double[] A_RendiTabValori(GT_DSP_DUT inp_DspDut, EnumDatoVoluto inp_DatoVoluto,
                                                        int inp_NumDaSpianare, double inp_MaxValOK, double inp_MinValOK)
        {
            int VL_NumCicliMis = inp_DspDut.NumCicliDaResetStorici;
            double[] VL_TabValori = new double[VL_NumCicliMis + 1];

            // The result holds exactly NumCicliDaResetStorici entries in a fresh array, so the
            // edits below do not reach the DUT.
            VL_TabValori = A01_RendiArrayDatoVoluto(inp_DspDut, inp_DatoVoluto);

            // Clamping applies only when both limits are nonzero. A range with 0 as one bound
            // therefore disables it. For example, with a maximum of 5 and a minimum of -5, the
            // value 7 becomes 5 and -9 becomes -5.
            if (inp_MaxValOK != 0 && inp_MinValOK != 0)
            {
                for (int VL_Cnt = 0, loopTo = VL_TabValori.Length - 1; VL_Cnt <= loopTo; VL_Cnt++)
                {
                    // The maximum is applied before the minimum, so if the minimum is greater than
                    // the maximum, every value ends at the minimum.
                    if (VL_TabValori[VL_Cnt] > inp_MaxValOK)
                        VL_TabValori[VL_Cnt] = inp_MaxValOK;
                    if (VL_TabValori[VL_Cnt] < inp_MinValOK)
                        VL_TabValori[VL_Cnt] = inp_MinValOK;
                }
            }

            // Flattening needs N below Length / 5, using integer division. With 100 values, N can
            // be at most 19, and N = 3 copies the value at index 3 into indices 0 to 2. Clamping
            // runs first, so the copied value is already clamped. With fewer than 5 values, Length
            // / 5 is 0 and nothing is flattened.
            if (inp_NumDaSpianare > 0 && inp_NumDaSpianare < VL_TabValori.Length / 5)
            {
                for (int VL_Cnt = 0, loopTo1 = inp_NumDaSpianare - 1; VL_Cnt <= loopTo1; VL_Cnt++)
                    VL_TabValori[VL_Cnt] = VL_TabValori[inp_NumDaSpianare];
            }

            return VL_TabValori;
        }

        // Ritorna i valori del tipo di misura richeisto con un diagramma da zero al num.
        // di cicli totali Nelle frequenze RF riporta i valori rispetto alla frequenza fondamentale del DUT
        //  convertito in RF MA NON METTE IL SEGNO
        private static double[] A01_RendiArrayDatoVoluto(GT_DSP_DUT inp_DspDut, EnumDatoVoluto inp_DatoVoluto)
        {
            int VL_NumCicliMis = inp_DspDut.NumCicliDaResetStorici;
            // If the default branch continues past its assert, this array of zeros is what gets
            // trimmed and returned.
            double[] VL_TabVal = new double[VL_NumCicliMis];

            switch (inp_DatoVoluto)
            {
                case EnumDatoVoluto.TabStAmpMaxAudio:
                    {
                        // Clone of a double[] copies the values themselves, so later changes to
                        // either array do not affect the other.
                        VL_TabVal = (double[])inp_DspDut.TabStAmpMaxAudio.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreq:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutFreq.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqErrPpb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutFreqErrPpb.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMedia:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutFreqMedia.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMediaErrPpb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutFreqMediaErrPpb.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStDutFreqMediaUltResetErrorePpb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutFreqMediaUltResetErrorePpb.Clone();
                        break;
                    }


                case EnumDatoVoluto.TabStDutPotInDb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStDutPotInDb.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStPkAmpInDbDaFft:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStPkAmpInDbDaFft.Clone();
                        break;
                    }


                case EnumDatoVoluto.TabStRFDutErrFreqMedPpb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStRFDutErrFreqMedPpb.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStRFDutErrFreqPpbUltReset:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStRFDutErrFreqPpbUltReset.Clone();
                        break;
                    }


                case EnumDatoVoluto.TabStRFDutFreqMed:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStRFDutFreqMed.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStSinad:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStSinad.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStSRVero:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStSRVero.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStSRVeroErrorePpb:
                    {
                        VL_TabVal = (double[])inp_DspDut.TabStSRVeroErrorePpb.Clone();
                        break;
                    }

                case EnumDatoVoluto.TabStTime:
                    {
                        // Seconds elapsed since the first timestamp, so entry 0 is always 0. The
                        // first entry is read only inside the lambda, so an empty table gives an
                        // empty array.
                        VL_TabVal = Array.ConvertAll(inp_DspDut.TabStTime, t => (t - inp_DspDut.TabStTime[0]).TotalSeconds);
                        break;
                    }

                default:
                    {
                        // Trace.Assert reports the failure. If execution goes on, the result is
                        // all zeros.
                        Trace.Assert(false, "ERRORE: inp_TipoMis NON PREVISTO in MisureAvw_Estrai W02_RendiValoreDaDatiMis");
                        break;
                    }

            }

            // Keeps only the first NumCicliDaResetStorici entries of a stored table that may be
            // longer. Array.Copy throws ArgumentException if the table is shorter than that count.
            double[] VL_TabVal2 = new double[VL_NumCicliMis];
            Array.Copy(VL_TabVal, VL_TabVal2, VL_TabVal2.Length);
            return VL_TabVal2;
        }

        #endregion

        #endregion

    }
}
