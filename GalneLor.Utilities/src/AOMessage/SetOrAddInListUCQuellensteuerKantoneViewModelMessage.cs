/*
 * Hands an AMAMOLOMandantQST to a list with the list action to apply and the RowCursorSetzen flag.
 * The constructor copies all three arguments without any validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCQuellensteuerKantoneViewModelMessage
    {

        // Constructors
        public SetOrAddInListUCQuellensteuerKantoneViewModelMessage(GalneLor.Model.AMAMOLOMandantQST pMandantQST, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            MandantQST = pMandantQST;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public GalneLor.Model.AMAMOLOMandantQST MandantQST { get; set; }
        /// <summary>
        /// Any named alias resolves to Update (1), Add (2) or AddOrReplace (3).
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }
}
