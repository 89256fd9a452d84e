/*
 * Defines the printed forms of the UVG insurance scope as ID and label pairs, with IDs starting at
 * 0, plus a WPF value converter that shows a label for a stored ID. Because IDs 0 to 3 equal their
 * positions, the converter indexes the list by the value directly.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOUVGVersicherungsumfangDruck
{
    public AOLOUVGVersicherungsumfangDruck()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOUVGVersicherungsumfangDruck> GetListUVGVersicherungsumfangDruck()
    {
        // IDs 0 to 3 must stay equal to their list positions for the converter's direct indexing
        // to work.
        List<AOLOUVGVersicherungsumfangDruck> result = new List<AOLOUVGVersicherungsumfangDruck>()
        {
            new AOLOUVGVersicherungsumfangDruck() {ID = 0, Bezeichnung = AOResource.COM_UVGVersicherungsumfangDRUCK_NichtUVGVersichert},
            new AOLOUVGVersicherungsumfangDruck() {ID = 1, Bezeichnung = AOResource.COM_UVGVersicherungsumfang_BUVNBUVmitNBUVAbzug},
            new AOLOUVGVersicherungsumfangDruck() {ID = 2, Bezeichnung = AOResource.COM_UVGVersicherungsumfang_BUVNBUVohneNBUVAbzug},
            new AOLOUVGVersicherungsumfangDruck() {ID = 3, Bezeichnung = AOResource.COM_UVGVersicherungsumfangDRUCK_NurBUVVersichert}
        };

        return result;
    }
}


public class AOLOUVGVersicherungsumfangDruckCodeToStringConverter : IValueConverter
{
    private List<AOLOUVGVersicherungsumfangDruck> MUVGVersicherungsumfangDruck = AOLOUVGVersicherungsumfangDruck.GetListUVGVersicherungsumfangDruck();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // Count is 4, so 0 to 4 pass. A 4 is past the last index and yields null, which
            // returns the space.
            if (value != null &&
                value.IsNumeric() &&
                MUVGVersicherungsumfangDruck.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MUVGVersicherungsumfangDruck.Count)
            {
                int id = (int)value;
                // For example, 3 gives index 3, the NurBUVVersichert entry, and 0 gives the
                // NichtUVGVersichert entry.
                AOLOUVGVersicherungsumfangDruck? eintrag = MUVGVersicherungsumfangDruck.ElementAtOrDefault(id);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }
            return result;
        }
        catch
        {
            // Failed casts or conversions end here with the space.
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
