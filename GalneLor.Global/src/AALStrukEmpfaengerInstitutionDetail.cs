using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Global
{
    public class AALStrukEmpfaengerInstitutionDetail : ObservableRecipient
    {
        /// <summary>
        /// Each recipient is marked for transmission and enabled by default; the warning image is
        /// hidden and becomes visible only when an issue needs attention.
        /// </summary>
        public AALStrukEmpfaengerInstitutionDetail()
        {
            VersicherungArtText = string.Empty;
            VersicherungArt = null;
            Name = string.Empty;
            Uebermitteln = true;
            Versicherung = null;
            MandantQST = null;
            IsEnabled = true;
            VisibilityImage = Visibility.Hidden;
            // The help icon is loaded from shared resources at construction time.
            Bild = GalneLor.Resources.Resources.AOUImgResources.ImgHilfeSmall;
            HilfeTitel = string.Empty;
            HilfeText = string.Empty;
        }

        public string VersicherungArtText { get; set; }
        public int? VersicherungArt { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This is a plain property with no change notification, so the UI does not see updates
        /// made in code after binding.
        /// </summary>
        public bool Uebermitteln { get; set; }
        public AMAMOLOVersicherung Versicherung { get; set; }
        public AMAMOLOMandantQST MandantQST { get; set; }
        /// <summary>
        /// Ist True, um auf False gesetzt zu werden, wenn im Detial des ELM an mehrere Stellen geschickt werden mehrere Ausweise vorhanden sind
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Normalerweise nicht sichtbar
        /// Dann wird das Ausrufungszeichen sichtbar
        /// </summary>
        public Visibility VisibilityImage { get; set; }
        /// <summary>
        /// Hilfe-Bild
        /// </summary>
        public ImageSource Bild { get; set; }
        /// <summary>
        /// Titel der Hilfe
        /// </summary>
        public string HilfeTitel { get; set; }
        /// <summary>
        /// Text der Hilfe
        /// </summary>
        public string HilfeText { get; set; }
    }
}
