/*
 * Backs the closing summary page of a wizard that records an employee's QST data. It reads the
 * choices held by the sibling page view models reached through ParentViewModel and turns them into
 * display texts, visibility switches and report flags, each paired with a valid-from date. On
 * load, OnLoaded refreshes the header and calls GetQSTZusammenfassungDaten. For a mutation, that
 * method calls GetQSTZusammenfassungMutationsgrundDaten to compare the MMitarbeiterQSTKopie record
 * with the current page values. Most setters write ParentViewModel.MDataChanged, so
 * ParentViewModel must be set before any value changes. IDataErrorInfo queries fill
 * ValidProperties, which in turn decides CanFinish.
 */
namespace GalneLor.Lohn;

using CommunityToolkit.Mvvm.Input;
using System;
using GalneLor.Model;
using System.ComponentModel;
using System.Windows;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;
using EnumQSTSteuersatzBestimmung = GalneLor.Model.AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur;
using EnumPartnerEinkommen = GalneLor.Model.AMAMOLOMitarbeiter.AMAMOEnumPartnerEinkommen;
using EnumMitarbeiterQSTWohnsitzStatus = GalneLor.Model.AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz;
using EnumQSTGrundEintrittTyp = GalneLor.Model.AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund;
using EnumQSTGrundAustrittTyp = GalneLor.Model.AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund;

/// <summary>
/// viewmodel of the summary page of the employee QST wizard
/// </summary>
public class UCMitarbeiterQSTZusammenfassungViewModel : WizardSeiteBaseMitarbeiterQST, IDataErrorInfo
{
	/// <summary>
	/// Initializes a new instance of the UCMitarbeiterQSTZusammenfassungViewModel class.
	/// </summary>
	public UCMitarbeiterQSTZusammenfassungViewModel()
	{
		// LoadedCommand runs OnLoaded, which rebuilds the whole summary each time it fires. That
		// way values changed on earlier wizard pages show up here.
		LoadedCommand = new RelayCommand(OnLoaded);
		// The dictionary has to exist before InitValidateDictonary runs, because that method
		// clears it and adds to it.
		ValidProperties = new System.Collections.Generic.Dictionary<string, bool>();
		InitValidateDictonary();
		// The summary is the final step, so next is hidden and finish is shown. CanFinish starts
		// true, but the first IDataErrorInfo query recomputes it from ValidProperties.
		ShowNext = false;
		ShowFinish = true;
		CanFinish = true;
	}

	/// <summary>
	/// parent viewmodel
	/// </summary>
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

	/// <summary>
	/// Replaces the base page description with the resource text for the summary step.
	/// </summary>
	public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_Zusammenfassung;

    /// <summary>
    /// command is fired when control is loaded
    /// </summary>
	public RelayCommand LoadedCommand { get; private set; }

	#region private properties

	/// <summary>
	/// Maps each validated property name to whether its last ValidationDetail check returned no
	/// message. InitValidateDictonary seeds eleven names with false. The indexer assigns by key, so
	/// it overwrites those entries and also adds any other property name that is queried, such as
	/// the exit date.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, bool> ValidProperties { get; set; }

	#endregion

	#region Public Data Binding Properties

	/// <summary>
	/// The <see cref="AllPropertiesValid" /> property's name.
	/// </summary>
	public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
	/// <summary>
	/// Starts false and is changed only by ValidateProperties, which runs after every indexer
	/// query.
	/// </summary>
	private bool _allPropertiesValid = false;

