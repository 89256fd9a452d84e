/*
 * Builds report rows for the KTG insurance records of one payroll year, each with its insurance
 * solutions. GetDatenVersicherungKTG loads the records of kind KTG through SelectAllReport and
 * copies the insurer, customer and contract numbers and the address. It maps every
 * AMAMOListVersicherungDetail entry through
 * KTGVersicherungsloesung.GetDatenVersicherungloesungKTG. The flow matches the BVG mapping without
 * Buchungskreis; exceptions are logged and the partial list is returned.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	#region KTG
	public class KTG
	{
		public KTG()
		{
			this.VersichererNr = string.Empty;
			this.Adresse = new VersicherungsAdresse();
			this.KundenNr = string.Empty;
			this.VertragsNr = string.Empty;
			this.ListeVersicherungsloesung = new List<KTGVersicherungsloesung>();
		}

		#region Versicherung Details

		#region Eigenschaften
		public string VersichererNr { get; set; }
		public VersicherungsAdresse Adresse { get; set; }
		public string KundenNr { get; set; }
		public string VertragsNr { get; set; }
		public List<KTGVersicherungsloesung> ListeVersicherungsloesung { get; set; }
		#endregion Eigenschaften

		public static List<KTG> GetDatenVersicherungKTG(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
		{
			List<KTG> listVersicherung = new();
			try
			{
				// A year of 0 or less skips the query and returns an empty list.
				if (pJahr > 0)
				{
					List<AMAMOLOVersicherung> listDBVersicherung = new(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG));
					foreach (AMAMOLOVersicherung itemDB in listDBVersicherung)
					{
						KTG itemKTG = new()
						{
							VersichererNr = itemDB.AMAVEVersichererNr,
							Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, itemDB, false),
							KundenNr = itemDB.AMAVEKundenNr,
							VertragsNr = itemDB.AMAVEVertragsNr
						};
						// A null detail list leaves ListeVersicherungsloesung empty, and the KTG
						// row is still added.
						if (itemDB.AMAMOListVersicherungDetail != null)
						{
							foreach (AMAMOLOVersicherungDetail itemDBDetail in itemDB.AMAMOListVersicherungDetail)
							{
								KTGVersicherungsloesung itemKTGVLoes = new();
								itemKTGVLoes = KTGVersicherungsloesung.GetDatenVersicherungloesungKTG(itemDBDetail);
								itemKTG.ListeVersicherungsloesung.Add(itemKTGVLoes);
							}
						}
						listVersicherung.Add(itemKTG);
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
	#endregion KTG
}
