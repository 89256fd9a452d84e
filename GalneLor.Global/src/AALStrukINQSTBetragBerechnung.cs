using System.Collections.Generic;
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Eingabestruktur für die Procedur clsLohnBerechnung.BerechQSTLA(Optional ByVal pobjStrukQSTBetragBerechnungIN As clsStrukQSTBetragBerechnungIN).
    /// Struktur für die Berechnung des QST-Effektivsteuersatzes
    /// Die Prozedur hat folgende Methode:
    ///  1) Ermittlung der Berechnungskonfiguration (QSTKonfiguration)
    ///  2) Ermittlung der Anzahl Stunden
    ///  3) Ermitteln der Liste mit dem Satzbestimmednen Einkommen/Korrekturen
    ///  4) Berechnung (dazu wird Struktur qstBerechnung verwendet)
    /// </summary>
    public class AALStrukINQSTBetragBerechnung
    {
        /// <summary>
        /// All list and reference inputs start as null rather than empty, so a consumer must treat
        /// null as "not supplied" and must not assume an empty list; Korrektur starts false.
        /// </summary>
        public AALStrukINQSTBetragBerechnung()
        {
            Korrektur = false;
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            ListQSTMitarbeiterAnzahlTage = null;
            ListLohdatenLA = null;
            ListMitarbeiterLohndatenBasenNachAustritt = null;
            ListQSTKorrektur = null;
            // Eintritt and Austritt stay null unless the caller sets them; null leaves the entry
            // and exit dates to be derived elsewhere, which is why a second entry has to be passed
            // explicitly.
            Eintritt = null;
            Austritt = null;
        }
        /// <summary>
        /// Marks the calculation as a correction run; it defaults to false so that a plain
        /// construction describes a normal monthly calculation.
        /// </summary>
        public bool Korrektur { get; set; }
        /// <summary>
        /// Lohnmonatangaben(Periode von)
        /// </summary>
        public AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
        /// <summary>
        /// Mitarbeiter über den LA
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
        /// <summary>
        /// Basislohnarten, die in die QST eingehen.
        /// Anzahl Tage wird eingesetzt, wenn QSTBerechnungsModellTyp = QSTTagestabelle
        /// </summary>
        public List<AALStrukQSTMitarbeiterAnzahlTage> ListQSTMitarbeiterAnzahlTage { get; set; }
        /// <summary>
        /// Wenn die QST Korrekturen ermittelt werden, um nicht in diese LA angegeben auch die QST Korrekturen zurück;
        /// die Angabe der LA wurden somit für sich allein herausgerechnet
        /// Diese Angaben werden nicht in die Berechnung aufgenommen
        /// </summary>
        public List<AMAMOLOLohndatenLA> ListLohdatenLA { get; set; }
        /// <summary>
        /// Wichtig:Nachdem ein Austritt wieder korrigiert wird, werden hier diese Daten angegeben
        /// Auch die Daten der anderen Versicherung werden hier ersichtlich
        /// Müssen die Daten aus der Liste herausgeholt werden, da die LA-Gegenbuchungenin einem anderen Lohnmonat stehen.
        /// Man hat keine Basen- Daten und Auszahlungen,wie im aktuelle Monat und müsste somit noch gesondert selektiert werden.
        /// Durch diese Datenliste kann man dasselbe mit einem Befehl erreichen.
        /// </summary>
        public List<AMAMOLOLohndatenBasenNachAustritt> ListMitarbeiterLohndatenBasenNachAustritt { get; set; }
        /// <summary>
        /// Tark keine Liste an Korrekturen mitgeben, kann diese von der Prozedur gelesen werden.
        /// Wichtig: Es kann bei einer Aktualisierung ein Problem geben: die Daten in der Variable LohndatenLA können nicht
        /// mit der Variable "ListQSTKorrektur, da die Lohndaten noch nicht aktualisiert sind und somit die Korrektur doppelt ist.
        /// </summary>
        public List<AALStrukQSTKorrektur> ListQSTKorrektur { get; set; }
        ///<summary>
        /// Dieses Datum entspricht dasselbe Datum, wie LohndatenKopf.VersicherungsperiodeVon; z.B 1.Eintritt
        /// Es wird in den einzelnen Versicherungeen teilweise mit Teilversicherungsperioden gerechnet;
        /// Sie kann aber für die QST speziell übergeben werden.
        /// Bei einem 2. Eintritt ist diese Daten mitzugeben, sonst ist die Prinzip nach 1. Eintritt, deshalb nicht lesbar,
        /// z.B bei einer korrektur 12.2021(wenn die Lohnjournalsart = nur Lohnkorrekturen, um Datenaktualisierungen durchzuführen
        /// </summary>
        public System.DateTime? Eintritt { get; set; }
        /// <summary>
        /// Exit date counterpart to Eintritt; null means no exit is passed for this withholding-tax
        /// calculation.
        /// </summary>
        public System.DateTime? Austritt { get; set; }
    }
}
