/*
 * Declares an Entity Framework DbContext whose model hook and static helpers contain no logic.
 * Each helper returns a fixed value and none touches shared state, so no call order is required.
 */
namespace BrareTra.Common.DataLayer
{
    using System.Data.Entity;
    using System.Runtime.CompilerServices;

    internal class EFDbContext : DbContext
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this and the other methods, so each call stays a
        /// separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Initialize(object state)
        {
            // The state argument is never read, so the result is true for any input, including
            // null.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EFDbContext GetInstance()
        {
            return null;
        }
    }
}
