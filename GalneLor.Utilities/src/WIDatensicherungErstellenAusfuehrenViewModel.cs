/*
 * A WPF dialog view model that runs either a backup creation or a backup restore on a
 * BackgroundWorker while showing an overall progress bar and a per-Mandant progress bar. The
 * caller sets StartDatensicherungErstellenAngaben or StartDatensicherungZurueckHolenAngaben before
 * LoadedCommand runs. OnLoaded then creates a worker for each input that is non-null. Each DoWork
 * handler sizes the bar maxima and calls AOUDatensicherung, passing its worker so that progress
 * reports come back through the ProgressChanged handler, which routes them by their UserState
 * text. The outcome is kept in a field, copied into Result on completion, and a close message is
 * sent through the messenger. AOCleanup resets the progress values, drops the workers and
 * unregisters the view model from the messenger.
 */
using System;
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System.Windows;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using AutoUpdaterDotNET;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities;

public partial class WIDatensicherungErstellenAusfuehrenViewModel : ObservableRecipient, IAOCleanup
{
    #region properties

    /// <summary>
    /// Worker for creating a backup. OnLoaded creates it only when
    /// StartDatensicherungErstellenAngaben is non-null. It is handed to DatensicherungXMLErstellen,
    /// which reports progress through it. AOCleanup sets it back to null.
    /// </summary>
    BackgroundWorker MWorkerSicherungErstellen;
    /// <summary>
    /// Worker for restoring a backup. OnLoaded creates it only when
    /// StartDatensicherungZurueckHolenAngaben is non-null. It is handed to
    /// DatasicherungAusXMLEinlesen for progress reports and is set back to null by AOCleanup.
    /// </summary>
    BackgroundWorker MWorkerSicherungZurueckHolen;
    /// <summary>
    /// The <see cref="StartOwnerWindow" /> property's name.
    /// </summary>
    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

    /// <summary>
    /// The <see cref="StartDatensicherungErstellenAngaben" /> property's name.
    /// </summary>
    public const string StartDatensicherungErstellenAngabenPropertyName = "StartDatensicherungErstellenAngaben";

    /// <summary>
    /// The <see cref="StartDatensicherungZurueckHolenAngaben" /> property's name.
    /// </summary>
    public const string StartDatensicherungZurueckHolenAngabenPropertyName = "StartDatensicherungZurueckHolenAngaben";

    /// <summary>
    /// The <see cref="DialogResult" /> property's name.
    /// </summary>
    public const string DialogResultPropertyName = "DialogResult";

    /// <summary>
    /// The <see cref="Result" /> property's name.
    /// </summary>
    public const string ResultPropertyName = "Result";

    /// <summary>
    /// The <see cref="FontFamily" /> property's name.
    /// </summary>
    public const string FontFamilyPropertyName = "FontFamily";

    /// <summary>
    /// The <see cref="ZoomValue" /> property's name.
    /// </summary>
    public const string ZoomValuePropertyName = "ZoomValue";

    /// <summary>
    /// The <see cref="Opacity" /> property's name.
    /// </summary>
    public const string OpacityPropertyName = "Opacity";

    /// <summary>
    /// The <see cref="EnterKeyTraversal" /> property's name.
    /// </summary>
    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

    /// <summary>
    /// The <see cref="AnzahlTotalTabellenEinlesen" /> property's name.
    /// </summary>
    public const string AnzahlTotalTabellenEinlesenPropertyName = "AnzahlTotalTabellenEinlesen";

    /// <summary>
    /// The <see cref="AnzahlProgressbarDatenbankUpdate" /> property's name.
    /// </summary>
    public const string AnzahlProgressbarDatenbankUpdatePropertyName = "AnzahlProgressbarDatenbankUpdate";

    /// <summary>
    /// The <see cref="AnzahlProgressbarDatenLoeschen" /> property's name.
    /// </summary>
    public const string AnzahlProgressbarDatenLoeschenPropertyName = "AnzahlProgressbarDatenLoeschen";

