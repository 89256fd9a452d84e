/*
 * Holds the bindable state of a view model that shows and edits one employee's payroll data:
 * command slots, start values passed in by the caller, display texts, visibility and lock flags,
 * foreign-currency rates, withholding-tax workdays, and the lists behind the wage-type and detail
 * grids. Almost every property follows one pattern: compare the value with the backing field,
 * return on equality, store it, then raise PropertyChanged under a name constant. A few setters do
 * more. Setting AktuelleMitarbeiterID above zero reloads the employee through one database
 * context. Choosing a rate feeds Kurs, which re-evaluates a command. Selecting a wage-type line or
 * detail recomputes the AllowFocus flags. The two workday setters notify each other and mark
 * themselves as edited. Because the reload reads StartLohndatenKopf, that header has to be set
 * before an employee ID is assigned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Felder

        #endregion Felder

        #region Eigenschaften

        #region RelayCommands

        /// <summary>
        /// The command properties have private setters, so only this class can assign them, and
        /// they hold null until it does. Each is typed to the event-args or row object the view
        /// passes in, so a binding that delivers another argument type does not match the command.
        /// </summary>
        public RelayCommand<AALStrukLohndatenZeile> LohnzeileTextBearbeitenCommand
        {
            get;
            private set;
        }
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedDetailCommand
        {
            get;
            private set;
        }
        public RelayCommand<AOLOCanceledEventArgs> FocusedRowChangingCommand
        {
            get;
            private set;
        }
        public RelayCommand<FocusedRowChangedEventArgs> FocusedRowChangedCommand
        {
            get;
            private set;
        }
        public RelayCommand<RowEventArgs> MasterRowExpandedCommand
        {
            get;
            private set;
        }
        public RelayCommand<GridColumnDataEventArgs> GridCustomUnboundColumnDataCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// The routed-event variant receives the raw WPF click arguments rather than a model
        /// object, so its handler has no row context beyond what it reads from the event.
        /// </summary>
        public RelayCommand<RoutedEventArgs> HelpClickQSTDetailCommand
        {
            get;
            private set;
        }
        #endregion RelayCommands

        #region startwerte
        /// <summary>
        /// Window is a reference type, so the guard compares references; assigning the window that
        /// is already stored raises no notification.
        /// </summary>
        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }
            set
            {
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                this.OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// The enum guard compares underlying values, so reassigning the same call origin is
        /// ignored.
        /// </summary>
        public AMAMOEnumAufrufLohndatenMitarbeiterDetail StartAufrufAus
        {
            get { return _startAufrufAus; }
            set
            {
                if (_startAufrufAus == value)
                {
                    return;
                }

                _startAufrufAus = value;
                this.OnPropertyChanged(StartAufrufAusPropertyName);
            }
        }

        /// <summary>
        /// The employee reload triggered by AktuelleMitarbeiterID passes this header, not
        /// LohndatenKopf, to GetMitarbeiter, LohndatenLesen and NichtZugeteilteLohnartenLesen.
        /// Setting it alone loads nothing, and changing it after an employee is loaded only takes
        /// effect at the next ID change.
        /// </summary>
        public AMAMOLOLohndatenKopf StartLohndatenKopf
        {
            get { return _startLohndatenkopf; }
            set
            {
                if (_startLohndatenkopf == value)
                {
                    return;
                }

                _startLohndatenkopf = value;
                this.OnPropertyChanged(StartLohndatenKopfPropertyName);
            }
        }

        /// <summary>
        /// Unlike AktuelleMitarbeiterID, this setter only stores and notifies; changing the start
        /// ID triggers no database access.
        /// </summary>
        public int StartMitarbeiterID
        {
            get { return _startMitarbeiterID; }
            set
            {
                if (_startMitarbeiterID == value)
                {
                    return;
                }

                _startMitarbeiterID = value;
                this.OnPropertyChanged(StartMitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// The guard compares list references, so adding or removing IDs inside the same list
        /// raises no notification; only assigning a different instance or null does.
        /// </summary>
        public List<int> StartListMitarbeiterID
        {
            get { return _startListMitarbeiterID; }
            set
            {
                if (_startListMitarbeiterID == value)
                {
                    return;
                }

                _startListMitarbeiterID = value;
                this.OnPropertyChanged(StartListMitarbeiterIDPropertyName);
            }
        }
        #endregion startwerte

        #region texte, button
        /// <summary>
        /// String equality compares content, so setting an equal title raises nothing even when it
        /// is a different string instance.
        /// </summary>
        public string Titel
        {
            get { return _titel; }
            set
            {
                if (_titel == value)
                {
                    return;
                }

                _titel = value;
                this.OnPropertyChanged(TitelPropertyName);
            }
        }

        public string Text
        {
            get { return _text; }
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
        /// Both selection setters read this flag when computing the AllowFocus values, but changing
        /// it does not recompute them; the new value only takes effect at the next change of
        /// SelectedMitarbeiterLA or SelectedMitarbeiterLADetail.
        /// </summary>
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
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
        /// Kept in its own field; nothing here derives it from NurAnzeigen, so whoever sets one
        /// also has to set the other for bindings on both to agree.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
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
        /// Like NurAnzeigen, this flag blocks focus on every amount column and on detail amounts
        /// when a selection is made, whatever the wage type's own lock settings are.
        /// </summary>
        public bool NurAnzeigenOderNichtMutierbar
        {
            get { return _nurAnzeigenOderNichtMutierbar; }
            set
            {
                if (_nurAnzeigenOderNichtMutierbar == value)
                {
                    return;
                }

                _nurAnzeigenOderNichtMutierbar = value;
                this.OnPropertyChanged(NurAnzeigenOderNichtMutierbarPropertyName);
            }
        }

        /// <summary>
        /// A plain bool, not a Visibility value, so the view has to convert it; it is not tied to
        /// NichtMutierbarText and is not set when that text changes.
        /// </summary>
        public bool IsVisibilityNichtMutierbarText
        {
            get { return _isVisibilityNichtMutierbarText; }
            set
            {
                if (_isVisibilityNichtMutierbarText == value)
                {
                    return;
                }

                _isVisibilityNichtMutierbarText = value;
                this.OnPropertyChanged(IsVisibilityNichtMutierbarTextPropertyName);
            }
        }

        /// <summary>
        /// Setting the text does not make it visible; IsVisibilityNichtMutierbarText is switched on
        /// its own.
        /// </summary>
        public string NichtMutierbarText
        {
            get { return _nichtMutierbarText; }
            set
            {
                if (_nichtMutierbarText == value)
                {
                    return;
                }

                _nichtMutierbarText = value;
                this.OnPropertyChanged(NichtMutierbarTextPropertyName);
            }
        }

        /// <summary>
        /// Only stored and notified; no other setter here reads it.
        /// </summary>
        public bool NeuModus
        {
            get { return _neuModus; }
            set
            {
                if (_neuModus == value)
                {
                    return;
                }

                _neuModus = value;
                this.OnPropertyChanged(NeuModusPropertyName);
            }
        }

        /// <summary>
        /// The label and its shortcut text are separate properties, so changing one leaves the
        /// other as it was.
        /// </summary>
        public string ButtonTextAendernAnzeigen
        {
            get { return _ButtonTextAendernAnzeigen; }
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
        /// Stored independently of ButtonTextAendernAnzeigen; an empty string and null are
        /// different values to the guard.
        /// </summary>
        public string ButtonTextAendernAnzeigenShortcut
        {
            get { return _buttonTextAendernAnzeigenShortcut; }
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
        #endregion texte, button

        /// <summary>
        /// Only stored; the grid or view decides what to do with it.
        /// </summary>
        public bool EnterKeyTraversal
        {
            get { return _enterKeyTraversal; }
            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;
                this.OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// The employee reload does not read this header, so assigning it does not change which
        /// data is loaded for AktuelleMitarbeiterID.
        /// </summary>
        public AMAMOLOLohndatenKopf LohndatenKopf
        {
            get { return _lohndatenKopf; }
            set
            {
                if (_lohndatenKopf == value)
                {
                    return;
                }

                _lohndatenKopf = value;
                this.OnPropertyChanged(LohndatenKopfPropertyName);
            }
        }
        /// <summary>
        /// Reference guard: assigning the same entity instance again raises nothing, even if its
        /// fields were changed in place.
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter
        {
            get { return _lohndatenMitarbeiter; }
            set
            {
                if (_lohndatenMitarbeiter == value)
                {
                    return;
                }

                _lohndatenMitarbeiter = value;
                this.OnPropertyChanged(LohndatenMitarbeiterPropertyName);
            }
        }

        /// <summary>
        /// Stored as text, so the guard compares characters; values such as "1" and "01" count as
        /// different.
        /// </summary>
        public string LaufNr
        {
            get { return _laufNr; }
            set
            {
                if (_laufNr == value)
                {
                    return;
                }

                _laufNr = value;
                this.OnPropertyChanged(LaufNrPropertyName);
            }
        }
        /// <summary>
        /// Setting the period does not update AbrechungsPeriodeText; the two are kept in step only
        /// by whoever assigns them.
        /// </summary>
        public AMAMOLOAbrechnungsPeriode AbrechnungsPeriode
        {
            get { return _abrechnungsPeriode; }
            set
            {
                if (_abrechnungsPeriode == value)
                {
                    return;
                }

                _abrechnungsPeriode = value;
                this.OnPropertyChanged(AbrechnungsPeriodePropertyName);
            }
        }
        /// <summary>
        /// Plain display text that is not derived from AbrechnungsPeriode.
        /// </summary>
        public string AbrechungsPeriodeText
        {
            get { return _abrechungsPeriodeText; }
            set
            {
                if (_abrechungsPeriodeText == value)
                {
                    return;
                }

                _abrechungsPeriodeText = value;
                this.OnPropertyChanged(AbrechungsPeriodeTextPropertyName);
            }
        }

        /// <summary>
        /// Visibility has three states, so switching between Hidden and Collapsed counts as a
        /// change and raises a notification.
        /// </summary>
        public Visibility VisibilityFremdwaehrung
        {
            get { return _visibilityFremdwaehrung; }
            set
            {
                if (_visibilityFremdwaehrung == value)
                {
                    return;
                }

                _visibilityFremdwaehrung = value;
                this.OnPropertyChanged(VisibilityFremdwaehrungPropertyName);
            }
        }

        /// <summary>
        /// Replacing the rate list does not clear SelectedFremdwaehrungsKurs or Kurs, so the
        /// selection can still point to a rate that is no longer in the new list.
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListFremdwaehrungsKurs
        {
            get { return _listFremdwaehrungsKurs; }
            set
            {
                if (_listFremdwaehrungsKurs == value)
                {
                    return;
                }

                _listFremdwaehrungsKurs = value;
                this.OnPropertyChanged(ListFremdwaehrungsKursPropertyName);
            }
        }
        public AALStrukKursFW SelectedFremdwaehrungsKurs
        {
            get { return _selectedFremdwaehrungsKurs; }
            set
            {
                if (_selectedFremdwaehrungsKurs == value)
                {
                    return;
                }

                _selectedFremdwaehrungsKurs = value;
                this.OnPropertyChanged(SelectedFremdwaehrungsKursPropertyName);

                // Picking a rate copies its value into Kurs; clearing the selection clears Kurs,
                // which also re-evaluates the foreign-currency amount command.
                if (_selectedFremdwaehrungsKurs != null)
                {
                    // Example: choosing a rate whose Kurs is 1.0850 sets Kurs to 1.0850 and,
                    // through the Kurs setter, refreshes the command. If the newly chosen rate
                    // carries the same Kurs as before, the Kurs guard returns early and the
                    // command is not refreshed.
                    this.Kurs = _selectedFremdwaehrungsKurs.Kurs;
                }
                else
                {
                    this.Kurs = null;
                }
            }
        }

        /// <summary>
        /// Not derived from the selected rate here; choosing a rate leaves the ISO code as it was.
        /// </summary>
        public string WaehrungISOCode
        {
            get { return _waehrungISOCode; }
            set
            {
                if (_waehrungISOCode == value)
                {
                    return;
                }

                _waehrungISOCode = value;
                this.OnPropertyChanged(WaehrungISOCodePropertyName);
            }
        }

        public decimal? Kurs
        {
            get { return _kurs; }
            set
            {
                // Nullable comparison: null == null is true, so clearing a rate that is already
                // empty stops here without refreshing the command.
                if (_kurs == value)
                {
                    return;
                }

                // AuszahlungFWBetragBerechnenCommand must already be assigned before Kurs first
                // changes, including indirectly through SelectedFremdwaehrungsKurs, because the
                // call below dereferences it.
                _kurs = value;
                this.OnPropertyChanged(KursPropertyName);

                // The foreign-currency payout calculation depends on a rate being present, so its
                // command is re-evaluated on each change, including to null.
                this.AuszahlungFWBetragBerechnenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Three states: null, false and true are all distinct to the guard, so moving from null to
        /// false raises a notification.
        /// </summary>
        public bool? EingabeIstGesperrt
        {
            get { return _eingabeIstGesperrt; }
            set
            {
                if (_eingabeIstGesperrt == value)
                {
                    return;
                }

                _eingabeIstGesperrt = value;
                this.OnPropertyChanged(EingabeIstGesperrtPropertyName);
            }
        }
        /// <summary>
        /// Reference guard on the entity; this setter does not reload anything.
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter
        {
            get { return _mitarbeiter; }
            set
            {
                if (_mitarbeiter == value)
                {
                    return;
                }

                _mitarbeiter = value;
                this.OnPropertyChanged(MitarbeiterPropertyName);
            }
        }
        /// <summary>
        /// Display text only; it is not rebuilt from Mitarbeiter when that property changes.
        /// </summary>
        public string MitarbeiterText
        {
            get { return _mitarbeiterText; }
            set
            {
                if (_mitarbeiterText == value)
                {
                    return;
                }

                _mitarbeiterText = value;
                this.OnPropertyChanged(MitarbeiterTextPropertyName);
            }
        }
        /// <summary>
        /// Independent of VisibilityMitarbeiterEinAustrittText; setting text here does not show it.
        /// </summary>
        public string MitarbeiterEinAustrittText
        {
            get { return _mitarbeiterEinAustrittText; }
            set
            {
                if (_mitarbeiterEinAustrittText == value)
                {
                    return;
                }

                _mitarbeiterEinAustrittText = value;
                this.OnPropertyChanged(MitarbeiterEinAustrittTextPropertyName);
            }
        }
        /// <summary>
        /// Controls only whether the entry and exit text is shown and leaves its content unchanged.
        /// </summary>
        public Visibility VisibilityMitarbeiterEinAustrittText
        {
            get { return _visibilityMitarbeiterEinAustrittText; }
            set
            {
                if (_visibilityMitarbeiterEinAustrittText == value)
                {
                    return;
                }

                _visibilityMitarbeiterEinAustrittText = value;
                this.OnPropertyChanged(VisibilityMitarbeiterEinAustrittTextPropertyName);
            }
        }
        public int AktuelleMitarbeiterID
        {
            get { return _aktuelleMitarbeiterID; }
            set
            {
                // Reassigning the current ID does not reload. To refresh the same employee the
                // value must change first, for example to 0 and back, since 0 is stored without
                // loading.
                if (_aktuelleMitarbeiterID == value)
                {
                    return;
                }

                _aktuelleMitarbeiterID = value;
                // The notification is raised before the load, so listeners see the new ID while
                // the previous employee's data is still in place.
                this.OnPropertyChanged(AktuelleMitarbeiterIDPropertyName);

                // Only IDs above zero trigger a reload; setting zero or a negative ID just stores
                // the value and leaves the previously loaded employee data on screen.
                if (_aktuelleMitarbeiterID > 0)
                {
                    // Any failure while loading is logged and swallowed, so the view can be left
                    // partly updated: fields set before the exception keep their new values while
                    // later steps are skipped.
                    try
                    {
                        // The edit flags are reset first because the loading below can set the
                        // workday properties, whose setters mark them as edited; resetting here
                        // keeps a fresh load from counting as a user edit only if the loaders do
                        // not set them, so keep this order in mind when moving these lines.
                        MDataEditQSTAnzahlEffArbeitstage = false;
                        MDataEditQSTAnzahlMaxArbeitstage = false;

                        // Dates are cleared before the load so that an employee without stored
                        // dates does not inherit the dates of the previously shown employee.
                        this.AbrechnungsDatum = null;
                        this.AuszahlungsDatum = null;

                        // One context serves the whole reload and is disposed at the end of the
                        // using block, so nothing loaded here should rely on lazy loading after
                        // this method returns.
                        using (var dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The connection is checked and opened before the first query so every
                            // read below runs on the same open connection.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // The employee is read against StartLohndatenKopf, not LohndatenKopf,
                            // so the start header must be set before AktuelleMitarbeiterID is
                            // assigned.
                            GetMitarbeiter(dbContext, this.AktuelleMitarbeiterID, this.StartLohndatenKopf);

                            // Clearing the existing children and the detail selections first keeps
                            // the grids from showing rows or a selection that belong to the
                            // previous employee while the new lists are built.
                            this.ListMitarbeiterKinder.Clear();
                            // This goes through the SelectedMitarbeiterLADetail setter: null
                            // leaves AllowFocusBetragDetail unchanged but re-evaluates
                            // MitarbeiterLohnartEntfernenCommand.
                            this.SelectedMitarbeiterLADetail = null;
                            // The two withholding-tax detail selections only notify when cleared;
                            // they affect neither focus nor commands.
                            this.SelectedMitarbeiterLADetailQSTKorrektur = null;
                            this.SelectedMitarbeiterLADetailQSTAbzug = null;

                            // The cleared collection is replaced by a new instance here, so
                            // bindings follow through the property change notification rather than
                            // through the collection itself.
                            this.ListMitarbeiterKinder = GetMitarbeiterKinder(dbContext, this.AktuelleMitarbeiterID);

                            // Wage-type lines must be read before they are copied;
                            // LohndatenKopieren works on the lines that LohndatenLesen just
                            // produced.
                            LohndatenLesen(dbContext, this.StartLohndatenKopf);
                            // LohndatenKopieren receives no context argument, unlike the readers
                            // around it.
                            LohndatenKopieren();

                            // Expansion state refers to rows of the previous employee, so both
                            // lists are emptied after the new lines are loaded; these lists must
                            // already exist or this throws and the rest of the reload is skipped.
                            this.ListExpandedItems.Clear();
                            this.ListeMerkeExpanded.Clear();

                            // Wage types not yet assigned are read last because they depend on
                            // which lines the employee already has after LohndatenLesen.
                            NichtZugeteilteLohnartenLesen(dbContext, this.StartLohndatenKopf, _aktuelleMitarbeiterID);

                            // The title is built after all data is loaded so it reflects the new
                            // employee.
                            SetTitel();
                        }
                    }
                    catch (Exception exc)
                    {
                        // The base exception is logged because exceptions from the database layer
                        // are often wrapped and the inner one carries the actual cause.
                        AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
                    }
                }
            }
        }
        /// <summary>
        /// Only stored and notified; nothing here links it to the other visibility flags.
        /// </summary>
        public bool IsVisibleLohnabrechnungKontrolliert
        {
            get { return _isVisibleLohnabrechnungKontrolliert; }
            set
            {
                if (_isVisibleLohnabrechnungKontrolliert == value)
                {
                    return;
                }

                _isVisibleLohnabrechnungKontrolliert = value;
                this.OnPropertyChanged(IsVisibleLohnabrechnungKontrolliertPropertyName);
            }
        }

        /// <summary>
        /// Independent bool flag; it does not change any list or command when toggled.
        /// </summary>
        public bool IsVisibleMehrfachzahlung
        {
            get { return _isVisibleMehrfachzahlung; }
            set
            {
                if (_isVisibleMehrfachzahlung == value)
                {
                    return;
                }

                _isVisibleMehrfachzahlung = value;
                this.OnPropertyChanged(IsVisibleMehrfachzahlungPropertyName);
            }
        }

        /// <summary>
        /// Nullable DateTime equality includes the time part, so the same day with a different time
        /// counts as a change; the reload sets this to null before loading.
        /// </summary>
        public DateTime? AbrechnungsDatum
        {
            get { return _abrechnungsDatum; }
            set
            {
                if (_abrechnungsDatum == value)
                {
                    return;
                }

                _abrechnungsDatum = value;
                this.OnPropertyChanged(AbrechnungsDatumPropertyName);
            }
        }

        /// <summary>
        /// Same rules as AbrechnungsDatum: it is cleared at each reload and compared including
        /// time.
        /// </summary>
        public DateTime? AuszahlungsDatum
        {
            get { return _auszahlungsDatum; }
            set
            {
                if (_auszahlungsDatum == value)
                {
                    return;
                }

                _auszahlungsDatum = value;
                this.OnPropertyChanged(AuszahlungsDatumPropertyName);
            }
        }

        /// <summary>
        /// Plain display text with a content-based guard.
        /// </summary>
        public string HinweistextLohnabrechnung
        {
            get { return _hinweistextLohnabrechnung; }
            set
            {
                if (_hinweistextLohnabrechnung == value)
                {
                    return;
                }

                _hinweistextLohnabrechnung = value;
                this.OnPropertyChanged(HinweistextLohnabrechnungPropertyName);
            }
        }
        public int? QSTAnzahlEffArbeitstageCH
        {
            get { return _qstAnzahlEffArbeitstageCH; }
            set
            {
                // Nullable comparison: going from null to 0 is a change and sets the edit flag,
                // while setting 21 when 21 is stored returns early and leaves
                // MDataEditQSTAnzahlEffArbeitstage as it was.
                if (_qstAnzahlEffArbeitstageCH == value)
                {
                    return;
                }

                _qstAnzahlEffArbeitstageCH = value;
                // Effective and maximum workdays are validated against each other, so a change to
                // one also raises the notification for the other to refresh its error state.
                this.OnPropertyChanged(QSTAnzahlEffArbeitstageCHPropertyName);
                this.OnPropertyChanged(QSTAnzahlMaxArbeitstageCHPropertyName);

                // Any actual change marks the effective workdays as edited, including changes made
                // by code rather than by the user.
                MDataEditQSTAnzahlEffArbeitstage = true;
            }
        }
        /// <summary>
        /// The tooltip is not updated by the workday setters; it changes only when assigned
        /// directly.
        /// </summary>
        public string QSTAnzahlEffArbeitstageCHTooltip
        {
            get { return _QSTAnzahlEffArbeitstageCHTooltip; }
            set
            {
                if (_QSTAnzahlEffArbeitstageCHTooltip == value)
                {
                    return;
                }

                _QSTAnzahlEffArbeitstageCHTooltip = value;
                this.OnPropertyChanged(QSTAnzahlEffArbeitstageCHTooltipPropertyName);
            }
        }

        public int? QSTAnzahlMaxArbeitstageCH
        {
            get { return _qstAnzahlMaxArbeitstageCH; }
            set
            {
                // As with the effective days, only a real change, null included, sets
                // MDataEditQSTAnzahlMaxArbeitstage.
                if (_qstAnzahlMaxArbeitstageCH == value)
                {
                    return;
                }

                _qstAnzahlMaxArbeitstageCH = value;
                // Same pairing as for the effective workdays: the other value is refreshed so its
                // validation is re-run.
                this.OnPropertyChanged(QSTAnzahlMaxArbeitstageCHPropertyName);
                this.OnPropertyChanged(QSTAnzahlEffArbeitstageCHPropertyName);

                // Any actual change marks the maximum workdays as edited, including changes made
                // by code.
                MDataEditQSTAnzahlMaxArbeitstage = true;
            }
        }

        /// <summary>
        /// Hiding the workday fields does not clear QSTAnzahlEffArbeitstageCH or
        /// QSTAnzahlMaxArbeitstageCH, so their values and edit flags remain.
        /// </summary>
        public Visibility VisibilityAnzahlTageCH
        {
            get { return _visibilityAnzahlTageCH; }
            set
            {
                if (_visibilityAnzahlTageCH == value)
                {
                    return;
                }

                _visibilityAnzahlTageCH = value;
                this.OnPropertyChanged(VisibilityAnzahlTageCHPropertyName);

            }
        }

        /// <summary>
        /// Disabling only blocks input; the stored workday values and their validation stay in
        /// effect.
        /// </summary>
        public bool IsEnabledAnzahlTageCH
        {
            get { return _isEnabledAnzahlTageCH; }
            set
            {
                if (_isEnabledAnzahlTageCH == value)
                {
                    return;
                }

                _isEnabledAnzahlTageCH = value;
                this.OnPropertyChanged(IsEnabledAnzahlTageCHPropertyName);

            }
        }

        /// <summary>
        /// Kept as text for display, so any formatting is done before it is assigned.
        /// </summary>
        public string OffeneVorschuesse
        {
            get { return _offeneVorschuesse; }
            set
            {
                if (_offeneVorschuesse == value)
                {
                    return;
                }

                _offeneVorschuesse = value;
                this.OnPropertyChanged(OffeneVorschuessePropertyName);
            }
        }
        /// <summary>
        /// Switched independently of OffeneVorschuesse; an empty text can still be shown.
        /// </summary>
        public Visibility VisibilityOffeneVorschuesse
        {
            get { return _visibilityOffeneVorschuesse; }
            set
            {
                if (_visibilityOffeneVorschuesse == value)
                {
                    return;
                }

                _visibilityOffeneVorschuesse = value;
                this.OnPropertyChanged(VisibilityOffeneVorschuessePropertyName);
            }
        }
        /// <summary>
        /// Display text only; the guard compares content.
        /// </summary>
        public string ArtDerLohnauszahlung
        {
            get { return _artDerLohnauszahlung; }
            set
            {
                if (_artDerLohnauszahlung == value)
                {
                    return;
                }

                _artDerLohnauszahlung = value;
                this.OnPropertyChanged(ArtDerLohnauszahlungPropertyName);
            }
        }
        /// <summary>
        /// Independent of ArtDerLohnauszahlung, so showing the field does not fill it.
        /// </summary>
        public Visibility VisibilityArtDerLohnzahlung
        {
            get { return _visibilityArtDerLohnzahlung; }
            set
            {
                if (_visibilityArtDerLohnzahlung == value)
                {
                    return;
                }

                _visibilityArtDerLohnzahlung = value;
                this.OnPropertyChanged(VisibilityArtDerLohnzahlungPropertyName);
            }
        }

        /// <summary>
        /// Despite its name this is a bool, so a view binding it to Visibility needs a converter.
        /// </summary>
        public bool VisibilityColumnManuelleEingabe
        {
            get { return _visibilityColumnManuelleEingabe; }
            set
            {
                if (_visibilityColumnManuelleEingabe == value)
                {
                    return;
                }

                _visibilityColumnManuelleEingabe = value;
                this.OnPropertyChanged(VisibilityColumnManuelleEingabePropertyName);
            }
        }

        /// <summary>
        /// Same bool-for-visibility pattern as VisibilityColumnManuelleEingabe.
        /// </summary>
        public bool VisibilityColumnBildText
        {
            get { return _visibilityColumnBildText; }
            set
            {
                if (_visibilityColumnBildText == value)
                {
                    return;
                }

                _visibilityColumnBildText = value;
                this.OnPropertyChanged(VisibilityColumnBildTextPropertyName);
            }
        }

        /// <summary>
        /// Reference guard: changes inside the collection reach the grid through the collection's
        /// own events, and assigning a new instance reaches it through this notification.
        /// </summary>
        public ObservableCollection<AMAMOLohndatenLADetail> ListMitarbeiterLADetail
        {
            get { return _listMitarbeiterLADetail; }
            set
            {
                if (_listMitarbeiterLADetail == value)
                {
                    return;
                }

                _listMitarbeiterLADetail = value;
                this.OnPropertyChanged(ListMitarbeiterLADetailPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOMitarbeiterKind> ListMitarbeiterKinder
        {
            get { return _listMitarbeitzerKinder; }
            set
            {
                // The reload first clears the old instance and then assigns the new one, so views
                // bound to the old collection empty before they switch to the new one.
                if (_listMitarbeitzerKinder == value)
                {
                    return;
                }

                _listMitarbeitzerKinder = value;
                this.OnPropertyChanged(ListMitarbeiterKinderPropertyName);
            }
        }

        public ObservableCollection<AALStrukLohndatenZeile> ListMitarbeiterLA
        {
            get { return _listMitarbeiterLA; }
            set
            {
                // Reference guard: edits to items or adding rows do not raise this property's
                // notification.
                if (_listMitarbeiterLA == value)
                {
                    return;
                }

                _listMitarbeiterLA = value;
                this.OnPropertyChanged(ListMitarbeiterLAPropertyName);
            }
        }
        /// <summary>
        /// A List, not an ObservableCollection, so adding or removing items here raises no change
        /// event; only assigning a new list notifies.
        /// </summary>
        public List<AALStrukLohndatenZeile> ListMitarbeiterLAALT
        {
            get { return _listMitarbeiterLAALT; }
            set
            {
                if (_listMitarbeiterLAALT == value)
                {
                    return;
                }

                _listMitarbeiterLAALT = value;
                this.OnPropertyChanged(ListMitarbeiterLAALTPropertyName);
            }
        }

        /// <summary>
        /// Kept as a separate collection from ListMitarbeiterLA; the reload calls LohndatenKopieren
        /// right after LohndatenLesen.
        /// </summary>
        public ObservableCollection<AALStrukLohndatenZeile> ListMitarbeiterLAKopie
        {
            get { return _listMitarbeiterLAKopie; }
            set
            {
                if (_listMitarbeiterLAKopie == value)
                {
                    return;
                }

                _listMitarbeiterLAKopie = value;
                this.OnPropertyChanged(ListMitarbeiterLAKopiePropertyName);
            }
        }

        public AALStrukLohndatenZeile SelectedMitarbeiterLA
        {
            get { return _selectedMitarbeiterLA; }
            set
            {
                if (_selectedMitarbeiterLA == value)
                {
                    return;
                }

                _selectedMitarbeiterLA = value;
                this.OnPropertyChanged(SelectedMitarbeiterLAPropertyName);

                // Focus rules are recomputed only when the line has a wage type; a null selection
                // or a line without wage type keeps the previous AllowFocus values unchanged.
                if (_selectedMitarbeiterLA != null && _selectedMitarbeiterLA.LohndatenLA != null && _selectedMitarbeiterLA.LohndatenLA.Lohnart != null)
                {
                    // In display-only mode, for locked entries, or while any property is invalid,
                    // all three amount columns lose focus regardless of the wage type's own lock
                    // settings.
                    if (this.NurAnzeigen == true || this.NurAnzeigenOderNichtMutierbar == true || this.AllPropertiesValid == false)
                    {
                        // These three assignments ignore the wage type entirely, so even an
                        // unlocked column stays without focus until the next selection change
                        // after the blocking condition ends.
                        this.AllowFocusMengeBasis = false;
                        this.AllowFocusAnsatz = false;
                        this.AllowFocusBetrag = false;
                    }
                    else
                    {

                        // Start from the lock settings of the wage type; the special cases below
                        // only override the amount lock.
                        AALStrukLohnartzeile eingabeGesperrt = AOUTools.EingabeGesperrt(_selectedMitarbeiterLA.LohndatenLA.Lohnart);

                        // Example: a BVG deduction line with AMALLBVGAnteilAGVomTotal of 100 gets
                        // its amount locked, while the same line at 50 keeps whatever lock
                        // AOUTools.EingabeGesperrt returned. Both overrides touch only
                        // IsBetragGesperrt and never the base quantity or rate locks.
                        if (_selectedMitarbeiterLA != null && _selectedMitarbeiterLA.LohndatenLA.Lohnart != null)
                        {
                            // For the full employer share case, the amount is derived, so its
                            // entry is locked; all four type conditions and an employer share of
                            // exactly 100 must hold.
                            if (_selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege &&
                                _selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST &&
                                _selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVG &&
                                _selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABVGBeitragsArt == 1 && _selectedMitarbeiterLA.LohndatenLA.AMALLBVGAnteilAGVomTotal == 100)
                            {
                                // bei VG-Vollanteil: die Eingabe vom Betrag sperren
                                eingabeGesperrt.IsBetragGesperrt = true;
                            }

                            // For the automatic withholding-tax allowance, the lock depends on
                            // whether the line was entered by hand: automatic lines are locked and
                            // manual lines unlocked, overriding what the wage type itself says.
                            if (_selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen &&
                                _selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart &&
                                _selectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.ZulageQuellensteuer)
                            {
                                // Example: the same withholding-tax allowance wage type locks the
                                // amount for an automatic line (false) and unlocks it for a manual
                                // line (true), even when the wage type itself would lock the
                                // amount.
                                if (_selectedMitarbeiterLA.LohndatenLA.AMALLManuellErfasst == false)
                                {
                                    // bei Zulage QSt automatisch die Eingabe vom Betrag sperren
                                    eingabeGesperrt.IsBetragGesperrt = true;
                                }
                                else
                                {
                                    // bei Zulage QSt manuell erfasst die Sperre vom Betrag aufheben
                                    eingabeGesperrt.IsBetragGesperrt = false;
                                }
                            }
                        }


                        // The focus flags are the inverse of the lock flags, so a locked column
                        // cannot receive focus.
                        this.AllowFocusMengeBasis = !eingabeGesperrt.IsBasisMengeGesperrt;
                        // Example: a result with only IsAnsatzGesperrt true gives
                        // AllowFocusMengeBasis true, AllowFocusAnsatz false and AllowFocusBetrag
                        // true.
                        this.AllowFocusAnsatz = !eingabeGesperrt.IsAnsatzGesperrt;
                        this.AllowFocusBetrag = !eingabeGesperrt.IsBetragGesperrt;
                    }
                }

                // Removing a wage type depends on the selected line, so the command is
                // re-evaluated on every selection change, including to null.
                this.MitarbeiterLohnartEntfernenCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// The SelectedMitarbeiterLA setter writes this, but the setter is public, so a value set
        /// from outside holds only until the next selection with a wage type.
        /// </summary>
        public bool AllowFocusMengeBasis
        {
            get { return _allowFocusMengeBasis; }
            set
            {
                if (_allowFocusMengeBasis == value)
                {
                    return;
                }

                _allowFocusMengeBasis = value;
                this.OnPropertyChanged(AllowFocusMengeBasisPropertyName);
            }
        }
        /// <summary>
        /// Written by the SelectedMitarbeiterLA setter from IsAnsatzGesperrt; it keeps its last
        /// value when a line without a wage type is selected.
        /// </summary>
        public bool AllowFocusAnsatz
        {
            get { return _allowFocusAnsatz; }
            set
            {
                if (_allowFocusAnsatz == value)
                {
                    return;
                }

                _allowFocusAnsatz = value;
                this.OnPropertyChanged(AllowFocusAnsatzPropertyName);
            }
        }
        /// <summary>
        /// The only focus flag that the allowance and BVG cases override; it depends on both the
        /// wage type and the line's own fields.
        /// </summary>
        public bool AllowFocusBetrag
        {
            get { return _allowFocusBetrag; }
            set
            {
                if (_allowFocusBetrag == value)
                {
                    return;
                }

                _allowFocusBetrag = value;
                this.OnPropertyChanged(AllowFocusBetragPropertyName);
            }
        }

        /// <summary>
        /// Reference guard; the list of wage types can be replaced without touching the current
        /// selection.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListLohnart
        {
            get { return _listLohnart; }
            set
            {
                if (_listLohnart == value)
                {
                    return;
                }

                _listLohnart = value;
                this.OnPropertyChanged(ListLohnartPropertyName);
            }
        }

        /// <summary>
        /// Holds a DevExpress column object, so this view model keeps a reference to a UI element;
        /// the guard compares column references.
        /// </summary>
        public GridColumn FocusedColumn
        {
            get { return _focusedColumn; }
            set
            {
                if (_focusedColumn == value)
                {
                    return;
                }

                _focusedColumn = value;
                this.OnPropertyChanged(FocusedColumnPropertyName);
            }
        }

        public ObservableCollection<AMAMOLOLohnart> ListSelectionLA
        {
            get { return _listSelectionLA; }
            set
            {
                // Assigning the same instance returns here, so the command is not re-evaluated in
                // that case either.
                if (_listSelectionLA == value)
                {
                    return;
                }

                _listSelectionLA = value;
                this.OnPropertyChanged(ListSelectionLAPropertyName);

                // Taking over wage types depends on the current selection list, so the command is
                // re-evaluated whenever the list instance is replaced; changes inside the same
                // collection do not trigger this.
                this.MitarbeiterLohnartUebernehmenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Written only by the SelectedMitarbeiterLADetail setter when a detail is selected, so it
        /// keeps its last value after the selection is cleared.
        /// </summary>
        public bool AllowFocusBetragDetail
        {
            get { return _allowFocusBetragDetail; }
            set
            {
                if (_allowFocusBetragDetail == value)
                {
                    return;
                }

                _allowFocusBetragDetail = value;
                this.OnPropertyChanged(AllowFocusBetragDetailPropertyName);
            }
        }

        /// <summary>
        /// Must be non-null before an employee ID above zero is set, because the reload calls Clear
        /// on it.
        /// </summary>
        public ObservableCollection<AALStrukLohndatenZeile> ListeMerkeExpanded
        {
            get { return _listeMerkeExpanded; }
            set
            {
                if (_listeMerkeExpanded == value)
                {
                    return;
                }

                _listeMerkeExpanded = value;
                this.OnPropertyChanged(ListeMerkeExpandedPropertyName);
            }
        }

        /// <summary>
        /// Same precondition as ListeMerkeExpanded; the reload empties it after the new lines are
        /// read, so replacing it with null breaks the next reload.
        /// </summary>
        public ObservableCollection<AALStrukLohndatenZeile> ListExpandedItems
        {
            get { return _listExpandedItems; }
            set
            {
                if (_listExpandedItems == value)
                {
                    return;
                }

                _listExpandedItems = value;
                this.OnPropertyChanged(ListExpandedItemsPropertyName);
            }
        }

        public AMAMOLohndatenLADetail SelectedMitarbeiterLADetail
        {
            get { return _selectedMitarbeiterLADetail; }
            set
            {
                if (_selectedMitarbeiterLADetail == value)
                {
                    return;
                }

                _selectedMitarbeiterLADetail = value;
                this.OnPropertyChanged(SelectedMitarbeiterLADetailPropertyName);

                // A null detail selection leaves AllowFocusBetragDetail as it was.
                if (_selectedMitarbeiterLADetail != null)
                {
                    // LSV deduction details are never editable; the other details follow the same
                    // display-only, locked and validity rules as the main lines.
                    if (this.NurAnzeigen == true || this.NurAnzeigenOderNichtMutierbar == true || this.AllPropertiesValid == false || _selectedMitarbeiterLADetail.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Vorschuss)
                    {
                        // Example: with NurAnzeigen false and all properties valid, a detail of
                        // type Vorschuss still yields false, while any other detail type yields
                        // true.
                        this.AllowFocusBetragDetail = false;
                    }
                    else
                    {
                        this.AllowFocusBetragDetail = true;
                    }
                }

                // The remove command also depends on the selected detail, so it is re-evaluated
                // here as well.
                this.MitarbeiterLohnartEntfernenCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// Only stored and notified; this selection does not affect focus flags or any command.
        /// </summary>
        public AMAMOLohndatenLADetailQSTKorrktur SelectedMitarbeiterLADetailQSTKorrektur
        {
            get { return _selectedMitarbeiterLADetailQSTKorrektur; }
            set
            {
                if (_selectedMitarbeiterLADetailQSTKorrektur == value)
                {
                    return;
                }

                _selectedMitarbeiterLADetailQSTKorrektur = value;
                this.OnPropertyChanged(SelectedMitarbeiterLADetailQSTKorrekturPropertyName);
            }
        }
        /// <summary>
        /// Like the correction selection, this one has no side effects beyond the notification.
        /// </summary>
        public AMAMOLohndatenLADetailQSTAbzug SelectedMitarbeiterLADetailQSTAbzug
        {
            get { return _selectedMitarbeiterLADetailQSTAbzug; }
            set
            {
                if (_selectedMitarbeiterLADetailQSTAbzug == value)
                {
                    return;
                }

                _selectedMitarbeiterLADetailQSTAbzug = value;
                this.OnPropertyChanged(SelectedMitarbeiterLADetailQSTAbzugPropertyName);
            }
        }
        /// <summary>
        /// Plain int with no range check; -1 and indexes beyond the list are stored as given.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }

                _selectedIndex = value;
                this.OnPropertyChanged(SelectedIndexPropertyName);
            }
        }

        /// <summary>
        /// Reference guard; this property is not cleared by the employee reload.
        /// </summary>
        public ObservableCollection<AMAMOLOLohndatenBasen> ListMitarbeiterLohndatenBasen
        {
            get { return _listMitarbeiterLohndatenBasen; }
            set
            {
                if (_listMitarbeiterLohndatenBasen == value)
                {
                    return;
                }

                _listMitarbeiterLohndatenBasen = value;
                this.OnPropertyChanged(ListMitarbeiterLohndatenBasenPropertyName);
            }
        }

        #endregion Eigenschaften
    }
}
