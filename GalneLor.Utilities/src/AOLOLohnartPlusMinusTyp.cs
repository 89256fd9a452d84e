/*
 * Defines the increase/decrease types of a wage type as ID/label pairs, and a WPF converter that
 * shows a sign rather than the label for a stored code. The converter finds the entry by position
 * and then chooses the sign from the entry's ID, so code 1 displays a plus and code 2 a minus.
 * Unresolved input shows a single space, and converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
	public class AOLOLohnartPlusMinusTyp
	{
		#region Properties

		public Int32 ID { get; set; }
		public String Bezeichnung { get; set; }

		#endregion Properties


		#region Methoden

		
		/// <summary>
		/// 	Liste der Plus/Minus-Typen
		/// </summary>
		public static List<AOLOLohnartPlusMinusTyp> GetListLohnartPlusMinusTyp()
		{		
			// The list holds exactly two entries, so only codes 1 and 2 pass the converter's range
			// check.
			return new List<AOLOLohnartPlusMinusTyp>
			{
				new AOLOLohnartPlusMinusTyp { ID = 1, Bezeichnung = Resources.Resources.AOResource.COM_LohnartPlusMinusTyp_Zunahme },
				new AOLOLohnartPlusMinusTyp { ID = 2, Bezeichnung = Resources.Resources.AOResource.COM_LohnartPlusMinusTyp_Abnahme }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen Plus/Minus-Typ-Code in ein Vorzeichen
	/// </summary>
	public class AOLOLohnartPlusMinusTypCodeToStringConverter : IValueConverter
	{
		private List<AOLOLohnartPlusMinusTyp> MListLohnartPlusMinusTyp = AOLOLohnartPlusMinusTyp.GetListLohnartPlusMinusTyp();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
                if (value != null && value.IsNumeric() && MListLohnartPlusMinusTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
                     System.Convert.ToInt32(value) <= MListLohnartPlusMinusTyp.Count)
                {                    
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartPlusMinusTyp oLAPermanenztyp = MListLohnartPlusMinusTyp.ElementAtOrDefault(iAltersversicherte - 1);

					if (oLAPermanenztyp != null)
					{
                        // The sign comes from the entry's ID, not from its label, so the localized
                        // labels are never shown here; an entry with any other ID would keep the
                        // single space.
                        if (oLAPermanenztyp.ID == 1)
                        {
                            tmp = "+";
                        }
                        else if (oLAPermanenztyp.ID ==2)
                        {
                            tmp = "-";
                        }
					}
				}
				return tmp;
			}
			catch
			{
				return tmp;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
