/*
 * Picks a row background brush. A row whose Lohnart has both AMALALohnartTyp and
 * AMALABerechnungsTyp set to Liquiditaet turns LightGray. Every other value, null included, gets a
 * transparent brush. Two row shapes are recognised: a row reaching its Lohnart through
 * LohndatenLA, and an AALStrukMitarbeiterLohnkonto row that holds Lohnart itself. ConvertBack
 * throws, so only one-way bindings work.
 */
using GalneLor.Model;
using GalneLor.Global;
using System.Windows.Media;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenLAFocusedRowBackgrondConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Transparent is the default, so rows that are not Liquiditaet show no colour; a new
            // brush is made on each call.
            System.Windows.Media.Brush _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            AMAMOLOLohndatenLA _lohndatenLA = new AMAMOLOLohndatenLA();
            GalneLor.Global.AALStrukLohndatenZeile _strukLohndatenZeile = new GalneLor.Global.AALStrukLohndatenZeile();
            GalneLor.Global.AALStrukMitarbeiterLohnkonto _strukLohnkontoZeile = new AALStrukMitarbeiterLohnkonto();

            if (value is GalneLor.Global.AALStrukLohndatenZeile)
            {
                // A null LohndatenLA is skipped here, as the unfocused-row converter does
                // too.
                _lohndatenLA = ((GalneLor.Global.AALStrukLohndatenZeile)value).LohndatenLA;
                if (_lohndatenLA != null && _lohndatenLA.Lohnart != null &&
                    _lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet &&
                    _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                {
                    _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                }
            }
            // This is a separate if rather than an else-if; a value matching neither type keeps
            // the transparent default.
            if (value is AALStrukMitarbeiterLohnkonto)
            {
                _strukLohnkontoZeile = (AALStrukMitarbeiterLohnkonto)value;
                // Both fields must equal Liquiditaet. For example, a Liquiditaet AMALALohnartTyp
                // with any other AMALABerechnungsTyp stays transparent.
                if (_strukLohnkontoZeile.Lohnart != null &&
                    _strukLohnkontoZeile.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Liquiditaet &&
                    _strukLohnkontoZeile.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Liquiditaet)
                {
                    _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                }
            }

            if (_retBrush != null)
            {
                return _retBrush;
            }

            return System.Windows.Data.Binding.DoNothing;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter 
    }
}
