/*
 * Command handlers of the employee detail view model for the base-data tab, the photo, the
 * entry/exit tab and the start of the children tab. Most Execute methods have a CanExecute partner
 * that gates them on NurAnzeigen, MDataChanged, MNeuModus or a current selection. Three change
 * flags connect the lost-focus handlers to the recalculation methods: a handler recalculates only
 * when its flag is set and clears it afterwards. Two of the three recalculations also clear the
 * flag of the field they write, so a derived value does not start a recalculation back. Entry/exit
 * records are edited in a modal detail dialog that receives its data before it opens, while
 * deletion writes through AOMandantLohnContextCore directly.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using static GalneLor.Global.AALGlobal;
using GalneLor.Lohn.Auswertungen;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;
using Brirelio.Transmitter;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Members

        /// <summary>
        /// When true, the next LostFocusBeschaeftigungsGradExecute updates the wage-type list and
        /// the working times and then resets it. SetBeschaeftigungsgradAnhandArbeitszeitStunden
        /// clears it after writing a computed grade, so that value is not fed back into the
        /// working-time calculation.
        /// </summary>
        public bool MDataChangedBeschaeftigungsgrad { get; set; }

        /// <summary>
        /// Read and reset by LostFocusIndivArbeitsZeitProWocheExecute.
        /// SetArbeitszeitAnhandBeschaeftigung clears it whenever it writes the hours field, so the
        /// computed hours do not immediately recompute the grade.
        /// </summary>
        public bool MDataChangedIndivArbeitsZeitProWoche { get; set; }

        /// <summary>
        /// Counterpart of the hours flag for lessons per week. It is read and reset by
        /// LostFocusIndivLektionenProWocheExecute and cleared by SetArbeitszeitAnhandBeschaeftigung
        /// after that method writes the lessons field.
        /// </summary>
        public bool MDataChangedIndivLektionenProWoche { get; set; }

        /// <summary>
        /// Gate for all three recalculation methods: when false, SetArbeitszeitAnhandBeschaeftigung
        /// and both SetBeschaeftigungsgrad methods return without reading or writing anything.
        /// </summary>
        public bool MDataEditModus { get; set; }

        #endregion

        #region RelayCommands

        #region TabGrunddaten

        /// <summary>
        /// In display-only mode saving is never offered; otherwise the command is enabled exactly
        /// while MDataChanged reports unsaved edits.
        /// </summary>
        private bool SpeichernCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            return MDataChanged;
        }

        /// <summary>
        /// Cancelling leaves no result: Result is cleared before the close message goes out, so
        /// whoever evaluates Result after the close sees null.
        /// </summary>
        private void AbbruchExecute()
        {
            try
            {
                Result = null;

                // The view does not close itself; it sends a message with the Abbruch action, and
                // the recipient that closes the window decides what that action means.
                Messenger.Send(new CloseWIMitarbeiterDetailNeuViewMessage(MessageEnumCloseAction.Abbruch));
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Prints the employee sheet for the single current employee, owned by StartOwnerWindow.
        /// Errors are logged, and the cursor is reset in the finally block whether or not the
        /// report call succeeds.
        /// </summary>
        private void StammblattEinzelnExecute()
        {
            try
            {
                AOLOAuswertungen.Mitarbeiterstammblatt(AALEnumMitarbeiterstammblattAufrufart.Einzelansicht, StartOwnerWindow, Mitarbeiter);
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// In display-only mode the report is always available. In edit mode it is enabled only
        /// while MDataChanged is false, so the sheet is never started while edits are pending.
        /// </summary>
        public bool StammblattEinzelnCanExecute()
        {
            if (NurAnzeigen) return true;
            return !MDataChanged;
        }

        /// <summary>
        /// Builds the call structure for a single wage statement (owner window, call type Einzeln,
        /// current employee) and passes it to AuswLohnausweis. Nothing is started when Mitarbeiter
        /// is null.
        /// </summary>
        private void LohnausweisEinzelnExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (Mitarbeiter != null)
                {
                    AALStrukAuswAufrufLohnausweis MStruk = new AALStrukAuswAufrufLohnausweis();

                    MStruk.OwnerWindow = StartOwnerWindow;
                    MStruk.AufrufArt = AALEnumLohnausweisAufrufart.Einzeln;
                    MStruk.Mitarbeiter = Mitarbeiter;

                    AOLOAuswertungen.AuswLohnausweis(MStruk);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Same rule as StammblattEinzelnCanExecute: always enabled in display-only mode, otherwise
        /// only when there are no unsaved changes.
        /// </summary>
        public bool LohnausweisEinzelnCanExecute()
        {
            if (NurAnzeigen) return true;
            return !MDataChanged;
        }

        // lostfocus Feld Beschaeftigungsgrad
        private void LostFocusBeschaeftigungsGradExecute()
        {
            // The work runs only after a real edit of the grade. The wage-type list is updated
            // before the working times, because SetArbeitszeitAnhandBeschaeftigung can open Yes/No
            // dialogs and the grid should already show the new grade by then.
            if (MDataChangedBeschaeftigungsgrad)
            {
                // in der Übersicht unten der Beschäfigunggrad im entspr. Feld anpassen (in den Prozent-Lohnarten)
                UpdateListLohnartGeschaeftsFall_Beschaeftigungsgrad();

                // Arbeitszeit Stunden/Wochen/Lektionen/Wochen entspr. zur Anstellung berechnen und setzen
                SetArbeitszeitAnhandBeschaeftigung();
            }

            // Cleared unconditionally, so leaving the field again without a new change does
            // nothing.
            MDataChangedBeschaeftigungsgrad = false;
        }

        /// <summary>
        /// Runs the grade-from-hours calculation only when the hours field was actually changed
        /// since the last lost focus.
        /// </summary>
        private void LostFocusIndivArbeitsZeitProWocheExecute()
        {
            if (MDataChangedIndivArbeitsZeitProWoche)
            {
                // Beschäftigung entspr. individueller Arbeitszeit Stunden mit der Arbeitszeit Stunden in den Arbeitszeit Einstellungen der Arbeitsstätte (Firma Detail) vergleichen, entspr. anstellungsprozent berechnen und anzeigen
                SetBeschaeftigungsgradAnhandArbeitszeitStunden();
            }

            // Reset even when nothing was recalculated, so the next lost focus starts from a clean
            // state.
            MDataChangedIndivArbeitsZeitProWoche = false;
        }

        /// <summary>
        /// Counterpart for lessons per week; it triggers the grade-from-lessons calculation only
        /// after a real change.
        /// </summary>
        private void LostFocusIndivLektionenProWocheExecute()
        {
            if (MDataChangedIndivLektionenProWoche)
            {
                // Beschäftigung entspr. individueller Arbeitszeit Lektionen mit der Arbeitszeit Lektionen in den Arbeitszeit Einstellungen der Arbeitsstätte (Firma Detail) vergleichen, entspr. anstellungsprozent berechnen und anzeigen
                SetBeschaeftigungsgradAnhandArbeitszeitLektionen();
            }

            // Reset unconditionally, like the other two lost-focus handlers.
            MDataChangedIndivLektionenProWoche = false;
        }
        #endregion

        #region Methods in the command

        // aktualisieren von "Mitarbeiter GLEK" und "Mitarbeiter Normalarbeitszeit" und die Tabelle mit den Lohnarten GeschäftsFall
        // wird aufgerufen auf Event 'losefocus' vom Feld 'Beschaeftigungsgrad'
        /// <summary>
        /// schaut die Tabelle an und aktualisiert "Mitarbeiter GLEK" und "Mitarbeiter Normalarbeitszeit" anhand der neuen "Beschaeftigungsgrad" von der untenstehenden Lohnartentabelle
        /// </summary>
        private void UpdateListLohnartGeschaeftsFall_Beschaeftigungsgrad()
        {
            // A working copy of the list. Its items are the same objects as in ListMitarbeiterLA,
            // so changes made through it also show up in those items.
            List<AMAMOLOMitarbeiterLA> MListNeu = null;

            try
            {
                // With a null or empty list nothing is done and the collection is not replaced.
                if (ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0)
                {
                    MListNeu = new List<AMAMOLOMitarbeiterLA>(ListMitarbeiterLA);

                    foreach (AMAMOLOMitarbeiterLA MMitarbeiterLA in MListNeu)
                    {
                        // Entries without a loaded Lohnart are skipped and keep their amounts.
                        if (MMitarbeiterLA.Lohnart != null)
                        {
                            // Fixum ok (10) oder Prozent von Referenz/..
                            if (MMitarbeiterLA.Lohnart.AMALALohnartTyp == (int)AALEnumLohnartTyp.LA_Fixum || MMitarbeiterLA.Lohnart.AMALALohnartTyp == (int)AALEnumLohnartTyp.LA_IFCA)
                            {
                                // First branch: fixed or IFCA wage types qualify only when they
                                // are calculated as a percentage of a predefined value whose
                                // reference is the employment grade. All four conditions must
                                // hold.
                                if (MMitarbeiterLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
                                {
                                    if (MMitarbeiterLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert)
                                    {
                                        if (MMitarbeiterLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Beschaeftigungsgrad)
                                        {
                                            // The rate becomes the grade itself. Example:
                                            // MengeBasis 5000 and grade 80 give 5000 / 100 * 80 =
                                            // 4000 before AOUTools.Rundung. A null basis or rate
                                            // counts as 0 and yields 0. AMAMLBetrag is then
                                            // derived from that display value with the sign rule
                                            // of the wage type.
                                            MMitarbeiterLA.AMAMLAnsatz = BeschaeftigungsGrad;

                                            // ListBoxEdit - Menge/Basis
                                            MMitarbeiterLA.DisplayBetrag = AOUTools.Rundung((MMitarbeiterLA.AMAMLMengeBasis ?? 0) / 100 * Convert.ToDecimal(MMitarbeiterLA.AMAMLAnsatz ?? 0));

                                            // BusinessLogicValue: erst hier berechnen, da Lohnart-Objekt (obiger Datenbank-Read) und Vorzeichen-Typ dazugehört ( .. )
                                            MMitarbeiterLA.AMAMLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(MMitarbeiterLA.Lohnart, MMitarbeiterLA.DisplayBetrag);
                                        }
                                    }
                                }
                            }
                            // Prozent Geschäftsfall .. (20)
                            if (MMitarbeiterLA.Lohnart.AMALALohnartTyp == (int)AALEnumLohnartTyp.LA_Prozent)
                            {
                                // Second branch for percentage wage types: the individual
                                // calculation must be in percent with a predefined program
                                // variable as rate type, referring to the grade. A wage type has
                                // only one AMALALohnartTyp, so at most one of the two branches
                                // applies to an entry.
                                if (MMitarbeiterLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent)
                                {
                            if (MMitarbeiterLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.ProzentWertVordefinierteProgrammvarable)
                                    {
                                        if (MMitarbeiterLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Beschaeftigungsgrad)
                                        {
                                            // Same calculation as in the first branch: rate =
                                            // grade, display value = basis / 100 * rate (rounded),
                                            // amount with sign from LohnartBerechnenVorzeichen.
                                            MMitarbeiterLA.AMAMLAnsatz = BeschaeftigungsGrad;

                                            // ListBoxEdit - Menge/Basis
                                            MMitarbeiterLA.DisplayBetrag = AOUTools.Rundung((MMitarbeiterLA.AMAMLMengeBasis ?? 0) / 100 * Convert.ToDecimal(MMitarbeiterLA.AMAMLAnsatz ?? 0));

                                            // BusinessLogicValue: erst hier berechnen, da Lohnart-Objekt (obiger Datenbank-Read) und Vorzeichen-Typ dazugehört ( .. )
                                            MMitarbeiterLA.AMAMLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(MMitarbeiterLA.Lohnart, MMitarbeiterLA.DisplayBetrag);

                                        }
                                    }
                                }
                            }


                        }
                    }

                    // ListMitarbeiterLA - Tabelle aktualisieren
                    ListMitarbeiterLA = null;
                    // The grid receives a new collection instance built from the working copy. The
                    // property is set to null first, so it takes two distinct values rather than
                    // only mutated items.
                    ListMitarbeiterLA = new ObservableCollection<AMAMOLOMitarbeiterLA>(MListNeu);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// prüft nach änderung Beschäftigungsprozent, ob Arbeitszeitstunden und Lektionen (von der Anstellung) anhand von Firma Detail Arbeitszeit und Beschäftigungsprozent neu berechnen zu müssen,
        /// und berechnet sie neu, falls nötig.
        /// </summary>
        private void SetArbeitszeitAnhandBeschaeftigung()
        {
            // A lower limit of 1 applied to both computed values, hours and lessons per week.
            int MWochenTageProWochePlusFünfZig = 1;
            decimal? MArbeitsZeitProWocheNeu = null;
            decimal? MLektionenProWocheNeu = null;

            // Only in edit mode, with a grade from 1 to 100 and a selected workplace detail. A
            // grade of 0, above 100 or null changes nothing.
            if (MDataEditModus)
            {
                if (BeschaeftigungsGrad != null && BeschaeftigungsGrad > 0 && BeschaeftigungsGrad <= 100 && SelectedArbeitsstaetteDetail != null)
                {
                    if (SelectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche != null && SelectedArbeitsstaetteDetail.AMAADLektionenProWoche != null)
                    {
                        return;
                    }

                    // 1. Arbeitszeit Stunden pro Woche berechnen
                    if (SelectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche != null)
                    {
                        // The workplace's full-time hours per week scaled by the grade. Example:
                        // 42 hours at grade 80 give 0.42 * 80 = 33.6, rounded to 33.60. At grade 1
                        // the result is 0.42, which the minimum below raises to 1.
                        System.Nullable<decimal> MAZAnteil = Convert.ToDecimal(SelectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche) / 100;
                        MArbeitsZeitProWocheNeu = Convert.ToDecimal(MAZAnteil * ((decimal?)BeschaeftigungsGrad));

                        // Rounded to two decimals with midpoints away from zero, so the comparison
                        // with the employee's value further down works on the same precision.
                        MArbeitsZeitProWocheNeu = Math.Round(Convert.ToDecimal(MArbeitsZeitProWocheNeu), 2, MidpointRounding.AwayFromZero);

                        // erlaubt Minimum + halbe Wochentage pro Woche
                        if (MArbeitsZeitProWocheNeu < MWochenTageProWochePlusFünfZig)
                        {
                            MArbeitsZeitProWocheNeu = MWochenTageProWochePlusFünfZig;
                        }
                    }

                    // 2. Lektionen pro Woche berechnen
                    if (SelectedArbeitsstaetteDetail.AMAADLektionenProWoche != null)
                    {
                        // The same scaling for lessons. Example: 28 lessons at grade 50 give 0.28
                        // * 50 = 14.00. Results below 1 are raised to 1 as with the hours.
                        System.Nullable<decimal> MLektionsAnteil = Convert.ToDecimal(SelectedArbeitsstaetteDetail.AMAADLektionenProWoche) / 100;
                        MLektionenProWocheNeu = Convert.ToDecimal(MLektionsAnteil * ((decimal?)BeschaeftigungsGrad));

                        MLektionenProWocheNeu = Math.Round(Convert.ToDecimal(MLektionenProWocheNeu), 2, MidpointRounding.AwayFromZero);
                        if (MLektionenProWocheNeu < MWochenTageProWochePlusFünfZig)
                        {
                            MLektionenProWocheNeu = MWochenTageProWochePlusFünfZig;
                        }
                    }

                    // 3. Werte ausgeben
                    if (IndivArbeitsZeitProWoche == null)
                    {
                        // Feld "Mitarbeiter Arbeitszeit pro Woche" ist leer
                        IndivArbeitsZeitProWoche = MArbeitsZeitProWocheNeu;
                        // An empty hours field is filled without asking, even with null when the
                        // workplace has no hours. Clearing the flag keeps the next lost focus of
                        // the hours field from converting this computed value back into a grade.
                        MDataChangedIndivArbeitsZeitProWoche = false;
                    }
                    else
                    {
                        // 'MArbeitsZeitProWocheNeu' hat den Wert (berechneter Wert von 'Beschaeftigungsgrad') nicht !!, also fragen:
                        if (MArbeitsZeitProWocheNeu != null)
                        {
                            // A value the user already entered is never overwritten silently. Only
                            // when it differs does a Yes/No dialog (default No) show the old and
                            // the new value, and only Yes replaces it and clears the flag.
                            if (IndivArbeitsZeitProWoche != MArbeitsZeitProWocheNeu)
                            {
                                string Meldung = string.Format(AOResource.MSG_Box_Arbeitszeit_Stunden_NichtRichtig_Text, IndivArbeitsZeitProWoche, MArbeitsZeitProWocheNeu);
                                MessageBoxResult R = WinUIMessageBox.Show(Application.Current.MainWindow, Meldung, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                if (R == MessageBoxResult.Yes)
                                {
                                    IndivArbeitsZeitProWoche = MArbeitsZeitProWocheNeu;
                                    MDataChangedIndivArbeitsZeitProWoche = false;
                                }
                            }
                        }
                    }
                    // Lessons are handled like hours: an empty field is filled directly, a
                    // differing value only after the user confirms.
                    if (IndivLektionenProWoche == null)
                    {
                        // Feld "Mitarbeiter Lektionen pro Woche" ist leer
                        IndivLektionenProWoche = MLektionenProWocheNeu;
                        MDataChangedIndivLektionenProWoche = false;
                    }
                    else
                    {
                        // 'MLektionenProWocheNeu' hat den Wert (berechneter Wert von 'Beschaeftigungsgrad') nicht !!
                        if (MLektionenProWocheNeu != null)
                        {
                            if (IndivLektionenProWoche != MLektionenProWocheNeu)
                            {
                                string Meldung = string.Format(AOResource.MSG_Box_Arbeitszeit_Stunden_NichtRichtig_Text, IndivLektionenProWoche, MLektionenProWocheNeu);
                                MessageBoxResult R = WinUIMessageBox.Show(Application.Current.MainWindow, Meldung, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                if (R == MessageBoxResult.Yes)
                                {
                                    IndivLektionenProWoche = MLektionenProWocheNeu;
                                    MDataChangedIndivLektionenProWoche = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// prüft nach änderung Mitarbeiter Arbeitszeit pro Woche (Stunden), ob Beschäftigungsgrad (von der Anstellung) anhand von 'Firma Detail Arbeitszeit' und Arbeitszeit neu berechnen zu müssen und berechnet es neu, falls nötig.
        /// </summary>
        private void SetBeschaeftigungsgradAnhandArbeitszeitStunden()
        {
            // Stays null when the workplace has no hours, and then a filled grade is left
            // untouched.
            int? MBeschaeftigungsGradNeu = null;

            if (MDataEditModus)
            {
                // Zero or empty hours per week do not change the grade.
                if ((IndivArbeitsZeitProWoche ?? 0) > 0 && SelectedArbeitsstaetteDetail != null)
                {
                    if (SelectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche != null)
                    {
                        // The inverse of the hours-from-grade calculation: employee hours divided
                        // by one percent of the workplace hours. Example: 33.6 / 0.42 = 80. For
                        // 10.71 / 0.42 = 25.5 the rounding away from zero gives 26.
                        System.Nullable<decimal> MAZAnteil = Convert.ToDecimal(SelectedArbeitsstaetteDetail.AMAADArbeitsZeitProWoche) / 100;
                        System.Nullable<decimal> MValue = IndivArbeitsZeitProWoche / Convert.ToDecimal(MAZAnteil);
                        MBeschaeftigungsGradNeu = Convert.ToInt32(Math.Round(MValue ?? 0, 0, MidpointRounding.AwayFromZero));
                    }

                    // An empty grade takes the computed value directly, which is null when the
                    // workplace has no hours.
                    if (BeschaeftigungsGrad == null)
                    {
                        // Feld "Beschaeftigungsgrad" ist leer
                        // bzw. hat den Wert (berechneter Wert von 'Mitarbeiter Arbeitszeit pro Woche') nicht
                        BeschaeftigungsGrad = MBeschaeftigungsGradNeu;
                        // Clearing the flag stops LostFocusBeschaeftigungsGradExecute from running
                        // the wage-type update and the working-time calculation for a grade that
                        // was itself derived from the hours.
                        MDataChangedBeschaeftigungsgrad = false;
                    }
                    else
                    {
                        if (MBeschaeftigungsGradNeu != null)
                        {
                            // A different existing grade is replaced only after the Yes/No
                            // question (default No). Yes also clears the grade flag for the same
                            // reason as above.
                            if (BeschaeftigungsGrad != MBeschaeftigungsGradNeu)
                            {

                                string Meldung = string.Format(AOResource.MSG_Box_Beschaeftigungsgrad_stimmt_nicht, BeschaeftigungsGrad, MBeschaeftigungsGradNeu);
                                MessageBoxResult R = WinUIMessageBox.Show(Application.Current.MainWindow, Meldung, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                if (R == MessageBoxResult.Yes)
                                {
                                    BeschaeftigungsGrad = MBeschaeftigungsGradNeu;
                                    MDataChangedBeschaeftigungsgrad = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  prüft nach änderung Mitarbeiter Lektionen pro Woche, ob Beschäftigungsgrad (von der Anstellung) anhand von 'Firma Detail Lektionen' und Lektionen neu berechnen zu müssen und berechnet es neu, falls nötig.
        /// </summary>
        private void SetBeschaeftigungsgradAnhandArbeitszeitLektionen()
        {
            // Mirrors the hours-based method but uses lessons. When the workplace has no lesson
            // count, this value stays null.
            int? MBeschaeftigungsGradNeu = null;

            if (MDataEditModus)
            {
                // Zero or empty lessons per week change nothing.
                if ((IndivLektionenProWoche ?? 0) > 0 && SelectedArbeitsstaetteDetail != null)
                {
                    if (SelectedArbeitsstaetteDetail.AMAADLektionenProWoche != null)
                    {
                        // Example: 14 lessons against a workplace with 28 lessons give 14 / 0.28 =
                        // 50. Rounding is to whole percent with midpoints away from zero.
                        System.Nullable<decimal> MLekAnteil = Convert.ToDecimal(SelectedArbeitsstaetteDetail.AMAADLektionenProWoche) / 100;
                        System.Nullable<decimal> MValue = IndivLektionenProWoche / Convert.ToDecimal(MLekAnteil);
                        MBeschaeftigungsGradNeu = Convert.ToInt32(Math.Round(MValue ?? 0, 0, MidpointRounding.AwayFromZero));
                    }

                    // Unlike the hours variant, no grade flag is cleared here after the grade is
                    // written.
                    if (BeschaeftigungsGrad == null)
                    {
                        // Feld "Beschaeftigungsgrad" ist leer
                        // bzw. hat den Wert (berechneter Wert von 'Mitarbeiter Lektionen pro Woche') nicht
                        BeschaeftigungsGrad = MBeschaeftigungsGradNeu;
                    }
                    else
                    {
                        if (MBeschaeftigungsGradNeu != null)
                        {
                            if (BeschaeftigungsGrad != MBeschaeftigungsGradNeu)
                            {
                                string Meldung = string.Format(AOResource.MSG_Box_Beschaeftigungsgrad_stimmt_nicht, BeschaeftigungsGrad, MBeschaeftigungsGradNeu);
                                MessageBoxResult R = WinUIMessageBox.Show(Application.Current.MainWindow, Meldung, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                if (R == MessageBoxResult.Yes)
                                {
                                    BeschaeftigungsGrad = MBeschaeftigungsGradNeu;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Ifca

        /// <summary>
        /// The event arguments are not used; every change of the QST obligation just recomputes the
        /// visibility of the QST tab and of the payout type.
        /// </summary>
        private void OnChangingQSTPflichtig(EditValueChangingEventArgs pArgs)
        {
            SetVisibilityQSTReiter();
            SetVisibilityQSTAuszahlungsTyp();
        }

        #endregion

        #region TabMitarbeiterAllgemein

        /// <summary>
        /// Second step of the photo check after FotoValidierungExecute. Only when that step set
        /// MFotoVerkleinern is the new BitmapImage shrunk and written back. Any other change passes
        /// through unchanged, and the cursor is reset in the finally block.
        /// </summary>
        private void FotoChgangedExecute(EditValueChangedEventArgs pParameter)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (pParameter != null && MFotoVerkleinern)
                {
                    // The type check is an exact comparison: only a BitmapImage, no derived type
                    // and no byte array, triggers the reduction.
                    if (pParameter.NewValue != null && (pParameter.NewValue).GetType() == typeof(BitmapImage))
                    {
                        BitmapImage MBitmapImage = (BitmapImage)pParameter.NewValue;
                        ImageEdit MImageEdit = (ImageEdit)pParameter.Source;

                        // The image is read from the editor's EditValue as a byte array, resized
                        // to 300x384 (a third of the noted 900x1150 full size) and written back as
                        // bytes. Foto then takes the same array.
                        if (MBitmapImage.StreamSource != null)
                        {
                            // Grösse 100% = 900x1150
                            MImageEdit.EditValue = AOUTools.CovertImageToByteArray(AOUTools.ResizeImage(AOUTools.ConvertByteArrayToImage((byte[])MImageEdit.EditValue), new Size(300, 384), true));
                            Foto = (byte[])MImageEdit.EditValue;
                        }
                    }
                    // Reset after one pass, so only the one change the user agreed to is reduced
                    // and later value changes, such as a rotation, are not resized again.
                    MFotoVerkleinern = false;
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Runs while the value is still changing. It always starts by clearing MFotoVerkleinern,
        /// so a reduction approved for an earlier image cannot apply to this one.
        /// </summary>
        private void FotoValidierungExecute(EditValueChangingEventArgs pParameter)
        {
            MFotoVerkleinern = false;
            try
            {
                if (pParameter != null && pParameter.NewValue != null && pParameter.Source != null && (pParameter.NewValue).GetType() == typeof(BitmapImage))
                {
                    BitmapImage MBitmapImage = (BitmapImage)pParameter.NewValue;
                    ImageEdit MImageEdit = (ImageEdit)pParameter.Source;
                    // Only images whose readable stream is longer than 102400 bytes (100 KB) lead
                    // to the question; smaller images are accepted without asking.
                    if (MBitmapImage != null && MBitmapImage.StreamSource != null && MBitmapImage.StreamSource.CanRead && MBitmapImage.StreamSource.Length > 102400)
                    {
                        // schauen ob man die Grafikdatei grösser als 100kb verkleinert.
                        AALGlobal.SetMouseCursorToNull();
                        // The cursor is set to normal before the dialog and back to waiting only
                        // if the user agrees, because FotoChgangedExecute then reduces the image.
                        if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Grafikdatei_zu_gross, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            AALGlobal.SetMouseCursorToWait();
                            MFotoVerkleinern = true;
                        }
                        else
                        {
                            // No means the new image is rejected: cancelling and marking the
                            // change as handled leaves the editor's previous value in place.
                            pParameter.IsCancel = true;
                            pParameter.Handled = true;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Replaces Foto with the result of a 90-degree left rotation; without a photo nothing
        /// happens, and the CanExecute below then keeps the command disabled as well.
        /// </summary>
        private void FotoLinksDrehenCommandExecute()
        {
            try
            {
                if (Foto != null)
                {
                    Foto = AOUTools.Bild90GradLinksDrehen(Foto);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Enabled only while a photo exists, as is the right rotation.
        /// </summary>
        private bool FotoLinksDrehenCommandCanExecute()
        {
            if (Foto != null) return true;
            return false;
        }

        private void FotoRechtsDrehenCommandExecute()
        {
            try
            {
                if (Foto != null)
                {
                    Foto = AOUTools.Bild90GradRechtsDrehen(Foto);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
        }
        private bool FotoRechtsDrehenCommandCanExecute()
        {
            if (Foto != null) return true;
            return false;
        }
        #endregion

        #region TabMitarbeiterEinAustritt

        /// <summary>
        /// A new entry/exit record can be created whenever the view is not in display-only mode;
        /// whether it is allowed is decided in Execute.
        /// </summary>
        private bool EinAustrittNeuCanExecute()
        {
            if (NurAnzeigen) return false;
            return true;
        }

        private void EinAustrittNeuExecute()
        {
            // A new entry is allowed only when every existing record has an exit date. An empty
            // list therefore allows it immediately.
            bool MEintrittVorAustritt = true;

            //prüfe ob Austrittsdatum leer ist und dann nur einen Eintritteintrag vorhanden ist
            if (ListMitarbeiterEinAustritt.Count > 0)
            {
                foreach (AMAMOLOMitarbeiterEinAustritt EinTritt in ListMitarbeiterEinAustritt)
                {
                    // The first record without an exit date blocks the new entry. The view is
                    // dimmed to the global opacity value while the validation message is shown and
                    // set back to 100 afterwards.
                    if (EinTritt.AMAAEDatumAustritt == null)
                    {
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                        MEintrittVorAustritt = false;
                        AALGlobal.MsgBoxValidierung(AOResource.VAL_Eintritt_Erst_Nach_Austritt);
                        SetOpacity(100);
                        // Leaving after the first open record shows the message only once, even if
                        // several records have no exit date.
                        break;
                    }
                }
            }

            // Only when no open record was found is the detail started in new mode.
            if (MEintrittVorAustritt)
            {
                MEinAustrittNeuModus = true;
                StartEinAustrittDetail(MEinAustrittNeuModus);
            }
        }

        /// <summary>
        /// Editing needs only a selected record, even in display-only mode.
        /// </summary>
        private bool EinAustrittEditCanExecute()
        {
            if (AktuellerEinAustritt != null) return true;
            return false;
        }

        private void EinAustrittEditExecute()
        {
            if (AktuellerEinAustritt != null)
            {
                // Outside MNeuModus the record is read again from the database first, so the
                // dialog does not open for a record that no longer exists there. In MNeuModus this
                // read is skipped.
                if (MNeuModus == false)
                {
                    AMAMOLOMitarbeiterEinAustritt MEinAustrittRead = null;

                    using (AOMandantLohnContextCore DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DBContext);
                        // The read is done with a short-lived context that is disposed right after
                        // it; only whether a record was found is used, not its content.
                        MEinAustrittRead = AMADBLOMitarbeiterEinAustritt.SelectOne(DBContext, AktuellerEinAustritt);
                    }

                    if (MEinAustrittRead != null)
                    {
                        MEinAustrittNeuModus = false;
                        StartEinAustrittDetail(MEinAustrittNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                else
                {
                    // In MNeuModus the dialog opens directly with the selected record, without a
                    // database check.
                    MEinAustrittNeuModus = false;
                    StartEinAustrittDetail(MEinAustrittNeuModus);
                }
            }
        }

        /// <summary>
        /// Opens the entry/exit detail as a modal dialog. All start data is assigned before
        /// ShowDialog, because the dialog blocks until it is closed.
        /// </summary>
        private void StartEinAustrittDetail(bool pEinAustrittNeuModus)
        {
            WIMitarbeiterEinAustrittDetailView MDetailView = new WIMitarbeiterEinAustrittDetailView();
            WIMitarbeiterEinAustrittDetailViewModel TheDetailViewModel = null;

            // If the view already created its own view model, that one is used; otherwise a new
            // one is created and set as DataContext.
            if (MDetailView.DataContext != null && (MDetailView.DataContext).GetType() == typeof(WIMitarbeiterEinAustrittDetailViewModel))
            {
                TheDetailViewModel = (WIMitarbeiterEinAustrittDetailViewModel)MDetailView.DataContext;
            }
            else
            {
                TheDetailViewModel = new WIMitarbeiterEinAustrittDetailViewModel();
                MDetailView.DataContext = TheDetailViewModel;
            }


            // die Daten VOR dem Start des DetailObjektes an das Detail übergeben

            TheDetailViewModel.StartMitarbeiter = null;
            // The dialog receives the result of DeepClone instead of the employee object itself;
            // without an employee it gets null.
            if (Mitarbeiter != null)
            {
                TheDetailViewModel.StartMitarbeiter = Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
            }

            TheDetailViewModel.StartMitarbeiterNeuModus = MNeuModus;
            // A new ObservableCollection over the same records, so adding to or removing from the
            // dialog's list does not change this view model's list.
            TheDetailViewModel.StartListMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>(ListMitarbeiterEinAustritt);
            // New mode passes no start record; edit mode passes the DeepClone result of the
            // selected record.
            if (pEinAustrittNeuModus == true)
            {
                TheDetailViewModel.StartMitarbeiterEinAustritt = null;
            }
            else
            {
                TheDetailViewModel.StartMitarbeiterEinAustritt = AktuellerEinAustritt.DeepClone<AMAMOLOMitarbeiterEinAustritt>();
            }
            // Centred on StartOwnerWindow and shown modally; the code below runs only after the
            // dialog is closed.
            MDetailView.Owner = StartOwnerWindow;
            MDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MDetailView.ShowDialog();


            // Raised after the dialog closes so bindings to the current record are read again.
            OnPropertyChanged(AktuellerEinAustrittPropertyName);
            // The view is cleaned up only if it implements IAOCleanup; after that both references
            // are dropped.
            if (MDetailView is IAOCleanup)
            {
                ((IAOCleanup)MDetailView).AOCleanup();
            }
            TheDetailViewModel = null;
            MDetailView = null;
        }

        /// <summary>
        /// Deletion requires edit mode, a selected record and at least two records, so the last
        /// remaining entry/exit record can never be deleted.
        /// </summary>
        private bool EinAustrittDeleteCanExecute()
        {
            if (NurAnzeigen) return false;

            if (AktuellerEinAustritt != null && ListMitarbeiterEinAustritt.Count > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes the selected entry/exit record after a Yes/No question (default No), then
        /// recalculates the last exit date and saves in the same database context.
        /// </summary>
        private void EinAustrittDeleteExecute()
        {
            string MMeldung = string.Empty;
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterEinAustritt_Loeschen_Text, AOResource.MSG_Box_MitarbeiterEinAustritt_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    // With no selection after the question, nothing is deleted.
                    if (AktuellerEinAustritt != null)
                    {
                        using (AOMandantLohnContextCore DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(DBContext);

                            // In der DB 
                            if (MNeuModus == false)
                            {
                                // Only outside MNeuModus is the record deleted in the database; a
                                // non-empty return value is an error text. In MNeuModus MMeldung
                                // stays empty and only the list entry is removed.
                                MMeldung = AMADBLOMitarbeiterEinAustritt.Loeschen(DBContext, AktuellerEinAustritt);
                            }

                            // On success the record leaves the list, the last exit date is set
                            // from the remaining records, and SaveChanges writes that through the
                            // same context.
                            if (string.IsNullOrEmpty(MMeldung))
                            {
                                // ohne Fehler

                                // aus der Liste 
                                ListMitarbeiterEinAustritt.Remove(AktuellerEinAustritt);

                                // 'Mitarbeiter.LetzterAustritt' bestimmen
                                AOLOTools.SetMitarbeiterLetzterAustritt(DBContext, AktuellerEinAustritt.AMAMIMitarbeiterID, ListMitarbeiterEinAustritt.ToList());
                                DBContext.SaveChanges();
                            }
                            else
                            {
                                // mit Fehler
                                AALGlobal.SetMouseCursorToNull();

                                // The cursor is reset before the error text is shown as a notice;
                                // the finally block resets it again in every case.
                                WinUIMessageBox.Show(Application.Current.MainWindow, MMeldung, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reloading is disabled in MNeuModus; outside it, it is always allowed.
        /// </summary>
        private bool EinAustrittRefreshCanExecute()
        {
            if (MNeuModus) return false;

            return true;
        }

        /// <summary>
        /// Reloads all entry/exit records and then selects the first row; reversing the order would
        /// select a row of the old list.
        /// </summary>
        private void EinAustrittRefreshExecute()
        {
            AlleMitarbeiterEinAustrittLesen();
            SetSelektierungAufErsteZeileEinAustritt();
        }
        #endregion

        #region TabMitarbeiterKinder

        /// <summary>
        /// New children can be added in every mode except display-only.
        /// </summary>
        private bool KindNeuCanExecute()
        {
            if (NurAnzeigen) return false;

            return true;
        }

        /// <summary>
        /// Marks new mode for the child detail and opens it; StartKindDetail receives the flag as
        /// an argument.
        /// </summary>
        private void KindNeuExecute()
        {
            MKindNeuModus = true;
            StartKindDetail(MKindNeuModus);
        }

        /// <summary>
        /// Editing a child requires only a selected child.
        /// </summary>
        private bool KindEditCanExecute()
        {
            if (AktuellesKind != null)
            {
                return true;
            }

            return false;
        }

        #endregion
        #endregion
    }
}
