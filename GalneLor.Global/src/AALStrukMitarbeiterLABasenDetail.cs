/*
 * Holds one wage type's bases for an employee, together with its insurance and insurance period.
 * The amounts come in four groups: previous year (VJ), current year (Jahr), manual correction
 * (ManuelleKorrektur) and relevant (Relevant). Each group covers the same six kinds: basis, wage,
 * rate-determining income for withholding tax, its periodic and aperiodic parts, and the
 * withholding-tax deduction. Every amount starts null, so null marks a value that has not been
 * set.
 */
using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// Lohnartenbasis eines Mitarbeiters mit Vorjahres-, Jahres-, Korrektur- und relevanten Werten
    /// </summary>
    public class AALStrukMitarbeiterLABasenDetail
    {
        public AALStrukMitarbeiterLABasenDetail()
        {
            LohnartNr = 0;
            LohnartBezeichnung = string.Empty;
            Lohnart = null;
            VersicherungsCode = string.Empty;
            VersicherungsUmfang = string.Empty;
            Versicherung = null;
            VersicherungDetail = null;
            QSTLeistungsanspruchNachAustrittTyp = null;
            WertVJBasis = null;
            WertVJLohn = null;
            WertQSTJahrSatzbestimmendesEinkommenVJ = null;
            WertQSTJahrSBLohnPeriodischVJ = null;
            WertQSTJahrSBLohnAperiodischVJ = null;
            WertQSTJahrAbzugVJ = null;
            WertJahrBasis = null;
            WertJahrLohn = null;
            WertQSTJahrSatzbestimmendesEinkommen = null;
            WertQSTJahrSBLohnPeriodisch  = null;
            WertQSTJahrSBLohnAperiodisch = null;
            WertQSTJahrAbzug = null;
            WertManuelleKorrekturBasis = null;
            WertManuelleKorrekturLohn = null;
            WertManuelleKorrekturQSTSatzbestimmendesEinkommen = null;
            WertManuelleKorrekturQSTSBLohnPeriodisch  = null;
            WertManuelleKorrekturQSTSBLohnAperiodisch = null;
            WertManuelleKorrekturQSTAbzug = null;
            WertRelevantBasis = null;
            WertRelevantLohn = null;
            WertRelevantQSTSatzbestimmendesEinkommen = null;
            WertRelevantQSTSBLohnPeriodisch  = null;
            WertRelevantQSTSBLohnAperiodisch = null;
            WertRelevantQSTAbzug = null;
            VersicherungsPeriodeVon = null;
            VersicherungsPeriodeBis = null;
            VersicherungsPeriodeTage = null;
            VersicherungsTageAusnahme = false;
        }

        /// <summary>
        /// LohnartNr and LohnartBezeichnung start as 0 and empty. They are set independently of the
        /// Lohnart object, which starts null, and nothing here keeps them in step.
        /// </summary>
        public int LohnartNr { get; set; }

        public string LohnartBezeichnung { get; set; }

        public AMAMOLOLohnart Lohnart { get; set; }

        /// <summary>
        /// Versicherungscode
        /// </summary>
        public string VersicherungsCode { get; set; }

        /// <summary>
        /// Umfang der Versicherung
        /// </summary>
        public string VersicherungsUmfang { get; set; }

        /// <summary>
        /// Versicherung and VersicherungDetail start null. VersicherungsCode and
        /// VersicherungsUmfang are separate strings that start empty and are not derived from these
        /// objects.
        /// </summary>
        public AMAMOLOVersicherung Versicherung { get; set; }

        public AMAMOLOVersicherungDetail VersicherungDetail { get; set; }

        /// <summary>
        /// Typ des QST-Leistungsanspruchs nach Austritt
        /// </summary>
        public int? QSTLeistungsanspruchNachAustrittTyp { get; set; }

        /// <summary>
        /// Previous-year values. Basis and wage put VJ before the kind, while the four QST amounts
        /// put it after.
        /// </summary>
        public decimal? WertVJBasis { get; set; }

        public decimal? WertVJLohn { get; set; }

        public decimal? WertQSTJahrSatzbestimmendesEinkommenVJ { get; set; }

        public decimal? WertQSTJahrSBLohnPeriodischVJ { get; set; }

        public decimal? WertQSTJahrSBLohnAperiodischVJ { get; set; }

        public decimal? WertQSTJahrAbzugVJ { get; set; }
        
        /// <summary>
        /// Current-year values for the same six kinds, named like the previous-year ones but
        /// without VJ.
        /// </summary>
        public decimal? WertJahrBasis { get; set; }

        public decimal? WertJahrLohn { get; set; }

        public decimal? WertQSTJahrSatzbestimmendesEinkommen { get; set; }

        public decimal? WertQSTJahrSBLohnPeriodisch { get; set; }

        public decimal? WertQSTJahrSBLohnAperiodisch { get; set; }

        public decimal? WertQSTJahrAbzug { get; set; }

        /// <summary>
        /// Manuelle Korrektur der Basis
        /// </summary>
        public decimal? WertManuelleKorrekturBasis { get; set; }

        /// <summary>
        /// Manual corrections for the remaining five kinds, with the same names and the same order
        /// as the year groups.
        /// </summary>
        public decimal? WertManuelleKorrekturLohn { get; set; }

        public decimal? WertManuelleKorrekturQSTSatzbestimmendesEinkommen { get; set; }

        public decimal? WertManuelleKorrekturQSTSBLohnPeriodisch { get; set; }

        public decimal? WertManuelleKorrekturQSTSBLohnAperiodisch { get; set; }

        public decimal? WertManuelleKorrekturQSTAbzug { get; set; }
        
        /// <summary>
        /// Relevant values form the fourth group of the same six kinds. This class only stores them
        /// and computes nothing from the year or correction values.
        /// </summary>
        public decimal? WertRelevantBasis { get; set; }

        public decimal? WertRelevantLohn { get; set; }

        public decimal? WertRelevantQSTSatzbestimmendesEinkommen { get; set; }

        public decimal? WertRelevantQSTSBLohnPeriodisch { get; set; }

        public decimal? WertRelevantQSTSBLohnAperiodisch { get; set; }

        public decimal? WertRelevantQSTAbzug { get; set; }

        /// <summary>
        /// The period start, end and day count are independent nullable fields, stored as given
        /// with no check between them. VersicherungsTageAusnahme defaults to false.
        /// </summary>
        public DateTime? VersicherungsPeriodeVon { get; set; }
        
        public DateTime? VersicherungsPeriodeBis { get; set; }

        public int? VersicherungsPeriodeTage { get; set; }

        /// <summary>
        /// Ausnahme bei den Versicherungstagen
        /// </summary>
        public bool VersicherungsTageAusnahme { get; set; }
    }
}
