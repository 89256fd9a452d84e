/*
 * Runs a three-page wizard for payroll-statement print and mail output. OnLoaded applies the
 * global opacity, font and zoom, then InitData builds the selection, mail and start pages, in that
 * order, into ListeWizardSeiten, each with this as ParentViewModel. The Next, Back, Finish and
 * Cancel commands take the view's CancelEventArgs, act on the current SelectedItem and report back
 * through e.Cancel. Closing and cancelling send messenger messages, and AOCleanup tears the pages
 * down.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
	/// <summary>
	/// The three page view-model properties stay null until LoadedCommand has run InitData, so the
	/// page-based commands and AOCleanup depend on that load having happened.
	/// </summary>
	public class WILohnabrechungDruckMailViewModel : ObservableRecipient, IAOCleanup
	{
		/// <summary>
		/// Each constant is passed to OnPropertyChanged by the matching setter and must equal the
		/// property name for bindings to refresh.
		/// </summary>
		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
		public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
		public const string TitelPropertyName = "Titel";
		public const string TextPropertyName = "Text";
		public const string FontFamilyPropertyName = "FontFamily";
		public const string ZoomValuePropertyName = "ZoomValue";
		public const string OpacityPropertyName = "Opacity";
		public const string ResultPropertyName = "Result";
		public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";
		public const string SelectedItemPropertyName = "SelectedItem";
		public const string SelectedIndexPropertyName = "SelectedIndex";

		/// <summary>
		/// InitData resets this flag to false and BeendenExecute sets it to true; as a plain field
		/// it raises no change notification.
		/// </summary>
		public bool MWizardFertiggestellt = false;
		public bool MDataChanged { get; set; } = false;

		/// <summary>
		/// Starts as a fresh Window instance, not null, so readers get an object until a caller
		/// replaces it.
		/// </summary>
		private System.Windows.Window _startOwnerWindow = new System.Windows.Window();
		private AMAMOLOLohndatenKopf _startLohndatenKopf = null;
		private bool _nurAnzeigen = false;
		private bool _nurAnzeigenInvers = false;
		private string _buttonTextAendernAnzeigen = string.Empty;
		private string _buttonTextAendernAnzeigenShortcut = string.Empty;
		private string _titel = string.Empty;
		private string _text = string.Empty;
		/// <summary>
		/// Read once at construction; OnLoaded reads the same global setting again through the
		/// FontFamily setter.
		/// </summary>
		private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
		private double _zoomValue = 1;
		private double _opacity = 1;
		/// <summary>
		/// AbbruchExecute sets Result to null, so code reading Result after the wizard closes must
		/// handle null as well as a collection.
		/// </summary>
		private ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();
		private ObservableCollection<object> _listeWizardSeiten = new ObservableCollection<object>();
		private object _selectedItem;
		/// <summary>
		/// Starts at -1; no code here changes it.
		/// </summary>
		private int _selectedIndex = -1;

		/// <summary>
		/// The commands that take CancelEventArgs get the args from the view, so their handlers can
		/// set Cancel to report back.
		/// </summary>
		public WILohnabrechungDruckMailViewModel()
		{
			LoadedCommand = new RelayCommand(OnLoaded);
			CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
			WeiterCommand = new RelayCommand<CancelEventArgs>(WeiterExecute);
			ZurueckCommand = new RelayCommand<CancelEventArgs>(ZurueckExecute);
			BeendenCommand = new RelayCommand<CancelEventArgs>(BeendenExecute);
			CancelCommand = new RelayCommand<CancelEventArgs>(CancelExecute);
		}

		public UCLohnabrechnungDruckMailSelektionViewModel MLohnabrechnungDruckMailSelektionViewModel { get; private set; }

		public UCLohnabrechnungMailViewModel MLohnabrechnungMailViewModel { get; private set; }

		public UCLohnabrechnungDruckMailStartViewModel MLohnabrechnungDruckMailStartViewModel { get; private set; }

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }
		public RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }
		public RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }
		public RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CancelCommand { get; private set; }

		/// <summary>
		/// Like the other setters here, this one returns early on an equal value so PropertyChanged
		/// fires only on a real change; for reference types this is reference equality.
		/// </summary>
		public System.Windows.Window StartOwnerWindow
		{
			get { return _startOwnerWindow; }
			set
			{
				if (_startOwnerWindow == value)
					return;

				_startOwnerWindow = value;
				OnPropertyChanged(StartOwnerWindowPropertyName);
			}
		}

		public AMAMOLOLohndatenKopf StartLohndatenKopf
		{
			get { return _startLohndatenKopf; }
			set
			{
				if (_startLohndatenKopf == value)
					return;

				_startLohndatenKopf = value;
				OnPropertyChanged(StartLohndatenKopfPropertyName);
			}
		}

		public bool NurAnzeigen
		{
			get { return _nurAnzeigen; }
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
			get { return _nurAnzeigenInvers; }
			set
			{
				if (_nurAnzeigenInvers == value)
					return;

				_nurAnzeigenInvers = value;
				OnPropertyChanged(NurAnzeigenInversPropertyName);
			}
		}

		public string ButtonTextAendernAnzeigen
		{
			get { return _buttonTextAendernAnzeigen; }
			set
			{
				if (_buttonTextAendernAnzeigen == value)
					return;

				_buttonTextAendernAnzeigen = value;
				OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
			}
		}

		public string ButtonTextAendernAnzeigenShortcut
		{
			get { return _buttonTextAendernAnzeigenShortcut; }
			set
			{
				if (_buttonTextAendernAnzeigenShortcut == value)
					return;

				_buttonTextAendernAnzeigenShortcut = value;
				OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
			}
		}

		public string Titel
		{
			get { return _titel; }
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
			get { return _text; }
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
			get { return _fontFamily; }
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
			get { return _zoomValue; }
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
			get { return _opacity; }
			set
			{
				if (_opacity == value)
					return;

				_opacity = value;
				OnPropertyChanged(OpacityPropertyName);
			}
		}

		public ObservableCollection<Mehrsprachigkeit> Result
		{
			get { return _result; }
			set
			{
				if (_result == value)
					return;

				_result = value;
				OnPropertyChanged(ResultPropertyName);
			}
		}

		public ObservableCollection<object> ListeWizardSeiten
		{
			get { return _listeWizardSeiten; }
			set
			{
				if (_listeWizardSeiten == value)
					return;

				_listeWizardSeiten = value;
				OnPropertyChanged(ListeWizardSeitenPropertyName);
			}
		}

		/// <summary>
		/// Selection is compared by reference against the page instances created in InitData.
		/// </summary>
		public object SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				if (_selectedItem == value)
					return;

				_selectedItem = value;
				OnPropertyChanged(SelectedItemPropertyName);
				// The null check is needed because, before InitData, the start page is null;
				// moving SelectedItem from some page to null would then make the comparison true
				// and dereference null. When the start page is selected, it becomes finish-only:
				// Finish is shown and enabled, Next and Cancel are hidden.
				if (SelectedItem == MLohnabrechnungDruckMailStartViewModel && MLohnabrechnungDruckMailStartViewModel != null)
				{
					MLohnabrechnungDruckMailStartViewModel.ShowFinish = true;
					MLohnabrechnungDruckMailStartViewModel.CanFinish = true;
					MLohnabrechnungDruckMailStartViewModel.ShowNext = false;
					MLohnabrechnungDruckMailStartViewModel.ShowCancel = false;
				}
			}
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				if (_selectedIndex == value)
					return;

				_selectedIndex = value;
				OnPropertyChanged(SelectedIndexPropertyName);
			}
		}

		/// <summary>
		/// The opacity message goes out first, then font and zoom are taken from the globals, the
		/// pages are built, and the mouse cursor is reset last.
		/// </summary>
		private void OnLoaded()
		{
			IMessengerExtensions.Send(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
			this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			this.ZoomValue = AALGlobal.GLAktuellerZoomValue;
			InitData();
			AALGlobal.SetMouseCursorToNull();
		}

		/// <summary>
		/// Cancel is cleared first, so the close always proceeds and the opacity reset to 100 is
		/// always sent to the main module.
		/// </summary>
		private void OnClose(CancelEventArgs e)
		{
			e.Cancel = false;

			if (e.Cancel == false)
				IMessengerExtensions.Send(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(100));
		}

		/// <summary>
		/// A null Result marks the run as cancelled; the close message with the Cancel action goes
		/// through this recipient's Messenger.
		/// </summary>
		private void AbbruchExecute()
		{
			Result = null;
			Messenger.Send(new CloseWILohnabrechungDruckMailViewMessage(MessageEnumCloseAction.Cancel));
		}

		/// <summary>
		/// Acts only while the selection page is current; on any other page it does nothing and
		/// leaves e.Cancel as the view passed it. If ValidateMinEinMitarbeiterMailAktiv is true,
		/// the mail page's Weiter handles the step. Otherwise the wizard jumps over the mail page
		/// straight to the start page and reports e.Cancel = true. Exceptions are logged and not
		/// rethrown.
		/// </summary>
		public void WeiterExecute(CancelEventArgs e)
		{
			try
			{
				if (SelectedItem == MLohnabrechnungDruckMailSelektionViewModel)
				{
					if (MLohnabrechnungDruckMailSelektionViewModel.ValidateMinEinMitarbeiterMailAktiv == true)
					{
						MLohnabrechnungMailViewModel.Weiter();
					}
					else
					{
						// Assigning the start page runs the SelectedItem setter, which switches
						// that page's buttons to Finish-only.
						SelectedItem = MLohnabrechnungDruckMailStartViewModel;
						e.Cancel = true;
					}
				}
			}
			catch (Exception exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
			}
		}

		/// <summary>
		/// The local loaded is never set to anything but false, so e.Cancel always ends up false
		/// and backward navigation is not vetoed here.
		/// </summary>
		public void ZurueckExecute(CancelEventArgs e)
		{
			bool loaded = false;
			try
			{
				MLohnabrechnungMailViewModel.MUCEMailVorlagenDetailViewModel = MLohnabrechnungMailViewModel.MUCEMailVorlagenDetailViewModel;
				e.Cancel = loaded;
			}
			catch (Exception exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
			}
		}

		/// <summary>
		/// The finally block restores the mouse cursor and sets MWizardFertiggestellt whatever
		/// happens before it.
		/// </summary>
		public void BeendenExecute(CancelEventArgs e)
		{
			try
			{
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
				MWizardFertiggestellt = true;
			}
		}

		/// <summary>
		/// Sets e.Cancel to true and then takes the same path as the Abbruch button: Result becomes
		/// null and the Cancel close message is sent.
		/// </summary>
		public void CancelExecute(CancelEventArgs e)
		{
			e.Cancel = true;
			AbbruchExecute();
		}

		/// <summary>
		/// The Add order sets the page order: selection, then mail, then start. A new collection
		/// replaces the old one, so a repeated call raises a change notification and builds fresh
		/// page instances.
		/// </summary>
		private void InitData()
		{
			MWizardFertiggestellt = false;
			ListeWizardSeiten = new ObservableCollection<object>();
			MLohnabrechnungDruckMailSelektionViewModel = new UCLohnabrechnungDruckMailSelektionViewModel();
			MLohnabrechnungDruckMailSelektionViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MLohnabrechnungDruckMailSelektionViewModel);

			MLohnabrechnungMailViewModel = new UCLohnabrechnungMailViewModel();
			MLohnabrechnungMailViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MLohnabrechnungMailViewModel);

			MLohnabrechnungDruckMailStartViewModel = new UCLohnabrechnungDruckMailStartViewModel();
			MLohnabrechnungDruckMailStartViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MLohnabrechnungDruckMailStartViewModel);
		}

		/// <summary>
		/// Starts from editable (NurAnzeigen false, NurAnzeigenInvers true) and switches to
		/// display-only only when the logged-in user's security group gets the Anzeigen activity
		/// code for the given permission ids. The two flags are always kept opposite.
		/// </summary>
		private void SetNurAnzeigen()
		{
			/*
			  Finde im Berechtigungsobjekt für den Benutzer die Information ob er
			  nur anzeigen darf oder nicht.
			 */
			NurAnzeigen = false;
			NurAnzeigenInvers = true;
			if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
							60, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
			{
				NurAnzeigen = true;
				NurAnzeigenInvers = false;
			}
		}

		/// <summary>
		/// Reads NurAnzeigen, so it gives the right captions only after SetNurAnzeigen has run.
		/// </summary>
		private void SetToolTipText()
		{
			if (NurAnzeigen == true)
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
		/// Appends a space and the resource text to the current Titel, so each call appends again;
		/// for example, a title "Lohn" becomes "Lohn " followed by TXT_verwalten.
		/// </summary>
		private void SetTitel()
		{
			Titel = Titel + " " + AOResource.TXT_verwalten;
		}

		#region Cleanup

		/// <summary>
		/// Cleans up the mail page's content before the page itself, then drops the page references
		/// and the page list, and finally unregisters from the messenger and deactivates. The mail
		/// page must still be set, so this must run after load and not twice.
		/// </summary>
		public void AOCleanup()
		{
			MLohnabrechnungDruckMailSelektionViewModel = null;
			// The is check skips content that does not implement IAOCleanup; null content also
			// fails the check.
			if (this.MLohnabrechnungMailViewModel.ContentLohnabrechnungEMail is IAOCleanup)
				(this.MLohnabrechnungMailViewModel.ContentLohnabrechnungEMail as IAOCleanup).AOCleanup();
			this.MLohnabrechnungMailViewModel.AOCleanup();
			MLohnabrechnungMailViewModel = null;
			ListeWizardSeiten = null;
			this.Messenger.UnregisterAll(this);
			this.OnDeactivated();
		}

		#endregion Cleanup
	}
}
