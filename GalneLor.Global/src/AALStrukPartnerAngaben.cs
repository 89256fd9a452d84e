/*
 * Two partner numbers, one for a logo and one for details, both 0 at first, so 0 is what an unset
 * entry holds.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukPartnerAngaben
    {
        public AALStrukPartnerAngaben()
        {
            // Inhalt
            PartnerLogoNr = 0;

            PartnerDetailNr = 0;
        }

        public int PartnerLogoNr { get; set; }

        public int PartnerDetailNr { get; set; }
    }
}
