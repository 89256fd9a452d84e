/*
 * Lists the UVG ZKTG contribution kinds as ID and label pairs, plus a WPF value converter that
 * shows the label for a stored ID. The list is ordered 2, 3, 1, and the converter searches by ID
 * with FindIndex, so that order does not affect the lookup.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOUVGZKTGBeitragsart
{
    public AOLOUVGZKTGBeitragsart()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOUVGZKTGBeitragsart> GetListUVGZKTGBeitragsart()
    {
        List<AOLOUVGZKTGBeitragsart> result = new List<AOLOUVGZKTGBeitragsart>()
        {
            new AOLOUVGZKTGBeitragsart() {ID = 2, Bezeichnung = AOResource.COM_UVGZKTGBeitragsart_AbgerechneterLohn},
            new AOLOUVGZKTGBeitragsart() {ID = 3, Bezeichnung = AOResource.COM_UVGZKTGBeitragsart_FixeLohnsumme},
            new AOLOUVGZKTGBeitragsart() {ID = 1, Bezeichnung = AOResource.COM_UVGZKTGBeitragsart_NichtVersichert}
        };

        return result;
    }
}


public class AOLOUVGZKTGBeitragsartCodeToStringConverter : IValueConverter
{
    private List<AOLOUVGZKTGBeitragsart> MUVGZKTGBeitragsart = AOLOUVGZKTGBeitragsart.GetListUVGZKTGBeitragsart();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // No range check is made: any int reaches FindIndex, and an int with no matching ID
            // leaves the space.
            if (value != null &&
                value.IsNumeric() &&
                MUVGZKTGBeitragsart != null &&
                MUVGZKTGBeitragsart.Count > 0)
            {
                int _id = (int)value;
                // FindIndex returns -1 when no entry matches. For example, 1 finds index 2, the
                // NichtVersichert entry, while 7 gives -1.
                int index = MUVGZKTGBeitragsart.FindIndex(w => w.ID == _id);
                if (index >= 0)
                    result = MUVGZKTGBeitragsart[index].Bezeichnung;
            }

            return result;
        }
        catch
        {
            return result;
        }
    }

    /// <summary>
    /// ConvertBack throws, so only one-way bindings can use this converter.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
