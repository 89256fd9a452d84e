/*
 * Stores the bool passed to the constructor as GalneLorUpdateVorhanden in a public read-write
 * property, with no other state.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnGalneLorUpdateUCCenterViewModelMessage
    {
        public OnGalneLorUpdateUCCenterViewModelMessage(bool pGalneLorUpdateVorhanden)
        {
            this.GalneLorUpdateVorhanden = pGalneLorUpdateVorhanden;
        }

        public bool GalneLorUpdateVorhanden { get; set; }
    }
}
