/*
 * Carries an AMAMOLOGruppe, the list action to apply to it and the RowCursorSetzen flag. All three
 * are copied from the constructor arguments without validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCEGruppeDetailViewModelMessage
    {
        // Constructors
        public SetOrAddInListUCEGruppeDetailViewModelMessage(GalneLor.Model.AMAMOLOGruppe pGruppe, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Gruppe = pGruppe;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public GalneLor.Model.AMAMOLOGruppe Gruppe { get; set; }
        /// <summary>
        /// Named values are 1, 2 or 3; alias names like SetItem equal Update.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }
   
}
