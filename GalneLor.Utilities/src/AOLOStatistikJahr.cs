/*
 * Builds the yearly statistics choices: thirteen entries. Each has a code from the description of
 * an AMAMOEnumStatistikJahr member, a label from AOResource and a Display string that joins both.
 * The list keeps the order in which entries are added, which is not alphabetical by letter prefix,
 * so a list bound to it shows them in that order.
 */
using GalneLor.Global;
using static GalneLor.Model.AMAMOLOLohnart;
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOStatistikJahr
    public class AOLOStatistikJahr
    {
        #region properties
        /// <summary>
        /// The text that AOUTools.EnumToDescription returns for the enum member; Display is derived
        /// from it.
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
        public AOLOStatistikJahr()
        {
        }
        #endregion

        /// <summary>
        /// Each call creates a fresh list, so callers may reorder or filter it without affecting
        /// others.
        /// </summary>
        public static List<AOLOStatistikJahr> GetListStatistikJahr()
        {
            List<AOLOStatistikJahr> lLstStatistikJahr =
                    new List<AOLOStatistikJahr>();
            lLstStatistikJahr.Add(new AOLOStatistikJahr()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.I_BruttolohnStatistik),
                Bezeichnung = AOResource.COM_LohnartStatistik_I_BruttolohnStatistik
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.L_ObligatorischeSozialabgaben),
                Bezeichnung = AOResource.COM_LohnartStatistik_L_ObligatorischeSozialabgaben
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.J_Zulagen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_J_Zulagen 
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.P_Ueberstunden), 
                Bezeichnung = AOResource.COM_LohnartStatistik_P_Ueberstunden 
            });
            // The enum member and resource name are paired by hand in each block. Nothing checks
            // that a code and its label belong together, so edit both names at once.
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.O_13Monatslohn), 
                Bezeichnung = AOResource.COM_LohnartStatistik_O_13Monatslohn 
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.Q_UnregelmaessigeLeistungen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_Q_UnregelmaessigeLeistungen 
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.Y_Drittleistungen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_Y_Drittleistungen
            });
            // K is the only entry between Y and R; Y, K and the entries before it also appear in
            // the October list.
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.K_Familienzulagen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_K_Familienzulagen
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.R_Gehaltsnebenleistungen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_R_Gehaltsnebenleistungen
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.S_KapitalleistungenVorsorge), 
                Bezeichnung = AOResource.COM_LohnartStatistik_S_KapitalleistungenVorsorge
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.T_AndereLeistungen), 
                Bezeichnung = AOResource.COM_LohnartStatistik_T_AndereLeistungen
            });
            // M and Z are the two BVG entries. M also appears in the October list, but Z does not.
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.M_OrdentlicheBeitraegeBVG), 
                Bezeichnung = AOResource.COM_LohnartStatistik_M_OrdentlicheBeitraegeBVG 
            });
            lLstStatistikJahr.Add(new AOLOStatistikJahr() 
            { 
                Code = AOUTools.EnumToDescription(AMAMOEnumStatistikJahr.Z_EinkaufBVG), 
                Bezeichnung = AOResource.COM_LohnartStatistik_Z_EinkaufBVG 
            });
            // A second pass over all thirteen entries sets Display to Code + " - " + Bezeichnung.
            // String concatenation treats null as empty, so a null Code would produce a result
            // that starts with " - ".
            foreach (var Item in lLstStatistikJahr)
            {
                Item.Display = Item.Code + " - " + Item.Bezeichnung;
            }
            return lLstStatistikJahr;
        }
    }
    #endregion
}
