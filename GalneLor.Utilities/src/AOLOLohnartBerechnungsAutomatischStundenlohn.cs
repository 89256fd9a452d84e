/*
 * Defines the three Stundenlohn entries, each an ID with a text from AOResource, and a WPF value
 * converter that shows the text for a numeric code. The converter builds the list once per
 * instance and finds an entry by position. This works because the IDs run 1, 2, 3 in list order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsAutomatischStundenlohn
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on each call. Keep the IDs consecutive from 1 and in list order,
        /// since the converter indexes by ID minus one.
        /// </summary>
        public static List<AOLOLohnartBerechnungsAutomatischStundenlohn> GetListLohnartBerechungsAutomatischStundenlohn()
        {
            return new List<AOLOLohnartBerechnungsAutomatischStundenlohn>
            {
                new AOLOLohnartBerechnungsAutomatischStundenlohn{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischStundenlohn_Ferien},
                new AOLOLohnartBerechnungsAutomatischStundenlohn{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischStundenlohn_Feiertag},
                new AOLOLohnartBerechnungsAutomatischStundenlohn{ID = 3, Bezeichnung = AOResource.COM_LohnartBerechungsAutomatischStundenlohn_13Monatslohn},
            };
        }
    }

    public class AOLOLohnartBerechnungsAutomatischStundenlohnCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsAutomatischStundenlohn> MListLohnartBerechnungsAutomatischStundenlohn = AOLOLohnartBerechnungsAutomatischStundenlohn.GetListLohnartBerechungsAutomatischStundenlohn();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // A code passes only if it lies from 1 to Count, which is 3; 0, 4 or null leave
                // the single-space default.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsAutomatischStundenlohn.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsAutomatischStundenlohn.Count)
                {
                    // The cast succeeds only for a boxed Int32; other numeric types throw and end
                    // in the catch, which returns the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Maps the code to a position: code 2 gives index 1, the Feiertag entry.
                    // ElementAtOrDefault returns null instead of throwing when the index is out of
                    // range.
                    AOLOLohnartBerechnungsAutomatischStundenlohn tmpLohnartBerechnungsAutomatischStundenlohn = MListLohnartBerechnungsAutomatischStundenlohn.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsAutomatischStundenlohn != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsAutomatischStundenlohn.Bezeichnung;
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
        /// Converting back always throws, so this converter suits one-way display only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
