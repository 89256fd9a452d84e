/*
 * Turns a bound AMAMOLOLohnart into a Visibility. The result is Visible only when its
 * AMALABerechnungsTyp is 5 and AMALAFAKMitKindDetail is true, and Collapsed for everything else,
 * including null and objects of other types. Only one-way binding is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLADetailKindHeaderTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Collapsed is the default, so any failed condition below leaves the element hidden.
            System.Windows.Visibility MVisibility = System.Windows.Visibility.Collapsed;
            AMAMOLOLohnart MAMOLOLohnart = new AMAMOLOLohnart();

            if (value != null)
            {
                if (value is AMAMOLOLohnart)
                {
                    MAMOLOLohnart = (AMAMOLOLohnart)value;
                    if (MAMOLOLohnart != null)
                    {
                        if (MAMOLOLohnart.AMALABerechnungsTyp == 5)
                        {
                            // Comparing with true means only an exact true shows the element.
                            if (MAMOLOLohnart.AMALAFAKMitKindDetail == true)
                            {
                                MVisibility = System.Windows.Visibility.Visible;
                            }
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
