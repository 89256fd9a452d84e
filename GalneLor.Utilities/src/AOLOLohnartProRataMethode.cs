/*
 * Lists the three pro-rata calculation methods for a wage type as ID/label pairs with localized
 * labels, and a WPF converter that shows the label for a stored code. The converter builds its
 * list per instance and maps code n to the n-th entry, so IDs 1 to 3 must stay in list order.
 * Unresolved codes show a single space; converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartProRataMethode
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der LA ProRatababrechungsmethoden
		/// </summary>
		public static List<AOLOLohnartProRataMethode> GetListLAProRataMethode()
		{		
			// The second and third entries take their labels from keys of another resource group;
			// their IDs still follow the position rule.
			return new List<AOLOLohnartProRataMethode>
			{
                new AOLOLohnartProRataMethode { ID = 01,
                                                Bezeichnung = Resources.Resources.AOResource.COM_LAProRataMethode_ProRata30Tage },
                new AOLOLohnartProRataMethode { ID = 02,
                                                Bezeichnung = Resources.Resources.AOResource.COM_BVGBerechnungsmethode_ProRat30Tage },
                new AOLOLohnartProRataMethode { ID = 03,
                                                Bezeichnung = Resources.Resources.AOResource.COM_BVGBerechnungsmethode_ProRatEffektiveTage }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen LA ProRata-Methoden-Code in einen String
	/// </summary>
	public class AOLOLohnartProRataMethodeCodeToStringConverter : IValueConverter
	{
		private List<AOLOLohnartProRataMethode> MLAProRataMethode = AOLOLohnartProRataMethode.GetListLAProRataMethode();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
                // The lower bound here admits 0: code 0 passes, index minus one is requested,
                // ElementAtOrDefault returns null, and the single space is returned.
                if (value != null && value.IsNumeric() && MLAProRataMethode.Count > 0 && System.Convert.ToInt32(value) >= 0 &&
                     System.Convert.ToInt32(value) <= MLAProRataMethode.Count)
                {
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartProRataMethode oLAPermanenztyp = MLAProRataMethode.ElementAtOrDefault(iAltersversicherte - 1);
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
