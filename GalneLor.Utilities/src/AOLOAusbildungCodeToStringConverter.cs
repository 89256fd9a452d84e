/*
 * Turns a numeric education code into its label for one-way bindings. It reads the list entry at
 * position code minus one and falls back to a single space.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOAusbildungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance. Labels therefore reflect the resource values at the
        /// moment the converter was created.
        /// </summary>
        private List<AOLOAusbildung> MListAusbildung = AOLOAusbildung.GetListAusbildung();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // The range check keeps the position lookup inside the list. A code of 12 or -1
                // leaves the single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListAusbildung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListAusbildung.Count)
                {
                    int id = (int)value;
                    // Code 5 becomes index 4, the entry with ID 5.
                    AOLOAusbildung oItem = MListAusbildung.ElementAtOrDefault(id - 1);
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception in the checks or the lookup is caught and returns the single-space
                // default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported; writing back throws.
            throw new NotImplementedException();
        }
    }
}
