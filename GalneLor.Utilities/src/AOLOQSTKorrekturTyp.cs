/*
 * Defines the two correction types and their localized labels, together with a one-way WPF
 * converter from type code to label. The codes are 10 and 20. Each converter instance takes its
 * own list from GetListQSTKorrekturTyp when it is constructed and finds entries by ID. Unknown
 * codes, and input that fails the lookup, show as a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturTyp
    {
        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion
        #region Methoden

        /// <summary>
        /// Returns new instances on every call; add a type here for both selection and display.
        /// </summary>
        public static List<AOLOQSTKorrekturTyp> GetListQSTKorrekturTyp()
        {
            return new()
            {
                new AOLOQSTKorrekturTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_KorrekturyTyp_Automatisch },
                new AOLOQSTKorrekturTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_KorrekturyTyp_Manuell },
            };
        }

        #endregion
    }

    public class AOLOQSTKorrekturTypCodeToStringConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Empty; the lookup list is set by the field initializer of MListQSTKorrekturTyp.
        /// </summary>
        public AOLOQSTKorrekturTypCodeToStringConverter()
        {
        }

        #endregion
        #region Methoden

        public object Convert(object value, Type targetType,
                        object parameter, CultureInfo cultureInfo)
        {
            string anAnzeige = " ";

            try
            {
                // Besides the null and IsNumeric checks, the list must hold entries. The cast
                // below accepts only a boxed int; other numeric types throw and end in the catch.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    MListQSTKorrekturTyp != null && MListQSTKorrekturTyp.Count > 0)
                {
                    int id = (int)value;
                    // Example: value 20 gives index 1 and the Manuell label; value 30 gives -1, so
                    // the blank stays.
                    int index = MListQSTKorrekturTyp.FindIndex(w => w.ID == id);

                    if (index >= 0)
                    {
                        anAnzeige = MListQSTKorrekturTyp[index].Bezeichnung;
                    }
                }
                return anAnzeige;
            }
            catch
            {
                return anAnzeige;
            }
        }
        public object ConvertBack(object value, Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            // Only code-to-label conversion exists; pushing a value back from the target raises
            // this exception.
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        private List<AOLOQSTKorrekturTyp> MListQSTKorrekturTyp = AOLOQSTKorrekturTyp.GetListQSTKorrekturTyp();

        #endregion
    }
}
