/*
 * Adds the saved job-search set to the context and, in the partial model-building hook, stops the
 * listed search fields of JobSearchCriteria from being mapped as columns.
 */
using System.Data.Entity;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The job screens' sets: the users' saved job searches (table JobSearchCriteria), whose
    /// criteria are kept as JSON in JobSearchCriteriaBlob.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<JobSearchCriteria> JobSearchCriterias { get; set; }

        /// <summary>
        /// Runs only when another part of this partial class calls it while the model is built; a
        /// new search field on JobSearchCriteria that is not added to the Ignore chain gets mapped
        /// like any other property, so the table would need a column for it.
        /// </summary>
        partial void OnJobsModelCreating(DbModelBuilder modelBuilder)
        {
            var criteria = modelBuilder.Entity<JobSearchCriteria>();
            // Names the blob property with no further settings, so it stays mapped by convention.
            criteria.Property(c => c.JobSearchCriteriaBlob);
            criteria.Ignore(c => c.CustomFieldSearchCriteria).Ignore(c => c.DatePrintedEnd).Ignore(c => c.DatePrintedStart)
                .Ignore(c => c.PrinterGroupId).Ignore(c => c.PrinterId).Ignore(c => c.RangeType).Ignore(c => c.RangeTimeZone)
                .Ignore(c => c.UserGroupId).Ignore(c => c.UserId).Ignore(c => c.JobType).Ignore(c => c.EnhancedMatchingDevice)
                .Ignore(c => c.ColorDevice).Ignore(c => c.DuplexDevice).Ignore(c => c.OnlyAccountingPending)
                .Ignore(c => c.CompareColumn).Ignore(c => c.OrderByReverse).Ignore(c => c.Visibility).Ignore(c => c.Search)
                .Ignore(c => c.SearchJobDate).Ignore(c => c.SearchJobTime).Ignore(c => c.ProcessFrom).Ignore(c => c.ProcessTo).Ignore(c => c.JobDateInterval).Ignore(c => c.TextFilters);
        }
    }
}
