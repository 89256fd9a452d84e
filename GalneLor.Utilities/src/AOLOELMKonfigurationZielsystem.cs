/*
 * Maps the four IDs 10, 20, 30 and 40 to resource texts and lets a WPF binding show the text for a
 * stored numeric ID. The converter keeps its own list, built at construction, and searches it by
 * ID. Gaps in the numbering are therefore fine, and adding an entry only needs a new distinct ID.
 * Binding back from text to ID isn't supported.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOELMKonfigurationZielsystem
    {
        public AOLOELMKonfigurationZielsystem()
        {

        }

        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on each call, and the order of entries carries no meaning for the
        /// converter, which matches by ID.
        /// </summary>
        public static List<AOLOELMKonfigurationZielsystem> GetListELMKonfigurationZielsystem()
        {
            return new List<AOLOELMKonfigurationZielsystem>
            {
                new AOLOELMKonfigurationZielsystem{ ID = 10, Bezeichnung = AOResource.COM_ELMKonfig_Zielsystem_Produktion },
                new AOLOELMKonfigurationZielsystem{ ID = 20, Bezeichnung = AOResource.COM_ELMKonfig_Zielsystem_Showcase },
                new AOLOELMKonfigurationZielsystem{ ID = 30, Bezeichnung = AOResource.COM_ELMKonfig_Zertifikate_Produktion },
                new AOLOELMKonfigurationZielsystem{ ID = 40, Bezeichnung = AOResource.COM_ELMKonfig_Zertifikate_Test },
            };
        }
    }

    public class AOLOELMKonfigurationZielsystemCodeToStringConverter : IValueConverter
    {
        List<AOLOELMKonfigurationZielsystem> MListELMKonfigurationZielsystem = AOLOELMKonfigurationZielsystem.GetListELMKonfigurationZielsystem();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // A single space, not an empty string, is what the binding shows for null,
            // non-numeric, unknown or failing input.
            string MstrRetVal = " ";
            try
            {
                if (value != null && value.IsNumeric() && MListELMKonfigurationZielsystem != null && MListELMKonfigurationZielsystem.Count > 0)
                {

                    int _id = (int)value;
                    // For value 30, FindIndex returns 2 and the third entry's text is shown; for
                    // 50 it returns -1 and the space stays.
                    int _index = MListELMKonfigurationZielsystem.FindIndex(w => w.ID == _id);

                    if (_index >= 0)
                    {
                        MstrRetVal = MListELMKonfigurationZielsystem[_index].Bezeichnung;
                    }
                }
                return MstrRetVal;
            }
            catch
            {
                return MstrRetVal;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
