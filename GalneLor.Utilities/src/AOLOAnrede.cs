/*
 * Defines the two salutation choices, IDs 1 and 2 with labels from AOResource, and a WPF value
 * converter that turns a stored salutation code back into its label for display. GetListAnrede
 * builds a fresh list on every call. The converter takes one such list when it is constructed and
 * picks an entry by its position, not by its ID.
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
    public class AOLOAnrede
    {
        public AOLOAnrede()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>No salutation chosen yet (the dialog resets it to null as well).</summary>
        public static AOLOAnrede Unbestimmt => null;

        /// <summary>
        /// Returns new instances on each call, so entries from two calls are never the same
        /// references; compare them by ID.
        /// </summary>
        public static List<AOLOAnrede> GetListAnrede()
        {
            return new List<AOLOAnrede>()
            {
                new AOLOAnrede(){ID=1, Bezeichnung=AOResource.COM_Herr},
                new AOLOAnrede(){ID=2, Bezeichnung=AOResource.COM_Frau}
            };
        }
    }

    public class AOLOAnredeCodeToStringConverter : IValueConverter
    {
        List<AOLOAnrede> MListAnrede = AOLOAnrede.GetListAnrede();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Only codes from 1 to the list count pass; null, 0 and negatives keep the
                    // single space. The code is used as a one-based position, which matches the
                    // IDs here: value 2 reads element 1, the second label.
                    if (AALGlobal.IsNumeric(value) && MListAnrede.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListAnrede.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; a boxed long, double
                        // or string throws, and the catch returns the blank.
                        int vInt = (int)value;

                        AOLOAnrede? vEintrag = MListAnrede.ElementAtOrDefault(vInt - 1);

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
