/*
 * Supplies the salary certificate boxes as a list of items to choose from.
 * GetListLohnausweisZiffer builds a fresh list on every call. It fills each item's Code from the
 * enum member's description text and its Bezeichnung from the resource entry with the matching
 * name, then derives Display from those two in a final pass. The class keeps no shared state, so a
 * caller may edit or reorder the items it receives without affecting other callers.
 */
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
        /// <summary>
        /// Label read from the resource entry named like the enum member with a COM_ prefix; it
        /// forms the second half of Display.
        /// </summary>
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
            // A new list and new items are created on every call, so the result is never shared
            // between callers.
            List<AOLOLohnausweisZiffer> lLstLohnausweisZiffer =
                    new List<AOLOLohnausweisZiffer>();
            // Each Code comes from EnumToDescription, so changing an enum description changes the
            // code shown and anything matched on it.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_1_Lohn),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_1_Lohn
            });
            // Entries are appended in box order, and nothing below reorders them. A picker bound
            // to this list shows the boxes in exactly this sequence, so a new entry must be
            // inserted at its place in the order.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_2_1_Verpflegung),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_1_Verpflegung
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_2_3_Andere),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_2_3_Andere
            });
            // Box 3 follows the last sub-box of box 2. From here through box 9, each box is a
            // single entry.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_3_UnregelmaessigeLeistungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_3_UnregelmaessigeLeistungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_4_Kapitalleistungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_4_Kapitalleistungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_5_Beteiligungsrechte),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_5_Beteiligungsrechte
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_6_Verwaltungsradentschaedigungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_6_Verwaltungsradentschaedigungen
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_7_AndereLeistungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_7_AndereLeistungen
            });
            // The gross total box is listed like any other box; this method computes no amounts.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_8_BruttolohnTotal),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_8_BruttolohnTotal
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_9_BeitraegeVersicherungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_9_BeitraegeVersicherungen
            });
            // Box 10 is only listed as its two parts, 10.1 and 10.2.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_10_1_OrdentlicheBeitraege),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_10_1_OrdentlicheBeitraege
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_10_2_BeiträgeEinkauf),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_10_2_BeiträgeEinkauf
            });
            // Box 11 comes directly after the two parts of box 10.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_11_Nettolohn),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_11_Nettolohn
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_12_QSTAbzug),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_12_QSTAbzug
            });
            // Box 13 is only listed through its sub-boxes.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_1_1_Reisen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_1_1_Reisen
            });
            // Each sub-box keeps its own enum member and resource entry, so the code text it shows
            // comes from that member's description, not from its position in the list.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_1_2_Uebrige),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_1_2_Uebrige
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_2_1_Repraesentation),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_1_Repraesentation
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_2_2_Auto),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_2_Auto
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_2_3_Uebrige),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_2_3_Uebrige
            });
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_13_3_Weiterbildung),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_13_3_Weiterbildung
            });
            // Box 14 is the last entry. Counting every sub-box, the list now holds 22 items.
            lLstLohnausweisZiffer.Add(new AOLOLohnausweisZiffer()
            {
                Code = AOUTools.EnumToDescription(AMAMOEnumLohnausweisZiffer.LohnausweisZiffer_14_WeitereGehaltsnebenleistungen),
                Bezeichnung = AOResource.COM_LohnausweisZiffer_14_WeitereGehaltsnebenleistungen
            });

            // Display is filled only after all entries exist, so it must not be read from an item
            // before the method returns. For example, Code "11" with label "Nettolohn" gives "11 -
            // Nettolohn".
            foreach (var Item in lLstLohnausweisZiffer)
            {
                // Plain string concatenation: a null Code or Bezeichnung counts as empty instead
                // of throwing, so a missing label for Code "12" gives "12 - ".
                Item.Display = Item.Code + " - " + Item.Bezeichnung;
            }
            // All 22 items are returned with Display already set.
            return lLstLohnausweisZiffer;
        }
    }
    #endregion
}
