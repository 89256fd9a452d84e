/*
 * Supplies two fixed entries, IDs 10 and 20, each with a resource text. GetListDatensicherungsTyp
 * builds a new list of new objects on every call.
 */
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOALDatensicherungsZielTyp
    {
        public AOALDatensicherungsZielTyp()
        {

        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }
        /// <summary>
        /// Each call returns its own list, so a caller that changes it does not affect other
        /// callers.
        /// </summary>
        public static List<AOALDatensicherungsZielTyp> GetListDatensicherungsTyp()
        {
            return new List<AOALDatensicherungsZielTyp>
            {
                new AOALDatensicherungsZielTyp{ ID = 10, Bezeichnung = AOResource.COM_DatensicherungsZielTyp_Laufwerk },
                new AOALDatensicherungsZielTyp{ ID = 20, Bezeichnung = AOResource.COM_DatensicherungsZielTyp_IndivOrdner }
            };
        }
    }
}
