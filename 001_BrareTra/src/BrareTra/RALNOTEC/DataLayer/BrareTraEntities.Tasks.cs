using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The sets of the task framework (task definitions, their schedules and run statuses) and of
    /// the report builds the tasks leave, on the tables of BrareTra.sql.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<Models.PATaskDefinition> PATaskDefinitions { get; set; }
        public virtual DbSet<Models.PATaskSchedule> PATaskSchedules { get; set; }
        public virtual DbSet<Models.PATaskStatus> PATaskStatuses { get; set; }
        public virtual DbSet<Models.ReportBuild> ReportBuilds { get; set; }

        partial void OnTasksModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Models.PATaskDefinition>().HasKey(d => d.TaskId);
            modelBuilder.Entity<Models.PATaskSchedule>().HasKey(s => s.TaskScheduleId);
            modelBuilder.Entity<Models.PATaskStatus>().HasKey(s => s.TaskStatusId);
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
