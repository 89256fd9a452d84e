/*
 * Lists the four QST rate-determining income types as ID/label pairs with localized labels. Unlike
 * the neighbouring lists, the IDs are 100, 110, 300 and 310 rather than 1 to n, so an entry's
 * position does not give its ID and entries have to be matched by ID.
 */
using GalneLor.Global;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOLohnartQSTSatzbestimmungsTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }


        #endregion


        #region Methoden

			
		/// <summary>
		/// 	Liste der Lohnart QST-Satz-bestimmende Einkommen Typen
		/// </summary>
		public static List<AOLOLohnartQSTSatzbestimmungsTyp> GetListLohnartQSTSatzbestimmungsTyp()
		{		
			// A new list is built on each call, with labels read from the resources at call time,
			// in the order 100, 110, 300, 310.
			return new List<AOLOLohnartQSTSatzbestimmungsTyp>
			{
				new AOLOLohnartQSTSatzbestimmungsTyp { ID = 100,
                                                       Bezeichnung = Resources.Resources.AOResource.COM_LohnartQSTSatzbestimmungsTyp_Periodisch },
				new AOLOLohnartQSTSatzbestimmungsTyp { ID = 110,
                                                       Bezeichnung = Resources.Resources.AOResource.COM_LohnartQSTSatzbestimmungsTyp_Periodisch_Ersatzeinkuenfte },
				new AOLOLohnartQSTSatzbestimmungsTyp { ID = 300,
                                                       Bezeichnung = Resources.Resources.AOResource.COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch },
				new AOLOLohnartQSTSatzbestimmungsTyp { ID = 310,
                                                       Bezeichnung = Resources.Resources.AOResource.COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch_Ersatzeinkuenfte }
			};
        }



		#endregion Methods
    }
}
