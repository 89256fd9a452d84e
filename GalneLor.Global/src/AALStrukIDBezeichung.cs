/*
 * Two ID and Bezeichnung types for lists; the second adds a Default flag that is false for new
 * instances.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukIDBezeichung
    {
        /// <summary>
        /// ID starts at 0, so an unset entry looks the same as a real ID 0.
        /// </summary>
        public AALStrukIDBezeichung()
        {
            // Inhalt
            ID = 0;

            Bezeichnung = string.Empty;
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

    } // AALStrukIDBezeichung

    // --------------------------------------------------------------
    public class AALStrukIDBezeichungInklDefault
    {
        public AALStrukIDBezeichungInklDefault()
        {
            // Inhalt
            ID = 0;

            Bezeichnung = string.Empty;

            // Default here is a plain property with no change notification, unlike the flag on the
            // sender address type.
            Default = false;
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public bool Default { get; set; }
    }
}
