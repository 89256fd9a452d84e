/*
 * Defines the employee-selection filters with localized labels and an internal WPF value converter
 * that shows the label for a stored filter code. The fourth entry, AlleAktivenVonBis, is added
 * only on request. The converter builds its list without it, so code 4 gets no label there. The
 * converter maps codes by position, which lines up with IDs 1 to 4 because they are added in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOMitarbeiterAuswahlStatus
    {
        public AOLOMitarbeiterAuswahlStatus()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Liste mit den vorhandenen Mitarbeiterauswahlstatus
        /// </summary>
        /// <returns>Gibt eine Liste mit den Mitarbeiterauswahlstatus</returns>
        public static List<AOLOMitarbeiterAuswahlStatus> GetListMitarbeiterAuswahlStatus(bool pInklAlleAktivenVonBis = false)
        {
            // IDs 1 to 3 are always present. pInklAlleAktivenVonBis appends ID 4 at the end, which
            // gives four entries.
            List<AOLOMitarbeiterAuswahlStatus> ListMitarbeiterAuswahlStatus = new();

            ListMitarbeiterAuswahlStatus.Add(new AOLOMitarbeiterAuswahlStatus() { ID = 1, Bezeichnung = AOResource.COM_MitarbeiterAuswahlStatus_Alle });
            ListMitarbeiterAuswahlStatus.Add(new AOLOMitarbeiterAuswahlStatus() { ID = 2, Bezeichnung = AOResource.COM_MitarbeiterAuswahlStatus_AlleAktiven });
            ListMitarbeiterAuswahlStatus.Add(new AOLOMitarbeiterAuswahlStatus() { ID = 3, Bezeichnung = AOResource.COM_MitarbeiterAuswahlStatus_NurEhemalige });

            if (pInklAlleAktivenVonBis)
            {
                ListMitarbeiterAuswahlStatus.Add(new AOLOMitarbeiterAuswahlStatus() { ID = 4, Bezeichnung = AOResource.COM_MitarbeiterAuswahlStatus_AlleAktivenVonBis });
            }

            return ListMitarbeiterAuswahlStatus;
        }
    }

    internal class AOLOMitarbeiterAuswahlStatusCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Calls the list builder with its default false, so this converter's list has three
        /// entries.
        /// </summary>
        List<AOLOMitarbeiterAuswahlStatus> MListMitarbeiterAuswahlStatus = AOLOMitarbeiterAuswahlStatus.GetListMitarbeiterAuswahlStatus();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // The count is 3, so only 1 to 3 pass: value 4 shows a single space, and value
                    // 2 reads element 1, the AlleAktiven label.
                    if (AALGlobal.IsNumeric(value) && MListMitarbeiterAuswahlStatus.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListMitarbeiterAuswahlStatus.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; other types throw into
                        // the catch and return the blank.
                        int vInt = (int)value;

                        AOLOMitarbeiterAuswahlStatus? vEintrag = MListMitarbeiterAuswahlStatus.ElementAtOrDefault(vInt - 1);

                        if (vEintrag != null)
                        {
                            vBezeichnung = vEintrag.Bezeichnung;
                        }
                    }
                }

                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
