/*
 * Supplies the four wage-agreement options, IDs 1 to 4, with localized labels from AOResource.
 * Each GetListLohnvereinbarung call builds new instances, so entries from different calls must be
 * compared by ID, not by reference.
 */
using System.Collections.Generic;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOLohnvereinbarung
    {
        public AOLOLohnvereinbarung()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public static List<AOLOLohnvereinbarung> GetListLohnvereinbarung()
        {
            // Labels are read from AOResource anew at each call.
            return new List<AOLOLohnvereinbarung>()
            {
                new AOLOLohnvereinbarung(){ ID=1, Bezeichnung=AOResource.COM_Lohnvereinbarung_Verbandsvertrag },
                new AOLOLohnvereinbarung(){ ID=2, Bezeichnung=AOResource.COM_Lohnvereinbarung_FirmenOderOeffentlicheVerwaltung },
                new AOLOLohnvereinbarung(){ ID=3, Bezeichnung=AOResource.COM_Lohnvereinbarung_KollektiverLohnvereinbarung },
                new AOLOLohnvereinbarung(){ ID=4, Bezeichnung=AOResource.COM_Lohnvereinbarung_Einzelvertraege }
            };
        }
    }
}
