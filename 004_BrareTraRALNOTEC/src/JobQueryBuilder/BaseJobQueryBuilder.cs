/*
 * Turns a job search criteria object and its requested columns into a SQL select string plus named
 * parameters, and can wrap that select for page-by-page retrieval. Build drives BuildQueryString,
 * which creates one column factory and then fills the shared dbQuery in a fixed order: selects,
 * restrictions, joins, group bys, order bys. Restrictions must run before joins because the
 * custom-field branch can switch on useJoinRestrictions. That flag makes BuildJoins also pull in
 * tables referenced by restrictions. When the factory reports paging enabled, the finished select
 * is embedded in a ranking wrapper, and its row bounds are added to the shared parameters
 * dictionary.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class BaseJobQueryBuilder : BaseQueryBuilder, IJobQueryBuilder
    {
        /// <summary>
        /// Alias of the overall row count column that the paging wrapper always outputs.
        /// </summary>
        public const string TotalCountColumn = "TotalRecords";
        /// <summary>
        /// The builder's own parameters dictionary is handed over, so bounds added by the paging
        /// wrapper during BuildQueryString are part of the result.
        /// </summary>
        public QueryBuilderResult Build(int pageIndex, int pageSize) { return new QueryBuilderResult(BuildQueryString(pageIndex, pageSize), parameters);}
        protected virtual string BuildQueryString(int pageIndex, int pageSize) {
            var select = new SelectQuery();
            var criteria = this.jobSearchCriteria;
            var columns = criteria.JobColumns;
            // A page count combined with per-page colour or copies columns also needs the summed
            // page size, so one SUM PageSize column is appended to the requested list before the
            // factory is built.
            if (PageUnitsNeeded(columns)) columns.Add(new JobColumn { ColumnType = PAColumnType.PageSize, AggregationType = PAAggregationType.SUM });

            using (var factory = GetColumnFactory(criteria, columns))
            {
                // A null or empty aggregation type marks a plain column; a single aggregated
                // column switches selects and order bys into aggregation mode.
                var useAggregation = columns.Any(c => !string.IsNullOrEmpty(c.AggregationType));
                BuildSelects(columns, factory, useAggregation);
                BuildRestrictions(criteria, factory);
                BuildJoins(columns, factory);
                BuildGroupBys(columns, factory);
                BuildOrderBys(columns, factory, useAggregation);
                select.Select = dbQuery.ToString();
                select.Take = pageSize;
                // pageIndex is 1-based: page 3 with size 20 gives Skip 40 and Take 20, which the
                // paging wrapper turns into rows 41 to 60.
                select.Skip = ((pageIndex - 1) * pageSize);
                return factory.PagingEnabled ? BuildPagingQueryContext(select) : select.Select;
            }
        }
        protected void BuildGroupBys(List<JobColumn> columns, ColumnFactory factory) {
            // True when an aggregated column's type appears in the supported-methods settings with
            // a High performance impact, both compared case-insensitively.
            var hasAggregation = columns.Where(c => !string.IsNullOrEmpty(c.AggregationType) && PASystem.Settings.PAAggregationMethodsSupported.Any(a => string.Compare(a.AggregationTypeID, c.AggregationType, true) == 0 && string.Compare(a.PerformaceImpact, "High", true) == 0)).Any();
            // With paging on and such an aggregation present, no GROUP BY is emitted at all.
            if (factory.PagingEnabled && hasAggregation) return;

            // Every non-aggregated column is grouped on, and Distinct drops repeated factory
            // columns.
            var groupBys = columns.Where(c => string.IsNullOrEmpty(c.AggregationType)).Select(x => factory.GetColumn(x)).Distinct().ToList();
            for (var i = 0; i < groupBys.Count; i++) {
                dbQuery.AddGroupBy(groupBys[i]);
            }
        }
        protected void BuildJoins(List<JobColumn> columns, ColumnFactory factory)
        {
            var seenTables = new HashSet<string>();
            // Tables come from the selected columns and, when useJoinRestrictions is set, from
            // columns used by restrictions; grouping by table name keeps the first table object
            // for each name. This query is lazy and is re-evaluated on every enumeration.
            var usedColumns = columns.Select(factory.GetColumn).Concat(useJoinRestrictions ? jobSearchCriteria.Restrictions.SelectMany(x => x.GetUsedColumns()) : new List<Column>())
                .GroupBy(x => x.TableName, (key, g) => g.First().Table);

            // The first pass joins each table directly unless it is the default FROM table, and
            // records it as seen.
            foreach (var table in usedColumns) {
                if (table.TableDef.DefaultFromTable) continue;
                dbQuery.AddJoin(factory.GetJoin(table));
                seenTables.Add(table.TableName);
                if (table.TableDef.TableType == PATableType.PageUnit) dbQuery.TableNameUsedMultiTimes = table.TableName;
            }

            // Repeats passes, asking the factory for joins that start from already-seen tables,
            // until a pass adds no join.
            while (true) {
                var addedJoin = false;
                foreach (var table in usedColumns.ToArray()) {
                    var joinStorage = factory.GetJoin(table.TableDef, t => seenTables.Contains(t.TableName));
                    if (joinStorage == null) continue;
                    // If that join carries WHERE conditions and no restriction targets this table
                    // under join restrictions, the direct join is used instead, and it is skipped
                    // when its source table is already seen.
                    if (joinStorage.HasWhereRestrictions && !(useJoinRestrictions && jobSearchCriteria.Restrictions.Any(x => x.GetUsedColumns().Any(c => c.Table == table)))) {
                        joinStorage = factory.GetJoin(table);
                        if (seenTables.Contains(joinStorage.FromTable.TableName)) continue;
                    }
                    dbQuery.AddJoin(joinStorage);
                    seenTables.Add(table.TableName);
                    // Both ends are marked seen so later passes can chain further joins off them.
                    seenTables.Add(joinStorage.FromTable.TableName);
                    addedJoin = true;
                }
                if (!addedJoin) break;
            }
         }
        protected void BuildOrderBys(List<JobColumn> columns, ColumnFactory factory, bool useAggregation) {
            // With aggregation on, only aggregated columns are sorted, ordered by SortIndex with
            // null treated as 0: indexes 2, null, 1 sort as null, 1, 2.
            var orderBys = columns.Where(c => c.SortDirection.HasValue && (!useAggregation || (useAggregation && c.AggregationType != null))).OrderBy(c => c.SortIndex ?? default(int)).Select(c => new { Key = c, Value = factory.GetColumn(c) }).ToList();
            foreach (var orderBy in orderBys) {
                // The flag is the descending flag: true for any direction other than ASC.
                dbQuery.AddOrderBy(orderBy.Value.GetCleanName(), orderBy.Key.SortDirection == PASortDirection.ASC ? false : true );
            }
        }
        protected void BuildRestrictions(JobSearchCriteria criteria, ColumnFactory factory) {
            // Remembers whether a single GroupID restriction was added, for the join-restriction
            // decision at the end.
            var addedGroupId = false;
            if (criteria.JobExportID.HasValue)
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.ExportID, criteria.JobExportID, PAWhereOperator.Equal));
            if (!string.IsNullOrEmpty(criteria.PageStatusID))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.JobPageStatus, criteria.PageStatusID, criteria.PageStatusWhereOperator));
            if (!string.IsNullOrEmpty(criteria.GroupID)) {
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.UserGroup, criteria.GroupID, criteria.GroupIDWhereOperator));
                addedGroupId = true;
            } 
            if (!string.IsNullOrEmpty(criteria.UserID))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.UserID, criteria.UserID, criteria.UserIDWhereOperator));
            if (!string.IsNullOrEmpty(criteria.GroupOrUserID))
                dbQuery.AddOrRestriction(
                         factory.GetRestriction(PAColumnType.UserID, criteria.GroupOrUserID, criteria.GroupOrUserIDWhereOperator),
                         factory.GetRestriction(PAColumnType.UserGroup, criteria.GroupOrUserID, criteria.GroupOrUserIDWhereOperator));
            if (!string.IsNullOrEmpty(criteria.MachineID))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.MachineID, criteria.MachineID, criteria.MachineIDWhereOperator));
            if (!string.IsNullOrEmpty(criteria.AccountRegex))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.AccountID, criteria.AccountRegex, PAWhereOperator.Like));
            if (!string.IsNullOrEmpty(criteria.UserRegex))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.UserID, criteria.UserRegex, PAWhereOperator.Like));
            // Asking about assignment overrides any CostCenterId: a null value is passed together
            // with CostCenterWhereOperator.
            if (criteria.CostCenterId.HasValue || criteria.IsCostCenterAssigned.HasValue)
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.CostCenter, criteria.IsCostCenterAssigned.HasValue ? (int?)null : criteria.CostCenterId, criteria.CostCenterWhereOperator));
            if (!string.IsNullOrEmpty(criteria.DocumentName))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.DocumentName, criteria.DocumentName, criteria.DocumentNameWhereOperator));
            if (!string.IsNullOrEmpty(criteria.DocumentNameRegex))
                dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.DocumentName, criteria.DocumentNameRegex, PAWhereOperator.Like));
            if (criteria.DateRestrictions != null && criteria.DateRestrictions.Any()) {
                // Each entry adds one PrintDateTime restriction built from its range type and end
                // date.
                criteria.DateRestrictions.ForEach(osd => dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.PrintDateTime, osd.RangeType, osd.RangeEndDate)));
            }

            // The group list and the user list are ORed together. Group IDs are ANDed and user
            // IDs are ORed, and a group list with a single ID is added without a wrapper.
            if ((criteria.GroupIDs != null && criteria.GroupIDs.Count > 0) || (criteria.UserIDs != null && criteria.UserIDs.Count > 0)) {
                // Example: groups [A, B] with users [u1, u2] give OR(AND(A, B), u1, u2); groups
                // [A] alone give OR(A).
                var restriction = new OrRestriction();
                if (criteria.GroupIDs != null && criteria.GroupIDs.Count > 0) {
                    var restrictionAnd = new AndRestriction();
                    foreach (var id in criteria.GroupIDs) {
                        restrictionAnd.Add(factory.GetRestriction(PAColumnType.UserGroup, id, PAWhereOperator.Equal));
                    }
                    if (restrictionAnd.Restrictions.Count == 1) restriction.Add(restrictionAnd.Restrictions[0]);
                    else restriction.Add(restrictionAnd);
                }
                if (criteria.UserIDs != null && criteria.UserIDs.Count > 0) {
                    var restrictionAnd = new AndRestriction();
                    foreach (var id in criteria.UserIDs) {
                        restrictionAnd.Add(factory.GetRestriction(PAColumnType.UserID, id, PAWhereOperator.Equal));
                    }
                    if (restrictionAnd.Restrictions.Count == 1) restriction.Add(restrictionAnd.Restrictions[0]);
                    else foreach (var userRestriction in restrictionAnd.Restrictions) restriction.Add(userRestriction);
                }
                dbQuery.AddRestriction(restriction);
            }
            if (criteria.CustomFieldMetaData != null && criteria.CustomFieldMetaData.Any())
            {
                // Entries are grouped by LevelOrder, with Full search entries sorted first inside
                // each level, so First() sees a Full entry when the level has one.
                var results = criteria.CustomFieldMetaData.OrderBy(x => x.LevelOrder).ThenByDescending(x => x.SearchType == PACustomFieldSearchType.Full).GroupBy(x => x.LevelOrder);
                // for our purposes we only need the facts with a metadata entry.
                results = results.Where(x => x.First().LevelType == PACustomFieldLevelType.Job || x.First().LevelType == PACustomFieldLevelType.JobPage);
                if (results.Any())  // to ensure we always are adding a restriction correctly
                {
                    // The whole metadata list is passed; the level filter above only decides
                    // whether a restriction is added.
                    dbQuery.AddRestriction(factory.GetRestriction(PAColumnType.CustomFieldID, criteria.CustomFieldMetaData));
                }
                // Group filters combined with custom fields turn on join restrictions, which
                // BuildJoins reads afterwards.
                if (addedGroupId || (criteria.GroupIDs != null && criteria.GroupIDs.Count > 0))
                    useJoinRestrictions = true;
            }
       }
        protected void BuildSelects(List<JobColumn> columns, ColumnFactory factory, bool useAggregation)
        {
            for (var i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                
              
                // A COUNT with no column type counts all rows and gets an empty column instead of
                // a factory lookup.
                var isCountOfAll = column.ColumnType == PAColumnType.None && column.AggregationType == PAAggregationType.COUNT;
                var selectColumn = isCountOfAll ? new Column(null, null) : factory.GetColumn(column);
                string sqlColumnName = column.ColumnName;
                // A requested TotalRecords column is dropped when aggregating without paging while
                // some Page column is aggregated.
                if (sqlColumnName == "TotalRecords" && useAggregation && !factory.PagingEnabled && columns.Any(c => c.ColumnType == PAColumnType.Page && !string.IsNullOrEmpty(c.AggregationType))) continue;
                var dbColumn = new DBColumn(selectColumn.GetCleanName(), sqlColumnName, column.DateFormat, column.AggregationType, isCountOfAll);
                dbQuery.AddSelect(dbColumn);
            }
        }
        private string BuildPagingQueryContext(SelectQuery selectQuery)
        {
            // DENSE_RANK gives rows that tie on the sort keys the same number, so they land on the
            // same page; the window total is computed before the outer WHERE, so it covers every
            // page.
            var queryTemplate = @"
SELECT *
FROM (
	SELECT DENSE_RANK() OVER(ORDER BY {0}) AS [RowNumber], l.* {1}
	FROM ({2}) AS l
) AS q2
WHERE q2.[RowNumber] BETWEEN @FirstRecord AND @LastRecord
ORDER BY q2.[RowNumber]
";
            // Bounds are inclusive: Skip 40 and Take 20 give FirstRecord 41 and LastRecord 60.
            parameters.Add("FirstRecord", selectQuery.Skip + 1);
            parameters.Add("LastRecord", selectQuery.Skip + selectQuery.Take);
            // With no order by on the query, ranking falls back to [ID] ASC.
            var orderBys = dbQuery.GetOrderBys() ?? "[ID] ASC";
            var totalCount = dbQuery.GetSelects().Select(x => x.AliasName).FirstOrDefault(x => x.Contains("TotalRecords"));
            var totalCountSql = "";
            // Check if we need to add a total records column
            if (!string.IsNullOrEmpty(totalCount)) {
                // An inner column already carrying the total is reused through MAX over all rows;
                // otherwise the wrapper counts the inner rows itself.
                totalCountSql = ", MAX(l.TotalRecords) OVER () AS TotalRecords";
            }
            else totalCountSql = ", Count(*) OVER () As TotalRecords";
            dbQuery.WithPaging = true;
            return string.Format(queryTemplate, orderBys, totalCountSql, selectQuery.Select);
        }

        protected ColumnFactory GetColumnFactory(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            // The second argument is true when any requested column name contains TotalRecords; a
            // null ColumnName throws here.
            var factory =  new ColumnFactory(jobTables, columns.Any(c => c.ColumnName.Contains("TotalRecords")));
            return factory;
        }

        private void BuildSelect(JobColumn column, ColumnFactory factory, bool useAggregation, PASortDirection sortDirection)
        {
            // Acts only for an aggregated column in aggregation mode. COUNT selects ID; other
            // aggregations use the first SQL column mapped to the column type in Job or JobPage
            // tables, falling back to ID.
            if (!string.IsNullOrEmpty(column.AggregationType) && useAggregation)
            {
                var columnName = string.Compare(column.AggregationType, "COUNT", true) == 0
                    ? "ID"
                    : PASystem.Settings.PAColumnMatrix.FirstSqlColumnByType(column.ColumnType, new[] { PATableType.Job, PATableType.JobPage }) ?? "ID";
                // The matrix entry with that exact name in a Job or JobPage table supplies the
                // table; with no match the select gets a null table.
                var columnData = PASystem.Settings.PAColumnMatrix
                    .Where(cm => string.Compare(cm.Name, columnName) == 0 && cm.TableTypes.Any(t => t == PATableType.Job || t == PATableType.JobPage))
                    ?.FirstOrDefault();
                var table = columnData != null ? factory.GetTable(columnData.TableTypes.First(t => t == PATableType.Job || t == PATableType.JobPage)) : null;
                // The count flag here needs the exact uppercase COUNT, whereas the column choice
                // above ignores case.
                dbQuery.AddSelect(new DBColumn(columnName, table, column.DateFormat, column.AggregationType, column.AggregationType == "COUNT"));
                if (sortDirection != PASortDirection.NONE)
                    dbQuery.AddOrderBy(columnName, sortDirection == PASortDirection.ASC ? false : true);
            }
        }
        protected bool PageUnitsNeeded(List<JobColumn> columns) {
            var hasPages = columns.Any(c => c.ColumnType == PAColumnType.Page);
            var addedJobPageColumns = columns.Any(c => c.ColumnType == PAColumnType.JobPageColor || c.ColumnType == PAColumnType.JobPageCopies);
            // Needs both a Page column and a per-page colour or copies column.
            return hasPages && addedJobPageColumns;
        }
    }
}
