/*
 * Writes one formatted Trace line per call, describing the calling member, a counter, the instance
 * number and the current thread. The current thread's details are its name, ID, background flag
 * and thread-pool flag, plus the caller's line number. InfoThreadOnTrace builds the caller label
 * and W02_MostraOraThread formats and writes the line.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ZenteTix
{
    class GT_DebThread
    {
        #region MOD - CAMPI E PROPRIETA  _____________________________________________________
        /// <summary>
        /// A static counter that is never decremented, because the finalizer is empty. Instances
        /// are therefore numbered 1, 2, 3… in creation order.
        /// </summary>
        private static int MOD_NumIstanze;
        private int MOD_IstanzaNum = 0;             // Init = 0; significa mai Init
        private int MOD_ITOT_NumChiamata = 0;
        #endregion

        #region MOD - TIPI PUBBLICI (INTERFACCIA)  ====================================
        public int IstanzaNum => MOD_IstanzaNum;
        #endregion

        #region MOD - COSTRUTTORI  ==================================================================================
        public GT_DebThread()
        {
            MOD_NumIstanze++;
            MOD_IstanzaNum = MOD_NumIstanze;
        }

        ~GT_DebThread()
        {

        }
        #endregion

        #region MOD - METODI PUBBLICI  _______________________________________________________________


        // Se chiamato con "INI" mette "NomescrollGrid  1 anche sezione trace
        public void InfoThreadOnTrace(
            string inp_Message,
            bool inp_CallDaContare = false,
            [CallerMemberName] string inp_NomeChiamante = "",
            [CallerLineNumber] int inp_NumRiga = 0
        )
        {
            // The counter advances only when counting is requested and the message is exactly
            // "INI". Every other call prints the current value unchanged.
            if (inp_CallDaContare)
                if (inp_Message == "INI")
                    MOD_ITOT_NumChiamata++;

            // The compiler supplies the caller's member name and line number when the caller omits
            // them. The label is that name, the counter right-aligned in 8 characters, and the
            // instance number as two digits.
            var nomeOutput = inp_NomeChiamante +                    //  ScrollGrid
                             string.Format(
                                 "{0, 8:###,##0}",          //  ________ 1
                                 MOD_ITOT_NumChiamata
                             )
                             + MOD_IstanzaNum.ToString(" 00");      //  gridNameXXRM   1

            W02_MostraOraThread(inp_Message, nomeOutput, inp_NumRiga);
        }
        #endregion

        #region MOD - METODI DI SERVIZIO  ___________________________________________________
        private void W02_MostraOraThread(string inp_Message, string inp_NomeChiamante, int inp_NumRiga)
        {
            var strTemp = "";
            var tempNow = string.Format("{0,6:HH:mm:ss.fff}", System.DateTime.Now);

            // An unnamed thread is given a fixed name. Because a thread's Name can be set only
            // once, it keeps that name for later lines.
            if (Thread.CurrentThread.Name == null || Thread.CurrentThread.Name == "")
                Thread.CurrentThread.Name = "ALTRO THREAD";

            // The time is formatted to milliseconds. The message and label are right-aligned in a
            // 55-character field so the columns line up.
            strTemp += tempNow + " - " +
                       string.Format("{0, 55:}", inp_Message + " " + inp_NomeChiamante) + " - " +
                       Thread.CurrentThread.Name + " - " +
                       "ThreadID: " + Thread.CurrentThread.ManagedThreadId.ToString("00") + " - ";

            string tempMulBis;
            string tempMulFul;
            tempMulFul = string.Format("{0, 5}", Thread.CurrentThread.IsBackground);
            strTemp += ("Background: " + tempMulFul) + " - ";
            tempMulBis = string.Format("{0, 5}", Thread.CurrentThread.IsThreadPoolThread);
            strTemp += ("ThreadPool: " + tempMulBis) + " - ";

            // The line is then written with every hyphen turned into a space and each run of four
            // spaces turned into ". . ". This also changes any hyphens inside the message itself.
            strTemp += "Num.riga: " + inp_NumRiga + " - ";
            //  17:56:51.202 - Sca22 ..............   - gthred - ThreadID: 010 - Background:  True - ThreadPool: False - 
            //  17:56:51.203 - Sca14 gridSorgLam14 .1 - gthread - ThreadID: 010 - Background:  True - ThreadPool: False - 

            Trace.WriteLine(strTemp.Replace("-", " ").Replace("    ", ". . "));
        }

        #endregion
    }
}
