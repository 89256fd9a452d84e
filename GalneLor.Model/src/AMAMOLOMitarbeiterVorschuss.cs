using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// One advance, repayment or balance correction of an employee, keyed by employee and an
    /// advance ID the caller assigns.
    /// </summary>
    [Serializable]
    [Table("AMALOMitarbeiterVorschuss")]
    public class AMAMOLOMitarbeiterVorschuss : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOMitarbeiterVorschuss";



        /// <summary>
        /// AMABBBelegID is not set here, so it keeps the default null of int?; only the
        /// Buchungsbeleg navigation is cleared explicitly.
        /// </summary>
        public AMAMOLOMitarbeiterVorschuss()
        {
            AMAMIMitarbeiterID = 0;
            AMAMVVorschussID = 0;
            AMAMVVorschussTyp = 0;
            AMAMVVorschussStatus = 0;
            AMAMVAuszahlungsStatus = 0;
            AMAMVAusRueckZahlungdatum = null;
            AMAMAAuszahlungsID = null;
            AMAFIKID = null;
            AMAMVBetrag = null;
            AMAMVKurs = null;
            AMAMVBetragFW = null;
            AMAMVKWrgISOCode = string.Empty;
            AMAKJJahr = null;
            AMAAPPeriodeID = null;
            AMALKLaufNr = null;
            AMAZAZahlungsAuftragID = null;
            Buchungsbeleg = null;
            AMAMVISO20022GuidEndToEndID = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
            DisplayKurs = null;
            DisplayBetragFW = null;
        }



        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", Order = 1, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }


        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMVVorschussID", Order = 2, TypeName = "int")]
        public int AMAMVVorschussID { get; set; }


        /// <summary>
        /// Holds an AMAMOEnumVorschussTyp value as int; 0 means not defined.
        /// </summary>
        [Column("AMAMVVorschussTyp", TypeName = "int")]
        public int AMAMVVorschussTyp { get; set; }


        /// <summary>
        /// Holds an AMAMOEnumVorschussStatus value as int; the tens digit of the status matches the
        /// type value (1x advance, 2x repayment, 3x extraordinary repayment, 7x balance
        /// correction).
        /// </summary>
        [Column("AMAMVVorschussStatus", TypeName = "int")]
        public int AMAMVVorschussStatus { get; set; }


        [Column("AMAMVAuszahlungsStatus", TypeName = "int")]
        public int AMAMVAuszahlungsStatus { get; set; }


        [Column("AMAMVAusRueckZahlungdatum")]
        public DateTime? AMAMVAusRueckZahlungdatum { get; set; }


        [Column("AMAMAAuszahlungsID", TypeName = "int")]
        public int? AMAMAAuszahlungsID { get; set; }

        /// <summary>
        /// Shares AMAMIMitarbeiterID with the key, so the linked payout must belong to the same
        /// employee.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID, AMAMAAuszahlungsID")]
        public virtual AMAMOLOMitarbeiterAuszahlung MitarbeiterAuszahlung { get; set; }


        [Column("AMAFIKID", TypeName = "int")]
        public int? AMAFIKID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAFIKID")]
        public virtual AMAMOLOFinanzInstitutKonto FinanzInstitutKonto { get; set; }


        [Column("AMAMVBetrag")]
        [Precision(18, 2)]
        public decimal? AMAMVBetrag { get; set; }

        /// <summary>
        /// Five decimal places for the exchange rate against two for amounts, so a rate like
        /// 1.08235 is stored without rounding.
        /// </summary>
        [Column("AMAMVKurs")]
        [Precision(18, 5)]
        public decimal? AMAMVKurs { get; set; }

        [Column("AMAMVBetragFW")]
        [Precision(18, 2)]
        public decimal? AMAMVBetragFW { get; set; }

        /// <summary>
        /// Three characters, enough for an ISO 4217 currency code; starts as empty, not null.
        /// </summary>
        [MaxLength(3)]
        [Column("AMAMVKWrgISOCode", TypeName = "nvarchar")]
        public string AMAMVKWrgISOCode { get; set; }


        [Column("AMAKJJahr", TypeName = "int")]
        public int? AMAKJJahr { get; set; }


        [Column("AMAAPPeriodeID", TypeName = "int")]
        public int? AMAAPPeriodeID { get; set; }


        [Column("AMALKLaufNr", TypeName = "int")]
        public int? AMALKLaufNr { get; set; }

        /// <summary>
        /// Payroll header reference; all three of year, period and run number are needed for the
        /// link, and a null in any part leaves it unlinked.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr")]
        public virtual AMAMOLOLohndatenKopf LohndatenKopf { get; set; }


        [Column("AMAZAZahlungsAuftragID", TypeName = "int")]
        public int? AMAZAZahlungsAuftragID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAZAZahlungsAuftragID")]
        public virtual AMAMOLOZahlungsAuftrag ZahlungsAuftrag { get; set; }


        [Column("AMABBBelegID", TypeName = "int")]
        public int? AMABBBelegID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMABBBelegID")]
        public virtual AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }


        /// <summary>
        /// End-to-end ID for an ISO 20022 payment message, limited to 60 characters.
        /// </summary>
        [MaxLength(60)]
        [Column("AMAMVISO20022GuidEndToEndID", TypeName = "nvarchar")]
        public string AMAMVISO20022GuidEndToEndID { get; set; }


        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public System.DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }



        #region virtuelle Felder

        /// <summary>
        /// Display values are neither mapped nor serialized to XML and reset to null on
        /// construction; they do not persist.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual decimal? DisplayKurs { get; set; }

        [XmlIgnore]
        [NotMapped]
        public virtual decimal? DisplayBetragFW { get; set; }

        #endregion



        #region generische Methoden

        /// <summary>
        /// Shallow copy: navigations such as Buchungsbeleg and ZahlungsAuftrag stay shared with the
        /// source.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)(MemberwiseClone());
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion



        #region Enum

        /// <summary>
        /// Status values are grouped by type in steps of ten: x0 is captured but not yet settled,
        /// x1 or x2 is settled.
        /// </summary>
        public enum AMAMOEnumVorschussStatus
        {
            NichtDefiniert = 0,



            /// <summary>
            /// = 10 Vorschuss wurde erfasst und noch nicht ausbezahlt
            /// </summary>
            Vorschuss_AuszahlungAustehend = 10,


            /// <summary>
            /// = 11 Auszahlung des Vorschusses wurde am xxx bestätigt
            /// </summary>
            Vorschuss_AuszahlungBestaetigt = 11,


            /// <summary>
            /// = 12 Vorschuss wurde mit der Auszahlung vom xxx verrechnet.
            /// </summary>
            Vorschuss_ImLohnlaufAusgewiessen = 12,



            /// <summary>
            /// = 20 Rückzahlung wurde erfasst und noch nicht verrechnet
            /// </summary>
            Rueckzahlung_VerrechnungAustehend = 20,



            /// <summary>
            /// = 21 Rückzahlung wurde mit der Auszahlung vom xxx verrechnet.
            /// </summary>
            Rueckzahlung_ImLohnlaufVerrechnet = 21,



            /// <summary>
            /// = 30 Ausserordentliche Rückzahlung wurde für den Abrechnungsmonat xxx erfasst.
            /// </summary>
            AusserordentlicheRueckzahlung_AvisierungInLohnabrechnung = 30,




            /// <summary>
            /// = 31 Ausserordentliche Rückzahlung wurde in der Auszahlung vom xxx verrechnet
            /// </summary>
            AusserordentlicheRueckzahlung_InLohnlaufAvisiert = 31,




            /// <summary>
            /// = 70 Saldokorrektur wurde für den Abrechnungsmonat xxx erfasst.
            /// </summary>
            Saldokorrektur_AvisierungInLohnabrechnung = 70,




            /// <summary>
            /// = 71 Saldokorrektur wurde in der Auszahlung vom xxx verrechnet
            /// </summary>
            Saldokorrektur_InLohnabrechnungAvisiert = 71,

            // Names the database layer reads: an advance recorded and not yet paid, paid and
            // pending settlement, settled in a payroll run; an extraordinary repayment settled.
            Erfasst_Provisorisch = Vorschuss_AuszahlungAustehend,
            Erfasst_Pendent = Vorschuss_AuszahlungBestaetigt,
            Verarbeitet = Vorschuss_ImLohnlaufAusgewiessen,
            Verarbeitet_Zugehoerig_Saldo_Einfluss = AusserordentlicheRueckzahlung_InLohnlaufAvisiert,
            // Names the payroll screens read: an advance captured and not yet paid out (so not yet
            // deducted, still in progress), and one whose payout is confirmed.
            nichtabgebucht = Vorschuss_AuszahlungAustehend,
            InBearbeitung = Vorschuss_AuszahlungAustehend,
            Ausbezahlt = Vorschuss_AuszahlungBestaetigt,
            // Names the payout screen reads: settled in a payroll run (left alone on a payout
            // reversal), and open again once its payout is reversed.
            Endverbucht = Vorschuss_ImLohnlaufAusgewiessen,
            Offen = Vorschuss_AuszahlungAustehend,
            // Names the payouts screen reads: paid out (11), deferred (12, kept in the advance list),
            // repayment by deduction (20).
            TeilweiseErledigt = Vorschuss_AuszahlungBestaetigt, Auszahlung = Vorschuss_AuszahlungBestaetigt,
            PendentZurueckstellen = Vorschuss_ImLohnlaufAusgewiessen, Abbuchung = Rueckzahlung_VerrechnungAustehend,
        }

        /// <summary>
        /// Payout state of an advance (AMAMVAuszahlungsStatus). It shares its numbers with the
        /// payout state of the payroll payouts, which the payment order sets on both.
        /// </summary>
        public enum AMAMOEnumVorschussAuszahlungsStatus
        {
            EMPTY = AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.NichtDefiniert,
            Ausstehend_Zahlungsauftrag = AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolliertZahlungsfreigabe,
            Erfasst_Ausstehend = AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.InZahlauftrag,
            Ausbezahlt = AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt,
            Ausstehend_zum_Buchen = Ausbezahlt,
            /// <summary>Deferred; above Ausbezahlt, so a paid-or-deferred selection (>= Ausbezahlt) takes it.</summary>
            Zurueckgestellt = 60,
            // The payout screen's name for a payout already booked to the ledger.
            Verbucht = AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht,
        }




        /// <summary>
        /// Values are not consecutive; 7 is used for balance corrections, so convert stored ints by
        /// value, not by position.
        /// </summary>
        public enum AMAMOEnumVorschussTyp
        {
            NichtDefiniert = 0,



            /// <summary>
            /// 1 Vorschuss
            /// </summary>
            Vorschuss = 1,



            /// <summary>
            /// 2 Rückzahlung
            /// </summary>
            Rueckzahlung = 2,



            /// <summary>
            /// 3 Ausserordentliche Rückzahlung
            /// </summary>
            AusserordentlicheRueckzahlung = 3,



            /// <summary>
            /// 7 Saldokorrektur
            /// </summary>
            Saldokorrektur = 7,
            /// <summary>Expense advance the payroll run books like a wage advance; no screen offers it (its own number).</summary>
            Spesenvorschuss = 4,

            // Names the database layer reads for the same types.
            Rueckzahlung_Automatisch = Rueckzahlung,
            Rueckzahlung_Ausserordentlich = AusserordentlicheRueckzahlung,
            Sachbezuege = Saldokorrektur,
            // Test payouts and company payouts that the bank-account checks look for. No screen
            // creates them, so they have numbers of their own that no stored advance carries.
            Test = 8,
            UnternehmensAuszahlung = 9,
            // The payout helper's name for an advance (the employee's debt).
            Schulden = Vorschuss,
        }




        #endregion
    }
}
