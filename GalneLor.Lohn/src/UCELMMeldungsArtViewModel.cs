/*
 * Keeps the declaration type as two flags and a period picked from a list that is read once from
 * the client payroll database for the wizard's calendar year. Every setter of type or period ends
 * in MeldungsArtGeaendert, which recomputes CanNext and, once a parent wizard is attached, the
 * header. The parent supplies the start year and the header prefix.
 * TestNochNichtKontrollierteLohnabrechungenVorhanden checks whatever type and period are chosen at
 * the moment it is called. InitMeldungsArtDaten brings the page back to its empty start state.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// First page of the ELM wizard: annual or monthly declaration, and for a monthly one the
    /// accounting period. Every change of type or period sets MMeldungsArtGeaendert, so the
    /// recipient page reloads its list on the next Weiter.
    /// </summary>
    public class UCELMMeldungsArtViewModel : WizardSeiteBase1
    {
        /// <summary>
        /// The setters keep the two flags from both being true, but both can be false: at start and
        /// after InitMeldungsArtDaten.
        /// </summary>
        private bool _isCheckedJahresmeldung;
        private bool _isCheckedMonatsmeldung;
        /// <summary>
        /// Starts empty, not null, so the first OnLoaded fills it.
        /// </summary>
        private ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
        private AMAMOLOAbrechnungsPeriode _selectedAbrechnungsPeriode;

        /// <summary>
        /// True while the recipients must be read again for the chosen type or period.
        /// </summary>
        public bool MMeldungsArtGeaendert = true;

        /// <summary>
        /// Next stays off until MeldungsArtGeaendert finds a complete choice.
        /// </summary>
        public UCELMMeldungsArtViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            ShowBack = false;
            CanBack = false;
            CanNext = false;
        }

        public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

        public override string Description
        {
            get { return AOResource.TXT_Meldungsart; }
        }

        public RelayCommand LoadedCommand { get; private set; }

        public bool IsCheckedJahresmeldung
        {
            get { return _isCheckedJahresmeldung; }
            set
            {
                if (_isCheckedJahresmeldung == value) return;
                _isCheckedJahresmeldung = value;
                OnPropertyChanged(nameof(IsCheckedJahresmeldung));
                // The field is assigned before the other flag is cleared, so the nested setter's
                // MeldungsArtGeaendert already sees the new state. Example: monthly is on and
                // annual is set on; clearing monthly computes CanNext true, then this setter
                // computes it again with the same result.
                if (value) IsCheckedMonatsmeldung = false;
                MeldungsArtGeaendert();
            }
        }

        public bool IsCheckedMonatsmeldung
        {
            get { return _isCheckedMonatsmeldung; }
            set
            {
                if (_isCheckedMonatsmeldung == value) return;
                _isCheckedMonatsmeldung = value;
                OnPropertyChanged(nameof(IsCheckedMonatsmeldung));
                if (value) IsCheckedJahresmeldung = false;
                MeldungsArtGeaendert();
            }
        }

        public ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode
        {
            get { return _listAbrechnungsPeriode; }
            set
            {
                if (_listAbrechnungsPeriode == value) return;
                _listAbrechnungsPeriode = value;
                OnPropertyChanged(nameof(ListAbrechnungsPeriode));
            }
        }

        public AMAMOLOAbrechnungsPeriode SelectedAbrechnungsPeriode
        {
            get { return _selectedAbrechnungsPeriode; }
            set
            {
                if (_selectedAbrechnungsPeriode == value) return;
                _selectedAbrechnungsPeriode = value;
                OnPropertyChanged(nameof(SelectedAbrechnungsPeriode));
                // Choosing a period also counts as a change while annual is selected, although the
                // period is then not used.
                MeldungsArtGeaendert();
            }
        }

        /// <summary>
        /// Runs on each load, but the periods are fetched only while the list is empty, so coming
        /// back to the page keeps the list and the selection. On a database error the fault is
        /// logged and the list stays empty.
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                Header = SetHeader();
                if (ListAbrechnungsPeriode == null || ListAbrechnungsPeriode.Count == 0)
                {
                    using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                        ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAll(lContext, GetKalenderjahr(), AALGlobal.GLBenutzerKonfigurationen.Sprache);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void MeldungsArtGeaendert()
        {
            MMeldungsArtGeaendert = true;
            // Without a parent there is no header prefix, so the header is left as it is.
            if (ParentViewModel != null)
            {
                Header = SetHeader();
            }
            // A monthly declaration needs its period before the wizard can go on.
            CanNext = IsCheckedJahresmeldung || (IsCheckedMonatsmeldung && SelectedAbrechnungsPeriode != null);
        }

        /// <summary>
        /// The parent's start year wins when it is positive. Example: a StartKalenderjahr of 0
        /// falls back to the global payroll year.
        /// </summary>
        private int GetKalenderjahr()
        {
            if (ParentViewModel != null && ParentViewModel.StartKalenderjahr > 0)
            {
                return ParentViewModel.StartKalenderjahr;
            }
            return AALGlobal.GLLOKalenderJahr;
        }

        /// <summary>
        /// The equality guards make these assignments do nothing when the values are already
        /// cleared, so the flag and CanNext are also set directly.
        /// </summary>
        public void InitMeldungsArtDaten()
        {
            IsCheckedJahresmeldung = false;
            IsCheckedMonatsmeldung = false;
            SelectedAbrechnungsPeriode = null;
            MMeldungsArtGeaendert = true;
            CanNext = false;
        }

        /// <summary>
        /// Error is true when pay slips of the declared year (or of the chosen period for a monthly
        /// declaration) are not yet checked; the message fits the chosen type. A database fault is
        /// logged and leaves Error false.
        /// </summary>
        public AALStrukError TestNochNichtKontrollierteLohnabrechungenVorhanden()
        {
            AALStrukError lStrukError = new AALStrukError();
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // A monthly choice without a period matches neither branch, so no check runs
                    // and Error stays false.
                    if (IsCheckedMonatsmeldung && SelectedAbrechnungsPeriode != null)
                    {
                        if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(lContext, SelectedAbrechnungsPeriode.AMAKJJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID, null) > 0)
                        {
                            lStrukError.Error = true;
                            lStrukError.Message = AOResource.MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Monatsmeldung;
                        }
                    }
                    else if (IsCheckedJahresmeldung)
                    {
                        if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(lContext, GetKalenderjahr(), null, null) > 0)
                        {
                            lStrukError.Error = true;
                            lStrukError.Message = AOResource.MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Jahresmeldung;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return lStrukError;
        }

        /// <summary>
        /// Example: a parent prefix "X" gives "X - " followed by the Meldungsart text. With no
        /// parent or an empty prefix, only that text is returned.
        /// </summary>
        public string SetHeader()
        {
            string lHeader = string.Empty;
            if (ParentViewModel != null)
            {
                lHeader = ParentViewModel.SetHeaderAllgemein();
            }
            return string.IsNullOrEmpty(lHeader) ? AOResource.TXT_Meldungsart : lHeader + " - " + AOResource.TXT_Meldungsart;
        }
    }
}
