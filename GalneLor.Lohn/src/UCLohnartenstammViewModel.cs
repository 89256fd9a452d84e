/*
 * Backs the wage-type master list view. It loads every wage type for the current payroll calendar
 * year into a grid list and tracks the selected row. It opens a modal detail dialog to create,
 * edit or copy an entry and deletes entries after a confirmation. It also prints a master-data
 * report. Rows come back from the dialog through messenger messages that replace the selected row
 * or append a new one. The user's permission decides whether new, copy and delete are allowed, and
 * the Loaded step sets up permissions, field visibility, button text and title in a fixed order.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn.Auswertungen.Lohnart;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using GalneLor.Report;
using static GalneLor.Global.AALGlobal;

namespace GalneLor.Lohn;

public class UCLohnartenstammViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// Wires the list-update message, creates the commands and reads the client payroll settings.
    /// The commands must exist before any property setter that calls NotifyCanExecuteChanged runs,
    /// which is why they are created here before GetMandantLohnEinstellungen.
    /// </summary>
    public UCLohnartenstammViewModel()
    {
        // SetInList replaces the currently selected row and focuses it. AddInList appends the row.
        // Any other ListAction value is ignored.
        WeakReferenceMessenger.Default.Register<UCLohnartenstammViewModel, SetOrAddInListUCLohnartenstammViewModelMessage>(this, (r, m) =>
        {
            if (m.ListAction == MessageEnumListAction.SetInList)
            {
                SetLohnartInListe(m.Lohnart, true);
            }
            else if (m.ListAction == MessageEnumListAction.AddInList)
            {
                AddLohnartInListe(m.Lohnart);
            }
        });

        LoadedCommand = new RelayCommand(OnLoaded);
        KeyDownCommand = new RelayCommand<System.Windows.Input.KeyEventArgs>(OnKeyDown);
        AktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
        // Double-click reuses the edit action but skips AendernCanExecute. AendernExecute checks
        // for a null selection itself.
        GridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
        LohnartNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
        LohnartAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
        LohnartLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
        LohnartKopierenCommand = new RelayCommand(KopierenExecute, KopierenCanExecute);
        LohnartenstammCommand = new RelayCommand(LohnartenstammExecute, LohnartenstammCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);

        GetMandantLohnEinstellungen();
    }

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }
    public RelayCommand AktualisierenCommand { get; private set; }
    public RelayCommand GridMouseDoubleClickCommand { get; private set; }
    public RelayCommand LohnartNeuCommand { get; private set; }
    public RelayCommand LohnartAendernCommand { get; private set; }
    public RelayCommand LohnartLoeschenCommand { get; private set; }
    public RelayCommand LohnartKopierenCommand { get; private set; }
    public RelayCommand LohnartenstammCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }

    #region Properties
    public const string AktuelleLohnartPropertyName = nameof(AktuelleLohnart);
    /// <summary>
    /// Starts as an empty object rather than null, so AendernCanExecute and KopierenCanExecute
    /// return true before the grid has selected anything.
    /// </summary>
    private AMAMOLOLohnart _aktuelleLohnart = new();
    public AMAMOLOLohnart AktuelleLohnart
    {
        get => _aktuelleLohnart;
        set
        {
            // Besides the property change, the three commands that need a selection re-evaluate
            // their CanExecute here.
            if (_aktuelleLohnart == value) { return; }

            _aktuelleLohnart = value;
            OnPropertyChanged(AktuelleLohnartPropertyName);
            LohnartAendernCommand.NotifyCanExecuteChanged();
            LohnartLoeschenCommand.NotifyCanExecuteChanged();
            LohnartKopierenCommand.NotifyCanExecuteChanged();
        }
    }
    public const string ListLohnartPropertyName = nameof(ListLohnart);
    private ObservableCollection<AMAMOLOLohnart> _listLohnart = new();
    public ObservableCollection<AMAMOLOLohnart> ListLohnart
    {
        get => _listLohnart;
        set
        {
            // Only replacing the whole collection notifies the report command. Add and Remove on
            // the collection do not pass through here, so callers that change rows notify
            // LohnartenstammCommand themselves.
            if (_listLohnart == value) { return; }

            _listLohnart = value;
            OnPropertyChanged(ListLohnartPropertyName);
            LohnartenstammCommand.NotifyCanExecuteChanged();
        }
    }
    public const string FibuVerknuepfungPropertyName = nameof(FibuVerknuepfung);
    /// <summary>
    /// Copied from the client payroll settings. The values 1 and 3 make the finance account field
    /// visible, as handled in SetVisiblityFelder.
    /// </summary>
    private int _fibuVerknuepfung;
    public int FibuVerknuepfung
    {
        get => _fibuVerknuepfung;
        set
        {
            if (_fibuVerknuepfung == value) { return; }

            _fibuVerknuepfung = value;
            OnPropertyChanged(FibuVerknuepfungPropertyName);
        }
    }
    public const string VisibilityFibuKontoPropertyName = nameof(VisibilityFibuKonto);
    private bool _visibilityFibuKonto = false;
    public bool VisibilityFibuKonto
    {
        get => _visibilityFibuKonto;
        set
        {
            if (_visibilityFibuKonto == value) { return; }

            _visibilityFibuKonto = value;
            OnPropertyChanged(VisibilityFibuKontoPropertyName);
        }
    }
    public const string AktuellesKalenderjahrVorhandenPropertyName = nameof(AktuellesKalenderjahrVorhanden);
    /// <summary>
    /// Set to false by CheckAktuellesKalenderjahrVorhanden when the global calendar year is 0.
    /// </summary>
    private bool _aktuellesKalenderjahrVorhanden = true;
    public bool AktuellesKalenderjahrVorhanden
    {
        get => _aktuellesKalenderjahrVorhanden;
        set
        {
            if (_aktuellesKalenderjahrVorhanden == value) { return; }

            _aktuellesKalenderjahrVorhanden = value;
            OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
        }
    }
    public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
    private bool _nurAnzeigen = false;
    public bool NurAnzeigen
    {
        get => _nurAnzeigen;
        set
        {
            if (_nurAnzeigen == value) { return; }

            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
            // The new, delete and copy commands depend on view-only mode.
            LohnartNeuCommand.NotifyCanExecuteChanged();
            LohnartLoeschenCommand.NotifyCanExecuteChanged();
            LohnartKopierenCommand.NotifyCanExecuteChanged();
        }
    }
    public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
    /// <summary>
    /// Kept as the negation of NurAnzeigen by SetNurAnzeigen, for bindings that need the opposite
    /// flag.
    /// </summary>
    private bool _nurAnzeigenInvers;
    public bool NurAnzeigenInvers
    {
        get => _nurAnzeigenInvers;
        set
        {
            if (_nurAnzeigenInvers == value) { return; }

            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }
    public const string TextPropertyName = nameof(Text);
    private string _text = string.Empty;
    public string Text
    {
        get => _text;
        set
        {
            if (_text == value) { return; }

            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }
    public const string ButtonTextAendernAnzeigenPropertyName = nameof(ButtonTextAendernAnzeigen);
    /// <summary>
    /// Holds either the "Anzeigen" or the "Aendern" resource text, chosen by SetToolTipText from
    /// NurAnzeigen.
    /// </summary>
    private string _ButtonTextAendernAnzeigen = string.Empty;
    public string ButtonTextAendernAnzeigen
    {
        get => _ButtonTextAendernAnzeigen;
        set
        {
            if (_ButtonTextAendernAnzeigen == value) { return; }

            _ButtonTextAendernAnzeigen = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
        }
    }
    public const string ButtonTextAendernAnzeigenShortcutPropertyName = nameof(ButtonTextAendernAnzeigenShortcut);
    private string _buttonTextAendernAnzeigenShortcut = string.Empty;
    public string ButtonTextAendernAnzeigenShortcut
    {
        get => _buttonTextAendernAnzeigenShortcut;
        set
        {
            if (_buttonTextAendernAnzeigenShortcut == value) { return; }

            _buttonTextAendernAnzeigenShortcut = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
        }
    }

    public const string FontFamilyPropertyName = nameof(FontFamily);
    /// <summary>
    /// Taken from the user configuration at construction and read again in OnLoaded.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
    {
        get => _fontFamily;
        set
        {
            if (_fontFamily == value) { return; }

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }
    #endregion

    #region Methoden
    /// <summary>
    /// Reloads the list for the global calendar year under a wait cursor. It is always enabled.
    /// </summary>
    private void AktualisierenExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        // Alle Lohnarten lesen
        AlleLohnartenLesen(AALGlobal.GLLOKalenderJahr);

        AALGlobal.SetMouseCursorToNull();
    }

    public bool AktualisierenCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Holds the mode of the last dialog start. It is set immediately before each call to
    /// StartLohnartDetail and passed into it.
    /// </summary>
    private bool MNeuModus = true;
    /// <summary>
    /// Opens the detail dialog modally. In new mode StartLohnart is null. Otherwise it receives
    /// AktuelleLohnart through DeepClone, and pKopierModus additionally turns on copy mode. The
    /// main module's opacity is lowered first and is reset to 100 in finally, so it is restored
    /// even when opening fails.
    /// </summary>
    private void StartLohnartDetail(bool pNeuModus, bool pKopierModus = false)
    {
        try
        {
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            WILohnartDetailView wILohnartDetailView = new();
            WILohnartDetailViewModel wILohnartDetailViewModel;
            // Reuses the view's own view model only when its type is exactly
            // WILohnartDetailViewModel. For any other or missing DataContext a new one is created
            // and assigned.
            if (wILohnartDetailView.DataContext != null &&
                wILohnartDetailView.DataContext.GetType() == typeof(WILohnartDetailViewModel))
            {
                wILohnartDetailViewModel = (WILohnartDetailViewModel)wILohnartDetailView.DataContext;
            }
            else
            {
                wILohnartDetailViewModel = new();
                wILohnartDetailView.DataContext = wILohnartDetailViewModel;
            }

            // Reset on every start so that a reused view model does not keep copy mode from an
            // earlier run.
            wILohnartDetailViewModel.StartKopierModus = false;
            if (pNeuModus)
            {
                wILohnartDetailViewModel.StartLohnart = null;
            }
            else
            {
                wILohnartDetailViewModel.StartLohnart = AktuelleLohnart.DeepClone<AMAMOLOLohnart>();
                if (pKopierModus)
                {
                    wILohnartDetailViewModel.StartKopierModus = true;
                }
            }

            wILohnartDetailView.Owner = Application.Current.MainWindow;
            wILohnartDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wILohnartDetailViewModel.StartOwnerWindow = wILohnartDetailView;

            // Blocks until the dialog closes. Row changes made by the dialog reach this view model
            // through the SetOrAddInList message registered in the constructor.
            wILohnartDetailView.ShowDialog();

            // Only views that implement IAOCleanup get their cleanup call.
            if (wILohnartDetailView is IAOCleanup cleanup)
            {
                cleanup.AOCleanup();
            }
            wILohnartDetailViewModel = null;
            wILohnartDetailView = null;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
        }
    }

    private bool NeuCanExecute()
    {
        if (NurAnzeigen) { return false; }
        return true;
    }

    private void NeuExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            MNeuModus = true;
            StartLohnartDetail(MNeuModus);

            // Rows appended through AddLohnartInListe do not go through the ListLohnart setter, so
            // the report command is re-evaluated after the dialog closes.
            LohnartenstammCommand.NotifyCanExecuteChanged();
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
    /// Re-reads the selected row from the database purely as an existence check. The dialog still
    /// starts from AktuelleLohnart, not from the re-read record. If the record is gone, only the
    /// not-found message is shown.
    /// </summary>
    private void AendernExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            if (AktuelleLohnart != null)
            {
                AMAMOLOLohnart wLohnart = null;

                using (AOMandantLohnContextCore wDbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(wDbContext);
                    wLohnart = AMADBLOLohnart.SelectOne(wDbContext, AktuelleLohnart);
                }

                if (wLohnart != null)
                {
                    MNeuModus = false;
                    StartLohnartDetail(MNeuModus);
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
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
    /// Does not check NurAnzeigen. In view-only mode the same button is labelled as "show" by
    /// SetToolTipText and still opens the dialog.
    /// </summary>
    public bool AendernCanExecute()
    {
        if (AktuelleLohnart != null) { return true; }
        return false;
    }

    /// <summary>
    /// Works like AendernExecute but opens the dialog in copy mode. Afterwards it refreshes the
    /// report command, because the copy may have added a row.
    /// </summary>
    private void KopierenExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            if (AktuelleLohnart != null)
            {
                AMAMOLOLohnart wLohnart = null;

                using (AOMandantLohnContextCore wDbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(wDbContext);
                    wLohnart = AMADBLOLohnart.SelectOne(wDbContext, AktuelleLohnart);
                }

                if (wLohnart != null)
                {
                    MNeuModus = false;
                    StartLohnartDetail(MNeuModus, true);

                    LohnartenstammCommand.NotifyCanExecuteChanged();
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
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

    public bool KopierenCanExecute()
    {
        if (NurAnzeigen) { return false; }
        if (AktuelleLohnart != null) { return true; }
        return false;
    }

    /// <summary>
    /// Checks that the record still exists, then asks a Yes/No question that defaults to No and
    /// shows the wage type number. The wait cursor is only set once the user confirms. The same
    /// context serves both the lookup and the delete.
    /// </summary>
    private void LoeschenExecute()
    {
        if (AktuelleLohnart != null)
        {
            using (AOMandantLohnContextCore wDbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOLohnart wLohnart = AMADBLOLohnart.SelectOne(wDbContext, AktuelleLohnart);
                if (wLohnart != null)
                {
                    var msgBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                                                    string.Format(AOResource.MSG_Box_Lohnart_Loeschen_Text, wLohnart.AMALALohnartNr),
                                                                    AOResource.MSG_Box_Lohnart_Loeschen_Titel,
                                                                    MessageBoxButton.YesNo,
                                                                    MessageBoxImage.Question,
                                                                    MessageBoxResult.No);
                    if (msgBoxResult == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();

                            string wMessage = string.Empty;

                            // An empty or null message means the delete succeeded. Any other text
                            // is shown to the user as a warning, and the row stays in the list.
                            wMessage = AMADBLOLohnart.Loeschen(wDbContext, AktuelleLohnart);

                            // Runs whether or not Loeschen returned a message.
                            wDbContext.SaveChanges();

                            if (string.IsNullOrEmpty(wMessage))
                            {
                                // The row is removed from the collection directly, so the report
                                // command is notified by hand.
                                ListLohnart.Remove(AktuelleLohnart);
                                LohnartenstammCommand.NotifyCanExecuteChanged();
                            }
                            else
                            {
                                // Resets the cursor before the warning box so that the wait cursor
                                // does not stay up while the modal box is open. The finally block
                                // resets it again.
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, wMessage, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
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
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }
    }

    public bool LoeschenCanExecute()
    {
        if (NurAnzeigen) { return false; }
        if (AktuelleLohnart != null) { return true; }
        return false;
    }

    private void LohnartenstammExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            // A null result means no report was chosen, and then nothing is printed.
            XtraReport wReport = AORETool.ShowAuswahlReport(60, 6180);
            if (wReport != null)
            {
                // The report reads its own data for the global calendar year rather than using the
                // rows held in ListLohnart.
                wReport.DataSource = Lohnartenstamm.GetDatenLohnartenstamm(AALGlobal.GLLOKalenderJahr);
                AORETool.ShowRibbonPrintPreview(wReport);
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
    /// The report is only offered while the list holds at least one row. A null list also returns
    /// false.
    /// </summary>
    public bool LohnartenstammCanExecute()
    {
        if (ListLohnart != null && ListLohnart.Count > 0) { return true; }
        return false;
    }

    private void AbbruchExecute()
    {
        CloseFenster();
    }

    /// <summary>
    /// Runs the setup steps in a dependency order. Settings are read before visibility is computed
    /// from FibuVerknuepfung, and permissions are set before the button text that depends on
    /// NurAnzeigen.
    /// </summary>
    private void OnLoaded()
    {
        // BenutzerKonfigurationen
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;


        // WeakReferenceMessenger throws when the same recipient registers twice for one message
        // type. Unregistering first lets Loaded fire repeatedly.
        WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
        WeakReferenceMessenger.Default.Register<UCLohnartenstammViewModel, OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) =>
        {
            OnChangedLOGeschaeftsJahr();
        });

        // die Mandanten-Einstellungen lesen
        GetMandantLohnEinstellungen();

        // Alle Lohnarten lesen
        if (ListLohnart.Count == 0)
        {
            AlleLohnartenLesen(AALGlobal.GLLOKalenderJahr);
        }

        // Buttons aktivieren/deaktivieren
        SetNurAnzeigen();

        // Visibility setzen für Felder
        SetVisiblityFelder();

        // Text für Aendern/Anzeigen entsprechend setzen
        SetToolTipText();

        // prüfe ob gültige Kalenderjahr vorhanden ist
        CheckAktuellesKalenderjahrVorhanden();

        // Titel setzen
        SetTitel();

        AALGlobal.SetMouseCursorToNull();
    }

    /// <summary>
    /// Bound to KeyDownCommand but handles no keys.
    /// </summary>
    private void OnKeyDown(System.Windows.Input.KeyEventArgs pEventArgs)
    {
    }

    private void CloseFenster()
    {
        // Asks the main module to close this function's content view. The view model does not
        // close itself.
        WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALAlleFunktionen.LOHNARTENSTAMMVIEW));
    }

    /// <summary>
    /// Clears the current collection, then replaces it with a freshly read one, which fires the
    /// ListLohnart setter. If the read throws, the error is logged and the old, now empty
    /// collection remains.
    /// </summary>
    private void AlleLohnartenLesen(int pJahr)
    {
        try
        {
            ListLohnart.Clear();

            using (AOMandantLohnContextCore wDbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                ListLohnart = AMADBLOLohnart.SelectAllIncludeNoTracking(wDbContext, pJahr);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            // die erste Zeile selektieren
            SetSelektierungAufErsteZeile();
        }
    }

    private void SetSelektierungAufErsteZeile()
    {
        if (ListLohnart.Count > 0)
        {
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridRowUCLohnartenstammViewMessage(0));
        }
    }

    /// <summary>
    /// Appends the row and focuses it. For example, with 3 rows the new row lands at index 3 and
    /// the view is asked to focus row 3. IndexOf returns the first equal item, so an earlier equal
    /// row would be focused instead.
    /// </summary>
    public void AddLohnartInListe(AMAMOLOLohnart pLohnart)
    {
        ListLohnart.Add(pLohnart);
        int index = ListLohnart.IndexOf(pLohnart);
        WeakReferenceMessenger.Default.Send(new SetFocusedRowUCLohnartenstammViewMessage(index));
    }

    /// <summary>
    /// Replaces the selected row in place with the incoming object, keeping its position. For
    /// example, with [A, B, C] and B selected, index 1 gives [A, new, C] and focuses row 1 when
    /// pRowCursorSetzen is true. Rows with number 0 or below are ignored, as is a selection that is
    /// not found in the list.
    /// </summary>
    public void SetLohnartInListe(AMAMOLOLohnart pLohnart, bool pRowCursorSetzen)
    {
        if (pLohnart.AMALALohnartNr > 0)
        {
            int index = ListLohnart.IndexOf(AktuelleLohnart);
            if (index >= 0)
            {
                ListLohnart.RemoveAt(index);
                ListLohnart.Insert(index, pLohnart);
                if (index >= 0)
                {
                    if (pRowCursorSetzen)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowUCLohnartenstammViewMessage(index));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts from editable, then switches to view-only when the permission check for the logged-in
    /// user's security group returns AGRES. Setting NurAnzeigen refreshes the new, delete and copy
    /// commands.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;

        // AGRES == Nur anzeigen
        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                             60,
                                                             601000,
                                                             601020) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AGRES)
        {
            NurAnzeigen = true;
        }
        NurAnzeigenInvers = !NurAnzeigen;
    }

    private void SetVisiblityFelder()
    {
        try
        {
            // Only the values 1 and 3 show the finance account field. Every other value, including
            // the initial 0, hides it.
            if (FibuVerknuepfung == 1 || FibuVerknuepfung == 3)
            {
                VisibilityFibuKonto = true;
            }
            else
            {
                VisibilityFibuKonto = false;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    private void GetMandantLohnEinstellungen()
    {
        try
        {
            // Without client payroll settings FibuVerknuepfung keeps its current value.
            if (AALGlobal.GLMandantLohn != null)
            {
                FibuVerknuepfung = AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    private void SetToolTipText()
    {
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
    /// With a valid year the title becomes the wage types text, a dash and the year text. Without
    /// one, only the text returned by SetKalenderjahrText is shown.
    /// </summary>
    private void SetTitel()
    {
        try
        {
            AALStrukKalenderjahr wStrukKalenderjahr = AOUTools.SetKalenderjahrText();

            if (wStrukKalenderjahr.KalenderjahrVorhanden == true)
            {
                Text = AOResource.TXT_Lohnarten + " - " + wStrukKalenderjahr.KalenderjahrText;
            }
            else
            {
                Text = wStrukKalenderjahr.KalenderjahrText;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }


    /// <summary>
    /// Handles a change of the payroll year. The year flag is checked first, then the list is
    /// reloaded and the title is rebuilt for the new year.
    /// </summary>
    private void OnChangedLOGeschaeftsJahr()
    {
        // prüfe ob gültige Kalenderjahr vorhanden ist
        CheckAktuellesKalenderjahrVorhanden();

        // Alle Lohnarten lesen
        AlleLohnartenLesen(AALGlobal.GLLOKalenderJahr);

        // Titel setzen
        SetTitel();
    }

    private void CheckAktuellesKalenderjahrVorhanden()
    {
        // A calendar year of 0 counts as no valid year.
        if (AALGlobal.GLLOKalenderJahr == 0)
        {
            AktuellesKalenderjahrVorhanden = false;
            return;
        }
        AktuellesKalenderjahrVorhanden = true;
    }

    /// <summary>
    /// Releases state when the view is torn down. Setting AktuelleLohnart to null also refreshes
    /// the selection-dependent commands. Both message registrations are removed before the
    /// recipient's remaining registrations on its Messenger are dropped.
    /// </summary>
    public void AOCleanup()
    {
        // Collections
        ListLohnart.Clear();

        // Objects
        AktuelleLohnart = null;

        WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
        WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCLohnartenstammViewModelMessage>(this);
        Messenger.UnregisterAll(this);

        OnDeactivated();
    }
    #endregion
}
