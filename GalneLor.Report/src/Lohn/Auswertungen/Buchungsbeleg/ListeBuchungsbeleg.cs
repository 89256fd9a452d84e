/*
 * Serves as the list-typed data source for the booking-voucher report and holds BuchungsbelegDaten
 * entries. Through IDisplayNameProvider it gives the report designer a display name for the source
 * and for each field.
 */
using System.Collections.Generic;
using GalneLor.Resources.Resources;
using DevExpress.Data;

namespace GalneLor.Report.Lohn.Auswertungen.Buchungsbeleg
{
    /// <summary>
	/// Wird auch als Report SubReport-Profil verwendet
	/// und kompletter List für Sammlung
	/// </summary>
	public class ListeBuchungsbeleg : List<BuchungsbelegDaten>, IDisplayNameProvider
    {
        #region Konstruktoren

        public ListeBuchungsbeleg()
        {
        }

        #endregion

        #region IDisplayNameProvider

        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return AOResource.TXT_Buchungsbeleg;
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // Only the last element of the accessor path is looked up, so a nested field is named
            // by its own member name alone.
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }

        #endregion

    } // ListeBuchungsbeleg
}
