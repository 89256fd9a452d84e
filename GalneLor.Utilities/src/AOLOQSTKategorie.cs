/*
 * Supplies the three predefined QST categories, IDs 1 to 3 in list order with localized labels.
 * The category converter picks entries by position ID - 1, so inserting or reordering entries
 * changes which label an ID shows.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTKategorie
    {
        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

		public static List<AOLOQSTKategorie> GetListQSTKategorie()
		{

			return new List<AOLOQSTKategorie>()
			{
				new AOLOQSTKategorie() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTKategorie_Sondervereinbarung},
				new AOLOQSTKategorie() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTKategorie_VRHonorarWohnsitzAusland},
				new AOLOQSTKategorie() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTKategorie_GeldwertLeistungWohnsitzAusland},
			};
		}
	}
}
