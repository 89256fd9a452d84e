/*
 * Supplies the two rate-determination entries, AutoTarifTabelle (ID 1) and ManuelleErfassung (ID
 * 2). The converter relies on these IDs matching their one-based positions.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOQSTSatzErmittlungsTyp
    {
        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

		public static List<AOLOQSTSatzErmittlungsTyp> GetListQSTSatzErmittlungsTyp()
		{
			return new List<AOLOQSTSatzErmittlungsTyp>()
			{
				new AOLOQSTSatzErmittlungsTyp() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSatzErmittlungsTyp_AutoTarifTabelle},
				new AOLOQSTSatzErmittlungsTyp() { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTSatzErmittlungsTyp_ManuelleErfassung},

			};
		}
	}
}
