using System.Collections.Generic;
using System.Data;

namespace GalneLor.Global
{
    /// <summary>
    /// Von der Datenbank eingelesene Lohnbasen der Mitarbeiter
    /// </summary>
    public class AALStrukMitarbeiterBasen
    {
        /// <summary>
        /// The raw table and the list built from it are kept together; the list starts empty and
        /// the table null until loaded.
        /// </summary>
        public AALStrukMitarbeiterBasen()
        {
            Table = null;
            ListMitarbeiterBasen = new List<AALStrukMitarbeiterLABasen>();
        }

        public DataTable Table { get; set; }

        /// <summary>
        /// Lohnartenbasen je Mitarbeiter
        /// </summary>
        public List<AALStrukMitarbeiterLABasen> ListMitarbeiterBasen { get; set; }
    }
}
