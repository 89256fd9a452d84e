/*
 * Supplies the two calculation-model entries, pairing IDs 10 and 20 with localized labels. The
 * matching code-to-string converter looks entries up by ID, not by position, so the gap between
 * the numbers does no harm.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTBerechnugsmodellTyp
    {
		public int ID { get; set; }
		public string? Bezeichnung { get; set; }

		public static List<AOLOQSTBerechnugsmodellTyp> GetListQSTBerechnungsmodellTyp()
		{
			return new List<AOLOQSTBerechnugsmodellTyp>
			{
				new AOLOQSTBerechnugsmodellTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTBerechnungsmodelTyp_Monat},
				new AOLOQSTBerechnugsmodellTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTBerechnungsmodelTyp_Jahr},

			};
		}
	}
}
