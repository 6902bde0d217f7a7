using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// Reads the jobs a search finds one row at a time, for the job file exporters; a value the
    /// database holds as null reads as DBNull.Value.
    /// </summary>
    public class JobReportingDataReader : IDisposable
    {
        private readonly List<JobSearchResult> _rows;
        private int _index = -1;

        public JobReportingDataReader(IJobSearchService jobSearchService, JobSearchCriteria criteria, List<JobExportColumn> columns)
        {
            int totalJobs;
            _rows = jobSearchService.SearchDetail(criteria, columns.Cast<JobColumn>().ToList(), null, out totalJobs);
            TotalJobs = totalJobs;
        }

        public int TotalJobs { get; private set; }

        public bool Read()
        {
            return ++_index < _rows.Count;
        }

        public object this[string field]
        {
            get { return _rows[_index][field] ?? DBNull.Value; }
        }

        public void Dispose()
        {
        }
    }
}
