/*
 * Supplies the two output modes for Lohnausweis Ziffer 15, each an ID with a label from
 * AOResource. The matching converter finds an entry by its list position, so each ID must equal
 * its position plus one.
 */
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohnartZiffer15AusgabeArt
    public class AOLOLohnartZiffer15AusgabeArt
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohnartZiffer15AusgabeArt()
        {
        }
        #endregion

        /// <summary>
        /// Entry order matters. ID 1 (TextUndBetrag) must come first and ID 2 (NurText) second,
        /// because AOLOLohnartZiffer15AusgabeArtCodeToStringConverter indexes this list with ID
        /// minus one.
        /// </summary>
        public static List<AOLOLohnartZiffer15AusgabeArt> GetListLohnartLohnausweisZiffer15AusgabeArt()
        {
            List<AOLOLohnartZiffer15AusgabeArt> lLstLohnartZiffer15AusgabeArt = 
                    new List<AOLOLohnartZiffer15AusgabeArt>(){
                            new AOLOLohnartZiffer15AusgabeArt(){ID = 1, Bezeichnung = AOResource.COM_LohnartLohnausweisZiffer15Art_TextUndBetrag},
                            new AOLOLohnartZiffer15AusgabeArt(){ID = 2, Bezeichnung = AOResource.COM_LohnartLohnausweisZiffer15Art_NurText},
                        };
            return lLstLohnartZiffer15AusgabeArt;
        }
    }
    #endregion
}
