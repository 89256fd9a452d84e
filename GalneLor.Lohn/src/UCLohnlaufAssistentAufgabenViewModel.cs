/*
 * Lists the open payroll-relevant tasks for the accounting period chosen on the payroll-run
 * wizard's basics page, and decides whether the wizard may move past this page.
 * AlleOffenenAufgabenLesen reads the tasks through a short-lived client payroll context and
 * replaces ListOffeneAufgaben. That setter then recomputes CanNext through CheckAufgabenOKWeiter,
 * so any task assigned to the company blocks the next step, while employee tasks never do. The
 * commands open an employee or task detail (and reload afterwards), mark a task done, or reload
 * the list. ParentViewModel supplies the period and a dirty flag, so it must be set before the
 * page loads.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using static GalneLor.Model.AMAMOLOAufgabe;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// CanNext and OnPropertyChanged, used below, are not declared in this class and come from
    /// WizardSeiteBase.
    /// </summary>
    public class UCLohnlaufAssistentAufgabenViewModel : WizardSeiteBase
    {
        /// <summary>
        /// Each name constant is the string passed to OnPropertyChanged and must equal its
        /// property's name, or bindings miss the change.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Only the two detail CanExecute methods read this flag, and changing it does not re-query
        /// those commands.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once from the user configuration when the page is constructed; later changes to
        /// that configuration are not picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ListOffeneAufgabenPropertyName = "ListOffeneAufgaben";
        /// <summary>
        /// The loader replaces this collection with a new instance rather than refilling it, so the
        /// property setter and its CanNext recomputation run on every reload.
        /// </summary>
        private ObservableCollection<AMAMOLOAufgabe> _listOffeneAufgabenPropertyName = new ObservableCollection<AMAMOLOAufgabe>();

        public const string SelectedOffeneAufgabePropertyName = "SelectedOffeneAufgabe";
        private AMAMOLOAufgabe _selectedOffeneAufgabe;


        /// <summary>
        /// OnLoaded dereferences this without a null check, while the other methods test it and do
        /// nothing when it is null.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        public UCLohnlaufAssistentAufgabenViewModel()
        {
            // The CanExecute delegates that depend on the selection are re-queried in the
            // SelectedOffeneAufgabe setter; the refresh command can always execute.
            LoadedCommand = new RelayCommand(OnLoaded); 
            OffeneAufgabeMitarbeiterDetailCommand = new RelayCommand(OffeneAufgabeMitarbeiterDetailExecute, OffeneAufgabeMitarbeiterDetailCanExecute);
            OffeneAufgabeDetailCommand = new RelayCommand(OffeneAufgabeDetailExecute, OffeneAufgabeDetailCanExecute);
            OffeneAufgabeErledigtCommand = new RelayCommand(OffeneAufgabeErledigtDetailExecute, OffeneAufgabeErledigtDetailCanExecute);
            OffeneAufgabeAktualisierenCommand = new RelayCommand(OffeneAufgabeAktualisierenExecute, OffeneAufgabeAktualisierenCanExecute);
            // Receives the grid's unbound-column event args, so the grid can fetch the two image
            // columns from this view model.
            OffeneAufgabenCustomUnboundColumnDataCommand = new RelayCommand<GridColumnDataEventArgs>(OffeneAufgabenCustomUnboundColumnData);
        }

        public override string Description
        {
            get
            {
                return Resources.Resources.AOResource.TXT_LohnlaufWizard_Beschreibung_PendenteAufgaben;
            }
        }

        public override string Header
        {
            get
            {
                return Resources.Resources.AOResource.TXT_Aufgabe;
            }
        }

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand OffeneAufgabeMitarbeiterDetailCommand { get; private set; }

        public RelayCommand OffeneAufgabeDetailCommand { get; private set; }

        public RelayCommand OffeneAufgabeErledigtCommand { get; private set; }

        public RelayCommand OffeneAufgabeAktualisierenCommand { get; private set; }

        public RelayCommand<GridColumnDataEventArgs> OffeneAufgabenCustomUnboundColumnDataCommand { get; private set; }

        /// <summary>
        /// Sets and gets the NurAnzeigen property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }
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

        /// <summary>
        /// Sets and gets the NurAnzeigenInvers property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get
            {
                return _nurAnzeigenInvers;
            }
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

        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                if (_fontFamily == value)
                {
                    return;
                }
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        /// <summary>
        /// The setter compares references, so only assigning a different collection raises the
        /// change and recomputes CanNext; Clear or Remove on the current instance bypass it, and
        /// callers then must call CheckAufgabenOKWeiter themselves.
        /// </summary>
        public ObservableCollection<AMAMOLOAufgabe> ListOffeneAufgaben
        {
            get
            {
                return _listOffeneAufgabenPropertyName;
            }
            set
            {
                if (_listOffeneAufgabenPropertyName == value)
                {
                    return;
                }
                _listOffeneAufgabenPropertyName = value;
                OnPropertyChanged(ListOffeneAufgabenPropertyName);
                CheckAufgabenOKWeiter();
            }
        }

        public AMAMOLOAufgabe SelectedOffeneAufgabe
        {
            get
            {
                return _selectedOffeneAufgabe;
            }
            set
            {
                if (_selectedOffeneAufgabe == value)
                {
                    return;
                }
                _selectedOffeneAufgabe = value;
                OnPropertyChanged(SelectedOffeneAufgabePropertyName);
                // These three commands depend on the selection; the refresh command is left out
                // because its CanExecute is constant.
                OffeneAufgabeMitarbeiterDetailCommand.NotifyCanExecuteChanged();
                OffeneAufgabeDetailCommand.NotifyCanExecuteChanged();
                OffeneAufgabeErledigtCommand.NotifyCanExecuteChanged();
            }
        }

        #region Methoden

        /// <summary>
        /// Reloads only when the basics page has flagged a change, then resets the flag, so
        /// returning to this page without changes keeps the current list and selection.
        /// </summary>
        private void OnLoaded()
        {
            if (this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedAufgaben == true)
            {
                OffeneAufgabeAktualisierenExecute();
                this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedAufgaben = false;
            }
        }

        /// <summary>
        /// Enabled only outside display-only mode and only for a selected task whose assignment
        /// type equals the Mitarbeiter enum value, compared as an int.
        /// </summary>
        private bool OffeneAufgabeMitarbeiterDetailCanExecute()
        {
            if (this.NurAnzeigen == true)
                return false;
            if (this.SelectedOffeneAufgabe != null)
            {
                if (this.SelectedOffeneAufgabe.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the employee detail of the selected task, then reloads every open task for the
        /// period with a fresh context. The list therefore reflects the tasks' state after the
        /// detail closes. A task with no Mitarbeiter does nothing.
        /// </summary>
        private void OffeneAufgabeMitarbeiterDetailExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (this.SelectedOffeneAufgabe != null)
                {
                    if (this.SelectedOffeneAufgabe.Mitarbeiter != null)
                    {
                        AOLOTools.MitarbeiterDetailNeu(this.SelectedOffeneAufgabe.Mitarbeiter, AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusLohnlaufValidierung);

                        //Nach dem Detail auch alle noch offenene Aufgaben neu laden
                        if (this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                        {
                            // Each operation opens its own context and disposes it through using;
                            // no context is kept between commands.
                            using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                                this.AlleOffenenAufgabenLesen(lContextMandantLohn, this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the cursor is still reset in finally, so a
                // failed detail leaves the page usable with the old list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Any selected task qualifies, whatever its assignment type, unless the page is
        /// display-only.
        /// </summary>
        private bool OffeneAufgabeDetailCanExecute()
        {
            if (this.NurAnzeigen == true)
                return false;
            if (this.SelectedOffeneAufgabe != null)
            {
                return true;
            }
            return false;
        }
        private void OffeneAufgabeDetailExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (this.SelectedOffeneAufgabe != null)
                {
                    AOLOTools.AufgabeDetail(this.SelectedOffeneAufgabe, AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusLohnlaufValidierung);

                    //Nach dem Detail auch alle noch offenene Aufgaben neu laden
                    if (this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                    {
                        using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                            this.AlleOffenenAufgabenLesen(lContextMandantLohn, this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Depends only on the selection; unlike the detail commands it ignores NurAnzeigen.
        /// </summary>
        private bool OffeneAufgabeErledigtDetailCanExecute()
        {
            if (this.SelectedOffeneAufgabe != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the done flag and persists it with Update and SaveChanges, then drops the task from
        /// the bound list and recomputes CanNext. If the save throws, the task stays in the list,
        /// but its in-memory flag is already true.
        /// </summary>
        private void OffeneAufgabeErledigtDetailExecute()
        {
            try
            {
                if (this.SelectedOffeneAufgabe != null)
                {
                    using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                        this.SelectedOffeneAufgabe.AMAAUAufgabeErledigt = true;
                        AMADBLOAufgabe.Update(lContextMandantLohn, this.SelectedOffeneAufgabe, false);
                        lContextMandantLohn.SaveChanges();
                    }
                    // Remove goes around the ListOffeneAufgaben setter, so CanNext is recomputed
                    // explicitly on the next line; removing the last company task re-enables Next.
                    this.ListOffeneAufgaben.Remove(this.SelectedOffeneAufgabe);
                    CheckAufgabenOKWeiter();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Asks the database rather than the in-memory list whether any open task exists up to the
        /// period's end date. It returns true for a count above zero, and false when the parent or
        /// basics page is missing or when anything throws.
        /// </summary>
        public bool CheckOffeneAufgabe()
        {
            bool lReturnException = false;
            try
            {
                if (this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                {
                    using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                        AALGlobal.SetMouseCursorToWait();
                        // A null end date becomes default(DateTime) through GetValueOrDefault. A
                        // null selected period throws here, and the catch turns that into a false
                        // result.
                        if (AMADBLOAufgabe.CheckExistOffeneAufgaben(lContextMandantLohn, this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault()) > 0)
                        {
                            lReturnException = true;
                        }

                        // The cursor is reset here and again in finally, so it is restored whether
                        // or not the query succeeds.
                        AALGlobal.SetMouseCursorToNull();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

            return lReturnException;
        }

        /// <summary>
        /// Public so the loaded handler and the refresh command share it. It does nothing without a
        /// parent and basics page. Exceptions from creating or opening the context are not caught
        /// here, while errors while reading are caught inside AlleOffenenAufgabenLesen.
        /// </summary>
        public void OffeneAufgabeAktualisierenExecute()
        {
            if (this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
            {
                using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                    AALGlobal.SetMouseCursorToWait();
                    this.AlleOffenenAufgabenLesen(lContextMandantLohn, this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode);
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        public bool OffeneAufgabeAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Called by the grid for each cell of an unbound column. The row is looked up in
        /// ListOffeneAufgaben by ListSourceRowIndex, so the grid's source must be this collection
        /// in this order. For example, a company task in row 0 gets the error image in
        /// BildValidierung and the company image in BildZuordnung.
        /// </summary>
        private void OffeneAufgabenCustomUnboundColumnData(GridColumnDataEventArgs e)
        {
            if (e != null)
            {
                try
                {
                    if (e.IsGetData && e.Column.FieldName == "BildValidierung")
                    {
                        // Reset first, so rows of any other assignment type show no image instead
                        // of a value left in the event args.
                        e.Value = null;
                        if (this.ListOffeneAufgaben[e.ListSourceRowIndex].AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter)
                        {
                            e.Value = AOUImgResources.ImgAufgabeWarnungSmall;
                        }
                        else if (this.ListOffeneAufgaben[e.ListSourceRowIndex].AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Unternehmen)
                        {
                            e.Value = AOUImgResources.ImgAufgabeFehlerSmall;
                        }
                    }

                    if (e.IsGetData && e.Column.FieldName == "BildZuordnung")
                    {
                        e.Value = null;
                        if (this.ListOffeneAufgaben[e.ListSourceRowIndex].AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter)
                        {
                            e.Value = AOUImgResources.ImgMitarbeiterSmall;
                        }
                        else if (this.ListOffeneAufgaben[e.ListSourceRowIndex].AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Unternehmen)
                        {
                            e.Value = AOUImgResources.ImgUnternehmenSmall;
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
            }
        }

        /// <summary>
        /// ACHTUNG
        /// ========
        /// Hier auch nur die unedingt notwendigen Checks wie z.B.
        /// - Exception im Lohnlauf (welche Aufgaben sind zu der AP erstellt worden, hier sind auch die wohl die Aufgaben mit einem Status wie error)
        /// - Validierte Newpositionen in der AP
        /// Spezielle Checks z.B. welche im Resolve auches stattfinden, müssen hier nicht gemacht werden.
        /// Wenn noch spezielle Checks gemacht werden müssen ist es besser die Grundlagen zu erweitern anstatt hier einen Aufgabe einzufügen.
        /// 
        /// </summary>
        private void CheckAufgabenOKWeiter()
        {
            // CanNext is false exactly when the list holds at least one company task. Three
            // employee tasks give true; adding one company task gives false.
            try
            {
                if(CheckOffeneAufgabenMitStatusError())
                {
                    CanNext = false; 
                }
                else
                {
                    CanNext = true; 
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// The "error" status here is the Unternehmen assignment type, not a status field on the
        /// task. A null or empty list returns false, and any exception is logged and also yields
        /// false, which lets the wizard continue.
        /// </summary>
        private bool CheckOffeneAufgabenMitStatusError()
        {
            bool lReturnError = false;

            try
            {
                if(this.ListOffeneAufgaben != null)
                {
                    IEnumerable<AMAMOLOAufgabe> lAufgabenError = this.ListOffeneAufgaben.Where(w => w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Unternehmen);
                    if (lAufgabenError != null && lAufgabenError.Count() > 0)
                    {
                        lReturnError = true;
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return lReturnError;
        }

        /// <summary>
        /// Clear bypasses the ListOffeneAufgaben setter, so CanNext keeps its previous value until
        /// something recomputes it.
        /// </summary>
        private void InitAufgabenDaten()
        {
            if (this.ListOffeneAufgaben != null)
            {
                this.ListOffeneAufgaben.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the list from the database for the period's end date. Company tasks come first,
        /// by due date newest first, and employee tasks follow in the client's configured order.
        /// With a null period the list is only cleared, and CanNext is not recomputed because the
        /// setter never runs.
        /// </summary>
        private void AlleOffenenAufgabenLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsperiode)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                //Eventuelle Überbleibsel löschen
                ListOffeneAufgaben.Clear();

                if (pAbrechungsperiode != null)
                {
                    // The period end date is passed as it stands, unlike in CheckOffeneAufgabe. If
                    // the query returns null, the List constructor throws ArgumentNullException;
                    // the catch logs it and the list stays cleared.
                    List<AMAMOLOAufgabe> lAufgabenList = new List<AMAMOLOAufgabe>(AMADBLOAufgabe.SelectAllOffeneAufgabenLohnRelevant(pContextMandantLohn, pAbrechungsperiode.AMAAPDatumBis));
                    List<AMAMOLOAufgabe> lAufgabenListNeu = new List<AMAMOLOAufgabe>();
                    if (lAufgabenList != null && lAufgabenList.Count > 0)
                    {
                        //Aufgaben welche Mandant sind zuerst in der Liste
                        List<AMAMOLOAufgabe> lMandantList = new List<AMAMOLOAufgabe>(lAufgabenList.Where(w => w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Unternehmen).OrderByDescending(o => o.AMAAUFaelligAm));
                        if (lMandantList != null && lMandantList.Count > 0)
                        {
                            lAufgabenListNeu.AddRange(lMandantList);
                        }
                        //Aufgaben mit Mitarbeiter danach
                        List<AMAMOLOAufgabe> lMitarbeiterList = new List<AMAMOLOAufgabe>(lAufgabenList.Where(w => w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter).OrderByDescending(o => o.AMAAUFaelligAm).ThenBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                        if (lMitarbeiterList != null && lMitarbeiterList.Count > 0)
                        {
                            if(AALGlobal.GLMandantLohn != null)
                            {
                                if(AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                                {
                                    // NichtDefiniert rebuilds the same name order, and PersonalNr
                                    // sorts by personnel number after the due date. Any other
                                    // value, a null setting or a missing client keeps the default
                                    // order from above.
                                    if(AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                                    {
                                        //Nach Name Vorname
                                        lMitarbeiterList = new List<AMAMOLOAufgabe>(lAufgabenList.Where(w => w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter).OrderByDescending(o => o.AMAAUFaelligAm).ThenBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                                    }
                                    else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                    {
                                        //Nach Personalnummer
                                        lMitarbeiterList = new List<AMAMOLOAufgabe>(lAufgabenList.Where(w => w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter).OrderByDescending(o => o.AMAAUFaelligAm).ThenBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                                    }
                                }
                            }
                            // Employee tasks are appended after all company tasks, so the company
                            // tasks that block the wizard are always at the top of the grid.
                            lAufgabenListNeu.AddRange(lMitarbeiterList);
                        }
                    }
                    // Assigning through the property raises the change and recomputes CanNext. An
                    // empty query result yields an empty collection, and Next is then enabled.
                    ListOffeneAufgaben = new ObservableCollection<AMAMOLOAufgabe>(lAufgabenListNeu);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                // Callers also reset the cursor themselves, so the reset here only ensures it is
                // restored when this method throws internally.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion

    }
}
