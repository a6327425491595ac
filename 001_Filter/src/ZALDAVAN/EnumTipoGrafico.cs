/*
 * Three members with fixed short values 0 to 2, so default is Curva.
 */
namespace ZALDAVAN
{
    public enum EnumTipoGrafico : short
    {
        Curva = 0,
        Istogramma = 1,
        Punti = 2
    }
}
