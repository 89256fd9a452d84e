/*
 * Lists stored tax-at-source correction responses for the selected display filter and the global
 * calendar year, and lets the user act on each row. AlleQSTKorrekturenELMLesen reads the result
 * records from the mandant payroll database, sorts them, and turns each one into a grid row via
 * AlleQSTKorrekturenLesenELMNachbearbeiten, which sets status text, image and button visibility.
 * Marking a row done or open changes the tracked record and saves it at once, while the correction
 * command first builds wizard parameters from the stored XML response. OnLoaded must run first: it
 * registers the messenger handlers, computes the permission flag that row building reads, and
 * selects the filter whose setter triggers the first load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.EntityFrameworkCore;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn;

/// <summary>
/// Rows share the tracked database entity with the list, so status changes made here are written
/// back through a short-lived context per action rather than a long-lived one.
/// </summary>
public class UCQuellensteuerKorrekturenELMViewModel : ObservableRecipient, IAOCleanup
{
    #region Eigenschaften

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    bool _nurAnzeigen;

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    bool _nurAnzeigenInvers;

    public const string TextPropertyName = "Text";
    string _text = string.Empty;

    public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
    string _ButtonTextAendernAnzeigen = string.Empty;

    public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
    string _buttonTextAendernAnzeigenShortcut = string.Empty;

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Read once at construction; OnLoaded reads the same global setting again so a changed user
    /// configuration takes effect when the view loads.
    /// </summary>
    string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    public const string ListQSTKorrekturELMAnzeigefilterPropertyName = "ListQSTKorrekturELMAnzeigefilter";
    /// <summary>
    /// Built at construction; OnLoaded only rebuilds it when it is null or empty, for example after
    /// AOCleanup has cleared it.
    /// </summary>
    private List<AOLOQSTELMKorrekturAnzeigefilter> _listQSTKorrekturELMAnzeigefilter = AOLOQSTELMKorrekturAnzeigefilter.GetListQSTELMKorrekturAnzeigefilter();

    public const string QSTKorrekturELMAnzeigefilterSelectedItemPropertyName = "QSTKorrekturELMAnzeigefilterSelectedItem";
    /// <summary>
    /// Stays null until OnLoaded picks the entry with ID 1; a null value means
    /// AlleQSTKorrekturenELMLesen queries nothing and the grid stays empty.
    /// </summary>
    AOLOQSTELMKorrekturAnzeigefilter _qstKorrekturELMAnzeigefilterSelectedItem = null;

    public const string ListQSTKorrekturELMPropertyName = "ListQSTKorrekturELM";
    /// <summary>
    /// Replaced, not only cleared, on each reload, so bindings must follow the property rather than
    /// hold on to the collection instance.
    /// </summary>
    ObservableCollection<AALStrukQSTKorrekturELM> _listQSTKorrekturELM = new ObservableCollection<AALStrukQSTKorrekturELM>();

    public const string AktuelleQSTKorrekturELMPropertyName = "AktuelleQSTKorrekturELM";
    AALStrukQSTKorrekturELM _aktuelleQSTKorrekturELM = null;

    #region Konstruktor

    /// <summary>
    /// The row commands are generic and receive the grid row as parameter; a null row is ignored by
    /// the null checks in the done and open handlers.
    /// </summary>
    public UCQuellensteuerKorrekturenELMViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        // AktualisierenCanExecute returns true in each case, so the refresh command is never
        // disabled.
        QSTKorrekturELMAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        KorrekturCommand = new RelayCommand<AALStrukQSTKorrekturELM>(KorrekturExecute);
        ErledigtSetzenCommand = new RelayCommand<AALStrukQSTKorrekturELM>(ErledigtSetzenExecute);
        UnerledigtSetzenCommand = new RelayCommand<AALStrukQSTKorrekturELM>(UnerledigtSetzenExecute);
    }

    #endregion

    #region RelayCommands Implementierungen

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand QSTKorrekturELMAktualisierenCommand { get; private set; }
    public RelayCommand<AALStrukQSTKorrekturELM> KorrekturCommand { get; private set; }
    public RelayCommand<AALStrukQSTKorrekturELM> ErledigtSetzenCommand { get; private set; }
    public RelayCommand<AALStrukQSTKorrekturELM> UnerledigtSetzenCommand { get; private set; }

    #endregion

    public bool NurAnzeigen
    {
        get => _nurAnzeigen;
        set
        {
            // All setters below return early on an equal value, so no PropertyChanged is raised
            // and no side effect runs when a binding writes back the same value.
            if (_nurAnzeigen == value) return;
            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
        }
    }

    public bool NurAnzeigenInvers
    {
        get => _nurAnzeigenInvers;
        set
        {
            if (_nurAnzeigenInvers == value) return;
            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }

    public string Text
    {
        get => _text;
        set
        {
            if (_text == value) return;
            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public string ButtonTextAendernAnzeigen
    {
        get => _ButtonTextAendernAnzeigen;
        set
        {
            if (_ButtonTextAendernAnzeigen == value) return;
            _ButtonTextAendernAnzeigen = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
        }
    }

    public string ButtonTextAendernAnzeigenShortcut
    {
        get => _buttonTextAendernAnzeigenShortcut;
        set
        {
            if (_buttonTextAendernAnzeigenShortcut == value) return;
            _buttonTextAendernAnzeigenShortcut = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
        }
    }

    public string FontFamily
    {
        get => _fontFamily;
        set
        {
            if (_fontFamily == value) return;
            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    public List<AOLOQSTELMKorrekturAnzeigefilter> ListQSTKorrekturELMAnzeigefilter
    {
        get => _listQSTKorrekturELMAnzeigefilter;
        set
        {
            if (_listQSTKorrekturELMAnzeigefilter == value) return;
            _listQSTKorrekturELMAnzeigefilter = value;
            OnPropertyChanged(ListQSTKorrekturELMAnzeigefilterPropertyName);
        }
    }

    public AOLOQSTELMKorrekturAnzeigefilter QSTKorrekturELMAnzeigefilterSelectedItem
    {
        get => _qstKorrekturELMAnzeigefilterSelectedItem;
        // Assigning a different non-null filter reloads the grid at once; re-assigning the same
        // instance returns early and does not reload.
        set
        {
            if (_qstKorrekturELMAnzeigefilterSelectedItem == value) return;
            _qstKorrekturELMAnzeigefilterSelectedItem = value;
            OnPropertyChanged(QSTKorrekturELMAnzeigefilterSelectedItemPropertyName);

            // The null check lets OnChangedLOGeschaeftsJahr clear the selection without starting a
            // query against no filter.
            if (_qstKorrekturELMAnzeigefilterSelectedItem != null)
            {
                AlleQSTKorrekturenELMLesen();
            }
        }
    }

    public ObservableCollection<AALStrukQSTKorrekturELM> ListQSTKorrekturELM
    {
        get => _listQSTKorrekturELM;
        set
        {
            if (_listQSTKorrekturELM == value) return;
            _listQSTKorrekturELM = value;
            OnPropertyChanged(ListQSTKorrekturELMPropertyName);
        }
    }

    public AALStrukQSTKorrekturELM AktuelleQSTKorrekturELM
    {
        get => _aktuelleQSTKorrekturELM;
        set
        {
            if (_aktuelleQSTKorrekturELM == value) return;
            _aktuelleQSTKorrekturELM = value;
            OnPropertyChanged(AktuelleQSTKorrekturELMPropertyName);
        }
    }
    #endregion

    #region Implementierungen RelayCommands

    private void OnLoaded()
    {
        // Refreshes the font from the global configuration in case it changed after the field
        // initializer ran.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        //Messenger OnChangedLOAlleDatenUCMainModulContentViewModel
        WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
        // Each registration is preceded by an Unregister because WeakReferenceMessenger throws
        // when the same recipient registers twice for one message type, and Loaded can fire more
        // than once for the same view model.
        WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
        {
            OnChangedLOAlleDatenNeuLesen();
        });

        //Messenger AktualisierenUCQuellensteuerKorrekturenELMViewModel
        WeakReferenceMessenger.Default.Unregister<AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage>(this);
        // This message and the one above both reload the grid with the current filter and year.
        WeakReferenceMessenger.Default.Register<AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage>(this, (r, m) =>
        {
            OnChangedLOAlleDatenNeuLesen();
        });

        //Messenger OnChangedLOGeschaeftsJahrUCMainModulContentViewModel
        WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
        // A business-year change resets the filter list and selection instead of reloading
        // directly.
        WeakReferenceMessenger.Default.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) =>
        {
            OnChangedLOGeschaeftsJahr();
        });

        // Must run before the filter is selected below, because that selection loads the rows and
        // row building copies NurAnzeigen and NurAnzeigenInvers into each row.
        SetNurAnzeigen();

        // Refills the filter list when AOCleanup emptied it, so a view that is loaded again still
        // has entries to select.
        if (ListQSTKorrekturELMAnzeigefilter == null || ListQSTKorrekturELMAnzeigefilter.Count == 0)
        {
            ListQSTKorrekturELMAnzeigefilter = AOLOQSTELMKorrekturAnzeigefilter.GetListQSTELMKorrekturAnzeigefilter();
        }
        //Einstiegsfilter anhand ID entsprechenden Eintrag aus Liste holen
        if (ListQSTKorrekturELMAnzeigefilter != null && QSTKorrekturELMAnzeigefilterSelectedItem == null)
        {
            //Retournieren Filter alle Rückmeldungen der QST
            QSTKorrekturELMAnzeigefilterSelectedItem = ListQSTKorrekturELMAnzeigefilter.Find(f => f.ID == 1);
        }

        // Title and button labels are set after SetNurAnzeigen because SetToolTipText chooses its
        // labels from NurAnzeigen.
        SetTitel();

        SetToolTipText();

        //Fokus auf das aktuell geöffnete Fenster setzen
        SetFocus();

        // Resets the cursor that the load triggered above set to wait.
        AALGlobal.SetMouseCursorToNull();
    }

        private void OnKeyDown(KeyEventArgs pEventArgs)
        {
        }

    #region Plugin Funktionen

    /// <summary>
    /// Closing is requested by message to the main module rather than by touching a window
    /// directly.
    /// </summary>
    private void AbbruchExecute()
    {
        CloseFenster();
    }

    private void KorrekturExecute(AALStrukQSTKorrekturELM pRowData)
    {
        try
        {
            // Dims the background with the current global opacity while the wizard is open; the
            // finally block restores it to 100 even when the wizard or parameter building throws.
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            //Aufruf aus Grid, Parameter holen
            AOLOStrukturen.AALStructQSTKorrekturWizard parameter = SetStartParameterKorrekturWizard(pRowData);

            // Only a true result from the wizard marks the row done; a false result leaves the row
            // and the database untouched.
            if (AOLOTools.QSTKorrekturWizard(parameter))
            {
                // Marks the row passed in as done.
                ErledigtSetzenExecute(pRowData);

                //Wenn der qstKorrekturWizard ein TransmitterJobInstQSTResultPers hat, dann im Weiterverarbeitung setzen
                WeakReferenceMessenger.Default.Send(new OnChangedLOWeiterverarbeitungQSTKorrekturMessage(parameter.TransmitterJobInstQSTResultPers));
            }
        }
        catch (Exception ex)
        {
            // GetBaseException logs the innermost exception, which for database or XML errors is
            // usually the one carrying the useful message.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();

            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100)); //Opacity Hintergrund wieder auf normal setzen
        }
    }

    /// <summary>
    /// Only a row with a tracked result record is changed; the row's display state is updated
    /// first, then the record is saved through a fresh context.
    /// </summary>
    private void ErledigtSetzenExecute(AALStrukQSTKorrekturELM pRowData)
    {
        try
        {
            if (pRowData != null && pRowData.TransmitterJobInstQSTResultPers != null)
            {
                //Erledigt setzen
                pRowData.TransmitterJobInstQSTResultPers.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.ManuellErledigt; //30 = Erledigt gesetzt auf Erledigt

                // These in-memory row changes happen before SaveChanges, so if the save throws,
                // the exception is logged and the grid still shows the row as done although the
                // database is unchanged.
                pRowData.Status = AOResource.TXT_Erledigt;
                // Done rows offer only the button to reopen them, matching what
                // AlleQSTKorrekturenLesenELMNachbearbeiten produces for a record that is not
                // NichtErledigt.
                pRowData.ShowKorrekturButton = false;
                pRowData.ShowErledigtSetzenButton = false;
                pRowData.ShowUnerledigtSetzenButton = true;
                pRowData.BildStatus = AOUImgResources.ImgOKKnopf;

                using AOMandantLohnContextCore contextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                //DB-Connection öffnen
                AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                //Daten aktualisieren in der Datenbank
                AMADBLOTransmitterJobInstQSTResultPers.Update(contextMandantLohn, pRowData.TransmitterJobInstQSTResultPers);
                // Saves through a new context opened just for this action and disposed at the end
                // of the block by the using declaration.
                contextMandantLohn.SaveChanges();

                //Row von Grid unsichtbar machen, nur bei Filter = Alle Rückmeldungen hol, Filter 2= nur noch Offene Rückmeldungen hol
                if (QSTKorrekturELMAnzeigefilterSelectedItem != null && QSTKorrekturELMAnzeigefilterSelectedItem.ID == 1)
                {
                    //Retournieren Filter alle Rückmeldungen der QST
                    ListQSTKorrekturELM.Remove(pRowData);
                }

                //Wenn der qstKorrekturWizard ein TransmitterJobInstQSTResultPers hat, dann im Weiterverarbeitung setzen
                WeakReferenceMessenger.Default.Send(new OnChangedLOWeiterverarbeitungQSTKorrekturMessage(pRowData.TransmitterJobInstQSTResultPers));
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
        /// Mirror of ErledigtSetzenExecute: sets the record back to NichtErledigt, restores the
        /// open-row buttons and clears the status image, then saves; the row is never removed from
        /// the grid here.
        /// </summary>
        private void UnerledigtSetzenExecute(AALStrukQSTKorrekturELM pRowData)
        {
            try
            {
                if (pRowData != null && pRowData.TransmitterJobInstQSTResultPers != null)
                {
                    //Unerledigt setzen
                    pRowData.TransmitterJobInstQSTResultPers.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt; //10 = Erledigt gesetzt auf Offen

                    pRowData.Status = AOResource.TXT_Offen;
                    pRowData.ShowKorrekturButton = true;
                    pRowData.ShowErledigtSetzenButton = true;
                    pRowData.ShowUnerledigtSetzenButton = false;
                    // A null image matches what row building shows for a NichtErledigt record.
                    pRowData.BildStatus = null;

                    using AOMandantLohnContextCore contextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                    //DB-Connection öffnen
                    AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                    //Daten aktualisieren in der Datenbank
                    AMADBLOTransmitterJobInstQSTResultPers.Update(contextMandantLohn, pRowData.TransmitterJobInstQSTResultPers);
                    // The same failure order applies as when marking done: the row shows open even
                    // if this save throws.
                    contextMandantLohn.SaveChanges();

                    //Wenn der qstKorrekturWizard ein TransmitterJobInstQSTResultPers hat, dann im Weiterverarbeitung setzen
                    WeakReferenceMessenger.Default.Send(new OnChangedLOWeiterverarbeitungQSTKorrekturMessage(pRowData.TransmitterJobInstQSTResultPers));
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
        /// Reloads with the currently selected filter and year; with no filter selected the grid is
        /// emptied.
        /// </summary>
        private void AktualisierenExecute()
        {
            AlleQSTKorrekturenELMLesen();
        }

        public bool AktualisierenCanExecute()
        {
            return true;
        }

        #endregion

        #region Plugin Hilfsfunktionen

        private void CloseFenster()
        {
            // The module identifier tells the main module which content to close.
            WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.ATModulPM));
        }

        private void SetNurAnzeigen()
        {
            // Reset first so that each call recomputes the flag from the current user's permission
            // rather than keeping an earlier value.
            NurAnzeigen = false;

            // Value on the security group ID throws if the logged-in user has none; OnLoaded does
            // not catch that.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                    60, //Modul Lohn
                    601000, //Suchbereich Lohn KSt
                    601055 //AAPVQSTKorrekturELM
                    ) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigenAendern)
            {
                // NurAnzeigen becomes true only when the lookup returns AnzeigenAendern; any other
                // activity code leaves it false.
                NurAnzeigen = true;
            }

            // The inverse is kept as its own property so bindings can use it without a converter,
            // and each row copies it during loading.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        private void SetFocus()
        {
        }

        private void SetTitel()
        {
            try
            {
                // The title comes from the resource text for the tax office responses.
                Text = AOResource.TXT_QST_ELM_Rueckmeldungen_Steuerverwaltung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        private void SetToolTipText()
        {
            // Label and shortcut switch together so the button and its keyboard hint always match
            // the mode.
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
            }
        }

    /// <summary>
    /// Tears the view model down: empties both lists, then removes every messenger registration so
    /// the view model no longer reacts to reload or year messages.
    /// </summary>
    public void AOCleanup()
    {
        ListQSTKorrekturELM.Clear();
        // After this the filter list is empty, which is why OnLoaded checks for an empty list and
        // rebuilds it.
        ListQSTKorrekturELMAnzeigefilter.Clear();

        //Messenger Unregistrieren
        WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
        WeakReferenceMessenger.Default.Unregister<AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage>(this);
        WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
        // ObservableRecipient's Messenger is WeakReferenceMessenger.Default unless another one was
        // passed in, so this also removes any registration not listed above.
        Messenger.UnregisterAll(this);
        // OnDeactivated is the ObservableRecipient hook for deactivation; its base version
        // unregisters all messages of this recipient.
        OnDeactivated();
        #endregion
    }

    #endregion

    #region Plugin Datenbank-Funktionen

    /// <summary>
    /// Queries by filter ID and the global calendar year, sorts, and builds one row per record;
    /// exceptions are logged and the grid keeps whatever rows were added before the failure.
    /// </summary>
    private void AlleQSTKorrekturenELMLesen()
        {
            // Starts as an empty collection so that with no filter selected the count check below
            // skips all row building.
            ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> resultListData = new();
            AALGlobal.SetMouseCursorToWait();

            try
            {
                //Linq-Datenquelle leeren
                ListQSTKorrekturELM.Clear(); //Definitionslisten im Radlistbox
                // Setting the property to null and then to a new collection raises PropertyChanged
                // twice, so the grid drops its old item source before binding the new one.
                ListQSTKorrekturELM = null;
                ListQSTKorrekturELM = new ObservableCollection<AALStrukQSTKorrekturELM>();

                using AOMandantLohnContextCore contextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                //DB-Connection öffnen
                AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                if (QSTKorrekturELMAnzeigefilterSelectedItem != null)
                {
                    //TransmitterJobInstQSTResultPers-Liste aus der Datenbank holen
                    resultListData = AMADBLOTransmitterJobInstQSTResultPers.SelectAllNeu(contextMandantLohn, QSTKorrekturELMAnzeigefilterSelectedItem.ID,
                        AALGlobal.GLLOKalenderJahr);
                }

                // A null or empty query result leaves the new list empty; the finally block then
                // does not send a selection message.
                if (resultListData != null && resultListData.Count > 0)
                {
                    //Standardmässig nach Name holen
                    resultListData = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>(resultListData.OrderBy(o => o.AMATRPName).ThenBy(o => o.AMATRPVorname));

                    //Sortierung nach PersNr
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null &&
                        AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                    {
                        // With personnel-number sorting set on the mandant, the rows are reordered
                        // numerically; OrderBy is stable, so two records with the same number keep
                        // their name order, for example "7" before "12" where a string sort would
                        // put "12" first.
                        resultListData = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>(
                            resultListData.OrderBy(o => int.Parse(o.AMATRPPersonalNummer)));
                    }

                    foreach (AMAMOLOTransmitterJobInstQSTResultPers arg in resultListData)
                    {
                        // The same open context is passed on while looping, so the disposing using
                        // declaration must stay outside the loop.
                        AALStrukQSTKorrekturELM resultRowData = AlleQSTKorrekturenLesenELMNachbearbeiten(contextMandantLohn, arg);
                        // A null row means building failed for that record and the error was
                        // logged; the record is skipped and the others are still shown.
                        if (resultRowData != null)
                        {
                            ListQSTKorrekturELM.Add(resultRowData);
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
                // Runs in finally so the first row is selected even after a partial load, as long
                // as at least one row was added.
                SetSelektierungAufErsteZeile();

                AALGlobal.SetMouseCursorToNull();
            }
        }

    private void SetSelektierungAufErsteZeile()
    {
        // Selects by index through a message to the view, because the view model holds no
        // reference to the grid control.
        if (ListQSTKorrekturELM.Count > 0)
        {
            //Auf 1. Zeile im Grid setzen bzw. Fokussieren für Tastatursteuerung

            //Setzen Selektierung 1.Zeile
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridRowUCQuellensteuerKorrekturenELMViewMessage(0));
        }
    }

    /// <summary>
    /// Builds one grid row from a result record and returns null when either argument is null or
    /// building throws; the record itself is stored on the row so later status changes update the
    /// same tracked entity.
    /// </summary>
    private AALStrukQSTKorrekturELM AlleQSTKorrekturenLesenELMNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers)
    {
        AALStrukQSTKorrekturELM rowData = null;

        try
        {
            if (pContextMandantLohn != null && pTransmitterJobInstQSTResultPers != null)
            {
                rowData = new AALStrukQSTKorrekturELM();

                rowData.NurAnzeigenInvers = NurAnzeigenInvers;
                rowData.QSTKorrekturELMID = pTransmitterJobInstQSTResultPers.AMATRPID;

                rowData.BildStatus = null;

                // Any status other than NichtErledigt gets the OK image, including values that
                // match none of the status texts below.
                if (pTransmitterJobInstQSTResultPers.AMATRPStatusErledigt != (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt)
                {
                    rowData.BildStatus = AOUImgResources.ImgOKKnopf;
                }

                // Only NichtErledigt, ManuellErledigt and AutoErledigt set a status text; any
                // other value leaves Status unset.
                if (pTransmitterJobInstQSTResultPers.AMATRPStatusErledigt == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt)
                {
                    rowData.Status = AOResource.TXT_Offen;
                }
                else if (pTransmitterJobInstQSTResultPers.AMATRPStatusErledigt == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.ManuellErledigt || pTransmitterJobInstQSTResultPers.AMATRPStatusErledigt == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.AutoErledigt)
                {
                    rowData.Status = AOResource.TXT_Erledigt;
                }

                rowData.QSTKanton = pTransmitterJobInstQSTResultPers.AMATRPQSTKanton;
                rowData.QSTGemeindeNr = pTransmitterJobInstQSTResultPers.AMATRPQSTGemeindeNr;
                rowData.AktuellesJahr = pTransmitterJobInstQSTResultPers.AMATRPAktuellesJahr;
                // A missing month becomes 0 through GetValueOrDefault before the period name is
                // looked up.
                rowData.AktuellerMonat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(pTransmitterJobInstQSTResultPers.AMATRPAktuellerMonat.GetValueOrDefault());
                // The combined column reads year, a dash and the period name, for example "2023 -
                // " followed by the name returned for month 3.
                rowData.AktuellerJahrMonat = $"{pTransmitterJobInstQSTResultPers.AMATRPAktuellesJahr} - {rowData.AktuellerMonat}";
                rowData.AktuellerMonatBestaetigt = AOResource.TXT_Nein;
                // A nullable flag that is null counts as not confirmed and shows the "no" text.
                if (pTransmitterJobInstQSTResultPers.AMATRPAktuellerMonatBestaetigt == true)
                {
                    rowData.AktuellerMonatBestaetigt = AOResource.TXT_Ja;
                }

                // Only the two listed correction types get a type text; other values leave it
                // null.
                if (pTransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitStorno)
                {
                    rowData.QSTKorrekturTypText = AOResource.TXT_Korrektur_mit_Storno;
                }
                else if (pTransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitTarifmitteilung)
                {
                    rowData.QSTKorrekturTypText = AOResource.TXT_Tarifmitteilung;
                }

                if (pTransmitterJobInstQSTResultPers.AMATRPAnzahlKorrekturen > 0)
                {
                    rowData.AnzahlKorrekturen = pTransmitterJobInstQSTResultPers.AMATRPAnzahlKorrekturen;
                    if (rowData.AnzahlKorrekturen > 1)
                    {
                        // A count of 3 with correction type KorrekturMitStorno gives the storno
                        // text followed by " (3x)"; a count of 1 adds nothing, and with no type
                        // text the result is just " (3x)" because concatenating with null gives
                        // the suffix alone.
                        rowData.QSTKorrekturTypText += $" ({rowData.AnzahlKorrekturen!.Value}x)";
                    }
                }

                // Read-only mode or an undefined correction type hides all three buttons and skips
                // setting their captions.
                if (pTransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.NichtDefiniert || NurAnzeigen)
                {
                    rowData.ShowKorrekturButton = false;
                    rowData.ShowErledigtSetzenButton = false;
                    rowData.ShowUnerledigtSetzenButton = false;
                }
                else
                {
                    // Open records offer correction and marking done; any other status offers only
                    // reopening, the same states the done and open commands set later.
                    if (pTransmitterJobInstQSTResultPers.AMATRPStatusErledigt == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt)
                    {
                        rowData.ShowKorrekturButton = true;
                        rowData.ShowErledigtSetzenButton = true;
                        rowData.ShowUnerledigtSetzenButton = false;
                    }
                    else
                    {
                        rowData.ShowKorrekturButton = false;
                        rowData.ShowErledigtSetzenButton = false;
                        rowData.ShowUnerledigtSetzenButton = true;
                    }

                    rowData.KorrekturButtonText = AOResource.BUT_Korrekturen_generieren;
                    rowData.ErledigtSetzenButtonText = AOResource.BUT_Manuell_auf_erledigt_setzen;
                    rowData.UnerledigtSetzenButtonText = AOResource.BUT_Auf_unerledigt_zurueckstzen;
                }

                // Keeping the entity and its job detail on the row lets the commands save status
                // changes and read the stored XML response later.
                rowData.TransmitterJobInstQSTResultPers = pTransmitterJobInstQSTResultPers;
                rowData.TransmitterJobDetail = pTransmitterJobInstQSTResultPers.TransmitterJobDetail;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return rowData;
    }

    /// <summary>
    /// Loads the stored response XML of the row's job detail and deserializes the first matching
    /// response element; when the detail is null, no element matches or parsing fails, the returned
    /// object keeps the value it had after construction.
    /// </summary>
    private AOLOStrukturen.AALTransStrukGetResultXML GetResultXMLFromDB(AALStrukQSTKorrekturELM pStrukQSTKorrekturELM)
    {
        var strukGetResultXML = new AOLOStrukturen.AALTransStrukGetResultXML();

        try
        {
            if (pStrukQSTKorrekturELM != null && pStrukQSTKorrekturELM.TransmitterJobDetail != null)
            {
                var xmlDoc = new XmlDocument();
                string xmlString = pStrukQSTKorrekturELM.TransmitterJobDetail.AMATDResponse;
                // Missing or malformed XML throws here and is caught and logged below.
                xmlDoc.LoadXml(xmlString);

                XmlNodeList listElements = null;
                XmlNode firstElement = null;

                // listElements was set to null two lines above, so this branch runs each time the
                // job detail is present.
                if (listElements == null || listElements.Count == 0)
                {
                    //Version 4
                    listElements = xmlDoc.GetElementsByTagName("GetResultFromDeclareSalaryResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");

                    if (listElements != null && listElements.Count > 0)
                    {
                        // Only the first matching node is used; the loop exists just to take the
                        // first item of the XmlNodeList.
                        foreach (var item in listElements)
                        {
                            firstElement = item as XmlNode;
                            break;
                        }

                        var serializerResultXML = new System.Xml.Serialization.XmlSerializer(typeof(GalneLor.Lohn.Version_4.GetResultFromDeclareSalaryResponseType));
                        strukGetResultXML.GetResultResponse = new GalneLor.Lohn.Version_4.GetResultFromDeclareSalaryResponseType();
                        // XmlNodeReader reads only the selected element and its children, so the
                        // serializer sees the response element as its root.
                        var readerResultXML = new System.Xml.XmlNodeReader(firstElement);
                        strukGetResultXML.GetResultResponse = (GalneLor.Lohn.Version_4.GetResultFromDeclareSalaryResponseType) serializerResultXML.Deserialize(readerResultXML);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return strukGetResultXML;
    }

    /// <summary>
    /// Builds the wizard parameters for one row; when the row, its job detail or its result record
    /// is null, an empty parameter object is returned and nothing is read from the XML.
    /// </summary>
    private AOLOStrukturen.AALStructQSTKorrekturWizard SetStartParameterKorrekturWizard(AALStrukQSTKorrekturELM pStrukQSTKorrekturELM)
        {
            var strukStartParameter = new AOLOStrukturen.AALStructQSTKorrekturWizard();

            try
            {
                if (pStrukQSTKorrekturELM != null && pStrukQSTKorrekturELM.TransmitterJobDetail != null && pStrukQSTKorrekturELM.TransmitterJobInstQSTResultPers != null)
                {
                    AOLOStrukturen.AALTransStrukGetResultXML strukGetResultXML = GetResultXMLFromDB(pStrukQSTKorrekturELM);

                    // The main window is used as the wizard's owner.
                    strukStartParameter.OwnerWindow = Application.Current.MainWindow;
                    strukStartParameter.AufrufArt = AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM;
                    // Warnings and info start as null and stay null unless the response carries
                    // them.
                    strukStartParameter.ListWarnung = null;
                    strukStartParameter.ListInformation = null;
                    strukStartParameter.TransmitterJobInstQSTResultPers = pStrukQSTKorrekturELM.TransmitterJobInstQSTResultPers;


                    if (strukGetResultXML.GetResultResponse != null)
                    {
                        // GetType comparison matches only these two exact types, not types derived
                        // from them; a null SalaryResult or Item throws, which is logged and
                        // returns the parameters filled so far.
                        if (strukGetResultXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourceSalaryResultType) ||
                            strukGetResultXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourceReducedSalaryResultType))
                        {
                            // Warnings, info, date and person are read only when the pattern match
                            // succeeds; a result that fails it passes to the wizard with only the
                            // base fields.
                            if (strukGetResultXML.GetResultResponse.SalaryResult.Item is GalneLor.Lohn.Version_4.TaxAtSourceSalaryResultType taxAtSourceSalaryResult)
                            {
                                if (taxAtSourceSalaryResult.Warning != null)
                                {
                                    // Copies the notification arrays into new lists so the wizard
                                    // gets lists rather than the deserialized arrays.
                                    strukStartParameter.ListWarnung = new List<GalneLor.Lohn.Version_4.NotificationType1>(taxAtSourceSalaryResult.Warning);
                                }

                                if (taxAtSourceSalaryResult.Info != null)
                                {
                                    strukStartParameter.ListInformation = new List<GalneLor.Lohn.Version_4.NotificationType1>(taxAtSourceSalaryResult.Info);
                                }

                                if (taxAtSourceSalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourceResultSuccessType))
                                {
                                    //<xs:element name="Success" type="TaxAtSourceResultSuccessType">
                                    if (taxAtSourceSalaryResult.Item is GalneLor.Lohn.Version_4.TaxAtSourceResultSuccessType taxAtSourceResultSuccess)
                                    {
                                        // The success payload is read by position and only when it
                                        // has exactly three items: index 0 the changes-up-to date,
                                        // index 1 the persons; index 2 is not read here.
                                        if (taxAtSourceResultSuccess.Items != null && taxAtSourceResultSuccess.Items.Count() == 3)
                                        {
                                            DateTime? aenderungBeruecksichtigtBis = null;

                                            //<xs:element name="ChangesUpTo" type="DateType" />
                                            if (taxAtSourceResultSuccess.Items[0].GetType() == typeof(DateTime))
                                            {
                                                // The GetType check above guarantees a boxed
                                                // DateTime, so the conversion only unboxes it.
                                                aenderungBeruecksichtigtBis = Convert.ToDateTime(taxAtSourceResultSuccess.Items[0]);

                                                strukStartParameter.AenderungBeruecksichtigtBis = aenderungBeruecksichtigtBis;
                                            }

                                            //<xs:element name="Persons" type="TaxAtSourcePersonsType">
                                            if (taxAtSourceResultSuccess.Items[1].GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourcePersonsType))
                                            {
                                                if (taxAtSourceResultSuccess.Items[1] is GalneLor.Lohn.Version_4.TaxAtSourcePersonsType taxAtSourcePersonData)
                                                {
                                                    if (taxAtSourcePersonData != null && taxAtSourcePersonData.Person != null && taxAtSourcePersonData.Person.Count() > 0)
                                                    {
                                                        List<GalneLor.Lohn.Version_4.TaxAtSourcePersonType> listQSTPersonData = taxAtSourcePersonData.Person.ToList();

                                                        if (listQSTPersonData != null && listQSTPersonData.Count > 0)
                                                        {
                                                            // Picks the person whose employee number equals the
                                                            // one stored on the result record; with no match,
                                                            // Person is left unset.
                                                            var qstPersonenDatenProMitarbeiter = listQSTPersonData.Where(w => w.EmployeeNumber == pStrukQSTKorrekturELM.TransmitterJobInstQSTResultPers!.AMATRPXMLEmployeeNumber);

                                                            // If the response lists the same employee number
                                                            // twice, the first entry wins.
                                                            GalneLor.Lohn.Version_4.TaxAtSourcePersonType firstElement = qstPersonenDatenProMitarbeiter.FirstOrDefault();

                                                            if (firstElement != null)
                                                            {
                                                                strukStartParameter.Person = firstElement;
                                                            }
                                                        }
                                                    }

                                                }
                                            }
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
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return strukStartParameter;
        }

    /// <summary>
    /// Reloads with the current filter; reached from both reload messages registered in OnLoaded.
    /// </summary>
    private void OnChangedLOAlleDatenNeuLesen()
    {
        AlleQSTKorrekturenELMLesen();
    }

    private void OnChangedLOGeschaeftsJahr()
    {
        try
        {
            // Setting the list to null before assigning a new one makes bindings see two changes
            // and rebind even if the same list instance came back.
            ListQSTKorrekturELMAnzeigefilter = null;
            // The selection setter does not reload for null, so the grid keeps its current rows
            // until a filter is selected again or a reload message arrives.
            QSTKorrekturELMAnzeigefilterSelectedItem = null;
            // A fresh filter list is built after a business-year change; no entry is selected
            // here.
            ListQSTKorrekturELMAnzeigefilter = AOLOQSTELMKorrekturAnzeigefilter.GetListQSTELMKorrekturAnzeigefilter();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

        #endregion
    }
