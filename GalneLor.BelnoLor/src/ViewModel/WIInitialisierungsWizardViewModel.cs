using GalneLor.AALKlassen;
using GalneLor.Center;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel
{
	/// <summary>
	/// First-run wizard: page 1 chooses the database system, page 2 the access control. Finish
	/// writes the application configuration and creates the system and application databases.
	/// </summary>
	public class WIInitialisierungsWizardViewModel : ObservableRecipient, IAOCleanup
	{
		/// <summary>The key the configuration reader decrypts the database password with.</summary>
		private const string MDatenbankKennwortSchluessel = "<DB-KENNWORT-SCHLUESSEL>";

		public const string AktuelleSeitePropertyName = "AktuelleSeite";
		private WizardSeiteBaseInitialisierungsWizard _aktuelleSeite;

		public WIInitialisierungsWizardViewModel()
		{
			SeiteDatenbanksystem = new UCInitialisierungsWizardDatanbanksystemViewModel { ParentViewModel = this };
			SeiteZugriffskontrolle = new UCInitialisierungsWizardZugriffskontrolleViewModel { ParentViewModel = this };

			ZurueckCommand = new RelayCommand(ZurueckExecute, () => AktuelleSeite == SeiteZugriffskontrolle);
			WeiterCommand = new RelayCommand(WeiterExecute, () => AktuelleSeite == SeiteDatenbanksystem && SeiteDatenbanksystem.CanNext);
			FertigstellenCommand = new RelayCommand(FertigstellenExecute, () => AktuelleSeite == SeiteZugriffskontrolle && SeiteZugriffskontrolle.CanFinish);
			AbbrechenCommand = new RelayCommand(AbbrechenExecute);

			// The pages decide through CanNext/CanFinish when the buttons are enabled.
			SeiteDatenbanksystem.PropertyChanged += (s, e) => WeiterCommand.NotifyCanExecuteChanged();
			SeiteZugriffskontrolle.PropertyChanged += (s, e) => FertigstellenCommand.NotifyCanExecuteChanged();

			AktuelleSeite = SeiteDatenbanksystem;
		}

		public UCInitialisierungsWizardDatanbanksystemViewModel SeiteDatenbanksystem { get; private set; }
		public UCInitialisierungsWizardZugriffskontrolleViewModel SeiteZugriffskontrolle { get; private set; }

		public RelayCommand ZurueckCommand { get; private set; }
		public RelayCommand WeiterCommand { get; private set; }
		public RelayCommand FertigstellenCommand { get; private set; }
		public RelayCommand AbbrechenCommand { get; private set; }

		/// <summary>The page shown.</summary>
		public WizardSeiteBaseInitialisierungsWizard AktuelleSeite
		{
			get { return _aktuelleSeite; }
			set
			{
				if (_aktuelleSeite == value)
					return;
				_aktuelleSeite = value;
				OnPropertyChanged(AktuelleSeitePropertyName);
				ZurueckCommand.NotifyCanExecuteChanged();
				WeiterCommand.NotifyCanExecuteChanged();
				FertigstellenCommand.NotifyCanExecuteChanged();
			}
		}

		/// <summary>True once the configuration is written and the databases exist.</summary>
		public bool Fertiggestellt { get; private set; }

		private void ZurueckExecute()
		{
			AktuelleSeite = SeiteDatenbanksystem;
		}

		private void WeiterExecute()
		{
			AktuelleSeite = SeiteZugriffskontrolle;
		}

		private void FertigstellenExecute()
		{
			string lFehler;
			try
			{
				AALGlobal.SetMouseCursorToWait();
				lFehler = Fertigstellen();
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				lFehler = ex.GetBaseException().Message;
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}

			if (!string.IsNullOrEmpty(lFehler))
			{
				FehlerAnzeigen(lFehler);
				return;
			}
			Messenger.Send(new CloseWIInitalisierungsWizardViewMessage(MessageEnumCloseAction.Close));
		}

		private void AbbrechenExecute()
		{
			Messenger.Send(new CloseWIInitalisierungsWizardViewMessage(MessageEnumCloseAction.Abbruch));
		}

		/// <summary>
		/// Writes the application configuration from the two pages, sets the database settings
		/// and the access control, and creates the system and application databases. Returns the
		/// message of a database that could not be created or upgraded, else an empty string.
		/// </summary>
		public string Fertigstellen()
		{
			UCInitialisierungsWizardDatanbanksystemViewModel lDb = SeiteDatenbanksystem;

			AALGlobal.GLDatenbankSystem = lDb.DatenbankTyp.ToString();
			AALGlobal.GLDatenbankVerzeichnis = lDb.DatenbankVerzeichnis;
			AALGlobal.GLDatenbankServer = lDb.DatenbankServer;
			AALGlobal.GLDatenbankServerPort = lDb.DatenbankServerPort;
			AALGlobal.GLDatenbankBenutzer = lDb.DatenbankUser;
			AALGlobal.GLDatenbankKennwort = lDb.Kennwort;

			AALStrukApplikationsKonfigurationen lKonfiguration = new AALStrukApplikationsKonfigurationen
			{
				DatenbankSystem = AALGlobal.GLDatenbankSystem,
				DatenbankSystemUpdate = true,
				DatenbankVerzeichnis = lDb.DatenbankVerzeichnis,
				DatenbankVerzeichnisUpdate = true,
				DatenbankServer = lDb.DatenbankServer,
				DatenbankServerUpdate = true,
				DatenbankServerPort = lDb.DatenbankServerPort,
				DatenbankServerPortUpdate = true,
				DatenbankBenutzer = lDb.DatenbankUser,
				DatenbankBenutzerUpdate = true,
				DatenbankKennwort = string.IsNullOrEmpty(lDb.Kennwort) ? string.Empty : AALEncryption.Encrypt(lDb.Kennwort, MDatenbankKennwortSchluessel),
				DatenbankKennwortUpdate = true,
				LogfileTraceLevel = AALGlobal.GLLogFileTraceLevel.ToString(),
				LogfileTraceLevelUpdate = true,
			};
			AOUKonfigurationsDateien.SetApplikationsKonfigurationen(lKonfiguration);

			// Access control of page 2: with a password (password only or user management) it is
			// the application's access password, which the administrator gets when the
			// application database is created.
			int lZugriffsArt = SeiteZugriffskontrolle.ApplikationsZugriffsArt;
			bool lPasswortSchutz = lZugriffsArt == (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_benutzer;
			bool lBenutzerVerwaltung = lZugriffsArt == (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.benutzer_kennwort;
			AALGlobal.GLApplZugriffskontrollArt = lPasswortSchutz || lBenutzerVerwaltung
				? (int)AALGlobal.AALEnumZugriffskontrollArt.Applikation
				: (int)AALGlobal.AALEnumZugriffskontrollArt.Keine;
			AALGlobal.GLApplZugriffskontrollKennwort = SeiteZugriffskontrolle.Kennwort;

			string lFehler = AALProgrammStart.DatenbankenErstellenOderUpgraden();
			if (!string.IsNullOrEmpty(lFehler))
				return lFehler;

			// The settings row of the new application database holds the access control.
			using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
			{
				AOApplikationContextCore.CheckDbConnectionOpen(lContext);
				if (AAPDBApplKonfiguration.SelectAll(lContext).Count == 0)
				{
					// Inserted before it becomes the global row: nobody is logged in yet, so the
					// history stamps it as ADMIN.
					AAPMOApplKonfiguration lApplKonfiguration = new AAPMOApplKonfiguration
					{
						AAPAKPasswortSchutzAktiv = lPasswortSchutz,
						AAPAKBenutzerVerwaltungAktiv = lBenutzerVerwaltung,
						AAPAKPasswort = lPasswortSchutz ? SeiteZugriffskontrolle.Kennwort : string.Empty,
					};
					AAPDBApplKonfiguration.Insert(lContext, lApplKonfiguration);
					lContext.SaveChanges();
					AALGlobal.GLAppKonfigurationDB = lApplKonfiguration;
				}
			}

			Fertiggestellt = true;
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void FehlerAnzeigen(string pFehler)
		{
			WinUIMessageBox.Show(Application.Current.MainWindow, pFehler, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		public void AOCleanup()
		{
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
	}
}
