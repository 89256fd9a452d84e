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
			SpeichernCommand = new RelayCommand(SpeichernExecute);
			AbbruchCommand = new RelayCommand(AbbruchExecute);

			ListELMInstallZertifikate = AOLOELMInstallZertifikate.GetListELMInstallZertifikate();
			// The screen edits a copy; only Speichern writes it back.
			Konfiguration = AOUtilities.CloneObject<AAPMOApplKonfiguration>(AALGlobal.GLAppKonfigurationDB);
		}

		public RelayCommand SpeichernCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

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

		private void SpeichernExecute()
		{
			Speichern();
			AbbruchExecute();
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
