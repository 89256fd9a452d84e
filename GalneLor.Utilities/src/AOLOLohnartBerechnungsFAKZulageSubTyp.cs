/*
 * Defines two FAK-Zulage sub-type entries, Wiederkehrend and Einmalig, with texts from AOResource,
 * plus a WPF converter that maps a numeric code to the matching text. The converter holds the list
 * from creation and picks an entry by code minus one, so the IDs must stay 1 and 2 in that order.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsFAKZulageSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// A fresh two-entry list; the converter's lookup by position depends on ID 1 at position 0
        /// and ID 2 at position 1.
        /// </summary>
        public static List<AOLOLohnartBerechnungsFAKZulageSubTyp> GetListLohnartBerechungsFAKZulageSubTyp()
        {
            return new List<AOLOLohnartBerechnungsFAKZulageSubTyp>
            {
                new AOLOLohnartBerechnungsFAKZulageSubTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechnungsFAKZulageSubTyp_Wiederkehrend},
                new AOLOLohnartBerechnungsFAKZulageSubTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechnungsFAKZulageSubTyp_Einmalig},
            };
        }
    }

    public class AOLOLohnartBerechungsFAKZulageSubTypCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsFAKZulageSubTyp> MListLohnartBerechnungsFAKZulageSubTyp = AOLOLohnartBerechnungsFAKZulageSubTyp.GetListLohnartBerechungsFAKZulageSubTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Only codes 1 and 2 pass, since Count is 2; anything else, including null,
                // returns a single space.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsFAKZulageSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsFAKZulageSubTyp.Count)
                {
                    // Unboxing needs a boxed Int32; another numeric type throws, and the catch
                    // returns the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 1 gives index 0, the Wiederkehrend entry.
                    AOLOLohnartBerechnungsFAKZulageSubTyp tmpLOLohnartBerechnungsFAKZulageSubTyp = MListLohnartBerechnungsFAKZulageSubTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLOLohnartBerechnungsFAKZulageSubTyp != null)
                    {
                        tmpBezeichnung = tmpLOLohnartBerechnungsFAKZulageSubTyp.Bezeichnung;
                    }
                }

                return tmpBezeichnung;
            }
            catch
            {
                return tmpBezeichnung;
            }
        }


        /// <summary>
        /// Write-back throws, so bindings must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
