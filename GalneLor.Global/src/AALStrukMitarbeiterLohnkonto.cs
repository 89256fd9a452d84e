/*
 * Represents one row of an employee's wage account: a wage type with its number, a marker, a
 * withholding-tax code and a label, followed by one nullable amount per calendar month. The months
 * are twelve separate properties rather than an array, so code that sums or loops over a year has
 * to name each one.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    public class AALStrukMitarbeiterLohnkonto
    {
        public AALStrukMitarbeiterLohnkonto()
        {
            LohnartNr = 0;
            Kennzeichen = string.Empty;
            QSTCode = null;
            LohnartBezeichnung = string.Empty;
            Lohnart = null;
            BetragJanuar = null;
            BetragFebruar = null;
            BetragMaerz = null;
            BetragApril = null;
            BetragMai = null;
            BetragJuni = null;
            BetragJuli = null;
            BetragAugust = null;
            BetragSeptember = null;
            BetragOktober = null;
            BetragNovember = null;
            BetragDezember = null;
        }

        public int LohnartNr { get; set; }

        public string Kennzeichen { get; set; }

        public string QSTCode { get; set; }

        public string LohnartBezeichnung { get; set; }

        public AMAMOLOLohnart Lohnart { get; set; }

        /// <summary>
        /// A month amount stays null until it is set, which keeps a month without data apart from
        /// one with a total of 0.
        /// </summary>
        public decimal? BetragJanuar { get; set; }

        public decimal? BetragFebruar { get; set; }

        public decimal? BetragMaerz { get; set; }

        public decimal? BetragApril { get; set; }

        public decimal? BetragMai { get; set; }

        public decimal? BetragJuni { get; set; }

        public decimal? BetragJuli { get; set; }

        public decimal? BetragAugust { get; set; }

        public decimal? BetragSeptember { get; set; }

        public decimal? BetragOktober { get; set; }

        public decimal? BetragNovember { get; set; }

        public decimal? BetragDezember { get; set; }
    }
}
