namespace BrareTra.RALNOTEC.JobQueryBuilder.QueryBuilder
{
    using System.Collections.Generic;
    using System.Linq;

    using NLog;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.Enums;

    /// <summary>
    /// The job query builder.
    /// </summary>
    internal partial class JobCustomReportQueryBuilder : BaseJobQueryBuilder
    {
        /// <summary>
        /// The column service
        /// </summary>
        private IJobColumnService columnService;
        
        /// <summary>
        /// The needed paths
        /// </summary>
        private readonly List<string> neededPaths = new List<string>();

        /// <summary>
        /// The selected columns
        /// </summary>
        private readonly List<PAColumnType> selectedColumns = new List<PAColumnType>();

        /// <summary>
        /// Initializes a new instance of the <see cref="JobCustomReportQueryBuilder"/> class.
        /// </summary>
        /// <param name="jobCustomReport">
        /// The job custom report.
        /// </param>
        public JobCustomReportQueryBuilder(JobCustomReport jobCustomReport)
        {
            // The schema ID of the report picks which column set the service resolves against.
            columnService = new JobColumnService(jobCustomReport.SchemaID);

            // These columns are the lookup table for matching report column IDs to their column
            // types.
            var columns = columnService.GetColumns();

            var factory = new ColumnFactory();

            // Selects are built in the constructor, so the report's column list is extended as
            // soon as the builder is created.
            BuildSelects(jobCustomReport, columns, factory);
        }

        private void RemovePathPrefix(JobCustomReport jobCustomReport)
        {
            
        }

        private void AddMissingColumnPaths(JobCustomReport jobCustomReport, List<JobColumn> columns, ColumnFactory factory)
        {
            // add groups reportcolumn with test access
            var newColumns = new List<JobColumn>();
            // Only columns of these types are copied when a group attribution or text column is
            // selected; other types are never added here.
            var testColumns = columns.Where(c => c.ColumnType == PAColumnType.Text
                                             || c.ColumnType == PAColumnType.SelectableText
                                             || c.ColumnType == PAColumnType.SelectableNotPersistedText
                                             || c.ColumnType == PAColumnType.Native
                                             || c.ColumnType == PAColumnType.ChangedAttribution
                                             || c.ColumnType == PAColumnType.OriginalAttribution
                                             || c.ColumnType == PAColumnType.AdminAttribution
                                             || c.ColumnType == PAColumnType.GroupAttribution
                                             || c.ColumnType == PAColumnType.UserName
                                             || c.ColumnType == PAColumnType.Port).ToList();
            // Columns whose ID is not in the schema are skipped and add nothing.
            foreach (var jobColumn in jobCustomReport.Columns)
            {
                var selectedColumn = columns.FirstOrDefault(c => c.ID == jobColumn.ColumnID);
                if (selectedColumn == null)
                    continue;
                
                // A group attribution or text column expands into one new entry per listed type,
                // each taking the sort direction and display order of the selected column.
                if (selectedColumn.ColumnType == PAColumnType.GroupAttribution
                    || (new[]
                             {
                                 PAColumnType.SelectableNotPersistedText, PAColumnType.SelectableText,
                                 PAColumnType.Text
                             }).Contains(selectedColumn.ColumnType))
                {
                    foreach (var testColumn in testColumns)
                    {
                        // No NodeID column can pass the type filter above, so this check never
                        // skips anything.
                        if (testColumn.ColumnType == PAColumnType.NodeID)
                            continue;
                        if (newColumns.Any(c => c.ColumnID == testColumn.ID) || jobCustomReport.Columns.Any(c => c.ColumnID == testColumn.ID))
                            continue;
                        newColumns.Add(new JobColumn()
                                       {
                                           SortDirection =  jobColumn.SortDirection, 
                                           DisplayOrder =  jobColumn.DisplayOrder, 
                                           ColumnID = testColumn.ID
                                       });
                    }
                }
            }

            // New entries are collected first and added afterwards, because adding to the report's
            // list while looping over it would throw.
            foreach (var column in newColumns)
            {
                jobCustomReport.Columns.Add(column);
            }
        }

        /// <summary>
        /// Builds the order bys.
        /// </summary>
        /// <param name="jobCustomReport">The job custom report.</param>
        /// <param name="factory">The factory.</param>
        protected void BuildOrderBys(JobCustomReport jobCustomReport, ColumnFactory factory)
        {
            // Only columns with a sort direction take part in the ordering; unsorted ones are left
            // out.
            var orderByColumns = jobCustomReport.Columns.Where(c => c.SortDirection != PASortDirection.None).ToList();
            foreach (var jobColumn in orderByColumns)
            {
                var column = columnService.GetColumn(jobColumn.ColumnID, factory);
                if (column == null)
                    continue;

                this.neededPaths.Add(column.Path.Name);

                // Every column here already has a sort direction, so the ascending fallback is
                // never used.
                var sortDirection = jobColumn.SortDirection != PASortDirection.None ? jobColumn.SortDirection : PASortDirection.Asc;
                this.AddOrderByColumn(jobCustomReport, column, sortDirection);
            }
        }

