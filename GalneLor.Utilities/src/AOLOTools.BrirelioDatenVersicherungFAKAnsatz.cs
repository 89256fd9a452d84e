/*
 * Reads a test-data XML file of FAK contribution and allowance settings into
 * AMAMOLOVersicherungFAKAnsatz records and stores them through the given client payroll context.
 * The single method checks the context and the file, parses every /root/row element into one
 * record, and stamps each record with insert history from ADBHistorie. It collects all records in
 * a list and hands that list to AMADBLOVersicherungFAKAnsatz.InsertList only after the whole file
 * has been parsed, so a row that cannot be parsed stops the import before anything is written.
 * Each phase is bracketed by log entries, and a missing file or an empty row set is reported as a
 * warning rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Work is done only when a context is passed and the file named by
        /// GLXmlFileVersicherungFAKAnsatzPfadAndName exists. Otherwise a warning is logged and the
        /// method returns without touching the database. Nothing here catches exceptions, so errors
        /// from reading, parsing or inserting reach the caller.
        /// </summary>
        public static void InitialisierenMADB_BrirelioDaten_VersicherungFAKAnsatz(AOMandantLohnContextCore pContextMandantLohn)
        {
            if (pContextMandantLohn != null && AALGlobal.FileExist(GLXmlFileVersicherungFAKAnsatzPfadAndName))
            {
                XmlDocument xmlFitnessIntervall = new XmlDocument();
                // The start and end entries around parsing are written separately from those
                // around the insert, so the log shows which phase a failure happened in.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-XML Versicherung-FAK-Ansatz einlesen");
                StreamReader srImportFileFitnessIntervall;
                // The reader decodes as UTF-8 unless a byte order mark at the start names another
                // encoding. This means a file saved as UTF-16 with a mark loads as well.
                srImportFileFitnessIntervall = new StreamReader(path: GLXmlFileVersicherungFAKAnsatzPfadAndName, encoding: Encoding.UTF8, detectEncodingFromByteOrderMarks: true, bufferSize: 4096);
                // Load reads the whole document before any row is processed. Malformed XML
                // anywhere in the file throws here, and no record is built.
                xmlFitnessIntervall.Load(srImportFileFitnessIntervall);
                // Collects every parsed record in file order. This list is the only thing passed
                // to the database, and only after the loop has completed.
                List<AMAMOLOVersicherungFAKAnsatz> kontoart = new List<AMAMOLOVersicherungFAKAnsatz>();
                // The path is absolute, so it matches row elements that are direct children of a
                // document element named root, regardless of the node SelectNodes is called on. A
                // file with a different root name yields no rows, skips the loop and ends in the
                // empty-file warning below.
                foreach (XmlNode el in xmlFitnessIntervall.DocumentElement.SelectNodes("/root/row"))
                {
                    // One record is built per row. Every field below is read from a child element
                    // of the same name. SelectSingleNode returns null for a missing child, so each
                    // listed element must be present, or the InnerText access throws and aborts
                    // the whole import.
                    AMAMOLOVersicherungFAKAnsatz aMOLO;
                    aMOLO = new AMAMOLOVersicherungFAKAnsatz();

                    XmlNode aMOLOAMAKJJahr = el.SelectSingleNode("AMAKJJahr");
                    // The year and the insurance ID have no nil handling, so their text must be an
                    // integer. Convert.ToInt32 parses with the current culture, so "12" becomes
                    // 12, while text that is not a number throws a FormatException.
                    aMOLO.AMAKJJahr = Convert.ToInt32(aMOLOAMAKJJahr.InnerText);

                    XmlNode aMOLOAMAVEVersicherungID = el.SelectSingleNode("AMAVEVersicherungID");
                    aMOLO.AMAVEVersicherungID = Convert.ToInt32(aMOLOAMAVEVersicherungID.InnerText);

                    XmlNode aMOLOAMAFAKantonCD = el.SelectSingleNode("AMAFAKantonCD");
                    // The code is copied as raw text with no parsing or trimming, so any
                    // whitespace inside the element stays in the value.
                    aMOLO.AMAFAKantonCD = aMOLOAMAFAKantonCD.InnerText;

                    XmlNode aMOLOAMAVEFBeitragAG = el.SelectSingleNode("AMAVEFBeitragAG");
                    // Nullable fields follow one pattern: if the element has any attribute, it is
                    // checked for xsi:nil, and only the exact value "true" stores null; every
                    // other case parses the text. For example, an AMAVEFBeitragAG element with
                    // xsi:nil="true" gives null, while one holding 5.3 gives 5.3.
                    if (aMOLOAMAVEFBeitragAG.Attributes.Count > 0)
                    {
                        // The attribute is looked up by its qualified name, so the row must use
                        // the xsi prefix. Any element that carries attributes must also carry
                        // xsi:nil, because a missing one makes the indexer return null and the
                        // Value access throw.
                        if (aMOLOAMAVEFBeitragAG.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFBeitragAG = null;
                        }
                        else
                        {
                            // Rates are parsed with the invariant culture, so a dot is always the
                            // decimal separator. The text "5.3" becomes 5.3 on every host,
                            // including hosts whose current culture would read the same text
                            // differently.
                            aMOLO.AMAVEFBeitragAG = Convert.ToDouble(aMOLOAMAVEFBeitragAG.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // An element without attributes is never treated as nil. An element with
                        // no number in it fails to parse here instead of becoming null.
                        aMOLO.AMAVEFBeitragAG = Convert.ToDouble(aMOLOAMAVEFBeitragAG.InnerText, CultureInfo.InvariantCulture);
                    }

                    // AMAVEFBeitragAN is read exactly like AMAVEFBeitragAG above. The two are
                    // independent, so either may be nil while the other holds a rate.
                    XmlNode aMOLOAMAVEFBeitragAN = el.SelectSingleNode("AMAVEFBeitragAN");
                    if (aMOLOAMAVEFBeitragAN.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFBeitragAN.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFBeitragAN = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFBeitragAN = Convert.ToDouble(aMOLOAMAVEFBeitragAN.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFBeitragAN = Convert.ToDouble(aMOLOAMAVEFBeitragAN.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode aMOLOAMAVEFBeitragANAktiv = el.SelectSingleNode("AMAVEFBeitragANAktiv");
                    // Flags are converted by AOUTools.ConvertStringToBoolean with no nil check, so
                    // the element must exist. How its text maps to true or false is decided by
                    // that helper.
                    aMOLO.AMAVEFBeitragANAktiv = AOUTools.ConvertStringToBoolean(aMOLOAMAVEFBeitragANAktiv.InnerText);

                    // The LANr fields are whole numbers parsed by Convert.ToInt32 under the
                    // current culture, not the invariant culture used for the double and decimal
                    // fields. Plain digit strings such as "5000" give the same result either way.
                    XmlNode aMOLOAMAVEFBeitragANLANr = el.SelectSingleNode("AMAVEFBeitragANLANr");
                    if (aMOLOAMAVEFBeitragANLANr.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFBeitragANLANr.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFBeitragANLANr = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFBeitragANLANr= Convert.ToInt32(aMOLOAMAVEFBeitragANLANr.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFBeitragANLANr = Convert.ToInt32(aMOLOAMAVEFBeitragANLANr.InnerText);
                    }

                    // The KinderZulage block starts here. It consists of a flag, then a first tier
                    // with age range, count limit, amount and LANr, then a second tier with its
                    // own flag, age range, amount and LANr but no count limit.
                    XmlNode aMOLOAMAVEFKinderZulageAnzahlAktiv = el.SelectSingleNode("AMAVEFKinderZulageAnzahlAktiv");
                    aMOLO.AMAVEFKinderZulageAnzahlAktiv = AOUTools.ConvertStringToBoolean(aMOLOAMAVEFKinderZulageAnzahlAktiv.InnerText);

                    // Age bounds are stored exactly as given. Nothing here compares AlterVon with
                    // AlterBis, so a row with 16 and 12 is inserted unchanged.
                    XmlNode aMOLOAMAVEFKinderZulage1AlterVon = el.SelectSingleNode("AMAVEFKinderZulage1AlterVon");
                    if (aMOLOAMAVEFKinderZulage1AlterVon.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage1AlterVon.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage1AlterVon = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage1AlterVon = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AlterVon.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage1AlterVon = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AlterVon.InnerText);
                    }

                    XmlNode aMOLOAMAVEFKinderZulage1AlterBis = el.SelectSingleNode("AMAVEFKinderZulage1AlterBis");
                    if (aMOLOAMAVEFKinderZulage1AlterBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage1AlterBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage1AlterBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage1AlterBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AlterBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage1AlterBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AlterBis.InnerText);
                    }

                    // AnzahlBis exists only for tier 1, and it follows the same nil-or-integer
                    // rule as the age bounds.
                    XmlNode aMOLOAMAVEFKinderZulage1AnzahlBis = el.SelectSingleNode("AMAVEFKinderZulage1AnzahlBis");
                    if (aMOLOAMAVEFKinderZulage1AnzahlBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage1AnzahlBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage1AnzahlBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage1AnzahlBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AnzahlBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage1AnzahlBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage1AnzahlBis.InnerText);
                    }

                    XmlNode aMOLOAMAVEFKinderZulage1Betrag = el.SelectSingleNode("AMAVEFKinderZulage1Betrag");
                    if (aMOLOAMAVEFKinderZulage1Betrag.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage1Betrag.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage1Betrag = null;
                        }
                        else
                        {
                            // Allowance amounts use decimal rather than double and are parsed with
                            // the invariant culture, as are the contribution rates. For example,
                            // "200.00" becomes 200.00m on every host.
                            aMOLO.AMAVEFKinderZulage1Betrag = Convert.ToDecimal(aMOLOAMAVEFKinderZulage1Betrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Without attributes the amount cannot be null. The text must be a number
                        // with a dot as the decimal separator, as required by the invariant
                        // culture.
                        aMOLO.AMAVEFKinderZulage1Betrag = Convert.ToDecimal(aMOLOAMAVEFKinderZulage1Betrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode aMOLOAMAVEFKinderZulage1LANr = el.SelectSingleNode("AMAVEFKinderZulage1LANr");
                    if (aMOLOAMAVEFKinderZulage1LANr.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage1LANr.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage1LANr = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage1LANr = Convert.ToInt32(aMOLOAMAVEFKinderZulage1LANr.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage1LANr= Convert.ToInt32(aMOLOAMAVEFKinderZulage1LANr.InnerText);
                    }

                    // Tier 2 has its own flag, read without a nil check like the other flags,
                    // followed by its age range, amount and LANr.
                    XmlNode aMOLOAMAVEFKinderZulage2Aktiv = el.SelectSingleNode("AMAVEFKinderZulage2Aktiv");
                    aMOLO.AMAVEFKinderZulage2Aktiv = AOUTools.ConvertStringToBoolean(aMOLOAMAVEFKinderZulage2Aktiv.InnerText);

                    XmlNode aMOLOAMAVEFKinderZulage2AlterVon = el.SelectSingleNode("AMAVEFKinderZulage2AlterVon");
                    if (aMOLOAMAVEFKinderZulage2AlterVon.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage2AlterVon.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage2AlterVon = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage2AlterVon = Convert.ToInt32(aMOLOAMAVEFKinderZulage2AlterVon.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage2AlterVon = Convert.ToInt32(aMOLOAMAVEFKinderZulage2AlterVon.InnerText);
                    }

                    XmlNode aMOLOAMAVEFKinderZulage2AlterBis = el.SelectSingleNode("AMAVEFKinderZulage2AlterBis");
                    if (aMOLOAMAVEFKinderZulage2AlterBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage2AlterBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage2AlterBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage2AlterBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage2AlterBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage2AlterBis = Convert.ToInt32(aMOLOAMAVEFKinderZulage2AlterBis.InnerText);
                    }

                    // Tier 2 amounts use decimal with the invariant culture, the same as tier 1.
                    XmlNode aMOLOAMAVEFKinderZulage2Betrag = el.SelectSingleNode("AMAVEFKinderZulage2Betrag");
                    if (aMOLOAMAVEFKinderZulage2Betrag.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage2Betrag.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage2Betrag = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage2Betrag = Convert.ToDecimal(aMOLOAMAVEFKinderZulage2Betrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage2Betrag = Convert.ToDecimal(aMOLOAMAVEFKinderZulage2Betrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode aMOLOAMAVEFKinderZulage2LANr = el.SelectSingleNode("AMAVEFKinderZulage2LANr");
                    if (aMOLOAMAVEFKinderZulage2LANr.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFKinderZulage2LANr.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFKinderZulage2LANr = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFKinderZulage2LANr = Convert.ToInt32(aMOLOAMAVEFKinderZulage2LANr.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFKinderZulage2LANr = Convert.ToInt32(aMOLOAMAVEFKinderZulage2LANr.InnerText);
                    }

                    // The AusbildungsZulage block mirrors the KinderZulage block field for field:
                    // a flag, tier 1 with a count limit, and tier 2 with its own flag and no count
                    // limit.
                    XmlNode aMOLOAMAVEFAusbildungsZulageAnzahlAktiv = el.SelectSingleNode("AMAVEFAusbildungsZulageAnzahlAktiv");
                    aMOLO.AMAVEFAusbildungsZulageAnzahlAktiv = AOUTools.ConvertStringToBoolean(aMOLOAMAVEFAusbildungsZulageAnzahlAktiv.InnerText);

                    XmlNode aMOLOAMAVEFAusbildungsZulage1AlterVon = el.SelectSingleNode("AMAVEFAusbildungsZulage1AlterVon");
                    if (aMOLOAMAVEFAusbildungsZulage1AlterVon.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage1AlterVon.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AlterVon = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AlterVon = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AlterVon.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage1AlterVon = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AlterVon.InnerText);
                    }

                    XmlNode aMOLOAMAVEFAusbildungsZulage1AlterBis = el.SelectSingleNode("AMAVEFAusbildungsZulage1AlterBis");
                    if (aMOLOAMAVEFAusbildungsZulage1AlterBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage1AlterBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AlterBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AlterBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AlterBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage1AlterBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AlterBis.InnerText);
                    }

                    XmlNode aMOLOAMAVEFAusbildungsZulage1AnzahlBis = el.SelectSingleNode("AMAVEFAusbildungsZulage1AnzahlBis");
                    if (aMOLOAMAVEFAusbildungsZulage1AnzahlBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage1AnzahlBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AnzahlBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage1AnzahlBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AnzahlBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage1AnzahlBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1AnzahlBis.InnerText);
                    }

                    // As with the KinderZulage amounts, this is a nullable decimal read with the
                    // invariant culture.
                    XmlNode aMOLOAMAVEFAusbildungsZulage1Betrag = el.SelectSingleNode("AMAVEFAusbildungsZulage1Betrag");
                    if (aMOLOAMAVEFAusbildungsZulage1Betrag.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage1Betrag.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage1Betrag = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage1Betrag = Convert.ToDecimal(aMOLOAMAVEFAusbildungsZulage1Betrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage1Betrag = Convert.ToDecimal(aMOLOAMAVEFAusbildungsZulage1Betrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    XmlNode aMOLOAMAVEFAusbildungsZulage1LANr = el.SelectSingleNode("AMAVEFAusbildungsZulage1LANr");
                    if (aMOLOAMAVEFAusbildungsZulage1LANr.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage1LANr.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage1LANr = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage1LANr = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1LANr.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage1LANr = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage1LANr.InnerText);
                    }

                    // The tier 2 flag is a plain boolean and is not nullable, so the element must
                    // be present even when the tier is unused.
                    XmlNode aMOLOAMAVEFAusbildungsZulage2Aktiv = el.SelectSingleNode("AMAVEFAusbildungsZulage2Aktiv");
                    aMOLO.AMAVEFAusbildungsZulage2Aktiv = AOUTools.ConvertStringToBoolean(aMOLOAMAVEFAusbildungsZulage2Aktiv.InnerText);

                    XmlNode aMOLOAMAVEFAusbildungsZulage2AlterVon = el.SelectSingleNode("AMAVEFAusbildungsZulage2AlterVon");
                    if (aMOLOAMAVEFAusbildungsZulage2AlterVon.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage2AlterVon.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage2AlterVon = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage2AlterVon = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2AlterVon.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage2AlterVon = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2AlterVon.InnerText);
                    }

                    XmlNode aMOLOAMAVEFAusbildungsZulage2AlterBis = el.SelectSingleNode("AMAVEFAusbildungsZulage2AlterBis");
                    if (aMOLOAMAVEFAusbildungsZulage2AlterBis.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage2AlterBis.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage2AlterBis = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage2AlterBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2AlterBis.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage2AlterBis = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2AlterBis.InnerText);
                    }

                    XmlNode aMOLOAMAVEFAusbildungsZulage2Betrag = el.SelectSingleNode("AMAVEFAusbildungsZulage2Betrag");
                    if (aMOLOAMAVEFAusbildungsZulage2Betrag.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage2Betrag.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage2Betrag = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage2Betrag = Convert.ToDecimal(aMOLOAMAVEFAusbildungsZulage2Betrag.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage2Betrag = Convert.ToDecimal(aMOLOAMAVEFAusbildungsZulage2Betrag.InnerText, CultureInfo.InvariantCulture);
                    }

                    // This is the last field of the row. Once it parses, every value from the XML
                    // is on the record.
                    XmlNode aMOLOAMAVEFAusbildungsZulage2LANr = el.SelectSingleNode("AMAVEFAusbildungsZulage2LANr");
                    if (aMOLOAMAVEFAusbildungsZulage2LANr.Attributes.Count > 0)
                    {
                        if (aMOLOAMAVEFAusbildungsZulage2LANr.Attributes["xsi:nil"].Value == "true")
                        {
                            aMOLO.AMAVEFAusbildungsZulage2LANr = null;
                        }
                        else
                        {
                            aMOLO.AMAVEFAusbildungsZulage2LANr = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2LANr.InnerText);
                        }
                    }
                    else
                    {
                        aMOLO.AMAVEFAusbildungsZulage2LANr = Convert.ToInt32(aMOLOAMAVEFAusbildungsZulage2LANr.InnerText);
                    }

                    // History is fetched inside the loop, so every record gets its own result from
                    // SetHistorieForInsert. Only the four creator and change fields are copied
                    // onto the record.
                    ADBHistorie aADBHistorie = ADBHistorie.SetHistorieForInsert();
                    aMOLO.AHIErsteller = aADBHistorie.AHIErsteller;
                    aMOLO.AHIErstellDatum = aADBHistorie.AHIErstellDatum;
                    aMOLO.AHIAenderer = aADBHistorie.AHIAenderer;
                    aMOLO.AHIAenderungsDatum = aADBHistorie.AHIAenderungsDatum;

                    // The record is appended only after every field has parsed, so the list never
                    // holds a partly filled row.
                    kontoart.Add(aMOLO);
                }
                // This entry is reached only if every row parsed. A failure in any row skips it
                // and the insert.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-XML Versicherung-FAK-Ansatz einlesen");
                // An empty list means the file had no /root/row elements. That case is logged as a
                // warning, and InsertList is not called.
                if (kontoart.Count > 0)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Start BRIRELIO-Testdaten-Versicherung-FAK-Ansatz auf Datenbank speichern");
                    // All records are sent to the database in a single InsertList call using the
                    // given context. The final argument is passed as true.
                    AMADBLOVersicherungFAKAnsatz.InsertList(pContextMandantLohn, kontoart, true);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, "Ende BRIRELIO-Testdaten-Versicherung-FAK-Ansatz auf Datenbank speichern");
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine Einträge im BRIRELIO-Testdaten-XML-Versicherung-FAK-Ansatz vorhanden");
                }
            }
            else
            {
                // This branch is also reached when the context is null, so this warning can appear
                // even though the file exists.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Warning, "Keine XML-Datei mit dem BRIRELIO-Testdaten-Versicherung-FAK-Ansatz gefunden");
            }
        }
    }
}
