using System;
using System.Collections.Generic;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;

namespace GalneLor.Lohn.ELM.V4
{
    #region AALStrukCreateBrirelioXML
    /// <summary>
    /// XML erstellen
    /// </summary>
    public class AALStrukCreateBrirelioXML
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukCreateBrirelioXML()
        {
            // MandantID 0 and Kalenderjahr 0 mean "not set". Code reading these should treat 0 as
            // no client and no year, not as a real value.
            MandantID = 0;
            // NichtDefiniert is 0, the enum's default value. An object whose type was never chosen
            // can be told apart from the real kinds, which are 100, 200 and 300.
            MeldungsArt = AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            // A null PeriodeID means no period was chosen. The caller sets it when a period
            // applies, typically for a monthly report.
            PeriodeID = null;
            // Empty rather than null, so string operations on the monitoring reference don't need
            // a null check before it is assigned.
            MonitoringID = string.Empty;
            TestMeldung = false;
            ErsatzMeldung = false;
            // The original Declare-ID stays empty unless ErsatzMeldung is set. Give it a value
            // together with the flag, or the replacement report refers to nothing.
            ErsatzUrsprungDeclareID = string.Empty;
            // A null transmission date means none has been recorded yet. The property is nullable,
            // so readers must handle a missing value.
            UebertragungsDatum = null;
            // The end-user notification is optional. When it is null, no contact details are
            // supplied, and readers must check for null before using Name, EmailAdresse or
            // TelefonNummer.
            EndbenutzerBenachrichtigung = null;
            // All the input lists start as null, not empty. The caller has to fill them, and
            // readers must tell "not supplied" apart from "supplied but empty".
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            // The BackgroundWorker is optional. Code that reports progress or checks for
            // cancellation must allow for it being null when work runs on the calling thread.
            BackgroundWorker = null;
            // This is created eagerly so the evaluation options are never null, unlike the
            // nullable properties above.
            ViewgenAuswertungen = new AALStrukViewgenAuswertung();
            // The Ziffer 15 standard text is on by default. Callers must switch it off explicitly,
            // and the default is the same in AALStrukCreateBrirelioXMLGetCompany.
            LohnausweisQSTStandardtextZiffer15Ausgeben = true;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Mandant-ID
        /// </summary>
        public int MandantID { get; set; }
        /// <summary>
        /// Meldungsart
        /// </summary>
        public AALEnumXMLMeldungsArt MeldungsArt { get; set; }
        /// <summary>
        /// Kalenderjahr
        /// </summary>
        public int Kalenderjahr { get; set; }
        /// <summary>
        /// Periode-ID
        /// </summary>
        public int? PeriodeID { get; set; }
        /// <summary>
        /// Monitoring-ID, Referenz-ID (XML-Message)
        /// </summary>
        public string MonitoringID { get; set; }
        /// <summary>
        /// Testmeldung
        /// </summary>
        public bool TestMeldung { get; set; }
        /// <summary>
        /// Ersatzmeldung
        /// </summary>
        public bool ErsatzMeldung { get; set; }
        /// <summary>
        /// Ursprüngliche Declare-ID
        /// </summary>
        public string ErsatzUrsprungDeclareID { get; set; }
        /// <summary>
        /// Übertragungsdatum
        /// </summary>
        public DateTime? UebertragungsDatum { get; set; }
        /// <summary>
        /// Endbenutzerbenachrichtigung
        /// </summary>
        public AALStrukCreateBrirelioXMLEndbenutzer? EndbenutzerBenachrichtigung { get; set; }
        /// <summary>
        /// Mitarbeiterliste
        /// </summary>
        public List<AMAMOLOMitarbeiter>? ListMitarbeiter { get; set; }
        /// <summary>
        /// Institutionenliste
        /// </summary>
        public List<AALStrukEmpfaengerInstitution>? ListInstitution { get; set; }
        /// <summary>
        /// ELM allgemein AHV
        /// </summary>
        public List<AALStrukTransELMAHV>? ListELMAHV { get; set; }
        /// <summary>
        /// ELM allgemein QST
        /// </summary>
        public List<AALStrukTransELMQST>? ListELMQST { get; set; }
        /// <summary>
        /// Background-Processing
        /// </summary>
        public System.ComponentModel.BackgroundWorker? BackgroundWorker { get; set; }
        /// <summary>
        /// Viewgen-Auswertungen
        /// </summary>
        public AALStrukViewgenAuswertung ViewgenAuswertungen { get; set; }
        /// <summary>
        /// Lohnausweis QST - Standardtext in Ziffer 15 ausgeben
        /// </summary>
        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
        #endregion

        #region Enums
        /// <summary>
        /// AAL XML-Meldungsart
        /// </summary>
        public enum AALEnumXMLMeldungsArt
        {
            /// <summary>
            /// Nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Auswertung
            /// </summary>
            Auswertung = 100,
            /// <summary>
            /// Jahresmeldung
            /// </summary>
            Jahresmeldung = 200,
            /// <summary>
            /// Monatsmeldung
            /// </summary>
            Monatsmeldung = 300
        }
        #endregion
    }
    #endregion
    #region AALStrukAufrufViewgenLohnausweis
    /// <summary>
    /// Aufruf Viewgen zur Erstellung Lohnausweis als PDF
    /// </summary>
    public class AALStrukAufrufViewgenLohnausweis
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukAufrufViewgenLohnausweis()
        {
            // No XML content until the caller assigns it. The property is nullable, so the viewer
            // call has to check it first.
            XML = null;
            // The parameters are created eagerly, so callers can set layout options without
            // constructing the parameter object themselves.
            ParameterViewgenLohnausweis = new AALStrukParameterViewgenLohnausweis();
        }
        #endregion
        #region Eigenschaften
        /// <summary>
        /// XML-Datei, welche im Viewgen geladen werden muss
        /// </summary>
        public string? XML { get; set; }
        /// <summary>
        /// Parameter Viewgen
        /// </summary>
        public AALStrukParameterViewgenLohnausweis ParameterViewgenLohnausweis { get; set; }

