/*
 * Defines the four filter choices for validating imported pre-entries: Alle, OhneFehler,
 * MitWarnungen and Fehlerhafte, with IDs 1 to 4 in list order and localized labels. A nested enum
 * mirrors these IDs and adds a zero value with no list entry. An assembly-internal converter maps
 * a numeric filter code to its label by list position. It returns a single space for zero,
 * out-of-range or failing input.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOVorerfassungImportValidierungFilter
    {
        public AOLOVorerfassungImportValidierungFilter()
        {
        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list of the four choices on every call. The IDs run 1 to 4 in order, so
        /// position code minus one finds each one.
        /// </summary>
        public static List<AOLOVorerfassungImportValidierungFilter> GetListVorerfassungImportValidierungFilter(bool pInklAlleAktivenVonBis = false)
        {
            return new List<AOLOVorerfassungImportValidierungFilter>()
                {
                    new AOLOVorerfassungImportValidierungFilter { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VoerfassungImportValidierung_Alle },
                    new AOLOVorerfassungImportValidierungFilter { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VoerfassungImportValidierung_OhneFehler },
                    new AOLOVorerfassungImportValidierungFilter { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VoerfassungImportValidierung_MitWarnungen },
                    new AOLOVorerfassungImportValidierungFilter { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_VoerfassungImportValidierung_Fehlerhafte },
                };
        }

        /// <summary>
        /// Enum values 1 to 4 equal the list IDs, so a filter value cast to int can be handed to
        /// the converter. NichtDefiniert (0) has no list entry and is shown as a single space.
        /// </summary>
        public enum AMAMOEnumImportValidieungFilter { NichtDefiniert = 0, Alle = 1, OhneFehler = 2, MitWarnung = 3, Fehlerhafte = 4, }
    }

	/// <summary>
	/// Declared internal, so only code in this assembly can use it. It maps codes by position in
	/// the same way as the other code converters.
	/// </summary>
	internal class AOLOAOLOVorerfassungImportValidierungFilterCodeToStringConverter : IValueConverter
	{
		/// <summary>
		/// Built once per converter instance, so the labels stay as they were when the converter
		/// was created.
		/// </summary>
		private List<AOLOVorerfassungImportValidierungFilter> MListVorerfassungImportValidierungFilter = AOLOVorerfassungImportValidierungFilter.GetListVorerfassungImportValidierungFilter();

		public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			string sResult = " ";
            try
            {
                // Only codes from 1 to 4 pass; NichtDefiniert and larger values keep the
                // single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListVorerfassungImportValidierungFilter.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListVorerfassungImportValidierungFilter.Count)
                {
                    int id = (int)value;
                    // Code 4 gives index 3, the Fehlerhafte entry.
                    AOLOVorerfassungImportValidierungFilter oItem = MListVorerfassungImportValidierungFilter.ElementAtOrDefault((id - 1));
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception during the checks or the lookup returns the single-space default.
                return sResult;
            }
        }

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// There is no reverse mapping, so only one-way bindings work.
			throw new NotImplementedException();
		}
	}
}
