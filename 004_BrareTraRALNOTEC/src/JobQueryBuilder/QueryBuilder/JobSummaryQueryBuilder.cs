/*
 * Builds a summary job query from a column list. The table of every column is registered as a base
 * join table before the selects are added. Only then are the joins added, because GetBaseJoins
 * returns the tables registered in that first step.
 */
using BrareTra.RALNOTEC.DAL.Infrastructure.Resources.MasterData;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DAL.Infrastructure;

namespace BrareTra.RALNOTEC.JobQueryBuilder.QueryBuilder
{
    internal class JobSummaryQueryBuilder : BaseJobQueryBuilder
    {
        public JobSummaryQueryBuilder(JobSearchCriteria criteria, List<JobColumn> columns)
        {

            var columnFactory = new ColumnFactory();
            


            foreach (var col in columns.Where(col => col.Column.Table != null))
            {
                AddBaseJoinTable(col.Column.Table);
            }

            // Only columns with a value are selected, but every column with a table still
            // contributes a join.
            columns.Where(col => col.Value != null).ToList().ForEach(col => AddSelect(col.Column, columnFactory.CreateSelect(col.Column)));


            GetBaseJoins().ForEach(t => AddJoin(t, columnFactory.CreateJoin(t.Column)));

        }
    }
}
