using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System.Diagnostics;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Sonstige Programmteile für das LO-Modul
    /// </summary>
    public static partial class AOLOTools
    {
        #region -> Felder

        /// <summary>
        /// Systempfaddefinition: Pfad / File für Lohnarten
        /// </summary>
#pragma warning disable CA1805 // Nicht explizit auf den Standardwert initialisieren
        public static readonly string GLXMLFilePfadLohn = AALGlobal.GLApplikationsPfad + "\\AOImport\\lohn";
#pragma warning restore CA1805 // Nicht explizit auf den Standardwert initialisieren

        /// <summary>
        /// Filepfad Dateiname zu den Brireliot-Testdaten.
        /// </summary>
        public static readonly string GLXMLBrirelioTestdatenFilePfadLohn = AALGlobal.GLApplikationsPfad + "\\AOImport\\lohn\\brirelio";

        /// <summary>
        /// Dateiname für XML-Tabelle: Lohnarten
        /// </summary>
        public static readonly string GLXmlLohnartenFileName = "lohnarten.xml";

        /// <summary>
        /// Dateiname für Brirelio-Zip.
        /// </summary>
        public static readonly string GLXmlBrirelioSicherungsFileName = "MandantBrirelioTestdaten.zip";
        /// <summary>
        /// Dateinamen für XML-Tabelle: Parameter
        /// </summary>
        public static readonly string GLXmlParameterFileName = "parameter.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Sprache
        /// </summary>
        public static readonly string GLXmlSpracheFileName = "sprache.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Abteilung
        /// </summary>
        public static readonly string GLXmlAbteilungFileName = "abteilung.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Gruppe
        /// </summary>
        public static readonly string GLXmlGruppeFileName = "gruppe.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Kurs
        /// </summary>
        public static readonly string GLXmlUmrechnungsKursFileName = "umrechnungskurs.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Aufgabe
        /// </summary>
        public static readonly string GLXmlAufgabeFileName = "aufgabe.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Kalenderjahr
        /// </summary>
        public static readonly string GLXmlKalenderjahrFileName = "kalenderjahr.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Abrechnungsperiode
        /// </summary>
        public static readonly string GLXmlAbrechnungsPeriodeFileName = "abrechnungsperiode.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mandant Lohn
        /// </summary>
        public static readonly string GLXmlMandantLohnFileName = "mandantlohn.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mandant Arbeitsstätte
        /// </summary>
        public static readonly string GLXmlMandantArbeitsstaetteFileName = "mandantarbeitsstaette.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mandant Quellensteuer
        /// </summary>
        public static readonly string GLXmlMandantQSTFileName = "mandantqst.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Versicherung
        /// </summary>
        public static readonly string GLXmlVersicherungFileName = "versicherung.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Versicherung in Details
        /// </summary>
        public static readonly string GLXmlVersicherungDetailFileName = "versicherungdetail.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Versicherung - FAK-Ansätze
        /// </summary>
        public static readonly string GLXmlVersicherungFAKAnsatzFileName = "versicherungfakansatz.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mitarbeiter
        /// </summary>
        public static readonly string GLXmlMitarbeiterFileName = "mitarbeiter.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mitarbeiter - Ein-und Austritt
        /// </summary>
        public static readonly string GLXmlMitarbeiterEinAustrittFileName = "mitarbeitereinaustritt.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mitarbeiter - Kind
        /// </summary>
        public static readonly string GLXmlMitarbeiterKindFileName = "mitarbeiterkind.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Merkmal zu den Mitarbeiter
        /// </summary>
        public static readonly string GLXmlMitarbeiterLAFileName = "mitarbeiterla.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mitarbeiter - Versicherung
        /// </summary>
        public static readonly string GLXmlMitarbeiterVersicherungFileName = "mitarbeiterversicherung.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mitarbeiter - Auszahlung
        /// </summary>
        public static readonly string GLXmlMitarbeiterAuszahlungFileName = "mitarbeiterauszahlung.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Mandant Vorerfassung - Lohnart
        /// </summary>
        public static readonly string GLXmlMandantVorerfassungLAFileName = "mandantvorerfassungla.xml";

        /// <summary>
        /// Dateiname für XML-Tabelle: Vorerfassung - Lohnart
        /// </summary>
        public static readonly string GLXmlVorerfassungLAFileName = "vorerfassungla.xml";

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileLohnartenPfadAndName = GLXMLFilePfadLohn + "\\" + AOLOTools.GLXmlLohnartenFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe).
        /// </summary>
        public static readonly string GLXmlFileLohnartenBrirelioPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlLohnartenFileName;

        /// <summary>
        /// Filepfad Dateiname für die Brireliodaten.
        /// </summary>
        public static readonly string GLXmlBrirelioSicherungsFilePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlBrirelioSicherungsFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileParameterPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlParameterFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileAufgabePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlAufgabeFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileSprachePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlSpracheFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileAbteilungPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlAbteilungFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileGruppePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlGruppeFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileUmrechnungsKursPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlUmrechnungsKursFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileKalenderjahrPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlKalenderjahrFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileAbrechnungsPeriodePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlAbrechnungsPeriodeFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMandantLohnPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMandantLohnFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMandantArbeitsstaettePfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMandantArbeitsstaetteFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMandantQSTPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMandantQSTFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileVersicherungPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlVersicherungFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileVersicherungDetailPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlVersicherungDetailFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileVersicherungFAKAnsatzPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlVersicherungFAKAnsatzFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterEinAustittPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterEinAustrittFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterKindPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterKindFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterLAPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterLAFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterVersicherungPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterVersicherungFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMitarbeiterAuszahlungPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMitarbeiterAuszahlungFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileMandantVorerfassungLAPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlMandantVorerfassungLAFileName;

        /// <summary>
        /// XML-Dateiname (inkl. Pfadangabe)
        /// </summary>
        public static readonly string GLXmlFileVorerfassungLAPfadAndName = GLXMLBrirelioTestdatenFilePfadLohn + "\\" + AOLOTools.GLXmlVorerfassungLAFileName;
        #endregion

        #region -> Methoden GetMitarbeiterBeschaeftigungsgrad

        /// <summary>
        /// ermittelt den gültigen Beschäfttigungsgrad, wenn QST aktiv das Datum im QST beachten)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankkontext</param>
        /// <param name="pJahr">aktuelles Jahr</param>
        /// <param name="pPeriodeID">aktuelle Periode</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pMitarbeiterNeuLesen">true=Mitarbeiter muss neu gelesen werdeb</param>
        /// <returns>gültiger Beschäftigungsgrad</returns>
        public static int? GetMitarbeiterBeschaeftigungsgrad(AOMandantLohnContextCore pContextMandantLohn, int? pJahr, int? pPeriodeID, AMAMOLOMitarbeiter pMitarbeiter, bool pMitarbeiterNeuLesen)
        {
            // Stays null when no employee is passed, when a fresh read finds no record, or when an
            // exception is caught and logged; callers must handle a null result.
            int? rBeschaeftigungsGrad = null;

            try
            {
                if (pMitarbeiter != null)
                {
                    if (pMitarbeiterNeuLesen)
                    {
                        // A fresh read takes the degree from the stored record rather than the
                        // passed object, so unsaved changes on pMitarbeiter are ignored here; if
                        // the read returns null, the result stays null unless the withholding-tax
                        // branch below sets it.
                        AMAMOLOMitarbeiter mitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, pMitarbeiter);
                        if (mitarbeiter != null)
                        {
                            rBeschaeftigungsGrad = mitarbeiter.AMAMIBeschaeftigungsGrad;
                        }
                    }
                    else
                    {
                        rBeschaeftigungsGrad = pMitarbeiter.AMAMIBeschaeftigungsGrad;
                    }
                }

                // nur lesen wenn QST aktiv und Werte übergebene sind
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv && pMitarbeiter != null && pJahr.HasValue && pPeriodeID.HasValue && pMitarbeiter.AMAMIQSTPlichtig)
                {
                    // Periode holen
                    AMAMOLOAbrechnungsPeriode abrPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new()
                    {
                        AMAKJJahr = pJahr.GetValueOrDefault(),
                        AMAAPPeriodeID = pPeriodeID.GetValueOrDefault()
                    }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                    // Without a matching payroll period the withholding-tax check is skipped and
                    // the master degree from above is kept.
                    if (abrPeriode != null)
                    {
                        // QST holen
                        AMAMOLOMitarbeiterQST mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, abrPeriode, pMitarbeiter.AMAMIMitarbeiterID, false);
                        // No withholding-tax record for the period keeps the master degree; the
                        // override only applies when a record exists.
                        if (mitarbeiterQST != null)
                        {
                            // Only declaration category 300, starting at or before the requested
                            // period, falls back to the employee master degree, and that comes
                            // from pMitarbeiter even when pMitarbeiterNeuLesen re-read the record.
                            // Every other category overrides the master value with the degree
                            // stored in the withholding-tax record.
                            if (mitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 &&
                                mitarbeiterQST.AMAMQPeriodeID <= pPeriodeID)
                            {
                                // die vorstehenden Bedingungen sind komplett erfüllt = Der Beschäftigungsgrad aus dem Stammdaten-Mitarbeiter wird zurückgegeben
                                rBeschaeftigungsGrad = pMitarbeiter.AMAMIBeschaeftigungsGrad;
                            }
                            else
                            {
                                // Beschäftigungsgrad aus der QST
                                rBeschaeftigungsGrad = mitarbeiterQST.AMAMQBeschaeftigungsGrad;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; whatever degree was set before the failure is
                // returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return rBeschaeftigungsGrad;
        }
        #endregion

        #region -> Methoden GetQSTStammdatenSperren

        /// <summary>
        /// ermittelt ob die QST vorhanden ist und ob Stammdaten Strukturen in der Aufruferklasse gesperrt werden müssen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankkontext</param>
        /// <param name="pJahr">aktuelles Jahr</param>
        /// <param name="pPeriodeID">aktuelle Periode</param>
        /// <param name="pQSTPlichtig">ist QSTPFlichtig</param>
        /// <param name="pListStrukQSTMitarbeiter">Quelldaten</param>
        /// <returns>true=Stammdaten sperren</returns>
        public static bool GetQSTStammdatenSperren(AOMandantLohnContextCore pContextMandantLohn, int? pJahr, int? pPeriodeID, bool pQSTPlichtig, List<AALStrukQSTMitarbeiter> pListStrukQSTMitarbeiter)
        {
            // Defaults to not locking, so a missing period, empty list or caught exception all
            // leave master data editable.
            bool rStammdatenSperren = false;

            try
            {
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                {
                    if (pQSTPlichtig)
                    {
                        // Null year or period become 0 through GetValueOrDefault, so the lookup
                        // then simply finds no period and nothing is locked.
                        AMAMOLOAbrechnungsPeriode abrPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new()
                        {
                            AMAKJJahr = pJahr.GetValueOrDefault(),
                            AMAAPPeriodeID = pPeriodeID.GetValueOrDefault()
                        }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        if (abrPeriode != null)
                        {
                            AALStrukQSTMitarbeiter s = null;

                            // Null or empty list means no record to judge, so master data stays
                            // unlocked.
                            if (pListStrukQSTMitarbeiter != null && pListStrukQSTMitarbeiter.Count > 0)
                            {
                                // Picks the newest record effective at or before the given year
                                // and period, skipping category 400. Year and period compare as a
                                // pair, so 2023/12 counts before 2024/3. Ties on the same period
                                // are broken by the highest AMAMQQSTID.
                                s = pListStrukQSTMitarbeiter
                                .Where(w => w.MitarbeiterQST.AMAMQJJahr < pJahr ||
                                            (w.MitarbeiterQST.AMAMQJJahr == pJahr && w.MitarbeiterQST.AMAMQPeriodeID <= pPeriodeID))
                                .Where(w => w.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 400)
                                .OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr)
                                .ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID)
                                .ThenByDescending(o => o.MitarbeiterQST.AMAMQQSTID)
                                .FirstOrDefault();
                            }

                            if (s != null && s.MitarbeiterQST != null)
                            {
                                // Any effective category other than 300 locks the master data;
                                // category 300 leaves it editable.
                                if (s.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 300)
                                {
                                    rStammdatenSperren = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the flag keeps its value from before the
                // exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return rStammdatenSperren;
        }
        #endregion

        #region -> Methoden GetMitarbetQSTAngaben

        /// <summary>
        /// ermittelt die gültigen QST_Angaben (Bestimmte Angaben nur einmalig per Periode beachten) 
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankkontext</param>
        /// <param name="pJahr">Jahr</param>
        /// <param name="pPeriodeID">Periode</param>
        /// <param name="pMitarbeiterID">MitarbeiterID</param>
        /// <param name="pLohnlaufTyp">Lohnlaufart</param>
        /// <returns>Objekt von MitarbeiterQST</returns>
        public static AMAMOLOMitarbeiterQST? GetMitarbetQSTAngaben(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pLohnlaufTyp)
        {
            AMAMOLOMitarbeiterQST? rMitarbeiterQST = null;
            // Set to true as soon as any condition rules out a result; once set, null is returned.
            bool checken = false;

            try
            {
                // Zero for year, period or employee id is treated as no input and gives null.
                if (pJahr == 0 || pPeriodeID == 0 || pMitarbeiterID == 0)
                {
                    checken = true;
                }

                // A null GLMandantLohn does not stop processing here; only a known inactive
                // withholding-tax setting does.
                if (AALGlobal.GLMandantLohn != null && !AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                {
                    checken = true;
                }

                if (!checken)
                {
                    AMAMOLOAbrechnungsPeriode abrPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new()
                    {
                        AMAKJJahr = pJahr,
                        AMAAPPeriodeID = pPeriodeID,
                    }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                    if (abrPeriode != null)
                    {
                        AMAMOLOMitarbeiterQST mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, abrPeriode, pMitarbeiterID, false);
                        // No withholding-tax record for the period means nothing to return.
                        if (mitarbeiterQST == null)
                        {
                            checken = true;
                        }

                        if (!checken)
                        {
                            // Category 300 gets special handling. Other categories return the
                            // period's record as is.
                            if (mitarbeiterQST!.AMAMQSTDeklarationsKategorie == 300)
                            {
                                // monatsweise Angaben
                                if (pLohnlaufTyp == 10)
                                {
                                    // Austrittsmonat => letzte Angabe im AUS-Lauf 
                                    if (mitarbeiterQST.AMAMQSTAustrittsGrund != 300)
                                    {
                                        // For run type 10, a category-300 record is returned only
                                        // when its exit reason is 300; otherwise the result is
                                        // null.
                                        checken = true;
                                    }
                                }
                                else
                                {
                                    // Steps back one period with year rollover, so period 1 of
                                    // 2024 becomes period 12 of 2023. This assumes periods 1 to
                                    // 12.
                                    int newJahr = pJahr;
                                    int newPeriodeID = pPeriodeID;

                                    if (newPeriodeID == 1)
                                    {
                                        newJahr--;
                                        newPeriodeID = 12;
                                    }
                                    else
                                    {
                                        newPeriodeID--;
                                    }

                                    //die letzten "gültigen" Angaben holen (kein Austritt als Basis)
                                    abrPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new()
                                    {
                                        AMAKJJahr = newJahr,
                                        AMAAPPeriodeID = newPeriodeID,
                                    }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                    // If the previous period does not exist, the current period's
                                    // record is still held and is returned.
                                    if (abrPeriode != null)
                                    {
                                        // Replaces the current record with the newest one from the
                                        // previous period that is not an exit; this is the record
                                        // returned.
                                        mitarbeiterQST = AMADBLOMitarbeiterQST.SelectNeusteKeinAustritt(pContextMandantLohn, abrPeriode, pMitarbeiterID);
                                    }

                                    // The previous-period lookup may yield no record, in which
                                    // case null is returned.
                                    if (mitarbeiterQST == null)
                                    {
                                        checken = true;
                                    }
                                }
                            }
                        }

                        // sind die definitiven Angaben zu entnehmen?
                        if (!checken && mitarbeiterQST != null)
                        {
                            rMitarbeiterQST = mitarbeiterQST;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers get null on failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return rMitarbeiterQST;
        }
        #endregion
    }
}
