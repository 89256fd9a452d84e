/*
 * Entity Framework Core context for the payroll database, with one DbSet per table and a few
 * finance-ledger tables at the end. The database provider is chosen in OnConfiguring from the
 * global AALGlobal.GLDatenbankSystemEnum setting and the stored connection string. OnModelCreating
 * then declares the composite primary keys, named indexes and foreign keys, many of which reuse
 * leading key columns such as year, period and run number. OnModelCreating reads the provider
 * chosen in OnConfiguring and, for SQLite only, maps every decimal property to double. Automatic
 * change detection is switched off in the string constructor, and a static helper opens the
 * underlying connection and logs any failure instead of throwing it.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using EFCore.BulkExtensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;


namespace GalneLor.Datenbank
{
    /// <summary>
    /// Repräsentiert die DB für die Lohnbuchhaltung
    /// </summary>
    public class AOMandantLohnContextCore : DbContext
    {
        /// <summary>
        /// Verbindungsstring zur Datenbank
        /// </summary>
        private readonly string connectionString;

        #region "Lohn - Parameter"

        /// <summary>
        /// By EF Core convention, each DbSet property name is the default table name for its entity
        /// unless the entity class maps it otherwise, so renaming a property here can rename the
        /// table in the next migration.
        /// </summary>
        public DbSet<AMAMOParameter> AMAMOParameter { get; set; }
        public DbSet<AMAMOMandantEMailAdresse> AMAMOMandantEMailAdresse { get; set; }
        public DbSet<AMAMOMandantEMailVorlage> AMAMOMandantEMailVorlage { get; set; }
        public DbSet<AMAMOLOSprache> AMAMOLOSprache { get; set; }

        public DbSet<AMAMOLOReport> AMAMOLOReport { get; set; }


        public DbSet<AMAMOLOFinanzInstitut> AMAMOLOFinanzInstitut { get; set; }

        public DbSet<AMAMOLOFinanzInstitutKonto> AMAMOLOFinanzInstitutKonto { get; set; }

        public DbSet<AMAMOLOFinanzInstitutVertrag> AMAMOLOFinanzInstitutVertrag { get; set; }

        public DbSet<AMAMOLOZahlungsAuftrag> AMAMOLOZahlungsAuftrag { get; set; }

        /// <summary>
        /// The property name differs from its entity type AMAMOLOZahlungsAuftragStorno. LINQ
        /// queries use AMAMOLOAuszahlungStorno, and by convention so does the default table name.
        /// </summary>
        public DbSet<AMAMOLOZahlungsAuftragStorno> AMAMOLOAuszahlungStorno { get; set; }


        /// <summary>
        /// The key of AMAMOLOKalenderjahr is not set in OnModelCreating, so EF Core finds it by its
        /// own conventions or attributes. Most tables below carry AMAKJJahr as their leading key
        /// column.
        /// </summary>
        public DbSet<AMAMOLOKalenderjahr> AMAMOLOKalenderjahr { get; set; }

        /// <summary>
        /// Keyed by (AMAKJJahr, AMAAPPeriodeID). AMAMOLOLohndatenKopf points here through a
        /// required foreign key on the same two columns.
        /// </summary>
        public DbSet<AMAMOLOAbrechnungsPeriode> AMAMOLOAbrechnungsPeriode { get; set; }

        public DbSet<AMAMOLOKontoplanDritte> AMAMOLOKontoplanDritte { get; set; }

        public DbSet<AMAMOLOUmrechnungsKurs> AMAMOLOUmrechnungsKurs { get; set; }

        public DbSet<AMAMOLOAbteilung> AMAMOLOAbteilung { get; set; }
        public DbSet<AMAMOLOGruppe> AMAMOLOGruppe { get; set; }



        /// <summary>
        /// Keyed by (AMAKJJahr, AMALALohnartNr), so the same wage number can exist once per year.
        /// AMAMOLOLohnartSprache adds AMASPCode to that key to hold one row per language code.
        /// </summary>
        public DbSet<AMAMOLOLohnart> AMAMOLOLohnart { get; set; }

        public DbSet<AMAMOLOLohnartSprache> AMAMOLOLohnartSprache { get; set; }




        public DbSet<AMAMOLOMandantLohn> AMAMOLOMandantLohn { get; set; }

        public DbSet<AMAMOLOMandantArbeitsstaette> AMAMOLOMandantArbeitsstaette { get; set; }

        public DbSet<AMAMOLOMandantArbeitsstaetteDetail> AMAMOLOMandantArbeitsstaetteDetail { get; set; }

        public DbSet<AMAMOLOMandantVorerfassungLA> AMAMOLOMandantVorerfassungLA { get; set; }
        public DbSet<AMAMOLOMandantQST> AMAMOLOMandantQST { get; set; }

        public DbSet<AMAMOLOQSTKorrektur> AMAMOLOQSTKorrektur { get; set; }

        public DbSet<AMAMOLOQSTKorrekturDetail> AMAMOLOQSTKorrekturDetail { get; set; }




        /// <summary>
        /// Keyed by (AMAKJJahr, AMAVEVersicherungID). The Lohndaten Basen and VersicherungHL tables
        /// reference it through those two columns.
        /// </summary>
        public DbSet<AMAMOLOVersicherung> AMAMOLOVersicherung { get; set; }

        /// <summary>
        /// Keyed by (AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID).
        /// AMAMOLOVersicherungDetailBVG extends this key by one more column.
        /// </summary>
        public DbSet<AMAMOLOVersicherungDetail> AMAMOLOVersicherungDetail { get; set; }

        public DbSet<AMAMOLOVersicherungDetailBVG> AMAMOLOVersicherungDetailBVG { get; set; }

        public DbSet<AMAMOLOVersicherungFAKAnsatz> AMAMOLOVersicherungFAKAnsatz { get; set; }

        
        public DbSet<AMAMOLOBuchungsbeleg> AMAMOLOBuchungsbeleg { get; set; }

        /// <summary>
        /// Keyed by (AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr), so one period can hold several runs.
        /// Every AMAMOLOLohndaten* table except BasenNachAustrittEroeffnung starts its key with
        /// these three columns.
        /// </summary>
        public DbSet<AMAMOLOLohndatenKopf> AMAMOLOLohndatenKopf { get; set; }


        public DbSet<AMAMOLOMitarbeiter> AMAMOLOMitarbeiter { get; set; }

        public DbSet<AMAMOLOBuchungsbelegDetail> AMAMOLOBuchungsbelegDetail { get; set; }

        public DbSet<AMAMOLOMitarbeiterLohnjahr> AMAMOLOMitarbeiterLohnjahr { get; set; }
        public DbSet<AMAMOLOMitarbeiterQST> AMAMOLOMitarbeiterQST { get; set; }
        public DbSet<AMAMOLOMitarbeiterEinAustritt> AMAMOLOMitarbeiterEinAustritt { get; set; }
        public DbSet<AMAMOLOMitarbeiterKind> AMAMOLOMitarbeiterKind { get; set; }
        public DbSet<AMAMOLOMitarbeiterQSTKind> AMAMOLOMitarbeiterQSTKind { get; set; }
        public DbSet<AMAMOLOMitarbeiterLA> AMAMOLOMitarbeiterLA { get; set; }
        public DbSet<AMAMOLOMitarbeiterVersicherung> AMAMOLOMitarbeiterVersicherung { get; set; }
        public DbSet<AMAMOLOMitarbeiterAuszahlung> AMAMOLOMitarbeiterAuszahlung { get; set; }
        public DbSet<AMAMOLOMitarbeiterVorschuss> AMAMOLOMitarbeiterVorschuss { get; set; }

        public DbSet<AMAMOLOAufgabe> AMAMOLOAufgabe { get; set; }

        public DbSet<AMAMOLOVorerfassungLA> AMAMOLOVorerfassungLA { get; set; }

        /// <summary>
        /// Keyed by the run key plus AMAMIMitarbeiterID. The Versicherung, Auszahlung, LAKind and
        /// LAVorschuss rows reference it through those four columns.
        /// </summary>
        public DbSet<AMAMOLOLohndatenMitarbeiter> AMAMOLOLohndatenMitarbeiter { get; set; }

        public DbSet<AMAMOLOLohndatenMitarbeiterVersicherung> AMAMOLOLohndatenMitarbeiterVersicherung { get; set; }
        public DbSet<AMAMOLOLohndatenMitarbeiterAuszahlung> AMAMOLOLohndatenMitarbeiterAuszahlung { get; set; }
        public DbSet<AMAMOLOLohndatenVersicherungHL> AMAMOLOLohndatenVersicherungHL { get; set; }
        public DbSet<AMAMOLOLohndatenLA> AMAMOLOLohndatenLA { get; set; }
        public DbSet<AMAMOLOLohndatenLAKind> AMAMOLOLohndatenLAKind { get; set; }
        public DbSet<AMAMOLOLohndatenLAVorschuss> AMAMOLOLohndatenLAVorschuss { get; set; }
        public DbSet<AMAMOLOLohndatenBasen> AMAMOLOLohndatenBasen { get; set; }
        public DbSet<AMAMOLOLohndatenBasenNachAustritt> AMAMOLOLohndatenBasenNachAustritt { get; set; }
        public DbSet<AMAMOLOLohndatenBasenNachAustrittEroeffnung> AMAMOLOLohndatenBasenNachAustrittEroeffnung { get; set; }
        public DbSet<AMAMOLOLohndatenQST> AMAMOLOLohndatenQST { get; set; }


        #endregion

        #region "Transmitter"

        /// <summary>
        /// The transmitter job tables share the key prefix (AMAKJJahr, AMATKJobID). Institution and
        /// message rows extend that prefix with their own ID columns.
        /// </summary>
        public DbSet<AMAMOLOTransmitterKonfiguration> AMAMOLOTransmitterKonfiguration { get; set; }

        public DbSet<AMAMOLOTransmitterJobKopf> AMAMOLOTransmitterJobKopf { get; set; }
        public DbSet<AMAMOLOTransmitterJobInstitution> AMAMOLOTransmitterJobInstitution { get; set; }
        public DbSet<AMAMOLOTransmitterJobInstQSTResultPers> AMAMOLOTransmitterJobInstQSTResultPers { get; set; }
        public DbSet<AMAMOLOTransmitterJobDetail> AMAMOLOTransmitterJobDetail { get; set; }
        public DbSet<AMAMOLOTransmitterJobKopfMeldung> AMAMOLOTransmitterJobKopfMeldung { get; set; }
        public DbSet<AMAMOLOTransmitterJobInstitutionMeldung> AMAMOLOTransmitterJobInstitutionMeldung { get; set; }




        #endregion

        public DbSet<AMAMOLOValidierungCancel> AMAMOLOValidierungCancel { get; set; }

        // Fiblu Mandant

        public DbSet<AMAMOFIPeriode> AMAMOFIPeriode { get; set; }

        /// <summary>
        /// Keyed by (AMAPEPeriodeID, AMAKPKontoNr), so the account plan is stored separately for
        /// each finance period.
        /// </summary>
        public DbSet<AMAMOFIKontoplan> AMAMOFIKontoplan { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="connectionString">Verbindungsstring zur Datenbank</param>
        public AOMandantLohnContextCore(string connectionString)
        {
            // Only OnConfiguring reads this value. The parameterless constructor leaves it
            // unassigned.
            this.connectionString = connectionString;

            // With this off, SaveChanges does not scan tracked entities for changes, because EF
            // Core only calls DetectChanges automatically while this flag is true. Property edits
            // on tracked entities are not saved unless the caller runs ChangeTracker.DetectChanges
            // or sets the entry state, for example through Update. Add and Remove still set the
            // state themselves.
            ChangeTracker.AutoDetectChangesEnabled = false;



        }

        /// <summary>
        /// Konfiguriert die Datenbankverbindung
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The global enum is converted to Int16 and compared against int case labels. If the
            // enum's underlying value is outside the Int16 range, Convert throws
            // OverflowException. A value that matches no case falls through without selecting a
            // provider.
            switch (Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum))
            {
                // LOCAL configures no provider here. The context then works only if the builder
                // already has a provider; otherwise EF Core raises an error the first time the
                // context is used.
                case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:// Local
                    break;
                case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:// SQL SERVER
                    // The IsConfigured check keeps any provider already set on the builder, so the
                    // connection string here is applied only when nothing else configured the
                    // context.
                    if (!optionsBuilder.IsConfigured)
                    {
                        optionsBuilder.UseSqlServer(connectionString);
                    }
                    break;
                case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:// MySQL

                    if (!optionsBuilder.IsConfigured)
                    {
                        // ServerVersion.AutoDetect opens a connection to the MySQL server to read
                        // its version. Configuring the context therefore needs a reachable server
                        // with a valid connection string, not just a well-formed one.
                        optionsBuilder.UseMySql(connectionString, ServerVersion.AutoDetect(connectionString));
                    }
                    break;
                case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:// SQLITE
                    if (!optionsBuilder.IsConfigured)
                    {
                        optionsBuilder.UseSqlite(connectionString);
                    }
                    break;


            }

            // The base call comes after the provider is set, so Database.ProviderName in
            // OnModelCreating reflects the case chosen above.
            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AOMandantLohnContextCore()
        {

        }

        /// <summary>
        /// Abfangen Datenbankmigration
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {


            //Primary Key Mehrfachspalten

            //AMAMOFIKontoplan
            modelBuilder.Entity<AMAMOFIKontoplan>().HasKey(c => new { c.AMAPEPeriodeID, c.AMAKPKontoNr });

            //AMAMOLOBuchungsbelegDetail
            modelBuilder.Entity<AMAMOLOBuchungsbelegDetail>().HasKey(c => new { c.AMABBBelegID, c.AMABBDID });

            //AMAMOLOFinanzInstitutVertrag
            modelBuilder.Entity<AMAMOLOFinanzInstitutVertrag>().HasKey(c => new { c.AMAFIBCNrHauptsitz, c.AMAFIVID });

            //AMAMOLOAbrechnungsPeriode
            modelBuilder.Entity<AMAMOLOAbrechnungsPeriode>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID });

            //AMAMOLOKontoplanDritte
            modelBuilder.Entity<AMAMOLOKontoplanDritte>().HasKey(c => new { c.AMAKJJahr, c.AMAKPDKontoNr });

            //AMAMOLOLohnart
            modelBuilder.Entity<AMAMOLOLohnart>().HasKey(c => new { c.AMAKJJahr, c.AMALALohnartNr });

            //AMAMOLOLohnartSprache
            modelBuilder.Entity<AMAMOLOLohnartSprache>().HasKey(c => new { c.AMAKJJahr, c.AMALALohnartNr, c.AMASPCode });

            //AMAMOLOLohndatenBasen
            modelBuilder.Entity<AMAMOLOLohndatenBasen>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALBBasenLaufNr });

            //AMAMOLOLohndatenBasenNachAustritt
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustritt>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALNBasenLaufNr });

            //AMAMOLOLohndatenBasenNachAustrittEroeffnung
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustrittEroeffnung>().HasKey(c => new { c.AMAKJJahr, c.AMAMIMitarbeiterID, c.AMALEBasenEroeffnungLaufNr });

            //AMAMOLOLohndatenKopf
            modelBuilder.Entity<AMAMOLOLohndatenKopf>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr });

            //AMAMOLOLohndatenLA
            modelBuilder.Entity<AMAMOLOLohndatenLA>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr });

            //AMAMOLOLohndatenLAKind
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr, c.AMAMKKindID });

            //AMAMOLOLohndatenLAVorschuss
            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr, c.AMAMVVorschussID });

            //AMAMOLOLohndatenMitarbeiter
            modelBuilder.Entity<AMAMOLOLohndatenMitarbeiter>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID });

            //AMAMOLOLohndatenMitarbeiterAuszahlung
            modelBuilder.Entity<AMAMOLOLohndatenMitarbeiterAuszahlung>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALMAID });

            //AMAMOLOLohndatenMitarbeiterVersicherung
            modelBuilder.Entity<AMAMOLOLohndatenMitarbeiterVersicherung>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMAVEJahr, c.AMAVEVersicherungID, c.AMAVEDVersicherungDetailID });

            //AMAMOLOLohndatenQST
            modelBuilder.Entity<AMAMOLOLohndatenQST>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALAQSTLaufNr });

            //AMAMOLOLohndatenVersicherungHL
            modelBuilder.Entity<AMAMOLOLohndatenVersicherungHL>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr });

            //AMAMOLOMitarbeiterLohnjahr
            modelBuilder.Entity<AMAMOLOMitarbeiterLohnjahr>().HasKey(c => new { c.AMAKJJahr, c.AMAMIMitarbeiterID });

            //AMAMOLOMitarbeiterAuszahlung
            modelBuilder.Entity<AMAMOLOMitarbeiterAuszahlung>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAMAAuszahlungsID });

            //AMAMOLOMitarbeiterEinAustritt
            modelBuilder.Entity<AMAMOLOMitarbeiterEinAustritt>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAAEEinAustrittID });

            //AMAMOLOMitarbeiterKind
            modelBuilder.Entity<AMAMOLOMitarbeiterKind>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAMKKindID });

            //AMAMOLOMitarbeiterLA
            modelBuilder.Entity<AMAMOLOMitarbeiterLA>().HasKey(c => new { c.AMAKJJahr, c.AMAMIMitarbeiterID, c.AMALALohnartNr });

            //AMAMOLOMitarbeiterQST
            modelBuilder.Entity<AMAMOLOMitarbeiterQST>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAMQQSTID });

            //AMAMOLOMitarbeiterQSTKind
            modelBuilder.Entity<AMAMOLOMitarbeiterQSTKind>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAMQQSTID, c.AMAMIQSTMitarbeiterKindLaufNr });

            //AMAMOLOMitarbeiterVersicherung
            modelBuilder.Entity<AMAMOLOMitarbeiterVersicherung>().HasKey(c => new { c.AMAKJJahr, c.AMAMIMitarbeiterID, c.AMAVEVersicherungID, c.AMAVEDVersicherungDetailID });

            //AMAMOLOMitarbeiterVorschuss
            modelBuilder.Entity<AMAMOLOMitarbeiterVorschuss>().HasKey(c => new { c.AMAMIMitarbeiterID, c.AMAMVVorschussID });

            //AMAMOLOMandantQST
            modelBuilder.Entity<AMAMOLOMandantQST>().HasKey(c => new { c.AMAKJJahr, c.AMAMQQSTKantonCD });

            //AMAMOLOMandantArbeitsstaetteDetail
            modelBuilder.Entity<AMAMOLOMandantArbeitsstaetteDetail>().HasKey(c => new { c.AMAASArbeitsstaetteID, c.AMAADDetailID });

            //AMAMOLOQSTKorrekturDetail
            modelBuilder.Entity<AMAMOLOQSTKorrekturDetail>().HasKey(c => new { c.AMAQKKorrekturID, c.AMAQKDKorrekturDetailID });

            //AMAMOLOTransmitterJobDetail
            modelBuilder.Entity<AMAMOLOTransmitterJobDetail>().HasKey(c => new { c.AMAKJJahr, c.AMATKJobID, c.AMATDJobDetailID });

            //AMAMOLOTransmitterJobInstitution
            modelBuilder.Entity<AMAMOLOTransmitterJobInstitution>().HasKey(c => new { c.AMAKJJahr, c.AMATKJobID, c.AMATIJobInstitutionID });

            //AMAMOLOTransmitterJobInstitutionMeldung
            modelBuilder.Entity<AMAMOLOTransmitterJobInstitutionMeldung>().HasKey(c => new { c.AMAKJJahr, c.AMATKJobID, c.AMATIJobInstitutionID, c.AMATKMMeldungID });

            //AMAMOLOTransmitterJobKopf
            modelBuilder.Entity<AMAMOLOTransmitterJobKopf>().HasKey(c => new { c.AMAKJJahr, c.AMATKJobID });

            //AMAMOLOTransmitterJobKopfMeldung
            modelBuilder.Entity<AMAMOLOTransmitterJobKopfMeldung>().HasKey(c => new { c.AMAKJJahr, c.AMATKJobID, c.AMATKMMeldungID });

            //AMAMOLOVersicherung
            modelBuilder.Entity<AMAMOLOVersicherung>().HasKey(c => new { c.AMAKJJahr, c.AMAVEVersicherungID });

            //AMAMOLOVersicherungDetail
            modelBuilder.Entity<AMAMOLOVersicherungDetail>().HasKey(c => new { c.AMAKJJahr, c.AMAVEVersicherungID, c.AMAVEDVersicherungDetailID });

            //AMAMOLOVersicherungDetailBVG
            modelBuilder.Entity<AMAMOLOVersicherungDetailBVG>().HasKey(c => new { c.AMAKJJahr, c.AMAVEVersicherungID, c.AMAVEDVersicherungDetailID, c.AMAVEDVersicherungDetailBVGID });

            //AMAMOLOVersicherungFAKAnsatz
            modelBuilder.Entity<AMAMOLOVersicherungFAKAnsatz>().HasKey(c => new { c.AMAKJJahr, c.AMAVEVersicherungID, c.AMAFAKantonCD });

            //AMAMOLOVorerfassungLA
            modelBuilder.Entity<AMAMOLOVorerfassungLA>().HasKey(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMAMIMitarbeiterID, c.AMALALohnartNr });

            // This is the mandant-level variant of AMAMOLOVorerfassungLA, keyed only by year and
            // wage number without period or employee. Key property order matters for the
            // relationships below, because a composite foreign key must list its columns in the
            // same order and with the same types as the principal key. For example, (AMAKJJahr,
            // AMAAPPeriodeID) on AMAMOLOLohndatenKopf matches the AMAMOLOAbrechnungsPeriode key.
            modelBuilder.Entity<AMAMOLOMandantVorerfassungLA>().HasKey(c => new { c.AMAKJJahr, c.AMALALohnartNr });

            //Database Indexes
            modelBuilder.Entity<AMAMOLOLohndatenLA>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID }).HasDatabaseName("IX_AMALOLohndatenLA_01");
            // Index _01 above covers the first four primary key columns. This index, _02, leads
            // with year and wage number so rows can be filtered by year and wage type without
            // period or employee. The index names do not use the entity prefix, and changing a
            // HasDatabaseName string renames the index in the database through the next migration.
            modelBuilder.Entity<AMAMOLOLohndatenLA>().HasIndex(c => new { c.AMAKJJahr, c.AMALALohnartNr }).HasDatabaseName("IX_AMALOLohndatenLA_02");

            // The three LAKind indexes are successive prefixes of its six-column primary key: run,
            // run plus employee, and run plus employee plus wage number. The three LAVorschuss
            // indexes below follow the same pattern.
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr }).HasDatabaseName("IX_AMALOLohndatenLAKind_01");
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID }).HasDatabaseName("IX_AMALOLohndatenLAKind_02");
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr }).HasDatabaseName("IX_AMALOLohndatenLAKind_03");

            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr }).HasDatabaseName("IX_AMALOLohndatenLAVorschuss_01");
            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID }).HasDatabaseName("IX_AMALOLohndatenLAVorschuss_02");
            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>().HasIndex(c => new { c.AMAKJJahr, c.AMAAPPeriodeID, c.AMALKLaufNr, c.AMAMIMitarbeiterID, c.AMALALohnartNr }).HasDatabaseName("IX_AMALOLohndatenLAVorschuss_03");


            // The keys and indexes above are already declared when the base implementation runs.
            // The provider-specific conversion and the relationships follow after it.
            base.OnModelCreating(modelBuilder);
            // Database.ProviderName reports the provider chosen in OnConfiguring, so this block
            // runs only for the SLTE case. EF Core caches the built model per context type by
            // default, so the check is made when the model is first built and its result applies
            // to later instances.
            if (Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
            {

                // GetEntityTypes returns every entity type registered so far, which includes the
                // DbSet types and the types reached through their navigations.
                foreach (var t in modelBuilder.Model.GetEntityTypes())
                {
                    // The exact type check matches only non-nullable decimal. Nullable decimal
                    // properties are a different CLR type and need the second pass below.
                    var decimalProperties = t.ClrType.GetProperties().Where(p => p.PropertyType == typeof(decimal));
                    // Each value passes through double on save and load, so stored amounts keep
                    // only double precision, about 15 to 17 significant digits.
                    foreach (var property in decimalProperties)
                    {
                        //convert the decimal to double while saving to database and while fetching back to the entity
                        modelBuilder.Entity(t.Name).Property(property.Name).HasConversion<double>();
                    }
                    // The nullable pass converts to double? so that a null still maps to a
                    // database null and is not forced to a number.
                    var decimalNullableProperties = t.ClrType.GetProperties().Where(p => p.PropertyType == typeof(decimal?));
                    foreach (var property in decimalNullableProperties)
                    {
                        //convert the decimal? to double? while saving to database and while fetching back to the entity
                        modelBuilder.Entity(t.Name).Property(property.Name).HasConversion<double?>();
                    }
                }

            }



            // The foreign key (AMAKJJahr, AMAAPPeriodeID) reuses the first two primary key columns
            // of AMAMOLOLohndatenKopf, so a run can only belong to a period of its own year.
            // WithMany() without an argument gives the period no collection back to its runs.
            // NoAction creates a constraint without cascading, so the database rejects deleting a
            // period that runs still reference.
            modelBuilder.Entity<AMAMOLOLohndatenKopf>()
            .HasOne(a => a.Periode)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);

            // There is no IsRequired call, so EF Core decides whether this link is required from
            // the nullability of the foreign key properties. AMAKJJahr is shared with the Basen
            // primary key, so the referenced insurance must be in the same year.
            modelBuilder.Entity<AMAMOLOLohndatenBasen>()
           .HasOne(a => a.Versicherung)
           .WithMany()
           .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID })
           .OnDelete(DeleteBehavior.NoAction);

            // Uses the three-column AMAMOLOVersicherungDetail key, with year and insurance ID
            // shared with the Versicherung link above. A Basen row's detail therefore always
            // belongs to the insurance it references.
            modelBuilder.Entity<AMAMOLOLohndatenBasen>()
               .HasOne(a => a.VersicherungDetail)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID, f.AMAVEDVersicherungDetailID })
               .OnDelete(DeleteBehavior.NoAction);

            // Same two-column insurance link as for AMAMOLOLohndatenBasen, applied to the rows
            // kept after an employee's exit.
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustritt>()
               .HasOne(a => a.Versicherung)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID })
               .OnDelete(DeleteBehavior.NoAction);

            // Same three-column detail link as for AMAMOLOLohndatenBasen, again sharing year and
            // insurance ID with the link above.
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustritt>()
               .HasOne(a => a.VersicherungDetail)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID, f.AMAVEDVersicherungDetailID })
               .OnDelete(DeleteBehavior.NoAction);

            // The opening rows have no period or run in their key, (AMAKJJahr, AMAMIMitarbeiterID,
            // AMALEBasenEroeffnungLaufNr), so only the year ties them to the referenced insurance.
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustrittEroeffnung>()
               .HasOne(a => a.Versicherung)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID })
               .OnDelete(DeleteBehavior.NoAction);

            // Detail link for the opening rows, using the same year and insurance columns as the
            // link above.
            modelBuilder.Entity<AMAMOLOLohndatenBasenNachAustrittEroeffnung>()
               .HasOne(a => a.VersicherungDetail)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID, f.AMAVEDVersicherungDetailID })
               .OnDelete(DeleteBehavior.NoAction);

            // ClientNoAction, unlike the NoAction used on the neighbouring links, tells EF Core
            // not to change the foreign key values of tracked dependents when the insurance is
            // deleted. In the database both settings create a constraint without cascading.
            modelBuilder.Entity<AMAMOLOLohndatenVersicherungHL>()
              .HasOne(a => a.Versicherung)
              .WithMany()
              .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID })
              .OnDelete(DeleteBehavior.ClientNoAction);

            // The detail link of the same entity uses NoAction, so EF Core treats tracked
            // dependents differently for the two links of one row.
            modelBuilder.Entity<AMAMOLOLohndatenVersicherungHL>()
               .HasOne(a => a.VersicherungDetail)
               .WithMany()
               .HasForeignKey(f => new { f.AMAKJJahr, f.AMAVEVersicherungID, f.AMAVEDVersicherungDetailID })
               .OnDelete(DeleteBehavior.NoAction);





            // The four-column foreign key equals the AMAMOLOLohndatenMitarbeiter primary key and
            // is also the leading part of this entity's own key. Each insurance row therefore sits
            // under exactly one employee run row.
            modelBuilder.Entity<AMAMOLOLohndatenMitarbeiterVersicherung>()
            .HasOne(a => a.LohndatenMitarbeiter)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);

            // Same required four-column link as the insurance rows above, with AMALMAID as the
            // extra key part of each payout row.
            modelBuilder.Entity<AMAMOLOLohndatenMitarbeiterAuszahlung>()
            .HasOne(a => a.LohndatenMitarbeiter)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);


            // A child row with key (2024, 3, 1, 17, 1000, 2) references the wage row (2024, 3, 1,
            // 17, 1000) here, and through the next link the employee row (2024, 3, 1, 17). Both
            // foreign keys share these columns.
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>()
            .HasOne(a => a.LohndatenLA)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID, f.AMALALohnartNr })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);

            // This second required link reuses the first four columns of the link above, so the
            // wage row and the employee row it points to always belong to the same run and
            // employee.
            modelBuilder.Entity<AMAMOLOLohndatenLAKind>()
            .HasOne(a => a.LohndatenMitarbeiter)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);

            // Mirrors the LAKind pair: the advance row references its wage row through the
            // five-column prefix of its own key.
            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>()
            .HasOne(a => a.LohndatenLA)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID, f.AMALALohnartNr })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);

            // The four-column employee link shares its columns with the wage link above, as it
            // does for LAKind.
            modelBuilder.Entity<AMAMOLOLohndatenLAVorschuss>()
            .HasOne(a => a.LohndatenMitarbeiter)
            .WithMany()
            .HasForeignKey(f => new { f.AMAKJJahr, f.AMAAPPeriodeID, f.AMALKLaufNr, f.AMAMIMitarbeiterID })
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);


            // No HasForeignKey is given, so EF Core chooses the foreign key by naming convention
            // against the principal key (AMAMIMitarbeiterID, AMAMQQSTID), which the dependent also
            // carries as its leading key columns. Renaming those properties in either class can
            // change what EF Core infers. ListMitarbeiterQSTKind is the collection on the
            // principal that EF Core fills from this link.
            modelBuilder.Entity<AMAMOLOMitarbeiterQSTKind>()
            .HasOne(a => a.MitarbeiterQST)
            .WithMany(d => d.ListMitarbeiterQSTKind)
            .IsRequired(true)
            .OnDelete(DeleteBehavior.NoAction);



        }

        /// <summary>
        /// Stellt sicher, dass die Verbindung zur Datenbank geöffnet ist
        /// </summary>
        /// <param name="pContext">Datenbankkontext</param>
        public static void CheckDbConnectionOpen(AOMandantLohnContextCore pContext)
        {
            // Failures are caught and logged rather than rethrown, so a caller cannot tell from
            // this method whether the connection opened and must check the connection state
            // itself.
            try
            {
                // A null context is skipped silently.
                if (pContext != null)
                {
                    // Any state other than Open leads to the open call. A connection that is
                    // already open is left alone, so calling this twice is harmless.
                    if (pContext.Database.GetDbConnection().State != ConnectionState.Open)
                    {
                        // After an explicit OpenConnection, EF Core keeps the connection open
                        // across later queries until CloseConnection is called or the context is
                        // disposed.
                        pContext.Database.OpenConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception's text is logged, at Error level.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }


    }
}
