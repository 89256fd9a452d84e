/*
 * Builds the header of a printable booking voucher from the voucher row named in the print
 * parameters. It fills the voucher number, the voucher date, the contribution-control text, the
 * transit account and a comma-joined text of the payroll runs on the voucher. It then takes the
 * detail rows from BuchungsbelegDetail.GetDatenBuchungsbelegDetail, passing on the same print
 * parameters. If the parameters or the voucher row are missing, the defaults set by the
 * constructor are returned. If an exception is thrown, it is logged and the instance is returned
 * as far as it was filled.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Report.Fibu.Kontoplan;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace GalneLor.Report.Lohn.Buchungsbeleg
{
    /// <summary>
    /// Klasse, welche die Eigenschaften des Buchungsbelegs enthält.
    /// </summary>
    public class Buchungsbeleg
    {
        #region ---Konstruktoren---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Buchungsbeleg()
        {
            // ListLohndaten stays null, not an empty list, unless the voucher row is found, so
            // callers must handle null when nothing was loaded.
            Beitragssteuerung = string.Empty;
            BelegNummer = string.Empty;
            BelegDatum = null;
            Durchlaufkonto = new Kontoplan();
            EnthalteneLohnlaeufe = string.Empty;
            ListLohndaten = null;
        }
        #endregion

        #region ---Eigenschaften---
        /// <summary>
        /// Beitragssteuerung
        /// </summary>
        public string Beitragssteuerung { get; set; }

        /// <summary>
        /// Belegnummer
        /// </summary>
        public string BelegNummer { get; set; }

        /// <summary>
        /// Belegdatum
        /// </summary>
        public DateTime? BelegDatum { get; set; }

        /// <summary>
        /// Durchlaufkonto
        /// </summary>
        public Kontoplan Durchlaufkonto { get; set; }

        /// <summary>
        /// Enthaltene Lohnläufe
        /// </summary>
        public string EnthalteneLohnlaeufe { get; set; }

        /// <summary>
        /// Liste mit den Lohndaten des Buchungsbelegs
        /// </summary>
        public List<BuchungsbelegDetail> ListLohndaten { get; set; }
        #endregion

        #region ---Methoden---
        /// <summary>
        /// Einlesen vom Buchungsbeleg.
        /// </summary>
        /// <param name="pContextMandantLohn">Kontext</param>
        /// <param name="pStrukBuchungsbelegDruck">Parameter</param>
        /// <returns>Ausgabe</returns>
        public static Buchungsbeleg GetDatenBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, AALStrukBuchungsbelegDruck pStrukBuchungsbelegDruck)
        {
            // The result is created before the try block so that it is returned even when a lookup
            // throws; fields already set at that point keep their values.
            Buchungsbeleg Buchungsbeleg = new Buchungsbeleg();
            AMAMOLOBuchungsbeleg AMAMOLOBuchungsbeleg;

            try
            {
                if (pStrukBuchungsbelegDruck != null && pStrukBuchungsbelegDruck.Buchungsbeleg != null)
                {
                    // The voucher row is reloaded from the database through the caller's context,
                    // using the voucher object from the print parameters as the key.
                    AMAMOLOBuchungsbeleg = AMADBLOBuchungsbeleg.SelectOne(pContextMandantLohn, pStrukBuchungsbelegDruck.Buchungsbeleg);

                    if (AMAMOLOBuchungsbeleg != null)
                    {
                        //Belegnummer
                        Buchungsbeleg.BelegNummer = AMAMOLOBuchungsbeleg.AMABBBelegNummer;

                        //Belegdatum
                        Buchungsbeleg.BelegDatum = AMAMOLOBuchungsbeleg.AMABBBelegdatum;

                        //Beitragssteuerung
                        Buchungsbeleg.Beitragssteuerung = Convert.ToString(new AOLOBuchungsbelegBeitragssteuerungCodeToStringConverter().Convert(AMAMOLOBuchungsbeleg.AMABBBeitragsSteuerung, typeof(string), null, CultureInfo.CurrentCulture));

                        //Durchlaufkonto
                        if (!string.IsNullOrEmpty(AMAMOLOBuchungsbeleg.AMABBFibuDurchlaufkonto))
                        {
                            // No preloaded account list is passed here, and a missing voucher date
                            // becomes DateTime.MinValue. Without an account number, Durchlaufkonto
                            // keeps the empty Kontoplan from the constructor.
                            Buchungsbeleg.Durchlaufkonto = Kontoplan.GetDatenKonto(pContextMandantLohn, new AALStrukFibuKonto() { KontoNr = AMAMOLOBuchungsbeleg.AMABBFibuDurchlaufkonto }, null, Buchungsbeleg.BelegDatum.GetValueOrDefault());
                        }

                        //Enthaltene Lohnläufe
                        string Lohnlaeufe = string.Empty;
                        string LohnlaufeTmp;

                        // The runs are selected by the ID of the voucher in the print parameters,
                        // not by the reloaded row.
                        List<AMAMOLOLohndatenKopf> ListLohndatenKopf = new List<AMAMOLOLohndatenKopf>(AMADBLOLohndatenKopf.SelectAllLohnlaeufeEinesBuchungsbeleg(pContextMandantLohn, pStrukBuchungsbelegDruck.Buchungsbeleg.AMABBBelegID));

                        if (ListLohndatenKopf != null && ListLohndatenKopf.Count > 0)
                        {
                            // Sorting by year, then period, then run number makes the joined text
                            // list the runs in chronological order.
                            List<AMAMOLOLohndatenKopf> ListLohndatenKopfSortiert = new List<AMAMOLOLohndatenKopf>(ListLohndatenKopf.OrderBy(o => o.AMAKJJahr).ThenBy(o => o.AMAAPPeriodeID).ThenBy(o => o.AMALKLaufNr));

                            // Period names are loaded in the user's language for the calendar year
                            // of the print parameters, not the year of each run; a run whose
                            // period is missing from this list is shown without a period name.
                            List<AMAMOLOAbrechnungsPeriode> ListAbrPeriode = new List<AMAMOLOAbrechnungsPeriode>(AMADBLOAbrechnungsPeriode.SelectAll(pContextMandantLohn, pStrukBuchungsbelegDruck.Kalenderjahr, AALGlobal.GLBenutzerKonfigurationen.Sprache));

                            if (ListAbrPeriode != null)
                            {
                                string Jahr = string.Empty;
                                string AbrPeriode = string.Empty;
                                string Bezeichnung = string.Empty;

                                foreach (AMAMOLOLohndatenKopf _itemLohndatenKopf in ListLohndatenKopfSortiert)
                                {
                                    LohnlaufeTmp = string.Empty;
                                    AbrPeriode = string.Empty;
                                    Bezeichnung = string.Empty;

                                    Jahr = _itemLohndatenKopf.AMAKJJahr.ToString();
                                    // A period missing from the list gives an empty name, so the
                                    // entry starts with a space, for example " 2023 (2)".
                                    AbrPeriode = ListAbrPeriode.Where(w => w.AMAAPPeriodeID == _itemLohndatenKopf.AMAAPPeriodeID).FirstOrDefault()?.Bezeichnung ?? string.Empty;

                                    if (!string.IsNullOrEmpty(_itemLohndatenKopf.AMALKBezeichnung))
                                    {
                                        Bezeichnung = _itemLohndatenKopf.AMALKBezeichnung;
                                    }
                                    else
                                    {
                                        // A run without a description is identified by its run
                                        // number instead.
                                        Bezeichnung = _itemLohndatenKopf.AMALKLaufNr.ToString();
                                    }

                                    // For example, period "Januar", year 2023 and run number 2
                                    // without a description give "Januar 2023 (2)".
                                    LohnlaufeTmp = AbrPeriode + " " + Jahr + " (" + Bezeichnung + ")";

                                    //Lohnläufe zusammenfügen
                                    if (string.IsNullOrEmpty(Lohnlaeufe))
                                    {
                                        // The first entry is taken as it is, and each further
                                        // entry is appended after ", ", so the result has no
                                        // leading separator.
                                        Lohnlaeufe = LohnlaufeTmp;
                                    }
                                    else
                                    {
                                        Lohnlaeufe = Lohnlaeufe + ", " + LohnlaufeTmp;
                                    }
                                }
                            }
                        }

                        // Stays an empty string when the voucher has no runs.
                        Buchungsbeleg.EnthalteneLohnlaeufe = Lohnlaeufe;    //EnthalteneLohnlaeufe

                        //Lohndaten einlesen
                        Buchungsbeleg.ListLohndaten = BuchungsbelegDetail.GetDatenBuchungsbelegDetail(pContextMandantLohn, pStrukBuchungsbelegDruck);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged and not rethrown, so callers cannot tell a failed
                // load from an empty voucher.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return Buchungsbeleg;
        }
        #endregion
    }
}
