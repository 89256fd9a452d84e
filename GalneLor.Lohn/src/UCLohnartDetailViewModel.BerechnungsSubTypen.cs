/*
 * Holds the bindable properties for the Berechnungs sub-types of a Lohnart detail view model
 * (Menge/Ansatz, Prozent, Automatisch, AutoGen), plus the QST detail code choices and the Lohnart
 * pickers for the base lists. The selection setters share one pattern: skip an unchanged value,
 * store it, raise PropertyChanged and set MDataChanged. Each then compares the selected ID with
 * enum values and switches Visibility and Enabled flags on or off, and resets or defaults
 * dependent properties. Many of those dependent assignments go through other property setters on
 * this same instance, so the order of assignments inside a branch decides which values and
 * notifications are in effect at the end. The AutoGen setter reads LohnartTypSelectedItem and
 * BerechnungsTypSelectedItem, so those must be chosen first. It ends by calling
 * BasenLohnartenFuellen to refill the base Lohnart lists.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {

        #region Berechnungsansatz, Menge, Subtyp
        /// <summary>
        /// Selected Menge/Ansatz sub-type. Only StundenlohnAutomatisch with a positive ID shows the
        /// Stundenlohn Lohnart pickers and reloads their lists. AusUren, any other positive ID, an
        /// ID of zero or below, and null all hide the pickers. The lists and any selections in them
        /// are left as they are when the pickers are hidden.
        /// </summary>
        public AOLOLohnartBerechnungsMengeAnsatzSubTyp? BerechnungsMengeAnsatzSubTypSelectedItem
        {
            get { return _berechnungsMengeAnsatzSubTypSelectedItem; }
            set
            {
                // Assigning the item that is already selected returns before notifying or touching
                // MDataChanged, so a rebinding with the same selection does not mark the record as
                // edited.
                if (_berechnungsMengeAnsatzSubTypSelectedItem == value) return;
                _berechnungsMengeAnsatzSubTypSelectedItem = value;
                OnPropertyChanged(BerechnungsMengeAnsatzSubTypSelectedItemPropertyName);
                MDataChanged = true;
                // An item with ID zero or below is treated like no selection and goes to the
                // hiding branch at the end.
                if ((_berechnungsMengeAnsatzSubTypSelectedItem != null) && (_berechnungsMengeAnsatzSubTypSelectedItem.ID > 0))
                {
                    //Einfach wegen Handling, wenn im XAML ListBerechnungsMengeAnsatzSubTyp auf automatisch Stundenlohnberechnung gesetzt wurde
                    if (_berechnungsMengeAnsatzSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp.StundenlohnAutomatisch)
                    {
                        // Each of the three lists is fetched again through
                        // GetListStundenlohnLohnart with a different Stundenlohn type. Switching
                        // to another sub-type and back therefore reloads them rather than reusing
                        // older contents.
                        VisibilityBerechnungsAnsatzMengeSubTypLA = true;
                        ListFerienentschaedigungLohnart = GetListStundenlohnLohnart(AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsStundenlohnTyp.Ferienentschaedingung);
                        ListFeiertagsentschaedigungLohnart = GetListStundenlohnLohnart(AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsStundenlohnTyp.Feiertagsentschaedigung);
                        ListAnteil13MonatslohnLohnart = GetListStundenlohnLohnart(AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsStundenlohnTyp.AnteilMonatslohn13);
                        return;
                    }
                    else
                    {
                        // AusUren and every other positive ID end up with the same result: the
                        // pickers are hidden and nothing else changes.
                        if (_berechnungsMengeAnsatzSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp.AusUren)
                        {
                            VisibilityBerechnungsAnsatzMengeSubTypLA = false;
                            return;
                        }
                        else
                        {
                            VisibilityBerechnungsAnsatzMengeSubTypLA = false;
                            return;
                        }
                    }
                }
                else
                {
                    // Reached for null or a non-positive ID. Only the visibility flag changes.
                    VisibilityBerechnungsAnsatzMengeSubTypLA = false;
                }
            }
        }
        #endregion Berechnungsansatz, Menge, Subtyp

        #region Berechnungsansatz, Prozent, Subtyp
        /// <summary>
        /// Choice list for the Prozent sub-type. The guard compares references, so only a different
        /// list instance raises the notification. Loading choices does not set MDataChanged.
        /// </summary>
        public List<AOLOLohnartBerechnungsProzentSubTyp> ListBerechnungsProzentSubTyp
        {
            get
            {
                return _listBerechnungsProzentSubTyp;
            }
            set
            {
                if (_listBerechnungsProzentSubTyp == value) return;
                _listBerechnungsProzentSubTyp = value;
                OnPropertyChanged(ListBerechnungsProzentSubTypPropertyName);
            }
        }
        /// <summary>
        /// Selected Prozent sub-type. Lohnart shows the Wert field and clears Referenz. FixerWert
        /// shows the fixed-value field, sets Wert to 0 and clears LANr. Any other ID hides the
        /// whole border and clears Wert, LANr and Referenz. A null selection changes no flags, so
        /// whatever the previous choice showed stays visible.
        /// </summary>
        public AOLOLohnartBerechnungsProzentSubTyp? BerechnungsProzentSubTypSelectedItem
        {
            get { return _berechnungsProzentSubTypSelectedItem; }
            set
            {
                if (_berechnungsProzentSubTypSelectedItem == value) return;
                _berechnungsProzentSubTypSelectedItem = value;
                OnPropertyChanged(BerechnungsProzentSubTypSelectedItemPropertyName);
                MDataChanged = true;
                // Wert, LANr and Referenz are announced before branching, so bound fields re-read
                // them on every sub-type change, including in branches that do not assign them.
                OnPropertyChanged(BerechnungsProzentWertPropertyName);
                OnPropertyChanged(BerechnungsProzentLANrPropertyName);
                OnPropertyChanged(BerechnungsProzentReferenzPropertyName);
                if (_berechnungsProzentSubTypSelectedItem != null)
                {
                    // Lohnart mode keeps any existing Wert and LANr and drops only a Referenz left
                    // from another mode.
                    if (_berechnungsProzentSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.Lohnart)
                    {
                        VisibilityBerechnungsProzentSubTypBorder = true;
                        VisibilityBerechnungsProzentWert = true;
                        VisibilityBerechnungsProzentFixerWert = false;
                        BerechnungsProzentReferenz = null;
                    }
                    else
                    {
                        // FixerWert mode keeps Referenz but resets the Lohnart-based inputs: Wert
                        // becomes 0 and LANr becomes null.
                        if (_berechnungsProzentSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.FixerWert)
                        {
                            VisibilityBerechnungsProzentSubTypBorder = true;
                            VisibilityBerechnungsProzentWert = false;
                            BerechnungsProzentWert = 0;
                            BerechnungsProzentLANr = null;
                            VisibilityBerechnungsProzentFixerWert = true;
                        }
                        else
                        {
                            // Any other ID resets all three inputs, so no leftover value from
                            // Lohnart or FixerWert mode survives.
                            VisibilityBerechnungsProzentSubTypBorder = false;
                            VisibilityBerechnungsProzentFixerWert = false;
                            VisibilityBerechnungsProzentWert = false;
                            BerechnungsProzentWert = 0;
                            BerechnungsProzentLANr = null;
                            BerechnungsProzentReferenz = null;
                        }
                    }
                }
            }
        }
        #endregion Berechnungsansatz, Prozent, Subtyp

        #region Berechnungsansatz, Automatisch, Subtyp
        /// <summary>
        /// Choice list for the Automatisch sub-type. Only a different list instance raises the
        /// notification, and the record is not marked as changed.
        /// </summary>
        public List<AOLOLohnartBerechnungsAutomatischSubTyp> ListBerechnungsAutomatischSubTyp
        {
            get
            {
                return _listBerechnungsAutomatischSubTyp;
            }
            set
            {
                if (_listBerechnungsAutomatischSubTyp == value) return;
                _listBerechnungsAutomatischSubTyp = value;
                OnPropertyChanged(ListBerechnungsAutomatischSubTypPropertyName);
            }
        }

        /// <summary>
        /// Selected Automatisch sub-type, which drives most of the Enabled groups and Pflichtig
        /// flags. Stundenlohn and LGVerdienst enable groups and fill defaults. Nachzahlung and any
        /// other positive ID disable every group and null the related values. Null or a
        /// non-positive ID only hides and clears the Stundenlohn picker and leaves all other flags
        /// and values untouched.
        /// </summary>
        public AOLOLohnartBerechnungsAutomatischSubTyp? BerechnungsAutomatischSubTypSelectedItem
        {
            get { return _berechnungsAutomatischSubTypSelectedItem; }
            set
            {
                if (_berechnungsAutomatischSubTypSelectedItem == value) return;
                _berechnungsAutomatischSubTypSelectedItem = value;
                OnPropertyChanged(BerechnungsAutomatischSubTypSelectedItemPropertyName);
                MDataChanged = true;
                // An ID of zero or below counts as no selection and goes to the last branch.
                if ((_berechnungsAutomatischSubTypSelectedItem != null) && (_berechnungsAutomatischSubTypSelectedItem.ID > 0))
                {
                    // Stundenlohn: the Stundenlohn picker appears, and the Lohnbasen, 13th-month,
                    // Statistik and Lohnausweis groups become editable.
                    if (_berechnungsAutomatischSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.Stundenlohn)
                    {
                        VisibilityBerechnungsAutomatischStundenlohn = true;
                        EnabledGroupAuswirkungLohnbasen = true;
                        EnabledMonatslohn13Pflichtig = true;
                        EnabledGroupStatistik = true;
                        EnabledGroupLohnausweisZiffer = true;
                        // BruttoNetto, Auszahlungsrelevant and Periodizitaet are disabled for
                        // Stundenlohn, and their selections are cleared so no hidden value stays
                        // attached to the record.
                        EnabledGroupBruttoNetto = false;
                        EnabledGroupAuszahlungsRelevant = false;
                        EnabledGroupPeriodizitaet = false;
                        PeriodizitaetSelectedItem = null;
                        BruttoNettoLohnkomponenteSelectedItem = null;
                        AuszahlungsrelevantSelectedItem = null;
                        // Only Pflichtig flags that are still null get a default, so a user's
                        // earlier choice survives. For example, AHVALVPflichtig false stays false,
                        // while null becomes true. Monatslohn13Pflichtig defaults to false, not
                        // true.
                        if (AHVALVPflichtig == null) AHVALVPflichtig = true;
                        if (KTGPflichtig == null) KTGPflichtig = true;
                        if (UVGPflichtig == null) UVGPflichtig = true;
                        if (UVGZPflichtig == null) UVGZPflichtig = true;
                        if (BVGPflichtig == null) BVGPflichtig = true;
                        if (Monatslohn13Pflichtig == null) Monatslohn13Pflichtig = false;
                        //Bei Stundenlohn nach Standard
                        QSTPflichtig = null;
                        // Because the value passes through null first, the assignment of true
                        // always differs from the current value. An equality guard like those in
                        // this file therefore cannot skip it, even when it was already true.
                        QSTPflichtig = true;
                        // The QST text and type IDs are cleared unconditionally. The matching
                        // selected items are only assigned when they hold something, which avoids
                        // an extra set to null.
                        QSTDetail = string.Empty;
                        if (QSTDetailSelectedItem != null)
                        {
                            QSTDetailSelectedItem = null;
                        }
                        QSTSatzbestimmungTypID = null;
                        if (QSTSatzbestimmungTypSelectedItem != null)
                        {
                            QSTSatzbestimmungTypSelectedItem = null;
                        }
                        QSTAusscheidungAuslandtageTypID = null;
                        if (QSTAusscheidungAuslandtageTypSelectedItem != null)
                        {
                            QSTAusscheidungAuslandtageTypSelectedItem = null;
                        }
                    }
                    else
                    {
                        // Nachzahlung: every group is disabled, and the Stundenlohn picker and all
                        // Pflichtig, Statistik and Lohnausweis values are nulled. Unlike the
                        // Stundenlohn and LGVerdienst branches, this one does not touch QSTDetail,
                        // QSTSatzbestimmungTypID or QSTAusscheidungAuslandtageTypID.
                        if (_berechnungsAutomatischSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.Nachzahlung)
                        {
                            VisibilityBerechnungsAutomatischStundenlohn = false;
                            BerechnungsAutomatischStundenlohnSelectedItem = null;
                            EnabledGroupAuswirkungLohnbasen = false;
                            EnabledMonatslohn13Pflichtig = false;
                            EnabledGroupStatistik = false;
                            EnabledGroupLohnausweisZiffer = false;
                            EnabledGroupBruttoNetto = false;
                            EnabledGroupAuszahlungsRelevant = false;
                            EnabledGroupPeriodizitaet = false;
                            PeriodizitaetSelectedItem = null;
                            BruttoNettoLohnkomponenteSelectedItem = null;
                            AuszahlungsrelevantSelectedItem = null;
                            AHVALVPflichtig = null;
                            UVGPflichtig = null;
                            UVGZPflichtig = null;
                            KTGPflichtig = null;
                            BVGPflichtig = null;
                            // BVGPflichtigTypSelectedItem goes along with BVGPflichtig, so no
                            // sub-selection remains once the flag is null.
                            BVGPflichtigTypSelectedItem = null;
                            Monatslohn13Pflichtig = null;
                            QSTPflichtig = null;
                            QSTDetailSelectedItem = null;
                            StatistikJahrSelectedItem = null;
                            StatistikOktoberSelectedItem = null;
                            LohnausweisZifferSelectedItem = null;
                            // Ziffer 15 is switched off, its output type is cleared and all four
                            // language labels are emptied, so an inactive Ziffer 15 carries no
                            // text.
                            LohnAusweisZiffer15Aktiv = false;
                            LohnausweisZiffer15AusgabeArtSelectedItem = null;
                            LohnAusweisZiffer15BezDE = string.Empty;
                            LohnAusweisZiffer15BezFR = string.Empty;
                            LohnAusweisZiffer15BezIT = string.Empty;
                            LohnAusweisZiffer15BezEN = string.Empty;
                        }
                        else
                        {
                            // LGVerdienst: every group is enabled except the 13th-month one. Empty
                            // selections get defaults, and existing selections are kept.
                            if (_berechnungsAutomatischSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.LGVerdienst)
                            {
                                VisibilityBerechnungsAutomatischStundenlohn = false;
                                BerechnungsAutomatischStundenlohnSelectedItem = null;
                                EnabledGroupAuswirkungLohnbasen = true;
                                EnabledMonatslohn13Pflichtig = false;
                                EnabledGroupStatistik = true;
                                EnabledGroupLohnausweisZiffer = true;
                                EnabledGroupBruttoNetto = true;
                                EnabledGroupAuszahlungsRelevant = true;
                                EnabledGroupPeriodizitaet = true;
                                // A default is only applied when nothing is selected yet and the
                                // choice list is loaded. With no list loaded, the selection stays
                                // null. The entry is picked by matching its ID against the enum
                                // value.
                                if ((BruttoNettoLohnkomponenteSelectedItem is null) && (ListBruttoNettoLohnkomponente is not null))
                                {
                                    BruttoNettoLohnkomponenteSelectedItem = ListBruttoNettoLohnkomponente.Find((f) => { return f.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBruttoNettoLohnkomponente.BruttoLohnkomponenteErsatzOderNebeneinkunft; });
                                }
                                if ((AuszahlungsrelevantSelectedItem is null) && (ListAuszahlungsrelevant is not null))
                                {
                                    AuszahlungsrelevantSelectedItem = ListAuszahlungsrelevant.Find((f) => { return f.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartAuszahlungsrelevant.Ja; });
                                }
                                // Periodizitaet defaults to Monatlich, and all twelve month flags
                                // are cleared in the same step. When a Periodizitaet was already
                                // chosen, its month flags are left untouched.
                                if ((PeriodizitaetSelectedItem is null) && (ListPeriodizitaet is not null))
                                {
                                    PeriodizitaetSelectedItem = ListPeriodizitaet.Find((f) => { return f.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartPeriodizitaet.Monatlich; });  //Nach Standard monatlich
                                    PeriodizitaetJan = false;
                                    PeriodizitaetFeb = false;
                                    PeriodizitaetMar = false;
                                    PeriodizitaetApr = false;
                                    PeriodizitaetMai = false;
                                    PeriodizitaetJun = false;
                                    PeriodizitaetJul = false;
                                    PeriodizitaetAug = false;
                                    PeriodizitaetSep = false;
                                    PeriodizitaetOkt = false;
                                    PeriodizitaetNov = false;
                                    PeriodizitaetDez = false;
                                }
                                // Same fill-only-if-null rule as for Stundenlohn.
                                // Monatslohn13Pflichtig, however, is always nulled here, which
                                // matches the 13th-month checkbox being disabled at the start of
                                // this branch.
                                if (AHVALVPflichtig == null) AHVALVPflichtig = true;
                                if (KTGPflichtig == null) KTGPflichtig = true;
                                if (UVGPflichtig == null) UVGPflichtig = true;
                                if (UVGZPflichtig == null) UVGZPflichtig = true;
                                if (BVGPflichtig == null) BVGPflichtig = true;
                                Monatslohn13Pflichtig = null;
                                //Bei LGVerdienst nach Standard
                                QSTPflichtig = null;
                                // Same null-then-true step as for Stundenlohn, so QSTPflichtig
                                // always ends as a fresh change to true.
                                QSTPflichtig = true;
                                QSTDetail = string.Empty;
                                if (QSTDetailSelectedItem != null)
                                {
                                    QSTDetailSelectedItem = null;
                                }
                                QSTSatzbestimmungTypID = null;
                                if (QSTSatzbestimmungTypSelectedItem != null)
                                {
                                    QSTSatzbestimmungTypSelectedItem = null;
                                }
                                QSTAusscheidungAuslandtageTypID = null;
                                if (QSTAusscheidungAuslandtageTypSelectedItem != null)
                                {
                                    QSTAusscheidungAuslandtageTypSelectedItem = null;
                                }
                            }
                            else
                            {
                                // Any other positive ID resets the same set of fields as
                                // Nachzahlung, with BruttoNetto and Auszahlungsrelevant cleared
                                // last.
                                VisibilityBerechnungsAutomatischStundenlohn = false;
                                BerechnungsAutomatischStundenlohnSelectedItem = null;
                                EnabledGroupAuswirkungLohnbasen = false;
                                EnabledMonatslohn13Pflichtig = false;
                                EnabledGroupStatistik = false;
                                EnabledGroupLohnausweisZiffer = false;
                                EnabledGroupBruttoNetto = false;
                                EnabledGroupAuszahlungsRelevant = false;
                                EnabledGroupPeriodizitaet = false;
                                PeriodizitaetSelectedItem = null;
                                AHVALVPflichtig = null;
                                UVGPflichtig = null;
                                UVGZPflichtig = null;
                                KTGPflichtig = null;
                                BVGPflichtig = null;
                                BVGPflichtigTypSelectedItem = null;
                                QSTPflichtig = null;
                                QSTDetailSelectedItem = null;
                                Monatslohn13Pflichtig = null;
                                StatistikJahrSelectedItem = null;
                                StatistikOktoberSelectedItem = null;
                                LohnausweisZifferSelectedItem = null;
                                LohnAusweisZiffer15Aktiv = false;
                                LohnausweisZiffer15AusgabeArtSelectedItem = null;
                                LohnAusweisZiffer15BezDE = string.Empty;
                                LohnAusweisZiffer15BezFR = string.Empty;
                                LohnAusweisZiffer15BezIT = string.Empty;
                                LohnAusweisZiffer15BezEN = string.Empty;
                                BruttoNettoLohnkomponenteSelectedItem = null;
                                AuszahlungsrelevantSelectedItem = null;
                            }
                        }
                    }
                }
                else
                {
                    // Null or a non-positive ID: only the Stundenlohn picker is hidden and
                    // cleared. Enabled groups, Pflichtig flags and QST values stay as the previous
                    // sub-type left them.
                    VisibilityBerechnungsAutomatischStundenlohn = false;
                    BerechnungsAutomatischStundenlohnSelectedItem = null;
                }
                // The Stundenlohn selection is announced again after every branch. This holds even
                // where its own setter returned early because the selection was already null, so
                // the bound picker always re-reads it.
                OnPropertyChanged(BerechnungsAutomatischStundenlohnSelectedItemPropertyName);
            }
        }
        /// <summary>
        /// Choice list for the Stundenlohn picker that is shown only for the Automatisch
        /// Stundenlohn sub-type. Only a new instance notifies.
        /// </summary>
        public List<AOLOLohnartBerechnungsAutomatischStundenlohn> ListBerechnungsAutomatischStundenlohn
        {
            get
            {
                return _listBerechnungsAutomatischStundenlohn;
            }
            set
            {
                if (_listBerechnungsAutomatischStundenlohn == value) return;
                _listBerechnungsAutomatischStundenlohn = value;
                OnPropertyChanged(ListBerechnungsAutomatischStundenlohnPropertyName);
            }
        }

        /// <summary>
        /// Selected Stundenlohn entry. The Automatisch sub-type setter sets it to null on every
        /// non-Stundenlohn path. When that clears an existing value, this setter also sets
        /// MDataChanged.
        /// </summary>
        public AOLOLohnartBerechnungsAutomatischStundenlohn? BerechnungsAutomatischStundenlohnSelectedItem
        {
            get { return _berechnungsAutomatischStundenlohnSelectedItem; }
            set
            {
                if (_berechnungsAutomatischStundenlohnSelectedItem == value) return;
                _berechnungsAutomatischStundenlohnSelectedItem = value;
                OnPropertyChanged(BerechnungsAutomatischStundenlohnSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion Berechnungsansatz, Automatisch, Subtyp

        #region Berechnungsansatz, AutoGen, Subtyp
        /// <summary>
        /// Choice list for the AutoGen sub-type. Only a different instance raises the notification.
        /// </summary>
        public List<AOLOLohnartBerechnungsAutoGenSubTyp> ListBerechnungsAutoGenSubTyp
        {
            get
            {
                return _listBerechnungsAutoGenSubTyp;
            }
            set
            {
                if (_listBerechnungsAutoGenSubTyp == value) return;
                _listBerechnungsAutoGenSubTyp = value;
                OnPropertyChanged(ListBerechnungsAutoGenSubTypPropertyName);
            }
        }

        /// <summary>
        /// Selected AutoGen sub-type. The outcome depends on LohnartTypSelectedItem.
        /// AutomatikLohnart decides which base Lohnart lists are shown and then refills them.
        /// LohnartAusSpeziellenBasen loads the Basen sub-type list and hides the base lists. Any
        /// other Lohnart type changes no flags. Null or a non-positive ID hides everything and
        /// clears the QST detail and Basen sub-type selection.
        /// </summary>
        public AOLOLohnartBerechnungsAutoGenSubTyp? BerechnungsAutoGenSubTypSelectedItem
        {
            get { return _berechnungsAutoGenSubTypSelectedItem; }
            set
            {
                if (_berechnungsAutoGenSubTypSelectedItem == value) return;
                _berechnungsAutoGenSubTypSelectedItem = value;
                OnPropertyChanged(BerechnungsAutoGenSubTypSelectedItemPropertyName);
                // The QST detail and the six LANr properties are announced up front, so bound
                // fields refresh for the new mode before the branches change visibility.
                OnPropertyChanged(AutoGenQSTDetailPropertyName);
                OnPropertyChanged(BasisLANrPropertyName);
                OnPropertyChanged(LohnLANrPropertyName);
                OnPropertyChanged(NichtPflichtigLANrPropertyName);
                OnPropertyChanged(QSTSatzbestimmendesEinkommenLANrPropertyName);
                OnPropertyChanged(QSTSBLohnPeriodischLANrPropertyName);
                OnPropertyChanged(QSTSBLohnAperiodischLANrPropertyName);
                MDataChanged = true;
                if ((_berechnungsAutoGenSubTypSelectedItem != null) && (_berechnungsAutoGenSubTypSelectedItem.ID > 0))
                {
                    // LohnartTypSelectedItem is dereferenced without a null check here, so it must
                    // already be set when a positive AutoGen sub-type is assigned.
                    if (LohnartTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.AutomatikLohnart)
                    {
                        // This step sets the starting layout: Basis, Lohn and NichtPflichtig
                        // shown, the three QST lists hidden, and the Basen sub-type hidden and
                        // cleared. The independent if-blocks below then hide lists per sub-type.
                        // Each compares a distinct ID, so at most one of them applies.
                        VisibilityBerechnungsAutoGenSubTypBasenLA = true;
                        VisibilityListLohnartBasis = true;
                        VisibilityListLohnartLohn = true;
                        VisibilityListLohnartNichtPflichtig = true;
                        VisibilityListLohnartQSTSatzbestimmendesEinkommen = false;
                        VisibilityListLohnartQSTSBLohnPerodisch = false;
                        VisibilityListLohnartQSTSBLohnAperodisch = false;
                        VisibilityBerechnungsBasenSubTyp = false;
                        BerechnungsBasenSubTypSelectedItem = null;
                        // KTGAbzug keeps only the Lohn list visible.
                        if (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.KTGAbzug)
                        {
                            VisibilityListLohnartBasis = false;
                            VisibilityListLohnartNichtPflichtig = false;
                        }
                        // Ferien hides the whole base-list panel and every list inside it.
                        if (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.Ferien)
                        {
                            VisibilityBerechnungsAutoGenSubTypBasenLA = false;
                            VisibilityListLohnartBasis = false;
                            VisibilityListLohnartLohn = false;
                            VisibilityListLohnartNichtPflichtig = false;
                        }
                        // AHVALV, UVG, UVG Zusatz and BVG deductions keep Basis and Lohn and hide
                        // only NichtPflichtig.
                        if ((_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.AHVALVAbzug)
                            || (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.UVGAbzug)
                            || (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.UVGZusatzAbzug)
                            || (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGAbzug))
                        {
                            VisibilityListLohnartNichtPflichtig = false;
                        }
                        // QSTAbzug shows the QST detail picker. The Satzbestimmend list appears
                        // only when BerechnungsTyp is AutoGenVersicherungQST or FixerBetrag. With
                        // any other BerechnungsTyp or none, only Basis and Lohn stay visible.
                        if (_berechnungsAutoGenSubTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QSTAbzug)
                        {
                            VisibilityListLohnartNichtPflichtig = false;
                            if (BerechnungsTypSelectedItem != null)
                            {
                                if ((BerechnungsTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST)
                                    || (BerechnungsTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag))
                                {
                                    VisibilityListLohnartQSTSatzbestimmendesEinkommen = true;
                                    // From the calendar year in this check onward, the periodic
                                    // and aperiodic SB lists replace the Basis list. For an
                                    // earlier GLLOKalenderJahr, Basis is shown instead and both SB
                                    // lists stay hidden.
                                    if (AALGlobal.GLLOKalenderJahr >= 2021)
                                    {
                                        VisibilityListLohnartQSTSBLohnPerodisch = true;
                                        VisibilityListLohnartQSTSBLohnAperodisch = true;
                                        VisibilityListLohnartBasis = false;
                                    }
                                    else
                                    {
                                        VisibilityListLohnartQSTSBLohnPerodisch = false;
                                        VisibilityListLohnartQSTSBLohnAperodisch = false;
                                        VisibilityListLohnartBasis = true;
                                    }
                                }
                            }
                            VisibilityAutoGenQST = true;
                        }
                        else
                        {
                            // Every AutoGen sub-type other than QSTAbzug clears the QST detail
                            // text and selection, so a later QSTAbzug starts without a stale code.
                            VisibilityAutoGenQST = false;
                            AutoGenQSTDetail = string.Empty;
                            AutoGenQSTDetailSelectedItem = null;
                        }
                        // BasenLohnartenFuellen receives the BerechnungsTyp ID and the AutoGen
                        // sub-type ID. Without a BerechnungsTyp the call is skipped, and the base
                        // lists keep their previous contents.
                        if (BerechnungsTypSelectedItem != null)
                        {
                            BasenLohnartenFuellen(BerechnungsTypSelectedItem.ID, _berechnungsAutoGenSubTypSelectedItem.ID);
                        }
                    }
                    else
                    {
                        // For LohnartAusSpeziellenBasen, the Basen sub-type choices are loaded for
                        // the selected AutoGen sub-type ID, and every base Lohnart picker and the
                        // QST detail are hidden.
                        if (LohnartTypSelectedItem.ID == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.LohnartAusSpeziellenBasen)
                        {
                            ListBerechnungsBasenSubTyp = AOLOLohnartBerechnungsBasenSubTyp.GetListLohnartBerechungsBasenSubTyp(_berechnungsAutoGenSubTypSelectedItem.ID);
                            VisibilityBerechnungsAutoGenSubTypBasenLA = false;
                            VisibilityListLohnartBasis = false;
                            VisibilityListLohnartLohn = false;
                            VisibilityListLohnartNichtPflichtig = false;
                            VisibilityAutoGenQST = false;
                            AutoGenQSTDetail = string.Empty;
                            AutoGenQSTDetailSelectedItem = null;
                            // The Basen sub-type picker is shown for any sub-type except
                            // NichtDefiniert. Its current selection is only cleared in the
                            // NichtDefiniert case, so an earlier pick stays when the list is
                            // reloaded for another sub-type.
                            if (_berechnungsAutoGenSubTypSelectedItem.ID != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.NichtDefiniert)
                            {
                                VisibilityBerechnungsBasenSubTyp = true;
                            }
                            else
                            {
                                VisibilityBerechnungsBasenSubTyp = false;
                                BerechnungsBasenSubTypSelectedItem = null;
                            }
                        }
                    }
                }
                else
                {
                    // Null or a non-positive ID: every AutoGen-related picker is hidden, and the
                    // QST detail and Basen sub-type selection are cleared. The LANr values
                    // themselves are not reset.
                    VisibilityBerechnungsAutoGenSubTypBasenLA = false;
                    VisibilityListLohnartBasis = false;
                    VisibilityListLohnartLohn = false;
                    VisibilityListLohnartNichtPflichtig = false;
                    VisibilityAutoGenQST = false;
                    AutoGenQSTDetail = string.Empty;
                    AutoGenQSTDetailSelectedItem = null;
                    VisibilityBerechnungsBasenSubTyp = false;
                    BerechnungsBasenSubTypSelectedItem = null;
                }
            }
        }
        #endregion Berechnungsansatz, AutoGen, Subtyp

        #region AutoGenQSTDetail
        /// <summary>
        /// QST detail codes offered for the AutoGen QSTAbzug picker. Only a new list instance
        /// notifies.
        /// </summary>
        public List<AOLOQSTDetailCode> ListQStDetailAbzuege
        {
            get
            {
                return _listQStDetailAbzuege;
            }
            set
            {
                if (_listQStDetailAbzuege == value) return;
                _listQStDetailAbzuege = value;
                OnPropertyChanged(ListQStDetailAbzuegePropertyName);
            }
        }
        /// <summary>
        /// Free-text QST detail for the AutoGen case. It does not set MDataChanged. The AutoGen
        /// sub-type setter empties it whenever the sub-type is not QSTAbzug.
        /// </summary>
        public string AutoGenQSTDetail
        {
            get
            {
                return _autoGenQSTDetail;
            }
            set
            {
                if (_autoGenQSTDetail == value) return;
                _autoGenQSTDetail = value;
                OnPropertyChanged(AutoGenQSTDetailPropertyName);
            }
        }

        /// <summary>
        /// Selected QST detail code for the AutoGen case. Unlike the text property above, changing
        /// it marks the record as edited.
        /// </summary>
        public AOLOQSTDetailCode? AutoGenQSTDetailSelectedItem
        {
            get { return _autoGenQSTDetailSelectedItem; }
            set
            {
                if (_autoGenQSTDetailSelectedItem == value) return;
                _autoGenQSTDetailSelectedItem = value;
                OnPropertyChanged(AutoGenQSTDetailSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion AutoGenQSTDetail        

        #region QSTDetailSonstigeZulagen
        /// <summary>
        /// QST detail codes for the QSTDetailSonstigeAbzuege picker. Replacing the list only
        /// notifies.
        /// </summary>
        public List<AOLOQSTDetailCode> ListQStDetailSonstigeZulagen
        {
            get
            {
                return _listQStDetailSonstigeZulagen;
            }
            set
            {
                if (_listQStDetailSonstigeZulagen == value) return;
                _listQStDetailSonstigeZulagen = value;
                OnPropertyChanged(ListQStDetailSonstigeZulagenPropertyName);
            }
        }
        /// <summary>
        /// Free-text value next to the sonstige Abzuege code. Like AutoGenQSTDetail, it notifies
        /// without setting MDataChanged.
        /// </summary>
        public string QSTDetailSonstigeAbzuege
        {
            get
            {
                return _qSTDetailSonstigeAbzuege;
            }
            set
            {
                if (_qSTDetailSonstigeAbzuege == value) return;
                _qSTDetailSonstigeAbzuege = value;
                OnPropertyChanged(QSTDetailSonstigeAbzuegePropertyName);
            }
        }

        /// <summary>
        /// Selected sonstige Abzuege code. A change marks the record as edited.
        /// </summary>
        public AOLOQSTDetailCode? QSTDetailSonstigeAbzuegeSelectedItem
        {
            get { return _qSTDetailSonstigeAbzuegeSelectedItem; }
            set
            {
                if (_qSTDetailSonstigeAbzuegeSelectedItem == value) return;
                _qSTDetailSonstigeAbzuegeSelectedItem = value;
                OnPropertyChanged(QSTDetailSonstigeAbzuegeSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion QSTDetailSonstigeZulagen

        #region Lohnartenwahl
        /// <summary>
        /// Lohnart number used as Basis. Changing it sets MDataChanged, and the AutoGen sub-type
        /// setter re-announces it on every sub-type change.
        /// </summary>
        public int? BasisLANr
        {
            get
            {
                return _basisLANr;
            }
            set
            {
                if (_basisLANr == value) return;
                _basisLANr = value;
                OnPropertyChanged(BasisLANrPropertyName);
                MDataChanged = true;
            }
        }
        /// <summary>
        /// Choice collection for the Basis picker. Replacing the collection notifies here, while
        /// adding or removing items is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListBasisLohnart
        {
            get
            {
                return _listBasisLohnart;
            }
            set
            {
                if (_listBasisLohnart == value) return;
                _listBasisLohnart = value;
                OnPropertyChanged(ListBasisLohnartPropertyName);
            }
        }

        /// <summary>
        /// Selected Basis Lohnart. It only notifies and does not set MDataChanged, so the edit
        /// state follows BasisLANr rather than this selection.
        /// </summary>
        public AMAMOLOLohnart? BasisLohnartSelectedItem
        {
            get { return _basisLohnartSelectedItem; }
            set
            {
                if (_basisLohnartSelectedItem == value) return;
                _basisLohnartSelectedItem = value;
                OnPropertyChanged(BasisLohnartSelectedItemPropertyName);
            }
        }
        /// <summary>
        /// Lohnart number for the Lohn list. It is re-announced by the AutoGen setter and marks the
        /// record as edited when changed.
        /// </summary>
        public int? LohnLANr
        {
            get
            {
                return _lohnLANr;
            }
            set
            {
                if (_lohnLANr == value) return;
                _lohnLANr = value;
                OnPropertyChanged(LohnLANrPropertyName);
                MDataChanged = true;
            }
        }
        /// <summary>
        /// Choice collection for the Lohn picker. Only a new instance raises the notification here.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListLohnLohnart
        {
            get
            {
                return _listLohnLohnart;
            }
            set
            {
                if (_listLohnLohnart == value) return;
                _listLohnLohnart = value;
                OnPropertyChanged(ListLohnLohnartPropertyName);
            }
        }

        /// <summary>
        /// Selected Lohn Lohnart. Like the Basis selection, it notifies without setting
        /// MDataChanged.
        /// </summary>
        public AMAMOLOLohnart? LohnLohnartSelectedItem
        {
            get { return _lohnLohnartSelectedItem; }
            set
            {
                if (_lohnLohnartSelectedItem == value) return;
                _lohnLohnartSelectedItem = value;
                OnPropertyChanged(LohnLohnartSelectedItemPropertyName);
            }
        }
        /// <summary>
        /// Lohnart number for the NichtPflichtig list. It is hidden for KTG, Ferien, the four
        /// insurance deductions and QSTAbzug, but its value is kept while hidden.
        /// </summary>
        public int? NichtPflichtigLANr
        {
            get
            {
                return _nichtPflichtigLANr;
            }
            set
            {
                if (_nichtPflichtigLANr == value) return;
                _nichtPflichtigLANr = value;
                OnPropertyChanged(NichtPflichtigLANrPropertyName);
                MDataChanged = true;
            }
        }
        /// <summary>
        /// Choice collection for the NichtPflichtig picker. Only a new instance notifies.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListNichtPflichtigLohnart
        {
            get
            {
                return _listNichtPflichtigLohnart;
            }
            set
            {
                if (_listNichtPflichtigLohnart == value) return;
                _listNichtPflichtigLohnart = value;
                OnPropertyChanged(ListNichtPflichtigLohnartPropertyName);
            }
        }

        /// <summary>
        /// Selected NichtPflichtig Lohnart. Unlike the Basis and Lohn selections, changing it also
        /// sets MDataChanged.
        /// </summary>
        public AMAMOLOLohnart? NichtPflichtigLohnartSelectedItem
        {
            get { return _nichtPflichtigLohnartSelectedItem; }
            set
            {
                if (_nichtPflichtigLohnartSelectedItem == value) return;
                _nichtPflichtigLohnartSelectedItem = value;
                OnPropertyChanged(NichtPflichtigLohnartSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        /// <summary>
        /// Lohnart number for the periodic SB list. That list is shown only for QSTAbzug from the
        /// threshold calendar year onward. A change marks the record as edited.
        /// </summary>
        public int? QSTSBLohnPeriodischLANr
        {
            get
            {
                return _qstSBLohnPeriodischLANr;
            }
            set
            {
                if (_qstSBLohnPeriodischLANr == value) return;
                _qstSBLohnPeriodischLANr = value;
                OnPropertyChanged(QSTSBLohnPeriodischLANrPropertyName);
                MDataChanged = true;
            }
        }
        /// <summary>
        /// Choice collection for the periodic SB picker. Only a new instance notifies.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListQSTSBLohnPeriodischLohnart
        {
            get
            {
                return _listQSTSBLohnPeriodischLohnart;
            }
            set
            {
                if (_listQSTSBLohnPeriodischLohnart == value) return;
                _listQSTSBLohnPeriodischLohnart = value;
                OnPropertyChanged(ListQSTSBLohnPeriodischLohnartPropertyName);
            }
        }

        /// <summary>
        /// Selected periodic SB Lohnart. It notifies only and leaves MDataChanged as it is, the
        /// same as the Basis and Lohn selections.
        /// </summary>
        public AMAMOLOLohnart? QSTSBLohnPeriodischLohnartSelectedItem
        {
            get { return _qstSBLohnPeriodischLohnartSelectedItem; }
            set
            {
                if (_qstSBLohnPeriodischLohnartSelectedItem == value) return;
                _qstSBLohnPeriodischLohnartSelectedItem = value;
                OnPropertyChanged(QSTSBLohnPeriodischLohnartSelectedItemPropertyName);
            }
        }
        #endregion Lohnartenwahl

    }
}
