/*
 * Builds report rows for the FAK records of one payroll year, each with its list of canton rates.
 * GetDatenVersicherungFAK loads the records of kind FAK through SelectAllReport and copies the
 * numbers, the address and the pro-rata flag. It maps every entry of
 * AMAMOListVersicherungFAKAnsatz through FAKAnsatz.GetDatenVersicherungFAKAnsatz into
 * ListeAbzurechnendeKantone. Exceptions are logged and the partial list is returned.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	public class FAK
	{
		public FAK()
		{
			this.Nummer = string.Empty;
			this.Adresse = new VersicherungsAdresse();
			this.MitgliedNr = string.Empty;
			this.SubNr = string.Empty;
			this.ZulagenProRataBerechnen = false;
			this.ListeAbzurechnendeKantone = new List<FAKAnsatz>();
		}

		#region Versicherung Details

		#region Eigenschaften
		public string Nummer { get; set; }
		public VersicherungsAdresse Adresse { get; set; }
		public string MitgliedNr { get; set; }
		public string SubNr { get; set; }
		/// <summary>
		/// Starts as false, but the mapping overwrites it with the record value without a ??
		/// fallback, so after mapping it holds whatever the record provides.
		/// </summary>
		public bool? ZulagenProRataBerechnen { get; set; }
		public List<FAKAnsatz> ListeAbzurechnendeKantone { get; set; }
		#endregion Eigenschaften

		public static List<FAK> GetDatenVersicherungFAK(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
		{
			List<FAK> listVersicherung = new();
			try
			{
				// Years of 0 or below give an empty list without a query.
				if (pJahr > 0)
				{
					List<AMAMOLOVersicherung> listDBVersicherung = new(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK));
					foreach (AMAMOLOVersicherung itemDB in listDBVersicherung)
					{
						FAK itemFak = new()
						{
							Nummer = itemDB.AMAVEVersichererNr,
							Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, itemDB, false),
							MitgliedNr = itemDB.AMAVEMitgliedNr,
							SubNr = itemDB.AMAVESubNr,
							ZulagenProRataBerechnen = itemDB.AMAVEFAKZulageProRataBerechnen
						};

						// A record without FAKAnsatz entries is still added, with an empty canton
						// list.
						if (itemDB.AMAMOListVersicherungFAKAnsatz != null)
						{
							foreach (AMAMOLOVersicherungFAKAnsatz itemDBDetail in itemDB.AMAMOListVersicherungFAKAnsatz)
							{
								FAKAnsatz itemFakAnsatz = new();
								itemFakAnsatz = FAKAnsatz.GetDatenVersicherungFAKAnsatz(itemDBDetail);
								itemFak.ListeAbzurechnendeKantone.Add(itemFakAnsatz);
							}
						}
						listVersicherung.Add(itemFak);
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
}
