using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using GalneLor.Global;
using EFCore.BulkExtensions;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Klasse AOApplikationRepositoryCore
    /// </summary>
    public class AOApplikationRepositoryCore : IDisposable
    {
        /// <summary>
        /// DbContext
        /// </summary>
        private DbContext context;
        
        /// <summary>
        /// Konstruktor von AOApplikationRepositoryCore.
        /// </summary>
        /// <param name="pCconnectionStringName">Zu verwendende Connection über AALGlobal</param>
        public AOApplikationRepositoryCore(string pCconnectionStringName)
        {
            try
            {
                // The repository creates this context itself and disposes it in Dispose.
                context = new AOApplikationContextCore(pCconnectionStringName);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Konstruktor von AOApplikationRepositoryCore.
        /// </summary>
        /// <param name="pContext">ContextKlasse mit gegeben ConnectionString</param>
        public AOApplikationRepositoryCore(AOApplikationContextCore pContext)
        {
            try
            {
                // A context passed in is disposed by Dispose too, so the caller must not use it
                // after disposing the repository.
                context = pContext;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Konstruktor von AOApplikationRepositoryCore.
        /// </summary>
        public AOApplikationRepositoryCore()
        {
            try
            {
                context = new AOApplikationContextCore();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        
        /// <summary>
        /// Context Dispose
        /// </summary>
        public void Dispose()
        {
            if (context != null)
            {
                try
                {
                    context.Dispose();
                    // Cleared so a second Dispose call does nothing.
                    context = null;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Ausführung eines SQL Befehles
        /// </summary>
        /// <param name="sql">SQL Command</param>
        /// <param name="pLogEintragErzeugen">Wenn nicht gewuenscht dann false</param>
        public void ExecuteCommand(string sql, bool pLogEintragErzeugen = true)
        {
            if (string.IsNullOrEmpty(sql) == false)
            {
                try
                {
                    // The SQL string runs as given without parameters, and it runs immediately,
                    // not on the next save.
                    context.Database.ExecuteSqlRaw(sql);
                }
                catch (Exception ex)
                {
                    // Pass false when failure is expected, for example on probing statements; the
                    // exception is rethrown either way.
                    if (pLogEintragErzeugen == true)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Datenbank existiert.
        /// </summary>
        /// <returns>Wenn Datenbank existiert True oder False.</returns>
        public bool DatabaseExists()
        {
            try
            {
                // True only if a connection can be opened, which EF Core treats as the database
                // existing.
                return context.Database.CanConnect();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Datenbank erstellen.
        /// </summary>
        public void DatabaseCreate()
        {
            try
            {
                context.Database.EnsureCreated();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Datenbank löschen.
        /// </summary>
        public void DatabaseDelete()
        {
            try
            {
                context.Database.EnsureDeleted();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Tabelle existiert.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <returns>Wenn Tabelle existiert True oder False.</returns>
        public bool TableExist<TItem>() where TItem : class, new()
        {
            try
            {
                // Any exception from a count query is taken to mean the table is missing, so
                // connection errors also return false.
                context.Set<TItem>().AsNoTracking().Count();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Auswahl der gewünschten Anzahl von Entitäten.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <returns>Anzahl immer ein Int.</returns>
        public int Count<TItem>() where TItem : class, new()
        {
            try
            {
                return context.Set<TItem>().AsNoTracking().Count();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Auswahl der gewünschten Anzahl von Entitäten.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="whereClause">Gewünschte Überprüfung</param>
        /// <returns>Anzahl immer ein Int.</returns>
        public int Count<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            try
            {
                return context.Set<TItem>().AsNoTracking().Where(whereClause).Count();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Liefert Max-Value des gewünschten Feldes
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="pField">Feld, aus dem der max-value geholt werden soll</param>
        /// <returns>Immer einen Int-Wert</returns>
        public int Max<TItem>(System.Linq.Expressions.Expression<Func<TItem, int>> pField) where TItem : class, new()
        {
            try
            {
                int maxValue = 0;
                
                // Max on an empty table throws in EF Core; the count check returns 0 for that
                // case.
                if (Count<TItem>() > 0)
                {
                    maxValue = context.Set<TItem>().AsNoTracking().Max(pField);
                }

                return maxValue;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Ohne Filter die gewünschte Datenbanktabelle holen.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <returns>IEnumerable von Tpye TItem</returns>
        public IEnumerable<TItem> Select<TItem>() where TItem : class, new()
        {
            // This overload queries with tracking, unlike the others, so returned entities belong
            // to the context and are included in the next save.
            var items = context.Set<TItem>();

            // Iterator method: the query runs only when the caller enumerates, and the context
            // must still be alive then.
            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Mit Filter "where" die gewünschte Datenbanktabelle holen.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="whereClause">Where-Bedingung.</param>
        /// <returns>IEnumerable von Tpye TItem</returns>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            var items = context.Set<TItem>().AsNoTracking().Where(whereClause);

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        ///Mit Sortierung "orderby" die gewünschte Datenbanktabelle holen.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="orderBy">Sorting by column.</param>
        /// <returns>IEnumerable von Tpye TItem</returns>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, object>> orderBy) where TItem : class, new()
        {
            var items = context.Set<TItem>().AsNoTracking().OrderBy(orderBy);

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Mit Filter "where" und Sortierung "orderby" die gewünschte Datenbanktabelle holen.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="whereClause">Where Filter.</param>
        /// <param name="orderBy">Sorting by column.</param>
        /// <returns>IEnumerable von Tpye TItem</returns>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause, System.Linq.Expressions.Expression<Func<TItem, object>> orderBy) where TItem : class, new()
        {
            var items = context.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Mit Filter "where" und Sortierung "orderby" die gewünschte Datenbanktabelle holen 
        /// und wenn gewünscht die Anzahl der Entitäten einschränken.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="whereClause">Where Filter.</param>
        /// <param name="orderBy">Sorting by column.</param>
        /// <param name="skip">Wenn verwendet dann die gewünschte Anzahl oder 0 für alle Zeilen</param>
        /// <param name="top">Wenn verwendet dann die gewünschte Anzahl oder 0 für alle Zeilen</param>
        /// <returns>IEnumerable von Tpye TItem</returns>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause, System.Linq.Expressions.Expression<Func<TItem, object>> orderBy, int skip = 0, int top = 0) where TItem : class, new()
        {
            IQueryable<TItem> items = context.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);

            // Zero or negative values for skip and top mean no limit.
            if (skip > 0)
            {
                items = items.Skip(skip);
            }

            if (top > 0)
            {
                items = items.Take(top);
            }

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Loads the named navigation property with the filtered rows; the path string is checked
        /// only at query time.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause, string pIncludeString) where TItem : class, new()
        {
            var items = context.Set<TItem>().AsNoTracking().Where(whereClause).Include(pIncludeString);

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Like the overload above, but sorted and unfiltered.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(System.Linq.Expressions.Expression<Func<TItem, object>> orderBy, string pIncludeString) where TItem : class, new()
        {
            var items = context.Set<TItem>().AsNoTracking().OrderBy(orderBy).Include(pIncludeString);

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Dateneinfügung.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität.</typeparam>
        /// <param name="item">Was eingefügt werden soll.</param>
        /// <returns>Den gespeicherten Datensatz.</returns>
        public TItem Insert<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                // Only marks the entity as Added; nothing is written until SaveChanges.
                context.Set<TItem>().Add(item);

                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Adds every item to the change tracker; a null list throws here and is logged and
        /// rethrown.
        /// </summary>
        public void InsertList<TItem>(List<TItem> listItem) where TItem : class, new()
        {
            try
            {
                DbSet<TItem> entity = context.Set<TItem>();
                foreach (TItem one in listItem)
                {
                    entity.Add(one);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        public void DoBulkCopy<TItem>(bool keepNulls, List<TItem> reader, string pTabellenname) where TItem : class, new()
        {
            try
            {
                // The configured database system decides the bulk path; any value without a case
                // returns without writing anything.
                int myDatenbanksystem = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);
                switch (myDatenbanksystem)
                {
                    case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                        // Goes through the change tracker and saves right away, row by row.
                        InsertList(reader);
                        context.SaveChanges();
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                        // Writes straight to the connection, bypassing the context; the data
                        // table's columns must match the named destination table.
                        var connectionString = AALGlobal.GLDatenbankApplikationConnectionString;
                        using (var bulkCopy = new SqlBulkCopy(connectionString))
                        {
                            bulkCopy.DestinationTableName = pTabellenname;

                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                        InsertList(reader);
                        context.SaveChanges();
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                        // Uses the bulk extension; the table name parameter is not used on this
                        // path.
                        context.BulkInsert(reader);
                        context.SaveChanges();
                        break;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Datensatz soll upgedatet werden.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität.</typeparam>
        /// <param name="item">Welcher geändert werden soll.</param>
        /// <returns>Den gespeicherten Datensatz.</returns>
        public TItem Update<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                // Attach followed by Modified marks all columns for update; the row is written on
                // the next save.
                context.Set<TItem>().Attach(item);
                context.Entry(item).State = EntityState.Modified;

                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Same as Update, but saves immediately, which also writes any other pending changes in
        /// the context.
        /// </summary>
        public TItem UpdateMitSave<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                context.Set<TItem>().Attach(item);
                context.Entry(item).State = EntityState.Modified;
                context.SaveChanges();

                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Datensatz soll gelöscht werden.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität.</typeparam>
        /// <param name="item">Welcher gelöscht werden soll.</param>
        public void Delete<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                DbSet<TItem> dbSet = context.Set<TItem>();
                var entry = context.Entry(item);

                if (entry != null)
                {
                    // Entry never returns null for a valid item, so the entity is always marked
                    // Deleted here; the write happens at the next save.
                    entry.State = EntityState.Deleted;
                }
                else
                {
                    dbSet.Attach(item);
                }
                context.Entry(item).State = EntityState.Deleted;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Durchsucht die Datenbank und markiert den Datensatz zum Löschen.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        /// <param name="whereClause">Where-Bedingung.</param>
        public void DeleteWhere<TItem>(System.Linq.Expressions.Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            try
            {
                // Rows are loaded with tracking so they can be marked; each deletion is written
                // only on the next save.
                var items = context.Set<TItem>().Where(whereClause);

                foreach (var item in items)
                {
                    var entry = context.Entry(item);

                    if (entry != null)
                    {
                        entry.State = EntityState.Deleted;
                    }
                    context.Entry(item).State = EntityState.Deleted;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Durchsucht die Datenbank und löscht alle Datensätze.
        /// </summary>
        /// <typeparam name="TItem">Klasse der Datenbankentität</typeparam>
        public void DeleteAll<TItem>() where TItem : class, new()
        {
            try
            {
                var queryAll = context.Set<TItem>();

                // Loads every row before removing it, so memory and the number of statements grow
                // with the table size.
                foreach (var one in queryAll)
                {
                    queryAll.Remove(one);
                }

                // Unlike Delete and DeleteWhere, this saves at once and so writes all pending
                // changes in the context as well.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
    }
}
