/// <Summary>
/// Abstraction of the data in the EF context
/// </Summary>

using BrareTra.Common.Models;
using System.Data.Entity;
using System.Security;

namespace BrareTra.Common.DataLayer
{
	/// <summary>
	/// Parameterless context; EF resolves the connection by convention from the class name.
	/// </summary>
	class EFDbContext : DbContext
	{
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// Adds no custom mappings; default EF conventions shape the model.
			base.OnModelCreating(modelBuilder);
		}
	}
}
