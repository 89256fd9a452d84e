/*
 * Holds one wage type's total for a period, with a withholding-tax code that its own comment says
 * comes from the wage type. PeriodeID defaults to 0; the other fields start null.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    public class AALStrukLohndatenLA
    {
        public AALStrukLohndatenLA()
        {
            Lohnart = null;
            PeriodeID = 0;
            QSTCode = null;
            TotalBetrag = null;
        }

        public AMAMOLOLohnart Lohnart { get; set; }

        public int PeriodeID { get; set; }

        /// <summary>
        /// QST Code kommt von der Lohnart
        /// </summary>
        public string QSTCode { get; set; }

        public decimal? TotalBetrag { get; set; }
    }
}
