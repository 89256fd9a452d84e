/*
 * Seeds three tables of a mandate's wage database from XML files whose paths are held in AOLOTools
 * static fields. Each method checks that the context is set and that its file exists, then parses
 * every /root/row element into a model object. It stamps each object with insert-history values
 * and collects them in a list. The list is handed to the matching InsertList method in a single
 * call. The three methods share no state besides those path fields. In the code shown, none of
 * them calls another.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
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
        /// Diese Methode dient die Initialisierung des Mandanten in neuer Datenbank im Subsystem AMA-Aufgabe.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergabe des Context Mandant-Lohn.</param>
        public static void InitialisierenMADB_BrirelioDaten_Aufgabe(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Both conditions must hold. A null context and a missing file both lead to the same
            // "file not found" warning in the else branch, and in either case nothing is read or
            // written.
            if (pContextMandantLohn != null && AALGlobal.FileExist(AOLOTools.GLXmlFileAufgabePfadAndName))
            {
                XmlDocument lDocument = new XmlDocument();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Aufgabe einlesen");

                // With the third argument true, a byte order mark at the start of the file
                // overrides the UTF-8 default. For example, a UTF-16 file with a BOM is still
                // decoded correctly. The buffer holds 4096 characters.
                StreamReader lStreamReader = new StreamReader(AOLOTools.GLXmlFileAufgabePfadAndName, Encoding.
                    UTF8, true, 4096);
                // The whole document is parsed into memory before any row is mapped. Malformed XML
                // throws here, before the list exists.
                lDocument.Load(lStreamReader);

                // Every row is parsed into this list before anything is written. An exception on
                // any row therefore ends the method with no row of this file inserted.
                List<AMAMOLOAufgabe> lList = new List<AMAMOLOAufgabe>();

                // The absolute path selects only row elements that are direct children of a root
                // element named root, in document order. The list and the insert keep that order.
                // Zero matches yields an empty list and the warning further down.
                foreach (XmlNode lNode in lDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOAufgabe lItem = new AMAMOLOAufgabe();

                    XmlNode lAMAAUAufgabeID = lNode.SelectSingleNode("AMAAUAufgabeID");
                    // Convert.ToInt32 uses the current culture and tolerates surrounding
                    // whitespace. Empty text, as in <AMAAUAufgabeID/>, throws FormatException.
                    lItem.AMAAUAufgabeID = Convert.ToInt32(lAMAAUAufgabeID.InnerText);

                    XmlNode lAMAAUAufgabeZuordnungsTyp = lNode.SelectSingleNode("AMAAUAufgabeZuordnungsTyp");
                    lItem.AMAAUAufgabeZuordnungsTyp = Convert.ToInt32(lAMAAUAufgabeZuordnungsTyp.InnerText);

                    XmlNode lAMAMIMitarbeiterID = lNode.SelectSingleNode("AMAMIMitarbeiterID");
                    // An element without attributes is always parsed as a number. With attributes,
                    // the attribute named exactly "xsi:nil" decides. For example,
                    // <AMAMIMitarbeiterID xsi:nil="true"/> gives null, and
                    // <AMAMIMitarbeiterID>17</AMAMIMitarbeiterID> gives 17.
                    if (lAMAMIMitarbeiterID.Attributes.Count > 0)
                    {
                        if (lAMAMIMitarbeiterID.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAMIMitarbeiterID = null;
                        }
                        else
                        {
                            // Reached when xsi:nil is present with any value other than the exact
                            // lowercase string "true", such as "false" or "True". The text is then
                            // parsed like an unmarked element.
                            lItem.AMAMIMitarbeiterID = Convert.ToInt32(lAMAMIMitarbeiterID.InnerText);
                        }
                    }
                    else
                    {
                        lItem.AMAMIMitarbeiterID = Convert.ToInt32(lAMAMIMitarbeiterID.InnerText);
                    }

                    XmlNode lAMAAUAktivitaet = lNode.SelectSingleNode("AMAAUAktivitaet");
                    // This is taken as raw text with no nil check, so an empty or nil-marked
                    // element is stored as an empty string rather than null.
                    lItem.AMAAUAktivitaet = lAMAAUAktivitaet.InnerText;

                    XmlNode lAMAAUFaelligAm = lNode.SelectSingleNode("AMAAUFaelligAm");
                    if (lAMAAUFaelligAm.Attributes.Count > 0)
                    {
                        if (lAMAAUFaelligAm.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAAUFaelligAm = null;
                        }
                        else
                        {
                            // Unlike the decimal columns in the other methods, dates are parsed
                            // with AALGlobal.GLDefaultCuture. The text must therefore match a date
                            // format that culture accepts.
                            lItem.AMAAUFaelligAm = Convert.ToDateTime(lAMAAUFaelligAm.InnerText, AALGlobal.
                                    GLDefaultCuture);
                        }
                    }
                    else
                    {
                        lItem.AMAAUFaelligAm = Convert.ToDateTime(lAMAAUFaelligAm.InnerText, AALGlobal.
                                    GLDefaultCuture);
                    }

                    XmlNode lAMAAUAufgabeTyp = lNode.SelectSingleNode("AMAAUAufgabeTyp");
                    lItem.AMAAUAufgabeTyp = Convert.ToInt32(lAMAAUAufgabeTyp.InnerText);

                    XmlNode lAMAAUAufgabeErledigt = lNode.SelectSingleNode("AMAAUAufgabeErledigt");
                    // The text is turned into a boolean by the shared AOUTools helper rather than
                    // by Convert.
                    lItem.AMAAUAufgabeErledigt = AOUTools.ConvertStringToBoolean(lAMAAUAufgabeErledigt.InnerText);

                    // A history object is obtained once per row, and its four creator and change
                    // fields are copied onto the item before it joins the list.
                    ADBHistorie lADR = ADBHistorie.SetHistorieForInsert();
                    lItem.AHIErsteller = lADR.AHIErsteller;
                    lItem.AHIErstellDatum = lADR.AHIErstellDatum;
                    lItem.AHIAenderer = lADR.AHIAenderer;
                    lItem.AHIAenderungsDatum = lADR.AHIAenderungsDatum;

                    lList.Add(lItem);
                }
                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Aufgabe einlesen");

                // InsertList is called only with at least one item. A file without matching rows
                // logs a warning and leaves the database untouched.
                if (lList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Aufgabe auf Datenbank speichern");

                    // All collected rows are passed in one call. How they are committed is up to
                    // AMADBLOAufgabe.
                    AMADBLOAufgabe.InsertList(pContextMandantLohn, lList);

                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Aufgabe auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Aufgabe " +
                        "vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Aufgabe " +
                        "gefunden");
            }
        }


        /// <summary>
        /// Diese Methode dient die Initialisierung des Mandanten in neuer Datenbank im Subsystem AMA-Lohnart-Mandant.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergabe des Context Mandant-Lohn.</param>
        public static void InitialisierenMADB_BrirelioDaten_MandantVorerfassungLA(AOMandantLohnContextCore
            pContextMandantLohn)
        {
            // This method follows the same read, map, stamp and insert sequence as the task
            // import. Here each row carries a year, a wage type number and two optional decimals.
            if (pContextMandantLohn != null && AALGlobal.FileExist(AOLOTools.GLXmlFileMandantVorerfassungLAPfadAndName))
            {
                XmlDocument lDocument = new XmlDocument();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mandant-Vorerfassung-LA " +
                    "einlesen");

                StreamReader lStreamReader = new StreamReader(AOLOTools.
                    GLXmlFileMandantVorerfassungLAPfadAndName, Encoding.UTF8, true, 4096);
                lDocument.Load(lStreamReader);

                List<AMAMOLOMandantVorerfassungLA> lList = new List<AMAMOLOMandantVorerfassungLA>();

                foreach (XmlNode lNode in lDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOMandantVorerfassungLA lItem = new AMAMOLOMandantVorerfassungLA();

                    XmlNode lAMAKJJahr = lNode.SelectSingleNode("AMAKJJahr");
                    // Year and wage type number have no nil handling, so both elements must hold
                    // an integer in every row.
                    lItem.AMAKJJahr = Convert.ToInt32(lAMAKJJahr.InnerText);

                    XmlNode lAMALALohnartNr = lNode.SelectSingleNode("AMALALohnartNr");
                    lItem.AMALALohnartNr = Convert.ToInt32(lAMALALohnartNr.InnerText);

                    XmlNode lAMAULMengeBasis = lNode.SelectSingleNode("AMAULMengeBasis");
                    if (lAMAULMengeBasis.Attributes.Count > 0)
                    {
                        if (lAMAULMengeBasis.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAULMengeBasis = null;
                        }
                        else
                        {
                            // The invariant culture makes the point the decimal separator on every
                            // machine, so "12.50" gives 12.50. In that culture the comma is a
                            // group separator, so "12,50" is accepted and gives 1250.
                            lItem.AMAULMengeBasis = Convert.ToDecimal(lAMAULMengeBasis.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        lItem.AMAULMengeBasis = Convert.ToDecimal(lAMAULMengeBasis.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode lAMAULAnsatz = lNode.SelectSingleNode("AMAULAnsatz");
                    if (lAMAULAnsatz.Attributes.Count > 0)
                    {
                        if (lAMAULAnsatz.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAULAnsatz = null;
                        }
                        else
                        {
                            lItem.AMAULAnsatz = Convert.ToDecimal(lAMAULAnsatz.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        lItem.AMAULAnsatz = Convert.ToDecimal(lAMAULAnsatz.InnerText, CultureInfo.InvariantCulture);
                    }

                    // No related wage type object is attached. The row refers to the wage type
                    // only through AMALALohnartNr.
                    lItem.Lohnart = null;

                    // As in the task import, each row gets its own history values from
                    // SetHistorieForInsert.
                    ADBHistorie lADR = ADBHistorie.SetHistorieForInsert();
                    lItem.AHIErsteller = lADR.AHIErsteller;
                    lItem.AHIErstellDatum = lADR.AHIErstellDatum;
                    lItem.AHIAenderer = lADR.AHIAenderer;
                    lItem.AHIAenderungsDatum = lADR.AHIAenderungsDatum;

                    lList.Add(lItem);
                }
                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mandant-Vorerfassung-LA einlesen");

                // The empty-list check keeps InsertList from being called when the file has no
                // rows under /root.
                if (lList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mandant-Vorerfassung-LA auf " +
                        "Datenbank speichern");
                    // The complete list goes to the database in one call, after every row has
                    // parsed without error.
                    AMADBLOMandantVorerfassungLA.InsertList(pContextMandantLohn, lList);

                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mandant-Vorerfassung-LA auf " +
                        "Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mandant-" +
                        "Vorerfassung-LA vorhanden");
                }
            }
            else
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mandant-" +
                    "Vorerfassung-LA gefunden");
            }
        }


        /// <summary>
        /// Diese Methode dient die Initialisierung des Mandanten in neuer Datenbank im Subsystem AMA-Lohnart-Mandant.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergabe des Context Mandant-Lohn.</param>
        public static void InitialisierenMADB_BrirelioDaten_VorerfassungLA(AOMandantLohnContextCore
            pContextMandantLohn)
        {
            // This method follows the same sequence for rows identified by year, period, employee
            // and wage type number. Each row also carries three optional decimals.
            if (pContextMandantLohn != null && AALGlobal.FileExist(AOLOTools.GLXmlFileVorerfassungLAPfadAndName))
            {
                XmlDocument lDocument = new XmlDocument();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Vorerfassung-LA einlesen");

                StreamReader lStreamReader = new StreamReader(AOLOTools.GLXmlFileVorerfassungLAPfadAndName,
                    Encoding.UTF8, true, 4096);
                lDocument.Load(lStreamReader);

                List<AMAMOLOVorerfassungLA> lList = new List<AMAMOLOVorerfassungLA>();

                foreach (XmlNode lNode in lDocument.DocumentElement.SelectNodes("/root/row"))
                {
                    AMAMOLOVorerfassungLA lItem = new AMAMOLOVorerfassungLA();

                    XmlNode lAMAKJJahr = lNode.SelectSingleNode("AMAKJJahr");
                    lItem.AMAKJJahr = Convert.ToInt32(lAMAKJJahr.InnerText);

                    XmlNode lAMAAPPeriodeID = lNode.SelectSingleNode("AMAAPPeriodeID");
                    lItem.AMAAPPeriodeID = Convert.ToInt32(lAMAAPPeriodeID.InnerText);

                    XmlNode lAMAMIMitarbeiterID = lNode.SelectSingleNode("AMAMIMitarbeiterID");
                    // Unlike the task import, the employee ID here has no xsi:nil branch. Every
                    // row must give an integer.
                    lItem.AMAMIMitarbeiterID = Convert.ToInt32(lAMAMIMitarbeiterID.InnerText);

                    XmlNode lAMALALohnartNr = lNode.SelectSingleNode("AMALALohnartNr");
                    lItem.AMALALohnartNr = Convert.ToInt32(lAMALALohnartNr.InnerText);

                    XmlNode lAMAVLMengeBasis = lNode.SelectSingleNode("AMAVLMengeBasis");
                    // Quantity base, rate and amount each accept xsi:nil="true" as "no value". Any
                    // other content must be a decimal with a point as separator.
                    if (lAMAVLMengeBasis.Attributes.Count > 0)
                    {
                        if (lAMAVLMengeBasis.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAVLMengeBasis = null;
                        }
                        else
                        {
                            // The same invariant-culture rule as in the previous method applies to
                            // all three decimals.
                            lItem.AMAVLMengeBasis = Convert.ToDecimal(lAMAVLMengeBasis.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        lItem.AMAVLMengeBasis = Convert.ToDecimal(lAMAVLMengeBasis.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode lAMAVLAnsatz = lNode.SelectSingleNode("AMAVLAnsatz");
                    if (lAMAVLAnsatz.Attributes.Count > 0)
                    {
                        if (lAMAVLAnsatz.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAVLAnsatz = null;
                        }
                        else
                        {
                            // The rate is nil-checked on its own, so a row may carry a quantity
                            // base with a null rate, or the reverse.
                            lItem.AMAVLAnsatz = Convert.ToDecimal(lAMAVLAnsatz.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        lItem.AMAVLAnsatz = Convert.ToDecimal(lAMAVLAnsatz.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode lAMAVLBetrag = lNode.SelectSingleNode("AMAVLBetrag");
                    if (lAMAVLBetrag.Attributes.Count > 0)
                    {
                        if (lAMAVLBetrag.Attributes["xsi:nil"].Value == "true")
                        {
                            lItem.AMAVLBetrag = null;
                        }
                        else
                        {
                            // The amount is taken as written in the file and is not derived from
                            // quantity base and rate. For example, a base of 2 and a rate of 30 do
                            // not fill in 60 when the amount element is nil; it stays null.
                            lItem.AMAVLBetrag = Convert.ToDecimal(lAMAVLBetrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        lItem.AMAVLBetrag = Convert.ToDecimal(lAMAVLBetrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    // Neither related employee nor wage type object is attached. The row refers to
                    // them only through AMAMIMitarbeiterID and AMALALohnartNr.
                    lItem.Mitarbeiter = null;
                    lItem.Lohnart = null;

                    // History values come from a fresh call per row, as in the other two methods.
                    ADBHistorie lADR = ADBHistorie.SetHistorieForInsert();
                    lItem.AHIErsteller = lADR.AHIErsteller;
                    lItem.AHIErstellDatum = lADR.AHIErstellDatum;
                    lItem.AHIAenderer = lADR.AHIAenderer;
                    lItem.AHIAenderungsDatum = lADR.AHIAenderungsDatum;

                    lList.Add(lItem);
                }
                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Vorerfassung-LA einlesen");

                // The database is touched only when at least one row was parsed.
                if (lList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Vorerfassung-LA auf " +
                        "Datenbank speichern");

                    // One call inserts the whole list in file order.
                    AMADBLOVorerfassungLA.InsertList(pContextMandantLohn, lList);

                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Vorerfassung-LA auf Datenbank " +
                        "speichern");
                }
                else
                {
                    // The file exists but holds no /root/row elements, so the import ends with
                    // this warning and nothing is written.
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Vorerfassung-" +
                        "LA vorhanden");
                }
            }
            else
            {
                // Reached when the context is null or the file at
                // GLXmlFileVorerfassungLAPfadAndName does not exist. The same message covers both
                // cases.
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Vorerfassung-" +
                    "LA gefunden");
            }
        }
    }
}
