using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The sets of the task framework (task definitions, their schedules and run statuses), of
    /// the report builds the tasks leave and of the system settings, on the tables of BrareTra.sql.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<Models.PATaskDefinition> PATaskDefinitions { get; set; }
        public virtual DbSet<Models.PATaskSchedule> PATaskSchedules { get; set; }
        public virtual DbSet<Models.PATaskStatus> PATaskStatuses { get; set; }
        public virtual DbSet<Models.ReportBuild> ReportBuilds { get; set; }
        public virtual DbSet<Models.SystemSettings> SystemSettings { get; set; }
        public virtual DbSet<Models.SystemConfig> SystemConfig { get; set; }

        partial void OnTasksModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Models.PATaskDefinition>().HasKey(d => d.TaskId);
            modelBuilder.Entity<Models.PATaskSchedule>().HasKey(s => s.TaskScheduleId);
            modelBuilder.Entity<Models.PATaskStatus>().HasKey(s => s.TaskStatusId);
            // The system's id, schema version and logos (SystemConfigRepository); the client logo's
            // members are columns ClientLogo, ClientLogoName and ClientLogoChanged.
            var config = modelBuilder.Entity<Models.SystemConfig>();
            config.ToTable("SystemConfig").Ignore(c => c.SetupState);
            config.Property(c => c.ClientLogo.Logo).HasColumnName("ClientLogo");
            config.Property(c => c.ClientLogo.Name).HasColumnName("ClientLogoName");
            config.Property(c => c.ClientLogo.LastChanged).HasColumnName("ClientLogoChanged");

            // The settings row keeps each settings group as an XML blob (SettingsRepository
            // reads and writes them); the group objects and profiles are not columns.
            var settings = modelBuilder.Entity<Models.SystemSettings>();
            settings.HasKey(s => s.SettingsId);
            settings.Ignore(s => s.DefaultPrintProfile).Ignore(s => s.DefaultUserProfile).Ignore(s => s.DefaultSecurityProfile)
                .Ignore(s => s.GeneralSettings).Ignore(s => s.EmailSettings).Ignore(s => s.ClientSettings).Ignore(s => s.SecureSettings)
                .Ignore(s => s.GoogleSettings).Ignore(s => s.TorvibexSettings).Ignore(s => s.NetworkSettings).Ignore(s => s.TaskSettings)
                .Ignore(s => s.AutoUpdateSettings).Ignore(s => s.RemotePrintServiceSettings);
            settings.Property(s => s.DefaultUserProfileId);
            settings.Property(s => s.DefaultPrintProfileId);
            settings.Property(s => s.DefaultUserSecurityProfileId);
            settings.Property(s => s.GeneralSettingsBlob);
            settings.Property(s => s.EmailServerSettingsBlob);
            settings.Property(s => s.ClientSettingsBlob);
            settings.Property(s => s.SecureSettingsBlob);
            settings.Property(s => s.GoogleSettingsBlob);
            settings.Property(s => s.RemotePrintServiceSettingsBlob);
            settings.Property(s => s.TorvibexSettingsBlob);
            settings.Property(s => s.NetworkSettingsBlob);
            settings.Property(s => s.TaskSettingsBlob);
            settings.Property(s => s.AutoUpdateSettingsBlob);
        }
    }

    /// <summary>
    /// The name the task status repository opens the BrareTra context under.
    /// </summary>
    internal class PaServer : BrareTraEntities
    {
    }

    /// <summary>
    /// Fixed user ids of the system.
    /// </summary>
    internal static class PA
    {
        /// <summary>
        /// The administrator account, which system actions are recorded under.
        /// </summary>
        public const int kAdminUserID = 1;
    }
}
