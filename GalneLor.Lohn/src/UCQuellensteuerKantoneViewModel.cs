/*
 * Keeps the list of withholding-tax canton records (AMAMOLOMandantQST) for the current calendar
 * year and drives the commands and dialogs that work on them. AlleMandatenQSTLesen reads the
 * records from the client database and wraps each one in an AALStrukMandantQST whose
 * Berechnungsmodell text is filled in by NachbearbeitenMandantQST. The wrapped records land in
 * ListMandantQST, the collection the grid binds to, while AktuellerMandantQST holds the selected
 * row. New, change and the tariff commands open modal windows. Edits from the detail window come
 * back as messenger messages, which OnLoaded subscribes to and which change the list in place.
 * Tariffs for a row are loaded from the application database only when its master row is first
 * expanded. OnLoaded must run before the list reacts to outside messages, and AOCleanup undoes
 * those registrations.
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
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using AALStrukMandantQST = GalneLor.Lohn.AOLOStrukturen.AALStrukMandantQST;

namespace GalneLor.Lohn
{
	/// <summary>
	/// ObservableRecipient supplies OnPropertyChanged, the Messenger property and OnDeactivated,
	/// all of which are used below; IAOCleanup lets the owner release the list and the message
	/// registrations through AOCleanup.
	/// </summary>
	public class UCQuellensteuerKantoneViewModel : ObservableRecipient, IAOCleanup
	{
		/// <summary>
		/// Mode flag handed to StartQuellensteuerDetail: NeuExecute sets it to true, and
		/// AendernExecute sets it to false only after the record was found again in the database.
		/// </summary>
		private Boolean MNeuModus = true;

		#region --- constructors ---

		/// <summary>
		/// Each command is bound to its Execute and CanExecute pair here. The CanExecute methods
		/// are asked again only when a property setter below calls NotifyCanExecuteChanged, so a
		/// new dependency needs a matching notify call.
		/// </summary>
		public UCQuellensteuerKantoneViewModel()
		{
			LoadedCommand = new RelayCommand(OnLoaded);
			KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDown);

			// Refreshing is always allowed because AktualisierenCanExecute returns true
			// unconditionally.
			QSTAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
			QSTNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
			QSTAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
			QSTLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
			QSTGridMouseDoubleClickCommand = new RelayCommand(MouseDoubleClickExecute);
			QSTTarifeCommand = new RelayCommand(TarifeEinlesenExecute, TarifeEinlesenCanExecute);
			QSTTarifeLoeschenCommand = new RelayCommand(TarifeLoschenExecute, TarifeLoschenCanExecute);

			// The grid passes RowAllowEventArgs to these commands, and their Row property is
			// inspected when a master row expands.
			MasterRowExpandingCommand = new RelayCommand<RowAllowEventArgs>(OnMasterRowExpanding);
			MasterRowCollapsingCommand = new RelayCommand<RowAllowEventArgs>(OnMasterRowCollapsing);
			AbbruchCommand = new RelayCommand(AbbruchExecute);
		}

		#endregion

		#region --- public Relay-Commands ---

		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }
		public RelayCommand QSTAktualisierenCommand { get; private set; }
		public RelayCommand QSTGridMouseDoubleClickCommand { get; private set; }
		public RelayCommand QSTNeuCommand { get; private set; }
		public RelayCommand QSTAendernCommand { get; private set; }
		public RelayCommand QSTLoeschenCommand { get; private set; }
		public RelayCommand QSTTarifeCommand { get; private set; }
		public RelayCommand QSTTarifeLoeschenCommand { get; private set; }
		public RelayCommand<RowAllowEventArgs> MasterRowExpandingCommand { get; private set; }
		public RelayCommand<RowAllowEventArgs> MasterRowCollapsingCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }

		#endregion

		#region --- public properties ---

		public const string MQSTTarifeLoeschenButtonAktivPropertyName = "MQSTTarifeLoeschenButtonAktiv";
		private Boolean _mQSTTarifeLoeschenButtonAktiv = false;
		/// <summary>
		/// True when tariffs exist for GLLOKalenderJahr according to CheckExist. The flag is
		/// recomputed in OnLoaded, after both tariff dialogs and on a change of year. The setter
		/// refreshes QSTTarifeLoeschenCommand because TarifeLoschenCanExecute returns exactly this
		/// value.
		/// </summary>
		public Boolean MQSTTarifeLoeschenButtonAktiv
		{
			get { return _mQSTTarifeLoeschenButtonAktiv; }

			set
			{
				if (_mQSTTarifeLoeschenButtonAktiv == value)
				{
					return;
				}

				_mQSTTarifeLoeschenButtonAktiv = value;
				OnPropertyChanged(MQSTTarifeLoeschenButtonAktivPropertyName);

				QSTTarifeLoeschenCommand.NotifyCanExecuteChanged();
			}
		}

		public const string TotalAnzahlTarifePropertyName = "TotalAnzahlTarife";
		private String _totalAnzahlTarife = String.Empty;
		public String TotalAnzahlTarife
		{
			get
			{
				return _totalAnzahlTarife;
			}

			set
			{
				if (_totalAnzahlTarife == value)
				{
					return;
				}

				_totalAnzahlTarife = value;
				OnPropertyChanged(TotalAnzahlTarifePropertyName);
			}
		}

		public const string AktuellerMandantQSTPropertyName = "AktuellerMandantQST";
		private AALStrukMandantQST _aktuellerMandantQST = new AALStrukMandantQST();
		/// <summary>
		/// The grid's selected row. The setter refreshes the change and delete commands because
		/// both of them test this object's StrukMandantQST and its AMAMQQSTKantonCD.
		/// </summary>
		public AALStrukMandantQST AktuellerMandantQST
		{
			get
			{
				return _aktuellerMandantQST;
			}

			set
			{
				if (_aktuellerMandantQST == value)
				{
					return;
				}

				_aktuellerMandantQST = value;
				OnPropertyChanged(AktuellerMandantQSTPropertyName);

				QSTAendernCommand.NotifyCanExecuteChanged();
				QSTLoeschenCommand.NotifyCanExecuteChanged();
			}
		}

		public const string ListMandantQSTPropertyName = "ListMandantQST";
		private ObservableCollection<AALStrukMandantQST> _listMandantQST = new ObservableCollection<AALStrukMandantQST>();
		/// <summary>
		/// Assigning a new collection refreshes the tariff import command, whose CanExecute depends
		/// on Count. Adds and removes in an existing collection only refresh it through
		/// ListMandantQST_CollectionChanged, which AlleMandatenQSTLesen attaches to each collection
		/// it creates.
		/// </summary>
		public ObservableCollection<AALStrukMandantQST> ListMandantQST
		{
			get { return _listMandantQST; }

			set
			{
				if (_listMandantQST == value)
				{
					return;
				}

				_listMandantQST = value;
				OnPropertyChanged(ListMandantQSTPropertyName);

				QSTTarifeCommand.NotifyCanExecuteChanged();
			}
		}

		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		private Boolean _nurAnzeigen;
		/// <summary>
		/// Read-only mode, set by SetNurAnzeigen from the user's permission. When it is true,
		/// NeuCanExecute and LoeschenCanExecute return false, which is why both commands are
		/// refreshed here. The change command stays available but is labelled as "show" by
		/// SetToolTipText.
		/// </summary>
		public Boolean NurAnzeigen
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

				QSTNeuCommand.NotifyCanExecuteChanged();
				QSTLoeschenCommand.NotifyCanExecuteChanged();
			}
		}

		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private Boolean _nurAnzeigenInvers;
		/// <summary>
		/// Always the negation of NurAnzeigen, kept in step only inside SetNurAnzeigen, for
		/// bindings that need the opposite value.
		/// </summary>
		public Boolean NurAnzeigenInvers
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

		public const string TextPropertyName = "Text";
		private String _text = String.Empty;
		/// <summary>
		/// Window title assembled by SetTitel from the title resource and the calendar year text.
		/// </summary>
		public String Text
		{
			get { return _text; }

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

		public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
		private String _ButtonTextAendernAnzeigen = String.Empty;
		/// <summary>
		/// Label of the change/show button and, below, its shortcut text; SetToolTipText picks both
		/// from NurAnzeigen.
		/// </summary>
		public String ButtonTextAendernAnzeigen
		{
			get { return _ButtonTextAendernAnzeigen; }

			set
			{
				if (_ButtonTextAendernAnzeigen == value)
				{
					return;
				}

				_ButtonTextAendernAnzeigen = value;
				OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
			}
		}

		public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
		private String _buttonTextAendernAnzeigenShortcut = String.Empty;
		public String ButtonTextAendernAnzeigenShortcut
		{
			get { return _buttonTextAendernAnzeigenShortcut; }

			set
			{
				if (_buttonTextAendernAnzeigenShortcut == value)
				{
					return;
				}

				_buttonTextAendernAnzeigenShortcut = value;
				OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
			}
		}

		public const string FontFamilyPropertyName = "FontFamily";
		/// <summary>
		/// Starts with the user's configured font and is read again in OnLoaded, so a setting
		/// changed after construction is picked up when the view loads.
		/// </summary>
		private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
		public string FontFamily
		{
			get { return _fontFamily; }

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
		#endregion

		#region --- private Relay-Command functions ---

		/// <summary>
		/// Rereads the whole list from the database for the current calendar year.
		/// </summary>
		private void AktualisierenExecute()
		{
			AlleMandatenQSTLesen();
		}

		public Boolean AktualisierenCanExecute()
		{
			return true;
		}

		/// <summary>
		/// New entries are blocked in read-only mode.
		/// </summary>
		private Boolean NeuCanExecute()
		{
			if (NurAnzeigen == true)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Opens the detail window without a start record. The wait cursor is reset in finally, so
		/// an exception from the window does not leave it on.
		/// </summary>
		private void NeuExecute()
		{
			AALGlobal.SetMouseCursorToWait();

			try
			{
				// Wir wollen einen neuen Kanton erfassen

				MNeuModus = true;

				StartQuellensteuerDetail(MNeuModus);
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Loads the selected record again through SelectOne before opening the window. When
		/// SelectOne returns null, the not-found message box is shown instead. The context is
		/// disposed before the dialog opens, so the dialog does not share it.
		/// </summary>
		private void AendernExecute()
		{
			AALGlobal.SetMouseCursorToWait();

			try
			{
				// Same test as AendernCanExecute, needed because MouseDoubleClickExecute calls
				// this method directly without going through the command.
				if (AktuellerMandantQST != null && AktuellerMandantQST.StrukMandantQST != null && String.IsNullOrEmpty(AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD) == false)
				{
					AMAMOLOMandantQST vMOMandantQST = null;

					using (var tMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
					{
						AOMandantLohnContextCore.CheckDbConnectionOpen(tMandantLohnContext);

						vMOMandantQST = AMADBLOMandantQST.SelectOne(tMandantLohnContext, AktuellerMandantQST.StrukMandantQST);
					}

					if (vMOMandantQST != null)
					{
						MNeuModus = false;
						StartQuellensteuerDetail(MNeuModus);
					}
					else
					{
						AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// True for any selected row with a non-empty canton code. It does not look at NurAnzeigen,
		/// so read-only users can still open the detail window.
		/// </summary>
		public Boolean AendernCanExecute()
		{
			if (AktuellerMandantQST != null && AktuellerMandantQST.StrukMandantQST != null && String.IsNullOrEmpty(AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD) == false)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// A double-click opens the editor only on a collapsed row, so double-clicking inside an
		/// expanded master row does not start the dialog.
		/// </summary>
		private void MouseDoubleClickExecute()
		{
			if (AktuellerMandantQST != null && AktuellerMandantQST.StrukMandantQST != null && String.IsNullOrEmpty(AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD) == false && AktuellerMandantQST.StrukMandantQST.Expanded == false)
			{
				AendernExecute();
			}
		}

		/// <summary>
		/// Deletion runs in three steps: confirm that the record still exists, ask a Yes/No
		/// question whose default is No, then delete in a second context. Loeschen returns an empty
		/// string on success; any other text is shown to the user as the reason, and the list stays
		/// unchanged.
		/// </summary>
		private void LoeschenExecute()
		{
			String vReturn = String.Empty;

			if (AktuellerMandantQST != null && AktuellerMandantQST.StrukMandantQST != null && String.IsNullOrEmpty(AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD) == false)
			{
				AMAMOLOMandantQST vMOMandantQST = null;

				using (var tMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
				{
					AOMandantLohnContextCore.CheckDbConnectionOpen(tMandantLohnContext);

					vMOMandantQST = AMADBLOMandantQST.SelectOne(tMandantLohnContext, AktuellerMandantQST.StrukMandantQST);
				}

				if (vMOMandantQST != null)
				{
					MessageBoxResult vMsgBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow,
										AOResource.MSG_Box_Quellensteuer_Loeschen_Text,
										AOResource.MSG_Box_Quellensteuer_Loeschen_Titel,
										MessageBoxButton.YesNo,
										MessageBoxImage.Warning,
										MessageBoxResult.No);

					if (vMsgBoxResult == MessageBoxResult.Yes)
					{
						try
						{
							AALGlobal.SetMouseCursorToWait();

							String vKanton = AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD;

							using (var tMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
							{
								AOMandantLohnContextCore.CheckDbConnectionOpen(tMandantLohnContext);

								vReturn = AMADBLOMandantQST.Loeschen(tMandantLohnContext, AktuellerMandantQST.StrukMandantQST);

								if (String.IsNullOrEmpty(vReturn) == true)
								{
									// The grid row is removed first, then SaveChanges writes the
									// tracked changes of this context to the database.
									ListMandantQST.Remove(AktuellerMandantQST);

									tMandantLohnContext.SaveChanges();
								}
								else
								{
									// The cursor is reset before the message box so the user does
									// not see the wait cursor while reading it; finally resets it
									// again.
									AALGlobal.SetMouseCursorToNull();

									WinUIMessageBox.Show(Application.Current.MainWindow, vReturn, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
								}
							}
						}
						catch (Exception ex)
						{
							AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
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

		/// <summary>
		/// Read-only mode wins over selection: with NurAnzeigen true the result is false even for a
		/// valid row.
		/// </summary>
		public Boolean LoeschenCanExecute()
		{
			if (NurAnzeigen == true)
			{
				return false;
			}

			if (AktuellerMandantQST != null && AktuellerMandantQST.StrukMandantQST != null && String.IsNullOrEmpty(AktuellerMandantQST.StrukMandantQST.AMAMQQSTKantonCD) == false)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Dims the main UI, opens the detail window modally and then restores full opacity in
		/// finally, even after an exception. The window's existing DataContext is reused only if
		/// its runtime type is exactly WIQuellensteuerKantoneDetailViewModel; otherwise a new one
		/// is created and assigned. No result is read back here, because changes come back through
		/// the SetOrAddInList message registered in OnLoaded.
		/// </summary>
		private void StartQuellensteuerDetail(Boolean pNeuModus)
		{
			try
			{
				// GalneLor UI während dem Window anzeigen wird, auf den aktuellen Opacity-Wert reduzieren
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

				WIQuellensteuerKantoneDetailView vQuellensteuerDetailView = new WIQuellensteuerKantoneDetailView();

				WIQuellensteuerKantoneDetailViewModel vQuellensteuerDetailViewModel = null;
				if (vQuellensteuerDetailView.DataContext != null && vQuellensteuerDetailView.DataContext.GetType() == typeof(WIQuellensteuerKantoneDetailViewModel))
				{
					vQuellensteuerDetailViewModel = (WIQuellensteuerKantoneDetailViewModel)vQuellensteuerDetailView.DataContext;
				}
				else
				{
					vQuellensteuerDetailViewModel = new WIQuellensteuerKantoneDetailViewModel();
					vQuellensteuerDetailView.DataContext = vQuellensteuerDetailViewModel;
				}

				if (pNeuModus == true)
				{
					// A null StartMandantQST tells the detail view model to start an empty record.
					vQuellensteuerDetailViewModel.StartMandantQST = null;
				}
				else
				{
					// Wichtig
					// Die List-View selber empfängt auch die Messages, die an die Detail-View gesendet werden
					// Somit bekommt die List-View ein Problem, da sie weiss nicht, an welchem Ort mit den speziellen
					// Daten gearbeitet wird.
					vQuellensteuerDetailViewModel.StartMandantQST = AktuellerMandantQST.StrukMandantQST.Clone<AMAMOLOMandantQST>();
				}

				// Owner and CenterOwner centre the dialog over the main window, and ShowDialog
				// blocks here until it closes.
				vQuellensteuerDetailView.Owner = Application.Current.MainWindow;
				vQuellensteuerDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

				vQuellensteuerDetailViewModel.StartOwnerWindow = vQuellensteuerDetailView;

				vQuellensteuerDetailView.ShowDialog();

				(vQuellensteuerDetailView as IAOCleanup)?.AOCleanup();
				vQuellensteuerDetailViewModel = null;
				vQuellensteuerDetailView = null;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				// GalneLor UI anzeigen
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}

		/// <summary>
		/// Same modal pattern as the detail window, used for importing tariffs. The list is read
		/// again only when the dialog's view model reports DialogResult true. The delete flag is
		/// recomputed afterwards in every case, because an import can create tariffs for the year.
		/// </summary>
		private void TarifeEinlesenExecute()
		{
			Boolean vSchliessenProgramm = false;

			AALGlobal.SetMouseCursorToWait();

			try
			{
				// GalneLor UI während dem Window anzeigen wird, auf den aktuellen Opacity-Wert reduzieren
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

				if (vSchliessenProgramm == false)
				{
					WIQuellensteuerTarifeEinlesenView vQuellensteuerTarifeEinlesenView = new WIQuellensteuerTarifeEinlesenView();

					WIQuellensteuerTarifeEinlesenViewModel vQuellensteuerTarifeEinlesenViewModel = null;
					if (vQuellensteuerTarifeEinlesenView.DataContext != null && vQuellensteuerTarifeEinlesenView.DataContext.GetType() == typeof(WIQuellensteuerTarifeEinlesenViewModel))
					{
						vQuellensteuerTarifeEinlesenViewModel = (WIQuellensteuerTarifeEinlesenViewModel)vQuellensteuerTarifeEinlesenView.DataContext;
					}
					else
					{
						vQuellensteuerTarifeEinlesenViewModel = new WIQuellensteuerTarifeEinlesenViewModel();
						vQuellensteuerTarifeEinlesenView.DataContext = vQuellensteuerTarifeEinlesenViewModel;
					}

					vQuellensteuerTarifeEinlesenView.Owner = Application.Current.MainWindow;
					vQuellensteuerTarifeEinlesenView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

					vQuellensteuerTarifeEinlesenViewModel.StartOwnerWindow = vQuellensteuerTarifeEinlesenView;

					vQuellensteuerTarifeEinlesenView.ShowDialog();

					if (vQuellensteuerTarifeEinlesenViewModel.DialogResult == true)
					{
						AlleMandatenQSTLesen();
					}

					(vQuellensteuerTarifeEinlesenView as IAOCleanup)?.AOCleanup();
					vQuellensteuerTarifeEinlesenView = null;
					vQuellensteuerTarifeEinlesenViewModel = null;

					MQSTTarifeLoeschenButtonAktiv = false;
					if (AAPDBQuellensteuerTarife.CheckExist(AALGlobal.GLLOKalenderJahr) == true)
					{
						MQSTTarifeLoeschenButtonAktiv = true;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();

				// GalneLor UI anzeigen
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}

		/// <summary>
		/// Import needs at least one canton row. For example, a year with no records gives Count 0,
		/// and the command is disabled until rows are loaded.
		/// </summary>
		public Boolean TarifeEinlesenCanExecute()
		{
			if (ListMandantQST != null)
			{
				if (ListMandantQST.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the tariff delete dialog with the same DataContext reuse, owner and opacity
		/// handling as the import. It rereads the list only on DialogResult true and then checks
		/// again whether any tariffs remain for the year.
		/// </summary>
		private void TarifeLoschenExecute()
		{
			AALGlobal.SetMouseCursorToWait();

			try
			{
				// GalneLor UI während dem Window anzeigen wird, auf den aktuellen Opacity-Wert reduzieren
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

				WIQuellensteuerTarifeLoeschenView vQuellensteuerTarifeLoeschenView = new WIQuellensteuerTarifeLoeschenView();

				WIQuellensteuerTarifeLoschenViewModel vQuellensteuerTarifeLoeschenViewModel = null;
				if (vQuellensteuerTarifeLoeschenView.DataContext != null && vQuellensteuerTarifeLoeschenView.DataContext.GetType() == typeof(WIQuellensteuerTarifeLoschenViewModel))
				{
					vQuellensteuerTarifeLoeschenViewModel = (WIQuellensteuerTarifeLoschenViewModel)vQuellensteuerTarifeLoeschenView.DataContext;
				}
				else
				{
					vQuellensteuerTarifeLoeschenViewModel = new WIQuellensteuerTarifeLoschenViewModel();
					vQuellensteuerTarifeLoeschenView.DataContext = vQuellensteuerTarifeLoeschenViewModel;
				}

				vQuellensteuerTarifeLoeschenView.Owner = Application.Current.MainWindow;
				vQuellensteuerTarifeLoeschenView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

				vQuellensteuerTarifeLoeschenViewModel.StartOwnerWindow = vQuellensteuerTarifeLoeschenView;

				vQuellensteuerTarifeLoeschenView.ShowDialog();

				if (vQuellensteuerTarifeLoeschenViewModel.DialogResult == true)
				{
					AlleMandatenQSTLesen();
				}

				(vQuellensteuerTarifeLoeschenView as IAOCleanup)?.AOCleanup();
				vQuellensteuerTarifeLoeschenView = null;
				vQuellensteuerTarifeLoeschenViewModel = null;

				MQSTTarifeLoeschenButtonAktiv = false;
				if (AAPDBQuellensteuerTarife.CheckExist(AALGlobal.GLLOKalenderJahr) == true)
				{
					MQSTTarifeLoeschenButtonAktiv = true;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();

				// GalneLor UI anzeigen
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}

		/// <summary>
		/// Enabled exactly when MQSTTarifeLoeschenButtonAktiv is true.
		/// </summary>
		public Boolean TarifeLoschenCanExecute()
		{
			return MQSTTarifeLoeschenButtonAktiv;
		}

		/// <summary>
		/// Loads tariffs into a row when it is expanded. Only rows whose runtime type is exactly
		/// AALStrukMandantQST are handled. When the record's tariff list is null or empty, tariffs
		/// for GLLOKalenderJahr and the row's canton are read from the application database. For
		/// example, an empty list and three results give a clone holding those three tariffs, which
		/// then replaces StrukMandantQST. If the database returns none, the row is left as it was.
		/// </summary>
		private void OnMasterRowExpanding(RowAllowEventArgs pArgs)
		{
			Boolean vTarifeSelektieren = false;

			try
			{
				AALGlobal.SetMouseCursorToWait();

				if (pArgs != null && pArgs.Row.GetType() == typeof(AALStrukMandantQST))
				{
					AALStrukMandantQST vAALStrukMandantQST = pArgs.Row as AALStrukMandantQST;
					if (vAALStrukMandantQST != null && vAALStrukMandantQST.StrukMandantQST.AAPMOQuellensteuerTarife == null)
					{
						vTarifeSelektieren = true;
					}
					else if (vAALStrukMandantQST != null && vAALStrukMandantQST.StrukMandantQST.AAPMOQuellensteuerTarife != null && vAALStrukMandantQST.StrukMandantQST.AAPMOQuellensteuerTarife.Count == 0)
					{
						vTarifeSelektieren = true;
					}

					if (vTarifeSelektieren == true)
					{
						using (var tApplikationContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
						{
							AOApplikationContextCore.CheckDbConnectionOpen(tApplikationContext);

							ObservableCollection<AAPMOQuellensteuerTarife> vMOOQSTListe = AAPDBQuellensteuerTarife.SelectAll(tApplikationContext, AALGlobal.GLLOKalenderJahr, vAALStrukMandantQST.StrukMandantQST.AMAMQQSTKantonCD);
							if (vMOOQSTListe != null && vMOOQSTListe.Count > 0)
							{
								AMAMOLOMandantQST vMOMandantQST = new AMAMOLOMandantQST();
								vMOMandantQST = vAALStrukMandantQST.StrukMandantQST.Clone<AMAMOLOMandantQST>();

								// The clone may carry a null list, so one is created before
								// adding; a non-null empty list is filled in place.
								if (vMOMandantQST.AAPMOQuellensteuerTarife == null)
								{
									vMOMandantQST.AAPMOQuellensteuerTarife = new List<AAPMOQuellensteuerTarife>();
								}

								foreach (AAPMOQuellensteuerTarife vItem in vMOOQSTListe)
								{
									vMOMandantQST.AAPMOQuellensteuerTarife.Add(vItem);
								}

								vAALStrukMandantQST.StrukMandantQST = new AMAMOLOMandantQST();
								vAALStrukMandantQST.StrukMandantQST = vMOMandantQST;
							}
						}
					}
					else
					{
						// Tariffs are already present, so nothing is read. The record is
						// reassigned to its clone, passing through null and a new empty object
						// first, so the StrukMandantQST setter is called three times in this
						// order.
						AMAMOLOMandantQST vMOMandantQST = new AMAMOLOMandantQST();
						vMOMandantQST = vAALStrukMandantQST.StrukMandantQST.Clone<AMAMOLOMandantQST>();
						vAALStrukMandantQST.StrukMandantQST = null;
						vAALStrukMandantQST.StrukMandantQST = new AMAMOLOMandantQST();
						vAALStrukMandantQST.StrukMandantQST = vMOMandantQST;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Collapsing does nothing, so loaded tariffs stay on the row and the next expand takes the
		/// branch without a database read.
		/// </summary>
		private void OnMasterRowCollapsing(RowAllowEventArgs pArgs)
		{
		}

		/// <summary>
		/// Cancelling closes the whole function by sending the close message with the
		/// INT_Quellensteuerverwaltung identifier.
		/// </summary>
		private void AbbruchExecute()
		{
			CloseFenster();
		}
		#endregion

		#region --- private event functions ---

		/// <summary>
		/// Keeps the tariff import command in step with the number of rows as rows are added or
		/// removed.
		/// </summary>
		private void ListMandantQST_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			QSTTarifeCommand.NotifyCanExecuteChanged();
		}

		/// <summary>
		/// Runs every time the view loads. The messenger's Register throws when the same recipient
		/// is already registered for a message type, so each Register is preceded by Unregister.
		/// Both the fiscal-year message and the all-data message lead to the same reload in
		/// OnChangedLOGeschaeftsJahr.
		/// </summary>
		private void OnLoaded()
		{
			//-------------------------------------------------------------------------------------
			// Repeater für Message vom Logic über die änderung des Geschäftsjahres
			// Vorhandene Send einmalig löschen, sonst wird mehrfacher Versand ausgelöst
			WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) =>
			{
				OnChangedLOGeschaeftsJahr();
			});

			//-------------------------------------------------------------------------------------
			// Repeater für Message vom Logic über die änderung über alle Programmdaten
			// Vorhandene Send einmalig löschen, sonst wird mehrfacher Versand ausgelöst
			WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
			WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
			{
				OnChangedLOGeschaeftsJahr();
			});

			//-------------------------------------------------------------------------------------
			// Listener für Ändern oder Hinzufügen in der Liste
			WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCQuellensteuerKantoneViewModelMessage>(this);
			// SetInList replaces the selected row and AddInList appends a new one; any other
			// ListAction is ignored.
			WeakReferenceMessenger.Default.Register<SetOrAddInListUCQuellensteuerKantoneViewModelMessage>(this, (r, m) =>
			{
				if (m.ListAction == MessageEnumListAction.SetInList)
				{
					SetMandantQSTInListe(m.MandantQST);
				}
				else if (m.ListAction == MessageEnumListAction.AddInList)
				{
					AddMandantQSTInListe(m.MandantQST);
				}
			});

			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

			// Reading happens only while the list is empty, so reloading a view that already holds
			// rows keeps them and the current selection.
			if (ListMandantQST.Count == 0)
			{
				AlleMandatenQSTLesen();

				SetFocus();
			}

			MQSTTarifeLoeschenButtonAktiv = false;
			if (AAPDBQuellensteuerTarife.CheckExist(AALGlobal.GLLOKalenderJahr) == true)
			{
				MQSTTarifeLoeschenButtonAktiv = true;
			}

			//Prüfung ob Detailform "READ" für spezielle Berechtigung aufgeschalten werden soll
			SetNurAnzeigen();
			// SetTitel and SetToolTipText run after SetNurAnzeigen because the button text depends
			// on the NurAnzeigen value it has just set.
			SetTitel();
			SetToolTipText();

			// OnLoaded itself never sets the wait cursor; this call resets whatever cursor state
			// is current when loading ends.
			AALGlobal.SetMouseCursorToNull();
		}

		private void OnKeyDown(KeyEventArgs pEventArgs)
		{
		}
		#endregion

		#region --- private functions ---

		/// <summary>
		/// Closing goes through the main module by message rather than by closing a window
		/// directly.
		/// </summary>
		private void CloseFenster()
		{
			WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.INT_Quellensteuerverwaltung));
		}

		/// <summary>
		/// Builds a new collection each time. Assigning it through the property raises the change
		/// and refreshes the import command, and the CollectionChanged handler is then attached to
		/// the new instance. Each record for GLLOKalenderJahr is wrapped and labelled before it is
		/// added. In finally the first row is selected when any exist, including after an
		/// exception.
		/// </summary>
		private void AlleMandatenQSTLesen()
		{
			AALGlobal.SetMouseCursorToWait();

			try
			{
				ListMandantQST.Clear();
				ListMandantQST = null;
				ListMandantQST = new ObservableCollection<AALStrukMandantQST>();
				ListMandantQST.CollectionChanged += ListMandantQST_CollectionChanged;

				using (var tMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
				{
					AOMandantLohnContextCore.CheckDbConnectionOpen(tMandantLohnContext);

					// The List constructor throws ArgumentNullException if SelectAll returns null;
					// the catch below logs it and the list stays empty.
					List<AMAMOLOMandantQST> vMOQmandantQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(tMandantLohnContext, AALGlobal.GLLOKalenderJahr));

					if (vMOQmandantQST != null && vMOQmandantQST.Count > 0)
					{
						if (ListMandantQST == null)
						{
							ListMandantQST = new ObservableCollection<AALStrukMandantQST>();
							ListMandantQST.CollectionChanged += ListMandantQST_CollectionChanged;
						}

						foreach (AMAMOLOMandantQST vItem in vMOQmandantQST)
						{							
							AALStrukMandantQST vAALStruktMandantQST = new AALStrukMandantQST();
							vAALStruktMandantQST.StrukMandantQST = vItem;

							vAALStruktMandantQST = NachbearbeitenMandantQST(vAALStruktMandantQST);

							ListMandantQST.Add(vAALStruktMandantQST);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				SetSelektierungAufErsteZeile();

				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Fills the wrapper's Berechnungsmodell text from the integer AMAMQBerechnungsModellTyp:
		/// the month model gives the month text, the year model gives the year text, and any other
		/// value gives the unknown text. The passed object is changed and returned, so null input
		/// returns null. If an exception occurs before the assignment, an empty new wrapper is
		/// returned instead.
		/// </summary>
		private AALStrukMandantQST NachbearbeitenMandantQST(AALStrukMandantQST pStrukMandantQST)
		{
			AALStrukMandantQST vReturn = new AALStrukMandantQST();

			try
			{
				if (pStrukMandantQST != null && pStrukMandantQST.StrukMandantQST != null)
				{
					if (pStrukMandantQST.StrukMandantQST.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell)
					{
						pStrukMandantQST.Berechnungsmodell = AOResource.COM_QSTBerechnungsmodelTyp_Monat;
					}
					else if (pStrukMandantQST.StrukMandantQST.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell)
					{
						pStrukMandantQST.Berechnungsmodell = AOResource.COM_QSTBerechnungsmodelTyp_Jahr;
					}
					else
					{
						pStrukMandantQST.Berechnungsmodell = AOResource.TXT_Unbekannt;
					}
				}

				vReturn = pStrukMandantQST;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}

			return vReturn;
		}

		/// <summary>
		/// Asks the view through SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage to focus grid
		/// row 0; on an empty list nothing is sent.
		/// </summary>
		private void SetSelektierungAufErsteZeile()
		{
			if (ListMandantQST.Count > 0)
			{
				WeakReferenceMessenger.Default.Send(new SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage(0));
			}
		}

		/// <summary>
		/// Appends the record passed in by the detail window and focuses its row. IndexOf finds the
		/// new wrapper at the end; for example, with four existing rows the message carries index
		/// 4.
		/// </summary>
		public void AddMandantQSTInListe(AMAMOLOMandantQST pMandantQST)
		{
			AALStrukMandantQST vAALStrukMandantQSTNeu = new AALStrukMandantQST();
			vAALStrukMandantQSTNeu.StrukMandantQST = pMandantQST;
			vAALStrukMandantQSTNeu = NachbearbeitenMandantQST(vAALStrukMandantQSTNeu);

			ListMandantQST.Add(vAALStrukMandantQSTNeu);

			var vListMandantQSTIndex = ListMandantQST.IndexOf(vAALStrukMandantQSTNeu);

			WeakReferenceMessenger.Default.Send(new SetFocusedRowUCQuellensteuerKantoneViewMessage(vListMandantQSTIndex));
		}

		/// <summary>
		/// Replaces the row at the position of AktuellerMandantQST, not the row with a matching
		/// canton code, so it relies on the edited row still being selected. For example, a
		/// selection at index 2 leads to RemoveAt(2), then Insert(2) with the new wrapper, and
		/// focus on 2. An empty canton code or a selection not found in the list (index -1) leaves
		/// the list unchanged.
		/// </summary>
		public void SetMandantQSTInListe(AMAMOLOMandantQST pMandantQST)
		{
			if (String.IsNullOrEmpty(pMandantQST.AMAMQQSTKantonCD) == false)
			{
				Int32 vListMandantQSTIndex = ListMandantQST.IndexOf(AktuellerMandantQST);

				if (vListMandantQSTIndex >= 0)
				{
					AALStrukMandantQST vAALStrukMandantQSTNeu = new AALStrukMandantQST();
					vAALStrukMandantQSTNeu.StrukMandantQST = pMandantQST;
					vAALStrukMandantQSTNeu = NachbearbeitenMandantQST(vAALStrukMandantQSTNeu);

					ListMandantQST.RemoveAt(vListMandantQSTIndex);
					ListMandantQST.Insert(vListMandantQSTIndex, vAALStrukMandantQSTNeu);

					WeakReferenceMessenger.Default.Send(new SetFocusedRowUCQuellensteuerKantoneViewMessage(vListMandantQSTIndex));
				}
			}
		}

		/// <summary>
		/// Asks for the permission of the logged-in user's security group for the numeric object
		/// identifiers given. Read-only mode is set only when the result equals
		/// AktivitaetsCodeAnzeigen; any other result leaves full access.
		/// </summary>
		private void SetNurAnzeigen()
		{
			NurAnzeigen = false;

			if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601050) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AktivitaetsCodeAnzeigen)
			{
				NurAnzeigen = true;
			}

			NurAnzeigenInvers = !NurAnzeigen;
		}

		private void SetFocus()
		{
			if (ListMandantQST.Count > 0)
			{
				WeakReferenceMessenger.Default.Send(new SetFocusedRowUCQuellensteuerKantoneViewMessage(0));
			}
		}

		/// <summary>
		/// When a calendar year is present, the title is the title resource, " - " and the year
		/// text. Otherwise it is just the year text returned by SetKalenderjahrText. Errors are
		/// logged and the previous title stays.
		/// </summary>
		private void SetTitel()
		{
			try
			{
				AALStrukKalenderjahr vAALStrukKalenderjahr = AOUTools.SetKalenderjahrText();
				if (vAALStrukKalenderjahr.KalenderjahrVorhanden == true)
				{
					Text = AOResource.TXT_Quellensteuerverwaltung_Titel + " - " + vAALStrukKalenderjahr.KalenderjahrText;
				}
				else
				{
					Text = vAALStrukKalenderjahr.KalenderjahrText;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}

		/// <summary>
		/// Reloads everything that depends on GLLOKalenderJahr: the list, the tariff delete flag
		/// and the title. NurAnzeigen and the button texts are not touched.
		/// </summary>
		private void OnChangedLOGeschaeftsJahr()
		{
			ListMandantQST.Clear();

			AlleMandatenQSTLesen();

			MQSTTarifeLoeschenButtonAktiv = false;
			if (AAPDBQuellensteuerTarife.CheckExist(AALGlobal.GLLOKalenderJahr) == true)
			{
				MQSTTarifeLoeschenButtonAktiv = true;
			}

			SetTitel();
		}

		/// <summary>
		/// In read-only mode the change button is labelled as "show" with its shortcut text;
		/// otherwise it keeps the change label, matching what the detail window allows.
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
		#endregion

		#region --- Interface IAOCleanup ---

		/// <summary>
		/// Clears the rows and removes the three default-messenger registrations made in OnLoaded.
		/// It then also unregisters everything for this recipient from the ObservableRecipient
		/// Messenger and calls OnDeactivated. After this, list messages no longer reach the view
		/// model until OnLoaded runs again.
		/// </summary>
		public void AOCleanup()
		{
			ListMandantQST.Clear();

			//-------------------------------------------------------------------------------------
			// Repeater für Message vom Logic über die änderung des Geschäftsjahres
			WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);

			// Repeater für Message vom Logic über die änderung über alle Programmdaten
			WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);

			// Listener für Ändern oder Hinzufügen in der Liste
			WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCQuellensteuerKantoneViewModelMessage>(this);

			Messenger.UnregisterAll(this);

			OnDeactivated();
		}
		#endregion
	}
}
