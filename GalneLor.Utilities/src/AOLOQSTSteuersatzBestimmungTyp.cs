/*
 * Builds the grouped choice list for how a QST rate is determined. Each entry carries its own ID
 * (100, 110, 200 to 220, 300, 400) plus the code-category ID and, for predefined entries, the
 * predefined-category ID it stands for, so picking one entry sets both. Separator entries with
 * null IDs and empty labels split the list into groups. Two flags drop the manual-code entry and
 * the final no-deduction group.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTSteuersatzBestimmungTyp
    {
		/// <summary>
		/// Nullable because separators carry no ID; an ID search with an int never matches them.
		/// </summary>
		public int? ID { get; set; }
		public string? Bezeichnung { get; set; }
		/// <summary>
		/// The code-category this choice maps to: 1 tariff table, 4 manual, 2 predefined and 3
		/// open, as in AOLOQSTCodeKategorieTypKorrektur, plus 10 for the no-deduction entry.
		/// </summary>
		public int? QSTCodeKategorieID { get; set; }
		/// <summary>
		/// Set only for the three predefined entries, with values 1 to 3, the same IDs
		/// AOLOQSTKategorie uses.
		/// </summary>
		public int? QSTVordefiniertKategorieID { get; set; }
		/// <summary>
		/// True only for divider rows, which also have a null ID and an empty label.
		/// </summary>
		public bool IsSeparator { get; set; }

		//Kombination QSTCodeKategorieID/QSTVordefiniertKategorieID
		//Code (Tariftabelle) - keine Vordefinierte Kategorie
		//-> ID           = 1
		//-> Vordef. Kat. = null


		public static List<AOLOQSTSteuersatzBestimmungTyp> GetListQSTSteuersatzBestimmungTyp(bool pInklCodeManuell = true, bool pInklOhneQSTAbzug = true)
		{
			// With both flags true the result has 10 items: 100, 110, separator, 200, 210, 220,
			// separator, 300, separator, 400. With both flags false it has 7.
			List<AOLOQSTSteuersatzBestimmungTyp> LQSLSteuersatzBestimmungAlle = new List<AOLOQSTSteuersatzBestimmungTyp>();

			AOLOQSTSteuersatzBestimmungTyp mAUTO = new AOLOQSTSteuersatzBestimmungTyp { ID = 100, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Code_Auto, QSTCodeKategorieID = 1, QSTVordefiniertKategorieID = null, IsSeparator = false };  //Code - Tariftabelle
			LQSLSteuersatzBestimmungAlle.Add(mAUTO);

			if (pInklCodeManuell)
			{
				AOLOQSTSteuersatzBestimmungTyp mMANU = new AOLOQSTSteuersatzBestimmungTyp { ID = 110, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Code_Manuell, QSTCodeKategorieID = 4, QSTVordefiniertKategorieID = null, IsSeparator = false }; //Code - Manuell
				LQSLSteuersatzBestimmungAlle.Add(mMANU);
			}

			// One separator object is created and added up to three times, so the same instance
			// sits at several positions. Changing a property on one of them changes them all.
			AOLOQSTSteuersatzBestimmungTyp mSEP = new AOLOQSTSteuersatzBestimmungTyp { ID = null, Bezeichnung = string.Empty, QSTCodeKategorieID = null, QSTVordefiniertKategorieID = null, IsSeparator = true };
			LQSLSteuersatzBestimmungAlle.Add(mSEP);

			AOLOQSTSteuersatzBestimmungTyp mSAL = new AOLOQSTSteuersatzBestimmungTyp { ID = 200, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Sondervereinbarung, QSTCodeKategorieID = 2, QSTVordefiniertKategorieID = 1, IsSeparator = false };   //Vordefiniert - Sonderverinbarung
			LQSLSteuersatzBestimmungAlle.Add(mSAL);

			AOLOQSTSteuersatzBestimmungTyp mVOA = new AOLOQSTSteuersatzBestimmungTyp { ID = 210, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_VRHonorar, QSTCodeKategorieID = 2, QSTVordefiniertKategorieID = 2, IsSeparator = false };   //Vordefiniert - VR-Honorar
			LQSLSteuersatzBestimmungAlle.Add(mVOA);

			AOLOQSTSteuersatzBestimmungTyp mVDB = new AOLOQSTSteuersatzBestimmungTyp { ID = 220, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Beteiligungen, QSTCodeKategorieID = 2, QSTVordefiniertKategorieID = 3, IsSeparator = false };   //Vordefiniert - VD-Beteiligungen
			LQSLSteuersatzBestimmungAlle.Add(mVDB);

			LQSLSteuersatzBestimmungAlle.Add(mSEP);

			AOLOQSTSteuersatzBestimmungTyp mOFS = new AOLOQSTSteuersatzBestimmungTyp { ID = 300, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_Offene_Kategorie, QSTCodeKategorieID = 3, QSTVordefiniertKategorieID = null, IsSeparator = false };
			LQSLSteuersatzBestimmungAlle.Add(mOFS);

			// The no-deduction entry brings its own leading separator. With the flag false, the
			// list ends on the open category with no trailing divider.
			if (pInklOhneQSTAbzug)
			{
				LQSLSteuersatzBestimmungAlle.Add(mSEP);
				AOLOQSTSteuersatzBestimmungTyp mOQA = new AOLOQSTSteuersatzBestimmungTyp { ID = 400, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSteuersatzBestimmungTyp_OhneQSTAbzug, QSTCodeKategorieID = 10, QSTVordefiniertKategorieID = null, IsSeparator = false };
				LQSLSteuersatzBestimmungAlle.Add(mOQA);
			}

			return LQSLSteuersatzBestimmungAlle;
		}

	}
}
