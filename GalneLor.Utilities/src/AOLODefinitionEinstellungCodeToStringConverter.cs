/*
 * Turns a numeric code, 1 or 2, into the label of the matching definition kind for one-way
 * bindings, and shows a single space for any other value.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLODefinitionEinstellungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once when the converter is created, so the labels are fixed for the life of that
        /// instance.
        /// </summary>
        private List<AOLODefinitionEinstellung> MListDefintionEinstellung = AOLODefinitionEinstellung.GetListDefinitionEinstellung();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Only 1 and 2 pass with the current two-entry list; 0, 3 or null leave the
                // single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListDefintionEinstellung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListDefintionEinstellung.Count)
                {
                    int id = (int)value;
                    // Code 2 gives index 1, the Individuell entry.
                    AOLODefinitionEinstellung oItem = MListDefintionEinstellung.ElementAtOrDefault(id - 1);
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
            // There is no reverse mapping, so a binding must be one-way.
            throw new NotImplementedException();
        }
    }
}
