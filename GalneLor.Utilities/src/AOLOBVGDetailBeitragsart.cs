/*
 * Holds the two BVG detail contribution kinds as ID and label pairs, plus a WPF value converter
 * that maps a stored ID to its label. The converter's list is built once per instance and read by
 * position, which matches the IDs only while they stay 1 and 2 in order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOBVGDetailBeitragsart
{
    public AOLOBVGDetailBeitragsart()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOBVGDetailBeitragsart> GetListBVGDetailBeitragsart()
    {
        List<AOLOBVGDetailBeitragsart> result = new List<AOLOBVGDetailBeitragsart>()
        {
            new AOLOBVGDetailBeitragsart() {ID = 1, Bezeichnung = AOResource.COM_BVGDetailBeitragsart_InProzent },
            new AOLOBVGDetailBeitragsart() {ID = 2, Bezeichnung = AOResource.COM_BVGDetailBeitragsart_FixerBetrag },

        };

        return result;
    }
}

public class AOLOBVGDetailBeitragsartCodeToStringConverter : IValueConverter
{
    private List<AOLOBVGDetailBeitragsart> MBVGDetailBeitragsart = AOLOBVGDetailBeitragsart.GetListBVGDetailBeitragsart();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            if (value != null &&
                value.IsNumeric() &&
                MBVGDetailBeitragsart.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MBVGDetailBeitragsart.Count)
            {
                int id = (int)value;
                // For example, 2 gives index 1, the FixerBetrag entry, while 3 has already failed
                // the upper bound of Count.
                AOLOBVGDetailBeitragsart? eintrag = MBVGDetailBeitragsart.ElementAtOrDefault(id - 1);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch
        {
            // Exceptions from the checks or from the int cast end here with the space, for
            // instance a boxed long that cannot unbox to int.
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
