using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// Vorschuss eines Mitarbeiters mit Anzeigetexten für die Vorschussliste.
    /// </summary>
    [Serializable]
    public class AALStrukMitarbeiterVorschuss : IAOCloneable
    {
        /// <summary>
        /// The advance is created right away, not left null, so bindings to its fields work on a
        /// new row.
        /// </summary>
        public AALStrukMitarbeiterVorschuss()
        {
            MitarbeiterVorschuss = new AMAMOLOMitarbeiterVorschuss();
            StatusText = string.Empty;
            AuszahlungsStatusText = string.Empty;
            ZahlstelleText = string.Empty;
        }

        public AMAMOLOMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }

        /// <summary>
        /// Anzeigetext zum Status des Vorschusses
        /// </summary>
        public string StatusText { get; set; }

        /// <summary>
        /// Anzeigetext zum Auszahlungsstatus des Vorschusses
        /// </summary>
        public string AuszahlungsStatusText { get; set; }

        public string ZahlstelleText { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares the same MitarbeiterVorschuss object, so changing that
        /// advance changes both copies.
        /// </summary>
        public TItem Clone<TItem>() => (TItem)MemberwiseClone();

        /// <summary>
        /// Deep copy of the whole object graph including the advance, requiring the Serializable
        /// attribute and serializable members.
        /// </summary>
        public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
    }
}
