/*
 * Lists the two BVG obligation types, retroactive and expected, as ID/label pairs with localized
 * labels, and provides a WPF converter that displays the label for a stored code. The converter's
 * list is created with each instance and indexed by code minus one, so the IDs must remain 1 and 2
 * in list order. Codes it cannot resolve show a single space, and converting back throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBVGPflichtigTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties


        #region Methoden

			
		/// <summary>
		/// 	Liste der BVG-Pflicht-Typen
		/// </summary>
		public static List<AOLOLohnartBVGPflichtigTyp> GetListLohnartBVGPflichtigTyp()
		{		
			// IDs equal list position plus one; adding an entry means appending it with the next
			// ID so existing codes keep their labels.
			return new List<AOLOLohnartBVGPflichtigTyp>
			{
                new AOLOLohnartBVGPflichtigTyp { ID = 01,
                                                 Bezeichnung = Resources.Resources.AOResource.COM_LohnartBVGPflichtigTyp_Rueckwirkend },
                new AOLOLohnartBVGPflichtigTyp { ID = 02,
                                                 Bezeichnung = Resources.Resources.AOResource.COM_LohnartBVGPflichtigTyp_Voraussichtlich }
			};
		}


		#endregion Methods
	}


	/// <summary>
	/// 	Konvertiert einen BVG-Pflicht-Typ-Code in einen String
	/// </summary>
	public class AOLOLohnartBVGPflichtigTypCodeToStringConverter : IValueConverter
	{
        private List<AOLOLohnartBVGPflichtigTyp> MListLohnartBVGPflichtigTyp = AOLOLohnartBVGPflichtigTyp.GetListLohnartBVGPflichtigTyp();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string tmp = " ";

			try
			{
                // Code 1 reads index 0 and shows the retroactive label; 0, negative or values
                // above the count leave the blank.
                if (value != null && value.IsNumeric() && MListLohnartBVGPflichtigTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
                     System.Convert.ToInt32(value) <= MListLohnartBVGPflichtigTyp.Count)
                {
                    // The unboxing cast expects a boxed int; any other boxed type throws here and
                    // the catch returns the blank.
                    int iAltersversicherte = (int)value;

                    AOLOLohnartBVGPflichtigTyp oLAPermanenztyp = MListLohnartBVGPflichtigTyp.ElementAtOrDefault(iAltersversicherte - 1);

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
