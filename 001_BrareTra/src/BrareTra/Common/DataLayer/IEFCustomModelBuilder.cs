/*
 * Configures an Entity Framework model and reports whether code-first and database creation are
 * turned off.
 */
using System.Data.Entity;
using System.Web;

namespace BrareTra.Common.DataLayer
{
	internal interface IEFCustomModelBuilder
	{
		void ConfigureBuilder(DbModelBuilder modelBuilder);
		bool DisableCodeFirst { get; }
		bool DisableDatabaseCreation { get; }
	}
}
