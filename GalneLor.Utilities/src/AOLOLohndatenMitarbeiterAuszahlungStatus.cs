/*
 * Lists the payout statuses of employee pay data as ID/label pairs, with labels from AOResource.
 * It reuses IDs 10 and 20 and their resources from AOLOLohndatenMitarbeiterStatus and adds ID 40.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohndatenMitarbeiterAuszahlungStatus
    public class AOLOLohndatenMitarbeiterAuszahlungStatus
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohndatenMitarbeiterAuszahlungStatus()
        {
        }
        #endregion

        /// <summary>
        /// The IDs are 10, 20 and 40 with a gap at 30, so any lookup must search by ID. A
        /// position-based lookup like the Ziffer 15 converter's would return wrong or no entries
        /// here.
        /// </summary>
        public static List<AOLOLohndatenMitarbeiterAuszahlungStatus> GetListLohndatenMitarbeiterAuszahlungStatus()
        {
            List<AOLOLohndatenMitarbeiterAuszahlungStatus> lLstLohndatenMitarbeiterAuszahlungStatus =
                    new List<AOLOLohndatenMitarbeiterAuszahlungStatus>(){
                            new AOLOLohndatenMitarbeiterAuszahlungStatus(){
                                ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohndatenMitarbeiter_Status_KontrolleAusstehend},
                            new AOLOLohndatenMitarbeiterAuszahlungStatus(){
                                ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohndatenMitarbeiter_Status_Kontrolliert_Zahlungfreigabe},
                            new AOLOLohndatenMitarbeiterAuszahlungStatus(){
                                ID = 40, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohndatenMitarbeiterAuszahlung_Status_Ausbezahlt},
                        };
            return lLstLohndatenMitarbeiterAuszahlungStatus;
        }
    }
    #endregion
}
