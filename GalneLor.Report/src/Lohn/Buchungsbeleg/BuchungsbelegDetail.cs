/*
 * Turns the stored detail rows of one booking voucher into report rows. Each row gets the employee
 * number and address, the wage type, the debit and credit accounts, a signed amount, a
 * counter-account column with its side amount, and the posting text. The account list and the
 * wage-type list are loaded once per call and then passed to every lookup. Employee data is kept
 * from the previous row and reloaded only when the employee ID changes. Missing print parameters
 * give an empty list. After an exception, the rows built up to that point are returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Fibu.Kontoplan;
using GalneLor.Report.Lohn.Lohnart;
using GalneLor.Report.Lohn.Mitarbeiter;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Buchungsbeleg
{
    /// <summary>
    /// Klasse, welche die Eigenschaften vom Buchungsbeleg-Detail enthält.
    /// </summary>
    public class BuchungsbelegDetail 
    {
        #region ---Konstruktoren---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BuchungsbelegDetail()
        {
            // The three Kontoplan properties start as empty objects, so the "---" placeholder
            // below can be written to KontoNr without a null check.
            Personalnummer = null;
            MitarbeiterAdresse = null;
            LohnartEinfach = null;
            KontoSoll = new Kontoplan();
            KontoHaben = new Kontoplan();
            Betrag = null;
            Kurs = null;
            BetragFW = null;
            Waehrung = string.Empty;
            Konto = new Kontoplan();
            BetragSoll = null;
            BetragHaben = null;
            Buchungstext = string.Empty;
            Belegdatum = null;
            Typ = null;
        }
        #endregion

        #region ---Eigenschaften---
        /// <summary>
        /// Mitarbeiter Personalnummer
        /// </summary>
        public int? Personalnummer { get; set; }

        /// <summary>
        /// Mitarbeiteradresse
        /// </summary>
        public MitarbeiterAdresse MitarbeiterAdresse { get; set; }

        /// <summary>
        /// Lohnart
        /// </summary>
        public LohnartEinfach LohnartEinfach { get; set; }

        /// <summary>
        /// Kontoplan die Bezeichnung vom Sollkonto
        /// </summary>
        public Kontoplan KontoSoll { get; set; }

        /// <summary>
        /// Kontoplan die Bezeichnung vom Habenkonto
        /// </summary>
        public Kontoplan KontoHaben { get; set; }

        /// <summary>
        /// Betrag
        /// </summary>
        public decimal? Betrag { get; set; }

        /// <summary>
        /// Kurs
        /// </summary>
        public decimal? Kurs { get; set; }

        /// <summary>
        /// Fremdwährung
        /// </summary>
        public decimal? BetragFW { get; set; }

        /// <summary>
        /// Währung der Fremdwährung
        /// </summary>
        public string Waehrung { get; set; }

        /// <summary>
        /// Kontonummer
        /// </summary>
        public Kontoplan Konto { get; set; }

        /// <summary>
        /// Sollbetrag
        /// </summary>
        public decimal? BetragSoll { get; set; }

        /// <summary>
        /// Habenbetrag
        /// </summary>
        public decimal? BetragHaben { get; set; }

        /// <summary>
        /// Buchungstext
        /// </summary>
        public string Buchungstext { get; set; }

        /// <summary>
        /// Belegdatum
        /// </summary>
        public DateTime? Belegdatum { get; set; }

        /// <summary>
        /// Typ
        /// </summary>
        public int? Typ { get; set; }
        #endregion

        #region ---Methoden---
        /// <summary>
        /// Einlesen vom Buchungsbeleg-Detail
        /// </summary>
        /// <param name="pContextMandantLohn">Kontext</param>
        /// <param name="pStrukBuchungsbelegDruck">Parameter</param>
        /// <returns>Ausgabe</returns>
        public static List<BuchungsbelegDetail> GetDatenBuchungsbelegDetail(AOMandantLohnContextCore pContextMandantLohn, AALStrukBuchungsbelegDruck pStrukBuchungsbelegDruck)
        {
            // The factor is applied only to employee payroll rows whose transit control is Soll.
            int Faktor = -1;        //Die Werte bei einer E-Lohnart müssen negativ übergeben werden, weil die Bezüge bei der Festlegung der Farben für die Abrechnung negativ sind.
            List<BuchungsbelegDetail> ListBuchungsbelegDetail = new List<BuchungsbelegDetail>();
            List<AMAMOLOBuchungsbelegDetail> ListBuchungsbelegDetailDB = null;
            List<AALStrukFibuKonto> ListKonten = null;
            List<AMAMOLOLohnart> ListLohnart = null;
            int MitarbeiterID = 0;
            Personalien Personalien = null;
            MitarbeiterAdresse MitarbeiterAdresse = null;

            try
            {
                if (pStrukBuchungsbelegDruck == null || pStrukBuchungsbelegDruck.Buchungsbeleg == null)
                {
                    // Without a voucher there is nothing to read, so an empty list is returned
                    // rather than null.
                    return ListBuchungsbelegDetail;
                }

                // A voucher without a date becomes DateTime.MinValue, and that date is used for
                // every account lookup in this call.
                DateTime BelegDatum = pStrukBuchungsbelegDruck.Buchungsbeleg.AMABBBelegdatum.GetValueOrDefault();

                //Daten einlesen
                using (AOMandantLohnContextCore dbContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The detail rows are read through this locally created context, opened from
                    // the global tenant connection string. Accounts, wage types and employee data
                    // are read through the caller's context pContextMandantLohn.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbContextMandantLohn);

                    //Buchungsbeleg-Detail einlesen
                    ListBuchungsbelegDetailDB = new List<AMAMOLOBuchungsbelegDetail>(AMADBLOBuchungsbelegDetail.SelectAllBuchungsbelegDetail(dbContextMandantLohn, pStrukBuchungsbelegDruck.Buchungsbeleg));

                    //Konten-Liste einlesen
                    if (ListBuchungsbelegDetailDB != null)
                    {
                        // The account list is loaded once, for the tenant's Fibu link and the
                        // voucher date, and is passed to each GetDatenKonto call below.
                        ListKonten = new List<AALStrukFibuKonto>(AOUTools.GetListFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, BelegDatum));
                        // The wage types are loaded for the global calendar year, not for the year
                        // of each row. Because GetDatenLohnartEinfach searches only a non-empty
                        // list, a row from another year gets a LohnartEinfach with number 0 and an
                        // empty description.
                        ListLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAll(pContextMandantLohn, AALGlobal.GLLOKalenderJahr));

                        using (AOSystemContextCore dbContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            // The system context is needed only for GetDatenMitarbeiterPersonalien
                            // and stays open for the whole loop.
                            AOSystemContextCore.CheckDbConnectionOpen(dbContextSystem);

                            foreach (AMAMOLOBuchungsbelegDetail _itemBuchungsbelegDetail in ListBuchungsbelegDetailDB)
                            {
                                BuchungsbelegDetail BuchungsbelegDetail = new BuchungsbelegDetail();

                                //Mitarbeiterdaten
                                if (MitarbeiterID != _itemBuchungsbelegDetail.AMAMIMitarbeiterID)
                                {
                                    // Personalien may come back null, in which case Personalnummer
                                    // stays null for this row and for the following rows of the
                                    // same employee.
                                    Personalien = Personalien.GetDatenMitarbeiterPersonalien(pContextMandantLohn, dbContextSystem, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = _itemBuchungsbelegDetail.AMAMIMitarbeiterID.GetValueOrDefault() }, true);

                                    if (Personalien != null)
                                    {
                                        BuchungsbelegDetail.Personalnummer = Personalien.Personalnummer;
                                    }

                                    //MitarbeiterAdresse
                                    MitarbeiterAdresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = _itemBuchungsbelegDetail.AMAMIMitarbeiterID.GetValueOrDefault() }, true);

                                    BuchungsbelegDetail.MitarbeiterAdresse = MitarbeiterAdresse;

                                    MitarbeiterID = _itemBuchungsbelegDetail.AMAMIMitarbeiterID.GetValueOrDefault();
                                }
                                else
                                {
                                    // The values are reused from the last row that loaded employee
                                    // data.
                                    BuchungsbelegDetail.Personalnummer = Personalien?.Personalnummer;
                                    BuchungsbelegDetail.MitarbeiterAdresse = MitarbeiterAdresse;
                                }

                                //Lohnart einlesen
                                if (_itemBuchungsbelegDetail.AMAKJJahr != null)
                                {
                                    if (_itemBuchungsbelegDetail.AMALALohnartNr != null)
                                    {
                                        BuchungsbelegDetail.LohnartEinfach = Lohnart.LohnartEinfach.GetDatenLohnartEinfach(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = _itemBuchungsbelegDetail.AMAKJJahr.GetValueOrDefault(), AMALALohnartNr = _itemBuchungsbelegDetail.AMALALohnartNr.GetValueOrDefault() }, ListLohnart);
                                    }
                                }

                                //Konten
                                if (!string.IsNullOrEmpty(_itemBuchungsbelegDetail.AMALAFibuKontoSoll) && _itemBuchungsbelegDetail.AMALAFibuKontoSoll != "Unbekannt")
                                {
                                    // An empty account number or "Unbekannt" is shown as "---"
                                    // instead of being looked up.
                                    BuchungsbelegDetail.KontoSoll = Kontoplan.GetDatenKonto(pContextMandantLohn, new AALStrukFibuKonto() { KontoNr = _itemBuchungsbelegDetail.AMALAFibuKontoSoll }, ListKonten, BelegDatum);
                                }
                                else
                                {
                                    BuchungsbelegDetail.KontoSoll.KontoNr = "---";
                                }

                                if (!string.IsNullOrEmpty(_itemBuchungsbelegDetail.AMALAFibuKontoHaben) && _itemBuchungsbelegDetail.AMALAFibuKontoHaben != "Unbekannt")
                                {
                                    BuchungsbelegDetail.KontoHaben = Kontoplan.GetDatenKonto(pContextMandantLohn, new AALStrukFibuKonto() { KontoNr = _itemBuchungsbelegDetail.AMALAFibuKontoHaben }, ListKonten, BelegDatum);
                                }
                                else
                                {
                                    BuchungsbelegDetail.KontoHaben.KontoNr = "---";
                                }

                                //Damit die Spalte Betrag in der Auswertung negativ ausgewiesen wird, muss Faktor anstelle von 1 den Wert -1 haben.
                                //Weil die Spalte Betrag nach den normalen Abrechnungsfarben eingefärbt wird, sind die E-Lohnarten negativ.
                                if (_itemBuchungsbelegDetail.AMABBDTyp == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer)
                                {
                                    if (_itemBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Soll)
                                    {
                                        BuchungsbelegDetail.Betrag = _itemBuchungsbelegDetail.AMABBDBetrag * Faktor;
                                        BuchungsbelegDetail.BetragFW = _itemBuchungsbelegDetail.AMABBDBetragFW * Faktor;
                                    }
                                    else
                                    {
                                        BuchungsbelegDetail.Betrag = _itemBuchungsbelegDetail.AMABBDBetrag;
                                        BuchungsbelegDetail.BetragFW = _itemBuchungsbelegDetail.AMABBDBetragFW;
                                    }
                                }
                                else
                                {
                                    BuchungsbelegDetail.Betrag = _itemBuchungsbelegDetail.AMABBDBetrag;
                                    BuchungsbelegDetail.BetragFW = _itemBuchungsbelegDetail.AMABBDBetragFW;
                                }

                                // The exchange rate and currency code are copied unchanged,
                                // whatever the row type.
                                BuchungsbelegDetail.Kurs = _itemBuchungsbelegDetail.AMABBDKurs;
                                BuchungsbelegDetail.Waehrung = _itemBuchungsbelegDetail.AMABBDKWrgISOCode;

                                // The counter-account column shows the account on the side named
                                // by the transit control, together with the stored amount in
                                // BetragHaben or BetragSoll. That side amount is never negated.
                                // For any other control value, Konto stays the empty default and
                                // both side amounts stay null.
                                if (_itemBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Haben)
                                {
                                    if (!string.IsNullOrEmpty(_itemBuchungsbelegDetail.AMALAFibuKontoHaben) && _itemBuchungsbelegDetail.AMALAFibuKontoHaben != "Unbekannt")
                                    {
                                        BuchungsbelegDetail.Konto = Kontoplan.GetDatenKonto(pContextMandantLohn, new AALStrukFibuKonto() { KontoNr = _itemBuchungsbelegDetail.AMALAFibuKontoHaben }, ListKonten, BelegDatum);
                                    }
                                    else
                                    {
                                        BuchungsbelegDetail.Konto.KontoNr = "---";
                                    }

                                    BuchungsbelegDetail.BetragHaben = _itemBuchungsbelegDetail.AMABBDBetrag;
                                }
                                else if (_itemBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Soll)
                                {
                                    if (!string.IsNullOrEmpty(_itemBuchungsbelegDetail.AMALAFibuKontoSoll) && _itemBuchungsbelegDetail.AMALAFibuKontoSoll != "Unbekannt")
                                    {
                                        BuchungsbelegDetail.Konto = Kontoplan.GetDatenKonto(pContextMandantLohn, new AALStrukFibuKonto() { KontoNr = _itemBuchungsbelegDetail.AMALAFibuKontoSoll }, ListKonten, BelegDatum);
                                    }
                                    else
                                    {
                                        BuchungsbelegDetail.Konto.KontoNr = "---";
                                    }

                                    BuchungsbelegDetail.BetragSoll = _itemBuchungsbelegDetail.AMABBDBetrag;
                                }

                                BuchungsbelegDetail.Buchungstext = _itemBuchungsbelegDetail.AMABBDBuchungstext;

                                // When the option is set and the wage type number is positive, the
                                // number is put in front of the text, for example 5000 and "Lohn"
                                // give "5000, Lohn".
                                if (pStrukBuchungsbelegDruck.LohndatenInklLohnartNrVorBuchungstext)
                                {
                                    if (_itemBuchungsbelegDetail.AMALALohnartNr != null)
                                    {
                                        if (_itemBuchungsbelegDetail.AMALALohnartNr > 0)
                                        {
                                            BuchungsbelegDetail.Buchungstext = _itemBuchungsbelegDetail.AMALALohnartNr.ToString() + ", " + BuchungsbelegDetail.Buchungstext;
                                        }
                                    }
                                }

                                BuchungsbelegDetail.Belegdatum = _itemBuchungsbelegDetail.AMABBDBelegdatum;
                                BuchungsbelegDetail.Typ = _itemBuchungsbelegDetail.AMABBDTyp;

                                // Rows are added in the order returned by
                                // SelectAllBuchungsbelegDetail, with no sorting here.
                                ListBuchungsbelegDetail.Add(BuchungsbelegDetail);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before the exception stay in the returned list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return ListBuchungsbelegDetail;
        }
        #endregion
    }
}
