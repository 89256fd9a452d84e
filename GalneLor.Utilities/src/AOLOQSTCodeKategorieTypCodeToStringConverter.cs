/*
 * WPF one-way converter that shows the label at position ID - 1 of
 * AOLOQSTCodeKategorieTyp.GetListQSTCodeKategorieTyp(). Anything outside 1..Count, null, or
 * failing AALGlobal.IsNumeric shows a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTCodeKategorieTypCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTCodeKategorieTyp> MListQSTCodeKategorieTyp = AOLOQSTCodeKategorieTyp.GetListQSTCodeKategorieTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// The range check keeps ElementAtOrDefault inside the list. A value of 1 maps to
				// the first entry, whatever ID that entry carries.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTCodeKategorieTyp.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTCodeKategorieTyp.Count)
				{
					// A value boxed as another numeric type throws here, and the catch returns the
					// blank.
					int id = (int)value;
					var iQSTCodeKategorieTyp = MListQSTCodeKategorieTyp.ElementAtOrDefault(id - 1);
					if (iQSTCodeKategorieTyp != null) { sOutput = iQSTCodeKategorieTyp.Bezeichnung; }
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
