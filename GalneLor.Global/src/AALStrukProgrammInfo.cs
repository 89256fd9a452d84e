/*
 * Program and database information as strings: product name, version, brand, database system,
 * location and the three database versions.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukProgrammInfo
    {
        public AALStrukProgrammInfo()
        {
            // Inhalt
            Produktename = string.Empty;

            Produkteversion = string.Empty;

            Marke = string.Empty;

            DatenbankSystem = string.Empty;

            DatenbankVersionSystem      = string.Empty;
            DatenbankVersionApplikation = string.Empty;
            DatenbankVersionMandant     = string.Empty;
        }

        public string Produktename { get; set; }

        public string Produkteversion { get; set; }

        public string Marke { get; set; }

        public string DatenbankSystem { get; set; }

        /// <summary>
        /// DatenbankVerzeichnis, DatenbankServer and DatenbankServerPort are not set in the
        /// constructor. They start null, while the other properties start empty, so code that reads
        /// them must allow for null.
        /// </summary>
        public string DatenbankVerzeichnis { get; set; }
        public string DatenbankServer { get; set; }
        public string DatenbankServerPort { get; set; }

        public string DatenbankVersionSystem { get; set; }

        public string DatenbankVersionApplikation { get; set; }

        public string DatenbankVersionMandant { get; set; }

    }
}
