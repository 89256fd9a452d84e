/*
 * Carries text values about one employee, calendar period, insurer, canton, code and wage type.
 * Each value is held as a string, including Kalenderjahr and Monat.
 */
namespace GalneLor.Global
{
    public class AALValidierungsMeldungParameter
    {
        public string Personalnummer { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Kalenderjahr { get; set; }
        public string Monat { get; set; }
        public string VersichererNr { get; set; }
        public string VersichererName { get; set; }
        public string VersichererDetail { get; set; }
        public string KantonCD { get; set; }
        public string Code { get; set; }
        public string LohnartNr { get; set; }
        public string LohnartBezeichnung { get; set; }

        /// <summary>
        /// Default-Constructor
        /// </summary>
        public AALValidierungsMeldungParameter()
        {
            // Sets each of the twelve properties to an empty string, so right after construction a
            // consumer can read any of them without a null check.
            Personalnummer = string.Empty;
            Name = string.Empty;
            Vorname = string.Empty;
            Kalenderjahr = string.Empty;
            Monat = string.Empty;
            VersichererNr = string.Empty;
            VersichererName = string.Empty;
            VersichererDetail = string.Empty;
            KantonCD = string.Empty;
            Code = string.Empty;
            LohnartNr = string.Empty;
            LohnartBezeichnung = string.Empty;
        }
    }
}
