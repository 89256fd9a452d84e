/*
 * Builds the staff part of a salary declaration XML. For each selected employee it fills a
 * PersonType with particulars, working time, entry and exit dates, and the salary lists of every
 * domain the request enables. Employee master data is the default source. For employees liable to
 * Quellensteuer (QST) that have a usable QST record for the requested period, civil status,
 * address, a residence fallback and working time come from that record instead. The domain lists
 * come from the Get…Salaris helpers of this partial class and are sorted by period start. Progress
 * is reported per employee to an optional BackgroundWorker, and errors are not thrown but returned
 * as an abort flag with messages in Verarbeitung.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{

    /// <summary>
    /// Statische Klasse AOLOViewgen
    /// </summary>
    public static partial class AOLOViewgen
    {

        /// <summary>
        /// Liefert die Informationen zu Gehaltsmeldungen
        /// </summary>
        /// <param name="pStrukCreateBrirelioXMLGetCompanyStaff"></param>
        /// <returns></returns>
        public static AALTestGetCompanyStaff GetCompanyStaff(AOMandantLohnContextCore pContextMandantLohn, AALStrukCreateBrirelioXMLGetCompanyStaff pStrukCreateBrirelioXMLGetCompanyStaff)
        {
            // Fallback weekly hours, written as WeeklyHours whenever neither individual hours nor
            // individual lessons above zero are found in the chosen data source. For example,
            // hours null and lessons 0 end up as 42, formatted through FormatDecimal2.
            int iArbeitszeitProWocheDefaultWert = 42;
            // Fallback activity rate. It is used when the steady working-time element still has
            // ActivityRate 0 after the employee's own Beschäftigungsgrad was checked, so a missing
            // or zero grade becomes 100.
            int iBeschaeftigungsGradDefaultWert = 100;

            //Rückgabewert der Staff Info
            AALTestGetCompanyStaff oAaltgetCompanyStaff = new AALTestGetCompanyStaff();

            //Gemeldete Mitarbeiter
            List<AMAMOLOMitarbeiter> oListMitarbeiterMeldungen = new List<AMAMOLOMitarbeiter>();
            //Quellstenermandant
            List<AMAMOLOMandantQST>? oListMandQuellensteuer = null;

            // Per-employee switch that decides whether civil status, address, the residence-canton
            // fallback and working time come from the employee's QST record instead of master
            // data. It is reset at the start of each pass and is true only when that record was
            // found and is not the 300/300 combination.
            bool bHoleQuellensteuerMeldeDaten = false;
            // Running count of processed employees, handed to ReportProgress as the progress
            // value. With three employees the worker receives 1, 2 and 3, each time with the total
            // count as user state.
            int iProzent = 0;
            try
            {
                // A null request or a null employee list leaves the empty local list in place,
                // which leads into the abort branch below instead of a NullReferenceException. The
                // loop works on its own list object, so the caller's list can change without
                // affecting the loop.
                if (pStrukCreateBrirelioXMLGetCompanyStaff != null && pStrukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter != null)
                {
                    //Liste der Mitarbeiter-Meldungen kopieren 
                    oListMitarbeiterMeldungen = new List<AMAMOLOMitarbeiter>(pStrukCreateBrirelioXMLGetCompanyStaff.ListMitarbeiter);
                }

                //Prüfen ob Mitarbeiter in der Liste vorhanden sind
                if (oListMitarbeiterMeldungen == null || oListMitarbeiterMeldungen.Count == 0)
                {
                    //Kein Mitarbeiter in der Liste vorhanden
                    oAaltgetCompanyStaff.Verarbeitung.Abbruch = true;
                    // The run is flagged as aborted with an explanatory message. Persons is still
                    // set to an empty list, so callers reading the result do not meet a null list
                    // in this case.
                    string strErrMessage = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Keine Mitarbeiter in der Auswahl vorhanden.");
                    oAaltgetCompanyStaff.Verarbeitung.ListMessages.Add(strErrMessage);

                    //Liste der Staff initialisieren
                    oAaltgetCompanyStaff.Persons = new List<PersonType>();
                }
                else
                {
                    // Persons is created before any database work, so if an exception is thrown
                    // inside the loop, the catch block returns the persons added up to that point.
                    oAaltgetCompanyStaff.Persons = new List<PersonType>();
                    // The system-database context lives for the whole employee loop and is
                    // disposed when the using block is left, also when an exception jumps to the
                    // catch.
                    using (AOSystemContextCore oSystemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        //Prüfen ob die Datenbankverbindung geöffnet ist und wenn nicht, 
                        //die Datenbankverbindung öffnen
                        AOSystemContextCore.CheckDbConnectionOpen(oSystemContext);

                        //Alle Mandant Quellensteuer lesen
                        if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten)
                        {
                            // The Mandant QST rows for the calendar year are read once before the
                            // loop and reused for every employee. Without the QST domain the list
                            // stays null; it is only passed on at the TaxAtSource step, which runs
                            // under the same domain condition, so it is not null there.
                            oListMandQuellensteuer = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr));
                        }

                        //Mitarbeiter Schleife
                        foreach (AMAMOLOMitarbeiter oMitarbeiter in oListMitarbeiterMeldungen)
                        {
                            // Counting happens before reporting, so the first report carries 1,
                            // not 0, and the last one equals the list count.
                            iProzent++;
                            //Prüfen ob der Csharp-Worker-Thread gesetzt ist
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker != null)
                            {
                                //Rückmeldung an den WorkerThread
                                pStrukCreateBrirelioXMLGetCompanyStaff.BackgroundWorker.ReportProgress(iProzent, oListMitarbeiterMeldungen.Count());
                            }
                            //Mitarbeiter-Quellensteuer lesen
                            AMAMOLOMitarbeiterQST? oMitarbeiterQuellensteuer = null;

                            //Quellensteuerdatenabholung zurücksetzen
                            bHoleQuellensteuerMeldeDaten = false;
                            //Prüfen ob Quellsteuer pflichtige Mitarbeiter auswerten und ob der Mitarbeiter quellensteuerplichtig ist
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten && oMitarbeiter.AMAMIQSTPlichtig)
                            {
                                //Abrechnungsperiode lesen
                                AMAMOLOAbrechnungsPeriode? oAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, AMAAPPeriodeID = pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault() }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                // PeriodeID is read with GetValueOrDefault, so a missing period ID
                                // looks up period 0. If no period row is found, no QST record is
                                // read and the employee is reported from master data.
                                if (oAbrechnungsPeriode != null)
                                {
                                    // The employee's QST record is fetched for the found period
                                    // and the employee ID. A null result leaves the switch false,
                                    // so master data is used.
                                    oMitarbeiterQuellensteuer = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, oAbrechnungsPeriode, oMitarbeiter.AMAMIMitarbeiterID, true);

                                    if (oMitarbeiterQuellensteuer != null)
                                    {
                                        // Only when both the declaration category and the exit
                                        // reason equal 300 is the switch left false. Any other
                                        // combination, including only one of the two being 300,
                                        // switches to QST data.
                                        if (oMitarbeiterQuellensteuer.AMAMQSTDeklarationsKategorie == 300 && oMitarbeiterQuellensteuer.AMAMQSTAustrittsGrund == 300)
                                        {
                                            //Personen mit der Deklarationskategorie D und Austrittsgrund FA sind in der Datenübermittlung mit dem Datenbestand 4C zu melden. 
                                            //Diese Personen sind nicht der Quellensteuer unterworfen, daher das Element TaxAtSource weglassen.
                                        }
                                        else
                                        {
                                            //Quellensteuerdaten abholen
                                            bHoleQuellensteuerMeldeDaten = true;
                                        }
                                    }
                                }
                            }
                            //PersonType
                            PersonType oPerson = new PersonType();

                            #region PersonType-Particulars
                            //Arbeitnehmerdaten
                            oPerson.Particulars = new ParticularsType();

                            //Sozialversicherungsnummer
                            oPerson.Particulars.SocialInsuranceIdentification = new SocialInsuranceIdentificationType();

                            //Prüfen Versicherungsnummer nicht bekannt
                            if (oMitarbeiter.AMAMIVersicherungsNrUnbekannt == false)
                            {
                                // A known number goes through SozialversicherungsNrFormat. When
                                // the unknown flag is set, an EmptyType is assigned instead, so
                                // the identification element is present but has no number.
                                oPerson.Particulars.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat(oMitarbeiter.AMAMISozialversicherungsNr);
                            }
                            else
                            {
                                //Versichungsnr.Unbekannt
                                oPerson.Particulars.SocialInsuranceIdentification.Item = new EmptyType();
                            }

                            // For the evaluation message type the plain personnel number is
                            // written. Every other message type gets the number joined with the
                            // internal employee ID by ConcatPersNrUndID.
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung)
                            {
                                // The personnel number is written via ToString alone, without the
                                // employee ID.
                                oPerson.Particulars.EmployeeNumber = oMitarbeiter.AMAMIPersonalnummer.ToString();
                            }
                            else
                            {
                                //Personalnummer + MitarbeiterID in der Form:"Personalnummer:MitarbeiterID" zusammenfügen
                                oPerson.Particulars.EmployeeNumber = AOLOViewgenShared.ConcatPersNrUndID(oMitarbeiter.AMAMIPersonalnummer, oMitarbeiter.AMAMIMitarbeiterID);
                            }


                            //LastName
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIName))
                            {
                                // Name fields are assigned only when non-empty, so a null or empty
                                // value leaves the property unset rather than writing an empty
                                // string.
                                oPerson.Particulars.Lastname = oMitarbeiter.AMAMIName;
                            }
                            //Firstname
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIVorname))
                            {
                                // Same rule as for the last name: an empty first name leaves
                                // Firstname unset.
                                oPerson.Particulars.Firstname = oMitarbeiter.AMAMIVorname;
                            }

                            //Geschlecht
                            if (oMitarbeiter.AMAMIGeschlecht == 1)
                            {
                                // Only the value 1 maps to M.
                                oPerson.Particulars.Sex = SexType.M;
                            }
                            else
                            {
                                // Every other value, including 0, falls through to F.
                                oPerson.Particulars.Sex = SexType.F;
                            }
                            //Geburtsdatum
                            oPerson.Particulars.DateOfBirth = oMitarbeiter.AMAMIGeburtsdatum.GetValueOrDefault();
                            //Nationalität
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIStaatsangehoerigkeitCD))
                            {
                                // The nationality code is copied as stored, without conversion or
                                // lookup.
                                oPerson.Particulars.Nationality = oMitarbeiter.AMAMIStaatsangehoerigkeitCD;
                            }

                            //Zivilstand - veraltet in ELM 5.1.0.0
                            oPerson.Particulars.CivilStatus = new CivilStatusAndDateType();

                            //Prüfen ob QSTMeldung
                            if (bHoleQuellensteuerMeldeDaten)
                            {
                                // The null-forgiving operator relies on the switch being true only
                                // after a non-null QST record was found. A null QST civil status
                                // reaches GetZivilstand as 0.
                                oPerson.Particulars.CivilStatus.Status = GetZivilstand(oMitarbeiterQuellensteuer!.AMAMQSTZivilstand.GetValueOrDefault());
                                //Prüfen ob Zustandekommen des letzten Zivilstandes angegeben ist
                                if (oMitarbeiterQuellensteuer.AMAMQSTZivilstandGueltigAb != null)
                                {
                                    // The date is written only when the QST record has one.
                                    // ValidAsOfSpecified is set together with it, the same pairing
                                    // used below for MunicipalityID, ResidenceCategory and
                                    // WithdrawalDate.
                                    oPerson.Particulars.CivilStatus.ValidAsOf = (DateTime)oMitarbeiterQuellensteuer.AMAMQSTZivilstandGueltigAb;
                                    oPerson.Particulars.CivilStatus.ValidAsOfSpecified = true;
                                }
                            }
                            else
                            {
                                // Without QST data the civil status comes from the employee master
                                // record, with the same handling of the valid-from date.
                                oPerson.Particulars.CivilStatus.Status = GetZivilstand(oMitarbeiter.AMAMIZivilstand);

                                //Prüfen ob Zustandekommen des letzten Zivilstandes angegeben ist
                                if (oMitarbeiter.AMAMIZivilstandGueltigAb != null)
                                {
                                    // As in the QST branch, the date and its Specified flag are
                                    // set together.
                                    oPerson.Particulars.CivilStatus.ValidAsOf = (DateTime)oMitarbeiter.AMAMIZivilstandGueltigAb;
                                    oPerson.Particulars.CivilStatus.ValidAsOfSpecified = true;
                                }
                            }

                            //Adresse
                            oPerson.Particulars.Address = new AddressType();

                            //Prüfen ob QSTMeldung
                            if (bHoleQuellensteuerMeldeDaten)
                            {
                                //Zusatzzeile
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzZusatz))
                                {
                                    // In the QST branch every address line comes from the
                                    // residence fields of the QST record. Each field is set only
                                    // when non-empty, so a missing value stays unset and is not
                                    // filled from master data.
                                    oPerson.Particulars.Address.ComplementaryLine = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzZusatz;
                                }
                                //Strasse
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzStrasse))
                                {
                                    oPerson.Particulars.Address.Street = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzStrasse;
                                }
                                //Postfach
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzPostfach))
                                {
                                    // A post box is written in addition to a street; the two are
                                    // not exclusive here.
                                    oPerson.Particulars.Address.Postbox = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzPostfach;
                                }
                                //Lokalität
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLokalitaet))
                                {
                                    oPerson.Particulars.Address.Locality = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLokalitaet;
                                }
                                //PLZ
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzPlz))
                                {
                                    // The postal code is taken as stored text, without formatting
                                    // or validation.
                                    oPerson.Particulars.Address.ZIPCode = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzPlz;
                                }
                                //Ort
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzOrt))
                                {
                                    // City and postal code are independent fields; either may be
                                    // written without the other.
                                    oPerson.Particulars.Address.City = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzOrt;
                                }
                                //Land
                                if (!string.IsNullOrEmpty(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLandCD))
                                {
                                    // The QST country code is resolved to a state record through
                                    // SelectOneFromListOrDB, with null as context and the user's
                                    // language. Only the English designation of that record is
                                    // used further down.
                                    ASYMOStaaten oAdresseStaat = ASYDBStaaten.SelectOneFromListOrDB(null, new ASYMOStaaten { ASYSTStaatCode = oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    //Prüfen ob Geostaat aus Datenbank vorhanden ist
                                    if (oAdresseStaat != null)
                                    {
                                        //Ist ein Mandant definiert?
                                        if (AALGlobal.GLMandantLohn != null)
                                        {
                                            //Ausgabe erfolgt im ISO-2 Format und in englischer Sprache 
                                            if (AALGlobal.GLMandantLohn.AMAMLAusgabeLandBezeichnung)
                                            {
                                                // When a Mandant is loaded and its
                                                // AMAMLAusgabeLandBezeichnung flag is set, the
                                                // English state designation is written in upper
                                                // case; for example, a designation "Germany" becomes
                                                // "GERMANY".
                                                oPerson.Particulars.Address.Country = oAdresseStaat.ASYSTBezeichnungEN.ToUpper();
                                            }
                                            else
                                            {
                                                //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                                string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLandCD);
                                                // The GetLandBezeichung result is used only when
                                                // non-empty. Otherwise Country stays unset rather
                                                // than falling back to the raw code.
                                                if (!string.IsNullOrEmpty(strLandBezeichnung))
                                                {
                                                    oPerson.Particulars.Address.Country = strLandBezeichnung;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                            string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLandCD);
                                            // The GetLandBezeichung path is also used when no
                                            // payroll Mandant is loaded in the global state,
                                            // because the output flag cannot be read then.
                                            if (!string.IsNullOrEmpty(strLandBezeichnung))
                                            {
                                                oPerson.Particulars.Address.Country = strLandBezeichnung;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                        string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiterQuellensteuer.AMAMQSTWohnsitzLandCD);
                                        // When the country code finds no state record, the
                                        // GetLandBezeichung path is taken as well. Three of the
                                        // four outcomes therefore end in this same call; only the
                                        // flagged-Mandant case uses the state record.
                                        if (!string.IsNullOrEmpty(strLandBezeichnung))
                                        {
                                            oPerson.Particulars.Address.Country = strLandBezeichnung;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Zusatzzeile
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIZusatz))
                                {
                                    // Without QST data the address comes from the employee master
                                    // record, field by field, with the same non-empty rule as in
                                    // the QST branch.
                                    oPerson.Particulars.Address.ComplementaryLine = oMitarbeiter.AMAMIZusatz;
                                }
                                //Strasse
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIStrasse))
                                {
                                    oPerson.Particulars.Address.Street = oMitarbeiter.AMAMIStrasse;
                                }
                                //Postfach
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIPostfach))
                                {
                                    oPerson.Particulars.Address.Postbox = oMitarbeiter.AMAMIPostfach;
                                }
                                //Lokalität
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMILokalitaet))
                                {
                                    oPerson.Particulars.Address.Locality = oMitarbeiter.AMAMILokalitaet;
                                }
                                //PLZ
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIPlz))
                                {
                                    oPerson.Particulars.Address.ZIPCode = oMitarbeiter.AMAMIPlz;
                                }
                                //Ort
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIOrt))
                                {
                                    oPerson.Particulars.Address.City = oMitarbeiter.AMAMIOrt;
                                }
                                //Land
                                if (!string.IsNullOrEmpty(oMitarbeiter.AMAMILandCD))
                                {
                                    //Prüfen ob die fremdgeladenen Daten vorhanden sind
                                    if (oMitarbeiter.ASYMOAdresseStaat != null)
                                    {
                                        //Ist ein Mandant definiert?
                                        if (AALGlobal.GLMandantLohn != null)
                                        {
                                            //Ausgabe erfolgt im ISO-2 Format und in englischer Sprache 
                                            if (AALGlobal.GLMandantLohn.AMAMLAusgabeLandBezeichnung)
                                            {
                                                // Here the state record already loaded on the
                                                // employee object (ASYMOAdresseStaat) is used
                                                // instead of a new lookup. When it is null, the
                                                // GetLandBezeichung path follows.
                                                oPerson.Particulars.Address.Country = oMitarbeiter.ASYMOAdresseStaat.ASYSTBezeichnungEN.ToUpper();
                                            }
                                            else
                                            {
                                                //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                                string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiter.AMAMILandCD);
                                                if (!string.IsNullOrEmpty(strLandBezeichnung))
                                                {
                                                    oPerson.Particulars.Address.Country = strLandBezeichnung;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                            string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiter.AMAMILandCD);
                                            if (!string.IsNullOrEmpty(strLandBezeichnung))
                                            {
                                                oPerson.Particulars.Address.Country = strLandBezeichnung;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Ausgabe erfolgt im ISO-3 Format und in englischer Sprache
                                        string? strLandBezeichnung = AOUTools.GetLandBezeichung(oMitarbeiter.AMAMILandCD);
                                        // All three GetLandBezeichung calls in this branch read
                                        // AMAMILandCD, so master data and QST data never mix in
                                        // the country field.
                                        if (!string.IsNullOrEmpty(strLandBezeichnung))
                                        {
                                            oPerson.Particulars.Address.Country = strLandBezeichnung;
                                        }
                                    }
                                }
                            }

                            //EmailAdresse
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIEMailGeschaeft))
                            {
                                // Only business contact details are reported. The email, phone and
                                // mobile fields are each optional and independent of one another.
                                oPerson.Particulars.EmailAddress = oMitarbeiter.AMAMIEMailGeschaeft;
                            }
                            //Telefon
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMITelefonGeschaeft))
                            {
                                // Phone and mobile are separate elements; a mobile number is not
                                // used in place of a missing phone number.
                                oPerson.Particulars.PhoneNumber = oMitarbeiter.AMAMITelefonGeschaeft;
                            }
                            //Telefon
                            if (!string.IsNullOrEmpty(oMitarbeiter.AMAMIMobileGeschaeft))
                            {
                                oPerson.Particulars.MobilePhoneNumber = oMitarbeiter.AMAMIMobileGeschaeft;
                            }

                            //Mitarbeiter Lohndaten
                            List<AMAMOLOLohndatenMitarbeiter> oListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID));
                            //Wohnkanton
                            if (oListLohndatenMitarbeiter != null && oListLohndatenMitarbeiter.Count > 0)
                            {
                                //Wohnkanton
                                string strKantonCD = oListLohndatenMitarbeiter[0].AMALMWohnkantonCD;

                                // Residence canton and municipality come from the first wage-data
                                // row of the year, if any rows exist. That row takes priority over
                                // both QST and master data, and later rows are ignored.
                                oPerson.Particulars.ResidenceCanton = GetKanton(strKantonCD);


                                //Gemeinde-Nr
                                if (oListLohndatenMitarbeiter[0].AMALMGemeindeNr != null && oListLohndatenMitarbeiter[0].AMALMGemeindeNr > 0)
                                {
                                    // Only a municipality number above zero is written. Null or 0
                                    // does not set MunicipalityIDSpecified, so no municipality is
                                    // reported.
                                    oPerson.Particulars.MunicipalityID = (int)oListLohndatenMitarbeiter[0].AMALMGemeindeNr!;
                                    oPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }
                            else if (bHoleQuellensteuerMeldeDaten)
                            {
                                //Wohnkanton
                                oPerson.Particulars.ResidenceCanton = GetKanton(oMitarbeiterQuellensteuer!.AMAMQSTWohnsitzKantonCD);


                                //Gemeinde-Nr
                                if (oMitarbeiterQuellensteuer.AMAMQSTWohnsitzGemeindeNr != null && oMitarbeiterQuellensteuer.AMAMQSTWohnsitzGemeindeNr > 0)
                                {
                                    // Second priority: with no wage data for the year, an employee
                                    // using QST data gets canton and municipality from the QST
                                    // residence fields.
                                    oPerson.Particulars.MunicipalityID = (int)oMitarbeiterQuellensteuer.AMAMQSTWohnsitzGemeindeNr!;
                                    oPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }
                            else
                            {
                                //Wohnkanton
                                oPerson.Particulars.ResidenceCanton = GetKanton(oMitarbeiter.AMAMIWohnkantonCD);


                                //Gemeinde-Nr
                                if (oMitarbeiter.AMAMIGemeindeNr != null && oMitarbeiter.AMAMIGemeindeNr > 0)
                                {
                                    // Last resort is the master-data canton and municipality, with
                                    // the same rule that only positive numbers are written.
                                    oPerson.Particulars.MunicipalityID = (int)oMitarbeiter.AMAMIGemeindeNr!;
                                    oPerson.Particulars.MunicipalityIDSpecified = true;
                                }
                            }


                            //Prüfen ob die Aufenthaltkategorie angegeben ist
                            if (oMitarbeiter.AMAMIAufenthaltsKategorie != null && oMitarbeiter.AMAMIAufenthaltsKategorie > 0)
                            {
                                // The residence category is optional: a null or zero category sets
                                // neither the value nor its Specified flag.
                                oPerson.Particulars.ResidenceCategory = GetAufenthaltsKategorie((int)oMitarbeiter.AMAMIAufenthaltsKategorie!);
                                oPerson.Particulars.ResidenceCategorySpecified = true;
                            }




                            //Lohnausweisdruck-Sprache
                            oPerson.Particulars.LanguageCode = GetSprache(oMitarbeiter.AMAMILohnausweisSprache);
                            #endregion

                            #region PersonType-Work
                            //Arbeitsdaten
                            oPerson.Work = new WorkType();


                            //Beschäftigungsgrad und Arbeitszeit pro Woche
                            oPerson.Work.WorkingTime = new WorkTypeWorkingTime();


                            //Prüfen ob der Mitarbeiter quellensteuerplichtig und die Meldung ein Quellensteuermeldung ist.
                            if (bHoleQuellensteuerMeldeDaten)
                            {
                                // In the QST branch, an AMAMIArtDerAuszahlung of 20 or 10 writes
                                // an empty working-time element. This skips hours, lessons,
                                // activity rate and their fallbacks entirely.
                                if (oMitarbeiter.AMAMIArtDerAuszahlung == 20 || oMitarbeiter.AMAMIArtDerAuszahlung == 10)
                                {
                                    //Fixlohn Monat-/Stundenlohn = Nicht angegeben
                                    oPerson.Work.WorkingTime.Item = new EmptyType();
                                }
                                else
                                {
                                    //WorkType-WorkingTime-Steady
                                    WorkTypeWorkingTimeSteady oWorkTypeWorkingTimeSteady = new WorkTypeWorkingTimeSteady();

                                    //Prüfen ob Arbeitsstunden pro Woche und Beschäftigungsgrad mit Arbeitsstunden pro Woche gefüllt sind
                                    if (oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche != null && oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche > 0 &&
                                        oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche != null && oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche > 0)
                                    {
                                        //WeeklyHoursAndLessonsType
                                        WeeklyHoursAndLessonsType oWeeklyHoursAndLessonsType = new WeeklyHoursAndLessonsType();
                                        // Individual weekly hours and weekly lessons that are both
                                        // above zero produce the combined element, with both
                                        // values formatted through FormatDecimal2.
                                        oWeeklyHoursAndLessonsType.WeeklyHours = AOUTools.FormatDecimal2(oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche);
                                        oWeeklyHoursAndLessonsType.WeeklyLessons = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche));
                                        // ItemElementName selects which choice the Item value
                                        // stands for. It is set together with Item in every
                                        // branch, and the two must match.
                                        oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHoursAndLessons;
                                        // Item holds the whole WeeklyHoursAndLessonsType object
                                        // here, while in the single-value cases it holds a
                                        // formatted number.
                                        oWorkTypeWorkingTimeSteady.Item = oWeeklyHoursAndLessonsType;
                                    }
                                    else
                                    {
                                        //Prüfen ob nur die Arbeitsstunden pro Woche angegeben sind
                                        if (oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche != null && oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche > 0)
                                        {
                                            // Hours without lessons: Item holds the formatted
                                            // hours and the choice is WeeklyHours.
                                            oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHours;
                                            oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(oMitarbeiterQuellensteuer.AMAMQSTIndivArbeitsZeitProWoche);
                                        }
                                        else
                                        {
                                            //Prüfen ob nur die Lektionen pro Woche angegeben sind
                                            if (oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche != null && oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche > 0)
                                            {
                                                // Lessons without hours: Item holds the lessons,
                                                // converted to decimal before formatting.
                                                oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyLessons;
                                                oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiterQuellensteuer.AMAMQSTIndivLektionenProWoche));
                                            }
                                        }
                                    }
                                    //Beschäftigungsgrad
                                    if (oMitarbeiterQuellensteuer.AMAMQBeschaeftigungsGrad != null && oMitarbeiterQuellensteuer.AMAMQBeschaeftigungsGrad > 0)
                                    {
                                        // The grade from the QST record is used only when above
                                        // zero. Otherwise ActivityRate keeps its initial value,
                                        // which the check below replaces with 100 when it is 0.
                                        oWorkTypeWorkingTimeSteady.ActivityRate = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiterQuellensteuer.AMAMQBeschaeftigungsGrad));
                                    }
                                    //Prüfen ob die Arbeitsstunden pro Woche nicht angegeben sind
                                    if (oWorkTypeWorkingTimeSteady.Item == null)
                                    {
                                        // Reached when neither hours nor lessons were above zero.
                                        // The 42-hour fallback is written as WeeklyHours, so the
                                        // steady element always carries an Item.
                                        oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHours;
                                        // The fallback also goes through FormatDecimal2, so it is
                                        // written in the same format as an entered value.
                                        oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(iArbeitszeitProWocheDefaultWert);
                                    }

                                    //Prüfen ob der Beschäftigungsgrad nicht angegeben sind
                                    if (oWorkTypeWorkingTimeSteady.ActivityRate == 0)
                                    {
                                        // For example, a grade of 80 is kept, while a null or 0
                                        // grade ends up as 100 through this fallback.
                                        oWorkTypeWorkingTimeSteady.ActivityRate = AOUTools.FormatDecimal2(iBeschaeftigungsGradDefaultWert);
                                    }

                                    oPerson.Work.WorkingTime.Item = oWorkTypeWorkingTimeSteady;
                                }
                            }
                            else
                            {
                                //WorkType-WorkingTime-Steady
                                WorkTypeWorkingTimeSteady oWorkTypeWorkingTimeSteady = new WorkTypeWorkingTimeSteady();

                                //Prüfen ob Arbeitsstunden pro Woche und Beschäftigungsgrad mit Arbeitsstunden pro Woche gefüllt sind
                                if (oMitarbeiter.AMAMIIndivArbeitsZeitProWoche != null && oMitarbeiter.AMAMIIndivArbeitsZeitProWoche > 0 &&
                                    oMitarbeiter.AMAMIIndivLektionenProWoche != null && oMitarbeiter.AMAMIIndivLektionenProWoche > 0)
                                {
                                    //WeeklyHoursAndLessonsType
                                    WeeklyHoursAndLessonsType oWeeklyHoursAndLessonsType = new WeeklyHoursAndLessonsType();
                                    // The master-data branch uses the same precedence: hours and
                                    // lessons together, then hours alone, then lessons alone, then
                                    // the 42-hour fallback.
                                    oWeeklyHoursAndLessonsType.WeeklyHours = AOUTools.FormatDecimal2(oMitarbeiter.AMAMIIndivArbeitsZeitProWoche);
                                    oWeeklyHoursAndLessonsType.WeeklyLessons = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiter.AMAMIIndivLektionenProWoche));
                                    oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHoursAndLessons;
                                    oWorkTypeWorkingTimeSteady.Item = oWeeklyHoursAndLessonsType;
                                }
                                else
                                {
                                    //Prüfen ob nur die Arbeitsstunden pro Woche angegeben sind
                                    if (oMitarbeiter.AMAMIIndivArbeitsZeitProWoche != null && oMitarbeiter.AMAMIIndivArbeitsZeitProWoche > 0)
                                    {
                                        oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHours;
                                        oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(oMitarbeiter.AMAMIIndivArbeitsZeitProWoche);
                                    }
                                    else
                                    {
                                        //Prüfen ob nur die Lektionen pro Woche angegeben sind
                                        if (oMitarbeiter.AMAMIIndivLektionenProWoche != null && oMitarbeiter.AMAMIIndivLektionenProWoche > 0)
                                        {
                                            oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyLessons;
                                            oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiter.AMAMIIndivLektionenProWoche));
                                        }
                                    }
                                }
                                //Beschäftigungsgrad
                                if (oMitarbeiter.AMAMIBeschaeftigungsGrad != null && oMitarbeiter.AMAMIBeschaeftigungsGrad > 0)
                                {
                                    // The master-data grade follows the same rule: only values
                                    // above zero are taken.
                                    oWorkTypeWorkingTimeSteady.ActivityRate = AOUTools.FormatDecimal2(Convert.ToDecimal(oMitarbeiter.AMAMIBeschaeftigungsGrad));
                                }

                                //Prüfen ob die Arbeitsstunden pro Woche nicht angegeben sind
                                if (oWorkTypeWorkingTimeSteady.Item == null)
                                {
                                    // Same fallback as in the QST branch, so the steady element is
                                    // never written without hours or lessons.
                                    oWorkTypeWorkingTimeSteady.ItemElementName = ItemChoiceType1.WeeklyHours;
                                    oWorkTypeWorkingTimeSteady.Item = AOUTools.FormatDecimal2(iArbeitszeitProWocheDefaultWert);
                                }

                                //Prüfen ob der Beschäftigungsgrad nicht angegeben sind
                                if (oWorkTypeWorkingTimeSteady.ActivityRate == 0)
                                {
                                    oWorkTypeWorkingTimeSteady.ActivityRate = AOUTools.FormatDecimal2(iBeschaeftigungsGradDefaultWert);
                                }

                                // Unlike the QST branch, the pay type is not checked here, so
                                // employees reported from master data always get a steady
                                // working-time element.
                                oPerson.Work.WorkingTime.Item = oWorkTypeWorkingTimeSteady;
                            }



                            //Akuellster Eintritt vom Mitarbeiter ermitteln.
                            AMAMOLOMitarbeiterEinAustritt? oMitarbeiterEinAustritt = AOUTools.GetMitarbeiterAktuellerEintritt(pContextMandantLohn, oMitarbeiter);


                            //Wenn das Datum Ein/Austritt vorhanden sind
                            if (oMitarbeiterEinAustritt != null)
                            {
                                //EntryDate
                                if (oMitarbeiterEinAustritt.AMAAEDatumEintritt != null)
                                {
                                    // Entry and exit dates come from the record chosen by
                                    // GetMitarbeiterAktuellerEintritt. Without such a record
                                    // neither date is set, and a null entry date leaves EntryDate
                                    // at its initial value.
                                    oPerson.Work.EntryDate = (DateTime)oMitarbeiterEinAustritt.AMAAEDatumEintritt;
                                }

                                //WithdrawalDate
                                if (oMitarbeiterEinAustritt.AMAAEDatumAustritt != null)
                                {
                                    //Prüfen ob die Geahltsmeldung monatlich übermittelt wird
                                    if (pStrukCreateBrirelioXMLGetCompanyStaff.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                                    {
                                        //Abrechnungsperiode Datenbank
                                        AMAMOLOAbrechnungsPeriode? oAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, AMAAPPeriodeID = pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault() }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                        //Prüfen ob die Abrechnungsperiode vorhanden ist                                                                             
                                        if (oAbrechnungsPeriode != null)
                                        {
                                            //Prüfen ob das Austrittsdatum kleiner-gleich dem Periodendatum ist, falls ja, das Feld schreiben, sonst nicht.
                                            if (oMitarbeiterEinAustritt.AMAAEDatumAustritt <= oAbrechnungsPeriode.AMAAPDatumBis)
                                            {
                                                // For monthly messages, the exit date is written
                                                // only if it lies on or before the end date of the
                                                // requested period; an exit on the 15th of the
                                                // following month is left out. If the period row is
                                                // not found, no exit date is written at all.
                                                oPerson.Work.WithdrawalDate = (DateTime)oMitarbeiterEinAustritt.AMAAEDatumAustritt;
                                                oPerson.Work.WithdrawalDateSpecified = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other message type writes any stored exit date,
                                        // regardless of the period.
                                        oPerson.Work.WithdrawalDate = (DateTime)oMitarbeiterEinAustritt.AMAAEDatumAustritt;
                                        oPerson.Work.WithdrawalDateSpecified = true;
                                    }
                                }
                            }
                            #endregion

                            //Prüfen ob AHV/ALV aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten)
                            {
                                //AHV-Salaris-Objekte 
                                List<AHVAVSSalaryType>? oListAHVSalaries = GetAHVSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter, oMitarbeiter.AMAMIMitarbeiterID, oMitarbeiter.AMAMIGeburtsdatum.GetValueOrDefault(), oMitarbeiter.AMAMIGeschlecht);
                                // AHV salaries are assigned only when at least one exists, sorted
                                // ascending by AccountingTime.from. OrderBy is stable, so entries
                                // with the same start keep the order in which they were returned.
                                if (oListAHVSalaries != null && oListAHVSalaries.Count > 0)
                                {
                                    //Liste der AHV-Sararis nach dem Meldezeitraum von/bis aufsteigend sortieren
                                    oListAHVSalaries = new List<AHVAVSSalaryType>(oListAHVSalaries.OrderBy(o => o.AccountingTime.from));

                                    //Liste der AHV-Sararis zuweisen
                                    oPerson.AHVAVSSalaries = new List<AHVAVSSalaryType>(oListAHVSalaries);
                                }
                            }

                            //Prüfen ob AHV/ALV - EMA - aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten)
                            {
                                //AHV-Salaris-Objekte 
                                List<AHVAVSSalaryType>? oListAHVSalaries = GetAHVEMASalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID, pStrukCreateBrirelioXMLGetCompanyStaff.ListInstitution, pStrukCreateBrirelioXMLGetCompanyStaff.ListELMAHV);
                                // The EMA variant also writes to AHVAVSSalaries and accepts an
                                // empty list. If both AHV domains are enabled, this assignment
                                // replaces the list set above.
                                if (oListAHVSalaries != null)
                                {
                                    //Liste der AHV-Sararis nach dem Meldezeitraum von/bis aufsteigend sortieren
                                    oListAHVSalaries = new List<AHVAVSSalaryType>(oListAHVSalaries.OrderBy(o => o.AccountingTime.from));

                                    //Liste der AHV-Sararis zuweisen
                                    oPerson.AHVAVSSalaries = new List<AHVAVSSalaryType>(oListAHVSalaries);
                                }
                            }

                            //Prüfen ob UVG aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten)
                            {
                                // UVG salaries also depend on the employee's UVG insurance scope.
                                // A non-null result, even an empty one, is sorted by period start
                                // and assigned.
                                List<UVGLAASalaryType>? oListUVGSalaries = GetUVGSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID, oMitarbeiter.AMAMIUVGVersicherungsumfang);
                                //Prüfen ob UVG-Salaris-Objekte gefüllt sind
                                if (oListUVGSalaries != null)
                                {
                                    oListUVGSalaries = new List<UVGLAASalaryType>(oListUVGSalaries.OrderBy(o => o.AccountingTime.from));

                                    //Liste der UVGSarari ... zuweisen
                                    oPerson.UVGLAASalaries = new List<UVGLAASalaryType>(oListUVGSalaries);
                                }
                            }

                            //Prüfen ob UVGZ  aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten)
                            {
                                // UVGZ follows the same pattern as UVG: any non-null list is
                                // sorted ascending by AccountingTime.from and copied into the
                                // person.
                                List<UVGZLAACSalaryType>? oListUVGZSalaries = GetUVGZSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID);
                                //Prüfen ob UVGZ-Salaris-Objekte gefüllt sind
                                if (oListUVGZSalaries != null)
                                {
                                    oListUVGZSalaries = new List<UVGZLAACSalaryType>(oListUVGZSalaries.OrderBy(o => o.AccountingTime.from));

                                    //Liste der UVGSarari ... zuweisen
                                    oPerson.UVGZLAACSalaries = new List<UVGZLAACSalaryType>(oListUVGZSalaries);
                                }
                            }

                            //Prüfen ob KTG aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten)
                            {
                                // KTG salaries, like UVGZ and FAK, need only the calendar year and
                                // the employee ID.
                                List<KTGAMCSalaryType>? oListKTGSalaries = GetKTGSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID);
                                //Prüfen ob KTG-Salaris-Objekte gefüllt sind
                                if (oListKTGSalaries != null)
                                {
                                    oListKTGSalaries = new List<KTGAMCSalaryType>(oListKTGSalaries.OrderBy(o => o.AccountingTime.from));

                                    //Liste der KTGSarari ... zuweisen
                                    oPerson.KTGAMCSalaries = new List<KTGAMCSalaryType>(oListKTGSalaries);
                                }
                            }

                            //Prüfen ob FAK aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten)
                            {
                                List<FAKCAFSalaryType>? oListFAKSalaries = GetFAKSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter.AMAMIMitarbeiterID);
                                //Prüfen ob FAK-Salaris-Objekte gefüllt sind
                                if (oListFAKSalaries != null)
                                {
                                    // FAK entries are ordered by FAKCAFPeriod.from instead of
                                    // AccountingTime.from.
                                    oListFAKSalaries = new List<FAKCAFSalaryType>(oListFAKSalaries.OrderBy(o => o.FAKCAFPeriod.from));

                                    //Liste der FAKSarari ... zuweisen
                                    oPerson.FAKCAFSalaries = new List<FAKCAFSalaryType>(oListFAKSalaries);
                                }
                            }

                            //Prüfen ob TAX aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneTAXAufbereiten)
                            {
                                // Tax salaries are a single object rather than a list. The
                                // request's Ziffer-15 flag is passed to GetTAXSalaris unchanged,
                                // and a null result leaves TaxSalaries unset.
                                TaxSalariesType? oTaxSalari = GetTAXSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, oMitarbeiter, pStrukCreateBrirelioXMLGetCompanyStaff.LohnausweisQSTStandardtextZiffer15Ausgeben);
                                //Prüfen ob TAX-Salaris-Objekt gefüllt ist
                                if (oTaxSalari != null)
                                {
                                    //Das TAX-Salari ... zuweisen
                                    oPerson.TaxSalaries = oTaxSalari;
                                }
                            }

                            //Prüfen ob QST aufbereitet wird
                            if (pStrukCreateBrirelioXMLGetCompanyStaff.ViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten && oMitarbeiter.AMAMIQSTPlichtig)
                            {
                                // TaxAtSource salaries use the request's ListELMQST, the Mandant
                                // QST list read before the loop, the employee ID, the year and the
                                // period ID (0 when missing). After this step the person is
                                // appended, so Persons follows the order of the input list.
                                List<TaxAtSourceSalaryType>? oListTaxAtsourceSalaris = GetTaxAtSourceSalaris(pContextMandantLohn, pStrukCreateBrirelioXMLGetCompanyStaff.ListELMQST, oListMandQuellensteuer, oMitarbeiter.AMAMIMitarbeiterID, pStrukCreateBrirelioXMLGetCompanyStaff.Kalenderjahr, pStrukCreateBrirelioXMLGetCompanyStaff.PeriodeID.GetValueOrDefault());
                                //Prüfen ob die TaxAtSource-Salaris-Objekten gefüllt ist
                                if (oListTaxAtsourceSalaris != null)
                                {
                                    //Die TaxAtSource-Salarien Liste ... zuweisen
                                    oPerson.TaxAtSourceSalaries = new List<TaxAtSourceSalaryType>(oListTaxAtsourceSalaris);
                                }
                            }

                            //Das Person-Element der Liste hinzufügen
                            oAaltgetCompanyStaff.Persons.Add(oPerson);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception ends the whole run; it is logged, and the caller gets back the
                // persons built so far with the abort flag set.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // This sets the same abort flag as the empty-selection case; the two cases differ
                // only in the message text added next.
                oAaltgetCompanyStaff.Verarbeitung.Abbruch = true;
                // Only the innermost exception message goes into ListMessages; the full text of
                // the base exception was written to the log just before.
                oAaltgetCompanyStaff.Verarbeitung.ListMessages.Add("Fehler bei der Aufbereitung des SalaryDeclaration XML: " + ex.GetBaseException().Message);
            }
            // The method returns in every case. Callers must check Verarbeitung.Abbruch and
            // ListMessages instead of relying on an exception.
            return oAaltgetCompanyStaff;
        }


    }

}
