/*
 * Carries one int, Hauptsitz, from the constructor; no range check is made, so zero or negatives
 * are kept.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class ExpandFinanzinstitutUCFinanzInstitutView
    {
        public ExpandFinanzinstitutUCFinanzInstitutView(int pHauptsitz)
        {
            this.Hauptsitz = pHauptsitz;
        }

        public int Hauptsitz { get; set; }
    }
}
