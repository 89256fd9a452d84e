using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Der DateBanken-Typ.
    /// </summary>
    public class AALDatenbankTyp
    {
        /// <summary>
        /// The database systems by their stored number (configuration datenbankSystem).
        /// </summary>
        public enum EAALDatenbankTyp
        {
            SQLServerCompact = 1,
            SQLServerExpress = 2,
            MySQL = 3,
            SQLite = 5,
        }

        /// <summary>
        /// Property für ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Property für Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// All die Dantebanktyp aufspeichern.
        /// </summary>
        /// <returns>List mit Datenbankentyp</returns>
        public static List<AALDatenbankTyp> GetListDatenbankTyp()
        {
            // The IDs are not consecutive; they probably match stored values, so they should not
            // be renumbered.
            List<AALDatenbankTyp> rList = new List<AALDatenbankTyp>();
            rList.Add(new AALDatenbankTyp() { ID = 5, Bezeichnung = AOResource.COM_DatenbankTyp_SQLite });
            rList.Add(new AALDatenbankTyp() { ID = 2, Bezeichnung = AOResource.COM_DatenbankTyp_MSSQL_Express });
            rList.Add(new AALDatenbankTyp() { ID = 3, Bezeichnung = AOResource.COM_DatenbankTyp_MySQL });
            return rList;
        }
    }
}
