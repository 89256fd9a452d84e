/*
 * Defines two Prozent sub-type entries, IndivProzentBasiswert and VordefinierterWert, with texts
 * from AOResource, and a WPF converter that maps a numeric code to the text. The converter fills
 * its list when it is created and indexes it with code minus one, so the IDs must match positions.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsProzentSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// A fresh list per call, with IDs 1 and 2 in order; changing the order changes what the
        /// converter displays for each code.
        /// </summary>
        public static List<AOLOLohnartBerechnungsProzentSubTyp> GetListLohnartBerechungsProzentSubTyp()
        {
            return new List<AOLOLohnartBerechnungsProzentSubTyp>
            {
                new AOLOLohnartBerechnungsProzentSubTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsProzentSubTyp_IndivProzentBasiswert},
                new AOLOLohnartBerechnungsProzentSubTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsProzentSubTyp_VordefinierterWert},
            };
        }
    }

    public class AOLOLohnartBerechungsProzentSubTypCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsProzentSubTyp> MListLohnartBerechnungsProzentSubTyp = AOLOLohnartBerechnungsProzentSubTyp.GetListLohnartBerechungsProzentSubTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Only 1 and 2 pass, because Count is 2; other values and null give a single
                // space.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsProzentSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsProzentSubTyp.Count)
                {
                    // Requires a boxed Int32; a different boxed type throws, and the catch
                    // supplies the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 1 gives index 0, the IndivProzentBasiswert entry.
                    AOLOLohnartBerechnungsProzentSubTyp tmpLohnartBerechnungsProzentSubTyp = MListLohnartBerechnungsProzentSubTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsProzentSubTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsProzentSubTyp.Bezeichnung;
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
        /// Write-back is not available and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
