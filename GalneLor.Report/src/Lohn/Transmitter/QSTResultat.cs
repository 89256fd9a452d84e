using System;
using System.Collections.Generic;

namespace GalneLor.Report.Lohn.Transmitter
{
    /// <summary>
    /// Klasse repräsentiert die verwendeten Elemente aus der XML-Resultatdatei des Lohnsteuertransmitters. (QST)
    /// </summary>
    public class QSTResultat
    {
        /// <summary>
        /// Institution and person container are always created, while the warning and info lists
        /// stay null until hints are added.
        /// </summary>
        public QSTResultat()
        {
            this.QSTInstitution = new QSTResultatInstitution();
            this.ListWarnung = null;
            this.ListInfo = null;
            this.QSTPersonen = new QSTResultatPerson();
        }

        /// <summary>
        /// QST-Meldeinstitution
        /// </summary>
        public QSTResultatInstitution QSTInstitution { get; set; }

        /// <summary>
        /// Liste von Warnungen
        /// </summary>
        public List<Hinweis>? ListWarnung { get; set; }

        /// <summary>
        /// Liste von Informationen
        /// </summary>
        public List<Hinweis>? ListInfo { get; set; }

        /// <summary>
        /// QST-Personen Liste
        /// </summary>
        public QSTResultatPerson QSTPersonen { get; set; }
    }

    /// <summary>
    /// Instituteigene Daten
    /// </summary>
    public class QSTResultatInstitution
    {
        public QSTResultatInstitution()
        {
            this.Kanton = string.Empty;
            this.KundenNummer = string.Empty;
            this.Buchungskreis = string.Empty;
        }

        /// <summary>
        /// Kanton, für welches die Lieferung ist
        /// </summary>
        public string Kanton { get; set; }

        /// <summary>
        /// Referenz ID der Kundendaten (Kundennummer)
        /// </summary>
        public string KundenNummer { get; set; }

        /// <summary>
        /// Zuweisung für welchen Buchhaltungskreis
        /// </summary>
        public string Buchungskreis { get; set; }
    }

    /// <summary>
    /// Personalien der Mitarbeiter
    /// </summary>
    public class QSTResultatPerson
    {
        public QSTResultatPerson()
        {
            // All three values are null until the result file provides them, so a count of 0 can
            // be told apart from a missing count.
            this.AenderungenBeruecksichtigBisDatum = null;
            this.ListPerson = null;
            this.AnzahlQSTLohnTags = null;
        }

        /// <summary>
        /// Allfälligen Änderungen werden bis inkl Datum berücksichtigt.
        /// Ändern sich nach diesem Datum die Drittauftrag-Daten, wird ein Folgelauf mit den aktuellen Daten 
        /// durchgeführt, um die Daten per Monatsende zu aktualisieren.
        /// </summary>
        public DateTime? AenderungenBeruecksichtigBisDatum { get; set; }

        /// <summary>
        /// Liste der geprüften Personen
        /// </summary>
        public List<Person>? ListPerson { get; set; }

        /// <summary>
        /// Anzahl QST-Lohntage über alle Personen und Kantone
        /// </summary>
        public int? AnzahlQSTLohnTags { get; set; }
    }

    /// <summary>
    /// Ergebnis der Personen, welche für den Kanton geprüft wurden
    /// </summary>
    public class QSTResultatPersonenKanton
    {
        public QSTResultatPersonenKanton()
        {
            // The correction texts default to empty, and an empty text means no unchecked
            // correction of that message type.
            this.InformationsText_Korrektur_Meldungstyp_A = string.Empty;
            this.InformationsText_Korrektur_Meldungstyp_B = string.Empty;
            this.Kanton = string.Empty;
            this.GemeindeNr = string.Empty;
            // JahrMonat is six digits in year-month form, for example "202403" for March 2024.
            this.JahrMonat = string.Empty;
            // The default is false, so the month counts as unconfirmed unless the result confirms
            // it.
            this.AktuellerDeklarationsmonatBestaetigt = false;
            this.ListRueckwirkendeKorrektur = null;
            this.ListTarifmitteilung = null;
        }