    /// <summary>
    /// The <see cref="AnzahlProgressbarDatenSpeichern" /> property's name.
    /// </summary>
    public const string AnzahlProgressbarDatenSpeichernPropertyName = "AnzahlProgressbarDatenSpeichern";

    /// <summary>
    /// The <see cref="VisibilityProgressBarMandant" /> property's name.
    /// </summary>
    public const string VisibilityProgressBarMandantPropertyName = "VisibilityProgressBarMandant";

    /// <summary>
    /// The <see cref="ProgressbarMandantValue" /> property's name.
    /// </summary>
    public const string ProgressbarMandantValuePropertyName = "ProgressbarMandantValue";

    /// <summary>
    /// The <see cref="ProgressbarMandantMaximun" /> property's name.
    /// </summary>
    public const string ProgressbarMandantMaximunPropertyName = "ProgressbarMandantMaximun";

    /// <summary>
    /// The <see cref="ProgressbarMandantContent" /> property's name.
    /// </summary>
    public const string ProgressbarMandantContentPropertyName = "ProgressbarMandantContent";

    /// <summary>
    /// The <see cref="ProgressbarValue" /> property's name.
    /// </summary>
    public const string ProgressbarValuePropertyName = "ProgressbarValue";

    /// <summary>
    /// The <see cref="ProgressbarMaximun" /> property's name.
    /// </summary>
    public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";

    /// <summary>
    /// The <see cref="ProgressbarContent" /> property's name.
    /// </summary>
    public const string ProgressbarContentPropertyName = "ProgressbarContent";

    /// <summary>
    /// Outcome of the create run. worker_DoWork writes it on the worker thread, and
    /// worker_RunWorkerCompleted reads it and copies it into Result. It starts as a fresh
    /// AALStrukError and AOCleanup resets it to one.
    /// </summary>
    AALStrukError MSicherungErstellenTest = new AALStrukError();
    /// <summary>
    /// Outcome of the restore run. It holds either the unpack error or the import result from
    /// workerSicherungZurueckHolen_DoWork, and workerSicherungZurueckHolen_RunWorkerCompleted
    /// copies it into Result.
    /// </summary>
    AALStrukError MSicherungZurueckHolenTest = new AALStrukError();
    /// <summary>
    /// Input for the create path; a non-null value makes OnLoaded start the create worker.
    /// DatenSicherungsArt chooses between system-database and Mandant sizing, and
    /// ListAuswahlMandant gives the per-Mandant maximum.
    /// </summary>
    private AALStrukDatensicherungErstellen _startDatensicherungErstellenAngaben;

    /// <summary>
    /// Input for the restore path. Besides DatenSicherungsArt and ListAuswahlMandant, it supplies
    /// DatenSicherungsPfadUndDateiName, the archive that workerSicherungZurueckHolen_DoWork
    /// unpacks.
    /// </summary>
    private AALStrukDatensicherungZurueckHolen _startDatensicherungZurueckHolenAngaben;

