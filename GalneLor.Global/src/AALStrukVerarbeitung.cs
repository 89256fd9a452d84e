/*
 * Outcome of a processing run: a flag, a status number, an Abbruch flag and a message list. The
 * list is created empty, so callers can add to it without checking for null.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukVerarbeitung
    {

        public AALStrukVerarbeitung()
        {
            // Inhalt
            Flag = false;

            Status = 0;

            Abbruch = false;

            ListMessages = new List<string>();

        }

        public bool? Flag { get; set; }

        public int? Status { get; set; }

        public bool? Abbruch { get; set; }

        public List<string> ListMessages { get; set; }
    }
}
