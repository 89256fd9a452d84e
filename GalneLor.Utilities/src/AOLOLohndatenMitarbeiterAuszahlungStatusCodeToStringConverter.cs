using GalneLor.Datenbank;
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Maps a stored payout-status code to its display text by the status ID (10, 20 or 40).
    /// </summary>
    public class AOLOLohndatenMitarbeiterAuszahlungStatusCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Loaded once per converter instance, so every binding that shares this instance reuses
        /// the same list.
        /// </summary>
        List<AOLOLohndatenMitarbeiterAuszahlungStatus> MListLohndatenMitarbeiterAuszahlungStatus = AOLOLohndatenMitarbeiterAuszahlungStatus.GetListLohndatenMitarbeiterAuszahlungStatus();
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // A single space is returned for anything that cannot be mapped, so the bound text
            // keeps one line of height instead of collapsing.
            string MstrRetVal = " ";
            try
            {
                // Unknown codes, null and non-numeric values fall through to the blank text.
                if (value != null && value.IsNumeric() && MListLohndatenMitarbeiterAuszahlungStatus.Count > 0)
                {
                    int code = (int)value;
                    // The code is the status ID, not a position in the list.
                    AOLOLohndatenMitarbeiterAuszahlungStatus? _myAOLOLohndatenMitarbeiterAuszahlungStatus = MListLohndatenMitarbeiterAuszahlungStatus.FirstOrDefault(w => w.ID == code);
                    if (_myAOLOLohndatenMitarbeiterAuszahlungStatus != null)
                    {
                        MstrRetVal = _myAOLOLohndatenMitarbeiterAuszahlungStatus.Bezeichnung;
                    }
                }
                return MstrRetVal;
            }
            catch
            {
                return MstrRetVal;
            }
        }
        /// <summary>
        /// Display only; the text is never turned back into a code.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
