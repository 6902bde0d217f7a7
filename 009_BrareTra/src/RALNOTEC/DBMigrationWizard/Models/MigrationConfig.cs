using System;
using System.Collections.Generic;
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

        /// <summary>
        /// The legacy SQL Server database's connection string, for the job history's SqlHelper.
        /// </summary>
        public static string ZalnoBexConnectionString { get; set; }

        /// <summary>
        /// The job history to move (the job options page): none, from StartTime to EndTime (now when
        /// unset; ReadLogJobType: logged jobs only), or the job ids JobIdFrom to JobIdTo.
        /// </summary>
        public MigrateJobOption JobMigrationOption { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool ReadLogJobType { get; set; }
        public int JobIdFrom { get; set; }
        public int JobIdTo { get; set; }

        /// <summary>
        /// The custom fields migrated so far: the legacy field's ID and its new FieldId (PA7Id).
        /// </summary>
        public List<MigratedField> Fields { get; } = new List<MigratedField>();

        /// <summary>
        /// The legacy ids of the groups being migrated (user or printer groups).
        /// </summary>
        public IList<int> Groups { get; set; } = new List<int>();

        /// <summary>
        /// The field descriptors a legacy rule's field names are looked up in, per kind of job: the
        /// legacy custom fields by name, one list for every kind.
        /// </summary>
        public IEnumerable<MigratedField> GetPrintFieldDescriptor(DbConnection source) => GetFieldDescriptor(source);
        public IEnumerable<MigratedField> GetFaxFieldDescriptor(DbConnection source) => GetFieldDescriptor(source);
        public IEnumerable<MigratedField> GetScanFieldDescriptor(DbConnection source) => GetFieldDescriptor(source);
        public IEnumerable<MigratedField> GetControlFieldDescriptor(DbConnection source) => GetFieldDescriptor(source);

        private static IEnumerable<MigratedField> GetFieldDescriptor(DbConnection source)
        {
            using (var command = source.CreateCommand())
            {
                command.CommandText = "SELECT ID, Description FROM CustomFields";
                using (var reader = command.ExecuteReader())
                {
                    var fields = new List<MigratedField>();
                    while (reader.Read())
                        fields.Add(new MigratedField { ID = Convert.ToInt32(reader["ID"]), Name = Convert.ToString(reader["Description"]) });
                    return fields;
                }
            }
        }

        public Lazy<DbProviderFactory> SourceProviderConnectionSettings { get; }
        public Lazy<string> SourceConnectionSettings { get; }
        public Lazy<DbProviderFactory> DestinationProviderConnectionSettings { get; }
        public Lazy<string> DestinationConnectionSettings { get; }
    }

    /// <summary>
    /// A legacy custom field: its ID and name, and the FieldId it was given (PA7Id).
    /// </summary>
    internal class MigratedField
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int PA7Id { get; set; }
    }
}
