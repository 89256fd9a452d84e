/*
 * Defines three display filters for ELM corrections, with IDs 1 to 3, and a one-way WPF converter
 * from filter ID to label. The second label is built with string.Format from GLLOKalenderJahr in
 * Global.AALGlobal at the moment the list is created. The converter finds entries by position ID -
 * 1 and not by searching. IDs must therefore stay consecutive from 1, in list order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTELMKorrekturAnzeigefilter
    {
        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion
        #region Methoden

        /// <summary>
        /// Each call reads GLLOKalenderJahr anew and returns new instances, so the year in entry 2
        /// is the one current at the time of the call.
        /// </summary>
        public static List<AOLOQSTELMKorrekturAnzeigefilter> GetListQSTELMKorrekturAnzeigefilter()
        {
            return new()
                {
                new AOLOQSTELMKorrekturAnzeigefilter() { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ELMAnzeigefilter_QSTKorrekturNurUnerledigte },
                new AOLOQSTELMKorrekturAnzeigefilter() { ID = 2, Bezeichnung = string.Format(GalneLor.Resources.Resources.AOResource.COM_ELMAnzeigefilter_QSTKorrekturAlleImKalenderjahr, GalneLor.Global.AALGlobal.GLLOKalenderJahr.ToString()) },
                new AOLOQSTELMKorrekturAnzeigefilter() { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_ELMAnzeigefilter_QSTKorrekturAlle },
                };
        }
        #endregion
    }
    /// <summary>
    /// Declared without an access modifier, so the class is internal to this assembly.
    /// </summary>
    class AOLOQSTELMKorrekturAnzeigefilterCodeToStringConverter : IValueConverter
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
                // The range 1 to Count keeps position id - 1 inside the list. For example, value 3
                // passes, while 0 or 4 leave the blank. The cast below still requires a boxed int;
                // other numeric types throw and are caught.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    (MListQSTELMKorrekturAnzeigefilter.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 &&
                    System.Convert.ToInt32(value) <= MListQSTELMKorrekturAnzeigefilter.Count))
                {
                    int id = (int)value;
                    // Example: value 2 gives position 1, the entry with ID 2 and the
                    // year-formatted label.
                    AOLOQSTELMKorrekturAnzeigefilter anAnzeigefilter = MListQSTELMKorrekturAnzeigefilter.ElementAtOrDefault(id - 1);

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
        /// Built by the field initializer when the converter is created, so the year inside the
        /// second label stays fixed for the life of that converter instance.
        /// </summary>
        private List<AOLOQSTELMKorrekturAnzeigefilter> MListQSTELMKorrekturAnzeigefilter = AOLOQSTELMKorrekturAnzeigefilter.GetListQSTELMKorrekturAnzeigefilter();

        #endregion
    }
}
