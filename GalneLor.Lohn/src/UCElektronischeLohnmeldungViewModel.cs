/*
 * Backs the view that lists ELM jobs: it exposes the job header list, the selected job header and
 * institution, display flags and the relay commands the view binds to. The constructor connects
 * each command to an Execute method and, where one is given, a CanExecute predicate. Most
 * predicates read AktuellerJobKopf and its TransmitterJobKopf, and the repeated result query also
 * reads AktuelleInstitution, so the setters of those two properties call NotifyCanExecuteChanged
 * to make the view re-query them. Commands that take a parameter act on the row the view passes in
 * rather than on the selection. Both wizard commands set MErsatzmeldung right before calling
 * StartMeldungWizard, which tells it whether the run is a replacement or a new report.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Global;
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        #region "Declaration"
        /// <summary>
        /// Passed to StartMeldungWizard. Both wizard commands overwrite it immediately before that
        /// call, so neither wizard start uses the initial true.
        /// </summary>
        private bool MErsatzmeldung = true;  // True: Ersatzmeldung, False: Neue Meldung
        private string MAktResponseJobkey = "";
        private bool MJahreslohnmeldungenNeuLesen = true;
        #endregion
        public UCElektronischeLohnmeldungViewModel()
        {
            // A command created without a CanExecute delegate, such as this one or AbbruchCommand,
            // is always enabled.
            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            // These predicates are evaluated again only when NotifyCanExecuteChanged is raised.
            // The AktuellerJobKopf and AktuelleInstitution setters raise it for the commands that
            // depend on the selection.
            ELMContextErneuteResultabfrageCommand = new RelayCommand(ELMContextErneuteResultabfrageExecute, ELMContextErneuteResultabfrageCanExecute);
            ELMJobErsatzmeldungWizardCommand = new RelayCommand(ELMJobErsatzmeldungWizardExecute, ELMJobErsatzmeldungWizardCanExecute);
            ELMJobNeusterLogeintragCommand = new RelayCommand(ELMJobNeusterLogeintragWizardExecute);
            ELMJobExportVerschluesseltCommand = new RelayCommand(ELMJobExportVerschluesseltExecute, ELMJobExportVerschluesseltCanExecute);
            ELMJobExportUnverschluesseltCommand = new RelayCommand(ELMJobExportUnverschluesseltExecute, ELMJobExportUnverschluesseltCanExecute);
            // Every report-view command except the QST report shares the single predicate
            // ELMJobViewgenCanExecute, so any change to that predicate affects all of them at
            // once.
            ELMJobViewgenAHVLohnbescheinigungCommand = new RelayCommand(ELMJobViewgenAHVLohnbescheinigungExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenAHVFreiePersonenCommand = new RelayCommand(ELMJobViewgenAHVFreiePersonenExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenFAKDetailAbrechnungCommand = new RelayCommand(ELMJobViewgenFAKDetailAbrechnungExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenKTGAbrechnungCommand = new RelayCommand(ELMJobViewgenKTGAbrechnungExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenUVGAbrechnungCommand = new RelayCommand(ELMJobViewgenUVGAbrechnungExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenUVGZAbrechnungCommand = new RelayCommand(ELMJobViewgenUVGZAbrechnungExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenLohnausweisCommand = new RelayCommand(ELMJobViewgenLohnausweisExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenBfsReportCommand = new RelayCommand(ELMJobViewgenBfsReportExecute, ELMJobViewgenCanExecute);
            ELMJobViewgenQSTReportCommand = new RelayCommand(ELMJobViewgenQSTReportExecute, ELMJobViewgenQSTReportCanExecute);
            ELMJobNeuWizardCommand = new RelayCommand(ELMJobNeuWizardExecute, ELMJobNeuWizardCanExecute);
            ELMJobAktualisierenWizardCommand = new RelayCommand(ELMJobAktualisierenExecute, ELMJobAktualisierenCanExecute);
            // The generic commands receive a job header row as their command parameter. They act
            // on whatever row the view passes, which need not be AktuellerJobKopf.
            JahreslohnmeldungGetStatusCommand = new RelayCommand<AOTransStrukELMJobKopf>(JahreslohnmeldungGetStatusExecute);
            LohnmeldungStatusAnzeigenCommand = new RelayCommand<AOTransStrukELMJobKopf>(LohnmeldungStatusAnzeigenExecute);
            JahreslohnmeldungMeldungenFehlerCommand = new RelayCommand<AOTransStrukELMJobKopf>(JahreslohnmeldungMeldungenFehlerExecute);
            JahreslohnmeldungMeldungenWarnungCommand = new RelayCommand<AOTransStrukELMJobKopf>(JahreslohnmeldungMeldungenWarnungExecute);
            JahreslohnmeldungMeldungenInfoCommand = new RelayCommand<AOTransStrukELMJobKopf>(JahreslohnmeldungMeldungenInfoExecute);
            // The institution commands likewise receive the institution row from the view as their
            // parameter, independent of AktuelleInstitution.
            JahreslohnmeldungInstitutionMeldungenFehlerCommand = new RelayCommand<AOTransStrukELMJobInstitution>(JahreslohnmeldungInstitutionMeldungenFehlerExecute);
            JahreslohnmeldungInstitutionMeldungenWarnungCommand = new RelayCommand<AOTransStrukELMJobInstitution>(JahreslohnmeldungInstitutionMeldungenWarnungExecute);
            JahreslohnmeldungInstitutionMeldungenInfoCommand = new RelayCommand<AOTransStrukELMJobInstitution>(JahreslohnmeldungInstitutionMeldungenInfoExecute);
            JahreslohnmeldungFreigebenCommand = new RelayCommand<AOTransStrukELMJobInstitution>(JahreslohnmeldungFreigebenExecute);
            JahreslohnmeldungGetResultCommand = new RelayCommand<AOTransStrukELMJobInstitution>(JahreslohnmeldungGetResultExecute);
            GetResultVerzichtCommand = new RelayCommand<AOTransStrukELMJobInstitution>(GetResultVerzichtExecute);
            LohnmeldungResultatAnzeigenCommand = new RelayCommand<AOTransStrukELMJobInstitution>(LohnmeldungResultatAnzeigenExecute);
            LohnmeldungDruckAuswertungCommand = new RelayCommand<AOTransStrukELMJobInstitution>(LohnmeldungDruckAuswertungExecute);
            LohnmeldungDruckResultatCommand = new RelayCommand<AOTransStrukELMJobInstitution>(LohnmeldungDruckQSTResultExecute);
            LohnmeldungWeiterverarbeitungCommand = new RelayCommand<AOTransStrukELMJobInstitution>(LohnmeldungWeiterverarbeitungExecute);


        }        

        /// <summary>
        /// Command objects exposed for binding; the setters are private, so only this class can
        /// assign or replace them.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand ELMContextErneuteResultabfrageCommand { get; private set; }
        public RelayCommand ELMJobErsatzmeldungWizardCommand { get; private set; }
        public RelayCommand ELMJobNeusterLogeintragCommand { get; private set; }
        public RelayCommand ELMJobExportVerschluesseltCommand { get; private set; }
        public RelayCommand ELMJobExportUnverschluesseltCommand { get; private set; }
        public RelayCommand ELMJobViewgenAHVLohnbescheinigungCommand { get; private set; }
        public RelayCommand ELMJobViewgenAHVFreiePersonenCommand { get; private set; }
        public RelayCommand ELMJobViewgenFAKDetailAbrechnungCommand { get; private set; }
        public RelayCommand ELMJobViewgenKTGAbrechnungCommand { get; private set; }
        public RelayCommand ELMJobViewgenUVGAbrechnungCommand { get; private set; }
        public RelayCommand ELMJobViewgenUVGZAbrechnungCommand { get; private set; }
        public RelayCommand ELMJobViewgenLohnausweisCommand { get; private set; }
        public RelayCommand ELMJobViewgenBfsReportCommand { get; private set; }
        public RelayCommand ELMJobViewgenQSTReportCommand { get; private set; }
        public RelayCommand ELMJobNeuWizardCommand { get; private set; }
        public RelayCommand ELMJobAktualisierenWizardCommand { get; private set; }
        public RelayCommand<MouseButtonEventArgs> ELMGridMouseRightButtonDownCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobKopf> JahreslohnmeldungGetStatusCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobKopf> LohnmeldungStatusAnzeigenCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobKopf> JahreslohnmeldungMeldungenFehlerCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobKopf> JahreslohnmeldungMeldungenWarnungCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobKopf> JahreslohnmeldungMeldungenInfoCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobInstitution> JahreslohnmeldungInstitutionMeldungenFehlerCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> JahreslohnmeldungInstitutionMeldungenWarnungCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> JahreslohnmeldungInstitutionMeldungenInfoCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobInstitution> JahreslohnmeldungFreigebenCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> JahreslohnmeldungGetResultCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> GetResultVerzichtCommand { get; private set; }

        public RelayCommand<AOTransStrukELMJobInstitution> LohnmeldungResultatAnzeigenCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> LohnmeldungDruckAuswertungCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> LohnmeldungDruckResultatCommand { get; private set; }
        public RelayCommand<AOTransStrukELMJobInstitution> LohnmeldungWeiterverarbeitungCommand { get; private set; }


        #region "Public"
        #region "PropertyAktuellesKalenderjahrVorhanden"
        /// <summary>
        /// Each property here follows one pattern: a name constant passed to OnPropertyChanged, a
        /// backing field, and a setter that returns early on an equal value, so no notification is
        /// raised when nothing changed.
        /// </summary>
        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";

        private bool _aktuellesKalenderjahrVorhanden = true;

        public bool AktuellesKalenderjahrVorhanden
        {
            get
            {
                return _aktuellesKalenderjahrVorhanden;
            }

            set
            {
                if (_aktuellesKalenderjahrVorhanden == value)
                {
                    return;
                }

                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
            }
        }
        #endregion
        #region "PropertyNurAnzeigen"
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen = false;

        /// <summary>
        /// When true, the new-job, replacement-report and repeated-result-query predicates return
        /// false; the encrypted export check ignores it. Commands pick up a changed value the next
        /// time their CanExecute is queried.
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
        #endregion

        #region "PropertyNurAnzeigenInvers"
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers= false;
        /// <summary>
        /// Kept in its own field; its setter does not touch NurAnzeigen, so each of the two values
        /// has to be set separately.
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
        #endregion

        #region "PropertyText"
        /// <summary>
        /// The <see cref="Text" /> property's name.
        /// </summary>
        public const string TextPropertyName = "Text";

        private string _text = string.Empty;

        /// <summary>
        /// Gets the Text property. This property can be used
        /// in a view binding with samples and/or Blend.
        /// </summary>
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
        #region "PropertyButtonTextAendernAnzeigen"
        /// <summary>
        /// The <see cref="ButtonTextAendernAnzeigen" /> property's name.
        /// </summary>
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";

        private string _ButtonTextAendernAnzeigen = string.Empty;

        /// <summary>
        /// Gets the ButtonTextAendernAnzeigen property. This property can be used
        /// in a view binding with samples and/or Blend.
        /// </summary>
        public string ButtonTextAendernAnzeigen
        {
            get
            {
                return _ButtonTextAendernAnzeigen;
            }

            set
            {
                if (_ButtonTextAendernAnzeigen == value)
                {
                    return;
                }

                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }
        #endregion
        #region "PropertyButtonTextAendernAnzeigenShortcut"
        /// <summary>
        /// The <see cref="ButtonTextAendernAnzeigenShortcut" /> property's name.
        /// </summary>
        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";

        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        /// <summary>
        /// Gets the ButtonTextAendernAnzeigenShortcut property. This property can be used
        /// in a view binding with samples and/or Blend.
        /// </summary>
        public string ButtonTextAendernAnzeigenShortcut
        {
            get
            {
                return _buttonTextAendernAnzeigenShortcut;
            }

            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value)
                {
                    return;
                }

                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }
        #endregion

        #region "PropertyFontFamily"
        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Read once from the global user configuration when the view model is constructed. Later
        /// changes to that configuration reach the view only through this setter.
        /// </summary>
        private string _fontFamily = GalneLor.Global.AALGlobal.GLBenutzerKonfigurationen.FontFamily;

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
        #region "PropertyAktuellerJobKopf"
        public const string AktuellerJobKopfPropertyName = "AktuellerJobKopf";

        private AOTransStrukELMJobKopf _aktuellerJobKopf;

        /// <summary>
        /// Changing the selected job header makes each command listed below re-query its
        /// CanExecute. Buttons and menu entries then follow the new job's VorgangsTyp, ELM
        /// procedure and institution states, including the ersatzmeldung tooltip set by that
        /// predicate.
        /// </summary>
        public AOTransStrukELMJobKopf AktuellerJobKopf
        {
            get
            {
                return _aktuellerJobKopf;
            }

            set
            {
                if (_aktuellerJobKopf == value)
                {
                    return;
                }

                _aktuellerJobKopf = value;
                OnPropertyChanged(AktuellerJobKopfPropertyName);

                ELMContextErneuteResultabfrageCommand.NotifyCanExecuteChanged();
                ELMJobErsatzmeldungWizardCommand.NotifyCanExecuteChanged();
                ELMJobExportVerschluesseltCommand.NotifyCanExecuteChanged();
                ELMJobExportUnverschluesseltCommand.NotifyCanExecuteChanged();
                ELMJobViewgenAHVLohnbescheinigungCommand.NotifyCanExecuteChanged();
                ELMJobViewgenAHVFreiePersonenCommand.NotifyCanExecuteChanged();
                ELMJobViewgenFAKDetailAbrechnungCommand.NotifyCanExecuteChanged();
                ELMJobViewgenKTGAbrechnungCommand.NotifyCanExecuteChanged();
                ELMJobViewgenUVGAbrechnungCommand.NotifyCanExecuteChanged();
                ELMJobViewgenUVGZAbrechnungCommand.NotifyCanExecuteChanged();
                ELMJobViewgenLohnausweisCommand.NotifyCanExecuteChanged();
                ELMJobViewgenBfsReportCommand.NotifyCanExecuteChanged();
                ELMJobViewgenQSTReportCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion
        #region "PropertyAktuelleInstitution"
        public const string AktuelleInstitutionPropertyName = "AktuelleInstitution";

        private AOTransStrukELMJobInstitution _aktuelleInstitution;

        /// <summary>
        /// Of the commands shown, only the repeated result query depends on the selected
        /// institution, so it is the one notified here.
        /// </summary>
        public AOTransStrukELMJobInstitution AktuelleInstitution
        {
            get
            {
                return _aktuelleInstitution;
            }

            set
            {
                if (_aktuelleInstitution == value)
                {
                    return;
                }

                _aktuelleInstitution = value;
                OnPropertyChanged(AktuelleInstitutionPropertyName);

                ELMContextErneuteResultabfrageCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion

        /// <summary>
        /// The constant's identifier is spelled differently from the property, but its value equals
        /// the property name ListJahreslohnmeldung, which is the name bindings listen for.
        /// </summary>
        public const string ListJahrelohnsmeldungPropertyName = "ListJahreslohnmeldung";

        private ObservableCollection<AOTransStrukELMJobKopf> _listJahreslohnmeldung = new ObservableCollection<AOTransStrukELMJobKopf>();


        /// <summary>
        /// Replacing the whole collection raises PropertyChanged here. Adding or removing items
        /// inside it is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<AOTransStrukELMJobKopf> ListJahreslohnmeldung
        {
            get
            {
                return _listJahreslohnmeldung;
            }

            set
            {
                if (_listJahreslohnmeldung == value)
                {
                    return;
                }

                _listJahreslohnmeldung = value;
                OnPropertyChanged(ListJahrelohnsmeldungPropertyName);
            }
        }
        #region "PropertyTooltipTextMenuErsatzmeldung"
        public const string TooltipTextMenuErsatzmeldungPropertyName = "TooltipTextMenuErsatzmeldung";

        private string _tooltipTextMenuErsatzmeldung;
        /// <summary>
        /// Set as a side effect of ELMJobErsatzmeldungWizardCanExecute to give a reason why the
        /// replacement-report entry is disabled. It stays null when no reason text applies.
        /// </summary>
        public string TooltipTextMenuErsatzmeldung
        {
            get
            {
                return _tooltipTextMenuErsatzmeldung;
            }

            set
            {
                if (_tooltipTextMenuErsatzmeldung == value)
                {
                    return;
                }

                _tooltipTextMenuErsatzmeldung = value;
                OnPropertyChanged(TooltipTextMenuErsatzmeldungPropertyName);
            }
        }
        #endregion
        #endregion

        #region "Private Methoden"

        /// <summary>
        /// Delegates straight to CloseFenster without checking any state first.
        /// </summary>
        private void AbbruchExecute()
        {

            CloseFenster();
        }
        /// <summary>
        /// Enabled whenever the view is not in display-only mode. It does not depend on the
        /// selection, so the selection setters do not notify it.
        /// </summary>
        public bool ELMJobNeuWizardCanExecute()
        {
            if (NurAnzeigen) { return false; }
            return true;
        }
        private void ELMJobNeuWizardExecute()
        {
            // The wizard starts only when CheckELMZertifikate returns false. A true result skips
            // the whole block without any log entry.
            if (!AOUTools.CheckELMZertifikate())
            {
                // The wait cursor is reset in finally, so when StartMeldungWizard throws, the base
                // exception is logged and the cursor still returns to normal.
                AALGlobal.SetMouseCursorToWait();
                try
                {
                    // Marks this run as a new report rather than a replacement before the wizard
                    // opens.
                    MErsatzmeldung = false;
                    StartMeldungWizard(MErsatzmeldung);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }

        }
        /// <summary>
        /// Always enabled; executing it rereads all reports through AlleMeldungenLesen.
        /// </summary>
        public bool ELMJobAktualisierenCanExecute()
        {
            return true;
        }
        private void ELMJobAktualisierenExecute()
        {
            AlleMeldungenLesen();
        }
        /// <summary>
        /// Returns true for VorgangsTyp 200, 210, 300 or 310 in two cases: when AMATKELMVerfahren
        /// is not 1, or when it is 1 and at least one institution whose VersicherungsArt is not 7
        /// still has GetResultVerarbeitungsStatus 10. Example: type 210, procedure 1, institutions
        /// (Art 7, status 10) and (Art 1, status 20) gives false. The first is skipped for its Art
        /// and the second is past status 10. Unlike the wizard predicate, it accepts 300 and 310
        /// and sets no tooltip.
        /// </summary>
        public bool ELMJobErsatzmeldungCanExecute()
        {
            if (NurAnzeigen) { return false; }

            // The null checks go through the property and later reads go through the backing
            // field; both refer to the same object.
            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                // Any other VorgangsTyp falls through to the final false.
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 200 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 210 ||
                    _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 300 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 310)
                {
                    if (_aktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)  // elektronisches Checkverfahren
                    {
                        if (_aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution != null && _aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution.Count > 0)
                        {
                            foreach (AMAMOLOTransmitterJobInstitution j in _aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution)
                            {
                                if (j.AMATIVersicherungsArt != 7)   // ELM-Job nur nicht für QST-Institutionen
                                {
                                    if (j.AMATIGetResultVerarbeitungsStatus == 10)  // nicht freigegeben, Job kann für eine der Institutionen storniert werden
                                    {
                                        return true;
                                    }
                                }
                            }
                            // Also reached when every institution has VersicherungsArt 7, since
                            // all of them are skipped.
                            return false;  // Job mit allen Institutionen bereits freigegeben
                        }
                        return false;        // Job ohne Institutionen
                    }
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Enabled only outside display-only mode, with a job and an institution selected whose
        /// transmitter institution still has status 999. Any exception while reading these is
        /// logged and treated as disabled, so the predicate never throws into the view.
        /// </summary>
        public bool ELMContextErneuteResultabfrageCanExecute()
        {
            try
            {
                if (NurAnzeigen) { return false; }
                if (AktuellerJobKopf != null)
                {
                    if (AktuelleInstitution != null)
                    {
                        if (AktuelleInstitution.TransmitterJobInstitution != null)
                        {
                            if (AktuelleInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 999)  // noch keine GetResult
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error,e.GetBaseException().ToString(),true, "");
                return false;
            }
        }
        /// <summary>
        /// Repeats the predicate's checks except NurAnzeigen, so the display-only flag is enforced
        /// only through CanExecute. It then hands the selected institution to
        /// JahreslohnmeldungGetResultExecute, the same handler the per-row command uses.
        /// </summary>
        private void ELMContextErneuteResultabfrageExecute()
        {
            try
            {
                if (AktuellerJobKopf != null)
                {
                    if (AktuelleInstitution != null)
                    {
                        if (AktuelleInstitution.TransmitterJobInstitution != null)
                        {
                            if (AktuelleInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 999)  // noch keine GetResult
                            {
                                JahreslohnmeldungGetResultExecute(AktuelleInstitution);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
            }

        }
        /// <summary>
        /// Clears the tooltip on every evaluation, so a reason left over from a previously selected
        /// job disappears. Types 300 and 310 are refused with the
        /// TXT_ELMMonatsmeldung_keine_Ersatzmeldung_moeglich text. Types 200 and 210 with procedure
        /// 1 need at least one institution at status 10, of any VersicherungsArt; otherwise the
        /// TXT_ELMJahreslohnmeldung_keine_Ersatzmeldung_moeglich text is set. Example: type 200,
        /// procedure 1, all institutions at status 20 gives false with that text; type 200 with
        /// procedure 2 gives true.
        /// </summary>
        public bool ELMJobErsatzmeldungWizardCanExecute()
        {
            TooltipTextMenuErsatzmeldung = null;
            if (NurAnzeigen) { return false; }

            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 300 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 310)
                {
                    // Setting the tooltip through the property raises PropertyChanged, so the view
                    // shows the reason while it is asking whether the entry is enabled.
                    TooltipTextMenuErsatzmeldung = Resources.Resources.AOResource.TXT_ELMMonatsmeldung_keine_Ersatzmeldung_moeglich;
                    return false;
                }
                else if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 200 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 210)
                {
                    if (_aktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)  // elektronisches Checkverfahren
                    {
                        if (_aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution != null && _aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution.Count > 0)
                        {
                            foreach (AMAMOLOTransmitterJobInstitution j in _aktuellerJobKopf.TransmitterJobKopf.ListJobInstitution)
                            {
                                if (j.AMATIGetResultVerarbeitungsStatus == 10)  // nicht freigegeben, Job kann für eine der Institutionen storniert werden
                                {
                                    return true;
                                }
                            }
                            TooltipTextMenuErsatzmeldung = Resources.Resources.AOResource.TXT_ELMJahreslohnmeldung_keine_Ersatzmeldung_moeglich;
                            return false;   // Job mit allen Institutionen bereits freigegeben
                        }
                        // A null or empty institution list disables the entry but leaves the
                        // tooltip null.
                        return false;        // Job ohne Institutionen
                    }
                    // Types 200 and 210 with any procedure other than 1 are allowed without
                    // checking institutions.
                    return true;  
                }
            }
            // Reached for display-only mode's opposite cases too: no job, a job without
            // TransmitterJobKopf, or any type other than 200, 210, 300 or 310, each with a null
            // tooltip.
            return false;
        }
        private void ELMJobErsatzmeldungWizardExecute()
        {
            if (!AOUTools.CheckELMZertifikate())
            {
                AALGlobal.SetMouseCursorToWait();
                try
                {
                    // Marks this run as a replacement report before the wizard opens.
                    MErsatzmeldung = true;
                    StartMeldungWizard(MErsatzmeldung);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }

        }
        /// <summary>
        /// Enabled for types 200, 210, 300 and 310 regardless of NurAnzeigen or institution states.
        /// It shares only the type test with ELMJobErsatzmeldungCanExecute and none of its
        /// institution checks.
        /// </summary>
        public bool ELMJobExportVerschluesseltCanExecute()
        {
            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 200 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 210 ||
                    _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 300 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 310)
                {
                    return true;
                }
            }
            return false;
        }


        #endregion
    }
}
