/*
 * Shows the validation messages that may be switched off and persists each on/off choice in the
 * mandant database. OnLoaded, run through LoadedCommand, registers two messenger handlers, loads
 * the list if it is empty and sets the read-only flags from the user's permission.
 * ValiderungsmeldungenLesen rebuilds ListValidierung: it filters the messages, switches every row
 * on, then switches off each row whose message number is in the cancel table.
 * ValierungEinAusExecute mirrors a toggle change into that table for the row in
 * AktuelleValiderungCancel. AOCleanup empties the list and drops the messenger registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalneLor.Model;
using System.Diagnostics;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using GalneLor.Utilities;
using System;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// ObservableRecipient supplies OnPropertyChanged and the Messenger instance that AOCleanup
    /// unregisters from.
    /// </summary>
    public class UCValidierungsverwaltungViewModel : ObservableRecipient, GalneLor.Utilities.IAOCleanup
    {
        #region Commands

        /// <summary>
        /// Runs OnLoaded, which can run more than once because it unregisters before it registers.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Rereads the whole list; AktualisierenCanExecute always returns true, so the command is
        /// never disabled.
        /// </summary>
        public RelayCommand AktualisierenCommand { get; private set; }
        /// <summary>
        /// Receives the grid's cell change arguments; only changes in the column with field name
        /// "ToggleSwitch" are acted on.
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> ToogleSwitchEinAusChangedCommand { get; private set; }


        #endregion

        #region Properties

        /// <summary>
        /// These name constants are passed to OnPropertyChanged so each setter raises its change
        /// under a fixed property name.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// True when the user's permission for this view is the reduced level; set by
        /// SetNurAnzeigen.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as the negation of NurAnzeigen by SetNurAnzeigen.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken once from the global user configuration when the view model is created.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string AktuelleValiderungCancelPropertyName = "AktuelleValiderungCancel";
        /// <summary>
        /// The row whose toggle ValierungEinAusExecute persists; while it is null, toggle changes
        /// are ignored.
        /// </summary>
        private AOLOStrukturen.AALStrukValiderungsmeldung _qktuelleValiderungCancel = null;

        public const string ListValidierungPropertyName = "ListValidierung";
        /// <summary>
        /// ValiderungsmeldungenLesen clears and refills this one instance rather than replacing it.
        /// </summary>
        private ObservableCollection<AOLOStrukturen.AALStrukValiderungsmeldung> _listValidierung = new ObservableCollection<AOLOStrukturen.AALStrukValiderungsmeldung>();

        public const string VisibilityColumnQSTRelevantPropertyName = "VisibilityColumnQSTRelevant";
        /// <summary>
        /// Set only while rows are being read: true when QST is active for the mandant, false when
        /// it is not.
        /// </summary>
        private bool _visibilityColumnQSTRelevant = false;
        
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                // The equality guard means assigning the current value raises no change
                // notification.
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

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
                OnPropertyChanged(NurAnzeigenInversPropertyName);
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
                OnPropertyChanged(TextPropertyName);
            }
        }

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
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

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
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }

        public string FontFamily
        {
            get { return _fontFamily; }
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

        public AOLOStrukturen.AALStrukValiderungsmeldung AktuelleValiderungCancel
        {
            get { return _qktuelleValiderungCancel; }
            set
            {
                // Compares references, so assigning a different row object with equal content
                // still notifies.
                if (_qktuelleValiderungCancel == value)
                {
                    return;
                }

                _qktuelleValiderungCancel = value;
                OnPropertyChanged(AktuelleValiderungCancelPropertyName);
            }
        }

        public ObservableCollection<AOLOStrukturen.AALStrukValiderungsmeldung> ListValidierung
        {
            get { return _listValidierung; }
            set
            {
                // A new collection instance raises a change; Clear and Add on the existing one
                // notify through the collection itself.
                if (_listValidierung == value)
                {
                    return;
                }

                _listValidierung = value;
                OnPropertyChanged(ListValidierungPropertyName);
            }
        }

        public bool VisibilityColumnQSTRelevant
        {
            get { return _visibilityColumnQSTRelevant; }
            set
            {
                if (_visibilityColumnQSTRelevant == value)
                {
                    return;
                }

                _visibilityColumnQSTRelevant = value;
                OnPropertyChanged(VisibilityColumnQSTRelevantPropertyName);
            }
        }

        #endregion

        #region Ctor

        public UCValidierungsverwaltungViewModel()
        {
            // Only wires the commands; no data is read until LoadedCommand runs.
            LoadedCommand = new RelayCommand(OnLoaded);
            AktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            ToogleSwitchEinAusChangedCommand = new RelayCommand<CellValueChangedEventArgs>(ValierungEinAusExecute);
        }

        #endregion

        #region private methods

        /// <summary>
        /// The toolkit's messenger throws when one recipient registers twice for the same message
        /// type, so each Register is preceded by an Unregister to let OnLoaded run repeatedly.
        /// </summary>
        private void OnLoaded()
        {
            // unregistrieren der message
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            // registrieren der message für unternehmenswechsel
            WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
            {
                // An all-data-changed message leads to a full reread of the list.
                OnChangedLOAlleDatenNeuLesen();
            });

            // unregistrieren der message
            WeakReferenceMessenger.Default.Unregister<OnChangedLOUnternehmenEinstellungenMessage>(this);
            // registrieren der message für geänderte unternehmenseinstellungen
            WeakReferenceMessenger.Default.Register<OnChangedLOUnternehmenEinstellungenMessage>(this, (r, m) =>
            {
                // Changed mandant settings can switch QST on or off, so the list is rebuilt with
                // the new filter.
                OnChangedLohnEinstellung();
            });

            try
            {
                // Reads only when there are no rows, so a repeated load keeps the rows already
                // shown; fresh data comes through AktualisierenCommand or the messages.
                if (ListValidierung == null || ListValidierung.Count == 0)
                {
                    ValiderungsmeldungenLesen();
                }
                // Permissions are evaluated again on every load.
                SetNurAnzeigen();
                AALGlobal.SetMouseCursorToNull();
            }
            catch (Exception ex)
            {
                // Errors are logged with the innermost exception and not rethrown.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void AktualisierenExecute()
        {
            ValiderungsmeldungenLesen();
        }

        public bool AktualisierenCanExecute()
        {
            return true;
        }

        private void ValierungEinAusExecute(CellValueChangedEventArgs? pParameter)
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // The row's ToggleSwitch already holds the new value here, so true means the user
                // has just switched validation on.
                if (pParameter != null && pParameter.Column.FieldName == "ToggleSwitch" && AktuelleValiderungCancel != null)
                {
                    using (AOMandantLohnContextCore recContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Each toggle change uses its own context, disposed at the end of the
                        // using block.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(recContext);

                        // On: the cancel row for this message number is deleted. Off: one is
                        // inserted. For example, switching off message 17 inserts a row with
                        // AMAVCMeldungsNr 17, and the next read sets that row's toggle to false.
                        if (AktuelleValiderungCancel.ToggleSwitch)  //Häkchen ist gesetzt, Validierung wird stattfinden
                        {
                            AMAMOLOValidierungCancel itemValidierungCancel = new AMAMOLOValidierungCancel();
                            // A null message number becomes 0 through GetValueOrDefault.
                            itemValidierungCancel.AMAVCMeldungsNr = AktuelleValiderungCancel.Validierungsmeldung.MeldungsNr.GetValueOrDefault();

                            AMADBLOValidierungCancel.Loeschen(recContext, itemValidierungCancel);   //Löschen des Validierungsabbruch in der DB
                        }
                        else if (!AktuelleValiderungCancel.ToggleSwitch)  //Häkchen ist entfernt, Validierung wird nicht durchgeführt
                        {
                            AMAMOLOValidierungCancel itemValidierungCancel = new AMAMOLOValidierungCancel();
                            itemValidierungCancel.AMAVCMeldungsNr = AktuelleValiderungCancel.Validierungsmeldung.MeldungsNr.GetValueOrDefault();

                            AMADBLOValidierungCancel.Insert(recContext, itemValidierungCancel); //Habe den Validierungsabbruch in der DB eingetragen
                        }

                        // If this throws, the error is only logged and the grid keeps the toggle's
                        // new value while the table stays unchanged.
                        recContext.SaveChanges();        //damit wird in der Datenbank gespeichert. Normalerweise wird nur jetzt die DB verändert bzw. gesichert.
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs in finally, so the wait cursor is reset even after an error.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void SetNurAnzeigen()
        {
            // Starts false, so any permission code other than the reduced level leaves editing
            // enabled.
            NurAnzeigen = false;

            // Looks up the permission of the logged-in user's security group for fixed object ids;
            // only the reduced level makes the view read-only.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AktivWenigerRechte)
            {
                NurAnzeigen = true;
            }

            // Keeps the inverse flag in step with NurAnzeigen.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        #endregion

        #region Private Message Methods

        /// <summary>
        /// Handler for the all-data-changed message; rereads everything.
        /// </summary>
        private void OnChangedLOAlleDatenNeuLesen()
        {
            ValiderungsmeldungenLesen();
        }

        /// <summary>
        /// Handler for the settings-changed message; rereads everything.
        /// </summary>
        private void OnChangedLohnEinstellung()
        {
            ValiderungsmeldungenLesen();
        }

        /// <summary>
        /// Builds the rows in two passes: first every message that may be cancelled, switched on,
        /// then the stored cancellations switch rows off.
        /// </summary>
        private void ValiderungsmeldungenLesen()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Cleared first, so an error later leaves the list empty or only partly filled.
                ListValidierung.Clear();
               
                // Called with a fresh default parameter object.
                List<AALValidierungsMeldung> listValidierungsMeldungen = AOLOTools.GetListValidierungsMeldungen(new AALValidierungsMeldungParameter());
                if (listValidierungsMeldungen != null && listValidierungsMeldungen.Count > 0)
                {
                    //list darf nur die validierungsmeldungen haben, welche man auch editieren darf, also validierungCancel ist true
                    listValidierungsMeldungen = new List<AALValidierungsMeldung>(listValidierungsMeldungen.Where(w => w.ValidierungCancel));

                    // If no cancellable messages remain, the list stays empty and
                    // VisibilityColumnQSTRelevant keeps its previous value.
                    if (listValidierungsMeldungen != null && listValidierungsMeldungen.Count > 0)
                    {
                        //Wenn QST im unternehmen nicht aktiv ist, werden die meldungen, welche QST relevant sind, versteckt.
                        if (!AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                        {
                            // Removes QST-relevant messages when QST is not active for the
                            // mandant.
                            listValidierungsMeldungen = new List<AALValidierungsMeldung>(listValidierungsMeldungen.Where(w => !w.ValidierungQSTRelevant));
                            VisibilityColumnQSTRelevant = false;
                        }
                        else
                        {
                            VisibilityColumnQSTRelevant = true;
                        }
                        foreach (AALValidierungsMeldung itemValidierung in listValidierungsMeldungen)   //Hinzufügen der Validierungsmeldung in die Sturktur
                        {
                            AOLOStrukturen.AALStrukValiderungsmeldung itemValidierungsTree = new AOLOStrukturen.AALStrukValiderungsmeldung();
                            itemValidierungsTree.Validierungsmeldung = itemValidierung;
                            // Every row starts switched on; the cancel table read below switches
                            // rows off.
                            itemValidierungsTree.ToggleSwitch = true;   //Bei Initialisieren, wird das ToggleBtn aktiv sein, formulär - Validierung wird stattfinden
                            ListValidierung.Add(itemValidierungsTree);

                            itemValidierungsTree = null;
                        }

                        // A separate context is opened just to read the stored cancellations.
                        using (AOMandantLohnContextCore recContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(recContext);

                            // Each entry in the table marks one message number as not validated.
                            List<AMAMOLOValidierungCancel> listValidierungCancel = AMADBLOValidierungCancel.SelectAll(recContext);
                            if (listValidierungCancel != null && listValidierungCancel.Count > 0)
                            {
                                foreach (AMAMOLOValidierungCancel itemValidierungCancel in listValidierungCancel)    //Überprüft die Meldungen(Datenbank directe Eintragt), welche man nicht validieren sollte
                                {
                                    // Matches on message number and takes the first hit; an entry
                                    // whose number is not in the filtered list, such as a hidden
                                    // QST message, is ignored.
                                    AOLOStrukturen.AALStrukValiderungsmeldung itemValidierung = ListValidierung.Where(w => w.Validierungsmeldung.MeldungsNr == itemValidierungCancel.AMAVCMeldungsNr).FirstOrDefault();    //Wo bei ListValidierung der MeldungsNr identisch ist
                                    if (itemValidierung != null)
                                    {
                                        itemValidierung.ToggleSwitch = false;    //togleSwitch wird auf false gesetzt, die zugehörige Validierung wird nicht stattfinden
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
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion Private Message Methods

        /// <summary>
        /// Clears the rows, removes both registrations on the default messenger, then unregisters
        /// everything from this recipient's own Messenger before calling the base deactivation.
        /// </summary>
        public void AOCleanup()
        {
            ListValidierung.Clear();
            // unregistrieren der message
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);

            // unregistrieren message
            WeakReferenceMessenger.Default.Unregister<OnChangedLOUnternehmenEinstellungenMessage>(this);

            this.Messenger.UnregisterAll(this);
            // Calls the base class's deactivation hook.
            base.OnDeactivated(); //Deaktiviert

        }
    }
}
