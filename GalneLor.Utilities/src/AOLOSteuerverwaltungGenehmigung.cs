/*
 * Defines the three tax-office approval options, IDs 1 to 3 with labels from AOResource, and an
 * internal WPF value converter that shows the label for a stored code. The converter treats the
 * code as a one-based position in the list it builds at construction. That matches the IDs only
 * because they run 1, 2, 3 in order.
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
    public class AOLOSteuerverwaltungGenehmigung
    {
        public AOLOSteuerverwaltungGenehmigung()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public static List<AOLOSteuerverwaltungGenehmigung> GetListSteuerverwaltungGenehmigung()
        {
            return new List<AOLOSteuerverwaltungGenehmigung>()
            {
                new AOLOSteuerverwaltungGenehmigung(){ID=1, Bezeichnung=AOResource.COM_SteuerverwaltungGenehmigung_Keine },
                new AOLOSteuerverwaltungGenehmigung(){ID=2, Bezeichnung=AOResource.COM_SteuerverwaltungGenehmigung_Unternehmen },
                new AOLOSteuerverwaltungGenehmigung(){ID=3, Bezeichnung=AOResource.COM_SteuerverwaltungGenehmigung_Teilweise }
            };
        }
    }

    internal class AOLOSteuerverwaltungGenehmigungCodeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Codes outside 1 to 3, null, and values failing AALGlobal.IsNumeric give a
                    // single space.
                    if (AALGlobal.IsNumeric(value) && MListGetListSteuerverwaltungGenehmigung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListGetListSteuerverwaltungGenehmigung.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; other types throw into
                        // the catch and return the blank.
                        int vInt = (int)value;

                        // Example: value 3 reads element 2, the Teilweise label.
                        AOLOSteuerverwaltungGenehmigung? vEintrag = MListGetListSteuerverwaltungGenehmigung.ElementAtOrDefault(vInt - 1);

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

        /// <summary>
        /// Although declared after Convert, this field initializer runs when the converter is
        /// constructed, so the list exists before any Convert call.
        /// </summary>
        List<AOLOSteuerverwaltungGenehmigung> MListGetListSteuerverwaltungGenehmigung = AOLOSteuerverwaltungGenehmigung.GetListSteuerverwaltungGenehmigung();

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
