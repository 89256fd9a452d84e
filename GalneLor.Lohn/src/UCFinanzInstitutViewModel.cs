/*
 * Loads the active financial institutions of the current mandant from the wage database and builds
 * them into a tree of institution nodes, debit-account nodes and, for some institutions, contract
 * nodes. Commands act on the tree's SelectedItem: they create or edit an account in a modal detail
 * window, delete an account or deactivate an institution, and make an account the default.
 * Selection changes re-evaluate the enabled state of the selection-dependent commands. Each
 * database step opens and disposes its own short-lived context. Messenger messages ask the view to
 * save and restore tree state around a rebuild, and notify other view models after edits;
 * AOCleanup ends all registrations.
 */
#pragma warning disable CA1806 // Do not ignore method results

using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Lohn;

/// <summary>
/// The same ObservableRecipient Messenger both receives the refresh request and sends every
/// outgoing message, so AOCleanup must run to stop this instance from receiving further messages.
/// </summary>
public class UCFinanzInstitutViewModel : ObservableRecipient, IAOCleanup
{
    #region Constructor and Destructor

    /// <summary>
    /// Registers the refresh handler and creates every command once. Each CanExecute method is
    /// re-queried only when SelectedItem changes, not on a timer.
    /// </summary>
    public UCFinanzInstitutViewModel()
    {
        // The order matters: tree state is saved before the rebuild clears and refills the roots,
        // then restored afterwards so expanded and selected nodes come back after an external
        // refresh.
        Messenger.Register(this, (object _, RefreshUCFinanzInstitutViewModelMessage m) =>
        {
            SaveStateTreeView();
            // This is a plain reload; the save and restore around it are what distinguish this
            // refresh from the Aktualisieren command, which reloads without them.
            FinanzInstitutAktualisierenExecute();
            LoadStateTreeView();
        });
        LoadedCommand = new RelayCommand(OnLoaded);
        FinanzInstitutAktualisierenCommand = new RelayCommand(FinanzInstitutAktualisierenExecute, FinanzInstitutAktualisierenCanExecute);
        FinanzInstitutNeuCommand = new RelayCommand(FinanzInstitutNeuExecute, FinanzInstitutNeuCanExecute);
        FinanzInstitutAendernCommand = new RelayCommand(FinanzInstitutAendernExecute, FinanzInstitutAendernCanExecute);
        FinanzInstitutLoeschenCommand = new RelayCommand(FinanzInstitutLoeschenExecute, FinanzInstitutLoeschenCanExecute);
        // The double-click command has no CanExecute, so it fires for any node.
        // FinanzInstitutAendernExecute itself opens the detail window only for debit-account
        // nodes.
        FinanzInstitutGridMouseDoubleClickCommand = new RelayCommand(FinanzInstitutAendernExecute);
        FinanzInstitutKontoStandardCommand = new RelayCommand(FinanzInstitutKontoStandardExecute, FinanzInstitutKontoStandardCanExecute);
    }

    #endregion

    /// <summary>
    /// Matched against AMAFIBCNrHauptsitz in GetFinanzInstitutLesen. An institution that has no
    /// clearing-bank record and carries this number is shown with the cash label and image.
    /// </summary>
    private const int DEFUALT_WERT_HAUPTSITZ_BAR = 99999;

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand FinanzInstitutAktualisierenCommand { get; private set; }

    public RelayCommand FinanzInstitutGridMouseDoubleClickCommand { get; private set; }

    public RelayCommand FinanzInstitutNeuCommand { get; private set; }

    public RelayCommand FinanzInstitutAendernCommand { get; private set; }

    public RelayCommand FinanzInstitutLoeschenCommand { get; private set; }

    public RelayCommand FinanzInstitutKontoStandardCommand { get; private set; }

    #endregion

    #region Properties

    /// <summary>
    /// The <see cref="MDataChanged" /> property's name.
    /// </summary>
    public const string MDataChangedPropertyName = "MDataChanged";

    private bool _mDataChanged;

    public bool MDataChanged
    {
        get => _mDataChanged;

        set
        {
            if (_mDataChanged == value)
            {
                return;
            }
            _mDataChanged = value;
            OnPropertyChanged(MDataChangedPropertyName);
        }
    }

    /// <summary>
    /// Set just before each StartFinanzInstitutDetail call: true for a new account and false for
    /// editing an existing one. The detail window then starts either empty or from a copy of
    /// AktuellesFinanzInstitutKonto.
    /// </summary>
    private bool MNeuModus = true;

    /// <summary>
    /// The <see cref="NurAnzeigen" /> property's name.
    /// </summary>
    public const string NurAnzeigenPropertyName = "NurAnzeigen";

    private bool _nurAnzeigen;

