using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur, die als INput im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsVivigeneratorFAK verwendet wird
    /// Muss von der aufrufenden Stelle in diese Struktur mitgegeben werden
    /// </summary>
    public class AALStrukViewgenFAK
    {
        /// <summary>
        /// EinAustritt is always created, never null, while the IDs stay null until assigned;
        /// FAKBefreitePerson defaults to not exempt.
        /// </summary>
        public AALStrukViewgenFAK()
        {
            EinAustritt = new AMAMOLOMitarbeiterEinAustritt();
            ArbeitsstaetteID = null;
            VersicherungsID = null;
            FAKBefreitePerson = false;
        }
        public AMAMOLOMitarbeiterEinAustritt EinAustritt { get; set; }
        public int? ArbeitsstaetteID { get; set; }
        public int? VersicherungsID { get; set; }
        public bool FAKBefreitePerson { get; set; }
    }
}
