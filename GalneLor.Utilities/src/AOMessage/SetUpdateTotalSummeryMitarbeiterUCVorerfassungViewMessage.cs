/*
 * Data-free message; its type is the only information passed along.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetUpdateTotalSummeryMitarbeiterUCVorerfassungViewMessage
    {
        public SetUpdateTotalSummeryMitarbeiterUCVorerfassungViewMessage()
        {
            
        }
    }
}
