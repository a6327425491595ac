/*
 * Names four arithmetic operations, Dividi to Sottrai, fixed at values 0 to 3.
 */
namespace GT_NS_FRMGRAF
{

    public enum EnumTipoOper
    {
        Dividi = 0,
        Moltiplica = 1,
        Somma = 2,
        Sottrai = 3
    }
}
