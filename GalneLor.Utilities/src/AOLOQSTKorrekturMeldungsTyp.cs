/*
 * Supplies the two correction message types, IDs 10 and 20 with localized labels. The converter
 * for this type matches by ID.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturMeldungsTyp
    {
		public int ID { get; set; }
		public string? Bezeichnung { get; set; }

		public static List<AOLOQSTKorrekturMeldungsTyp> GetListQSTKorrekturMeldungsTyp()
		{
			return new List<AOLOQSTKorrekturMeldungsTyp>
			{
				new AOLOQSTKorrekturMeldungsTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Korrektur_Meldungstyp_Korrekturmeldung},
				new AOLOQSTKorrekturMeldungsTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Korrektur_Meldungstyp_Bestaetigung},

			};
		}
	}
}
