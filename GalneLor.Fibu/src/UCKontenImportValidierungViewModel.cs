/*
 * Validates the accounting periods of the chart-of-accounts import files selected on the wizard's
 * basic-data page, collects the results as messages in an observable list and decides whether the
 * wizard may move on. InitData clears the messages and blocks Next. ValidierungPerioden then runs
 * staged checks: first duplicate selections. Only if none are found does it load the existing
 * periods from the client database, merge in the file periods and check for overlaps. If there are
 * no overlaps it checks for gaps, and it always reports file periods already in the database.
 * ParentViewModel must be set before validating, otherwise nothing is checked.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using static GalneLor.Fibu.AOFIStrukturen;
using GalneLor.Resources.Resources;

namespace GalneLor.Fibu
{
	public class UCKontenImportValidierungViewModel : WizardSeiteBaseKontenImport
	{
		#region Private Member

		private Dictionary<string, bool> ValidProperties;

		#endregion

		#region ListValidierungsMeldungen

		/// <summary>
		/// The <see cref="ListValidierungsMeldungen" /> property's name.
		/// </summary>
		public const string ListValidierungsMeldungenPropertyName = "ListValidierungsMeldungen";

		/// <summary>
		/// Starts as an empty collection, so Clear in InitData and ValidierungPerioden can run
		/// before any list is assigned.
		/// </summary>
		private ObservableCollection<ValidierungsmeldungKontenImport> _listValidierungsMeldungen = new ObservableCollection<ValidierungsmeldungKontenImport>();

		#endregion

		#region Constructor/Destructor

		public UCKontenImportValidierungViewModel()
			: base()
		{
			// The view invokes OnLoaded through this command when its element is loaded.
			LoadedCommand = new RelayCommand(OnLoaded);

			ValidProperties = new Dictionary<string, bool>();
		}

		#endregion

		#region IViewModel Members

		#region Properties

		/// <summary>
		///  Die referenz zum Parent ViewModel
		/// </summary>
		public WIKontenImportierenViewModel ParentViewModel { get; set; }

		/// <summary>
		/// Gets the LoadedCommand command.
		/// </summary>
		public RelayCommand LoadedCommand { get; private set; }

		/// <summary>
		/// Sets and gets the ListValidierungsMeldungen property.
		/// </summary>
		public ObservableCollection<ValidierungsmeldungKontenImport> ListValidierungsMeldungen
		{
			get
			{
				return _listValidierungsMeldungen;
			}

			set
			{
				// Reference comparison, so assigning the same collection again raises no change
				// notification.
				if (_listValidierungsMeldungen == value)
				{
					return;
				}

				_listValidierungsMeldungen = value;
				OnPropertyChanged(ListValidierungsMeldungenPropertyName);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Will be called, when the Loaded-Event of the associated UI-Element raises
		/// </summary>
		public void OnLoaded()
		{
			try
			{
				Header = AOResource.TXT_Header_GalneLor_Fibu_Kontenplan_Import_Validierung;
				Description = AOResource.TXT_Description_GalneLor_Fibu_Kontenplan_Import_Validierung;
				ShowNext = true;
				ShowFinish = false;

				// Resets the cursor that ValidierungPerioden sets to wait.
				AALGlobal.SetMouseCursorToNull();
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so a failure only leaves header or buttons
				// partly set.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				return;
			}
		}

		public void InitData()
		{
			try
			{
				ListValidierungsMeldungen.Clear();
				// Next stays blocked until ValidierungPerioden succeeds and sets CanNext again.
				CanNext = false;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				return;
			}
		}

		public void ValidierungPerioden()
		{
			ValidierungsmeldungKontenImport iItems = new ValidierungsmeldungKontenImport();
			AALValidierungsMeldung iMeldung = null;


			try
			{
				// The wait cursor is always reset in the finally block, even after a logged
				// exception.
				AALGlobal.SetMouseCursorToWait();
				ListValidierungsMeldungen.Clear();


				List<AFIStrukKontenImportDateien> iliste = new List<AFIStrukKontenImportDateien>();
				if(ParentViewModel != null
						&& ParentViewModel.MKontenImportGrunddatenViewModel != null
						&& ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected != null
						&& ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected.Count > 0)
				{
					// Copies the parent's selection. When there is no parent or no selection, the
					// list stays empty, no check runs and CanNext keeps its previous value.
					iliste = new List<AFIStrukKontenImportDateien>(ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected);
				}


				if (iliste != null && iliste.Count > 0)
				{
					///Preüfung auf mehrfach selektierte Buchhaltungsperioden
					foreach (AFIStrukKontenImportDateien _item in iliste)
					{
						// Counts selections with the same start and end; for example, files A, A
						// and B give A a count of 2. This pairwise scan is quadratic in the number
						// of files.
						if (iliste.Where(w => w.PeriodenStart == _item.PeriodenStart && w.PeriodenEnde == _item.PeriodenEnde).Count() > 1)
						{
							iItems = new ValidierungsmeldungKontenImport();
							iMeldung = new AALValidierungsMeldung(100, 3, string.Format("Die Buchführungs-Periode {0} wurde mehrmals selektiert{1}",
											_item.PeriodenBezeichnung,
											"."),
										false,
										"",
										"",
										false,
										null);

							iItems.Meldung = iMeldung;
							iItems.PeriodenText = _item.PeriodenBezeichnung;

							// Each duplicated period is reported once, because the second and
							// later hits with the same label are skipped.
							if(ListValidierungsMeldungen.Where(w => w.PeriodenText == _item.PeriodenBezeichnung).FirstOrDefault() == null)
							{
								ListValidierungsMeldungen.Add(iItems);
							}

							iItems = null;
							iMeldung = null;
						}
					}

					///Prüfung ob Lücken zwischen den Perioden bestehen
					if (ListValidierungsMeldungen == null || ListValidierungsMeldungen.Count == 0)
					{
						List<AMAMOFIPeriode> iListPeriode = new List<AMAMOFIPeriode>();
						// The database is only opened when no duplicate selection was found, since
						// the checks below need each period exactly once.
						using (AOMandantLohnContextCore dbctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
						{
							AOMandantLohnContextCore.CheckDbConnectionOpen(dbctx);


							///Lese alle bestehenden Perioden
							List<AMAMOFIPeriode> iList = new List<AMAMOFIPeriode>(AMADBFIPeriode.SelectAll(dbctx));
							if (iList != null && iList.Count > 0)
							{
								iListPeriode = new List<AMAMOFIPeriode>(iList);
							}


							///Die Perioden aus der Dateien 
							foreach (AFIStrukKontenImportDateien _item in iliste)
							{
								AMAMOFIPeriode _newPeriode = new AMAMOFIPeriode();

								_newPeriode.AMAPEBezeichnung = _item.PeriodenBezeichnung;
								_newPeriode.AMAPEDatumVon = _item.PeriodenStart;
								_newPeriode.AMAPEDatumBis = _item.PeriodenEnde;
								// A file period matching an existing period by start and end is
								// not added again, so it is not compared against itself for
								// overlap.
								if(iListPeriode.Where(w => w.AMAPEDatumVon == _newPeriode.AMAPEDatumVon && w.AMAPEDatumBis == _newPeriode.AMAPEDatumBis).FirstOrDefault() == null)
								{
									iListPeriode.Add(_newPeriode);
								}

								_newPeriode = null;
							}

							///Überprüfung ob sich die Perioden überlappen
							if (iListPeriode != null && iListPeriode.Count > 1)
							{
								// Sorting by start, then by end, makes neighbours in the list
								// consecutive in time, which the gap check relies on.
								iListPeriode = new List<AMAMOFIPeriode>(iListPeriode.OrderBy(o => o.AMAPEDatumVon).ThenBy(o => o.AMAPEDatumBis));

								for (int i = 0; i < iListPeriode.Count - 1; i++)
								{
									for (int j = i + 1; j < iListPeriode.Count; j++)
									{
										// Every pair i<j is compared, so a period overlapping two
										// others produces two messages, each labelled with the
										// earlier one.
										if (IsZeitspanneUeberlappent(iListPeriode[i], iListPeriode[j]))
										{
											iItems = new ValidierungsmeldungKontenImport();
											iMeldung = new AALValidierungsMeldung(110, 3, string.Format("Die Buchführungs-Periode {0} überschneidet sich mit der Periode {1}.",
														iListPeriode[i].AMAPEBezeichnung,
														iListPeriode[j].AMAPEBezeichnung),
													false,
													"",
													"",
													false,
													null);

											iItems.Meldung = iMeldung;
											iItems.PeriodenText = iListPeriode[i].AMAPEBezeichnung;
											ListValidierungsMeldungen.Add(iItems);

											iMeldung = null;
											iItems = null;
										}
									}
								}

								///Überprüfung ob Lücken bestehen
								if (ListValidierungsMeldungen == null || ListValidierungsMeldungen.Count == 0)
								{
									for (int i = 0; i < iListPeriode.Count - 1; i++)
									{
										// The next period must start exactly one day after the
										// previous end. A missing end becomes DateTime.MinValue,
										// and a time-of-day part makes the exact comparison fail,
										// so both count as a gap. For example, with A ending on
										// day 31 and B starting on day 31, no overlap is found,
										// but day 32 is not day 31, so a gap is reported.
										if ((iListPeriode[i].AMAPEDatumBis ?? DateTime.MinValue).AddDays(1) != iListPeriode[i + 1].AMAPEDatumVon)
										{
											iItems = new ValidierungsmeldungKontenImport();
											iMeldung = new AALValidierungsMeldung(120, 3, string.Format("Zwichen den Buchführungs-Periode {0} und {1} hat es eine zeitliche Lücke. Die Perioden müssen fortlaufend sein und dürfen keine zeitlichen Lücken aufweisen.",
														iListPeriode[i].AMAPEBezeichnung,
														iListPeriode[i + 1].AMAPEBezeichnung),
													false,
													"",
													"",
													false,
													null);

											iItems.Meldung = iMeldung;
											iItems.PeriodenText = iListPeriode[i].AMAPEBezeichnung;
											ListValidierungsMeldungen.Add(iItems);

											iMeldung = null;
											iItems = null;
										}
									}
								}
							}


							///Überprüfung ob die Buchführungsperioden aus der Datei bereits in der Datenbank vorhanden sind
							if (iList != null && iList.Count > 0)
							{
								foreach (AFIStrukKontenImportDateien _item in iliste)
								{
									// Compares against the unmerged database list only. A match
									// yields a message with second argument 1 rather than 3, which
									// does not block Next.
									AMAMOFIPeriode iItem = iList.Where(w => w.AMAPEDatumVon == _item.PeriodenStart && w.AMAPEDatumBis == _item.PeriodenEnde).FirstOrDefault();
									if(iItem != null)
									{
										iItems = new ValidierungsmeldungKontenImport();
										iMeldung = new AALValidierungsMeldung(130, 1, string.Format("Die Buchführungs-Periode {0} ist bereits vorhanden. Bereits bestehende Einträge im Kontenplan werden überschrieben."
													, iItem.AMAPEBezeichnung),
												false,
												"",
												"",
												false,
												null);

										iItems.Meldung = iMeldung;
										iItems.PeriodenText = iItem.AMAPEBezeichnung;
										ListValidierungsMeldungen.Add(iItems);
										iMeldung = null;
										iItems = null;
									}
								}
							}
						}
					}

					///Falls Validierungs Meldungen mit einem Fehlerlevel gleich 3 vorhanden Sind, der Import darf nicht gestartet werden
					if (ListValidierungsMeldungen.Count > 0)
					{
						// Only messages whose FehlerLevel.FehlerTyp is 3 block the import; the
						// duplicate, overlap and gap messages are created with 3 as the second
						// constructor argument.
						if (ListValidierungsMeldungen.Where(w => w.Meldung.FehlerLevel.FehlerTyp == 3).Count() > 0)
						{
							CanNext = false;
						}
						else
						{
							CanNext = true;
						}
					}
					else
					{
						CanNext = true;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				return;
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
		}

		/// <summary>
		/// Überprüft ob sich die zwei Perioden überlappen
		/// </summary>
		/// <param name="pPeriodeA"></param>
		/// <param name="pPeriodeB"></param>
		/// <returns></returns>
		private bool IsZeitspanneUeberlappent(AMAMOFIPeriode pPeriodeA, AMAMOFIPeriode pPeriodeB)
		{
			bool iret = false;

			try
			{
				if (pPeriodeA != null && pPeriodeB != null)
				{
					// Strict comparisons mean that periods which merely touch, where one ends at
					// the instant the other starts, do not overlap. A null date makes the lifted
					// comparison false, so no overlap is reported.
					if (pPeriodeA.AMAPEDatumVon < pPeriodeB.AMAPEDatumBis && pPeriodeB.AMAPEDatumVon < pPeriodeA.AMAPEDatumBis)
					{
						iret = true;
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				// Any exception counts as "no overlap" after being logged.
				return false;
			}

			return iret;
		}

		#endregion

		#endregion
	}
}
