/*
 * Provides a WPF value converter that turns a numeric code into the label of an entry from
 * AOLOELMInstallZertifikate.GetListELMInstallZertifikate. The list is taken once, when the
 * converter is constructed.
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
    public class AOLOELMInstallZertifikateCodeToStringConverter : IValueConverter
    {
        List<AOLOELMInstallZertifikate> MListELMInstallZertifikate = AOLOELMInstallZertifikate.GetListELMInstallZertifikate();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    //Bei Datengrid als dataobject verscsickt möglich.
                    if (AALGlobal.IsNumeric(value) && MListELMInstallZertifikate.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListELMInstallZertifikate.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; a boxed long or string
                        // throws, and the catch returns the blank.
                        int vInt = (int)value;

                        // The code is a one-based position and is not matched against ID: value 1
                        // returns the first entry's label whatever its ID. Codes outside 1 to the
                        // list count were already rejected above and give a single space.
                        AOLOELMInstallZertifikate? vEintrag = MListELMInstallZertifikate.ElementAtOrDefault(vInt - 1);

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
