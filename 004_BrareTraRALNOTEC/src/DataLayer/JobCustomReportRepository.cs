/*
 * Gives data access to saved custom job reports on top of the shared base repository. Lookups by
 * id, name or creator go through PA7Query, and create and update pass straight to the base class.
 * Delete first turns the id into an entity and then removes it.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class JobCustomReportRepository : BaseRepository<JobCustomReport>, IJobCustomReportRepository
    {
        public JobCustomReportRepository(BrareTraUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Create(JobCustomReport toCreate)
        {
            base.Create(toCreate);
        }

        public void Delete(int reportId)
        {
            try
            {
                // GetById returns null rather than throwing when no report has this id, so the
                // base Delete then receives null.
                var toDelete = GetById(reportId);
                Delete(toDelete);
            }
            catch (RALNOTEC.DataLayer.DataRepositoryException ex)
            {
                //Invallid ID passed, should throw exception
                throw new DataRepositoryException(ex.Message, ex);
            }
            
        }

        public JobCustomReport GetById(int id)
        {
            // SingleOrDefault returns null when nothing matches and throws if more than one row
            // has the same id.
            return PA7Query<JobCustomReport>().Where(r => r.JobCustomReportId == id).SingleOrDefault();
        }

        public JobCustomReport GetByName(string name)
        {
            return PA7Query<JobCustomReport>().Where(r => r.ReportName == name).SingleOrDefault();
        }

        public List<JobCustomReport> ListAll()
        {
            return PA7Query<JobCustomReport>().ToList();
        }

        public List<JobCustomReport> ListAllForUser(int userId)
        {
            // Only reports whose CreatorId matches are returned; an unknown user gives an empty
            // list, not null.
            return PA7Query<JobCustomReport>().Where(r => r.CreatorId == userId).ToList();
        }

        public void Update(JobCustomReport toUpdate)
        {
            base.Update(toUpdate);
        }
    }
}
