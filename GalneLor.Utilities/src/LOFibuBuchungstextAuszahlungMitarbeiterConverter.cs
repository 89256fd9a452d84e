/*
 * Translates the numeric code of the employee-payout booking text layout into its localized label.
 * AOLOFibuBuchungstextTypAuszahlungmMtarbeiter supplies the fixed code/label pairs 10 and 20, for
 * example as a ComboBox item source. The converter keeps its own copy of that list and maps a
 * stored code to the label shown in the grid.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Stellt den Auszahlungstyp M., als String Mitarbeiter für das 'ComboBox.ItemSource' zur verfügung.
    /// Und Kontrolliert die Einträge aus der DevEx.ComboboxEdit Control.
    /// 
    /// 10 - Name & Vorname - Freier Text
    /// 20 - Freier Text - Name & Vorname 
    /// </summary>
    public class AOLOFibuBuchungstextTypAuszahlungmMtarbeiter
    {
        /// <summary>
        /// The code the converter matches with ==. If two entries shared an ID, FindIndex would
        /// return the first one.
        /// </summary>
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// alle Typen
        /// </summary>
        public static List<AOLOFibuBuchungstextTypAuszahlungmMtarbeiter> GetListFibuBuchungstextTypAuzahlungMitarbeiterTyp()
        {
            // Builds a new list on each call, with labels read from the resources at that moment,
            // so callers never share an instance.
            return new List<AOLOFibuBuchungstextTypAuszahlungmMtarbeiter>
            {
                new AOLOFibuBuchungstextTypAuszahlungmMtarbeiter { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Auszahlung_Mitarbeiter_NameVornameFreierText },
                new AOLOFibuBuchungstextTypAuszahlungmMtarbeiter { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_BuchungstextTyp_Auszahlung_Mitarbeiter_FreierTextNameVorname }
            };
        }
    }

    public class AOLOFibuBuchungstextTypAuszahlungmMtarbeiterCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once when the converter instance is created and only read afterwards.
        /// </summary>
        private List<AOLOFibuBuchungstextTypAuszahlungmMtarbeiter> MListBuchungstextTypAuzahlungMitarbeiter = AOLOFibuBuchungstextTypAuszahlungmMtarbeiter.GetListFibuBuchungstextTypAuzahlungMitarbeiterTyp();
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // The fallback is a single space, not an empty string. It is returned for null,
            // non-numeric or unknown codes and after any exception.
            string strTypText = " ";

            try
            {
                if (value != null && AALGlobal.IsNumeric(value))
                {
                    if (MListBuchungstextTypAuzahlungMitarbeiter != null && MListBuchungstextTypAuzahlungMitarbeiter.Count > 0)
                    {
                        // The unboxing cast needs a boxed int. If IsNumeric accepts a value of
                        // another type, this line throws and the catch returns the single-space
                        // fallback.
                        int intVal = (int)value;
                        // Example: 20 finds index 1 and returns the FreierTextNameVorname label.
                        // 15 gives -1 and keeps the fallback.
                        int index = MListBuchungstextTypAuzahlungMitarbeiter.FindIndex(w => w.ID == intVal);
                        if (index >= 0)
                        {
                            strTypText = MListBuchungstextTypAuzahlungMitarbeiter[index].Bezeichnung;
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
