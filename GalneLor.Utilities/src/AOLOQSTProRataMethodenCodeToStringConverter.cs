/*
 * WPF one-way converter that shows the pro-rata method label at position ID - 1 of
 * GetListQSTProRataMethodenTyp. It is guarded by a 1..Count range check and falls back to a single
 * space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTProRataMethodenCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTProRataMethodenTyp> MListQSTProRataMethodenTyp = AOLOQSTProRataMethodenTyp.GetListQSTProRataMethodenTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// With three methods, 2 passes and returns index 1, the Fix30Mit31 entry; 4 falls
				// through to the blank.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTProRataMethodenTyp.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTProRataMethodenTyp.Count)
				{
					int id = (int)value;
					// The lookup is by position, so the method list must keep each ID equal to its
					// one-based position.
					var iProRataMethodenTyp = MListQSTProRataMethodenTyp.ElementAtOrDefault(id - 1);
					if (iProRataMethodenTyp != null) { sOutput = iProRataMethodenTyp.Bezeichnung; }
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
