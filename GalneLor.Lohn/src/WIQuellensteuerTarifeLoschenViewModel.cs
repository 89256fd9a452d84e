using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.WindowsUI;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn;

/// <summary>
/// View model for the dialog that deletes withholding-tax rate tables by canton for the current
/// payroll year. It lists the cantons with tables, enforces read-only rights and closes itself
/// through the messenger.
/// </summary>
public class WIQuellensteuerTarifeLoschenViewModel : ObservableRecipient, IAOCleanup
{
    #region Constructors

    public WIQuellensteuerTarifeLoschenViewModel()
    {
        // Commands initialisieren
        LoadedCommand = new RelayCommand(OnLoaded);
        // Closing is never vetoed. The handler always clears Cancel.
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        LoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    #endregion

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

    public RelayCommand AbbruchCommand { get; private set; }

    public RelayCommand LoeschenCommand { get; private set; }

    #endregion

    #region Properties

    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
    private Window _startOwnerWindow = new Window();

    public Window StartOwnerWindow
    {
        get => _startOwnerWindow;

        set
        {
            if (_startOwnerWindow == value)
            {
                return;
            }

            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    public const string DialogResultPropertyName = "DialogResult";

    /// <summary>
    /// Sets and gets the DialogResult property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    private bool _dialogResult;
    public bool DialogResult
    {
        get => _dialogResult;
        set
        {
            if (_dialogResult == value)
            {
                return;
            }

            _dialogResult = value;
            OnPropertyChanged(DialogResultPropertyName);
        }
    }

    public const string ResultPropertyName = "Result";

    private ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();
    /// <summary>
    /// Setzt und ruft den Wert von während der Löschung gefundene Meldungen ab.
    /// Änderungen an dieser Eigenschaft lösen das PropertyChanged-Ereignis aus. 
    /// </summary>
    public ObservableCollection<Mehrsprachigkeit> Result
    {
        get => _result;

        set
        {
            if (_result == value)
            {
                return;
            }

            _result = value;
            OnPropertyChanged(ResultPropertyName);
        }
    }

    public const string AktuellerContentPropertyName = "AktuellerContent";

    private UserControl _aktuellerContent = new UserControl();
    /// <summary>
    /// Sets and gets the AktuellerContent property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    public UserControl AktuellerContent
    {
        get => _aktuellerContent;

        set
        {
            if (_aktuellerContent == value)
            {
                return;
            }

            _aktuellerContent = value;
            OnPropertyChanged(AktuellerContentPropertyName);
        }
    }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";

    /// <summary>
    /// Sets and gets the NurAnzeigen property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    private bool _nurAnzeigen;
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

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

    /// <summary>
    /// Sets and gets the NurAnzeigenInvers property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    private bool _nurAnzeigenInvers;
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

    public const string TitelPropertyName = "Titel";

    private string _titel = string.Empty;

    public string Titel
    {
        get => _titel;

        set
        {
            if (_titel == value)
            {
                return;
            }

            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public const string TextPropertyName = "Text";

    private string _text = string.Empty;

    public string Text
    {
        get => _text;
        set
        {
            if (_text == value)
            {
                return;
            }

            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";

    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    /// <summary>
    /// Setzt und ruft den Wert von Schriftfamilie der Applikation ab.
    /// Änderungen an dieser Eigenschaft lösen das PropertyChanged-Ereignis aus. 
    /// </summary>
    public string FontFamily
    {
        get => _fontFamily;

        set
        {
            if (_fontFamily == value)
            {
                return;
            }

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    public const string ZoomValuePropertyName = "ZoomValue";

    /// <summary>
    /// Sets and gets the ZoomValue property.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    private double _zoomValue = 1.0;
    public double ZoomValue
    {
        get => _zoomValue;
        set
        {
            if (_zoomValue == value)
            {
                return;
            }

            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }

    public const string OpacityPropertyName = "Opacity";

    private double _opacity = 1.0;
    public double Opacity
    {
        get => _opacity;
        set
        {
            if (_opacity == value)
            {
                return;
            }

            _opacity = value;
            OnPropertyChanged(OpacityPropertyName);
        }
    }

    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
    /// <summary>
    /// Setzt und ruft den Wert der Eigenschaft EnterKeyTraversal ab.
    /// Änderungen an dieser Eigenschaft lösen das PropertyChanged-Ereignis aus. 
    /// </summary>
    public bool EnterKeyTraversal
    {
        get => _enterKeyTraversal;

        set
        {
            if (_enterKeyTraversal == value)
            {
                return;
            }

            _enterKeyTraversal = value;
            OnPropertyChanged(EnterKeyTraversalPropertyName);
        }
    }

    public const string ListQstKantonePropertyName = "ListQstKantone";

    private ObservableCollection<ASYMOKantone> _listQstKantone = new ObservableCollection<ASYMOKantone>();

    public ObservableCollection<ASYMOKantone> ListQstKantone
    {
        get => _listQstKantone;

        set
        {
            if (_listQstKantone == value)
            {
                return;
            }

            _listQstKantone = value;
            OnPropertyChanged(ListQstKantonePropertyName);
        }
    }

    public const string ListSelectedQSTKantonePropertyName = "ListSelectedQSTKantone";

    private List<object> _listSelectedQSTKantone = new List<object>();

    public List<object> ListSelectedQSTKantone
    {
        get => _listSelectedQSTKantone;

        set
        {
            if (_listSelectedQSTKantone == value)
            {
                return;
            }

            _listSelectedQSTKantone = value;
            OnPropertyChanged(ListSelectedQSTKantonePropertyName);

            // The delete button only re-evaluates when the selection list is replaced as a whole.
            // Adding to or removing from the existing list in place raises no notification, so the
            // button state would not change.
            LoeschenCommand.NotifyCanExecuteChanged();
        }
    }

    #endregion

    #region Behaviors

    private void OnLoaded()
    {
        // User settings are read again on every load. The field initialisers only saw the values
        // from when the object was constructed.
        EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // Hole alle Quellensteuer-Kantone
        AlleQSTKantoneLesen();

        // Rights are evaluated after the canton list is loaded, and focus is set last, once the
        // combo box has its items.
        SetNurAnzeigen();
        SetTitel();
        SetFocus();
    }

    private void OnClose(CancelEventArgs e)
    {
        // Mit e.Cancel = true kann man das Schliessen vom Window verhindern.
        e.Cancel = false;
    }

    /// <summary>
    /// Setzt das Löschen in Gang
    /// </summary>
    private void LoeschenExecute()
    {
        DialogResult = true;

        // With nothing selected the method does nothing: no confirmation and no delete. The
        // confirmation below defaults to No.
        if (ListSelectedQSTKantone != null && ListSelectedQSTKantone.Count > 0)
        {
            // Stelle Sicherheitsnachfrage
            if (WinUIMessageBox.Show(
                    Application.Current.MainWindow, AOResource.MSG_Box_QuellensteuerTarife_Loeschen_Text,
                    AOResource.MSG_Box_QuellensteuerTarife_Loeschen_Titel,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // One context is shared by all selected cantons. If a delete throws, the remaining
                // cantons are not processed. The error is logged and shown, and neither the success
                // box nor the close message is reached.
                try
                {
                    // Mouse Wait Cursor
                    AALGlobal.SetMouseCursorToWait();

                    // Applikation
                    using (AOApplikationContextCore applikationDbContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        // Prüfen und connect wenn DB-Verbindung geschlossen ist
                        AOApplikationContextCore.CheckDbConnectionOpen(applikationDbContext);

                        // Gehe durch die selektierten ASYMOKantone
                        foreach (string asymoKanton in ListSelectedQSTKantone)
                        {
                            if (!string.IsNullOrEmpty(asymoKanton))
                            {
                                // Lösche alle Quellensteuertarife zu diesem Kanton
                                AAPDBQuellensteuerTarife.LoeschenExecute(applikationDbContext, AALGlobal.GLLOKalenderJahr, asymoKanton);
                            }
                        }
                    }

                    // Mouse Wait Cursor auf null
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(
                        Application.Current.MainWindow,
                        AOResource.MSG_Box_QST_Tarife_Kanton_erfolgreich_geloescht, AOResource.TXT_Hinweis,
                        MessageBoxButton.OK, MessageBoxImage.Information);

                    // Schliesst die Win
                    Messenger.Send(new CloseWIQuellensteuerTarifeLoeschenViewMessage(MessageEnumCloseAction.Abbruch));
                }
                catch (Exception ex)
                {
                    // The innermost exception is logged, since the database layer can wrap the
                    // actual cause.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(
                        Application.Current.MainWindow,
                        ex.GetBaseException().Message, AOResource.TXT_Hinweis,
                        MessageBoxButton.OK, MessageBoxImage.Error);

                    // Cantons already deleted before the error are no longer listed.
                    AlleQSTKantoneLesen();
                }
                finally
                {
                    // This reset also runs when an exception ends the deletes early.
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }
    }

    /// <summary>
    /// Enabled only when the selection list exists and holds at least one entry. A null list counts
    /// as no selection.
    /// </summary>
    public bool LoeschenCanExecute()
    {
        // Prüfe ob ein selektierter Eintrag vorhanden ist
        if (ListSelectedQSTKantone != null)
        {
            return ListSelectedQSTKantone.Count > 0;
        }

        return false;
    }

    private void AbbruchExecute()
    {
        DialogResult = false;
        // Cancelling discards any collected messages before the close request is sent.
        Result = null;

        Messenger.Send(new CloseWIQuellensteuerTarifeLoeschenViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// Initialisierung nach OK oder Abbruch von Win
    /// </summary>
    private void InitData()
    {
        // Resets the dialog state so that a reused instance starts with no result and no
        // selection.
        DialogResult = false;
        Result = null;
        // The selection is cleared in place, so no change notification is raised for it.
        ListSelectedQSTKantone.Clear();
    }

    private void SetFocus()
    {
        // Mouse Wait Cursor auf null
        AALGlobal.SetMouseCursorToNull();

        // The string must match the name of the combo box in the view. Otherwise the focus request
        // finds no element.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIQuellensteuerTarifeLoeschenViewMessage("comboBoxEditKantone"));
    }

    /// <summary>
    /// Füllt die Property "NurAnzeigen"
    /// </summary>
    private void SetNurAnzeigen()
    {
        // The defaults are reset before the rights lookup, so a repeated load never keeps an
        // earlier read-only state.
        NurAnzeigen = false;
        // The inverse is kept as its own property next to NurAnzeigen, so views can bind either
        // one directly. Both must always be set together.
        NurAnzeigenInvers = true;

        // Hole Level Berechtigung des Benutzers
        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode berechtigungsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(
            AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60,
            601000, 601020);

        // Only the read-only code switches the dialog to display mode. Every other code returned
        // keeps it editable.
        if (berechtigungsCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurLesen)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    private void SetTitel()
    {
        Titel = AOResource.BUT_QuellensteuerTarife_Loeschen;
    }

    private void SetOpacity(int pOpacityInProzent)
    {
        // The percentage is converted to the 0 to 1 range that the Opacity binding expects.
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    /// <summary>
    /// Holt alle QST-Tarife-Kantone für das Jahr
    /// </summary>
    private void AlleQSTKantoneLesen()
    {
        try
        {
            // Mouse Wait Cursor
            AALGlobal.SetMouseCursorToWait();

            // A short-lived context is opened per read. It is disposed right after the grouped
            // query is copied into the list.
            using (AOApplikationContextCore applikationDbContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // Prüfen und connect wenn DB-Verbindung geschlossen ist
                AOApplikationContextCore.CheckDbConnectionOpen(applikationDbContext);

                // Alle QST-Tarife nach Kantonen gruppiert
                ListQstKantone = AAPDBQuellensteuerTarife.SelectGroupBy(applikationDbContext, AALGlobal.GLLOKalenderJahr);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally
        {
            // Mouse Wait Cursor auf null
            AALGlobal.SetMouseCursorToNull();
        }
    }

    #endregion

    #region IAOCleanup Mitglieder

    /// <summary>
    /// Methode, die explizit ausgeführt werden muss, um Bereinigungsvorgänge durchzuführen.
    /// </summary>
    public void AOCleanup()
    {
        // Beilibe Data löschen
        InitData();

        // Dadurch wird des WIQuellensteuerTarifeLoeschenViewModel ungültig.
        Messenger.UnregisterAll(this);

        // Called after all messenger registrations are removed, so the instance receives no
        // further messages once it is deactivated.
        OnDeactivated();
    }

    #endregion
}
