using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The tables the client web API's services read and write (tables Computer, Job, PendingJob,
    /// JobEvent, Printer).
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<BrareTra.RALNOTEC.Models.Computer> Computers { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.Job> Jobs { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.PendingJob> PendingJobs { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.JobEvent> JobEvents { get; set; }
        public virtual DbSet<BrareTra.RALNOTEC.Models.Printer> Printers { get; set; }

        partial void OnClientServicesModelCreating(DbModelBuilder modelBuilder)
        {
            // A job keeps its user and printer by id; its cost drivers, modifiers, calculated values
            // and custom values are not columns (JobService writes the counts and the cost).
            var job = modelBuilder.Entity<Models.Job>();
            job.HasKey(j => j.JobId);
            job.Property(j => j.UserId);
            job.Property(j => j.DeviceId);
            job.Ignore(j => j.User).Ignore(j => j.Device).Ignore(j => j.CostDrivers).Ignore(j => j.CalculatedValues)
                .Ignore(j => j.ProcessModifier).Ignore(j => j.UserModifier).Ignore(j => j.CustomFieldValues);
            // A company's copiers are read from table Copier by its id.
            modelBuilder.Entity<Models.Company>().Ignore(c => c.Copiers);

            // The device is kept by the name the client gave (its constructor keeps only the name);
            // the cost drivers (pages, prices) and modifiers as their XML.
            var pending = modelBuilder.Entity<Models.PendingJob>();
            pending.HasKey(p => p.PendingJobId);
            pending.Property(p => p.CostDriversXml).HasColumnName("CostDrivers");
            pending.Property(p => p.UserModifierXml).HasColumnName("UserModifier");
            pending.Property(p => p.ProcessModifierXml).HasColumnName("ProcessModifier");
            pending.Ignore(p => p.DeviceId).Ignore(p => p.PendingCustomFields).Ignore(p => p.CostDrivers)
                .Ignore(p => p.ProcessModifier).Ignore(p => p.UserModifier);

            modelBuilder.Entity<Models.JobEvent>().HasKey(e => e.JobEventId);

            // A printer is one row with its Device columns; its profile, match details and port
            // engine are not columns.
            modelBuilder.Ignore<Models.Device>();
            var printer = modelBuilder.Entity<Models.Printer>();
            printer.HasKey(p => p.DeviceId);
            printer.Property(p => p.PrintProfileId);
            printer.Ignore(p => p.PrintProfile).Ignore(p => p.PrinterMatch).Ignore(p => p.ConfigurationSetting);
            printer.Property(p => p.CreatedAt).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed);
            printer.Property(p => p.PrinterId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed);
        }
    }
}
