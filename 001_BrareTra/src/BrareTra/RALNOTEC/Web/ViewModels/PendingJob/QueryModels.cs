using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.QueryManager.Models
{
    /// <summary>
    /// A row of the pending job lists (~/Views/PendingJob/Index): a job held for approval.
    /// </summary>
    public class PendingJobQueryModel
    {
        public PendingJobQueryModel(PendingJobListItem job)
        {
            PrintJobId = job.PendingJobId;
            DocumentName = job.DocumentName;
            UserName = job.UserNetworkName;
            DeviceName = job.DeviceName;
            SubmittedDate = job.SubmittedDate;
        }

        /// <summary>The pending job's id, which View Job, Approve and Reject name.</summary>
        public int PrintJobId { get; set; }

        public string DocumentName { get; set; }

        public string UserName { get; set; }

        public string DeviceName { get; set; }

        public DateTime SubmittedDate { get; set; }
    }

    /// <summary>
    /// A row of the signed-in user's own pending jobs (~/Views/MyPendingJobs/Index).
    /// </summary>
    public class MyPendingJobQueryModel : PendingJobQueryModel
    {
        public MyPendingJobQueryModel(PendingJobListItem job) : base(job)
        {
        }
    }

    /// <summary>
    /// A column of the generic index lists: its heading and the row property its cell shows.
    /// </summary>
    public class NavigationHeaders
    {
        public NavigationHeaders(string name, string property)
        {
            Name = name;
            Property = property;
        }

        public string Name { get; private set; }

        public string Property { get; private set; }

        /// <summary>The partial view writing the cell (ViewData "Header" is this column).</summary>
        public string Partial()
        {
            return "_IndexCell";
        }

        /// <summary>The cell's text: the row's property of this column.</summary>
        public object ValueOf(object row)
        {
            return row.GetType().GetProperty(Property).GetValue(row);
        }
    }
}

namespace BRAVOVIO.Tools.Entities
{
    /// <summary>
    /// One page of a list, with its place among all pages (the pager reads PageNumber and PageCount).
    /// </summary>
    public interface IEntityPagedList<out T> : IEnumerable<T>
    {
        int PageNumber { get; }

        int PageCount { get; }

        int TotalItemCount { get; }
    }

    public class EntityPagedList<T> : IEntityPagedList<T>
    {
        private readonly List<T> _items;

        /// <summary>Page pageNumber (from 1) of pageSize rows of all.</summary>
        public EntityPagedList(IEnumerable<T> all, int pageNumber, int pageSize)
        {
            var list = all.ToList();
            TotalItemCount = list.Count;
            PageCount = Math.Max(1, (int)Math.Ceiling((double)list.Count / pageSize));
            PageNumber = Math.Min(Math.Max(1, pageNumber), PageCount);
            _items = list.Skip((PageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public int PageNumber { get; private set; }

        public int PageCount { get; private set; }

        public int TotalItemCount { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
