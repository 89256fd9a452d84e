/*
 * Pairs the IDs 10 and 20 with resource texts and turns a bound numeric ID back into that text for
 * one-way WPF display. The converter builds its own copy of the list when it is created and looks
 * up each value by its ID, so the IDs may be any distinct numbers and the list order doesn't
 * matter. Every unmatched or failing input yields a single space.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOBuchungsbelegBeitragssteuerung
    {
        public AOLOBuchungsbelegBeitragssteuerung()
        {

        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public static List<AOLOBuchungsbelegBeitragssteuerung> GetListBuchungsbelegBeitragssteuerung()
        {
            return new List<AOLOBuchungsbelegBeitragssteuerung>
            {
                new AOLOBuchungsbelegBeitragssteuerung{ ID = 10, Bezeichnung = AOResource.COM_NurArbeitnehmerBeitraege },
                new AOLOBuchungsbelegBeitragssteuerung{ ID = 20, Bezeichnung = AOResource.COM_ArbeitnehmerUndArbeitgeberBeitraege },
            };
        }
    }

    public class AOLOBuchungsbelegBeitragssteuerungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled once per converter instance, so the texts are the ones current when the instance
        /// was made.
        /// </summary>
        List<AOLOBuchungsbelegBeitragssteuerung> MListBuchungsbelegBuchungsteuerung = AOLOBuchungsbelegBeitragssteuerung.GetListBuchungsbelegBeitragssteuerung();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string MstrRetVal = " ";
            try
            {
                if (value != null && value.IsNumeric() && MListBuchungsbelegBuchungsteuerung != null && MListBuchungsbelegBuchungsteuerung.Count > 0)
                {

                    // Unboxing needs a boxed int, so a long, decimal or string that passes the
                    // numeric check throws here and the catch returns the space.
                    int _id = (int)value;
                    int _index = MListBuchungsbelegBuchungsteuerung.FindIndex(w => w.ID == _id);

                    // FindIndex gives -1 for an ID not in the list, e.g. 30, which leaves the
                    // space.
                    if (_index >= 0)
                    {
                        MstrRetVal = MListBuchungsbelegBuchungsteuerung[_index].Bezeichnung;
                    }
                }
                return MstrRetVal;
            }
            catch
            {
                return MstrRetVal;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
