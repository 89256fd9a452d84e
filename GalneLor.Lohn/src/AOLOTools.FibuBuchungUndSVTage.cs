/*
 * Static payroll helpers: one method turns a posting voucher and its booking lists into an XML
 * document and zips it with a password into the ledger interface folder. Two methods count SV days
 * over a month or a year from an employee's employment periods. One finds the date from which QST
 * is calculated in a year, and one runs the QST correction dialog modally. The export opens its
 * own mandant database context, while the day counts and the start date read through the context
 * the caller passes in. Each method catches its own exceptions and logs them, then returns an
 * error object, a partial sum, null or false instead of throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.AOLohnToFibu.Buchung.V001;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Xml;

namespace GalneLor.Lohn;

public static partial class AOLOTools
{

    /// <summary>
    /// Diese Methode erstellt in den Lohndaten die Buchungszeilen anhand Buchungsbeleg für die Fibu
    /// </summary>
    public static AALStrukError CreateLohnToFibuBuchung(AOLOStrukturen.AALStructGalneLorFibuSchnittstelleDateiErstellenIN pGalneLorFibuSchnittstelleDateiErstellenIN)
    {
        // Returned as is when the guard below fails, so a call without a voucher or without the
        // ledger link enabled writes no file and sets no error flag here.
        AALStrukError aALStrukError = new AALStrukError();

        string zielVerzeichnisFibuErstellung = string.Empty;
        // Name of the only data entry written into the zip archive.
        string dateinameImZipFile = "Lohn.xml";
        try
        {
            // The export runs only when there is an input, a voucher, and the mandant's ledger
            // link flag equal to 1; anything else skips straight to the return.
            if (pGalneLorFibuSchnittstelleDateiErstellenIN != null && pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg != null && AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 1)
            {
                zielVerzeichnisFibuErstellung = pGalneLorFibuSchnittstelleDateiErstellenIN.ZielVerzeichnis + "\\" + AALGlobal.GLFibuSchnittstelleUnterVerzeichnisLohnToFibu;
                AALGlobal.CreateDirectoryIfNotExist(zielVerzeichnisFibuErstellung);
                // Number read through GetAndSetWert from the stored parameter; it becomes the
                // zero-padded six-digit prefix of the zip name, so 42 gives 000042_Buchungen.zip.
                int fileIDNummer = AMADBParameter.GetAndSetWert("MALOLASTFIBUFILEID");


                Document buchhaltungsdatei = new Document();
                buchhaltungsdatei.Header = new DocumentHeader();
                buchhaltungsdatei.Header.Version = 1;
                buchhaltungsdatei.Header.ErstellDatum = DateTime.Now;
                buchhaltungsdatei.Header.BelegDatum = pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg.AMABBBelegdatum.GetValueOrDefault();
                buchhaltungsdatei.Header.Beleg = pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg.AMABBBelegNummer;
                buchhaltungsdatei.Header.BelegID = pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg.AMABBBelegID;
                // A transit account value that Convert.ToInt32 cannot convert throws and ends in
                // the catch with the error flag set.
                buchhaltungsdatei.Header.DurchlaufKonto = Convert.ToInt32(pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg.AMABBFibuDurchlaufkonto);
                buchhaltungsdatei.Header.SammelBuchung = pGalneLorFibuSchnittstelleDateiErstellenIN.Sammelbuchung;
                // Only the two known interface types set RecType; any other type leaves it unset
                // and also fills neither the storno nor the booking sections below.
                if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
                {
                    buchhaltungsdatei.Header.RecType = "B"; // Buchung
                }
                else if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
                {
                    buchhaltungsdatei.Header.RecType = "S"; // Storno
                }

                // The context is disposed at the end of this block; only the detail rows are read
                // from it, so everything after the block works on in-memory data.
                using (AOMandantLohnContextCore dbMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandant);

                    //1. Alle Buchungen der Sammelbuchung aus Datenbank holen
                    List<AMAMOLOBuchungsbelegDetail> listBuchungsbelegDetail = new List<AMAMOLOBuchungsbelegDetail>(AMADBLOBuchungsbelegDetail.SelectAllBuchungsbelegDetail(dbMandant, pGalneLorFibuSchnittstelleDateiErstellenIN.Buchnungsbeleg));

                    // With no detail rows the document keeps only its header, yet it is still
                    // serialized and zipped below.
                    if (listBuchungsbelegDetail != null && listBuchungsbelegDetail.Count > 0)
                    {
                        if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
                        {
                            //kein Lohndaten dann Storno

                            var storoElement = listBuchungsbelegDetail.GroupBy(
                                g => new { g.AMABBDBelegdatum })
                                .Select(s => new { s.Key.AMABBDBelegdatum })
                                .OrderBy(o => o.AMABBDBelegdatum);

                            // The query yields each distinct voucher date of the details once,
                            // oldest first; e.g. rows dated 31.01, 31.01 and 28.02 give two storno
                            // entries, 31.01 then 28.02.
                            if (storoElement != null)
                            {
                                if (storoElement.Count() > 0)
                                {
                                    foreach (var item in storoElement)
                                    {
                                        DocumentBuchung1 fibuStornoBelege = new DocumentBuchung1();
                                        fibuStornoBelege.Datum = item.AMABBDBelegdatum.GetValueOrDefault();
                                        // The storno list is created on first use, so it stays
                                        // null when no date is found.
                                        if (buchhaltungsdatei.Storno == null)
                                        {
                                            buchhaltungsdatei.Storno = new List<DocumentBuchung1>();
                                        }
                                        buchhaltungsdatei.Storno.Add(fibuStornoBelege);
                                    }
                                }
                            }
                        }
                        else if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
                        {
                            // Each payroll booking passed in by the caller becomes one entry in
                            // the Lohndaten section, in input order.
                            if (pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenLohndaten != null && pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenLohndaten.Count > 0)
                            {
                                foreach (AOLOStrukturen.AALStructGalneLorFibuSchnittstelleBuchungen item in pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenLohndaten)
                                {
                                    DocumentLohndatenBuchung fibuLohndatenBuchung = new DocumentLohndatenBuchung();

                                    fibuLohndatenBuchung.Datum = item.Datum.GetValueOrDefault();
                                    fibuLohndatenBuchung.SollKonto =Convert.ToInt32(item.KontoSoll);
                                    fibuLohndatenBuchung.HabenKonto = Convert.ToInt32(item.KontoHaben);
                                    fibuLohndatenBuchung.Text = item.Buchungstext;
                                    fibuLohndatenBuchung.Betrag = item.Betrag.GetValueOrDefault();
                                    // With these *Specified flags false, exchange rate, foreign
                                    // amount and VAT values are marked as absent for payroll
                                    // lines.
                                    fibuLohndatenBuchung.KursSpecified = false;
                                    fibuLohndatenBuchung.BetragFWSpecified = false;
                                    fibuLohndatenBuchung.Waehrung = item.Waehrung;
                                    fibuLohndatenBuchung.MwstCodeSpecified = false;
                                    fibuLohndatenBuchung.MwstSatzSpecified = false;

                                    // The section and its list are created on the first booking
                                    // only, with totals zeroed until they are computed from the
                                    // database details below.
                                    if (buchhaltungsdatei.Lohndaten == null)
                                    {
                                        buchhaltungsdatei.Lohndaten = new DocumentLohndaten();
                                        buchhaltungsdatei.Lohndaten.BetragTotalHaben = 0;
                                        buchhaltungsdatei.Lohndaten.BetragTotalSoll = 0;
                                    }
                                    if (buchhaltungsdatei.Lohndaten.Buchung == null)
                                    {
                                        buchhaltungsdatei.Lohndaten.Buchung = new List<DocumentLohndatenBuchung>();
                                    }
                                    buchhaltungsdatei.Lohndaten.Buchung.Add(fibuLohndatenBuchung);
                                }
                            }

                            // Totals are set only when at least one payroll booking was added;
                            // they come from the stored voucher details, not from the bookings
                            // passed in.
                            if (buchhaltungsdatei.Lohndaten != null && buchhaltungsdatei.Lohndaten.Buchung != null && buchhaltungsdatei.Lohndaten.Buchung.Count > 0)
                            {
                                // Sums details of type employee payroll or payout posted on the
                                // transit account's Soll side; e.g. Soll rows of 5000 and 200 plus
                                // a Haben row of 4800 give BetragTotalSoll 5200 and
                                // BetragTotalHaben 4800.
                                buchhaltungsdatei.Lohndaten.BetragTotalSoll = (decimal)listBuchungsbelegDetail.Where(w => (w.AMABBDTyp == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer || w.AMABBDTyp == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungAuszahlung) 
                                && w.AMABBDDurchlaufKontoSteuerung == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Soll)
                                    .Sum(s => s.AMABBDBetrag);

                                // Same type filter as the Soll total, restricted to details on the
                                // Haben side.
                                buchhaltungsdatei.Lohndaten.BetragTotalHaben = (decimal)listBuchungsbelegDetail.Where(w => (w.AMABBDTyp == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer || w.AMABBDTyp == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungAuszahlung)
                                && w.AMABBDDurchlaufKontoSteuerung == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Haben)
                                    .Sum(s => s.AMABBDBetrag);
                            }

                            // Payout bookings go into their own Auszahlung section as plain
                            // bookings, whether or not payroll bookings were added.
                            if (pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenAuszahlungen != null && pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenAuszahlungen.Count > 0)
                            {
                                foreach (AOLOStrukturen.AALStructGalneLorFibuSchnittstelleBuchungen item in pGalneLorFibuSchnittstelleDateiErstellenIN.ListFibuBuchungenAuszahlungen)
                                {
                                    DocumentBuchung fibuLohndatenBuchung = new DocumentBuchung();
                                    fibuLohndatenBuchung.Datum = item.Datum.GetValueOrDefault();
                                    fibuLohndatenBuchung.SollKonto = Convert.ToInt32(item.KontoSoll);
                                    fibuLohndatenBuchung.HabenKonto = Convert.ToInt32(item.KontoHaben);
                                    fibuLohndatenBuchung.Text = item.Buchungstext;
                                    fibuLohndatenBuchung.Betrag = item.Betrag.GetValueOrDefault();
                                    // Rate and foreign-currency amount are marked present for any
                                    // currency string other than CHF, including null; missing
                                    // values become 0 through GetValueOrDefault.
                                    if (item.Waehrung != "CHF")
                                    {
                                        fibuLohndatenBuchung.KursSpecified= true;
                                        fibuLohndatenBuchung.Kurs = item.Kurs.GetValueOrDefault();
                                        fibuLohndatenBuchung.BetragFWSpecified = true;
                                        fibuLohndatenBuchung.BetragFW = item.BetragFW.GetValueOrDefault();
                                    }                        
                                    fibuLohndatenBuchung.Waehrung = item.Waehrung;
                                    fibuLohndatenBuchung.MwstCodeSpecified = false;
                                    fibuLohndatenBuchung.MwstSatzSpecified = false;

                                    if (buchhaltungsdatei.Auszahlung == null)
                                    {
                                        buchhaltungsdatei.Auszahlung = new List<DocumentBuchung>();
                                    }
                                    buchhaltungsdatei.Auszahlung.Add(fibuLohndatenBuchung);
                                }
                            }
                        }
                    }
                }


                // fertige xml-Definition serialisieren
                string result = buchhaltungsdatei.Serialize();


                // The serialized text is reloaded into an XmlDocument with whitespace preserved
                // and saved into this stream, which feeds the zip entry.
                MemoryStream memoryStream;
                XmlDocument xmlDodument = new XmlDocument();
                memoryStream = new MemoryStream();
                xmlDodument.PreserveWhitespace = true;
                xmlDodument.LoadXml(result);
                xmlDodument.Save(memoryStream);
                // Rewinds after Save so the zip routine reads the XML from its first byte instead
                // of from the end of the stream.
                memoryStream.Seek(0, SeekOrigin.Begin);

                var zipDateiInfo = new AALStrukZipFileMitInfoStream();
                zipDateiInfo.ZipDateiName = zielVerzeichnisFibuErstellung + "\\" + fileIDNummer.ToString("D6") + "_Buchungen.zip";
                zipDateiInfo.DateiNameInfoImZip = string.Empty;
                // No info entry: only the XML data entry goes into the archive.
                zipDateiInfo.FileStreamInfo = null;
                zipDateiInfo.DateiNameDatenImZip = dateinameImZipFile;
                zipDateiInfo.FileStreamDaten = memoryStream;
                // Two separate checks; an interface type other than the two known ones leaves
                // Kommentar unset.
                if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung)
                {
                    zipDateiInfo.Kommentar = "Buchungen aus GalneLor Lohn";
                }
                if (pGalneLorFibuSchnittstelleDateiErstellenIN.SchnittstellenTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno)
                {
                    zipDateiInfo.Kommentar = "Storno aus GalneLor Lohn";
                }
                // The archive is created with this password.
                zipDateiInfo.Passwort = "<FIBU_ZIP_PASSWORD>";
                AALStrukError strukError = AALGlobal.ZipCreateDatenSicherungsDatei(zipDateiInfo);
                // Only the zip routine's error flag and message are carried over to the result.
                if (strukError.Error == true)
                {
                    aALStrukError.Error = true;
                    aALStrukError.Message = strukError.Message;
                }
            }
        }
        catch (System.Exception Ex)
        {
            // Any exception, such as a failed account conversion or XML load, becomes an error
            // result with the innermost exception's text and is also logged.
            aALStrukError.Error = true;
            aALStrukError.Message = Ex.GetBaseException().ToString();
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            //Mauszeiger wieder normal
            AALGlobal.SetMouseCursorToNull();
        }
        return aALStrukError;
    }

    /// <summary>
    /// Diese Methode errechnet die SV-Tage für einen Monat
    /// mit den Daten aus der Beschäftigungsdauer
    /// Extra nur für den Monat weil es wird eine Verfügungswert damit errech,
    /// falls ein Eintritt mehrmals im Monat geht dann können die nicht
    /// addiert werden
    /// </summary>
    public static int CalcSVTageMonat(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, DateTime pVonDatum, DateTime pBisDatum)
    {
        // Running total over all periods found; an exception inside the loop leaves the sum
        // accumulated so far as the result.
        int svTageMonat = 0;
        int tageSummeHelp = 0;
        DateTime von;
        DateTime bis;
        int helpVertragVon;
        int helpVertragBis;

        try
        {
            if (pLohndatenMitarbeiter != null)
            {
                von = pVonDatum;
                // Periods are selected for the employee ID and the requested date range only.
                List<AMAMOLOMitarbeiterEinAustritt> listBschaeftigungsDauer = AMADBLOMitarbeiterEinAustritt.SelectAlleBeschaeftigungsDauerAnhandDatum(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID }, pVonDatum, pBisDatum);


                if (listBschaeftigungsDauer != null)
                {
                    if (listBschaeftigungsDauer.Count > 0)
                    {
                        // Sorted by entry date, so periods are summed oldest first; the order does
                        // not change the sum.
                        listBschaeftigungsDauer = listBschaeftigungsDauer.OrderBy(o => o.AMAAEDatumEintritt).ToList();
                        foreach (AMAMOLOMitarbeiterEinAustritt item in listBschaeftigungsDauer)
                        {
                            tageSummeHelp = 0;

                            // The counted span starts at the later of entry date and range start.
                            if (item.AMAAEDatumEintritt < pVonDatum)
                            {
                                von = pVonDatum;
                            }
                            else
                            {
                                // A period without an entry date fails this cast and ends the
                                // calculation in the catch.
                                von = (DateTime)item.AMAAEDatumEintritt;
                            }
                            int monthDateVon = von.Month;
                            // Only the day of the month is used; SetDayTo30 then normalizes it for
                            // its month before counting.
                            helpVertragVon = von.Day;
                            //AGR-110
                            helpVertragVon = AOUCalculateDate.SetDayTo30(monthDateVon, helpVertragVon);


                            // The span ends at the exit date when it lies before the range end; a
                            // period with no exit or a later exit counts up to the range end.
                            if (item.AMAAEDatumAustritt != null && item.AMAAEDatumAustritt < pBisDatum)
                            {
                                bis = (DateTime)item.AMAAEDatumAustritt;
                            }
                            else
                            {
                                bis = pBisDatum;
                            }
                            int monthDateBis = bis.Month;
                            helpVertragBis = bis.Day; ;

                            //AGR-110
                            helpVertragBis = AOUCalculateDate.SetDayTo30(monthDateBis, helpVertragBis);

                            // Only days are compared, so both ends are taken to lie in the same
                            // month; e.g. normalized days 10 and 30 give 30 − 10 + 1 = 21, and two
                            // periods of 10 and 12 days in one month add up to 22.
                            tageSummeHelp = helpVertragBis - helpVertragVon + 1;
                            svTageMonat = svTageMonat + tageSummeHelp;
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            // The error is only logged; the caller receives the sum reached so far, 0 if the first
            // period failed.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return svTageMonat;
    }

    /// <summary>
    /// Diese Methode ermittelt das allgemein verwendete Datum für den Anfang der QST-Berechnung
    /// der AMA verwendet für die QST-Berechnung immer den Anfang des Jahres
    /// Ausnahme:
    /// neue Mitarbeiter im laufenden Jahr
    /// Quellensteuersatzänderungen im laufenden Jahr in diesem Fall dürfen die vorherige QST-Steuersätze nicht mehr verwendet werden => siehe Nachbelastung QST
    /// </summary>
    public static DateTime? StartDatumFuerQSTBerechnungErmitteln(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, int pJahr, DateTime pBisDatum)
    {
        // Stays null when the year is not positive, the employee is null or an exception occurs,
        // because it is assigned only after all steps succeed.
        DateTime? dStartDatumQSTBerechnung = null;
        DateTime? startAnfangJahr = null;
        DateTime? datumEintritt = null;
        DateTime? periodeQSTKantonGeaendert = null;

        try
        {

            if (pJahr > 0)
            {
                if (pLohndatenMitarbeiter != null)
                {
                    // The default start is 1 January of the given year.
                    startAnfangJahr = new DateTime(pJahr, 1, 1);
                    List<AMAMOLOMitarbeiterEinAustritt> listBschaeftigungsDauer = AMADBLOMitarbeiterEinAustritt.SelectAlleBeschaeftigungsDauerAnhandDatum(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID }, (DateTime)startAnfangJahr, pBisDatum);
                    if (listBschaeftigungsDauer != null)
                    {
                        if (listBschaeftigungsDauer.Count > 0)
                        {
                            // The earliest entry date among periods from 1 January up to pBisDatum
                            // replaces 1 January when it is later; e.g. an entry on 15.03 moves
                            // the start to 15.03.
                            listBschaeftigungsDauer = listBschaeftigungsDauer.OrderBy(o => o.AMAAEDatumEintritt).ToList();

                            datumEintritt = listBschaeftigungsDauer.First().AMAAEDatumEintritt;
                            if (datumEintritt > startAnfangJahr)
                            {
                                startAnfangJahr = datumEintritt.GetValueOrDefault();
                            }
                        }
                    }

                    //holt sich aus der Datenbank der Kantonsgeänderte Monatsangaben
                    List<AALStrukMonatQSTKanton> listStrukQSTKanton = AMADBLOLohndatenMitarbeiter.SelectAlleLohnabrechnungGroupByQSTKanton(pContextMandantLohn, pLohndatenMitarbeiter.AMAMIMitarbeiterID, pJahr, pLohndatenMitarbeiter.AMAAPPeriodeID);
                    // Rows hold the QST canton per payroll period; with one row or none no change
                    // can be detected and the start stays as it is.
                    if (listStrukQSTKanton != null)
                    {
                        if (listStrukQSTKanton.Count > 1)
                        {
                            // Newest period first, so the first row holds the current canton and
                            // the loop stops at the most recent period with a different one.
                            listStrukQSTKanton = listStrukQSTKanton.OrderByDescending(o => o.Lohnjahr).ThenByDescending(o => o.PeriodeID).ToList();

                            foreach (AALStrukMonatQSTKanton item in listStrukQSTKanton)
                            {
                                if (item.QSTKanton != listStrukQSTKanton.FirstOrDefault().QSTKanton)
                                {
                                    // The start becomes the first day of the month after that
                                    // period, with PeriodeID used as the month number; e.g.
                                    // periods 6, 5, 4 with cantons A, A, B give PeriodeID 4 and 1
                                    // May. The year is always pJahr, and PeriodeID 12 would give
                                    // month 13, which throws and yields null.
                                    periodeQSTKantonGeaendert = new DateTime(pJahr, item.PeriodeID + 1, 1);
                                    break;
                                }
                            }

                            if (periodeQSTKantonGeaendert != null)
                            {
                                // Only a change later than the current start moves it, so a canton
                                // change before the entry date keeps the entry date.
                                if (periodeQSTKantonGeaendert > startAnfangJahr)
                                {
                                    startAnfangJahr = new DateTime(((DateTime)periodeQSTKantonGeaendert).Year, ((DateTime)periodeQSTKantonGeaendert).Month, ((DateTime)periodeQSTKantonGeaendert).Day);
                                }
                            }
                        }
                    }

                    dStartDatumQSTBerechnung = startAnfangJahr;
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString());
        }


        return dStartDatumQSTBerechnung;
    }

    /// <summary>
    /// Diese Methode errechnet die SV-Tage für ein JAhr
    /// mit den Daten aus der Beschäftigungsdauer
    /// </summary>
    public static int CalcSVTageJahr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, DateTime pVonDatum, DateTime pBisDatum)
    {
        // Works like the monthly count, but the span of each period may cover several months.
        int svTageSumme = 0;
        int tageSummeHelp = 0;
        DateTime von;
        DateTime bis;
        int helpVertragVon;
        int helpVertragBis;
        int monthDateVon;
        int monthDateBis;
        try
        {
            if (pLohndatenMitarbeiter != null)
            {
                von = pVonDatum;
                List<AMAMOLOMitarbeiterEinAustritt> listBschaeftigungsDauer = AMADBLOMitarbeiterEinAustritt.SelectAlleBeschaeftigungsDauerAnhandDatum(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID }, pVonDatum, pBisDatum);


                if (listBschaeftigungsDauer != null)
                {
                    if (listBschaeftigungsDauer.Count > 0)
                    {
                        listBschaeftigungsDauer = listBschaeftigungsDauer.OrderBy(o => o.AMAAEDatumEintritt).ToList();
                        foreach (AMAMOLOMitarbeiterEinAustritt item in listBschaeftigungsDauer)
                        {
                            tageSummeHelp = 0;

                            if (item.AMAAEDatumEintritt < pVonDatum)
                            {
                                von = pVonDatum;
                            }
                            else
                            {
                                von = (DateTime)item.AMAAEDatumEintritt;
                            }
                            // The month numbers are kept so the month difference can be weighted
                            // with 30 days each.
                            monthDateVon = von.Month;
                            helpVertragVon = von.Day;
                            //AGR-110
                            helpVertragVon = AOUCalculateDate.SetDayTo30(monthDateVon, helpVertragVon);

                            // Same end rule as the monthly count: exit date if before the range
                            // end, otherwise the range end.
                            if (item.AMAAEDatumAustritt != null && item.AMAAEDatumAustritt < pBisDatum)
                            {
                                bis = (DateTime)item.AMAAEDatumAustritt;
                            }
                            else
                            {
                                bis = pBisDatum;
                            }
                            monthDateBis = bis.Month;
                            helpVertragBis = bis.Day; ;

                            //AGR-110
                            helpVertragBis = AOUCalculateDate.SetDayTo30(monthDateBis, helpVertragBis);

                            // Each month between the two ends counts 30 days: e.g. 1 March to 30
                            // June with normalized days 1 and 30 gives (6 − 3) × 30 + 30 − 1 + 1 =
                            // 120. The year is not used, so both ends are expected in the same
                            // calendar year.
                            tageSummeHelp = (monthDateBis - monthDateVon) * 30 + helpVertragBis - helpVertragVon + 1;
                            svTageSumme = svTageSumme + tageSummeHelp;
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            // Only logged; the sum reached before the failure is returned.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return svTageSumme;
    }


    /// <summary>
    /// Shows the QST correction dialog modally and returns true only when its view model reports a
    /// confirmed result; a cancel or any exception gives false.
    /// </summary>
    public static bool QSTKorrekturWizard(AOLOStrukturen.AALStructQSTKorrekturWizard pQSTKorrekturWizard)
    {
        bool bErfolg = false;

        try
        {
            var view = new GalneLor.Lohn.WIQuellensteuerKorrekturErstellenView();
            GalneLor.Lohn.WIQuellensteuerKorrekturErstellenViewModel viewModel = null;


            // Reuses the view's own DataContext only when its runtime type is exactly the view
            // model type; a subclass or any other object is replaced by a new view model.
            if (view.DataContext != null && view.DataContext.GetType() == typeof(GalneLor.Lohn.WIQuellensteuerKorrekturErstellenViewModel))
            {
                viewModel = (GalneLor.Lohn.WIQuellensteuerKorrekturErstellenViewModel)view.DataContext;
            }
            else
            {
                viewModel = new GalneLor.Lohn.WIQuellensteuerKorrekturErstellenViewModel();
                view.DataContext = viewModel;
            }

            // The input is handed over before the dialog opens, so the view model has it from the
            // start.
            viewModel.StartStrucQSTKorrektur = pQSTKorrekturWizard;

            // In the normal payroll run the dialog is placed 40 pixels right of and below the
            // owner's top-left corner, otherwise it is centered on the owner; a null owner in the
            // normal run throws here and the method returns false.
            view.Owner = pQSTKorrekturWizard.OwnerWindow;
            if (pQSTKorrekturWizard.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormalLohnlauf)
            {
                view.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                view.Left = pQSTKorrekturWizard.OwnerWindow.Left + 40;
                view.Top = pQSTKorrekturWizard.OwnerWindow.Top + 40;
            }
            else
            {
                view.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            // The view model gets the dialog window itself as its start owner window.
            viewModel.StartOwnerWindow = view;

            // Blocks until the dialog closes; its return value is ignored and the view model's
            // DialogResult decides the result.
            view.ShowDialog();

            if (viewModel.DialogResult)
            {
                bErfolg = true;
            }
            else
            {
                //wurde abgebrochen
                bErfolg = false;
            }

            // Cleanup runs after the dialog has closed, and only if the view implements
            // IAOCleanup; an exception thrown earlier skips it.
            if (view is GalneLor.Utilities.IAOCleanup cleanup)
            {
                cleanup.AOCleanup();
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            // The cursor reset runs on success, cancel and failure alike.
            AALGlobal.SetMouseCursorToNull();
        }
        return bErfolg;
    }
}
