/*
 * Content for a help display: a title, an image, plain text or a prepared TextBlock, and an
 * optional hyperlink, with WPF visibility values for the image and the link.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalneLor.Resources.Resources;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukHelp
    {

        /// <summary>
        /// By default the image is shown and the link collapsed; setting HyperlinkUrl alone leaves
        /// VisibilityLink at Collapsed.
        /// </summary>
        public AALStrukHelp()
        {
            // Inhalt
            Titel = string.Empty;

            // The default image comes from the shared image resources.
            TitelBild = AOUImgResources.ImgHilfe;

            VisibilityTitelBild = Visibility.Visible;

            Text = string.Empty;

            TextBlock = null;

            HyperlinkAnzeigeText = string.Empty;

            HyperlinkUrl = string.Empty;

            VisibilityLink = Visibility.Collapsed;
        }

        public string Titel { get; set; }

        public ImageSource TitelBild { get; set; }

        public Visibility VisibilityTitelBild { get; set; }

        public string Text { get; set; }

        public TextBlock? TextBlock { get; set; }

        public string HyperlinkAnzeigeText { get; set; }

        public string HyperlinkUrl { get; set; }

        public Visibility VisibilityLink { get; set; }

    }
}
