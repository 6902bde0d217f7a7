/*
 * Turns a custom report definition into the selects, joins and order-bys of the inherited job
 * query builder. The constructor does all the work. It keeps the columns that have a value and,
 * when the footer is on, appends total columns and records the grouping column types. It then
 * writes the column list back onto the report and builds selects, joins and order-bys in that
 * order. The grouping lists filled first decide which columns get a footer select.
 */
using BrareTra.RALNOTEC.Common.Extensions;
using BrareTra.RALNOTEC.Common.Utils;
using BrareTra.RALNOTEC.DAL.Infrastructure;
using BrareTra.RALNOTEC.DAL.Infrastructure.Resources.MasterData;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using System.Collections.Generic;
using System.Linq;
using ColumnEnum = BrareTra.RALNOTEC.Models.Resource.Enums.ReportColumn.ColumnEnum;

namespace BrareTra.RALNOTEC.JobQueryBuilder.QueryBuilder
{
    /*
     * Builder for report Data load for selected columns
     */
    internal class JobCustomReportQueryBuilder : BaseJobQueryBuilder
    {
        private IJobColumnService _commonColumnService = null;

        /// <summary>
        /// Descriptions of the grouping column types, filled only when the report footer is on.
        /// </summary>
        private readonly List<string> _aggregitCollumns = new List<string>();
        /// <summary>
        /// Column types left out of the footer selects: Date and UserStatus, plus the ColumnType of
        /// each grouping column. It stays empty when the footer is off.
        /// </summary>
        private readonly List<PAColumnType> _groupCollumns = new List<PAColumnType>();

        public JobCustomReportQueryBuilder(JobCustomReport jobCustomReport)
        {
            // Columns with no value are dropped here and are never selected, joined or totalled
            // below.
            var columns = jobCustomReport.Columns.Where(c => c.Value != null).ToList();
            var columnFactory = new ColumnFactory();

            AddBonusColumnsToData(columns);

          

            if (jobCustomReport.IncludeReportFooter)
            {
                // Total columns and the COLOUR_PERCENT and BW_PERCENT columns are appended when
                // missing, so the footer can total them even if they were not among the chosen
                // columns. Matching by ColumnReference prevents duplicates, and the added columns
                // get PASortDirection.None.
                foreach (var totalColumn in jobCustomReport.Columns
                    .Where(c => c.Value != null && (c.Column.IsTotalColumn || c.Column.ColumnReference == ColumnEnum.COLOUR_PERCENT || c.Column.ColumnReference == ColumnEnum.BW_PERCENT)))
                {
                    if (!columns.Any(p => p.Column.ColumnReference == totalColumn.Column.ColumnReference))
                        columns.Add(new JobColumn { Column = totalColumn.Column, Value = totalColumn.Value, Direction = PASortDirection.None });
                }

                _groupCollumns.Add(PAColumnType.Date);
                _groupCollumns.Add(PAColumnType.UserStatus);
                foreach (var groupingColumn in columns.Where(c => c.Column.PAColumnType == PAColumnType.Grouping))
                {
                    _groupCollumns.Add(groupingColumn.Column.ColumnType);
                    _aggregitCollumns.Add(groupingColumn.Column.ColumnType.GetDescription());
                }
            }

            // Writes the expanded list back onto the report, so the caller sees any columns added
            // here.
            jobCustomReport.Columns = columns;

            // BuildSelects must run after the grouping lists are filled, because it reads
            // _groupCollumns to decide on footer selects.
            BuildSelects(jobCustomReport, columns, columnFactory);
            BuildJoins(columns, columnFactory);
            BuildOrderBys(jobCustomReport, columnFactory);
        }

