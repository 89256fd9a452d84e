/*
 * Lists four options, IDs 1 to 4, each with a resource text, and converts a bound numeric ID into
 * that text for one-way WPF display. The converter checks that the ID lies between 1 and the list
 * count, then takes the element at ID minus one, so the list's order must follow its IDs. Values
 * it can't map, and any exception thrown during conversion, give a single space.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOUnternehmenTextZuLohnabrechungsZeile
    {
        public AOLOUnternehmenTextZuLohnabrechungsZeile()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// A fifth option would need ID 5 at the end of the list; the converter's range check
        /// follows the count without further changes.
        /// </summary>
        public static List<AOLOUnternehmenTextZuLohnabrechungsZeile> GetListTextLohnabrechungsZeile()
        {
            return new List<AOLOUnternehmenTextZuLohnabrechungsZeile>
            {
                new AOLOUnternehmenTextZuLohnabrechungsZeile{ ID = 1, Bezeichnung = AOResource.COM_Zusatztext_Lohnzeile_NichtVerwaltbar },
                new AOLOUnternehmenTextZuLohnabrechungsZeile{ ID = 2, Bezeichnung = AOResource.COM_Zusatztext_Lohnzeile_Verwaltbar_Hinter },
                new AOLOUnternehmenTextZuLohnabrechungsZeile{ ID = 3, Bezeichnung = AOResource.COM_Zusatztext_Lohnzeile_Verwaltbar_Unterhalb },
                new AOLOUnternehmenTextZuLohnabrechungsZeile{ ID = 4, Bezeichnung = AOResource.COM_Zusatztext_Lohnzeile_Verwaltbar_Legende },
            };
        }
    }

    public class AOLOUnternehmenTextZuLohnabrechungsZeileCodeToStringConverter : IValueConverter
    {
        List<AOLOUnternehmenTextZuLohnabrechungsZeile> MListTextZuLohnabrechungsZeile = AOLOUnternehmenTextZuLohnabrechungsZeile.GetListTextLohnabrechungsZeile();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                // With four entries, 4 passes and maps to index 3; 5 fails and returns the space.
                if (value != null && value.IsNumeric() && MListTextZuLohnabrechungsZeile.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListTextZuLohnabrechungsZeile.Count)
                {
                    // Only a boxed int unboxes here, so a long or decimal that passed the checks
                    // throws and the catch returns the space.
                    int code = (int)value;
                    AOLOUnternehmenTextZuLohnabrechungsZeile? _myAOLOUnternehmenTextZuLohnabrechungsZeile = MListTextZuLohnabrechungsZeile.ElementAtOrDefault(code - 1);
                    if (_myAOLOUnternehmenTextZuLohnabrechungsZeile != null)
                    {
                        MstrRetVal = _myAOLOUnternehmenTextZuLohnabrechungsZeile.Bezeichnung;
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
