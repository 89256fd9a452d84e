/*
 * Pairs two kinds, IDs 1 and 2, with resource texts and lets a WPF binding display the text for a
 * stored ID. The converter reads the ID as a 1-based list position after checking that it lies
 * between 1 and the list count. Null, non-numeric, out-of-range or failing input yields a single
 * space.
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
    public class AOLOUnternemenFinanzInstitutVerbindungsArt
    {
        public AOLOUnternemenFinanzInstitutVerbindungsArt()
        {
                 
        }

        public int ID { get; set; }

        /// <summary>
        /// Declared nullable. If an entry's text were null, Convert would return null rather than
        /// the space.
        /// </summary>
        public string? Bezeichnung { get; set; }

        public static List<AOLOUnternemenFinanzInstitutVerbindungsArt> GetListFinanzInstitutVerbindungsArt()
        {
            return new List<AOLOUnternemenFinanzInstitutVerbindungsArt>
            {
                new AOLOUnternemenFinanzInstitutVerbindungsArt{ ID = 1, Bezeichnung = AOResource.COM_FinanzInstitutVerbindungsArt_AgroDirekt },
                new AOLOUnternemenFinanzInstitutVerbindungsArt{ ID = 2, Bezeichnung = AOResource.COM_FinanzInstitutVerbindungsArt_Manuell }
            };
        }
    }

    public class AOLOUnternemenFinanzInstitutVerbindungsArtCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled once per instance, so the texts are those current at construction.
        /// </summary>
        List<AOLOUnternemenFinanzInstitutVerbindungsArt> MListFinanzInstitutVerbindungsArt = AOLOUnternemenFinanzInstitutVerbindungsArt.GetListFinanzInstitutVerbindungsArt();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string mstrRetVal = " ";
            try
            {
                if (value != null && value.IsNumeric() && MListFinanzInstitutVerbindungsArt.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListFinanzInstitutVerbindungsArt.Count)
                {
                    // The cast needs a boxed int, so a value of another numeric type throws and
                    // the catch returns the space.
                    int code = (int)value;
                    // For ID 2, this takes element 1, the second entry of
                    // GetListFinanzInstitutVerbindungsArt.
                    AOLOUnternemenFinanzInstitutVerbindungsArt? _myAOLOFinanzInstitutVerbindungsArt = MListFinanzInstitutVerbindungsArt.ElementAtOrDefault(code - 1);
                    if (_myAOLOFinanzInstitutVerbindungsArt != null)
                    {
                        mstrRetVal = _myAOLOFinanzInstitutVerbindungsArt.Bezeichnung;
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
