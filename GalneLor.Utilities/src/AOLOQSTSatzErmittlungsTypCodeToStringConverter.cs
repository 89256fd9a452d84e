/*
 * WPF one-way converter that shows the rate-determination label at position ID - 1 of
 * GetListQSTSatzErmittlungsTyp. Values that are null, fail AALGlobal.IsNumeric or lie outside
 * 1..Count give a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTSatzErmittlungsTypCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTSatzErmittlungsTyp> MListQSTSatzErmittlungsTyp = AOLOQSTSatzErmittlungsTyp.GetListQSTSatzErmittlungsTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";

			try
			{
				// Count is 2 here, so only 1 and 2 reach the lookup. Anything else keeps the blank
				// without indexing.
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTSatzErmittlungsTyp.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListQSTSatzErmittlungsTyp.Count)
				{
					// A numeric value boxed as a type other than int throws on this cast, and the
					// catch returns the blank.
					int id = (int)value;
					var iQSTSatzErmittlungsTyp = MListQSTSatzErmittlungsTyp.ElementAtOrDefault(id - 1);
					if (iQSTSatzErmittlungsTyp != null) { sOutput = iQSTSatzErmittlungsTyp.Bezeichnung; }
				}

				return sOutput;
			}
			catch
			{
				return sOutput;
			}
		}

		/// <summary>
		/// Conversion is one-way; writing back from the target throws NotSupportedException.
		/// </summary>
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
