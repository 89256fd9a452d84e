/*
 * Builds the backup-selection tree for the DevExpress tree list: the all-clients node lists
 * ListMandaten, each client lists ListModule, and each module lists ListFibuPeriode.
 */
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
    public class AuswahlDatensicherungErstellenChildrenSelector : DevExpress.Xpf.Grid.IChildNodesSelector
    {
        public IEnumerable SelectChildren(object item)
        {
            // Null marks a leaf; period rows and any unrecognised object end the hierarchy, and
            // the first type that matches decides.
            if (item is Global.AALStrukDatensicherungErstellenAuswahlFibuPeriode)
                return null;
            if (item is Global.AALStrukDatensicherungErstellenAuswahlMandantAlle)
                return (item as Global.AALStrukDatensicherungErstellenAuswahlMandantAlle).ListMandaten;
            if (item is Global.AALStrukDatensicherungErstellenAuswahlMandant)
                return (item as Global.AALStrukDatensicherungErstellenAuswahlMandant).ListModule;
            if (item is Global.AALStrukDatensicherungErstellenAuswahlModul)
                return (item as Global.AALStrukDatensicherungErstellenAuswahlModul).ListFibuPeriode;
            return null;
        }
    }
}