        #endregion
    }
    #endregion
    #region AALStrukParameterViewgenLohnausweis
    /// <summary>
    /// Parameter Viewgen
    /// </summary>
    public class AALStrukParameterViewgenLohnausweis
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukParameterViewgenLohnausweis()
        {
            // An empty string means all cantons. Setting an ISO canton code limits the output to
            // that canton.
            CantonOnly = string.Empty;
            // Addresses are right-aligned unless the caller chooses another Alignment value.
            AlignmentOfAddress = Brirelio.Elm.Viewgen.Shared.Alignment.Right;
        }
        /// <summary>
        /// Layout-Ausrichtung für Adresse
        /// </summary>
        public Brirelio.Elm.Viewgen.Shared.Alignment AlignmentOfAddress { get; set; }
        /// <summary>
        /// Auf einen bestimmten Kanton begrenzen? ISO-Kürzel. Alle Kantone = Leer
        /// </summary>
        public string CantonOnly { get; set; }
    }
    #endregion
    #region AALStrukCreateBrirelioXMLGetCompany
    /// <summary>
    /// XML erstellen, GetSalaryDeclarationRequest, GetCompany, GetGeneralSalaryDeclarationDescription, GetCompanyDescription, GetCompanySalaryTotal, GetCompanySalaryCounters
    /// </summary>
    public class AALStrukCreateBrirelioXMLGetCompany
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukCreateBrirelioXMLGetCompany()
        {
            // Same "not set" defaults as AALStrukCreateBrirelioXML. Values are expected to be
            // copied in from there before use.
            MandantID = 0;
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            PeriodeID = null;
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            BackgroundWorker = null;
            // Created eagerly so the domain preparation settings are never null.
            ViewgenDomaeneAufbereiten = new AALStrukViewgenDomaeneAufbereiten();
            // This default of true matches AALStrukCreateBrirelioXML, so passing values across
            // unchanged keeps the same Ziffer 15 behaviour.
            LohnausweisQSTStandardtextZiffer15Ausgeben = true;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Mandant-ID
        /// </summary>
        public int MandantID { get; set; }
        /// <summary>
        /// Meldungsart
        /// </summary>
        public AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt MeldungsArt { get; set; }
        /// <summary>
        /// Kalenderjahr
        /// </summary>
        public int Kalenderjahr { get; set; }
        /// <summary>
        /// Periode-ID
        /// </summary>
        public int? PeriodeID { get; set; }
        /// <summary>
        /// Mitarbeiterliste
        /// </summary>
        public List<AMAMOLOMitarbeiter>? ListMitarbeiter { get; set; }
        /// <summary>
        /// Institutionenliste
        /// </summary>
        public List<AALStrukEmpfaengerInstitution>? ListInstitution { get; set; }
        /// <summary>
        /// ELM allgemein AHV
        /// </summary>
        public List<AALStrukTransELMAHV>? ListELMAHV { get; set; }
        /// <summary>
        /// ELM allgemein QST
        /// </summary>
        public List<AALStrukTransELMQST>? ListELMQST { get; set; }
        /// <summary>
        /// Background-Processing
        /// </summary>
        public System.ComponentModel.BackgroundWorker? BackgroundWorker { get; set; }
        /// <summary>
        /// Viewgen-Domäne-Aufbereiten
        /// </summary>
        public AALStrukViewgenDomaeneAufbereiten ViewgenDomaeneAufbereiten { get; set; }
        /// <summary>
        /// Lohnausweis QST - Standardtext in Ziffer 15 ausgeben
        /// </summary>
        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
        #endregion
    }
    #endregion
    #region AALStrukCreateBrirelioXMLGetCompanyStaff
    /// <summary>
    /// XML erstellen, GetCompanyStaff
    /// </summary>
    public class AALStrukCreateBrirelioXMLGetCompanyStaff
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukCreateBrirelioXMLGetCompanyStaff()
        {
            // This holder has no MandantID. Client selection is not part of the staff request
            // built from it.
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.NichtDefiniert;
            Kalenderjahr = 0;
            PeriodeID = null;
            // The lists start as null, as in the other holders, and a reader must check them
            // before iterating.
            ListMitarbeiter = null;
            ListInstitution = null;
            ListELMAHV = null;
            ListELMQST = null;
            BackgroundWorker = null;
            // Unlike the other request holders, this constructor leaves
            // LohnausweisQSTStandardtextZiffer15Ausgeben unset, so it starts as false. A caller
            // that copies settings over must assign it explicitly to match the other holders.
            ViewgenDomaeneAufbereiten = new AALStrukViewgenDomaeneAufbereiten();
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Meldungsart
        /// </summary>
        public AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt MeldungsArt { get; set; }
        /// <summary>
        /// Kalenderjahr
        /// </summary>
        public int Kalenderjahr { get; set; }
        /// <summary>
        /// Periode-ID
        /// </summary>
        public int? PeriodeID { get; set; }
        /// <summary>
        /// Mitarbeiterliste
        /// </summary>
        public List<AMAMOLOMitarbeiter>? ListMitarbeiter { get; set; }
        /// <summary>
        /// Institutionenliste
        /// </summary>
        public List<AALStrukEmpfaengerInstitution>? ListInstitution { get; set; }
        /// <summary>
        /// ELM allgemein AHV
        /// </summary>
        public List<AALStrukTransELMAHV>? ListELMAHV { get; set; }
        /// <summary>
        /// ELM allgemein QST
        /// </summary>
        public List<AALStrukTransELMQST>? ListELMQST { get; set; }
        /// <summary>
        /// Background-Processing
        /// </summary>
        public System.ComponentModel.BackgroundWorker? BackgroundWorker { get; set; }
        /// <summary>
        /// Viewgen-Domäne-Aufbereiten
        /// </summary>
        public AALStrukViewgenDomaeneAufbereiten ViewgenDomaeneAufbereiten { get; set; }
        /// <summary>
        /// Lohnausweis QST - Standardtext in Ziffer 15 ausgeben
        /// </summary>
        public bool LohnausweisQSTStandardtextZiffer15Ausgeben { get; set; }
        #endregion
    }
    #endregion
    #region AALStrukCreateBrirelioXMLEndbenutzer
    /// <summary>
    /// Endbenutzer Benachrichtigung als EMail
    /// </summary>
    public class AALStrukCreateBrirelioXMLEndbenutzer
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALStrukCreateBrirelioXMLEndbenutzer()
        {
            // All contact fields start empty, not null, so string handling works without null
            // checks. An empty value means no detail was given.
            Name = string.Empty;
            EmailAdresse = string.Empty;
            TelefonNummer = string.Empty;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Nachname, Vorname
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// EMail-Adresse
        /// </summary>
        public string EmailAdresse { get; set; }
        /// <summary>
        /// Telefon-Nummer
        /// </summary>
        public string TelefonNummer { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetSalaryDeclarationRequest
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetSalaryDeclarationRequest
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetSalaryDeclarationRequest()
        {
            // Every test result carries a processing status that is never null. The produced
            // object beside it starts as null until a test run fills it.
            Verarbeitung = new AALStrukVerarbeitung();
            // A null result with a status present means no request object was produced. Check the
            // status before using the result.
            SalaryDeclarationRequest = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// SalaryDeclarationRequest
        /// </summary>
        public SalaryDeclarationRequestType? SalaryDeclarationRequest { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompany
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompany
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompany()
        {
            // The status is created up front. Company stays null until it has been built.
            Verarbeitung = new AALStrukVerarbeitung();
            Company = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// Company
        /// </summary>
        public CompanyType? Company { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetGeneralSalaryDeclarationDescription
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetGeneralSalaryDeclarationDescription
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetGeneralSalaryDeclarationDescription()
        {
            // The status is created up front. The description stays null until it has been built.
            Verarbeitung = new AALStrukVerarbeitung();
            GeneralSalaryDeclarationDescription = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// GeneralSalaryDeclarationDescription
        /// </summary>
        public GeneralSalaryDeclarationDescriptionType? GeneralSalaryDeclarationDescription { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompanyDescription
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompanyDescription
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompanyDescription()
        {
            // The status is created up front. CompanyDescription stays null until it has been
            // built.
            Verarbeitung = new AALStrukVerarbeitung();
            CompanyDescription = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// CompanyDescription
        /// </summary>
        public CompanyDescriptionType? CompanyDescription { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompanyStaff
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompanyStaff
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompanyStaff()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            // Persons is null, not an empty array, until filled. A null array means not built,
            // while an empty array means built with no persons.
            Persons = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// Persons
        /// </summary>
        public PersonType[]? Persons { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompanyInstitutions
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompanyInstitutions
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompanyInstitutions()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            // Institutions stays null until built. Check the status before reading it.
            Institutions = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// Institutionen
        /// </summary>
        public CustomerIdentificationType? Institutions { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompanySalaryTotals
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompanySalaryTotals
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompanySalaryTotals()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            // SalaryTotals stays null until the totals have been built.
            SalaryTotals = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// Summen
        /// </summary>
        public SalaryTotalsType? SalaryTotals { get; set; }
        #endregion
    }
    #endregion
    #region AALTestGetCompanySalaryCounters
    /// <summary>
    /// Test
    /// </summary>
    public class AALTestGetCompanySalaryCounters
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AALTestGetCompanySalaryCounters()
        {
            Verarbeitung = new AALStrukVerarbeitung();
            // SalaryCounters stays null until the counters have been built.
            SalaryCounters = null;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Verarbeitung
        /// </summary>
        public AALStrukVerarbeitung Verarbeitung { get; set; }
        /// <summary>
        /// Zähler
        /// </summary>
        public SalaryCountersType? SalaryCounters { get; set; }
        #endregion
    }
    #endregion
}
