using System;
using System.Data.Common;
using System.Security;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    /// <summary>
    /// What the wizard migrates from and to. The source (the legacy PA6 database) is set by the
    /// database pages; the destination is the database of this installation, named by its
    /// connection file (pa7connect.xml). Provider and connection are read when first used.
    /// </summary>
    internal class MigrationConfig
    {
        public MigrationConfig(string connectFilePath = null)
        {
            var destination = new ConnectionInfo();
            if (destination.Load(connectFilePath))
            {
                DestinationProviderName = destination.ProviderName;
                DestinationConnectionString = destination.ConnectionString;
            }
            SourceProviderConnectionSettings = new Lazy<DbProviderFactory>(() => DbProviderFactories.GetFactory(SourceProviderName));
            SourceConnectionSettings = new Lazy<string>(() => SourceConnectionString);
            DestinationProviderConnectionSettings = new Lazy<DbProviderFactory>(() => DbProviderFactories.GetFactory(DestinationProviderName));
            DestinationConnectionSettings = new Lazy<string>(() => DestinationConnectionString);
        }

        /// <summary>
        /// Invariant name of the source's ADO.NET provider (System.Data.SqlClient, System.Data.OleDb for Access).
        /// </summary>
        public string SourceProviderName { get; set; }
        public string SourceConnectionString { get; set; }
        public string DestinationProviderName { get; set; }
        public string DestinationConnectionString { get; set; }

        /// <summary>
        /// The password set on the wizard's password page; the migrated users' PIN password.
        /// </summary>
        public SecureString PAPassword { get; set; }

        public Lazy<DbProviderFactory> SourceProviderConnectionSettings { get; }
        public Lazy<string> SourceConnectionSettings { get; }
        public Lazy<DbProviderFactory> DestinationProviderConnectionSettings { get; }
        public Lazy<string> DestinationConnectionSettings { get; }
    }
}
