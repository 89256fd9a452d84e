using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Strukturtabelle für die Daten aus der ABA-Datei.
    /// </summary>
    public class AALStrukVorerfassungImportTransaction : IAOCloneable
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukVorerfassungImportTransaction" />-Klasse.
        /// </summary>
        public AALStrukVorerfassungImportTransaction()
        {
            // The numeric fields start as null, so a missing value from the file is not mistaken
            // for 0.
            InterneId = null;
            Id = null;
            Mode = string.Empty;
            Personalnummer = null;
            MitarbeiterName = string.Empty;
            Jahr = null;
            Periode = null;
            PeriodeDatum = null;
            PeriodeDatumText = string.Empty;
            LohnartNr = null;
            MengeBasis = null;
            Ansatz = null;
            Information = string.Empty;
            Mitarbeiter = null;
            Lohnart = null;
            // Every transaction gets its own validation message holder, so per-record results
            // never share an instance.
            ValidierungsMeldung = new AALValidierungsMeldung();
        }

        /// <summary>
        /// Interne Id
        /// </summary>
        public int? InterneId { get; set; }

        /// <summary>
        /// Id.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Mode-Feld im ABA-File.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Mitarbeiter-Nr.
        /// </summary>
        public int? Personalnummer { get; set; }

        /// <summary>
        /// Mitarbeiter-Name.
        /// </summary>
        public string MitarbeiterName { get; set; }

        /// <summary>
        /// Buchungsjahr.
        /// </summary>
        public int? Jahr { get; set; }

        /// <summary>
        /// Buchungsperiode.
        /// </summary>
        public int? Periode { get; set; }

        /// <summary>
        /// Periodendatum.
        /// </summary>
        public DateTime? PeriodeDatum { get; set; }

        /// <summary>
        /// PeriodeDatum-Text (für Anzeige).
        /// </summary>
        public string PeriodeDatumText { get; set; }

        /// <summary>
        /// Lohnart-Nr.
        /// </summary>
        public int? LohnartNr { get; set; }

        /// <summary>
        /// Betrag Menge Basis.
        /// </summary>
        public decimal? MengeBasis { get; set; }

        /// <summary>
        /// Betrag Ansatz.
        /// </summary>
        public decimal? Ansatz { get; set; }

        /// <summary>
        /// INfo.
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// Mitarbeiter. Zugriff zu Mitarbeitername.
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// Lohnart. Zugriff zu Lohnartname.
        /// </summary>
        public AMAMOLOLohnart Lohnart { get; set; }

        /// <summary>
        /// Validierungsmeldung.
        /// </summary>
        public AALValidierungsMeldung ValidierungsMeldung { get; set; }

        /// <summary>
        /// Erstellen Sie eine flache Kopie des aktuellen Objekts.
        /// </summary>
        /// <typeparam name="TItem">Der Typ der zurückzugebenden Klone.</typeparam>
        public TItem Clone<TItem>()
        {
            // MemberwiseClone copies only the references. The clone shares Mitarbeiter, Lohnart
            // and ValidierungsMeldung with the source, so changing one of those objects affects
            // both copies. The cast throws InvalidCastException if TItem is not compatible with
            // this type.
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Erstellen Sie eine tiefe Kopie des aktuellen Objekts.
        /// </summary>
        /// <typeparam name="TItem">Der Typ der zurückzugebenden Klone.</typeparam>
        public TItem DeepClone<TItem>()
        {
            // The deep copy is delegated to AOUtilities.CloneObject, so how far the copy goes
            // depends on that method.
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
