/*
 * Defines eight Verwandschaftsgrad entries as ID and label pairs from AOResource, plus a WPF value
 * converter, AOLOVerwandtschaftsGradCodeToStringConverter, that shows the label for a stored ID.
 * The converter loads the list once per instance and reads index ID minus one, so the IDs 1 to 8
 * must keep matching the list order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOVerwandschaftsgradInhaber
{
    public AOLOVerwandschaftsgradInhaber()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOVerwandschaftsgradInhaber> GetListVerwandschaftsgradInhaber()
    {
        // IDs run 1 to 8 without gaps. Inserting or reordering entries shifts the labels the
        // converter shows.
        List<AOLOVerwandschaftsgradInhaber> result = new List<AOLOVerwandschaftsgradInhaber>()
        {
            new AOLOVerwandschaftsgradInhaber() {ID = 1, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Unbekannt },
            new AOLOVerwandschaftsgradInhaber() {ID = 2, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_NichtVerwandt },
            new AOLOVerwandschaftsgradInhaber() {ID = 3, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Ehefrau },
            new AOLOVerwandschaftsgradInhaber() {ID = 4, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Ehemann },
            new AOLOVerwandschaftsgradInhaber() {ID = 5, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Blutsverwandt },
            new AOLOVerwandschaftsgradInhaber() {ID = 6, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Geschwister },
            new AOLOVerwandschaftsgradInhaber() {ID = 7, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Adoptivkind },
            new AOLOVerwandschaftsgradInhaber() {ID = 8, Bezeichnung = AOResource.COM_VerwandschaftgradInhaber_Pflegekind },

        };

        return result;
    }
}




public class AOLOVerwandtschaftsGradCodeToStringConverter : IValueConverter
{
    private List<AOLOVerwandschaftsgradInhaber> MListVerwandschaftsgradInhaber = AOLOVerwandschaftsgradInhaber.GetListVerwandschaftsgradInhaber();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // Only values 1 to 8 pass, so 0 and 9 keep the space without a lookup.
            if (value != null &&
                value.IsNumeric() &&
                MListVerwandschaftsgradInhaber.Count > 0 &&
                System.Convert.ToInt32(value) > 0 &&
                System.Convert.ToInt32(value) <= MListVerwandschaftsgradInhaber.Count)
            {
                int id = (int)value;
                // For example, 3 gives index 2, the Ehefrau entry, and 8 gives index 7, the
                // Pflegekind entry.
                AOLOVerwandschaftsgradInhaber? eintrag = MListVerwandschaftsgradInhaber.ElementAtOrDefault(id - 1);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch
        {
            // Exceptions return the space, such as the int cast failing for a numeric value held
            // in another boxed type.
            return result;
        }
    }

    /// <summary>
    /// This throws, so the converter is usable only in bindings that never push a value back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
