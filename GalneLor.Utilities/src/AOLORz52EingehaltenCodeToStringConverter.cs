/*
 * Turns a numeric code into the Eingehalten or NichtEingehalten label for one-way bindings, using
 * position code minus one. Any other value gives a single space.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLORz52EingehaltenCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Created once per converter instance, so the labels keep the resource values from that
        /// moment.
        /// </summary>
        private List<AOLORz52Eingehalten> MListRz52Eingehalten = AOLORz52Eingehalten.GetListRz52Eingehalten();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Only codes 1 and 2 pass. For example 0 or 3 return the single-space default.
                if (value != null && AALGlobal.IsNumeric(value) && MListRz52Eingehalten.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListRz52Eingehalten.Count)
                {
                    int id = (int)value;
                    // Code 1 gives index 0, the Eingehalten entry.
                    AOLORz52Eingehalten oItem = MListRz52Eingehalten.ElementAtOrDefault(id - 1);
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception while checking or looking up yields the single-space default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing back is not supported and throws.
            throw new NotImplementedException();
        }
    }
}
