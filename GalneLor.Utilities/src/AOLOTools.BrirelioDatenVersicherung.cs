/*
 * Loads two XML test-data files of insurance records into the payroll database of a client
 * context: one holds insurance master rows and the other holds their detail rows. Each method
 * checks the context and the file, parses the whole document and walks every /root/row element. It
 * copies each named child element into a model object, converting numbers and flags and honouring
 * xsi:nil on nullable fields, and stamps the audit fields from ADBHistorie. The collected list is
 * written in one InsertList call only after every row has parsed, so an exception in any row
 * leaves the database untouched. Progress, empty files and missing files are reported through
 * AALGlobalLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

using System.Windows;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Dialogs;
using System.Net.Mail;
using System.Xml;
using System.Globalization;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        #region "Allgemein"

        /// <summary>
        /// Reads the insurance XML file and inserts one AMAMOLOVersicherung per row element. Every
        /// row must contain every element read below. SelectSingleNode returns null for an absent
        /// element, and the next InnerText or Attributes access then throws NullReferenceException.
        /// No exception is caught here, so it leaves the method before InsertList and nothing from
        /// the file is stored. A null context or an absent file only logs a warning and returns.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_Versicherung(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Both conditions are tested together, so a null context also takes the else branch
            // and logs the missing-file warning; neither case raises an exception.
            if (pContextMandantLohn != null && GalneLor.Global.AALGlobal.FileExist(GLXmlFileVersicherungPfadAndName))
            {
                // The document is built in memory and lives only for this call; nothing parsed
                // here is kept between calls.
                XmlDocument subXMLFileVersicherung = new XmlDocument();
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Versicherung einlesen");

                // The reader is given UTF-8, but because byte-order-mark detection is switched on,
                // a UTF-16 or UTF-32 mark at the start of the file takes precedence. Decoding is
                // done by this reader, so the encoding named in the XML declaration does not
                // decide how the bytes are read.
                StreamReader objStreamReader = new StreamReader(GLXmlFileVersicherungPfadAndName, Encoding.UTF8, true, 4096);
                // Load parses the entire file at once and throws XmlException on malformed XML,
                // which again happens before any insert.
                subXMLFileVersicherung.Load(objStreamReader);
                List<GalneLor.Model.AMAMOLOVersicherung> lstMOLOVersicherung = new List<GalneLor.Model.AMAMOLOVersicherung>();
                // The context is used only once more, for the final InsertList call after all rows
                // have been read.
                AOMandantLohnContextCore subContextMandantLohn = pContextMandantLohn;

                // The XPath begins with a slash, so it is evaluated from the document root
                // whatever node it is called on. The root element must be named root, and only its
                // direct row children are taken. For example,
                // <root><row>…</row><row>…</row></root> yields two objects, while a different root
                // name yields an empty list.
                XmlNodeList subXnlVersicherung = subXMLFileVersicherung.DocumentElement.SelectNodes("/root/row");
                // Each row becomes exactly one model object, in file order; duplicate rows are not
                // detected here and are passed to InsertList as they stand.
                foreach (XmlNode subXnNode in subXnlVersicherung)
                {
                    GalneLor.Model.AMAMOLOVersicherung subMOLOVersicherung = new GalneLor.Model.AMAMOLOVersicherung();

                    // Integer fields use Convert.ToInt32(string), which accepts surrounding white
                    // space but throws FormatException on empty text. An empty <AMAKJJahr/>
                    // therefore aborts the whole import, and a value outside the Int32 range
                    // throws OverflowException.
                    XmlNode subXnNodeAMAKJJahr = subXnNode.SelectSingleNode("AMAKJJahr");
                    subMOLOVersicherung.AMAKJJahr = Convert.ToInt32(subXnNodeAMAKJJahr.InnerText);
                    XmlNode subXnNodeAMAVEVersicherungID = subXnNode.SelectSingleNode("AMAVEVersicherungID");
                    subMOLOVersicherung.AMAVEVersicherungID = Convert.ToInt32(subXnNodeAMAVEVersicherungID.InnerText);
                    XmlNode subXnNodeAMAVEVersicherungsArt = subXnNode.SelectSingleNode("AMAVEVersicherungsArt");
                    subMOLOVersicherung.AMAVEVersicherungsArt = Convert.ToInt32(subXnNodeAMAVEVersicherungsArt.InnerText);
                    XmlNode subXnNodeAMAVEVersichererNr = subXnNode.SelectSingleNode("AMAVEVersichererNr");
                    // String fields take InnerText unchanged. An empty element gives an empty
                    // string rather than null, and an xsi:nil attribute on a string element is
                    // ignored, so it also yields an empty string.
                    subMOLOVersicherung.AMAVEVersichererNr = subXnNodeAMAVEVersichererNr.InnerText;
                    XmlNode subXnNodeAMAVESubNr = subXnNode.SelectSingleNode("AMAVESubNr");
                    subMOLOVersicherung.AMAVESubNr = subXnNodeAMAVESubNr.InnerText;
                    XmlNode subXnNodeAMAVEVertragsNr = subXnNode.SelectSingleNode("AMAVEVertragsNr");
                    subMOLOVersicherung.AMAVEVertragsNr = subXnNodeAMAVEVertragsNr.InnerText;
                    XmlNode subXnNodeAMAVEMitgliedNr = subXnNode.SelectSingleNode("AMAVEMitgliedNr");
                    subMOLOVersicherung.AMAVEMitgliedNr = subXnNodeAMAVEMitgliedNr.InnerText;
                    XmlNode subXnNodeAMAVEKundenNr = subXnNode.SelectSingleNode("AMAVEKundenNr");
                    subMOLOVersicherung.AMAVEKundenNr = subXnNodeAMAVEKundenNr.InnerText;
                    XmlNode subXnNodeAMAVEName = subXnNode.SelectSingleNode("AMAVEName");
                    subMOLOVersicherung.AMAVEName = subXnNodeAMAVEName.InnerText;
                    XmlNode subXnNodeAMAVEZusatz = subXnNode.SelectSingleNode("AMAVEZusatz");
                    subMOLOVersicherung.AMAVEZusatz = subXnNodeAMAVEZusatz.InnerText;
                    XmlNode subXnNodeAMAVEStrasse = subXnNode.SelectSingleNode("AMAVEStrasse");
                    subMOLOVersicherung.AMAVEStrasse = subXnNodeAMAVEStrasse.InnerText;
                    XmlNode subXnNodeAMAVEPostfach = subXnNode.SelectSingleNode("AMAVEPostfach");
                    subMOLOVersicherung.AMAVEPostfach = subXnNodeAMAVEPostfach.InnerText;
                    XmlNode subXnNodeAMAVELokalitaet = subXnNode.SelectSingleNode("AMAVELokalitaet");
                    subMOLOVersicherung.AMAVELokalitaet = subXnNodeAMAVELokalitaet.InnerText;
                    XmlNode subXnNodeAMAVEPlz = subXnNode.SelectSingleNode("AMAVEPlz");
                    subMOLOVersicherung.AMAVEPlz = subXnNodeAMAVEPlz.InnerText;
                    XmlNode subXnNodeAMAVEOrt = subXnNode.SelectSingleNode("AMAVEOrt");
                    subMOLOVersicherung.AMAVEOrt = subXnNodeAMAVEOrt.InnerText;
                    XmlNode subXnNodeAMAVEOrdnungsNrPlz = subXnNode.SelectSingleNode("AMAVEOrdnungsNrPlz");
                    // An element counts as nil only when it carries at least one attribute and
                    // xsi:nil is among them with the exact text "true". If any attribute is
                    // present, xsi:nil must be one of them: the indexer looks it up by the
                    // qualified name xsi:nil, returns null when it is missing, and .Value then
                    // throws. A value such as "1" or "True" is not matched, so the empty text is
                    // parsed and throws FormatException.
                    if (subXnNodeAMAVEOrdnungsNrPlz.Attributes.Count > 0)
                    {
                        // Unlike the other nil-aware fields, a nil value here is stored as 0, not
                        // null, so a stored 0 can come from either a literal 0 or a nil element.
                        if (subXnNodeAMAVEOrdnungsNrPlz.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEOrdnungsNrPlz = 0;
                        else
                            subMOLOVersicherung.AMAVEOrdnungsNrPlz = Convert.ToInt32(subXnNodeAMAVEOrdnungsNrPlz.InnerText);
                    }
                    else
                        subMOLOVersicherung.AMAVEOrdnungsNrPlz = Convert.ToInt32(subXnNodeAMAVEOrdnungsNrPlz.InnerText);
                    XmlNode subXnNodeAMAVELandCD = subXnNode.SelectSingleNode("AMAVELandCD");
                    subMOLOVersicherung.AMAVELandCD = subXnNodeAMAVELandCD.InnerText;
                    XmlNode subXnNodeAMAVESachbearbeiterName = subXnNode.SelectSingleNode("AMAVESachbearbeiterName");
                    subMOLOVersicherung.AMAVESachbearbeiterName = subXnNodeAMAVESachbearbeiterName.InnerText;
                    XmlNode subXnNodeAMAVESachbearbeiterTelefon = subXnNode.SelectSingleNode("AMAVESachbearbeiterTelefon");
                    subMOLOVersicherung.AMAVESachbearbeiterTelefon = subXnNodeAMAVESachbearbeiterTelefon.InnerText;
                    XmlNode subXnNodeAMAVESachbearbeiterEMail = subXnNode.SelectSingleNode("AMAVESachbearbeiterEMail");
                    subMOLOVersicherung.AMAVESachbearbeiterEMail = subXnNodeAMAVESachbearbeiterEMail.InnerText;
                    XmlNode subXnNodeAMAVEAHVMannAlterAb = subXnNode.SelectSingleNode("AMAVEAHVMannAlterAb");
                    // The four AHV age bounds are required integers with no nil handling. Nothing
                    // checks that an Ab value is not above its Bis value.
                    subMOLOVersicherung.AMAVEAHVMannAlterAb = Convert.ToInt32(subXnNodeAMAVEAHVMannAlterAb.InnerText);
                    XmlNode subXnNodeAMAVEAHVMannAlterBis = subXnNode.SelectSingleNode("AMAVEAHVMannAlterBis");
                    subMOLOVersicherung.AMAVEAHVMannAlterBis = Convert.ToInt32(subXnNodeAMAVEAHVMannAlterBis.InnerText);
                    XmlNode subXnNodeAMAVEAHVFrauAlterAb = subXnNode.SelectSingleNode("AMAVEAHVFrauAlterAb");
                    subMOLOVersicherung.AMAVEAHVFrauAlterAb = Convert.ToInt32(subXnNodeAMAVEAHVFrauAlterAb.InnerText);
                    XmlNode subXnNodeAMAVEAHVFrauAlterBis = subXnNode.SelectSingleNode("AMAVEAHVFrauAlterBis");
                    subMOLOVersicherung.AMAVEAHVFrauAlterBis = Convert.ToInt32(subXnNodeAMAVEAHVFrauAlterBis.InnerText);
                    XmlNode subXnNodeAMAVEAHVFreiBetragProJahr = subXnNode.SelectSingleNode("AMAVEAHVFreiBetragProJahr");
                    // Decimal amounts are parsed with the invariant culture, so the dot is always
                    // the decimal separator. For example, "2300.50" gives 2300.50 under any thread
                    // culture, whereas a comma-decimal culture would treat the dot as a group
                    // separator. A nil element stores null.
                    if (subXnNodeAMAVEAHVFreiBetragProJahr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEAHVFreiBetragProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEAHVFreiBetragProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEAHVFreiBetragProJahr = Convert.ToDecimal(subXnNodeAMAVEAHVFreiBetragProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEAHVFreiBetragProJahr = Convert.ToDecimal(subXnNodeAMAVEAHVFreiBetragProJahr.InnerText, CultureInfo.InvariantCulture);
                    // Contribution rates are parsed as double, also with the invariant culture;
                    // for example, "5.3" gives 5.3. The number is stored exactly as written, with
                    // no conversion between percent and fraction, and nil stores null.
                    XmlNode subXnNodeAMAVEAHVBeitragAG = subXnNode.SelectSingleNode("AMAVEAHVBeitragAG");
                    if (subXnNodeAMAVEAHVBeitragAG.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEAHVBeitragAG.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEAHVBeitragAG = null;
                        else
                            subMOLOVersicherung.AMAVEAHVBeitragAG = Convert.ToDouble(subXnNodeAMAVEAHVBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEAHVBeitragAG = Convert.ToDouble(subXnNodeAMAVEAHVBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEAHVBeitragAN = subXnNode.SelectSingleNode("AMAVEAHVBeitragAN");
                    if (subXnNodeAMAVEAHVBeitragAN.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEAHVBeitragAN.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEAHVBeitragAN = null;
                        else
                            subMOLOVersicherung.AMAVEAHVBeitragAN = Convert.ToDouble(subXnNodeAMAVEAHVBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEAHVBeitragAN = Convert.ToDouble(subXnNodeAMAVEAHVBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    // The LANr fields of this record are nullable integers: nil stores null, and
                    // any other text must parse as an Int32.
                    XmlNode subXnNodeAMAVEAHVLANr = subXnNode.SelectSingleNode("AMAVEAHVLANr");
                    if (subXnNodeAMAVEAHVLANr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEAHVLANr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEAHVLANr = null;
                        else
                            subMOLOVersicherung.AMAVEAHVLANr = Convert.ToInt32(subXnNodeAMAVEAHVLANr.InnerText);
                    }
                    else
                        subMOLOVersicherung.AMAVEAHVLANr = Convert.ToInt32(subXnNodeAMAVEAHVLANr.InnerText);
                    // Account and booking-circle texts are plain strings with no validation, read
                    // the same way as the address fields above.
                    XmlNode subXnNodeAMAVEFibuKonto1 = subXnNode.SelectSingleNode("AMAVEFibuKonto1");
                    subMOLOVersicherung.AMAVEFibuKonto1 = subXnNodeAMAVEFibuKonto1.InnerText;
                    XmlNode subXnNodeAMAVEALVBeitragAG = subXnNode.SelectSingleNode("AMAVEALVBeitragAG");
                    if (subXnNodeAMAVEALVBeitragAG.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVBeitragAG.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVBeitragAG = null;
                        else
                            subMOLOVersicherung.AMAVEALVBeitragAG = Convert.ToDouble(subXnNodeAMAVEALVBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVBeitragAG = Convert.ToDouble(subXnNodeAMAVEALVBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVBeitragAN = subXnNode.SelectSingleNode("AMAVEALVBeitragAN");
                    if (subXnNodeAMAVEALVBeitragAN.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVBeitragAN.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVBeitragAN = null;
                        else
                            subMOLOVersicherung.AMAVEALVBeitragAN = Convert.ToDouble(subXnNodeAMAVEALVBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVBeitragAN = Convert.ToDouble(subXnNodeAMAVEALVBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    // The ALV lower and upper salary bounds are read independently. Either may be
                    // null, and no check that the lower bound does not exceed the upper is made
                    // here.
                    XmlNode subXnNodeAMAVEALVHoechstLohnVonProJahr = subXnNode.SelectSingleNode("AMAVEALVHoechstLohnVonProJahr");
                    if (subXnNodeAMAVEALVHoechstLohnVonProJahr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVHoechstLohnVonProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVHoechstLohnVonProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEALVHoechstLohnVonProJahr = Convert.ToDecimal(subXnNodeAMAVEALVHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVHoechstLohnVonProJahr = Convert.ToDecimal(subXnNodeAMAVEALVHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVHoechstLohnBisProJahr = subXnNode.SelectSingleNode("AMAVEALVHoechstLohnBisProJahr");
                    if (subXnNodeAMAVEALVHoechstLohnBisProJahr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVHoechstLohnBisProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVHoechstLohnBisProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEALVHoechstLohnBisProJahr = Convert.ToDecimal(subXnNodeAMAVEALVHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVHoechstLohnBisProJahr = Convert.ToDecimal(subXnNodeAMAVEALVHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVLANr = subXnNode.SelectSingleNode("AMAVEALVLANr");
                    if (subXnNodeAMAVEALVLANr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVLANr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVLANr = null;
                        else
                            subMOLOVersicherung.AMAVEALVLANr = Convert.ToInt32(subXnNodeAMAVEALVLANr.InnerText);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVLANr = Convert.ToInt32(subXnNodeAMAVEALVLANr.InnerText);
                    // These two flags go through AOUTools.ConvertStringToBoolean with no nil
                    // handling, so both elements must be present. Which texts count as true is
                    // decided by that helper, not here.
                    XmlNode subXnNodeAMAVEALVZBeitragAktiv = subXnNode.SelectSingleNode("AMAVEALVZBeitragAktiv");
                    subMOLOVersicherung.AMAVEALVZBeitragAktiv = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEALVZBeitragAktiv.InnerText);
                    XmlNode subXnNodeAMAVEALVZObergrenzeAktiv = subXnNode.SelectSingleNode("AMAVEALVZObergrenzeAktiv");
                    subMOLOVersicherung.AMAVEALVZObergrenzeAktiv = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEALVZObergrenzeAktiv.InnerText);
                    XmlNode subXnNodeAMAVEALVZBeitragAG = subXnNode.SelectSingleNode("AMAVEALVZBeitragAG");
                    // The ALVZ block repeats the ALV pattern with its own AG and AN rates, salary
                    // bounds and LANr, all nullable and following the same nil rules.
                    if (subXnNodeAMAVEALVZBeitragAG.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVZBeitragAG.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVZBeitragAG = null;
                        else
                            subMOLOVersicherung.AMAVEALVZBeitragAG = Convert.ToDouble(subXnNodeAMAVEALVZBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVZBeitragAG = Convert.ToDouble(subXnNodeAMAVEALVZBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVZBeitragAN = subXnNode.SelectSingleNode("AMAVEALVZBeitragAN");
                    if (subXnNodeAMAVEALVZBeitragAN.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVZBeitragAN.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVZBeitragAN = null;
                        else
                            subMOLOVersicherung.AMAVEALVZBeitragAN = Convert.ToDouble(subXnNodeAMAVEALVZBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVZBeitragAN = Convert.ToDouble(subXnNodeAMAVEALVZBeitragAN.InnerText, CultureInfo.InvariantCulture);

                    XmlNode subXnNodeAMAVEALVZHoechstLohnVonProJahr = subXnNode.SelectSingleNode("AMAVEALVZHoechstLohnVonProJahr");
                    if (subXnNodeAMAVEALVZHoechstLohnVonProJahr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVZHoechstLohnVonProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVZHoechstLohnVonProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEALVZHoechstLohnVonProJahr = Convert.ToDecimal(subXnNodeAMAVEALVZHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVZHoechstLohnVonProJahr = Convert.ToDecimal(subXnNodeAMAVEALVZHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVZHoechstLohnBisProJahr = subXnNode.SelectSingleNode("AMAVEALVZHoechstLohnBisProJahr");
                    if (subXnNodeAMAVEALVZHoechstLohnBisProJahr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVZHoechstLohnBisProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVZHoechstLohnBisProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEALVZHoechstLohnBisProJahr = Convert.ToDecimal(subXnNodeAMAVEALVZHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVZHoechstLohnBisProJahr = Convert.ToDecimal(subXnNodeAMAVEALVZHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEALVZLANr = subXnNode.SelectSingleNode("AMAVEALVZLANr");
                    if (subXnNodeAMAVEALVZLANr.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEALVZLANr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEALVZLANr = null;
                        else
                            subMOLOVersicherung.AMAVEALVZLANr = Convert.ToInt32(subXnNodeAMAVEALVZLANr.InnerText);
                    }
                    else
                        subMOLOVersicherung.AMAVEALVZLANr = Convert.ToInt32(subXnNodeAMAVEALVZLANr.InnerText);
                    XmlNode subXnNodeAMAVEFibuKonto2 = subXnNode.SelectSingleNode("AMAVEFibuKonto2");
                    subMOLOVersicherung.AMAVEFibuKonto2 = subXnNodeAMAVEFibuKonto2.InnerText;
                    // The UVG salary bounds follow the same decimal and nil rules as the ALV
                    // bounds; only the local variable prefix differs.
                    XmlNode subXmlNodeAMAVEUVGHoechstLohnVonProJahr = subXnNode.SelectSingleNode("AMAVEUVGHoechstLohnVonProJahr");
                    if (subXmlNodeAMAVEUVGHoechstLohnVonProJahr.Attributes.Count > 0)
                    {
                        if (subXmlNodeAMAVEUVGHoechstLohnVonProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEUVGHoechstLohnVonProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEUVGHoechstLohnVonProJahr = Convert.ToDecimal(subXmlNodeAMAVEUVGHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEUVGHoechstLohnVonProJahr = Convert.ToDecimal(subXmlNodeAMAVEUVGHoechstLohnVonProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXmlNodeAMAVEUVGHoechstLohnBisProJahr = subXnNode.SelectSingleNode("AMAVEUVGHoechstLohnBisProJahr");
                    if (subXmlNodeAMAVEUVGHoechstLohnBisProJahr.Attributes.Count > 0)
                    {
                        if (subXmlNodeAMAVEUVGHoechstLohnBisProJahr.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEUVGHoechstLohnBisProJahr = null;
                        else
                            subMOLOVersicherung.AMAVEUVGHoechstLohnBisProJahr = Convert.ToDecimal(subXmlNodeAMAVEUVGHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherung.AMAVEUVGHoechstLohnBisProJahr = Convert.ToDecimal(subXmlNodeAMAVEUVGHoechstLohnBisProJahr.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEBuchungskreis = subXnNode.SelectSingleNode("AMAVEBuchungskreis");
                    subMOLOVersicherung.AMAVEBuchungskreis = subXnNodeAMAVEBuchungskreis.InnerText;
                    // This is a nullable flag: nil stores null, and otherwise the helper's result
                    // is stored, so absent-in-data and false stay distinguishable.
                    XmlNode subXnNodeAMAVEFAKZulageProRataBerechnen = subXnNode.SelectSingleNode("AMAVEFAKZulageProRataBerechnen");
                    if (subXnNodeAMAVEFAKZulageProRataBerechnen.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEFAKZulageProRataBerechnen.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherung.AMAVEFAKZulageProRataBerechnen = null;
                        else
                            subMOLOVersicherung.AMAVEFAKZulageProRataBerechnen = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEFAKZulageProRataBerechnen.InnerText);
                    }
                    else
                        subMOLOVersicherung.AMAVEFAKZulageProRataBerechnen = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEFAKZulageProRataBerechnen.InnerText);
                    // SetHistorieForInsert is called once per row, and its four audit values are
                    // copied onto the model, so every inserted record carries creator and change
                    // information.
                    GalneLor.Datenbank.ADBHistorie subHistorie = GalneLor.Datenbank.ADBHistorie.SetHistorieForInsert();
                    subMOLOVersicherung.AHIErsteller = subHistorie.AHIErsteller;
                    subMOLOVersicherung.AHIErstellDatum = subHistorie.AHIErstellDatum;
                    subMOLOVersicherung.AHIAenderer = subHistorie.AHIAenderer;
                    subMOLOVersicherung.AHIAenderungsDatum = subHistorie.AHIAenderungsDatum;
                    // A row is added only after all its fields have parsed, so a failing row is
                    // never half-filled in the list; the exception still ends the whole method.
                    lstMOLOVersicherung.Add(subMOLOVersicherung);
                }
                // This end message is logged even when the file contained no row elements.
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Versicherung einlesen");
                // An empty list skips the database call and logs a warning instead, so a file with
                // a root element but no rows changes nothing.
                if (lstMOLOVersicherung.Count > 0)
                {
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-Versicherung auf Datenbank speichern");
                    // All parsed rows go to the database in a single InsertList call on the given
                    // context, with true passed as the third argument, as in the detail import.
                    GalneLor.Datenbank.AMADBLOVersicherung.InsertList(subContextMandantLohn, lstMOLOVersicherung, true);
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-Versicherung auf Datenbank speichern");
                }
                else
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Versicherung vorhanden");
            }
            else
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Versicherung gefunden");
        }

        /// <summary>
        /// Reads the insurance detail XML file and inserts one AMAMOLOVersicherungDetail per row,
        /// following the same flow and preconditions as the master import. Each detail row carries
        /// AMAKJJahr and AMAVEVersicherungID, the same keys as the master rows, plus its own detail
        /// ID, so details can be matched to masters by year and insurance ID. This method neither
        /// checks that a matching master row exists nor calls the master import.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_VersicherungDetail(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A null context and a missing file both end here with only a warning logged, exactly
            // as in the master import.
            if (pContextMandantLohn != null && GalneLor.Global.AALGlobal.FileExist(GLXmlFileVersicherungDetailPfadAndName))
            {
                XmlDocument subXMLFileVersicherungDetail = new XmlDocument();
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Versicherung-Detail einlesen");

                // The reader is opened the same way as for the master file: UTF-8 unless a byte
                // order mark says otherwise.
                StreamReader objStreamReader = new StreamReader(GLXmlFileVersicherungDetailPfadAndName, Encoding.UTF8, true, 4096);
                subXMLFileVersicherungDetail.Load(objStreamReader);
                List<GalneLor.Model.AMAMOLOVersicherungDetail> lstMOLOVersicherungDetail = new List<GalneLor.Model.AMAMOLOVersicherungDetail>();
                AOMandantLohnContextCore subContextMandantLohn = pContextMandantLohn;

                // The same root-anchored /root/row query is used, so the detail file needs the
                // same outer structure as the master file.
                XmlNodeList subXnlVersicherungDetail = subXMLFileVersicherungDetail.DocumentElement.SelectNodes("/root/row");
                foreach (XmlNode subXnNode in subXnlVersicherungDetail)
                {
                    GalneLor.Model.AMAMOLOVersicherungDetail subMOLOVersicherungDetail = new GalneLor.Model.AMAMOLOVersicherungDetail();

                    XmlNode subXnNodeAMAKJJahr = subXnNode.SelectSingleNode("AMAKJJahr");
                    subMOLOVersicherungDetail.AMAKJJahr = Convert.ToInt32(subXnNodeAMAKJJahr.InnerText);
                    XmlNode subXnNodeAMAVEVersicherungID = subXnNode.SelectSingleNode("AMAVEVersicherungID");
                    subMOLOVersicherungDetail.AMAVEVersicherungID = Convert.ToInt32(subXnNodeAMAVEVersicherungID.InnerText);
                    // The detail ID is a required integer. The combination of year, insurance ID
                    // and detail ID is taken as read, with no uniqueness check.
                    XmlNode subXnNodeAMAVEDVersicherungDetailID = subXnNode.SelectSingleNode("AMAVEDVersicherungDetailID");
                    subMOLOVersicherungDetail.AMAVEDVersicherungDetailID = Convert.ToInt32(subXnNodeAMAVEDVersicherungDetailID.InnerText);
                    XmlNode subXnNodeAMAVEDUVGBetriebsteil = subXnNode.SelectSingleNode("AMAVEDUVGBetriebsteil");
                    subMOLOVersicherungDetail.AMAVEDUVGBetriebsteil = subXnNodeAMAVEDUVGBetriebsteil.InnerText;
                    // The UVG BUV employer rate and NBUV employee rate are nullable doubles parsed
                    // with the invariant culture; for example, "0.75" gives 0.75, and nil stores
                    // null.
                    XmlNode subXnNodeAMAVEDUVGBUVAnsatzAG = subXnNode.SelectSingleNode("AMAVEDUVGBUVAnsatzAG");
                    if (subXnNodeAMAVEDUVGBUVAnsatzAG.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDUVGBUVAnsatzAG.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDUVGBUVAnsatzAG = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDUVGBUVAnsatzAG = Convert.ToDouble(subXnNodeAMAVEDUVGBUVAnsatzAG.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDUVGBUVAnsatzAG = Convert.ToDouble(subXnNodeAMAVEDUVGBUVAnsatzAG.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEDUVGNBUVAnsatzAN = subXnNode.SelectSingleNode("AMAVEDUVGNBUVAnsatzAN");
                    if (subXnNodeAMAVEDUVGNBUVAnsatzAN.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDUVGNBUVAnsatzAN.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDUVGNBUVAnsatzAN = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDUVGNBUVAnsatzAN = Convert.ToDouble(subXnNodeAMAVEDUVGNBUVAnsatzAN.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDUVGNBUVAnsatzAN = Convert.ToDouble(subXnNodeAMAVEDUVGNBUVAnsatzAN.InnerText, CultureInfo.InvariantCulture);
                    // Code and description are plain strings; empty elements give empty strings,
                    // not null.
                    XmlNode subXnNodeAMAVEDCode = subXnNode.SelectSingleNode("AMAVEDCode");
                    subMOLOVersicherungDetail.AMAVEDCode = subXnNodeAMAVEDCode.InnerText;
                    XmlNode subXnNodeAMAVEDBeschreibung = subXnNode.SelectSingleNode("AMAVEDBeschreibung");
                    subMOLOVersicherungDetail.AMAVEDBeschreibung = subXnNodeAMAVEDBeschreibung.InnerText;
                    // This is a nullable flag: nil stores null, and otherwise the text goes
                    // through ConvertStringToBoolean.
                    XmlNode subXnNodeAMAVEDNichtVersichert = subXnNode.SelectSingleNode("AMAVEDNichtVersichert");
                    if (subXnNodeAMAVEDNichtVersichert.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDNichtVersichert.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDNichtVersichert = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDNichtVersichert = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEDNichtVersichert.InnerText);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDNichtVersichert = GalneLor.Utilities.AOUTools.ConvertStringToBoolean(subXnNodeAMAVEDNichtVersichert.InnerText);
                    // The lower and upper salary bounds of a tier are parsed with the invariant
                    // culture. No ordering between them is enforced, and an open bound is
                    // represented by null.
                    XmlNode subXnNodeAMAVEDLohnAb = subXnNode.SelectSingleNode("AMAVEDLohnAb");
                    // For example, a tier with <AMAVEDLohnAb>50000</AMAVEDLohnAb> and a nil
                    // AMAVEDLohnBis stores 50000 and null.
                    if (subXnNodeAMAVEDLohnAb.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDLohnAb.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDLohnAb = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDLohnAb = Convert.ToDecimal(subXnNodeAMAVEDLohnAb.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDLohnAb = Convert.ToDecimal(subXnNodeAMAVEDLohnAb.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEDLohnBis = subXnNode.SelectSingleNode("AMAVEDLohnBis");
                    if (subXnNodeAMAVEDLohnBis.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDLohnBis.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDLohnBis = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDLohnBis = Convert.ToDecimal(subXnNodeAMAVEDLohnBis.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDLohnBis = Convert.ToDecimal(subXnNodeAMAVEDLohnBis.InnerText, CultureInfo.InvariantCulture);
                    // Employee rates are kept separately for men and women, each a nullable double
                    // with the same invariant parsing and nil rule.
                    XmlNode subXnNodeAMAVEDBeitragANMann = subXnNode.SelectSingleNode("AMAVEDBeitragANMann");
                    if (subXnNodeAMAVEDBeitragANMann.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDBeitragANMann.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDBeitragANMann = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDBeitragANMann = Convert.ToDouble(subXnNodeAMAVEDBeitragANMann.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDBeitragANMann = Convert.ToDouble(subXnNodeAMAVEDBeitragANMann.InnerText, CultureInfo.InvariantCulture);
                    XmlNode subXnNodeAMAVEDBeitragANFrau = subXnNode.SelectSingleNode("AMAVEDBeitragANFrau");
                    if (subXnNodeAMAVEDBeitragANFrau.Attributes.Count > 0)
                    {
                        if (subXnNodeAMAVEDBeitragANFrau.Attributes["xsi:nil"].Value == "true")
                            subMOLOVersicherungDetail.AMAVEDBeitragANFrau = null;
                        else
                            subMOLOVersicherungDetail.AMAVEDBeitragANFrau = Convert.ToDouble(subXnNodeAMAVEDBeitragANFrau.InnerText, CultureInfo.InvariantCulture);
                    }
                    else
                        subMOLOVersicherungDetail.AMAVEDBeitragANFrau = Convert.ToDouble(subXnNodeAMAVEDBeitragANFrau.InnerText, CultureInfo.InvariantCulture);
                    // Unlike the nullable LANr fields of the master record, this one has no nil
                    // handling. A nil or empty element yields empty text, and Convert.ToInt32 then
                    // throws FormatException.
                    XmlNode subXnNodeAMAVEDLANr = subXnNode.SelectSingleNode("AMAVEDLANr");
                    subMOLOVersicherungDetail.AMAVEDLANr = Convert.ToInt32(subXnNodeAMAVEDLANr.InnerText);
                    // Audit fields are stamped per row exactly as in the master import.
                    GalneLor.Datenbank.ADBHistorie subHistorie = GalneLor.Datenbank.ADBHistorie.SetHistorieForInsert();
                    subMOLOVersicherungDetail.AHIErsteller = subHistorie.AHIErsteller;
                    subMOLOVersicherungDetail.AHIErstellDatum = subHistorie.AHIErstellDatum;
                    subMOLOVersicherungDetail.AHIAenderer = subHistorie.AHIAenderer;
                    subMOLOVersicherungDetail.AHIAenderungsDatum = subHistorie.AHIAenderungsDatum;
                    lstMOLOVersicherungDetail.Add(subMOLOVersicherungDetail);
                }
                // This is logged once all rows have parsed, whether or not any rows were found.
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Versicherung-Detail einlesen");
                // With no rows, nothing is written and a warning is logged instead.
                if (lstMOLOVersicherungDetail.Count > 0)
                {
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-Versicherung-Detail auf Datenbank speichern");
                    // All detail rows are inserted in one call through AMADBLOVersicherungDetail
                    // on the same context passed in.
                    GalneLor.Datenbank.AMADBLOVersicherungDetail.InsertList(subContextMandantLohn, lstMOLOVersicherungDetail, true);
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-Versicherung-Detail auf Datenbank speichern");
                }
                else
                    GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Versicherung-Detail vorhanden");
            }
            else
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Versicherung-Detail gefunden");
        }

        #endregion
    }
}
