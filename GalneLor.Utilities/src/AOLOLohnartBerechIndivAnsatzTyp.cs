/*
 * Offers the three rate (Ansatz) types for individual wage-type calculation as ID/label pairs, and
 * a WPF converter that shows the label for a stored code. The converter creates its list per
 * instance and treats code n as the n-th entry, so IDs 1 to 3 must stay in list order without
 * gaps. Unresolved codes show a single space; converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechIndivAnsatzTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der Ansatz Tpen
		/// </summary>
		public static List<AOLOLohnartBerechIndivAnsatzTyp> GetListLohnartBerechIndivAnsatzTyp()
		{		
			// The third entry takes its label from a key of a different resource group than the
			// first two; its ID 3 still follows the position rule.
			return new List<AOLOLohnartBerechIndivAnsatzTyp>
			{
				new AOLOLohnartBerechIndivAnsatzTyp { ID = 01,
                                                      Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechIndivAnsatzTyp_IndividuellerProzentWert },
				new AOLOLohnartBerechIndivAnsatzTyp { ID = 02,
                                                      Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechIndivAnsatzTyp_FixerProzentWert },
				new AOLOLohnartBerechIndivAnsatzTyp { ID = 03,
                                                      Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsProzentSubTyp_VordefinierterWert }
			};
		}


	
		#endregion Methods
	}

	/// <summary>
	/// 	Konvertiert einen den Ansatz Typ
	/// </summary>
	public class AOLOLohnartBerechIndivAnsatzTypCodeToStringConverter : IValueConverter
	{
        private List<AOLOLohnartBerechIndivAnsatzTyp> MListLohnartBerechIndivAnsatzTyp = AOLOLohnartBerechIndivAnsatzTyp.GetListLohnartBerechIndivAnsatzTyp();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
				// Code 3 with three entries passes and reads index 2; code 4 fails the upper bound
				// and leaves the blank.
				if (value != null && value.IsNumeric() && MListLohnartBerechIndivAnsatzTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
					 System.Convert.ToInt32(value) <= MListLohnartBerechIndivAnsatzTyp.Count)
				{
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartBerechIndivAnsatzTyp oLAPermanenztyp = MListLohnartBerechIndivAnsatzTyp.ElementAtOrDefault(iAltersversicherte - 1);

					if (oLAPermanenztyp != null)
					{
						tmp = oLAPermanenztyp.Bezeichnung;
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
