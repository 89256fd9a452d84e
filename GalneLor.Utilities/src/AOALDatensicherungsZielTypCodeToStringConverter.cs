/*
 * Maps a numeric ID from the view to the Bezeichnung of the matching AOALDatensicherungsZielTyp
 * entry. It searches a list that each converter instance loads once, when the instance is created.
 * A null or non-numeric value, a null or empty list, an ID with no entry, or any exception all
 * yield a single space. ConvertBack throws, so only one-way bindings can use it.
 */
using GalneLor.Global;
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public class AOALDatensicherungsZielTypCodeToStringConverter : System.Windows.Data.IValueConverter
    {
        List<AOALDatensicherungsZielTyp> MListDatensicherungsZielTyp = AOALDatensicherungsZielTyp.GetListDatensicherungsTyp();
        #region Interface IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string _retStr = " ";
            try
            {
                if (value != null && AALGlobal.IsNumeric(value) && MListDatensicherungsZielTyp != null && MListDatensicherungsZielTyp.Count > 0)
                {
                    // The unboxing cast succeeds only for a boxed int; any other boxed numeric
                    // type throws here, and the catch returns the single space.
                    int _id = (int)value;
                    // FindIndex returns the first entry with this ID, or -1 when none has it.
                    int _listIndex = MListDatensicherungsZielTyp.FindIndex(w => w.ID == _id);
                    if (_listIndex >= 0)
                        _retStr = MListDatensicherungsZielTyp[_listIndex].Bezeichnung;
                }
                return _retStr;
            }
            catch
            {
                return _retStr;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter
    }
}
