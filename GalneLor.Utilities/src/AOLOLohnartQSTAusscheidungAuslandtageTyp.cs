/*
 * Provides the fixed ID/label pairs for the QSTAusscheidungAuslandtage type.
 * AOLOLohnartQSTAusscheidungAuslandtageTypCodeToStringConverter uses this list to map a stored ID
 * back to its label. The labels are read from AOResource at the moment the list is built.
 */
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohnartQSTAusscheidungAuslandtageTyp
    public class AOLOLohnartQSTAusscheidungAuslandtageTyp
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohnartQSTAusscheidungAuslandtageTyp()
        {
        }
        #endregion

        /// <summary>
        /// The IDs step by 10 (10, 20, 30), so lookups must match by ID, not by position. Each call
        /// returns a new list.
        /// </summary>
        public static List<AOLOLohnartQSTAusscheidungAuslandtageTyp> GetListLohnartQSTAusscheidungAuslandtageTyp()
        {
            List<AOLOLohnartQSTAusscheidungAuslandtageTyp> lListLohnartQSTAusscheidungAuslandtageTyp = new List<AOLOLohnartQSTAusscheidungAuslandtageTyp>()
                {
                    new AOLOLohnartQSTAusscheidungAuslandtageTyp(){ID = 10, Bezeichnung = AOResource.COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellerMonat},
                    new AOLOLohnartQSTAusscheidungAuslandtageTyp(){ID = 20, Bezeichnung = AOResource.COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellesJahr},
                    new AOLOLohnartQSTAusscheidungAuslandtageTyp(){ID = 30, Bezeichnung = AOResource.COM_LohnartQSTAusscheidungAuslandtageTyp_Vorjahr},
                };
            return lListLohnartQSTAusscheidungAuslandtageTyp;
        }
    }
    #endregion

}
