/*
 * Describes one display line of a detailed withholding-tax calculation: group, label, amount with
 * its formatted text, a remark, a help icon with title and text, and a sort key. It is
 * Serializable and offers DeepClone through AOUtilities.CloneObject.
 */
using GalneLor.Model;
using System;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Global
{
    /// <summary>
    /// Element der detaillierten Quellensteuer-Berechnung
    /// </summary>
    [Serializable]
    public class AALStrukLohndatenQSTDetail
    {
        public AALStrukLohndatenQSTDetail()
        {
            Gruppe = string.Empty;
            Bezeichnung = string.Empty;
            Betrag = null;
            DisplayBetrag = string.Empty;
            Bemerkung = string.Empty;
            // The help image is assigned on the next line but starts hidden; it appears only once
            // VisibilityImage is set to Visible. Sort starts at 0.
            VisibilityImage = Visibility.Collapsed;
            Bild = GalneLor.Resources.Resources.AOUImgResources.ImgHilfeSmall;
            HilfeTitel = string.Empty;
            HilfeText = string.Empty;
            Sort = 0;
        }

        public string Gruppe { get; set; }

        public string Bezeichnung { get; set; }

        public decimal? Betrag { get; set; }

        public string DisplayBetrag { get; set; }

        public string Bemerkung { get; set; }

        public Visibility VisibilityImage { get; set; }

        public ImageSource Bild { get; set; }

        /// <summary>
        /// Titel der Hilfe
        /// </summary>
        public string HilfeTitel { get; set; }

        /// <summary>
        /// Text der Hilfe
        /// </summary>
        public string HilfeText { get; set; }

        public int Sort { get; set; }

        public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
    }
}
