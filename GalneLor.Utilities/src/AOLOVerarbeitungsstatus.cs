/*
 * Defines the processing states, IDs 10 to 50 in steps of 10 with localized labels, and a WPF
 * value converter that shows a state's label for its stored ID. The list is in ascending ID order.
 * The converter finds entries by ID, so codes between the steps show nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOVerarbeitungsstatus
    {
        public AOLOVerarbeitungsstatus()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public static List<AOLOVerarbeitungsstatus> GetListVerarbeitungsstatus()
        {
            return new List<AOLOVerarbeitungsstatus>()
            {
                new AOLOVerarbeitungsstatus{ ID=10, Bezeichnung = AOResource.COM_Verarbeitungsstatus_InVerarbeitung },
                new AOLOVerarbeitungsstatus{ ID=20, Bezeichnung = AOResource.COM_Verarbeitungsstatus_KontrolleAusstehend },
                new AOLOVerarbeitungsstatus{ ID=30, Bezeichnung = AOResource.COM_Verarbeitungsstatus_KontrolliertZahlungsfreigabe },
                new AOLOVerarbeitungsstatus{ ID=40, Bezeichnung = AOResource.COM_Verarbeitungsstatus_Verbucht },
                new AOLOVerarbeitungsstatus{ ID=50, Bezeichnung = AOResource.COM_Verarbeitungsstatus_Definitiv }
            };
        }
    }

    public class AOLOVerarbeitungsstatusCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter; the labels come from AOResource at construction.
        /// </summary>
        List<AOLOVerarbeitungsstatus> MListVerarbeitungsstatus = AOLOVerarbeitungsstatus.GetListVerarbeitungsstatus();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                // A null value, a non-numeric value or an empty list gives a single space;
                // cultureInfo is ignored.
                if (value != null && AALGlobal.IsNumeric(value) && MListVerarbeitungsstatus != null && MListVerarbeitungsstatus.Count > 0)
                {
                    int _id = (int)value;
                    // Example: value 30 finds index 2 and returns the KontrolliertZahlungsfreigabe
                    // label, while 25 gives -1 and stays blank. The cast above unboxes, so a boxed
                    // long or string throws into the catch.
                    int index = MListVerarbeitungsstatus.FindIndex(w => w.ID == _id);
                    if (index >= 0)
                    {
                        vBezeichnung = MListVerarbeitungsstatus[index].Bezeichnung;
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
