/*
 * Defines the BVG calculation methods as ID and label pairs and a WPF value converter that shows a
 * method's label for its stored ID. The converter matches entries by ID rather than by position,
 * which lets the list hold its IDs in the order 1, 2, 5, 3, 4.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOBVGDetailBerechnungsmethode
{
    public AOLOBVGDetailBerechnungsmethode()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOBVGDetailBerechnungsmethode> GetListBVGDetailBerechnungsmethode()
    {
        // Callers receive the entries in this order, so ID 5 appears third, and the converter's
        // lookup does not depend on where an ID sits in the list.
        List<AOLOBVGDetailBerechnungsmethode> result = new List<AOLOBVGDetailBerechnungsmethode>()
        {
             new AOLOBVGDetailBerechnungsmethode() {ID = 1, Bezeichnung = AOResource.COM_BVGBerechnungsmethode_VollMinHalberMonat },
             new AOLOBVGDetailBerechnungsmethode() {ID = 2, Bezeichnung = AOResource.COM_BVGBerechnungsmethode_ProRat30Tage },
             new AOLOBVGDetailBerechnungsmethode() {ID = 5, Bezeichnung = AOResource.COM_BVGBerechnungsmethode_ProRatEffektiveTage },
             new AOLOBVGDetailBerechnungsmethode() {ID = 3, Bezeichnung = AOResource.COM_BVGBerechnungsmethode_VollePraemie },
             new AOLOBVGDetailBerechnungsmethode() {ID = 4, Bezeichnung = AOResource.COM_BVGBerechnungsmethode_KeinePraemie },

        };

        return result;
    }
}


public class AOLOBVGDetailBerechnungsmethodeCodeToStringConverter : IValueConverter
{
    private List<AOLOBVGDetailBerechnungsmethode> MBVGDetailBerechnungsmethode = AOLOBVGDetailBerechnungsmethode.GetListBVGDetailBerechnungsmethode();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // The upper bound is the count, 5, which equals the largest ID, so every ID passes. 0
            // also passes, but no entry has ID 0, so it returns the space.
            if (value != null &&
                value.IsNumeric() &&
                MBVGDetailBerechnungsmethode.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MBVGDetailBerechnungsmethode.Count)
            {
                int id = (int)value;
                // For example, 5 finds the third entry, ProRatEffektiveTage, even though the fifth
                // position holds KeinePraemie.
                AOLOBVGDetailBerechnungsmethode? eintrag = MBVGDetailBerechnungsmethode.FirstOrDefault(w => w.ID == id);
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
