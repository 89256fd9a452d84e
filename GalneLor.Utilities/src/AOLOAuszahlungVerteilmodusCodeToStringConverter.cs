/*
 * Turns a numeric distribution-mode code into its label for one-way bindings. It takes the list
 * entry at position code minus one and shows a single space for anything outside 1 to 3.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOAuszahlungVerteilmodusCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance, so each label keeps the resource value it had when
        /// the converter was created.
        /// </summary>
        private List<AOLOAuszahlungVerteilmodus> MListAuszahlungsVerteilmodus = AOLOAuszahlungVerteilmodus.GetListAuszahlungsVerteilnodus();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Rejects null, non-numeric values and codes outside 1 to the list count before
                // indexing. For example 0 or 4 leave the single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListAuszahlungsVerteilmodus.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListAuszahlungsVerteilmodus.Count)
                {
                    int id = (int)value;
                    // Code 3 gives index 2, the Rest entry.
                    AOLOAuszahlungVerteilmodus oItem = MListAuszahlungsVerteilmodus.ElementAtOrDefault(id - 1);
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception raised while checking or looking up is swallowed, and the
                // single-space default is returned.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing a label back to a code is not supported and throws.
            throw new NotImplementedException();
        }
    }
}
