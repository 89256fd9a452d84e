/*
 * Declares the data objects that are handed into and returned from tax and insurance calculations,
 * plus several observable row and form models for data binding. The classes ending in IN and OUT
 * pair an input object with a result object: callers fill the IN properties, and the OUT
 * properties start null or zero until a result is written into them. The observable types inherit
 * from ObservableRecipient. Only setters that call OnPropertyChanged notify bound controls; plain
 * auto-properties do not. One row type also reports validation errors to DevExpress editors by
 * comparing two day counts against each other.
 */
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GalneLor.Global
{
    /// <summary>
    /// Input bundle for a pro-rata fixed-amount insurance contribution. Every property starts null,
    /// so any code that reads it must check each reference before use. A null contribution means
    /// that no value was supplied, which is a different state from an amount of zero.
    /// </summary>
    public class AALStrukVersicherungFixerBetragProRataIN
    {
        public AALStrukVersicherungFixerBetragProRataIN()

        {
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            Mitarbeiter = null;
            VersicherungDetail = null;
            // Employee and employer contributions are nullable decimals. Null keeps "not given"
            // apart from a real 0.00 amount.
            BeitragAN = null;
            BeitragAG = null;
        }
        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }
        public AMAMOLOLohndatenMitarbeiter? LohndatenMitarbeiter { get; set; }
        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }
        public AMAMOLOVersicherungDetail? VersicherungDetail { get; set; }
        public decimal? BeitragAN { get; set; }
        public decimal? BeitragAG { get; set; }

    }

    /// <summary>
    /// Result counterpart of the input bundle above. Both contributions stay null until something
    /// assigns them, so a reader cannot treat null as zero without deciding that on purpose.
    /// </summary>
    public class AALStrukVersicherungFixerBetragProRataOUT
    {
        public AALStrukVersicherungFixerBetragProRataOUT()
        {
            BeitragAN = null;
            BeitragAG = null;
        }
        public decimal? BeitragAN { get; set; }
        public decimal? BeitragAG { get; set; }

    }

    /// <summary>
    /// Links one payroll year and period to a QSTKanton string. The defaults are 0 and an empty
    /// string, so an instance that was never filled in looks like year 0, period 0.
    /// </summary>
    public class AALStrukMonatQSTKanton
    {
        public AALStrukMonatQSTKanton()
        {
            Lohnjahr = 0;
            PeriodeID = 0;
            QSTKanton = string.Empty;

        }
        public int Lohnjahr { get; set; }
        public int PeriodeID { get; set; }
        public string QSTKanton { get; set; }
    }
    /// <summary>
    /// Carries the results of a tariff lookup for one Kanton. ReturnList is null rather than an
    /// empty list until it is assigned. AnzahlRecords is a separate integer that nothing here keeps
    /// equal to ReturnList.Count, so whoever fills the list must set both.
    /// </summary>
    public class AALStrukTestListQSTTarife : AALStrukTest
    {
        public AALStrukTestListQSTTarife()
        {
            Kanton = string.Empty;
            AnzahlRecords = 0;
            ReturnList = null;
        }

        public string Kanton { get; set; }
        public int AnzahlRecords { get; set; }

        /// <summary>
        /// Null until it is filled. Check for null before enumerating it, because an unfilled
        /// instance holds no empty list.
        /// </summary>
        public List<AAPMOQuellensteuerTarife>? ReturnList { get; set; }


    }
    /// <summary>
    /// Holds a single tariff rate with its error state. QSTTarifsatz starts null, meaning no rate
    /// has been determined. Error is created in the constructor, so it is not null right after
    /// construction unless a caller assigns null later.
    /// </summary>
    public class AALStrukQSTTarif
    {
        public AALStrukQSTTarif()
        {
            QSTTarifsatz = null;
            Error = new AALStrukError();
        }
        public double? QSTTarifsatz { get; set; }
        public AALStrukError Error { get; set; }
    }
    /// <summary>
    /// Editable grid row for an employee's effective day count and its maximum. Three properties
    /// raise change notifications through guarded setters. The explicit IDXDataErrorInfo
    /// implementation lets a DevExpress error provider ask for per-property errors. The two day
    /// counts are checked against each other, so an error appears on whichever of the two cells is
    /// asked about.
    /// </summary>
    public class AALStrukQSTMitarbeiterAnzahlTage : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient, DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo
    {
        /// <summary>
        /// The property-name constants use nameof. Renaming a property therefore keeps the
        /// notification name and the validation switch labels in step, with no hard-coded strings.
        /// </summary>
        public const string AnzahlEffektiveTagePropertyName = nameof(AnzahlEffektiveTage);
        public const string AnzahlTageMaxPropertyName = nameof(AnzahlTageMax);
        public const string AnzahlEffektiveTageEingabeGesperrtPropertyName = nameof(AnzahlEffektiveTageEingabeGesperrt);

        public AALStrukQSTMitarbeiterAnzahlTage()
        {
            MitarbeiterID = 0;
            Personalnummer = 0;
            Name = string.Empty;
            Vorname = string.Empty;
            QSTCode = string.Empty;

            // Anzahl effektive Tage
            AnzahlEffektiveTage = 0;
            AnzahlEffektiveTageEingabeGesperrt = false;
            Separator = "/";
            AnzahlTageMax = 0;
            // Validation is on by default. Setting Validierung to false makes GetPropertyError
            // leave info unchanged for both day properties.
            Validierung = true;
        }

        public int MitarbeiterID { get; set; }
        public int Personalnummer { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string QSTCode { get; set; }
        public string Separator { get; set; }
        /// <summary>
        /// Validierung is a plain auto-property and raises no change notification when it is
        /// toggled.
        /// </summary>
        public bool Validierung { get; set; }

        /// <summary>
        /// The backing field is nullable so that a cleared editor can store null. The validator
        /// then reports that null as a critical error instead of treating it as 0.
        /// </summary>
        private int? _anzahlEffektiveTage = 0;
        public int? AnzahlEffektiveTage
        {
            get => _anzahlEffektiveTage;
            set
            {
                // The lifted comparison treats null == null as equal. Setting null twice, or the
                // same number twice, therefore raises no redundant PropertyChanged event.
                if (_anzahlEffektiveTage == value)
                    return;
                _anzahlEffektiveTage = value;
                OnPropertyChanged(AnzahlEffektiveTagePropertyName);
            }
        }
        private int? _anzahlTageMax = 0;
        /// <summary>
        /// Upper bound for AnzahlEffektiveTage. It is nullable for the same reason and is validated
        /// in the opposite direction.
        /// </summary>
        public int? AnzahlTageMax
        {
            get => _anzahlTageMax;
            set
            {
                if (_anzahlTageMax == value)
                    return;
                _anzahlTageMax = value;
                OnPropertyChanged(AnzahlTageMaxPropertyName);
            }
        }

        private bool _anzahlEffektiveTageEingabeGesperrt;
        /// <summary>
        /// Flag that blocks input of the effective days. The setter follows the same
        /// guard-then-notify pattern as the day counts, so bindings refresh only on a real change.
        /// </summary>
        public bool AnzahlEffektiveTageEingabeGesperrt
        {
            get => _anzahlEffektiveTageEingabeGesperrt;
            set
            {
                if (_anzahlEffektiveTageEingabeGesperrt == value)
                    return;
                _anzahlEffektiveTageEingabeGesperrt = value;
                OnPropertyChanged(AnzahlEffektiveTageEingabeGesperrtPropertyName);
            }
        }

        #region Interface IDXDataErrorInfo
        /// <summary>
        /// Left empty on purpose, so no object-level error is reported. All errors come from
        /// GetPropertyError.
        /// </summary>
        void DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo.GetError(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
        }

        /// <summary>
        /// The switch answers only for the two day-count properties. For any other property name,
        /// info is returned as the provider supplied it. Each case checks null first and then the
        /// cross-field bound, so at most one message is set per call.
        /// </summary>
        void DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo.GetPropertyError(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            switch (propertyName)
            {
                case nameof(AnzahlEffektiveTage):
                    {
                        if (Validierung)
                        {
                            // A null effective day count is critical on its own. This check comes
                            // first because the lifted comparison below yields false when either
                            // side is null, so without it a missing value would pass unnoticed.
                            if (AnzahlEffektiveTage == null)
                            {
                                SetErrorInfo(info, AOResource.VAL_AnzahlEffTage_muss, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                            }
                            else if (AnzahlEffektiveTage > AnzahlTageMax)
                            {
                                // Example: effective days 22 and maximum 20. 22 > 20 is true, so
                                // the not-greater-than-max message is set. With effective 20 and
                                // maximum 20 the comparison is false and no error is set. If the
                                // maximum is null, this comparison is false and the error shows up
                                // only on the AnzahlTageMax cell.
                                SetErrorInfo(info, AOResource.VAL_AnzhalEffTage_Nicht_Groesser_Max, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                            }
                        }
                    }
                    break;
                case nameof(AnzahlTageMax):
                    {
                        if (Validierung)
                        {
                            if (AnzahlTageMax == null)
                            {
                                // Mirror of the check above. A missing maximum is reported on its
                                // own cell, and that is the only place a null maximum is flagged.
                                SetErrorInfo(info, AOResource.VAL_AnzahlMaxTage_muss, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                            }
                            else if (AnzahlTageMax < AnzahlEffektiveTage)
                            {
                                // Same bound as the first case, seen from the maximum's side.
                                // Example: maximum 15 and effective 18 gives 15 < 18, which is
                                // true, so both cells show an error. A null effective count makes
                                // this false, and only the effective cell reports it.
                                SetErrorInfo(info, AOResource.VAL_AnzhalMaxTage_NichtKleiner_Eff, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                            }
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Writes the text and severity into the provider's info object. It never clears them, so
        /// the no-error path simply does not call it.
        /// </summary>
        private void SetErrorInfo(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            info.ErrorText = errorText;
            info.ErrorType = errorType;
        }
        #endregion
    }
    /// <summary>
    /// Input bundle for a pro-rata calculation of rate-determining income. The reference properties
    /// and ListLohndatenLA start null. QSTBetrag null means no amount was supplied. Runden defaults
    /// to false, so a caller must set it explicitly if the consumer should round.
    /// </summary>
    public class AALStrukQSTSatzbestimmendesEinkommenProRataIN
    {
        public AALStrukQSTSatzbestimmendesEinkommenProRataIN()
        {
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            Mitarbeiter = null;
            MandantQst = null;
            ListLohndatenLA = null;

            QSTBetrag = null;
            Runden = false;

        }
        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }
        public AMAMOLOLohndatenMitarbeiter? LohndatenMitarbeiter { get; set; }
        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }
        public AMAMOLOMandantQST? MandantQst { get; set; }
        /// <summary>
        /// Null rather than an empty list by default. Consumers must handle null separately from a
        /// list with no entries.
        /// </summary>
        public List<AMAMOLOLohndatenLA>? ListLohndatenLA { get; set; }
        public decimal? QSTBetrag { get; set; }
        public bool Runden { get; set; }

    }
    /// <summary>
    /// Display entry for one employee QST record. It inherits ObservableRecipient, but every
    /// property here is a plain auto-property. Changing a value after binding therefore does not
    /// refresh the UI by itself; bound controls see only the values present when they read them.
    /// </summary>
    public class AALStrukQSTMitarbeiterAngaben : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
    {
        public AALStrukQSTMitarbeiterAngaben()
        {
            QSTID = 0;
            Typ = string.Empty;
            GueltigAb = string.Empty;
            Abrechungsverfahren = string.Empty;
            QSTGemeinde = string.Empty;


            DisplayText = string.Empty;
            MitarbeiterQST = null;
        }
        public int QSTID { get; set; }
        public string Typ { get; set; }
        /// <summary>
        /// Kept as a string, so it already holds display text rather than a DateTime. No date
        /// parsing or comparison is done here.
        /// </summary>
        public string GueltigAb { get; set; }
        public string Abrechungsverfahren { get; set; }
        public string QSTGemeinde { get; set; }
        public string DisplayText { get; set; }
        public AMAMOLOMitarbeiterQST? MitarbeiterQST { get; set; }



    }


    /// <summary>
    /// Input bundle for a balancing calculation. It identifies an employee, a start period, an
    /// entry/exit record, a canton code and a QST code. It also carries the QST wage amount and the
    /// wage-type number used for it. LohndatenKopf is the only nullable reference besides the
    /// correction list. The numeric fields default to 0, which cannot be told apart from a
    /// deliberately supplied 0.
    /// </summary>
    public class AALStrukQSTBerechnungAusgleichIN
    {
        public AALStrukQSTBerechnungAusgleichIN()
        {
            LohndatenKopf = null;
            MitarbeiterID = 0;
            VonPeriodeID = 0;
            EinAustrittID = 0;
            QSTKantonCD = string.Empty;
            QSTCode = string.Empty;
            QSTSBLohn = decimal.Zero;
            LohnartNrQSTLohn = 0;
            KorrekturModus = false;
            ListQSTKorrektur = null;
        }
        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }
        public int MitarbeiterID { get; set; }
        public int VonPeriodeID { get; set; }
        public int EinAustrittID { get; set; }
        public string QSTKantonCD { get; set; }
        public string QSTCode { get; set; }
        /// <summary>
        /// A non-nullable decimal that starts at decimal.Zero. "Not supplied" and "zero wage" look
        /// the same to a consumer.
        /// </summary>
        public decimal QSTSBLohn { get; set; }
        public int LohnartNrQSTLohn { get; set; }
        /// <summary>
        /// KorrekturModus and ListQSTKorrektur travel together. Nothing here forces the list to be
        /// non-null when the mode is true, so a consumer reading the list in correction mode must
        /// still check for null.
        /// </summary>
        public bool KorrekturModus { get; set; }
        public List<AALStrukQSTKorrektur>? ListQSTKorrektur { get; set; }
    }

    /// <summary>
    /// Result of the balancing calculation. ListLohndatenQST stays null until a result list is
    /// assigned, so a null list means that no result was written.
    /// </summary>
    public class AALStrukQSTBerechnungAusgleichOUT
    {
        public AALStrukQSTBerechnungAusgleichOUT()
        {
            ListLohndatenQST = null;
        }

        public List<AMAMOLOLohndatenQST>? ListLohndatenQST { get; set; }

    }

    /// <summary>
    /// Links a year and period to a QSTCode with an optional date range. DatumVon and DatumBis both
    /// start null. Nothing here checks that DatumVon comes before DatumBis.
    /// </summary>
    public class AALStrukMonatQSTCode
    {
        public AALStrukMonatQSTCode()
        {
            Lohnjahr = 0;
            PeriodeID = 0;
            QSTCode = string.Empty;
            DatumVon = null;
            DatumBis = null;

        }
        public int Lohnjahr { get; set; }
        public int PeriodeID { get; set; }
        public string QSTCode { get; set; }
        public DateTime? DatumVon { get; set; }
        public DateTime? DatumBis { get; set; }
    }

    /// <summary>
    /// Large form model for showing an employee's QST data across several tabs. Most values are
    /// strings that are already prepared for display, and most are plain auto-properties that raise
    /// no change notification. The many Visibility properties all start Collapsed, so every
    /// optional section and tab is hidden until code sets it to Visible. Only the two EMA
    /// monthly-report visibility properties further down notify bound controls when changed.
    /// </summary>
    public class AALStrukQSTMitarbeiter : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
    {
        public AALStrukQSTMitarbeiter()
        {
            GueltigAb = string.Empty;
            Typ = string.Empty;
            MitarbeiterQST = null;
            BestimmungSteuersatz = string.Empty;
            QSTCode = string.Empty;
            QSTCodeManuellUebersteuert = string.Empty;
            Kategorie = string.Empty;
            Tarifgruppe = string.Empty;
            TarifsatzErmittlungsArt = string.Empty;
            TarifsatzVorgabewert = string.Empty;
            AnzahlArbeitstage = string.Empty;
            Wohnsitz = string.Empty;
            WohnsitzAdresse = string.Empty;
            WohnsitzGemeinde = string.Empty;
            WohnsitzKanton = string.Empty;
            WochenaufenthaltAdresse = string.Empty;
            // Starts hidden. A plain auto-property, so setting it after the view has bound raises
            // no notification.
            VisibilityWochenaufenthaltAdresse = Visibility.Collapsed;
            QSTGemeinde = string.Empty;
            QSTGemeindeManuellUebersteuert = string.Empty;
            Arbeitsort = string.Empty;

            Konfession = string.Empty;
            KirchensteuerAktiv = string.Empty;

            // Angaben Mitarbeiter pro Massgeblicher Arbeit
            Zivilstand = string.Empty;
            ZivilstandGueltigAb = string.Empty;

            // Beschäftigung
            Beschaeftigungsgrad = string.Empty;
            AnzahlFerientagProJahr = string.Empty;
            WoechentlicheArbeitszeit = string.Empty;
            Rentenbezug = string.Empty;
            ImKonkubinatLebend = string.Empty;

            Beschaeftigung = string.Empty;
            WeitereBeschaeftigung = string.Empty;
            WeitereBeschaeftigungTyp = string.Empty;
            WeitereAGArbeitspensumNichtBestimmbar = string.Empty;
            WeitereAGErsatzeinkuenfteTyp = string.Empty;
            WeitereAGBeschaeftigungsgrad = string.Empty;
            WeitereAGBruttolohnsumme = string.Empty;


            // Visibility
            VisibilityKirchensteuer = Visibility.Collapsed;
            VisibilityGemaessQSTCode = Visibility.Collapsed;
            VisibilityGemaessQSTCodeOderVordefiniert = Visibility.Collapsed;
            VisibilityGewaehlteKategorie = Visibility.Collapsed;
            VisibilityTarifsatzVorgabewert = Visibility.Collapsed;
            VisibilityAnzahlArbeitsTageInSchweiz = Visibility.Collapsed;
            VisibilityWeitereBeschaeftigungTyp = Visibility.Collapsed;
            VisibilityWeitereAGErsatzeinkuenfteTyp = Visibility.Collapsed;
            VisibilityWeitereAGBeschaeftigungsgrad = Visibility.Collapsed;
            VisibilityWeitereAGBruttolohnsumme = Visibility.Collapsed;

            // Detail-Tab
            PartnerName = string.Empty;
            PartnerVorname = string.Empty;
            PartnerGeburtsdatum = string.Empty;
            PartnerSozialversicherungsNr = string.Empty;
            PartnerGleicheAdresse = string.Empty;
            PartnerAdresse = string.Empty;

            // Visibility
            VisibilityDetailTab = Visibility.Collapsed;
            VisibilityPartnerTab = Visibility.Collapsed;
            VisibilityPartnerAdresse = Visibility.Collapsed;


            // Partner-Tab
            PartnerEinkommenAuswahl = string.Empty;
            PartnerEinkommen = string.Empty;
            PartnerBeschaeftigung = string.Empty;
            PartnerArbeitsortKanton = string.Empty;
            PartnerArbeitsortLand = string.Empty;
            PartnerTaetigkeit = string.Empty;


            // Visibility
            VisibilityPartnerEinkommen = Visibility.Collapsed;
            VisibilityPartnerEinkommenDetail = Visibility.Collapsed;
            VisibilityPartnerArbeitsortLand = Visibility.Collapsed;


            // Kinder-Tab
            ListMitarbeiterQSTKind = null;
            TextAnzahlQSTKinder = string.Empty;


            // Visibility
            VisibilityKinderTab = Visibility.Collapsed;

            // EMA
            EMAEintrittsgrundMelden = false;
            EMAEintrittsgrundMeldenText = string.Empty;
            EMAEintrittsgrundGueltigAb = string.Empty;

            // Visibility
            VisibilityEMAEintrittsGrund = Visibility.Collapsed;


            // EMA
            EMAAustrittsgrundMelden = false;
            EMAAustrittsgrundMeldenText = string.Empty;
            EMAAustrittsgrundGueltigAb = string.Empty;

            // Visibility
            VisibilityEMAAustrittsGrund = Visibility.Collapsed;

            // EMA
            EMAMutZivilstandMelden = false;
            EMAMutZivilstandGueltigAb = string.Empty;
            EMAMutArbeitPartnerMelden = false;
            EMAMutArbeitPartnerGueltigAb = string.Empty;
            EMAMutNebenerwerbMelden = false;
            EMAMutNebenerwerbGueltigAb = string.Empty;
            EMAMutArbeitPartnerITMelden = false;
            EMAMutArbeitPartnerITGueltigAb = string.Empty;
            EMAMutWohnadresseMelden = false;
            EMAMutWohnadresseGueltigAb = string.Empty;
            EMAMutKinderabzugMelden = false;
            EMAMutKinderabzugGueltigAb = string.Empty;
            EMAMutKirchensteuerMelden = false;
            EMAMutKirchensteuerGueltigAb = string.Empty;
            EMAMutBeschaeftigungsgradMelden = false;
            EMAMutBeschaeftigungsgradGueltigAb = string.Empty;
            EMAMutAndereMelden = false;
            EMAMutAndereGueltigAb = string.Empty;

            // Visibility
            VisibilityEMAMutationsGruende = Visibility.Collapsed;
            VisibilityEMAKantonswechselGrund = Visibility.Collapsed;


            // EMA - Monatsmeldung
            EMAMonatsmeldungText = string.Empty;

            // Visibility
            _emaVisibilityMonatsmeldungText = Visibility.Collapsed;
            _emaVisibilityMonatsmeldungZuruecksetzenKnopf = Visibility.Collapsed;

        }
        public string GueltigAb { get; set; }
        public string Typ { get; set; }
        public AMAMOLOMitarbeiterQST? MitarbeiterQST { get; set; }
        public string BestimmungSteuersatz { get; set; }
        public string QSTCode { get; set; }
        public string QSTCodeManuellUebersteuert { get; set; }
        public string Kategorie { get; set; }
        public string Tarifgruppe { get; set; }
        public string TarifsatzErmittlungsArt { get; set; }
        public string TarifsatzVorgabewert { get; set; }
        public string AnzahlArbeitstage { get; set; }
        public string Wohnsitz { get; set; }
        public string WohnsitzAdresse { get; set; }
        public string WohnsitzGemeinde { get; set; }
        public string WohnsitzKanton { get; set; }
        public string WochenaufenthaltAdresse { get; set; }
        public Visibility VisibilityWochenaufenthaltAdresse { get; set; }
        public string QSTGemeinde { get; set; }
        public string QSTGemeindeManuellUebersteuert { get; set; }
        public string Arbeitsort { get; set; }

        public string Konfession { get; set; }
        public string KirchensteuerAktiv { get; set; }

        // Angaben Mitarbeiter pro Massgeblicher Arbeit
        public string Zivilstand { get; set; }
        public string ZivilstandGueltigAb { get; set; }

        // Beschäftigung
        public string Beschaeftigungsgrad { get; set; }
        public string AnzahlFerientagProJahr { get; set; }
        public string WoechentlicheArbeitszeit { get; set; }
        public string Rentenbezug { get; set; }
        public string ImKonkubinatLebend { get; set; }

        public string Beschaeftigung { get; set; }
        public string WeitereBeschaeftigung { get; set; }
        public string WeitereBeschaeftigungTyp { get; set; }
        public string WeitereAGArbeitspensumNichtBestimmbar { get; set; }
        public string WeitereAGErsatzeinkuenfteTyp { get; set; }
        public string WeitereAGBeschaeftigungsgrad { get; set; }
        public string WeitereAGBruttolohnsumme { get; set; }

        // Visibility
        public Visibility VisibilityKirchensteuer { get; set; }
        public Visibility VisibilityGemaessQSTCode { get; set; }
        public Visibility VisibilityGemaessQSTCodeOderVordefiniert { get; set; }
        public Visibility VisibilityGewaehlteKategorie { get; set; }
        public Visibility VisibilityTarifsatzVorgabewert { get; set; }
        public Visibility VisibilityAnzahlArbeitsTageInSchweiz { get; set; }
        public Visibility VisibilityWeitereBeschaeftigungTyp { get; set; }
        public Visibility VisibilityWeitereAGErsatzeinkuenfteTyp { get; set; }
        public Visibility VisibilityWeitereAGBeschaeftigungsgrad { get; set; }
        public Visibility VisibilityWeitereAGBruttolohnsumme { get; set; }

        // Detail-Tab
        public string PartnerName { get; set; }
        public string PartnerVorname { get; set; }
        public string PartnerGeburtsdatum { get; set; }
        public string PartnerSozialversicherungsNr { get; set; }
        public string PartnerGleicheAdresse { get; set; }
        public string PartnerAdresse { get; set; }

        // Visibility
        public Visibility VisibilityDetailTab { get; set; }
        public Visibility VisibilityPartnerTab { get; set; }
        public Visibility VisibilityPartnerAdresse { get; set; }

        // Partner-Tab
        public string PartnerEinkommenAuswahl { get; set; }
        public string PartnerEinkommen { get; set; }
        public string PartnerBeschaeftigung { get; set; }
        public string PartnerArbeitsortKanton { get; set; }
        public string PartnerArbeitsortLand { get; set; }
        public string PartnerTaetigkeit { get; set; }

        // Visibility
        public Visibility VisibilityPartnerEinkommen { get; set; }
        public Visibility VisibilityPartnerEinkommenDetail { get; set; }
        public Visibility VisibilityPartnerArbeitsortLand { get; set; }

        // Kinder-Tab
        public List<AALStrukQSTMitarbeiterKindAbzug>? ListMitarbeiterQSTKind { get; set; }
        public string TextAnzahlQSTKinder { get; set; }


        // Visibility
        public Visibility VisibilityKinderTab { get; set; }

        // EMA
        public bool EMAEintrittsgrundMelden { get; set; }
        public string EMAEintrittsgrundMeldenText { get; set; }
        public string EMAEintrittsgrundGueltigAb { get; set; }

        // Visibility
        public Visibility VisibilityEMAEintrittsGrund { get; set; }


        // EMA
        public bool EMAAustrittsgrundMelden { get; set; }
        public string EMAAustrittsgrundMeldenText { get; set; }
        public string EMAAustrittsgrundGueltigAb { get; set; }

        // Visibility
        public Visibility VisibilityEMAAustrittsGrund { get; set; }

        // EMA
        public bool EMAMutZivilstandMelden { get; set; }
        public string EMAMutZivilstandGueltigAb { get; set; }
        public bool EMAMutArbeitPartnerMelden { get; set; }
        public string EMAMutArbeitPartnerGueltigAb { get; set; }
        public bool EMAMutNebenerwerbMelden { get; set; }
        public string EMAMutNebenerwerbGueltigAb { get; set; }
        public bool EMAMutArbeitPartnerITMelden { get; set; }
        public string EMAMutArbeitPartnerITGueltigAb { get; set; }
        public bool EMAMutWohnadresseMelden { get; set; }
        public string EMAMutWohnadresseGueltigAb { get; set; }
        public bool EMAMutKinderabzugMelden { get; set; }
        public string EMAMutKinderabzugGueltigAb { get; set; }
        public bool EMAMutKirchensteuerMelden { get; set; }
        public string EMAMutKirchensteuerGueltigAb { get; set; }
        public bool EMAMutBeschaeftigungsgradMelden { get; set; }
        public string EMAMutBeschaeftigungsgradGueltigAb { get; set; }
        public bool EMAMutAndereMelden { get; set; }
        public string EMAMutAndereGueltigAb { get; set; }

        // Visibility
        public Visibility VisibilityEMAMutationsGruende { get; set; }

        // Visibility
        public Visibility VisibilityEMAKantonswechselGrund { get; set; }

        // EMA - Monatsmeldung
        public string EMAMonatsmeldungText { get; set; }


        /// <summary>
        /// One of only two notifying properties in this class. A binding to it updates when it
        /// changes, unlike the auto-property visibilities above.
        /// </summary>
        public const string EMAVisibilityMonatsmeldungTextPropertyName = nameof(EMAVisibilityMonatsmeldungText);
        private Visibility _emaVisibilityMonatsmeldungText = Visibility.Collapsed;
        public Visibility EMAVisibilityMonatsmeldungText
        {
            get => _emaVisibilityMonatsmeldungText;
            set
            {
                // The guard avoids raising PropertyChanged when the same Visibility is assigned
                // again.
                if (_emaVisibilityMonatsmeldungText == value)
                    return;
                _emaVisibilityMonatsmeldungText = value;
                OnPropertyChanged(EMAVisibilityMonatsmeldungTextPropertyName);
            }
        }

        /// <summary>
        /// Second notifying visibility. It is handled separately from the text visibility, so the
        /// text and its reset button can be shown or hidden independently.
        /// </summary>
        public const string EMAVisibilityMonatsmeldungZuruecksetzenKnopfPropertyName = nameof(EMAVisibilityMonatsmeldungZuruecksetzenKnopf);
        private Visibility _emaVisibilityMonatsmeldungZuruecksetzenKnopf = Visibility.Collapsed;
        public Visibility EMAVisibilityMonatsmeldungZuruecksetzenKnopf
        {
            get => _emaVisibilityMonatsmeldungZuruecksetzenKnopf;
            set
            {
                if (_emaVisibilityMonatsmeldungZuruecksetzenKnopf == value)
                    return;
                _emaVisibilityMonatsmeldungZuruecksetzenKnopf = value;
                OnPropertyChanged(EMAVisibilityMonatsmeldungZuruecksetzenKnopfPropertyName);
            }
        }

    }




    /// <summary>
    /// Grid row that pairs one child record with a checkbox-style flag. The flag notifies on
    /// change. MitarbeiterKind is a plain auto-property, so swapping the child record after binding
    /// does not refresh the row.
    /// </summary>
    public class AALStrukQSTMitarbeiterKindAbzug : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
    {
        public AALStrukQSTMitarbeiterKindAbzug()
        {
            MitarbeiterKind = null;
            KindQSTAbzugsberechtigt = false;

        }

        public AMAMOLOMitarbeiterKind? MitarbeiterKind { get; set; }

        public const string KindQSTAbzugsberechtigtPropertyName = nameof(KindQSTAbzugsberechtigt);
        private bool _kindQSTAbzugsberechtigt;
        /// <summary>
        /// The setter returns early when the value is unchanged. Re-checking an already checked row
        /// raises no notification.
        /// </summary>
        public bool KindQSTAbzugsberechtigt
        {
            get => _kindQSTAbzugsberechtigt;
            set
            {
                if (_kindQSTAbzugsberechtigt == value)
                    return;
                _kindQSTAbzugsberechtigt = value;
                OnPropertyChanged(KindQSTAbzugsberechtigtPropertyName);
            }
        }
    }

    /// <summary>
    /// Model for a choice between calculating with and without the previous year, plus the selected
    /// employee. All three properties notify. The two choices are independent nullable booleans:
    /// nothing here makes them exclusive, and both may be null, true or false at the same time.
    /// </summary>
    public class AALStrukQSTNachAustritt : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
    {
        public AALStrukQSTNachAustritt()
        {
            Mitarbeiter = null;
            BerechnungMitEinbezugVorjahr = null;
            BerechnungOhneEinbezugVorjahr = null;

        }

        public const string MitarbeiterPropertyName = nameof(Mitarbeiter);
        private AMAMOLOMitarbeiter? _mitarbeiter;
        public AMAMOLOMitarbeiter? Mitarbeiter
        {
            get => _mitarbeiter;
            set
            {
                // Compares by reference, not by content. Assigning a different instance with the
                // same data still raises PropertyChanged, while assigning the same instance again
                // does not.
                if (ReferenceEquals(_mitarbeiter, value))
                    return;
                _mitarbeiter = value;
                OnPropertyChanged(MitarbeiterPropertyName);
            }
        }

        public const string BerechnungMitEinbezugVorjahrPropertyName = nameof(BerechnungMitEinbezugVorjahr);
        private bool? _berechnungMitEinbezugVorjahr;
        /// <summary>
        /// Nullable so that an "unanswered" state can exist alongside true and false. It starts
        /// null.
        /// </summary>
        public bool? BerechnungMitEinbezugVorjahr
        {
            get => _berechnungMitEinbezugVorjahr;
            set
            {
                // Lifted equality: null to null is a no-op, while null to false counts as a change
                // and notifies.
                if (_berechnungMitEinbezugVorjahr == value)
                    return;
                _berechnungMitEinbezugVorjahr = value;
                OnPropertyChanged(BerechnungMitEinbezugVorjahrPropertyName);
            }
        }

        public const string BerechnungOhneEinbezugVorjahrPropertyName = nameof(BerechnungOhneEinbezugVorjahr);
        private bool? _berechnungOhneEinbezugVorjahr;
        /// <summary>
        /// Counterpart of the flag above. It is not updated when that flag changes, so code that
        /// needs them mutually exclusive must set both.
        /// </summary>
        public bool? BerechnungOhneEinbezugVorjahr
        {
            get => _berechnungOhneEinbezugVorjahr;
            set
            {
                if (_berechnungOhneEinbezugVorjahr == value)
                    return;
                _berechnungOhneEinbezugVorjahr = value;
                OnPropertyChanged(BerechnungOhneEinbezugVorjahrPropertyName);
            }
        }

    }
    /// <summary>
    /// Input for summing corrections over a period range within one year for an employee, canton
    /// code and QST code. VonPeriodeID and BisPeriodeID both start at 0, and nothing here checks
    /// that Von is not after Bis. The correction list may be null even when KorrekturModus is true.
    /// </summary>
    public class AALStrukQSTSummenKorrekturenIN
    {
        public AALStrukQSTSummenKorrekturenIN()
        {
            MitarbeiterID = 0;
            Jahr = 0;
            VonPeriodeID = 0;
            BisPeriodeID = 0;
            QSTKantonCD = string.Empty;
            QSTCode = string.Empty;
            KorrekturModus = false;
            ListQSTKorrektur = null;
        }
        public int MitarbeiterID { get; set; }
        public int Jahr { get; set; }
        public int VonPeriodeID { get; set; }
        public int BisPeriodeID { get; set; }
        public string QSTKantonCD { get; set; }
        public string QSTCode { get; set; }
        public bool KorrekturModus { get; set; }
        public List<AALStrukQSTKorrektur>? ListQSTKorrektur { get; set; }
    }


    /// <summary>
    /// Totals of old and new QST wages and amounts, plus their difference. All five start at
    /// decimal.Zero. QSTBetragDifferenz is a stored value, not computed from QSTBetragNeu and
    /// QSTBetragAlt, so whoever fills this object must keep it consistent. For example, Neu 120.00
    /// and Alt 100.00 should come with a Differenz that the filler writes itself.
    /// </summary>
    public class AALStrukQSTSummenKorrekturenOUT
    {
        public AALStrukQSTSummenKorrekturenOUT()
        {
            QSTLohnAlt = decimal.Zero;
            QSTLohnNeu = decimal.Zero;
            QSTBetragNeu = decimal.Zero;
            QSTBetragAlt = decimal.Zero;
            QSTBetragDifferenz = decimal.Zero;
        }
        public decimal QSTLohnAlt { get; set; }
        public decimal QSTLohnNeu { get; set; }
        public decimal QSTBetragNeu { get; set; }
        public decimal QSTBetragAlt { get; set; }
        public decimal QSTBetragDifferenz { get; set; }
    }



}
