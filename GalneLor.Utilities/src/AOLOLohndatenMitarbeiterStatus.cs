/*
 * Lists the two statuses of employee pay data, 10 and 20, each with a label from AOResource.
 * AOLOLohndatenMitarbeiterStatusCodeToStringConverter uses this list to translate stored codes.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohndatenMitarbeiterStatus
    public class AOLOLohndatenMitarbeiterStatus
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohndatenMitarbeiterStatus()
        {
        }
        #endregion

        /// <summary>
        /// A new list is built on each call, and its labels are read from AOResource at that time.
        /// The same two entries also start the payout status list.
        /// </summary>
        public static List<AOLOLohndatenMitarbeiterStatus> GetListLohndatenMitarbeiterStatus()
        {
            List<AOLOLohndatenMitarbeiterStatus> lLstLohndatenMitarbeiterStatus =
                    new List<AOLOLohndatenMitarbeiterStatus>(){
                            new AOLOLohndatenMitarbeiterStatus(){ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohndatenMitarbeiter_Status_KontrolleAusstehend},
                            new AOLOLohndatenMitarbeiterStatus(){ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohndatenMitarbeiter_Status_Kontrolliert_Zahlungfreigabe},
                        };
            return lLstLohndatenMitarbeiterStatus;
        }
    }
    #endregion
}
