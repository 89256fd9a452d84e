/*
 * Drives the login screen: it holds the entered name and password, validates them through
 * IDataErrorInfo and enables the login command only when every tracked field passes. Two global
 * configuration flags decide the check. With user management active, both name and password are
 * tracked and checked by AAPDBBenutzer.CheckLogin. With only password protection active, just the
 * password is tracked and checked by AAPDBApplKonfiguration.CheckPasswort. OnLoaded resets fields,
 * tracking and title on each load. Results reach other view models only as messages through the
 * recipient's Messenger: navigation to "center" on success, focus requests, and a closing notice
 * before shutdown.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel;

#region *** INIT ***
public class UCLoginViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// ValidProperties
    /// </summary>
    private Dictionary<string, bool> ValidProperties;

    /// <summary>
    /// Constructor
    /// </summary>
    public UCLoginViewModel()
    {
        // RelayCommands
        this.LoadedCommand = new RelayCommand(this.OnLoaded);
        // Always enabled, since its CanExecute returns true.
        this.ButtonApplikationBeendenCommand = new RelayCommand(this.ButtonApplikationBeendenExecute, this.ButtonApplikationBeendenCanExecute);
        // Enabled only while AllPropertiesValid is true; the validation indexer calls
        // NotifyCanExecuteChanged after each check so the button follows it.
        this.AnmeldenCommand = new RelayCommand(this.AnmeldenExecute, this.AnmeldenCanExecute);

        // Validate
        ValidProperties = new Dictionary<string, bool>();
        // The user-management flag is read here at construction and again by OnLoaded, so a flag
        // changed in between takes effect on the next load.
        InitValidateDictonary();
    }

    // RelayCommands
    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand ButtonApplikationBeendenCommand { get; private set; }
    public RelayCommand AnmeldenCommand { get; private set; }

    #endregion /*** INIT ***/

    #region *** Properties (notifyable) ***
    /// <summary>
    /// Sets and gets the KennwortMaxAnzahlZeichen property.
    /// </summary>
    public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";
    private int _kennwortMaxAnzahlZeichen = 12;
    public int KennwortMaxAnzahlZeichen
    {
        get
        {
            return _kennwortMaxAnzahlZeichen;
        }

        set
        {
            if (_kennwortMaxAnzahlZeichen == value)
            {
                return;
            }

            _kennwortMaxAnzahlZeichen = value;
            OnPropertyChanged(KennwortMaxAnzahlZeichenPropertyName);
        }
    }

    /// <summary>
    /// Sets and gets the AnmeldeName property.
    /// </summary>
    public const string AnmeldeNamePropertyName = "AnmeldeName";
    private string _anmeldeName = "";
    public string AnmeldeName
    {
        get
        {
            return _anmeldeName;
        }

        set
        {
            if (_anmeldeName == value)
            {
                return;
            }

            _anmeldeName = value;
            OnPropertyChanged(AnmeldeNamePropertyName);
        }
    }

    /// <summary>
    /// Sets and gets the Passwort property.
    /// </summary>
    public const string PasswortPropertyName = "Passwort";
    private string _passwort = "";
    public string Passwort
    {
        get
        {
            return _passwort;
        }

        set
        {
            if (_passwort == value)
            {
                return;
            }

            _passwort = value;
            OnPropertyChanged(PasswortPropertyName);
        }
    }

    /// <summary>
    /// Sets and gets the AllPropertiesValid property.
    /// </summary>
    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    private bool _allPropertiesValid;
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

    /// <summary>
    /// Sets and gets the BenutzerVerwaltungAktiv property.
    /// </summary>
    public const string BenutzerVerwaltungAktivPropertyName = "BenutzerVerwaltungAktiv";
    private bool _benutzerVerwaltungAktiv;
    public bool BenutzerVerwaltungAktiv
    {
        get
        {
            return _benutzerVerwaltungAktiv;
        }

        set
        {
            if (_benutzerVerwaltungAktiv == value)
            {
                return;
            }

            _benutzerVerwaltungAktiv = value;
            OnPropertyChanged(BenutzerVerwaltungAktivPropertyName);
        }
    }

    /// <summary>
    /// Sets and gets the Titel property.
    /// </summary>
    public const string TitelPropertyName = "Titel";
    private string _titel = "";
    public string Titel
    {
        get
        {
            return _titel;
        }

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

    /// <summary>
    /// Sets and gets the EnterKeyTraversal property.
    /// </summary>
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

    /// <summary>
    /// Sets and gets the ToolTipZurueck property.
    /// </summary>
    public const string ToolTipZurueckPropertyName = "ToolTipZurueck";
    private string _toolTipZurueck = AOResource.TXT_Zurueck;
    public string ToolTipZurueck
    {
        get
        {
            return _toolTipZurueck;
        }

        set
        {
            if (_toolTipZurueck == value)
            {
                return;
            }

            _toolTipZurueck = value;
            OnPropertyChanged(ToolTipZurueckPropertyName);
        }
    }

    #endregion /*** Properties ***/

    #region *** OnLoaded ***

    /// <summary>
    /// OnLoaded
    /// </summary>
    private void OnLoaded()
    {
        // Properties initialisieren
        InitProperties();

        // Locale-Vars
        InitValidateDictonary();

        // Anzeige Benutzerverwaltung & TastaturSteuerung
        BenutzerVerwaltungAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv;
        // With user management the login sets the user (CheckLogin): until then, as after a
        // logout, nobody is logged in.
        if (BenutzerVerwaltungAktiv)
            AALGlobal.GLAngemeldeterBenutzer = null;
        // Read again on each load, so the view gets the current setting rather than the one from
        // construction.
        EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        // Titel je nach Funktion
        if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
        {
            // The title follows the same flag that decides which fields InitValidateDictonary
            // tracks.
            Titel = AOResource.ACE_Login_Benutzerverwaltung_Titel;
        }
        else
        {
            Titel = AOResource.TXT_Kennwortschutz;
        }

        // Mousecursor auf normal setzen
        AALGlobal.SetMouseCursorToNull();

        // Messages
        this.Messenger.Send(new AOMessage.ClearValidationErrorUCLoginViewModelMessage());
    }
    #endregion /*** OnLoaded ***/

    #region *** Commands ***
    /// <summary>
    /// AnmeldenExecute
    /// </summary>
    private void AnmeldenExecute()
    {
        // Select focus
        this.Messenger.Send(new AOMessage.SetFocusEelementUCLoginViewModelMessage("buttonAnmelden"));

        // Any exception, including one from the warning box, is only logged: the user sees no
        // message, no navigation is sent and focus stays on the login button.
        try
        {
            // User management takes precedence: with both flags set, only CheckLogin runs. With
            // neither flag set, nothing is checked and no navigation message is sent.
            if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
            {
                bool ret = AAPDBBenutzer.CheckLogin(AnmeldeName, Passwort);
                if (ret)
                {
                    // Message
                    this.Messenger.Send(new AOMessage.ActionTileCenterMainCenterModelMessage("center"));
                }
                else
                {
                    // On failure no navigation message is sent and the entered values are kept, so
                    // the user stays on this screen.
                    MsgBoxWarnung(AOResource.MSG_Box_Login_Fehler_Text, AOResource.MSG_Box_Login_Fehler_Titel);

                    // Select focus
                    this.Messenger.Send(new AOMessage.SetFocusEelementUCLoginViewModelMessage("textEditAnmeldename"));
                }
            }
            else if (AALGlobal.GLAppKonfigurationDB.AAPAKPasswortSchutzAktiv)
            {
                // Only the password is checked in this mode; AnmeldeName is ignored.
                bool ret = AAPDBApplKonfiguration.CheckPasswort(Passwort);

                if (ret)
                {
                    // Message
                    this.Messenger.Send(new AOMessage.ActionTileCenterMainCenterModelMessage("center"));
                }
                else
                {
                    MsgBoxWarnung(AOResource.MSG_Box_Login_Passwortschutz_Fehler_Text, AOResource.MSG_Box_Login_Passwortschutz_Fehler_Titel);

                    // Select focus
                    this.Messenger.Send(new AOMessage.SetFocusEelementUCLoginViewModelMessage("passwordBoxEdit"));
                }
            }
        }
        catch (Exception ex)
        {
            // GetBaseException logs the innermost exception of a wrapped chain rather than the
            // outer one.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Warning box of a failed login, in a method of its own so that the login runs where no
    /// window can be shown (the box then fails and is logged like any login error).
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void MsgBoxWarnung(string pText, string pTitel)
    {
        WinUIMessageBox.Show(Application.Current.MainWindow, pText, pTitel, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    /// <summary>
    /// AnmeldenCanExecute
    /// </summary>
    public bool AnmeldenCanExecute()
    {
        // Returns the last ValidateProperties result; nothing is recomputed here, so the value
        // changes only when the indexer is next read.
        return AllPropertiesValid;
    }

    /// <summary>
    /// ButtonApplikationBeendenCanExecute
    /// </summary>
    public bool ButtonApplikationBeendenCanExecute()
    {
        bool bCanExecute = true;

        return bCanExecute;
    }

    /// <summary>
    /// ButtonApplikationBeendenExecute
    /// </summary>
    private void ButtonApplikationBeendenExecute()
    {
        // Fake
        this.Messenger.Send(new AOMessage.OnClosingUCMainCenterViewMessage(true));

        // Exit
        Application app = Application.Current;
        // The closing message above is sent first; Messenger.Send delivers synchronously, so its
        // recipients run before Shutdown is requested.
        app.Shutdown();
    }

    #endregion /*** Commands ***/

    #region *** EveryTime ***
    /// <summary>
    /// InitProperties
    /// </summary>
    private void InitProperties()
    {
        // Setting these raises PropertyChanged whenever the old value differed, so an entry from
        // an earlier visit is cleared from the view on each load.
        AnmeldeName = "";
        Passwort = "";
    }

    /// <summary>
    /// InitValidateDictonary
    /// </summary>
    private void InitValidateDictonary()
    {
        // Every tracked field starts invalid. AllPropertiesValid is not changed here and keeps its
        // value until the indexer next runs ValidateProperties.
        ValidProperties.Clear();

        if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
        {
            // The name is tracked only with user management; without it the password alone decides
            // whether login is enabled.
            ValidProperties.Add(AnmeldeNamePropertyName, false);
        }

        ValidProperties.Add(PasswortPropertyName, false);
    }

    /// <summary>
    /// ValidateProperties
    /// </summary>
    private void ValidateProperties()
    {
        // Example with user management: the dictionary starts as AnmeldeName=false,
        // Passwort=false. After a valid name it is true/false and the result stays false; only
        // after a valid password as well does it become true. An empty dictionary yields true.
        foreach (var item in ValidProperties.Values)
        {
            if (item != true)
            {
                AllPropertiesValid = false;
                return;
            }
        }

        AllPropertiesValid = true;
    }
    #endregion /*** EveryTime ***/

    #region *** Validation ***
    /// <summary>
    /// Returns an error text for the given property, or null when it is valid; the indexer treats
    /// null or empty as valid.
    /// </summary>
    public string ValidationLogin(string name)
    {
        // locale vars
        string _sProperty = null;

        // Anmeldename
        if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv && name == AnmeldeNamePropertyName && string.IsNullOrWhiteSpace(_anmeldeName))
        {
            // Reached only with user management active and a name that is null, empty or
            // whitespace, e.g. three spaces. Without user management the name is never an error.
            return AOResource.VAL_Anmeldename_Muss;
        }

        // Passwort
        if (name == PasswortPropertyName)
        {
            // The password rules are in AOUValidate.ValidateKennwort; its text is returned
            // unchanged, so an empty result also counts as valid.
            _sProperty = AOUValidate.ValidateKennwort(_passwort);
        }

        // Any other property name gets null here, which the indexer records as valid.
        return _sProperty;
    }
    public string Error
    {
        get
        {
            // No object-level error; all errors come per property through the indexer.
            return null;
        }
    }

    public string this[string name]
    {
        get
        {
            // locale vars
            string _sProperty = null;

            // validate Property
            _sProperty = ValidationLogin(name);
            // The dictionary indexer adds missing keys. A name not set up by
            // InitValidateDictonary, such as AnmeldeName without user management, is therefore
            // added as valid and never blocks the login.
            ValidProperties[name] = string.IsNullOrEmpty(_sProperty) ? true : false;

            // IsValid?
            ValidateProperties();

            // RelayCommands inform to reavaluate the CanExecute value
            this.AnmeldenCommand.NotifyCanExecuteChanged();

            // Reading this indexer has side effects: each read updates the tracking, recomputes
            // AllPropertiesValid and requeries the login command.
            return _sProperty;
        }
    }


    #endregion /*** Validation ***/

    #region *** To Clean Up ***
    /// <summary>
    /// Call this once the view is discarded; afterwards the instance receives no messages, though
    /// its commands can still send them.
    /// </summary>
    public void AOCleanup()
    {
        // Diese Instanz von sich selber abmelden
        this.Messenger.UnregisterAll(this);

        // Release
        this.OnDeactivated();
    }
    #endregion /*** To Clean Up ***/
}
