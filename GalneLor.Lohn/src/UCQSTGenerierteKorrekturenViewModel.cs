/*
 * Builds one quellensteuer correction detail for each selected billing period of the selected
 * employee and shows them on a wizard page. QSTKorrekturenGenerierenStart runs only while
 * MDatenNeuLesen is set. It locks the wizard navigation and starts a BackgroundWorker whose DoWork
 * calls QSTKorrekturenGenerieren, which reads the parent wizard's base-data page, value page and
 * start structure. For each period it fills the billed values from the payroll and the new values
 * from either the value page or the ELM transmitter result. Each finished detail goes through
 * ReportProgress to worker_ProgressChanged, which appends it to ListGenerierteKorrektur, and
 * RunWorkerCompleted unlocks the navigation. CanFinish is then recomputed whenever the validation
 * message registered in OnLoaded arrives, and on every IDataErrorInfo query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Diagnostics;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Lohn.Version_4;
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
  /// <summary>
  /// Wizard page for the generated corrections. It implements IDataErrorInfo, but its own
  /// per-property check returns no errors, so the real validity of the page comes from the
  /// AllPropertiesValid flag of each detail.
  /// </summary>
  public class UCQSTGenerierteKorrekturenViewModel : WizardSeiteBaseQuellensteuerKorrekturErstellen, IDataErrorInfo
  {
    #region privateMembers
    /// <summary>
    /// Maps each property name that WPF has asked the indexer about to whether it passed
    /// validation. The dictionary is emptied in the constructor and then grows by one entry per
    /// queried name.
    /// </summary>
    Dictionary<string, bool> ValidProperties;
    /// <summary>
    /// A new worker is created on every generation start. The DoWork handler reads this field to
    /// report progress, so the field must be assigned before RunWorkerAsync is called.
    /// </summary>
    private BackgroundWorker MWorkerQSTKorrekturGenerieren;
    /// <summary>
    /// Receives the complete list returned by QSTKorrekturenGenerieren at the end of DoWork. The
    /// bound ListGenerierteKorrektur is filled separately, one item per progress report.
    /// </summary>
    private List<UCQSTGenerierteKorrekturenDetailViewModel> MListGenerierteKorrektur = new List<UCQSTGenerierteKorrekturenDetailViewModel>();
    #endregion

    #region Init
    /// <summary>
    /// The dictionary must be created before InitValidateDictonary runs, because that method calls
    /// Clear on it. LoadedCommand is created here so the view can bind to it before the page is
    /// loaded.
    /// </summary>
    public UCQSTGenerierteKorrekturenViewModel()
    {
      LoadedCommand = new RelayCommand(OnLoaded);
      ValidProperties = new Dictionary<string, bool>();
      InitValidateDictonary();
    }
    #endregion

    #region Properties

    /// <summary>
    /// The owning wizard, which supplies the selected employee, the selected periods, the entered
    /// new values and the start structure. If it is not set, generation produces an empty list.
    /// </summary>
    public WIQuellensteuerKorrekturErstellenViewModel ParentViewModel { get; set; }
    /// <summary>
    /// Executes OnLoaded. After the first successful run, further executions do nothing because
    /// MErstesMalLaden has been cleared.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    private bool _nurAnzeigen = false;
    public bool NurAnzeigen
    {
      get
      {
        return _nurAnzeigen;
      }
      // The setter returns early when the value is unchanged, so bindings are notified only of
      // real changes. Every notifying property in this class follows the same pattern.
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
    /// Kept in its own field and not derived from NurAnzeigen, so whoever sets one of the two flags
    /// has to set the other as well.
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    private bool _nurAnzeigenInvers = false;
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

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Taken from the global user configuration once, when the view model is constructed. A later
    /// change in that configuration only reaches this page if the property is assigned again.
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

    #region Methods

    /// <summary>
    /// Performs the one-time setup of the page. The setup is guarded by MErstesMalLaden, so loading
    /// the page again does not register the handler twice or reset the header.
    /// </summary>
    private void OnLoaded()
    {
      try
      {
        if (MErstesMalLaden)
        {
          // WeakReferenceMessenger throws when a recipient registers twice for the same message
          // type, so any earlier registration is removed first.
          WeakReferenceMessenger.Default.Unregister<GalneLor.Utilities.AOMessage.OnValidateGenerierteKorrekturMessage>(this);
          // Whenever another part of the wizard sends this message, CanFinish is recomputed from
          // the validity of all generated details.
          WeakReferenceMessenger.Default.Register<GalneLor.Utilities.AOMessage.OnValidateGenerierteKorrekturMessage>(this, (r, m) =>
          {
            OnValidateGenerierteKorrekturExecute();
          }
          );

          SetPageDescription();
          this.Header = "Generierte QST-Korrekturen";
          // The flag is cleared only after the setup has succeeded. If an exception is thrown, it
          // stays set and the next load tries the setup again.
          MErstesMalLaden = false;
        }
      }
      catch (Exception EX)
      {
        // The innermost exception is logged, so the real cause is recorded rather than a wrapper
        // exception.
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
      }
    }


    /// <summary>
    /// Holds the header text of the period whose detail was reported most recently, and is updated
    /// in worker_ProgressChanged.
    /// </summary>
    public const string VerarbeitungsstatusPropertyName = "Verarbeitungsstatus";
    private string _verarbeitungsstatus = string.Empty;
    public string Verarbeitungsstatus
    {
      get
      {
        return _verarbeitungsstatus;
      }
      set
      {
        if (_verarbeitungsstatus == value)
        {
          return;
        }
        _verarbeitungsstatus = value;
        OnPropertyChanged(VerarbeitungsstatusPropertyName);
      }
    }

    /// <summary>
    /// Holds a count of generated details, not a percentage, because ReportProgress is given the
    /// running counter. For example, after three of five periods it holds 3.
    /// </summary>
    public const string ProgressbarValuePropertyName = "ProgressbarValue";
    private int _progressbarValue = 0;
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
    /// Set to the number of selected periods at the start of DoWork, and reset to 0 when the worker
    /// completes.
    /// </summary>
    public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";
    private int _progressbarMaximun = 0;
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
    /// Shows the progress as "current, separator text, maximum", built in worker_ProgressChanged,
    /// and is emptied on completion.
    /// </summary>
    public const string ProgressbarContentPropertyName = "ProgressbarContent";
    private string _progressbarContent = string.Empty;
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

    /// <summary>
    /// Visible only while the worker runs. QSTKorrekturenGenerierenStart shows it and
    /// worker_RunWorkerCompleted collapses it again.
    /// </summary>
    public const string ProgressBarVisibilityPropertyName = "ProgressBarVisibility";
    private Visibility _progressBarVisibility = Visibility.Collapsed;
    public Visibility ProgressBarVisibility
    {
      get
      {
        return _progressBarVisibility;
      }
      set
      {
        if (_progressBarVisibility == value)
        {
          return;
        }
        _progressBarVisibility = value;
        OnPropertyChanged(ProgressBarVisibilityPropertyName);
      }
    }

    /// <summary>
    /// The reverse of the progress bar: the result area stays collapsed while generating and is
    /// shown on completion.
    /// </summary>
    public const string VisibilityGenerierteKorrekturPropertyName = "VisibilityGenerierteKorrektur";
    private Visibility _visibilityGenerierteKorrektur = Visibility.Collapsed;
    public Visibility VisibilityGenerierteKorrektur
    {
      get
      {
        return _visibilityGenerierteKorrektur;
      }
      set
      {
        if (_visibilityGenerierteKorrektur == value)
        {
          return;
        }
        _visibilityGenerierteKorrektur = value;
        OnPropertyChanged(VisibilityGenerierteKorrekturPropertyName);
      }
    }

    /// <summary>
    /// Index of the selected tab in the result area. It is not changed anywhere in this class.
    /// </summary>
    public const string GenerierteKorrekturTabSelectedIndexPropertyName = "GenerierteKorrekturTabSelectedIndex";
    private int _generierteKorrekturTabSelectedIndex = 0;
    public int GenerierteKorrekturTabSelectedIndex
    {
      get
      {
        return _generierteKorrekturTabSelectedIndex;
      }
      set
      {
        if (_generierteKorrekturTabSelectedIndex == value)
        {
          return;
        }
        _generierteKorrekturTabSelectedIndex = value;
        OnPropertyChanged(GenerierteKorrekturTabSelectedIndexPropertyName);
      }
    }

    /// <summary>
    /// Stays null until the first progress report creates it. InitGenerierteKorrekturDaten sets it
    /// back to null before each new generation.
    /// </summary>
    public const string ListGenerierteKorrekturPropertyName = "ListGenerierteKorrektur";
    private ObservableCollection<UCQSTGenerierteKorrekturenDetailViewModel> _listGenerierteKorrektur = null;
    public ObservableCollection<UCQSTGenerierteKorrekturenDetailViewModel> ListGenerierteKorrektur
    {
      get
      {
        return _listGenerierteKorrektur;
      }
      set
      {
        if (_listGenerierteKorrektur == value)
        {
          return;
        }
        _listGenerierteKorrektur = value;
        OnPropertyChanged(ListGenerierteKorrekturPropertyName);
      }
    }

    public const string GenerierteKorrekturSelectedItemPropertyName = "GenerierteKorrekturSelectedItem";
    private UCQSTGenerierteKorrekturenDetailViewModel _generierteKorrekturSelectedItem = default(UCQSTGenerierteKorrekturenDetailViewModel);
    public UCQSTGenerierteKorrekturenDetailViewModel GenerierteKorrekturSelectedItem
    {
      get
      {
        return _generierteKorrekturSelectedItem;
      }
      set
      {
        if (_generierteKorrekturSelectedItem == value)
        {
          return;
        }
        _generierteKorrekturSelectedItem = value;
        OnPropertyChanged(GenerierteKorrekturSelectedItemPropertyName);
      }
    }

    /// <summary>
    /// Sets the description text of the wizard page from the resource file. It is called once,
    /// during the first load.
    /// </summary>
    private void SetPageDescription()
    {
      this.Description = AOResource.TXT_QSTKorrektur_Generiert_Beschreibung;
    }

    /// <summary>
    /// Drops the previous results before a new run. The collection is set to null rather than
    /// cleared, so worker_ProgressChanged creates a fresh collection for the new details.
    /// </summary>
    public void InitGenerierteKorrekturDaten()
    {
      try
      {
        ListGenerierteKorrektur = null;
        GenerierteKorrekturSelectedItem = default(UCQSTGenerierteKorrekturenDetailViewModel);
      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// Runs only while MDatenNeuLesen is set, and clears the flag after the worker has been
    /// started. Returning to the page therefore shows the existing results until something else
    /// sets the flag again.
    /// </summary>
    public void QSTKorrekturenGenerierenStart()
    {
      if (MDatenNeuLesen)
      {
        // While generating, Finish is visible but disabled and Back is hidden.
        // worker_RunWorkerCompleted enables Finish and Back again, while ShowNext stays false.
        ShowNext = false;
        ShowFinish = true;
        CanFinish = false;
        ShowBack = false;
        CanBack = false;

        // The wait cursor is reset in the finally block of worker_RunWorkerCompleted.
        AALGlobal.SetMouseCursorToWait();
        ProgressBarVisibility = Visibility.Visible;
        VisibilityGenerierteKorrektur = Visibility.Collapsed;
        InitGenerierteKorrekturDaten();

        #region worker

        // A new worker is created for each run instead of reusing the previous one, so the three
        // handlers are attached to a worker with no earlier subscriptions.
        MWorkerQSTKorrekturGenerieren = new BackgroundWorker()
        {
          WorkerReportsProgress = true,
          WorkerSupportsCancellation = true
        };

        MWorkerQSTKorrekturGenerieren.DoWork += new DoWorkEventHandler(worker_DoWork);
        MWorkerQSTKorrekturGenerieren.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
        MWorkerQSTKorrekturGenerieren.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

        // IsBusy is always false on the worker just created above, so this check lets the run
        // start.
        if (!MWorkerQSTKorrekturGenerieren.IsBusy)
        {
          MWorkerQSTKorrekturGenerieren.RunWorkerAsync();
        }
        #endregion

        MDatenNeuLesen = false;
      }
    }

    /// <summary>
    /// Builds the details in the order of their periods and, if a worker is passed in, reports each
    /// one as soon as it is built. It returns every detail created before any exception; an
    /// exception is logged and ends the loop early.
    /// </summary>
    private List<UCQSTGenerierteKorrekturenDetailViewModel> QSTKorrekturenGenerieren(BackgroundWorker pWorkerQSTKorrekturGenerieren)
    {
      List<UCQSTGenerierteKorrekturenDetailViewModel> _list = new List<UCQSTGenerierteKorrekturenDetailViewModel>();

      try
      {
        // Every input the loop dereferences must be present, and both period lists must be
        // non-empty. Otherwise an empty list is returned.
        if (ParentViewModel != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.SelectedMitarbeiter != null
          && ParentViewModel.MQSTKorrekturWerteViewModel != null
          && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode.Count > 0
          && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListAbrechnungsPeriode != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListAbrechnungsPeriode.Count > 0)
        {
          // The selected period IDs are sorted ascending, so the details and the progress reports
          // come out in period order.
          List<object> _listSelected = new List<object>(ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode.OrderBy(o => o));

          int _count = 0;
          foreach (object _itemJahrMonatID in _listSelected)
          {
            UCQSTGenerierteKorrekturenDetailViewModel _generierteKorrektur = new UCQSTGenerierteKorrekturenDetailViewModel();

            // The selected items are cast to int, so they must be boxed integers. Each one must
            // also match a period in ListAbrechnungsPeriode; otherwise the next line throws, and
            // the outer handler logs the error and returns the details built so far.
            AMAMOLOAbrechnungsPeriode _amamoloAbrechnungsPeriode = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListAbrechnungsPeriode.Find(f => f.JahrMonatID == (int)_itemJahrMonatID);

            _generierteKorrektur.HeaderText = _amamoloAbrechnungsPeriode.Displaytext;

            _generierteKorrektur.QSTKorrekturAbrechnungsPeriode = _amamoloAbrechnungsPeriode;

            _generierteKorrektur.Mitarbeiter = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.SelectedMitarbeiter;

            _generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.QSTKorrekturMeldungsTypSelectedItem;

            #region IstDaten

            // A period with a payroll gets correction type 10 and read-only billed values. A
            // period without a payroll gets type 20 with editable billed values, because there is
            // nothing to take them from.
            if (_amamoloAbrechnungsPeriode.LAinAbrechungsperiodeVorhanden)
            {
              _generierteKorrektur.QSTKorrekturTyp = 10;
              _generierteKorrektur.IsEnabledDatenAusLohnabrechnung = false;

              _generierteKorrektur.IsEnabledQSTLohnAbgerechnet = false;
              _generierteKorrektur.IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = false;
              _generierteKorrektur.IsEnabledQSTSatzbestimmenderLohnAbgerechnet = false;
              _generierteKorrektur.IsEnabledQSTSteuersatzAbgerechnet = false;
              _generierteKorrektur.IsEnabledQSTAbzugAbgerechnet = false;
              // With message type ID 20, the billed wage fields and the billed deduction become
              // editable again, but the billed tax rate stays locked.
              if (_generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem != null && _generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem.ID == 20)
              {
                _generierteKorrektur.IsEnabledQSTLohnAbgerechnet = true;
                _generierteKorrektur.IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                _generierteKorrektur.IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
                _generierteKorrektur.IsEnabledQSTAbzugAbgerechnet = true;
              }
            }
            else
            {
              _generierteKorrektur.QSTKorrekturTyp = 20;
              _generierteKorrektur.IsEnabledDatenAusLohnabrechnung = true;

              _generierteKorrektur.IsEnabledQSTLohnAbgerechnet = true;
              _generierteKorrektur.IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
              _generierteKorrektur.IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
              _generierteKorrektur.IsEnabledQSTSteuersatzAbgerechnet = true;

              // This reads the selection set by the new detail's own initialisation; the
              // payroll-based selection is assigned further down.
              if (_generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet != null
                && (_generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100
                || _generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet.QSTVordefiniertKategorieID == 2))
              {
                _generierteKorrektur.IsEnabledQSTSteuersatzAbgerechnet = false;
              }
              _generierteKorrektur.IsEnabledQSTAbzugAbgerechnet = false;
              // The list of determination types depends on the two flags. With message type ID 20,
              // the first flag is false and the list is loaded again.
              _generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);

              if (_generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem != null && _generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem.ID == 20)
              {
                _generierteKorrektur.IsEnabledQSTAbzugAbgerechnet = true;
                _generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(false, true);
              }
            }

            _generierteKorrektur.IsEnabledQSTAbzugNeu = false;
            if (_generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem != null && _generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem.ID == 20)
            {
              _generierteKorrektur.IsEnabledQSTAbzugNeu = true;
            }

            // Reads the billed quellensteuer values of this period and employee from the payroll.
            // A null result leads to the default branch further down.
            AALStrukQSTKorrekturDetailLohnabrechnug _aalQSTKorrektur_Detail_Lohnabrechnung = AOLOTools.GetQSTDatenAusLohnabrechnung(_generierteKorrektur.QSTKorrekturAbrechnungsPeriode, _generierteKorrektur.Mitarbeiter);

            // Starts with determination ID 100 as the default and selects the matching list entry,
            // unless the payroll data below overrides it.
            _generierteKorrektur.QSTSteuersatzBestimmungAbgerechnetID = 100;

            if (_generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet != null)
            {
              _generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet = _generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungAbgerechnetID).FirstOrDefault();
            }

            if (_aalQSTKorrektur_Detail_Lohnabrechnung != null)
            {
              // If there is a payroll for the period but no deduction was made, the entry with ID
              // 400 is selected and the billed canton is hidden.
              if (_aalQSTKorrektur_Detail_Lohnabrechnung.QSTLohnabrechungVorhandenOhneQSTAbzug)
              {
                _generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet = _generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet.Where(w => w.ID == 400).FirstOrDefault();
                _generierteKorrektur.VisibilityQSTKantonAbgerechnet = Visibility.Collapsed;
              }
              else
              {
                // Maps the billed code category and the predefined category to a determination
                // type, then takes the entry with the same ID from the detail's own list. If the
                // mapping returns null, the default selection remains.
                AOLOQSTSteuersatzBestimmungTyp _qstSteuersatzBestimmungAbgerechnet = AOLOTools.GetSteuersatzBestimmungTyp(_aalQSTKorrektur_Detail_Lohnabrechnung.QSTCodeKategorieTypAbgerechnet
                  , _aalQSTKorrektur_Detail_Lohnabrechnung.QSTVordefinierteKategorieIDAbgerechnet);
                if (_qstSteuersatzBestimmungAbgerechnet != null)
                {
                  _generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet = _generierteKorrektur.ListQSTSteuersatzBestimmungAbgerechnet.Where(w => w.ID == _qstSteuersatzBestimmungAbgerechnet.ID).FirstOrDefault();
                }
                _generierteKorrektur.VisibilityQSTKantonAbgerechnet = Visibility.Visible;
              }

              // Keeps the ID in step with the final selection. A selection without an ID gives 0.
              if (_generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet != null)
              {
                _generierteKorrektur.QSTSteuersatzBestimmungAbgerechnetID = _generierteKorrektur.SelectedQSTSteuersatzBestimmungAbgerechnet.ID.GetValueOrDefault();
              }
              _generierteKorrektur.QSTCodeAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTCodeAbgerechnet;
              _generierteKorrektur.QSTOffeneKategorieAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTOffeneKategorieAbgerechnet;
              _generierteKorrektur.QSTKantonCDAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTKantonCDAbgerechnet;
              if (_generierteKorrektur.ListKanton != null)
              {
                _generierteKorrektur.SelectedQSTKantonAbgerechnet = _generierteKorrektur.ListKanton.Where(w => w.ASYKAKantonCode == _generierteKorrektur.QSTKantonCDAbgerechnet).FirstOrDefault();
              }
              _generierteKorrektur.QSTAnzahlEffArbeitstageAbgerechnert = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTAnzahlEffArbeitstageAbgerechnet;
              _generierteKorrektur.QSTLohnAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTLohnAbgerechnet;
              // Fills the billed rate-determining wage. For example, wage 5000 with
              // rate-determining wage 6200 clears the equality flag and stores 6200. A null or
              // equal rate-determining wage sets the flag and stores 5000.
              if (_aalQSTKorrektur_Detail_Lohnabrechnung.QSTSatzbestimmenderLohnAbgerechnet != null
                && _aalQSTKorrektur_Detail_Lohnabrechnung.QSTLohnAbgerechnet != _aalQSTKorrektur_Detail_Lohnabrechnung.QSTSatzbestimmenderLohnAbgerechnet)
              {
                _generierteKorrektur.QSTLohnAbgerechnetIstGleichSatzbestimmend = false;
                _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTSatzbestimmenderLohnAbgerechnet;
              }
              else
              {
                _generierteKorrektur.QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTLohnAbgerechnet;
              }
              _generierteKorrektur.QSTSteuersatzAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTSteuersatz;
              _generierteKorrektur.QSTSteuersatzAbgerechnetNullText = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTSteuersatzNulltext;
              _generierteKorrektur.QSTBetragAbgerechnet = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTBetragAbgerechnet;
            }
            else
            {
              // Without payroll data, only the equality flag and the canton visibility are set,
              // and every other billed value keeps the detail's default.
              _generierteKorrektur.QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
              _generierteKorrektur.VisibilityQSTKantonAbgerechnet = Visibility.Visible;
            }

            #endregion

            #region SollDaten

            // The list for the new determination type is chosen the same way as the billed list.
            // Here the message type is read without a null check.
            _generierteKorrektur.ListQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);
            if (_generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem.ID == 20)
            {
              _generierteKorrektur.ListQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(false, true);
            }

            // aus globaler Korrektur
            if (ParentViewModel != null
              && ParentViewModel.StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormal
              || ParentViewModel.StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormalLohnlauf)
            {
              // In the normal and payroll-run modes, the new values come straight from the value
              // page of the wizard.
              _generierteKorrektur.QSTSteuersatzBestimmungNeuID = ParentViewModel.MQSTKorrekturWerteViewModel.QSTSteuersatzBestimmungNeuID;
              if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
              {
                _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
               }
              _generierteKorrektur.QSTCodeNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTCodeNeu;
              // A preset tax rate is copied only for determination IDs 110 and 300. Any other ID
              // leaves the new tax rate at its default.
              if (_generierteKorrektur.QSTSteuersatzBestimmungNeuID == 110
                || _generierteKorrektur.QSTSteuersatzBestimmungNeuID == 300)
              {
                _generierteKorrektur.QSTSteuersatzNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTVorgabeSatz;
              }
              _generierteKorrektur.QSTOffeneKategorieNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTOffeneKategorieNeu;
              _generierteKorrektur.QSTKantonCDNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTKantonCDNeu;
              if (_generierteKorrektur.ListKanton != null)
              {
                _generierteKorrektur.SelectedQSTKantonNeu = _generierteKorrektur.ListKanton.Where(w => w.ASYKAKantonCode == _generierteKorrektur.QSTKantonCDNeu).FirstOrDefault();
              }
              // With ID 400 the new wage is 0. Otherwise it starts equal to the billed wage.
              if (_generierteKorrektur.QSTSteuersatzBestimmungNeuID == 400)
              {
                _generierteKorrektur.QSTLohnNeu = 0;
              }
              else
              {
                _generierteKorrektur.QSTLohnNeu = _generierteKorrektur.QSTLohnAbgerechnet;
              }
              // Both branches copy the billed rate-determining wage; only the flag differs. For
              // example, billed 5000 with rate-determining 6200 gives false and 6200.
              if (_generierteKorrektur.QSTLohnAbgerechnet == _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet)
              {
                _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = true;
                _generierteKorrektur.QSTSatzbestimmenderLohnNeu = _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet;
              }
              else
              {
                _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = false;
                _generierteKorrektur.QSTSatzbestimmenderLohnNeu = _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet;
              }
            }
            // aus ELM
            else if (ParentViewModel != null
              && ParentViewModel.StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM)
            {
              #region QST Tarif
              // In ELM mode, the transmitter correction type decides the source. A reversal takes
              // the old and new amounts from the matching reversal result; a tariff notice takes
              // the new category from the notice. Any other type leaves the new values unset.
              if (ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitStorno)
              {
                // For a reversal, the determination type, code, rate, open category and canton are
                // first taken from the value page; a matching reversal result further down adds
                // the amounts.
                _generierteKorrektur.QSTSteuersatzBestimmungNeuID = ParentViewModel.MQSTKorrekturWerteViewModel.QSTSteuersatzBestimmungNeuID;
                if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                {
                  _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                }
                _generierteKorrektur.QSTCodeNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTCodeNeu;
                if (_generierteKorrektur.QSTSteuersatzBestimmungNeuID == 110
                  || _generierteKorrektur.QSTSteuersatzBestimmungNeuID == 300)
                {
                  _generierteKorrektur.QSTSteuersatzNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTVorgabeSatz;
                }
                _generierteKorrektur.QSTOffeneKategorieNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTOffeneKategorieNeu;
                _generierteKorrektur.QSTKantonCDNeu = ParentViewModel.MQSTKorrekturWerteViewModel.QSTKantonCDNeu;
                if (ParentViewModel.ListQSTKorrekturenMitStorno != null && ParentViewModel.ListQSTKorrekturenMitStorno.Count > 0)
                {
                  // Builds the month key used by the reversal results with a hyphen and a
                  // two-digit month. For example, period 7 of year YYYY gives "YYYY-07", and
                  // period 12 gives "YYYY-12".
                  string _jahrMonat = _amamoloAbrechnungsPeriode.AMAKJJahr.ToString();
                  if (_amamoloAbrechnungsPeriode.AMAAPPeriodeID <= 9)
                  {
                    _jahrMonat = _jahrMonat + "-0" + _amamoloAbrechnungsPeriode.AMAAPPeriodeID.ToString();
                  }
                  else
                  {
                    _jahrMonat = _jahrMonat + "-" + _amamoloAbrechnungsPeriode.AMAAPPeriodeID.ToString();
                  }

                  // Takes the first reversal result for this month. If none exists, the detail
                  // keeps the value-page settings and gets no XML node and no reversal amounts.
                  GalneLor.Lohn.Version_4.ReversalResultType _reversalResultType = ParentViewModel.ListQSTKorrekturenMitStorno.Where(w => w.Month == _jahrMonat).FirstOrDefault();
                  if (_reversalResultType != null)
                  {
                    _generierteKorrektur.VisibilityTreeViewXML = Visibility.Visible;
                    // The base-data page converts the reversal result into a node, which is shown
                    // in the detail's XML tree.
                    NodeItem _nodeItemResultType = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.GetResultXMLDatenKorrekturMitStorno(_reversalResultType);

                    if (_nodeItemResultType != null)
                    {
                      // The result list is created only when the first node arrives.
                      if (_generierteKorrektur.ListResultat == null)
                      {
                        _generierteKorrektur.ListResultat = new System.Collections.ObjectModel.ObservableCollection<NodeItem>();
                      }
                      _generierteKorrektur.ListResultat.Add(_nodeItemResultType);
                    }

                    #region Kanton

                    // Falls nicht in der Lohnabrechnung vorhanden, Kanton aus der QST-Korrektur
                    if (!_amamoloAbrechnungsPeriode.LAinAbrechungsperiodeVorhanden)
                    {
                      // This overrides the canton only for periods without a payroll. Periods with
                      // a payroll keep the canton read from the payroll above.
                      _generierteKorrektur.QSTKantonCDAbgerechnet = ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTKanton;
                      if (_generierteKorrektur.ListKanton != null)
                      {
                        _generierteKorrektur.SelectedQSTKantonAbgerechnet = _generierteKorrektur.ListKanton.Where(w => w.ASYKAKantonCode == _generierteKorrektur.QSTKantonCDAbgerechnet).FirstOrDefault();
                      }
                    }

                    #endregion

                    #region Abgerechnete Werte (old)

                    // Old amounts are stored as absolute values: -1250.50 becomes 1250.50. An
                    // amount that is not specified stays null.
                    System.Decimal? _steuerpfichtigesEntgeltOld = null;
                    if (_reversalResultType.Old.TaxableEarningSpecified)
                    {
                      if (_reversalResultType.Old.TaxableEarning >= 0)
                      {
                        _steuerpfichtigesEntgeltOld = _reversalResultType.Old.TaxableEarning;
                      }
                      else
                      {
                        _steuerpfichtigesEntgeltOld = -1 * _reversalResultType.Old.TaxableEarning;
                      }
                    }

                    // If no rate-determining earning is specified, it falls back to the taxable
                    // earning, so both values are null when neither is given.
                    System.Decimal? _massgebendesSteuerpflichtigesEntgeltOld = null;
                    if (_reversalResultType.Old.AscertainedTaxableEarningSpecified)
                    {
                      if (_reversalResultType.Old.AscertainedTaxableEarning >= 0)
                      {
                        _massgebendesSteuerpflichtigesEntgeltOld = _reversalResultType.Old.AscertainedTaxableEarning;
                      }
                      else
                      {
                        _massgebendesSteuerpflichtigesEntgeltOld = -1 * _reversalResultType.Old.AscertainedTaxableEarning;
                      }
                    }
                    else
                    {
                      _massgebendesSteuerpflichtigesEntgeltOld = _steuerpfichtigesEntgeltOld;
                    }
                    // The comparison uses nullable equality, so two nulls count as equal and set
                    // the flag.
                    if (_steuerpfichtigesEntgeltOld == _massgebendesSteuerpflichtigesEntgeltOld)
                    {
                      _generierteKorrektur.QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                    }
                    else
                    {
                      _generierteKorrektur.QSTLohnAbgerechnetIstGleichSatzbestimmend = false;
                    }
                    _generierteKorrektur.QSTLohnAbgerechnet = _steuerpfichtigesEntgeltOld;
                    _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet = _massgebendesSteuerpflichtigesEntgeltOld;

                    // The billed deduction is replaced only when the transmitter specifies it.
                    // Otherwise the payroll amount read earlier remains.
                    if (_reversalResultType.Old.TaxAtSourceSpecified)
                    {
                      if (_reversalResultType.Old.TaxAtSource >= 0)
                      {
                        _generierteKorrektur.QSTBetragAbgerechnet = _reversalResultType.Old.TaxAtSource;
                      }
                      else
                      {
                        _generierteKorrektur.QSTBetragAbgerechnet = -1 * _reversalResultType.Old.TaxAtSource;
                      }

                      if (_aalQSTKorrektur_Detail_Lohnabrechnung != null)
                      {
                        // A difference between the payroll deduction and the transmitter's old
                        // deduction shows a warning with both amounts, the transmitter amount
                        // first.
                        if (_aalQSTKorrektur_Detail_Lohnabrechnung.QSTBetragAbgerechnet != _generierteKorrektur.QSTBetragAbgerechnet)
                        {
                          // Formats the amount with group separators and two decimals, using the
                          // current culture's symbols. For example, 1234.5 becomes 1,234.50 in a
                          // culture with those separators.
                          string _betragLohnabrechnung = _aalQSTKorrektur_Detail_Lohnabrechnung.QSTBetragAbgerechnet.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                          string _betragKorrektur = _generierteKorrektur.QSTBetragAbgerechnet.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                          _generierteKorrektur.VisibilityQSTAbzugAltNichtGleichText = Visibility.Visible;
                          _generierteKorrektur.QSTAbzugAltNichtGleichText = string.Format(AOResource.TXT_QST_Abzug_NichtGleich, _betragKorrektur, _betragLohnabrechnung);
                        }
                      }
                    }

                    #endregion

                    #region Soll

                    // Kanton aus der QST-Korrektur
                    _generierteKorrektur.QSTKantonCDNeu = ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTKanton;
                    // Selects the list entry for the new canton that was just taken from the
                    // transmitter result.
                    if (_generierteKorrektur.ListKanton != null)
                    {
                      _generierteKorrektur.SelectedQSTKantonNeu = _generierteKorrektur.ListKanton.Where(w => w.ASYKAKantonCode == _generierteKorrektur.QSTKantonCDNeu).FirstOrDefault();
                    }

                    // Unlike the old amounts, the new amounts keep their sign as delivered.
                    System.Decimal? _steuerpfichtigesEntgeltNew = null;
                    if (_reversalResultType.New.TaxableEarningSpecified)
                    {
                      _steuerpfichtigesEntgeltNew = _reversalResultType.New.TaxableEarning;
                    }

                    System.Decimal? _massgebendesSteuerpflichtigesEntgeltNew = null;
                    if (_reversalResultType.New.AscertainedTaxableEarningSpecified)
                    {
                      _massgebendesSteuerpflichtigesEntgeltNew = _reversalResultType.New.AscertainedTaxableEarning;
                    }
                    else
                    {
                      _massgebendesSteuerpflichtigesEntgeltNew = _steuerpfichtigesEntgeltNew;
                    }
                    if (_steuerpfichtigesEntgeltNew == _massgebendesSteuerpflichtigesEntgeltNew)
                    {
                      _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = true;
                    }
                    else
                    {
                      _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = false;
                    }
                    _generierteKorrektur.QSTLohnNeu = _steuerpfichtigesEntgeltNew;
                    _generierteKorrektur.QSTSatzbestimmenderLohnNeu = _massgebendesSteuerpflichtigesEntgeltNew;

                    if (_reversalResultType.New.TaxAtSourceSpecified)
                    {
                      // The new deduction is set only when it is specified; otherwise it keeps its
                      // earlier value.
                      _generierteKorrektur.QSTBetragNeu = _reversalResultType.New.TaxAtSource;
                    }

                    #endregion
                  }
                }
              }
              #endregion
              #region Tarifmitteilung
              else if (ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitTarifmitteilung)
              {
                // A tariff notice applies only if the parent wizard holds at least one notice.
                if (ParentViewModel.ListQSTKorrekturenMitTarifmitteilung != null && ParentViewModel.ListQSTKorrekturenMitTarifmitteilung.Count > 0)
                {
                  // Builds the key without a hyphen, in the same form as the Sort value, so the
                  // two can be compared as integers. For example, period 7 of year YYYY gives
                  // YYYY07.
                  string _jahrMonat = _amamoloAbrechnungsPeriode.AMAKJJahr.ToString();
                  if (_amamoloAbrechnungsPeriode.AMAAPPeriodeID <= 9)
                  {
                    _jahrMonat = _jahrMonat + "0" + _amamoloAbrechnungsPeriode.AMAAPPeriodeID.ToString();
                  }
                  else
                  {
                    _jahrMonat = _jahrMonat + _amamoloAbrechnungsPeriode.AMAAPPeriodeID.ToString();
                  }
                  int _gueltigAbInt = System.Convert.ToInt32(_jahrMonat);

                  // Chooses the latest notice valid at or before this period. For example, with
                  // notice keys 300 and 900 and a period key of 600, the notice with 300 is
                  // chosen. A period earlier than every notice gets no tariff data.
                  AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung _aalStructQSTKorrekturTarifmitteilung = this.ListeMitTarifmitteilungenErstellen(ParentViewModel.ListQSTKorrekturenMitTarifmitteilung).OrderByDescending(o => o.Sort).Where(w => w.Sort <= _gueltigAbInt).FirstOrDefault();
                  if (_aalStructQSTKorrekturTarifmitteilung != null)
                  {
                    AwaitCorrectionFromCompanyType _korrekturMitTarifmitteilung = _aalStructQSTKorrekturTarifmitteilung.KorrekturMitTarifmitteilung;
                    if (_korrekturMitTarifmitteilung != null)
                    {
                      _generierteKorrektur.VisibilityTreeViewXML = Visibility.Visible;
                      NodeItem _nodeItemUpdateTarifmitteilung = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.GetResultXMLDatenKorrekturMitTarifmitteilung(_korrekturMitTarifmitteilung);

                      if (_nodeItemUpdateTarifmitteilung != null)
                      {
                        if (_generierteKorrektur.ListResultat == null)
                        {
                          _generierteKorrektur.ListResultat = new System.Collections.ObjectModel.ObservableCollection<NodeItem>();
                        }
                        _generierteKorrektur.ListResultat.Add(_nodeItemUpdateTarifmitteilung);
                      }

                      #region TarifanderungKeineMeldungGemaessArtikel38QStG

                      int _anzNotificationsTarifanderungKeineMeldungGemaessArtikel38QStG = 0;
                      // Which kind of category is present decides the mapping: a code gives ID 100
                      // and the code text; three predefined values give IDs 210, 220 or 200, and
                      // any other predefined value leaves the ID unchanged; an open category is
                      // resolved from the notifications.
                      if (_korrekturMitTarifmitteilung.TaxAtSourceCategory != null)
                      {
                        TaxAtSourceCategoryType _taxAtSourceCategory = _korrekturMitTarifmitteilung.TaxAtSourceCategory;
                        if (_taxAtSourceCategory.ItemElementName == ItemChoiceType1.TaxAtSourceCode)
                        {
                          _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 100;
                          if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                          {
                            _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                          }
                          _generierteKorrektur.QSTCodeNeu = _taxAtSourceCategory.Item.ToString();
                        }
                        else if (_taxAtSourceCategory.ItemElementName == ItemChoiceType1.CategoryPredefined)
                        {
                          CategoryPredefinedType _categoryPredefined = (CategoryPredefinedType)_taxAtSourceCategory.Item;

                          if (_categoryPredefined == CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad)
                          {
                            _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 210;
                            if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                            {
                              _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                            }
                          }
                          else if (_categoryPredefined == CategoryPredefinedType.monetaryValuesServicesResidingAbroad)
                          {
                            _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 220;
                            if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                            {
                              _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                            }
                          }
                          else if (_categoryPredefined == CategoryPredefinedType.specialAgreement)
                          {
                            _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 200;
                            if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                            {
                              _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                            }
                          }
                        }
                        else if (_taxAtSourceCategory.ItemElementName == ItemChoiceType1.CategoryOpen)
                        {
                          // Comment must not be null here, because the List constructor throws on
                          // null and the outer handler would then end the loop.
                          System.Collections.Generic.List<NotificationType> _listResult = new List<NotificationType>(_korrekturMitTarifmitteilung.Comment);
                          if (_listResult != null && _listResult.Count() > 0)
                          {
                            // Counts only comment-level notifications whose code lies in the
                            // inclusive range checked here. Because && short-circuits, codes are
                            // parsed only for comment-level entries, and those codes must be
                            // numeric.
                            _anzNotificationsTarifanderungKeineMeldungGemaessArtikel38QStG = _listResult.Where(w => w.QualityLevel == QualityLevelType.Comment && System.Convert.ToInt32(w.DescriptionCode) >= 3307 && System.Convert.ToInt32(w.DescriptionCode) <= 3313).Count();
                          }

                          // If at least one such notification exists, determination ID 400 is
                          // used. Otherwise ID 300 is used together with the open category from
                          // the notice.
                          if (_anzNotificationsTarifanderungKeineMeldungGemaessArtikel38QStG > 0) // 4,5 a abgegangern
                          {
                            _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 400;
                          }
                          else // 4,5 a eingegangen
                          {
                            _generierteKorrektur.QSTSteuersatzBestimmungNeuID = 300;
                            _generierteKorrektur.QSTOffeneKategorieNeu = _taxAtSourceCategory.Item.ToString();
                          }
                          if (_generierteKorrektur.ListQSTSteuersatzBestimmungNeu != null)
                          {
                            _generierteKorrektur.SelectedQSTSteuersatzBestimmungNeu = _generierteKorrektur.ListQSTSteuersatzBestimmungNeu.Where(w => w.ID == _generierteKorrektur.QSTSteuersatzBestimmungNeuID).FirstOrDefault();
                          }
                        }
                      }
                      #endregion

                      // If none of those notifications was found, the new canton comes from the
                      // transmitter and the new wages are copied from the billed wages. If any
                      // were found, both stay unset.
                      if (_anzNotificationsTarifanderungKeineMeldungGemaessArtikel38QStG == 0)
                      {
                        _generierteKorrektur.QSTKantonCDNeu = ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTKanton;
                        if (_generierteKorrektur.ListKanton != null)
                        {
                          _generierteKorrektur.SelectedQSTKantonNeu = _generierteKorrektur.ListKanton.Where(w => w.ASYKAKantonCode == _generierteKorrektur.QSTKantonCDNeu).FirstOrDefault();
                        }

                        _generierteKorrektur.QSTLohnNeu = _generierteKorrektur.QSTLohnAbgerechnet;
                        if (_generierteKorrektur.QSTLohnAbgerechnet == _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet)
                        {
                          _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = true;
                          _generierteKorrektur.QSTSatzbestimmenderLohnNeu = _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet;
                        }
                        else
                        {
                          _generierteKorrektur.QSTLohnNeuIstGleichSatzbestimmend = false;
                          _generierteKorrektur.QSTSatzbestimmenderLohnNeu = _generierteKorrektur.QSTSatzbestimmenderLohnAbgerechnet;
                        }
                      }
                    }
                  }
                }
              }
              #endregion
            }
            #endregion

            #region Grund_EMA

            // For message type ID 10, the reasons tab is shown and each reason with its valid-from
            // value is copied from the value page. Each tax rate field is shown unless its
            // determination ID is 400. For any other message type, all three areas are collapsed.
            if (_generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem != null && _generierteKorrektur.QSTKorrekturMeldungsTypSelectedItem.ID == 10)
            {
              _generierteKorrektur.VisibilityTabEMAGrund = Visibility.Visible;
              if (_generierteKorrektur.QSTSteuersatzBestimmungAbgerechnetID != 400)
              {
                _generierteKorrektur.VisibilityQSTSteuersatzAbgerechnet = Visibility.Visible;
              }
              if (_generierteKorrektur.QSTSteuersatzBestimmungNeuID != 400)
              {
                _generierteKorrektur.VisibilityQSTSteuersatzNeu = Visibility.Visible;
              }
              _generierteKorrektur.QSTGrundEintritt = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundEintritt;
              _generierteKorrektur.QSTGrundEintrittTypID = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundEintrittTypID;
              _generierteKorrektur.QSTGrundEintrittGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundEintrittGueltigAb;
              _generierteKorrektur.QSTGrundAustritt = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundAustritt;
              _generierteKorrektur.QSTGrundAustrittTypID = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundAustrittTypID;
              _generierteKorrektur.QSTGrundAustrittGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundAustrittGueltigAb;
              _generierteKorrektur.QSTGrundZivilstand = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundZivilstand;
              _generierteKorrektur.QSTGrundZivilstandGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundZivilstandGueltigAb;
              _generierteKorrektur.QSTGrundArbeitPartner = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundArbeitPartner;
              _generierteKorrektur.QSTGrundArbeitPartnerGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundArbeitPartnerGueltigAb;
              _generierteKorrektur.QSTGrundArbeitPartnerItalien = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundArbeitPartnerItalien;
              _generierteKorrektur.QSTGrundArbeitPartnerItalienGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundArbeitPartnerItalienGueltigAb;
              _generierteKorrektur.QSTGrundNebenerwerb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundNebenerwerb;
              _generierteKorrektur.QSTGrundNebenerwerbGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundNebenerwerbGueltigAb;
              _generierteKorrektur.QSTGrundWohnadresse = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundWohnadresse;
              _generierteKorrektur.QSTGrundWohnadresseGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundWohnadresseGueltigAb;
              _generierteKorrektur.QSTGrundKinderabzug = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundKinderabzug;
              _generierteKorrektur.QSTGrundKinderabzugGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundKinderabzugGueltigAb;
              _generierteKorrektur.QSTGrundKirchensteuer = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundKirchensteuer;
              _generierteKorrektur.QSTGrundKirchensteuerGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundKirchensteuerGueltigAb;
              _generierteKorrektur.QSTGrundBeschaeftigungsGrad = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundBeschaeftigungsGrad;
              _generierteKorrektur.QSTGrundBeschaeftigungsGradGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundBeschaeftigungsGradGueltigAb;
              _generierteKorrektur.QSTGrundAndere = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundAndere;
              _generierteKorrektur.QSTGrundAndereGueltigAb = ParentViewModel.MQSTKorrekturWerteViewModel.QSTGrundAndereGueltigAb;
            }
            else
            {
              _generierteKorrektur.VisibilityTabEMAGrund = Visibility.Collapsed;
              _generierteKorrektur.VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;
              _generierteKorrektur.VisibilityQSTSteuersatzNeu = Visibility.Collapsed;
            }

            #endregion

            #region Transmitter

            // Cleared first, so a detail carries the transmitter result ID only in ELM mode and
            // only when that result is present.
            _generierteKorrektur.TransmitterQSTResultPersID = null;

            if (ParentViewModel != null && ParentViewModel.StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM
              && ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers != null)
            {
              _generierteKorrektur.TransmitterQSTResultPersID = ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPID;
            }
            
            #endregion

            _list.Add(_generierteKorrektur);

            #region Progress

            // The running count is passed as the progress value and the detail as the user state.
            // The WPF thread that started the worker then appends each detail as soon as it is
            // ready.
            _count += 1;
            if (pWorkerQSTKorrekturGenerieren != null)
            {
              pWorkerQSTKorrekturGenerieren.ReportProgress(_count, _generierteKorrektur);
            }

            #endregion


          }
        }
      }
      catch (Exception EX)
      {
        // Any exception ends the loop. The details added so far are still returned, and they have
        // also already been reported.
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), false);
      }

      return _list;
    }

    /// <summary>
    /// Wraps each tariff notice together with an integer Sort key taken from ValidAsOf. Characters
    /// 0 to 3 and 5 to 6 are used, so the expected form is YYYY-MM. A shorter or non-numeric value
    /// throws; the exception is logged and the list built so far is returned.
    /// </summary>
    private List<AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung> ListeMitTarifmitteilungenErstellen(List<GalneLor.Lohn.Version_4.AwaitCorrectionFromCompanyType> pListTarifmitteilung)
    {
      List<AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung> _list = new List<AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung>();

      try
      {
        if (pListTarifmitteilung != null && pListTarifmitteilung.Count > 0)
        {
          foreach (GalneLor.Lohn.Version_4.AwaitCorrectionFromCompanyType _itemTarifmitteilung in pListTarifmitteilung)
          {
            AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung _aalStructQSTKorrekturTarifmitteilung = new AOLOStrukturen.AALStructQSTKorrekturTarifmitteilung();
            string _jahr = _itemTarifmitteilung.ValidAsOf.Substring(0, 4);
            string _monat = _itemTarifmitteilung.ValidAsOf.Substring(5, 2);
            // For example, a ValidAsOf of the form YYYY-MM-DD gives the key YYYYMM, matching the
            // period key built in QSTKorrekturenGenerieren.
            _aalStructQSTKorrekturTarifmitteilung.Sort = System.Convert.ToInt32(_jahr + _monat);
            _aalStructQSTKorrekturTarifmitteilung.KorrekturMitTarifmitteilung = _itemTarifmitteilung;
            _list.Add(_aalStructQSTKorrekturTarifmitteilung);
          }
        }
      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
      }

      return _list;
    }

    /// <summary>
    /// Sets CanFinish from the generated details. It is false as soon as one detail reports invalid
    /// properties.
    /// </summary>
    private void OnValidateGenerierteKorrekturExecute()
    {
      bool _allePropertiesValid = true;
      try
      {
        // A null or empty list counts as valid, so CanFinish becomes true when there are no
        // details.
        if (ListGenerierteKorrektur != null && ListGenerierteKorrektur.Count > 0)
        {
          foreach (UCQSTGenerierteKorrekturenDetailViewModel _itemGenerierteKorrektur in ListGenerierteKorrektur)
          {
            if (_itemGenerierteKorrektur.AllPropertiesValid == false)
            {
              _allePropertiesValid = false;
              break;
            }
          }
        }


        if (_allePropertiesValid)
        {
          CanFinish = true;
        }
        else
        {
          CanFinish = false;
        }
      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
      }
    }

    #endregion

    #region worker

    // This method will run on a thread other than the UI thread.
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        // The maximum is set before generation starts, so the first progress text already shows
        // the total.
        if (ParentViewModel != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel != null && ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode != null)
        {
          ProgressbarMaximun = ParentViewModel.MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode.Count();
        }

        // Passes the worker field so each detail can be reported, and keeps the complete returned
        // list.
        MListGenerierteKorrektur = QSTKorrekturenGenerieren(MWorkerQSTKorrekturGenerieren);

      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), false);
      }
    }

    // This event handler deals with the results of the
    // background operation.
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Runs on the WPF thread when generation ends. It shows the results and enables Finish and
      // Back without checking the details; a later validation message or indexer query recomputes
      // CanFinish.
      try
      {
        ProgressbarContent = string.Empty;
        ProgressbarMaximun = 0;
        ProgressBarVisibility = Visibility.Collapsed;
        VisibilityGenerierteKorrektur = Visibility.Visible;

        CanFinish = true;
        ShowBack = true;
        CanBack = true;
      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), false);
      }
      finally
      {
        // The cursor is restored even if resetting the page state throws.
        AALGlobal.SetMouseCursorToNull();
      }
    }

    // This event handler updates the progress bar.
    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Runs on the WPF thread for each ReportProgress call. It appends the reported detail to the
      // bound collection and updates the status and the progress text.
      try
      {
        if (e != null && e.UserState != null)
        {
          // The exact type is checked, so a user state of any other type updates only the progress
          // value and text.
          if (e.UserState.GetType() == typeof(UCQSTGenerierteKorrekturenDetailViewModel))
          {
            UCQSTGenerierteKorrekturenDetailViewModel _itemGenerierteKorrektur = (UCQSTGenerierteKorrekturenDetailViewModel)e.UserState;
            if (ListGenerierteKorrektur == null)
            {
              ListGenerierteKorrektur = new ObservableCollection<UCQSTGenerierteKorrekturenDetailViewModel>();
            }
            Verarbeitungsstatus = _itemGenerierteKorrektur.HeaderText;
            ListGenerierteKorrektur.Add(_itemGenerierteKorrektur);
          }
          ProgressbarValue = e.ProgressPercentage;
          // For example, a value of 3 with a maximum of 5 gives "3", then the separator text from
          // TXT_Von, then "5".
          ProgressbarContent = ProgressbarValue.ToString() + " " + AOResource.TXT_Von + " " + ProgressbarMaximun.ToString();
        }

      }
      catch (Exception EX)
      {
        AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
      }
    }

    #endregion

    #region Validierung

    /// <summary>
    /// Empties the record of validated properties. It is called once, in the constructor.
    /// </summary>
    private void InitValidateDictonary()
    {
      ValidProperties.Clear();
    }

    /// <summary>
    /// Validiert alle Properties und löscht die entsprechenden Fehlermeldungen
    /// </summary>
    private void ValidateProperties()
    {
      // One invalid entry is enough to set AllPropertiesValid to false. An empty dictionary leaves
      // it true.
      foreach (bool IsValid in ValidProperties.Values)
      {
        if (!IsValid)
        {
          AllPropertiesValid = false;
          return;
        }
      }

      AllPropertiesValid = true;
    }

    #endregion

    #region IDataErrorInfo

    /// <summary>
    /// Always returns null, so every property name queried through the indexer is recorded as
    /// valid.
    /// </summary>
    public string ValidationDetail(string name)
    {
      return null;
    }

    /// <summary>
    /// Gets an error message indicating what is wrong with this object.
    /// </summary>
    /// <returns>
    /// An error message indicating what is wrong with this object. The default is an empty string ("").
    /// </returns>
    public string Error
    {
      // No object-level error is ever reported.
      get { return null; }
    }

    /// <summary>
    /// Gets the error message for the property with the given name.
    /// </summary>
    /// <param name="name">Name der zu validierenden Property</param>
    /// <returns></returns>
    public string this[string name]
    {
      // WPF calls this for each bound property. It records the result, recomputes
      // AllPropertiesValid and then CanFinish from this page's dictionary only, independently of
      // the detail check in OnValidateGenerierteKorrekturExecute, so whichever of the two runs
      // last decides CanFinish.
      get
      {
        string _result = null;

        //name of property ist die, welche im WPF Textbox Text={Binding NAMEDESPROPERTY}
        _result = ValidationDetail(name);

        //ValidProperties Dictionary:
        //1. PropertyName für welche die Validierung gemacht wird
        //2. Ist die Property ok oder Fehlerhaft  (true / false) 
        ValidProperties[name] = string.IsNullOrEmpty(_result) ? true : false;

        //Alle Validate Properties, die auf false gesetzt sind, löschen
        ValidateProperties();

        if (AllPropertiesValid)
        {
          CanFinish = true;
        }
        else
        {
          CanFinish = false;
        }

        return _result;
      }
    }
    #endregion IDataErrorInfo

  }
}
