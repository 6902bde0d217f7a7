/*
 * Entity Framework context whose members do no work: the Prepare overloads return at once, IsReady
 * and Prepare(object) report true, and GetInstance yields null.
 */
using System.Data.Entity;
using System.Runtime.CompilerServices;

namespace BrareTra.Common.DataLayer
{
	internal class EFDbContext : DbContext
	{
		/// <summary>
		/// NoInlining keeps the JIT from folding each of these methods into its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Prepare()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsReady()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static EFDbContext GetInstance()
		{
			// Callers receive null here, so they must check before using the result.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool Prepare(object first)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Prepare(object first, object second)
		{
		}
	}
}
