/*
 * Tests the ledger periods and the chart-of-accounts import against a SQLite client database that
 * each test instance creates in its own temp folder. The constructor saves AALGlobal's database
 * system and client connection string, points them at the new file and creates the schema; Dispose
 * puts the saved values back, releases pooled connections and deletes the folder. Because these
 * statics are shared, the class belongs to the "AALGlobal" collection, so xUnit does not run it in
 * parallel with other classes of that collection. The import test builds real password-protected
 * Kpl_*.zip archives and runs them through the reader and the wizard's first page before writing
 * what the processing page would write.
 */
using System.Text;
using GalneLor.Datenbank;
using GalneLor.Fibu;
using GalneLor.Global;
using GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001;
using GalneLor.Model;
using Microsoft.Data.Sqlite;
using Xunit;
using static GalneLor.Fibu.AOFIStrukturen;

namespace GalneLor.Tests
{
    /// <summary>
    /// GalneLor.Fibu on a SQLite client database in a temp folder: the bookkeeping periods and the
    /// chart of accounts brought in from the ledger's Kpl_*.zip.
    /// </summary>
    [Collection("AALGlobal")]
    public class FibuTests : IDisposable
    {
        // The password AOFITools.GetKontenplanFromFibu opens the ledger's archive with.
        private const string KPL_PASSWORT = "<ZIP_PASSWORD>";

        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own folder and database
        /// file.
        /// </summary>
        private readonly string mOrdner;
        /// <summary>
        /// The saved globals are restored in Dispose so tests of other classes see their own
        /// settings again.
        /// </summary>
        private readonly string mAltesDatenbankSystem;
        private readonly string mAlterConnectionString;

