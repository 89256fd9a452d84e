/*
 * Defines the calculation bases a wage type can use, as ID/label pairs with localized labels, in
 * two forms: a full list of codes 1 to 7 and a subset chosen by calculation subtype. The WPF
 * converter always resolves codes against the full list by position, so code n shows the n-th
 * entry of the full list whatever subtype produced the choice. The full list therefore has to stay
 * ordered by ID without gaps, whereas the subtype lists do not follow that rule. Converting a
 * label back to a code throws.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOLohnartBerechnungsBasenSubTyp
    {
        #region Properties

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        #endregion Properties          


        public AOLOLohnartBerechnungsBasenSubTyp()
		{
		}


		#region Methoden


		/// <summary>
		/// 	Liste der Berechnungsbasen fuer den angegebenen Berechnungs-Subtyp
		/// </summary>
		public static List<AOLOLohnartBerechnungsBasenSubTyp> GetListLohnartBerechungsBasenSubTyp(int pBerechnungsAutoGenSubTyp)
		{
			// The list starts empty and the switch only adds to it, so a subtype outside 1 to 8
			// falls through with no default branch and returns an empty list, not null.
			List<AOLOLohnartBerechnungsBasenSubTyp> oList = new List<AOLOLohnartBerechnungsBasenSubTyp>();

			// Subtypes 1 and 2 offer bases 1 to 3, subtype 3 only base 2, subtypes 4 to 7 bases 1
			// and 2, and subtype 8 bases 1, 2, 6, 7, 4 and 5 in that order; for example subtype 3
			// yields a one-element list holding ID 2.
			switch (pBerechnungsAutoGenSubTyp)
			{
				case 1:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 03, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_NichtPflichtig });
					break;
				// Same three entries as subtype 1; each call creates fresh objects, so entries
				// from separate calls are distinct instances.
				case 2:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 03, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_NichtPflichtig });
					break;
				case 3:					
					// Only the wage base is offered here, so ID 2 sits at index 0 of this list; in
					// the subtype lists an entry's position is not its ID minus one.
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
					break;
				case 4:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
					break;
				case 5:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
					oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
					break;
                
                case 6:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
                    break;
                case 7:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
                    break;

                case 8:
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 01, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis });
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 02, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn });
                    // In this subtype the order is 1, 2, 6, 7, 4, 5, so index and ID diverge from
                    // the third entry on; for example index 2 holds ID 6 and index 4 holds ID 4.
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 06, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen_periodisch });
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 07, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen_aperiodisch });
                    // Codes 4 to 7 are also in the parameterless list, so the converter shows
                    // their labels when they are chosen here.
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 04, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen });
                    oList.Add(new AOLOLohnartBerechnungsBasenSubTyp { ID = 05, Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTKorrektur });
                    break;
            }
            // A new list is returned on every call, so a caller can change it without affecting
            // lists handed to other callers.
            return oList;
		}


		/// <summary>
		/// 	Liste der Berechnungsbasen
		/// </summary>
		public static List<AOLOLohnartBerechnungsBasenSubTyp> GetListLohnartBerechungsBasenSubTyp()
		{		
			// IDs 1 to 7 in ascending order with no gaps; the converter turns code n into element
			// n minus 1, so inserting or reordering entries here changes which label each code
			// shows.
			return new List<AOLOLohnartBerechnungsBasenSubTyp>
			{
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 01,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Basis },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 02,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_Lohn },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 03,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_NichtPflichtig },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 04,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 05,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTKorrektur },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 06,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen_periodisch },
                new AOLOLohnartBerechnungsBasenSubTyp { ID = 07,
                                                        Bezeichnung = Resources.Resources.AOResource.COM_LohnartBerechungsBasenSubTyp_QSTSatzbestimmendesEinkommen_aperiodisch }
            };
		}


		#endregion Methods
	}




	/// <summary>
	/// 	Konvertiert einen Berechnungsbasen-Code in einen String
	/// </summary>
	public class AOLOLohnartBerechnungsBasenSubTypCodeToStringConverter : IValueConverter
	{
		/// <summary>
		/// Built once per converter instance from the parameterless list, so the converter only
		/// resolves codes 1 to 7.
		/// </summary>
		private List<AOLOLohnartBerechnungsBasenSubTyp> MListLohnartBerechnungsBasenSubTyp = AOLOLohnartBerechnungsBasenSubTyp.GetListLohnartBerechungsBasenSubTyp();

		/// <summary>
		/// Resolves every code against the full list, regardless of which subtype list offered it.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			// The single space is the fallback for every unresolved or failing input.
			string tmp = " ";

			try
			{
				// For code 5 with seven entries, the check passes and index 4, the entry with ID
				// 5, is read; 0, 8, negative or non-numeric values leave the single space.
				if (value != null && value.IsNumeric() && MListLohnartBerechnungsBasenSubTyp.Count > 0 && System.Convert.ToInt32(value) > 0 &&
					 System.Convert.ToInt32(value) <= MListLohnartBerechnungsBasenSubTyp.Count)
				{
                    // The boxed value may be of any numeric type, so it is converted rather than
                    // unboxed.
                    int iAltersversicherte = System.Convert.ToInt32(value);

					AOLOLohnartBerechnungsBasenSubTyp oLAPermanenztyp = MListLohnartBerechnungsBasenSubTyp.ElementAtOrDefault(iAltersversicherte - 1);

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

		/// <summary>
		/// Binding a label back to a code throws, so bindings that use this converter have to be
		/// one-way.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
    }
}
