/*
 * Empty message whose type alone is the signal to the receiver.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetUpdateTotalSummeryLohnartUCVorerfassungViewMessage
    {
        public SetUpdateTotalSummeryLohnartUCVorerfassungViewMessage()
        {
            
        }
    }
}
