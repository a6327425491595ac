/*
 * Three chart styles stored as short: Curva 0, Istogramma 1, Punti 2.
 */
namespace ZALDAVAN
{
    #region " Enum "
    public enum EnumTipoGrafico : short
    {
        Curva = 0,
        Istogramma,
        Punti
    }
    #endregion
}
