/*
 * Carries QST detail values for a Mitarbeiter as plain settable properties, with a nested address
 * type used for both the home address and the weekly-stay address. The constructors give every
 * string an empty value and every nullable number or date null, so a new instance can be bound to
 * a report without null checks on its text fields; the one nested object left null is
 * Wochenaufenthalt_Adresse.
 */
using System;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class QSTDetailMitarbeiter
    {
        /// <summary>
        /// Gives every property a defined start value: strings become empty, nullable numbers and
        /// dates null, flags false, and Arbeitsort and Wohnsitzadresse get fresh empty objects, so
        /// their fields can be read on a new instance directly.
        /// </summary>
        public QSTDetailMitarbeiter()
        {
            Konfession = string.Empty;
            Zivilstand = string.Empty;
            Zivilstand_gueltig_ab = null;
            Beschaeftigungsart = string.Empty;
            Beschaeftigungsgrad = null;
            // Arbeitsort is a type from the Unternehmen namespace, not from this file; creating it
            // here keeps the property non-null right after construction.
            Arbeitsort = new Unternehmen.Arbeitsort();
            AnzahlFerientage = null;
            WoechtlicheArbeitszeitStunden = null;
            WoechtlicheArbeitszeitLektionen = null;
            WeitereBeschaeftigung = string.Empty;
            Pensum_nicht_bestimmbar = false;
            Zusaetzlicher_AG_Ersatzeinkuenfte = string.Empty;
            Zusaetzlicher_AG_Beschaeftigungsgrad = null;
            Zusaetzlicher_AG_Bruttolohnsumme = null;
            Rentenbezug = false;
            Konkubinat = string.Empty;
            QST_Kategorie = string.Empty;
            DetailZurQST_Kategorie = string.Empty;
            QST_GemeindeName = string.Empty;
            QST_GemeindeNr = null;
            QST_Kantonskuerzel = string.Empty;
            QST_Kanton = string.Empty;
            Aufenthaltsstatus = string.Empty;
            Wohnsitzadresse = new QSTDetailMitarbeiterWohnsitzAdresse();
            WohngemeindeName = string.Empty;
            WohngemeindeNr = null;
            Wohnkantonskuerzel = string.Empty;
            Wohnkanton = string.Empty;
            // Unlike Wohnsitzadresse, this address starts as null, so code reading a new instance
            // must check it before touching its fields.
            Wochenaufenthalt_Adresse = null;
        }

        public string Konfession { get; set; }
        public string Zivilstand { get; set; }
        public DateTime? Zivilstand_gueltig_ab { get; set; }
        public string Beschaeftigungsart { get; set; }
        /// <summary>
        /// Declared int? so that null (no value) stays distinct from a real 0.
        /// </summary>
        public int? Beschaeftigungsgrad { get; set; }
        public Unternehmen.Arbeitsort Arbeitsort { get; set; }
        public int? AnzahlFerientage { get; set; }
        public decimal? WoechtlicheArbeitszeitStunden { get; set; }
        public decimal? WoechtlicheArbeitszeitLektionen { get; set; }
        public string WeitereBeschaeftigung { get; set; }
        public bool Pensum_nicht_bestimmbar { get; set; }
        public string Zusaetzlicher_AG_Ersatzeinkuenfte { get; set; }
        public int? Zusaetzlicher_AG_Beschaeftigungsgrad { get; set; }
        public decimal? Zusaetzlicher_AG_Bruttolohnsumme { get; set; }
        public bool Rentenbezug { get; set; }
        public string Konkubinat { get; set; }
        public string QST_Kategorie { get; set; }
        public string DetailZurQST_Kategorie { get; set; }
        public string QST_GemeindeName { get; set; }
        public int? QST_GemeindeNr { get; set; }
        public string QST_Kantonskuerzel { get; set; }
        public string QST_Kanton { get; set; }
        public string Aufenthaltsstatus { get; set; }
        public QSTDetailMitarbeiterWohnsitzAdresse Wohnsitzadresse { get; set; }
        public string WohngemeindeName { get; set; }
        public int? WohngemeindeNr { get; set; }
        public string Wohnkantonskuerzel { get; set; }
        public string Wohnkanton { get; set; }
        public QSTDetailMitarbeiterWohnsitzAdresse Wochenaufenthalt_Adresse { get; set; }
    }

    /// <summary>
    /// Address shape used for both Wohnsitzadresse and Wochenaufenthalt_Adresse; KompletteAdresse
    /// is a separate field that nothing here keeps in step with the single parts.
    /// </summary>
    public class QSTDetailMitarbeiterWohnsitzAdresse
    {
        /// <summary>
        /// Sets each address part to an empty string so the parts can be shown or concatenated
        /// without null checks.
        /// </summary>
        public QSTDetailMitarbeiterWohnsitzAdresse()
        {
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
            KompletteAdresse = string.Empty;
        }

        public string Zusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string KompletteAdresse { get; set; }
    }
}
