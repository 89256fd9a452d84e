/*
 * Shows an element only for an AMAMOLOLohnart whose AMALALohnartTyp is 20 and whose
 * AMALABerechnungsTyp is 13; the sub-type code is not looked at. Null, other types and other code
 * pairs give Collapsed, and binding back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLADetailQSTKorrekturHeaderTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Starts hidden, so every path that skips the checks returns Collapsed.
            System.Windows.Visibility MVisibility = System.Windows.Visibility.Collapsed;
            AMAMOLOLohnart MAMOLOLohnart = new AMAMOLOLohnart();

            if (value != null)
            {
                if (value is AMAMOLOLohnart)
                {
                    MAMOLOLohnart = (AMAMOLOLohnart)value;
                    if (MAMOLOLohnart != null)
                    {
                        if (MAMOLOLohnart.AMALALohnartTyp == 20)
                        {
                            // With AMALALohnartTyp 20 but AMALABerechnungsTyp 6, the result stays
                            // Collapsed.
                            if (MAMOLOLohnart.AMALABerechnungsTyp == 13)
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
