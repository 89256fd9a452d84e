/*
 * Reads seed rows from seven XML files, one per kind of record, and bulk-inserts them into the
 * database reached through the given AOMandantLohnContextCore. Each public method follows the same
 * path: it checks the context and the file, loads the file into an XmlDocument, and walks every
 * /root/row element. For each row it builds one model object, copies the child elements into its
 * properties and stamps history fields from ADBHistorie.SetHistorieForInsert. It then hands the
 * whole list to the matching AMADB…InsertList call. The methods share only the path fields and the
 * global log, and nothing in them requires one to run before another. Parsing finishes before any
 * insert starts, so a row that fails to parse stops the method before anything is written.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Reads code/value pairs and stores both as plain strings with no conversion. For example,
        /// a row holding AMAPACode "X" and AMAPAWert "5" becomes one parameter with AMAPAWert "5"
        /// as text. The six methods below repeat this structure and differ only in the target type,
        /// the fields read and how those fields are converted.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Parameter(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A null context and a failed file check take the same branch, so a null context also
            // logs the "no XML file found" warning. In that case nothing is read and nothing is
            // written.
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileParameterPfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities that the
                // file may reference, so loading depends only on the file's own content.
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Parameter einlesen");
                // The reader defaults to UTF-8 and has byte-order-mark detection switched on, so a
                // file that starts with a BOM for another Unicode encoding is decoded in that
                // encoding instead. The 4096 is only the buffer size.
                StreamReader lStreamReader = new StreamReader(GLXmlFileParameterPfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOParameter> lParameterList = new List<AMAMOParameter>();
                // The XPath is absolute, so the document element must be named root and rows must
                // be its direct children. Rows anywhere else are ignored. A file with no such rows
                // yields an empty list and reaches the warning branch below.
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOParameter lParameterActual = new AMAMOParameter();
                    // SelectSingleNode returns null when a row lacks the element, and reading
                    // InnerText from null then throws a NullReferenceException. Every row must
                    // therefore contain every field element. Because the throw happens inside the
                    // loop, no row of the file gets inserted.
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAPACode");
                    lParameterActual.AMAPACode = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAPAWert");
                    lParameterActual.AMAPAWert = lFieldNode.InnerText;
                    // A fresh history object is taken for each row, so every record gets its own
                    // values rather than sharing one instance. The four history fields are copied
                    // one by one onto the model object.
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lParameterActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lParameterActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lParameterActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lParameterActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lParameterList.Add(lParameterActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Parameter einlesen");
                // Only a non-empty list reaches the database, so a file with a root element but no
                // rows produces a warning and no insert call.
                if(lParameterList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Parameter auf Datenbank speichern");
                    // Unlike the six calls further down, this InsertList call passes no third
                    // argument.
                    AMADBParameter.InsertList(pContextMandantLohn, lParameterList);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Parameter auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Parameter vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Parameter gefunden");
            }
        }

        /// <summary>
        /// Reads language rows. Code and label are kept as strings, and the main-language flag is
        /// converted from text to a Boolean.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Sprache(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileSprachePfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Sprache einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileSprachePfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOSprache> lSpracheList = new List<AMAMOLOSprache>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOSprache lSpracheActual = new AMAMOLOSprache();
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMASPCode");
                    lSpracheActual.AMASPCode = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMASPBezeichnung");
                    lSpracheActual.AMASPBezeichnung = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMASPHauptSprache");
                    // The conversion runs separately for each row. How text other than the
                    // expected forms is treated is decided by AOUTools.ConvertStringToBoolean, not
                    // here.
                    lSpracheActual.AMASPHauptSprache = AOUTools.ConvertStringToBoolean(lFieldNode.InnerText);
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lSpracheActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lSpracheActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lSpracheActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lSpracheActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lSpracheList.Add(lSpracheActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Sprache einlesen");
                if(lSpracheList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Sprache auf Datenbank speichern");
                    AMADBLOSprache.InsertList(pContextMandantLohn, lSpracheList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Sprache auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Sprache vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Sprache gefunden");
            }
        }

        /// <summary>
        /// Reads department rows whose ID is parsed as an integer and whose label is kept as text.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Abteilung(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileAbteilungPfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Abteilung einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileAbteilungPfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOAbteilung> lAbteilungList = new List<AMAMOLOAbteilung>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOAbteilung lAbteilungActual = new AMAMOLOAbteilung();
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAABAbteilungID");
                    // Convert.ToInt32 parses with the current culture and accepts surrounding
                    // whitespace, so "12" and " 12 " both give 12. Empty text or "1.5" throws a
                    // FormatException, and a value beyond the Int32 range throws an
                    // OverflowException. Either exception ends the method before the insert.
                    lAbteilungActual.AMAABAbteilungID = Convert.ToInt32(lFieldNode.InnerText);
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAABBezeichnung");
                    lAbteilungActual.AMAABBezeichnung = lFieldNode.InnerText;
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lAbteilungActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lAbteilungActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lAbteilungActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lAbteilungActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lAbteilungList.Add(lAbteilungActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Abteilung einlesen");
                if(lAbteilungList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Abteilung auf Datenbank speichern");
                    AMADBLOAbteilung.InsertList(pContextMandantLohn, lAbteilungList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Abteilung auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Abteilung vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Abteilung gefunden");
            }
        }

        /// <summary>
        /// Reads group rows with the same shape as the department rows: an integer ID and a text
        /// label.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Gruppe(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileGruppePfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Gruppe einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileGruppePfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOGruppe> lGruppeList = new List<AMAMOLOGruppe>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOGruppe lGruppeActual = new AMAMOLOGruppe();
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAGRGruppeID");
                    // The same Int32 parsing rules as the department ID apply here, so empty or
                    // non-integer text throws and aborts the whole file.
                    lGruppeActual.AMAGRGruppeID = Convert.ToInt32(lFieldNode.InnerText);
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAGRBezeichnung");
                    lGruppeActual.AMAGRBezeichnung = lFieldNode.InnerText;
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lGruppeActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lGruppeActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lGruppeActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lGruppeActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lGruppeList.Add(lGruppeActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Gruppe einlesen");
                if(lGruppeList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Gruppe auf Datenbank speichern");
                    AMADBLOGruppe.InsertList(pContextMandantLohn, lGruppeList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Gruppe auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Gruppe vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Gruppe gefunden");
            }
        }

        /// <summary>
        /// Reads currency conversion rows made of an ISO code string and a nullable decimal rate. A
        /// rate can be marked absent with xsi:nil and is then stored as null.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_UmrechnungsKurs(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileUmrechnungsKursPfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Währungs-Umrechungskurse einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileUmrechnungsKursPfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOUmrechnungsKurs> lUmrechnungsKursList = new List<AMAMOLOUmrechnungsKurs>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOUmrechnungsKurs lUmrechnungsKursActual = new AMAMOLOUmrechnungsKurs();
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAUKISOCode");
                    lUmrechnungsKursActual.AMAUKISOCode = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAUKKurs");
                    // Any attribute on the rate element sends it into this branch, where the
                    // attribute is looked up by its qualified name "xsi:nil". If the element
                    // carries some other attribute but not one named exactly xsi:nil, the indexer
                    // returns null and reading Value throws.
                    if(lFieldNode.Attributes.Count > 0)
                    {
                        // The comparison is exact and case-sensitive. xsi:nil="true" gives null,
                        // while xsi:nil="1" or "True" falls through to parsing the element text,
                        // which for an empty element throws a FormatException.
                        if(lFieldNode.Attributes[@"xsi:nil"].Value == "true")
                        {
                            lUmrechnungsKursActual.AMAUKKurs = null;
                        }
                        else
                        {
                            // When xsi:nil is present but not "true", for example xsi:nil="false"
                            // around "0.9250", the text is parsed with the invariant culture
                            // exactly as in the attribute-free case and gives 0.9250.
                            lUmrechnungsKursActual.AMAUKKurs = Convert.ToDecimal(lFieldNode.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Convert.ToDecimal uses the invariant culture here, so the rate is read
                        // with a point as decimal separator. A rate written as "1.0850" therefore
                        // parses the same on every machine. An empty element throws a
                        // FormatException rather than yielding null.
                        lUmrechnungsKursActual.AMAUKKurs = Convert.ToDecimal(lFieldNode.InnerText, CultureInfo.InvariantCulture);
                    }
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lUmrechnungsKursActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lUmrechnungsKursActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lUmrechnungsKursActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lUmrechnungsKursActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lUmrechnungsKursList.Add(lUmrechnungsKursActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Währungs-Umrechungskurse einlesen");
                if(lUmrechnungsKursList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Währungs-Umrechungskurse auf Datenbank speichern");
                    AMADBLOUmrechnungsKurs.InsertList(pContextMandantLohn, lUmrechnungsKursList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Währungs-Umrechungskurse auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Währungs-Umrechungskurse vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Währungs-Umrechungskurse gefunden");
            }
        }

        /// <summary>
        /// Reads calendar-year rows made of an integer year, a text label and an integer status.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Kalenderjahr(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileKalenderjahrPfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Kalenderjahr einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileKalenderjahrPfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOKalenderjahr> lKalenderjahrList = new List<AMAMOLOKalenderjahr>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOKalenderjahr lKalenderjahrActual = new AMAMOLOKalenderjahr();
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAKJJahr");
                    // The year is parsed with Convert.ToInt32, so "2030" gives 2030. There is no
                    // range check, and any Int32 value is accepted.
                    lKalenderjahrActual.AMAKJJahr = Convert.ToInt32(lFieldNode.InnerText);
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAKJBezeichnung");
                    lKalenderjahrActual.AMAKJBezeichnung = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAKJStatus");
                    // The status is stored as whatever integer the file holds. No set of allowed
                    // values is checked here.
                    lKalenderjahrActual.AMAKJStatus = Convert.ToInt32(lFieldNode.InnerText);
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lKalenderjahrActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lKalenderjahrActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lKalenderjahrActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lKalenderjahrActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lKalenderjahrList.Add(lKalenderjahrActual);
                }
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Kalenderjahr einlesen");
                if(lKalenderjahrList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Kalenderjahr auf Datenbank speichern");
                    AMADBLOKalenderjahr.InsertList(pContextMandantLohn, lKalenderjahrList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Kalenderjahr auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Kalenderjahr vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Kalenderjahr gefunden");
            }
        }

        /// <summary>
        /// Reads billing-period rows made of a year, a period ID, four language labels, a status
        /// and an optional start and end date. This is the only method that reads date fields.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Abrechnungsperiode(AOMandantLohnContextCore pContextMandantLohn)
        {
            if((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileAbrechnungsPeriodePfadAndName))
            {
                XmlDocument lxmlDokument = new XmlDocument();
                lxmlDokument.XmlResolver = null;
                AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-XML Abrechnungsperiode einlesen");
                StreamReader lStreamReader = new StreamReader(GLXmlFileAbrechnungsPeriodePfadAndName, Encoding.UTF8, true, 4096);
                lxmlDokument.Load(lStreamReader);
                List<AMAMOLOAbrechnungsPeriode> lAbrechnungsPeriodeList = new List<AMAMOLOAbrechnungsPeriode>();
                XmlNodeList lrowNode = lxmlDokument.DocumentElement.SelectNodes("/root/row");
                foreach(XmlNode lrowNodeActual in lrowNode)
                {
                    AMAMOLOAbrechnungsPeriode lAbrechnungsPeriodeActual = new AMAMOLOAbrechnungsPeriode();
                    // Period rows carry their year in an element named AMAKJJahr, the same element
                    // name that the calendar-year rows use for their year.
                    XmlNode lFieldNode = lrowNodeActual.SelectSingleNode("AMAKJJahr");
                    lAbrechnungsPeriodeActual.AMAKJJahr = Convert.ToInt32(lFieldNode.InnerText);
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPPeriodeID");
                    lAbrechnungsPeriodeActual.AMAAPPeriodeID = Convert.ToInt32(lFieldNode.InnerText);
                    // The four labels are copied as text, and an empty element gives an empty
                    // string rather than null. A missing element throws, as with every other
                    // field.
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPBezeichnungDE");
                    lAbrechnungsPeriodeActual.AMAAPBezeichnungDE = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPBezeichnungFR");
                    lAbrechnungsPeriodeActual.AMAAPBezeichnungFR = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPBezeichnungIT");
                    lAbrechnungsPeriodeActual.AMAAPBezeichnungIT = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPBezeichnungEN");
                    lAbrechnungsPeriodeActual.AMAAPBezeichnungEN = lFieldNode.InnerText;
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPStatus");
                    lAbrechnungsPeriodeActual.AMAAPStatus = Convert.ToInt32(lFieldNode.InnerText);
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPDatumVon");
                    // The start date uses the same xsi:nil rules as the rate above, and any
                    // attribute other than xsi:nil throws. Unlike the rate, the text is parsed
                    // with AALGlobal.GLDefaultCuture instead of the invariant culture, so the date
                    // must be written in the format that culture accepts.
                    if(lFieldNode.Attributes.Count > 0)
                    {
                        if(lFieldNode.Attributes[@"xsi:nil"].Value == "true")
                        {
                            lAbrechnungsPeriodeActual.AMAAPDatumVon = null;
                        }
                        else
                        {
                            // This branch handles xsi:nil with a value other than "true". It
                            // parses the same way as the attribute-free branch below.
                            lAbrechnungsPeriodeActual.AMAAPDatumVon = Convert.ToDateTime(lFieldNode.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        lAbrechnungsPeriodeActual.AMAAPDatumVon = Convert.ToDateTime(lFieldNode.InnerText, AALGlobal.GLDefaultCuture);
                    }
                    // The end date is handled independently of the start date. One may be null
                    // while the other is set, and nothing here checks that the start date falls on
                    // or before the end date.
                    lFieldNode = lrowNodeActual.SelectSingleNode("AMAAPDatumBis");
                    if(lFieldNode.Attributes.Count > 0)
                    {
                        if(lFieldNode.Attributes[@"xsi:nil"].Value == "true")
                        {
                            lAbrechnungsPeriodeActual.AMAAPDatumBis = null;
                        }
                        else
                        {
                            lAbrechnungsPeriodeActual.AMAAPDatumBis = Convert.ToDateTime(lFieldNode.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        lAbrechnungsPeriodeActual.AMAAPDatumBis = Convert.ToDateTime(lFieldNode.InnerText, AALGlobal.GLDefaultCuture);
                    }
                    // History is stamped only after both dates have been parsed. A date that
                    // cannot be parsed therefore throws before this row, or any row after it, is
                    // added to the list.
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    lAbrechnungsPeriodeActual.AHIErsteller = lADBHistorie.AHIErsteller;
                    lAbrechnungsPeriodeActual.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    lAbrechnungsPeriodeActual.AHIAenderer = lADBHistorie.AHIAenderer;
                    lAbrechnungsPeriodeActual.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lAbrechnungsPeriodeList.Add(lAbrechnungsPeriodeActual);
                }
                // By this point every row has been fully converted. Either the whole list goes to
                // InsertList below, or an exception earlier in the loop has already ended the
                // method with nothing written.
                AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-XML Abrechnungsperiode einlesen");
                if(lAbrechnungsPeriodeList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, @"Start BRIRELIO-Testdaten-Abrechnungsperiode auf Datenbank speichern");
                    AMADBLOAbrechnungsPeriode.InsertList(pContextMandantLohn, lAbrechnungsPeriodeList, true);
                    AALGlobalLog.Write(TraceLevel.Info, @"Ende BRIRELIO-Testdaten-Abrechnungsperiode auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, @"Keine Einträge im BRIRELIO-Testdaten-XML-Abrechnungsperiode vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit dem BRIRELIO-Testdaten-Abrechnungsperiode gefunden");
            }
        }
    }
}
