/*
 * Foreground counterpart of the focused-row background: Liquiditaet rows, with both
 * AMALALohnartTyp and AMALABerechnungsTyp equal to Liquiditaet, get a Black brush. The same two
 * row shapes are recognised. Unlike the background converter, no brush is made for other rows; the
 * converter returns Binding.DoNothing for them, so the target keeps its current foreground.
 * ConvertBack throws.
 */
using GalneLor.Model;
using GalneLor.Global;
using System.Windows.Media;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLAFocusedRowForegrondConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Null means no match until a Liquiditaet test sets a brush, and this null is what
            // sends non-matching rows to Binding.DoNothing.
            System.Windows.Media.Brush _retBrush = null;
            AMAMOLOLohndatenLA _lohndatenLA = new AMAMOLOLohndatenLA();
            GalneLor.Global.AALStrukLohndatenZeile _strukLohndatenZeile = new GalneLor.Global.AALStrukLohndatenZeile();
            GalneLor.Global.AALStrukMitarbeiterLohnkonto _strukLohnkontoZeile = new AALStrukMitarbeiterLohnkonto();

            if (value is GalneLor.Global.AALStrukLohndatenZeile)
            {
                // A null LohndatenLA counts as no match.
                _lohndatenLA = ((GalneLor.Global.AALStrukLohndatenZeile)value).LohndatenLA;
                // The && chain short-circuits, so a missing LohndatenLA or Lohnart stops before
                // any field is read.
                if (_lohndatenLA != null && _lohndatenLA.Lohnart != null &&
                    _lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet &&
                    _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                {
                    _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                }
            }

            if (value is AALStrukMitarbeiterLohnkonto)
            {
                _strukLohnkontoZeile = (AALStrukMitarbeiterLohnkonto)value;
                // The AALStrukMitarbeiterLohnkonto row carries Lohnart directly, so only that
                // reference needs a null check.
                if (_strukLohnkontoZeile.Lohnart != null &&
                    _strukLohnkontoZeile.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet &&
                    _strukLohnkontoZeile.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                {
                    _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                }
            }

            if (_retBrush != null)
            {
                return _retBrush;
            }

            // DoNothing makes the binding skip this update, so the foreground keeps whatever value
            // it had instead of being reset.
            return System.Windows.Data.Binding.DoNothing;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter 
    }
}
