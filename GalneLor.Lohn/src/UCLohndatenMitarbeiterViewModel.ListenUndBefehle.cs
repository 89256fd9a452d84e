/*
 * Holds the bindable lists, help-popup state and command handlers of the per-employee payroll data
 * view model. Every property setter compares the new value with its backing field and raises
 * PropertyChanged only on a real change. The edit handlers act only in edit mode with
 * AllPropertiesValid: they copy the edited value into LohndatenMitarbeiter, write it through a new
 * AOMandantLohnContextCore, and some then re-read the data for display. Changing either
 * withholding-tax day count starts a full recalculation: save the counts, save the tree's expanded
 * state, delete and recompute the payroll data, re-read it, then restore the expanded state. The
 * navigation commands move through StartListMitarbeiterID by the index of AktuelleMitarbeiterID,
 * and most CanExecute methods depend on AllPropertiesValid.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Editors;
using Object = System.Object;
using Microsoft.EntityFrameworkCore;
using System.Windows.Forms;
using GalneLor.Datenbank;

namespace GalneLor.Lohn;

public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Eigenschaften

    public ObservableCollection<AMAMOLOLohndatenBasen> ListMitarbeiterLohndatenBasenKopie
    {
        get { return _listMitarbeiterLohndatenBasenKopie; }
        set
        {
            // The collection type does not override ==, so this is a reference check: assigning
            // the same instance again is ignored, while a new instance with identical content
            // still raises PropertyChanged.
            if (_listMitarbeiterLohndatenBasenKopie == value)
            {
                return;
            }
            _listMitarbeiterLohndatenBasenKopie = value;
            OnPropertyChanged(ListMitarbeiterLohndatenBasenKopiePropertyName);
        }
    }




    public ObservableCollection<AMAMOLOLohndatenVersicherungHL> ListMitarbeiterLohndatenHL
    {
        get { return _listMitarbeiterLohndatenHL; }
        set
        {
            if (_listMitarbeiterLohndatenHL == value)
            {
                return;
            }
            _listMitarbeiterLohndatenHL = value;
            OnPropertyChanged(ListMitarbeiterLohndatenHLPropertyName);
        }
    }




    public ObservableCollection<AMAMOLOLohndatenVersicherungHL> ListMitarbeiterLohndatenHLKopie
    {
        get { return _listMitarbeiterLohndatenHLKopie; }
        set
        {
            if (_listMitarbeiterLohndatenHLKopie == value)
            {
                return;
            }
            _listMitarbeiterLohndatenHLKopie = value;
            OnPropertyChanged(ListMitarbeiterLohndatenHLKopiePropertyName);
        }
    }




    public Visibility VisibilityTabQSTDetail
    {
        get { return _visibilityTabQSTDetail; }
        set
        {
            // Visibility is an enum, so the comparison is by value; setting Collapsed while it is
            // already Collapsed raises no notification.
            if (_visibilityTabQSTDetail == value)
            {
                return;
            }
            _visibilityTabQSTDetail = value;
            OnPropertyChanged(VisibilityTabQSTDetailPropertyName);
        }
    }




    public ObservableCollection<AALStrukLohndatenQST> ListMitarbeiterLohndatenQST
    {
        get { return _listMitarbeiterLohndatenQST; }
        set
        {
            if (_listMitarbeiterLohndatenQST == value)
            {
                return;
            }
            _listMitarbeiterLohndatenQST = value;
            OnPropertyChanged(ListMitarbeiterLohndatenQSTPropertyName);
        }
    }




    public ObservableCollection<AALStrukLohndatenQST> ListMitarbeiterLohndatenQSTKopie
    {
        get { return _listMitarbeiterLohndatenQSTKopie; }
        set
        {
            if (_listMitarbeiterLohndatenQSTKopie == value)
            {
                return;
            }
            _listMitarbeiterLohndatenQSTKopie = value;
            OnPropertyChanged(ListMitarbeiterLohndatenQSTKopiePropertyName);
        }
    }




    public ObservableCollection<AALStrukLohndatenQSTDetail> ListMitarbeiterLohndatenQSTDetail
    {
        get { return _listMitarbeiterLohndatenQSTDetail; }
        set
        {
            if (_listMitarbeiterLohndatenQSTDetail == value)
            {
                return;
            }
            _listMitarbeiterLohndatenQSTDetail = value;
            OnPropertyChanged(ListMitarbeiterLohndatenQSTDetailPropertyName);
        }
    }




    /// <summary>
    /// Sets and gets the SelectedMitarbeiterLohndatenQSTDetail property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    public AALStrukLohndatenQSTDetail SelectedMitarbeiterLohndatenQSTDetail
    {
        get { return _selectedMitarbeiterLohndatenQSTDetail; }

        set
        {
            if (_selectedMitarbeiterLohndatenQSTDetail == value)
            {
                return;
            }

            _selectedMitarbeiterLohndatenQSTDetail = value;
            OnPropertyChanged(SelectedMitarbeiterLohndatenQSTDetailPropertyName);
        }
    }

    public ObservableCollection<AuszahlungLevel1> ListTreeViewAuszahlung
    {
        get { return _listTreeViewAuszahlung; }
        set
        {
            if (_listTreeViewAuszahlung == value)
            {
                return;
            }
            _listTreeViewAuszahlung = value;
            OnPropertyChanged(ListTreeViewAuszahlungPropertyName);
        }
    }

    /// <summary>
    /// Sets and gets the AllPropertiesValid property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    public bool AllPropertiesValid
    {
        // Every CanExecute method here except those for the foreign-currency payout and the
        // wage-type assignment reads this flag, and so does every edit handler, so false blocks
        // both saving and those commands.
        get { return _allPropertiesValid; }

        set
        {
            if (_allPropertiesValid == value)
            {
                return;
            }

            _allPropertiesValid = value;
            OnPropertyChanged(AllPropertiesValidPropertyName);
        }
    }

    public string NullText
    {
        get { return _nullText; }

        set
        {
            // String == compares content, so assigning equal text from a different string instance
            // does not notify the view.
            if (_nullText == value)
            {
                return;
            }

            _nullText = value;
            OnPropertyChanged(NullTextPropertyName);
        }
    }





    public UIElement? HelpPlacementTarget
    {
        get { return _helpPlacementTarget; }
        set
        {
            if (_helpPlacementTarget == value)
            {
                return;
            }
            _helpPlacementTarget = value;
            OnPropertyChanged(HelpPlacementTargetPropertyName);
        }
    }


    /// <summary>
    /// OnLoaded clears the help popup by setting this to false, HelpContentIsVisible to false and
    /// HelpContent to null.
    /// </summary>
    public bool HelpIsOpen
    {
        get { return _helpIsOpen; }
        set
        {
            if (_helpIsOpen == value)
            {
                return;
            }
            _helpIsOpen = value;
            OnPropertyChanged(HelpIsOpenPropertyName);
        }
    }


    public Style? HelpStyle
    {
        get { return _helpStyle; }
        set
        {
            if (_helpStyle == value)
            {
                return;
            }
            _helpStyle = value;
            OnPropertyChanged(HelpStylePropertyName);
        }
    }


    public object? HelpContent
    {
        get { return _helpContent; }
        set
        {
            // HelpContent is typed object, so this is a reference comparison; two equal-looking
            // but distinct content objects count as a change.
            if (_helpContent == value)
            {
                return;
            }
            _helpContent = value;
            OnPropertyChanged(HelpContentPropertyName);
        }
    }



    public string? HelpText
    {
        get { return _helpText; }
        set
        {
            if (_helpText == value)
            {
                return;
            }
            _helpText = value;
            OnPropertyChanged(HelpTextPropertyName);
        }
    }





    public bool HelpContentIsVisible
    {
        get { return _helpContentIsVisible; }
        set
        {
            if (_helpContentIsVisible == value)
            {
                return;
            }
            _helpContentIsVisible = value;
            OnPropertyChanged(HelpContentIsVisiblePropertyName);
        }
    }


    public TextWrapping HelpTextWrapping
    {
        get { return _helpTextWrappping; }
        set
        {
            if (_helpTextWrappping == value)
            {
                return;
            }
            _helpTextWrappping = value;
            OnPropertyChanged(HelpTextWrappingPropertyName);
        }
    }

#endregion

    #region Methoden

    #region public Methoden

    private void OnLoaded()
    {


        // Any exception during loading is logged and the remaining setup steps are skipped, but
        // the finally block still resets the cursor.
        try
        {
            // The wait cursor stays up for the whole load, including the reads of the header data
            // and the focus change.
            AALGlobal.SetMouseCursorToWait();

            // Validierung
            AOLOValidierungMitarbeiter.MListValiderungMitarbeiterQSTKanton = new List<AOLOValiderungMitarbeiterQSTKanton>();

            // Soll Enter als Tab funktionieren?
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            // Statusausprägungen setzen
            SetNurAnzeigen();

            // Lohndatenkopf lesen
            GetLohndatenKopf(StartLohndatenKopf);



            // Aktuellen Mitarbeiter auslesen
            AktuelleMitarbeiterID = StartMitarbeiterID;



            // Both day-count edit flags start false, so a focus loss on those fields after loading
            // does not trigger a recalculation until a flag is set again.
            MDataEditQSTAnzahlEffArbeitstage = false;
            MDataEditQSTAnzahlMaxArbeitstage = false;
            VisibilityColumnBildText = false;
            // The picture/text column is shown only when a payroll client exists and
            // AMAMLTextZuLohnabrechungsZeile is not 1; for example 0 or 2 shows it, and a null
            // client keeps it hidden.
            if (AALGlobal.GLMandantLohn != null)
            {
                if (AALGlobal.GLMandantLohn.AMAMLTextZuLohnabrechungsZeile != 1)
                {
                    VisibilityColumnBildText = true;
                }
            }



            // Help leeren
            HelpContentIsVisible = false;
            HelpIsOpen = false;
            HelpContent = null;

            // Focus setzen
            SetFocus();
        }
        catch (Exception ex)
        {
            // GetBaseException logs the innermost exception, for example the database error under
            // an EF wrapper, and true is passed through to the log writer.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }


    /// <summary>
    /// The result equals AllPropertiesValid; no other condition is checked.
    /// </summary>
    public bool ZurueckCanExecute()
    {

        if (!AllPropertiesValid)
        {
            return false;
        }


        return true;
    }

    #endregion public Methoden


    #region Abrechnungsdatum


    private void OnChangedLohndatenMitarbeiterAbrechungsdatum(EditValueChangedEventArgs pParameter)
    {
        // Records whether a WinForms wait cursor is already showing, so that this handler does not
        // reset a cursor that an outer operation set and will reset itself.
        bool cursorIWaitCursor = false;

        try
        {
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                cursorIWaitCursor = true;
            }

            if (!cursorIWaitCursor)
            {
                AALGlobal.SetMouseCursorToWait();
            }

            // Edits are stored only in edit mode with all fields valid, and a cleared date (null)
            // is not written; the stored value stays unchanged in those cases.
            if (MDataEditModus)
            {
                if (AllPropertiesValid)
                {
                    if (AbrechnungsDatum != null)
                    {

                        LohndatenMitarbeiter.AMALMAbrechnungsdatum = AbrechnungsDatum;
                        // A short-lived context is opened for this one update; SaveChanges commits
                        // the change before the context is disposed.
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                            AMADBLOLohndatenMitarbeiter.Update(dbContext, LohndatenMitarbeiter, false);
                            dbContext.SaveChanges();
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so the editor keeps its new value even when the
            // save failed.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            if (!cursorIWaitCursor)
            {
                AALGlobal.SetMouseCursorToNull();
            }


        }
    }


    #endregion Abrechnungsdatum

    #region Auszahlungsdatum

    /// <summary>
    /// Unlike the billing-date handler, this one never sets the wait cursor itself; the finally
    /// block only resets it when none was showing at entry.
    /// </summary>
    private void OnChangedLohndatenMitarbeiterAuszahlungsdatum(EditValueChangedEventArgs pParameter)
    {
        bool cursorIWaitCursor = false;

        try
        {
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                cursorIWaitCursor = true;
            }

            if (MDataEditModus)
            {

                // The context is opened in edit mode before the date and validity checks, so it is
                // created even when nothing is written.
                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);



                    if (AuszahlungsDatum != null)
                    {
                        if (AllPropertiesValid)
                        {
                            // The employee record and the matching payouts are updated in the same
                            // context, so the single SaveChanges below commits them together.
                            LohndatenMitarbeiter.AMALMAuszahlungsdatum = AuszahlungsDatum;

                            AMADBLOLohndatenMitarbeiter.Update(dbContext, LohndatenMitarbeiter, false);

                            // Only net-type payouts are loaded. The results are copied into a List
                            // first, and each entry is then updated inside the loop.
                            List<AMAMOLOLohndatenMitarbeiterAuszahlung> lsMALOAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(dbContext, LohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Netto));
                            foreach (var myMALOAuszahlung in lsMALOAuszahlung)
                            {
                                // Only payouts whose status is still KontrolleAusstehend take the
                                // new date; payouts in any other status keep their previous date.
                                if (myMALOAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolleAusstehend)
                                {
                                    myMALOAuszahlung.AMALMAAuszahlungsDatum = AuszahlungsDatum;
                                    AMADBLOLohndatenMitarbeiterAuszahlung.Update(dbContext, myMALOAuszahlung, false);
                                }
                            }

                            dbContext.SaveChanges();

                            // The payouts are re-read after SaveChanges with the same context, so
                            // the display shows the stored dates.
                            LohndatenAuszahlungLesen(dbContext, StartLohndatenKopf);

                        }
                    }

                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            if (!cursorIWaitCursor)
            {
                AALGlobal.SetMouseCursorToNull();
            }


        }
    }
    #endregion Auszahlungsdatum


    #region Hinweistext Lohnabrechnung


    private void OnChangedLohndatenMitarbeiterHinweisText(EditValueChangedEventArgs pParameter)
    {
        bool cursorIWaitCursor = false;

        try
        {
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                cursorIWaitCursor = true;
            }

            // There is no null check on the text, so an emptied hint is written to the record as
            // it is, unlike the date handlers.
            if (MDataEditModus)
            {
                if (AllPropertiesValid)
                {

                    LohndatenMitarbeiter.AMALMHinweisLohnabrechnung = HinweistextLohnabrechnung;

                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        AMADBLOLohndatenMitarbeiter.Update(dbContext, LohndatenMitarbeiter, false);
                        dbContext.SaveChanges();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            if (!cursorIWaitCursor)
            {
                AALGlobal.SetMouseCursorToNull();
            }
           

        }
    }

    #endregion Hinweistext Lohnabrechnung

    #region QSTAnzahlEffArbeitstage

    private void OnChangedLohndatenMitarbeiterQSTAnzahlEffArbeitstage(System.Windows.Input.KeyEventArgs pParameter)
    {
        // Only the Enter key starts a recalculation; any other key in the field is ignored.
        if (pParameter.Key == Key.Enter)
        {
            LohndatenNeuBerechnen();
        }
    }

    private void LostFocusLohndatenMitarbeiterQSTAnzahlEffArbeitstage(System.Windows.RoutedEventArgs pParameter)
    {
        // LohndatenNeuBerechnen clears this flag at its end, so a focus loss right after an
        // Enter-triggered recalculation does not recalculate a second time unless the flag is set
        // anew.
        if (MDataEditQSTAnzahlEffArbeitstage == true)
        {
            LohndatenNeuBerechnen();
        }
    }

    #endregion QSTAnzahlEffArbeitstage

    #region QSTAnzahlMaxArbeitstage
    private void OnChangedLohndatenMitarbeiterQSTAnzahlMaxArbeitstage(System.Windows.Input.KeyEventArgs pParameter)
    {
        if (pParameter.Key == Key.Enter)
        {
            LohndatenNeuBerechnen();
        }
    }
    private void LostFocusLohndatenMitarbeiterQSTAnzahlMaxArbeitstage(System.Windows.RoutedEventArgs pParameter)
    {
        // Same guard as for the effective-days field; the flag is cleared by LohndatenNeuBerechnen
        // in every path.
        if (MDataEditQSTAnzahlMaxArbeitstage == true)
        {
            LohndatenNeuBerechnen();
        }
    }
    #endregion

    /// <summary>
    /// Recalculates the employee's payroll for the current header. It saves the day counts, deletes
    /// the existing payroll data, rebuilds it with AOLOLohndatenErstellen and re-reads it, using
    /// two separate contexts.
    /// </summary>
    private void LohndatenNeuBerechnen()
    {
        bool cursorIWaitCursor = false;

        try
        {
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                cursorIWaitCursor = true;
            }

            if (MDataEditModus)
            {
                if (AllPropertiesValid)
                {

                    // Both counts must be present. For example, effective 18 with maximum null
                    // saves nothing and recalculates nothing, but the edit flags are still cleared
                    // afterwards.
                    if (QSTAnzahlEffArbeitstageCH != null)
                    {
                        if (QSTAnzahlMaxArbeitstageCH != null)
                        {
                            // Änderung speichern 
                            LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage = QSTAnzahlEffArbeitstageCH;
                            LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage = QSTAnzahlMaxArbeitstageCH;
                            // The day counts are committed in their own context before the
                            // recalculation context is opened.
                            using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                                AMADBLOLohndatenMitarbeiter.Update(dbContext, LohndatenMitarbeiter, false);
                                dbContext.SaveChanges();
                            }

                            // Expandet im Tree retten
                            LohndatenExpandetSpeichern();
                            

                            // Lohndaten berechnen
                            using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                                // vorhandene Lohndaten löschen
                                LohndatenLoeschen(dbContext, StartLohndatenKopf);
                                dbContext.SaveChanges();

                                AALGlobalLohn.StructLohnabrechnungBerechnen cStruktParameter = new();

                                // 'Informationen einlesen
                                cStruktParameter.LohndatenKopf = LohndatenKopf;
                                cStruktParameter.Mitarbeiter = Mitarbeiter;
                                cStruktParameter.LohndatenMitarbeiter = LohndatenMitarbeiter;
                                // No open advance is passed to the calculation in this
                                // recalculation path.
                                cStruktParameter.MitarbeiterOffeneVorschuss = null;
                                cStruktParameter.ListMitarbeiterLohndatenLA = MoveLohndatenLA(ListMitarbeiterLA);
                                // ListMitarbeiterLAALT is wrapped in an ObservableCollection of
                                // AALStrukLohndatenZeile because MoveLohndatenLA takes that type,
                                // and the converted rows are then copied into a List.
                                cStruktParameter.ListMitarbeiterLohndatenLAALT = new List<AMAMOLOLohndatenLA>(MoveLohndatenLA(new ObservableCollection<AALStrukLohndatenZeile>(ListMitarbeiterLAALT)));
                                cStruktParameter.ListMitarbeiterLohndatenBasen = new List<AMAMOLOLohndatenBasen>(ListMitarbeiterLohndatenBasen);
                                cStruktParameter.ListFremdwaehrungsKurs = ListFremdwaehrungsKurs;
                                // This stays null unless the block below supplies manually entered
                                // day counts.
                                cStruktParameter.ListQSTMitarbeiterAnzahlTage = null;
                                cStruktParameter.AufrufAus = (Int32)StartAufrufAus;
                                cStruktParameter.ListQSTKorrektur = AMADBLOQSTKorrektur.SelectAllQSTKorrekturenEinerLohnabrechnung(dbContext, Mitarbeiter, LohndatenMitarbeiter);

                                if (LohndatenMitarbeiter != null)
                                {
                                    // With counts present, a one-entry list passes them to the
                                    // calculation in place of automatic determination. For
                                    // example, effective 18 and maximum 21 give one entry with
                                    // AnzahlEffektiveTage 18 and AnzahlTageMax 21 for this
                                    // employee.
                                    if (LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null || LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null)
                                    {
                                        // automatisches Ermitteln der Anzahlstunden deaktivieren
                                        AALStrukQSTMitarbeiterAnzahlTage myAnzahlTageMitarbeiter = new AALStrukQSTMitarbeiterAnzahlTage();
                                        myAnzahlTageMitarbeiter.MitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                        myAnzahlTageMitarbeiter.Personalnummer = Mitarbeiter.AMAMIPersonalnummer;
                                        myAnzahlTageMitarbeiter.Vorname = Mitarbeiter.AMAMIVorname;
                                        myAnzahlTageMitarbeiter.Name = Mitarbeiter.AMAMIName;
                                        myAnzahlTageMitarbeiter.AnzahlEffektiveTage = LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage;
                                        myAnzahlTageMitarbeiter.AnzahlTageMax = LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage;
                                        
                                        cStruktParameter.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>();
                                        cStruktParameter.ListQSTMitarbeiterAnzahlTage.Add(myAnzahlTageMitarbeiter);
                                    }
                                }

                                // The calculation writes into the same context; SaveChanges
                                // commits the result before LohndatenLesen reloads it for display.
                                AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(dbContext, cStruktParameter);
                                dbContext.SaveChanges();
                                // Lohndaten Lesen
                                LohndatenLesen(dbContext, StartLohndatenKopf);
                            }

                            // Expandet im Tree zurückholen
                            LohndatenExpandetZurueckholen();

                        }
                    }
                }

            }

        }
        catch (Exception ex)
        {
            // A failure at any step is only logged; data already committed by the first context or
            // by the delete step stays in the database.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            if (!cursorIWaitCursor)
            {
                AALGlobal.SetMouseCursorToNull();
            }


        }

        // These resets run after try/finally on every path: after an error, outside edit mode and
        // when a count is missing.
        MDataEditQSTAnzahlEffArbeitstage = false;
        MDataEditQSTAnzahlMaxArbeitstage = false;
    }


    /// <summary>
    /// Disabled in read-only mode and when no positive rate has been entered; for example, Kurs 0
    /// or null gives false and 1.05 gives true. The selected currency is not checked here.
    /// </summary>
    public bool AuszahlungFWBetragBerechnenCanExecute()
    {
        // Abbrechen, falls Read Modus aktiv
        if (NurAnzeigenOderNichtMutierbar)
        {
            return false;
        }


        // Abbrechen, falls Kurs nicht erfasst wurde
        if (Kurs == null || Kurs <= 0)
        {
            return false;
        }




        return true;
    }
    private void AuszahlungFWBetragBerechnenExecute()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();

            // Abbrechen, falls noch keine Fremdwährungen vorhanden sind
            if (SelectedFremdwaehrungsKurs != null)
            {

                // Abbrechen, falls Kurs nicht erfasst wurde
                if (Kurs != null && Kurs > 0)
                {
                    // Wechselkurs in das ausgewählt Fremdwährungen Objekt schreiben
                    SelectedFremdwaehrungsKurs.Kurs = Kurs;


                    // Auszahlungen neu berechnen (FW)
                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        AuszahlungenNeuBerechnenFW(dbContext, LohndatenMitarbeiter);

                        dbContext.SaveChanges();

                        LohndatenAuszahlungLesen(dbContext, StartLohndatenKopf);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }


    }



    /// <summary>
    /// Disabled at the last position. For example, with 5 IDs in StartListMitarbeiterID, index 4
    /// gives false.
    /// </summary>
    public bool MitarbeiterWeiterCanExecute()
    {
        if (!AllPropertiesValid)
        {
            return false;
        }


        if (GetMitarbeiterIndex(AktuelleMitarbeiterID) == (StartListMitarbeiterID.Count - 1))
        {
            return false;
        }


        return true;
    }

    private void MitarbeiterWeiterExecute()
    {
        Int32 myActMitarbeiter = 0;

        // The wait cursor is set before try, so the finally block resets it even if the index
        // lookup throws.
        AALGlobal.SetMouseCursorToWait();
        try
        {
            // aktueller Index in der ListMitarbeiter
            myActMitarbeiter = GetMitarbeiterIndex(AktuelleMitarbeiterID);


            // The current index is passed in; SetMitarbeiterToNextIndex does the actual switch to
            // the next employee.
            SetMitarbeiterToNextIndex(myActMitarbeiter);
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }

    }

    public bool MitarbeiterZurueckCanExecute()
    {
        if (!AllPropertiesValid)
        {
            return false;
        }

        // Disabled for the first employee in the start list (index 0).
        if (GetMitarbeiterIndex(AktuelleMitarbeiterID) == 0)
        {
            return false;
        }


        return true;
    }


    private void MitarbeiterZurueckExecute()
    {
        Int32 myActMitarbeiter = 0;

        AALGlobal.SetMouseCursorToWait();
        try
        {
            // aktueller Index in der ListMitarbeiter
            myActMitarbeiter = GetMitarbeiterIndex(AktuelleMitarbeiterID);
            // Mirrors the forward command with the previous index.
            SetMitarbeiterToPreviousIndex(myActMitarbeiter);
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }


    }


    private void AbbruchExecute()
    {
        // MCloseWindow guards against re-entry. Messenger.Send delivers the message synchronously,
        // so a second cancel raised while the close is being handled returns without sending
        // again.
        if (!MCloseWindow)
        {
            MCloseWindow = true;


            // This message goes through the recipient's own Messenger, while the other commands
            // here send through WeakReferenceMessenger.Default.
            Messenger.Send(new CloseWILohndatenMitarbeiterViewMessage(MessageEnumCloseAction.None));

            // The flag is reset after the close message has been handled, so a later cancel can
            // send the message again.
            MCloseWindow = false;

        }


    }

    /// <summary>
    /// The result equals AllPropertiesValid.
    /// </summary>
    public bool LohnabrechungKontrolliertCanExecute()
    {
        if (AllPropertiesValid)
        {
            return true;
        }

        return false;
    }
    private void LohnabrechungKontrolliertExecute()
    {
        AALGlobal.SetMouseCursorToWait();
        try
        {
            LohnabrechnungKontrolliert();

            // After the statement is marked as checked, the payout overview view model is notified
            // so it can reload its payouts.
            WeakReferenceMessenger.Default.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());

            // Both dependent commands are re-queried so that their bound buttons reflect the
            // changed check state.
            AuszahlungLoeschenCommand.NotifyCanExecuteChanged();
            MehrfachzahlungErstellenCommand.NotifyCanExecuteChanged();

        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }

    }


    public bool MehrfachzahlungErstellenCanExecute()
    {
        if (AllPropertiesValid)
        {
            return true;
        }

        return false;
    }
    private void MehrfachzahlungErstellenExecute()
    {
        AALGlobal.SetMouseCursorToWait();
        try
        {
            MehrfachzahlungErstellen();

            // After multiple payments are created, the delete-payout and checked commands are
            // re-queried for the same reason.
            AuszahlungLoeschenCommand.NotifyCanExecuteChanged();

            LohnabrechungKontrolliertCommand.NotifyCanExecuteChanged();


        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }

    }

    /// <summary>
    /// Always enabled; neither validity nor read-only mode is checked.
    /// </summary>
    public bool MitarbeiterLohnartZuteilenCanExecute()
    {
        return true;
    }
    private void MitarbeiterLohnartZuteilenExecute()
    {
        AALGlobal.SetMouseCursorToWait();
        try
        {
            // Only sends a message that asks for the wage-type selection to be activated; no data
            // changes here.
            WeakReferenceMessenger.Default.Send(new SetActivateLohnartenAuswahlUCLohndatenMitarbeiterViewMessage());


        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }

    }

    #endregion public Methoden
}
