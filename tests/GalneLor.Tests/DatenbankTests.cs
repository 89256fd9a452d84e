/*
 * Integration tests for the GalneLor.Datenbank layer against real database files. Each test builds
 * a database through a repository's DatabaseCreate, writes rows through the static DB classes or a
 * repository Insert, and calls SaveChanges. It then reads the rows back through a fresh context,
 * so the values come from the database and not from a change tracker. The class switches the
 * static AALGlobal.GLDatenbankSystem to SQLite in its constructor and restores it in Dispose. The
 * MariaDB test needs a server named by GALNELOR_MARIADB and is skipped without it.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// GalneLor.Datenbank on SQLite (the program's DB system 5) in a temp folder: each context creates
    /// its database from nothing through its repository, and rows written through the DB classes
    /// read back.
    /// </summary>
    [Collection("AALGlobal")]
    public class DatenbankTests : IDisposable
    {
        /// <summary>
        /// A per-instance temp folder; xUnit builds a new instance for each test, so every test
        /// gets its own database files and never shares rows with another.
        /// </summary>
        private readonly string mOrdner;
        /// <summary>
        /// Holds the global DB-system value found before this test, so Dispose can put it back for
        /// the other tests in the AALGlobal collection.
        /// </summary>
        private readonly string mAltesDatenbankSystem;

        /// <summary>
        /// The collection attribute keeps these tests from running in parallel with others in the
        /// same collection, which matters because the constructor writes the static AALGlobal
        /// setting.
        /// </summary>
        public DatenbankTests()
        {
            mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorDatenbankTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mOrdner);
            mAltesDatenbankSystem = AALGlobal.GLDatenbankSystem;
            // Every repository and context created below follows this global number, so it must be
            // set before any of them is constructed.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
        }

        /// <summary>
        /// Runs after each test, including failed ones, and also undoes the MYSQ switch made by the
        /// MariaDB test.
        /// </summary>
        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesDatenbankSystem;
            // Microsoft.Data.Sqlite pools connections and keeps their files open; clearing the
            // pools releases the files so the folder can be deleted.
            SqliteConnection.ClearAllPools();
            // A delete that still fails, for instance on a locked file, is swallowed so cleanup
            // never turns a passing test into a failing one.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Builds a connection string for a file named pName.sqlite in the test folder. For
        /// example, "System" gives the file System.sqlite there.
        /// </summary>
        private string ConnectionString(string pName)
        {
            // ReadWriteCreate makes the file on first open. ForeignKeys turns on SQLite's
            // enforcement of references, which is off by default, so rows that point to missing
            // parents are refused as the program's relations demand.
            return new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, pName + ".sqlite"), Mode = SqliteOpenMode.ReadWriteCreate, ForeignKeys = true }.ToString();
        }

        [Fact]
        public void SystemDatenbank_WirdErstellt_KantonLiestZurueck()
        {
            string lCS = ConnectionString("System");
            using (AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(lCS))
            {
                // The folder is new, so the table cannot exist yet; the && stops after
                // DatabaseExists when it returns false, so TableExist is only asked of an existing
                // database.
                Assert.False(lRepository.DatabaseExists() && lRepository.TableExist<ASYMOKantone>());
                lRepository.DatabaseCreate();
                Assert.True(lRepository.TableExist<ASYMOKantone>());
            }

            using (AOSystemContextCore lContext = new AOSystemContextCore(lCS))
            {
                ASYDBKantone.Insert(lContext, new ASYMOKantone { ASYKAKantonCode = "BE", ASYKABezeichnungDE = "Bern", ASYKABezeichnungFR = "Berne" });
                lContext.SaveChanges();
            }

            using (AOSystemContextCore lContext = new AOSystemContextCore(lCS))
            {
                // Selecting with the culture "fr-CH" makes DisplayText use the French name
                // followed by the code in parentheses: "Berne" and "BE" give "Berne (BE)".
                ASYMOKantone lKanton = ASYDBKantone.SelectOne(lContext, new ASYMOKantone { ASYKAKantonCode = "BE" }, "fr-CH");
                Assert.NotNull(lKanton);
                Assert.Equal("Berne (BE)", lKanton.DisplayText);
            }
        }

        [Fact]
        public void ApplikationsDatenbank_WirdErstellt_MandantLiestZurueck()
        {
            string lCS = ConnectionString("Applikation");
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(lCS))
            {
                lRepository.DatabaseCreate();
            }

            using (AOApplikationContextCore lContext = new AOApplikationContextCore(lCS))
            {
                // On an empty client table the highest ID is reported as 0, not as an error or
                // null.
                Assert.Equal(0, AAPDBMandant.SelectHoechsteMandantID(lContext));
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 1, AAPMAName = "Muster AG" });
                // An ID of 0 is not written.
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 0, AAPMAName = "ohne ID" });
                // Both inserts are pending until here; the later Assert.Single shows that only the
                // row with ID 1 reached the table.
                lContext.SaveChanges();
            }

            using (AOApplikationContextCore lContext = new AOApplikationContextCore(lCS))
            {
                AAPMOMandant lMandant = AAPDBMandant.SelectOne(lContext, new AAPMOMandant { AAPMAMandantID = 1 });
                Assert.Equal("Muster AG", lMandant.AAPMAName);
                // The creator stamp was never set by the test, so Insert itself must have filled
                // it.
                Assert.False(string.IsNullOrEmpty(lMandant.AHIErsteller));
                Assert.Single(AAPDBMandant.SelectAll(lContext));
            }
        }

        /// <summary>
        /// The bulk path of the application repository follows the one DB-system number: on
        /// SQLite (5) the rows are written.
        /// </summary>
        [Fact]
        public void ApplikationsRepository_DoBulkCopy_SchreibtAufSqlite()
        {
            string lCS = ConnectionString("ApplikationBulk");
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(lCS))
            {
                lRepository.DatabaseCreate();
                // Writes both clients in one call, passing the target table name; the highest ID
                // of 2 read afterwards shows that both rows were stored.
                lRepository.DoBulkCopy(true, new List<AAPMOMandant>
                {
                    new AAPMOMandant { AAPMAMandantID = 1, AAPMAName = "Eins" },
                    new AAPMOMandant { AAPMAMandantID = 2, AAPMAName = "Zwei" },
                }, "AAPMandant");
            }

            using (AOApplikationContextCore lContext = new AOApplikationContextCore(lCS))
            {
                Assert.Equal(2, AAPDBMandant.SelectHoechsteMandantID(lContext));
            }
        }
        /// <summary>
        /// Builds a client database holding the calendar year 2024 and returns its connection
        /// string. Every wage type, run and period in the tests below carries the year 2024, so the
        /// year row is stored first.
        /// </summary>
        private string MandantDatenbank()
        {
            string lCS = ConnectionString("Mandant");
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(lCS))
            {
                lRepository.DatabaseCreate();
            }
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // A repository built on an existing context writes through that context, so the
                // row is stored only by the SaveChanges that follows.
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
                lContext.SaveChanges();
            }
            return lCS;
        }

        /// <summary>
        /// Builds a gross-wage, fixed-amount wage type of the year 2024 under the given number and
        /// name; tests change the type fields on the result where they need other kinds.
        /// </summary>
        private static AMAMOLOLohnart Lohnart(int pNr, string pBezeichnung)
        {
            return new AMAMOLOLohnart
            {
                AMAKJJahr = 2024,
                AMALALohnartNr = pNr,
                AMALABezeichnung = pBezeichnung,
                AMALALohnartTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn,
                AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag,
            };
        }

        [Fact]
        public void Lohnart_EinfuegenAendernKopierenLoeschen()
        {
            string lCS = MandantDatenbank();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // CheckExist counts the wage types of the year: 0 before the insert, 1 after it.
                Assert.Equal(0, AMADBLOLohnart.CheckExist(lContext, 2024));
                AMADBLOLohnart.Insert(lContext, Lohnart(1000, "Monatslohn"));
                lContext.SaveChanges();
            }

            string lErsteller;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMAMOLOLohnart lLohnart = AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1000 });
                Assert.Equal("Monatslohn", lLohnart.AMALABezeichnung);
                Assert.Equal(1, AMADBLOLohnart.CheckExist(lContext, 2024));
                lErsteller = lLohnart.AHIErsteller;

                // Update: the creation stamps missing on the passed object come from the stored row.
                lLohnart.AMALABezeichnung = "Grundlohn";
                // Clearing the creator before Update shows that Update takes the missing creation
                // stamps from the stored row instead of writing null; the next context reads the
                // first creator back.
                lLohnart.AHIErsteller = null;
                AMADBLOLohnart.Update(lContext, lLohnart);
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // SelectOneNEU is read here in place of SelectOne and must return the same updated
                // row.
                AMAMOLOLohnart lLohnart = AMADBLOLohnart.SelectOneNEU(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1000 });
                Assert.Equal("Grundlohn", lLohnart.AMALABezeichnung);
                Assert.Equal(lErsteller, lLohnart.AHIErsteller);

                // Copy: the read wage type, cloned under a new number, is inserted beside it.
                AMAMOLOLohnart lKopie = lLohnart.DeepClone<AMAMOLOLohnart>();
                lKopie.AMALALohnartNr = 1001;
                AMADBLOLohnart.Insert(lContext, lKopie);
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // The list comes back ordered by wage type number, 1000 then 1001, and the copy
                // keeps the updated name "Grundlohn".
                Assert.Equal(new[] { 1000, 1001 }, AMADBLOLohnart.SelectAllIncludeNoTracking(lContext, 2024).Select(s => s.AMALALohnartNr));
                Assert.Equal("Grundlohn", AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1001 }).AMALABezeichnung);

                // An empty string means the delete went ahead; any other text is the reason it was
                // refused. The removal is stored only by the SaveChanges that follows.
                Assert.Equal(string.Empty, AMADBLOLohnart.Loeschen(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1001 }));
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                Assert.Null(AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1001 }));
                Assert.Single(AMADBLOLohnart.SelectAll(lContext, 2024));
            }
        }

        /// <summary>
        /// A wage type that another one uses as its basis is not deleted; the reason comes back.
        /// </summary>
        [Fact]
        public void Lohnart_Loeschen_InGebrauch_WirdVerweigert()
        {
            string lCS = MandantDatenbank();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMAMOLOLohnart lAbzug = Lohnart(5000, "AHV-Beitrag");
                lAbzug.AMALABerechnungsBasisLANr = 1000;
                // Wage type 5000 names 1000 as its calculation basis, so both go in with one
                // InsertList call and one save.
                AMADBLOLohnart.InsertList(lContext, new List<AMAMOLOLohnart> { Lohnart(1000, "Monatslohn"), lAbzug });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                string lMeldung = AMADBLOLohnart.Loeschen(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1000 });
                // SaveChanges is still called after the refusal, and the next context finds both
                // rows, which shows that a refused delete leaves nothing pending.
                lContext.SaveChanges();
                Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Lohnart_NichtLoeschen_LohnartBasis, lMeldung);
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                Assert.Equal(2, AMADBLOLohnart.SelectAll(lContext, 2024).Count);
            }
        }

        /// <summary>
        /// The wage type lists for the screens: active ones of the type and calculation type, a
        /// sub type when asked for, without the one being edited.
        /// </summary>
        [Fact]
        public void Lohnart_SelectAll_FiltertNachTypUndSubTyp()
        {
            string lCS = MandantDatenbank();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMAMOLOLohnart lAhv = Lohnart(5000, "AHV");
                lAhv.AMALALohnartTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege;
                lAhv.AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST;
                lAhv.AMALABerechnungsAutoGenSubTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.AHV;
                // Clone copies the type, calculation type, sub type and year of 5000, so each copy
                // differs only in the fields changed after it.
                AMAMOLOLohnart lAlv = lAhv.Clone<AMAMOLOLohnart>();
                lAlv.AMALALohnartNr = 5010;
                lAlv.AMALABerechnungsAutoGenSubTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.ALV;
                AMAMOLOLohnart lInaktiv = lAhv.Clone<AMAMOLOLohnart>();
                lInaktiv.AMALALohnartNr = 5020;
                // An inactive wage type with the same type fields as the others; it must not
                // appear in any of the lists below.
                lInaktiv.AMALAStatus = false;
                AMADBLOLohnart.InsertList(lContext, new List<AMAMOLOLohnart> { lAhv, lAlv, lInaktiv });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // The same type arguments with the last two set to 0 return both active entries,
                // 5000 and 5010, while inactive 5020 is left out.
                Assert.Equal(new[] { 5000, 5010 }, AMADBLOLohnart.SelectAll(lContext, 2024, 20, 6, 0, 0).Select(s => s.AMALALohnartNr));
                // A fourth argument of 2 narrows the contribution list to 5010 alone.
                Assert.Equal(new[] { 5010 }, AMADBLOLohnart.SelectAllBeitraege(lContext, 2024, 20, 6, 2, 0).Select(s => s.AMALALohnartNr));
                // Passing 5000 as the last argument leaves that wage type out, as the screen does
                // for the one being edited, so only 5010 remains.
                Assert.Equal(new[] { 5010 }, AMADBLOLohnart.SelectAll(lContext, 2024, 20, 6, 0, 5000).Select(s => s.AMALALohnartNr));
            }
        }

        /// <summary>
        /// Stores a payroll run for January 2024 (period 1, run 1) and one payslip row per tuple,
        /// each with the given employee ID and status. It saves at the end, so callers need not.
        /// </summary>
        private static void Lohnlauf(AOMandantLohnContextCore pContext, params (int MitarbeiterID, int Status)[] pAbrechnungen)
        {
            AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(pContext);
            lRepository.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar" });
            lRepository.Insert(new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1 });
            foreach ((int MitarbeiterID, int Status) lAbrechnung in pAbrechnungen)
            {
                lRepository.Insert(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lAbrechnung.MitarbeiterID, AMALMLohnabrechnungStatus = lAbrechnung.Status });
            }
            pContext.SaveChanges();
        }

        /// <summary>
        /// Employees get the next free ID, a nameless one is not written; an employee with payroll
        /// data is kept (the reason comes back), one without is deleted.
        /// </summary>
        [Fact]
        public void Mitarbeiter_EinfuegenLesen_LoeschenNurOhneLohndaten()
        {
            string lCS = MandantDatenbank();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // Employee 8 has no name and must not be written; the later count of 2 proves
                // this.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 7, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 8 });
                lContext.SaveChanges();
                // Each insert is saved before the next one. The test expects Anna to get ID 1 and
                // Beat ID 2, so employee 8 consumed no ID.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 9, AMAMIName = "Beispiel", AMAMIVorname = "Beat" });
                lContext.SaveChanges();
                // Employee 1 now has a payslip waiting for control, so employee 1 counts as having
                // payroll data.
                Lohnlauf(lContext, (1, (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend));
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                Assert.Equal(2, AMADBLOMitarbeiter.CheckExist(lContext));
                Assert.Equal("Beat", AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 }).AMAMIVorname);
                // The stored personnel numbers are 7 and 9, and the expected result is the larger
                // one.
                Assert.Equal(9, AMADBLOMitarbeiter.SelectPersonalNr(lContext));

                // Deleting employee 1 is refused because of the payslip, and the reason text comes
                // back; employee 2 has no payroll data and is deleted with an empty result.
                Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Mitarbeiter_InLohnabrechnnung_loeschen, AMADBLOMitarbeiter.Loeschen(lContext, AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 })));
                Assert.Equal(string.Empty, AMADBLOMitarbeiter.Loeschen(lContext, AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 })));
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                Assert.Equal("Anna", AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 }).AMAMIVorname);
                Assert.Null(AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 }));
            }
        }

        /// <summary>
        /// A payroll run counts its payslips by control status: still to be checked, already checked.
        /// </summary>
        [Fact]
        public void Lohnabrechnungen_ZaehlenNachKontrollstatus()
        {
            string lCS = MandantDatenbank();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster" });
                lContext.SaveChanges();
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 2, AMAMIName = "Beispiel" });
                lContext.SaveChanges();
                // Two payslips in the same run: employee 1 still waiting for control, employee 2
                // controlled and released for payment.
                Lohnlauf(lContext, (1, (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend),
                                   (2, (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolliertZahlungsfreigabe));
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMAMOLOLohndatenKopf lKopf = new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1 };
                // Counting by year, period and null gives the same pending count as the overload
                // that takes the run head; each count comes out as 1, and all payslips of the run
                // as 2.
                Assert.Equal(1, AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(lContext, 2024, 1, null));
                Assert.Equal(1, AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(lContext, lKopf));
                Assert.Equal(1, AMADBLOLohndatenMitarbeiter.CountBereitsKontrollierteLohnabrechnungen(lContext, lKopf));
                Assert.Equal(2, AMADBLOLohndatenMitarbeiter.CountAlleLohnabrechnungenEinesLohnlaufes(lContext, lKopf));
            }
        }

        /// <summary>
        /// A company account that an advance was paid from is only deactivated; an unused one is
        /// deleted.
        /// </summary>
        [Fact]
        public void FinanzInstitutKonto_Loeschen_MitVorschussNurDeaktiviert()
        {
            string lCS = MandantDatenbank();
            // The head office's bank master data comes from the system database.
            string lAltesSystem = AALGlobal.GLDatenbankSystemConnectionString;
            // Points the global system connection to a fresh System.sqlite in the same folder. It
            // is created empty, and the finally block restores the previous value even if an
            // assertion fails.
            AALGlobal.GLDatenbankSystemConnectionString = ConnectionString("System");
            using (AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                lRepository.DatabaseCreate();
            }
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    // The head office 9000 must exist before the accounts that reference it are
                    // inserted.
                    new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = 9000 });
                    lContext.SaveChanges();
                    // The test expects the first account to get ID 100001 and the second 100002,
                    // so each is saved before the next is inserted.
                    AMADBLOFinanzInstitutKonto.Insert(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIBCNrHauptsitz = 9000, AMAFIKArtFinanzInstitutKonto = (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar, AMAFIKAktiv = true });
                    lContext.SaveChanges();
                    AMADBLOFinanzInstitutKonto.Insert(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIBCNrHauptsitz = 9000, AMAFIKArtFinanzInstitutKonto = (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto, AMAFIKAktiv = true });
                    lContext.SaveChanges();
                    AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster" });
                    lContext.SaveChanges();
                    // An advance of 500 paid out of account 100001; this makes that account count
                    // as used.
                    AMADBLOMitarbeiterVorschuss.Insert(lContext, new AMAMOLOMitarbeiterVorschuss { AMAMIMitarbeiterID = 1, AMAFIKID = 100001, AMAMVVorschussTyp = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss, AMAMVBetrag = 500m });
                    lContext.SaveChanges();
                }

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    // Both deletes go through the same call; the outcome is decided by the data.
                    // The used account stays with AMAFIKAktiv false, and the unused one
                    // disappears.
                    AMADBLOFinanzInstitutKonto.Loeschen(lContext, AMADBLOFinanzInstitutKonto.SelectOne(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIKID = 100001 }));
                    AMADBLOFinanzInstitutKonto.Loeschen(lContext, AMADBLOFinanzInstitutKonto.SelectOne(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIKID = 100002 }));
                    lContext.SaveChanges();
                }

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    Assert.False(AMADBLOFinanzInstitutKonto.SelectOne(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIKID = 100001 }).AMAFIKAktiv);
                    Assert.Null(AMADBLOFinanzInstitutKonto.SelectOne(lContext, new AMAMOLOFinanzInstitutKonto { AMAFIKID = 100002 }));
                }
            }
            finally
            {
                AALGlobal.GLDatenbankSystemConnectionString = lAltesSystem;
            }
        }
        /// <summary>
        /// The newest run of a year is the highest run of its latest period, and a payslip's
        /// period key is the year followed by the period, November 2024 giving 202411.
        /// </summary>
        [Fact]
        public void NeusterLohnlauf_HoechsterLauf_JahrMonatIDNovember()
        {
            string lCS = MandantDatenbank();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster" });
                lContext.SaveChanges();
                AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(lContext);
                // November is stored as period 11 of 2024 with runs 1 and 2. Only run 1 gets a
                // payslip, so run 2 is the newest although it has no payslips.
                lRepository.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 11, AMAAPBezeichnungDE = "November" });
                lRepository.Insert(new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 11, AMALKLaufNr = 1 });
                lRepository.Insert(new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 11, AMALKLaufNr = 2 });
                lRepository.Insert(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 11, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1 });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // The newest run is the highest run number of the latest period, here 2.
                Assert.Equal(2, AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(lContext, 2024, true).AMALKLaufNr);
                // The payslip's period key is year times 100 plus period: 2024 × 100 + 11 =
                // 202411. The single payslip is reached through its run head and period.
                Assert.Equal(202411, Assert.Single(AMADBLOLohndatenMitarbeiter.SelectAllInklVJ(lContext, 2023, 2024, 1)).LohndatenKopf.Periode.JahrMonatID);
            }
        }
        /// <summary>
        /// The same code path on MariaDB (the program's DB system 3, through Pomelo): the client
        /// database is created from nothing and an employee written through the DB class reads
        /// back. GALNELOR_MARIADB holds the server's connection string without a database
        /// (.ci/run starts MariaDB on 127.0.0.1 and sets it).
        /// </summary>
        [MariaDbFact]
        public void MandantDatenbank_AufMariaDb_MitarbeiterLiestZurueck()
        {
            // The variable ends with the server part only; a trailing semicolon is trimmed before
            // the database is added. A random 12-character name gives each run its own database.
            // The variable cannot be null here, because the attribute skips the test when it is
            // not set.
            string lCS = Environment.GetEnvironmentVariable("GALNELOR_MARIADB").TrimEnd(';') + ";Database=galnelor_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // Switches the program to MariaDB for this test only; Dispose restores the earlier
            // value.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.MYSQ).ToString();
            try
            {
                using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(lCS))
                {
                    lRepository.DatabaseCreate();
                    Assert.True(lRepository.TableExist<AMAMOLOMitarbeiter>());
                }

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 7, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                    lContext.SaveChanges();
                }

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    Assert.Equal("Anna", AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 }).AMAMIVorname);
                }
            }
            finally
            {
                // Drops the test database on the server whether the test passed or failed, so runs
                // leave no databases behind.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
                {
                    lContext.Database.EnsureDeleted();
                }
            }
        }

        /// <summary>
        /// The paged Select of the application and system repositories sorts before it skips and
        /// takes: page 2 of two rows, by name, holds the third and fourth names.
        /// </summary>
        [Fact]
        public void Repositories_SelectSeite_SortiertVorDemBlaettern()
        {
            string lCS = ConnectionString("ApplikationSeite");
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(lCS))
            {
                lRepository.DatabaseCreate();
            }
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(lCS))
            {
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 1, AAPMAName = "Delta AG" });
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 2, AAPMAName = "Alpha AG" });
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 3, AAPMAName = "Gamma AG" });
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 4, AAPMAName = "Beta AG" });
                lContext.SaveChanges();
            }
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(lCS))
            {
                // Sorted by name the four clients are Alpha, Beta, Delta and Gamma. With the
                // arguments 2, 2 the second page of two rows holds Delta AG and Gamma AG. Paging
                // before sorting would give rows by insertion order instead.
                Assert.Equal(new[] { "Delta AG", "Gamma AG" }, new AOApplikationRepositoryCore(lContext).Select<AAPMOMandant>(w => true, o => o.AAPMAName, 2, 2).Select(s => s.AAPMAName));
            }

            lCS = ConnectionString("SystemSeite");
            using (AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(lCS))
            {
                lRepository.DatabaseCreate();
            }
            using (AOSystemContextCore lContext = new AOSystemContextCore(lCS))
            {
                ASYDBKantone.Insert(lContext, new ASYMOKantone { ASYKAKantonCode = "SG", ASYKABezeichnungDE = "St. Gallen" });
                ASYDBKantone.Insert(lContext, new ASYMOKantone { ASYKAKantonCode = "SH", ASYKABezeichnungDE = "Schaffhausen" });
                ASYDBKantone.Insert(lContext, new ASYMOKantone { ASYKAKantonCode = "SO", ASYKABezeichnungDE = "Solothurn" });
                ASYDBKantone.Insert(lContext, new ASYMOKantone { ASYKAKantonCode = "SZ", ASYKABezeichnungDE = "Schwyz" });
                lContext.SaveChanges();
            }
            using (AOSystemContextCore lContext = new AOSystemContextCore(lCS))
            {
                // Sorted by German name the order is Schaffhausen, Schwyz, Solothurn and St.
                // Gallen, so the second page of two holds SO and SG.
                Assert.Equal(new[] { "SO", "SG" }, new AOSystemRepositoryCore(lContext).Select<ASYMOKantone>(w => true, o => o.ASYKABezeichnungDE, 2, 2).Select(s => s.ASYKAKantonCode));
            }
        }

        /// <summary>
        /// A created voucher is deleted; deleting it a second time fails on save, and that failure
        /// reaches the caller instead of being swallowed.
        /// </summary>
        [Fact]
        public void Buchungsbeleg_Loeschen_FehlerErreichtAufrufer()
        {
            string lCS = MandantDatenbank();
            // This object is never handed to a context itself; each step passes a fresh Clone, so
            // every context gets its own untracked instance of the same voucher.
            AMAMOLOBuchungsbeleg lBeleg = new AMAMOLOBuchungsbeleg { AMABBBelegID = 1, AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt };
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                new AOMandantRepositoryCore(lContext).Insert(lBeleg.Clone<AMAMOLOBuchungsbeleg>());
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // No SaveChanges follows this call, yet the next context must fail the same
                // delete. So Loeschen saves on its own, and Flag reports success.
                Assert.True(AMADBLOBuchungsbeleg.Loeschen(lContext, lBeleg.Clone<AMAMOLOBuchungsbeleg>()).Flag);
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(lCS))
            {
                // The row is gone, so saving the second delete fails. ThrowsAny also accepts types
                // derived from DbUpdateException, so the test passes for any such failure as long
                // as it reaches this caller.
                Assert.ThrowsAny<Microsoft.EntityFrameworkCore.DbUpdateException>(() => AMADBLOBuchungsbeleg.Loeschen(lContext, lBeleg.Clone<AMAMOLOBuchungsbeleg>()));
            }
        }
    }

    /// <summary>A test that needs the MariaDB server that .ci/run starts; skipped without it.</summary>
    public sealed class MariaDbFactAttribute : FactAttribute
    {
        /// <summary>
        /// Setting Skip makes xUnit report the test as skipped instead of running it. The check
        /// happens when the attribute is built, so an unset or empty variable never reaches the
        /// test body.
        /// </summary>
        public MariaDbFactAttribute()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GALNELOR_MARIADB")))
            {
                Skip = "GALNELOR_MARIADB is not set (no MariaDB server)";
            }
        }
    }
}
