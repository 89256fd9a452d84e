/*
 * Defines the five levels of professional position as ID and label pairs. The IDs run from 1 to 5
 * in list order, from OberesKader to OhneKaderFunktion. The matching converter maps codes by list
 * position, so the order must match the IDs.
 */
using System.Collections.Generic;


namespace GalneLor.Utilities
{
    public class AOLOBeruflicheStellung
    {
        public AOLOBeruflicheStellung()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on every call, with each label read from the resource class at that
        /// time.
        /// </summary>
        public static List<AOLOBeruflicheStellung> GetListBeruflicheStellung()
        {
            return new List<AOLOBeruflicheStellung>()
            {
                new AOLOBeruflicheStellung { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BeruflicheStellung_OberesKader },
                new AOLOBeruflicheStellung { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BeruflicheStellung_MittleresKader },
                new AOLOBeruflicheStellung { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BeruflicheStellung_UnteresKader },
                new AOLOBeruflicheStellung { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BeruflicheStellung_UnterstesKader },
                new AOLOBeruflicheStellung { ID = 5, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BeruflicheStellung_OhneKaderFunktion },
            };
        }
    }
}
