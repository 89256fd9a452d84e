/*
 * Groups the insurance rows of all six kinds for a report, one list per kind. The constructor
 * starts each list empty, so any kind can be enumerated even when nothing was added for it; none
 * of the lists is filled here.
 */
namespace GalneLor.Report.Lohn.Versicherung
{
	public class Sozialversicherungsanstalt
	{
		public Sozialversicherungsanstalt()
		{
			ListeAusgleichskasse = new List<AHVALV>();
			ListeFAK = new List<FAK>();
			ListeUVG = new List<UVG>();
			ListeUVGZ = new List<UVGZ>();
			ListeKTG = new List<KTG>();
			ListeBVG = new List<BVG>();
		}

		#region Versicherung Details

		#region Eigenschaften
		public List<AHVALV> ListeAusgleichskasse { get; set; }
		public List<FAK> ListeFAK { get; set; }
		public List<UVG> ListeUVG { get; set; }
		public List<UVGZ> ListeUVGZ { get; set; }
		public List<KTG> ListeKTG { get; set; }
		public List<BVG> ListeBVG { get; set; }
		#endregion Eigenschaften

		#endregion Versicherung Details
	}
}
