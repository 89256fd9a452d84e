/*
 * Holds the parameter and result objects passed around while an ELM 5.1 salary declaration is
 * built. AALStrukCreateBrirelioXML carries the request data, and its AALStrukViewgenAuswertung
 * flags choose evaluations. AALStrukCreateBrirelioXMLGetCompany and
 * AALStrukCreateBrirelioXMLGetCompanyStaff reuse most of those fields but carry
 * AALStrukViewgenDomaeneAufbereiten domain flags instead. Every AALTest class pairs a fresh
 * AALStrukVerarbeitung with a generated Lohn.Version_5_1 payload, which starts null until a
 * builder fills it in. The classes hold state only and enforce no call order.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    /// <summary>
    /// Input for building one Brirelio declaration. The constructor leaves every list, the end-user
    /// block and the BackgroundWorker null rather than empty, so callers must assign them or check
    /// for null before iterating.
    /// </summary>
    public class AALStrukCreateBrirelioXML
    {
        public AALStrukCreateBrirelioXML()
        {
            // MandantID and Kalenderjahr start at 0 rather than a real value, so a caller that
            // forgets to set them passes 0 on unchecked.
            MandantID = 0;
            MeldungsArt = AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            // PeriodeID is nullable, so null (unset) stays distinct from any numeric ID, including
            // 0.
            PeriodeID = null;
            // MonitoringID and ErsatzUrsprungDeclareID start as empty strings, not null, so string
            // operations on them work before assignment.
            MonitoringID = string.Empty;
            TestMeldung = false;
            ErsatzMeldung = false;
            ErsatzUrsprungDeclareID = string.Empty;
            // UebertragungsDatum stays null until assigned; readers must check HasValue before
            // using .Value.
            UebertragungsDatum = null;
            EndbenutzerBenachrichtigung = null;
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            BackgroundWorker = null;
            // Unlike the lists, this flag block is created here, so callers can set single flags
            // directly without a null check; all ten start false.
            ViewgenAuswertungen = new AALStrukViewgenAuswertung();
            // Defaults to true, as in AALStrukCreateBrirelioXMLGetCompany. Set it to false to
            // suppress that text explicitly.
            LohnausweisQSTStandardtextZiffer15Ausgeben = true;
        }

        /// <summary>
        /// The three defined members are spaced 100 apart and each carries a StringValue attribute
        /// matching its own name; NichtDefiniert has none and is the value every parameter class in
        /// this namespace starts with.
        /// </summary>
        public enum AALEnumXMLMeldungsArt
        {
            /// <summary>
            /// C# has no octal literals, so 000 is plain decimal zero, the enum's default value.
            /// </summary>
            NichtDefiniert = 000,

            [StringValue("Auswertung")]
            Auswertung = 100,

            [StringValue("Jahresmeldung")]
            Jahresmeldung = 200,

            [StringValue("Monatsmeldung")]
            Monatsmeldung = 300,
        };

        public int MandantID { get; set; }

        public AALEnumXMLMeldungsArt MeldungsArt { get; set; }

        public int Kalenderjahr { get; set; }

        public int? PeriodeID { get; set; }

        public string MonitoringID { get; set; }

        public bool TestMeldung { get; set; }

        public bool ErsatzMeldung { get; set; }

        public string ErsatzUrsprungDeclareID { get; set; }

        public DateTime? UebertragungsDatum { get; set; }

        public AALStrukCreateBrirelioXMLEndbenutzer EndbenutzerBenachrichtigung { get; set; }

        public List<AMAMOLOMitarbeiter> ListMitarbeiter { get; set; }

        public List<AALStrukEmpfaengerInstitution> ListInstitution { get; set; }

        public List<AALStrukTransELMAHV> ListELMAHV { get; set; }

        public List<AALStrukTransELMQST> ListELMQST { get; set; }

        public BackgroundWorker BackgroundWorker { get; set; }

        /// <summary>
        /// The setter accepts null, which would undo the non-null instance the constructor
        /// provides.
        /// </summary>
        public AALStrukViewgenAuswertung ViewgenAuswertungen { get; set; }


        /// <summary>
        /// An object initializer runs after the constructor, so writing
        /// LohnausweisQSTStandardtextZiffer15Ausgeben = false there overrides the true default.
        /// </summary>
        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
    }

    /// <summary>
    /// Ten independent evaluation switches, all false by default; nothing here prevents several
    /// being set at once.
    /// </summary>
    public class AALStrukViewgenAuswertung
    {
        public AALStrukViewgenAuswertung()
        {
            AHVLohnbescheinigung = false;
            AHVFreiePersonen = false;
            UVGAbrechnung = false;
            UVGZAbrechnung = false;
            KTGAbrechnung = false;
            FAKAbrechnung = false;
            FAKDetailAbrechnung = false;
            Lohnausweis = false;
            BfsReport = false;
            Quellensteuerabrechnung = false;
        }

        // Auswertungen AHV/IV
        public bool AHVLohnbescheinigung { get; set; }

        public bool AHVFreiePersonen { get; set; }

        //ELM 5.1

        public bool UVGAbrechnung { get; set; }

        public bool UVGZAbrechnung { get; set; }

        public bool KTGAbrechnung { get; set; }

        public bool FAKAbrechnung { get; set; }

        public bool FAKDetailAbrechnung { get; set; }

        public bool Lohnausweis { get; set; }

        public bool BfsReport { get; set; }

        public bool Quellensteuerabrechnung { get; set; }
    }

    /// <summary>
    /// All three contact fields start empty instead of null, so reading them is null-free until a
    /// caller assigns null.
    /// </summary>
    public class AALStrukCreateBrirelioXMLEndbenutzer
    {
        public AALStrukCreateBrirelioXMLEndbenutzer()
        {
            Name = string.Empty;
            EmailAdresse = string.Empty;
            TelefonNummer = string.Empty;
        }

        public string Name { get; set; }

        public string EmailAdresse { get; set; }

        public string TelefonNummer { get; set; }
    }

    /// <summary>
    /// Pairs the processing state with the generated request object; the payload remains null until
    /// something assigns it, so a null SalaryDeclarationRequest means it was never set.
    /// </summary>
    public class AALTestGetSalaryDeclarationRequest
    {
        public AALTestGetSalaryDeclarationRequest()
        {
            // A fresh AALStrukVerarbeitung per instance, so results never share processing state.
            Verarbeitung = new AALStrukVerarbeitung();
            SalaryDeclarationRequest = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.SalaryDeclarationRequestType SalaryDeclarationRequest { get; set; }
    }

    /// <summary>
    /// Same shape as the other AALTest wrappers: a new AALStrukVerarbeitung and a null Company
    /// payload.
    /// </summary>
    public class AALTestGetCompany
    {
        public AALTestGetCompany()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            Company = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.CompanyType Company { get; set; }
    }

    /// <summary>
    /// Same wrapper pattern, holding the generated general description type.
    /// </summary>
    public class AALTestGetGeneralSalaryDeclarationDescription
    {
        public AALTestGetGeneralSalaryDeclarationDescription()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            GeneralSalaryDeclarationDescription = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.GeneralSalaryDeclarationDescriptionType GeneralSalaryDeclarationDescription { get; set; }
    }

    /// <summary>
    /// Ten domain switches, all false by default. They do not map one-to-one onto
    /// AALStrukViewgenAuswertung: this class has BVG and TAX flags, and that one has BfsReport and
    /// FAKDetailAbrechnung.
    /// </summary>
    public class AALStrukViewgenDomaeneAufbereiten
    {
        public AALStrukViewgenDomaeneAufbereiten()
        {
            DomaeneAHVALVAufbereiten = false;
            DomaeneAHVALV_EMAAufbereiten = false;
            DomaeneUVGAufbereiten = false;
            DomaeneUVGZAufbereiten = false;
            DomaeneKTGAufbereiten = false;
            DomaeneBVGAufbereiten = false;
            DomaeneFAKAufbereiten = false;
            DomaeneTAXAufbereiten = false;
            DomaeneSTATISTICAufbereiten = false;
            DomaeneQSTAufbereiten = false;
        }

        // Domaenen fuer die der Transmitter XML erstellt werden soll
        public bool DomaeneAHVALVAufbereiten { get; set; }

        public bool DomaeneAHVALV_EMAAufbereiten { get; set; }

        //ELM 5.1

        public bool DomaeneUVGAufbereiten { get; set; }

        public bool DomaeneUVGZAufbereiten { get; set; }

        public bool DomaeneKTGAufbereiten { get; set; }

        public bool DomaeneBVGAufbereiten { get; set; }

        public bool DomaeneFAKAufbereiten { get; set; }

        public bool DomaeneTAXAufbereiten { get; set; }

        public bool DomaeneSTATISTICAufbereiten { get; set; }

        public bool DomaeneQSTAufbereiten { get; set; }
    }

    /// <summary>
    /// Parameter set for the company part. It mirrors AALStrukCreateBrirelioXML, but holds domain
    /// flags instead of evaluation flags.
    /// </summary>
    public class AALStrukCreateBrirelioXMLGetCompany
    {
        /// <summary>
        /// Compared with AALStrukCreateBrirelioXML it lacks MonitoringID, the test and replacement
        /// flags, UebertragungsDatum and the end-user block, so those values cannot travel through
        /// this object.
        /// </summary>
        public AALStrukCreateBrirelioXMLGetCompany()
        {
            MandantID = 0;
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            PeriodeID = null;
            // The four lists and the BackgroundWorker start null here too, so consumers must check
            // before iterating or reporting progress.
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            BackgroundWorker = null;
            // Created here so domain flags can be set without a null check.
            ViewgenDomaeneAufbereiten = new AALStrukViewgenDomaeneAufbereiten();
            // Same true default as in AALStrukCreateBrirelioXML; copying between the two classes
            // keeps the value only if it is assigned explicitly.
            LohnausweisQSTStandardtextZiffer15Ausgeben = true;
        }

        public int MandantID { get; set; }

        public AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt MeldungsArt { get; set; }

        public int Kalenderjahr { get; set; }

        public int? PeriodeID { get; set; }

        public List<AMAMOLOMitarbeiter> ListMitarbeiter { get; set; }

        public List<AALStrukEmpfaengerInstitution> ListInstitution { get; set; }

        public List<AALStrukTransELMAHV> ListELMAHV { get; set; }

        public List<AALStrukTransELMQST> ListELMQST { get; set; }

        public BackgroundWorker BackgroundWorker { get; set; }

        public AALStrukViewgenDomaeneAufbereiten ViewgenDomaeneAufbereiten { get; set; }

        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
    }

    /// <summary>
    /// Wrapper for the generated company description, following the shared AALTest pattern.
    /// </summary>
    public class AALTestGetCompanyDescription
    {
        public AALTestGetCompanyDescription()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            CompanyDescription = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.CompanyDescriptionType CompanyDescription { get; set; }
    }

    /// <summary>
    /// Persons starts null, not as an empty list, so callers must check for null before Add or
    /// foreach.
    /// </summary>
    public class AALTestGetCompanyStaff
    {
        public AALTestGetCompanyStaff()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            Persons = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public List<Lohn.Version_5_1.PersonType> Persons { get; set; }
    }

    /// <summary>
    /// Same field set as AALStrukCreateBrirelioXMLGetCompany except that it has no MandantID.
    /// </summary>
    public class AALStrukCreateBrirelioXMLGetCompanyStaff
    {
        public AALStrukCreateBrirelioXMLGetCompanyStaff()
        {
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            PeriodeID = null;
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            BackgroundWorker = null;
            ViewgenDomaeneAufbereiten = new AALStrukViewgenDomaeneAufbereiten();
            // True by default, matching the two other parameter classes.
            LohnausweisQSTStandardtextZiffer15Ausgeben = true;
        }

        public AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt MeldungsArt { get; set; }

        public int Kalenderjahr { get; set; }

        public int? PeriodeID { get; set; }

        public List<AMAMOLOMitarbeiter> ListMitarbeiter { get; set; }

        public List<AALStrukEmpfaengerInstitution> ListInstitution { get; set; }

        public List<AALStrukTransELMAHV> ListELMAHV { get; set; }

        public List<AALStrukTransELMQST> ListELMQST { get; set; }

        public BackgroundWorker BackgroundWorker { get; set; }

        public AALStrukViewgenDomaeneAufbereiten ViewgenDomaeneAufbereiten { get; set; }

        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
    }

    /// <summary>
    /// XML starts null, not empty, so a null check tells "not yet produced" apart from an empty
    /// document.
    /// </summary>
    public class AALStrukAufrufViewgenLohnausweis
    {
        public AALStrukAufrufViewgenLohnausweis()
        {
            XML = null;
            // The parameter block is created here so CantonOnly and AlignmentOfAddress can be set
            // directly.
            ParameterViewgenLohnausweis = new AALStrukParameterViewgenLohnausweis();
        }

        public string XML { get; set; }

        public AALStrukParameterViewgenLohnausweis ParameterViewgenLohnausweis { get; set; }
    }

    public class AALStrukParameterViewgenLohnausweis
    {
        public AALStrukParameterViewgenLohnausweis()
        {
            // An empty CantonOnly is the default.
            CantonOnly = string.Empty;
            // Addresses default to right alignment unless a caller sets another Alignment value.
            AlignmentOfAddress = Brirelio.Elm.Viewgen.Shared.Alignment.Right;
        }

        public string CantonOnly { get; set; }

        public Brirelio.Elm.Viewgen.Shared.Alignment AlignmentOfAddress { get; set; }
    }

    /// <summary>
    /// Links a generated KTG salary record to an EinAustrittID; 0 is the constructor default and
    /// stays until a caller assigns an ID.
    /// </summary>
    public class AALStrukViewgenKTGSalary
    {
        public AALStrukViewgenKTGSalary()
        {
            KTGSalary = null;
            EinAustrittID = 0;
        }

        public Lohn.Version_5_1.KTGAMCSalaryType KTGSalary { get; set; }

        public int EinAustrittID { get; set; }
    }

    /// <summary>
    /// Same pairing as AALStrukViewgenKTGSalary, holding a FAK salary record instead.
    /// </summary>
    public class AALStrukViewgenFAKSalary
    {
        public AALStrukViewgenFAKSalary()
        {
            FAKSalary = null;
            EinAustrittID = 0;
        }

        public Lohn.Version_5_1.FAKCAFSalaryType FAKSalary { get; set; }

        public int EinAustrittID { get; set; }
    }

    /// <summary>
    /// Institutions holds one CustomerIdentificationType, not a list, and starts null.
    /// </summary>
    public class AALTestGetCompanyInstitutions
    {
        public AALTestGetCompanyInstitutions()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            Institutions = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.CustomerIdentificationType Institutions { get; set; }
    }

    /// <summary>
    /// Wrapper for the generated salary totals, null until assigned.
    /// </summary>
    public class AALTestGetCompanySalaryTotals
    {
        public AALTestGetCompanySalaryTotals()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            SalaryTotals = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.SalaryTotalsType SalaryTotals { get; set; }
    }

    /// <summary>
    /// Wrapper for the generated salary counters, null until assigned.
    /// </summary>
    public class AALTestGetCompanySalaryCounters
    {
        public AALTestGetCompanySalaryCounters()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            SalaryCounters = null;
        }

        public AALStrukVerarbeitung Verarbeitung { get; set; }

        public Lohn.Version_5_1.SalaryCountersType SalaryCounters { get; set; }
    }
}
