/*
 * Defines whether a wage component is gross or net as ID/label pairs with localized labels, plus a
 * WPF converter that shows the label for a stored code. The converter keeps a per-instance list
 * and looks entries up by position, code 1 giving gross and code 2 net, so the IDs must stay in
 * list order. Anything it cannot resolve becomes a single space, and converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBruttoNettoLohnkomponente
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der LA Kennzeichen Brutto/Netto
		/// </summary>
		public static List<AOLOLohnartBruttoNettoLohnkomponente> GetListLohnartBruttoNettoLohnkomponente()
		{		
			// A new list is built per call, with labels read from the resources at call time; the
			// gross entry must stay first and the net entry second for the converter's position
			// lookup.
			return new List<AOLOLohnartBruttoNettoLohnkomponente>
			{
				new AOLOLohnartBruttoNettoLohnkomponente { ID = 01,
                                                           Bezeichnung = Resources.Resources.AOResource.COM_LohnartBruttoNettoLohnkomponente_Brutto },
				new AOLOLohnartBruttoNettoLohnkomponente { ID = 02,
                                                           Bezeichnung = Resources.Resources.AOResource.COM_LohnartBruttoNettoLohnkomponente_Netto }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen Brutto/Netto-Code in einen String
	/// </summary>
	public class AOLOLohnartBruttoNettoLohnkomponenteCodeToStringConverter : IValueConverter
	{
        private List<AOLOLohnartBruttoNettoLohnkomponente> MListLohnartBruttoNettoLohnkomponente = AOLOLohnartBruttoNettoLohnkomponente.GetListLohnartBruttoNettoLohnkomponente();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
                // Values are checked against 1 to the list count before the lookup; for example
                // code 3 with two entries leaves the blank.
                if (value != null && value.IsNumeric() && MListLohnartBruttoNettoLohnkomponente.Count > 0 && System.Convert.ToInt32(value) > 0 &&
                     System.Convert.ToInt32(value) <= MListLohnartBruttoNettoLohnkomponente.Count)
                {                    
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartBruttoNettoLohnkomponente oLAPermanenztyp = MListLohnartBruttoNettoLohnkomponente.ElementAtOrDefault(iAltersversicherte - 1);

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
