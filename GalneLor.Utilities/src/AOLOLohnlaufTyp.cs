/*
 * Defines the Lohnlauf types as ID/label pairs read from AOResource, IDs 10 and 20.
 * AOLOLohnlaufTypCodeToStringConverter uses them to label stored codes.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohnlaufTyp
    public class AOLOLohnlaufTyp
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohnlaufTyp()
        {
        }
        #endregion

        /// <summary>
        /// Each call returns a new list, so changes made by one caller do not reach another.
        /// </summary>
        public static List<AOLOLohnlaufTyp> GetListLohnlaufTyp()
        {
            List<AOLOLohnlaufTyp> lLstLohnlaufTyp =
                    new List<AOLOLohnlaufTyp>(){
                            new AOLOLohnlaufTyp(){ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnlaufTyp_Normal},
                            new AOLOLohnlaufTyp(){ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnlaufTyp_LohnzahlungNachAustritt},
                        };
            return lLstLohnlaufTyp;
        }
    }
    #endregion
}
