/*
 * Defines the nine change reasons with their localized labels, together with a one-way WPF
 * converter from code to label. The codes run from 200 to 240 in steps of five. Each converter
 * instance takes its own list from GetListQSTEMANutationsGrund when it is constructed. It then
 * finds entries by ID, so the list order does not matter for display. Any code outside the list
 * shows as a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOQSTEMAMutationsGrund
    {
        #region Constructor

        #endregion
        #region Properties

        public int ID { get; set; }
        public string? Bezeichnung { get; set; }

        #endregion
        #region Methoden

        /// <summary>
        /// Returns new instances on each call, so callers may change the list freely; add a reason
        /// here for both selection and display.
        /// </summary>
        public static List<AOLOQSTEMAMutationsGrund> GetListQSTEMANutationsGrund()
        {
            return new()
            {
                new AOLOQSTEMAMutationsGrund() { ID = 200, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Zivilstandes },
                new AOLOQSTEMAMutationsGrund() { ID = 205, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_ArbeitPartner },
                new AOLOQSTEMAMutationsGrund() { ID = 210, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Nebenerwerb },
                new AOLOQSTEMAMutationsGrund() { ID = 215, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_ArbeitPartnerItalien },
                new AOLOQSTEMAMutationsGrund() { ID = 220, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Wohnadresse },
                new AOLOQSTEMAMutationsGrund() { ID = 225, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Kinderabzug },
                new AOLOQSTEMAMutationsGrund() { ID = 230, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Kirchensteuer },
                new AOLOQSTEMAMutationsGrund() { ID = 235, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Beschaeftigungsgrad },
                new AOLOQSTEMAMutationsGrund() { ID = 240, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Mutation_Andere }
            };
        }
        #endregion
    }

    public class AOLOQSTEMAMutationsGrundCodeToStringConverter : IValueConverter
    {
        #region Constructor

        /// <summary>
        /// Empty; the lookup list is set by the field initializer of MListQSTMutationsGrund.
        /// </summary>
        public AOLOQSTEMAMutationsGrundCodeToStringConverter()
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
                // Besides the null and IsNumeric checks, the list must be non-empty. The cast
                // below accepts only a boxed int; other numeric types throw and are caught.
                if ((value != null) && Global.AALGlobal.IsNumeric(value) &&
                    MListQSTMutationsGrund != null && MListQSTMutationsGrund.Count > 0)
                {
                    int id = (int)value;
                    // Example: value 225 gives index 5 and the Kinderabzug label; value 245 gives
                    // -1, so the blank stays.
                    int index = MListQSTMutationsGrund.FindIndex(w => w.ID == id);

                    if (index >= 0)
                    {
                        anAnzeige = MListQSTMutationsGrund[index].Bezeichnung;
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
        /// Built once per converter instance, when the instance is constructed.
        /// </summary>
        private List<AOLOQSTEMAMutationsGrund> MListQSTMutationsGrund = AOLOQSTEMAMutationsGrund.GetListQSTEMANutationsGrund();

        #endregion
    }
}
