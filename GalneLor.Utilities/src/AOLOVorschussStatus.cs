/*
 * Defines the advance statuses as ID and label pairs, together with a converter that shows the
 * label for a stored status code. The IDs are not consecutive: 10 to 12, 20 and 21, 30 and 31, 70
 * and 71. For that reason the converter searches by ID instead of by position. The tens digit of
 * each status equals the VorschussTyp ID whose resource name shares the same kind: 1 Vorschuss, 2
 * Rueckzahlung, 3 AusserordentlicheRueckzahlung, 7 Saldokorrektur.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOVorschussStatus
    {
        public AOLOVorschussStatus()
        {
        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on each call. The gaps between groups mean a code's position in the
        /// list does not equal its value.
        /// </summary>
        public static List<AOLOVorschussStatus> GetListVorschussStatus()
        {
            return new List<AOLOVorschussStatus>()
            {
                new AOLOVorschussStatus { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Vorschuss_Auszahlung_austehend },
                new AOLOVorschussStatus { ID = 11, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Vorschuss_Auszahlung_bestaetigt },
                new AOLOVorschussStatus { ID = 12, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Vorschuss_Auszahlung_ImLohnlauf },

                new AOLOVorschussStatus { ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Rueckzahlung_Verrechnung_austehend },
                new AOLOVorschussStatus { ID = 21, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Rueckzahlung_ImLohnlauf },

                new AOLOVorschussStatus { ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_AusserordRueckzahlung_Avisierung_ausstehend },
                new AOLOVorschussStatus { ID = 31, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_AusserordRueckzahlung_ImLohnlauf },

                new AOLOVorschussStatus { ID = 70, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Saldokorrektur_Avisierung_ausstehend },
                new AOLOVorschussStatus { ID = 71, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VorrschussStatus_Saldokorrektur_ImLohnlauf },
            };
        }
    }

    /// <summary>
    /// Looks up a status code by ID and returns its label for one-way bindings, or a single space
    /// if no entry matches.
    /// </summary>
    public class AOLOVorschussStatusCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance, so the labels keep the resource values from when the
        /// converter was created.
        /// </summary>
        private List<AOLOVorschussStatus> MListVorschussStatus = AOLOVorschussStatus.GetListVorschussStatus();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {

            string sResult = " ";
            try
            {
                // There is no range check here, because the ID search below handles any numeric
                // code. A code with no entry simply finds nothing.
                if (value != null && AALGlobal.IsNumeric(value) && MListVorschussStatus != null && MListVorschussStatus.Count > 0)
                {
                    int id = (int)value;
                    // For example, code 21 is found at index 4 and yields the
                    // Rueckzahlung_ImLohnlauf label. Code 13 returns -1 and keeps the single
                    // space.
                    int iIndex = MListVorschussStatus.FindIndex(w => w.ID == id);
                    if (iIndex >= 0)
                    {
                        sResult = MListVorschussStatus[iIndex].Bezeichnung;
                    }
                }
                return sResult;
            }
            catch
            {
                // Any exception raised by the checks or the lookup returns the single-space
                // default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; writing back throws.
            throw new NotImplementedException();
        }
    }

}
