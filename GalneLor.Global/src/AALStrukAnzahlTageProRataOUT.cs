/*
 * Result holder for a pro-rata day count: the day figure and the days in its month, both null
 * until a caller fills them.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukAnzahlTageProRataOUT
    {
        public AALStrukAnzahlTageProRataOUT()
        {
            // Inhalt
            AnzahlTage = default(int?);

            AnzahlTageImMonat = default(int?);
        }


        public int? AnzahlTage { get; set; }

        public int? AnzahlTageImMonat { get; set; }

    }
}
