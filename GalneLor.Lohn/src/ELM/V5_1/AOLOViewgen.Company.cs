/*
 * Builds the company section of the salary declaration XML (CompanyType from the Brirelio
 * transmitter reference types) out of client and payroll database rows, and looks up whether a
 * recipient institution detail is flagged for transmission. GetCompany checks the client ID, then
 * calls GetCompanyDescription, GetCompanyStaff, GetCompanyInstitutions, GetCompanySalaryTotals and
 * GetCompanySalaryCounters in that order. It folds each step's Verarbeitung (Abbruch flag plus
 * messages) into one result. The staff step has to run first, because the QST canton list for
 * monthly reports, the totals and the counters are all derived from mCompanyType.Staff. The two
 * flag lookups scan institution details in list order and return the Uebermitteln value of the
 * first match. Failures are logged through AALGlobalLog and reported in Verarbeitung rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Nullable Referenztypen Range (Anfang) ------------------------------------------
/// !!! NIEMALS entfernen, wird bei einer Konvertierung der Klassen-Lib in .NET verwendet !!!
/// </summary> 
#nullable enable
/// Nullable Referenztypen Range (Ende) --------------------------------------------

using GalneLor.Lohn.Version_5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Utilities;
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Global;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {
        #region Ubermittlung Flag aus Institution ermitteln

        /// <summary>
        /// Walks every detail of every institution in list order and returns Uebermitteln of the
        /// first detail that matches, or false when nothing matches. pVersicherungsArt picks how a
        /// detail matches. With NaN, the detail's Versicherung must have the same AMAKJJahr and
        /// AMAVEVersicherungID as pVersicherung. With any other value, the detail's stored
        /// VersicherungArt integer must equal the enum cast to int. The default NichtDefiniert is
        /// not NaN, so a call without the third argument compares VersicherungArt with
        /// (int)NichtDefiniert.
        /// </summary>
        public static bool GetUbermittlungsFlag(List<AALStrukEmpfaengerInstitution> pListInstitution, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.NichtDefiniert)
        {
            // Stays false unless a match is found; the only assignments are immediately followed
            // by a return.
            bool bolReturn = false;

            try
            {
                // A null list gives false without logging anything.
                if (pListInstitution != null)
                {
                    foreach (AALStrukEmpfaengerInstitution strukEmpfaengerInstitution in pListInstitution)
                    {
                        // Institutions whose detail list is null are skipped, not treated as an
                        // error.
                        if (strukEmpfaengerInstitution.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail strukEmpfaengerInstitutionDetail in strukEmpfaengerInstitution.ListEmpfaengerDetail)
                            {
                                // NaN switches from matching by insurance type to matching by the
                                // concrete insurance (year and ID); pVersicherung is read only in
                                // this branch, so it may be null for type-based calls.
                                if (pVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.NaN)
                                {
                                    // When pVersicherung or the detail's Versicherung is null, the
                                    // detail cannot match, so a NaN call with a null pVersicherung
                                    // always ends with false.
                                    if (pVersicherung != null && strukEmpfaengerInstitutionDetail.Versicherung != null &&
                                        strukEmpfaengerInstitutionDetail.Versicherung.AMAKJJahr == pVersicherung.AMAKJJahr &&
                                        strukEmpfaengerInstitutionDetail.Versicherung.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                    {
                                        // The first detail with the same year and ID decides;
                                        // further details with the same key, even with a different
                                        // flag, are never looked at.
                                        bolReturn = strukEmpfaengerInstitutionDetail.Uebermitteln;
                                        return bolReturn;
                                    }
                                }
                                else
                                {
                                    // Compares the stored integer with the enum value; when
                                    // several details share the same VersicherungArt, the first
                                    // one in institution and detail order wins.
                                    if (strukEmpfaengerInstitutionDetail.VersicherungArt == (int)pVersicherungsArt)
                                    {
                                        bolReturn = strukEmpfaengerInstitutionDetail.Uebermitteln;
                                        return bolReturn;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its base exception and swallowed, so callers see
                // false instead of an error.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Reached only on a null list, no match, or after an exception, so the value here is
            // always false.
            return bolReturn;
        }

        #endregion

        #region Ubermittlung QST-Flag aus Institution ermitteln

        /// <summary>
        /// Finds the transmission flag for one QST canton. Only details whose VersicherungArt
        /// equals QSTKanton are considered. Their MandantQST must carry the same AMAKJJahr and
        /// AMAMQQSTKantonCD as pMandantQST. For example, a detail for the same canton code but
        /// another year is skipped, and so is one for the same year with a different canton code.
        /// Returns the first match's Uebermitteln, otherwise false.
        /// </summary>
        public static bool GetUbermittlungsFlagQSTKanton(List<AALStrukEmpfaengerInstitution> pListInstitution, AMAMOLOMandantQST pMandantQST)
        {
            bool bolReturn = false;

            try
            {
                // A null list or a null pMandantQST both yield false without logging.
                if (pListInstitution != null && pMandantQST != null)
                {
                    foreach (AALStrukEmpfaengerInstitution strukEmpfaengerInstitution in pListInstitution)
                    {
                        if (strukEmpfaengerInstitution.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail strukEmpfaengerInstitutionDetail in strukEmpfaengerInstitution.ListEmpfaengerDetail)
                            { 
                                // Filtering on the type first means MandantQST of non-QST details
                                // is never compared.
                                if (strukEmpfaengerInstitutionDetail.VersicherungArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QSTKanton)
                                { 
                                    // Details without a MandantQST are skipped, so they cannot
                                    // match.
                                    if (strukEmpfaengerInstitutionDetail.MandantQST != null && 
                                        strukEmpfaengerInstitutionDetail.MandantQST.AMAKJJahr == pMandantQST.AMAKJJahr && 
                                        strukEmpfaengerInstitutionDetail.MandantQST.AMAMQQSTKantonCD == pMandantQST.AMAMQQSTKantonCD)
                                    {
                                        // First match wins; later details for the same year and
                                        // canton are ignored.
                                        bolReturn = strukEmpfaengerInstitutionDetail.Uebermitteln;
                                        return bolReturn;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; the method then returns false.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Only reached without a match or after an exception, so this is always false.
            return bolReturn;
        }
        #endregion

        #region Struktur AALTestGetCompany

        /// <summary>
        /// Wert zurückgeben
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pStrukCreateBrirelioXMLGetCompany"></param>
        /// <returns></returns>
        public static AALTestGetCompany GetCompany(AOMandantLohnContextCore pContextMandantLohn, AALStrukCreateBrirelioXMLGetCompany pStrukCreateBrirelioXMLGetCompany)
        {
            // The result carries the assembled CompanyType plus one Verarbeitung. Company is
            // assigned at the end on every path, including the invalid-ID check and exceptions, so
            // callers must check Abbruch before trusting the content.
            AALTestGetCompany strukReturn = new AALTestGetCompany();

            // These defaults are kept when a step is skipped; for example, with Staff null the
            // totals and counters steps never run and their default objects stay unused.
            AALTestGetCompanyDescription strukTestGetCompanyDescription = new AALTestGetCompanyDescription();
            AALTestGetCompanyStaff strukTestGetCompanyStaff = new AALTestGetCompanyStaff();
            AALTestGetCompanyInstitutions strukTestGetCompanyInstitutions = new AALTestGetCompanyInstitutions();
            AALTestGetCompanySalaryTotals strukTestGetCompanySalaryTotals = new AALTestGetCompanySalaryTotals();
            AALTestGetCompanySalaryCounters strukTestGetCompanySalaryCounters = new AALTestGetCompanySalaryCounters();

            // The object every step writes into; a section whose step aborts is left at its
            // default (null for description and institutions).
            CompanyType mCompanyType = new CompanyType();

            try
            {
                // A MandantID of 0 or less, for example 0, aborts before any database access; the
                // returned Company is an empty CompanyType.
                if (pStrukCreateBrirelioXMLGetCompany.MandantID <= 0)
                {
                    // Only this message is recorded; none of the build steps runs for an invalid
                    // ID.
                    strukReturn.Verarbeitung.Abbruch = true;
                    string strMessage = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} muss grösser als 0 sein.",
                        pStrukCreateBrirelioXMLGetCompany.MandantID.ToString());
                    strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                }
                else
                {
                    // CompanyDescriptionType (Anfang) ------------------------------ 
                    strukTestGetCompanyDescription = GetCompanyDescription(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompany.MandantID);

                    // Each step below merges its result into Verarbeitung. Abbruch stays set once
                    // any step aborted, and ListMessages collects the messages of all steps.
                    strukReturn.Verarbeitung = strukTestGetCompanyDescription.Verarbeitung;
                    // strukReturn.Verarbeitung now refers to the description's own Verarbeitung
                    // object, so the later |= and Add calls write into it. If the description
                    // aborted, its messages are logged, the description stays null, and the
                    // remaining steps still run.
                    if (strukReturn.Verarbeitung.Abbruch == false)
                    {
                        mCompanyType.CompanyDescription = strukTestGetCompanyDescription.CompanyDescription;
                    }
                    else
                    {
                        // Each description message is written to the log as an error, in addition
                        // to staying in ListMessages.
                        foreach (string strMessage in strukTestGetCompanyDescription.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, strMessage, true);
                        }
                    }
                    // CompanyDescriptionType (Ende) ------------------------------ 

                    // PersonType (Anfang) ------------------------------ 
                    AALStrukCreateBrirelioXMLGetCompanyStaff strukCreateBrirelioXMLGetCompanyStaff = new AALStrukCreateBrirelioXMLGetCompanyStaff();
                    // The staff request is built from the caller's request; the list fields are
                    // assigned as references, so GetCompanyStaff works on the caller's own lists.
                    strukCreateBrirelioXMLGetCompanyStaff.MeldungsArt = pStrukCreateBrirelioXMLGetCompany.MeldungsArt;
                    strukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr = pStrukCreateBrirelioXMLGetCompany.Kalenderjahr;
                    strukCreateBrirelioXMLGetCompanyStaff.PeriodeID = pStrukCreateBrirelioXMLGetCompany.PeriodeID;
                    strukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter = pStrukCreateBrirelioXMLGetCompany.ListMitarbeiter;
                    strukCreateBrirelioXMLGetCompanyStaff.ListInstitution = pStrukCreateBrirelioXMLGetCompany.ListInstitution;
                    strukCreateBrirelioXMLGetCompanyStaff.ListELMAHV = pStrukCreateBrirelioXMLGetCompany.ListELMAHV;
                    strukCreateBrirelioXMLGetCompanyStaff.ListELMQST = pStrukCreateBrirelioXMLGetCompany.ListELMQST;

                    // The BackgroundWorker and the two output flags are passed through unchanged
                    // for the staff step to use.
                    strukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker = pStrukCreateBrirelioXMLGetCompany.BackgroundWorker;
                    strukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten = pStrukCreateBrirelioXMLGetCompany.ViewgenDomaeneAufbereiten;
                    strukCreateBrirelioXMLGetCompanyStaff.LohnausweisQSTStandardtextZiffer15Ausgeben = pStrukCreateBrirelioXMLGetCompany.LohnausweisQSTStandardtextZiffer15Ausgeben;

                    // Must run before the canton list, totals and counters, which all read
                    // mCompanyType.Staff set just below.
                    strukTestGetCompanyStaff = GetCompanyStaff(pContextMandantLohn, strukCreateBrirelioXMLGetCompanyStaff);

                    // The |= keeps any earlier abort: a description that aborted (true) followed
                    // by a successful staff step (false) still leaves Abbruch true.
                    strukReturn.Verarbeitung.Abbruch |= strukTestGetCompanyStaff.Verarbeitung.Abbruch;
                    // Messages are appended in step order, so ListMessages reads description,
                    // staff, institutions, totals, counters.
                    foreach (string strMessage in strukTestGetCompanyStaff.Verarbeitung.ListMessages)
                    {
                        strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                    }
                    // Persons are assigned in both branches, so a staff step that aborted still
                    // hands its possibly partial person list to the later steps.
                    if (strukTestGetCompanyStaff.Verarbeitung.Abbruch == false)
                    {
                        mCompanyType.Staff = strukTestGetCompanyStaff.Persons;
                    }
                    else
                    {
                        // Same assignment as the success branch; only the logging differs, and
                        // here the log call passes false as its third argument.
                        mCompanyType.Staff = strukTestGetCompanyStaff.Persons;
                        foreach (string strMessage in strukTestGetCompanyStaff.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, strMessage, false);
                        }
                    }
                    // PersonType (Ende) ------------------------------ 

                    #region QST-Ubermittlung Hilfsliste QST-Kantons

                    List<string> listQSTKantone = new List<string>() { };
                    // The canton list is derived from the staff data only for monthly reports;
                    // every other report kind passes an empty list to the institutions step.
                    if (pStrukCreateBrirelioXMLGetCompany.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                    {
                        // Kantone ermitteln, die für Ubermittlung gesetzt sind
                        listQSTKantone = GetQSTKantoneMitDaten(mCompanyType);
                    }
                    #endregion

                    // CompanyInstitutionsType (Anfang) ------------------------------ 
                    strukTestGetCompanyInstitutions = GetCompanyInstitutions(pContextMandantLohn,
                        pStrukCreateBrirelioXMLGetCompany.Kalenderjahr,
                        pStrukCreateBrirelioXMLGetCompany.ViewgenDomaeneAufbereiten,
                        listQSTKantone);

                    // The institutions step received the calendar year, the domain flag and the
                    // canton list; its abort flag and messages are merged the same way as the
                    // other steps.
                    strukReturn.Verarbeitung.Abbruch |= strukTestGetCompanyInstitutions.Verarbeitung.Abbruch;
                    foreach (string strMessage in strukTestGetCompanyInstitutions.Verarbeitung.ListMessages)
                    {
                        strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                    }
                    // Institutions are set only on success; otherwise they stay null and the
                    // messages are logged.
                    if (strukTestGetCompanyInstitutions.Verarbeitung.Abbruch == false)
                    {
                        mCompanyType.Institutions = strukTestGetCompanyInstitutions.Institutions;
                    }
                    else
                    {
                        foreach (string strMessage in strukTestGetCompanyInstitutions.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, strMessage, true);
                        }
                    }
                    // CompanyInstitutionsType (Ende) ------------------------------ 

                    // SalaryTotalsType (Anfang) ------------------------------ 
                    if (mCompanyType.Staff != null)
                    {
                        // The totals step runs only when Staff is non-null; otherwise SalaryTotals
                        // stays null on the CompanyType.
                        List<PersonType> listPerson = mCompanyType.Staff;

                        // Totals are computed from the calendar year, the period and the person
                        // list built by the staff step.
                        strukTestGetCompanySalaryTotals = GetCompanySalaryTotals(pContextMandantLohn,
                            pStrukCreateBrirelioXMLGetCompany.Kalenderjahr,
                            pStrukCreateBrirelioXMLGetCompany.PeriodeID,
                            listPerson);

                        strukReturn.Verarbeitung.Abbruch |= strukTestGetCompanySalaryTotals.Verarbeitung.Abbruch;
                        foreach (string strMessage in strukTestGetCompanySalaryTotals.Verarbeitung.ListMessages)
                        {
                            strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                        }
                        if (strukTestGetCompanySalaryTotals.Verarbeitung.Abbruch == false)
                        {
                            // A new SalaryTotalsType is created whenever the step succeeds, even
                            // if it returned no totals, so SalaryTotals is then an empty object
                            // rather than null.
                            mCompanyType.SalaryTotals = new SalaryTotalsType();

                            if (strukTestGetCompanySalaryTotals.SalaryTotals != null)
                            {
                                // Each total group is copied on its own, so groups the step
                                // returned as null stay unset in the new object.
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.AHVAVSTotals != null)
                                {
                                    mCompanyType.SalaryTotals.AHVAVSTotals = strukTestGetCompanySalaryTotals.SalaryTotals.AHVAVSTotals;
                                }
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.UVGLAATotals != null)
                                {
                                    mCompanyType.SalaryTotals.UVGLAATotals = strukTestGetCompanySalaryTotals.SalaryTotals.UVGLAATotals;
                                }
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.UVGZLAACTotals != null)
                                {
                                    mCompanyType.SalaryTotals.UVGZLAACTotals = strukTestGetCompanySalaryTotals.SalaryTotals.UVGZLAACTotals;
                                }
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.KTGAMCTotals != null)
                                {
                                    mCompanyType.SalaryTotals.KTGAMCTotals = strukTestGetCompanySalaryTotals.SalaryTotals.KTGAMCTotals;
                                }
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.FAKCAFTotals != null)
                                {
                                    mCompanyType.SalaryTotals.FAKCAFTotals = strukTestGetCompanySalaryTotals.SalaryTotals.FAKCAFTotals;
                                }
                                if (strukTestGetCompanySalaryTotals.SalaryTotals.TaxAtSourceTotals != null)
                                {
                                    mCompanyType.SalaryTotals.TaxAtSourceTotals = strukTestGetCompanySalaryTotals.SalaryTotals.TaxAtSourceTotals;
                                }
                            }
                        }
                        else
                        {
                            // On abort SalaryTotals stays null and the step's messages are logged.
                            foreach (string strMessage in strukTestGetCompanySalaryTotals.Verarbeitung.ListMessages)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, strMessage, true);
                            }
                        }
                    }
                    // SalaryTotalsType (Ende) ------------------------------ 

                    // SalaryCountersType (Anfang) ------------------------------ 
                    mCompanyType.SalaryCounters = new SalaryCountersType();
                    // SalaryCounters was set to an empty SalaryCountersType just above, so it is
                    // non-null even when Staff is null or this step aborts.
                    if (mCompanyType.Staff != null)
                    {
                        List<PersonType> listPerson = mCompanyType.Staff;

                        // Counters depend only on the calendar year and the person list, not on
                        // the database context.
                        strukTestGetCompanySalaryCounters = GetCompanySalaryCounters(pStrukCreateBrirelioXMLGetCompany.Kalenderjahr, listPerson);

                        strukReturn.Verarbeitung.Abbruch |= strukTestGetCompanySalaryCounters.Verarbeitung.Abbruch;
                        foreach (string strMessage in strukTestGetCompanySalaryCounters.Verarbeitung.ListMessages)
                        {
                            strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                        }
                        if (strukTestGetCompanySalaryCounters.Verarbeitung.Abbruch == false)
                        {
                            // The empty default is replaced only when the step succeeded and
                            // returned a non-null SalaryCounters.
                            if (strukTestGetCompanySalaryCounters.SalaryCounters != null)
                            {
                                mCompanyType.SalaryCounters = strukTestGetCompanySalaryCounters.SalaryCounters;
                            }
                        }
                        else
                        {
                            // On abort the empty default counters are kept and the messages are
                            // logged.
                            foreach (string strMessage in strukTestGetCompanySalaryCounters.Verarbeitung.ListMessages)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, strMessage, true);
                            }
                        }
                    }
                    // SalaryCountersType (Ende) ------------------------------                     
                }
            }
            catch (Exception ex)
            {
                // An exception ends the remaining steps. The partially filled CompanyType is still
                // returned below, and Verarbeitung is marked as aborted.
                strukReturn.Verarbeitung.Abbruch = true;
                strukReturn.Verarbeitung.ListMessages.Add(ex.GetBaseException().Message);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            // Assigned after the try block, so every path, including the invalid-ID and exception
            // paths, returns the CompanyType in whatever state it reached.
            strukReturn.Company = mCompanyType;

            return strukReturn;
        }

        #region Property CompanyDescription

        /// <summary>
        /// Wert zurückgeben
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMandantID"></param>
        /// <returns></returns>
        public static AALTestGetCompanyDescription GetCompanyDescription(AOMandantLohnContextCore pContextMandantLohn, int pMandantID)
        {
            // Builds the company description from two sources. The client row is read by
            // pMandantID through a short-lived application database context. The payroll row with
            // ID 1 and all workplaces come from the passed payroll context. A missing client row
            // or a missing payroll row sets Abbruch with a message. In the second case, name,
            // address and UIDBFS have already been filled and are still returned. Exceptions also
            // set Abbruch; the partly filled description is returned on every path.
            AALTestGetCompanyDescription strukReturn = new AALTestGetCompanyDescription();

            // Returned even when the client is missing; in that case Name, Address and Delegate
            // remain null.
            CompanyDescriptionType mCompanyDescription = new CompanyDescriptionType();

            try
            {
                // Mandant-Rohdaten ermitteln
                AAPMOMandant mMandant = null;
                // The application context is disposed right after the single lookup; everything
                // else in this method uses pContextMandantLohn.
                using (AOApplikationContextCore contextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    // The connection is checked before the select runs against it.
                    AOApplikationContextCore.CheckDbConnectionOpen(contextApplikation);

                    // The client row is looked up by AAPMAMandantID only; a null result is handled
                    // below.
                    mMandant = AAPDBMandant.SelectOne(contextApplikation, new AAPMOMandant { AAPMAMandantID = pMandantID });
                }

                // With no client row, the message carries the requested ID and no field of the
                // description is filled.
                if (mMandant == null)
                {
                    strukReturn.Verarbeitung.Abbruch = true;
                    string strMessage = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} auf der Datenbank nicht vorhanden.",
                        pMandantID.ToString());
                    strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                }
                else
                {
                    // Name, Address and Delegate start as empty objects. Delegate is reset later
                    // only when the payroll row exists, so if that row is missing an empty
                    // DelegateType remains.
                    mCompanyDescription.Name = new CompanyNameType();
                    mCompanyDescription.Address = new AddressType();
                    mCompanyDescription.Delegate = new DelegateType();

                    // Name
                    if (!string.IsNullOrEmpty(mMandant.AAPMAFirmenname.Trim()))
                    {
                        // Eintrag auf Handelsregister - Zeile 1
                        mCompanyDescription.Name.HRRCName = mMandant.AAPMAFirmenname;
                    }
                    else
                    {
                        // Without a firm name, HRRCName is built from Name, then Vorname is
                        // appended. For example, Name X and Vorname Y give "X Y".
                        if (!string.IsNullOrEmpty(mMandant.AAPMAName.Trim()))
                        {
                            // Eintrag auf Handelsregister - Zeile 1
                            mCompanyDescription.Name.HRRCName = mMandant.AAPMAName;
                        }
                        // With Name blank, HRRCName is still null; null + " " + Y gives " Y", and
                        // Trim() turns it into "Y".
                        if (!string.IsNullOrEmpty(mMandant.AAPMAVorname.Trim()))
                        {
                            // Eintrag auf Handelsregister - Zeile 1
                            mCompanyDescription.Name.HRRCName = (mCompanyDescription.Name.HRRCName + " " + mMandant.AAPMAVorname).Trim();
                        }
                    }

                    // The second name line is created only when Zusatz1 is present; otherwise
                    // ComplementaryLine stays null.
                    if (!string.IsNullOrEmpty(mMandant.AAPMAFirmennameZusatz1))
                    {
                        // Eintrag auf Handelsregister - Zeile 2
                        mCompanyDescription.Name.ComplementaryLine = new List<string>();
                        mCompanyDescription.Name.ComplementaryLine.Add(mMandant.AAPMAFirmennameZusatz1);
                    }

                    // An Owner is created only when both Name and Vorname are non-blank, so any
                    // Owner that exists carries both names.
                    if (!string.IsNullOrEmpty(mMandant.AAPMAName.Trim()) && !string.IsNullOrEmpty(mMandant.AAPMAVorname.Trim()))
                    {
                        mCompanyDescription.Owner = new CompanyOwnerType();
                        if (!string.IsNullOrEmpty(mMandant.AAPMAName.Trim()))
                        {
                            mCompanyDescription.Owner.Lastname = mMandant.AAPMAName;
                        }
                        if (!string.IsNullOrEmpty(mMandant.AAPMAVorname.Trim()))
                        {
                            mCompanyDescription.Owner.Firstname = mMandant.AAPMAVorname;
                        }
                    }

                    // Adresse
                    if (!string.IsNullOrEmpty(mMandant.AAPMAZusatz))
                    {
                        // Each address part is copied only when non-empty; the other parts stay
                        // null on the AddressType.
                        mCompanyDescription.Address.ComplementaryLine = mMandant.AAPMAZusatz;
                    }

                    if (!string.IsNullOrEmpty(mMandant.AAPMAStrasse))
                    {
                        mCompanyDescription.Address.Street = mMandant.AAPMAStrasse;
                    }

                    if (!string.IsNullOrEmpty(mMandant.AAPMAPostfach))
                    {
                        mCompanyDescription.Address.Postbox = mMandant.AAPMAPostfach;
                    }

                    if (!string.IsNullOrEmpty(mMandant.AAPMALokalitaet))
                    {
                        mCompanyDescription.Address.Locality = mMandant.AAPMALokalitaet;
                    }

                    if (!string.IsNullOrEmpty(mMandant.AAPMAPlz))
                    {
                        mCompanyDescription.Address.ZIPCode = mMandant.AAPMAPlz;
                    }

                    if (!string.IsNullOrEmpty(mMandant.AAPMAOrt))
                    {
                        mCompanyDescription.Address.City = mMandant.AAPMAOrt;
                    }
                    // The country code is turned into a country name through
                    // AOUTools.GetLandBezeichung; if no name comes back, Country stays null.
                    if (!string.IsNullOrEmpty(mMandant.AAPMALandCD))
                    {
                        var varLandBezeichung = AOUTools.GetLandBezeichung(mMandant.AAPMALandCD);
                        if (!string.IsNullOrEmpty(varLandBezeichung))
                        {
                            mCompanyDescription.Address.Country = varLandBezeichung;
                        }
                    }

                    // UIDBFS-Ident (falls nicht gesetzt, dann UIDBFS Unbekannt)
                    mCompanyDescription.UIDBFS = new UIDBFSUnknownType();
                    // The Unbekannt flag takes priority and yields an EmptyType item, whatever
                    // prefix or number is stored.
                    if (mMandant.AAPMAUIDBFSUnbekannt == true)
                    {
                        mCompanyDescription.UIDBFS.Item = new EmptyType();
                    }
                    else
                    {
                        // Without the flag, both a non-empty prefix and a number above 0 are
                        // required; otherwise UIDBFS exists but its Item stays null.
                        if (!string.IsNullOrEmpty(mMandant.AAPMAUIDBFSPraefix) && mMandant.AAPMAUIDBFS > 0)
                        {
                            // Prefix and number are concatenated as text before formatting; for
                            // example, prefix "ABC" and number 123 become "ABC123".
                            mCompanyDescription.UIDBFS.Item = AOUTools.UIDBFSFormat(mMandant.AAPMAUIDBFSPraefix + mMandant.AAPMAUIDBFS);
                        }
                    }

                    // Mandant Lohn-Rohdaten ermitteln
                    AMAMOLOMandantLohn mMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });
                    // The payroll row is always read with ID 1 from the payroll context, not by
                    // pMandantID, while the message reports pMandantID. When the row is missing,
                    // workplaces and delegate are skipped.
                    if (mMandantLohn == null)
                    {
                        strukReturn.Verarbeitung.Abbruch = true;
                        string strMessage = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} auf der Datenbank (MandantLohn) nicht vorhanden.",
                            pMandantID.ToString());
                        strukReturn.Verarbeitung.ListMessages.Add(strMessage);
                    }
                    else
                    {
                        // Workplace
                        List<AMAMOLOMandantArbeitsstaette> listWorkplace = new List<AMAMOLOMandantArbeitsstaette>(AMADBLOMandantArbeitsstaette.SelectAll(pContextMandantLohn));
                        // The list is created with new, so this check is always true; the
                        // Workplace list therefore always exists and is empty when the table has
                        // no rows.
                        if (listWorkplace != null)
                        {
                            mCompanyDescription.Workplace = new List<WorkplaceType>();

                            foreach (AMAMOLOMandantArbeitsstaette mMandantArbeitsstaette in listWorkplace)
                            {
                                WorkplaceType mWorkplace = new WorkplaceType();

                                // The workplace ID is the Arbeitsstaette ID passed through
                                // IDRefConcat; the working time IDs below use the same helper.
                                mWorkplace.workplaceID = AOLOViewgenShared.IDRefConcat(mMandantArbeitsstaette.AMAASArbeitsstaetteID.ToString());

                                // The BUR number is set first, so an internal number checked next
                                // overwrites it; with neither value present, ItemElementName and
                                // Item keep their defaults.
                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASBURNummer))
                                {
                                    mWorkplace.ItemElementName = ItemChoiceType.BURREENumber;
                                    mWorkplace.Item = mMandantArbeitsstaette.AMAASBURNummer;
                                }
                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASInterneNr))
                                {
                                    mWorkplace.ItemElementName = ItemChoiceType.InHouseID;
                                    mWorkplace.Item = mMandantArbeitsstaette.AMAASInterneNr;
                                }

                                // AddressExtended is always created, even when every address field
                                // below is empty.
                                mWorkplace.AddressExtended = new AddressExtensionType();

                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASZusatz))
                                {
                                    mWorkplace.AddressExtended.ComplementaryLine = mMandantArbeitsstaette.AMAASZusatz;
                                }

                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASStrasse))
                                {
                                    mWorkplace.AddressExtended.Street = mMandantArbeitsstaette.AMAASStrasse;
                                }

                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASLokalitaet))
                                {
                                    mWorkplace.AddressExtended.Locality = mMandantArbeitsstaette.AMAASLokalitaet;
                                }

                                // ZIP code and city come from the linked Plz object; the ZIP
                                // number is converted to text, and both stay null without that
                                // object.
                                if (mMandantArbeitsstaette.ASYMOPlz != null)
                                {
                                    mWorkplace.AddressExtended.ZIPCode = mMandantArbeitsstaette.ASYMOPlz.ASYPZPlz.ToString();
                                    mWorkplace.AddressExtended.City = mMandantArbeitsstaette.ASYMOPlz.ASYPZOrt27;
                                }

                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASKantonCD))
                                {
                                    // The canton code is mapped through GetAdressKanton, and
                                    // CantonSpecified marks the value as present; without a code
                                    // the flag stays false.
                                    mWorkplace.AddressExtended.Canton = GetAdressKanton(mMandantArbeitsstaette.AMAASKantonCD);
                                    mWorkplace.AddressExtended.CantonSpecified = true;
                                }

                                // A null municipality number or one of 0 or less leaves
                                // MunicipalityID and its Specified flag unset.
                                if (mMandantArbeitsstaette.AMAASGemeindeNr != null)
                                {
                                    if (mMandantArbeitsstaette.AMAASGemeindeNr > 0)
                                    {
                                        mWorkplace.AddressExtended.MunicipalityID = (int)mMandantArbeitsstaette.AMAASGemeindeNr;
                                        mWorkplace.AddressExtended.MunicipalityIDSpecified = true;
                                    }
                                }

                                if (!string.IsNullOrEmpty(mMandantArbeitsstaette.AMAASLandCD))
                                {
                                    var varLandBezeichung = AOUTools.GetLandBezeichung(mMandantArbeitsstaette.AMAASLandCD);
                                    if (!string.IsNullOrEmpty(varLandBezeichung))
                                    {
                                        mWorkplace.AddressExtended.Country = varLandBezeichung;
                                    }
                                }

                                // Weekly Hours Details
                                mWorkplace.CompanyWorkingTime = new List<CompanyWorkingTimeIDType>();
                                // CompanyWorkingTime always exists on the workplace; each detail
                                // row produces exactly one entry.
                                if (mMandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail != null &&
                                   mMandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail.Count > 0)
                                {
                                    foreach (AMAMOLOMandantArbeitsstaetteDetail mMandantArbeitsstaetteDetail in mMandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail)
                                    {
                                        CompanyWorkingTimeIDType mCompanyWorkingTime = new CompanyWorkingTimeIDType();

                                        // The detail ID is "ArbeitsstaetteID||DetailID"; for
                                        // example, workplace 3 with detail 7 gives "3||7", which
                                        // goes through IDRefConcat for whichever working time type
                                        // is chosen.
                                        string strCustomString = mMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID.ToString()
                                                                       + "||"
                                                                       + mMandantArbeitsstaetteDetail.AMAADDetailID.ToString();

                                        // Arbeitszeit pro Woche vorhanden + Lektionen pro Woche vorhanden -> WeeklyHours and WeeklyLessons
                                        if (mMandantArbeitsstaetteDetail.AMAADArbeitsZeitProWoche > 0 && mMandantArbeitsstaetteDetail.AMAADLektionenProWoche > 0)
                                        {
                                            // Both hours and lessons above 0 produce a single
                                            // combined entry rather than two separate ones.
                                            WeeklyHoursAndLessonsIDType weeklyHoursAndLessons = new WeeklyHoursAndLessonsIDType();

                                            weeklyHoursAndLessons.companyWeeklyHoursAndLessonsID = AOLOViewgenShared.IDRefConcat(strCustomString);

                                            // Both values go through FormatDecimal2; hours are
                                            // cast to decimal, while lessons are converted with
                                            // Convert.ToDecimal.
                                            weeklyHoursAndLessons.WeeklyHours = AOUTools.FormatDecimal2((decimal)mMandantArbeitsstaetteDetail.AMAADArbeitsZeitProWoche);
                                            weeklyHoursAndLessons.WeeklyLessons = AOUTools.FormatDecimal2(Convert.ToDecimal(mMandantArbeitsstaetteDetail.AMAADLektionenProWoche));

                                            mCompanyWorkingTime.Item = weeklyHoursAndLessons;

                                            mWorkplace.CompanyWorkingTime.Add(mCompanyWorkingTime);
                                            // The continue stops this detail from also reaching
                                            // the hours-only branch below, which would add a
                                            // second entry for it.
                                            continue;
                                        }

                                        // Arbeitszeit pro Woche vorhanden -> WeeklyHours
                                        if (mMandantArbeitsstaetteDetail.AMAADArbeitsZeitProWoche > 0)
                                        {
                                            // Reached only when hours are above 0 and lessons are
                                            // not.
                                            WeeklyHoursIDType weeklyHours = new WeeklyHoursIDType();

                                            weeklyHours.companyWeeklyHoursID = AOLOViewgenShared.IDRefConcat(strCustomString);

                                            weeklyHours.Value = AOUTools.FormatDecimal2((decimal)mMandantArbeitsstaetteDetail.AMAADArbeitsZeitProWoche);

                                            mCompanyWorkingTime.Item = weeklyHours;

                                            mWorkplace.CompanyWorkingTime.Add(mCompanyWorkingTime);
                                        }
                                        // Lektionen pro Woche vorhanden -> WeeklyLessons 
                                        else
                                        {
                                            // This branch runs whenever hours are not above 0,
                                            // including when lessons are 0 as well; such a detail
                                            // still gets a WeeklyLessons entry with the formatted
                                            // lesson value.
                                            WeeklyLessonsIDType weeklyLessons = new WeeklyLessonsIDType();

                                            weeklyLessons.companyWeeklyLessonsID = AOLOViewgenShared.IDRefConcat(strCustomString);

                                            weeklyLessons.Value = AOUTools.FormatDecimal2(Convert.ToDecimal(mMandantArbeitsstaetteDetail.AMAADLektionenProWoche));

                                            mCompanyWorkingTime.Item = weeklyLessons;

                                            mWorkplace.CompanyWorkingTime.Add(mCompanyWorkingTime);
                                        }
                                    }
                                }
                                // Every workplace is added, including those without any detail
                                // rows.
                                mCompanyDescription.Workplace.Add(mWorkplace);
                            }
                        }

                        // Delegate
                        mCompanyDescription.Delegate = null;
                        // Delegate was reset to null just above, so it stays null unless
                        // StellvertreterAktiv is set; when set, it is filled from the Stv fields
                        // of the payroll row.
                        if (mMandantLohn.AMAMLStellvertreterAktiv)
                        {
                            mCompanyDescription.Delegate = new DelegateType();
                            mCompanyDescription.Delegate.Name = new CompanyNameType();
                            mCompanyDescription.Delegate.Address = new AddressType();

                            // Name
                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvFirmenname.Trim()))
                            {
                                // Eintrag auf Handelsregister - Zeile 1
                                mCompanyDescription.Delegate.Name.HRRCName = mMandantLohn.AMAMLStvFirmenname;
                            }
                            else
                            {
                                // Same name fallback as for the company: a firm name wins,
                                // otherwise Stv name and first name are joined and trimmed.
                                if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvName.Trim()))
                                {
                                    // Eintrag auf Handelsregister - Zeile 1
                                    mCompanyDescription.Delegate.Name.HRRCName = mMandantLohn.AMAMLStvName;
                                }
                                if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvVorname.Trim()))
                                {
                                    // Eintrag auf Handelsregister - Zeile 1
                                    mCompanyDescription.Delegate.Name.HRRCName = (mCompanyDescription.Delegate.Name.HRRCName + " " + mMandantLohn.AMAMLStvVorname).Trim();
                                }
                            }

                            // The delegate's second name line exists only when its Zusatz1 is
                            // present.
                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvFirmennameZusatz1))
                            {
                                // Eintrag auf Handelsregister - Zeile 2
                                mCompanyDescription.Delegate.Name.ComplementaryLine = new List<string>();
                                mCompanyDescription.Delegate.Name.ComplementaryLine.Add(mMandantLohn.AMAMLStvFirmennameZusatz1);
                            }

                            // A delegate Owner is created only when both Stv name and first name
                            // are non-blank.
                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvName.Trim()) && !string.IsNullOrEmpty(mMandantLohn.AMAMLStvVorname.Trim()))
                            {
                                mCompanyDescription.Delegate.Owner = new CompanyOwnerType();
                                if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvName.Trim()))
                                {
                                    mCompanyDescription.Delegate.Owner.Lastname = mMandantLohn.AMAMLStvName;
                                }
                                if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvVorname.Trim()))
                                {
                                    mCompanyDescription.Delegate.Owner.Firstname = mMandantLohn.AMAMLStvVorname;
                                }
                            }

                            // Adresse
                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvZusatz))
                            {
                                // As with the company address, each delegate address part is
                                // copied only when non-empty.
                                mCompanyDescription.Delegate.Address.ComplementaryLine = mMandantLohn.AMAMLStvZusatz;
                            }

                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvStrasse))
                            {
                                mCompanyDescription.Delegate.Address.Street = mMandantLohn.AMAMLStvStrasse;
                            }

                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvPostfach))
                            {
                                mCompanyDescription.Delegate.Address.Postbox = mMandantLohn.AMAMLStvPostfach;
                            }

                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvLokalitaet))
                            {
                                mCompanyDescription.Delegate.Address.Locality = mMandantLohn.AMAMLStvLokalitaet;
                            }

                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvPlz))
                            {
                                mCompanyDescription.Delegate.Address.ZIPCode = mMandantLohn.AMAMLStvPlz;
                            }

                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvOrt))
                            {
                                mCompanyDescription.Delegate.Address.City = mMandantLohn.AMAMLStvOrt;
                            }
                            if (!string.IsNullOrEmpty(mMandantLohn.AMAMLStvLandCD))
                            {
                                // The delegate's country code is mapped to a name the same way; an
                                // empty result leaves Country null.
                                var varLandBezeichung = AOUTools.GetLandBezeichung(mMandantLohn.AMAMLStvLandCD);
                                if (!string.IsNullOrEmpty(varLandBezeichung))
                                {
                                    mCompanyDescription.Delegate.Address.Country = varLandBezeichung;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and Abbruch is set, so a partial description is marked as
                // incomplete.
                strukReturn.Verarbeitung.Abbruch = true;
                strukReturn.Verarbeitung.ListMessages.Add(ex.GetBaseException().Message);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Assigned on every path, so a partly built description is returned together with the
            // Abbruch flag.
            strukReturn.CompanyDescription = mCompanyDescription;

            return strukReturn;
        }
        #endregion
        #endregion
    }
}
