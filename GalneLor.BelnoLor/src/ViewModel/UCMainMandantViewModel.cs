/*
 * Hosts the client administration screen: a main area showing the client list and a lock layer
 * that overlays it with either a client detail view or a client's module view. Messages open and
 * close the lock layer. While it is open the data grid is disabled and the layer visible; closing
 * it cleans the layer up, re-enables the grid and asks for focus back on the table. The back
 * command sends the main center back to "center", and AOCleanup removes the registrations made in
 * the constructor.
 */
using GalneLor.BelnoLor.View;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using System;
using System.Diagnostics;

namespace GalneLor.BelnoLor.ViewModel {
    public class UCMainMandantViewModel : ObservableRecipient, IAOCleanup {

		public const string AktuellerContentPropertyName = "AktuellerContent";
		private System.Windows.Controls.UserControl _aktuellerContent;

		public const string AktuellerLockContentPropertyName = "AktuellerLockContent";
		private System.Windows.Controls.UserControl _aktuellerLockContent;
		public const string VisibilityLockContentPropertyName = "VisibilityLockContent";

		public const string EnabledDatenGridPropertyName = "EnabledDatenGrid";
		public const string TitelPropertyName = "Titel";
		public const string ToolTipZurueckPropertyName = "ToolTipZurueck";

		/// <summary>
		/// The lock layer starts hidden with the grid enabled; the LoadLockContent methods flip
		/// both and UnLoadLockContent restores them.
		/// </summary>
		private System.Windows.Visibility _visibilityLockContent = System.Windows.Visibility.Hidden;
		private bool _enabledDatenGrid = true;
		private string _titel = AOResource.ACE_MandantenVerwaltung_Titel;
		private string _toolTipZurueck = AOResource.TXT_Zurueck;

		/// <summary>
		/// Kept so that OnLoaded can show the same list view again on later loads.
		/// </summary>
		public UCMandatView MandantView {get;set;}

		public UCMainMandantViewModel() {

			// Unregistering before each Register keeps this recipient from being registered twice
			// for one message type, which the toolkit messenger rejects with an exception.
			WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) => {
				OnChangedBenutzerEinstellung();
			});

			WeakReferenceMessenger.Default.Unregister<LoadLockContentUCMainMandantViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<LoadLockContentUCMainMandantViewModelMessage>(this, (r, m) => {
				LoadLockContent(m.Action);
			});
			WeakReferenceMessenger.Default.Unregister<MandantLoadLockContentUCMainMandantViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<MandantLoadLockContentUCMainMandantViewModelMessage>(this, (r, m) => {
				LoadLockContent(m.Mandant);
			});
			WeakReferenceMessenger.Default.Unregister<UnLoadLockContentUCMainMandantViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<UnLoadLockContentUCMainMandantViewModelMessage>(this, (r, m) => {
				UnLoadLockContent(m.Action);
			});

