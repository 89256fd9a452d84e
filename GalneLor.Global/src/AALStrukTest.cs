using System.Windows.Media;
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukTest
    {
        /// <summary>
        /// Flag and Count start at false and 0 rather than null. The image, message and employee
        /// stay null until set.
        /// </summary>
        public AALStrukTest()
        {
            // Inhalt (Bild stays null: setting it here would load WPF for every check result)
            Flag = false;

            Count = 0;

            Message = string.Empty;

            Mitarbeiter = null;
        }

        public ImageSource? Bild { get; set; }

        public bool? Flag { get; set; }
        public int? Count { get; set; }

        public string? Message { get; set; }

        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }

    }
}
