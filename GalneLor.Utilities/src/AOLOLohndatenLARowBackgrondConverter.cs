/*
 * Returns a boxed bool rather than a brush. It is true when the bound row's Lohnart has both
 * AMALALohnartTyp and AMALABerechnungsTyp equal to Liquiditaet, the same test the focused-row
 * converters use. A row holding LohndatenLA is checked through LohndatenLA.Lohnart; otherwise an
 * AALStrukMitarbeiterLohnkonto row is checked through its own Lohnart. Null, other types and rows
 * without Lohnart give false. ConvertBack throws.
 */
using GalneLor.Model;
using GalneLor.Global;
using System.Windows.Media;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLARowBackgrondConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            bool _retBool = false;
            System.Windows.Media.Color _retColor = System.Windows.Media.Colors.White;
            AMAMOLOLohndatenLA _lohndatenLA = new AMAMOLOLohndatenLA();

            GalneLor.Global.AALStrukLohndatenZeile _strukLohndatenZeile = new GalneLor.Global.AALStrukLohndatenZeile();
            GalneLor.Global.AALStrukMitarbeiterLohnkonto _strukLohnkontoZeile = new AALStrukMitarbeiterLohnkonto();
            if (value != null)
            {
                // An if/else-if pair: the LohndatenLA row type is tested first, and the
                // AALStrukMitarbeiterLohnkonto test runs only when that type check fails.
                if (value is GalneLor.Global.AALStrukLohndatenZeile)
                {
                    _strukLohndatenZeile = (GalneLor.Global.AALStrukLohndatenZeile)value;
                    // A missing LohndatenLA or Lohnart leaves the result false rather than
                    // throwing.
                    if (_strukLohndatenZeile.LohndatenLA != null && _strukLohndatenZeile.LohndatenLA.Lohnart != null)
                    {
                        _lohndatenLA = _strukLohndatenZeile.LohndatenLA;
                        if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet && _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                        {
                            _retBool = true;
                            _retColor = System.Windows.Media.Colors.LightGray;
                        }
                    }
                }
                else if (value is AALStrukMitarbeiterLohnkonto)
                {
                    _strukLohnkontoZeile = (AALStrukMitarbeiterLohnkonto)value;
                    // The null check comes first in the && chain, so short-circuiting keeps the
                    // Liquiditaet comparisons from touching a null Lohnart.
                    if (_strukLohnkontoZeile.Lohnart != null && _strukLohnkontoZeile.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet && _strukLohnkontoZeile.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                    {
                        _retBool = true;
                        _retColor = System.Windows.Media.Colors.LightGray;
                    }
                }
            }

            // True only after one of the two Liquiditaet tests matched; null input, unrecognised
            // types and non-Liquiditaet rows return false.
            return _retBool;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter 
    }
}
