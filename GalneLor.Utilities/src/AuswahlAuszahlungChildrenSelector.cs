/*
 * Gives the DevExpress tree list the child rows of a payout: AALStrukBuchenAuszahlung shows its
 * ListAuszahlungsDetail, while detail rows and any other object are leaves.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Namespace -Utilities-
/// </summary>
namespace GalneLor.Utilities
{
    /// <summary>
    /// Den Zugelöhnte abfangen.
    /// </summary>
    public class AuswahlAuszahlungChildrenSelector : DevExpress.Xpf.Grid.IChildNodesSelector
    {
        public IEnumerable SelectChildren(object item)
        {
            if (item is Global.AALStrukBuchenAuszahlungDetail)
                return null;
            if (item is Global.AALStrukBuchenAuszahlung)
                return (item as Global.AALStrukBuchenAuszahlung).ListAuszahlungsDetail;
            return null;
        }
    }
}
