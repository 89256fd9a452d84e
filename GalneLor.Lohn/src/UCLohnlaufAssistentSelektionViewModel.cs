/*
 * Chooses the employees of the run from the basics page's type and period. Weiter builds a key
 * from the type, year and period and calls MitarbeiterLesen only when the key differs from the
 * last one read. MitarbeiterLesen fills ListMitarbeiterAusgewaehlt, empties ListMitarbeiter and
 * gives each employee the employment period used in the run. The four commands move employees
 * between the two collections, and each move ends in RefreshCommands, which re-evaluates the
 * buttons and CanNext.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Employee selection page of the payroll run wizard. A normal run (type 10) offers the
    /// employees employed in the chosen period, a run after exit (type 20) those who left before
    /// it. When a run is extended, employees already in that run are left out. All offered
    /// employees start selected; the later pages work on ListMitarbeiterAusgewaehlt.
    /// </summary>
    public class UCLohnlaufAssistentSelektionViewModel : WizardSeiteBase
    {
        // Type, year and period the lists were read for; Weiter reads again only when these change.
        private string MGelesenFuer = null;

        /// <summary>
        /// The can-execute lambdas read the collections as they are at call time. Buttons only
        /// update when NotifyCanExecuteChanged is raised, as the selection setters and
        /// RefreshCommands do.
        /// </summary>
        public UCLohnlaufAssistentSelektionViewModel()
        {
            AuswaehlenCommand = new RelayCommand(AuswaehlenExecute, () => SelectedMitarbeiter != null);
            AlleAuswaehlenCommand = new RelayCommand(AlleAuswaehlenExecute, () => ListMitarbeiter.Count > 0);
            EntfernenCommand = new RelayCommand(EntfernenExecute, () => SelectedMitarbeiterAusgewaehlt != null);
            AlleEntfernenCommand = new RelayCommand(AlleEntfernenExecute, () => ListMitarbeiterAusgewaehlt.Count > 0);
        }

        #region Properties
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        public override string Description
        { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_MitarbeiterSelektion; } }

        public override string Header
        { get { return AOResource.TXT_Mitarbeiterselektion; } }

        public RelayCommand AuswaehlenCommand { get; private set; }
        public RelayCommand AlleAuswaehlenCommand { get; private set; }
        public RelayCommand EntfernenCommand { get; private set; }
        public RelayCommand AlleEntfernenCommand { get; private set; }

        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set { if (_fontFamily == value) return; _fontFamily = value; OnPropertyChanged(FontFamilyPropertyName); }
        }

        public const string ListMitarbeiterPropertyName = "ListMitarbeiter";
        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
        /// <summary>
        /// Offered but not selected employees.
        /// </summary>
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiter
        {
            get { return _listMitarbeiter; }
            set { if (_listMitarbeiter == value) return; _listMitarbeiter = value; OnPropertyChanged(ListMitarbeiterPropertyName); }
        }

        public const string ListMitarbeiterAusgewaehltPropertyName = "ListMitarbeiterAusgewaehlt";
        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiterAusgewaehlt = new ObservableCollection<AMAMOLOMitarbeiter>();
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiterAusgewaehlt
        {
            get { return _listMitarbeiterAusgewaehlt; }
            set { if (_listMitarbeiterAusgewaehlt == value) return; _listMitarbeiterAusgewaehlt = value; OnPropertyChanged(ListMitarbeiterAusgewaehltPropertyName); }
        }

        public const string SelectedMitarbeiterPropertyName = "SelectedMitarbeiter";
        private AMAMOLOMitarbeiter _selectedMitarbeiter;
        public AMAMOLOMitarbeiter SelectedMitarbeiter
        {
            get { return _selectedMitarbeiter; }
            // Only the Select button depends on this selection, so only its state is refreshed.
            set { if (_selectedMitarbeiter == value) return; _selectedMitarbeiter = value; OnPropertyChanged(SelectedMitarbeiterPropertyName); AuswaehlenCommand.NotifyCanExecuteChanged(); }
        }

        public const string SelectedMitarbeiterAusgewaehltPropertyName = "SelectedMitarbeiterAusgewaehlt";
        private AMAMOLOMitarbeiter _selectedMitarbeiterAusgewaehlt;
        public AMAMOLOMitarbeiter SelectedMitarbeiterAusgewaehlt
        {
            get { return _selectedMitarbeiterAusgewaehlt; }
            set { if (_selectedMitarbeiterAusgewaehlt == value) return; _selectedMitarbeiterAusgewaehlt = value; OnPropertyChanged(SelectedMitarbeiterAusgewaehltPropertyName); EntfernenCommand.NotifyCanExecuteChanged(); }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Called when the wizard moves onto this page: reads the employees for the type and period
        /// of the basics page, unless they were already read for the same ones.
        /// </summary>
        public void Weiter()
        {
            // Without a parent, basics, period or type nothing is read, and CanNext keeps its
            // earlier value.
            UCLohnlaufAssistentGrundlagenViewModel lGrundlagen = ParentViewModel?.MLohnlaufAssistentGrundlagenViewModel;
            if (lGrundlagen == null || lGrundlagen.SelectedAbrechnungsPeriode == null || lGrundlagen.LohnlaufTypSelectedItem == null)
            {
                return;
            }

            // The key is built as type/year/period ID, so type 10, period 3 gives "10/<year>/3".
            // Dates and InklMitarbeiterLohndaten are not part of the key, so changing them does
            // not read again. Coming back with the same key keeps the user's manual moves.
            string lFuer = lGrundlagen.LohnlaufTypSelectedItem.ID + "/" + lGrundlagen.SelectedAbrechnungsPeriode.AMAKJJahr + "/" + lGrundlagen.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
            if (lFuer != MGelesenFuer)
            {
                MitarbeiterLesen(lGrundlagen.LohnlaufTypSelectedItem.ID, lGrundlagen.SelectedAbrechnungsPeriode);
                // The key is stored even if MitarbeiterLesen logged an error, so the same key is
                // not read again.
                MGelesenFuer = lFuer;
            }
            CheckCanNext();
        }

        private void MitarbeiterLesen(int pLohnlaufTyp, AMAMOLOAbrechnungsPeriode pPeriode)
        {
            try
            {
                // Reset in the finally block, so the wait cursor ends even when reading fails.
                AALGlobal.SetMouseCursorToWait();
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                    List<AMAMOLOMitarbeiter> lListe;
                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                    {
                        // 3 = left before the reference date
                        lListe = [.. AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(lContext, (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige, pPeriode.AMAAPDatumVon, null, null)];
                    }
                    else
                    {
                        // 4 = employed at some time in the range
                        lListe = [.. AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(lContext, (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktivenVovBis, null, pPeriode.AMAAPDatumVon, pPeriode.AMAAPDatumBis)];
                    }

                    // ParentViewModel cannot be null here, because Weiter only calls this method
                    // when it found the basics page through it.
                    if (ParentViewModel.StartLohndatenKopf != null)
                    {
                        // Takes the employee IDs already in the start run; matching employees are
                        // dropped from the offered list.
                        List<int> lVorhanden = AMADBLOLohndatenMitarbeiter.SelectAll(lContext, ParentViewModel.StartLohndatenKopf).Select(s => s.AMAMIMitarbeiterID).ToList();
                        lListe = lListe.Where(w => !lVorhanden.Contains(w.AMAMIMitarbeiterID)).ToList();
                    }

                    // Each employee carries the employment period of the run (the checks and the run read it by
                    // EinAustrittID): the newest that overlaps the period, after exit the newest that ended
                    // before it. The employment-period page changes it for employees with several.
                    foreach (AMAMOLOMitarbeiter lMitarbeiter in lListe)
                    {
                        // Both branches order by entry date, newest first. After exit, an open
                        // stint (exit null) never passes the lifted less-than comparison. So for
                        // an employee with one closed stint that ended before DatumVon and one
                        // open stint, a normal run takes the open stint and a run after exit takes
                        // the closed one.
                        AMAMOLOMitarbeiterEinAustritt lEinAustritt = lMitarbeiter.AMAMOListEinAustritt?.Where(w => pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt
                            ? w.AMAAEDatumAustritt < pPeriode.AMAAPDatumVon
                            : w.AMAAEDatumEintritt <= pPeriode.AMAAPDatumBis && (w.AMAAEDatumAustritt == null || w.AMAAEDatumAustritt >= pPeriode.AMAAPDatumVon))
                            .OrderByDescending(o => o.AMAAEDatumEintritt).FirstOrDefault();
                        // Employees with no matching stint, or with no stint list at all, keep
                        // whatever EinAustrittID and employment dates they had when read.
                        if (lEinAustritt != null)
                        {
                            lMitarbeiter.EinAustrittID = lEinAustritt.AMAAEEinAustrittID;
                            lMitarbeiter.BeschaeftigungVon = lEinAustritt.AMAAEDatumEintritt;
                            lMitarbeiter.BeschaeftigungBis = lEinAustritt.AMAAEDatumAustritt;
                        }
                    }

                    // New collection instances replace the old ones. All employees start selected,
                    // sorted by name and then first name, and nothing is left on the offered side.
                    ListMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
                    ListMitarbeiterAusgewaehlt = new ObservableCollection<AMAMOLOMitarbeiter>(lListe.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname));
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                // Runs in finally, so the buttons and Next match the lists even after a failed
                // read.
                RefreshCommands();
            }
        }

        private void AuswaehlenExecute()
        {
            // Taken into a local first, because the item is removed from the bound list and
            // SelectedMitarbeiter is cleared before the step ends.
            AMAMOLOMitarbeiter lMitarbeiter = SelectedMitarbeiter;
            ListMitarbeiter.Remove(lMitarbeiter);
            ListMitarbeiterAusgewaehlt.Add(lMitarbeiter);
            SelectedMitarbeiter = null;
            RefreshCommands();
        }

        private void AlleAuswaehlenExecute()
        {
            // Iterates over a copy. Employees are appended in the offered list's order, after
            // those already selected, so the selected list is no longer sorted by name.
            foreach (AMAMOLOMitarbeiter lMitarbeiter in ListMitarbeiter.ToList())
            {
                ListMitarbeiterAusgewaehlt.Add(lMitarbeiter);
            }
            ListMitarbeiter.Clear();
            RefreshCommands();
        }

        private void EntfernenExecute()
        {
            AMAMOLOMitarbeiter lMitarbeiter = SelectedMitarbeiterAusgewaehlt;
            ListMitarbeiterAusgewaehlt.Remove(lMitarbeiter);
            // Appended at the end of the offered list, not in name order.
            ListMitarbeiter.Add(lMitarbeiter);
            SelectedMitarbeiterAusgewaehlt = null;
            RefreshCommands();
        }

        private void AlleEntfernenExecute()
        {
            // Iterates over a copy, because the selected list is cleared after the loop.
            foreach (AMAMOLOMitarbeiter lMitarbeiter in ListMitarbeiterAusgewaehlt.ToList())
            {
                ListMitarbeiter.Add(lMitarbeiter);
            }
            ListMitarbeiterAusgewaehlt.Clear();
            RefreshCommands();
        }

        /// <summary>
        /// Called after every move, so each button and Next reflect the new counts and selections.
        /// </summary>
        private void RefreshCommands()
        {
            AuswaehlenCommand.NotifyCanExecuteChanged();
            AlleAuswaehlenCommand.NotifyCanExecuteChanged();
            EntfernenCommand.NotifyCanExecuteChanged();
            AlleEntfernenCommand.NotifyCanExecuteChanged();
            CheckCanNext();
        }

        /// <summary>
        /// A run needs at least one selected employee.
        /// </summary>
        private void CheckCanNext()
        {
            // Emptying the selected list turns Next off.
            CanNext = ListMitarbeiterAusgewaehlt != null && ListMitarbeiterAusgewaehlt.Count > 0;
        }
        #endregion
    }
}
