using System;
using System.Diagnostics;

namespace ALRALIA
{
    partial class GT_STAT
    {

        /// <summary>
        /// Rende la tabella di una tabella puirgata sulla base di una sottotabella nella quale se il valore supera o è minore
        /// (a seconda del tipo di confronto richiesto) del valore si utilizza il valore dell'ultimo pertinente.
        /// La dimensione della tabella inp_TabGuida deve essere veramente un sottomultiplo particolare ma non si spacca.
        /// </summary>
        static double[] W20_RendiTabPurgataDaTabGuida(double[] inp_TabDaModif, double[] inp_TabGuida, double inp_ValGuidaLimite,
                                                        bool inp_OKSoloSeMaggiori)
        {
            double[] aa_TabRet = new double[inp_TabDaModif.Length];
            // The start index is the first index the guide does not accept, so a leading run of accepted
            // elements takes that element's value.
            int aa_k = 0;
            for (int i = 0; i < inp_TabDaModif.Length; i++)
            {
                // The guide table is indexed with the same index as the table being modified.
                // Past the end of a shorter guide the values are kept as they are.
                if (!W20A_RendiSeElemTabGuidaOK(inp_TabGuida, i, inp_ValGuidaLimite, inp_OKSoloSeMaggiori))
                {
                    aa_k = i;
                    break;
                }
            }

            for (int j = 0; j < inp_TabDaModif.Length; j++)
            {
                if (W20A_RendiSeElemTabGuidaOK(inp_TabGuida, j, inp_ValGuidaLimite, inp_OKSoloSeMaggiori))
                {
                    // An element whose guide value passes the limit is replaced with the last
                    // element that did not pass, which is kept in aa_k.
                    aa_TabRet[j] = inp_TabDaModif[aa_k];
                }
                else
                {
                    aa_TabRet[j] = inp_TabDaModif[j];
                    aa_k = j;
                }
            }

            return aa_TabRet;
        }

        static bool W20A_RendiSeElemTabGuidaOK(double[] inp_TabGuida, int inp_k, double inp_ValGuidaLimite, bool inp_OKSoloSeMaggiori)
        {
            bool aa_RetVal = false;
            if (inp_k >= inp_TabGuida.Length)
                return aa_RetVal;
            if (inp_OKSoloSeMaggiori)
            {
                if (inp_TabGuida[inp_k] >= inp_ValGuidaLimite)
                    aa_RetVal = true;
            }
            else
            {
                if (inp_TabGuida[inp_k] <= inp_ValGuidaLimite)
                    aa_RetVal = true;
            }
            return aa_RetVal;
        }

        /// <summary>
        /// Rende la tabella di una tabella puirgata sulla base di una sottotabella nella quale se il valore supera
        /// il valore del limite in valore assoluto si utilizza il valore limite.
        /// </summary>
        static double[] W21_RendiTabPurgataDaValAssBig(double[] inp_TabDaModif, double inp_ValoreLimite)
        {
            Trace.Assert(inp_ValoreLimite > 0, "GT_STAT W21_... inp_ValoreLimite deve essere maggiore di zero");

            double[] aa_TabRet = new double[inp_TabDaModif.Length];

            for (int n = 0; n < inp_TabDaModif.Length; n++)
            {
                if (Math.Abs(inp_TabDaModif[n]) > inp_ValoreLimite)
                {
                    // The limit value keeps the element's sign: -8 with limit 6 gives -6.
                    aa_TabRet[n] = Math.Sign(inp_TabDaModif[n]) * inp_ValoreLimite;
                }
                else
                {
                    aa_TabRet[n] = inp_TabDaModif[n];
                }
            }
            return aa_TabRet;
        }

        /// <summary>
        /// Rende la tabella di una tabella purgata nella quale se il valore è minore di inp_ValMin
        /// o maggiore di inp_ValMax si utilizza il limite superato.
        /// </summary>
        static double[] W22_RendiTabPurgataDaValFuoriLimiti(double[] inp_TabDaModif, double inp_ValMin, double inp_ValMax)
        {
            // The check only rejects both limits being zero; it does not check that the minimum is
            // below the maximum.
            Trace.Assert(inp_ValMin != 0 || inp_ValMax != 0, "GT_STAT W22_... inp_ValMin e inp_ValMax devono essere diversi tra loro");

            double[] aa_TabRet = new double[inp_TabDaModif.Length];

            for (int n = 0; n < inp_TabDaModif.Length; n++)
            {
                // The minimum is tested first, so if the minimum is above the maximum, low values
                // take the minimum and the rest take the maximum.
                if (inp_TabDaModif[n] < inp_ValMin)
                {
                    aa_TabRet[n] = inp_ValMin;
                }
                else if (inp_TabDaModif[n] > inp_ValMax)
                {
                    aa_TabRet[n] = inp_ValMax;
                }
                else
                {
                    aa_TabRet[n] = inp_TabDaModif[n];
                }
            }
            return aa_TabRet;
        }
    }
}
