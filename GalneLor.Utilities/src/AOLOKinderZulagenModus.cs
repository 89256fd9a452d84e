/*
 * Provides the two child-allowance modes as ID and label pairs, plus a WPF value converter that
 * shows a mode's label for its stored ID. The converter's list is built once per instance and read
 * at index ID minus one, so IDs 1 and 2 depend on their list order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities;


public class AOLOKinderZulagenModus
{
    public AOLOKinderZulagenModus()
    {

    }
    public int ID { get; set; }
    public string Bezeichnung { get; set; }

    public static List<AOLOKinderZulagenModus> GetListKinderZulagenModus()
    {
        List<AOLOKinderZulagenModus> result = new List<AOLOKinderZulagenModus>()
        {
            new AOLOKinderZulagenModus() {ID = 1, Bezeichnung = AOResource.COM_KinderzulageModus_VolleZulage },
            new AOLOKinderZulagenModus() {ID = 2, Bezeichnung = AOResource.COM_KinderzulageModus_FreierBetrag }

        };

        return result;
    }
}


public class AOLOKinderZulagenModusCodeToStringConverter : IValueConverter
{
    private List<AOLOKinderZulagenModus> MListKinderZulageModus = AOLOKinderZulagenModus.GetListKinderZulagenModus();
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
    {
        string result = " ";
        try
        {
            // The lower bound here is 1, so 0 is rejected before the lookup and returns the space.
            if (value != null &&
                value.IsNumeric() &&
                MListKinderZulageModus.Count > 0 &&
                System.Convert.ToInt32(value) > 0 &&
                System.Convert.ToInt32(value) <= MListKinderZulageModus.Count)
            {
                int id = (int)value;
                // For example, 1 gives index 0, the VolleZulage entry.
                AOLOKinderZulagenModus? eintrag = MListKinderZulageModus.ElementAtOrDefault(id - 1);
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
    /// ConvertBack throws, so bindings that use this converter must not write back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
