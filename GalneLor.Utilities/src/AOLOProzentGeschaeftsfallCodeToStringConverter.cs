/*
 * WPF IValueConverter that labels a percentage business-case code using the
 * AOLOLohnartProzentGeschaeftsfall list. That list holds only ID 10, so every other code shows a
 * single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    #region AOLOProzentGeschaeftsfallCodeToStringConverter
    public class AOLOProzentGeschaeftsfallCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohnartProzentGeschaeftsfall> MListLohnartProzentGeschaeftsfall =
            AOLOLohnartProzentGeschaeftsfall.GetListProzentGeschaeftsfall();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";
            try
            {
                // Null and non-numeric input skip the lookup. IsNumeric alone does not make the
                // cast below succeed: the cast needs a boxed int and otherwise falls to the catch.
                if (((value != null) && AALGlobal.IsNumeric(value))
                    && (MListLohnartProzentGeschaeftsfall.Count > 0))
                {
                    int lGLNummer = (int)value;
                    // Example: 10 returns the literal Beschäftigungsgrad text from the lookup
                    // list, while 0 or 20 find no entry and leave the space.
                    AOLOLohnartProzentGeschaeftsfall item = MListLohnartProzentGeschaeftsfall.FirstOrDefault(w => w.ID == lGLNummer);
                    if (item != null)
                    {
                        
                        vBezeichnung = item.Bezeichnung;
                    }
                }
                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }

        /// <summary>
        /// Writing back is not supported; bind one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
