/*
 * Keeps the employee detail form's grids in step with edited records and sets the form's title,
 * read-only mode and button texts. The Add methods append an item and the Set methods replace the
 * row at the position of the current selection (children are looked up by ID instead). Each then
 * sends a WeakReferenceMessenger message carrying the row index so the view can focus that row.
 * Entry/exit changes also pass the whole list to AOLOTools so the employee's last exit is
 * recomputed. SetToolTipText and SetEinAustrittButtonToolTipText read the NurAnzeigen value that
 * SetNurAnzeigen last set, and AOCleanup resets the view model and removes its message
 * registrations.
 */
#region Using

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using static GalneLor.Lohn.AOLOStrukturen;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {

        #region Eigenschaften

        #endregion Eigenschaften

        #region Methoden

        #region  Eigene Methoden

        /// <summary>
        /// Appends an entry/exit record, recomputes the employee's last exit from the full list and
        /// focuses the new row. IndexOf finds the first equal element, so the focused row is where
        /// the record first occurs in the list.
        /// </summary>
        public void AddMitarbeiterEinAustrittInListe(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            ListMitarbeiterEinAustritt.Add(pMitarbeiterEinAustritt);

            int index = ListMitarbeiterEinAustritt.IndexOf(pMitarbeiterEinAustritt);

            // ToList hands over a separate list that already contains the new record, so the
            // last-exit calculation sees the added entry.
            AOLOTools.SetMitarbeiterLetzterAustritt(pContextMandantLohn, pMitarbeiterEinAustritt.AMAMIMitarbeiterID, ListMitarbeiterEinAustritt.ToList());

            if (index >= 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// Replaces the selected entry/exit (AktuellerEinAustritt) with the edited record. If the
        /// selection is null or not in the list, nothing changes: no replacement, no last-exit
        /// update and no focus. Any exception is logged and swallowed, so callers get no error
        /// signal.
        /// </summary>
        public void SetMitarbeiterEinAustrittInListe(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            try
            {
                int index = ListMitarbeiterEinAustritt.IndexOf(AktuellerEinAustritt);

                if (index >= 0)
                {
                    // Removing and inserting at the same index keeps the edited record at the grid
                    // position of the row it replaces.
                    ListMitarbeiterEinAustritt.RemoveAt(index);

                    ListMitarbeiterEinAustritt.Insert(index, pMitarbeiterEinAustritt);

                    AOLOTools.SetMitarbeiterLetzterAustritt(pContextMandantLohn, pMitarbeiterEinAustritt.AMAMIMitarbeiterID, ListMitarbeiterEinAustritt.ToList());

                    WeakReferenceMessenger.Default.Send(new SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage(index));
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Focuses the first child row only when the list exists and has rows; an empty or null
        /// list sends nothing.
        /// </summary>
        private void SetSelektierungAufErsteZeileKind()
        {
            if (ListMitarbeiterKinder != null && ListMitarbeiterKinder.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridKindRowWIMitarbeiterDetailViewMessage(0));
            }
        }

        /// <summary>
        /// Adds a child and focuses its row; a null list or null child is ignored silently. For
        /// example, with existing IDs 1, 2 and 5 a new child gets ID 6.
        /// </summary>
        public void AddMitarbeiterKindInListe(AMAMOLOMitarbeiterKind pMitarbeiterKind)
        {
            if (ListMitarbeiterKinder != null && pMitarbeiterKind != null)
            {
                if (pMitarbeiterKind.AMAMKKindID == 0)
                {
                    // A new child without an ID is numbered one above the highest existing ID
                    // before it is added, so the number stays unique even if rows were removed.
                    pMitarbeiterKind.AMAMKKindID = ListMitarbeiterKinder.Any() ? ListMitarbeiterKinder.Max(m => m.AMAMKKindID) + 1 : 1;
                }

                ListMitarbeiterKinder.Add(pMitarbeiterKind);

                int index = ListMitarbeiterKinder.IndexOf(pMitarbeiterKind);

                // No index check is needed here because the child was just added, so IndexOf finds
                // it.
                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridKindWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// "Es wird das Objekt pMitarbeiterKind in ListMitarbeiterKinder gesucht. 
        /// ab Welches via AMAMKKindID gesucht wird. Wenn das Object in ListMitarbeiterKinder gefunden wurde wird es auch auf die selbe Position in ListMitarbeiterKinder ersetzt. 
        /// Zum schluss wird die Focusposition auf die ersetzte Position gesetzt."
        /// </summary>
        /// <param name="pMitarbeiterKind"></param>
        public void SetMitarbeiterKindInListe(AMAMOLOMitarbeiterKind pMitarbeiterKind)
        {
            if (ListMitarbeiterKinder != null && pMitarbeiterKind != null)
            {
                // A child without an ID gets the list count plus one, not the highest ID plus one
                // as in AddMitarbeiterKindInListe. With two children it gets 3, and the lookup
                // below replaces a row only if some child already has that number.
                if (pMitarbeiterKind.AMAMKKindID == 0)
                {
                    pMitarbeiterKind.AMAMKKindID = ListMitarbeiterKinder.Count() + 1;
                }

                // Matching is by AMAMKKindID, not by reference, so an edited copy of a child
                // replaces the original. If no child has the ID, the list and focus stay
                // unchanged.
                AMAMOLOMitarbeiterKind lmitarbeiterKind = ListMitarbeiterKinder.Where(w => w.AMAMKKindID == pMitarbeiterKind.AMAMKKindID).FirstOrDefault();

                if (lmitarbeiterKind != null)
                {
                    int index = ListMitarbeiterKinder.IndexOf(lmitarbeiterKind);

                    if (index >= 0)
                    {
                        ListMitarbeiterKinder.RemoveAt(index);
                        ListMitarbeiterKinder.Insert(index, pMitarbeiterKind);

                        WeakReferenceMessenger.Default.Send(new SetFocusedRowGridKindWIMitarbeiterDetailViewMessage(index));
                    }
                }
            }
        }


        private void SetSelektierungAufErsteZeileVorschuss()
        {
            if (ListMitarbeiterVorschuss != null && ListMitarbeiterVorschuss.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridVorschussRowWIMitarbeiterDetailViewMessage(0));
            }
        }

        /// <summary>
        /// Fills the status and paying-office display texts of an advance, appends it and focuses
        /// its row. Neither the list nor the parameter is checked for null.
        /// </summary>
        public void AddMitarbeiterVorschussInListe(AALStrukMitarbeiterVorschuss pMitarbeiterVorschussStruk)
        {
            // The status code is turned into display text with the same converter the grid uses,
            // called directly with the current culture.
            pMitarbeiterVorschussStruk.StatusText = Convert.ToString(new AOLOVorschussStatusCodeToStringConverter().Convert(pMitarbeiterVorschussStruk.MitarbeiterVorschuss.AMAMVVorschussStatus, typeof(Int32), null, CultureInfo.CurrentCulture));

            // In new mode the payout records come from the in-memory ListMitarbeiterAuszahlung
            // wrappers. A null payout list yields an empty list, not null. Outside new mode null
            // is passed to the text helper.
            if (MNeuModus)
            {
                List<AMAMOLOMitarbeiterAuszahlung> ListMitarbeiterAuszahlungMO = new List<AMAMOLOMitarbeiterAuszahlung>();

                if (ListMitarbeiterAuszahlung != null)
                {
                    foreach (AALStrukMitarbeiterAuszahlung el in ListMitarbeiterAuszahlung)
                    {
                        ListMitarbeiterAuszahlungMO.Add(el.MitarbeiterAuszahlung);
                    }
                }

                pMitarbeiterVorschussStruk.ZahlstelleText = AOLOTools.SetZahlstellenTextMitarbeiterVorschuss(pMitarbeiterVorschussStruk.MitarbeiterVorschuss, ListMitarbeiterAuszahlungMO);
            }
            else
            {
                pMitarbeiterVorschussStruk.ZahlstelleText = AOLOTools.SetZahlstellenTextMitarbeiterVorschuss(pMitarbeiterVorschussStruk.MitarbeiterVorschuss, null);
            }

            ListMitarbeiterVorschuss.Add(pMitarbeiterVorschussStruk);

            int index;

            index = ListMitarbeiterVorschuss.IndexOf(pMitarbeiterVorschussStruk);

            if (index >= 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// Replaces the selected advance (AktuellerVorschuss) with the edited one at the same
        /// position. The old row is removed first, and the display texts are then computed on the
        /// new object.
        /// </summary>
        public void SetMitarbeiterVorschussInListe(AALStrukMitarbeiterVorschuss pMitarbeiterVorschussStruk)
        {
            int index = ListMitarbeiterVorschuss.IndexOf(AktuellerVorschuss);

            if (index >= 0)
            {
                ListMitarbeiterVorschuss.RemoveAt(index);
            }

            pMitarbeiterVorschussStruk.StatusText = Convert.ToString(new AOLOVorschussStatusCodeToStringConverter().Convert(pMitarbeiterVorschussStruk.MitarbeiterVorschuss.AMAMVVorschussStatus, typeof(Int32), null, CultureInfo.CurrentCulture));

            if (MNeuModus)
            {
                List<AMAMOLOMitarbeiterAuszahlung> ListMitarbeiterAuszahlungMO = new List<AMAMOLOMitarbeiterAuszahlung>();

                if (ListMitarbeiterAuszahlung != null)
                {
                    foreach (AALStrukMitarbeiterAuszahlung el in ListMitarbeiterAuszahlung)
                    {
                        ListMitarbeiterAuszahlungMO.Add(el.MitarbeiterAuszahlung);
                    }
                }

                pMitarbeiterVorschussStruk.ZahlstelleText = AOLOTools.SetZahlstellenTextMitarbeiterVorschuss(pMitarbeiterVorschussStruk.MitarbeiterVorschuss, ListMitarbeiterAuszahlungMO);
            }
            else
            {
                pMitarbeiterVorschussStruk.ZahlstelleText = AOLOTools.SetZahlstellenTextMitarbeiterVorschuss(pMitarbeiterVorschussStruk.MitarbeiterVorschuss, null);
            }

            // If the selection was not found, the texts are still set on the passed object but it
            // is not inserted and no row is focused.
            if (index >= 0)
            {
                ListMitarbeiterVorschuss.Insert(index, pMitarbeiterVorschussStruk);

                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// Appends a task and focuses its row. The index check guards the focus message only.
        /// </summary>
        public void AddMitarbeiterAufgabeInListe(AMAMOLOAufgabe pMitarbeiterAufgabe)
        {
            ListMitarbeiterAufgaben.Add(pMitarbeiterAufgabe);

            int index = ListMitarbeiterAufgaben.IndexOf(pMitarbeiterAufgabe);

            if (index >= 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// Replaces the selected task (AktuelleAufgabe) at its position. If the selection is not in
        /// the list, nothing happens.
        /// </summary>
        public void SetMitarbeiterAufgabeInListe(AMAMOLOAufgabe pMitarbeiterAufgabe)
        {
            int index = ListMitarbeiterAufgaben.IndexOf(AktuelleAufgabe);

            if (index >= 0)
            {
                ListMitarbeiterAufgaben.RemoveAt(index);
                ListMitarbeiterAufgaben.Insert(index, pMitarbeiterAufgabe);

                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage(index));
            }
        }

        /// <summary>
        /// Focuses the first task row only when tasks exist.
        /// </summary>
        private void SetSelektierungAufErsteZeileAufgabe()
        {
            if (ListMitarbeiterAufgaben != null && ListMitarbeiterAufgaben.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridAufgabeRowWIMitarbeiterDetailViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first wage-type row only when the list is non-null and has rows.
        /// </summary>
        private void SetSelektierungAufErsteZeileLA()
        {
            if (ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridLohnartRowWIMitarbeiterDetailViewMessage(0));
            }
        }

        /// <summary>
        /// Reads the personnel number value from the database through AMADBLOMitarbeiter and stores
        /// it in HoechstePersonalNr.
        /// </summary>
        private void GetHoechstePersonalNr(AOMandantLohnContextCore pContextMandantLohn)
        {
            HoechstePersonalNr = AMADBLOMitarbeiter.SelectPersonalNr(pContextMandantLohn);
        }

        /// <summary>
        /// Sets read-only mode from the logged-in user's security-group permission. The form is
        /// editable by default and becomes read-only only when the check returns exactly AktRead;
        /// any other result leaves it editable.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AktRead)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }

            // EingabeIstGesperrt mirrors NurAnzeigen, and NurAnzeigenInvers always holds the
            // opposite value.
            EingabeIstGesperrt = NurAnzeigen;

            // Raising CanExecuteChanged makes the bound save and report buttons re-evaluate
            // whether they may run after the mode switch.
            SpeichernCommand.NotifyCanExecuteChanged();
            MitarbeiterStammblatEinzelnCommand.NotifyCanExecuteChanged();
            MitarbeiterLohnausweisEinzelnCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Chooses the main and entry/exit button texts and shortcuts: "display" texts in read-only
        /// mode, "change" texts otherwise.
        /// </summary>
        private void SetToolTipText()
        {
            if (this.NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;

                ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;

                ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern;
                ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern_Shortcut;
            }
        }

        /// <summary>
        /// Starts from the "change entry/exit date" texts and overrides them in read-only mode or
        /// from the selected record's editable flags. With no selected record, or a flag
        /// combination none of the three checks below matches, the defaults from the top stay.
        /// </summary>
        private void SetEinAustrittButtonToolTipText()
        {
            this.ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern;
            this.ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern_Shortcut;

            if (this.NurAnzeigen)
            {
                ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                if (AktuellerEinAustritt != null)
                {
                    if (AktuellerEinAustritt.EintrittsdatumMutierbar == true && AktuellerEinAustritt.AustrittsdatumMutierbar == true)
                    {
                        ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern;
                        ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_EINAustrittDatum_aendern_Shortcut;
                    }

                    // Only the exit date is editable: the text offers to capture an exit date when
                    // none is set yet, otherwise to change it.
                    if (AktuellerEinAustritt.EintrittsdatumMutierbar == false && AktuellerEinAustritt.AustrittsdatumMutierbar == true)
                    {
                        if (AktuellerEinAustritt.AMAAEDatumAustritt.HasValue == false)
                        {
                            ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Austrittdatum_erfassen;
                            ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Austrittdatum_erfassen_Shortcut;
                        }
                        else
                        {
                            ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Austrittdatum_aendern;
                            ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Austrittdatum_aendern_Shortcut;
                        }
                    }

                    // Neither date is editable, so the button only offers to adjust the remark.
                    if (AktuellerEinAustritt.EintrittsdatumMutierbar == false && AktuellerEinAustritt.AustrittsdatumMutierbar == false)
                    {
                        ButtonEinAustrittTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Bemerkung_anpassen;
                        ButtonEinAustrittTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Bemerkung_anpassen_Shortcut;
                    }
                }
            }
        }

        /// <summary>
        /// Es wird überpüft ob ein Kalenderjahr im Globalwert vorhanden ist.  
        /// </summary>
        private void CheckAktuellesKalenderjahrVorhanden()
        {
            // A global calendar year of 0 means that no year is set.
            if (AALGlobal.GLLOKalenderJahr == 0)
            {
                AktuellesKalenderjahrVorhanden = false;
            }
            else
            {
                AktuellesKalenderjahrVorhanden = true;
            }
        }

        /// <summary>
        /// Builds the window title. The "new employee" text stays in copy mode and when there is no
        /// start employee with an ID above 0.
        /// </summary>
        private void SetTitel()
        {
            Titel1 = GalneLor.Resources.Resources.AOResource.TXT_Mitarbeiter_Neuerfassen;

            if (StartKopierModus == false)
            {
                if ((StartMitarbeiter != null) && (StartMitarbeiter.AMAMIMitarbeiterID > 0))
                {
                    // The personnel number is used when it is above 0, otherwise the employee ID,
                    // e.g. number 42 gives "42 - Name Vorname".
                    if (StartMitarbeiter.AMAMIPersonalnummer > 0)
                    {
                        Titel1 = StartMitarbeiter.AMAMIPersonalnummer.ToString() + " - " + StartMitarbeiter.AMAMIName + " " + StartMitarbeiter.AMAMIVorname;
                    }
                    else
                    {
                        Titel1 = StartMitarbeiter.AMAMIMitarbeiterID.ToString() + " - " + StartMitarbeiter.AMAMIName + " " + StartMitarbeiter.AMAMIVorname;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the insurance section header. With a calendar year it is the resource text, " - "
        /// and the year text; without one it is only the year text returned by SetKalenderjahrText.
        /// Errors are logged and leave the previous text.
        /// </summary>
        private void SetTitelVersicherungZuteilung()
        {
            try
            {
                AALStrukKalenderjahr lKalenderjahrTxT = AOUTools.SetKalenderjahrText();

                if (lKalenderjahrTxT.KalenderjahrVorhanden == true)
                {
                    TextVersicherungen = GalneLor.Resources.Resources.AOResource.TXT_Versicherungen + " - " + lKalenderjahrTxT.KalenderjahrText;
                }
                else
                {
                    TextVersicherungen = lKalenderjahrTxT.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Same pattern as the insurance header, applied to the wage-type section text.
        /// </summary>
        private void SetTitelLohnartenZuteilung()
        {
            try
            {
                AALStrukKalenderjahr lKalenderjahrTxT = AOUTools.SetKalenderjahrText();

                if (lKalenderjahrTxT.KalenderjahrVorhanden == true)
                {
                    TextLohnarten = GalneLor.Resources.Resources.AOResource.TXT_Lohnarten + " - " + lKalenderjahrTxT.KalenderjahrText;
                }
                else
                {
                    TextLohnarten = lKalenderjahrTxT.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Focust wird auf "listBoxEditAnrede" gesetzt.  
        /// </summary>
        private void SetFocus()
        {
            // The cursor is reset before the focus request. The view must resolve the element by
            // the exact name string sent in the message.
            AALGlobal.SetMouseCursorToNull();

            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("listBoxEditAnrede"));
        }

        /// <summary>
        /// Returns true as soon as one AHV/ALV insurance is selected; an empty list gives false.
        /// The list must not be null, because Count is read without a check.
        /// </summary>
        private bool IsVersicherungAHVALVSelektiert()
        {
            bool Ergebnis = false;
            if (ListVersicherungAHVALV.Count > 0)
            {
                foreach (AMAMOLOVersicherung el in this.ListVersicherungAHVALV)
                {
                    if (el.AOSelektion == true)
                    {
                        Ergebnis = true;
                        break;
                    }
                }
            }

            return Ergebnis;
        }

        #endregion  Eigene Methoden

        #region IAOCleanup Member

        /// <summary>
        /// Returns the view model to its initial state, cleans up the hosted employee controls and
        /// stops all message handling before deactivating.
        /// </summary>
        public void AOCleanup()
        {
            // The edit and close flags are cleared before InitData runs.
            MDataEditModus = false;
            MCloseWindow = false;

            InitData();

            // Den .cs Code von den Mitarbeiter Usercontrols bereinigen. 
            if ((ContentMitarbeiterKonto as IAOCleanup) != null)
            {
                (ContentMitarbeiterKonto as IAOCleanup).AOCleanup();
            }

            // Each hosted content is cleaned only if it implements IAOCleanup; a null content or
            // any other type is skipped.
            if ((ContentMitarbeiterArbeitszeit as IAOCleanup) != null)
            {
                (ContentMitarbeiterArbeitszeit as IAOCleanup).AOCleanup();
            }

            /*********************************************
             *  Bereinigung von Messengr-Elementen start
             *********************************************/


            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterLetzterAustrittToolsMessage>(this);
            // Each Unregister removes this recipient's handler for one message type from the
            // default messenger, so list and insurance updates no longer reach it after cleanup.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterVersicherungUVGZKTGMessage>(this);
            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterVersicherungBVGMessage>(this);

            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListKindWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage>(this);

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage>(this);

            // UnregisterAll removes every remaining registration on the recipient's own Messenger,
            // including message types not listed above.
            Messenger.UnregisterAll(this);


            /*********************************************
             *  Bereinigung von Messengr-Elementen Ende
             ********************************************/

            base.OnDeactivated();
        }

        #endregion IAOCleanup
        #endregion Methoden

    }

}
