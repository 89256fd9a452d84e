/*
 * Defines the four wage-type categories and their localized labels, together with a one-way WPF
 * value converter that turns a category code into its label. The codes are 10, 20, 30 and 40.
 * GetListLohnartTyp builds the entries, and each converter instance keeps its own copy from its
 * field initializer. The converter maps each code to a fixed list position rather than searching
 * by ID. The entries in GetListLohnartTyp must therefore stay in the order 10, 20, 30, 40.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartTyp
    {
        #region Constructor
        #endregion

        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Returns a new list on every call, so a caller may sort or change it without affecting
        /// other copies; the converter's switch relies on this exact order.
        /// </summary>
        public static List<AOLOLohnartTyp> GetListLohnartTyp()
        {
            return new()
            {
                new AOLOLohnartTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnartTyp_Bruttolohn },
                new AOLOLohnartTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnartTyp_Abzuege},
                new AOLOLohnartTyp() { ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnartTyp_SonstigeZulagen},
                new AOLOLohnartTyp() { ID = 40, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_LohnartTyp_Hilfszeilen }
            };
        }
        #endregion
    }

    public class AOLOLohnartTypCodeToStringConverter : IValueConverter
    {
        #region Constructor
        #endregion
        #region Methoden

        public object Convert(object value, Type targetType,
                        object parameter, CultureInfo cultureInfo)
        {
            // A single space is the result whenever no label is found or the lookup throws.
            string anAnzeige = " ";

            try
            {
                // The Count == 4 test keeps positions 0 to 3 in the switch inside the list.
                // ToInt32 accepts any convertible number, but the unboxing cast on the next line
                // accepts only a boxed int. For example, a boxed long 10 passes this test, then
                // throws at the cast, and the catch returns the blank.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) && MListLohnartTyp.Count == 4 && System.Convert.ToInt32(value) > 0)
                {
                    // Example: code 30 selects position 2, the third entry, whose label comes from
                    // COM_LohnartTyp_SonstigeZulagen.
                    switch ((int)value)
                    {
                        case 10:
                            MLohnartTyp = MListLohnartTyp.ElementAtOrDefault(0);
                            break;
                        case 20:
                            MLohnartTyp = MListLohnartTyp.ElementAtOrDefault(1);
                            break;
                        case 30:
                            MLohnartTyp = MListLohnartTyp.ElementAtOrDefault(2);
                            break;
                        case 40:
                            MLohnartTyp = MListLohnartTyp.ElementAtOrDefault(3);
                            break;
                    }

                    if (MLohnartTyp != null)
                    {
                        anAnzeige = MLohnartTyp.Bezeichnung!;
                    }
                }
                return anAnzeige;
            }
            catch
            {
                return anAnzeige;
            }
        }
        public object ConvertBack(object value, System.Type targetType,
                        object parameter, System.Globalization.CultureInfo culture)
        {
            // Only code-to-label conversion exists; a two-way binding that pushes an edited value
            // back would raise this exception.
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        /// <summary>
        /// Filled once per converter instance when it is constructed.
        /// </summary>
        private List<AOLOLohnartTyp> MListLohnartTyp = AOLOLohnartTyp.GetListLohnartTyp();
        private AOLOLohnartTyp? MLohnartTyp;

        #endregion
    }
}
