/*
 * Defines the two states Eingehalten (ID 1) and NichtEingehalten (ID 2) as ID and label pairs, in
 * the order that the position-based converter expects.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLORz52Eingehalten
    {
        public AOLORz52Eingehalten()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new two-entry list per call, with the labels read from the resources at that
        /// time.
        /// </summary>
        public static List<AOLORz52Eingehalten> GetListRz52Eingehalten()
        {
            return new List<AOLORz52Eingehalten>()
            {
                new AOLORz52Eingehalten { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Rz52Eingehalten_Eingehalten },
                new AOLORz52Eingehalten { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Rz52Eingehalten_NichtEingehalten },
            };
        }
    }
}