        public FibuTests()
        {
            mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorFibuTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mOrdner);
            mAltesDatenbankSystem = AALGlobal.GLDatenbankSystem;
            mAlterConnectionString = AALGlobal.GLDatenbankMandantConnectionString;
            // The system setting holds the enum's numeric value as a string.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            // ReadWriteCreate lets SQLite create the file, and ForeignKeys makes it enforce the
            // schema's foreign keys.
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite"), Mode = SqliteOpenMode.ReadWriteCreate, ForeignKeys = true }.ToString();
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The schema must exist before any test opens a context on the file.
                lRepository.DatabaseCreate();
            }
        }

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesDatenbankSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterConnectionString;
            // Pooled connections keep the file open; clearing the pools first lets
            // Directory.Delete remove it, and a remaining IOException is swallowed so clean-up
            // cannot fail a passed test.
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Inserts a period covering the whole calendar year in its own context and saves it;
        /// callers read the period ID from the returned object after that save.
        /// </summary>
        private static AMAMOFIPeriode PeriodeEinfuegen(string pBezeichnung, int pJahr)
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOFIPeriode lPeriode = AMADBFIPeriode.Insert(lContext, new AMAMOFIPeriode { AMAPEBezeichnung = pBezeichnung, AMAPEDatumVon = new DateTime(pJahr, 1, 1), AMAPEDatumBis = new DateTime(pJahr, 12, 31) });
                lContext.SaveChanges();
                return lPeriode;
            }
        }

        // The list view models wrap each row with a WPF image (AFIStrukPeriode, AFIStrukKonten), which
        // cannot load here: the tests go through the DB calls those view models make.

        [Fact]
        public void Periode_hinzugefuegt_undGeloescht()
        {
            PeriodeEinfuegen("GJ 2023", 2023);
            AMAMOFIPeriode lNeu = PeriodeEinfuegen("GJ 2024", 2024);
            // In the fresh database the first inserted period has ID 1, so the second has ID 2.
            Assert.Equal(2, lNeu.AMAPEPeriodeID);

            // PeriodeLoeschenExecute: the period read again, deleted, saved; the list read again.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.Equal(2, AMADBFIPeriode.SelectAll(lContext).Count);
                AMAMOFIPeriode lPeriodeDB = AMADBFIPeriode.SelectOne(lContext, lNeu);
                Assert.Equal("GJ 2024", lPeriodeDB.AMAPEBezeichnung);
                // An empty Message is the success result of Loeschen; the row leaves the database
                // only with the following SaveChanges.
                Assert.Equal(string.Empty, AMADBFIPeriode.Loeschen(lContext, lPeriodeDB).Message);
                lContext.SaveChanges();
            }
            // A new context reads from the database, not from entities the first context still
            // tracks.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.Equal("GJ 2023", Assert.Single(AMADBFIPeriode.SelectAll(lContext)).AMAPEBezeichnung);
                // SelectOne for the deleted period yields null rather than throwing.
                Assert.Null(AMADBFIPeriode.SelectOne(lContext, lNeu));
            }
        }

        /// <summary>
        /// Three accounts for period 2024, named "GJ 2024" and ending 31.12.2024; the import test
        /// expects exactly these counts and dates.
        /// </summary>
        private static Document Kontenplan()
        {
            Document lDocument = new Document();
            lDocument.Header = new DocumentHeader { Version = 1, ErstellDatum = new DateTime(2024, 12, 1, 10, 0, 0), PeriodeVon = new DateTime(2024, 1, 1), PeriodeBis = new DateTime(2024, 12, 31), PeriodeBezeichnung = "GJ 2024" };
            lDocument.Kontenplan.Add(new DocumentKonto { KtoNr = 1000, KtoName = "Kasse", IsoWc = "CHF", KtoTyp = 1, Status = 1 });
            lDocument.Kontenplan.Add(new DocumentKonto { KtoNr = 1020, KtoName = "Bank", IsoWc = "CHF", KtoTyp = 1, Status = 1, MwKv = 1.5m });
            lDocument.Kontenplan.Add(new DocumentKonto { KtoNr = 5000, KtoName = "Lohnaufwand", IsoWc = "CHF", KtoTyp = 4, Status = 1 });
            return lDocument;
        }

        /// <summary>
        /// Serializes the chart above to Kontenplan.xml inside a zip protected with the given
        /// password, through the same routine the program uses, and fails the test if that routine
        /// reports an error.
        /// </summary>
        private static string KplZip(string pOrdner, string pName, string pPasswort)
        {
            string lZip = Path.Combine(pOrdner, pName);
            AALStrukError lError = AALGlobal.ZipCreateDatenSicherungsDatei(new AALStrukZipFileMitInfoStream
            {
                ZipDateiName = lZip,
                DateiNameInfoImZip = string.Empty,
                DateiNameDatenImZip = "Kontenplan.xml",
                FileStreamDaten = new MemoryStream(Encoding.UTF8.GetBytes(Kontenplan().Serialize())),
                Kommentar = "Kontenplan",
                Passwort = pPasswort,
            });
            Assert.False(lError.Error == true, lError.Message);
            return lZip;
        }

        [Fact]
        public void Kontenplan_ausKplZip_gelesen_falschesKennwortAbgewiesen_undImportiert()
        {
            // The archives go into the interface subfolder of mOrdner, which the wizard searches
            // when ZielVerzeichnis is mOrdner.
            string lSchnittstelle = Path.Combine(mOrdner, AALGlobal.GLFibuSchnittstelleUnterVerzeichnisFibuToLohn);
            Directory.CreateDirectory(lSchnittstelle);
            string lGut = KplZip(lSchnittstelle, "Kpl_2024.zip", KPL_PASSWORT);
            // An archive with another password, which GetKontenplanFromFibu cannot open and
            // answers with null.
            KplZip(lSchnittstelle, "Kpl_Fremd.zip", "falsch");

            Document lDocument = AOFITools.GetKontenplanFromFibu(lGut);
            Assert.Equal(3, lDocument.Kontenplan.Count);
            Assert.Equal("GJ 2024", lDocument.Header.PeriodeBezeichnung);
            Assert.Null(AOFITools.GetKontenplanFromFibu(Path.Combine(lSchnittstelle, "Kpl_Fremd.zip")));

            // The wizard's first page lists both archives of the interface folder: the one it cannot
            // open is marked and cannot be imported.
            UCKontenImportGrunddatenViewModel lGrunddaten = new UCKontenImportGrunddatenViewModel();
            lGrunddaten.ZielVerzeichnis = mOrdner;
            lGrunddaten.KontenplanDateienLesen();
            Assert.Equal(2, lGrunddaten.ListKontenplanImportDatein.Count);
            // The two listed files are told apart by their path, since their order in the list is
            // not relied on.
            AFIStrukKontenImportDateien lDatei = lGrunddaten.ListKontenplanImportDatein.Single(s => s.VerzeichnisUndDateiName == lGut);
            AFIStrukKontenImportDateien lFremd = lGrunddaten.ListKontenplanImportDatein.Single(s => s.VerzeichnisUndDateiName != lGut);
            Assert.True(lFremd.StrukError.Error);
            Assert.Null(lFremd.XMLDocument);
            Assert.Equal(3, lDatei.AnzahlKonten);
            Assert.Equal(new DateTime(2024, 12, 31), lDatei.PeriodenEnde);
            lGrunddaten.ListKontenplanImportDateinMultiSelected.Add(lFremd);
            // An unreadable archive among the selected files blocks the step to the next page;
            // with only the readable one selected it is allowed.
            Assert.False(lGrunddaten.CanNext);
            lGrunddaten.ListKontenplanImportDateinMultiSelected.Remove(lFremd);
            lGrunddaten.ListKontenplanImportDateinMultiSelected.Add(lDatei);
            Assert.True(lGrunddaten.CanNext);

            // What the processing page writes for the selected file (its view model holds WPF types
            // and cannot load here): the file's period, then its accounts.
            int lPeriodeID;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The period comes from the archive header: "GJ 2024", 1.1.2024 to 31.12.2024.
                lPeriodeID = AMADBFIPeriode.Insert(lContext, new AMAMOFIPeriode { AMAPEBezeichnung = lDatei.PeriodenBezeichnung, AMAPEDatumVon = lDatei.PeriodenStart, AMAPEDatumBis = lDatei.PeriodenEnde }).AMAPEPeriodeID;
                lContext.SaveChanges();
                // Account numbers become strings ("1000"); only number, name and currency are
                // written per account.
                AMADBFIKontoplan.InsertList(lContext, lDatei.XMLDocument.Kontenplan.Select(s => new AMAMOFIKontoplan { AMAPEPeriodeID = lPeriodeID, AMAKPKontoNr = s.KtoNr.ToString(), AMAKPBezeichnung = s.KtoName, AMAKPWrgISOCode = s.IsoWc }).ToList());
                lContext.SaveChanges();
                // Looking the period up by its exact from and to dates finds the period just
                // inserted.
                Assert.Equal(lPeriodeID, AMADBFIPeriode.SelectOneAnhandVonBisDatum(lContext, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)).AMAPEPeriodeID);
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Sorted, so the assertion does not depend on the order SelectAll returns.
                Assert.Equal(new[] { "1000", "1020", "5000" }, AMADBFIKontoplan.SelectAll(lContext, lPeriodeID).Select(s => s.AMAKPKontoNr).OrderBy(o => o));
                // Rows are filtered by period: an ID without rows gives an empty list.
                Assert.Empty(AMADBFIKontoplan.SelectAll(lContext, lPeriodeID + 1));
            }
        }
    }
}
