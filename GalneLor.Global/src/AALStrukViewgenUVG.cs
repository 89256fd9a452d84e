/*
 * Input structures for UVG processing. Both carry an employee entry/exit record, created fresh in
 * the constructor, and an optional coverage scope. The NEU01 variant adds a period range, an
 * insurance ID, a detail ID and a flag for including payouts after exit.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur, die als INput im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsVivigeneratorUVG verwendet wird
    /// Muss von der aufrufenden Stelle in diese Struktur mitgegeben werden
    /// </summary>
    public class AALStrukViewgenUVG
    {
        public AALStrukViewgenUVG()
        {
            // This is a new empty record rather than null, so EinAustritt is not null unless a
            // caller sets it to null.
            EinAustritt = new AMAMOLOMitarbeiterEinAustritt();
            UVGVersicherungsumfang = null;
        }

        public AMAMOLOMitarbeiterEinAustritt EinAustritt { get; set; }
        public int? UVGVersicherungsumfang { get; set; }
    }

    public class AALStrukViewgenUVGNEU01
    {
        public AALStrukViewgenUVGNEU01()
        {
            EinAustritt = new AMAMOLOMitarbeiterEinAustritt();
            UVGVersicherungsumfang = null;
            // The period and ID fields are plain ints that start at 0, so an unset value reads as
            // 0, while UVGVersicherungsumfang uses null for that.
            PeriodeVon = 0;
            PeriodeBis = 0;
            VersicherungID = 0;
            VersicherungDetailID = 0;
            InklAuszahlungenNachAustritt = false;
        }

        public AMAMOLOMitarbeiterEinAustritt EinAustritt { get; set; }
        public int? UVGVersicherungsumfang { get; set; }
        public int PeriodeVon { get; set; }
        public int PeriodeBis { get; set; }
        public int VersicherungID { get; set; }
        public int VersicherungDetailID { get; set; }
        public bool InklAuszahlungenNachAustritt { get; set; }
    }
}
