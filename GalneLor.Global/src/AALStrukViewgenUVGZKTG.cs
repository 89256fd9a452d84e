using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur, die als INput im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsVivigeneratorUVGZKTG verwendet wird
    /// Muss von der aufrufenden Stelle in diese Struktur mitgegeben werden
    /// </summary>
    public class AALStrukViewgenUVGZKTG
    {
        /// <summary>
        /// EinAustritt is pre-created; a null VersicherungsDetailID means no detail is chosen.
        /// </summary>
        public AALStrukViewgenUVGZKTG()
        {
            EinAustritt = new AMAMOLOMitarbeiterEinAustritt();
            VersicherungsDetailID = null;
        }
        public AMAMOLOMitarbeiterEinAustritt EinAustritt { get; set; }
        public int? VersicherungsDetailID { get; set; }
    }
}
