/*
 * Holds the bindable state of the Lohnart detail view and runs its load sequence. The help popup
 * properties, visibility flags, validation flag and null text are plain fields behind setters, and
 * each setter raises PropertyChanged only when the new value differs. OnLoaded opens one mandant
 * database context and inside it loads the mandant settings, the language count and every
 * selection list, and only then loads and post-processes the starting Lohnart. After the context
 * is closed it marks the form unchanged, closes the help popup and applies read-only state,
 * tooltips, title and focus. Any exception in this sequence is logged, not rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
	/// <summary>
	/// Klasse <c>UCLohnartDetailViewModel</c> Viewmodel für UCLohnartDetail
	/// Neu: - Bei allen Lohnarten Fibu-Verknüpfung aus Mandantenstammdatei einlesen
	/// </summary>
	public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
	{
		#region Properties

		#region Ebene-Help

		/// <summary>
		/// Held as a bool, unlike the Visibility-typed flags that follow, so a binding to it
		/// receives true or false rather than a Visibility value.
		/// </summary>
		public bool VisibilityPeriodizitaetMonat
		{
			get
			{
				return _visibilityPeriodizitaetMonat;
			}

			set
			{
				// Returning early on an equal value keeps PropertyChanged from firing, so bound
				// controls are not refreshed and handlers are not rerun when nothing changed; the
				// same guard is used by every setter here.
				if (_visibilityPeriodizitaetMonat == value)
				{
					return;
				}

				_visibilityPeriodizitaetMonat = value;
				OnPropertyChanged(VisibilityPeriodizitaetMonatPropertyName);
			}
		}

		public System.Windows.Visibility VisibilityLohnausweisZiffer15
		{
			get
			{
				return _visibilityLohnausweisZiffer15;
			}

			set
			{
				if (_visibilityLohnausweisZiffer15 == value)
				{
					return;
				}

				_visibilityLohnausweisZiffer15 = value;
				OnPropertyChanged(VisibilityLohnausweisZiffer15PropertyName);
			}
		}

		public System.Windows.Visibility VisibilityQSTHarmonisierung
		{
			get
			{
				return _visibilityQSTHarmonisierung;
			}

			set
			{
				if (_visibilityQSTHarmonisierung == value)
				{
					return;
				}

				_visibilityQSTHarmonisierung = value;
				OnPropertyChanged(VisibilityQSTHarmonisierungPropertyName);
			}
		}

		public System.Windows.Visibility VisibilityQSTVorHarmonisierung
		{
			get
			{
				return _visibilityQSTVorHarmonisierung;
			}

			set
			{
				if (_visibilityQSTVorHarmonisierung == value)
				{
					return;
				}

				_visibilityQSTVorHarmonisierung = value;
				OnPropertyChanged(VisibilityQSTVorHarmonisierungPropertyName);
			}
		}

		/// <summary>
		/// Sets and gets the HelpPlacementTarget property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public System.Windows.UIElement HelpPlacementTarget
		{
			get
			{
				return _helpPlacementTarget;
			}

			set
			{
				// UIElement has no overloaded equality, so this is a reference check: assigning
				// the same element again does nothing, while any other instance raises the event.
				if (_helpPlacementTarget == value)
				{
					return;
				}

				_helpPlacementTarget = value;
				OnPropertyChanged(HelpPlacementTargetPropertyName);
			}
		}

		/// <summary>
		/// Sets and gets the HelpIsOpen property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public bool HelpIsOpen
		{
			get
			{
				return _helpIsOpen;
			}

			set
			{
				if (_helpIsOpen == value)
				{
					return;
				}

				_helpIsOpen = value;
				OnPropertyChanged(HelpIsOpenPropertyName);
			}
		}

		/// <summary>
		/// Sets and gets the HelpStyle property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public System.Windows.Style HelpStyle
		{
			get
			{
				return _helpStyle;
			}

			set
			{
				if (_helpStyle == value)
				{
					return;
				}

				_helpStyle = value;
				OnPropertyChanged(HelpStylePropertyName);
			}
		}

		/// <summary>
		/// Sets and gets the HelpContent property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public object HelpContent
		{
			get
			{
				return _helpContent;
			}

			set
			{
				// Comparing two object values with == checks references, so two separately boxed
				// but equal values, such as two boxed 5s, count as different and still raise the
				// event.
				if (_helpContent == value)
				{
					return;
				}

				_helpContent = value;
				OnPropertyChanged(HelpContentPropertyName);
			}
		}

		public string HelpText
		{
			get
			{
				return _helpText;
			}

			set
			{
				// String == compares contents, so assigning an equal text held in a different
				// instance is treated as no change.
				if (_helpText == value)
				{
					return;
				}

				_helpText = value;
				OnPropertyChanged(HelpTextPropertyName);
			}
		}

		/// <summary>
		/// Sets and gets the HelpContentIsVisible property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public bool HelpContentIsVisible
		{
			get
			{
				return _helpContentIsVisible;
			}

			set
			{
				if (_helpContentIsVisible == value)
				{
					return;
				}

				_helpContentIsVisible = value;
				OnPropertyChanged(HelpContentIsVisiblePropertyName);
			}
		}

		public System.Windows.TextWrapping HelpTextWrapping
		{
			get
			{
				return _helpTextWrappping;
			}

			set
			{
				if (_helpTextWrappping == value)
				{
					return;
				}

				_helpTextWrappping = value;
				OnPropertyChanged(HelpTextWrappingPropertyName);
			}
		}

		#endregion Ebene-Help
		#region ErrorValidation

		/// <summary>
		/// Überprüft die allgemeine Richtigkeit aller einzugebenden Felder
		/// </summary>
		public bool AllPropertiesValid
		{
			get
			{
				return _allPropertiesValid;
			}

			set
			{
				// The setter only stores and announces the flag; it does not check any field
				// itself.
				if (_allPropertiesValid == value)
				{
					return;
				}

				_allPropertiesValid = value;
				OnPropertyChanged(AllPropertiesValidPropertyName);
			}
		}

		#endregion ErrorValidation
		#region NullText

		/// <summary>
		/// Sets and gets the NullText property.
		/// Changes to that property's value raise the PropertyChanged event.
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
		#endregion NullText
		#endregion Properties
		#region Methoden


		#region Bewegung
		/// <summary>
		/// Prozedur <c>OnLoaded</c> Änderungen müssen in inLoaded übernommen oder separiert werden
		/// </summary>
		private void OnLoaded()
		{
			try
			{
				// The Enter-as-Tab setting is copied once per load, so a later change to the user
				// configuration takes effect only when OnLoaded runs again.
				EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

				// The context is disposed when this block ends, so every query that needs it,
				// including the post-processing of the loaded Lohnart, must run inside the block.
				using (AOMandantLohnContextCore dbcontext = new(AALGlobal.GLDatenbankMandantConnectionString))
				{
					// The connection is checked before the first query, so a failure surfaces here
					// and is handled by the catch below.
					AOMandantLohnContextCore.CheckDbConnectionOpen(dbcontext);
					// Mandant settings are read before the Fibu account list is built, because
					// FibuVerknuepfung is passed into that query.
					GetMandantLohnEinstellungen();
					MAnzahlSprachen = AMADBLOSprache.Count();

					// Fibu accounts are selected relative to 1 January of the global payroll
					// calendar year; for year Y this is Y-01-01.
					DateTime kalenderjahrBeginn = new(AALGlobal.GLLOKalenderJahr, 1, 1);

					// Wrapping the result in an ObservableCollection gives bound lists change
					// notification for later additions or removals.
					ListFibuKonten = new ObservableCollection<AALStrukFibuKonto>(AOUTools.GetListFibuKonten(dbcontext, FibuVerknuepfung, kalenderjahrBeginn));

					ListLohnartTyp = AOLOLohnartTyp.GetListLohnartTyp();
					ListBerechnungsMengeAnsatzSubTyp = AOLOLohnartBerechnungsMengeAnsatzSubTyp.GetListLohnartBerechungsMengeAnsatzSubTyp();
					ListBerechnungsProzentSubTyp = AOLOLohnartBerechnungsProzentSubTyp.GetListLohnartBerechungsProzentSubTyp();
					ListBerechnungsFAKZulageSubTyp = AOLOLohnartBerechnungsFAKZulageSubTyp.GetListLohnartBerechungsFAKZulageSubTyp();
					ListBerechnungsAutomatischSubTyp = AOLOLohnartBerechnungsAutomatischSubTyp.GetListLohnartBerechungsAutomatischSubTyp();
					ListBerechnungsAutomatischStundenlohn = AOLOLohnartBerechnungsAutomatischStundenlohn.GetListLohnartBerechungsAutomatischStundenlohn();
					ListBerechnungsTotaleSubTyp = AOLOLohnartBerechnungsTotaleSubTyp.GetListLohnartBerechungsTotaleSubTyp();
					ListPlusMinusTyp = AOLOLohnartPlusMinusTyp.GetListLohnartPlusMinusTyp();
					ListBruttoNettoLohnkomponente = AOLOLohnartBruttoNettoLohnkomponente.GetListLohnartBruttoNettoLohnkomponente();
					// This list and the Auszahlungsrelevant Lohnart list are queried from the open
					// context for the current calendar year, whereas the other lists here are
					// obtained without it.
					ListBruttoNettoLohnkomponenteLohnart = AMADBLOLohnart.SelectAllAutomHilfslohnart(dbcontext, AALGlobal.GLLOKalenderJahr, 10, 4, 2);
					ListPeriodizitaet = AOLOLohnartPeriodizitaet.GetListLohnartPeriodizitaet();
					ListAuszahlungsrelevant = AOLOLohnartAuszahlungsrelevant.GetListLohnartAuszahlungsrelevant();
					ListAuszahlungsrelevantLohnart = AMADBLOLohnart.SelectAll(dbcontext, AALGlobal.GLLOKalenderJahr, 30, 7, 0, 0);
					ListBVGPflichtigTyp = AOLOLohnartBVGPflichtigTyp.GetListLohnartBVGPflichtigTyp();
					ListQStDetail = AOLOQSTDetailCode.GetListQSTDetailCodeBruttolohn();
					ListQStDetailAbzuege = AOLOQSTDetailCode.GetListQSTDetailCodeAbzuege();
					ListQStDetailSonstigeZulagen = AOLOQSTDetailCode.GetListQSTDetailCodeSonstigeZulagen();
					ListQSTSatzbestimmungTyp = AOLOLohnartQSTSatzbestimmungsTyp.GetListLohnartQSTSatzbestimmungsTyp();
					ListQSTAusscheidungAuslandtageTyp = AOLOLohnartQSTAusscheidungAuslandtageTyp.GetListLohnartQSTAusscheidungAuslandtageTyp();
					ListLohnausweisZiffer = AOLOLohnausweisZiffer.GetListLohnausweisZiffer();
					ListLohnausweisZiffer15AusgabeArt = AOLOLohnartZiffer15AusgabeArt.GetListLohnartLohnausweisZiffer15AusgabeArt();
					ListStatistikJahr = AOLOStatistikJahr.GetListStatistikJahr();
					ListStatistikOktober = AOLOStatistikOktober.GetListStatistikOktober();
					ListStatistikArbeitszeit = AOLOStatistikArbeitszeit.GetListStatistikArbeitszeit();
					ListBerechnungsProzentReferenz = AOLOLohnartProzentGeschaeftsfall.GetListProzentGeschaeftsfall();
					// The Lohnart is loaded only after all selection lists exist, and its
					// post-processing follows while the context is still open.
					GetLohnart(StartLohnart);
					GetLohnartNachbearbeiten(dbcontext);

				}
				// Cleared after loading so the form starts as unchanged, whatever the loading
				// steps set.
				MDataChanged = false;

				// The help popup is reset to closed and empty so no help content from an earlier
				// state is shown.
				HelpContentIsVisible = false;
				HelpIsOpen = false;
				HelpContent = null;

				// Read-only state is applied after the data is loaded, then tooltips, title and
				// focus are set in that order.
				SetNurAnzeigen();

				SetToolTipText();
				SetTitel();
				SetFocus();

			}
			catch (Exception ex)
			{
				// Only the innermost exception is logged; steps after the failing line are
				// skipped, so for example MDataChanged may stay set, while the using block still
				// disposes the context.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
			}



		}

		#endregion Bewegung

		#endregion Methoden
	}
}
