/*
 * Message that passes an AMAMOMandantEMailVorlage to a list with the list action and the
 * RowCursorSetzen flag. The constructor assigns the three arguments directly and accepts a null
 * entity.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCEMailVorlageMandantViewModelMessage
    {

        // Constructors
        public SetOrAddInListUCEMailVorlageMandantViewModelMessage(GalneLor.Model.AMAMOMandantEMailVorlage pMandantEMailVorlage, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            MandantEMailVorlage = pMandantEMailVorlage;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public GalneLor.Model.AMAMOMandantEMailVorlage MandantEMailVorlage { get; set; }
        /// <summary>
        /// Aliases such as AddInList or ReplaceOnly compile to Add or Update, so receivers see only
        /// 1, 2 or 3.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }
}