    private Window _startOwnerWindow = new Window();
    private bool _dialogResult = false;
    /// <summary>
    /// Starts as an empty AALStrukError, but InitData sets it to null. After AOCleanup, a reader
    /// gets null until the next run completes.
    /// </summary>
    private AALStrukError _result = new AALStrukError();
    /// <summary>
    /// Read from the global user configuration when the object is built; OnLoaded reads it again,
    /// so configuration changes made between construction and loading still apply.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    private double _zoomValue = 1;
    private double _opacity = 1;
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
    /// <summary>
    /// Together with the next three counters, this makes up the restore progress budget;
    /// workerSicherungZurueckHolen_DoWork sets all four and stores their sum in ProgressbarMaximun.
    /// </summary>
    private int _anzahlTotalTabellenEinlesen;
    private int _anzahlProgressbarDatenbankUpdate;
    private int _anzahlProgressbarDatenLoeschen;
    private int _anzahlProgressbarDatenSpeichern;
    /// <summary>
    /// Stays Collapsed unless OnLoaded finds that DatenSicherungsArt equals EinMandant for the
    /// input being run.
    /// </summary>
    private Visibility _visibilityProgressBarMandant = Visibility.Collapsed;
    /// <summary>
    /// Per-Mandant bar: the value, maximum and label below are filled only from "Vorbereitung" and
    /// "Mandant" progress reports and from the ListAuswahlMandant count.
    /// </summary>
    private int _progressbarMandantValue;
    private int _progressbarMandantMaximun;
    private string _progressbarMandantContent = string.Empty;
    /// <summary>
    /// Overall bar: its maximum is computed in the DoWork handlers, and its value and label come
    /// from the other progress reports.
    /// </summary>
    private int _progressbarValue;
    private int _progressbarMaximun;
    private string _progressbarContent = string.Empty;

    #endregion

    #region public commands

    /// <summary>
    /// Gets the LoadedCommand.
    /// </summary>
    public RelayCommand LoadedCommand
    {
        // Assigned once in the constructor; the private setter keeps the view from replacing the
        // command.
        get;
        private set;
    }

    /// <summary>
    /// Gets the CloseCommand.
    /// </summary>
    public RelayCommand<CancelEventArgs> CloseCommand
    {
        get;
        private set;
    }

    #endregion

    #region public properties

