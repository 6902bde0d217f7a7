/*
 * Builds the SQL text and parameters for job queries on top of the shared fragment builders. A
 * subclass constructor fills the clause lists through the protected Build* helpers, and
 * Build(pageIndex, pageSize) then renders them. A zero page index and page size give an unpaged
 * query ended by OFFSET/FETCH. Any other pair wraps the page in a derived table that also reports
 * the total row count. BuildQueryString writes _maxRecordCount and may switch _mainTable to Jobs,
 * and the fragment builders it calls read both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.DBAccess;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class BaseJobQueryBuilder : BaseQueryBuilder, IJobQueryBuilder
    {
        /// <summary>
        /// Name of the column the paged query adds with MAX(TOTAL_ROWS), which is the count of all
        /// matching rows before paging.
        /// </summary>
        public const string TotalCountColumn = "TotalRecords";

        protected BaseJobQueryBuilder()
        {
        }

        #region Public Methods

        /// <summary>
        /// The query text is built before the parameter dictionary. Only the paged form gets
        /// pageSize and pageIndex, and Dictionary.Add throws if a restriction already produced
        /// either name.
        /// </summary>
        public QueryBuilderResult Build(int pageIndex, int pageSize)
        {
            var queryString = this.BuildQueryString(pageIndex, pageSize);

            var parameters = this.BuildParametersDictionary();

            // the paged form reads the page from @pageSize and @pageIndex (zero-based)
            if (pageIndex != 0 || pageSize != 0)
            {
                parameters.Add("pageSize", pageSize);
                parameters.Add("pageIndex", pageIndex);
            }

            var result = new QueryBuilderResult(queryString, parameters);

            return result;
        }
        #endregion

        protected virtual string BuildQueryString(int pageIndex, int pageSize)
        {
            // _maxRecordCount is set before any fragment is built because BuildColumnsFragment
            // passes it to each select. It is 1 in the unpaged case and 0 when paging.
            var stringBuilder = new StringBuilder();

            // Check if TotaRecords column is needed for paging.
            this._maxRecordCount = (pageIndex == 0 && pageSize == 0) ? 1 : 0; // Setting this._maxRecordCount = 1 causes the final query to return only 1 record vs SqlRowLimitExceededException

            // Whether to use SQL Aggregations or not (i.e sums, averages)
            var useAggregation = true;
          
            // useAggregation is true only when the from list has both a JobGroups and a Jobs
            // table. In that case the main table becomes Jobs, which sets the CTE name and decides
            // which from BuildMainTableFragment picks.
            useAggregation = this._froms.Any(t => t.TableType == Table.JobGroups) && this._froms.Any(t => t.TableType == Table.Jobs);

            if (useAggregation)
            {
                this._mainTable = Table.Jobs;
            }

            stringBuilder.Append(string.Format(";WITH {0}", this._mainTable.Name)); // Add main query table
            // the CTE holds the main table's rows (dbo. names the table, not the CTE itself)
            stringBuilder.Append(string.Format(" AS (SELECT * FROM dbo.{0})\n", this._mainTable.Name));

            if (pageIndex == 0 && pageSize == 0)
            {
                stringBuilder.Append(string.Format("SELECT {0} ", this.BuildColumnsFragment()));
            }
            else
            {
                // In the paged form, COUNT(1) OVER() is evaluated over every row that matches the
                // filters before OFFSET/FETCH cuts the page. Each page row therefore carries the
                // full count, which the outer SELECT exposes as TotalRecords.
                stringBuilder.Append(string.Format("SELECT RECORD_TABLE.*, 'TotalRecords' = MAX(RECORD_TABLE.TOTAL_ROWS) from ( SELECT {0} , 'TOTAL_ROWS' = COUNT(1) OVER() ", this.BuildColumnsFragment()));
            }

            stringBuilder.Append("\nFROM " + this.BuildMainTableFragment());
            stringBuilder.Append(this.BuildJoinFragment());     // Build Join Fragment

            stringBuilder.Append(this.BuildWhereFragment());    // Build Where Fragment

            stringBuilder.Append(this.BuildGroupByFragment());  // Build Group By Fragment

            stringBuilder.Append(this.BuildOrderByFragment());  // Build Order By Fragment

            // _maxRecordCount was set to 1 above whenever both arguments are zero, so this branch
            // appends OFFSET 0 ROWS FETCH NEXT 1 ROWS ONLY.
            if (pageIndex == 0 && pageSize == 0)
            {
                // for export queries there is no customer page index and page size
                string qryExport = this._maxRecordCount > 0 ? string.Format(" OFFSET 0 ROWS FETCH NEXT {0} ROWS ONLY", this._maxRecordCount) : string.Empty;
                stringBuilder.Append(qryExport);
            }
            else
            {
                // With pageIndex 2 and pageSize 25, the OFFSET skips 50 rows and fetches rows 51
                // to 75. The derived table is then grouped and ordered again using the inner
                // texts, with their keyword prefix and NOLOCK text stripped.
                stringBuilder.Append(string.Format(" OFFSET @pageSize * @pageIndex ROWS FETCH NEXT @pageSize ROWS ONLY ) AS RECORD_TABLE GROUP BY {0}", this.BuildGroupByFragment()
                  .Replace("\nGROUP BY ", "") // the base's fragment carries its keyword
                  .Replace("NOLOCK, ", "")
                  .Replace("NOLOCK", ""))); // Replace Nolock table hints as group by can't accommadate with.
                  stringBuilder.Append(string.Format(" ORDER BY {0}", this.BuildOrderByFragment()
                    .Replace("\nORDER BY ", "")
                    .Replace("NOLOCK, ", "")
                    .Replace("NOLOCK", "")));
            }

            // Fragments are appended with no separating keywords, so each Build result carries its
            // own leading JOIN, WHERE, GROUP BY or ORDER BY text and spacing.
            var value = stringBuilder.ToString();

            // Remove bad hints
            value = value.Replace(@"WITH (NOLOCK) WITH", "WITH");

            return value;
        }

        /// <summary>
        /// Keeps only columns whose Group is true (null counts as false) and buckets them by table
        /// name. The factory then makes one group-by per table, so three grouped columns over two
        /// tables give two entries.
        /// </summary>
        protected void BuildGroupBys(List<JobColumn> columns, ColumnFactory factory)
        {
            this._groupBys.AddRange(
                from c in columns
                where
                (
                    c.Group ?? false
                )
                group c by c.ColumnTable.Name into g
                select factory.GetGroupBy(
                    g.Select(g2 => g2.JobColumnId).ToArray()
                )
            );
        }

        /// <summary>
        /// Both loops share tableInJoinList and the two ref lists, so the factory sees what earlier
        /// calls already joined. The first loop covers tables that restrictions need (flag true),
        /// and the second covers each non-grouped column's table (flag false). Restrictions and
        /// Group flags are read as they stand when this runs, so the order of calls in the
        /// constructor matters.
        /// </summary>
        protected void BuildJoins(List<JobColumn> columns, ColumnFactory factory)
        {
            var leftJoinedTables = new List<Table>();
            var innerJoinedTables = new List<Table>();
            var tableInJoinList = this._froms.Select(t => t.TableType).ToList();

            foreach (var x in this._restrictions.SelectMany(r => r.RequiredColumns))
            {
                this._joins.AddRange(factory.GetJoins(tableInJoinList, x.Table, true, ref leftJoinedTables, ref innerJoinedTables));
            }

            // Columns with a null Group also pass this test: only a grouped column is left out.
            foreach (var y in from b in columns where b.Group != true select b)
            {
                this._joins.AddRange(factory.GetJoins(tableInJoinList, y.ColumnTable, false, ref leftJoinedTables, ref innerJoinedTables));
            }

            // Remove duplicated Joins since some restrictions are using Joins.
            this._joins.RemoveAll(j => leftJoinedTables.Contains(j.Table));
            leftJoinedTables.Clear();
        }

        /// <summary>
        /// Order-by entries come only from columns whose SortDirection differs from the default,
        /// sorted by SortOrder. If none qualify, AddDefaultOrderBy gets the first grouped column,
        /// or null when no column is grouped.
        /// </summary>
        protected void BuildOrderBys(List<JobColumn> columns, ColumnFactory factory, bool useAggregation)
        {
            this._orderBys.AddRange(
                from c in columns
                where c.SortDirection != PAConstants.DEFAULT_SORT_DIRECTION
                orderby c.SortOrder
                select factory.GetOrderBy(
                    c.JobColumnId,
                    c.SortDirection
                )
            );

            if (!_orderBys.Any())
            {
                this.AddDefaultOrderBy(columns.FirstOrDefault(c => (c.Group ?? false)), factory, useAggregation, PASortDirection.Ascending);
            }
        }

        protected void BuildRestrictions(JobSearchCriteria criteria, ColumnFactory factory)
        {
            this._restrictions.Add(
                factory.GetCriteria(
                    PAJobColumnsConstants.JobType,
                    PAComparisonOperator.Equals,
                    PAJobType.Queued
                )
            );
            this._restrictions.Add(
                factory.GetCriteria(
                    PAJobColumnsConstants.JobType,
                    PAComparisonOperator.Equals,
                    PAJobType.Job
                )
            );

            // Compare restrictions are added only for a non-empty column name, while the two
            // JobType restrictions above are added on every call.
            if (!string.IsNullOrEmpty(criteria.CompareColumn))
            {
                this._restrictions.AddRange(factory.AddCompareRestriction(criteria.CompareColumn));
            }
        }

        /// <summary>
        /// For each column, in list order, this fetches a select and a from from the factory. A
        /// null from is dropped right after being added, and a null select adds no column.
        /// </summary>
        protected void BuildSelects(List<JobColumn> columns, ColumnFactory factory, bool useAggregation)
        {
            foreach (var column in columns)
            {
                var jobSelect = factory.GetSelect(column.JobColumnId, column.RFormat ?? PAConstants.REFERENCE_FORMAT_DEFAULT, useAggregation);                
                this._froms.AddRange(
                    new List<IFrom>()
                    {
                        factory.GetFrom(column.JobColumnId,false)
                    }
                );

                this._froms.RemoveAll(t => t == null);

                if ( jobSelect != null)
                {
                    jobSelect.Alias = column.JobColumnId.ToString();

                    // The alias defaults to the column id. When an earlier select has the same
                    // header but a different format, the RFormat is appended, so id 7 becomes "7_"
                    // plus its RFormat and the two columns get distinct names.
                    if ( this._selects.Any(s => s.ColumnDefinition != null && s.ColumnDefinition.Header == jobSelect.ColumnDefinition.Header && s.ColumnDefinition.Format != jobSelect.ColumnDefinition.Format) )
                    {
                        jobSelect.Alias = string.Format("{0}_{1}", jobSelect.Alias, column.RFormat);
                    }

                    this._selects.Add(jobSelect);
                }                
            }
        }

        protected ColumnFactory GetColumnFactory(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            return new JobColumnFactory(criteria, columns);
        }

        #region Private Methods

        private void AddDefaultOrderBy(JobColumn column, ColumnFactory factory, bool useAggregation, PASortDirection sortDirection)
        {
        }
        #region Protected


        protected bool PageUnitsNeeded(List<JobColumn> columns)
        {
            var answer = true;

            return answer;
        }

        #endregion
        #endregion
    }
}
