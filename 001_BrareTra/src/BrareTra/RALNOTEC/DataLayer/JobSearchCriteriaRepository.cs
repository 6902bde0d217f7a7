/*
 * Persists saved job search criteria through the shared data context and queries them for an
 * owner. Create and Update stamp local-time dates and only stage changes in the context, with no
 * save issued here. Update writes back a fixed list of columns. Delete removes a row by id without
 * loading it.
 */
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class JobSearchCriteriaRepository: BaseRepository<JobSearchCriteria>, IJobSearchCriteriaRepository
    {
        public void Create(JobSearchCriteria toCreate)
        {
            // Both stamps take local time, whereas the printer repository uses UTC.
            toCreate.CreatedDate = DateTime.Now;
            toCreate.UpdatedDate = DateTime.Now;

            DataContext.JobSearchCriteria.Add(toCreate);
        }

        public void Update(JobSearchCriteria toUpdate)
        {
            toUpdate.UpdatedDate = DateTime.Now;

            // Attaching first lets a detached object from outside the context be updated. Marking
            // properties on an untracked entry would not work.
            if (DataContext.Entry(toUpdate).State == EntityState.Detached)
            {
                DataContext.JobSearchCriteria.Attach(toUpdate);
            }
            // Only these columns are flagged, so CreatedDate and IsEnabled keep their stored
            // values.
            var entry = DataContext.Entry(toUpdate);
            entry.Property(e => e.Name).IsModified = true;
            entry.Property(e => e.DeviceId).IsModified = true;
            entry.Property(e => e.UserId).IsModified = true;
            entry.Property(e => e.JobName).IsModified = true;
            entry.Property(e => e.DocumentId).IsModified = true;
            entry.Property(e => e.JobDateFrom).IsModified = true;
            entry.Property(e => e.JobDateTo).IsModified = true;
            entry.Property(e => e.IsPrivate).IsModified = true;
            entry.Property(e => e.UpdatedDate).IsModified = true;
        }

        public void Delete(int jobSearchCriteriaId)
        {
            // A stub holding just the key is enough for removal. Attach throws if an entity with
            // the same key is already tracked.
            JobSearchCriteria deleteJobSearchCriteria = new JobSearchCriteria { Id = jobSearchCriteriaId };
            DataContext.JobSearchCriteria.Attach(deleteJobSearchCriteria);
            DataContext.JobSearchCriteria.Remove(deleteJobSearchCriteria);
        }

        public JobSearchCriteria Get(int id)
        {
            // Loads Device eagerly and returns null when the id does not exist.
            return DataContext.JobSearchCriteria.Where(j => j.Id == id).Include(j => j.Device).FirstOrDefault();
        }

        public List<JobSearchCriteria> ListAllForUser(int ownerId)
        {
            // Covers the owner's own criteria plus anyone's public ones, and always excludes
            // disabled rows.
            return DataContext.JobSearchCriteria.Where(j => (j.UserId == ownerId || j.IsPrivate == false) && j.IsEnabled == true)
                .OrderBy(j => j.Name)
                .ToList();
        }

        public int CountNameOccurancesForUser(int ownerId, string nameToCheck, int currentSearchcriteriaId)
        {
            // Skips the row being edited. For example, renaming criteria 5 to its own name counts
            // 0, while a different row of that owner with the name counts 1.
            return DataContext.JobSearchCriteria.Where(s => s.UserId == ownerId && s.Name == nameToCheck  && s.Id != currentSearchcriteriaId).Count();
        }
    }
}
