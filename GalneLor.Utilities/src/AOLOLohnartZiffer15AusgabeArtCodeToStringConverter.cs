/*
 * WPF IValueConverter that turns a Ziffer 15 output-mode code into its label. Instead of matching
 * IDs, it treats the code as a one-based position in the list built when the converter is created.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    #region AOLOLohnartZiffer15AusgabeArtCodeToStringConverter
    public class AOLOLohnartZiffer15AusgabeArtCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohnartZiffer15AusgabeArt> MListLohnartLohnausweisZiffer15AusgabeArt =
            AOLOLohnartZiffer15AusgabeArt.GetListLohnartLohnausweisZiffer15AusgabeArt();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";
            try
            {
                // The range check keeps the code within 1..Count, which is 1..2 here.
                // System.Convert.ToInt32 accepts other numeric types, but the unboxing cast below
                // still needs a boxed int; otherwise the catch returns the space.
                if (((value != null) && AALGlobal.IsNumeric(value))
                    && ((MListLohnartLohnausweisZiffer15AusgabeArt.Count > 0) && (System.Convert.ToInt32(value) > 0) && 
                    (System.Convert.ToInt32(value) <= MListLohnartLohnausweisZiffer15AusgabeArt.Count)))
                {
                    int lGLNummer = (int)value;
                    // This is a position lookup: code 2 reads index 1, the second entry. It gives
                    // the right label only while each entry's ID equals its position plus one.
                    AOLOLohnartZiffer15AusgabeArt item = MListLohnartLohnausweisZiffer15AusgabeArt.ElementAtOrDefault(lGLNummer - 1);
                    if (item != null)
                    {
                        vBezeichnung = item.Bezeichnung;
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
        /// Conversion is one-way only; this throws if a binding tries to write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
