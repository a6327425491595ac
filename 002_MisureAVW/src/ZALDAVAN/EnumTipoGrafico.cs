namespace ZALDAVAN {
  // Tipo utilizzati per i grafici
  public enum EnumTipoGrafico : short
  {
    /// <summary>
    /// The underlying type is short, and each value is fixed explicitly.
    /// </summary>
    Curva = 0,
    Istogramma = 1,
    Punti = 2
  }
}
