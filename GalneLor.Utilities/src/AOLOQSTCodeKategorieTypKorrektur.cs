/*
 * Lists the code-category choices used for corrections, with IDs 1 to 4 and localized labels.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTCodeKategorieTypKorrektur
    {
		public int ID { get; set; }
		public string? Bezeichnung { get; set;}

		public static List<AOLOQSTCodeKategorieTypKorrektur> GetListQSTCodeKategorieTyp()
		{
			// Entries are in display order, not ID order: ManuelleErfassung (ID 4) sits second. A
			// positional lookup would therefore pick the wrong label, which is why the Korrektur
			// converter matches by ID.
			return new List<AOLOQSTCodeKategorieTypKorrektur>
			{
				new AOLOQSTCodeKategorieTypKorrektur() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_Code_Tariftabelle},
				new AOLOQSTCodeKategorieTypKorrektur() { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_Code_ManuelleErfassung},
				new AOLOQSTCodeKategorieTypKorrektur() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_VordefinierteKategorie},
				new AOLOQSTCodeKategorieTypKorrektur() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_OffeneKategorie},

			};
		}
	}
}
