/*
 * Builds the person entries of a version-4 salary declaration from the employees selected in the
 * request. Each employee becomes one PersonType. Its particulars come from the employee master
 * record, or from the source-tax (QST) record of the requested period when that record applies.
 * Its work data covers working time, activity rate, and the entry and exit dates of the employment
 * active at a reference date. Salary blocks are then attached for each domain whose flag is set,
 * each filled by its own Get...Salaris helper. Problems are reported through the Abbruch flag and
 * message list of the returned object, so callers must check Verarbeitung rather than expect an
 * exception.
 */
namespace GalneLor.Lohn.ELM.V4
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using GalneLor.Datenbank;
    using GalneLor.Global;
    using GalneLor.Lohn.Viewgen.Shared;
    using GalneLor.Model;
    using GalneLor.Utilities;
    using Version_4 = GalneLor.Lohn.Version_4;

    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Get Personen
        /// </summary>
        /// <returns>AALTestGetCompanyStaff</returns>
        public static AALTestGetCompanyStaff GetCompanyStaff(AOMandantLohnContextCore pContextMandantLohn, AALStrukCreateBrirelioXMLGetCompanyStaff pStrukCreateBrirelioXMLGetCompanyStaff)
        {
            // Decides, for the current employee, whether QST data replaces master data for civil
            // status, address, residence canton, municipality and work data. It is reset to false
            // at the start of every loop pass, so one employee's result never carries over to the
            // next.
            Boolean vQSTRechnen = false;
            // One-based count of processed employees, sent as the progress value. For example, the
            // third of 40 employees reports 3.
            int vZahl = 0;

            // The result object is returned on every path, including failures, so the caller
            // always gets Persons and Verarbeitung back.
            AALTestGetCompanyStaff vSTTestGetCompanyStaff = new AALTestGetCompanyStaff();
            List<AMAMOLOMitarbeiter> vListMitarbeiter = new List<AMAMOLOMitarbeiter>();
            // Stays null unless the QST domain is requested. It is passed unchanged to
            // GetTaxAtSourceSalaris, which is only called when that domain flag is set.
            List<AMAMOLOMandantQST> vListMandantQST = null;
            try
            {
                // Copies the caller's employee list, so later changes to that list cannot affect
                // the loop below. A null request or a null list leaves the empty list created
                // above.
                if (pStrukCreateBrirelioXMLGetCompanyStaff != null && pStrukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter != null)
                {
                    vListMitarbeiter = new List<AMAMOLOMitarbeiter>(pStrukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter);
                }

                // With no employees the run is marked as aborted and Persons is set to an empty
                // array rather than null. No database work takes place.
                if (vListMitarbeiter == null || vListMitarbeiter.Count == 0)
                {
                    vSTTestGetCompanyStaff.Verarbeitung.Abbruch = true;
                    String vCMF = String.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Keine Mitarbeiter in der Auswahl vorhanden.");
                    vSTTestGetCompanyStaff.Verarbeitung.ListMessages.Add(vCMF);
                    vSTTestGetCompanyStaff.Persons = new Version_4.PersonType[0];
                }
                else
                {
                    // The array has exactly one slot per selected employee and is filled in order
                    // through vI. If an exception stops the loop part way, later slots stay null
                    // and the catch block sets Abbruch.
                    vSTTestGetCompanyStaff.Persons = new Version_4.PersonType[vListMitarbeiter.Count];
                    int vI = 0;

                    // The using block disposes the system context when the loop ends, also when an
                    // exception leaves it early.
                    using (AOSystemContextCore vContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        AOSystemContextCore.CheckDbConnectionOpen(vContextSystem);

                        if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten)
                        {
                            // The company's QST settings for the calendar year are read once per
                            // call, not once per employee, and shared by every
                            // GetTaxAtSourceSalaris call below.
                            vListMandantQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr));
                        }

                        foreach (AMAMOLOMitarbeiter vMitarbeiter in vListMitarbeiter)
                        {
                            vZahl++;
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker != null)
                            {
                                // BackgroundWorker.ReportProgress takes the count as its progress
                                // value and the total as its user state. For example, the third of
                                // 40 employees reports (3, 40), so the receiver must work out any
                                // percentage itself.
                                pStrukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker.ReportProgress(vZahl, vListMitarbeiter.Count());
                            }

                            AMAMOLOMitarbeiterQST vMitarbeiterQST = null;
                            vQSTRechnen = false;
                            // QST data is only considered when the QST domain is requested and the
                            // employee is flagged as liable for source tax. Otherwise
                            // vMitarbeiterQST stays null and vQSTRechnen stays false.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten == true && vMitarbeiter.AMAMIQSTPlichtig == true)
                            {
                                // Looks up the payroll period from the calendar year and the
                                // requested period ID. A missing period ID becomes 0 through
                                // GetValueOrDefault.
                                AMAMOLOAbrechnungsPeriode vABRLVerifizierenPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode()
                                {
                                    AMAKJJahr = pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr,
                                    AMAAPPeriodeID = pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault()
                                }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (vABRLVerifizierenPeriode != null)
                                {
                                    // Fetches the employee's QST record for that period. If either
                                    // the period or the record is missing, master data is used.
                                    vMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, vABRLVerifizierenPeriode, vMitarbeiter.AMAMIMitarbeiterID, true);

                                    if (vMitarbeiterQST != null)
                                    {
                                        // QST data is used unless the declaration category is 300
                                        // and the exit reason is something other than 300.
                                        // Category 200 gives true. Category 300 with exit reason
                                        // 300 gives true. Category 300 with exit reason 100 gives
                                        // false.
                                        if (vMitarbeiterQST.AMAMQSTDeklarationsKategorie != 300
                                          || vMitarbeiterQST.AMAMQSTAustrittsGrund == 300)
                                        {
                                            vQSTRechnen = true;
                                        }
                                    }
                                }
                            }

                            Version_4.PersonType vPerson = new Version_4.PersonType();
                            vPerson.Particulars = new Version_4.ParticularsType();
                            vPerson.Particulars.SocialInsuranceIdentification = new Version_4.SocialInsuranceIdentificationType();
                            // A known insurance number is written in formatted form. An unknown
                            // one produces an empty marker element in its place.
                            if (vMitarbeiter.AMAMIVersicherungsNrUnbekannt == false)
                            {
                                vPerson.Particulars.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat(vMitarbeiter.AMAMISozialversicherungsNr);
                            }
                            else
                            {
                                vPerson.Particulars.SocialInsuranceIdentification.Item = new Version_4.EmptyType1();
                            }

                            // Evaluation runs show only the personnel number. Every other report
                            // kind combines personnel number and employee ID through
                            // ConcatPersNrUndID.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung)
                            {
                                vPerson.Particulars.EmployeeNumber = vMitarbeiter.AMAMIPersonalnummer.ToString();
                            }
                            else
                            {
                                vPerson.Particulars.EmployeeNumber = AOLOViewgenShared.ConcatPersNrUndID(vMitarbeiter.AMAMIPersonalnummer, vMitarbeiter.AMAMIMitarbeiterID);
                            }

                            // Empty or null name parts leave the property unset instead of writing
                            // an empty string.
                            if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIName))
                            {
                                vPerson.Particulars.Lastname = vMitarbeiter.AMAMIName;
                            }
                            if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIVorname))
                            {
                                vPerson.Particulars.Firstname = vMitarbeiter.AMAMIVorname;
                            }

                            // Only the value 1 maps to M. Any other stored value, including 0 or
                            // an unset default, maps to F.
                            if (vMitarbeiter.AMAMIGeschlecht == 1)
                            {
                                vPerson.Particulars.Sex = Version_4.SexType.M;
                            }
                            else
                            {
                                vPerson.Particulars.Sex = Version_4.SexType.F;
                            }
                            // A missing birth date becomes DateTime.MinValue through
                            // GetValueOrDefault.
                            vPerson.Particulars.DateOfBirth = vMitarbeiter.AMAMIGeburtsdatum.GetValueOrDefault();

                            if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIStaatsangehoerigkeitCD))
                            {
                                vPerson.Particulars.Nationality = vMitarbeiter.AMAMIStaatsangehoerigkeitCD;
                            }

                            vPerson.Particulars.CivilStatus = new Version_4.CivilStatusAndDateType();
                            // When vQSTRechnen is true, vMitarbeiterQST is non-null, because the
                            // flag is only set after that null check. The QST civil status is then
                            // used, and a missing status value becomes 0 before mapping.
                            if (vQSTRechnen)
                            {
                                vPerson.Particulars.CivilStatus.Status = GetZivilstand(vMitarbeiterQST.AMAMQSTZivilstand.GetValueOrDefault());
                                // ValidAsOfSpecified is set only together with a real date.
                                // Otherwise ValidAsOf keeps its default and is flagged as not
                                // specified.
                                if (vMitarbeiterQST.AMAMQSTZivilstandGueltigAb != null)
                                {
                                    vPerson.Particulars.CivilStatus.ValidAsOf = vMitarbeiterQST.AMAMQSTZivilstandGueltigAb.GetValueOrDefault();
                                    vPerson.Particulars.CivilStatus.ValidAsOfSpecified = true;
                                }
                            }
                            else
                            {
                                vPerson.Particulars.CivilStatus.Status = GetZivilstand(vMitarbeiter.AMAMIZivilstand);
                                if (vMitarbeiter.AMAMIZivilstandGueltigAb != null)
                                {
                                    vPerson.Particulars.CivilStatus.ValidAsOf = vMitarbeiter.AMAMIZivilstandGueltigAb.GetValueOrDefault();
                                    vPerson.Particulars.CivilStatus.ValidAsOfSpecified = true;
                                }
                            }

                            // Single-parent status is shown only by the presence of an empty
                            // element. False or null add nothing.
                            if (vMitarbeiter.AMAMIAlleinerziehend == true)
                            {
                                vPerson.Particulars.SingleParent = new Version_4.EmptyType1();
                            }

                            vPerson.Particulars.Address = new Version_4.AddressType();
                            // All address lines come from either the QST residence or the master
                            // address, never from a mix of the two. Each empty field stays unset.
                            if (vQSTRechnen)
                            {
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzZusatz))
                                {
                                    vPerson.Particulars.Address.ComplementaryLine = vMitarbeiterQST.AMAMQSTWohnsitzZusatz;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzStrasse))
                                {
                                    vPerson.Particulars.Address.Street = vMitarbeiterQST.AMAMQSTWohnsitzStrasse;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzPostfach))
                                {
                                    vPerson.Particulars.Address.Postbox = vMitarbeiterQST.AMAMQSTWohnsitzPostfach;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzLokalitaet))
                                {
                                    vPerson.Particulars.Address.Locality = vMitarbeiterQST.AMAMQSTWohnsitzLokalitaet;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzPlz))
                                {
                                    vPerson.Particulars.Address.ZIPCode = vMitarbeiterQST.AMAMQSTWohnsitzPlz;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzOrt))
                                {
                                    vPerson.Particulars.Address.City = vMitarbeiterQST.AMAMQSTWohnsitzOrt;
                                }
                                // The country is filled only when a country code exists. Its name
                                // comes from the English country name in upper case only when the
                                // country is found, a payroll company is loaded globally, and its
                                // AusgabeLandBezeichnung flag is true. In every other case
                                // GetLandBezeichung resolves the code.
                                if (!String.IsNullOrEmpty(vMitarbeiterQST.AMAMQSTWohnsitzLandCD))
                                {
                                    // Resolves the QST country code, passing null as the context
                                    // to SelectOneFromListOrDB.
                                    ASYMOStaaten vStaat = ASYDBStaaten.SelectOneFromListOrDB(null, new ASYMOStaaten()
                                    {
                                        ASYSTStaatCode = vMitarbeiterQST.AMAMQSTWohnsitzLandCD
                                    }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                    if (vStaat != null)
                                    {
                                        if (AALGlobal.GLMandantLohn != null)
                                        {
                                            if (AALGlobal.GLMandantLohn.AMAMLAusgabeLandBezeichnung == true)
                                            {
                                                vPerson.Particulars.Address.Country = vStaat.ASYSTBezeichnungEN.ToUpper();
                                            }
                                            else
                                            {
                                                String vBLand = AOUTools.GetLandBezeichung(vMitarbeiterQST.AMAMQSTWohnsitzLandCD);
                                                if (!String.IsNullOrEmpty(vBLand))
                                                {
                                                    // When GetLandBezeichung returns null or empty,
                                                    // Country stays unset.
                                                    vPerson.Particulars.Address.Country = vBLand;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            String vBLand = AOUTools.GetLandBezeichung(vMitarbeiterQST.AMAMQSTWohnsitzLandCD);
                                            if (!String.IsNullOrEmpty(vBLand))
                                            {
                                                vPerson.Particulars.Address.Country = vBLand;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        String vBLand = AOUTools.GetLandBezeichung(vMitarbeiterQST.AMAMQSTWohnsitzLandCD);
                                        if (!String.IsNullOrEmpty(vBLand))
                                        {
                                            vPerson.Particulars.Address.Country = vBLand;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIZusatz))
                                {
                                    vPerson.Particulars.Address.ComplementaryLine = vMitarbeiter.AMAMIZusatz;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIStrasse))
                                {
                                    vPerson.Particulars.Address.Street = vMitarbeiter.AMAMIStrasse;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIPostfach))
                                {
                                    vPerson.Particulars.Address.Postbox = vMitarbeiter.AMAMIPostfach;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMILokalitaet))
                                {
                                    vPerson.Particulars.Address.Locality = vMitarbeiter.AMAMILokalitaet;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIPlz))
                                {
                                    vPerson.Particulars.Address.ZIPCode = vMitarbeiter.AMAMIPlz;
                                }
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIOrt))
                                {
                                    vPerson.Particulars.Address.City = vMitarbeiter.AMAMIOrt;
                                }
                                // The master address uses the country object already attached to
                                // the employee (ASYMOAdresseStaat) instead of a lookup. The
                                // fallback rules are the same as for the QST branch.
                                if (!String.IsNullOrEmpty(vMitarbeiter.AMAMILandCD))
                                {
                                    if (vMitarbeiter.ASYMOAdresseStaat != null)
                                    {
                                        if (AALGlobal.GLMandantLohn != null)
                                        {
                                            if (AALGlobal.GLMandantLohn.AMAMLAusgabeLandBezeichnung == true)
                                            {
                                                vPerson.Particulars.Address.Country = vMitarbeiter.ASYMOAdresseStaat.ASYSTBezeichnungEN.ToUpper();
                                            }
                                            else
                                            {
                                                String vBLand = AOUTools.GetLandBezeichung(vMitarbeiter.AMAMILandCD);
                                                if (!String.IsNullOrEmpty(vBLand))
                                                {
                                                    vPerson.Particulars.Address.Country = vBLand;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            String vBLand = AOUTools.GetLandBezeichung(vMitarbeiter.AMAMILandCD);
                                            if (!String.IsNullOrEmpty(vBLand))
                                            {
                                                vPerson.Particulars.Address.Country = vBLand;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        String vBLand = AOUTools.GetLandBezeichung(vMitarbeiter.AMAMILandCD);
                                        if (!String.IsNullOrEmpty(vBLand))
                                        {
                                            vPerson.Particulars.Address.Country = vBLand;
                                        }
                                    }
                                }
                            }

                            // Only the business email and business phone are exported, each only
                            // when not empty.
                            if (!String.IsNullOrEmpty(vMitarbeiter.AMAMIEMailGeschaeft))
                            {
                                vPerson.Particulars.EmailAddress = vMitarbeiter.AMAMIEMailGeschaeft;
                            }
                            if (!String.IsNullOrEmpty(vMitarbeiter.AMAMITelefonGeschaeft))
                            {
                                vPerson.Particulars.PhoneNumber = vMitarbeiter.AMAMITelefonGeschaeft;
                            }

                            // Salary data for the year take priority for residence canton and
                            // municipality. Only the first entry of the list is read, so its
                            // position depends on the order SelectAll returns. QST residence data
                            // come second and master data last.
                            List<AMAMOLOLohndatenMitarbeiter> vListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID));
                            if (vListLohndatenMitarbeiter != null && vListLohndatenMitarbeiter.Count > 0)
                            {
                                String vKtCD = vListLohndatenMitarbeiter[0].AMALMWohnkantonCD;
                                vPerson.Particulars.ResidenceCanton = GetKanton(vKtCD);
                                // Municipality is written only for a positive number, and its
                                // Specified flag is set at the same time. Null or 0 leaves it out.
                                if (vListLohndatenMitarbeiter[0].AMALMGemeindeNr != null && vListLohndatenMitarbeiter[0].AMALMGemeindeNr > 0)
                                {
                                    vPerson.Particulars.MunicipalityID = vListLohndatenMitarbeiter[0].AMALMGemeindeNr.GetValueOrDefault();
                                    vPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }
                            else if (vQSTRechnen)
                            {
                                // Reached only without salary data and with vQSTRechnen true, so
                                // vMitarbeiterQST is non-null here.
                                vPerson.Particulars.ResidenceCanton = GetKanton(vMitarbeiterQST.AMAMQSTWohnsitzKantonCD);
                                if (vMitarbeiterQST.AMAMQSTWohnsitzGemeindeNr != null && vMitarbeiterQST.AMAMQSTWohnsitzGemeindeNr > 0)
                                {
                                    vPerson.Particulars.MunicipalityID = vMitarbeiterQST.AMAMQSTWohnsitzGemeindeNr.GetValueOrDefault();
                                    vPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }
                            else
                            {
                                vPerson.Particulars.ResidenceCanton = GetKanton(vMitarbeiter.AMAMIWohnkantonCD);
                                if (vMitarbeiter.AMAMIGemeindeNr != null && vMitarbeiter.AMAMIGemeindeNr > 0)
                                {
                                    vPerson.Particulars.MunicipalityID = vMitarbeiter.AMAMIGemeindeNr.GetValueOrDefault();
                                    vPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }

                            // Residence category and relationship degree are emitted only for
                            // positive codes. Their Specified flags are set alongside so that the
                            // values are written.
                            if (vMitarbeiter.AMAMIAufenthaltsKategorie != null && vMitarbeiter.AMAMIAufenthaltsKategorie > 0)
                            {
                                vPerson.Particulars.ResidenceCategory = GetAufenthaltsKategorie(vMitarbeiter.AMAMIAufenthaltsKategorie.GetValueOrDefault());
                                vPerson.Particulars.ResidenceCategorySpecified = true;
                            }
                            if (vMitarbeiter.AMAMIVerwandschaftsgradInhaber > 0)
                            {
                                vPerson.Particulars.DegreeOfRelationship = GetVerwandschaftsGrad(vMitarbeiter.AMAMIVerwandschaftsgradInhaber);
                                vPerson.Particulars.DegreeOfRelationshipSpecified = true;
                            }

                            // The language code is always flagged as specified, whatever
                            // GetSprache returns for the stored value.
                            vPerson.Particulars.LanguageCode = GetSprache(vMitarbeiter.AMAMILohnausweisSprache);
                            vPerson.Particulars.LanguageCodeSpecified = true;

                            vPerson.Work = new Version_4.WorkType();
                            vPerson.Work.WorkingTime = new Version_4.WorkingTimeType();
                            // Working time prefers weekly hours, formatted by FormatDecimal2. Next
                            // come weekly lessons, written as a whole number. When neither is
                            // positive, WorkingTime is set back to null, which drops the element.
                            if (vQSTRechnen)
                            {
                                if (vMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche != null && vMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche > 0)
                                {
                                    vPerson.Work.WorkingTime.Item = AOUTools.FormatDecimal2(vMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche);
                                }
                                else if (vMitarbeiterQST.AMAMQSTIndivLektionenProWoche != null && vMitarbeiterQST.AMAMQSTIndivLektionenProWoche > 0)
                                {
                                    vPerson.Work.WorkingTime.Item = System.Convert.ToInt32(vMitarbeiterQST.AMAMQSTIndivLektionenProWoche).ToString();
                                }
                                else
                                {
                                    vPerson.Work.WorkingTime = null;
                                }

                                // The activity rate is written only when positive. The leave
                                // entitlement below is written for any non-null value, so 0 days
                                // still appears.
                                if (vMitarbeiterQST.AMAMQBeschaeftigungsGrad != null && vMitarbeiterQST.AMAMQBeschaeftigungsGrad > 0)
                                {
                                    vPerson.Work.ActivityRate = vMitarbeiterQST.AMAMQBeschaeftigungsGrad.ToString();
                                }

                                if (vMitarbeiterQST.AMAMQSTFerientagProJahr != null)
                                {
                                    vPerson.Work.LeaveEntitlement = vMitarbeiterQST.AMAMQSTFerientagProJahr.ToString();
                                }
                            }
                            else
                            {
                                if (vMitarbeiter.AMAMIIndivArbeitsZeitProWoche != null && vMitarbeiter.AMAMIIndivArbeitsZeitProWoche > 0)
                                {
                                    vPerson.Work.WorkingTime.Item = AOUTools.FormatDecimal2(vMitarbeiter.AMAMIIndivArbeitsZeitProWoche);
                                }
                                else if (vMitarbeiter.AMAMIIndivLektionenProWoche != null && vMitarbeiter.AMAMIIndivLektionenProWoche > 0)
                                {
                                    vPerson.Work.WorkingTime.Item = System.Convert.ToInt32(vMitarbeiter.AMAMIIndivLektionenProWoche).ToString();
                                }
                                else
                                {
                                    vPerson.Work.WorkingTime = null;
                                }

                                if (vMitarbeiter.AMAMIBeschaeftigungsGrad != null && vMitarbeiter.AMAMIBeschaeftigungsGrad > 0)
                                {
                                    vPerson.Work.ActivityRate = vMitarbeiter.AMAMIBeschaeftigungsGrad.ToString();
                                }

                                if (vMitarbeiter.AMAMIFerientagProJahr != null)
                                {
                                    vPerson.Work.LeaveEntitlement = vMitarbeiter.AMAMIFerientagProJahr.ToString();
                                }
                            }

                            // Reference date for finding the active employment. It defaults to 31
                            // December of the calendar year, for example 31.12 of Kalenderjahr for
                            // annual reports.
                            DateTime? vDateTimeDeclarationDercember = null;
                            vDateTimeDeclarationDercember = new DateTime(pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, 12, 31);
                            // Monthly reports move the reference date to the end of the requested
                            // period. If that period is not found, 31 December stays.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                            {
                                AMAMOLOAbrechnungsPeriode vABRPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode()
                                {
                                    AMAKJJahr = pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr,
                                    AMAAPPeriodeID = pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault()
                                }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (vABRPeriode != null)
                                {
                                    // The month is taken from the period ID and the day from the
                                    // period's end date. Period 2 ending on 28 February gives 28
                                    // February of Kalenderjahr. A missing end date throws on
                                    // Value, which the catch block turns into an aborted run.
                                    vDateTimeDeclarationDercember = new DateTime(pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vABRPeriode.AMAAPPeriodeID, vABRPeriode.AMAAPDatumBis.Value.Day);
                                }
                            }

                            // Selects the employment record valid on the reference date. When none
                            // is found, entry and exit dates are left out.
                            AMAMOLOMitarbeiterEinAustritt vLOEA = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsAnhandDatum(pContextMandantLohn, vMitarbeiter, vDateTimeDeclarationDercember);
                            if (vLOEA != null)
                            {
                                if (vLOEA.AMAAEDatumEintritt != null)
                                {
                                    vPerson.Work.EntryDate = vLOEA.AMAAEDatumEintritt.GetValueOrDefault();
                                }

                                if (vLOEA.AMAAEDatumAustritt != null)
                                {
                                    // Monthly reports include an exit date only if it is on or
                                    // before the period end. Other report kinds always include it.
                                    if (pStrukCreateBrirelioXMLGetCompanyStaff.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                                    {
                                        AMAMOLOAbrechnungsPeriode vUntergrenze = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode()
                                        {
                                            AMAKJJahr = pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr,
                                            AMAAPPeriodeID = pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault()
                                        }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                        if (vUntergrenze != null)
                                        {
                                            // Both dates must exist. For example, an exit on 15
                                            // March with a period ending 28 February is left out,
                                            // while an exit on 20 February is written.
                                            if (vLOEA.AMAAEDatumAustritt.HasValue && vUntergrenze.AMAAPDatumBis.HasValue && vLOEA.AMAAEDatumAustritt.GetValueOrDefault() <= vUntergrenze.AMAAPDatumBis.GetValueOrDefault())
                                            {
                                                vPerson.Work.WithdrawalDate = vLOEA.AMAAEDatumAustritt.GetValueOrDefault();
                                                vPerson.Work.WithdrawalDateSpecified = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        vPerson.Work.WithdrawalDate = vLOEA.AMAAEDatumAustritt.GetValueOrDefault();
                                        vPerson.Work.WithdrawalDateSpecified = true;
                                    }
                                }
                            }

                            // Agricultural status is shown only by an empty marker element.
                            if (vMitarbeiter.AMAMILandwirtschaftlicherAngestellter)
                            {
                                vPerson.Work.AgriculturalEmployee = new Version_4.EmptyType1();
                            }

                            #region "Domäne AHV/ALV"
                            // Each domain block is added only when its flag is set and the helper
                            // returns a list, sorted by the start of its period. This AHV block is
                            // the only one that also skips empty lists.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten)
                            {
                                List<Version_4.AHVAVSSalaryType> vListAHVSalaris = GetAHVSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID, vMitarbeiter.AMAMIGeburtsdatum.GetValueOrDefault(), vMitarbeiter.AMAMIGeschlecht);
                                if (vListAHVSalaris != null && vListAHVSalaris.Count > 0)
                                {
                                    vListAHVSalaris = new List<Version_4.AHVAVSSalaryType>(vListAHVSalaris.OrderBy(o => o.AccountingTime.from));

                                    vPerson.AHVAVSSalaries = vListAHVSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domäne AHV/ALV"
                            // This block writes to the same AHVAVSSalaries property as the block
                            // above. With both flags set, its result replaces the earlier one,
                            // even when it is an empty list.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten)
                            {
                                List<Version_4.AHVAVSSalaryType> vListAHVSalaris = GetAHVEMASalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID, pStrukCreateBrirelioXMLGetCompanyStaff.ListInstitution, pStrukCreateBrirelioXMLGetCompanyStaff.ListELMAHV);
                                if (vListAHVSalaris != null)
                                {
                                    vListAHVSalaris = new List<Version_4.AHVAVSSalaryType>(vListAHVSalaris.OrderBy(o => o.AccountingTime.from));

                                    vPerson.AHVAVSSalaries = vListAHVSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domäne UVG"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten)
                            {
                                // The UVG helper also receives the employee's UVG insurance scope.
                                // A non-null empty list yields an empty array rather than no
                                // array.
                                List<Version_4.UVGLAASalaryType> vListUVGSalaris = GetUVGSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID, vMitarbeiter.AMAMIUVGVersicherungsumfang);
                                if (vListUVGSalaris != null)
                                {
                                    vListUVGSalaris = new List<Version_4.UVGLAASalaryType>(vListUVGSalaris.OrderBy(o => o.AccountingTime.from));

                                    vPerson.UVGLAASalaries = vListUVGSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domäne UVGZ"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten)
                            {
                                // The UVGZ helper takes only company context, year and employee
                                // ID, and its result is ordered by the start of the accounting
                                // time.
                                List<Version_4.UVGZLAACSalaryType> vListUVGZSalaris = GetUVGZSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID);
                                if (vListUVGZSalaris != null)
                                {
                                    vListUVGZSalaris = new List<Version_4.UVGZLAACSalaryType>(vListUVGZSalaris.OrderBy(o => o.AccountingTime.from));

                                    vPerson.UVGZLAACSalaries = vListUVGZSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domne KTG"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten)
                            {
                                // The KTG result is ordered by the start of the accounting time,
                                // the same as the other insurance domains.
                                List<Version_4.KTGAMCSalaryType> vListKTGSalaris = GetKTGSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID);
                                if (vListKTGSalaris != null)
                                {
                                    vListKTGSalaris = new List<Version_4.KTGAMCSalaryType>(vListKTGSalaris.OrderBy(o => o.AccountingTime.from));

                                    vPerson.KTGAMCSalaries = vListKTGSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domäne FAK"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten)
                            {
                                // FAK entries are sorted by their FAKCAFPeriod start rather than
                                // by AccountingTime.
                                List<Version_4.FAKCAFSalaryType> vListFAKSalaris = GetFAKSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID);
                                if (vListFAKSalaris != null)
                                {
                                    vListFAKSalaris = new List<Version_4.FAKCAFSalaryType>(vListFAKSalaris.OrderBy(o => o.FAKCAFPeriod.from));

                                    vPerson.FAKCAFSalaries = vListFAKSalaris.ToArray();
                                }
                            }
                            #endregion

                            #region "Domäne TAX"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneTAXAufbereiten)
                            {
                                // The tax domain returns one TaxSalariesType rather than a list.
                                // It receives the full employee record and the request flag
                                // LohnausweisQSTStandardtextZiffer15Ausgeben.
                                Version_4.TaxSalariesType vTaxSalaris = GetTAXSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter, pStrukCreateBrirelioXMLGetCompanyStaff.LohnausweisQSTStandardtextZiffer15Ausgeben);
                                if (vTaxSalaris != null)
                                {
                                    vPerson.TaxSalaries = vTaxSalaris;
                                }
                            }
                            #endregion

                            #region "Domäne STATISTIC"
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneSTATISTICAufbereiten)
                            {
                                // Statistic entries are sorted by the start of Period.
                                List<Version_4.StatisticSalaryType> vListSTATISTICSalaris = GetStatisticSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, vMitarbeiter.AMAMIMitarbeiterID);
                                if (vListSTATISTICSalaris != null)
                                {
                                    vListSTATISTICSalaris = new List<Version_4.StatisticSalaryType>(vListSTATISTICSalaris.OrderBy(o => o.Period.from));

                                    vPerson.StatisticSalaries = vListSTATISTICSalaris.ToArray();
                                }
                            }
                            #endregion

                            // Uses the same condition as the QST lookup above but does not depend
                            // on vQSTRechnen. An employee liable for source tax gets tax-at-source
                            // salaries even when particulars came from master data.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten == true
                                && vMitarbeiter.AMAMIQSTPlichtig == true)
                            {
                                #region "Domäne QST"

                                // Receives the company QST list loaded once before the loop and
                                // the period ID, where a missing ID becomes 0. The result is used
                                // in the order returned, without sorting.
                                List<Version_4.TaxAtSourceSalaryType> vListTaxAtSourceSalaris = GetTaxAtSourceSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.ListELMQST, vListMandantQST, vMitarbeiter.AMAMIMitarbeiterID, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault());
                                if (vListTaxAtSourceSalaris != null)
                                {
                                    vPerson.TaxAtSourceSalaries = vListTaxAtSourceSalaris.ToArray();
                                }
                                #endregion
                            }

                            // Stores the finished person in the next free slot. The counter
                            // advances only after success, so slots stay aligned with the input
                            // order.
                            vSTTestGetCompanyStaff.Persons[vI] = vPerson;
                            vI++;
                        }
                    }
                }
            }
            catch (Exception vException)
            {
                // Errors are logged with their innermost exception. The caller gets the Abbruch
                // flag and a message from this path.
                AALGlobalLog.Write(TraceLevel.Error, vException.GetBaseException().ToString());
                // A failure anywhere in the loop stops all remaining employees. Persons already
                // built stay in the array, and later slots stay null.
                vSTTestGetCompanyStaff.Verarbeitung.Abbruch = true;
                vSTTestGetCompanyStaff.Verarbeitung.ListMessages.Add(String.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: {0}", vException.GetBaseException().Message));
            }

            // No exception leaves this method from the try block. Callers learn about errors only
            // from Verarbeitung.Abbruch and ListMessages.
            return vSTTestGetCompanyStaff;
        }
    }
}
