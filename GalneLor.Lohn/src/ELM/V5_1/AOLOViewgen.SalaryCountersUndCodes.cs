/*
 * Converts stored employee and canton codes into the enumeration values of the salary declaration
 * schema, and builds two parts of that declaration: the general description and the salary
 * counters. The lookup methods are independent of each other and can be called in any order. Each
 * one starts from a default value, replaces it only on a match, and returns whatever value it
 * holds at the end. Every method catches exceptions from its body, writes the innermost exception
 * to the global error log and still returns a result, so callers never receive an exception from
 * the body but may get a default instead. GetGeneralSalaryDeclarationDescription reads its contact
 * data through the database context it is given. GetCompanySalaryCounters only counts what the
 * salary collections of the passed persons already contain, so those collections must be filled
 * before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Model;
using GalneLor.Lohn.Version_5_1;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Kanton-Code in CantonAndEXType umwandeln. Unbekannte Codes ergeben AG.
        /// </summary>
        /// <param name="pKantonCD"></param>
        /// <returns></returns>
        public static CantonAndEXType GetKanton(string pKantonCD)
        {
            // AG is both the starting value and the result when nothing matches, including a null
            // code, because comparing any enum name with null is false; an AG result may therefore
            // be a real match or a miss.
            CantonAndEXType kanton = CantonAndEXType.AG;
            try
            {
                // Walks all members of the enumeration and compares each member's name with the
                // code using ordinal, case-sensitive string equality, so "AG" matches while "ag"
                // or "AG " falls back to the default.
                foreach (CantonAndEXType _kanton in Enum.GetValues(typeof(CantonAndEXType)).Cast<CantonAndEXType>())
                {
                    if (_kanton.ToString() == pKantonCD)
                    {
                        kanton = _kanton;
                        // Stops at the first member whose name matches, so the loop never goes
                        // past a successful match.
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and continues to the return, which then yields the
                // value set so far, usually the default.
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return kanton;
        }

        /// <summary>
        /// Kanton-Code in CantonAddressType umwandeln. Unbekannte Codes ergeben AG.
        /// </summary>
        /// <param name="pKantonCD"></param>
        /// <returns></returns>
        public static CantonAddressType GetAdressKanton(string pKantonCD)
        {
            CantonAddressType kanton = CantonAddressType.AG;
            try
            {
                // Uses the same name-matching scheme as GetKanton, but over the members of
                // CantonAddressType, so the accepted codes are exactly the member names of that
                // type.
                foreach (CantonAddressType _kanton in Enum.GetValues(typeof(CantonAddressType)).Cast<CantonAddressType>())
                {
                    if (_kanton.ToString() == pKantonCD)
                    {
                        kanton = _kanton;
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return kanton;
        }

        /// <summary>
        /// Kanton-Code in CantonAddressType umwandeln (ohne EX). Unbekannte Codes ergeben AG.
        /// </summary>
        /// <param name="pKantonCD"></param>
        /// <returns></returns>
        public static CantonAddressType GetKantonOhneEX(string pKantonCD)
        {
            CantonAddressType kanton = CantonAddressType.AG;
            try
            {
                // The loop runs over CantonAddressType exactly as in GetAdressKanton, so the set
                // of codes this method can return is fixed only by the members of that
                // enumeration; nothing is filtered out here.
                foreach (CantonAddressType _kanton in Enum.GetValues(typeof(CantonAddressType)).Cast<CantonAddressType>())
                {
                    if (_kanton.ToString() == pKantonCD)
                    {
                        kanton = _kanton;
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return kanton;
        }

        /// <summary>
        /// Zivilstand dekodieren
        /// </summary>
        /// <param name="pZivilstand"></param>
        /// <returns></returns>
        public static CivilStatusType GetZivilstand(int pZivilstand)
        {
            // unknown is returned for any integer that matches none of the cases, for example a
            // negative value or one not defined in the civil-status enumeration.
            CivilStatusType zivilStatus = CivilStatusType.unknown;
            try
            {
                // Each case casts a member of the employee's civil-status enumeration to int, so
                // the stored integer is compared directly with it; for example, the integer of
                // Verheiratet yields married.
                switch (pZivilstand)
                {
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Ledig:
                        zivilStatus = CivilStatusType.single;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Verheiratet:
                        zivilStatus = CivilStatusType.married;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Getrennt:
                        zivilStatus = CivilStatusType.separated;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Geschieden:
                        zivilStatus = CivilStatusType.divorced;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.DurchTodAufgeloestePartnerschaft:
                        zivilStatus = CivilStatusType.partnershipDissolvedByDeath;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.DurchVerschollenAufgeloestePartnerschaft:
                        zivilStatus = CivilStatusType.partnershipDissolvedByDeclarationOfLost;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.EingetragenePartnerschaft:
                        zivilStatus = CivilStatusType.registeredPartnership;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.GerichtlichAufgeloestePartnerschaft:
                        zivilStatus = CivilStatusType.partnershipDissolvedByLaw;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Verwitwet:
                        zivilStatus = CivilStatusType.widowed;
                        break;
                }


            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return zivilStatus;
        }

        /// <summary>
        /// Aufenthaltsbewilligungen dekodieren
        /// Hinweis: Grenzgänger erhalten einen sogenannten G-Ausweis (Rot)
        /// Niedergelassene C-Ausweis (Grün)
        /// Kurzaufenthalter L-Ausweis (Mintgrün)
        /// Jahresaufenthalter B-Ausweis (Hellrot)
        /// Vorübergehend Aufgenommene F-Ausweis (Pink)
        /// Anerkannte Flüchtlinge B-Ausweis (Hellrot)
        /// Asylsuchende N-Ausweis (Hellblau)
        /// Schutzbedürftige S-Ausweis (Gelb)
        /// Diplomaten und andere befreite Steuerpflichtige (Grau)
        /// </summary>
        /// <param name="pAufenthaltsKategorie"></param>
        /// <returns></returns>
        public static ResidenceCategoryType GetAufenthaltsKategorie(int pAufenthaltsKategorie)
        {
            // The default shortTermL is also what Kurzaufenthalter_KatL maps to, so an unmatched
            // integer and a real L permit produce the same result.
            ResidenceCategoryType aufenthaltsKategorie = ResidenceCategoryType.shortTermL;
            try
            {
                // The stored integer is compared with each residence-category enum member cast to
                // int; for example, Andere maps to othersNotSwiss and Grenzgaenger_KatG maps to
                // crossBorderG.
                switch (pAufenthaltsKategorie)
                {
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Andere:
                        aufenthaltsKategorie = ResidenceCategoryType.othersNotSwiss;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.AufenthaltsbewilligungMitErwerbstaetigkeit_KatCi:
                        aufenthaltsKategorie = ResidenceCategoryType.ResidentForeignNationalWithGainfulEmploymentCi;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.VorlauufigAufgenommene_KatF:
                        aufenthaltsKategorie = ResidenceCategoryType.ProvisionallyAdmittedForeignersF;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.MeldeverfahrenKurzfristigeErwerbstaetigkeit_90Tage:
                        aufenthaltsKategorie = ResidenceCategoryType.NotificationProcedureForShorttermWork90Days;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.MeldeverfahrenKurzfristigeErwerbstaetigkeit_120Tage:
                        aufenthaltsKategorie = ResidenceCategoryType.NotificationProcedureForShorttermWork120Days;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Asylsuchender_KatN:
                        aufenthaltsKategorie = ResidenceCategoryType.asylumSeekerN;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Grenzgaenger_KatG:
                        aufenthaltsKategorie = ResidenceCategoryType.crossBorderG;                        
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Jahresaufenthalter_KatB:
                        aufenthaltsKategorie = ResidenceCategoryType.annualB;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Kurzaufenthalter_KatL:                        
                        aufenthaltsKategorie = ResidenceCategoryType.shortTermL;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Niedergelassene_KatC:                        
                        aufenthaltsKategorie = ResidenceCategoryType.settledC;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumAufentshaltskategorie.Schutzbeduerftiger_KatS:
                        aufenthaltsKategorie = ResidenceCategoryType.needForProtectionS;
                        break;
                }


            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return aufenthaltsKategorie;
        }

        /// <summary>
        /// Maps the stored integer for the relationship to the owner onto the schema's relationship
        /// type; both the explicit Unbekannt value and any unmatched integer give unknown.
        /// </summary>
        public static DegreeOfRelationshipType GetVerwandschaftsGrad(int pVerwandschaftsGrad)
        {
            DegreeOfRelationshipType verwandschaftsGrad = DegreeOfRelationshipType.unknown;
            try
            {
                // Ehefrau gives OwnerWife and Ehemann gives OwnerHusband, so the spouse's sex is
                // taken from the source value and is not derived here.
                switch (pVerwandschaftsGrad)
                {
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Blutsverwandt:
                        verwandschaftsGrad = DegreeOfRelationshipType.OwnerBloodRelation;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Ehefrau:
                        verwandschaftsGrad = DegreeOfRelationshipType.OwnerWife;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Ehemann:
                        verwandschaftsGrad = DegreeOfRelationshipType.OwnerHusband;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Geschwister:
                        verwandschaftsGrad = DegreeOfRelationshipType.OwnerSiblings;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.NichtVerwandt:
                        // NichtVerwandt is kept apart from Unbekannt: it maps to unrelated, not to
                        // unknown.
                        verwandschaftsGrad = DegreeOfRelationshipType.unrelated;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Pflegekind:
                        verwandschaftsGrad = DegreeOfRelationshipType.OwnerFosterChild;
                        break;
                    case (int)AMAMOLOMitarbeiter.AMAMOEnumVerwandschaftsgradZumInhaber.Unbekannt:
                        verwandschaftsGrad = DegreeOfRelationshipType.unknown;
                        break;                    
                }

               
            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return verwandschaftsGrad;
        }

        /// <summary>
        /// Sprachcode (EN, FR, IT) in den ELM-Sprachcode umwandeln. Alle anderen Werte ergeben Deutsch.
        /// </summary>
        /// <param name="pSprache"></param>
        /// <returns></returns>
        public static LanguageCodeType GetSprache(string pSprache)
        {
            LanguageCodeType sprache = LanguageCodeType.de;
            try
            {
                // The comparison is exact and case-sensitive, so "en" or "En" lands in the German
                // branch, and so does null.
                if(pSprache == "EN")
                {
                    sprache = LanguageCodeType.en;
                }
                else if(pSprache == "FR")
                {
                    sprache = LanguageCodeType.fr;
                }
                else if (pSprache == "IT")
                {
                    sprache = LanguageCodeType.it;
                }
                else
                {
                    sprache = LanguageCodeType.de;
                }


            }
            catch (Exception ex)
            {
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return sprache;
        }

        /// <summary>
        /// Allgemeine Beschreibung der Lohnmeldung (Erstellungsdatum, Abrechnungsperiode, Ansprechperson) aufbereiten
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMandantID"></param>
        /// <param name="pKalenderJahr"></param>
        /// <returns></returns>
        public static AALTestGetGeneralSalaryDeclarationDescription GetGeneralSalaryDeclarationDescription(
                                                                    Datenbank.AOMandantLohnContextCore pContextMandantLohn,
                                                                    int pMandantID, int pKalenderJahr)
        {
            // The result wrapper carries both the description and the processing status
            // (Verarbeitung), which holds the abort flag and the list of messages for the caller.
            AALTestGetGeneralSalaryDeclarationDescription mnSubroutineResult = new AALTestGetGeneralSalaryDeclarationDescription();
            GeneralSalaryDeclarationDescriptionType gnlSalaryDeclarationDescription = new GeneralSalaryDeclarationDescriptionType();
            try
            {
                // A client ID of zero or less stops processing. The abort flag is set, a message
                // naming the ID is added, and the still empty description is returned without a
                // creation date or accounting period.
                if (pMandantID <= 0)
                {
                    mnSubroutineResult.Verarbeitung.Abbruch = true;
                    string StrReason = String.Format("Fehler bei der Aufbereitung des SalaryDeclaration XML: Mandant-ID {0} muss grösser als 0 sein.", pMandantID.ToString());
                    mnSubroutineResult.Verarbeitung.ListMessages.Add(StrReason);
                    
                    mnSubroutineResult.GeneralSalaryDeclarationDescription = gnlSalaryDeclarationDescription;
                    return mnSubroutineResult;
                }

                gnlSalaryDeclarationDescription = new GeneralSalaryDeclarationDescriptionType();

                // Das Erstellungsdatum der Meldung. Format: YYYY-MM-DDThh:mm:ss
                gnlSalaryDeclarationDescription.CreationDate = DateTime.Now;

                // Abrechnungsperiode
                gnlSalaryDeclarationDescription.AccountingPeriod = pKalenderJahr.ToString();

                // Es kann nur einen Mandant geben. Die ID ist 1. 
                Model.AMAMOLOMandantLohn gnlMandantLohn = new Model.AMAMOLOMandantLohn();
                // pMandantID is only checked for being positive; it is not used for this lookup,
                // which always asks for the row with ID 1.
                gnlMandantLohn = Datenbank.AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new Model.AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });
                // If no row is found, the description keeps its creation date and period but gets
                // no contact person.
                if (gnlMandantLohn != null)
                {
                    // Ansprechperson hinzufügen (optional)
                    ContactPersonType objContactPerson = new ContactPersonType();
                    bool blnContactPersonExists = false; //Prüfen ob überhaupt Werte gefüllt worden sind.
                    // The name is filled when either part is present. First name and surname are
                    // joined with a space before trimming, so a surname alone, say "X", first
                    // becomes " X" and then "X".
                    if (!String.IsNullOrEmpty(gnlMandantLohn.AMAMLKontaktPersName) ||
                        !String.IsNullOrEmpty(gnlMandantLohn.AMAMLKontaktPersVorname))
                    {
                        blnContactPersonExists = true;
                        objContactPerson.Name = gnlMandantLohn.AMAMLKontaktPersVorname + " " +
                                                gnlMandantLohn.AMAMLKontaktPersName;
                        objContactPerson.Name = objContactPerson.Name.Trim(); //Entferne das führende und endstehen Leerzeichen.
                    }
                    // E-mail, phone and mobile are copied one at a time, and each non-empty value
                    // also marks the contact person as present, so a contact with only a phone
                    // number is still written.
                    if (!String.IsNullOrEmpty(gnlMandantLohn.AMAMLKontaktPersEMail))
                    {
                        blnContactPersonExists = true;
                        objContactPerson.EmailAddress = gnlMandantLohn.AMAMLKontaktPersEMail;
                    }
                    if (!String.IsNullOrEmpty(gnlMandantLohn.AMAMLKontaktPersTelefon))
                    {
                        blnContactPersonExists = true;
                        objContactPerson.PhoneNumber = gnlMandantLohn.AMAMLKontaktPersTelefon;
                    }
                    if (!String.IsNullOrEmpty(gnlMandantLohn.AMAMLKontaktPersMobile))
                    {
                        blnContactPersonExists = true;
                        objContactPerson.MobilePhoneNumber = gnlMandantLohn.AMAMLKontaktPersMobile;
                    }
                    //Wenn irgendein Datum vorhanden ist, dann schreibe Kontaktperson rein, ansonsten nicht.
                    if (blnContactPersonExists)
                    {

                        // This is reached only when at least one of the five source fields was
                        // non-empty; otherwise ContactPerson is never assigned in this method.
                        gnlSalaryDeclarationDescription.ContactPerson = new ContactPersonType();
                        gnlSalaryDeclarationDescription.ContactPerson = objContactPerson;

                    }

                }
            }
            catch (Exception ex)
            {
                // On an exception, for example from the database read, the error is logged and the
                // abort flag is not set. The description is then returned with whatever fields
                // were filled before the failure.
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            mnSubroutineResult.GeneralSalaryDeclarationDescription = gnlSalaryDeclarationDescription;
            return mnSubroutineResult;
        }


        /// <summary>
        /// Nachbereiten von Informationen für die Report-Klasse (SalaryCounters)
        /// </summary>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pListStaff"></param>
        /// <returns></returns>
        public static AALTestGetCompanySalaryCounters GetCompanySalaryCounters(int pKalenderJahr,
            List<GalneLor.Lohn.Version_5_1.PersonType> pListStaff)
        {
            // Counts the salary entries of each kind across all persons and stores the totals as
            // schema counters in the returned wrapper.
            AALTestGetCompanySalaryCounters mnSubroutineResult = new AALTestGetCompanySalaryCounters();

            // There is one running total per counter kind, and each is assigned directly to the
            // matching UInt32 counter property below.
            UInt32 uintAHVAVSSalaries = 0;
            UInt32 uintUVGLAASalaries = 0;
            UInt32 uintUVGZLAACSalaries = 0;
            UInt32 uintKTGAMCSalaries = 0;
            UInt32 uintBVGLPPSalaries = 0;
            UInt32 uintFAKCAFSalaries = 0;
            UInt32 uintTaxAnnuity = 0;
            UInt32 uintTaxSalary = 0;
            UInt32 uintStatisticSalaries = 0;
            UInt32 uintTaxAtSourceSalaries = 0;

            try
            {
                // With a null staff list nothing is counted, and the wrapper is returned as it was
                // constructed.
                if (pListStaff != null)
                {
                    // Anzahl AHVAHVSSalaries: Anzahl der im ELM-Transfer vorhandenen AHVAHVSSalaryType
                    foreach (var item in pListStaff)
                    {
                        if (item.AHVAVSSalaries != null)
                        {
                            // Each collection adds its element count, and a null collection adds
                            // nothing. For example, persons with 3 and 2 AHV entries give a total
                            // of 5.
                            uintAHVAVSSalaries += Convert.ToUInt32(item.AHVAVSSalaries.Count());
                        }
                        if (item.UVGLAASalaries != null)
                        {
                            uintUVGLAASalaries += Convert.ToUInt32(item.UVGLAASalaries.Count());
                        }
                        if (item.UVGZLAACSalaries != null)
                        {
                            uintUVGZLAACSalaries += Convert.ToUInt32(item.UVGZLAACSalaries.Count());
                        }
                        if (item.KTGAMCSalaries != null)
                        {
                            uintKTGAMCSalaries += Convert.ToUInt32(item.KTGAMCSalaries.Count());
                        }
                        // BVG entries are counted through Items of the BVGLPPSalaries object. Tax
                        // annuities and tax salaries are counted separately inside TaxSalaries, so
                        // a missing parent or child object skips only that count.
                        if (item.BVGLPPSalaries != null && item.BVGLPPSalaries.Items != null)
                        {
                            uintBVGLPPSalaries += Convert.ToUInt32(item.BVGLPPSalaries.Items.Count());
                        }
                        if (item.FAKCAFSalaries != null)
                        {
                            uintFAKCAFSalaries += Convert.ToUInt32(item.FAKCAFSalaries.Count());
                        }
                        if (item.TaxSalaries != null && item.TaxSalaries.TaxAnnuity != null)
                        {
                            uintTaxAnnuity += Convert.ToUInt32(item.TaxSalaries.TaxAnnuity.Count());
                        }
                        if (item.TaxSalaries != null && item.TaxSalaries.TaxSalary != null)
                        {
                            uintTaxSalary += Convert.ToUInt32(item.TaxSalaries.TaxSalary.Count());
                        }
                        if (item.StatisticSalaries != null)
                        {
                            uintStatisticSalaries += Convert.ToUInt32(item.StatisticSalaries.Count());
                        }
                        if (item.TaxAtSourceSalaries != null)
                        {
                            uintTaxAtSourceSalaries += Convert.ToUInt32(item.TaxAtSourceSalaries.Count());
                        }

                    }

                    //Wird benötigt, sonst gibt es einen XML-Fehler in SalaryCounters
                    if (uintAHVAVSSalaries > 0 || uintUVGLAASalaries > 0 || uintUVGZLAACSalaries > 0 || uintKTGAMCSalaries > 0
                        || uintBVGLPPSalaries > 0 || uintFAKCAFSalaries > 0 || uintTaxAnnuity > 0 || uintTaxSalary > 0
                        || uintStatisticSalaries > 0 || uintTaxAtSourceSalaries > 0)
                    {
                        // SalaryCounters is created only when at least one total is positive. When
                        // all totals are zero, it keeps whatever value the wrapper's constructor
                        // gave it.
                        mnSubroutineResult.SalaryCounters = new SalaryCountersType();
                    }

                    // Each block below uses the object created above; a positive total always
                    // implies that the preceding condition was true, so the object exists when it
                    // is touched.
                    if (uintAHVAVSSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfAHVAVSSalaryTags = uintAHVAVSSalaries;
                        // The Specified flag follows the XmlSerializer convention for optional
                        // value-type members. Only counters with a positive total are flagged, so
                        // zero counters are left out instead of being written as 0.
                        mnSubroutineResult.SalaryCounters.NumberOfAHVAVSSalaryTagsSpecified = true;
                    }
                    if (uintUVGLAASalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfUVGLAASalaryTags = uintUVGLAASalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfUVGLAASalaryTagsSpecified = true;
                    }
                    if (uintUVGZLAACSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfUVGZLAACSalaryTags = uintUVGZLAACSalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfUVGZLAACSalaryTagsSpecified = true;
                    }
                    if (uintKTGAMCSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfKTGAMCSalaryTags = uintKTGAMCSalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfKTGAMCSalaryTagsSpecified = true;
                    }
                    if (uintBVGLPPSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfBVGLPPSalaryTags = uintBVGLPPSalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfBVGLPPSalaryTagsSpecified = true;
                    }
                    if (uintFAKCAFSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfFAKCAFSalaryTags = uintFAKCAFSalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfFAKCAFSalaryTagsSpecified = true;
                    }
                    if (uintTaxAnnuity > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfTaxAnnuityTags = uintTaxAnnuity;
                        mnSubroutineResult.SalaryCounters.NumberOfTaxAnnuityTagsSpecified = true;
                    }
                    if (uintTaxSalary > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfTaxSalaryTags = uintTaxSalary;
                        mnSubroutineResult.SalaryCounters.NumberOfTaxSalaryTagsSpecified = true;
                    }
                    if (uintStatisticSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfStatisticSalaryTags = uintStatisticSalaries;
                        mnSubroutineResult.SalaryCounters.NumberOfStatisticSalaryTagsSpecified = true;
                    }
                    if (uintTaxAtSourceSalaries > 0)
                    {
                        mnSubroutineResult.SalaryCounters.NumberOfTaxAtSourceSalaryTags = uintTaxAtSourceSalaries;
                        // For example, if only tax-at-source entries exist, SalaryCounters carries
                        // just NumberOfTaxAtSourceSalaryTags with its Specified flag set.
                        mnSubroutineResult.SalaryCounters.NumberOfTaxAtSourceSalaryTagsSpecified = true;
                    }
                    
                }


            }
            catch (Exception ex)
            {
                // An exception here is logged, and the wrapper is returned with the counters that
                // were set before the failure.
                Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            
            return mnSubroutineResult;
        }
    }

}
