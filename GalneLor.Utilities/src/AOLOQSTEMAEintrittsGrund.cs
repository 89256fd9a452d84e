/*
 * Defines the entry reasons with codes 100, 105 and 110 and their localized labels, together with
 * a one-way WPF converter from code to label. Besides the full list, four methods return subsets
 * for narrower selection lists. Each subset entry uses the same ID and label resource as the full
 * list. The converter always looks codes up by ID in the full list from
 * GetListQSTEMAEintrittsGrund, so a code taken from any subset resolves as well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTEMAEintrittsGrund
    {
        #region Constructor

        #endregion

        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// All three reasons; the converter's list comes from here, and each call returns new
        /// instances.
        /// </summary>
        public static List<AOLOQSTEMAEintrittsGrund> GetListQSTEMAEintrittsGrund()
        {
            return new()
            {
                new AOLOQSTEMAEintrittsGrund() { ID = 100, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_EintrittUnternehmen },
                new AOLOQSTEMAEintrittsGrund() { ID = 105, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Kantonswechsel },
                new AOLOQSTEMAEintrittsGrund() { ID = 110, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Andere }
            };
        }
        /// <summary>
        /// Codes 100 and 110, leaving out 105.
        /// </summary>
        public static List<AOLOQSTEMAEintrittsGrund> GetListQSTEMAEintrittsGrundOhneKantonswechsel()
        {
            return new()
            {
                new AOLOQSTEMAEintrittsGrund() { ID = 100, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_EintrittUnternehmen },
                new AOLOQSTEMAEintrittsGrund() { ID = 110, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Andere }
            };
        }
        /// <summary>
        /// A single entry with code 100.
        /// </summary>
        public static List<AOLOQSTEMAEintrittsGrund> GetListQSTEMAEintrittsGrundNurUnternehmen()
        {
            return new()
            {
                new AOLOQSTEMAEintrittsGrund() { ID = 100, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_EintrittUnternehmen }
            };
        }
        /// <summary>
        /// A single entry with code 110.
        /// </summary>
        public static List<AOLOQSTEMAEintrittsGrund> GetListQSTEMAEintrittsGrundNurAndere()
        {
            return new()
            {
                new AOLOQSTEMAEintrittsGrund() { ID = 110, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Andere }
            };
        }
        /// <summary>
        /// A single entry with code 105.
        /// </summary>
        public static List<AOLOQSTEMAEintrittsGrund> GetListQSTEMAEintrittsGrundNurKantonswechsel()
        {
            return new()
            {
                new AOLOQSTEMAEintrittsGrund() { ID = 105, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Kantonswechsel }
            };
        }
        #endregion
    }

    public class AOLOQSTEMAEintritsGrundCodeToStringConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Empty; the lookup list is set by the field initializer of MListQSTEintrittsGrund.
        /// </summary>
        public AOLOQSTEMAEintritsGrundCodeToStringConverter()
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
                // Besides the null and IsNumeric checks, the list must hold at least one entry.
                // The cast below accepts only a boxed int; any other numeric type throws and falls
                // to the catch with the blank.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    MListQSTEintrittsGrund != null && MListQSTEintrittsGrund.Count > 0)
                {
                    int id = (int)value;
                    // Example: value 105 gives index 1 and the Kantonswechsel label; value 120
                    // gives -1, so the single-space result stays.
                    int index = MListQSTEintrittsGrund.FindIndex(w => w.ID == id);

                    if (index >= 0)
                    {
                        anAnzeige = MListQSTEintrittsGrund[index].Bezeichnung;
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
            // Only code-to-label conversion exists; a two-way binding would raise this exception
            // when the target changes.
            throw new NotSupportedException();
        }

        #endregion
        #region Eigenschaften

        /// <summary>
        /// Uses the full list, so codes chosen from any subset list can be shown.
        /// </summary>
        private List<AOLOQSTEMAEintrittsGrund> MListQSTEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();

        #endregion
    }
}
