/*
 * Wraps one Entity Framework Core context in a generic repository that counts, queries, adds,
 * updates, marks for deletion and bulk-loads entities of any mapped class. Every method reaches
 * the same context field, which a constructor creates or receives and Dispose releases, so all
 * calls must happen between construction and Dispose. The query methods stream results lazily, and
 * the write methods, except DoBulkCopy, only stage changes in the change tracker until the
 * context's SaveChanges runs. Most failures are logged through AALGlobalLog with the innermost
 * exception's text and then rethrown to the caller.
 */
using GalneLor.Global;
using GalneLor.Resources;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;
using System.Linq.Expressions;

namespace GalneLor.Datenbank
{
    public class AOSystemRepositoryCore : IDisposable
    {
        /// <summary>
        /// Shared by every method and set to null by Dispose, after which any call dereferencing it
        /// with the null-forgiving operator throws a NullReferenceException.
        /// </summary>
        DbContext? context;

        /// <summary>
        /// Builds its own context from the given connection string name; a failure during
        /// construction is logged and rethrown, so no repository is returned.
        /// </summary>
        public AOSystemRepositoryCore(string connectionStringName)
        {
            try
            {
                context = new AOSystemContextCore(connectionStringName);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Takes over a context created elsewhere; Dispose on this repository also disposes that
        /// context, so the caller must not keep using it afterwards.
        /// </summary>
        public AOSystemRepositoryCore(AOSystemContextCore pContext)
        {
            try
            {
                context = pContext;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), false);
                throw ex;
            }
        }

