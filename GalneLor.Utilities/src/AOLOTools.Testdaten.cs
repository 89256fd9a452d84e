/*
 * Loads payroll test data from four XML files into a client payroll database context: child
 * records, wage-type entries, insurance assignments and payout records of employees. Each public
 * method follows the same path. It checks the context and the file named by a static path field of
 * the partial class, then loads the file into an XmlDocument. It turns every /root/row element
 * into a model object field by field, stamps the audit fields, and passes the whole list to the
 * matching database class in one InsertList call. The methods share no state besides those path
 * fields and the logger, and none of them calls another, so each can run on its own.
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
using System.Xml.Serialization;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Reads the child file and inserts one child record per row element. Nothing is caught in
        /// this method, so any parse error ends it before InsertList is reached and no row from
        /// this file is written.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MitarbeiterKind(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A null context takes the same else branch as a missing file, so the "file not found"
            // warning covers both cases and the method returns without reading anything.
            if (pContextMandantLohn != null && true == AALGlobal.FileExist(GLXmlFileMitarbeiterKindPfadAndName))
            {
                XmlDocument xmlDocument = new XmlDocument();

                // The start and end log lines bracket only the parsing, and the database write is
                // logged separately below, so the log shows whether a failure happened while
                // reading the file or while inserting.
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter-Kind einlesen");
                // The reader decodes as UTF-8 unless the file starts with a byte order mark for
                // another encoding, which then takes precedence; because XmlDocument loads from
                // already decoded text, an encoding named in the XML declaration does not change
                // how the bytes are read.
                StreamReader sr = new StreamReader(GLXmlFileMitarbeiterKindPfadAndName, Encoding.UTF8, true);
                xmlDocument.Load(sr);

                List<AMAMOLOMitarbeiterKind> lstMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>();

                // The absolute path only matches row elements directly under a document element
                // named root; a file with another root name or deeper nesting yields zero nodes,
                // which later takes the empty-list warning branch instead of failing.
                foreach (XmlNode xNode in xmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    // Every child element read below must exist in the row: SelectSingleNode
                    // returns null for a missing name, and the following InnerText access then
                    // throws, which ends the import of the whole file.
                    AMAMOLOMitarbeiterKind oMitarbeiterKind = new AMAMOLOMitarbeiterKind();

                    XmlNode xNodeAMAMIMitarbeiterID = xNode.SelectSingleNode("AMAMIMitarbeiterID");
                    // Convert.ToInt32 uses the current culture and accepts surrounding white
                    // space; an empty element throws FormatException and a value beyond the int
                    // range throws OverflowException.
                    oMitarbeiterKind.AMAMIMitarbeiterID = Convert.ToInt32(xNodeAMAMIMitarbeiterID.InnerText);

                    XmlNode xNodeAMAMKKindID = xNode.SelectSingleNode("AMAMKKindID");
                    oMitarbeiterKind.AMAMKKindID = Convert.ToInt32(xNodeAMAMKKindID.InnerText);

                    XmlNode xNodeAMAMKName = xNode.SelectSingleNode("AMAMKName");
                    oMitarbeiterKind.AMAMKName = xNodeAMAMKName.InnerText;

                    XmlNode xNodeAMAMKVorname = xNode.SelectSingleNode("AMAMKVorname");
                    oMitarbeiterKind.AMAMKVorname = xNodeAMAMKVorname.InnerText;

                    XmlNode xNodeAMAMKGeburtsdatum = xNode.SelectSingleNode("AMAMKGeburtsdatum");
                    // Nullable fields follow a two-step rule. An element with attributes is
                    // checked for an attribute whose qualified name is exactly xsi:nil, so the
                    // file must use that prefix, and the value "true" gives null. An element with
                    // no attributes is always parsed, so an empty element without xsi:nil throws
                    // FormatException rather than producing null.
                    if (xNodeAMAMKGeburtsdatum.Attributes.Count > 0)
                    {
                        if (xNodeAMAMKGeburtsdatum.Attributes["xsi:nil"].Value == "true")
                        {
                            // For example, <AMAMKGeburtsdatum xsi:nil="true" /> ends here with a
                            // null birth date, while the same element holding date text goes to
                            // one of the two parse calls.
                            oMitarbeiterKind.AMAMKGeburtsdatum = null;
                        }
                        else
                        {
                            // Dates are parsed with the global default culture, so the file's date
                            // format must match that culture and not the machine's.
                            oMitarbeiterKind.AMAMKGeburtsdatum = Convert.ToDateTime(xNodeAMAMKGeburtsdatum.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        // This is the same culture-bound parse as in the non-nil branch above, so
                        // an element without attributes must still hold date text.
                        oMitarbeiterKind.AMAMKGeburtsdatum = Convert.ToDateTime(xNodeAMAMKGeburtsdatum.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xNodeAMAMKGeschlecht = xNode.SelectSingleNode("AMAMKGeschlecht");
                    // Gender and family status are stored as the plain integers from the file; no
                    // mapping or range check happens here.
                    oMitarbeiterKind.AMAMKGeschlecht = Convert.ToInt32(xNodeAMAMKGeschlecht.InnerText);

                    XmlNode xNodeAMAMKStaatsangehoerigkeitCD = xNode.SelectSingleNode("AMAMKStaatsangehoerigkeitCD");
                    oMitarbeiterKind.AMAMKStaatsangehoerigkeitCD = xNodeAMAMKStaatsangehoerigkeitCD.InnerText;

                    XmlNode xNodeAMAMKSozialversicherungsNr = xNode.SelectSingleNode("AMAMKSozialversicherungsNr");
                    oMitarbeiterKind.AMAMKSozialversicherungsNr = xNodeAMAMKSozialversicherungsNr.InnerText;

                    XmlNode xNodeAMAMKVersicherungsNrUnbekannt = xNode.SelectSingleNode("AMAMKVersicherungsNrUnbekannt");
                    // The text-to-bool step is delegated to the ConvertStringToBoolean extension,
                    // whose accepted spellings decide how the flag elements must be written in the
                    // file.
                    oMitarbeiterKind.AMAMKVersicherungsNrUnbekannt = xNodeAMAMKVersicherungsNrUnbekannt.InnerText.ConvertStringToBoolean();

                    XmlNode xNodeAMAMKWohnkantonCD = xNode.SelectSingleNode("AMAMKWohnkantonCD");
                    oMitarbeiterKind.AMAMKWohnkantonCD = xNodeAMAMKWohnkantonCD.InnerText;

                    XmlNode xNodeAMAMKFamilienstatus = xNode.SelectSingleNode("AMAMKFamilienstatus");
                    oMitarbeiterKind.AMAMKFamilienstatus = Convert.ToInt32(xNodeAMAMKFamilienstatus.InnerText);

                    XmlNode xNodeAMAMKVerarbeitungssperre = xNode.SelectSingleNode("AMAMKVerarbeitungssperre");
                    oMitarbeiterKind.AMAMKVerarbeitungssperre = xNodeAMAMKVerarbeitungssperre.InnerText.ConvertStringToBoolean();

                    XmlNode xNodeAMAMKKinderZulagenStart = xNode.SelectSingleNode("AMAMKKinderZulagenStart");
                    // The four allowance dates below repeat the birth-date pattern and are each
                    // nullable on their own, so a start date can be present while the matching end
                    // date is nil.
                    if (xNodeAMAMKKinderZulagenStart.Attributes.Count > 0)
                    {
                        if (xNodeAMAMKKinderZulagenStart.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterKind.AMAMKKinderZulagenStart = null;
                        }
                        else
                        {
                            oMitarbeiterKind.AMAMKKinderZulagenStart = Convert.ToDateTime(xNodeAMAMKKinderZulagenStart.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        oMitarbeiterKind.AMAMKKinderZulagenStart = Convert.ToDateTime(xNodeAMAMKKinderZulagenStart.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xNodeAMAMKKinderZulagenEnde = xNode.SelectSingleNode("AMAMKKinderZulagenEnde");
                    if (xNodeAMAMKKinderZulagenEnde.Attributes.Count > 0)
                    {
                        if (xNodeAMAMKKinderZulagenEnde.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterKind.AMAMKKinderZulagenEnde = null;
                        }
                        else
                        {
                            oMitarbeiterKind.AMAMKKinderZulagenEnde = Convert.ToDateTime(xNodeAMAMKKinderZulagenEnde.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        oMitarbeiterKind.AMAMKKinderZulagenEnde = Convert.ToDateTime(xNodeAMAMKKinderZulagenEnde.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xNodeAMAMKAusbildungsZulagenStart = xNode.SelectSingleNode("AMAMKAusbildungsZulagenStart");
                    if (xNodeAMAMKAusbildungsZulagenStart.Attributes.Count > 0)
                    {
                        if (xNodeAMAMKAusbildungsZulagenStart.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterKind.AMAMKAusbildungsZulagenStart = null;
                        }
                        else
                        {
                            oMitarbeiterKind.AMAMKAusbildungsZulagenStart = Convert.ToDateTime(xNodeAMAMKAusbildungsZulagenStart.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        oMitarbeiterKind.AMAMKAusbildungsZulagenStart = Convert.ToDateTime(xNodeAMAMKAusbildungsZulagenStart.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xNodeAMAMKAusbildungsZulagenEnde = xNode.SelectSingleNode("AMAMKAusbildungsZulagenEnde");
                    if (xNodeAMAMKAusbildungsZulagenEnde.Attributes.Count > 0)
                    {
                        if (xNodeAMAMKAusbildungsZulagenEnde.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterKind.AMAMKAusbildungsZulagenEnde = null;
                        }
                        else
                        {
                            oMitarbeiterKind.AMAMKAusbildungsZulagenEnde = Convert.ToDateTime(xNodeAMAMKAusbildungsZulagenEnde.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        oMitarbeiterKind.AMAMKAusbildungsZulagenEnde = Convert.ToDateTime(xNodeAMAMKAusbildungsZulagenEnde.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xNodeAMAMKZulageModus = xNode.SelectSingleNode("AMAMKZulageModus");
                    oMitarbeiterKind.AMAMKZulageModus = Convert.ToInt32(xNodeAMAMKZulageModus.InnerText);

                    XmlNode xNodeAMAMKZulageWert = xNode.SelectSingleNode("AMAMKZulageWert");
                    // The amount is parsed with the invariant culture, where the point is the
                    // decimal separator and the comma a group separator: "125.50" becomes 125.50,
                    // while "125,50" is read as 12550 instead of failing.
                    oMitarbeiterKind.AMAMKZulageWert = Convert.ToDecimal(xNodeAMAMKZulageWert.InnerText, CultureInfo.InvariantCulture);

                    // The audit values come from a fresh helper result for each row, and all four
                    // creator and modifier fields are copied from it, so each row is stamped when
                    // it is parsed rather than once per file.
                    ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForInsert();
                    oMitarbeiterKind.AHIErsteller = oADBHistorie.AHIErsteller;
                    oMitarbeiterKind.AHIErstellDatum = oADBHistorie.AHIErstellDatum;
                    oMitarbeiterKind.AHIAenderer = oADBHistorie.AHIAenderer;
                    oMitarbeiterKind.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;

                    // The list keeps the file's row order; no check for duplicate IDs happens
                    // here, so duplicate rows reach InsertList as they are.
                    lstMitarbeiterKind.Add(oMitarbeiterKind);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter-Kind einlesen");


                // An empty list skips the database call entirely and only logs a warning, so a
                // file without matching rows is not treated as an error.
                if (lstMitarbeiterKind.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter-Kind auf Datenbank speichern");
                    // All rows of the file go to the database in one call; the final flag is
                    // passed the same way in all four methods.
                    AMADBLOMitarbeiterKind.InsertList(pContextMandantLohn, lstMitarbeiterKind, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter-Kind auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter-Kind vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter-Kind gefunden");
            }
        }

        /// <summary>
        /// Reads the wage-type entry file, where each entry carries a year, an employee ID and a
        /// wage-type number as required integers. Quantity, rate and amount are nullable decimals
        /// that follow the xsi:nil rule of the child import but parse with the invariant culture.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MitarbeiterLA(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && true == AALGlobal.FileExist(GLXmlFileMitarbeiterLAPfadAndName))
            {
                XmlDocument xmlDocument = new XmlDocument();

                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter-LA einlesen");
                StreamReader sr = new StreamReader(GLXmlFileMitarbeiterLAPfadAndName, Encoding.UTF8, true);
                xmlDocument.Load(sr);

                List<AMAMOLOMitarbeiterLA> lstMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>();

                foreach (XmlNode xNode in xmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMitarbeiterLA oMitarbeiterLA = new AMAMOLOMitarbeiterLA();

                    XmlNode xNodeAMAKJJahr = xNode.SelectSingleNode("AMAKJJahr");
                    // The year is parsed like the IDs with the current culture, so it must be
                    // plain digits without group separators.
                    oMitarbeiterLA.AMAKJJahr = Convert.ToInt32(xNodeAMAKJJahr.InnerText);

                    XmlNode xNodeAMAMIMitarbeiterID = xNode.SelectSingleNode("AMAMIMitarbeiterID");
                    oMitarbeiterLA.AMAMIMitarbeiterID = Convert.ToInt32(xNodeAMAMIMitarbeiterID.InnerText);

                    XmlNode xNodeAMALALohnartNr = xNode.SelectSingleNode("AMALALohnartNr");
                    oMitarbeiterLA.AMALALohnartNr = Convert.ToInt32(xNodeAMALALohnartNr.InnerText);

                    XmlNode xNodeAMAMLMengeBasis = xNode.SelectSingleNode("AMAMLMengeBasis");
                    // A nil quantity stays null; any other content is parsed as decimal, so "2.5"
                    // becomes 2.5 whatever the machine culture is.
                    if (xNodeAMAMLMengeBasis.Attributes.Count > 0)
                    {
                        if (xNodeAMAMLMengeBasis.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterLA.AMAMLMengeBasis = null;
                        }
                        else
                        {
                            // These decimals use the invariant culture, unlike the integer keys
                            // above, which Convert.ToInt32 reads with the current culture.
                            oMitarbeiterLA.AMAMLMengeBasis = Convert.ToDecimal(xNodeAMAMLMengeBasis.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        oMitarbeiterLA.AMAMLMengeBasis = Convert.ToDecimal(xNodeAMAMLMengeBasis.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode xNodeAMAMLAnsatz = xNode.SelectSingleNode("AMAMLAnsatz");
                    if (xNodeAMAMLAnsatz.Attributes.Count > 0)
                    {
                        if (xNodeAMAMLAnsatz.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterLA.AMAMLAnsatz = null;
                        }
                        else
                        {
                            oMitarbeiterLA.AMAMLAnsatz = Convert.ToDecimal(xNodeAMAMLAnsatz.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        oMitarbeiterLA.AMAMLAnsatz = Convert.ToDecimal(xNodeAMAMLAnsatz.InnerText, CultureInfo.InvariantCulture);
                    }


                    // Quantity, rate and amount are each nullable on their own, so a row can give
                    // an amount alone with quantity and rate nil, or the reverse; this method does
                    // not compute one from the others.
                    XmlNode xNodeAMAMLBetrag = xNode.SelectSingleNode("AMAMLBetrag");
                    if (xNodeAMAMLBetrag.Attributes.Count > 0)
                    {
                        if (xNodeAMAMLBetrag.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterLA.AMAMLBetrag = null;
                        }
                        else
                        {
                            oMitarbeiterLA.AMAMLBetrag = Convert.ToDecimal(xNodeAMAMLBetrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        oMitarbeiterLA.AMAMLBetrag = Convert.ToDecimal(xNodeAMAMLBetrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    // The two reference properties are set to null, so the entry's links rest only
                    // on the employee ID and wage-type number read above.
                    oMitarbeiterLA.Mitarbeiter = null;
                    oMitarbeiterLA.Lohnart = null;
                    ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForInsert();
                    oMitarbeiterLA.AHIErsteller = oADBHistorie.AHIErsteller;
                    oMitarbeiterLA.AHIErstellDatum = oADBHistorie.AHIErstellDatum;
                    oMitarbeiterLA.AHIAenderer = oADBHistorie.AHIAenderer;
                    oMitarbeiterLA.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;

                    lstMitarbeiterLA.Add(oMitarbeiterLA);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter-LA einlesen");


                // As in the child import, an empty file logs a warning and no insert happens.
                if (lstMitarbeiterLA.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter-LA auf Datenbank speichern");
                    // This method does not check before the call that the employee ID and
                    // wage-type number refer to existing records.
                    AMADBLOMitarbeiterLA.InsertList(pContextMandantLohn, lstMitarbeiterLA, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter-LA auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter-LA vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter-LA gefunden");
            }

        }

        /// <summary>
        /// Reads the insurance assignment file. Every field is a required integer: year, employee,
        /// insurance, insurance detail and insurance kind. There is no xsi:nil handling, so an
        /// empty element throws FormatException.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MitarbeiterVersicherung(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && true == AALGlobal.FileExist(GLXmlFileMitarbeiterVersicherungPfadAndName))
            {
                XmlDocument xmlDocument = new XmlDocument();

                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter-Versicherung einlesen");
                StreamReader sr = new StreamReader(GLXmlFileMitarbeiterVersicherungPfadAndName, Encoding.UTF8, true);
                xmlDocument.Load(sr);

                List<AMAMOLOMitarbeiterVersicherung> lstMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();

                // This is the same /root/row selection as in the other imports, so all four files
                // share one layout: a root element holding flat row elements whose child names
                // equal the model property names.
                foreach (XmlNode xNode in xmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMitarbeiterVersicherung oMitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                    XmlNode xNodeAMAKJJahr = xNode.SelectSingleNode("AMAKJJahr");
                    oMitarbeiterVersicherung.AMAKJJahr = Convert.ToInt32(xNodeAMAKJJahr.InnerText);

                    XmlNode xNodeAMAMIMitarbeiterID = xNode.SelectSingleNode("AMAMIMitarbeiterID");
                    oMitarbeiterVersicherung.AMAMIMitarbeiterID = Convert.ToInt32(xNodeAMAMIMitarbeiterID.InnerText);

                    XmlNode xNodeAMAVEVersicherungID = xNode.SelectSingleNode("AMAVEVersicherungID");
                    oMitarbeiterVersicherung.AMAVEVersicherungID = Convert.ToInt32(xNodeAMAVEVersicherungID.InnerText);

                    XmlNode xNodeAMAVEDVersicherungDetailID = xNode.SelectSingleNode("AMAVEDVersicherungDetailID");
                    oMitarbeiterVersicherung.AMAVEDVersicherungDetailID = Convert.ToInt32(xNodeAMAVEDVersicherungDetailID.InnerText);

                    XmlNode xNodeAMAMVVersicherungsArt = xNode.SelectSingleNode("AMAMVVersicherungsArt");
                    // The kind is kept as the raw integer from the file, with no translation in
                    // this method.
                    oMitarbeiterVersicherung.AMAMVVersicherungsArt = Convert.ToInt32(xNodeAMAMVVersicherungsArt.InnerText);

                    // Audit stamping is the same as in the other imports and happens after all
                    // data fields are set, right before the object joins the list.
                    ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForInsert();
                    oMitarbeiterVersicherung.AHIErsteller = oADBHistorie.AHIErsteller;
                    oMitarbeiterVersicherung.AHIErstellDatum = oADBHistorie.AHIErstellDatum;
                    oMitarbeiterVersicherung.AHIAenderer = oADBHistorie.AHIAenderer;
                    oMitarbeiterVersicherung.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;

                    lstMitarbeiterVersicherung.Add(oMitarbeiterVersicherung);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter-Versicherung einlesen");


                // The same empty-list rule applies here: no rows means a warning and no database
                // call.
                if (lstMitarbeiterVersicherung.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter-Versicherung auf Datenbank speichern");
                    // There is one bulk insert per file again; a failure inside InsertList
                    // propagates to the caller, since nothing here catches it.
                    AMADBLOMitarbeiterVersicherung.InsertList(pContextMandantLohn, lstMitarbeiterVersicherung, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter-Versicherung auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter-Versicherung vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter-Versicherung gefunden");
            }
        }

        /// <summary>
        /// Reads the payout file, which has the widest rows of the four. Text fields such as IBAN,
        /// account number, bank name and beneficiary address are copied as read without validation.
        /// Integer codes go through Convert.ToInt32 and flags through ConvertStringToBoolean. Only
        /// AMAFIKID, the percentage and the fixed amount may be nil.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_MitarbeiterAuszahlung(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && true == AALGlobal.FileExist(GLXmlFileMitarbeiterAuszahlungPfadAndName))
            {
                XmlDocument xmlDocument = new XmlDocument();

                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter-Auszahlung einlesen");
                StreamReader sr = new StreamReader(GLXmlFileMitarbeiterAuszahlungPfadAndName, Encoding.UTF8, true);
                xmlDocument.Load(sr);

                List<AMAMOLOMitarbeiterAuszahlung> lstMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>();

                foreach (XmlNode xNode in xmlDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMitarbeiterAuszahlung oMitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung();

                    XmlNode xNodeAMAMIMitarbeiterID = xNode.SelectSingleNode("AMAMIMitarbeiterID");
                    oMitarbeiterAuszahlung.AMAMIMitarbeiterID = Convert.ToInt32(xNodeAMAMIMitarbeiterID.InnerText);

                    XmlNode xNodeAMAMAAuszahlungsID = xNode.SelectSingleNode("AMAMAAuszahlungsID");
                    oMitarbeiterAuszahlung.AMAMAAuszahlungsID = Convert.ToInt32(xNodeAMAMAAuszahlungsID.InnerText);

                    XmlNode xNodeAMAMAStatusAktiv = xNode.SelectSingleNode("AMAMAStatusAktiv");
                    // The flags in this file (status, address-from-employee switch and receipt
                    // line) all use the same extension conversion, so they share one accepted
                    // spelling.
                    oMitarbeiterAuszahlung.AMAMAStatusAktiv = xNodeAMAMAStatusAktiv.InnerText.ConvertStringToBoolean();

                    XmlNode xNodeAMAMASort = xNode.SelectSingleNode("AMAMASort");
                    oMitarbeiterAuszahlung.AMAMASort = Convert.ToInt32(xNodeAMAMASort.InnerText);

                    XmlNode xNodeAMAMAAuszahlungsTyp = xNode.SelectSingleNode("AMAMAAuszahlungsTyp");
                    oMitarbeiterAuszahlung.AMAMAAuszahlungsTyp = Convert.ToInt32(xNodeAMAMAAuszahlungsTyp.InnerText);

                    XmlNode xNodeAMAMALandCD = xNode.SelectSingleNode("AMAMALandCD");
                    oMitarbeiterAuszahlung.AMAMALandCD = xNodeAMAMALandCD.InnerText;

                    XmlNode xNodeAMAMAIBAN = xNode.SelectSingleNode("AMAMAIBAN");
                    // InnerText keeps the element text as written, including inner spaces, so an
                    // IBAN written in groups of four is stored with its spaces.
                    oMitarbeiterAuszahlung.AMAMAIBAN = xNodeAMAMAIBAN.InnerText;

                    XmlNode xNodeAMAMAKontoNr = xNode.SelectSingleNode("AMAMAKontoNr");
                    oMitarbeiterAuszahlung.AMAMAKontoNr = xNodeAMAMAKontoNr.InnerText;

                    XmlNode xNodeAMAMASWIFTAdresse = xNode.SelectSingleNode("AMAMASWIFTAdresse");
                    oMitarbeiterAuszahlung.AMAMASWIFTAdresse = xNodeAMAMASWIFTAdresse.InnerText;

                    XmlNode xNodeAMAMABankName = xNode.SelectSingleNode("AMAMABankName");
                    oMitarbeiterAuszahlung.AMAMABankName = xNodeAMAMABankName.InnerText;

                    XmlNode xNodeAMAMABankLandPlzOrt = xNode.SelectSingleNode("AMAMABankLandPlzOrt");
                    oMitarbeiterAuszahlung.AMAMABankLandPlzOrt = xNodeAMAMABankLandPlzOrt.InnerText;

                    XmlNode xNodeAMAMAWrgISOCode = xNode.SelectSingleNode("AMAMAWrgISOCode");
                    oMitarbeiterAuszahlung.AMAMAWrgISOCode = xNodeAMAMAWrgISOCode.InnerText;

                    // The fee rule and the distribution mode further down are integer codes taken
                    // straight from the file.
                    XmlNode xNodeAMAMAGebuehrenRegelung = xNode.SelectSingleNode("AMAMAGebuehrenRegelung");
                    oMitarbeiterAuszahlung.AMAMAGebuehrenRegelung = Convert.ToInt32(xNodeAMAMAGebuehrenRegelung.InnerText);

                    XmlNode xNodeAMAMAAdresseVonMitarbeiter = xNode.SelectSingleNode("AMAMAAdresseVonMitarbeiter");
                    oMitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter = xNodeAMAMAAdresseVonMitarbeiter.InnerText.ConvertStringToBoolean();

                    XmlNode xNodeAMAMABeguenstigteName = xNode.SelectSingleNode("AMAMABeguenstigteName");
                    oMitarbeiterAuszahlung.AMAMABeguenstigteName = xNodeAMAMABeguenstigteName.InnerText;

                    XmlNode xNodeAMAMABeguenstigteZusatz = xNode.SelectSingleNode("AMAMABeguenstigteZusatz");
                    oMitarbeiterAuszahlung.AMAMABeguenstigteZusatz = xNodeAMAMABeguenstigteZusatz.InnerText;

                    XmlNode xNodeAMAMABeguenstigteStrasse = xNode.SelectSingleNode("AMAMABeguenstigteStrasse");
                    oMitarbeiterAuszahlung.AMAMABeguenstigteStrasse = xNodeAMAMABeguenstigteStrasse.InnerText;

                    XmlNode xNodeAMAMABeguenstigtePlz = xNode.SelectSingleNode("AMAMABeguenstigtePlz");
                    oMitarbeiterAuszahlung.AMAMABeguenstigtePlz = xNodeAMAMABeguenstigtePlz.InnerText;

                    XmlNode xNodeAMAMABeguenstigteOrt = xNode.SelectSingleNode("AMAMABeguenstigteOrt");
                    oMitarbeiterAuszahlung.AMAMABeguenstigteOrt = xNodeAMAMABeguenstigteOrt.InnerText;

                    XmlNode xNodeAMAMABeguenstigteOrdnungsNrPlz = xNode.SelectSingleNode("AMAMABeguenstigteOrdnungsNrPlz");
                    // Unlike the other beneficiary fields, this one is a required integer, so an
                    // empty element here throws FormatException even when the address text fields
                    // are empty.
                    oMitarbeiterAuszahlung.AMAMABeguenstigteOrdnungsNrPlz = Convert.ToInt32(xNodeAMAMABeguenstigteOrdnungsNrPlz.InnerText);

                    XmlNode xNodeAMAMABeguenstigteLandCD = xNode.SelectSingleNode("AMAMABeguenstigteLandCD");
                    oMitarbeiterAuszahlung.AMAMABeguenstigteLandCD = xNodeAMAMABeguenstigteLandCD.InnerText;

                    XmlNode xNodeAMAMAMitteilungEmpfaenger = xNode.SelectSingleNode("AMAMAMitteilungEmpfaenger");
                    oMitarbeiterAuszahlung.AMAMAMitteilungEmpfaenger = xNodeAMAMAMitteilungEmpfaenger.InnerText;

                    XmlNode xNodeAMAMAHinweisLohnabrechung = xNode.SelectSingleNode("AMAMAHinweisLohnabrechung");
                    oMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung = xNodeAMAMAHinweisLohnabrechung.InnerText;

                    // AMAFIKID is the only nullable integer in these imports: a nil element leaves
                    // it null, and any other text is parsed with Convert.ToInt32.
                    XmlNode xNodeAMAFIKID = xNode.SelectSingleNode("AMAFIKID");
                    if (xNodeAMAFIKID.Attributes.Count > 0)
                    {
                        if (xNodeAMAFIKID.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterAuszahlung.AMAFIKID = null;
                        }
                        else
                        {
                            oMitarbeiterAuszahlung.AMAFIKID = Convert.ToInt32(xNodeAMAFIKID.InnerText);
                        }
                    }
                    else
                    {
                        oMitarbeiterAuszahlung.AMAFIKID = Convert.ToInt32(xNodeAMAFIKID.InnerText);
                    }

                    XmlNode xNodeAMAMAQuittungszeile = xNode.SelectSingleNode("AMAMAQuittungszeile");
                    // The receipt-line flag and its text are read independently; the text is
                    // stored even when the flag converts to false.
                    oMitarbeiterAuszahlung.AMAMAQuittungszeile = xNodeAMAMAQuittungszeile.InnerText.ConvertStringToBoolean();

                    XmlNode xNodeAMAMAQuittungszeileText = xNode.SelectSingleNode("AMAMAQuittungszeileText");
                    oMitarbeiterAuszahlung.AMAMAQuittungszeileText = xNodeAMAMAQuittungszeileText.InnerText;

                    XmlNode xNodeAMAMAVerteilmodus = xNode.SelectSingleNode("AMAMAVerteilmodus");
                    oMitarbeiterAuszahlung.AMAMAVerteilmodus = Convert.ToInt32(xNodeAMAMAVerteilmodus.InnerText);

                    // The percentage and the fixed amount are both nullable, so a row can set one
                    // and nil the other; this method does not choose between them but stores both
                    // next to the distribution mode code.
                    XmlNode xNodeAMAMAProzentWert = xNode.SelectSingleNode("AMAMAProzentWert");
                    if (xNodeAMAMAProzentWert.Attributes.Count > 0)
                    {
                        if (xNodeAMAMAProzentWert.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterAuszahlung.AMAMAProzentWert = null;
                        }
                        else
                        {
                            // This is parsed as double, not decimal, unlike the other amounts.
                            oMitarbeiterAuszahlung.AMAMAProzentWert = Convert.ToDouble(xNodeAMAMAProzentWert.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // This is parsed as double with the invariant culture, so "33.5" gives
                        // 33.5, while "33,5" gives 335 because the comma counts as a group
                        // separator.
                        oMitarbeiterAuszahlung.AMAMAProzentWert = Convert.ToDouble(xNodeAMAMAProzentWert.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode xNodeAMAMAFixerBetrag = xNode.SelectSingleNode("AMAMAFixerBetrag");
                    if (xNodeAMAMAFixerBetrag.Attributes.Count > 0)
                    {
                        if (xNodeAMAMAFixerBetrag.Attributes["xsi:nil"].Value == "true")
                        {
                            oMitarbeiterAuszahlung.AMAMAFixerBetrag = null;
                        }
                        else
                        {
                            oMitarbeiterAuszahlung.AMAMAFixerBetrag = Convert.ToDecimal(xNodeAMAMAFixerBetrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // The fixed amount goes back to decimal parsing, so "1500.00" becomes
                        // 1500.00 with its two decimals kept in the value's scale.
                        oMitarbeiterAuszahlung.AMAMAFixerBetrag = Convert.ToDecimal(xNodeAMAMAFixerBetrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    // As in the other methods, the audit helper is called once per row, after all
                    // payout fields are set.
                    ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForInsert();
                    oMitarbeiterAuszahlung.AHIErsteller = oADBHistorie.AHIErsteller;
                    oMitarbeiterAuszahlung.AHIErstellDatum = oADBHistorie.AHIErstellDatum;
                    oMitarbeiterAuszahlung.AHIAenderer = oADBHistorie.AHIAenderer;
                    oMitarbeiterAuszahlung.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;

                    lstMitarbeiterAuszahlung.Add(oMitarbeiterAuszahlung);
                }

                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter-Auszahlung einlesen");


                // The list is complete before any database call, so an exception on any row means
                // none of the rows already parsed are inserted.
                if (lstMitarbeiterAuszahlung.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter-Auszahlung auf Datenbank speichern");
                    // A single InsertList call receives all payout rows of the file in file order.
                    AMADBLOMitarbeiterAuszahlung.InsertList(pContextMandantLohn, lstMitarbeiterAuszahlung, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter-Auszahlung auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter-Auszahlung vorhanden");
                }
            }
            else
            {
                // As in the other imports, a null context also lands here, not only a missing
                // file.
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter-Auszahlung gefunden");
            }
        }
    }
}
