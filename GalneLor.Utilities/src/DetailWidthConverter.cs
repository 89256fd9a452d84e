/*
 * Binding converter that sets a details panel's MaxWidth to three times the bound width;
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using GalneLor.Resources;
using GalneLor.Global;
using DevExpress.Xpf.Editors;
using System.Linq.Expressions;
using DevExpress.Xpf.Grid;

namespace GalneLor.Utilities
{
    /// <summary>
    /// MaxWidth für DetailsAccordion/-Expander
    /// </summary>
    public class DetailWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double, so 250 becomes 750; null or another type makes the
            // cast throw.
            return (double)value * 3 ;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
