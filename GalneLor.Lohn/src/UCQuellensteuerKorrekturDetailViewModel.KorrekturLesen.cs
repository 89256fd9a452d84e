/*
 * Loads one stored withholding-tax correction into the view model's bound properties and decides
 * which of its fields stay editable. GetQSTKorrektur reads the record, its employee and its
 * periods through one database context. It copies the old ("Abgerechnet") and new ("Neu") wage,
 * rate, amount, code and category values into paired properties, builds the status text, and
 * passes the record's detail rows to GetQSTKorrekturDetail, which turns them into reason flags and
 * valid-from dates. SetVisibilityFelder uses the selected correction type and message type to
 * switch the input fields on or off. All three methods write exceptions to the log instead of
 * passing them on.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Whatever happens, the view ends up in new-record mode unless a record with a positive ID
        /// is found. NeuModus is published once, in the finally block, from the local MNeuModus
        /// flag.
        /// </summary>
        private void GetQSTKorrektur(AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            // Clearing the record and assuming new mode first means an invalid parameter, a
            // missing row or an exception leaves an empty new-record form.
            QSTKorrektur = null;
            MNeuModus = true;
            try
            {
                // A null parameter or an ID of 0 or less is treated as a new correction, so
                // nothing is read.
                if (pQSTKorrektur != null && pQSTKorrektur.AMAQKKorrekturID > 0)
                {
                    // All lookups below share this one context, which is disposed when the block
                    // ends.
                    using (AOMandantLohnContextCore LCxt = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(LCxt);
                        // The parameter is used as the lookup key. A null result skips everything
                        // below and leaves MNeuModus true.
                        QSTKorrektur = AMADBLOQSTKorrektur.SelectOne(LCxt, pQSTKorrektur);
                        if (QSTKorrektur != null)
                        {
                            MNeuModus = false;
                            if (ListQSTKorrekturMeldungsTyp != null)
                            {
                                // Find returns null when no entry has the stored ID. In that case
                                // the message type text keeps its previous value.
                                QSTKorrekturMeldungsTypSelectedItem = ListQSTKorrekturMeldungsTyp.Find(f => f.ID == QSTKorrektur.AMAQKKorrekturMeldungsTyp);
                                if (QSTKorrekturMeldungsTypSelectedItem != null)
                                {
                                    QSTMeldungstypText = QSTKorrekturMeldungsTypSelectedItem.Bezeichnung;
                                }
                            }
                            if (ListQSTKorrekturTyp != null)
                            {
                                QSTKorrekturTypSelectedItem = ListQSTKorrekturTyp.Find(f => f.ID == QSTKorrektur.AMAQKKorrekturTyp);
                            }
                            // A missing employee ID becomes 0, and the lookup below is still made
                            // with that value.
                            MitarbeiterID = QSTKorrektur.AMAMIMitarbeiterID ?? 0;
                            SelectedMitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(LCxt, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = MitarbeiterID });
                            if (SelectedMitarbeiter != null)
                            {
                                // For example, Personalnummer "1234", Name "Name" and Vorname
                                // "Vorname" give "1234 - Name Vorname". If the employee is not
                                // found, the text is left as it was.
                                MitarbeiterText = SelectedMitarbeiter.AMAMIPersonalnummer
                                                + " - "
                                                + SelectedMitarbeiter.AMAMIName
                                                + " "
                                                + SelectedMitarbeiter.AMAMIVorname;
                            }

                            QSTKorrekturJahr = QSTKorrektur.AMAQKKorrekturJahr;
                            QSTKorrekturPeriodeID = QSTKorrektur.AMAQKKorrekturPeriodeID;

                            // Null year or period become 0 for the lookup. The user's configured
                            // language selects the language of the period's display text.
                            SelectedAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(LCxt, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = QSTKorrekturJahr ?? 0, AMAAPPeriodeID = QSTKorrekturPeriodeID ?? 0 }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (SelectedAbrechnungsPeriode != null)
                            {
                                ZuKorrigierendeAbrechnungsperiodeText = SelectedAbrechnungsPeriode.Displaytext;
                                // For the manual correction type, the period text gets an extra
                                // note in brackets taken from the resource text.
                                if (QSTKorrektur.AMAQKKorrekturTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell)
                                {
                                    ZuKorrigierendeAbrechnungsperiodeText += " (" + AOResource.TXT_Periode_liegt_nicht_elektronisch_vor + ")";
                                }
                            }

                            // Builds an integer key from year and period by joining their digits.
                            // Period 7 gives the year's digits followed by "07" (year × 100 + 7),
                            // and period 12 gives the year's digits followed by "12". Both parts
                            // must be present, otherwise the key is left unchanged.
                            if (QSTKorrektur.AMAQKKorrekturJahr != null && QSTKorrektur.AMAQKKorrekturPeriodeID != null)
                            {
                                if (QSTKorrektur.AMAQKKorrekturPeriodeID <= 9)
                                {
                                    QSTAbrechnungsPeriodeJahrMonatID = Convert.ToInt32(QSTKorrektur.AMAQKKorrekturJahr.ToString() + "0" + QSTKorrektur.AMAQKKorrekturPeriodeID.ToString());
                                }
                                else
                                {
                                    QSTAbrechnungsPeriodeJahrMonatID = Convert.ToInt32(QSTKorrektur.AMAQKKorrekturJahr.ToString() + QSTKorrektur.AMAQKKorrekturPeriodeID.ToString());
                                }
                            }

                            QSTLohnAbgerechnet = QSTKorrektur.AMAQKQSTLohnAlt;
                            QSTLohnNeu = QSTKorrektur.AMAQKQSTLohnNeu;

                            // A null stored rate-determining income means it was not recorded
                            // separately from the withholding-tax wage.
                            decimal? VMQSTSatzbestimmendesEinkommenAlt = QSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt;
                            decimal? VMQSTSatzbestimmendesEinkommenNeu = QSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu;

                            // Without a separate value, the checkbox "same as rate-determining" is
                            // ticked and the wage itself is shown as the rate-determining amount.
                            if (VMQSTSatzbestimmendesEinkommenAlt == null)
                            {
                                QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                                QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                            }
                            else
                            {
                                // With a stored value, the checkbox reflects whether it equals the
                                // wage. The stored value is shown either way, so a 5000 wage with
                                // 6000 stored gives an unticked box showing 6000.
                                if (QSTLohnAbgerechnet == VMQSTSatzbestimmendesEinkommenAlt)
                                {
                                    QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                                }
                                else
                                {
                                    QSTLohnAbgerechnetIstGleichSatzbestimmend = false;
                                }
                                QSTSatzbestimmenderLohnAbgerechnet = VMQSTSatzbestimmendesEinkommenAlt;
                            }

                            // Same rule as for the old values, applied to the new wage and new
                            // rate-determining income.
                            if (VMQSTSatzbestimmendesEinkommenNeu == null)
                            {
                                QSTLohnNeuIstGleichSatzbestimmend = true;
                                QSTSatzbestimmenderLohnNeu = QSTLohnNeu;
                            }
                            else
                            {
                                if (QSTLohnNeu == VMQSTSatzbestimmendesEinkommenNeu)
                                {
                                    QSTLohnNeuIstGleichSatzbestimmend = true;
                                }
                                else
                                {
                                    QSTLohnNeuIstGleichSatzbestimmend = false;
                                }
                                QSTSatzbestimmenderLohnNeu = VMQSTSatzbestimmendesEinkommenNeu;
                            }

                            QSTSteuersatzAbgerechnet = QSTKorrektur.AMAQKQSTSteuersatzAlt;
                            // The text is cleared first so that a value from a record shown
                            // earlier does not carry over.
                            QSTSteuersatzAbgerechnetNullText = string.Empty;
                            // A missing old rate combined with a non-zero old amount shows the
                            // "Verschiedene" text in place of a rate. For example, rate null with
                            // amount 150 sets the text, while rate null with amount 0 or null
                            // leaves it empty.
                            if (QSTKorrektur.AMAQKQSTSteuersatzAlt == null && QSTKorrektur.AMAQKQSTBetragAlt != null && QSTKorrektur.AMAQKQSTBetragAlt != 0)
                            {
                                QSTSteuersatzAbgerechnetNullText = AOResource.TXT_Verschiedene;
                            }
                            QSTSteuersatzNeu = QSTKorrektur.AMAQKQSTSteuersatzNeu;

                            QSTBetragAbgerechnet = QSTKorrektur.AMAQKQSTBetragAlt;
                            QSTBetragNeu = QSTKorrektur.AMAQKQSTBetragNeu;

                            // The old-side rate-determination list is built with (true, true) by
                            // default. Only correction type ID 20 together with message type ID 20
                            // switches it to (false, true).
                            ListQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);
                            if (QSTKorrekturTypSelectedItem.ID == 20 && QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20)
                            {
                                ListQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(false, true);
                            }
                            if (ListQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                if (QSTKorrektur.AMAQSQSTCodeKategorieTypAlt != null)
                                {
                                    // The selection must match both the stored code category and
                                    // the predefined category, and the first match wins. With no
                                    // match, the selection and its ID keep their previous values,
                                    // and a null entry ID becomes 0.
                                    SelectedQSTSteuersatzBestimmungAbgerechnet = ListQSTSteuersatzBestimmungAbgerechnet.Where(w => w.QSTCodeKategorieID == QSTKorrektur.AMAQSQSTCodeKategorieTypAlt && w.QSTVordefiniertKategorieID == QSTKorrektur.AMAQKQSTVordefinierteKategorieAlt).FirstOrDefault();
                                    if (SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                                    {
                                        QSTSteuersatzBestimmungAbgerechnetID = SelectedQSTSteuersatzBestimmungAbgerechnet.ID ?? 0;
                                    }
                                }
                            }

                            ListQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);
                            // Unlike the old side, the new-side list depends only on message type
                            // ID 20, whatever the correction type.
                            if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20)
                            {
                                ListQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(false, true);
                            }
                            if (ListQSTSteuersatzBestimmungNeu != null)
                            {
                                if (QSTKorrektur.AMAQSQSTCodeKategorieTypNeu != null)
                                {
                                    SelectedQSTSteuersatzBestimmungNeu = ListQSTSteuersatzBestimmungNeu.Where(w => w.QSTCodeKategorieID == QSTKorrektur.AMAQSQSTCodeKategorieTypNeu && w.QSTVordefiniertKategorieID == QSTKorrektur.AMAQKQSTVordefinierteKategorieNeu).FirstOrDefault();
                                    if (SelectedQSTSteuersatzBestimmungNeu != null)
                                    {
                                        QSTSteuersatzBestimmungNeuID = SelectedQSTSteuersatzBestimmungNeu.ID ?? 0;
                                    }
                                }
                            }

                            QSTCodeAbgerechnet = QSTKorrektur.AMAQKQSTCodeAlt;
                            QSTCodeNeu = QSTKorrektur.AMAQKQSTCodeNeu;
                            QSTOffeneKategorieAbgerechnet = QSTKorrektur.AMAQKQSTOffeneKategorieAlt;
                            QSTOffeneKategorieNeu = QSTKorrektur.AMAQKQSTOffeneKategorieNeu;
                            QSTKantonCDAbgerechnet = QSTKorrektur.AMAAQQSTKantonCDAlt;
                            QSTKantonCDNeu = QSTKorrektur.AMAAQQSTKantonCDNeu;

                            // When the parameter carries year, period and run number, the
                            // correction belongs to a payroll run, and the status text names that
                            // run instead of the "ready" text.
                            if (pQSTKorrektur.AMAKJJahr != null && pQSTKorrektur.AMAAPPeriodeID != null && pQSTKorrektur.AMALKLaufNr != null)
                            {
                                string VMLFBezeichnung = string.Empty;
                                string VMAPLohnartlisteBezeichnung = string.Empty;

                                // This is the pay period of the run that contains the correction,
                                // not the period being corrected, which was looked up above.
                                AMAMOLOAbrechnungsPeriode VAbrechnunsgPeriode = AMADBLOAbrechnungsPeriode.SelectOne(LCxt, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pQSTKorrektur.AMAKJJahr ?? 0, AMAAPPeriodeID = pQSTKorrektur.AMAAPPeriodeID ?? 0 }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                if (VAbrechnunsgPeriode != null)
                                {
                                    VMAPLohnartlisteBezeichnung = VAbrechnunsgPeriode.Bezeichnung;
                                }
                                // For run 3 the label reads "3 - " followed by the year and the
                                // period name. If the period is not found, the name part stays
                                // empty and the label ends with a space.
                                VMLFBezeichnung = pQSTKorrektur.AMALKLaufNr.ToString()
                                                + " - "
                                                + pQSTKorrektur.AMAKJJahr.ToString()
                                                + " "
                                                + VMAPLohnartlisteBezeichnung;

                                // With display-only rights the run is shown as plain information
                                // without the warning icon. Otherwise the icon appears and the
                                // text states that the correction cannot be changed.
                                if (MNurAnzeigeAusBerechtigung)
                                {
                                    VisibilityWarnungIcon = Visibility.Collapsed;
                                    StatusText = AOResource.TXT_Mit_Lohnlauf + " - " + VMLFBezeichnung + " " + AOResource.TXT_verarbeitet;
                                }
                                else
                                {
                                    VisibilityWarnungIcon = Visibility.Visible;
                                    StatusText = string.Format(AOResource.TXT_In_Lohnabrechnung_enthalten_nicht_aenderbar, VMLFBezeichnung);
                                }
                            }
                            else
                            {
                                // Without run data the correction is shown as ready for inclusion
                                // in a payroll, and no warning is shown.
                                StatusText = AOResource.TXT_Bereit_Aufnahme_Lohnabrechnung;
                                VisibilityWarnungIcon = Visibility.Collapsed;
                            }
                            // The detail rows are applied only after all header fields have been
                            // set.
                            GetQSTKorrekturDetail(QSTKorrektur.ListQSTKorrekturenDetail);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception is logged. Properties already assigned before the
                // failure keep their new values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                NeuModus = MNeuModus;
            }

        }

        /// <summary>
        /// Turns each detail row into a reason flag with its valid-from date, chosen by the row's
        /// declaration category. Entry and exit rows also store the row's reason ID, while mutation
        /// rows pick one flag by the reason value. Rows with any other category are ignored. Flags
        /// are only ever set to true here, so a flag with no matching row keeps its current value.
        /// If two rows map to the same flag, the later row's date and ID win. A null list does
        /// nothing.
        /// </summary>
        private void GetQSTKorrekturDetail(List<AMAMOLOQSTKorrekturDetail> pListQSTKorrekturDetail)
        {
            try
            {
                if (pListQSTKorrekturDetail != null)
                {
                    foreach (var item in pListQSTKorrekturDetail)
                    {
                        if (item.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt)
                        {
                            QSTGrundEintritt = true;
                            QSTGrundEintrittTypID = item.AMAQKDKorrekturGrund;
                            QSTGrundEintrittGueltigAb = item.AMAQKDGueltigAb;
                        }
                        else if (item.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt)
                        {
                            QSTGrundAustritt = true;
                            QSTGrundAustrittTypID = item.AMAQKDKorrekturGrund;
                            QSTGrundAustrittGueltigAb = item.AMAQKDGueltigAb;
                        }
                        else if (item.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation)
                        {
                            // These checks are independent ifs, not else-ifs. A row sets every
                            // flag whose reason value equals its KorrekturGrund, and a mutation
                            // row with an unlisted reason sets nothing.
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Zivilstand)
                            {
                                QSTGrundZivilstand = true;
                                QSTGrundZivilstandGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.ArbeitPartner)
                            {
                                QSTGrundArbeitPartner = true;
                                QSTGrundArbeitPartnerGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.ArbeitPartnerItalien)
                            {
                                QSTGrundArbeitPartnerItalien = true;
                                QSTGrundArbeitPartnerItalienGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Nebenerwerb)
                            {
                                QSTGrundNebenerwerb = true;
                                QSTGrundNebenerwerbGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Wohnadresse)
                            {
                                QSTGrundWohnadresse = true;
                                QSTGrundWohnadresseGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Kinderabzug)
                            {
                                QSTGrundKinderabzug = true;
                                QSTGrundKinderabzugGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Kirchensteuer)
                            {
                                QSTGrundKirchensteuer = true;
                                QSTGrundKirchensteuerGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Beschaeftigungsgrad)
                            {
                                QSTGrundBeschaeftigungsGrad = true;
                                QSTGrundBeschaeftigungsGradGueltigAb = item.AMAQKDGueltigAb;
                            }
                            if (item.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Andere)
                            {
                                QSTGrundAndere = true;
                                QSTGrundAndereGueltigAb = item.AMAQKDGueltigAb;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Decides which fields are editable from the selected correction type ID (10 or 20) and
        /// message type ID. For any other type ID, the old-side fields keep their current state.
        /// IsEnabledQSTAbzugNeu is decided at the end for every type.
        /// </summary>
        private void SetVisibilityFelder()
        {
            try
            {
                // The refresh button is hidden at the start, and none of the branches below shows
                // it again.
                VisibilityWerteAktualisierenButton = Visibility.Collapsed;
                // Type ID 10 locks all old-side fields, including the rate and the
                // data-from-payroll option.
                if (QSTKorrekturTypSelectedItem.ID == 10)
                {
                    IsEnabledDatenAusLohnabrechnung = false;
                    IsEnabledQSTLohnAbgerechnet = false;
                    IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = false;
                    IsEnabledQSTSatzbestimmenderLohnAbgerechnet = false;
                    IsEnabledQSTSteuersatzAbgerechnet = false;
                    IsEnabledQSTAbzugAbgerechnet = false;

                    // For type ID 10, message type ID 20 reopens the old wage, the
                    // rate-determining fields and the old deduction. The old rate stays locked.
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20)
                    {
                        IsEnabledQSTLohnAbgerechnet = true;
                        IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
                        IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                        IsEnabledQSTAbzugAbgerechnet = true;
                        IsEnabledQSTAbzugNeu = true;

                        VisibilityWerteAktualisierenButton = Visibility.Collapsed;
                    }
                }
                else if (QSTKorrekturTypSelectedItem.ID == 20)
                {
                    // Type ID 20 opens the old-side fields and the data-from-payroll option.
                    IsEnabledDatenAusLohnabrechnung = true;
                    IsEnabledQSTLohnAbgerechnet = true;
                    IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
                    IsEnabledQSTSatzbestimmenderLohnAbgerechnet = true;
                    IsEnabledQSTSteuersatzAbgerechnet = true;
                    // The old rate is locked again when the chosen rate determination has ID 100
                    // or predefined category 2. With no selection, the rate stays editable.
                    if (SelectedQSTSteuersatzBestimmungAbgerechnet != null && (SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100 || SelectedQSTSteuersatzBestimmungAbgerechnet.QSTVordefiniertKategorieID == 2))
                    {
                        IsEnabledQSTSteuersatzAbgerechnet = false;
                    }
                    // For type ID 20, the old deduction can be edited only with message type ID
                    // 20.
                    IsEnabledQSTAbzugAbgerechnet = false;
                    if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20)
                    {
                        IsEnabledQSTAbzugAbgerechnet = true;
                    }
                }
                // This final step overrides the value set in the type ID 10 branch. The new
                // deduction is editable only with message type ID 20, whatever the correction
                // type.
                IsEnabledQSTAbzugNeu = false;
                if (QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem != null && QSTKorrekturMeldungsTypSelectedItem.ID == 20)
                {
                    IsEnabledQSTAbzugNeu = true;
                }
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception is logged. Flags set before the failure keep their
                // values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
    }
}
