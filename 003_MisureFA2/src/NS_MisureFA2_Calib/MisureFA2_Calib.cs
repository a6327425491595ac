/*
 * Runs the two interactive calibration flows for the FA-2 frequency readings: a permanent factor
 * held in the options object and a temporary factor held by the caller. Each public entry forwards
 * to a private flow. That flow first runs its checks, which may clear an existing factor after an
 * OK and then stop. Only on a clean pass does it ask for the exact reference frequency in an input
 * box. The new factor is the entered frequency divided by the mean measured since the last reset,
 * and each change to a factor also sets the ref flag that asks the caller for a full reset.
 */
using NS_MisureFa2_Common;
using NS_MisureFa2_Estrai;
using NS_MisureFa2_Nomi;
using NS_MisureFa2_Opzioni;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic.Interaction;



namespace NS_MisureFA2_Calib
{
    /// <summary>
    /// No fields besides the constant: everything arrives and leaves through parameters, so the ref
    /// values and the options object are the only data the flows change.
    /// </summary>
    class MisureFa2_Calib
    {
        const string CRLF = "\r\n";


        /// <summary>
        /// Entry for the permanent calibration; inp_FreqMedUR is the mean frequency since the last
        /// reset and inp_NumCicliAnteCalib the cycle count behind it, which the checks require to
        /// be at least 10. The options go by ref because the new factor is written into
        /// io_Opzioni.FattCalibPerm.
        /// </summary>
        public static void CalibrazionePerm(double inp_FreqMedUR,
                                            int inp_NumCicliAnteCalib,
                                            ref MisureFa2_Opzioni io_Opzioni,
                                            ref double io_FattCalibTemp,
                                            ref bool io_FaiResetCompleto)
        { A_CalibrazionePerm(inp_FreqMedUR, inp_NumCicliAnteCalib, ref io_Opzioni, ref io_FattCalibTemp, ref io_FaiResetCompleto); }
        
        /// <summary>
        /// Entry for the temporary calibration; it needs no cycle count and no options object, only
        /// the nominal frequency used to prefill the prompt.
        /// </summary>
        public static void CalibrazioneTemp(double inp_FreqMedUR,
                                            double inp_FreqNominale,
                                            ref double io_FattCalibTemp,
                                            ref bool io_FaiResetCompleto)
        { B_CalibrazioneTemp(inp_FreqMedUR, inp_FreqNominale, ref io_FattCalibTemp, ref io_FaiResetCompleto); }




