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
    /// Maps a stored payout-status code to its display text by position: code n shows the nth entry
    /// of the status list.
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
                // Accepts only codes from 1 to the list size; 0, negative, null and non-numeric
                // values fall through to the blank text.
                if (value != null && value.IsNumeric() && MListLohndatenMitarbeiterAuszahlungStatus.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListLohndatenMitarbeiterAuszahlungStatus.Count)
                {
                    int code = (int)value;
                    // Codes are 1-based and the list is 0-based: code 3 reads index 2, so the list
                    // order must match the code values.
                    AOLOLohndatenMitarbeiterAuszahlungStatus? _myAOLOLohndatenMitarbeiterAuszahlungStatus = MListLohndatenMitarbeiterAuszahlungStatus.ElementAtOrDefault(code - 1);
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
