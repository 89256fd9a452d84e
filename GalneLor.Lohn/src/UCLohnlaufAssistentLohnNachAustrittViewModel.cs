/*
 * Builds the grid for the payroll-after-exit wizard step: each selected employee with an exit date
 * gets a DataTable row of per-wage-type totals for the exit year, plus a detail list entry. Weiter
 * calls GetMitarbeiterBasen, which sorts the selection, creates the fixed columns and runs
 * MitarbeiterBasen. That loop calls the AHV-ALV, UVG/UVGZ/KTG and QST helpers, which add columns
 * through AddSpalteLohnart and take their amounts from prior-year and current-year sum methods.
 * The edit command opens a modal dialog with the table and the detail list, and corrections return
 * by message into GridZeileAktualisieren. Each method logs its own exceptions.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using AOEnumVersicherungsArtTyp = GalneLor.Model.AMAMOLOVersicherung.AMAMOEnumVersicherungsArt;
using AOEnumAbrechnungsContentFilterTyp = GalneLor.Model.AMAMOEnumAbrechnungsContentFilterTyp;
using AOEnumQSTBerechnungsModell = GalneLor.Model.AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model of one wizard page. The base type supplies OnPropertyChanged and the
    /// Description/Header contract. Almost all work needs ParentViewModel to be set first, because
    /// the period, the employee selection, the validation choice and the QST flags are all read
    /// from the other wizard steps through it.
    /// </summary>
    public class UCLohnlaufAssistentLohnNachAustrittViewModel : WizardSeiteBase
    {
        #region Public constructor

        /// <summary>
        /// Wires the two entry points that do not come from the wizard: the refresh message sent
        /// while the detail dialog is open, and the edit command. The handler only touches the grid
        /// table and never the command, so it does not matter that the command is created after the
        /// registration.
        /// </summary>
        public UCLohnlaufAssistentLohnNachAustrittViewModel()
        {
            // Unregister comes before Register, so this recipient never holds two handlers for
            // this message type. WeakReferenceMessenger throws when the same recipient registers
            // twice for one message type.
            WeakReferenceMessenger.Default.Unregister<RefreshFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>(this);
            WeakReferenceMessenger.Default.Register<RefreshFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>(this, (r, m) =>
            {
                // Each message carries one correction for one employee. Only the cells of the grid
                // table are rewritten; this handler does not touch ListMitarbeiterBasenDetail.
                GridZeileAktualisieren(m.MitarbeiterBasenDetailKorrektur);
            });

            // The CanExecute delegate is re-evaluated from the SelectedMitarbeiterBasen setter, so
            // the command follows the grid selection without polling.
            LohnNachAustrittMitarbeiterAendernCommand = new RelayCommand(LohnNachAustrittMitarbeiterAendernExecute, LohnNachAustrittMitarbeiterAendernCanExecute);
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Wizard that hosts this page. It must be assigned from outside before Weiter or the
        /// command runs. When it is missing, GetMitarbeiterBasen returns at once and the command
        /// does nothing except reset the opacity.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        public override string Description
        {
            get
            {
                // Both texts are read from the resource class on each access, not cached.
                return AOResource.TXT_LohnlaufWizard_Beschreibung_NachAustritt;
            }
        }

        public override string Header
        {
            get
            {
                return AOResource.TXT_Berechnungsgrundlagen_Auszahlung_nach_Austritt;
            }
        }
        /// <summary>
        /// Gibt den Zugriff auf den Command LohnNachAustrittMitarbeiterAendernCommand frei
        /// </summary>
        public RelayCommand LohnNachAustrittMitarbeiterAendernCommand { get; private set; }
        #endregion

        #region NurAnzeigen (BOOL) changes
        /// <summary>
        /// The <see cref="NurAnzeigen" /> property's name.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen = false;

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
                // Setting the same value returns early, so no PropertyChanged is raised and
                // bindings are not refreshed. Every property of this class uses the same guard.
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;

                // Update bindings, no broadcast
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }
        #endregion

        #region NurAnzeigenInvers (BOOL) changes
        /// <summary>
        /// The <see cref="NurAnzeigenInvers" /> property's name.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        /// <summary>
        /// Separate backing field. NurAnzeigenInvers is not derived from NurAnzeigen, so whoever
        /// sets one has to set the other to keep them opposite.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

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

                // Update bindings, no broadcast
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        #endregion

        #region FontFamily (string) changes
        /// <summary>
        /// The <see cref="FontFamily" /> property's name.
        /// </summary>
        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Read from the user configuration once, when the view model is created. Later changes to
        /// the configuration only reach the view through the FontFamily setter.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary>
        /// Sets and gets the FontFamily property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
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

                // Update bindings, no broadcast
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        #endregion

        #region ListMitarbeiterBasen (System.Data.DataTable) changes
        /// <summary>
        /// The <see cref="ListMitarbeiterBasen" /> property's name.
        /// </summary>
        public const string ListMitarbeiterBasenPropertyName = "ListMitarbeiterBasen";

        /// <summary>
        /// Starts as an empty table so bindings have a value before the first build.
        /// InitLohnNachAustritt sets it to null, and GetMitarbeiterBasen replaces it with a new
        /// instance.
        /// </summary>
        private System.Data.DataTable _listMitarbeiterBasen = new DataTable();

        /// <summary>
        /// Sets and gets the ListMitarbeiterBasen property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public System.Data.DataTable ListMitarbeiterBasen
        {
            get
            {
                return _listMitarbeiterBasen;
            }

            set
            {
                // Reference comparison. Assigning a new table raises PropertyChanged, but columns,
                // rows and cells changed inside the current table never pass through this setter
                // and raise nothing here.
                if (_listMitarbeiterBasen == value)
                {
                    return;
                }

                _listMitarbeiterBasen = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListMitarbeiterBasenPropertyName);
            }
        }
        #endregion

        #region SelectedMitarbeiterBasen (System.Data.DataRowView) changes
        /// <summary>
        /// The <see cref="SelectedMitarbeiterBasen" /> property's name.
        /// </summary>
        public const string SelectedMitarbeiterBasenPropertyName = "SelectedMitarbeiterBasen";

        /// <summary>
        /// Current grid row. Its underlying DataRow supplies the employee ID for the dialog through
        /// column 0.
        /// </summary>
        private System.Data.DataRowView _selectedMitarbeiterBasen = null;

        /// <summary>
        /// Sets and gets the SelectedMitarbeiterBasen property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public System.Data.DataRowView SelectedMitarbeiterBasen
        {
            get
            {
                return _selectedMitarbeiterBasen;
            }

            set
            {
                if (_selectedMitarbeiterBasen == value)
                {
                    return;
                }

                _selectedMitarbeiterBasen = value;

                // Update bindings, no broadcast
                OnPropertyChanged(SelectedMitarbeiterBasenPropertyName);
                // Re-evaluates the command's CanExecute, which depends only on whether a row is
                // selected.
                LohnNachAustrittMitarbeiterAendernCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion

        #region ListMitarbeiterBasenDetail (System.Data.DataTable) changes
        /// <summary>
        /// The <see cref="ListMitarbeiterBasenDetail" /> property's name.
        /// </summary>
        public const string ListMitarbeiterBasenDetailPropertyName = "ListMitarbeiterBasenDetail";

        /// <summary>
        /// One entry per employee who got a grid row. Each entry is added in the same loop step as
        /// its row, so the list and the table rows share the same order. The whole list is handed
        /// to the detail dialog.
        /// </summary>
        private System.Collections.Generic.List<AALStrukMitarbeiterLABasen> _listMitarbeiterBasenDetail = new List<AALStrukMitarbeiterLABasen>();

        /// <summary>
        /// Sets and gets the ListMitarbeiterBasenDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public System.Collections.Generic.List<AALStrukMitarbeiterLABasen> ListMitarbeiterBasenDetail
        {
            get
            {
                return _listMitarbeiterBasenDetail;
            }

            set
            {
                if (_listMitarbeiterBasenDetail == value)
                {
                    return;
                }

                _listMitarbeiterBasenDetail = value;

                // Update bindings, no broadcast
                OnPropertyChanged(ListMitarbeiterBasenDetailPropertyName);
            }
        }
        #endregion

        #region Command private methodes
        /// <summary>
        /// Needs only a selected row. The execute method checks the wizard and its Grundlagen step
        /// again, and does nothing visible when they are missing.
        /// </summary>
        private bool LohnNachAustrittMitarbeiterAendernCanExecute()
        {
            if (SelectedMitarbeiterBasen != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the detail dialog for the selected employee as a modal window over the wizard. It
        /// dims the wizard before the dialog opens and restores the opacity afterwards, whatever
        /// happens in between.
        /// </summary>
        private void LohnNachAustrittMitarbeiterAendernExecute()
        {
            try
            {
                // Guards the three references read below: the row for the employee ID, the wizard
                // for the owner window, and the Grundlagen step for the period.
                if (SelectedMitarbeiterBasen != null && ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                {
                    // Dims the parent wizard while the modal dialog is open. The finally block
                    // always restores the opacity to 100, including when an exception occurs.
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    // A new dialog window is created per call. If its view already created a view
                    // model of exactly this type as DataContext, that one is reused; otherwise a
                    // new one is created and assigned.
                    WILohnNachAustrittMitarbeiterView winControl = new WILohnNachAustrittMitarbeiterView();
                    WILohnNachAustrittMitarbeiterViewModel winViewModel = null;
                    // GetType() == typeof(...) matches the exact type only, so a derived view
                    // model would be replaced too.
                    if (winControl.DataContext != null && winControl.DataContext.GetType() == typeof(WILohnNachAustrittMitarbeiterViewModel))
                    {
                        winViewModel = (WILohnNachAustrittMitarbeiterViewModel)winControl.DataContext;
                    }
                    else
                    {
                        winViewModel = new WILohnNachAustrittMitarbeiterViewModel();
                        winControl.DataContext = winViewModel;
                    }

                    // With Owner set, CenterOwner places the dialog over the wizard window, and
                    // WPF keeps the owned window above its owner.
                    winControl.Owner = ParentViewModel.StartOwnerWindow;
                    winControl.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    // The dialog receives the detail list of all employees, not just the selected
                    // one, together with the period, the selected ID and the grid table.
                    winViewModel.StartListStartMitarbeiterBasen = ListMitarbeiterBasenDetail;
                    winViewModel.StartAbrechnungsPeriode = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode;
                    // ItemArray[0] is the MitarbeiterID column, the first column created in
                    // DataTableCreate. The cast requires that the column keeps the Int32 type.
                    winViewModel.StartMitarbeiterID = (int)SelectedMitarbeiterBasen.Row.ItemArray[0];
                    winViewModel.StartListMitarbeiter = ListMitarbeiterBasen;

                    winViewModel.StartOwnerWindow = winControl;

                    // ShowDialog blocks until the dialog closes. Corrections arrive meanwhile
                    // through the refresh message.
                    _ = winControl.ShowDialog();

                    (winControl as IAOCleanup)?.AOCleanup();
                    // After cleanup the local references are dropped; this view model keeps no
                    // reference to the dialog window.
                    winViewModel = null;
                    winControl = null;
                }
            }
            catch (Exception ex)
            {
                // Errors from building or showing the dialog are logged with the innermost
                // exception and not rethrown to the command.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Sent on every exit from the method, including the path where the guard fails and
                // no dimming message was sent.
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
            }
        }
        #endregion

        #region "       Methods"
        /// <summary>
        /// Clears the grid and the selection before a rebuild. Setting SelectedMitarbeiterBasen to
        /// null goes through its setter, so the edit command stays disabled until a row of the new
        /// table is selected.
        /// </summary>
        private void InitLohnNachAustritt()
        {
            ListMitarbeiterBasen = null;
            SelectedMitarbeiterBasen = null;
        }

        /// <summary>
        /// Called when the wizard moves onto this step. Inside a wizard, the grid is rebuilt only
        /// when the Grundlagen step's MDataChangedLohnNachAustritt flag is set; this class only
        /// clears that flag, so setting it is up to the other steps. When the wizard or its
        /// Grundlagen step is missing, the else branch clears the grid and GetMitarbeiterBasen
        /// returns early, so ListMitarbeiterBasen ends as null.
        /// </summary>
        public void Weiter()
        {
            // Prüfung ob die Rückkehr aus dem nächsten Schritt(QST - Lohn nach Austritt) ist - dann wird der Schritt aufgrund von evtl. Änderungen neu aufbereitet 
            if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
            {
                // The grid is rebuilt only when a later step flagged a change. The flag is then
                // cleared so that the next Weiter keeps the current data.
                if (ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedLohnNachAustritt)
                {
                    // Clearing first makes the bound grid drop the old table and selection before
                    // the new one is built.
                    InitLohnNachAustritt();
                    GetMitarbeiterBasen();
                    ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedLohnNachAustritt = false;
                }
            }
            else
            {
                //Wenn Schritt Lohn nach Austritt wo anderst aufgerufen wird
                InitLohnNachAustritt();
                // Same two calls as above, with no flag to check or reset.
                GetMitarbeiterBasen();
            }
        }

        /// <summary>
        /// Rebuilds the table and the detail list from the current selection. It chooses the
        /// employee list with or without faulty employees, sorts it, creates the fixed columns,
        /// runs MitarbeiterBasen on one database context and publishes the result. The wait cursor
        /// is shown for the whole build.
        /// </summary>
        private void GetMitarbeiterBasen()
        {
            // The employees and the period come from the wizard; without it nothing can be read.
            if (ParentViewModel?.MLohnlaufAssistentGrundlagenViewModel == null)
            {
                return;
            }

            // A fresh empty table is published at once, so after an exception or an empty
            // selection the grid shows no rows instead of the previous run's data.
            // ListMitarbeiterBasenDetail is not reset here and keeps its previous value on those
            // paths.
            ListMitarbeiterBasen = new DataTable();
            DataTable dt = null;
            // This default instance is replaced only when the selection is not empty.
            AALStrukMitarbeiterBasen mitarbeiterBasen = new AALStrukMitarbeiterBasen();
            List<AMAMOLOMitarbeiter> selektierteMA = null;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                //Fehlerhafte ApprasialMa ausblenden?
                if (!ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen)
                {
                    // The employees are copied into new lists, so sorting never reorders the
                    // source collections of the other steps.
                    selektierteMA = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                }
                else
                {
                    // When faulty employees are to be left out, the calculation step returns the
                    // selection without them. Like the plain selection, the result is copied into
                    // a new list.
                    selektierteMA = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentBerechnungViewModel.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                }

                // An empty list leads to the warning below instead of a grid, and the empty table
                // set above stays published.
                if (selektierteMA != null && selektierteMA.Count > 0)
                {
                    // Name, then first name, is the default order. Sort setting 0 gives the same
                    // order, and setting 2 sorts by personnel number. Any other value, or no
                    // payroll client, keeps the name order.
                    List<AMAMOLOMitarbeiter> sortierteListMitarbeiter = new List<AMAMOLOMitarbeiter>(selektierteMA.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname));

                    if (AALGlobal.GLMandantLohn != null)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                        {
                            sortierteListMitarbeiter = new List<AMAMOLOMitarbeiter>(selektierteMA.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname));
                        }
                        else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            // Sorts by personnel number only. Employees with equal numbers keep
                            // their relative order from the selection, because LINQ OrderBy is a
                            // stable sort.
                            sortierteListMitarbeiter = new List<AMAMOLOMitarbeiter>(selektierteMA.OrderBy(o => o.AMAMIPersonalnummer));
                        }
                    }

                    // A new table is built on each run. Wage-type columns are then added
                    // dynamically per employee, depending on which insurances occur.
                    dt = DataTableCreate();
                    // One context serves every query for all employees and is disposed after the
                    // loop, so none of the helpers may keep it beyond this call.
                    using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                        // dt is filled in place: the helpers add wage-type columns to it, and
                        // MitarbeiterBasen adds the rows. If DataTableCreate returned null, the
                        // first NewRow throws inside MitarbeiterBasen, which logs the error.
                        mitarbeiterBasen = MitarbeiterBasen(contextMandantLohn, dt, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode, sortierteListMitarbeiter);
                    }

                    // Published only after the loop, so the grid receives a table whose dynamic
                    // columns are already complete for all employees.
                    ListMitarbeiterBasen = mitarbeiterBasen.Table;
                    // Taken from the same result as the table, so its entries line up with the
                    // table rows by position.
                    ListMitarbeiterBasenDetail = mitarbeiterBasen.ListMitarbeiterBasen;

                }
                else
                {
                    // The cursor is reset before the blocking message box, so the wait cursor does
                    // not show while the message box is open.
                    AALGlobal.SetMouseCursorToNull();
                    // The message box blocks until it is confirmed; afterwards the finally block
                    // resets the cursor once more.
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                        "Der Schritt Lohnberechnung nach Austritt kann nicht aufbereitet werden, da sich nur fehlerhafte Mitarbeiter in der Auswahl befinden.",
                                        AOResource.TXT_Hinweis,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning
                                        );
                }

                
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs on every path through the try block, so an exception during the build does
                // not leave the wait cursor behind.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Creates the six fixed employee columns, whose order other code depends on. Index 0 is
        /// read as the employee ID by the command and by GridZeileAktualisieren, and
        /// AddSpalteLohnart starts its scan at index 6. If creation throws, the error is logged and
        /// the table built so far is returned.
        /// </summary>
        private DataTable DataTableCreate()
        {
            DataTable tab = null;

            try
            {
                tab = new DataTable(ListMitarbeiterBasenPropertyName);

                DataColumn dc;

                // Create héader.Col
                dc = new DataColumn();
                // GetType with the full type name resolves the core types, the same as typeof(int)
                // would.
                dc.DataType = System.Type.GetType("System.Int32");
                dc.ColumnName = "MitarbeiterID";
                // A read-only column can still be written while its row is detached.
                // MitarbeiterBasen sets these values on a NewRow row before Rows.Add, so the flag
                // only blocks changes once the row belongs to the table.
                dc.ReadOnly = true;
                // Unique on MitarbeiterID and on Personalnummer makes adding a second row with the
                // same value throw. A duplicate employee in the selection aborts MitarbeiterBasen
                // at that point, and the exception is logged.
                dc.Unique = true;
                // The fixed columns have empty captions. Only the wage-type columns added later
                // carry a caption, which is their wage-type number.
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);

                // Create héader.Col
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.Int32");
                dc.ColumnName = "Personalnummer";
                dc.ReadOnly = true;
                dc.Unique = true;
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);

                // Create héader.Col
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dc.ReadOnly = true;
                // Names may repeat between employees, so neither name column is unique.
                dc.Unique = false;
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);

                // Create héader.Col
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Vorname";
                dc.ReadOnly = true;
                dc.Unique = false;
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);

                // Create héader.Col
                dc = new DataColumn();
                // Employment dates as DateTime. Every row that reaches the table has an exit date,
                // because MitarbeiterBasen adds rows only for employees with BeschaeftigungBis
                // set.
                dc.DataType = System.Type.GetType("System.DateTime");
                dc.ColumnName = "BeschaeftigungVon";
                dc.ReadOnly = true;
                dc.Unique = false;
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);

                // Create héader.Col
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.DateTime");
                dc.ColumnName = "BeschaeftigungBis";
                dc.ReadOnly = true;
                dc.Unique = false;
                dc.Caption = string.Empty;
                // Add col with héader.Spalte to the table
                tab.Columns.Add(dc);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return tab;

        }

        /// <summary>
        /// Selektion von allen Mitarbeitern
        /// </summary>
        private AALStrukMitarbeiterBasen MitarbeiterBasen(AOMandantLohnContextCore pContextMandantLohn, System.Data.DataTable pDataTable, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, List<AMAMOLOMitarbeiter> pListMitarbeiter)
        {
            // Collects the table and the per-employee entries. If an exception stops the loop, the
            // employees processed so far stay in the table and in the list, but Table is not set
            // on the result because that assignment comes after the loop.
            AALStrukMitarbeiterBasen mitarbeiterBasen = new AALStrukMitarbeiterBasen();
            DataRow dr = null;

            //Only Select Mitarbeiter where BeschaeftigungBis is not null
            try
            {
                // Employees are processed in the sorted order, which becomes the row order of the
                // grid and the order of the detail list.
                foreach (AMAMOLOMitarbeiter _itemMitarbeiter in pListMitarbeiter)
                {
                    // The row is created before any wage-type column exists. The helpers add those
                    // columns to this same table and then write into the row by column name.
                    dr = pDataTable.NewRow();
                    dr["MitarbeiterID"] = _itemMitarbeiter.AMAMIMitarbeiterID;
                    dr["Personalnummer"] = _itemMitarbeiter.AMAMIPersonalnummer;
                    dr["Name"] = _itemMitarbeiter.AMAMIName;
                    dr["Vorname"] = _itemMitarbeiter.AMAMIVorname;
                    dr["BeschaeftigungVon"] = _itemMitarbeiter.BeschaeftigungVon;
                    dr["BeschaeftigungBis"] = _itemMitarbeiter.BeschaeftigungBis;

                    // Entry for this employee. It reaches the result only when the employee has an
                    // exit date.
                    AALStrukMitarbeiterLABasen extMitarbeiterBasen = new AALStrukMitarbeiterLABasen();
                    extMitarbeiterBasen.Mitarbeiter = _itemMitarbeiter;

                    //Spalten für die Lohnarten bzw. Beträge sind dynamisch wenn Versicherungsart = ZVG Beitrag

                    AALStrukMitarbeiterVersicherungBasen mitarbeiterVersicherungBasen = new AALStrukMitarbeiterVersicherungBasen();

                    // The row and the shared detail list travel through every helper inside this
                    // struct. Each helper returns a new struct that carries the same row and the
                    // same list.
                    mitarbeiterVersicherungBasen.Zeile = dr;



                    // Only employees with an exit date get a row. Employees without an exit date
                    // are skipped, both in the table and in the detail list.
                    if (_itemMitarbeiter.BeschaeftigungBis != null)
                    {
                        // Insurance data, wage types and sums are all read for the calendar year
                        // of the exit, not the year of the current run.
                        int kalenderJahrAustritt = _itemMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Year;

                        // Every insurance assignment of the employee for the exit year, read once
                        // and then filtered by type in each helper.
                        List<AMAMOLOMitarbeiterVersicherung> listMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _itemMitarbeiter.AMAMIMitarbeiterID, kalenderJahrAustritt));

                        //AHVALV - AHV 
                        mitarbeiterVersicherungBasen = MitarbeiterBasenAVHALV(pContextMandantLohn, pDataTable, mitarbeiterVersicherungBasen, kalenderJahrAustritt, pAbrechnungsPeriode, _itemMitarbeiter, listMitarbeiterVersicherung);

                        //UVG - UVG
                        mitarbeiterVersicherungBasen = MitarbeiterBasenVersicherung(pContextMandantLohn, pDataTable, mitarbeiterVersicherungBasen, kalenderJahrAustritt, pAbrechnungsPeriode, _itemMitarbeiter, (int)AOEnumVersicherungsArtTyp.ZVG_UVG, listMitarbeiterVersicherung);

                        //UVGZ - UVGZ
                        mitarbeiterVersicherungBasen = MitarbeiterBasenVersicherung(pContextMandantLohn, pDataTable, mitarbeiterVersicherungBasen, kalenderJahrAustritt, pAbrechnungsPeriode, _itemMitarbeiter, (int)AOEnumVersicherungsArtTyp.ZVG_UVGZ, listMitarbeiterVersicherung);

                        //KTG - KTG
                        mitarbeiterVersicherungBasen = MitarbeiterBasenVersicherung(pContextMandantLohn, pDataTable, mitarbeiterVersicherungBasen, kalenderJahrAustritt, pAbrechnungsPeriode, _itemMitarbeiter, (int)AOEnumVersicherungsArtTyp.ZVG_KTG, listMitarbeiterVersicherung);

                        //QST - QST
                        if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel != null)
                        {
                            // The QST part runs only when the QST step exists and holds a
                            // non-empty list; otherwise the employee gets no QST columns and no
                            // QST detail line.
                            if (ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt != null)
                            {
                                if (ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt.Count > 0)
                                {
                                    AALStrukQSTNachAustritt structQSTMitarbeiterNachAustritt = null;
                                    // QST bases are computed only when the QST step marked this
                                    // employee for calculation with or without the prior year.
                                    // When both flags are set, MitVorjahr wins.
                                    structQSTMitarbeiterNachAustritt = ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID.Equals(_itemMitarbeiter.AMAMIMitarbeiterID) && (w.BerechnungMitEinbezugVorjahr.Equals(true) || w.BerechnungOhneEinbezugVorjahr.Equals(true))).FirstOrDefault();

                                    if (structQSTMitarbeiterNachAustritt != null)
                                    {
                                        // None is only a starting value. The filter above lets
                                        // through only entries with at least one flag set, so one
                                        // of the two branches below replaces it.
                                        AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp qst_LeistungsanspruchNachAustrittTyp = AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.None;
                                        if (structQSTMitarbeiterNachAustritt.BerechnungMitEinbezugVorjahr == true)
                                        {
                                            qst_LeistungsanspruchNachAustrittTyp = AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.MitVorjahr;
                                        }
                                        else
                                        {
                                            qst_LeistungsanspruchNachAustrittTyp = AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.OhneVorjahr;
                                        }

                                        // QST comes last, after all insurance columns of this
                                        // employee. AddSpalteLohnart still places its columns by
                                        // wage-type number, not by call order.
                                        mitarbeiterVersicherungBasen = MitarbeiterBasenQST(pContextMandantLohn, pDataTable, mitarbeiterVersicherungBasen, kalenderJahrAustritt, pAbrechnungsPeriode, _itemMitarbeiter, qst_LeistungsanspruchNachAustrittTyp);
                                    }
                                }
                            }
                        }
                        // The row is added only after all insurance types have written into it. By
                        // then every wage-type column it uses already exists in the table.
                        pDataTable.Rows.Add(mitarbeiterVersicherungBasen.Zeile);
                        // The detail lines gathered by all helpers for this employee are attached
                        // to the employee's entry.
                        extMitarbeiterBasen.ListMitarbeiterLABasenDetail = mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail;
                        mitarbeiterBasen.ListMitarbeiterBasen.Add(extMitarbeiterBasen);
                    }
                }

                mitarbeiterBasen.Table = pDataTable;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return mitarbeiterBasen;
        }

        /// <summary>
        /// AHV-ALV
        /// </summary>
        private AALStrukMitarbeiterVersicherungBasen MitarbeiterBasenAVHALV(AOMandantLohnContextCore pContextMandantLohn,
                                                                      System.Data.DataTable pDataTable,
                                                                      AALStrukMitarbeiterVersicherungBasen pMitarbeiterVersicherungBasen,
                                                                      int pKalenderJahrAustritt,
                                                                      AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode,
                                                                      AMAMOLOMitarbeiter pMitarbeiter,
                                                                      List<AMAMOLOMitarbeiterVersicherung> pMitarbeiterVersicherung)
        {
            // Handles the AHV-ALV insurance. Only the first assignment of that type is used. It
            // can produce up to three detail lines (AHV, ALV, ALVZ) and up to six grid columns, a
            // basis and a wage column for each of the three.
            AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = null;
            AALStrukMitarbeiterVersicherungBasen mitarbeiterVersicherungBasen = new AALStrukMitarbeiterVersicherungBasen();

            // The vorAustritt_* structs receive the results of the prior-year sum methods, and the
            // nachAustritt_* structs those of the current-year methods. Their own
            // VorAustritt/NachAustritt fields hold the split around the exit.
            AALStrukSumBetragLAAustritt vorAustritt_Basis = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt vorAustritt_Lohn = new AALStrukSumBetragLAAustritt();
            // These two are filled only in the ALV branch, from the wage amounts of
            // SumBasenAustritt2. The ALVZ column and the ALVZ detail line read them.
            AALStrukSumBetragLAAustritt vorAustritt_ManuelleKorrektur = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt vorAustrittALVZ_Basis = new AALStrukSumBetragLAAustritt();

            AALStrukSumBetragLAAustritt nachAustritt_Basis = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt nachAustritt_Lohn = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt nachAustritt_ManuelleKorrektur = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt nachAustrittALVZ_Basis = new AALStrukSumBetragLAAustritt();

            // Shared by the ALV and ALVZ lines; the AHV line sets its own period fields to null
            // instead.
            DateTime? versicherungsPeriodeVon = null;
            DateTime? versicherungsPeriodeBis = null;
            int? versicherungsTage = null;

            try
            {
                // The detail list is shared by reference. Each Basen method appends to the same
                // list and hands it back through the returned struct.
                mitarbeiterVersicherungBasen.Zeile = pMitarbeiterVersicherungBasen.Zeile;
                mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail = pMitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail;

                //vers art 1
                if (pMitarbeiterVersicherung != null)
                {
                    // Only the first AHV_ALV assignment counts and further ones are ignored,
                    // whereas the UVG, UVGZ and KTG helper processes every assignment of its type.
                    mitarbeiterVersicherung = pMitarbeiterVersicherung.Where(whereKlausel => whereKlausel.AMAMVVersicherungsArt == (int)AOEnumVersicherungsArtTyp.AHV_ALV).FirstOrDefault();
                }

                if (mitarbeiterVersicherung != null)
                {
                    // The insurance master is read for the exit year, so all wage-type numbers
                    // taken from it are those valid in that year.
                    AMAMOLOVersicherung versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() {  AMAKJJahr = pKalenderJahrAustritt, AMAVEVersicherungID = mitarbeiterVersicherung.AMAVEVersicherungID });
                    if (versicherung != null)
                    {
                        // AMAVEAHVLANr names the wage type passed on as pBeitragZeileLohnart. Its
                        // BerechnungsBasisLANr and BerechnungsLohnLANr name the wage types of the
                        // two AHV grid columns. A missing number is looked up as 0.
                        AMAMOLOLohnart lohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = versicherung.AMAVEAHVLANr.GetValueOrDefault() });

                        // Without this wage type, neither AHV columns nor an AHV detail line are
                        // produced, but the ALV and ALVZ part below still runs.
                        if (lohnart != null)
                        {
                            #region AHV - Lohnzeile
                            //Vorperiode
                            AMAMOLOLohnart lohnartAHV = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                            // Both sum methods are called for every exit year. For an exit in an
                            // earlier year both return amounts. Example: an exit in March of last
                            // year gives last year's sums from the prior-year method and this
                            // year's January-to-period sums from the current-year method. For an
                            // exit in the current year only the current-year method returns
                            // amounts.
                            AALStrukSumBasenAustritt inkVorAustrittBasen = SumBetragVorJahrAHV(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, versicherung, lohnart);
                            vorAustritt_Basis.BetragVorAustritt = inkVorAustrittBasen.BasenVorAustritt.BetragBasis;
                            vorAustritt_Basis.BetragNachAustritt = inkVorAustrittBasen.BasenNachAustritt.BetragBasis;
                            vorAustritt_Basis.BetragTotal = inkVorAustrittBasen.BasenTotal.BetragBasis;

                            vorAustritt_Lohn.BetragVorAustritt = inkVorAustrittBasen.BasenVorAustritt.BetragLohn;
                            vorAustritt_Lohn.BetragNachAustritt = inkVorAustrittBasen.BasenNachAustritt.BetragLohn;
                            vorAustritt_Lohn.BetragTotal = inkVorAustrittBasen.BasenTotal.BetragLohn;
                            //Aktuelle Periode
                            AALStrukSumBasenAustritt inkAktuellAustrittBasen = SumBetragAktuellesJahrAHV(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, versicherung, lohnart);
                            nachAustritt_Basis.BetragVorAustritt = inkAktuellAustrittBasen.BasenVorAustritt.BetragBasis;
                            nachAustritt_Basis.BetragNachAustritt = inkAktuellAustrittBasen.BasenNachAustritt.BetragBasis;
                            nachAustritt_Basis.BetragTotal = inkAktuellAustrittBasen.BasenTotal.BetragBasis;

                            nachAustritt_Lohn.BetragVorAustritt = inkAktuellAustrittBasen.BasenVorAustritt.BetragLohn;
                            nachAustritt_Lohn.BetragNachAustritt = inkAktuellAustrittBasen.BasenNachAustritt.BetragLohn;
                            nachAustritt_Lohn.BetragTotal = inkAktuellAustrittBasen.BasenTotal.BetragLohn;

                            //Lohnart AHV Basis ins Dataset einfügen mit Wert
                            if (lohnartAHV != null)
                            {
                                // AddSpalteLohnart returns the same table instance it received, so
                                // this reassignment keeps pDataTable pointing at the caller's
                                // table; only its column set grows.
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartAHV);
                                string spaltenName = lohnartAHV.AMALALohnartNr.ToString() + " - " + lohnartAHV.AMALABezeichnung;
                                // The grid value is prior-year total plus current-year total.
                                // Example: prior year 12,000 plus current year 3,000 gives 15,000.
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Basis.BetragTotal.GetValueOrDefault() + nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                            }

                            //Lohnart AHV Lohn ins Dataset einfügen mit Wert
                            AMAMOLOLohnart lohnartAHVLohn = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                            if (lohnartAHVLohn != null)
                            {
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartAHVLohn);
                                string spaltenName = lohnartAHVLohn.AMALALohnartNr.ToString() + " - " + lohnartAHVLohn.AMALABezeichnung;
                                // The wage column follows the same rule: prior-year wage total
                                // plus current-year wage total.
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Lohn.BetragTotal.GetValueOrDefault() + nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            }

                            // The AHV detail line is keyed by the wage type from AMAVEAHVLANr, not
                            // by the basis or wage types shown in the grid, and it has no
                            // insurance detail.
                            AALStrukMitarbeiterLABasenDetail listMitarbeiterLABasenDetail = new AALStrukMitarbeiterLABasenDetail();
                            listMitarbeiterLABasenDetail.LohnartNr = lohnart.AMALALohnartNr;
                            listMitarbeiterLABasenDetail.LohnartBezeichnung = lohnart.AMALABezeichnung;
                            listMitarbeiterLABasenDetail.Lohnart = lohnart;
                            listMitarbeiterLABasenDetail.VersicherungsCode = string.Empty;
                            listMitarbeiterLABasenDetail.VersicherungsUmfang = string.Empty;

                            listMitarbeiterLABasenDetail.Versicherung = versicherung;
                            listMitarbeiterLABasenDetail.VersicherungDetail = null;

                            listMitarbeiterLABasenDetail.WertVJBasis = vorAustritt_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetail.WertVJLohn = vorAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetail.WertJahrBasis = nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetail.WertJahrLohn = nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis = 0;
                            listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn = 0;
                            // The relevant value is prior year + current year + manual correction.
                            // The correction starts at 0 and is changed later by the detail
                            // dialog.
                            listMitarbeiterLABasenDetail.WertRelevantBasis = listMitarbeiterLABasenDetail.WertVJBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis.GetValueOrDefault();
                            listMitarbeiterLABasenDetail.WertRelevantLohn = listMitarbeiterLABasenDetail.WertVJLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn.GetValueOrDefault();

                            // The AHV line carries no insurance period. It is the only line in
                            // this class that sets VersicherungsTageAusnahme, and it sets it to
                            // false.
                            listMitarbeiterLABasenDetail.VersicherungsPeriodeVon = null;
                            listMitarbeiterLABasenDetail.VersicherungsPeriodeBis = null;
                            listMitarbeiterLABasenDetail.VersicherungsPeriodeTage = null;
                            listMitarbeiterLABasenDetail.VersicherungsTageAusnahme = false;

                            // Appends to the list shared with the caller. Across all helpers, the
                            // lines of one employee end up in the order AHV, ALV, ALVZ, UVG, UVGZ,
                            // KTG, QST.
                            mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail.Add(listMitarbeiterLABasenDetail);
                            #endregion
                        }

                        //ALV - ALVZ
                        AMAMOLOLohnart lohnartALV = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = versicherung.AMAVEALVLANr.GetValueOrDefault() });
                        AMAMOLOLohnart lohnartALVZ = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = versicherung.AMAVEALVZLANr.GetValueOrDefault() });

                        // The ALV detail line needs both wage types, ALV and ALVZ. The ALVZ line
                        // below needs only ALVZ.
                        if (lohnartALV != null && lohnartALVZ != null)
                        {
                            // The ALV sum methods take the entry/exit ID as a separate argument; a
                            // missing value on the employee becomes 0. Their result holds the ALV
                            // basis and ALV wage in SumBasenAustritt1.
                            AALStrukSumBasenAustritt2 inkVorAustrittBasen = SumBetragVorJahrALVALVZ(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, pMitarbeiter.EinAustrittID.GetValueOrDefault(), versicherung, lohnartALV, lohnartALVZ);

                            vorAustritt_Basis.BetragVorAustritt = inkVorAustrittBasen.SumBasenAustritt1.BasenVorAustritt.BetragBasis;
                            vorAustritt_Basis.BetragNachAustritt = inkVorAustrittBasen.SumBasenAustritt1.BasenNachAustritt.BetragBasis;
                            vorAustritt_Basis.BetragTotal = inkVorAustrittBasen.SumBasenAustritt1.BasenTotal.BetragBasis;

                            vorAustritt_Lohn.BetragVorAustritt = inkVorAustrittBasen.SumBasenAustritt1.BasenVorAustritt.BetragLohn;
                            vorAustritt_Lohn.BetragNachAustritt = inkVorAustrittBasen.SumBasenAustritt1.BasenNachAustritt.BetragLohn;
                            vorAustritt_Lohn.BetragTotal = inkVorAustrittBasen.SumBasenAustritt1.BasenTotal.BetragLohn;

                            vorAustritt_ManuelleKorrektur.BetragVorAustritt = inkVorAustrittBasen.SumBasenAustritt2.BasenVorAustritt.BetragLohn;
                            vorAustritt_ManuelleKorrektur.BetragNachAustritt = inkVorAustrittBasen.SumBasenAustritt2.BasenNachAustritt.BetragLohn;
                            vorAustritt_ManuelleKorrektur.BetragTotal = inkVorAustrittBasen.SumBasenAustritt2.BasenTotal.BetragLohn;

                            AALStrukSumBasenAustritt2 inkAktuellAustrittBasen = SumBetragAktuellesJahrALVALVZ(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, pMitarbeiter.EinAustrittID.GetValueOrDefault(), versicherung, lohnartALV, lohnartALVZ);

                            nachAustritt_Basis.BetragVorAustritt = inkAktuellAustrittBasen.SumBasenAustritt1.BasenVorAustritt.BetragBasis;
                            nachAustritt_Basis.BetragNachAustritt = inkAktuellAustrittBasen.SumBasenAustritt1.BasenNachAustritt.BetragBasis;
                            nachAustritt_Basis.BetragTotal = inkAktuellAustrittBasen.SumBasenAustritt1.BasenTotal.BetragBasis;

                            nachAustritt_Lohn.BetragVorAustritt = inkAktuellAustrittBasen.SumBasenAustritt1.BasenVorAustritt.BetragLohn;
                            nachAustritt_Lohn.BetragNachAustritt = inkAktuellAustrittBasen.SumBasenAustritt1.BasenNachAustritt.BetragLohn;
                            nachAustritt_Lohn.BetragTotal = inkAktuellAustrittBasen.SumBasenAustritt1.BasenTotal.BetragLohn;

                            nachAustritt_ManuelleKorrektur.BetragVorAustritt = inkAktuellAustrittBasen.SumBasenAustritt2.BasenVorAustritt.BetragLohn;
                            nachAustritt_ManuelleKorrektur.BetragNachAustritt = inkAktuellAustrittBasen.SumBasenAustritt2.BasenNachAustritt.BetragLohn;
                            nachAustritt_ManuelleKorrektur.BetragTotal = inkAktuellAustrittBasen.SumBasenAustritt2.BasenTotal.BetragLohn;

                            //ALV ALV ins Dataset einfügen mit Wert
                            AMAMOLOLohnart lohnartAALV = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartALV.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                            // The ALV basis and wage columns come from the ALV wage type's basis
                            // and wage references, in the same way as the AHV columns.
                            if (lohnartAALV != null)
                            {
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartAALV);
                                string spaltenName = lohnartAALV.AMALALohnartNr.ToString() + " - " + lohnartAALV.AMALABezeichnung;
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Basis.BetragTotal.GetValueOrDefault() + nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                            }
                            //ALV Lohn ins Dataset einfügen mit Wert
                            AMAMOLOLohnart lohnartALVLohn = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartALV.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                            if (lohnartALVLohn != null)
                            {
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartALVLohn);
                                string spaltenName = lohnartALVLohn.AMALALohnartNr.ToString() + " - " + lohnartALVLohn.AMALABezeichnung;
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Lohn.BetragTotal.GetValueOrDefault() + nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            }
                            // The ALV detail line repeats the totals of the two ALV columns and
                            // adds the insurance period chosen below.
                            AALStrukMitarbeiterLABasenDetail listMitarbeiterLABasenDetailALV = new AALStrukMitarbeiterLABasenDetail();
                            listMitarbeiterLABasenDetailALV.LohnartNr = lohnartALV.AMALALohnartNr;
                            listMitarbeiterLABasenDetailALV.LohnartBezeichnung = lohnartALV.AMALABezeichnung;
                            listMitarbeiterLABasenDetailALV.Lohnart = lohnartALV;
                            listMitarbeiterLABasenDetailALV.VersicherungsCode = string.Empty;
                            listMitarbeiterLABasenDetailALV.VersicherungsUmfang = string.Empty;

                            listMitarbeiterLABasenDetailALV.Versicherung = versicherung;
                            listMitarbeiterLABasenDetailALV.VersicherungDetail = null;

                            listMitarbeiterLABasenDetailALV.WertVJBasis = vorAustritt_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALV.WertVJLohn = vorAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALV.WertJahrBasis = nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALV.WertJahrLohn = nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALV.WertManuelleKorrekturBasis = 0;
                            listMitarbeiterLABasenDetailALV.WertManuelleKorrekturLohn = 0;
                            listMitarbeiterLABasenDetailALV.WertRelevantBasis = listMitarbeiterLABasenDetailALV.WertVJBasis.GetValueOrDefault() + listMitarbeiterLABasenDetailALV.WertJahrBasis.GetValueOrDefault() + listMitarbeiterLABasenDetailALV.WertManuelleKorrekturBasis.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALV.WertRelevantLohn = listMitarbeiterLABasenDetailALV.WertVJLohn.GetValueOrDefault() + listMitarbeiterLABasenDetailALV.WertJahrLohn.GetValueOrDefault() + listMitarbeiterLABasenDetailALV.WertManuelleKorrekturLohn.GetValueOrDefault();

                            // The insurance period is taken from the prior-year sum if the exit
                            // lies before the current payroll year, otherwise from the
                            // current-year sum. In both cases it comes from the part before the
                            // exit.
                            if (pKalenderJahrAustritt < AALGlobal.GLLOKalenderJahr)
                            {
                                versicherungsPeriodeVon = inkVorAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeVon;
                                versicherungsPeriodeBis = inkVorAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeBis;
                                versicherungsTage = inkVorAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsTage;
                            }
                            else
                            {
                                versicherungsPeriodeVon = inkAktuellAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeVon;
                                versicherungsPeriodeBis = inkAktuellAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeBis;
                                versicherungsTage = inkAktuellAustrittBasen.SumBasenAustritt1.BasenVorAustritt.VersicherungsTage;
                            }

                            listMitarbeiterLABasenDetailALV.VersicherungsPeriodeVon = versicherungsPeriodeVon;
                            listMitarbeiterLABasenDetailALV.VersicherungsPeriodeBis = versicherungsPeriodeBis;
                            listMitarbeiterLABasenDetailALV.VersicherungsPeriodeTage = versicherungsTage;

                            mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail.Add(listMitarbeiterLABasenDetailALV);
                        }

                        // This block needs only the ALVZ wage type. If the ALV branch above did
                        // not run, the ALVZ wage sums it reads are still empty and come out as 0
                        // through GetValueOrDefault.
                        if (lohnartALVZ != null)
                        {
                            //ALVZ ALVZ ins Dataset einfügen mit Wert
                            AMAMOLOLohnart lohnartAALVZ = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartALVZ.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                            if (lohnartAALVZ != null)
                            {
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartAALVZ);
                                string spaltenName = lohnartAALVZ.AMALALohnartNr.ToString() + " - " + lohnartAALVZ.AMALABezeichnung;
                                // vorAustrittALVZ_Basis and nachAustrittALVZ_Basis are never
                                // assigned, so this column always receives 0.
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustrittALVZ_Basis.BetragTotal.GetValueOrDefault() + nachAustrittALVZ_Basis.BetragTotal.GetValueOrDefault();
                            }
                            //ALVZ Lohn ins Dataset einfügen mit Wert
                            AMAMOLOLohnart lohnartALVZLohn = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartALVZ.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                            if (lohnartALVZLohn != null)
                            {
                                pDataTable = AddSpalteLohnart(pDataTable, lohnartALVZLohn);
                                string spaltenName = lohnartALVZLohn.AMALALohnartNr.ToString() + " - " + lohnartALVZLohn.AMALABezeichnung;
                                // The ALVZ wage column takes the SumBasenAustritt2 wage totals,
                                // which hold the ALVZ wage sums.
                                pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_ManuelleKorrektur.BetragTotal.GetValueOrDefault() + nachAustritt_ManuelleKorrektur.BetragTotal.GetValueOrDefault();
                            }

                            // The ALVZ detail line takes its wage values from the
                            // SumBasenAustritt2 totals, with prior year and current year kept
                            // apart as in the other lines.
                            AALStrukMitarbeiterLABasenDetail listMitarbeiterLABasenDetailALVZ = new AALStrukMitarbeiterLABasenDetail();
                            listMitarbeiterLABasenDetailALVZ.LohnartNr = lohnartALVZ.AMALALohnartNr;
                            listMitarbeiterLABasenDetailALVZ.LohnartBezeichnung = lohnartALVZ.AMALABezeichnung;
                            listMitarbeiterLABasenDetailALVZ.Lohnart = lohnartALVZ;
                            listMitarbeiterLABasenDetailALVZ.VersicherungsCode = string.Empty;
                            listMitarbeiterLABasenDetailALVZ.VersicherungsUmfang = string.Empty;

                            listMitarbeiterLABasenDetailALVZ.Versicherung = versicherung;
                            listMitarbeiterLABasenDetailALVZ.VersicherungDetail = null;

                            listMitarbeiterLABasenDetailALVZ.WertVJBasis = vorAustrittALVZ_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALVZ.WertVJLohn = vorAustritt_ManuelleKorrektur.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALVZ.WertJahrBasis = nachAustrittALVZ_Basis.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALVZ.WertJahrLohn = nachAustritt_ManuelleKorrektur.BetragTotal.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALVZ.WertManuelleKorrekturBasis = 0;
                            listMitarbeiterLABasenDetailALVZ.WertManuelleKorrekturLohn = 0;
                            listMitarbeiterLABasenDetailALVZ.WertRelevantBasis = listMitarbeiterLABasenDetailALVZ.WertVJBasis.GetValueOrDefault() + listMitarbeiterLABasenDetailALVZ.WertJahrBasis.GetValueOrDefault() + listMitarbeiterLABasenDetailALVZ.WertManuelleKorrekturBasis.GetValueOrDefault();
                            listMitarbeiterLABasenDetailALVZ.WertRelevantLohn = listMitarbeiterLABasenDetailALVZ.WertVJLohn.GetValueOrDefault() + listMitarbeiterLABasenDetailALVZ.WertJahrLohn.GetValueOrDefault() + listMitarbeiterLABasenDetailALVZ.WertManuelleKorrekturLohn.GetValueOrDefault();

                            // The ALVZ line reuses the period computed for ALV. It stays null when
                            // the ALV branch did not run.
                            listMitarbeiterLABasenDetailALVZ.VersicherungsPeriodeVon = versicherungsPeriodeVon;
                            listMitarbeiterLABasenDetailALVZ.VersicherungsPeriodeBis = versicherungsPeriodeBis;
                            listMitarbeiterLABasenDetailALVZ.VersicherungsPeriodeTage = versicherungsTage;

                            mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail.Add(listMitarbeiterLABasenDetailALVZ);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Returns the same row and list it received. On an exception, the detail lines and
            // columns added before it stay in place.
            return mitarbeiterVersicherungBasen;
        }

        /// <summary>
        /// UVG - UVGZ - KTG
        /// </summary>
        private AALStrukMitarbeiterVersicherungBasen MitarbeiterBasenVersicherung(AOMandantLohnContextCore pContextMandantLohn,
                                                                                  System.Data.DataTable pDataTable,
                                                                                  AALStrukMitarbeiterVersicherungBasen pMitarbeiterVersicherungBasen,
                                                                                  int pKalenderJahrAustritt,
                                                                                  AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode,
                                                                                  AMAMOLOMitarbeiter pMitarbeiter,
                                                                                  int pVersicherungsArt,
                                                                                  List<AMAMOLOMitarbeiterVersicherung> pMitarbeiterVersicherung)
        {
            // Handles one of UVG, UVGZ or KTG, chosen by pVersicherungsArt. Unlike AHV-ALV, it
            // processes every assignment of that type, so one employee can get several detail
            // lines and columns per type.
            IEnumerable<AMAMOLOMitarbeiterVersicherung> listMitarbeiterVersicherung = null;
            AALStrukMitarbeiterVersicherungBasen mitarbeiterVersicherungBasen = new AALStrukMitarbeiterVersicherungBasen();

            AALStrukSumBetragLAAustritt vorAustritt_Basis = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt vorAustritt_Lohn = new AALStrukSumBetragLAAustritt();

            AALStrukSumBetragLAAustritt nachAustritt_Basis = new AALStrukSumBetragLAAustritt();
            AALStrukSumBetragLAAustritt nachAustritt_Lohn = new AALStrukSumBetragLAAustritt();

            DateTime? versicherungsPeriodeVon = null;
            DateTime? versicherungsPeriodeBis = null;
            int? versicherungsTage = null;
            // true means the current assignment is skipped.
            bool bvgPauschalBeitragsartOverridden = false;

            try
            {
                mitarbeiterVersicherungBasen.Zeile = pMitarbeiterVersicherungBasen.Zeile;
                mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail = pMitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail;

                //Versicherungen der gewünschten Versicherungsart
                if (pMitarbeiterVersicherung != null)
                {
                    // Where is deferred, so the filter runs while the foreach below enumerates it.
                    listMitarbeiterVersicherung = pMitarbeiterVersicherung.Where(whereKlausel => whereKlausel.AMAMVVersicherungsArt == pVersicherungsArt);
                }

                // listMitarbeiterVersicherung is null when pMitarbeiterVersicherung is null. The
                // foreach then throws, and the exception is logged.
                foreach (AMAMOLOMitarbeiterVersicherung item in listMitarbeiterVersicherung)
                {
                    // The flag is reset for each insurance, so one lump-sum detail never
                    // suppresses the next one.
                    bvgPauschalBeitragsartOverridden = false;

                    // The insurance and its detail are both read for the exit year. If the
                    // insurance is missing, a later access to it throws, which ends this type for
                    // the employee with a log entry.
                    AMAMOLOVersicherung versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = pKalenderJahrAustritt, AMAVEVersicherungID = item.AMAVEVersicherungID });
                    AMAMOLOVersicherungDetail versicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { AMAKJJahr = pKalenderJahrAustritt, AMAVEVersicherungID = item.AMAVEVersicherungID, AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID });

                    // Assignments whose detail record is not found for the exit year add nothing.
                    if (versicherungDetail != null)
                    {
                        // Only KTG and UVGZ details are checked for the override; this rule does
                        // not override a UVG detail.
                        if (pVersicherungsArt == (int)AOEnumVersicherungsArtTyp.ZVG_KTG || pVersicherungsArt == (int)AOEnumVersicherungsArtTyp.ZVG_UVGZ)
                        {
                            //Übersteuern der Zeile (Versicherungsart 4 und 5) wenn VG tatsächlich ein Pauschalbetrag ist
                            if (versicherungDetail.AMAVEDBVGBeitragsArt != null && versicherungDetail.AMAVEDBVGBeitragsArt == 3)
                            {
                                bvgPauschalBeitragsartOverridden = true;
                            }
                        }

                        if (!bvgPauschalBeitragsartOverridden)
                        {
                            // The detail's own wage type AMAVEDLANr drives the sums. Its basis and
                            // wage references give the two grid columns, as for AHV.
                            AMAMOLOLohnart lohnartUVG = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = versicherungDetail.AMAVEDLANr.GetValueOrDefault() });
                            if (lohnartUVG != null)
                            {
                                // Same split as for AHV. Example: with an exit on 31 March of last
                                // year and a period ending in June, the prior-year method sums
                                // last year's January to March before the exit and April to
                                // December after it, and the current-year method sums this year's
                                // January to June after the exit.
                                AALStrukSumBasenAustritt inkVorAustrittBasen = SumBetragVorJahr(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, versicherung, versicherungDetail, lohnartUVG);
                                vorAustritt_Basis.BetragVorAustritt = inkVorAustrittBasen.BasenVorAustritt.BetragBasis;
                                vorAustritt_Basis.BetragNachAustritt = inkVorAustrittBasen.BasenNachAustritt.BetragBasis;
                                vorAustritt_Basis.BetragTotal = inkVorAustrittBasen.BasenTotal.BetragBasis;

                                vorAustritt_Lohn.BetragVorAustritt = inkVorAustrittBasen.BasenVorAustritt.BetragLohn;
                                vorAustritt_Lohn.BetragNachAustritt = inkVorAustrittBasen.BasenNachAustritt.BetragLohn;
                                vorAustritt_Lohn.BetragTotal = inkVorAustrittBasen.BasenTotal.BetragLohn;

                                AALStrukSumBasenAustritt inkAktuellAustrittBasen = SumBetragAktuellesJahr(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, pKalenderJahrAustritt, pAbrechnungsPeriode, pMitarbeiter, versicherung, versicherungDetail, lohnartUVG);
                                nachAustritt_Basis.BetragVorAustritt = inkAktuellAustrittBasen.BasenVorAustritt.BetragBasis;
                                nachAustritt_Basis.BetragNachAustritt = inkAktuellAustrittBasen.BasenNachAustritt.BetragBasis;
                                nachAustritt_Basis.BetragTotal = inkAktuellAustrittBasen.BasenTotal.BetragBasis;

                                nachAustritt_Lohn.BetragVorAustritt = inkAktuellAustrittBasen.BasenVorAustritt.BetragLohn;
                                nachAustritt_Lohn.BetragNachAustritt = inkAktuellAustrittBasen.BasenNachAustritt.BetragLohn;
                                nachAustritt_Lohn.BetragTotal = inkAktuellAustrittBasen.BasenTotal.BetragLohn;

                                //UVG Basis ins Dataset einfügen mit Wert
                                AMAMOLOLohnart lohnartUVGBasis = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartUVG.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                                if (lohnartUVGBasis != null)
                                {
                                    pDataTable = AddSpalteLohnart(pDataTable, lohnartUVGBasis);
                                    string spaltenName = lohnartUVGBasis.AMALALohnartNr.ToString() + " - " + lohnartUVGBasis.AMALABezeichnung;
                                    pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Basis.BetragTotal.GetValueOrDefault() + nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                                }

                                //UVG Lohn ins Dataset einfügen mit Wert
                                AMAMOLOLohnart lohnartUVGLohn = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahrAustritt, AMALALohnartNr = lohnartUVG.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                                if (lohnartUVGLohn != null)
                                {
                                    pDataTable = AddSpalteLohnart(pDataTable, lohnartUVGLohn);
                                    string spaltenName = lohnartUVGLohn.AMALALohnartNr.ToString() + " - " + lohnartUVGLohn.AMALABezeichnung;
                                    pMitarbeiterVersicherungBasen.Zeile[spaltenName] = vorAustritt_Lohn.BetragTotal.GetValueOrDefault() + nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                                }

                                // One detail line per processed assignment, with the insurance and
                                // its detail attached for the dialog.
                                AALStrukMitarbeiterLABasenDetail listMitarbeiterLABasenDetail = new AALStrukMitarbeiterLABasenDetail();
                                listMitarbeiterLABasenDetail.LohnartNr = lohnartUVG.AMALALohnartNr;
                                listMitarbeiterLABasenDetail.LohnartBezeichnung = lohnartUVG.AMALABezeichnung;
                                listMitarbeiterLABasenDetail.Lohnart = lohnartUVG;

                                listMitarbeiterLABasenDetail.Versicherung = versicherung;
                                // UVG lines show the plant section and the employee's coverage
                                // scope. The other types show the detail code without a scope.
                                if (versicherung.AMAVEVersicherungsArt == (int)AOEnumVersicherungsArtTyp.ZVG_UVG)
                                {
                                    listMitarbeiterLABasenDetail.VersicherungsCode = versicherungDetail.AMAVEDUVGBetriebsteil;
                                    listMitarbeiterLABasenDetail.VersicherungsUmfang = pMitarbeiter.AMAMIUVGVersicherungsumfang.ToString();
                                }
                                else
                                {
                                    listMitarbeiterLABasenDetail.VersicherungsCode = versicherungDetail.AMAVEDCode;
                                    listMitarbeiterLABasenDetail.VersicherungsUmfang = string.Empty;
                                }
                                listMitarbeiterLABasenDetail.VersicherungDetail = versicherungDetail;

                                listMitarbeiterLABasenDetail.WertVJBasis = vorAustritt_Basis.BetragTotal.GetValueOrDefault();
                                listMitarbeiterLABasenDetail.WertVJLohn = vorAustritt_Lohn.BetragTotal.GetValueOrDefault();
                                listMitarbeiterLABasenDetail.WertJahrBasis = nachAustritt_Basis.BetragTotal.GetValueOrDefault();
                                listMitarbeiterLABasenDetail.WertJahrLohn = nachAustritt_Lohn.BetragTotal.GetValueOrDefault();
                                listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis = 0;
                                listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn = 0;
                                listMitarbeiterLABasenDetail.WertRelevantBasis = listMitarbeiterLABasenDetail.WertVJBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis.GetValueOrDefault();
                                listMitarbeiterLABasenDetail.WertRelevantLohn = listMitarbeiterLABasenDetail.WertVJLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn.GetValueOrDefault();

                                // The period is chosen as for the ALV line: from the prior-year
                                // result for an exit in an earlier year, otherwise from the
                                // current-year result.
                                if (pKalenderJahrAustritt < AALGlobal.GLLOKalenderJahr)
                                {
                                    versicherungsPeriodeVon = inkVorAustrittBasen.BasenVorAustritt.VersicherungsPeriodeVon;
                                    versicherungsPeriodeBis = inkVorAustrittBasen.BasenVorAustritt.VersicherungsPeriodeBis;
                                    versicherungsTage = inkVorAustrittBasen.BasenVorAustritt.VersicherungsTage;
                                }
                                else
                                {
                                    versicherungsPeriodeVon = inkAktuellAustrittBasen.BasenVorAustritt.VersicherungsPeriodeVon;
                                    versicherungsPeriodeBis = inkAktuellAustrittBasen.BasenVorAustritt.VersicherungsPeriodeBis;
                                    versicherungsTage = inkAktuellAustrittBasen.BasenVorAustritt.VersicherungsTage;
                                }

                                listMitarbeiterLABasenDetail.VersicherungsPeriodeVon = versicherungsPeriodeVon;
                                listMitarbeiterLABasenDetail.VersicherungsPeriodeBis = versicherungsPeriodeBis;
                                listMitarbeiterLABasenDetail.VersicherungsPeriodeTage = versicherungsTage;

                                // If two assignments of one type share wage types, the later one
                                // overwrites the grid cells of the earlier one, while both detail
                                // lines remain in the list.
                                mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail.Add(listMitarbeiterLABasenDetail);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return mitarbeiterVersicherungBasen;
        }

        /// <summary>
        /// AHV
        /// </summary>
        private AALStrukSumBasenAustritt SumBetragAktuellesJahrAHV(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOVersicherung pVersicherung, AMAMOLOLohnart pBeitragZeileLohnart)
        {
            // Sums AHV basis and wage for the current payroll year, split around the exit. For an
            // exit in an earlier year only the after-exit part is filled, from 1 January to the
            // period end; for an exit in the current year both parts are. The obligation result
            // decides whether the amounts come from the cumulative AHV calculation or from plain
            // sums of stored wage bases.
            AALStrukAHVALVPflichtig aHVALVPflichtigkeit = null;
            AALStrukSumBasenAustritt summe = new AALStrukSumBasenAustritt();

            decimal? summevorAustrittBasis = null;
            decimal? summevorAustrittLohn = null;
            decimal? summenachAustrittBasis = null;
            decimal? summenachAustrittLohn = null;

            AALStrukSumBetragBasenAHV summevorAustrittBasisAHV = new AALStrukSumBetragBasenAHV();
            AALStrukSumBetragBasenAHV summenachAustrittBasisAHV = new AALStrukSumBetragBasenAHV();
            int vonMonat = 0;
            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            bool errorTrue = false;

            try
            {
                // Any missing input leaves summe at its initial values, which the caller reads as
                // no amounts.
                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnart == null)
                {
                    errorTrue = true;
                }

                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {
                    // The employment dates are the starting window; the branches below narrow or
                    // replace it.
                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    bool mitarbeiterAHVSonderfall = false;
                    bool mitarbeiterALVSonderfall = false;
                    bool mitarbeiterAHVFreibetragVerzicht = false;
                    // The wage-year list is loaded only when it is missing or empty. The loaded
                    // list stays on the employee object for later calls.
                    if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null || (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0))
                    {
                        pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pAktuellesJahr));
                    }

                    // The special-case flags are read only if exactly one wage year is present.
                    // Otherwise they stay false.
                    if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1)
                    {
                        mitarbeiterAHVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVSonderfall;
                        mitarbeiterALVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJALVSonderfall;
                        mitarbeiterAHVFreibetragVerzicht = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVFreibetragVerzicht;
                    }

                    // The obligation is determined for the exit year and exit month from the birth
                    // date, gender, special-case flags and insurance. The path taken below depends
                    // only on whether the result equals AHV.
                    aHVALVPflichtigkeit = AOLOLohndatenErstellen.GetAHVPflichtigkeit((int)AOEnumAbrechnungsContentFilterTyp.JahrSelektionNachAustritt, pKalenderJahrAustritt, bisDatum.GetValueOrDefault().Month, 0,
                        pMitarbeiter.AMAMIGeburtsdatum, pMitarbeiter.AMAMIGeschlecht, mitarbeiterAHVSonderfall, mitarbeiterALVSonderfall, pVersicherung, bisDatum, true);

                    // Exit in an earlier year: the whole current year, from January 1 up to the
                    // billing period, counts as after exit.
                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        vonMonat = 1;
                        // Example: a period ending on 30 June gives bisMonat 6, so months 1 to 6
                        // are summed.
                        bisMonat = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;

                        vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        bisDatum = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                        if (aHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV)
                        {
                            // The final argument is true for this call and for both cumulative
                            // calls of the prior-year method, and false for the two exit-year
                            // calls below.
                            summenachAustrittBasisAHV = AOLOLohndatenErstellen.GetAHVBasenKumuliert(pContextMandantLohn, (int)AOEnumAbrechnungsContentFilterTyp.AusschlussJahrSelektion, mitarbeiterAHVFreibetragVerzicht, aHVALVPflichtigkeit, pAktuellesJahr, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pBeitragZeileLohnart, vonDatum, bisDatum, true);
                        }
                        else
                        {
                            // For other obligations, plain sums of the stored bases from vonMonat
                            // to bisMonat are taken, for the basis wage type and the wage wage
                            // type referenced by pBeitragZeileLohnart. A null sum becomes 0 below.
                            summenachAustrittBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                            summenachAustrittLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                            summenachAustrittBasisAHV.BetragBasisAHV = summenachAustrittBasis.GetValueOrDefault();
                            summenachAustrittBasisAHV.BetragLohnAHV = summenachAustrittLohn.GetValueOrDefault();
                        }

                    }
                    else if (pKalenderJahrAustritt == pAktuellesJahr)
                    {
                        //Wenn Datumseintritt schon im alten Jahr -> Datumseintritt 1.1.JJ des aktuellen Jahres verwenden. Gilt für UVG und ALV.
                        if (vonDatum.GetValueOrDefault().Year < pAktuellesJahr)
                        {
                            vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        }

                        // Example: employment from 1 March to 31 August of this year gives months
                        // 3 to 8. Employment that began in an earlier year gives months 1 to 8.
                        vonMonat = vonDatum.GetValueOrDefault().Month;
                        bisMonat = bisDatum.GetValueOrDefault().Month;

                        if (aHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV)
                        {
                            summevorAustrittBasisAHV = AOLOLohndatenErstellen.GetAHVBasenKumuliert(pContextMandantLohn, (int)AOEnumAbrechnungsContentFilterTyp.AusschlussJahrSelektion, mitarbeiterAHVFreibetragVerzicht, aHVALVPflichtigkeit, pAktuellesJahr, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pBeitragZeileLohnart, vonDatum, bisDatum, false);
                        }
                        else
                        {
                            summevorAustrittBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                            summevorAustrittLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                            summevorAustrittBasisAHV.BetragBasisAHV = summevorAustrittBasis.GetValueOrDefault();
                            summevorAustrittBasisAHV.BetragLohnAHV = summevorAustrittLohn.GetValueOrDefault();
                        }

                        // The after-exit part starts the month after the exit and runs to the
                        // billing period. An exit in December leaves it at zero.
                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            // Example: an exit on 31 August and a period ending 31 October give
                            // months 9 to 10 after the exit.
                            vonMonat = bisDatum.GetValueOrDefault().Month + 1;
                            bisMonat = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;

                            // AddMonths(1) keeps the day of the month. Example: exit on 31 Mar
                            // gives 30 Apr, because the day is clamped to the month length.
                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            DateTime? nachAustrittBis = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                            if (aHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV)
                            {
                                // The cumulative call receives the window dates and only its end
                                // month; only the plain sums use vonMonat.
                                summenachAustrittBasisAHV = AOLOLohndatenErstellen.GetAHVBasenKumuliert(pContextMandantLohn, (int)AOEnumAbrechnungsContentFilterTyp.AusschlussJahrSelektion, mitarbeiterAHVFreibetragVerzicht, aHVALVPflichtigkeit, pAktuellesJahr, nachAustrittBis.GetValueOrDefault().Month, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis, false);
                            }
                            else
                            {
                                summenachAustrittBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                                summenachAustrittLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pAktuellesJahr, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                                summenachAustrittBasisAHV.BetragBasisAHV = summenachAustrittBasis.GetValueOrDefault();
                                summenachAustrittBasisAHV.BetragLohnAHV = summenachAustrittLohn.GetValueOrDefault();
                            }
                        }

                    }

                    // Parts that were not computed keep the initial values of their AHV structs.
                    // With the AHV obligation, the plain-sum variables stay null and are not read.
                    summe.BasenVorAustritt.BetragBasis = summevorAustrittBasisAHV.BetragBasisAHV;
                    summe.BasenVorAustritt.BetragLohn = summevorAustrittBasisAHV.BetragLohnAHV;

                    summe.BasenNachAustritt.BetragBasis = summenachAustrittBasisAHV.BetragBasisAHV;
                    summe.BasenNachAustritt.BetragLohn = summenachAustrittBasisAHV.BetragLohnAHV;

                    // Total equals before exit plus after exit.
                    summe.BasenTotal.BetragBasis = summe.BasenVorAustritt.BetragBasis + summe.BasenNachAustritt.BetragBasis;
                    summe.BasenTotal.BetragLohn = summe.BasenVorAustritt.BetragLohn + summe.BasenNachAustritt.BetragLohn;


                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }
        /// <summary>
        /// AHV
        /// </summary>
        private AALStrukSumBasenAustritt SumBetragVorJahrAHV(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOVersicherung pVersicherung, AMAMOLOLohnart pBeitragZeileLohnart)
        {
            // Sums AHV amounts within the exit year when that year lies before the current payroll
            // year. The before-exit part runs from the start date to the exit date, the after-exit
            // part from one month after the exit to 31 December. An opening entry recorded for the
            // current year replaces the computed amounts.
            AALStrukAHVALVPflichtig aHVALVPflichtigkeit = null;
            AALStrukSumBasenAustritt summe = new AALStrukSumBasenAustritt();

            decimal? summevorAustrittBasis = null;
            decimal? summevorAustrittLohn = null;
            decimal? summenachAustrittBasis = null;
            decimal? summenachAustrittLohn = null;

            AALStrukSumBetragBasenAHV summevorAustrittBasisAHV = new AALStrukSumBetragBasenAHV();
            AALStrukSumBetragBasenAHV summenachAustrittBasisAHV = new AALStrukSumBetragBasenAHV();

            int vonMonat = 0;
            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            // Stays null for AHV. It is the coverage-scope part of the opening lookup key.
            int? versicherungsArt = null;
            decimal erfassungBasis = 0;
            decimal erfassungLohn = 0;
            AMAMOLOLohndatenBasenNachAustrittEroeffnung nachAustrittEroeffnung = null;
            int? versicherungID = null;
            int? versicherungDetailID = null;
            bool errorTrue = false;

            try
            {

                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnart == null)
                {
                    errorTrue = true;
                }

                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {
                    // This value is overwritten before it is used. The exit-year path sets
                    // vonMonat from the start date.
                    vonMonat = pKalenderJahrAustritt;
                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    // This method yields values only when the exit lies in an earlier year.
                    // Otherwise summe stays at its initial values.
                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        //Wenn Datumseintritt schon im alten Jahr -> Datumseintritt 1.1.JJ des aktuellen Jahres verwenden. Gilt für UVG und ALV.
                        if (vonDatum.GetValueOrDefault().Year < pKalenderJahrAustritt)
                        {
                            vonDatum = new DateTime(pKalenderJahrAustritt, 1, 1);
                        }

                        bool mitarbeiterAHVSonderfall = false;
                        bool mitarbeiterALVSonderfall = false;
                        bool mitarbeiterAHVFreibetragVerzicht = false;

                        if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null || (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0))
                        {
                            // The wage-year list is loaded for the current payroll year, not the
                            // exit year, so the special-case flags come from the current year's
                            // record.
                            pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pAktuellesJahr));
                        }

                        if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1)
                        {
                            mitarbeiterAHVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVSonderfall;
                            mitarbeiterALVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJALVSonderfall;
                            mitarbeiterAHVFreibetragVerzicht = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVFreibetragVerzicht;
                        }

                        aHVALVPflichtigkeit = AOLOLohndatenErstellen.GetAHVPflichtigkeit((int)AOEnumAbrechnungsContentFilterTyp.JahrSelektionNachAustritt, pKalenderJahrAustritt, bisDatum.GetValueOrDefault().Month, 0,
                            pMitarbeiter.AMAMIGeburtsdatum, pMitarbeiter.AMAMIGeschlecht, mitarbeiterAHVSonderfall, mitarbeiterALVSonderfall, pVersicherung, bisDatum, true);

                        // Example: with employment since an earlier year and an exit on 30 April,
                        // the before-exit part covers months 1 to 4 from 1 January, and the
                        // after-exit part starts on 30 May and runs to 31 December, months 5 to
                        // 12.
                        vonMonat = vonDatum.GetValueOrDefault().Month;

                        bisMonat = bisDatum.GetValueOrDefault().Month;

                        // Same obligation switch as in the current-year method, but the sums are
                        // taken in the exit year.
                        if (aHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV)
                        {
                            summevorAustrittBasisAHV = AOLOLohndatenErstellen.GetAHVBasenKumuliert(pContextMandantLohn, (int)AOEnumAbrechnungsContentFilterTyp.AusschlussJahrSelektion, mitarbeiterAHVFreibetragVerzicht, aHVALVPflichtigkeit, pKalenderJahrAustritt, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pBeitragZeileLohnart, vonDatum, bisDatum, true);
                        }
                        else
                        {
                            summevorAustrittBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pKalenderJahrAustritt, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                            summevorAustrittLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pKalenderJahrAustritt, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                            summevorAustrittBasisAHV.BetragBasisAHV = summevorAustrittBasis.GetValueOrDefault();
                            summevorAustrittBasisAHV.BetragLohnAHV = summevorAustrittLohn.GetValueOrDefault();
                        }

                        // An exit in December leaves the after-exit sums at their initial values.
                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            vonMonat = bisDatum.GetValueOrDefault().Month + 1;

                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            // After exit runs to December 31 of the start year. After clamping,
                            // that is the exit year.
                            DateTime? nachAustrittBis = new DateTime(vonDatum.GetValueOrDefault().Year, 12, 31);
                            // bisMonat is 12 here.
                            bisMonat = nachAustrittBis.GetValueOrDefault().Month;

                            if (aHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV)
                            {
                                summenachAustrittBasisAHV = AOLOLohndatenErstellen.GetAHVBasenKumuliert(pContextMandantLohn, (int)AOEnumAbrechnungsContentFilterTyp.AusschlussJahrSelektion, mitarbeiterAHVFreibetragVerzicht, aHVALVPflichtigkeit, pKalenderJahrAustritt, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis, true);
                            }
                            else
                            {
                                summenachAustrittBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pKalenderJahrAustritt, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                                summenachAustrittLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, null, null, pKalenderJahrAustritt, vonMonat, bisMonat, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                                summenachAustrittBasisAHV.BetragBasisAHV = summenachAustrittBasis.GetValueOrDefault();
                                summenachAustrittBasisAHV.BetragLohnAHV = summenachAustrittLohn.GetValueOrDefault();
                            }

                        }

                        if (pVersicherung != null)
                        {
                            versicherungID = pVersicherung.AMAVEVersicherungID;
                        }
                        else
                        {
                            versicherungID = null;
                        }

                        versicherungDetailID = null;

                        // Looks up an opening entry for the current year for this employee, wage
                        // type and insurance, with detail ID and coverage scope set to null.
                        nachAustrittEroeffnung = AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenBasenNachAustrittEroeffnung()
                        {
                            AMAKJJahr = pAktuellesJahr,
                            AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID,
                            AMALALohnartNr = pBeitragZeileLohnart.AMALALohnartNr,
                            AMAVEVersicherungID = versicherungID,
                            AMAVEDVersicherungDetailID = versicherungDetailID,
                            AMALEUVGVersicherungsumfang = versicherungsArt
                        });

                        //Erfasste Mitarbeiter (Eröffnung) für Lohnnachzahlung       
                        if (nachAustrittEroeffnung != null)
                        {
                            // An opening entry replaces the computed sums. Before exit becomes 0,
                            // and after exit and total take the entered amounts.
                            erfassungBasis = nachAustrittEroeffnung.AMALEEroeffungsBetragBasis.GetValueOrDefault();
                            erfassungLohn = nachAustrittEroeffnung.AMALEEroeffungsBetragLohn.GetValueOrDefault();

                            summe.BasenVorAustritt.BetragBasis = 0;
                            summe.BasenVorAustritt.BetragLohn = 0;
                            summe.BasenNachAustritt.BetragBasis = erfassungBasis;
                            summe.BasenNachAustritt.BetragLohn = erfassungLohn;
                            summe.BasenTotal.BetragBasis = erfassungBasis;
                            summe.BasenTotal.BetragLohn = erfassungLohn;
                        }
                        else
                        {
                            // Without an opening entry, the total is before plus after exit.
                            // Example: 40,000 plus 2,000 gives 42,000.
                            summe.BasenVorAustritt.BetragBasis = summevorAustrittBasisAHV.BetragBasisAHV;
                            summe.BasenVorAustritt.BetragLohn = summevorAustrittBasisAHV.BetragLohnAHV;

                            summe.BasenNachAustritt.BetragBasis = summenachAustrittBasisAHV.BetragBasisAHV;
                            summe.BasenNachAustritt.BetragLohn = summenachAustrittBasisAHV.BetragLohnAHV;

                            summe.BasenTotal.BetragBasis = summe.BasenVorAustritt.BetragBasis + summe.BasenNachAustritt.BetragBasis;
                            summe.BasenTotal.BetragLohn = summe.BasenVorAustritt.BetragLohn + summe.BasenNachAustritt.BetragLohn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }
        /// <summary>
        /// ALV -ALVZ
        /// </summary>
        private AALStrukSumBasenAustritt2 SumBetragAktuellesJahrALVALVZ(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, AMAMOLOLohnart pBeitragZeileLohnartALV, AMAMOLOLohnart pBeitragZeileLohnartALVZ)
        {
            // ALV and ALVZ counterpart of the current-year AHV method. One cumulative call per
            // part returns the ALV basis, ALV wage, ALVZ wage and insurance period together; there
            // is no obligation check and no plain-sum path.
            AALStrukSumBasenAustritt2 summe = new AALStrukSumBasenAustritt2();
            AALStrukSumBetragBasenALVundALVZ summevorAustritt = new AALStrukSumBetragBasenALVundALVZ();
            AALStrukSumBetragBasenALVundALVZ summenachAustritt = new AALStrukSumBetragBasenALVundALVZ();

            int vonMonat = 0;
            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            bool errorTrue = false;

            try
            {
                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnartALV == null || pBeitragZeileLohnartALVZ == null)
                {
                    errorTrue = true;
                }

                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {
                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        // After an exit in an earlier year, the kumuliert call gets the billing
                        // month as its first month and 0 as its second, and the year runs from
                        // January 1 to the period end.
                        vonMonat = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;
                        bisMonat = 0;

                        vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        bisDatum = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                        // On this path the before-exit struct stays at its initial values. For an
                        // exit in an earlier year, the caller reads the ALV period from the
                        // prior-year method instead.
                        summenachAustritt = AOLOLohndatenErstellen.GetALVundALVZBasenKumuliert(pContextMandantLohn, pAktuellesJahr, vonMonat, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID, pVersicherung, pBeitragZeileLohnartALV, pBeitragZeileLohnartALVZ, vonDatum, bisDatum);

                    }
                    else if (pKalenderJahrAustritt == pAktuellesJahr)
                    {
                        //Wenn Datumseintritt schon im alten Jahr -> Datumseintritt 1.1.JJ des aktuellen Jahres verwenden. Gilt für UVG und ALV.
                        if (vonDatum.GetValueOrDefault().Year < pAktuellesJahr)
                        {
                            vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        }

                        // The before-exit part runs from the (clamped) start date to the exit
                        // date, with bisMonat as the first month argument and 0 as the second.
                        bisMonat = bisDatum.GetValueOrDefault().Month;


                        summevorAustritt = AOLOLohndatenErstellen.GetALVundALVZBasenKumuliert(pContextMandantLohn, pAktuellesJahr, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID, pVersicherung, pBeitragZeileLohnartALV, pBeitragZeileLohnartALVZ, vonDatum, bisDatum);

                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            // Example: an exit on 15 May gives an after-exit window from 15 June
                            // to the period end; the month passed is the month of the period end.
                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            DateTime? nachAustrittBis = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                            summenachAustritt = AOLOLohndatenErstellen.GetALVundALVZBasenKumuliert(pContextMandantLohn, pAktuellesJahr, nachAustrittBis.GetValueOrDefault().Month, 0, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID, pVersicherung, pBeitragZeileLohnartALV, pBeitragZeileLohnartALVZ, nachAustrittVon, nachAustrittBis);

                        }

                    }

                    // The caller shows this before-exit period on the ALV line when the exit lies
                    // in the current year.
                    summe.SumBasenAustritt1.BasenVorAustritt.BetragBasis = summevorAustritt.BetragBasisALV;
                    summe.SumBasenAustritt1.BasenVorAustritt.BetragLohn = summevorAustritt.BetragLohnALV;
                    summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                    summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                    summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                    summe.SumBasenAustritt1.BasenNachAustritt.BetragBasis = summenachAustritt.BetragBasisALV;
                    summe.SumBasenAustritt1.BasenNachAustritt.BetragLohn = summenachAustritt.BetragLohnALV;
                    summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                    summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                    summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                    // Totals add both parts. Example: 30,000 before and 1,500 after the exit give
                    // 31,500.
                    summe.SumBasenAustritt1.BasenTotal.BetragBasis = summe.SumBasenAustritt1.BasenVorAustritt.BetragBasis + summe.SumBasenAustritt1.BasenNachAustritt.BetragBasis;
                    summe.SumBasenAustritt1.BasenTotal.BetragLohn = summe.SumBasenAustritt1.BasenVorAustritt.BetragLohn + summe.SumBasenAustritt1.BasenNachAustritt.BetragLohn;

                    // SumBasenAustritt2 reuses the ALV basis but the ALVZ wage. Only its wage
                    // totals are consumed, as the ALVZ wage column.
                    summe.SumBasenAustritt2.BasenVorAustritt.BetragBasis = summevorAustritt.BetragBasisALV;
                    summe.SumBasenAustritt2.BasenVorAustritt.BetragLohn = summevorAustritt.BetragLohnALVZ;
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                    summe.SumBasenAustritt2.BasenNachAustritt.BetragBasis = summenachAustritt.BetragBasisALV;
                    summe.SumBasenAustritt2.BasenNachAustritt.BetragLohn = summenachAustritt.BetragLohnALVZ;
                    // This writes the after-exit period into BasenVorAustritt of
                    // SumBasenAustritt2, overwriting the values set above. BasenNachAustritt keeps
                    // no period.
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                    summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                    summe.SumBasenAustritt2.BasenTotal.BetragBasis = summe.SumBasenAustritt2.BasenVorAustritt.BetragBasis + summe.SumBasenAustritt2.BasenNachAustritt.BetragBasis;
                    summe.SumBasenAustritt2.BasenTotal.BetragLohn = summe.SumBasenAustritt2.BasenVorAustritt.BetragLohn + summe.SumBasenAustritt2.BasenNachAustritt.BetragLohn;

                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }

        /// <summary>
        /// ALV -ALVZ
        /// </summary>
        private AALStrukSumBasenAustritt2 SumBetragVorJahrALVALVZ(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, AMAMOLOLohnart pBeitragZeileLohnartALV, AMAMOLOLohnart pBeitragZeileLohnartALVZ)
        {
            // Exit-year ALV and ALVZ sums for an exit before the current payroll year. Two
            // separate opening lookups follow, one per wage type, and each replaces only the
            // amounts of its own result part.
            AALStrukSumBasenAustritt2 summe = new AALStrukSumBasenAustritt2();

            AALStrukSumBetragBasenALVundALVZ summevorAustritt = new AALStrukSumBetragBasenALVundALVZ();
            AALStrukSumBetragBasenALVundALVZ summenachAustritt = new AALStrukSumBetragBasenALVundALVZ();

            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            int? versicherungsArt = null;
            decimal erfassungBasis = 0;
            decimal erfassungLohn = 0;

            AMAMOLOLohndatenBasenNachAustrittEroeffnung nachAustrittEroeffnung = null;
            int? versicherungID = null;
            int? versicherungDetailID = null;

            bool errorTrue = false;

            try
            {
                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnartALV == null || pBeitragZeileLohnartALVZ == null)
                {
                    errorTrue = true;
                }


                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {

                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    // As with AHV, this method yields values only for an exit in an earlier year.
                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        //Wenn Datumseintritt schon im alten Jahr -> Datumseintritt 1.1.JJ des aktuellen Jahres verwenden. Gilt für UVG und ALV.
                        if (vonDatum.GetValueOrDefault().Year < pKalenderJahrAustritt)
                        {
                            vonDatum = new DateTime(pKalenderJahrAustritt, 1, 1);
                        }

                        // The before-exit part runs from the clamped start date to the exit date,
                        // and its month is passed as the first month argument.
                        bisMonat = bisDatum.GetValueOrDefault().Month;


                        summevorAustritt = AOLOLohndatenErstellen.GetALVundALVZBasenKumuliert(pContextMandantLohn, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID, pVersicherung, pBeitragZeileLohnartALV, pBeitragZeileLohnartALVZ, vonDatum, bisDatum);

                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            // When employment began before the exit year, the clamping above moved
                            // vonDatum to 1 January of the exit year, so this date is 31 December
                            // of the exit year and the month passed is 12.
                            DateTime? nachAustrittBis = new DateTime(vonDatum.GetValueOrDefault().Year, 12, 31);

                            int monat2 = nachAustrittBis.GetValueOrDefault().Month;

                            summenachAustritt = AOLOLohndatenErstellen.GetALVundALVZBasenKumuliert(pContextMandantLohn, pKalenderJahrAustritt, monat2, 0, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID, pVersicherung, pBeitragZeileLohnartALV, pBeitragZeileLohnartALVZ, nachAustrittVon, nachAustrittBis);

                        }

                        if (pVersicherung != null)
                        {
                            versicherungID = pVersicherung.AMAVEVersicherungID;
                        }
                        else
                        {
                            versicherungID = null;
                        }

                        versicherungDetailID = null;

                        // The opening entry for ALV is looked up by the ALV wage type and fills
                        // SumBasenAustritt1.
                        nachAustrittEroeffnung = AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenBasenNachAustrittEroeffnung()
                        {
                            AMAKJJahr = pAktuellesJahr,
                            AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID,
                            AMALALohnartNr = pBeitragZeileLohnartALV.AMALALohnartNr,
                            AMAVEVersicherungID = versicherungID,
                            AMAVEDVersicherungDetailID = versicherungDetailID,
                            AMALEUVGVersicherungsumfang = versicherungsArt
                        });

                        //Erfasste Mitarbeiter (Eröffnung) für Lohnnachzahlung       
                        if (nachAustrittEroeffnung != null)
                        {
                            erfassungBasis = nachAustrittEroeffnung.AMALEEroeffungsBetragBasis.GetValueOrDefault();
                            erfassungLohn = nachAustrittEroeffnung.AMALEEroeffungsBetragLohn.GetValueOrDefault();

                            // With an ALV opening entry, only the amounts change; the period
                            // fields still come from the computed sums.
                            summe.SumBasenAustritt1.BasenVorAustritt.BetragBasis = 0;
                            summe.SumBasenAustritt1.BasenVorAustritt.BetragLohn = 0;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                            summe.SumBasenAustritt1.BasenNachAustritt.BetragBasis = erfassungBasis;
                            summe.SumBasenAustritt1.BasenNachAustritt.BetragLohn = erfassungLohn;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                            summe.SumBasenAustritt1.BasenTotal.BetragBasis = erfassungBasis;
                            summe.SumBasenAustritt1.BasenTotal.BetragLohn = erfassungLohn;
                        }
                        else
                        {
                            summe.SumBasenAustritt1.BasenVorAustritt.BetragBasis = summevorAustritt.BetragBasisALV;
                            summe.SumBasenAustritt1.BasenVorAustritt.BetragLohn = summevorAustritt.BetragLohnALV;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt1.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                            summe.SumBasenAustritt1.BasenNachAustritt.BetragBasis = summenachAustritt.BetragBasisALV;
                            summe.SumBasenAustritt1.BasenNachAustritt.BetragLohn = summenachAustritt.BetragLohnALV;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt1.BasenNachAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                            summe.SumBasenAustritt1.BasenTotal.BetragBasis = summe.SumBasenAustritt1.BasenVorAustritt.BetragBasis + summe.SumBasenAustritt1.BasenNachAustritt.BetragBasis;
                            summe.SumBasenAustritt1.BasenTotal.BetragLohn = summe.SumBasenAustritt1.BasenVorAustritt.BetragLohn + summe.SumBasenAustritt1.BasenNachAustritt.BetragLohn;
                        }


                        //ALVZ
                        if (pVersicherung != null)
                        {
                            versicherungID = pVersicherung.AMAVEVersicherungID;
                        }
                        else
                        {
                            versicherungID = null;
                        }

                        versicherungDetailID = null;

                        // A second, separate opening lookup keyed by the ALVZ wage type fills
                        // SumBasenAustritt2.
                        nachAustrittEroeffnung = AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenBasenNachAustrittEroeffnung()
                        {
                            AMAKJJahr = pAktuellesJahr,
                            AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID,
                            AMALALohnartNr = pBeitragZeileLohnartALVZ.AMALALohnartNr,
                            AMAVEVersicherungID = versicherungID,
                            AMAVEDVersicherungDetailID = versicherungDetailID,
                            AMALEUVGVersicherungsumfang = versicherungsArt
                        });

                        //Erfasste Mitarbeiter (Eröffnung) für Lohnnachzahlung       
                        if (nachAustrittEroeffnung != null)
                        {
                            erfassungBasis = nachAustrittEroeffnung.AMALEEroeffungsBetragBasis.GetValueOrDefault();
                            erfassungLohn = nachAustrittEroeffnung.AMALEEroeffungsBetragLohn.GetValueOrDefault();

                            summe.SumBasenAustritt2.BasenVorAustritt.BetragBasis = 0;
                            summe.SumBasenAustritt2.BasenVorAustritt.BetragLohn = 0;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                            summe.SumBasenAustritt2.BasenNachAustritt.BetragBasis = erfassungBasis;
                            summe.SumBasenAustritt2.BasenNachAustritt.BetragLohn = erfassungLohn;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                            summe.SumBasenAustritt2.BasenTotal.BetragBasis = erfassungBasis;
                            summe.SumBasenAustritt2.BasenTotal.BetragLohn = erfassungLohn;
                        }
                        else
                        {
                            // Without an ALVZ opening entry, the computed ALV basis is paired with
                            // the computed ALVZ wage.
                            summe.SumBasenAustritt2.BasenVorAustritt.BetragBasis = summevorAustritt.BetragBasisALV;
                            summe.SumBasenAustritt2.BasenVorAustritt.BetragLohn = summevorAustritt.BetragLohnALVZ;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summevorAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summevorAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summevorAustritt.VersicherungsTage;
                            summe.SumBasenAustritt2.BasenNachAustritt.BetragBasis = summenachAustritt.BetragBasisALV;
                            summe.SumBasenAustritt2.BasenNachAustritt.BetragLohn = summenachAustritt.BetragLohnALVZ;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeVon = summenachAustritt.VersicherungsPeriodeVon;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsPeriodeBis = summenachAustritt.VersicherungsPeriodeBis;
                            summe.SumBasenAustritt2.BasenVorAustritt.VersicherungsTage = summenachAustritt.VersicherungsTage;
                            summe.SumBasenAustritt2.BasenTotal.BetragBasis = summe.SumBasenAustritt2.BasenVorAustritt.BetragBasis + summe.SumBasenAustritt2.BasenNachAustritt.BetragBasis;
                            summe.SumBasenAustritt2.BasenTotal.BetragLohn = summe.SumBasenAustritt2.BasenVorAustritt.BetragLohn + summe.SumBasenAustritt2.BasenNachAustritt.BetragLohn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }

        /// <summary>
        /// Current-year sums for one UVG, UVGZ or KTG assignment, split around the exit like the
        /// AHV method. The cumulative calculation is chosen by the insurance type, and only the UVG
        /// calculation receives the employee's coverage scope.
        /// </summary>
        private AALStrukSumBasenAustritt SumBetragAktuellesJahr(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart)
        {
            AALStrukSumBasenAustritt summe = new AALStrukSumBasenAustritt();

            AALStrukSumBetragBasen summevorAustritt = new AALStrukSumBetragBasen();
            AALStrukSumBetragBasen summenachAustritt = new AALStrukSumBetragBasen();

            int vonMonat = 0;
            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            int? versicherungsArt = null;
            bool errorTrue = false;
            // This filter-type value is passed as the second argument to every cumulative call in
            // this method.
            int versicherungArtAHVFreibetrag = (int)AOEnumAbrechnungsContentFilterTyp.JahrSelektionNachAustritt;

            try
            {
                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnart == null)
                {
                    errorTrue = true;
                }

                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {
                    // The coverage scope is used only for UVG. Other insurance types pass null,
                    // which becomes 0 in the kumuliert call and stays null in the opening lookup.
                    if (pVersicherung.AMAVEVersicherungsArt == (int)AOEnumVersicherungsArtTyp.ZVG_UVG)
                    {
                        versicherungsArt = pMitarbeiter.AMAMIUVGVersicherungsumfang;
                    }
                    else
                    {
                        versicherungsArt = null;
                    }

                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        // Same argument pattern as the ALV method for an exit in an earlier year:
                        // the period-end month first and 0 second, with 1 January to the period
                        // end as the window.
                        vonMonat = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;
                        bisMonat = 0;

                        vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        bisDatum = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                        // Any insurance type other than UVG, UVGZ or KTG leaves both sums empty.
                        switch (pVersicherung.AMAVEVersicherungsArt)
                        {
                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVG):
                                summenachAustritt = AOLOLohndatenErstellen.GetUVGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, vonMonat, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, versicherungsArt.GetValueOrDefault(), pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVGZ):
                                summenachAustritt = AOLOLohndatenErstellen.GetUVGZBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, vonMonat, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_KTG):
                                summenachAustritt = AOLOLohndatenErstellen.GetKTGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, vonMonat, bisMonat, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;


                        }

                    }
                    else if (pKalenderJahrAustritt == pAktuellesJahr)
                    {
                        if (vonDatum.GetValueOrDefault().Year < pAktuellesJahr)
                        {
                            vonDatum = new DateTime(pAktuellesJahr, 1, 1);
                        }

                        // On this path, the exit year passed below equals the current year.
                        bisMonat = bisDatum.GetValueOrDefault().Month;

                        switch (pVersicherung.AMAVEVersicherungsArt)
                        {
                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVG):
                                summevorAustritt = AOLOLohndatenErstellen.GetUVGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, versicherungsArt.GetValueOrDefault(), pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVGZ):
                                summevorAustritt = AOLOLohndatenErstellen.GetUVGZBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_KTG):
                                summevorAustritt = AOLOLohndatenErstellen.GetKTGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                        }

                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            // bisMonat is reused for the period-end month. The after-exit window
                            // starts one calendar month after the exit date.
                            bisMonat = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;

                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            DateTime? nachAustrittBis = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

                            switch (pVersicherung.AMAVEVersicherungsArt)
                            {
                                case ((int)AOEnumVersicherungsArtTyp.ZVG_UVG):
                                    summenachAustritt = AOLOLohndatenErstellen.GetUVGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, versicherungsArt.GetValueOrDefault(), pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);
                                    break;

                                case ((int)AOEnumVersicherungsArtTyp.ZVG_UVGZ):
                                    summenachAustritt = AOLOLohndatenErstellen.GetUVGZBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);
                                    break;

                                case ((int)AOEnumVersicherungsArtTyp.ZVG_KTG):
                                    summenachAustritt = AOLOLohndatenErstellen.GetKTGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pAktuellesJahr, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);
                                    break;

                            }




                        }

                    }

                    // The returned struct holds the same objects as the per-part sums.
                    summe.BasenVorAustritt = summevorAustritt;
                    summe.BasenNachAustritt = summenachAustritt;

                    // Example: 8,000 before and 500 after the exit give a basis total of 8,500.
                    summe.BasenTotal.BetragBasis = summe.BasenVorAustritt.BetragBasis + summe.BasenNachAustritt.BetragBasis;
                    summe.BasenTotal.BetragLohn = summe.BasenVorAustritt.BetragLohn + summe.BasenNachAustritt.BetragLohn;


                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }

        /// <summary>
        /// Exit-year sums for one UVG, UVGZ or KTG assignment when the exit lies before the current
        /// payroll year, followed by the opening lookup for the current year. Without an earlier
        /// exit, summe stays at its initial values.
        /// </summary>
        private AALStrukSumBasenAustritt SumBetragVorJahr(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, int pKalenderJahrAustritt, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart)
        {
            AALStrukSumBasenAustritt summe = new AALStrukSumBasenAustritt();

            AALStrukSumBetragBasen summevorAustritt = new AALStrukSumBetragBasen();
            AALStrukSumBetragBasen summenachAustritt = new AALStrukSumBetragBasen();

            int bisMonat = 0;
            DateTime? vonDatum = null;
            DateTime? bisDatum = null;
            int? versicherungsArt = null;
            decimal erfassungBasis = 0;
            decimal erfassungLohn = 0;
            AMAMOLOLohndatenBasenNachAustrittEroeffnung nachAustrittEroeffnung = null;
            int versicherungArtAHVFreibetrag = (int)AOEnumAbrechnungsContentFilterTyp.JahrSelektionNachAustritt;
            int? versicherungID = null;
            int? versicherungDetailID = null;
            bool errorTrue = false;

            try
            {

                if (pAktuellesJahr == 0 || pKalenderJahrAustritt == 0 || pMitarbeiter == null || pVersicherung == null || pBeitragZeileLohnart == null)
                {
                    errorTrue = true;
                }

                if (pVersicherung == null)
                {
                    errorTrue = true;
                }

                if (!errorTrue)
                {


                    // The coverage scope is read only for UVG. It feeds both the UVG calculation
                    // and the opening lookup key.
                    if (pVersicherung.AMAVEVersicherungsArt == (int)AOEnumVersicherungsArtTyp.ZVG_UVG)
                    {
                        versicherungsArt = pMitarbeiter.AMAMIUVGVersicherungsumfang;
                    }
                    else
                    {
                        versicherungsArt = null;
                    }

                    vonDatum = pMitarbeiter.BeschaeftigungVon;
                    bisDatum = pMitarbeiter.BeschaeftigungBis;

                    if (pKalenderJahrAustritt < pAktuellesJahr)
                    {
                        //Wenn Datumseintritt schon im alten Jahr -> Datumseintritt 1.1.JJ des aktuellen Jahres verwenden. Gilt für UVG und ALV.
                        if (vonDatum.GetValueOrDefault().Year < pKalenderJahrAustritt)
                        {
                            vonDatum = new DateTime(pKalenderJahrAustritt, 1, 1);
                        }

                        // The before-exit part runs from the clamped start date to the exit date,
                        // and its month is the first month argument.
                        bisMonat = bisDatum.GetValueOrDefault().Month;

                        switch (pVersicherung.AMAVEVersicherungsArt)
                        {
                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVG):
                                summevorAustritt = AOLOLohndatenErstellen.GetUVGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, versicherungsArt.GetValueOrDefault(), pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_UVGZ):
                                summevorAustritt = AOLOLohndatenErstellen.GetUVGZBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);

                                break;

                            case ((int)AOEnumVersicherungsArtTyp.ZVG_KTG):
                                summevorAustritt = AOLOLohndatenErstellen.GetKTGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, vonDatum, bisDatum);
                                break;
                        }


                        if (bisDatum.GetValueOrDefault().Month < 12)
                        {
                            DateTime? nachAustrittVon = bisDatum.GetValueOrDefault().AddMonths(1);
                            // When employment began before the exit year, vonDatum was moved to 1
                            // January of the exit year above, so this date is 31 December of the
                            // exit year and bisMonat becomes 12.
                            DateTime? nachAustrittBis = new DateTime(vonDatum.GetValueOrDefault().Year, 12, 31);
                            bisMonat = nachAustrittBis.GetValueOrDefault().Month;

                            switch (pVersicherung.AMAVEVersicherungsArt)
                            {
                                case ((int)AOEnumVersicherungsArtTyp.ZVG_UVG):
                                    summenachAustritt = AOLOLohndatenErstellen.GetUVGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, versicherungsArt.GetValueOrDefault(), pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);
                                    break;

                                case ((int)AOEnumVersicherungsArtTyp.ZVG_UVGZ):
                                    summenachAustritt = AOLOLohndatenErstellen.GetUVGZBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);

                                    break;

                                case ((int)AOEnumVersicherungsArtTyp.ZVG_KTG):
                                    summenachAustritt = AOLOLohndatenErstellen.GetKTGBasenKumuliert(pContextMandantLohn, versicherungArtAHVFreibetrag, pKalenderJahrAustritt, bisMonat, 0, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, pBeitragZeileLohnart, nachAustrittVon, nachAustrittBis);

                                    break;

                            }



                        }


                        if (pVersicherung != null)
                        {
                            versicherungID = pVersicherung.AMAVEVersicherungID;
                        }
                        else
                        {
                            versicherungID = null;
                        }
                        // Unlike the AHV and ALV lookups, UVG, UVGZ and KTG include the detail ID
                        // and the coverage scope in the opening key.
                        if (pVersicherungDetail != null)
                        {
                            versicherungDetailID = pVersicherungDetail.AMAVEDVersicherungDetailID;
                        }
                        else
                        {
                            versicherungDetailID = null;
                        }


                        // The opening entry is looked up for the current payroll year, while the
                        // sums above belong to the exit year.
                        nachAustrittEroeffnung = AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenBasenNachAustrittEroeffnung()
                        {
                            AMAKJJahr = pAktuellesJahr,
                            AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID,
                            AMALALohnartNr = pBeitragZeileLohnart.AMALALohnartNr,
                            AMAVEVersicherungID = versicherungID,
                            AMAVEDVersicherungDetailID = versicherungDetailID,
                            AMALEUVGVersicherungsumfang = versicherungsArt
                        });



                        //Erfasste Mitarbeiter (Eröffnung) für Lohnnachzahlung       
                        if (nachAustrittEroeffnung != null)
                        {
                            erfassungBasis = nachAustrittEroeffnung.AMALEEroeffungsBetragBasis.GetValueOrDefault();
                            erfassungLohn = nachAustrittEroeffnung.AMALEEroeffungsBetragLohn.GetValueOrDefault();

                            // The sum objects are assigned by reference and then zeroed or
                            // overwritten. Their period fields are kept, and only the amounts
                            // change.
                            summe.BasenVorAustritt = summevorAustritt;
                            summe.BasenVorAustritt.BetragBasis = 0;
                            summe.BasenVorAustritt.BetragLohn = 0;
                            summe.BasenNachAustritt = summenachAustritt;
                            summe.BasenNachAustritt.BetragBasis = erfassungBasis;
                            summe.BasenNachAustritt.BetragLohn = erfassungLohn;
                            summe.BasenTotal.BetragBasis = erfassungBasis;
                            summe.BasenTotal.BetragLohn = erfassungLohn;
                        }
                        else
                        {
                            summe.BasenVorAustritt = summevorAustritt;
                            summe.BasenNachAustritt = summenachAustritt;

                            // When no opening entry exists, the total is before plus after exit.
                            summe.BasenTotal.BetragBasis = summe.BasenVorAustritt.BetragBasis + summe.BasenNachAustritt.BetragBasis;
                            summe.BasenTotal.BetragLohn = summe.BasenVorAustritt.BetragLohn + summe.BasenNachAustritt.BetragLohn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return summe;
        }


        /// <summary>
        /// Fügt die Spalte der Lohnart an der nach Lohnartnummer passenden Stelle in die Tabelle ein
        /// </summary>
        private DataTable AddSpalteLohnart(DataTable pTable, AMAMOLOLohnart pLohnart)
        {
            // Adds a decimal column for one wage type unless a column of that name already exists;
            // repeated calls for the same wage type leave the table as it is. The check uses the
            // number and the description together, so the same number with a different description
            // gets a second column.
            DataColumn dc;
            DataTable table = null;
            string spaltenName = string.Empty;
            int? spaltenNrStart = null;
            table = pTable;

            try
            {
                // The column key is "<number> - <description>". Every writer into Zeile and
                // GridZeileAktualisieren builds the same string, so the format must stay identical
                // in all places.
                if (!pTable.Columns.Contains(pLohnart.AMALALohnartNr.ToString() + " - " + pLohnart.AMALABezeichnung))
                {
                    // Create héader.BetragRelevant
                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.Decimal");
                    // Nullable, so the rows of employees without this wage type hold DBNull in it.
                    dc.AllowDBNull = true;
                    spaltenName = pLohnart.AMALALohnartNr.ToString() + " - " + pLohnart.AMALABezeichnung;
                    dc.ColumnName = spaltenName;
                    // The caption holds only the number, which the insertion scan below converts
                    // back to an int.
                    dc.Caption = pLohnart.AMALALohnartNr.ToString();
                    // Writable, unlike the fixed columns, because GridZeileAktualisieren writes
                    // corrections into these cells after the rows are in the table.
                    dc.ReadOnly = false;
                    dc.Unique = false;

                    // An die richtige Stelle fügen
                    for (int i = 6; i < table.Columns.Count; i++)
                    {
                        // Only columns from index 6 onward are scanned, which skips the six fixed
                        // employee columns built in DataTableCreate. Wage-type columns carry their
                        // number as Caption, so Convert.ToInt32 works on them. Any other non-empty
                        // caption from index 6 onward would throw and be logged, and the column
                        // would not be added.
                        if (!string.IsNullOrEmpty(table.Columns[i].Caption) && Convert.ToInt32(table.Columns[i].Caption) > pLohnart.AMALALohnartNr)
                        {
                            // The first column with a higher number marks the insertion position.
                            spaltenNrStart = table.Columns[i].Ordinal;
                            break;
                        }
                    }

                    // The column is appended first and then moved. SetOrdinal can only move a
                    // column that already belongs to the table. Example: with columns 5000 and
                    // 5200 present, adding 5100 puts it at the ordinal of 5200, so 5200 shifts one
                    // place right.
                    table.Columns.Add(dc);

                    // When no existing column has a higher number, spaltenNrStart stays null and
                    // the new column remains last. The wage-type columns therefore stay sorted
                    // ascending by number.
                    if (spaltenNrStart != null)
                    {
                        table.Columns[spaltenName].SetOrdinal((int)spaltenNrStart);
                    }
                }
            }
            catch (Exception ex)
            {
                // When a caption conversion fails, the column is not added, and the caller's later
                // write to that column name throws inside the caller's own try block.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return table;
        }

        /// <summary>
        /// Applies one correction from the detail dialog to the matching grid row. It is triggered
        /// through the messenger registration in the constructor.
        /// </summary>
        public void GridZeileAktualisieren(AALStrukMitarbeiterBasenDetailKorrektur pMitarbeiterBasenDetailKorrektur)
        {
            try
            {
                // The correction is ignored when the table has no rows or the correction names no
                // employee.
                if (ListMitarbeiterBasen != null && ListMitarbeiterBasen.Rows.Count > 0)
                {
                    if (pMitarbeiterBasenDetailKorrektur != null && pMitarbeiterBasenDetailKorrektur.Mitarbeiter != null)
                    {
                        // Counts rows until the match, so it ends as the matching row's position
                        // in Rows.
                        int zeileIndex = 0;
                        foreach (System.Data.DataRow item in ListMitarbeiterBasen.Rows)
                        {
                            // The row is matched on column 0, which is MitarbeiterID as set up in
                            // DataTableCreate. Both sides are compared as strings.
                            string mitarbeiterID = item.ItemArray[0].ToString();
                            string korrigierterMitarbeiterID = pMitarbeiterBasenDetailKorrektur.Mitarbeiter.AMAMIMitarbeiterID.ToString();

                            if (mitarbeiterID.Equals(korrigierterMitarbeiterID))
                            {
                                break;
                            }
                            // If no row matches, zeileIndex ends equal to Rows.Count. The indexer
                            // below then throws, and the exception is logged.
                            zeileIndex++;
                        }

                        // Basis and wage are handled independently; a correction can carry either
                        // wage type or both.
                        if (pMitarbeiterBasenDetailKorrektur.LohnartBasis != null)
                        {
                            string lohnartBasis = pMitarbeiterBasenDetailKorrektur.LohnartBasis.AMALALohnartNr.ToString() + " - " + pMitarbeiterBasenDetailKorrektur.LohnartBasis.AMALABezeichnung;

                            // IndexOf returns -1 when the wage-type column is absent. The
                            // assignment then throws and is caught.
                            int indexLohnartBasis = ListMitarbeiterBasen.Columns.IndexOf(lohnartBasis);

                            // The cell is written in place. The table raises its own row change
                            // events for the bound grid, and ListMitarbeiterBasen raises no
                            // PropertyChanged.
                            ListMitarbeiterBasen.Rows[zeileIndex][indexLohnartBasis] = pMitarbeiterBasenDetailKorrektur.BetragBasis;
                        }

                        if (pMitarbeiterBasenDetailKorrektur.LohnartLohn != null)
                        {
                            string lohnartLohn = pMitarbeiterBasenDetailKorrektur.LohnartLohn.AMALALohnartNr.ToString() + " - " + pMitarbeiterBasenDetailKorrektur.LohnartLohn.AMALABezeichnung;

                            int indexLohnartLohn = ListMitarbeiterBasen.Columns.IndexOf(lohnartLohn);
                            ListMitarbeiterBasen.Rows[zeileIndex][indexLohnartLohn] = pMitarbeiterBasenDetailKorrektur.BetragLohn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        #region "       Methode QST" 

        /// <summary>
        /// QST
        /// </summary>
        private AALStrukMitarbeiterVersicherungBasen MitarbeiterBasenQST(AOMandantLohnContextCore pContextMandantLohn,
                                                                                   System.Data.DataTable pDataTable,
                                                                                   AALStrukMitarbeiterVersicherungBasen pMitarbeiterVersicherungBasen,
                                                                                   int pKalenderJahrAustritt,
                                                                                   AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode,
                                                                                   AMAMOLOMitarbeiter pMitarbeiter,
                                                                                   AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp pQSTLeistungsanspruchNachAustrittTyp)
        {
            // Adds the QST columns and one QST detail line for an employee, based on the latest
            // payroll in the exit month. It resolves the canton, checks the client's QST settings
            // for that year and canton, finds the QST deduction line of that payroll and sums the
            // wage types it references for that single period.
            AALStrukMitarbeiterVersicherungBasen mitarbeiterVersicherungBasen = new AALStrukMitarbeiterVersicherungBasen();
            // Stop flag for every later QST step. It is also set when no client setting exists for
            // the canton or when the model is Jahresclustermodell.
            bool gemeindeNichtGefunden = false;
            string kantonCD = string.Empty;
            int? gemeindeNr = null;
            // These sums start at 0 and keep that value when their wage type is missing, so the
            // detail line then shows 0 for them.
            decimal wertVJBasis = 0;
            decimal wertVJLohn = 0;
            decimal wertVJQSTSBLohnPeriodisch = 0;
            decimal wertVJQSTSBLohnAperiodisch = 0;
            decimal wertVJQSTSBEinkommen = 0;
            DateTime? versicherungsPeriodeVon = null;
            DateTime? versicherungsPeriodeBis = null;
            int? versicherungsTage = null;
            AMAMOLOMandantQST mandantQST = null;
            DateTime? mitarbeiterQSTBerechnungMonatVon = null;

            try
            {
                mitarbeiterVersicherungBasen.Zeile = pMitarbeiterVersicherungBasen.Zeile;
                mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail = pMitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail;

                if (pMitarbeiter.BeschaeftigungBis != null)
                {
                    AMAMOLOLohndatenMitarbeiter selectLohndatenMitarbeiterNeuste = new AMAMOLOLohndatenMitarbeiter();
                    // The latest payroll is searched in the exit year and exit month. The period
                    // ID is taken to equal the month number.
                    selectLohndatenMitarbeiterNeuste.AMAKJJahr = pMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Year;
                    selectLohndatenMitarbeiterNeuste.AMAAPPeriodeID = pMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Month;

                    selectLohndatenMitarbeiterNeuste.AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID;
                    AMAMOLOLohndatenMitarbeiter lohndatenMitarbeiterNeuste = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungInPeriode(pContextMandantLohn, selectLohndatenMitarbeiterNeuste);

                    // Without a payroll in the exit month, the employee gets no QST columns and no
                    // QST line.
                    if (lohndatenMitarbeiterNeuste != null)
                    {
                        // A payroll without a QST record produces no QST output either.
                        if (lohndatenMitarbeiterNeuste.MitarbeiterQST != null)
                        {
                            mitarbeiterQSTBerechnungMonatVon = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, lohndatenMitarbeiterNeuste, pMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Year, pMitarbeiter.BeschaeftigungBis.GetValueOrDefault());
                            // OhneVorjahr takes the canton from the employee's QST record for the
                            // current billing period. MitVorjahr takes it from the payroll at
                            // exit.
                            if (pQSTLeistungsanspruchNachAustrittTyp == AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.OhneVorjahr)
                            {
                                AMAMOLOMitarbeiterQST mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, pAbrechnungsPeriode, pMitarbeiter.AMAMIMitarbeiterID, true);
                                if (mitarbeiterQST != null)
                                {
                                    kantonCD = mitarbeiterQST.AMAMQSTKantonCD;
                                    gemeindeNr = mitarbeiterQST.AMAMQSTGemeindeNr;
                                }
                            }
                            else
                            {
                                kantonCD = lohndatenMitarbeiterNeuste.MitarbeiterQST.AMAMQSTKantonCD;
                                gemeindeNr = lohndatenMitarbeiterNeuste.MitarbeiterQST.AMAMQSTGemeindeNr;
                            }

                            // Without a canton code, the canton is derived from the municipality
                            // number. If the municipality is unknown, QST columns are skipped for
                            // this employee.
                            if (string.IsNullOrEmpty(kantonCD))
                            {
                                using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                                {
                                    AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
                                    // A missing municipality number is looked up as 0.
                                    var gemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(contextSystem, new ASYMOStrukGemeinde { GemeindeNr = gemeindeNr.GetValueOrDefault() });
                                    if (gemeinde != null)
                                    {
                                        kantonCD = gemeinde.KantonCD;
                                    }
                                    else
                                    {
                                        kantonCD = string.Empty;
                                        gemeindeNichtGefunden = true;
                                    }
                                }
                            }

                            if (gemeindeNichtGefunden == false)
                            {
                                // The client's QST settings are read for the exit payroll's year
                                // and the resolved canton.
                                mandantQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST { AMAKJJahr = selectLohndatenMitarbeiterNeuste.AMAKJJahr, AMAMQQSTKantonCD = kantonCD });
                                if (mandantQST == null)
                                {
                                    gemeindeNichtGefunden = true;
                                }
                                else
                                {
                                    // The Jahresclustermodell is excluded here. As a result, only
                                    // the Summationsmodell branches below can run.
                                    if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                    {
                                        gemeindeNichtGefunden = true;
                                    }
                                }
                            }

                            if (gemeindeNichtGefunden == false)
                            {
                                // All wage lines of the exit payroll. If there are none, the QST
                                // part ends here for this employee.
                                IList<AMAMOLOLohndatenLA> listLohndatenLA = new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, lohndatenMitarbeiterNeuste, false, false, false));
                                if (listLohndatenLA != null && listLohndatenLA.Count > 0)
                                {
                                    // The first deduction line that is QST-generated or manual QST
                                    // and has the QST subtype. Its wage type names the five wage
                                    // types summed below, and the detail line is keyed by it.
                                    AMAMOLOLohndatenLA lohndatenLAQSTSBEinkommen = listLohndatenLA.Where(w => w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege 
                                                                                                               && (w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST 
                                                                                                                || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTManuell) 
                                                                                                               && w.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST).FirstOrDefault();
                                    if (lohndatenLAQSTSBEinkommen != null)
                                    {
                                        if (lohndatenLAQSTSBEinkommen.Lohnart != null)
                                        {
                                            // Wage types are read for the exit payroll's year.
                                            AMAMOLOLohnart inkLohnartBasis = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lohndatenMitarbeiterNeuste.AMAKJJahr, AMALALohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                                            if (inkLohnartBasis != null)
                                            {
                                                pDataTable = AddSpalteLohnart(pDataTable, inkLohnartBasis);
                                                string laBasisSpaltenName = inkLohnartBasis.AMALALohnartNr.ToString() + " - " + inkLohnartBasis.AMALABezeichnung;

                                                if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Summationsmodell)
                                                {
                                                    // Summationsmodell: the sum covers only the single
                                                    // exit period, because the first and last period are
                                                    // the same.
                                                    wertVJBasis = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, kantonCD, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laBasisSpaltenName] = wertVJBasis;
                                                }
                                                else if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                                {
                                                    wertVJBasis = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMAKJJahr, mitarbeiterQSTBerechnungMonatVon.Value.Month, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, kantonCD, string.Empty, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laBasisSpaltenName] = wertVJBasis;
                                                }
                                            }
                                            AMAMOLOLohnart inkLohnartLohn = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lohndatenMitarbeiterNeuste.AMAKJJahr, AMALALohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                                            if (inkLohnartLohn != null)
                                            {
                                                pDataTable = AddSpalteLohnart(pDataTable, inkLohnartLohn);
                                                string laLohnSpaltenName = inkLohnartLohn.AMALALohnartNr.ToString() + " - " + inkLohnartLohn.AMALABezeichnung;


                                                if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Summationsmodell)
                                                {
                                                    wertVJLohn = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, kantonCD, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laLohnSpaltenName] = wertVJLohn;
                                                }
                                                else if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                                {
                                                    wertVJLohn = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMAKJJahr, mitarbeiterQSTBerechnungMonatVon.Value.Month, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, kantonCD, string.Empty, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laLohnSpaltenName] = wertVJLohn;
                                                }
                                            }

                                            // The SB periodic, SB aperiodic and SatzEinkommen wage
                                            // types follow the same steps as basis and wage: add
                                            // the column, then sum the exit period into the row.
                                            AMAMOLOLohnart inkSBQSTPeriodisch = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lohndatenMitarbeiterNeuste.AMAKJJahr, AMALALohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault() });
                                            if (inkSBQSTPeriodisch != null)
                                            {
                                                pDataTable = AddSpalteLohnart(pDataTable, inkSBQSTPeriodisch);

                                                string laSBQSTPeriodischSpaltenName = inkSBQSTPeriodisch.AMALALohnartNr.ToString() + " - " + inkSBQSTPeriodisch.AMALABezeichnung;

                                                if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Summationsmodell)
                                                {
                                                    wertVJQSTSBLohnPeriodisch = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, kantonCD, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSBQSTPeriodischSpaltenName] = wertVJQSTSBLohnPeriodisch;
                                                }
                                                else if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                                {
                                                    wertVJQSTSBLohnPeriodisch = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMAKJJahr, mitarbeiterQSTBerechnungMonatVon.Value.Month, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, kantonCD, string.Empty, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSBQSTPeriodischSpaltenName] = wertVJQSTSBLohnPeriodisch;
                                                }
                                            }

                                            AMAMOLOLohnart inkSBQSTAperiodisch = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lohndatenMitarbeiterNeuste.AMAKJJahr, AMALALohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault() });
                                            if (inkSBQSTAperiodisch != null)
                                            {
                                                pDataTable = AddSpalteLohnart(pDataTable, inkSBQSTAperiodisch);

                                                string laSBQSTAperiodischSpaltenName = inkSBQSTAperiodisch.AMALALohnartNr.ToString() + " - " + inkSBQSTAperiodisch.AMALABezeichnung;

                                                if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Summationsmodell)
                                                {
                                                    wertVJQSTSBLohnAperiodisch = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, kantonCD, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSBQSTAperiodischSpaltenName] = wertVJQSTSBLohnAperiodisch;
                                                }
                                                else if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                                {
                                                    wertVJQSTSBLohnAperiodisch = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMAKJJahr, mitarbeiterQSTBerechnungMonatVon.Value.Month, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, kantonCD, string.Empty, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSBQSTAperiodischSpaltenName] = wertVJQSTSBLohnAperiodisch;
                                                }
                                            }

                                            AMAMOLOLohnart inkSBLSatzEinkommen = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lohndatenMitarbeiterNeuste.AMAKJJahr, AMALALohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault() });
                                            if (inkSBLSatzEinkommen != null)
                                            {
                                                pDataTable = AddSpalteLohnart(pDataTable, inkSBLSatzEinkommen);
                                                string laSatzEinkommenSpaltenName = inkSBLSatzEinkommen.AMALALohnartNr.ToString() + " - " + inkSBLSatzEinkommen.AMALABezeichnung;

                                                if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Summationsmodell)
                                                {
                                                    wertVJQSTSBEinkommen = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, kantonCD, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSatzEinkommenSpaltenName] = wertVJQSTSBEinkommen;
                                                }
                                                else if (mandantQST.AMAMQBerechnungsModellTyp == (int)AOEnumQSTBerechnungsModell.Jahresclustermodell)
                                                {
                                                    wertVJQSTSBEinkommen = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMAKJJahr, mitarbeiterQSTBerechnungMonatVon.Value.Month, lohndatenMitarbeiterNeuste.AMAAPPeriodeID, kantonCD, string.Empty, lohndatenLAQSTSBEinkommen.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault());
                                                    pMitarbeiterVersicherungBasen.Zeile[laSatzEinkommenSpaltenName] = wertVJQSTSBEinkommen;
                                                }
                                            }

                                            // One QST line per employee, keyed by the deduction
                                            // wage type and without an insurance.
                                            AALStrukMitarbeiterLABasenDetail listMitarbeiterLABasenDetail = new AALStrukMitarbeiterLABasenDetail();
                                            listMitarbeiterLABasenDetail.LohnartNr = lohndatenLAQSTSBEinkommen.Lohnart.AMALALohnartNr;
                                            listMitarbeiterLABasenDetail.LohnartBezeichnung = lohndatenLAQSTSBEinkommen.Lohnart.AMALABezeichnung;
                                            listMitarbeiterLABasenDetail.Lohnart = lohndatenLAQSTSBEinkommen.Lohnart;
                                            listMitarbeiterLABasenDetail.Versicherung = null;
                                            listMitarbeiterLABasenDetail.VersicherungsCode = string.Empty;
                                            listMitarbeiterLABasenDetail.VersicherungsUmfang = string.Empty;
                                            listMitarbeiterLABasenDetail.VersicherungDetail = null;

                                            listMitarbeiterLABasenDetail.QSTLeistungsanspruchNachAustrittTyp = null;
                                            // The type is stored only when it is greater than 0.
                                            // None stays null.
                                            if ((int)pQSTLeistungsanspruchNachAustrittTyp > 0)
                                            {
                                                listMitarbeiterLABasenDetail.QSTLeistungsanspruchNachAustrittTyp = (int)pQSTLeistungsanspruchNachAustrittTyp;
                                            }


                                            // If the exit payroll lies in an earlier year, all
                                            // values go into the prior-year fields, otherwise into
                                            // the current-year fields. The other set is zeroed.
                                            if (lohndatenMitarbeiterNeuste.AMAKJJahr < AALGlobal.GLLOKalenderJahr)
                                            {
                                                listMitarbeiterLABasenDetail.WertVJBasis = wertVJBasis;
                                                listMitarbeiterLABasenDetail.WertVJLohn = wertVJLohn;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodischVJ = wertVJQSTSBLohnPeriodisch;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodischVJ = wertVJQSTSBLohnAperiodisch;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommenVJ = wertVJQSTSBEinkommen;

                                                // The deduction is summed for the exit period using
                                                // the payroll's own entry/exit ID.
                                                decimal wertAbzug = AMADBLOLohndatenLA.Sum(pContextMandantLohn, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID,
                                                    lohndatenMitarbeiterNeuste.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMALMEinAustrittID.GetValueOrDefault(), lohndatenLAQSTSBEinkommen.AMALALohnartNr);

                                                // The deduction is stored with the sign flipped.
                                                // Example: a summed value of −250 is stored as 250.
                                                listMitarbeiterLABasenDetail.WertQSTJahrAbzugVJ = wertAbzug * decimal.MinusOne;
                                                // The current-year fields are zeroed so that the
                                                // relevant sums below count each amount once.
                                                listMitarbeiterLABasenDetail.WertJahrBasis = 0;
                                                listMitarbeiterLABasenDetail.WertJahrLohn = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodisch = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodisch = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommen = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrAbzug = 0;
                                            }
                                            else
                                            {
                                                listMitarbeiterLABasenDetail.WertVJBasis = 0;
                                                listMitarbeiterLABasenDetail.WertVJLohn = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodischVJ = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodischVJ = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommenVJ = 0;
                                                listMitarbeiterLABasenDetail.WertQSTJahrAbzugVJ = 0;
                                                listMitarbeiterLABasenDetail.WertJahrBasis = wertVJBasis;
                                                listMitarbeiterLABasenDetail.WertJahrLohn = wertVJLohn;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodisch = wertVJQSTSBLohnPeriodisch;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodisch = wertVJQSTSBLohnAperiodisch;
                                                listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommen = wertVJQSTSBEinkommen;

                                                decimal wertAbzug = AMADBLOLohndatenLA.Sum(pContextMandantLohn, lohndatenMitarbeiterNeuste.AMAKJJahr, lohndatenMitarbeiterNeuste.AMAAPPeriodeID,
                                                    lohndatenMitarbeiterNeuste.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID, lohndatenMitarbeiterNeuste.AMALMEinAustrittID.GetValueOrDefault(), lohndatenLAQSTSBEinkommen.AMALALohnartNr);

                                                listMitarbeiterLABasenDetail.WertQSTJahrAbzug = wertAbzug * decimal.MinusOne;
                                            }

                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis = 0;
                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn = 0;
                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSBLohnPeriodisch = 0;
                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSBLohnAperiodisch = 0;
                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSatzbestimmendesEinkommen = 0;
                                            listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTAbzug = 0;

                                            // Relevant values add prior year, current year and
                                            // correction. One of the first two is zero, so until
                                            // the dialog sets a correction the relevant value
                                            // equals the computed one. Example: a current-year
                                            // deduction sum of −250 gives WertQSTJahrAbzug 250 and
                                            // WertRelevantQSTAbzug 250.
                                            listMitarbeiterLABasenDetail.WertRelevantBasis = listMitarbeiterLABasenDetail.WertVJBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrBasis.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturBasis.GetValueOrDefault();
                                            listMitarbeiterLABasenDetail.WertRelevantLohn = listMitarbeiterLABasenDetail.WertVJLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertJahrLohn.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturLohn.GetValueOrDefault();
                                            listMitarbeiterLABasenDetail.WertRelevantQSTSBLohnPeriodisch = listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodischVJ.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertQSTJahrSBLohnPeriodisch.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSBLohnPeriodisch.GetValueOrDefault();
                                            listMitarbeiterLABasenDetail.WertRelevantQSTSBLohnAperiodisch = listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodischVJ.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertQSTJahrSBLohnAperiodisch.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSBLohnAperiodisch.GetValueOrDefault();
                                            listMitarbeiterLABasenDetail.WertRelevantQSTSatzbestimmendesEinkommen = listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommenVJ.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertQSTJahrSatzbestimmendesEinkommen.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTSatzbestimmendesEinkommen.GetValueOrDefault();
                                            listMitarbeiterLABasenDetail.WertRelevantQSTAbzug = listMitarbeiterLABasenDetail.WertQSTJahrAbzugVJ.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertQSTJahrAbzug.GetValueOrDefault() + listMitarbeiterLABasenDetail.WertManuelleKorrekturQSTAbzug.GetValueOrDefault();

                                            // No period is determined for QST, so these fields
                                            // stay null.
                                            listMitarbeiterLABasenDetail.VersicherungsPeriodeVon = versicherungsPeriodeVon;
                                            listMitarbeiterLABasenDetail.VersicherungsPeriodeBis = versicherungsPeriodeBis;
                                            listMitarbeiterLABasenDetail.VersicherungsPeriodeTage = versicherungsTage;

                                            mitarbeiterVersicherungBasen.ListMitarbeiterLABasenDetail.Add(listMitarbeiterLABasenDetail);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Returns the same row and list. On an exception, the QST columns already added stay
            // in the table.
            return mitarbeiterVersicherungBasen;
        }
        #endregion
        #endregion

    }

}
