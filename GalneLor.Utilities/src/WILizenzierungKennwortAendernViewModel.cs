/*
 * View model for a dialog that changes a licensing user's password through
 * KGTools.Update_Password, using the StartKGUser and StartKGUserToken set by whoever opens it.
 * LoadedCommand copies font, zoom and Enter-key settings from the global configuration, clears
 * both password fields, sets the title and asks the view to focus the old-password box. The
 * IDataErrorInfo indexer is the only place where validity is tracked: each query records a result
 * in ValidProperties, recomputes AllPropertiesValid and refreshes OKCommand. Both OK (after
 * success) and Abbruch close the dialog by sending a close message rather than touching the
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using GalneLor.Resources.Resources;
using GalneLor.Global;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;

namespace GalneLor.Utilities
	{
	public class WILizenzierungKennwortAendernViewModel : ObservableRecipient, IDataErrorInfo
		{
		#region - Deklarationen -

		/// <summary>
		/// Maps a property name to whether its last validation passed. Both password entries start
		/// as false, so OK stays disabled until both fields have been validated as non-empty. The
		/// indexer writes by key, so any other property name the view queries is added here as
		/// true.
		/// </summary>
		private Dictionary<string, bool> ValidProperties;

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand OKCommand { get; private set; }
		public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		/// <summary>
		/// Used as the owner window for the error and success message boxes shown from OKExecute.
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
				if(_startOwnerWindow == value)
						return;
				_startOwnerWindow = value;
				OnPropertyChanged(StartOwnerWindowPropertyName);
				}
			}

		public const string StartKGUserTokenPropertyName = "StartKGUserToken";
		private KGToken _startKGUserToken;
		public KGToken StartKGUserToken
			{
			get
				{
				return _startKGUserToken;
				}

			set
				{
				if(_startKGUserToken == value)
						return;
				_startKGUserToken = value;
				OnPropertyChanged(StartKGUserTokenPropertyName);
				}
			}

		public const string StartKGUserPropertyName = "StartKGUser";
		private KGUser _startKGUser;
		public KGUser StartKGUser
			{
			get
				{
				return _startKGUser;
				}

			set
				{
				if(_startKGUser == value)
						return;
				_startKGUser = value;
				OnPropertyChanged(StartKGUserPropertyName);
				}
			}

		public const string DialogResultPropertyName = "DialogResult";
		private bool _dialogResult = false;
		public bool DialogResult
			{
			get
				{
				return _dialogResult;
				}

			set
				{
				if(_dialogResult == value)
						return;
				_dialogResult = value;
				OnPropertyChanged(DialogResultPropertyName);
				}
			}

		/// <summary>
		/// SetNurAnzeigen sets this pair to opposite values on load: NurAnzeigen false and
		/// NurAnzeigenInvers true.
		/// </summary>
		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		private bool _nurAnzeigen;
		public bool NurAnzeigen
			{
			get
				{
				return _nurAnzeigen;
				}

			set
				{
				if(_nurAnzeigen == value)
						return;
				_nurAnzeigen = value;
				OnPropertyChanged(NurAnzeigenPropertyName);
				}
			}

		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private bool _nurAnzeigenInvers;
		public bool NurAnzeigenInvers
			{
			get
				{
				return _nurAnzeigenInvers;
				}

			set
				{
				if(_nurAnzeigenInvers == value)
						return;
				_nurAnzeigenInvers = value;
				OnPropertyChanged(NurAnzeigenInversPropertyName);
				}
			}

		public const string TitelPropertyName = "Titel";
		private string _titel = string.Empty;
		public string Titel
			{
			get
				{
				return _titel;
				}

			set
				{
				if(_titel == value)
						return;
				_titel = value;
				OnPropertyChanged(TitelPropertyName);
				}
			}

		public const string TextPropertyName = "Text";
		private string _text = string.Empty;
		public string Text
			{
			get
				{
				return _text;
				}

			set
				{
				if(_text == value)
						return;
				_text = value;
				OnPropertyChanged(TextPropertyName);
				}
			}

		public const string FontFamilyPropertyName = "FontFamily";
		/// <summary>
		/// The field initializers read the global configuration at construction. OnLoaded reads it
		/// again, so changes made between construction and load are picked up.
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
				if(_fontFamily == value)
						return;
				_fontFamily = value;
				OnPropertyChanged(FontFamilyPropertyName);
				}
			}

		public const string ZoomValuePropertyName = "ZoomValue";
		private double _zoomValue = 1;
		public double ZoomValue
			{
			get
				{
				return _zoomValue;
				}

			set
				{
				if(_zoomValue == value)
						return;
				_zoomValue = value;
				OnPropertyChanged(ZoomValuePropertyName);
				}
			}

		public const string OpacityPropertyName = "Opacity";
		/// <summary>
		/// Holds the converted double value. Callers go through SetOpacity, which takes a percent
		/// value.
		/// </summary>
		private double _opacity = 1;
		public double Opacity
			{
			get
				{
				return _opacity;
				}

			set
				{
				if(_opacity == value)
						return;
				_opacity = value;
				OnPropertyChanged(OpacityPropertyName);
				}
			}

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
				if(_enterKeyTraversal == value)
						return;
				_enterKeyTraversal = value;
				OnPropertyChanged(EnterKeyTraversalPropertyName);
				}
			}

		public const string PasswortAltPropertyName = "PasswortAlt";
		private string _passwortAlt = string.Empty;
		public string PasswortAlt
			{
			get
				{
				return _passwortAlt;
				}

			set
				{
				if(_passwortAlt == value)
						return;
				_passwortAlt = value;
				OnPropertyChanged(PasswortAltPropertyName);
				}
			}

		public const string PasswortNeuPropertyName = "PasswortNeu";
		private string _passwortNeu = string.Empty;
		public string PasswortNeu
			{
			get
				{
				return _passwortNeu;
				}

			set
				{
				if(_passwortNeu == value)
						return;
				_passwortNeu = value;
				OnPropertyChanged(PasswortNeuPropertyName);
				}
			}

		public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
		/// <summary>
		/// Only ValidateProperties writes this value. OKCanExecute returns it directly.
		/// </summary>
		private bool _allPropertiesValid;
		public bool AllPropertiesValid
			{
			get
				{
				return _allPropertiesValid;
				}

			set
				{
				if(_allPropertiesValid == value)
						return;
				_allPropertiesValid = value;
				OnPropertyChanged(AllPropertiesValidPropertyName);
				}
			}

		public const string NullTextPropertyName = "NullText";
		private string _nullText = AOResource.TXT_Pflichtfeld;
		public string NullText
			{
			get
				{
				return _nullText;
				}

			set
				{
				if(_nullText == value)
						return;
				_nullText = value;
				OnPropertyChanged(NullTextPropertyName);
				}
			}

		#endregion

		#region - Konstruktor -
		public WILizenzierungKennwortAendernViewModel()
			{
			LoadedCommand = new RelayCommand(OnLoaded);
			OKCommand = new RelayCommand(OKExecute, OKCanExecute);
			// CloseCommand receives the window's closing arguments. OnClose always clears Cancel,
			// so closing is never blocked.
			CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
			AbbruchCommand = new RelayCommand(AbbruchExecute);

			// Init Property Dictonary
			ValidProperties = new Dictionary<string, bool>();
			// Properies eintragen die geprüft werden müssen
			InitValidateDictonary();
			}
		#endregion

		#region - Ereignisse -
		private void OnLoaded()
			{
			// Display settings are applied first. InitData then resets the fields, SetTitel sets
			// the texts, and focus is requested last, after the data is in place.
			EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			ZoomValue = AALGlobal.GLAktuellerZoomValue;

			InitData();
			SetNurAnzeigen();
			SetTitel();
			SetFocus();
			}

		private void OnClose(CancelEventArgs e)
			{
			e.Cancel = false;
			}

		private void AbbruchExecute()
			{
			// Cancelling sends the same Close message as a successful OK, so the view handles both
			// exits in one place.
			Messenger.Send(new CloseWILizenzierungKennwortAendernViewMessage(MessageEnumCloseAction.Close));
			}

		/// <summary>
		/// On an error result, the method returns early, but the finally block still restores the
		/// cursor and sets opacity back to 100. The dialog stays open so the user can retry. A
		/// thrown exception is only logged, with no message to the user.
		/// </summary>
		private void OKExecute()
			{
			try
				{
				// Mouse-Cursor auf warten
				AALGlobal.SetMouseCursorToWait();
				// und ausgrauen
				SetOpacity(AALGlobal.GLAktuellerOpacityValue);

				// Kennwort ändern
				AALStrukError Error = KGTools.Update_Password(StartKGUser, StartKGUserToken, PasswortAlt, PasswortNeu);
				// A null result from Update_Password counts as success, just like a result whose
				// Error flag is false.
				if(Error != null && Error.Error == true)
					{
					// Prefixes the library's message with a general sentence and two line breaks
					// before ShowErrorMessage displays it.
					Error.Message = "Beim ändern des Kennwortes ist ein Fehler aufgetreten." + Environment.NewLine + Environment.NewLine + Error.Message;
					KGTools.ShowErrorMessage(StartOwnerWindow, Error);
					return;
					}

				// Mouse-Cursor zurück und einfärben
				AALGlobal.SetMouseCursorToNull();
				string MessageText = AOResource.TXT_Kennwort_erfogreich_geaendert;
				MessageBox.Show(StartOwnerWindow, MessageText, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
				Messenger.Send(new CloseWILizenzierungKennwortAendernViewMessage(MessageEnumCloseAction.Close));
				return;
				}
			catch(Exception ex)
				{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				}
			finally
				{
				AALGlobal.SetMouseCursorToNull();
				SetOpacity(100);
				}
			}

		/// <summary>
		/// Each indexer query calls NotifyCanExecuteChanged, so this value tracks the latest
		/// validation of both fields.
		/// </summary>
		public bool OKCanExecute()
			{
			return AllPropertiesValid;
			}
		#endregion

		#region - Methode -
		private void InitData()
			{
			try
				{
				// If a field is already empty, its setter returns without notifying. The explicit
				// OnPropertyChanged calls below still make bound views re-query the indexer, which
				// marks both fields invalid again.
				PasswortAlt = string.Empty;
				PasswortNeu = string.Empty;
				OnPropertyChanged(PasswortAltPropertyName);
				OnPropertyChanged(PasswortNeuPropertyName);
				DialogResult = false;
				}
			catch(Exception ex)
				{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				}
			}

		/// <summary>
		/// Passes the percent value to AALGlobal.OpacityConvertPercentToDouble and stores the
		/// result in Opacity. OKExecute passes the global dim value at the start and 100 in its
		/// finally block.
		/// </summary>
		private void SetOpacity(int pOpacityInProzent)
			{
			// Decement-Wert von Prozent in Double setztzen
			Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
			}

		private void SetTitel()
			{
			try
				{
				Titel = AOResource.ACE_BenutzerPasswortAendern_Titel;
				Text = string.Empty;
				}
			catch(Exception ex)
				{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				}
			}

		private void SetFocus()
			{
			AALGlobal.SetMouseCursorToNull();
			// The string names the control the view should focus, here the old-password box.
			WeakReferenceMessenger.Default.Send(new SetFocusWILizenzierungKennwortAendernViewMessage("PasswordBoxEditPasswortAlt"));
			}

		private void SetNurAnzeigen()
			{
			NurAnzeigen = false;
			NurAnzeigenInvers = true;
			}

		private bool IsValidateOK()
			{
			bool IsOK = true;
			string PMessage = string.Empty;

			return IsOK;
			}

		/// <summary>
		/// Clearing first lets this run again without Dictionary.Add throwing on a duplicate key.
		/// </summary>
		private void InitValidateDictonary()
			{
			// Vorher Löschen
			ValidProperties.Clear();

			// Schlüssel und StartValue eintragen
			ValidProperties.Add(PasswortNeuPropertyName, false);
			ValidProperties.Add(PasswortAltPropertyName, false);
			}

		/// <summary>
		/// Stops at the first false entry. For example, {PasswortNeu: true, PasswortAlt: false}
		/// gives AllPropertiesValid = false. An empty dictionary would give true.
		/// </summary>
		private void ValidateProperties()
			{
			foreach(KeyValuePair<string, bool> entry in ValidProperties)
				{
				if(entry.Value == false)
					{
					AllPropertiesValid = false;
					return;
					}
				}
			AllPropertiesValid = true;
			}
		#endregion

		#region - Validierungen -
		/// <summary>
		/// Reads the backing fields and returns the required-field message when a password is null
		/// or empty. For every other name, and for filled passwords, it returns null, which means
		/// valid.
		/// </summary>
		public string ValidationDetail(string name)
			{
			string result = null;
			if(name == PasswortAltPropertyName && string.IsNullOrEmpty(_passwortAlt) == true)
				return AOResource.VAL_Login_Passwort_Muss;
			if(name == PasswortNeuPropertyName && string.IsNullOrEmpty(_passwortNeu) == true)
				return AOResource.VAL_Login_Passwort_Muss;
			return result;
			}

		// IDataErrorInfo
		public string Error
			{
			// Returning null reports no object-level error; all validation goes through the
			// indexer.
			get
				{
				return null;
				}
			}

		/// <summary>
		/// WPF calls this for each validated binding, so a read has side effects. For example,
		/// querying "PasswortAlt" with "abc" returns null, stores true for that key, and recomputes
		/// AllPropertiesValid, which stays false while PasswortNeu is empty. It then re-evaluates
		/// OK.
		/// </summary>
		public string this[string name]
			{
			get
				{
				// GetString
				string result = null;
				result = ValidationDetail(name);

				// PropertyDictonary
				ValidProperties[name] = string.IsNullOrEmpty(result) == true ? true : false;

				// Alle Properties geprüft gültig ?
				ValidateProperties();

				// OKCommand Prüfung
				OKCommand.NotifyCanExecuteChanged();
				// A non-null result is the message the view shows for the field; null means the
				// field is valid.
				return result;
				}
			}
		#endregion

		#region - IDisposable -
		// Muss für einen ObservableRecipient erstellt werden
		public void Cleanup()
			{
			// Verbindungen zum Messenging schliessen
			Messenger.UnregisterAll(this);
			// Message-Überwachung des Objektes schliessen
			OnDeactivated();
			}
		#endregion
		}
	}
