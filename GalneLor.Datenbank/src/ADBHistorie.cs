using System;
using GalneLor.Global;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Class beschreibt Setzung der Felder wer und wann dieser Datensatz erstellt und geändert worden ist
    /// </summary>
    public class ADBHistorie
    {
        /// <summary>
        /// Empty string rather than null until a history is stamped; the insert factory fills all
        /// four fields, the update factory fills only the two change fields.
        /// </summary>
        public string AHIErsteller { get; set; }
        public DateTime? AHIErstellDatum { get; set; }
        public string AHIAenderer { get; set; }
        public DateTime? AHIAenderungsDatum { get; set; }

        public ADBHistorie()
        {
            AHIErsteller          = "";
            AHIErstellDatum       = null;
            AHIAenderer           = "";
            AHIAenderungsDatum    = null;
        }


        /// <summary>
        /// Statische Methode Historie für neue Datensätze  setzen
        /// </summary>
        /// <returns></returns>
        public static ADBHistorie SetHistorieForInsert()
        {
            // One timestamp is read once and used for both creation and change, so a new record
            // starts with identical creation and change times.
            DateTime lvHistAktuellesDatum = DateTime.Now;
            string lvHistBenutzer         = SetBenutzer();

            return new ADBHistorie
            {
                AHIErsteller            = lvHistBenutzer,
                AHIErstellDatum         = lvHistAktuellesDatum,
                AHIAenderer             = lvHistBenutzer,
                AHIAenderungsDatum      = lvHistAktuellesDatum
            };
        }

    
        /// <summary>
        /// Statische Methode Historie  bei Datensatzänderung setzen
        /// </summary>
        /// <returns></returns>
        public static ADBHistorie SetHistorieForUpdate()
        {
            DateTime lvHistAktuellesDatum = DateTime.Now;
            string lvHistBenutzer         = SetBenutzer();

            // Creator and creation date stay at their constructor defaults (empty and null);
            // callers must copy only the change fields onto an existing record, or the original
            // creator would be overwritten.
            return new ADBHistorie
            {
              AHIAenderer            = lvHistBenutzer,
              AHIAenderungsDatum     = lvHistAktuellesDatum
            };
        }

        /// <summary>
        /// Benutzer bestimmen entweder ANgemeldeter Benutzer oder wenn keiner angemeldet ist ADMIN
        /// </summary>
        /// <returns></returns>
        private static string SetBenutzer()
        {
            string lvBenutzer = "";

            // With user management off, every record is stamped with the fixed name ADMIN instead
            // of the logged-in user.
            if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
            {
                lvBenutzer = AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer;
            }
            else
            {
                lvBenutzer = "ADMIN";
            }

            return lvBenutzer;
        }

    }
}
