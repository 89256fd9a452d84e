/*
 * Builds the October statistics choices: six entries with codes from AMAMOEnumStatistikOktober
 * descriptions, labels from AOResource and a combined Display string. Their letters (I, L, J, Y,
 * K, M) are a subset of the yearly list's, and they reuse the same resource labels. The codes,
 * however, come from a separate enum, so they only match the yearly codes if the two enums
 * describe their members alike.
 */
using GalneLor.Global;
using static GalneLor.Model.AMAMOLOLohnart;
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOStatistikOktober
    public class AOLOStatistikOktober
    {
        #region properties
        /// <summary>
        /// The text that AOUTools.EnumToDescription returns for the October enum member, which is
        /// not the enum value itself.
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
        public AOLOStatistikOktober()
        {
        }
        #endregion

        /// <summary>
        /// Returns a new list on each call, with entries in add order I, L, J, Y, K, M.
        /// </summary>
        public static List<AOLOStatistikOktober> GetListStatistikOktober()
        {
            List<AOLOStatistikOktober> lLstStatistikOktober = new List<AOLOStatistikOktober>();
            // The labels reuse the COM_LohnartStatistik resources of the yearly list, so changing
            // a resource text changes both lists.
            lLstStatistikOktober.Add(new AOLOStatistikOktober()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.I_BruttolohnStatistik),
                Bezeichnung = AOResource.COM_LohnartStatistik_I_BruttolohnStatistik
            });
            lLstStatistikOktober.Add(new AOLOStatistikOktober() 
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.L_ObligatorischeSozialabgaben), 
                Bezeichnung = AOResource.COM_LohnartStatistik_L_ObligatorischeSozialabgaben 
            });
            lLstStatistikOktober.Add(new AOLOStatistikOktober()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.J_Zulagen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_J_Zulagen 
            });
            lLstStatistikOktober.Add(new AOLOStatistikOktober()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.Y_Drittleistungen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_Y_Drittleistungen 
            });
            lLstStatistikOktober.Add(new AOLOStatistikOktober()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.K_Familienzulagen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_K_Familienzulagen 
            });
            // M is the last entry; the yearly P, O, Q, R, S, T and Z have no October counterpart
            // here.
            lLstStatistikOktober.Add(new AOLOStatistikOktober()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikOktober.M_OrdentlicheBeitraegeBVG), 
                Bezeichnung = AOResource.COM_LohnartStatistik_M_OrdentlicheBeitraegeBVG 
            });
            // A second pass sets Display to Code, then " - ", then Bezeichnung for each of the six
            // entries, after all of them are added.
            foreach (var Item in lLstStatistikOktober)
        	{
                Item.Display = Item.Code + " - " + Item.Bezeichnung;
    	    }

            return lLstStatistikOktober;
        }
    }
    #endregion
}
