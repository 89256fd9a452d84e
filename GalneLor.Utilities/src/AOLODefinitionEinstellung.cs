/*
 * Defines the two ways of defining an employment condition, Unternehmen with ID 1 and Individuell
 * with ID 2, with localized labels. The static property reruns the list builder on every read and
 * picks ID 1, so each read returns a new instance rather than a shared one.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLODefinitionEinstellung
    {
        public AOLODefinitionEinstellung()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>The conditions of Rz 52 as the company defines them (ID 1, the value a new employee starts with).</summary>
        public static AOLODefinitionEinstellung EinstellungNachRz_52_ESTA => GetListDefinitionEinstellung().Find(f => f.ID == 1);

        /// <summary>
        /// Returns a new list on each call. The order ID 1, ID 2 is what the converter's position
        /// lookup relies on.
        /// </summary>
        public static List<AOLODefinitionEinstellung> GetListDefinitionEinstellung()
        {
            return new List<AOLODefinitionEinstellung>()
            {
                new AOLODefinitionEinstellung { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_DefintionEinstellung_Unternehmen },
                new AOLODefinitionEinstellung { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_DefintionEinstellung_Individuell },
            };
        }
    }
}
