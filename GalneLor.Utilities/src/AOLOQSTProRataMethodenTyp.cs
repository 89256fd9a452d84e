/*
 * Supplies the three pro-rata methods Fix30Ohne31, Fix30Mit31 and EffektiveKalenderTage, with IDs
 * 1 to 3 in list order and localized labels. The converter reads them by position, so IDs and
 * order must stay aligned.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTProRataMethodenTyp
    {
		public int ID { get; set; }
		public string?  Bezeichnung { get; set; }

		public static List<AOLOQSTProRataMethodenTyp> GetListQSTProRataMethodenTyp()
		{
			return new List<AOLOQSTProRataMethodenTyp>
			{
				new AOLOQSTProRataMethodenTyp() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTProRataMethodenTyp_Fix30Ohne31},
				new AOLOQSTProRataMethodenTyp() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTProRataMethodenTyp_Fix30Mit31},
				new AOLOQSTProRataMethodenTyp() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTProRataMethodenTyp_EffektiveKalenderTage},
			};
		}
	}
}
