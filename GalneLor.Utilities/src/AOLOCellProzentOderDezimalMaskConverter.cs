/*
 * Returns a boxed bool that is true only for an AALStrukVersicherungBVGKoordinierterLohn whose
 * VersicherungDetailBVG exists and whose AMAVDBVGBeitragsart equals the Prozent code of
 * AOUTools.AOLiderungProzentOderDezimalBVG. Null, any other type or any other Beitragsart gives
 * false. ConvertBack throws, so only one-way bindings can use it.
 */
using GalneLor.Global;
using GalneLor.Model;
using DevExpress.Xpf.Editors.Settings;
using System;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOCellProzentOderDezimalMaskConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            bool _retVal = false;
            GalneLor.Global.AALStrukVersicherungBVGKoordinierterLohn _strukVersicherungBVGKoordinerierterLohn;
            if (value != null && value is GalneLor.Global.AALStrukVersicherungBVGKoordinierterLohn)
            {
                _strukVersicherungBVGKoordinerierterLohn = (GalneLor.Global.AALStrukVersicherungBVGKoordinierterLohn)value;
                // A row without VersicherungDetailBVG counts as not Prozent; the && short-circuit
                // keeps AMAVDBVGBeitragsart from being read on null.
                if(_strukVersicherungBVGKoordinerierterLohn.VersicherungDetailBVG != null && _strukVersicherungBVGKoordinerierterLohn.VersicherungDetailBVG.AMAVDBVGBeitragsart == (int)AOUTools.AOLiderungProzentOderDezimalBVG.Prozent)
                {
                    _retVal = true;
                }
            }
            return _retVal;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter 
    }

}
