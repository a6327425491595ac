/*
 * Holds the program's settings. They are read from a text file beside the executable when an
 * instance is created and written back on request. Each line of the file stores one value
 * left-aligned in a 25-character field followed by a label, and reading looks only at those 25
 * characters. Values are read in the same fixed order they are written and pass through the
 * property setters, so the setters' range checks also apply to file contents.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NS_MisureFa2_Common;

namespace NS_MisureFa2_Opzioni
{
	public class MisureFa2_Opzioni
	{
		/// <summary>
		/// Zero means no nominal frequency; the chart code then skips the error and Allan charts.
		/// </summary>
		private double MOD_FreqNominale = 0;
		
		private int MOD_BaudRate = 9600;
		
		private double MOD_FattCalibPerm = 1;
		
		private bool MOD_MostraToolTip = true;
		
		private string MOD_PortName = "COM4";
      
    private string MOD_PortNameSec = "";

    private EnumTipoMisura MOD_TipoMisPri = EnumTipoMisura.tipoFreq;

    private EnumTipoMisura MOD_TipoMisSec = EnumTipoMisura.tipoFreqMM100;

    private bool MOD_UsaScalaUnica = true;

    public MisureFa2_Opzioni()
		{
			W07_LeggiOpzioniDaFile();
		}

		public int BaudRate
		{
			get { return ( MOD_BaudRate ); }
			set
			{
				// Rates outside 1200–115200 are ignored and the previous value is kept; this also
				// filters rates read from the file.
				if ((value >= 1200) && (value <= 115200))
				{
					MOD_BaudRate = value;
				}
			}
		}

		public double FattCalibPerm
		{
			get { return ( MOD_FattCalibPerm ); }
			set { MOD_FattCalibPerm = value ; }
		}

		public double FreqNominale
		{
			get { return ( MOD_FreqNominale ); }
			set { MOD_FreqNominale = value; }
		}

		public bool MostraToolTip
		{
			get { return ( MOD_MostraToolTip ); }
			set { MOD_MostraToolTip = value; }
		}

		public string PortName
		{
			get { return (MOD_PortName);}
			set {MOD_PortName = value;}
		}

    public string PortNameSec
    {
      get { return (MOD_PortNameSec); }
      set { MOD_PortNameSec = value; }
    }

    public EnumTipoMisura TipoMisPri
    {
      get { return (MOD_TipoMisPri); }
      // Values outside 0..10 are dropped without notice and the previous type is kept, which also
      // guards against numbers read from the file.
      set { if (((int)value >= 0) && ((int)value <= 10)) MOD_TipoMisPri = value; }
    }

    public EnumTipoMisura TipoMisSec
    {
      get { return (MOD_TipoMisSec); }
      set { if (((int)value >= 0) && ((int)value <= 10)) MOD_TipoMisSec = value; }
    }

    public bool UsaScalaUnica
    {
      get { return (MOD_UsaScalaUnica); }
      set { MOD_UsaScalaUnica = value; }
    }

    public void ScriviOpzioniSuFile()
		{
			W08_ScriviOpzioniSuFile();
		}

		private void W07_LeggiOpzioniDaFile()
		{
			int IntTemp;
			string StrgTemp;
			string NomeFile = W07A_W08A_RendiNomeFileOpzioni();

			// Without a file the field initializers stay in effect.
			if (!File.Exists(NomeFile))
			{
				return ;
			}

			StreamReader SR = new StreamReader(NomeFile, Encoding.ASCII);

			StrgTemp = SR.ReadLine();
			// A file that ends early leaves the remaining settings at their defaults, and the
			// reader is closed on each such exit.
			if (StrgTemp == null) { SR.Close(); return; }
			// Convert.ToInt32 accepts the trailing padding spaces, so the 25-character field
			// parses directly: "9600" followed by 21 spaces gives 9600.
			BaudRate = Convert.ToInt32 (StrgTemp.Substring (0, 25));

			StrgTemp = SR.ReadLine();
			if (StrgTemp == null) { SR.Close(); return; }
			FattCalibPerm = Convert.ToDouble(StrgTemp.Substring(0, 25));

			StrgTemp = SR.ReadLine();
			if (StrgTemp == null) { SR.Close(); return; }
			FreqNominale = Convert.ToDouble(StrgTemp.Substring(0, 25));

			StrgTemp = SR.ReadLine();
			if (StrgTemp == null) { SR.Close(); return; }
			MostraToolTip = Convert.ToBoolean (StrgTemp.Substring (0, 25));

			StrgTemp = SR.ReadLine();
			if (StrgTemp == null) { SR.Close(); return; }
			PortName = StrgTemp.Substring(0, 25).Trim();

      StrgTemp = SR.ReadLine();
      if (StrgTemp == null) { SR.Close(); return; }
      PortNameSec = StrgTemp.Substring(0, 25).Trim();

      StrgTemp = SR.ReadLine();
      if (StrgTemp == null) { SR.Close(); return; }
      // W08 stores the type as a short, so it is read back with ToInt16 before the cast to the
      // enum and the setter's range check.
      IntTemp = Convert.ToInt16(StrgTemp.Substring (0, 25));
      TipoMisPri = (EnumTipoMisura)IntTemp;

      StrgTemp = SR.ReadLine();
      if (StrgTemp == null) { SR.Close(); return; }
      IntTemp = Convert.ToInt16(StrgTemp.Substring (0, 25));
      TipoMisSec = (EnumTipoMisura)IntTemp;

      StrgTemp = SR.ReadLine();
      if (StrgTemp == null) { SR.Close(); return; }
			UsaScalaUnica = Convert.ToBoolean(StrgTemp.Substring (0, 25));

			// CHIUDE IL FILE

			SR.Close ();
			SR.Dispose () ;
		}

    private string W07A_W08A_RendiNomeFileOpzioni()
    {
      // Removing the executable's extension and adding this suffix gives each executable its own
      // settings file in its own folder.
      return (Path.ChangeExtension(Application.ExecutablePath, null) + "_MFFA2_Opzioni.cfg");
    }

    private void W08_ScriviOpzioniSuFile()
		{
			string NomeFile = W07A_W08A_RendiNomeFileOpzioni() ;

			// The false argument overwrites any existing file instead of appending to it.
			StreamWriter SW = new StreamWriter(NomeFile, false, Encoding.ASCII);

			// The -25 alignment pads each value to 25 characters, which W07 relies on when it
			// takes Substring(0, 25); the label after it is only for a human reader.
			SW.WriteLine(string.Format ("{0,-25} BaudRate", BaudRate.ToString()));
			SW.WriteLine(string.Format ("{0,-25} FattCalibPerm", FattCalibPerm.ToString()));
			SW.WriteLine(string.Format ("{0,-25} FreqNominale", FreqNominale.ToString()));
			SW.WriteLine(string.Format ("{0,-25} MostraToolTip", MostraToolTip.ToString()));
			SW.WriteLine(string.Format ("{0,-25} PortName", PortName.ToString()));
      SW.WriteLine(string.Format ("{0,-25} PortNameSec", PortNameSec.ToString()));
      // The enum is written as its number cast to short, matching the ToInt16 read in W07.
      SW.WriteLine(string.Format ("{0,-25} TipoMisPri ", ((short) TipoMisPri).ToString()));
      SW.WriteLine(string.Format("{0,-25} TipoMisSec ", ((short)TipoMisSec).ToString()));
      SW.WriteLine(string.Format ("{0,-25} UsaScalaUnica", UsaScalaUnica.ToString()));
			
			// chiude il file di configurazione

			SW.Close() ;
			SW.Dispose () ;
		}
	}
}
