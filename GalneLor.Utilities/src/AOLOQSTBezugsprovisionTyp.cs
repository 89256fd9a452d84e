/*
 * Supplies the two provision-type entries, IDs 1 and 2 with localized labels. Their IDs must stay
 * equal to their one-based positions, because the converter picks an entry at position ID - 1.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTBezugsprovisionTyp
    {
        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

		public static List<AOLOQSTBezugsprovisionTyp> GetListQSTBezugsprovisionTyp()
		{
			return new List<AOLOQSTBezugsprovisionTyp>()
			{
				new AOLOQSTBezugsprovisionTyp() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTBezugsprovisionTyp_Elektronisch},
				new AOLOQSTBezugsprovisionTyp() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTBezugsprovisionTyp_Papier},

			};
		}
	}
}
