/*
 * Four operation kinds; Dividi is 0 and the others follow as 1 to 3.
 */
namespace GT_NS_FRMGRAF
{
    #region " Enum "
    public enum EnumTipoOper
    {
        Dividi = 0,
        Moltiplica,
        Somma,
        Sottrai
    }
    #endregion
}
