/*
 * Offers the two certificate kinds, Lohnausweis and Rentenbescheinigung, as ID and label pairs,
 * plus a WPF value converter that shows the label for a stored ID. The converter keeps its list in
 * a field named MUVGVersicherungsumfang and reads it at index ID minus one.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOLohnausweisRenten
{
    public AOLOLohnausweisRenten()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    /// <summary>No certificate kind chosen yet (stored as 0).</summary>
    public static AOLOLohnausweisRenten Unbestimmt => null;

    /// <summary>
    /// Unbestimmt is not part of this list, so the list holds only IDs 1 and 2.
    /// </summary>
    public static List<AOLOLohnausweisRenten> GetListLohnausweisRenten()
    {
        List<AOLOLohnausweisRenten> result = new List<AOLOLohnausweisRenten>()
        {
            new AOLOLohnausweisRenten() {ID = 1, Bezeichnung = AOResource.COM_LohnausweisRenten_Lohnausweis },
            new AOLOLohnausweisRenten() {ID = 2, Bezeichnung = AOResource.COM_LohnausweisRenten_Rentenbescheinigung },

        };

        return result;
    }
}


public class AOLOLohnausweisRentenCodeToStringConverter : IValueConverter
{
    private List<AOLOLohnausweisRenten> MUVGVersicherungsumfang = AOLOLohnausweisRenten.GetListLohnausweisRenten();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // The range starts at 1, so 0 is shown as the single space.
            if (value != null &&
                value.IsNumeric() &&
                MUVGVersicherungsumfang.Count > 0 &&
                System.Convert.ToInt32(value) > 0 &&
                System.Convert.ToInt32(value) <= MUVGVersicherungsumfang.Count)
            {
                int id = (int)value;
                // For example, 2 gives index 1, the Rentenbescheinigung entry.
                AOLOLohnausweisRenten? eintrag = MUVGVersicherungsumfang.ElementAtOrDefault(id - 1);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch (Exception ex)
        {
            // Every exception raised in the checks or the cast is swallowed, and the space is
            // returned.
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