    /// <summary>
    /// Gets and sets the <see cref="StartOwnerWindow" /> property.
    /// </summary>
    public Window StartOwnerWindow
    {
        get
        {
            return _startOwnerWindow;
        }

        set
        {
            // The early return skips PropertyChanged when nothing changes; for a Window this
            // compares references.
            if (_startOwnerWindow == value)
            {
                return;
            }

            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="StartDatensicherungErstellenAngaben" /> property.
    /// </summary>
    public AALStrukDatensicherungErstellen StartDatensicherungErstellenAngaben
    {
        get
        {
            return _startDatensicherungErstellenAngaben;
        }

        set
        {
            if (_startDatensicherungErstellenAngaben == value)
            {
                return;
            }

            _startDatensicherungErstellenAngaben = value;
            OnPropertyChanged(StartDatensicherungErstellenAngabenPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="StartDatensicherungZurueckHolenAngaben" /> property.
    /// </summary>
    public AALStrukDatensicherungZurueckHolen StartDatensicherungZurueckHolenAngaben
    {
        get
        {
            return _startDatensicherungZurueckHolenAngaben;
        }

        set
        {
            if (_startDatensicherungZurueckHolenAngaben == value)
            {
                return;
            }

            _startDatensicherungZurueckHolenAngaben = value;
            OnPropertyChanged(StartDatensicherungZurueckHolenAngabenPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="DialogResult" /> property.
    /// </summary>
    public bool DialogResult
    {
        get
        {
            return _dialogResult;
        }

        set
        {
            if (_dialogResult == value)
            {
                return;
            }

            _dialogResult = value;
            OnPropertyChanged(DialogResultPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="Result" /> property.
    /// </summary>
    public AALStrukError Result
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

    /// <summary>
    /// Gets and sets the <see cref="FontFamily" /> property.
    /// </summary>
    public string FontFamily
    {
        get
        {
            return _fontFamily;
        }

        set
        {
            // String == compares by value, so assigning an equal font name raises no notification.
            if (_fontFamily == value)
            {
                return;
            }

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ZoomValue" /> property.
    /// </summary>
    public double ZoomValue
    {
        get
        {
            return _zoomValue;
        }

        set
        {
            // Exact double comparison: any change in the zoom factor, however small, raises a
            // notification.
            if (_zoomValue == value)
            {
                return;
            }

            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="Opacity" /> property.
    /// </summary>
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

    /// <summary>
    /// Gets and sets the <see cref="EnterKeyTraversal" /> property.
    /// </summary>
    public bool EnterKeyTraversal
    {
        get
        {
            return _enterKeyTraversal;
        }

        set
        {
            if (_enterKeyTraversal == value)
            {
                return;
            }

            _enterKeyTraversal = value;
            OnPropertyChanged(EnterKeyTraversalPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="AnzahlTotalTabellenEinlesen" /> property.
    /// </summary>
    public int AnzahlTotalTabellenEinlesen
    {
        get
        {
            return _anzahlTotalTabellenEinlesen;
        }

        // The DoWork handlers call these progress setters on the worker thread, so PropertyChanged
        // for them is raised on that thread as well.
        set
        {
            if (_anzahlTotalTabellenEinlesen == value)
            {
                return;
            }

            _anzahlTotalTabellenEinlesen = value;
            OnPropertyChanged(AnzahlTotalTabellenEinlesenPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="AnzahlProgressbarDatenbankUpdate" /> property.
    /// </summary>
    public int AnzahlProgressbarDatenbankUpdate
    {
        get
        {
            return _anzahlProgressbarDatenbankUpdate;
        }

        set
        {
            if (_anzahlProgressbarDatenbankUpdate == value)
            {
                return;
            }

            _anzahlProgressbarDatenbankUpdate = value;
            OnPropertyChanged(AnzahlProgressbarDatenbankUpdatePropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="AnzahlProgressbarDatenLoeschen" /> property.
    /// </summary>
    public int AnzahlProgressbarDatenLoeschen
    {
        get
        {
            return _anzahlProgressbarDatenLoeschen;
        }

        set
        {
            if (_anzahlProgressbarDatenLoeschen == value)
            {
                return;
            }

            _anzahlProgressbarDatenLoeschen = value;
            OnPropertyChanged(AnzahlProgressbarDatenLoeschenPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="AnzahlProgressbarDatenSpeichern" /> property.
    /// </summary>
    public int AnzahlProgressbarDatenSpeichern
    {
        get
        {
            return _anzahlProgressbarDatenSpeichern;
        }

        set
        {
            if (_anzahlProgressbarDatenSpeichern == value)
            {
                return;
            }

            _anzahlProgressbarDatenSpeichern = value;
            OnPropertyChanged(AnzahlProgressbarDatenSpeichernPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="VisibilityProgressBarMandant" /> property.
    /// </summary>
    public Visibility VisibilityProgressBarMandant
    {
        get
        {
            return _visibilityProgressBarMandant;
        }

        set
        {
            if (_visibilityProgressBarMandant == value)
            {
                return;
            }

            _visibilityProgressBarMandant = value;
            OnPropertyChanged(VisibilityProgressBarMandantPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarMandantValue" /> property.
    /// </summary>
    public int ProgressbarMandantValue
    {
        get
        {
            return _progressbarMandantValue;
        }

        set
        {
            if (_progressbarMandantValue == value)
            {
                return;
            }

            _progressbarMandantValue = value;
            OnPropertyChanged(ProgressbarMandantValuePropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarMandantMaximun" /> property.
    /// </summary>
    public int ProgressbarMandantMaximun
    {
        get
        {
            return _progressbarMandantMaximun;
        }

        set
        {
            if (_progressbarMandantMaximun == value)
            {
                return;
            }

            _progressbarMandantMaximun = value;
            OnPropertyChanged(ProgressbarMandantMaximunPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarMandantContent" /> property.
    /// </summary>
    public string ProgressbarMandantContent
    {
        get
        {
            return _progressbarMandantContent;
        }

        set
        {
            if (_progressbarMandantContent == value)
            {
                return;
            }

            _progressbarMandantContent = value;
            OnPropertyChanged(ProgressbarMandantContentPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarValue" /> property.
    /// </summary>
    public int ProgressbarValue
    {
        get
        {
            return _progressbarValue;
        }

        set
        {
            if (_progressbarValue == value)
            {
                return;
            }

            _progressbarValue = value;
            OnPropertyChanged(ProgressbarValuePropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarMaximun" /> property.
    /// </summary>
    public int ProgressbarMaximun
    {
        get
        {
            return _progressbarMaximun;
        }

        set
        {
            if (_progressbarMaximun == value)
            {
                return;
            }

            _progressbarMaximun = value;
            OnPropertyChanged(ProgressbarMaximunPropertyName);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="ProgressbarContent" /> property.
    /// </summary>
    public string ProgressbarContent
    {
        get
        {
            return _progressbarContent;
        }

        set
        {
            if (_progressbarContent == value)
            {
                return;
            }

            _progressbarContent = value;
            OnPropertyChanged(ProgressbarContentPropertyName);
        }
    }

    #endregion

    #region md3 class

    public WIDatensicherungErstellenAusfuehrenViewModel()
    {
        // Nothing runs at construction; the work starts only when LoadedCommand executes OnLoaded,
        // so the Start...Angaben inputs must be set before that.
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
    }

    #endregion

    #region private methods

    /// <summary>
    /// Reapplies the user's keyboard, font and zoom settings, then starts the worker for each
    /// non-null input. If both inputs are set, both workers start, and the restore input decides
    /// the Mandant bar visibility because it is evaluated last.
    /// </summary>
    private void OnLoaded()
    {
        EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        if (StartDatensicherungErstellenAngaben != null)
        {
            MWorkerSicherungErstellen = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            // Handlers are attached before RunWorkerAsync so that no progress report or completion
            // is missed.
            MWorkerSicherungErstellen.DoWork += worker_DoWork;
            MWorkerSicherungErstellen.ProgressChanged += worker_ProgressChanged;
            MWorkerSicherungErstellen.RunWorkerCompleted += worker_RunWorkerCompleted;

            // The worker was created just above, so it is idle here; RunWorkerAsync on a busy
            // BackgroundWorker would throw InvalidOperationException.
            if (!MWorkerSicherungErstellen.IsBusy)
            {
                MWorkerSicherungErstellen.RunWorkerAsync();
            }

            // The visibility is reset first, so a value left from an earlier load does not carry
            // over. For example, an input with DatenSicherungsArt equal to EinMandant shows the
            // bar, and any other kind hides it.
            VisibilityProgressBarMandant = Visibility.Collapsed;
            if (StartDatensicherungErstellenAngaben.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)
            {
                VisibilityProgressBarMandant = Visibility.Visible;
            }

        }

        if (StartDatensicherungZurueckHolenAngaben != null)
        {
            MWorkerSicherungZurueckHolen = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            MWorkerSicherungZurueckHolen.DoWork += workerSicherungZurueckHolen_DoWork;
            MWorkerSicherungZurueckHolen.ProgressChanged += workerSicherungZurueckHolen_ProgressChanged;
            MWorkerSicherungZurueckHolen.RunWorkerCompleted += workerSicherungZurueckHolen_RunWorkerCompleted;

            if (!MWorkerSicherungZurueckHolen.IsBusy)
            {
                MWorkerSicherungZurueckHolen.RunWorkerAsync();
            }

            VisibilityProgressBarMandant = Visibility.Collapsed;
            // The restore input is compared against the enum declared on
            // AALStrukDatensicherungErstellen, the same one the create path uses.
            if (StartDatensicherungZurueckHolenAngaben.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)
            {
                VisibilityProgressBarMandant = Visibility.Visible;
            }

        }

    }

    void OnClose(CancelEventArgs e)
    {
        // The close is never vetoed here, so the window can close while a worker is still running.
        e.Cancel = false;
    }

    /// <summary>
    /// Alle Properties mit den Anfangswertabspeichern
    /// Diese Methode wird aufgerufen wenn eine neue Ansicht (Items) geladen wird
    /// </summary>
    private void InitData()
    {
        // Puts both bars back to zero with empty labels, clears DialogResult and sets Result to
        // null. In the shown code, only AOCleanup calls this.
        try
        {
            ProgressbarContent = string.Empty;
            ProgressbarMaximun = 0;
            ProgressbarValue = 0;

            ProgressbarMandantContent = string.Empty;
            ProgressbarMandantMaximun = 0;
            ProgressbarMandantValue = 0;
            DialogResult = false;
            Result = null;
        }
        catch (Exception ex)
        {
            // Setter failures are logged instead of thrown, so cleanup continues.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Runs on the worker thread. It sizes the progress bars, then runs the XML export and stores
    /// its AALStrukError outcome for worker_RunWorkerCompleted.
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
        // Fixed extra steps added to the overall maximum in the Mandant case only.
        var mMilestone = 5;
        var lAnzahlMandant = 0;
        var lAnzahlEntities = 0;
        var lAnzahlEntitiesODT = 0;

        if (StartDatensicherungErstellenAngaben.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
        {
            // For a system-database backup, the maximum equals the system entity count and the
            // Mandant bar is zeroed.
            lAnzahlEntities = AODBToolsCore.GetAnzahlEntitiesSystemDB();

            ProgressbarMandantMaximun = 0;
            ProgressbarMandantValue = 0;

            ProgressbarMaximun = lAnzahlEntities;
        }
        else
        {
            // For a Mandant backup, entities of both the SMS and ODT modules count toward the
            // overall maximum.
            lAnzahlEntities = AODBToolsCore.GetAnzahlEntitiesMandantDB(AALGlobal.AALModul.SMS);

            lAnzahlEntitiesODT = AODBToolsCore.GetAnzahlEntitiesMandantDB(AALGlobal.AALModul.ODT);

            lAnzahlMandant = 2;
            ProgressbarMandantMaximun = 0;
            // If the input or its Mandant list is null, the Mandant maximum stays at 0.
            if (StartDatensicherungErstellenAngaben != null && StartDatensicherungErstellenAngaben.ListAuswahlMandant != null)
            {
                ProgressbarMandantMaximun = StartDatensicherungErstellenAngaben
                    .ListAuswahlMandant.Count;
            }
            ProgressbarMandantValue = 0;
            // Worked example: 40 SMS entities and 10 ODT entities give 40 + 10 + 2 + 5 + 1 = 58
            // steps.
            ProgressbarMaximun = lAnzahlEntities + lAnzahlEntitiesODT + lAnzahlMandant + mMilestone + 1;
        }

        ProgressbarValue = 0;

        try
        {
            // Only this call is guarded. It receives the worker so that the export can raise the
            // progress events handled by worker_ProgressChanged.
            MSicherungErstellenTest = AOUDatensicherung.DatensicherungXMLErstellen(StartDatensicherungErstellenAngaben, MWorkerSicherungErstellen);
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            // A thrown exception becomes an error result, so the completed handler still finds a
            // non-null outcome marked as failed.
            MSicherungErstellenTest = new AALStrukError { Error = true };
        }
    }

    /// <summary>
    /// Runs after DoWork ends, including after a logged exception, in which case Result receives an
    /// AALStrukError marked as an error. Both branches send the same close message, so the dialog
    /// closes whether or not the backup failed; callers read Result to tell the outcome.
    /// </summary>
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        try
        {
            // BackgroundWorker raises this event on the synchronization context that was current
            // when RunWorkerAsync was called.
            Result = MSicherungErstellenTest;
            if (MSicherungErstellenTest.Error == false)
            {
                Messenger.Send(new CloseWIDatensicherungErstellenAusfuehrenViewMessage(MessageEnumCloseAction.Close));
            }
            else
            {
                Messenger.Send(new CloseWIDatensicherungErstellenAusfuehrenViewMessage(MessageEnumCloseAction.Close));
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Routes each report by its UserState text. "Vorbereitung" and "Mandant" go to the Mandant
    /// bar, and every other text becomes the overall bar's label. A null UserState makes ToString
    /// throw; the exception is caught and logged, and the bars are left unchanged.
    /// </summary>
    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        try
        {
            if (e.UserState.ToString() == "Vorbereitung")
            {
                // ProgressPercentage is used as a count, not a percentage. For example, 2 with a
                // Mandant maximum of 3 shows the preparing text, the Mandant text and "2/3".
                ProgressbarMandantValue = e.ProgressPercentage;
                ProgressbarMandantContent = AOResource.TXT_Datensicherung_vorbereiten + ", " + AOResource.TXT_Mandant
                        + ": " + ProgressbarMandantValue + "/" + ProgressbarMandantMaximun;
            }
            else if (e.UserState.ToString() == "Mandant")
            {
                ProgressbarMandantValue = e.ProgressPercentage;
                ProgressbarMandantContent = AOResource.TXT_Mandant + ": " + ProgressbarMandantValue + "/" + ProgressbarMandantMaximun;
            }
            else
            {
                // The label shows the reported UserState text as is, so the export decides what
                // the user reads.
                ProgressbarValue = e.ProgressPercentage;
                ProgressbarContent = e.UserState.ToString();
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Runs on the worker thread. It sizes the bars, unpacks the archive, then imports the XML if
    /// unpacking succeeded.
    /// </summary>
    private void workerSicherungZurueckHolen_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            if (StartDatensicherungZurueckHolenAngaben.DatenSicherungsArt == (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.SystemDatenbank)
            {
                ProgressbarMandantMaximun = 0;
                ProgressbarMandantValue = 0;

                // System-database restore: 4 + 2 + (n − 1) + (n − 1) steps. For example, 20 system
                // entities give 4 + 2 + 19 + 19 = 44.
                AnzahlProgressbarDatenbankUpdate = 4;
                AnzahlProgressbarDatenLoeschen = 2;
                AnzahlTotalTabellenEinlesen = AODBToolsCore.GetAnzahlEntitiesSystemDB() - 1;
                AnzahlProgressbarDatenSpeichern = AODBToolsCore.GetAnzahlEntitiesSystemDB() - 1;

                ProgressbarMaximun = AnzahlProgressbarDatenbankUpdate + AnzahlProgressbarDatenLoeschen + AnzahlTotalTabellenEinlesen + AnzahlProgressbarDatenSpeichern;
            }
            else
            {
                // Mandant restore uses fixed segment sizes: 10 + 10 + 66 + 15 = 101 steps, no
                // matter how many Mandanten are selected.
                AnzahlProgressbarDatenbankUpdate = 10;
                AnzahlProgressbarDatenLoeschen = 10;
                AnzahlTotalTabellenEinlesen = 66;
                AnzahlProgressbarDatenSpeichern = 15;

                ProgressbarMandantMaximun = 0;
                // With a null input or a null Mandant list, the Mandant maximum stays at 0.
                if (StartDatensicherungZurueckHolenAngaben != null && StartDatensicherungZurueckHolenAngaben.ListAuswahlMandant != null)
                {
                    ProgressbarMandantMaximun = StartDatensicherungZurueckHolenAngaben
                        .ListAuswahlMandant.Count;
                }
                ProgressbarMandantValue = 0;
                ProgressbarMaximun = AnzahlProgressbarDatenbankUpdate + AnzahlProgressbarDatenLoeschen + AnzahlTotalTabellenEinlesen + AnzahlProgressbarDatenSpeichern;
            }

            ProgressbarValue = 0;

            // These two log entries frame the unpack step so that its duration and any hang can be
            // seen in the log.
            AALGlobalLog.Write(TraceLevel.Info, "Start Datensicherung entpacken");
            // The archive entry read here is "Sicherung.xml"; the restore step below runs only
            // when unpacking reported no error; a failed unpack stores the unpack error in
            // MSicherungZurueckHolenTest.
            var mContinue = AOUDatensicherung.GetStreamFromDatenSicherung(StartDatensicherungZurueckHolenAngaben.DatenSicherungsPfadUndDateiName, "Sicherung.xml", "<backup-archive-password>", StartDatensicherungZurueckHolenAngaben.DatenSicherungsArt, false);
            AALGlobalLog.Write(TraceLevel.Info, "Ende Datensicherung entpacken");
            if (mContinue.StrukError.Error == false)
            {
                // The unpacked XML stream and the worker are passed on, so the import reports
                // progress to workerSicherungZurueckHolen_ProgressChanged.
                MSicherungZurueckHolenTest = AOUDatensicherung.DatasicherungAusXMLEinlesen(StartDatensicherungZurueckHolenAngaben, mContinue.XMLStream, MWorkerSicherungZurueckHolen);
            }
            else
            {
                MSicherungZurueckHolenTest = mContinue.StrukError;
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            // Any exception from sizing, unpacking or importing is logged and becomes an error
            // result that the completed handler can read.
            MSicherungZurueckHolenTest = new AALStrukError { Error = true };
        }
    }

    private void workerSicherungZurueckHolen_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        try
        {
            // Result receives the outcome before any message is sent, so a close-message handler
            // that reads Result sees the final value.
            Result = MSicherungZurueckHolenTest;
            if (MSicherungZurueckHolenTest.Error == false)
            {
                // Datensicherung eingelesen, also Unternehmen prüfen
                Messenger.Send(new OnChangedLOUnternehmenEinstellungen());
                Messenger.Send(new CloseWIDatensicherungErstellenAusfuehrenViewMessage(MessageEnumCloseAction.Close));
            }
            else
            {
                Messenger.Send(new CloseWIDatensicherungErstellenAusfuehrenViewMessage(MessageEnumCloseAction.Close));
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

    }

    /// <summary>
    /// Unlike the create handler, this one moves the overall bar on every report, including
    /// "Vorbereitung" and "Mandant" reports. Other reports change only the overall label.
    /// </summary>
    private void workerSicherungZurueckHolen_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {

        try
        {
            ProgressbarValue = e.ProgressPercentage;
            if (e.UserState.ToString() == "Vorbereitung")
            {
                ProgressbarMandantValue = e.ProgressPercentage;
                // Example: a report with ProgressPercentage 1 and a Mandant maximum of 4 shows the
                // preparing text, the Mandant text and "1/4".
                ProgressbarMandantContent = AOResource.TXT_Datensicherung_vorbereiten + ", " + AOResource.TXT_Mandant
                        + ": " + ProgressbarMandantValue + "/" + ProgressbarMandantMaximun;
            }
            else if (e.UserState.ToString() == "Mandant")
            {
                ProgressbarMandantValue = e.ProgressPercentage;
                ProgressbarMandantContent = AOResource.TXT_Mandant + ": " + ProgressbarMandantValue + "/" + ProgressbarMandantMaximun;
            }
            else
            {
                ProgressbarContent = e.UserState.ToString();

            }

        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// InitData runs first, so Result is null afterwards. Dropping the worker references and
    /// resetting both outcomes lets a later OnLoaded start fresh workers. UnregisterAll stops this
    /// view model from receiving messages, but it can still send them.
    /// </summary>
    public void AOCleanup()
    {
        InitData();
        MWorkerSicherungErstellen = null;
        MWorkerSicherungZurueckHolen = null;
        MSicherungErstellenTest = new AALStrukError();
        MSicherungZurueckHolenTest = new AALStrukError();

        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
    #endregion private methods
}
