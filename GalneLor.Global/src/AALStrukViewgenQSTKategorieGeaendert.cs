/*
 * Pairs an old and a new QST category record. Both start as null until a caller assigns them, so
 * either side may be absent.
 */
namespace GalneLor.Global
{
    public class AALStrukViewgenQSTKategorieGeaendert
    {
        public AALStrukViewgenQSTKategorieGeaendert()
        {
            QSTKategorieALT = null;
            QSTKategorieNEU = null;
        }
        public AALStrukViewgenQSTKategorie QSTKategorieALT { get; set; }
        public AALStrukViewgenQSTKategorie QSTKategorieNEU { get; set; }
    }
}
