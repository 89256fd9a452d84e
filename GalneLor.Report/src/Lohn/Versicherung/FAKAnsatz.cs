/*
 * Holds one canton's FAK rates: the employer and employee contributions, plus two age bands each
 * for Kizu and Auzu with an amount, where band 1 also has an Erste_X_Kinder count.
 * GetDatenVersicherungFAKAnsatz copies these from one record; a null record returns the
 * constructor defaults, an empty canton code and zeros. Only the two contribution rates and the
 * two type flags get a fallback for missing values (0.0 and false). The age bands, amounts and
 * counts take the record value as it is, null included.
 */
using System.Diagnostics;

using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	public class FAKAnsatz
	{
		public FAKAnsatz()
		{
			this.Kantonskuerzel = string.Empty;
			this.BeitragAG = 0.0;
			this.BeitragAN = 0.0;
			this.KizuTyp = false;
			this.Kizu1AlterVon = 0;
			this.Kizu1AlterBis = 0;
			this.Kizu1Ansatz = 0m;
			this.Kizu1_Erste_X_Kinder = 0;
			this.Kizu2AlterVon = 0;
			this.Kizu2AlterBis = 0;
			this.Kizu2Ansatz = 0m;
			this.AuzuTyp = false;
			this.Auzu1AlterVon = 0;
			this.Auzu1AlterBis = 0;
			this.Auzu1Ansatz = 0m;
			this.Auzu1_Erste_X_Kinder = 0;
			this.Auzu2AlterVon = 0;
			this.Auzu2AlterBis = 0;
			this.Auzu2Ansatz = 0m;
		}

		#region Versicherung Details

		#region Eigenschaften
		public string Kantonskuerzel { get; set; }
		public double? BeitragAG { get; set; }
		public double? BeitragAN { get; set; }
		/// <summary>
		/// Not set in the constructor, so it starts as false by language default. The mapping
		/// assigns it without ??, so the record field is a plain bool.
		/// </summary>
		public bool BeitragANAktiv { get; set; }
		/// <summary>
		/// True only when AMAVEFKinderZulageAnzahlAktiv is true; a missing value counts as false.
		/// AuzuTyp follows the same rule with the Ausbildungs field.
		/// </summary>
		public bool KizuTyp { get; set; }
		public int? Kizu1AlterVon { get; set; }
		public int? Kizu1AlterBis { get; set; }
		public decimal? Kizu1Ansatz { get; set; }
		/// <summary>
		/// Filled from AMAVEFKinderZulage1AnzahlBis; only band 1 carries such a count, and band 2
		/// has none.
		/// </summary>
		public int? Kizu1_Erste_X_Kinder { get; set; }
		public int? Kizu2AlterVon { get; set; }
		public int? Kizu2AlterBis { get; set; }
		public decimal? Kizu2Ansatz { get; set; }
		public bool AuzuTyp { get; set; }
		public int? Auzu1AlterVon { get; set; }
		public int? Auzu1AlterBis { get; set; }
		public decimal? Auzu1Ansatz { get; set; }
		public int? Auzu1_Erste_X_Kinder { get; set; }
		public int? Auzu2AlterVon { get; set; }
		public int? Auzu2AlterBis { get; set; }
		public decimal? Auzu2Ansatz { get; set; }
		#endregion Eigenschaften

		public static FAKAnsatz GetDatenVersicherungFAKAnsatz(AMAMOLOVersicherungFAKAnsatz? pVersicherungFAKAnsatz)
		{
			FAKAnsatz itemFakAnsatz = new();
			try
			{
				if (pVersicherungFAKAnsatz != null)
				{
					itemFakAnsatz.Kantonskuerzel = pVersicherungFAKAnsatz.AMAFAKantonCD;
					// ?? 0.0 makes a missing rate read as zero instead of null; for example, a
					// record with no employee rate shows BeitragAN as 0.0.
					itemFakAnsatz.BeitragAG = pVersicherungFAKAnsatz.AMAVEFBeitragAG ?? 0.0;
					itemFakAnsatz.BeitragAN = pVersicherungFAKAnsatz.AMAVEFBeitragAN ?? 0.0;
					itemFakAnsatz.BeitragANAktiv = pVersicherungFAKAnsatz.AMAVEFBeitragANAktiv;
					itemFakAnsatz.KizuTyp = pVersicherungFAKAnsatz.AMAVEFKinderZulageAnzahlAktiv ?? false;
					itemFakAnsatz.Kizu1AlterVon = pVersicherungFAKAnsatz.AMAVEFKinderZulage1AlterVon;
					itemFakAnsatz.Kizu1AlterBis = pVersicherungFAKAnsatz.AMAVEFKinderZulage1AlterBis;
					itemFakAnsatz.Kizu1Ansatz = pVersicherungFAKAnsatz.AMAVEFKinderZulage1Betrag;
					itemFakAnsatz.Kizu1_Erste_X_Kinder = pVersicherungFAKAnsatz.AMAVEFKinderZulage1AnzahlBis;
					itemFakAnsatz.Kizu2AlterVon = pVersicherungFAKAnsatz.AMAVEFKinderZulage2AlterVon;
					itemFakAnsatz.Kizu2AlterBis = pVersicherungFAKAnsatz.AMAVEFKinderZulage2AlterBis;
					itemFakAnsatz.Kizu2Ansatz = pVersicherungFAKAnsatz.AMAVEFKinderZulage2Betrag;
					itemFakAnsatz.AuzuTyp = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnzahlAktiv ?? false;
					itemFakAnsatz.Auzu1AlterVon = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage1AlterVon;
					itemFakAnsatz.Auzu1AlterBis = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage1AlterBis;
					itemFakAnsatz.Auzu1Ansatz = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage1Betrag;
					itemFakAnsatz.Auzu1_Erste_X_Kinder = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage1AnzahlBis;
					itemFakAnsatz.Auzu2AlterVon = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage2AlterVon;
					itemFakAnsatz.Auzu2AlterBis = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage2AlterBis;
					itemFakAnsatz.Auzu2Ansatz = pVersicherungFAKAnsatz.AMAVEFAusbildungsZulage2Betrag;
				}
			}
			catch (System.Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return itemFakAnsatz;
		}
		#endregion Versicherung Details
	}
}