	/// <summary>
	/// Sets and gets the AllPropertiesValid property.
	/// Changes to that property's value raise the PropertyChanged event. 
	/// </summary>
	public bool AllPropertiesValid
	{
		get
		{
			return _allPropertiesValid;
		}

		set
		{
			// Every setter in this class uses this equality guard. Assigning the current value
			// therefore raises no PropertyChanged and skips all side effects, such as marking
			// MDataChanged or clearing a date.
			if (_allPropertiesValid == value)
			{
				return;
			}

			_allPropertiesValid = value;
			OnPropertyChanged(AllPropertiesValidPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="NullText" /> property's name.
	/// </summary>
	public const string NullTextPropertyName = "NullText";

	/// <summary>
	/// Initialised from the resource text for a mandatory field; no code in this class assigns it
	/// afterwards.
	/// </summary>
	private string _nullText = AOResource.TXT_Pflichtfeld;

	/// <summary>
	/// Gets or sets the nulltext 'pflichtfeld' of the mandanten controls.
	/// </summary>
	public string NullText
	{
		get
		{
			return _nullText;
		}

		set
		{
			if (_nullText == value)
			{
				return;
			}

			_nullText = value;
			OnPropertyChanged(NullTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityZusammenfassung" /> property's name.
	/// </summary>
	public const string VisibilityZusammenfassungPropertyName = "VisibilityZusammenfassung";

	/// <summary>
	/// All visibility fields start Collapsed. GetQSTZusammenfassungDaten sets them from the tax
	/// rate method and the entry reason on each load. A branch that matches nothing leaves the
	/// previous values in place.
	/// </summary>
	private Visibility _visibilityZusammenfassung = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityZusammenfassung property.
	/// </summary>
	public Visibility VisibilityZusammenfassung
	{
		get
		{
			return _visibilityZusammenfassung;
		}

		set
		{
			if (_visibilityZusammenfassung == value)
			{
				return;
			}

			_visibilityZusammenfassung = value;
			OnPropertyChanged(VisibilityZusammenfassungPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityZusammenfassungAustritt" /> property's name.
	/// </summary>
	public const string VisibilityZusammenfassungAustrittPropertyName = "VisibilityZusammenfassungAustritt";

	/// <summary>
	/// This flag and VisibilityZusammenfassung are switched as a pair. For an exit, or for an entry
	/// while MMehrereQSTAngabenInEinemMonat is true, this Austritt variant is shown instead of the
	/// regular one.
	/// </summary>
	private Visibility _visibilityZusammenfassungAustritt = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityZusammenfassungAustritt property.
	/// </summary>
	public Visibility VisibilityZusammenfassungAustritt
	{
		get
		{
			return _visibilityZusammenfassungAustritt;
		}

		set
		{
			if (_visibilityZusammenfassungAustritt == value)
			{
				return;
			}

			_visibilityZusammenfassungAustritt = value;
			OnPropertyChanged(VisibilityZusammenfassungAustrittPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityQSTCodeFelder" /> property's name.
	/// </summary>
	public const string VisibilityQSTCodeFelderPropertyName = "VisibilityQSTCodeFelder";

	/// <summary>
	/// Visible for the automatic and manual code methods and for the three predefined methods, all
	/// of which show QSTCodeGemaessStammdaten.
	/// </summary>
	private Visibility _visibilityQSTCodeFelder = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityQSTCodeFelder property.
	/// </summary>
	public Visibility VisibilityQSTCodeFelder
	{
		get
		{
			return _visibilityQSTCodeFelder;
		}

		set
		{
			if (_visibilityQSTCodeFelder == value)
			{
				return;
			}

			_visibilityQSTCodeFelder = value;
			OnPropertyChanged(VisibilityQSTCodeFelderPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityQSTCodeUebersteuern" /> property's name.
	/// </summary>
	public const string VisibilityQSTCodeUebersteuernPropertyName = "VisibilityQSTCodeUebersteuern";

	/// <summary>
	/// Visible only for the automatic and manual code methods. The predefined methods show a fixed
	/// code that is not offered for override.
	/// </summary>
	private Visibility _visibilityQSTCodeUebersteuern = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityQSTCodeUebersteuern property.
	/// </summary>
	public Visibility VisibilityQSTCodeUebersteuern
	{
		get
		{
			return _visibilityQSTCodeUebersteuern;
		}

		set
		{
			if (_visibilityQSTCodeUebersteuern == value)
			{
				return;
			}

			_visibilityQSTCodeUebersteuern = value;
			OnPropertyChanged(VisibilityQSTCodeUebersteuernPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityQSTKategorieFelder" /> property's name.
	/// </summary>
	public const string VisibilityQSTKategorieFelderPropertyName = "VisibilityQSTKategorieFelder";

	/// <summary>
	/// Visible only for the open category method, where a category text replaces the code.
	/// </summary>
	private Visibility _visibilityQSTKategorieFelder = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityQSTKategorieFelder property.
	/// </summary>
	public Visibility VisibilityQSTKategorieFelder
	{
		get
		{
			return _visibilityQSTKategorieFelder;
		}

		set
		{
			if (_visibilityQSTKategorieFelder == value)
			{
				return;
			}

			_visibilityQSTKategorieFelder = value;
			OnPropertyChanged(VisibilityQSTKategorieFelderPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityQSTVorgabewertQSTAbzug" /> property's name.
	/// </summary>
	public const string VisibilityQSTVorgabewertQSTAbzugPropertyName = "VisibilityQSTVorgabewertQSTAbzug";

	/// <summary>
	/// Shown for the manual code method and for the open category. Both fill
	/// QSTVorgabewertQSTAbzugText with QSTVorgabeSatz followed by " %".
	/// </summary>
	private Visibility _visibilityQSTVorgabewertQSTAbzug = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityQSTVorgabewertQSTAbzug property.
	/// </summary>
	public Visibility VisibilityQSTVorgabewertQSTAbzug
	{
		get
		{
			return _visibilityQSTVorgabewertQSTAbzug;
		}

		set
		{
			if (_visibilityQSTVorgabewertQSTAbzug == value)
			{
				return;
			}

			_visibilityQSTVorgabewertQSTAbzug = value;
			OnPropertyChanged(VisibilityQSTVorgabewertQSTAbzugPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityMutationsGruende" /> property's name.
	/// </summary>
	public const string VisibilityMutationsGruendePropertyName = "VisibilityMutationsGruende";

	/// <summary>
	/// Visible only when the entry reason is a mutation or a mutation after exit.
	/// </summary>
	private Visibility _visibilityMutationsGruende = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityMutationsGruende property.
	/// </summary>
	public Visibility VisibilityMutationsGruende
	{
		get
		{
			return _visibilityMutationsGruende;
		}

		set
		{
			if (_visibilityMutationsGruende == value)
			{
				return;
			}

			_visibilityMutationsGruende = value;
			OnPropertyChanged(VisibilityMutationsGruendePropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityEintrittsGrund" /> property's name.
	/// </summary>
	public const string VisibilityEintrittsGrundPropertyName = "VisibilityEintrittsGrund";

	/// <summary>
	/// Each entry-reason branch of GetQSTZusammenfassungDaten makes exactly one of the mutation,
	/// entry and exit groups visible and collapses the other two.
	/// </summary>
	private Visibility _visibilityEintrittsGrund = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityEintrittsGrund property.
	/// </summary>
	public Visibility VisibilityEintrittsGrund
	{
		get
		{
			return _visibilityEintrittsGrund;
		}

		set
		{
			if (_visibilityEintrittsGrund == value)
			{
				return;
			}

			_visibilityEintrittsGrund = value;
			OnPropertyChanged(VisibilityEintrittsGrundPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityAustrittsGrund" /> property's name.
	/// </summary>
	public const string VisibilityAustrittsGrundPropertyName = "VisibilityAustrittsGrund";

	private Visibility _visibilityAustrittsGrund = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityAustrittsGrund property.
	/// </summary>
	public Visibility VisibilityAustrittsGrund
	{
		get
		{
			return _visibilityAustrittsGrund;
		}

		set
		{
			if (_visibilityAustrittsGrund == value)
			{
				return;
			}

			_visibilityAustrittsGrund = value;
			OnPropertyChanged(VisibilityAustrittsGrundPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="VisibilityKantonswechselGrund" /> property's name.
	/// </summary>
	public const string VisibilityKantonswechselGrundPropertyName = "VisibilityKantonswechselGrund";

	/// <summary>
	/// Collapsed at the start of each mutation pass. GetQSTZusammenfassungMutationsgrundDaten shows
	/// it only when the canton stored in MMitarbeiterQSTKopie differs from the current QSTKantonCD.
	/// </summary>
	private Visibility _visibilityKantonswechselGrund = Visibility.Collapsed;

	/// <summary>
	/// Sets and gets the VisibilityKantonswechselGrund property.
	/// </summary>
	public Visibility VisibilityKantonswechselGrund
	{
		get
		{
			return _visibilityKantonswechselGrund;
		}

		set
		{
			if (_visibilityKantonswechselGrund == value)
			{
				return;
			}

			_visibilityKantonswechselGrund = value;
			OnPropertyChanged(VisibilityKantonswechselGrundPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTAbrechnungsverfahrenText" /> property's name.
	/// </summary>
	public const string QSTAbrechnungsverfahrenTextPropertyName = "QSTAbrechnungsverfahrenText";

	/// <summary>
	/// Set to the resource text naming the chosen tax rate method; stays as it was when no method
	/// is selected.
	/// </summary>
	private string _qstAbrechnungsverfahrenText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTAbrechnungsverfahrenText property.
	/// </summary>
	public string QSTAbrechnungsverfahrenText
	{
		get
		{
			return _qstAbrechnungsverfahrenText;
		}

		set
		{
			if (_qstAbrechnungsverfahrenText == value)
			{
				return;
			}

			_qstAbrechnungsverfahrenText = value;
			OnPropertyChanged(QSTAbrechnungsverfahrenTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTCodeGemaessStammdaten" /> property's name.
	/// </summary>
	public const string QSTCodeGemaessStammdatenPropertyName = "QSTCodeGemaessStammdaten";

	/// <summary>
	/// Built by GetQSTZusammenfassungDaten from the tariff group code, the child count and a
	/// confession part, with "?" for each missing piece. The predefined methods set a fixed code
	/// string instead.
	/// </summary>
	private string _qstCodeGemaessStammdaten = string.Empty;

	/// <summary>
	/// Sets and gets the QSTCodeGemaessStammdaten property.
	/// </summary>
	public string QSTCodeGemaessStammdaten
	{
		get
		{
			return _qstCodeGemaessStammdaten;
		}

		set
		{
			if (_qstCodeGemaessStammdaten == value)
			{
				return;
			}

			_qstCodeGemaessStammdaten = value;
			OnPropertyChanged(QSTCodeGemaessStammdatenPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTCodeManuellUebersteuertAktiv" /> property's name.
	/// </summary>
	public const string QSTCodeManuellUebersteuertAktivPropertyName = "QSTCodeManuellUebersteuertAktiv";

	/// <summary>
	/// Nullable so it can be copied straight from AMAMQSTSpeziellQSTCode. The setter treats null
	/// differently from false.
	/// </summary>
	private bool? _qstCodeManuellUebersteuertAktiv = false;

	/// <summary>
	/// Sets and gets the QSTCodeManuellUebersteuertAktiv property.
	/// </summary>
	public bool? QSTCodeManuellUebersteuertAktiv
	{
		get
		{
			return _qstCodeManuellUebersteuertAktiv;
		}

		set
		{
			if (_qstCodeManuellUebersteuertAktiv == value)
			{
				return;
			}

			_qstCodeManuellUebersteuertAktiv = value;
			OnPropertyChanged(QSTCodeManuellUebersteuertAktivPropertyName);
			// Every user-facing value setter marks the parent's data as changed. ParentViewModel
			// therefore has to be assigned before any of these values changes.
			ParentViewModel.MDataChanged = true;
			// Only an explicit false clears the manual code. With null, the lifted comparison
			// yields false, so the code is kept.
			if (_qstCodeManuellUebersteuertAktiv == false)
			{
				QSTCodeManuellUebersteuert = string.Empty;
			}
			// Raised even when the code was not cleared, so that the code field's validation is
			// queried again. ValidationDetail requires a code only while this flag is true, so
			// switching the flag off makes an empty code valid.
			OnPropertyChanged(QSTCodeManuellUebersteuertPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTCodeManuellUebersteuert" /> property's name.
	/// </summary>
	public const string QSTCodeManuellUebersteuertPropertyName = "QSTCodeManuellUebersteuert";

	/// <summary>
	/// Holds the code typed by the user. ValidationDetail requires it while the override flag is
	/// true and checks its third character against the canton's church tax setting.
	/// </summary>
	private string _qstCodeManuellUebersteuert = string.Empty;

	/// <summary>
	/// Sets and gets the QSTCodeManuellUebersteuert property.
	/// </summary>
	public string QSTCodeManuellUebersteuert
	{
		get
		{
			return _qstCodeManuellUebersteuert;
		}

		set
		{
			if (_qstCodeManuellUebersteuert == value)
			{
				return;
			}

			_qstCodeManuellUebersteuert = value;
			OnPropertyChanged(QSTCodeManuellUebersteuertPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTGewaehlteKategorieText" /> property's name.
	/// </summary>
	public const string QSTGewaehlteKategorieTextPropertyName = "QSTGewaehlteKategorieText";

	/// <summary>
	/// Filled from QSTOffeneKategorie of the tax rate page, and only in the open category branch.
	/// </summary>
	private string _qstGewaehlteKategorieText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTGewaehlteKategorieText property.
	/// </summary>
	public string QSTGewaehlteKategorieText
	{
		get
		{
			return _qstGewaehlteKategorieText;
		}

		set
		{
			if (_qstGewaehlteKategorieText == value)
			{
				return;
			}

			_qstGewaehlteKategorieText = value;
			OnPropertyChanged(QSTGewaehlteKategorieTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTVorgabewertQSTAbzugText" /> property's name.
	/// </summary>
	public const string QSTVorgabewertQSTAbzugTextPropertyName = "QSTVorgabewertQSTAbzugText";

	private string _qstVorgabewertQSTAbzugText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTVorgabewertQSTAbzugText property.
	/// </summary>
	public string QSTVorgabewertQSTAbzugText
	{
		get
		{
			return _qstVorgabewertQSTAbzugText;
		}

		set
		{
			if (_qstVorgabewertQSTAbzugText == value)
			{
				return;
			}

			_qstVorgabewertQSTAbzugText = value;
			OnPropertyChanged(QSTVorgabewertQSTAbzugTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTZustaendigeGemeindeText" /> property's name.
	/// </summary>
	public const string QSTZustaendigeGemeindeTextPropertyName = "QSTZustaendigeGemeindeText";

	/// <summary>
	/// Shows either the DisplayText of the selected municipality or the free QSTGemeindeText. The
	/// choice follows whether the municipality picker on the Gemeinde page is visible.
	/// </summary>
	private string _qstZustaendigeGemeindeText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTZustaendigeGemeindeText property.
	/// </summary>
	public string QSTZustaendigeGemeindeText
	{
		get
		{
			return _qstZustaendigeGemeindeText;
		}

		set
		{
			if (_qstZustaendigeGemeindeText == value)
			{
				return;
			}

			_qstZustaendigeGemeindeText = value;
			OnPropertyChanged(QSTZustaendigeGemeindeTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAGroupBoxTextEintrittGrundMelden" /> property's name.
	/// </summary>
	public const string QSTEMAGroupBoxTextEintrittGrundMeldenPropertyName = "QSTEMAGroupBoxTextEintrittGrundMelden";

	/// <summary>
	/// Caption of the entry report box. The entry branch chooses it based on whether the selected
	/// entry reason is EintrittUnternehmen.
	/// </summary>
	private string _qstEMAGroupBoxTextEintrittGrundMelden = string.Empty;

	/// <summary>
	/// Sets and gets the QSTEMAGroupBoxTextEintrittGrundMelden property.
	/// </summary>
	public string QSTEMAGroupBoxTextEintrittGrundMelden
	{
		get
		{
			return _qstEMAGroupBoxTextEintrittGrundMelden;
		}

		set
		{
			if (_qstEMAGroupBoxTextEintrittGrundMelden == value)
			{
				return;
			}

			_qstEMAGroupBoxTextEintrittGrundMelden = value;
			OnPropertyChanged(QSTEMAGroupBoxTextEintrittGrundMeldenPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAEintrittGrundMelden" /> property's name.
	/// </summary>
	public const string QSTEMAEintrittGrundMeldenPropertyName = "QSTEMAEintrittGrundMelden";

	/// <summary>
	/// Moves between null, false and true. In Neu and Kopieren mode, a null value lets
	/// GetQSTZusammenfassungDaten switch it to true, and that runs the default-date logic below.
	/// </summary>
	private bool? _qstEMAEintrittGrundMelden = false;

	/// <summary>
	/// Sets and gets the QSTEMAEintrittGrundMelden property.
	/// </summary>
	public bool? QSTEMAEintrittGrundMelden
	{
		get
		{
			return _qstEMAEintrittGrundMelden;
		}

		set
		{
			if (_qstEMAEintrittGrundMelden == value)
			{
				return;
			}

			_qstEMAEintrittGrundMelden = value;
			OnPropertyChanged(QSTEMAEintrittGrundMeldenPropertyName);
			ParentViewModel.MDataChanged = true;

			// Null and false both mean the entry is not reported. The valid-from date is then
			// cleared, and ValidationDetail no longer requires it.
			if (_qstEMAEintrittGrundMelden == null ||
				_qstEMAEintrittGrundMelden == false)
			{
				QSTEMAEintrittsGrundGueltigAb = null;
			}
			else
			{
				// A default date is derived only when no date is set yet and the whole chain from
				// ParentViewModel down to the selected period and the entry reason exists.
				// Otherwise the date stays as it is.
				if (QSTEMAEintrittsGrundGueltigAb == null &&
					ParentViewModel != null && ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundEintrittTyp != null)
				{
					// For an EintrittUnternehmen reason, the date comes from the employee's entry
					// record. Every other reason takes the start date of the selected accounting
					// period.
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundEintrittTyp.ID == (int)EnumQSTGrundEintrittTyp.EintrittUnternehmen)
					{
						// Mitarbeiter-QST-MeldungenArea-QSTEMAEintrittsGrundGueltigAb

						// wenn es sich bei dem Eintrittsgrund um eine Neuanstellung bei UN_45 handelt, dann muss eine gültig ab Eingabe gemacht werden
						AMAMOLOMitarbeiter m = ParentViewModel.StartMitarbeiter;

						// Looks up the employee's entry and exit record that applies at the period
						// start. A null AMAAPDatumVon is passed on as DateTime's default value.
						AMAMOLOMitarbeiterEinAustritt miae = GalneLor.Utilities.AOLOTools.GetMitarbeiterEinAustritt(null, m, ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
						if (miae != null)
						{
							// The entry date is used only when its year equals
							// AALGlobal.GLLOKalenderJahr. An entry in another year leaves the date
							// empty, and validation then asks for it.
							if (miae.AMAAEDatumEintritt.Value.Year == AALGlobal.GLLOKalenderJahr)
							{
								QSTEMAEintrittsGrundGueltigAb = miae.AMAAEDatumEintritt;
							}
						}
					}
					else
					{
						// wenn keine Neuanstellung bei UN_45 dann wird der erste des Monats gesetzt
						QSTEMAEintrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon.GetValueOrDefault();
					}
				}
			}
			// Raised unconditionally so the date field is validated again, because whether a date
			// is required depends on this flag.
			OnPropertyChanged(QSTEMAEintrittsGrundGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAEintrittsGrundGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAEintrittsGrundGueltigAbPropertyName = "QSTEMAEintrittsGrundGueltigAb";

	/// <summary>
	/// ValidationDetail requires this date only while QSTEMAEintrittGrundMelden is true.
	/// </summary>
	private DateTime? _qstEMAEintrittsGrundGueltigAb = null;


	/// <summary>
	/// Sets and gets the QSTEMAEintrittsGrundGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAEintrittsGrundGueltigAb
	{
		get
		{
			return _qstEMAEintrittsGrundGueltigAb;
		}

		set
		{
			if (_qstEMAEintrittsGrundGueltigAb == value)
			{
				return;
			}

			_qstEMAEintrittsGrundGueltigAb = value;
			OnPropertyChanged(QSTEMAEintrittsGrundGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAEintrittGrundMeldenText" /> property's name.
	/// </summary>
	public const string QSTEMAEintrittGrundMeldenTextPropertyName = "QSTEMAEintrittGrundMeldenText";

	/// <summary>
	/// Holds one of three texts: the label of the selected entry reason, the default canton-change
	/// text, or an extended canton-change text that names the new canton.
	/// </summary>
	private string _qstEMAEintrittGrundMeldenText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTEMAEintrittGrundMeldenText property.
	/// </summary>
	public string QSTEMAEintrittGrundMeldenText
	{
		get
		{
			return _qstEMAEintrittGrundMeldenText;
		}

		set
		{
			if (_qstEMAEintrittGrundMeldenText == value)
			{
				return;
			}

			_qstEMAEintrittGrundMeldenText = value;
			OnPropertyChanged(QSTEMAEintrittGrundMeldenTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAGroupBoxTextAustrittGrundMelden" /> property's name.
	/// </summary>
	public const string QSTEMAGroupBoxTextAustrittGrundMeldenPropertyName = "QSTEMAGroupBoxTextAustrittGrundMelden";

	/// <summary>
	/// Caption of the exit report box, chosen from whether the selected exit reason is
	/// AustrittUnternehmen.
	/// </summary>
	private string _qstEMAGroupBoxTextAustrittGrundMelden = string.Empty;

	/// <summary>
	/// Sets and gets the QSTEMAGroupBoxTextAustrittGrundMelden property.
	/// </summary>
	public string QSTEMAGroupBoxTextAustrittGrundMelden
	{
		get
		{
			return _qstEMAGroupBoxTextAustrittGrundMelden;
		}

		set
		{
			if (_qstEMAGroupBoxTextAustrittGrundMelden == value)
			{
				return;
			}

			_qstEMAGroupBoxTextAustrittGrundMelden = value;
			OnPropertyChanged(QSTEMAGroupBoxTextAustrittGrundMeldenPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAAustrittGrundMelden" /> property's name.
	/// </summary>
	public const string QSTEMAAustrittGrundMeldenPropertyName = "QSTEMAAustrittGrundMelden";

	/// <summary>
	/// Follows the same null, false and true life cycle as the entry flag, with its own exit date.
	/// </summary>
	private bool? _qstEMAAustrittGrundMelden = false;

	/// <summary>
	/// Sets and gets the QSTEMAAustrittGrundMelden property.
	/// </summary>
	public bool? QSTEMAAustrittGrundMelden
	{
		get
		{
			return _qstEMAAustrittGrundMelden;
		}

		set
		{
			if (_qstEMAAustrittGrundMelden == value)
			{
				return;
			}

			_qstEMAAustrittGrundMelden = value;
			OnPropertyChanged(QSTEMAAustrittGrundMeldenPropertyName);
			ParentViewModel.MDataChanged = true;

			// Same rule as on the entry side: when the exit is not reported, its date is dropped.
			if (_qstEMAAustrittGrundMelden == null ||
				_qstEMAAustrittGrundMelden == false)
			{
				QSTEMAAustrittsGrundGueltigAb = null;
			}
			else
			{
				// Mirrors the entry derivation, keyed on QSTSelectedGrundAustrittTyp instead of
				// the entry reason.
				if (QSTEMAAustrittsGrundGueltigAb == null &&
					ParentViewModel != null && ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null &&
					ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundAustrittTyp != null)
				{
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundAustrittTyp.ID == (int)EnumQSTGrundAustrittTyp.AustrittUnternehmen)
					{
						// Mitarbeiter-QST-MeldungenArea-QSTEMAAustrittsGrundGueltigAb
						AMAMOLOMitarbeiter m = ParentViewModel.StartMitarbeiter;
						
						// wenn es sich bei dem Austrittsgrund um eine Kündigung bei UN_45 handelt, dann muss eine gültig ab Eingabe gemacht werden
						AMAMOLOMitarbeiterEinAustritt miae = GalneLor.Utilities.AOLOTools.GetMitarbeiterEinAustritt(null, m, ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
						if (miae != null)
						{
							// The exit date of the record may be empty, and in that case no
							// default is set.
							if (miae.AMAAEDatumAustritt.HasValue == true)
							{
								// The exit date is taken only when its year equals
								// AALGlobal.GLLOKalenderJahr.
								if(miae.AMAAEDatumAustritt.Value.Year == AALGlobal.GLLOKalenderJahr)
								{
									QSTEMAAustrittsGrundGueltigAb = miae.AMAAEDatumAustritt;
								}
							}
						}
					}
					else
					{
						// wenn keine Kündigung bei UN_45 dann wird der erste des Monats gesetzt
						QSTEMAAustrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon.GetValueOrDefault();
					}
				}
			}
			// Re-raising the date makes its validation run again after the flag change.
			OnPropertyChanged(QSTEMAAustrittsGrundGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAAustrittsGrundGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAAustrittsGrundGueltigAbPropertyName = "QSTEMAAustrittsGrundGueltigAb";

	/// <summary>
	/// Not among the seeded ValidProperties names. The indexer adds it to the dictionary the first
	/// time it is queried.
	/// </summary>
	private DateTime? _qstEMAAustrittsGrundGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAAustrittsGrundGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAAustrittsGrundGueltigAb
	{
		get
		{
			return _qstEMAAustrittsGrundGueltigAb;
		}

		set
		{
			if (_qstEMAAustrittsGrundGueltigAb == value)
			{
				return;
			}

			_qstEMAAustrittsGrundGueltigAb = value;
			OnPropertyChanged(QSTEMAAustrittsGrundGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAAustrittGrundMeldenText" /> property's name.
	/// </summary>
	public const string QSTEMAAustrittGrundMeldenTextPropertyName = "QSTEMAAustrittGrundMeldenText";

	/// <summary>
	/// Either the label of the selected exit reason or one of the canton-change texts.
	/// </summary>
	private string _qstEMAAustrittGrundMeldenText = string.Empty;

	/// <summary>
	/// Sets and gets the QSTEMAAustrittGrundMeldenText property.
	/// </summary>
	public string QSTEMAAustrittGrundMeldenText
	{
		get
		{
			return _qstEMAAustrittGrundMeldenText;
		}

		set
		{
			if (_qstEMAAustrittGrundMeldenText == value)
			{
				return;
			}

			_qstEMAAustrittGrundMeldenText = value;
			OnPropertyChanged(QSTEMAAustrittGrundMeldenTextPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutZivilstandMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutZivilstandMeldenPropertyName = "QSTEMAMutZivilstandMelden";

	/// <summary>
	/// Starts null. Becomes true when GetQSTZusammenfassungMutationsgrundDaten finds that the
	/// Zivilstand on the detail page differs from the one stored in MMitarbeiterQSTKopie.
	/// </summary>
	private bool? _qstEMAMutZivilstandMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutZivilstandMelden property.
	/// </summary>
	public bool? QSTEMAMutZivilstandMelden
	{
		get
		{
			return _qstEMAMutZivilstandMelden;
		}

		set
		{
			if (_qstEMAMutZivilstandMelden == value)
			{
				return;
			}

			_qstEMAMutZivilstandMelden = value;
			OnPropertyChanged(QSTEMAMutZivilstandMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			// Turning the report off clears its date, and the notification below refreshes the
			// date's validation message in either case.
			if (_qstEMAMutZivilstandMelden == null ||
				_qstEMAMutZivilstandMelden == false)
			{
				QSTEMAMutZivilstandGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutZivilstandGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutZivilstandGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutZivilstandGueltigAbPropertyName = "QSTEMAMutZivilstandGueltigAb";

	/// <summary>
	/// Set to the start of the selected period when the change is detected. ValidationDetail
	/// requires it while the flag is true.
	/// </summary>
	private DateTime? _qstEMAMutZivilstandGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutZivilstandGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutZivilstandGueltigAb
	{
		get
		{
			return _qstEMAMutZivilstandGueltigAb;
		}

		set
		{
			if (_qstEMAMutZivilstandGueltigAb == value)
			{
				return;
			}

			_qstEMAMutZivilstandGueltigAb = value;
			OnPropertyChanged(QSTEMAMutZivilstandGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutArbeitPartnerMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutArbeitPartnerMeldenPropertyName = "QSTEMAMutArbeitPartnerMelden";

	/// <summary>
	/// Set when the partner's income data differ and the current work country is not the code "IT".
	/// In that case QSTEMAMutArbeitPartnerITMelden is used instead, so a single pass of
	/// GetQSTZusammenfassungMutationsgrundDaten sets at most one of the two.
	/// </summary>
	private bool? _qstEMAMutArbeitPartnerMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutArbeitPartnerMelden property.
	/// </summary>
	public bool? QSTEMAMutArbeitPartnerMelden
	{
		get
		{
			return _qstEMAMutArbeitPartnerMelden;
		}

		set
		{
			if (_qstEMAMutArbeitPartnerMelden == value)
			{
				return;
			}

			_qstEMAMutArbeitPartnerMelden = value;
			OnPropertyChanged(QSTEMAMutArbeitPartnerMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			// As with every report flag here, null and false both clear the paired date.
			if (_qstEMAMutArbeitPartnerMelden == null ||
				_qstEMAMutArbeitPartnerMelden == false)
			{
				QSTEMAMutArbeitPartnerGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutArbeitPartnerGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutArbeitPartnerGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutArbeitPartnerGueltigAbPropertyName = "QSTEMAMutArbeitPartnerGueltigAb";

	/// <summary>
	/// Receives the period start when the partner change is reported through this flag rather than
	/// the IT variant.
	/// </summary>
	private DateTime? _qstEMAMutArbeitPartnerGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutArbeitPartnerGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutArbeitPartnerGueltigAb
	{
		get
		{
			return _qstEMAMutArbeitPartnerGueltigAb;
		}

		set
		{
			if (_qstEMAMutArbeitPartnerGueltigAb == value)
			{
				return;
			}

			_qstEMAMutArbeitPartnerGueltigAb = value;
			OnPropertyChanged(QSTEMAMutArbeitPartnerGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutNebenerwerbMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutNebenerwerbMeldenPropertyName = "QSTEMAMutNebenerwerbMelden";

	/// <summary>
	/// Set when the employment type selected on the detail page differs from AMAMQSTBeschaeftigung
	/// in MMitarbeiterQSTKopie.
	/// </summary>
	private bool? _qstEMAMutNebenerwerbMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutNebenerwerbMelden property.
	/// </summary>
	public bool? QSTEMAMutNebenerwerbMelden
	{
		get
		{
			return _qstEMAMutNebenerwerbMelden;
		}

		set
		{
			if (_qstEMAMutNebenerwerbMelden == value)
			{
				return;
			}

			_qstEMAMutNebenerwerbMelden = value;
			OnPropertyChanged(QSTEMAMutNebenerwerbMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutNebenerwerbMelden == null ||
				_qstEMAMutNebenerwerbMelden == false)
			{
				QSTEMAMutNebenerwerbGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutNebenerwerbGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutNebenerwerbGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutNebenerwerbGueltigAbPropertyName = "QSTEMAMutNebenerwerbGueltigAb";

	/// <summary>
	/// Set together with its flag to the start of the selected period, or left empty when no period
	/// is selected.
	/// </summary>
	private DateTime? _qstEMAMutNebenerwerbGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutNebenerwerbGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutNebenerwerbGueltigAb
	{
		get
		{
			return _qstEMAMutNebenerwerbGueltigAb;
		}

		set
		{
			if (_qstEMAMutNebenerwerbGueltigAb == value)
			{
				return;
			}

			_qstEMAMutNebenerwerbGueltigAb = value;
			OnPropertyChanged(QSTEMAMutNebenerwerbGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}
	
	/// <summary>
	/// The <see cref="QSTEMAMutArbeitPartnerITMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutArbeitPartnerITMeldenPropertyName = "QSTEMAMutArbeitPartnerITMelden";

	/// <summary>
	/// The counterpart of QSTEMAMutArbeitPartnerMelden, used when the partner's selected work
	/// country has the code "IT".
	/// </summary>
	private bool? _qstEMAMutArbeitPartnerITMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutArbeitPartnerITMelden property.
	/// </summary>
	public bool? QSTEMAMutArbeitPartnerITMelden
	{
		get
		{
			return _qstEMAMutArbeitPartnerITMelden;
		}

		set
		{
			if (_qstEMAMutArbeitPartnerITMelden == value)
			{
				return;
			}

			_qstEMAMutArbeitPartnerITMelden = value;
			OnPropertyChanged(QSTEMAMutArbeitPartnerITMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutArbeitPartnerITMelden == null ||
				_qstEMAMutArbeitPartnerITMelden == false)
			{
				QSTEMAMutArbeitPartnerITGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutArbeitPartnerITGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutArbeitPartnerITGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutArbeitPartnerITGueltigAbPropertyName = "QSTEMAMutArbeitPartnerITGueltigAb";

	/// <summary>
	/// Required by ValidationDetail only while QSTEMAMutArbeitPartnerITMelden is true.
	/// </summary>
	private DateTime? _qstEMAMutArbeitPartnerITGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutArbeitPartnerITGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutArbeitPartnerITGueltigAb
	{
		get
		{
			return _qstEMAMutArbeitPartnerITGueltigAb;
		}

		set
		{
			if (_qstEMAMutArbeitPartnerITGueltigAb == value)
			{
				return;
			}

			_qstEMAMutArbeitPartnerITGueltigAb = value;
			OnPropertyChanged(QSTEMAMutArbeitPartnerITGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutWohnadresseMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutWohnadresseMeldenPropertyName = "QSTEMAMutWohnadresseMelden";

	/// <summary>
	/// Set when the residence status differs, or when, under an unchanged status, the address
	/// fields that status uses differ.
	/// </summary>
	private bool? _qstEMAMutWohnadresseMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutWohnadresseMelden property.
	/// </summary>
	public bool? QSTEMAMutWohnadresseMelden
	{
		get
		{
			return _qstEMAMutWohnadresseMelden;
		}

		set
		{
			if (_qstEMAMutWohnadresseMelden == value)
			{
				return;
			}

			_qstEMAMutWohnadresseMelden = value;
			OnPropertyChanged(QSTEMAMutWohnadresseMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutWohnadresseMelden == null ||
				_qstEMAMutWohnadresseMelden == false)
			{
				QSTEMAMutWohnadresseGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutWohnadresseGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutWohnadresseGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutWohnadresseGueltigAbPropertyName = "QSTEMAMutWohnadresseGueltigAb";

	/// <summary>
	/// Filled with the period start when an address change is detected.
	/// </summary>
	private DateTime? _qstEMAMutWohnadresseGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutWohnadresseGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutWohnadresseGueltigAb
	{
		get
		{
			return _qstEMAMutWohnadresseGueltigAb;
		}

		set
		{
			if (_qstEMAMutWohnadresseGueltigAb == value)
			{
				return;
			}

			_qstEMAMutWohnadresseGueltigAb = value;
			OnPropertyChanged(QSTEMAMutWohnadresseGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutKinderabzugMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutKinderabzugMeldenPropertyName = "QSTEMAMutKinderabzugMelden";

	/// <summary>
	/// Set when the number of children entitled to a deduction differs between the stored record
	/// and the current children page.
	/// </summary>
	private bool? _qstEMAMutKinderabzugMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutKinderabzugMelden property.
	/// </summary>
	public bool? QSTEMAMutKinderabzugMelden
	{
		get
		{
			return _qstEMAMutKinderabzugMelden;
		}

		set
		{
			if (_qstEMAMutKinderabzugMelden == value)
			{
				return;
			}

			_qstEMAMutKinderabzugMelden = value;
			OnPropertyChanged(QSTEMAMutKinderabzugMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutKinderabzugMelden == null ||
				_qstEMAMutKinderabzugMelden == false)
			{
				QSTEMAMutKinderabzugGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutKinderabzugGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutKinderabzugGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutKinderabzugGueltigAbPropertyName = "QSTEMAMutKinderabzugGueltigAb";

	/// <summary>
	/// Required only while the child-deduction report is on.
	/// </summary>
	private DateTime? _qstEMAMutKinderabzugGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutKinderabzugGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutKinderabzugGueltigAb
	{
		get
		{
			return _qstEMAMutKinderabzugGueltigAb;
		}

		set
		{
			if (_qstEMAMutKinderabzugGueltigAb == value)
			{
				return;
			}

			_qstEMAMutKinderabzugGueltigAb = value;
			OnPropertyChanged(QSTEMAMutKinderabzugGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutKirchensteuerMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutKirchensteuerMeldenPropertyName = "QSTEMAMutKirchensteuerMelden";

	/// <summary>
	/// Set when the confession selected on the detail page differs from AMAMQSTKonfession; the
	/// change is reported as a church tax change.
	/// </summary>
	private bool? _qstEMAMutKirchensteuerMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutKirchensteuerMelden property.
	/// </summary>
	public bool? QSTEMAMutKirchensteuerMelden
	{
		get
		{
			return _qstEMAMutKirchensteuerMelden;
		}

		set
		{
			if (_qstEMAMutKirchensteuerMelden == value)
			{
				return;
			}

			_qstEMAMutKirchensteuerMelden = value;
			OnPropertyChanged(QSTEMAMutKirchensteuerMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutKirchensteuerMelden == null ||
				_qstEMAMutKirchensteuerMelden == false)
			{
				QSTEMAMutKirchensteuerGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutKirchensteuerGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutKirchensteuerGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutKirchensteuerGueltigAbPropertyName = "QSTEMAMutKirchensteuerGueltigAb";

	/// <summary>
	/// Receives the period start together with the church tax flag.
	/// </summary>
	private DateTime? _qstEMAMutKirchensteuerGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutKirchensteuerGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutKirchensteuerGueltigAb
	{
		get
		{
			return _qstEMAMutKirchensteuerGueltigAb;
		}

		set
		{
			if (_qstEMAMutKirchensteuerGueltigAb == value)
			{
				return;
			}

			_qstEMAMutKirchensteuerGueltigAb = value;
			OnPropertyChanged(QSTEMAMutKirchensteuerGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutBeschaeftigungsgradMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutBeschaeftigungsgradMeldenPropertyName = "QSTEMAMutBeschaeftigungsgradMelden";

	/// <summary>
	/// Set when BeschaeftigungsGrad on the detail page differs from AMAMQBeschaeftigungsGrad in
	/// MMitarbeiterQSTKopie.
	/// </summary>
	private bool? _qstEMAMutBeschaeftigungsgradMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutBeschaeftigungsgradMelden property.
	/// </summary>
	public bool? QSTEMAMutBeschaeftigungsgradMelden
	{
		get
		{
			return _qstEMAMutBeschaeftigungsgradMelden;
		}

		set
		{
			if (_qstEMAMutBeschaeftigungsgradMelden == value)
			{
				return;
			}

			_qstEMAMutBeschaeftigungsgradMelden = value;
			OnPropertyChanged(QSTEMAMutBeschaeftigungsgradMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutBeschaeftigungsgradMelden == null ||
				_qstEMAMutBeschaeftigungsgradMelden == false)
			{
				QSTEMAMutBeschaeftigungsgradGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutBeschaeftigungsgradGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutBeschaeftigungsgradGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutBeschaeftigungsgradGueltigAbPropertyName = "QSTEMAMutBeschaeftigungsgradGueltigAb";

	/// <summary>
	/// Required only while the employment-degree report is on.
	/// </summary>
	private DateTime? _qstEMAMutBeschaeftigungsgradGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutBeschaeftigungsgradGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutBeschaeftigungsgradGueltigAb
	{
		get
		{
			return _qstEMAMutBeschaeftigungsgradGueltigAb;
		}

		set
		{
			if (_qstEMAMutBeschaeftigungsgradGueltigAb == value)
			{
				return;
			}

			_qstEMAMutBeschaeftigungsgradGueltigAb = value;
			OnPropertyChanged(QSTEMAMutBeschaeftigungsgradGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutAndereMelden" /> property's name.
	/// </summary>
	public const string QSTEMAMutAndereMeldenPropertyName = "QSTEMAMutAndereMelden";

	/// <summary>
	/// No comparison in GetQSTZusammenfassungMutationsgrundDaten sets this flag.
	/// GetQSTZusammenfassungDaten forces it to false for a mutation and to null for an entry or
	/// exit.
	/// </summary>
	private bool? _qstEMAMutAndereMelden = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutAndereMelden property.
	/// </summary>
	public bool? QSTEMAMutAndereMelden
	{
		get
		{
			return _qstEMAMutAndereMelden;
		}

		set
		{
			if (_qstEMAMutAndereMelden == value)
			{
				return;
			}

			_qstEMAMutAndereMelden = value;
			OnPropertyChanged(QSTEMAMutAndereMeldenPropertyName);
			ParentViewModel.MDataChanged = true;
			if (_qstEMAMutAndereMelden == null ||
				_qstEMAMutAndereMelden == false)
			{
				QSTEMAMutAndereGueltigAb = null;
			}
			OnPropertyChanged(QSTEMAMutAndereGueltigAbPropertyName);
		}
	}

	/// <summary>
	/// The <see cref="QSTEMAMutAndereGueltigAb" /> property's name.
	/// </summary>
	public const string QSTEMAMutAndereGueltigAbPropertyName = "QSTEMAMutAndereGueltigAb";

	/// <summary>
	/// Can only be required by ValidationDetail while QSTEMAMutAndereMelden is true.
	/// </summary>
	private DateTime? _qstEMAMutAndereGueltigAb = null;

	/// <summary>
	/// Sets and gets the QSTEMAMutAndereGueltigAb property.
	/// </summary>
	public DateTime? QSTEMAMutAndereGueltigAb
	{
		get
		{
			return _qstEMAMutAndereGueltigAb;
		}

		set
		{
			if (_qstEMAMutAndereGueltigAb == value)
			{
				return;
			}

			_qstEMAMutAndereGueltigAb = value;
			OnPropertyChanged(QSTEMAMutAndereGueltigAbPropertyName);
			ParentViewModel.MDataChanged = true;
		}
	}

	#endregion

	#region command execute

	/// <summary>
	/// Executes the LoadedCommand command
	/// </summary>
	private void OnLoaded()
	{
		// The header comes from the entry-reason page, which also supplies the selected period and
		// reason used throughout this class.
		if (ParentViewModel != null &&
			ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null)
		{
			this.Header = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.GetHeader();
		}
		// Rebuilt on every load because the summary depends on values the user may have changed on
		// earlier pages.
		this.GetQSTZusammenfassungDaten();
	}

	#endregion

	#region methods

	/// <summary>
	/// initerisiert die darzustellenden Zusammenfassungstexte
	/// </summary>
	public void InitLeerQSTZusammenfassungDaten()
	{
		// Clears every summary value, including the code override and all report flags. The flag
		// setters also clear their dates, and each value that actually changes marks
		// ParentViewModel.MDataChanged.
		this.QSTAbrechnungsverfahrenText = string.Empty;
		this.QSTCodeGemaessStammdaten = string.Empty;
		// Setting the override to false already clears QSTCodeManuellUebersteuert in its setter;
		// the next line then finds the value unchanged.
		this.QSTCodeManuellUebersteuertAktiv = false;
		this.QSTCodeManuellUebersteuert = string.Empty;
		this.QSTGewaehlteKategorieText = string.Empty;
		this.QSTVorgabewertQSTAbzugText = string.Empty;
		this.QSTZustaendigeGemeindeText = string.Empty;

		this.QSTEMAGroupBoxTextEintrittGrundMelden = string.Empty;

		this.QSTEMAGroupBoxTextAustrittGrundMelden = string.Empty;

		// Null rather than false, so a later GetQSTZusammenfassungDaten in Neu or Kopieren mode
		// treats the flag as unset and switches it to true.
		this.QSTEMAEintrittGrundMelden = null;
		this.QSTEMAEintrittsGrundGueltigAb = null;

		this.QSTEMAAustrittGrundMelden = null;
		this.QSTEMAAustrittsGrundGueltigAb = null;

		this.QSTEMAMutZivilstandMelden = null;
		this.QSTEMAMutZivilstandGueltigAb = null;

		this.QSTEMAMutArbeitPartnerMelden = null;
		this.QSTEMAMutArbeitPartnerGueltigAb = null;

		this.QSTEMAMutNebenerwerbMelden = null;
		this.QSTEMAMutNebenerwerbGueltigAb = null;

		this.QSTEMAMutArbeitPartnerITMelden = null;
		this.QSTEMAMutArbeitPartnerITGueltigAb = null;

		this.QSTEMAMutWohnadresseMelden = null;
		this.QSTEMAMutWohnadresseGueltigAb = null;

		this.QSTEMAMutKinderabzugMelden = null;
		this.QSTEMAMutKinderabzugGueltigAb = null;

		this.QSTEMAMutKirchensteuerMelden = null;
		this.QSTEMAMutKirchensteuerGueltigAb = null;

		this.QSTEMAMutBeschaeftigungsgradMelden = null;
		this.QSTEMAMutBeschaeftigungsgradGueltigAb = null;

		this.QSTEMAMutAndereMelden = null;
		this.QSTEMAMutAndereGueltigAb = null;
	}

	/// <summary>
	/// initerisiert die Mutationsgründe leer
	/// </summary>
	public void InitLeerQSTZusammenfassungMutationsgruendeDaten()
	{
		// Resets to false the eight change-report flags other than QSTEMAMutAndereMelden and
		// clears their dates. It then sets entry and exit to null with the default canton-change
		// texts. An exception is logged, and the values after the failing step stay unchanged.
		try
		{
			// mutationsgründe
			this.QSTEMAMutZivilstandMelden = false;
			this.QSTEMAMutZivilstandGueltigAb = null;

			this.QSTEMAMutArbeitPartnerMelden = false;
			this.QSTEMAMutArbeitPartnerGueltigAb = null;

			this.QSTEMAMutNebenerwerbMelden = false;
			this.QSTEMAMutNebenerwerbGueltigAb = null;

			this.QSTEMAMutArbeitPartnerITMelden = false;
			this.QSTEMAMutArbeitPartnerITGueltigAb = null;

			this.QSTEMAMutWohnadresseMelden = false;
			this.QSTEMAMutWohnadresseGueltigAb = null;

			this.QSTEMAMutKinderabzugMelden = false;
			this.QSTEMAMutKinderabzugGueltigAb = null;

			this.QSTEMAMutKirchensteuerMelden = false;
			this.QSTEMAMutKirchensteuerGueltigAb = null;

			this.QSTEMAMutBeschaeftigungsgradMelden = false;
			this.QSTEMAMutBeschaeftigungsgradGueltigAb = null;

			// etrittsgrund
			this.QSTEMAEintrittGrundMelden = null;
			this.QSTEMAEintrittsGrundGueltigAb = null;
			// This default text is replaced by a longer one naming the canton when
			// GetQSTZusammenfassungMutationsgrundDaten detects a canton change.
			this.QSTEMAEintrittGrundMeldenText = AOResource.COM_QSTEMA_Eintritt_Kantonswechsel;

			// austrittsgrund
			this.QSTEMAAustrittGrundMelden = null;
			this.QSTEMAAustrittsGrundGueltigAb = null;
			this.QSTEMAAustrittGrundMeldenText = AOResource.COM_QSTEMA_Austritt_Kantonswechsel;
		}
		catch (Exception ex)
		{
			// Logging the base exception records the innermost cause; the caller is not told about
			// the failure.
			AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// initiert die Zusammenfassungstexte initial aus dem aktuellen Mitarbeiter-QST
	/// </summary>
	public void InitQSTZusammenfassungDaten()
	{
		// breakloop acts as a guard flag: once it is set, none of the mode branches run.
		bool breakloop = false;

		try
		{
			if (ParentViewModel == null)
			{
				breakloop = true;
			}

			if (breakloop == false)
			{
				// Neu starts a fresh record, so only the report flags that fit the chosen entry
				// reason are preset.
				if (ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu)
				{
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null)
					{
						// Mutation and mutation after exit are handled the same way in every mode.
						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutation == true ||
							ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutationNachAustritt == true)
						{
							this.InitLeerQSTZusammenfassungMutationsgruendeDaten();
						}
						else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTEintritt == true)
						{
							// Setting the flag to true may derive a default date in its setter,
							// but the next line clears it. A new entry therefore starts with an
							// empty valid-from date, which validation then asks for.
							this.QSTEMAEintrittGrundMelden = true;
							this.QSTEMAEintrittsGrundGueltigAb = null;
						}
						else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTAustritt == true)
						{
							this.QSTEMAAustrittGrundMelden = true;
							this.QSTEMAAustrittsGrundGueltigAb = null;
						}
					}
				}
				else if (ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Aendern)
				{
					// Aendern loads the stored record. The override flag is copied only when the
					// record holds one, and the stored code only while the override is active.
					if (ParentViewModel.MMitarbeiterQST != null)
					{
						if (ParentViewModel.MMitarbeiterQST.AMAMQSTSpeziellQSTCode != null)
						{
							// Copying false clears QSTCodeManuellUebersteuert through the setter,
							// so the code check below sees an empty code.
							this.QSTCodeManuellUebersteuertAktiv = ParentViewModel.MMitarbeiterQST.AMAMQSTSpeziellQSTCode;
						}
						if (this.QSTCodeManuellUebersteuertAktiv == true)
						{
							this.QSTCodeManuellUebersteuert = ParentViewModel.MMitarbeiterQST.AMAMQSTCode;
						}

						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null)
						{
							if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutation == true ||
								ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutationNachAustritt == true)
							{
								// Each pair is copied flag first and date second, so the stored
								// date is restored even if the flag's setter has just cleared it.
								// A null stored flag is turned into false with no date.
								this.QSTEMAMutZivilstandMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutZivilstandMelden;
								this.QSTEMAMutZivilstandGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb;
								if (this.QSTEMAMutZivilstandMelden == null)
								{
									this.QSTEMAMutZivilstandMelden = false;
									this.QSTEMAMutZivilstandGueltigAb = null;
								}

								this.QSTEMAMutArbeitPartnerMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden;
								this.QSTEMAMutArbeitPartnerGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb;
								if (this.QSTEMAMutArbeitPartnerMelden == null)
								{
									this.QSTEMAMutArbeitPartnerMelden = false;
									this.QSTEMAMutArbeitPartnerGueltigAb = null;
								}

								this.QSTEMAMutNebenerwerbMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden;
								this.QSTEMAMutNebenerwerbGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb;
								if (this.QSTEMAMutNebenerwerbMelden == null)
								{
									this.QSTEMAMutNebenerwerbMelden = false;
									this.QSTEMAMutNebenerwerbGueltigAb = null;
								}

								this.QSTEMAMutArbeitPartnerITMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden;
								this.QSTEMAMutArbeitPartnerITGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb;
								if (this.QSTEMAMutArbeitPartnerITMelden == null)
								{
									this.QSTEMAMutArbeitPartnerITMelden = false;
									this.QSTEMAMutArbeitPartnerITGueltigAb = null;
								}

								this.QSTEMAMutWohnadresseMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden;
								this.QSTEMAMutWohnadresseGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb;
								if (this.QSTEMAMutWohnadresseMelden == null)
								{
									this.QSTEMAMutWohnadresseMelden = false;
									this.QSTEMAMutWohnadresseGueltigAb = null;
								}

								this.QSTEMAMutKinderabzugMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden;
								this.QSTEMAMutKinderabzugGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb;
								if (this.QSTEMAMutKinderabzugMelden == null)
								{
									this.QSTEMAMutKinderabzugMelden = false;
									this.QSTEMAMutKinderabzugGueltigAb = null;
								}

								this.QSTEMAMutKirchensteuerMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden;
								this.QSTEMAMutKirchensteuerGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb;
								if (this.QSTEMAMutKirchensteuerMelden == null)
								{
									this.QSTEMAMutKirchensteuerMelden = false;
									this.QSTEMAMutKirchensteuerGueltigAb = null;
								}

								this.QSTEMAMutBeschaeftigungsgradMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden;
								this.QSTEMAMutBeschaeftigungsgradGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb;
								if (this.QSTEMAMutBeschaeftigungsgradMelden == null)
								{
									this.QSTEMAMutBeschaeftigungsgradMelden = false;
									this.QSTEMAMutBeschaeftigungsgradGueltigAb = null;
								}

								this.QSTEMAMutAndereMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutAndereMelden;
								this.QSTEMAMutAndereGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb;
								if (this.QSTEMAMutAndereMelden == null)
								{
									this.QSTEMAMutAndereMelden = false;
									this.QSTEMAMutAndereGueltigAb = null;
								}

								// For a mutation, a missing stored entry flag also restores the
								// default canton-change text, matching
								// InitLeerQSTZusammenfassungMutationsgruendeDaten.
								this.QSTEMAEintrittGrundMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden;
								this.QSTEMAEintrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb;
								if (this.QSTEMAEintrittGrundMelden == null)
								{
									this.QSTEMAEintrittGrundMelden = false;
									this.QSTEMAEintrittsGrundGueltigAb = null;
									this.QSTEMAEintrittGrundMeldenText = AOResource.COM_QSTEMA_Eintritt_Kantonswechsel;
								}

								this.QSTEMAAustrittGrundMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden;
								this.QSTEMAAustrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb;
								if (this.QSTEMAAustrittGrundMelden == null)
								{
									this.QSTEMAAustrittGrundMelden = false;
									this.QSTEMAAustrittsGrundGueltigAb = null;
									this.QSTEMAAustrittGrundMeldenText = AOResource.COM_QSTEMA_Austritt_Kantonswechsel;
								}
							}
							else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTEintritt == true)
							{
								// For an entry, only the entry flag and date are loaded. A true
								// stored flag may let the setter derive a date, but the stored
								// date assigned next replaces it.
								this.QSTEMAEintrittGrundMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden;
								this.QSTEMAEintrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb;
								if (this.QSTEMAEintrittGrundMelden == null)
								{
									this.QSTEMAEintrittGrundMelden = false;
									this.QSTEMAEintrittsGrundGueltigAb = null;
								}
							}
							else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTAustritt == true)
							{
								this.QSTEMAAustrittGrundMelden = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden;
								this.QSTEMAAustrittsGrundGueltigAb = ParentViewModel.MMitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb;
								if (this.QSTEMAAustrittGrundMelden == null)
								{
									this.QSTEMAAustrittGrundMelden = false;
									this.QSTEMAAustrittsGrundGueltigAb = null;
								}
							}
						}
					}
				}
				else if (ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Kopieren)
				{
					// Kopieren keeps the code override of the source record. Unlike Aendern, it
					// does not copy the stored report flags.
					if (ParentViewModel.MMitarbeiterQST != null)
					{
						if (ParentViewModel.MMitarbeiterQST.AMAMQSTSpeziellQSTCode != null)
						{
							this.QSTCodeManuellUebersteuertAktiv = ParentViewModel.MMitarbeiterQST.AMAMQSTSpeziellQSTCode;
						}
						if (this.QSTCodeManuellUebersteuertAktiv == true)
						{
							this.QSTCodeManuellUebersteuert = ParentViewModel.MMitarbeiterQST.AMAMQSTCode;
						}
					}

					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null)
					{
						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutation == true ||
							ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutationNachAustritt == true)
						{
							this.InitLeerQSTZusammenfassungMutationsgruendeDaten();
						}
						else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTEintritt == true)
						{
							// Null leaves the decision to GetQSTZusammenfassungDaten, which sets
							// the flag to true in Kopieren mode. That lets the setter derive a
							// default date.
							this.QSTEMAEintrittGrundMelden = null;
							this.QSTEMAEintrittsGrundGueltigAb = null;
						}
						else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTAustritt == true)
						{
							this.QSTEMAAustrittGrundMelden = null;
							this.QSTEMAAustrittsGrundGueltigAb = null;
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception in the branches above is logged at error level and swallowed, keeping
			// whatever values were already set.
			AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// ermittelt die darzustellenden Zusammenfassungstexte
	/// </summary>
	public void GetQSTZusammenfassungDaten()
	{
		try
		{	
			// Without a parent there is nothing to summarise, and all values stay as they are.
			if (ParentViewModel != null)
			{
				// QSTAbrechnungsverfahrenText
				if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel != null)
				{
					if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung != null)
					{
						// The tax rate method decides which field group is shown: a built code
						// with override, a fixed code, or an open category.
						if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTCodeAutomatisch ||
							ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTCodeManuell)
						{
							this.VisibilityQSTCodeFelder = Visibility.Visible;

							this.VisibilityQSTCodeUebersteuern = Visibility.Visible;

							this.VisibilityQSTKategorieFelder = Visibility.Collapsed;

							this.VisibilityQSTVorgabewertQSTAbzug = Visibility.Collapsed;

							this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSatzErmittlungsTyp_AutoTarifTabelle;
							// The manual method reuses the automatic layout but swaps the text and
							// also shows the default rate.
							if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTCodeManuell)
							{
								this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSatzErmittlungsTyp_ManuelleErfassung;

								this.VisibilityQSTVorgabewertQSTAbzug = Visibility.Visible;
								this.QSTVorgabewertQSTAbzugText = ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTVorgabeSatz.ToString() + " %";
							}

							// QSTCodeGemaessStammdaten
							if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTTarifgruppeSelectedItem != null)
							{
								// The code is rebuilt from scratch on each pass. This first
								// assignment replaces any earlier value, and the later steps
								// append to it.
								this.QSTCodeGemaessStammdaten = ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTTarifgruppeSelectedItem.Code;
							}
							else
							{
								this.QSTCodeGemaessStammdaten = "?";
							}

							if (ParentViewModel.MMitarbeiterQSTKinderViewModel != null)
							{
								// The child count is capped at one digit: with 12 children the
								// digit 9 is appended, and with 2 children the digit 2.
								if (ParentViewModel.MMitarbeiterQSTKinderViewModel.AnzahlQSTKinder <= 9)
								{
									this.QSTCodeGemaessStammdaten = this.QSTCodeGemaessStammdaten + ParentViewModel.MMitarbeiterQSTKinderViewModel.AnzahlQSTKinder.ToString();
								}
								else
								{
									this.QSTCodeGemaessStammdaten = this.QSTCodeGemaessStammdaten + "9";
								}
							}
							else
							{
								this.QSTCodeGemaessStammdaten = this.QSTCodeGemaessStammdaten + "?";
							}

							if (ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTKonfessionSelectedItem != null)
							{
								// The confession part comes from AOUTools.SetQSTKonfession, given
								// the calendar year, the canton on the Gemeinde page and the
								// selected confession ID. A tariff group code "A" with 12 children
								// gives "A9" followed by that part.
								string konf = AOUTools.SetQSTKonfession(AALGlobal.GLLOKalenderJahr, ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTKantonCD, ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTKonfessionSelectedItem.ID);
								this.QSTCodeGemaessStammdaten = this.QSTCodeGemaessStammdaten + konf;
							}
							else
							{
								this.QSTCodeGemaessStammdaten = this.QSTCodeGemaessStammdaten + "?";
							}
						}
						else if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefSonderveinbarung ||
							ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefVRHonorar ||
							ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefGeldwertLeistungWohnsitzAusland)
						{
							this.VisibilityQSTCodeFelder = Visibility.Visible;

							this.VisibilityQSTCodeUebersteuern = Visibility.Collapsed;

							this.VisibilityQSTKategorieFelder = Visibility.Collapsed;

							this.VisibilityQSTVorgabewertQSTAbzug = Visibility.Collapsed;

							if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefSonderveinbarung)
							{
								this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Sondervereinbarung;

								// The predefined methods show a fixed code string instead of one
								// built from the employee's data.
								this.QSTCodeGemaessStammdaten = "---";
							}
							else if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefVRHonorar)
							{
								this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_VRHonorar;

								this.QSTCodeGemaessStammdaten = "HEx";
							}
							else if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTVordefGeldwertLeistungWohnsitzAusland)
							{
								this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Beteiligungen;

								this.QSTCodeGemaessStammdaten = "MEx";
							}
						}
						else if (ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung.ID == (int)EnumQSTSteuersatzBestimmung.QSTOffeneKategorie)
						{
							this.VisibilityQSTCodeFelder = Visibility.Collapsed;

							this.VisibilityQSTCodeUebersteuern = Visibility.Collapsed;

							this.VisibilityQSTKategorieFelder = Visibility.Visible;

							this.VisibilityQSTVorgabewertQSTAbzug = Visibility.Visible;

							// The open category has no code; the chosen category text and the
							// default rate are shown instead.
							this.QSTAbrechnungsverfahrenText = AOResource.COM_QSTSteuersatzBestimmungTyp_Offene_Kategorie;
							this.QSTGewaehlteKategorieText = ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTOffeneKategorie;
							this.QSTVorgabewertQSTAbzugText = ParentViewModel.MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTVorgabeSatz.ToString() + " %";
						}
					}
				}

				// Re-raising the code property makes a manual code be validated again. Its church
				// tax check depends on the canton, which may have changed on an earlier page.
				if (this.QSTCodeManuellUebersteuertAktiv == true)
				{
					this.OnPropertyChanged(QSTCodeManuellUebersteuertPropertyName);
				}

				if(ParentViewModel.MMitarbeiterQSTGemeindeViewModel != null)
				{
					// The municipality text follows the Gemeinde page's own visibility: the
					// picker's selected item when the picker is visible, otherwise the free text.
					if (ParentViewModel.MMitarbeiterQSTGemeindeViewModel.VisibilityQSTGemeindeAuswahl == Visibility.Visible)
					{
						this.QSTZustaendigeGemeindeText = ParentViewModel.MMitarbeiterQSTGemeindeViewModel.SelectedQSTGemeinde.DisplayText;
					}
					else
					{
						this.QSTZustaendigeGemeindeText = ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTGemeindeText;
					}
				}

				if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel != null)
				{
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutation == true ||
						ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTMutationNachAustritt == true)
					{
						// For a mutation, everything specific to entry and exit is hidden and
						// cleared first. GetQSTZusammenfassungMutationsgrundDaten then only
						// switches on what it detects.
						this.VisibilityZusammenfassung = Visibility.Visible;
						this.VisibilityZusammenfassungAustritt = Visibility.Collapsed;

						this.VisibilityMutationsGruende = Visibility.Visible;
						this.VisibilityEintrittsGrund = Visibility.Collapsed;
						this.VisibilityAustrittsGrund = Visibility.Collapsed;

						this.QSTEMAEintrittGrundMeldenText = string.Empty;
						this.QSTEMAAustrittGrundMeldenText = string.Empty;

						this.VisibilityKantonswechselGrund = Visibility.Collapsed;

						// Recomputes all change flags and their dates by comparing with
						// MMitarbeiterQSTKopie, so values set on an earlier visit to this page are
						// overwritten.
						this.GetQSTZusammenfassungMutationsgrundDaten();

						// Vom QSTKSTV keine Bitte zur Meldung der anderen bekommen.
						this.QSTEMAMutAndereMelden = false;
					}
					else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTEintritt == true)
					{
						// When MMehrereQSTAngabenInEinemMonat is true, an entry uses the Austritt
						// variant of the summary block.
						if (ParentViewModel.MMehrereQSTAngabenInEinemMonat == false)
						{
							this.VisibilityZusammenfassung = Visibility.Visible;
							this.VisibilityZusammenfassungAustritt = Visibility.Collapsed;
						}
						else
						{
							this.VisibilityZusammenfassung = Visibility.Collapsed;
							this.VisibilityZusammenfassungAustritt = Visibility.Visible;
						}

						this.VisibilityMutationsGruende = Visibility.Collapsed;
						this.VisibilityEintrittsGrund = Visibility.Visible;
						this.VisibilityAustrittsGrund = Visibility.Collapsed;
						
						this.VisibilityKantonswechselGrund = Visibility.Collapsed;

						// Without a selected entry reason, the caption and text keep their
						// previous values.
						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundEintrittTyp != null)
						{
							this.QSTEMAEintrittGrundMeldenText = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundEintrittTyp.Bezeichnung;

							// EintrittUnternehmen gets its own caption; every other entry reason
							// shares the generic one.
							switch(ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundEintrittTyp.ID)
							{
								case (int)EnumQSTGrundEintrittTyp.EintrittUnternehmen:
									this.QSTEMAGroupBoxTextEintrittGrundMelden = AOResource.TXT_QST_Eintrittsgrund_Unternehmen_an_KSTV_melden;
									break;
								default:
									this.QSTEMAGroupBoxTextEintrittGrundMelden = AOResource.TXT_QST_Eintrittsgrund_Andere_an_KSTV_melden;
									break;
							}
						}

						// Only Neu and Kopieren switch an unset flag on; in Aendern the value
						// loaded from the record stays. Switching it on runs the setter, which
						// derives a default valid-from date if none is set.
						if (ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu ||
							ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Kopieren)
						{
							if (this.QSTEMAEintrittGrundMelden == null)
							{
								this.QSTEMAEintrittGrundMelden = true;
							}
						}

						// alles andere reseten
						this.QSTEMAMutZivilstandMelden = null;

						// Each null assignment in this block also clears the matching date through
						// the setter. No change report from an earlier mutation pass carries over
						// into an entry.
						this.QSTEMAMutArbeitPartnerMelden = null;

						this.QSTEMAMutNebenerwerbMelden = null;

						this.QSTEMAMutArbeitPartnerITMelden = null;

						this.QSTEMAMutWohnadresseMelden = null;

						this.QSTEMAMutKinderabzugMelden = null;

						this.QSTEMAMutKirchensteuerMelden = null;

						this.QSTEMAMutBeschaeftigungsgradMelden = null;

						this.QSTEMAMutAndereMelden = null;
					}
					else if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.IsCheckedQSTAustritt == true)
					{
						// An exit always uses the Austritt variant of the summary block, although
						// the default case below may hide it again.
						this.VisibilityZusammenfassung = Visibility.Collapsed;
						this.VisibilityZusammenfassungAustritt = Visibility.Visible;

						this.VisibilityMutationsGruende = Visibility.Collapsed;
						this.VisibilityEintrittsGrund = Visibility.Collapsed;
						this.VisibilityAustrittsGrund = Visibility.Visible;
						this.VisibilityKantonswechselGrund = Visibility.Collapsed;

						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundAustrittTyp != null)
						{
							this.QSTEMAAustrittGrundMeldenText = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundAustrittTyp.Bezeichnung;

							switch (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.QSTSelectedGrundAustrittTyp.ID)
							{
								case (int)EnumQSTGrundAustrittTyp.AustrittUnternehmen:
									this.QSTEMAGroupBoxTextAustrittGrundMelden = AOResource.TXT_QST_Austrittsgrund_Unternehmen_an_KSTV_melden;
									break;
								default:
									// For any exit reason other than AustrittUnternehmen, the exit
									// summary block shown above is hidden again.
									this.VisibilityZusammenfassungAustritt = Visibility.Collapsed;
									this.QSTEMAGroupBoxTextAustrittGrundMelden = AOResource.TXT_QST_Austrittsgrund_Andere_an_KSTV_melden;
									break;
							}
						}

						// Same rule as for an entry: Neu and Kopieren switch an unset exit flag
						// on, and the setter derives the default date.
						if (ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu ||
							ParentViewModel.MVearbeitungsModus == WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Kopieren)
						{
							if (this.QSTEMAAustrittGrundMelden == null)
							{
								this.QSTEMAAustrittGrundMelden = true;
							}
						}

						// alles andere reseten
						this.QSTEMAMutZivilstandMelden = null;

						// Clearing the mutation flags here also clears their dates, exactly as in
						// the entry branch.
						this.QSTEMAMutArbeitPartnerMelden = null;

						this.QSTEMAMutNebenerwerbMelden = null;

						this.QSTEMAMutArbeitPartnerITMelden = null;

						this.QSTEMAMutWohnadresseMelden = null;

						this.QSTEMAMutKinderabzugMelden = null;

						this.QSTEMAMutKirchensteuerMelden = null;

						this.QSTEMAMutBeschaeftigungsgradMelden = null;

						this.QSTEMAMutAndereMelden = null;
					}
				}
			}
		}
		catch (Exception ex)
		{
			// A failure anywhere in the summary is only logged, so the page shows whatever was
			// computed up to that point.
			AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// ermittelt die darzustellenden Zusammenfassungstexte aus den QST Mutationsgründen
	/// </summary>
	public void GetQSTZusammenfassungMutationsgrundDaten()
	{
		bool breakloop = false;

		try
		{
			if (ParentViewModel == null)
			{
				breakloop = true;
			}
			// MMitarbeiterQSTKopie is the baseline for every comparison below. Without it no flags
			// are computed, and the values set by the caller remain.
			if (breakloop == false && ParentViewModel.MMitarbeiterQSTKopie == null)
			{
				breakloop = true;
			}

			if (breakloop == false)
			{
				// Zivilstand
				this.InitLeerQSTZusammenfassungMutationsgruendeDaten();
				// All flags have just been reset to false. Each comparison below sets its flag to
				// true and its date to the start of the selected period, or leaves the date empty
				// when no period is selected.
				if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTZivilstand != ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.ZivilstandID)
				{
					this.QSTEMAMutZivilstandMelden = true;
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						this.QSTEMAMutZivilstandGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
					}
				}


				// Einkommen des Partners
				if (breakloop == false)
				{
					bool localArbeitPartner = false;
					bool localArbeitPartnerIT = false;

					// The partner's income counts as changed when the selection mode differs, or
					// when the selected income type's ID differs from AMAMQSTPartnerEinkommen.
					if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerEinkommenAuswahl != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerEinkommenAuswahl)
					{
						localArbeitPartner = true;
					}

					if (localArbeitPartner == false)
					{
						if (ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerEinkommenSelectedItem != null)
						{
							if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerEinkommen != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerEinkommenSelectedItem.ID)
							{
								localArbeitPartner = true;
							}

							// wenn IT dann auch die anderen Einkommen anschauen
							if (localArbeitPartner == false &&
								(ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerEinkommen == (int)EnumPartnerEinkommen.LohnOderErstazeinkommen ||
								ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerEinkommen == (int)EnumPartnerEinkommen.LohnOderErstazeinkommenUndRente) &&
								(ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerEinkommenSelectedItem.ID == (int)EnumPartnerEinkommen.LohnOderErstazeinkommenUndRente ||
								ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerEinkommenSelectedItem.ID == (int)EnumPartnerEinkommen.LohnOderErstazeinkommen))
							{
								// Reached only when the stored and selected income IDs are equal
								// and that shared ID is one of the two wage income types.
								// Employment, work canton, work country and activity start and end
								// are then compared in turn, stopping at the first difference.
								if (ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerBeschaeftigungSelectedItem != null)
								{
									if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerBeschaeftigung != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.QSTPartnerBeschaeftigungSelectedItem.ID)
									{
										localArbeitPartner = true;
									}
								}

								if (localArbeitPartner == false)
								{
									// A canton or country left unselected on the partner page is
									// not treated as a change.
									if (ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortkanton != null)
									{
										if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerArbeitsortkantonCD != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortkanton.ASYKAKantonCode)
										{
											localArbeitPartner = true;
										}
									}
								}

								if (localArbeitPartner == false)
								{
									if (ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortLand != null)
									{
										if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerArbeitsortLandCD != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortLand.ASYSTStaatCode)
										{
											localArbeitPartner = true;
										}
									}
								}

								if (localArbeitPartner == false)
								{
									if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerTaetigkeitBeginn != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.PartnerTaetigkeitBeginn)
									{
										localArbeitPartner = true;
									}
								}

								if (localArbeitPartner == false)
								{
									if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTPartnerTaetigkeitEnde != ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.PartnerTaetigkeitEnde)
									{
										localArbeitPartner = true;
									}
								}
							}
						}
					}

					// The current work country, not the stored one, decides whether
					// QSTEMAMutArbeitPartnerITMelden is used instead of
					// QSTEMAMutArbeitPartnerMelden.
					if (localArbeitPartner == true)
					{
						// IT?
						if (ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortLand != null &&
							ParentViewModel.MMitarbeiterQSTPartnerAngabenViewModel.SelectedPartnerArbeitsortLand.ASYSTStaatCode == "IT")
						{
							localArbeitPartnerIT = true;
						}

						if (localArbeitPartnerIT == false)
						{
							this.QSTEMAMutArbeitPartnerMelden = true;
							if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
								ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
							{
								this.QSTEMAMutArbeitPartnerGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
							}
						}
						else
						{
							this.QSTEMAMutArbeitPartnerITMelden = true;
							if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
								ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
							{
								this.QSTEMAMutArbeitPartnerITGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
							}
						}
					}
				}


				// Beschaeftigung
				if (breakloop == false && ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTBeschaeftigungSelectedItem != null &&
					ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTBeschaeftigung != ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTBeschaeftigungSelectedItem.ID)
				{
					// A different employment type is reported through the Nebenerwerb flag.
					this.QSTEMAMutNebenerwerbMelden = true;
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						this.QSTEMAMutNebenerwerbGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
					}
				}

				// Wohnadresse
				if (breakloop == false)
				{
					// Address changes are evaluated only when a residence status is selected on
					// the Gemeinde page.
					bool localWohnadresse = false;

					if (ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTAufenthaltsStatusSelectedItem != null)
					{
						// Aufenthaltsstatus
						if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzStatus != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTAufenthaltsStatusSelectedItem.ID)
						{
							localWohnadresse = true;
						}

						// WohnsitzOrtSchweiz
						if (localWohnadresse == false)
						{
							// The status is equal at this point, so the stored status picks the
							// fields to compare. These are the Swiss postcode order number, or the
							// foreign country, postcode and place, or the four weekly-stay address
							// fields.
							if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzStatus == (int)EnumMitarbeiterQSTWohnsitzStatus.WohnsitzSchweiz)
							{
								if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzOrdnungsNrPlz != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWohnsitzSchweizOrdnungsNrPlz)
								{
									localWohnadresse = true;
								}
							}
							else if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzStatus == (int)EnumMitarbeiterQSTWohnsitzStatus.ImAuslandTagesaufenthalter)
							{
								// Without a selected foreign state, none of the three foreign
								// fields is compared.
								if (ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWohnsitzAuslandSelectedAdressStaat != null)
								{
									if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzLandCD != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWohnsitzAuslandSelectedAdressStaat.ASYSTStaatCode)
									{
										localWohnadresse = true;
									}
									if (localWohnadresse == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzPlz != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWohnsitzAuslandPlz)
									{
										localWohnadresse = true;
									}
									if (localWohnadresse == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzOrt != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWohnsitzAuslandOrt)
									{
										localWohnadresse = true;
									}
								}
							}
							else if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWohnsitzStatus == (int)EnumMitarbeiterQSTWohnsitzStatus.ImAuslandWochenaufenthalter)
							{
								if (ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWochenAufAdrZusatz != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWochenAufAdrZusatz)
								{
									localWohnadresse = true;
								}

								if (localWohnadresse == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWochenAufAdrStrasse != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWochenAufAdrStrasse)
								{
									localWohnadresse = true;
								}

								if (localWohnadresse == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWochenAufAdrPostfach != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWochenAufAdrPostfach)
								{
									localWohnadresse = true;
								}

								if (localWohnadresse == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTWochenAufAdrOrdnungsNrPlz != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTWochenAufAdrOrdnungsNrPlz)
								{
									localWohnadresse = true;
								}
							}
						}
					}

					if (localWohnadresse == true)
					{
						this.QSTEMAMutWohnadresseMelden = true;
						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
							ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
						{
							this.QSTEMAMutWohnadresseGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
						}
					}
				}


				// Konfession
				if (breakloop == false && ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTKonfessionSelectedItem != null &&
					ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTKonfession != ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.QSTKonfessionSelectedItem.ID)
				{
					// A different confession is reported as a church tax change.
					this.QSTEMAMutKirchensteuerMelden = true;
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						this.QSTEMAMutKirchensteuerGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
					}
				}

				// Anzahl abzugsberechtigter Kinder
				if (breakloop == false)
				{
					// Both counts start at zero. With no stored child list, the old count stays 0,
					// and any current child entitled to a deduction triggers the report. For
					// example, 0 stored against 2 now sets the flag, while 2 against 2 does not.
					int anzahlQSTKinderAltWohnsitz = 0;
					int anzahlQSTKinderNeuWohnsitz = 0;

					if (ParentViewModel.MMitarbeiterQSTKopie != null &&
						ParentViewModel.MMitarbeiterQSTKopie.ListMitarbeiterQSTKind != null)
					{
						// The old count uses the stored record's year and period. Both calls
						// receive new lists built from the collections rather than the collections
						// themselves.
						anzahlQSTKinderAltWohnsitz = this.ParentViewModel.MMitarbeiterQSTKinderViewModel.GetAnzahlQSTAbzugsberechtigterKinderALT(new System.Collections.Generic.List<AMAMOLOMitarbeiterQSTKind>(ParentViewModel.MMitarbeiterQSTKopie.ListMitarbeiterQSTKind), ParentViewModel.MMitarbeiterQSTKopie.AMAMQJJahr.GetValueOrDefault(), ParentViewModel.MMitarbeiterQSTKopie.AMAMQPeriodeID.GetValueOrDefault());
					}
					anzahlQSTKinderNeuWohnsitz = ParentViewModel.MMitarbeiterQSTKinderViewModel.GetAnzahlQSTAbzugsberechtigterKinder(new System.Collections.Generic.List<AALStrukQSTMitarbeiterKindAbzug>(this.ParentViewModel.MMitarbeiterQSTKinderViewModel.ListMitarbeiterKinder));

					if (anzahlQSTKinderAltWohnsitz != anzahlQSTKinderNeuWohnsitz)
					{
						this.QSTEMAMutKinderabzugMelden = true;
						if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
							ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
						{
							this.QSTEMAMutKinderabzugGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
						}
					}
				}

				// Beschaeftigungsgrad
				if (breakloop == false && ParentViewModel.MMitarbeiterQSTKopie.AMAMQBeschaeftigungsGrad != ParentViewModel.MMitarbeiterQSTDetailAngabenViewModel.BeschaeftigungsGrad)
				{
					this.QSTEMAMutBeschaeftigungsgradMelden = true;
					if (ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						this.QSTEMAMutBeschaeftigungsgradGueltigAb = ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
					}
				}

				// A different canton is reported as an exit from the old canton plus an entry into
				// the new one. This overrides the default texts and null flags set at the start of
				// this method.
				if (breakloop == false &&
					ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTKantonCD != ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTKantonCD)
				{
					this.VisibilityKantonswechselGrund = Visibility.Visible;

					// The text is built from the canton-change label, a colon, the entry label and
					// the new canton code.
					this.QSTEMAEintrittGrundMeldenText = AOResource.COM_QSTEMA_Eintritt_Kantonswechsel + ": " + AOResource.TXT_Eintritt + " " + ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTKantonCD;
					// The flag is set before the date, so the period start assigned below replaces
					// any date the setter derives.
					this.QSTEMAEintrittGrundMelden = true;
					if (this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						this.QSTEMAEintrittsGrundGueltigAb = this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon;
					}

					// The exit text names the canton stored in MMitarbeiterQSTKopie, not the
					// current one.
					this.QSTEMAAustrittGrundMeldenText = AOResource.COM_QSTEMA_Austritt_Kantonswechsel + ": " + AOResource.TXT_Austritt + " " + ParentViewModel.MMitarbeiterQSTKopie.AMAMQSTKantonCD;
					this.QSTEMAAustrittGrundMelden = true;
					// The exit date is the day before the period start: for a period beginning on
					// the first of a month, it is the last day of the previous month. If
					// AMAAPDatumVon is null, GetValueOrDefault gives DateTime.MinValue,
					// AddDays(-1) throws, and the catch below logs it.
					if (this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode != null &&
						this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode != null)
					{
						// am Tag vorher
						this.QSTEMAAustrittsGrundGueltigAb = this.ParentViewModel.MMitarbeiterQSTErfassungsGrundViewModel.SelectedAbrechnungsPeriode.Abrechnungsperiode.AMAAPDatumVon.GetValueOrDefault().AddDays(-1);
					}
				}

			}
		}
		catch (Exception ex)
		{
			// Flags computed before a failure keep their values; the rest stay at the reset state.
			AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

	public void Weiter()
	{

	}
	#endregion

	#region validation

	/// <summary>
	/// init validate dictonary
	/// </summary>
	private void InitValidateDictonary()
	{
		// Clearing first means a repeated call does not fail on Add with a key that already
		// exists.
		this.ValidProperties.Clear();
		// Eleven names are seeded, all false: the manual code, the entry date and the nine
		// change-report dates. AllPropertiesValid stays false until the indexer has checked each
		// of them without an error.
		this.ValidProperties.Add(QSTCodeManuellUebersteuertPropertyName, false);
		this.ValidProperties.Add(QSTEMAEintrittsGrundGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutZivilstandGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutArbeitPartnerGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutArbeitPartnerITGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutNebenerwerbGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutWohnadresseGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutKinderabzugGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutKirchensteuerGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutBeschaeftigungsgradGueltigAbPropertyName, false);
		this.ValidProperties.Add(QSTEMAMutAndereGueltigAbPropertyName, false);
	}

	/// <summary>
	/// validate property
	/// </summary>
	private void ValidateProperties()
	{
		// A single false entry is enough to fail; an empty dictionary would count as valid.
		foreach(bool b in this.ValidProperties.Values)
		{
			if(b == false)
			{
				this.AllPropertiesValid = false;
				return;
			}
		}

		this.AllPropertiesValid = true;
	}

	/// <summary>
	/// Returns the first failing message for the named property. It returns null when the name is
	/// not validated here or all its checks pass, and each branch applies only while its flag is
	/// true.
	/// </summary>
	public string ValidationDetail(string name)
	{
		string result = null;


		if (name == QSTCodeManuellUebersteuertPropertyName)
		{
			if (QSTCodeManuellUebersteuertAktiv == true)
			{
				if (string.IsNullOrEmpty(this.QSTCodeManuellUebersteuert) == true)
				{
					return AOResource.VAL_QST_Code_Muss;
				}

				// ZP Spalte
				if (this.QSTCodeManuellUebersteuert.Length > 2 && this.QSTCodeManuellUebersteuert.Substring(2, 1) == "Y")
				{
					// The church tax check runs only for codes longer than two characters whose
					// third character is "Y", and only when the Gemeinde page is available. The
					// code is rejected when AOUTools.GetQSTLandeskircheVorgabeWerte returns
					// settings with KirchensteuerAktiv false for that canton and calendar year.
					if (this.ParentViewModel != null && this.ParentViewModel.MMitarbeiterQSTGemeindeViewModel != null)
					{
						var qllv = AOUTools.GetQSTLandeskircheVorgabeWerte(AALGlobal.GLLOKalenderJahr, this.ParentViewModel.MMitarbeiterQSTGemeindeViewModel.QSTKantonCD);
						if (qllv != null && qllv.KirchensteuerAktiv == false)
						{
							return AOResource.VAL_QST_Code_Kirchensteuer;
						}
					}
				}
			}
		}
		// All date rules follow one pattern. There is no check while the flag is false or null.
		// While it is true, an empty date gives the required-date message, and otherwise the
		// message from AOUValidate.IsDateGreaterThan is returned when its Flag is false.
		if (name == QSTEMAEintrittsGrundGueltigAbPropertyName)
		{
			if (this.QSTEMAEintrittGrundMelden == true)
			{
				if (this.QSTEMAEintrittsGrundGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAEintrittsGrundGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		// The exit date follows the same rules even though it is not among the seeded
		// ValidProperties names.
		if (name == QSTEMAAustrittsGrundGueltigAbPropertyName)
		{
			if (this.QSTEMAAustrittGrundMelden == true)
			{
				if (this.QSTEMAAustrittsGrundGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAAustrittsGrundGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutZivilstandGueltigAbPropertyName)
		{
			if (this.QSTEMAMutZivilstandMelden == true)
			{
				if (this.QSTEMAMutZivilstandGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutZivilstandGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutArbeitPartnerGueltigAbPropertyName)
		{
			if (this.QSTEMAMutArbeitPartnerMelden == true)
			{
				if (this.QSTEMAMutArbeitPartnerGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutArbeitPartnerGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutArbeitPartnerITGueltigAbPropertyName)
		{
			if (this.QSTEMAMutArbeitPartnerITMelden == true)
			{
				if (this.QSTEMAMutArbeitPartnerITGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutArbeitPartnerITGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutNebenerwerbGueltigAbPropertyName)
		{
			if (this.QSTEMAMutNebenerwerbMelden == true)
			{
				if (this.QSTEMAMutNebenerwerbGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutNebenerwerbGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutWohnadresseGueltigAbPropertyName)
		{
			if (this.QSTEMAMutWohnadresseMelden == true)
			{
				if (this.QSTEMAMutWohnadresseGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutWohnadresseGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutKinderabzugGueltigAbPropertyName)
		{
			if (this.QSTEMAMutKinderabzugMelden == true)
			{
				if (this.QSTEMAMutKinderabzugGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutKinderabzugGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutKirchensteuerGueltigAbPropertyName)
		{
			if (this.QSTEMAMutKirchensteuerMelden == true)
			{
				if (this.QSTEMAMutKirchensteuerGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutKirchensteuerGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		if (name == QSTEMAMutBeschaeftigungsgradGueltigAbPropertyName)
		{
			if (this.QSTEMAMutBeschaeftigungsgradMelden == true)
			{
				if (this.QSTEMAMutBeschaeftigungsgradGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutBeschaeftigungsgradGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}
		// Required only when QSTEMAMutAndereMelden is true, which no comparison in this class
		// sets.
		if (name == QSTEMAMutAndereGueltigAbPropertyName)
		{
			if (this.QSTEMAMutAndereMelden == true)
			{
				if (this.QSTEMAMutAndereGueltigAb == null)
				{
					return AOResource.VAL_GueltigAbDatum_Muss;
				}

				var v = AOUValidate.IsDateGreaterThan(this.QSTEMAMutAndereGueltigAb.Value);
				if (v.Flag == false)
				{
					return v.Message;
				}
			}
		}

		// Reached when no rule produced a message, so the property counts as valid.
		return result;
	}
    #endregion 

    #region IDataErrorInfo implementation

    /// <summary>
	/// gets error
	/// </summary>
	public string Error => null;

	/// <summary>
	/// gets validation message for the specified property
	/// </summary>
	public string this[string name]
	{
		get
		{
			string result = null;


			// The result is returned as the field's message and also recorded in ValidProperties
			// under the queried name.
			result = this.ValidationDetail(name);

			//Update to the dictonary
			ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
			// The overall state is recomputed from all recorded entries, not just this one. An
			// error on one field therefore keeps CanFinish false while other fields are queried.
			ValidateProperties();

			//Update CanExecute for Commands if it exists
			if (AllPropertiesValid)
			{
				// CanFinish mirrors AllPropertiesValid, so from the first query on it replaces the
				// true set in the constructor.
				this.CanFinish = true;
			}
			else
			{
				this.CanFinish = false;
			}

			return result;
		}
	}
	#endregion
}
