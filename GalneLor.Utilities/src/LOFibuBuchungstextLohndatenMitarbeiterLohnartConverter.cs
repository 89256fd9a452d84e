/*
 * Translates the numeric code of the employee/Lohnart booking text layout into its localized
 * label. AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart defines four fixed codes, 10 to 40,
 * each with a resource label and usable as a ComboBox item source. The matching converter keeps
 * one copy of that list per instance and maps a bound code to its label, showing a single space
 * for anything it cannot resolve.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Stellt den Buchungstext-Typ Lohndaten Mitarbeiter/Lohnart als String für das 'ComboBox.ItemSource' zur verfügung.
    /// Und Kontrolliert die Einträge aus der DevEx.ComboboxEdit Control.
    /// 
    /// 10 - Name & Vorname - Lohnart -----> Name Vorname - 101 Lohn in Erwerbstätigkeit
    /// 20 - Lohnart - Name & Vorname -----> 101 Lohn in Erwerbstätigkeit - Name Vorname
    /// 30 - Lohnart - Mitarbeiter ---------> 101 Lohn in Erwerbstätigkeit - Name Vorname
    /// 40 - Name & Vorname ----------------> Name Vorname
    /// </summary>
    public class AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart
    {        
        /// <summary>
        /// Code matched by the converter. Only 10, 20, 30 and 40 have labels.
        /// </summary>
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// alle Typen
        /// </summary>
        public static List<AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart> GetListFibuBuchungstextTypLohndatenMitarbeiterLohnartTyp()
        {
            // Creates a new four-entry list per call. Labels come from the resources when the list
            // is built, not when Convert runs.
            return new List<AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart>
            {
                new AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_MitarbeiterLohnart_NameVornameLohnart },
                new AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_MitarbeiterLohnart_LohnartNameVorname },
                new AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart { ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_MitarbeiterLohnart_Lohnart },
                new AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart { ID = 40, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_MitarbeiterLohnart_NameVorname }
            };
        }
    }

    public class AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnartCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Created once with the converter instance, so every Convert call on that instance
        /// searches the same list.
        /// </summary>
        private List<AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart> MListBuchungstextTypLohndatenMitarbeiterLohnart = AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart.GetListFibuBuchungstextTypLohndatenMitarbeiterLohnartTyp();
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Fallback for null, non-numeric or unknown codes and for any exception. It is one
            // space, not an empty string.
            string strTypText = " ";

            try
            {
                // Both guards must hold before the cast. A null list or an empty list leaves the
                // fallback in place.
                if (value != null && AALGlobal.IsNumeric(value))
                {
                    if (MListBuchungstextTypLohndatenMitarbeiterLohnart != null && MListBuchungstextTypLohndatenMitarbeiterLohnart.Count > 0)
                    {
                        // Unboxing works only for a boxed int. Any other boxed type that passes
                        // IsNumeric throws here and ends in the catch.
                        int intVal = (int)value;
                        // Example: 40 gives index 3 and the NameVorname label. 25 matches no
                        // entry, so FindIndex returns -1 and the single space is returned.
                        int index = MListBuchungstextTypLohndatenMitarbeiterLohnart.FindIndex(w => w.ID == intVal);
                        if (index >= 0)
                        {
                            strTypText = MListBuchungstextTypLohndatenMitarbeiterLohnart[index].Bezeichnung;
                        }
                    }
                }
            
            return strTypText;
            }
            catch
            {
                return strTypText;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
