/*
 * Creates the per-employee payroll record for one payroll run and then starts its calculation.
 * LohndatenMitarbeiterErstellen loads the employee and copies the run's employment period onto it.
 * It then builds and inserts the record through LohndatenMitarbeiterInsertOne. For after-exit runs
 * it also writes base rows, possibly reloading insurances from the exit year, then copies the
 * insurances, saves, and hands a calculation struct to MitarbeiterLohndatenBerechnen before saving
 * again. Every method catches all exceptions and only logs the base exception, so callers get no
 * signal and earlier saved writes stay in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region Lohndaten Mitarbeiter erstellen
        /// <summary>
        /// Entry point for one employee in one run; it needs the run header (LohndatenKopf) to be
        /// set, otherwise it returns without reading or writing anything.
        /// </summary>
        public static void LohndatenMitarbeiterErstellen(AOMandantLohnContextCore pContextMandantLohn,
            AALGlobalLohn.StructLohnabrechnungErstellen pStructLohnabrechnungErstellen)
        {
            // Stays null unless the insert succeeds; the null check further down decides whether
            // insurances, saving and calculation happen at all.
            AMAMOLOLohndatenMitarbeiter oAMAMOLOLohndatenMitarbeiter = null;


            try
            {
                if (pStructLohnabrechnungErstellen.LohndatenKopf != null)
                {
                    // Loads the employee master entity that supplies the personal data, insurance
                    // list and payroll-year list used below.
                    AMAMOLOMitarbeiter oAMAMOLOMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pStructLohnabrechnungErstellen.Mitarbeiter);
                    if (oAMAMOLOMitarbeiter != null)
                    {
                        // The period and entry/exit id come from the run struct rather than the
                        // stored master data, so LohndatenMitarbeiterInsertOne matches the
                        // entry/exit record against the period chosen for this run.
                        oAMAMOLOMitarbeiter.BeschaeftigungVon = pStructLohnabrechnungErstellen.Mitarbeiter.BeschaeftigungVon;
                        oAMAMOLOMitarbeiter.BeschaeftigungBis = pStructLohnabrechnungErstellen.Mitarbeiter.BeschaeftigungBis;
                        oAMAMOLOMitarbeiter.EinAustrittID = pStructLohnabrechnungErstellen.Mitarbeiter.EinAustrittID;
                    }

                    // The day-count list, the after-exit QST setting and the new-run flag are
                    // passed through because the record copies QST day counts, the after-exit QST
                    // type and a new-or-added marking at creation time.
                    oAMAMOLOLohndatenMitarbeiter = LohndatenMitarbeiterInsertOne(pContextMandantLohn, pStructLohnabrechnungErstellen.LohndatenKopf, oAMAMOLOMitarbeiter,
                        pStructLohnabrechnungErstellen.ListQSTMitarbeiterAnzahlTage, pStructLohnabrechnungErstellen.QSTNachAustrittBerechnungTyp, pStructLohnabrechnungErstellen.LohnlaufNeu);

                    // A null result means the insert failed and was already logged; nothing else
                    // is written for this employee in that case.
                    if (oAMAMOLOLohndatenMitarbeiter != null)
                    {
                        // Only runs of type LohnzahlungNachAustritt carry base values from earlier
                        // periods, so only they get base rows and a possible insurance reload.
                        if (pStructLohnabrechnungErstellen.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            LohndatenMitarbeiterBasenNachAustrittInsert(pContextMandantLohn, pStructLohnabrechnungErstellen.LohndatenKopf,
                                pStructLohnabrechnungErstellen.MitarbeiterLABasen);

                            // The reload needs the bases' employee and its end of employment;
                            // without them the master-data insurance list is used unchanged.
                            if (pStructLohnabrechnungErstellen.MitarbeiterLABasen != null && pStructLohnabrechnungErstellen.MitarbeiterLABasen.Mitarbeiter != null)
                            {
                                int iLohnjahr = pStructLohnabrechnungErstellen.MitarbeiterLABasen.Mitarbeiter.BeschaeftigungBis.GetValueOrDefault().Year;
                                // Example: an employee whose employment ended in 2023 and is paid
                                // in a 2024 run gives iLohnjahr 2023, which is less than 2024. The
                                // insurance list is then replaced by the 2023 insurances, so the
                                // copied rows reflect the year the employment ended.
                                if (iLohnjahr < pStructLohnabrechnungErstellen.LohndatenKopf.AMAKJJahr)
                                {
                                    oAMAMOLOMitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn,
                                        pStructLohnabrechnungErstellen.MitarbeiterLABasen.Mitarbeiter.AMAMIMitarbeiterID, iLohnjahr));
                                }
                            }
                        }

                        // Runs after any reload above, so the insurance rows copied into the run
                        // come from whichever list the employee holds at this point.
                        LohndatenMitarbeiterVersicherungInsert(pContextMandantLohn, pStructLohnabrechnungErstellen.LohndatenKopf, oAMAMOLOMitarbeiter.AMAMOListVersicherung);

                        // Commits the employee record, base rows and insurance rows before the
                        // calculation reads and extends them.
                        pContextMandantLohn.SaveChanges();

                        // The calculation struct bundles the header, the employee, the new record
                        // and the run inputs; the wage-type and base lists are handed over as
                        // null, with no preloaded lines.
                        AALGlobalLohn.StructLohnabrechnungBerechnen oStructLohnabrechnungBerechnen = new AALGlobalLohn.StructLohnabrechnungBerechnen();
                        oStructLohnabrechnungBerechnen.LohndatenKopf = pStructLohnabrechnungErstellen.LohndatenKopf;
                        oStructLohnabrechnungBerechnen.Mitarbeiter = oAMAMOLOMitarbeiter;
                        oStructLohnabrechnungBerechnen.LohndatenMitarbeiter = oAMAMOLOLohndatenMitarbeiter;
                        oStructLohnabrechnungBerechnen.MitarbeiterOffeneVorschuss = pStructLohnabrechnungErstellen.MitarbeiterOffeneVorschuss;
                        oStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA = null;
                        oStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT = null;
                        oStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenBasen = null;
                        // The ObservableCollection constructor copies the exchange-rate entries,
                        // so the calculation works on its own collection and not on the caller's
                        // list.
                        oStructLohnabrechnungBerechnen.ListFremdwaehrungsKurs = new ObservableCollection<AALStrukKursFW>(pStructLohnabrechnungErstellen.ListFremdwaehrungsKurs);
                        oStructLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage = pStructLohnabrechnungErstellen.ListQSTMitarbeiterAnzahlTage;
                        oStructLohnabrechnungBerechnen.ListQSTKorrektur = pStructLohnabrechnungErstellen.ListQSTKorrektur;
                        // The same LohnlaufNeu flag also sets the record's marking in
                        // LohndatenMitarbeiterInsertOne. A new run calculates as AP_Create; adding
                        // an employee to an existing run calculates as AP_Correction.
                        if (pStructLohnabrechnungErstellen.LohnlaufNeu)
                        {
                            oStructLohnabrechnungBerechnen.AufrufAus = (int)AALGlobalLohn.LOEnumBerechnungAufrufAus.AP_Create;
                        }
                        else
                        {
                            oStructLohnabrechnungBerechnen.AufrufAus = (int)AALGlobalLohn.LOEnumBerechnungAufrufAus.AP_Correction;
                        }

                        MitarbeiterLohndatenBerechnen(pContextMandantLohn, oStructLohnabrechnungBerechnen);
                        // Persists what MitarbeiterLohndatenBerechnen added; if the calculation
                        // throws, the catch below skips this save, while the rows saved earlier
                        // remain.
                        pContextMandantLohn.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged; the caller is not informed and execution
                // continues after this method.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        /// <summary>
        /// Fills a new payroll record from the run header and the employee master data, and returns
        /// the inserted entity, or null if any step throws.
        /// </summary>
        private static AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiterInsertOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter,
            List<AALStrukQSTMitarbeiterAnzahlTage> pListQSTMitarbeiterAnzahlTage, AALStrukQSTNachAustritt pQSTNachAustrittBerechnungsTyp, bool pLohnlaufNeu)
        {
            AMAMOLOLohndatenMitarbeiter oAMAMOLOLohndatenMitarbeiter = new();
            AMAMOLOLohndatenMitarbeiter result = null;

            try
            {
                // Year, period and run number from the header form the run key that the base and
                // insurance rows also use.
                oAMAMOLOLohndatenMitarbeiter.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                oAMAMOLOLohndatenMitarbeiter.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                oAMAMOLOLohndatenMitarbeiter.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                oAMAMOLOLohndatenMitarbeiter.AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID;
                // Every new record starts as a single payment with status awaiting review,
                // whatever the employee or run type.
                oAMAMOLOLohndatenMitarbeiter.AMALMLohnabrechnungTyp = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Einfachzahlung;
                oAMAMOLOLohndatenMitarbeiter.AMALMLohnabrechnungStatus = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend;
                oAMAMOLOLohndatenMitarbeiter.AMALMArtDerLohnzahlung = pMitarbeiter.AMAMIArtDerLohnzahlung;
                oAMAMOLOLohndatenMitarbeiter.AMALMArtDerAuszahlung = pMitarbeiter.AMAMIArtDerAuszahlung;
                // A new run leaves the marking undefined; otherwise the employee is flagged as
                // temporarily added to an existing run.
                if (pLohnlaufNeu)
                {
                    oAMAMOLOLohndatenMitarbeiter.AMALMLohnabrechnungKennzeichnung = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungKennzeichnung.NichtDefiniert;
                }
                else
                {
                    oAMAMOLOLohndatenMitarbeiter.AMALMLohnabrechnungKennzeichnung = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungKennzeichnung.TempHinzugefuegt;
                }
                oAMAMOLOLohndatenMitarbeiter.AMALMAbrechnungsdatum = pLohndatenKopf.AMALKAbrechnungsdatum;
                oAMAMOLOLohndatenMitarbeiter.AMALMAuszahlungsdatum = pLohndatenKopf.AMALKAuszahlungsdatum;
                oAMAMOLOLohndatenMitarbeiter.AMALMHinweisLohnabrechnung = pLohndatenKopf.AMALKHinweisLohnabrechnung;
                oAMAMOLOLohndatenMitarbeiter.AMALMPersonalnummer = pMitarbeiter.AMAMIPersonalnummer;
                oAMAMOLOLohndatenMitarbeiter.AMALMQSTPlichtig = pMitarbeiter.AMAMIQSTPlichtig;
                // Stays null unless one of the two after-exit options is set. If both are true,
                // the check order makes AbzugBerechnen win.
                oAMAMOLOLohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp = null;
                if (pQSTNachAustrittBerechnungsTyp != null)
                {
                    if (pQSTNachAustrittBerechnungsTyp.BerechnungMitEinbezugVorjahr.GetValueOrDefault() == true)
                    {
                        oAMAMOLOLohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp = (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.AbzugBerechnen;
                    }
                    else if (pQSTNachAustrittBerechnungsTyp.BerechnungOhneEinbezugVorjahr.GetValueOrDefault() == true)
                    {
                        oAMAMOLOLohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp = (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.KeinAbzug;
                    }
                }
                // QST data is looked up only for QST-liable employees; for everyone else
                // MitarbeiterQST stays null, which selects the master-data address branch further
                // down.
                if (pMitarbeiter.AMAMIQSTPlichtig)
                {
                    AMAMOLOAbrechnungsPeriode oAMAMOLOAbrechnungsPeriode = GetAbrechnungsPeriode(pContextMandantLohn, pLohndatenKopf.AMAKJJahr,
                        pLohndatenKopf.AMAAPPeriodeID);
                    // Without a matching accounting period the QST record is not looked up, and
                    // the QST id and MitarbeiterQST stay unset.
                    if (oAMAMOLOAbrechnungsPeriode != null)
                    {
                        bool blIncludeQSTLeistungsanspruchNachAustritt = false;
                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            if (oAMAMOLOLohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.KeinAbzug)
                            {
                                blIncludeQSTLeistungsanspruchNachAustritt = true;
                            }
                        }

                        // Example: in an after-exit run whose setting is
                        // BerechnungOhneEinbezugVorjahr, the type is KeinAbzug. SelectOne is then
                        // called with true, which lets it consider the after-exit entitlement when
                        // picking the QST record.
                        AMAMOLOMitarbeiterQST oAMAMOLOMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, oAMAMOLOAbrechnungsPeriode, pMitarbeiter.AMAMIMitarbeiterID, blIncludeQSTLeistungsanspruchNachAustritt);
                        if (oAMAMOLOMitarbeiterQST != null)
                        {
                            oAMAMOLOLohndatenMitarbeiter.AMAMQQSTID = oAMAMOLOMitarbeiterQST.AMAMQQSTID;
                            oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST = oAMAMOLOMitarbeiterQST;
                        }
                    }
                }

                // Find takes the first entry with this employee id; with no match, or a null or
                // empty list, both day counts keep their defaults.
                if (pListQSTMitarbeiterAnzahlTage != null && pListQSTMitarbeiterAnzahlTage.Count > 0)
                {
                    AALStrukQSTMitarbeiterAnzahlTage oStructQSTMitarbeiterAnzahlTage = pListQSTMitarbeiterAnzahlTage.Find(f => f.MitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                    if (oStructQSTMitarbeiterAnzahlTage != null)
                    {
                        oAMAMOLOLohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage = oStructQSTMitarbeiterAnzahlTage.AnzahlEffektiveTage;
                        oAMAMOLOLohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage = oStructQSTMitarbeiterAnzahlTage.AnzahlTageMax;
                    }
                }

                oAMAMOLOLohndatenMitarbeiter.AMALMAnrede = pMitarbeiter.AMAMIAnrede;
                oAMAMOLOLohndatenMitarbeiter.AMALMName = pMitarbeiter.AMAMIName;
                oAMAMOLOLohndatenMitarbeiter.AMALMVorname = pMitarbeiter.AMAMIVorname;
                // The master-data address and employment details are used when there is no QST
                // record, when the QST record is an exit with a defined exit reason, or when it is
                // a post-exit mutation. Otherwise the QST record's residence data is used.
                // Example: category Austritt with reason NichtDefiniert fails the first condition
                // and is not MutationNachAustritt, so the else branch copies the QST values.
                if (oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST == null ||
                    ((oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt &&
                    oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.NichtDefiniert)
                    ||
                    oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt)
                    )
                {
                    oAMAMOLOLohndatenMitarbeiter.AMALMZusatz = pMitarbeiter.AMAMIZusatz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMStrasse = pMitarbeiter.AMAMIStrasse;
                    oAMAMOLOLohndatenMitarbeiter.AMALMPostfach = pMitarbeiter.AMAMIPostfach;
                    oAMAMOLOLohndatenMitarbeiter.AMALMLokalitaet = pMitarbeiter.AMAMILokalitaet;
                    oAMAMOLOLohndatenMitarbeiter.AMALMPlz = pMitarbeiter.AMAMIPlz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMOrdnungsNrPlz = pMitarbeiter.AMAMIOrdnungsNrPlz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMOrt = pMitarbeiter.AMAMIOrt;
                    oAMAMOLOLohndatenMitarbeiter.AMALMLandCD = pMitarbeiter.AMAMILandCD;
                    oAMAMOLOLohndatenMitarbeiter.AMALMWohnkantonCD = pMitarbeiter.AMAMIWohnkantonCD;
                    oAMAMOLOLohndatenMitarbeiter.AMALMGemeindeNr = pMitarbeiter.AMAMIGemeindeNr;
                    oAMAMOLOLohndatenMitarbeiter.AMALMZivilstand = pMitarbeiter.AMAMIZivilstand;
                    oAMAMOLOLohndatenMitarbeiter.AMALMZivilstandGueltigAb = pMitarbeiter.AMAMIZivilstandGueltigAb;
                    oAMAMOLOLohndatenMitarbeiter.AMALMBeschaeftigungsGrad = pMitarbeiter.AMAMIBeschaeftigungsGrad;
                    oAMAMOLOLohndatenMitarbeiter.AMALMArbeitsstaetteID = pMitarbeiter.AMAMIArbeitsstaetteID;
                    oAMAMOLOLohndatenMitarbeiter.AMALMArbeitsstaetteDetailID = pMitarbeiter.AMAMIArbeitsstaetteDetailID;
                }
                else
                {
                    oAMAMOLOLohndatenMitarbeiter.AMALMZusatz = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzZusatz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMStrasse = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStrasse;
                    oAMAMOLOLohndatenMitarbeiter.AMALMPostfach = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPostfach;
                    oAMAMOLOLohndatenMitarbeiter.AMALMLokalitaet = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzLokalitaet;
                    oAMAMOLOLohndatenMitarbeiter.AMALMPlz = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPlz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMOrdnungsNrPlz = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzOrdnungsNrPlz;
                    oAMAMOLOLohndatenMitarbeiter.AMALMOrt = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzOrt;
                    oAMAMOLOLohndatenMitarbeiter.AMALMLandCD = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzLandCD;
                    oAMAMOLOLohndatenMitarbeiter.AMALMWohnkantonCD = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzKantonCD;
                    oAMAMOLOLohndatenMitarbeiter.AMALMGemeindeNr = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzGemeindeNr;
                    // A missing civil status on the QST record becomes 0 through
                    // GetValueOrDefault.
                    oAMAMOLOLohndatenMitarbeiter.AMALMZivilstand = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTZivilstand.GetValueOrDefault();
                    oAMAMOLOLohndatenMitarbeiter.AMALMZivilstandGueltigAb = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTZivilstandGueltigAb;
                    oAMAMOLOLohndatenMitarbeiter.AMALMBeschaeftigungsGrad = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad;
                    oAMAMOLOLohndatenMitarbeiter.AMALMArbeitsstaetteID = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteID;
                    oAMAMOLOLohndatenMitarbeiter.AMALMArbeitsstaetteDetailID = oAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteDetailID;
                }

                // These fields always come from the master data, whichever address source was
                // chosen above.
                oAMAMOLOLohndatenMitarbeiter.AMALMGeschlecht = pMitarbeiter.AMAMIGeschlecht;
                oAMAMOLOLohndatenMitarbeiter.AMALMGeburtsdatum = pMitarbeiter.AMAMIGeburtsdatum;
                oAMAMOLOLohndatenMitarbeiter.AMALMAbteilungID = pMitarbeiter.AMAMIAbteilungID;
                oAMAMOLOLohndatenMitarbeiter.AMALMGruppeID = pMitarbeiter.AMAMIGruppeID;
                oAMAMOLOLohndatenMitarbeiter.AMALMSprachCode = pMitarbeiter.AMAMISprachCode;
                oAMAMOLOLohndatenMitarbeiter.AMALMHeimatort = pMitarbeiter.AMAMIHeimatort;
                oAMAMOLOLohndatenMitarbeiter.AMALMStaatsangehoerigkeitCD = pMitarbeiter.AMAMIStaatsangehoerigkeitCD;
                oAMAMOLOLohndatenMitarbeiter.AMALMAufenthaltsKategorie = pMitarbeiter.AMAMIAufenthaltsKategorie;
                oAMAMOLOLohndatenMitarbeiter.AMALMSozialversicherungsNr = pMitarbeiter.AMAMISozialversicherungsNr;
                oAMAMOLOLohndatenMitarbeiter.AMALMVersicherungsNrUnbekannt = pMitarbeiter.AMAMIVersicherungsNrUnbekannt;
                oAMAMOLOLohndatenMitarbeiter.AMALMFreierText01 = pMitarbeiter.AMAMIFreierText01;
                oAMAMOLOLohndatenMitarbeiter.AMALMFreierText02 = pMitarbeiter.AMAMIFreierText02;
                // In after-exit runs the entry/exit record is taken only by an exact date match;
                // if a date, the list or the match is missing, the entry/exit fields keep their
                // defaults.
                if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                {
                    if (pMitarbeiter.BeschaeftigungVon != null)
                    {
                        if (pMitarbeiter.BeschaeftigungBis != null)
                        {
                            if (pMitarbeiter.AMAMOListEinAustritt != null)
                            {
                                // FirstOrDefault picks the first record whose entry and exit dates
                                // both equal the period copied from the run struct.
                                AMAMOLOMitarbeiterEinAustritt oAMAMOLOMitarbeiterEinAustritt = pMitarbeiter.AMAMOListEinAustritt.Where(w => w.AMAAEDatumEintritt == pMitarbeiter.BeschaeftigungVon &&
                                    w.AMAAEDatumAustritt == pMitarbeiter.BeschaeftigungBis).FirstOrDefault();
                                if (oAMAMOLOMitarbeiterEinAustritt != null)
                                {
                                    oAMAMOLOLohndatenMitarbeiter.AMALMEinAustrittID = oAMAMOLOMitarbeiterEinAustritt.AMAAEEinAustrittID;
                                    oAMAMOLOLohndatenMitarbeiter.AMALMEintritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumEintritt;
                                    oAMAMOLOLohndatenMitarbeiter.AMALMAustritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In other runs a complete period also needs an exact match, with no fallback
                    // when none is found; only an incomplete period falls back to the current
                    // entry.
                    if (pMitarbeiter.BeschaeftigungVon != null && pMitarbeiter.BeschaeftigungBis != null)
                    {
                        if (pMitarbeiter.AMAMOListEinAustritt != null)
                        {
                            AMAMOLOMitarbeiterEinAustritt oAMAMOLOMitarbeiterEinAustritt = pMitarbeiter.AMAMOListEinAustritt.Where(w => w.AMAAEDatumEintritt == pMitarbeiter.BeschaeftigungVon &&
                                w.AMAAEDatumAustritt == pMitarbeiter.BeschaeftigungBis).FirstOrDefault();
                            if (oAMAMOLOMitarbeiterEinAustritt != null)
                            {
                                oAMAMOLOLohndatenMitarbeiter.AMALMEinAustrittID = oAMAMOLOMitarbeiterEinAustritt.AMAAEEinAustrittID;
                                oAMAMOLOLohndatenMitarbeiter.AMALMEintritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumEintritt;
                                oAMAMOLOLohndatenMitarbeiter.AMALMAustritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt;
                            }
                        }
                    }
                    else
                    {
                        // The helper supplies the employee's current entry record when the run
                        // struct gave no complete period.
                        AMAMOLOMitarbeiterEinAustritt oAMAMOLOMitarbeiterEinAustritt = AOUTools.GetMitarbeiterAktuellerEintritt(pContextMandantLohn, pMitarbeiter);
                        oAMAMOLOLohndatenMitarbeiter.AMALMEinAustrittID = oAMAMOLOMitarbeiterEinAustritt.AMAAEEinAustrittID;
                        oAMAMOLOLohndatenMitarbeiter.AMALMEintritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumEintritt;
                        oAMAMOLOLohndatenMitarbeiter.AMALMAustritt = oAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt;
                    }
                }

                // The record counts as outside its period when the exit lies before the run's
                // year, or in that year but in an earlier month than the period id.
                oAMAMOLOLohndatenMitarbeiter.AMALMPeriodenFremd = false;
                if (oAMAMOLOLohndatenMitarbeiter.AMALMAustritt != null)
                {
                    if (oAMAMOLOLohndatenMitarbeiter.AMALMAustritt.Value.Year < oAMAMOLOLohndatenMitarbeiter.AMAKJJahr)
                    {
                        oAMAMOLOLohndatenMitarbeiter.AMALMPeriodenFremd = true;
                    }
                    else if (oAMAMOLOLohndatenMitarbeiter.AMALMAustritt.Value.Year == oAMAMOLOLohndatenMitarbeiter.AMAKJJahr)
                    {
                        // The exit month is compared directly with AMAAPPeriodeID. Example: an
                        // exit on 15 March of the run year with period 5 gives 3 < 5, so the flag
                        // is true; with period 3 it stays false.
                        if (oAMAMOLOLohndatenMitarbeiter.AMALMAustritt.Value.Month < oAMAMOLOLohndatenMitarbeiter.AMAAPPeriodeID)
                        {
                            oAMAMOLOLohndatenMitarbeiter.AMALMPeriodenFremd = true;
                        }
                    }
                }

                // Loads the payroll-year data for the run's year only when the employee has none,
                // and stores it on the employee object, so later use of that same object sees the
                // loaded list.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null || (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0))
                {
                    pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pLohndatenKopf.AMAKJJahr));
                }

                // The AHV, ALV and FAK flags are copied only when exactly one payroll-year entry
                // exists; none or several leave them at their defaults.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1)
                {
                    oAMAMOLOLohndatenMitarbeiter.AMALMAHVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVSonderfall;
                    oAMAMOLOLohndatenMitarbeiter.AMALMAHVFreibetragVerzicht = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVFreibetragVerzicht;
                    oAMAMOLOLohndatenMitarbeiter.AMALMALVSonderfall = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJALVSonderfall;
                    oAMAMOLOLohndatenMitarbeiter.AMALMFAKBefreitePerson = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJFAKBefreitePerson;
                }

                oAMAMOLOLohndatenMitarbeiter.AMALMUVGVersicherungsumfang = pMitarbeiter.AMAMIUVGVersicherungsumfang;
                oAMAMOLOLohndatenMitarbeiter.AMALMNichtBVGUnterstellt = pMitarbeiter.AMAMINichtBVGUnterstellt;

                // If Insert throws, the catch below logs it and result stays null, which makes the
                // caller skip everything that follows.
                result = AMADBLOLohndatenMitarbeiter.Insert(pContextMandantLohn, oAMAMOLOLohndatenMitarbeiter);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return result;
        }

        /// <summary>
        /// Turns the after-exit base details into rows keyed by the run and the employee, inserts
        /// them, and then derives opening rows from the same list.
        /// </summary>
        private static void LohndatenMitarbeiterBasenNachAustrittInsert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AALStrukMitarbeiterLABasen pMitarbeiterLABasen)
        {
            List<AMAMOLOLohndatenBasenNachAustritt> oListBasenNachAustritt = new List<AMAMOLOLohndatenBasenNachAustritt>();

            try
            {
                // Any null argument, another run type, or a missing or empty detail list makes
                // this return without inserting anything.
                if (pContextMandantLohn != null && pLohndatenKopf != null && pMitarbeiterLABasen != null)
                {
                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                    {
                        if (pMitarbeiterLABasen != null && pMitarbeiterLABasen.Mitarbeiter != null && pMitarbeiterLABasen.ListMitarbeiterLABasenDetail != null && pMitarbeiterLABasen.ListMitarbeiterLABasenDetail.Count > 0)
                        {
                            foreach (AALStrukMitarbeiterLABasenDetail oMitarbeiterABasenDetail in pMitarbeiterLABasen.ListMitarbeiterLABasenDetail)
                            {
                                AMAMOLOLohndatenBasenNachAustritt oAMAMOLOLohndatenBasenNachAustritt = new AMAMOLOLohndatenBasenNachAustritt();
                                oAMAMOLOLohndatenBasenNachAustritt.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                oAMAMOLOLohndatenBasenNachAustritt.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                oAMAMOLOLohndatenBasenNachAustritt.AMAMIMitarbeiterID = pMitarbeiterLABasen.Mitarbeiter.AMAMIMitarbeiterID;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALALohnartNr = oMitarbeiterABasenDetail.LohnartNr;
                                // Insurance and insurance detail ids are set only when the detail
                                // carries them; otherwise they keep their defaults.
                                if (oMitarbeiterABasenDetail.Versicherung != null)
                                {
                                    oAMAMOLOLohndatenBasenNachAustritt.AMAVEVersicherungID = oMitarbeiterABasenDetail.Versicherung.AMAVEVersicherungID;
                                }

                                if (oMitarbeiterABasenDetail.VersicherungDetail != null)
                                {
                                    oAMAMOLOLohndatenBasenNachAustritt.AMAVEDVersicherungDetailID = oMitarbeiterABasenDetail.VersicherungDetail.AMAVEDVersicherungDetailID;
                                }

                                // The scope arrives as text and is parsed with Convert.ToInt32.
                                // Non-numeric text throws, and the catch drops every row of this
                                // call, because nothing is inserted until the loop has finished.
                                if (string.IsNullOrEmpty(oMitarbeiterABasenDetail.VersicherungsUmfang) == false)
                                {
                                    int iVersicherungsUmfang = Convert.ToInt32(oMitarbeiterABasenDetail.VersicherungsUmfang);
                                    oAMAMOLOLohndatenBasenNachAustritt.AMALBUVGVersicherungsumfang = iVersicherungsUmfang;
                                }

                                // The remaining values are copied one to one in groups: the VJ and
                                // LJ amounts, the manual Korrektur amounts, the Relevant amounts,
                                // and the insurance period with its day counts.
                                oAMAMOLOLohndatenBasenNachAustritt.AMALBQSTLeistungsanspruchNachAustrittTyp = oMitarbeiterABasenDetail.QSTLeistungsanspruchNachAustrittTyp;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragBasisVJ = oMitarbeiterABasenDetail.WertVJBasis;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragLohnVJ = oMitarbeiterABasenDetail.WertVJLohn;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragBasisLJ = oMitarbeiterABasenDetail.WertJahrBasis;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragLohnLJ = oMitarbeiterABasenDetail.WertJahrLohn;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSatzbestimmendLohnLJ = oMitarbeiterABasenDetail.WertQSTJahrSatzbestimmendesEinkommen;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnPeriodsichLJ = oMitarbeiterABasenDetail.WertQSTJahrSBLohnPeriodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnAperiodsichLJ = oMitarbeiterABasenDetail.WertQSTJahrSBLohnAperiodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTAbzugLJ = oMitarbeiterABasenDetail.WertQSTJahrAbzug;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragBasisKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturBasis;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragLohnKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturLohn;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSatzbestimmendLohnKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturQSTSatzbestimmendesEinkommen;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnPeriodischKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturQSTSBLohnPeriodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnAperiodischKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturQSTSBLohnAperiodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTAbzugKorrektur = oMitarbeiterABasenDetail.WertManuelleKorrekturQSTAbzug;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragBasisRelevant = oMitarbeiterABasenDetail.WertRelevantBasis;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNBetragLohnRelevant = oMitarbeiterABasenDetail.WertRelevantLohn;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSatzbestimmendLohnRelevant = oMitarbeiterABasenDetail.WertRelevantQSTSatzbestimmendesEinkommen;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnPeriodischRelevant = oMitarbeiterABasenDetail.WertRelevantQSTSBLohnPeriodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTSBLohnAperiodischRelevant = oMitarbeiterABasenDetail.WertRelevantQSTSBLohnAperiodisch;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNQSTAbzugRelevant = oMitarbeiterABasenDetail.WertRelevantQSTAbzug;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNVersicherungsPeriodeVon = oMitarbeiterABasenDetail.VersicherungsPeriodeVon;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNVersicherungsPeriodeBis = oMitarbeiterABasenDetail.VersicherungsPeriodeBis;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNVersicherungsPeriodeTage = oMitarbeiterABasenDetail.VersicherungsPeriodeTage;
                                oAMAMOLOLohndatenBasenNachAustritt.AMALNVersicherungsTageAusnahme = oMitarbeiterABasenDetail.VersicherungsTageAusnahme;

                                oListBasenNachAustritt.Add(oAMAMOLOLohndatenBasenNachAustritt);
                            }

                            if (oListBasenNachAustritt != null && oListBasenNachAustritt.Count > 0)
                            {
                                // The plain rows are inserted first, and the opening rows are then
                                // built from the same list together with the header and the
                                // employee.
                                LohndatenBasenNachAustrittInsert(pContextMandantLohn, oListBasenNachAustritt);
                                LohndatenBasenNachAustrittEroeffnungInsert(pContextMandantLohn, pLohndatenKopf, pMitarbeiterLABasen.Mitarbeiter, oListBasenNachAustritt);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged; the caller still goes on to insert insurances and
                // run the calculation.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        /// <summary>
        /// Copies each employee insurance into a run-specific row keyed by the header; a null
        /// header or list inserts nothing.
        /// </summary>
        private static void LohndatenMitarbeiterVersicherungInsert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOMitarbeiterVersicherung> pListMitarbeiterVersicherung)
        {
            List<AMAMOLOLohndatenMitarbeiterVersicherung> oListLohndatenMitarbeiterVersicherung = new List<AMAMOLOLohndatenMitarbeiterVersicherung>();


            try
            {
                if (pLohndatenKopf != null && pListMitarbeiterVersicherung != null)
                {
                    #region Lohndaten Mitarbeiter Versicherung erstellen

                    foreach (AMAMOLOMitarbeiterVersicherung oMitarbeiterVersicherung in pListMitarbeiterVersicherung)
                    {
                        AMAMOLOLohndatenMitarbeiterVersicherung oAMAMOLOLohndatenMitarbeiterVersicherung = new AMAMOLOLohndatenMitarbeiterVersicherung();
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAMIMitarbeiterID = oMitarbeiterVersicherung.AMAMIMitarbeiterID;
                        // AMAVEJahr takes the insurance's own year, which is the exit year when
                        // the caller reloaded the list for an after-exit run.
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAVEJahr = oMitarbeiterVersicherung.AMAKJJahr;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAVEVersicherungID = oMitarbeiterVersicherung.AMAVEVersicherungID;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID = oMitarbeiterVersicherung.AMAVEDVersicherungDetailID;
                        oAMAMOLOLohndatenMitarbeiterVersicherung.AMALVVersicherungsArt = oMitarbeiterVersicherung.AMAMVVersicherungsArt;


                        // All rows are collected first and written in a single InsertList call; an
                        // empty source list still leads to that call with an empty list.
                        oListLohndatenMitarbeiterVersicherung.Add(oAMAMOLOLohndatenMitarbeiterVersicherung);
                    }

                    #endregion Lohndaten Mitarbeiter Versicherung erstellen

                    #region Liste in die Datenbank speichern

                    // Die Liste in die Datenbank speichern
                    AMADBLOLohndatenMitarbeiterVersicherung.InsertList(pContextMandantLohn, oListLohndatenMitarbeiterVersicherung, true);

                    #endregion Liste in die Datenbank speichern
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller still saves and calculates without the
                // insurance rows.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }
        #endregion Lohndaten Mitarbeiter erstellen
    }
}
