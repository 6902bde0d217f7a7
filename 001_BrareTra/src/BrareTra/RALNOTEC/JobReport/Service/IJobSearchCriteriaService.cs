using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobReport.Service
{
    public interface IJobSearchCriteriaService
    {
        ValidateResult Create(JobSearchCriteria toCreate);
        ValidateResult Update(JobSearchCriteria toUpdate);
        void Delete(int id);
        JobSearchCriteria GetById(int id);
        List<JobSearchCriteria> ListAllForUser(int userId);
    }
}
