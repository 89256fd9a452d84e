/*
 * Defines the Entity Framework Core context for the application database. The connection string is
 * given to the constructor, and OnConfiguring picks SQL Server, MySQL or SQLite from the global
 * database setting. OnModelCreating then sets the composite keys and relations, and for SQLite it
 * converts decimal columns to double. This order matters because OnModelCreating reads
 * Database.ProviderName, which is only known once OnConfiguring has chosen a provider.
 * CheckDbConnectionOpen is a static helper that opens a context's connection ahead of use.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Model;
using GalneLor.Global;
using System.Data;

namespace GalneLor.Datenbank
{
  public class AOApplikationContextCore : DbContext
  {
        /// <summary>
        /// Read only in OnConfiguring. It stays null when the parameterless constructor is used.
        /// </summary>
        private readonly string connectionString;


        public DbSet<AAPMOParameter> AAPMOParameter { get; set; }
        public DbSet<AAPMOApplKonfiguration> AAPMOApplKonfiguration { get; set; }
        public DbSet<AAPMOMandant> AAPMOMandant { get; set; }
        public DbSet<AAPMOMandantMemo> AAPMOMandantMemo { get; set; }
        public DbSet<AAPMOBenutzer> AAPMOBenutzer { get; set; }
        public DbSet<AAPMOModul> AAPMOModul { get; set; }
        public DbSet<AAPMOModulElement> AAPMOModulElement { get; set; }
        public DbSet<AAPMOSicherheitsGruppe> AAPMOSicherheitsGruppe { get; set; }
        public DbSet<AAPMOAktivitaetsCode> AAPMOAktivitaetsCode { get; set; }
        public DbSet<AAPMOBerechtigungsObjektGruppe> AAPMOBerechtigungsObjektGruppe { get; set; }
   
        /// <summary>
        /// Its three-part composite key and its relation to the object group are set in
        /// OnModelCreating.
        /// </summary>
        public DbSet<AAPMOBerechtigungsObjekt> AAPMOBerechtigungsObjekt { get; set; }
        
        /// <summary>
        /// Its four-part key and its three required relations are set in OnModelCreating.
        /// </summary>
        public DbSet<AAPMOSicherheitsGrBerechtigungsObj> AAPMOSicherheitsGrBerechtigungsObj { get; set; }
        public DbSet<AAPMOQuellensteuerTarife> AAPMOQuellensteuerTarife { get; set; }
        public DbSet<AAPMOLizenzierungLohn> AAPMOLizenzierungLohn { get; set; }

        /// <summary>
        /// Auto-detection of changes is turned off, so SaveChanges does not call DetectChanges
        /// itself. Property edits on tracked entities are saved only if the caller calls
        /// DetectChanges or marks the entries, for example with Update.
        /// </summary>
        public AOApplikationContextCore(string connectionString) : base()
        {
            this.connectionString = connectionString;
            // Verbessert die Performanz generelle Empfehlung
            ChangeTracker.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// Gibt die Pfade zu den DB-Providern an um einen geeigneten DB-Provider zu wählen
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The enum is converted to a number so it can be compared against the enum cases cast
            // to int. A value that matches no case leaves the options builder unchanged.
            int lvDatenbanksystem = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);

            switch (lvDatenbanksystem)
            {
                // This branch sets no provider.
                case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                    {
                        // The IsConfigured check leaves any options that were already supplied
                        // untouched.
                        if (optionsBuilder.IsConfigured == false)
                        {
                        }
                        break;
                    }
                case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                    {
                        if (optionsBuilder.IsConfigured == false)
                        {
                            optionsBuilder.UseSqlServer(connectionString);
                        }
                        break;
                    }
                case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                    {
                        if (optionsBuilder.IsConfigured == false)
                        {
                            // ServerVersion.AutoDetect connects to the server to read its version,
                            // so the MySQL server must be reachable when the context is first
                            // configured.
                            optionsBuilder.UseMySql(connectionString, ServerVersion.AutoDetect(connectionString));
                        }
                        break;
                    }
                case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                    {
                        if (optionsBuilder.IsConfigured == false)
                        {
                            optionsBuilder.UseSqlite(connectionString);
                        }
                        break;
                    }
            }

            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// Leaves connectionString null, so any provider chosen in OnConfiguring receives null.
        /// </summary>
        public AOApplikationContextCore() : base()
        {

        }

 

        /// <summary>
        /// Definiert Primarykeys in mehreren Caption oder Relations FK
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The order of properties in each key sets the column order, and the composite foreign
            // keys below must list their columns in the same order. For example, the key of
            // AAPMOModulElement is (AAPMOModulID, AAPMEModulElementID), matching the foreign key
            // declared further down.
            modelBuilder.Entity<AAPMOBerechtigungsObjekt>().HasKey(c => new { c.AAPMOModulID, c.AAPMEModulElementID, c.AAPBEBerechtigungsObjID});
            modelBuilder.Entity<AAPMOModulElement>().HasKey(c => new { c.AAPMOModulID, c.AAPMEModulElementID});
            modelBuilder.Entity<AAPMOQuellensteuerTarife>().HasKey(c => new { c.AAPKJJahr, c.AAPQTKantonCD, c.AAPQTID });
                              
            modelBuilder.Entity<AAPMOSicherheitsGrBerechtigungsObj>().HasKey(c => new { c.AAPSGSicherheitsGrID, c.AAPMOModulID, c.AAPMEModulElementID, c.AAPBEBerechtigungsObjID});

            // There is no collection navigation on the group. With NoAction, deleting a group is
            // not cascaded to these objects.
            modelBuilder.Entity<AAPMOBerechtigungsObjekt>()
                            .HasOne(a => a.ACEBerechtigungsObjektGruppe)
                            .WithMany()
                            .HasForeignKey(f => new { f.AAPBOGBerechtigungsObjGrID })
                            .OnDelete(DeleteBehavior.NoAction);

            // All three relations of the join entity share AAPMOModulID, and each one is required
            // with NoAction. Deleting a module, a module element or a permission object therefore
            // does not cascade into these rows.
            modelBuilder.Entity<AAPMOSicherheitsGrBerechtigungsObj>()
                           .HasOne(a => a.AAPMOModul)
                           .WithMany()
                           .HasForeignKey(f => new { f.AAPMOModulID })
                           .IsRequired()
                           .OnDelete(DeleteBehavior.NoAction);

            modelBuilder.Entity<AAPMOSicherheitsGrBerechtigungsObj>()
                         .HasOne(a => a.AAPMOModulElement)
                         .WithMany()
                         .HasForeignKey(f => new {  f.AAPMOModulID, f.AAPMEModulElementID })
                         .IsRequired()
                         .OnDelete(DeleteBehavior.NoAction);

            modelBuilder.Entity<AAPMOSicherheitsGrBerechtigungsObj>()
                         .HasOne(a => a.AAPMOBerechtigungsObjekt)
                         .WithMany()
                         .HasForeignKey(f => new { f.AAPMOModulID, f.AAPMEModulElementID, f.AAPBEBerechtigungsObjID })
                         .IsRequired()
                         .OnDelete(DeleteBehavior.NoAction);


            // The base call comes after the explicit configuration. The SQLite conversion then
            // runs on the finished set of entity types.
            base.OnModelCreating(modelBuilder);


            // Bei Sqlite ist kein decimal erlaubt deswegen müssen alle decimal Felder anetseigt werden
            if (this.Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
            {
                // EF Core caches the built model per context type by default. Whether these
                // conversions apply is therefore decided by the provider of the first instance
                // that builds the model. Properties are found by reflection on the CLR type, and
                // the type is compared exactly, so decimal? needs its own pass. For example, a
                // value of 12.345m is stored as the double 12.345 and carries double precision.
                foreach (var entityType in modelBuilder.Model.GetEntityTypes())
                {
                    var decimalProperties = entityType.ClrType
                        .GetProperties()
                        .Where(p => p.PropertyType == typeof(decimal));
                    foreach (var property in decimalProperties)
                    {
                        modelBuilder
                            .Entity(entityType.Name)
                            .Property(property.Name)
                            .HasConversion<double>();
                    }

                    var decimalPropertiesNull = entityType.ClrType
                      .GetProperties()
                      .Where(p => p.PropertyType == typeof(decimal?));
                    foreach (var property in decimalPropertiesNull)
                    {
                        modelBuilder
                            .Entity(entityType.Name)
                            .Property(property.Name)
                            .HasConversion<double?>();
                    }
                }
            }

        }

        /// <summary>
        /// Prüft Offenheit der Verbindung der Context
        /// </summary>
        /// <param name="pContext"></param>
        public static void CheckDbConnectionOpen(AOApplikationContextCore pContext)
        {
            // A null context is ignored. Any failure while opening is logged and not thrown, so
            // the caller continues and may hold a closed connection.
            try
            {
                if (pContext != null)
                {
                    // It opens only when the connection is not already open. After OpenConnection,
                    // EF keeps the connection open across commands until CloseConnection is called
                    // or the context is disposed.
                    if (pContext.Database.GetDbConnection().State != ConnectionState.Open)
                    {
                        pContext.Database.OpenConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

        }


    }
}
