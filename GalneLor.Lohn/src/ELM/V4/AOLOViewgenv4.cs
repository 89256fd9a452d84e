/*
 * Builds two parts of a salary declaration message: the job, which holds the addressees and an
 * optional end-user notification, and the company block. GetJob loads the client's insurances for
 * the calendar year and, for each enabled domain, creates addressee entries. Each entry's
 * ProcessByDistributor flag is looked up in the recipient institution list by GetUbermittlungsFlag
 * or GetUbermittlungsFlagQSTKanton. GetCompany runs its steps in a fixed order: description,
 * staff, canton list, institutions, totals, counters and statistic. Each step's Verarbeitung
 * replaces the shared status on the result. Errors are logged through AALGlobalLog and swallowed,
 * so callers get partly filled results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;

using GalneLor.Lohn.Viewgen.Shared;
using static GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared;

using GalneLor.Lohn.Version_4;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {

        #region Adresse für Versand ermitteln

        /// <summary>
        /// Job mit Adressaten und Endbenutzer-Benachrichtigung erstellen
        /// </summary>
        public static JobType GetJob(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, List<AALStrukEmpfaengerInstitution> pListInstitution, AALStrukCreateBrirelioXMLEndbenutzer pEndbenutzerBenachrichtigung, AALStrukViewgenDomaeneAufbereiten pViewgenDomaeneAufbereiten, List<String> pListQSTKantoneMitDaten)
        {
            // The job is returned even after an exception, and any addressee arrays filled before
            // the failure stay on it.
            JobType _job = new JobType();

            List<AMAMOLOVersicherung> _listVersicherung = null;

            // Stays null unless a notification struct is passed in, and is attached to the job
            // only in that case.
            UserNotificationType _userNotification = null;
            // Created up front so the job's Addressees is never null; a domain whose flag is off
            // leaves its array null.
            AddresseeType _addresse = new AddresseeType();

            // One shared write index for all domain arrays; it is reset to 0 before each loop, so
            // every array is filled from slot 0.
            int _index = 0;

            try
            {
                // Copies name, e-mail and phone from the caller's struct as they are, including
                // null values.
                if (pEndbenutzerBenachrichtigung != null)
                {
                    if (_userNotification == null) { _userNotification = new UserNotificationType(); }
                    _userNotification.Name = pEndbenutzerBenachrichtigung.Name;
                    _userNotification.EmailAddress = pEndbenutzerBenachrichtigung.EmailAdresse;
                    _userNotification.PhoneNumber = pEndbenutzerBenachrichtigung.TelefonNummer;
                }

                // All insurances of the client for the year, loaded once and then filtered by kind
                // for each domain below. If SelectAll returned null, the List constructor would
                // throw and the catch would log it, leaving Addressees empty.
                List<AMAMOLOVersicherung> _listVersicherungMandant = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr));
                if (_listVersicherungMandant != null)
                {

                    // Either AHV flag, the standard one or the EMA one, produces the single AHVAVS
                    // array.
                    if (pViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten || pViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten)
                    {
                        // Matches the int insurance kind against the enum cast to int; insurances
                        // of other kinds are skipped.
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherungMandant.Where(w => w.AMAVEVersicherungsArt == (int) AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVAVS));
                        if (_listVersicherung != null)
                        {
                            // The array is sized to the filtered count, so every slot is written
                            // exactly once. A client with no insurance of this kind gets an empty
                            // array, not null.
                            _addresse.AHVAVS = new ControlsMultiType[_listVersicherung.Count];
                            _index = 0;
                            foreach (AMAMOLOVersicherung _versicherung in _listVersicherung)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefConcat(_versicherung.AMAVEVersicherungID.ToString());

                                // Versicherungs-Infos holen
                                _control.ProcessByDistributor = false;
                                // Without a recipient list the flag stays false. With the default
                                // kind, GetUbermittlungsFlag matches this insurance by year and
                                // ID, so an institution detail for the same ID in another year
                                // does not count.
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _versicherung); }

                                _addresse.AHVAVS[_index] = _control;
                                _index += 1;
                            }
                        }
                    }

                    // Same pattern as the AHV block, filtered to insurances of kind FAKCAF and
                    // written to the FAKCAF array.
                    if (pViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten)
                    {
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherungMandant.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAKCAF));
                        if (_listVersicherung != null)
                        {
                            _addresse.FAKCAF = new ControlsMultiType[_listVersicherung.Count];
                            _index = 0;
                            foreach (AMAMOLOVersicherung _versicherung in _listVersicherung)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefConcat(_versicherung.AMAVEVersicherungID.ToString());

                                // Versicherungs-Infos holen
                                _control.ProcessByDistributor = false;
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _versicherung); }

                                _addresse.FAKCAF[_index] = _control;
                                _index += 1;
                            }
                        }
                    }

                    // Same pattern, filtered to kind UVGLAA. It is independent of the UVGZ block
                    // below; either can be enabled alone.
                    if (pViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten)
                    {
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherungMandant.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGLAA));
                        if (_listVersicherung != null)
                        {
                            _addresse.UVGLAA = new ControlsMultiType[_listVersicherung.Count];
                            _index = 0;
                            foreach (AMAMOLOVersicherung _versicherung in _listVersicherung)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefConcat(_versicherung.AMAVEVersicherungID.ToString());

                                // Versicherungs-Infos holen
                                _control.ProcessByDistributor = false;
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _versicherung); }

                                _addresse.UVGLAA[_index] = _control;
                                _index += 1;
                            }
                        }
                    }

                    // Same pattern for kind UVGZLAAC, driven by its own domain flag.
                    if (pViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten)
                    {
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherungMandant.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZLAAC));
                        if (_listVersicherung != null)
                        {
                            _addresse.UVGZLAAC = new ControlsMultiType[_listVersicherung.Count];
                            _index = 0;
                            foreach (AMAMOLOVersicherung _versicherung in _listVersicherung)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefConcat(_versicherung.AMAVEVersicherungID.ToString());

                                // Versicherungs-Infos holen
                                _control.ProcessByDistributor = false;
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _versicherung); }

                                _addresse.UVGZLAAC[_index] = _control;
                                _index += 1;
                            }
                        }
                    }

                    // Same pattern for kind KTGAMC, the last of the per-insurance domains.
                    if (pViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten)
                    {
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherungMandant.Where(w => w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTGAMC));
                        if (_listVersicherung != null)
                        {
                            _addresse.KTGAMC = new ControlsMultiType[_listVersicherung.Count];
                            _index = 0;
                            foreach (AMAMOLOVersicherung _versicherung in _listVersicherung)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefConcat(_versicherung.AMAVEVersicherungID.ToString());

                                // Versicherungs-Infos holen
                                _control.ProcessByDistributor = false;
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, _versicherung); }

                                _addresse.KTGAMC[_index] = _control;
                                _index += 1;
                            }
                        }
                    }

                    #region Quellensteuer

                    // Tax has one ControlsType rather than one entry per insurance. Its flag is
                    // found by kind TAX alone, with no insurance passed in. A null recipient list
                    // is handled inside GetUbermittlungsFlag and yields false.
                    if (pViewgenDomaeneAufbereiten.DomaeneTAXAufbereiten)
                    {
                        ControlsType _control = new ControlsType();

                        _control.ProcessByDistributor = false;
                        _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, null, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX);

                        _addresse.Tax = _control;

                    }

                    #endregion

                    #region Statistik

                    // Statistic also gets a single control, and its flag is looked up by kind
                    // STATISTIC alone.
                    if (pViewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten)
                    {
                        ControlsType _control = new ControlsType();

                        _control.ProcessByDistributor = false;
                        _control.ProcessByDistributor = GetUbermittlungsFlag(pListInstitution, null, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.STATISTIC);

                        _addresse.Statistic = _control;

                    }

                    #endregion

                    #region Quellensteuer-Kanton

                    // Canton entries come from the client's canton records for the year, not from
                    // the insurance list loaded above.
                    if (pViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten)
                    {
                        List<AMAMOLOMandantQST> _qstKanton = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderJahr));

                        List<ControlsMultiType> _listControl = new List<ControlsMultiType>();

                        if (_qstKanton != null)
                        {
                            foreach (AMAMOLOMandantQST _itemQSTKanton in _qstKanton)
                            {
                                ControlsMultiType _control = new ControlsMultiType();

                                // Institutions-ID
                                _control.institutionIDRef = AOLOViewgenShared.IDRefQSTKantonConcat(_itemQSTKanton.AMAMQQSTKantonCD.ToString());

                                _control.ProcessByDistributor = false;
                                // Matched by year and canton code among details of kind
                                // TAXATSOURCE; without a recipient list the flag stays false.
                                if (pListInstitution != null) { _control.ProcessByDistributor = GetUbermittlungsFlagQSTKanton(pListInstitution, _itemQSTKanton); }

                                // With a non-empty list of cantons that have data, only cantons
                                // whose reference is in that list are kept. Example: canton
                                // records A and B with a list holding only A's reference gives one
                                // entry, A. A null or empty list keeps every canton.
                                if (pListQSTKantoneMitDaten != null && pListQSTKantoneMitDaten.Count > 0)
                                {
                                    String _strID = pListQSTKantoneMitDaten.Where(w => w == _control.institutionIDRef).FirstOrDefault();
                                    // FirstOrDefault gives null when the reference is absent, and
                                    // that canton is then left out.
                                    if (!String.IsNullOrEmpty(_strID))
                                    {
                                        _listControl.Add(_control);
                                    }
                                }
                                else
                                {
                                    _listControl.Add(_control);
                                }
                            }

                            // Set even when no canton survives the filter, which gives an empty
                            // array. It stays null only when the canton domain is off.
                            _addresse.TaxAtSource = _listControl.ToArray();
                        }
                    }

                    #endregion

                }
            }
            catch (System.Exception ue)
            {
                // Logs the innermost exception and falls through, so the job is still returned
                // with whatever was built before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ue.GetBaseException().ToString(), true, "");
            }

            // The notification is attached only when the caller supplied one; otherwise
            // EndUserNotification keeps its default.
            if (pEndbenutzerBenachrichtigung != null) { _job.EndUserNotification = _userNotification; }
            _job.Addressees = _addresse;

            return _job;
        }

        /// <summary>
        /// Flag für Übermittlung nach Versicherung und Art holen
        /// </summary>
        public static bool GetUbermittlungsFlag(List<AALStrukEmpfaengerInstitution> pListInstitution, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.NichtDefiniert)
        {
            // Finds the forwarding flag for one recipient. With the default kind NichtDefiniert, the
            // match is by the insurance's year and ID. With any other kind, the match is by that
            // kind alone and pVersicherung is ignored. The first matching detail across all
            // institutions wins. No match, a null list or an error gives false.
            bool _flag = false;

            try
            {
                if (pListInstitution != null)
                {
                    foreach (AALStrukEmpfaengerInstitution _institution in pListInstitution)
                    {
                        if (_institution.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail _detail in _institution.ListEmpfaengerDetail)
                            {
                                if (pVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.NichtDefiniert)
                                {
                                    // Both sides must be non-null, and year and ID must both
                                    // match. A null pVersicherung therefore never matches in this
                                    // mode.
                                    if (pVersicherung != null && _detail.Versicherung != null && _detail.Versicherung.AMAKJJahr == pVersicherung.AMAKJJahr && _detail.Versicherung.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                    {
                                        _flag = _detail.Uebermitteln;
                                        return _flag;
                                    }
                                }
                                else
                                {
                                    // Compared as int against the detail's stored kind; the first
                                    // detail of that kind in list order decides, whatever its
                                    // insurance.
                                    if (_detail.VersicherungArt == (int) pVersicherungsArt)
                                    {
                                        _flag = _detail.Uebermitteln;
                                        return _flag;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ue)
            {
                AALGlobalLog.Write(TraceLevel.Error, ue.GetBaseException().ToString(), true, "");
            }

            return _flag;
        }

        /// <summary>
        /// Flag für Übermittlung nach Quellensteuer-Kanton holen
        /// </summary>
        public static bool GetUbermittlungsFlagQSTKanton(List<AALStrukEmpfaengerInstitution> pListInstitution, AMAMOLOMandantQST pMandantQST)
        {
            // Finds the forwarding flag for one canton record. Only details of kind TAXATSOURCE
            // are checked, and they are matched by year and canton code. The first match in
            // institution and detail order wins. No match, a null argument or an error gives
            // false.
            bool _flag = false;

            try
            {
                // Either argument being null skips the search entirely and returns false.
                if (pListInstitution != null && pMandantQST != null)
                {
                    foreach (AALStrukEmpfaengerInstitution _institution in pListInstitution)
                    {
                        if (_institution.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail _detail in _institution.ListEmpfaengerDetail)
                            {
                                if (_detail.VersicherungArt == (int) AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAXATSOURCE)
                                {
                                    // Details without a canton record are skipped rather than
                                    // treated as a match.
                                    if (_detail.MandantQST != null && _detail.MandantQST.AMAKJJahr == pMandantQST.AMAKJJahr && _detail.MandantQST.AMAMQQSTKantonCD == pMandantQST.AMAMQQSTKantonCD)
                                    {
                                        _flag = _detail.Uebermitteln;
                                        return _flag;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ue)
            {
                // Any exception during the search is logged and gives false, the same result as no
                // match.
                AALGlobalLog.Write(TraceLevel.Error, ue.GetBaseException().ToString(), true, "");
            }

            return _flag;
        }

        #endregion

        #region Lohnausweis für SalaryDeclarationMessage erstellen

        /// <summary>
        /// Company erstellen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pStrukCreateBrirelioXMLGetCompany"></param>
        public static AALTestGetCompany GetCompany(AOMandantLohnContextCore pContextMandantLohn, AALStrukCreateBrirelioXMLGetCompany pStrukCreateBrirelioXMLGetCompany)
        {
            // Fresh result structs per call. The code reads _struk.Verarbeitung directly, so it
            // relies on the constructor having created it.
            AALTestGetCompany _struk = new AALTestGetCompany();
            AALTestGetCompanyDescription _strukDescription = new AALTestGetCompanyDescription();
            AALTestGetCompanyStaff _strukStaff = new AALTestGetCompanyStaff();
            AALTestGetCompanyInstitutions _strukInstitutions = new AALTestGetCompanyInstitutions();
            AALTestGetCompanySalaryTotals _strukSalaryTotals = new AALTestGetCompanySalaryTotals();
            AALTestGetCompanySalaryCounters _strukSalaryCounters = new AALTestGetCompanySalaryCounters();

            CompanyType _company = new CompanyType();

            try
            {
                // A client ID of 0 or below stops here. The abort flag is set, a message is added,
                // and an empty company is returned without any further step.
                if (pStrukCreateBrirelioXMLGetCompany.MandantID <= 0)
                {
                    _struk.Verarbeitung.Abbruch = true;
                    String _strMessage = String.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} muss grösser als 0 sein.", pStrukCreateBrirelioXMLGetCompany.MandantID.ToString());
                    _struk.Verarbeitung.ListMessages.Add(_strMessage);
                }
                else
                {
                    #region CompanyDescription erstellen

                    // Abbruch is a nullable bool read as (!Abbruch) ?? false. False continues,
                    // while true and null both take the else branch, so a null status counts as
                    // aborted and only logs its messages.
                    _strukDescription = GetCompanyDescription(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompany.MandantID);
                    // Each step overwrites the shared status, so an abort here is replaced by the
                    // outcome of later steps. The staff status is restored after all steps.
                    _struk.Verarbeitung = _strukDescription.Verarbeitung;
                    if (!_struk.Verarbeitung.Abbruch ?? false)
                    {
                        _company.CompanyDescription = _strukDescription.CompanyDescription;
                    }
                    else
                    {
                        foreach (String _strMessage in _strukDescription.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, _strMessage, true, "");
                        }
                    }

                    #endregion

                    #region Mitarbeiter erstellen

                    // The staff request copies the report kind, year, period, employees,
                    // institutions, AHV and canton lists, background worker, domain flags and the
                    // print setting for item 15.
                    AALStrukCreateBrirelioXMLGetCompanyStaff _strukCreateBrirelioXMLGetCompanyStaff = new AALStrukCreateBrirelioXMLGetCompanyStaff();
                    _strukCreateBrirelioXMLGetCompanyStaff.MeldungsArt = pStrukCreateBrirelioXMLGetCompany.MeldungsArt;
                    _strukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr = pStrukCreateBrirelioXMLGetCompany.Kalenderjahr;
                    _strukCreateBrirelioXMLGetCompanyStaff.PeriodeID = pStrukCreateBrirelioXMLGetCompany.PeriodeID;
                    _strukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter = pStrukCreateBrirelioXMLGetCompany.ListMitarbeiter;
                    _strukCreateBrirelioXMLGetCompanyStaff.ListInstitution = pStrukCreateBrirelioXMLGetCompany.ListInstitution;
                    _strukCreateBrirelioXMLGetCompanyStaff.ListELMAHV = pStrukCreateBrirelioXMLGetCompany.ListELMAHV;
                    _strukCreateBrirelioXMLGetCompanyStaff.ListELMQST = pStrukCreateBrirelioXMLGetCompany.ListELMQST;
                    _strukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker = pStrukCreateBrirelioXMLGetCompany.BackgroundWorker;

                    _strukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten = pStrukCreateBrirelioXMLGetCompany.ViewgenDomaeneAufbereiten;

                    _strukCreateBrirelioXMLGetCompanyStaff.LohnausweisQSTStandardtextZiffer15Ausgeben = pStrukCreateBrirelioXMLGetCompany.LohnausweisQSTStandardtextZiffer15Ausgeben;

                    // Staff must be built before the canton list, totals and counters, since all
                    // three read _company.Staff.
                    _strukStaff = GetCompanyStaff(pContextMandantLohn, _strukCreateBrirelioXMLGetCompanyStaff);
                    _struk.Verarbeitung = _strukStaff.Verarbeitung;
                    if (!_struk.Verarbeitung.Abbruch ?? false)
                    {
                        _company.Staff = _strukStaff.Persons;
                    }
                    else
                    {
                        // Persons are kept even on abort, so partly built staff still reaches the
                        // totals and counters steps below.
                        _company.Staff = _strukStaff.Persons;
                        foreach (String _strMessage in _strukStaff.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, _strMessage, false, "");
                        }
                    }

                    #endregion

                    #region QSTKanton-Liste holen

                    List<string> _qstKantonListe = new List<string>();

                    // Zwingend für die Ermittlung der Lohndeklaration notwendig
                    // Falls Kanton nicht in der Liste vorkommt, wird es nicht übermittelt

                    if (pStrukCreateBrirelioXMLGetCompany.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                    {
                        // Only monthly reports collect cantons from staff; for other report kinds
                        // the list passed on stays empty.
                        _qstKantonListe = GetQSTKantoneMitDaten(_company);
                    }

                    #endregion

                    #region Institutionen erstellen

                    // Institutions are built for the year with the domain flags and the canton
                    // list from the previous step.
                    _strukInstitutions = GetCompanyInstitutions(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompany.Kalenderjahr, pStrukCreateBrirelioXMLGetCompany.ViewgenDomaeneAufbereiten, _qstKantonListe);
                    _struk.Verarbeitung = _strukInstitutions.Verarbeitung;
                    if (!_struk.Verarbeitung.Abbruch ?? false)
                    {
                        // On abort the company keeps no Institutions, and the messages are only
                        // logged.
                        _company.Institutions = _strukInstitutions.Institutions;
                    }
                    else
                    {
                        foreach (String _strMessage in _strukInstitutions.Verarbeitung.ListMessages)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, _strMessage, true, "");
                        }
                    }

                    #endregion

                    #region SalaryTotals erstellen

                    // Totals are built only when staff exists; otherwise SalaryTotals stays unset
                    // on the company.
                    if (_company.Staff != null)
                    {
                        List<PersonType> _listPerson = _company.Staff.ToList();

                        _strukSalaryTotals = GetCompanySalaryTotals(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompany.Kalenderjahr, pStrukCreateBrirelioXMLGetCompany.PeriodeID, _listPerson);
                        _struk.Verarbeitung = _strukSalaryTotals.Verarbeitung;
                        if (!_struk.Verarbeitung.Abbruch ?? false)
                        {
                            // A new totals object receives only the domains that came back
                            // non-null, so disabled or empty domains stay null in the output.
                            _company.SalaryTotals = new SalaryTotalsType();
                            if (_strukSalaryTotals.SalaryTotals != null)
                            {
                                if (_strukSalaryTotals.SalaryTotals.AHVAVSTotals != null) { _company.SalaryTotals.AHVAVSTotals = _strukSalaryTotals.SalaryTotals.AHVAVSTotals; }
                                if (_strukSalaryTotals.SalaryTotals.UVGLAATotals != null) { _company.SalaryTotals.UVGLAATotals = _strukSalaryTotals.SalaryTotals.UVGLAATotals; }
                                if (_strukSalaryTotals.SalaryTotals.UVGZLAACTotals != null) { _company.SalaryTotals.UVGZLAACTotals = _strukSalaryTotals.SalaryTotals.UVGZLAACTotals; }
                                if (_strukSalaryTotals.SalaryTotals.KTGAMCTotals != null) { _company.SalaryTotals.KTGAMCTotals = _strukSalaryTotals.SalaryTotals.KTGAMCTotals; }
                                if (_strukSalaryTotals.SalaryTotals.FAKCAFTotals != null) { _company.SalaryTotals.FAKCAFTotals = _strukSalaryTotals.SalaryTotals.FAKCAFTotals; }

                                if (_strukSalaryTotals.SalaryTotals.TaxAtSourceTotals != null) { _company.SalaryTotals.TaxAtSourceTotals = _strukSalaryTotals.SalaryTotals.TaxAtSourceTotals; }
                            }
                        }
                        else
                        {
                            foreach (String _strMessage in _strukSalaryTotals.Verarbeitung.ListMessages)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, _strMessage, true, "");
                            }
                        }
                    }

                    #endregion

                    #region SalaryCounters erstellen

                    // Counters are always present, as an empty object if staff is missing, the
                    // step aborts or it returns null.
                    _company.SalaryCounters = new SalaryCountersType();

                    if (_company.Staff != null)
                    {
                        List<PersonType> _listPerson = _company.Staff.ToList();

                        // Counters are computed from the year and the built persons alone, without
                        // the database context.
                        _strukSalaryCounters = GetCompanySalaryCounters(pStrukCreateBrirelioXMLGetCompany.Kalenderjahr, _listPerson);
                        _struk.Verarbeitung = _strukSalaryCounters.Verarbeitung;
                        if (!_struk.Verarbeitung.Abbruch ?? false)
                        {
                            if (_strukSalaryCounters.SalaryCounters != null) { _company.SalaryCounters = _strukSalaryCounters.SalaryCounters; }
                        }
                        else
                        {
                            foreach (String _strMessage in _strukSalaryCounters.Verarbeitung.ListMessages)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, _strMessage, true, "");
                            }
                        }
                    }

                    #endregion

                    #region Statistik

                    if (pStrukCreateBrirelioXMLGetCompany.ViewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten)
                    {
                        // Reads the salary client record with ID 1. The statistic block is added
                        // only when that record exists and its pay agreement value is not 0.
                        AMAMOLOMandantLohn _mandantLohn = AMADBLOMandantLohn.SelectOneLight(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });
                        if (_mandantLohn != null && _mandantLohn.AMAMLLohnvereinbarung != 0)
                        {
                            _company.Statistic = new StatisticType();
                            _company.Statistic.PayAgreement = GetLohnvereinbarung(_mandantLohn.AMAMLLohnvereinbarung);
                        }
                    }

                    #endregion

                    // An aborted staff step must stay visible to the caller after the later steps
                    if (_strukStaff.Verarbeitung.Abbruch != false) { _struk.Verarbeitung = _strukStaff.Verarbeitung; }
                }
            }
            catch (System.Exception ue)
            {
                // Logs and falls through. The partly built company is still attached, and the
                // status is not marked as aborted by this catch.
                AALGlobalLog.Write(TraceLevel.Error, ue.GetBaseException().ToString(), false, "");
            }

            _struk.Company = _company;

            return _struk;
        }

        /// <summary>
        /// Collects the institution references of all tax-at-source salaries across the company's
        /// staff, without repeats, in order of first appearance. Example: persons with references X
        /// and Y, then X again, give the list X, Y. A null company or staff gives an empty list.
        /// </summary>
        public static List<String> GetQSTKantoneMitDaten(CompanyType pCompany)
        {
            List<String> _qstKantonListe = new List<string>();
            try
            {
                if (pCompany != null)
                {
                    if (pCompany.Staff != null)
                    {
                        foreach (PersonType _item in pCompany.Staff.ToList())
                        {
                            // Persons without tax-at-source salaries add nothing.
                            if (_item.TaxAtSourceSalaries != null && _item.TaxAtSourceSalaries.Count() > 0)
                            {
                                foreach (TaxAtSourceSalaryType _itemTaxAtSourceSalarie in _item.TaxAtSourceSalaries)
                                {
                                    // Linear search of the list built so far; a reference already
                                    // present is not added again.
                                    String _strID = _qstKantonListe.Where(w => w == _itemTaxAtSourceSalarie.institutionIDRef).FirstOrDefault();
                                    if (String.IsNullOrEmpty(_strID))
                                    {
                                        _qstKantonListe.Add(_itemTaxAtSourceSalarie.institutionIDRef);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ue)
            {
                // On error the references collected up to that point are returned.
                AALGlobalLog.Write(TraceLevel.Error, ue.GetBaseException().ToString(), false, "");
            }

            return _qstKantonListe;
        }

        #endregion

    }

}
