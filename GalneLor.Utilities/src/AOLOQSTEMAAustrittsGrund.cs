/*
 * Defines the exit reasons and their localized labels, together with a one-way WPF converter from
 * code to label. The codes run from 300 to 325 in steps of five. Besides the full list, four
 * methods return subsets for narrower selection lists. Each subset entry carries the same ID and
 * label resource as its counterpart in the full list. The converter always searches the full list
 * by ID, so a code picked from any subset still resolves to its label. A new reason must be added
 * to GetListQSTEMAAustrittsGrund, or the converter shows the blank for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTEMAAustrittsGrund
    {
        #region Constructor

        #endregion
        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion
        #region Methoden

        /// <summary>
        /// Holds all six reasons; the converter's list comes from this method, and each call
        /// returns new instances.
        /// </summary>
        public static List<AOLOQSTEMAAustrittsGrund> GetListQSTEMAAustrittsGrund()
        {
            return new()
            {
                new AOLOQSTEMAAustrittsGrund() { ID = 300, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_AustrittUnternehmen },
                new AOLOQSTEMAAustrittsGrund() { ID = 305, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Einbuergerung },
                new AOLOQSTEMAAustrittsGrund() { ID = 310, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_NiederlassungC },
                new AOLOQSTEMAAustrittsGrund() { ID = 315, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_TemporaereAnstellung },
                new AOLOQSTEMAAustrittsGrund() { ID = 320, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Kantonswechsel },
                new AOLOQSTEMAAustrittsGrund() { ID = 325, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Andere }
            };
        }
        /// <summary>
        /// The full list without code 320, keeping the other five reasons in the same order.
        /// </summary>
        public static List<AOLOQSTEMAAustrittsGrund> GetListQSTEMAAustrittsGrundOhneKantonswechsel()
        {
            return new()
            {
                new AOLOQSTEMAAustrittsGrund() { ID = 300, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_AustrittUnternehmen },
                new AOLOQSTEMAAustrittsGrund() { ID = 305, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Einbuergerung },
                new AOLOQSTEMAAustrittsGrund() { ID = 310, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_NiederlassungC },
                new AOLOQSTEMAAustrittsGrund() { ID = 315, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_TemporaereAnstellung },
                new AOLOQSTEMAAustrittsGrund() { ID = 325, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Andere }
            };
        }
        /// <summary>
        /// Only codes 305, 310 and 325; it leaves out 300, 315 and 320.
        /// </summary>
        public static List<AOLOQSTEMAAustrittsGrund> GetListQSTEMAAustrittsGrundOhneUnternehmen()
        {
            return new()
            {
                new AOLOQSTEMAAustrittsGrund() { ID = 305, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Einbuergerung },
                new AOLOQSTEMAAustrittsGrund() { ID = 310, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_NiederlassungC },
                new AOLOQSTEMAAustrittsGrund() { ID = 325, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Andere }
            };
        }
        /// <summary>
        /// A single entry with code 300.
        /// </summary>
        public static List<AOLOQSTEMAAustrittsGrund> GetListQSTEMAAustrittsGrundNurAusUnternehmen()
        {
            return new()
            {
                new AOLOQSTEMAAustrittsGrund() { ID = 300, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_AustrittUnternehmen }
            };
        }
        /// <summary>
        /// A single entry with code 320, the only reason missing from
        /// GetListQSTEMAAustrittsGrundOhneKantonswechsel.
        /// </summary>
        public static List<AOLOQSTEMAAustrittsGrund> GetListQSTEMAAustrittsGrundNurKantonswechsel()
        {
            return new()
            {
                new AOLOQSTEMAAustrittsGrund() { ID = 320, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Kantonswechsel }
            };
        }
        #endregion
    }

    public class AOLOQSTEMAAustrittsGrundCodeToStringConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Empty; all setup happens in the field initializer of MListQSTAustrittsGrund.
        /// </summary>
        public AOLOQSTEMAAustrittsGrundCodeToStringConverter()
        {
        }

        #endregion
        #region Methoden

        public object Convert(object value, Type targetType,
                        object parameter, CultureInfo cultureInfo)
        {
            // A single space is the result when the code is unknown or the lookup throws.
            string anAnzeige = " ";

            try
            {
                // Besides the null and IsNumeric checks, the list must be non-empty. The cast
                // below accepts only a boxed int; other numeric types throw and are caught.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    MListQSTAustrittsGrund != null && MListQSTAustrittsGrund.Count > 0)
                {
                    int id = (int)value;
                    // Example: value 320 gives index 4 and the Kantonswechsel label; value 330
                    // gives -1, so the blank stays.
                    int index = MListQSTAustrittsGrund.FindIndex(w => w.ID == id);

                    if (index >= 0)
                    {
                        anAnzeige = MListQSTAustrittsGrund[index].Bezeichnung;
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
            // Conversion runs one way only; pushing a value back from the target raises this
            // exception.
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        /// <summary>
        /// Uses the full list, not a subset, so codes from every selection list can be displayed.
        /// </summary>
        private List<AOLOQSTEMAAustrittsGrund> MListQSTAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();

        #endregion
    }
}
