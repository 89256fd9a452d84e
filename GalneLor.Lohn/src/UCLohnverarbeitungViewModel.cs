/*
 * Backs the payroll-run list view. It holds the payroll run headers of the globally selected
 * calendar year in an observable collection and tracks the selected header. Its relay commands
 * open modal dialogs to create, edit, rename and print or mail a run, and also delete a run,
 * release its payment or reload the list. The constructor subscribes to set-or-add messages so
 * other view models can push a changed or new header into the list, while OnLoaded adds
 * subscriptions for run and business-year changes, derives the display-only mode from the user's
 * permission and loads the list when it is empty. Each database access opens a short-lived mandant
 * context, and after changes the view model broadcasts messages so the payout, withholding-tax
 * correction and payroll statement views reload. AOCleanup clears the list and drops its messenger
 * registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;

namespace GalneLor.Lohn
{
  /// <summary>
  /// ViewModel für <see cref="UCLohnverarbeitung"/>.
  /// </summary>
  public class UCLohnverarbeitungViewModel : ObservableRecipient, IAOCleanup
  {
    #region Properties
    /// <summary>
    /// Each PropertyName constant is the name the matching setter passes to OnPropertyChanged, so
    /// listeners can compare against it instead of repeating the text.
    /// </summary>
    public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
    /// <summary>
    /// Starts true, so the view treats a calendar year as present until
    /// CheckAktuellesKalenderjahrVorhanden runs in OnLoaded.
    /// </summary>
    private bool _aktuellesKalenderjahrVorhanden = true;

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    private bool _nurAnzeigen = false;

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    /// <summary>
    /// Starts false like _nurAnzeigen, so the pair is not yet inverse; SetNurAnzeigen is what makes
    /// NurAnzeigenInvers equal to the negation of NurAnzeigen.
    /// </summary>
    private bool _nurAnzeigenInvers = false;

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;

    public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
    /// <summary>
    /// Stays empty until SetToolTipText fills it from the resources at the end of OnLoaded.
    /// </summary>
    private string _ButtonTextAendernAnzeigen = string.Empty;

    public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
    private string _buttonTextAendernAnzeigenShortcut = string.Empty;

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Taken from the user configuration at construction and taken again in OnLoaded, so a font
    /// change made in between shows up when the view loads.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    public const string ListLohnverarbeitungPropertyName = "ListLohnverarbeitung";
    /// <summary>
    /// Starts as an empty collection; OnLoaded reads from the database only while it is empty, and
    /// AlleLohnverarbeitungenLesen later replaces this instance with a new one.
    /// </summary>
    private System.Collections.ObjectModel.ObservableCollection<AMAMOLOLohndatenKopf> _listLohnverarbeitung = new System.Collections.ObjectModel.ObservableCollection<AMAMOLOLohndatenKopf>();

    public const string AktuelleLohnverarbeitungPropertyName = "AktuelleLohnverarbeitung";
    /// <summary>
    /// Null until the view selects a row; every selection-dependent Execute and CanExecute method
    /// checks it for null.
    /// </summary>
    private AMAMOLOLohndatenKopf _aktuelleLohnverarbeitung;
    #endregion

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="UCLohnverarbeitungViewModel"/> Klasse.
    /// </summary>
    public UCLohnverarbeitungViewModel()
    {
      // Register would throw if this recipient were already registered for this message type, so
      // any earlier registration is removed first.
      IMessengerExtensions.Unregister<SetOrAddInListUCLohnverarbeitungViewModelMessage>(WeakReferenceMessenger.Default, this);
      IMessengerExtensions.Register<SetOrAddInListUCLohnverarbeitungViewModelMessage>(
        WeakReferenceMessenger.Default,
        this,
        (r, m) =>
        {
          // SetInList puts the sent header into the slot of the current selection and focuses that
          // row; AddInList appends it and focuses it. Any other ListAction value is ignored.
          if (m.ListAction == MessageEnumListAction.SetInList)
          {
            this.SetLohndatenKopfInListe(m.LohndatenKopf, true);
          }
          else if (m.ListAction == MessageEnumListAction.AddInList)
          {
            this.AddLohndatenKopfInListe(m.LohndatenKopf);
          }
        });

      // LoadedCommand and AbbruchCommand get no CanExecute delegate, so they are always enabled.
      this.LoadedCommand = new RelayCommand(this.OnLoaded);
      this.AbbruchCommand = new RelayCommand(this.AbbruchExecute);

      // CanExecute delegates are re-queried only when NotifyCanExecuteChanged is raised, which the
      // AktuelleLohnverarbeitung setter does for the selection-dependent commands.
      this.LohnverarbeitungNeuCommand = new RelayCommand(this.LohnverarbeitungNeuExecute, this.LohnverarbeitungNeuCanExecute);

      this.LohnverarbeitungAendernCommand = new RelayCommand(this.LohnverarbeitungAendernExecute, this.LohnverarbeitungAendernCanExecute);
      this.LohnverarbeitungLoeschenCommand = new RelayCommand(this.LohnverarbeitungLoeschenExecute, this.LohnverarbeitungLoeschenCanExecute);
      this.AktualisierenCommand = new RelayCommand(this.AktualisierenExecute, this.AktualisierenCanExecute);
      this.LohnverarbeitungBezeichnungAendernCommand = new RelayCommand(this.LohnverarbeitungBezeichnungAendernExecute, this.LohnverarbeitungBezeichnungAendernCanExecute);
      this.LohnverarbeitungFreigabeZahlungCommand = new RelayCommand(this.LohnverarbeitungFreigabeZahlungExecute, this.LohnverarbeitungFreigabeZahlungCanExecute);
      this.LohnverarbeitungMailDruckCommand = new RelayCommand(this.LohnverarbeitungMailDruckExecute, this.LohnverarbeitungMailDruckCanExecute);
    }

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand LohnverarbeitungNeuCommand { get; private set; }
    public RelayCommand LohnverarbeitungAendernCommand { get; private set; }
    public RelayCommand LohnverarbeitungLoeschenCommand { get; private set; }
    public RelayCommand AktualisierenCommand { get; private set; }
    public RelayCommand LohnverarbeitungBezeichnungAendernCommand { get; private set; }
    public RelayCommand LohnverarbeitungFreigabeZahlungCommand { get; private set; }
    public RelayCommand LohnverarbeitungMailDruckCommand { get; private set; }

    #endregion

    #region Property's

    /// <summary>
    /// Sets und gets das Kalenderjahr vorhanden im UCMainModulViewModel.GlobalSelectedKalenderjahr.
    /// </summary>
    public bool AktuellesKalenderjahrVorhanden
    {
      get
      {
        return _aktuellesKalenderjahrVorhanden;
      }

      set
      {
        // Assigning an equal value returns early, so no PropertyChanged is raised; all setters
        // below follow this pattern.
        if (_aktuellesKalenderjahrVorhanden == value)
        {
          return;
        }

        _aktuellesKalenderjahrVorhanden = value;
        this.OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
      }
    }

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
        this.OnPropertyChanged(NurAnzeigenPropertyName);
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
        this.OnPropertyChanged(NurAnzeigenInversPropertyName);
      }
    }

    /// <summary>
    /// Sets and gets the Text property.
    /// Changes to that property's value raise the PropertyChanged event. 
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
        this.OnPropertyChanged(TextPropertyName);
      }
    }

    /// <summary>
    /// Sets and gets the ButtonTextAendernAnzeigen property.
    /// Changes to that property's value raise the PropertyChanged event. 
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
        this.OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
      }
    }

    /// <summary>
    /// Sets and gets the ButtonTextAendernAnzeigenShortcut property.
    /// Changes to that property's value raise the PropertyChanged event. 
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
        this.OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
      }
    }

    /// <summary>
    /// Sets und gets den FontFamily.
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
        this.OnPropertyChanged(FontFamilyPropertyName);
      }
    }

    /// <summary>
    /// Sets und gets die ListLohnverarbeitung.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<AMAMOLOLohndatenKopf> ListLohnverarbeitung
    {
      get
      {
        return _listLohnverarbeitung;
      }

      set
      {
        // Compares references: assigning a new collection, as AlleLohnverarbeitungenLesen does,
        // raises PropertyChanged so the grid binds to the new instance, while edits inside the
        // same collection notify through the collection itself.
        if (_listLohnverarbeitung == value)
        {
          return;
        }

        _listLohnverarbeitung = value;
        this.OnPropertyChanged(ListLohnverarbeitungPropertyName);
      }
    }

    /// <summary>
    /// Sets und gets den AktuelleLohnverarbeiung.
    /// Changes to that property's value raise the PropertyChanged event. 
    /// </summary>
    public AMAMOLOLohndatenKopf AktuelleLohnverarbeitung
    {
      get
      {
        return _aktuelleLohnverarbeitung;
      }

      set
      {
        if (_aktuelleLohnverarbeitung == value)
        {
          return;
        }

        _aktuelleLohnverarbeitung = value;
        this.OnPropertyChanged(AktuelleLohnverarbeitungPropertyName);

        // These five commands test the selection in CanExecute, so each is asked to re-evaluate;
        // Neu and Aktualisieren do not depend on it and are left out.
        this.LohnverarbeitungAendernCommand.NotifyCanExecuteChanged();
        this.LohnverarbeitungLoeschenCommand.NotifyCanExecuteChanged();
        this.LohnverarbeitungBezeichnungAendernCommand.NotifyCanExecuteChanged();
        this.LohnverarbeitungFreigabeZahlungCommand.NotifyCanExecuteChanged();
        this.LohnverarbeitungMailDruckCommand.NotifyCanExecuteChanged();
      }
    }

    #endregion Property's

    /// <summary>
    /// OnLoaded!.
    /// </summary>
    private void OnLoaded()
    {
      this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

      // Unregistering before registering keeps repeated Loaded events from making Register throw
      // for an existing registration of this message type.
      IMessengerExtensions.Unregister<OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage>(WeakReferenceMessenger.Default, this);
      IMessengerExtensions.Register<OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage>(
        WeakReferenceMessenger.Default,
        this,
        (r, m) =>
        {
          // A changed payroll run elsewhere triggers a full reload for the current global calendar
          // year.
          this.OnChangedLOLonverarbeitungNeuLesen();
        });

      IMessengerExtensions.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(WeakReferenceMessenger.Default, this);
      IMessengerExtensions.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(
        WeakReferenceMessenger.Default,
        this,
        (r, m) =>
        {
          // A business-year change rechecks whether a year is set, reloads the list for the new
          // GLLOKalenderJahr and rebuilds the title, in that order.
          this.OnChangedLOGeschaeftsJahr();
        });

      // NurAnzeigen is set before the list is read and again afterwards; SetToolTipText below
      // reads the value from the second call.
      this.SetNurAnzeigen();

      // Reads from the database only when the list is empty, so returning to an already filled
      // view keeps its contents instead of querying again.
      if (this.ListLohnverarbeitung != null && this.ListLohnverarbeitung.Count == 0)
      {
        this.AlleLohnverarbeitungenLesen(AALGlobal.GLLOKalenderJahr);
        // After the read, SetFocus focuses the first row when there is one, otherwise it sends the
        // name of a button to focus.
        this.SetFocus();
      }

      this.SetNurAnzeigen();
      // Updates AktuellesKalenderjahrVorhanden from GLLOKalenderJahr.
      this.CheckAktuellesKalenderjahrVorhanden();

      this.SetTitel();
      this.SetToolTipText();
      // Resets the cursor, which AlleLohnverarbeitungenLesen may already have done.
      AALGlobal.SetMouseCursorToNull();
    }

    /// <summary>
    /// AbbruchExecute!.
    /// </summary>
    private void AbbruchExecute()
    {
      // Closing goes through a message to the main content view; this view model does not close
      // anything itself.
      this.CloseFenster();
    }

    /// <summary>
    /// LohnverarbeitungNeuExecute!.
    /// </summary>
    private void LohnverarbeitungNeuExecute()
    {
      // Becomes true when licensing is active and the mandant limit for the current calendar year
      // is reached; then only the finally block runs, resetting cursor and opacity.
      bool lizenzierungsuchaltung = false;

      try
      {
        // Lizenzierung Abfrage prüfung anzahl.
        if (AALGlobal.GLLizenzierungAktiv && AOULizenzierungXML.CheckLizenzierungAuspraegungLohnAnzahlMandantenErreicht(AALGlobal.GLLOKalenderJahr))
        {
          lizenzierungsuchaltung = true;
        }

        // Wenn die Lizenzgrenze nicht erreicht ist.
        if (lizenzierungsuchaltung == false)
        {
          // Fenster-Transparenz setzen.
          IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

          // Insurance-rate warnings are shown before the dialog, but they do not prevent the
          // creation dialog from opening.
          List<AALValidierungsMeldung> lstMeldungenVersSaetze = new List<AALValidierungsMeldung>();
          lstMeldungenVersSaetze = this.ValidierungKontrolleVersicherung();
          if (lstMeldungenVersSaetze != null && lstMeldungenVersSaetze.Count > 0)
          {
            AOUTools.AOUShowMsgBox(AOResource.VAL_Lohnlauf_Versicherungspraemiensaetze_aktuell_Titel, lstMeldungenVersSaetze);
          }

          WILohnverarbeitungErstellungView wILohnverarbeitungErstellungView = new WILohnverarbeitungErstellungView();
          WILohnverarbeitungErstellungViewModel windowContext = null;

          // A DataContext the view set itself is reused only when its type matches exactly;
          // otherwise a new view model is created and attached, so windowContext is never null
          // afterwards.
          if (wILohnverarbeitungErstellungView.DataContext != null && wILohnverarbeitungErstellungView.DataContext.GetType() == typeof(WILohnverarbeitungErstellungViewModel))
          {
            windowContext = (WILohnverarbeitungErstellungViewModel)wILohnverarbeitungErstellungView.DataContext;
          }
          else
          {
            windowContext = new WILohnverarbeitungErstellungViewModel();
            wILohnverarbeitungErstellungView.DataContext = windowContext;
          }

          // The creation dialog gets no start header, unlike the edit, rename and print dialogs,
          // which receive the selected one.
          windowContext.StartLohndatenKopf = null;
          wILohnverarbeitungErstellungView.Owner = Application.Current.MainWindow;
          wILohnverarbeitungErstellungView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
          windowContext.StartOwnerWindow = wILohnverarbeitungErstellungView;

          // ShowDialog blocks until the window is closed, so cleanup and the broadcast below run
          // after the user is done.
          wILohnverarbeitungErstellungView.ShowDialog();

          if (wILohnverarbeitungErstellungView is IAOCleanup aOViewBaseUserControlUI)
          {
            aOViewBaseUserControlUI.AOCleanup();
          }

          wILohnverarbeitungErstellungView = null;
          windowContext = null;
          // Sent after every dialog close, whether or not a run was created, so payroll statement
          // listeners reload.
          IMessengerExtensions.Send<OnChangedLOLohnabrechnung>(WeakReferenceMessenger.Default, new OnChangedLOLohnabrechnung());
        }
      }
      catch (Exception eLoader)
      {
        // Errors are only logged, not shown; the finally block still restores cursor and opacity.
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
        // 100 restores full opacity of the main window on every path, undoing the dimming sent
        // before the dialog.
        IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(100));
      }
    }

    /// <summary>
    /// LohnverarbeitungNeuCanExecute!.
    /// </summary>
    public bool LohnverarbeitungNeuCanExecute()
    {
      // Creation is always enabled here; the licensing limit is checked only when the command
      // runs.
      return true;
    }

    /// <summary>
    /// LohnverarbeitungAendernExecute!.
    /// </summary>
    private void LohnverarbeitungAendernExecute()
    {
      if (this.AktuelleLohnverarbeitung != null)
      {
        // prüfen ob der alte Systemdatensatz noch vorhanden ist.
        AMAMOLOLohndatenKopf pLohnverarbeitungPruef = null;

        // The context is disposed before the dialog opens, so no connection stays open while the
        // user works in the modal window.
        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
          AOMandantLohnContextCore.CheckDbConnectionOpen(context);
          pLohnverarbeitungPruef = AMADBLOLohndatenKopf.SelectOne(context, this.AktuelleLohnverarbeitung);
        }

        // falls nicht gefunden die Liste neu lesen.
        if (pLohnverarbeitungPruef != null)
        {
          // StartLohndaten works on a deep clone of the selection, so the list entry stays
          // unchanged until it is replaced with the freshly read header below.
          this.StartLohndaten();
          using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
          {
            AOMandantLohnContextCore.CheckDbConnectionOpen(context);
            if (this.AktuelleLohnverarbeitung != null)
            {
              // The header is read again after the dialog to pick up what was stored there, and
              // replacing the selected slot makes the grid show it.
              pLohnverarbeitungPruef = AMADBLOLohndatenKopf.SelectOne(context, this.AktuelleLohnverarbeitung);
              // If this second read returns null, SetLohndatenKopfInListe leaves the list
              // unchanged.
              this.SetLohndatenKopfInListe(pLohnverarbeitungPruef);
            }
          }
        }
        else
        {
          // Meldung ausgeben das der Datensatz nicht gefunden wurde und bereits gelöscht wurde.
          AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
        }
      }
    }

    /// <summary>
    /// LohnverarbeitungAendernCanExecute!.
    /// </summary>
    public bool LohnverarbeitungAendernCanExecute()
    {
      // Stays enabled in display-only mode; SetToolTipText then labels the button as show instead
      // of change.
      if (this.AktuelleLohnverarbeitung != null)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// LohnverarbeitungLoeschenExecute!.
    /// </summary>
    private void LohnverarbeitungLoeschenExecute()
    {
      if (this.AktuelleLohnverarbeitung != null)
      {
        // prüfen ob der alte Systemdatensatz noch vorhanden ist.
        AMAMOLOLohndatenKopf pLohnverarbeitungPruef = null;

        // Datenbankverbidung erstellen.
        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
          pLohnverarbeitungPruef = AMADBLOLohndatenKopf.SelectOne(context, this.AktuelleLohnverarbeitung);
        }

        // falls nicht gefunden die Liste neu lesen.
        if (pLohnverarbeitungPruef != null)
        {
          // The default answer is No, so confirming with Enter without choosing does not delete.
          if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnverarbeitung_Loeschen_Text, AOResource.MSG_Box_Lohnverarbeitung_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
          {
            try
            {
              AALGlobal.SetMouseCursorToWait();
              using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
              {
                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                // The run's employee payroll rows are copied into a list before the header is
                // deleted, so they are still at hand for removing the dependent base records
                // afterwards.
                List<AMAMOLOLohndatenMitarbeiter> pListeLohndaten = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(context, this.AktuelleLohnverarbeitung));
                // Flag tells whether the deletion was allowed; if not, Message is shown to the
                // user and SaveChanges is not called.
                AALStrukTest aALStrukTest = AMADBLOLohndatenKopf.Loeschen(context, this.AktuelleLohnverarbeitung);

                if (aALStrukTest.Flag == true)
                {
                  // Saved in two steps: first the header deletion, then the removal of the base
                  // records derived from the employee rows read above.
                  _ = context.SaveChanges();
                  AMADBLOLohndatenBasenNachAustrittEroeffnung.Loeschen(context, pListeLohndaten);
                  _ = context.SaveChanges();

                  // The licensing entry follows the newest remaining run of the current year; when
                  // no run is left in that year, the entry belonging to the deleted run is removed
                  // instead.
                  AMAMOLOLohndatenKopf pLohnverarbeitungNeusterLohnlauf = AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(context, AALGlobal.GLLOKalenderJahr, true);
                  if (pLohnverarbeitungNeusterLohnlauf != null)
                  {
                    // Eintrag Lizenzierung nachführen, oder löschen.
                    AAPDBLizenzierungLohn.LizenzierungLohnEintragNachfuehren(AALGlobal.GLAktuelleMandantenID, pLohnverarbeitungNeusterLohnlauf);
                  }
                  else
                  {
                    AAPDBLizenzierungLohn.LizenzierungLohnEintragLoschen(AALGlobal.GLAktuelleMandantenID, this.AktuelleLohnverarbeitung);
                  }

                  // Removed from the list only after the database work completed; if an exception
                  // is thrown first, the entry stays visible.
                  this.ListLohnverarbeitung.Remove(this.AktuelleLohnverarbeitung);

                  // Melden das sich etwas in der Liste geändert hat.
                  IMessengerExtensions.Send<OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage>(WeakReferenceMessenger.Default, new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());

                  // Melden das sich etwas in der Liste geändert hat.
                  IMessengerExtensions.Send<OnChangedLOUCQuellensteuerKorrekturenViewModelMessage>(WeakReferenceMessenger.Default, new OnChangedLOUCQuellensteuerKorrekturenViewModelMessage());

                  // Melden das sich etwas in der Liste geändert hat.
                  IMessengerExtensions.Send<OnChangedLOLohnabrechnung>(WeakReferenceMessenger.Default, new OnChangedLOLohnabrechnung());
                }
                else
                {
                  AALGlobal.SetMouseCursorToNull();
                  _ = WinUIMessageBox.Show(Application.Current.MainWindow, aALStrukTest.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                }
              }
            }
            catch (DbUpdateException eDbUpdate)
            {
              // The user sees the innermost error message plus a hint to check the log file, while
              // the full exception text goes to the log.
              StringBuilder stbText = new StringBuilder();
              _ = stbText.AppendLine(eDbUpdate.GetBaseException().Message);
              _ = stbText.AppendLine();
              _ = stbText.AppendLine(AOResource.MSG_Fehler_Logfile_kontrollieren);
              AALGlobalLog.Write(TraceLevel.Error, eDbUpdate.GetBaseException().ToString(), true);
              _ = WinUIMessageBox.Show(Application.Current.MainWindow, stbText.ToString(), AOResource.MSG_Datenbankfehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception eLoader)
            {
              AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
              // Any other exception is logged and also shown in full to the user.
              _ = WinUIMessageBox.Show(Application.Current.MainWindow, eLoader.GetBaseException().ToString(), AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
              // Runs on every path, including the refused deletion, where the cursor was already
              // reset before the message box.
              AALGlobal.SetMouseCursorToNull();
            }
          }
        }
        else
        {
          // Meldung ausgeben das der Datensatz nicht gefunden wurde und bereits gelöscht wurde.
          AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
        }
      }
    }

    /// <summary>
    /// LohnverarbeitungLoeschenCanExecute!.
    /// </summary>
    public bool LohnverarbeitungLoeschenCanExecute()
    {
      // Kontrolle! NurAnzeigen-Property ist True.
      if (this.NurAnzeigen == true)
      {
        // Display-only mode disables deletion regardless of the selection.
        return false;
      }

      // Enabled only for a selected run whose status is not Ausbezahlt; a null status also differs
      // from Ausbezahlt and enables deletion.
      if (this.AktuelleLohnverarbeitung != null && this.AktuelleLohnverarbeitung.AMALKVerarbeitungsStatus != (int?)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Ausbezahlt)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// AktualisierenExecute.
    /// </summary>
    private void AktualisierenExecute()
    {
      // Reloads the list for the current global calendar year; SetSelektierungAufErsteZeile then
      // focuses row 0 if there is one.
      this.AlleLohnverarbeitungenLesen(AALGlobal.GLLOKalenderJahr);
    }

    /// <summary>
    /// AktualisierenCanExecute!.
    /// </summary>
    public bool AktualisierenCanExecute()
    {
      return true;
    }

    /// <summary>
    /// LohnverarbeitungBezeichnungAendernExecute!.
    /// </summary>
    private void LohnverarbeitungBezeichnungAendernExecute()
    {
      try
      {
        // Fenster-Transparenz setzen.
        IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
        WILohnlaufBezeichnungView wILohnlaufBezeichnungView = new WILohnlaufBezeichnungView();
        WILohnlaufBezeichnungViewModel windowContext = null;

        // Same DataContext reuse rule as the creation dialog: an exact type match is reused,
        // otherwise a new view model is attached.
        if (wILohnlaufBezeichnungView.DataContext != null && wILohnlaufBezeichnungView.DataContext.GetType() == typeof(WILohnlaufBezeichnungViewModel))
        {
          windowContext = (WILohnlaufBezeichnungViewModel)wILohnlaufBezeichnungView.DataContext;
        }
        else
        {
          windowContext = new WILohnlaufBezeichnungViewModel();
          wILohnlaufBezeichnungView.DataContext = windowContext;
        }

        wILohnlaufBezeichnungView.Owner = Application.Current.MainWindow;
        wILohnlaufBezeichnungView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        windowContext.StartOwnerWindow = wILohnlaufBezeichnungView;

        // The new instance is immediately replaced by the selected header, so the dialog receives
        // the same object the list holds, not a copy as in StartLohndaten.
        windowContext.StartLohndatenKopf = new AMAMOLOLohndatenKopf();
        windowContext.StartLohndatenKopf = this.AktuelleLohnverarbeitung;

        // No reload follows this dialog; the list keeps the object the dialog was given.
        wILohnlaufBezeichnungView.ShowDialog();

        if (wILohnlaufBezeichnungView is IAOCleanup aOViewBaseUserControlUI)
        {
          aOViewBaseUserControlUI.AOCleanup();
        }

        wILohnlaufBezeichnungView = null;
        windowContext = null;
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
        IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(100));
      }
    }

    /// <summary>
    /// LohnverarbeitungBezeichnungAendernCanExecute!.
    /// </summary>
    public bool LohnverarbeitungBezeichnungAendernCanExecute()
    {
      // Kontrolle! NurAnzeigen-Property ist True.
      if (this.NurAnzeigen == true)
      {
        return false;
      }

      if (this.AktuelleLohnverarbeitung != null)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// LohnverarbeitungFreigabeZahlungExecute!.
    /// </summary>
    private void LohnverarbeitungFreigabeZahlungExecute()
    {
      try
      {
        // Default answer No, so nothing changes unless the user explicitly confirms.
        if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Text, AOResource.MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
        {
          AALGlobal.SetMouseCursorToWait();
          // AOLOTools sets the run to status ZahlungKontrolliert; failure comes back through Error
          // and Message rather than an exception.
          AALStrukError PAALStrukError = AOLOTools.SetStatusLohnlauf(this.AktuelleLohnverarbeitung, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.ZahlungKontrolliert, false);
          if (PAALStrukError.Error == true)
          {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Verarbeitung_Fehler + Environment.NewLine + PAALStrukError.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
          }
          // Runs even after an error: the same object is removed and re-inserted at its slot,
          // which refreshes and focuses its row.
          this.SetLohndatenKopfInListe(this.AktuelleLohnverarbeitung);

          // Melden das sich etwas in der Liste geändert hat.
          IMessengerExtensions.Send<OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage>(WeakReferenceMessenger.Default, new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
        }
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }

    /// <summary>
    /// LohnverarbeitungFreigabeZahlungCanExecute!.
    /// </summary>
    public bool LohnverarbeitungFreigabeZahlungCanExecute()
    {
      // Kontrolle! NurAnzeigen-Property ist True.
      if (this.NurAnzeigen == true)
      {
        return false;
      }

      // Kontrolle den Status wenn bereits ausbezahlt ist darf das nicht mehr aktiviert werden.
      if (this.AktuelleLohnverarbeitung != null && this.AktuelleLohnverarbeitung.AMALKVerarbeitungsStatus != (int?)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Ausbezahlt)
      {
        // Same status rule as deletion, so a null status also enables releasing the payment.
        return true;
      }

      return false;
    }

    /// <summary>
    /// LohnverarbeitungMailDruckExecute!.
    /// </summary>
    private void LohnverarbeitungMailDruckExecute()
    {
      try
      {
        if (this.AktuelleLohnverarbeitung != null)
        {
          // The null check repeats the CanExecute test in case the command is invoked without it.
          this.StartLohnabrechnungDruckMailWizard();
        }
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }

    /// <summary>
    /// LohnverarbeitungMailDruckCanExecute!.
    /// </summary>
    public bool LohnverarbeitungMailDruckCanExecute()
    {
      // Kontrolle! NurAnzeigen-Property ist True.
      if (this.NurAnzeigen == true)
      {
        return false;
      }

      if (this.AktuelleLohnverarbeitung != null)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// ValidierungKontrolleVersicherung!.
    /// </summary>
    public List<AALValidierungsMeldung> ValidierungKontrolleVersicherung()
    {
      // An empty list means no warnings; an exception is logged and the list built up to that
      // point is returned.
      List<AALValidierungsMeldung> lstMeldungen = new List<AALValidierungsMeldung>();
      AALValidierungsMeldung pAALValidierungsMeldung = null;

      try
      {
        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
          AOMandantLohnContextCore.CheckDbConnectionOpen(context);
          // Only a result of exactly zero adds the hint; any other count returns an empty list.
          if (AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(context, AALGlobal.GLLOKalenderJahr) == 0)
          {
            // Da es noch keine Lohnverarbeitung gibt, dürfen die Versicherungssätze nicht kontrolliert werden.
            // da es noch keine gibt.
            pAALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), (int)AMAMOEnumHinweiseBackend.Hinweis_20050_VersSatz_kein_Lohnlauf_kontroll);
            lstMeldungen.Add(pAALValidierungsMeldung);
            pAALValidierungsMeldung = null;
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }

      return lstMeldungen;
    }

    /// <summary>
    /// OnChangedLOLonverarbeitungNeuLesen!.
    /// </summary>
    private void OnChangedLOLonverarbeitungNeuLesen()
    {
      // Handler of the run-changed message; it reloads rather than patching a single entry.
      this.AlleLohnverarbeitungenLesen(AALGlobal.GLLOKalenderJahr);
    }

    /// <summary>
    /// OnChangedLOGeschaeftsJahr!.
    /// </summary>
    private void OnChangedLOGeschaeftsJahr()
    {
      this.CheckAktuellesKalenderjahrVorhanden();
      this.AlleLohnverarbeitungenLesen(AALGlobal.GLLOKalenderJahr);
      this.SetTitel();
    }

    /// <summary>
    /// CheckAktuellesKalenderjahrVorhanden!.
    /// </summary>
    private void CheckAktuellesKalenderjahrVorhanden()
    {
      // A calendar year of 0 sets the flag false; any other value sets it true.
      if (AALGlobal.GLLOKalenderJahr == 0)
      {
        this.AktuellesKalenderjahrVorhanden = false;
      }
      else
      {
        this.AktuellesKalenderjahrVorhanden = true;
      }
    }

    /// <summary>
    /// CloseFenster!.
    /// </summary>
    private void CloseFenster()
    {
      // The close request names the function UCLoherhebungMonat, and the main content view
      // decides which window to close.
      IMessengerExtensions.Send<AllCloseFensterExecuteUCMainModulContentViewMessage>(WeakReferenceMessenger.Default, new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.UCLoherhebungMonat));
    }

    /// <summary>
    /// SetNurAnzeigen!.
    /// </summary>
    private void SetNurAnzeigen()
    {
      // Reset to false first, so every permission result other than Anzeigen yields edit mode.
      this.NurAnzeigen = false;
      // Reads the security group id through Value, so the logged-in user must have one; the
      // permission is checked for the monthly payroll function in the payroll module.
      if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AALGlobal.AALAlleModule.Lohn, (int)AALGlobal.AALAlleFunktionen.UCLoherhebungMonat, (int)AALGlobal.AALAlleFunktionenLohnDarsichtGruppe.LohnverarbeitungMonatbasiert_Ansicht_im_Anzeige_Modus_oeffnen) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
      {
        this.NurAnzeigen = true;
      }

      // Kept as the exact negation so bindings can use either flag without a converter.
      this.NurAnzeigenInvers = !this.NurAnzeigen;
    }

    /// <summary>
    /// SetTitel!.
    /// </summary>
    private void SetTitel()
    {
      try
      {
        // The title is built from the calendar year text supplied by AOUTools; an exception only
        // logs and leaves the previous title.
        AALStrukKalenderjahr pAALStrukKalenderjahr = AOUTools.SetKalenderjahrText();

        if (pAALStrukKalenderjahr.KalenderjahrVorhanden == true)
        {
          // With a year, the title joins the resource text and the year text with " - "; without
          // one, only the text from SetKalenderjahrText is shown.
          this.Text = AOResource.TXT_Lohnverarbeitung + " - " + pAALStrukKalenderjahr.KalenderjahrText;
        }
        else
        {
          this.Text = pAALStrukKalenderjahr.KalenderjahrText;
        }
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// SetToolTipText!.
    /// </summary>
    private void SetToolTipText()
    {
      // Same resource choice for the label and its shortcut, so both always match the current
      // mode.
      if (this.NurAnzeigen == true)
      {
        this.ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
        this.ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
      }
      else
      {
        this.ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
        this.ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
      }
    }

    /// <summary>
    /// SetFocus!.
    /// </summary>
    private void SetFocus()
    {
      // A filled list focuses row 0; an empty list focuses the change button when something is
      // selected and the refresh button otherwise.
      if (this.ListLohnverarbeitung != null && this.ListLohnverarbeitung.Count > 0)
      {
        this.SetSelektierungAufErsteZeile();
      }
      else
      {
        if (this.AktuelleLohnverarbeitung != null)
        {
          IMessengerExtensions.Send<SetFocusEelementUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusEelementUCLohnverarbeitungViewMessage("buttonLohnlaufAendern"));
        }
        else
        {
          IMessengerExtensions.Send<SetFocusEelementUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusEelementUCLohnverarbeitungViewMessage("buttonLohnlaufAktualisieren"));
        }
      }
    }

    /// <summary>
    /// AddLohndatenKopfInListe!.
    /// </summary>
    /// <param name="pLohnverarbeitung">pLohnverarbeitung.</param>
    public void AddLohndatenKopfInListe(AMAMOLOLohndatenKopf pLohnverarbeitung)
    {
      // Appends at the end; for a list of 3 entries the new one lands at index 3, unless the same
      // object already occurs earlier, in which case IndexOf returns that first index.
      this.ListLohnverarbeitung.Add(pLohnverarbeitung);
      int idx = this.ListLohnverarbeitung.IndexOf(pLohnverarbeitung);
      IMessengerExtensions.Send<SetFocusedRowUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusedRowUCLohnverarbeitungViewMessage(idx));
    }

    /// <summary>
    /// SetLohndatenKopfInListe!.
    /// </summary>
    /// <param name="pLohnverarbeitung">pLohnverarbeitung.</param>
    /// <param name="pRowCursorSetzen">pRowCursorSetzen.</param>
    public void SetLohndatenKopfInListe(AMAMOLOLohndatenKopf pLohnverarbeitung, bool pRowCursorSetzen)
    {
      if (pLohnverarbeitung != null)
      {
        // The slot is found through the current selection, not the passed header: with the
        // selection at index 2, entry 2 is replaced; without a selection in the list, idx is -1
        // and nothing changes.
        int idx = this.ListLohnverarbeitung.IndexOf(this.AktuelleLohnverarbeitung);
        if (idx >= 0)
        {
          this.ListLohnverarbeitung.RemoveAt(idx);
          this.ListLohnverarbeitung.Insert(idx, pLohnverarbeitung);

          if (idx >= 0)
          {
            // With pRowCursorSetzen false the slot is replaced without moving the focused row.
            if (pRowCursorSetzen == true)
            {
              IMessengerExtensions.Send<SetFocusedRowUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusedRowUCLohnverarbeitungViewMessage(idx));
            }
          }
        }
      }
    }

    /// <summary>
    /// SetSelektierungAufErsteZeile!.
    /// </summary>
    private void SetSelektierungAufErsteZeile()
    {
      //// Lohnverarbeitung Auswählen, falls Liste gefüllt ist.
      if (this.ListLohnverarbeitung != null && this.ListLohnverarbeitung.Count > 0)
      {
        // Sends row 0 to the view, which moves the focus and with it the selection.
        IMessengerExtensions.Send<SetFocusedRowUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusedRowUCLohnverarbeitungViewMessage(0));
      }
    }

    /// <summary>
    /// SetLohndatenKopfInListe!.
    /// </summary>
    /// <param name="pLohndatenKopf">pLohndatenKopf.</param>
    public void SetLohndatenKopfInListe(AMAMOLOLohndatenKopf pLohndatenKopf)
    {
      if (pLohndatenKopf != null)
      {
        // Same replacement as the two-argument overload, but it always focuses the replaced row.
        int idx = this.ListLohnverarbeitung.IndexOf(this.AktuelleLohnverarbeitung);
        if (idx >= 0)
        {
          this.ListLohnverarbeitung.RemoveAt(idx);
          this.ListLohnverarbeitung.Insert(idx, pLohndatenKopf);
          IMessengerExtensions.Send<SetFocusedRowUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusedRowUCLohnverarbeitungViewMessage(idx));
        }
      }
    }

    /// <summary>
    /// AlleLohnverarbeitungenLesen!.
    /// </summary>
    /// <param name="pJahr">pJahr.</param>
    private void AlleLohnverarbeitungenLesen(int pJahr)
    {
      // The wait cursor is set before the try block, and the finally block always resets it.
      AALGlobal.SetMouseCursorToWait();
      try
      {
        // Cleared before the query, so if the read throws the list stays empty instead of showing
        // runs of a previous year.
        this.ListLohnverarbeitung.Clear();
        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
          // SelectAll returns a new collection that replaces the instance; the setter then
          // notifies the view, and the disposed context is no longer needed.
          this.ListLohnverarbeitung = AMADBLOLohndatenKopf.SelectAll(context, pJahr);
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
      finally
      {
        // Runs in finally, so after a reload, successful or not, row 0 is focused when the list
        // has entries, and nothing is sent when it is empty.
        this.SetSelektierungAufErsteZeile();

        AALGlobal.SetMouseCursorToNull();
      }
    }

    /// <summary>
    /// StartLohndaten!.
    /// </summary>
    private void StartLohndaten()
    {
      try
      {
        // Setzt den MauszeigerSchaltet ihn 'Sanduhr'.
        AALGlobal.SetMouseCursorToWait();

        // Fenster-Transparenz setzen.
        IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

        WILohndatenView pWILohndatenView = new WILohndatenView();
        WILohndatenViewModel windowContext = null;

        if (pWILohndatenView.DataContext != null && pWILohndatenView.DataContext.GetType() == typeof(WILohndatenViewModel))
        {
          windowContext = (WILohndatenViewModel)pWILohndatenView.DataContext;
        }
        else
        {
          windowContext = new WILohndatenViewModel();
          pWILohndatenView.DataContext = windowContext;
        }

        // The dialog is started in its Standard call mode.
        windowContext.StartAufrufAus = AMAMOEnumAufrufLohndatenMitarbeiterDetail.Standard;
        // DeepClone hands the dialog a copy, so changes inside it do not touch the list entry; a
        // selection is required here, and LohnverarbeitungAendernExecute reloads the header
        // afterwards.
        windowContext.StartLohndatenKopf = this.AktuelleLohnverarbeitung.DeepClone<AMAMOLOLohndatenKopf>();

        pWILohndatenView.Owner = Application.Current.MainWindow;
        pWILohndatenView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        // Wiederherstellen der ursprünglichen Werte bei Width Height aus der XML.
        this.RestoreFromXML(pWILohndatenView);

        windowContext.StartOwnerWindow = pWILohndatenView;

        // The saved size is applied before the dialog is shown, and the size and position are
        // written back after it closes.
        pWILohndatenView.ShowDialog();

        // Top Left Width Height in die XML schreiben.
        this.WriteToXML(pWILohndatenView);

        // Cleanup runs only when the view implements IAOCleanup.
        if (pWILohndatenView is IAOCleanup aOViewBaseUserControlUI)
        {
          aOViewBaseUserControlUI.AOCleanup();
        }

        windowContext = null;
        pWILohndatenView = null;
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        // Setzt den Mauszeiger auf 'Normal'.
        AALGlobal.SetMouseCursorToNull();

        // Fenster auf 100% setzen.
        IMessengerExtensions.Send<OpacityChangedUCMainModuleViewModelMessage>(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(100));
      }
    }

    /// <summary>
    /// RestoreFromXML!.
    /// </summary>
    /// <param name="pWindow">pWindow.</param>
    private void RestoreFromXML(WILohndatenView pWindow)
    {
      // No configured file name leaves the window at its own size; a configured but missing file
      // gives the defaults below.
      string xmlFile = string.Empty;

      // XML-Name holen.
      xmlFile = AALGlobal.GLBenutzerKonfiguartionsXmlLOLohndaten;

      if (!string.IsNullOrEmpty(xmlFile))
      {
        //// Prüfen ob das File Existiert!
        if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + xmlFile) == true)
        {
          try
          {
            XmlReader reader = XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + xmlFile);
            // Every element named DXWindow sets the size, so with several the last one wins; Top
            // and Left, which WriteToXML also stores, are not read, and the window stays centered
            // on its owner.
            while (reader.Read())
            {
              if (reader.Name == "DXWindow")
              {
                pWindow.Width = Convert.ToDouble(reader.GetAttribute("Width"));
                pWindow.Height = Convert.ToDouble(reader.GetAttribute("Height"));
              }
            }

            reader.Close();
          }
          catch (Exception eLoader)
          {
            AALGlobalLog.Write(TraceLevel.Error, eLoader.Message, true);
          }
        }
        else
        {
          //// Kann nicht geöffnet werden die Standardwerte setzen.
          pWindow.Height = 700;
          // Defaults are 1200 wide and 700 high, centered on the owner window.
          pWindow.Width = 1200;
          pWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
      }
    }

    /// <summary>
    /// WriteToXML!.
    /// </summary>
    /// <param name="pWindow">pWindow.</param>
    private void WriteToXML(WILohndatenView pWindow)
    {
      string xmlFile = string.Empty;

      try
      {
        // The configuration folder is created on first use so the XmlWriter can create the file in
        // it.
        if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
        {
          _ = Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
        }

        // XML-Name holen.
        xmlFile = AALGlobal.GLBenutzerKonfiguartionsXmlLOLohndaten;
        if (!string.IsNullOrEmpty(xmlFile))
        {
          // The file is overwritten on each dialog close with one DXWindow element carrying Top,
          // Left, Width and Height as written by WritePropertyToXML.
          XmlWriter writer = XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + xmlFile);
          writer.WriteStartElement("DXWindow");

          pWindow.WritePropertyToXML(writer, Window.TopProperty, "Top");
          pWindow.WritePropertyToXML(writer, Window.LeftProperty, "Left");
          pWindow.WritePropertyToXML(writer, FrameworkElement.WidthProperty, "Width");
          pWindow.WritePropertyToXML(writer, FrameworkElement.HeightProperty, "Height");

          // Close ends the element and flushes the file; exceptions are logged and the file is
          // left as far as it got.
          writer.Close();
        }
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.Message, true);
      }
    }

    /// <summary>
    /// SetLohndatenkopfInListe!.
    /// </summary>
    /// <param name="pLohndatenKopf">pLohndatenKopf.</param>
    public void SetLohndatenkopfInListe(AMAMOLOLohndatenKopf pLohndatenKopf)
    {
      // Replaces the selected slot with whatever is passed, including null, and focuses that row;
      // nothing changes when the selection is not in the list.
      int idx = this.ListLohnverarbeitung.IndexOf(this.AktuelleLohnverarbeitung);
      if (idx >= 0)
      {
        this.ListLohnverarbeitung.RemoveAt(idx);
        this.ListLohnverarbeitung.Insert(idx, pLohndatenKopf);
        IMessengerExtensions.Send<SetFocusedRowUCLohnverarbeitungViewMessage>(WeakReferenceMessenger.Default, new SetFocusedRowUCLohnverarbeitungViewMessage(idx));
      }
    }

    /// <summary>
    /// StartLohnabrechnungDruckMailWizard!.
    /// </summary>
    private void StartLohnabrechnungDruckMailWizard()
    {
      try
      {
        WILohnabrechungDruckMailView pWILohnabrechnungDruckMailView = new WILohnabrechungDruckMailView();
        WILohnabrechungDruckMailViewModel windowContext = null;

        if (pWILohnabrechnungDruckMailView.DataContext != null && pWILohnabrechnungDruckMailView.DataContext.GetType() == typeof(WILohnabrechungDruckMailViewModel))
        {
          windowContext = (WILohnabrechungDruckMailViewModel)pWILohnabrechnungDruckMailView.DataContext;
        }
        else
        {
          windowContext = new WILohnabrechungDruckMailViewModel();
          pWILohnabrechnungDruckMailView.DataContext = windowContext;
        }

        // The wizard receives the selected header itself, not a copy.
        windowContext.StartLohndatenKopf = this.AktuelleLohnverarbeitung;
        pWILohnabrechnungDruckMailView.Owner = Application.Current.MainWindow;
        pWILohnabrechnungDruckMailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        // No list refresh follows; only cleanup and the cursor reset in finally run after the
        // wizard closes.
        pWILohnabrechnungDruckMailView.ShowDialog();

        if (pWILohnabrechnungDruckMailView is IAOCleanup aOViewBaseUserControlUI)
        {
          aOViewBaseUserControlUI.AOCleanup();
        }

        pWILohnabrechnungDruckMailView = null;
        windowContext = null;
      }
      catch (Exception eLoader)
      {
        AALGlobalLog.Write(TraceLevel.Error, eLoader.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }

    /// <summary>
    /// AOCleanup!.
    /// </summary>
    public void AOCleanup()
    {
      // Clears the list and removes both OnLoaded subscriptions, then every registration of this
      // recipient on its Messenger, including the set-or-add subscription from the constructor.
      this.ListLohnverarbeitung.Clear();
      IMessengerExtensions.Unregister<OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage>(WeakReferenceMessenger.Default, this);
      IMessengerExtensions.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(WeakReferenceMessenger.Default, this);
      this.Messenger.UnregisterAll(this);
      // OnDeactivated is the ObservableRecipient hook that by default unregisters all messages of
      // this recipient; it is called directly instead of through IsActive.
      this.OnDeactivated();
    }
  }
}