    /// <summary>
    /// Filled by SetNurAnzeigen from the logged-in user's permission, which happens on each load.
    /// When true, SetToolTipText switches the edit button to its display-only text.
    /// </summary>
    public bool NurAnzeigen
    {
        get => _nurAnzeigen;

        set
        {
            if (_nurAnzeigen == value)
            {
                return;
            }
            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="NurAnzeigenInvers" /> property's name.
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

    private bool _nurAnzeigenInvers;

    /// <summary>
    /// Kept as the exact negation of NurAnzeigen by SetNurAnzeigen, so bindings can use either
    /// value without a converter.
    /// </summary>
    public bool NurAnzeigenInvers
    {
        get => _nurAnzeigenInvers;

        set
        {
            if (_nurAnzeigenInvers == value)
            {
                return;
            }
            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="ButtonTextAendernAnzeigen" /> property's name.
    /// </summary>
    public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";

    private string _ButtonTextAendernAnzeigen = string.Empty;

    /// <summary>
    /// Set together with the shortcut text by SetToolTipText, to the display texts when NurAnzeigen
    /// is true and to the edit texts otherwise.
    /// </summary>
    public string ButtonTextAendernAnzeigen
    {
        get => _ButtonTextAendernAnzeigen;

        set
        {
            if (_ButtonTextAendernAnzeigen == value)
            {
                return;
            }
            _ButtonTextAendernAnzeigen = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="ButtonTextAendernAnzeigenShortcut" /> property's name.
    /// </summary>
    public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";

    private string _buttonTextAendernAnzeigenShortcut = string.Empty;

    public string ButtonTextAendernAnzeigenShortcut
    {
        get => _buttonTextAendernAnzeigenShortcut;

        set
        {
            if (_buttonTextAendernAnzeigenShortcut == value)
            {
                return;
            }
            _buttonTextAendernAnzeigenShortcut = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="AktuellesFinanzInstitutKonto" /> property's name.
    /// </summary>
    public const string AktuellesFinanzInstitutKontoPropertyName = "AktuellesFinanzInstitutKonto";

    private AMAMOLOFinanzInstitutKonto _aktuellesFinanzInstitutKonto;

    /// <summary>
    /// Taken from the selected debit-account node before editing or changing the default.
    /// StartFinanzInstitutDetail in edit mode reads it, so it must be set before that call.
    /// </summary>
    public AMAMOLOFinanzInstitutKonto AktuellesFinanzInstitutKonto
    {
        get => _aktuellesFinanzInstitutKonto;

        set
        {
            if (_aktuellesFinanzInstitutKonto == value)
            {
                return;
            }
            _aktuellesFinanzInstitutKonto = value;
            OnPropertyChanged(AktuellesFinanzInstitutKontoPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="ListTreeViewFinanzInstitut" /> property's name.
    /// </summary>
    public const string ListTreeViewFinanzInstitutPropertyName = "ListTreeViewFinanzInstitut";

    private ObservableCollection<FinanzInstitutObjekt> _listTreeViewFinanzInstitut = new();

    /// <summary>
    /// Root nodes of the tree. GetFinanzInstitutLesen clears and refills this same instance instead
    /// of replacing it, so a bound control keeps observing one collection.
    /// </summary>
    public ObservableCollection<FinanzInstitutObjekt> ListTreeViewFinanzInstitut
    {
        get => _listTreeViewFinanzInstitut;

        set
        {
            if (_listTreeViewFinanzInstitut == value)
            {
                return;
            }
            _listTreeViewFinanzInstitut = value;
            OnPropertyChanged(ListTreeViewFinanzInstitutPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="ListFinanzInstitut" /> property's name.
    /// </summary>
    public const string ListFinanzInstitutPropertyName = "ListFinanzInstitut";

    private ObservableCollection<AMAMOLOFinanzInstitut> _listFinanzInstitut;

    /// <summary>
    /// Flat list of the active institutions from the last read. It is null until the first load;
    /// OnLoaded uses null or empty to decide whether to read, and AOCleanup resets it to null so
    /// the next load reads again.
    /// </summary>
    public ObservableCollection<AMAMOLOFinanzInstitut> ListFinanzInstitut
    {
        get => _listFinanzInstitut;

        set
        {
            if (_listFinanzInstitut == value)
            {
                return;
            }
            _listFinanzInstitut = value;
            OnPropertyChanged(ListFinanzInstitutPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="SelectedItem" /> property's name.
    /// </summary>
    public const string SelectedItemPropertyName = "SelectedItem";

    private object _selectedItem = new();

    /// <summary>
    /// Holds whichever node is selected: an institution, a title, an account or a contract. The
    /// starting value is a bare object that matches none of the node types, so edit, delete and
    /// default start disabled.
    /// </summary>
    public object SelectedItem
    {
        get => _selectedItem;

        set
        {
            if (_selectedItem == value)
            {
                return;
            }

            _selectedItem = value;
            OnPropertyChanged(SelectedItemPropertyName);
            // These three commands depend on the node type of the selection, so their enabled
            // state is re-evaluated here on every change.
            FinanzInstitutAendernCommand.NotifyCanExecuteChanged();
            FinanzInstitutLoeschenCommand.NotifyCanExecuteChanged();
            FinanzInstitutKontoStandardCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// The <see cref="FocusedRow" /> property's name.
    /// </summary>
    public const string FocusedRowPropertyName = "FocusedRow";

    private object _focusedRow = new();

    /// <summary>
    /// Only stored and announced. Nothing in this class reads it.
    /// </summary>
    public object FocusedRow
    {
        get => _focusedRow;

        set
        {
            if (_focusedRow == value)
            {
                return;
            }

            _focusedRow = value;
            OnPropertyChanged(FocusedRowPropertyName);
        }
    }

    /// <summary>
    /// The <see cref="IsVisibleFibuKonto" /> property's name.
    /// </summary>
    public const string IsVisibleFibuKontoPropertyName = "IsVisibleFibuKonto";

    private Visibility _isVisibleFibuKonto;

    /// <summary>
    /// The default value of Visibility is Visible. GetMandantLohnEinstellungen sets this value, and
    /// each account node copies it when the tree is built, so a change shows only after the next
    /// rebuild.
    /// </summary>
    public Visibility IsVisibleFibuKonto
    {
        get => _isVisibleFibuKonto;

        set
        {
            if (_isVisibleFibuKonto == value)
            {
                return;
            }
            _isVisibleFibuKonto = value;
            OnPropertyChanged(IsVisibleFibuKontoPropertyName);
        }
    }

    #endregion


    #region Commands Methods

    /// <summary>
    /// Die UCFinanzInstitutGrid laden
    /// </summary>
    private void OnLoaded()
    {
        // Exceptions are logged and not rethrown, so a failed load leaves the view open with
        // whatever state it has.
        try
        {
            // Reads from the database only on the first load or when the list is empty. Reloading
            // the view later keeps the existing tree, while the permission and the button texts
            // are recomputed every time.
            if (ListFinanzInstitut == null || ListFinanzInstitut.Count == 0)
            {
                GetFinanzInstitutLesen();
            }

            SetNurAnzeigen();
            SetToolTipText();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /*-------------------------------------------------------FinanzInstitutAktualisieren*/
    /// <summary>
    /// FinanzInstitutAktualisierenExecute
    /// </summary>
    public void FinanzInstitutAktualisierenExecute()
    {
        // Rebuilds the whole tree without saving or restoring tree state. The messenger refresh
        // handler wraps this call with those steps.
        GetFinanzInstitutLesen();
    }

    /// <summary>
    /// FinanzInstitutAktualisierenCanExecute
    /// </summary>
    /// <returns></returns>
    public bool FinanzInstitutAktualisierenCanExecute()
    {
        return true;
    }

    /*-------------------------------------------------------FinanzInstitutNeu*/
    /// <summary>
    /// FinanzInstitutNeuExecute
    /// </summary>
    private void FinanzInstitutNeuExecute()
    {
        // The wait cursor is set outside the try block, and the finally block resets it even if
        // opening the detail window throws.
        AALGlobal.SetMouseCursorToWait();
        try
        {
            MNeuModus = true;
            // Blocks until the modal detail window closes, so the notification below is sent only
            // after the user has finished.
            StartFinanzInstitutDetail(MNeuModus);

            Messenger.Send<OnChangedLOFinanzinstitutKontoViewModel>(new OnChangedLOFinanzinstitutKontoViewModel());
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// FinanzInstitutNeuCanExecute
    /// </summary>
    /// <returns></returns>
    private bool FinanzInstitutNeuCanExecute()
    {
        return true;
    }

    /*-------------------------------------------------------FinanzInstitutAendern*/
    /// <summary>
    /// FinanzInstitutAendernExecute
    /// </summary>
    private void FinanzInstitutAendernExecute()
    {
        // Opens the detail window for the selected debit account, but only after confirming that
        // the record still exists in the database. Otherwise the user sees the record-not-found
        // message.
        AALGlobal.SetMouseCursorToWait();
        try
        {
            if (SelectedItem != null)
            {
                // Institution, title and contract nodes skip the detail window; the notification
                // below is still sent for them.
                if (SelectedItem is FinanzInstitutBelastungskonto)
                {
                    var belKonto = SelectedItem as FinanzInstitutBelastungskonto;
                    AktuellesFinanzInstitutKonto = belKonto.Belastungskonto;

                    var fiCount = 0;
                    using (var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);
                        // A count of 0 means the account was removed in the database after the
                        // tree was built. The window is then not opened, so a deleted record is
                        // never edited.
                        fiCount = AMADBLOFinanzInstitutKonto.CheckExist(mandantLohnContext, AktuellesFinanzInstitutKonto);
                    }

                    if (fiCount > 0)
                    {
                        MNeuModus = false;
                        StartFinanzInstitutDetail(MNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }

                // Sent for any non-null selection, even when no detail window was shown.
                Messenger.Send<OnChangedLOFinanzinstitutKontoViewModel>(new OnChangedLOFinanzinstitutKontoViewModel());
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// FinanzInstitutAendernCanExecute
    /// </summary>
    /// <returns></returns>
    private bool FinanzInstitutAendernCanExecute()
    {
        // Only debit-account nodes can be edited. The `is` test alone already rejects null.
        if (SelectedItem != null && SelectedItem is FinanzInstitutBelastungskonto)
        {
            return true;
        }

        return false;
    }

    /*-------------------------------------------------------FinanzInstitutLoeschen*/
    /// <summary>
    /// FinanzInstitutLoeschenExecute
    /// </summary>
    private void FinanzInstitutLoeschenExecute()
    {
        // Set by the first failing pre-delete check. The later checks are then skipped, so the
        // user sees only one warning and nothing is deleted.
        var lAbbruch = false;
        FinanzInstitutBelastungskonto BelKonto = null;
        FinanzInstitutObjekt fiForLoeschen = null;

        try
        {
            if (SelectedItem != null)
            {
                // An institution node is not removed from the database; it is deactivated by
                // clearing AMAFIAktiv. FinanzInstitutLoeschenCanExecute lets this run only when
                // the institution has no accounts.
                if (SelectedItem is FinanzInstitutObjekt)
                {
                    // No is the default button, so pressing Enter does not confirm the removal.
                    if (WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                        AOResource.MSG_Box_Belastungskonto_Loeschen_Text,
                        AOResource.MSG_Box_Belastungskonto_Loeschen_Titel,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        fiForLoeschen = (FinanzInstitutObjekt)SelectedItem;
                        if (fiForLoeschen.FinanzInstitut != null)
                        {
                            // The flag is changed on the in-memory object that Update then writes.
                            // The node is removed from the tree only after SaveChanges returns, so
                            // a failing save leaves it visible.
                            fiForLoeschen.FinanzInstitut.AMAFIAktiv = false;
                            using (var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);

                                AMADBLOFinanzInstitut.Update(mandantLohnContext, fiForLoeschen.FinanzInstitut, false);

                                mandantLohnContext.SaveChanges();
                            }
                            // Because SelectAllNurAktive reads only active institutions, the
                            // deactivated institution also stays out of the tree on later reloads.
                            ListTreeViewFinanzInstitut.Remove(fiForLoeschen);
                        }
                    }
                }

                if (SelectedItem is FinanzInstitutBelastungskonto)
                {
                    if (WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                        AOResource.MSG_Box_Belastungskonto_Loeschen_Text,
                        AOResource.MSG_Box_Belastungskonto_Loeschen_Titel,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        // A using declaration, so this context lives until the end of the
                        // confirmed block and is shared by all three checks and the delete.
                        using var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);

                        BelKonto = (FinanzInstitutBelastungskonto)SelectedItem;

                        #region Tests vor Loeschen

                        // First check: employee payouts that reference this account's AMAFIKID
                        // block the deletion.
                        if (AMADBLOMitarbeiterAuszahlung.CheckExist(mandantLohnContext, BelKonto.Belastungskonto.AMAFIKID) > 0)
                        {
                            // The cursor is reset before each warning so the user is not left with
                            // a wait cursor while the dialog is open.
                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                                                 AOResource.MSG_Box_FinanzinstitutKonto_Unternehmen_TestAuszahlung_loeschen,
                                                 AOResource.TXT_Hinweis,
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Warning);
                            lAbbruch = true;
                        }

                        if (!lAbbruch)
                        {
                            // Second check, counted twice: company payouts of type
                            // UnternehmensAuszahlung with status Ausbezahlt, and advances of type
                            // Vorschuss with status InBearbeitung. A count above zero in either
                            // blocks the deletion.
                            var lAnzUnVorschuss = AMADBLOMitarbeiterVorschuss.CheckExistUnternehmenAuszahlung(mandantLohnContext,
                                                                                                              BelKonto.Belastungskonto.AMAFIKID,
                                                                                                              AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.UnternehmensAuszahlung,
                                                                                                              AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Ausbezahlt);
                            var lAnzMitVorschuss = AMADBLOMitarbeiterVorschuss.CheckExistUnternehmenAuszahlung(mandantLohnContext,
                                                                                                               BelKonto.Belastungskonto.AMAFIKID,
                                                                                                               AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss,
                                                                                                               AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.InBearbeitung);
                            if (lAnzUnVorschuss > 0 || lAnzMitVorschuss > 0)
                            {
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                                                     AOResource.MSG_Box_FinanzinstitutKonto_Unternehmen_TestVorschuss_loeschen,
                                                     AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                                lAbbruch = true;
                            }
                        }

                        if (!lAbbruch)
                        {
                            // Third check: payment orders in status Bereit that use this account
                            // block the deletion.
                            var lAnzZAuftrag = AMADBLOZahlungsAuftrag.CheckExistFinanzInstitutKonto(mandantLohnContext,
                                                                                                    BelKonto.Belastungskonto.AMAFIKID,
                                                                                                    AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit);
                            if (lAnzZAuftrag > 0)
                            {
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                                                     AOResource.MSG_Box_FinanzinstitutKonto_Unternehmen_TestVZahlungsauftrag_loeschen,
                                                     AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                                lAbbruch = true;
                            }
                        }

                        if (!lAbbruch)
                        {
                            // Deletes the account, commits, and only then removes the node from
                            // its title node's list, so the tree changes only after a successful
                            // save.
                            AMADBLOFinanzInstitutKonto.Loeschen(mandantLohnContext, BelKonto.Belastungskonto);
                            mandantLohnContext.SaveChanges();
                            BelKonto.ParentObject.ListBelastungskonto.Remove(BelKonto);
                        }
                        #endregion
                    }
                }

                // Sent for any non-null selection, including a cancelled confirmation or a blocked
                // deletion.
                Messenger.Send<OnChangedLOFinanzinstitutKontoViewModel>(new OnChangedLOFinanzinstitutKontoViewModel());
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// FinanzInstitutLoeschenCanExecute
    /// </summary>
    /// <returns></returns>
    private bool FinanzInstitutLoeschenCanExecute()
    {
        // Debit-account nodes can always be deleted. Institution nodes can be deleted only when
        // they have no accounts. Title and contract nodes never can.
        if (SelectedItem == null)
        {
            return false;
        }

        if (SelectedItem is FinanzInstitutBelastungskonto || SelectedItem is FinanzInstitutObjekt)
        {
            if (SelectedItem is FinanzInstitutObjekt)
            {
                var fiObjSelf = (FinanzInstitutObjekt)SelectedItem;
                var fiKList = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();
                using (var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);
                    // Runs a database query every time the selection changes to an institution.
                    // For example, an institution whose AMAFIBCNrHauptsitz has two accounts
                    // returns false, and one with none returns true.
                    fiKList = AMADBLOFinanzInstitutKonto.SelectAll(mandantLohnContext, fiObjSelf.FinanzInstitut.AMAFIBCNrHauptsitz);
                }

                if (fiKList.Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /*-------------------------------------------------------FinanzInstitutKontoStandard*/
    /// <summary>
    /// FinanzInstitutKontoStandardExecute
    /// </summary>
    private void FinanzInstitutKontoStandardExecute()
    {
        // Makes the selected debit account the default. The state of its ancestor nodes is kept
        // across the rebuild that follows.
        AALGlobal.SetMouseCursorToWait();
        try
        {
            if (SelectedItem != null)
            {
                if (SelectedItem is FinanzInstitutBelastungskonto)
                {
                    var belKonto = SelectedItem as FinanzInstitutBelastungskonto;
                    AktuellesFinanzInstitutKonto = belKonto.Belastungskonto;

                    var fiCount = 0;
                    using var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);
                    // Like editing, this first confirms that the record still exists. A missing
                    // record shows the not-found message and changes nothing.
                    fiCount = AMADBLOFinanzInstitutKonto.CheckExist(mandantLohnContext, AktuellesFinanzInstitutKonto);

                    if (fiCount > 0)
                    {
                        // An account that is already the default is left as it is, with no
                        // database writes and no rebuild.
                        if (AktuellesFinanzInstitutKonto.AMAFIKDefault == false)
                        {
                            // Saved before the rebuild so LoadStateTreeView below can restore
                            // expansion once the tree has been refilled.
                            SaveStateTreeView();
                            //Default Konto zuruecksetzen
                            foreach (AMAMOLOFinanzInstitutKonto fik in AMADBLOFinanzInstitutKonto.SelectAll(mandantLohnContext))
                            {
                                if (fik.AMAFIKDefault)
                                {
                                    fik.AMAFIKDefault = false;
                                    AMADBLOFinanzInstitutKonto.Update(mandantLohnContext, fik, false);
                                }
                            }

                            var selBelkontoIndex = belKonto.ParentObject.ListBelastungskonto.IndexOf(belKonto);
                            belKonto.Belastungskonto.AMAFIKDefault = true;
                            // The reset accounts and the new default are written through the same
                            // context, and the single SaveChanges below commits them together.
                            AMADBLOFinanzInstitutKonto.Update(mandantLohnContext, belKonto.Belastungskonto, false);
                            mandantLohnContext.SaveChanges();
                            // The rebuild opens its own context and reads the saved state, so the
                            // new standard suffix and image appear on the right node.
                            GetFinanzInstitutLesen();
                            LoadStateTreeView();
                        }
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }

                    mandantLohnContext.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// FinanzInstitutKontoStandardCanExecute
    /// </summary>
    /// <returns></returns>
    private bool FinanzInstitutKontoStandardCanExecute()
    {
        // Enabled only for debit-account nodes, matching the type check in the Execute method.
        if (SelectedItem != null)
        {
            if (SelectedItem is FinanzInstitutBelastungskonto)
            {
                return true;
            }

            return false;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// UCFinanzInstitutGridViewModel-GetMandantLohnEinstellungen
    /// </summary>
    private void GetMandantLohnEinstellungen()
    {
        // If no wage mandant is loaded, IsVisibleFibuKonto keeps its previous value, or Visible on
        // first use.
        try
        {
            if (AALGlobal.GLMandantLohn != null)
            {
                // A value of 2 hides the Fibu account in the account nodes; any other value shows
                // it.
                if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 2)
                {
                    IsVisibleFibuKonto = Visibility.Collapsed;
                }
                else
                {
                    IsVisibleFibuKonto = Visibility.Visible;
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-SetNurAnzeigen
    /// </summary>
    private void SetNurAnzeigen()
    {
        // Reset first so that a permission removed since the last load does not leave the view
        // stuck in display-only mode. Only the Anzeigen code sets display-only; any other returned
        // code leaves editing enabled.
        NurAnzeigen = false;
        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
        {
            NurAnzeigen = true;
        }

        // Updated after NurAnzeigen, so both flags are consistent before SetToolTipText reads
        // NurAnzeigen.
        NurAnzeigenInvers = !NurAnzeigen;
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-SetToolTipText
    /// </summary>
    private void SetToolTipText()
    {
        // Must run after SetNurAnzeigen, which OnLoaded ensures by calling them in that order.
        if (NurAnzeigen)
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
        }
        else
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
        }
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-SaveStateTreeView
    /// </summary>
    public void SaveStateTreeView()
    {
        try
        {
            // Only sends a request; the tree view that receives it stores its own state. Callers
            // therefore send this before the collection is cleared.
            Messenger.Send<TreeViewSaveStateFinanzinstitutUCFinanzInstitutView>(new TreeViewSaveStateFinanzinstitutUCFinanzInstitutView());
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-LoadStateTreeView
    /// </summary>
    public void LoadStateTreeView()
    {
        try
        {
            // Must be sent after GetFinanzInstitutLesen has refilled ListTreeViewFinanzInstitut,
            // so that the saved state can be matched to the new nodes.
            Messenger.Send<TreeViewLoadStateFinanzinstitutUCFinanzInstitutView>(new TreeViewLoadStateFinanzinstitutUCFinanzInstitutView());
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-FinanzInstitutLesen
    /// </summary>
    private void GetFinanzInstitutLesen()
    {
        // A running counter that gives title and institution nodes their KeyID. Account and
        // contract nodes instead get keys from PerfectlyHashThem of AMAFIBCNrHauptsitz and their
        // own ID. Example: a type 1 institution first gets 1 for its account title, 2 for its
        // contract title and 3 for itself; a following institution of another type gets 4 for its
        // title and 5 for itself.
        long lKeyIDbase = 0;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // Runs first so that IsVisibleFibuKonto is current before it is copied into each
            // account node.
            GetMandantLohnEinstellungen();

            // Cleared before reading, so a reload never duplicates nodes.
            ListTreeViewFinanzInstitut.Clear();
            using (var mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);
                ListFinanzInstitut = AMADBLOFinanzInstitut.SelectAllNurAktive(mandantLohnContext);

                foreach (AMAMOLOFinanzInstitut fi in ListFinanzInstitut)
                {
                    var fiObjTree = new FinanzInstitutObjekt();
                    // An institution with a clearing-bank record shows that record's bank name and
                    // a logo looked up by AMAFIBCNrHauptsitz. Without one, only the cash number
                    // sets a label and image; any other institution keeps the node's default label
                    // and image.
                    if (fi.ClearingBankenstamm != null)
                    {
                        fiObjTree.NodeBezeichnung = fi.ClearingBankenstamm.ASYBCBName;
                        fiObjTree.NodeBitmapImage = AOLOTools.GetFinanzInstitutLogo(fi.AMAFIBCNrHauptsitz);
                    }
                    else
                    {
                        if (fi.AMAFIBCNrHauptsitz == DEFUALT_WERT_HAUPTSITZ_BAR)
                        {
                            fiObjTree.NodeBezeichnung = AOResource.COM_FinanzInstitutKontoArt_Bar;
                            fiObjTree.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgLohnverarbeitung;
                        }
                    }

                    fiObjTree.FinanzInstitut = fi;

                    //Titel Belastungskoten
                    var titelObjBel = new TitelObjektBelastungskonto();
                    titelObjBel.ParentObject = fiObjTree;
                    titelObjBel.NodeBezeichnung = AOResource.TXT_Belastungskonten;

                    foreach (AMAMOLOFinanzInstitutKonto fik in AMADBLOFinanzInstitutKonto.SelectAll(mandantLohnContext, fi.AMAFIBCNrHauptsitz))
                    {
                        // Accounts of kind 1 become Konto nodes with an owner text, kind 2 become
                        // Bar nodes without one, and any other kind is not added to the tree.
                        if (fik.AMAFIKArtFinanzInstitutKonto == 1)  //1=Konto, 2=Bar
                        {
                            FinanzInstitutBelastungskontoKonto fibk = new FinanzInstitutBelastungskontoKonto();
                            fibk.ParentObject = titelObjBel;

                            // The default account gets the standard image and the Standard text in
                            // parentheses after its name. For example, Lohnkonto becomes Lohnkonto
                            // followed by that text.
                            if (fik.AMAFIKDefault)
                            {
                                fibk.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgFinanzInstitutKontoStandard;
                                fibk.NodeBezeichnung = fik.AMAFIKKontoBezeichnung + " (" + AOResource.TXT_Standard + ")";
                            }
                            else
                            {
                                fibk.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgFinanzInstitutKonto;
                                fibk.NodeBezeichnung = fik.AMAFIKKontoBezeichnung;
                            }

                            fibk.Belastungskonto = fik;

                            if (fibk.Belastungskonto != null)
                            {
                                fibk.KontoInhaberText = GetKontoinhaberText(fibk.Belastungskonto);
                            }

                            fibk.IsVisibleFibuKonto = IsVisibleFibuKonto;
                            // Combining the institution number with the account ID gives account
                            // nodes of different institutions distinct keys, separate from the
                            // sequential counter.
                            fibk.KeyID = AOUTools.PerfectlyHashThem(fi.AMAFIBCNrHauptsitz, fik.AMAFIKID);
                            titelObjBel.ListBelastungskonto.Add(fibk);
                        }
                        else if (fik.AMAFIKArtFinanzInstitutKonto == 2)  //1=Konto, 2=Bar
                        {
                            FinanzInstitutBelastungskontoBar fibk = new FinanzInstitutBelastungskontoBar();
                            fibk.ParentObject = titelObjBel;

                            if (fik.AMAFIKDefault)
                            {
                                fibk.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgFinanzInstitutKontoStandard;
                                fibk.NodeBezeichnung = fik.AMAFIKKontoBezeichnung + " (" + AOResource.TXT_Standard + ")";
                            }
                            else
                            {
                                fibk.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgFinanzInstitutKonto;
                                fibk.NodeBezeichnung = fik.AMAFIKKontoBezeichnung;
                            }

                            fibk.Belastungskonto = fik;

                            fibk.IsVisibleFibuKonto = IsVisibleFibuKonto;
                            fibk.KeyID = AOUTools.PerfectlyHashThem(fi.AMAFIBCNrHauptsitz, fik.AMAFIKID);
                            titelObjBel.ListBelastungskonto.Add(fibk);
                        }
                    }

                    // The account title is always added, even when the institution has no
                    // accounts, so every institution node has at least one child.
                    lKeyIDbase += 1;
                    titelObjBel.KeyID = lKeyIDbase;
                    fiObjTree.ListTitel.Add(titelObjBel);

                    // Only this institution kind gets a second title node, holding its contracts,
                    // so the counter advances by three here instead of two.
                    if (fiObjTree.FinanzInstitut.AMAFIArtFinanzInstitut == 1) //1=EBanking
                    {
                        //Titel EBankingVertrag
                        var titelObjV = new TitelObjektVertrag();
                        titelObjV.ParentObject = fiObjTree;
                        titelObjV.NodeBezeichnung = AOResource.TXT_EBanking_Vertraege;

                        foreach (AMAMOLOFinanzInstitutVertrag fiv in AMADBLOFinanzInstitutVertrag.SelectAll(mandantLohnContext, fi.AMAFIBCNrHauptsitz))
                        {
                            var fvTitel = new FinanzInstitutVertrag();
                            fvTitel.ParentObject = titelObjV;
                            fvTitel.NodeBezeichnung = fiv.AMAFIVVertrag;
                            fvTitel.Vertrag = fiv;
                            fvTitel.KeyID = AOUTools.PerfectlyHashThem(fi.AMAFIBCNrHauptsitz, fiv.AMAFIVID);
                            titelObjV.ListVertrag.Add(fvTitel);
                        }

                        lKeyIDbase += 1;
                        titelObjV.KeyID = lKeyIDbase;
                        fiObjTree.ListTitel.Add(titelObjV);
                    }

                    // The institution's key is assigned after its title keys, so it is always the
                    // highest key within its own group.
                    lKeyIDbase += 1;
                    fiObjTree.KeyID = lKeyIDbase;
                    ListTreeViewFinanzInstitut.Add(fiObjTree);
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// UCFinanzInstitutGridViewModel-GetKontoinhaberText
    /// </summary>
    /// <param name="pBelastungskonto"></param>
    /// <returns></returns>
    private string GetKontoinhaberText(AMAMOLOFinanzInstitutKonto pBelastungskonto)
    {
        // Builds one line describing the account owner from a name, a postal code, a place and a
        // country code. Any part that is missing is simply left out.
        var lKonInhaberText = string.Empty;
        AAPMOMandant mandantMitAdresse = null;
        var name1 = string.Empty;
        var plz = string.Empty;
        var ort = string.Empty;
        var landCD = string.Empty;
        int? plzOrdnungNr = null;
        var lPlzText = string.Empty;

        try
        {
            // The address comes from the mandant record in the application database when the flag
            // is set, and from the account's own owner fields otherwise.
            if (pBelastungskonto.AMAFIKAdresseVonUnternehmen)
            {
                // Without a loaded wage mandant nothing is read, all parts stay empty, and the
                // method returns an empty text.
                if (AALGlobal.GLMandantLohn != null)
                {
                    using var appContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
                    AOApplikationContextCore.CheckDbConnectionOpen(appContext);
                    mandantMitAdresse = AAPDBMandant.SelectOne(appContext, new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID });
                }

                if (mandantMitAdresse != null)
                {
                    name1 = mandantMitAdresse.AAPMAFirmenname;
                    plz = mandantMitAdresse.AAPMAPlz;
                    ort = mandantMitAdresse.AAPMAOrt;
                    landCD = mandantMitAdresse.AAPMALandCD;
                    plzOrdnungNr = mandantMitAdresse.AAPMAOrdnungsNrPlz;
                }
            }
            else
            {
                name1 = pBelastungskonto.AMAFIKInhaberName;
                landCD = pBelastungskonto.AMAFIKInhaberLandCD;
                plz = pBelastungskonto.AMAFIKInhaberPlz;
                ort = pBelastungskonto.AMAFIKInhaberOrt;
                plzOrdnungNr = pBelastungskonto.AMAFIKInhaberOrdnungsNrPlz;
            }

            if (!string.IsNullOrEmpty(name1))
            {
                lKonInhaberText = name1;
            }

            // Postal code and place are joined with a space. For example, 10115 and Berlin give
            // "10115 Berlin".
            if (!string.IsNullOrEmpty(plz))
            {
                lPlzText = plz;
            }

            if (!string.IsNullOrEmpty(ort))
            {
                lPlzText = lPlzText + " " + ort;
            }
            else
            {
                lPlzText = ort;
            }

            if (!string.IsNullOrEmpty(landCD))
            {
                // The country code is prefixed only when the postal-code order number is missing
                // or 0. For example, DE, 10115 and Berlin with no order number give "DE - 10115
                // Berlin".
                if (!plzOrdnungNr.HasValue || (plzOrdnungNr.HasValue && plzOrdnungNr == 0))
                {
                    if (!string.IsNullOrEmpty(landCD))
                    {
                        lPlzText = landCD + " - " + lPlzText;
                    }
                }
            }

            // A name is joined to the address part with a comma, for example "name1, DE - 10115
            // Berlin". Without a name, only the address part is returned.
            if (!string.IsNullOrEmpty(lKonInhaberText))
            {
                lKonInhaberText = lKonInhaberText + ", " + lPlzText;
            }
            else
            {
                lKonInhaberText = lPlzText;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }

        // If an exception occurs, it is logged and the text built up to that point is returned.
        return lKonInhaberText;
    }

    /// <summary>
    /// FinanzInstitutGridVm-StartFinanzInstitutDetail
    /// </summary>
    /// <param name="pNeuModus"></param>
    private void StartFinanzInstitutDetail(bool pNeuModus)
    {
        try
        {
            // Dims the main module with the current global opacity value while the modal window is
            // open. The finally block always sets it back to 100, even after an error.
            Messenger.Send<OpacityChangedUCMainModuleViewModelMessage>(
                new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            var winFIDetail = new WIFinanzInstitutDetailView();
            WIFinanzInstitutDetailViewModel WIFiDetailVM = null;

            // Reuses the view model the window created, but only if its type is exactly
            // WIFinanzInstitutDetailViewModel. A subclass does not match, and a new instance is
            // then assigned.
            if (winFIDetail.DataContext != null &&
                winFIDetail.DataContext.GetType() == typeof(WIFinanzInstitutDetailViewModel))
            {
                WIFiDetailVM = (WIFinanzInstitutDetailViewModel)winFIDetail.DataContext;
            }
            else
            {
                WIFiDetailVM = new WIFinanzInstitutDetailViewModel();
                winFIDetail.DataContext = WIFiDetailVM;
            }

            // A null start account opens the window for a new account. In edit mode the window
            // gets a DeepClone of AktuellesFinanzInstitutKonto, which must already be set by the
            // caller.
            if (pNeuModus)
            {
                WIFiDetailVM.StartFinanzInstitutKonto = null;
            }

            if (pNeuModus == false)
            {
                WIFiDetailVM.StartFinanzInstitutKonto = AktuellesFinanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
            }

            // Owned by the main window and centred on it, so the dialog stays in front of the
            // application.
            winFIDetail.Owner = Application.Current.MainWindow;
            winFIDetail.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WIFiDetailVM.StartOwnerWindow = winFIDetail;
            // Blocks until the user closes the window. The cleanup below therefore runs after the
            // dialog has finished.
            winFIDetail.ShowDialog();

            // Cleanup runs only if the window implements IAOCleanup; otherwise the as-cast yields
            // null and the call is skipped.
            IAOCleanup cl = winFIDetail as IAOCleanup;
            cl?.AOCleanup();
            WIFiDetailVM = null;
            winFIDetail = null;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            Messenger.Send<OpacityChangedUCMainModuleViewModelMessage>(
                new OpacityChangedUCMainModuleViewModelMessage(100));
        }
    }

    /*----AOCleanup-------------------------------------------------*/
    /// <summary>
    /// FinanzInstitutGridViewModel-AOCleanup
    /// </summary>
    public void AOCleanup()
    {
        // Setting the list to null makes the next OnLoaded read from the database again. Clearing
        // the tree empties the bound control.
        ListFinanzInstitut = null;
        ListTreeViewFinanzInstitut.Clear();
        // Removes this instance's registrations, including the refresh handler, so that later
        // refresh messages do not reach it.
        Messenger.UnregisterAll(this);
        Messenger.Unregister<RefreshUCFinanzInstitutViewModelMessage>(this);
        Messenger.UnregisterAll(this);
        // The ObservableRecipient hook that runs when the recipient becomes inactive.
        OnDeactivated();
    }
}
#pragma warning restore CA1806 // Do not ignore method results
