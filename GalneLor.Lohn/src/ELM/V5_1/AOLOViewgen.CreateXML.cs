/*
 * Builds one salary declaration request for a mandant and period and reports success or failure in
 * its processing part (an abort flag plus a message list). CreateXML_Version_5 runs the flow.
 * SetAufzubereitenteDomaenen first turns the report kind and selections into per-domain flags, and
 * both GetCompany and GetJob read those flags. GetQSTKantoneMitDaten must run on the company that
 * GetCompany built before GetJob, so that only tax-at-source cantons that actually hold data are
 * addressed. The request context, the job, an optional substitution and the general description
 * are then assembled into the request. Each helper catches and logs its own exceptions and returns
 * whatever it had built up to that point.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Lohn.Version_5_1;
using Brirelio.Transmitter._20200220.Reference;


#pragma warning disable IDE0007 // Use implicit type
#pragma warning disable CS8602 // Dereference of a possibly null reference
#pragma warning disable CA1822 // Member als statisch montieren
#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
#pragma warning disable IDE1006 // Benennungsstile

namespace GalneLor.Lohn.ELM.V5_1
{
    /// BRIRELIO VERSION 5.1
    public static partial class AOLOViewgen
    {

        /// <summary>
        /// Brirelio Version: 5.1
        /// </summary>
        public static AALTestGetSalaryDeclarationRequest CreateXML_Version_5(AALStrukCreateBrirelioXML pCreateBrirelioXML)
        {
            // Once set, _hasError stops the request body from being attached, so a failed step
            // yields a result that carries only its processing status and messages.
            bool _hasError = false;
            AALTestGetSalaryDeclarationRequest _aalTestGetSalaryDeclarationRequest = new AALTestGetSalaryDeclarationRequest();
            AALTestGetCompany aalTestGetCompany = new AALTestGetCompany();
            AALTestGetGeneralSalaryDeclarationDescription _aALTestGetGeneralSalaryDeclarationDescription = new AALTestGetGeneralSalaryDeclarationDescription();

            // Null input returns at once with the abort flag and a message set, before any domain
            // evaluation or database access takes place.
            if (pCreateBrirelioXML == null)
            {
                _aalTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch = true;
                _aalTestGetSalaryDeclarationRequest.Verarbeitung.ListMessages.Add("Die Imputparameter für die Funktion zum erstellen des Brirelio-XML's sind leer.");
                return _aalTestGetSalaryDeclarationRequest;
            }
            try
            {
                // The domain flags are computed once here and then passed both to GetCompany and
                // to GetJob, so the staff data and the addressee controls cover the same set of
                // domains.
                AALStrukViewgenDomaeneAufbereiten _viewgenDomaeneAufbereiten = SetAufzubereitenteDomaenen(pCreateBrirelioXML);

                //DB-Context
                using (AOMandantLohnContextCore _contextMandantLohn = new(GalneLor.Global.AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The connection is checked open before the first query, and the same context
                    // is reused for GetCompany, GetJob and GetGeneralSalaryDeclarationDescription
                    // inside this using block.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                    // Copies the relevant input fields into GetCompany's own parameter structure
                    // and adds the domain flags computed above.
                    AALStrukCreateBrirelioXMLGetCompany _create = new AALStrukCreateBrirelioXMLGetCompany();
                    _create.MandantID = pCreateBrirelioXML.MandantID;
                    _create.MeldungsArt = pCreateBrirelioXML.MeldungsArt;
                    _create.Kalenderjahr = pCreateBrirelioXML.Kalenderjahr;
                    _create.PeriodeID = pCreateBrirelioXML.PeriodeID;
                    _create.ListMitarbeiter = pCreateBrirelioXML.ListMitarbeiter;
                    _create.ListInstitution = pCreateBrirelioXML.ListInstitution;
                    _create.ListELMAHV = pCreateBrirelioXML.ListELMAHV;
                    _create.ListELMQST = pCreateBrirelioXML.ListELMQST;
                    _create.BackgroundWorker = pCreateBrirelioXML.BackgroundWorker;
                    _create.ViewgenDomaeneAufbereiten = _viewgenDomaeneAufbereiten;
                    _create.LohnausweisQSTStandardtextZiffer15Ausgeben = pCreateBrirelioXML.LohnausweisQSTStandardtextZiffer15Ausgeben;

                    aalTestGetCompany = GetCompany(_contextMandantLohn, _create);

                    // The request takes over the company step's processing status, so that step's
                    // abort flag and messages become the result's status from this point on.
                    _aalTestGetSalaryDeclarationRequest.Verarbeitung = aalTestGetCompany.Verarbeitung;
                    // The messages are only logged here because they already sit in the processing
                    // status adopted just above.
                    if (aalTestGetCompany.Verarbeitung.Abbruch == true)
                    {
                        _hasError = true;
                        foreach (string _strMessage in aalTestGetCompany.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, _strMessage, true);
                        }
                    }


                    if (_hasError == false)
                    {

                        GalneLor.Lohn.Version_5_1.SalaryDeclarationRequestType _salaryDeclarationRequestType = new();
                        _salaryDeclarationRequestType.RequestContext = new();
                        // GetRequestContext returns a complete context object, so the instance
                        // created on the line before is replaced at once.
                        _salaryDeclarationRequestType.RequestContext = GetRequestContext(pCreateBrirelioXML.MandantID, pCreateBrirelioXML.UebertragungsDatum, pCreateBrirelioXML.TestMeldung, pCreateBrirelioXML.MonitoringID);

                        List<string> _listQSTKantoneMitDaten = new List<string>();
                        // Must run after GetCompany, because it reads the staff's tax-at-source
                        // entries from the company that GetCompany returned.
                        _listQSTKantoneMitDaten = GetQSTKantoneMitDaten(aalTestGetCompany.Company);

                        _salaryDeclarationRequestType.Job = new();
                        // GetJob receives the canton list just built so that the tax-at-source
                        // addressees can be limited to cantons that actually have data.
                        _salaryDeclarationRequestType.Job = GetJob(_contextMandantLohn, pCreateBrirelioXML.Kalenderjahr, pCreateBrirelioXML.ListInstitution, pCreateBrirelioXML.EndbenutzerBenachrichtigung, _viewgenDomaeneAufbereiten, _listQSTKantoneMitDaten);


                        //Ersatzmeldung XML
                        if (pCreateBrirelioXML.ErsatzMeldung)
                        {
                            // The substitution element is created only for a replacement report
                            // and carries the ID of the predecessor declaration taken from the
                            // input.
                            _salaryDeclarationRequestType.Substitution = new();
                            _salaryDeclarationRequestType.Substitution.PredecessorDeclarationIDWithAcceptedState = pCreateBrirelioXML.ErsatzUrsprungDeclareID;
                        }

                        GalneLor.Lohn.Version_5_1.SalaryDeclarationType _salaryDeclarationTyp = new();
                        // The string is built with the current culture's decimal separator so that
                        // parsing succeeds in any culture. With "." as separator the input is
                        // "0.0", and with "," it is "0,0"; both give the decimal 0.0.
                        _salaryDeclarationTyp.schemaVersion = decimal.Parse("0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0");
                        _salaryDeclarationTyp.Company = aalTestGetCompany.Company;
                        
                        _aALTestGetGeneralSalaryDeclarationDescription = GetGeneralSalaryDeclarationDescription(_contextMandantLohn, pCreateBrirelioXML.MandantID, pCreateBrirelioXML.Kalenderjahr);
                        // The Abbruch flag of GetGeneralSalaryDeclarationDescription is passed on
                        // to the request, and the test below reads that result.
                        _aalTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch = _aALTestGetGeneralSalaryDeclarationDescription.Verarbeitung.Abbruch;
                        if (_aALTestGetGeneralSalaryDeclarationDescription.Verarbeitung.Abbruch == false)
                        {
                            _salaryDeclarationTyp.GeneralSalaryDeclarationDescription = _aALTestGetGeneralSalaryDeclarationDescription.GeneralSalaryDeclarationDescription;
                        }
                        else
                        {
                            // On failure, each message is appended to the result's processing
                            // status and logged, and _hasError keeps the declaration from being
                            // attached further below.
                            _hasError = true;
                            foreach (string _strMessage in _aALTestGetGeneralSalaryDeclarationDescription.Verarbeitung.ListMessages)
                            {
                                _aalTestGetSalaryDeclarationRequest.Verarbeitung.ListMessages.Add(_strMessage);
                                AALGlobalLog.Write(TraceLevel.Error, _strMessage, true);
                            }
                        }

                        // The declaration is always placed on the request type, but the request
                        // type reaches the result only when no step has failed.
                        _salaryDeclarationRequestType.SalaryDeclaration = _salaryDeclarationTyp;
                        if (_hasError == false)
                        {
                            _aalTestGetSalaryDeclarationRequest.SalaryDeclarationRequest = _salaryDeclarationRequestType;
                        }

                    }

                }
            }
            catch (Exception _ex)
            {
                // The exception is only logged here and the abort flag is left as it was, so the
                // caller receives the request as it stood when the exception was thrown, usually
                // without SalaryDeclarationRequest set.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
            }
            return _aalTestGetSalaryDeclarationRequest;
        }

        #region ViewgenKonfigurationstabelle

        /// <summary>
        /// Konfigrationstabelle
        /// </summary>
        private static AALStrukViewgenDomaeneAufbereiten SetAufzubereitenteDomaenen(AALStrukCreateBrirelioXML pCreateBrirelioXML)
        {
            // For null input, or for a report kind not handled below, this object is returned with
            // its default flag values.
            AALStrukViewgenDomaeneAufbereiten _viewgenDomaeneAufbereiten = new AALStrukViewgenDomaeneAufbereiten();

            try
            {
                if (pCreateBrirelioXML != null)
                {

                    _viewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten = false;


                    // For an annual report, each domain is prepared only if some receiving
                    // institution has that insurance type marked for transmission. BVG is always
                    // left off in this branch.
                    if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung)
                    {

                        //AHVALV
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten = true;
                        }

                        //UVG
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneUVGAufbereiten = true;
                        }

                        //UVGZ
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten = true;
                        }
               
                        //KTG
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneKTGAufbereiten = true;
                        }

                        //BVG
                        _viewgenDomaeneAufbereiten.DomaeneBVGAufbereiten = false;


                        //FAK
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneFAKAufbereiten = true;
                        }

                        //TAX
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneTAXAufbereiten = true;
                        }

                        //STATISTIC
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.STATISTIC) == true)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten = true;
                        }
                    }
                    else if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                    {

                        //AHVALV-EMA
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV) == true)
                        {
                            // The AHV EMA domain needs two things at once: an AHV/ALV receiver
                            // marked for transmission and at least one entry in ListELMAHV. For
                            // example, a marked receiver with an empty or null list leaves the
                            // flag false.
                            if (pCreateBrirelioXML.ListELMAHV != null && pCreateBrirelioXML.ListELMAHV.Count > 0)
                            {
                                _viewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten = true;
                            }
                        }

                        //QST
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST) == true)
                        {
                            // For a monthly report, only the AHV EMA domain and the tax-at-source
                            // domain can be switched on; all other domain flags keep their
                            // defaults.
                            _viewgenDomaeneAufbereiten.DomaeneQSTAufbereiten = true;

                        }
                    }
                    else if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung)
                    {
                        
                        //AHVALV
                        if (pCreateBrirelioXML.ViewgenAuswertungen.AHVLohnbescheinigung || pCreateBrirelioXML.ViewgenAuswertungen.AHVFreiePersonen)
                        {
                            // In the evaluation branch, the flags follow the user's report
                            // selections and ignore the receiver list. If ViewgenAuswertungen is
                            // null, the first access throws, the catch logs the exception, and
                            // every flag from this branch stays unset.
                            _viewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten = true;
                        }


                        //UVG
                        if (pCreateBrirelioXML.ViewgenAuswertungen.UVGAbrechnung)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneUVGAufbereiten = true;
                        }


                        //UVGZ
                        if (pCreateBrirelioXML.ViewgenAuswertungen.UVGZAbrechnung)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten = true;
                        }


                        //KTG
                        if (pCreateBrirelioXML.ViewgenAuswertungen.KTGAbrechnung)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneKTGAufbereiten = true;
                        }


                        // BVG
                        _viewgenDomaeneAufbereiten.DomaeneBVGAufbereiten = false;

                        //FAK
                        if (pCreateBrirelioXML.ViewgenAuswertungen.FAKAbrechnung || pCreateBrirelioXML.ViewgenAuswertungen.FAKDetailAbrechnung)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneFAKAufbereiten = true;
                        }

                        //TAX
                        if (pCreateBrirelioXML.ViewgenAuswertungen.Lohnausweis)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneTAXAufbereiten = true;
                        }


                        //STATISTIC
                        if (pCreateBrirelioXML.ViewgenAuswertungen.BfsReport)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten = true;
                        }


                        //QST
                        if (pCreateBrirelioXML.ViewgenAuswertungen.Quellensteuerabrechnung)
                        {
                            _viewgenDomaeneAufbereiten.DomaeneQSTAufbereiten = true;
                        }
                    }



                }


            }
            catch (Exception _ex)
            {
                // Exceptions are logged and the flags set so far are still returned, so a partial
                // configuration can reach the caller.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);

            }
            return _viewgenDomaeneAufbereiten;
        }



        /// <summary>
        /// Prüvt ob die übergebene Institution als Empfängen in den Empfängerinstitution (KONTAKT-EMPFAENGER) vorhanden ist und zur Übermittlung markiert wurde
        /// </summary>
        private static bool InstitutionAlsEmpfaengerVorhanden(List<AALStrukEmpfaengerInstitution> pListEmpfaenger, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Stays false for a null or empty receiver list, and for receivers whose detail list
            // is null or empty.
            bool _itemExist = false;
            try
            {
                if (pListEmpfaenger != null && pListEmpfaenger != null && pListEmpfaenger.Count > 0)
                {
                    // Checks the receivers in list order and stops at the first one that has a
                    // matching detail.
                    foreach (AALStrukEmpfaengerInstitution _item in pListEmpfaenger)
                    {
                        if (_item.ListEmpfaengerDetail != null && _item.ListEmpfaengerDetail.Count > 0)
                        { 
                            // The enum value is compared as an int because the detail stores the
                            // type numerically, and only details with Uebermitteln set count. For
                            // example, a receiver holding one UVG detail with Uebermitteln false
                            // and one with true gives a count of 1.
                            int _listCount = _item.ListEmpfaengerDetail.Where(w => w.VersicherungArt == (int)pVersicherungsArt && w.Uebermitteln == true).Count();
                            if (_listCount > 0)
                            {
                                _itemExist = true;
                                // A single match is enough, so the loop exits early and skips any
                                // remaining receivers.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
            }
            return _itemExist;
        }

        #endregion


        #region SalaryDeclarationConvert

        /// <summary>
        /// Welcher Software-Anbieter (RequestContext)
        /// </summary>
        public static GalneLor.Lohn.Version_5_1.RequestContextType GetRequestContext(int pMandantID, DateTime? pUebertragungsDatum, bool pTestmeldung, string pMonitoringID)
        {

            GalneLor.Lohn.Version_5_1.RequestContextType _requestContext = new();
            try
            {
                // The user agent block is filled with fixed producer, product, version and
                // certificate strings.
                _requestContext.UserAgent = new();
                _requestContext.UserAgent.Producer = "GalneLor AG";
                _requestContext.UserAgent.Name = "GalneLor Lohn";
                _requestContext.UserAgent.Version = "1.3.6";
                _requestContext.UserAgent.Certificate = "1144.18";
                // The string is built with the culture's decimal separator so that parsing works
                // in any culture; "5" plus the separator plus "0" gives the decimal 5.0.
                _requestContext.UserAgent.StandardVersion = decimal.Parse("5" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0");


                AAPMOMandant? _aapMOMandant = null;
                using (AOApplikationContextCore _contextApplikation = new(GalneLor.Global.AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(_contextApplikation);
                    // The mandant is read from the application database, which uses a different
                    // connection string from the payroll context used elsewhere. That context is
                    // disposed of before the result is used.
                    _aapMOMandant = Datenbank.AAPDBMandant.SelectOne(_contextApplikation, new() { AAPMAMandantID = pMandantID });
                }
                if (_aapMOMandant != null)
                {
                    _requestContext.CompanyName = new();
                    _requestContext.CompanyName.HRRCName = _aapMOMandant.AAPMAFirmenname;
                    // A complementary name line is added only when the first name suffix is
                    // non-empty. Otherwise ComplementaryLine is not assigned at all.
                    if (string.IsNullOrEmpty(_aapMOMandant.AAPMAFirmennameZusatz1) == false)
                    {
                        _requestContext.CompanyName.ComplementaryLine = new List<string>();
                        _requestContext.CompanyName.ComplementaryLine.Add(_aapMOMandant.AAPMAFirmennameZusatz1);
                    }
                }
                else
                {
                    _requestContext.CompanyName = new();
                    // If no mandant is found, a placeholder name is used so that the company name
                    // element still exists.
                    _requestContext.CompanyName.HRRCName = "Name unbekannt";
                }



                // A null transmission date becomes default(DateTime), which is DateTime.MinValue.
                _requestContext.TransmissionDate = pUebertragungsDatum.GetValueOrDefault();
                // A new GUID is generated on each call, so two calls for the same mandant produce
                // different request IDs.
                _requestContext.RequestID = Guid.NewGuid().ToString();


                // Only the four exact culture strings are mapped. Any other setting leaves
                // LanguageCode at its default value.
                if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "de-CH")
                {
                    _requestContext.LanguageCode = LanguageCodeType.de;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "fr-CH")
                {
                    _requestContext.LanguageCode = LanguageCodeType.fr;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "it-CH")
                {
                    _requestContext.LanguageCode = LanguageCodeType.it;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "en-US")
                {
                    _requestContext.LanguageCode = LanguageCodeType.en;
                }

                if (pTestmeldung == true)
                {
                    // A test report is marked by the presence of an empty TestCase object. For a
                    // normal report the element is left unset.
                    _requestContext.TestCase = new();
                }

                //Wartung-Pflichfeld (Existiert dies Tag nicht, resultiert beim Validieren im folgenden Fehler: wartungsidentifikation == null)
                _requestContext.MonitoringID = pMonitoringID;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
            }

            return _requestContext;
        }



        /// <summary>
        /// Liste der Quellensteuerkantone und Daten (pro Kanton) die an die Firma gemeldet werden (Wenn die Liste mit KantonIDRef-Nullwirt ist (dann nur ein Mitarbeiter an dem keine Personenbezogene Quellensteuer einbehalten wurden)
        /// </summary>
        public static List<string> GetQSTKantoneMitDaten(GalneLor.Lohn.Version_5_1.CompanyType pCompany)
        {
            // Returns an empty list for a null company, null staff or staff without tax-at-source
            // entries.
            List<string> _listQSTKantoneMitDaten = new List<string>();
            try
            {
                if (pCompany != null && pCompany.Staff != null)
                {
                    // Takes a list copy of the staff collection and then iterates over that copy.
                    List<GalneLor.Lohn.Version_5_1.PersonType> _tempListPerson = pCompany.Staff.ToList();
                    foreach (GalneLor.Lohn.Version_5_1.PersonType _personType in _tempListPerson)
                    {
                        if (_personType.TaxAtSourceSalaries != null && _personType.TaxAtSourceSalaries.Count() > 0)
                        {
                            foreach (GalneLor.Lohn.Version_5_1.TaxAtSourceSalaryType _itemTaxAtSourceSalarie in _personType.TaxAtSourceSalaries)
                            {
                                // This is a linear duplicate check: FirstOrDefault returns the
                                // matching reference or null, so a null or empty result means the
                                // canton is not listed yet. For example, person A with references
                                // X and Y and person B with Y give the list [X, Y], in first-seen
                                // order.
                                string? _checkKanton = _listQSTKantoneMitDaten.Where(w => w == _itemTaxAtSourceSalarie.institutionIDRef).FirstOrDefault();
                                if (String.IsNullOrEmpty(_checkKanton) == true)
                                {
                                    _listQSTKantoneMitDaten.Add(_itemTaxAtSourceSalarie.institutionIDRef);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
            }
            return _listQSTKantoneMitDaten;
        }


        /// <summary>
        /// Builds the job part of the request, which holds the optional end-user notification and
        /// one addressee control per prepared domain. The per-insurance domains produce one control
        /// for each insurance of that type in the given calendar year. Each control gets its
        /// reference from the insurance ID and its transmission flag from the receiver list. TAX
        /// and STATISTIC each get a single control without a reference. Tax-at-source cantons are
        /// limited to those named in pListQSTKantoneMitDaten whenever that list has entries.
        /// </summary>
        public static GalneLor.Lohn.Version_5_1.JobType GetJob(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, List<AALStrukEmpfaengerInstitution> pListInstitution, AALStrukCreateBrirelioXMLEndbenutzer pEndbenutzerBenachrichtigung, AALStrukViewgenDomaeneAufbereiten pViewgenDomaeneAufbereiten, List<string> pListQSTKantoneMitDaten)
        {

            // The job and the addressee object are created before the try block, so a caught
            // exception still returns a job with whatever addressees were added up to that point.
            GalneLor.Lohn.Version_5_1.JobType _jobType = new();
            List<AMAMOLOVersicherung>? _tempVersicherung = null;

            GalneLor.Lohn.Version_5_1.UserNotificationType? _userNotificationType = null;
            GalneLor.Lohn.Version_5_1.AddresseeType _addresseeType = new GalneLor.Lohn.Version_5_1.AddresseeType();

            try
            {

                // The notification is built only when end-user data is passed in; its name, email
                // address and phone number are copied over unchanged.
                if (pEndbenutzerBenachrichtigung != null)
                {
                    if (_userNotificationType == null)
                    {
                        _userNotificationType = new GalneLor.Lohn.Version_5_1.UserNotificationType();
                    }
                    _userNotificationType.Name = pEndbenutzerBenachrichtigung.Name;
                    _userNotificationType.EmailAddress = pEndbenutzerBenachrichtigung.EmailAdresse;
                    _userNotificationType.PhoneNumber = pEndbenutzerBenachrichtigung.TelefonNummer;
                }



                // All insurances for the calendar year are loaded once and then filtered per
                // domain below. The AHV/ALV filter serves both the annual and the EMA flag.
                List<AMAMOLOVersicherung> _versicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr));
                if (_versicherung != null)
                {

                    //AHV/ALV
                    if ((pViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten == true || pViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten == true))
                    {
                        // Keeps only the AHV/ALV insurances. If there are none, the result is an
                        // empty list and AHVAVS is still set to an empty collection.
                        _tempVersicherung = new List<AMAMOLOVersicherung>(_versicherung.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV));

                        if (_tempVersicherung != null)
                        {
                            _addresseeType.AHVAVS = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();
                            foreach (AMAMOLOVersicherung _item in _tempVersicherung)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                // The institution reference is derived from the insurance ID,
                                // which ties this control to the institution entry carrying the
                                // same reference elsewhere in the declaration.
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_item.AMAVEVersicherungID.ToString());
                                // The default of false holds when no receiver list is given.
                                // Otherwise the flag comes from GetUbermittlungsFlag, which is
                                // passed the insurance record itself.
                                _control.ProcessByDistributor = false;

                                if (pListInstitution != null)
                                {
                                    _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _item, default(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt));
                                }

                                _addresseeType.AHVAVS.Add(_control);
                            }
                        }
                    }

                    //FAK
                    if (pViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten == true)
                    {
                        // Same pattern as AHV/ALV, applied to the FAK insurances, with the results
                        // collected in FAKCAF.
                        _tempVersicherung = new List<AMAMOLOVersicherung>(_versicherung.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK));

                        if (_tempVersicherung != null)
                        {
                            _addresseeType.FAKCAF = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();
                            foreach (AMAMOLOVersicherung _item in _tempVersicherung)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_item.AMAVEVersicherungID.ToString());
                                _control.ProcessByDistributor = false;

                                if (pListInstitution != null)
                                {
                                    _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _item, default(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt));
                                }

                                _addresseeType.FAKCAF.Add(_control);
                            }
                        }
                    }

                    //UVG
                    if (pViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten == true)
                    {
                        // Same pattern for the UVG insurances, collected in UVGLAA.
                        _tempVersicherung = new List<AMAMOLOVersicherung>(_versicherung.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG));

                        if (_tempVersicherung != null)
                        {
                            _addresseeType.UVGLAA = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();
                            foreach (AMAMOLOVersicherung _item in _tempVersicherung)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_item.AMAVEVersicherungID.ToString());
                                _control.ProcessByDistributor = false;

                                if (pListInstitution != null)
                                {
                                    _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _item, default(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt));
                                }

                                _addresseeType.UVGLAA.Add(_control);
                            }
                        }

                    }

                    //UVGZ
                    if (pViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten == true)
                    {
                        // Same pattern for the UVGZ insurances, collected in UVGZLAAC.
                        _tempVersicherung = new List<AMAMOLOVersicherung>(_versicherung.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ));

                        if (_tempVersicherung != null)
                        {
                            _addresseeType.UVGZLAAC = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();
                            foreach (AMAMOLOVersicherung _item in _tempVersicherung)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_item.AMAVEVersicherungID.ToString());
                                _control.ProcessByDistributor = false;

                                if (pListInstitution != null)
                                {
                                    _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _item, default(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt));
                                }
                                _addresseeType.UVGZLAAC.Add(_control);
                            }
                        }
                    }

                    //KTG
                    if (pViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten == true)
                    {
                        // Same pattern for the KTG insurances, collected in KTGAMC.
                        _tempVersicherung = new List<AMAMOLOVersicherung>(_versicherung.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG));

                        if (_tempVersicherung != null)
                        {
                            _addresseeType.KTGAMC = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();
                            foreach (AMAMOLOVersicherung _item in _tempVersicherung)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_item.AMAVEVersicherungID.ToString());
                                _control.ProcessByDistributor = false;

                                if (pListInstitution != null)
                                {
                                    _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _item, default(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt));
                                }
                                _addresseeType.KTGAMC.Add(_control);
                            }
                        }
                    }

                    //TAX
                    if (pViewgenDomaeneAufbereiten.DomaeneTAXAufbereiten == true)
                    {
                        // TAX uses a single control without an institution reference. Its flag is
                        // looked up by insurance type instead of by insurance record, and the
                        // receiver list is passed on without the null check used in the
                        // per-insurance blocks.
                        GalneLor.Lohn.Version_5_1.ControlsType _control = new GalneLor.Lohn.Version_5_1.ControlsType();
                        _control.ProcessByDistributor = false;
                        _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, null, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX);
                        _addresseeType.Tax = _control;
                    }

                    //STATISTIC
                    if (pViewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten == true)
                    {
                        // STATISTIC likewise gets one control, whose flag is looked up by type
                        // only.
                        GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                        _control.ProcessByDistributor = false;
                        _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, null, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.STATISTIC);
                        _addresseeType.Statistic = _control;
                    }

                    //QST
                    if (pViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten == true)
                    {
                        //Übergebene Kantone
                        List<AMAMOLOMandantQST> _tempb = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderJahr));
                        // Collects the tax-at-source controls. It is assigned to TaxAtSource only
                        // when the canton query returns a list.
                        List<GalneLor.Lohn.Version_5_1.ControlsMultiType> _listQst = new List<GalneLor.Lohn.Version_5_1.ControlsMultiType>();

                        if (_tempb != null)
                        {
                            foreach (AMAMOLOMandantQST _item in _tempb)
                            {
                                GalneLor.Lohn.Version_5_1.ControlsMultiType _control = new GalneLor.Lohn.Version_5_1.ControlsMultiType();
                                // The canton reference is built with the tax-at-source canton
                                // format. The filter below compares by exact string equality, so
                                // this format must match the institutionIDRef values collected
                                // from the staff's tax-at-source salaries.
                                _control.institutionIDRef = Viewgen.Shared.AOLOViewgenShared.IDRefQSTKantonConcat(_item.AMAMQQSTKantonCD.ToString());
                                _control.ProcessByDistributor = false;
                                //Ubermittungsflag
                                if (pListInstitution != null)
                                {
                                    // The transmission flag for a canton is looked up from the
                                    // receiver list by the mandant's canton record.
                                    _control.ProcessByDistributor = GetUbermittlungsFlagQSTKanton(pListInstitution, _item);
                                }

                                //Prüfen ob der Kanton an welchem Mitarbeiter Quellensteuern einbehalten worden sind im List sind
                                if (pListQSTKantoneMitDaten != null && pListQSTKantoneMitDaten.Count > 0)
                                {
                                    // When cantons with data are known, a canton is kept only if
                                    // its reference appears in that list. For example, with data
                                    // only for X, the configured cantons X and Y produce just the
                                    // control for X.
                                    string? _checkKanton = pListQSTKantoneMitDaten.Where(w => w == _control.institutionIDRef).FirstOrDefault();
                                    if (String.IsNullOrEmpty(_checkKanton) == false)
                                    {
                                        _listQst.Add(_control);
                                    }
                                }
                                else
                                { 
                                    // When no canton with data was found, or the list is null,
                                    // every configured canton of the year is included.
                                    _listQst.Add(_control);
                            }
                        }
                            _addresseeType.TaxAtSource = _listQst;
                        }
                    }

                }
            }
            catch (Exception _ex)
            {
                // Exceptions are logged without being rethrown, so the job below is still finished
                // with the addressees built up to that point.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
            }

            // EndUserNotification is assigned only when end-user data was given; otherwise it
            // keeps the job's default.
            if (pEndbenutzerBenachrichtigung != null)
            {
                _jobType.EndUserNotification = _userNotificationType;
            }
            // Addressees is assigned on every path, including after an exception, so the job
            // always carries the addressee object even if some domains are missing from it.
            _jobType.Addressees = _addresseeType;

            return _jobType;
        }


        #endregion
    }
}
