using System.Data.Entity;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Allows a data context to customize the Entity Framework model.
    /// </summary>
    internal interface IEFCustomModelBuilder
    {
        /// <summary>
        /// When true, the context does not build its model through code-first conventions; the
        /// interface alone does not say what replaces them.
        /// </summary>
        bool DisableCodeFirst { get; }
        /// <summary>
        /// When true, the context does not create the database if it is missing.
        /// </summary>
        bool DisableDatabaseCreation { get; }

        /// <summary>
        /// Receives the model builder so the context can add its own mappings to the Entity
        /// Framework model.
        /// </summary>
        void ConfigureBuilder(DbModelBuilder modelBuilder);
    }
}
