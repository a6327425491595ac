namespace NS_MisureAvw_StimaICC {
  // Struttura da mettere in input per effettuare lo stima di ICC
  public struct DatiPerICC {
    /// <summary>
    /// Input readings for the short-circuit current estimate.
    /// </summary>
    public double TimeDaUR;
    public double Corr;
    public double CosFi;
    /// <summary>
    /// DeltaI and DeltaV hold the current and voltage changes fed to the estimate.
    /// </summary>
    public double DeltaI;
    public double DeltaV;
    public double Tens;
    /// <summary>
    /// This holds the result of the estimate rather than an input.
    /// </summary>
    public double StimaICC;
  }
}
