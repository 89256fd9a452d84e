/*
 * Drives a WPF dialog with three modes (sign-in, account registration and forgotten password) and
 * passes the entered data to KGTools. Loading through LoadedCommand fills the country and
 * postal-code lists from the system database and resets every field. It then copies StartLoginTyp
 * into LoginTyp, whose setter sets the section visibility, button caption, title, focus and
 * validation set for that mode. Validation runs through the IDataErrorInfo indexer, which records
 * each field's result in ValidProperties, recomputes AllPropertiesValid and refreshes
 * LoginCommand's enabled state. On success the dialog asks its views to close through messenger
 * messages and hands the returned user token to license management.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Utilities
{
	/// <summary>
	/// Exposes the dialog state as bindable properties, each of which raises a change notification
	/// only when its value actually differs. The IDataErrorInfo members at the end tie field
	/// validation to the login command.
	/// </summary>
	public class WILizenzierungLoginViewModel : ObservableRecipient, IDataErrorInfo
	{
		#region Definition
		/// <summary>
		/// NichtDefiniert (0) matches no branch in the LoginTyp setter, SetTitel, SetFocus or
		/// InitValidateDictonary, so it changes no visibility and validates nothing. The other
		/// values decide which fields are visible, validated and sent.
		/// </summary>
		public enum EnumLoginTyp
		{
			NichtDefiniert,
			Login = 10,
			Registrierung = 20,
			PasswortVergessen = 30
		}
		#endregion

		#region Deklaration
		#region Definition ViewModel Properties
		/// <summary>
		/// Maps a property name to whether its last validation passed. It is reseeded with false
		/// entries for each mode's fields, and the indexer adds any further name it is asked about.
		/// Every key present must be true before LoginCommand is enabled.
		/// </summary>
		private Dictionary<string, bool> ValidProperties;
		#endregion
		#region Definition General Properties
		public const string StartLoginTypPropertyName = "StartLoginTyp";
		/// <summary>
		/// The mode that OnLoaded copies into LoginTyp, so set it before the view loads. Nothing
		/// else in this class reads it.
		/// </summary>
		private EnumLoginTyp _startLoginTyp;

		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		/// <summary>
		/// Owner of the message box that shows registration errors. It starts as a new Window
		/// instance rather than null.
		/// </summary>
		private Window _startOwnerWindow = new();

		public const string DialogResultPropertyName = "DialogResult";
		private bool _dialogResult = false;

		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		private bool _nurAnzeigen;

		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private bool _nurAnzeigenInvers;

		public const string TitelPropertyName = "Titel";
		private string _titel = string.Empty;

		public const string TextPropertyName = "Text";
		private string _text = string.Empty;

		public const string FontFamilyPropertyName = "FontFamily";
		/// <summary>
		/// Read from the user configuration here and read again in OnLoaded, so changes made
		/// between construction and loading are picked up. EnterKeyTraversal below works the same
		/// way.
		/// </summary>
		private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

		public const string ZoomValuePropertyName = "ZoomValue";
		/// <summary>
		/// Overwritten with the current global zoom value in OnLoaded.
		/// </summary>
		private double _zoomValue = 1;

		public const string OpacityPropertyName = "Opacity";
		private double _opacity = 1;

		public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
		private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
		#endregion
		#region Definition ViewModel Properties
		public const string LoginTypPropertyName = "LoginTyp";
		/// <summary>
		/// The current mode. Assign it through the property rather than this field, because only
		/// the setter reconfigures sections, validation, title and focus.
		/// </summary>
		private EnumLoginTyp _loginTyp;

		public const string EMailPropertyName = "EMail";
		private string _eMail = string.Empty;

		public const string PasswortPropertyName = "Passwort";
		private string _passwort = string.Empty;

		public const string LoginMeldungPropertyName = "LoginMeldung";
		/// <summary>
		/// Failure text for sign-in. It is cleared whenever EMail or Passwort changes and at the
		/// start of each sign-in attempt.
		/// </summary>
		private string _loginMeldung = string.Empty;

		public const string ButtonTextAnmeldenPropertyName = "ButtonTextAnmelden";
		private string _buttonTextAnmelden = string.Empty;

		public const string RegFirmennamePropertyName = "RegFirmenname";
		private string _regFirmenname = string.Empty;

		public const string RegNamePropertyName = "RegName";
		private string _regName = string.Empty;

		public const string RegVornamePropertyName = "RegVorname";
		private string _regVorname = string.Empty;

		public const string RegStrassePropertyName = "RegStrasse";
		private string _regStrasse = string.Empty;

		public const string RegSchweizerAdressePropertyName = "RegSchweizerAdresse";
		/// <summary>
		/// True while the Swiss postal-code lookup is in use. SelectedAdressStaat keeps it in step
		/// with the chosen country.
		/// </summary>
		private bool _regSchweizerAdresse = true;

		public const string RegLandCDPropertyName = "RegLandCD";
		/// <summary>
		/// Country code that validation compares with "CH" and that is sent with the registration.
		/// InitData presets it to the CH entry when the loaded country list contains one.
		/// </summary>
		private string _regLandCD = string.Empty;

		public const string TextLandPropertyName = "TextLand";
		private string _textLand = string.Empty;

		public const string ListAdressStaatenPropertyName = "ListAdressStaaten";
		private ObservableCollection<ASYMOStaaten> _listAdressStaaten = new();

		public const string SelectedAdressStaatPropertyName = "SelectedAdressStaat";
		private ASYMOStaaten? _selectedAdressStaat;

		public const string RegOrdnungsNrPlzPropertyName = "RegOrdnungsNrPlz";
		/// <summary>
		/// Order number from the Swiss postal-code lookup. Validation and Registrierung both treat
		/// null and 0 as not entered.
		/// </summary>
		private int? _regOrdnungsNrPlz;

		public const string OrdnungsNrPlzSelectedItemPropertyName = "OrdnungsNrPlzSelectedItem";
		/// <summary>
		/// The postal-code list entry whose postal code and place name go into the registration
		/// when an order number is set.
		/// </summary>
		private ASYMOPlz? _ordnungsNrPlzSelectedItem;

		public const string ListPlzPropertyName = "ListPlz";
		private ObservableCollection<ASYMOPlz> _listPlz = new();

		public const string RegPlzPropertyName = "RegPlz";
		private string _regPlz = string.Empty;

		public const string RegOrtPropertyName = "RegOrt";
		private string _regOrt = string.Empty;

		public const string RegTelefonPropertyName = "RegTelefon";
		private string _regTelefon = string.Empty;

		public const string RegEMailPropertyName = "RegEMail";
		/// <summary>
		/// Nullable, unlike the other fields. Registrierung trims it with a null-forgiving
		/// operator, so a null value would make the Trim call throw, which Registrierung catches
		/// and logs.
		/// </summary>
		private string? _regEMail = string.Empty;

		public const string RegPasswortPropertyName = "RegPasswort";
		private string _regPasswort = string.Empty;
		#endregion
		#region VisibilityProperties
		public const string VisibilityLoginPropertyName = "VisibilityLogin";
		/// <summary>
		/// All four section flags start collapsed, and only the LoginTyp setter makes any of them
		/// visible.
		/// </summary>
		private Visibility _visibilityLogin = Visibility.Collapsed;

		public const string VisibilityLoginNichtVorhandenPropertyName = "VisibilityLoginNichtVorhanden";
		private Visibility _visibilityLoginNichtVorhanden = Visibility.Collapsed;

		public const string VisibilityPasswortVergessenPropertyName = "VisibilityPasswortVergessen";
		private Visibility _visibilityPasswortVergessen = Visibility.Collapsed;

		public const string VisibilityLinkLoginPropertyName = "VisibilityLinkLogin";
		private Visibility _visibilityLinkLogin = Visibility.Collapsed;
		#endregion
		#region Valid Properties
		public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
		/// <summary>
		/// Backs LoginCommand's CanExecute and is set only by ValidateProperties.
		/// </summary>
		private bool _allPropertiesValid;
		#endregion

		public const string NullTextPropertyName = "NullText";
		private string? _nullText = AOResource.TXT_Pflichtfeld;
		#endregion
		#region Constructors/Destructors
		/// <summary>
		/// Creates the commands before anything can bind to them and seeds ValidProperties. At this
		/// point LoginTyp is still NichtDefiniert, so the dictionary starts empty; the real seeding
		/// happens when OnLoaded assigns the start mode.
		/// </summary>
		public WILizenzierungLoginViewModel()
		{
			LoadedCommand = new RelayCommand(OnLoaded);
			// LoginCommand is the only command with a CanExecute check. The indexer calls
			// NotifyCanExecuteChanged after each validation, so the button follows
			// AllPropertiesValid.
			LoginCommand = new RelayCommand(LoginExecute, LoginCanExecute);
			LoginLinkCommand = new RelayCommand(LoginLinkExecute);
			RegistrierenLinkCommand = new RelayCommand(RegistrierenLinkExecute);
			PasswortVergessenCommand = new RelayCommand(PasswortVergessenLinkExecute);
			// Receives the closing event arguments and lets the close go ahead.
			CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
			ValidProperties = new Dictionary<string, bool>();
			InitValidateDictonary();
		}
		#endregion
		#region Operations 
		#region Command
		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand LoginCommand { get; private set; }
		public RelayCommand LoginLinkCommand { get; private set; }
		public RelayCommand RegistrierenLinkCommand { get; private set; }
		public RelayCommand PasswortVergessenCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }
		#endregion
		#region Properties Command Dependend
		#region Properties
		public EnumLoginTyp StartLoginTyp
		{
			get => _startLoginTyp;
			set
			{
				if (_startLoginTyp == value)
					return;

				_startLoginTyp = value;

				OnPropertyChanged(StartLoginTypPropertyName);
			}
		}
		public Window StartOwnerWindow
		{
			get => _startOwnerWindow;
			set
			{
				if (_startOwnerWindow == value)
					return;

				_startOwnerWindow = value;

				OnPropertyChanged(StartOwnerWindowPropertyName);
			}
		}
		/// <summary>
		/// Reset to false by InitData on every load.
		/// </summary>
		public bool DialogResult
		{
			get
			{
				return _dialogResult;
			}
			set
			{
				if (_dialogResult == value)
					return;

				_dialogResult = value;

				OnPropertyChanged(DialogResultPropertyName);
			}
		}
		public bool NurAnzeigen
		{
			get
			{
				return _nurAnzeigen;
			}
			set
			{
				if (_nurAnzeigen == value)
					return;

				_nurAnzeigen = value;

				OnPropertyChanged(NurAnzeigenPropertyName);
			}
		}
		public bool NurAnzeigenInvers
		{
			get
			{
				return _nurAnzeigenInvers;
			}
			set
			{
				if (_nurAnzeigenInvers == value)
					return;

				_nurAnzeigenInvers = value;

				OnPropertyChanged(NurAnzeigenInversPropertyName);
			}
		}
		public string Titel
		{
			get => _titel;
			set
			{
				if (_titel == value)
					return;

				_titel = value;

				OnPropertyChanged(TitelPropertyName);
			}
		}
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				if (_text == value)
					return;

				_text = value;

				OnPropertyChanged(TextPropertyName);
			}
		}
		public string FontFamily
		{
			get => _fontFamily;
			set
			{
				if (_fontFamily == value)
					return;

				_fontFamily = value;

				OnPropertyChanged(FontFamilyPropertyName);
			}
		}
		public double ZoomValue
		{
			get => _zoomValue;
			set
			{
				if (_zoomValue == value)
					return;

				_zoomValue = value;

				OnPropertyChanged(ZoomValuePropertyName);
			}
		}
		public double Opacity
		{
			get => _opacity;
			set
			{
				if (_opacity == value)
					return;

				_opacity = value;

				OnPropertyChanged(OpacityPropertyName);
			}
		}
		public bool EnterKeyTraversal
		{
			get
			{
				return _enterKeyTraversal;
			}
			set
			{
				if (_enterKeyTraversal == value)
					return;

				_enterKeyTraversal = value;

				OnPropertyChanged(EnterKeyTraversalPropertyName);
			}
		}

		/// <summary>
		/// Switching modes resets the dialog in this order: it shows the matching section, sets the
		/// button caption and rebuilds ValidProperties for the new mode's fields. It then raises
		/// change notifications for those fields, so the view queries the indexer again and
		/// replaces the false seeds with real results. Title and focus follow last.
		/// </summary>
		public EnumLoginTyp LoginTyp
		{
			get => _loginTyp;
			set
			{
				if (_loginTyp == value)
					return;

				// Assigned before the mode branches because InitValidateDictonary and SetTitel
				// read LoginTyp, which must already hold the new mode.
				_loginTyp = value;

				OnPropertyChanged(LoginTypPropertyName);

				if (_loginTyp == EnumLoginTyp.Login)
				{
					VisibilityLogin = Visibility.Visible;
					VisibilityLoginNichtVorhanden = Visibility.Collapsed;
					VisibilityPasswortVergessen = Visibility.Collapsed;
					VisibilityLinkLogin = Visibility.Collapsed;
					ButtonTextAnmelden = AOResource.BUT_Anmelden;
					// Drops entries from the previous mode; otherwise a false registration entry
					// would keep the sign-in button disabled.
					ValidProperties = new Dictionary<string, bool>();
					InitValidateDictonary();
					// Raising EMail and Passwort makes the bound view query the indexer again,
					// which replaces the false seeds with the actual results.
					OnPropertyChanged(EMailPropertyName);
					OnPropertyChanged(PasswortPropertyName);
				}
				else if (_loginTyp == EnumLoginTyp.Registrierung)
				{
					VisibilityLogin = Visibility.Collapsed;
					VisibilityLoginNichtVorhanden = Visibility.Visible;
					VisibilityPasswortVergessen = Visibility.Collapsed;
					VisibilityLinkLogin = Visibility.Visible;
					ButtonTextAnmelden = AOResource.BUT_Anmeldung_abschliessen;
					ValidProperties = new Dictionary<string, bool>();
					InitValidateDictonary();
					// RegOrdnungsNrPlz is raised although it is not seeded, and the indexer adds
					// it when queried. With RegLandCD set to "CH" and no order number, it enters
					// the dictionary as false.
					OnPropertyChanged(RegFirmennamePropertyName);
					OnPropertyChanged(RegNamePropertyName);
					OnPropertyChanged(RegVornamePropertyName);
					OnPropertyChanged(RegStrassePropertyName);
					OnPropertyChanged(RegPlzPropertyName);
					OnPropertyChanged(RegOrtPropertyName);
					OnPropertyChanged(RegOrdnungsNrPlzPropertyName);
					OnPropertyChanged(RegTelefonPropertyName);
					OnPropertyChanged(RegEMailPropertyName);
					OnPropertyChanged(RegPasswortPropertyName);
				}
				else if (_loginTyp == EnumLoginTyp.PasswortVergessen)
				{
					VisibilityLogin = Visibility.Collapsed;
					VisibilityLoginNichtVorhanden = Visibility.Collapsed;
					VisibilityPasswortVergessen = Visibility.Visible;
					VisibilityLinkLogin = Visibility.Visible;
					ButtonTextAnmelden = AOResource.BUT_Link_anfordern;
					ValidProperties = new Dictionary<string, bool>();
					InitValidateDictonary();
					OnPropertyChanged(EMailPropertyName);
				}

				// For NichtDefiniert neither call changes anything, except that SetFocus resets
				// the mouse cursor.
				SetTitel();
				SetFocus();
			}
		}
		public string EMail
		{
			get => _eMail;
			set
			{
				if (_eMail == value)
					return;

				// Editing the address clears the previous failure message, so the message only
				// describes the values that were actually submitted.
				_eMail = value;

				OnPropertyChanged(EMailPropertyName);

				LoginMeldung = string.Empty;
			}
		}
		public string Passwort
		{
			get => _passwort;
			set
			{
				if (_passwort == value)
					return;

				_passwort = value;

				OnPropertyChanged(PasswortPropertyName);

				LoginMeldung = string.Empty;
			}
		}
		public string LoginMeldung
		{
			get => _loginMeldung;
			set
			{
				if (_loginMeldung == value)
					return;

				_loginMeldung = value;

				OnPropertyChanged(LoginMeldungPropertyName);
			}
		}
		/// <summary>
		/// Caption of the single action button. The LoginTyp setter sets it per mode, and InitData
		/// empties it.
		/// </summary>
		public string ButtonTextAnmelden
		{
			get => _buttonTextAnmelden;
			set
			{
				if (_buttonTextAnmelden == value)
					return;

				_buttonTextAnmelden = value;

				OnPropertyChanged(ButtonTextAnmeldenPropertyName);
			}
		}
		public string RegFirmenname
		{
			get => _regFirmenname;
			set
			{
				if (_regFirmenname == value)
					return;

				_regFirmenname = value;

				OnPropertyChanged(RegFirmennamePropertyName);
			}
		}
		public string RegName
		{
			get
			{
				return _regName;
			}
			set
			{
				if (_regName == value)
					return;

				_regName = value;

				OnPropertyChanged(RegNamePropertyName);
			}
		}
		public string RegVorname
		{
			get
			{
				return _regVorname;
			}
			set
			{
				if (_regVorname == value)
					return;

				_regVorname = value;

				OnPropertyChanged(RegVornamePropertyName);
			}
		}
		public string RegStrasse
		{
			get
			{
				return _regStrasse;
			}
			set
			{
				if (_regStrasse == value)
					return;

				_regStrasse = value;

				OnPropertyChanged(RegStrassePropertyName);
			}
		}
		public bool RegSchweizerAdresse
		{
			get
			{
				return _regSchweizerAdresse;
			}
			set
			{
				if (_regSchweizerAdresse == value)
					return;

				_regSchweizerAdresse = value;

				OnPropertyChanged(RegSchweizerAdressePropertyName);
			}
		}
		public string RegLandCD
		{
			get
			{
				return _regLandCD;
			}
			set
			{
				if (_regLandCD == value)
					return;

				_regLandCD = value;

				OnPropertyChanged(RegLandCDPropertyName);
			}
		}
		public string TextLand
		{
			get
			{
				return _textLand;
			}
			set
			{
				if (_textLand == value)
					return;

				_textLand = value;

				OnPropertyChanged(TextLandPropertyName);
			}
		}
		/// <summary>
		/// Replaced as a whole by SetListeStaaten_Plz. InitData scans it for the CH entry.
		/// </summary>
		public ObservableCollection<ASYMOStaaten> ListAdressStaaten
		{
			get => _listAdressStaaten;
			set
			{
				if (_listAdressStaaten == value)
					return;

				_listAdressStaaten = value;

				OnPropertyChanged(ListAdressStaatenPropertyName);
			}
		}
		/// <summary>
		/// Selecting a country switches between the Swiss postal-code lookup and a typed postal
		/// code and place. A non-CH country clears the lookup values, and CH clears the typed text.
		/// Setting the selection to null only empties TextLand and leaves the other fields as they
		/// were.
		/// </summary>
		public ASYMOStaaten? SelectedAdressStaat
		{
			get
			{
				return _selectedAdressStaat;
			}
			set
			{
				if (_selectedAdressStaat == value)
					return;

				_selectedAdressStaat = value;

				OnPropertyChanged(SelectedAdressStaatPropertyName);

				// Emptied first so that a null selection leaves no stale country name.
				TextLand = string.Empty;
				if (_selectedAdressStaat != null)
				{
					TextLand = _selectedAdressStaat.ASYSTBezeichnung;
					if (_selectedAdressStaat.ASYSTStaatCode != "CH")
					{
						RegSchweizerAdresse = false;
						OrdnungsNrPlzSelectedItem = null;
						RegOrdnungsNrPlz = null;
					}
					else
					{
						RegSchweizerAdresse = true;
						RegPlz = string.Empty;
						RegOrt = string.Empty;
					}
					// The three postal fields are raised even when unchanged, so the view
					// validates them again under the new country.
					OnPropertyChanged(RegPlzPropertyName);
					OnPropertyChanged(RegOrtPropertyName);
					OnPropertyChanged(RegOrdnungsNrPlzPropertyName);
				}
			}
		}
		/// <summary>
		/// Holds the value and notifies. Null and 0 both make validation report a missing postal
		/// code for CH and make Registrierung fall back to the typed postal code and place.
		/// </summary>
		public int? RegOrdnungsNrPlz { get => _regOrdnungsNrPlz; set { if (_regOrdnungsNrPlz == value) return; _regOrdnungsNrPlz = value; OnPropertyChanged(RegOrdnungsNrPlzPropertyName); } }
		public ASYMOPlz? OrdnungsNrPlzSelectedItem { get => _ordnungsNrPlzSelectedItem; set { if (_ordnungsNrPlzSelectedItem == value) return; _ordnungsNrPlzSelectedItem = value; OnPropertyChanged(OrdnungsNrPlzSelectedItemPropertyName); } }
		public ObservableCollection<ASYMOPlz> ListPlz
		{
			get
			{
				return _listPlz;
			}
			set
			{
				if (_listPlz == value)
					return;

				_listPlz = value;

				OnPropertyChanged(ListPlzPropertyName);
			}
		}
		public string RegPlz
		{
			get
			{
				return _regPlz;
			}
			set
			{
				if (_regPlz == value)
					return;

				_regPlz = value;

				OnPropertyChanged(RegPlzPropertyName);
			}
		}
		public string RegOrt
		{
			get
			{
				return _regOrt;
			}
			set
			{
				if (_regOrt == value)
					return;

				_regOrt = value;

				OnPropertyChanged(RegOrtPropertyName);
			}
		}
		public string RegTelefon
		{
			get
			{
				return _regTelefon;
			}
			set
			{
				if (_regTelefon == value)
					return;

				_regTelefon = value;

				OnPropertyChanged(RegTelefonPropertyName);
			}
		}
		public string? RegEMail
		{
			get
			{
				return _regEMail;
			}
			set
			{
				if (_regEMail == value)
					return;

				_regEMail = value;

				OnPropertyChanged(RegEMailPropertyName);
			}
		}
		public string RegPasswort
		{
			get
			{
				return _regPasswort;
			}
			set
			{
				if (_regPasswort == value)
					return;

				_regPasswort = value;

				OnPropertyChanged(RegPasswortPropertyName);
			}
		}
		#endregion
		#region VisibilityProperties
		public Visibility VisibilityLogin
		{
			get => _visibilityLogin;
			set
			{
				if (_visibilityLogin == value)
					return;

				_visibilityLogin = value;

				OnPropertyChanged(VisibilityLoginPropertyName);
			}
		}
		public Visibility VisibilityLoginNichtVorhanden
		{
			get => _visibilityLoginNichtVorhanden;
			set
			{
				if (_visibilityLoginNichtVorhanden == value)
					return;

				_visibilityLoginNichtVorhanden = value;

				OnPropertyChanged(VisibilityLoginNichtVorhandenPropertyName);
			}
		}
		public Visibility VisibilityPasswortVergessen
		{
			get => _visibilityPasswortVergessen;
			set
			{
				if (_visibilityPasswortVergessen == value)
					return;

				_visibilityPasswortVergessen = value;

				OnPropertyChanged(VisibilityPasswortVergessenPropertyName);
			}
		}
		public Visibility VisibilityLinkLogin
		{
			get => _visibilityLinkLogin;
			set
			{
				if (_visibilityLinkLogin == value)
					return;

				_visibilityLinkLogin = value;

				OnPropertyChanged(VisibilityLinkLoginPropertyName);
			}
		}
		#endregion
		#region Valid Properties
		public bool AllPropertiesValid
		{
			get
			{
				return _allPropertiesValid;
			}
			set
			{
				if (_allPropertiesValid == value)
					return;

				_allPropertiesValid = value;

				OnPropertyChanged(AllPropertiesValidPropertyName);
			}
		}
		#endregion
		public string? NullText { get => _nullText; set { if (_nullText == value) return; _nullText = value; OnPropertyChanged(NullTextPropertyName); } }
		#endregion
		#region General Operations
		#region Command Operations
		#endregion
		#region ViewModel Operations
		/// <summary>
		/// The order matters. The lists must be loaded before InitData looks for the CH entry.
		/// InitData then puts LoginTyp back to NichtDefiniert, so assigning StartLoginTyp
		/// afterwards is a real change and runs the mode setup, even when this instance is loaded a
		/// second time.
		/// </summary>
		private void OnLoaded()
		{
			EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			ZoomValue = AALGlobal.GLAktuellerZoomValue;
			SetListeStaaten_Plz();
			InitData();
			LoginTyp = StartLoginTyp;
			SetNurAnzeigen();
			SetTitel();
		}
		private void OnClose(CancelEventArgs? e)
		{
			// Clears any cancellation so the window may close. The null-forgiving operator assumes
			// the command always receives event arguments.
			e!.Cancel = false;
		}

		private void AbbruchExecute()
		{
			// Asks the login window's view to close through the messenger and leaves the entered
			// data as it is.
			Messenger.Send(new CloseWILizenzierungLoginDXWindowViewMessage(MessageEnumCloseAction.Close));
		}
		/// <summary>
		/// Runs the action for the current mode behind a wait cursor, which the finally block
		/// resets on every path, including early returns and logged exceptions. Sign-in and
		/// registration close the licensing view and open license management with the user token
		/// only when no error was reported. The forgotten-password path returns to sign-in mode
		/// once the reset request succeeds.
		/// </summary>
		private void LoginExecute()
		{
			KGStrukToken? token = null;
			try
			{
				AALGlobal.SetMouseCursorToWait();

				if (LoginTyp == EnumLoginTyp.Login)
				{

					token = Login();
					// A sign-in error needs no message box here, because Login has already put the
					// failure text into LoginMeldung.
					if (token!.StrukError is not null && token!.StrukError!.Error == true)
					{
						return;
					}
					if (token != null && token!.UserToken != null)
					{
						Messenger.Send(new CloseWILizenzierungViewMessage(MessageEnumCloseAction.Close));

						KGTools.KeygenStartLizenzierungVerwaltung(token!.UserToken!);
					}
				}
				else if (LoginTyp == EnumLoginTyp.Registrierung)
				{
					var strukRegistrierung =  Registrierung();
					if (strukRegistrierung!.StrukError is not null && strukRegistrierung!.StrukError!.Error == true)
					{
						// Registration errors are shown in a message box owned by
						// StartOwnerWindow, unlike sign-in, which reports through LoginMeldung.
						KGTools.ShowErrorMessage(StartOwnerWindow, strukRegistrierung!.StrukError!);
						return;
					}
					if (strukRegistrierung != null && strukRegistrierung!.UserToken != null)
					{
						Messenger.Send(new CloseWILizenzierungViewMessage(MessageEnumCloseAction.Close));

						KGTools.KeygenStartLizenzierungVerwaltung(strukRegistrierung!.UserToken!);
					}
				}
				else if (LoginTyp == EnumLoginTyp.PasswortVergessen)
				{
					// The information box appears before the request is sent, so it is shown
					// whatever the outcome.
					_ = MessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lizenzierung_Passwort_vergessen, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
					var strukResult = KGTools.Forgot_Password(EMail, true);
					// On success the dialog falls back to sign-in mode, which reseeds validation
					// and asks the view to focus the e-mail field. On failure it stays in this
					// mode.
					if (strukResult.Error == false)
					{
						LoginTyp = EnumLoginTyp.Login;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}
		/// <summary>
		/// Enabled only when every entry in ValidProperties was true at the indexer's last
		/// computation.
		/// </summary>
		public bool LoginCanExecute()
		{
			return AllPropertiesValid;
		}
		/// <summary>
		/// Each link only switches the mode, and the LoginTyp setter does all the work. Any
		/// exception from the setter is logged instead of reaching the view; the two link handlers
		/// below behave the same way.
		/// </summary>
		private void LoginLinkExecute()
		{
			try
			{
				LoginTyp = EnumLoginTyp.Login;
			}
			catch(Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}
		private void RegistrierenLinkExecute()
		{
			try
			{
				LoginTyp = EnumLoginTyp.Registrierung;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}
		private void PasswortVergessenLinkExecute()
		{
			try
			{
				LoginTyp = EnumLoginTyp.PasswortVergessen;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}


		/// <summary>
		/// Resets every input and message to empty and preselects CH as the country code when the
		/// loaded list contains it. It then collapses all sections and puts the mode back to
		/// NichtDefiniert. Exceptions are logged, so loading continues.
		/// </summary>
		private void InitData()
		{
			try
			{
				EMail = string.Empty;
				Passwort = string.Empty;
				LoginMeldung = string.Empty;
				ButtonTextAnmelden = string.Empty;

				RegFirmenname = string.Empty;
				RegName = string.Empty;
				RegVorname = string.Empty;
				RegStrasse = string.Empty;
				RegLandCD = string.Empty;

				RegOrdnungsNrPlz = null;
				RegPlz = string.Empty;
				RegOrt = string.Empty;

				RegTelefon = string.Empty;
				RegEMail = string.Empty;
				RegPasswort = string.Empty;

				// Depends on SetListeStaaten_Plz having run. With an empty or CH-less list,
				// RegLandCD stays empty: validation then reports a missing country and skips both
				// postal-code rules.
				foreach (var staat in ListAdressStaaten)
				{
					if (staat.ASYSTStaatCode == "CH")
					{
						RegLandCD = staat.ASYSTStaatCode;
						break;
					}
				}

				VisibilityLogin = Visibility.Collapsed;
				VisibilityLoginNichtVorhanden = Visibility.Collapsed;
				VisibilityPasswortVergessen = Visibility.Collapsed;
				VisibilityLinkLogin = Visibility.Collapsed;

				LoginTyp = EnumLoginTyp.NichtDefiniert;
				DialogResult = false;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}
		/// <summary>
		/// Picks the title resource for the mode. NichtDefiniert keeps the current title.
		/// </summary>
		private void SetTitel()
		{
			try
			{
				if (LoginTyp == EnumLoginTyp.Login)
				{
					Titel = AOResource.TXT_Anmeldung;
				}
				else if (LoginTyp == EnumLoginTyp.Registrierung)
				{
					Titel = AOResource.TXT_Neues_Benutzerkonto_anlegen;
				}
				else if (LoginTyp == EnumLoginTyp.PasswortVergessen)
				{
					Titel = AOResource.TXT_Passwort_vergessen;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}
		/// <summary>
		/// Resets the cursor and asks the view to focus the mode's first field by control name.
		/// These names must match the ones the view handles. The forgotten-password mode sends no
		/// focus request.
		/// </summary>
		private void SetFocus()
		{
			AALGlobal.SetMouseCursorToNull();
			if (LoginTyp == EnumLoginTyp.Login)
			{
				WeakReferenceMessenger.Default.Send(new SetFocusWILizenzierungLoginDXWindowViewMessage("textEMail"));
			}
			else if (LoginTyp == EnumLoginTyp.Registrierung)
			{
				WeakReferenceMessenger.Default.Send(new SetFocusWILizenzierungLoginDXWindowViewMessage("textRegFirmenname"));
			}
		}

		private void SetNurAnzeigen()
		{
			// The dialog is always editable here, with NurAnzeigen false and its inverse true. The
			// two are kept opposite for bindings that need either sense.
			NurAnzeigen = false;
			NurAnzeigenInvers = true;
		}
		/// <summary>
		/// Opens a system-database context for this call only, disposed at the end of the using
		/// scope. The country list is requested with the user's configured language. On any failure
		/// the error is logged and both lists keep their previous contents.
		/// </summary>
		private void SetListeStaaten_Plz()
		{
			try
			{
				using AOSystemContextCore datenbank = new(AALGlobal.GLDatenbankSystemConnectionString!);
				AOSystemContextCore.CheckDbConnectionOpen(datenbank);
				ListPlz = ASYDBPlz.SelectAllFromListOrDB(datenbank);
				ListAdressStaaten = ASYDBStaaten.SelectAllFromListOrDB(datenbank, AALGlobal.GLBenutzerKonfigurationen.Sprache!, false);
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}

		/// <summary>
		/// Trims both inputs before calling KGTools.KeygenLogin and returns its result as is. It
		/// returns null when the call returned null or threw. An error in the result sets the
		/// generic incorrect-credentials text in LoginMeldung rather than the detailed error, and a
		/// returned user token closes the login window view.
		/// </summary>
		private KGStrukToken? Login()
		{
			KGStrukToken? token = null;
			try
			{
				AALStrukError struError = new();

				LoginMeldung = string.Empty;

				AALGlobal.SetMouseCursorToWait();
				KGStrukToken? strukUserToken = KGTools.KeygenLogin(EMail.Trim(), Passwort.Trim());

				if (strukUserToken != null)
				{
					if (strukUserToken!.StrukError is not null && strukUserToken!.StrukError!.Error is true)
					{
						var strukErrorUser = strukUserToken!.StrukError!;
						LoginMeldung = AOResource.VAL_Lizenzierung_Anmeldedaten_nicht_korrekt;
					}
					if (strukUserToken!.UserToken != null)
					{
						Messenger.Send(new CloseWILizenzierungLoginDXWindowViewMessage(MessageEnumCloseAction.Close));
					}
					token = strukUserToken;
				}
			}
			catch(Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}

			return token;
		}
		/// <summary>
		/// Copies the trimmed registration fields into a KGRegistrierungUser and sends it through
		/// KGTools.KeygenRegistrierung. A non-null response replaces the initial empty result. If
		/// the call returns null or throws, the empty result created at the start is returned. A
		/// token without error closes the login window view, and the caller handles the licensing
		/// view.
		/// </summary>
		private KGLStrukOUTRegistrierung Registrierung()
		{
			KGLStrukOUTRegistrierung result = new();
			try
			{
				AALGlobal.SetMouseCursorToWait();

				AALStrukError struError = new();

				KGRegistrierungUser regUser = new();
				// The company name is optional: null or empty is sent as an empty string.
				if (!string.IsNullOrEmpty(RegFirmenname))
				{
					regUser.RegUserFirmenname = RegFirmenname.Trim();
				}
				else
				{
					regUser.RegUserFirmenname = string.Empty;
				}
				regUser.RegUserName = RegName.Trim();
				regUser.RegUserVorname = RegVorname.Trim();
				regUser.RegUserStrasse = RegStrasse.Trim();
				regUser.RegUserTelefonNr = RegTelefon.Trim();
				regUser.RegUserEMail = RegEMail!.Trim();
				regUser.RegUserPasswort = RegPasswort.Trim();
				// Example: an order number of 1234 sends "1234" with the postal code and place of
				// the selected list entry. Null or 0 sends the typed postal code and place with an
				// order number of "0". With an order number but no selected entry, postal code and
				// place are not assigned.
				if (RegOrdnungsNrPlz is not null && RegOrdnungsNrPlz>0)
				{
					regUser.RegUserOrdnungsNrPlz = RegOrdnungsNrPlz.ToString();
					if (OrdnungsNrPlzSelectedItem is not null)
					{
						regUser.RegUserPlz = OrdnungsNrPlzSelectedItem.ASYPZPlz.ToString();
						regUser.RegUserOrt = OrdnungsNrPlzSelectedItem.ASYPZOrt27;
					}
				}
				else
				{
					regUser.RegUserPlz = RegPlz.Trim();
					regUser.RegUserOrt = RegOrt.Trim();
					regUser.RegUserOrdnungsNrPlz = "0";
				}
				regUser.RegUserLandCD = RegLandCD.Trim();
				KGLStrukOUTRegistrierung strukOUTRegistrierung = KGTools.KeygenRegistrierung(regUser);
				if (strukOUTRegistrierung != null)
				{
					if (strukOUTRegistrierung.StrukError is not null && strukOUTRegistrierung.StrukError.Error == true)
					{
						result.StrukError = strukOUTRegistrierung.StrukError;
					}
					else
					{
						if (strukOUTRegistrierung.UserToken is not null)
						{
							Messenger.Send(new CloseWILizenzierungLoginDXWindowViewMessage(MessageEnumCloseAction.Close));
						}
					}
					result = strukOUTRegistrierung;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}

			return result;
		}
		#endregion
		#region Alignment Operations
		#endregion
		#region Selection Operations
		#endregion
		#region Data Operations
		#endregion
		#region Validate Operations
		private bool IsValidateOK()
		{
			bool result = true;
			string? msg = string.Empty;
			return result;
		}
		/// <summary>
		/// Seeds false for the fields each mode must validate, so the command stays disabled until
		/// the view has queried them. NichtDefiniert leaves the dictionary empty. RegLandCD and
		/// RegOrdnungsNrPlz are not seeded and only count once the indexer has been asked about
		/// them.
		/// </summary>
		private void InitValidateDictonary()
		{
			ValidProperties.Clear();
			if (LoginTyp == EnumLoginTyp.Login)
			{
				ValidProperties.Add(EMailPropertyName, false);
				ValidProperties.Add(PasswortPropertyName, false);
			}
			else if (LoginTyp == EnumLoginTyp.Registrierung)
			{
				ValidProperties.Add(RegFirmennamePropertyName, false);
				ValidProperties.Add(RegNamePropertyName, false);
				ValidProperties.Add(RegVornamePropertyName, false);
				ValidProperties.Add(RegStrassePropertyName, false);
				ValidProperties.Add(RegPlzPropertyName, false);
				ValidProperties.Add(RegOrtPropertyName, false);
				ValidProperties.Add(RegTelefonPropertyName, false);
				ValidProperties.Add(RegEMailPropertyName, false);
				ValidProperties.Add(RegPasswortPropertyName, false);
			}
			else if (LoginTyp == EnumLoginTyp.PasswortVergessen)
			{
				ValidProperties.Add(EMailPropertyName, false);
			}
		}
		/// <summary>
		/// Stops at the first false entry. An empty dictionary finds none and therefore sets
		/// AllPropertiesValid to true.
		/// </summary>
		private void ValidateProperties()
		{
			foreach (bool valid in ValidProperties.Values)
			{
				if (!valid)
				{
					AllPropertiesValid = false;
					return;
				}
			}
			AllPropertiesValid = true;
		}
		/// <param name="name">Name der Property</param>
		public string? ValidationDetail(string name)
		{
			// Returns the failure message of the first rule that fails for the named property
			// under the current mode, or null when it passes or has no rule. Sign-in and
			// forgotten-password treat a whitespace-only e-mail as missing. Registration's
			// required checks use IsNullOrEmpty, so a whitespace-only name passes.
			string? result = null;
			if (LoginTyp == EnumLoginTyp.Login)
			{
				if (name == EMailPropertyName)
				{
					if (string.IsNullOrWhiteSpace(_eMail))
					{
						return AOResource.VAL_EMail_Muss;
					}
					else if (!AOUValidate.IsEmailFormat(_eMail))
					{
						return AOResource.VAL_EMail_FormatUngueltig;
					}
				}
				if (name == PasswortPropertyName)
				{
					if (string.IsNullOrWhiteSpace(_passwort))
					{
						return AOResource.VAL_Login_Passwort_Muss;
					}
				}
			}
			else if (LoginTyp == EnumLoginTyp.Registrierung)
			{
				if (name == RegNamePropertyName)
				{
					if (string.IsNullOrEmpty(_regName))
					{
						return AOResource.VAL_Name_Muss;
					}
				}
				if (name == RegVornamePropertyName)
				{
					if (string.IsNullOrEmpty(_regVorname))
					{
						return AOResource.VAL_Vorname_Muss;
					}
				}
				if (name == RegStrassePropertyName)
				{
					if (string.IsNullOrEmpty(_regStrasse))
					{
						return AOResource.VAL_Strasse_Muss;
					}
				}
				if (name == RegLandCDPropertyName)
				{
					if (string.IsNullOrEmpty(_regLandCD))
					{
						return AOResource.VAL_Land_Muss;
					}
				}
				if (name == RegOrdnungsNrPlzPropertyName)
				{
					// Swiss addresses need an order number from the lookup. With RegLandCD set to
					// "CH", a null or 0 order number returns the postal-code message.
					if (!string.IsNullOrEmpty(RegLandCD) && RegLandCD == "CH")
					{
						if (!_regOrdnungsNrPlz.HasValue || _regOrdnungsNrPlz == 0)
						{
							return AOResource.VAL_Plz_Muss;
						}
					}
				}
				if (name == RegPlzPropertyName)
				{
					// A typed postal code and place are required only for a set, non-Swiss country
					// code. An empty RegLandCD requires neither.
					if (!string.IsNullOrEmpty(RegLandCD) && RegLandCD != "CH")
					{
						if (string.IsNullOrWhiteSpace(_regPlz))
						{
							return AOResource.VAL_Plz_Muss;
						}
					}
				}
				if (name == RegOrtPropertyName)
				{
					if (!string.IsNullOrEmpty(RegLandCD) && RegLandCD != "CH")
					{
						if (string.IsNullOrEmpty(_regOrt))
						{
							return AOResource.VAL_Ort_Muss;
						}
					}
				}
				if (name == RegTelefonPropertyName)
				{
					if (string.IsNullOrEmpty(_regTelefon))
					{
						return AOResource.VAL_Telefon_Muss;
					}
				}
				if (name == RegEMailPropertyName)
				{
					if (string.IsNullOrEmpty(_regEMail))
					{
						return AOResource.VAL_EMail_Muss;
					}
					else if (!AOUValidate.IsEmailFormat(_regEMail))
					{
						return AOResource.VAL_EMail_FormatUngueltig;
					}
				}
				if (name == RegPasswortPropertyName)
				{
					if (string.IsNullOrEmpty(_regPasswort))
					{
						return AOResource.VAL_Login_Passwort_Muss;
					}
				}
			}
			else if (LoginTyp == EnumLoginTyp.PasswortVergessen)
			{
				if (name == EMailPropertyName)
				{
					if (string.IsNullOrWhiteSpace(_eMail))
					{
						return AOResource.VAL_EMail_Muss;
					}
					else if (!AOUValidate.IsEmailFormat(_eMail))
					{
						return AOResource.VAL_EMail_FormatUngueltig;
					}
				}
			}
			return result;
		}
		#endregion
		#endregion
		#region System Operations
		/// <summary>
		/// No object-level error is reported; all messages come from the indexer.
		/// </summary>
		public string Error => null!;
		/// <summary>
		/// WPF queries this for each property bound with data-error validation. It computes the
		/// message, stores pass or fail under the name (adding the key if absent), recomputes
		/// AllPropertiesValid and refreshes LoginCommand. Example: in sign-in mode an empty e-mail
		/// stores false for EMail and disables the command. Once EMail and Passwort both return
		/// null, both entries are true and the command is enabled.
		/// </summary>
		public string this[string name]
		{
			get
			{
				string? result = null;
				result = ValidationDetail(name);
				ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
				ValidateProperties();
				LoginCommand.NotifyCanExecuteChanged();
				// A null result tells the binding that the property has no error.
				return result!;
			}
		}
		/// <summary>
		/// Resetting to NichtDefiniert means the next load's assignment of the start mode is a real
		/// change that runs the mode setup again. The instance is then removed from all messenger
		/// registrations and its deactivation hook runs.
		/// </summary>
		public void Cleanup()
		{
			LoginTyp = EnumLoginTyp.NichtDefiniert;
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
		#endregion
		#endregion
	}
}
