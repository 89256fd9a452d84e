/*
 * Builds the employer description (company name, owner, address, UID numbers, workplaces and an
 * optional delegate) for a salary declaration and returns it wrapped with a processing status. The
 * base company record comes from the application database through a short-lived context opened
 * here; the payroll record and the workplace list come from the caller's `pContextMandantLohn`.
 * Only non-empty source values are copied, so absent data leaves the target property null. Errors
 * never propagate: a missing record or an exception sets `Verarbeitung.Abbruch` and adds a German
 * message, and whatever was built up to that point is still returned.
 */
using System;
using System.Collections.Generic;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Lohn.Viewgen.Shared;

namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// Gesamte (Gruppen)Daten-Funktionen Version 14.0.0
    /// </summary>
    public static partial class AOLOViewgen
    {

        /// <summary>
        /// Arbeitgeberstammdaten DatenzusammenstellAggregation (Firma)
        /// </summary>
        public static AALTestGetCompanyDescription GetCompanyDescription(AOMandantLohnContextCore pContextMandantLohn, int pMandantID)
        {
            // The result carries both the built description and the `Verarbeitung` status; callers
            // must check `Abbruch` because a description object is returned in every case.
            AALTestGetCompanyDescription retData = new AALTestGetCompanyDescription();
            Lohn.Version_4.CompanyDescriptionType companyDescription = new Lohn.Version_4.CompanyDescriptionType();

            // Any exception is logged here, added to ListMessages and marked as Abbruch, so a
            // failure part way through returns a partly filled description flagged as aborted.
            try
            {
                AAPMOMandant mandant = null;

                // The application context is disposed as soon as the company record is read, so
                // everything below works on the detached `mandant` object only.
                using (AOApplikationContextCore dbApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString) )
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(dbApplikation);
                    mandant = AAPDBMandant.SelectOne(dbApplikation, new AAPMOMandant(){AAPMAMandantID = pMandantID} );
                }
                
                // A missing company record aborts before any field is set, so the returned
                // description is an empty object with no name or address.
                if( mandant == null )
                {
                    retData.Verarbeitung.Abbruch = true;
                    string msg1 = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} auf der Datenbank nicht vorhanden.", pMandantID.ToString());
                    retData.Verarbeitung.ListMessages.Add(msg1);
                }
                else
                {
                    // `Delegate` is created here, but it is replaced at the payroll step: set to
                    // null, then rebuilt only when the delegate flag is on. It keeps this empty
                    // instance only if the payroll record is missing.
                    companyDescription.Name = new Lohn.Version_4.CompanyNameType();
                    companyDescription.Address = new Lohn.Version_4.AddressType();
                    companyDescription.Delegate = new Lohn.Version_4.DelegateType();

                    // `Trim()` is called before the empty check, so `AAPMAFirmenname`, `AAPMAName`
                    // and `AAPMAVorname` must be non-null here. A blank company name falls back to
                    // the person's name.
                    if (!string.IsNullOrEmpty(mandant.AAPMAFirmenname.Trim()))
                    {
                        companyDescription.Name.HRRCName = mandant.AAPMAFirmenname;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(mandant.AAPMAName.Trim()))
                        {
                            companyDescription.Name.HRRCName = mandant.AAPMAName;
                        }
                        if (!string.IsNullOrEmpty(mandant.AAPMAVorname.Trim()))
                        {
                            // `HRRCName` may still be null when `AAPMAName` was blank. Null plus "
                            // " plus "V" gives " V", and `Trim` reduces it to "V". With Name "N"
                            // and Vorname "V" the result is "N V".
                            companyDescription.Name.HRRCName = (companyDescription.Name.HRRCName + " " + mandant.AAPMAVorname).Trim();
                        }
                    }
                    // Only the first complementary name line is sent, as a one-element array; this
                    // check does not trim, so a whitespace-only value is still copied.
                    if (!string.IsNullOrEmpty(mandant.AAPMAFirmennameZusatz1))
                    {
                        companyDescription.Name.ComplementaryLine = new string[] { mandant.AAPMAFirmennameZusatz1 };
                    }
                    
                    // An owner block is produced only when both last name and first name are
                    // non-blank, independently of whether the company name was used for
                    // `HRRCName`.
                    if (!string.IsNullOrEmpty(mandant.AAPMAName.Trim()) && !string.IsNullOrEmpty(mandant.AAPMAVorname.Trim()))
                    {
                        companyDescription.Owner = new Lohn.Version_4.CompanyOwnerType();
                        if (!string.IsNullOrEmpty(mandant.AAPMAName.Trim()))
                        {
                            companyDescription.Owner.Lastname = mandant.AAPMAName;
                        }
                        if (!string.IsNullOrEmpty(mandant.AAPMAVorname.Trim()))
                        {
                            companyDescription.Owner.Firstname = mandant.AAPMAVorname;
                        }
                    }

                    // Each address field is copied untrimmed and only when non-empty, so missing
                    // parts stay null in the output.
                    if (!string.IsNullOrEmpty(mandant.AAPMAZusatz))
                    {
                        companyDescription.Address.ComplementaryLine = mandant.AAPMAZusatz;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMAStrasse))
                    {
                        companyDescription.Address.Street = mandant.AAPMAStrasse;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMAPostfach))
                    {
                        companyDescription.Address.Postbox = mandant.AAPMAPostfach;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMALokalitaet))
                    {
                        companyDescription.Address.Locality = mandant.AAPMALokalitaet;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMAPlz))
                    {
                        companyDescription.Address.ZIPCode = mandant.AAPMAPlz;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMAOrt))
                    {
                        companyDescription.Address.City = mandant.AAPMAOrt;
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMALandCD))
                    {
                        // The stored country code is turned into a designation by the lookup; if
                        // the lookup yields nothing, `Country` stays unset rather than falling
                        // back to the raw code.
                        string land = AOUTools.GetLandBezeichung(mandant.AAPMALandCD);
                        if (!string.IsNullOrEmpty(land))
                        {
                            companyDescription.Address.Country = land;
                        }
                    }
                    // The UID is assembled from prefix and number, for example prefix "CHE" and
                    // number 123456789 give "CHE123456789" before formatting. A blank prefix or a
                    // number of 0 or less omits the element.
                    if (!string.IsNullOrEmpty(mandant.AAPMAUIDEHRAPraefix) && mandant.AAPMAUIDEHRA > 0)
                    {
                        companyDescription.UIDEHRA = AOUTools.UIDEHRAFormat(mandant.AAPMAUIDEHRAPraefix + mandant.AAPMAUIDEHRA.ToString());
                    }
                    if (!string.IsNullOrEmpty(mandant.AAPMAUIDBFSPraefix) && mandant.AAPMAUIDBFS > 0)
                    {
                        companyDescription.UIDBFS = AOUTools.UIDBFSFormat(mandant.AAPMAUIDBFSPraefix + mandant.AAPMAUIDBFS.ToString());
                    }

                    // The payroll record is read with the fixed key 1 from the caller's context,
                    // not with `pMandantID`, which only appears in the error message.
                    AMAMOLOMandantLohn mandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });

                    // Name, address and UIDs have already been filled at this point, so this abort
                    // returns a partial description without workplaces and with the empty delegate
                    // created earlier.
                    if (mandantLohn == null)
                    {
                        retData.Verarbeitung.Abbruch = true;
                        string msg1 = string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} auf der Datenbank (MandantLohn) nicht vorhanden.", pMandantID.ToString());
                        retData.Verarbeitung.ListMessages.Add(msg1);
                    }
                    else
                    {
                        // Arbeitsstätte
                        {
                            // All workplaces in the payroll context are included, each becoming
                            // one array element in the order `SelectAll` returns them. No
                            // workplaces yields a zero-length `Workplace` array.
                            List<AMAMOLOMandantArbeitsstaette> listMandantArbeitsstaette = new List<AMAMOLOMandantArbeitsstaette>(AMADBLOMandantArbeitsstaette.SelectAll(pContextMandantLohn));

                            if (listMandantArbeitsstaette != null)
                            {
                                companyDescription.Workplace = new Lohn.Version_4.WorkplaceType[listMandantArbeitsstaette.Count];
                                int x = 0;
                                foreach (AMAMOLOMandantArbeitsstaette mandantArbeitsstaette in listMandantArbeitsstaette)
                                {
                                    Lohn.Version_4.WorkplaceType companyWorkPlace = new Lohn.Version_4.WorkplaceType();
                                    // The workplace ID is derived from the numeric workplace key
                                    // through the shared `IDRefConcat` helper, so other parts of
                                    // the declaration can reference this workplace by the same
                                    // string.
                                    companyWorkPlace.workplaceID = AOLOViewgenShared.IDRefConcat(mandantArbeitsstaette.AMAASArbeitsstaetteID.ToString());
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASBURNummer) && mandantArbeitsstaette.AMAASBURNummer.Length > 1)
                                    {
                                        // The first character of the stored BUR number is dropped,
                                        // for example "A12345678" becomes "12345678". A value of
                                        // length 1 or less leaves `BURREENumber` unset.
                                        companyWorkPlace.BURREENumber = mandantArbeitsstaette.AMAASBURNummer.Substring(1, mandantArbeitsstaette.AMAASBURNummer.Length - 1);
                                    }
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASInterneNr))
                                    {
                                        companyWorkPlace.InHouseID = mandantArbeitsstaette.AMAASInterneNr;
                                    }

                                    // `AddressExtended` is always created, even when every source
                                    // field is empty.
                                    companyWorkPlace.AddressExtended = new Lohn.Version_4.AddressExtensionType();
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASZusatz))
                                    {
                                        companyWorkPlace.AddressExtended.ComplementaryLine = mandantArbeitsstaette.AMAASZusatz;
                                    }
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASStrasse))
                                    {
                                        companyWorkPlace.AddressExtended.Street = mandantArbeitsstaette.AMAASStrasse;
                                    }
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASPostfach))
                                    {
                                        companyWorkPlace.AddressExtended.Postbox = mandantArbeitsstaette.AMAASPostfach;
                                    }
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASLokalitaet))
                                    {
                                        companyWorkPlace.AddressExtended.Locality = mandantArbeitsstaette.AMAASLokalitaet;
                                    }

                                    // ZIP code and city come together from the linked postal-code
                                    // record; without that link neither is written.
                                    if (mandantArbeitsstaette.ASYMOPlz != null)
                                    {
                                        companyWorkPlace.AddressExtended.ZIPCode = mandantArbeitsstaette.ASYMOPlz.ASYPZPlz.ToString();
                                        companyWorkPlace.AddressExtended.City = mandantArbeitsstaette.ASYMOPlz.ASYPZOrt27;
                                    }

                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASKantonCD))
                                    {
                                        companyWorkPlace.AddressExtended.Canton = GetAdressKanton(mandantArbeitsstaette.AMAASKantonCD);
                                        // The `...Specified` flags tell `XmlSerializer` to emit
                                        // these value-type elements. Without setting them,
                                        // `Canton` and `MunicipalityID` would be left out of the
                                        // XML.
                                        companyWorkPlace.AddressExtended.CantonSpecified = true;
                                    }

                                    // Only positive municipality numbers are written; a null or 0
                                    // leaves the element out.
                                    if (mandantArbeitsstaette.AMAASGemeindeNr.HasValue && mandantArbeitsstaette.AMAASGemeindeNr > 0)
                                    {
                                        companyWorkPlace.AddressExtended.MunicipalityID = (int)mandantArbeitsstaette.AMAASGemeindeNr;
                                        companyWorkPlace.AddressExtended.MunicipalityIDSpecified = true;
                                    }
                                    if (!string.IsNullOrEmpty(mandantArbeitsstaette.AMAASLandCD))
                                    {
                                        string land = AOUTools.GetLandBezeichung(mandantArbeitsstaette.AMAASLandCD);
                                        if (!string.IsNullOrEmpty(land))
                                        {
                                            companyWorkPlace.AddressExtended.Country = land;
                                        }
                                    }

                                    // `CompanyWorkingTime` is always present, but `Item` stays
                                    // null when the workplace has no detail rows. Only the first
                                    // detail row, index 0, is ever read.
                                    companyWorkPlace.CompanyWorkingTime = new Lohn.Version_4.CompanyWorkingTimeType();

                                    // `Item` holds either a `WeeklyHoursAndLessonsType` or a plain
                                    // string, and which one is chosen here depends on which of
                                    // hours and lessons are positive.
                                    if (mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail != null && mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail.Count > 0)
                                    {
                                        if (mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADArbeitsZeitProWoche > 0 &&
                                            mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADLektionenProWoche > 0
                                           )
                                        {
                                            Lohn.Version_4.WeeklyHoursAndLessonsType firmengArbeitsZeitDetail = new Lohn.Version_4.WeeklyHoursAndLessonsType();
                                            firmengArbeitsZeitDetail.WeeklyHours = AOUTools.FormatDecimal2(mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADArbeitsZeitProWoche);
                                            // If the lessons value is fractional,
                                            // `Convert.ToInt32` rounds to the nearest integer with
                                            // ties to even, so 22.5 becomes "22" and 23.5 becomes
                                            // "24".
                                            firmengArbeitsZeitDetail.WeeklyLessons = Convert.ToInt32(mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADLektionenProWoche).ToString();

                                            companyWorkPlace.CompanyWorkingTime.Item = firmengArbeitsZeitDetail;
                                        }
                                        else
                                        {
                                            // With hours not positive, the lessons value is
                                            // written whatever it is. Hours 0 and lessons 0
                                            // therefore give `Item` = "0".
                                            if (mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADArbeitsZeitProWoche > 0)
                                            {
                                                companyWorkPlace.CompanyWorkingTime.Item = AOUTools.FormatDecimal2(mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADArbeitsZeitProWoche);
                                            }
                                            else
                                            {
                                                companyWorkPlace.CompanyWorkingTime.Item = Convert.ToInt32(mandantArbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADLektionenProWoche).ToString();
                                            }
                                        }
                                    }
                               
                                    // `x` is the array slot for the current workplace; it matches
                                    // the list count because every iteration fills exactly one
                                    // slot.
                                    companyDescription.Workplace[x] = companyWorkPlace;
                                    x++;

                                }
                            }
                        }

                        // Clearing the placeholder first means an inactive delegate is omitted
                        // from the output rather than serialized as an empty element.
                        companyDescription.Delegate = null;
                        // StellvertreterAktiv
                        if (mandantLohn.AMAMLStellvertreterAktiv)
                        {
                            companyDescription.Delegate = new Lohn.Version_4.DelegateType();
                            companyDescription.Delegate.Name = new Lohn.Version_4.CompanyNameType();
                            companyDescription.Delegate.Address = new Lohn.Version_4.AddressType();

                            // The delegate name follows the same rules as the company name: the
                            // company name if non-blank, otherwise the last name then first name
                            // joined and trimmed. The `AMAMLStv...` name fields must therefore be
                            // non-null here.
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvFirmenname.Trim()))
                            {
                                companyDescription.Delegate.Name.HRRCName = mandantLohn.AMAMLStvFirmenname;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvName.Trim()))
                                {
                                    companyDescription.Delegate.Name.HRRCName = mandantLohn.AMAMLStvName;
                                }
                                if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvVorname.Trim()))
                                {
                                    companyDescription.Delegate.Name.HRRCName = (companyDescription.Delegate.Name.HRRCName + " " + mandantLohn.AMAMLStvVorname).Trim();
                                }
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvFirmennameZusatz1))
                            {
                                companyDescription.Delegate.Name.ComplementaryLine = new string[] { mandantLohn.AMAMLStvFirmennameZusatz1 };
                            }
                    
                            // As with the company owner, a delegate owner block is created only
                            // when both delegate last name and first name are non-blank.
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvName.Trim()) && !string.IsNullOrEmpty(mandantLohn.AMAMLStvVorname.Trim()))
                            {
                                companyDescription.Delegate.Owner = new Lohn.Version_4.CompanyOwnerType();
                                if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvName.Trim()))
                                {
                                    companyDescription.Delegate.Owner.Lastname = mandantLohn.AMAMLStvName;
                                }
                                if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvVorname.Trim()))
                                {
                                    companyDescription.Delegate.Owner.Firstname = mandantLohn.AMAMLStvVorname;
                                }
                            }
                            // Delegate address fields are copied untrimmed and only when
                            // non-empty, mirroring the company address above.
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvZusatz))
                            {
                                companyDescription.Delegate.Address.ComplementaryLine = mandantLohn.AMAMLStvZusatz;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvStrasse))
                            {
                                companyDescription.Delegate.Address.Street = mandantLohn.AMAMLStvStrasse;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvPostfach))
                            {
                                companyDescription.Delegate.Address.Postbox = mandantLohn.AMAMLStvPostfach;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvLokalitaet))
                            {
                                companyDescription.Delegate.Address.Locality = mandantLohn.AMAMLStvLokalitaet;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvPlz))
                            {
                                companyDescription.Delegate.Address.ZIPCode = mandantLohn.AMAMLStvPlz;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvOrt))
                            {
                                companyDescription.Delegate.Address.City = mandantLohn.AMAMLStvOrt;
                            }
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLStvLandCD))
                            {
                                // As with the company address, the delegate country code is
                                // converted through the lookup and left unset if that yields
                                // nothing.
                                string land = AOUTools.GetLandBezeichung(mandantLohn.AMAMLStvLandCD);
                                if (!string.IsNullOrEmpty(land))
                                {
                                    companyDescription.Delegate.Address.Country = land;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // `GetBaseException` reaches the innermost exception: its full text, including the
                // stack trace, goes to the log, while only its message goes into `ListMessages`.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                retData.Verarbeitung.Abbruch = true;
                retData.Verarbeitung.ListMessages.Add(string.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: {0}", ex.GetBaseException().Message));
            }

            // The description is attached on every path, including aborts, so it may be empty or
            // partly filled.
            retData.CompanyDescription = companyDescription;

            return retData;
        }

    }
}
