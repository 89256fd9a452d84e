/*
 * Holds the rules that work on the correction editor's shared state: the selected
 * rate-determination types of the billed and the new side, their wages, the switches that say
 * whether the wage is also the rate-determining wage, and the message and correction types.
 * Visibility helpers return or set which rate-determining fields show and which can be edited. The
 * rate setters pass the chosen side's code, canton, categories and rate-determining wage to
 * AOLOTools.GetQSTSteuersatz. The read-only helpers must run before title, button text and focus
 * are set, because all three read NurAnzeigen. Saving copies every value back into QSTKorrektur,
 * rebuilds its reasons, and commits both in one context.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.Messaging;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The rules of the correction editor that no other piece holds: the switches between wage and
    /// rate-determining wage, the rate look-ups and the wage difference (the same rules as the
    /// generated-correction editor, UCQSTGenerierteKorrekturenDetailViewModel), the read-only
    /// state, title and focus, and saving. A correction already taken into a payroll is only shown.
    /// </summary>
    public partial class UCQuellensteuerKorrekturDetailViewModel
    {
        #region Funktionen
        /// <summary>
        /// Only rate type ID 100 shows the switch on the new side; any other ID, no selection, or a
        /// logged exception leaves it collapsed.
        /// </summary>
        private Visibility SetVisibilityQSTLohnNeuGleichSatzbestimmend()
        {
            Visibility Ergebnis = Visibility.Collapsed;
            try
            {
                if (SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    if (SelectedQSTSteuersatzBestimmungNeu.ID == 100)
                    {
                        Ergebnis = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return Ergebnis;
        }

        /// <summary>
        /// The same rule for the billed side: only ID 100 makes the switch visible.
        /// </summary>
        private Visibility SetVisibilityQSTLohnAbgerechnetGleichSatzbestimmend()
        {
            Visibility Ergebnis = Visibility.Collapsed;
            try
            {
                if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100)
                    {
                        Ergebnis = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return Ergebnis;
        }

        private void SetVisibilitySatzbestimmenderLohn()
        {
            // Everything is first hidden and disabled, so each call rebuilds the state from the
            // current selections and nothing stays visible from an earlier choice.
            VisibilityQSTSatzbestimmenderLohnLabel = Visibility.Collapsed;
            VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;
            VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;

            IsEnabledQSTSatzbestimmenderLohnNeu = false;
            IsEnabledQSTSatzbestimmenderLohnAbgerechnet = false;

            try
            {
                // Both sides need a selected type; with only one side chosen, all rate-determining
                // fields stay hidden.
                if (SelectedQSTSteuersatzBestimmungAbgerechnet != null && SelectedQSTSteuersatzBestimmungNeu != null)
                {
                    // The fields open only when at least one side has ID 100 with its switch off.
                    // Example: billed ID 100 with the switch off and new ID 200 shows the label
                    // and the billed field, while the new field stays hidden.
                    if ((SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false) ||
                        (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false))
                    {
                        if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100)
                        {
                            VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Visible;
                        }
                        if (SelectedQSTSteuersatzBestimmungNeu.ID == 100)
                        {
                            VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Visible;
                        }

                        if (VisibilityQSTSatzbestimmenderLohnAbgerechnet == Visibility.Visible || VisibilityQSTSatzbestimmenderLohnNeu == Visibility.Visible)
                        {
                            VisibilityQSTSatzbestimmenderLohnLabel = Visibility.Visible;
                        }

                        // The billed rate-determining wage becomes editable only for correction
                        // type 20 or message type 20; otherwise it is shown read-only.
                        if (QSTKorrekturTypSelectedItem?.ID == 20 || (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20))
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                            {
                                IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                            }
                        }

                        // On the new side, a field that is shown is always editable, whatever the
                        // correction or message type.
                        if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                        {
                            IsEnabledQSTSatzbestimmenderLohnNeu = true;
                        }

                        if(QSTKorrekturTypSelectedItem?.ID == 20)
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                            {
                                IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        private void SetQSTSteuersatzAbgerechnet()
        {
            decimal IstSatzbestimmenderLohn = 0;
            int QSTCodeKategorieID = 0;
            int QSTVordefiniertKategorieID = 0;
            string QSTCode = string.Empty;
            string QSTKantonCD = string.Empty;

            try
            {
                // The billed rate is looked up only for correction type 20 with message type 10,
                // and only for rate types 100, 200, 210 and 220; in all other cases the stored
                // rate is left as it is.
                if (QSTKorrekturTypSelectedItem?.ID == 20)
                {
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        if (QSTSteuersatzBestimmungAbgerechnetID == 100 || 
                            QSTSteuersatzBestimmungAbgerechnetID == 200 || QSTSteuersatzBestimmungAbgerechnetID == 210 || QSTSteuersatzBestimmungAbgerechnetID == 220)
                        {
                            // An explicit rate-determining wage wins. Otherwise, with the switch
                            // on, the billed wage is used, and failing both the value is 0.
                            // Example: no rate-determining wage, switch on, billed wage 5000, so
                            // 5000 is passed to the look-up.
                            if (QSTSatzbestimmenderLohnAbgerechnet != null)
                            {
                                IstSatzbestimmenderLohn = (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                            }
                            else if (QSTLohnAbgerechnetIstGleichSatzbestimmend == true)
                            {
                                IstSatzbestimmenderLohn = QSTLohnAbgerechnet.GetValueOrDefault();
                            }

                            if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                QSTCodeKategorieID = SelectedQSTSteuersatzBestimmungAbgerechnet.QSTCodeKategorieID ?? default(int);
                                QSTVordefiniertKategorieID = SelectedQSTSteuersatzBestimmungAbgerechnet.QSTVordefiniertKategorieID ?? default(int);
                                QSTCode = QSTCodeAbgerechnet;
                                QSTKantonCD = QSTKantonCDAbgerechnet;
                                // The look-up also uses the selected accounting period and
                                // employee; a missing category ID is passed as 0.
                                AALStrukQSTTarif SteuersatzDaten = AOLOTools.GetQSTSteuersatz(SelectedAbrechnungsPeriode, SelectedMitarbeiter, QSTCodeKategorieID, QSTVordefiniertKategorieID, QSTCode, QSTKantonCD, IstSatzbestimmenderLohn);
                                // A null result leaves the rate unchanged, while a result with its
                                // error flag set clears the rate.
                                if (SteuersatzDaten != null)
                                {
                                    if (SteuersatzDaten.Error.Error == false)
                                    {
                                        QSTSteuersatzAbgerechnet = SteuersatzDaten.QSTTarifsatz;
                                    }
                                    else
                                    {
                                        QSTSteuersatzAbgerechnet = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        private void SetQSTSteuersatzNeu()
        {
            decimal IstSatzbestimmenderLohn = 0;
            int QSTCodeKategorieID = 0;
            int QSTVordefiniertKategorieID = 0;
            string QSTCode = string.Empty;
            string QSTKantonCD = string.Empty;
            try
            {
                // Unlike the billed side, the new rate does not depend on the correction type;
                // message type 10 and rate types 100, 200, 210 or 220 are enough.
                if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    if (QSTSteuersatzBestimmungNeuID == 100 ||
                        QSTSteuersatzBestimmungNeuID == 220 ||
                        QSTSteuersatzBestimmungNeuID == 200 || QSTSteuersatzBestimmungNeuID == 210)
                    {
                        // The same priority as the billed side: explicit rate-determining wage,
                        // then the new wage when the switch is on, otherwise 0.
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            IstSatzbestimmenderLohn = (decimal)QSTSatzbestimmenderLohnNeu;
                        }
                        else if (QSTLohnNeuIstGleichSatzbestimmend == true)
                        {
                            IstSatzbestimmenderLohn = QSTLohnNeu.GetValueOrDefault();
                        }

                        if (SelectedQSTSteuersatzBestimmungNeu != null)
                        {
                            QSTCodeKategorieID = SelectedQSTSteuersatzBestimmungNeu.QSTCodeKategorieID ?? default(int);
                            QSTVordefiniertKategorieID = SelectedQSTSteuersatzBestimmungNeu.QSTVordefiniertKategorieID ?? default(int);
                            QSTCode = QSTCodeNeu;
                            QSTKantonCD = QSTKantonCDNeu;
                            AALStrukQSTTarif SteuersatzDaten = AOLOTools.GetQSTSteuersatz(SelectedAbrechnungsPeriode, SelectedMitarbeiter, QSTCodeKategorieID, QSTVordefiniertKategorieID, QSTCode, QSTKantonCD, IstSatzbestimmenderLohn);
                            if (SteuersatzDaten != null)
                            {
                                if (SteuersatzDaten.Error.Error == false)
                                {
                                    QSTSteuersatzNeu = SteuersatzDaten.QSTTarifsatz;
                                }
                                else
                                {
                                    QSTSteuersatzNeu = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        private void SatzbestimmenderLohnDifferenzBerechnen()
        {
            try
            {
                // With neither rate-determining wage entered, the difference shows nothing at all.
                if (QSTSatzbestimmenderLohnAbgerechnet != null || QSTSatzbestimmenderLohnNeu != null)
                {
                    decimal DifferenzWert = 0;
                    if (QSTSatzbestimmenderLohnAbgerechnet != null)
                    {
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            // Both sides entered: new minus billed, for example 6000 minus 5000
                            // gives 1000.
                            DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                        }
                        else if (QSTSatzbestimmenderLohnNeu == null)
                        {
                            // Only the billed rate-determining wage is entered here, so the new
                            // side has to fall back to another value.
                            if (SelectedQSTSteuersatzBestimmungNeu != null)
                            {
                                if (SelectedQSTSteuersatzBestimmungNeu.ID == 100 && QSTLohnNeuIstGleichSatzbestimmend == false)
                                {
                                    // The new rate-determining wage is null in this branch, so it
                                    // counts as 0 and the difference is the billed value negated;
                                    // for example, billed 5000 gives -5000.
                                    DifferenzWert = QSTSatzbestimmenderLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                                }
                                else
                                {
                                    // The new wage stands in for the missing rate-determining
                                    // wage; for example, new wage 5200 against a billed 5000 gives
                                    // 200.
                                    DifferenzWert = QSTLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                                }
                            }
                            else
                            {
                                DifferenzWert = QSTLohnNeu.GetValueOrDefault() - (decimal)QSTSatzbestimmenderLohnAbgerechnet;
                            }
                        }
                    }
                    else if (QSTSatzbestimmenderLohnAbgerechnet == null)
                    {
                        // This mirrors the case above: only the new rate-determining wage is
                        // entered, and the billed side falls back.
                        if (QSTSatzbestimmenderLohnNeu != null)
                        {
                            if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                if (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                                {
                                    // The billed rate-determining wage is null here and counts as
                                    // 0, so the difference equals the new value.
                                    DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTSatzbestimmenderLohnAbgerechnet.GetValueOrDefault();
                                }
                                else
                                {
                                    // The billed wage stands in for the missing billed
                                    // rate-determining wage; for example, new 5200 against a
                                    // billed wage of 5000 gives 200.
                                    DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTLohnAbgerechnet.GetValueOrDefault();
                                }
                            }
                            else
                            {
                                DifferenzWert = (decimal)QSTSatzbestimmenderLohnNeu - QSTLohnAbgerechnet.GetValueOrDefault();
                            }
                            
                        }
                    }
                    // Two decimals with group separators of the current culture; for example, 1000
                    // shows as 1,000.00 under an English culture.
                    QSTSatzbestimmenderLohnDifferenz = DifferenzWert.ToString("#,###,###,###,###,##0.00;");
                }
                else
                {
                    QSTSatzbestimmenderLohnDifferenz = null;
                }
            }
            catch(Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// Clears all correction reasons and their dates, so hidden reasons keep no value that
        /// would be saved.
        /// </summary>
        private void InitDataKorrekturGruende()
        {
            QSTGrundEintritt = QSTGrundAustritt = QSTGrundZivilstand = QSTGrundArbeitPartner = QSTGrundArbeitPartnerItalien = false;
            QSTGrundNebenerwerb = QSTGrundWohnadresse = QSTGrundKinderabzug = QSTGrundKirchensteuer = QSTGrundBeschaeftigungsGrad = QSTGrundAndere = false;
            QSTGrundEintrittTypID = QSTGrundAustrittTypID = null;
            QSTGrundEintrittGueltigAb = QSTGrundAustrittGueltigAb = QSTGrundZivilstandGueltigAb = QSTGrundArbeitPartnerGueltigAb = QSTGrundArbeitPartnerItalienGueltigAb = null;
            QSTGrundNebenerwerbGueltigAb = QSTGrundWohnadresseGueltigAb = QSTGrundKinderabzugGueltigAb = QSTGrundKirchensteuerGueltigAb = QSTGrundBeschaeftigungsGradGueltigAb = QSTGrundAndereGueltigAb = null;
        }

        private void InitValidateDictonary()
        {
            // Empties ValidProperties, so no validation entry from an earlier state remains.
            ValidProperties.Clear();
        }

        /// <summary>
        /// Only the display right of the QST corrections makes the editor read-only.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // First resets to editable, so each call reflects only the current permission.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601055) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                // This flag is only ever set here and is never cleared by this method.
                MNurAnzeigeAusBerechtigung = true;
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// A correction already taken into a payroll run (run number set) can no longer be changed.
        /// </summary>
        private void SetNurAnzeigenWennInLohnabrechnung()
        {
            // This method only ever sets read-only and never clears it, so it has to run after
            // SetNurAnzeigen; otherwise that method's reset would make a correction already in
            // payroll editable again.
            if (StartQSTKorrektur != null && StartQSTKorrektur.AMALKLaufNr != null)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        private void SetToolTipText()
        {
            // Reads NurAnzeigen, so it gives the right text only after the read-only helpers have
            // run.
            ButtonTextAendernAnzeigen = NurAnzeigen ? AOResource.BUT_Anzeigen : AOResource.BUT_Aendern;
        }

        private void SetTitel()
        {
            // New mode takes precedence over the read-only state when choosing the title.
            Titel = NeuModus ? AOResource.TXT_QuellensteuerKorrektur_Erfassen
                : NurAnzeigen ? AOResource.TXT_QuellensteuerKorrektur_Anzeigen : AOResource.TXT_QuellensteuerKorrektur_Aendern;
        }

        private void SetFocus()
        {
            // The wait cursor is removed here as well as focus being sent.
            AALGlobal.SetMouseCursorToNull();
            // A read-only editor focuses the cancel button; otherwise focus goes to the new
            // rate-determination choice.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCQuellensteuerKorrekturDetailViewMessage(NurAnzeigen ? "buttonAbbruch" : "comboBoxEditQSTSteteursatzBestimmungNeu"));
        }
        #endregion

        #region Speichern
        public bool SpeichernCanExecute()
        {
            // Without a loaded correction there is nothing to write back, so Save stays disabled.
            return !NurAnzeigen && MDataChanged && QSTKorrektur != null;
        }

        /// <summary>
        /// Writes the values back to the correction (the reverse of GetQSTKorrektur) and replaces
        /// its reasons, then tells the correction list and closes the dialog.
        /// </summary>
        private void SpeichernExecute()
        {
            if (!SpeichernCanExecute())
                return;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // The loaded object is changed in place, and the list message later sends this
                // same object.
                AMAMOLOQSTKorrektur lKorrektur = QSTKorrektur;
                lKorrektur.AMAQKKorrekturMeldungsTyp = QSTKorrekturMeldungsTypSelectedItem?.ID;
                lKorrektur.AMAQKKorrekturTyp = QSTKorrekturTypSelectedItem?.ID;
                lKorrektur.AMAQKQSTLohnAlt = QSTLohnAbgerechnet;
                lKorrektur.AMAQKQSTLohnNeu = QSTLohnNeu;
                // When the switch is on, no separate rate-determining wage is stored, because the
                // wage itself applies.
                lKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt = QSTLohnAbgerechnetIstGleichSatzbestimmend == true ? null : QSTSatzbestimmenderLohnAbgerechnet;
                lKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu = QSTLohnNeuIstGleichSatzbestimmend == true ? null : QSTSatzbestimmenderLohnNeu;
                lKorrektur.AMAQKQSTSteuersatzAlt = QSTSteuersatzAbgerechnet;
                lKorrektur.AMAQKQSTSteuersatzNeu = QSTSteuersatzNeu;
                lKorrektur.AMAQKQSTBetragAlt = QSTBetragAbgerechnet;
                lKorrektur.AMAQKQSTBetragNeu = QSTBetragNeu;
                // Missing amounts count as 0; for example, new 300 and billed 250 give 50, and new
                // 300 with no billed amount gives 300.
                lKorrektur.AMAQKQSTBetragDifferenz = QSTBetragNeu.GetValueOrDefault() - QSTBetragAbgerechnet.GetValueOrDefault();
                // The category IDs are taken from the selected rate-determination types, and a
                // missing selection stores null.
                lKorrektur.AMAQSQSTCodeKategorieTypAlt = SelectedQSTSteuersatzBestimmungAbgerechnet?.QSTCodeKategorieID;
                lKorrektur.AMAQKQSTVordefinierteKategorieAlt = SelectedQSTSteuersatzBestimmungAbgerechnet?.QSTVordefiniertKategorieID;
                lKorrektur.AMAQSQSTCodeKategorieTypNeu = SelectedQSTSteuersatzBestimmungNeu?.QSTCodeKategorieID;
                lKorrektur.AMAQKQSTVordefinierteKategorieNeu = SelectedQSTSteuersatzBestimmungNeu?.QSTVordefiniertKategorieID;
                lKorrektur.AMAQKQSTCodeAlt = QSTCodeAbgerechnet;
                lKorrektur.AMAQKQSTCodeNeu = QSTCodeNeu;
                lKorrektur.AMAQKQSTOffeneKategorieAlt = QSTOffeneKategorieAbgerechnet;
                lKorrektur.AMAQKQSTOffeneKategorieNeu = QSTOffeneKategorieNeu;
                lKorrektur.AMAAQQSTKantonCDAlt = QSTKantonCDAbgerechnet;
                lKorrektur.AMAAQQSTKantonCDNeu = QSTKantonCDNeu;

                List<AMAMOLOQSTKorrekturDetail> lDetails = new List<AMAMOLOQSTKorrekturDetail>();
                // Adds one detail per active reason. Detail IDs follow the order of adding, so
                // they are numbered 1, 2, 3 and so on over the active reasons only.
                void Grund(bool pAktiv, int pKategorie, int? pGrund, DateTime? pGueltigAb)
                {
                    if (pAktiv)
                        lDetails.Add(new AMAMOLOQSTKorrekturDetail
                        {
                            AMAQKKorrekturID = lKorrektur.AMAQKKorrekturID,
                            AMAQKDKorrekturDetailID = lDetails.Count + 1,
                            AMAQKDKorrekturJahr = lKorrektur.AMAQKKorrekturJahr,
                            AMAQKDKorrekturPeriodeID = lKorrektur.AMAQKKorrekturPeriodeID,
                            AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur,
                            AMAQKDDeklarationsKategorie = pKategorie,
                            AMAQKDKorrekturGrund = pGrund,
                            AMAQKDGueltigAb = pGueltigAb
                        });
                }
                // The call order fixes the detail IDs. Example: with only Zivilstand and Austritt
                // active, Zivilstand gets ID 1 and Austritt gets ID 2.
                Grund(QSTGrundEintritt, 100, QSTGrundEintrittTypID, QSTGrundEintrittGueltigAb);
                // Category 200 reasons carry fixed reason codes, while entry and exit, with
                // categories 100 and 300, carry the chosen type ID.
                Grund(QSTGrundZivilstand, 200, 200, QSTGrundZivilstandGueltigAb);
                Grund(QSTGrundArbeitPartner, 200, 205, QSTGrundArbeitPartnerGueltigAb);
                Grund(QSTGrundNebenerwerb, 200, 210, QSTGrundNebenerwerbGueltigAb);
                Grund(QSTGrundArbeitPartnerItalien, 200, 215, QSTGrundArbeitPartnerItalienGueltigAb);
                Grund(QSTGrundWohnadresse, 200, 220, QSTGrundWohnadresseGueltigAb);
                Grund(QSTGrundKinderabzug, 200, 225, QSTGrundKinderabzugGueltigAb);
                Grund(QSTGrundKirchensteuer, 200, 230, QSTGrundKirchensteuerGueltigAb);
                Grund(QSTGrundBeschaeftigungsGrad, 200, 235, QSTGrundBeschaeftigungsGradGueltigAb);
                Grund(QSTGrundAndere, 200, 240, QSTGrundAndereGueltigAb);
                Grund(QSTGrundAustritt, 300, QSTGrundAustrittTypID, QSTGrundAustrittGueltigAb);

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The connection is made sure to be open before the sequence of writes.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    List<AMAMOLOQSTKorrekturDetail> lAlt = lKorrektur.ListQSTKorrekturenDetail;
                    // The details are detached while the header is updated, so Update gets the
                    // correction without them; the new list is attached again once everything is
                    // committed.
                    lKorrektur.ListQSTKorrekturenDetail = null;
                    AMADBLOQSTKorrektur.Update(lContext, lKorrektur);
                    // The old reasons are deleted and the new ones inserted, and both are
                    // committed together with the header by the single SaveChanges that follows.
                    AMADBLOQSTKorrekturDetail.Loeschen(lContext, lKorrektur);
                    AMADBLOQSTKorrekturDetail.InsertList(lContext, lDetails);
                    lContext.SaveChanges();
                    lKorrektur.ListQSTKorrekturenDetail = lDetails;
                }

                // Reached only after a successful commit; on an exception the flag stays set and
                // the dialog stays open.
                MDataChanged = false;
                // This editor only changes existing corrections, so the list entry is replaced and
                // never added.
                WeakReferenceMessenger.Default.Send(new SetOrAddInListUCQuellensteuerKorrekturenViewModelMessage(lKorrektur, MessageEnumListAction.SetInList, false));
                WeakReferenceMessenger.Default.Send(new CloseWIQuellensteuerKorrekturDetailViewMessage(MessageEnumCloseAction.Close));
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

        private void AbbruchExecute()
        {
            // Closes without writing; the edited values are not saved.
            WeakReferenceMessenger.Default.Send(new CloseWIQuellensteuerKorrekturDetailViewMessage(MessageEnumCloseAction.Abbruch));
        }
        #endregion
    }
}
