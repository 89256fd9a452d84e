/*
 * Turns a numeric employment contract code into its label for one-way bindings. It takes the list
 * entry at position code minus one and returns a single space for any value it cannot map.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOArbeitsvertragCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled once for each converter instance, so the labels keep the resource values they had
        /// when the converter was created.
        /// </summary>
        private List<AOLOArbeitsvertrag> MListArbeitsvertrag = AOLOArbeitsvertrag.GetListArbeitsvertrag();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Only codes from 1 to the list count get through. For example 0, 10 or null leave
                // the single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListArbeitsvertrag.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListArbeitsvertrag.Count)
                {
                    int id = (int)value;
                    // Position lookup: code 3 gives index 2, which is the entry with ID 3.
                    AOLOArbeitsvertrag oItem = MListArbeitsvertrag.ElementAtOrDefault(id - 1);
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception raised by the checks or the lookup also produces the single-space
                // default instead of reaching the binding.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no reverse mapping, so a binding that writes back through this converter
            // throws.
            throw new NotImplementedException();
        }
    }
}
