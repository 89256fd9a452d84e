/*
 * Lists the program modules, IDs 10 to 60 with localized names, and provides a WPF value converter
 * that shows a module's name for its stored ID. ID 60 comes first, so the list order is not the ID
 * order, and the converter matches by ID rather than by position.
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
    public class AOLOModul
    {
        public AOLOModul()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public static List<AOLOModul> GetListModule()
        {
            return new List<AOLOModul>()
            {
                new AOLOModul{ ID=60, Bezeichnung = AOResource.TXT_Lohn },
                new AOLOModul{ ID=10, Bezeichnung = AOResource.TXT_Center },
                new AOLOModul{ ID=20, Bezeichnung = AOResource.TXT_Fibu },
                new AOLOModul{ ID=30, Bezeichnung = AOResource.TXT_Bebu },
                new AOLOModul{ ID=40, Bezeichnung = AOResource.TXT_Faktura },
                new AOLOModul{ ID=50, Bezeichnung = AOResource.TXT_EBanking }
            };
        }
    }

    public class AOLOModulCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance; the names are read from AOResource at that point.
        /// </summary>
        List<AOLOModul> MListModul = AOLOModul.GetListModule();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                // A null value, a non-numeric value or an empty list yields a single space.
                if (value != null && AALGlobal.IsNumeric(value) && MListModul != null && MListModul.Count > 0)
                {
                    int _id = (int)value;
                    // Example: value 60 finds index 0 and returns the TXT_Lohn name, while 70
                    // finds nothing and stays blank. The cast above unboxes, so a boxed long or
                    // string throws into the catch.
                    int index = MListModul.FindIndex(w => w.ID == _id);
                    if (index >= 0)
                    {
                        vBezeichnung = MListModul[index].Bezeichnung;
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
