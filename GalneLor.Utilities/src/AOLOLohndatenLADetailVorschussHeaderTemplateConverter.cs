/*
 * Returns Visible when the bound object is an AMAMOLOLohnart with AMALABerechnungsTyp 8, whatever
 * its AMALALohnartTyp. It returns Collapsed otherwise, including for null or any other type.
 * ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLADetailVorschussHeaderTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            System.Windows.Visibility MVisibility = System.Windows.Visibility.Collapsed;
            AMAMOLOLohnart MAMOLOLohnart = new AMAMOLOLohnart();

            if (value != null)
            {
                if (value is AMAMOLOLohnart)
                {
                    MAMOLOLohnart = (AMAMOLOLohnart)value;
                    if (MAMOLOLohnart != null)
                    {
                        // Unlike the other header converters here, no AMALALohnartTyp condition
                        // applies, so a value of 8 here is enough on its own to show the element.
                        if (MAMOLOLohnart.AMALABerechnungsTyp == 8)
                        {
                            MVisibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
            return MVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
