/*
 * WPF binding converter that shows a decimal as grouped text with two decimals and shows an empty
 * string or a resource text for anything else; ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using GalneLor.Resources.Resources;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Wert umwandeln in als String und verwenden man ein TextBox CommandTextInputBase.
    /// </summary>
    public class AOLOStringToDecimalFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal rWert;
            rWert = 0;
            if (value != null && value is decimal)
            {
                rWert = (decimal)value;
                // Uses the current culture's separators rather than the culture argument; with
                // comma grouping and a dot, 1234567.5 becomes 1,234,567.50.
                return rWert.ToString("#,###,###,###,###,##0.00");
            }

            // Any non-null converter parameter selects the resource text for null or non-decimal
            // values.
            if (parameter == null)
            { return string.Empty; }
            else
            { return AOResource.TXT_unbegrenzt; }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
