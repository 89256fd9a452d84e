/*
 * Pairs a validation message with the text of the period it concerns, starting with an empty
 * message object and empty text.
 */
using GalneLor.Global;

namespace GalneLor.Fibu
{
    public class ValidierungsmeldungKontenImport
    {
        public AALValidierungsMeldung Meldung { get; set; }

        public string PeriodenText { get; set; }

        public ValidierungsmeldungKontenImport()
        {
            Meldung = new AALValidierungsMeldung();
            this.PeriodenText = string.Empty;
        }
    }
}
