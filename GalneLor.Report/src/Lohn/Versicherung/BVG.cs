/*
 * Builds report rows for the BVG insurance records of one payroll year, each with its list of
 * insurance solutions. GetDatenVersicherungBVG loads the records of kind BVG through
 * SelectAllReport and copies the insurer, customer, contract and Buchungskreis values plus the
 * address. It turns each entry of AMAMOListVersicherungDetail into a BVGVersicherungsloesung.
 * Exceptions are logged and the list built so far is returned.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	#region BVG
	public class BVG
	{
		public BVG()
		{
			this.VersichererNr = string.Empty;
			this.Adresse = new VersicherungsAdresse();
			this.KundenNr = string.Empty;
			this.VertragsNr = string.Empty;
			this.Buchungskreis = string.Empty;
			// Because the list starts out empty, the mapping can add solutions right away, and a
			// record without details gives an empty list rather than null.
			this.ListeVersicherungsloesung = new List<BVGVersicherungsloesung>();
		}

		#region Versicherung Details

		#region Eigenschaften
		public string VersichererNr { get; set; }
		public VersicherungsAdresse Adresse { get; set; }
		public string KundenNr { get; set; }
		public string VertragsNr { get; set; }
		public string Buchungskreis { get; set; }
		public List<BVGVersicherungsloesung> ListeVersicherungsloesung { get; set; }
		#endregion Eigenschaften

		public static List<BVG> GetDatenVersicherungBVG(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
		{
			List<BVG> listVersicherung = new();
			try
			{
				// A year of 0 or less returns an empty list without querying.
				if (pJahr > 0)
				{
					List<AMAMOLOVersicherung> listDBVersicherung = new(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG));
					foreach (AMAMOLOVersicherung itemDB in listDBVersicherung)
					{
						BVG itemBVGList = new()
						{
							VersichererNr = itemDB.AMAVEVersichererNr,
							Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, itemDB, false),
							KundenNr = itemDB.AMAVEKundenNr,
							VertragsNr = itemDB.AMAVEVertragsNr,
							Buchungskreis = itemDB.AMAVEBuchungskreis
						};

						// A null detail list is handled like an empty one: the BVG row is still
						// added, just without solutions.
						if (itemDB.AMAMOListVersicherungDetail != null)
						{
							foreach (AMAMOLOVersicherungDetail itemDBDetail in itemDB.AMAMOListVersicherungDetail)
							{
								BVGVersicherungsloesung itemBVG = new();
								itemBVG = BVGVersicherungsloesung.GetDatenVersicherungloesungBVG(itemDBDetail);
								itemBVGList.ListeVersicherungsloesung.Add(itemBVG);
							}
						}
						listVersicherung.Add(itemBVGList);
					}
				}
			}
			catch (System.Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return listVersicherung;
		}

		#endregion Versicherung Details
	}
	#endregion BVG
}
