/*
 * Defines ten family-status entries as ID and label pairs from AOResource, plus a WPF value
 * converter that shows the label for a stored family-status ID. The converter loads the list once
 * per instance and looks up index ID minus one, so the IDs 1 to 10 must keep running in list
 * order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOFamilienstatus
{
    public AOLOFamilienstatus()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOFamilienstatus> GetListFamilienstatus()
    {
        // IDs run 1 to 10 without gaps, which matches the positions 0 to 9 that the converter
        // uses.
        List<AOLOFamilienstatus> result = new List<AOLOFamilienstatus>()
        {
            new AOLOFamilienstatus() {ID = 1, Bezeichnung = AOResource.COM_Familienstatus_Mutter },
            new AOLOFamilienstatus() {ID = 2, Bezeichnung = AOResource.COM_Familienstatus_Stiefmutter },
            new AOLOFamilienstatus() {ID = 3, Bezeichnung = AOResource.COM_Familienstatus_Pflegemutter },
            new AOLOFamilienstatus() {ID = 4, Bezeichnung = AOResource.COM_Familienstatus_Schwester },
            new AOLOFamilienstatus() {ID = 5, Bezeichnung = AOResource.COM_Familienstatus_Grossmutter },
            new AOLOFamilienstatus() {ID = 6, Bezeichnung = AOResource.COM_Familienstatus_Vater },
            new AOLOFamilienstatus() {ID = 7, Bezeichnung = AOResource.COM_Familienstatus_Stiefvater },
            new AOLOFamilienstatus() {ID = 8, Bezeichnung = AOResource.COM_Familienstatus_Pflegevater },
            new AOLOFamilienstatus() {ID = 9, Bezeichnung = AOResource.COM_Familienstatus_Bruder },
            new AOLOFamilienstatus() {ID = 10, Bezeichnung = AOResource.COM_Familienstatus_Grossvater },

        };

        return result;
    }
}


public class AOLOFamilienstatusCodeToStringConverter : IValueConverter
{
    private List<AOLOFamilienstatus> MListFamilienstatus = AOLOFamilienstatus.GetListFamilienstatus();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // Only values 1 to 10 pass. 0, negative numbers and 11 keep the space without reaching
            // the lookup.
            if (value != null &&
                value.IsNumeric() &&
                MListFamilienstatus.Count > 0 &&
                System.Convert.ToInt32(value) > 0 &&
                System.Convert.ToInt32(value) <= MListFamilienstatus.Count)
            {
                int id = (int)value;
                // For example, 6 gives index 5, the Vater entry, and 10 gives index 9, the
                // Grossvater entry.
                AOLOFamilienstatus? eintrag = MListFamilienstatus.ElementAtOrDefault(id - 1);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch
        {
            // A value that passes IsNumeric but is not a boxed int fails the cast above and ends
            // here with the space.
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
