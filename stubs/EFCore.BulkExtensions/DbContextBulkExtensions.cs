// Stand-in for EFCore.BulkExtensions, written from the callers: BulkInsert inserts the rows through the DbContext.
using Microsoft.EntityFrameworkCore;

namespace EFCore.BulkExtensions
{
    public static class DbContextBulkExtensions
    {
        /// <summary>Inserts the entities into their table at once (through the context's change tracker).</summary>
        public static void BulkInsert<T>(this DbContext context, IList<T> entities) where T : class
        {
            context.Set<T>().AddRange(entities);
            context.SaveChanges();
        }
    }
}
