/*
 * Lets the user pick one employment period (entry/exit record) per employee when more than one of
 * them overlaps the billing period chosen earlier in the payroll-run wizard.
 * AlleMitarbeiterMitarbeiterBeschaeftigungsPeriodeLesen reads the billing period from the wizard's
 * basics page and the chosen employees from its selection page, both through ParentViewModel. It
 * loads missing entry/exit records from the client payroll database and builds one row for each
 * employee who has at least two matching periods, preselecting the latest one.
 * ChangeEinAustrittSelektierteMitarbeiter then copies each row's chosen period onto the shared
 * employee objects, so it must run after the list is built and the user has chosen.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    #region public class UCLohnlaufAssistentBeschaeftigungsPeriodeViewModel : WizardSeiteBase -> UCLohnlaufAssistentBeschaeftigungsPeriode.xaml.cs
    /// <summary>
    /// Wizard page view model. Description and Header supply the page texts from the resource
    /// class, and the two public methods do the page's work.
    /// </summary>
    public class UCLohnlaufAssistentBeschaeftigungsPeriodeViewModel : WizardSeiteBase
    {
       

        #region Public Properties

        #region WILohnverarbeitungErstellungViewModel ParentViewModel

        /// <summary>
        /// Must be set before either method is called. The read method does nothing useful when it,
        /// its basics or selection page, the billing period or the employee list is null.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        #endregion 

        #region public override string Description

        public override string Description
        {
             get
             {

                 return AOResource.TXT_LohnlaufWizard_Beschreibung_BeschaeftigungsPeriodeSelektion;

             }

         }


        #endregion

        #region public override string Header => AOResource.TXT_BeschaeftigungsPeriode_Selektion;

        public override string Header => AOResource.TXT_BeschaeftigungsPeriode_Selektion;

        #endregion

        #region NurAnzeigen

        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen;
        /// <summary>
        /// The setter raises a change notification only when the value differs. This flag and
        /// NurAnzeigenInvers are separate fields, so setting one leaves the other unchanged.
        /// </summary>
        public bool NurAnzeigen
        {
            set
            {
                if (_nurAnzeigen != value)
                {
                    _nurAnzeigen = value;
                    OnPropertyChanged(NurAnzeigenPropertyName);
                }
            }

            get
            {
                return _nurAnzeigen;
            }
        }

        #endregion

        #region NurAnzeigenInvers

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers
        {
            set
            {
                if (_nurAnzeigenInvers != value)
                {
                    _nurAnzeigenInvers = value;
                    OnPropertyChanged(NurAnzeigenInversPropertyName);
                }
            }

            get
            {
                return _nurAnzeigenInvers;
            }
        }

        #endregion


        #region FontFamily

        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Takes its initial value from the global user configuration once, when the instance is
        /// created. Later changes to that configuration do not reach this property.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public string FontFamily
        {
            set
            {
                if (_fontFamily != value)
                {
                    _fontFamily = value;
                    OnPropertyChanged(FontFamilyPropertyName);
                }
            }

            get
            {
                return _fontFamily;
            }
        }

        #endregion

        #region ListMitarbeiterBeschaeftigungsPeriode

        public const string ListMitarbeiterBeschaeftigungsPeriodePropertyName = "ListMitarbeiterBeschaeftigungsPeriode";

        private ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode> _listMitarbeiterBeschaeftigungsPeriode = new ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode>();
        /// <summary>
        /// The read method replaces the whole collection through this setter rather than filling
        /// the existing one. The notification lets bindings pick up the new instance.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode> ListMitarbeiterBeschaeftigungsPeriode
        {
            set
            {
                if (_listMitarbeiterBeschaeftigungsPeriode != value)
                {
                    _listMitarbeiterBeschaeftigungsPeriode = value;
                    OnPropertyChanged(ListMitarbeiterBeschaeftigungsPeriodePropertyName);
                }
            }

            get
            {
                return _listMitarbeiterBeschaeftigungsPeriode;
            }
        }

        #endregion


        #endregion

        #region Construktor

        public  UCLohnlaufAssistentBeschaeftigungsPeriodeViewModel():base()
        {
        }

        #endregion

        #region init MitarbeiterBeschaeftigungsPeriodeDaten

        /// <summary>
        /// Empties the current collection in place, so bound views see the removals through
        /// collection change events. Nothing is reloaded here.
        /// </summary>
        public void InitMitarbeiterBeschaeftigungsPeriodeDaten()
        {
            this.ListMitarbeiterBeschaeftigungsPeriode.Clear();
        }


        #endregion

        #region void void AlleMitarbeiterMitarbeiterBeschaeftigungsPeriodeLesen()

        public void  AlleMitarbeiterMitarbeiterBeschaeftigungsPeriodeLesen()

        {
            // Rows are collected in this local collection first, so the bound property is swapped
            // only once, after sorting.
            ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode> _listMitarbeiterBeschaeftigungsPeriode = new ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode>();

            // The cursor is reset in the finally block, so it also returns to normal after an
            // exception.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Cleared first so that if the guard below fails or an exception occurs, the page
                // shows an empty list instead of stale rows.
                this.ListMitarbeiterBeschaeftigungsPeriode.Clear();
                if (ParentViewModel is not null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel is not null 
                    && ParentViewModel.MLohnlaufAssistentSelektionViewModel is not null
                    && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode  is not null 
                    && ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt is not null)
                {
                    AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode;
                    
                    // The copy holds the same employee objects as the selection page. Records
                    // loaded below are therefore stored on those shared objects and reused on
                    // later calls.
                    List<AMAMOLOMitarbeiter> _itemColletion = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);

                    // One connection serves the whole loop and is disposed when the block ends.
                    using (AOMandantLohnContextCore _mandantLohnDataSource = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_mandantLohnDataSource);

                        foreach (AMAMOLOMitarbeiter _item in _itemColletion)
                        {
                            // Records are read only when the list is null or empty. An employee
                            // whose stored list is empty is queried again on every call.
                            if (_item.AMAMOListEinAustritt == null || _item.AMAMOListEinAustritt.Count == 0)
                            {
                                _item.AMAMOListEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(_mandantLohnDataSource, _item));
                            }


                            // Employees with a single entry/exit record are skipped because there
                            // is nothing to choose. The count is checked again at 245 after
                            // filtering against the billing period.
                            if (_item.AMAMOListEinAustritt.Count > 1)
                            {

                                AALStrukMitarbeiterBeschaeftigungsPeriode _itemMitarbeiterBeschaeftigungsPeriode = new AALStrukMitarbeiterBeschaeftigungsPeriode();


                                foreach (AMAMOLOMitarbeiterEinAustritt _itemAustritt in _item.AMAMOListEinAustritt)
                                {


                                    // Drops records that ended before the period starts. For a
                                    // March billing period (01.03.–31.03.), a record with exit
                                    // date 28.02. is skipped.
                                    if (_itemAustritt.AMAAEDatumAustritt is not null)
                                    {
                                        if (_itemAustritt.AMAAEDatumAustritt < _abrechnungsPeriode.AMAAPDatumVon)
                                        {
                                            continue;
                                        }
                                    }

                                    // Drops records that start after the period ends. For the same
                                    // March period, an entry date of 01.04. is skipped.
                                    if (_itemAustritt.AMAAEDatumEintritt > _abrechnungsPeriode.AMAAPDatumBis)
                                    {
                                        continue;
                                    }

                                    // A record is kept only if its entry date falls within the
                                    // period, or its exit date does, or it has no exit date.
                                    // Example: entry 01.01., exit 30.06. with a March period fails
                                    // both Between checks and is not added. An open-ended record
                                    // with entry 01.01. is added.
                                    if (AOUCalculateDate.Between(_itemAustritt.AMAAEDatumEintritt,_abrechnungsPeriode.AMAAPDatumVon,_abrechnungsPeriode.AMAAPDatumBis) == true ||
                                        (_itemAustritt.AMAAEDatumAustritt is not null ?
                                        AOUCalculateDate.Between(_itemAustritt.AMAAEDatumAustritt, _abrechnungsPeriode.AMAAPDatumVon, _abrechnungsPeriode.AMAAPDatumBis) == true : true))
                                    {


                                        // Sets the text shown for the choice on the record object
                                        // itself. It is either "entry - exit" in dd.MM.yyyy form,
                                        // or the resource prefix followed by the entry date for
                                        // open-ended records.
                                        _itemAustritt.Displaytext = _itemAustritt.AMAAEDatumAustritt is not null ? _itemAustritt.AMAAEDatumEintritt.GetValueOrDefault().ToString("dd.MM.yyyy") + " - " +
                                           _itemAustritt.AMAAEDatumAustritt.GetValueOrDefault().ToString("dd.MM.yyyy") :
                                            AOResource.TXT_Ab_Gross + " " + _itemAustritt.AMAAEDatumEintritt.GetValueOrDefault().ToString("dd.MM.yyyy");
                                        ;

                                        _itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt.Add(_itemAustritt);
                                    }

                                }

                                // A row is produced only when at least two records survive the
                                // filter. An employee with just one overlapping period gets no row
                                // and keeps the values already on the employee object.
                                if (_itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt.Count > 1)
                                {

                                    // Sorted by entry date, newest first. First() below therefore
                                    // preselects the most recently started period.
                                    _itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>
                                       (_itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt.OrderByDescending(o => o.AMAAEDatumEintritt));

                                    _itemMitarbeiterBeschaeftigungsPeriode.Mitarbeiter = _item;
                                    _itemMitarbeiterBeschaeftigungsPeriode.SelektierteEinAustrittID = _itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt
                                        .First().AMAAEEinAustrittID;



                                    _listMitarbeiterBeschaeftigungsPeriode.Add(_itemMitarbeiterBeschaeftigungsPeriode);
                                }
                            }
                        }
                    }

                    // Alle Spalten sortieren
                    _listMitarbeiterBeschaeftigungsPeriode =
                        new ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode>
                        (_listMitarbeiterBeschaeftigungsPeriode.OrderBy(o =>
                        { return o.Mitarbeiter.AMAMIName; }).ThenBy(o => { return o.Mitarbeiter.AMAMIVorname; }));


                    // The list is already ordered by last name, then first name. If the client's
                    // default sorting is personnel number, it is reordered by that key. Because
                    // OrderBy is stable, employees with equal numbers keep their name order.
                    // Without a client object, name order stays.
                    if (AALGlobal.GLMandantLohn is not null)
                    { 
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung is not null &&
                          AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            // Mitarbeiter sortieren
                            _listMitarbeiterBeschaeftigungsPeriode = new
                                ObservableCollection<AALStrukMitarbeiterBeschaeftigungsPeriode>(_listMitarbeiterBeschaeftigungsPeriode.
                                 OrderBy(o => { return o.Mitarbeiter.AMAMIPersonalnummer; }));





                        }
                    }

                    // The single assignment that publishes the result to the bound grid. It is
                    // skipped if an exception occurred earlier.
                    this.ListMitarbeiterBeschaeftigungsPeriode = _listMitarbeiterBeschaeftigungsPeriode;

                    
                }
       
            }
            catch (Exception _ex)
            {
                // Errors are logged with the base exception and not rethrown, so the caller cannot
                // tell an empty result from a failure.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        #endregion

        #region void ChangeEinAustrittSelektierteMitarbeiter()

        /// <summary>
        /// Diese Funktion übergibt die Änderungen von Datentpyo Beschäftigungsperiode pro Mitarbeiter,
        /// in den für den Lohnlauf selektierten Mitarbeitern.
        /// </summary>
        public void ChangeEinAustrittSelektierteMitarbeiter()

        {
            // Each row is matched to a selected employee and to the record whose ID equals
            // SelektierteEinAustrittID. Employees without a row, and rows with no match, leave the
            // employee values unchanged.
            try
            {

                if (ParentViewModel.MLohnlaufAssistentSelektionViewModel is not null &&
                    ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt is not null &&
                    this.ListMitarbeiterBeschaeftigungsPeriode is not null)
                {


                    foreach (AALStrukMitarbeiterBeschaeftigungsPeriode _itemMitarbeiterBeschaeftigungsPeriode in this.ListMitarbeiterBeschaeftigungsPeriode)
                    {


                        // Matching is done by employee ID, not by object reference, so this works
                        // even if the selection list holds different instances.
                        AMAMOLOMitarbeiter _itemMitarbeiter = ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt.
                         Where(w => w.AMAMIMitarbeiterID == _itemMitarbeiterBeschaeftigungsPeriode.Mitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();

                        if (_itemMitarbeiter is not null)
                        {

                            AMAMOLOMitarbeiterEinAustritt _itemAustritt = _itemMitarbeiterBeschaeftigungsPeriode.ListMitarbeiterEinAustritt.
                            Where(w => w.AMAAEEinAustrittID == _itemMitarbeiterBeschaeftigungsPeriode.SelektierteEinAustrittID).FirstOrDefault();

                            if (_itemAustritt is not null)
                            {
                                // These three values are what later steps read for the employee's
                                // employment range. BeschaeftigungBis stays null for an open-ended
                                // period.
                                _itemMitarbeiter.EinAustrittID = _itemAustritt.AMAAEEinAustrittID;
                                _itemMitarbeiter.BeschaeftigungVon = _itemAustritt.AMAAEDatumEintritt;
                                _itemMitarbeiter.BeschaeftigungBis = _itemAustritt.AMAAEDatumAustritt;
                            }

                        }


                    }




                }

            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }
            finally
            {
                // Resets the cursor in every case.
                AALGlobal.SetMouseCursorToNull();
            }
        }


        #endregion



    }
    #endregion



}
