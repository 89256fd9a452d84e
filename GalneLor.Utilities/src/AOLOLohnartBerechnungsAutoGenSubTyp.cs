/*
 * Supplies a fixed list of sub-type entries, each a numeric ID with a text from AOResource, and a
 * WPF value converter that turns a numeric code into that text. A static factory builds the list,
 * and its two flags add or drop the entries with ID 9 and ID 7. The converter calls the factory
 * once per instance with both flags set, so it can name every code. Entries are appended in
 * display order, not ID order, so a list position does not match its ID.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// One selectable entry: ID is the numeric code and Bezeichnung is the text shown for it.
    /// </summary>
    public class AOLOLohnartBerechnungsAutoGenSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Builds a new list on each call. With both flags false it holds seven entries: IDs 1–6
        /// and 8. pInklusivFAK adds ID 9 right after ID 3, and pInklusivBVG adds ID 7 right after
        /// ID 6, giving nine entries when both are set.
        /// </summary>
        public static List<AOLOLohnartBerechnungsAutoGenSubTyp> GetListLohnartBerechungsAutoGenSubTyp(Boolean pInklusivFAK, Boolean pInklusivBVG)
        {
            List<AOLOLohnartBerechnungsAutoGenSubTyp> tmpListLohnartBerechnungsAutoGenSubTyp = new List<AOLOLohnartBerechnungsAutoGenSubTyp>();
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_AHV });
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_ALV });
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 3, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_ALVZ });
            if (pInklusivFAK)
            { tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 9, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_FAK }); }
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 4, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_BUV });
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 5, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_UVGZ });
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 6, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_KTG });
            if (pInklusivBVG)
            { tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 7, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_BVG }); }
            tmpListLohnartBerechnungsAutoGenSubTyp.Add(new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 8, Bezeichnung = AOResource.COM_LohnartBerechungsAutoGenSubTyp_QST });

            return tmpListLohnartBerechnungsAutoGenSubTyp;
        }
    }

    public class AOLOLohnartBerechungsAutoGenSubTypCodeToStringConverter : IValueConverter
    {
        #region
        /// <summary>
        /// Filled once per converter instance with both optional entries, so Count is 9 and the IDs
        /// run from 1 to 9 without gaps; the upper bound of the range check in Convert relies on
        /// that.
        /// </summary>
        List<AOLOLohnartBerechnungsAutoGenSubTyp> MListLohnartBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);
        #endregion

        /// <summary>
        /// Looks the code up by ID rather than by position, because positions and IDs differ in
        /// this list (position 4 holds ID 9). Any value that fails the checks or has no match
        /// yields the single-space default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Only codes from 1 to Count pass. With the nine-entry list, 9 passes and finds
                // the FAK entry, while 0, 10 or null skip the lookup.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsAutoGenSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsAutoGenSubTyp.Count)
                {
                    // This unboxing succeeds only for a boxed Int32. A value of any other boxed
                    // type throws here, and the catch returns the blank default.
                    Int32 tmpWertCode = (Int32)value;
                    AOLOLohnartBerechnungsAutoGenSubTyp tmpLohnartBerechnungsAutoGenSubTyp = MListLohnartBerechnungsAutoGenSubTyp.FirstOrDefault(x => x.ID == tmpWertCode);
                    if (tmpLohnartBerechnungsAutoGenSubTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsAutoGenSubTyp.Bezeichnung;
                    }
                }

                return tmpBezeichnung;
            }
            catch
            {
                // Any exception is swallowed and yields the same blank as an unknown code.
                return tmpBezeichnung;
            }
        }


        /// <summary>
        /// Only display is supported; a two-way binding through this converter throws
        /// NotImplementedException on write-back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
