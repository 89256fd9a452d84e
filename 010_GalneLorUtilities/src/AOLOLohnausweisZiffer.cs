using GalneLor.Global;
using static GalneLor.Model.AMAMOLOLohnart;
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    #region AOLOLohnausweisZiffer
    /// <summary>
    /// One salary certificate box: its number as Code, its label, and a combined Display text for
    /// pick lists.
    /// </summary>
    public class AOLOLohnausweisZiffer
    {
        #region properties
        /// <summary>
        /// Text taken from the enum member's description, not the enum's numeric value, so it
        /// compares as a string.
        /// </summary>
        public string Code { get; set; }
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Nummer - Ziffer Bezeichnung
        /// </summary>
        public string Display { get; set; }
        #endregion

        #region constructor
        //constructor
        public AOLOLohnausweisZiffer()
        {
        }
        #endregion

        /// <summary>
        /// Builds the full box list in the order the boxes are shown. Sub-boxes such as 2.1 to 2.3
        /// and 13.1.1 to 13.3 have their own entries, and there are no separate parent entries for
        /// 2 or 13. A new enum member shows up only once it is added here.
        /// </summary>
        public static List<AOLOLohnausweisZiffer> GetListLohnausweisZiffer()
        {
            List<AOLOLohnausweisZiffer> lLstLohnausweisZiffer =
                    new List<AOLOLohnausweisZiffer>();
            // Each Code comes from EnumToDescription, so changing an enum description changes the
            // code shown and anything matched on it.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_1_Lohn
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._21),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_1_Verpflegung
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._22),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._23),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_3_Andere
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._3),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_3_UnregelmaessigeLeistungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._4),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_4_Kapitalleistungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._5),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_5_Beteiligungsrechte
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._6),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_6_Verwaltungsradentschaedigungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._7),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_7_AndereLeistungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._8),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_8_BruttolohnTotal
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._9),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_9_BeitraegeVersicherungen
            });
            // Box 10 is only listed as its two parts, 10.1 and 10.2.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._101),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_10_1_OrdentlicheBeitraege
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._102),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_10_2_BeiträgeEinkauf
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._11),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_11_Nettolohn
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._12),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_12_QSTAbzug
            });
            // Box 13 is only listed through its sub-boxes.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1311),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_1_1_Reisen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1312),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_1_2_Uebrige
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1321),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_1_Repraesentation
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1322),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_2_Auto
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._1323),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_3_Uebrige
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._133),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_3_Weiterbildung
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer._14),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_14_WeitereGehaltsnebenleistungen
            });

            // Display is filled only after all entries exist, so it must not be read from an item
            // before the method returns. For example, Code "11" with label "Nettolohn" gives "11 -
            // Nettolohn".
            foreach (var Item in lLstLohnausweisZiffer)
            {
                Item.Display = Item.Code + " - " + Item.Bezeichnung;
            }
            return lLstLohnausweisZiffer;
        }
    }
    #endregion
}