        /// <summary>
        /// Mitarbeiter bei diesem Kanton: Korrektur. Nicht geprüft wegen Meldung Typ A
        /// in XML Tag: ZB-Lohnbescheibigung-Bestaetigung
        /// </summary>
        public string InformationsText_Korrektur_Meldungstyp_A { get; set; }

        /// <summary>
        /// Mitarbeiter bei diesem Kanton: Korrektur. Nicht geprüft wegen Meldung Typ B
        /// in XML-Tag: ZB-Lohnbescheinigung-Bestaetigunf
        /// </summary>
        public string InformationsText_Korrektur_Meldungstyp_B { get; set; }

        /// <summary>
        /// Kanton Kürzel
        /// </summary>
        public string Kanton { get; set; }

        /// <summary>
        /// Gemeinde Nr des Kantons der Person
        /// </summary>
        public string GemeindeNr { get; set; }

        /// <summary>
        /// Jahr Monat der Prüfung. Format: JJJJMM 
        /// </summary>
        public string JahrMonat { get; set; }

        /// <summary>
        /// Informtion, ob der Deklarationsmonat vom Kanton bestätigt wurde
        /// </summary>
        public bool AktuellerDeklarationsmonatBestaetigt { get; set; }

        /// <summary>
        /// Liste der rückwirkenden Korrekturmöglichkeiten an die Steuer-/Sozialverwaltung
        /// </summary>
        public List<QSTResultatRueckwirkendeKorrektur>? ListRueckwirkendeKorrektur { get; set; }

        /// <summary>
        /// Tarifmitteilungstext
        /// </summary>
        public List<QSTResultatTarifmitteilung>? ListTarifmitteilung { get; set; }
    }

    /// <summary>
    /// Rückwirkende Korrekturmöglichkeiten für die Steuer-/Sozialverwaltung
    /// </summary>
    public class QSTResultatRueckwirkendeKorrektur
    {
        /// <summary>
        /// Old and new values are nullable, so an amount not delivered stays distinct from 0.
        /// </summary>
        public QSTResultatRueckwirkendeKorrektur()
        {
            // Monat holds only the two-digit month, for example "03". The year comes from
            // JahrMonat of the surrounding canton result.
            this.Monat = string.Empty;
            this.Alt_QSTLohn = null;
            this.Alt_QSTSatzbestimmenderLohn = null;
            this.Alt_QSTBetrag = null;
            this.Neu_QSTLohn = null;
            this.Neu_QSTSatzbestimmenderLohn = null;
            this.Neu_QSTBetrag = null;
            this.ListBemerkung = null;
        }

        /// <summary>
        /// Monat der Prüfung Format:MM
        /// </summary>
        public string Monat { get; set; }

        /// <summary>
        /// Alter QST-Lohn
        /// </summary>
        public decimal? Alt_QSTLohn { get; set; }

        /// <summary>
        /// Alter QST-Lohn Satzbestimmend
        /// </summary>
        public decimal? Alt_QSTSatzbestimmenderLohn { get; set; }

        /// <summary>
        /// Alter QST-Betrag
        /// </summary>
        public decimal? Alt_QSTBetrag { get; set; }

        /// <summary>
        /// Neuer QST-Lohn
        /// </summary>
        public decimal? Neu_QSTLohn { get; set; }

        /// <summary>
        /// Neuer QST-Lohn Satzbestimmend
        /// </summary>
        public decimal? Neu_QSTSatzbestimmenderLohn { get; set; }

        /// <summary>
        /// Neuer QST-Betrag
        /// </summary>
        public decimal? Neu_QSTBetrag { get; set; }

        /// <summary>
        /// Listenbemerkung: Meldung des Kantons
        /// </summary>
        public List<Hinweis>? ListBemerkung { get; set; }
    }
}
