using System.Data.Entity;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The sets the data layer's repositories read: a job's custom values (table
    /// JobCustomValue, one row a field), the job accounting runs (table JobAccountingRun), the print jobs a release
    /// service has seen spooled (table JobActivity).
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<JobCustomValue> JobCustomValues { get; set; }
        public virtual DbSet<JobAccountingRun> JobAccountingRuns { get; set; }
        public virtual DbSet<JobActivity> JobActivities { get; set; }

        partial void OnCoreModelCreating(DbModelBuilder modelBuilder)
        {
            var customValue = modelBuilder.Entity<JobCustomValue>();
            customValue.HasKey(v => new { v.JobId, v.FieldId });
            customValue.Ignore(v => v.Modifier).Ignore(v => v.UseBudget).Ignore(v => v.BudgetRemaining);
        }
    }
}
