/*
 * Defines the payout distribution modes Prozent, FixerBetrag and Rest as IDs 1 to 3 in list order,
 * with labels from the localized resource class.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOLOAuszahlungVerteilmodus
    {
        public AOLOAuszahlungVerteilmodus()
        {

        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Each call returns a new list. The converter relies on ID n sitting at position n minus
        /// one.
        /// </summary>
        public static List<AOLOAuszahlungVerteilmodus> GetListAuszahlungsVerteilnodus()
        {
            return new List<AOLOAuszahlungVerteilmodus>()
            {
                new AOLOAuszahlungVerteilmodus { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Verteilmodus_Prozent },
                new AOLOAuszahlungVerteilmodus { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Verteilmodus_FixerBetrag },
                new AOLOAuszahlungVerteilmodus { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Verteilmodus_Rest },
            };
        }
    }
}