			this.ZurueckCommand = new RelayCommand(this.ZurueckExecute);
			LoadedCommand = new RelayCommand(OnLoaded);
		}
		public RelayCommand ZurueckCommand { get; private set; }
		public RelayCommand LoadedCommand { get; private set; }

		/// <summary>
		/// A new list view is built only while no content is shown. After
		/// OnChangedBenutzerEinstellung clears both, the next load builds it again with the new
		/// settings.
		/// </summary>
		void OnLoaded() {
			if (AktuellerContent == null) {
				MandantView = new UCMandatView();
			}
			AktuellerContent = MandantView;
		}
		public void ZurueckExecute() {
			// Handled by MainCenterViewModel, which swaps the main content back to the center
			// view.
			ActionTileCenterMainCenterModelMessage m = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("center"));
		}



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

		#region LoadLockContent
		/// <summary>
		/// Overlays a client's module view. The client database is created or upgraded first. On
		/// failure the error is logged, and the grid and layer are restored only if no lock content
		/// was set, so an overlay already open stays. The client is set directly on the module view
		/// model.
		/// </summary>
		private void LoadLockContent(AAPMOMandant pMandant) {
			try {
				AALGlobal.SetMouseCursorToWait();
				AALVersion.CreateOrUpgradDBMandantNEU(pMandant);

				EnabledDatenGrid = false;
				VisibilityLockContent = System.Windows.Visibility.Visible;

				UCMainModuleView view = new UCMainModuleView();
				UCMainModuleViewModel vm = null;
				// The view's own view model is reused when it has exactly that type; otherwise one
				// is created and attached.
				if (view.DataContext.GetType() == typeof(UCMainModuleViewModel)) {
					vm = (UCMainModuleViewModel)view.DataContext;
				}
				else {
					vm = new UCMainModuleViewModel();
					view.DataContext = vm;
				}
				vm.Mandant = pMandant;
				AktuellerLockContent = view;
				// The finally block still resets the cursor after this return.
				return;
			}
			catch (Exception ex) {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				if (AktuellerLockContent == null) {
					EnabledDatenGrid = true;
					VisibilityLockContent = System.Windows.Visibility.Hidden;
				}
			}
			finally {
				AALGlobal.SetMouseCursorToNull();
			}
		}
		/// <summary>
		/// Only "showMandantDetail" is handled; any other action leaves the screen unchanged.
		/// </summary>
		private void LoadLockContent(string action) {
			if (action == "showMandantDetail") {
				EnabledDatenGrid = false;
				VisibilityLockContent = System.Windows.Visibility.Visible;

				UCMandantDetailView view = new UCMandantDetailView();

				AktuellerLockContent = view;
			}
		}
		#endregion

		/// <summary>
		/// Closes whatever lock content is shown, whatever the action. Cleanup runs before the
		/// reference is dropped, and then focus is requested for the element named
		/// "tableViewMandant".
		/// </summary>
		private void UnLoadLockContent(string action) {
			if (AktuellerLockContent is IAOCleanup) {
				((IAOCleanup)AktuellerLockContent).AOCleanup();
			}
			AktuellerLockContent = null;

			EnabledDatenGrid = true;
			VisibilityLockContent = System.Windows.Visibility.Hidden;

			SetFocusEelementUCMandantViewModelMessage m = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCMandantViewModelMessage("tableViewMandant"));
		}

		public System.Windows.Controls.UserControl AktuellerLockContent {
			get {
				return _aktuellerLockContent;
			}
			set {
				if (_aktuellerLockContent == value) {
					return;
				}
				_aktuellerLockContent = value;
				this.OnPropertyChanged(AktuellerLockContentPropertyName);
			}
		}
		public System.Windows.Visibility VisibilityLockContent {
			get {
				return _visibilityLockContent;
			}
			set {
				if (_visibilityLockContent == value) {
					return;
				}
				_visibilityLockContent = value;
				this.OnPropertyChanged(VisibilityLockContentPropertyName);
			}
		}

		public bool EnabledDatenGrid {
			get {
				return _enabledDatenGrid;
			}
			set {
				if (_enabledDatenGrid == value) {
					return;
				}
				_enabledDatenGrid = value;
				this.OnPropertyChanged(EnabledDatenGridPropertyName);
			}
		}
		public string Titel {
			get {
				return _titel;
			}
			set {
				if (_titel == value) {
					return;
				}
				_titel = value;
				this.OnPropertyChanged(TitelPropertyName);
			}
		}
		public string ToolTipZurueck {
			get {
				return _toolTipZurueck;
			}
			set {
				if (_toolTipZurueck == value) {
					return;
				}
				_toolTipZurueck = value;
				this.OnPropertyChanged(ToolTipZurueckPropertyName);
			}
		}

		/// <summary>
		/// Titles come from resources, so they are read again after a settings change. Dropping the
		/// list view makes OnLoaded build a new one.
		/// </summary>
		private void OnChangedBenutzerEinstellung() {
			Titel = AOResource.ACE_MandantenVerwaltung_Titel;
			ToolTipZurueck = AOResource.TXT_Zurueck;

			MandantView = null;
			AktuellerContent = null;

		}
		/// <summary>
		/// Removes the four registrations from the constructor, then everything on the recipient's
		/// own Messenger.
		/// </summary>
		public void AOCleanup() {
			WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<LoadLockContentUCMainMandantViewModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<MandantLoadLockContentUCMainMandantViewModelMessage>(this);
			WeakReferenceMessenger.Default.Unregister<UnLoadLockContentUCMainMandantViewModelMessage>(this);

			this.Messenger.UnregisterAll(this);
			this.OnDeactivated();
		}
	}
}
