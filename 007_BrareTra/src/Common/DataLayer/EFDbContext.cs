/*
 * Supplies an Entity Framework context whose model-building hook adds no mappings of its own.
 */
using System.Data.Entity;
using BrareTra.Common.Entitites;

namespace BrareTra.Common.DataLayer
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// With no constructor, the base DbContext picks its connection by convention from this class's
    /// name.
    /// </summary>
    internal class EFDbContext : DbContext
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    }
}
