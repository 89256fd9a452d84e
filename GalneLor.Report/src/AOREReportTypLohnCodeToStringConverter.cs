/*
 * WPF value converter that turns a numeric report type ID into its display text for one-way
 * bindings. Each instance loads the catalogue once, in a field initializer, and searches it on
 * every Convert call; null, unknown or unconvertible values yield a single space.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Report
{
    public class AOREReportTypLohnCodeToStringConverter : IValueConverter
    {
        private List<AOREReportTypLohn> MListReportTypLohn = AOREReportTypLohn.GetListReportTypLohn();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string lReturn = " ";
            try
            {
                if (value != null && AALGlobal.IsNumeric(value) && MListReportTypLohn != null && MListReportTypLohn.Count > 0)
                {
                    // The unboxing cast throws for any value that is not a boxed int, even one
                    // IsNumeric accepts, such as a long; the catch then returns the blank.
                    int lid = (int)value;
                    int lIndex = MListReportTypLohn.FindIndex(w => w.ID == lid);
                    if (lIndex >= 0)
                    {
                        lReturn = MListReportTypLohn[lIndex].Bezeichnung;
                    }
                }

                return lReturn;
            }
            catch
            {
                return lReturn;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only display is supported; binding a text back to an ID throws.
            throw new NotSupportedException();
        }
    }
}
