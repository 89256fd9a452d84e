/*
 * WPF one-way converter that shows the label of the predefined category at position ID - 1 in
 * GetListQSTKategorie, or a single space otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTKategorieCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTKategorie> MListQSTKategorie = AOLOQSTKategorie.GetListQSTKategorie();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// With three entries, 3 passes the 1..Count check and reads index 2. Zero,
				// negatives and 4 return the blank without touching the list.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTKategorie.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTKategorie.Count)
				{
					// A numeric value boxed as something other than int throws here and ends in
					// the catch, which also returns the blank.
					int id = (int)value;
					var iValue = MListQSTKategorie.ElementAtOrDefault(id - 1);
					if (iValue != null) { sOutput = iValue.Bezeichnung; }
				}

				return sOutput;
			}
			catch
			{
				return sOutput;
			}
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
