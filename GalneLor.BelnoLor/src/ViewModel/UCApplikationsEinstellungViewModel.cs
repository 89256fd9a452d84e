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
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel
{
	/// <summary>
	/// Application settings (configuration screen): ELM certificate installation, user
	/// management or password protection with its password, and the central mail server. They
	/// are the settings row of the application database.
	/// </summary>
	public class UCApplikationsEinstellungViewModel : ObservableRecipient, IAOCleanup
	{
		public UCApplikationsEinstellungViewModel()
		{
			SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
			KennwortAendernCommand = new RelayCommand(KennwortAendernExecute);

			ListELMInstallZertifikate = AOLOELMInstallZertifikate.GetListELMInstallZertifikate();
			// The screen edits a copy; only Speichern writes it back.
			Konfiguration = AOUtilities.CloneObject<AAPMOApplKonfiguration>(AALGlobal.GLAppKonfigurationDB);
			_kennwortBestaetigen = Konfiguration.AAPAKPasswort;
		}

		public RelayCommand SpeichernCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }
		public RelayCommand KennwortAendernCommand { get; private set; }

		/// <summary>The password of the password protection (AAPAKPasswort).</summary>
		public string Kennwort
		{
			get => Konfiguration.AAPAKPasswort;
			set
			{
				if (Konfiguration.AAPAKPasswort == value) return;
				Konfiguration.AAPAKPasswort = value;
				OnPropertyChanged(nameof(Kennwort));
				SpeichernCommand.NotifyCanExecuteChanged();
			}
		}

		private string _kennwortBestaetigen;
		/// <summary>The password typed again; the row is saved only while both are the same.</summary>
		public string KennwortBestaetigen
		{
			get => _kennwortBestaetigen;
			set
			{
				if (_kennwortBestaetigen == value) return;
				_kennwortBestaetigen = value;
				OnPropertyChanged(nameof(KennwortBestaetigen));
				SpeichernCommand.NotifyCanExecuteChanged();
			}
		}

		public string Titel => AOResource.ACE_KonfigurationsVerwaltung_Titel;

		public List<AOLOELMInstallZertifikate> ListELMInstallZertifikate { get; private set; }

		/// <summary>The settings row being edited (bound field by field).</summary>
		public AAPMOApplKonfiguration Konfiguration { get; private set; }

		/// <summary>
		/// Writes the settings row to the application database and makes it the program's
		/// settings; without user management the administrator stays the logged-in user.
		/// </summary>
		public void Speichern()
		{
			using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
			{
				AOApplikationContextCore.CheckDbConnectionOpen(lContext);
				if (Konfiguration.AAPAKID > 0)
					AAPDBApplKonfiguration.Update(lContext, Konfiguration);
				else
					AAPDBApplKonfiguration.Insert(lContext, Konfiguration);
				lContext.SaveChanges();

				AALGlobal.GLAppKonfigurationDB = AAPDBApplKonfiguration.SelectAll(lContext).FirstOrDefault() ?? Konfiguration;
			}
		}

		public bool SpeichernCanExecute() => (Kennwort ?? string.Empty) == (KennwortBestaetigen ?? string.Empty);

		private void SpeichernExecute()
		{
			if (!SpeichernCanExecute()) return;
			Speichern();
			AbbruchExecute();
		}

		/// <summary>
		/// Kennwort ändern: the change-password dialog asks for the current password and the new
		/// one twice; the new one goes into both fields and is saved with Speichern.
		/// </summary>
		private void KennwortAendernExecute()
		{
			WIKennwortAendernView lView = new WIKennwortAendernView { Owner = Application.Current.MainWindow };
			WIKennwortAendernViewModel lViewModel = (WIKennwortAendernViewModel)lView.DataContext;
			lViewModel.InputAltesKennwort = Kennwort ?? string.Empty;
			lView.ShowDialog();
			if (!string.IsNullOrEmpty(lViewModel.ResultKennwort))
			{
				Kennwort = lViewModel.ResultKennwort;
				KennwortBestaetigen = lViewModel.ResultKennwort;
			}
			lViewModel.AOCleanup();
		}

		private void AbbruchExecute()
		{
			WeakReferenceMessenger.Default.Send(new UnLoadLockContentUCMainKonfigurationViewModelMessage("unShowApplikationsEinstellungen"));
			AALGlobal.GLDatenGeaendert = false;
		}

		public void AOCleanup()
		{
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
	}
}
