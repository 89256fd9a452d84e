/*
 * Drives a dialog that asks for a payout date before a payroll payment is released. On load it
 * copies user settings into bindable display properties and sets read-only mode from the user's
 * permission. It also sets the title, resets the data so the payout date is now and the minimum
 * date is one day earlier, and asks the view to focus an element. The OK command is enabled only
 * while AllPropertiesValid is true, and that flag is recomputed each time the IDataErrorInfo
 * indexer is queried. OK and cancel both close the view by sending a close message with an action,
 * and AOCleanup resets the data and unregisters this recipient from the messenger.
 */
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Report;
using GalneLor.Global;
using GalneLor.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
namespace GalneLor.Lohn;

public class WILohnverarbeitungFreigabeZahlungViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// Maps each queried property name to whether its last check passed, and ValidateProperties
    /// combines these into AllPropertiesValid. AuszahlungsDatum starts as false, so OK stays
    /// disabled until the indexer has checked that property at least once.
    /// </summary>
    private Dictionary<string, bool> ValidProperties;

    #region Properties

    #region StartOwnerWindow

    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
    /// <summary>
    /// Starts as a new Window, so the getter returns null only if null is assigned.
    /// </summary>
    private Window _startOwnerWindow = new Window();

    public Window StartOwnerWindow
    {
        get
        {
            return _startOwnerWindow;
        }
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

    #endregion

    #region StartLohndatenKopf

    public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
    /// <summary>
    /// OKExecute sends its close message only when this is set; with null, clicking OK just resets
    /// the cursor.
    /// </summary>
    private AMAMOLOLohndatenKopf _startLohndatenKopf;

    public AMAMOLOLohndatenKopf StartLohndatenKopf
    {
        get
        {
            return _startLohndatenKopf;
        }
        set
        {
            if (_startLohndatenKopf == value)
            {
                return;
            }

            _startLohndatenKopf = value;
            OnPropertyChanged(StartLohndatenKopfPropertyName);
        }
    }

    #endregion

    #region DialogResult

    public const string DialogResultPropertyName = "DialogResult";
    /// <summary>
    /// InitData resets this to false, and nothing in this class sets it to true.
    /// </summary>
    private bool _dialogResult = false;

    public bool DialogResult
    {
        get
        {
            return _dialogResult;
        }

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

    #endregion

    #region Result

    public const string ResultPropertyName = "Result";
    /// <summary>
    /// Starts as an empty collection, but InitData and AbbruchExecute both set it to null, so after
    /// loading it reads null.
    /// </summary>
    private ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();

    public ObservableCollection<Mehrsprachigkeit> Result
    {
        get
        {
            return _result;
        }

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
    #endregion

    #region AktuellerContent

    public const string AktuellerContentPropertyName = "AktuellerContent";
    private UserControl _aktuellerContent = new UserControl();

    public UserControl AktuellerContent
    {
        get
        {
            return _aktuellerContent;
        }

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
    #endregion

    #region NurAnzeigen

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    /// <summary>
    /// SetNurAnzeigen always sets this together with NurAnzeigenInvers as opposites; setting one
    /// elsewhere does not update the other.
    /// </summary>
    private bool _nurAnzeigen = false;

    public bool NurAnzeigen
    {
        get
        {
            return _nurAnzeigen;
        }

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
    #endregion

    #region NurAnzeigenInvers

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    private bool _nurAnzeigenInvers = false;

    public bool NurAnzeigenInvers
    {
        get
        {
            return _nurAnzeigenInvers;
        }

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
    #endregion

    #region Titel

    public const string TitelPropertyName = "Titel";
    private string _titel = string.Empty;

    public string Titel
    {
        set
        {
            if (_titel == value)
            {
                return;
            }

            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }

        get
        {
            return _titel;
        }
    }

    #endregion

    #region Text

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;

    public string Text
    {
        set
        {
            if (_text == value)
            {
                return;
            }

            _text = value;
            OnPropertyChanged(TextPropertyName);
        }

        get
        {
            return _text;
        }
    }

    #endregion

    #region FontFamily

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Read from the user configuration at construction and again in OnLoaded, so a change made
    /// between the two is picked up.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    public string FontFamily
    {
        get
        {
            return _fontFamily;
        }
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
    #endregion

    #region ZoomValue

    public const string ZoomValuePropertyName = "ZoomValue";
    /// <summary>
    /// The default 1.0 is replaced by AALGlobal.GLAktuellerZoomValue on load.
    /// </summary>
    private double _zoomValue = 1.0;

    public double ZoomValue
    {
        get
        {
            return _zoomValue;
        }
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
    #endregion

    #region Opacity

    public const string OpacityPropertyName = "Opacity";
    /// <summary>
    /// Written only by SetOpacity, which converts a percentage through
    /// AALGlobal.OpacityConvertPercentToDouble.
    /// </summary>
    private double _opacity = 1.0;

    public double Opacity
    {
        get
        {
            return _opacity;
        }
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

    #endregion

    #region EnterKeyTraversal

    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

    public bool EnterKeyTraversal
    {
        get
        {
            return _enterKeyTraversal;
        }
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

    #endregion

    #region AllPropertiesValid

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    /// <summary>
    /// OKCanExecute returns this value, so it alone decides whether OK is enabled; it starts false
    /// and is rewritten by ValidateProperties.
    /// </summary>
    private bool _allPropertiesValid = false;

    public bool AllPropertiesValid
    {
        get
        {
            return _allPropertiesValid;
        }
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
    #endregion

    #region NullText

    public const string NullTextPropertyName = "NullText";
    private string _nullText = GalneLor.Resources.Resources.AOResource.TXT_Pflichtfeld;

    public string NullText
    {
        get
        {
            return _nullText;
        }

        set
        {
            if (_nullText == value)
            {
                return;
            }

            _nullText = value;
            OnPropertyChanged(NullTextPropertyName);
        }
    }
    #endregion

    #region AuszahlungsDatum

    public const string AuszahlungsDatumPropertyName = "AuszahlungsDatum";
    /// <summary>
    /// The only property that ValidationDetail checks; a null value makes it return the
    /// required-field message and so disables OK.
    /// </summary>
    private DateTime? _auszahlungsDatum;

    public DateTime? AuszahlungsDatum
    {
        get
        {
            return _auszahlungsDatum;
        }
        set
        {
            if (_auszahlungsDatum == value)
            {
                return;
            }

            _auszahlungsDatum = value;
            OnPropertyChanged(AuszahlungsDatumPropertyName);
        }
    }
    #endregion

    #region MinAuszahlungsDatum

    public const string MinAuszahlungsDatumPropertyName = "MinAuszahlungsDatum";
    /// <summary>
    /// InitData sets this to one day before the load time, for example 09:30 the previous day for a
    /// load at 09:30; this class checks AuszahlungsDatum only for null, not against this bound.
    /// </summary>
    private DateTime? _minAuszahlungsDatum;

    public DateTime? MinAuszahlungsDatum
    {
        get
        {
            return _minAuszahlungsDatum;
        }
        set
        {
            if (_minAuszahlungsDatum == value)
            {
                return;
            }

            _minAuszahlungsDatum = value;
            OnPropertyChanged(MinAuszahlungsDatumPropertyName);
        }
    }
    #endregion

    #endregion

    /// CONSTRUCTOR
    public WILohnverarbeitungFreigabeZahlungViewModel()
    {
        // OKCommand gets OKCanExecute as its predicate, and the indexer calls
        // NotifyCanExecuteChanged so the button follows AllPropertiesValid.
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        OKCommand = new RelayCommand(OKExecute, OKCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);

        // The dictionary must exist before InitValidateDictonary, which clears it and adds to it.
        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();
    }

    #region RelayCommands

    public RelayCommand LoadedCommand
    {
        get;
        private set;
    }
    public RelayCommand<CancelEventArgs> CloseCommand
    {
        get;
        private set;
    }
    public RelayCommand AbbruchCommand
    {
        get;
        private set;
    }
    public RelayCommand OKCommand
    {
        get;
        private set;
    }
    public RelayCommand QSTHomepageCommand
    {
        get;
        private set;
    }

    #region Methoden LoadedCommand

    /// <summary>
    /// SetFocus runs last because it also resets the mouse cursor, ending any wait state once the
    /// title, permissions and data are set.
    /// </summary>
    private void OnLoaded()
    {
        //Wird in das Property von der UserControl geschrieben
        EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        SetNurAnzeigen();
        SetTitel();
        InitData();
        SetFocus();
    }
    #endregion

    #region Methoden CloseCommand
    /// <summary>
    /// Never cancels, so the window can always close; e is used without a null check, so the
    /// command must be given the closing event arguments.
    /// </summary>
    private void OnClose(CancelEventArgs e)
    {
        e.Cancel = false;
        return;
    }
    #endregion

    #region Methoden OKCommand
    /// <summary>
    /// Shows the wait cursor, then closes the dialog with the OK action. The finally block resets
    /// the cursor on every path, including when StartLohndatenKopf is null. An exception is logged
    /// with its base exception and swallowed, so the dialog stays open.
    /// </summary>
    private void OKExecute()
    {
        try
        {
            if (StartLohndatenKopf != null)
            {
                AALGlobal.SetMouseCursorToWait();
                Messenger.Send(new CloseWILohnverarbeitungFreigabeZahlungViewMessage(MessageEnumCloseAction.OK));
            }
            return;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            return;
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    public bool OKCanExecute()
    {
        return AllPropertiesValid;
    }
    #endregion


    #region Methoden AbbruchCommand

    /// <summary>
    /// Clears Result and closes the dialog with the close action Abbruch, so a receiver can tell
    /// cancel from the OK that OKExecute sends.
    /// </summary>
    private void AbbruchExecute()
    {
        Result = null;

        Messenger.Send(new CloseWILohnverarbeitungFreigabeZahlungViewMessage(MessageEnumCloseAction.Abbruch));
    }
    #endregion

    #endregion

    #region Allgemeine Methoden

    /// <summary>
    /// Called on load and from AOCleanup, so each opening starts with a null Result, DialogResult
    /// false and a payout date of the current time.
    /// </summary>
    private void InitData()
    {
        DialogResult = false;
        Result = null;

        AuszahlungsDatum =  DateTime.Now;
        
        MinAuszahlungsDatum = DateTime.Now.AddDays(-1);
    }

    /// <summary>
    /// The message carries only the element name, and the view that receives it must find and focus
    /// that element; it is sent on WeakReferenceMessenger.Default directly, not through the
    /// inherited Messenger property.
    /// </summary>
    private void SetFocus()
    {
        AALGlobal.SetMouseCursorToNull();

        WeakReferenceMessenger.Default.Send(new SetFocusEelementWILohnverarbeitungFreigabeZahlungViewMessage("comboBoxEditKantone"));

    }

    /// <summary>
    /// The dialog is editable by default and becomes read-only only when the permission lookup
    /// returns exactly Read; any other code leaves it editable. AAPSGSicherheitsGrID.Value requires
    /// the logged-in user to have a security group ID, because a null value throws here.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;
        NurAnzeigenInvers = true;

        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode lBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602030);
        if (lBerechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Read)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    private void SetTitel()
    {

        Titel = GalneLor.Resources.Resources.AOResource.BUT_Lohnlauf_Alle_Lohnabrechnungen_Kontrolliert;
    }

    /// <summary>
    /// Opacity is set to whatever the conversion returns for the given percentage.
    /// </summary>
    private void SetOpacity(int pOpacityInProzent) ///Ist für Dialog mit einer Control
    {
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    #endregion

    #region IAOCleanup

    /// <summary>
    /// InitData runs first so the properties are reset before messages are unregistered and
    /// OnDeactivated runs.
    /// </summary>
    public void AOCleanup()
    {
        InitData();

        Messenger.UnregisterAll(this);
        OnDeactivated();
    }

    #endregion

    #region Validierung

    /// <summary>
    /// Resets the two error fields and returns true in every case.
    /// </summary>
    private bool IsValidateOK()
    {
        bool lValidateOK = true;

        string lResultText = string.Empty;
        MErrorElement = String.Empty;
        MErrorText = String.Empty;

        return lValidateOK;


    }
    #endregion

    #region IDataErrorInfo

    /// <summary>
    /// These are written only by IsValidateOK.
    /// </summary>
    private string MErrorElement = string.Empty;
    private string MErrorText = string.Empty;

    /// <summary>
    /// Clear makes repeated calls possible, since Add throws on a key that already exists.
    /// </summary>
    private void InitValidateDictonary()
    {
        ValidProperties.Clear();

        ValidProperties.Add(AuszahlungsDatumPropertyName, false);
    }
    /// <summary>
    /// Any false entry gives false, and an empty dictionary gives true; for example,
    /// {AuszahlungsDatum: false} makes AllPropertiesValid false.
    /// </summary>
    private void ValidateProperties()
    {
        foreach (bool lvalid in ValidProperties.Values)
        {
            if (!lvalid)
            {
                AllPropertiesValid = false;
                return;
            }
        }

        AllPropertiesValid = true;
    }

    /// <summary>
    /// Returns the required-field message only when the name is AuszahlungsDatum and the date is
    /// null; any other name, or a set date, gives null, which means valid.
    /// </summary>
    public string ValidationDetail(string name)
    {
        string? validationResult = null;

        if (name == AuszahlungsDatumPropertyName)
        {
            if (AuszahlungsDatum == null)
            {
                return GalneLor.Resources.Resources.AOResource.VAL_AuszahlungsDatum_Muss;
            }

        }

        return validationResult;
    }

    /// <summary>
    /// Returning null means no object-level error is reported; only per-property messages come from
    /// the indexer.
    /// </summary>
    public string Error
    {
        get { return null; }
    }

    /// <summary>
    /// Each query records the result, recomputes AllPropertiesValid and refreshes the OK command.
    /// For example, clearing the date gives a message, the entry becomes false and OK is disabled,
    /// while setting a date again gives null and re-enables OK. A queried name that is not
    /// validated is added with true and does not block OK.
    /// </summary>
    public string this[string name]
    {
        get
        {
            string? validationResult = null;

            validationResult = ValidationDetail(name);

            ValidProperties[name] = string.IsNullOrEmpty(validationResult) ? true : false;

            ValidateProperties();

            OKCommand.NotifyCanExecuteChanged();

            return validationResult;
        }
    }
    #endregion


}
