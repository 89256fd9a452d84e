/*
 * Supplies the two individual quantity-basis types as ID/label pairs whose labels come from the
 * localized resources, and a WPF value converter that shows the label for a stored numeric code.
 * The converter keeps its own copy of the list and maps code n to the n-th entry, so the list
 * order must match IDs 1 and 2. Binding a label back to a code is not supported.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOBerechIndivMengeBasisTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der individuellen Lohnart Berechungsmengen Typen
		/// </summary>
		public static List<AOLOBerechIndivMengeBasisTyp> GetListLohnartBerechIndivMengeBasisTyp()
		{		
			// A new list is built on each call, with labels read from the resources at that
			// moment; IDs run 1, 2 without gaps, which the converter's position lookup relies on.
			return new List<AOLOBerechIndivMengeBasisTyp>
			{
				new AOLOBerechIndivMengeBasisTyp { ID = 01,
                                                   Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechIndivMengeBasisTyp_Individueller_Basiswert },
				new AOLOBerechIndivMengeBasisTyp { ID = 02,
                                                   Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechIndivMengeBasisTyp_Globale_Lohnbasis }
			};
		}
	
		#endregion Methods
	}

	/// <summary>
	/// 	Konvertiert einen Mengenbasis-Typ-Code in einen String
	/// </summary>
	public class AOLOBerechIndivMengeBasisTypCodeToStringConverter : IValueConverter
	{
        /// <summary>
        /// Filled once when the converter is constructed; each converter instance holds its own
        /// list.
        /// </summary>
        private List<AOLOBerechIndivMengeBasisTyp> MListLohnartBerechIndivMengeBasisTyp = AOLOBerechIndivMengeBasisTyp.GetListLohnartBerechIndivMengeBasisTyp();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
				// With two entries, code 2 passes and shows the second label, while 0, 3 or a
				// non-numeric value skip the lookup and leave the single space.
				if (value != null && value.IsNumeric() && MListLohnartBerechIndivMengeBasisTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
					 System.Convert.ToInt32(value) <= MListLohnartBerechIndivMengeBasisTyp.Count)
				{
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOBerechIndivMengeBasisTyp oLAPermanenztyp = MListLohnartBerechIndivMengeBasisTyp.ElementAtOrDefault(iAltersversicherte - 1);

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
