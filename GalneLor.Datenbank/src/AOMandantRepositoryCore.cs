/*
 * Wraps one Entity Framework Core context as a generic repository: counts and reads, raw SQL
 * commands, checks that create or delete the whole database, and staging of inserts, updates and
 * deletes for any entity type. Insert, Update and Delete methods only change the context's change
 * tracker. Their rows reach the database when SaveChanges runs, which this class calls only inside
 * DoBulkCopy. The Select methods are iterators over no-tracking queries, so each query runs only
 * when the caller enumerates it, and the context must not be disposed by then. Most members log
 * the base exception through AALGlobalLog and then rethrow.
 */
using GalneLor.Global;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Diagnostics;
using System.Linq.Expressions;
using static GalneLor.Global.AALGlobal;

namespace GalneLor.Datenbank
{
    public class AOMandantRepositoryCore : IDisposable
    {
        /// <summary>
        /// Every member works through this one context, so tracked entities and pending changes
        /// stay in it between calls until it is saved or disposed; after Dispose it is null.
        /// </summary>
        private DbContext context;

        /// <summary>
        /// Builds its own AOMandantLohnContextCore from the given name; the repository owns this
        /// context and releases it in Dispose.
        /// </summary>
        public AOMandantRepositoryCore(string pCconnectionStringName)
        {
            try
            {
                context = new AOMandantLohnContextCore(pCconnectionStringName);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Takes the caller's context as it is; Dispose will still dispose it, so the caller must
        /// not use it after disposing the repository.
        /// </summary>
        public AOMandantRepositoryCore(AOMandantLohnContextCore pContext)
        {
            try
            {
                context = pContext;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Which database this context targets is decided inside AOMandantLohnContextCore's
        /// parameterless constructor.
        /// </summary>
        public AOMandantRepositoryCore()
        {
            try
            {
                context = new AOMandantLohnContextCore();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Setting the field to null after disposing makes a second Dispose call do nothing.
        /// </summary>
        public void Dispose()
        {
            if (context != null)
            {
                try
                {
                    context.Dispose();
                    context = null;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        #region Befehle

        /// <summary>
        /// Sends the SQL text unchanged through ExecuteSqlRaw, so it must be complete with no
        /// parameters. Null or empty sql does nothing. Passing false for pLogEintragErzeugen skips
        /// only the log entry; the exception is still thrown.
        /// </summary>
        public void ExecuteCommand(string sql, bool pLogEintragErzeugen = true)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                try
                {
                    context.Database.ExecuteSqlRaw(sql);
                }
                catch (Exception ex)
                {
                    if (pLogEintragErzeugen)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row via ExecuteScalar, or null for null or empty
        /// sql. As in ADO.NET, an empty result gives null and a SQL NULL value gives DBNull.Value.
        /// </summary>
        public object? ExecuteCommandReturnValue(string sql, bool pLogEintragErzeugen = true)
        {
            object? value = null;
            if (!string.IsNullOrEmpty(sql))
            {
                try
                {
                    // Opening through the context and closing in the finally block releases the
                    // connection even when the command throws.
                    context.Database.OpenConnection();
                    try
                    {
                        using var command = context.Database.GetDbConnection().CreateCommand();
                        command.CommandText = sql;
                        // A command created straight on the DbConnection does not join the
                        // context's transaction by itself; with SqlClient, a command on a
                        // connection with a pending local transaction is rejected unless this is
                        // set.
                        command.Transaction = context.Database.CurrentTransaction?.GetDbTransaction();
                        value = command.ExecuteScalar();
                    }
                    finally
                    {
                        context.Database.CloseConnection();
                    }
                }
                catch (Exception ex)
                {
                    if (pLogEintragErzeugen)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    }
                    throw ex;
                }
            }
            return value;
        }

        #endregion

        #region GLDatenbank

        public bool DatabaseExists()
        {
            try
            {
                // CanConnect returns false rather than throwing when the server or database cannot
                // be reached, so the catch only sees other errors.
                return context.Database.CanConnect();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        public void DatabaseCreate()
        {
            try
            {
                // EnsureCreated builds the database and its schema from the model only when the
                // database is missing; it applies no migrations and leaves an existing schema
                // unchanged.
                context.Database.EnsureCreated();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        public void DatabaseDelete()
        {
            try
            {
                // EnsureDeleted drops the entire database if it exists, with all tables and data.
                context.Database.EnsureDeleted();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }



        #endregion

        #region Fremde Datenbank

        public bool TableExist<TItem>() where TItem : class, new()
        {
            try
            {
                // Probes the table by running a COUNT on it; any exception gives false without a
                // log entry, including a lost connection, so false does not prove the table is
                // missing.
                context.Set<TItem>().AsNoTracking().Count();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Select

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
        /// The where expression is translated to SQL, so it may only use members and calls the
        /// provider can translate, or the query throws.
        /// </summary>
        public int Count<TItem>(Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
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
        /// Returns 0 for an empty table. Max over an empty set of non-nullable int throws, so the
        /// unfiltered count is checked first. Example: values 3 and 7 give 7, no rows give 0, and
        /// rows of -5 and -2 give -2.
        /// </summary>
        public int Max<TItem>(Expression<Func<TItem, int>> pField)
            where TItem : class, new()
        {
            try
            {
                int max = 0;

                if (Count<TItem>() > 0)
                {
                    max = context.Set<TItem>().AsNoTracking().Max(pField);
                }
                return max;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// The query runs once enumeration starts, not when the method is called. It has no
        /// try/catch, so errors reach the caller's loop without a log entry. Results are untracked.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>()
            where TItem : class, new()
        {
            IQueryable<TItem> query = context.Set<TItem>().AsNoTracking();
            foreach (var item in query)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
        {
            IQueryable<TItem> query = context.Set<TItem>().AsNoTracking().Where(whereClause);

            foreach (var item in query)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Sorts in ascending order by the given key.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, object>> orderBy)
            where TItem : class, new()
        {
            IOrderedQueryable<TItem> query = context.Set<TItem>().AsNoTracking().OrderBy(orderBy);
            foreach (var item in query)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Groups by the key and flattens the groups again, so the caller gets all rows one group
        /// after another with no group boundaries marked.
        /// </summary>
        public IEnumerable<TItem> SelectGroupBy<TItem>(Expression<Func<TItem, object>> groupBy)
            where TItem : class, new()
        {
            var groups = context.Set<TItem>().AsNoTracking().GroupBy(groupBy);

            foreach (var group in groups)
            {
                foreach (var item in group)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// With exactly two arguments, C# overload rules pick this method over the paging overload
        /// below, because this one needs no omitted optional parameters.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause, Expression<Func<TItem, object>> orderBy)
            where TItem : class, new()
        {
            IOrderedQueryable<TItem> query = context.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);
            foreach (var item in query)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Zero or negative skip or top applies no paging. Example: skip 20 and top 10 yield rows
        /// 21 to 30 in orderBy order. Sorting comes before Skip and Take so the pages follow the
        /// key.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause, Expression<Func<TItem, object>> orderBy, int skip = 0, int top = 0)
            where TItem : class, new()
        {
            IQueryable<TItem> query = context.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);

            if (skip > 0)
            {
                query = query.Skip(skip);
            }

            if (top > 0)
            {
                query = query.Take(top);
            }

            foreach (var item in query)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> SelectInclude1<TItem>(Expression<Func<TItem, object>> include1, Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
        {
            // Include loads the navigation in the same query. Under AsNoTracking, a related row
            // shared by several results may come back as separate instances.
            IQueryable<TItem> query = context.Set<TItem>().AsNoTracking().Include(include1).Where(whereClause);

            foreach (var item in query)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> SelectInclude2<TItem>(Expression<Func<TItem, object>> include1, Expression<Func<TItem, object>> include2, Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
        {
            // Loads two navigations in the same query with the same no-tracking rule as
            // SelectInclude1.
            IQueryable<TItem> query = context.Set<TItem>().AsNoTracking().Include(include1).Include(include2).Where(whereClause);

            foreach (var item in query)
            {
                yield return item;
            }
        }

        #endregion

        #region Create

        public TItem Insert<TItem>(TItem item)
            where TItem : class, new()
        {
            try
            {
                // Add marks the item Added and returns the same instance; keys generated by the
                // database are filled in only after SaveChanges.
                context.Set<TItem>().Add(item);
                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Each item is marked Added in list order. If one fails, the earlier ones stay tracked as
        /// Added.
        /// </summary>
        public void InsertList<TItem>(List<TItem> listItem)
            where TItem : class, new()
        {
            try
            {
                var entitySet = context.Set<TItem>();

                foreach (TItem item in listItem)
                {
                    entitySet.Add(item);
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Picks the write path from GLDatenbankSystemEnum. For MYSQ, SLTE and PGSQ the items are
        /// tracked and saved, and this SaveChanges also writes any other pending changes in the
        /// context. For MSSD and any value not listed, SqlBulkCopy writes the rows instead.
        /// </summary>
        public void DoBulkCopy<TItem>(bool keepNulls, List<TItem> reader, string pTabellenname)
            where TItem : class, new()
        {
            try
            {
                short mandant = Convert.ToInt16(GLDatenbankSystemEnum);
                switch (mandant)
                {
                    case (short)GLEnumDatenbankSystem.MYSQ:
                        InsertList(reader);
                        _ = context.SaveChanges();
                        break;
                    case (short)GLEnumDatenbankSystem.MSSD:
                        // SqlBulkCopy opens its own connection from
                        // GLDatenbankMandantConnectionString, outside the context and its
                        // transaction. Without column mappings it matches columns by position, so
                        // the table from Ext_ToDataTable must line up with pTabellenname.
                        using (var bulkCopy = new SqlBulkCopy(GLDatenbankMandantConnectionString))
                        {
                            bulkCopy.DestinationTableName = pTabellenname;
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                    case (short)GLEnumDatenbankSystem.SLTE:
                        InsertList(reader);
                        _ = context.SaveChanges();
                        break;
                    case (short)GLEnumDatenbankSystem.PGSQ:
                        InsertList(reader);
                        _ = context.SaveChanges();
                        break;
                    // Any unlisted database system is handled like SQL Server with the same bulk
                    // copy.
                    default:
                        using (var bulkCopy = new SqlBulkCopy(GLDatenbankMandantConnectionString))
                        {
                            bulkCopy.DestinationTableName = pTabellenname;
                            _ = reader.Ext_ToDataTable();
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Upadate

        public TItem Update<TItem>(TItem item)
            where TItem : class, new()
        {
            try
            {
                // Attach followed by Modified marks every property changed, so SaveChanges writes
                // all columns, not only the edited ones. If another instance with the same key is
                // already tracked, for example one loaded by DeleteWhere, Attach throws and the
                // error is logged and rethrown.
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

        public void UpdateList<TItem>(List<TItem> listItem)
            where TItem : class, new()
        {
            try
            {
                DbSet<TItem> updateEntity = context.Set<TItem>();
                // Items are attached one at a time; if one fails, the earlier items stay tracked
                // as Modified.
                foreach (TItem item in listItem)
                {
                    updateEntity.Attach(item);
                    context.Entry(item).State = EntityState.Modified;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Delete

        public void Delete<TItem>(TItem item)
            where TItem : class, new()
        {
            try
            {
                DbSet<TItem> deleteEntity = context.Set<TItem>();

                // Entry starts tracking an untracked item, and setting its state to Deleted
                // attaches it, so an instance with only its key set is enough. The row is removed
                // at the next SaveChanges.
                var entity = context.Entry(item);
                if (entity != null)
                {
                    entity.State = EntityState.Deleted;
                }
                else
                {
                    deleteEntity.Attach(item);
                }
                context.Entry(item).State = EntityState.Deleted;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        public void DeleteWhere<TItem>(Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
        {
            try
            {
                // This query is tracked, so each matching row is loaded and then marked Deleted;
                // the DELETE statements run only at the next SaveChanges.
                foreach (var item in context.Set<TItem>().Where(whereClause))
                {
                    var entity = context.Entry(item);
                    if (entity != null)
                    {
                        entity.State = EntityState.Deleted;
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

        public void DeleteRangeWhere<TItem>(Expression<Func<TItem, bool>> whereClause)
            where TItem : class, new()
        {
            try
            {
                // RemoveRange runs this query and loads every matching row before marking them
                // Deleted. SaveChanges then deletes each row by its key, not with one set-based
                // statement.
                var items = context.Set<TItem>().Where(whereClause);
                context.Set<TItem>().RemoveRange(items);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        public void DeleteAll<TItem>()
            where TItem : class, new()
        {
            try
            {
                // The whole table is loaded into the change tracker before every row is marked
                // Deleted, so memory use grows with the table's size.
                var items = context.Set<TItem>();
                context.Set<TItem>().RemoveRange(items);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        #endregion
    }
}
