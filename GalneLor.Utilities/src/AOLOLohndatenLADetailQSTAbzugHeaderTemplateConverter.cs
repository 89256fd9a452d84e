/*
 * Gives Visible for a bound AMAMOLOLohnart only when three codes match at once: AMALALohnartTyp
 * 20, AMALABerechnungsTyp 6 and AMALABerechnungsAutoGenSubTyp 8. Any other object, null, or a
 * mismatch in any one code gives Collapsed. ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLADetailQSTAbzugHeaderTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            System.Windows.Visibility MVisibility = System.Windows.Visibility.Collapsed;
            AMAMOLOLohnart MAMOLOLohnart = new AMAMOLOLohnart();

            if (value != null)
            {
                // The type test keeps the cast below from throwing when the bound value is of
                // another type.
                if (value is AMAMOLOLohnart)
                {
                    MAMOLOLohnart = (AMAMOLOLohnart)value;
                    if (MAMOLOLohnart != null)
                    {
                        // For example, codes 20, 6 and 7 pass the first two checks, fail the last
                        // one and stay Collapsed.
                        if (MAMOLOLohnart.AMALALohnartTyp == 20)
                        {
                            if (MAMOLOLohnart.AMALABerechnungsTyp == 6)
                            {
                                if (MAMOLOLohnart.AMALABerechnungsAutoGenSubTyp == 8)
                                {
                                    MVisibility = System.Windows.Visibility.Visible;
                                }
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
