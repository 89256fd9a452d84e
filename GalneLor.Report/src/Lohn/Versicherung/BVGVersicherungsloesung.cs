/*
 * Holds the code and description of one BVG insurance solution, mapped from a single detail record
 * by GetDatenVersicherungloesungBVG. A null detail yields an instance with both strings empty. A
 * failure is logged and returns whatever was copied before it.
 */
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Versicherung
{
	#region BVGVersicherungsloesung
	public class BVGVersicherungsloesung
	{
		public BVGVersicherungsloesung()
		{
			this.BVGCode = string.Empty;
			this.Bezeichnung = string.Empty;
		}

		#region Versicherung Details

		#region Eigenschaften
		public string BVGCode { get; set; }
		public string Bezeichnung { get; set; }
		#endregion Eigenschaften

		public static BVGVersicherungsloesung GetDatenVersicherungloesungBVG(AMAMOLOVersicherungDetail? pVersicherungDetail)
		{
			BVGVersicherungsloesung itemBVG = new();
			try
			{
				if (pVersicherungDetail != null)
				{
					itemBVG.BVGCode = pVersicherungDetail.AMAVEDCode;
					itemBVG.Bezeichnung = pVersicherungDetail.AMAVEDBeschreibung;
				}
			}
			catch (System.Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return itemBVG;
		}
		#endregion Versicherung Details
	}
	#endregion BVGVersicherungsloesung
}
