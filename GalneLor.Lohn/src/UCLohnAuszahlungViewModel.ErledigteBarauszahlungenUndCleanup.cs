/*
 * Loads completed cash payouts and completed advances for the payout view model, and resets the
 * model's state on cleanup. GetErledigteAuszahlungenBar reads completed employee payout records
 * and completed advances for the given mandant context and keeps only the cash-relevant ones. It
 * turns them into AALStrukAuszahlung rows through the shared post-processing helpers, sorts them,
 * and publishes them with the tab's visibility. AOCleanup sets the reload flags back so the next
 * load reads fresh data, drops the loaded lists and detaches this instance from messaging.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using System;
using GalneLor.Utilities;
using System.Collections.ObjectModel;
using GalneLor.Model;
using System.Windows;
using System.Diagnostics;
using DevExpress.XtraReports.UI;
using DevExpress.Data;
using DevExpress.Xpf.Dialogs;
using DevExpress.XtraReports.Parameters;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using System.Windows.Markup;
using System.Security;

namespace GalneLor.Lohn {
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup {

        #region Enums

        public enum AMAMOEnumAufrufFunktion {

            NichtDefiniert,
            AuszahlungenOhneZahlweg,
            AuszahlungenPendent,
            AuszahlungenPendentBar

        }

        #endregion Enums

        #region Konstruktor

        /// <summary>
        /// Results go only to properties, not a return value. Because the selection and list are
        /// cleared first, a failure further down leaves an empty list with no selection rather than
        /// stale rows.
        /// </summary>
        private void GetErledigteAuszahlungenBar(AOMandantLohnContextCore pContextMandantLohn, bool pInklTestReiterAnzeigen = false) {
            try {
                AktuelleErledigteBarauszahlung = null;
                ListErledigteBarauszahlungen = new ObservableCollection<AALStrukAuszahlung>();
                List<AALStrukAuszahlung> lListGesamt = new List<AALStrukAuszahlung>();

                List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListEA = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt));

                List<AMAMOLOMitarbeiterVorschuss> lListVorschuss;

                if (lListEA != null && lListEA.Count > 0) {
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListEABar = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                    // A record is kept when it has no AuszahlungsID, or when its linked payout has
                    // type Bar. It is skipped when that payout has another type or cannot be
                    // found.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung CEA in lListEA) {
                        bool lIstOk = false;
                        if (CEA.AMAMAAuszahlungsID != null) {
                            AMAMOLOMitarbeiterAuszahlung lAuszahlung = null;

                            // Uses the already attached MitarbeiterAuszahlung when present,
                            // otherwise looks it up by employee ID and payout ID. The int cast
                            // relies on the AuszahlungsID null check above.
                            if (CEA.MitarbeiterAuszahlung == null) {
                                lAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = CEA.AMAMIMitarbeiterID, AMAMAAuszahlungsID = (int)CEA.AMAMAAuszahlungsID });
                            }
                            else {
                                lAuszahlung = CEA.MitarbeiterAuszahlung;
                            }

                            if (lAuszahlung != null) {
                                if (lAuszahlung.AMAMAAuszahlungsTyp != (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar) {
                                    lIstOk = true;
                                }
                            }
                            else {
                                lIstOk = true;
                            }
                        }

                        if (!lIstOk) {
                            lListEABar.Add(CEA);
                        }
                    }

                    // Both payout records and advances are converted with the Extern payout kind.
                    List<AALStrukAuszahlung> lListEAStrukBar = GetAuszahlungenNachbearbeiten(pContextMandantLohn, lListEABar, AALStrukAuszahlung.AALEnumAuszahlungsArt.Extern);

                    if (lListEAStrukBar != null && lListEAStrukBar.Count > 0) {
                        foreach (AALStrukAuszahlung CStruk in lListEAStrukBar) {
                            // Only rows whose status is still Erledigt after post-processing get
                            // the back button shown; the others are listed without it.
                            if (CStruk.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt) {
                                CStruk.VisibilityKnopfZurueck = Visibility.Visible;
                            }

                            lListGesamt.Add(CStruk);
                        }
                    }
                }

                lListVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt));
                if (lListVorschuss != null) {
                    List<AMAMOLOMitarbeiterVorschuss> lListVorschussBar = new List<AMAMOLOMitarbeiterVorschuss>();
                    foreach (AMAMOLOMitarbeiterVorschuss CVorschuss in lListVorschuss) {
                        bool lIstOk = false;

                        // An advance is kept only when AMAFIKID is set; advances with null
                        // AMAFIKID are dropped.
                        if (CVorschuss.AMAFIKID == null) {
                            lIstOk = true;
                        }

                        if (!lIstOk) {
                            lListVorschussBar.Add(CVorschuss);
                        }
                    }
                    List<AALStrukAuszahlung> lListVorschussStrukBar = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, lListVorschussBar, AALStrukAuszahlung.AALEnumAuszahlungsArt.Extern);

                    if (lListVorschussStrukBar != null && lListVorschussStrukBar.Count > 0) {
                        foreach (AALStrukAuszahlung CStruk in lListVorschussStrukBar) {
                            if (CStruk.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt) {
                                CStruk.VisibilityKnopfZurueck = Visibility.Visible;
                            }

                            lListGesamt.Add(CStruk);
                        }
                    }
                }

                if (lListGesamt != null && lListGesamt.Count > 0) {
                    // Sorts newest payout date first, with ties ordered by employee name.
                    lListGesamt = new List<AALStrukAuszahlung>(lListGesamt.OrderByDescending(o => o.AuszahlungsDatum).ThenBy(o => o.MitarbeiterName));
                    //Falscher Ordnungsbegriff - neu sortieren wenn für Mitarbeiter nach PersNr
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != 0) {
                        // When the mandant's standard sort is PersonalNr, the list is re-sorted so
                        // that ties on the same date are ordered by personnel number instead. A
                        // null or zero setting keeps the name order. Example: two rows on the same
                        // date, A with number 2 and B with number 1, give A, B by name but B, A by
                        // number.
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr) {
                            lListGesamt = new List<AALStrukAuszahlung>(lListGesamt.OrderByDescending(o => o.AuszahlungsDatum).ThenBy(o => o.Personalnummer));
                        }
                    }
                }
                ListErledigteBarauszahlungen = new ObservableCollection<AALStrukAuszahlung>(lListGesamt);
                // The tab is shown by default. It is hidden only when the caller asks for that
                // behaviour and nothing was found.
                VisibilityErledigteBarauszahlungen = Visibility.Visible;
                if (pInklTestReiterAnzeigen) {
                    if (ListErledigteBarauszahlungen == null || ListErledigteBarauszahlungen.Count == 0) {
                        VisibilityErledigteBarauszahlungen = Visibility.Collapsed;
                    }
                }

            }
            catch (Exception ex) {
                // Logs only the innermost exception and does not rethrow, so callers cannot tell a
                // failure from an empty result.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        #region Cleanup

        public void AOCleanup() {
            // Setting these flags makes the tabs read their data again on the next load instead of
            // reusing what was held before cleanup.
            MErstesMal = true;
            SelectedIndex = null;
            MAuszahlungenOhneZahlwegDatenNeuLesen = true;

            MAuszahlungenPendentDatenNeuLesen = true;

            MAuszahlungenZahlungsauftragDatenNeuLesen = true;

            MAuszahlungenPendentBarDatenNeuLesen = true;

            MErledigteDatenNeuLesen = true;

            // Dialog results are reset so an earlier confirmation does not carry over into the
            // next session.
            MZahlwegAnpassenDialogResult = false;
            MZahlungsAuftragDialogResult = false;
            MZahlungsAuftragUeberweisenDialogResult = false;

            ListAuszahlungOhneZahlweg = null;
            ListAuszahlungPendent = null;
            ListZahlungsauftrag = null;
            ListAuszahlungPendentBar = null;
            ListErledigteZahlungsauftraege = null;
            ListEAOhneZahlungsauftrag = null;
            ListAuszahlungOhneZahlweg = null;
            ListErledigteBarauszahlungen = null;
            // Removes the specific message registrations made on the default messenger.
            // UnregisterAll then clears everything this recipient registered on its own Messenger,
            // which is not necessarily the default one.
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOFinanzinstitutKontoViewModel>(this);
            this.Messenger.UnregisterAll(this);
            // OnDeactivated is the ObservableRecipient hook run when the recipient is deactivated.
            // Calling it last lets any override run after the lists and registrations are gone.
            this.OnDeactivated();
        }

        #endregion Cleanup
        #endregion Konstruktor
    }
}
