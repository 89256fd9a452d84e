/*
 * Turns a numeric professional-position code into its label for one-way bindings. It uses the list
 * entry at position code minus one and gives a single space for codes it cannot map.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOBeruflicheStellungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled once per converter instance, so later resource changes do not reach the labels of
        /// an existing converter.
        /// </summary>
        private List<AOLOBeruflicheStellung> MListBeruflicheStellung = AOLOBeruflicheStellung.GetListBeruflicheStellung();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Only codes from 1 to 5 reach the lookup; anything else keeps the single-space
                // result.
                if (value != null && AALGlobal.IsNumeric(value) && MListBeruflicheStellung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListBeruflicheStellung.Count)
                {
                    int id = (int)value;
                    // Code 1 gives index 0, the OberesKader entry.
                    AOLOBeruflicheStellung oItem = MListBeruflicheStellung.ElementAtOrDefault(id - 1);
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception in the checks or the lookup returns the single-space default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; writing back throws.
            throw new NotImplementedException();
        }
    }
}
