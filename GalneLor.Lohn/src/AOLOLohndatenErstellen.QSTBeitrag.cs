/*
 * Computes one employee's withholding-tax deduction for a payroll run and builds the wage-type
 * lines and base records that go with it. The single method runs as a chain of guarded stages that
 * share an isError flag. First it resolves the employee's tax record and canton, then the client's
 * tax settings. Next it sums the liable pay and picks a wage type and rate according to the
 * settlement procedure. Last it emits the deduction, up to three base records and an optional
 * church-tax line. The rate is then saved on the employee record, and any exception is logged
 * rather than thrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region privat

        #region Lohndaten Berechnung f. QST

        /// <summary>
        /// Methode um die Werte in den Lohndaten und den Basen zu berechnen.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank Context</param>
        /// <param name="pLohndatenKopf">Lohndatenkopf</param>
        /// <param name="pLohndatenMitarbeiter">Lohndaten eines einzelnen Mitarbeiter</param>
        /// <param name="pListQSTMitarbeiterAnzahlTage">Anzahl Tage von Mitarbeiter</param>
        /// <param name="pListLohdatenLA">Lohnarten in Lohndaten</param>
        /// <param name="pListMitarbeiterLohndatenBasenNachAustritt">Basen vom Mitarbeiter die nach Austritt berechnet wurden</param>
        /// <param name="pEintritt">Eintrittsdatum</param>
        /// <param name="pAustritt">Austrittsdatum</param>
        /// <param name="pKorrektur">Kennzeichen Korrektur</param>
        /// <returns>Lohndaten f. Quellensteuer</returns>
        private static AALStrukLohndatenBerechnung LohndatenQSTBeitragBerechnen(AOMandantLohnContextCore pContextMandantLohn,
                                                                                AMAMOLOLohndatenKopf pLohndatenKopf,
                                                                                AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
                                                                                List<AALStrukQSTMitarbeiterAnzahlTage> pListQSTMitarbeiterAnzahlTage,
                                                                                List<AMAMOLOLohndatenLA> pListLohdatenLA,
                                                                                List<AMAMOLOLohndatenBasenNachAustritt> pListMitarbeiterLohndatenBasenNachAustritt,
                                                                                DateTime? pEintritt, DateTime? pAustritt, bool pKorrektur)
        {
            // Used only as the divisor that turns an amount into per-percent units when the rate
            // is recomputed from a finished amount, as in 300 / (6000 / 100) = 5.
            int decimals = 100;
            // Result returned to the caller; its two lists are assigned only at the end of a run
            // that throws no exception.
            AALStrukLohndatenBerechnung strukRtn = new AALStrukLohndatenBerechnung();
            List<AMAMOLOLohndatenLA> strukListLohndatenLA = new List<AMAMOLOLohndatenLA>();
            List<AMAMOLOLohndatenBasen> strukListLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
            // Once set, every later stage is skipped, but the rate is still written back to the
            // employee record near the end.
            bool isError = false;
            bool isManuell = false;
            // True only for settlement procedure 1; it selects the cumulative formula that adds
            // the amount from earlier periods and subtracts what was already deducted.
            bool isBaseRelevant = false;

            // Canton code, taken from the employee tax record or derived from the municipality; it
            // keys the client settings, the tariff lookup and every base record.
            string quellensteuerKantonCD = string.Empty;
            string glaubergemeindeCode = string.Empty;
            string glaubergemeindeCodeKonf = string.Empty;
            AMAMOLOMandantQST tmpMandantQST = null;
            // Wage-type number for the deduction line. It stays 0 when the procedure or
            // rate-determination type matches no branch, or when the client setting is empty.
            int qstBeitragZeileLohnartNr = 0;
            AMAMOLOLohnart tmpLohnart = null;
            int qstKorrekturLohnArtNr = 0;
            AMAMOLOLohnart tmpLohnartKorektur = null;
            int kircheLANr = 0;
            AMAMOLOLohnart tmpLohnartKirchensteuer = null;
            AMAMOLOLohndatenLA lohnlaufLohnartBeitrag = null;
            AMAMOLOLohndatenLA lohnlaufLohnartKirchensteuer = null;
            AMAMOLOLohndatenBasen lohnlaufBasenBeitragBasis = null;
            AMAMOLOLohndatenBasen lohnlaufBasenBeitragBerechnung = null;
            AMAMOLOLohndatenBasen lohnlaufBasenBeitragBerechnungSatz = null;
            // Rate in percent applied to the pay. It is also written back to the employee record,
            // so it must hold the final, possibly recomputed, rate.
            decimal satzprozent = 0;
            // Fixed amount from the tariff table; it becomes the deduction only when no percentage
            // rate was found.
            decimal cachBetragQST = 0;

            // Cumulated liable pay from earlier periods; it is added to this period's pay in the
            // cumulative formula.
            decimal betragLohn = 0;
            decimal betragLohnBasis = 0;
            decimal betragLohnSatzBestimmend = 0;
            // Already-deducted amount, set only for runs after exit; in every other run type it
            // stays 0.
            decimal betragLohnAbzugRelevant = 0;
            AALStrukSumBetragBasenQST qstBasenSum = new AALStrukSumBetragBasenQST();
            decimal qstBetrag = 0;
            // This period's liable pay. It may be scaled by days worked, and it is the base for
            // the deduction, the church tax and the calculation base record.
            decimal? qstBetragLohn = null;
            // Pay used to pick the tariff row. For procedures 2 and 3 it is null, so no
            // rate-determining base record is written.
            decimal? qstBetragBasis = null;
            AMAMOLOLohndatenBasenNachAustritt lohndatenNachAustritt = null;

            try
            {
                // A missing employee flags an error up front, so every guarded stage that reads
                // its tax record is skipped.
                if (pLohndatenMitarbeiter == null)
                {
                    isError = true;
                }
                if (!isError)
                {
                    // The tax record may arrive unloaded; it is then read for the run's own year
                    // and period.
                    if (pLohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        AMAMOLOAbrechnungsPeriode abrechnPeriodeTmp = GetAbrechnungsPeriode(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID);
                        if (abrechnPeriodeTmp != null)
                        {
                            pLohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, abrechnPeriodeTmp, pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                        }
                    }
                    if (pLohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        isError = true;
                    }
                    else
                    {
                        // For category 300, a normal run is rejected. Any other run type reloads
                        // the newest record without exit from the preceding period.
                        if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 300)
                        {
                            if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                isError = true;
                            }
                            else
                            {
                                int kalenderjahr = pLohndatenKopf.AMAKJJahr;
                                int periodeId = pLohndatenKopf.AMAAPPeriodeID;
                                // Steps back one period across the year boundary: year 2024 period
                                // 1 becomes 2023 period 12, and 2024 period 5 becomes 2024 period
                                // 4.
                                if (periodeId == 1)
                                {
                                    kalenderjahr = kalenderjahr - 1;
                                    periodeId = 12;
                                }
                                else
                                {
                                    periodeId -= 1;
                                }
                                AMAMOLOAbrechnungsPeriode abrechnPeriodeTmp = GetAbrechnungsPeriode(pContextMandantLohn, kalenderjahr, periodeId);
                                // If that period is not found, the record loaded above stays in
                                // place, and no error is raised for it.
                                if (abrechnPeriodeTmp != null)
                                {
                                    pLohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectNeusteKeinAustritt(pContextMandantLohn, abrechnPeriodeTmp, pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                                }
                                if (pLohndatenMitarbeiter.MitarbeiterQST == null)
                                {
                                    isError = true;
                                }
                            }
                        }
                    }
                }
                if (!isError)
                {
                    // A municipality number of null or 0 cannot yield a canton, so the calculation
                    // stops here.
                    if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == null || pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == 0)
                    {
                        isError = true;
                    }
                }
                if (!isError)
                {
                    // selektiere Mitarbeiter Kanton aus MitarbeiterQStGemeinde, ansonsten aus Gemeinde
                    if (!string.IsNullOrEmpty(pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                    {
                        quellensteuerKantonCD = pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                    }
                    else
                    {
                        // The municipality lookup needs the separate system database; its context
                        // is opened here and disposed after the lookup.
                        using (AOSystemContextCore pContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(pContextSystem);

                            // A municipality that cannot be resolved leaves the canton empty and
                            // flags an error, because the client settings are keyed by canton.
                            ASYMOStrukGemeinde gemeindeTMP = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(pContextSystem, new ASYMOStrukGemeinde { GemeindeNr = pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault() });
                            {
                                if (gemeindeTMP != null)
                                {
                                    quellensteuerKantonCD = gemeindeTMP.KantonCD;
                                }
                                else
                                {
                                    quellensteuerKantonCD = string.Empty;
                                    isError = true;
                                }
                            }
                        }
                    }
                }
                if (!isError)
                {
                    // selektiere Mandant-QST
                    tmpMandantQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMQQSTKantonCD = quellensteuerKantonCD });
                    if (tmpMandantQST == null)
                    {
                        isError = true;
                    }
                }
                if (!isError)
                {
                    // Sums the liable gross-pay and other-allowance lines. Null amounts are
                    // skipped, and no match gives 0. This total feeds only the base record.
                    betragLohnBasis = Convert.ToDecimal(pListLohdatenLA.Where(x => (x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAQSTPflichtig == true)).Sum(s => s.AMALLBetrag));
                    // Same sum, but it leaves out lines flagged as not part of the wage base. This
                    // is the amount the tax is computed on.
                    qstBetragLohn = Convert.ToDecimal(pListLohdatenLA.Where(x => (x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAQSTPflichtig == true && x.Lohnart.AMALAQSTNichtInLohnbasis == false)).Sum(s => s.AMALLBetrag));

                    if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1) // Ordentlich
                    {
                        isBaseRelevant = true;
                        // The basis is copied before the day scaling below, so the pay that
                        // determines the rate stays unscaled.
                        qstBetragBasis = qstBetragLohn.GetValueOrDefault();

                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                        {
                            AALStrukQSTSatzbestimmendesEinkommenProRataIN qstProRataIN = new AALStrukQSTSatzbestimmendesEinkommenProRataIN { LohndatenKopf = pLohndatenKopf, LohndatenMitarbeiter = pLohndatenMitarbeiter, Mitarbeiter = new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID }, MandantQst = tmpMandantQST, ListLohndatenLA = pListLohdatenLA, QSTBetrag = qstBetragBasis, Runden = true };
                            // In a normal run the rate-determining pay is replaced by the pro-rata
                            // result computed from the same lines and client settings.
                            qstBetragBasis = CalcQSTProRata(pContextMandantLohn, qstProRataIN);
                        }

                        if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle) // Automatische Ermittlung
                        {
                            qstBeitragZeileLohnartNr = tmpMandantQST.AMAMQAutoErmittlungLANr ?? 0;
                        }
                        else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung) // Manuelle Erfassung
                        {
                            qstBeitragZeileLohnartNr = tmpMandantQST.AMAMQManuelleErfassungLANr ?? 0;
                            // Manual rate in a correction run: the caller's existing deduction
                            // line is later updated in place instead of a new one being emitted.
                            if (pKorrektur) { isManuell = true; }
                        }

                        // Scales the pay by effective days over maximum days. For example, 6000 /
                        // 30 * 20 = 4000. It is skipped when the employee has no entry or the
                        // maximum is missing or 0.
                        if (pListQSTMitarbeiterAnzahlTage != null && pListQSTMitarbeiterAnzahlTage.Count > 0)
                        {
                            // berechne Jahreshochrechnung
                            AALStrukQSTMitarbeiterAnzahlTage qstMitarbeiterAnzahlTage = pListQSTMitarbeiterAnzahlTage.Find(f => f.MitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                            if (qstMitarbeiterAnzahlTage != null)
                            {
                                if (qstMitarbeiterAnzahlTage.AnzahlTageMax != null && qstMitarbeiterAnzahlTage.AnzahlEffektiveTage != null && qstMitarbeiterAnzahlTage.AnzahlTageMax > 0)
                                {
                                    // The null checks here are redundant after the guard above,
                                    // but they keep the arithmetic in nullable decimals.
                                    decimal? tmpBetragTage = qstBetragLohn / (qstMitarbeiterAnzahlTage.AnzahlTageMax == null ? (decimal?)null : (decimal)qstMitarbeiterAnzahlTage.AnzahlTageMax);
                                    decimal? tmpBetragTageEff = qstMitarbeiterAnzahlTage.AnzahlEffektiveTage == null ? (decimal?)null : (decimal)qstMitarbeiterAnzahlTage.AnzahlEffektiveTage;
                                    qstBetragLohn = tmpBetragTage * tmpBetragTageEff;
                                }
                            }
                        }
                    }
                    else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2) // Nachbelastung
                    {
                        qstBeitragZeileLohnartNr = tmpMandantQST.AMAMQAutoErmittlungLANr ?? 0;
                        // Procedure 2 computes a rate from this period's pay alone, so there is no
                        // separate rate-determining basis.
                        qstBetragBasis = null;
                    }
                    else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3) // einmalige Abgeltung
                    {
                        // Procedure 3 uses the manually entered rate and, in correction runs, also
                        // updates the existing line in place.
                        qstBeitragZeileLohnartNr = tmpMandantQST.AMAMQManuelleErfassungLANr ?? 0;
                        if (pKorrektur) { isManuell = true; }
                        qstBetragBasis = null;
                    }

                    // lade Lohnart für Quellensteuer
                    tmpLohnart = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, qstBeitragZeileLohnartNr);

                    // lade Lohnart für Korrektur
                    qstKorrekturLohnArtNr = tmpMandantQST.AMAMQKorrekturLANr ?? 0;
                    // The correction wage type is loaded only so that the cumulative query can
                    // include earlier corrections; a setting of 0 is passed as 0.
                    tmpLohnartKorektur = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, qstKorrekturLohnArtNr);

                    // After exit, the cumulated amounts come from the precomputed list passed in,
                    // not from the database.
                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt) // Status-Report
                    {
                        betragLohn = 0;
                        betragLohnSatzBestimmend = 0;
                        lohndatenNachAustritt = null;
                        // hole den Lohnbetrag für die Berechnung des QST-Beitrag (inkl. Korrekturen vergangener Monate)
                        lohndatenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt.Where(w => w.AMALALohnartNr == qstBeitragZeileLohnartNr).FirstOrDefault();
                        if (lohndatenNachAustritt == null)
                        {
                            lohndatenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt.Where(w => (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && (w.Lohnart.AMALABerechnungsTyp == 6 || w.Lohnart.AMALABerechnungsTyp == 12) && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 8)).FirstOrDefault();
                        }
                        if (lohndatenNachAustritt != null)
                        {
                            betragLohn = lohndatenNachAustritt.AMALNBetragLohnRelevant ?? 0;
                            betragLohnSatzBestimmend = lohndatenNachAustritt.AMALNQSTSatzbestimmendLohnRelevant ?? 0;
                            betragLohnAbzugRelevant = lohndatenNachAustritt.AMALNQSTAbzugRelevant ?? 0;
                            // With no separate rate-determining amount stored, the cumulated pay
                            // itself determines the rate.
                            if (betragLohnSatzBestimmend == 0)
                            {
                                betragLohnSatzBestimmend = betragLohn;
                            }
                        }
                    }
                    else
                    {
                        // hole den Lohnbetrag für die Berechnung des QST-Beitrag (inkl. Korrekturen vergangener Monate)
                        qstBasenSum = GetQSTBasenKumuliert(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID, pLohndatenMitarbeiter.AMAMIMitarbeiterID, pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(), quellensteuerKantonCD, tmpLohnart, tmpLohnartKorektur, pEintritt, pAustritt);
                        betragLohn = qstBasenSum.BetragLohn;
                        betragLohnSatzBestimmend = qstBasenSum.BetragSatzbestimmendesEinkommen;
                        if (betragLohnSatzBestimmend == 0)
                        {
                            betragLohnSatzBestimmend = betragLohn;
                        }
                    }

                    if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1) // Ordentlich
                    {
                        if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle) // Automatische Ermittlung
                        {
                            glaubergemeindeCode = pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode;
                            // The tariff row is chosen by basis plus cumulated rate-determining
                            // pay. For example, 6000 + 12000 looks up the row for 18000.
                            AALStrukQSTTarifErmittlung_OUT qstTarifSatz = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN { Kalenderjahr = pLohndatenKopf.AMAKJJahr, KantonCD = quellensteuerKantonCD, QSTCode = glaubergemeindeCode, SteuerbaresEinkommen = qstBetragBasis.GetValueOrDefault() + betragLohnSatzBestimmend });
                            if (qstTarifSatz != null)
                            {
                                satzprozent = Convert.ToDecimal(qstTarifSatz.SteuerProzent);
                                cachBetragQST = qstTarifSatz.SteuerBetrag;
                            }
                        }
                        else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung) // Manuelle Erfassung
                        {
                            // Manual entry takes the stored percentage, and a missing value gives
                            // 0. With no tariff amount, the deduction then comes out as 0.
                            satzprozent = Convert.ToDecimal(pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                        }
                    }
                    else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2) // Nachbelastung
                    {
                        // Builds a two-letter prefix plus a confession flag: value 5 appends "N",
                        // any other value appends "Y".
                        if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession == 5) //Ohne Konfession
                        {
                            glaubergemeindeCodeKonf = "N";
                        }
                        else
                        {
                            glaubergemeindeCodeKonf = "Y";
                        }

                        if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2)
                        {
                            glaubergemeindeCode = "HE" + glaubergemeindeCodeKonf;
                            // This procedure picks the tariff row by this period's pay alone, and
                            // it uses only the percentage, never the fixed amount.
                            AALStrukQSTTarifErmittlung_OUT qstTarifSatz = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN { Kalenderjahr = pLohndatenKopf.AMAKJJahr, KantonCD = quellensteuerKantonCD, QSTCode = glaubergemeindeCode, SteuerbaresEinkommen = qstBetragLohn.GetValueOrDefault() });
                            if (qstTarifSatz != null)
                            {
                                satzprozent = Convert.ToDecimal(qstTarifSatz.SteuerProzent);
                            }
                        }
                        else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3)
                        {
                            glaubergemeindeCode = "ME" + glaubergemeindeCodeKonf;
                            AALStrukQSTTarifErmittlung_OUT qstTarifSatz = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN { Kalenderjahr = pLohndatenKopf.AMAKJJahr, KantonCD = quellensteuerKantonCD, QSTCode = glaubergemeindeCode, SteuerbaresEinkommen = qstBetragLohn.GetValueOrDefault() });
                            if (qstTarifSatz != null)
                            {
                                satzprozent = Convert.ToDecimal(qstTarifSatz.SteuerProzent);
                            }
                        }
                        else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1) // Manuelle Kategorie
                        {
                            // A category outside 1 to 3 also leaves the rate at 0, and the fixed
                            // amount stays 0, so the deduction comes out as 0.
                            satzprozent = 0;
                        }
                    }
                    else if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3) // einmalige Abgeltung
                    {
                        satzprozent = Convert.ToDecimal(pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                    }

                    // QST-Beitrag ab Basis Beitrag
                    if (!isBaseRelevant)
                    {
                        // The non-cumulative formula covers procedures 2 and 3. For example, 4000
                        // / 100 * 5 = 200, rounded with AOUTools.Rundung.
                        if (satzprozent != 0)
                        {
                            qstBetrag = AOUTools.Rundung(qstBetragLohn.GetValueOrDefault() / 100 * satzprozent);
                        }
                        else
                        {
                            qstBetrag = cachBetragQST;
                        }
                    }
                    else
                    {
                        if (satzprozent != 0)
                        {
                            // The cumulative formula taxes this period's pay plus earlier pay. For
                            // example, (6000 + 12000) / 100 * 5 = 900.
                            qstBetrag = AOUTools.Rundung((qstBetragLohn.GetValueOrDefault() + betragLohn) / 100 * satzprozent);
                        }
                        else
                        {
                            qstBetrag = cachBetragQST;
                        }

                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                        {
                            #region Auszahlung
                            // Loads the deduction lines of this wage type already posted in this
                            // same period for this employee and entry/exit period.
                            List<AMAMOLOLohndatenLA> tmpListLohndatenLaRote = AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID, pLohndatenKopf.AMAAPPeriodeID, pLohndatenMitarbeiter.AMAMIMitarbeiterID, tmpLohnart.AMALALohnartNr, pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                            if (tmpListLohndatenLaRote != null && tmpListLohndatenLaRote.Count > 0)
                            {
                                decimal sumQstBetragBasisBereitsVerwendet = tmpListLohndatenLaRote.Sum(s => s.AMALLBetrag).GetValueOrDefault();
                                // Posted lines are negative, so the sum times -1 is the positive
                                // amount already deducted. For example, 900 - (-600 * -1) leaves
                                // 300 to deduct now.
                                qstBetrag = qstBetrag - sumQstBetragBasisBereitsVerwendet * -1;

                                if (qstBetragLohn != null && qstBetragLohn != 0)
                                {
                                    // The stored rate is recomputed so that it matches the net
                                    // amount. For example, 300 / (6000 / 100) = 5, rounded to five
                                    // decimals; a zero or null pay leaves the earlier rate.
                                    decimal? qstSatzNEU = qstBetrag / (qstBetragLohn / (decimal)decimals);
                                    satzprozent = System.Math.Round(Convert.ToDecimal(qstSatzNEU), 5);
                                }
                            }
                            #endregion Auszahlung
                        }
                        else
                        {
                            // QST-Beitrag ab Basis Beitrag
                            qstBetrag = qstBetrag - betragLohnAbzugRelevant;

                            //Satz bestimmendes Verhalten muss rekalkuliert werden
                            if (qstBetragLohn != null && qstBetragLohn != 0)
                            {
                                decimal? qstSatzNEU = qstBetrag / (qstBetragLohn / (decimal)decimals);
                                satzprozent = System.Math.Round(Convert.ToDecimal(qstSatzNEU), 5);
                            }
                        }
                    }
                }
                // No lines are produced without a deduction wage type. An empty result here still
                // leads to the rate being saved below.
                if (tmpLohnart != null && !isError)
                {
                    if (isManuell == false)
                    {
                        lohnlaufLohnartBeitrag = new AMAMOLOLohndatenLA();
                        lohnlaufLohnartBeitrag.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lohnlaufLohnartBeitrag.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lohnlaufLohnartBeitrag.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lohnlaufLohnartBeitrag.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        lohnlaufLohnartBeitrag.AMALALohnartNr = qstBeitragZeileLohnartNr;
                        lohnlaufLohnartBeitrag.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        lohnlaufLohnartBeitrag.Lohnart = tmpLohnart;
                        if (lohnlaufLohnartBeitrag.Lohnart != null)
                        {
                            lohnlaufLohnartBeitrag.AMALALohnartTyp = lohnlaufLohnartBeitrag.Lohnart.AMALALohnartTyp;
                        }
                        lohnlaufLohnartBeitrag.AMALLMengeBasis = qstBetragLohn;
                        lohnlaufLohnartBeitrag.AMALLAnsatz = satzprozent;
                        // Deductions are stored as negative amounts. The later sum over posted
                        // lines depends on this sign.
                        lohnlaufLohnartBeitrag.AMALLBetrag = qstBetrag * -1;
                        strukListLohndatenLA.Add(lohnlaufLohnartBeitrag);
                    }
                    else
                    {
                        // bei TestLohn die vorhanden Daten der Lohnzeile ergänzen
                        int lohnzeileIndex = pListLohdatenLA.FindIndex(f => f.AMALALohnartNr == qstBeitragZeileLohnartNr);
                        if (lohnzeileIndex >= 0)
                        {
                            pListLohdatenLA[lohnzeileIndex].AMALLMengeBasis = qstBetragLohn;
                            pListLohdatenLA[lohnzeileIndex].AMALLBetrag = -1 * AOUTools.Rundung((qstBetragLohn.GetValueOrDefault() / 100) * pListLohdatenLA[lohnzeileIndex].AMALLAnsatz.GetValueOrDefault());
                        }
                    }

                    // The wage-base record is always added, even when it is zero, and it carries
                    // the full liable sum including lines left out of the tax base.
                    lohnlaufBasenBeitragBasis = new AMAMOLOLohndatenBasen();
                    lohnlaufBasenBeitragBasis.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    lohnlaufBasenBeitragBasis.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    lohnlaufBasenBeitragBasis.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    lohnlaufBasenBeitragBasis.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    if (tmpLohnart != null)
                    {
                        lohnlaufBasenBeitragBasis.AMALALohnartNr = tmpLohnart.AMALABerechnungsBasisLANr ?? 0;
                    }
                    lohnlaufBasenBeitragBasis.AMAVEVersicherungID = null;
                    lohnlaufBasenBeitragBasis.AMAVEDVersicherungDetailID = null;
                    lohnlaufBasenBeitragBasis.AMALBUVGVersicherungsumfang = null;
                    lohnlaufBasenBeitragBasis.AMALQSTKantonCD = quellensteuerKantonCD;
                    lohnlaufBasenBeitragBasis.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    lohnlaufBasenBeitragBasis.Lohnart = GetLohnart(pContextMandantLohn, lohnlaufBasenBeitragBasis.AMAKJJahr, lohnlaufBasenBeitragBasis.AMALALohnartNr);
                    lohnlaufBasenBeitragBasis.Versicherung = null;
                    lohnlaufBasenBeitragBasis.VersicherungDetail = null;
                    lohnlaufBasenBeitragBasis.AMALBBetrag = betragLohnBasis;
                    strukListLohndatenBasen.Add(lohnlaufBasenBeitragBasis);



                    // The calculation-base record holds the possibly day-scaled pay and is added
                    // only when that pay is non-zero.
                    lohnlaufBasenBeitragBerechnung = new AMAMOLOLohndatenBasen();
                    lohnlaufBasenBeitragBerechnung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    lohnlaufBasenBeitragBerechnung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    lohnlaufBasenBeitragBerechnung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    lohnlaufBasenBeitragBerechnung.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    if (tmpLohnart != null)
                    {
                        lohnlaufBasenBeitragBerechnung.AMALALohnartNr = tmpLohnart.AMALABerechnungsLohnLANr ?? 0;
                    }
                    lohnlaufBasenBeitragBerechnung.AMAVEVersicherungID = null;
                    lohnlaufBasenBeitragBerechnung.AMAVEDVersicherungDetailID = null;
                    lohnlaufBasenBeitragBerechnung.AMALBUVGVersicherungsumfang = null;
                    lohnlaufBasenBeitragBerechnung.AMALQSTKantonCD = quellensteuerKantonCD;
                    lohnlaufBasenBeitragBerechnung.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    lohnlaufBasenBeitragBerechnung.Lohnart = GetLohnart(pContextMandantLohn, lohnlaufBasenBeitragBerechnung.AMAKJJahr, lohnlaufBasenBeitragBerechnung.AMALALohnartNr);
                    lohnlaufBasenBeitragBerechnung.Versicherung = null;
                    lohnlaufBasenBeitragBerechnung.VersicherungDetail = null;
                    lohnlaufBasenBeitragBerechnung.AMALBBetrag = qstBetragLohn;
                    if (qstBetragLohn != null && qstBetragLohn != 0)
                    {
                        strukListLohndatenBasen.Add(lohnlaufBasenBeitragBerechnung);
                    }

                    if (qstBetragBasis != null && qstBetragBasis != 0)
                    {
                        // The rate-determining record is added only when it differs from the pay.
                        // For example, 6000 + 6000 = 12000 against 6000 pay gets a record, but 0 +
                        // 6000 against 6000 does not.
                        if (qstBetragBasis + betragLohnSatzBestimmend != qstBetragLohn)
                        {
                            lohnlaufBasenBeitragBerechnungSatz = new AMAMOLOLohndatenBasen();
                            lohnlaufBasenBeitragBerechnungSatz.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            lohnlaufBasenBeitragBerechnungSatz.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            lohnlaufBasenBeitragBerechnungSatz.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            lohnlaufBasenBeitragBerechnungSatz.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            if (tmpLohnart != null)
                            {
                                lohnlaufBasenBeitragBerechnungSatz.AMALALohnartNr = tmpLohnart.AMALABerechnungsQSTSatzEinkommenLANr ?? 0;
                            }
                            lohnlaufBasenBeitragBerechnungSatz.AMAVEVersicherungID = null;
                            lohnlaufBasenBeitragBerechnungSatz.AMAVEDVersicherungDetailID = null;
                            lohnlaufBasenBeitragBerechnungSatz.AMALBUVGVersicherungsumfang = null;
                            lohnlaufBasenBeitragBerechnungSatz.AMALQSTKantonCD = quellensteuerKantonCD;
                            lohnlaufBasenBeitragBerechnungSatz.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            lohnlaufBasenBeitragBerechnungSatz.Lohnart = GetLohnart(pContextMandantLohn, lohnlaufBasenBeitragBerechnung.AMAKJJahr, lohnlaufBasenBeitragBerechnungSatz.AMALALohnartNr);
                            lohnlaufBasenBeitragBerechnungSatz.Versicherung = null;
                            lohnlaufBasenBeitragBerechnungSatz.VersicherungDetail = null;
                            lohnlaufBasenBeitragBerechnungSatz.AMALBBetrag = qstBetragBasis + betragLohnSatzBestimmend;
                            strukListLohndatenBasen.Add(lohnlaufBasenBeitragBerechnungSatz);
                        }
                    }
                }

                if (!isError)
                {
                    // Church tax needs the client switch, a resolvable wage type and the employee
                    // switch. It does not depend on whether the deduction wage type was found.
                    if (tmpMandantQST.AMAMQKirchensteuerAktiv == true)
                    {
                        kircheLANr = tmpMandantQST.AMAMQKirchensteuerLANr ?? 0;
                        tmpLohnartKirchensteuer = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, kircheLANr);

                        if (tmpLohnartKirchensteuer != null)
                        {
                            if (pLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKirchensteuerAktiv == true)
                            {
                                decimal lohnlaufSatzprozentKirche = Convert.ToDecimal(tmpMandantQST.AMAMIQSTKirchensteuerSatz.GetValueOrDefault());
                                // Uses the client's church-tax rate on this period's pay,
                                // independent of the withholding rate. For example, 6000 / 100 *
                                // 1.5 = 90, stored as -90.
                                decimal qstBetragKirche = AOUTools.Rundung(qstBetragLohn.GetValueOrDefault() / 100 * lohnlaufSatzprozentKirche);

                                lohnlaufLohnartKirchensteuer = new AMAMOLOLohndatenLA();
                                lohnlaufLohnartKirchensteuer.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                lohnlaufLohnartKirchensteuer.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                lohnlaufLohnartKirchensteuer.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                lohnlaufLohnartKirchensteuer.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                lohnlaufLohnartKirchensteuer.AMALALohnartNr = kircheLANr;
                                lohnlaufLohnartKirchensteuer.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                lohnlaufLohnartKirchensteuer.Lohnart = tmpLohnartKirchensteuer;
                                if (lohnlaufLohnartKirchensteuer.Lohnart != null)
                                {
                                    lohnlaufLohnartKirchensteuer.AMALALohnartTyp = lohnlaufLohnartKirchensteuer.Lohnart.AMALALohnartTyp;
                                }
                                lohnlaufLohnartKirchensteuer.AMALLMengeBasis = qstBetragLohn;
                                lohnlaufLohnartKirchensteuer.AMALLAnsatz = lohnlaufSatzprozentKirche;
                                lohnlaufLohnartKirchensteuer.AMALLBetrag = qstBetragKirche * -1;
                                strukListLohndatenLA.Add(lohnlaufLohnartKirchensteuer);
                            }
                        }
                    }
                }

                // Speicher den errechneteten Tarif im Mitarbeiter-QST ab.
                pLohndatenMitarbeiter.AMALMQSTLetzterSatzInProzent = System.Convert.ToDouble(satzprozent);
                // This runs whether or not an error was flagged, so the saved rate is 0 when the
                // calculation stopped before a rate was set.
                AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter);

                if (strukListLohndatenLA != null)
                {
                    // The returned lists are new copies, so the local lists are not shared with
                    // the caller.
                    strukRtn.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(strukListLohndatenLA);
                }
                if (strukListLohndatenBasen != null)
                {
                    strukRtn.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(strukListLohndatenBasen);
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged. The caller then gets the result object
                // without the lists that are assigned above.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return strukRtn;
        }
        #endregion Lohndaten Berechnung f. QST

        #endregion privat
    }
}
