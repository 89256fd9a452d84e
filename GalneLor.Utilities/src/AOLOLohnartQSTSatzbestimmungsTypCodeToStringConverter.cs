/*
 * WPF IValueConverter that maps an integer QSTSatzbestimmungsTyp ID to its label. It searches by
 * ID in the list that AOLOLohnartQSTSatzbestimmungsTyp.GetListLohnartQSTSatzbestimmungsTyp returns
 * when the converter is created.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    #region AOLOLohnartQSTSatzbestimmungsTypCodeToStringConverter
    public class AOLOLohnartQSTSatzbestimmungsTypCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohnartQSTSatzbestimmungsTyp> MListLohnartQSTSatzbestimmungsTyp = AOLOLohnartQSTSatzbestimmungsTyp.GetListLohnartQSTSatzbestimmungsTyp();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";
            try
            {
                // Unlike the sibling converters, this one has no IsNumeric check. Any value that
                // is not a boxed int fails the unboxing cast below, lands in the catch and yields
                // the single-space fallback.
                if (((value != null) && (MListLohnartQSTSatzbestimmungsTyp != null)) && (MListLohnartQSTSatzbestimmungsTyp.Count > 0))
                {
                    int Wert = (int)value;
                    // When no entry matches, index is -1, the branch is skipped and the space is
                    // returned.
                    int index = MListLohnartQSTSatzbestimmungsTyp.FindIndex(w => w.ID == Wert);
                    if (index >= 0)
                    {
                        vBezeichnung = MListLohnartQSTSatzbestimmungsTyp[index].Bezeichnung;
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
        /// Writing back is not supported, so use this converter only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
