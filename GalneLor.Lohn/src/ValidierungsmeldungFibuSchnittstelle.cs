/*
 * Pairs an AALValidierungsMeldung with an optional LohnartNr; a new instance starts with a
 * default-constructed message and no number.
 */
using GalneLor.Global;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Validierungsmeldung, die zusätzlich die LohnartNr enthaltet
    /// </summary>
    public class ValidierungsmeldungFibuSchnittstelle
    {
        public AALValidierungsMeldung Meldung { get; set; }
        public int? LohnartNr { get; set; }

        public ValidierungsmeldungFibuSchnittstelle()
        {
            // Meldung is non-null after construction; LohnartNr stays null until set.
            Meldung = new AALValidierungsMeldung();
            LohnartNr = null;
        }
    }
}
