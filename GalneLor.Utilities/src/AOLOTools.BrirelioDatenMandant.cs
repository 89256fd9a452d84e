/*
 * Reads rows from three XML files into lists of AMAMOLOMandantLohn, AMAMOLOMandantArbeitsstaette
 * and AMAMOLOMandantQST objects and hands each list to the matching InsertList call on the given
 * context. The three methods follow one pattern: check the context and the static file path field,
 * load the whole file into an XmlDocument, map each /root/row element field by field, stamp insert
 * history on every object, then insert only if at least one row was read. None of the methods
 * calls another and they share no state beyond the static path fields and the logger, so the
 * caller decides the order in which the tables are filled. Results are reported through
 * AALGlobalLog rather than a return value, and a missing file or null context produces a warning
 * and no insert.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Fills the payroll client table from its XML file. Key values are taken from the
        /// AMAMLMandantLohnID element rather than generated here, so the file controls them. Each
        /// row must contain every element read below, because SelectSingleNode returns null for an
        /// absent element and the following InnerText access then throws, which ends the whole
        /// import before any insert.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MandantLohn(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A null context and a missing file lead to the same "no file" warning at the end.
            // Neither case throws, and the method then returns without touching the database.
            if (pContextMandantLohn != null && AALGlobal.FileExist(GLXmlFileMandantLohnPfadAndName))
            {
                XmlDocument wXmlDocument = new XmlDocument();
                // The start and end log entries bracket only the XML parsing, and the database
                // write has its own pair below, so the log shows whether a failure came from
                // parsing or from the insert.
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Lohn-Mandant einlesen");
                // detectEncodingFromByteOrderMarks is true, so a UTF-16 or UTF-32 byte order mark
                // in the file overrides the UTF-8 default.
                StreamReader wXMLSt = new StreamReader(GLXmlFileMandantLohnPfadAndName, System.Text.Encoding.UTF8, true);
                // Load reads the whole file into memory, and malformed XML throws an XmlException
                // here, before any row is mapped.
                wXmlDocument.Load(wXMLSt);
                List<AMAMOLOMandantLohn> wListLohnMandanten = new List<AMAMOLOMandantLohn>();
                // The absolute XPath matches only row elements directly under a document element
                // named root. A file with any other root element yields no nodes, an empty list
                // and the "no entries" warning further down.
                foreach (XmlNode wXmlNode in wXmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMandantLohn wMandantLohnBrirelio = new AMAMOLOMandantLohn();
                    
                    // Element names equal the model property names, and a bare name in
                    // SelectSingleNode looks only at direct children of the current row, so nested
                    // elements of the same name are ignored.
                    XmlNode wAMAMLMandantLohnID = wXmlNode.SelectSingleNode("AMAMLMandantLohnID");
                    // Convert.ToInt32 on a string parses with the current culture and throws
                    // FormatException on empty text. For example "7" gives 7, while an empty
                    // element stops the import.
                    wMandantLohnBrirelio.AMAMLMandantLohnID = Convert.ToInt32(wAMAMLMandantLohnID.InnerText);
                    XmlNode wAMAMLQSTAktiv = wXmlNode.SelectSingleNode("AMAMLQSTAktiv");
                    // Boolean columns go through AOUTools.ConvertStringToBoolean instead of
                    // Convert.ToBoolean, so the accepted spellings are whatever that helper
                    // defines.
                    wMandantLohnBrirelio.AMAMLQSTAktiv = AOUTools.ConvertStringToBoolean(wAMAMLQSTAktiv.InnerText);
                    XmlNode wAMAMLRundung = wXmlNode.SelectSingleNode("AMAMLRundung");
                    wMandantLohnBrirelio.AMAMLRundung = Convert.ToInt32(wAMAMLRundung.InnerText);
                    XmlNode wAMAMLFibuVerknuepfung = wXmlNode.SelectSingleNode("AMAMLFibuVerknuepfung");
                    wMandantLohnBrirelio.AMAMLFibuVerknuepfung = Convert.ToInt32(wAMAMLFibuVerknuepfung.InnerText);
                    XmlNode wAMAMLFibuKonto = wXmlNode.SelectSingleNode("AMAMLFibuKonto");
                    // Nullable columns use a three-way check: an element with attributes counts as
                    // nil only if it carries xsi:nil="true", and otherwise its text is used. For
                    // example <AMAMLFibuKonto xsi:nil="true"/> yields null, while
                    // <AMAMLFibuKonto>1020</AMAMLFibuKonto> yields "1020".
                    if (wAMAMLFibuKonto.Attributes.Count > 0)
                    {
                        // The indexer matches the qualified name literally, so the attribute must
                        // use the prefix xsi. Any attribute present is expected to be xsi:nil,
                        // because with a different lone attribute the indexer returns null and
                        // .Value throws.
                        if (wAMAMLFibuKonto.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantLohnBrirelio.AMAMLFibuKonto = null;
                        }
                        else
                        {
                            wMandantLohnBrirelio.AMAMLFibuKonto = wAMAMLFibuKonto.InnerText;
                        }
                    }
                    else
                    {
                        wMandantLohnBrirelio.AMAMLFibuKonto = wAMAMLFibuKonto.InnerText;
                    }
                    XmlNode wAMAMLAusgabeLandBezeichnung = wXmlNode.SelectSingleNode("AMAMLAusgabeLandBezeichnung");
                    wMandantLohnBrirelio.AMAMLAusgabeLandBezeichnung = AOUTools.ConvertStringToBoolean(wAMAMLAusgabeLandBezeichnung.InnerText);
                    XmlNode wAMAMLZahlungsauftragPfad = wXmlNode.SelectSingleNode("AMAMLZahlungsauftragPfad");
                    // Plain string columns take InnerText without a nil check, so an element
                    // written with xsi:nil="true" arrives as an empty string, not null.
                    wMandantLohnBrirelio.AMAMLZahlungsauftragPfad = wAMAMLZahlungsauftragPfad.InnerText;
                    XmlNode wAMAMLZahlungsauftragSort = wXmlNode.SelectSingleNode("AMAMLZahlungsauftragSort");
                    wMandantLohnBrirelio.AMAMLZahlungsauftragSort = Convert.ToInt32(wAMAMLZahlungsauftragSort.InnerText);
                    XmlNode wAMAMLStellvertreterAktiv = wXmlNode.SelectSingleNode("AMAMLStellvertreterAktiv");
                    wMandantLohnBrirelio.AMAMLStellvertreterAktiv = AOUTools.ConvertStringToBoolean(wAMAMLStellvertreterAktiv.InnerText);
                    XmlNode wAMAMLStvFirmenname = wXmlNode.SelectSingleNode("AMAMLStvFirmenname");
                    wMandantLohnBrirelio.AMAMLStvFirmenname = wAMAMLStvFirmenname.InnerText;
                    XmlNode wAMAMLStvFirmennameZusatz1 = wXmlNode.SelectSingleNode("AMAMLStvFirmennameZusatz1");
                    wMandantLohnBrirelio.AMAMLStvFirmennameZusatz1 = wAMAMLStvFirmennameZusatz1.InnerText;
                    XmlNode wAMAMLStvName = wXmlNode.SelectSingleNode("AMAMLStvName");
                    wMandantLohnBrirelio.AMAMLStvName = wAMAMLStvName.InnerText;
                    XmlNode wAMAMLStvVorname = wXmlNode.SelectSingleNode("AMAMLStvVorname");
                    wMandantLohnBrirelio.AMAMLStvVorname = wAMAMLStvVorname.InnerText;
                    XmlNode wAMAMLStvZusatz = wXmlNode.SelectSingleNode("AMAMLStvZusatz");
                    wMandantLohnBrirelio.AMAMLStvZusatz = wAMAMLStvZusatz.InnerText;
                    XmlNode wAMAMLStvStrasse = wXmlNode.SelectSingleNode("AMAMLStvStrasse");
                    wMandantLohnBrirelio.AMAMLStvStrasse = wAMAMLStvStrasse.InnerText;
                    XmlNode wAMAMLStvPostfach = wXmlNode.SelectSingleNode("AMAMLStvPostfach");
                    wMandantLohnBrirelio.AMAMLStvPostfach = wAMAMLStvPostfach.InnerText;
                    XmlNode wAMAMLStvLokalitaet = wXmlNode.SelectSingleNode("AMAMLStvLokalitaet");
                    wMandantLohnBrirelio.AMAMLStvLokalitaet = wAMAMLStvLokalitaet.InnerText;
                    XmlNode wAMAMLStvPlz = wXmlNode.SelectSingleNode("AMAMLStvPlz");
                    wMandantLohnBrirelio.AMAMLStvPlz = wAMAMLStvPlz.InnerText;
                    XmlNode wAMAMLStvOrt = wXmlNode.SelectSingleNode("AMAMLStvOrt");
                    wMandantLohnBrirelio.AMAMLStvOrt = wAMAMLStvOrt.InnerText;
                    XmlNode wAMAMLStvOrdnungsNrPlz = wXmlNode.SelectSingleNode("AMAMLStvOrdnungsNrPlz");
                    // The same nil check guards an integer here. Nil gives null and text such as
                    // "8000" gives 8000, but an empty element without the attribute still throws
                    // in Convert.ToInt32.
                    if (wAMAMLStvOrdnungsNrPlz.Attributes.Count > 0)
                    {
                        if (wAMAMLStvOrdnungsNrPlz.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantLohnBrirelio.AMAMLStvOrdnungsNrPlz = null;
                        }
                        else
                        {
                            wMandantLohnBrirelio.AMAMLStvOrdnungsNrPlz = Convert.ToInt32(wAMAMLStvOrdnungsNrPlz.InnerText);
                        }
                    }
                    else
                    {
                        wMandantLohnBrirelio.AMAMLStvOrdnungsNrPlz = Convert.ToInt32(wAMAMLStvOrdnungsNrPlz.InnerText);
                    }
                    XmlNode wAMAMLStvLandCD = wXmlNode.SelectSingleNode("AMAMLStvLandCD");
                    wMandantLohnBrirelio.AMAMLStvLandCD = wAMAMLStvLandCD.InnerText;
                    XmlNode wAMAMLStvUIDEHRAPraefix = wXmlNode.SelectSingleNode("AMAMLStvUIDEHRAPraefix");
                    wMandantLohnBrirelio.AMAMLStvUIDEHRAPraefix = wAMAMLStvUIDEHRAPraefix.InnerText;
                    XmlNode wAMAMLStvUIDEHRA = wXmlNode.SelectSingleNode("AMAMLStvUIDEHRA");
                    // AMAMLStvUIDEHRA and AMAMLStvUIDBFS have no nil check, so every row needs
                    // numeric text in both. Values outside the Int32 range throw
                    // OverflowException.
                    wMandantLohnBrirelio.AMAMLStvUIDEHRA = Convert.ToInt32(wAMAMLStvUIDEHRA.InnerText);
                    XmlNode wAMAMLStvUIDBFSPraefix = wXmlNode.SelectSingleNode("AMAMLStvUIDBFSPraefix");
                    wMandantLohnBrirelio.AMAMLStvUIDBFSPraefix = wAMAMLStvUIDBFSPraefix.InnerText;
                    XmlNode wAMAMLStvUIDBFS = wXmlNode.SelectSingleNode("AMAMLStvUIDBFS");
                    wMandantLohnBrirelio.AMAMLStvUIDBFS = Convert.ToInt32(wAMAMLStvUIDBFS.InnerText);
                    XmlNode wAMAMLLohnvereinbarung = wXmlNode.SelectSingleNode("AMAMLLohnvereinbarung");
                    wMandantLohnBrirelio.AMAMLLohnvereinbarung = Convert.ToInt32(wAMAMLLohnvereinbarung.InnerText);
                    XmlNode wAMAMLKontaktPersName = wXmlNode.SelectSingleNode("AMAMLKontaktPersName");
                    wMandantLohnBrirelio.AMAMLKontaktPersName = wAMAMLKontaktPersName.InnerText;
                    XmlNode wAMAMLKontaktPersVorname = wXmlNode.SelectSingleNode("AMAMLKontaktPersVorname");
                    wMandantLohnBrirelio.AMAMLKontaktPersVorname = wAMAMLKontaktPersVorname.InnerText;
                    XmlNode wAMAMLKontaktPersEMail = wXmlNode.SelectSingleNode("AMAMLKontaktPersEMail");
                    wMandantLohnBrirelio.AMAMLKontaktPersEMail = wAMAMLKontaktPersEMail.InnerText;
                    XmlNode wAMAMLKontaktPersTelefon = wXmlNode.SelectSingleNode("AMAMLKontaktPersTelefon");
                    wMandantLohnBrirelio.AMAMLKontaktPersTelefon = wAMAMLKontaktPersTelefon.InnerText;
                    XmlNode wAMAMLKontaktPersMobile = wXmlNode.SelectSingleNode("AMAMLKontaktPersMobile");
                    wMandantLohnBrirelio.AMAMLKontaktPersMobile = wAMAMLKontaktPersMobile.InnerText;
                    XmlNode wAMAMLBedingungenRz52Eingehalten = wXmlNode.SelectSingleNode("AMAMLBedingungenRz52Eingehalten");
                    wMandantLohnBrirelio.AMAMLBedingungenRz52Eingehalten = Convert.ToInt32(wAMAMLBedingungenRz52Eingehalten.InnerText);
                    // AMAMLSpesenreglement, AMAMLPrivatGeschaeftswagen and
                    // AMAMLMitarbeiterbeteiligung each come as an integer, a KantonCD string and a
                    // date. The integers have no nil check, while each date is nullable through
                    // the xsi:nil test.
                    XmlNode wAMAMLSpesenreglement = wXmlNode.SelectSingleNode("AMAMLSpesenreglement");
                    wMandantLohnBrirelio.AMAMLSpesenreglement = Convert.ToInt32(wAMAMLSpesenreglement.InnerText);
                    XmlNode wAMAMLSpesenreglementKantonCD = wXmlNode.SelectSingleNode("AMAMLSpesenreglementKantonCD");
                    wMandantLohnBrirelio.AMAMLSpesenreglementKantonCD = wAMAMLSpesenreglementKantonCD.InnerText;
                    XmlNode wAMAMLSpesenreglementDatum = wXmlNode.SelectSingleNode("AMAMLSpesenreglementDatum");
                    if (wAMAMLSpesenreglementDatum.Attributes.Count > 0)
                    {
                        if (wAMAMLSpesenreglementDatum.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantLohnBrirelio.AMAMLSpesenreglementDatum = null;
                        }
                        else
                        {
                            // Dates are parsed with AALGlobal.GLDefaultCuture rather than the
                            // current culture, so the date text in the file must match that
                            // culture's format on whatever machine runs the import.
                            wMandantLohnBrirelio.AMAMLSpesenreglementDatum = Convert.ToDateTime(wAMAMLSpesenreglementDatum.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        wMandantLohnBrirelio.AMAMLSpesenreglementDatum = Convert.ToDateTime(wAMAMLSpesenreglementDatum.InnerText, AALGlobal.GLDefaultCuture);
                    }
                    XmlNode wAMAMLPrivatGeschaeftswagen = wXmlNode.SelectSingleNode("AMAMLPrivatGeschaeftswagen");
                    wMandantLohnBrirelio.AMAMLPrivatGeschaeftswagen = Convert.ToInt32(wAMAMLPrivatGeschaeftswagen.InnerText);
                    XmlNode wAMAMLPrivatGeschaeftswagenKantonCD = wXmlNode.SelectSingleNode("AMAMLPrivatGeschaeftswagenKantonCD");
                    wMandantLohnBrirelio.AMAMLPrivatGeschaeftswagenKantonCD = wAMAMLPrivatGeschaeftswagenKantonCD.InnerText;
                    XmlNode wAMAMLPrivatGeschaeftswagenDatum = wXmlNode.SelectSingleNode("AMAMLPrivatGeschaeftswagenDatum");
                    if (wAMAMLPrivatGeschaeftswagenDatum.Attributes.Count > 0)
                    {
                        if (wAMAMLPrivatGeschaeftswagenDatum.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantLohnBrirelio.AMAMLPrivatGeschaeftswagenDatum = null;
                        }
                        else
                        {
                            wMandantLohnBrirelio.AMAMLPrivatGeschaeftswagenDatum = Convert.ToDateTime(wAMAMLPrivatGeschaeftswagenDatum.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        // Without the nil attribute the text must parse as a date, so an empty
                        // element here throws FormatException and aborts the whole file.
                        wMandantLohnBrirelio.AMAMLPrivatGeschaeftswagenDatum = Convert.ToDateTime(wAMAMLPrivatGeschaeftswagenDatum.InnerText, AALGlobal.GLDefaultCuture);
                    }
                    XmlNode wAMAMLMitarbeiterbeteiligung = wXmlNode.SelectSingleNode("AMAMLMitarbeiterbeteiligung");
                    wMandantLohnBrirelio.AMAMLMitarbeiterbeteiligung = Convert.ToInt32(wAMAMLMitarbeiterbeteiligung.InnerText);
                    XmlNode wAMAMLMitarbeiterbeteiligungKantonCD = wXmlNode.SelectSingleNode("AMAMLMitarbeiterbeteiligungKantonCD");
                    wMandantLohnBrirelio.AMAMLMitarbeiterbeteiligungKantonCD = wAMAMLMitarbeiterbeteiligungKantonCD.InnerText;
                    XmlNode wAMAMLMitarbeiterbeteiligungDatum = wXmlNode.SelectSingleNode("AMAMLMitarbeiterbeteiligungDatum");
                    if (wAMAMLMitarbeiterbeteiligungDatum.Attributes.Count > 0)
                    {
                        if (wAMAMLMitarbeiterbeteiligungDatum.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantLohnBrirelio.AMAMLMitarbeiterbeteiligungDatum = null;
                        }
                        else
                        {
                            wMandantLohnBrirelio.AMAMLMitarbeiterbeteiligungDatum = Convert.ToDateTime(wAMAMLMitarbeiterbeteiligungDatum.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        wMandantLohnBrirelio.AMAMLMitarbeiterbeteiligungDatum = Convert.ToDateTime(wAMAMLMitarbeiterbeteiligungDatum.InnerText, AALGlobal.GLDefaultCuture);
                    }
                    XmlNode wAMAMLWeitereGehaltsnebenleistung1 = wXmlNode.SelectSingleNode("AMAMLWeitereGehaltsnebenleistung1");
                    wMandantLohnBrirelio.AMAMLWeitereGehaltsnebenleistung1 = wAMAMLWeitereGehaltsnebenleistung1.InnerText;
                    XmlNode wAMAMLWeitereGehaltsnebenleistung2 = wXmlNode.SelectSingleNode("AMAMLWeitereGehaltsnebenleistung2");
                    wMandantLohnBrirelio.AMAMLWeitereGehaltsnebenleistung2 = wAMAMLWeitereGehaltsnebenleistung2.InnerText;

                    #region History
                    // SetHistorieForInsert is called once per row, so each record gets the values
                    // of its own call, and the four AHI fields are copied one by one onto the
                    // model.
                    ADBHistorie wADBHistorie = ADBHistorie.SetHistorieForInsert();
                    wMandantLohnBrirelio.AHIErsteller = wADBHistorie.AHIErsteller;
                    wMandantLohnBrirelio.AHIErstellDatum = wADBHistorie.AHIErstellDatum;
                    wMandantLohnBrirelio.AHIAenderer = wADBHistorie.AHIAenderer;
                    wMandantLohnBrirelio.AHIAenderungsDatum = wADBHistorie.AHIAenderungsDatum;
                    #endregion History

                    // Rows are only collected here, and nothing reaches the database until the
                    // whole file has been mapped. A parse error in any row therefore means that no
                    // row of this file is inserted.
                    wListLohnMandanten.Add(wMandantLohnBrirelio);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Lohn-Mandant einlesen");

                // An empty list skips InsertList and logs a warning instead, so a file without
                // rows leaves the table unchanged.
                if (wListLohnMandanten.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Lohn-Mandant auf Datenbank speichern");
                    // All collected rows go to the database in one InsertList call on the passed
                    // context. The third argument is true in each of the three imports in this
                    // class.
                    AMADBLOMandantLohn.InsertList(pContextMandantLohn, wListLohnMandanten, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Lohn-Mandant auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Lohn-Mandant vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Lohn-Mandant gefunden");
            }
        }

        /// <summary>
        /// Fills the workplace table from its own XML file, using the same load, map, stamp and
        /// insert sequence as the payroll client import, with keys again taken from the file. Nil
        /// handling differs per numeric column, so check each block before adding or changing one.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MandantArbeitsstaette(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && AALGlobal.FileExist(GLXmlFileMandantArbeitsstaettePfadAndName))
            {
                XmlDocument wXmlDocument = new XmlDocument();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Arbeitsstätte einlesen");
                StreamReader wXMLSt = new StreamReader(GLXmlFileMandantArbeitsstaettePfadAndName, System.Text.Encoding.UTF8, true);
                wXmlDocument.Load(wXMLSt);
                List<AMAMOLOMandantArbeitsstaette> wListArbeitsstaetten = new List<AMAMOLOMandantArbeitsstaette>();
                foreach (XmlNode wXmlNode in wXmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMandantArbeitsstaette wMandantArbeitsstaetteBrirelio = new AMAMOLOMandantArbeitsstaette();
                    
                    XmlNode wAMAASArbeitsstaetteID = wXmlNode.SelectSingleNode("AMAASArbeitsstaetteID");
                    wMandantArbeitsstaetteBrirelio.AMAASArbeitsstaetteID = Convert.ToInt32(wAMAASArbeitsstaetteID.InnerText);
                    XmlNode wAMAASBURNummer = wXmlNode.SelectSingleNode("AMAASBURNummer");
                    wMandantArbeitsstaetteBrirelio.AMAASBURNummer = wAMAASBURNummer.InnerText;
                    XmlNode wAMAASInterneNr = wXmlNode.SelectSingleNode("AMAASInterneNr");
                    wMandantArbeitsstaetteBrirelio.AMAASInterneNr = wAMAASInterneNr.InnerText;
                    XmlNode wAMAASZusatz = wXmlNode.SelectSingleNode("AMAASZusatz");
                    wMandantArbeitsstaetteBrirelio.AMAASZusatz = wAMAASZusatz.InnerText;
                    XmlNode wAMAASStrasse = wXmlNode.SelectSingleNode("AMAASStrasse");
                    wMandantArbeitsstaetteBrirelio.AMAASStrasse = wAMAASStrasse.InnerText;
                    XmlNode wAMAASPostfach = wXmlNode.SelectSingleNode("AMAASPostfach");
                    wMandantArbeitsstaetteBrirelio.AMAASPostfach = wAMAASPostfach.InnerText;
                    XmlNode wAMAASLokalitaet = wXmlNode.SelectSingleNode("AMAASLokalitaet");
                    wMandantArbeitsstaetteBrirelio.AMAASLokalitaet = wAMAASLokalitaet.InnerText;
                    XmlNode wAMAASOrdnungsNrPlz = wXmlNode.SelectSingleNode("AMAASOrdnungsNrPlz");
                    // A nil AMAASOrdnungsNrPlz is stored as 0 rather than null, so after the
                    // import a nil element and a literal 0 in the file look the same. Any other
                    // value is parsed as an integer.
                    if (wAMAASOrdnungsNrPlz.Attributes.Count > 0)
                    {
                        if (wAMAASOrdnungsNrPlz.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASOrdnungsNrPlz = 0;
                        }
                        else
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASOrdnungsNrPlz = Convert.ToInt32(wAMAASOrdnungsNrPlz.InnerText);
                        }
                    }
                    else
                    {
                        wMandantArbeitsstaetteBrirelio.AMAASOrdnungsNrPlz = Convert.ToInt32(wAMAASOrdnungsNrPlz.InnerText);
                    }
                    XmlNode wAMAASLandCD = wXmlNode.SelectSingleNode("AMAASLandCD");
                    wMandantArbeitsstaetteBrirelio.AMAASLandCD = wAMAASLandCD.InnerText;
                    XmlNode wAMAASArbeitsZeitProWoche = wXmlNode.SelectSingleNode("AMAASArbeitsZeitProWoche");
                    // Weekly working time is nullable: a nil element gives null rather than the 0
                    // used for AMAASOrdnungsNrPlz just above.
                    if (wAMAASArbeitsZeitProWoche.Attributes.Count > 0)
                    {
                        if (wAMAASArbeitsZeitProWoche.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASArbeitsZeitProWoche = null;
                        }
                        else
                        {
                            // Decimal parsing uses the invariant culture, so the decimal separator
                            // must be a point. "42.5" gives 42.5, while "42,5" treats the comma as
                            // a group separator and gives 425.
                            wMandantArbeitsstaetteBrirelio.AMAASArbeitsZeitProWoche = Convert.ToDecimal(wAMAASArbeitsZeitProWoche.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        wMandantArbeitsstaetteBrirelio.AMAASArbeitsZeitProWoche = Convert.ToDecimal(wAMAASArbeitsZeitProWoche.InnerText, CultureInfo.InvariantCulture);
                    }
                    // Lessons per week and vacation days per year below follow the same
                    // nil-to-null pattern with integer parsing. Nil gives null and "25" gives 25.
                    XmlNode wAMAASLektionenProWoche = wXmlNode.SelectSingleNode("AMAASLektionenProWoche");
                    if (wAMAASLektionenProWoche.Attributes.Count > 0)
                    {
                        if (wAMAASLektionenProWoche.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASLektionenProWoche = null;
                        }
                        else
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASLektionenProWoche = Convert.ToInt32(wAMAASLektionenProWoche.InnerText);
                        }
                    }
                    else
                    {
                        wMandantArbeitsstaetteBrirelio.AMAASLektionenProWoche = Convert.ToInt32(wAMAASLektionenProWoche.InnerText);
                    }
                    XmlNode wAMAASFerientagProJahr = wXmlNode.SelectSingleNode("AMAASFerientagProJahr");
                    if (wAMAASFerientagProJahr.Attributes.Count > 0)
                    {
                        if (wAMAASFerientagProJahr.Attributes["xsi:nil"].Value == "true")
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASFerientagProJahr = null;
                        }
                        else
                        {
                            wMandantArbeitsstaetteBrirelio.AMAASFerientagProJahr = Convert.ToInt32(wAMAASFerientagProJahr.InnerText);
                        }
                    }
                    else
                    {
                        wMandantArbeitsstaetteBrirelio.AMAASFerientagProJahr = Convert.ToInt32(wAMAASFerientagProJahr.InnerText);
                    }

                    #region History
                    ADBHistorie wADBHistorie = ADBHistorie.SetHistorieForInsert();
                    wMandantArbeitsstaetteBrirelio.AHIErsteller = wADBHistorie.AHIErsteller;
                    wMandantArbeitsstaetteBrirelio.AHIErstellDatum = wADBHistorie.AHIErstellDatum;
                    wMandantArbeitsstaetteBrirelio.AHIAenderer = wADBHistorie.AHIAenderer;
                    wMandantArbeitsstaetteBrirelio.AHIAenderungsDatum = wADBHistorie.AHIAenderungsDatum;
                    #endregion History

                    // As with the payroll client import, a failure in any row aborts the method
                    // before this list is inserted.
                    wListArbeitsstaetten.Add(wMandantArbeitsstaetteBrirelio);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Arbeitsstätte einlesen");

                if (wListArbeitsstaetten.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Arbeitsstätte auf Datenbank speichern");
                    AMADBLOMandantArbeitsstaette.InsertList(pContextMandantLohn, wListArbeitsstaetten, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Arbeitsstätte auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Arbeitsstätte vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Arbeitsstätte gefunden");
            }
        }

        /// <summary>
        /// Fills the QST table from a third XML file. Only the text columns AMAMQQSTKantonCD,
        /// AMAMQQSTID and AMAMQBuchungskreis are set from each row, so no value here can fail to
        /// parse. A missing element, a missing file or malformed XML still stops or skips the
        /// import as in the other methods.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MandantQST(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && AALGlobal.FileExist(GLXmlFileMandantQSTPfadAndName))
            {
                XmlDocument wXmlDocument = new XmlDocument();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mandant-QST einlesen");
                StreamReader wXMLSt = new StreamReader(GLXmlFileMandantQSTPfadAndName, System.Text.Encoding.UTF8, true);
                wXmlDocument.Load(wXMLSt);
                List<AMAMOLOMandantQST> wListMandantQST = new List<AMAMOLOMandantQST>();
                foreach (XmlNode wXmlNode in wXmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMandantQST wMandantQSTBrirelio = new AMAMOLOMandantQST();
                    
                    XmlNode wAMAMQID = wXmlNode.SelectSingleNode("AMAMQID");
                    XmlNode wAMAMQQSTKantonCD = wXmlNode.SelectSingleNode("AMAMQQSTKantonCD");
                    // Each value is taken as InnerText, so an empty or nil-marked element yields
                    // an empty string rather than null.
                    wMandantQSTBrirelio.AMAMQQSTKantonCD = wAMAMQQSTKantonCD.InnerText;
                    XmlNode wAMAMQQSTID = wXmlNode.SelectSingleNode("AMAMQQSTID");
                    wMandantQSTBrirelio.AMAMQQSTID = wAMAMQQSTID.InnerText;
                    XmlNode wAMAMQBuchungskreis = wXmlNode.SelectSingleNode("AMAMQBuchungskreis");
                    wMandantQSTBrirelio.AMAMQBuchungskreis = wAMAMQBuchungskreis.InnerText;

                    #region History
                    // History stamping matches the other two imports, with one
                    // SetHistorieForInsert call per row before the object is added to the list.
                    ADBHistorie wADBHistorie = ADBHistorie.SetHistorieForInsert();
                    wMandantQSTBrirelio.AHIErsteller = wADBHistorie.AHIErsteller;
                    wMandantQSTBrirelio.AHIErstellDatum = wADBHistorie.AHIErstellDatum;
                    wMandantQSTBrirelio.AHIAenderer = wADBHistorie.AHIAenderer;
                    wMandantQSTBrirelio.AHIAenderungsDatum = wADBHistorie.AHIAenderungsDatum;
                    #endregion History

                    wListMandantQST.Add(wMandantQSTBrirelio);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mandant-QST einlesen");

                // Same guard as in the other imports: zero rows logs a warning and skips
                // InsertList, leaving the table untouched.
                if (wListMandantQST.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mandant-QST auf Datenbank speichern");
                    AMADBLOMandantQST.InsertList(pContextMandantLohn, wListMandantQST, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mandant-QST auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mandant-QST vorhanden");
                }
            }
            else
            {
                // Reached both for a null context and for a missing file, although the message
                // mentions only the file.
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mandant-QST gefunden");
            }
        }
    }
}
