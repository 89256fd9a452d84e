/*
 * Commands and helpers of the wage-type detail view model. Save re-runs the mandatory-field checks
 * and copies every form property into a wage type, which is either new, cloned from the source, or
 * the loaded one. It then writes the wage type and its language texts through one database
 * context, tells the list view model by message, and closes the window. Validation runs through
 * the ValidProperties flags, which ValidateProperties folds into AllPropertiesValid for
 * SpeichernCanExecute. The user's right decides display-only mode, which blocks Save and
 * Languages. The remaining helpers fill the pick lists of wage types for the current calendar year
 * according to the chosen calculation kind.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Commands and helpers of the wage type detail that its pieces call: save, cancel, language
    /// texts, help popups, validation map, client settings and the wage type lists that depend on
    /// the calculation kind.
    /// </summary>
    public partial class UCLohnartDetailViewModel
    {
        #region Speichern / Abbruch

        /// <summary>
        /// Saving needs unsaved changes and valid mandatory fields, never in display-only mode.
        /// </summary>
        private bool SpeichernCanExecute()
        {
            // Display-only mode blocks saving, whatever the form's state.
            if (NurAnzeigen)
            {
                return false;
            }

            // Unchanged or invalid forms cannot be saved.
            return MDataChanged && AllPropertiesValid;
        }

        /// <summary>
        /// Re-runs the checks of all mandatory fields (as the bound view does) and tells whether
        /// all passed.
        /// </summary>
        private bool IsValidateOK()
        {
            // The keys are copied first, so the loop does not enumerate the dictionary itself
            // while the indexer runs.
            foreach (string lName in new List<string>(ValidProperties.Keys))
            {
                // The value is discarded; the indexer is read only for the checks it runs.
                _ = this[lName];
            }

            // After the checks, this reflects every mandatory field, including ones the user never
            // touched (they start invalid).
            return AllPropertiesValid;
        }

        /// <summary>
        /// Writes the form back into the wage type (the mapping GetLohnart reads), inserts it in new
        /// and copy mode or updates it, replaces its language texts and reports it to the list.
        /// </summary>
        private void SpeichernExecute()
        {
            // Save checks again here, so a call that bypasses CanExecute still cannot write in
            // display-only mode or with invalid fields.
            if (NurAnzeigen || !IsValidateOK())
            {
                return;
            }

            try
            {
                AALGlobal.SetMouseCursorToWait();

                // Outside new mode the loaded wage type is edited in place. The list therefore
                // receives the same object it already holds.
                AMAMOLOLohnart lLohnart = MNeuModus ? new AMAMOLOLohnart() : Lohnart;
                if (MNeuModus && Lohnart != null && StartKopierModus)
                {
                    // Copy: the source's remaining stored values (e.g. fields the form does not
                    // show) go with it.
                    lLohnart = Lohnart.DeepClone<AMAMOLOLohnart>();
                    // The copy carries none of the source's text entries. The texts saved are
                    // exactly those in ListLohnartSprachen.
                    lLohnart.LohnartSprache = null;
                }

                // The wage type is always stored in the current calendar year, even when a copy
                // comes from another one.
                lLohnart.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                lLohnart.AMALALohnartNr = LohnartNr;
                lLohnart.AMALABezeichnung = Bezeichnung?.Trim();
                // With nothing selected, the group and calculation kind are stored as 0.
                lLohnart.AMALALohnartTyp = LohnartTypSelectedItem?.ID ?? 0;
                lLohnart.AMALABerechnungsTyp = BerechnungsTypSelectedItem?.ID ?? 0;
                // Each subtype goes through GetID, so the placeholder item with ID 0 is stored as
                // null.
                lLohnart.AMALABerechnungsMengeAnsatzSubTyp = GetID(BerechnungsMengeAnsatzSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsProzentSubTyp = GetID(BerechnungsProzentSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsAutoGenSubTyp = GetID(BerechnungsAutoGenSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsFAKZulageSubTyp = GetID(BerechnungsFAKZulageSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsAutomatischSubTyp = GetID(BerechnungsAutomatischSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsStundenlohnTyp = GetID(BerechnungsAutomatischStundenlohnSelectedItem?.ID);
                lLohnart.AMALABerechnungsTotaleSubTyp = GetID(BerechnungsTotaleSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsBasenSubTyp = GetID(BerechnungsBasenSubTypSelectedItem?.ID);
                lLohnart.AMALABerechnungsIndividuellSubTyp = GetID(BerechnungsIndividuellSubTypSelectedItem?.ID);
                lLohnart.AMALABerechIndivAnsatzTyp = GetID(BerechIndivAnsatzTypSelectedItem?.ID);
                lLohnart.AMALABerechIndivMengeBasisTyp = GetID(BerechIndivMengeBasisTypSelectedItem?.ID);

                // The same three stored columns back the holiday/public-holiday/13th-month fields
                // of an automatic hourly wage and the basis/wage/non-liable fields (see GetLohnart).
                if (lLohnart.AMALALohnartTyp == 10 && lLohnart.AMALABerechnungsTyp == 2 && lLohnart.AMALABerechnungsMengeAnsatzSubTyp == 2)
                {
                    // Example: group 10, calculation kind 2 and subtype 2 store the holiday,
                    // public-holiday and 13th-month numbers here. The same group with subtype 1
                    // takes the else branch and stores basis, wage and non-liable.
                    lLohnart.AMALABerechnungsBasisLANr = FerienentschaedigungLANr;
                    lLohnart.AMALABerechnungsLohnLANr = FeiertagsentschaedigungLANr;
                    lLohnart.AMALABerechnungsNichtPflichtigLANr = Anteil13MonatslohnLANr;
                }
                else
                {
                    lLohnart.AMALABerechnungsBasisLANr = BasisLANr;
                    lLohnart.AMALABerechnungsLohnLANr = LohnLANr;
                    lLohnart.AMALABerechnungsNichtPflichtigLANr = NichtPflichtigLANr;
                }

                // The withholding tax basis numbers always come from their own fields, whatever
                // the branch above chose.
                lLohnart.AMALABerechnungsQSTSatzEinkommenLANr = QSTSatzbestimmendesEinkommenLANr;
                lLohnart.AMALABerechnungsQSTSBPeriodischLANr = QSTSBLohnPeriodischLANr;
                lLohnart.AMALABerechnungsQSTSBAperiodischLANr = QSTSBLohnAperiodischLANr;

                lLohnart.AMALAStatus = Status;
                lLohnart.AMALANichtInBruttolohn = NichtInBruttolohn;
                lLohnart.AMALAVorerfassung = Vorerfassung;
                lLohnart.AMALAFAKMitKindDetail = Kinderspezifisch;
                lLohnart.AMALAFibuKeineAuswirkungAktiv = FibuKeineAuswirkungAktiv;
                lLohnart.AMALAFibuKonto = FibuKonto;
                lLohnart.AMALAFibuKontoAG = FibuKontoAG;
                lLohnart.AMALAFibuBuchungstext = FibuBuchungstext;
                lLohnart.AMALAMengeneinheit = Mengeneinheit;
                lLohnart.AMALAProRataMethodeTyp = LAProRataMethodeID;
                lLohnart.AMALABerechnungsProzentReferenz = BerechnungsProzentReferenz;
                lLohnart.AMALABerechnungsProzentWert = BerechnungsProzentWert;
                lLohnart.AMALABerechnungsProzentLANr = BerechnungsProzentLANr;
                // Null when no sign is selected.
                lLohnart.AMALAPlusMinus = PlusMinusTypSelectedItem?.ID;

                lLohnart.AMALAAHVALVPflichtig = AHVALVPflichtig;
                lLohnart.AMALAUVGPflichtig = UVGPflichtig;
                lLohnart.AMALAUVGZPflichtig = UVGZPflichtig;
                lLohnart.AMALAKTGPflichtig = KTGPflichtig;
                lLohnart.AMALABVGPflichtig = BVGPflichtig;
                lLohnart.AMALA13MonatslohnPflichtig = Monatslohn13Pflichtig;
                lLohnart.AMALABVGVorausRueck = BVGPflichtigTypSelectedItem?.ID;
                lLohnart.AMALABVGFaktor = BVGFaktor;
                lLohnart.AMALAQSTPflichtig = QSTPflichtig;
                lLohnart.AMALAQSTNichtInLohnbasis = QSTNichtInLohnbasis;
                lLohnart.AMALAQSTNichtStetigerLohnbestanteil = QSTNichtStetigerLohnbestanteil;
                // The rate type and the foreign-days type are kept only when withholding tax
                // liability is exactly true. False or null clears both.
                lLohnart.AMALAQSTSatzbestimmungsTyp = QSTPflichtig == true ? QSTSatzbestimmungTypID : null;
                lLohnart.AMALAQSTAusscheidungAuslandtageTyp = QSTPflichtig == true ? QSTAusscheidungAuslandtageTypID : null;

                // The withholding tax detail code has one field per wage type group.
                switch (lLohnart.AMALALohnartTyp)
                {
                    case (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn: lLohnart.AMALAQSTDetail = QSTDetail; break;
                    case (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege: lLohnart.AMALAQSTDetail = AutoGenQSTDetail; break;
                    case (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen: lLohnart.AMALAQSTDetail = QSTDetailSonstigeAbzuege; break;
                    // Any other group stores no detail code, so a value picked before the group
                    // changed is dropped.
                    default: lLohnart.AMALAQSTDetail = null; break;
                }

                lLohnart.AMALABruttoNettoLohnkomponente = BruttoNettoLohnkomponenteSelectedItem?.ID;
                lLohnart.AMALABruttoNettoLohnkomponenteLANr = BruttoNettoLohnkomponenteLANr;

                lLohnart.AMALAPeriodizitaet = PeriodizitaetSelectedItem?.ID;
                lLohnart.AMALAPeriodizitaetJan = PeriodizitaetJan;
                lLohnart.AMALAPeriodizitaetFeb = PeriodizitaetFeb;
                lLohnart.AMALAPeriodizitaetMar = PeriodizitaetMar;
                lLohnart.AMALAPeriodizitaetApr = PeriodizitaetApr;
                lLohnart.AMALAPeriodizitaetMai = PeriodizitaetMai;
                lLohnart.AMALAPeriodizitaetJun = PeriodizitaetJun;
                lLohnart.AMALAPeriodizitaetJul = PeriodizitaetJul;
                lLohnart.AMALAPeriodizitaetAug = PeriodizitaetAug;
                lLohnart.AMALAPeriodizitaetSep = PeriodizitaetSep;
                lLohnart.AMALAPeriodizitaetOkt = PeriodizitaetOkt;
                lLohnart.AMALAPeriodizitaetNov = PeriodizitaetNov;
                lLohnart.AMALAPeriodizitaetDez = PeriodizitaetDez;

                lLohnart.AMALALohnAusweis = LohnAusweis;
                lLohnart.AMALALohnAusweisZiffer15Aktiv = LohnAusweisZiffer15Aktiv;
                lLohnart.AMALALohnAusweisZiffer15Art = LohnausweisZiffer15AusgabeArtSelectedItem?.ID;
                lLohnart.AMALALohnAusweisZiffer15BezDE = LohnAusweisZiffer15BezDE;
                lLohnart.AMALALohnAusweisZiffer15BezFR = LohnAusweisZiffer15BezFR;
                lLohnart.AMALALohnAusweisZiffer15BezIT = LohnAusweisZiffer15BezIT;
                lLohnart.AMALALohnAusweisZiffer15BezEN = LohnAusweisZiffer15BezEN;
                lLohnart.AMALAStatistikJahr = StatistikJahr;
                lLohnart.AMALAStatistikOktober = StatistikOktober;
                lLohnart.AMALAStatistikArbeitszeit = StatistikArbeitszeit;
                lLohnart.AMALAAuszahlungsrelevant = AuszahlungsrelevantSelectedItem?.ID;
                lLohnart.AMALAAuszahlungsrelevantLANr = AuszahlungsrelevantLANr;

                // A single context holds the wage type write and the text writes.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                    if (MNeuModus)
                    {
                        // In new mode nothing exists yet, so no old texts have to be removed.
                        AMADBLOLohnart.Insert(lContext, lLohnart);
                    }
                    else
                    {
                        // The old texts go first (own save), so the new ones with the same keys
                        // can be added after.
                        AMADBLOLohnart.Update(lContext, lLohnart);
                        AMADBLOLohnartSprache.Loeschen(lContext, lLohnart);
                        lContext.SaveChanges();
                    }

                    // Blank texts are skipped. After an update deleted all old texts, blanking a
                    // text in the grid removes it from the database.
                    foreach (AMAMOLOLohnartSprache lSprache in ListLohnartSprachen)
                    {
                        if (string.IsNullOrWhiteSpace(lSprache.AMALSBezeichnung))
                        {
                            continue;
                        }

                        // The key takes year and number from the saved wage type, not from the
                        // text row. Rows added before the number was edited still get the saved
                        // number.
                        AMADBLOLohnartSprache.Insert(lContext, new AMAMOLOLohnartSprache
                        {
                            AMAKJJahr = lLohnart.AMAKJJahr,
                            AMALALohnartNr = lLohnart.AMALALohnartNr,
                            AMASPCode = lSprache.AMASPCode,
                            AMALSBezeichnung = lSprache.AMALSBezeichnung
                        });
                    }

                    // In new mode this single save writes the wage type and its texts together.
                    lContext.SaveChanges();
                }

                // The mode is captured before it is reset, so the message below can still choose
                // between add and set.
                bool lNeu = MNeuModus;
                Lohnart = lLohnart;
                MNeuModus = false;
                NeuModus = false;
                MDataChanged = false;

                // Informs the wage type list, which adds a new wage type or replaces the existing
                // entry.
                WeakReferenceMessenger.Default.Send(new SetOrAddInListUCLohnartenstammViewModelMessage(lLohnart,
                    lNeu ? MessageEnumListAction.AddInList : MessageEnumListAction.SetInList, true));
                // The window closes only after a successful save.
                WeakReferenceMessenger.Default.Send(new CloseWILohnartDetailViewMessage(MessageEnumCloseAction.Close));
            }
            catch (Exception ex)
            {
                // If the save fails, the error is logged and the window stays open with the form's
                // values. The cursor is reset in finally.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// A placeholder item with ID 0 (see InitData) is stored as no value.
        /// </summary>
        private static int? GetID(int? pID)
        {
            // Example: null, 0 and -1 give null; 3 gives 3.
            return pID is > 0 ? pID : null;
        }

        private void AbbruchExecute()
        {
            try
            {
                // Cancel only asks the window to close; nothing is saved or reset here.
                WeakReferenceMessenger.Default.Send(new CloseWILohnartDetailViewMessage(MessageEnumCloseAction.Abbruch));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        #endregion

        #region Sprachen

        /// <summary>
        /// Language texts exist only when the client has languages beside the main one.
        /// </summary>
        private bool SprachenCanExecute()
        {
            // MAnzahlSprachen must be above 0, and display-only mode blocks the command.
            return !NurAnzeigen && MAnzahlSprachen > 0;
        }

        /// <summary>
        /// Adds a text row for each client language the wage type has no text for yet, prefilled
        /// with the description.
        /// </summary>
        private void SprachenExecute()
        {
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // Each language returned by this query gets at most one text row.
                    foreach (AMAMOLOSprache lSprache in AMADBLOSprache.SelectAll(lContext, false))
                    {
                        // Matching on the language code makes repeated clicks add only the missing
                        // languages.
                        if (!ListLohnartSprachen.Any(a => a.AMASPCode == lSprache.AMASPCode))
                        {
                            // The new row starts with the current number and description. The
                            // number is replaced by the saved one when the row is written.
                            ListLohnartSprachen.Add(new AMAMOLOLohnartSprache
                            {
                                AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                                AMALALohnartNr = LohnartNr,
                                AMASPCode = lSprache.AMASPCode,
                                AMALSBezeichnung = Bezeichnung
                            });
                            // The form counts as changed only when a row was really added.
                            MDataChanged = true;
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
        /// An edited text in the language grid is an unsaved change.
        /// </summary>
        private void SprachenCellValueChangedExecute()
        {
            MDataChanged = true;
        }

        #endregion

        #region Hilfe

        private void HelpFibuKontoExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, AOResource.TXT_Lohnart, AOResource.HLP_Lohnart_FibuBuchungsmethode_Sozialversicherungsbeitraegen);
        }

        private void HelpEintrittsdatumExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, AOResource.HLP_Titel_Lohnart_Vorerfassung, AOResource.HLP_Lohnart_Vorerfassung);
        }

        private void HelpSatzbestimmungExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, AOResource.HLP_Titel_Lohnart_QSTSatzbestimmung_Titel, AOResource.HLP_Titel_Lohnart_QSTSatzbestimmung);
        }

        private void HelpArbeitstageCHExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, AOResource.HLP_Titel_Lohnart_QSTArbeitstageCH_Titel, AOResource.HLP_Titel_Lohnart_QSTArbeitstageCH);
        }

        /// <summary>
        /// Opens the help popup at the clicked element, as the employee dialog does; without a
        /// source element it stays closed.
        /// </summary>
        private void ShowHelp(RoutedEventArgs pParameter, string pTitel, string pText)
        {
            try
            {
                // The popup is closed first, so one that is already open is reopened at the new
                // target with the new text.
                HelpIsOpen = false;

                if (pParameter != null && pParameter.OriginalSource != null)
                {
                    // If the source is not a FrameworkElement, the target becomes null, and the
                    // popup still opens.
                    HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                    AALStrukHelp lHelpContent = new();
                    lHelpContent.Titel = pTitel;
                    lHelpContent.VisibilityTitelBild = Visibility.Visible;
                    lHelpContent.Text = pText;
                    lHelpContent.VisibilityLink = Visibility.Collapsed;
                    // The popup shows the title with its image and never shows a link.
                    HelpContent = lHelpContent;

                    HelpIsOpen = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion

        #region Validierung

        /// <summary>
        /// Number and description are mandatory; both start invalid until checked.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Clearing first lets this run again without Add throwing on keys that already exist.
            ValidProperties.Clear();
            ValidProperties.Add(LohnartNrPropertyName, false);
            ValidProperties.Add(BezeichnungPropertyName, false);
        }

        /// <summary>
        /// AllPropertiesValid is true only when every flag in ValidProperties is true.
        /// </summary>
        private void ValidateProperties()
        {
            // Example: {number: true, description: false} stops at the false entry and sets
            // AllPropertiesValid to false.
            foreach (bool lValid in ValidProperties.Values)
            {
                if (!lValid)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            // Also reached when the dictionary is empty, which counts as valid.
            AllPropertiesValid = true;
        }

        #endregion

        #region Einstellungen, Titel, Rechte

        /// <summary>
        /// Takes the client's accounting link (1 and 3 show the account fields).
        /// </summary>
        private void GetMandantLohnEinstellungen()
        {
            try
            {
                // Without a loaded client, FibuVerknuepfung keeps its previous value.
                if (AALGlobal.GLMandantLohn != null)
                {
                    FibuVerknuepfung = AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            // Only a pure read right switches to display-only; any other result leaves editing on.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601020) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AktRead)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }

            // Both commands read NurAnzeigen in CanExecute and must be queried again after it
            // changes.
            SpeichernCommand.NotifyCanExecuteChanged();
            SprachenCommand.NotifyCanExecuteChanged();
        }

        private void SetToolTipText()
        {
            ButtonTextAendernAnzeigen = NurAnzeigen ? AOResource.BUT_Anzeigen : AOResource.BUT_Aendern;
        }

        private void SetTitel()
        {
            Titel = AOResource.TXT_Lohnart_Erfassen;
            // Example: an existing wage type 1000 in change mode is titled with the change text
            // followed by "1000 - " and its description. New entries and copies keep the capture
            // title.
            if (!StartKopierModus && StartLohnart != null && StartLohnart.AMALALohnartNr > 0)
            {
                Titel = (NurAnzeigen ? AOResource.TXT_Lohnart_Anzeigen : AOResource.TXT_Lohnart_Aendern) + " " + StartLohnart.AMALALohnartNr.ToString() + " - " + StartLohnart.AMALABezeichnung;
            }
        }

        private void SetFocus()
        {
            // A new wage type starts in the number field; an existing one starts in the
            // description, where editing begins.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCLohnartDetailViewMessage(NeuModus ? "textLohnartNr" : "textLohnartBezeichnung"));
        }

        #endregion

        #region Lohnart-Listen

        /// <summary>
        /// The accounting tab fields follow the wage type group: the employer account is kept only
        /// where the employer tab is shown, and the account items follow the account numbers.
        /// </summary>
        private void SetFibuKomponenetenFelderPseudo()
        {
            // When the employer tab is hidden, the employer account is cleared, so Save stores no
            // employer account for this group.
            if (VisibilityFibuTabArbeitgeber != Visibility.Visible)
            {
                FibuKontoAG = null;
            }

            // The selected items are looked up by account number. They become null when the list
            // is null or has no matching number.
            FibuKontoSelectedItem = ListFibuKonten?.FirstOrDefault(f => f.KontoNr == FibuKonto);
            FibuKontoAGSelectedItem = ListFibuKonten?.FirstOrDefault(f => f.KontoNr == FibuKontoAG);
        }

        /// <summary>
        /// Automatic hourly-wage supplements (group 10, automatic helper type, subtype hourly wage)
        /// of the year for one supplement kind (holiday, public holiday, 13th month share).
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> GetListStundenlohnLohnart(AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsStundenlohnTyp pStundenlohnTyp)
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                // The query returns all automatic hourly-wage supplements of the year. Only those
                // of the requested supplement kind are kept.
                return new(AMADBLOLohnart.SelectAllAutomHilfslohnart(lContext, AALGlobal.GLLOKalenderJahr,
                        (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn,
                        (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart,
                        (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.ZuschlaegeStundenlohn)
                    .Where(w => w.AMALABerechnungsStundenlohnTyp == (int)pStundenlohnTyp));
            }
        }

        /// <summary>
        /// Base wage types (group 40, calculation kind bases) of the insurance the deduction
        /// belongs to, one list per base subtype.
        /// </summary>
        private void BasenLohnartenFuellen(int pBerechnungsTyp, int pBerechnungsAutoGenSubTyp)
        {
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // Six lists from the same year, group and calculation kind, one per base
                    // subtype, each limited to the given insurance.
                    ListBasisLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.Basis);
                    ListLohnLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.Lohn);
                    ListNichtPflichtigLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.NichtPflichtig);
                    ListQSTSatzbestimmendesEinkommenLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.QSTSatzbestimmendesEinkommen);
                    ListQSTSBLohnPeriodischLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.QSTSatzbestimmendesEinkommenPeriodisch);
                    ListQSTSBLohnAperiodischLohnart = GetBasenLohnarten(lContext, pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.QSTSatzbestimmendesEinkommenAperiodisch);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private static ObservableCollection<AMAMOLOLohnart> GetBasenLohnarten(AOMandantLohnContextCore pContext, int pBerechnungsAutoGenSubTyp, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp pBasenSubTyp)
        {
            // An insurance subtype of 0 or less turns off the insurance filter.
            // LohnBasenLohnartenFuellen passes 0 to get the bases of every insurance.
            return new(AMADBLOLohnart.SelectAll(pContext, AALGlobal.GLLOKalenderJahr,
                    (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen,
                    (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Basen,
                    (int)pBasenSubTyp, 0)
                .Where(w => pBerechnungsAutoGenSubTyp <= 0 || w.AMALABerechnungsAutoGenSubTyp == pBerechnungsAutoGenSubTyp));
        }

        /// <summary>
        /// Global wage bases for an individual calculation: the wage bases of every insurance.
        /// </summary>
        private void LohnBasenLohnartenFuellen()
        {
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // Only the wage list is replaced; the other base lists keep their contents.
                    ListLohnLohnart = GetBasenLohnarten(lContext, 0, AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.Lohn);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// After loading: the groups shown follow the wage type group, and the lists the loaded
        /// calculation kind picks from are filled.
        /// </summary>
        private void GetLohnartNachbearbeiten(AOMandantLohnContextCore pContext)
        {
            // Without a wage type group nothing is adjusted, neither visibility nor lists.
            if (LohnartTypSelectedItem == null)
            {
                return;
            }

            VisibilityFelderAnhandLohnartTyp(LohnartTypSelectedItem.ID);

            // The base lists are filled only when a calculation kind and an insurance subtype
            // above 0 are selected.
            if (BerechnungsTypSelectedItem != null && BerechnungsAutoGenSubTypSelectedItem != null && BerechnungsAutoGenSubTypSelectedItem.ID > 0)
            {
                BasenLohnartenFuellen(BerechnungsTypSelectedItem.ID, BerechnungsAutoGenSubTypSelectedItem.ID);
            }

            // Runs after the visibility update, so the employer account is cleared according to
            // the visibility just set.
            SetFibuKomponenetenFelderPseudo();
        }

        #endregion
    }
}
