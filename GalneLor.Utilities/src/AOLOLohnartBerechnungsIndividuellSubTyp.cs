/*
 * Lists the three individual calculation types for a wage type, namely fixed amount, quantity
 * times rate, and percentage, as ID/label pairs, and provides a WPF converter that displays the
 * label for a stored code. The converter builds the list per instance and maps code n to the n-th
 * entry, so IDs 1 to 3 must stay in list order. Unresolved codes show a single space, and
 * converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsIndividuellSubTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der individuellen Berechnungstypen
		/// </summary>
		public static List<AOLOLohnartBerechnungsIndividuellSubTyp> GetListLohnartBerechnungsIndividuellSubTyp()
		{		
			// Labels come from the calculation-type resource keys; IDs 1 to 3 match positions plus
			// one, as the converter's lookup requires.
			return new List<AOLOLohnartBerechnungsIndividuellSubTyp>
			{
				new AOLOLohnartBerechnungsIndividuellSubTyp { ID = 01,
                                                              Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechnungsTyp_FixerBetrag },
				new AOLOLohnartBerechnungsIndividuellSubTyp { ID = 02,
                                                              Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechnungsTyp_MengeAnsatz },
				new AOLOLohnartBerechnungsIndividuellSubTyp { ID = 03,
                                                              Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechnungsTyp_Prozent }
			};
		}


	
		#endregion Methods
	}

	/// <summary>
	/// 	Konvertiert einen individuellen Berechnungstyp-Code in einen String
	/// </summary>
	public class AOLOLohnartBerechnungsIndividuellSubTypCodeToStringConverter : IValueConverter
	{
		private List<AOLOLohnartBerechnungsIndividuellSubTyp> MListLohnartBerechnungsIndividuellSubTyp = AOLOLohnartBerechnungsIndividuellSubTyp.GetListLohnartBerechnungsIndividuellSubTyp();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
				// Code 2 passes the check and reads index 1, the quantity-times-rate entry; 0 or 4
				// fail the range test and leave the blank.
				if (value != null && value.IsNumeric() && MListLohnartBerechnungsIndividuellSubTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
					 System.Convert.ToInt32(value) <= MListLohnartBerechnungsIndividuellSubTyp.Count)
				{
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

					AOLOLohnartBerechnungsIndividuellSubTyp oLAPermanenztyp = MListLohnartBerechnungsIndividuellSubTyp.ElementAtOrDefault(iAltersversicherte - 1);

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
