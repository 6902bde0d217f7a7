/*
 * Stores ad hoc job reports, listed for one user or for all users. The two column lists offer the
 * detail columns and the columns a report can total on.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public interface IJobCustomReportService
    {
        ValidateResult Create(JobCustomReport toCreate);
        List<JobCustomReport> GetAllForUser(int userId);
        List<JobCustomReport> GetAll();
        JobCustomReport GetById(int id);
        ValidateResult Update(JobCustomReport toUpdate);
        ValidateResult Delete(int id);
        IEnumerable<JobColumn> GetDetailColumns();
        IEnumerable<JobColumn> GetTotalOnColumns();
    }
}
