/*
 * Translates the numeric code of the Lohnart booking text layout for the accounting export into
 * its localized label. AOLOFibuBuchungstextTypLohndatenLohnart defines the three fixed codes 10,
 * 20 and 30 with resource labels. The converter caches that list per instance and looks up the
 * bound code, falling back to a single space.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Stellt den Buchungstext für den Fibu Export, als String für das 'ComboBox.ItemSource' zur verfügung.
    /// Und Kontrolliert die Einträge aus der DevEx.ComboboxEdit Control.
    /// 
    /// 10 - Lohnart                   ---->  101 - Lohn in Erwerbstätigkeit
    /// 20 - Lohnart - Freier Text     ---->  101 - Lohn in Erwerbstätigkeit - Lohn Monat 2
    /// 30 - Freier Text - Lohnart     ---->  Lohn Monat 2 - 101 - Lohn in Erwerbstätigkeit
    /// </summary>
    public class AOLOFibuBuchungstextTypLohndatenLohnart
    {        
        /// <summary>
        /// Code stored in the data and matched by the converter. Labels exist only for 10, 20 and
        /// 30.
        /// </summary>
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// alle Typen
        /// </summary>
        public static List<AOLOFibuBuchungstextTypLohndatenLohnart> GetListFibuBuchungstextTypLohndatenLohnartTyp()
        {
            // Returns a fresh list on every call, in the order 10, 20, 30, which is the order a
            // ComboBox bound to it would show.
            return new List<AOLOFibuBuchungstextTypLohndatenLohnart>
            {
                new AOLOFibuBuchungstextTypLohndatenLohnart { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_Lohnart_Lohnart },
                new AOLOFibuBuchungstextTypLohndatenLohnart { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_Lohnart_LohnartFreierText },
                new AOLOFibuBuchungstextTypLohndatenLohnart { ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Lohndaten_Lohnart_FreierTextLohnart }
            };
        }
    }

    public class AOLOFibuBuchungstextTypLohndatenLohnartCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled once per converter instance from the static factory, then used read-only by
        /// Convert.
        /// </summary>
        private List<AOLOFibuBuchungstextTypLohndatenLohnart> MListBuchungstextTypLohndatenLohnart = AOLOFibuBuchungstextTypLohndatenLohnart.GetListFibuBuchungstextTypLohndatenLohnartTyp();
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // A single space is shown for null, non-numeric or unknown codes, and when any step
            // throws.
            string strTypText = " ";

            try
            {
                if (value != null && AALGlobal.IsNumeric(value))
                {
                    if (MListBuchungstextTypLohndatenLohnart != null && MListBuchungstextTypLohndatenLohnart.Count > 0)
                    {
                        // Requires a boxed int. Other numeric types pass IsNumeric only if that
                        // helper accepts them, and then the cast throws into the catch, giving the
                        // single-space fallback.
                        int intVal = (int)value;
                        // Linear search over the three entries. Example: 30 gives index 2 and the
                        // FreierTextLohnart label, while 0 gives -1 and leaves the fallback.
                        int index = MListBuchungstextTypLohndatenLohnart.FindIndex(w => w.ID == intVal);
                        if (index >= 0)
                        {
                            strTypText = MListBuchungstextTypLohndatenLohnart[index].Bezeichnung;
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
