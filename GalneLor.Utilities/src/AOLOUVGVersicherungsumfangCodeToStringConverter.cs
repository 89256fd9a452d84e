/*
 * A WPF value converter that shows the label of a UVG insurance-scope entry for a stored code. It
 * uses a list fetched once per instance from
 * AOLOUVGVersicherungsumfang.GetListUVGVersicherungsumfang and indexes that list directly by the
 * value.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOUVGVersicherungsumfangCodeToStringConverter : IValueConverter
{
    private List<AOLOUVGVersicherungsumfang> MUVGVersicherungsumfang = AOLOUVGVersicherungsumfang.GetListUVGVersicherungsumfang();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // The range is 0 to Count inclusive. A value equal to Count is one past the last
            // index, so ElementAtOrDefault returns null and the space stays.
            if (value != null &&
                value.IsNumeric() &&
                MUVGVersicherungsumfang.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MUVGVersicherungsumfang.Count)
            {
                int id = (int)value;
                // No one is subtracted here: the value itself is the index, so 0 selects the first
                // element.
                AOLOUVGVersicherungsumfang? eintrag = MUVGVersicherungsumfang.ElementAtOrDefault(id);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch
        {
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
