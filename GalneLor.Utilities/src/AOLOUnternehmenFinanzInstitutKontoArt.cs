/*
 * Defines two kinds, IDs 1 and 2, with resource texts, and a one-way WPF converter that shows the
 * text for a stored ID. The converter checks the ID against the list count and then takes the
 * element at ID minus one, so the list order and the IDs must match. Anything it can't map, and
 * any exception on the way, gives a single space.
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
    public class AOLOUnternemenFinanzInstitutKontoArt
    {
        public AOLOUnternemenFinanzInstitutKontoArt()
        {
                 
        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public static List<AOLOUnternemenFinanzInstitutKontoArt> GetListFinanzInstitutKontoArt()
        {
            return new List<AOLOUnternemenFinanzInstitutKontoArt>
            {
                new AOLOUnternemenFinanzInstitutKontoArt{ ID = 1, Bezeichnung = AOResource.COM_FinanzInstitutKontoArt_Konto },
                new AOLOUnternemenFinanzInstitutKontoArt{ ID = 2, Bezeichnung = AOResource.COM_FinanzInstitutKontoArt_Bar }
            };
        }
    }

    public class AOLOUnternemenFinanzInstitutKontoArtCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Each converter instance holds its own list, read from the resources at construction.
        /// </summary>
        List<AOLOUnternemenFinanzInstitutKontoArt> MListFinanzInstitutKontoArt = AOLOUnternemenFinanzInstitutKontoArt.GetListFinanzInstitutKontoArt();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string mstrRetVal = " ";
            try
            {
                // Example: 1 gives index 0, the first entry; 0 or 5 fail the range test and return
                // the space.
                if (value != null && value.IsNumeric() && MListFinanzInstitutKontoArt.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListFinanzInstitutKontoArt.Count)
                {
                    // Unboxing requires a boxed int, so other numeric types end up in the catch.
                    int code = (int)value;
                    AOLOUnternemenFinanzInstitutKontoArt? _myAOLOFinanzInstitutKontoArt = MListFinanzInstitutKontoArt.ElementAtOrDefault(code - 1);
                    if (_myAOLOFinanzInstitutKontoArt != null)
                    {
                        mstrRetVal = _myAOLOFinanzInstitutKontoArt.Bezeichnung;
                    }
                }
                return mstrRetVal;
            }
            catch
            {
                return mstrRetVal;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
