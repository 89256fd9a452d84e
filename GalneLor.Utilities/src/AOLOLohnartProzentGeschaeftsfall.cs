/*
 * Builds a fixed lookup table of percentage business cases, each an integer ID with display text,
 * which AOLOProzentGeschaeftsfallCodeToStringConverter reads to turn a stored ID into its label.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohnartProzentGeschaeftsfall
    public class AOLOLohnartProzentGeschaeftsfall
    {
        #region properties
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohnartProzentGeschaeftsfall()
        {
        }
        #endregion

        /// <summary>
        /// A new list is built on every call and holds one entry, ID 10, whose text is a literal
        /// string rather than a resource.
        /// </summary>
        public static List<AOLOLohnartProzentGeschaeftsfall> GetListProzentGeschaeftsfall()
        {
            List<AOLOLohnartProzentGeschaeftsfall> lLstLohnartProzentGeschaeftsfall = 
                    new List<AOLOLohnartProzentGeschaeftsfall>(){
                            new AOLOLohnartProzentGeschaeftsfall(){ID = 10, Bezeichnung = "Für den Ansatz wird der Beschäftigungsgrad verwendet"},
                        };
            return lLstLohnartProzentGeschaeftsfall;
        }
    }
    #endregion
}
