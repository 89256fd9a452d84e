/*
 * Groups nested data holders used by the code in this namespace: observable wrappers that pair a
 * model object with UI state such as a status image or a toggle, plain carrier classes for the QST
 * Korrektur wizard and for Transmitter GetResult, and input and output classes for Fibu Buchungen
 * creation and file export. The observable wrappers derive from ObservableRecipient and raise
 * PropertyChanged through base.OnPropertyChanged with a public name constant, and they skip the
 * event when the new value equals the old. Every class sets each property in its constructor, so
 * the defaults can be read in one place. The Fibu OUT class and the file-export input share one
 * row type, so the result lists of one step fit the input of the next.
 */
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Has no members of its own and only contains the nested types, so code outside refers to each
    /// of them as AOLOStrukturen.TypeName.
    /// </summary>
    public class AOLOStrukturen
    {
        #region Structuren MandantQST
        /// <summary>
        /// Pairs a StrukMandantQST object with a Berechnungsmodell string for binding, and both
        /// start unset (null and string.Empty).
        /// </summary>
        public class AALStrukMandantQST : ObservableRecipient
        {
            /// <summary>
            /// Must stay equal to the property's name, because listeners match PropertyChanged by
            /// this string and would miss the change otherwise.
            /// </summary>
            public const string BerechnungsmodellPropertyName = "Berechnungsmodell";
            private string _berechnungsmodell = string.Empty;

            public const string StrukMandantQSTPropertyName = "StrukMandantQST";
            private AMAMOLOMandantQST _strukMandantQST;

            /// <summary>
            /// Assigns through the setters, but the fields already hold these values, so the
            /// equality checks return early and construction raises no PropertyChanged.
            /// </summary>
            public AALStrukMandantQST()
            {
                StrukMandantQST = null;
                Berechnungsmodell = string.Empty;
            }

            public string Berechnungsmodell
            {
                get { return _berechnungsmodell; }
                set
                {
                    // Strings compare by value here, so assigning equal text leaves the field
                    // untouched and listeners are not notified.
                    if (_berechnungsmodell == value)
                    {
                        return;
                    }
                    _berechnungsmodell = value;
                    base.OnPropertyChanged(BerechnungsmodellPropertyName);
                }
            }

            public AMAMOLOMandantQST StrukMandantQST
            {
                get { return _strukMandantQST; }
                set
                {
                    // When value equals the current object, the setter returns before the
                    // assignment and no event is sent.
                    if (_strukMandantQST == value)
                    {
                        return;
                    }
                    _strukMandantQST = value;
                    base.OnPropertyChanged(StrukMandantQSTPropertyName);
                }
            }
        }
        #endregion

        #region Struktur Mitarbeiter Auszahlungsart
        /// <summary>
        /// Holds a MitarbeiterAuszahlung together with an ImageSource for its status, and both
        /// properties notify listeners on change.
        /// </summary>
        public class AALStrukMitarbeiterAuszahlung : ObservableRecipient
        {
            public const string BildStatusPropertyName = "BildStatus";
            private ImageSource _bildStatus;

            public const string MitarbeiterAuszahlungPropertyName = "MitarbeiterAuszahlung";
            private AMAMOLOMitarbeiterAuszahlung _mitarbeiterAuszahlung;

            public AALStrukMitarbeiterAuszahlung()
            {
                // Both fields are already null, so these assignments hit the early return and
                // raise no events.
                BildStatus = null;
                MitarbeiterAuszahlung = null;
            }

            public ImageSource BildStatus
            {
                get { return _bildStatus; }
                set
                {
                    if (_bildStatus == value)
                    {
                        return;
                    }

                    _bildStatus = value;
                    base.OnPropertyChanged(BildStatusPropertyName);
                }
            }

            public AMAMOLOMitarbeiterAuszahlung MitarbeiterAuszahlung
            {
                get { return _mitarbeiterAuszahlung; }
                set
                {
                    if (_mitarbeiterAuszahlung == value)
                    {
                        return;
                    }
                    _mitarbeiterAuszahlung = value;
                    base.OnPropertyChanged(MitarbeiterAuszahlungPropertyName);
                }
            }
        }
        #endregion

        #region Struktur QST Mitarbeiter Abrechnungsperiode
        /// <summary>
        /// Declares only auto-properties, so changing Abrechnungsperiode, Inaktiv or Text raises no
        /// PropertyChanged even though the base class provides it.
        /// </summary>
        public class AALStrukQSTMitarbeiterAbrechnungsperiode : ObservableRecipient
        {
            public AALStrukQSTMitarbeiterAbrechnungsperiode()
            {
                Abrechnungsperiode = null;
                Inaktiv = false;
                Text = string.Empty;

            }

            public AMAMOLOAbrechnungsPeriode Abrechnungsperiode { get; set; }
            public bool Inaktiv { get; set; }
            public string Text { get; set; }
        }
        #endregion

        #region Struktur Validierungsmeldung
        /// <summary>
        /// Only ToggleSwitch notifies; Validierungsmeldung is a plain auto-property with no event.
        /// </summary>
        public class AALStrukValiderungsmeldung : ObservableRecipient
        {
            public const string ToggleSwitchPropertyName = "ToggleSwitch";
            private bool _toggleSwitch;

            public AALStrukValiderungsmeldung()
            {
                // False equals the field's default, so this assignment returns early without
                // raising an event.
                ToggleSwitch = false;
                Validierungsmeldung = null;
            }

            public AALValidierungsMeldung Validierungsmeldung { get; set; }

            public bool ToggleSwitch
            {
                get { return _toggleSwitch; }
                set
                {
                    if (_toggleSwitch == value)
                    {
                        return;
                    }
                    _toggleSwitch = value;
                    base.OnPropertyChanged(ToggleSwitchPropertyName);
                }
            }
        }
        #endregion

        #region Struktur Statusabfrage Lohnabrechnung
        /// <summary>
        /// Aufrufart Korrektur Wizard
        /// </summary>
        public enum EnumAufrufArtQSTKorrekturWizard
        {
            /// <summary>
            /// The values are explicit, so casts to int give 10, 20 or 30, and
            /// default(EnumAufrufArtQSTKorrekturWizard), which is 0, matches none of the named
            /// members.
            /// </summary>
            QSTKorrekturNormal = 10,
            QSTKorrekturNormalLohnlauf = 20,
            QSTKorrekturELM = 30
        }

        /// <summary>
        /// A plain holder with no change notification: a Titel and a WPF TextBlock, unset by
        /// default (empty and null).
        /// </summary>
        public class AALStructStatusLohnabrechnung
        {
            public AALStructStatusLohnabrechnung()
            {
                Titel = string.Empty;
                TextBlock = null;
            }

            public string Titel { get; set; }
            /// <summary>
            /// Holds a live WPF control, which is tied to the thread that created it, so instances
            /// should only be used from that UI thread.
            /// </summary>
            public System.Windows.Controls.TextBlock TextBlock { get; set; }
        }
        #endregion

        #region Transmitter Strukturen
        /// <summary>
        /// Strukturen für Transmitter GetResult
        /// </summary>
        public class AALTransStrukGetResultXML
        {
            /// <summary>
            /// Every response slot starts as null. A reader must check which one was filled, for
            /// example by BrirelioFunktions, instead of assuming a particular one is set.
            /// </summary>
            public AALTransStrukGetResultXML()
            {
                ResponsePing = null;
                ResponseIOP = null;
                ResponseDeclareSalary = null;
                GetStatusResponse = null;
                GetResultResponse = null;

                // The fault data sits apart from the response slots and starts null or empty as
                // well, so a reader checks it separately from the responses.
                SalaryDeclarationFault = null;

                SOAPFault = null;
                FaultCode = string.Empty;
                FaultString = string.Empty;

                TransStrukELMJobKopf = null;
                TransStrukELMJobInstitution = null;
                TransStrukELMLogDetail = null;
            }

            /// <summary>
            /// Not set in the constructor, so it starts at the enum's zero value until a caller
            /// assigns it.
            /// </summary>
            public AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp BrirelioFunktions { get; set; }

            public PingType ResponsePing { get; set; }
            public CheckInteroperabilityResponseType ResponseIOP { get; set; }
            public DeclareSalaryResponseType ResponseDeclareSalary { get; set; }
            public SalaryDeclarationStatusResponseType GetStatusResponse { get; set; }
            public GetResultFromDeclareSalaryResponseType GetResultResponse { get; set; }

            public SalaryDeclarationFaultType SalaryDeclarationFault { get; set; }

            /// <summary>
            /// Nullable, so it stays null until set, and a reader can tell that apart from an
            /// explicit false.
            /// </summary>
            public bool? SOAPFault { get; set; }
            public string FaultCode { get; set; }
            public string FaultString { get; set; }

            /// <summary>
            /// The ELM job structures also start null and must be checked before use, just like the
            /// response slots.
            /// </summary>
            public AOTransStrukELMJobKopf TransStrukELMJobKopf { get; set; }
            public AOTransStrukELMJobInstitution TransStrukELMJobInstitution { get; set; }
            public AOTransStrukELMLogDetail TransStrukELMLogDetail { get; set; }
        }
        #endregion

        #region Struktur Steuerkorrektur Wizard
        /// <summary>
        /// Input bundle for the QST Korrektur wizard. Every reference starts null and AufrufArt
        /// starts at QSTKorrekturNormal, so callers must assign whatever parts they rely on.
        /// </summary>
        public class AALStructQSTKorrekturWizard
        {
            public AALStructQSTKorrekturWizard()
            {
                OwnerWindow = null;
                // Set explicitly because the enum has no member with value 0, and leaving it at
                // the default would hold an unnamed value.
                AufrufArt = EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormal;
                ListWarnung = null;
                ListInformation = null;
                AenderungBeruecksichtigtBis = null;
                Person = null;
                ListMitarbeiter = null;
                TransmitterJobInstQSTResultPers = null;
            }

            public System.Windows.Window OwnerWindow { get; set; }
            public EnumAufrufArtQSTKorrekturWizard AufrufArt { get; set; }
            /// <summary>
            /// ListWarnung and ListInformation start null rather than empty, so code that reads
            /// them must handle null.
            /// </summary>
            public List<NotificationType1> ListWarnung { get; set; }
            public List<NotificationType1> ListInformation { get; set; }
            /// <summary>
            /// Nullable date, so null can be told apart from any real date.
            /// </summary>
            public DateTime? AenderungBeruecksichtigtBis { get; set; }
            public TaxAtSourcePersonType Person { get; set; }
            public List<AMAMOLOMitarbeiter> ListMitarbeiter { get; set; }
            public AMAMOLOTransmitterJobInstQSTResultPers TransmitterJobInstQSTResultPers { get; set; }
        }
        /// <summary>
        /// Pairs a Sort number (default 0) with a KorrekturMitTarifmitteilung object that the
        /// constructor creates, so unlike most references here it is non-null from the start.
        /// </summary>
        public class AALStructQSTKorrekturTarifmitteilung
        {
            public AALStructQSTKorrekturTarifmitteilung()
            {
                Sort = 0;
                KorrekturMitTarifmitteilung= new AwaitCorrectionFromCompanyType();
            }
            public int Sort { get; set; }
            public AwaitCorrectionFromCompanyType KorrekturMitTarifmitteilung { get; set; }
        }
        #endregion

        #region Struktur GalneLor Fibu Buchungen erstellen
        /// <summary>
        /// Options for Fibu Buchungen creation. InklLohndaten and InklAuszahlungen both default to
        /// false, so a fresh instance asks for neither part until a caller enables one.
        /// </summary>
        public class AALStructGalneLorFibuBuchungenErstellenIN
        {
            public AALStructGalneLorFibuBuchungenErstellenIN()
            {
                Buchnungsbeleg = null;
                InklLohndaten = false;
                InklAuszahlungen = false;
                // Default grouping and text type for each part: Lohndaten by MitarbeiterLohnart
                // with NameVornameLohnart text, and Auszahlungen by FibuKonto with NameVorname
                // text; both free-text strings start empty.
                VerdichtungsTypLohndaten = AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.MitarbeiterLohnart;
                BuchungstextTypLohndaten = AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart.NameVornameLohnart;
                BuchungstextLohndaten = string.Empty;
                VerdichtungsTypAuszahlungen = AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.FibuKonto;
                BuchungstextTypAuszahlungen = AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypAuszahlungen.NameVorname;
                BuchungstextAuszahlungen = string.Empty;
            }

            public AMAMOLOBuchungsbeleg Buchnungsbeleg { get; set; }
            public bool InklLohndaten { get; set; }
            public bool InklAuszahlungen { get; set; }
            public AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten VerdichtungsTypLohndaten { get; set; }
            public AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart BuchungstextTypLohndaten { get; set; }
            public string BuchungstextLohndaten { get; set; }
            public AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung VerdichtungsTypAuszahlungen { get; set; }
            public AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypAuszahlungen BuchungstextTypAuszahlungen { get; set; }
            public string BuchungstextAuszahlungen { get; set; }
        }

        /// <summary>
        /// Result of the creation step. Error is created up front and both lists start empty, so
        /// callers can add rows or read Count without null checks.
        /// </summary>
        public class AALStructGalneLorFibuBuchungenErstellenOUT
        {
            public AALStructGalneLorFibuBuchungenErstellenOUT()
            {
                Error = new AALStrukError();
                ListFibuBuchungenLohndaten = new List<AALStructGalneLorFibuSchnittstelleBuchungen>();
                ListFibuBuchungenAuszahlungen = new List<AALStructGalneLorFibuSchnittstelleBuchungen>();
            }

            public AALStrukError Error { get; set; }
            public List<AALStructGalneLorFibuSchnittstelleBuchungen> ListFibuBuchungenLohndaten { get; set; }
            public List<AALStructGalneLorFibuSchnittstelleBuchungen> ListFibuBuchungenAuszahlungen { get; set; }
        }

        /// <summary>
        /// Input for writing the Fibu Schnittstelle file. It carries the same two row-list types as
        /// the OUT class, so those lists can be assigned across directly.
        /// </summary>
        public class AALStructGalneLorFibuSchnittstelleDateiErstellenIN
        {
            public AALStructGalneLorFibuSchnittstelleDateiErstellenIN()
            {
                Buchnungsbeleg = null;
                ZielVerzeichnis = string.Empty;
                // Sammelbuchung is the only flag here that defaults to true; SchnittstellenTyp
                // defaults to validSmart and ZielVerzeichnis to an empty string.
                Sammelbuchung = true;
                SchnittstellenTyp = AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.validSmart;
                ListFibuBuchungenLohndaten = new List<AALStructGalneLorFibuSchnittstelleBuchungen>();
                ListFibuBuchungenAuszahlungen = new List<AALStructGalneLorFibuSchnittstelleBuchungen>();
            }

            public AMAMOLOBuchungsbeleg Buchnungsbeleg { get; set; }
            public string ZielVerzeichnis { get; set; }
            public bool Sammelbuchung { get; set; }
            public AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp SchnittstellenTyp { get; set; }
            public List<AALStructGalneLorFibuSchnittstelleBuchungen> ListFibuBuchungenLohndaten { get; set; }
            public List<AALStructGalneLorFibuSchnittstelleBuchungen> ListFibuBuchungenAuszahlungen { get; set; }
        }

        /// <summary>
        /// Struktur Fibu Buchungen
        /// </summary>
        public class AALStructGalneLorFibuSchnittstelleBuchungen
        {
            /// <summary>
            /// One row shared by the creation result and the file input. Amounts and sort numbers
            /// are nullable and start null while strings start empty, so an unset Betrag can be
            /// told apart from a Betrag of 0.
            /// </summary>
            public AALStructGalneLorFibuSchnittstelleBuchungen()
            {
                Datum = null;
                KontoSoll = string.Empty;
                KontoHaben = string.Empty;
                Buchungstext = string.Empty;
                Waehrung = string.Empty;
                Betrag = null;
                Kurs = null;
                BetragFW = null;
                SortKonto = string.Empty;
                SortLohnartNr = null;
                SortMitarbeiterID = null;
            }

            public DateTime? Datum { get; set; }
            public string KontoSoll { get; set; }
            public string KontoHaben { get; set; }
            public string Buchungstext { get; set; }
            public string Waehrung { get; set; }
            public decimal? Betrag { get; set; }
            /// <summary>
            /// Kurs and BetragFW sit beside Betrag and Waehrung, but nothing here derives one value
            /// from another, so whoever builds the row must fill each of them.
            /// </summary>
            public decimal? Kurs { get; set; }
            public decimal? BetragFW { get; set; }
            /// <summary>
            /// The sort fields start empty or null, so any comparer that uses SortLohnartNr or
            /// SortMitarbeiterID must handle null.
            /// </summary>
            public string SortKonto { get; set; }
            public int? SortLohnartNr { get; set; }
            public int? SortMitarbeiterID { get; set; }
        }
        #endregion
    }
}
