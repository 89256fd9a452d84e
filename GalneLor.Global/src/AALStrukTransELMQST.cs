using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Only Selektiert and QSTEMAGrundText raise change notifications; the other properties do not
    /// update bound UI when changed in code.
    /// </summary>
    public class AALStrukTransELMQST : ObservableRecipient
    {
        public const string SelektiertPropertyName = nameof(Selektiert);

        private bool _selektiert;

        public const string QSTEMAGrundTextPropertyName = nameof(QSTEMAGrundText);

        private string _qstEMAGrundText = string.Empty;

        public AALStrukTransELMQST()
        {
            Selektiert = false;
            Mitarbeiter = null;
            MitarbeiterQST = null;
            NameVorname = string.Empty;
            QSTEMAGrundText = string.Empty;
            QSTKantonCD = string.Empty;
            // Both transmit flags default to false, so a canton is only reported once a caller or
            // the user enables it.
            QSTKantonCDUebermitteln = false;
            QSTKantonCDAltKantonswechsel = string.Empty;
            QSTKantonCDAltUebermitteln = false;
            DeklarationsKategorieID = null;
            DeklarationsKategorieText = string.Empty;
            // Null means the original grounds were not assigned by the caller.
            AustrittsGrundIDUrsprung = null;
            EintrittsGrundIDUrsprung = null;
        }
        /// <summary>
        /// Mitarbeiterdaten
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
        /// <summary>
        /// MItarbeiterQST-Daten
        /// </summary>
        public AMAMOLOMitarbeiterQST MitarbeiterQST { get; set; }
        /// <summary>
        /// Vor- und Name des Mitarbeiters
        /// </summary>
        public string NameVorname { get; set; }
        /// <summary>
        /// Kanton, in dem die Auswertung übermittelt wird
        /// </summary>
        public string QSTKantonCD { get; set; }
        /// <summary>
        /// Hier kann der Benutzer selbständig "False" setzen, um einen Gemeindewechselt dennoch im selben Kanton übermitteln
        /// zu können
        /// </summary>
        public bool QSTKantonCDUebermitteln { get; set; }
        /// <summary>
        /// Bei einenm Umzug in einen anderen Kanton: der alte Kanton
        /// </summary>
        public string QSTKantonCDAltKantonswechsel { get; set; }
        /// <summary>
        /// In Anlehnung zu QSTKantonCDUebermitteln, ist aber für den alten Kanton
        /// </summary>
        public bool QSTKantonCDAltUebermitteln { get; set; }
        /// <summary>
        /// Deklarationskategorie
        /// Wird in der Belvirex.ELMProvider.FindMitarbeiter_EIV und ...PIV eingehängt
        /// </summary>
        public int? DeklarationsKategorieID { get; set; }
        /// <summary>
        /// Text der Deklarationskategorie
        /// Wird in der Belvirex.ELMProvider.FindMitarbeiter_EIV und ...PIV eingehängt.
        /// </summary>
        public string DeklarationsKategorieText { get; set; }
        /// <summary>
        /// AustrittsgrundID, der im ELM-Auftrag von der aufrufenden Seite her zugewiesen wird.Der Benutzer kann diesen Grund im Druck- und
        /// Mailqueue selbständig ändern
        /// </summary>
        public int? AustrittsGrundIDUrsprung { get; set; }
        /// <summary>
        /// Eintritt-Grund, wenn der Benutzer im Druck- und Mailqueue etwas verändert hat
        /// WIrd in FindMitarbeiterIO_EIV und PIV
        /// </summary>
        public int? EintrittsGrundIDUrsprung { get; set; }

        /// <summary>
        /// "True" falls der Quellensteuerpflichtige ausgewählt wurde und somit an der Meldung teilnimmt
        /// </summary>
        public bool Selektiert
        {
            get => _selektiert;
            set
            {
                if (_selektiert == value)
                {
                    return;
                }

                _selektiert = value;
                OnPropertyChanged(SelektiertPropertyName);
            }
        }

        /// <summary>
        /// Text-Grundmeldung = "In welchem Kanton bzw. welher Gemeinde ist dieser Quellensteuerpflichtige unterstellt?"
        /// , falls der ELM-Elementtyp QST2.MitarbeiterStammdaten.Arbeitsverhältnis.QSTKanton ist
        /// </summary>
        public string QSTEMAGrundText
        {
            get => _qstEMAGrundText;
            set
            {
                if (_qstEMAGrundText == value)
                {
                    return;
                }

                _qstEMAGrundText = value;
                OnPropertyChanged(QSTEMAGrundTextPropertyName);
            }
        }
    }
}
