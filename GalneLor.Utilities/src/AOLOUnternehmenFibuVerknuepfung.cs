/*
 * Holds three choices with IDs 1, 2 and 3 and resource texts, and converts a bound ID into its
 * text for display through a WPF binding. Lookup is by position: ID n picks element n-1, so the
 * entries must stay in ID order starting at 1. Null, non-numeric, out-of-range or failing input
 * returns a single space.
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
    public class AOLOUnternemenFibuVerknuepfung
    {
        public AOLOUnternemenFibuVerknuepfung()
        {

        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// Inserting an entry in the middle would shift the text shown for every later ID, because
        /// the converter indexes by position.
        /// </summary>
        public static List<AOLOUnternemenFibuVerknuepfung> GetListUnternehmenFibuVerknuepfung()
        {
            return new List<AOLOUnternemenFibuVerknuepfung>
            {
                new AOLOUnternemenFibuVerknuepfung{ ID = 1, Bezeichnung = AOResource.COM_UnternehmenFibuVerknuepfung_ZuGalneLorFinanz },
                new AOLOUnternemenFibuVerknuepfung{ ID = 2, Bezeichnung = AOResource.COM_UnternehmenFibuVerknuepfung_Keine },
                new AOLOUnternemenFibuVerknuepfung{ ID = 3, Bezeichnung = AOResource.COM_UnternehmenFibuVerknuepfung_ZuDritte },
            };
        }
    }

    public class AOLOUnternemenFibuVerknuepfungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once, when the converter is created, from the resource texts current at that time.
        /// </summary>
        List<AOLOUnternemenFibuVerknuepfung> MListUnternehmenFibuVerknuepfung = AOLOUnternemenFibuVerknuepfung.GetListUnternehmenFibuVerknuepfung();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                // Value 3 passes (3 is at most the count of 3) and maps to index 2, the third
                // entry. Value 4 fails and leaves the space.
                if (value != null && value.IsNumeric() && MListUnternehmenFibuVerknuepfung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListUnternehmenFibuVerknuepfung.Count)
                {
                    int code = (int)value;
                    AOLOUnternemenFibuVerknuepfung? _myAOLUnternemenFibuVerknuepfung = MListUnternehmenFibuVerknuepfung.ElementAtOrDefault(code - 1);
                    if (_myAOLUnternemenFibuVerknuepfung != null)
                    {
                        MstrRetVal = _myAOLUnternemenFibuVerknuepfung.Bezeichnung;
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
