/*
 * Lists the two BVG contribution kinds as ID and label pairs from AOResource, plus a WPF value
 * converter that shows the matching label for a stored ID. Each converter instance loads the list
 * once and indexes it by the ID minus one, so IDs 1 and 2 must stay in that order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOBVGBeitragsart
{
    public AOLOBVGBeitragsart()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOBVGBeitragsart> GetListBVGBeitragsart()
    {
        List<AOLOBVGBeitragsart> result = new List<AOLOBVGBeitragsart>()
        {
            new AOLOBVGBeitragsart() {ID = 1, Bezeichnung = AOResource.COM_BVGBeitragsart_FixerBeitrag },
            new AOLOBVGBeitragsart() {ID = 2, Bezeichnung = AOResource.COM_BVGBeitragsart_BerechneterBeitrag },

        };

        return result;
    }
}

public class AOLOBVGBeitragsartCodeToStringConverter : IValueConverter
{
    private List<AOLOBVGBeitragsart> MBVGBeitragsart = AOLOBVGBeitragsart.GetListBVGBeitragsart();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // Zero passes this check, but it becomes index -1, for which ElementAtOrDefault
            // returns null, so 0 still yields the space.
            if (value != null &&
                value.IsNumeric() &&
                MBVGBeitragsart.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MBVGBeitragsart.Count)
            {
                int id = (int)value;
                AOLOBVGBeitragsart? eintrag = MBVGBeitragsart.ElementAtOrDefault(id - 1);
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

    /// <summary>
    /// This throws, so the converter only works in bindings that never write back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
