/*
 * Drives a wizard that turns the Buchungsbeleg in StartBuchungsbeleg into a Fibu Schnittstelle
 * file, either as a LohndatenBuchung or as a FibuStorno. The caller sets StartBuchungsbeleg and
 * StartFibuSchnittstellenTyp before the view loads. OnLoaded then builds four page view models,
 * each pointing back here through ParentViewModel, and sets the read-only flags and title.
 * WeiterExecute routes from the Grunddaten page to validation or Verdichtung. BeendenExecute
 * either only updates the Buchungsbeleg status or calls AOLOTools.CreateLohnToFibuBuchung and
 * stores the new status, then copies the user's page choices into the global user/Mandant
 * configuration. AOCleanup resets the pages and unregisters from the messenger when the wizard is
 * torn down.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using static GalneLor.Model.AMAMOLOBuchungsbeleg;
using System.Collections.ObjectModel;
using DevExpress.Xpf.WindowsUI;
using static GalneLor.Lohn.AOLOStrukturen;
using GalneLor.Resources;

namespace GalneLor.Lohn
{
	/// <summary>
	/// The Messenger used for sending and unregistering comes from the ObservableRecipient base
	/// class; IAOCleanup is served by AOCleanup at the end of the class.
	/// </summary>
	public class WIAOBuchungsbelegErstellenWizardViewModel : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient, IAOCleanup
	{
		#region props
		/// <summary>
		/// Plain public field with no change notification. InitData resets it to false, and the
		/// finally block of BuchungsbelegFibuFertigstellen sets it to true on every exit, including
		/// failed file creation and caught exceptions.
		/// </summary>
		public bool MBuchungsbelegErstellenWizardFertiggestellt = false;
		public bool MDataChanged { get; set; }

		//*** parameter von startList aus weiterleiten ***
		public const string StartBuchungsbelegPropertyName = "StartBuchungsbeleg";
		/// <summary>
		/// Stays null unless the caller assigns it. The file-creation path and
		/// SetBenutzerMandantKonfiguration dereference it, so it has to be set before the user
		/// finishes the wizard.
		/// </summary>
		private AMAMOLOBuchungsbeleg _startBuchungsbeleg = null;
		public AMAMOLOBuchungsbeleg StartBuchungsbeleg
		{
			get => _startBuchungsbeleg;

			set
			{
				if (_startBuchungsbeleg == value)
				{ return; }

				_startBuchungsbeleg = value;
				OnPropertyChanged(StartBuchungsbelegPropertyName);
			}
		}
		public const string StartFibuSchnittstellenTypPropertyName = "StartFibuSchnittstellenTyp";
		/// <summary>
		/// With the default NichtDefiniert, WeiterExecute goes straight to the Verdichtung page,
		/// and BuchungsbelegFibuFertigstellen builds its input without a SchnittstellenTyp or
		/// booking lists.
		/// </summary>
		private AMAMOEnumBuchungsbelegSchnittstelleTyp _startFibuSchnittstellenTyp = AMAMOEnumBuchungsbelegSchnittstelleTyp.NichtDefiniert;
		public AMAMOEnumBuchungsbelegSchnittstelleTyp StartFibuSchnittstellenTyp
		{
			get => _startFibuSchnittstellenTyp;

			set
			{
				if (_startFibuSchnittstellenTyp == value)
				{ return; }

				_startFibuSchnittstellenTyp = value;
				OnPropertyChanged(StartFibuSchnittstellenTypPropertyName);
			}
		}
		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		/// <summary>
		/// Holds a fresh Window instance until the caller replaces it through the setter.
		/// </summary>
		private Window _startOwnerWindow = new Window();
		public Window StartOwnerWindow
		{
			get => _startOwnerWindow;

			set
			{
				if (_startOwnerWindow == value)
				{
					return;
				}

				_startOwnerWindow = value;
				OnPropertyChanged(StartOwnerWindowPropertyName);
			}
		}

		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		private bool _nurAnzeigen = false;
		/// <summary>
		/// NurAnzeigen and NurAnzeigenInvers are independent properties; only SetNurAnzeigen keeps
		/// them opposite to each other, so a caller setting one directly must set the other too.
		/// </summary>
		public bool NurAnzeigen
		{
			get => _nurAnzeigen;

			set
			{
				if (_nurAnzeigen == value)
				{
					return;
				}

				_nurAnzeigen = value;
				OnPropertyChanged(NurAnzeigenPropertyName);
			}
		}

		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private bool _nurAnzeigenInvers = false;
		public bool NurAnzeigenInvers
		{
			get => _nurAnzeigenInvers;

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

		public const string TitelPropertyName = "Titel";
		private string _titel = string.Empty;
		public string Titel
		{
			get => _titel;

			set
			{
				if (_titel == value)
				{ return; }

				_titel = value;
				OnPropertyChanged(TitelPropertyName);
			}
		}

		public const string TextPropertyName = "Text";
		private string _text = string.Empty;
		public string Text
		{
			get => _text;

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

		public const string FontFamilyPropertyName = "FontFamily";
		/// <summary>
		/// Starts from the global user configuration; OnLoaded reads the same value again, so a
		/// change made between construction and loading is picked up.
		/// </summary>
		private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
		public string FontFamily
		{
			get => _fontFamily;

			set
			{
				if (_fontFamily == value)
				{ return; }

				_fontFamily = value;
				OnPropertyChanged(FontFamilyPropertyName);
			}
		}

		public const string ZoomValuePropertyName = "ZoomValue";
		/// <summary>
		/// Stays at 1 until OnLoaded copies AALGlobal.GLAktuellerZoomValue.
		/// </summary>
		private double _zoomValue = 1;
		public double ZoomValue
		{
			get => _zoomValue;

			set
			{
				if (_zoomValue == value)
				{ return; }

				_zoomValue = value;
				OnPropertyChanged(ZoomValuePropertyName);
			}
		}

		public const string OpacityPropertyName = "Opacity";
		private double _opacity = 1;
		public double Opacity
		{
			get => _opacity;

			set
			{
				if (_opacity == value)
				{ return; }

				_opacity = value;
				OnPropertyChanged(OpacityPropertyName);
			}
		}

		public const string DialogResultPropertyName = "DialogResult";
		private bool _dialogResult = false;
		/// <summary>
		/// Becomes true only when the status-only path runs or CreateLohnToFibuBuchung reports no
		/// error; cancelling sets it back to false.
		/// </summary>
		public bool DialogResult
		{
			get => _dialogResult;

			set
			{
				if (_dialogResult == value)
				{ return; }

				_dialogResult = value;
				OnPropertyChanged(DialogResultPropertyName);
			}
		}

		public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";
		/// <summary>
		/// Holds the page view models in wizard order: Grunddaten, Validierung, Verdichtung,
		/// Buchungen. InitData replaces the whole collection and AOCleanup sets it to null.
		/// </summary>
		private ObservableCollection<object> _listeWizardSeiten = new ObservableCollection<object>();
		public ObservableCollection<object> ListeWizardSeiten
		{
			get => _listeWizardSeiten;

			set
			{
				if (_listeWizardSeiten == value)
				{
					return;
				}

				_listeWizardSeiten = value;
				OnPropertyChanged(ListeWizardSeitenPropertyName);
			}
		}

		public const string SelectedItemPropertyName = "SelectedItem";
		private object _selectedItem = null;
		/// <summary>
		/// The page currently shown. WeiterExecute compares it by reference with the page view
		/// models, so it must hold the same instances that InitData created.
		/// </summary>
		public object SelectedItem
		{
			get => _selectedItem;

			set
			{
				if (_selectedItem == value)
				{
					return;
				}

				_selectedItem = value;
				OnPropertyChanged(SelectedItemPropertyName);
			}
		}

		public const string SelectedIndexPropertyName = "SelectedIndex";
		/// <summary>
		/// -1 stands for no selected page index.
		/// </summary>
		private int _selectedIndex = -1;
		public int SelectedIndex
		{
			get => _selectedIndex;

			set
			{
				if (_selectedIndex == value)
				{
					return;
				}

				_selectedIndex = value;
				OnPropertyChanged(SelectedIndexPropertyName);
			}
		}
		#endregion

		/// <summary>
		/// Wires every command to its handler. All handlers except LoadedCommand and AbbruchCommand
		/// receive a CancelEventArgs from the view, which they use to allow or stop the pending
		/// navigation or close.
		/// </summary>
		public WIAOBuchungsbelegErstellenWizardViewModel()
		{
			LoadedCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(OnLoaded);
			CloseCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs>(OnClose);
			AbbruchCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(AbbruchExecute);
			WeiterCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs>(WeiterExecute);
			ZurueckCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs>(ZurueckExecute);
			BeendenCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs>(BeendenExecute);
			CancelCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs>(CancelExecute);
		}

		#region properties
		/// <summary>
		/// The four page view models are null until InitData runs; BuchungsbelegFibuFertigstellen
		/// and AOCleanup check for null before using them.
		/// </summary>
		public UCFibuSchnittstelleGrunddatenViewModel MFibuSchnittstelleGrunddatenViewModel { get; private set; } = null;
		public UCFibuSchnittstelleValidierungViewModel MFibuSchnittstelleValidierungViewModel { get; private set; } = null;
		public UCFibuSchnittstelleVerdichtungViewModel MFibuSchnittstelleVerdichtungViewModel { get; private set; } = null;
		public UCFibuSchnittstelleBuchungenViewModel MFibuSchnittstelleBuchungenViewModel { get; private set; } = null;
		#endregion


		#region Commands
		public CommunityToolkit.Mvvm.Input.RelayCommand LoadedCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand AbbruchCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }
		public CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> CancelCommand { get; private set; }
		#endregion
		/// <summary>
		/// Order matters: InitData must build the pages before the wizard is used, and the cursor
		/// is reset last so any wait cursor left from opening the wizard is cleared once loading is
		/// done.
		/// </summary>
		private void OnLoaded()
		{
			FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
			ZoomValue = AALGlobal.GLAktuellerZoomValue;

			InitData();

			SetNurAnzeigen();
			SetTitel();

			AALGlobal.SetMouseCursorToNull();
		}

		/// <summary>
		/// Never blocks closing the window.
		/// </summary>
		private void OnClose(CancelEventArgs e)
		{
			e.Cancel = false;
		}

		/// <summary>
		/// DialogResult is set before the message goes out, so whoever handles the close message
		/// sees false. The window itself is closed by the recipient of
		/// CloseWIAOBuchungsbelegErstellenWizardMessage, not here.
		/// </summary>
		private void AbbruchExecute()
		{
			DialogResult = false;
			Messenger.Send(new CloseWIAOBuchungsbelegErstellenWizardMessage(MessageEnumCloseAction.MessageCloseAction_FensterSchliessenOhneRestore));
		}

		/// <summary>
		/// Only acts while the Grunddaten page is shown; on every other page e is left untouched
		/// and the navigation proceeds without intervention. Any exception is logged and swallowed,
		/// leaving SelectedItem unchanged.
		/// </summary>
		public void WeiterExecute(CancelEventArgs e)
		{
			try
			{
				if (SelectedItem == MFibuSchnittstelleGrunddatenViewModel)
				{
					// For a LohndatenBuchung the validation page is refilled and the Buchungsbeleg
					// checked on every Weiter. Example: two ListValidierungsMeldungen send the
					// user to the Validierung page; null or zero messages skip it and go to
					// Verdichtung. FibuStorno always skips validation.
					if(StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
					{
						MFibuSchnittstelleValidierungViewModel.InitData();
						MFibuSchnittstelleValidierungViewModel.BuchungenValidieren(StartBuchungsbeleg);
						if (MFibuSchnittstelleValidierungViewModel.ListValidierungsMeldungen != null && MFibuSchnittstelleValidierungViewModel.ListValidierungsMeldungen.Count > 0)
						{
							SelectedItem = MFibuSchnittstelleValidierungViewModel;
						}
						else
						{
							SelectedItem = MFibuSchnittstelleVerdichtungViewModel;
						}
					}
					else
					{
						SelectedItem = MFibuSchnittstelleVerdichtungViewModel;
					}

					// The next page was already chosen through SelectedItem, so e.Cancel is set to
					// true to tell the caller that this step was handled here.
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// Sets e.Cancel to false, so going back is never blocked by this handler.
		/// </summary>
		public void ZurueckExecute(CancelEventArgs e)
		{
			bool cancel = false;
			try 
			{
				e.Cancel = cancel;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// Exceptions from finishing are logged here, so the wizard never sees them; e is not
		/// modified.
		/// </summary>
		public void BeendenExecute(CancelEventArgs e)
		{
			try 
			{
				BuchungsbelegFibuFertigstellen();
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// Marks the event cancelled first, then closes through the same path as the Abbruch
		/// button, which leaves DialogResult false.
		/// </summary>
		public void CancelExecute(CancelEventArgs e)
		{
			e.Cancel = true;
			AbbruchExecute();
		}


		#region private functions
		/// <summary>
		/// Rebuilds the page list from scratch on each load. Each page gets ParentViewModel = this
		/// before it is added so it can read wizard state such as StartBuchungsbeleg, and the add
		/// order fixes the page order.
		/// </summary>
		private void InitData()
		{
			MBuchungsbelegErstellenWizardFertiggestellt = false;

			DialogResult = false;

			ListeWizardSeiten = new ObservableCollection<object>();

			MFibuSchnittstelleGrunddatenViewModel = new UCFibuSchnittstelleGrunddatenViewModel();
			MFibuSchnittstelleGrunddatenViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MFibuSchnittstelleGrunddatenViewModel);

			MFibuSchnittstelleValidierungViewModel = new UCFibuSchnittstelleValidierungViewModel();
			MFibuSchnittstelleValidierungViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MFibuSchnittstelleValidierungViewModel);

			MFibuSchnittstelleVerdichtungViewModel = new UCFibuSchnittstelleVerdichtungViewModel();
			MFibuSchnittstelleVerdichtungViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MFibuSchnittstelleVerdichtungViewModel);

			MFibuSchnittstelleBuchungenViewModel = new UCFibuSchnittstelleBuchungenViewModel();
			MFibuSchnittstelleBuchungenViewModel.ParentViewModel = this;
			ListeWizardSeiten.Add(MFibuSchnittstelleBuchungenViewModel);
		}

		/// <summary>
		/// Defaults to full editing, then switches to read-only when the permission lookup for the
		/// logged-in user's security group returns the Anzeigen activity code.
		/// </summary>
		private void SetNurAnzeigen()
		{
			NurAnzeigen = false;
			NurAnzeigenInvers = true;

			if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602050) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
			{
				NurAnzeigen = true;
				NurAnzeigenInvers = false;
			}
		}

		/// <summary>
		/// The title always comes from the resource text, whatever StartFibuSchnittstellenTyp is.
		/// </summary>
		private void SetTitel()
		{
			Titel = Resources.Resources.AOResource.TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen;
		}

		/// <summary>
		/// Decides between a status-only update and creating the Schnittstelle file, then saves the
		/// user's choices. Every exception is logged and swallowed; the finally block always marks
		/// the wizard as finished and resets the cursor.
		/// </summary>
		private void BuchungsbelegFibuFertigstellen()
		{
			// Stays true unless one of the status-only cases below applies; a wizard opened with
			// NichtDefiniert therefore always goes to file creation.
			bool createFibuSchnittstelle = true;

			try
			{
				AALGlobal.SetMouseCursorToWait();

				// Without a Grunddaten page nothing runs, and the configuration is not saved
				// either.
				if (MFibuSchnittstelleGrunddatenViewModel != null)
				{
					if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
					{
						// Example: LohndatenBuchung with both Lohndaten and Auszahlungen unticked
						// and IsBuchungsbelegStatusErledigt true means the status is set to
						// ErledigtGalneLorFibu and no file is created. If the same two boxes are
						// unticked but the status flag is false, createFibuSchnittstelle stays
						// true and file creation is still attempted.
						if (MFibuSchnittstelleGrunddatenViewModel.LohndatenUebernehmen == false && MFibuSchnittstelleGrunddatenViewModel.AuszahlungenUebernehmen == false)
						{
							if (MFibuSchnittstelleGrunddatenViewModel.IsBuchungsbelegStatusErledigt)
							{
								SetBuchungsbelegVerarbeitungsStatus(AMAMOEnumBuchungsbelegStatus.ErledigtGalneLorFibu);

								DialogResult = true;
								createFibuSchnittstelle = false;
							}
						}
					}
					else if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
					{
						// FibuStorno with StornoUebernehmen unticked and
						// IsBuchungsbelegStatusErledigt true only resets the status to Erstellt
						// without writing a storno file.
						if (MFibuSchnittstelleGrunddatenViewModel.StornoUebernehmen == false)
						{
							if (MFibuSchnittstelleGrunddatenViewModel.IsBuchungsbelegStatusErledigt)
							{
								SetBuchungsbelegVerarbeitungsStatus(AMAMOEnumBuchungsbelegStatus.Erstellt);

								DialogResult = true;
								createFibuSchnittstelle = false;
							}
						}
					}

					if (createFibuSchnittstelle)
					{ 
						AALStrukError errorFibuSchnittstelle = new AALStrukError();
						errorFibuSchnittstelle.Error = false;

						AALStructGalneLorFibuSchnittstelleDateiErstellenIN inputFibuSchittstelle = new AALStructGalneLorFibuSchnittstelleDateiErstellenIN();
						inputFibuSchittstelle.Buchnungsbeleg = StartBuchungsbeleg;
						// An empty or null ZielVerzeichnis leaves the input's directory at its
						// initial value, so the target chosen inside CreateLohnToFibuBuchung
						// applies.
						if (String.IsNullOrEmpty(MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis) == false)
						{ 
							inputFibuSchittstelle.ZielVerzeichnis = MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis;
						}


						if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
                        {
                            inputFibuSchittstelle.SchnittstellenTyp = AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung;
							// new List<T>(collection) copies the Buchungen page's entries into a
							// separate list, so later changes to the page's collections do not
							// alter the input list; the entries themselves are shared.
							inputFibuSchittstelle.ListFibuBuchungenLohndaten = new List<AALStructGalneLorFibuSchnittstelleBuchungen>(MFibuSchnittstelleBuchungenViewModel.ListBuchungenLohndaten);
							inputFibuSchittstelle.ListFibuBuchungenAuszahlungen = new List<AALStructGalneLorFibuSchnittstelleBuchungen>(MFibuSchnittstelleBuchungenViewModel.ListBuchungenAuszahlungen);

							inputFibuSchittstelle.Sammelbuchung = true;
						}
                        else if(StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
                        {
							inputFibuSchittstelle.SchnittstellenTyp = AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno;
							// A storno carries no booking lists; both are set to null explicitly.
							inputFibuSchittstelle.ListFibuBuchungenLohndaten = null;
							inputFibuSchittstelle.ListFibuBuchungenAuszahlungen = null;

							inputFibuSchittstelle.Sammelbuchung = true;
						}

						// The status is only written when CreateLohnToFibuBuchung reports no
						// error. On error, DialogResult stays false and no message is shown here,
						// but SetBenutzerMandantKonfiguration below still runs.
						if (AOLOTools.CreateLohnToFibuBuchung(inputFibuSchittstelle).Error == false)
						{
							DialogResult = true;

							// A new Mandant context is opened for this write and disposed after
							// SaveChanges. LohndatenBuchung marks the Buchungsbeleg
							// VerbuchtGalneLorFibu and FibuStorno returns it to Erstellt; with any
							// other type, Update runs with the status unchanged.
							using (AOMandantLohnContextCore contextMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
							{
								AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandant);

								if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
								{ 
									StartBuchungsbeleg.AMABBStatus = (int)AMAMOEnumBuchungsbelegStatus.VerbuchtGalneLorFibu;
								}
								else if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
								{
									StartBuchungsbeleg.AMABBStatus = (int)AMAMOEnumBuchungsbelegStatus.Erstellt;
								}

								AMADBLOBuchungsbeleg.Update(contextMandant, StartBuchungsbeleg);
								contextMandant.SaveChanges();
							}

							string msg = string.Empty;
							if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
							{
								msg = Resources.Resources.AOResource.MSG_Box_Schnittstellendatei_erfolgreich_erstellt;
							}
							else 
							{ 
								msg = "Die Storno-Schnittstellendatei wurde erfolgreich erstellt.";
							}

							// The wait cursor is cleared before the modal message box, so it does
							// not stay visible while the user reads the message.
							AALGlobal.SetMouseCursorToNull();
							WinUIMessageBox.Show(Application.Current.MainWindow, msg, Resources.Resources.AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
						}

					}

					// Runs after every path through the Grunddaten block: status-only, file
					// created, or file creation failed.
					SetBenutzerMandantKonfiguration();
				}

				return;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				return;
			 }
			finally
			{
				MBuchungsbelegErstellenWizardFertiggestellt = true;
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Writes pStatus into StartBuchungsbeleg and saves it through a short-lived Mandant
		/// context. Nothing is written when StartBuchungsbeleg is null or pStatus is not greater
		/// than zero. Errors are logged, and the cursor is reset in every case.
		/// </summary>
		private void SetBuchungsbelegVerarbeitungsStatus(AMAMOEnumBuchungsbelegStatus pStatus)
		{
			try
			{
				if (StartBuchungsbeleg != null && pStatus > 0)
				{
					AALGlobal.SetMouseCursorToWait();

					using (AOMandantLohnContextCore contextMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
					{
						AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandant);

						StartBuchungsbeleg.AMABBStatus = (int)pStatus;

						AMADBLOBuchungsbeleg.Update(contextMandant, StartBuchungsbeleg);
						contextMandant.SaveChanges();
					}
				}
				
				return;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				return;
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Stores the user's page choices as defaults in
		/// AALGlobal.GLBenutzerMandantKonfigurationen, but only for a Mandant whose
		/// AMAMLFibuVerknuepfung is VerknuepfungMitGalneLorFinanz. Choices are first collected in a
		/// local structure and then copied field by field into the global configuration; exceptions
		/// are logged and swallowed.
		/// </summary>
		private void SetBenutzerMandantKonfiguration()
		{
			try
			{
				if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz)
				{
					AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle struktFibuSchnittstelleBenutzerMandantKonfigurationen = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();

					if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
					{
						// Each Uebernehmen flag is recorded only for content types the
						// Buchungsbeleg holds. Example: a NurAuszahlungen Beleg records only
						// AuszahlungenUebernehmen, and the stored LohndatenUebernehmen keeps its
						// earlier value.
						if (StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten || StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen)
						{ 
							struktFibuSchnittstelleBenutzerMandantKonfigurationen.LohndatenUebernehmen = MFibuSchnittstelleGrunddatenViewModel.LohndatenUebernehmen;
						}

						if (StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen || StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen)
						{
							struktFibuSchnittstelleBenutzerMandantKonfigurationen.AuszahlungenUebernehmen = MFibuSchnittstelleGrunddatenViewModel.AuszahlungenUebernehmen;
						}

						// Directory and Verdichtung settings are only gathered when at least one
						// of the two data kinds was chosen for transfer.
						if (MFibuSchnittstelleGrunddatenViewModel.LohndatenUebernehmen || MFibuSchnittstelleGrunddatenViewModel.AuszahlungenUebernehmen)
						{
							if (String.IsNullOrEmpty(MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis) == false)
							{
								struktFibuSchnittstelleBenutzerMandantKonfigurationen.Verzeichnis = MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis;
							}

							if (MFibuSchnittstelleGrunddatenViewModel.LohndatenUebernehmen)
							{
								struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten = new AALStrukLOHNFibuSchnittstelleLohndaten();

								// The first checked option wins in this order: FibuKonto, Lohnart,
								// MitarbeiterLohnart, Keine. If none is checked, VerdichtungsTyp
								// keeps the value the new AALStrukLOHNFibuSchnittstelleLohndaten
								// starts with.
								if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungFibuKonto == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.FibuKonto;

									if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.BuchungstextFibuKonto) == false)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.FibuKontoBuchungstext = MFibuSchnittstelleVerdichtungViewModel.BuchungstextFibuKonto;
									}
								}
								else if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungLohnart == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.Lohnart;

									if (MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenLohnartSelectedItem != null)
									{ 
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.LohnartBuchungsTyp = MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenLohnartSelectedItem.ID;

										// ID Lohnart clears the free text; both LohnartFreierText
										// and FreierTextLohnart take the same
										// FreierTextLohndatenLohnart value. Any other ID leaves
										// LohnartFreierText as initialized.
										if(MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenLohnartSelectedItem.ID == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenLohnart.Lohnart)
										{ 
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.LohnartFreierText = String.Empty;
										}
										else if (MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenLohnartSelectedItem.ID == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenLohnart.LohnartFreierText)
										{
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.LohnartFreierText = MFibuSchnittstelleVerdichtungViewModel.FreierTextLohndatenLohnart;
										}
										else if (MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenLohnartSelectedItem.ID == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenLohnart.FreierTextLohnart)
										{
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.LohnartFreierText = MFibuSchnittstelleVerdichtungViewModel.FreierTextLohndatenLohnart;
										}
									}
								}
								else if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungMitarbeiterLohnart == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.MitarbeiterLohnart;

									if (MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenMitarbeiterLohnartSelectedItem != null)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.MitarbeiterBuchungsTyp = MFibuSchnittstelleVerdichtungViewModel.BuchngstextLohndatenMitarbeiterLohnartSelectedItem.ID;
									}
								}
								else if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungKeine == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.KeineVerdichtung;
								}
							}


							// Same pattern for payouts: the first checked option among
							// AuszahlungWrg, AuszahlungMitarbeiter and AuszahlungKeine sets
							// VerdichtungsTyp. Each Buchungstext or free text is copied only when
							// it is non-empty.
							if (MFibuSchnittstelleGrunddatenViewModel.AuszahlungenUebernehmen)
							{
								struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen = new AALStrukLOHNFibuSchnittstelleAuszahlungen();

								if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungAuszahlungWrg == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.FibuKonto;

									if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoLohn) == false)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.FibuKontoBuchungstextLohnZahlung = MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoLohn;
									}

									if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoVorschuss) == false)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.FibuKontoBuchungstextVorschuss = MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoVorschuss;
									}

									if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoRueckzahlung) == false)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.FibuKontoBuchungstextRueckzahlung = MFibuSchnittstelleVerdichtungViewModel.BuchungstextAuszahlungFibuKontoRueckzahlung;
									}
								}
								else if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungAuszahlungMitarbeiter == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.Mitarbeiter;

									if (MFibuSchnittstelleVerdichtungViewModel.BuchngstextAuszahlungMitarbeiterSelectedItem != null)
									{
										struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.MitarbeiterBuchungsTyp = MFibuSchnittstelleVerdichtungViewModel.BuchngstextAuszahlungMitarbeiterSelectedItem.ID;

										if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterLohn) == false)
										{
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.MitarbeiterFreierTextLohnZahlung = MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterLohn;
										}

										if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterVorschuss) == false)
										{
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.MitarbeiterFreierTextVorschuss = MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterVorschuss;
										}

										if (String.IsNullOrEmpty(MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterRueckzahlung) == false)
										{
											struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.MitarbeiterFreierTextRueckzahlung = MFibuSchnittstelleVerdichtungViewModel.FreierTextAuszahlungMitarbeiterRueckzahlung;
										}
									}
								}
								else if (MFibuSchnittstelleVerdichtungViewModel.IsCheckedVerdichtungAuszahlungKeine == true)
								{
									struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen.VerdichtungsTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.KeineVerdichtung;
								}
							}
						}
					}
                    else if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
                    {
						// For a storno only the target directory is remembered, and only while
						// StornoUebernehmen is ticked.
						if (MFibuSchnittstelleGrunddatenViewModel.StornoUebernehmen)
						{
							if (String.IsNullOrEmpty(MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis) == false)
							{
								struktFibuSchnittstelleBenutzerMandantKonfigurationen.Verzeichnis = MFibuSchnittstelleGrunddatenViewModel.ZielVerzeichnis;
							}
						}
					}

					if (struktFibuSchnittstelleBenutzerMandantKonfigurationen != null)
					{
						if (StartFibuSchnittstellenTyp == AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
						{

							if (StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten || StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen)
							{ 
								// Before each assignment the global FibuSchnittstelle object is
								// created if it is still null, so any one of the following blocks
								// may be the first to write into it.
								if(AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
								{
									AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
								}

								AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.LohndatenUebernehmen = struktFibuSchnittstelleBenutzerMandantKonfigurationen.LohndatenUebernehmen;
							}

							if (StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen || StartBuchungsbeleg.AMABBBelegInhalt == (int)AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen)
							{
								if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
								{
									AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
								}

								AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.AuszahlungenUebernehmen = struktFibuSchnittstelleBenutzerMandantKonfigurationen.AuszahlungenUebernehmen;
							}
						}

						// An empty directory never overwrites a previously stored one.
						if (String.IsNullOrEmpty(struktFibuSchnittstelleBenutzerMandantKonfigurationen.Verzeichnis) == false)
						{
							if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
							{
								AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
							}

							AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis = struktFibuSchnittstelleBenutzerMandantKonfigurationen.Verzeichnis;
						}

						if (struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten != null)
						{
							if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
							{
								AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
							}

							// Lohndaten and Auszahlungen replace the stored objects as a whole, so
							// fields left unset on this run lose their earlier stored values.
							AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten = struktFibuSchnittstelleBenutzerMandantKonfigurationen.Lohndaten;
						}

						if (struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen != null)
						{
							if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
							{
								AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
							}

							AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen = struktFibuSchnittstelleBenutzerMandantKonfigurationen.Auszahlungen;
						}
					}
				}
			}
			catch (Exception ex)
            {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// Sets MErstesMalLaden and MDatenNeuLesen on every existing page so the pages load fresh
		/// the next time. Grunddaten and Verdichtung are also reinitialised right away, while
		/// Validierung and Buchungen only get the flags. Afterwards the page list is dropped, every
		/// messenger registration of this instance is removed, and the recipient is deactivated.
		/// </summary>
		public void AOCleanup()
		{
			if(MFibuSchnittstelleGrunddatenViewModel != null)
			{
				MFibuSchnittstelleGrunddatenViewModel.MErstesMalLaden = true;
				MFibuSchnittstelleGrunddatenViewModel.MDatenNeuLesen = true;
				MFibuSchnittstelleGrunddatenViewModel.InitData();
			}

			if (MFibuSchnittstelleVerdichtungViewModel != null)
			{
				MFibuSchnittstelleVerdichtungViewModel.MErstesMalLaden = true;
				MFibuSchnittstelleVerdichtungViewModel.MDatenNeuLesen = true;
				MFibuSchnittstelleVerdichtungViewModel.InitData();
			}

			if (MFibuSchnittstelleValidierungViewModel != null)
			{
				MFibuSchnittstelleValidierungViewModel.MErstesMalLaden = true;
				MFibuSchnittstelleValidierungViewModel.MDatenNeuLesen = true;
			}

			if (MFibuSchnittstelleBuchungenViewModel != null)
			{
				MFibuSchnittstelleBuchungenViewModel.MErstesMalLaden = true;
				MFibuSchnittstelleBuchungenViewModel.MDatenNeuLesen = true;
			}

			ListeWizardSeiten = null;
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
		#endregion
	}
}
