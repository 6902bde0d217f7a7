using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A job search as the job page runs it: a saved search's filters (its company, the printed range,
    /// the user and user group, the printers and printer groups, colour and simplex jobs, the job type)
    /// and the page's settings (page, sort, result view). A job status, an original job type, the active
    /// user flag, a status and the text view are no filter of this program's searches: they keep their
    /// plain values.
    /// </summary>
    public class JobSearch
    {
        public int CompanyID { get; set; }
        public DateTime? JobStart { get; set; }
        public DateTime? End { get; set; }
        public bool? IsColor { get; set; }
        public bool? IsSimplex { get; set; }
        public Group Group { get; set; }
        public User User { get; set; }
        public int? JobStatus { get; set; }
        public PAJobType? JobType { get; set; }
        public PAJobType? OriginalJobType { get; set; }
        public bool ActiveUser { get; set; }
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
        public int ResultView { get; set; }
        public string SortField { get; set; }
        public string SortOrder { get; set; }
        public string Status { get; set; }
        public bool TextView { get; set; }
        public List<Company> CompanyList { get; set; }
        public List<Group> JobGroupList { get; set; }
        public List<User> JobUserList { get; set; }
        public List<Printer> PrintersList { get; set; }
        public List<Printer> CopiersList { get; set; }
    }

    /// <summary>
    /// A page of results: its items, the number of all items, the page's number (1 the first) and size.
    /// </summary>
    public class PaginatedResults<T>
    {
        public List<T> Items { get; set; }
        public int TotalItems { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>
    /// A job as the job page lists it.
    /// </summary>
    public class JobListItem
    {
        public int JobId { get; set; }
        public DateTime DatePrinted { get; set; }
        public string UserName { get; set; }
        public string DocumentName { get; set; }
        public int PhysicalPages { get; set; }
        public decimal TotalCost { get; set; }
    }
}
