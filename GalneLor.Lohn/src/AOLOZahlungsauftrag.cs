/*
 * Builds an ISO 20022 pain.001 credit transfer document for one stored payment order and writes it
 * to an XML file the user picks. Create_AuszahlungsXML_pain_001 shows the save dialog, then calls
 * CreateXML_PaymentDocument. That method reloads the order with its payouts, gets the group header
 * from GetPaymentDocumentHeader and the payment blocks from GetPaymentInformation.
 * GetPaymentInformation merges salary payouts and advances into one list through
 * AuszahlungenInStruktur, groups the list by payout date, currency and SEPA flag, and fills each
 * transaction through the small Get* helpers. Failures travel back up as Abbruch flags with
 * messages; each method catches and logs its own exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using DevExpress.Xpf.Dialogs;

using global::GalneLor.Datenbank;
using global::GalneLor.Global;
using global::GalneLor.Model;
using global::GalneLor.Report;
using global::GalneLor.Resources.Resources;
using global::GalneLor.Utilities;
using global::GalneLor.Utilities.Pain_001.V03;


namespace GalneLor.Lohn
{
#nullable enable
    /// <summary>
    /// Holds only static methods and keeps no state of its own. The methods share data only through
    /// parameters and the AALGlobal values they read: the current client ID, the cached payroll
    /// client record GLMandantLohn and the connection strings for the client, application and
    /// system databases. Each method that needs a database opens and disposes its own context,
    /// except the helpers that receive the payroll context from GetPaymentInformation.
    /// </summary>
    public class AOLOZahlungsauftrag
    {
        #region Xml Auszug

        #region Xml Auszug - Schnittstelle

        /// <summary>
        /// Runs the whole export for the UI. The returned AALStrukVerarbeitung gets Abbruch set
        /// when the user cancels the dialog, when the dialog returns an empty file name, when the
        /// document builder aborts (its messages are copied over), or when an exception is thrown.
        /// pZahlungsAuftrag is only used for its ID; the order and its payouts are reloaded from
        /// the database in CreateXML_PaymentDocument.
        /// </summary>
        public static AALStrukVerarbeitung Create_AuszahlungsXML_pain_001(string pFilename, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            // Every failure branch below sets Abbruch on this object. The path that saves the file
            // leaves it as constructed.
            AALStrukVerarbeitung pVerarbeitung = new AALStrukVerarbeitung();
            AMAMOLOMandantLohn? mandantLohn = null;
            try
            {
                string filename = AOResource.TXT_Zahlungsauftrag;
                string initialDirectory = string.Empty;

                DXSaveFileDialog diaSaveXML = new DXSaveFileDialog();

                // The payroll client record is needed here only for the stored export folder. When
                // no record is cached in AALGlobal.GLMandantLohn, the record with
                // AMAMLMandantLohnID 1 is read through a short-lived context. Otherwise the value
                // returned by Clone on the cached record is used.
                if (AALGlobal.GLMandantLohn == null)
                {
                    using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                        AMAMOLOMandantLohn suche = new AMAMOLOMandantLohn();
                        suche.AMAMLMandantLohnID = 1;
                        mandantLohn = AMADBLOMandantLohn.SelectOneLight(contextMandantLohn, suche);
                    }
                }
                else
                {
                    mandantLohn = AALGlobal.GLMandantLohn.Clone<AMAMOLOMandantLohn>();
                }

                // A missing client record or an empty AMAMLZahlungsauftragPfad leaves
                // initialDirectory empty, so the dialog opens in its own default folder.
                if (mandantLohn != null)
                {
                    if (!string.IsNullOrEmpty(mandantLohn.AMAMLZahlungsauftragPfad))
                    {
                        initialDirectory = mandantLohn.AMAMLZahlungsauftragPfad;
                    }
                }

                diaSaveXML.InitialDirectory = initialDirectory;
                diaSaveXML.Filter = "xml files (*.xml)|*.xml";
                diaSaveXML.FilterIndex = 2;
                diaSaveXML.RestoreDirectory = true;
                diaSaveXML.Title = AOResource.TXT_Elektronischen_Zahlungsauftrag_speichern;

                // The suggested file name is the resource text, then "_", then the caller's text
                // cleaned for use as a file name. Colons are removed because Windows does not
                // allow them in file names, and " - " becomes "_". For example, "Mai - Juni: A"
                // becomes "Mai - Juni A" and then "Mai_Juni A". An empty or null pFilename leaves
                // the resource text on its own.
                if (!string.IsNullOrEmpty(pFilename))
                {
                    pFilename = pFilename.Replace(":", "");
                    pFilename = pFilename.Replace(" - ", "_");
                    filename += "_" + pFilename;
                }
                diaSaveXML.FileName = filename;

#pragma warning disable CS8604 // Mögliches Nullverweisargument.
                #region dialog = true

                // The cursor is reset before the modal dialog so it is not shown as busy while the
                // user picks a file. The wait cursor is set only after the user confirms, and the
                // finally block resets it on every path, including exceptions.
                AALGlobal.SetMouseCursorToNull();
                // ShowDialog returns a nullable bool. Only an explicit true counts as
                // confirmation; false and null both take the cancel branch, which sets Abbruch.
                if (diaSaveXML.ShowDialog() == true)
                {
                    if (!string.IsNullOrEmpty(diaSaveXML.FileName))
                    {
                        AALGlobal.SetMouseCursorToWait();

                        // This request object is the only input CreateXML_PaymentDocument gets.
                        // MandantID selects the client record in the application database, which
                        // supplies the initiating party and debtor names. Erstellungdatum becomes
                        // the header's CreDtTm. SoftwareName and Version go into the initiating
                        // party's contact details.
                        AALStrukCreatePaymentXML pCreatePaymentDocumentXML = new AALStrukCreatePaymentXML();
                        pCreatePaymentDocumentXML.MandantID = AALGlobal.GLAktuelleMandantenID;
                        pCreatePaymentDocumentXML.ZahlungsAuftragID = pZahlungsAuftrag.AMAZAZahlungsAuftragID;
                        pCreatePaymentDocumentXML.SoftwareName = "GalneLor";
                        pCreatePaymentDocumentXML.Version = "1.3.6";
                        pCreatePaymentDocumentXML.Erstellungdatum = DateTime.Now;

                        AALTestGetPaymentDocument doc = CreateXML_PaymentDocument(pCreatePaymentDocumentXML);

                        // The file is written only when the builder reports no abort and actually
                        // returned a document. An abort copies the builder's messages so the
                        // caller can show why nothing was saved.
                        if (doc.Verarbeitung.Abbruch == false)
                        {
                            if (doc.PaymentDocument != null)
                            {
                                doc.PaymentDocument.SaveToFile(diaSaveXML.FileName);
                            }
                        }
                        else
                        {
                            pVerarbeitung.Abbruch = true;
                            pVerarbeitung.ListMessages.AddRange(doc.Verarbeitung.ListMessages);
                        }
                    }
                    else
                    {
                        pVerarbeitung.Abbruch = true;
                    }
                }
                else
                {
                    pVerarbeitung.Abbruch = true;
                }

                #endregion
#pragma warning restore CS8604 // Mögliches Nullverweisargument.
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported to the caller as Abbruch.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                pVerarbeitung.Abbruch = true;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

            return pVerarbeitung;
        }

        #endregion

        #region CreateXML

        /// <summary>
        /// Builds the document in a fixed order: check the request, load the order with its payout
        /// details, build the header, and only then build the payment blocks. An abort at any step
        /// returns the result with Abbruch set, and the messages for the missing request or the
        /// missing order are added here. PaymentDocument is created only after the header succeeds,
        /// so a header failure always returns with no document.
        /// </summary>
        public static AALTestGetPaymentDocument CreateXML_PaymentDocument(AALStrukCreatePaymentXML pCreatePaymentDocumentXML)
        {
            AALTestGetPaymentDocument pDocument = new AALTestGetPaymentDocument();
            try
            {
                // This payroll-client context serves only the order lookup. GetPaymentInformation
                // opens a separate context of its own for the debit account and the payout
                // details.
                using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                    #region Imputcontrolle

                    if (pCreatePaymentDocumentXML == null)
                    {
                        pDocument.Verarbeitung.Abbruch = true;
                        pDocument.Verarbeitung.ListMessages.Add("Die Imputparameter für die Funktion zum erstellen des Zahlungsauftrags-XML's sind leer.");
                        return pDocument;
                    }

                    #endregion

                    #region Zahlungsauftrag von der Datenbank holen

                    // The search object carries only the order ID. AuszahlungenInStruktur later
                    // reads ListLohndatenMitarbeiterAuszahlung and ListMitarbeiterVorschuss from
                    // the returned object, so payouts reach the XML only when this query has
                    // loaded them.
                    AMAMOLOZahlungsAuftrag? zahlungsAuftrag = AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(contextMandantLohn, new AMAMOLOZahlungsAuftrag() { AMAZAZahlungsAuftragID = pCreatePaymentDocumentXML.ZahlungsAuftragID });

                    #endregion

                    #region Imputcontrolle

                    if (zahlungsAuftrag == null)
                    {
                        pDocument.Verarbeitung.Abbruch = true;
                        pDocument.Verarbeitung.ListMessages.Add("Der Zahlungsauftrag wurde auf der Datenbank nicht gefunden.");
                        return pDocument;
                    }

                    #endregion

#pragma warning disable CS8604 // Mögliches Nullverweisargument.

                    #region GetPaymentDocumentHeader

                    AALTestGetPaymentDocumentHeader documentHeader = GetPaymentDocumentHeader(pCreatePaymentDocumentXML, zahlungsAuftrag);

                    // The payment information blocks are built only when the header succeeded. If
                    // the header fails, PaymentDocument stays null and the abort is passed on, so
                    // the caller saves nothing.
                    if (documentHeader.Verarbeitung.Abbruch == false)
                    {
                        // A fresh Verarbeitung replaces the one created with pDocument. Abbruch is
                        // set on it below only if the payment blocks abort.
                        pDocument.Verarbeitung = new AALStrukVerarbeitung();
                        pDocument.PaymentDocument = new Document();
                        pDocument.PaymentDocument.CstmrCdtTrfInitn = new CustomerCreditTransferInitiationV03CH();
                        // The header built by GetPaymentDocumentHeader is attached as GrpHdr as it
                        // is. NbOfTxs and CtrlSum come from stored order fields and are not
                        // recomputed from the blocks added below.
                        pDocument.PaymentDocument.CstmrCdtTrfInitn.GrpHdr = documentHeader.PaymentDocumentHeader;

                        #region GetPaymentInformation

                        AALTestGetPaymentInformation paymentInformation = GetPaymentInformation(pCreatePaymentDocumentXML, zahlungsAuftrag);
                        // If building the blocks is aborted, the abort and its messages are passed
                        // on, so the caller writes no file. If it returns no list, the document
                        // keeps its header but has no PmtInf.
                        if (paymentInformation.Verarbeitung.Abbruch == false && paymentInformation != null && paymentInformation.ListPaymentInformation != null)
                        {
                            pDocument.PaymentDocument.CstmrCdtTrfInitn.PmtInf = new List<PaymentInstructionInformation3CH>();
                            pDocument.PaymentDocument.CstmrCdtTrfInitn.PmtInf.AddRange(paymentInformation.ListPaymentInformation);
                        }
                        else if (paymentInformation.Verarbeitung.Abbruch == true)
                        {
                            pDocument.Verarbeitung.Abbruch = true;
                            pDocument.Verarbeitung.ListMessages.AddRange(paymentInformation.Verarbeitung.ListMessages);
                        }

                        #endregion

                    }
                    else
                    {
                        // GetPaymentDocumentHeader sets Abbruch only in its exception handler and
                        // adds no message, so this copy carries whatever messages that result
                        // object already holds.
                        pDocument.Verarbeitung.Abbruch = true;
                        pDocument.Verarbeitung.ListMessages.AddRange(documentHeader.Verarbeitung.ListMessages);
                    }

                    #endregion

#pragma warning restore CS8604 // Mögliches Nullverweisargument.
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                // If the exception is thrown after PaymentDocument was assigned, the document
                // object may still be set. The caller checks Abbruch before PaymentDocument, so no
                // file is written in that case.
                pDocument.Verarbeitung.Abbruch = true;
            }

            return pDocument;
        }

        #endregion

        #region CreateXML - GetPaymentDocumentHeader

        /// <summary>
        /// Returns a result whose PaymentDocumentHeader is set only when both arguments are
        /// non-null and no exception occurs. Abbruch is set only by the catch block. When an
        /// argument is null, the method returns neither a header nor an abort.
        /// </summary>
        public static AALTestGetPaymentDocumentHeader GetPaymentDocumentHeader(AALStrukCreatePaymentXML pCreatePaymentDocumentXML, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            AALTestGetPaymentDocumentHeader pTest = new AALTestGetPaymentDocumentHeader();
            GroupHeader32CH? header = null;
            try
            {
                if (pCreatePaymentDocumentXML != null && pZahlungsAuftrag != null)
                {
                    header = new GroupHeader32CH();
                    // MsgId comes from the GUID field stored on the order, converted with the
                    // FIN35x character set. Rebuilding the same order therefore produces the same
                    // message ID.
                    header.MsgId = pZahlungsAuftrag.AMAZAISO20022GuidZahlID.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN35x);
                    // A null creation date becomes the default DateTime value rather than causing
                    // an error.
                    header.CreDtTm = pCreatePaymentDocumentXML.Erstellungdatum.GetValueOrDefault();
                    // The transaction count is the stored AMAZAAnzahlZahlungen as text, and null
                    // gives "0". It matches the file only if the stored count equals the number of
                    // CdtTrfTxInf entries that GetPaymentInformation produces.
                    header.NbOfTxs = pZahlungsAuftrag.AMAZAAnzahlZahlungen.GetValueOrDefault().ToString(); //Int32? -> string, also die Anzahl an CreditTransferTransactionInformation10CH //AMAZATotalBetragFW -> Summe aller Zahlungsposten bezogen auf deren Währung
                    // With the XmlSerializer Specified pattern, CtrlSum is written only when
                    // CtrlSumSpecified is true. Setting it here always emits the control sum,
                    // which is the stored foreign-currency total (0 when null).
                    header.CtrlSumSpecified = true;
                    header.CtrlSum = pZahlungsAuftrag.AMAZATotalBetragFW.GetValueOrDefault(); // 16,2 //

                    #region PartyIdentification32CH_NameAndId

                    if (header.InitgPty == null)
                    {
                        header.InitgPty = new PartyIdentification32CH_NameAndId();
                    }

                    // The initiating party name comes from the client record in the application
                    // database, looked up by the MandantID from the request, not by the order.
                    AAPMOMandant? mandant = null;

                    using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(context);

                        var suche = new AAPMOMandant();
                        suche.AAPMAMandantID = pCreatePaymentDocumentXML.MandantID;
                        mandant = AAPDBMandant.SelectOne(context, suche);
                    }

                    if (mandant != null)
                    {
                        // Name rule: a non-empty company name wins; otherwise first name plus " "
                        // plus surname; otherwise the surname alone. For example, no company name,
                        // first name " V " and surname "N " gives "V N". If no client is found,
                        // InitgPty.Nm stays unset. A null surname in the last two branches makes
                        // Trim throw, which ends in the catch with Abbruch set.
                        string weiteres = AOResource.TXT_Unbekannt;
                        if (!string.IsNullOrEmpty(mandant.AAPMAFirmenname))
                        {
                            weiteres = mandant.AAPMAFirmenname.Trim();
                        }
                        else if (!string.IsNullOrEmpty(mandant.AAPMAVorname))
                        {
                            weiteres = mandant.AAPMAVorname.Trim() + " " + mandant.AAPMAName.Trim();
                        }
                        else
                        {
                            weiteres = mandant.AAPMAName.Trim();
                        }

                        header.InitgPty.Nm = weiteres.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED70FIXED35
                    }

                    if (header.InitgPty.CtctDtls == null)
                    {
                        header.InitgPty.CtctDtls = new ContactDetails2CH();
                    }

                    // The contact details carry the software name and version from the request,
                    // not a person. Both are passed through the FIN4x35 conversion.
                    header.InitgPty.CtctDtls.Nm = pCreatePaymentDocumentXML.SoftwareName.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); // 70
                    header.InitgPty.CtctDtls.Othr = pCreatePaymentDocumentXML.Version.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);

                    #endregion

                    pTest.PaymentDocumentHeader = header;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                pTest.Verarbeitung.Abbruch = true;
            }

            return pTest;
        }

        #endregion

        #region CreateXML - GetPaymentInformation

        /// <summary>
        /// Produces one PmtInf block for each distinct combination of payout date, currency and
        /// SEPA flag. Each block has at least one transaction, because the blocks and their members
        /// come from the same list and match on the same three keys. The method aborts with a
        /// message when the order or its debit account is missing, and without a message when
        /// AuszahlungenInStruktur fails or an exception is thrown. An order with no payouts returns
        /// without abort, and ListPaymentInformation stays null.
        /// </summary>
        public static AALTestGetPaymentInformation GetPaymentInformation(AALStrukCreatePaymentXML pCreatePaymentDocumentXML, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            AALTestGetPaymentInformation pTest = new AALTestGetPaymentInformation();
            List<AALAuszahlungXML>? listAuszahlungXML = null;
            try
            {
                #region Imputcontrolle

                if (pZahlungsAuftrag == null)
                {
                    pTest.Verarbeitung.Abbruch = true;
                    pTest.Verarbeitung.ListMessages.Add("Der Zahlungsauftrag wurde auf der Datenbank nicht gefunden.");
                    return pTest;
                }
                #endregion

                using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                    #region Belastungskonto von der Datenbank holen

                    // The debit account is read by the order's AMAFIKID. A null ID is replaced by
                    // the type's default value, and the result then decides, through the null
                    // check below, whether the method aborts.
                    AMAMOLOFinanzInstitutKonto? finInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(contextMandantLohn, new AMAMOLOFinanzInstitutKonto { AMAFIKID = pZahlungsAuftrag.AMAFIKID ?? default }, null); //Belastungkonto

                    #endregion
                    #region Imputcontrolle

                    if (finInstitutKonto == null)
                    {
                        pTest.Verarbeitung.Abbruch = true;
                        pTest.Verarbeitung.ListMessages.Add("Das Belastungskonto für den Zahlungsauftrag wurde auf der Datenbank nicht gefunden.");
                        return pTest;
                    }

                    #endregion

                    #region Auszahlung in Stuktur gruppieren

                    // Returns null on error. In that case no block is built and the method returns
                    // with Abbruch and no list.
                    listAuszahlungXML = AuszahlungenInStruktur(contextMandantLohn, pZahlungsAuftrag);
                    if (listAuszahlungXML == null)
                        pTest.Verarbeitung.Abbruch = true;

                    #endregion

                    if (listAuszahlungXML != null)
                    {
#pragma warning disable CS8603 // Mögliche Nullverweisrückgabe.
                        {
                            // Blocks are ordered by date, then by currency. SEPA is not a sort
                            // key, so two groups with the same date and currency but different
                            // SEPA flags keep GroupBy's first-appearance order; OrderBy and ThenBy
                            // are stable. For example, payouts (D1,CHF,no), (D1,EUR,yes),
                            // (D1,EUR,no), (D0,CHF,no) give the blocks D0-CHF, D1-CHF,
                            // D1-EUR-SEPA, D1-EUR.
                            var group = listAuszahlungXML.GroupBy(g => new
                            {
                                g.AuszahlungsDatum,
                                g.Waehrung,
                                g.SEPA
                            })
                                                        .Select(s => new
                                                        {
                                                            s.Key
                                                        })
                                                        .OrderBy(o => o.Key.AuszahlungsDatum)
                                                        .ThenBy(o => o.Key.Waehrung)
                                                        .ToList();

                            if (group != null)
                            {
                                foreach (var item in group)
                                {
                                    PaymentInstructionInformation3CH paymentInformation = new PaymentInstructionInformation3CH();

                                    // A null group date or SEPA flag is passed on as the default
                                    // DateTime value or false. The ID therefore always has its
                                    // fixed BLVL layout, with either "-SEPA" or the currency as
                                    // its last part.
                                    paymentInformation.PmtInfId = SetLevelBPaymentInformationIdentification(pZahlungsAuftrag, item.Key.AuszahlungsDatum.GetValueOrDefault(), item.Key.SEPA.GetValueOrDefault(), item.Key.Waehrung); // Messages12.121 //

                                    paymentInformation.PmtMtd = PaymentMethod3Code.TRF; //Auszahlungsverfahren Überweisung PaymentMethod3Code //Codes für die Auszahlung, für unser Programm immer TRF

                                    #region Avisierung

                                    // Maps the order's advice setting onto batch booking.
                                    // VorgabenEinstellungenFinanzinstituts clears
                                    // BtchBookgSpecified, so the element is left out and the
                                    // bank's setting applies. Both Einzel values give false,
                                    // meaning individual booking, and the three Sammelbuchung
                                    // values give true. Any other value, including null, leaves
                                    // both properties as the constructor set them.
                                    if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.VorgabenEinstellungenFinanzinstituts)
                                    {
                                        paymentInformation.BtchBookgSpecified = false;
                                    }
                                    else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige
                                          || pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelMitAnzeige)
                                    {
                                        paymentInformation.BtchBookgSpecified = true;
                                        paymentInformation.BtchBookg = false; // false bedeutet einzelverbucht
                                    }
                                    else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungKeineAnzeige
                                          || pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungOhneDetails
                                          || pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungMitDetails)
                                    {
                                        paymentInformation.BtchBookgSpecified = true;
                                        paymentInformation.BtchBookg = true;
                                    }

                                    #endregion

                                    #region PaymentInstructionInformation3CH -> PaymentTypeInformation19CH

                                    // PmtTpInf is created only for SEPA blocks or confidential
                                    // orders. The two blocks below dereference it, and each is
                                    // guarded by one of these same conditions, so it always exists
                                    // when they run. Removing either condition here without
                                    // changing the block that depends on it would cause a null
                                    // dereference.
                                    if (item.Key.SEPA == true || pZahlungsAuftrag.AMAZAVertrauchlicheDaten == true)
                                    {
                                        paymentInformation.PmtTpInf = new PaymentTypeInformation19CH();
                                    }

                                    // SEPA blocks get the service level "SEPA" and a block-level
                                    // ChrgBr. Because of the later assignment, the value emitted
                                    // is SLEV. GetChargeBearer sets no transaction-level charge
                                    // bearer for these payouts, since they are IBANAusland in EUR.
                                    if (item.Key.SEPA == true)
                                    {
                                        paymentInformation.PmtTpInf.SvcLvl = new ServiceLevel8Choice();
                                        paymentInformation.PmtTpInf.SvcLvl.Item = "SEPA";
                                        paymentInformation.ChrgBr = ChargeBearerType1Code.DEBT;
                                        paymentInformation.ChrgBr = ChargeBearerType1Code.SLEV; //Ref=Messages12.541 Die Spesenpositionen können auf dem BEICHTHXXXX nicht gesetzt werden, solange das SEPA Flag auf "true" steht.
                                        paymentInformation.ChrgBrSpecified = true;
                                    }

                                    // A confidential order marks every block with category purpose
                                    // SALA, whether or not it is a SEPA block.
                                    if (pZahlungsAuftrag.AMAZAVertrauchlicheDaten == true)
                                    {
                                        paymentInformation.PmtTpInf.CtgyPurp = new CategoryPurpose1CH_Code();
                                        paymentInformation.PmtTpInf.CtgyPurp.Cd = "SALA";
                                    }

                                    #endregion


                                    // Every transaction in a block shares this requested execution
                                    // date. A null group date becomes the default DateTime value.
                                    paymentInformation.ReqdExctnDt = item.Key.AuszahlungsDatum.GetValueOrDefault();

                                    #region Debitor

                                    paymentInformation.Dbtr = new PartyIdentification32CH();

                                    // The debtor name comes either from the client record, using
                                    // the same name rule as the header and re-read from the
                                    // application database for each block, or from the account
                                    // holder name stored on the debit account. If the client
                                    // record is not found, the untranslated resource text for
                                    // unknown is used instead.
                                    if (finInstitutKonto.AMAFIKAdresseVonUnternehmen)
                                    {
                                        AAPMOMandant? mandant = null;

                                        using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                                        {
                                            AOApplikationContextCore.CheckDbConnectionOpen(context);

                                            var suche = new AAPMOMandant();
                                            suche.AAPMAMandantID = pCreatePaymentDocumentXML.MandantID;
                                            mandant = AAPDBMandant.SelectOne(context, suche);
                                        }

                                        if (mandant != null)
                                        {
                                            string weiteres = AOResource.TXT_Unbekannt;
                                            if (!string.IsNullOrEmpty(mandant.AAPMAFirmenname))
                                            {
                                                weiteres = mandant.AAPMAFirmenname.Trim();
                                            }
                                            else if (!string.IsNullOrEmpty(mandant.AAPMAVorname))
                                            {
                                                weiteres = mandant.AAPMAVorname.Trim() + " " + mandant.AAPMAName.Trim();
                                            }
                                            else
                                            {
                                                weiteres = mandant.AAPMAName.Trim();
                                            }

                                            paymentInformation.Dbtr.Nm = weiteres.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED70FIXED35
                                        }
                                        else
                                        {
                                            paymentInformation.Dbtr.Nm = AOResource.TXT_Unbekannt;
                                        }
                                    }
                                    else
                                    {
                                        paymentInformation.Dbtr.Nm = finInstitutKonto.AMAFIKInhaberName.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED70FIXED35
                                    }

                                    #endregion

                                    #region Debitor Account IBAN

                                    // The debit account is identified only by its IBAN, passed
                                    // through the FIN4x35 conversion.
                                    paymentInformation.DbtrAcct = new CashAccount16CH_IdTpCcy();
                                    paymentInformation.DbtrAcct.Id = new AccountIdentification4ChoiceCH();
                                    paymentInformation.DbtrAcct.Id.Item = finInstitutKonto.AMAFIKIBAN.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); // Messages12.193 //

                                    // The account type code depends on the advice setting:
                                    // EinzelKeineAnzeige and SammelbuchungKeineAnzeige give NOA,
                                    // EinzelMitAnzeige gives SIA, SammelbuchungOhneDetails gives
                                    // CND and SammelbuchungMitDetails gives CWD.
                                    // VorgabenEinstellungenFinanzinstituts leaves Tp out. Any
                                    // other value creates Tp but leaves its Item unset.
                                    if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung != (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.VorgabenEinstellungenFinanzinstituts)
                                    {
                                        paymentInformation.DbtrAcct.Tp = new CashAccountType2(); //NOA Normale Buchung; SIA separate, garantierte Avisierung; CND Sammelkonto belastet; CWD Sammelkonto erkannt

                                        if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige)
                                        {
                                            paymentInformation.DbtrAcct.Tp.Item = "NOA";  //NOA           Normale Buchung                        Messages12.202 ISO20022.119
                                        }
                                        else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelMitAnzeige)
                                        {
                                            paymentInformation.DbtrAcct.Tp.Item = "SIA"; //SIA           Separate, garantierte Avisierung       Messages12.202 ISO20022.92
                                        }
                                        else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungKeineAnzeige)
                                        {
                                            paymentInformation.DbtrAcct.Tp.Item = "NOA"; //NOA           Normale Buchung                        Messages12.202 ISO20022.119
                                        }
                                        else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungOhneDetails)
                                        {
                                            paymentInformation.DbtrAcct.Tp.Item = "CND"; //CND Sammelkonto belastet Messages12.202 ISO20022.93
                                        }
                                        else if (pZahlungsAuftrag.AMAZAAvisierungsSteuerung == (Int32?)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.SammelbuchungMitDetails)
                                        {
                                            paymentInformation.DbtrAcct.Tp.Item = "CWD"; // CWD Sammelkonto erkannt Messages12.202 ISO20022.94
                                        }
                                    }

                                    #endregion

                                    // The list is created on the first block. With no payouts the
                                    // loop never runs, ListPaymentInformation stays null, and
                                    // CreateXML_PaymentDocument then emits the header without
                                    // PmtInf.
                                    if (pTest.ListPaymentInformation == null)
                                    {
                                        pTest.ListPaymentInformation = new List<PaymentInstructionInformation3CH>();
                                    }

                                    #region Gruppierung auflösen; Position Laufnummer, Key KontoTyp setzen (Für BAT wird immer eine neue Positionslaufnummer gezählt

                                    #region Debitor Account Bank bestimmen

                                    // The debtor bank BIC is taken first from the head office
                                    // clearing record loaded with the debit account. Only when
                                    // that record is missing is the institution looked up by
                                    // AMAFIBCNrHauptsitz. If neither lookup yields a clearing
                                    // record, DbtrAgt keeps an empty FinInstnId.
                                    paymentInformation.DbtrAgt = new BranchAndFinancialInstitutionIdentification4CH_BicOrClrId();
                                    paymentInformation.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification7CH_BicOrClrId();
                                    bool GetBCNrVonUnternehmen = true;

                                    if (finInstitutKonto.Hauptsitz != null && finInstitutKonto.Hauptsitz.ClearingBankenstamm != null)
                                    {
                                        GetBCNrVonUnternehmen = false;
                                        paymentInformation.DbtrAgt.FinInstnId.BIC = finInstitutKonto.Hauptsitz.ClearingBankenstamm?.ASYBCBSWIFT.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                                    }

                                    if (GetBCNrVonUnternehmen) // bei der Banknummer nichts eingerichtet, versuche die Banknummer über die Bankenstämme zu holen
                                    {
                                        AMAMOLOFinanzInstitut? finInstitut = AMADBLOFinanzInstitut.SelectOne(contextMandantLohn, new AMAMOLOFinanzInstitut() { AMAFIBCNrHauptsitz = finInstitutKonto.AMAFIBCNrHauptsitz });
                                        if (finInstitut != null && finInstitut.ClearingBankenstamm != null)
                                        {
                                            paymentInformation.DbtrAgt.FinInstnId.BIC = finInstitut.ClearingBankenstamm.ASYBCBSWIFT.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                                        }
                                    }

                                    #endregion

                                    // Running number for the InstrId within this block. It is
                                    // reset for each block and incremented before use, so the
                                    // first transaction gets 1.
                                    int g = 0;

                                    #region CreditTransferTransactionInformation10CH (Adresse, Misc)
                                    //Die Sortierung wurde oben eingebaut, CreditTransferTransactionInformation10CH ist die letzte Schlaufe

                                    foreach (var auszahlungXML in listAuszahlungXML)
                                    {
                                        // Uses the same three keys as the GroupBy, with == on the
                                        // nullable date and flag and on the string. A null date,
                                        // currency or flag matches only another null, which is
                                        // exactly how the group key compared it.
                                        if (auszahlungXML.AuszahlungsDatum == item.Key.AuszahlungsDatum && auszahlungXML.Waehrung == item.Key.Waehrung && auszahlungXML.SEPA == item.Key.SEPA)
                                        {


                                            #region Payment Transactions

                                            g++;

                                            CreditTransferTransactionInformation10CH creditTransferTransactionInformation = new CreditTransferTransactionInformation10CH();
                                            creditTransferTransactionInformation.PmtId = new PaymentIdentification1();
                                            creditTransferTransactionInformation.PmtId.InstrId = SetLevelCTransferInformationIdentification(pZahlungsAuftrag, item.Key.AuszahlungsDatum.GetValueOrDefault(), item.Key.SEPA.GetValueOrDefault(), item.Key.Waehrung, g);

                                            // The EndToEndId is the GUID stored on the source
                                            // record: the salary payout line for Lohnabrechnung,
                                            // the advance for Vorschuss. A payout with any other
                                            // Herkunft gets no EndToEndId.
                                            if (auszahlungXML.Herkunft == (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                                            {
                                                creditTransferTransactionInformation.PmtId.EndToEndId = auszahlungXML.LohndatenMitarbeiterAuszahlung.AMALMAISO20022GuidEndToEndID.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN35x);
                                            }
                                            else if (auszahlungXML.Herkunft == (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Vorschuss)
                                            {
                                                creditTransferTransactionInformation.PmtId.EndToEndId = auszahlungXML.MitarbeiterVorschuss.AMAMVISO20022GuidEndToEndID.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN35x);
                                            }

                                            if (paymentInformation.CdtTrfTxInf == null)
                                            {
                                                paymentInformation.CdtTrfTxInf = new List<CreditTransferTransactionInformation10CH>();
                                            }

                                            // Amt.Item is first set to an empty amount object and
                                            // then replaced by the filled one for both known
                                            // sources. A payout with another Herkunft therefore
                                            // keeps an amount with no currency or value. A null
                                            // source amount is written as 0.
                                            creditTransferTransactionInformation.Amt = new AmountType3Choice();

                                            ActiveOrHistoricCurrencyAndAmount activeOrHistoricCurrencyAndAmount = new ActiveOrHistoricCurrencyAndAmount();
                                            creditTransferTransactionInformation.Amt.Item = new ActiveOrHistoricCurrencyAndAmount();

                                            if (auszahlungXML.Herkunft == (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                                            {
                                                activeOrHistoricCurrencyAndAmount.Ccy = auszahlungXML.LohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                                                activeOrHistoricCurrencyAndAmount.Value = auszahlungXML.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW.GetValueOrDefault();
                                                creditTransferTransactionInformation.Amt.Item = activeOrHistoricCurrencyAndAmount;
                                            }
                                            else if (auszahlungXML.Herkunft == (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Vorschuss)
                                            {
                                                activeOrHistoricCurrencyAndAmount.Ccy = auszahlungXML.MitarbeiterVorschuss.AMAMVKWrgISOCode;
                                                activeOrHistoricCurrencyAndAmount.Value = auszahlungXML.MitarbeiterVorschuss.AMAMVBetragFW.GetValueOrDefault();
                                                creditTransferTransactionInformation.Amt.Item = activeOrHistoricCurrencyAndAmount;
                                            }

                                            #region ChargeBearer

                                            // ChrgBr is written on the transaction only when
                                            // GetChargeBearer resolves a code. Otherwise
                                            // ChrgBrSpecified stays unset and the element is left
                                            // out; for SEPA blocks the block-level value then
                                            // applies.
                                            var chargeBearer = GetChargeBearer(auszahlungXML);

                                            if (chargeBearer.Verarbeitung.Abbruch == false)
                                            {
                                                creditTransferTransactionInformation.ChrgBrSpecified = true;
                                                creditTransferTransactionInformation.ChrgBr = chargeBearer.ChargeBearer;
                                            }

                                            #endregion


                                            // Each helper returns null when it has nothing to add
                                            // or catches an exception, and the serializer leaves a
                                            // null element out. GetCreditorAgent and GetCreditor
                                            // also open their own database lookups, so these four
                                            // calls are made for each transaction.
                                            creditTransferTransactionInformation.CdtrAgt = GetCreditorAgent(auszahlungXML);
                                            creditTransferTransactionInformation.Cdtr = GetCreditor(contextMandantLohn, auszahlungXML);
                                            creditTransferTransactionInformation.CdtrAcct = GetCreditorAccount(auszahlungXML);
                                            creditTransferTransactionInformation.RmtInf = GetCreditorInformation(auszahlungXML);

                                            #endregion

                                            paymentInformation.CdtTrfTxInf.Add(creditTransferTransactionInformation);
                                        }
                                    }

                                    #endregion
                                    #endregion

                                    // The block is added only after all of its transactions, so a
                                    // block is never in the list half-filled unless an exception
                                    // stops the loop. In that case the catch sets Abbruch.
                                    pTest.ListPaymentInformation.Add(paymentInformation);
                                }
                            }

                        }
#pragma warning restore CS8603 // Mögliche Nullverweisrückgabe.
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                pTest.Verarbeitung.Abbruch = true;
            }

            return pTest;
        }

        #endregion

        #region CreateXML - Hilfunktionen für GetPaymentInformation

        #region AuszahlungenInStruktur

        /// <summary>
        /// Bei Fehler wird der Wert NULL zurückgegeben
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsAuftrag"></param>
        /// <returns></returns>
        private static List<AALAuszahlungXML>? AuszahlungenInStruktur(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            // pList is assigned only at the very end, after the whole list is built and sorted.
            // Any exception before that returns null, which GetPaymentInformation treats as an
            // abort. pListAuszahlungXML collects salary payouts first and advances second, and
            // that is the order used when no sorting is configured.
            List<AALAuszahlungXML>? pList = null;
            List<AALAuszahlungXML>? pListAuszahlungXML = new List<AALAuszahlungXML>();
            AMAMOLOMandantLohn? mandantLohn = null;

            try
            {
                #region Auszahlung der Lohndaten

                if (pZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung != null)
                {
                    // Each salary payout line becomes one entry. Its currency and date come from
                    // the payout line itself, while the SEPA test below reads the linked
                    // MitarbeiterAuszahlung record. Grouping therefore uses the line's currency
                    // even when the record's currency differs.
                    foreach (var pLohndatenMitarbeiterAuszahlung in pZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung)
                    {
                        AALAuszahlungXML pAuszahlungXML = new AALAuszahlungXML();
                        pAuszahlungXML.Herkunft = (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Lohnabrechnung;
                        pAuszahlungXML.Waehrung = pLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                        pAuszahlungXML.AuszahlungsDatum = pLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum;

                        pAuszahlungXML.LohndatenMitarbeiterAuszahlung = pLohndatenMitarbeiterAuszahlung;
                        pAuszahlungXML.MitarbeiterAuszahlung = pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung;
                        pAuszahlungXML.SEPA = false;
                        // A payout counts as SEPA only when a payout record is linked, its type is
                        // IBANAusland, its fee rule is Gebuehrenteilung and the record's currency
                        // is exactly "EUR". For example, IBANAusland in EUR with
                        // ZuLastenAuftraggeber stays non-SEPA and goes into the EUR currency block
                        // instead.
                        if (pAuszahlungXML.MitarbeiterAuszahlung != null && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.Gebuehrenteilung && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "EUR")
                        {
                            pAuszahlungXML.SEPA = true;
                        }

                        #region Sortierung

                        if (pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter != null)
                        {
                            pAuszahlungXML.SortPersonalnummer = pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter.AMALMPersonalnummer;
                        }

                        // Sort keys are filled for every entry but are used only when the client's
                        // sort setting asks for them. SortPersonalnummer and SortNameBeguenstigten
                        // stay unset when the employee record is missing.
                        pAuszahlungXML.SortBetrag = pLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;

                        // The sort name is surname plus first name when the employee's address is
                        // used or no payout record is linked, otherwise the beneficiary name.
                        // Entries with no employee record keep the default sort values.
                        if (pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung == null || pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                        {
                            if (pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter != null)
                            {
                                pAuszahlungXML.SortNameBeguenstigten = pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter.AMALMName + " " + pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter.AMALMVorname;
                            }
                        }
                        else
                        {
                            pAuszahlungXML.SortNameBeguenstigten = pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMABeguenstigteName;
                        }
                        #endregion

                        pListAuszahlungXML.Add(pAuszahlungXML);
                    }
                }

                #endregion

                #region Auszahlung der Vorschüsse

                if (pZahlungsAuftrag.ListMitarbeiterVorschuss != null)
                {
                    // Advances are mapped like salary payouts, but take their date from
                    // AMAMVAusRueckZahlungdatum and their currency from AMAMVKWrgISOCode. They
                    // become Vorschuss entries, so GetPaymentInformation reads their amount and
                    // EndToEndId from MitarbeiterVorschuss.
                    foreach (var pMitarbeiterVorschuss in pZahlungsAuftrag.ListMitarbeiterVorschuss)
                    {
                        AALAuszahlungXML pAuszahlungXML = new AALAuszahlungXML();
                        pAuszahlungXML.Herkunft = (Int32)AALAuszahlungXML.AALEnumAuszahlungHerkunft.Vorschuss;
                        pAuszahlungXML.Waehrung = pMitarbeiterVorschuss.AMAMVKWrgISOCode;
                        pAuszahlungXML.AuszahlungsDatum = pMitarbeiterVorschuss.AMAMVAusRueckZahlungdatum;

                        pAuszahlungXML.MitarbeiterVorschuss = pMitarbeiterVorschuss;
                        pAuszahlungXML.MitarbeiterAuszahlung = pMitarbeiterVorschuss.MitarbeiterAuszahlung;
                        pAuszahlungXML.SEPA = false;
                        if (pAuszahlungXML.MitarbeiterAuszahlung != null && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.Gebuehrenteilung && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "EUR")
                        {
                            pAuszahlungXML.SEPA = true;
                        }

                        #region Sortierung

                        if (pMitarbeiterVorschuss.Mitarbeiter != null)
                        {
                            pAuszahlungXML.SortPersonalnummer = pMitarbeiterVorschuss.Mitarbeiter.AMAMIPersonalnummer;
                        }

                        pAuszahlungXML.SortBetrag = pMitarbeiterVorschuss.AMAMVBetragFW;

                        // Same sort name rule as for salary payouts: the employee's surname and
                        // first name from the Mitarbeiter record when the employee address is used
                        // or no payout record is linked, otherwise the beneficiary name.
                        if (pMitarbeiterVorschuss.MitarbeiterAuszahlung == null || pMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                        {
                            if (pMitarbeiterVorschuss.Mitarbeiter != null)
                            {
                                pAuszahlungXML.SortNameBeguenstigten = pMitarbeiterVorschuss.Mitarbeiter.AMAMIName + " " + pMitarbeiterVorschuss.Mitarbeiter.AMAMIVorname;
                            }
                        }
                        else
                        {
                            pAuszahlungXML.SortNameBeguenstigten = pMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMABeguenstigteName;
                        }
                        #endregion

                        pListAuszahlungXML.Add(pAuszahlungXML);
                    }
                }

                #endregion

                if (pListAuszahlungXML != null)
                {
                    #region Mandant holen

                    // Same client lookup as in Create_AuszahlungsXML_pain_001, but through the
                    // caller's open context. The record is only needed for the sort setting.
                    if (AALGlobal.GLMandantLohn == null)
                    {
                        AMAMOLOMandantLohn suche = new AMAMOLOMandantLohn();
                        suche.AMAMLMandantLohnID = 1;
                        mandantLohn = AMADBLOMandantLohn.SelectOneLight(pContextMandantLohn, suche);
                    }
                    else
                    {
                        mandantLohn = AALGlobal.GLMandantLohn.Clone<AMAMOLOMandantLohn>();
                    }

                    #endregion

                    if (mandantLohn != null)
                    {
                        //Nur sortieren, wenn in Lohnparametern eine Sortierung ausgewählt
                        if (mandantLohn.AMAMLZahlungsauftragSort == 1)
                        {
                            pListAuszahlungXML = new List<AALAuszahlungXML>(pListAuszahlungXML.OrderBy(o => o.SortPersonalnummer));
                        }
                        else if (mandantLohn.AMAMLZahlungsauftragSort == 2)
                        {
                            pListAuszahlungXML = new List<AALAuszahlungXML>(pListAuszahlungXML.OrderBy(o => o.SortBetrag));
                        }
                        if (mandantLohn.AMAMLZahlungsauftragSort == 3)
                        {
                            pListAuszahlungXML = new List<AALAuszahlungXML>(pListAuszahlungXML.OrderBy(o => o.SortNameBeguenstigten));
                        }
                    }

                    // The method returns a new list built from the sorted one.
                    pList = new List<AALAuszahlungXML>(pListAuszahlungXML);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pList;
        }

        #endregion


        #region PaymentDocument

        #region PaymentInformation

        #region IDENT

        //ABC-Test Messages12.121 //

        #region 2.0 IDENTIFICATION

        /// <summary>
        /// Messages12.119
        /// Unique and unambiguous identification, assigned by the account servicing institution, for the payment information block within the message.
        /// </summary>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pAuszahlungsDatum"></param>
        /// <param name="pWaehrung"></param>
        /// <returns></returns>
        private static string SetLevelBPaymentInformationIdentification(AMAMOLOZahlungsAuftrag pZahlungsauftrag, DateTime pAuszahlungsDatum, bool pSEPA, string pWaehrung)

        {
            // Returns an empty string when the order is null or an exception is caught. The order
            // is only checked for null; the ID is built from the date, the SEPA flag and the
            // currency. A SEPA block ends in "-SEPA", for example "BLVL-Y0305-SEPA", while other
            // blocks end in the currency, such as "BLVL-Y0305-CHF". A null currency leaves a
            // trailing "-".
            string pPaymentInformationIdentification = string.Empty;
            try
            {
                #region Messages12.121
                // Paymentinformation ID   
                // Messages12.121 Identification of the payment instruction
                // Die Paymentinformation, welche ausser der Gruppierung Kontoart und Auszahlungsdatum nur über die Laufnummer identifiziert werden kann.
                // Dies ist die höchste Stufe ISO-20022 für die Gruppierung welche zwingend mit einem Code user-defined wie "Normale Zahlungen" vs "Gehaeltszahlungen" gedandhalten werden muss. 
                // In Appendix 3 findet mann unter Code: "Maximum 4 digits. Pattern: [A-Z]{4,4}" vs "As agreed by the parties" = der von GalneLor bestimmte Code für die Gruppierung

                // PmtInfId , Unique identification, as assigned by a sending party, to unambiguously identify the payment information group within the message.

                // Messages12.121 - Paymentinformation ID
                // Appendix 1 sagt "Identification of the payment instruction = Identification assigned by an instructing party for the next party in the payment chain to unambiguously identify the payment instruction."
                // Appendix 3 ist genauer und zeigt mit "Identification of the payment instruction. The rules for structure of the identification are defined bilaterally between instructing party and the bank"
                // Ein Payment Information Level B = (BLVL-YYYYMMDD-Währung) bzw. (BLVL-YYYYMMDD-SEPA)
                // Payment Information ID Length is in the range of 1 and 35
                #endregion

                if (pZahlungsauftrag != null)
                {
                    // Year, month and day are appended with zero padding to four, two and two
                    // digits. Month 3 and day 5 of year Y therefore yield "BLVL-Y0305".
                    pPaymentInformationIdentification = "BLVL-" + pAuszahlungsDatum.Year.ToString("D4") + pAuszahlungsDatum.Month.ToString("D2") + pAuszahlungsDatum.Day.ToString("D2");

                    if (pSEPA)
                    {
                        pPaymentInformationIdentification = pPaymentInformationIdentification + "-SEPA";
                    }
                    else
                    {
                        pPaymentInformationIdentification = pPaymentInformationIdentification + "-" + pWaehrung;
                    }

                    pPaymentInformationIdentification = pPaymentInformationIdentification.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN35x);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pPaymentInformationIdentification;
        }

        #endregion

        #region  IDENTIFICATION

        /// <summary>
        /// Messages12.149
        /// Unique identification, as assigned by the sending party, to unambiguously identify the instruction.
        /// </summary>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pAuszahlungsDatum"></param>
        /// <param name="pWaehrung"></param>
        /// <returns></returns>
        private static string SetLevelCTransferInformationIdentification(AMAMOLOZahlungsAuftrag pZahlungsauftrag, DateTime pAuszahlungsDatum, bool pSEPA, string pWaehrung, int pLaufNr)
        {
            // Builds the transaction InstrId like the block ID, but with the prefix CLVL and a
            // final running number. It returns an empty string when the order is null or an
            // exception is caught. pLaufNr comes from the counter in GetPaymentInformation, so
            // numbering restarts at 1 in every block.
            string pInstructionID = string.Empty;
            try
            {
                #region Messages12.149
                // 35 Instruction ID Length ist in the range of 1 and 35
                // Instruction ID           
                // Messages12.149 Instruction identification Unique identification assigned by the sending party 
                // to unambigously identify the instruction within the scope of, for example, the message 
                // or the payment information block. 
                // This instruction ID is not forwarded from one party to the other along the payment chain.
                // This is a user defined identification which can be done using format based on either 
                //the generic rule for defining the instruction ID as defined in ISO 20022 UNIVERSAL ] 
                // to define any format at payment information level that best fits the payment business.
                // InstrId , A Payment Instruction can be perceived as a request from a Debtor (i.e. the originator or source of funds) to their bank to send a payment to a Creditor(i.e.a supplier or a customer of the Debtor).A Payment Instruction may contain one or more payments(Credit transfer transaction to the Creditor). The Payment Instruction Identifier we are looking at here is designed for the purpose of having an identifier where reconciliation is required between the end - to - end systems of the Debtor and the Creditor.In cross - border payments between Corporates, when a corporate Debtor, through his Debtor bank, send a payment process to a corporate Creditor, they can leverage InstrId and EndToEndId to reconcile payments between the Debtor and the Creditor.
                #endregion

                if (pZahlungsauftrag != null)
                {
                    pInstructionID = "CLVL-" + pAuszahlungsDatum.Year.ToString("D4") + pAuszahlungsDatum.Month.ToString("D2") + pAuszahlungsDatum.Day.ToString("D2");

                    if (pSEPA)
                    {
                        pInstructionID = pInstructionID + "-SEPA";
                    }
                    else
                    {
                        pInstructionID = pInstructionID + "-" + pWaehrung;
                    }

                    // pLaufNr is the running number within one block, counted from 1 by the
                    // caller. Block "CLVL-Y0305-CHF" with its third payout gives "CLVL-Y0305-CHF-3",
                    // so IDs stay distinct only while the date, currency and SEPA prefix of each
                    // block is distinct.
                    pInstructionID = pInstructionID + "-" + pLaufNr.ToString();

                    pInstructionID = pInstructionID.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN35x);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pInstructionID;
        }

        #endregion

        #endregion Hilfunktionen ende

        #region GetChargeBearer

        private static AALTestGetChargeBearer GetChargeBearerALT(AALAuszahlungXML pAuszahlungXML)
        {
            AALTestGetChargeBearer pTest = new AALTestGetChargeBearer();
            try
            {
                pTest.Verarbeitung.Abbruch = true;
                if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                {
                    if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "CHF" && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "EUR") //Auslandswährung z.B. USD
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                    }
                    else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "EUR") //Auslandswährung z.B. USD
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                    }
                    else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "CHF") //CHF Schweizer Währung 
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.DEBT;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "EUR")
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                        else
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.CRED;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return pTest;
        }

        /// <summary>
        /// Works out the transaction charge bearer from the payout record. Abbruch starts as true
        /// and means no code was found; only a matching case clears it. For IBANInland, only
        /// currencies other than CHF and EUR give SHAR. For IBANAusland, only non-EUR payouts are
        /// mapped, by fee rule: Gebuehrenteilung gives SHAR, ZuLastenAuftraggeber gives DEBT and
        /// ZuLastenBeguenstigter gives CRED. SontigesAusland uses the same fee rule mapping for any
        /// currency. A missing payout record, or a fee rule outside these three, yields no code.
        /// </summary>
        private static AALTestGetChargeBearer GetChargeBearer(AALAuszahlungXML pAuszahlungXML)
        {
            AALTestGetChargeBearer pTest = new AALTestGetChargeBearer();
            try
            {
                pTest.Verarbeitung.Abbruch = true;
                if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                {
                    if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "CHF" && pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "EUR") //Auslandswährung z.B. USD
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                    }
                    else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode != "EUR") //Auslandswährung z.B. USD
                        {
                            if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.Gebuehrenteilung)
                            {
                                pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                                pTest.Verarbeitung.Abbruch = false;
                            }
                            else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.ZuLastenAuftraggeber)
                            {
                                pTest.ChargeBearer = ChargeBearerType1Code.DEBT;
                                pTest.Verarbeitung.Abbruch = false;
                            }
                            else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.ZuLastenBeguenstigter)
                            {
                                pTest.ChargeBearer = ChargeBearerType1Code.CRED;
                                pTest.Verarbeitung.Abbruch = false;
                            }
                        }
                    }
                    else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.Gebuehrenteilung)
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.SHAR;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.ZuLastenAuftraggeber)
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.DEBT;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAGebuehrenRegelung == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.ZuLastenBeguenstigter)
                        {
                            pTest.ChargeBearer = ChargeBearerType1Code.CRED;
                            pTest.Verarbeitung.Abbruch = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return pTest;
        }

        #endregion

        #region GetCreditorAgent

        /// <summary>
        /// Returns an agent with an empty FinInstnId when no payout record is linked or the type is
        /// none of the three handled. It returns null only for a null argument or after a caught
        /// exception, and the transaction then has no CdtrAgt.
        /// </summary>
        private static BranchAndFinancialInstitutionIdentification4CH? GetCreditorAgent(AALAuszahlungXML pAuszahlungXML)
        {
            BranchAndFinancialInstitutionIdentification4CH? pCreditorAgent = null;
            AALStrukIBANNummer? pIBANKontonummer = null;
            try
            {
                if (pAuszahlungXML != null)
                {
                    BranchAndFinancialInstitutionIdentification4CH creditor = new BranchAndFinancialInstitutionIdentification4CH();
                    creditor.FinInstnId = new FinancialInstitutionIdentification7CH();
                    if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland) //KONTO
                        {
                            // Only IBANInland payouts need the system database. A system context
                            // is opened and closed for each such payout, because the bank is
                            // looked up from the clearing number contained in the employee's IBAN.
                            using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                            {
                                AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

                                pIBANKontonummer = pAuszahlungXML.MitarbeiterAuszahlung.AMAMAIBAN.GetIBANStruktur();

                                if (!string.IsNullOrWhiteSpace(pIBANKontonummer.Bankidentifikation))
                                {
                                    // The bank identifier from the IBAN is read as a number, so
                                    // leading zeros disappear; for example, "00123" becomes 123.
                                    // Non-numeric text makes Convert.ToInt32 throw, and the catch
                                    // then returns null for the whole agent.
                                    int iBankNr = Convert.ToInt32(pIBANKontonummer.Bankidentifikation);

                                    ASYMOBCBankenstamm? bankenstamm = ASYDBBCBankenstamm.SelectOne(contextSystem, iBankNr);

                                    if (bankenstamm != null)
                                    {
                                        //Schweizer Währung CHF oder EUR müssen Lt. Modellvorschrift als ClrSysId 
                                        //"Meint eine Eindeutige Identifikation für Mitglieder eines Clearing Systems und erfordern einen besonderen Code."
                                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "CHF" || pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "EUR") //CHF Schweizer Währung
                                        {
                                            // For CHF and EUR the bank is identified by clearing
                                            // system membership: clearing system ID CHBCC with the
                                            // bank's BC number from the bank master as member ID.
                                            // Other currencies get the bank's BIC instead. If the
                                            // bank is not in the master data, FinInstnId stays
                                            // empty.
                                            creditor.FinInstnId.ClrSysMmbId = new ClearingSystemMemberIdentification2();

                                            creditor.FinInstnId.ClrSysMmbId.ClrSysId = new ClearingSystemIdentification2Choice();
                                            creditor.FinInstnId.ClrSysMmbId.ClrSysId.Item = "CHBCC";
                                            creditor.FinInstnId.ClrSysMmbId.MmbId = bankenstamm.ASYBCBBCNr.ToString();
                                        }
                                        else
                                        {
                                            creditor.FinInstnId.BIC = bankenstamm.ASYBCBSWIFT.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                                        }
                                    }
                                }
                            }
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland)
                        {
                            if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAWrgISOCode == "EUR")
                            {
                                creditor.FinInstnId.BIC = pAuszahlungXML.MitarbeiterAuszahlung.AMAMASWIFTAdresse.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                            }
                            else
                            {
                                creditor.FinInstnId.BIC = pAuszahlungXML.MitarbeiterAuszahlung.AMAMASWIFTAdresse.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                            }
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland) //Auslandszahlung ohne einen Sepa oder Schweizer Konto
                        {
                            // Foreign payouts, with or without an IBAN, take the BIC straight from
                            // the SWIFT address stored on the payout record; no master data lookup
                            // is made.
                            creditor.FinInstnId.BIC = pAuszahlungXML.MitarbeiterAuszahlung.AMAMASWIFTAdresse.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //REATED20
                        }
                    }
                    pCreditorAgent = creditor;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pCreditorAgent;
        }

        #endregion

        #region GetCreditor

        /// <summary>
        /// Builds the creditor name and a postal address of up to two address lines. It returns an
        /// empty party when no payout record is linked or the employee is not found. It returns
        /// null for a null argument or when any name, address, postcode or city field is null,
        /// because Trim then throws and the catch swallows it.
        /// </summary>
        private static PartyIdentification32CH_Name? GetCreditor(AOMandantLohnContextCore pContextMandantLohn, AALAuszahlungXML pAuszahlungXML)
        {
            PartyIdentification32CH_Name? pCreditor = null;
            try
            {
                if (pAuszahlungXML != null)
                {
                    PartyIdentification32CH_Name creditor = new PartyIdentification32CH_Name();
                    if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                        {
                            // When the payout uses the employee's own address, the employee is
                            // re-read by AMAMIMitarbeiterID through the caller's payroll context,
                            // so the XML shows the address currently stored on the employee rather
                            // than one copied onto the payout record.
                            AMAMOLOMitarbeiter? pMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pAuszahlungXML.MitarbeiterAuszahlung.AMAMIMitarbeiterID });

                            //Adresse von Mitarbeiter frisch holen
                            if (pMitarbeiter != null)
                            {
                                // The name is surname, then a space, then first name. It is
                                // converted first and then cut to its first 70 characters.
                                string pName = pMitarbeiter.AMAMIName.Trim() + " " + pMitarbeiter.AMAMIVorname.Trim();

                                pName = pName.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);

                                if (pName.Length > 70)
                                {
                                    pName = pName.Substring(0, 70);
                                }
                                creditor.Nm = pName;

                                //Postadresse (PostalAddress6CH) Messages12.217
                                creditor.PstlAdr = new PostalAddress6CH();
                                // The country code is copied from the employee record through the
                                // FIN4x35 conversion. No check is made that it is a valid ISO 3166
                                // code.
                                creditor.PstlAdr.Ctry = pMitarbeiter.AMAMILandCD.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //Messages12.499 //Ländercode ISO 3166 //REATED2LatCH

                                creditor.PstlAdr.AdrLine = new List<string>();

                                string pAdressLine = string.Empty;
                                // The first address line combines the addition and the street:
                                // both present gives "c/o X, Weg 1", only the addition gives "c/o
                                // X", and only the street gives "Weg 1". When both are empty, no
                                // line is added. This line is cut to 70 characters before it is
                                // converted.
                                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIZusatz.Trim()))
                                {
                                    if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIStrasse.Trim()))
                                    {
                                        pAdressLine = pMitarbeiter.AMAMIZusatz.Trim() + ", " + pMitarbeiter.AMAMIStrasse.Trim();
                                    }
                                    else
                                    {
                                        pAdressLine = pMitarbeiter.AMAMIZusatz.Trim();
                                    }
                                }
                                else
                                {
                                    pAdressLine = pMitarbeiter.AMAMIStrasse.Trim();
                                }

                                if (!string.IsNullOrEmpty(pAdressLine))
                                {
                                    if (pAdressLine.Length > 70)
                                    {
                                        pAdressLine = pAdressLine.Substring(0, 70);
                                    }
                                    pAdressLine = pAdressLine.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);

                                    creditor.PstlAdr.AdrLine.Add(pAdressLine);
                                }

                                // The second address line is postcode, a space and city, for
                                // example "P O". It is converted first and then cut to 70
                                // characters, and it is added only when the converted text is not
                                // empty.
                                string pAdressLine2 = (pMitarbeiter.AMAMIPlz.Trim() + " " + pMitarbeiter.AMAMIOrt.Trim()).SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);
                                if (!string.IsNullOrEmpty(pAdressLine2))
                                {
                                    if (pAdressLine2.Length > 70)
                                    {
                                        pAdressLine2 = pAdressLine2.Substring(0, 70);
                                    }
                                    creditor.PstlAdr.AdrLine.Add(pAdressLine2);
                                }
                            }
                        }
                        else
                        {
                            // When the payout record does not use the employee address, the
                            // beneficiary name and address stored on the payout record are used.
                            // They follow the same line rules as the employee branch, with no
                            // extra database read.
                            string pName = pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteName.Trim().SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);
                            if (pName.Length > 70)
                            {
                                pName = pName.Substring(0, 70);
                            }
                            creditor.Nm = pName;

                            //Postadresse (PostalAddress6CH) Messages12.217
                            creditor.PstlAdr = new PostalAddress6CH();
                            creditor.PstlAdr.Ctry = pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteLandCD.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //Messages12.499 //Ländercode ISO 3166 //REATED2LatCH

                            creditor.PstlAdr.AdrLine = new List<string>();

                            string pAdressLine = string.Empty;
                            if (!string.IsNullOrEmpty(pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteZusatz.Trim()))
                            {
                                if (!string.IsNullOrEmpty(pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteStrasse.Trim()))
                                {
                                    pAdressLine = pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteZusatz.Trim() + ", " + pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteStrasse.Trim();
                                }
                                else
                                {
                                    pAdressLine = pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteZusatz.Trim();
                                }
                            }
                            else
                            {
                                pAdressLine = pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteStrasse.Trim();
                            }

                            if (!string.IsNullOrEmpty(pAdressLine))
                            {
                                if (pAdressLine.Length > 70) //Längenbegrenzung
                                {
                                    pAdressLine = pAdressLine.Substring(0, 70);
                                }
                                pAdressLine = pAdressLine.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);

                                creditor.PstlAdr.AdrLine.Add(pAdressLine);
                            }

                            string pAdressLine2 = (pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigtePlz.Trim() + " " + pAuszahlungXML.MitarbeiterAuszahlung.AMAMABeguenstigteOrt.Trim()).SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);
                            if (!string.IsNullOrEmpty(pAdressLine2))
                            {
                                if (pAdressLine2.Length > 70)
                                {
                                    pAdressLine2 = pAdressLine2.Substring(0, 70);
                                }
                                creditor.PstlAdr.AdrLine.Add(pAdressLine2);
                            }
                        }
                    }
                    pCreditor = creditor;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pCreditor;
        }

        #endregion

        #region GetCreditorAccount

        /// <summary>
        /// Returns null when no payout record is linked or when a SontigesAusland payout has no
        /// account number. IBANInland payouts put the IBAN in the account ID as stored, while
        /// IBANAusland payouts pass it through the FIN4x35 conversion first. SontigesAusland
        /// payouts use a generic identification holding the account number instead of an IBAN.
        /// </summary>
        private static CashAccount16CH_Id? GetCreditorAccount(AALAuszahlungXML pAuszahlungXML)
        {
            CashAccount16CH_Id? pCreditorAccount = null;
            try
            {
                if (pAuszahlungXML != null)
                {
                    CashAccount16CH_Id? creditor = null;
                    if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                    {
                        if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland)
                        {
                            creditor = new CashAccount16CH_Id();
                            creditor.Id = new AccountIdentification4ChoiceCH();
                            creditor.Id.Item = pAuszahlungXML.MitarbeiterAuszahlung.AMAMAIBAN;
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland)
                        {
                            creditor = new CashAccount16CH_Id();
                            creditor.Id = new AccountIdentification4ChoiceCH();
                            creditor.Id.Item = pAuszahlungXML.MitarbeiterAuszahlung.AMAMAIBAN.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); // Messages12.512 //                            
                        }
                        else if (pAuszahlungXML.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (Int32?)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland)
                        {
                            if (!string.IsNullOrEmpty(pAuszahlungXML.MitarbeiterAuszahlung.AMAMAKontoNr))
                            {
                                creditor = new CashAccount16CH_Id();
                                creditor.Id = new AccountIdentification4ChoiceCH();

                                GenericAccountIdentification1CH generic = new GenericAccountIdentification1CH();
                                generic.Id = pAuszahlungXML.MitarbeiterAuszahlung.AMAMAKontoNr.SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35);
                                creditor.Id.Item = generic;
                            }
                        }

                        if (creditor != null)
                        {
                            pCreditorAccount = creditor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pCreditorAccount;
        }

        #endregion

        #region GetCreditorInformation

        /// <summary>
        /// Adds unstructured remittance text only when the payout record has a non-empty message
        /// for the recipient. The text is trimmed and converted. In every other case null is
        /// returned and the transaction has no RmtInf.
        /// </summary>
        private static RemittanceInformation5CH? GetCreditorInformation(AALAuszahlungXML pAuszahlungXML)
        {
            RemittanceInformation5CH? pCreditorInformation = null;
            try
            {
                if (pAuszahlungXML != null)
                {
                    if (pAuszahlungXML.MitarbeiterAuszahlung != null)
                    {
                        if (!string.IsNullOrEmpty(pAuszahlungXML.MitarbeiterAuszahlung.AMAMAMitteilungEmpfaenger))
                        {
                            RemittanceInformation5CH creditor = new RemittanceInformation5CH();
                            string pBezahlgrund = String.Empty;
                            pBezahlgrund = pAuszahlungXML.MitarbeiterAuszahlung.AMAMAMitteilungEmpfaenger.Trim().SWIFTZeichensatzKonvertierung(AALGlobal.GLEnumSWIFTZeichensatz.FIN4x35); //Messages13.303
                            creditor.Ustrd = pBezahlgrund;
                            pCreditorInformation = creditor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pCreditorInformation;
        }

        #endregion

        #endregion CreateXML - Hilfunktionen für GetPaymentInformation

        #endregion

        #endregion

        #endregion
    }
}
