/*
 * Defines three Totale sub-type entries (Bruttolohn, Nettolohn, Auszahlung) with texts from
 * AOResource, and a WPF converter that maps a numeric code to its text. Each converter instance
 * builds its list once and looks an entry up by code minus one, relying on IDs 1–3 sitting at
 * positions 0–2.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsTotaleSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// A new three-entry list per call; keep IDs consecutive and in order, since position, not
        /// ID, drives the converter.
        /// </summary>
        public static List<AOLOLohnartBerechnungsTotaleSubTyp> GetListLohnartBerechungsTotaleSubTyp()
        {
            return new List<AOLOLohnartBerechnungsTotaleSubTyp>
            {
                new AOLOLohnartBerechnungsTotaleSubTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsTotaleSubTyp_Bruttolohn},
                new AOLOLohnartBerechnungsTotaleSubTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsTotaleSubTyp_Nettolohn},
                new AOLOLohnartBerechnungsTotaleSubTyp{ID = 3, Bezeichnung = AOResource.COM_LohnartBerechungsTotaleSubTyp_Auszahlung},
            };
        }
    }

    public class AOLOLohnartBerechnungsTotaleSubTypCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsTotaleSubTyp> MListLohnartBerechnungsTotaleSubTyp = AOLOLohnartBerechnungsTotaleSubTyp.GetListLohnartBerechungsTotaleSubTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Codes 1 to 3 pass; 0, 4 or null leave the single-space text.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsTotaleSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsTotaleSubTyp.Count)
                {
                    // The cast works only on a boxed Int32; any other type throws and ends in the
                    // catch's blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 3 gives index 2, the Auszahlung entry.
                    AOLOLohnartBerechnungsTotaleSubTyp tmpLohnartBerechnungsTotaleSubTyp = MListLohnartBerechnungsTotaleSubTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsTotaleSubTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsTotaleSubTyp.Bezeichnung;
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
        /// One-way only; ConvertBack always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
