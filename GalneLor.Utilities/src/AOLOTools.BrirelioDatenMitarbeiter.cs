/*
 * Reads employee test records and their entry/exit records from two XML files and saves them into
 * the client payroll database through the given context. Each of the two public methods follows
 * the same path. It checks the context and the file, loads the whole file into an XmlDocument and
 * maps every /root/row element field by field onto a new model object. It then copies audit values
 * from a fresh insert history, collects the objects in a list and hands the list to one InsertList
 * call. File paths come from static members of the partial class AOLOTools, and progress and skip
 * reasons go to AALGlobalLog.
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
        #region Interface BrireLio

        /// <summary>
        /// BRIRELIO-Testdaten Mitarbeiter aus der XML-Datei einlesen und auf der Datenbank speichern
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext Mandant</param>
        public static void InitialisierenMADB_BrirelioDaten_Mitarbeiter(AOMandantLohnContextCore? pContextMandantLohn)
        {
            // Both conditions must hold. If the context is null or the file check fails, nothing
            // is read and only the "no XML file found" warning at the end is written, so a null
            // context shows up in the log the same way as a missing file.
            if ((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileMitarbeiterPfadAndName))
            {
                // The whole file is parsed into this in-memory tree before any row is mapped; rows
                // are then walked from the tree rather than streamed.
                XmlDocument xmlDoc = new();
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter einlesen");

                // UTF-8 is the fallback decoding, and the true flag turns on byte-order-mark
                // detection, so a file starting with a UTF-16 BOM is decoded as UTF-16 instead;
                // 4096 is the read buffer size. Because the reader already decodes the text, an
                // encoding named in the XML declaration does not change how characters are read.
                StreamReader sreader = new(GLXmlFileMitarbeiterPfadAndName, Encoding.UTF8, true, 4096);
                // Malformed XML throws here, before the list is filled, so no record reaches the
                // database.
                xmlDoc.Load(sreader);

                // All mapped rows are gathered here so the database sees one batch. Any exception
                // while mapping a single row leaves the method before the insert, so one bad row
                // means no rows are written at all.
                List<AMAMOLOMitarbeiter> pLOMitarbeiterList = new();

                // The XPath starts with a slash, so it is evaluated from the document root, not
                // relative to DocumentElement. It only matches row elements that are direct
                // children of a top element named root. For example, a file whose top element is
                // <data> yields zero rows and ends in the "no entries" warning.
                foreach (XmlNode xMitarbeiter in xmlDoc.DocumentElement.SelectNodes("/root/row"))
                {
                    // One new model object per row. Every property below is filled from a child
                    // element looked up by name, so the order of the children inside a row does
                    // not matter.
                    AMAMOLOMitarbeiter pLOMitarbeiter = new();

                    // Every lookup in this loop expects its child element to be present in each
                    // row. A missing element makes SelectSingleNode return null, and reading
                    // InnerText on it throws, which aborts the whole import.
                    XmlNode xmlMitarbeiter_ID = xMitarbeiter.SelectSingleNode("AMAMIMitarbeiterID");
                    // Convert.ToInt32 parses the element text as a whole number using the current
                    // culture. For example, "17" gives 17. An empty element gives "" and throws
                    // FormatException, and text beyond the Int32 range throws OverflowException.
                    pLOMitarbeiter.AMAMIMitarbeiterID = Convert.ToInt32(xmlMitarbeiter_ID.InnerText);

                    XmlNode xmlMitarbeiter_Personalnummer = xMitarbeiter.SelectSingleNode("AMAMIPersonalnummer");
                    pLOMitarbeiter.AMAMIPersonalnummer = Convert.ToInt32(xmlMitarbeiter_Personalnummer.InnerText);

                    XmlNode xmlMitarbeiter_Status = xMitarbeiter.SelectSingleNode("AMAMIStatus");
                    // The text-to-boolean mapping lives in AOUTools.ConvertStringToBoolean; which
                    // texts count as true is decided there, not here.
                    pLOMitarbeiter.AMAMIStatus = AOUTools.ConvertStringToBoolean(xmlMitarbeiter_Status.InnerText);

                    XmlNode xmlMitarbeiter_Verarbeitungssperre = xMitarbeiter.SelectSingleNode("AMAMIVerarbeitungssperre");
                    pLOMitarbeiter.AMAMIVerarbeitungssperre = AOUTools.ConvertStringToBoolean(xmlMitarbeiter_Verarbeitungssperre.InnerText);

                    XmlNode xmlAMAMIAnrede = xMitarbeiter.SelectSingleNode("AMAMIAnrede");
                    pLOMitarbeiter.AMAMIAnrede = Convert.ToInt32(xmlAMAMIAnrede.InnerText);

                    XmlNode xmlAMAMIName = xMitarbeiter.SelectSingleNode("AMAMIName");
                    // Text fields copy InnerText unchanged, so an empty element becomes "" rather
                    // than null, and whitespace inside the element is kept.
                    pLOMitarbeiter.AMAMIName = xmlAMAMIName.InnerText;

                    XmlNode xmlAMAMIVorname = xMitarbeiter.SelectSingleNode("AMAMIVorname");
                    pLOMitarbeiter.AMAMIVorname = xmlAMAMIVorname.InnerText;

                    XmlNode xmlAMAMIZusatz = xMitarbeiter.SelectSingleNode("AMAMIZusatz");
                    pLOMitarbeiter.AMAMIZusatz = xmlAMAMIZusatz.InnerText;

                    XmlNode xmlAMAMIStrasse = xMitarbeiter.SelectSingleNode("AMAMIStrasse");
                    pLOMitarbeiter.AMAMIStrasse = xmlAMAMIStrasse.InnerText;

                    XmlNode xmlAMAMIPostfach = xMitarbeiter.SelectSingleNode("AMAMIPostfach");
                    pLOMitarbeiter.AMAMIPostfach = xmlAMAMIPostfach.InnerText;

                    XmlNode xmlAMAMILokalitaet = xMitarbeiter.SelectSingleNode("AMAMILokalitaet");
                    pLOMitarbeiter.AMAMILokalitaet = xmlAMAMILokalitaet.InnerText;

                    XmlNode xmlAMAMIPlz = xMitarbeiter.SelectSingleNode("AMAMIPlz");
                    pLOMitarbeiter.AMAMIPlz = xmlAMAMIPlz.InnerText;

                    XmlNode xmlAMAMIOrt = xMitarbeiter.SelectSingleNode("AMAMIOrt");
                    pLOMitarbeiter.AMAMIOrt = xmlAMAMIOrt.InnerText;

                    XmlNode xmlAMAMIOrdnungsNrPlz = xMitarbeiter.SelectSingleNode("AMAMIOrdnungsNrPlz");
                    // This is the nillable pattern used for many fields below. If the element
                    // carries any attribute, the xsi:nil attribute is read by its qualified name,
                    // so the prefix in the file must literally be xsi. Only the exact value "true"
                    // counts as nil; "false" or any other value falls through to the numeric
                    // parse.
                    if(xmlAMAMIOrdnungsNrPlz.Attributes.Count > 0)
                    {
                        if(xmlAMAMIOrdnungsNrPlz.Attributes["xsi:nil"].Value == "true")
                        {
                            // Unlike the other nillable fields, a nil postal ordering number is
                            // stored as 0, not null. For example, <AMAMIOrdnungsNrPlz
                            // xsi:nil="true"/> gives 0.
                            pLOMitarbeiter.AMAMIOrdnungsNrPlz = 0;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIOrdnungsNrPlz = Convert.ToInt32(xmlAMAMIOrdnungsNrPlz.InnerText);
                        }
                    }
                    else
                    {
                        // With no attributes at all, the text is parsed directly, so an element
                        // that is empty but not marked nil throws FormatException.
                        pLOMitarbeiter.AMAMIOrdnungsNrPlz = Convert.ToInt32(xmlAMAMIOrdnungsNrPlz.InnerText);
                    }

                    XmlNode xmlAMAMILandCD = xMitarbeiter.SelectSingleNode("AMAMILandCD");
                    pLOMitarbeiter.AMAMILandCD = xmlAMAMILandCD.InnerText;

                    XmlNode xmlAMAMIGeschlecht = xMitarbeiter.SelectSingleNode("AMAMIGeschlecht");
                    pLOMitarbeiter.AMAMIGeschlecht = Convert.ToInt32(xmlAMAMIGeschlecht.InnerText);

                    XmlNode xmlAMAMIGeburtsdatum = xMitarbeiter.SelectSingleNode("AMAMIGeburtsdatum");
                    // Same nil check as above, but a nil birth date is stored as null rather than
                    // a default date.
                    if (xmlAMAMIGeburtsdatum.Attributes.Count > 0)
                    {
                        if (xmlAMAMIGeburtsdatum.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIGeburtsdatum = null;
                        }
                        else
                        {
                            // Dates are parsed with the culture in AALGlobal.GLDefaultCuture, so
                            // the element text must be in a date format that culture accepts; text
                            // it cannot read throws FormatException.
                            pLOMitarbeiter.AMAMIGeburtsdatum = Convert.ToDateTime(xmlAMAMIGeburtsdatum.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        // This branch is reached when the element has no attributes; the date text
                        // is then required and parsed the same way.
                        pLOMitarbeiter.AMAMIGeburtsdatum = Convert.ToDateTime(xmlAMAMIGeburtsdatum.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xmlAMAMIEMailGeschaeft = xMitarbeiter.SelectSingleNode("AMAMIEMailGeschaeft");
                    pLOMitarbeiter.AMAMIEMailGeschaeft = xmlAMAMIEMailGeschaeft.InnerText;

                    XmlNode xmlAMAMIEMailPrivat = xMitarbeiter.SelectSingleNode("AMAMIEMailPrivat");
                    pLOMitarbeiter.AMAMIEMailPrivat = xmlAMAMIEMailPrivat.InnerText;

                    XmlNode xmlAMAMITelefonGeschaeft = xMitarbeiter.SelectSingleNode("AMAMITelefonGeschaeft");
                    pLOMitarbeiter.AMAMITelefonGeschaeft = xmlAMAMITelefonGeschaeft.InnerText;

                    XmlNode xmlAMAMITelefonPrivat = xMitarbeiter.SelectSingleNode("AMAMITelefonPrivat");
                    pLOMitarbeiter.AMAMITelefonPrivat = xmlAMAMITelefonPrivat.InnerText;

                    XmlNode xmlAMAMIMobileGeschaeft = xMitarbeiter.SelectSingleNode("AMAMIMobileGeschaeft");
                    pLOMitarbeiter.AMAMIMobileGeschaeft = xmlAMAMIMobileGeschaeft.InnerText;

                    XmlNode xmlAMAMIMobilePrivat = xMitarbeiter.SelectSingleNode("AMAMIMobilePrivat");
                    pLOMitarbeiter.AMAMIMobilePrivat = xmlAMAMIMobilePrivat.InnerText;

                    // The department ID is nullable: xsi:nil="true" gives null, and any other case
                    // parses the text as an integer.
                    XmlNode xmlAMAMIAbteilungID = xMitarbeiter.SelectSingleNode("AMAMIAbteilungID");
                    if (xmlAMAMIAbteilungID.Attributes.Count > 0)
                    {
                        if (xmlAMAMIAbteilungID.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIAbteilungID = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIAbteilungID = Convert.ToInt32(xmlAMAMIAbteilungID.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIAbteilungID = Convert.ToInt32(xmlAMAMIAbteilungID.InnerText);
                    }

                    XmlNode xmlAMAMIGruppeID = xMitarbeiter.SelectSingleNode("AMAMIGruppeID");
                    if (xmlAMAMIGruppeID.Attributes.Count > 0)
                    {
                        // The null-conditional here lets an element that has attributes but no
                        // xsi:nil attribute fall through to the numeric parse, because a null
                        // value compared with "true" is false. The neighbouring nillable fields
                        // use the plain indexer instead.
                        if (xmlAMAMIGruppeID.Attributes["xsi:nil"]?.Value == "true")
                        {
                            pLOMitarbeiter.AMAMIGruppeID = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIGruppeID = Convert.ToInt32(xmlAMAMIGruppeID.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIGruppeID = Convert.ToInt32(xmlAMAMIGruppeID.InnerText);
                    }

                    // The language code is nillable text: nil gives null, otherwise InnerText is
                    // stored as is, so an empty element without nil gives "".
                    XmlNode xmlAMAMISprachCode = xMitarbeiter.SelectSingleNode("AMAMISprachCode");
                    if (xmlAMAMISprachCode.Attributes.Count > 0)
                    {
                        if (xmlAMAMISprachCode.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMISprachCode = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMISprachCode = xmlAMAMISprachCode.InnerText;
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMISprachCode = xmlAMAMISprachCode.InnerText;
                    }

                    XmlNode xmlAMAMIHeimatort = xMitarbeiter.SelectSingleNode("AMAMIHeimatort");
                    pLOMitarbeiter.AMAMIHeimatort = xmlAMAMIHeimatort.InnerText;

                    XmlNode xmlAMAMIStaatsangehoerigkeitCD = xMitarbeiter.SelectSingleNode("AMAMIStaatsangehoerigkeitCD");
                    pLOMitarbeiter.AMAMIStaatsangehoerigkeitCD = xmlAMAMIStaatsangehoerigkeitCD.InnerText;

                    // The residence category follows the nillable integer pattern: xsi:nil="true"
                    // gives null, and the text "2" gives 2.
                    XmlNode xmlAMAMIAufenthaltsKategorie = xMitarbeiter.SelectSingleNode("AMAMIAufenthaltsKategorie");
                    if (xmlAMAMIAufenthaltsKategorie.Attributes.Count > 0)
                    {
                        if (xmlAMAMIAufenthaltsKategorie.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIAufenthaltsKategorie = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIAufenthaltsKategorie = Convert.ToInt32(xmlAMAMIAufenthaltsKategorie.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIAufenthaltsKategorie = Convert.ToInt32(xmlAMAMIAufenthaltsKategorie.InnerText);
                    }

                    XmlNode xmlAMAMIWohnkantonCD = xMitarbeiter.SelectSingleNode("AMAMIWohnkantonCD");
                    pLOMitarbeiter.AMAMIWohnkantonCD = xmlAMAMIWohnkantonCD.InnerText;

                    XmlNode xmlAMAMISozialversicherungsNr = xMitarbeiter.SelectSingleNode("AMAMISozialversicherungsNr");
                    pLOMitarbeiter.AMAMISozialversicherungsNr = xmlAMAMISozialversicherungsNr.InnerText;

                    XmlNode xmlAMAMIVersicherungsNrUnbekannt = xMitarbeiter.SelectSingleNode("AMAMIVersicherungsNrUnbekannt");
                    // This flag goes through the same boolean conversion as the status fields
                    // above.
                    pLOMitarbeiter.AMAMIVersicherungsNrUnbekannt =  AOUTools.ConvertStringToBoolean(xmlAMAMIVersicherungsNrUnbekannt.InnerText);

                    //NULL nicht funkt.
                    XmlNode xmlAMAMIZivilstand = xMitarbeiter.SelectSingleNode("AMAMIZivilstand");
                    pLOMitarbeiter.AMAMIZivilstand = Convert.ToInt32(xmlAMAMIZivilstand.InnerText);

                    // The date from which the civil status applies is nillable: nil gives null,
                    // and otherwise the text is parsed with AALGlobal.GLDefaultCuture like the
                    // birth date.
                    XmlNode xmlAMAMIZivilstandGueltigAb = xMitarbeiter.SelectSingleNode("AMAMIZivilstandGueltigAb");
                    if (xmlAMAMIZivilstandGueltigAb.Attributes.Count > 0)
                    {
                        if (xmlAMAMIZivilstandGueltigAb.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIZivilstandGueltigAb = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIZivilstandGueltigAb = Convert.ToDateTime(xmlAMAMIZivilstandGueltigAb.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIZivilstandGueltigAb = Convert.ToDateTime(xmlAMAMIZivilstandGueltigAb.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    // The last exit date is nillable in the same way; only xsi:nil="true" yields
                    // null.
                    XmlNode xmlAMAMILetzterAustritt = xMitarbeiter.SelectSingleNode("AMAMILetzterAustritt");
                    if (xmlAMAMILetzterAustritt.Attributes.Count > 0)
                    {
                        if (xmlAMAMILetzterAustritt.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMILetzterAustritt = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMILetzterAustritt = Convert.ToDateTime(xmlAMAMILetzterAustritt.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMILetzterAustritt = Convert.ToDateTime(xmlAMAMILetzterAustritt.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    // The advance wage type number is a nillable integer; nil gives null, and
                    // otherwise the text is parsed as Int32.
                    XmlNode xmlAMAMIVorschussLANr = xMitarbeiter.SelectSingleNode("AMAMIVorschussLANr");
                    if (xmlAMAMIVorschussLANr.Attributes.Count > 0)
                    {
                        if (xmlAMAMIVorschussLANr.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIVorschussLANr = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIVorschussLANr = Convert.ToInt32(xmlAMAMIVorschussLANr.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIVorschussLANr = Convert.ToInt32(xmlAMAMIVorschussLANr.InnerText);
                    }

                    // This flag and the ones after it are each read through
                    // ConvertStringToBoolean, with no nil handling of their own.
                    XmlNode xmlAMAMIQSTPlichtig = xMitarbeiter.SelectSingleNode("AMAMIQSTPlichtig");
                    pLOMitarbeiter.AMAMIQSTPlichtig =  AOUTools.ConvertStringToBoolean(xmlAMAMIQSTPlichtig.InnerText);

                    XmlNode xmlAMAMIAHVSonderfall = xMitarbeiter.SelectSingleNode("AMAMIAHVSonderfall");
                    pLOMitarbeiter.AMAMIAHVSonderfall =  AOUTools.ConvertStringToBoolean(xmlAMAMIAHVSonderfall.InnerText);

                    XmlNode xmlAMAMIALVSonderfall = xMitarbeiter.SelectSingleNode("AMAMIALVSonderfall");
                    pLOMitarbeiter.AMAMIALVSonderfall =  AOUTools.ConvertStringToBoolean(xmlAMAMIALVSonderfall.InnerText);

                    XmlNode xmlAMAMIFAKBefreitePerson = xMitarbeiter.SelectSingleNode("AMAMIFAKBefreitePerson");
                    pLOMitarbeiter.AMAMIFAKBefreitePerson = AOUTools.ConvertStringToBoolean(xmlAMAMIFAKBefreitePerson.InnerText);

                    XmlNode xmlAMAMIUVGVersicherungsumfang = xMitarbeiter.SelectSingleNode("AMAMIUVGVersicherungsumfang");
                    // The accident insurance scope is read as a plain integer with no attribute
                    // check, so the element must hold digits in every row.
                    pLOMitarbeiter.AMAMIUVGVersicherungsumfang = Convert.ToInt32(xmlAMAMIUVGVersicherungsumfang.InnerText);

                    XmlNode xmlAMAMINichtBVGUnterstellt = xMitarbeiter.SelectSingleNode("AMAMINichtBVGUnterstellt");
                    pLOMitarbeiter.AMAMINichtBVGUnterstellt =  AOUTools.ConvertStringToBoolean(xmlAMAMINichtBVGUnterstellt.InnerText);

                    XmlNode xmlAMAMIAlleinerziehend = xMitarbeiter.SelectSingleNode("AMAMIAlleinerziehend");
                    pLOMitarbeiter.AMAMIAlleinerziehend =  AOUTools.ConvertStringToBoolean(xmlAMAMIAlleinerziehend.InnerText);

                    //NULL nicht funkt.
                    XmlNode xmlAMAMIVerwandschaftsgradInhaber = xMitarbeiter.SelectSingleNode("AMAMIVerwandschaftsgradInhaber");
                        // The attributes are not inspected here, so the element needs numeric text
                        // in every row; an element with xsi:nil="true" has empty text and fails to
                        // convert.
                        pLOMitarbeiter.AMAMIVerwandschaftsgradInhaber = Convert.ToInt32(xmlAMAMIVerwandschaftsgradInhaber.InnerText);

                    // The employment degree is a nillable whole number. The text "80" gives 80,
                    // while "80.5" throws, because Convert.ToInt32 on a string accepts integers
                    // only.
                    XmlNode xmlAMAMIBeschaeftigungsGrad = xMitarbeiter.SelectSingleNode("AMAMIBeschaeftigungsGrad");
                    if (xmlAMAMIBeschaeftigungsGrad.Attributes.Count > 0)
                    {
                        if (xmlAMAMIBeschaeftigungsGrad.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIBeschaeftigungsGrad = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIBeschaeftigungsGrad = Convert.ToInt32(xmlAMAMIBeschaeftigungsGrad.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIBeschaeftigungsGrad = Convert.ToInt32(xmlAMAMIBeschaeftigungsGrad.InnerText);
                    }

                    // The weekly hours are a nillable decimal read with the invariant culture, so
                    // a dot is the decimal separator whatever the machine culture is. For example,
                    // "42.5" gives 42.5.
                    XmlNode xmlAMAMIIndivArbeitsZeitProWoche = xMitarbeiter.SelectSingleNode("AMAMIIndivArbeitsZeitProWoche");
                    if (xmlAMAMIIndivArbeitsZeitProWoche.Attributes.Count > 0)
                    {
                        if (xmlAMAMIIndivArbeitsZeitProWoche.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIIndivArbeitsZeitProWoche = null;
                        }
                        else
                        {
                            // This decimal conversion, like the one in the no-attribute branch,
                            // depends on the invariant culture, so changing it to the current
                            // culture would change how separators are read.
                            pLOMitarbeiter.AMAMIIndivArbeitsZeitProWoche = Convert.ToDecimal(xmlAMAMIIndivArbeitsZeitProWoche.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIIndivArbeitsZeitProWoche = Convert.ToDecimal(xmlAMAMIIndivArbeitsZeitProWoche.InnerText, CultureInfo.InvariantCulture);
                    }

                    // Lessons per week follow the nillable integer pattern; a nil element gives
                    // null.
                    XmlNode xmlAMAMIIndivLektionenProWoche = xMitarbeiter.SelectSingleNode("AMAMIIndivLektionenProWoche");
                    if (xmlAMAMIIndivLektionenProWoche.Attributes.Count > 0)
                    {
                        if (xmlAMAMIIndivLektionenProWoche.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIIndivLektionenProWoche = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIIndivLektionenProWoche = Convert.ToInt32(xmlAMAMIIndivLektionenProWoche.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIIndivLektionenProWoche = Convert.ToInt32(xmlAMAMIIndivLektionenProWoche.InnerText);
                    }

                    // Holidays per year follow the same pattern. For example, "25" gives 25, and
                    // nil gives null.
                    XmlNode xmlAMAMIFerientagProJahr = xMitarbeiter.SelectSingleNode("AMAMIFerientagProJahr");
                    if (xmlAMAMIFerientagProJahr.Attributes.Count > 0)
                    {
                        if (xmlAMAMIFerientagProJahr.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIFerientagProJahr = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIFerientagProJahr = Convert.ToInt32(xmlAMAMIFerientagProJahr.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIFerientagProJahr = Convert.ToInt32(xmlAMAMIFerientagProJahr.InnerText);
                    }

                    // The workplace ID is nillable; nil gives null, and otherwise the text is
                    // parsed as Int32.
                    XmlNode xmlAMAMIArbeitsstaetteID = xMitarbeiter.SelectSingleNode("AMAMIArbeitsstaetteID");
                    if (xmlAMAMIArbeitsstaetteID.Attributes.Count > 0)
                    {
                        if (xmlAMAMIArbeitsstaetteID.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIArbeitsstaetteID = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIArbeitsstaetteID = Convert.ToInt32(xmlAMAMIArbeitsstaetteID.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIArbeitsstaetteID = Convert.ToInt32(xmlAMAMIArbeitsstaetteID.InnerText);
                    }

                    //NULL nicht funkt.
                    XmlNode xmlAMAMIArbeitsvertrag = xMitarbeiter.SelectSingleNode("AMAMIArbeitsvertrag");
                    // The contract type is read without any nil check, so the element needs a
                    // numeric value in every row.
                    pLOMitarbeiter.AMAMIArbeitsvertrag = Convert.ToInt32(xmlAMAMIArbeitsvertrag.InnerText);

                    // This is a boolean flag converted like the others.
                    XmlNode xmlAMAMILandwirtschaftlicherAngestellter = xMitarbeiter.SelectSingleNode("AMAMILandwirtschaftlicherAngestellter");
                    pLOMitarbeiter.AMAMILandwirtschaftlicherAngestellter =  AOUTools.ConvertStringToBoolean(xmlAMAMILandwirtschaftlicherAngestellter.InnerText);

                    //NULL nicht funkt.
                    XmlNode xmlAMAMIAusbildung = xMitarbeiter.SelectSingleNode("AMAMIAusbildung");
                        // Training is read as an integer without an attribute check; the element
                        // must contain digits.
                        pLOMitarbeiter.AMAMIAusbildung = Convert.ToInt32(xmlAMAMIAusbildung.InnerText);

                    //NULL nicht funkt.
                    XmlNode xmlAMAMIBeruflicheStellung = xMitarbeiter.SelectSingleNode("AMAMIBeruflicheStellung");
                    // The occupational position is also a required integer with no nil handling.
                    pLOMitarbeiter.AMAMIBeruflicheStellung = Convert.ToInt32(xmlAMAMIBeruflicheStellung.InnerText);

                    XmlNode xmlAMAMIBeruf = xMitarbeiter.SelectSingleNode("AMAMIBeruf");
                    // The occupation is free text copied unchanged, so empty stays "".
                    pLOMitarbeiter.AMAMIBeruf = xmlAMAMIBeruf.InnerText;

                    XmlNode xmlAMAMILohnausweisRenten = xMitarbeiter.SelectSingleNode("AMAMILohnausweisRenten");
                    // This salary certificate field is a required integer; the element has no nil
                    // branch.
                    pLOMitarbeiter.AMAMILohnausweisRenten = Convert.ToInt32(xmlAMAMILohnausweisRenten.InnerText);

                    XmlNode xmlAMAMILohnausweisSprache = xMitarbeiter.SelectSingleNode("AMAMILohnausweisSprache");
                    // The salary certificate language is stored as raw text, not converted or
                    // validated here.
                    pLOMitarbeiter.AMAMILohnausweisSprache = xmlAMAMILohnausweisSprache.InnerText;

                    XmlNode xmlAMAMIBedingungenRz52Definition = xMitarbeiter.SelectSingleNode("AMAMIBedingungenRz52Definition");
                    // The definition code is a required integer, while the compliance value on the
                    // next field is nillable.
                    pLOMitarbeiter.AMAMIBedingungenRz52Definition = Convert.ToInt32(xmlAMAMIBedingungenRz52Definition.InnerText);

                    // The compliance value follows the nillable integer pattern: xsi:nil="true"
                    // gives null, and "1" gives 1.
                    XmlNode xmlAMAMIBedingungenRz52Eingehalten = xMitarbeiter.SelectSingleNode("AMAMIBedingungenRz52Eingehalten");
                    if (xmlAMAMIBedingungenRz52Eingehalten.Attributes.Count > 0)
                    {
                        if (xmlAMAMIBedingungenRz52Eingehalten.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiter.AMAMIBedingungenRz52Eingehalten = null;
                        }
                        else
                        {
                            pLOMitarbeiter.AMAMIBedingungenRz52Eingehalten = Convert.ToInt32(xmlAMAMIBedingungenRz52Eingehalten.InnerText);
                        }
                    }
                    else
                    {
                        pLOMitarbeiter.AMAMIBedingungenRz52Eingehalten = Convert.ToInt32(xmlAMAMIBedingungenRz52Eingehalten.InnerText);
                    }

                    // This flag and the ones that follow are each converted with
                    // ConvertStringToBoolean; none of them has nil handling.
                    XmlNode xmlAMAMIEffektiveSpesenExpatriate = xMitarbeiter.SelectSingleNode("AMAMIEffektiveSpesenExpatriate");
                    pLOMitarbeiter.AMAMIEffektiveSpesenExpatriate =  AOUTools.ConvertStringToBoolean(xmlAMAMIEffektiveSpesenExpatriate.InnerText);

                    XmlNode xmlAMAMIUnentgeldlicheBefoerderung = xMitarbeiter.SelectSingleNode("AMAMIUnentgeldlicheBefoerderung");
                    pLOMitarbeiter.AMAMIUnentgeldlicheBefoerderung = AOUTools.ConvertStringToBoolean(xmlAMAMIUnentgeldlicheBefoerderung.InnerText);

                    XmlNode xmlAMAMIKantinenverpflegung = xMitarbeiter.SelectSingleNode("AMAMIKantinenverpflegung");
                    pLOMitarbeiter.AMAMIKantinenverpflegung =  AOUTools.ConvertStringToBoolean(xmlAMAMIKantinenverpflegung.InnerText);

                    XmlNode xmlAMAMIPrivatanteilGeschaeftswagen = xMitarbeiter.SelectSingleNode("AMAMIPrivatanteilGeschaeftswagen");
                    pLOMitarbeiter.AMAMIPrivatanteilGeschaeftswagen = AOUTools.ConvertStringToBoolean(xmlAMAMIPrivatanteilGeschaeftswagen.InnerText);

                    XmlNode xmlAMAMIBezahltPrivatanteilGeschaeftswagen = xMitarbeiter.SelectSingleNode("AMAMIBezahltPrivatanteilGeschaeftswagen");
                    pLOMitarbeiter.AMAMIBezahltPrivatanteilGeschaeftswagen =  AOUTools.ConvertStringToBoolean(xmlAMAMIBezahltPrivatanteilGeschaeftswagen.InnerText);

                    XmlNode xmlAMAMIOhneSteuerbaresEinkommen = xMitarbeiter.SelectSingleNode("AMAMIOhneSteuerbaresEinkommen");
                    pLOMitarbeiter.AMAMIOhneSteuerbaresEinkommen = AOUTools.ConvertStringToBoolean(xmlAMAMIOhneSteuerbaresEinkommen.InnerText);

                    XmlNode xmlAMAMIAnwartschaftlicheRechte = xMitarbeiter.SelectSingleNode("AMAMIAnwartschaftlicheRechte");
                    pLOMitarbeiter.AMAMIAnwartschaftlicheRechte =  AOUTools.ConvertStringToBoolean(xmlAMAMIAnwartschaftlicheRechte.InnerText);

                    XmlNode xmlAMAMIVeraeusserungssperre = xMitarbeiter.SelectSingleNode("AMAMIVeraeusserungssperre");
                    pLOMitarbeiter.AMAMIVeraeusserungssperre =  AOUTools.ConvertStringToBoolean(xmlAMAMIVeraeusserungssperre.InnerText);

                    XmlNode xmlAMAMINichtBewertbareOptionen = xMitarbeiter.SelectSingleNode("AMAMINichtBewertbareOptionen");
                    pLOMitarbeiter.AMAMINichtBewertbareOptionen =  AOUTools.ConvertStringToBoolean(xmlAMAMINichtBewertbareOptionen.InnerText);

                    XmlNode xmlAMAMIGesperrteOptionen = xMitarbeiter.SelectSingleNode("AMAMIGesperrteOptionen");
                    pLOMitarbeiter.AMAMIGesperrteOptionen = AOUTools.ConvertStringToBoolean(xmlAMAMIGesperrteOptionen.InnerText);

                    XmlNode xmlAMAMIBeteiligungDrittgesellschaft = xMitarbeiter.SelectSingleNode("AMAMIBeteiligungDrittgesellschaft");
                    pLOMitarbeiter.AMAMIBeteiligungDrittgesellschaft =  AOUTools.ConvertStringToBoolean(xmlAMAMIBeteiligungDrittgesellschaft.InnerText);

                    XmlNode xmlAMAMINameDrittgesellschaft = xMitarbeiter.SelectSingleNode("AMAMINameDrittgesellschaft");
                    // The third-party company name is free text; empty stays "".
                    pLOMitarbeiter.AMAMINameDrittgesellschaft = xmlAMAMINameDrittgesellschaft.InnerText;

                    XmlNode xmlAMAMIKinderzulagenDirektAusgleichskasse = xMitarbeiter.SelectSingleNode("AMAMIKinderzulagenDirektAusgleichskasse");
                    pLOMitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse =  AOUTools.ConvertStringToBoolean(xmlAMAMIKinderzulagenDirektAusgleichskasse.InnerText);

                    // The amount is parsed with the invariant culture. For example, "1250.50"
                    // gives 1250.50 regardless of the regional settings of the machine.
                    XmlNode xmlAMAMIKinderzulageBetrag = xMitarbeiter.SelectSingleNode("AMAMIKinderzulageBetrag");
                    // This amount has no nil handling, so an empty element throws.
                    pLOMitarbeiter.AMAMIKinderzulageBetrag = Convert.ToDecimal(xmlAMAMIKinderzulageBetrag.InnerText, CultureInfo.InvariantCulture);

                    XmlNode xmlAMAMIUmzugskostenDurchArbeitgeber = xMitarbeiter.SelectSingleNode("AMAMIUmzugskostenDurchArbeitgeber");
                    pLOMitarbeiter.AMAMIUmzugskostenDurchArbeitgeber =  AOUTools.ConvertStringToBoolean(xmlAMAMIUmzugskostenDurchArbeitgeber.InnerText);

                    // Like the child allowance amount, the relocation cost amount is parsed as an
                    // invariant-culture decimal.
                    XmlNode xmlAMAMIUmzugskostenBetrag = xMitarbeiter.SelectSingleNode("AMAMIUmzugskostenBetrag");
                    // This amount has no nil handling, so an empty element throws.
                    pLOMitarbeiter.AMAMIUmzugskostenBetrag = Convert.ToDecimal(xmlAMAMIUmzugskostenBetrag.InnerText, CultureInfo.InvariantCulture);

                    XmlNode xmlAMAMISpesenreglement = xMitarbeiter.SelectSingleNode("AMAMISpesenreglement");
                    pLOMitarbeiter.AMAMISpesenreglement =  AOUTools.ConvertStringToBoolean(xmlAMAMISpesenreglement.InnerText);

                    XmlNode xmlAMAMIPrivatGeschaeftswagen = xMitarbeiter.SelectSingleNode("AMAMIPrivatGeschaeftswagen");
                    pLOMitarbeiter.AMAMIPrivatGeschaeftswagen =  AOUTools.ConvertStringToBoolean(xmlAMAMIPrivatGeschaeftswagen.InnerText);

                    XmlNode xmlAMAMIMitarbeiterbeteiligung = xMitarbeiter.SelectSingleNode("AMAMIMitarbeiterbeteiligung");
                    pLOMitarbeiter.AMAMIMitarbeiterbeteiligung = AOUTools.ConvertStringToBoolean(xmlAMAMIMitarbeiterbeteiligung.InnerText);

                    // The further fringe benefit texts and the two certificate remarks are copied
                    // verbatim from the file.
                    XmlNode xmlAMAMIWeitereGehaltsnebenleistung1 = xMitarbeiter.SelectSingleNode("AMAMIWeitereGehaltsnebenleistung1");
                    pLOMitarbeiter.AMAMIWeitereGehaltsnebenleistung1 = xmlAMAMIWeitereGehaltsnebenleistung1.InnerText;

                    XmlNode xmlAMAMIWeitereGehaltsnebenleistung2 = xMitarbeiter.SelectSingleNode("AMAMIWeitereGehaltsnebenleistung2");
                    pLOMitarbeiter.AMAMIWeitereGehaltsnebenleistung2 = xmlAMAMIWeitereGehaltsnebenleistung2.InnerText;

                    XmlNode xmlAMAMILohnausweisBemerkung1 = xMitarbeiter.SelectSingleNode("AMAMILohnausweisBemerkung1");
                    pLOMitarbeiter.AMAMILohnausweisBemerkung1 = xmlAMAMILohnausweisBemerkung1.InnerText;

                    XmlNode xmlAMAMILohnausweisBemerkung2 = xMitarbeiter.SelectSingleNode("AMAMILohnausweisBemerkung2");
                    pLOMitarbeiter.AMAMILohnausweisBemerkung2 = xmlAMAMILohnausweisBemerkung2.InnerText;

                    // The photo and the general remark are not read from the file. Every imported
                    // employee starts with no photo and an empty remark, whatever the XML
                    // contains.
                    pLOMitarbeiter.AMAMIFoto = null;
                    pLOMitarbeiter.AMAMIBemerkung = "";

                    // A fresh history object is created for each row, and its creator, creation
                    // date, changer and change date are copied onto the record. Each row therefore
                    // gets the values SetHistorieForInsert returns at the moment that row is
                    // mapped.
                    ADBHistorie pADBHistorie = ADBHistorie.SetHistorieForInsert();
                    pLOMitarbeiter.AHIErsteller = pADBHistorie.AHIErsteller;
                    pLOMitarbeiter.AHIErstellDatum = pADBHistorie.AHIErstellDatum;
                    pLOMitarbeiter.AHIAenderer = pADBHistorie.AHIAenderer;
                    pLOMitarbeiter.AHIAenderungsDatum = pADBHistorie.AHIAenderungsDatum;

                    // The record is only added after all its fields converted without error.
                    pLOMitarbeiterList.Add(pLOMitarbeiter);
                }

                // This is logged after every row has been mapped and before anything is written,
                // so a failure after this line comes from the database step.
                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter einlesen");

                // An empty list skips the database call entirely. This happens when the file
                // contains no /root/row elements.
                if (pLOMitarbeiterList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter auf Datenbank speichern");
                    // The whole list is written in one InsertList call through the caller's
                    // context; what the true argument controls is decided inside InsertList.
                    AMADBLOMitarbeiter.InsertList(pContextMandantLohn, pLOMitarbeiterList, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter auf Datenbank speichern");
                }
                else
                {
                    // The file existed and parsed, but no row matched, so only a warning is logged
                    // and the method returns normally.
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter vorhanden");
                }
            }
            else
            {
                // Reached when the context is null or the employee file path from
                // GLXmlFileMitarbeiterPfadAndName is not found.
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter gefunden");
            }
        }

        /// <summary>
        /// BRIRELIO-Testdaten Mitarbeiter Ein-Austritt aus der XML-Datei einlesen und auf der Datenbank speichern
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext Mandant</param>
        public static void InitialisierenMADB_BrirelioDaten_MitarbeiterEinAustritt(AOMandantLohnContextCore? pContextMandantLohn)
        {
            // This is the same guard as the employee import, but for the entry/exit file. A null
            // context or a missing file skips all work and logs a warning.
            if ((pContextMandantLohn != null) && AALGlobal.FileExist(GLXmlFileMitarbeiterEinAustittPfadAndName))
            {
                XmlDocument xmlDoc = new();
                // The log texts here match those of the employee import, so both imports produce
                // lines that read alike.
                AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Mitarbeiter einlesen");

                // The reader settings are the same as for the employee file: UTF-8 fallback, BOM
                // detection on and a 4096 buffer.
                StreamReader sreader = new(GLXmlFileMitarbeiterEinAustittPfadAndName, Encoding.UTF8, true, 4096);
                // The whole document is parsed here; invalid XML throws before any record is
                // built.
                xmlDoc.Load(sreader);

                // Entry/exit records are collected for one batch insert; any conversion error in a
                // row leaves the method before anything is saved.
                List<AMAMOLOMitarbeiterEinAustritt> pLOMitarbeiterEinAustrittList = new();

                // This is the same absolute XPath as above, so only row children of a top element
                // named root are read.
                foreach (XmlNode xMitarbeiter in xmlDoc.DocumentElement.SelectNodes("/root/row"))
                {
                    // One entry/exit record per row, filled by element name like the employee
                    // records.
                    AMAMOLOMitarbeiterEinAustritt pLOMitarbeiterEinAustritt = new();

                    XmlNode xmlMitarbeiter_ID = xMitarbeiter.SelectSingleNode("AMAMIMitarbeiterID");
                    // The employee ID is taken from the row as is; this method does not look it up
                    // among existing employees.
                    pLOMitarbeiterEinAustritt.AMAMIMitarbeiterID = Convert.ToInt32(xmlMitarbeiter_ID.InnerText);

                    XmlNode xmlMitarbeiterEinAustritt_ID = xMitarbeiter.SelectSingleNode("AMAAEEinAustrittID");
                    // The entry/exit ID is a required integer. An empty or missing element stops
                    // the import.
                    pLOMitarbeiterEinAustritt.AMAAEEinAustrittID = Convert.ToInt32(xmlMitarbeiterEinAustritt_ID.InnerText);

                    // The entry date is nillable: xsi:nil="true" gives null, and other text is
                    // parsed with AALGlobal.GLDefaultCuture.
                    XmlNode xmlAMAAEDatumEintritt = xMitarbeiter.SelectSingleNode("AMAAEDatumEintritt");
                    if (xmlAMAAEDatumEintritt.Attributes.Count > 0)
                    {
                        if (xmlAMAAEDatumEintritt.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiterEinAustritt.AMAAEDatumEintritt = null;
                        }
                        else
                        {
                            // Text that the configured culture cannot read as a date throws
                            // FormatException here.
                            pLOMitarbeiterEinAustritt.AMAAEDatumEintritt = Convert.ToDateTime(xmlAMAAEDatumEintritt.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        pLOMitarbeiterEinAustritt.AMAAEDatumEintritt = Convert.ToDateTime(xmlAMAAEDatumEintritt.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    // The exit date uses the same nil rule, so a row can carry an entry date with
                    // a null exit date.
                    XmlNode xmlAMAAEDatumAustritt = xMitarbeiter.SelectSingleNode("AMAAEDatumAustritt");
                    if (xmlAMAAEDatumAustritt.Attributes.Count > 0)
                    {
                        if (xmlAMAAEDatumAustritt.Attributes["xsi:nil"].Value == "true")
                        {
                            pLOMitarbeiterEinAustritt.AMAAEDatumAustritt = null;
                        }
                        else
                        {
                            pLOMitarbeiterEinAustritt.AMAAEDatumAustritt = Convert.ToDateTime(xmlAMAAEDatumAustritt.InnerText, AALGlobal.GLDefaultCuture);
                        }
                    }
                    else
                    {
                        pLOMitarbeiterEinAustritt.AMAAEDatumAustritt = Convert.ToDateTime(xmlAMAAEDatumAustritt.InnerText, AALGlobal.GLDefaultCuture);
                    }

                    XmlNode xmlAMAAEBemerkung = xMitarbeiter.SelectSingleNode("AMAAEBemerkung");
                    // The remark is copied as raw text; an empty element becomes "" rather than
                    // null.
                    pLOMitarbeiterEinAustritt.AMAAEBemerkung = xmlAMAAEBemerkung.InnerText;

                    // As with employees, each record gets audit values from its own new history
                    // object.
                    ADBHistorie pADBHistorie = ADBHistorie.SetHistorieForInsert();
                    pLOMitarbeiterEinAustritt.AHIErsteller = pADBHistorie.AHIErsteller;
                    pLOMitarbeiterEinAustritt.AHIErstellDatum = pADBHistorie.AHIErstellDatum;
                    pLOMitarbeiterEinAustritt.AHIAenderer = pADBHistorie.AHIAenderer;
                    pLOMitarbeiterEinAustritt.AHIAenderungsDatum = pADBHistorie.AHIAenderungsDatum;

                    // Only fully converted records reach the list.
                    pLOMitarbeiterEinAustrittList.Add(pLOMitarbeiterEinAustritt);
                }

                // This is logged once all rows are mapped and before any database work.
                AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Mitarbeiter einlesen");

                // With no matching rows, the insert is skipped and a warning is logged instead.
                if (pLOMitarbeiterEinAustrittList.Count > 0)
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Start BRIRELIO-Testdaten-Mitarbeiter auf Datenbank speichern");
                    // The batch goes to the entry/exit data class in one call, with the same true
                    // argument as the employee import.
                    AMADBLOMitarbeiterEinAustritt.InsertList(pContextMandantLohn, pLOMitarbeiterEinAustrittList, true);
                    AALGlobalLog.Write(TraceLevel.Info, "Ende BRIRELIO-Testdaten-Mitarbeiter auf Datenbank speichern");
                }
                else
                {
                    // This warning is written when the file parsed but contained no /root/row
                    // elements.
                    AALGlobalLog.Write(TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Mitarbeiter vorhanden");
                }
            }
            else
            {
                // Reached when the context is null or the entry/exit file path from
                // GLXmlFileMitarbeiterEinAustittPfadAndName does not exist.
                AALGlobalLog.Write(TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Mitarbeiter gefunden");
            }
        }

        #endregion
    }
}
