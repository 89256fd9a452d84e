/*
 * Defines the fixed set of payout types as ID and label pairs, with labels taken from AOResource,
 * and a WPF value converter that turns a stored payout-type ID into its label for display. The
 * converter fetches its own list once per instance and picks an entry by position, so it relies on
 * the IDs running 1 to 4 in list order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOAuszahlungTyp
{
    public AOLOAuszahlungTyp()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }
    /// <summary>
    /// Set to true for every entry built below, and Convert does not read it.
    /// </summary>
    public bool IsEnabled { get; set; }

    public static List<AOLOAuszahlungTyp> GetListAuszahlungsTyp()
    {
        // Each call builds new entry objects, so changing a returned list or entry does not affect
        // other callers.
        List<AOLOAuszahlungTyp> result = new List<AOLOAuszahlungTyp>()
        {
            new AOLOAuszahlungTyp() {ID = 1, Bezeichnung = AOResource.COM_AuszahlungsTyp_IBANInland, IsEnabled = true},
            new AOLOAuszahlungTyp() {ID = 2, Bezeichnung = AOResource.COM_AuszahlungsTyp_IBANAusland, IsEnabled = true },
            new AOLOAuszahlungTyp() {ID = 3, Bezeichnung = AOResource.COM_AuszahlungsTyp_SontigesAusland, IsEnabled = true },
            new AOLOAuszahlungTyp() {ID = 4, Bezeichnung = AOResource.COM_AuszahlungsTyp_Bar, IsEnabled = true }

        };

        return result;
    }
}




public class AOLOAuszahlungTypCodeToStringConverter : IValueConverter
{
    private List<AOLOAuszahlungTyp> MListAuszahlungsTyp = AOLOAuszahlungTyp.GetListAuszahlungsTyp();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        // A single space is returned whenever no label is found, including for null, non-numeric
        // or out-of-range input.
        string result = " ";
        try
        {
            if (value != null &&
                value.IsNumeric() &&
                MListAuszahlungsTyp.Count > 0 &&
                System.Convert.ToInt32(value) > 0 &&
                System.Convert.ToInt32(value) <= MListAuszahlungsTyp.Count)
            {
                int id = (int)value;
                // The position is the ID minus one, so 4 selects the fourth entry, Bar.
                AOLOAuszahlungTyp? eintrag = MListAuszahlungsTyp.ElementAtOrDefault(id - 1);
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
