using System.Collections.Generic;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobReport
{
    /// <summary>
    /// A job data view's column settings: every job column (JobColumnService.ListColumns), those the
    /// view uses marked in use at their place in it (ColumnOrder, from 1).
    /// </summary>
    public class JobColumnSettings
    {
        public List<JobColumn> Columns { get; private set; }

        public static JobColumnSettings Fetch(int jobDataViewId)
        {
            List<JobColumn> inView = new JobDataViewService(new UnitOfWorkFactory(), null).GetById(jobDataViewId)?.JobColumns ?? new List<JobColumn>();
            List<JobColumn> columns = new JobColumnService().ListColumns();

            foreach (JobColumn column in columns)
            {
                int place = inView.FindIndex(c => c.ColumnKey == column.ColumnKey);
                column.IsColumnInUse = place >= 0;
                column.ColumnOrder = place + 1;
            }

            return new JobColumnSettings { Columns = columns };
        }
    }
}
