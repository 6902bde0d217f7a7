namespace BrareTra.RALNOTEC.JobQueryBuilder.QueryBuilder
{
    using System.Collections.Generic;
    using System.Linq;

    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// What the custom report query reads of its columns and restrictions: the report's columns resolved through the
    /// column service, the ordering entries, and the columns its restriction needs.
    /// </summary>
    internal partial class JobCustomReportQueryBuilder
    {
        /// <summary>The ordering entries, one per column type.</summary>
        private readonly List<JobColumn> jobColumns = new List<JobColumn>();

        /// <summary>The report's restrictions joined by AND.</summary>
        protected IRestriction Restriction => new Conjunction(this._restrictions, Conjunction.ConjunctionType.And);

        private static List<Column> GetColumnFromRestriction(IRestriction restriction)
        {
            return restriction.RequiredColumns;
        }

        private static JobColumn GetJobColumn(Column column)
        {
            ushort id;
            return new JobColumn { ColumnID = ushort.TryParse(column.ID, out id) ? id : (ushort?)null, ColumnType = column.ColumnType };
        }

        private Column GetColumn(JobColumn jobColumn, ColumnFactory factory)
        {
            return columnService.GetColumn(jobColumn.ColumnID, factory);
        }

        /// <summary>Selects the column under its key, the report's display order kept by the order of the calls.</summary>
        private void AddColumnToSelect(Column column, int displayOrder, PAAggregationType aggregation)
        {
            this._selects.Add(new Select(column, column.Key));
        }
    }

    /// <summary>The column service as the custom report query reads it: the report columns and a column by its number.</summary>
    internal static class JobColumnServiceColumns
    {
        public static List<JobColumn> GetColumns(this IJobColumnService service)
        {
            return service.ListReportingColumns();
        }

        /// <summary>The query column of that number: a custom field's, or the physical column of that key; null for none.</summary>
        public static Column GetColumn(this IJobColumnService service, ushort? columnId, ColumnFactory factory)
        {
            var jobColumn = service.GetColumns().FirstOrDefault(c => c.ColumnID == columnId);
            if (jobColumn == null)
                return null;
            return jobColumn.IsCustom ? new CustomFieldColumn(jobColumn.CustomFieldId) : Column.CreatePhysical(jobColumn.Key);
        }
    }
}
