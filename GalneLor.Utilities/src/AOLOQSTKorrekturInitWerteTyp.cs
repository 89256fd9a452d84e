/*
 * Supplies the two initial-value sources for corrections, IDs 10 and 20 with localized labels. The
 * matching converter finds them by ID, so the gap between the numbers is harmless.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturInitWerteTyp
    {
		public int ID { get; set; }
		public string? Bezeichnung { get; set; }

		public static List<AOLOQSTKorrekturInitWerteTyp> GetListQSTKorrekturInitWerteTyp()
		{
			return new List<AOLOQSTKorrekturInitWerteTyp>
			{
				new AOLOQSTKorrekturInitWerteTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Korrektur_Init_Werte_QSTAngabe},
				new AOLOQSTKorrekturInitWerteTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Korrektur_Init_Werte_ManuelleErfassung},

			};
		}
	}
}
