/*
 * Has no members beyond an empty constructor, so its type is the whole payload.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOFinanzinstitutKontoViewModel
    {
        public OnChangedLOFinanzinstitutKontoViewModel()
        {
        }
    }
}
