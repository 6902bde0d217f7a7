/*
 * Stores users' saved job searches and runs them. Writes go through Save: it validates the
 * criteria, stamps them, serializes the whole object into its blob, and only then calls the
 * repository. Reads go through Load: it rebuilds the criteria from the blob, puts the stored row's
 * own columns back over them, and derives the JobSearch that GetJobSearchResults and the job page
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.JobReport.Service
{
    /// <summary>
    /// The users' saved job searches (the job screen's saved searches) on table JobSearchCriteria
    /// through the job search criteria repository; the criteria travel as JSON in the blob.
    /// </summary>
    public class JobSearchCriteriaService : BaseService, IJobSearchCriteriaService
    {
        public JobSearchCriteriaService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public ValidateResult Create(JobSearchCriteria toCreate)
        {
            // Nothing is written when validation fails.
            return Save(toCreate, r => r.Create(toCreate));
        }

        public ValidateResult Update(JobSearchCriteria toUpdate)
        {
            // Existence is checked through GetById, which also deserializes the blob; an unknown
            // id returns an error on JobSearchCriteriaId and writes nothing.
            if (GetById(toUpdate.JobSearchCriteriaId) == null)
            {
                var result = new ValidateResult();
                result.AddError("No saved job search has the id.", "JobSearchCriteriaId");
                return result;
            }
            return Save(toUpdate, r => r.Update(toUpdate));
        }

        public void Delete(int id)
        {
            // Unlike Update, delete runs no existence check and no validation.
            _unitOfWorkFactory.Write<IJobSearchCriteriaRepository>(_repositoryFactory, r => r.Delete(id));
        }

        public JobSearchCriteria GetById(int id)
        {
            // A null from the repository passes through Load unchanged.
            return Load(_unitOfWorkFactory.Read<IJobSearchCriteriaRepository, JobSearchCriteria>(_repositoryFactory, r => r.Get(id)));
        }

        public List<JobSearchCriteria> ListAllForUser(int userId)
        {
            // Each row is loaded, which opens its own unit of work in ToJobSearch, and the rows
            // are then sorted by name.
            return _unitOfWorkFactory.Read<IJobSearchCriteriaRepository, List<JobSearchCriteria>>(_repositoryFactory, r => r.ListAllForUser(userId))
                .Select(Load).OrderBy(c => c.Name).ToList();
        }

        public JobSearchCriteria GetJobSearchCriteria(int id)
        {
            return GetById(id);
        }

        public PaginatedResults<JobListItem> GetJobSearchResults(JobSearchCriteria criteria)
        {
            int total;
            // The page size is taken from Search when it is positive, and 25 otherwise, including
            // when Search is null; the first page is always the one fetched.
            var pager = new PagingInfo { PageIndex = 0, PageSize = criteria.Search != null && criteria.Search.PageSize > 0 ? criteria.Search.PageSize : 25 };
            // The five columns are fixed, and only DatePrinted is sorted (descending).
            var columns = new[] { "DatePrinted", "UserName", "DocumentName", "PhysicalPages", "TotalCost" }
                .Select(key => new JobColumn { ColumnKey = key, SortDirection = key == "DatePrinted" ? PASortDirection.Descending : PASortDirection.None }).ToList();
            // Rows are read by column key; a null JobId becomes 0, and null page counts and costs
            // become 0.
            List<JobListItem> jobs = new JobSearchService().SearchDetail(criteria, columns, pager, out total).Select(j => new JobListItem
            {
                JobId = j.JobId ?? 0, DatePrinted = Convert.ToDateTime(j["DatePrinted"]), UserName = Convert.ToString(j["UserName"]), DocumentName = Convert.ToString(j["DocumentName"]),
                PhysicalPages = Convert.ToInt32(j["PhysicalPages"] ?? 0), TotalCost = Convert.ToDecimal(j["TotalCost"] ?? 0m)
            }).ToList();
            // TotalItems is the count SearchDetail reports, not the number of rows on this page.
            return new PaginatedResults<JobListItem> { Items = jobs, TotalItems = total, PageNumber = 1, PageSize = pager.PageSize };
        }

        public List<JobSearchCriteria> GetJobSearchCriteriaForUser(int userId, PagingInfo pager, string searchTerm)
        {
            // This is a case-insensitive substring match, so "rep" matches "Monthly Report", and
            // an empty term matches every search.
            List<JobSearchCriteria> found = ListAllForUser(userId).Where(c => c.Name.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            // Only "NewestToOldest" reorders the results; any other value keeps the name order
            // from ListAllForUser.
            if (pager.SortColumn == "NewestToOldest")
                found = found.OrderByDescending(c => c.DateModified).ToList();
            // The filtered count is written onto the caller's pager before paging. With 23 found,
            // PageSize 10 and PageIndex 2, the call skips 20 and returns 3.
            pager.TotalItems = found.Count;
            return found.Skip(pager.PageIndex * pager.PageSize).Take(pager.PageSize).ToList();
        }

        /// <summary>
        /// A saved search needs a name that no other search of its owner has.
        /// </summary>
        private ValidateResult Validate(JobSearchCriteria criteria)
        {
            var result = new ValidateResult();
            // A blank or whitespace-only name is an error, and uniqueness is checked only when a
            // name is present.
            if (string.IsNullOrWhiteSpace(criteria.Name))
                result.AddError("A saved job search needs a name.", "Name");
            else if (_unitOfWorkFactory.Read<IJobSearchCriteriaRepository, int>(_repositoryFactory, r => r.CountNameOccurancesForUser(criteria.OwnerUserId, criteria.Name, criteria.JobSearchCriteriaId)) > 0)
                result.AddError("Another saved job search of yours has this name.", "Name");
            return result;
        }

        /// <summary>
        /// A valid search is stored with its criteria as JSON.
        /// </summary>
        private ValidateResult Save(JobSearchCriteria criteria, Action<IJobSearchCriteriaRepository> store)
        {
            var result = Validate(criteria);
            if (!result.Success)
                return result;
            // DateModified is set, in local time, before serialization, so the blob carries it
            // too.
            criteria.DateModified = DateTime.Now;
            // The entire object as it stands at this point becomes the blob.
            criteria.JobSearchCriteriaBlob = JsonConvert.SerializeObject(criteria);
            _unitOfWorkFactory.Write(_repositoryFactory, store);
            // SavedId is read after the write, so it reports whatever id the criteria carry once
            // the write is done.
            result.SavedId = criteria.JobSearchCriteriaId;
            return result;
        }

        /// <summary>
        /// The stored search with its criteria read back from the blob.
        /// </summary>
        private JobSearchCriteria Load(JobSearchCriteria stored)
        {
            // A null row, or one with no blob, is returned as is, with no Search derived.
            if (stored == null || string.IsNullOrEmpty(stored.JobSearchCriteriaBlob))
                return stored;
            // The row's own columns are copied over the deserialized values below, so the row wins
            // where the two differ.
            var criteria = JsonConvert.DeserializeObject<JobSearchCriteria>(stored.JobSearchCriteriaBlob);
            criteria.JobSearchCriteriaId = stored.JobSearchCriteriaId;
            criteria.JobSearchCriteriaBlob = stored.JobSearchCriteriaBlob;
            criteria.Name = stored.Name;
            criteria.OwnerUserId = stored.OwnerUserId;
            criteria.CompanyId = stored.CompanyId;
            criteria.UserModified = stored.UserModified;
            criteria.DateModified = stored.DateModified;
            // Search is derived last, after CompanyId has been restored, because ToJobSearch reads
            // it.
            criteria.Search = ToJobSearch(criteria);
            return criteria;
        }

        /// <summary>
        /// The search as the job page runs it: its printed range (a relative one as of now), the records
        /// its user, group, printer and printer group name, colour and simplex (duplex No) jobs, its
        /// company's page size.
        /// </summary>
        private JobSearch ToJobSearch(JobSearchCriteria criteria)
        {
            // Custom and All get no calculated range: Custom uses DatePrintedStart and
            // DatePrintedEnd, and All leaves both bounds null. Every other type is calculated by
            // DateRangeCalculator.
            var range = criteria.RangeType == PADateRangeType.Custom || criteria.RangeType == PADateRangeType.All ? null : new DateRangeCalculator().CalculateDateRange(criteria.RangeType);
            // Lookups use their own unit of work, cast to reach its DataContext; the entities
            // found are used after it is disposed.
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var db = unitOfWork.DataContext;
                Printer printer = criteria.PrinterId.HasValue ? db.Printers.Find(criteria.PrinterId.Value) : null;
                Group printerGroup = criteria.PrinterGroupId.HasValue ? db.Groups.Find(criteria.PrinterGroupId.Value) : null;
                // An id that Find does not match leaves its filter null. DuplexDevice No sets
                // IsSimplex to true, Yes sets it to false, and unset leaves it null. PageSize is
                // the company's JobsPerPage, or 25 when there is no company.
                return new JobSearch
                {
                    CompanyID = criteria.CompanyId ?? 0,
                    JobStart = range != null ? range.StartDate : criteria.RangeType == PADateRangeType.Custom ? criteria.DatePrintedStart : null,
                    End = range != null ? range.EndDate : criteria.RangeType == PADateRangeType.Custom ? criteria.DatePrintedEnd : null,
                    IsColor = criteria.ColorDevice.HasValue ? criteria.ColorDevice == PABasicFilter.Yes : (bool?)null,
                    IsSimplex = criteria.DuplexDevice.HasValue ? criteria.DuplexDevice == PABasicFilter.No : (bool?)null,
                    User = criteria.UserId.HasValue ? db.Users.Find(criteria.UserId.Value) : null,
                    Group = criteria.UserGroupId.HasValue ? db.Groups.Find(criteria.UserGroupId.Value) : null,
                    JobType = criteria.JobType,
                    PrintersList = printer == null ? null : new List<Printer> { printer },
                    JobGroupList = printerGroup == null ? null : new List<Group> { printerGroup },
                    PageNumber = 1,
                    PageSize = (criteria.CompanyId.HasValue ? db.Companies.Find(criteria.CompanyId.Value) : null)?.Options.JobsPerPage ?? 25
                };
            }
        }
    }
}
