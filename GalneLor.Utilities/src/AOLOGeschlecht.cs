/*
 * Defines the two sex choices, 1 male and 2 female with labels from AOResource, plus a helper that
 * turns an ID into a long label or a one-letter code, and a WPF value converter for display. The
 * helper looks labels up by ID, while the converter uses the code as a one-based position. The two
 * agree only while the IDs stay 1 and 2 in that order.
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
    public class AOLOGeschlecht
    {
        public AOLOGeschlecht()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>No sex chosen yet (the dialog resets it to null as well).</summary>
        public static AOLOGeschlecht Unbestimmt => null;

        public static List<AOLOGeschlecht> GetListGeschlecht()
        {
            return new List<AOLOGeschlecht>()
            {
                new AOLOGeschlecht(){ID=1, Bezeichnung=AOResource.COM_Maennlich},
                new AOLOGeschlecht(){ID=2, Bezeichnung=AOResource.COM_Weiblich}
            };
        }

        /// <summary>
        /// Returns an empty string for ID 0 and, in long form, for an unknown ID. The converter
        /// below returns a single space in those cases instead.
        /// </summary>
        public static string GetGeschlechtBezeichnung(int pID, bool pKurzbezeichung)
        {
            string vBezeichnung = string.Empty;

            try
            {
                if (pID == 0)
                {
                    return vBezeichnung;
                }

                // The short form does not consult the list: 1 gives "M", and every other non-zero
                // ID, including 2 or 5, gives "F".
                if (pKurzbezeichung)
                {
                    if (pID == 1)
                    {
                        vBezeichnung = "M";
                    }
                    else
                    {
                        vBezeichnung = "F";
                    }
                }
                else
                {
                    List<AOLOGeschlecht> vListGeschlecht = GetListGeschlecht();
                    if (vListGeschlecht != null)
                    {
                        // The long form searches by ID: pID 2 finds index 1 and returns the
                        // Weiblich label.
                        int index = vListGeschlecht.FindIndex(f => f.ID == pID);
                        if (index >= 0)
                        {
                            vBezeichnung = vListGeschlecht[index].Bezeichnung;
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
    }

    public class AOLOGeschlechtCodeToStringConverter : IValueConverter
    {
        List<AOLOGeschlecht> MListGeschlecht = AOLOGeschlecht.GetListGeschlecht();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Only codes 1 and 2 pass, so null, 0 and 3 show a single space. Value 2 reads
                    // element 1, the Weiblich label.
                    if (AALGlobal.IsNumeric(value) && MListGeschlecht.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListGeschlecht.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; other types throw, and
                        // the catch returns the blank.
                        int vInt = (int)value;

                        AOLOGeschlecht? vEintrag = MListGeschlecht.ElementAtOrDefault(vInt - 1);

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
