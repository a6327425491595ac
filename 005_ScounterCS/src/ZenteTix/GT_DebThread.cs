/*
 * Writes timestamped trace lines that show which thread a call runs on. Each instance takes a
 * number from a static counter when constructed. InfoThreadOnTrace gets the caller's member name
 * and line from compiler attributes and counts calls flagged with the message "INI".
 * W02_MostraOraThread then builds one line with the time, message, thread name, id, and background
 * and thread-pool flags.
 */
using System;
using System.Threading;

namespace ZenteTix
{
    class GT_DebThread
    {

        private static int MOD_NumIstanze = 0;

        private int MOD_IstanzaNum;
        public int IstanzaNum
        {
            get { return MOD_IstanzaNum; }
        }


        private int MOD_ITOT_NumChiamata;


        public GT_DebThread()
        {

            MOD_NumIstanze += 1;
            // The first instance gets 1; the number appears in every line this instance writes.
            MOD_IstanzaNum = MOD_NumIstanze;

        }



        ~GT_DebThread()
        {
        }




        public void InfoThreadOnTrace(string inp_Message,
                                      bool inp_CallDaContare = false,
                                      [System.Runtime.CompilerServices.CallerMemberName] string inp_NomeChiamante = "",
                                      [System.Runtime.CompilerServices.CallerLineNumber] int inp_NumRiga = 0)

        {

            // Only calls flagged for counting with the exact message "INI" raise the count; all
            // other calls show it unchanged.
            if (inp_CallDaContare && inp_Message == "INI")
                MOD_ITOT_NumChiamata += 1;


            // The count is right-aligned in 8 characters with group separators, e.g. 1234 becomes
            // "   1,234" with a comma separator, and the instance number follows a space, padded
            // to two digits.
            string wNomeChiamante = inp_NomeChiamante +
                                    (string.Format("{0, 8:###,##0}", MOD_ITOT_NumChiamata)) +
                                    MOD_IstanzaNum.ToString(" 00");


            W02_MostraOraThread(inp_Message, wNomeChiamante, inp_NumRiga);

        }



        private void W02_MostraOraThread(string inp_Message, string inp_NomeChiamante, int inp_NumRiga)
        {

            string wT = "";
            string wT2 = string.Format("{0,6:HH:mm:ss.fff}", DateTime.Now);

            // An unnamed thread is given the name "ALTRO THREAD", which then stays on that thread
            // for later lines.
            if (Thread.CurrentThread.Name == null || Thread.CurrentThread.Name == "")

                Thread.CurrentThread.Name = "ALTRO THREAD";

            wT += wT2;
            wT += " - ";
            wT += String.Format("{0, 55:}", inp_Message + " " + inp_NomeChiamante);
            wT += " - ";
            wT += Thread.CurrentThread.Name;
            wT += " - ";
            wT += "ThreadID: " + Thread.CurrentThread.ManagedThreadId.ToString("00");
            wT += " - ";
            wT += "Background: " + String.Format("{0, 5}", Thread.CurrentThread.IsBackground.ToString());
            wT += " - ";
            wT += "ThreadPool: " + String.Format("{0, 5}", Thread.CurrentThread.IsThreadPoolThread.ToString());
            wT += " - ";
            wT += "Num.riga: " + inp_NumRiga.ToString();
            wT += " - ";
            // Every '-' becomes a space, including any in the message, and each run of four spaces
            // then becomes ". . ", turning padding into dot leaders.
            wT = wT.Replace("-", " ").Replace("    ", ". . ");

            System.Diagnostics.Trace.WriteLine(wT);

        }

    }
}
