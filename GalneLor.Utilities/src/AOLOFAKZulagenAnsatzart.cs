/*
 * Lists the two FAK allowance rate kinds as ID and label pairs with labels from AOResource, plus a
 * WPF value converter that shows the label for a stored ID. The converter keeps its own copy of
 * the list per instance and reads index ID minus one, so IDs 1 and 2 must match their positions.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOFAKZulagenAnsatzart
{
    public AOLOFAKZulagenAnsatzart()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    /// <summary>
    /// A new list is built on every call, so the converter's copy and any caller's list are
    /// separate.
    /// </summary>
    public static List<AOLOFAKZulagenAnsatzart> GetListFAKZulagenAnsatzart()
    {
        List<AOLOFAKZulagenAnsatzart> result = new List<AOLOFAKZulagenAnsatzart>()
        {
            new AOLOFAKZulagenAnsatzart() {ID = 1, Bezeichnung = AOResource.COM_FAKZulagenAnsatzart_Unterscheidung_Alter},
            new AOLOFAKZulagenAnsatzart() {ID = 2, Bezeichnung = AOResource.COM_FAKZulagenAnsatzart_Unterscheidung_Anzahl_Kinder},
        };

        return result;
    }
}


public class AOLOFAKZulagenAnsatzartCodeToStringConverter : IValueConverter
{
    private List<AOLOFAKZulagenAnsatzart> MFAKZulagenAnsatzart = AOLOFAKZulagenAnsatzart.GetListFAKZulagenAnsatzart();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            if (value != null &&
                value.IsNumeric() &&
                MFAKZulagenAnsatzart.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MFAKZulagenAnsatzart.Count)
            {
                int id = (int)value;
                // For example, 2 gives index 1, the Unterscheidung_Anzahl_Kinder entry, and 0
                // gives index -1 and no entry.
                AOLOFAKZulagenAnsatzart? eintrag = MFAKZulagenAnsatzart.ElementAtOrDefault(id - 1);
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
    /// Only one-way conversion is available, because this method throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