        public AOSystemRepositoryCore()
        {
            try
            {
                context = new AOSystemContextCore();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Nulling the field after disposal makes a second Dispose call a no-op instead of
        /// disposing twice.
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
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// A null or empty string is silently ignored; otherwise the SQL runs at once against the
        /// database, outside the change tracker, with no parameters.
        /// </summary>
        public void ExecuteCommand(string sql, bool pLogEintragErzeugen = true)
        {
            if (!String.IsNullOrEmpty(sql))
            {
                try
                {
                    context!.Database.ExecuteSqlRaw(sql);
                }
                catch (Exception ex)
                {
                    // Passing false only suppresses the log entry; the exception is still rethrown
                    // either way.
                    if (pLogEintragErzeugen)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                    }
                    throw ex;
                }
            }
        }

        public bool DatabaseExists()
        {
            try
            {
                // CanConnect reports an unreachable database as false rather than throwing, so the
                // catch mainly handles other setup errors.
                return context!.Database.CanConnect();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        public void DatabaseCreate()
        {
            // EnsureCreated's result (whether it created anything) is discarded, and errors here
            // propagate without being logged.
            context!.Database.EnsureCreated();
        }

        public int Count<TItem>() where TItem : class, new()
        {
            try
            {
                return context!.Set<TItem>().AsNoTracking().Count();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Probes the table with a count query; any exception, including a lost connection, is read
        /// as "table missing" and is not logged.
        /// </summary>
        public bool TableExist<TItem>() where TItem : class, new()
        {
            try
            {
                context!.Set<TItem>().AsNoTracking().Count();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int Count<TItem>(Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            try
            {
                return context!.Set<TItem>().AsNoTracking().Where(whereClause).Count();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        public int Max<TItem>(Expression<Func<TItem, int>> pField) where TItem : class, new()
        {
            try
            {
                int lMax = 0;
                // Max over an empty set would throw because an int result cannot hold "no value",
                // so the count check turns an empty table into 0; for example, with no rows the
                // result is 0, and with values 3 and 7 it is 7.
                if (Count<TItem>() > 0)
                {
                    lMax = context!.Set<TItem>().AsNoTracking().Max(pField);
                }
                return lMax;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other Select overloads this one tracks the entities it returns, so changes
        /// made to them are saved by a later SaveChanges; the query runs only when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>() where TItem : class, new()
        {
            DbSet<TItem> items = context!.Set<TItem>();
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Because of yield return the query is sent only on enumeration, so the context must still
        /// be undisposed then, and query errors surface at the caller's loop, not here.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Where(whereClause);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, object>> orderBy) where TItem : class, new()
        {
            IOrderedQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().OrderBy(orderBy);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Eager-loads one navigation property with each entity so it can be read after the context
        /// is gone; the entities are not tracked.
        /// </summary>
        public IEnumerable<TItem> SelectInclude1<TItem>(Expression<Func<TItem, object>> include1) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Include(include1);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> SelectInclude1<TItem>(Expression<Func<TItem, object>> include1, Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().Include(include1).AsNoTracking().Where(whereClause);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Loads two navigation properties in the same query.
        /// </summary>
        public IEnumerable<TItem> SelectInclude2<TItem>(Expression<Func<TItem, object>> include1, Expression<Func<TItem, object>> include2) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Include(include1).Include(include2).AsNoTracking();
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> SelectInclude2<TItem>(Expression<Func<TItem, object>> include1, Expression<Func<TItem, object>> include2, Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Include(include1).Include(include2).Where(whereClause);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Calling Select with exactly a filter and an ordering binds to this overload rather than
        /// the paged one, because C# prefers the candidate that needs no default arguments.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause, Expression<Func<TItem, object>> orderBy) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Paging is applied after filtering and ordering so that pages are stable; zero or
        /// negative values switch paging off. Example: skip 20 and top 10 yield items 21 to 30 of
        /// the ordered, filtered set.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause, Expression<Func<TItem, object>> orderBy, int skip = 0, int top = 0) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Where(whereClause).OrderBy(orderBy);
            if (skip > 0)
            {
                items = items.Skip(skip);
            }
            if (top > 0)
            {
                items = items.Take(top);
            }

            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// The include path is a navigation name given as text, so a misspelled name fails only
        /// when the query is enumerated.
        /// </summary>
        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, bool>> whereClause, string pIncludeString) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().Where(whereClause).Include(pIncludeString);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        public IEnumerable<TItem> Select<TItem>(Expression<Func<TItem, object>> orderBy, string pIncludeString) where TItem : class, new()
        {
            IQueryable<TItem> items = context!.Set<TItem>().AsNoTracking().OrderBy(orderBy).Include(pIncludeString);
            foreach (TItem item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Only marks the item as Added in the change tracker; nothing reaches the database until
        /// SaveChanges, and the same instance is returned so generated keys appear on it after
        /// saving.
        /// </summary>
        public TItem? Insert<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                context!.Set<TItem>().Add(item);
                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Each item is staged as Added one by one; an exception partway leaves the earlier items
        /// staged in the context.
        /// </summary>
        public void InsertList<TItem>(List<TItem> listItem) where TItem : class, new()
        {
            try
            {
                DbSet<TItem> items = context!.Set<TItem>();
                foreach (var item in listItem)
                {
                    items.Add(item);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Attaching and then setting Modified makes SaveChanges write every mapped column of the
        /// item, so the passed object must hold complete values, not just the changed ones.
        /// </summary>
        public TItem? Update<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                context!.Set<TItem>().Attach(item);
                context!.Entry(item).State = EntityState.Modified;
                return item;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Setting the entry state to Deleted also starts tracking an item the context did not know
        /// yet; the row is removed only at the next SaveChanges.
        /// </summary>
        public void Delete<TItem>(TItem item) where TItem : class, new()
        {
            try
            {
                DbSet<TItem> items = context!.Set<TItem>();
                var entry = context!.Entry(item);
                if (entry != null)
                {
                    entry.State = EntityState.Deleted;
                }
                else
                {
                    items.Attach(item);
                }
                context!.Entry(item).State = EntityState.Deleted;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// The matching rows are loaded with tracking so each entity can be marked Deleted; the
        /// actual removal, one row each, happens at the next SaveChanges.
        /// </summary>
        public void DeleteWhere<TItem>(Expression<Func<TItem, bool>> whereClause) where TItem : class, new()
        {
            try
            {
                foreach (TItem item in context!.Set<TItem>().Where(whereClause))
                {
                    var entry = context!.Entry(item);
                    if (entry != null)
                    {
                        entry.State = EntityState.Deleted;
                    }
                    context!.Entry(item).State = EntityState.Deleted;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        public void DeleteAll<TItem>() where TItem : class, new()
        {
            try
            {
                foreach (TItem item in context!.Set<TItem>())
                {
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Chooses the write path from the global database system setting: some systems go through
        /// the context and save immediately, the rest stream the list to the named table with
        /// SqlBulkCopy.
        /// </summary>
        public void DoBulkCopy<TItem>(bool keepNulls, List<TItem> reader, string pTabellenname) where TItem : class, new()
        {
            try
            {
                // The global setting is converted to a 16-bit integer so it can be compared with
                // the enum members cast to int in the case labels.
                int lAdoInt = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);
                switch (lAdoInt)
                {
                    case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                        // On these systems the list is staged through InsertList and saved at
                        // once; SaveChanges also writes any other changes pending in this context.
                        InsertList(reader);
                        context!.SaveChanges();
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                        // SqlBulkCopy opens its own connection from the global connection string,
                        // so these rows bypass the context, its change tracker and any transaction
                        // it holds.
                        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString!))
                        {
                            bulkCopy.DestinationTableName = pTabellenname;
                            // The list is first turned into a DataTable whose columns must line up
                            // with the destination table for the copy to succeed.
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                        InsertList(reader);
                        context!.SaveChanges();
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                        InsertList(reader);
                        context!.SaveChanges();
                        break;
                    default:
                        // Any system value not listed above falls back to the same SQL Server bulk
                        // copy path.
                        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString!))
                        {
                            bulkCopy.DestinationTableName = pTabellenname;
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException()!.ToString(), true);
                throw ex;
            }
        }
    }
}
