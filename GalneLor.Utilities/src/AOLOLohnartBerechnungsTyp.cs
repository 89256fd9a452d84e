/*
 * Holds calculation types with texts from AOResource. One factory returns the subset offered for a
 * group code, and another returns a fixed list of IDs 1–8. A WPF converter maps a numeric code to
 * its text through the fixed list only. The group lists are in display order, may carry IDs absent
 * from the fixed list (11–14), and may pair an ID with a different text than the fixed list does.
 * The converter indexes the fixed list by code minus one, so that list must keep IDs 1 to 8
 * consecutive and in order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list for the group code pLohnartTyp: 10 gives five entries, 20 gives six,
        /// 30 gives five and 40 gives two. The value 0, or any value without a case, gives an empty
        /// list rather than an error.
        /// </summary>
        public static List<AOLOLohnartBerechnungsTyp> GetListLohnartBerechungsTyp(int pLohnartTyp)
        {
            List<AOLOLohnartBerechnungsTyp> tmpListLohnartBerechnungsTyp = new List<AOLOLohnartBerechnungsTyp>();

            switch (pLohnartTyp)
            {
                // Entries are appended in display order, so ID 5 comes before ID 4 here.
                case 10: //Lohnarten
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 1, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FixerBetrag });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 2, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_MengeAnsatz });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 3, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Prozent });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 5, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FAK });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 4, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Automatisch_Hilfslohnart });
                    break;

                // This group uses IDs 11–14, which the parameterless list lacks. It also pairs ID
                // 1 with the FixerBetrag_mitVerknuepfung text, whereas the converter shows the
                // FixerBetrag text for code 1.
                case 20: //Abzüge
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 6, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_AutoGenVersicherungQST });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 1, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FixerBetrag_mitVerknuepfung });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 11, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FixerBetrag_ohneVerknuepfung });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 12, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_QSTManuell });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 13, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_QSTKorrektur });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 14, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_QSTKirchensteuer });
                    break;

                // Shares IDs 1–3 and their texts with group 10, then lists ID 8 ahead of ID 7.
                case 30: //Personaleinkauf
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 1, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FixerBetrag });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 2, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_MengeAnsatz });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 3, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Prozent });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 8, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Vorauszahlung });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 7, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_AusgleichGeldwerteNaturalleistung });
                    break;

                // The only group whose IDs, 9 and 10, lie outside the range the converter can
                // name.
                case 40: //Lohnausweis
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 9, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Totale });
                    tmpListLohnartBerechnungsTyp.Add(new AOLOLohnartBerechnungsTyp { ID = 10, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Basen });
                    break;

                // Adds nothing, so callers get an empty list, the same as for codes without a
                // case.
                case 0: //Alle
                    break;


            }

            return tmpListLohnartBerechnungsTyp;
        }

        /// <summary>
        /// Fixed list with IDs 1 to 8 at positions 0 to 7; the converter depends on this order, not
        /// on the group lists above.
        /// </summary>
        public static List<AOLOLohnartBerechnungsTyp> GetListLohnartBerechungsTyp()
        {
            return new List<AOLOLohnartBerechnungsTyp>
            {
                new AOLOLohnartBerechnungsTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FixerBetrag},
                new AOLOLohnartBerechnungsTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_MengeAnsatz},
                new AOLOLohnartBerechnungsTyp{ID = 3, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Prozent},
                new AOLOLohnartBerechnungsTyp{ID = 4, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Automatisch_Hilfslohnart},
                new AOLOLohnartBerechnungsTyp{ID = 5, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_FAK},
                new AOLOLohnartBerechnungsTyp{ID = 6, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_AutoGenVersicherungQST},
                new AOLOLohnartBerechnungsTyp{ID = 7, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_AusgleichGeldwerteNaturalleistung},
                new AOLOLohnartBerechnungsTyp{ID = 8, Bezeichnung = AOResource.COM_LohnartBerechnungsTyp_Vorauszahlung},
            };
        }

    }

    public class AOLOLohnartBerechungsTypCodeToStringConverter : IValueConverter
    {
        #region
        /// <summary>
        /// Built from the parameterless list, so only codes 1 to 8 can be named. Codes 9–14 from
        /// the group lists fail the range check and show a single space.
        /// </summary>
        List<AOLOLohnartBerechnungsTyp> MListLohnartBerechnungsTyp = AOLOLohnartBerechnungsTyp.GetListLohnartBerechungsTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Example: value 6 passes because 1 ≤ 6 ≤ 8, while value 11 exceeds Count 8 and
                // keeps the blank.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsTyp.Count)
                {
                    // Succeeds only for a boxed Int32; another boxed type throws here, and the
                    // catch returns the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 6 gives index 5, the AutoGenVersicherungQST entry. The null check
                    // covers the case where ElementAtOrDefault finds nothing.
                    AOLOLohnartBerechnungsTyp tmpLohnartBerechnungsTyp = MListLohnartBerechnungsTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsTyp.Bezeichnung;
                    }
                }

                return tmpBezeichnung;
            }
            catch
            {
                // Exceptions from the conversion or the cast are swallowed and yield the same
                // blank as an unknown code.
                return tmpBezeichnung;
            }
        }


        /// <summary>
        /// Only display is supported; a two-way binding throws NotImplementedException on
        /// write-back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