        /// <summary>
        /// Checks first, prompt second: any failed check returns before the input box, so a factor
        /// cleared by the checks stays at 1 until the command is given again.
        /// </summary>
        static void A_CalibrazionePerm(double inp_FreqMedUR,
                                       int inp_NumCicliAnteCalib,
                                       ref MisureFa2_Opzioni io_Opzioni,
                                       ref double io_FattCalibTemp,
                                       ref bool io_FaiResetCompleto)
        {
            // The check routine also sets io_FaiResetCompleto to false first, so the flag ends
            // true only if a factor was cleared or a new one computed.
            if (!A1_RendiSeControlliOK(inp_NumCicliAnteCalib,
                                       ref io_Opzioni,
                                       ref io_FattCalibTemp,
                                       ref io_FaiResetCompleto)) { return; }


            // The default text is formatted with the current culture, the same culture
            // double.TryParse reads below, so accepting the default is read back with the same
            // decimal separator.
            string s = io_Opzioni.FreqNominale.ToString();
            string q = VB.InputBox(A2_RendiMessPerUtente(),
                                   "CALIBRAZIONE PERMANENTE",
                                   s);
            // The Visual Basic InputBox returns an empty string on Cancel or Esc, and also for a
            // cleared box; each case ends the flow with nothing changed.
            if (q == "") { return; }
            double freqUtente = 0.0;
            double Num;
            // A non-numeric entry only shows an error and leaves the factor and the reset flag
            // untouched.
            if (double.TryParse(q, out Num))
            {
                double.TryParse(q, out freqUtente);


                                                         
                // 1 / (measured / reference) equals reference / measured; e.g. a mean of
                // 10,000,000.5 Hz against a 10,000,000 Hz reference gives about 0.99999995, a
                // factor below 1 when the reading is high.
                io_Opzioni.FattCalibPerm = 1.0 / (inp_FreqMedUR / freqUtente);
                                                                   
                                                                   
                                                                   
                

                // Hands the caller the full reset that the prompt text announces, which that text
                // says discards the collected history.
                io_FaiResetCompleto = true;
            }
            else { MessageBox.Show("Frequenza indicata non numerica", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }


        /// <summary>
        /// Runs the checks in sequence and returns true only if none failed. Most failures just
        /// record false and go on, so one call can show several messages and clear both factors,
        /// while too few cycles returns at once. A closing message then either reminds the user to
        /// wait and retry (both factors at 1) or reports the request cancelled (a factor left in
        /// place).
        /// </summary>
        static bool A1_RendiSeControlliOK(int inp_NumCicliAnteCalib,
                                          ref MisureFa2_Opzioni io_Opzioni,
                                          ref double io_FattCalibTemp,
                                          ref bool io_FaiResetCompleto)
        {
            bool w_Rit = true;
            io_FaiResetCompleto = false;

            // Built once because it is shown both in the missing-nominal alert and again in the
            // closing reminder.
            string w_StrOK = A1A_RendiMessaPerFreqNomZero();
            


            // A zero nominal frequency fails the request, but the checks continue, as the message
            // itself tells the user.
            if (io_Opzioni.FreqNominale == 0.0)
            {
                MessageBox.Show(w_StrOK +
                                "Ora facciamo altri controlli, se il resto è OK non vedrai nulla, se no... altri messaggi.  ",
                                "FREQUENZA NOMINALE ASSENTE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                w_Rit = false;
            }





            // An existing permanent factor fails this request whatever the answer: confirming only
            // resets it to 1 and asks for a full reset, so the user must let new data build up and
            // then calibrate again.
            if (io_Opzioni.FattCalibPerm != 1.0)
            {
                string w_S = "";
                w_S += "C'è già un fattore di calibrazione permanente, se vuoi lo eliminiamo (mettendolo a 1 ";
                w_S += "per poi ricalcolarlo), in caso contrario la calibrazione richiesta sarà annullata.";
                w_S += CRLF + CRLF;
                w_S += "Vuoi procedere con una nuova calibrazione rinunciando alla vecchia?";

                // Button2 (Cancel) is the default, so pressing Enter keeps the old factor.
                if (MessageBox.Show(w_S, "CALIB.PERM.GIA' PRESENTE", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    io_Opzioni.FattCalibPerm = 1.0;
                    MessageBox.Show("OK FattCalibPerm messo a 1", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    io_FaiResetCompleto = true;
                }
                w_Rit = false;
            }









            // Same confirm-or-cancel pattern for a temporary factor; either answer fails this
            // request, and the text says a temporary calibration may follow only after the
            // permanent one.
            if (io_FattCalibTemp != 1.0)
            {
                string w_S = "";
                w_S += "C'è un fattore di calibrazione temporaneo, se vuoi fare la calibrazione permanente lo eliminiamo ";
                w_S += "(mettendolo a 1), in caso contrario la calibrazione richiesta sarà annullata. ";
                w_S += "Nulla ti vieta di fare un'altra calibrazione temporanea, ma solo dopo la pertmanente. ";
                w_S += CRLF + CRLF;
                w_S += "Vuoi procedere con la calibrazione permanente rinunciando alla temporanea?";

                if (MessageBox.Show(w_S, "CALIB.TEMP.INCOMPATIBILE", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    io_FattCalibTemp = 1.0;
                    MessageBox.Show("OK fattore di calibrazione temporaneo eliminato", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    io_FaiResetCompleto = true;
                }
                w_Rit = false;
            }






            // Fewer than 10 cycles returns straight away and skips the closing reminder or
            // cancellation message below, even if a factor was cleared above.
            if (inp_NumCicliAnteCalib < 10)
            {
                string w_Str = "La richiesta di calibrazione sarà annullata perché la frequenza media dall'ultimo reset ";
                w_Str += "è stata calcolata per pochi cicli: ";
                w_Str += "ne servono almeno " + 10.ToString();
                w_Str += CRLF + "Usa un tempo di gate di 1 s per le calibrazioni veloci, e di 10 s per le più accurate. ";
                MessageBox.Show(w_Str,
                                "POCHI CICLI DI LETTURA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                w_Rit = false;
                return w_Rit;
            }




            // Both factors at 1 means none existed or the user just cleared them; a failed check
            // then ends with the wait-and-retry reminder, which repeats the nominal-frequency
            // advice while it is still zero.
            if (io_Opzioni.FattCalibPerm == 1.0 && io_FattCalibTemp == 1.0)
            {
                if (!w_Rit)
                {
                    string w_S = "RICORDA:\r\n";

                    if (io_Opzioni.FreqNominale == 0.0) { w_S += w_StrOK; }
                    w_S += "ATTENDI un tempo coerente con le tue esigenze di accuratezza (da pochi minuti a ";
                    w_S += "molte ore, vedi l'help) e poi dai nuovamente il comando di calibrazione permanente. ";
                    w_S += "Se l'hai già fatto, alla prossima richiesta leggi, verifica la frequenza ";
                    w_S += "di riferimento e dai OK.";


                    MessageBox.Show(w_S, "RICORDA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // Reached only when a factor is still not 1, meaning its removal was cancelled;
                // that check already set w_Rit false, so the cancel message is shown.
                if (!w_Rit)
                {
                    MessageBox.Show("Richiesta di calibrazione annullata", "CALIBRAZIONE ANNULLATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    w_Rit = false;
                }

            }



            return w_Rit;
        }


        /// <summary>
        /// Text for the missing nominal frequency; it ends with two line breaks so more text can be
        /// appended after it.
        /// </summary>
        static string A1A_RendiMessaPerFreqNomZero()
        {
            string w_S = "";
            w_S += "Per calibrare devi indicare la frequenza nominale e applicare tale frequenza di riferimento ";
            w_S += "all'ingresso dell'FA-2. ";
            w_S += CRLF;
            w_S += "Avvalora la frequenza nominale (opzione FreqNominale) nel pannello opzioni (Ctrl + O) ";
            w_S += "e poi fai un reset completo (Ctrl + Shift + M), attendi un po' di tempo (da pochi minuti ";
            w_S += "a un giorno o più, se vuoi il meglio ed hai strumenti e competenze all'altezza) ";
            w_S += "e infine richiedi di nuovo la calibrazione. ";
            w_S += CRLF + CRLF;
            w_S += "La frequenza di riferimento dev'essere molto accurata: usa un oscillatore GPSDO ";
            w_S += "o al rubidio, se ben calibrato, o al cesio. Per i migliori risultati l'OCXO interno può non bastare ";
            w_S += "e l'FA-2 dovrà usare un riferimento esterno ad altissima stabilità.";
            w_S += CRLF + CRLF;



            return w_S;
        }




        /// <summary>
        /// Prompt text for the permanent input box; its last line introduces the nominal frequency
        /// shown as the default value.
        /// </summary>
        static string A2_RendiMessPerUtente()
        {
            string w_S = "";
            w_S += "La calibrazione permanente è tale perché salvata sul file ..._Opzioni.CFG.";
            w_S += CRLF + CRLF;
            w_S += "Ecco come devi fare:" + CRLF;
            w_S += "1) La temperatura ambiente dev'essere quella d'uso e stabile (p.es. niente finestre aperte)." + CRLF;
            w_S += "2) Il frequenzimetro dev'essere acceso da tre ore o più " + CRLF;
            w_S += "3) e dopo le tre ore o più devi dare un reset completo (Ctrl + Shift + M)." + CRLF;
            w_S += "4) Dopo il reset completo devi aspettare da mezz'ora a qualche ora (con un GPSDO 1 o più ore)." + CRLF;
            w_S += "5) Dai il comando Strumenti / Calibrazione permanente (quello che hai appena dato)." + CRLF;
            w_S += "6) Indica la frequenza esatta del segnale misurato." + CRLF;
            w_S += "7) Se è tutto OK, clicca su OK. Se no clicca su Annulla o premi Esc." + CRLF;
            w_S += "8) Se clicchi su OK sarà fatto un reset completo, perdendo la storia dei dati raccolti.";
            w_S += CRLF + CRLF;
            w_S += "Sotto c'è la frequenza nominale esatta, di norma non è da cambiare." + CRLF;


            return w_S;
        }










        /// <summary>
        /// Same shape as the permanent flow, but with a single check, and the result goes to the
        /// caller's io_FattCalibTemp instead of the options.
        /// </summary>
        static void B_CalibrazioneTemp(double inp_FreqMedUR,
                                       double inp_FreqNominale,
                                       ref double io_FattCalibTemp,
                                       ref bool io_FaiResetCompleto)
        {
            if (!B1_RendiSeControlliOK(inp_FreqMedUR,
                                       inp_FreqNominale,
                                       ref io_FattCalibTemp,
                                       ref io_FaiResetCompleto)) { return; }



            string s = inp_FreqNominale.ToString();
            string q = VB.InputBox(B2_RendiMessPerUtente(),
                                   "CALIBRAZIONE TEMPORANEA",
                                   s);
            // An empty result (Cancel, Esc or a cleared box) ends the flow with the factor still
            // at 1.
            if (q == "") { return; }
            double freqUtente = 0.0;
            double Num;
            if (double.TryParse(q, out Num))
            {
                double.TryParse(q, out freqUtente);

                // Same ratio as the permanent case, reference / mean; e.g. 9,999,999 Hz measured
                // against 10,000,000 Hz gives about 1.0000001.
                io_FattCalibTemp = 1.0 / (inp_FreqMedUR / freqUtente);
                                                                   
                                                                   
                                                                   
                

                io_FaiResetCompleto = true;
            }
            else { MessageBox.Show("Frequenza indicata non numerica", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }


        /// <summary>
        /// Returns true only when no temporary factor is in place, so the prompt appears only for a
        /// fresh temporary calibration.
        /// </summary>
        static bool B1_RendiSeControlliOK(double inp_FreqMedUR,
                                          double inp_FreqNominale,
                                          ref double io_FattCalibTemp,
                                          ref bool io_FaiResetCompleto)
        {
            bool w_Rit = true;
            io_FaiResetCompleto = false;






            // Either answer fails the request: confirming clears the factor and asks for a full
            // reset, after which the prompt text tells the user to wait at least a minute and give
            // the command again.
            if (io_FattCalibTemp != 1.0)
            {
                string w_S = "";
                w_S += "C'è già un fattore di calibrazione temporaneo, se vuoi fare la calibrazione temporanea ";
                w_S += "lo eliminiamo (mettendolo a 1), in caso contrario la calibrazione richiesta sarà annullata. ";
                w_S += CRLF + CRLF;
                w_S += "Vuoi procedere con la calibrazione temporanea?";

                if (MessageBox.Show(w_S, "CALIB.TEMP.GIA' PRESENTE", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    io_FattCalibTemp = 1.0;
                    MessageBox.Show("OK fattore di calibrazione temporaneo eliminato", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    io_FaiResetCompleto = true;
                }
                else
                {
                    if (!w_Rit)
                    {
                        MessageBox.Show("Richiesta di calibrazione annullata", "CALIBRAZIONE ANNULLATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                
                
                
                
                
                
                w_Rit = false;
            }
            return w_Rit;
        }


        

        /// <summary>
        /// Prompt text for the temporary input box; it states the factor lives only in program
        /// memory and is lost when the program closes.
        /// </summary>
        static string B2_RendiMessPerUtente()
        {
            string w_S = "";
            w_S += "La calibrazione temporanea è tale perché salvata nella RAM del programma. ";
            w_S += "Una volta chiuso il programma nulla resterà di questa calibrazione.";
            w_S += CRLF + CRLF;
            w_S += "Ecco come devi fare:" + CRLF;
            w_S += "1) Dai un reset completo (Ctrl + Shift + M)." + CRLF;
            w_S += "2) Dopo il reset completo devi aspettare almeno un minuto." + CRLF;
            w_S += "3) Dai il comando Strumenti / Calibrazione temporanea (quello che hai appena dato)." + CRLF;
            w_S += "4) Indica la frequenza esatta del segnale misurato." + CRLF;
            w_S += "5) Appena fatta la calibrazione ci sarà un reset completo."+ CRLF;
            w_S += "6) Se è tutto OK, clicca su OK. Se no clicca su Annulla o premi Esc." + CRLF;
            w_S += "7) Se clicchi su OK sarà fatto un reset completo, perdendo la storia dei dati raccolti.";
            w_S += CRLF + CRLF;
            w_S += "Sotto c'è la frequenza nominale esatta, di norma non è da cambiare." + CRLF;

            return w_S;
        }







    }
}
