/*
 * Builds and edits the permission tree of one security group for a DevExpress tree list. A message
 * carrying the group triggers LoadTreeView, which reads the activity codes, then the modules,
 * their elements and each element's permission objects into the flat ListBerechtigung, and defines
 * the two columns. The rows are linked by KeyID and ParentID so the view can nest them. The user
 * edits activity codes row by row, copies a heading row's code down to the object rows beneath it,
 * or sets all object rows at once. Saving writes the object rows through one database context and
 * closes the detail view by message. A read-only flag, taken on load from the logged-in user's own
 * permission, blocks saving and the bulk commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// View model behind the permission tree; IAOCleanup lets the host unregister its message
    /// handlers when the view goes away.
    /// </summary>
    public class UCBerechtigungViewModel : ObservableRecipient, IAOCleanup
    {

        /// <summary>
        /// Holds the last module list read by AlleModuleLesen; only used while building the tree.
        /// </summary>
        private ICollection<AAPMOModul> ListModul { get; set; } = null;
        /// <summary>
        /// Overwritten for each module in AlleModulEelementeLesen, so after loading it holds only
        /// the last module's elements.
        /// </summary>
        private ICollection<AAPMOModulElement> ListModulElemente { get; set; } = null;
        /// <summary>
        /// Overwritten for each module element in AlleSicherheitsObjekteLesen; only meaningful
        /// during the build.
        /// </summary>
        private ICollection<AAPMOBerechtigungsObjekt> ListBerechtigungsObjekt { get; set; } = null;
        /// <summary>
        /// Running key counter shared by the three reading methods; each row added to
        /// ListBerechtigung first increments it, so after a load KeyID n sits at list index n - 1.
        /// </summary>
        public int KeyID { get; set; } = 0;
        /// <summary>
        /// Parent key given to module rows; LoadTreeView resets it to 0, which makes modules the
        /// top level.
        /// </summary>
        public int ParentID { get; set; } = 0;

        public UCBerechtigungViewModel()
            {
                // Unregistering first lets Register run without the duplicate-registration error
                // WeakReferenceMessenger raises when this recipient is already registered for the
                // message type.
                WeakReferenceMessenger.Default.Unregister<LoadTreeViewUCBerechtigungViewModelMessage>(this);
                WeakReferenceMessenger.Default.Register<LoadTreeViewUCBerechtigungViewModelMessage>(this,
                    (_, m) =>
                    {
                        LoadTreeView(m.SicherheitsGruppe);
                    });
                
                // Commands are bound from the view; the four editing commands share
                // SpeichernCanExecute as their enable rule.
                LoadedCommand = new RelayCommand(OnLoaded);
                CellValueChangingCommand = new RelayCommand<TreeListCellValueChangedEventArgs>(OnCellValueChanging);
                CellValueChangedCommand = new RelayCommand<TreeListCellValueChangedEventArgs>(OnCellValueChanged);
                AlleBerechtigtCommand = new RelayCommand(AlleBerechtigtExecute, AlleBerechtigtCanExecute);
                AlleNichtBerechtigtCommand = new RelayCommand(AlleNichtBerechtigtExecute, AlleNichtBerechtigtCanExecute);
                AlleNurAnzeigenCommand = new RelayCommand(AlleNurAnzeigenExecute, AlleNurAnzeigenCanExecute);
                AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
                SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            }

            public const string AktuelleBerechtigungPropertyName = nameof(AktuelleBerechtigung);
            /// <summary>
            /// Row the tree list reports as current; editing logic checks its BerechtigungsObjektID
            /// to tell heading rows (0) from object rows.
            /// </summary>
            private BerechtigungsObjektTreeView _aktuelleBerechtigung = new BerechtigungsObjektTreeView();
            public BerechtigungsObjektTreeView AktuelleBerechtigung
            {
                get => _aktuelleBerechtigung;
                set
                {
                    if (_aktuelleBerechtigung == value)
                        return;
                    _aktuelleBerechtigung = value;
                    OnPropertyChanged(AktuelleBerechtigungPropertyName);
                }
            }
            public const string ListBerechtigungPropertyName = nameof(ListBerechtigung);
            /// <summary>
            /// Flat list of all tree rows in build order: module, its elements, then each element's
            /// group and object rows; the tree list nests them by KeyID and ParentID.
            /// </summary>
            private ObservableCollection<BerechtigungsObjektTreeView> _listBerechtigung = new ObservableCollection<BerechtigungsObjektTreeView>();
            public ObservableCollection<BerechtigungsObjektTreeView> ListBerechtigung
            {
                get => _listBerechtigung;
                set
                {
                    if (_listBerechtigung == value)
                        return;
                    _listBerechtigung = value;
                    OnPropertyChanged(ListBerechtigungPropertyName);
                }
            }
            
            public const string ListAktivitaetsCodePropertyName = nameof(ListAktivitaetsCode);
            /// <summary>
            /// Activity codes offered in the combo column; LoadTreeView replaces the instance, and
            /// CreateColumn hands the new one to the column.
            /// </summary>
            private ObservableCollection<AAPMOAktivitaetsCode> _listAktivitaetsCode = new ObservableCollection<AAPMOAktivitaetsCode>();
            public ObservableCollection<AAPMOAktivitaetsCode> ListAktivitaetsCode
            {
                get => _listAktivitaetsCode;
                set
                {
                    if (_listAktivitaetsCode == value)
                        return;
                    _listAktivitaetsCode = value;
                    OnPropertyChanged(ListAktivitaetsCodePropertyName);
                }
            }

            public const string ListColumnPropertyName = nameof(ListColumn);
            /// <summary>
            /// Column definitions the view builds its columns from; rebuilt on every load.
            /// </summary>
            private ObservableCollection<Column> _listColumn = new ObservableCollection<Column>();
            public ObservableCollection<Column> ListColumn
            {
                get => _listColumn;
                set
                {
                    if (_listColumn == value)
                        return;
                    _listColumn = value;
                    OnPropertyChanged(ListColumnPropertyName);
                }
            }
            
            public const string TitelPropertyName = nameof(Titel);
            private string _titel = "";
            public string Titel
            {
                get => _titel;
                set
                {
                    if (_titel == value)
                        return;
                    _titel = value;
                    OnPropertyChanged(TitelPropertyName);
                }
            }
            
            public const string ExpandPropertyName = nameof(Expand);
            /// <summary>
            /// Bound expand state of the tree; setting it false and then true forces two
            /// notifications, because the setter ignores a value equal to the current one.
            /// </summary>
            private bool _expand = false;
            public bool Expand
            {
                get => _expand;
                set
                {
                    if (_expand == value)
                        return;
                    _expand = value;
                    OnPropertyChanged(ExpandPropertyName);
                }
            }
            public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
            /// <summary>
            /// True when the logged-in user may only view permissions; disables saving and all bulk
            /// commands.
            /// </summary>
            private bool _nurAnzeigen = false;
            public bool NurAnzeigen
            {
                get => _nurAnzeigen;
                set
                {
                    if (_nurAnzeigen == value)
                        return;
                    _nurAnzeigen = value;
                    OnPropertyChanged(NurAnzeigenPropertyName);
                }
            }

            public const string AllowEditingAktivitaetsCodePropertyName = nameof(AllowEditingAktivitaetsCode);
            /// <summary>
            /// DevExpress tri-state flag bound to whether the activity code column can be edited;
            /// set from NurAnzeigen in SetNurAnzeigen.
            /// </summary>
            private DefaultBoolean _allowEditingAktivitaetsCode = DefaultBoolean.False;
            public DefaultBoolean AllowEditingAktivitaetsCode
            {
                get => _allowEditingAktivitaetsCode;
                set
                {
                    if (_allowEditingAktivitaetsCode == value)
                        return;
                    _allowEditingAktivitaetsCode = value;
                    OnPropertyChanged(AllowEditingAktivitaetsCodePropertyName);
                }
            }
            
            public RelayCommand LoadedCommand { get; private set; }
            public RelayCommand<TreeListCellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
            public RelayCommand<TreeListCellValueChangedEventArgs> CellValueChangedCommand { get; private set; }
            public RelayCommand AlleBerechtigtCommand { get; private set; }
            public RelayCommand AlleNichtBerechtigtCommand { get; private set; }
            public RelayCommand AlleNurAnzeigenCommand { get; private set; }
            public RelayCommand AbbruchCommand { get; private set; }
            public RelayCommand SpeichernCommand { get; private set; }
            
            /// <summary>
            /// Runs when the view is loaded: marks the shared data-changed flag and works out
            /// read-only mode.
            /// </summary>
            private void OnLoaded()
            {
                // Stays true until AbbruchExecute resets it, on cancel or after a save.
                AALGlobal.GLDatenGeaendert = true;
                SetNurAnzeigen();
            }

            /// <summary>
            /// Handles a code change on a heading row by asking whether to copy the new code to
            /// every object row beneath it; edits on object rows need nothing here.
            /// </summary>
            private void OnCellValueChanging(TreeListCellValueChangedEventArgs parameter)
            {
                // Heading rows (module, element, group) carry BerechtigungsObjektID 0; object rows
                // carry their database id.
                if (AktuelleBerechtigung.BerechtigungsObjektID == 0)
                {
                    //eine DateRow wurde geändert --> alle darunterliegende Datarows mit den Wert von AktuelleBerechtigung berechtigen
                    MessageBoxResult Result = WinUIMessageBox.Show(Application.Current.MainWindow,
                        AOResource.MSG_Box_Berechtigung_TreeView_Vererbung_Text,
                        AOResource.MSG_Box_Berechtigung_TreeView_Vererbung_Titel,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);
                
                    // On No, nothing is cascaded; OnCellValueChanged still resets the heading
                    // row's own code afterwards.
                    if (Result == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                    
                        int AktivitaetsCodeID = 0;

                        bool berechtigen = false;

                        //wenn alles einer Grouppe berechtigt wird, dann werden die Werte der Kinder auf Berechtigungsebene
                        //überschrieben
                        
                        object value = ((TreeListCellValueEventArgs)parameter).Value;
                        // Only an int value is taken over; any other value type leaves the code at
                        // 0 for the rows beneath.
                        if (value.GetType() == typeof(int))
                            AktivitaetsCodeID = (int)value;  
                    
                        // Scans the whole flat list and picks the rows under the edited node by
                        // matching IDs, not by walking the tree nodes.
                        for (int i = 0; i < ListBerechtigung.Count; i++)
                        {
                            berechtigen = false;
                            
                            // The node level says which IDs must match: level 0 a module, level 1
                            // an element, level 2 a group. Example: a change on element 7 of
                            // module 3 at level 1 selects every row with ModulID 3 and
                            // ModulEelementID 7, including the group rows beneath it.
                            switch (((TreeListNodeEventArgs)parameter).Node.Level)
                            {
                                // Module level: every row of that module qualifies.
                                case 0:
                                    if (ListBerechtigung[i].ModulID == _aktuelleBerechtigung.ModulID)
                                    {
                                        berechtigen = true;
                                    }

                                    break;
                                // Element level: module and element must both match.
                                case 1:
                                    if ((ListBerechtigung[i].ModulID == _aktuelleBerechtigung.ModulID) &&
                                        (ListBerechtigung[i].ModulEelementID == AktuelleBerechtigung.ModulEelementID))
                                    {
                                        berechtigen = true;
                                    }

                                    break;
                                // Group level: module, element and object group must all match.
                                case 2:
                                    if ((ListBerechtigung[i].ModulID == _aktuelleBerechtigung.ModulID) &&
                                        (ListBerechtigung[i].ModulEelementID == AktuelleBerechtigung.ModulEelementID) &&
                                        (ListBerechtigung[i].BerechtigungsObjektGruppeID == AktuelleBerechtigung.BerechtigungsObjektGruppeID))
                                    {
                                        berechtigen = true;
                                    }

                                    break;
                                default:
                                    berechtigen = false;
                                    break;
                            }
                            
                            if (berechtigen)
                            {
                                // Only object rows are overwritten, also those with no stored
                                // level yet; heading rows have BerechtigungsObjektID 0.
                                if (ListBerechtigung[i].BerechtigungsObjektID > 0)
                                {
                                    // Collapsing and re-expanding the edited node makes the tree
                                    // show the new child values.
                                    ListBerechtigung[i].AktivitaetsCodeID = AktivitaetsCodeID;

                                    ((TreeListNodeEventArgs) parameter).Node.CollapseAll();
                                    ((TreeListNodeEventArgs) parameter).Node.ExpandAll();
                                }
                            }

                            AALGlobal.SetMouseCursorToNull();

                        }
                    }
                }
            }
            
            /// <summary>
            /// Runs after the edit is committed; a heading row's code is set back to 0, so heading
            /// rows never keep a code of their own.
            /// </summary>
            private void OnCellValueChanged(TreeListCellValueChangedEventArgs parameter)
            {
                if (AktuelleBerechtigung.BerechtigungsObjektID == 0)
                {
                    AktuelleBerechtigung.AktivitaetsCodeID = 0;
                }
            }

            /// <summary>
            /// Closes the permission detail by message to the main user view model and clears the
            /// data-changed flag; unsaved edits in ListBerechtigung are not written.
            /// </summary>
            private void AbbruchExecute()
            {
                // The string is the command the receiver acts on and must match what it expects.
                UnLoadLockContentUCMainBenutzerViewModelMessage _ =
                    WeakReferenceMessenger.Default.Send(
                        new UnLoadLockContentUCMainBenutzerViewModelMessage("unShowBerechtigungsDetail"));
                AALGlobal.GLDatenGeaendert = false;
            }

            public bool AbbruchCanExecute()
            {
                return true;
            }
            
            /// <summary>
            /// Saves the code of every object row for the security group through one context,
            /// committed once, then closes the view like cancel.
            /// </summary>
            private void SpeichernExecute()
            {
                AALGlobal.SetMouseCursorToWait();

                // A context of its own for the save, disposed once SaveChanges has run.
                using (AOApplikationContextCore AppContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(AppContext);

                    foreach (BerechtigungsObjektTreeView Rec in ListBerechtigung)
                    {
                        // Only object rows pass this test; module, element and group rows have no
                        // SicherheitsGruppeID or BerechtigungsObjektID set and are skipped.
                        if (Rec.SicherheitsGruppeID > 0 &&
                            Rec.ModulID > 0 &&
                            Rec.ModulEelementID > 0 &&
                            Rec.BerechtigungsObjektID > 0)
                        {
                            AAPMOSicherheitsGrBerechtigungsObj sicherheitsGrBerechtigungsObjRecord =
                                new AAPMOSicherheitsGrBerechtigungsObj
                                {
                                    AAPSGSicherheitsGrID = Rec.SicherheitsGruppeID,
                                    AAPMOModulID = Rec.ModulID,
                                    AAPMEModulElementID = Rec.ModulEelementID,
                                    AAPBEBerechtigungsObjID = Rec.BerechtigungsObjektID,
                                    AAPACAktivitaetsCodeID = Rec.AktivitaetsCodeID
                                };

                            // Each row is handed to Update as a new record keyed by group, module,
                            // element and object; a row with code 0 is written like any other.
                            AAPDBSicherheitsGrBerechtigungsObj.Update(AppContext, sicherheitsGrBerechtigungsObjRecord);
                        }

                    }
                    
                    // A single SaveChanges commits all row updates together; an exception here
                    // propagates before the view is closed.
                    AppContext.SaveChanges();
                }
                
                AALGlobal.GLDatenGeaendert = false;
                // Reuses the cancel path to close the detail view and clear the flag.
                AbbruchExecute();
                AALGlobal.SetMouseCursorToNull();
            }
            
            /// <summary>
            /// Enables saving only when the user is not read-only and the tree has rows; the three
            /// bulk commands reuse this rule.
            /// </summary>
            public bool SpeichernCanExecute()
            {
                if (NurAnzeigen) return false;

                if (ListBerechtigung.Count > 0) return true;
                else return false;
            }

            /// <summary>
            /// Sets every object row to the "Berechtigt" activity code after confirmation.
            /// </summary>
            private void AlleBerechtigtExecute()
            {
                AlleBerechtigungenSetzen(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Berechtigt);
            }
            public bool AlleBerechtigtCanExecute()
            {
                return SpeichernCanExecute();
            }
            
            private void AlleNichtBerechtigtExecute()
            {
                AlleBerechtigungenSetzen(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NichtBerechtigt);
            }
            
            public bool AlleNichtBerechtigtCanExecute()
            {
                return SpeichernCanExecute();
            }
            
            private void AlleNurAnzeigenExecute()
            {
                AlleBerechtigungenSetzen(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen);
            }
            
            public bool AlleNurAnzeigenCanExecute()
            {
                return SpeichernCanExecute();
            }
            
            /// <summary>
            /// After a Yes, writes the given code as its int value into every object row; heading
            /// rows are left as they are.
            /// </summary>
            private void AlleBerechtigungenSetzen(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode pAktivitaetsCode)
            {
                    MessageBoxResult Result = WinUIMessageBox.Show(Application.Current.MainWindow,
                        AOResource.MSG_Box_Berechtigung_AlleBerechtigungen_Aendern_Text,
                        AOResource.MSG_Box_Berechtigung_AlleBerechtigungen_Aendern_Titel,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);
                
                    if (Result == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                    
                        for (int i = 0; i < ListBerechtigung.Count; i++)
                        {
                            //nur die Datensätze berechtigen wo es auch ein Sicherheitsobjekt gibt
                            if (ListBerechtigung[i].BerechtigungsObjektID > 0)
                            {
                                ListBerechtigung[i].AktivitaetsCodeID = (int)pAktivitaetsCode;
                            }
                        }
                        
                        //soll die ListBerechtigung zugewiesen werden, muss dann der TreeView aufgeplappt werden
                        Expand = false;

                        // The false-then-true toggle raises two change notifications, so the bound
                        // tree expands again and shows the new values even when Expand was already
                        // true.
                        Expand = true;

                        AALGlobal.SetMouseCursorToNull();
                    }
            }

            /// <summary>
            /// setzt das Property Nur Anzeigen aufgrund der eingeloggen Sicherheitsgruppe ordnet die Berechtigung den Combobox zu
            /// </summary>
            private void SetNurAnzeigen()
            {
                // Reset first, so a later check that does not return NurAnzeigen leaves the user
                // in edit mode.
                NurAnzeigen = false;
                // Reads the logged-in user's own activity code for a fixed permission object; it
                // throws if the user's AAPSGSicherheitsGrID has no value.
                AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode Berechtigung =
                    AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                        10,
                        100000,
                        100010);

                if (Berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen)
                {
                    NurAnzeigen = true;
                }

                // The combo column is editable exactly when the user is not read-only.
                if (NurAnzeigen)
                {
                    AllowEditingAktivitaetsCode = DefaultBoolean.False;
                }
                else
                {
                    AllowEditingAktivitaetsCode = DefaultBoolean.True;
                }
                
                // The commands' enabled state depends on NurAnzeigen, so the view must re-query it
                // after the change.
                SpeichernCommand.NotifyCanExecuteChanged();
                AlleBerechtigtCommand.NotifyCanExecuteChanged();
                AlleNichtBerechtigtCommand.NotifyCanExecuteChanged();
                AlleNurAnzeigenCommand.NotifyCanExecuteChanged();
            }
            
            /// <summary>
            /// Rebuilds the whole tree for the given security group; a failure clears the tree and
            /// columns and writes the exception to the log.
            /// </summary>
            public void LoadTreeView(AAPMOSicherheitsGruppe SicherheitsGruppe)
            {
                try
                {
                    //die Datargrid, dessen Datensätze aking durch mehrmaliges laden nicht doppelt vorhanden
                    AALGlobal.SetMouseCursorToWait();
                    
                    // Title is the resource text followed by the group's name in double quotes.
                    Titel = AOResource.ACE_BerechtigungenVerwalten_Titel + " \"" + SicherheitsGruppe.AAPSGBezeichnung + "\"";
                    // Resetting the counter is what makes keys start at 1 again and keeps KeyID n
                    // at list index n - 1 for the group search in AlleSicherheitsObjekteLesen.
                    KeyID = 0;
                    ParentID = 0;
                    Expand = false;

                    using (AOApplikationContextCore AppContext =
                        new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(AppContext);

                        // Activity codes are read before the columns are built, because
                        // CreateColumn hands the current ListAktivitaetsCode instance to the combo
                        // column.
                        AlleAktivitaetsCodeLesen(AppContext);
                        AlleModuleLesen(AppContext, SicherheitsGruppe);
                    }
                    
                    // Columns are rebuilt after the data, so the combo column gets the freshly
                    // loaded code list.
                    CreateColumn();

                    AALGlobal.SetMouseCursorToNull();
                }
                catch (Exception e)
                {
                    // Clearing both lists leaves an empty tree rather than a half-built one, and
                    // SpeichernCanExecute then returns false.
                    ListBerechtigung.Clear();
                    ListColumn.Clear();

                    string msg = "";
                    msg = e.GetBaseException().ToString();
                    AALGlobalLog.Write(TraceLevel.Error, msg, true, "");
                }
                finally
                {
                    // Runs on success and failure alike, since the row count decides whether
                    // saving and the bulk commands are enabled.
                    SpeichernCommand.NotifyCanExecuteChanged();
                    AlleBerechtigtCommand.NotifyCanExecuteChanged();
                    AlleNichtBerechtigtCommand.NotifyCanExecuteChanged();
                    AlleNurAnzeigenCommand.NotifyCanExecuteChanged();
                }
                
            }

            /// <summary>
            /// Defines two columns: the name column and a combo column that edits AktivitaetsCodeID
            /// from the activity code list.
            /// </summary>
            private void CreateColumn()
            {
                ListColumn.Clear();

                Column colBezeichnung = new Column();
                colBezeichnung.FieldName = "Bezeichnung";
                colBezeichnung.Header = AOResource.TXT_Berechtigungsstruktur;
                colBezeichnung.Settings = SettingsType.Default;
                ListColumn.Add(colBezeichnung);
                
                ComboColumn colAktivitaetsCodeID = new ComboColumn();
                colAktivitaetsCodeID.FieldName = "AktivitaetsCodeID";
                colAktivitaetsCodeID.Header = AOResource.TXT_Avtivitaets_Code;
                colAktivitaetsCodeID.Settings = SettingsType.Combo;
                // Holds the collection instance current at this point; a later replacement of
                // ListAktivitaetsCode does not reach this column until CreateColumn runs again.
                colAktivitaetsCodeID.Source = ListAktivitaetsCode;
                ListColumn.Add(colAktivitaetsCodeID);
            }
            
            /// <summary>
            /// Adds one top-level row per module and then its elements; the list is cleared here,
            /// so repeated loads do not duplicate rows.
            /// </summary>
            private void AlleModuleLesen(AOApplikationContextCore pContextApplikation,
                AAPMOSicherheitsGruppe SicherheitsGruppe)
            {
                ListModul =
                    AAPDBModul.SelectAll(pContextApplikation, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                ListBerechtigung.Clear();

                foreach (AAPMOModul Modul in ListModul)
                {
                    BerechtigungsObjektTreeView berechtigungsTreeViewRecord = new BerechtigungsObjektTreeView();

                    // Increment before assigning, so the first module gets KeyID 1 at index 0.
                    KeyID++;
                    berechtigungsTreeViewRecord.KeyID = KeyID;
                    berechtigungsTreeViewRecord.ParentID = ParentID;
                    berechtigungsTreeViewRecord.ModulID = Modul.AAPMOModulID;
                    berechtigungsTreeViewRecord.Bezeichnung = Modul.AAPMOBezeichnung;
                    ListBerechtigung.Add(berechtigungsTreeViewRecord);

                    // The module's new key becomes the parent of its element rows.
                    AlleModulEelementeLesen(SicherheitsGruppe, Modul, KeyID);
                }
            }
            
            /// <summary>
            /// Adds one row per element of the module and then that element's permission objects;
            /// the ParentID parameter hides the field and is the module row's key.
            /// </summary>
            private void AlleModulEelementeLesen(AAPMOSicherheitsGruppe SicherheitsGruppe, AAPMOModul Modul, int ParentID)
            {
                using AOApplikationContextCore AppContext =
                    new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
                // Opens a second context per module, separate from the one LoadTreeView holds
                // open; the objects below are read through it.
                AOApplikationContextCore.CheckDbConnectionOpen(AppContext);

                //lese aus dem Modul alle ModulElemente 
                ListModulElemente =
                    AAPDBModulElement.SelectAll(AppContext, Modul, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                foreach (AAPMOModulElement Record in ListModulElemente)
                {
                    BerechtigungsObjektTreeView berechtigungsTreeViewRecord = new BerechtigungsObjektTreeView();

                    berechtigungsTreeViewRecord.ParentID = ParentID;
                    KeyID++;
                    berechtigungsTreeViewRecord.KeyID = KeyID;
                    berechtigungsTreeViewRecord.ModulID = Record.AAPMOModulID;
                    berechtigungsTreeViewRecord.ModulEelementID = Record.AAPMEModulElementID;
                    berechtigungsTreeViewRecord.Bezeichnung = Record.AAPMEBezeichnung;
                    ListBerechtigung.Add(berechtigungsTreeViewRecord);

                    // The element row's key becomes the parent for its group and object rows.
                    AlleSicherheitsObjekteLesen(AppContext, SicherheitsGruppe, Record, KeyID);
                }
            }
            
            /// <summary>
            /// Adds the element's permission objects, grouped or not, and loads each object's
            /// stored code for the security group; ParentID is the element row's key.
            /// </summary>
            private void AlleSicherheitsObjekteLesen(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe SicherheitsGruppe,
                AAPMOModulElement ModulElement, int ParentID)
            {
                //lese  ein ModulElemente alle Berechtigungsobjekte
                ListBerechtigungsObjekt =
                    AAPDBBerechtigungsObjekt.SelectAll(pContextApplikation, ModulElement, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                foreach (AAPMOBerechtigungsObjekt Record in ListBerechtigungsObjekt)
                {
                    BerechtigungsObjektTreeView berechtigungsTreeViewRecord = new BerechtigungsObjektTreeView();

                    // Grouped objects hang under a group row that is created once per group name
                    // under this element; ungrouped objects hang directly under the element.
                    if (Record.AAPBOGBerechtigungsObjGrID != null)
                    {
                        //Überprüfe ob die Gruppe unter diesem Modulelemnt schon angelegt wurde
                        bool GruppeNichtVorhanden = true;
                        int BerechtigungsobjektGruppeKeyID = 0;
                        // Starts at the element row's index, which is ParentID - 1 because keys
                        // match index + 1; rows before it cannot belong to this element.
                        for (int i = ParentID - 1; i < ListBerechtigung.Count; i++)
                        {
                            // Matches by group name and parent key; the loop does not stop, so
                            // with several matches the last one's key is used.
                            if ((ListBerechtigung[i].Bezeichnung == Record.ACEBerechtigungsObjektGruppe.AAPBOGBezeichnung) &&
                                (ListBerechtigung[i].ParentID == ParentID))
                            {
                                BerechtigungsobjektGruppeKeyID = ListBerechtigung[i].KeyID;
                                GruppeNichtVorhanden = false;
                            }
                        }

                        // First object of this group under this element: a group row is added
                        // carrying module, element and group IDs but no object ID, which makes it
                        // a heading row.
                        if (GruppeNichtVorhanden)
                        {
                            BerechtigungsObjektTreeView BerechtigungsobjektGruppeRecord = new BerechtigungsObjektTreeView();

                            // The group row takes the next key before the object row, so in the
                            // example module 1, element 2, the group gets 3, its first object 4
                            // and a second object of the same group 5.
                            KeyID++;
                            BerechtigungsobjektGruppeRecord.KeyID = KeyID;
                            BerechtigungsobjektGruppeKeyID = KeyID;
                            BerechtigungsobjektGruppeRecord.ParentID = ParentID;
                            BerechtigungsobjektGruppeRecord.ModulID = Record.AAPMOModulID;
                            BerechtigungsobjektGruppeRecord.ModulEelementID = Record.AAPMEModulElementID;
                            BerechtigungsobjektGruppeRecord.BerechtigungsObjektGruppeID =
                                Record.AAPBOGBerechtigungsObjGrID;
                            BerechtigungsobjektGruppeRecord.Bezeichnung = Record.ACEBerechtigungsObjektGruppe.AAPBOGBezeichnung;
                            ListBerechtigung.Add(BerechtigungsobjektGruppeRecord);
                        }

                        KeyID++;
                        berechtigungsTreeViewRecord.KeyID = KeyID;
                        // Grouped objects point to the group row, found or newly created, not to
                        // the element row.
                        berechtigungsTreeViewRecord.ParentID = BerechtigungsobjektGruppeKeyID;
                        berechtigungsTreeViewRecord.SicherheitsGruppeID = SicherheitsGruppe.AAPSGSicherheitsGrID;
                        berechtigungsTreeViewRecord.ModulID = Record.AAPMOModulID;
                        berechtigungsTreeViewRecord.ModulEelementID = Record.AAPMEModulElementID;
                        berechtigungsTreeViewRecord.BerechtigungsObjektGruppeID = Record.AAPBOGBerechtigungsObjGrID;
                        berechtigungsTreeViewRecord.BerechtigungsObjektID = Record.AAPBEBerechtigungsObjID;
                        berechtigungsTreeViewRecord.Bezeichnung = Record.AAPBOBezeichnung;

                        //suche nach einem Vorhandem Sicherheitsobjekt
                        AAPMOSicherheitsGrBerechtigungsObj Id = new AAPMOSicherheitsGrBerechtigungsObj();
                        // The lookup key for the stored permission: security group, module,
                        // element and permission object.
                        Id.AAPSGSicherheitsGrID = SicherheitsGruppe.AAPSGSicherheitsGrID;
                        Id.AAPMOModulID = berechtigungsTreeViewRecord.ModulID;
                        Id.AAPMEModulElementID = berechtigungsTreeViewRecord.ModulEelementID;
                        Id.AAPBEBerechtigungsObjID = berechtigungsTreeViewRecord.BerechtigungsObjektID;

                        AAPMOSicherheitsGrBerechtigungsObj SicherheitsGrBerechtigungsObj =
                            AAPDBSicherheitsGrBerechtigungsObj.SelectOne(pContextApplikation, Id);

                        // Without a stored record, AktivitaetsCodeID keeps its default and the
                        // object appears with no code selected until edited.
                        if (SicherheitsGrBerechtigungsObj != null)
                        {
                            // A stored record with a null activity code also gives 0.
                            berechtigungsTreeViewRecord.AktivitaetsCodeID = SicherheitsGrBerechtigungsObj.AAPACAktivitaetsCodeID.GetValueOrDefault();
                            berechtigungsTreeViewRecord.SicherheitsGrBerechtigungsObj =
                                SicherheitsGrBerechtigungsObj;
                        }
                        
                        ListBerechtigung.Add(berechtigungsTreeViewRecord);
                    }
                    else
                    {
                        // Ungrouped object: same fields and lookup as above, but parented directly
                        // to the element row.
                        berechtigungsTreeViewRecord.ParentID = ParentID;
                        KeyID++;
                        berechtigungsTreeViewRecord.KeyID = KeyID;
                        berechtigungsTreeViewRecord.SicherheitsGruppeID = SicherheitsGruppe.AAPSGSicherheitsGrID;
                        berechtigungsTreeViewRecord.ModulID = Record.AAPMOModulID;
                        berechtigungsTreeViewRecord.ModulEelementID = Record.AAPMEModulElementID;
                        berechtigungsTreeViewRecord.BerechtigungsObjektGruppeID = Record.AAPBOGBerechtigungsObjGrID;
                        berechtigungsTreeViewRecord.BerechtigungsObjektID = Record.AAPBEBerechtigungsObjID;
                        berechtigungsTreeViewRecord.Bezeichnung = Record.AAPBOBezeichnung;

                        //suche nach einem Vorhandem Sicherheitsobjekt
                        AAPMOSicherheitsGrBerechtigungsObj Id = new AAPMOSicherheitsGrBerechtigungsObj();
                        Id.AAPSGSicherheitsGrID = SicherheitsGruppe.AAPSGSicherheitsGrID;
                        Id.AAPMOModulID = berechtigungsTreeViewRecord.ModulID;
                        Id.AAPMEModulElementID = berechtigungsTreeViewRecord.ModulEelementID;
                        Id.AAPBEBerechtigungsObjID = berechtigungsTreeViewRecord.BerechtigungsObjektID;

                        AAPMOSicherheitsGrBerechtigungsObj SicherheitsGrBerechtigungsObj =
                            AAPDBSicherheitsGrBerechtigungsObj.SelectOne(pContextApplikation, Id);

                        if (SicherheitsGrBerechtigungsObj != null)
                        {
                            berechtigungsTreeViewRecord.AktivitaetsCodeID = SicherheitsGrBerechtigungsObj.AAPACAktivitaetsCodeID.GetValueOrDefault();
                            berechtigungsTreeViewRecord.SicherheitsGrBerechtigungsObj =
                                SicherheitsGrBerechtigungsObj;
                        }
                        
                        ListBerechtigung.Add(berechtigungsTreeViewRecord);
                    }
                }
            }

            /// <summary>
            /// Replaces the activity code list with a fresh read in the user's language.
            /// </summary>
            private void AlleAktivitaetsCodeLesen(AOApplikationContextCore pContextApplikation)
            {
                // Clear empties the instance currently bound before it is swapped out, so the old
                // combo source shows no stale entries.
                ListAktivitaetsCode.Clear();
                ListAktivitaetsCode = AAPDBAktivitaetsCode.SelectAll(pContextApplikation, 
                    AALGlobal.GLBenutzerKonfigurationen.Sprache);
            }
            
            /// <summary>
            /// Detaches this view model from messaging so a later LoadTreeView message no longer
            /// reaches it, then deactivates the recipient.
            /// </summary>
            public void AOCleanup()
            {
                //muss das eigenes Viewmodel austragen sonst wird es später noch im LoadTreeView ausgelöst
                WeakReferenceMessenger.Default.Unregister<LoadTreeViewUCBerechtigungViewModelMessage>(this);
                
                // The constructor registered on WeakReferenceMessenger.Default, so that
                // registration is removed explicitly above; this line covers anything registered
                // on the recipient's own Messenger.
                this.Messenger.UnregisterAll(this);
                OnDeactivated();
            }
    }

    /// <summary>
    /// Describes one grid column: the row property shown, its header text and the DevExpress
    /// settings type the view picks the column template by.
    /// </summary>
    public class Column
    {
        public string FieldName { get; set; }
        public string Header { get; set; }
        public SettingsType Settings { get; set; }
    }

    /// <summary>
    /// Column whose editor is a combo box; Source supplies its items and is set to the activity
    /// code list in CreateColumn.
    /// </summary>
    public class ComboColumn : Column
    {
        public global::System.Collections.IList Source { get; set; }
    }

}
