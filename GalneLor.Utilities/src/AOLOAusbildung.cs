/*
 * Defines the eleven education levels as ID and label pairs, with IDs 1 to 11 in list order and
 * labels from the localized resource class. The entries run from Doktorat to
 * ObligatorischeSchuleOhneBerufsausbildung. The matching converter maps a code by its list
 * position, so inserting or reordering entries would shift which label each stored code shows.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOAusbildung
    {
        public AOLOAusbildung()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a fresh list on each call. Because ID 11 is the last entry, the converter
        /// accepts codes from 1 to 11, and each label is read from the resources when the list is
        /// built.
        /// </summary>
        public static List<AOLOAusbildung> GetListAusbildung()
        {
            return new List<AOLOAusbildung>()
            {
                new AOLOAusbildung { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_Doktorat },
                new AOLOAusbildung { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_UniETHMaster },
                new AOLOAusbildung { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_UniETHBachelor },
                new AOLOAusbildung { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_FachhochschuleMaster },
                new AOLOAusbildung { ID = 5, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_FachhochschuleBachelor },
                new AOLOAusbildung { ID = 6, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_HoehereFachschule },
                new AOLOAusbildung { ID = 7, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_Lehrerpatent },
                new AOLOAusbildung { ID = 8, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_Matura},
                new AOLOAusbildung { ID = 9, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_AbgeschlosseneBerufsausbildung },
                new AOLOAusbildung { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_AusschliesslichUnternehmensintern },
                new AOLOAusbildung { ID = 11, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Ausbildung_ObligatorischeSchuleOhneBerufsausbildung },
            };
        }
    }
}
