/*
 * Builds the working-time statistics choices. Each entry pairs a code, taken from the description
 * of an AMAMOEnumStatistikArbeitszeit member, with a label from AOResource. Display is then filled
 * with both for showing in lists.
 */
using GalneLor.Global;
using static GalneLor.Model.AMAMOLOLohnart;
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOStatistikArbeitszeit
    public class AOLOStatistikArbeitszeit
    {
        #region properties
        /// <summary>
        /// Holds the string that AOUTools.EnumToDescription returns for the enum member, not the
        /// enum value itself.
        /// </summary>
        public string Code { get; set; }
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Nummer - Statistik Bezeichnung
        /// </summary>
        public string Display { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOStatistikArbeitszeit()
        {
        }
        #endregion

        /// <summary>
        /// Returns a new list on each call with two entries, F1 and then F2, in that order.
        /// </summary>
        public static List<AOLOStatistikArbeitszeit> GetListStatistikArbeitszeit()
        {
            List<AOLOStatistikArbeitszeit> lLstStatistikArbeitszeit = new List<AOLOStatistikArbeitszeit>();
            lLstStatistikArbeitszeit.Add(new AOLOStatistikArbeitszeit() 
            { 
                Code   = AOUTools.EnumToDescription(AMAMOEnumStatistikArbeitszeit.F1_AnzahlGearbeitetStunden), 
                Bezeichnung = AOResource.COM_LohnartStatistik_F1_AnzahlGearbeitetStunden
            });
            lLstStatistikArbeitszeit.Add(new AOLOStatistikArbeitszeit() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikArbeitszeit.F2_AnzahlGearbeitetLektionen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_F2_AnzahlGearbeitetLektionen 
            });
            // Display is set in a second pass, after all entries are added, as Code, then " - ",
            // then Bezeichnung.
            foreach (var lItem in lLstStatistikArbeitszeit)
        	{
                lItem.Display = lItem.Code + " - " + lItem.Bezeichnung;
    	    }
            return lLstStatistikArbeitszeit;
        }
    }
    #endregion
}
