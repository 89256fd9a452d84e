/*
 * Backs a dialog for ordering a new license. The user turns modules on, sets license counts and
 * picks one payroll variant; `LizenzBestellenExecute` turns those choices into a
 * `KGStrukINCreateLizenz` request and passes it to `KGTools.Create_Lizenz`. Every property setter
 * raises change notification only when the value really changes, and the module "Aktiv" setters
 * also re-query the order command, which stays disabled until at least one module is on.
 * `OnLoaded` must run before the dialog is used, because it resets all choices and reads the
 * user's display settings. The dialog reports how it ends by sending a
 * `CloseWILizenzierungBestellungViewMessage` through the inherited `Messenger`, and `Cleanup`
 * unregisters this recipient afterwards.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Inherits from `ObservableRecipient` to get `OnPropertyChanged` and the `Messenger` used for
    /// close messages. With the parameterless base constructor, that messenger is the toolkit's
    /// `WeakReferenceMessenger.Default`.
    /// </summary>
    public class WILizenzierungBestellungViewModel : ObservableRecipient
    {
        /// <summary>
        /// Each `...PropertyName` constant is built with `nameof`, so renaming a property keeps the
        /// notified name in step with it.
        /// </summary>
        public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
        /// <summary>
        /// Starts as a new, unshown `Window`, so the property is never null before the caller
        /// assigns the real owner.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public const string StartKGUserTokenPropertyName = nameof(StartKGUserToken);
        private KGToken _startKGUserToken;
        /// <summary>
        /// Used as the owner of the success message box. The error box uses
        /// `Application.Current.MainWindow` instead.
        /// </summary>
        public Window StartOwnerWindow
        {
            get
            {
                return this._startOwnerWindow;
            }
            set
            {
                if (this._startOwnerWindow == value)
                {
                    return;
                }
                this._startOwnerWindow = value;
                this.OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }
        /// <summary>
        /// The token used to place an order. `LizenzBestellenExecute` reads
        /// `Data.Relationships.Bearer.Data.Id` from it without null checks. If any link in that
        /// chain is null, the exception is only logged by that method's catch block, and the dialog
        /// stays open.
        /// </summary>
        public KGToken StartKGUserToken
        {
            get
            {
                return this._startKGUserToken;
            }
            set
            {
                if (this._startKGUserToken == value)
                {
                    return;
                }
                this._startKGUserToken = value;
                this.OnPropertyChanged(StartKGUserTokenPropertyName);
            }
        }
        public const string StartKGUserPropertyName = nameof(StartKGUser);
        private KGUser _startKGUser;
        /// <summary>
        /// Optional. When it and its `Data.Attributes` are present, they supply the license name.
        /// Otherwise the name stays "Bestellung".
        /// </summary>
        public KGUser StartKGUser
        {
            get
            {
                return this._startKGUser;
            }
            set
            {
                if (this._startKGUser == value)
                {
                    return;
                }
                this._startKGUser = value;
                this.OnPropertyChanged(StartKGUserPropertyName);
            }
        }
        public const string DialogResultPropertyName = nameof(DialogResult);
        private bool _dialogResult;
        /// <summary>
        /// Set to false by `InitData` each time the view loads.
        /// </summary>
        public bool DialogResult
        {
            get
            {
                return this._dialogResult;
            }
            set
            {
                if (this._dialogResult == value)
                {
                    return;
                }
                this._dialogResult = value;
                this.OnPropertyChanged(DialogResultPropertyName);
            }
        }
        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        private bool _nurAnzeigen;
        /// <summary>
        /// Kept as the opposite of `NurAnzeigenInvers` only by `SetNurAnzeigen`. The two setters
        /// don't update each other, so code that changes one must also change the other.
        /// </summary>
        public bool NurAnzeigen
        {
            get
            {
                return this._nurAnzeigen;
            }
            set
            {
                if (this._nurAnzeigen == value)
                {
                    return;
                }
                this._nurAnzeigen = value;
                this.OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }
        public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers
        {
            get
            {
                return this._nurAnzeigenInvers;
            }
            set
            {
                if (this._nurAnzeigenInvers == value)
                {
                    return;
                }
                this._nurAnzeigenInvers = value;
                this.OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        /// <summary>
        /// Filled from resources in `SetTitel` during `OnLoaded`. Before that it is an empty
        /// string, not null.
        /// </summary>
        public const string TitelPropertyName = nameof(Titel);
        private string _titel = string.Empty;
        public string Titel
        {
            get
            {
                return this._titel;
            }
            set
            {
                if (this._titel == value)
                {
                    return;
                }
                this._titel = value;
                this.OnPropertyChanged(TitelPropertyName);
            }
        }
        public const string TextPropertyName = nameof(Text);
        private string _text = string.Empty;
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                if (this._text == value)
                {
                    return;
                }
                this._text = value;
                this.OnPropertyChanged(TextPropertyName);
            }
        }
        public const string FontFamilyPropertyName = nameof(FontFamily);
        /// <summary>
        /// Read from the global user settings when the object is created, and read again in
        /// `OnLoaded`, so a change made between construction and load is still picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get
            {
                return this._fontFamily;
            }
            set
            {
                if (this._fontFamily == value)
                {
                    return;
                }
                this._fontFamily = value;
                this.OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        public const string ZoomValuePropertyName = nameof(ZoomValue);
        /// <summary>
        /// Starts at 1 and is replaced in `OnLoaded` by the global current zoom value.
        /// </summary>
        private double _zoomValue = 1;
        public double ZoomValue
        {
            get
            {
                return this._zoomValue;
            }
            set
            {
                if (this._zoomValue == value)
                {
                    return;
                }
                this._zoomValue = value;
                this.OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        public const string OpacityPropertyName = nameof(Opacity);
        /// <summary>
        /// Starts at 1 and is not changed anywhere in this class.
        /// </summary>
        private double _opacity = 1;
        public double Opacity
        {
            get
            {
                return this._opacity;
            }
            set
            {
                if (this._opacity == value)
                {
                    return;
                }
                this._opacity = value;
                this.OnPropertyChanged(OpacityPropertyName);
            }
        }
        public const string EnterKeyTraversalPropertyName = nameof(EnterKeyTraversal);
        /// <summary>
        /// Like `FontFamily`, taken from the global settings now and refreshed in `OnLoaded`.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        public bool EnterKeyTraversal
        {
            get
            {
                return this._enterKeyTraversal;
            }
            set
            {
                if (this._enterKeyTraversal == value)
                {
                    return;
                }
                this._enterKeyTraversal = value;
                this.OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }
        public const string IsModulLohnAktivPropertyName = nameof(IsModulLohnAktiv);
        private bool _isModulLohnAktiv;
        /// <summary>
        /// Part of the order button's enable rule. See the `NotifyCanExecuteChanged` call below.
        /// </summary>
        public bool IsModulLohnAktiv
        {
            get
            {
                return this._isModulLohnAktiv;
            }
            set
            {
                if (this._isModulLohnAktiv == value)
                {
                    return;
                }
                this._isModulLohnAktiv = value;
                this.OnPropertyChanged(IsModulLohnAktivPropertyName);
                // Makes the command call `LizenzBestellenCanExecute` again, so the order button
                // turns on or off as soon as a module flag changes. The command must exist first:
                // the constructor creates it, and field initializers write the backing fields
                // directly, so no setter runs before then. The six other "Aktiv" setters do the
                // same.
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulLohnAnzahlLizenzenPropertyName = nameof(ModulLohnAnzahlLizenzen);
        private int _modulLohnAnzahlLizenzen = 1;
        /// <summary>
        /// The setter accepts any int, with no range check here. The value is used only while
        /// `IsModulLohnAktiv` is true; otherwise the order sends 0.
        /// </summary>
        public int ModulLohnAnzahlLizenzen
        {
            get
            {
                return this._modulLohnAnzahlLizenzen;
            }
            set
            {
                if (this._modulLohnAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulLohnAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulLohnAnzahlLizenzenPropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020010PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020010);
        private bool _isCheckdModulLohnAuspraegung_2020010;
        /// <summary>
        /// The six `IsCheckdModulLohnAuspraegung_...` flags select the payroll variant. Their
        /// setters don't clear one another, so more than one may be true at once.
        /// `LizenzBestellenExecute` then uses the first true one in declaration order. `InitData`
        /// starts with this first one checked.
        /// </summary>
        public bool IsCheckdModulLohnAuspraegung_2020010
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020010;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020010 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020010 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020010PropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020020PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020020);
        private bool _isCheckdModulLohnAuspraegung_2020020;
        public bool IsCheckdModulLohnAuspraegung_2020020
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020020;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020020 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020020 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020020PropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020030PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020030);
        private bool _isCheckdModulLohnAuspraegung_2020030;
        public bool IsCheckdModulLohnAuspraegung_2020030
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020030;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020030 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020030 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020030PropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020040PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020040);
        private bool _isCheckdModulLohnAuspraegung_2020040;
        public bool IsCheckdModulLohnAuspraegung_2020040
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020040;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020040 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020040 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020040PropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020050PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020050);
        private bool _isCheckdModulLohnAuspraegung_2020050;
        public bool IsCheckdModulLohnAuspraegung_2020050
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020050;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020050 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020050 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020050PropertyName);
            }
        }
        public const string IsCheckdModulLohnAuspraegung_2020060PropertyName = nameof(IsCheckdModulLohnAuspraegung_2020060);
        private bool _isCheckdModulLohnAuspraegung_2020060;
        public bool IsCheckdModulLohnAuspraegung_2020060
        {
            get
            {
                return this._isCheckdModulLohnAuspraegung_2020060;
            }
            set
            {
                if (this._isCheckdModulLohnAuspraegung_2020060 == value)
                {
                    return;
                }
                this._isCheckdModulLohnAuspraegung_2020060 = value;
                this.OnPropertyChanged(IsCheckdModulLohnAuspraegung_2020060PropertyName);
            }
        }
        public const string IsModulBuchhaltungAktivPropertyName = nameof(IsModulBuchhaltungAktiv);
        private bool _isModulBuchhaltungAktiv;
        /// <summary>
        /// Counts toward the order button's enable rule, like the other "Aktiv" flags.
        /// </summary>
        public bool IsModulBuchhaltungAktiv
        {
            get
            {
                return this._isModulBuchhaltungAktiv;
            }
            set
            {
                if (this._isModulBuchhaltungAktiv == value)
                {
                    return;
                }
                this._isModulBuchhaltungAktiv = value;
                this.OnPropertyChanged(IsModulBuchhaltungAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulBuchhaltungAnzahlLizenzenPropertyName = nameof(ModulBuchhaltungAnzahlLizenzen);
        private int _ModulBuchhaltungAnzahlLizenzen = 1;
        /// <summary>
        /// Starts at 1, and `InitData` resets it to 1. Like the other module counts, it has no
        /// range check.
        /// </summary>
        public int ModulBuchhaltungAnzahlLizenzen
        {
            get
            {
                return this._ModulBuchhaltungAnzahlLizenzen;
            }
            set
            {
                if (this._ModulBuchhaltungAnzahlLizenzen == value)
                {
                    return;
                }
                this._ModulBuchhaltungAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulBuchhaltungAnzahlLizenzenPropertyName);
            }
        }
        public const string IsModulDebitorenAktivPropertyName = nameof(IsModulDebitorenAktiv);
        private bool _isModulDebitorenAktiv;
        public bool IsModulDebitorenAktiv
        {
            get
            {
                return this._isModulDebitorenAktiv;
            }
            set
            {
                if (this._isModulDebitorenAktiv == value)
                {
                    return;
                }
                this._isModulDebitorenAktiv = value;
                this.OnPropertyChanged(IsModulDebitorenAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulDebitorenAnzahlLizenzenPropertyName = nameof(ModulDebitorenAnzahlLizenzen);
        private int _modulDebitorenAnzahlLizenzen = 1;
        public int ModulDebitorenAnzahlLizenzen
        {
            get
            {
                return this._modulDebitorenAnzahlLizenzen;
            }
            set
            {
                if (this._modulDebitorenAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulDebitorenAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulDebitorenAnzahlLizenzenPropertyName);
            }
        }
        public const string IsModulKreditorenAktivPropertyName = nameof(IsModulKreditorenAktiv);
        private bool _isModulKreditorenAktiv;
        public bool IsModulKreditorenAktiv
        {
            get
            {
                return this._isModulKreditorenAktiv;
            }
            set
            {
                if (this._isModulKreditorenAktiv == value)
                {
                    return;
                }
                this._isModulKreditorenAktiv = value;
                this.OnPropertyChanged(IsModulKreditorenAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulKreditorenAnzahlLizenzenPropertyName = nameof(ModulKreditorenAnzahlLizenzen);
        private int _modulKreditorenAnzahlLizenzen = 1;
        public int ModulKreditorenAnzahlLizenzen
        {
            get
            {
                return this._modulKreditorenAnzahlLizenzen;
            }
            set
            {
                if (this._modulKreditorenAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulKreditorenAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulKreditorenAnzahlLizenzenPropertyName);
            }
        }
        public const string IsModulFakturierungAktivPropertyName = nameof(IsModulFakturierungAktiv);
        private bool _isModulFakturierungAktiv;
        public bool IsModulFakturierungAktiv
        {
            get
            {
                return this._isModulFakturierungAktiv;
            }
            set
            {
                if (this._isModulFakturierungAktiv == value)
                {
                    return;
                }
                this._isModulFakturierungAktiv = value;
                this.OnPropertyChanged(IsModulFakturierungAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulFakturierungAnzahlLizenzenPropertyName = nameof(ModulFakturierungAnzahlLizenzen);
        private int _modulFakturierungAnzahlLizenzen = 1;
        public int ModulFakturierungAnzahlLizenzen
        {
            get
            {
                return this._modulFakturierungAnzahlLizenzen;
            }
            set
            {
                if (this._modulFakturierungAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulFakturierungAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulFakturierungAnzahlLizenzenPropertyName);
            }
        }
        public const string IsModulKontenabgleichAktivPropertyName = nameof(IsModulKontenabgleichAktiv);
        private bool _isModulKontenabgleichAktiv;
        public bool IsModulKontenabgleichAktiv
        {
            get
            {
                return this._isModulKontenabgleichAktiv;
            }
            set
            {
                if (this._isModulKontenabgleichAktiv == value)
                {
                    return;
                }
                this._isModulKontenabgleichAktiv = value;
                this.OnPropertyChanged(IsModulKontenabgleichAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulKontenabgleichAnzahlLizenzenPropertyName = nameof(ModulKontenabgleichAnzahlLizenzen);
        private int _modulKontenabgleichAnzahlLizenzen = 1;
        public int ModulKontenabgleichAnzahlLizenzen
        {
            get
            {
                return this._modulKontenabgleichAnzahlLizenzen;
            }
            set
            {
                if (this._modulKontenabgleichAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulKontenabgleichAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulKontenabgleichAnzahlLizenzenPropertyName);
            }
        }
        public const string IsModulScanAktivPropertyName = nameof(IsModulScanAktiv);
        private bool _isModulScanAktiv;
        public bool IsModulScanAktiv
        {
            get
            {
                return this._isModulScanAktiv;
            }
            set
            {
                if (this._isModulScanAktiv == value)
                {
                    return;
                }
                this._isModulScanAktiv = value;
                this.OnPropertyChanged(IsModulScanAktivPropertyName);
                this.LizenzBestellenCommand.NotifyCanExecuteChanged();
            }
        }
        public const string ModulScanAnzahlLizenzenPropertyName = nameof(ModulScanAnzahlLizenzen);
        private int _modulScanAnzahlLizenzen = 1;
        public int ModulScanAnzahlLizenzen
        {
            get
            {
                return this._modulScanAnzahlLizenzen;
            }
            set
            {
                if (this._modulScanAnzahlLizenzen == value)
                {
                    return;
                }
                this._modulScanAnzahlLizenzen = value;
                this.OnPropertyChanged(ModulScanAnzahlLizenzenPropertyName);
            }
        }
        /// <summary>
        /// Wires the four commands to private handlers. Only the order command gets a can-execute
        /// check; the other three are always enabled.
        /// </summary>
        public WILizenzierungBestellungViewModel()
        {
            this.LoadedCommand = new RelayCommand(new Action(this.OnLoaded));
            this.CloseCommand = new RelayCommand<CancelEventArgs>(new Action<CancelEventArgs>(this.OnClose));
            // The module "Aktiv" setters call `NotifyCanExecuteChanged` on this command, so it has
            // to be assigned before any of those setters run.
            this.LizenzBestellenCommand = new RelayCommand(new Action(this.LizenzBestellenExecute), new Func<bool>(this.LizenzBestellenCanExecute));
            this.AbbruchCommand = new RelayCommand(new Action(this.AbbruchExecute));
        }
        /// <summary>
        /// The setters are private, so the commands are fixed once the constructor finishes.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand LizenzBestellenCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        /// <summary>
        /// Runs when the view reports that it has loaded. Display settings are refreshed first,
        /// then `InitData` resets every choice, and then the read-only state, titles and focus are
        /// set. Because of this reset, each load starts a fresh order form.
        /// </summary>
        private void OnLoaded()
        {
            this.EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            this.ZoomValue = AALGlobal.GLAktuellerZoomValue;
            this.InitData();
            this.SetNurAnzeigen();
            this.SetTitel();
            // `SetFocus` only resets the mouse cursor.
            this.SetFocus();
        }
        /// <summary>
        /// Sets `Cancel` to false, so a close request from the window always goes ahead. Nothing is
        /// checked first.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;
        }
        /// <summary>
        /// Cancel path: sends a close message with `MessageEnumCloseAction.Abbruch`. Nothing is
        /// ordered. The success path sends `Close` instead, so the view can tell the two apart.
        /// </summary>
        private void AbbruchExecute()
        {
            this.Messenger.Send(new CloseWILizenzierungBestellungViewMessage(MessageEnumCloseAction.Abbruch));
        }
        /// <summary>
        /// Builds the order and submits it. The license name comes from the user, the fixed
        /// metadata values and the policy ID are set, and the bearer ID is taken from the token.
        /// The payroll module settings are then serialized into `MetadatenLizenz.Lohn`. On success
        /// an information box is shown and a close message with `Close` is sent. On a reported
        /// error the error is shown and the dialog stays open. Any exception is logged and shown to
        /// no one.
        /// </summary>
        private void LizenzBestellenExecute()
        {
            var strukError = new AALStrukError();
            try
            {
                // The wait cursor is set here, and the `finally` block resets it on every exit
                // path. The explicit resets before each message box only make sure the normal
                // cursor shows while the box is open.
                AALGlobal.SetMouseCursorToWait();
                var inputCreateLizenz = new KGStrukINCreateLizenz()
                {
                    UserToken = this.StartKGUserToken,
                };
                // Fallback name, used when the user object or its `Data` or `Attributes` is
                // missing.
                var lizenzName = "Bestellung";
                if (this.StartKGUser != null && this.StartKGUser.Data != null && this.StartKGUser.Data.Attributes != null)
                {
                    // Format is "FullName (Email)". For example, attributes "Name" and "mail@host"
                    // give "Name (mail@host)". A null part is joined as empty text, so a missing
                    // email gives "Name ()".
                    lizenzName = this.StartKGUser.Data.Attributes.FullName + " (" + this.StartKGUser.Data.Attributes.Email + ")";
                }
                inputCreateLizenz.LizenzName = lizenzName;
                inputCreateLizenz.MetadatenLizenz = new Metadata();
                // The metadata stores this type as text, so the value is sent as the string "30".
                inputCreateLizenz.MetadatenLizenz.LizenzTyp = 30.ToString();
                inputCreateLizenz.MetadatenLizenz.ProgrammTyp = "0";
                inputCreateLizenz.MetadatenLizenz.ProdCodeOld = "0";
                inputCreateLizenz.MetadatenLizenz.AdresseLizenznehmer = string.Empty;
                inputCreateLizenz.MetadatenLizenz.AdresseAnsprechpartner = string.Empty;
                inputCreateLizenz.PolicyID = KGTools.MKeygenPolicyID_InBestellung;
                // Throws if the token or any object in this chain is null. The catch block below
                // then logs the exception, and no request is sent.
                inputCreateLizenz.UserID = this.StartKGUserToken.Data.Relationships.Bearer.Data.Id;
                // Modul Lohn
                var modulLohn = new ModulAuspraegungLohn();
                modulLohn.Aktiv = this.IsModulLohnAktiv;
                // Starts at 0 and is overwritten only when the module is active. For example,
                // inactive with a count of 3 sends 0, while active with a count of 3 sends 3.
                modulLohn.AnzahlLizenzen = 0;
                if (this.IsModulLohnAktiv)
                {
                    modulLohn.AnzahlLizenzen = this.ModulLohnAnzahlLizenzen;
                }
                // This else-if chain applies the variant's fixed employee and client limits. The
                // first checked flag wins, so if both 2020010 and 2020040 are checked, the limits
                // are 5 employees and 2 clients. If none is checked, this code sets neither limit.
                // The limits are set even when the module is inactive.
                if (this.IsCheckdModulLohnAuspraegung_2020010)
                {
                    modulLohn.AnzahlMitarbeiter = 5;
                    modulLohn.AnzahlMandanten = 2;
                }
                else if (this.IsCheckdModulLohnAuspraegung_2020020)
                {
                    modulLohn.AnzahlMitarbeiter = 10;
                    modulLohn.AnzahlMandanten = 2;
                }
                else if (this.IsCheckdModulLohnAuspraegung_2020030)
                {
                    modulLohn.AnzahlMitarbeiter = 25;
                    modulLohn.AnzahlMandanten = 5;
                }
                else if (this.IsCheckdModulLohnAuspraegung_2020040)
                {
                    modulLohn.AnzahlMitarbeiter = 50;
                    modulLohn.AnzahlMandanten = 10;
                }
                else if (this.IsCheckdModulLohnAuspraegung_2020050)
                {
                    modulLohn.AnzahlMitarbeiter = 100;
                    modulLohn.AnzahlMandanten = 10;
                }
                else if (this.IsCheckdModulLohnAuspraegung_2020060)
                {
                    modulLohn.AnzahlMitarbeiter = 250;
                    modulLohn.AnzahlMandanten = 99999;
                }
                // Only this serialized payroll object is written into the metadata.
                inputCreateLizenz.MetadatenLizenz.Lohn = SerializeAuspraegungLohn.ToJson(modulLohn);
                // The service reports failure through `StrukError` in the result, not through an
                // exception. An exception thrown by the call itself goes to the catch block.
                KGStrukLizenz stuckLizenzResult = KGTools.Create_Lizenz(inputCreateLizenz);
                // A null `StrukError`, or one whose `Error` is false, counts as success.
                if (stuckLizenzResult.StrukError != null && stuckLizenzResult.StrukError.Error == true)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // The error box is owned by the application main window, not by
                    // `StartOwnerWindow`. The early return skips the close message, so the user
                    // can change the choices and try again.
                    KGTools.ShowErrorMessage(Application.Current.MainWindow, stuckLizenzResult.StrukError);
                    return;
                }
                AALGlobal.SetMouseCursorToNull();
                var mb = AOResource.MSG_Box_Lizenzbestellung_erfolgreich;
                // The box is modal. The close message below is sent only after the user dismisses
                // it.
                MessageBox.Show(this.StartOwnerWindow, mb, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                // Rückgabe zurück an die aufrufende View
                this.Messenger.Send(new CloseWILizenzierungBestellungViewMessage(MessageEnumCloseAction.Close));
            }
            catch (Exception ex)
            {
                // Logs the innermost exception. The user sees no message, and the dialog stays
                // open.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs on success, on a reported error and on an exception alike, so the cursor
                // never stays as the wait cursor.
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// True when at least one of the seven module flags is on. After `InitData` all of them are
        /// false, so the order button starts disabled.
        /// </summary>
        public bool LizenzBestellenCanExecute()
        {
            if (this.IsModulLohnAktiv || this.IsModulBuchhaltungAktiv || this.IsModulDebitorenAktiv
                || this.IsModulKreditorenAktiv || this.IsModulFakturierungAktiv
                || this.IsModulKontenabgleichAktiv || this.IsModulScanAktiv)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resets the whole order form: every module off with a count of 1, payroll variant 2020010
        /// selected and `DialogResult` false. A setter whose value does not change raises no
        /// notification, so resetting an already-false flag does not re-query the command.
        /// </summary>
        private void InitData()
        {
            try
            {
                this.IsModulLohnAktiv = false;
                this.ModulLohnAnzahlLizenzen = 1;
                // Makes the first payroll variant the default, so the else-if chain in
                // `LizenzBestellenExecute` always finds a match unless the user clears it.
                this.IsCheckdModulLohnAuspraegung_2020010 = true;
                this.IsCheckdModulLohnAuspraegung_2020020 = false;
                this.IsCheckdModulLohnAuspraegung_2020030 = false;
                this.IsCheckdModulLohnAuspraegung_2020040 = false;
                this.IsCheckdModulLohnAuspraegung_2020050 = false;
                this.IsCheckdModulLohnAuspraegung_2020060 = false;
                /* Buchhaltung*/
                this.IsModulBuchhaltungAktiv = false;
                this.ModulBuchhaltungAnzahlLizenzen = 1;
                /* Debitoren */
                this.IsModulDebitorenAktiv = false;
                this.ModulDebitorenAnzahlLizenzen = 1;
                /* Kreditoren */
                this.IsModulKreditorenAktiv = false;
                this.ModulKreditorenAnzahlLizenzen = 1;
                /* Fakturierung */
                this.IsModulFakturierungAktiv = false;
                this.ModulFakturierungAnzahlLizenzen = 1;
                /* Kontenabgleich */
                this.IsModulKontenabgleichAktiv = false;
                this.ModulKontenabgleichAnzahlLizenzen = 1;
                /* Scan */
                this.IsModulScanAktiv = false;
                this.ModulScanAnzahlLizenzen = 1;
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        /// <summary>
        /// Sets the window title and the description text from the resource strings. Any failure is
        /// logged and leaves the previous values.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                this.Titel = AOResource.TXT_Neue_Lizenz_betsellen;
                this.Text = AOResource.TXT_Auftrag_Bestellung_neue_Lizenz;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        /// <summary>
        /// Its only effect is resetting the mouse cursor in the `finally` block.
        /// </summary>
        private void SetFocus()
        {
            try
            {
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Opens the form in edit mode, so the two flags are set to their opposite values.
        /// </summary>
        private void SetNurAnzeigen()
        {
            this.NurAnzeigen = false;
            this.NurAnzeigenInvers = true;
        }
        /// <summary>
        /// Must be called when the view is finished with this object. It removes every messenger
        /// registration held for this recipient, then runs the base deactivation logic.
        /// </summary>
        public void Cleanup()
        {
            // Unregisters by recipient, so handlers are removed for every message type and token
            // this object registered.
            this.Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }
    }
}
