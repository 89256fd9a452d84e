/*
 * Drives a multi-page wizard whose pages are child view models held in ListeWizardSeiten and shown
 * through SelectedItem. OnLoaded builds the pages. WeiterExecute picks the next page and skips
 * pages that have nothing to show. BeendenExecute picks the V4 or V5 finishing path by
 * AALGlobal.GLELMVersion. A finishing path rewinds the XML stream of the XML page and passes it to
 * DeclareSalary; on success it inserts a job header and a detail row, updates employee records and
 * exposes the saved header through Result. Request and response texts travel through static
 * AALGlobal fields, which are cleared before each call. Callers must set StartErsatzmeldung, and
 * for a replacement StartTransmitterJobKopf, before the Loaded command runs.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using DevExpress.Xpf.Dialogs;
using GalneLor.Datenbank;
using System.Linq;
using DevExpress.Xpf.WindowsUI;
using System.Xml;
using Brirelio.Transmitter._20130514;
using Brirelio.Transmitter._20200220;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Derives from ObservableRecipient, so Messenger is the toolkit messenger; the close message
    /// is sent through it and all registrations are removed in AOCleanup. IAOCleanup supplies the
    /// teardown entry point.
    /// </summary>
    public class WIElektronischeMeldungErstellenViewModel : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient, IAOCleanup
    {
        #region Deklarationen

        /// <summary>
        /// InitData sets this to false. The finally block of both finishing methods sets it to
        /// true, whether the transmission worked or not. OnClose reads it to decide whether Result
        /// survives the window closing.
        /// </summary>
        public bool MLohnlaufWizardFertiggestellt = false;
        /// <summary>
        /// Each page view model is created in InitData, gets this object as ParentViewModel and is
        /// added to ListeWizardSeiten. WeiterExecute compares SelectedItem against these references
        /// by identity to find the current page. MELMMeldungsArtViewModel is not created for a
        /// replacement report, so code reading it checks for null first.
        /// </summary>
        public UCELMMeldungsArtViewModel MELMMeldungsArtViewModel { get; private set; }
        public UCELMAuswahlEmpfaengerViewModel MELMAuswahlEmpfaengerViewModel { get; private set; }
        public UCELMValidierungViewModel MELMValidierungViewModel { get; private set; }
        public UCELMMonatsmeldungEMAAHVViewModel MELMMonatsmeldungEMAAHVViewModel { get; private set; }
        public UCELMMonatsmeldungEMAQSTViewModel MELMMonatsmeldungEMAQSTViewModel { get; private set; }
        public UCELMValidierungEMAGruendeViewModel MELMValidierungEMAGruendeViewModel { get; private set; }
        public UCELMXMLAufbereitenViewModel MELMXMLAufbereitenViewModel { get; private set; }
        public UCELMUebermittlungsArtViewModel MELMUebermittlungsArtViewModel { get; private set; }
        public UCELMElektronischeUebermittlungViewModel MELMElektronischeUebermittlungViewModel { get; private set; }

        /// <summary>
        /// LoadedCommand must run before the other commands, since it creates the pages they use.
        /// The commands taking CancelEventArgs report back through e.Cancel: true asks the caller
        /// to drop its own step. The handlers set it after they have set SelectedItem themselves,
        /// or when the user must stay on the current page.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand<System.ComponentModel.CancelEventArgs> WeiterCommand { get; private set; }
        public RelayCommand<System.ComponentModel.CancelEventArgs> ZurueckCommand { get; private set; }
        public RelayCommand<System.ComponentModel.CancelEventArgs> BeendenCommand { get; private set; }
        public RelayCommand<System.ComponentModel.CancelEventArgs> CancelCommand { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only wires the commands. No page exists until LoadedCommand runs, so the Start
        /// properties can still be set between construction and loading.
        /// </summary>
        public WIElektronischeMeldungErstellenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            WeiterCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(WeiterExecute);
            ZurueckCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(ZurueckExecute);
            BeendenCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(BeendenExecute);
            CancelCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(CancelExecute);
        }
        #endregion

        #region Properties

        #region StartOwnerWindow
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a new Window rather than null, so a reader gets an object even before a caller
        /// assigns the real owner.
        /// </summary>
        private System.Windows.Window _startOwnerWindow = new System.Windows.Window();
        public System.Windows.Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }
            set
            {
                // Every setter in this region follows the same pattern: an unchanged value returns
                // early, so no PropertyChanged is raised. Reference types compare by reference and
                // strings by value.
                if (_startOwnerWindow == value)
                {
                    return;
                }
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }
        #endregion

        #region StartKalenderjahr
        public const string StartKalenderjahrPropertyName = "StartKalenderjahr";
        private int _startKalenderjahr;
        public int StartKalenderjahr
        {
            get
            {
                return _startKalenderjahr;
            }
            set
            {
                if (_startKalenderjahr == value)
                {
                    return;
                }
                _startKalenderjahr = value;
                OnPropertyChanged(StartKalenderjahrPropertyName);
            }
        }
        #endregion

        #region StartErsatzmeldung
        /// <summary>
        /// Read by InitData, SetHeaderAllgemein, WeiterExecute and both finishing methods. It must
        /// be set before LoadedCommand runs, because InitData decides from it whether the
        /// report-type page exists at all.
        /// </summary>
        public const string StartErsatzmeldungPropertyName = "StartErsatzmeldung";
        private bool _startErsatzmeldung;
        public bool StartErsatzmeldung
        {
            get
            {
                return _startErsatzmeldung;
            }
            set
            {
                if (_startErsatzmeldung == value)
                {
                    return;
                }
                _startErsatzmeldung = value;
                OnPropertyChanged(StartErsatzmeldungPropertyName);
            }
        }
        #endregion

        #region StartTransmitterJobKopf
        /// <summary>
        /// The earlier job that a replacement report refers to. Its AMATKVorgangsTyp selects the
        /// route in WeiterExecute and the header text. Its job ID and period are copied into the
        /// new header. The finishing methods dereference it without a null check when
        /// StartErsatzmeldung is true.
        /// </summary>
        public const string StartTransmitterJobKopfPropertyName = "StartTransmitterJobKopf";
        private AMAMOLOTransmitterJobKopf _startTransmitterJobKopf;
        public AMAMOLOTransmitterJobKopf StartTransmitterJobKopf
        {
            get
            {
                return _startTransmitterJobKopf;
            }
            set
            {
                if (_startTransmitterJobKopf == value)
                {
                    return;
                }
                _startTransmitterJobKopf = value;
                OnPropertyChanged(StartTransmitterJobKopfPropertyName);
            }
        }
        #endregion

        #region NurAnzeigen
        /// <summary>
        /// SetNurAnzeigen sets this from the user's permission and always sets NurAnzeigenInvers to
        /// the opposite value in the same call, so bindings can use either flag without a
        /// converter.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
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
        #endregion

        #region NurAnzeigenInvers
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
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
        #endregion

        #region Titel
        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get
            {
                return _titel;
            }
            set
            {
                if (_titel == value)
                {
                    return;
                }
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }
        #endregion

        #region Text
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text == value)
                {
                    return;
                }
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }
        #endregion

        #region FontFamily
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken from the user configuration when the object is built and read again in OnLoaded,
        /// so a configuration change between construction and loading is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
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
        #endregion

        #region ZoomValue
        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Stays at 1 until OnLoaded copies AALGlobal.GLAktuellerZoomValue into it.
        /// </summary>
        private double _zoomValue = 1d;
        public double ZoomValue
        {
            get
            {
                return _zoomValue;
            }
            set
            {
                if (_zoomValue == value)
                {
                    return;
                }
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        #endregion

        #region Opacity
        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// SetOpacity fills this from a percentage through AALGlobal.OpacityConvertPercentToDouble.
        /// </summary>
        private double _opacity = 1d;
        public double Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                if (_opacity == value)
                {
                    return;
                }
                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }
        #endregion

        #region Result
        /// <summary>
        /// Holds the saved job header after a successful finish. AbbruchExecute sets it to null,
        /// and so does OnClose when the wizard was not finished. A caller reading it after the
        /// window closes therefore gets either the new header or null.
        /// </summary>
        public const string ResultPropertyName = "Result";
        private AMAMOLOTransmitterJobKopf _result;
        public AMAMOLOTransmitterJobKopf Result
        {
            get
            {
                return _result;
            }
            set
            {
                if (_result == value)
                {
                    return;
                }
                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }
        #endregion

        #region ListeWizardSeiten
        public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";
        /// <summary>
        /// The page order is the order in which InitData adds the pages. When the report-type page
        /// is left out, every later page sits one index lower, so the routing code finds pages by
        /// reference rather than by position.
        /// </summary>
        private ObservableCollection<object> _listeWizardSeiten = new ObservableCollection<object>();
        public ObservableCollection<object> ListeWizardSeiten
        {
            get
            {
                return _listeWizardSeiten;
            }
            set
            {
                if (_listeWizardSeiten == value)
                {
                    return;
                }
                _listeWizardSeiten = value;
                OnPropertyChanged(ListeWizardSeitenPropertyName);
            }
        }
        #endregion

        #region SelectedItem
        public const string SelectedItemPropertyName = "SelectedItem";
        /// <summary>
        /// Typed as object because it holds one of the page view models. WeiterExecute moves the
        /// wizard by assigning it directly.
        /// </summary>
        private object _selectedItem;
        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem == value)
                {
                    return;
                }
                _selectedItem = value;
                OnPropertyChanged(SelectedItemPropertyName);
            }
        }
        #endregion

        #region SelectedIndex
        public const string SelectedIndexPropertyName = "SelectedIndex";
        /// <summary>
        /// Starts at -1, the selector convention for no selection.
        /// </summary>
        private int _selectedIndex = -1;
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }
                _selectedIndex = value;
                OnPropertyChanged(SelectedIndexPropertyName);
            }
        }
        #endregion

        #endregion

        #region Commands

        #region LoadedCommand
        /// <summary>
        /// The order matters. Font and zoom are set first. InitData then builds the pages according
        /// to StartErsatzmeldung. Only after that are the read-only flags and the title set, and
        /// the wait cursor is reset at the end.
        /// </summary>
        private void OnLoaded()
        {
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            this.ZoomValue = AALGlobal.GLAktuellerZoomValue;

            InitData();

            SetNurAnzeigen();
            SetTitel();

            AALGlobal.SetMouseCursorToNull();
        }
        #endregion

        #region CloseCommand
        /// <summary>
        /// Closing is never vetoed here. If neither finishing method has run, Result is cleared, so
        /// a window closed from its frame reports no job even if Result held one.
        /// </summary>
        private void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = false;
            if (!MLohnlaufWizardFertiggestellt)
            {
                Result = null;
            }
        }
        #endregion

        #region AbbruchCommand
        /// <summary>
        /// Clears Result before sending the close message, so a listener for
        /// CloseWIElektronischeMeldungErstellenViewMessage that then reads Result sees null.
        /// </summary>
        private void AbbruchExecute()
        {
            Result = null;
            Messenger.Send(new CloseWIElektronischeMeldungErstellenViewMessage(GalneLor.Utilities.AOMessage.MessageEnumCloseAction.CloseMessage));
        }
        #endregion

        #region WeiterCommand
        /// <summary>
        /// Chooses the next page from the current one. Each branch of the chain sets SelectedItem
        /// itself and then sets e.Cancel to true, skipping pages that have nothing to show. Any
        /// exception is logged and swallowed, and SelectedItem and e.Cancel keep whatever values
        /// they had reached.
        /// </summary>
        public void WeiterExecute(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // This block is a separate if, not part of the else-if chain below, so after it
                // runs the chain tests SelectedItem again. It sets e.Cancel only when the user
                // declines; otherwise the caller's own step stays in place.
                if (SelectedItem == MELMMeldungsArtViewModel)
                {
                    // A warning from the report-type page asks the user whether to continue. The
                    // dialog's default is No, so confirming with the default result keeps the
                    // wizard on this page.
                    AALStrukError lStrukError = MELMMeldungsArtViewModel.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                    if (lStrukError.Error == true)
                    {
                        if (WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lStrukError.Message, AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            // On Yes, and also in the no-warning case below, the recipient page's
                            // Weiter runs. Because e.Cancel stays unchanged, the caller's own
                            // forward step proceeds.
                            MELMAuswahlEmpfaengerViewModel.Weiter();
                        }
                    }
                    else
                    {
                        MELMAuswahlEmpfaengerViewModel.Weiter();
                    }
                }

                if (SelectedItem == MELMAuswahlEmpfaengerViewModel)
                {
                    // The employee validation runs each time this page is left. If it yields
                    // entries, the validation page is shown and routing stops there. Otherwise
                    // that page is skipped and the same routing as from the validation page
                    // applies.
                    MELMValidierungViewModel.InitValidierung();
                    MELMValidierungViewModel.MitarbeiterValidieren();
                    if (MELMValidierungViewModel.ListValidierungMitarbeiter != null && MELMValidierungViewModel.ListValidierungMitarbeiter.Count > 0)
                    {
                        SelectedItem = MELMValidierungViewModel;
                    }
                    else
                    {
                        // Routing for a new report. A yearly report goes straight to the XML page
                        // and skips the AHV and QST pages. A monthly report goes to the first of
                        // those two pages that has a transmitting recipient of its kind.
                        if (StartErsatzmeldung == false)
                        {
                            if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedJahresmeldung == true)
                            {
                                SelectedItem = MELMXMLAufbereitenViewModel;
                                MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                MELMXMLAufbereitenViewModel.Weiter();
                            }
                            else
                            {
                                // Example: recipients transmit QST but not AHV. The AHV check is
                                // false, so the AHV page is re-initialised instead of shown; the
                                // QST check is true, so the QST page becomes current. With neither
                                // kind, both pages are re-initialised, including the QST reason
                                // data, and the XML page is prepared and shown.
                                if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV))
                                {
                                    SelectedItem = MELMMonatsmeldungEMAAHVViewModel;
                                    MELMMonatsmeldungEMAAHVViewModel.Weiter();
                                }
                                else
                                {
                                    MELMMonatsmeldungEMAAHVViewModel.InitMonatsmeldungEMAAHV();
                                    if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST))
                                    {
                                        SelectedItem = MELMMonatsmeldungEMAQSTViewModel;
                                        MELMMonatsmeldungEMAQSTViewModel.Weiter();
                                    }
                                    else
                                    {
                                        MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
                                        MELMMonatsmeldungEMAQSTViewModel.InitQSTEMAGruendeDaten();
                                        SelectedItem = MELMXMLAufbereitenViewModel;
                                        MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                        MELMXMLAufbereitenViewModel.Weiter();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a replacement report, the route follows the earlier job's type
                            // instead of the report-type page, which does not exist in this mode.
                            // A null start job, or a type outside the four checked ones, matches
                            // neither branch, and SelectedItem stays on the recipient page.
                            if ((StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung) || (StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz))
                            {
                                SelectedItem = MELMXMLAufbereitenViewModel;
                                MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                MELMXMLAufbereitenViewModel.Weiter();
                            }
                            else if ((StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung) || (StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz))
                            {
                                if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV))
                                {
                                    SelectedItem = MELMMonatsmeldungEMAAHVViewModel;
                                    MELMMonatsmeldungEMAAHVViewModel.Weiter();
                                }
                                else
                                {
                                    MELMMonatsmeldungEMAAHVViewModel.InitMonatsmeldungEMAAHV();
                                    if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST))
                                    {
                                        SelectedItem = MELMMonatsmeldungEMAQSTViewModel;
                                        MELMMonatsmeldungEMAQSTViewModel.Weiter();
                                    }
                                    else
                                    {
                                        MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
                                        MELMMonatsmeldungEMAQSTViewModel.InitQSTEMAGruendeDaten();
                                        SelectedItem = MELMXMLAufbereitenViewModel;
                                        MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                        MELMXMLAufbereitenViewModel.Weiter();
                                    }
                                }
                            }
                        }
                    }
                    // Set after every outcome of this branch, including the case where no route
                    // matched, so the caller's own forward step is always suppressed here.
                    e.Cancel = true;
                }
                else if (SelectedItem == MELMValidierungViewModel)
                {
                    // Leaving the validation page applies the same routing as leaving the
                    // recipient page when validation found nothing. The user has just seen the
                    // validation entries and chose to go on.
                    if (StartErsatzmeldung == false)
                    {
                        if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedJahresmeldung == true)
                        {
                            SelectedItem = MELMXMLAufbereitenViewModel;
                            MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                            MELMXMLAufbereitenViewModel.Weiter();
                        }
                        else
                        {
                            if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV))
                            {
                                SelectedItem = MELMMonatsmeldungEMAAHVViewModel;
                                MELMMonatsmeldungEMAAHVViewModel.Weiter();
                            }
                            else
                            {
                                MELMMonatsmeldungEMAAHVViewModel.InitMonatsmeldungEMAAHV();
                                if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST))
                                {
                                    SelectedItem = MELMMonatsmeldungEMAQSTViewModel;
                                    MELMMonatsmeldungEMAQSTViewModel.Weiter();
                                }
                                else
                                {
                                    MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
                                    MELMMonatsmeldungEMAQSTViewModel.InitQSTEMAGruendeDaten();
                                    SelectedItem = MELMXMLAufbereitenViewModel;
                                    MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                    MELMXMLAufbereitenViewModel.Weiter();
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung) || (StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz))
                        {
                            SelectedItem = MELMXMLAufbereitenViewModel;
                            MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                            MELMXMLAufbereitenViewModel.Weiter();
                        }
                        else if ((StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung) || (StartTransmitterJobKopf != null && StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz))
                        {
                            if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV))
                            {
                                SelectedItem = MELMMonatsmeldungEMAAHVViewModel;
                                MELMMonatsmeldungEMAAHVViewModel.Weiter();
                            }
                            else
                            {
                                MELMMonatsmeldungEMAAHVViewModel.InitMonatsmeldungEMAAHV();
                                if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST))
                                {
                                    SelectedItem = MELMMonatsmeldungEMAQSTViewModel;
                                    MELMMonatsmeldungEMAQSTViewModel.Weiter();
                                }
                                else
                                {
                                    MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
                                    MELMMonatsmeldungEMAQSTViewModel.InitQSTEMAGruendeDaten();
                                    SelectedItem = MELMXMLAufbereitenViewModel;
                                    MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                                    MELMXMLAufbereitenViewModel.Weiter();
                                }
                            }
                        }
                    }
                    e.Cancel = true;
                }
                else if (SelectedItem == MELMMonatsmeldungEMAAHVViewModel)
                {
                    // From the AHV page only the QST decision remains. The QST page is shown when
                    // a QST recipient transmits; otherwise it is re-initialised and the wizard
                    // goes on to the XML page.
                    if (InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST))
                    {
                        SelectedItem = MELMMonatsmeldungEMAQSTViewModel;
                        MELMMonatsmeldungEMAQSTViewModel.Weiter();
                    }
                    else
                    {
                        MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
                        MELMMonatsmeldungEMAQSTViewModel.InitQSTEMAGruendeDaten();
                        SelectedItem = MELMXMLAufbereitenViewModel;
                        MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                        MELMXMLAufbereitenViewModel.Weiter();
                    }
                    e.Cancel = true;
                }
                else if (SelectedItem == MELMMonatsmeldungEMAQSTViewModel)
                {
                    // The reason validation works like the employee validation. Any entry in
                    // ListValidierungEMAGruende shows the reason-validation page; otherwise that
                    // page is skipped and the XML page is prepared and shown.
                    MELMValidierungEMAGruendeViewModel.InitValidierungEMAGruende();
                    MELMValidierungEMAGruendeViewModel.EMAGruendeValidieren();
                    if (MELMValidierungEMAGruendeViewModel.ListValidierungEMAGruende != null && MELMValidierungEMAGruendeViewModel.ListValidierungEMAGruende.Count > 0)
                    {
                        SelectedItem = MELMValidierungEMAGruendeViewModel;
                    }
                    else
                    {
                        SelectedItem = MELMXMLAufbereitenViewModel;
                        MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                        MELMXMLAufbereitenViewModel.Weiter();
                    }
                    e.Cancel = true;
                }
                else if (SelectedItem == MELMValidierungEMAGruendeViewModel)
                {
                    // The XML page is prepared here, but neither SelectedItem nor e.Cancel is set,
                    // so the move is left to the caller's own forward step. In ListeWizardSeiten
                    // the XML page is the entry right after this one.
                    MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
                    MELMXMLAufbereitenViewModel.Weiter();
                }
            }
            catch (Exception ex)
            {
                // Logs the text of the innermost exception at error level. The wizard stays
                // wherever it was when the exception occurred.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion

        #region ZurueckCommand
        /// <summary>
        /// Backward moves are left to the caller: e.Cancel ends up false unless an exception is
        /// caught first. Only leaving the transmission-type page has a side effect, which is
        /// calling InitDatenaufbereitungsDatenZurueck on the XML page.
        /// </summary>
        public void ZurueckExecute(System.ComponentModel.CancelEventArgs e)
        {
            bool lCancel = false;
            try
            {
                if (SelectedItem == MELMUebermittlungsArtViewModel)
                {
                    MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDatenZurueck();
                }
                e.Cancel = lCancel;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion

        #region BeendenCommand
        /// <summary>
        /// The finishing method's return value becomes e.Cancel, so a failed transmission keeps the
        /// wizard open. Only a GLELMVersion of exactly 40 uses the V4 transmitter; any other value,
        /// including 0, takes the V5 path.
        /// </summary>
        public void BeendenExecute(System.ComponentModel.CancelEventArgs e)
        {
            if (AALGlobal.GLELMVersion == 40)
            {
                e.Cancel = MeldungFertigstellen_ELMV4();
            }
            else
            {
                e.Cancel = MeldungFertigstellen_ELMV5();
            }
        }
        #endregion

        #region CancelCommand
        /// <summary>
        /// Vetoes the caller's own cancel handling and closes through AbbruchExecute instead. Every
        /// cancel path therefore clears Result and sends the same close message.
        /// </summary>
        public void CancelExecute(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            AbbruchExecute();
        }
        #endregion
        #endregion

        #region Allgemeine Methode

        /// <summary>
        /// Creates a fresh set of pages on each call. ListeWizardSeiten is replaced with a new
        /// collection before the pages are added, and every page receives this object as
        /// ParentViewModel before it is added.
        /// </summary>
        private void InitData()
        {
            MLohnlaufWizardFertiggestellt = false;

            ListeWizardSeiten = new ObservableCollection<object>();

            // For a replacement report the report-type page is not created, so
            // MELMMeldungsArtViewModel keeps whatever value it had before; on first loading that
            // is null.
            if (StartErsatzmeldung == false)
            {
                MELMMeldungsArtViewModel = new UCELMMeldungsArtViewModel();
                MELMMeldungsArtViewModel.ParentViewModel = this;
                ListeWizardSeiten.Add(MELMMeldungsArtViewModel);
            }

            // The remaining eight pages are always created, in wizard order: recipients,
            // validation, AHV, QST, reason validation, XML, transmission type, transmission.
            MELMAuswahlEmpfaengerViewModel = new UCELMAuswahlEmpfaengerViewModel();
            MELMAuswahlEmpfaengerViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMAuswahlEmpfaengerViewModel);

            MELMValidierungViewModel = new UCELMValidierungViewModel();
            MELMValidierungViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMValidierungViewModel);

            MELMMonatsmeldungEMAAHVViewModel = new UCELMMonatsmeldungEMAAHVViewModel();
            MELMMonatsmeldungEMAAHVViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMMonatsmeldungEMAAHVViewModel);

            MELMMonatsmeldungEMAQSTViewModel = new UCELMMonatsmeldungEMAQSTViewModel();
            MELMMonatsmeldungEMAQSTViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMMonatsmeldungEMAQSTViewModel);

            MELMValidierungEMAGruendeViewModel = new UCELMValidierungEMAGruendeViewModel();
            MELMValidierungEMAGruendeViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMValidierungEMAGruendeViewModel);

            MELMXMLAufbereitenViewModel = new UCELMXMLAufbereitenViewModel();
            MELMXMLAufbereitenViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMXMLAufbereitenViewModel);

            MELMUebermittlungsArtViewModel = new UCELMUebermittlungsArtViewModel();
            MELMUebermittlungsArtViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMUebermittlungsArtViewModel);

            MELMElektronischeUebermittlungViewModel = new UCELMElektronischeUebermittlungViewModel();
            MELMElektronischeUebermittlungViewModel.ParentViewModel = this;
            ListeWizardSeiten.Add(MELMElektronischeUebermittlungViewModel);
        }

        /// <summary>
        /// Resets to editable first, so only an explicit READ_ONLY answer switches the view to
        /// display-only; any other permission code leaves editing on. The security group ID is read
        /// with .Value, which throws if the logged-in user's group ID is null.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 604000, 604000) ==
                AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.READ_ONLY)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// The title is the same resource text for new and replacement reports; the report-specific
        /// wording comes from SetHeaderAllgemein.
        /// </summary>
        private void SetTitel()
        {
            Titel = AOResource.TXT_Meldung_erstellen;
        }

        /// <summary>
        /// Takes a percentage and stores the double returned by
        /// AALGlobal.OpacityConvertPercentToDouble.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Builds the header text shared by the pages. A new monthly report gives the resource
        /// text, the period name and the period year, separated by spaces. A yearly report gives
        /// its resource text and AALGlobal.GLLOKalenderJahr. The result is an empty string when no
        /// report type is chosen, when a monthly report has no period, or when an exception is
        /// logged.
        /// </summary>
        public string SetHeaderAllgemein()
        {
            string lHeader = string.Empty;

            try
            {
                if (StartErsatzmeldung == false)
                {
                    if (MELMMeldungsArtViewModel != null)
                    {
                        if (MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == true)
                        {
                            if (MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode != null)
                            {
                                lHeader = AOResource.TXT_Monatsmeldung + " " + MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.Bezeichnung + " " + MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAKJJahr.ToString();
                            }
                        }
                        else if (MELMMeldungsArtViewModel.IsCheckedJahresmeldung == true)
                        {
                            lHeader = AOResource.TXT_Jahresmeldung + " " + AALGlobal.GLLOKalenderJahr.ToString();
                        }
                    }
                }
                else
                {
                    // For a replacement report, the text names the earlier job's date and time,
                    // joined by a comma. A missing job date becomes the default DateTime, year 1
                    // at midnight. A start job of type MonatsmeldungErsatz matches neither branch
                    // below and leaves the header empty.
                    if (StartTransmitterJobKopf != null)
                    {
                        string lJobDatum = StartTransmitterJobKopf.AMAMTKJobDatum.GetValueOrDefault().ToShortDateString();
                        string lJobZeit = StartTransmitterJobKopf.AMAMTKJobDatum.GetValueOrDefault().ToShortTimeString();
                        string lJobDatumZeit = lJobDatum + ", " + lJobZeit;

                        if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung)
                        {
                            lHeader = AOResource.TXT_Ersatzmeldung_fuer_Monatsmeldung + " " + lJobDatumZeit;
                        }
                        else if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung || StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz)
                        {
                            lHeader = AOResource.TXT_Ersatzmeldung_fuer_Jahreslohnmeldung + " " + lJobDatumZeit;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return lHeader;
        }

        /// <summary>
        /// Returns true when any recipient institution has at least one detail of the given
        /// insurance type marked Uebermitteln; the type is compared as its integer value. Null or
        /// empty lists give false. A logged exception also gives false, which makes WeiterExecute
        /// skip that page.
        /// </summary>
        public bool InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            bool lInstitutionAlsEmpfaengerVorhanden = false;
            try
            {
                if (MELMAuswahlEmpfaengerViewModel != null && MELMAuswahlEmpfaengerViewModel.ListEmpfaenger != null && MELMAuswahlEmpfaengerViewModel.ListEmpfaenger.Count > 0)
                {
                    foreach (AALStrukEmpfaengerInstitution lItem in MELMAuswahlEmpfaengerViewModel.ListEmpfaenger)
                    {
                        if (lItem.ListEmpfaengerDetail != null && lItem.ListEmpfaengerDetail.Count > 0)
                        {
                            // The break leaves the institution loop at the first match, because
                            // one transmitting detail is enough.
                            if (lItem.ListEmpfaengerDetail.Where(w => w.VersicherungArt == (int)pVersicherungsArt && w.Uebermitteln == true).Count() > 0)
                            {
                                lInstitutionAlsEmpfaengerVorhanden = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return lInstitutionAlsEmpfaengerVorhanden;
        }

        /// <summary>
        /// Matches a detail by both AMAKJJahr and AMAVEVersicherungID, so the same insurance in
        /// another year does not count; only details marked Uebermitteln count. A null argument or
        /// an empty recipient list gives false.
        /// </summary>
        public bool VersicherungInEmpfaengerVorhanden(AMAMOLOVersicherung pVersicherung)
        {
            bool lVersicherungInEmpfaengerVorhanden = false;
            try
            {
                if (MELMAuswahlEmpfaengerViewModel != null && pVersicherung != null && MELMAuswahlEmpfaengerViewModel.ListEmpfaenger != null && MELMAuswahlEmpfaengerViewModel.ListEmpfaenger.Count > 0)
                {
                    foreach (AALStrukEmpfaengerInstitution lItem in MELMAuswahlEmpfaengerViewModel.ListEmpfaenger)
                    {
                        if (lItem.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail lItemDetail in lItem.ListEmpfaengerDetail)
                            {
                                if (lItemDetail.Versicherung != null &&
                                    lItemDetail.Versicherung.AMAKJJahr == pVersicherung.AMAKJJahr &&
                                    lItemDetail.Versicherung.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID && lItemDetail.Uebermitteln == true)
                                {
                                    lVersicherungInEmpfaengerVorhanden = true;
                                    // This break ends only the inner detail loop. The outer loop
                                    // keeps scanning, but the result cannot go back to false.
                                    break;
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
            return lVersicherungInEmpfaengerVorhanden;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Resets page data before dropping the references, so each page clears its own state while
        /// it is still reachable. Afterwards ListeWizardSeiten is null, so the object needs another
        /// LoadedCommand before reuse. UnregisterAll removes every messenger registration of this
        /// object.
        /// </summary>
        public void AOCleanup()
        {
            if (MELMMeldungsArtViewModel != null)
            {
                MELMMeldungsArtViewModel.InitMeldungsArtDaten();
            }
            if (MELMAuswahlEmpfaengerViewModel != null)
            {
                MELMAuswahlEmpfaengerViewModel.InitEmpfangerDaten();
            }
            if (MELMMonatsmeldungEMAAHVViewModel != null)
            {
                MELMMonatsmeldungEMAAHVViewModel.InitMonatsmeldungEMAAHV();
            }
            if (MELMMonatsmeldungEMAQSTViewModel != null)
            {
                MELMMonatsmeldungEMAQSTViewModel.InitMonatsmeldungEMAQST();
            }
            if (MELMXMLAufbereitenViewModel != null)
            {
                MELMXMLAufbereitenViewModel.InitDatenaufbereitungsDaten();
            }
            if (MELMUebermittlungsArtViewModel != null)
            {
                MELMUebermittlungsArtViewModel.InitUebertragungsArtDaten();
            }
            if (MELMElektronischeUebermittlungViewModel != null)
            {
                MELMElektronischeUebermittlungViewModel.InitUebermittlungDaten();
            }

            MELMMeldungsArtViewModel = null;
            MELMAuswahlEmpfaengerViewModel = null;
            MELMMonatsmeldungEMAAHVViewModel = null;
            MELMMonatsmeldungEMAQSTViewModel = null;
            MELMXMLAufbereitenViewModel = null;
            MELMElektronischeUebermittlungViewModel = null;
            ListeWizardSeiten = null;

            Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }
        #endregion

        #region Meldung fertigstellen

        /// <summary>
        /// Runs only when the transmission-type page is current and the XML page holds a stream;
        /// otherwise it returns false and nothing is sent. The return value is the veto for
        /// e.Cancel: false on success and when nothing is done, true when the transmitter reports
        /// failure. An exception is logged and leaves the value as it stood, so an exception after
        /// a successful transmission still returns false.
        /// </summary>
        private bool MeldungFertigstellen_ELMV4()
        {
            bool lCancel = false;
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (SelectedItem == MELMUebermittlungsArtViewModel && MELMXMLAufbereitenViewModel != null && MELMXMLAufbereitenViewModel.XMLStream != null)
                {
                    AOTransStrukELMEinstellungen lTransmitterParameter = AOUTools.GetTransmitterKonfiguration();
                    lTransmitterParameter.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV;
                    // Rewinds the stream so the transmitter reads the XML from its first byte,
                    // wherever earlier reads on the XML page left the position.
                    MELMXMLAufbereitenViewModel.XMLStream.Seek(0, SeekOrigin.Begin);
                    lTransmitterParameter.XMLStream = MELMXMLAufbereitenViewModel.XMLStream;

                    DateTime lJobStart = DateTime.Now;
                    // Cleared before the call, so any value found in these fields afterwards was
                    // written during this transmission and not left over from an earlier one.
                    AALGlobal.GLRequest = string.Empty;
                    AALGlobal.GLResponse = string.Empty;
                    AALGlobal.GLRequestXMLNurSign = string.Empty;
                    AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                    // The start and end times are taken right around the call and stored in the
                    // job detail row.
                    Brirelio.Transmitter._20130514.AOTransStrukELMDeclareSalary lDeclareSalary = ELM.V4.AOLOELM.DeclareSalary(lTransmitterParameter);
                    DateTime lJobEnde = DateTime.Now;

                    if (lDeclareSalary.DeclareSalaryOK)
                    {
                        lCancel = false;

                        // The header's year comes from AALGlobal.GLLOKalenderJahr, not
                        // StartKalenderjahr. Its date is the XML page's transmission start date,
                        // which may be null.
                        AMAMOLOTransmitterJobKopf lTransmitterJobKopf = new AMAMOLOTransmitterJobKopf();
                        lTransmitterJobKopf.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                        lTransmitterJobKopf.AMATKInterneBezeichnung = MELMXMLAufbereitenViewModel.InterneBezeichnung.Trim();
                        lTransmitterJobKopf.AMAMTKJobDatum = MELMXMLAufbereitenViewModel.UebertragungsStartDatum;
                        lTransmitterJobKopf.AMATKELMVersion = "4.0";

                        // A replacement stores the earlier job's ID as its substitution reference.
                        // Monthly types, original or replacement, become MonatsmeldungErsatz and
                        // keep the earlier period; yearly types become JahresmeldungErsatz with no
                        // period. So replacing a replacement gives the same type as replacing the
                        // original.
                        if (StartErsatzmeldung)
                        {
                            lTransmitterJobKopf.AMAMTKSubstitionJobID = StartTransmitterJobKopf.AMATKJobID;
                            if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung || StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz;
                                lTransmitterJobKopf.AMATKPeriodeID = StartTransmitterJobKopf.AMATKPeriodeID;
                            }
                            else if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung || StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz;
                                lTransmitterJobKopf.AMATKPeriodeID = null;
                            }
                        }
                        else
                        {
                            lTransmitterJobKopf.AMAMTKSubstitionJobID = null;
                            if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedMonatsmeldung)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung;
                                if (MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode != null)
                                {
                                    lTransmitterJobKopf.AMATKPeriodeID = MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                }
                            }
                            else if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedJahresmeldung)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung;
                                lTransmitterJobKopf.AMATKPeriodeID = null;
                            }
                        }

                        // The status fields start empty: the validation result and the finished
                        // flag are null, and the job key and declare ID are empty strings.
                        lTransmitterJobKopf.AMATKELMVerfahren = 2;
                        lTransmitterJobKopf.AMATKTestMeldung = MELMXMLAufbereitenViewModel.Testmeldung;
                        lTransmitterJobKopf.AMATKValPlauPruefungOK = null;
                        lTransmitterJobKopf.AMATKJobFinished = null;
                        lTransmitterJobKopf.AMAMTKJobKey = string.Empty;
                        lTransmitterJobKopf.AMAMTKDeclareID = string.Empty;

                        AMAMOLOTransmitterJobKopf lTransmitterJobKopfNeu = null;
                        // Both inserts share one explicitly opened context and are saved in two
                        // steps. The header is saved first, so the header returned by Insert can
                        // supply the year and job ID for the detail row. The detail row and the
                        // employee updates are saved together afterwards.
                        using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                            lTransmitterJobKopfNeu = AMADBLOTransmitterJobKopf.Insert(lContextMandantLohn, lTransmitterJobKopf);
                            lContextMandantLohn.SaveChanges();

                            Result = null;
                            if (lTransmitterJobKopfNeu != null)
                            {
                                // Result is set only from a header that the insert actually
                                // returned. If Insert returns null, Result stays null and no
                                // detail row or employee update follows.
                                Result = lTransmitterJobKopfNeu.DeepClone<AMAMOLOTransmitterJobKopf>();
                            }

                            if (lTransmitterJobKopfNeu != null)
                            {
                                AMAMOLOTransmitterJobDetail lTransmitterJobDetail = new AMAMOLOTransmitterJobDetail();
                                lTransmitterJobDetail.AMAKJJahr = lTransmitterJobKopfNeu.AMAKJJahr;
                                lTransmitterJobDetail.AMATKJobID = lTransmitterJobKopfNeu.AMATKJobID;
                                lTransmitterJobDetail.AMATDJobStart = lJobStart;
                                lTransmitterJobDetail.AMATDJobEnde = lJobEnde;
                                lTransmitterJobDetail.AMATDBrirelioFunktion = 3;
                                lTransmitterJobDetail.AMATDRequestID = string.Empty;
                                lTransmitterJobDetail.AMATDResponseID = string.Empty;
                                // The detail row stores the signed request, the response and the
                                // encrypted request from the global fields. AMATDRequest takes the
                                // signed-only text, not AALGlobal.GLRequest.
                                lTransmitterJobDetail.AMATDRequest = AALGlobal.GLRequestXMLNurSign;
                                lTransmitterJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                lTransmitterJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;
                                AMADBLOTransmitterJobDetail.Insert(lContextMandantLohn, lTransmitterJobDetail);

                                // Equivalent to !Testmeldung ||
                                // TestmeldungAHQSTMeldungenKennzeichnen. Example: a real report
                                // always marks the employees; a test report does so only when the
                                // XML page asked for it.
                                if (!MELMXMLAufbereitenViewModel.Testmeldung || (MELMXMLAufbereitenViewModel.Testmeldung && MELMXMLAufbereitenViewModel.TestmeldungAHQSTMeldungenKennzeichnen))
                                {
                                    ELMAHVMitarbeiterEinAustrittUpdate(lContextMandantLohn);
                                    ELMQSTMitarbeiterUpdate(lContextMandantLohn, lTransmitterJobKopfNeu);
                                }

                                // Saves the detail row and the employee updates in one call. If
                                // this throws, the header saved above remains and the outer
                                // handler logs the exception.
                                lContextMandantLohn.SaveChanges();
                            }
                        }

                        // With the save option, the encrypted request is written to Ziel and the
                        // signed-only request is written beside it. Example: a Ziel of
                        // out\meldung.xml gives out\meldung_ followed by DAT_unverschluesselt and
                        // .xml. The guard tests GLRequest, while the files are loaded from the
                        // other two global fields.
                        if (MELMUebermittlungsArtViewModel.IsCheckedEIVMitSpeicherung)
                        {
                            if (!string.IsNullOrEmpty(AALGlobal.GLRequest))
                            {
                                XmlDocument lXmlDoc = new XmlDocument();
                                lXmlDoc.PreserveWhitespace = true;
                                lXmlDoc.LoadXml(AALGlobal.GLRequestXMLVerschluesselt);
                                lXmlDoc.Save(MELMUebermittlungsArtViewModel.Ziel);

                                lXmlDoc.LoadXml(AALGlobal.GLRequestXMLNurSign);
                                string lDateiname = Path.GetFileNameWithoutExtension(MELMUebermittlungsArtViewModel.Ziel);
                                string lZielUnverschluesselt = Path.GetDirectoryName(MELMUebermittlungsArtViewModel.Ziel) + Path.DirectorySeparatorChar.ToString() + lDateiname + "_" + AOResource.DAT_unverschluesselt + Path.GetExtension(MELMUebermittlungsArtViewModel.Ziel);
                                lXmlDoc.Save(lZielUnverschluesselt);
                            }

                            AALGlobal.SetMouseCursorToNull();
                            // The confirmation appears only in this save mode; without it, a
                            // successful finish returns without any message.
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_EIV_Datei_wurde_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        // A failed transmission always vetoes, which keeps the wizard on the
                        // current page, and no database row is written.
                        lCancel = true;

                        // Only a title exactly equal to "Validation Exception" offers to save the
                        // unsent XML; any other failure shows the transmitter's message and title
                        // in an error box.
                        if (lDeclareSalary.Fehlertitel.Equals("Validation Exception"))
                        {
                            string lMeldung = lDeclareSalary.Fehlermeldung + Environment.NewLine + Environment.NewLine + AOResource.MSG_Box_Validierungsfehler_XML_File_speichern;
                            if (WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lMeldung, lDeclareSalary.Fehlertitel, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes && MELMXMLAufbereitenViewModel.XMLStream != null)
                            {
                                DateTime lDatum = DateTime.Now;
                                if (MELMXMLAufbereitenViewModel != null && MELMXMLAufbereitenViewModel.UebertragungsStartDatum.HasValue)
                                {
                                    lDatum = MELMXMLAufbereitenViewModel.UebertragungsStartDatum.Value;
                                }

                                // The suggested name joins DAT_ELM_EIV, the global year and the
                                // start date or the current time, formatted yyyyMMddHHmm: twelve
                                // digits for year, month, day, hour and minute in 24-hour form.
                                string lDateiname = AOResource.DAT_ELM_EIV + "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + lDatum.ToString("yyyyMMddHHmm");

                                DXSaveFileDialog lSaveFileDialog = new DXSaveFileDialog();
                                lSaveFileDialog.InitialDirectory = string.Empty;
                                lSaveFileDialog.Filter = "xml files (*.xml)|*.xml";
                                lSaveFileDialog.FilterIndex = 2;
                                lSaveFileDialog.RestoreDirectory = true;
                                lSaveFileDialog.FileName = lDateiname;

                                if (lSaveFileDialog.ShowDialog() == true && !string.IsNullOrEmpty(lSaveFileDialog.FileName))
                                {
                                    // Rewinds again, so the whole stream is saved regardless of
                                    // how far the transmitter read it. The saved file holds the
                                    // unsent XML, not the signed or encrypted request.
                                    MELMXMLAufbereitenViewModel.XMLStream.Seek(0, SeekOrigin.Begin);
                                    XmlDocument lXmlDoc = new XmlDocument() { PreserveWhitespace = true };
                                    lXmlDoc.Load(MELMXMLAufbereitenViewModel.XMLStream);
                                    lXmlDoc.Save(lSaveFileDialog.FileName);

                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                        }
                        else
                        {
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lDeclareSalary.Fehlermeldung, lDeclareSalary.Fehlertitel, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs on every exit, including when the guard at the top did nothing. The cursor
                // is reset and the wizard counts as finished, so OnClose keeps Result.
                AALGlobal.SetMouseCursorToNull();
                MLohnlaufWizardFertiggestellt = true;
            }
            return lCancel;
        }

        /// <summary>
        /// Same steps as MeldungFertigstellen_ELMV4. It differs only in the transmitter namespace,
        /// in the entry point ELM.V5_1.AOLOELMV5_1.DeclareSalary and in the version string written
        /// to the header. A change to one method usually belongs in both.
        /// </summary>
        private bool MeldungFertigstellen_ELMV5()
        {
            bool lCancel = false;
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (SelectedItem == MELMUebermittlungsArtViewModel && MELMXMLAufbereitenViewModel != null && MELMXMLAufbereitenViewModel.XMLStream != null)
                {
                    AOTransStrukELMEinstellungen lTransmitterParameter = AOUTools.GetTransmitterKonfiguration();
                    lTransmitterParameter.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV;
                    MELMXMLAufbereitenViewModel.XMLStream.Seek(0, SeekOrigin.Begin);
                    lTransmitterParameter.XMLStream = MELMXMLAufbereitenViewModel.XMLStream;

                    DateTime lJobStart = DateTime.Now;
                    AALGlobal.GLRequest = string.Empty;
                    AALGlobal.GLResponse = string.Empty;
                    AALGlobal.GLRequestXMLNurSign = string.Empty;
                    AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                    // Uses the result type from Brirelio.Transmitter._20200220; its members are
                    // read exactly as in the V4 path.
                    Brirelio.Transmitter._20200220.AOTransStrukELMDeclareSalary lDeclareSalary = ELM.V5_1.AOLOELMV5_1.DeclareSalary(lTransmitterParameter);
                    DateTime lJobEnde = DateTime.Now;

                    if (lDeclareSalary.DeclareSalaryOK)
                    {
                        lCancel = false;

                        AMAMOLOTransmitterJobKopf lTransmitterJobKopf = new AMAMOLOTransmitterJobKopf();
                        lTransmitterJobKopf.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                        lTransmitterJobKopf.AMATKInterneBezeichnung = MELMXMLAufbereitenViewModel.InterneBezeichnung.Trim();
                        lTransmitterJobKopf.AMAMTKJobDatum = MELMXMLAufbereitenViewModel.UebertragungsStartDatum;
                        // The header records "5.0" here, whereas the V4 path writes "4.0".
                        lTransmitterJobKopf.AMATKELMVersion = "5.0";

                        if (StartErsatzmeldung)
                        {
                            lTransmitterJobKopf.AMAMTKSubstitionJobID = StartTransmitterJobKopf.AMATKJobID;
                            if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung || StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz;
                                lTransmitterJobKopf.AMATKPeriodeID = StartTransmitterJobKopf.AMATKPeriodeID;
                            }
                            else if (StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung || StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz;
                                lTransmitterJobKopf.AMATKPeriodeID = null;
                            }
                        }
                        else
                        {
                            lTransmitterJobKopf.AMAMTKSubstitionJobID = null;
                            if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedMonatsmeldung)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung;
                                if (MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode != null)
                                {
                                    lTransmitterJobKopf.AMATKPeriodeID = MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                }
                            }
                            else if (MELMMeldungsArtViewModel != null && MELMMeldungsArtViewModel.IsCheckedJahresmeldung)
                            {
                                lTransmitterJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung;
                                lTransmitterJobKopf.AMATKPeriodeID = null;
                            }
                        }

                        lTransmitterJobKopf.AMATKELMVerfahren = 2;
                        lTransmitterJobKopf.AMATKTestMeldung = MELMXMLAufbereitenViewModel.Testmeldung;
                        lTransmitterJobKopf.AMATKValPlauPruefungOK = null;
                        lTransmitterJobKopf.AMATKJobFinished = null;
                        lTransmitterJobKopf.AMAMTKJobKey = string.Empty;
                        lTransmitterJobKopf.AMAMTKDeclareID = string.Empty;

                        AMAMOLOTransmitterJobKopf lTransmitterJobKopfNeu = null;
                        using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                            lTransmitterJobKopfNeu = AMADBLOTransmitterJobKopf.Insert(lContextMandantLohn, lTransmitterJobKopf);
                            lContextMandantLohn.SaveChanges();

                            Result = null;
                            if (lTransmitterJobKopfNeu != null)
                            {
                                Result = lTransmitterJobKopfNeu.DeepClone<AMAMOLOTransmitterJobKopf>();
                            }

                            if (lTransmitterJobKopfNeu != null)
                            {
                                AMAMOLOTransmitterJobDetail lTransmitterJobDetail = new AMAMOLOTransmitterJobDetail();
                                lTransmitterJobDetail.AMAKJJahr = lTransmitterJobKopfNeu.AMAKJJahr;
                                lTransmitterJobDetail.AMATKJobID = lTransmitterJobKopfNeu.AMATKJobID;
                                lTransmitterJobDetail.AMATDJobStart = lJobStart;
                                lTransmitterJobDetail.AMATDJobEnde = lJobEnde;
                                lTransmitterJobDetail.AMATDBrirelioFunktion = 3;
                                lTransmitterJobDetail.AMATDRequestID = string.Empty;
                                lTransmitterJobDetail.AMATDResponseID = string.Empty;
                                lTransmitterJobDetail.AMATDRequest = AALGlobal.GLRequestXMLNurSign;
                                lTransmitterJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                lTransmitterJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;
                                AMADBLOTransmitterJobDetail.Insert(lContextMandantLohn, lTransmitterJobDetail);

                                if (!MELMXMLAufbereitenViewModel.Testmeldung || (MELMXMLAufbereitenViewModel.Testmeldung && MELMXMLAufbereitenViewModel.TestmeldungAHQSTMeldungenKennzeichnen))
                                {
                                    ELMAHVMitarbeiterEinAustrittUpdate(lContextMandantLohn);
                                    ELMQSTMitarbeiterUpdate(lContextMandantLohn, lTransmitterJobKopfNeu);
                                }

                                lContextMandantLohn.SaveChanges();
                            }
                        }

                        if (MELMUebermittlungsArtViewModel.IsCheckedEIVMitSpeicherung)
                        {
                            if (!string.IsNullOrEmpty(AALGlobal.GLRequest))
                            {
                                XmlDocument lXmlDoc = new XmlDocument();
                                lXmlDoc.PreserveWhitespace = true;
                                lXmlDoc.LoadXml(AALGlobal.GLRequestXMLVerschluesselt);
                                lXmlDoc.Save(MELMUebermittlungsArtViewModel.Ziel);

                                lXmlDoc.LoadXml(AALGlobal.GLRequestXMLNurSign);
                                string lDateiname = Path.GetFileNameWithoutExtension(MELMUebermittlungsArtViewModel.Ziel);
                                string lZielUnverschluesselt = Path.GetDirectoryName(MELMUebermittlungsArtViewModel.Ziel) + Path.DirectorySeparatorChar.ToString() + lDateiname + "_" + AOResource.DAT_unverschluesselt + Path.GetExtension(MELMUebermittlungsArtViewModel.Ziel);
                                lXmlDoc.Save(lZielUnverschluesselt);
                            }

                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_EIV_Datei_wurde_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        lCancel = true;

                        if (lDeclareSalary.Fehlertitel.Equals("Validation Exception"))
                        {
                            string lMeldung = lDeclareSalary.Fehlermeldung + Environment.NewLine + Environment.NewLine + AOResource.MSG_Box_Validierungsfehler_XML_File_speichern;
                            if (WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lMeldung, lDeclareSalary.Fehlertitel, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes && MELMXMLAufbereitenViewModel.XMLStream != null)
                            {
                                DateTime lDatum = DateTime.Now;
                                if (MELMXMLAufbereitenViewModel != null && MELMXMLAufbereitenViewModel.UebertragungsStartDatum.HasValue)
                                {
                                    lDatum = MELMXMLAufbereitenViewModel.UebertragungsStartDatum.Value;
                                }

                                string lDateiname = AOResource.DAT_ELM_EIV + "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + lDatum.ToString("yyyyMMddHHmm");

                                DXSaveFileDialog lSaveFileDialog = new DXSaveFileDialog();
                                lSaveFileDialog.InitialDirectory = string.Empty;
                                lSaveFileDialog.Filter = "xml files (*.xml)|*.xml";
                                lSaveFileDialog.FilterIndex = 2;
                                lSaveFileDialog.RestoreDirectory = true;
                                lSaveFileDialog.FileName = lDateiname;

                                if (lSaveFileDialog.ShowDialog() == true && !string.IsNullOrEmpty(lSaveFileDialog.FileName))
                                {
                                    MELMXMLAufbereitenViewModel.XMLStream.Seek(0, SeekOrigin.Begin);
                                    XmlDocument lXmlDoc = new XmlDocument() { PreserveWhitespace = true };
                                    lXmlDoc.Load(MELMXMLAufbereitenViewModel.XMLStream);
                                    lXmlDoc.Save(lSaveFileDialog.FileName);

                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                        }
                        else
                        {
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lDeclareSalary.Fehlermeldung, lDeclareSalary.Fehlertitel, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                MLohnlaufWizardFertiggestellt = true;
            }
            return lCancel;
        }
        #endregion

        #region Mitarbeiter aktualisieren

        /// <summary>
        /// Stamps the AHV report date on selected entry and exit records. It does nothing unless a
        /// context is given, the report-type and AHV pages both exist, a monthly report was chosen
        /// and at least one AHV entry is selected. For a replacement report the report-type page is
        /// not created, so nothing changes. Nothing is saved here; the caller's SaveChanges commits
        /// the changes.
        /// </summary>
        public void ELMAHVMitarbeiterEinAustrittUpdate(AOMandantLohnContextCore pContextMandantLohn)
        {
            bool lAbbruch = false;
            try
            {
                if (pContextMandantLohn == null)
                {
                    lAbbruch = true;
                }

                if (lAbbruch == false)
                {
                    if (MELMMeldungsArtViewModel == null || MELMMonatsmeldungEMAAHVViewModel == null)
                    {
                        lAbbruch = true;
                    }
                }

                if (lAbbruch == false && MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == false)
                {
                    lAbbruch = true;
                }

                if (lAbbruch == false)
                {
                    // A null or empty list, or a list with no selected entry, ends the method
                    // without changes.
                    if (MELMMonatsmeldungEMAAHVViewModel.ListELMAHV != null && MELMMonatsmeldungEMAAHVViewModel.ListELMAHV.Count > 0)
                    {
                        if (MELMMonatsmeldungEMAAHVViewModel.ListELMAHV.Where(w => w.Selektiert).Count() == 0)
                        {
                            lAbbruch = true;
                        }
                    }
                    else
                    {
                        lAbbruch = true;
                    }
                }

                if (lAbbruch == false)
                {
                    // The report date is the XML page's transmission start date if it is set,
                    // otherwise the current time.
                    DateTime lGemeldetAm = DateTime.Now;
                    if (MELMXMLAufbereitenViewModel != null && MELMXMLAufbereitenViewModel.UebertragungsStartDatum.HasValue)
                    {
                        lGemeldetAm = MELMXMLAufbereitenViewModel.UebertragungsStartDatum.Value;
                    }

                    foreach (AALStrukTransELMAHV lItem in MELMMonatsmeldungEMAAHVViewModel.ListELMAHV)
                    {
                        if (lItem.Selektiert)
                        {
                            // An entry item gets the entry date and an exit item gets the exit
                            // date; a selected item of any other type is still passed to Update
                            // unchanged.
                            if (lItem.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt)
                            {
                                lItem.MitarbeiterEinAustritt.AMAAEEintrittAHVGemeldetAm = lGemeldetAm;
                            }
                            else if (lItem.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt)
                            {
                                lItem.MitarbeiterEinAustritt.AMAAEAustrittAHVGemeldetAm = lGemeldetAm;
                            }
                            AMADBLOMitarbeiterEinAustritt.Update(pContextMandantLohn, lItem.MitarbeiterEinAustritt, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Updates already applied to the context
                // before the failure are not rolled back here and can still be saved by the
                // caller.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Copies the QST reporting flags chosen on the QST page onto freshly loaded QST records
        /// and stamps them with the job's year and ID. The guards mirror the AHV method, plus a
        /// check for a null ListELMQST. Unlike there, every item with a MitarbeiterQST is
        /// processed, with no selection filter; an empty list processes nothing. Saving is left to
        /// the caller.
        /// </summary>
        public void ELMQSTMitarbeiterUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterKopf)
        {
            bool lAbbruch = false;
            try
            {
                if (pContextMandantLohn == null || pTransmitterKopf == null)
                {
                    lAbbruch = true;
                }

                if (lAbbruch == false)
                {
                    if (MELMMeldungsArtViewModel == null || MELMMonatsmeldungEMAQSTViewModel == null)
                    {
                        lAbbruch = true;
                    }
                }

                if (lAbbruch == false && MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == false)
                {
                    lAbbruch = true;
                }

                if (lAbbruch == false && MELMMonatsmeldungEMAQSTViewModel.ListELMQST == null)
                {
                    lAbbruch = true;
                }

                if (lAbbruch == false && MELMMonatsmeldungEMAQSTViewModel.ListELMQST.Count > 0)
                {
                    foreach (AALStrukTransELMQST lItem in MELMMonatsmeldungEMAQSTViewModel.ListELMQST)
                    {
                        if (lItem.MitarbeiterQST != null)
                        {
                            // Loads the stored record through SelectOne, so only the fields listed
                            // below change; an item whose record is not found is skipped.
                            AMAMOLOMitarbeiterQST lMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, lItem.MitarbeiterQST);
                            if (lMitarbeiterQST != null)
                            {
                                // When the entry reason is to be reported, the reason itself is
                                // copied along with the flag and the valid-from date. Otherwise
                                // only the flag and the date are copied and the stored reason
                                // stays. The exit block below follows the same rule.
                                if (lItem.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                                {
                                    lMitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden = lItem.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden;
                                    lMitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb;
                                    lMitarbeiterQST.AMAMQSTEintrittsGrund = lItem.MitarbeiterQST.AMAMQSTEintrittsGrund;
                                }
                                else
                                {
                                    lMitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden = lItem.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden;
                                    lMitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb;
                                }

                                if (lItem.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                                {
                                    lMitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden = lItem.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden;
                                    lMitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb;
                                    lMitarbeiterQST.AMAMQSTAustrittsGrund = lItem.MitarbeiterQST.AMAMQSTAustrittsGrund;
                                }
                                else
                                {
                                    lMitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden = lItem.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden;
                                    lMitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb;
                                }

                                // The mutation flags and their valid-from dates are copied
                                // unconditionally, so a false flag on the page clears a flag that
                                // was set in the stored record.
                                lMitarbeiterQST.AMAMQSTEMAMutZivilstandMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb;
                                lMitarbeiterQST.AMAMQSTEMAMutAndereMelden = lItem.MitarbeiterQST.AMAMQSTEMAMutAndereMelden;
                                lMitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb = lItem.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb;
                                // Stamping the job's year and ID ties every processed record to
                                // this transmission, including records whose flags are all false.
                                lMitarbeiterQST.AMAMQSTMonatsmeldungJahr = pTransmitterKopf.AMAKJJahr;
                                lMitarbeiterQST.AMAMQSTMonatsmeldungJobID = pTransmitterKopf.AMATKJobID;

                                AMADBLOMitarbeiterQST.Update(pContextMandantLohn, lMitarbeiterQST, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the AHV method, the error is logged and swallowed. Changes made to the
                // context before the failure stay pending and can be committed by the caller's
                // SaveChanges.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion
    }
}
