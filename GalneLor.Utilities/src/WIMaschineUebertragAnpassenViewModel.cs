/*
 * Drives a WPF dialog with two modes, chosen by StartAufrufTyp: moving a machine licence
 * activation to another computer, or renaming a computer that is already registered. The caller
 * sets the Start properties (owner window, call type, user token and user, licence display,
 * current machine fingerprint) before the view raises LoadedCommand. OnLoaded then resets the
 * fields and decides which panels and radio choices apply by comparing the current fingerprint
 * with the licensed machine's. It also fills the read-only machine details. Validation runs
 * through the IDataErrorInfo indexer, which records each field's result in ValidProperties,
 * recomputes AllPropertiesValid and refreshes the command for the active mode. The action commands
 * call KGTools to deactivate, activate or update machines, and on success send a close message
 * through the recipient's Messenger.
 */
using GalneLor.Utilities.AOMessage;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Utilities
{
	/// <summary>
	/// Derives from ObservableRecipient so that Messenger is available for the close messages.
	/// Implements IDataErrorInfo so that bindings ask the indexer for each field's error text,
	/// which also updates the command state.
	/// </summary>
	public class WIMaschineUebertragAnpassenViewModel : ObservableRecipient, IDataErrorInfo
	{

		/// <summary>
		/// Dialog mode. The default NichtDefiniert (0) leaves both mode panels collapsed and skips
		/// the mode-specific validation, focus and text. In that mode the indexer notifies neither
		/// action command.
		/// </summary>
		public enum EnumAufrufTyp
		{
			NichtDefiniert = 0,
			ComputerUebertragung = 10,
			AnpassungBezeichnung = 20
		}
		/// <summary>
		/// Last validation result per property name, true when the indexer found no error. The
		/// indexer adds a key for every name the bindings query, so AllPropertiesValid is true only
		/// when every name queried so far passed.
		/// </summary>
		private Dictionary<string, Boolean> ValidProperties;
		/// <summary>
		/// Set by the ComputerName and ComputerPlatform setters and cleared at the end of OnLoaded.
		/// The rename command stays disabled until one of them changes after loading.
		/// </summary>
		public Boolean MDataChanged { get; set; }


		//--------------------------- Start Parameter -------------------------------

		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		/// <summary>
		/// Owner for every message box and error dialog shown here. Holds a fresh Window until the
		/// caller assigns one.
		/// </summary>
		private Window _startOwnerWindow = new Window();

		public const string StartAufrufTypPropertyName = "StartAufrufTyp";
		/// <summary>
		/// Read at load time by SetVisibility, SetTitel and SetFocus, and on every query by
		/// validation and the indexer. It must therefore be set before LoadedCommand runs.
		/// </summary>
		private EnumAufrufTyp _startAufrufTyp;

		public const string StartKGUserTokenPropertyName = "StartKGUserToken";
		/// <summary>
		/// Passed as UserToken to the deactivate, activate and update calls.
		/// </summary>
		private Lizenzierung.KeyGenKlassenV1.NSToken.KGToken _startKGUserToken;

		public const string StartKGUserPropertyName = "StartKGUser";
		/// <summary>
		/// Passed along when the local licensing XML is written.
		/// </summary>
		private Lizenzierung.KeyGenKlassenV1.NSUser.KGUser _startKGUser;

		public const string StartLizenzDisplayPropertyName = "StartLizenzDisplay";
		/// <summary>
		/// Licence and its currently registered machine. It supplies the old fingerprint, the
		/// fingerprint history, the key and AnzMaxMaschinen, and the rename mutates it.
		/// </summary>
		private Lizenzierung.KeyGenKlassenV1.LizenzDisplay _startLizenzDisplay;

		public const string StartFingerprintAktuelleMaschinePropertyName = "StartFingerprintAktuelleMaschine";
		/// <summary>
		/// Fingerprint data of the computer running the dialog. Comparing it with the licensed
		/// machine's fingerprint decides whether this computer is the registered one.
		/// </summary>
		private Global.AALStrukAktuellerMaschinenFingerprint _startFingerprintAktuelleMaschine;

		public const string DialogResultPropertyName = "DialogResult";
		private bool _dialogResult;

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
		/// Initial value from the global user configuration; OnLoaded reads it again.
		/// </summary>
		private string _fontFamily = Global.AALGlobal.GLBenutzerKonfigurationen.FontFamily;

		public const string ZoomValuePropertyName = "ZoomValue";
		/// <summary>
		/// Reloaded from the global current zoom value in OnLoaded.
		/// </summary>
		private double _zoomValue = 1.0;

		public const string OpacityPropertyName = "Opacity";
		/// <summary>
		/// Lowered while an error message box is open and set back to 100 percent afterwards
		/// through SetOpacity.
		/// </summary>
		private double _opacity = 1.0;

		public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
		private bool _enterKeyTraversal = Global.AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

		//--------------------------- Ende Start Parameter -------------------------------


		//--------------------------- Von zu Übertragende PC Angaben -------------------------------

		public const string PCAngabenZeitpunktRegistrierungPropertyName = "PCAngabenZeitpunktRegistrierung";
		private string _pcAngabenZeitpunktRegistrierung = string.Empty;

		public const string PCAngabenBezeichnungPropertyName = "PCAngabenBezeichnung";
		private string _pcAngabenBezeichnung = string.Empty;

		public const string PCAngabenNamePropertyName = "PCAngabenName";
		private string _pcAngabenName = string.Empty;

		public const string PCAngabenBetriebssystemPropertyName = "PCAngabenBetriebssystem";
		private string _pcAngabenBetriebssystem = string.Empty;

		public const string PCAngabenHerstellerModellPropertyName = "PCAngabenHerstellerModell";
		private string _PCAngabenHerstellerModell = string.Empty;

		public const string PCAngabenSeriennummerPropertyName = "PCAngabenSeriennummer";
		private string _pcAngabenSeriennummer = string.Empty;

		//--------------------------- Ende  Von zu Übertragende PC Angaben -------------------------------


		//--------------------------- Übertragung -------------------------------

		public const string IsEnabledDiesenComputerUebertragenPropertyName = "IsEnabledDiesenComputerUebertragen";
		/// <summary>
		/// False when this computer already holds the licence, so it cannot be chosen as the
		/// transfer target.
		/// </summary>
		private bool _isEnabledDiesenComputerUebertragen = false;
	
		public const string IsCheckDiesenComputerRegistrierenPropertyName = "IsCheckDiesenComputerRegistrieren";
		private bool _isCheckDiesenComputerRegistrieren = false;

		public const string DieserComputerNamePropertyName = "DieserComputerName";
		private string _dieserComputerName = string.Empty;

		public const string IsCheckAnderenComputerRegistrierenPropertyName = "IsCheckAnderenComputerRegistrieren";
		private bool _isCheckAnderenComputerRegistrieren = false;

		public const string AndererComputerFingerprintPropertyName = "AndererComputerFingerprint";
		/// <summary>
		/// Entered by the user for the other-computer target. Validation rejects it if it equals
		/// the licensed or the current fingerprint.
		/// </summary>
		private string _andererComputerFingerprint = string.Empty;
		
		public const string AndererComputerNamePropertyName = "AndererComputerName";
		private string _andererComputerName = string.Empty;

		public const string AndererComputerPlatformPropertyName = "AndererComputerPlatform";
		private string _andererComputerPlatform = string.Empty;
		//--------------------------- Ende Übertragung -------------------------------


		//--------------------------- Anpassung Bezeichnung -------------------------------

		public const string ComputerNamePropertyName = "ComputerName";
		private string _computerName = string.Empty;

		public const string ComputerPlatformPropertyName = "ComputerPlatform";
		private string _computerPlatform = string.Empty;
		
		public const string IsEnabledComputerAktivierenPropertyName = "IsEnabledComputerAktivieren";
		/// <summary>
		/// Cleared while a transfer runs and restored in its finally block.
		/// </summary>
		private bool _isEnabledComputerAktivieren = true;

		//--------------------------- Ende Anpassung Bezeichnung -------------------------------


		//--------------------------- Sichtbarkeit -------------------------------
	
		public const string VisibilityAngabenUebertragungPropertyName = "VisibilityAngabenUebertragung";
		private Visibility _visibilityAngabenUebertragung = Visibility.Collapsed;

		public const string VisibilityAnpassungBezeichnungPropertyName = "VisibilityAnpassungBezeichnung";
		private Visibility _visibilityAnpassungBezeichnung = Visibility.Collapsed;

		public const string VisibilityAllePCAngabenPropertyName = "VisibilityAllePCAngaben";
		/// <summary>
		/// Visible only when this computer is the licensed machine. Otherwise only
		/// VisibilityBetriebssystem is shown.
		/// </summary>
		private Visibility _visibilityAllePCAngaben = Visibility.Collapsed;

		public const string VisibilityBetriebssystemPropertyName = "VisibilityBetriebssystem";
		private Visibility _visibilityBetriebssystem = Visibility.Collapsed;


		//--------------------------- Ende Sichtbarkeit -------------------------------

		public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
		/// <summary>
		/// Aggregate of ValidProperties, recomputed on each indexer call; both action commands are
		/// gated by it.
		/// </summary>
		private bool _allPropertiesValid;

		//--------------------------- Validierung -------------------------------

		public const string NullTextPropertyName = "NullText";
		/// <summary>
		/// Placeholder text for mandatory fields, taken from the resources.
		/// </summary>
		private string _nullText = AOResource.TXT_Pflichtfeld;

		//--------------------------- Ende Validierung -------------------------------

		public WIMaschineUebertragAnpassenViewModel()
		{
			// InitValidateDictonary runs here while StartAufrufTyp is still NichtDefiniert, so the
			// dictionary starts empty. The indexer fills it as bindings validate.
			LoadedCommand = new RelayCommand(OnLoaded);
			CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
			// The transfer and rename commands carry CanExecute predicates. The indexer calls
			// NotifyCanExecuteChanged on the one matching the mode.
			LizenzUebertragenCommand = new RelayCommand(LizenzUebertragenExecute, LizenzUebertragenCanExecute);
			ComputerAngabenAktualisierenCommand = new RelayCommand(ComputerAngabenAktualisierenExecute, ComputerAngabenAktualisierenCanExecute);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
			ValidProperties = new Dictionary<string, bool>();
			InitValidateDictonary();
		}

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand LizenzUebertragenCommand { get; private set; }
		public RelayCommand ComputerAngabenAktualisierenCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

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

		public EnumAufrufTyp StartAufrufTyp
		{
			get
			{
				return _startAufrufTyp;
			}

			set
			{
				if (_startAufrufTyp == value)
				{
					return;
				}

				_startAufrufTyp = value;
				OnPropertyChanged(StartAufrufTypPropertyName);
			}
		}

		public Lizenzierung.KeyGenKlassenV1.NSToken.KGToken StartKGUserToken
		{
			get
			{
				return _startKGUserToken;
			}

			set
			{
				if (_startKGUserToken == value)
				{
					return;
				}

				_startKGUserToken = value;
				OnPropertyChanged(StartKGUserTokenPropertyName);
			}
		}

		public Lizenzierung.KeyGenKlassenV1.NSUser.KGUser StartKGUser
		{
			get
			{
				return _startKGUser;
			}

			set
			{
				if (_startKGUser == value)
				{
					return;
				}

				_startKGUser = value;
				OnPropertyChanged(StartKGUserPropertyName);
			}
		}

		public Lizenzierung.KeyGenKlassenV1.LizenzDisplay StartLizenzDisplay
		{
			get
			{
				return _startLizenzDisplay;
			}

			set
			{
				if (_startLizenzDisplay == value)
				{
					return;
				}

				_startLizenzDisplay = value;
				OnPropertyChanged(StartLizenzDisplayPropertyName);
			}
		}

		public Global.AALStrukAktuellerMaschinenFingerprint StartFingerprintAktuelleMaschine
		{
			get
			{
				return _startFingerprintAktuelleMaschine;
			}

			set
			{
				if (_startFingerprintAktuelleMaschine == value)
				{
					return;
				}

				_startFingerprintAktuelleMaschine = value;
				OnPropertyChanged(StartFingerprintAktuelleMaschinePropertyName);
			}
		}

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

		public string Text
		{
			get
			{
				return _text;
			}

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

		//------------------------ Von zu übertragende PC Angaben ---------------------------

		public string PCAngabenZeitpunktRegistrierung
		{
			get
			{
				return _pcAngabenZeitpunktRegistrierung;
			}

			set
			{
				if (_pcAngabenZeitpunktRegistrierung == value)
				{
					return;
				}

				_pcAngabenZeitpunktRegistrierung = value;
				OnPropertyChanged(PCAngabenZeitpunktRegistrierungPropertyName);
			}
		}

		public string PCAngabenBezeichnung
		{
			get
			{
				return _pcAngabenBezeichnung;
			}

			set
			{
				if (_pcAngabenBezeichnung == value)
				{
					return;
				}

				_pcAngabenBezeichnung = value;
				OnPropertyChanged(PCAngabenBezeichnungPropertyName);
			}
		}

		public string PCAngabenName
		{
			get
			{
				return _pcAngabenName;
			}

			set
			{
				if (_pcAngabenName == value)
				{
					return;
				}

				_pcAngabenName = value;
				OnPropertyChanged(PCAngabenNamePropertyName);
			}
		}

		public string PCAngabenBetriebssystem
		{
			get
			{
				return _pcAngabenBetriebssystem;
			}

			set
			{
				if (_pcAngabenBetriebssystem == value)
				{
					return;
				}

				_pcAngabenBetriebssystem = value;
				OnPropertyChanged(PCAngabenBetriebssystemPropertyName);
			}
		}

		public string PCAngabenHerstellerModell
		{
			get
			{
				return _PCAngabenHerstellerModell;
			}

			set
			{
				if (_PCAngabenHerstellerModell == value)
				{
					return;
				}

				_PCAngabenHerstellerModell = value;
				OnPropertyChanged(PCAngabenHerstellerModellPropertyName);
			}
		}

		public string PCAngabenSeriennummer
		{
			get
			{
				return _pcAngabenSeriennummer;
			}

			set
			{
				if (_pcAngabenSeriennummer == value)
				{
					return;
				}

				_pcAngabenSeriennummer = value;
				OnPropertyChanged(PCAngabenSeriennummerPropertyName);
			}
		}

		//------------------------ Ende Von zu übertragende PC Angaben ---------------------------


		//------------------------ Übertragung ---------------------------

		public bool IsEnabledDiesenComputerUebertragen
		{
			get
			{
				return _isEnabledDiesenComputerUebertragen;
			}
			set
			{
				if (_isEnabledDiesenComputerUebertragen == value) return;
				_isEnabledDiesenComputerUebertragen = value;
				OnPropertyChanged(IsEnabledDiesenComputerUebertragenPropertyName);
			}
		}

		public bool IsCheckDiesenComputerRegistrieren
		{
			get
			{
				return _isCheckDiesenComputerRegistrieren;
			}
			set
			{
				// The early return keeps the dependent notifications and the focus message from
				// firing when the value does not change.
				if (_isCheckDiesenComputerRegistrieren == value) return;
				_isCheckDiesenComputerRegistrieren = value;
				OnPropertyChanged(IsCheckDiesenComputerRegistrierenPropertyName);
				// Unchecking this-computer clears its name field.
				if (_isCheckDiesenComputerRegistrieren == false)
				{
					DieserComputerName = string.Empty;
				}
				// Raising change for the dependent fields makes the bindings query the indexer
				// again, so their validation and the command state follow the newly chosen target.
				OnPropertyChanged(DieserComputerNamePropertyName);
				OnPropertyChanged(AndererComputerFingerprintPropertyName);
				OnPropertyChanged(AndererComputerNamePropertyName);
				// Moves focus to the input field of the target that is now selected. SetFocus also
				// resets the cursor.
				SetFocus();
			}
		}

		public string DieserComputerName
		{
			get
			{
				return _dieserComputerName;
			}

			set
			{
				if (_dieserComputerName == value)
				{
					return;
				}

				_dieserComputerName = value;
				OnPropertyChanged(DieserComputerNamePropertyName);
			}
		}

		public bool IsCheckAnderenComputerRegistrieren
		{
			get
			{
				return _isCheckAnderenComputerRegistrieren;
			}
			set
			{
				if (_isCheckAnderenComputerRegistrieren == value) return;
				_isCheckAnderenComputerRegistrieren = value;
				OnPropertyChanged(IsCheckAnderenComputerRegistrierenPropertyName);
				// Leaving the other-computer option discards the fingerprint, name and platform
				// typed for it.
				if (_isCheckAnderenComputerRegistrieren == false)
				{
					AndererComputerFingerprint = string.Empty;
					AndererComputerName = string.Empty;
					AndererComputerPlatform = string.Empty;
				}
				OnPropertyChanged(DieserComputerNamePropertyName);
				OnPropertyChanged(AndererComputerFingerprintPropertyName);
				OnPropertyChanged(AndererComputerNamePropertyName);
				SetFocus();
			}
		}

		public string AndererComputerFingerprint
		{
			get
			{
				return _andererComputerFingerprint;
			}

			set
			{
				if (_andererComputerFingerprint == value)
				{
					return;
				}

				_andererComputerFingerprint = value;
				OnPropertyChanged(AndererComputerFingerprintPropertyName);
			}
		}

		public string AndererComputerName
		{
			get
			{
				return _andererComputerName;
			}

			set
			{
				if (_andererComputerName == value)
				{
					return;
				}

				_andererComputerName = value;
				OnPropertyChanged(AndererComputerNamePropertyName);
			}
		}

		public string AndererComputerPlatform
		{
			get
			{
				return _andererComputerPlatform;
			}

			set
			{
				if (_andererComputerPlatform == value)
				{
					return;
				}

				_andererComputerPlatform = value;
				OnPropertyChanged(AndererComputerPlatformPropertyName);
			}
		}

		//------------------------ Ende Übertragung ---------------------------


		//------------------------ Anpassung Bezeichnung ---------------------------

		public string ComputerName
		{
			get
			{
				return _computerName;
			}

			set
			{
				if (_computerName == value)
				{
					return;
				}

				_computerName = value;
				OnPropertyChanged(ComputerNamePropertyName);

				// Marks a user edit so that ComputerAngabenAktualisierenCanExecute can enable the
				// update.
				MDataChanged = true;
			}
		}

		public string ComputerPlatform
		{
			get
			{
				return _computerPlatform;
			}

			set
			{
				if (_computerPlatform == value)
				{
					return;
				}

				_computerPlatform = value;
				OnPropertyChanged(ComputerPlatformPropertyName);

				MDataChanged = true;
			}
		}

		public bool IsEnabledComputerAktivieren
		{
			get
			{
				return _isEnabledComputerAktivieren;
			}
			set
			{
				if (_isEnabledComputerAktivieren == value) return;
				_isEnabledComputerAktivieren = value;
				OnPropertyChanged(IsEnabledComputerAktivierenPropertyName);
			}
		}

		//------------------------ Ende Anpassung Bezeichnung ---------------------------


		//------------------------ Sichtbarkeit ---------------------------

		public Visibility VisibilityAngabenUebertragung
		{
			get
			{
				return _visibilityAngabenUebertragung;
			}

			set
			{
				if (_visibilityAngabenUebertragung == value)
				{
					return;
				}

				_visibilityAngabenUebertragung = value;
				OnPropertyChanged(VisibilityAngabenUebertragungPropertyName);
			}
		}


		public Visibility VisibilityAnpassungBezeichnung
		{
			get
			{
				return _visibilityAnpassungBezeichnung;
			}

			set
			{
				if (_visibilityAnpassungBezeichnung == value)
				{
					return;
				}

				_visibilityAnpassungBezeichnung = value;
				OnPropertyChanged(VisibilityAnpassungBezeichnungPropertyName);
			}
		}

		public Visibility VisibilityAllePCAngaben
		{
			get
			{
				return _visibilityAllePCAngaben;
			}

			set
			{
				if (_visibilityAllePCAngaben == value)
				{
					return;
				}

				_visibilityAllePCAngaben = value;
				OnPropertyChanged(VisibilityAllePCAngabenPropertyName);
			}
		}

		public Visibility VisibilityBetriebssystem
		{
			get
			{
				return _visibilityBetriebssystem;
			}

			set
			{
				if (_visibilityBetriebssystem == value)
				{
					return;
				}

				_visibilityBetriebssystem = value;
				OnPropertyChanged(VisibilityBetriebssystemPropertyName);
			}
		}

		//------------------------ Ende Sichtbarkeit ---------------------------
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

		//---------------------------- Start Validierung ---------------------------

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

		//---------------------------- Ende Start Validierung ---------------------------


		private void OnLoaded()
		{
			// Refreshes Enter-as-Tab, font and zoom from the global configuration each time the
			// view loads.
			EnterKeyTraversal = Global.AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
			FontFamily = Global.AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			ZoomValue = Global.AALGlobal.GLAktuellerZoomValue;

			// InitData must run before SetVisibility, which overrides its default radio choices
			// and loads ComputerName and ComputerPlatform from the licence.
			InitData();

			SetVisibility();
			SetPCAngaben();
			// Reset after SetVisibility so that the name and platform it preloaded do not count as
			// edits.
			MDataChanged = false;
			SetNurAnzeigen();
			SetTitel();
			SetFocus();
		}

		private void OnClose(CancelEventArgs e)
		{
			// Closing the window is never vetoed.
			e.Cancel = false;
			return;
		}

		private void LizenzUebertragenExecute()
		{
			try
			{
				// Shows a wait cursor and disables the controls. The finally block restores both
				// on every exit path.
				Global.AALGlobal.SetMouseCursorToWait();
				IsEnabledComputerAktivieren = false;

				bool pError = false;
				string pAltenFingerprint = string.Empty;
				string uebertragNachFingerprint = string.Empty;
				DateTime? pErstelldatum = null;
				List<FingerprintHistorie> pFingerprintHistorie = null;

				// If the licence display, its machine data or its attributes are missing, pError
				// skips every step and only the finally block runs.
				if ((StartLizenzDisplay == null) || (StartLizenzDisplay.MaschineData == null) || (StartLizenzDisplay.MaschineData.Attributes == null))
				{
					pError = true;
				}

				if (!pError)
				{
					DateTime now = DateTime.Now;
					// Only the date part is kept. It is later written into the history in the
					// format dd.MM.yyyy.
					pErstelldatum = now.Date;

					pAltenFingerprint = StartLizenzDisplay.MaschineData.Attributes.Fingerprint;
					// The target fingerprint is either this computer's fingerprint or the trimmed
					// entry for another computer. If neither option is checked, it stays empty.
					if (IsCheckDiesenComputerRegistrieren)
					{
						uebertragNachFingerprint = StartFingerprintAktuelleMaschine.Fingerprint;
					}
					else
					{
						if (IsCheckAnderenComputerRegistrieren)
						{
							uebertragNachFingerprint = AndererComputerFingerprint.Trim();
						}
					}

					// The licensed machine's metadata holds its activation history as a JSON list.
					// When that text is empty, pFingerprintHistorie stays null and a one-entry
					// list is built below.
					if (!string.IsNullOrEmpty(StartLizenzDisplay.MaschineData.Attributes.Metadata.FingerprintHistorie))
					{
						pFingerprintHistorie = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FingerprintHistorie>>(StartLizenzDisplay.MaschineData.Attributes.Metadata.FingerprintHistorie);
					}

					//---------------------- Is neue Fingerprint Vorhanden ------------------------
					if (IsCheckDiesenComputerRegistrieren)
					{
						// When this computer is the target, the local licence store is checked
						// first. An error there stops the method before anything is deactivated on
						// the server.
						Global.AALStrukError pIsLizenzierungZulaessig = Lizenzierung.AOULizenzierungXML.CheckModulBereitsVorhanden(StartLizenzDisplay.LizenzData);
						if (pIsLizenzierungZulaessig.Error == true)
						{
							// The dialog is dimmed to the configured opacity while the message box
							// is open, then set back to 100 percent.
							SetOpacity(Global.AALGlobal.GLAktuellerOpacityValue);
							pError = true;
							Global.AALGlobal.SetMouseCursorToNull();
							string pMessage = string.Format(AOResource.MSG_Box_Fehler_Aktivierung_Lizenz, pIsLizenzierungZulaessig.Message);
							System.Windows.MessageBox.Show(StartOwnerWindow,
								pMessage,
								AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
							SetOpacity(100);
							// Returning here still runs the finally block, which restores the
							// cursor and controls.
							return;
						}
					}

					//---------------------- Prüfen ob Fingerprint schon mehrfach eingespielt worden ist  -------------------------
					if (!pError)
					{

						if (pFingerprintHistorie != null)
						{
							// Collects earlier history entries for the target, comparing each
							// trimmed stored fingerprint with the target fingerprint.
							List<FingerprintHistorie> pGefilterteMaschinen = new List<FingerprintHistorie>(
								pFingerprintHistorie.Where(w => w.Fingerprint.Trim() == uebertragNachFingerprint));
							// Two or more earlier matches refuse the transfer, and no server call
							// follows. The message shows the dates of the first two matches.
							if ((pGefilterteMaschinen != null) && (pGefilterteMaschinen.Count >= 2))
							{
								SetOpacity(Global.AALGlobal.GLAktuellerOpacityValue);
								pError = true;
								Global.AALGlobal.SetMouseCursorToNull();
								string pMessage = string.Format(AOResource.MSG_Box_Lizenzierung_keine_wiederholte_MaschinenAktivierung_moeglich, pGefilterteMaschinen[0].Erstelldatum, pGefilterteMaschinen[1].Erstelldatum);
								System.Windows.MessageBox.Show(StartOwnerWindow,
									pMessage,
									AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
								SetOpacity(100);
							}
							else
							{
								// Keeps the history at ten entries at most. With ten stored, the
								// oldest at index 0 is dropped and the new entry appended, leaving
								// ten; with four stored, the list grows to five.
								if (pFingerprintHistorie.Count >= 10)
								{
									pFingerprintHistorie.RemoveAt(0);
								}
								FingerprintHistorie pNeueHistorie = new FingerprintHistorie
								{
									Fingerprint = uebertragNachFingerprint,
									Erstelldatum = pErstelldatum.Value.ToString("dd.MM.yyyy")
								};
								if (pFingerprintHistorie == null)
								{
									pFingerprintHistorie = new List<FingerprintHistorie>();
								}
								pFingerprintHistorie.Add(pNeueHistorie);
							}
						}
						else
						{
							// With no prior history, a new list holds just the target entry.
							FingerprintHistorie pNeueHistorie = new FingerprintHistorie
							{
								Fingerprint = uebertragNachFingerprint,
								Erstelldatum = pErstelldatum.Value.ToString("dd.MM.yyyy")
							};
							if (pFingerprintHistorie == null)
							{
								pFingerprintHistorie = new List<FingerprintHistorie>();
							}
							pFingerprintHistorie.Add(pNeueHistorie);
						}
					}
					//---------------------- ENDE Prüfen ob Fingerprint schon mehrfach eingespielt worden ist  -------------------------

					// ---------------------- MASCHINE VOM USER ABMELDEN ----------------------
					if (!pError)
					{
						// The licensed machine is deactivated first. Activation of the target only
						// follows if this step succeeds.
						Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINDeactivateMaschine pDeactivateMaschineStrukIn = new Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINDeactivateMaschine
						{
							UserToken = StartKGUserToken,
							MaschineData = StartLizenzDisplay.MaschineData
						};

						// A failed deactivation is shown through KGTools.ShowErrorMessage, and
						// pError skips the activation block.
						Global.AALStrukError pDeactivateMaschineStrukOut = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.Deactivate_Machine(pDeactivateMaschineStrukIn);
						if (pDeactivateMaschineStrukOut.Error == true)
						{
							pError = true;
							Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ShowErrorMessage(StartOwnerWindow, pDeactivateMaschineStrukOut);
						}
						else
						{
							// If the computer running the dialog was the licensed machine, its key
							// is validated again against its own trimmed fingerprint. The result
							// is then written to the local licensing XML.
							if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == pAltenFingerprint.Trim())
							{
								// Lizenz wird vom alten PC auf den gleichen PC durch den User übertragen. 
								pError = false;
								Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukValidateKeyOUT pValidateKeyOUT = null;
								if (!pError)
								{
									pValidateKeyOUT = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ValidateKey(StartLizenzDisplay.LizenzData.Attributes.Key, StartFingerprintAktuelleMaschine.Fingerprint.Trim());
									// A null StrukError counts as success; only a set error flag
									// stops the XML write.
									if (pValidateKeyOUT.StrukError != null)
									{
										if (pValidateKeyOUT.StrukError.Error == true)
										{
											pError = true;
											Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ShowErrorMessage(StartOwnerWindow, pValidateKeyOUT.StrukError);
										}
									}
								}

								if (!pError)
								{
									Utilities.Lizenzierung.AOULizenzierungXML.SetAOLizenzierungXML(new Lizenzierung.StrukSetLizenzierungsXML
									{
										ValidateKeyOUT = pValidateKeyOUT,
										LizenzKey = StartLizenzDisplay.LizenzData.Attributes.Key,
										FingerprintMaschine = StartFingerprintAktuelleMaschine.Fingerprint.Trim(),
										KGUser = StartKGUser
									});
								}
							}
						}
					}
					// ---------------------- ENDE MASCHINE VOM USER ABMELDEN ----------------------

					// ---------------------- MASCHINE FÜR USER ANMELDEN ----------------------
					if (!pError)
					{
						// The activation request carries the token and the licence. The new
						// machine record starts from GetMaschinenData and is then completed for
						// this computer or overwritten field by field for another one.
						Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINActivateMaschine pActivateMaschineStrukIn = new Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINActivateMaschine
						{
							UserToken = StartKGUserToken,
							LizenzData = StartLizenzDisplay.LizenzData
						};
						Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschine.Attributes pMaschinenDatenNeu = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.GetMaschinenData();
						if (IsCheckDiesenComputerRegistrieren)
						{
							pMaschinenDatenNeu.Fingerprint = StartFingerprintAktuelleMaschine.Fingerprint;
							pMaschinenDatenNeu.Name = DieserComputerName.Trim();
							pMaschinenDatenNeu.Platform = pMaschinenDatenNeu.Platform;
							pMaschinenDatenNeu.Ip = pMaschinenDatenNeu.Ip;
							pMaschinenDatenNeu.Hostname = pMaschinenDatenNeu.Hostname;
							if (pMaschinenDatenNeu.Metadata == null)
							{
								pMaschinenDatenNeu.Metadata = new Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschine.Metadata();
							}
							// This replaces any Metadata from GetMaschinenData with metadata built
							// from the current machine's fingerprint structure, and Module is then
							// cleared.
							pMaschinenDatenNeu.Metadata = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.GetMaschinenMetaData(StartFingerprintAktuelleMaschine);
							pMaschinenDatenNeu.Metadata.Module = string.Empty;
							// The history is stored only on licences that allow exactly one
							// machine. Otherwise the field is written empty.
							if (StartLizenzDisplay.AnzMaxMaschinen == 1)
							{
								pMaschinenDatenNeu.Metadata.FingerprintHistorie = Newtonsoft.Json.JsonConvert.SerializeObject(pFingerprintHistorie);
							}
							else
							{
								pMaschinenDatenNeu.Metadata.FingerprintHistorie = string.Empty;
							}
						}
						else
						{
							if (IsCheckAnderenComputerRegistrieren)
							{
								// For another computer only the typed fingerprint, name and
								// platform are known, so the hardware fields are blank. The server
								// flags are taken from the current machine.
								pMaschinenDatenNeu.Fingerprint = AndererComputerFingerprint.Trim();
								pMaschinenDatenNeu.Name = AndererComputerName.Trim();
								pMaschinenDatenNeu.Platform = AndererComputerPlatform.Trim();
								pMaschinenDatenNeu.Ip = string.Empty;
								pMaschinenDatenNeu.Hostname = string.Empty;
								pMaschinenDatenNeu.Metadata = new Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschine.Metadata();
								pMaschinenDatenNeu.Metadata.Name = string.Empty;
								pMaschinenDatenNeu.Metadata.GeraeteTyp = string.Empty;
								pMaschinenDatenNeu.Metadata.Hersteller = string.Empty;
								pMaschinenDatenNeu.Metadata.Modell = string.Empty;
								pMaschinenDatenNeu.Metadata.Seriennummer = string.Empty;
								pMaschinenDatenNeu.Metadata.BetriebssystemVersion = string.Empty;
								pMaschinenDatenNeu.Metadata.Server = StartFingerprintAktuelleMaschine.Server.ToString();
								pMaschinenDatenNeu.Metadata.ServerRegistriertDurchUser = StartFingerprintAktuelleMaschine.ServerRegistiertDurchBenutzer;
								pMaschinenDatenNeu.Metadata.Module = string.Empty;
								if (StartLizenzDisplay.AnzMaxMaschinen == 1)
								{
									pMaschinenDatenNeu.Metadata.FingerprintHistorie = Newtonsoft.Json.JsonConvert.SerializeObject(pFingerprintHistorie);
								}
								else
								{
									pMaschinenDatenNeu.Metadata.FingerprintHistorie = string.Empty;
								}
							}
						}
						pActivateMaschineStrukIn.AttributesMaschine = pMaschinenDatenNeu;

						Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukMaschine pActivateMaschineStrukOut = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.Activate_Machine(pActivateMaschineStrukIn);
						// If activation fails, the error is shown and the dialog stays open. By
						// then the deactivation above has already succeeded.
						if (pActivateMaschineStrukOut.StrukError != null)
						{
							if (pActivateMaschineStrukOut.StrukError.Error == true)
							{
								Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ShowErrorMessage(StartOwnerWindow, pActivateMaschineStrukOut.StrukError);
								return;
							}
						}

						//---------- Neue Lizensierungsdatan in XML Datei schreiben ---------
						if (IsCheckDiesenComputerRegistrieren)
						{
							// When this computer is the new target, the key is validated for its
							// untrimmed fingerprint and written to the local licensing XML.
							pError = false;
							Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukValidateKeyOUT pValidateKeyOUT = null;
							if (!pError)
							{
								pValidateKeyOUT = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ValidateKey(StartLizenzDisplay.LizenzData.Attributes.Key, StartFingerprintAktuelleMaschine.Fingerprint);
								if (pValidateKeyOUT.StrukError != null)
								{
									if (pValidateKeyOUT.StrukError.Error == true)
									{
										pError = true;
										Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ShowErrorMessage(StartOwnerWindow, pValidateKeyOUT.StrukError);
									}
								}
							}

							if (!pError)
							{
								Utilities.Lizenzierung.AOULizenzierungXML.SetAOLizenzierungXML(new Lizenzierung.StrukSetLizenzierungsXML
								{
									ValidateKeyOUT = pValidateKeyOUT,
									LizenzKey = StartLizenzDisplay.LizenzData.Attributes.Key,
									FingerprintMaschine = StartFingerprintAktuelleMaschine.Fingerprint,
									KGUser = StartKGUser
								});
							}
						}

						// The close message is sent after a successful activation, whether or not
						// the local XML step above reported an error.
						Messenger.Send(new CloseWIMaschineUebertragAnpassenViewMessage(MessageEnumCloseAction.Close));
					}
				}
			}

			catch (Exception e)
			{
				// Any exception is logged with its base exception and swallowed, so the dialog
				// stays open.
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
			finally
			{
				// Runs on every exit, including the early returns, and restores the cursor and the
				// controls.
				Global.AALGlobal.SetMouseCursorToNull();
				IsEnabledComputerAktivieren = true;
			}
		}
		
		public bool LizenzUebertragenCanExecute()
		{
			// Enabled only while every validated field has passed.
			return AllPropertiesValid;
		}

		private void ComputerAngabenAktualisierenExecute()
		{
			try
			{
				Global.AALGlobal.SetMouseCursorToWait();
				// Writes the new name straight into the licence display's machine data before the
				// server call. The object keeps the new name even if the update fails.
				StartLizenzDisplay.MaschineData.Attributes.Name = ComputerName.Trim();
				// For the current computer the platform is read again from GetMaschinenData. For
				// another computer the edited platform is used.
				if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == StartLizenzDisplay.MaschineData.Attributes.Fingerprint.Trim())
				{
					Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschine.Attributes pMaschinenDatenAktuell = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.GetMaschinenData();
					StartLizenzDisplay.MaschineData.Attributes.Platform = pMaschinenDatenAktuell.Platform;
				}
				else
				{
					StartLizenzDisplay.MaschineData.Attributes.Platform = ComputerPlatform.Trim();
				}

				// Update_Machine takes the same input structure as deactivation: the user token
				// plus the edited machine data.
				Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINDeactivateMaschine pStrukIn = new Utilities.Lizenzierung.KeyGenKlassenV1.KGStrukINDeactivateMaschine
				{
					UserToken = StartKGUserToken,
					MaschineData = StartLizenzDisplay.MaschineData
				};

				Global.AALStrukError pStrukOut = Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.Update_Machine(pStrukIn);
				if (pStrukOut.Error == true)
				{
					Utilities.Lizenzierung.KeyGenKlassenV1.KGTools.ShowErrorMessage(StartOwnerWindow, pStrukOut);
				}
				else
				{
					// Closes only on success. On failure the error dialog is shown and the user
					// can edit again.
					Messenger.Send(new CloseWIMaschineUebertragAnpassenViewMessage(MessageEnumCloseAction.Close));
				}
			}
			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
			finally
			{
				Global.AALGlobal.SetMouseCursorToNull();
			}
		}

		public bool ComputerAngabenAktualisierenCanExecute()
		{
			// Requires both valid fields and an edit since load. Valid but unchanged gives false,
			// and invalid gives false regardless of edits.
			if (AllPropertiesValid)
			{
				return MDataChanged;
			}

			return AllPropertiesValid;
		}

		private void AbbruchExecute()
		{
			// Cancel path: only sends the close message with the Abbruch action.
			Messenger.Send(new CloseWIMaschineUebertragAnpassenViewMessage(MessageEnumCloseAction.Abbruch));
		}

		private void InitData()
		{
			try
			{
				// Clears the read-only details so that values from an earlier load do not remain
				// if SetPCAngaben fails.
				PCAngabenZeitpunktRegistrierung = string.Empty;
				PCAngabenBezeichnung = string.Empty;
				PCAngabenName = string.Empty;
				PCAngabenBetriebssystem = string.Empty;
				PCAngabenHerstellerModell = string.Empty;
				PCAngabenSeriennummer = string.Empty;
				
				// Defaults to this computer as the target, which SetVisibility may switch. Setting
				// it raises the dependent validation notifications and a focus message.
				IsCheckDiesenComputerRegistrieren = true;
				IsCheckAnderenComputerRegistrieren = false;
				DieserComputerName = string.Empty;
				AndererComputerFingerprint = string.Empty;
				AndererComputerName = string.Empty;
				AndererComputerPlatform = string.Empty;

				ComputerName = string.Empty;
				ComputerPlatform = string.Empty;

				// DialogResult starts as false on every load.
				DialogResult = false;

            }
			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
		}

		private void SetVisibility()
		{
			try
			{
				// Everything is collapsed first. If the comparison below throws on a missing
				// fingerprint or machine data, the exception is logged and all panels stay hidden.
				VisibilityAngabenUebertragung = Visibility.Collapsed;
				VisibilityAnpassungBezeichnung = Visibility.Collapsed;
				VisibilityAllePCAngaben = Visibility.Collapsed;
				VisibilityBetriebssystem = Visibility.Collapsed;
				
				if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == StartLizenzDisplay.MaschineData.Attributes.Fingerprint.Trim())
				{
					// Matching fingerprints mean this computer is the licensed one, so its full
					// hardware details are shown. Otherwise only the operating system line is
					// shown.
					VisibilityAllePCAngaben = Visibility.Visible;
					VisibilityBetriebssystem = Visibility.Collapsed;
				}
				else
				{
					VisibilityAllePCAngaben = Visibility.Collapsed;
					VisibilityBetriebssystem = Visibility.Visible;
				}

				if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
				{
					VisibilityAngabenUebertragung = Visibility.Visible;

					if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == StartLizenzDisplay.MaschineData.Attributes.Fingerprint.Trim())
					{
						// This computer already holds the licence, so the transfer must target
						// another computer and this option is disabled. Otherwise this computer is
						// offered and preselected.
						IsEnabledDiesenComputerUebertragen = false;
						IsCheckDiesenComputerRegistrieren = false;
						IsCheckAnderenComputerRegistrieren = true;
					}
					else
					{
						IsEnabledDiesenComputerUebertragen = true;
						IsCheckDiesenComputerRegistrieren = true;
						IsCheckAnderenComputerRegistrieren = false;
					}
				}
				else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
				{
					VisibilityAnpassungBezeichnung = Visibility.Visible;
					if ((StartLizenzDisplay != null) && (StartLizenzDisplay.MaschineData != null)
						&& (StartLizenzDisplay.MaschineData.Attributes != null))
					{
						// Preloads the current name and platform. These setters set MDataChanged,
						// which OnLoaded clears afterwards.
						ComputerName = StartLizenzDisplay.MaschineData.Attributes.Name;
						ComputerPlatform = StartLizenzDisplay.MaschineData.Attributes.Platform;
					}
				}
			}
			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
		}

		private void SetPCAngaben()
		{
			try
			{
				if ((StartLizenzDisplay != null) && (StartLizenzDisplay.MaschineData != null)
					&& (StartLizenzDisplay.MaschineData.Attributes != null))
				{
					DateTimeOffset? pCreated = StartLizenzDisplay.MaschineData.Attributes.Created;
					// The UTC instant is converted to local time and formatted with the current
					// culture. A null Created throws here, and the exception is logged with the
					// later detail fields left empty.
					PCAngabenZeitpunktRegistrierung = pCreated.Value.UtcDateTime.ToLocalTime().ToString();
					PCAngabenBezeichnung = StartLizenzDisplay.MaschineData.Attributes.Name;
					PCAngabenName = StartLizenzDisplay.MaschineData.Attributes.Metadata.Name;
					if (!string.IsNullOrEmpty(StartLizenzDisplay.MaschineData.Attributes.Platform))
					{
						PCAngabenBetriebssystem = StartLizenzDisplay.MaschineData.Attributes.Platform;
					}
					else
					{
						// An empty platform is shown as the resource text for "not defined".
						PCAngabenBetriebssystem = AOResource.TXT_Nicht_definiert;
					}

					string pHerstellerModell = StartLizenzDisplay.MaschineData.Attributes.Metadata.Hersteller;
					if (!string.IsNullOrEmpty(pHerstellerModell))
					{
						// Manufacturer and model are joined, so "ABC" and "100" become "ABC /
						// 100". With no manufacturer, the model is not shown.
						pHerstellerModell = pHerstellerModell + " / " + StartLizenzDisplay.MaschineData.Attributes.Metadata.Modell;
					}
					PCAngabenHerstellerModell = pHerstellerModell;

					PCAngabenSeriennummer = StartLizenzDisplay.MaschineData.Attributes.Metadata.Seriennummer;
				}
			}

			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
		}


		private void SetTitel()
		{
			try
			{
				Titel = AOResource.TXT_Computerverwaltung;
				if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
				{
					Text = AOResource.TXT_Lizenz_uebertragen;
					// Raising these names makes the bindings validate the mode's input fields at
					// load. Empty required fields then disable the command right away.
					OnPropertyChanged(DieserComputerNamePropertyName);
					OnPropertyChanged(AndererComputerFingerprintPropertyName);
					OnPropertyChanged(AndererComputerNamePropertyName);
				}
				else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
				{
					Text = AOResource.TXT_Bezeichnung_anpassen;
					OnPropertyChanged(ComputerNamePropertyName);
				}
			}
			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
			}
		}

		private void SetOpacity(int pOpacityInProzent)
		{
			// Converts a percentage into the Opacity value through OpacityConvertPercentToDouble.
			Opacity = Global.AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
		}

		private void SetFocus()
		{
			try
			{
				if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
				{
					if (IsCheckDiesenComputerRegistrieren)
					{
						// Sends the name of the control to focus as a message on the default
						// WeakReferenceMessenger.
						WeakReferenceMessenger.Default.Send(new SetFocusWIMaschineUebertragAnpassenViewMessage("textEditDieserComputerName"));
					}
					else
					{
						if (IsCheckAnderenComputerRegistrieren)
						{
							WeakReferenceMessenger.Default.Send(new SetFocusWIMaschineUebertragAnpassenViewMessage("textEditAndererComputerFingerprint"));
						}
					}
				}
				else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
				{
					WeakReferenceMessenger.Default.Send(new SetFocusWIMaschineUebertragAnpassenViewMessage("textEditComputerName"));
				}
				return;
			}
			catch (Exception e)
			{
				Global.AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
				return;
			}
			finally
			{
				// Also resets the cursor, so every SetFocus call, including those from the radio
				// setters, clears a wait cursor.
				Global.AALGlobal.SetMouseCursorToNull();
			}
		}

		private void SetNurAnzeigen()
		{
			// The dialog is editable: NurAnzeigen false and its inverse true.
			NurAnzeigen = false;
			NurAnzeigenInvers = true;
		}

		private void GetStartParameter()
		{
		}



		private Boolean IsValidateOK()
		{
			Boolean pIsOk = true;

			string pFeldname = string.Empty;

			return pIsOk;
		}

		private void InitValidateDictonary()
		{
			// Builds the set of required fields for the current mode: the name for this computer;
			// fingerprint, name and platform for another computer; or the computer name for
			// renaming.
			ValidProperties.Clear();

			if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
			{
				if (IsCheckDiesenComputerRegistrieren)
				{
					ValidProperties.Add(DieserComputerNamePropertyName, false);
				}
				else
				{
					if (IsCheckAnderenComputerRegistrieren)
					{
						ValidProperties.Add(AndererComputerFingerprintPropertyName, false);
						ValidProperties.Add(AndererComputerNamePropertyName, false);
						ValidProperties.Add(AndererComputerPlatformPropertyName, false);
					}
				}
			}
			else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
			{
				ValidProperties.Add(ComputerNamePropertyName, false);
			}

		}

		private void ValidateProperties()
		{
			// Any false entry makes the whole form invalid; an empty dictionary counts as valid.
			foreach (Boolean item in ValidProperties.Values)
			{
				if (item == false)
				{
					AllPropertiesValid = false;
					return;
				}
			}
			AllPropertiesValid = true;
		}

		public string ValidationDetail(string name)
		{
			// Returns the error text for one property under the current mode and target, or null
			// when it passes. Names not handled here, such as AndererComputerPlatform, always
			// pass.
			string pResult = null;

			if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
			{
				if (IsCheckDiesenComputerRegistrieren)
				{
					if (name == DieserComputerNamePropertyName && string.IsNullOrWhiteSpace(_dieserComputerName))
					{
						pResult = AOResource.VAL_Bezeichnung_Muss;
					}
				}
				else
				{
					if (IsCheckAnderenComputerRegistrieren)
					{
						if (name == AndererComputerFingerprintPropertyName) 
						{
							if (string.IsNullOrWhiteSpace(_andererComputerFingerprint))
							{
								pResult = AOResource.VAL_Fingerprint_Muss;
							}
							else
							{
								if ((StartLizenzDisplay != null) && (StartLizenzDisplay.MaschineData != null)
									&& (StartLizenzDisplay.MaschineData.Attributes != null))
								{
									// Rejects a fingerprint equal to the licensed machine's, or
									// else to this computer's; both are compared after trimming.
									if (StartLizenzDisplay.MaschineData.Attributes.Fingerprint.Trim() == _andererComputerFingerprint.Trim())
									{
										pResult = string.Format(AOResource.VAL_Fingerprint_bereits_auf_Lizenz_registriert, StartLizenzDisplay.MaschineData.Attributes.Fingerprint.Trim());
									}
									else
									{
										if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == _andererComputerFingerprint.Trim())
										{
											pResult = AOResource.VAL_Lizenzierung_Fingerprint_entspricht_AktuelleMaschine;
										}
									}
								}
							}
						}
						if (name == AndererComputerNamePropertyName && string.IsNullOrWhiteSpace(_andererComputerName)) 
						{
							pResult = AOResource.VAL_Bezeichnung_Muss;
						}
					}
				}
			}
			else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
			{
				if (name == ComputerNamePropertyName && string.IsNullOrWhiteSpace(_computerName))
				{
					pResult = AOResource.VAL_Bezeichnung_Muss;
				}
			}

			return pResult;
		}

		#region IDataErrorInfo Implementation
		public string Error
		{
			get
			{
				// There is no object-level error; every error is reported per property.
				return null;
			}
		}

		public string this[string name]
		{
			get
			{
				string result = null;


				// Reading the error for a property also records its result. The validation state
				// therefore changes as a side effect of each binding query.
				result = ValidationDetail(name);

				// Indexer assignment adds the name as a key when it is not yet present.
				ValidProperties[name] = (string.IsNullOrEmpty(result) ? true : false);
				ValidateProperties();

				if (StartAufrufTyp == EnumAufrufTyp.ComputerUebertragung)
				{
					// Only the command for the active mode is told to query its CanExecute again.
					LizenzUebertragenCommand.NotifyCanExecuteChanged();	
				}
				else if (StartAufrufTyp == EnumAufrufTyp.AnpassungBezeichnung)
				{
					ComputerAngabenAktualisierenCommand.NotifyCanExecuteChanged();
				}

				return result;
			}
		}
		#endregion IDataErrorInfo Implementation

		public void Cleanup()
		{
			// Deregister all the messages for this recipient 
			Messenger.UnregisterAll(this);
			// And execute standard cleanup
			OnDeactivated();
		}
	}
}
