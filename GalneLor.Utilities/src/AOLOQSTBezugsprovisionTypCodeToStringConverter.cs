/*
 * WPF one-way converter that turns a provision-type ID into its label by position in
 * GetListQSTBezugsprovisionTyp. Values that are null, out of range or fail AALGlobal.IsNumeric
 * give a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTBezugsprovisionTypCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTBezugsprovisionTyp> MListQSTBezugsprovisionTyp = AOLOQSTBezugsprovisionTyp.GetListQSTBezugsprovisionTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// Bounds the value to 1..Count before indexing. With two entries, 2 passes and
				// selects index 1, while 0 or 3 fall through to the blank.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTBezugsprovisionTyp.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTBezugsprovisionTyp.Count)
				{
					int id = (int)value;
					// The lookup is by position, so it relies on entry IDs matching list order.
					var iBezugsprovisionTyp = MListQSTBezugsprovisionTyp.ElementAtOrDefault(id - 1);
					if (iBezugsprovisionTyp != null) { sOutput = iBezugsprovisionTyp.Bezeichnung; }
				}

				return sOutput;
			}
			catch
			{
				return sOutput;
			}
		}

		/// <summary>
		/// Only the display direction is supported; a binding that writes back gets
		/// NotSupportedException.
		/// </summary>
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
