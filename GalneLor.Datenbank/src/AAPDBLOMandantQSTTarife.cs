using GalneLor.Global;
using GalneLor.Model;


namespace GalneLor.Datenbank
{
    /// <summary>
    /// DB-Layer QST-Tarife Shared-Methoden
    /// </summary>
    public class AAPDBLOMandantQSTTarife
    {
    }
}
