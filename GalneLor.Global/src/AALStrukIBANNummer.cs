/*
 * The parts of an account number as four separate strings, all empty at first; nothing here joins,
 * checks or validates them.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukIBANNummer
    {
        public AALStrukIBANNummer()
        {
            // Inhalt
            Laendercode = string.Empty;

            Pruefziffer = string.Empty;

            Bankidentifikation = string.Empty;

            Kontonummer = string.Empty;
        }

        /// <summary>
        /// Each part is kept as text, so leading zeros survive.
        /// </summary>
        public string Laendercode { get; set; }

        public string Pruefziffer { get; set; }

        public string Bankidentifikation { get; set; }

        public string Kontonummer { get; set; }

    }
}
