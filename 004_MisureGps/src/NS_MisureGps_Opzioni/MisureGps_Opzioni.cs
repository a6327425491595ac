using System;
using System.IO;
using System.Text;

namespace NS_MisureGps_Opzioni
 {
    public class MisureGps_Opzioni
      {
        /// <summary>
        /// These defaults stay in effect when the options file is missing, and for any value the
        /// file holds that a setter rejects.
        /// </summary>
        private int MOD_BaudRate = 9600;
        private bool MOD_MostraToolTip = true;
        private string MOD_PortName = "COM5";
        private int MOD_PrnDiCuiGrafPri = -1;
        private int MOD_PrnDiCuiGrafSec = -4;
        private bool MOD_SerialeEventDriven = true;
        private bool MOD_UsaScalaUnica = true;

        public MisureGps_Opzioni()                                      // Costruttore della classe  MisureGps_Opzioni
          {
            W07_LeggiOpzioniDaFile();
          } // Fine     costruttore della classe  MisureGps_Opzioni

        public int BaudRate                                             // Etichetta di lettura/scrittura della proprietà: Baud rate della comunicazione
          { get { return MOD_BaudRate; }
             // Values outside 1200..115200 are ignored without error, so the previous value is
             // kept.
             set { if (value >= 1200  &&  value <= 115200)
                      MOD_BaudRate = value;
                 }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public bool MostraToolTip                                       // Etichetta di lettura/scrittura della proprietà: Mostra i tooltip builtin di windows dei controlli
          { get { return MOD_MostraToolTip; }
             set { MOD_MostraToolTip = value; }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public string PortName                                          // Etichetta di lettura/scrittura della proprietà: Port Name della seriale
          { get { return MOD_PortName; }
             set { MOD_PortName = value; }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public int PrnDiCuiGrafPri                                      // Etichetta di lettura/scrittura della proprietà: Numero PRN del satellite di cui graficare dati primari
          { get { return MOD_PrnDiCuiGrafPri; }
             // Values outside -7..40 are ignored. The upper bound matches the 41-slot
             // per-satellite table indexed by PRN in MisureGps_Nmea.
             set { if (value >= -7  &&  value <= 40 )
                      MOD_PrnDiCuiGrafPri = value;
                 }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public int PrnDiCuiGrafSec                                      // Etichetta di lettura/scrittura della proprietà: Numero PRN del satellite di cui graficare dati secondari
          { get { return MOD_PrnDiCuiGrafSec; }
             set { if (value >= -7  &&  value <= 40 )
                      MOD_PrnDiCuiGrafSec = value;
                 }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public bool SerialeEventDriven                                  // Etichetta di lettura/scrittura della proprietà: Lettura e visualizzazione seriale Event driven
          { get { return MOD_SerialeEventDriven; }
             set { MOD_SerialeEventDriven = value; }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public bool UsaScalaUnica                                       // Etichetta di lettura/scrittura della proprietà: Usa scala unica nei grafici
          { get { return MOD_UsaScalaUnica; }
             set { MOD_UsaScalaUnica = value; }
          } // Fine     etichetta di lettura/scrittura della proprietà

        public void ScriviOpzioniSuFile()
          {
            W08_ScriviOpzioniSuFile();
          } // Fine     funzione   ScriviOpzioniSuFile

        /// <summary>
        /// If the file does not exist, the defaults are kept. Lines are read by position, not by
        /// the name written after the value, so the order must match W08_ScriviOpzioniSuFile.
        /// </summary>
        private void W07_LeggiOpzioniDaFile()
          {
            string wNomFil = W07A_W08A_RendiNomeFileOpzioni();
            if (!File.Exists(wNomFil))
              return;
          
            StreamReader wStrmRd = new StreamReader(wNomFil, Encoding.ASCII);
            string wCurStr;
            try
            {

            // Each line must be at least 25 characters long, or Substring throws. The writer pads
            // every value to 25, so files written by this class meet that.
            wCurStr = wStrmRd.ReadLine();    BaudRate         = Convert.ToInt32(wCurStr.Substring(0, 25));
            wCurStr = wStrmRd.ReadLine();    MostraToolTip    = Convert.ToBoolean(wCurStr.Substring(0, 25));
            // Trim removes the padding that the writer adds after the value.
            wCurStr = wStrmRd.ReadLine();    PortName         = wCurStr.Substring(0, 25).Trim();
            wCurStr = wStrmRd.ReadLine();    PrnDiCuiGrafPri  = Convert.ToInt32(wCurStr.Substring(0, 25).Trim());
            wCurStr = wStrmRd.ReadLine();    PrnDiCuiGrafSec  = Convert.ToInt32(wCurStr.Substring(0, 25).Trim());
            wCurStr = wStrmRd.ReadLine();    SerialeEventDriven = Convert.ToBoolean(wCurStr.Substring(0, 25));
            wCurStr = wStrmRd.ReadLine();    UsaScalaUnica    = Convert.ToBoolean(wCurStr.Substring(0, 25));

            }
            catch (Exception)
            {
                // A missing or short line leaves the values not read as they were, as a missing file does.
                wStrmRd.Close();
                return;
            }
            wStrmRd.Close();
            wStrmRd.Dispose();
          } // Fine     funzione   W07_LeggiOpzioniDaFile

        private string W07A_W08A_RendiNomeFileOpzioni()
          {
            // For example, C:\App\Gps.exe becomes C:\App\Gps_Opzioni.cfg.
            string wNomFil = Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, null) + "_Opzioni.cfg";
            return wNomFil;
          } //  Fine funzione   W07A_W08A_RendiNomeFileOpzioni

        private void W08_ScriviOpzioniSuFile()
          {
            // The file is overwritten, not appended to.
            StreamWriter wStrmWr = new StreamWriter(W07A_W08A_RendiNomeFileOpzioni(), false, Encoding.ASCII);

            // The value is left-aligned in a 25-character column, followed by the option name as a
            // label. The reader only uses the first 25 characters.
            wStrmWr.WriteLine(String.Format("{0,-25} BaudRate"        , BaudRate.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} MostraToolTip"   , MostraToolTip.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} PortName"        , PortName.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} PrnDiCuiGrafPri" , PrnDiCuiGrafPri.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} PrnDiCuiGrafSec" , PrnDiCuiGrafSec.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} SerialeEventDriven", SerialeEventDriven.ToString()));
            wStrmWr.WriteLine(String.Format("{0,-25} UsaScalaUnica"   , UsaScalaUnica.ToString()));

            wStrmWr.Close();
            wStrmWr.Dispose();
          } // Fine     funzione   W08_ScriviOpzioniSuFile
      } // Fine classe     MisureGps_Opzioni
 } // Fine namespace  NS_MisureGps_Opzioni
