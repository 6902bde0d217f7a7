/*
 * Builds the job-detail query. The main table is Jobs, no aggregation is used, and every column
 * not from the Payusers or UserGroup tables is grouped.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.DBAccess;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    using System.Linq;
  
    internal class JobDetailQueryBuilder : BaseJobQueryBuilder
    {
        public JobDetailQueryBuilder( JobSearchCriteria criteria, List<JobColumn> columns )
        {
            this._mainTable = Table.Jobs;

            var factory = this.GetColumnFactory( criteria, columns );

            this.BuildSelects( columns, factory, false );

            this.BuildJoins( columns, factory );

            this.BuildRestrictions( criteria, factory );

            // Group is set after BuildJoins, so those columns were joined as non-grouped, but
            // BuildGroupBys and BuildOrderBys see them as grouped.
            foreach ( var column in columns.Where(c => c.ColumnTable != Table.Payusers &&  c.ColumnTable != Table.UserGroup) )
            {
                column.Group = true;
            }

            this.BuildGroupBys( columns, factory );

            this.BuildOrderBys( columns, factory, false );
        }
    }
}
