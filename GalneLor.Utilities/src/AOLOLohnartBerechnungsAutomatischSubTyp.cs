/*
 * Defines three sub-type entries (Stundenlohn, BruttoNettoAufrechnung, 13Monatslohn) with texts
 * from AOResource, and a WPF converter that maps a numeric code to its text. The converter keeps
 * its own copy of the list and finds an entry by position, relying on IDs 1–3 matching positions
 * 0–2.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsAutomatischSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// A new list on each call. The order matters, because the converter reads entry code−1;
        /// inserting an entry mid-list would shift the text shown for later codes.
        /// </summary>
        public static List<AOLOLohnartBerechnungsAutomatischSubTyp> GetListLohnartBerechungsAutomatischSubTyp()
        {
            return new List<AOLOLohnartBerechnungsAutomatischSubTyp>
            {
                new AOLOLohnartBerechnungsAutomatischSubTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischSubTyp_Stundenlohn},
                new AOLOLohnartBerechnungsAutomatischSubTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischSubTyp_BruttoNettoAufrechnung},
                new AOLOLohnartBerechnungsAutomatischSubTyp{ID = 3, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischSubTyp_13Monatslohn},
            };
        }
    }

    public class AOLOLohnartBerechnungsAutomatischSubTypCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsAutomatischSubTyp> MListLohnartBerechnungsAutomatischSubTyp = AOLOLohnartBerechnungsAutomatischSubTyp.GetListLohnartBerechungsAutomatischSubTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // The range check limits codes to 1 through 3, so the index computed below can
                // never be negative or past the end.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsAutomatischSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsAutomatischSubTyp.Count)
                {
                    // Works only when the value is a boxed Int32; otherwise the cast throws and
                    // the catch yields the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 3 gives index 2, the 13Monatslohn entry.
                    AOLOLohnartBerechnungsAutomatischSubTyp tmpLohnartBerechnungsAutomatischSubTyp = MListLohnartBerechnungsAutomatischSubTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsAutomatischSubTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsAutomatischSubTyp.Bezeichnung;
                    }
                }

                return tmpBezeichnung;
            }
            catch
            {
                return tmpBezeichnung;
            }
        }


        /// <summary>
        /// One-way only; a write-back throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
