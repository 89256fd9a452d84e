/*
 * Bundles the result of a wage-data calculation: separate lists for wage types, bases, insurance,
 * payouts and withholding tax, plus the computed wage bases and the AHV/ALV liability. The lists
 * and the liability start null, which is distinct from an empty list.
 */
using GalneLor.Model;
using System.Collections.Generic;

namespace GalneLor.Global
{
    /// <summary>
    /// Resultat der Lohndatenberechnung
    /// </summary>
    public class AALStrukLohndatenBerechnung
    {
        public AALStrukLohndatenBerechnung()
        {
            ListLohndatenLA = null;
            ListLohndatenBasen = null;
            ListLohndatenVersicherungHL = null;
            ListLohndatenMitarbeiterAuszahlung = null;
            ListLohndatenQST = null;
            // Only the wage-basis container is created up front, so its four amounts can be set
            // without a null check on it. Each of those amounts still starts null.
            LohndatenBerechnungLohnBasis = new AALStrukLohndatenBerechnungLohnBasis();
            AHVALVPflichtig = null;
        }

        public List<AMAMOLOLohndatenLA> ListLohndatenLA { get; set; }

        public List<AMAMOLOLohndatenBasen> ListLohndatenBasen { get; set; }

        public List<AMAMOLOLohndatenVersicherungHL> ListLohndatenVersicherungHL { get; set; }

        public List<AMAMOLOLohndatenMitarbeiterAuszahlung> ListLohndatenMitarbeiterAuszahlung { get; set; }

        public List<AMAMOLOLohndatenQST> ListLohndatenQST { get; set; }

        /// <summary>
        /// Lohnbasen der Lohndatenberechnung
        /// </summary>
        public AALStrukLohndatenBerechnungLohnBasis LohndatenBerechnungLohnBasis { get; set; }

        public AALStrukAHVALVPflichtig AHVALVPflichtig { get; set; }
    }
}
