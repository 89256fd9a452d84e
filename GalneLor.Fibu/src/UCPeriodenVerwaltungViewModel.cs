/*
 * Backs a WPF view that lists the accounting periods of the client database, newest first, and
 * lets the user delete only the newest one. OnLoaded fills the list on first load and sets
 * read-only mode from the logged-in user's permission. Read-only mode and the current selection
 * together decide whether PeriodeLoeschenCommand is enabled. A delete reloads the period from the
 * database, asks for confirmation, deletes and saves in a fresh context, broadcasts a refresh and
 * then drops the item from the list. The list is reread by the Aktualisieren command and whenever
 * OnChangedFIAlleDatenUCMainModulViewModel arrives, and AOCleanup clears it and detaches from the
 * messengers.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.Fibu
{
    public class UCPeriodenVerwaltungViewModel : ObservableRecipient, IAOCleanup
    {
        #region RelayCommand

        public CommunityToolkit.Mvvm.Input.RelayCommand LoadedCommand { get; private set; }

        public CommunityToolkit.Mvvm.Input.RelayCommand PeriodeLoeschenCommand { get; private set; }

        public CommunityToolkit.Mvvm.Input.RelayCommand AktualisierenCommand { get; private set; }

        public CommunityToolkit.Mvvm.Input.RelayCommand AbbruchCommand { get; private set; }

        #endregion //RelayCommand

        #region Properties

        public virtual System.Boolean NurAnzeigen { get; set; }

        public virtual System.Boolean NurAnzeigenInvers { get; set; }

        public virtual System.String Text { get; set; }

        public virtual System.String FontFamily { get; set; }

        public virtual System.String ButtonTextAendernAnzeigen { get; set; }

        public virtual System.String ButtonTextAendernAnzeigenShortcut { get; set; }

        public const System.String AktuellePeriodePropertyName = "AktuellePeriode";
        /// <summary>
        /// Selected row of the grid; every assignment of a different value re-evaluates whether the
        /// delete command is enabled.
        /// </summary>
        private AOFIStrukturen.AFIStrukPeriode _aktuellePeriode = null;

        public AOFIStrukturen.AFIStrukPeriode AktuellePeriode
        {
            get
            {
                return _aktuellePeriode;
            }

            set
            {
                // Assigning the value already held raises no change notification and does not
                // re-query the delete command.
                if (_aktuellePeriode == value)
                {
                    return;
                }

                _aktuellePeriode = value;
                OnPropertyChanged(AktuellePeriodePropertyName);

                // Delete is only allowed for the newest period, so any change of selection has to
                // refresh the command's enabled state.
                PeriodeLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        public const System.String ListPeriodenPropertyName = "ListPerioden";
        /// <summary>
        /// Created empty here and filled in place by AllePeriodenLesen, so bindings keep the same
        /// collection instance across rereads.
        /// </summary>
        private ObservableCollection<AOFIStrukturen.AFIStrukPeriode> _listPerioden = new ObservableCollection<AOFIStrukturen.AFIStrukPeriode>();

        public ObservableCollection<AOFIStrukturen.AFIStrukPeriode> ListPerioden
        {
            get
            {
                return _listPerioden;
            }

            set
            {
                if (_listPerioden == value)
                {
                    return;
                }

                _listPerioden = value;
                OnPropertyChanged(ListPeriodenPropertyName);
            }
        }

        #endregion //Properties

        #region Konstruktor

        public UCPeriodenVerwaltungViewModel()
        {
            //Messenger
            WeakReferenceMessenger.Default.Unregister<OnChangedFIAlleDatenUCMainModulViewModel>(this);
            // Unregistering first avoids the exception WeakReferenceMessenger throws when one
            // recipient registers twice for the same message type. Any such message rereads all
            // periods.
            WeakReferenceMessenger.Default.Register<OnChangedFIAlleDatenUCMainModulViewModel>(this, (r, m) => { OnChangedFIAlleDatenNeuLesen(); });

            LoadedCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(OnLoaded);
            //----------------------------------
            //Befehl zum Loeschen der Periode
            //----------------------------------
            PeriodeLoeschenCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(PeriodeLoeschenExecute, PeriodeLoeschenCanExecute);
            //----------------------------------
            //Befehl zum Aktualisieren
            //----------------------------------
            AktualisierenCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            //----------------------------------
            //Befehl zum Schliessen
            //----------------------------------
            AbbruchCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(AbbruchExecute);
        }

        #endregion //Konstruktor

        #region RelayMethoden

        public void OnLoaded()
        {
            try
            {
                // Reads only on the first load; if the view is loaded again, the existing list and
                // selection are kept.
                if (ListPerioden == null || ListPerioden.Count == 0)
                {
                    AllePeriodenLesen();
                }

                SetNurAnzeigen();
                SetToolTipText();
                SetTitel();

                // Runs last, so the cursor is reset only once loading and setup have succeeded; an
                // exception is logged and not shown to the user.
                AALGlobal.SetMouseCursorToNull();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
        }

        public void Abbruch()
        {
            CloseFenster();
        }
        
        public bool AktualisierenCanExecute()
        {
            return true;
        }

        public void AktualisierenExecute()
        {
            AllePeriodenLesen();
        }

        /// <summary>
        /// Enabled only when the view is editable and the selected period is the newest one. For
        /// example, with periods for 2023 and 2024 only the 2024 period can be deleted.
        /// </summary>
        public bool PeriodeLoeschenCanExecute()
        {
            //erst freigeben sobald die Voraussetzungen erfuellt sind!
            if (NurAnzeigen == true)
            {
                return false;
            }

            if (AktuellePeriode != null)
            {
                if (ListPerioden != null && ListPerioden.Count > 0)
                {
                    // Newest means the latest DatumVon, with DatumBis breaking ties, which is the
                    // same order AllePeriodenLesen uses for the list.
                    AOFIStrukturen.AFIStrukPeriode periodeAktuell = ListPerioden.OrderByDescending(o => o.Periode.AMAPEDatumVon).ThenByDescending(o => o.Periode.AMAPEDatumBis).FirstOrDefault();

                    // Compared by period ID rather than by reference, so a wrapper object that
                    // differs from the list item but holds the same period still counts.
                    if (periodeAktuell != null && periodeAktuell.Periode.AMAPEPeriodeID == AktuellePeriode.Periode.AMAPEPeriodeID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void PeriodeLoeschenExecute()
        {
            if (AktuellePeriode != null && AktuellePeriode.Periode != null)
            {
                AMAMOFIPeriode periodeDB = null;
                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Rereads the period in a short-lived context to confirm it still exists
                    // before the user is asked to delete it.
                    periodeDB = AMADBFIPeriode.SelectOne(dbContext, AktuellePeriode.Periode);
                }

                if (periodeDB != null)
                {
                    // The confirmation defaults to No, so pressing Enter does not delete.
                    if (WinUIMessageBox.Show(Application.Current.MainWindow, String.Format(AOResource.MSG_Box_FibuPeriode_Loeschen_Text, AktuellePeriode.Periode.AMAPEBezeichnung), AOResource.MSG_Box_FibuPeriode_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();

                            AALStrukTest meldung = new AALStrukTest();
                            using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                                // Loeschen reports refusals through meldung.Message. SaveChanges
                                // runs in either case, and the refresh message is sent before the
                                // result is checked.
                                meldung = AMADBFIPeriode.Loeschen(dbContext, AktuellePeriode.Periode);
                                dbContext.SaveChanges();
                            }
                            Messenger.Send(new RefreshFIPeriodeUCMainModulViewModel("RefreshKalenderjahr"));
                            //Wenn keine Meldung zurueckgegeben wurde, die Periode aus der Liste entfernen
                            if (String.IsNullOrEmpty(meldung.Message) == true)
                            {
                                // The item leaves the list only when no message came back;
                                // otherwise it stays and the message is shown as a warning.
                                ListPerioden.Remove(AktuellePeriode);
                            }
                            else
                            {
                                // The wait cursor is cleared before the warning box opens, so the
                                // dialog does not show a busy cursor.
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, meldung.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        catch (Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
						}
                        finally
                        {
                            // Resets the cursor on every path, including a logged exception.
                            AALGlobal.SetMouseCursorToNull();
                        }
                    }
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }

        public void AbbruchExecute()
        {
            CloseFenster();
        }

        #endregion //#region RelayMessage

        //---------------------------
        //private
        //---------------------------
        private void SetNurAnzeigen()
        {
            // Defaults to editable, so only the check below can switch the view to read-only.
            NurAnzeigen = false;

            // Only the "nichtBearbeiten" activity code makes the view read-only. Any other result
            // leaves editing allowed. A user without a security group is treated as read-only.
            if (!AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.HasValue || AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 20, 201000, 201010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.nichtBearbeiten)
            {
                NurAnzeigen = true;
            }

            // Kept as a separate property so bindings can use the opposite flag without a
            // converter.
            NurAnzeigenInvers = !NurAnzeigen;
            // Read-only mode disables deletion, so the command must be re-queried after the flag
            // changes.
            PeriodeLoeschenCommand.NotifyCanExecuteChanged();
        }

        private void SetToolTipText()
        {
            // Picks the button caption and shortcut text: "Anzeigen" when read-only, "Aendern"
            // when editable.
            if (NurAnzeigen == true)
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

        private void SetTitel()
        {
            try
            {
                Text = AOResource.TXT_Buchfuehrungs_Periode_verwalten;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
        }

        private void AllePeriodenLesen()
        {
            // Clearing happens before the database read, so if the read throws the list stays
            // empty and the error is only logged.
            List<AMAMOFIPeriode> listPerioden = new List<AMAMOFIPeriode>();

            try
            {
                ListPerioden.Clear();

                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    listPerioden = new List<AMAMOFIPeriode>(AMADBFIPeriode.SelectAll(dbContext));
                    if (listPerioden != null && listPerioden.Count > 0)
                    {
                        // Sorted newest first by DatumVon, then by DatumBis, so index 0 is the one
                        // period PeriodeLoeschenCanExecute allows to be deleted.
                        listPerioden = listPerioden.OrderByDescending(o => o.AMAPEDatumVon).ThenByDescending(o => o.AMAPEDatumBis).ToList();
                        foreach (AMAMOFIPeriode periode in listPerioden)
                        {
                            AOFIStrukturen.AFIStrukPeriode pStruk = new AOFIStrukturen.AFIStrukPeriode();
                            // Each period is wrapped in a fresh AFIStrukPeriode with no status
                            // image.
                            pStruk.BildStatus = null;
                            pStruk.Periode = periode;
                            ListPerioden.Add(pStruk);
                        }
                        // Selects the newest period after every reread. When the database returns
                        // no periods, AktuellePeriode keeps its previous value.
                        AktuellePeriode = ListPerioden[0];
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
        }

        private void CloseFenster()
        {
            // Does not close anything itself; it broadcasts a close request for the window
            // identified by AALAlleFunktionen.Fenster.
            WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.Fenster));
        }

        #region Messenger
        private void OnChangedFIAlleDatenNeuLesen()
        {
            AllePeriodenLesen();
        }
        #endregion

        #region IAOCleanup
        public void AOCleanup()
		{
			// Empties the list and removes the message registrations, then calls OnDeactivated, so
			// no message can trigger another reread after cleanup.
			ListPerioden.Clear();

			WeakReferenceMessenger.Default.Unregister<OnChangedFIPeriodeMessage>(this);
			Messenger.UnregisterAll(this);
			OnDeactivated();
		}
		#endregion
	}
}
