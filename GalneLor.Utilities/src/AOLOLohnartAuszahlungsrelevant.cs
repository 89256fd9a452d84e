/*
 * Defines the payout-relevance flag as a yes/no pair of ID and localized label, and a WPF
 * converter that turns a stored code into that label. The converter builds the list once per
 * instance and looks an entry up by position, so code 1 yields the first entry and code 2 the
 * second; IDs must stay 1 and 2 in that order. Input it cannot resolve yields a single space, and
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
    public class AOLOLohnartAuszahlungsrelevant
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der LA Kennzeichen fuer Auszahlungsrelevanz
		/// </summary>
		public static List<AOLOLohnartAuszahlungsrelevant> GetListLohnartAuszahlungsrelevant()
		{		
			return new List<AOLOLohnartAuszahlungsrelevant>
			{
				new AOLOLohnartAuszahlungsrelevant { ID = 01,
                                                     Bezeichnung = Resources.Resources.AOResource.COM_LohnartAuszahlungsrelevant_Ja },
				new AOLOLohnartAuszahlungsrelevant { ID = 02,
                                                     Bezeichnung = Resources.Resources.AOResource.COM_LohnartAuszahlungsrelevant_Nein }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen Auszahlungsrelevanz-Code in einen String
	/// </summary>
	public class AOLOLohnartAuszahlungsrelevantCodeToStringConverter : IValueConverter
	{
        private List<AOLOLohnartAuszahlungsrelevant> MListLohnartAuszahlungsrelevant = AOLOLohnartAuszahlungsrelevant.GetListLohnartAuszahlungsrelevant();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			// A single space, not an empty string, is returned whenever the code is null,
			// non-numeric, outside 1 to the list count, or any step throws.
			string tmp = " ";

			try
			{
                if (value != null && value.IsNumeric() && MListLohnartAuszahlungsrelevant.Count > 0 && System.Convert.ToInt32(value) > 0 &&
                     System.Convert.ToInt32(value) <= MListLohnartAuszahlungsrelevant.Count)
                {                    
                    // The boxed value may be of any numeric type, so it is converted rather than
                    // unboxed.
                    int iAltersversicherte = System.Convert.ToInt32(value);

                    // Code 2 gives index 1, the second entry; ElementAtOrDefault returns null
                    // rather than throwing when the index is past the end.
                    AOLOLohnartAuszahlungsrelevant oLAPermanenztyp = MListLohnartAuszahlungsrelevant.ElementAtOrDefault(iAltersversicherte - 1);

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
