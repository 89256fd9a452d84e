/*
 * Runs the payroll calculation of GalneLor.Lohn end to end against throwaway SQLite files and
 * checks the stored and returned results. The constructor points the static AALGlobal settings at
 * a fresh client and system database in a folder for this test instance, creates their schemas and
 * seeds a January 2024 client through StammdatenAnlegen. Dispose writes back every global the
 * fields captured and deletes the folder. Most tests alter that seed, start a run through
 * LohnlaufStarten and read each employee's lines back with Zeilen, keyed by wage type number.
 * Others switch to a client whose year the program opens (NeuerMandant) and pay March with
 * LohnlaufMaerz, recalculate one payslip through NeuBerechnen, or reach private steps by
 * reflection.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    // The payroll calculation of GalneLor.Lohn (AOLOLohndatenErstellen) on a SQLite client DB made
    // through the program's own DB classes: wage types, AHV/ALV, UVG and BVG insurances, two
    // employees (one with QST at a manual rate, one with a fixed BVG contribution), January 2024.
    [Collection("AALGlobal")]
    public class LohnBerechnungTests : IDisposable
    {
        /// <summary>
        /// The year of every run, wage type and insurance row the tests create, and the filter of
        /// the read-back queries; the constructor also stores it in AALGlobal.GLLOKalenderJahr.
        /// </summary>
        private const int JAHR = 2024;
        /// <summary>
        /// Wage type numbers of the own seed. Abzug derives each deduction's three basis wage types
        /// as 9000 + (number − 5000) and the two after it, so AHV 5000 uses 9000–9002, ALV 5010
        /// uses 9010–9012 and QST 5040 uses 9040–9042; StammdatenAnlegen seeds 9000–9052 to cover
        /// them.
        /// </summary>
        private const int LA_MONATSLOHN = 1000, LA_AHV = 5000, LA_ALV = 5010, LA_UVG = 5020, LA_BVG = 5030, LA_QST = 5040;
        /// <summary>
        /// Totals wage types; StammdatenAnlegen gives them totals subtypes 1, 2 and 3, and the
        /// tests read gross from 8000 and net from 8001.
        /// </summary>
        private const int LA_BRUTTO = 8000, LA_NETTO = 8001, LA_AUSZAHLUNG = 8002;

        /// <summary>
        /// xUnit builds a new class instance for each test, so the GUID keeps the SQLite files of
        /// different tests apart and lets Dispose delete the whole folder at once.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnBerechnung_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body, so these six fields capture the
        /// static AALGlobal values before the constructor or NeuerMandant overwrites them; Dispose
        /// writes each of them back.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlterSysCS = AALGlobal.GLDatenbankSystemConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        private readonly AMAMOLOMandantLohn mAlterMandantLohn = AALGlobal.GLMandantLohn;
        /// <summary>
        /// Only NeuerMandant changes the application connection string, but it is captured in every
        /// test so Dispose can restore it without knowing which test ran.
        /// </summary>
        private readonly string mAlterAppCS = AALGlobal.GLDatenbankApplikationConnectionString;

        public LohnBerechnungTests()
        {
            // The globals are set before any database is touched; LohnlaufStarten, Zeilen's
            // callers and the other helpers open their contexts from
            // AALGlobal.GLDatenbankMandantConnectionString, so they all reach this file.
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // Selects the SLTE database system, stored as the string of the enum member's integer
            // value.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            // Matches JAHR; the precheck test, for one, passes AALGlobal.GLLOKalenderJahr to
            // CheckExistLohndaten.
            AALGlobal.GLLOKalenderJahr = JAHR;
            // Client payroll settings held in memory only, with QST switched on and rounding
            // Rappen01; no row for them is written to the client database here.
            AALGlobal.GLMandantLohn = new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1, AMAMLQSTAktiv = true, AMAMLRundung = (int)AMAMOLOMandantLohn.AMAMOEnumRundung.Rappen01 };
            // The system database is created first and its repository disposed right away; only
            // the client repository below stays open until the constructor ends, through its using
            // declaration.
            AALGlobal.GLDatenbankSystemConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "System.sqlite") }.ToString();
            using (AOSystemRepositoryCore lSystem = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                lSystem.DatabaseCreate();
            using AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
            // DatabaseCreate builds the schema in the empty file; StammdatenAnlegen then opens a
            // context of its own to fill it.
            lRepository.DatabaseCreate();
            StammdatenAnlegen();
        }

        public void Dispose()
        {
            // The class is in the AALGlobal collection, whose tests xUnit runs one after another;
            // restoring every static here means the next test of that collection starts from the
            // values before this one.
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLDatenbankSystemConnectionString = mAlterSysCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            AALGlobal.GLMandantLohn = mAlterMandantLohn;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlterAppCS;
            // Pooled SQLite connections keep the database files open; clearing every pool first
            // lets Directory.Delete remove them.
            SqliteConnection.ClearAllPools();
            // A file that is still locked raises IOException, which is swallowed so cleanup never
            // fails a test; the folder then stays in the temp directory.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // A new January run for both employees writes the header (status 20), one payslip per
        // employee and the deductions that follow from the rates set up.
        [Fact]
        public void Lohnlauf_ZweiMitarbeiter_ErgibtKopfZeilenUndAbzuege()
        {
            // One new January run over employees 1 and 2 with the seeded rates.
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();

            Assert.NotNull(lKopf);
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Assert.Single fails unless exactly one header exists for the year, so the run wrote
            // one and only one.
            AMAMOLOLohndatenKopf lGespeichert = Assert.Single(new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenKopf>(k => k.AMAKJJahr == JAHR));
            Assert.Equal(20, lGespeichert.AMALKVerarbeitungsStatus);
            // One payslip row per employee handed to the run.
            Assert.Equal(2, new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR).Count());

            // QST employee: 6000 gross; AHV 5.3 %, ALV 1.1 %, NBU 1.5 % (employee), QST 10 % of 6000.
            Dictionary<int, AMAMOLOLohndatenLA> lQst = Zeilen(lContext, 1);
            // Worked: AHV 6000 × 5.3 % = 318 on each side, ALV 6000 × 1.1 % = 66, NBU 6000 × 1.5 %
            // = 90; deductions are stored negative, the employer share positive in AMALLBetragAG.
            Assert.Equal(6000m, lQst[LA_MONATSLOHN].AMALLBetrag);
            Assert.Equal(-318m, lQst[LA_AHV].AMALLBetrag);
            Assert.Equal(318m, lQst[LA_AHV].AMALLBetragAG);
            Assert.Equal(-66m, lQst[LA_ALV].AMALLBetrag);
            Assert.Equal(-90m, lQst[LA_UVG].AMALLBetrag);
            Assert.Equal(-600m, lQst[LA_QST].AMALLBetrag);
            // No BVG line: Mitarbeiter marks the QST employee with AMAMINichtBVGUnterstellt and no
            // BVG insurance is linked to it.
            Assert.False(lQst.ContainsKey(LA_BVG));
            Assert.Equal(6000m, lQst[LA_BRUTTO].AMALLBetrag);
            // Net is gross less the four deductions, 318 + 66 + 90 + 600 = 1074, so 6000 − 1074 =
            // 4926.
            Assert.Equal(6000m - 318m - 66m - 90m - 600m, lQst[LA_NETTO].AMALLBetrag);

            // BVG employee: 5000 gross, fixed BVG contribution 250 (employer the same), no QST.
            Dictionary<int, AMAMOLOLohndatenLA> lBvg = Zeilen(lContext, 2);
            // 5000 × 5.3 % = 265, × 1.1 % = 55, × 1.5 % = 75; the BVG amount comes from
            // AMAMVBVGFixerBetragAN = 250, not from a rate.
            Assert.Equal(-265m, lBvg[LA_AHV].AMALLBetrag);
            Assert.Equal(-55m, lBvg[LA_ALV].AMALLBetrag);
            Assert.Equal(-75m, lBvg[LA_UVG].AMALLBetrag);
            Assert.Equal(-250m, lBvg[LA_BVG].AMALLBetrag);
            // The employer BVG share equals the employee's 250, in line with
            // AMAVEDBVGAnteilANVomTotal = 50 in the BVG detail.
            Assert.Equal(250m, lBvg[LA_BVG].AMALLBetragAG);
            // Employee 2 is created with pQST false, so AMAMIQSTPlichtig is false and no QST line
            // is written.
            Assert.False(lBvg.ContainsKey(LA_QST));
            // 5000 − 265 − 55 − 75 − 250 = 4355.
            Assert.Equal(5000m - 265m - 55m - 75m - 250m, lBvg[LA_NETTO].AMALLBetrag);
        }

        // A run whose payslips were set to controlled is reset run-wide to not settled: the payslips
        // go back to not settled and the run header back to processing.
        [Fact]
        public void Lohnlauf_StatusKontrolliertZurueckgesetzt_LohnabrechnungenNichtAbgerechnet()
        {
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();
            // First the whole run goes to Verarbeitet; each call returns a result whose Error flag
            // must stay false, or the second step would start from an unknown state.
            Assert.False(AOLOTools.SetStatusLohnlauf(lKopf, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet).Error);
            // Back to NichtAbgerechnet; the assertions then read the state through a new context
            // rather than from objects changed in memory.
            Assert.False(AOLOTools.SetStatusLohnlauf(lKopf, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet).Error);

            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // ToList takes one snapshot, so the count and Assert.All check the same rows.
            List<AMAMOLOLohndatenMitarbeiter> lAbrechnungen = new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR).ToList();
            Assert.Equal(2, lAbrechnungen.Count);
            Assert.All(lAbrechnungen, m => Assert.Equal((int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet, m.AMALMLohnabrechnungStatus));
            // The header is read back as well, since the reset must reach it and not just the
            // payslips.
            Assert.Equal((int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.InBearbeitung,
                Assert.Single(new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenKopf>(k => k.AMAKJJahr == JAHR)).AMALKVerarbeitungsStatus);
        }

        // AHV/ALV liability by age: a pensioner (reference age 65 reached in 2020) pays AHV only on
        // the wage above the monthly allowance (16800 / 12 = 1400) and no ALV; a 16-year-old pays
        // neither (liable from 1 January after the 17th birthday).
        [Fact]
        public void Lohnlauf_RentnerUndJugendlicher_AHVNachAlter()
        {
            // Birthdates are rewritten and saved before the run, so the run works with the new
            // ages.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                foreach (AMAMOLOMitarbeiter lMitarbeiter in new AOMandantRepositoryCore(lContext).Select<AMAMOLOMitarbeiter>(m => true).ToList())
                {
                    // Employee 1 (QST, 6000) becomes born 1 March 2008, below the insurance's
                    // lower age 17 through all of 2024; employee 2 (5000) becomes born 10 May 1955
                    // and reached 65, the AMAVEAHVMannAlterBis value, on 10 May 2020.
                    lMitarbeiter.AMAMIGeburtsdatum = lMitarbeiter.AMAMIMitarbeiterID == 1 ? new DateTime(2008, 3, 1) : new DateTime(1955, 5, 10);
                    lContext.Update(lMitarbeiter);
                }
                // One SaveChanges stores both updates.
                lContext.SaveChanges();
            }

            LohnlaufStarten();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Dictionary<int, AMAMOLOLohndatenLA> lJugendlich = Zeilen(lPruef, 1);
            // The young employee gets no AHV and no ALV line at all, not even a zero line.
            Assert.False(lJugendlich.ContainsKey(LA_AHV));
            Assert.False(lJugendlich.ContainsKey(LA_ALV));
            Dictionary<int, AMAMOLOLohndatenLA> lRentner = Zeilen(lPruef, 2);
            // Pensioner basis: 5000 − 16800 / 12 = 5000 − 1400 = 3600, and 3600 × 5.3 % = 190.80.
            Assert.Equal(3600m, lRentner[LA_AHV].AMALLMengeBasis);
            Assert.Equal(-190.80m, lRentner[LA_AHV].AMALLBetrag);
            // No ALV line for the pensioner either, although AHV is still charged on the part
            // above the allowance.
            Assert.False(lRentner.ContainsKey(LA_ALV));
        }

        // FAK whose rate row has the employee share switched off but an employer rate: the employee pays
        // nothing, the employer 1.2 % of 5000 (the employee was charged 0.5 % although the share is off).
        [Fact]
        public void Lohnlauf_FAKOhneArbeitnehmeranteil_NurArbeitgeberBeitrag()
        {
            // FAK deduction built through Lohnart directly, not Abzug: type 20, calculation type 1
            // and no basis wage types.
            const int LA_FAK = 5050;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                lRepo.Insert(Lohnart(LA_FAK, "FAK", 20, 1));
                // FAK insurance with ID 4 and insurance type 2; it has no detail, so the employee
                // link below uses detail 0.
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 4, AMAVEVersicherungsArt = 2, AMAVEName = "Familienausgleichskasse" });
                // Rate row for canton ZH with employee 0.5 % but AMAVEFBeitragANAktiv false,
                // employer 1.2 %. Worked: the employer pays 5000 × 1.2 % = 60, the employee would
                // pay 25 if the share were on.
                lRepo.Insert(new AMAMOLOVersicherungFAKAnsatz { AMAKJJahr = JAHR, AMAVEVersicherungID = 4, AMAFAKantonCD = "ZH", AMAVEFBeitragAN = 0.5, AMAVEFBeitragANAktiv = false, AMAVEFBeitragAG = 1.2, AMAVEFBeitragANLANr = LA_FAK });
                // Workplace 1 lies in ZH, the canton of the rate row; employee 2 is assigned to it
                // below.
                lRepo.Insert(new AMAMOLOMandantArbeitsstaette { AMAASArbeitsstaetteID = 1, AMAASKantonCD = "ZH" });
                lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 2, AMAVEVersicherungID = 4, AMAVEDVersicherungDetailID = 0, AMAMVVersicherungsArt = 2 });
                // Read on the same context as the inserts, so the change to the workplace is saved
                // with them by the one SaveChanges.
                AMAMOLOMitarbeiter lMitarbeiter = new AOMandantRepositoryCore(lContext).Select<AMAMOLOMitarbeiter>(m => m.AMAMIMitarbeiterID == 2).Single();
                lMitarbeiter.AMAMIArbeitsstaetteID = 1;
                lContext.Update(lMitarbeiter);
                lContext.SaveChanges();
            }

            LohnlaufStarten();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOLohndatenLA lFak = Zeilen(lPruef, 2)[LA_FAK];
            // The employee line exists with 0 instead of being left out, and its employer share
            // holds the 60.
            Assert.Equal(0m, lFak.AMALLBetrag);
            Assert.Equal(60m, lFak.AMALLBetragAG);
        }

        // After the monthly wage line of one payslip is changed, recalculating that employee
        // recomputes the wage-based deductions (AHV, ALV, NBU from the payslip's insurances) from the
        // new wage and keeps the fixed BVG line.
        [Fact]
        public void Mitarbeiter_NachGeaenderterLohnzeile_NeuBerechnet()
        {
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();

            // As the payslip screen does: what the run calculated for the employee is deleted (its
            // insurances stay), the edited lines are passed in and the employee is calculated again.
            AALStrukLohndatenBerechnung lErgebnis;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR && m.AMAMIMitarbeiterID == 2).Single();
                // The payslip's lines are loaded before LohndatenLoeschen removes them from the
                // database, so they survive in memory to be edited and passed back in.
                List<AMAMOLOLohndatenLA> lZeilen = AMADBLOLohndatenLA.SelectAll(lContext, lLohndatenMitarbeiter, false, false, false).ToList();
                // Only the monthly wage changes, from 5000 to 4000; the deduction lines passed in
                // still carry the old amounts.
                lZeilen.Single(z => z.AMALALohnartNr == LA_MONATSLOHN).AMALLBetrag = 4000m;
                // Deleting and saving before the calculation keeps the old lines of the employee
                // out of the database while the new ones are written.
                AOLOLohndatenErstellen.LohndatenLoeschen(lContext, lLohndatenMitarbeiter);
                lContext.SaveChanges();
                // The new lines only show in the fresh context below after this SaveChanges.
                lErgebnis = NeuBerechnen(lContext, lKopf, lLohndatenMitarbeiter, lZeilen);
                lContext.SaveChanges();
            }

            // The returned structure already carries the new AHV line: 4000 × 5.3 % = 212.
            Assert.Equal(-212m, lErgebnis.ListLohndatenLA.Single(z => z.AMALALohnartNr == LA_AHV).AMALLBetrag);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Dictionary<int, AMAMOLOLohndatenLA> lNeu = Zeilen(lPruef, 2);
            Assert.Equal(4000m, lNeu[LA_MONATSLOHN].AMALLBetrag);
            Assert.Equal(-212m, lNeu[LA_AHV].AMALLBetrag);
            // 4000 × 1.1 % = 44 and 4000 × 1.5 % = 60; BVG stays 250 because it is a fixed amount,
            // not a share of the wage.
            Assert.Equal(-44m, lNeu[LA_ALV].AMALLBetrag);
            Assert.Equal(-60m, lNeu[LA_UVG].AMALLBetrag);
            Assert.Equal(-250m, lNeu[LA_BVG].AMALLBetrag);
            // Gross follows the edited line.
            Assert.Equal(4000m, lNeu[LA_BRUTTO].AMALLBetrag);
        }

        // A payslip of a run after exit, recalculated when no bases were saved at exit: ALV, UVGZ and KTG start
        // from zero bases. The run's 5000 goes to the ALV basis; UVGZ (0.5 %) and KTG (0.75 %) are charged on it.
        // (The missing saved record threw, and each of the three steps dropped all its lines.)
        [Fact]
        public void LohnNachAustritt_OhneGespeicherteBasen_ALVUVGZUndKTGBerechnet()
        {
            // UVGZ and KTG deductions; Abzug gives them bases 9060–9062 and 9070–9072, which the
            // loop below seeds together with the numbers between them.
            const int LA_UVGZ = 5060, LA_KTG = 5070;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                AMAMOLOLohnart lMonatslohn = lRepo.Select<AMAMOLOLohnart>(l => l.AMALALohnartNr == LA_MONATSLOHN).Single();
                // The monthly wage becomes liable for both, so its 5000 can feed their bases.
                lMonatslohn.AMALAUVGZPflichtig = true;
                lMonatslohn.AMALAKTGPflichtig = true;
                lContext.Update(lMonatslohn);
                lRepo.Insert(Abzug(LA_UVGZ, "UVGZ", 5));
                lRepo.Insert(Abzug(LA_KTG, "KTG", 6));
                for (int lNr = 9060; lNr <= 9072; lNr++)
                    lRepo.Insert(Lohnart(lNr, "Basis " + lNr, 40, 10));
                // Two insurances built the same way: ID 5 with type 4 for UVGZ at 0.5 %, ID 6 with
                // type 5 for KTG at 0.75 %, each rate written into all four rate fields.
                foreach ((int lID, int lArt, int lLANr, double lAnsatz) in new[] { (5, 4, LA_UVGZ, 0.5), (6, 5, LA_KTG, 0.75) })
                {
                    lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = lID, AMAVEVersicherungsArt = lArt, AMAVEName = "Versicherung " + lID });
                    // The UVGZ/KTG contribution kind AbgerechneterLohn is stored in the
                    // AMAVEDBVGBeitragsArt field.
                    lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "C" + lID, AMAVEDLANr = lLANr,
                        AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn,
                        AMAVEDBeitragANMann = lAnsatz, AMAVEDBeitragANFrau = lAnsatz, AMAVEDBeitragAGMann = lAnsatz, AMAVEDBeitragAGFrau = lAnsatz });
                    // Employee 2 is linked to both insurances, each with detail 1.
                    lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 2, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = lArt });
                }
                lContext.SaveChanges();
            }
            // A normal January run first, so a payslip exists to recalculate.
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();
            // The run type is switched only on the header object handed to NeuBerechnen below.
            lKopf.AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt;

            AALStrukLohndatenBerechnung lErgebnis;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AOMandantRepositoryCore(lContext).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR && m.AMAMIMitarbeiterID == 2).Single();
                // Exit at the end of January is set on the loaded payslip before it is
                // recalculated.
                lLohndatenMitarbeiter.AMALMAustritt = new DateTime(JAHR, 1, 31);
                List<AMAMOLOLohndatenLA> lZeilen = AMADBLOLohndatenLA.SelectAll(lContext, lLohndatenMitarbeiter, false, false, false).ToList();
                AOLOLohndatenErstellen.LohndatenLoeschen(lContext, lLohndatenMitarbeiter);
                lContext.SaveChanges();
                // No SaveChanges follows: the assertions use only the returned structure.
                lErgebnis = NeuBerechnen(lContext, lKopf, lLohndatenMitarbeiter, lZeilen);
            }

            // Abzug(LA_ALV) names 9010 (9000 + 5010 − 5000) as the ALV basis, which receives the
            // run's 5000.
            Assert.Equal(5000m, lErgebnis.ListLohndatenBasen.Single(b => b.AMALALohnartNr == 9010).AMALBBetrag);
            // 5000 × 0.5 % = 25 and 5000 × 0.75 % = 37.50.
            Assert.Equal(-25m, lErgebnis.ListLohndatenLA.Single(z => z.AMALALohnartNr == LA_UVGZ).AMALLBetrag);
            Assert.Equal(-37.50m, lErgebnis.ListLohndatenLA.Single(z => z.AMALALohnartNr == LA_KTG).AMALLBetrag);
        }

        /// <summary>
        /// Numbers of the seeded deduction and net wage types of NeuerMandant's client; they
        /// overlap the own LA_ constants with other meanings (5030 is NBU here but BVG there), so
        /// the two sets must not be mixed.
        /// </summary>
        private const int STD_AHV = 5000, STD_ALV = 5010, STD_NBU = 5030, STD_BVG = 5060, STD_QST = 5070, STD_NETTO = 9500;

        /// <summary>
        /// A new client: the year opened by the program (the standard wage types of its seed), the insurances
        /// and the QST canton naming the seeded deduction wage types, three employees (monthly with BVG,
        /// hourly, QST by the canton's tariff).
        /// </summary>
        private List<AMAMOLOMitarbeiter> NeuerMandant()
        {
            // Switches the global client database to a new file; Dispose restores the string the
            // fields captured.
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Neu.sqlite") }.ToString();
            // The application database holds the QST tariffs written below.
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Applikation.sqlite") }.ToString();
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                lRepository.DatabaseCreate();
            // The year is opened as the program's year screen does: SetKalenderjahr(null) for a
            // new year, then the year, then save; the standard wage types come from this step.
            WIKalenderjahrDetailViewModel lJahr = new WIKalenderjahrDetailViewModel();
            lJahr.SetKalenderjahr(null);
            lJahr.Jahr = JAHR;
            lJahr.SpeichernExecute();
            // Abbruch is compared with true, so a null result counts as success as well.
            Assert.False(lJahr.Verarbeitung.Abbruch == true);

            using (AOApplikationContextCore lApp = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // ZH tariff A0N: 0 % up to 4000, 7.5 % from 4000 to 6000, 9 % above.
                decimal[] lAb = { 0m, 4000m, 6000m }, lBis = { 4000m, 6000m, 1000000m };
                double[] lProzent = { 0, 7.5, 9 };
                // Three brackets with IDs 1 to 3 and no fixed tax amount; an income of 5000 falls
                // into the second, 7.5 %.
                for (int i = 0; i < 3; i++)
                    lApp.Add(new AAPMOQuellensteuerTarife { AAPKJJahr = JAHR, AAPQTKantonCD = "ZH", AAPQTID = i + 1, AAPQTCode = "A0N", AAPQTSteuerbaresEinkommenAb = lAb[i], AAPQTSteuerbaresEinkommenBis = lBis[i], AAPQTSteuerProzent = lProzent[i], AAPQTSteuerBetrag = 0 });
                lApp.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                // The same AHV/ALV insurance as in StammdatenAnlegen, but naming the seeded 5000
                // and 5010.
                lRepo.Insert(new AMAMOLOVersicherung
                {
                    AMAKJJahr = JAHR, AMAVEVersicherungID = 1, AMAVEVersicherungsArt = 1, AMAVEName = "Ausgleichskasse",
                    AMAVEAHVMannAlterAb = 17, AMAVEAHVMannAlterBis = 65, AMAVEAHVFrauAlterAb = 17, AMAVEAHVFrauAlterBis = 64, AMAVEAHVFreiBetragProJahr = 16800,
                    AMAVEAHVBeitragAN = 5.3, AMAVEAHVBeitragAG = 5.3, AMAVEAHVLANr = STD_AHV,
                    AMAVEALVBeitragAN = 1.1, AMAVEALVBeitragAG = 1.1, AMAVEALVHoechstLohnBisProJahr = 148200, AMAVEALVLANr = STD_ALV, AMAVEALVZBeitragAktiv = false,
                });
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 2, AMAVEVersicherungsArt = 3, AMAVEName = "Unfallversicherung" });
                // UVG detail naming the seeded NBU wage type 5030.
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 2, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "A1", AMAVEDUVGBUVAnsatzAG = 0.8, AMAVEDUVGNBUVAnsatzAN = 1.5, AMAVEDUVGNBUVAnsatzAG = 0, AMAVEDLANr = STD_NBU });
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 3, AMAVEVersicherungsArt = 6, AMAVEName = "Pensionskasse" });
                // BVG with a fixed contribution, half on the employee side, naming the seeded
                // 5060.
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "B1", AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag, AMAVEDBVGAnteilANVomTotal = 50, AMAVEDLANr = STD_BVG });
                // QST for canton ZH, with both the manual and the automatic wage type set to the
                // seeded 5070.
                lRepo.Insert(new AMAMOLOMandantQST { AMAKJJahr = JAHR, AMAMQQSTKantonCD = "ZH", AMAMQStatusAktiv = true, AMAMQBerechnungsModellTyp = 10, AMAMQManuelleErfassungLANr = STD_QST, AMAMQAutoErmittlungLANr = STD_QST });

                // Employee 1: monthly 6000 with a fixed employee BVG contribution of 250.
                Mitarbeiter(lRepo, 1, "Vorsorge", false, 6000m);
                lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 1, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = 6, AMAMVBVGFixerBetragAN = 250 });
                (AMAMOLOMitarbeiter lStunde, AMAMOLOMitarbeiterLA lStunden) = Mitarbeiter(lRepo, 2, "Stunde", false, 3000m, 1010);
                lStunde.AMAMIArtDerLohnzahlung = (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn;
                lStunde.AMAMINichtBVGUnterstellt = true;
                // 100 h × 30 = 3000, matching the amount passed in.
                lStunden.AMAMLMengeBasis = 100;
                lStunden.AMAMLAnsatz = 30;
                // Employee 3: monthly 5000 with QST; pQST also excludes it from BVG.
                Mitarbeiter(lRepo, 3, "Steuer", true, 5000m);
                // AMAMQSTSatzErmittlungsTyp 1 with code A0N and no percentage, unlike the
                // constructor's seed with type 2 and a rate of its own, so the rate has to come
                // from the ZH tariff.
                lRepo.Insert(new AMAMOLOMitarbeiterQST
                {
                    AMAMIMitarbeiterID = 3, AMAMQQSTID = 1, AMAMQJJahr = JAHR, AMAMQPeriodeID = 1, AMAMQSTDeklarationsKategorie = 100,
                    AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 261, AMAMQSTAbrechnungsverfahren = 1, AMAMQSTSatzErmittlungsTyp = 1, AMAMQSTCode = "A0N", AMAMQBeschaeftigungsGrad = 100,
                });
                lContext.SaveChanges();
            }

            // Read back through AMADBLOMitarbeiter.SelectOne in a new context, in ID order 1 to 3;
            // callers index the list by ID − 1.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                return Enumerable.Range(1, 3).Select(i => AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = i })).ToList();
        }

        // A payroll run on a new client: the year is opened by the program (the standard wage types of its seed), the
        // insurances and the QST canton name the seeded deduction wage types, three employees (monthly with BVG,
        // hourly, QST by the canton's tariff) are paid in March.
        [Fact]
        public void Lohnlauf_NeuesJahrMitStandardLohnarten_BerechnetAbzuege()
        {
            const int AHV = STD_AHV, ALV = STD_ALV, NBU = STD_NBU, BVG = STD_BVG, QST = STD_QST;
            List<AMAMOLOMitarbeiter> lMitarbeiter = NeuerMandant();
            // The wizard's basics page proposes the year's first open period and a normal run.
            UCLohnlaufAssistentGrundlagenViewModel lGrundlagen = new UCLohnlaufAssistentGrundlagenViewModel();
            // Loading the basics page makes it propose period and run type for the new year.
            lGrundlagen.LoadedCommand.Execute(null);
            Assert.Equal(1, lGrundlagen.SelectedAbrechnungsPeriode.AMAAPPeriodeID);
            Assert.Equal((int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal, lGrundlagen.LohnlaufTypSelectedItem.ID);
            // The run itself is built by LohnlaufMaerz for period 3, not from the wizard's
            // proposal.
            LohnlaufMaerz(lMitarbeiter);

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Equal(20, Assert.Single(new AOMandantRepositoryCore(lPruef).Select<AMAMOLOLohndatenKopf>(k => k.AMAKJJahr == JAHR)).AMALKVerarbeitungsStatus);
            Assert.Equal(3, new AOMandantRepositoryCore(lPruef).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR).Count());
            Dictionary<int, AMAMOLOLohndatenLA> lBvg = Zeilen(lPruef, 1), lStd = Zeilen(lPruef, 2), lQst = Zeilen(lPruef, 3);
            // Employee 1: 6000 × 5.3 % = 318, × 1.1 % = 66, × 1.5 % = 90, fixed BVG 250; net 6000
            // − 724 = 5276.
            Assert.Equal(-318m, lBvg[AHV].AMALLBetrag);
            Assert.Equal(-66m, lBvg[ALV].AMALLBetrag);
            Assert.Equal(-90m, lBvg[NBU].AMALLBetrag);
            Assert.Equal(-250m, lBvg[BVG].AMALLBetrag);
            Assert.Equal(6000m - 318m - 66m - 90m - 250m, lBvg[STD_NETTO].AMALLBetrag);
            // Hourly employee: 100 h × 30 = 3000 on 1010, AHV 3000 × 5.3 % = 159, ALV 3000 × 1.1 %
            // = 33.
            Assert.Equal(3000m, lStd[1010].AMALLBetrag);
            Assert.Equal(-159m, lStd[AHV].AMALLBetrag);
            Assert.Equal(-33m, lStd[ALV].AMALLBetrag);
            // QST: 5000 rate-determining income falls in the 7.5 % bracket.
            Assert.Equal(-375m, lQst[QST].AMALLBetrag);
            // The rate is stored on the line; 5000 × 7.5 % = 375, the whole income taxed at the
            // bracket's rate.
            Assert.Equal(7.5m, lQst[QST].AMALLAnsatz);
            // QST employee's AHV: 5000 × 5.3 % = 265.
            Assert.Equal(-265m, lQst[AHV].AMALLBetrag);
        }

        // The payroll run from the ribbon on a new year (no payroll data yet): its precheck passes with AHV, FAK and UVG
        // insurances, so the payroll screen opens. (A failed check can't be watched here: each validation message
        // carries its WPF icon.)
        [Fact]
        public void Lohnverarbeitung_VorpruefungNeuesJahr_MitAHVFAKUVG()
        {
            NeuerMandant();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // No payslips exist yet for the new year.
                Assert.Equal(0, AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(lContext, AALGlobal.GLLOKalenderJahr));
                // The FAK insurance is the only addition; the AHV and UVG insurances come from
                // NeuerMandant.
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 4, AMAVEVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK, AMAVEName = "Familienausgleichskasse" });
                lContext.SaveChanges();
            }
            // An empty list of validation messages means the precheck passed.
            Assert.Empty(AOLOValidierungLohnverarbeitung.LohnverarbeitungValidierung());
        }

        // The selection page hands each selected employee its employment period of the run's period, by which
        // the run's check reads the QST employee's period (without it the check ended on a NullReferenceException and
        // the check page listed no finding). (The check itself can't run here: its QST step uses a WPF converter and
        // each finding carries its WPF icon.)
        [Fact]
        public void Lohnlauf_Selektion_GibtBeschaeftigungsperiodeWeiter()
        {
            NeuerMandant();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The QST employee worked here before, in a period closed long before the run's.
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOMitarbeiterEinAustritt { AMAMIMitarbeiterID = 3, AMAAEEinAustrittID = 2, AMAAEDatumEintritt = new DateTime(2010, 1, 1), AMAAEDatumAustritt = new DateTime(2015, 6, 30) });
                lContext.SaveChanges();
            }
            UCLohnlaufAssistentGrundlagenViewModel lGrundlagen = new UCLohnlaufAssistentGrundlagenViewModel();
            // The basics page proposes the year's first open period, period 1 of 2024.
            lGrundlagen.LoadedCommand.Execute(null);
            // The wizard's constructor makes a window: the selection page reads the basics page through it.
            WILohnverarbeitungErstellungViewModel lWizard = (WILohnverarbeitungErstellungViewModel)RuntimeHelpers.GetUninitializedObject(typeof(WILohnverarbeitungErstellungViewModel));
            // Only this one property is filled; anything else the selection page touched on the
            // wizard would still be null.
            typeof(WILohnverarbeitungErstellungViewModel).GetProperty(nameof(lWizard.MLohnlaufAssistentGrundlagenViewModel)).SetValue(lWizard, lGrundlagen);
            UCLohnlaufAssistentSelektionViewModel lSelektion = new UCLohnlaufAssistentSelektionViewModel { ParentViewModel = lWizard };
            // Weiter leaves the selection page and fills ListMitarbeiterAusgewaehlt.
            lSelektion.Weiter();

            // All three employees of NeuerMandant are selected.
            Assert.Equal(3, lSelektion.ListMitarbeiterAusgewaehlt.Count);
            Assert.All(lSelektion.ListMitarbeiterAusgewaehlt, m =>
            {
                // Each gets record 1, from 1 January 2020 without an end, not employee 3's record
                // 2 from 2010 to 2015, which ended before period 1 of 2024.
                Assert.Equal(1, m.EinAustrittID);
                Assert.Equal(new DateTime(2020, 1, 1), m.BeschaeftigungVon);
                Assert.Null(m.BeschaeftigungBis);
            });
        }

        // A QST correction of a settled month carries what the run settled: the QST line of the seeded wage
        // type 5070 (a deduction the run computes by tariff), its amount and rate (it found no QST line and left them empty).
        [Fact]
        public void QSTKorrektur_AbgerechneterMonat_TraegtAbgerechneteQST()
        {
            List<AMAMOLOMitarbeiter> lMitarbeiter = NeuerMandant();
            LohnlaufMaerz(lMitarbeiter);

            // March, period 3, for employee 3 at index 2.
            AALStrukQSTKorrekturDetailLohnabrechnug lAbgerechnet = AOLOTools.GetQSTDatenAusLohnabrechnung(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = JAHR, AMAAPPeriodeID = 3 }, lMitarbeiter[2]);
            // The settled amount comes back positive, while the payslip line holds −375.
            Assert.Equal(375m, lAbgerechnet.QSTBetragAbgerechnet);
            // Rate as stored on the settled line, 7.5.
            Assert.Equal(7.5, lAbgerechnet.QSTSteuersatz);
        }

        // Pre-entered lines brought in by the import (1010 quantity x rate) are paid by the March run
        // with quantity x rate: 80 x 29.00 as a new line of the monthly employee, 50 x 30.00 in place of the hourly
        // employee's standing line (100 x 30.00).
        [Fact]
        public void Lohnlauf_ImportierteVorerfassung_MengeMalAnsatzBezahlt()
        {
            List<AMAMOLOMitarbeiter> lMitarbeiter = NeuerMandant();
            // The import file lies in the test folder, so Dispose removes it.
            string lDatei = Path.Combine(mOrdner, "Import.xml");
            // Two transactions for period 3 of 2024 on wage type 1010: employee 1 with 80 × 29.00,
            // employee 2 with 50 × 30.00.
            File.WriteAllText(lDatei, "<AbaConnectContainer><Task><Parameter><Application>LOHN</Application><Id>Vorerfassung</Id><MapId>1</MapId><Version>2015.00</Version></Parameter>"
                + string.Concat(new[] { (1, "80", "29.00"), (2, "50", "30.00") }.Select(z => "<Transaction><Record mode=\"SAVE\"><Personalnummer>" + z.Item1 + "</Personalnummer><Jahr>2024</Jahr><Periode>3</Periode>"
                + "<LohnartNr>1010</LohnartNr><MengeBasis>" + z.Item2 + "</MengeBasis><Ansatz>" + z.Item3 + "</Ansatz></Record></Transaction>")) + "</Task></AbaConnectContainer>");
            // DateiLesen only parses the file into transactions; nothing is saved here.
            List<AALStrukVorerfassungImportTransaction> lZeilen = WIVorerfassungImportDetailViewModel.DateiLesen(lDatei).AbaListTransaction;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                foreach (AALStrukVorerfassungImportTransaction lZeile in lZeilen)
                {
                    // As the check gives them (it cannot run here: its messages carry WPF icons).
                    lZeile.Mitarbeiter = lMitarbeiter[lZeile.Personalnummer.Value - 1];
                    // The 1010 wage type of the year the program opened.
                    lZeile.Lohnart = AMADBLOLohnart.SelectOneNEU(lContext, new AMAMOLOLohnart { AMAKJJahr = JAHR, AMALALohnartNr = 1010 });
                    // The validation result is set by hand with the level from
                    // LohnCodeTabellenTests.Level(5).
                    lZeile.ValidierungsMeldung = new AALValidierungsMeldung { FehlerLevel = LohnCodeTabellenTests.Level(5) };
                }
            }
            WIVorerfassungImportDetailViewModel lImport = new WIVorerfassungImportDetailViewModel { ListTransaktion = new(lZeilen) };
            // DialogResult true marks a successful takeover; Meldung is the assertion message if
            // it fails.
            lImport.UebernehmenExecute();
            Assert.True(lImport.DialogResult, lImport.Meldung);

            LohnlaufMaerz(lMitarbeiter);

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // 80 × 29.00 = 2320 and 50 × 30.00 = 1500. Zeilen is keyed by wage type, so a standing
            // 3000 line left beside the imported one for employee 2 would make ToDictionary throw.
            Assert.Equal(2320m, Zeilen(lPruef, 1)[1010].AMALLBetrag);
            Assert.Equal(1500m, Zeilen(lPruef, 2)[1010].AMALLBetrag);
        }

        // The own QST employment rate of an hourly paid employee is this month's hours against the monthly working
        // time (42 h a week: 182 h): 91 h give 50, though 91 h were also paid in January, counted from January
        // (the cumulative 182 h gave 100).
        [Fact]
        public void QSTBeschaeftigungsgrad_StundenMehrererPerioden_NurAktuelleAbrechnung()
        {
            // A January run supplies the run number for the line written by hand below.
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();
            // Wage type 1010 made QST-liable with AMALABerechnungsMengeAnsatzSubTyp 2.
            AMAMOLOLohnart lStundenlohn = Lohnart(1010, "Stundenlohn", 10, 2, l => { l.AMALABerechnungsMengeAnsatzSubTyp = 2; l.AMALAQSTPflichtig = true; });
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            lRepo.Insert(lStundenlohn);
            // A January line of 91 h × 30 = 2730 for employee 1 is written directly, so the
            // database holds hours from an earlier period.
            lRepo.Insert(new AMAMOLOLohndatenLA { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = lKopf.AMALKLaufNr, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1010, AMALALohnartTyp = 10, AMALLMengeBasis = 91, AMALLAnsatz = 30, AMALLBetrag = 2730 });
            lContext.SaveChanges();

            // February's input exists only in memory: employee 1 with 42 h a week and employment
            // rate 100, and one line of 91 h carrying its wage type object.
            AALStrukINQSTBetragBerechnung lIN = new AALStrukINQSTBetragBerechnung
            {
                LohndatenKopf = new AMAMOLOLohndatenKopf { AMAKJJahr = JAHR, AMAAPPeriodeID = 2 },
                LohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter
                {
                    AMAKJJahr = JAHR, AMAAPPeriodeID = 2, AMAMIMitarbeiterID = 1, AMALMArtDerLohnzahlung = 20, AMALMArtDerAuszahlung = 10,
                    MitarbeiterQST = new AMAMOLOMitarbeiterQST { AMAMIMitarbeiterID = 1, AMAMQSTKantonCD = "ZH", AMAMQSTIndivArbeitsZeitProWoche = 42, AMAMQBeschaeftigungsGrad = 100 },
                },
                ListLohdatenLA = new List<AMAMOLOLohndatenLA> { new AMAMOLOLohndatenLA { AMAKJJahr = JAHR, AMAAPPeriodeID = 2, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1010, Lohnart = lStundenlohn, AMALLMengeBasis = 91, AMALLAnsatz = 30 } },
            };
            // The step is private static, so it is reached by reflection and invoked without an
            // instance.
            AALStrukOUTQSTBeschaegtigungsgrad lOUT = (AALStrukOUTQSTBeschaegtigungsgrad)typeof(AOLOLohndatenErstellen)
                .GetMethod("LohndatenQSTEigenerBGBerechnen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { lContext, "ZH", 1, lIN, 30 });

            // 182 equals 42 × 52 / 12.
            Assert.Equal(182m, decimal.Round(lOUT.MonatsArbeitszeit.Value, 2));
            // The cumulative hours still add both periods: 91 + 91 = 182.
            Assert.Equal(182m, lOUT.StrukOUTQSTAnzahlStunden.AnzahlStundenKum);
            // The current rate uses this month only: 91 / 182 × 100 = 50.
            Assert.Equal(50m, decimal.Round(lOUT.BeschaeftigungsGradAktuell.Value, 2));
        }

        // The QST bases of a period split the rate-determining income into the periodic (9044: the run's 6000) and
        // aperiodic (9045: a bonus of 500) part the QST wage type names (both were read from its basis 9040, so equal).
        [Fact]
        public void QSTBasenKumuliertNeu_PeriodischUndAperiodischGetrennt()
        {
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // A basis row of 500 on 9045, the aperiodic basis the QST wage type names, for
            // employee 1 in period 1 of the run.
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = lKopf.AMALKLaufNr, AMAMIMitarbeiterID = 1, AMALBBasenLaufNr = 901, AMALALohnartNr = 9045, AMALQSTKantonCD = "ZH", AMALBBetrag = 500m });
            lContext.SaveChanges();
            // The seeded QST wage type, which names 9043 to 9045.
            AMAMOLOLohnart lQST = AMADBLOLohnart.SelectOneNEU(lContext, new AMAMOLOLohnart { AMAKJJahr = JAHR, AMALALohnartNr = LA_QST });

            AALStrukSumBetragBasenQSTNeu lBasen = AOLOLohndatenErstellen.GetQSTBasenKumuliertNeu(lContext, JAHR, 1, 1, 1, "ZH", lQST, null, null, null);

            // Periodic 6000 is the run's monthly wage and aperiodic 500 the row written above; as
            // the two differ, taking both from one basis would show.
            Assert.Equal(6000m, lBasen.BetragSatzbestimmendesEinkommenPeriodisch);
            Assert.Equal(500m, lBasen.BetragSatzbestimmendesEinkommenAperiodisch);
        }

        // KTG with a fixed annual sum of 12000 (1 %): the monthly paid employee is charged on the monthly share, 1000
        // (the annual 12000 was charged each month).
        [Fact]
        public void KTGFixeLohnsumme_Monatslohn_MonatsanteilBerechnet()
        {
            const int LA_KTG = 5070;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                // Abzug gives KTG the bases 9070–9072, seeded by the loop below.
                lRepo.Insert(Abzug(LA_KTG, "KTG", 6));
                for (int lNr = 9070; lNr <= 9072; lNr++)
                    lRepo.Insert(Lohnart(lNr, "Basis " + lNr, 40, 10));
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEVersicherungsArt = 5, AMAVEName = "Krankentaggeld" });
                // KTG detail naming 5070 with contribution kind FixeLohnsumme and a 1 % employee
                // rate.
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "K1", AMAVEDLANr = LA_KTG,
                    AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme, AMAVEDBeitragANMann = 1, AMAVEDBeitragANFrau = 1 });
                // Employee 2's annual fixed wage sum of 12000.
                lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 2, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = 5, AMAMVFixeLohnsummePJ = 12000 });
                lContext.SaveChanges();
            }

            LohnlaufStarten();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOLohndatenLA lKtg = Zeilen(lPruef, 2)[LA_KTG];
            // 12000 / 12 = 1000 as the monthly basis, and 1000 × 1 % = 10.
            Assert.Equal(1000m, lKtg.AMALLMengeBasis);
            Assert.Equal(-10m, lKtg.AMALLBetrag);
        }

        // A failing step of an employee's calculation reaches its caller. The QST employee (ID 1) has a child and
        // a FAK fund, but the QST record names no workplace, so the allowance can't be worked out: the run saves
        // no lines for that payslip and still calculates the next employee, and a new calculation of the employee
        // throws. (The allowance step and the calculation only logged it, and the payslip was saved without the
        // allowance as if complete.)
        [Fact]
        public void MitarbeiterBerechnen_FAKZulageOhneArbeitsstaette_FehlerErreichtAufrufer()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 4, AMAVEVersicherungsArt = 2, AMAVEName = "Familienausgleichskasse" });
                // Employee 1 is linked to the FAK insurance with detail 0 but, unlike employee 2
                // in the FAK test, is given no workplace.
                lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 1, AMAVEVersicherungID = 4, AMAVEDVersicherungDetailID = 0, AMAMVVersicherungsArt = 2 });
                // A child born in 2015 whose allowance runs from May 2015 to May 2031, so it is
                // due in January 2024.
                lRepo.Insert(new AMAMOLOMitarbeiterKind { AMAMIMitarbeiterID = 1, AMAMKKindID = 1, AMAMKGeburtsdatum = new DateTime(2015, 5, 1), AMAMKKinderZulagenStart = new DateTime(2015, 5, 1), AMAMKKinderZulagenEnde = new DateTime(2031, 5, 31) });
                lContext.SaveChanges();
            }

            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Employee 1 ends up with no lines at all.
            Assert.Empty(Zeilen(lPruef, 1));
            // Employee 2 is still calculated in full: 5000 − 645 = 4355.
            Assert.Equal(5000m - 265m - 55m - 75m - 250m, Zeilen(lPruef, 2)[LA_NETTO].AMALLBetrag);
            AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AOMandantRepositoryCore(lPruef).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR && m.AMAMIMitarbeiterID == 1).Single();
            // Called directly, the calculation for employee 1 has to throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(lPruef, new AALGlobalLohn.StructLohnabrechnungBerechnen
            {
                LohndatenKopf = lKopf,
                LohndatenMitarbeiter = lLohndatenMitarbeiter,
                Mitarbeiter = AMADBLOMitarbeiter.SelectOne(lPruef, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 }),
                ListFremdwaehrungsKurs = new System.Collections.ObjectModel.ObservableCollection<AALStrukKursFW>(),
            }));
        }

        // A KTG policy whose detail names a wage type the year doesn't have: the recalculation of the payslip
        // throws. (Its cumulative bases came back as zeros, the KTG step only logged the failure and the payslip
        // was recalculated without the KTG deduction.)
        [Fact]
        public void MitarbeiterNeuBerechnen_KTGLohnartFehlt_FehlerErreichtAufrufer()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEVersicherungsArt = 5, AMAVEName = "Krankentaggeld" });
                // KTG detail naming 5070, a wage type this test's client does not have: the own
                // seed has no deduction above 5040.
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "K1", AMAVEDLANr = 5070,
                    AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn, AMAVEDBeitragANMann = 0.75, AMAVEDBeitragANFrau = 0.75 });
                lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 2, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = 5 });
                lContext.SaveChanges();
            }
            AMAMOLOLohndatenKopf lKopf = LohnlaufStarten();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AOMandantRepositoryCore(lPruef).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAKJJahr == JAHR && m.AMAMIMitarbeiterID == 2).Single();
            // A single monthly wage line of 5000 carrying its loaded wage type.
            List<AMAMOLOLohndatenLA> lZeilen = new List<AMAMOLOLohndatenLA> { new AMAMOLOLohndatenLA { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = lKopf.AMALKLaufNr, AMAMIMitarbeiterID = 2, AMALALohnartNr = LA_MONATSLOHN, AMALLBetrag = 5000m,
                Lohnart = AMADBLOLohnart.SelectOneNEU(lPruef, new AMAMOLOLohnart { AMAKJJahr = JAHR, AMALALohnartNr = LA_MONATSLOHN }) } };

            // The recalculation has to throw, and NullReferenceException is the type it raises
            // here.
            Assert.Throws<NullReferenceException>(() => NeuBerechnen(lPruef, lKopf, lLohndatenMitarbeiter, lZeilen));
        }

        // Lookups on a client database that fails (here one without its tables) are passed on: the KTG cumulative
        // bases and limits, the BVG contribution by tariff and the annual-model QST (through its dispatcher too).
        // (They returned zeros, an empty BVG result and no QST as if nothing were due.)
        [Fact]
        public void Berechnungsschritte_DatenbankFehler_WerdenWeitergegeben()
        {
            using AOMandantLohnContextCore lLeer = new AOMandantLohnContextCore(new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Leer.sqlite") }.ToString());
            // The insurance, header and payslip objects exist in memory only; the steps get them
            // as arguments.
            AMAMOLOVersicherung lVersicherung = new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEVersicherungsArt = 5 };
            AMAMOLOVersicherungDetail lDetail = new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1 };
            AMAMOLOLohndatenKopf lKopf = new AMAMOLOLohndatenKopf { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal };
            AMAMOLOLohndatenMitarbeiter lLohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMAMIMitarbeiterID = 1, AMALMGeburtsdatum = new DateTime(1985, 5, 10),
                MitarbeiterQST = new AMAMOLOMitarbeiterQST { AMAMIMitarbeiterID = 1, AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 261, AMAMQSTDeklarationsKategorie = 100 } };

            // SQLite creates an empty file when it opens one that is missing, so every lookup
            // meets missing tables; ThrowsAny accepts SqliteException and any type derived from
            // it.
            Assert.ThrowsAny<SqliteException>(() => AOLOLohndatenErstellen.GetKTGBasenKumuliert(lLeer, lKopf.AMALKLohnlaufTyp.Value, JAHR, 1, 10, 1, 1, lVersicherung, lDetail,
                Abzug(5070, "KTG", 6), new DateTime(JAHR, 1, 1), new DateTime(JAHR, 12, 31)));
            // The BVG tariff step with a minimal input; it must raise the database error as well.
            Assert.ThrowsAny<SqliteException>(() => AOLOLohndatenErstellen.CalcBVGBeitragArbeitnehmerAnhandTarifMitJahresAusgleich(lLeer, new AALStrukVersicherungBVGBerechnungGemaessTarifIN
            {
                LohndatenKopf = lKopf, LohndatenMitarbeiter = lLohndatenMitarbeiter, MitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 1, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1 },
                VersicherungDetail = new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1 }, Lohnart = Abzug(LA_BVG, "BVG", 7),
            }));
            // Both QST steps are private static; Invoke wraps whatever they throw in
            // TargetInvocationException, so the inner exception is what is checked.
            foreach (string lSchritt in new[] { "LohndatenQSTBeitragBerechnenJahresmodell", "LohndatenQSTBeitragBerechnenNeu" })
            {
                System.Reflection.TargetInvocationException lFehler = Assert.Throws<System.Reflection.TargetInvocationException>(() => typeof(AOLOLohndatenErstellen)
                    .GetMethod(lSchritt, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { lLeer, new AALStrukINQSTBetragBerechnung { LohndatenKopf = lKopf, LohndatenMitarbeiter = lLohndatenMitarbeiter, ListLohdatenLA = new List<AMAMOLOLohndatenLA>() } }));
                Assert.IsAssignableFrom<SqliteException>(lFehler.InnerException);
            }
        }

        // As the payslip screen does: the employee (ID 2) is calculated again from the given lines.
        private static AALStrukLohndatenBerechnung NeuBerechnen(AOMandantLohnContextCore pContext, AMAMOLOLohndatenKopf pKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pZeilen)
        {
            // The Mitarbeiter is always loaded for ID 2, whatever payslip is passed, and the
            // foreign-currency list is empty.
            return AOLOLohndatenErstellen.MitarbeiterLohndatenBerechnen(pContext, new AALGlobalLohn.StructLohnabrechnungBerechnen
            {
                LohndatenKopf = pKopf,
                LohndatenMitarbeiter = pLohndatenMitarbeiter,
                Mitarbeiter = AMADBLOMitarbeiter.SelectOne(pContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 }),
                ListMitarbeiterLohndatenLA = new System.Collections.ObjectModel.ObservableCollection<AMAMOLOLohndatenLA>(pZeilen),
                ListFremdwaehrungsKurs = new System.Collections.ObjectModel.ObservableCollection<AALStrukKursFW>(),
            });
        }

        private static void LohnlaufMaerz(List<AMAMOLOMitarbeiter> pMitarbeiter)
        {
            // A new normal run for period 3, settlement and payment date 25 March, status 10, over
            // the given employees.
            AOLOLohndatenErstellen.LohnlaufStart(new AALGlobalLohn.StructLohnlaufStart
            {
                LohnlaufNeu = true,
                LohndatenKopf = new AMAMOLOLohndatenKopf
                {
                    AMAKJJahr = JAHR, AMAAPPeriodeID = 3, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal,
                    AMALKAbrechnungsdatum = new DateTime(JAHR, 3, 25), AMALKAuszahlungsdatum = new DateTime(JAHR, 3, 25), AMALKBezeichnung = "März", AMALKVerarbeitungsStatus = 10,
                },
                ListMitarbeiter = pMitarbeiter,
                ListFremdwaehrungsKurs = new List<AALStrukKursFW>(),
            }, new BackgroundWorker { WorkerReportsProgress = true });
        }

        private static Dictionary<int, AMAMOLOLohndatenLA> Zeilen(AOMandantLohnContextCore pContext, int pMitarbeiterID)
        {
            // Filters by year and employee only, not by run or period, so the dictionary holds all
            // of the employee's lines of 2024; ToDictionary throws on a repeated wage type number.
            return new AOMandantRepositoryCore(pContext).Select<AMAMOLOLohndatenLA>(z => z.AMAKJJahr == JAHR && z.AMAMIMitarbeiterID == pMitarbeiterID)
                .ToDictionary(z => z.AMALALohnartNr);
        }

        internal static AMAMOLOLohndatenKopf LohnlaufStarten(int pMonat = 1, string pBezeichnung = "Januar")
        {
            // Only employees 1 and 2 are loaded, in a context closed before the run starts.
            List<AMAMOLOMitarbeiter> lMitarbeiter;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                lMitarbeiter = new List<AMAMOLOMitarbeiter> { AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 }), AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 }) };
            }
            // pMonat is both the period ID and the month of the dates, so it must lie in 1 to 12;
            // StammdatenAnlegen seeds only period 1. The worker reports progress, as
            // BackgroundWorker.ReportProgress throws InvalidOperationException when
            // WorkerReportsProgress is false.
            return AOLOLohndatenErstellen.LohnlaufStart(new AALGlobalLohn.StructLohnlaufStart
            {
                LohnlaufNeu = true,
                LohndatenKopf = new AMAMOLOLohndatenKopf
                {
                    AMAKJJahr = JAHR, AMAAPPeriodeID = pMonat, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal,
                    AMALKAbrechnungsdatum = new DateTime(JAHR, pMonat, 25), AMALKAuszahlungsdatum = new DateTime(JAHR, pMonat, 25), AMALKBezeichnung = pBezeichnung,
                    AMALKVerarbeitungsStatus = 10,
                },
                ListMitarbeiter = lMitarbeiter,
                ListFremdwaehrungsKurs = new List<AALStrukKursFW>(),
            }, new BackgroundWorker { WorkerReportsProgress = true });
        }

        private static void StammdatenAnlegen()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // All rows go through one context and are saved once at the end; they refer to each
            // other only by ID.
            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            // The year row and period 1, January, only.
            lRepo.Insert(new AMAMOLOKalenderjahr { AMAKJJahr = JAHR, AMAKJBezeichnung = JAHR.ToString() });
            lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar", AMAAPDatumVon = new DateTime(JAHR, 1, 1), AMAAPDatumBis = new DateTime(JAHR, 1, 31) });

            // Wage types: the monthly wage is liable everywhere; each deduction names its basis records.
            lRepo.Insert(Lohnart(LA_MONATSLOHN, "Monatslohn", 10, 1, l => { l.AMALAAHVALVPflichtig = true; l.AMALAUVGPflichtig = true; l.AMALABVGPflichtig = true; l.AMALAQSTPflichtig = true; l.AMALAQSTNichtInLohnbasis = false; l.AMALAQSTSatzbestimmungsTyp = 100; }));
            lRepo.Insert(Abzug(LA_AHV, "AHV", 1));
            lRepo.Insert(Abzug(LA_ALV, "ALV", 2));
            lRepo.Insert(Abzug(LA_UVG, "NBU", 4));
            // The BVG deduction is also marked as a fixed contribution on the wage type itself.
            AMAMOLOLohnart lBVG = Abzug(LA_BVG, "BVG", 7);
            lBVG.AMALABVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag;
            lRepo.Insert(lBVG);
            // The QST deduction uses calculation type 12 instead of 6 and, besides its bases
            // 9040–9042, names 9043, 9044 and 9045 for the rate income and its periodic and
            // aperiodic parts.
            AMAMOLOLohnart lQST = Abzug(LA_QST, "Quellensteuer", 8, 12);
            lQST.AMALABerechnungsQSTSatzEinkommenLANr = 9043;
            lQST.AMALABerechnungsQSTSBPeriodischLANr = 9044;
            lQST.AMALABerechnungsQSTSBAperiodischLANr = 9045;
            lRepo.Insert(lQST);
            // Fifty-three basis wage types, 9000 to 9052, each of type 40 with calculation type
            // 10.
            for (int lNr = 9000; lNr <= 9052; lNr++)
                lRepo.Insert(Lohnart(lNr, "Basis " + lNr, 40, 10));
            // Gross, net and payout totals differ only by their totals subtype.
            lRepo.Insert(Lohnart(LA_BRUTTO, "Bruttolohn", 40, 9, l => l.AMALABerechnungsTotaleSubTyp = 1));
            lRepo.Insert(Lohnart(LA_NETTO, "Nettolohn", 40, 9, l => l.AMALABerechnungsTotaleSubTyp = 2));
            lRepo.Insert(Lohnart(LA_AUSZAHLUNG, "Auszahlung", 40, 9, l => l.AMALABerechnungsTotaleSubTyp = 3));

            // Insurances: AHV/ALV 5.3 % / 1.1 % each side; UVG BU 0.8 % employer, NBU 1.5 % employee;
            // BVG with a fixed contribution half paid by the employer.
            lRepo.Insert(new AMAMOLOVersicherung
            {
                AMAKJJahr = JAHR, AMAVEVersicherungID = 1, AMAVEVersicherungsArt = 1, AMAVEName = "Ausgleichskasse",
                AMAVEAHVMannAlterAb = 17, AMAVEAHVMannAlterBis = 65, AMAVEAHVFrauAlterAb = 17, AMAVEAHVFrauAlterBis = 64, AMAVEAHVFreiBetragProJahr = 16800,
                AMAVEAHVBeitragAN = 5.3, AMAVEAHVBeitragAG = 5.3, AMAVEAHVLANr = LA_AHV,
                AMAVEALVBeitragAN = 1.1, AMAVEALVBeitragAG = 1.1, AMAVEALVHoechstLohnBisProJahr = 148200, AMAVEALVLANr = LA_ALV, AMAVEALVZBeitragAktiv = false,
            });
            // UVG insurance with ID 2 and type 3; its detail 1 carries the rates and names 5020.
            lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 2, AMAVEVersicherungsArt = 3, AMAVEName = "Unfallversicherung" });
            lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 2, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "A1", AMAVEDUVGBUVAnsatzAG = 0.8, AMAVEDUVGNBUVAnsatzAN = 1.5, AMAVEDUVGNBUVAnsatzAG = 0, AMAVEDLANr = LA_UVG });
            lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 3, AMAVEVersicherungsArt = 6, AMAVEName = "Pensionskasse" });
            lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "B1", AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag, AMAVEDBVGAnteilANVomTotal = 50, AMAVEDLANr = LA_BVG });
            lRepo.Insert(new AMAMOLOMandantQST { AMAKJJahr = JAHR, AMAMQQSTKantonCD = "ZH", AMAMQStatusAktiv = true, AMAMQBerechnungsModellTyp = 10, AMAMQManuelleErfassungLANr = LA_QST, AMAMQAutoErmittlungLANr = LA_QST });

            // Employee 1 with QST (manual rate 10 %), employee 2 with BVG.
            Mitarbeiter(lRepo, 1, "Steuer", true, 6000m);
            // Rate determination type 2 with AMAMQSTSatzInProzent 10, which gives the 600 of the
            // first test.
            lRepo.Insert(new AMAMOLOMitarbeiterQST
            {
                AMAMIMitarbeiterID = 1, AMAMQQSTID = 1, AMAMQJJahr = JAHR, AMAMQPeriodeID = 1, AMAMQSTDeklarationsKategorie = 100,
                AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 261, AMAMQSTAbrechnungsverfahren = 1, AMAMQSTSatzErmittlungsTyp = 2, AMAMQSTSatzInProzent = 10,
                AMAMQBeschaeftigungsGrad = 100,
            });
            Mitarbeiter(lRepo, 2, "Vorsorge", false, 5000m);
            // Employee 2's fixed BVG 250 on insurance 3, detail 1.
            lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = 2, AMAVEVersicherungID = 3, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = 6, AMAMVBVGFixerBetragAN = 250 });
            lContext.SaveChanges();
        }

        private static (AMAMOLOMitarbeiter, AMAMOLOMitarbeiterLA) Mitarbeiter(AOMandantRepositoryCore pRepo, int pID, string pName, bool pQST, decimal pLohn, int pLohnart = LA_MONATSLOHN)
        {
            // Personnel number equals pID, birthdate 10 May 1985, monthly payment; pQST sets both
            // QST liability and exclusion from BVG. Nothing is saved here: the caller's
            // SaveChanges stores it.
            AMAMOLOMitarbeiter lMitarbeiter = pRepo.Insert(new AMAMOLOMitarbeiter
            {
                AMAMIMitarbeiterID = pID, AMAMIPersonalnummer = pID, AMAMIName = pName, AMAMIVorname = "Test", AMAMIGeschlecht = 1, AMAMIGeburtsdatum = new DateTime(1985, 5, 10),
                AMAMIArtDerLohnzahlung = 10, AMAMIArtDerAuszahlung = 10, AMAMIQSTPlichtig = pQST, AMAMILohnausweisRenten = 1, AMAMIUVGVersicherungsumfang = 1, AMAMINichtBVGUnterstellt = pQST,
            });
            // Entry 1 January 2020 with no exit, as employment record 1.
            pRepo.Insert(new AMAMOLOMitarbeiterEinAustritt { AMAMIMitarbeiterID = pID, AMAAEEinAustrittID = 1, AMAAEDatumEintritt = new DateTime(2020, 1, 1) });
            AMAMOLOMitarbeiterLA lLohnart = pRepo.Insert(new AMAMOLOMitarbeiterLA { AMAKJJahr = JAHR, AMAMIMitarbeiterID = pID, AMALALohnartNr = pLohnart, AMAMLBetrag = pLohn });
            pRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = pID, AMAVEVersicherungID = 1, AMAVEDVersicherungDetailID = 0, AMAMVVersicherungsArt = 1 });
            pRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = pID, AMAVEVersicherungID = 2, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = 3 });
            return (lMitarbeiter, lLohnart);
        }

        internal static AMAMOLOLohnart Abzug(int pNr, string pBezeichnung, int pAutoGenSubTyp, int pBerechnungsTyp = 6)
        {
            // Worked: pNr 5070 gives basis 9070, wage basis 9071 and not-liable basis 9072; a
            // number below 5000 would give bases below 9000.
            int lBasis = 9000 + (pNr - 5000);
            return Lohnart(pNr, pBezeichnung, 20, pBerechnungsTyp, l =>
            {
                l.AMALABerechnungsAutoGenSubTyp = pAutoGenSubTyp;
                l.AMALABerechnungsBasisLANr = lBasis;
                l.AMALABerechnungsLohnLANr = lBasis + 1;
                l.AMALABerechnungsNichtPflichtigLANr = lBasis + 2;
            });
        }

        internal static AMAMOLOLohnart Lohnart(int pNr, string pBezeichnung, int pTyp, int pBerechnungsTyp, Action<AMAMOLOLohnart> pSetzen = null)
        {
            AMAMOLOLohnart lLohnart = new AMAMOLOLohnart { AMAKJJahr = JAHR, AMALALohnartNr = pNr, AMALABezeichnung = pBezeichnung, AMALALohnartTyp = pTyp, AMALABerechnungsTyp = pBerechnungsTyp, AMALAStatus = true };
            // pSetzen may change any field before the wage type is returned; null leaves the
            // defaults of JAHR, active status and the given numbers.
            pSetzen?.Invoke(lLohnart);
            return lLohnart;
        }
    }
}
