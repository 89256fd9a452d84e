/*
 * Sets the basics of a new payroll run and proposes missing values. The constructor binds
 * LoadedCommand to OnLoaded, which calls InitGrundlagenDaten only while no periods are loaded.
 * InitGrundlagenDaten reads the periods and then fills the properties through their setters, so
 * the setters' side effects run in that order. The period setter proposes dates and a run number
 * with a second database read, unless NurAnzeigen is already true. The type and period setters
 * call SetDataChanged and CheckCanNext, which keep the later pages' reload flags and the wizard's
 * CanNext in step.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// First page of the payroll run wizard: run type, pay period, dates, description and payslip
    /// note of the new run. When the wizard extends a run (StartLohndatenKopf set) the values come
    /// from that run and cannot be changed. A change of type or period marks the later pages for
    /// reloading through the MDataChanged flags.
    /// </summary>
    public class UCLohnlaufAssistentGrundlagenViewModel : WizardSeiteBase
    {
        /// <summary>
        /// Set when type or period change; the tasks, ELM validation and after-exit pages reload
        /// on their next Loaded and reset their flag. All start true, so the first visit reads.
        /// </summary>
        public bool MDataChangedAufgaben = true;
        public bool MDataChangedValidierungELMMeldung = true;
        public bool MDataChangedLohnNachAustritt = true;

        /// <summary>
        /// As the first page it has no Back; Next stays off until CheckCanNext finds a type, a
        /// period and both dates.
        /// </summary>
        public UCLohnlaufAssistentGrundlagenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            ShowBack = false;
            CanBack = false;
            CanNext = false;
        }

        #region Properties
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        public override string Description
        { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_Grundlagen; } }

        public override string Header
        { get { return AOResource.TXT_Grundlagen; } }

        public RelayCommand LoadedCommand { get; private set; }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once when the page is built; later changes to the user configuration do not reach
        /// this property.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set { if (_fontFamily == value) return; _fontFamily = value; OnPropertyChanged(FontFamilyPropertyName); }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        /// <summary>
        /// True when the wizard extends an existing run: the basics are then those of that run.
        /// </summary>
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            // NurAnzeigenInvers changes only here and always holds the negation; the field
            // defaults (false and true) already match.
            set { if (_nurAnzeigen == value) return; _nurAnzeigen = value; OnPropertyChanged(NurAnzeigenPropertyName); NurAnzeigenInvers = !value; }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = true;
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
            set { if (_nurAnzeigenInvers == value) return; _nurAnzeigenInvers = value; OnPropertyChanged(NurAnzeigenInversPropertyName); }
        }

        public const string ListLohnlaufTypPropertyName = "ListLohnlaufTyp";
        /// <summary>
        /// The list of run types is built once, when the field is initialised, and never read again
        /// from its source.
        /// </summary>
        private List<AOLOLohnlaufTyp> _listLohnlaufTyp = AOLOLohnlaufTyp.GetListLohnlaufTyp();
        public List<AOLOLohnlaufTyp> ListLohnlaufTyp
        {
            get { return _listLohnlaufTyp; }
            set { if (_listLohnlaufTyp == value) return; _listLohnlaufTyp = value; OnPropertyChanged(ListLohnlaufTypPropertyName); }
        }

        public const string LohnlaufTypSelectedItemPropertyName = "LohnlaufTypSelectedItem";
        private AOLOLohnlaufTyp _lohnlaufTypSelectedItem;
        public AOLOLohnlaufTyp LohnlaufTypSelectedItem
        {
            get { return _lohnlaufTypSelectedItem; }
            set
            {
                if (_lohnlaufTypSelectedItem == value) return;
                _lohnlaufTypSelectedItem = value;
                OnPropertyChanged(LohnlaufTypSelectedItemPropertyName);
                // A cleared type (null) also marks the later pages for reloading and turns Next
                // off.
                SetDataChanged();
                CheckCanNext();
            }
        }

        public const string ListAbrechnungsPeriodePropertyName = "ListAbrechnungsPeriode";
        private ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
        public ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode
        {
            get { return _listAbrechnungsPeriode; }
            set { if (_listAbrechnungsPeriode == value) return; _listAbrechnungsPeriode = value; OnPropertyChanged(ListAbrechnungsPeriodePropertyName); }
        }

        public const string SelectedAbrechnungsPeriodePropertyName = "SelectedAbrechnungsPeriode";
        private AMAMOLOAbrechnungsPeriode _selectedAbrechnungsPeriode;
        /// <summary>
        /// A new period proposes its last day as billing and payout date and the next free run
        /// number of that period.
        /// </summary>
        public AMAMOLOAbrechnungsPeriode SelectedAbrechnungsPeriode
        {
            get { return _selectedAbrechnungsPeriode; }
            set
            {
                if (_selectedAbrechnungsPeriode == value) return;
                _selectedAbrechnungsPeriode = value;
                OnPropertyChanged(SelectedAbrechnungsPeriodePropertyName);
                // Choosing a new period overwrites dates the user edited and recalculates LaufNr.
                // In display-only mode, or when the period is cleared, the dates and number are
                // left as they are.
                if (value != null && NurAnzeigen == false)
                {
                    AbrechnungsDatum = value.AMAAPDatumBis;
                    AuszahlungsDatum = value.AMAAPDatumBis;
                    LaufNr = GetNaechsteLaufNr(value);
                }
                SetDataChanged();
                CheckCanNext();
            }
        }

        public const string AbrechnungsDatumPropertyName = "AbrechnungsDatum";
        private DateTime? _abrechnungsDatum;
        public DateTime? AbrechnungsDatum
        {
            get { return _abrechnungsDatum; }
            // Date changes only re-check Next. They do not call SetDataChanged, so the later pages
            // are not marked for reloading.
            set { if (_abrechnungsDatum == value) return; _abrechnungsDatum = value; OnPropertyChanged(AbrechnungsDatumPropertyName); CheckCanNext(); }
        }

        public const string AuszahlungsDatumPropertyName = "AuszahlungsDatum";
        private DateTime? _auszahlungsDatum;
        public DateTime? AuszahlungsDatum
        {
            get { return _auszahlungsDatum; }
            set { if (_auszahlungsDatum == value) return; _auszahlungsDatum = value; OnPropertyChanged(AuszahlungsDatumPropertyName); CheckCanNext(); }
        }

        public const string BeschreibungPropertyName = "Beschreibung";
        private string _beschreibung = string.Empty;
        public string Beschreibung
        {
            get { return _beschreibung; }
            set { if (_beschreibung == value) return; _beschreibung = value; OnPropertyChanged(BeschreibungPropertyName); }
        }

        public const string HinweistextLohnabrechnungPropertyName = "HinweistextLohnabrechnung";
        private string _hinweistextLohnabrechnung = string.Empty;
        public string HinweistextLohnabrechnung
        {
            get { return _hinweistextLohnabrechnung; }
            set { if (_hinweistextLohnabrechnung == value) return; _hinweistextLohnabrechnung = value; OnPropertyChanged(HinweistextLohnabrechnungPropertyName); }
        }

        public const string InklMitarbeiterLohndatenPropertyName = "InklMitarbeiterLohndaten";
        /// <summary>
        /// Nullable with a default of true. Any change marks the later pages for reloading, like a
        /// change of type or period.
        /// </summary>
        private bool? _inklMitarbeiterLohndaten = true;
        public bool? InklMitarbeiterLohndaten
        {
            get { return _inklMitarbeiterLohndaten; }
            set { if (_inklMitarbeiterLohndaten == value) return; _inklMitarbeiterLohndaten = value; OnPropertyChanged(InklMitarbeiterLohndatenPropertyName); SetDataChanged(); }
        }

        public const string LaufNrPropertyName = "LaufNr";
        private int _laufNr;
        public int LaufNr
        {
            get { return _laufNr; }
            // The run number is not part of the Next check; a period without earlier runs still
            // gets one from GetNaechsteLaufNr.
            set { if (_laufNr == value) return; _laufNr = value; OnPropertyChanged(LaufNrPropertyName); }
        }
        #endregion

        #region Methoden
        private void OnLoaded()
        {
            // Read once: going back to this page keeps what the user entered.
            if (ListAbrechnungsPeriode == null || ListAbrechnungsPeriode.Count == 0)
            {
                // If reading the periods failed, the list is still empty, so the next Loaded tries
                // again.
                InitGrundlagenDaten();
            }
        }

        /// <summary>
        /// Reads the periods of the current payroll year. For a new run the type is Normal and the
        /// first period not locked or closed is proposed; for an extension every value comes from the start run.
        /// </summary>
        public void InitGrundlagenDaten()
        {
            try
            {
                // This context is closed once the periods are read; GetNaechsteLaufNr, which the
                // period setter triggers, opens its own.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAll(lContext, AALGlobal.GLLOKalenderJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                }

                // Without a parent view model the page behaves as it does for a new run.
                AMAMOLOLohndatenKopf lStart = ParentViewModel?.StartLohndatenKopf;
                if (lStart == null)
                {
                    // Must come before the period is set, so that the period setter proposes the
                    // dates and run number.
                    NurAnzeigen = false;
                    // If no type has the Normal ID, the type stays null. The period chosen next is
                    // null when every period has a status of Gesperrt or higher. Either case
                    // leaves Next off.
                    LohnlaufTypSelectedItem = ListLohnlaufTyp.FirstOrDefault(f => f.ID == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal);
                    // The list comes latest first: the proposal is the earliest open period.
                    SelectedAbrechnungsPeriode = ListAbrechnungsPeriode.Where(f => f.AMAAPStatus < (int)AMAMOLOKalenderjahr.AMAMOEnumGJStatus.Gesperrt)
                        .OrderBy(o => o.AMAAPDatumVon).ThenBy(o => o.AMAAPPeriodeID).FirstOrDefault();
                }
                else
                {
                    // Set before the period, so the period setter skips its proposals and the
                    // start run's values assigned below are kept.
                    NurAnzeigen = true;
                    LohnlaufTypSelectedItem = ListLohnlaufTyp.FirstOrDefault(f => f.ID == lStart.AMALKLohnlaufTyp);
                    // If the start run's year and period are not in the list read for
                    // GLLOKalenderJahr, the period stays null and Next stays off. The dates below
                    // are still filled.
                    SelectedAbrechnungsPeriode = ListAbrechnungsPeriode.FirstOrDefault(f => f.AMAKJJahr == lStart.AMAKJJahr && f.AMAAPPeriodeID == lStart.AMAAPPeriodeID);
                    AbrechnungsDatum = lStart.AMALKAbrechnungsdatum;
                    AuszahlungsDatum = lStart.AMALKAuszahlungsdatum;
                    Beschreibung = lStart.AMALKBezeichnung;
                    HinweistextLohnabrechnung = lStart.AMALKHinweisLohnabrechnung;
                    InklMitarbeiterLohndaten = lStart.AMALKInklMitarbeiterLohndaten;
                    LaufNr = lStart.AMALKLaufNr;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not thrown again; properties set before the failure keep
                // their values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private static int GetNaechsteLaufNr(AMAMOLOAbrechnungsPeriode pPeriode)
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                // Adds one to the number SelectHoechsteLaufNr returns for the period's year and
                // period ID; for example, 2 gives run number 3.
                return AMADBLOLohndatenKopf.SelectHoechsteLaufNr(lContext, pPeriode.AMAKJJahr, pPeriode.AMAAPPeriodeID) + 1;
            }
        }

        /// <summary>
        /// Called by the type, period and InklMitarbeiterLohndaten setters. Only the pages that own
        /// the flags reset them.
        /// </summary>
        private void SetDataChanged()
        {
            MDataChangedAufgaben = true;
            MDataChangedValidierungELMMeldung = true;
            MDataChangedLohnNachAustritt = true;
        }

        /// <summary>
        /// Next needs a run type, a period and both dates.
        /// </summary>
        private void CheckCanNext()
        {
            // Description, payslip note and run number are not required.
            CanNext = LohnlaufTypSelectedItem != null && SelectedAbrechnungsPeriode != null && AbrechnungsDatum != null && AuszahlungsDatum != null;
        }
        #endregion
    }
}
