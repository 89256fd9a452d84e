/*
 * Decides whether the withholding-tax (QST) and AHV allowance fields are enabled or visible,
 * checks the BVG insurance selection, and handles the wage-type (Lohnart) and advance (Vorschuss)
 * commands. The field-state methods combine MNeuModus, the client settings in
 * AALGlobal.GLMandantLohn, the year AALGlobal.GLLOKalenderJahr and counts read through a new
 * database context on each call. SetVisibilityQSTReiter and SetVisibilityQSTAuszahlungsTyp both
 * read QSTPflichtigIsEnabled, so their results depend on what SetFeldQSTRelevantePersonInaktiv
 * last assigned. Commands come as CanExecute/Execute pairs, and most CanExecute methods return
 * false in NurAnzeigen mode. Wage-type commands move entries between ListLohnart and
 * ListMitarbeiterLA and set MDataChanged without writing to the database, while advance commands
 * open a modal detail dialog and then recompute totals with GetVorschussTotale.
 */
#region

using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Datenbank;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using DevExpress.Xpf.Grid;

#endregion

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region private methods

        /// <summary>
        ///     Setzt die Eigenschaft QSTPflichtigIsEnabled
        /// </summary>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pListStrukQSTMitarbeiter"></param>
        private void SetFeldQSTRelevantePersonInaktiv(int pMitarbeiterID, List<AALStrukQSTMitarbeiter> pListStrukQSTMitarbeiter)
        {
            // After the two assignments below the flag is false, and only the branches further
            // down can set it back to true. Any exception is logged and leaves the flag at
            // whatever value it held when the exception occurred.
            try
            {
                //Default ist True
                QSTPflichtigIsEnabled = true;

                //Default wird auf False gesetzt
                QSTPflichtigIsEnabled = false;
                // Holds the most recent tax assignment of the employee. In new mode it comes from
                // the passed list, otherwise from the database.
                AMAMOLOMitarbeiterQST mitarbeiterQST;

                //Falls der Mitarbeiter neu angelegt wird
                if (MNeuModus)
                {
                    // Defaultwert = True
                    QSTPflichtigIsEnabled = true;

                    // A new employee with a null or empty assignment list keeps the default true,
                    // so the liability checkbox stays editable.
                    if (pListStrukQSTMitarbeiter != null && pListStrukQSTMitarbeiter.Count > 0)
                    {
                        // The flag is only reconsidered when no entry reaches the current calendar
                        // year. Example: with year 2024 and entries for 2023 and 2025, the count
                        // is 1, so the flag stays true. An entry whose MitarbeiterQST is null
                        // throws here, and the catch logs it.
                        if (pListStrukQSTMitarbeiter
                                .Where(w => w.MitarbeiterQST!.AMAMQJJahr >= AALGlobal.GLLOKalenderJahr)
                                .Count() == 0)
                        {
                            // Picks the latest entry by year, then period, then QST ID. Example:
                            // (2023, period 12, ID 5) wins over (2023, period 11, ID 9) because
                            // the period is compared before the ID.
                            mitarbeiterQST = pListStrukQSTMitarbeiter.OrderByDescending(o => o.MitarbeiterQST!.AMAMQJJahr)
                                .ThenByDescending(o => o.MitarbeiterQST!.AMAMQPeriodeID)
                                .ThenByDescending(o => o.MitarbeiterQST!.AMAMQQSTID)
                                .FirstOrDefault()
                                ?.MitarbeiterQST;

                            // With declaration category 300, the flag follows the client's
                            // AMAMLQSTAktiv setting. Any other category keeps the true that was
                            // set for new mode.
                            if (mitarbeiterQST != null)
                            {

                                if (mitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 && AALGlobal.GLMandantLohn != null)
                                {
                                    QSTPflichtigIsEnabled = AALGlobal.GLMandantLohn.AMAMLQSTAktiv;
                                }
                            }
                            else
                            {
                                // Without a latest record, the flag follows AMAMLQSTAktiv. If
                                // GLMandantLohn is null, it stays true.
                                if (AALGlobal.GLMandantLohn != null)
                                {
                                    QSTPflichtigIsEnabled = AALGlobal.GLMandantLohn.AMAMLQSTAktiv;
                                }
                            }
                        }

                    }
                }
                else
                {
                    // Prüfen ob es Lohndatesmitarbeiter gibt, die qstpflichtig sind
                    // Prüfen ob es im lfd Kalenderjahr QSTPeriodeartikelMitarbeiter gibt
                    // Prüfen ob es im MitarbeiterQST (Zuteilung QST für Mitarbeiter) gibt

                    using (AOMandantLohnContextCore? ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        //DB Connection prüfen
                        AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                        // For an existing employee the flag stays false (locked) when the current
                        // year has QST-liable payroll data or a QST assignment. It is only
                        // reconsidered when both counts are zero. The payroll count uses
                        // pMitarbeiterID, while the assignment queries use
                        // _mitarbeiter.AMAMIMitarbeiterID.
                        if (AMADBLOLohndatenMitarbeiter.CountAlleQSTPflichtig(ctx, AALGlobal.GLLOKalenderJahr, pMitarbeiterID) == 0 &&
                            AMADBLOMitarbeiterQST.Count(ctx, AALGlobal.GLLOKalenderJahr, _mitarbeiter.AMAMIMitarbeiterID) == 0
                           )
                        {
                            // The shown call passes no year, so any stored assignment of the
                            // employee can be returned. Unlike in new mode, a category other than
                            // 300 leaves the flag at false here.
                            mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(ctx, _mitarbeiter.AMAMIMitarbeiterID);

                            if (mitarbeiterQST != null)
                            {
                                if (mitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 && AALGlobal.GLMandantLohn != null)
                                {
                                    QSTPflichtigIsEnabled = AALGlobal.GLMandantLohn.AMAMLQSTAktiv;
                                }
                            }
                            else
                            {
                                // No stored assignment at all: the flag follows AMAMLQSTAktiv, or
                                // stays false when GLMandantLohn is null.
                                if (AALGlobal.GLMandantLohn != null)
                                {
                                    QSTPflichtigIsEnabled = AALGlobal.GLMandantLohn.AMAMLQSTAktiv;
                                }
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
        ///     Setzt die Eigenschaft QSTTabAktiv
        /// </summary>
        private void SetVisibilityQSTReiter()
        {
            // Truth table: GLMandantLohn null gives false, and QST off for the client gives false.
            // Otherwise the tab shows when the employee is liable or the liability checkbox is
            // locked. Example: an employee who is not liable but is locked because of QST data
            // this year still gets the tab.
            QSTTabAktiv = false;

            if (AALGlobal.GLMandantLohn != null)
            {
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == false)
                {
                    QSTTabAktiv = false;
                }
                else
                {
                    // Same condition as in SetVisibilityQSTAuszahlungsTyp, so the tab and the
                    // payout-type field follow the same rule apart from the hourly-wage check.
                    if (QSTPflichtig == true || QSTPflichtigIsEnabled == false)
                    {
                        QSTTabAktiv = true;
                    }
                }
            }
        }

        /// <summary>
        ///     Setzt die die Eigenschaft VisibilityQSTAuzahlungsTyp
        /// </summary>
        /// <remarks>Setzt die Proerpty QSTAuszahlungsTypID auf 0</remarks>
        private void SetVisibilityQSTAuszahlungsTyp()
        {
            // Starts collapsed. If GLMandantLohn is null, QSTAuszahlungsTypID is left untouched.
            VisibilityQSTAuzahlungsTyp = Visibility.Collapsed;

            if (AALGlobal.GLMandantLohn != null)
            {
                // With QST off for the client, the payout type is cleared to 0 so no stale value
                // stays on the employee.
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == false)
                {
                    VisibilityQSTAuzahlungsTyp = Visibility.Collapsed;
                    QSTAuszahlungsTypID = 0;
                }
                else
                {
                    if (QSTPflichtig == true || QSTPflichtigIsEnabled == false)
                    {
                        // Only hourly-wage employees see the field, and a missing or 0 value is
                        // defaulted to 10. Example: hourly wage with ID 0 becomes visible with 10,
                        // while a monthly wage is reset to 0 and stays collapsed.
                        if (IsCheckedStundenlohn)
                        {
                            VisibilityQSTAuzahlungsTyp = Visibility.Visible;
                            if (QSTAuszahlungsTypID == null || QSTAuszahlungsTypID == 0)
                                QSTAuszahlungsTypID = 10;
                        }
                        else
                        {
                            QSTAuszahlungsTypID = 0;
                        }
                    }
                    else
                    {
                        QSTAuszahlungsTypID = 0;
                    }
                }
            }
        }

        /// <summary>
        ///     Setzt die Eigenschaft IsEnabledAHVFreibetragVerzicht
        /// </summary>
        /// <param name="pMitarbeiterID"></param>
        private void SetFeldAHVVerzichtFreibetrag(int pMitarbeiterID)
        {
            // Outcome: before 2024 the field is hidden but enabled. From 2024 it is visible, and
            // it is enabled for new employees and for existing ones unless CountRetner finds
            // records in the current year. On an exception the two properties keep whatever values
            // were assigned up to that point.
            try
            {
                //Default wert wird auf True gesetzt. true = der User kann ändern
                IsEnabledAHVFreibetragVerzicht = true;

                //Default wird auf False gesetzt
                IsEnabledAHVFreibetragVerzicht = false;
                VisibilityAHVFreibetragVerzicht = System.Windows.Visibility.Collapsed;

                // The year compared is the global payroll calendar year
                // AALGlobal.GLLOKalenderJahr, not today's date.
                if (AALGlobal.GLLOKalenderJahr >= 2024)
                {
                    VisibilityAHVFreibetragVerzicht = System.Windows.Visibility.Visible;

                    //Falls der Mitarbeiter neu angelegt wird
                    if (MNeuModus)
                    {
                        //  => so kann der Freibetrag für Neuangestellte gewählt werden (kann im Lauf des Jahres eingestellt werden)
                        IsEnabledAHVFreibetragVerzicht = true;
                    }
                    else
                    {
                        //Defaultwert ist True. True = der User kann ändern
                        IsEnabledAHVFreibetragVerzicht = true;

                        using (AOMandantLohnContextCore? ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            //DB Connection prüfen
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                            // Any record counted by CountRetner for this employee and year locks
                            // the choice.
                            if (AMADBLOLohndatenMitarbeiter.CountRetner(ctx, AALGlobal.GLLOKalenderJahr, pMitarbeiterID) > 0)
                            {
                                IsEnabledAHVFreibetragVerzicht = false;
                            }
                        }
                    }
                }
                else
                {
                    VisibilityAHVFreibetragVerzicht = System.Windows.Visibility.Collapsed;
                    IsEnabledAHVFreibetragVerzicht = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }


        /// <summary>
        ///     Setzt die Eigenschaft IsEnabledNichtBVGUnterstellt
        /// </summary>
        private void SetEnabledNichtBVGUnterstellt()
        {
            // Only acts when more than one BVG insurance is listed. With zero or one entries,
            // IsEnabledNichtBVGUnterstellt keeps its previous value.
            if (ListVersicherungBVG != null && ListVersicherungBVG.Count > 1)
            {
                IsEnabledNichtBVGUnterstellt = true;

                foreach (AMAMOLOVersicherungDetail versiDetail in ListVersicherungBVG)
                {
                    // Locks the checkbox as soon as a selected insurance exists while
                    // NichtBVGUnterstellt is false. Example: with three insurances, the second
                    // selected and the flag false, the result is disabled. If NichtBVGUnterstellt
                    // is true, it stays enabled whatever is selected.
                    if (versiDetail.AOSelektion && NichtBVGUnterstellt == false)
                    {
                        IsEnabledNichtBVGUnterstellt = false;
                        break;
                    }
                }
            }
        }


        /// <summary>
        ///     prüft, ob eine Selektion hinsichtlich BVGVersicherung vorliegt
        /// </summary>
        /// <returns></returns>
        private bool CheckBVGVersicherungSelektiert()
        {
            // The result means the BVG requirement is satisfied: either an insurance is selected
            // or the employee is not marked NichtBVGUnterstellt.
            bool bVersiSelektiert = false;
            try
            {
                // With several insurances, any entry whose AOSelektion is set counts as a
                // selection, and the loop stops at the first one.
                if (ListVersicherungBVG != null && ListVersicherungBVG.Count > 1)
                {
                    //prüfen, ob eine Versicherung selektiert ist
                    foreach (AMAMOLOVersicherungDetail versiDetail in ListVersicherungBVG)
                    {
                        if (versiDetail.AOSelektion)
                        {
                            bVersiSelektiert = true;
                            break;
                        }
                    }

                    // With several insurances, the result is false only when nothing is selected
                    // and NichtBVGUnterstellt is true.
                    if (bVersiSelektiert == false && NichtBVGUnterstellt == false)
                    {
                        bVersiSelektiert = true;
                    }
                }
                else
                {
                    // With zero or one insurances, the selected grid item decides. Without one,
                    // the result is true exactly when NichtBVGUnterstellt is false, because
                    // bVersiSelektiert is still false at this point.
                    if (VersicherungBVGSelectedItem != null)
                    {
                        bVersiSelektiert = true;
                    }
                    else if (bVersiSelektiert == false && NichtBVGUnterstellt == false)
                    {
                        bVersiSelektiert = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, the value computed so far is returned, which is false unless a
                // selection was already found.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }

            return bVersiSelektiert;
        }

        #endregion private methods

        #region public methods

        #region Lohnarten

        /// <summary>
        /// The take-over command's CanExecute depends on ListSelectionLA having items, so every
        /// change to that collection re-evaluates it.
        /// </summary>
        private void ListSelectionLA_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MitarbeiterLohnartUebernehmenCommand.NotifyCanExecuteChanged();
        }

        private bool MitarbeiterLohnartZuteilenCanExecute()
        {
            if (NurAnzeigen) return false;
            return true;
        }

        private void MitarbeiterLohnartZuteilenExecute()
        {
            // Only sends the message through the default WeakReferenceMessenger. This method
            // changes no state itself, and any registered recipient reacts to it.
            WeakReferenceMessenger.Default.Send(new SetActivateLohnartenAuswahlWIMitarbeiterDetailViewMessage());
        }

        private bool MitarbeiterLohnartEntfernenCanExecute()
        {
            if (NurAnzeigen) return false;

            if (MitarbeiterLASelectedItem != null)
            {
                return true;
            }

            return false;
        }

        private void MitarbeiterLohnartEntfernenExecute()
        {
            if (MitarbeiterLASelectedItem != null)
            {
                //Benutzer fragen, ob die Lohnart entfernt werden soll
                MessageBoxResult sbrMessageBoxResult;
                // The confirmation defaults to No and shows the wage-type number of the selected
                // entry.
                sbrMessageBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                    string.Format(AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Text, MitarbeiterLASelectedItem.AMALALohnartNr),
                    AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.No);
                if (sbrMessageBoxResult ==
                    MessageBoxResult.Yes)
                {
                    try
                    {
                        // A one-element list around the selected entry. The loop returns its
                        // Lohnart to ListLohnart so the wage type can be picked again.
                        List<AMAMOLOMitarbeiterLA> listMitarbeiterLAZuLoeschen = new();
                        listMitarbeiterLAZuLoeschen.Add(MitarbeiterLASelectedItem);

                        //Mitarbeiter Liste durchgehen & löschen
                        foreach (AMAMOLOMitarbeiterLA eachMitarbeiterLA in listMitarbeiterLAZuLoeschen)
                        {
                            AMAMOLOLohnart eachMitarbeiterLALohnart = eachMitarbeiterLA.Lohnart;
                            //Die verwendeten Lohnart ans Eliste der Lohnarten anfügen
                            ListLohnart.Add(eachMitarbeiterLALohnart);
                        }

                        //Die nicht verwendeten Lohnarten wieder in die Liste der verfügbaren Lohnart setzen
                        if (MitarbeiterLASelectedItem != null)
                        {
                            // Removal only affects the in-memory list and marks the record dirty.
                            // The database is changed later when the employee is saved.
                            ListMitarbeiterLA.Remove(MitarbeiterLASelectedItem);
                            MDataChanged = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    }
                }
            }
        }

        private bool MitarbeiterLohnartRefreshCanExecute()
        {
            // Disabled while MNeuModus is true.
            if (MNeuModus) return false;
            return true;
        }

        private void MitarbeiterLohnartRefreshExecute()
        {
            //Bestehende Lohnarten für Mitarbeiter von der DB holen
            AlleMitarbeiterLALesen();
            // Runs after the reload so the selection refers to rows of the freshly loaded list.
            SetSelektierungAufErsteZeileLA();
        }

        private bool MitarbeiterLohnartUebernehmenCanExecute()
        {
            if (NurAnzeigen) return false;

            if (ListSelectionLA == null || ListSelectionLA.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void MitarbeiterLohnartUebernehmenExecute()
        {
            // Iterates a snapshot of the selection, so the loop is unaffected if ListSelectionLA
            // changes while entries are added and removed.
            List<AMAMOLOLohnart> copyToList = new(ListSelectionLA);

            //ausgewählte Lohnart an ListMitarbeiterLA anfügen
            foreach (AMAMOLOLohnart eachLohnart in copyToList)
            {
                //Neue Lohnart für Mitarbeiter erstellen
                AMAMOLOMitarbeiterLA newMitarbeiterLA = new AMAMOLOMitarbeiterLA();
                // Each new entry belongs to the global calendar year and to the current
                // Mitarbeiter, and it references the chosen Lohnart object.
                newMitarbeiterLA.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                newMitarbeiterLA.AMALALohnartNr = eachLohnart.AMALALohnartNr;
                newMitarbeiterLA.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                newMitarbeiterLA.Lohnart = eachLohnart;
                newMitarbeiterLA.Mitarbeiter = Mitarbeiter;

                //Pensum kann individuell angepasst werden. Hier durch die Zuteilung Lohnart mit Pensum muss das Pensum von Mitarbeiter
                //übernommen werden
                if (newMitarbeiterLA.Lohnart.AMALALohnartTyp == 10 || newMitarbeiterLA.Lohnart.AMALALohnartTyp == 30)
                {
                    if (newMitarbeiterLA.Lohnart.AMALABerechnungsTyp == 3
                        && newMitarbeiterLA.Lohnart.AMALABerechnungsProzentSubTyp == 2
                        && newMitarbeiterLA.Lohnart.AMALABerechnungsProzentReferenz == 10)
                    {
                        newMitarbeiterLA.AMAMLAnsatz = (decimal?)BeschaeftigungsGrad;
                    }
                }

                // Kind 20 gets the employment degree under a separate combination: individual
                // subtype 3, rate type 3 and reference 10.
                if (newMitarbeiterLA.Lohnart.AMALALohnartTyp == 20)
                {
                    if (newMitarbeiterLA.Lohnart.AMALABerechnungsIndividuellSubTyp == 3
                        && newMitarbeiterLA.Lohnart.AMALABerechIndivAnsatzTyp == 3
                        && newMitarbeiterLA.Lohnart.AMALABerechnungsProzentReferenz == 10)
                    {
                        newMitarbeiterLA.AMAMLAnsatz = (decimal?)BeschaeftigungsGrad;
                    }
                }

                //LohnartTyp 20  Anwesenheit
                if (newMitarbeiterLA.Lohnart.AMALALohnartTyp == 20)
                {
                    // Kind 20 with individual subtype 3 and rate type 2 takes the wage type's own
                    // BerechnungsProzentWert instead. Because the rate type must be 3 in the block
                    // above and 2 here, at most one of the two kind-20 blocks applies.
                    if (newMitarbeiterLA.Lohnart.AMALABerechnungsIndividuellSubTyp == 3 && newMitarbeiterLA.Lohnart.AMALABerechIndivAnsatzTyp == 2)
                    {
                        newMitarbeiterLA.AMAMLAnsatz = Convert.ToDecimal(newMitarbeiterLA.Lohnart.AMALABerechnungsProzentWert);
                    }
                }

                // Moves the wage type from the available list to the employee's list, so it cannot
                // be assigned twice through this command.
                ListMitarbeiterLA.Add(newMitarbeiterLA);
                ListLohnart.Remove(eachLohnart);
            }

            // Set once after the loop. CanExecute ensures the selection was not empty.
            MDataChanged = true;
        }

        /// <summary>
        ///     FerienentschaedigungBerechnenCommand  wird benutzt um den Eingabeparameter (Ferientage pro Jahr) für die Berechnung
        ///     des Ferienzuschlags
        /// </summary>
        /// <returns></returns>
        private bool FerienentschaedigungBerechnenCanExecute()
        {
            if (NurAnzeigen) return false;
            return true;
        }

        /// <summary>
        ///     FerienentschaedigungBerechnenCommand
        /// </summary>
        private void FerienentschaedigungBerechnenExecute()
        {
            // With FerientageProJahr set, the hourly-wage holiday supplement is recomputed by
            // AOLOTools. When it is null, StdLohnFerienZuschlag keeps its old value and a warning
            // is shown.
            try
            {
                //Ferienzuschlag für den Stundenlohn aus den Ferientagen pro Jahr berechnen
                if (FerientageProJahr != null)
                {
                    StdLohnFerienZuschlag =
                        GalneLor.Utilities.AOLOTools.CalcFerienzuschlagStundenlohn(FerientageProJahr);
                }
                else
                {
                    // Resets the cursor before the modal box so the user does not see a wait
                    // cursor while it is open.
                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Stundenlohn_Ferienentschaedigung_kann_nicht_berechnet_werden,
                        AOResource.TXT_Hinweis,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        #endregion

        #region MitarbeiterLohnart kopieren

        private bool MitarbeiterLohnartKopierenNurLACanExecute()
        {
            if (NurAnzeigen) return false;
            return true;
        }

        /// <summary>
        /// ListMitarbeiterLA wird mit dem ausgewählten Mitarbeiter (Liste der ausgewählte Lohnart für Mitarbeiter)
        /// gefüllt. Die Liste wird kopiert und dem aktuellen Mitarbeiter zugewiesen
        /// Dann ist der Mitarbeiter dirty.
        /// </summary>
        /// <param name="pSelectetMitarbeiter"></param>
        private void MitarbeiterLohnartKopierenExecute(AALStrukLAvonMitarbeiterKopieren? pSelectetMitarbeiter)
        {
            //Abbruch-Kennzeichen
            bool bAbbruch = false;
            // bAbbruch gates the steps: the copy stops if no source employee is chosen, or if the
            // user declines to overwrite existing entries. The prompt only appears when the list
            // already holds entries.
            try
            {
                //wenn in der Liste kein Mitarbeiter ausgewählt ist => gibts nichts zum kopieren
                if (pSelectetMitarbeiter == null)
                {
                    bAbbruch = true;
                }

                //Frage, falls schon Lohnarten vorhanden sind
                if (bAbbruch == false && ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0)
                {
                    //Liste enthält schon Lohnarten => Benutzer vorab fragen
                    if (WinUIMessageBox.Show(Application.Current.MainWindow,
                            AOResource.MSG_Box_Versicherung_BVGDetail_kopieren, AOResource.TXT_Frage,
                            MessageBoxButton.YesNo, MessageBoxImage.Question,
                            MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        bAbbruch = true;
                    }
                }

                if (bAbbruch == false)
                {
                    // The finally block resets this cursor on every path, including exceptions.
                    AALGlobal.SetMouseCursorToWait();

                    //Bestehende Lohnarten von der Liste löschen
                    ListMitarbeiterLA.Clear();

                    //Lohnart von ausgewähltem Mitarbeiter in die Liste ListMitarbeiterLA laden
                    using (AOMandantLohnContextCore? ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        //DB Connection prüfen
                        AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                        ListMitarbeiterLA.Clear();
                        // Replaces the list with the source employee's entries for the current
                        // calendar year, loaded with their Lohnart. A null MitarbeiterID queries
                        // ID 0.
                        ListMitarbeiterLA = AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(ctx,
                            pSelectetMitarbeiter.MitarbeiterID ?? 0, AALGlobal.GLLOKalenderJahr);

                        if (ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0)
                        {
                            // KopierArt 1 keeps only the wage types and clears quantity, rate,
                            // amount and display amount. Any other value keeps the loaded figures.
                            if (pSelectetMitarbeiter.KopierArt == 1) //1=Lohnarten NUR kopieren ohne Mengen, Ansatz und Betrag
                            {
                                foreach (AMAMOLOMitarbeiterLA p in ListMitarbeiterLA)
                                {
                                    p.AMAMLMengeBasis = null;
                                    p.AMAMLAnsatz = null;
                                    p.AMAMLBetrag = null;
                                    p.DisplayBetrag = null;
                                }
                            }
                        }

                        //Damit der Mitarbeiter DIRTY wird
                        MDataChanged = true;
                    }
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


        #endregion

        #region Vorschuss

        /// <summary>
        /// Öffnet für Neu, ändern und 
        /// </summary>
        /// <param name="pVorschussNeuModus"></param>
        /// <param name="pVorschussTyp"></param>
        private void StartVorschussDetail(bool pVorschussNeuModus, int pVorschussTyp, bool pKopierModus = false)
        {
            //View Vorschuss-Detail starten
            WIMitarbeiterVorschussDetailView vorschussDetailView = new();
            // Reuses the view's DataContext only when its runtime type is exactly
            // WIMitarbeiterVorschussDetailViewModel. A subclass or any other object is replaced by
            // a new instance.
            WIMitarbeiterVorschussDetailViewModel vorschussDetailVM = null;

            if (vorschussDetailView.DataContext != null && vorschussDetailView.DataContext.GetType() == typeof(WIMitarbeiterVorschussDetailViewModel))
            {
                vorschussDetailVM = (WIMitarbeiterVorschussDetailViewModel)vorschussDetailView.DataContext;
            }
            else
            {
                vorschussDetailVM = new WIMitarbeiterVorschussDetailViewModel();
                vorschussDetailView.DataContext = vorschussDetailVM;
            }

            // The dialog receives the result of DeepClone rather than the shared Mitarbeiter
            // instance. When there is no Mitarbeiter, it receives null.
            vorschussDetailVM.StartMitarbeiter = null;
            //hier wird nur MitarbeiterID benötigt: damit sind die relevanten Eigenschaften von Mitarbeiter verwendbar: Lohnteile
            if (Mitarbeiter != null)
            {
                vorschussDetailVM.StartMitarbeiter =
                            Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
            }

            //Damit eine höchst mögliche Abstimmung erreicht wird, soll zuerst gespeichert werden
            if (MNeuModus)
            {
                // In new mode nothing is saved yet, so the in-memory payouts, each unwrapped from
                // its AALStrukMitarbeiterAuszahlung, and the advances are handed to the dialog as
                // new lists. For an existing employee both start lists are null.
                List<AMAMOLOMitarbeiterAuszahlung> ListSaveMitarbeiterAuszahlung = new();
                if (ListMitarbeiterAuszahlung != null)
                {
                    foreach (AOLOStrukturen.AALStrukMitarbeiterAuszahlung eachItem in ListMitarbeiterAuszahlung)
                    {
                        ListSaveMitarbeiterAuszahlung.Add(eachItem.MitarbeiterAuszahlung);
                    }
                }

                vorschussDetailVM.StartListMitarbeiterAuszahlung = new(ListSaveMitarbeiterAuszahlung);
                vorschussDetailVM.StartListMitarbeiterVorschuss = new(ListMitarbeiterVorschuss);
            }
            else
            {
                vorschussDetailVM.StartListMitarbeiterAuszahlung = null;
                vorschussDetailVM.StartListMitarbeiterVorschuss = null;
            }

            vorschussDetailVM.StartMitarbeiterNeuModus = this.MNeuModus;
            vorschussDetailVM.StartMitarbeiterVorschussNeuModus = pVorschussNeuModus;
            vorschussDetailVM.StartKopierModus = pKopierModus;
            // A new advance starts from an empty structure carrying only the employee ID and the
            // requested type. Editing and copying pass a clone of AktuellerVorschuss instead.
            if (pVorschussNeuModus)
            {
                AALStrukMitarbeiterVorschuss newStrukMitarbeiterVorschuss = new();
                newStrukMitarbeiterVorschuss.MitarbeiterVorschuss.AMAMIMitarbeiterID = MitarbeiterID;
                newStrukMitarbeiterVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp = pVorschussTyp;
                vorschussDetailVM.StartMitarbeiterVorschuss = newStrukMitarbeiterVorschuss.DeepClone<AALStrukMitarbeiterVorschuss>();
            }
            else
            {
                vorschussDetailVM.StartMitarbeiterVorschuss = AktuellerVorschuss.DeepClone<AALStrukMitarbeiterVorschuss>();
            }

            // ShowDialog blocks until the dialog closes, which is why callers can recompute totals
            // directly afterwards. The view is cleaned up afterwards only if it implements
            // IAOCleanup.
            vorschussDetailView.Owner = StartOwnerWindow;
            vorschussDetailView.WindowStartupLocation =
                WindowStartupLocation.CenterOwner;
            vorschussDetailView.ShowDialog();
            (vorschussDetailView as IAOCleanup)?.AOCleanup();

            vorschussDetailVM = null;
            vorschussDetailView = null;
        }

        private bool MitarbeiterVorschussNeuCanExecute()
        {

            if (NurAnzeigen) return false;
            return true;
        }

        /// <summary>
        /// Opens a new advance of type 1. The totals are recomputed once the modal dialog has
        /// closed.
        /// </summary>
        private void MitarbeiterVorschussNeuExecute()
        {
            //Vorschuss Neu=True, Default: Vorschuss/Abzug Ausstehende Lohnzahlung
            MVorschussNeuModus = true;
            StartVorschussDetail(MVorschussNeuModus, 1);
            GetVorschussTotale();
        }

        private bool MitarbeiterRueckzahlungNeuCanExecute()
        {

            if (NurAnzeigen) return false;
            return true;
        }

        /// <summary>
        /// Same flow as a new advance, but with type 2 (repayment).
        /// </summary>
        private void MitarbeiterRueckzahlungNeuExecute()
        {
            //Vorschuss Neu=True, Default: Rückzahlung offener Vorschuss
            MVorschussNeuModus = true;
            StartVorschussDetail(MVorschussNeuModus, 2);
            GetVorschussTotale();
        }

        private bool MitarbeiterSaldokorrekturNeuCanExecute()
        {

            if (NurAnzeigen) return false;
            return true;
        }

        /// <summary>
        /// Same flow as a new advance, but with type 7 (hourly-wage balance correction).
        /// </summary>
        private void MitarbeiterSaldokorrekturNeuExecute()
        {
            //Vorschuss Neu=True, Default: Saldokorrektur Stundenlohn
            MVorschussNeuModus = true;
            StartVorschussDetail(MVorschussNeuModus, 7);
            GetVorschussTotale();
        }

        /// <summary>
        /// Example outcomes: no current advance gives false. Status 10, 20, 30 or 70 with a payout
        /// status other than 50 gives true in either mode. Any other case gives true only when
        /// NurAnzeigen is true, for example status 40 in display-only mode, while status 10 with
        /// payout status 50 in edit mode gives false.
        /// </summary>
        private bool MitarbeiterVorschussAendernCanExecute()
        {
            if (AktuellerVorschuss != null)
            {
                if (AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 10 || AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 20 ||
                    AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 30 || AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 70)
                {
                    if (AktuellerVorschuss.MitarbeiterVorschuss.AMAMVAuszahlungsStatus != 50) //50=Zahlung storniert => nicht möglich    
                    {
                        return true;
                    }
                }
                if (!NurAnzeigen) return false;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Reopens the current advance with its own type. CanExecute returns false without a
        /// current advance.
        /// </summary>
        private void MitarbeiterVorschussAendernExecute()
        {
            MVorschussNeuModus = false;
            //Vorschuss Neu=False
            StartVorschussDetail(MVorschussNeuModus, AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp);
            GetVorschussTotale();
        }


        /// <summary>
        /// Uses the same status set and payout-status exclusion as editing, but display-only mode
        /// always blocks deletion.
        /// </summary>
        private bool MitarbeiterVorschussLoeschenCanExecute()
        {
            if (NurAnzeigen) return false;

            if (AktuellerVorschuss != null)
            {
                if (AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 10 || AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 20 ||
                    AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 30 || AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 70)
                {
                    //nicht möglich, falls eine allfällige Zahlung nicht storniert ist
                    if (AktuellerVorschuss.MitarbeiterVorschuss.AMAMVAuszahlungsStatus != 50) //50=Zahlung storniert     
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }


        private void MitarbeiterVorschussLoeschenExecute()
        {
            string sDeleteMessage = String.Empty;
            // The confirmation defaults to No, and nothing happens unless the user chooses Yes.
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterVorschuss_Loeschen_Text,
                    AOResource.MSG_Box_MitarbeiterVorschuss_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                //Mitarbeiter Liste durchgehen & löschen
                try
                {
                    AALGlobal.SetMouseCursorToWait();
                    if (AktuellerVorschuss != null)
                    {
                        using (AOMandantLohnContextCore? ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            //DB Connection prüfen
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                            // Only a saved employee's advance is deleted in the database. For a
                            // new employee sDeleteMessage stays empty, so the entry is just
                            // removed from the list.
                            if (MNeuModus == false)
                            {
                                sDeleteMessage =
                                    AMADBLOMitarbeiterVorschuss.Loeschen(ctx,
                                        AktuellerVorschuss
                                            .MitarbeiterVorschuss);
                            }

                            // An empty message from Loeschen means success: changes are saved and
                            // the entry is removed from the list. A non-empty message is shown as
                            // a warning, and the entry stays.
                            if (string.IsNullOrEmpty(sDeleteMessage))
                            {
                                ctx.SaveChanges();

                                ListMitarbeiterVorschuss.Remove(AktuellerVorschuss);
                            }
                            else
                            {
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, sDeleteMessage, AOResource.TXT_Hinweis,
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                            }

                            // Totals are recomputed after both success and refusal.
                            GetVorschussTotale();
                        }
                    }

                    return;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    return;
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        private bool MitarbeiterVorschussKopierenCanExecute()
        {
            // Only advances of type 2 (repayment) can be copied.
            if (NurAnzeigen) return false;

            if (AktuellerVorschuss != null)
            {
                if (AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == 2) //Rückzahlung
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        private void MitarbeiterVorschussKopierenExecute()
        {
            try
            {
                // Opens the dialog in copy mode with a clone of the current advance and
                // pVorschussNeuModus false. How the copy is created is left to the dialog.
                MVorschussNeuModus = false;
                //Vorschuss Neu=False)                
                StartVorschussDetail(MVorschussNeuModus,
                    AktuellerVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp, true);
                GetVorschussTotale();
            }
            catch (Exception ex)
            {
                // Exceptions from the dialog or the recalculation are logged, and the finally
                // block still resets the cursor.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        private bool MitarbeiterVorschussQuittungCanExecute()
        {
            //Quittung für Barauszahlung
            bool canXQuittung = false;

            // A receipt is only offered for a saved employee whose current advance uses a
            // financial-institution account of kind 2. NurAnzeigen is not checked, so the command
            // also works in display-only mode.
            if (MNeuModus == false && AktuellerVorschuss != null && AktuellerVorschuss.MitarbeiterVorschuss != null &&
                AktuellerVorschuss.MitarbeiterVorschuss.FinanzInstitutKonto != null &&
                AktuellerVorschuss.MitarbeiterVorschuss.FinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto == 2) //Default: Kasse
            {
                canXQuittung = true;
            }

            return canXQuittung;
        }

        #endregion

        #endregion public methods
    }
}
