/*
 * Same four-level tree as for creating a backup, but for restoring: the restore info types supply
 * the all-clients and client levels, while modules and periods use the backup-creation types.
 */
using GalneLor.Global;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Namespace -ASUtilities-
/// </summary>
namespace GalneLor.Utilities
{
    /// <summary>
    /// Den Konten Root anzeigen.
    /// </summary>
    public class AuswahlDatensicherungZurueckholenChildrenSelector : DevExpress.Xpf.Grid.IChildNodesSelector
    {
        public IEnumerable SelectChildren(object item)
        {
            // Period rows and any other object get null and so have no children.
            if (item is AALStrukDatensicherungErstellenAuswahlFibuPeriode)
                return null;
            if (item is AALStrukDatensicherungZurueckHolenInfoMandantAlle)
                return (item as AALStrukDatensicherungZurueckHolenInfoMandantAlle).ListMandaten;
            if (item is AALStrukDatensicherungZurueckHolenInfoMandant)
                return (item as AALStrukDatensicherungZurueckHolenInfoMandant).ListModule;
            if (item is AALStrukDatensicherungErstellenAuswahlModul)
                return (item as AALStrukDatensicherungErstellenAuswahlModul).ListFibuPeriode;
            return null;
        }
    }


}
