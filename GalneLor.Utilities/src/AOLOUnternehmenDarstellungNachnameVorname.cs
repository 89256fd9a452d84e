/*
 * Lists two choices, IDs 1 and 2, with their resource texts and converts a bound ID into the
 * matching text. The converter treats the ID as a 1-based position rather than searching for it.
 * It checks that the value is between 1 and the list count, then takes the element at ID minus
 * one. The order of entries in GetListUnterhmenDarstellungVornameNachname must therefore follow
 * the IDs 1, 2 and so on, without gaps.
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
    public class AOLOUnternemenDarstellungNachnameVorname
    {
        public AOLOUnternemenDarstellungNachnameVorname()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public static List<AOLOUnternemenDarstellungNachnameVorname> GetListUnterhmenDarstellungVornameNachname()
        {
            return new List<AOLOUnternemenDarstellungNachnameVorname>
            {
                new AOLOUnternemenDarstellungNachnameVorname{ ID = 1, Bezeichnung = AOResource.COM_UnternehmenDarstellung_VornameNachname },
                new AOLOUnternemenDarstellungNachnameVorname{ ID = 2, Bezeichnung = AOResource.COM_UnternehmenDarstellung_NachnameVorname },
            };
        }
    }

    public class AOLOUnternemenDarstellungNachnameVornameCodeToStringConverter : IValueConverter
    {
        List<AOLOUnternemenDarstellungNachnameVorname> MListUnternehmenDarstellungVornameNachname = AOLOUnternemenDarstellungNachnameVorname.GetListUnterhmenDarstellungVornameNachname();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                // Convert.ToInt32 runs only after the numeric check. A value of 0, a negative
                // value or one above the count (e.g. 3 here) gives the space.
                if (value != null && value.IsNumeric() && MListUnternehmenDarstellungVornameNachname.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListUnternehmenDarstellungVornameNachname.Count)
                {
                    // The range check accepts any convertible number, but this unboxing needs an
                    // int, so a boxed long 2 throws and the catch returns the space.
                    int code = (int)value;
                    AOLOUnternemenDarstellungNachnameVorname? _myAOLODarstellungNachnameVorname = MListUnternehmenDarstellungVornameNachname.ElementAtOrDefault(code - 1);
                    if (_myAOLODarstellungNachnameVorname != null)
                    {
                        MstrRetVal = _myAOLODarstellungNachnameVorname.Bezeichnung;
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
