/*
 * Lets the user pick one report template for a module and report type and hands the choice back
 * through ResultReport. A caller sets StartModulID and StartReportTyp before LoadedCommand runs.
 * Loading then fills ListReports, preselects ReportID, sets the text and asks the view to focus
 * the report combo box. Validation runs through the IDataErrorInfo indexer, which records each
 * queried property in ValidProperties, recomputes AllPropertiesValid and refreshes the OK command.
 * OK copies ReportSelectedItem to ResultReport and Cancel clears it; both send a close message,
 * and AOCleanup resets the state and unregisters from the messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Resources.Resources;
using System.Diagnostics;

namespace GalneLor.Report
{
	/// <summary>
	/// ViewModel für die Reportauswahl des Module
	/// </summary>
	public class UCReportAuswahlViewModel : ObservableRecipient, IDataErrorInfo, IAOCleanup
	{
		#region Command
		// RelayCommand
		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand ReportAuswahlOKCommand { get; private set; }
		public RelayCommand AbbruchCommand { get; private set; }
		#endregion

		#region Properties
		// Validate
		private Dictionary<string, bool> ValidProperties;
		private string MErrorElement = string.Empty;
		private string MErrorText = string.Empty;

		//StartOwnerWindow
		public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
		private Window _startOwnerWindow = new Window();
		public Window StartOwnerWindow
		{
			get => _startOwnerWindow;
			set
			{
				if (_startOwnerWindow == value) return;
				_startOwnerWindow = value;
				OnPropertyChanged(StartOwnerWindowPropertyName);
			}
		}

		// StartModulID
		public const string StartModulIDPropertyName = "StartModulID";
		private int _modulID;
		public int StartModulID
		{
			get => _modulID;
			set
			{
				if (_modulID == value) return;
				_modulID = value;
				OnPropertyChanged(StartModulIDPropertyName);
			}
		}

		// StartReportTyp
		public const string StartReportTypPropertyName = "StartReportTyp";
		private int _reportTyp;
		public int StartReportTyp
		{
			get => _reportTyp;
			set
			{
				if (_reportTyp == value) return;
				_reportTyp = value;
				OnPropertyChanged(StartReportTypPropertyName);
			}
		}

		// ResultReport
		public const string ResultReportPropertyName = "ResultReport";
		private AMAMOLOReport _resultReport;
		public AMAMOLOReport ResultReport
		{
			get => _resultReport;
			set
			{
				if (_resultReport == value) return;
				_resultReport = value;
				OnPropertyChanged(ResultReportPropertyName);
			}
		}

		// Titel
		public const string TitelPropertyName = "Titel";
		private string _titel = string.Empty;
		public string Titel
		{
			get => _titel;
			set
			{
				if (_titel == value) return;
				_titel = value;
				OnPropertyChanged(TitelPropertyName);
			}
		}

		// Text
		public const string TextPropertyName = "Text";
		private string _text = string.Empty;
		public string Text
		{
			get => _text;
			set
			{
				if (_text == value) return;
				_text = value;
				OnPropertyChanged(TextPropertyName);
			}
		}

		// NurAnzeigen
		public const string NurAnzeigenPropertyName = "NurAnzeigen";
		private bool _nurAnzeigen;
		public bool NurAnzeigen
		{
			get => _nurAnzeigen;
			set
			{
				if (_nurAnzeigen == value) return;
				_nurAnzeigen = value;
				OnPropertyChanged(NurAnzeigenPropertyName);
			}
		}

		// NurAnzeigenInvers
		public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
		private bool _nurAnzeigenInvers;
		public bool NurAnzeigenInvers
		{
			get => _nurAnzeigenInvers;
			set
			{
				if (_nurAnzeigenInvers == value) return;
				_nurAnzeigenInvers = value;
				OnPropertyChanged(NurAnzeigenInversPropertyName);
			}
		}

		// EnterKeyTraversal
		public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
		/// <summary>
		/// Read from the user configuration at construction and read again in OnLoaded, so the
		/// value follows the configuration at load time.
		/// </summary>
		private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
		public bool EnterKeyTraversal
		{
			get => _enterKeyTraversal;
			set
			{
				if (_enterKeyTraversal == value) return;
				_enterKeyTraversal = value;
				OnPropertyChanged(EnterKeyTraversalPropertyName);
			}
		}

		// ListReports
		public const string ListReportsPropertyName = "ListReports";
		private List<AMAMOLOReport> _listReports = new List<AMAMOLOReport>();
		public List<AMAMOLOReport> ListReports
		{
			get => _listReports;
			set
			{
				if (_listReports == value) return;
				_listReports = value;
				OnPropertyChanged(ListReportsPropertyName);
			}
		}

		// ReportID
		public const string ReportIDPropertyName = "ReportID";
		/// <summary>
		/// Both null and 0 count as no report in ValidationDetail. GetListReport fills it from the
		/// preselected report when there is one.
		/// </summary>
		private int? _reportID;
		public int? ReportID
		{
			get => _reportID;
			set
			{
				if (_reportID == value) return;
				_reportID = value;
				OnPropertyChanged(ReportIDPropertyName);
			}
		}

		// ReportSelectedItem
		public const string ReportSelectedItemPropertyName = "ReportSelectedItem";
		/// <summary>
		/// This item, not ReportID, becomes ResultReport when OK runs.
		/// </summary>
		private AMAMOLOReport _reportSelectedItem;
		public AMAMOLOReport ReportSelectedItem
		{
			get => _reportSelectedItem;
			set
			{
				if (_reportSelectedItem == value) return;
				_reportSelectedItem = value;
				OnPropertyChanged(ReportSelectedItemPropertyName);
			}
		}

		// AllPropertiesValid
		public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
		/// <summary>
		/// Backs ReportAuswahlOKCommandCanExecute, and it is only recomputed when the binding
		/// queries the indexer.
		/// </summary>
		private bool _allPropertiesValid;
		public bool AllPropertiesValid
		{
			get => _allPropertiesValid;
			set
			{
				if (_allPropertiesValid == value) return;
				_allPropertiesValid = value;
				OnPropertyChanged(AllPropertiesValidPropertyName);
			}
		}

		// NullText
		public const string NullTextPropertyName = "NullText";
		private string _nullText = AOResource.TXT_Pflichtfeld;
		public string NullText
		{
			get => _nullText;
			set
			{
				if (_nullText == value) return;
				_nullText = value;
				OnPropertyChanged(NullTextPropertyName);
			}
		}
		#endregion

		#region Constructor
		public UCReportAuswahlViewModel()
		{
			LoadedCommand = new RelayCommand(OnLoaded);
			// The can-execute delegate makes OK available only while AllPropertiesValid is true;
			// the indexer calls NotifyCanExecuteChanged so the button asks again after each
			// validation.
			ReportAuswahlOKCommand = new RelayCommand(ReportAuswahlOKCommandExecute, ReportAuswahlOKCommandCanExecute);
			AbbruchCommand = new RelayCommand(AbbruchExecute);

			// Validatefunktion
			ValidProperties = new Dictionary<string, bool>();
			// Seeds ReportID as invalid, so AllPropertiesValid stays false until the ReportID
			// check has passed at least once.
			InitValidateDictonary();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Depends on StartModulID and StartReportTyp already being set, because they decide which
		/// reports are loaded. An exception in any step is logged and the remaining steps are
		/// skipped.
		/// </summary>
		private void OnLoaded()
		{
			try
			{
				EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
				GetListReport(StartModulID, StartReportTyp);
				SetNurAnzeigen();
				SetTitel();
				SetFocus();
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		private void ReportAuswahlOKCommandExecute()
		{
			AALGlobal.SetMouseCursorToWait();
			try
			{
				ResultReport = ReportSelectedItem;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
			// Sent outside the try block, so the dialog closes even if taking the selection
			// throws.
			Messenger.Send(new CloseWIReportAuswahlViewMessage(MessageEnumCloseAction.Close));
		}

		public bool ReportAuswahlOKCommandCanExecute()
		{
			return AllPropertiesValid;
		}

		private void AbbruchExecute()
		{
			// Leaves no selection to hand back, so after closing the caller finds ResultReport
			// null.
			ResultReport = null;
			Messenger.Send(new CloseWIReportAuswahlViewMessage(MessageEnumCloseAction.Close));
		}

		private void InitData()
		{
			ReportID = 0;
		}

		/// <summary>
		/// Alle Reports (Vorlagen) für das Modul laden
		/// </summary>
		/// <param name="pModulID"></param>
		public void GetListReport (int pModulID, int pReportTyp)
		{
			try
			{
				// The result carries the list of reports and an optional preselected report. When
				// that report is null, ReportID keeps its previous value, which is null on first
				// load and fails validation until the user chooses. On an exception ListReports
				// stays unchanged.
				AALStrukAuswahlReport strukAuswahlReport = AORETools.GetListReport(pModulID, pReportTyp);
				ListReports = strukAuswahlReport.ListReport;
				if (strukAuswahlReport.AuswahlReport != null)
				{
					ReportID = strukAuswahlReport.AuswahlReport.AMAREReportID;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		private void SetNurAnzeigen()
		{
			// The two flags are set as an opposite pair for the view.
			NurAnzeigen = false;
			NurAnzeigenInvers = true;
		}

		private void SetTitel()
		{
			Text = AOResource.TXT_Reportauswahl;
		}

		private void SetFocus()
		{
			// Resets the wait cursor; the message asks the view to focus the element named
			// comboBoxEditReport.
			AALGlobal.SetMouseCursorToNull();
			// ComboBoxEdit
			WeakReferenceMessenger.Default.Send(new SetFocusElementUCReportAuswahlViewMessage("comboBoxEditReport"));
		}
		#endregion

		#region Validate
		private bool IsValidateOK()
		{
			bool result = true;
			MErrorElement = string.Empty;
			MErrorText = string.Empty;

			return result;
		}


		private void InitValidateDictonary()
		{
			ValidProperties.Clear();
			// Only ReportID is checked. A newly validated property needs both an entry here and a
			// branch in ValidationDetail.
			ValidProperties.Add(ReportIDPropertyName, false);
		}

		/// <summary>
		/// One false entry is enough to make AllPropertiesValid false; only when all entries are
		/// true does it become true.
		/// </summary>
		private void ValidateProperties()
		{
			foreach (bool propertieValid in ValidProperties.Values)
			{
				if (!propertieValid)
				{
					AllPropertiesValid = false;
					return;
				}
			}
			AllPropertiesValid = true;
		}

		public string ValidationDetail(string name)
		{
			string result = null;
			// For example, ReportID null or 0 returns the required-report message, while ReportID
			// 7 falls through to null, which means valid. Any other property name also gets null.
			if (name == ReportIDPropertyName)
			{
				if (!ReportID.HasValue || ReportID == 0)
					return AOResource.VAL_Report_Muss;
			}
			return result;
		}

		/// <summary>
		/// No object-level error is reported; all messages come per property from the indexer.
		/// </summary>
		public string Error => null;

		public string this[string name]
		{
			get
			{
				string result = null;
				result = ValidationDetail(name);

				// The assignment adds any queried name as a new key, so properties other than
				// ReportID enter the dictionary as valid.
				ValidProperties[name] = (string.IsNullOrEmpty(result)) ? true : false;
				ValidateProperties();

				// Without this call the OK button would keep its old enabled state after the
				// validity changes.
				ReportAuswahlOKCommand.NotifyCanExecuteChanged();

				return result;
			}
		}
		#endregion

		#region IAOCleanup

		/// <summary>
		/// ResultReport is cleared here, so a caller must read it before calling cleanup. InitData
		/// sets ReportID to 0.
		/// </summary>
		public void AOCleanup()
		{
			InitData();
			// Empties the existing list in place without calling the setter, so no change
			// notification is raised for ListReports.
			ListReports.Clear();
			ResultReport = null;

			// Eventhandler vom Messenger De-registrieren
			Messenger.UnregisterAll(this);
			// De-registrieren der OnDeactivated Methode
			OnDeactivated();
		}
		#endregion
	}
}
