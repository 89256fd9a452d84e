/*
 * WPF one-way converter that maps a correction initial-value ID to its label by searching
 * GetListQSTKorrekturInitWerteTyp for an equal ID. No range check is needed because FindIndex
 * returns -1 for unknown IDs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public class AOLOQSTKorrekturInitWerteTypCodeToStringConverter : IValueConverter
    {
		List<AOLOQSTKorrekturInitWerteTyp> MListQSTKorrekturInitWerteTyp = AOLOQSTKorrekturInitWerteTyp.GetListQSTKorrekturInitWerteTyp();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
		{
			string sOutput = " ";
			try
			{
				if (value != null && AALGlobal.IsNumeric(value) && MListQSTKorrekturInitWerteTyp != null && MListQSTKorrekturInitWerteTyp.Count > 0)
				{
					// A value that passes the numeric check but is not a boxed int throws here;
					// the catch returns the blank.
					int _id = (int)value;
					// For example, 10 gives index 0 and the QSTAngabe entry, while 11 gives -1 and
					// the initial single space is returned.
					int iIndexOf = MListQSTKorrekturInitWerteTyp.FindIndex(w => w.ID == _id);
					if (iIndexOf >= 0)
					{
						sOutput = MListQSTKorrekturInitWerteTyp[iIndexOf].Bezeichnung;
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
