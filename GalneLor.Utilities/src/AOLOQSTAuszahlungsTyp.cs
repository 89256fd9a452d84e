/*
 * Defines the two payout kinds with codes 10 and 20 and their localized labels, together with a
 * one-way WPF converter from code to label. The converter takes its own list from
 * GetListQSTAuszahlungstypTyp when it is constructed. It finds entries by ID instead of by
 * position. A code added to that method is therefore shown by the converter without further
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTAuszahlungsTyp
    {
        #region Constructor
        #endregion

        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion

        #region Methoden

        /// <summary>The regular payout (ID 10).</summary>
        public static AOLOQSTAuszahlungsTyp Normal => GetListQSTAuszahlungstypTyp().Find(f => f.ID == 10);

        /// <summary>
        /// Returns new instances on every call, so entries from different calls, including those
        /// returned by Normal, are equal only by ID and not by reference.
        /// </summary>
        public static List<AOLOQSTAuszahlungsTyp> GetListQSTAuszahlungstypTyp()
        {
            return new()
            {
                new AOLOQSTAuszahlungsTyp() { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_AuszahlungsTyp_Regelmaessig },
                new AOLOQSTAuszahlungsTyp() { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_AuszahlungsTyp_Unregelmaessig }
            };
        }
        #endregion
    }

    public class AOLOQSTAuszahlungsTypCodeToStringConverter : IValueConverter
    {
        #region Constructor

        #endregion
        #region Methoden

        public object Convert(object value, Type targetType,
                        object parameter, CultureInfo cultureInfo)
        {
            // A single space is returned when the code is unknown or the lookup fails.
            string anAnzeige = " ";

            try
            {
                // Beyond the null and IsNumeric checks, the list must hold at least one entry. The
                // cast below accepts only a boxed int; any other numeric type throws and ends in
                // the catch with the blank.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    MListQSTAuszahlungsTyp != null && MListQSTAuszahlungsTyp.Count > 0)
                {
                    int id = (int)value;
                    // Example: value 20 gives index 1 and the second label; value 15 gives -1, so
                    // the blank stays.
                    int index = MListQSTAuszahlungsTyp.FindIndex(w => w.ID == id);

                    if (index >= 0)
                    {
                        anAnzeige = MListQSTAuszahlungsTyp[index].Bezeichnung;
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
            // Conversion runs one way only; pushing a label back from the target raises this
            // exception.
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        private List<AOLOQSTAuszahlungsTyp> MListQSTAuszahlungsTyp = AOLOQSTAuszahlungsTyp.GetListQSTAuszahlungstypTyp();

        #endregion
    }
}
