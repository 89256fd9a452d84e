/*
 * Binding converter that turns a numeric template-type ID into its display text, using the list
 * from AOUEMailVorlageTypLohn.GetListVorlageypLohn; each converter instance builds that list once.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Resources;
using GalneLor.Global;
using GalneLor.Utilities;


namespace GalneLor.Utilities
{
    /// <summary>
    /// Der Typ vom Vorlage die im ReportCenter gebraucht wird.
    /// </summary>
    public class AOREVorlageTypLohnCodeToStringConverter : IValueConverter
    {

        /// <summary>
        /// Filled when the instance is created; with the current list, only ID 6000 resolves to a
        /// text.
        /// </summary>
        List<AOUEMailVorlageTypLohn> MListVorlageTypLohn = AOUEMailVorlageTypLohn.GetListVorlageypLohn();


        #region Methoden


        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // The fallback result is a single space, not an empty string, for null, non-numeric or
            // unknown IDs and after any exception.
            string rReturn = " ";
            try
            {
                if (value != null && AALGlobal.IsNumeric(value) && MListVorlageTypLohn != null && MListVorlageTypLohn.Count > 0)
                {
                    // The value is unboxed as int, so a boxed value of another numeric type throws
                    // and is answered by the catch with the fallback.
                    int i = MListVorlageTypLohn.FindIndex(w => w.ID == (int)value);
                    if (i >= 0) rReturn = MListVorlageTypLohn[i].Bezeichnung;
                }
                
                return rReturn;
            }
            catch
            {
                return rReturn;
            }


        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();

        }


        #endregion
    }
}
