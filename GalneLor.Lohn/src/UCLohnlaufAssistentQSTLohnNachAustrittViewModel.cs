/*
 * Shows, as one wizard page, the selected employees with AMAMIQSTPlichtig set whose QST parameters
 * for the chosen period have AMAMQSTAbrechnungsverfahren and AMAMQSTSatzErmittlungsTyp both equal
 * to 1. Each listed employee gets two opposite flags, BerechnungMitEinbezugVorjahr and
 * BerechnungOhneEinbezugVorjahr. AlleQSTMitarbeiterNachAustrittLesen takes the employees from the
 * parent wizard's selection and grundlagen pages, loads the QST data per employee and publishes a
 * sorted list. The two edit handlers keep the flags of the current row opposite and mark the
 * change on the parent's grundlagen page. ParentViewModel must be assigned before reading, or the
 * list stays empty.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
	#region Constructor
	/// <summary>
	/// Wizard page whose header and description come from resource texts and whose list and current
	/// row are exposed for binding.
	/// </summary>
	public class UCLohnlaufAssistentQSTLohnNachAustrittViewModel : WizardSeiteBase
	{
		/// <summary>
		/// Only the two edit-value commands are created here, each wired to its handler below.
		/// </summary>
		public UCLohnlaufAssistentQSTLohnNachAustrittViewModel()
		{
			EditValueChangedBerechnungMitEinbezugVorjahrCommand = new RelayCommand<EditValueChangedEventArgs>(this.OnEditValueChangedBerechnungMitEinbezugVorjahr);
			EditValueChangedBerechnungOhneEinbezugVorjahrCommand = new RelayCommand<EditValueChangedEventArgs>(this.OnEditValueChangedBerechnungOhneEinbezugVorjahr);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gives access to the other wizard pages, which supply the employee selection, the error
		/// handling choice and the billing period.
		/// </summary>
		public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

		public override string Description
		{
			get { return AOResource.TXT_LohnlaufWizard_Beschreibung_QSTPflichtigPersonNachAustritt; }
		}

		public override string Header
		{
			get { return AOResource.TXT_LohnlaufWizard_Titel_QSTPflichtigPersonNachAustritt; }
		}

		public RelayCommand<CellValueChangedEventArgs> CellValueChangedQSTMitarbeiterNachAustrittCommand { get; private set; }
		public RelayCommand<EditValueChangedEventArgs> EditValueChangedBerechnungMitEinbezugVorjahrCommand { get; private set; }
		public RelayCommand<EditValueChangedEventArgs> EditValueChangedBerechnungOhneEinbezugVorjahrCommand { get; private set; }
		public RelayCommand<System.Windows.RoutedEventArgs> CheckedBerechnungMitEinbezugVorjahrCommand { get; private set; }

		public const string ListQSTMitarbeiterNachAustrittPropertyName = "ListQSTMitarbeiterNachAustritt";
		/// <summary>
		/// Starts as an empty collection, so bindings never see null before the first read.
		/// </summary>
		private ObservableCollection<AALStrukQSTNachAustritt> _listQSTMitarbeiterNachAustritt = new ObservableCollection<AALStrukQSTNachAustritt>();
		public ObservableCollection<AALStrukQSTNachAustritt> ListQSTMitarbeiterNachAustritt
		{
			get { return _listQSTMitarbeiterNachAustritt; }

			set
			{
				if (_listQSTMitarbeiterNachAustritt == value)
					return;

				_listQSTMitarbeiterNachAustritt = value;
				OnPropertyChanged(ListQSTMitarbeiterNachAustrittPropertyName);
			}
		}

		public const string AktuellerQSTMitarbeiterNachAustrittPropertyName = "AktuellerQSTMitarbeiterNachAustritt";
		/// <summary>
		/// Both edit handlers act only on this row and do nothing while it is null.
		/// </summary>
		private AALStrukQSTNachAustritt _aktuellerQSTMitarbeiterNachAustritt;
		public AALStrukQSTNachAustritt AktuellerQSTMitarbeiterNachAustritt
		{
			get { return _aktuellerQSTMitarbeiterNachAustritt; }

			set
			{
				if (_aktuellerQSTMitarbeiterNachAustritt == value)
					return;

				_aktuellerQSTMitarbeiterNachAustritt = value;
				OnPropertyChanged(AktuellerQSTMitarbeiterNachAustrittPropertyName);
			}
		}
		#endregion

		#region Methods Public
		/// <summary>
		/// Empties the existing collection in place, so the instance held by bindings stays the
		/// same.
		/// </summary>
		public void InitQSTMitarbeiterNachAustrittDaten()
		{
			ListQSTMitarbeiterNachAustritt.Clear();
		}

		public void AlleQSTMitarbeiterNachAustrittLesen()
		{
			List<AMAMOLOMitarbeiter> listMANachFehlerpruefung = null;
			List<AMAMOLOMitarbeiter> listMAQSTNachAustritt = null;
			ObservableCollection<AALStrukQSTNachAustritt> listQSTMitarbeiterNachAustrittLocal = new ObservableCollection<AALStrukQSTNachAustritt>();

			AALGlobal.SetMouseCursorToWait();
			try
			{
				// The old collection is emptied, then replaced, so the setter raises
				// PropertyChanged and bindings switch to the new instance.
				ListQSTMitarbeiterNachAustritt.Clear();
				ListQSTMitarbeiterNachAustritt = null;
				ListQSTMitarbeiterNachAustritt = new ObservableCollection<AALStrukQSTNachAustritt>();

				// If any of these pages or the selection is missing, the method ends with the new,
				// empty list.
				if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
				{
					// By default the whole selection is used; otherwise the list returned by the
					// berechnung page's FehlerhaftMitarbeiterAusSelektionsListeEntfernen is used
					// instead.
					if (!ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen)
					{ 
						listMANachFehlerpruefung = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
					}
					else
					{
						listMANachFehlerpruefung = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentBerechnungViewModel.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
					}

					if (listMANachFehlerpruefung != null && listMANachFehlerpruefung.Count > 0)
					{
						// Only employees whose AMAMIQSTPlichtig is true go on to the QST lookup.
						listMAQSTNachAustritt = new List<AMAMOLOMitarbeiter>(listMANachFehlerpruefung.Where(w => w.AMAMIQSTPlichtig == true));

						if (listMAQSTNachAustritt != null)
						{
							// One database context serves the period lookup and every per-employee
							// query, and it is disposed when the block ends.
							using (AOMandantLohnContextCore ctxLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
							{
								AOMandantLohnContextCore.CheckDbConnectionOpen(ctxLohn);

								// The period is looked up by the year and period ID selected on
								// the grundlagen page, in the user's configured language.
								AMAMOLOAbrechnungsPeriode oAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(ctxLohn, new AMAMOLOAbrechnungsPeriode
								{
									AMAKJJahr = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr,
									AMAAPPeriodeID = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID
								}, AALGlobal.GLBenutzerKonfigurationen.Sprache);

								if (oAbrechnungsPeriode != null)
								{
									Boolean fquelleBvMAStammVerwenden = true;
									AMAMOLOMitarbeiterQST oMitarbeiterQST;
									foreach (AMAMOLOMitarbeiter oMANachAustritt in listMAQSTNachAustritt)
									{
										oMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(ctxLohn, oAbrechnungsPeriode, oMANachAustritt.AMAMIMitarbeiterID, fquelleBvMAStammVerwenden);  // Parameter QST - mit Daten aus Mitarbeiterstamm füllen

										// Rows are added only when both values equal 1; every
										// other employee is left out of the page.
										if (oMitarbeiterQST != null && oMitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 && oMitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 1)
										{
											AALStrukQSTNachAustritt oQstMitarbeiterNachAustritt = new AALStrukQSTNachAustritt();
											oQstMitarbeiterNachAustritt.Mitarbeiter = oMANachAustritt;
											// New rows start with calculation including the
											// previous year, so exactly one of the two flags is
											// set.
											oQstMitarbeiterNachAustritt.BerechnungMitEinbezugVorjahr = true;
											oQstMitarbeiterNachAustritt.BerechnungOhneEinbezugVorjahr = false;
											listQSTMitarbeiterNachAustrittLocal.Add(oQstMitarbeiterNachAustritt);
										}
									}

									if (listQSTMitarbeiterNachAustrittLocal != null && listQSTMitarbeiterNachAustrittLocal.Count > 0)
									{
										// The default order is by last name, then first name.
										listQSTMitarbeiterNachAustrittLocal = new ObservableCollection<AALStrukQSTNachAustritt>(listQSTMitarbeiterNachAustrittLocal.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));

										if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
										{
											if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
											{
												// OrderBy keeps equal keys in their existing order,
												// so two employees with the same personnel number
												// stay ordered by name.
												listQSTMitarbeiterNachAustrittLocal = new ObservableCollection<AALStrukQSTNachAustritt>(listQSTMitarbeiterNachAustrittLocal.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
											}
										}
									}

									// Assigning through the property raises PropertyChanged, so
									// the grid shows the new list.
									ListQSTMitarbeiterNachAustritt = listQSTMitarbeiterNachAustrittLocal;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so the page keeps whatever list was
				// published before the failure.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
			}
			finally
			{
				// Runs on success and on error, so the wait cursor never stays on.
				AALGlobal.SetMouseCursorToNull();
			}
		}
		#endregion

		#region Methods Private
		/// <summary>
		/// Sets BerechnungOhneEinbezugVorjahr to the opposite of BerechnungMitEinbezugVorjahr on
		/// the current row, then sets MDataChangedLohnNachAustritt on the grundlagen page; for
		/// example, unchecking the first flag turns the second to true. The event arguments are not
		/// read.
		/// </summary>
		private void OnEditValueChangedBerechnungMitEinbezugVorjahr(EditValueChangedEventArgs pParameter)
		{
			if (this.AktuellerQSTMitarbeiterNachAustritt != null)
			{
				//BerechnungMitEinbezugVorjahr
				if (this.AktuellerQSTMitarbeiterNachAustritt.BerechnungMitEinbezugVorjahr == true)
				{
					this.AktuellerQSTMitarbeiterNachAustritt.BerechnungOhneEinbezugVorjahr = false;
				}
				else
				{
					this.AktuellerQSTMitarbeiterNachAustritt.BerechnungOhneEinbezugVorjahr = true;
				}

				if (this._aktuellerQSTMitarbeiterNachAustritt != null && this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
				{
					this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedLohnNachAustritt = true;
				}
			}
		}

		/// <summary>
		/// Mirrors the handler above with the roles of the two flags swapped: setting
		/// BerechnungOhneEinbezugVorjahr to true clears BerechnungMitEinbezugVorjahr, and clearing
		/// it sets the other to true.
		/// </summary>
		private void OnEditValueChangedBerechnungOhneEinbezugVorjahr(EditValueChangedEventArgs pParameter)
		{
			if (this.AktuellerQSTMitarbeiterNachAustritt != null)
			{
				//BerechnungOhneEinbezugVorjahr
				if (this.AktuellerQSTMitarbeiterNachAustritt.BerechnungOhneEinbezugVorjahr == true)
				{
					this.AktuellerQSTMitarbeiterNachAustritt.BerechnungMitEinbezugVorjahr = false;
				}
				else
				{
					this.AktuellerQSTMitarbeiterNachAustritt.BerechnungMitEinbezugVorjahr = true;
				}

				if (this._aktuellerQSTMitarbeiterNachAustritt != null && this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
				{
					this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedLohnNachAustritt = true;
				}
			}
		}
		#endregion

	}
}
