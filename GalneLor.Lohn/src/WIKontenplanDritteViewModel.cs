/*
 * Hosts the third-party chart of accounts window. When the window loads, it builds a child view
 * and its view model, places them in AktuellerContent, sets the read-only flags from the logged-in
 * user's permission, and sets the title. Between loading and AOCleanup it listens for opacity
 * messages and applies them to Opacity. Cancelling sends a close message instead of closing the
 * window itself. Every property setter raises change notification only when the value actually
 * differs.
 */
using GalneLor.Global;
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Global.AALGlobalLog;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
	public class WIKontenplanDritteViewModel : ObservableRecipient, IAOCleanup
	{
		#region Konstruktion / Destruktion

		public WIKontenplanDritteViewModel()
		{
			// The commands are created once here, so views can bind to them before any handler has
			// run.
			LoadedCommand = new RelayCommand(OnLoaded);
			CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
		}

		#endregion //Konstruktion / Destruktion

		#region Events

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

		#endregion //Events

		#region Properties

		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		/// <summary>
		/// Handed on to the child view model in SetKontenplanDritte, so a caller must assign it
		/// before the Loaded command runs.
		/// </summary>
		private Window _startOwnerWindow = new();

		public Window StartOwnerWindow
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

		public const string AktuellerContentPropertyName = "AktuellerContent";
		private UserControl _aktuellerContent = new();

		public UserControl AktuellerContent
		{
			get { return _aktuellerContent; }
			set
			{
				if (_aktuellerContent == value)
					return;
				_aktuellerContent = value;
				OnPropertyChanged(AktuellerContentPropertyName);
			}
		}

		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		/// <summary>
		/// NurAnzeigen and NurAnzeigenInvers are kept opposite by SetNurAnzeigen; before loading,
		/// both are false.
		/// </summary>
		private bool _nurAnzeigen;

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

		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private bool _nurAnzeigenInvers;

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

		public const string TitelPropertyName = "Titel";
		private string _titel = string.Empty;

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

		public const string TextPropertyName = "Text";
		private string _text = string.Empty;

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

		public const string FontFamilyPropertyName = "FontFamily";
		private string _fontFamily = GLBenutzerKonfigurationen.FontFamily;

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

		public const string ZoomValuePropertyName = "ZoomValue";
		/// <summary>
		/// This 1.0 default only lasts until OnLoaded copies GLAktuellerZoomValue in.
		/// </summary>
		private double _zoomValue = 1.0;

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

		public const string OpacityPropertyName = "Opacity";
		private double _opacity = 1.0;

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

		/// <summary>
		/// Cleans up the hosted content first, if it supports cleanup, then drops the message
		/// handlers and deactivates the recipient.
		/// </summary>
		public void AOCleanup()
		{
			if (AktuellerContent is IAOCleanup AOCleanupItem)
				AOCleanupItem.AOCleanup();

			// Removes the opacity handler from the default messenger, which is where OnLoaded
			// registered it, before clearing whatever is registered on this recipient's own
			// Messenger.
			WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIKontoplanDritteViewModelMessage>(this);

			Messenger.UnregisterAll(this);
			OnDeactivated();
		}

		#endregion //Properties

		#region Methoden

		private void OnLoaded()
		{
			// Unregistering first keeps a repeated Loaded event from registering the same message
			// type twice, which WeakReferenceMessenger rejects with an exception.
			WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIKontoplanDritteViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<OnSetOpacityWIKontoplanDritteViewModelMessage>(this, (r, m) => SetOpacity(m.Opacity));

			FontFamily = GLBenutzerKonfigurationen.FontFamily;
			ZoomValue = GLAktuellerZoomValue;

			// This can be null if creating the child view model failed; the view is then created
			// with a null DataContext.
			var StevrahmenViewModel = SetKontenplanDritte();
			AktuellerContent = new UCKontenplanDritteView { DataContext = StevrahmenViewModel };

			SetNurAnzeigen();

			SetTitel();
		}


		private void OnClose(CancelEventArgs e)
		{
			// Closing is never vetoed here.
			e.Cancel = false;
		}

		private void AbbruchExecute()
		{
			// Only announces the cancel action; actually closing the window is left to whoever
			// receives this message.
			Messenger.Send(new CloseWIKontenplanDritteViewMessage(MessageEnumCloseAction.Abbruch));
		}

		private void SetNurAnzeigen()
		{
			// Starts out editable and switches to read-only only when the permission lookup
			// returns exactly the Anzeigen activity code; any other result keeps editing enabled.
			NurAnzeigen = false;
			NurAnzeigenInvers = true;

			if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602010) ==
				AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)

			{
				NurAnzeigen = true;
				NurAnzeigenInvers = false;
			}
		}

		private UCKontenplanDritteViewModel SetKontenplanDritte()
		{
			UCKontenplanDritteViewModel WIKontenplanDritteVIewModel = null;
			try
			{
				WIKontenplanDritteVIewModel = new UCKontenplanDritteViewModel();
				// The owner window passes straight through to the child view model.
				WIKontenplanDritteVIewModel.StartOwnerWindow = StartOwnerWindow;


			}
			catch (Exception Ex)
			{
				// Errors are logged, not rethrown: if the constructor fails, null is returned; if
				// the assignment fails, the new instance is still returned.
				Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true);
			}

			return WIKontenplanDritteVIewModel;
		}

		private void SetTitel()
		{
			Titel = AOResource.TXT_Verwaltung_Kontenplan_Dritte;
		}

		private void SetOpacity(int pOpacityInProzent)
		{
			// The percentage from the message is converted by the shared helper before it is
			// bound.
			Opacity = OpacityConvertPercentToDouble(pOpacityInProzent);
		}

		#endregion //Methoden


	}
}
