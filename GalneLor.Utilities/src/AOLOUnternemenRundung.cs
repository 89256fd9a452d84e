/*
 * Pairs two options, IDs 1 and 2, with resource texts and converts a bound ID into its text for
 * display. Lookup is positional: after checking that the ID is between 1 and the list count, the
 * converter takes the element at ID minus one, so the entries must stay in ID order. Unmapped or
 * failing input returns a single space, and ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOUnternemenRundung
    {
        public AOLOUnternemenRundung()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list per call; the converter keeps the copy it got when it was created.
        /// </summary>
        public static List<AOLOUnternemenRundung> GetListUnterhmenRundung()
        {
            return new List<AOLOUnternemenRundung>
            {
                new AOLOUnternemenRundung{ ID = 1, Bezeichnung = AOResource.COM_UnternehmenRundung_01Rappen },
                new AOLOUnternemenRundung{ ID = 2, Bezeichnung = AOResource.COM_UnternehmenRundung_05Rappen },
            };
        }
    }

    public class AOLOUnternemenRundungCodeToStringConverter : IValueConverter
    {
        List<AOLOUnternemenRundung> MListUnternehmenRundung = AOLOUnternemenRundung.GetListUnterhmenRundung();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                // ID 2 maps to index 1, while 3 exceeds the count of 2 and leaves the space.
                if (value != null && value.IsNumeric() && MListUnternehmenRundung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListUnternehmenRundung.Count)
                {
                    // This cast needs a boxed int, so other numeric types throw here and the catch
                    // returns the space.
                    int code = (int)value;
                    AOLOUnternemenRundung? _myAOLOUnternemenRundung = MListUnternehmenRundung.ElementAtOrDefault(code - 1);
                    if (_myAOLOUnternemenRundung != null)
                    {
                        MstrRetVal = _myAOLOUnternemenRundung.Bezeichnung;
                    }
                }
                return MstrRetVal;
            }
            catch
            {
                return MstrRetVal;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
