/*
 * WPF IValueConverter that turns a numeric QSTAusscheidungAuslandtage type ID into its label. It
 * looks the ID up in a list built once for each converter instance. Conversion works one way only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    #region AOLOLohnartQSTAusscheidungAuslandtageTypCodeToStringConverter
    public class AOLOLohnartQSTAusscheidungAuslandtageTypCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohnartQSTAusscheidungAuslandtageTyp> MListLohnartQSTAusscheidungAuslandtageTyp = AOLOLohnartQSTAusscheidungAuslandtageTyp.GetListLohnartQSTAusscheidungAuslandtageTyp();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // A single space is the result for null, non-numeric, unmatched or failing input.
            string vBezeichnung = " ";
            try
            {
                if (((
                        (value != null) 
                        && AALGlobal.IsNumeric(value)) 
                        && (MListLohnartQSTAusscheidungAuslandtageTyp != null)) 
                    && (MListLohnartQSTAusscheidungAuslandtageTyp.Count > 0))
                {
                    // The unboxing cast succeeds only for a boxed int. Another numeric type such
                    // as long or decimal throws InvalidCastException, and the catch then returns
                    // the space. Example: 20 yields the AktuellesJahr label, and 25 yields the
                    // space.
                    int Wert = (int)value;
                    // FindIndex returns -1 when no entry has the ID, which leaves the fallback in
                    // place.
                    int index = MListLohnartQSTAusscheidungAuslandtageTyp.FindIndex(w => w.ID == Wert);
                    if (index >= 0)
                    {
                        vBezeichnung = MListLohnartQSTAusscheidungAuslandtageTyp[index].Bezeichnung;
                    }
                }
                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }

        /// <summary>
        /// ConvertBack throws, so bindings that use this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
