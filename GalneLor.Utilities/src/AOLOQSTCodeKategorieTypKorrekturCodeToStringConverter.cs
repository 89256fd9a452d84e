/*
 * WPF one-way converter that shows the label of the correction code-category whose ID equals the
 * bound value, or a single space when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTCodeKategorieTypKorrekturCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTCodeKategorieTypKorrektur> MListQSTCodeKategorieTyp = AOLOQSTCodeKategorieTypKorrektur.GetListQSTCodeKategorieTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// The upper bound is the entry count, which holds only while the IDs are exactly 1
				// to Count. For example, 4 passes and FirstOrDefault finds the manual-entry label
				// in second place.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTCodeKategorieTyp.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTCodeKategorieTyp.Count)
				{
					int id = (int)value;
					// Matches by ID rather than by position because the list is not in ID order.
					var iQSTCodeKategorieTyp = MListQSTCodeKategorieTyp.FirstOrDefault(w => w.ID == id);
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
