using System;
using System.Collections.Generic;

namespace GalneLor.Report.Lohn.Transmitter
{
    /// <summary>
    /// Klasse repräsentier eine Person aus der QSTResult-Datei
    /// </summary>
    public class Person
    {
        public Person()
        {
            // PersonalNr and MitarbeiterID stay null until they are set; MitarbeiterID is filled
            // only when a matching employee is found in the master data.
            this.PersonalNr = null;
            this.MitarbeiterID = null;
            this.Nachname = string.Empty;
            this.Vorname = string.Empty;
            this.SozialversicherungsNr = string.Empty;
            this.SozialVersNrUnbekannt = false;
            this.Geschlecht = string.Empty;
            this.Zivilstand = string.Empty;
            this.ZivilstandGueltigAb = null;
            // The lists stay null rather than empty when there is nothing, so callers must check
            // for null before iterating.
            this.ListKanton = null;
            this.ListWarnungUndInfo = null;
        }

        /// <summary>
        /// Personalnummer aus der QSTResult-Datei
        /// </summary>
        public int? PersonalNr { get; set; }

        /// <summary>
        /// ID des Mitarbeiters. Vergleich aus GalneLor Stammdaten QSTResult-Datei wenn es existiert
        /// </summary>
        public int? MitarbeiterID { get; set; }

        /// <summary>
        /// Nachname der Person
        /// </summary>
        public string Nachname { get; set; }

        /// <summary>
        /// Vorname der Person
        /// </summary>
        public string Vorname { get; set; }

        /// <summary>
        /// Sozialversicherungsnummer der Person
        /// </summary>
        public string SozialversicherungsNr { get; set; }

        /// <summary>
        /// Information, ob die SozialversicherungsNr unbekannt ist
        /// </summary>
        public bool SozialVersNrUnbekannt { get; set; }

        /// <summary>
        /// Geschlecht der Person laut QSTResult-Datei
        /// </summary>
        public string Geschlecht { get; set; }

        /// <summary>
        /// Geburtsdatum
        /// </summary>
        public DateTime? Geburtsdatum { get; set; }

        /// <summary>
        /// Zivilstand
        /// </summary>
        public string Zivilstand { get; set; }

        /// <summary>
        /// Zivilstand gültig ab
        /// </summary>
        public DateTime? ZivilstandGueltigAb { get; set; }

        /// <summary>
        /// Liste von QST-Ergebnisse pro Kanton
        /// </summary>
        public List<QSTResultatPersonenKanton>? ListKanton { get; set; }

        /// <summary>
        /// Liste der Warnungen und Infos
        /// </summary>
        public List<Hinweis>? ListWarnungUndInfo { get; set; }
    }
}
