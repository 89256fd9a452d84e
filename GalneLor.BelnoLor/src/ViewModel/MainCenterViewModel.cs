/*
 * Drives the main window's content area and its look. It picks which user control is shown: login,
 * the center, a client's module view, or an administration view. It also holds theme, font, title
 * and zoom as bindable properties and opens the program info dialog. Other view models steer it
 * only through messages registered on the default messenger in the constructor, which call
 * LoadContent, OnChangedMandant, OnChangedApplikationsTitel or OnChangedBenutzerEinstellung. Zoom
 * and the selected client id are also written into AALGlobal so other code reads the same state,
 * and AOCleanup removes the registrations.
 */
using GalneLor.BelnoLor.View;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;

using System;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel {
    /// <summary>
    /// Implements IAOCleanup so an owner can drop its message registrations when discarding it.
    /// </summary>
    public class MainCenterViewModel : ObservableRecipient, IAOCleanup {

		public const string AktuellerContentPropertyName = "AktuellerContent";
		/// <summary>
		/// Backing field of the control bound as main content; LoadContent replaces it.
		/// </summary>
		private System.Windows.Controls.UserControl _aktuellerContent;

		/// <summary>
		/// Recreated on every "login" load, so a returning user gets a fresh login control.
		/// </summary>
		public UCLoginView Login { get; set; }

		/// <summary>
		/// Created once in the constructor and reused by every "center" load, so its state persists
		/// across navigation.
		/// </summary>
		public UCCenterView Center { get; set; }
		public UCMainModuleView Module { get; set; }


		private string _themeName = "";
		public const string ThemeNamePropertyName = "ThemeName";

		private string _fontFamily = "";
		public const string FontFamilyPropertyName = "FontFamily";

		private string _applikationTitel = "";
		public const string ApplikationTitelPropertyName = "ApplikationTitel";

		private string _zoomInProzent = "";
		public const string ZoomInProzentPropertyName = "ZoomInProzent";

		public const string ZoomValuePropertyName = "ZoomValue";
		/// <summary>
		/// Starts at 0, so the constructor's assignment from the user configuration fills
		/// ZoomInProzent and the global zoom. Only a configured value of 0 leaves ZoomInProzent at
		/// "".
		/// </summary>
		private double _zoomValue = 0;

		public MainCenterViewModel() {
			LoadedCommand = new RelayCommand(OnLoaded);
			ButtonInfoCommand = new RelayCommand(ButtonInfoExecute);
			// Each handler routes one message type to one method; both tile messages end in
			// LoadContent, one with an action string and one with a client object.
			WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) => {
				OnChangedBenutzerEinstellung();
			});
			WeakReferenceMessenger.Default.Register<ActionTileCenterMainCenterModelMessage>(this, (r, m) => {
				LoadContent(m.Action);
			});
			WeakReferenceMessenger.Default.Register<MandantTileCenterMainCenterModelMessage>(this, (r, m) => {
				LoadContent(m.Mandant);
			});
			WeakReferenceMessenger.Default.Register<OnChangedMandantMainCenterViewModelMessage>(this, (r, m) => {
				OnChangedMandant(m.Mandant);
			});
			WeakReferenceMessenger.Default.Register<OnChangedApplikationsTitelMainCenterViewModelMessage>(this, (r, m) => {
				OnChangedApplikationsTitel(m.Mandant);
			});

			ThemeName = AALGlobal.GLBenutzerKonfigurationen.Theme;
			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			// Configuration stores zoom as a percentage, while the view uses a factor: 125 becomes
			// 1.25.
			ZoomValue = AALGlobal.GLBenutzerKonfigurationen.ZoomInProzent / 100d;

			// Must exist before LoadContent("center") below, which assigns Center without creating
			// it.
			Center = new UCCenterView();
			// Login is shown when user administration is active or, failing that, when password
			// protection is on; the center opens directly only with both off.
			if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv) {
				//Login;
				LoadContent("login");
			}
			else {
				if (AALGlobal.GLAppKonfigurationDB.AAPAKPasswortSchutzAktiv) {
					//Login
					LoadContent("login");
				}
				else {
					//Center
					LoadContent("center");
				}
			}
		}

		#region Properties
		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand ButtonInfoCommand { get; private set; }

		public System.Windows.Controls.UserControl AktuellerContent {
			get {
				return _aktuellerContent;
			}
			set {
				if (_aktuellerContent == value) {
					return;
				}
				_aktuellerContent = value;
				this.OnPropertyChanged(AktuellerContentPropertyName);
			}
		}
		public string ThemeName {
			get {
				return _themeName;
			}
			set {
				if (_themeName == value) {
					return;
				}
				_themeName = value;
				this.OnPropertyChanged(ThemeNamePropertyName);
			}
		}
		public string FontFamily {
			get {
				return _fontFamily;
			}
			set {
				if (_fontFamily == value) {
					return;
				}
				_fontFamily = value;
				this.OnPropertyChanged(FontFamilyPropertyName);
			}
		}
		public string ApplikationTitel {
			get {
				return _applikationTitel;
			}
			set {
				if (_applikationTitel == value) {
					return;
				}
				_applikationTitel = value;
				this.OnPropertyChanged(ApplikationTitelPropertyName);
			}
		}
		public string ZoomInProzent {
			get {
				return _zoomInProzent;
			}
			set {
				if (_zoomInProzent == value) {
					return;
				}
				_zoomInProzent = value;
				this.OnPropertyChanged(ZoomInProzentPropertyName);
			}
		}

		public double ZoomValue {
			get {
				return _zoomValue;
			}
			set {
				if (_zoomValue == value) {
					return;
				}
				_zoomValue = value;

				// ZoomInProzent is derived here rather than set on its own: 1.25 gives 125,
				// formatted "##0" as "125 %", and 0 gives "0 %" because the last 0 forces one
				// digit.
				double v = _zoomValue * 100;
				ZoomInProzent = v.ToString("##0") + " %";

				// Published globally so code without access to this view model reads the current
				// zoom factor.
				AALGlobal.GLAktuellerZoomValue = _zoomValue;

				this.OnPropertyChanged(ZoomValuePropertyName);
			}
		}

		#endregion

		void OnLoaded() {
#pragma warning disable S1066
			ApplikationTitel = AOUTools.AOCEGetApplikationsTitel();
			ApplikationTitel = ApplikationTitel;
#pragma warning restore S1066
		}

		private void ButtonInfoExecute() {
			ProgrammInfoDialog();
		}

		#region LoadContent
		/// <summary>
		/// Opens a client's module. The client's database is created or upgraded first, so a
		/// failure there is only logged and the shown content stays unchanged. The module view is
		/// built before the client is sent by message and becomes the content only after that.
		/// </summary>
		private void LoadContent(AAPMOMandant pMandant) {
			try {
				AALGlobal.SetMouseCursorToWait();

				AALVersion.CreateOrUpgradDBMandantNEU(pMandant);


				// Marks the center as the start module in global state before the module view is
				// built.
				AALGlobal.GLStartModule = AALGlobal.AALStartModule.Center;
				UCMainModuleView view = new UCMainModuleView();
#pragma warning disable S1481 // Unused local variables should be removed
				SetMandantUCMainModuleViewModelMessage m = WeakReferenceMessenger.Default.Send(new SetMandantUCMainModuleViewModelMessage(pMandant));
#pragma warning restore S1481 // Unused local variables should be removed
				AktuellerContent = view;

				view = null;
			}
			catch (Exception ex) {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}
		/// <summary>
		/// Switches the main content by action key. The current content is cleaned up and cleared
		/// first, so an unknown key or a refused permission leaves the area empty.
		/// </summary>
		public void LoadContent(string action) {
			if (AktuellerContent is IAOCleanup) {
				((IAOCleanup)AktuellerContent).AOCleanup();
			}
			AktuellerContent = null;
			switch (action) {
				case "login":
					Login = new UCLoginView();
					AktuellerContent = Login;
					break;
				case "center":
					AktuellerContent = Center;
					break;
				case "benuzerverwaltung":
					AktuellerContent = new UCMainBenutzerView();
					break;
				case "mandantenverwaltung":
					// Reads the logged-in user's right for the client administration, so a
					// logged-in user whose security group id has a value is required. Code2 means
					// no access and shows a warning instead of the view.
					AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode intCodeDatenAendern = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 101000, 101010);
					if (intCodeDatenAendern == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Code2) {
						// The cursor is reset before the modal warning box is shown.
						AALGlobal.SetMouseCursorToNull();
						WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_KeineBerechtigung_Text, AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
						return;
					}
					AktuellerContent = new UCMainMandantView();
					break;
				case "konfiguration":
					AktuellerContent = new UCMainKonfigurationView();
					break;
				default:
					break;
			}
		}
		#endregion

		#region ValueChanged
		/// <summary>
		/// Tracks the selected client. The global client id is reset to 0 first, so a null client
		/// or one with a non-positive id leaves no client selected and restores the default title.
		/// For a real client the title becomes its address, and the AMAMOLOMandantLohn row with id
		/// 1 is loaded into AALGlobal.GLMandantLohn.
		/// </summary>
		private void OnChangedMandant(AAPMOMandant pMandant) {
			AALGlobal.GLAktuelleMandantenID = 0;
			if (pMandant != null) {
				if (pMandant.AAPMAMandantID > 0) {
					ApplikationTitel = AAPDBMandant.AdresseToString(pMandant, false, false);
					AALGlobal.GLAktuelleMandantenID = pMandant.AAPMAMandantID;

					// The context is disposed when the using block ends, so only the loaded object
					// stays in global state.
					using (AOMandantLohnContextCore dbCtx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString)) {
						AOMandantLohnContextCore.CheckDbConnectionOpen(dbCtx);
						AALGlobal.GLMandantLohn = AMADBLOMandantLohn.SelectOneLight(dbCtx, new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });
					}

				}
				else {
					ApplikationTitel = AOUTools.AOCEGetApplikationsTitel();
				}
			}
			else {
				ApplikationTitel = AOUTools.AOCEGetApplikationsTitel();
			}
		}
		/// <summary>
		/// Unlike OnChangedMandant, this only changes the title, with the third AdresseToString
		/// flag true. A null client or one with a non-positive id leaves the title as it was.
		/// </summary>
		private void OnChangedApplikationsTitel(AAPMOMandant pMandant) {
			if (pMandant != null) {
				if (pMandant.AAPMAMandantID > 0) {
					ApplikationTitel = AAPDBMandant.AdresseToString(pMandant, false, true);
				}
			}
		}
		/// <summary>
		/// Re-reads the user settings after they change. The theme is also pushed to
		/// ApplicationThemeHelper, so the whole application switches theme and not only the
		/// bindings to ThemeName.
		/// </summary>
		private void OnChangedBenutzerEinstellung() {
			ApplikationTitel = AOUTools.AOCEGetApplikationsTitel();
			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			ThemeName = AALGlobal.GLBenutzerKonfigurationen.Theme;
			ApplicationThemeHelper.ApplicationThemeName = ThemeName;
		}
		#endregion

		#region ProgrammInfoDialog
		/// <summary>
		/// Shows the program info modally. The module view is first sent the current opacity, and
		/// the finally block sends 100, so that reset also runs after an error or the return.
		/// </summary>
		public static void ProgrammInfoDialog() {
			AALGlobal.SetMouseCursorToWait();
			try {
				OpacityChangedUCMainModuleViewModelMessage m1 = WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

				WIProgrammInfoView wv = new WIProgrammInfoView();
			WIProgrammInfoViewModel vm = null;
			// The view model the view brings is reused only if it has exactly that type; otherwise
			// a new one is attached.
			if (wv.DataContext != null && wv.DataContext.GetType() == typeof(WIProgrammInfoViewModel)) {
				vm = (WIProgrammInfoViewModel)wv.DataContext;
			}
			else {
				vm = new WIProgrammInfoViewModel();
				wv.DataContext = vm;
			}
			// The view binds the info once, at the assignment (it raises no change): fill it, then hand it over.
			vm.StartProgrammInfoDaten = ProgrammInfoDaten();

			wv.Owner = Application.Current.MainWindow;
			wv.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			vm.StartOwnerWindow = wv;
			wv.ShowDialog();

			((IAOCleanup)wv).AOCleanup();
			wv = null; vm = null;
				return;
			} catch (Exception ex) {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			} finally {
				AALGlobal.SetMouseCursorToNull();
				OpacityChangedUCMainModuleViewModelMessage m2 = WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}

		/// <summary>
		/// The program info the dialog shows: product version, DB system, folder, server and the versions the DBs are at.
		/// </summary>
		public static AALStrukProgrammInfo ProgrammInfoDaten() {
			AALStrukProgrammInfo lInfo = new AALStrukProgrammInfo();
			lInfo.Produkteversion = AALGlobal.GLCenterProdukteVersion;
			lInfo.DatenbankSystem = AALGlobal.GLDatenbankSystem;
			lInfo.DatenbankVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
			lInfo.DatenbankServer = AALGlobal.GLDatenbankServer;
			lInfo.DatenbankServerPort = AALGlobal.GLDatenbankServerPort;
			// The version values are turned into strings here, so the dialog only receives text.
			lInfo.DatenbankVersionSystem = AALVersion.AktuelleDatenbankVersionSystem.ToString();
			lInfo.DatenbankVersionApplikation = AALVersion.AktuelleDatenbankVersionApplikation.ToString();
			lInfo.DatenbankVersionMandant = AALVersion.AktuelleDatenbankVersionMandant.ToString();
			return lInfo;
		}

		#endregion

		#region Cleanup	
		/// <summary>
		/// Each message type registered in the constructor is removed from the default messenger.
		/// Then everything on the recipient's own Messenger is removed before it is deactivated.
		/// </summary>
		public void AOCleanup() {
			WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<ActionTileCenterMainCenterModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<MandantTileCenterMainCenterModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<OnChangedMandantMainCenterViewModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<OnChangedApplikationsTitelMainCenterViewModelMessage>(this);

			this.Messenger.UnregisterAll(this);
			this.OnDeactivated();
		}
		#endregion
    }
}
