/*
 * Loads and prepares the lists the payout screen binds to: payment orders in status Bereit with
 * their salary and advance payouts, pending cash payouts, and all payment orders for the completed
 * view. It also opens the bank-transfer dialog for one order. Each loader clears the current
 * selection and binds an empty collection first, converts the database entities through
 * GetAuszahlungenNachbearbeiten or GetAuszahlungenVorschussNachbearbeiten, sorts the rows, and
 * then assigns a new ObservableCollection. The shared NurAnzeigen flag hides the return buttons,
 * and the mandant's standard sort in AALGlobal.GLMandantLohn decides whether ties are broken by
 * name or by personnel number. All methods except GetAuszahlungenZahlungsauftrag catch exceptions
 * and only log them.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View Model der Lohnauszahlung
    /// </summary>
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Holt alle Zahlungsaufträge mit dem Status Bereit
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        private void GetAuszahlungenZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Resetting first means a failed or empty load leaves an empty grid instead of stale
            // orders, because the filled list is only assigned at the end.
            AktuellerZahlungsauftrag = null;
            ListZahlungsauftrag = new ObservableCollection<AALStrukZahlungsauftrag>();

            List<AALStrukZahlungsauftrag> lStruktur = new List<AALStrukZahlungsauftrag>();

            // Only orders in status Bereit are requested, and the result is put into a new local
            // list.
            List<AMAMOLOZahlungsAuftrag> lListZahlungsauftraege = new List<AMAMOLOZahlungsAuftrag>(AMADBLOZahlungsAuftrag.SelectAllInklusivAuszahlungsDetails(pContextMandantLohn, AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit));
            if ((lListZahlungsauftraege != null) && (lListZahlungsauftraege.Count > 0))
            {
                foreach (AMAMOLOZahlungsAuftrag lZA in lListZahlungsauftraege)
                {
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> lAuszahlungen = null;
                    List<AMAMOLOMitarbeiterVorschuss> lVorschuesse = null;

                    // Missing counts or totals on the order fall back to 0, so an order without
                    // computed figures shows 0 payments and an amount of 0.
                    AALStrukZahlungsauftrag lStrukZA = new AALStrukZahlungsauftrag
                    {
                        AuftragBezeichnung = lZA.AMAZABezeichnung,
                        AnzahlZahlungen = lZA.AMAZAAnzahlZahlungen ?? 0,
                        TotalBetragFW = lZA.AMAZATotalBetragFW ?? 0
                    };

                    //Status
                    if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit)
                    {
                        // Status text comes from the resource file. Uebermittelt and Stoniert are
                        // mapped as well, and any other status value leaves Status unassigned
                        // here.
                        lStrukZA.Status = AOResource.TXT_Bereit;
                    }
                    else if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Uebermittelt)
                    {
                        lStrukZA.Status = AOResource.TXT_Uebermittelt;
                    }
                    else if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Stoniert)
                    {
                        lStrukZA.Status = AOResource.TXT_Stoniert;
                    }

                    // The entity is kept on the display struct. StartZahlungsauftragUeberweisen
                    // later hands it to the dialog as StartZahlungsAuftrag.
                    lStrukZA.ZahlungsAuftrag = lZA;
                    lStrukZA.ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>();

                    // If the query did not bring the order's payouts along, they are fetched by
                    // the order ID. Otherwise the already loaded list is copied.
                    if (lZA.ListLohndatenMitarbeiterAuszahlung == null)
                    {
                        lAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, lZA.AMAZAZahlungsAuftragID));
                    }
                    else
                    {
                        lAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(lZA.ListLohndatenMitarbeiterAuszahlung);
                    }
                    if (lAuszahlungen != null)
                    {
                        // Salary payouts become display rows of kind Gehalt and are appended to
                        // the order's list.
                        List<AALStrukAuszahlung> lStrukAuszahlung = GetAuszahlungenNachbearbeiten(pContextMandantLohn, lAuszahlungen, AALStrukAuszahlung.AALEnumAuszahlungsArt.Gehalt);
                        foreach (AALStrukAuszahlung lAuszahlung in lStrukAuszahlung)
                        {
                            lStrukZA.ListAuszahlung.Add(lAuszahlung);
                        }
                    }
                    // Advances use the same load-or-reuse pattern and are also converted with kind
                    // Gehalt. They are appended after the salary rows, so both kinds share one
                    // list before sorting.
                    if (lZA.ListMitarbeiterVorschuss == null)
                    {
                        lVorschuesse = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, lZA.AMAZAZahlungsAuftragID));
                    }
                    else
                    {
                        lVorschuesse = new List<AMAMOLOMitarbeiterVorschuss>(lZA.ListMitarbeiterVorschuss);
                    }
                    if (lVorschuesse != null)
                    {
                        List<AALStrukAuszahlung> lStrukAuszahlungVorschuss = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, lVorschuesse, AALStrukAuszahlung.AALEnumAuszahlungsArt.Gehalt);
                        foreach (AALStrukAuszahlung lAuszahlung in lStrukAuszahlungVorschuss)
                        {
                            lStrukZA.ListAuszahlung.Add(lAuszahlung);
                        }
                    }

                    //WährungCode sortiert aufbauen
                    if ((lStrukZA != null) && (lStrukZA.ListAuszahlung != null) && (lStrukZA.ListAuszahlung.Count > 0))
                    {
                        // Default order is currency sort key, then payout date, then employee
                        // name, then personnel number. Example: two rows with the same currency
                        // and date, named B (number 1) and A (number 2), come out as A, then B.
                        lStrukZA.ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>(lStrukZA.ListAuszahlung
                             .OrderBy(o => o.WrgISOCodeSort)
                             .ThenBy(o => o.AuszahlungsDatum)
                             .ThenBy(o => o.MitarbeiterName)
                             .ThenBy(o => o.Personalnummer));

                        if (AALGlobal.GLMandantLohn != null)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                            {
                                //Auszahlungsdatum und Mitarbeiter
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                {
                                    // When the mandant's standard sort is PersonalNr, name and
                                    // personnel number swap places, so the example above becomes B
                                    // (1), then A (2). If GLMandantLohn or its setting is null,
                                    // the default order stays.
                                    lStrukZA.ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>(lStrukZA.ListAuszahlung
                                   .OrderBy(o => o.WrgISOCodeSort)
                                   .ThenBy(o => o.AuszahlungsDatum)
                                   .ThenBy(o => o.Personalnummer)
                                   .ThenBy(o => o.MitarbeiterName));
                                }
                            }
                        }
                    }

                    if (lStrukZA.ListAuszahlung != null)
                    {
                        // In display-only mode each row's return button is set to Hidden, which
                        // keeps its layout space in WPF. Otherwise the button is made visible.
                        foreach (AALStrukAuszahlung lAuszahlung in lStrukZA.ListAuszahlung)
                        {
                            if (NurAnzeigen == true)
                            {
                                lAuszahlung.VisibilityKnopfZurueck = Visibility.Hidden;
                            }
                            else
                            {
                                lAuszahlung.VisibilityKnopfZurueck = Visibility.Visible;
                            }
                        }
                    }
                    lStruktur.Add(lStrukZA);
                }
                // The bound collection is replaced only when at least one order was found.
                // Otherwise the empty collection from the start stays bound.
                ListZahlungsauftrag = new ObservableCollection<AALStrukZahlungsauftrag>(lStruktur);
            }
        }
        /// <summary>
        /// Zahlungsauftrag in die Bank senden
        /// </summary>
        /// <param name="pStrukZahlungsauftrag"></param>
        private void StartZahlungsauftragUeberweisen(AALStrukZahlungsauftrag pStrukZahlungsauftrag)
        {
            // The main module is dimmed with the global opacity value before the dialog opens. The
            // finally block always sends 100, so the dimming is undone even when the dialog
            // throws.
            try
            {
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIZahlungsauftragUeberweisenView lWiZAUView = new WIZahlungsauftragUeberweisenView();
                WIZahlungsauftragUeberweisenViewModel lVMZAUView = null;
                
                // The view model the view created itself is reused only if its runtime type
                // matches exactly. Otherwise a fresh one is created and attached as DataContext.
                if ((lWiZAUView.DataContext != null) && (lWiZAUView.DataContext.GetType() == typeof(WIZahlungsauftragUeberweisenViewModel)))
                {
                    lVMZAUView = (WIZahlungsauftragUeberweisenViewModel)lWiZAUView.DataContext;
                }
                else
                {
                    lVMZAUView = new WIZahlungsauftragUeberweisenViewModel();
                    lWiZAUView.DataContext = lVMZAUView;
                }

                // With no struct, the dialog starts with null as its order.
                if (pStrukZahlungsauftrag != null)
                {
                    lVMZAUView.StartZahlungsAuftrag = pStrukZahlungsauftrag.ZahlungsAuftrag;
                }
                else
                {
                    lVMZAUView.StartZahlungsAuftrag = null;
                }
                
                // With the main window as owner, the modal dialog centres on it. The view model
                // gets the window itself through StartOwnerWindow.
                lWiZAUView.Owner = Application.Current.MainWindow;
                lWiZAUView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lVMZAUView.StartOwnerWindow = lWiZAUView;

                // The cursor is reset before ShowDialog, which blocks until the dialog closes.
                AALGlobal.SetMouseCursorToNull();
                lWiZAUView.ShowDialog();

                // DialogResult is nullable. Only an explicit true counts as success, while null or
                // false both store false for the caller to read after this returns.
                if (lWiZAUView.DialogResult == true)
                {
                    this.MZahlungsAuftragUeberweisenDialogResult = true;
                }
                else
                {
                    this.MZahlungsAuftragUeberweisenDialogResult = false;
                }

                if (lWiZAUView != null)
                {
                    // The view is cleaned up after closing, and both local references are dropped.
                    lWiZAUView.AOCleanup();
                }
                lVMZAUView = null;
                lWiZAUView = null;

            }
            catch (Exception lE)
            {
                // The innermost exception is logged and swallowed. If the failure happens before
                // the dialog result is read, MZahlungsAuftragUeberweisenDialogResult keeps its
                // previous value.
                AALGlobalLog.Write(TraceLevel.Error, lE.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Zeigt den Reiter der pendenten Barauszahlungen nur an, wenn ein Barkonto existiert
        /// </summary>
        private void ShowReiterPendenteBarzahlungen()
        {
            try
            {
                // The tab starts visible and is hidden only when the check finds no cash account.
                // If the check throws, the tab stays visible.
                VisibilityPendenteBarauszahlungen = Visibility.Visible;
                int lAnzahlKonto = 0;
                // This method opens and disposes its own context from the global connection
                // string, so it needs no context from the caller.
                using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                    lAnzahlKonto = AMADBLOFinanzInstitutKonto.CheckExistBar(lContextMandantLohn);
                }
                if (lAnzahlKonto == 0)
                {
                    VisibilityPendenteBarauszahlungen = Visibility.Hidden;
                }
            }
            catch (Exception lE)
            {
                AALGlobalLog.Write(TraceLevel.Error, lE.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// Holt alle pendente Barauszahlungen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        private void GetAuszahlungenPendentBar(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                // Same reset pattern as the ready orders. Because the catch swallows errors, a
                // failed load leaves the empty collection bound.
                AktuelleAuszahlungPendentBar = null;
                ListAuszahlungPendentBar = new ObservableCollection<AALStrukAuszahlung>();

                List<AALStrukAuszahlung> lStruktur = new List<AALStrukAuszahlung>();

                // Salary payouts with status Pendent are loaded into a new list.
                List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>((AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Pendent)));
                if ((lListAuszahlungen != null) && (lListAuszahlungen.Count > 0))
                {
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListAuszahlungenFiltered = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lAZ in lListAuszahlungen)
                    {
                        // Filter rule: a payout without an AuszahlungsID is kept. One with an ID
                        // is kept only when its employee payout record exists and has type NurBar.
                        // Example: ID 5 with type NurBar is shown, ID 5 with any other type is
                        // hidden, and a null ID is shown.
                        bool lNichtAnzeigen = false;

                        if (lAZ.AMAMAAuszahlungsID != null)
                        {
                            AMAMOLOMitarbeiterAuszahlung lMA = null;
                            if (lAZ.MitarbeiterAuszahlung == null)
                            {
                                // The lookup key is employee ID plus payout ID. The ?? 0 only
                                // satisfies the non-nullable key, since this branch runs only when
                                // the ID is set.
                                lMA = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung { AMAMIMitarbeiterID = lAZ.AMAMIMitarbeiterID, AMAMAAuszahlungsID = lAZ.AMAMAAuszahlungsID ?? 0 });
                            }
                            else
                            {
                                lMA = lAZ.MitarbeiterAuszahlung;
                            }
                            if (lMA != null)
                            {
                                //PRFILO-10591 - Mitarbeiter Auszahlung / Lohndaten MA Auszahlung - bei nur bar in den Pendenten
                                if (lMA.AMAMAAuszahlungsTyp != (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.NurBar)
                                {
                                    lNichtAnzeigen = true;
                                }
                            }
                            else
                            {
                                lNichtAnzeigen = true;
                            }
                        }

                        if (!lNichtAnzeigen)
                        {
                            lListAuszahlungenFiltered.Add(lAZ);
                        }
                    }

                    // The filtered payouts are converted even when the filter removed all of them,
                    // and any resulting rows are collected.
                    List<AALStrukAuszahlung> lStrukAuszahlung = GetAuszahlungenNachbearbeiten(pContextMandantLohn, lListAuszahlungenFiltered, AALStrukAuszahlung.AALEnumAuszahlungsArt.Gehalt);
                    if ((lStrukAuszahlung != null) && (lStrukAuszahlung.Count > 0))
                    {
                        foreach (AALStrukAuszahlung lAuszahlung in lStrukAuszahlung)
                        {
                            lStruktur.Add(lAuszahlung);
                        }
                    }
                }

                // Pending advances are loaded whether or not salary payouts were found, using the
                // same Pendent status.
                List<AMAMOLOMitarbeiterVorschuss> lListAuszahlungenVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Pendent));
                if (lListAuszahlungenVorschuss != null)
                {
                    List<AMAMOLOMitarbeiterVorschuss> lListAuszahlungenVorschussFiltered = new List<AMAMOLOMitarbeiterVorschuss>();
                    foreach (AMAMOLOMitarbeiterVorschuss lAV in lListAuszahlungenVorschuss)
                    {
                        bool lNichtAnzeigen = false;

                        // Advances whose AMAFIKID is null are dropped, and all others are kept.
                        if (lAV.AMAFIKID == null)
                        {
                            lNichtAnzeigen = true;
                        }

                        if (!lNichtAnzeigen)
                        {
                            lListAuszahlungenVorschussFiltered.Add(lAV);
                        }
                    }

                    List<AALStrukAuszahlung> lStrukAuszahlungVorschuss = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, lListAuszahlungenVorschussFiltered, AALStrukAuszahlung.AALEnumAuszahlungsArt.Gehalt);
                    if ((lStrukAuszahlungVorschuss != null) && (lStrukAuszahlungVorschuss.Count > 0))
                    {
                        foreach (AALStrukAuszahlung lAuszahlung in lStrukAuszahlungVorschuss)
                        {
                            lStruktur.Add(lAuszahlung);
                        }
                    }
                }

                if ((lStruktur != null) && (lStruktur.Count > 0))
                {
                    // Pending rows sort by payout date, then name. With the PersonalNr setting
                    // they sort by date, then personnel number. Unlike the ready orders, there is
                    // no currency key here.
                    lStruktur = lStruktur
                                .OrderBy(o => o.AuszahlungsDatum)
                                .ThenBy(o => o.MitarbeiterName)
                                .ToList();
                    if (AALGlobal.GLMandantLohn != null)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                        {
                            //Auszahlungsdatum und Mitarbeiter
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                            {
                                lStruktur = lStruktur
                                            .OrderBy(o => o.AuszahlungsDatum)
                                            .ThenBy(o => o.Personalnummer)
                                            .ToList();
                            }
                        }
                    }
                }

                // The collection is assigned even when empty. The multi-selection is cleared
                // because it would otherwise point at rows from the previous load.
                ListAuszahlungPendentBar = new ObservableCollection<AALStrukAuszahlung>(lStruktur);
                ListAuszahlungPendentBarMultiSelected.Clear();
            }
            catch (Exception lE)
            {
                AALGlobalLog.Write(TraceLevel.Error, lE.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// Loads payment orders of every status for the completed view, newest first, and decides
        /// for each order whether its status-return button may be shown.
        /// </summary>
        private void GetErledigteZahlungsauftraege(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                AktuellerErledigterZahlungsauftrag = null;
                ListErledigteZahlungsauftraege = new ObservableCollection<AALStrukZahlungsauftrag>();

                List<AALStrukZahlungsauftrag> lStruktur = new List<AALStrukZahlungsauftrag>();
                
                // No status filter is passed here. The list is then reordered by creation date,
                // newest first.
                List<AMAMOLOZahlungsAuftrag> lListZahlungsauftraege = new List<AMAMOLOZahlungsAuftrag>(AMADBLOZahlungsAuftrag.SelectAllInklusivAuszahlungsDetails(pContextMandantLohn));
                lListZahlungsauftraege = new List<AMAMOLOZahlungsAuftrag>(lListZahlungsauftraege.OrderByDescending(o => o.AMAZAErstellungsDatum));
                if ((lListZahlungsauftraege != null) && (lListZahlungsauftraege.Count > 0))
                {
                    foreach (AMAMOLOZahlungsAuftrag lZA in lListZahlungsauftraege)
                    {
                        bool lOkFuerAnzeige = true;
                        // Null counts and totals again fall back to 0.
                        AALStrukZahlungsauftrag lStrukZA = new AALStrukZahlungsauftrag
                        {
                            AuftragBezeichnung = lZA.AMAZABezeichnung,
                            AnzahlZahlungen = lZA.AMAZAAnzahlZahlungen ?? 0,
                            TotalBetragFW = lZA.AMAZATotalBetragFW ?? 0,
                            
                        };

                        //Status
                        if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit)
                        {
                            // Unlike the ready list, Verbucht is also mapped to a text. Other
                            // values leave Status unassigned.
                            lStrukZA.Status = AOResource.TXT_Bereit;
                        }
                        else if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Uebermittelt)
                        {
                            lStrukZA.Status = AOResource.TXT_Uebermittelt;
                        }
                        else if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Verbucht)
                        {
                            lStrukZA.Status = AOResource.TXT_Verbucht;
                        }
                        else if (lZA.AMAZAStatus == (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Stoniert)
                        {
                            lStrukZA.Status = AOResource.TXT_Stoniert;
                        }

                        // The entity is kept so a later action on the row can reach the underlying
                        // order.
                        lStrukZA.ZahlungsAuftrag = lZA;

                        //Kann nur Zurückgebucht werden wenn es keine bereiten Auszahlungen mehr hat.
                        if (AMADBLOLohndatenMitarbeiterAuszahlung.Count(pContextMandantLohn, lZA.AMAZAZahlungsAuftragID, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Bereit) > 0)
                        {
                            // An order cannot be returned while any of its salary payouts or
                            // advances is still Bereit. The advance count is only queried when the
                            // payout count was zero. Example: 0 payouts and 2 advances in Bereit
                            // still block the order.
                            lOkFuerAnzeige = false;
                        }
                        if ((lOkFuerAnzeige) && (AMADBLOMitarbeiterVorschuss.Count(pContextMandantLohn, lZA.AMAZAZahlungsAuftragID, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Bereit) > 0))
                        {
                            lOkFuerAnzeige = false;
                        }
                        
                        if (!(lOkFuerAnzeige))
                        {
                            // Blocked orders always hide the return button. Unblocked orders hide
                            // it only in display-only mode and otherwise keep the struct's own
                            // default.
                            lStrukZA.VisibilityKnopfStatusZurueck = Visibility.Hidden;
                            lStrukZA.VisibilityTextNachricht = Visibility.Visible;
                            lStrukZA.VisibilityTextNachricht = Visibility.Hidden;
                        }
                        else if (NurAnzeigen == true)
                        {
                            lStrukZA.VisibilityKnopfStatusZurueck = Visibility.Hidden;
                        }
                        
                        // Every loaded order is added, blocked or not. Blocking only affects the
                        // button.
                        lStruktur.Add(lStrukZA);
                    }
                    // The bound collection is replaced only when at least one order exists.
                    // Otherwise the empty collection from the reset stays.
                    ListErledigteZahlungsauftraege = new ObservableCollection<AALStrukZahlungsauftrag>(lStruktur);
                }
            }
            catch (Exception lE)
            {
                // Errors from any of the count queries end the whole load. They are logged and
                // swallowed, leaving the empty collection bound.
                AALGlobalLog.Write(TraceLevel.Error, lE.GetBaseException().ToString());
            }
        }
    }
}
