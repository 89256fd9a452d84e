/*
 * Plain data holders for building ISO 20022 pain.001.001.03 credit-transfer XML for payroll and
 * advance payouts; none has behavior beyond its constructor defaults. AALStrukCreatePaymentXML
 * carries the identifiers and metadata of one creation request, and AALAuszahlungXML describes one
 * payout entry with optional model references and sort values. The four AALTest classes each pair
 * a processing-status object with one result part: document, group header, payment information
 * list or charge bearer. Result parts start null, or SHAR for the charge bearer, while each
 * Verarbeitung is created up front so status can be read right after construction without a null
 * check.
 */
using System;
using System.Collections.Generic;

namespace GalneLor.Lohn
{
    //**** Struktur zum erstellen einer XML-Datei für ein SWIFT Lohndokument ****
    public class AALStrukCreatePaymentXML
    {
        #region Constructors
        public AALStrukCreatePaymentXML() 
        {
            // Zero IDs and empty strings mark the unset state, and the creation date uses null
            // rather than a sentinel date to show that no date was given.
            MandantID = 0;
            ZahlungsAuftragID = 0;
            SoftwareName = string.Empty;
            Version = string.Empty;
            Erstellungdatum = null;
        }
        #endregion
        #region Properties
        public int MandantID
        { get; set; }
        public int ZahlungsAuftragID
        { get; set; }
        public string SoftwareName
        { get; set; }
        public string Version
        { get; set; }
        public DateTime? Erstellungdatum
        { get; set; }
        #endregion
    }
    //**** Strukturvorgabe für ein SWIFT Lohndokument Test ****
    public class AALTestGetPaymentDocument
    {
        #region Constructors
        public AALTestGetPaymentDocument() 
        {
            Verarbeitung = new GalneLor.Global.AALStrukVerarbeitung();
            PaymentDocument = null;
        }
        #endregion
        #region Properties
        public GalneLor.Global.AALStrukVerarbeitung Verarbeitung
        { get; set; }
        /// <summary>
        /// Stays null until a result is assigned, so an absent document can be told apart from a
        /// built one.
        /// </summary>
        public Utilities.Pain_001.V03.Document? PaymentDocument
        { get; set; }
        #endregion
    }
    //**** Strukturvorgabe für einen SWIFT Lohndokument-Header Test ****
    public class AALTestGetPaymentDocumentHeader
    {
        #region Constructors
        public AALTestGetPaymentDocumentHeader()
        {
            Verarbeitung = new GalneLor.Global.AALStrukVerarbeitung();
            PaymentDocumentHeader = null;
        }
        #endregion
        #region Properties
        public GalneLor.Global.AALStrukVerarbeitung Verarbeitung
        { get; set; }
        public Utilities.Pain_001.V03.GroupHeader32CH? PaymentDocumentHeader
        { get; set; }
        #endregion
    }
    //**** Strukturvorgabe für die SWIFT Zahlungsinformation Test ****
    public class AALTestGetPaymentInformation
    {
        #region Constructors
        public AALTestGetPaymentInformation() 
        {
            Verarbeitung = new GalneLor.Global.AALStrukVerarbeitung();
            ListPaymentInformation = null;
        }
        #endregion
        #region Properties
        public GalneLor.Global.AALStrukVerarbeitung Verarbeitung
        { get; set; }
        /// <summary>
        /// Null means no list was produced, which is not the same as an empty list of payment
        /// instruction blocks.
        /// </summary>
        public List<Utilities.Pain_001.V03.PaymentInstructionInformation3CH>? ListPaymentInformation
        { get; set; }
        #endregion
    }
    //**** Struktur zum erstellen einer Auszahlungsliste für Löhne / Vorschüsse als XML-Datei für die SEPA/SWIFT-Schnittstelle ****
    public class AALAuszahlungXML
    {
        #region Enums
        /// <summary>
        /// The numeric values line up with the int Herkunft property, so Herkunft can be compared
        /// against casts of these members, with 0 meaning NichtDefiniert.
        /// </summary>
        public enum AALEnumAuszahlungHerkunft
        {
            NichtDefiniert = 0,
            Lohnabrechnung = 1,
            Vorschuss = 2
        }
        #endregion
        #region Constructors
        public AALAuszahlungXML() 
        {
            // 0 corresponds to AALEnumAuszahlungHerkunft.NichtDefiniert, so a new instance has no
            // defined origin.
            Herkunft = 0;
            Waehrung = string.Empty;
            AuszahlungsDatum = null;
            SEPA = null;
            MitarbeiterVorschuss = null;
            LohndatenMitarbeiterAuszahlung = null;
            MitarbeiterAuszahlung = null;
            // The sort values start null except SortNameBeguenstigten, which starts empty, so
            // reading the name on a fresh instance needs no null handling.
            SortPersonalnummer = null;
            SortBetrag = null;
            SortNameBeguenstigten = string.Empty;
        }
        #endregion
        #region Properties
        public int Herkunft
        { get; set; }
        public string Waehrung
        { get; set; }
        public DateTime? AuszahlungsDatum
        { get; set; }
        /// <summary>
        /// Three states: null leaves SEPA versus non-SEPA undecided, unlike false.
        /// </summary>
        public bool? SEPA
        { get; set; }
        public Model.AMAMOLOLohndatenMitarbeiterAuszahlung? LohndatenMitarbeiterAuszahlung
        { get; set; }
        public Model.AMAMOLOMitarbeiterVorschuss? MitarbeiterVorschuss
        { get; set; }
        public Model.AMAMOLOMitarbeiterAuszahlung? MitarbeiterAuszahlung
        { get; set; }
        public int? SortPersonalnummer
        { get; set; }
        public decimal? SortBetrag
        { get; set; }
        public string SortNameBeguenstigten
        { get; set; }
        #endregion
    }
    //**** Strukturvorgabe für ein SWIFT Zahlungsinformation: Test für Kreditübertrag Buchungsmodus (Charge Bearer) ****
    public class AALTestGetChargeBearer 
    {
        #region Constructors
        public AALTestGetChargeBearer()
        {
            Verarbeitung = new GalneLor.Global.AALStrukVerarbeitung();
            // Set explicitly because a non-nullable enum would otherwise default to its zero
            // member. SHAR is the ISO 20022 code for charges shared between debtor and creditor.
            ChargeBearer = Utilities.Pain_001.V03.ChargeBearerType1Code.SHAR;
        }
        #endregion
        #region Properties
        public GalneLor.Global.AALStrukVerarbeitung Verarbeitung
        { get; set; }
        public Utilities.Pain_001.V03.ChargeBearerType1Code ChargeBearer
        { get; set; }
        #endregion
    }
}
