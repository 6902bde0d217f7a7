/*
 * Stores and reads users' custom job reports through the BrareTra unit of work. Writes pass
 * Validate, which only demands a name. ToBlobs then turns the criteria and column lists into JSON
 * text on the entity before it is added, or copied onto the stored row, and committed. Every read
 * goes through List, which queries without tracking, sorts by report name and runs FromBlobs, so
 * callers always get non-null criteria and column lists. Each call opens and disposes its own unit
 * of work, so no entity stays attached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// The users' custom job reports on the BrareTra context (table JobCustomReport): a report's
    /// search criteria and columns are stored as JSON in SearchCriteriaBlob, SelectedColumnsBlob and
    /// TotalOnColumnsBlob and read back into SearchCriteria, SelectedColumns and TotalOnColumns.
    /// The column lists of the report builder (GetDetailColumns, GetTotalOnColumns) belong to the
    /// report renderer left out of the build (README), and nothing in the build calls them.
    /// </summary>
    public class JobCustomReportService : BaseService, IJobCustomReportService
    {
        public JobCustomReportService()
            : base() { }

        public JobCustomReportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) { }

        public ValidateResult Create(JobCustomReport toCreate)
        {
            // A failed check returns before ToBlobs, so an invalid report is neither altered nor
            // saved.
            var result = Validate(toCreate);
            if (!result.Success)
                return result;

            ToBlobs(toCreate);
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                unitOfWork.DataContext.JobCustomReports.Add(toCreate);
                unitOfWork.Commit();
            }
            // The id is read after Commit, so it carries the key the save produced.
            result.SavedId = toCreate.JobCustomReportId;
            return result;
        }

        public List<JobCustomReport> GetAllForUser(int userId)
        {
            return List(r => r.CreatorId == userId);
        }

        public List<JobCustomReport> GetAll()
        {
            return List(r => true);
        }

        public JobCustomReport GetById(int id)
        {
            // SingleOrDefault gives null when no row has the id, and throws if more than one does.
            return List(r => r.JobCustomReportId == id).SingleOrDefault();
        }

        public ValidateResult Update(JobCustomReport toUpdate)
        {
            var result = Validate(toUpdate);
            if (!result.Success)
                return result;

            ToBlobs(toUpdate);
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // Find loads the stored row. When there is none, the result gets "Not found" and
                // nothing is committed.
                var stored = unitOfWork.DataContext.JobCustomReports.Find(toUpdate.JobCustomReportId);
                if (stored == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                // SetValues copies every incoming scalar value over the stored row, including the
                // fresh blobs and DateModified. The report is therefore overwritten as a whole,
                // not merged.
                unitOfWork.DataContext.Entry(stored).CurrentValues.SetValues(toUpdate);
                unitOfWork.Commit();
            }
            result.SavedId = toUpdate.JobCustomReportId;
            return result;
        }

        public ValidateResult Delete(int id)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // A missing id gives a failed result rather than an exception.
                var stored = unitOfWork.DataContext.JobCustomReports.Find(id);
                if (stored == null)
                    return new ValidateResult(false, "Not found");
                unitOfWork.DataContext.JobCustomReports.Remove(stored);
                unitOfWork.Commit();
            }
            return new ValidateResult();
        }

        public IEnumerable<JobColumn> GetDetailColumns()
        {
            throw new NotSupportedException("The report builder's columns are left out of the build (README).");
        }

        public IEnumerable<JobColumn> GetTotalOnColumns()
        {
            throw new NotSupportedException("The report builder's columns are left out of the build (README).");
        }

        private ValidateResult Validate(JobCustomReport report)
        {
            var result = new ValidateResult();
            // A null report also fails here, which keeps ToBlobs from running on null.
            if (report == null || string.IsNullOrWhiteSpace(report.ReportName))
                result.AddError("A report needs a name.", "ReportName");
            return result;
        }

        private List<JobCustomReport> List(System.Linq.Expressions.Expression<Func<JobCustomReport, bool>> where)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // AsNoTracking returns detached reports; changes made to them are saved only by
                // passing them to Update.
                var reports = unitOfWork.DataContext.JobCustomReports.AsNoTracking().Where(where).OrderBy(r => r.ReportName).ToList();
                // FromBlobs runs after ToList, so it works on objects in memory rather than inside
                // the query.
                reports.ForEach(FromBlobs);
                return reports;
            }
        }

        /// <summary>
        /// The criteria and columns into their stored form.
        /// </summary>
        private static void ToBlobs(JobCustomReport report)
        {
            // Null criteria or lists are stored as an empty object or an empty array. For example,
            // a report with no selected columns gets SelectedColumnsBlob "[]".
            report.SearchCriteriaBlob = JsonConvert.SerializeObject(report.SearchCriteria ?? new JobSearchCriteria());
            report.SelectedColumnsBlob = JsonConvert.SerializeObject(report.SelectedColumns ?? new List<JobColumn>());
            report.TotalOnColumnsBlob = JsonConvert.SerializeObject(report.TotalOnColumns ?? new List<JobColumn>());
            // DateModified takes local time and is reset on every create and update.
            report.DateModified = DateTime.Now;
        }

        /// <summary>
        /// The criteria and columns from their stored form.
        /// </summary>
        private static void FromBlobs(JobCustomReport report)
        {
            // A null or empty blob reads back as a new empty object or list, so these properties
            // are never null after a read.
            report.SearchCriteria = string.IsNullOrEmpty(report.SearchCriteriaBlob) ? new JobSearchCriteria()
                : JsonConvert.DeserializeObject<JobSearchCriteria>(report.SearchCriteriaBlob);
            report.SelectedColumns = string.IsNullOrEmpty(report.SelectedColumnsBlob) ? new List<JobColumn>()
                : JsonConvert.DeserializeObject<List<JobColumn>>(report.SelectedColumnsBlob);
            report.TotalOnColumns = string.IsNullOrEmpty(report.TotalOnColumnsBlob) ? new List<JobColumn>()
                : JsonConvert.DeserializeObject<List<JobColumn>>(report.TotalOnColumnsBlob);
        }
    }
}
