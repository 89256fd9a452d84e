/*
 * Reads and deletes payout rows for the current employee within one payroll header, and turns them
 * into a two-level tree held in ListTreeViewAuszahlung for display. LohndatenAuszahlungLesen
 * checks its inputs and hands off to LohndatenAuszahlungLesenNeu. That method clears the tree,
 * adds one level-1 node per advance-settlement row, then groups the wage rows by payout date and
 * status, giving each group a level-1 node that holds its rows as level-2 nodes. One running
 * counter gives every numbered node a distinct KeyID within a rebuild. The deletion helpers key
 * their calls on the header's year, period and run number plus AktuelleMitarbeiterID. Tree expand,
 * save and load requests go out as WeakReferenceMessenger messages, and exceptions are logged
 * rather than rethrown.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Builds the employee key from the header and AktuelleMitarbeiterID and passes it to
        /// AMADBLOLohndatenQST.Loeschen. A null header makes this a no-op without logging.
        /// </summary>
        private void LohndatenQSTAusgleichLoeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pLohndatenKopf != null)
            {
                try
                {
                    // Only the four key fields are set; every other member of the key object keeps
                    // its default. The same four-field key is built again in
                    // LohndatenAuszahlungLesenNeu and LohndatenMitarbeiterAuszahlungLoeschen, so a
                    // change to the key must be made in all three places.
                    AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr
                       ,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID
                       ,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr
                       ,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    };
                    AMADBLOLohndatenQST.Loeschen(pContextMandantLohn, lLohndatenMitarbeiter);
                }
                catch (Exception ex)
                {
                    // Any exception from the deletion is written to the log and swallowed, so the
                    // caller carries on as if the call returned normally.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
                }
            }
        }

        /// <summary>
        /// If either the context or the header is null, nothing runs. The tree is then neither
        /// cleared nor rebuilt, and no expand message is sent, so the nodes from an earlier read
        /// stay on screen.
        /// </summary>
        private void LohndatenAuszahlungLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {
                    // Exceptions from the rebuild are already caught inside this call, so the
                    // catch below mostly covers failures outside it.
                    LohndatenAuszahlungLesenNeu(pContextMandantLohn, pLohndatenKopf);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
            }
        }

        /// <summary>
        /// Rebuilds the whole payout tree from scratch in two passes sharing one KeyID counter. The
        /// first pass handles VorschussVerrechnung rows, one node each. The second pass handles
        /// Lohn rows grouped by date and status. Nodes are appended to ListTreeViewAuszahlung as
        /// they are finished, so a failure partway leaves a partly filled tree, and the exception
        /// is logged.
        /// </summary>
        private void LohndatenAuszahlungLesenNeu(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListLohndatenMitarbeiterAuszahlungZahlungslauf = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(), lListLohndatenMitarbeiterAuszahlungProvisorisch = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            // Shared by both passes and pre-incremented before each use, so the first KeyID is 1.
            // Example: one advance row with a payout ID gets 1 and its child 2. The first wage
            // group then gets 3, and its two rows get 4 and 5.
            long lCounter = 0;
            try
            {
                // Even when the header is null, the expand message at the end of the try block is
                // still sent, though the tree is not cleared.
                if (pLohndatenKopf != null)
                {
                    // Treeview löschen
                    ListTreeViewAuszahlung.Clear();
                    // Provisorische Zeilen
                    lListLohndatenMitarbeiterAuszahlungProvisorisch = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr
                       ,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID
                       ,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr
                       ,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    }, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.VorschussVerrechnung));

                    // Each advance-settlement row becomes its own level-1 node with exactly one
                    // level-2 child. These rows are not grouped, unlike the wage rows further
                    // down.
                    if (lListLohndatenMitarbeiterAuszahlungProvisorisch != null)
                    {
                        // These two strings are declared outside the loop and carried from row to
                        // row, which is why they are reset at the start of each iteration.
                        string lStrAuszahlungsBetrag = string.Empty, lStrAuszahlungsBezeichnung = string.Empty;

                        foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lLohndatenMitarbeiterAuszahlung in lListLohndatenMitarbeiterAuszahlungProvisorisch)
                        {
                            // Add Level1 
                            lStrAuszahlungsBetrag = string.Empty;
                            // Without this reset, a row that reaches neither text branch below
                            // would start from the previous row's text.
                            lStrAuszahlungsBezeichnung = string.Empty;
                            // Advance nodes never show the revoke button or the information text.
                            // A null payout date becomes DateTime.MinValue through
                            // GetValueOrDefault, so the label then reads 01.01.0001.
                            AuszahlungLevel1 lAuszahlungLevel1 = new AuszahlungLevel1()
                            {
                                Auszahlungsdatum = lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum,
                                Status = lLohndatenMitarbeiterAuszahlung.AMALMAStatus,
                                NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgVorschuss,
                                NodeBezeichnung = AOResource.TXT_Vorschus_ausbezahlt_am + " " + lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy"),
                                VisibilityButtonZahlungsfreigabeWiderrufen = false,
                                VisibilityLevel1InformationsText = false,
                                Level1InformationsText = string.Empty
                            };
                            lCounter++;
                            // The level-2 node gets a KeyID only in the two branches below. A row
                            // with neither a payout ID nor an account ID still adds an empty
                            // level-2 node with no KeyID assigned.
                            lAuszahlungLevel1.KeyID = lCounter;
                            
                            // Add Level2
                            AuszahlungLevel2 lAuszahlungLevel2 = new AuszahlungLevel2();

                            // Mitarbeiter Auszahlung
                            if (lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID != null && lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
                            {
                                // This placeholder is always replaced below, either by the row's
                                // loaded MitarbeiterAuszahlung or by the SelectOne result, which
                                // may be null.
                                AMAMOLOMitarbeiterAuszahlung lMOLOMitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung();
                                lCounter++;
                                lAuszahlungLevel2.KeyID = lCounter;
                                // The comparison is ordinal and case-sensitive. For CHF only the
                                // amount is shown. Any other code appends the currency, the
                                // foreign amount and the rate with five decimals. For example, 950
                                // at rate 0.95 for 1000 EUR gives "950.00 (EUR 1,000.00, 0.95000)"
                                // in en-US formatting; the separators follow the current culture.
                                if (lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode == "CHF")
                                {
                                    lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag);
                                }
                                else
                                {
                                    lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag)
                                        + " (" + lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode + " " + string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW) + ", " + string.Format("{0:n5}", lLohndatenMitarbeiterAuszahlung.AMALMAKurs) + ")";
                                }

                                // Mitarbeiter Auszahlung
                                if (lLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung != null)
                                {
                                    // An already loaded navigation object is used as-is. Only when
                                    // it is null is the record fetched by employee and payout ID.
                                    // The (int) cast there cannot fail, because the enclosing
                                    // condition excluded null.
                                    lMOLOMitarbeiterAuszahlung = lLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung;
                                }
                                else
                                {
                                    lMOLOMitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung()
                                    {
                                        AMAMIMitarbeiterID = AktuelleMitarbeiterID,
                                        AMAMAAuszahlungsID = (int)lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID
                                    });
                                }

                                // If no record is found, the level-2 node keeps its KeyID but gets
                                // neither an image nor a text, and it is still added under the
                                // level-1 node.
                                if (lMOLOMitarbeiterAuszahlung != null)
                                {
                                    // The payout type chooses the icon and the wording. Bar shows
                                    // cash. Konto shows account number, bank, place and BIC. Any
                                    // other value falls to the IBAN form.
                                    switch (lMOLOMitarbeiterAuszahlung.AMAMAAuszahlungsTyp)
                                    {
                                        case (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar:
                                            {
                                                lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgLohnverarbeitung;
                                                lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                                                lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                break;
                                            }
                                        case (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Konto:
                                            {
                                                lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFinanzInstitut;
                                                // The fields are joined unconditionally here, so a
                                                // null bank name or place shows up as an empty
                                                // stretch between the commas. The IBAN branch below
                                                // skips empty parts instead.
                                                lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_auf + " " + AOResource.TXT_Konto + " " + lMOLOMitarbeiterAuszahlung.AMAMAKontoNr + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankName + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + lMOLOMitarbeiterAuszahlung.AMAMASWIFTAdresse + ")";
                                                lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                break;
                                            }
                                        // Covers every type value other than Bar and Konto. The
                                        // bank name and the country, postcode and place are
                                        // appended only when they are non-empty, so an IBAN-only
                                        // record yields just amount and IBAN.
                                        default:
                                            {
                                                lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFinanzInstitut;
                                                lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_auf + " " + AOResource.TXT_IBAN + " " + lMOLOMitarbeiterAuszahlung.AMAMAIBAN;
                                                if (!string.IsNullOrEmpty(lMOLOMitarbeiterAuszahlung.AMAMABankName))
                                                {
                                                    lStrAuszahlungsBezeichnung = lStrAuszahlungsBezeichnung + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankName;
                                                }
                                                if (!string.IsNullOrEmpty(lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt))
                                                {
                                                    lStrAuszahlungsBezeichnung = lStrAuszahlungsBezeichnung + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt;
                                                }
                                                lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                break;
                                            }
                                    }
                                }
                            }
                            // Finanzinstitut-Konto
                            else if (lLohndatenMitarbeiterAuszahlung.AMAFIKID != null && lLohndatenMitarbeiterAuszahlung.AMAFIKID > 0)
                            {
                                // Reached only when there is no positive employee payout ID but a
                                // positive account ID. This branch assigns no image, and it sets a
                                // text only for a Bar-type account; other account kinds leave the
                                // level-2 node without a text.
                                AMAMOLOFinanzInstitutKonto lLOMOLOFinanzInstitutKonto = new AMAMOLOFinanzInstitutKonto();

                                lCounter++;
                                lAuszahlungLevel2.KeyID = lCounter;
                                if (lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode == "CHF")
                                {
                                    lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag);
                                }
                                else
                                {
                                    lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag)
                                        + " (" + lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode + " " + string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW) + ", " + string.Format("{0:n5}", lLohndatenMitarbeiterAuszahlung.AMALMAKurs) + ")";
                                }
                                if (lLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto != null)
                                {
                                    // As in the payout branch, a preloaded account object avoids
                                    // the SelectOne lookup by AMAFIKID.
                                    lLOMOLOFinanzInstitutKonto = lLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto;
                                }
                                else
                                {
                                    lLOMOLOFinanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = (int)lLohndatenMitarbeiterAuszahlung.AMAFIKID });
                                }
                                // A null lookup result is checked here, and in that case the node
                                // keeps only its KeyID.
                                if(lLOMOLOFinanzInstitutKonto !=null && lLOMOLOFinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar)
                                {
                                    lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                                    lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;                                    
                                }
                            }

                            // Add Level2 to Level1
                            lAuszahlungLevel1.ListLevel2.Add(lAuszahlungLevel2);

                            // Add Level1 to TreeView
                            ListTreeViewAuszahlung.Add(lAuszahlungLevel1);
                        }
                    }

                    // Zahlungslauf Zeilen
                    lListLohndatenMitarbeiterAuszahlungZahlungslauf = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr
                       ,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID
                       ,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr
                       ,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    }, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn));

                    // This second pass reads the Lohn-type rows using the same four-field key as
                    // the advance query.
                    if (lListLohndatenMitarbeiterAuszahlungZahlungslauf != null)
                    {
                        // Each distinct pair of payout date and status becomes one group. Groups
                        // are sorted by status value first, then by date, and a null date sorts
                        // before any real date. Only the keys are kept; the rows are matched again
                        // in the inner loop below.
                        var llistGroupingAuszahlung =
                            lListLohndatenMitarbeiterAuszahlungZahlungslauf
                            .GroupBy(g => new
                            {
                                g.AMALMAAuszahlungsDatum, // Zahlungslauf
                                g.AMALMAStatus,
                            })
                            .Select(s => new { s.Key })
                            .OrderBy(o => o.Key.AMALMAStatus).ThenBy(o => o.Key.AMALMAAuszahlungsDatum)
                            .ToList();

                        if (llistGroupingAuszahlung != null)
                        {
                            string lStrAuszahlungsBetrag = string.Empty, lStrAuszahlungsBezeichnung = string.Empty;

                            // One level-1 node per date/status group, each using the payment-run
                            // icon.
                            foreach (var lGroupingAuszahlung in llistGroupingAuszahlung)
                            {
                                AuszahlungLevel1 lAuszahlungLevel1 = new AuszahlungLevel1()
                                {
                                    Auszahlungsdatum = lGroupingAuszahlung.Key.AMALMAAuszahlungsDatum,
                                    Status = lGroupingAuszahlung.Key.AMALMAStatus,
                                    NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgZahlungslauf
                                };

                                // Open groups get the "open payments" label. They never show the
                                // revoke button or an information text, whatever the read-only
                                // flags say.
                                if (lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Offen)
                                {
                                    lAuszahlungLevel1.NodeBezeichnung = AOResource.TXT_Offene_Zahlungen_Auszahlung_am + " " + lGroupingAuszahlung.Key.AMALMAAuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
                                    lAuszahlungLevel1.VisibilityButtonZahlungsfreigabeWiderrufen = false;
                                    lAuszahlungLevel1.VisibilityLevel1InformationsText = false;
                                    lAuszahlungLevel1.Level1InformationsText = string.Empty;
                                }
                                else
                                {
                                    // All non-open groups get the plain payout label. The revoke
                                    // button shows only when the view is editable, meaning neither
                                    // IsVisibilityNichtMutierbarText nor NurAnzeigen is set, and
                                    // the status is none of Freigegeben, Ausbezahlt or Verbucht.
                                    lAuszahlungLevel1.NodeBezeichnung = AOResource.TXT_Auszahlung_am + " " + lGroupingAuszahlung.Key.AMALMAAuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
                                    if (IsVisibilityNichtMutierbarText || NurAnzeigen)
                                    {
                                        lAuszahlungLevel1.VisibilityButtonZahlungsfreigabeWiderrufen = false;
                                    }
                                    else if (lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Freigegeben 
                                        || lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt
                                        || lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht)
                                    {
                                        lAuszahlungLevel1.VisibilityButtonZahlungsfreigabeWiderrufen = false;
                                    }
                                    else
                                    {
                                            lAuszahlungLevel1.VisibilityButtonZahlungsfreigabeWiderrufen = true;
                                    }
                                    // Each of those three statuses gets its own information text.
                                    // For any other non-open status, the information text and its
                                    // visibility are not assigned here, so they keep whatever
                                    // AuszahlungLevel1 initialises them to.
                                    if (lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Freigegeben)
                                    {
                                        lAuszahlungLevel1.VisibilityLevel1InformationsText = true;
                                        lAuszahlungLevel1.Level1InformationsText = AOResource.TXT_Auszahlung_bereits_in_Zahlungsauftrag;
                                    }
                                    else if (lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                                    {
                                        lAuszahlungLevel1.VisibilityLevel1InformationsText = true;
                                        lAuszahlungLevel1.Level1InformationsText = AOResource.TXT_Auszahlung_bereits_ausbezahlt;
                                    }
                                    else if (lAuszahlungLevel1.Status == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht)
                                    {
                                        lAuszahlungLevel1.VisibilityLevel1InformationsText = true;
                                        lAuszahlungLevel1.Level1InformationsText = AOResource.TXT_Auszahlung_bereits_verbucht;
                                    }
                                }

                                // The group's KeyID is taken before its children are numbered, so
                                // the children always get higher numbers than their parent.
                                lCounter++;
                                lAuszahlungLevel1.KeyID = lCounter;

                                // The full wage list is scanned once per group, giving groups ×
                                // rows comparisons. The lifted == on the nullable date treats two
                                // nulls as equal, which matches how GroupBy grouped them, so every
                                // row lands in exactly one group.
                                foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lLohndatenMitarbeiterAuszahlung in lListLohndatenMitarbeiterAuszahlungZahlungslauf)
                                {
                                    if (lGroupingAuszahlung.Key.AMALMAAuszahlungsDatum == lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum
                                        && lGroupingAuszahlung.Key.AMALMAStatus == lLohndatenMitarbeiterAuszahlung.AMALMAStatus)
                                    {
                                        // Add Level2
                                        AuszahlungLevel2 lAuszahlungLevel2 = new AuszahlungLevel2();
                                        // Wage rows look only at the employee payout ID. Unlike
                                        // advance rows, they never fall back to the
                                        // financial-institution account, and any row without a
                                        // positive payout ID is shown as having an undetermined
                                        // payment address.
                                        if (lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID != null && lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
                                        {
                                            // Mitarbeiter Auszahlung
                                            AMAMOLOMitarbeiterAuszahlung lMOLOMitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung();

                                            lCounter++;
                                            lAuszahlungLevel2.KeyID = lCounter;
                                            if (lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode == "CHF")
                                            {
                                                lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag);
                                            }
                                            else
                                            {
                                                lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag)
                                                    + " (" + lLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode + " " + string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW) + ", " + string.Format("{0:n5}", lLohndatenMitarbeiterAuszahlung.AMALMAKurs) + ")";
                                            }

                                            // Mitarbeiter Auszahlung
                                            if (lLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung != null)
                                            {
                                                // Same lookup as in the advance pass: the loaded
                                                // object is preferred, otherwise the record is
                                                // fetched by employee and payout ID.
                                                lMOLOMitarbeiterAuszahlung = lLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung;
                                            }
                                            else
                                            {
                                                lMOLOMitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung()
                                                {
                                                    AMAMIMitarbeiterID = AktuelleMitarbeiterID,
                                                    AMAMAAuszahlungsID = (int)lLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID
                                                });
                                            }

                                            // A missing record leaves a numbered but empty level-2
                                            // node, exactly as in the advance pass.
                                            if (lMOLOMitarbeiterAuszahlung != null)
                                            {
                                                switch (lMOLOMitarbeiterAuszahlung.AMAMAAuszahlungsTyp)
                                                {
                                                    case (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar:
                                                        {
                                                            lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgLohnverarbeitung;
                                                            lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                                                            lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                            break;
                                                        }
                                                    case (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Konto:
                                                        {
                                                            lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFinanzInstitut;
                                                            lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_auf + " " + AOResource.TXT_Konto + " " + lMOLOMitarbeiterAuszahlung.AMAMAKontoNr + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankName + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + lMOLOMitarbeiterAuszahlung.AMAMASWIFTAdresse + ")";
                                                            lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                            break;
                                                        }
                                                    default:
                                                        {
                                                            lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFinanzInstitut;
                                                            lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_auf + " " + AOResource.TXT_IBAN + " " + lMOLOMitarbeiterAuszahlung.AMAMAIBAN;
                                                            if (!string.IsNullOrEmpty(lMOLOMitarbeiterAuszahlung.AMAMABankName))
                                                            {
                                                                lStrAuszahlungsBezeichnung = lStrAuszahlungsBezeichnung + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankName;
                                                            }
                                                            if (!string.IsNullOrEmpty(lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt))
                                                            {
                                                                lStrAuszahlungsBezeichnung = lStrAuszahlungsBezeichnung + ", " + lMOLOMitarbeiterAuszahlung.AMAMABankLandPlzOrt;
                                                            }
                                                            lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Unbestimmte Zahlungsadresse
                                            lAuszahlungLevel2.NodeBitmapImage = (System.Windows.Media.Imaging.BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFinanzInstitutUnbestimmt;
                                            // Here the amount is formatted without the
                                            // foreign-currency suffix, and no KeyID is assigned to
                                            // the node, so it keeps its unset value.
                                            lStrAuszahlungsBetrag = string.Format("{0:n}", lLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag);
                                            lStrAuszahlungsBezeichnung = AOResource.TXT_Fr + " " + lStrAuszahlungsBetrag + " " + AOResource.TXT_Zahladresse_unbestimmt;
                                            lAuszahlungLevel2.NodeBezeichnung = lStrAuszahlungsBezeichnung;
                                        }

                                        // Add Level2 to Level1
                                        lAuszahlungLevel1.ListLevel2.Add(lAuszahlungLevel2);
                                    }
                                }

                                // Add Level1 to TreeView
                                ListTreeViewAuszahlung.Add(lAuszahlungLevel1);
                            }
                        }
                    }
                }
                // Sent after every rebuild, including when the header was null, so that a
                // recipient can act on the refreshed tree. An exception earlier in the try block
                // skips this send.
                WeakReferenceMessenger.Default.Send(new AOMessage.ExpandAuszahlungUCLohndatenMitarbeiterViewMessage());
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
            }
        }

        /// <summary>
        /// Passes the same four-field employee key to
        /// AMADBLOLohndatenMitarbeiterAuszahlung.LoeschenNurProvisorische. A null header does
        /// nothing and does not change the cursor.
        /// </summary>
        private void LohndatenMitarbeiterAuszahlungLoeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pLohndatenKopf != null)
            {
                try
                {
                    // The wait cursor is set before the database call. Nothing in this method sets
                    // it back.
                    AALGlobal.SetMouseCursorToWait();

                    AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr
                       ,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID
                       ,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr
                       ,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    };
                    AMADBLOLohndatenMitarbeiterAuszahlung.LoeschenNurProvisorische(pContextMandantLohn, lLohndatenMitarbeiter);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
                }
            }
        }

        /// <summary>
        /// The tree state lives with whatever receives this message, not in the view model. This
        /// method only broadcasts the request, and any send failure is logged.
        /// </summary>
        public void SaveStateTreeView()
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new AOMessage.TreeViewSaveStateAuszahlungUCLohndatenMitarbeiterViewMessage());
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
            }
        }

        /// <summary>
        /// Counterpart of SaveStateTreeView. Whether the restore runs before or after
        /// LohndatenAuszahlungLesenNeu is decided by the callers, since this method only sends the
        /// request.
        /// </summary>
        public void LoadStateTreeView()
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new AOMessage.TreeViewLoadStateAuszahlungUCLohndatenMitarbeiterViewMessage());
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true); // Benutzeravisierung unterdrücken
            }
        }

        /// <summary>
        /// Always allows the delete command, for any row including null. Any check on the row's
        /// status has to happen in the command's execute path.
        /// </summary>
        public bool AuszahlungLoeschenCanExecute(AuszahlungLevel1 pRowData)
        {
            return true;
        }
    }
}
