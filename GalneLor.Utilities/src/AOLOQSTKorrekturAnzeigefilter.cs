/*
 * Defines three display filters for corrections, with IDs 1 to 3, and a one-way WPF converter from
 * filter ID to label. The second label is formatted with GLLOKalenderJahr from Global.AALGlobal.
 * The third entry uses the same label resource as the third ELM correction filter, so changing
 * that resource changes both. The converter finds entries by position ID - 1, so IDs must stay
 * consecutive from 1 in list order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturAnzeigefilter
    {
        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion
        #region Methoden

        /// <summary>
        /// Each call reads GLLOKalenderJahr anew and returns new instances.
        /// </summary>
        public static List<AOLOQSTKorrekturAnzeigefilter> GetListQSTKorrekturAnzeigefilter()
        {
            return new()
                {
                new AOLOQSTKorrekturAnzeigefilter() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Anzeigefilter_QSTKorrekturNurUnverarbeitete },
                new AOLOQSTKorrekturAnzeigefilter() { ID = 2, Bezeichnung = string.Format(GalneLor.Resources.Resources.AOResource.COM_Anzeigefilter_QSTKorrekturAlleImLohnlaufKalenderjahr_verarbeitet, GalneLor.Global.AALGlobal.GLLOKalenderJahr.ToString()) },
                new AOLOQSTKorrekturAnzeigefilter() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ELMAnzeigefilter_QSTKorrekturAlle },
                };
        }
        #endregion
    }
    /// <summary>
    /// Declared without an access modifier, so the class is internal to this assembly.
    /// </summary>
    class AOLOQSTKorrekturAnzeigefilterCodeToStringConverter : IValueConverter
    {
        #region Constructor

        #endregion
        #region Methoden

        public object Convert(object value, Type targetType,
                        object parameter, CultureInfo cultureInfo)
        {
            string anAnzeige = " ";

            try
            {
                // The range 1 to Count keeps position id - 1 inside the list; values 0 or 4 leave
                // the blank. The cast below still requires a boxed int, and other numeric types
                // are caught.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    (MListQSTKorrekturAnzeigefilter.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 &&
                    System.Convert.ToInt32(value) <= MListQSTKorrekturAnzeigefilter.Count))
                {
                    int id = (int)value;
                    // Example: value 1 gives position 0, the entry with ID 1.
                    AOLOQSTKorrekturAnzeigefilter anAnzeigefilter = MListQSTKorrekturAnzeigefilter.ElementAtOrDefault(id - 1);

                    if (anAnzeigefilter != null)
                    {
                        anAnzeige = anAnzeigefilter.Bezeichnung;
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
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        /// <summary>
        /// Built when the converter is created, so the year in the second label stays fixed for the
        /// life of that instance.
        /// </summary>
        private List<AOLOQSTKorrekturAnzeigefilter> MListQSTKorrekturAnzeigefilter = AOLOQSTKorrekturAnzeigefilter.GetListQSTKorrekturAnzeigefilter();

        #endregion
    }
}
