/*
 * Defines the EF Core context for the system tables, with one DbSet per table type. OnConfiguring
 * picks the database provider from a global database-system setting and uses the connection string
 * given to the constructor. OnModelCreating then declares a composite key for the logo table and,
 * only when the provider is SQLite, maps decimal properties to double. Automatic change detection
 * is switched off at construction. A static helper opens the underlying connection when it is not
 * already open.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;
using System.Reflection;

// -------------------------
// +++ Namespace
// -------------------------
namespace GalneLor.Datenbank
{
    /// <summary>
    /// Kontext für Applikations-Datenbank (MS SQL Server)
    /// <para> Datei:     AOSystemContextCore.cs </para>
    /// <para> Version:   25.1.1.0  </para>
    /// <para> Datum:     07.08.2023 </para>
    /// </summary>
    public class AOSystemContextCore : DbContext
    {
        #region Attribute
        /// <summary>
        /// Only the string constructor sets this; the parameterless constructor leaves it null.
        /// </summary>
        private readonly string connectionString;
        #endregion

        #region Eigenschaften
        public DbSet<ASYMOParameter> ASYMOParameter { get; set; }
        public DbSet<ASYMOLogo> ASYMOLogo { get; set; }
        public DbSet<ASYMOPartnerDetail> ASYMOPartnerDetail { get; set; }
        public DbSet<ASYMOPartner> ASYMOPartner { get; set; }
        public DbSet<ASYMOPlz> ASYMOPlz { get; set; }
        /// <summary>
        /// By EF Core convention the table name comes from this property name rather than the type
        /// name, unless it is mapped otherwise.
        /// </summary>
        public DbSet<ASYMOLizenz> ASYLizenz { get; set; }
        public DbSet<ASYMOStaaten> ASYMOStaaten { get; set; }
        public DbSet<ASYMOKantone> ASYMOKantone { get; set; }
        public DbSet<ASYMOUmwandlungPlzGemeinde> ASYMOUmwandlungPlzGemeinde { get; set; }
        public DbSet<ASYMOVersicherung> ASYMOVersicherung { get; set; }
        public DbSet<ASYMOBCBankenstamm> ASYMOBCBankenstamm { get; set; }
        public DbSet<ASYMOBankenZusatzInfo> ASYMOBankenZusatzInfo { get; set; }
        public DbSet<ASYMOIBANLand> ASYMOIBANLand { get; set; }
        public DbSet<ASYMOWaehrung> ASYMOWaehrung { get; set; }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor mit ConnectionString
        /// </summary>
        /// <param name="connectionString"></param>
        public AOSystemContextCore(string connectionString)
        {
            // With change detection off, edits to tracked entities reach SaveChanges only if the
            // entity is marked explicitly, for example through Update, or DetectChanges is called.
            this.connectionString = connectionString;

            // --- Änderungsverfolgung im DBCon deaktivieren.
            ChangeTracker.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// DB-Provider konfigurieren
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The global setting is converted to Int16 and matched against the enum members cast
            // to int. A value that matches no case adds no provider. Each branch checks
            // IsConfigured so that options supplied from outside are not overridden.
            switch (Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum))
            {
                case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                    if (!optionsBuilder.IsConfigured)
                    {
                        optionsBuilder.UseSqlServer(this.connectionString);
                    }
                    break;

                case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                    if (!optionsBuilder.IsConfigured)
                    {
                    }
                    break;

                case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                    if (!optionsBuilder.IsConfigured)
                    {
                        // AutoDetect connects to the server to read its version, so configuring
                        // MySQL needs a reachable server.
                        optionsBuilder.UseMySql(this.connectionString, ServerVersion.AutoDetect(this.connectionString));
                    }
                    break;

                case (int)AALGlobal.GLEnumDatenbankSystem.PGSQ:
                    if (!optionsBuilder.IsConfigured)
                    {
                    }
                    break;

                case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                    if (!optionsBuilder.IsConfigured)
                    {
                        optionsBuilder.UseSqlite(this.connectionString);
                    }
                    break;
            }

            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// Konstruktor ohne Parameter
        /// </summary>
        public AOSystemContextCore() : base()
        {
        }

        /// <summary>
        /// Set table primary key
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Logo rows are identified by logo number together with font size, so the same number
            // can exist once for each font size.
            modelBuilder.Entity<ASYMOLogo>().HasKey(c => new { c.ASYLOLogoNr, c.ASYLOFontSize });

            base.OnModelCreating(modelBuilder);

            // Wenn Datenziel SQLite dann anpassen, wegen den Decimal Eigenschaften in C#.
            if (Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
            {
                // Runs after base.OnModelCreating so that all entity types are registered. SQLite
                // has no decimal type, so decimal and nullable decimal properties are stored as
                // double. Precision beyond about 15 to 17 significant digits is lost.
                foreach (var entityType in modelBuilder.Model.GetEntityTypes())
                {
                    foreach (var property in entityType.ClrType.GetProperties().Where(p => p.PropertyType == typeof(decimal)))
                    {
                        modelBuilder.Entity(entityType.Name).Property(property.Name).HasConversion<double>();
                    }

                    foreach (var property in entityType.ClrType.GetProperties().Where(p => p.PropertyType == typeof(decimal?)))
                    {
                        modelBuilder.Entity(entityType.Name).Property(property.Name).HasConversion<double?>();
                    }
                }
            }
        }

        /// <summary>
        /// Datenbankverbindung prüfen und ggf. einen neuen aufbauen.
        /// </summary>
        /// <param name="pContext"></param>
        public static void CheckDbConnectionOpen(AOSystemContextCore pContext)
        {
            try
            {
                // A null context does nothing. A failure while opening is logged but not rethrown,
                // so the caller gets no exception from here.
                if (pContext != null && pContext.Database.GetDbConnection().State != System.Data.ConnectionState.Open)
                {
                    // An explicitly opened connection stays open across later operations until it
                    // is closed or the context is disposed.
                    pContext.Database.OpenConnection();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        #endregion
    }
}
