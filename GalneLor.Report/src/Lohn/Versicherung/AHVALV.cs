/*
 * Builds report rows for the AHV/ALV insurance records of one payroll year.
 * GetDatenVersicherungAHVALV asks AMADBLOVersicherung.SelectAllReport for the records of kind
 * AHVALV for the given context and year. For each record it copies the numbers, age limits,
 * contribution rates and wage ceilings into a new AHVALV and loads its address through
 * VersicherungsAdresse.GetDatenVersicherungsAdresse. The constructor gives all 21 properties an
 * empty string, a new address, zero or false. Any exception is logged and the rows built up to
 * that point are returned.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	public class AHVALV
	{
		public AHVALV()
		{
			this.AusgleichskassenNr = string.Empty;
			this.Adresse = new VersicherungsAdresse();
			this.MitgliedNr = string.Empty;
			this.SubNr = string.Empty;
			this.BeginnBeitragspflichtFrau = 0;
			this.BeginnBeitragspflichtMann = 0;
			this.BeginnRentenalterFrau = 0;
			this.BeginnRentenalterMann = 0;
			this.AHVBeitraegeAN = 0.0;
			this.AHVBeitraegeAG = 0.0;
			this.AHVFreibetragAltersrentnerProJahr = 0m;
			this.ALVBeitraegeAN = 0.0;
			this.ALVBeitraegeAG = 0.0;
			this.ALVHoechstlohnProJahrVon = 0m;
			this.ALVHoechstlohnProJahrBis = 0m;
			this.ALVZImEinsatz = false;
			this.ALVZObergrenzeImEinsatz = false;
			this.ALVZBeitraegeAN = 0.0;
			this.ALVZBeitraegeAG = 0.0;
			this.ALVZHoechstlohnProJahrVon = 0m;
			this.ALVZHoechstlohnProJahrBis = 0m;
		}

		#region Versicherung Details

		#region Eigenschaften
		public string AusgleichskassenNr { get; set; }
		public VersicherungsAdresse Adresse { get; set; }
		public string MitgliedNr { get; set; }
		public string SubNr { get; set; }
		/// <summary>
		/// The Frau and Mann pairs are filled from AMAVEAHVFrauAlterAb/AlterBis and
		/// AMAVEAHVMannAlterAb/AlterBis; the constructor's 0 remains only on an instance built
		/// without the mapping.
		/// </summary>
		public int BeginnBeitragspflichtFrau { get; set; }
		public int BeginnBeitragspflichtMann { get; set; }
		public int BeginnRentenalterFrau { get; set; }
		public int BeginnRentenalterMann { get; set; }
		/// <summary>
		/// The mapping assigns these rates and ceilings straight from the record, replacing the
		/// constructor's zero with whatever the record holds, null included where the source allows
		/// it.
		/// </summary>
		public double? AHVBeitraegeAN { get; set; }
		public double? AHVBeitraegeAG { get; set; }
		public decimal? AHVFreibetragAltersrentnerProJahr { get; set; }
		public double? ALVBeitraegeAN { get; set; }
		public double? ALVBeitraegeAG { get; set; }
		public decimal? ALVHoechstlohnProJahrVon { get; set; }
		public decimal? ALVHoechstlohnProJahrBis { get; set; }
		/// <summary>
		/// Unlike the rate properties, these two flags cannot end up null: the mapping turns a
		/// missing database value into false with ??.
		/// </summary>
		public bool ALVZImEinsatz { get; set; }
		public bool ALVZObergrenzeImEinsatz { get; set; }
		public double? ALVZBeitraegeAN { get; set; }
		public double? ALVZBeitraegeAG { get; set; }
		public decimal? ALVZHoechstlohnProJahrVon { get; set; }
		public decimal? ALVZHoechstlohnProJahrBis { get; set; }
		#endregion Eigenschaften

		/// <summary>
		/// Returns one AHVALV per record of kind AHVALV for pJahr. A year of 0 or below skips the
		/// query and yields an empty list. A failure shows only in the log, because the exception
		/// is caught and the list filled so far is returned.
		/// </summary>
		public static List<AHVALV> GetDatenVersicherungAHVALV(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
		{
			List<AHVALV> listVersicherung = new();
			try
			{
				if (pJahr > 0)
				{
					List<AMAMOLOVersicherung> listDBVersicherung = new(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV));
					foreach (AMAMOLOVersicherung itemDB in listDBVersicherung)
					{
						// Each record triggers its own address lookup, with false as the third
						// argument, in the same way as the other insurance kinds.
						AHVALV itemAHVALV = new()
						{
							AusgleichskassenNr = itemDB.AMAVEVersichererNr,
							Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, itemDB, false),
							MitgliedNr = itemDB.AMAVEMitgliedNr,
							SubNr = itemDB.AMAVESubNr,
							BeginnBeitragspflichtMann = itemDB.AMAVEAHVMannAlterAb,
							BeginnRentenalterMann = itemDB.AMAVEAHVMannAlterBis,
							BeginnBeitragspflichtFrau = itemDB.AMAVEAHVFrauAlterAb,
							BeginnRentenalterFrau = itemDB.AMAVEAHVFrauAlterBis,
							AHVBeitraegeAG = itemDB.AMAVEAHVBeitragAG,
							AHVBeitraegeAN = itemDB.AMAVEAHVBeitragAN,
							AHVFreibetragAltersrentnerProJahr = itemDB.AMAVEAHVFreiBetragProJahr,
							ALVBeitraegeAG = itemDB.AMAVEALVBeitragAG,
							ALVBeitraegeAN = itemDB.AMAVEALVBeitragAN,
							ALVHoechstlohnProJahrVon = itemDB.AMAVEALVHoechstLohnVonProJahr,
							ALVHoechstlohnProJahrBis = itemDB.AMAVEALVHoechstLohnBisProJahr,
							ALVZImEinsatz = itemDB.AMAVEALVZBeitragAktiv ?? false,
							ALVZObergrenzeImEinsatz = itemDB.AMAVEALVZObergrenzeAktiv ?? false,
							ALVZBeitraegeAG = itemDB.AMAVEALVZBeitragAG,
							ALVZBeitraegeAN = itemDB.AMAVEALVZBeitragAN,
							ALVZHoechstlohnProJahrVon = itemDB.AMAVEALVZHoechstLohnVonProJahr,
							ALVZHoechstlohnProJahrBis = itemDB.AMAVEALVZHoechstLohnBisProJahr
						};
						listVersicherung.Add(itemAHVALV);
					}
				}
			}
			catch (System.Exception ex)
			{
				// GetBaseException logs the innermost exception, so an error wrapped by the data
				// layer is written with its root cause.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return listVersicherung;
		}

		#endregion Versicherung Details
	}
}
