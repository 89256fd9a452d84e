/*
 * Supplies the three fee arrangements for payouts, together with a converter that shows the label
 * for a stored code. For the currency code EUR, ID 1 carries the SEPA wording of shared fees. For
 * any other code, including null or empty, ID 1 carries the general shared-fees wording. IDs 2 and
 * 3 have the same labels in both cases. The converter builds its list with an empty currency code,
 * so it always shows the non-EUR wording for ID 1.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOAuszahlungGebuehren
    {
        public AOLOAuszahlungGebuehren()
        {
        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on every call, always with IDs 1 to 3 in that order, so position code
        /// minus one finds the entry for a code.
        /// </summary>
        public static List<AOLOAuszahlungGebuehren> GetListAuszahlungsGebuehren(string pWaerungsCode)
        {
            var oResult = new List<AOLOAuszahlungGebuehren>();
            // Leading and trailing spaces are trimmed, but the comparison is case-sensitive. So "
            // EUR " selects the SEPA list, while "eur" falls through to the general list.
            if (!string.IsNullOrEmpty(pWaerungsCode) && pWaerungsCode.Trim() == "EUR")
            { 
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_Gebuehrenteilung_SEPA });
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_ZuLastenAuftraggeber });
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_ZuLastenBeguenstigter });
            }
            else
            {
                // Uses the same IDs as the EUR branch, so a stored code keeps its meaning when the
                // currency changes; only the label of ID 1 differs.
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_Gebuehrenteilung });
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_ZuLastenAuftraggeber });
                oResult.Add(new AOLOAuszahlungGebuehren { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_GebuehrenRegelung_ZuLastenBeguenstigter });
            }
            
            return oResult;
        }

    }

    public class AOLOAuszahlungGebuehrenCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built with an empty currency code, so ID 1 is shown with the general shared-fees label
        /// whatever currency the record uses.
        /// </summary>
        private List<AOLOAuszahlungGebuehren> MListAuszahlungsGebuehren = AOLOAuszahlungGebuehren.GetListAuszahlungsGebuehren(string.Empty);

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // Codes 1 to 3 pass this check, and the position lookup turns code 2 into index 1.
                // Null, 0 or 4 keep the single-space result.
                if (value != null && AALGlobal.IsNumeric(value) && MListAuszahlungsGebuehren.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListAuszahlungsGebuehren.Count)
                {
                    int id = (int)value;
                    AOLOAuszahlungGebuehren oItem = MListAuszahlungsGebuehren.ElementAtOrDefault((id - 1));
                    if (oItem != null)
                    {
                        sResult = oItem.Bezeichnung;
                    }
                }
                return sResult; ;
            }
            catch
            {
                // Any exception in the checks or the lookup returns the single-space default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no reverse mapping, so this converter supports only one-way bindings.
            throw new NotImplementedException();
        }
    }

}