        protected void BuildOrderBys(JobCustomReport jobCustomReport, ColumnFactory factory)
        {
            var fullOrderBy = new List<JobColumn>();

            if (jobCustomReport.OrderBy1Col != null && jobCustomReport.OrderBy1Col.Value != null)
                fullOrderBy.Add(jobCustomReport.OrderBy1Col);

            // A slot is skipped when it is null, has no value, or repeats an earlier
            // ColumnReference. For example, if slots 1 and 2 share a reference and slot 3 differs,
            // the order is slot 1 then slot 3.
            if (jobCustomReport.OrderBy2Col != null && jobCustomReport.OrderBy2Col.Value != null && fullOrderBy.All(p => p.Column.ColumnReference != jobCustomReport.OrderBy2Col.Column.ColumnReference))
                fullOrderBy.Add(jobCustomReport.OrderBy2Col);

            if (jobCustomReport.OrderBy3Col != null && jobCustomReport.OrderBy3Col.Value != null && fullOrderBy.All(p => p.Column.ColumnReference != jobCustomReport.OrderBy3Col.Column.ColumnReference))
                fullOrderBy.Add(jobCustomReport.OrderBy3Col);

            // Put together the OrderBy
            fullOrderBy.ForEach(c => AddOrderBy(c.Column, factory.CreateOrderBy(c.Column, c.Direction)));
        }

        protected void BuildSelects(JobCustomReport jobCustomReport, List<JobColumn> columns, ColumnFactory factory)
        {
            // Bottom row of the report displaying the final totals
            if (jobCustomReport.IncludeReportFooter)
            {
                foreach (var selectedColumn in columns)
                {

                    // Only columns whose type is not in _groupCollumns get a footer select, under
                    // the ReportFooter name, aggregated by the column's AggregationType and
                    // converted with its Type.
                    if (!_groupCollumns.Contains(selectedColumn.Column.PAColumnType))
                    {
                        var select = new Select(selectedColumn.Column.ColumnReference.GetDescription(),
                                                "ReportFooter",
                                                true,
                                                "null",
                                                selectedColumn.Column.AggregationType,
                                                selectedColumn.Column.PAColumnType)
                        {
                            DisplayName = selectedColumn.Column.Description,
                            TypeConversion = selectedColumn.Column.Type
                        };

                        AddSelect(selectedColumn.Column, select);
                    }
                }
            }

            // Create the main body of the report
            foreach (var selectedColumn in columns)
            {
                // A body select is flagged as grouped only when the report has a GroupedBy column
                // and this column equals it by ==. With no GroupedBy, every flag is false.
                var groupColumn = jobCustomReport.GroupedBy == null || jobCustomReport.GroupedBy.Column == null
                                             ? false
                                             : selectedColumn.Column == jobCustomReport.GroupedBy.Column;
                var select = new Select(selectedColumn.Column.ColumnReference.GetDescription(),
                                        GetSchemaName(selectedColumn.Column.ReferenceDatabaseEnum),
                                        groupColumn,
                                        "null",
                                        selectedColumn.Column.AggregationType,
                                        selectedColumn.Column.PAColumnType
                                       )
                                     {
                                              DisplayName = selectedColumn.Column.Description
                                     };

                AddSelect(selectedColumn.Column, select);
            }
        }

        protected void BuildJoins(List<JobColumn> columns, ColumnFactory factory)
        {
            // Fetch All columns so that they can be looped through and any required joins added
            var allActiveColumns = columns.Select(c => c.Column);
            // Columns used by the restrictions of a column's custom report template also become
            // join candidates. Union keeps one copy of a column reached both ways.
            var allColumnReferences = allActiveColumns.Union(from t in allActiveColumns
                                                             where t.CustomReportTemplateId != null
                                                             select t.CustomReportTemplate into template
                                                             from rest in template.ReportRestrictions
                                                             where rest.ReportColumn != null
                                                             select rest.ReportColumn);

            var addedJoins = new HashSet<Column>();
            // Keeps only candidates that have a table and whose table is not already a base join
            // table.
            var filteredColumns = allColumnReferences
                .Where(c => c.Table != null
                    && !BaseJoinTables.Contains(c.Table)
                    && !addedJoins.Contains(c)
                ).ToList();
            filteredColumns.ForEach(c => addedJoins.Add(c));

            filteredColumns = filteredColumns.Union(BaseJoinTables, true).ToList();

            if (filteredColumns.Any())
            {
                // Joins are added in ascending order of the table's JoinOrder, then InternalId,
                // then column description. This gives the same order however the columns were
                // picked.
                filteredColumns
                .OrderBy(c => c.Table.JoinOrder)
                .ThenBy(c => c.Table.InternalId)
                .ThenBy(c => c.ColumnReference.GetDescription())
                .ToList()
                .ForEach(c => AddJoin(c, factory.CreateJoin(c)));
            }
        }
    }
}
