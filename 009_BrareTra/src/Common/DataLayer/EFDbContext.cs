/*
 * Entity Framework context whose model-building override adds no explicit configuration of its
 * own.
 */
using System.Data.Entity;

namespace BrareTra.Common.DataLayer
{

    internal class EFDbContext : DbContext
    {
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{

		}
	}
}
