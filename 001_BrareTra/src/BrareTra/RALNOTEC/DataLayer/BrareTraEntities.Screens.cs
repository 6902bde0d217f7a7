using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The sets of the admin site's screens, on the tables of BrareTra.sql.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<Models.TransactionCode> TransactionCodes { get; set; }
        public virtual DbSet<Models.CustomField> CustomFields { get; set; }
        public virtual DbSet<Models.CustomFieldValue> CustomFieldValues { get; set; }
        public virtual DbSet<Models.User> Users { get; set; }
        public virtual DbSet<Models.UserLicense> UserLicenses { get; set; }
        public virtual DbSet<Models.UserPreference> UserPreferences { get; set; }
        public virtual DbSet<Models.UserProfile> UserProfiles { get; set; }
        public virtual DbSet<Models.SecurityProfile> SecurityProfiles { get; set; }
        public virtual DbSet<Models.CopierProfile> CopierProfiles { get; set; }
        public virtual DbSet<Models.GroupMember> GroupMembers { get; set; }
        public virtual DbSet<Models.Group> Groups { get; set; }
        public virtual DbSet<Models.PrintProfile> PrintProfiles { get; set; }
        public virtual DbSet<Models.Application> Applications { get; set; }
        public virtual DbSet<Models.Copier> Copiers { get; set; }
        public virtual DbSet<Models.JobDataView> JobDataViews { get; set; }
        public virtual DbSet<Models.JobCustomReport> JobCustomReports { get; set; }
        public virtual DbSet<Models.CannedReportContainer> CannedReportContainers { get; set; }
        public virtual DbSet<Models.CannedReport> CannedReports { get; set; }

        private void OnScreensModelCreating(DbModelBuilder modelBuilder)
        {
            // A user's profiles are kept by id (UserProfileId, SecurityProfileId); the repository
            // loads the security profile on request.
            modelBuilder.Entity<Models.User>().Property(u => u.UserProfileId);
            modelBuilder.Entity<Models.User>().Property(u => u.SecurityProfileId);
            modelBuilder.Entity<Models.User>().Ignore(u => u.UserProfile).Ignore(u => u.SecurityProfile);
            // A user profile's cost modifier and rules are not columns.
            modelBuilder.Entity<Models.UserProfile>().Ignore(p => p.CostModifier).Ignore(p => p.BasicRules).Ignore(p => p.Description)
                .Ignore(p => p.Allowance).Ignore(p => p.Account).Ignore(p => p.OverridePolicy);
            modelBuilder.Entity<Models.UserLicense>().HasKey(l => l.UserId)
                .Property(l => l.UserId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            // The last-used values and favourites are not stored; of the date-time preference, the
            // date and time formats (the account page's preferences).
            modelBuilder.Entity<Models.UserPreference>().HasKey(p => p.UserId)
                .Property(p => p.UserId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            modelBuilder.Entity<Models.UserPreference>().Ignore(p => p.LastUsedValues).Ignore(p => p.Favorites);
            modelBuilder.ComplexType<Models.DateTimePreference>().Ignore(d => d.TimeZoneName);
            modelBuilder.Entity<Models.UserPreference>().Property(p => p.DateTimePreference.DateFormat).HasColumnName("DateFormat");
            modelBuilder.Entity<Models.UserPreference>().Property(p => p.DateTimePreference.TimeFormat).HasColumnName("TimeFormat");
            modelBuilder.Entity<Models.GroupMember>().HasKey(m => new { m.GroupId, m.ObjectId, m.Type });
            // A group's directory settings and its tree are not columns.
            modelBuilder.Entity<Models.Group>().Ignore(g => g.DirectoryGroupSettings).Ignore(g => g.Depth).Ignore(g => g.ParentGroup).Ignore(g => g.SubGroups);
            modelBuilder.Entity<Models.Group>().Property(g => g.CreatedAt).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed);
            // A print profile's basic rules (table BasicRules, by PrintProfile.BasicRuleId) hold its
            // price profile (by BasicRules.PriceProfileId) and that one its paper-size prices, one
            // row per paper size; limits and custom fields are not columns.
            modelBuilder.Entity<Models.PrintProfile>().Ignore(p => p.Description).HasOptional(p => p.BasicRules).WithOptionalDependent().Map(m => m.MapKey("BasicRuleId"));
            modelBuilder.Entity<Models.BasicRules>().HasKey(r => r.BasicRuleId).Ignore(r => r.Limits).Ignore(r => r.CustomFieldList)
                .HasOptional(r => r.PriceProfile).WithOptionalDependent().Map(m => m.MapKey("PriceProfileId"));
            // Nor are the legacy rule's settings the migration wizard reads.
            modelBuilder.Entity<Models.BasicRules>().Ignore(r => r.Color).Ignore(r => r.FromPA6).Ignore(r => r.Group).Ignore(r => r.GroupID).Ignore(r => r.NotificationEmail).Ignore(r => r.NotificationThresholds)
                .Ignore(r => r.PageSize).Ignore(r => r.PageSizeID).Ignore(r => r.PrintConcurrently).Ignore(r => r.PrintOptions).Ignore(r => r.SidesID).Ignore(r => r.ZeroLimitsEnabled);
            modelBuilder.Entity<Models.PriceProfile>().HasMany(p => p.SizeOverrides).WithRequired().HasForeignKey(o => o.PriceProfileId);
            modelBuilder.Entity<Models.PriceProfileSizeOverride>().HasKey(o => new { o.PriceProfileId, o.PaperSizeId }).Ignore(o => o.OverriddenSize);
            // An application's cost modifier and rules are not columns.
            modelBuilder.Entity<Models.Application>().Ignore(a => a.CostModifier).Ignore(a => a.BasicRules);
            // An embedded copier is one row with its Device columns (the embedded device screen).
            modelBuilder.Entity<Models.Copier>().HasKey(c => c.DeviceId);
            // A job data view's columns are stored in their raw form (JobDataViewColumns).
            modelBuilder.Entity<Models.JobDataView>().Ignore(v => v.JobColumns);
            // A custom job report's criteria and columns are stored in their raw form (the *Blob columns).
            modelBuilder.Entity<Models.JobCustomReport>().Ignore(r => r.SearchCriteria).Ignore(r => r.SelectedColumns).Ignore(r => r.TotalOnColumns).Ignore(r => r.Columns).Ignore(r => r.GroupIDs);
            // A canned report container and its sub reports (by ContainerId), under the names the canned
            // report service queries; a report's parameters are stored in their raw form (ParametersBlob);
            // what the builder reads is not stored.
            var container = modelBuilder.Entity<Models.CannedReportContainer>().ToTable("CannedReportContainer");
            container.HasKey(c => c.CannedReportContainerId).Property(c => c.CannedReportContainerId).HasColumnName("ContainerId");
            container.Property(c => c.ContainerName).HasColumnName("Name");
            container.Ignore(c => c.ContainerId).Ignore(c => c.Name).Ignore(c => c.Reports)
                .Ignore(c => c.Template).Ignore(c => c.AdditionalParameters).Ignore(c => c.ReportEmail).Ignore(c => c.ReportName).Ignore(c => c.GraphTime)
                .HasMany(c => c.CannedReports).WithRequired(r => r.CannedReportContainer).HasForeignKey(r => r.CannedReportContainerId);
            var report = modelBuilder.Entity<Models.CannedReport>().ToTable("CannedReport");
            report.HasKey(r => r.CannedReportId).Property(r => r.CannedReportId).HasColumnName("ReportId");
            report.Property(r => r.ReportName).HasColumnName("Name");
            report.Property(r => r.Sequence).HasColumnName("SortOrder");
            report.Property(r => r.XmlTemplateName).HasColumnName("ReportTemplateResourceName");
            report.Property(r => r.CannedReportContainerId).HasColumnName("ContainerId");
            report.Property(r => r.ParametersBlob);
            report.Ignore(r => r.ReportId).Ignore(r => r.Name).Ignore(r => r.SortOrder).Ignore(r => r.ReportTemplateResourceName).Ignore(r => r.ContainerId)
                .Ignore(r => r.Parameters).Ignore(r => r.ReportFile).Ignore(r => r.ReportChartType).Ignore(r => r.ReportData);
        }
    }

    /// <summary>
    /// The name the user repository opens a BrareTra context of its own under, one per call.
    /// </summary>
    internal class BrareTraContext : BrareTraEntities
    {
        static BrareTraContext()
        {
            Database.SetInitializer<BrareTraContext>(null);
        }
    }

    /// <summary>
    /// The name the queue group repository opens a BrareTra context of its own under, one per call.
    /// </summary>
    internal class PAEntities : BrareTraEntities
    {
        static PAEntities()
        {
            Database.SetInitializer<PAEntities>(null);
        }
    }

    /// <summary>
    /// The context the held-job repository reads a queue's jobs on, one per call, disposed before
    /// it returns; SecureJob is its held jobs.
    /// </summary>
    internal class BrirotoContext : BrareTraEntities
    {
        static BrirotoContext()
        {
            Database.SetInitializer<BrirotoContext>(null);
        }

        public BrirotoContext(string applicationSecurityContext)
            : base(applicationSecurityContext)
        {
        }

        public IQueryable<Models.SecureJob> SecureJob => SecureJobs;

        /// <summary>
        /// Held jobs that are no longer on any queue: held for a queue that is gone.
        /// </summary>
        public IQueryable<Models.SecureJob> SecureQueueOrphanedJob => SecureJobs.Where(sj => !Queues.Any(q => q.QueueId == sj.SubmittedToQueueId));
    }

    /// <summary>
    /// ApplicationSecurityContext: the connection the program signs in to its database with (the
    /// config's BrareTraEntities, as BrareTraEntities opens it).
    /// </summary>
    internal static class DataLayerStatics
    {
        public static string ApplicationSecurityContext => "name=BrareTraEntities";
    }
}
