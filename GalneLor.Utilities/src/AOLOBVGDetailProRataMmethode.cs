/*
 * Provides the two BVG pro-rata methods as ID and label pairs, plus a WPF value converter that
 * turns a stored ID into its label. The converter's list is loaded once per instance and read at
 * index ID minus one, so the entry order must follow the IDs.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOBVGDetailProRataMmethode
{
    public AOLOBVGDetailProRataMmethode()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOBVGDetailProRataMmethode> GetListBVGDetailProRataMethode()
    {
        List<AOLOBVGDetailProRataMmethode> result = new List<AOLOBVGDetailProRataMmethode>()
        {
             new AOLOBVGDetailProRataMmethode() {ID = 1, Bezeichnung = AOResource.COM_BVGProRataMethode_ProRata30Tage },
             new AOLOBVGDetailProRataMmethode() {ID = 2, Bezeichnung = AOResource.COM_BVGProRataMethode_ProRataEffektiveKalenderTage },

        };

        return result;
    }
}


public class AOLOBVGDetailProRataMmethodeCodeToStringConverter : IValueConverter
{
    private List<AOLOBVGDetailProRataMmethode> MBVGDetailProRataMethode = AOLOBVGDetailProRataMmethode.GetListBVGDetailProRataMethode();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // Values 0 through 2 pass. A 0 reaches the lookup as index -1 and comes back null,
            // which leaves the space.
            if (value != null &&
                value.IsNumeric() &&
                MBVGDetailProRataMethode.Count > 0 &&
                System.Convert.ToInt32(value) >= 0 &&
                System.Convert.ToInt32(value) <= MBVGDetailProRataMethode.Count)
            {
                int id = (int)value;
                // For example, 1 gives index 0, the ProRata30Tage label.
                AOLOBVGDetailProRataMmethode? eintrag = MBVGDetailProRataMethode.ElementAtOrDefault(id - 1);
                if (eintrag != null)
                    result = eintrag.Bezeichnung;
            }

            return result;
        }
        catch
        {
            // Any exception returns the space, including the unboxing cast failing for a value
            // that is numeric but not a boxed int.
            return result;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
