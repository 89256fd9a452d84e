/*
 * Holds one KTG insurance solution: a code, a description, the wage range from LohnAb to
 * HoechstlohnBis, and separate rates for men and women. GetDatenVersicherungloesungKTG maps it
 * from one detail record. A null detail returns the constructor defaults of empty strings and
 * zeros; an exception is logged and returns the fields copied so far.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	public class KTGVersicherungsloesung
	{
		public KTGVersicherungsloesung()
		{
			KTGCode = string.Empty;
			LohnAb = 0m;
			HoechstlohnBis = 0m;
			BeitragMaenner = 0.0;
			BeitragFrauen = 0.0;
			Bezeichnung = string.Empty;
		}

		#region Eigenschaften
		public string KTGCode { get; set; }
		public decimal? LohnAb { get; set; }
		public decimal? HoechstlohnBis { get; set; }
		/// <summary>
		/// Filled from AMAVEDBeitragANMann and AMAVEDBeitragANFrau, the AN rates of the record.
		/// These values replace the constructor's 0.0 unchanged, null included where the source
		/// allows it.
		/// </summary>
		public double? BeitragMaenner { get; set; }
		public double? BeitragFrauen { get; set; }
		public string Bezeichnung { get; set; }
		#endregion Eigenschaften

		public static KTGVersicherungsloesung GetDatenVersicherungloesungKTG(AMAMOLOVersicherungDetail? pVersicherungDetail)
		{
			KTGVersicherungsloesung itemKTG = new();
			try
			{
				if (pVersicherungDetail != null)
				{
					itemKTG.KTGCode = pVersicherungDetail.AMAVEDCode;
					itemKTG.Bezeichnung = pVersicherungDetail.AMAVEDBeschreibung;
					itemKTG.LohnAb = pVersicherungDetail.AMAVEDLohnAb;
					itemKTG.HoechstlohnBis = pVersicherungDetail.AMAVEDLohnBis;
					itemKTG.BeitragMaenner = pVersicherungDetail.AMAVEDBeitragANMann;
					itemKTG.BeitragFrauen = pVersicherungDetail.AMAVEDBeitragANFrau;
				}
			}
			catch (System.Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return itemKTG;
		}
	}
}
