/*
 * Grid event handlers and read/delete helpers for one employee's payroll data in a single payroll
 * run. Editing a cell triggers a full recalculation: child-detail family allowance rows are set to
 * the sum of their detail lines, and the selected row's amount is recomputed. The expanded grid
 * state is then saved, the stored payroll rows are deleted and saved, a calculation struct is
 * built from the view model's current lists, and the result is recalculated, saved and read back
 * before the expanded state is restored. Each read and delete helper builds its key from the
 * header's year, period and run number plus AktuelleMitarbeiterID, so that ID must be set before
 * any of them runs. Exceptions are written to the log and not rethrown, so callers carry on after
 * a failure.
 */
#region ----- Using -----

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using static GalneLor.Global.AALGlobalLohn;

#endregion

namespace GalneLor.Lohn;

/// <summary>
///     Verwaltung die Lohndaten im Bezug einer Lohndatenart.
/// </summary>
public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region ----- Implementation -----

    /// <summary>
    ///     Die Aktuelle LohndatenLAVorschuss Löschen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenLAVorschussLoeschen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // A failed delete is logged and swallowed, so the caller continues whether or not the
        // advance rows were removed.
        try
        {
            // With a null header no key can be built, so nothing is deleted.
            if (pLohndatenKopf != null)
            {
                // The key object is a temporary record holding only the four key fields. The
                // employee ID comes from the view model, not from the header.
                AMADBLOLohndatenLAVorschuss.Loeschen(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    ///     CellValueChanging.
    /// </summary>
    /// <param name="pParameter">CellValueChangedEventArgs.</param>
    private void OnCellValueChanging(CellValueChangedEventArgs pParameter)
    {
        // Only an edit to the column bound to LohndatenLA.AMALLManuellErfasst recalculates from
        // this handler. Changes to every other column are ignored here.
        if (pParameter.Column.FieldName == "LohndatenLA.AMALLManuellErfasst")
        {
            // The parameterless overload has its own catch and cursor reset, so nothing escapes
            // from this call.
            OnCellValueChanged();
        }
    }

    /// <summary>
    ///     CellValueChanged.
    /// </summary>
    /// <param name="pParameter">CellValueChangedEventArgs.</param>
    private void OnCellValueChanged(CellValueChangedEventArgs pParameter)
    {
        // The event arguments are not used, so a change to any column runs the same full
        // recalculation.
        try
        {
            OnCellValueChanged();
        }
        catch (Exception ex) // GENERAL ERROR
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally // FINALLY
        {
            //MOUSE CURSOR IN NULL SETZEN
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    ///     CellValueChanged.
    /// </summary>
    private void OnCellValueChanged()
    {
        // The wait cursor is set inside the try, so the finally block always resets it, even when
        // recalculation fails partway.
        try
        {
            //CURSOR WAIT
            AALGlobal.SetMouseCursorToWait();

            // BETRAG DIREKT INS DATAGRID SETZEN ! DISPLAYBETRAG !

            for (var i = 0; i < ListMitarbeiterLA.Count; i++)
            {
                // WENN ES sich um eine LOHNART Sozialabzüge (MIT KIND) FAMILIENZULAGE HANDELT

                // DIE KINDERZULAGENHANDELT WIRD DIREKT BERECHNET WENN DIE GESAMTSUMME EINGEGBEN WIRD

                if (ListMitarbeiterLA[i].LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage)
                {
                    // Family allowance rows with child detail are not priced by LohnartBerechnen.
                    // Their amount is the sum of their detail lines, and this is done for every
                    // row in the list, not only the selected one.
                    if (ListMitarbeiterLA[i].LohndatenLA.Lohnart.AMALAFAKMitKindDetail == true)
                    {
                        // A null detail list leaves the row's amounts unchanged, while an empty
                        // list gives a sum of 0.
                        if (ListMitarbeiterLA[i].LohndatenLA.ListLADetail != null)
                        {
                            // GESAMTEN BETRAG MACHEN

                            var lBetrag = ListMitarbeiterLA[i].LohndatenLA.ListLADetail.Sum(s => s.Betrag);

                            // The stored amount gets the summed value. For example, details of 200
                            // and 250 give 450.
                            ListMitarbeiterLA[i].LohndatenLA.AMALLBetrag = lBetrag;
                            // The display amount gets the same sum with no separate conversion,
                            // unlike the LohnartBerechnen path below. The employer amount
                            // AMALLBetragAG is not touched on this path.
                            ListMitarbeiterLA[i].LohndatenLA.DisplayBetrag = lBetrag;
                        }
                    }
                }
            }

            // WENN ES SICH UM DIE AKTUELLE ZEILE HANDELT

            if (SelectedMitarbeiterLA != null && SelectedMitarbeiterLA.LohndatenLA != null
                                              && SelectedMitarbeiterLA.LohndatenLA.Lohnart != null)
            {
                // Sozialabzuege (mit Kind) KEINE LOHNARTEN

                if (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage ||
                    SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALAFAKMitKindDetail != true)
                {
                    // Sozialabzuege (pauschale Verpflegung) KEINE LOHNARTEN

                    if (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp !=
                        (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoAusgleichGeldwerterLeistungen)
                    {
                        // Only the selected row is recomputed here, and only when it is neither a
                        // child-detail family allowance row (already summed above) nor of type
                        // AutoAusgleichGeldwerterLeistungen. Those two types keep whatever amounts
                        // they already hold.
                        var lObjectLohnartBetrag = new AALStrukLohnartBetrag();
                        // The instance from the previous line is replaced by the result, so what
                        // counts is what LohnartBerechnen derives from the selected row.
                        lObjectLohnartBetrag = AOLOTools.LohnartBerechnen(SelectedMitarbeiterLA);

                        // A null result leaves all three amounts of the selected row as they were.
                        if (lObjectLohnartBetrag != null)
                        {
                            // The database amount, display amount and employer amount are taken
                            // from one calculation result, so they stay consistent for this row.
                            SelectedMitarbeiterLA.LohndatenLA.AMALLBetrag = lObjectLohnartBetrag.BetragDatenbank;
                            SelectedMitarbeiterLA.LohndatenLA.DisplayBetrag = lObjectLohnartBetrag.BetragDisplay;
                            // The employer-side amount is set only on this path.
                            SelectedMitarbeiterLA.LohndatenLA.AMALLBetragAG = lObjectLohnartBetrag.BetragAGDatenbank;
                        }
                    }
                }
            }

            // EXPANDET SPEICHERN

            LohndatenExpandetSpeichern();

            // LOHNDATEN LOESCHEN

            using (var lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // One context serves the delete, the first save, the recalculation, the second
                // save and the reload, and it is disposed at the end of the using block. The old
                // rows are deleted and saved before recalculation, so the new results are written
                // onto an empty set for this employee and run.
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);

                // LOESCHEN

                LohndatenLoeschen(lContextMandantLohn, StartLohndatenKopf);

                // SPEICHERN

                lContextMandantLohn.SaveChanges();

                // ----------- NEU BERECHNEN

                // Lohdatenstruktur

                var lObjectAALGlobalLohnabrechnungBerechnen = new StructLohnabrechnungBerechnen
                {
                    LohndatenKopf = LohndatenKopf,
                    Mitarbeiter = Mitarbeiter,
                    LohndatenMitarbeiter = LohndatenMitarbeiter,
                    MitarbeiterOffeneVorschuss = null,
                    ListMitarbeiterLohndatenLA = MoveLohndatenLA(ListMitarbeiterLA),
                    ListMitarbeiterLohndatenLAALT = new List<AMAMOLOLohndatenLA>(MoveLohndatenLA(new ObservableCollection<AALStrukLohndatenZeile>(ListMitarbeiterLAALT))),
                    ListMitarbeiterLohndatenBasen = new List<AMAMOLOLohndatenBasen>(ListMitarbeiterLohndatenBasen),
                    ListFremdwaehrungsKurs = ListFremdwaehrungsKurs,
                    ListQSTMitarbeiterAnzahlTage = null,
                    AufrufAus = (int)StartAufrufAus,
                    ListQSTKorrektur = AMADBLOQSTKorrektur.SelectAllQSTKorrekturenEinerLohnabrechnung(
                        lContextMandantLohn,
                        Mitarbeiter,
                        LohndatenMitarbeiter)
                };

                // QST Anzahl der Tage

                if (LohndatenMitarbeiter != null)
                {
                    // The quellensteuer day list is built only when effective days or maximum days
                    // is set. Either may be null while the other has a value. Otherwise the list
                    // stays null, as set in the initializer.
                    if (LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null ||
                        LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null)
                    {
                        // This reads from Mitarbeiter, so it must be loaded whenever
                        // LohndatenMitarbeiter carries day counts. A null Mitarbeiter would throw
                        // here, and the outer catch would log it and skip the rest of the
                        // recalculation.
                        var lObjectQSTMitarbeiterAnzahlTage = new AALStrukQSTMitarbeiterAnzahlTage
                        {
                            MitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID,
                            Personalnummer = Mitarbeiter.AMAMIPersonalnummer,
                            Vorname = Mitarbeiter.AMAMIVorname,
                            Name = Mitarbeiter.AMAMIName,
                            AnzahlEffektiveTage = LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage,
                            AnzahlTageMax = LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage
                        };

                        // The list always holds exactly one entry, for the employee currently
                        // shown.
                        lObjectAALGlobalLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage =
                            new List<AALStrukQSTMitarbeiterAnzahlTage> { lObjectQSTMitarbeiterAnzahlTage };
                    }
                }

                // MitarbeiterLohndatenBerechnen

                AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(
                    lContextMandantLohn,
                    lObjectAALGlobalLohnabrechnungBerechnen);

                // Das ist nötig vorher nicht gespeichert.

                lContextMandantLohn.SaveChanges();

                // LIST LOHNDATEN LA Lesen

                if (MCloseWindowFromWindowControl == false)
                {
                    // When the window is being closed from the window control, the reload is
                    // skipped. The recalculation and both saves have still happened by then, and
                    // the expanded state is restored afterwards either way.
                    LohndatenLesen(lContextMandantLohn, StartLohndatenKopf);
                }
            }

            // EXPANDET ZURUECKHOLEN

            LohndatenExpandetZurueckholen();
        }
        catch (Exception ex) // GENERAL ERROR
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally // FINALLY
        {
            //MOUSE CURSOR IN NULL SETZEN
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    ///     FocusedRowChanging.
    /// </summary>
    /// <param name="pParameter">CanceledEventArgs.</param>
    private void OnFocusedRowChanging(AOLOCanceledEventArgs pParameter)
    {
    }

    /// <summary>
    ///     Textkommentar für die Lohnzeile aufrufen.
    /// </summary>
    /// <param name="pParameter">AALStrukLohndatenZeile.</param>
    private void LohnzeileTextBearbeitenExecute(AALStrukLohndatenZeile pParameter)
    {
        // The opacity is lowered before the dialog opens and raised back to 100 after the
        // try/catch. It is therefore restored even after an exception, and it is also sent when
        // pParameter is null even though it was never lowered.
        try
        {
            // AKTUELLE ZEILE

            if (pParameter != null)
            {
                // Opacity setzen RUNTER

                WeakReferenceMessenger.Default.Send(
                    new OnSetOpacityWILohndatenMitarbeiterViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                // Window View erstellen

                var lWindowLohndatenZeileTextView = new WILohndatenZeileTextView();
                // The view model is either the one the new view already carries or a fresh one. It
                // is only set after this if/else.
                WILohndatenZeileTextViewModel lLohndatenZeileTextViewModel = null;

                // DataContext erstellen

                if (lWindowLohndatenZeileTextView.DataContext != null &&
                    lWindowLohndatenZeileTextView.DataContext.GetType() == typeof(WILohndatenZeileTextViewModel))
                {
                    // FOR NEW DATA

                    lLohndatenZeileTextViewModel =
                        (WILohndatenZeileTextViewModel)lWindowLohndatenZeileTextView.DataContext;
                }
                else
                {
                    // START DATA

                    lLohndatenZeileTextViewModel = new WILohndatenZeileTextViewModel();
                    // The exact type is compared, so a DataContext of any other type, including a
                    // derived one, is replaced by a new view model.
                    lWindowLohndatenZeileTextView.DataContext = lLohndatenZeileTextViewModel;
                }

                // Owner und WindowsStartLocation

                lWindowLohndatenZeileTextView.Owner = StartOwnerWindow;
                // Centring on the owner depends on StartOwnerWindow, which is assigned on the line
                // before.
                lWindowLohndatenZeileTextView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // Property SET

                lLohndatenZeileTextViewModel.StartOwnerWindow = lWindowLohndatenZeileTextView;
                // This instance is overwritten on the next line, so the dialog works with the row
                // that was passed in.
                lLohndatenZeileTextViewModel.StartLohndatenLA = new AALStrukLohndatenZeile();
                lLohndatenZeileTextViewModel.StartLohndatenLA = pParameter;
                // No pre-entry row is passed. The read-only flag is forwarded from this view model
                // so the dialog can honour it.
                lLohndatenZeileTextViewModel.StartVorerfassungLA = null;
                // All start properties are set before ShowDialog, which blocks until the dialog
                // closes.
                lLohndatenZeileTextViewModel.StartNurAnzeigenOderNichtMutierbar = NurAnzeigenOderNichtMutierbar;

                // Window ÖFFNEN

                lWindowLohndatenZeileTextView.ShowDialog();

                // Cleanup

                if (lWindowLohndatenZeileTextView is IAOCleanup lObjectCleanup) lObjectCleanup.AOCleanup();
                // Cleanup runs only after the dialog has closed, and only if the view implements
                // IAOCleanup.
                lWindowLohndatenZeileTextView = null;
                lLohndatenZeileTextViewModel = null;
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        // Opacity setzen RAUF

        WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenMitarbeiterViewModelMessage(100));
    }

    /// <summary>
    ///     Vorerfassung in Übersicht ist DEAKTIVIERT.
    /// </summary>
    /// <param name="pParameter">FocusedRowChangedEventArgs.</param>
    private void OnFocusedRowChanged(FocusedRowChangedEventArgs pParameter)
    {
    }

    /// <summary>
    ///     MasterRowExpanded.
    /// </summary>
    /// <param name="pParameter">RowEventArgs.</param>
    private void OnMasterRowExpanded(RowEventArgs pParameter)
    {
    }

    /// <summary>
    ///     CustomizeUnboundColumnData.
    /// </summary>
    /// <param name="e">GridColumnDataEventArgs.</param>
    private void CustomUnboundColumnData(GridColumnDataEventArgs e)
    {
        // Both the outer and inner try only log. A failure for one row leaves e.Value as already
        // set and does not stop the grid from asking for the next row.
        try
        {
            // A null argument is ignored, so no value is supplied.
            if (e != null)
            {
                try
                {
                    // GETDATA

                    if (e.IsGetData && e.Column.FieldName == "Kennzeichen")
                    {
                        // The value is reset first, so every row that fails a check below shows an
                        // empty marker. Only get-data requests for the Kennzeichen column are
                        // handled; set-data requests are ignored.
                        e.Value = null;

                        // KETZUNG 1)

                        if (ListMitarbeiterLA != null)
                            if (ListMitarbeiterLA[e.ListSourceRowIndex].LohndatenLA != null)
                                if (ListMitarbeiterLA[e.ListSourceRowIndex].LohndatenLA.Lohnart != null)
                                {
                                    // Nettolöhne

                                    if (ListMitarbeiterLA[e.ListSourceRowIndex].LohndatenLA.Lohnart.AMALALohnartTyp ==
                                        (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                        if (ListMitarbeiterLA[e.ListSourceRowIndex].LohndatenLA.Lohnart
                                                .AMALANichtInBruttolohn == true)
                                            e.Value = "1)";
                                }
                    }
                }
                catch (Exception ex)
                {
                    // LOGGING

                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    ///     Lohndaten Basen Lesen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenBasenLesen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // Both the context and the header must be non-null. Otherwise, or when the select throws,
        // ListMitarbeiterLohndatenBasen keeps its previous contents.
        try
        {
            // Lohndaten LOHNARTEN LESEN
            //--------------------------

            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                // LOHNDATEN LESEN
                //----------------

                ListMitarbeiterLohndatenBasen = AMADBLOLohndatenBasen.SelectAll(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    ///     Die Aktuelle Lohndaten LA Basen Löschen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenBasenLoeschen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // Exceptions are logged and swallowed, so a failed delete of the bases does not stop the
        // caller.
        try
        {
            // A null header deletes nothing. The context is passed on without a null check here.
            if (pLohndatenKopf != null)
            {
                // Same key as the other helpers: the header's year, period and run number with the
                // current employee ID.
                AMADBLOLohndatenBasen.Loeschen(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    ///     Lohndaten Höchstlöhne Lesen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenHoechstloehneLesen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // Only the header is checked here, not the context. A failed read leaves
        // ListMitarbeiterLohndatenHL unchanged and is only logged.
        try
        {
            // Lohndaten LOHNARTEN LESEN
            //--------------------------

            if (pLohndatenKopf != null)
            {
                // LOHNDATEN LESEN
                //----------------

                ListMitarbeiterLohndatenHL = AMADBLOLohndatenVersicherungHL.SelectAll(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    ///     Die aktuelle Lohndaten Höchstlöhne Löschen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenHoechstloehneLoeschen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // The null check sits outside the try, so a null header returns without touching the log.
        if (pLohndatenKopf != null)
        {
            // Only the delete call is guarded, and an exception from it is logged, not passed up.
            try
            {
                // The maximum-wage insurance rows are removed by the same four-part key as the
                // other helpers.
                AMADBLOLohndatenVersicherungHL.Loeschen(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });
            }
            catch (Exception ex)
            {
                // LOGGING

                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
    }

    /// <summary>
    ///     Lohndaten QST Lesen.
    /// </summary>
    /// <param name="pContextMandantLohn">Der AMADBContextLohn.</param>
    /// <param name="pLohndatenKopf">Der AMAMOLOLohndatenKopf.</param>
    private void LohndatenQSTLesen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // This multiplier flips the sign of normal and back-payment quellensteuer amounts for
        // display. For example, a stored 120.50 is shown as -120.50. Balance rows are not
        // multiplied.
        var lNachzahlungMinus = -1;

        // The list is cleared before anything is read, so repeated calls do not pile up rows. With
        // a null header it stays empty and VisibilityTabQSTDetail keeps its previous value.
        try
        {
            // ALLE EINTRÄGE LÖSCHEN

            ListMitarbeiterLohndatenQST.Clear();

            // Lohndaten LOHNARTEN LESEN
            //--------------------------

            if (pLohndatenKopf != null)
            {
                // LOHNDATEN LESEN
                //----------------

                var lObservableCollectionAMAMOLOLohndatenQST = AMADBLOLohndatenQST.SelectAll(
                    pContextMandantLohn,
                    new AMAMOLOLohndatenMitarbeiter
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    });

                // LADEN

                if (lObservableCollectionAMAMOLOLohndatenQST != null &&
                    lObservableCollectionAMAMOLOLohndatenQST.Count > 0)
                {
                    // The detail tab is shown as soon as at least one quellensteuer row exists for
                    // this employee and run.
                    VisibilityTabQSTDetail = Visibility.Visible;

                    // Each stored row becomes one display row, in the order the select returned
                    // them.
                    foreach (var lAMAMOLOLohndatenQST in lObservableCollectionAMAMOLOLohndatenQST)
                    {
                        // The wrapper keeps a reference to the stored row and adds a label, signed
                        // amounts and day fractions for the grid.
                        var lObjectLohndatenQST = new AALStrukLohndatenQST();
                        lObjectLohndatenQST.LohndatenQST = lAMAMOLOLohndatenQST;

                        // TYP 10 => QST

                        if (lAMAMOLOLohndatenQST.AMALAZeilenTyp == (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Normal)
                        {
                            // The label is the resource text followed by a space and the row's
                            // quellensteuer code.
                            lObjectLohndatenQST.Bezeichnung = AOResource.TXT_QST_Betrag + " " +
                                                              lAMAMOLOLohndatenQST.AMALAQSTCode;

                            // Nachzahlung => Minus Betrag

                            lObjectLohndatenQST.BetragTotal = lAMAMOLOLohndatenQST.AMALAQSTBetragTotal *
                                                              lNachzahlungMinus;
                            // Both the total and the single amount are sign-flipped for normal
                            // rows.
                            lObjectLohndatenQST.Betrag =
                                lAMAMOLOLohndatenQST.AMALAQSTBetrag * lNachzahlungMinus;
                        }
                        else if (lAMAMOLOLohndatenQST.AMALAZeilenTyp == (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Augleich)
                        {
                            // TYP 20 AUSGLEICH

                            lObjectLohndatenQST.Bezeichnung = AOResource.TXT_Ausgleich + " " +
                                                              lAMAMOLOLohndatenQST.AMALAQSTCode;

                            // KEIN MINUS

                            lObjectLohndatenQST.BetragTotal = lAMAMOLOLohndatenQST.AMALAQSTAusgleich;
                        }
                        else if (lAMAMOLOLohndatenQST.AMALAZeilenTyp == (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Nachzahlung)
                        {
                            // TYP 30 Nachzahlung

                            lObjectLohndatenQST.Bezeichnung = AOResource.TXT_QST_Betrag + " (" +
                                                              AOResource.TXT_Nachzahlung + ") " +
                                                              lAMAMOLOLohndatenQST.AMALAQSTCode;

                            // Nachzahlung => Minus Betrag

                            lObjectLohndatenQST.BetragTotal = lAMAMOLOLohndatenQST.AMALAQSTBetragTotal *
                                                              lNachzahlungMinus;
                            // Back-payment rows are sign-flipped like normal rows, but their label
                            // adds the back-payment text in parentheses.
                            lObjectLohndatenQST.Betrag =
                                lAMAMOLOLohndatenQST.AMALAQSTBetrag * lNachzahlungMinus;
                        }

                        // BETRAG MONAT TAGE

                        if (lAMAMOLOLohndatenQST.AMALAQSTAktuellerMonatEffCHTage != null)
                            if (lAMAMOLOLohndatenQST.AMALAQSTAktuellerMonatMaxCHTage != null)
                                lObjectLohndatenQST.AusscheidungAuslandtageAktuellerMonat =
                                    lAMAMOLOLohndatenQST.AMALAQSTAktuellerMonatEffCHTage + "/" +
                                    lAMAMOLOLohndatenQST.AMALAQSTAktuellerMonatMaxCHTage;

                        // BETRAG JAHR TAGE

                        if (lAMAMOLOLohndatenQST.AMALAQSTAktuellesJahrEffCHTage != null)
                            if (lAMAMOLOLohndatenQST.AMALAQSTAktuellesJahrMaxCHTage != null)
                                lObjectLohndatenQST.AusscheidungAuslandtageAktuellesJahr =
                                    lAMAMOLOLohndatenQST.AMALAQSTAktuellesJahrEffCHTage + "/" +
                                    lAMAMOLOLohndatenQST.AMALAQSTAktuellesJahrMaxCHTage;

                        // BETRAG VORJAHR TAGE

                        if (lAMAMOLOLohndatenQST.AMALAQSTVorjahrEffCHTage != null)
                            if (lAMAMOLOLohndatenQST.AMALAQSTVorjahrMaxCHTage != null)
                                lObjectLohndatenQST.AusscheidungAuslandtageVorjahr =
                                    lAMAMOLOLohndatenQST.AMALAQSTVorjahrEffCHTage + "/" +
                                    lAMAMOLOLohndatenQST.AMALAQSTVorjahrMaxCHTage;

                        // Every row is added whatever its line type. A type other than normal,
                        // balance or back payment keeps only the stored row and day strings. Each
                        // day string is filled only when both its effective and maximum counts are
                        // non-null: 18 and 21 give "18/21".
                        ListMitarbeiterLohndatenQST.Add(lObjectLohndatenQST);
                    }
                }
                else
                {
                    // A null or empty result hides the detail tab.
                    VisibilityTabQSTDetail = Visibility.Collapsed;
                }
            }
        }
        catch (Exception ex)
        {
            // LOGGING

            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }


    #endregion
}
