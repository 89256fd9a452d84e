using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using static GalneLor.Fibu.AOFIStrukturen;

namespace GalneLor.Fibu
{
	/// <summary>
	/// First page of the chart-of-accounts import: the interface folder and the chart files
	/// (Kpl_*.zip) waiting in its Fibu-to-Lohn subfolder. The files the user selects are the ones
	/// the checks and processing pages work on.
	/// </summary>
	public class UCKontenImportGrunddatenViewModel : WizardSeiteBaseKontenImport
	{
		public UCKontenImportGrunddatenViewModel()
			: base()
		{
			LoadedCommand = new RelayCommand(OnLoaded);
			CanNext = false;
			ListKontenplanImportDateinMultiSelected.CollectionChanged += OnSelektionChanged;
		}

		/// <summary>
		///  Die referenz zum Parent ViewModel
		/// </summary>
		public WIKontenImportierenViewModel ParentViewModel { get; set; }

		public RelayCommand LoadedCommand { get; private set; }

		public const string ZielVerzeichnisPropertyName = "ZielVerzeichnis";
		private string _zielVerzeichnis = string.Empty;
		/// <summary>
		/// The interface folder; a change reads its chart files again. Finishing the wizard stores it
		/// in the client settings.
		/// </summary>
		public string ZielVerzeichnis
		{
			get { return _zielVerzeichnis; }
			set
			{
				if (_zielVerzeichnis == value)
					return;

				_zielVerzeichnis = value;
				OnPropertyChanged(ZielVerzeichnisPropertyName);
				if (!MErstesMalLaden)
				{
					KontenplanDateienLesen();
				}
			}
		}

		public const string ListKontenplanImportDateinPropertyName = "ListKontenplanImportDatein";
		private ObservableCollection<AFIStrukKontenImportDateien> _listKontenplanImportDatein = new ObservableCollection<AFIStrukKontenImportDateien>();
		public ObservableCollection<AFIStrukKontenImportDateien> ListKontenplanImportDatein
		{
			get { return _listKontenplanImportDatein; }
			set
			{
				if (_listKontenplanImportDatein == value)
					return;

				_listKontenplanImportDatein = value;
				OnPropertyChanged(ListKontenplanImportDateinPropertyName);
			}
		}

		/// <summary>The files selected in the list (the view keeps it in step with its selection).</summary>
		public ObservableCollection<AFIStrukKontenImportDateien> ListKontenplanImportDateinMultiSelected { get; } = new ObservableCollection<AFIStrukKontenImportDateien>();

		public void OnLoaded()
		{
			try
			{
				Header = AOResource.TXT_Header_GalneLor_Fibu_Kontenplan_Import;
				Description = AOResource.TXT_Description_GalneLor_Fibu_Kontenplan_Import;
				ShowBack = false;
				ShowFinish = false;

				if (MErstesMalLaden)
				{
					if (AALGlobal.GLBenutzerMandantKonfigurationen != null && AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen != null
						&& AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle != null)
					{
						ZielVerzeichnis = AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis ?? string.Empty;
					}
					MErstesMalLaden = false;
					KontenplanDateienLesen();
				}

				AALGlobal.SetMouseCursorToNull();
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
			}
		}

		/// <summary>
		/// Lists every Kpl_*.zip of the Fibu-to-Lohn subfolder with the period and account count of
		/// its chart; a file whose chart cannot be read stays in the list with its error and cannot
		/// be imported.
		/// </summary>
		public void KontenplanDateienLesen()
		{
			try
			{
				AALGlobal.SetMouseCursorToWait();
				ListKontenplanImportDateinMultiSelected.Clear();
				ListKontenplanImportDatein.Clear();

				string verzeichnis = Path.Combine(ZielVerzeichnis ?? string.Empty, AALGlobal.GLFibuSchnittstelleUnterVerzeichnisFibuToLohn);
				if (string.IsNullOrEmpty(ZielVerzeichnis) || !AALGlobal.PathExist(verzeichnis))
					return;

				foreach (string datei in Directory.GetFiles(verzeichnis, "Kpl_*.zip*", SearchOption.TopDirectoryOnly).OrderBy(o => o))
				{
					AFIStrukKontenImportDateien importDatei = new AFIStrukKontenImportDateien();
					importDatei.VerzeichnisUndDateiName = datei;

					GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document document = AOFITools.GetKontenplanFromFibu(datei);
					if (document != null && document.Header != null)
					{
						importDatei.XMLDocument = document;
						importDatei.PeriodenStart = document.Header.PeriodeVon;
						importDatei.PeriodenEnde = document.Header.PeriodeBis;
						importDatei.PeriodenBezeichnung = document.Header.PeriodeBezeichnung;
						importDatei.ErstellDatum = document.Header.ErstellDatum;
						importDatei.AnzahlKonten = document.Kontenplan != null ? document.Kontenplan.Count : 0;
					}
					else
					{
						importDatei.StrukError.Error = true;
						importDatei.StrukError.Message = AOResource.TXT_Validierung_Import_Kontenplan_nicht_moeglich;
					}

					ListKontenplanImportDatein.Add(importDatei);
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>Next needs at least one selected file and no unreadable one among them.</summary>
		private void OnSelektionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			foreach (AFIStrukKontenImportDateien datei in ListKontenplanImportDatein)
			{
				datei.Selektion = ListKontenplanImportDateinMultiSelected.Contains(datei);
			}
			CanNext = ListKontenplanImportDateinMultiSelected.Count > 0 && !ListKontenplanImportDateinMultiSelected.Any(a => a.StrukError.Error == true);
		}
	}
}
