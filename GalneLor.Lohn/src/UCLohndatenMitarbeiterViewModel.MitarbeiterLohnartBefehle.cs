/*
 * Implements the commands of the employee payroll-data view model that add or remove wage types
 * for one employee, plus report printing, the read-only switch, navigation through the employee ID
 * list and reloading of the payroll data. Adding or removing a wage type first changes the
 * in-memory row list and ListLohnart. It then deletes the stored payroll data for the header,
 * recalculates it from the in-memory lists with
 * AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen, saves, and reads everything back through
 * LohndatenLesen. LohndatenExpandetSpeichern and LohndatenExpandetZurueckholen run before and
 * after this, so expanded grid rows stay expanded after the reload. The CanExecute methods depend
 * on NurAnzeigen, which SetNurAnzeigen sets, and on the current row selection.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using static GalneLor.Global.AALGlobalLohn;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Linq;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterViewModel :
    ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Commands

            #region MitarbeiterLohnartEntfernen
        /// <summary>
        /// Removes the selected wage-type row after the user confirms, then rebuilds the employee's
        /// payroll data from the remaining rows. The sequence is: remember expanded rows, change
        /// the in-memory lists, delete and save the stored data, recalculate, save, reload, restore
        /// expansions.
        /// </summary>
        private void MitarbeiterLohnartEntfernenExecute()
        {
            // Resets the cursor before the question box is shown, so the dialog isn't displayed
            // with a wait cursor.
            AALGlobal.SetMouseCursorToNull();

            if (SelectedMitarbeiterLA != null)
            {
                if (SelectedMitarbeiterLA.LohndatenLA != null)
                {
                    // The confirmation text is formatted with the wage-type number of the selected
                    // row.
                    string Text = string.Format(AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Text, SelectedMitarbeiterLA.LohndatenLA.AMALALohnartNr);
                    // The default result is No, so closing the box or pressing Enter cancels the
                    // removal.
                    if (WinUIMessageBox.Show(Application.Current.MainWindow,                                             //owner
                                             Text,                                      //messageBoxText
                                             AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Titel, //caption
                                             MessageBoxButton.YesNo,                                                    //button
                                             MessageBoxImage.Question,                                                  //boxImage
                                             MessageBoxResult.No,                                                       //defaultResult,
                                             MessageBoxOptions.None,                                                    //options
                                             DevExpress.Xpf.Core.FloatingMode.Popup) == MessageBoxResult.Yes)           //floating
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();
                            // Expanded rows are recorded by wage-type number before the list is
                            // rebuilt, so LohndatenExpandetZurueckholen can find them again after
                            // LohndatenLesen.
                            LohndatenExpandetSpeichern();
                            // The selection is checked again, because the code above may have
                            // changed it since the first check.
                            if (SelectedMitarbeiterLA != null)
                            {
                                // Only one row is ever placed in this list. Its wage type is
                                // handed back to ListLohnart, the list of wage types not assigned
                                // to the employee, so it can be chosen again.
                                List<AMAMOLOLohndatenLA> ListeRemove = new List<AMAMOLOLohndatenLA>();
                                ListeRemove.Add(SelectedMitarbeiterLA.LohndatenLA);
                                foreach (AMAMOLOLohndatenLA item in ListeRemove)
                                {
                                    AMAMOLOLohnart TranferLohnart = item.Lohnart;
                                    ListLohnart.Add(TranferLohnart);
                                }
                                // The row is removed from ListMitarbeiterLA before the
                                // recalculation, because the recalculation input is built from
                                // this in-memory list and not from the database.
                                ListMitarbeiterLA.Remove(SelectedMitarbeiterLA);

                                using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                                    // The stored data for StartLohndatenKopf is deleted and saved
                                    // first. MitarbeiterLohndatenBerechnen then writes a fresh set
                                    // that no longer contains the removed wage type.
                                    LohndatenLoeschen(ContextMandantLohn, StartLohndatenKopf);
                                    ContextMandantLohn.SaveChanges();

                                    StructLohnabrechnungBerechnen pStrukLohnabrechnungBerechnen;
                                    pStrukLohnabrechnungBerechnen = new StructLohnabrechnungBerechnen();
                                    pStrukLohnabrechnungBerechnen.LohndatenKopf = LohndatenKopf;
                                    pStrukLohnabrechnungBerechnen.Mitarbeiter = Mitarbeiter;
                                    pStrukLohnabrechnungBerechnen.LohndatenMitarbeiter = LohndatenMitarbeiter;
                                    // The open advance and the QST day counts start as null. The
                                    // day counts are filled in only by the block further down.
                                    pStrukLohnabrechnungBerechnen.MitarbeiterOffeneVorschuss = null;
                                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA = MoveLohndatenLA(ListMitarbeiterLA);
                                    // ListMitarbeiterLAALT is copied into a new
                                    // ObservableCollection so it can be passed to MoveLohndatenLA,
                                    // the same method that receives ListMitarbeiterLA.
                                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT = MoveLohndatenLA(new ObservableCollection<AALStrukLohndatenZeile>(ListMitarbeiterLAALT)).ToList();
                                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenBasen = ListMitarbeiterLohndatenBasen.ToList();
                                    pStrukLohnabrechnungBerechnen.ListFremdwaehrungsKurs = ListFremdwaehrungsKurs;
                                    pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage = null;
                                    pStrukLohnabrechnungBerechnen.AufrufAus = (int)StartAufrufAus;
                                    // QST corrections are read through the same context, so they
                                    // come from the data as it stands after the deletion has been
                                    // saved.
                                    pStrukLohnabrechnungBerechnen.ListQSTKorrektur = AMADBLOQSTKorrektur.SelectAllQSTKorrekturenEinerLohnabrechnung(ContextMandantLohn,
                                                                                                                                                    Mitarbeiter, LohndatenMitarbeiter);
                                    //###############################################################################################################################
                                    if (LohndatenMitarbeiter != null && (LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null || LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null))
                                    {
                                        // A single day-count entry is built when either count is
                                        // set. For example, 18 effective days and no maximum still
                                        // produce an entry with AnzahlTageMax null. When both
                                        // counts are null, ListQSTMitarbeiterAnzahlTage stays
                                        // null.
                                        var NewEnt = new AALStrukQSTMitarbeiterAnzahlTage();
                                        NewEnt.MitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                        NewEnt.Personalnummer = Mitarbeiter.AMAMIPersonalnummer;
                                        NewEnt.Vorname = Mitarbeiter.AMAMIVorname;
                                        NewEnt.Name = Mitarbeiter.AMAMIName;
                                        NewEnt.AnzahlEffektiveTage = LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage;
                                        NewEnt.AnzahlTageMax = LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage;
                                        pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>();
                                        pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage.Add(NewEnt);
                                    }
                                    //###############################################################################################################################

                                    AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(ContextMandantLohn, pStrukLohnabrechnungBerechnen);

                                    // Saves the results of the recalculation. LohndatenLesen then
                                    // reads these saved rows back into the view lists.
                                    ContextMandantLohn.SaveChanges();

                                    LohndatenLesen(ContextMandantLohn, StartLohndatenKopf);

                                    // Must follow LohndatenLesen, because it matches the
                                    // remembered rows against the newly read ListMitarbeiterLA.
                                    LohndatenExpandetZurueckholen();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure is only logged; the grid may then already be missing the
                            // removed row. A failed recalculation saves nothing, so the data deleted
                            // and saved before it stay deleted.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                        }
                        finally
                        {
                            // Runs after success, after a logged error, and after the user answers
                            // No.
                            AALGlobal.SetMouseCursorToNull();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removal is allowed only for an editable, valid form with a main row selected, no detail
        /// row selected, a loaded wage type on that row, and a wage type that isn't calculated
        /// automatically.
        /// </summary>
        public bool MitarbeiterLohnartEntfernenCanExecute()
        {
            if (NurAnzeigen || NurAnzeigenOderNichtMutierbar || AllPropertiesValid == false)
            {
                return false;
            }

            // While a detail row is selected, the command is disabled even if a main row is also
            // selected.
            if (SelectedMitarbeiterLADetail != null)
            {
                return false;
            }

            if (SelectedMitarbeiterLA != null)
            {
                // A row without LohndatenLA or without a loaded Lohnart can't be removed, because
                // its type can't be checked.
                if (SelectedMitarbeiterLA.LohndatenLA != null && SelectedMitarbeiterLA.LohndatenLA.Lohnart != null)
                {
                    //Automatische Lohnart - Überstunden-Basen Geldwert
                    if ((SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 10 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 4 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp != 3) ||
                        ((SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 10 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 4 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == 3 && SelectedMitarbeiterLA.LohndatenLA.AMALLManuellErfasst == false)) ||
                        //automatische Lohnart - Abrechnung AHV - IV - EO - ALV
                        (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 20 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 6) ||
                        //automatische Lohnart - Abrechnung ALV
                        (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 20 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 14) ||
                        //automatische Lohnart - Abrechnung NBUV
                        (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 30 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 7) ||
                        //automatische Lohnart - Abrechnung Krankantaggeld
                        (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 30 && SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALABerechnungsTyp == 8) ||
                        //automatische Lohnart - Abrechnung QST
                        (SelectedMitarbeiterLA.LohndatenLA.Lohnart.AMALALohnartTyp == 40))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion

        #region MitarbeiterLohnartUebernehmen
        /// <summary>
        /// Assigns every wage type in ListSelectionLA to the employee as a new, empty row, closes
        /// the selection view, and rebuilds the payroll data the same way removal does. No
        /// confirmation is asked.
        /// </summary>
        private void MitarbeiterLohnartUebernehmenExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {

                // Expanded rows are remembered before new rows are added, so they can be expanded
                // again after LohndatenLesen.
                LohndatenExpandetSpeichern();

                // A copy is iterated, so the loop isn't affected if ListSelectionLA changes while
                // rows are added and entries are removed from ListLohnart.
                List<AMAMOLOLohnart> pListSelectionLA = new List<AMAMOLOLohnart>(ListSelectionLA);
                foreach (AMAMOLOLohnart Lohnart in pListSelectionLA)
                {
                    AALStrukLohndatenZeile ObBasenZeile = new AALStrukLohndatenZeile();
                    AMAMOLOLohndatenLA LohndatenLA = new AMAMOLOLohndatenLA();
                    // The new row is keyed by year, period and run number of StartLohndatenKopf
                    // and by the current employee ID, so the recalculation places it in the
                    // current payroll run.
                    LohndatenLA.AMAKJJahr = StartLohndatenKopf.AMAKJJahr;
                    LohndatenLA.AMAAPPeriodeID = StartLohndatenKopf.AMAAPPeriodeID;
                    LohndatenLA.AMALKLaufNr = StartLohndatenKopf.AMALKLaufNr;
                    LohndatenLA.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                    LohndatenLA.AMALALohnartNr = Lohnart.AMALALohnartNr;
                    LohndatenLA.AMALALohnartTyp = Lohnart.AMALALohnartTyp;
                    LohndatenLA.Lohnart = Lohnart;
                    LohndatenLA.LohndatenMitarbeiter = LohndatenMitarbeiter;

                    ObBasenZeile.LohndatenLA = LohndatenLA;
                    ListMitarbeiterLA.Add(ObBasenZeile);
                    // Removing the type from ListLohnart keeps it from being offered again until
                    // it is removed from the employee.
                    ListLohnart.Remove(Lohnart);
                }

                // The selection view is closed through the recipient's messenger before the
                // database work starts.
                Messenger.Send(new CloseLohnartenAuswahlUCLohndatenMitarbeiterViewMessage(MessageEnumCloseAction.NichtsTun));

                using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                    // The stored data is deleted and saved before the recalculation, as in
                    // MitarbeiterLohnartEntfernenExecute. The new rows reach the database only
                    // through MitarbeiterLohndatenBerechnen.
                    LohndatenLoeschen(ContextMandantLohn, StartLohndatenKopf);
                    ContextMandantLohn.SaveChanges();

                    StructLohnabrechnungBerechnen pStrukLohnabrechnungBerechnen;
                    pStrukLohnabrechnungBerechnen = new StructLohnabrechnungBerechnen();
                    pStrukLohnabrechnungBerechnen.LohndatenKopf = LohndatenKopf;
                    pStrukLohnabrechnungBerechnen.Mitarbeiter = Mitarbeiter;
                    pStrukLohnabrechnungBerechnen.LohndatenMitarbeiter = LohndatenMitarbeiter;
                    pStrukLohnabrechnungBerechnen.MitarbeiterOffeneVorschuss = null;
                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA = MoveLohndatenLA(ListMitarbeiterLA);
                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT = MoveLohndatenLA(new ObservableCollection<AALStrukLohndatenZeile>(ListMitarbeiterLAALT)).ToList();
                    pStrukLohnabrechnungBerechnen.ListMitarbeiterLohndatenBasen = ListMitarbeiterLohndatenBasen.ToList();
                    pStrukLohnabrechnungBerechnen.ListFremdwaehrungsKurs = ListFremdwaehrungsKurs;
                    pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage = null;
                    pStrukLohnabrechnungBerechnen.AufrufAus = (int)StartAufrufAus;
                    // The QST corrections and the day-count entry below are prepared exactly as in
                    // the removal command, so both commands pass the same kind of input to the
                    // recalculation.
                    pStrukLohnabrechnungBerechnen.ListQSTKorrektur = AMADBLOQSTKorrektur.SelectAllQSTKorrekturenEinerLohnabrechnung(ContextMandantLohn,
                                                                                                                                    Mitarbeiter, LohndatenMitarbeiter);
                    //###############################################################################################################################
                    if (LohndatenMitarbeiter != null && (LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null || LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null))
                    {
                        var NewEnt = new AALStrukQSTMitarbeiterAnzahlTage();
                        NewEnt.MitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                        NewEnt.Personalnummer = Mitarbeiter.AMAMIPersonalnummer;
                        NewEnt.Vorname = Mitarbeiter.AMAMIVorname;
                        NewEnt.Name = Mitarbeiter.AMAMIName;
                        NewEnt.AnzahlEffektiveTage = LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage;
                        NewEnt.AnzahlTageMax = LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage;
                        pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>();
                        pStrukLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage.Add(NewEnt);
                    }
                    //###############################################################################################################################

                    AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(ContextMandantLohn, pStrukLohnabrechnungBerechnen);

                    ContextMandantLohn.SaveChanges();

                    LohndatenLesen(ContextMandantLohn, StartLohndatenKopf);

                    // Restores expanded rows by wage-type number. Newly added wage types were
                    // never expanded, so they stay collapsed.
                    LohndatenExpandetZurueckholen();
                }


            }
            catch (Exception ex)
            {
                // Only the error is logged. Rows already added to ListMitarbeiterLA and types
                // already removed from ListLohnart stay as they are in memory.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        
        
        /// <summary>
        /// Requires an editable, valid form and at least one selected wage type.
        /// ListSelectionLA_CollectionChanged re-evaluates this whenever the selection changes.
        /// </summary>
        public bool MitarbeiterLohnartUebernehmenCanExecute()
        {
            if (NurAnzeigen || NurAnzeigenOderNichtMutierbar || AllPropertiesValid == false)
            {
                return false;
            }
            if (ListSelectionLA == null || ListSelectionLA.Count == 0)
            {
                return false;
            }


            return true;
        }
        #endregion

        #region MitarbeiterZuruecksetzen
        private void MitarbeiterZuruecksetzenExecute()
        {
        }
        public bool MitarbeiterZuruecksetzenCanExecute()
        {
            return true;
        }
        #endregion

        #region MitarbeiterLohnabrechnung
        /// <summary>
        /// Lets the user pick a report layout and shows the payslip of the current employee for
        /// StartLohndatenKopf in a print preview.
        /// </summary>
        private void MitarbeiterLohnabrechnungExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // When the selection returns null, nothing is shown and only the cursor is reset.
                XtraReport rep = AORETool.ShowAuswahlReport(60, 6010);
                if (rep != null)
                {
                    AALStrukAufrufDatenLohnabrechnung pAALStrukAufrufDatenLohnabrechnung = new AALStrukAufrufDatenLohnabrechnung();
                    pAALStrukAufrufDatenLohnabrechnung.LohndatenKopf = StartLohndatenKopf;
                    // The employee list is null and a single Mitarbeiter is set, so the report
                    // data is built for this one employee.
                    pAALStrukAufrufDatenLohnabrechnung.ListLohndatenMitarbeiter = null;
                    pAALStrukAufrufDatenLohnabrechnung.Mitarbeiter = Mitarbeiter;
                    rep.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(pAALStrukAufrufDatenLohnabrechnung);
                    AORETool.ShowRibbonPrintPreview(rep);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool MitarbeiterLohnabrechnungCanExecute()
        {
            return true;
        }
        #endregion


        #endregion

        #region SetEvents

        /// <summary>
        /// Without this notification, the button bound to MitarbeiterLohnartUebernehmenCommand
        /// would keep its old enabled state after the selection changes.
        /// </summary>
        private void ListSelectionLA_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MitarbeiterLohnartUebernehmenCommand.NotifyCanExecuteChanged();
        }
        #endregion


        #region GUI Felder

        /// <summary>
        /// NurAnzeigen is reset to false and then recomputed from scratch. It becomes true when the
        /// logged-in user's security group gets Ausblenden for this permission object, or when the
        /// header's processing status is 40.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;

            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 602000, 602030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Ausblenden)
            {
                NurAnzeigen = true;
            }

            // The status check runs only when the permission check hasn't already set read-only.
            if (NurAnzeigen == false)
            {
                if (StartLohndatenKopf.AMALKVerarbeitungsStatus == 40)
                {
                    NurAnzeigen = true;
                }
            }

            // NurAnzeigenInvers is kept as the exact negation, for bindings that need the opposite
            // value.
            NurAnzeigenInvers = !NurAnzeigen;
        }
        #endregion

        #region Methods

        private void SetTitel()
        {
            try
            {
                // The view title is taken as-is from MitarbeiterText. Any exception is only logged
                // and the title is left unchanged.
                Text = MitarbeiterText;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void SetFocus()
        {
            // Sent through the default weak-reference messenger with the element name
            // "buttonSchliessen", for whichever view is registered for this message type.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementLohnartenAuswahlUCLohndatenMitarbeiterViewMessage("buttonSchliessen"));
        }

        private void SetToolTipText()
        {
        }

        /// <summary>
        /// Returns the position of pMitarbeiterID in StartListMitarbeiterID. For example, with the
        /// list [7, 12, 30], ID 12 gives 1. An ID of 0 or below, a null list, an ID not in the list
        /// or an error all give 0, the same result as the first entry.
        /// </summary>
        private int GetMitarbeiterIndex(int pMitarbeiterID)
        {
            int ind = 0;
            try
            {
                if (pMitarbeiterID > 0 && StartListMitarbeiterID != null)
                {
                    Int32 rowIndex =
                    StartListMitarbeiterID.FindIndex(
                            delegate (int w)
                            {
                                return w.Equals(pMitarbeiterID);
                            }
                        );
                    if (rowIndex >= 0)
                    {
                        ind = rowIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return ind;
        }

        /// <summary>
        /// Moves AktuelleMitarbeiterID to the entry after pIndex. With [7, 12, 30], index 1 selects
        /// 30. Index 2 gives IndexNext 3, which isn't below Count 3, so the current employee stays
        /// unchanged. A negative index also changes nothing.
        /// </summary>
        private void SetMitarbeiterToNextIndex(int pIndex)
        {
            try
            {
                int IndexNext = 0;
                if (pIndex >= 0)
                {
                    if (StartListMitarbeiterID != null)
                    {
                        if (StartListMitarbeiterID.Count > 0)
                        {
                            IndexNext = pIndex + 1;
                            if (IndexNext < StartListMitarbeiterID.Count)
                            {
                                AktuelleMitarbeiterID = StartListMitarbeiterID[IndexNext];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Moves AktuelleMitarbeiterID to the entry before pIndex. With [7, 12, 30], index 2
        /// selects 12. Index 0 gives -1, so the first employee stays current.
        /// </summary>
        private void SetMitarbeiterToPreviousIndex(int pIndex)
        {
            try
            {
                int IndexPrevious = 0;
                if (pIndex >= 0)
                {
                    if (StartListMitarbeiterID != null)
                    {
                        if (StartListMitarbeiterID.Count > 0)
                        {
                            IndexPrevious = pIndex - 1;
                            if (IndexPrevious >= 0)
                            {
                                AktuelleMitarbeiterID = StartListMitarbeiterID[IndexPrevious];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Moves every entry of ListExpandedItems into ListeMerkeExpanded and empties
        /// ListExpandedItems. Calling it twice before restoring adds the same rows to
        /// ListeMerkeExpanded again.
        /// </summary>
        private void LohndatenExpandetSpeichern()
        {
            try
            {
                if (ListExpandedItems != null)
                {
                    foreach (var item in ListExpandedItems)
                    {
                        ListeMerkeExpanded.Add(item);
                    }

                    ListExpandedItems.Clear();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Re-expands the remembered rows by finding, for each one, the first row in
        /// ListMitarbeiterLA with the same wage-type number. Rows whose wage type is no longer
        /// present, such as a just-removed one, are skipped. The remembered list is then cleared.
        /// </summary>
        private void LohndatenExpandetZurueckholen()
        {

            try
            {
                if (ListeMerkeExpanded != null)
                {
                    foreach (var _item in ListeMerkeExpanded)
                    {
                        if (ListMitarbeiterLA != null)
                        {
                            if (ListMitarbeiterLA.Count > 0)
                            {
                                // Matching is by AMALALohnartNr rather than by reference, so the
                                // rows are found even when reading has produced new row objects.
                                AALStrukLohndatenZeile _tmpLohndateLA = ListMitarbeiterLA.Where(w => w.LohndatenLA.AMALALohnartNr == _item.LohndatenLA.AMALALohnartNr).FirstOrDefault();
                                if (_tmpLohndateLA != null)
                                {
                                    ListExpandedItems.Add(_tmpLohndateLA);
                                }
                            }
                        }
                    }

                    ListeMerkeExpanded.Clear();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Reloads all payroll data of the current employee. MDataEditModus is false while loading
        /// and is set back to true only if every step succeeds. After an exception it stays false.
        /// </summary>
        private void LohndatenLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {

            AALStrukLohndatenZeile _tmpLohndateLA = null;
            AALStrukLohndatenZeile _becomesCurrentLohndateLA = null;
            try
            {
                MDataEditModus = false;

                // Employee data is read first, because LohndatenMutierbar and the header fields
                // below use the LohndatenMitarbeiter it sets.
                LohndatenMitarbeiterLesen(pContextMandantLohn, StartLohndatenKopf);
                LohndatenMutierbar(pContextMandantLohn, StartLohndatenKopf, LohndatenMitarbeiter);

                if (LohndatenMitarbeiter != null)
                {
                    // A missing payroll or payout date becomes the default value of its type
                    // instead of null.
                    AbrechnungsDatum = LohndatenMitarbeiter.AMALMAbrechnungsdatum.GetValueOrDefault();
                    AuszahlungsDatum = LohndatenMitarbeiter.AMALMAuszahlungsdatum.GetValueOrDefault();
                    HinweistextLohnabrechnung = LohndatenMitarbeiter.AMALMHinweisLohnabrechnung;
                    // The QST day fields are shown when either count is stored.
                    // IsEnabledAnzahlTageCH is only ever set to true here, and only for editable
                    // data.
                    if (LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null || LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null)
                    {
                        VisibilityAnzahlTageCH = Visibility.Visible;
                        QSTAnzahlEffArbeitstageCH = LohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage;
                        QSTAnzahlMaxArbeitstageCH = LohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage;
                        if (NurAnzeigenOderNichtMutierbar == false)
                        {
                            IsEnabledAnzahlTageCH = true;
                        }
                    }
                    else
                    {
                        VisibilityAnzahlTageCH = Visibility.Collapsed;
                        QSTAnzahlEffArbeitstageCH = null;
                        QSTAnzahlMaxArbeitstageCH = null;
                        QSTAnzahlEffArbeitstageCHTooltip = null;
                    }
                    // The pay-type text is shown only for annual salary. Every other pay type
                    // clears the text and hides it.
                    if (LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                    {
                        VisibilityArtDerLohnzahlung = Visibility.Visible;
                        ArtDerLohnauszahlung = AOResource.TXT_Jahreslohn;
                    }
                    else
                    {
                        ArtDerLohnauszahlung = string.Empty;
                        VisibilityArtDerLohnzahlung = Visibility.Collapsed;
                    }
                }
                // The selected row is remembered before the wage-type rows are read. It is then
                // selected again by wage-type number in the new list; if that number is gone, the
                // selection isn't changed here.
                _tmpLohndateLA = SelectedMitarbeiterLA;
                LohndatenLALesen(pContextMandantLohn, StartLohndatenKopf);
                if (ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0 && _tmpLohndateLA != null)
                {
                    _becomesCurrentLohndateLA = ListMitarbeiterLA.Where(w => w.LohndatenLA.AMALALohnartNr == _tmpLohndateLA.LohndatenLA.AMALALohnartNr).FirstOrDefault();
                    if (_becomesCurrentLohndateLA != null)
                    {
                        SelectedMitarbeiterLA = _becomesCurrentLohndateLA;
                    }
                }
                // The later reads receive the freshly loaded lists, so they must run after
                // LohndatenLALesen and LohndatenBasenLesen.
                LohndatenBasenLesen(pContextMandantLohn, StartLohndatenKopf);
                LohndatenHoechstloehneLesen(pContextMandantLohn, StartLohndatenKopf);
                LohndatenQSTLesenDetail(pContextMandantLohn, StartLohndatenKopf, LohndatenMitarbeiter, Mitarbeiter, ListMitarbeiterLA, ListMitarbeiterLohndatenBasen);
                LohndatenLADetailQSTAbzugLesen(pContextMandantLohn, StartLohndatenKopf, LohndatenMitarbeiter, ListMitarbeiterLA, ListMitarbeiterLohndatenBasen);

                LohndatenAuszahlungLesen(pContextMandantLohn, StartLohndatenKopf);
                UmrechnungsKurseAusAuszahlungen(pContextMandantLohn, LohndatenMitarbeiter);
                OffenerVorschuss(pContextMandantLohn, LohndatenMitarbeiter);
                MDataEditModus = true;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Fills the four copy lists from the current row, base, maximum-wage and QST lists. Each
        /// copy list is cleared and refilled only when its source list isn't null; otherwise it
        /// keeps its previous content.
        /// </summary>
        private void LohndatenKopieren()
        {
            try
            {
                if (ListMitarbeiterLA != null)
                {
                    ListMitarbeiterLAKopie.Clear();
                    foreach (var item in ListMitarbeiterLA)
                    {
                        // The row wrapper is built field by field, and only LohndatenLA is copied
                        // with DeepClone.
                        AALStrukLohndatenZeile _NewItem = new AALStrukLohndatenZeile();
                        _NewItem.BildText = item.BildText;
                        _NewItem.BildTextVisibility = item.BildTextVisibility;
                        _NewItem.BildTextTooltip = item.BildTextTooltip;
                        _NewItem.ShowManuelleEinagbe = item.ShowManuelleEinagbe;
                        _NewItem.LohndatenLA = item.LohndatenLA.DeepClone<AMAMOLOLohndatenLA>();
                        _NewItem.DetailTyp = item.DetailTyp;
                        ListMitarbeiterLAKopie.Add(_NewItem);
                    }
                }

                if (ListMitarbeiterLohndatenBasen != null)
                {
                    ListMitarbeiterLohndatenBasenKopie.Clear();
                    foreach (var item in ListMitarbeiterLohndatenBasen)
                    {
                        ListMitarbeiterLohndatenBasenKopie.Add(item.DeepClone<AMAMOLOLohndatenBasen>());
                    }
                }

                if (ListMitarbeiterLohndatenHL != null)
                {
                    ListMitarbeiterLohndatenHLKopie.Clear();
                    foreach (var item in ListMitarbeiterLohndatenHL)
                    {
                        ListMitarbeiterLohndatenHLKopie.Add(item.DeepClone<AMAMOLOLohndatenVersicherungHL>());
                    }
                }

                if (ListMitarbeiterLohndatenQST != null)
                {
                    ListMitarbeiterLohndatenQSTKopie.Clear();
                    foreach (var item in ListMitarbeiterLohndatenQST)
                    {
                        ListMitarbeiterLohndatenQSTKopie.Add(item.DeepClone<AALStrukLohndatenQST>());
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

        }

        /// <summary>
        /// Replaces ListLohnart with the wage types not yet assigned to pMitarbeiterID for the
        /// given header. Clear empties the old collection instance before the property receives the
        /// new one.
        /// </summary>
        private void NichtZugeteilteLohnartenLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, int pMitarbeiterID)
        {
            try
            {
                ListLohnart.Clear();
                ListLohnart = AMADBLOLohnart.SelectAllNotInMitarbeiterLohndaten(pContextMandantLohn, pLohndatenKopf, pMitarbeiterID);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        #endregion
    }
}
