/*
 * WPF one-way converter that shows the label of the rate-determination entry whose ID equals the
 * bound value. It uses the full list built with both flags at their true defaults; unknown IDs and
 * separators give a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOQSTSteuersatzBestimmungTypCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTSteuersatzBestimmungTyp> MListQSTSteuersatzBestimmungTyp = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";
			try
			{
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTSteuersatzBestimmungTyp != null && MListQSTSteuersatzBestimmungTyp.Count > 0)
				{
					// A value that is numeric but not a boxed int throws on this cast, and the
					// catch returns the blank.
					int _id = (int)value;
					// Comparing the nullable ID with an int skips separators, since null never
					// equals a value. For example, 210 finds index 4 when both flags are true.
					int iIndexOf = MListQSTSteuersatzBestimmungTyp.FindIndex(w => w.ID == _id);
					if (iIndexOf >= 0)
					{
						sOutput = MListQSTSteuersatzBestimmungTyp[iIndexOf].Bezeichnung;
					}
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

		/// <summary>
		/// The constructor body is empty; the list field is still initialized for each new instance
		/// before this body runs.
		/// </summary>
		public AOLOQSTSteuersatzBestimmungTypCodeToStringConverter()
		{
		}
	}
}
