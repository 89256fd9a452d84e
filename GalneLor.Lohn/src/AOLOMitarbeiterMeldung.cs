/*
 * Pairs a validation message with the employee it concerns; both properties start as null until a
 * caller sets them.
 */
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Lohn
{
    public class AOLOMitarbeiterMeldung
    {
        // GeterSeter
        public AALValidierungsMeldung Meldung { get; set; }
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        // Konstruktor
        public AOLOMitarbeiterMeldung()
        {
            this.Meldung = null;
            this.Mitarbeiter = null;
        }
    }
}
