/*
 * Four operations with fixed int values 0 to 3, so default is Dividi.
 */
using System.Windows.Forms;

namespace SELLAVAN
{
    public enum EnumTipoOper : int
    {
        Dividi = 0,
        Moltiplica = 1,
        Somma = 2,
        Sottrai = 3
    }
}
