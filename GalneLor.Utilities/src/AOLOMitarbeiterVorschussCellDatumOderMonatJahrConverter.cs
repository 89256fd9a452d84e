/*
 * Returns a boxed bool for a Vorschuss cell: true when the bound row's MitarbeiterVorschuss has
 * AMAMVVorschussTyp equal to the Raten code, false otherwise. It accepts two row shapes,
 * AALStrukMitarbeiterVorschuss and AALStrukMitarbeiterOffeneVorschuesseDetail, and both expose
 * MitarbeiterVorschuss. Null and other types give false. ConvertBack throws, so bindings must be
 * one-way.
 */
using GalneLor.Global;
using GalneLor.Model;
using DevExpress.Xpf.Editors.Settings;
using System;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOMitarbeiterVorschussCellDatumOderMonatJahrConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            bool _retVal = false;
            GalneLor.Global.AALStrukMitarbeiterVorschuss _strukMitarbeiterVorschuss;
            GalneLor.Global.AALStrukMitarbeiterOffeneVorschuesseDetail _strukMitarbeiterOffeneVorschuesseDetail;
            // Null input skips both type checks and returns false.
            if (value != null)
            {
                if(value is GalneLor.Global.AALStrukMitarbeiterVorschuss)
                {
                    _strukMitarbeiterVorschuss = (GalneLor.Global.AALStrukMitarbeiterVorschuss)value;
                    // A row without MitarbeiterVorschuss counts as not Raten, and the &&
                    // short-circuit stops before AMAMVVorschussTyp is read.
                    if (_strukMitarbeiterVorschuss.MitarbeiterVorschuss != null && _strukMitarbeiterVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AOUTools.AOLOVorschussTyp.Raten)
                    {
                        _retVal = true;
                    }
                }
                // A separate if; a detail row runs the same Raten test through its own
                // MitarbeiterVorschuss.
                if (value is GalneLor.Global.AALStrukMitarbeiterOffeneVorschuesseDetail)
                {
                    _strukMitarbeiterOffeneVorschuesseDetail = (GalneLor.Global.AALStrukMitarbeiterOffeneVorschuesseDetail)value;
                    if (_strukMitarbeiterOffeneVorschuesseDetail.MitarbeiterVorschuss != null && _strukMitarbeiterOffeneVorschuesseDetail.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AOUTools.AOLOVorschussTyp.Raten)
                    {
                        _retVal = true;
                    }
                }
            }

            // True only when one of the two Raten tests matched; any other AMAMVVorschussTyp
            // returns false.
            return _retVal;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter 
    }
}
