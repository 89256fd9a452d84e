/*
 * Builds the data source for a cash receipt report from a list of payout entries, each carrying
 * either an advance or a payroll payout. GetDatenMitarbeiterBarQuittung loads the company address
 * once and opens one client payroll context. For each entry it also opens a system context,
 * gathers the employee's address, personal data and workplace, and fills one
 * MitarbeiterBarQuittung row. All rows go into a single BarQuittung, sorted by personnel number,
 * which is returned inside ListeMitarbeiterVorschussBarQuittung. That wrapper supplies captions to
 * the DevExpress report designer. Errors are logged and leave the returned list empty.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Mitarbeiter;
using GalneLor.Report.Lohn.Unternehmen;
using GalneLor.Resources.Resources;
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Report.Lohn.Auswertungen.Mitarbeiter
{
    /// <summary>
    /// Top-level report record: one company address shared by all receipt rows.
    /// </summary>
    public class BarQuittung
    {
        /// <summary>
        /// Creates empty instances so a fresh record has non-null members for report binding.
        /// </summary>
        public BarQuittung()
        {
            Unternehmensadresse = new();
            ListeMitarbeiterBarQuittung = new();
        }
        public GalneLor.Report.Center.Unternehmen.Unternehmensadresse Unternehmensadresse { get; set; }
        public List<MitarbeiterBarQuittung> ListeMitarbeiterBarQuittung { get; set; }
    }

    public class MitarbeiterBarQuittung
    {
        /// <summary>
        /// Bezeichnung is not initialised here, so it stays null on any row where no branch assigns
        /// it.
        /// </summary>
        public MitarbeiterBarQuittung()
        {
            MitarbeiterAdresse = new();
            Personalien = new();
            Arbeitsort = new();
            Titel = string.Empty;
            Betrag = null;
            Kurs = null;
            BetragFW = null;
            Waehrung = string.Empty;
            Datum = null;
            NameUnterschrift = string.Empty;
        }
        public MitarbeiterAdresse MitarbeiterAdresse { get; set; }
        public Personalien Personalien { get; set; }
        public Arbeitsort Arbeitsort { get; set; }
        public string Titel { get; set; }
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Betrag, Kurs and BetragFW are copied from the payout's own fields, with null sources
        /// turned into 0 when a row is filled; only an unfilled row keeps null here.
        /// </summary>
        public decimal? Betrag { get; set; }
        public decimal? Kurs { get; set; }
        public decimal? BetragFW { get; set; }
        public string Waehrung { get; set; }
        public DateTime? Datum { get; set; }
        public string NameUnterschrift { get; set; }

        /// <summary>
        /// Returns a list holding one BarQuittung when the input has at least one entry and no
        /// exception occurs, otherwise an empty list.
        /// </summary>
        public static ListeMitarbeiterVorschussBarQuittung GetDatenMitarbeiterBarQuittung(List<AALStrukAuszahlung> pListStrukAuszahlung)
        {
            BarQuittung _barQuittung = new();
            ListeMitarbeiterVorschussBarQuittung _listeMitarbeiterVorschussBarQuittung = new();
            AMAMOLOMitarbeiter? _mitarbeiter = null;
            int _mitarbeiterID = 0;
            string _bezPeriode = string.Empty;
            AALStrukAuszahlung.AALEnumAuszahlungHerkunft _auszahlungsHerkunft = AALStrukAuszahlung.AALEnumAuszahlungHerkunft.NichtDefiniert;

            try
            {
                // A null or empty input skips all work and returns the empty list.
                if (pListStrukAuszahlung != null && pListStrukAuszahlung.Count > 0)
                {
                    // The company address is loaded only when a payroll client is set globally,
                    // using the global current client ID rather than anything in the payout
                    // entries; otherwise the default empty address stays.
                    if (AALGlobal.GLMandantLohn != null)
                    {
                        GalneLor.Report.Center.Unternehmen.Unternehmensadresse? _unternehmensadresse = GalneLor.Report.Center.Unternehmen.Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);
                        if (_unternehmensadresse != null)
                            _barQuittung.Unternehmensadresse = _unternehmensadresse;
                    }

                    // One payroll context serves every entry, the sorting and the final add; it is
                    // disposed when the block ends.
                    using (AOMandantLohnContextCore _db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_db);

                        foreach (AALStrukAuszahlung aAuszahlung in pListStrukAuszahlung)
                        {
                            MitarbeiterBarQuittung _mitarbeiterBarQuittung = new();

                            // The advance is checked first, so an entry with both an advance and a
                            // payroll payout is handled as an advance.
                            if (aAuszahlung.MitarbeiterVorschuss != null)
                            {
                                _auszahlungsHerkunft = AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss;
                                _mitarbeiterID = aAuszahlung.MitarbeiterVorschuss.AMAMIMitarbeiterID;
                            }
                            else
                            {
                                if (aAuszahlung.LohndatenMitarbeiterAuszahlung != null)
                                {
                                    _auszahlungsHerkunft = AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung;
                                    _mitarbeiterID = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID;
                                }
                            }

                            // A row is built only when the employee ID is positive.
                            if (_mitarbeiterID > 0)
                            {
                                // A separate system context is opened per entry because the
                                // personal data lookup needs it alongside the payroll context.
                                using (AOSystemContextCore _dbSys = new(AALGlobal.GLDatenbankSystemConnectionString))
                                {
                                    AOSystemContextCore.CheckDbConnectionOpen(_dbSys);

                                    _mitarbeiter = AMADBLOMitarbeiter.SelectOne(_db, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = _mitarbeiterID });

                                    // Lookup results replace the row's defaults only when not
                                    // null, so a missing address or missing personal data leaves
                                    // the empty objects in place.
                                    var _mitarbeiterAdresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(_db, _mitarbeiter, false);
                                    if (_mitarbeiterAdresse != null)
                                    {
                                        _mitarbeiterBarQuittung.MitarbeiterAdresse = _mitarbeiterAdresse;
                                    }

                                    var _personalien = Personalien.GetDatenMitarbeiterPersonalien(_db, _dbSys, _mitarbeiter, false);
                                    if (_personalien != null)
                                    {
                                        _mitarbeiterBarQuittung.Personalien = _personalien;
                                    }

                                    // A workplace is assigned only for a positive workplace ID and
                                    // when the lookup returns exactly one match; no match or
                                    // several matches leave the default.
                                    if (_mitarbeiter.AMAMIArbeitsstaetteID != null && _mitarbeiter.AMAMIArbeitsstaetteID > 0)
                                    {
                                        List<Arbeitsort>? lArbeitsort = Arbeitsort.GetDatenUnternehmensArbeitsort(_db, (int)_mitarbeiter.AMAMIArbeitsstaetteID);
                                        if (lArbeitsort != null && lArbeitsort.Count == 1)
                                        {
                                            _mitarbeiterBarQuittung.Arbeitsort = lArbeitsort[0];
                                        }
                                    }

                                    if (_auszahlungsHerkunft == AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                                    {
                                        if (aAuszahlung.LohndatenMitarbeiterAuszahlung != null)
                                        {
                                            _mitarbeiterBarQuittung.Titel = AOResource.TXT_Lohnauszahlung_in_Bar_Quittung;

                                            // The period is looked up by year and period ID, with
                                            // its description in the user's configured language.
                                            AMAMOLOAbrechnungsPeriode? AbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(_db, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMAKJJahr, AMAAPPeriodeID = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (AbrechnungsPeriode != null)
                                                _bezPeriode = AbrechnungsPeriode.Bezeichnung;

                                            // Example: for period description "März" and run 2 the
                                            // text is TXT_Lohnauszahlung + " (März - " +
                                            // TXT_Lohnlauf_Nr + " 2)".
                                            _mitarbeiterBarQuittung.Bezeichnung = AOResource.TXT_Lohnauszahlung + " (" + _bezPeriode + " - " + AOResource.TXT_Lohnlauf_Nr + " " + aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALKLaufNr + ")";

                                            // Null amount, rate and foreign amount become 0, and a
                                            // missing payout date becomes DateTime.MinValue.Date
                                            // rather than null.
                                            _mitarbeiterBarQuittung.Betrag = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag ?? 0;
                                            _mitarbeiterBarQuittung.Kurs = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAKurs ?? 0; ;
                                            _mitarbeiterBarQuittung.BetragFW = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW ?? 0;
                                            _mitarbeiterBarQuittung.Waehrung = aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                                            // The signature line is the trimmed surname, a space,
                                            // then the trimmed first name.
                                            _mitarbeiterBarQuittung.NameUnterschrift = _mitarbeiter.AMAMIName.Trim() + " " + _mitarbeiter.AMAMIVorname.Trim();
                                            _mitarbeiterBarQuittung.Datum = (aAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum ?? DateTime.MinValue).Date;

                                            _barQuittung.ListeMitarbeiterBarQuittung.Add(_mitarbeiterBarQuittung);
                                        }
                                    }
                                    else if (_auszahlungsHerkunft == AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                                    {
                                        if (aAuszahlung.MitarbeiterVorschuss != null)
                                        {
                                            _mitarbeiterBarQuittung.Titel = AOResource.TXT_Vorschuss_in_Bar_Quittung;

                                            // The stored advance type is an int and is compared
                                            // against the enum cast to int.
                                            if (aAuszahlung.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)
                                            {
                                                _mitarbeiterBarQuittung.Bezeichnung = AOResource.COM_VorrschussTyp_Vorschuss;
                                                _mitarbeiterBarQuittung.Betrag = aAuszahlung.MitarbeiterVorschuss.AMAMVBetrag ?? 0;
                                                _mitarbeiterBarQuittung.Kurs = aAuszahlung.MitarbeiterVorschuss.AMAMVKurs ?? 0;
                                                _mitarbeiterBarQuittung.BetragFW = aAuszahlung.MitarbeiterVorschuss.AMAMVBetragFW ?? 0;
                                                _mitarbeiterBarQuittung.Waehrung = aAuszahlung.MitarbeiterVorschuss.AMAMVKWrgISOCode;
                                                _mitarbeiterBarQuittung.NameUnterschrift = _mitarbeiter.AMAMIName.Trim() + " " + _mitarbeiter.AMAMIVorname.Trim();
                                            }
                                            else if (aAuszahlung.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung)
                                            {
                                                // For an extraordinary repayment both amounts are
                                                // negated, so a stored 500 prints as -500, and the
                                                // signature line carries the company name instead of
                                                // the employee's.
                                                _mitarbeiterBarQuittung.Bezeichnung = AOResource.COM_VorrschussTyp_AusserordentlicheRueckzahlung;
                                                _mitarbeiterBarQuittung.Betrag = (aAuszahlung.MitarbeiterVorschuss.AMAMVBetrag ?? 0) * -1;
                                                _mitarbeiterBarQuittung.Kurs = aAuszahlung.MitarbeiterVorschuss.AMAMVKurs ?? 0;
                                                _mitarbeiterBarQuittung.BetragFW = (aAuszahlung.MitarbeiterVorschuss.AMAMVBetragFW ?? 0) * -1;
                                                _mitarbeiterBarQuittung.Waehrung = aAuszahlung.MitarbeiterVorschuss.AMAMVKWrgISOCode;

                                                // Without a company address object the signature
                                                // line keeps its empty default.
                                                if (_barQuittung.Unternehmensadresse != null)
                                                    _mitarbeiterBarQuittung.NameUnterschrift = _barQuittung.Unternehmensadresse.Firmanname;
                                            }

                                            // The date is set for every advance row, including
                                            // types matched by neither branch; such rows keep a
                                            // null Bezeichnung and null amounts but are still
                                            // added.
                                            _mitarbeiterBarQuittung.Datum = (aAuszahlung.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum ?? DateTime.MinValue).Date;

                                            _barQuittung.ListeMitarbeiterBarQuittung.Add(_mitarbeiterBarQuittung);
                                        }
                                    }
                                }
                            }
                        }

                        if (_barQuittung != null && _barQuittung.ListeMitarbeiterBarQuittung != null)
                        {
                            // Rows are ordered by the personnel number in their Personalien; rows
                            // whose personal data lookup returned null are ordered by the default
                            // object's value.
                            _barQuittung.ListeMitarbeiterBarQuittung = new List<MitarbeiterBarQuittung>(_barQuittung.ListeMitarbeiterBarQuittung.OrderBy(o => o.Personalien.Personalnummer));
                        }

                        // The BarQuittung is added only after the whole loop, so an exception
                        // anywhere before this discards all rows.
                        _listeMitarbeiterVorschussBarQuittung.Add(_barQuittung);
                    }
                }
            }
            catch (Exception exp)
            {
                // Only the innermost exception is logged, and the caller receives the list as it
                // stands instead of an exception.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return _listeMitarbeiterVorschussBarQuittung;
        }

    }

    /// <summary>
    /// Typed list used as the report data source; DevExpress queries IDisplayNameProvider for the
    /// names shown in the designer.
    /// </summary>
    public class ListeMitarbeiterVorschussBarQuittung : List<BarQuittung>, IDisplayNameProvider
    {

        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return AOResource.TXT_BarQuittung;
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // Only the last part of the field path is translated; for example, the path
            // ListeMitarbeiterBarQuittung, Betrag yields the report name for "Betrag".
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}
