/*
 * Restricts a job query to the jobs listed in the criteria through an IN restriction on the Id
 * column, passing each distinct JobID once, and adds every discriminator column to the SELECT
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class JobDetailQueryBuilder : BaseJobQueryBuilder
    {
        public JobDetailQueryBuilder(JobSearchCriteria criteria, List<JobColumn> columns) : base(criteria, columns)
        {
            this._restrictions.Add(new InRestriction(GetFullColumnName(JobColumn.Id), criteria.JobIds.Select(j => (object)j.JobID).Distinct().ToArray()));
            this._columns.Where(c => c.IsDesciminator).ToList().ForEach(c => { this._froms.Add(new ColumnFrom(c)); });
        }
    }
}
