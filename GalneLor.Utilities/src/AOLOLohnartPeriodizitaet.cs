/*
 * Defines the periodicity flag for a wage type, always or in defined months, as ID/label pairs,
 * and a WPF converter that turns a stored code into its localized label. The converter's
 * per-instance list is indexed by code minus one, so IDs 1 and 2 have to stay in list order.
 * Unresolved codes show a single space, and converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartPeriodizitaet
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der LA Kennzeichen fuer Peridozitaet
		/// </summary>
		public static List<AOLOLohnartPeriodizitaet> GetListLohnartPeriodizitaet()
		{		
			// The "always" entry must stay first with ID 1 and "defined months" second with ID 2,
			// as the converter relies on positions.
			return new List<AOLOLohnartPeriodizitaet>
			{
                new AOLOLohnartPeriodizitaet { ID = 01,
                                               Bezeichnung = Resources.Resources.AOResource.COM_LohnartPeriodizitaet_Immer },
                new AOLOLohnartPeriodizitaet { ID = 02,
                                               Bezeichnung = Resources.Resources.AOResource.COM_LohnartPeriodizitaet_DefinierteMonate }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen Periodizitaets-Code in einen String
	/// </summary>
	public class AOLOLohnartPeriodizitaetCodeToStringConverter : IValueConverter
	{
        private List<AOLOLohnartPeriodizitaet> MListLohnartPeriodizitaet = AOLOLohnartPeriodizitaet.GetListLohnartPeriodizitaet();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
                // Code 2 reads index 1 and shows the defined-months label; null, 0 or values above
                // 2 leave the single space.
                if (value != null && value.IsNumeric() && MListLohnartPeriodizitaet.Count > 0 && System.Convert.ToInt32(value) > 0 &&
                     System.Convert.ToInt32(value) <= MListLohnartPeriodizitaet.Count)
                {
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartPeriodizitaet oLAPermanenztyp = MListLohnartPeriodizitaet.ElementAtOrDefault(iAltersversicherte - 1);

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
