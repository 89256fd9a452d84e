/*
 * Offers two choices, IDs 1 and 2, with resource texts and converts a bound ID into its text for
 * display. The lookup is positional: after a range check against the list count, it takes the
 * element at ID minus one. The entries must therefore stay ordered by ID from 1. Conversion back
 * is not supported.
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
    public class AOLOUnternemenStandardSoertierung
    {
        public AOLOUnternemenStandardSoertierung()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a fresh list on each call; the converter keeps the one it got at construction.
        /// </summary>
        public static List<AOLOUnternemenStandardSoertierung> GetListUnterhmenStandardSortierung()
        {
            return new List<AOLOUnternemenStandardSoertierung>
            {
                new AOLOUnternemenStandardSoertierung{ ID = 1, Bezeichnung = AOResource.COM_UnternehmenStandardSortierung_NameVorname },
                new AOLOUnternemenStandardSoertierung{ ID = 2, Bezeichnung = AOResource.COM_UnternehmenStandardSortierung_PersonalNr },
            };
        }
    }

    public class AOLOUnternemenStandardSoertierungCodeToStringConverter : IValueConverter
    {
        List<AOLOUnternemenStandardSoertierung> MListUnternehmenStandardSortierung = AOLOUnternemenStandardSoertierung.GetListUnterhmenStandardSortierung();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // A single space is returned for null, non-numeric, out-of-range or failing input.
            string MstrRetVal = " ";
            try
            {
                // With two entries, only 1 and 2 pass; 1 maps to index 0 and 2 maps to index 1.
                if (value != null && value.IsNumeric() && MListUnternehmenStandardSortierung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListUnternehmenStandardSortierung.Count)
                {
                    int code = (int)value;
                    AOLOUnternemenStandardSoertierung? _myAOLOStandardSortierung = MListUnternehmenStandardSortierung.ElementAtOrDefault(code - 1);
                    if (_myAOLOStandardSortierung != null)
                    {
                        MstrRetVal = _myAOLOStandardSortierung.Bezeichnung;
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
