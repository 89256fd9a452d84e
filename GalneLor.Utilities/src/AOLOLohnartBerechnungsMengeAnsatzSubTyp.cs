/*
 * Defines the two MengeAnsatz sub-type entries, Offen_Frei and Stundenlohn, with texts from
 * AOResource, and a WPF converter that turns a numeric code into its text. The converter reads the
 * list once per instance and selects by position, which holds only while ID equals position plus
 * one.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsMengeAnsatzSubTyp
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// A new two-entry list per call; the IDs must stay consecutive from 1 in list order for
        /// the converter's index arithmetic.
        /// </summary>
        public static List<AOLOLohnartBerechnungsMengeAnsatzSubTyp> GetListLohnartBerechungsMengeAnsatzSubTyp()
        {
            return new List<AOLOLohnartBerechnungsMengeAnsatzSubTyp>
            {
                new AOLOLohnartBerechnungsMengeAnsatzSubTyp{ID = 1, Bezeichnung = AOResource.COM_LohnartBerechungsMengeAnsatzSubTyp_Offen_Frei},
                new AOLOLohnartBerechnungsMengeAnsatzSubTyp{ID = 2, Bezeichnung = AOResource.COM_LohnartBerechungsMengeAnsatzSubTyp_Stundenlohn},
            };
        }
    }


    public class AOLOLohnartBerechungsMengeAnsatzSubTypCodeToStringConverter : IValueConverter
    {
        #region
        List<AOLOLohnartBerechnungsMengeAnsatzSubTyp> MListLohnartBerechnungsMengeAnsatzSubTyp = AOLOLohnartBerechnungsMengeAnsatzSubTyp.GetListLohnartBerechungsMengeAnsatzSubTyp();
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            String tmpBezeichnung = " ";
            try
            {
                // Accepts codes 1 through 2; 0, 3 or null keep the single-space result.
                if (value != null && value.IsNumeric() && MListLohnartBerechnungsMengeAnsatzSubTyp.Count > 0 &&
                    System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohnartBerechnungsMengeAnsatzSubTyp.Count)
                {
                    // Throws for anything but a boxed Int32, which the catch turns into the blank.
                    Int32 tmpWertCode = (Int32)value;
                    // Code 2 gives index 1, the Stundenlohn entry; an out-of-range index returns
                    // null rather than throwing.
                    AOLOLohnartBerechnungsMengeAnsatzSubTyp tmpLohnartBerechnungsMengeAnsatzSubTyp = MListLohnartBerechnungsMengeAnsatzSubTyp.ElementAtOrDefault(tmpWertCode - 1);
                    if (tmpLohnartBerechnungsMengeAnsatzSubTyp != null)
                    {
                        tmpBezeichnung = tmpLohnartBerechnungsMengeAnsatzSubTyp.Bezeichnung;
                    }
                }

                return tmpBezeichnung;
            }
            catch
            {
                return tmpBezeichnung;
            }
        }


        /// <summary>
        /// Converting back always throws; use only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