        /// <summary>
        /// Builds the selects.
        /// </summary>
        /// <param name="jobCustomReport">The job custom report.</param>
        /// <param name="columns">The columns.</param>
        protected void BuildSelects(JobCustomReport jobCustomReport, List<JobColumn> columns, ColumnFactory factory)
        {
            // Added columns must be in the report before the loop below runs, or they would
            // never be selected.
            this.AddMissingColumnPaths(jobCustomReport, columns, factory);
            Column column;
            
            // add columns tos elect
            var jobColumns = jobCustomReport.Columns.ToList();
            foreach (var jobColumn in jobColumns)
            {
                var selectedColumn = columns.FirstOrDefault(c => c.ID == jobColumn.ColumnID);

                column = columnService.GetColumn(jobColumn.ColumnID, factory);
                // Columns the service cannot resolve are skipped and add no path.
                if (column == null)
                    continue;
                // Paths can be added more than once if several columns share a path.
                this.neededPaths.Add(column.Path.Name);
                this.AddColumnToSelect(column, jobColumn.DisplayOrder, PAAggregationType.None);

                this.selectedColumns.Add(column.ColumnType);
            }
        }

        private List<JobColumn> AddMissingUserNameColumn(List<JobColumn> columns)
        {
            // add missing user name column
            if (columns.All(c => c.ColumnID != (ushort?)PAColumnType.UserName))
                columns.Add(new JobColumn() { ColumnID = (ushort)PAColumnType.UserName, DisplayOrder = 2 });
            return columns;
        }

        /// <summary>
        /// Builds the joins.
        /// </summary>
        /// <param name="columns">
        /// The columns.
        /// </param>
        /// <param name="factory">
        /// The factory.
        /// </param>
        protected void BuildJoins(List<JobColumn> columns, ColumnFactory factory)
        {
            var keyPath = factory.CreatePath("TS");
            var tsColumn = columnService.GetColumn((ushort)PAColumnType.TotalSize, factory);
            // The total size, paper size and client port paths are always added, whatever columns
            // are passed in.
            this.neededPaths.Add(tsColumn.Path.Name);

            keyPath = factory.CreatePath("PS");
            var psColumn = columnService.GetColumn((ushort)PAColumnType.PaperSize, factory);
            this.neededPaths.Add(psColumn.Path.Name);

            keyPath = factory.CreatePath("PC");
            var pcColumn = columnService.GetColumn((ushort)PAColumnType.ClientPort, factory);
            this.neededPaths.Add(pcColumn.Path.Name);
        }

        /// <summary>
        /// Adds the missing restriction columns.
        /// </summary>
        /// <param name="columns">The columns.</param>
        /// <param name="factory">The factory.</param>
        private void AddMissingRestrictionColumns(List<JobColumn> columns, ColumnFactory factory)
        {
            foreach (var column in GetColumnFromRestriction(this.Restriction))
            {
                var jobColumn = GetJobColumn(column);
                // Restriction columns already in the list are not added again.
                var selectedColumn = columns.FirstOrDefault(c => c.ColumnID == jobColumn.ColumnID);
                if (selectedColumn != null)
                {
                    continue;
                }

                var newJobColumn = new JobColumn()
                                       {
                                           ColumnID = jobColumn.ColumnID,
                                           SortDirection = jobColumn.SortDirection,
                                           DisplayOrder = jobColumn.DisplayOrder
                                       };
                var requiredColumn = GetColumn(newJobColumn, factory);
                // A restriction column that cannot be resolved is left out rather than added
                // without a definition.
                if (requiredColumn == null)
                {
                    continue;
                }

                // add missing column
                columns.Add(newJobColumn);
            }
        }

        /// <summary>
        /// Adds the order by column.
        /// </summary>
        /// <param name="jobReport">
        /// The job report.
        /// </param>
        /// <param name="column">
        /// The column.
        /// </param>
        /// <param name="sortDirection">
        /// The sort direction.
        /// </param>
        /// <param name="asColumn">
        /// The as column.
        /// </param>
        private void AddOrderByColumn(
            JobCustomReport jobReport, 
            Column column, 
            PASortDirection sortDirection, 
            string asColumn = null)
        {
            // Attribution and NodeID columns are matched as the ID type, so they share one
            // ordering entry.
            var columnType = column.ID == ((ushort)PAColumnType.Attribution).ToString() ||
                               column.ID == ((ushort)PAColumnType.NodeID).ToString()
                                   ? PAColumnType.ID
                                   : column.ColumnType;

            // At most one ordering entry is kept per column type; a later sort on the same type
            // replaces the earlier direction.
            var jobColumn = this.jobColumns.FirstOrDefault(c => c.ColumnType == columnType);
            if (jobColumn == null)
            {
                // The new entry carries the column ID, the column type and the sort direction.
                this.jobColumns.Add(new JobColumn() { ColumnID = ushort.Parse(column.ID), ColumnType = columnType, SortDirection = sortDirection });
            }
            else
            {
                jobColumn.SortDirection = sortDirection;
            }
        }

        /// <summary>
        /// Gets the required columns.
        /// </summary>
        /// <param name="jobReport">The job report.</param>
        private List<JobColumn> GetColumnsForDatabase(JobCustomReport jobReport)
        {
            // The report's list is returned as is, so changes to it affect the report.
            return jobReport.Columns;
        }
    }
}
