/*
 * Defines the advance types Vorschuss (1), Rueckzahlung (2), AusserordentlicheRueckzahlung (3) and
 * Saldokorrektur (7), with localized labels. It also provides a converter that finds a type by ID
 * and shows its label. Because ID 7 follows ID 3, positions and IDs differ, so the converter
 * searches by ID rather than indexing.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOVorschussTyp
    {
        public AOLOVorschussTyp()
        {
        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on every call. Saldokorrektur sits at position 3 but has ID 7.
        /// </summary>
        public static List<AOLOVorschussTyp> GetListVorschussTyp()
        {
            return new List<AOLOVorschussTyp>()
            {
                new AOLOVorschussTyp { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussTyp_Vorschuss },
                new AOLOVorschussTyp { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussTyp_Rueckzahlung },
                new AOLOVorschussTyp { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussTyp_AusserordentlicheRueckzahlung },
                new AOLOVorschussTyp { ID = 7, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussTyp_Saldokorrektur },
            };
        }
    }

    /// <summary>
    /// Maps a numeric type code to its label by searching the IDs, and returns a single space when
    /// nothing matches.
    /// </summary>
    public class AOLOVorschussTypCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Created once per converter instance, so the labels stay as they were at creation.
        /// </summary>
        private List<AOLOVorschussTyp> MListVorschussTyp = AOLOVorschussTyp.GetListVorschussTyp();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
           
            string sResult = " ";
            try
            {
                // Null, non-numeric input or an empty list skip the search and return the single
                // space.
                if (value != null && AALGlobal.IsNumeric(value) && MListVorschussTyp != null && MListVorschussTyp.Count > 0)
                {
                    int id = (int)value;
                    // For example, code 7 is found at index 3 and gives the Saldokorrektur label.
                    // Code 4 returns -1 and keeps the single space.
                    int iIndex = MListVorschussTyp.FindIndex(w => w.ID == id);
                    if (iIndex >= 0)
                    {
                        sResult = MListVorschussTyp[iIndex].Bezeichnung;
                    }
                }
                return sResult;
            }
            catch
            {
                // Any exception during the checks or the search returns the single-space default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no reverse mapping, so the converter is for one-way bindings only.
            throw new NotImplementedException();
        }
    }

}
