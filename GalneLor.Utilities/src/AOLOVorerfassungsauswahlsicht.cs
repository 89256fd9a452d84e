/*
 * Defines two selection views, ID 1 labelled TXT_Mitarbeiter and ID 2 labelled TXT_Lohnart, and an
 * internal WPF value converter that shows the label for a stored view code. The converter treats
 * the code as a one-based position in the list it builds at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOVorerfassungAuswahlSicht
    {
        public AOLOVorerfassungAuswahlSicht()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Liste mit den vorhandenen Vorerfassungsauswahlsichten
        /// </summary>
        /// <returns>Gibt eine Liste mit den Vorerfassungsauswahlsichten</returns>
        public static List<AOLOVorerfassungAuswahlSicht> GetListVorerfassungAuswahlSicht()
        {
            // Each call builds new instances. Positions 0 and 1 match IDs 1 and 2, and the
            // converter's positional lookup depends on that.
            return new List<AOLOVorerfassungAuswahlSicht>()
            {
                new AOLOVorerfassungAuswahlSicht(){ ID=1, Bezeichnung=AOResource.TXT_Mitarbeiter },
                new AOLOVorerfassungAuswahlSicht(){ ID=2, Bezeichnung=AOResource.TXT_Lohnart }
            };
        }
    }

    internal class AOLOVorerfassungAuswahlSichtCodeToStringConverter : IValueConverter
    {
        List<AOLOVorerfassungAuswahlSicht> MListVorerfassungAuswahlSicht = AOLOVorerfassungAuswahlSicht.GetListVorerfassungAuswahlSicht();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Codes other than 1 and 2, null, and values failing AALGlobal.IsNumeric give
                    // a single space.
                    if (AALGlobal.IsNumeric(value) && MListVorerfassungAuswahlSicht.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListVorerfassungAuswahlSicht.Count)
                    {
                        int vInt = (int)value;

                        // Value 2 reads element 1, the TXT_Lohnart label. The cast above unboxes,
                        // so a boxed long or string throws and ends in the catch.
                        AOLOVorerfassungAuswahlSicht? vEintrag = MListVorerfassungAuswahlSicht.ElementAtOrDefault(vInt - 1);

                        if (vEintrag != null)
                        {
                            vBezeichnung = vEintrag.Bezeichnung;
                        }
                    }
                }

                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
