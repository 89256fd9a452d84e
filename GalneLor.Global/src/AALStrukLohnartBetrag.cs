/*
 * Three optional amounts, all null until set: a database value, a display value and a separate AG
 * database value. No code here keeps them in step.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukLohnartBetrag
    {
        public AALStrukLohnartBetrag()
        {
            // Inhalt
            BetragDatenbank = default(decimal?);

            BetragDisplay = default(decimal?);

            BetragAGDatenbank = default(decimal?);
        }


        public decimal? BetragDatenbank { get; set; }

        public decimal? BetragDisplay { get; set; }

        public decimal? BetragAGDatenbank { get; set; }
    }
}
