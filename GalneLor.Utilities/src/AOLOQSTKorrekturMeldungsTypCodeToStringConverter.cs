/*
 * WPF one-way converter that maps a correction message-type ID to its label by an ID search over
 * GetListQSTKorrekturMeldungsTyp, falling back to a single space.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturMeldungsTypCodeToStringConverter : IValueConverter
    {
		/// <summary>
		/// Created with each converter instance; the list is only read after that.
		/// </summary>
		List<AOLOQSTKorrekturMeldungsTyp> MListQSTKorrekturMeldungsTyp = AOLOQSTKorrekturMeldungsTyp.GetListQSTKorrekturMeldungsTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";
			try
			{
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTKorrekturMeldungsTyp != null && MListQSTKorrekturMeldungsTyp.Count > 0)
				{
					int _id = (int)value;
					// 20 matches the Bestaetigung entry at index 1. Any other number, including 0,
					// leaves the blank.
					int iIndexOf = MListQSTKorrekturMeldungsTyp.FindIndex(w => w.ID == _id);
					if (iIndexOf >= 0)
					{
						sOutput = MListQSTKorrekturMeldungsTyp[iIndexOf].Bezeichnung;
					}
				}

				return sOutput;
			}
			catch
			{
				return sOutput;
			}
		}

		/// <summary>
		/// Only the display direction is supported; a two-way binding that writes back throws
		/// NotSupportedException.
		/// </summary>
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
