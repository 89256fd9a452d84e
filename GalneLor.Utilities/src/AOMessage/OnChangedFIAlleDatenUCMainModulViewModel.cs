/*
 * Data-free message; a receiver reacts to its type, not to any contents.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedFIAlleDatenUCMainModulViewModel
    {
        public OnChangedFIAlleDatenUCMainModulViewModel()
        {
            
        }
    }
}
