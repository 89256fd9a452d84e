/*
 * Backs a dialog that lists stored transmitter messages for one job head, one job institution, or
 * both, filtered by message type. Each of the three Inkl* flags reloads the list from the database
 * whenever its value changes, and ListMeldungen is rebuilt in place rather than replaced.
 * LoadedCommand applies font and zoom and switches all three flags on, which performs the initial
 * loads. It then sets the display mode, title and focus, so the caller must set StartELMJobKopf or
 * StartELMJobInstitution before that. Abbruch clears Result and closes the view by message, and
 * AOCleanup resets the state before dropping messenger registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
namespace GalneLor.Lohn;


public class WITransmitterMeldungenViewModel : ObservableRecipient, IAOCleanup
{
  #region Property

  #region Commands

  public RelayCommand LoadedCommand { get; private set; }

  public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

  public RelayCommand AbbruchCommand { get; private set; }

  #endregion //Commands

  #region StartProperty

      public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
      /// <summary>
      /// Starts as a new Window rather than null until a caller assigns another.
      /// </summary>
      private Window _startOwnerWindow = new Window();

    public Window StartOwnerWindow
    {
      get
      {
    	return _startOwnerWindow;
      }
      set
      {
        if (_startOwnerWindow == value)
    	{
    	  return;
    	}
        _startOwnerWindow = value;
          OnPropertyChanged(StartOwnerWindowPropertyName);
      }
    }

      public const string StartELMJobKopfPropertyName = "StartELMJobKopf";
      /// <summary>
      /// When set, its TransmitterJobKopf key selects the head messages loaded by GetMeldungen, and
      /// the title becomes the plain message caption; when null, no head messages are loaded.
      /// </summary>
      private AOTransStrukELMJobKopf _startELMJobKopf = null;

    public AOTransStrukELMJobKopf StartELMJobKopf
    {
      get
      {
    	return _startELMJobKopf;
      }
      set
      {
        if (_startELMJobKopf == value)
    	{
    	  return;
    	}
        _startELMJobKopf = value;
          OnPropertyChanged(StartELMJobKopfPropertyName);
      }
    }

      public const string StartELMJobInstitutionPropertyName = "StartELMJobInstitution";
      /// <summary>
      /// When set, its TransmitterJobInstitution key selects the institution messages and its
      /// InstitutionName is appended to the title; this title takes precedence over the head title.
      /// </summary>
      private AOTransStrukELMJobInstitution _startELMJobInstitution = null;

    public AOTransStrukELMJobInstitution StartELMJobInstitution
    {
      get
      {
    	return _startELMJobInstitution;
      }
      set
      {
        if (_startELMJobInstitution == value)
    	{
    	  return;
    	}
        _startELMJobInstitution = value;
          OnPropertyChanged(StartELMJobInstitutionPropertyName);
      }
    }

      public const string StartMeldungsTypPropertyName = "StartMeldungsTyp";
      private GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp _startMeldungsTyp = AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.NichtDefiniert;

    public GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp StartMeldungsTyp
    {
      get
      {
    	return _startMeldungsTyp;
      }
      set
      {
        if (_startMeldungsTyp == value)
    	{
    	  return;
    	}
        _startMeldungsTyp = value;
          OnPropertyChanged(StartMeldungsTypPropertyName);
      }
    }

   private bool _dialogResult = false;
    public const string DialogResultPropertyName = "DialogResult";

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

      public const string ResultPropertyName = "Result";
      /// <summary>
      /// Abbruch and InitData reset this to null.
      /// </summary>
      private AMAMOLOTransmitterJobKopf _result = null;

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

    #endregion //StartProperty

    private UserControl _aktuellerContent = new UserControl();
    public const string AktuellerContentPropertyName = "AktuellerContent";

    public UserControl AktuellerContent
    {
      get
      {
    	return _aktuellerContent;
      }
      set
      {
        if (_aktuellerContent == value)
    	{
    	  return;
    	}
        _aktuellerContent = value;
          OnPropertyChanged(AktuellerContentPropertyName);
      }
    }

      public const string NurAnzeigenPropertyName = "NurAnzeigen";
      private bool _nurAnzeigen = false;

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

    public const string FontFamilyPropertyName = "FontFamily";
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

    public const string ZoomValuePropertyName = "ZoomValue";
    private double _zoomValue = 1;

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

    public const string OpacityPropertyName = "Opacity";
    private double _opacity = 1;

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

    public const string InklMeldungenFehlerPropertyName = "InklMeldungenFehler";
    private bool _inklMeldungenFehler;

    /// <summary>
    /// Filters the Fehler rows. Each of the three Inkl* setters reloads the whole list from the
    /// database whenever its value actually changes; assigning the current value does nothing.
    /// </summary>
    public bool InklMeldungenFehler
    {
      get
      {
    	return _inklMeldungenFehler;
      }
      set
      {
        if (_inklMeldungenFehler == value)
    	{
    	  return;
    	}
        _inklMeldungenFehler = value;
        OnPropertyChanged(InklMeldungenFehlerPropertyName);
        // Runs synchronously after the change notification and opens a database context, so
        // toggling a filter re-queries instead of filtering the list already shown.
        GetMeldungen();
      }
    }

    public const string InklMeldungenWarnungPropertyName = "InklMeldungenWarnung";
    private bool _inklMeldungenWarnung;

    public bool InklMeldungenWarnung
    {
      get
      {
    	return _inklMeldungenWarnung;
      }
      set
      {
        if (_inklMeldungenWarnung == value)
    	{
    	  return;
    	}
        _inklMeldungenWarnung = value;
        OnPropertyChanged(InklMeldungenWarnungPropertyName);
        GetMeldungen();
      }
    }

    public const string InklMeldungenInfoPropertyName = "InklMeldungenInfo";
    private bool _inklMeldungenInfo;

    public bool InklMeldungenInfo
    {
      get
      {
    	return _inklMeldungenInfo;
      }
      set
      {
        if (_inklMeldungenInfo == value)
    	{
    	  return;
    	}
        _inklMeldungenInfo = value;
        OnPropertyChanged(InklMeldungenInfoPropertyName);
        GetMeldungen();
      }
    }

    /// <summary>
    /// The same collection instance is cleared and refilled by GetMeldungen rather than replaced,
    /// so bindings to it stay attached and see each change through collection notifications.
    /// </summary>
    private ObservableCollection<AOTransStrukELMJobMeldung> _listMeldungen = new ObservableCollection<AOTransStrukELMJobMeldung>();
    public const string ListMeldungenPropertyName = "ListMeldungen";

    public ObservableCollection<AOTransStrukELMJobMeldung> ListMeldungen
    {
      get
      {
    	return _listMeldungen;
      }
      set
      {
        if (_listMeldungen == value)
    	{
    	  return;
    	}
        _listMeldungen = value;
          OnPropertyChanged(ListMeldungenPropertyName);
      }
    }

    #endregion //Property

    #region "Methoden"

    #region public Methoden

    /// <summary>
    /// Only wires the commands; no data is loaded until LoadedCommand runs.
    /// </summary>
    public WITransmitterMeldungenViewModel()
    {

      //Commands
      LoadedCommand = new RelayCommand(OnLoaded);
      CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
      AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    #endregion //public Methoden

    #region private Methoden

    /// <summary>
    /// The start properties must be set before this runs, because GetStartParameter triggers the
    /// first loads here and SetTitel reads the properties afterwards.
    /// </summary>
    private void OnLoaded()
    {
      FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
      ZoomValue = AALGlobal.GLAktuellerZoomValue;
      GetStartParameter();
      SetNurAnzeigen();
      SetTitel();
      SetFocus();
    }


    /// <summary>
    /// Never cancels closing.
    /// </summary>
    private void OnClose(CancelEventArgs e)
    {
      e.Cancel = false;
    }


    /// <summary>
    /// Closes without a selection: Result is null and the view is closed by message.
    /// </summary>
    private void AbbruchExecute()
    {
      Result = null;
      Messenger.Send(new CloseWITransmitterMeldungenViewMessage(MessageEnumCloseAction.ProgrammAusfuehren));
    }

    #region Methoden

    /// <summary>
    /// Each flag reset from true to false triggers GetMeldungen once more. Those reloads still add
    /// rows whose type is none of Fehler, Warnung or Info, so it is the Clear that follows which
    /// finally empties the list.
    /// </summary>
    private void InitData()
    {
      InklMeldungenFehler = false;
      InklMeldungenWarnung = false;
      InklMeldungenInfo = false;
      ListMeldungen.Clear();
      DialogResult = false;
      Result = null;
    }


    private void SetFocus()
    {
      AALGlobal.SetMouseCursorToNull();
      // Sends the string "buttonSchliessen", so renaming that button in the view requires changing
      // this literal.
      WeakReferenceMessenger.Default.Send(new SetFocusEelementWITransmitterMeldungenViewMessage("buttonSchliessen"));
    }


    /// <summary>
    /// Fixed values: this view always runs with NurAnzeigen false and its inverse true.
    /// </summary>
    private void SetNurAnzeigen()
    {
      NurAnzeigen = false;
      NurAnzeigenInvers = true;
    }


    /// <summary>
    /// With both start objects set, the second assignment wins, giving the TXT_Meldungen caption,
    /// ": " and the institution name. With neither set, Titel keeps its prior value, which is empty
    /// on first load.
    /// </summary>
    private void SetTitel()
    {
      if (StartELMJobKopf != null)
      {
        Titel = AOResource.TXT_Meldungen;
      }
      if (StartELMJobInstitution != null)
      {
        Titel = AOResource.TXT_Meldungen + ": " + StartELMJobInstitution.InstitutionName;
      }
    }


    private void SetOpacity(int pOpacityInProzent)
    {
      Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    #endregion //Methoden

    #endregion //private Methoden

    #region - AOCleanup -

    public void AOCleanup()
    {
      //Auflösen von Bindings
      InitData();
          
      Messenger.UnregisterAll(this);
      OnDeactivated();
    }

    #endregion //AOCleanup

    #region - Methoden Lohn -

    /// <summary>
    /// Starting from all flags false, each assignment changes a value and reloads: first with only
    /// Fehler shown, then Fehler and Warnung, then all three. The database is therefore read three
    /// times, and the last pass decides the list.
    /// </summary>
    private void GetStartParameter()
    {
      InklMeldungenFehler = true;
      InklMeldungenWarnung = true;
      InklMeldungenInfo = true;

    }


    /// <summary>
    /// Rebuilds ListMeldungen from the database: head messages for StartELMJobKopf first, then
    /// institution messages for StartELMJobInstitution. Each row is kept or skipped by the Inkl*
    /// flag for its type and turned into an AOTransStrukELMJobMeldung carrying image, level, code,
    /// text, source and creation date.
    /// </summary>
    private void GetMeldungen()
    {
      // Reset for every row; true means the row's type is currently filtered out.
      bool _NichtAnzeigen = false;
      try
      {

        // Clearing first makes each call a full replacement; if an exception stops the loop, the
        // list keeps only the rows added before it.
        ListMeldungen.Clear();

        // With neither start object set, both blocks are skipped and the list stays empty.
        if (StartELMJobKopf != null)
        {
          // Each block opens its own context on AALGlobal.GLDatenbankMandantConnectionString and
          // disposes it at the end of the using.
          using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
          {
            AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

            var rows = AMADBLOTransmitterJobKopfMeldung.SelectAll(_context, StartELMJobKopf.TransmitterJobKopf);

            // A null result adds nothing, the same as an empty one.
            if (rows != null)
            {
              foreach (var row in rows)
              {
                _NichtAnzeigen = false;
                // Only the three known types can be hidden; a row with any other type value passes
                // the filter regardless of the flags.
                if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler)
                {
                  if (!InklMeldungenFehler)
                  {
                    _NichtAnzeigen = true;
                  }
                }
                else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung)
                {
                  if (!InklMeldungenWarnung)
                  {
                    _NichtAnzeigen = true;
                  }
                }
                else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info)
                {
                  if (!InklMeldungenInfo)
                  {
                    _NichtAnzeigen = true;
                  }
                }

                if (!_NichtAnzeigen)
                {
                  var neu = new AOTransStrukELMJobMeldung();
                  // Rows of other types get no image, and Bild stays at its default.
                  if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler)
                  {
                    neu.Bild = AOUImgResources.ImgFehlerSmall;
                  }
                  else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung)
                  {
                    neu.Bild = AOUImgResources.ImgWarnungSmall;
                  }
                  if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info)
                  {
                    neu.Bild = AOUImgResources.ImgInformationSmall;
                  }
                  neu.Stufe = row.AMATKMQualitaetsStufe;
                  neu.Code = row.AMATKMCode;
                  neu.Beschreibung = row.AMATKMBeschreibung;
                  // Head messages always get the source "GetStatus"; no source value is read from
                  // head rows.
                  neu.Quelle = "GetStatus";
                  neu.ErstellDatum = row.AHIErstellDatum;
                  // Exactly one of MeldungKopf and MeldungInstitution is set, which tells
                  // consumers which kind of row a list entry came from.
                  neu.MeldungKopf = row;
                  neu.MeldungInstitution = null;
                  ListMeldungen.Add(neu);
                }

              }
            }
          }
        }

        // Independent of the head block: with both start objects set, institution messages are
        // appended after the head messages.
        if (StartELMJobInstitution != null)
        {
          using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
          {
            AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

            var rows = AMADBLOTransmitterJobInstitutionMeldung.SelectAll(_context, StartELMJobInstitution.TransmitterJobInstitution);

            if (rows != null)
            {
              foreach (var row in rows)
              {
                _NichtAnzeigen = false;
                // Institution rows are classified with the same type enum values as head rows.
                if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler)
                {
                  if (!InklMeldungenFehler)
                  {
                    _NichtAnzeigen = true;
                  }
                }
                else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung)
                {
                  if (!InklMeldungenWarnung)
                  {
                    _NichtAnzeigen = true;
                  }
                }
                else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info)
                {
                  if (!InklMeldungenInfo)
                  {
                    _NichtAnzeigen = true;
                  }
                }

                if (!_NichtAnzeigen)
                {
                  var neu = new AOTransStrukELMJobMeldung();
                  if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler)
                  {
                    neu.Bild = AOUImgResources.ImgFehlerSmall;
                  }
                  else if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung)
                  {
                    neu.Bild = AOUImgResources.ImgWarnungSmall;
                  }
                  if (row.AMATKMMeldungsTyp == (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info)
                  {
                    neu.Bild = AOUImgResources.ImgInformationSmall;
                  }
                  neu.Stufe = row.AMATKMQualitaetsStufe;
                  neu.Code = row.AMATKMCode;
                  neu.Beschreibung = row.AMATKMBeschreibung;
                  // Maps the stored source: Status gives "GetStatus" and Result gives "GetResult";
                  // any other value leaves Quelle at its default.
                  if (row.AMATKMQuelle == (int)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Status)
                  {
                    neu.Quelle = "GetStatus";
                  }
                  else if (row.AMATKMQuelle == (int)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Result)
                  {
                    neu.Quelle = "GetResult";
                  }
                  neu.ErstellDatum = row.AHIErstellDatum;
                  neu.MeldungKopf = null;
                  neu.MeldungInstitution = row;
                  ListMeldungen.Add(neu);
                }
              }
            }
          }
        }

      }
      catch (Exception ex)
      {
        // Any exception, including database errors, is logged and swallowed, so the calling setter
        // or method continues normally.
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
      }
    }

    #endregion //- Methoden Lohn -
    
    #endregion //Methoden
  }
