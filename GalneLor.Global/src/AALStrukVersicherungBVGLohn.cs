/*
 * Input and output for computing a BVG wage and contributions from a tariff. The input carries an
 * entry date and an exit date, payroll and insurance records, a wage type and three plain decimal
 * amounts. The output returns the BVG detail record, the BVG wage and the total, AN and AG
 * contributions as decimals. It also gives the same three contributions as double percentages and
 * a FixerBeitrag flag.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukVersicherungBVGBerechnungGemaessTarifIN
    {

        /// <summary>
        /// Eintritt and Austritt start null. MitarbeiterVersicherung is the only record reference
        /// not set here, and like the others it starts null. The three amounts are non-nullable and
        /// start at 0.
        /// </summary>
        public AALStrukVersicherungBVGBerechnungGemaessTarifIN()
        {
            // Eintritt
            Eintritt = default(DateTime?);

            // Austritt
            Austritt = default(DateTime?);

            // Lohndaten
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            VersicherungDetail = null;
            Lohnart = null;

            BVGBasis = 0;

            BVGBasisKumuliert = 0;

            BVGLohnKumuliert = 0;
        }

        #region Aktionszeitraum
        // ------------------
        // Aktionszeitraum
        // ------------------
        public DateTime? Eintritt { get; set; }

        public DateTime? Austritt { get; set; }

        #endregion

        #region gegeben

        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }

        public AMAMOLOLohndatenMitarbeiter? LohndatenMitarbeiter { get; set; }

        public AMAMOLOMitarbeiterVersicherung? MitarbeiterVersicherung { get; set; }

        public AMAMOLOVersicherungDetail? VersicherungDetail { get; set; }

        public AMAMOLOLohnart? Lohnart { get; set; }

        public decimal BVGBasis { get; set; }

        public decimal BVGBasisKumuliert { get; set; }

        public decimal BVGLohnKumuliert { get; set; }

        #endregion

    }

    // --------------------------------------------------------------
    public class AALStrukVersicherungBVGBerechnungGemaessTarifOUT
    {
        public AALStrukVersicherungBVGBerechnungGemaessTarifOUT()
        {
            VersicherungDetailBVG = null;
            BVGLohn = default(decimal?);
            BVGBeitragTotal = default(decimal?);
            BVGBeitragAN = default(decimal?);
            BVGBeitragAG = default(decimal?);
            // The percentages are double while the amounts are decimal, so combining one with the
            // other needs an explicit conversion.
            BVGBeitragTotalInProzent = default(double?);
            BVGBeitragANInProzent = default(double?);
            BVGBeitragAGInProzent = default(double?);
            BVGDetail_FixerBeitrag = default(bool?);
        }

        public AMAMOLOVersicherungDetailBVG? VersicherungDetailBVG { get; set; }

        public decimal? BVGLohn { get; set; }

        public decimal? BVGBeitragTotal { get; set; }

        public decimal? BVGBeitragAN { get; set; }

        public decimal? BVGBeitragAG { get; set; }

        //--------------------------------

        public double? BVGBeitragTotalInProzent { get; set; }

        public double? BVGBeitragANInProzent { get; set; }

        public double? BVGBeitragAGInProzent { get; set; }

        public bool? BVGDetail_FixerBeitrag { get; set; }
    }
}
