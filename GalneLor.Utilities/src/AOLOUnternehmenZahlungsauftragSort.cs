/*
 * Defines three options, IDs 1 to 3, with resource texts, and a one-way WPF converter that shows
 * the text for a stored ID. The ID is used as a 1-based list position. It is checked against the
 * list count before ElementAtOrDefault picks element ID minus one, so the list order must match
 * the IDs. Null, non-numeric, out-of-range or failing input yields a single space.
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
    public class AOLOUnternehmenZahlungsauftragSort
    {
        public AOLOUnternehmenZahlungsauftragSort()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public static List<AOLOUnternehmenZahlungsauftragSort> GetListZahlungsauftragSort()
        {
            return new List<AOLOUnternehmenZahlungsauftragSort>
            {
                new AOLOUnternehmenZahlungsauftragSort{ ID = 1, Bezeichnung = AOResource.COM_Zahlungsauftrag_Sort_Personalnummer },
                new AOLOUnternehmenZahlungsauftragSort{ ID = 2, Bezeichnung = AOResource.COM_Zahlungsauftrag_Sort_Betrag },
                new AOLOUnternehmenZahlungsauftragSort{ ID = 3, Bezeichnung = AOResource.COM_Zahlungsauftrag_Sort_NameBeguenstigten },
            };
        }
    }

    public class AOLOUnternehmenZahlungsauftragSortCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance from the resource texts current at that time.
        /// </summary>
        List<AOLOUnternehmenZahlungsauftragSort> MListUnternehmenZahlungsauftragSort = AOLOUnternehmenZahlungsauftragSort.GetListZahlungsauftragSort();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                // ID 2 passes (it lies between 1 and 3) and picks index 1, the second entry; 0 or
                // 4 leave the space.
                if (value != null && value.IsNumeric() && MListUnternehmenZahlungsauftragSort.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListUnternehmenZahlungsauftragSort.Count)
                {
                    // The unboxing cast accepts only a boxed int; any other type throws and is
                    // caught.
                    int code = (int)value;
                    AOLOUnternehmenZahlungsauftragSort? _myAOLOUnternehmenZahlungsauftragSort = MListUnternehmenZahlungsauftragSort.ElementAtOrDefault(code - 1);
                    if (_myAOLOUnternehmenZahlungsauftragSort != null)
                    {
                        MstrRetVal = _myAOLOUnternehmenZahlungsauftragSort.Bezeichnung;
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
