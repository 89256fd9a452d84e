/*
 * Determines withholding-tax rates, reads back the withholding tax settled in a month's payroll,
 * builds display names for insurances, and defines two caller-source enums for detail views.
 * GetQSTSteuersatz reloads the period and the employee's withholding record, then branches on the
 * category type. It takes the rate from the tariff table through SelectTarifSatz, from the
 * employee's stored percentage, or from a tariff code built from the employee's confession.
 * GetQSTDatenAusLohnabrechnung opens its own mandant context and reads the month's pay data. It
 * prefers a stored correction record; otherwise it derives category, canton, rate, amount and wage
 * from the employee's withholding setup and the computed wage-type lines. Each public method
 * catches every exception, logs it and returns whatever it had built until then, reading only
 * global configuration and lists besides its arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Ermitteln des Quellensteuer-Satzes.
        /// </summary>
        /// <param name="pSelectedAbrechnungsPeriode">Abrechnungsperiode.</param>
        /// <param name="pMitarbeiter">Mitarbeiter.</param>
        /// <param name="pQSTKategorieTypID">Quellensteuerkategorie Typ-ID.</param>
        /// <param name="pQSTVordefinierteKategorieID">Quellensteuer Prämien-Kategorie-ID.</param>
        /// <param name="pQSTCode">Quellensteuercode.</param>
        /// <param name="pQSTKantonCD">Kanton.</param>
        /// <param name="pSatzbestimmenderLohn">Der für den Ansatz massgebende Lohn.</param>
        /// <returns>Der Quellensteuer-Objektvertrag.</returns>
        public static AALStrukQSTTarif GetQSTSteuersatz(AMAMOLOAbrechnungsPeriode pSelectedAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, int pQSTKategorieTypID, int pQSTVordefinierteKategorieID, string pQSTCode, string pQSTKantonCD, decimal pSatzbestimmenderLohn)
        {
            // Every path that sets nothing returns this object with rate 0: missing input, a
            // period not found, an unmatched category, a failed lookup or an exception.
            AALStrukQSTTarif qstTarif = new AALStrukQSTTarif();
            qstTarif.QSTTarifsatz = 0;
            try
            {
                // pQSTCode is not part of this guard because only the Tarifliches_Mass branch
                // needs it; a category type of 0 or an empty canton yields rate 0.
                if (pMitarbeiter != null && pSelectedAbrechnungsPeriode != null && pQSTKategorieTypID != 0 && 
                    !string.IsNullOrEmpty(pQSTKantonCD))
                {
                    // The passed period serves only as a key (year and period ID); the stored row
                    // is read again in the user's configured language, and if it is not found the
                    // rate stays 0.
                    AMAMOLOAbrechnungsPeriode _periode = AMADBLOAbrechnungsPeriode.SelectOne(null, new AMAMOLOAbrechnungsPeriode{AMAKJJahr = pSelectedAbrechnungsPeriode.AMAKJJahr, AMAAPPeriodeID = pSelectedAbrechnungsPeriode.AMAAPPeriodeID}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                    if (_periode != null)
                    {
                        // The record may be null; the Offenes_Mass, Kirchensteuerzugehoerigkeit
                        // and final branches each handle that case, while the Tarifliches_Mass
                        // branch does not use it.
                        AMAMOLOMitarbeiterQST _mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(null, _periode, pMitarbeiter.AMAMIMitarbeiterID, false);
                        // The first three branches test the category type; the last one tests only
                        // the predefined category, so it catches any other type, such as
                        // Praemienkategorie, paired with Mehrbezuege.
                        if (pQSTKategorieTypID == (int) AALGlobal.AALEnumQSTKategorieTyp.Tarifliches_Mass)
                        {
                            if (!string.IsNullOrEmpty(pQSTKantonCD) && !string.IsNullOrEmpty(pQSTCode))
                            {
                                // This branch uses the year of the passed period, as do the
                                // church-tax branches below.
                                AALStrukQSTTarifErmittlung_OUT _outQSTTarifErmittlung = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN
                                {
                                    Kalenderjahr = pSelectedAbrechnungsPeriode.AMAKJJahr,
                                    KantonCD = pQSTKantonCD,
                                    QSTCode = pQSTCode,
                                    SteuerbaresEinkommen = pSatzbestimmenderLohn
                                });
                                // The lookup's error is copied even on success, so the caller can
                                // inspect it; on error the rate keeps its initial 0 instead of a
                                // partial value.
                                qstTarif.Error = _outQSTTarifErmittlung.FehlerBeimTariflesen;
                                if (_outQSTTarifErmittlung.FehlerBeimTariflesen.Error == false)
                                    qstTarif.QSTTarifsatz = _outQSTTarifErmittlung.SteuerProzent;
                            }
                        }
                        else if (pQSTKategorieTypID == (int)AALGlobal.AALEnumQSTKategorieTyp.Offenes_Mass)
                        {
                            // The rate is the employee's manually stored percentage; a missing
                            // record or a null percentage gives 0.
                            if (_mitarbeiterQST != null)
                                qstTarif.QSTTarifsatz = _mitarbeiterQST.AMAMQSTSatzInProzent ?? 0;
                        }
                        else if (pQSTKategorieTypID == (int)AALGlobal.AALEnumQSTKategorieTyp.Kirchensteuerzugehoerigkeit)
                        {
                            var _kirchenzugehoerigkeit = string.Empty;
                            var _code = string.Empty;
                            // This default applies only when the employee has no withholding
                            // record; otherwise SetQSTKonfession maps year, canton and confession
                            // (null treated as 0) to the affiliation letter.
                            _kirchenzugehoerigkeit = "N";       //Alle anderen
                            if (_mitarbeiterQST != null)
                                _kirchenzugehoerigkeit = AOUTools.SetQSTKonfession(pSelectedAbrechnungsPeriode.AMAKJJahr, pQSTKantonCD,
                                    _mitarbeiterQST.AMAMQSTKonfession ?? 0);

                            // The predefined category chooses the code prefix; Nachzahlung forces
                            // 0, and any other predefined category leaves the initial 0.
                            if (pQSTVordefinierteKategorieID == (int) AALGlobal.AALEnumQSTVordefinierteKategorie.Hauptansatz)
                            {
                                // For example, an affiliation value of "N" gives the code "HEN",
                                // which is looked up like a normal tariff code against the
                                // rate-determining wage.
                                _code = "HE" + _kirchenzugehoerigkeit;
                                AALStrukQSTTarifErmittlung_OUT _outQSTTarifErmittlung = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN
                                {
                                    Kalenderjahr = pSelectedAbrechnungsPeriode.AMAKJJahr,
                                    KantonCD = pQSTKantonCD,
                                    QSTCode = _code,
                                    SteuerbaresEinkommen = pSatzbestimmenderLohn
                                });
                                // As in the tariff branch, the error is always passed on and the
                                // percentage is taken only when reading the tariff succeeded.
                                qstTarif.Error = _outQSTTarifErmittlung.FehlerBeimTariflesen;
                                if (_outQSTTarifErmittlung.FehlerBeimTariflesen.Error == false)
                                    qstTarif.QSTTarifsatz = _outQSTTarifErmittlung.SteuerProzent;
                            }
                            else if (pQSTVordefinierteKategorieID == (int) AALGlobal.AALEnumQSTVordefinierteKategorie.Mehrbezuege)
                            {
                                // Same lookup as the Hauptansatz case, differing only in the
                                // prefix, e.g. "ME" + "N" gives "MEN".
                                _code = "ME" + _kirchenzugehoerigkeit;
                                AALStrukQSTTarifErmittlung_OUT _outQSTTarifErmittlung = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN
                                {
                                    Kalenderjahr = pSelectedAbrechnungsPeriode.AMAKJJahr,
                                    KantonCD = pQSTKantonCD,
                                    QSTCode = _code,
                                    SteuerbaresEinkommen = pSatzbestimmenderLohn
                                });
                                qstTarif.Error = _outQSTTarifErmittlung.FehlerBeimTariflesen;
                                if (_outQSTTarifErmittlung.FehlerBeimTariflesen.Error == false)
                                    qstTarif.QSTTarifsatz = _outQSTTarifErmittlung.SteuerProzent;
                            }
                            else if (pQSTVordefinierteKategorieID == (int) AALGlobal.AALEnumQSTVordefinierteKategorie.Nachzahlung)
                            {
                                // Explicitly 0, the same value the result started with.
                                qstTarif.QSTTarifsatz = 0;
                            }
                        }
                        else if (pQSTVordefinierteKategorieID == (int) AALGlobal.AALEnumQSTVordefinierteKategorie.Mehrbezuege && _mitarbeiterQST != null)
                        {
                            // The stored percentage is used only when it is set; otherwise the
                            // rate stays 0.
                            if (_mitarbeiterQST.AMAMQSTSatzInProzent != null)
                                qstTarif.QSTTarifsatz = _mitarbeiterQST.AMAMQSTSatzInProzent ?? 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the base exception is logged; the returned tariff then holds whatever was
                // set before the failure, usually rate 0.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }

            return qstTarif;
        }

        /// <summary>
        /// Auslesen der abgerechneteten Quellensteuern aus der Lohnabrechnung des Monats. Schlüssel leitet sich ab aus
        /// dem entsprechenden Tarif unter Berücksichtigung der Kantonskenntnisse der hinersten Basislohnart.
        /// </summary>
        public static AALStrukQSTKorrekturDetailLohnabrechnug GetQSTDatenAusLohnabrechnung(AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode,
            AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Stays null when an argument is null, when the month has no pay data, or when an
            // exception occurs before creation; callers can therefore tell "no payroll" from a
            // payroll flagged as having no withholding deduction.
            AALStrukQSTKorrekturDetailLohnabrechnug _result = null;
            string _kantonCD = string.Empty;

            try
            {
                if (pAbrechnungsPeriode != null && pMitarbeiter != null)
                {
                    // A separate context is opened and disposed here, so all reads in this method
                    // share one connection.
                    using (var _datenbank = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection must be open before the Select and Sum calls below use
                        // this context.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_datenbank);

                        // All pay-data rows of the employee for this period; the row count later
                        // decides whether a single rate can be shown.
                        List<AMAMOLOLohndatenMitarbeiter> _monatslohndaten =
                            new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(_datenbank, pAbrechnungsPeriode,
                                pMitarbeiter.AMAMIMitarbeiterID));
                        if (_monatslohndaten != null && _monatslohndaten.Count > 0)
                        {
                            // _result is always null at this point; it is created only once pay
                            // data exists.
                            if (_result == null)
                                _result = new AALStrukQSTKorrekturDetailLohnabrechnug();
                            // Only the first row supplies liability, the withholding record,
                            // effective days, entry/exit ID and the wage-type lines; further rows
                            // affect only the rate display.
                            AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiter = _monatslohndaten.First();
                            // A row that is not liable or has no withholding record leads to the
                            // flag at the final else branch.
                            if (_lohndatenMitarbeiter.AMALMQSTPlichtig &&
                                _lohndatenMitarbeiter.MitarbeiterQST != null)
                            {
                                // A stored correction for year, period and employee takes
                                // precedence: its new values are reported as settled and nothing
                                // is recomputed from wage types.
                                AMAMOLOQSTKorrektur _qstKorrektur = AMADBLOQSTKorrektur.SelectOne(_datenbank, pAbrechnungsPeriode.AMAKJJahr,
                                    pAbrechnungsPeriode.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID);
                                if (_qstKorrektur != null)
                                {
                                    _result.QSTCodeKategorieTypAbgerechnet =
                                        _qstKorrektur.AMAQSQSTCodeKategorieTypNeu;
                                    _result.QSTCodeAbgerechnet = _qstKorrektur.AMAQKQSTCodeNeu;
                                    _result.QSTVordefinierteKategorieIDAbgerechnet =
                                        _qstKorrektur.AMAQKQSTVordefinierteKategorieNeu;
                                    _result.QSTOffeneKategorieAbgerechnet =
                                        _qstKorrektur.AMAQKQSTOffeneKategorieNeu;
                                    _result.QSTKantonCDAbgerechnet = _qstKorrektur.AMAAQQSTKantonCDNeu;
                                    _result.QSTAnzahlEffArbeitstageAbgerechnet = _qstKorrektur.AMAQKQSTAnzahlEffArbeitstageNeu;
                                    _result.QSTSteuersatz = _qstKorrektur.AMAQKQSTSteuersatzNeu;
                                    // Empty because the correction supplies a concrete rate to
                                    // display.
                                    _result.QSTSteuersatzNulltext = string.Empty;
                                    _result.QSTBetragAbgerechnet = _qstKorrektur.AMAQKQSTBetragNeu;
                                    _result.QSTLohnAbgerechnet = _qstKorrektur.AMAQKQSTLohnNeu;
                                    _result.QSTSatzbestimmenderLohnAbgerechnet =
                                        _qstKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu;
                                }
                                else if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie ==
                                         (int)AALGlobal.AALEnumQSTDeklarationsKategorie.AustritteDuringJahr &&
                                         _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund
                                         != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                                {
                                    // Exits within the year whose reason is not
                                    // AustrittUnternehmen are reported only as payroll without
                                    // deduction; every other field keeps its default.
                                    _result.QSTLohnabrechungVorhandenOhneQSTAbzug = true;
                                }
                                else
                                {
                                    // The settlement procedure sets the category type:
                                    // OhneVollmacht_Tarif gives Tarifliches_Mass for
                                    // TarifZeitbezogen and Offenes_Mass otherwise,
                                    // MitVollmacht_Tarif gives Kirchensteuerzugehoerigkeit,
                                    // Privat_Versicherung gives Praemienkategorie, and any other
                                    // procedure leaves the type at its default.
                                    if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren ==
                                        (int)AALGlobal.AALEnumQSTAbrechnungsverfahren.OhneVollmacht_Tarif)
                                    {
                                        if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp ==
                                            (int)AALGlobal.AALEnumQSTSatzErmittlungsTyp.TarifZeitbezogen)
                                        {
                                            _result.QSTCodeKategorieTypAbgerechnet =
                                                (int)AALGlobal.AALEnumQSTKategorieTyp.Tarifliches_Mass;
                                        }
                                        else
                                        {
                                            _result.QSTCodeKategorieTypAbgerechnet =
                                                (int)AALGlobal.AALEnumQSTKategorieTyp.Offenes_Mass;
                                        }
                                    }
                                    else if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren ==
                                        (int)AALGlobal.AALEnumQSTAbrechnungsverfahren.MitVollmacht_Tarif)
                                    {
                                        _result.QSTCodeKategorieTypAbgerechnet =
                                            (int)AALGlobal.AALEnumQSTKategorieTyp.Kirchensteuerzugehoerigkeit;
                                    }
                                    else if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren ==
                                        (int)AALGlobal.AALEnumQSTAbrechnungsverfahren.Privat_Versicherung)
                                    {
                                        _result.QSTCodeKategorieTypAbgerechnet =
                                            (int)AALGlobal.AALEnumQSTKategorieTyp.Praemienkategorie;
                                    }

                                    // Code and both category values come straight from the
                                    // employee's withholding record, whatever procedure applies.
                                    _result.QSTCodeAbgerechnet = _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode;
                                    _result.QSTVordefinierteKategorieIDAbgerechnet = _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
                                    _result.QSTOffeneKategorieAbgerechnet =
                                        _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTOffeneKategorie;
                                    // The canton comes from the record, else from the municipality
                                    // number; if neither gives one, _kantonCD stays empty and the
                                    // base sums below are still called with it.
                                    if (!string.IsNullOrEmpty(_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                                    {
                                        _kantonCD = _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                                        _result.QSTKantonCDAbgerechnet =
                                            _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                                    }
                                    else if (_lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr != null
                                             && _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr > 0)
                                    {
                                        // The first municipality in the global list with that
                                        // number is used; if none matches, the canton remains
                                        // unset.
                                        ASYMOStrukGemeinde strukGemeinde =
                                            AALGlobal.GLListGemeinden.Where(w =>
                                                w.GemeindeNr ==
                                                _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr
                                                    .GetValueOrDefault()).FirstOrDefault();
                                        if (strukGemeinde != null)
                                        {
                                            _kantonCD = strukGemeinde.KantonCD;
                                            _result.QSTKantonCDAbgerechnet = _kantonCD;
                                        }
                                    }

                                    // Effective working days come from the first pay-data row, not
                                    // from the withholding record.
                                    _result.QSTAnzahlEffArbeitstageAbgerechnet = _lohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage;

                                    List<AMAMOLOLohndatenLA> _lohndatenLAList =
                                        new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(_datenbank, _lohndatenMitarbeiter, false, false,
                                            false));
                                    if (_lohndatenLAList != null)
                                    {
                                        // The withholding wage type is the first deduction wage
                                        // type calculated by tariff or at a manual rate with the
                                        // withholding auto-generation subtype; if there is none,
                                        // rate, amount and wage stay unset.
                                        AMAMOLOLohndatenLA _lohndatenLA = _lohndatenLAList.Where(w =>
                                            w.Lohnart.AMALALohnartTyp ==
                                            (int)AALGlobal.AALEnumLohnartTyp.BerechnungsLohnart &&
                                            (w.Lohnart.AMALABerechnungsTyp ==
                                             (int)AALGlobal.AALEnumLohnartberechnungsTyp.Standard ||
                                             w.Lohnart.AMALABerechnungsTyp ==
                                             (int)AALGlobal.AALEnumLohnartberechnungsTyp
                                                 .STDLStueSatzAusFixemBzw_EffAnsatz) &&
                                            w.Lohnart.AMALABerechnungsAutoGenSubTyp ==
                                            (int)AALGlobal.AALEnumLohnartAutoGenSubTyp.StandardSpezialAbz_StandPrl_Qell
                                            ).FirstOrDefault();
                                        if (_lohndatenLA != null)
                                        {
                                            // With exactly one pay-data row its wage-type rate is
                                            // shown; with several rows the rate is null and the
                                            // resource text is displayed instead.
                                            if (_monatslohndaten.Count == 1)
                                            {
                                                _result.QSTSteuersatz = Convert.ToDouble(_lohndatenLA.AMALLAnsatz);
                                                _result.QSTSteuersatzNulltext =
                                                    string.Empty;
                                            }
                                            else
                                            {
                                                _result.QSTSteuersatz = null;
                                                _result.QSTSteuersatzNulltext =
                                                    AOResource.TXT_Verschiedene; 
                                            }

                                            // Period ID is passed as both start and end, so only
                                            // this month is summed for the employee, the
                                            // entry/exit ID (null becomes 0) and the found
                                            // wage-type number.
                                            decimal _qstBetrag = AMADBLOLohndatenLA.Sum(_datenbank, pAbrechnungsPeriode.AMAKJJahr,
                                                pAbrechnungsPeriode.AMAAPPeriodeID,
                                                pAbrechnungsPeriode.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID,
                                                _lohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(),
                                                _lohndatenLA.AMALALohnartNr);
                                            // The sign is flipped, e.g. a summed -350.00 is
                                            // reported as a settled amount of 350.00.
                                            _result.QSTBetragAbgerechnet = _qstBetrag * -1;
                                            // The withholding wage is summed for the determined
                                            // canton and this month over the wage type's
                                            // calculation base wage-type number, with null treated
                                            // as 0.
                                            decimal _qstLohn = AMADBLOLohndatenBasen.SumQST(_datenbank, pMitarbeiter.AMAMIMitarbeiterID, _kantonCD, 
                                                pAbrechnungsPeriode.AMAKJJahr,
                                                pAbrechnungsPeriode.AMAAPPeriodeID, pAbrechnungsPeriode.AMAAPPeriodeID,
                                                _lohndatenLA.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                                            _result.QSTLohnAbgerechnet = _qstLohn;
                                            // The rate-determining income uses its own base
                                            // wage-type number; a sum of 0 leaves the property at
                                            // its default instead of storing zero.
                                            decimal _qstSatzbestEinkommen = AMADBLOLohndatenBasen.SumQSTSatzbestimmenderLohn(_datenbank,
                                                pMitarbeiter.AMAMIMitarbeiterID, _kantonCD, pAbrechnungsPeriode.AMAKJJahr,
                                                pAbrechnungsPeriode.AMAAPPeriodeID, pAbrechnungsPeriode.AMAAPPeriodeID,
                                                _lohndatenLA.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault());
                                            if (_qstSatzbestEinkommen != 0)
                                                _result.QSTSatzbestimmenderLohnAbgerechnet = _qstSatzbestEinkommen;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Pay data exists, but the first row is not liable or has no
                                // withholding record.
                                _result.QSTLohnabrechungVorhandenOhneQSTAbzug = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // After a failure the caller receives null or a partly filled result, depending on
                // where the exception occurred.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }

            return _result;
        }

        /// <summary>
        /// Versicherungsart mit Versicherungsname konkatenieren.
        /// </summary>
        public static string ConcatVersicherungsArtMitVersicherungsName(AMAMOLOVersicherung pVersicherung)
        {
            // Returned unchanged for a null insurance, an unlisted insurance type or an exception.
            string _result = string.Empty;
            try
            {
                if (pVersicherung != null)
                {
                    // Each known type puts a resource label before the name, e.g. label "L" and
                    // name "Kasse A" give "L - Kasse A".
                    if (pVersicherung.AMAVEVersicherungsArt == (int) AALGlobal.AALEnumVersicherung.Familienzulage)
                    {
                        _result = AOResource.TXT_FAK + @" - " + pVersicherung.AMAVEName;
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int) AALGlobal.AALEnumVersicherung.ALV)
                    {
                        // The ALV type uses the combined AHV/ALV label, not a label of its own.
                        _result = AOResource.TXT_AHV_ALV + @" - " + pVersicherung.AMAVEName;
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int) AALGlobal.AALEnumVersicherung.UVG)
                    {
                        _result = AOResource.TXT_UVG + @" - " + pVersicherung.AMAVEName;
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int)AALGlobal.AALEnumVersicherung.UVGZ)
                    {
                        _result = AOResource.TXT_UVGZ + @" - " + pVersicherung.AMAVEName;
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int) AALGlobal.AALEnumVersicherung.KTG)
                    {
                        _result = AOResource.TXT_KTG + @" - " + pVersicherung.AMAVEName;
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int)AALGlobal.AALEnumVersicherung.BVG)
                    {
                        // BVG is the last type handled; other types fall through to the empty
                        // string.
                        _result = AOResource.TXT_BVG + @" - " + pVersicherung.AMAVEName;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at error level; the method then returns the empty string or a label built
                // before the failure.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }

            return _result;
        }

        /// <summary>
        /// Mögliche Aufrufquellen für die Details des Mitarbeiters.
        /// </summary>
        public enum AMAMOEnumAufrufMitarbeiterDetail
        {
            /// <summary>
            /// Fehlerhafte Zuweisung.
            /// </summary>
            NichtDefiniert = 0,

            /// <summary>
            /// Aus Stammdatenbearbeitung.
            /// </summary>
            AusMitarbeiterstamm = 1,

            /// <summary>
            /// Value 2; both enums share names and values 0 and 2, yet they are distinct types, so
            /// one cannot be passed where the other is expected without a cast.
            /// </summary>
            AusLohnlaufValidierung = 2
        }

        /// <summary>
        /// Mögliche Aufrufquellen für die Details der Aufgabe.
        /// </summary>
        public enum AMAMOEnumAufrufAufgabeDetail
        {
            /// <summary>
            /// Fehlerhafte Zuweisung.
            /// </summary>
            NichtDefiniert = 0,

            /// <summary>
            /// Aus Mitarbeiter-Detail.
            /// </summary>
            AusMitarbeiterDetail = 1,

            /// <summary>
            /// Has the same value 2 as AusLohnlaufValidierung in AMAMOEnumAufrufMitarbeiterDetail,
            /// but compares equal to it only after both are cast to int.
            /// </summary>
            AusLohnlaufValidierung = 2
        }
    }
}
