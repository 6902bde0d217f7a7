/*
 * An Entity Framework DbContext base that hands a connection name or string to DbContext, adds no
 * model configuration, and exposes internal static members that return fixed values or do nothing.
 */
using System.Data.Entity;
using System.Runtime.CompilerServices;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// The base of the data layer's context (BrareTraEntities).
    /// </summary>
    public class EFDbContext : DbContext
    {
        /// <summary>
        /// Protected, so only derived contexts can be created; the argument goes unchanged to
        /// DbContext.
        /// </summary>
        protected EFDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        #region Methods
        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }

        /// <summary>
        /// Returns null on every call, so callers must handle a null context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EFDbContext GetInstance() { return null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() { }

        /// <summary>
        /// Returns true on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable() { return true; }

        /// <summary>
        /// Ignores both arguments and does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize(object first, object second) {}
        #endregion Methods
    }
}
