/*
 * WPF IValueConverter that shows the label for an employee pay-data status code. It searches by ID
 * in the two-entry status list created with each converter instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenMitarbeiterStatusCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohndatenMitarbeiterStatus> MListLohndatenMitarbeiterStatus = AOLOLohndatenMitarbeiterStatus.GetListLohndatenMitarbeiterStatus();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";
            try
            {
                if (((value != null) && AALGlobal.IsNumeric(value)) &&
                    (MListLohndatenMitarbeiterStatus.Count > 0))
                {
                    // Example: 20 finds the second entry's label. 40 is only in the payout status
                    // list, so it yields the single-space fallback, as do values that are not a
                    // boxed int, because they fail this cast and land in the catch.
                    int lGLNummer = (int)value;
                    AOLOLohndatenMitarbeiterStatus item = MListLohndatenMitarbeiterStatus.FirstOrDefault(w => w.ID == lGLNummer);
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
        /// Writing back is not supported; bindings must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
