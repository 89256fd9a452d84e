/*
 * Turns numeric report type codes into DevExpress reports and shows them to the user.
 * GetStandardReport builds a report in code, GetReport and ShowAuswahlReport load stored layouts
 * from the mandant database, and GetReportDataSource builds sample data for each type.
 * ShowAuswahlReport decides between a stored and a standard report, opening a selection dialog
 * when several reports fit the module and type. It then fills payroll-slip parameters before the
 * report goes to ShowRibbonPrintPreview. Every method reads global state from AALGlobal
 * (connection string, current mandant, calendar year), so that state must be set first. Exceptions
 * are logged through AALGlobalLog and swallowed, so callers see null or a partly filled result
 * instead of an exception.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraReports.UI;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;
using GalneLor.Report.Lohn.Auswertungen.MitarbeiterLohnkonto;
using GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;
using GalneLor.Report.Lohn.Auswertungen.Buchungsbeleg;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using GalneLor.Report.Lohn.Auswertungen.Unternehmen;
using GalneLor.Report.Lohn.Auswertungen.Lohnart;
using GalneLor.Report.Lohn.Transmitter;
using GalneLor.Report.Lohn.Auswertungen.Transmitter;
using GalneLor.Report.Lohn.Auswertungen.Auszahlung;
using System.Diagnostics;

namespace GalneLor.Report
{
    /// <summary>
    /// Holds no state of its own; all inputs besides the parameters come from AALGlobal, so results
    /// change when the global mandant or calendar year changes.
    /// </summary>
    public static class AORETool
    {
        //***************************************************************************************
        // Gibt einen Standardreport zurück
        //***************************************************************************************
        public static DevExpress.XtraReports.UI.XtraReport GetStandardReport(int pReportTyp)
        {
            // Stays null for any type code without a case below, since the switch has no default;
            // callers must check for null.
            DevExpress.XtraReports.UI.XtraReport result = null;
            // Errors thrown while constructing a report are caught and logged, and the method then
            // returns null.
            try
            {
                // The same twelve type codes appear in GetReportDataSource; a new report type
                // needs a case in both methods to get both a layout and sample data.
                switch (pReportTyp)
                {
                    // Lohnabrechnung
                    case 6010:
                        result = new ReportLohnabrechnung();
                        break;
                    // Mitarbeiterstammblatt
                    case 6100:
                        result = new ReportMitarbeiterstammblatt();
                        break;
                    // Mitarbeiterstammblatt leer
                    case 6102:
                        result = new ReportMitarbeiterstammblattLeer();
                        break;
                    // Mitarbeiterliste
                    case 6105:
                        result = new ReportMitarbeiterliste();
                        break;
                    // Barquittung
                    case 6130:
                        result = new ReportMitarbeiterBarQuittung();
                        break;
                    // Unternehmensdaten
                    case 6150:
                        result = new ReportUnternehmensdaten();
                        break;
                    // Lohnartenstamm
                    case 6180:
                        result = new ReportLohnartenstamm();
                        break;
                    // Mitarbeiter Lohnkonto
                    case 6210:
                        result = new ReportMitarbeiterLohnkonto();
                        break;
                    // Lohnarten Rekapitulation
                    case 6200:
                        result = new ReportLohnartenRekapitulation();
                        break;
                    // Zahlungsauftrag
                    case 6300:
                        result = new ReportZahlungsauftrag();
                        break;
                    // Buchungsbeleg
                    case 6400:
                        result = new ReportBuchungsbeleg();
                        break;
                    // Transmitter Druck
                    case 6500:
                        result = new ReportTransmitterResult();
                        break;
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs only the innermost exception, so messages of wrapping
                // exceptions do not reach the log.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return (result);
        }

        //***************************************************************************************
        // Gibt das entsprechende Report aus der DB zurück
        //***************************************************************************************
        public static AALStrukLadenReport GetReport(int pReportID)
        {
            // Created before the try, so the caller always gets a struct; if an exception occurs,
            // the catch does not record it in StrukError, and the struct keeps its constructed
            // defaults.
            AALStrukLadenReport result = new AALStrukLadenReport();

            try
            {
                // The context is disposed when the try block ends, after the report object has
                // been copied into the result.
                using var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                // Each database access in this class calls this on a fresh context before
                // querying.
                AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                // Query by example: a model carrying only the report ID serves as the lookup key.
                AALStrukSelectReport tempSelectReport = AMADBLOReport.SelectOne_NEU(ctx, new AMAMOLOReport() { AMAREReportID = pReportID });
                // On success only the layout object inside the loaded model is passed on, not the
                // model itself.
                if (tempSelectReport.StrukError.Error == false)
                {
                    result.Report = tempSelectReport.Report.Report;
                }
                else
                {
                    // On failure the error is forwarded and Report is forced to null, so callers
                    // must test StrukError before using Report.
                    result.StrukError = tempSelectReport.StrukError;
                    result.Report = null;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return (result);
        }


        //***************************************************************************************
        // Gibt einen Standardreport zurück
        //***************************************************************************************
        public static DevExpress.XtraReports.UI.XtraReport GetReportDataSource(int pReportTyp)
        {
            // Returns a new, empty XtraReport with only DataSource set, filled for the given type
            // from the current mandant and calendar year; the layout is not included.
            DevExpress.XtraReports.UI.XtraReport result = null;

            try
            {
                switch (pReportTyp)
                {
                    // Lohnabrechnung
                    case 6010:
                        // The context stays open while GetDatenLohnabrechnung runs, because that
                        // call happens inside the using block.
                        using (var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                            // Takes the newest payroll run of the global calendar year.
                            AMAMOLOLohndatenKopf lohndatenKopf = AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(ctx, AALGlobal.GLLOKalenderJahr, true);
                            // Starts as an empty list, so when no payroll run exists for the year
                            // the data builder gets an empty list and a null LohndatenKopf rather
                            // than a null list.
                            List<AMAMOLOLohndatenMitarbeiter> filterListMitarbeiterLohndaten = new List<AMAMOLOLohndatenMitarbeiter>();
                            if (lohndatenKopf != null)
                            {
                                filterListMitarbeiterLohndaten = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(ctx, lohndatenKopf));
                            }
                            AALStrukAufrufDatenLohnabrechnung tempStruk = new AALStrukAufrufDatenLohnabrechnung();
                            tempStruk.LohndatenKopf = lohndatenKopf;
                            tempStruk.ListLohndatenMitarbeiter = filterListMitarbeiterLohndaten;
                            tempStruk.Mitarbeiter = null;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(tempStruk);
                        }
                        break;
                    // Mitarbeiterstammblatt
                    case 6100:
                        {
                            // Selection uses the current mandant and year, with the current time
                            // as Stichtag; the remaining selection values are fixed constants.
                            AALStrukRepSelektionMitarbeiterstammblatt tempStruk = new AALStrukRepSelektionMitarbeiterstammblatt();
                            tempStruk.MandantID = AALGlobal.GLAktuelleMandantenID;
                            tempStruk.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            tempStruk.Stichtag = DateTime.Now;
                            tempStruk.SelektionMitarbeiter = 2;
                            tempStruk.ListSelekterteMitarbeiter = null;
                            tempStruk.AbteilungID = -1;
                            tempStruk.GruppeID = -1;
                            tempStruk.QSTID = -1;
                            // Verarbeitung may be null after construction, so it is created before
                            // its flags are set; every include flag is then turned on, so the
                            // sample data covers every optional section.
                            if (tempStruk.Verarbeitung is null) { tempStruk.Verarbeitung = new AALStrukRepVerarbeitungMitarbeiter(); }
                            tempStruk.Verarbeitung.InklusivFamilie = true;
                            tempStruk.Verarbeitung.InklusivAuszahlungsadressen = true;
                            tempStruk.Verarbeitung.InklusivGrundlohndaten = true;
                            tempStruk.Verarbeitung.InklusivStatistik = true;
                            tempStruk.Verarbeitung.InklusivLohnausweis = true;
                            tempStruk.Verarbeitung.InklusivFoto = true;
                            tempStruk.Verarbeitung.InklusivBemerkung = true;
                            tempStruk.Sortierung = 0;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = Mitarbeiterstammblatt.GetDatenMitarbeiterstammblatt(tempStruk);
                        }
                        break;
                    // Mitarbeiterstammblatt leer
                    case 6102:
                        {
                            // The blank sheet needs only the mandant and year.
                            AALStrukRepSelektionMitarbeiterstammblattLeer tempStruk = new AALStrukRepSelektionMitarbeiterstammblattLeer();
                            tempStruk.MandantID = AALGlobal.GLAktuelleMandantenID;
                            tempStruk.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = MitarbeiterstammblattLeer.GetDatenMitarbeiterstammblattLeer(tempStruk);
                        }
                        break;
                    // Mitarbeiterliste
                    case 6105:
                        {
                            // Uses the same selection values as the Mitarbeiterstammblatt case
                            // above, but sets no Verarbeitung options.
                            AALStrukRepSelektionMitarbeiterstammblatt tempStruk = new AALStrukRepSelektionMitarbeiterstammblatt();
                            tempStruk.MandantID = AALGlobal.GLAktuelleMandantenID;
                            tempStruk.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            tempStruk.Stichtag = DateTime.Now;
                            tempStruk.SelektionMitarbeiter = 2;
                            tempStruk.ListSelekterteMitarbeiter = null;
                            tempStruk.AbteilungID = -1;
                            tempStruk.GruppeID = -1;
                            tempStruk.QSTID = -1;
                            tempStruk.Sortierung = 0;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = Mitarbeiterliste.GetDatenMitarbeiterliste(tempStruk);
                        }
                        break;
                    // Barquittungen
                    case 6130:
                        {
                            // The receipt data comes from a one-item list whose payout has a null
                            // payroll payout and a default-constructed advance, so the data
                            // describes a single receipt.
                            result = new DevExpress.XtraReports.UI.XtraReport();

                            //Fake da hier der soeben ausbezahlte Vorschuss aus dem Menu gar nicht vorhanden ist
                            AMAMOLOMitarbeiterVorschuss tempMitarbeiterVorschuss = new AMAMOLOMitarbeiterVorschuss();

                            List<AALStrukAuszahlung> list = new List<AALStrukAuszahlung>();

                            AALStrukAuszahlung tempAuszahlung = new AALStrukAuszahlung();
                            tempAuszahlung.LohndatenMitarbeiterAuszahlung = null;
                            tempAuszahlung.MitarbeiterVorschuss = tempMitarbeiterVorschuss;

                            list.Add(tempAuszahlung);

                            result.DataSource = MitarbeiterBarQuittung.GetDatenMitarbeiterBarQuittung(list);
                        }
                        break;
                    // Unternehmensdaten
                    case 6150:
                        result = new DevExpress.XtraReports.UI.XtraReport();
                        // The mandant is passed as a model with only its ID set.
                        result.DataSource = Unternehmensdaten.GetDatenUnternehmensdaten(AALGlobal.GLLOKalenderJahr, new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID });
                        break;
                    // Lohnartenstamm
                    case 6180:
                        result = new DevExpress.XtraReports.UI.XtraReport();
                        result.DataSource = Lohnartenstamm.GetDatenLohnartenstamm(AALGlobal.GLLOKalenderJahr);
                        break;
                    // Mitarbeiter Lohnkonto
                    case 6210:
                        {
                            // Selects the whole year for the current mandant, with both cumulative
                            // values and the company total included.
                            AALStrukRepSelektionLohnkonto tempStruk = new AALStrukRepSelektionLohnkonto();
                            tempStruk.MandantID = AALGlobal.GLAktuelleMandantenID;
                            tempStruk.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            // Periods 1 to 12 span every month of the calendar year.
                            tempStruk.PeriodeIDVon = 1;
                            tempStruk.PeriodeIDBis = 12;
                            tempStruk.Lohnkonti = 0;
                            tempStruk.InklKumulierteWerte = true;
                            tempStruk.InklFirmentotal = true;
                            tempStruk.MitarbeiterID = null;
                            tempStruk.ReportID = 0;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(tempStruk);
                        }
                        break;
                    // Lohnarten Rekapitulation
                    case 6200:
                        {
                            // Only the year and the full period range 1 to 12 are given; no
                            // mandant ID is set here.
                            AALStrukRepSelektionLohnartenRekap tempStruk = new AALStrukRepSelektionLohnartenRekap();
                            tempStruk.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            tempStruk.PeriodeIDVon = 1;
                            tempStruk.PeriodeIDBis = 12;
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            result.DataSource = LohnartenRekapitulation.GetDatenLohnartenRekapitulation(tempStruk);
                        }
                        break;
                    // Zahlungsauftrag
                    case 6300:
                        // The newest payment order is read inside the context, and the year and
                        // order are handed to the data builder.
                        using (var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                            // Result is assigned before the query, so if the query throws, the
                            // method returns a report with no DataSource instead of null.
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            AMAMOLOZahlungsAuftrag tempZahlungsAuftrag = AMADBLOZahlungsAuftrag.SelectOneNeusterZahlungsauftrag(ctx);
                            result.DataSource = ZahlungsauftragDaten.GetDatenZahlungsauftrag(AALGlobal.GLLOKalenderJahr, tempZahlungsAuftrag);
                        }
                        break;
                    // Buchungsbeleg
                    case 6400:
                        using (var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                            // As in the payment-order case, a failing query leaves a report
                            // without a DataSource.
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            AALStrukBuchungsbelegDruck tempBuchungsbeleg = new AALStrukBuchungsbelegDruck();
                            tempBuchungsbeleg.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
                            // Loads the newest booking receipt; the column, detail and payout
                            // options below are fixed values for the sample data.
                            tempBuchungsbeleg.Buchungsbeleg = AMADBLOBuchungsbeleg.SelectOneNeusterBuchungsbeleg(ctx);
                            tempBuchungsbeleg.LohndatenSollHabenSpalten = 1;
                            tempBuchungsbeleg.LohndatenDetaillierungsgrad = 0;
                            tempBuchungsbeleg.LohndatenInklLohnartNrVorBuchungstext = true;
                            tempBuchungsbeleg.AuszahlungZusammengefasstNachKonto = true;
                            tempBuchungsbeleg.AuszahlungZahlungsnachweisJeMitarbeiter = true;
                            tempBuchungsbeleg.AuszahlungNeueSeite = true;
                            result.DataSource = BuchungsbelegDaten.GetDatenBuchungsbeleg(tempBuchungsbeleg);
                        }
                        break;
                    // Transmitter Druck
                    case 6500:
                        {
                            result = new DevExpress.XtraReports.UI.XtraReport();
                            // A default-constructed result object is used, so the data reflects an
                            // empty transmitter result.
                            QSTResultat tempResultat = new QSTResultat();
                            result.DataSource = ResultQST.GetDatenQSTResult(tempResultat);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading data is logged; depending on where it occurred, the
                // caller gets null or a report without a DataSource.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return (result);
        }


        //***************************************************************************************
        // Generiert einen gültigen Feldnamen mit Leerzeichen wo nötig und Übersetzung;
        // Wird in der Preview gebraucht.
        //***************************************************************************************
        public static string GetReportFieldName(string pFieldName)
        {
            // Comparisons are exact and case-sensitive; only these listed names get a translation,
            // and every other name goes through ChangeNames.
            if (pFieldName == "AktuellesKalenderjahr")
            {
                // Only the year word comes from the resources; the prefix "Aktuelles " stays as
                // written in every language.
                return "Aktuelles " + AOResource.TXT_Jahr;
            }
            else if (pFieldName == "Jahr")
            {
                return AOResource.TXT_Jahr;
            }
            else if (pFieldName == "Land")
            {
                return AOResource.TXT_Land;
            }
            else if (pFieldName == "Ort")
            {
                return AOResource.TXT_Ort;
            }
            else if (pFieldName == "Januar")
            {
                // The two-digit prefixes make the month labels sort in calendar order as text, so
                // "01 " through "12 " stay in sequence.
                return "01 " + AOResource.TXT_Januar;
            }
            else if (pFieldName == "Februar")
            {
                return "02 " + AOResource.TXT_Februar;
            }
            else if (pFieldName == "Maerz")
            {
                return "03 " + AOResource.TXT_Maerz;
            }
            else if (pFieldName == "April")
            {
                return "04 " + AOResource.TXT_April;
            }
            else if (pFieldName == "Mai")
            {
                return "05 " + AOResource.TXT_Mai;
            }
            else if (pFieldName == "Juni")
            {
                return "06 " + AOResource.TXT_Juni;
            }
            else if (pFieldName == "Juli")
            {
                return "07 " + AOResource.TXT_Juli;
            }
            else if (pFieldName == "August")
            {
                return "08 " + AOResource.TXT_August;
            }
            else if (pFieldName == "September")
            {
                return "09 " + AOResource.TXT_September;
            }
            else if (pFieldName == "Oktober")
            {
                return "10 " + AOResource.TXT_Oktober;
            }
            else if (pFieldName == "November")
            {
                return "11 " + AOResource.TXT_November;
            }
            else if (pFieldName == "Dezember")
            {
                return "12 " + AOResource.TXT_Dezember;
            }
            else
            {
                // Ändert CAPSNAMEN in " CAPSNAMEN" um
                return (ChangeNames(pFieldName));
            }
        }
        /// <summary>
        /// Replaces underscores with spaces, then inserts a space before each uppercase letter that
        /// follows a lowercase one. For example, "AnzahlKinder_Total" becomes "AnzahlKinder Total"
        /// and then "Anzahl Kinder Total"; T gets no extra space because it follows a space. A run
        /// of capitals such as "AHVNummer" is left unchanged.
        /// </summary>
        public static string ChangeNames(string name)
        {
            string result = string.Empty;
            // Tracks whether the previous character was lowercase; this flag alone decides whether
            // a space is inserted.
            bool lastCharacterWasLower = false;

            if (!string.IsNullOrEmpty(name))
            {
                // Erstmal _ entfernen, wird durch Leerschlage gefuellt
                string tempname = name.Replace('_', ' ');

                // The loop runs over the name after underscore replacement, so a space that
                // replaced an underscore already counts as a non-lowercase character.
                for (int i = 0; i < tempname.Length; i++)
                {
                    char c = tempname[i];
                    if (char.IsUpper(c) && lastCharacterWasLower)
                    {
                        result += (" " + c);
                    }
                    else
                    {
                        result += c;
                    }
                    // Updated after every character, so a space, digit or capital resets the flag
                    // and prevents a doubled space.
                    lastCharacterWasLower = char.IsLower(c);
                }
            }
            // Null or empty input yields an empty string, never null.
            return result;
        }


        //***************************************************************************************
        // Funktion um Standardreport bzw vom Bediener erkorenen Report anzuzeigen
        //***************************************************************************************
        public static DevExpress.XtraReports.UI.XtraReport ShowAuswahlReport(int pModulID, int pReportTyp)
        {
            // Takes one of three paths. If GetListReport returns more than one report, the user
            // chooses in a dialog. Otherwise a preselected AuswahlReport is used, and if there is
            // none, the standard report is built. An ID of -1 means the report built in code; any
            // other ID is loaded from the database. Finally, payroll-slip parameters are filled.
            DevExpress.XtraReports.UI.XtraReport result = null;

            try
            {
                // Both the candidate list and the preselected report come from this single call
                // for the module and type.
                AALStrukAuswahlReport tempStruk = AORETools.GetListReport(pModulID, pReportTyp);
                List<AMAMOLOReport> list = tempStruk.ListReport;

                // The dialog opens only when more than one report is available; with one or none,
                // the preselection decides.
                if (list != null && list.Count > 1)
                {
                    WIReportAuswahlView windowReportAuswahl = new WIReportAuswahlView();
                    WIReportAuswahlViewModel viewmodel = new WIReportAuswahlViewModel();

                    viewmodel.StartModulID = pModulID;
                    viewmodel.StartReportTyp = pReportTyp;

                    // The dialog is centred over the main window, and the window is handed to its
                    // view model as StartOwnerWindow.
                    windowReportAuswahl.Owner = System.Windows.Application.Current.MainWindow;
                    windowReportAuswahl.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    viewmodel.StartOwnerWindow = windowReportAuswahl;

                    windowReportAuswahl.DataContext = viewmodel;
                    // Blocks until the dialog closes; if the user picks nothing, ResultReport
                    // stays null and the method returns null.
                    windowReportAuswahl.ShowDialog();

                    if (viewmodel.ResultReport != null)
                    {
                        // Standardreport?
                        if (viewmodel.ResultReport.AMAREReportID == -1)
                        {
                            result = GetStandardReport(pReportTyp);
                        }
                        else
                        {
                            AMAMOLOReport tempReport = null;
                            AALStrukSelectReport struk = new AALStrukSelectReport();
                            // The context is scoped to the select alone and is disposed before the
                            // result is examined.
                            using (var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                                struk = AMADBLOReport.SelectOne_NEU(ctx, new AMAMOLOReport() { AMAREReportID = viewmodel.ResultReport.AMAREReportID });
                            }
                            if (struk.StrukError.Error == false)
                            {
                                tempReport = struk.Report;
                                // A successful lookup that returns no model leaves result null,
                                // without a message.
                                if (tempReport != null)
                                {
                                    result = tempReport.Report;
                                }
                            }
                            else
                            {
                                // The cursor is reset before the modal error box opens; result
                                // stays null, so nothing is previewed.
                                AALGlobal.SetMouseCursorToNull();
                                string statusText = struk.StrukError.Message;
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, statusText, AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            }
                        }
                    }

                    (windowReportAuswahl as IAOCleanup)?.AOCleanup();
                    // References are cleared after the optional cleanup call on the window.
                    viewmodel = null;
                    windowReportAuswahl = null;
                }
                else if (tempStruk.AuswahlReport != null)
                {
                    // Standardreport?
                    if (tempStruk.AuswahlReport.AMAREReportID == -1)
                    {
                        // The preselected entry with ID -1 falls back to the report built in code,
                        // as in the dialog branch.
                        result = GetStandardReport(pReportTyp);
                    }
                    else
                    {
                        AMAMOLOReport report = null;
                        AALStrukSelectReport struk = new AALStrukSelectReport();
                        using (var ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
                            // Same lookup as in the dialog branch, but with the preselected
                            // report's ID.
                            struk = AMADBLOReport.SelectOne_NEU(ctx, new AMAMOLOReport() { AMAREReportID = tempStruk.AuswahlReport.AMAREReportID });
                        }
                        if (struk.StrukError.Error == false)
                        {
                            report = struk.Report;
                            if (report != null)
                            {
                                result = report.Report;
                            }
                        }
                        else
                        {
                            // Same error handling as in the dialog branch: cursor reset, modal
                            // message, null result.
                            AALGlobal.SetMouseCursorToNull();
                            string statusText = struk.StrukError.Message;
                            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, statusText, AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    // Reached when the list has at most one entry and there is no preselection, so
                    // some report is always produced for known type codes.
                    result = GetStandardReport(pReportTyp);
                }

                // Report in Abhängigkeit von Module und RepTyp konkretisieren
                if (result != null)
                {
                    // Applies only to the payroll slip, whether the layout is stored or built in
                    // code.
                    if (pReportTyp == 6010)
                    {
                        if (result.Parameters != null && result.Parameters.Count > 0)
                        {
                            // The loop only checks whether the parameter exists; assigning its
                            // Value does not change the collection, so enumeration continues
                            // safely.
                            foreach (DevExpress.XtraReports.Parameters.Parameter itemParameter in result.Parameters)
                            {
                                if (itemParameter.Name.Equals("PositionierungZusatztextZuLohnart"))
                                {
                                    if (AALGlobal.GLMandantLohn != null)
                                    {
                                        // The value comes from the loaded mandant payroll
                                        // settings; when those are not loaded, 1 is used instead.
                                        result.Parameters["PositionierungZusatztextZuLohnart"].Value = AALGlobal.GLMandantLohn.AMAMLTextZuLohnabrechungsZeile;
                                    }
                                    else
                                    {
                                        result.Parameters["PositionierungZusatztextZuLohnart"].Value = 1;
                                    }
                                    // Stops the preview from prompting for parameters, since the
                                    // value has already been set.
                                    result.RequestParameters = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the report built so far, or null, is returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return (result);
        }

        //***************************************************************************************
        // Wird genutzt wenn vom Module aus gedruckt wird (gelb markierte Schaltfläche im Ribbon)
        //***************************************************************************************
        public static void ShowRibbonPrintPreview(DevExpress.XtraReports.UI.XtraReport pReport, System.Windows.Window pWindow = null)
        {
            try
            {
                // Resets the cursor before the preview opens, so the busy cursor does not stay
                // while the preview is shown.
                AALGlobal.SetMouseCursorToNull();
                // Doa Hauptfenster in StandardReportTypXX.tt Datei setzen; Diese Userkontrolle ist in einem Nuget des uebergeordneten Moduls
                if (pWindow is null) { pWindow = System.Windows.Application.Current.MainWindow; }
                // Shows the DevExpress ribbon print preview with pWindow as owner; when no window
                // is given, the main window is used.
                DevExpress.Xpf.Printing.PrintHelper.ShowRibbonPrintPreviewDialog(pWindow, pReport);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        //***************************************************************************************
        // Öffnet PDF im Viewform
        //***************************************************************************************
        public static void ShowPDFViewer(System.IO.MemoryStream pPDFStream)
        {
            try
            {
                // A null stream is ignored silently, without a message or log entry.
                if (pPDFStream != null)
                {
                    WIPDFViewerView frmPDFView = new WIPDFViewerView();
                    // Relies on the view having set its own DataContext to a WIPDFViewerViewModel;
                    // otherwise the cast or the next line throws, and the catch logs the error.
                    WIPDFViewerViewModel frmVm = (WIPDFViewerViewModel)frmPDFView.DataContext;

                    // The stream is handed to the viewer and is not disposed here.
                    frmVm.StartPDFStream = pPDFStream;

                    frmPDFView.Owner = System.Windows.Application.Current.MainWindow;
                    // Centred on the screen, unlike the selection dialog, which is centred on its
                    // owner.
                    frmPDFView.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    frmVm.StartOwnerWindow = frmPDFView;

                    AALGlobal.SetMouseCursorToNull();
                    // Show is non-modal, so the method returns while the viewer is still open.
                    frmPDFView.Show();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
    }
}
