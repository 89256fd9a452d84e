/*
 * Bundles an AAPMOSicherheitsGruppe, a MessageEnumListAction and the RowCursorSetzen flag, all
 * assigned by the constructor to public settable properties without validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;
    using GalneLor.Utilities;

    public class SetOrAddInListUCSicherheitsGruppeViewModelMessage
    {
        public SetOrAddInListUCSicherheitsGruppeViewModelMessage(AAPMOSicherheitsGruppe pSicherheitsGruppe, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            this.SicherheitsGruppe = pSicherheitsGruppe;
            this.ListAction = pListAction;
            this.RowCursorSetzen = pRowCursorSetzen;
        }

        public AAPMOSicherheitsGruppe SicherheitsGruppe { get; set; }

        /// <summary>
        /// Uses the same MessageEnumListAction type as the Benutzer list class, so both share one
        /// set of list actions.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }

        public bool RowCursorSetzen { get; set; }
    }
}
