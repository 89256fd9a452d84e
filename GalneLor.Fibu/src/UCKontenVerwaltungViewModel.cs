/*
 * Drives the account list view for the current ledger period: accounts are read, sorted by number
 * and wrapped in bindable rows, the selected account can be deleted after confirmation, an import
 * dialog opens modally, and closing is requested from the main module by message. Read-only mode
 * comes from the signed-in user's permissions and disables delete and import. A period-change
 * message triggers a period check, a reload and a new title. AOCleanup empties the list and drops
 * the messenger registrations when the view is torn down.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Fibu.AOFIStrukturen;

namespace GalneLor.Fibu
{
	using Resources = global::GalneLor.Resources.Resources;

	public class UCKontenVerwaltungViewModel  : ObservableRecipient,IAOCleanup
	{
		public const string AktuellesKontoPropertyName = "AktuellesKonto";
		private AFIStrukKonten? _aktuellesKonto;
		public const string ListKontoPropertyName = "ListKonto";
		/// <summary>
		/// Created eagerly so the first load can clear and fill it without creating it.
		/// </summary>
		private ObservableCollection<AOFIStrukturen.AFIStrukKonten>? _listKonto = new ObservableCollection<AFIStrukKonten>();

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand KontoLoeschenCommand { get; private set; }
		public RelayCommand AktualisierenCommand { get; private set; }
        public RelayCommand KontoImportCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

		/// <summary>
		/// Set by SetNurAnzeigen, which also keeps NurAnzeigenInvers as its negation; these
		/// auto-properties raise no notification in this class.
		/// </summary>
		public virtual bool NurAnzeigen { get; set; }
		public virtual bool NurAnzeigenInvers { get; set; }

		public virtual string Text { get; set; }
		public virtual string FontFamily { get; set; }

		public virtual string ButtonTextAendernAnzeigen { get; set; }
		public virtual string ButtonTextAendernAnzeigenShortcut { get; set; }


		public AFIStrukKonten? AktuellesKonto
		{
			get => _aktuellesKonto;
			set
			{
				if (_aktuellesKonto == value) return;
				_aktuellesKonto = value;
				OnPropertyChanged(AktuellesKontoPropertyName);
				// Delete availability depends on the selection, so the command re-queries
				// KontoLoeschenCanExecute.
				KontoLoeschenCommand.NotifyCanExecuteChanged();
			}
		}

		public virtual bool AktuellePeriodeVorhanden { get; set; }

		public ObservableCollection<AFIStrukKonten>? ListKonto
		{
			get => _listKonto;
			set
			{
				if(_listKonto == value) return;
				_listKonto = value;
				OnPropertyChanged(ListKontoPropertyName);
			}
		}

		public UCKontenVerwaltungViewModel()
		{
			// Unregistering first keeps the handler single, since the messenger rejects a second
			// registration of the same recipient for the same message type.
			WeakReferenceMessenger.Default.Unregister<OnChangedFIPeriodeMessage>(this );
			WeakReferenceMessenger.Default.Register<OnChangedFIPeriodeMessage>(this, (r, m) =>
			{
				OnChangedFIPeriode();
			});

			LoadedCommand = new RelayCommand(OnLoaded);
			KontoLoeschenCommand = new RelayCommand(KontoLoeschenExecute, KontoLoeschenCanExecute);
			AktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
			KontoImportCommand = new RelayCommand(KontoImportExecute, KontoImportCanExecute);
			AbbruchCommand  = new RelayCommand(AbbruchExecute);
		}

		public void OnLoaded()
		{
			try
			{
				// Accounts are read only when the list is empty; later loads keep it until
				// Aktualisieren or a period change reloads it.
				if(ListKonto == null || ListKonto.Count == 0)
				{
					AlleKontenLesen(AALGlobal.GLFIPeriodeID);
				}
				SetNurAnzeigen();
				SetToolTipText();
				SetTitel();
				AALGlobal.SetMouseCursorToNull();
			}
			catch (Exception? exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
			}
		}
		public void AbbruchExecute()
		{
			CloseFenster();
		}

		public bool AktualisierenCanExecute()
		{
			return true;
		}

		public void AktualisierenExecute()
		{
			AlleKontenLesen(AALGlobal.GLFIPeriodeID);
		}

		public bool KontoLoeschenCanExecute()
		{
			if(NurAnzeigen) return false;
			// Delete needs edit rights and a selected row.
			if(AktuellesKonto != null)return true; else return false;
		}

		public void KontoLoeschenExecute()
		{
			if (AktuellesKonto != null && AktuellesKonto.Konto != null)
			{
				using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
				{
					// The account is re-read from the database; if it is gone, a not-found message
					// replaces the confirmation.
					AMAMOFIKontoplan? konto = AMADBFIKontoplan.SelectOne(context, AktuellesKonto.Konto);
					if (konto != null)
					{
						// No is the default result, so the confirmation does not delete unless Yes
						// is chosen.
						if(WinUIMessageBox.Show(Application.Current.MainWindow, string.Format(Resources.AOResource.MSG_Box_FibuKonto_Loeschen_Text, konto.AMAKPKontoNr),
							Resources.AOResource.MSG_Box_FibuKonto_Loeschen_Titel, 
							MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
						{
							try
							{
								AALGlobal.SetMouseCursorToWait();

								string info = string.Empty;
								// An empty result means the account was deleted and its row is
								// removed from the list; a non-empty result is shown as a warning
								// and the row stays.
								info = AMADBFIKontoplan.Loeschen(context, AktuellesKonto.Konto);
								context.SaveChanges();
								if(string.IsNullOrEmpty(info))
								{
									ListKonto.Remove(AktuellesKonto);
								}
								else
								{
									// Resets the cursor before the warning so it does not show the
									// wait cursor while the message is open.
									AALGlobal.SetMouseCursorToNull();
									WinUIMessageBox.Show(Application.Current.MainWindow, info, Resources.AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
								}
							}
							catch (Exception? exc)
							{
								AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
							}
							finally
							{
								AALGlobal.SetMouseCursorToNull();
							}
						}
					}
					else
					{
						AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
					}
                }
			}
		}

        public bool KontoImportCanExecute()
        {
            if (NurAnzeigen) return false;
            return true;
        }

        public void KontoImportExecute()
        {
            try
            {
                // Dims the main module with the current opacity value while the modal dialog is
                // open; the finally block restores it to 100 even if opening fails.
                WeakReferenceMessenger.Default.Send<OpacityChangedUCMainModuleViewModelMessage>(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WIKontenImportierenView frm = new WIKontenImportierenView();
                WIKontenImportierenViewModel vmdl;

                // Reuses a view model of exactly this type already set as the view's DataContext;
                // otherwise creates one and attaches it.
                if (frm.DataContext != null && frm.DataContext.GetType() == typeof(WIKontenImportierenViewModel))
                {
                    vmdl = (WIKontenImportierenViewModel)frm.DataContext;
                }
                else
                {
                    vmdl = new WIKontenImportierenViewModel();
                    frm.DataContext = vmdl;
                }


                frm.Owner = Application.Current.MainWindow;
                frm.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

                AALGlobal.SetMouseCursorToNull();
                // Blocks until the import window closes.
                frm.ShowDialog();

                // Cleanup runs only when the view implements IAOCleanup.
                IAOCleanup? cleaner = frm as IAOCleanup;
                if (cleaner != null)
                    cleaner.AOCleanup();
            }
            catch (Exception? exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
            }
            finally
            {
                WeakReferenceMessenger.Default.Send<OpacityChangedUCMainModuleViewModelMessage>(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        public bool CanKontoPrototyp()
        {
			// Same rule as import: allowed unless read-only.
			if (NurAnzeigen) return false;
			return true;
		}

		private void SetNurAnzeigen()
		{
			NurAnzeigen = false;
			// Only the view-only activity code switches to read-only; any other result leaves
			// editing allowed. A user without a security group is treated as read-only.
			if (!AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.HasValue) NurAnzeigen = true;
			else if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 20, 201000, 201020) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnsehen) NurAnzeigen = true;
			// Both commands read NurAnzeigen in their CanExecute, so they are told to re-evaluate
			// after it changes.
			NurAnzeigenInvers = !NurAnzeigen;
			KontoLoeschenCommand.NotifyCanExecuteChanged();
			KontoImportCommand.NotifyCanExecuteChanged();
		}

		private void SetToolTipText()
		{
			if (NurAnzeigen)
			{
				ButtonTextAendernAnzeigen = Resources.AOResource.BUT_Anzeigen;
				ButtonTextAendernAnzeigenShortcut = Resources.AOResource.BUT_Anzeigen_Shortcut;
			}
			else
			{
				ButtonTextAendernAnzeigen = Resources.AOResource.BUT_Aendern;
				ButtonTextAendernAnzeigenShortcut = Resources.AOResource.BUT_Aendern_Shortcut;
			}
		}

		private void SetTitel()
		{
			try
			{
				// Fallback title if reading the period text throws.
				Text = Resources.AOResource.TXT_Kontenplan;

				AALStrukFIPeriode fiPeriodeText = AOUTools.SetFibuPeriodenText();
				// With a period the title joins the two texts, e.g. "Kontenplan" and "2/2" give
				// "Kontenplan - 2/2"; without one, only the period text is shown.
				if(fiPeriodeText.PeriodeVorhanden == true)
				{
					Text = Resources.AOResource.TXT_Kontenplan + " - " + fiPeriodeText.PeriodeText;
				}
				else
				{
					Text = fiPeriodeText.PeriodeText;
				}
			}
			catch(Exception? exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
			}
		}

		private void OnChangedFIPeriode()
		{
			CheckAktuellePeriodeVorhanden();
			AlleKontenLesen(AALGlobal.GLFIPeriodeID);
			SetTitel();
		}

		private void CheckAktuellePeriodeVorhanden()
		{
			// A calendar year of 0 counts as no current period.
			if (AALGlobal.GLLOKalenderJahr == 0)
			{
				AktuellePeriodeVorhanden = false;
				return;
			}
			AktuellePeriodeVorhanden = true;
		}

		private void AlleKontenLesen(int pPeriodeID)
		{
			List<AMAMOFIKontoplan> konten = new List<AMAMOFIKontoplan>();

			try
			{
				// The list is cleared before the query, so a failed read leaves it empty.
				ListKonto.Clear();

				using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
				{
					konten = new List<AMAMOFIKontoplan>(AMADBFIKontoplan.SelectAll(context, pPeriodeID));
					if (konten != null && konten.Count > 0)
					{
						// Sorts by account number, e.g. stored order 4000, 1200, 1000 becomes
						// 1000, 1200, 4000, and the row for 1000 then becomes the selection.
						konten = new List<AMAMOFIKontoplan>(konten.OrderBy(o => o.AMAKPKontoNr));

						foreach(AMAMOFIKontoplan k  in konten)
						{
							AFIStrukKonten strukKonten = new AFIStrukKonten();
							strukKonten.BildStatus = null;
							strukKonten.Konto = k;
							ListKonto.Add(strukKonten);
						}

						// The selection is set only when at least one account was found.
						AktuellesKonto = ListKonto[0];
					}
				}
			}
			catch (Exception? exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
			}
		}

		private void CloseFenster()
		{
			// Closing is requested from the main module by message, naming this function so it can
			// identify the window.
			WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.fkt_Fibu_Kontenverwaltung));
		}

		public void AOCleanup()
		{
			// Empties the list, removes the period-change registration and all other messenger
			// registrations, then deactivates the recipient.
			ListKonto.Clear();
			WeakReferenceMessenger.Default.Unregister<OnChangedFIPeriodeMessage>(this );
 			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
	}
}
