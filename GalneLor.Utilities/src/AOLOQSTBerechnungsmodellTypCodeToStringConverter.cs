/*
 * WPF one-way converter that turns a calculation-model ID into its label. It compares the bound
 * value with the ID of each entry from GetListQSTBerechnungsmodellTyp, and yields a single space
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOQSTBerechnungsmodellTypCodeToStringConverter : IValueConverter
    {
		/// <summary>
		/// Built once for each converter instance, so the labels are read when the converter is
		/// created.
		/// </summary>
		List<AOLOQSTBerechnugsmodellTyp> MListQSTBerechnungsmodellTyp = AOLOQSTBerechnugsmodellTyp.GetListQSTBerechnungsmodellTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";
			try
			{
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTBerechnungsmodellTyp != null && MListQSTBerechnungsmodellTyp.Count > 0)
				{
					// A numeric value that is boxed as something other than int fails this cast,
					// and the catch then returns the blank.
					int _id = (int)value;
					// The search is by ID: 20 finds index 1, the ..._Jahr entry, while 15 gives -1
					// and the blank stays.
					int iIndexOf = MListQSTBerechnungsmodellTyp.FindIndex(w => w.ID == _id);
					if (iIndexOf >= 0)
					{
						sOutput = MListQSTBerechnungsmodellTyp[iIndexOf].Bezeichnung;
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

	}
}
