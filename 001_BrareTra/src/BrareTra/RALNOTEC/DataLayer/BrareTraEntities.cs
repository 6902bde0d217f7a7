using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BrareTra.Tests")]

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The BrareTra database context that BrareTraUnitOfWork, UnitOfWorkFactory and the
    /// repositories use. The designer model it came from is not in the code base; the sets are
    /// the ones the repositories read, mapped by convention from the entity classes, on the
    /// tables of BrareTra.sql. The connection string is the setting "BrareTraEntities" of the
    /// program's config.
    /// </summary>
    [DbConfigurationType(typeof(BrareTraDbConfiguration))]
    public partial class BrareTraEntities : BrareTra.Common.DataLayer.EFDbContext
    {
        public BrareTraEntities()
            : base("name=BrareTraEntities")
        {
        }

        public BrareTraEntities(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        public virtual DbSet<Queue> Queues { get; set; }
        public virtual DbSet<QueueGroup> QueueGroups { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.License> Licenses { get; set; }
        public virtual DbSet<QueueAlias> QueueAliases { get; set; }
        public virtual DbSet<QueueRoute> QueueRoutes { get; set; }
        public virtual DbSet<QueueUser> QueueUsers { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.ApiServer> QueueServers { get; set; }
        public virtual DbSet<QueueRemotePrintServiceUsers> QueueRemotePrintServiceUsers { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.PaperSize> PaperSizes { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.ReleaseJob> ReleaseJobs { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.SecureJob> SecureJobs { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.CloudSyncTask> CloudSyncTasks { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            new BrareTraModelBuilder().ConfigureBuilder(modelBuilder);
            // Tables are named after the entity classes, as in BrareTra.sql.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            // A queue's routes leave from it (PhysicalQueueId) or lead to it (TargetQueueId).
            modelBuilder.Entity<Queue>().HasMany(q => q.QueueRoutes).WithRequired().HasForeignKey(r => r.PhysicalQueueId);
            modelBuilder.Entity<Queue>().HasMany(q => q.QueueRouteSources).WithRequired().HasForeignKey(r => r.TargetQueueId);
            modelBuilder.Entity<Queue>().HasMany(q => q.Users).WithRequired(u => u.Queue).HasForeignKey(u => u.QueueId);
            modelBuilder.Entity<Queue>().HasOptional(q => q.VdRelease).WithRequired();
            modelBuilder.Entity<Queue>().HasOptional(q => q.QueueOwner).WithRequired();
            modelBuilder.Entity<Queue>().HasOptional(q => q.Logical2Physical).WithRequired();
            modelBuilder.Entity<Queue>().HasOptional(q => q.QueueSecurity).WithRequired();

            // The API servers, queue servers among them, are the rows of table QueueServer.
            modelBuilder.Entity<BrareTra.RALNOTEC.Models.ApiServer>().ToTable("QueueServer").Property(s => s.ApiServerId).HasColumnName("QueueServerId");
            modelBuilder.Entity<Queue>().HasRequired(q => q.QueueServer).WithMany().HasForeignKey(q => q.QueueServerId);

            // The job's submission details travel with the release, they are not stored.
            modelBuilder.Entity<BrareTra.RALNOTEC.Models.ReleaseJob>().Ignore(j => j.JobDetails);
            modelBuilder.Entity<BrareTra.RALNOTEC.Models.SecureJob>().Ignore(j => j.JobDetails);

            OnRulesModelCreating(modelBuilder);
            OnTasksModelCreating(modelBuilder);
            OnScreensModelCreating(modelBuilder);
            OnClientServicesModelCreating(modelBuilder);
            OnJobsModelCreating(modelBuilder);
            OnCoreModelCreating(modelBuilder);
        }

        partial void OnRulesModelCreating(DbModelBuilder modelBuilder);
        partial void OnTasksModelCreating(DbModelBuilder modelBuilder);
        partial void OnClientServicesModelCreating(DbModelBuilder modelBuilder);
        partial void OnJobsModelCreating(DbModelBuilder modelBuilder);
        partial void OnCoreModelCreating(DbModelBuilder modelBuilder);
    }

    /// <summary>
    /// Lets EF6 run on SQLite (SQL Server can't be had here): registers the SQLite provider and
    /// answers SQLiteFactory for an SQLiteConnection, else EF throws ProviderIncompatibleException.
    /// </summary>
    public class BrareTraDbConfiguration : DbConfiguration
    {
        public BrareTraDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
            // The schema comes from BrareTra.sql; EF never creates or checks it.
            SetDatabaseInitializer<BrareTraEntities>(null);
        }

        private class SQLiteProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                    return SQLiteFactory.Instance;
                if (connection is System.Data.Entity.Core.EntityClient.EntityConnection)
                    return System.Data.Entity.Core.EntityClient.EntityProviderFactory.Instance;
                return DbProviderFactories.GetFactory(connection.GetType().Namespace);
            }
        }
    }
}
