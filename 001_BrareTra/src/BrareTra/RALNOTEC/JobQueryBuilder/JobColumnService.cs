/*
 * Describes the columns that job searches and reports can show, as JobColumn objects built from
 * two sources: the physical columns that Column lists, and the custom fields in tbCustomField
 * whose type is not Rule. Each listing method copies one of Column's static sets and appends
 * custom field columns found by a fresh database query. It then converts every entry through
 * ToJobColumn, which takes display name, type, width and default flag from the
 * PAJobColumnAttributes on the column's class, and localizes list item texts with JobPropTitles in
 * the current culture.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Resources;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder.Resources;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class JobColumnService : BaseService, IJobColumnService
    {
        /// <summary>
        /// The columns the job search adds to its rows itself: the job's id (each job's row) and the
        /// number of jobs (each summary row).
        /// </summary>
        public const string InternalColumnName = "JobId";
        public const string InternalColumnName2 = "JobCount";

        public JobColumnService()
        {
        }

        public JobColumnService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory)
        {

        }

        /// <summary>
        /// The column set of a custom report's schema (JobCustomReportQueryBuilder); this program's job columns are one set.
        /// </summary>
        public JobColumnService(int schemaId)
        {
            SchemaId = schemaId;
        }

        /// <summary>
        /// Set only by the schema constructor; the other constructors leave it 0.
        /// </summary>
        public int SchemaId { get; }

        public JobColumn GetColumn(string columnKey)
        {
            var columns = new List<Column>();

            int customFieldId;
            // A key counts as a custom field only if it parses as an integer and names an in-use
            // custom field; for example "12" with no field 12 falls through to
            // Column.CreatePhysical("12").
            if (int.TryParse(columnKey, out customFieldId) && GetCustomFieldIds().Contains(customFieldId))
            {
                var customColumn = new CustomFieldColumn(customFieldId);
                // A drop-down field is expanded into its distinct columns, and only the first of
                // them is returned below.
                if (customColumn.DisplayType == PAColumnType.DropDownList)
                    columns = customColumn.GetDistinctColumns();
                else
                    columns.Add(customColumn);
            }
            else
            {
                // An unknown key gives null here, which leaves the list empty and makes the method
                // return null.
                var c = Column.CreatePhysical(columnKey);
                if (c != null)
                    columns.Add(c);
            }

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(c => ToJobColumn(c, rm)).FirstOrDefault();
        }

        public List<JobColumn> ListColumns()
        {
            var columns = new List<Column>(Column.PhysicalColumns);

            // Each custom field adds one column after the physical ones, whatever its display
            // type.
            GetCustomFieldIds().ForEach(i => columns.Add(new CustomFieldColumn(i)));

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(c => ToJobColumn(c, rm)).ToList();
        }

        public List<JobColumn> ListDefaultColumns()
        {
            // Same shape as ListColumns but starting from Column.DefaultColumns; every custom
            // field is appended too, so all of them are part of the returned defaults.
            var columns = new List<Column>(Column.DefaultColumns);

            GetCustomFieldIds().ForEach(i => columns.Add(new CustomFieldColumn(i)));

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(c => ToJobColumn(c, rm)).ToList();
        }

        public List<JobColumn> ListDeprecatedColumns()
        {
            // Deprecated physical columns, again followed by every custom field column.
            var columns = new List<Column>(Column.DeprecatedColumns);

            GetCustomFieldIds().ForEach(i => columns.Add(new CustomFieldColumn(i)));

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(c => ToJobColumn(c, rm)).ToList();
        }

        public List<JobColumn> ListReportingColumns()
        {
            var columns = new List<Column>(Column.AvailableReportFields);

            // Unlike the other listings, a drop-down custom field contributes its distinct columns
            // instead of itself, so one field may give several entries.
            GetCustomFieldIds().ForEach(i =>
            {
                var customColumn = new CustomFieldColumn(i);
                if (customColumn.DisplayType == PAColumnType.DropDownList)
                    columns.AddRange(customColumn.GetDistinctColumns());
                else
                    columns.Add(customColumn);
            });

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(column => ToJobColumn(column, rm)).ToList();
        }

        /// <summary>
        /// Gives every job data view that has no columns the default ones (ListDefaultColumns).
        /// </summary>
        public void EnsureDefaultColumnsAreSet()
        {
            // Only views whose column list is null, empty or the empty JSON array "[]" are
            // changed; views that already have columns keep them.
            UnitOfWorkScope(unitOfWork =>
            {
                var empty = unitOfWork.DataContext.JobDataViews
                    .Where(v => v.JobDataViewColumns == null || v.JobDataViewColumns == "" || v.JobDataViewColumns == "[]").ToList();
                if (empty.Count > 0)
                {
                    // The defaults are serialized once and the same JSON string goes to every
                    // empty view; nothing is committed when no view was empty.
                    string defaults = Newtonsoft.Json.JsonConvert.SerializeObject(ListDefaultColumns());
                    empty.ForEach(v => v.JobDataViewColumns = defaults);
                    unitOfWork.Commit();
                }
                return empty.Count;
            });
        }

        public List<JobColumn> SearchAvailableColumns(string searchTerm)
        {
            // Matches a case-insensitive substring of the key or the display name, with a missing
            // name counting as empty; an empty search term matches every reporting column.
            return ListReportingColumns().Where(c => c.Key.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                || (c.DisplayName ?? "").IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public List<JobColumn> Search(string searchTerm)
        {
            return SearchAvailableColumns(searchTerm);
        }

        public List<JobColumn> GetAvailableJobReportColumns(bool includeDeprecated)
        {
            // Physical report fields only: unlike ListReportingColumns, no custom fields are added
            // here.
            var columns = new List<Column>(Column.AvailableReportFields);
            if (includeDeprecated)
                columns.AddRange(Column.DeprecatedColumns);

            var rm = new ResourceManager(typeof(JobPropTitles));
            return columns.Select(c => ToJobColumn(c, rm)).ToList();
        }

        public void LocalizeDisplayName(JobColumn toUpdate)
        {
            if (toUpdate != null)
            {
                // A null column is ignored. A custom column takes its stored field name and throws
                // ArgumentException if the field no longer exists. A physical column looks its key
                // up in JobPropTitles for the current culture and keeps its present name when no
                // resource is found.
                toUpdate.DisplayName = toUpdate.IsCustom ? LocalizeDisplayName(toUpdate.CustomFieldId)
                    : JobPropTitles.ResourceManager.GetString(toUpdate.Key, CultureInfo.CurrentCulture) ?? toUpdate.DisplayName;
            }
        }

        public List<JobColumn> LocalizeDisplayNames(List<JobColumn> toUpdate)
        {
            var rm = new ResourceManager(typeof(JobPropTitles));
            // Each column is rebuilt from its key or custom field id rather than updated in place,
            // so the results carry fresh metadata and other values set on the inputs are not
            // copied over.
            return
                toUpdate.Select(
                    column =>
                        ToJobColumn(
                            column.IsCustom
                            ? new CustomFieldColumn(column.CustomFieldId)
                            : Column.CreatePhysical(column.Key), rm)).ToList();
        }

        /// <summary>
        /// Gets the custom field information for the specified field Id. Returns null if the field doesn't exist.
        /// </summary>
        protected CustomField GetCustomField(int fieldId)
        {
            return UnitOfWorkScope<CustomField>(unitOfWork =>
            {
                var results = new List<CustomField>();

                // The id is passed as a parameter, and FieldType is converted to PAColumnType via
                // Enum.ToObject; with no matching row the list stays empty and null is returned.
                unitOfWork.ExecuteReader(reader => results.Add(new CustomField(
                    (int)reader["CustomFieldId"],
                    (string)reader["FieldName"],
                    (PAColumnType)Enum.ToObject(typeof(PAColumnType), reader["FieldType"])
                    )), "SELECT CustomFieldId, FieldName, FieldType FROM tbCustomField WHERE CustomFieldId = @p1", new SqlParameter("p1", fieldId));

                return results.FirstOrDefault();
            });
        }

        /// <summary>
        /// Gets a list of CustomField IDs that are in use
        /// </summary>
        protected List<int> GetCustomFieldIds()
        {
            return UnitOfWorkScope<List<int>>(unitOfWork =>
            {
                var results = new List<int>();

                // Rule fields are left out; ids come back in whatever order the database returns
                // them, and the query runs on every call.
                unitOfWork.ExecuteReader(reader => results.Add((int)reader["CustomFieldId"]),
                    "SELECT CustomFieldId FROM dbo.tbCustomField WHERE FieldType <> @p1", new SqlParameter("@p1", (int)PAColumnType.Rule));

                return results;
            });
        }

        private JobColumn ToJobColumn(Column c, ResourceManager rm)
        {
            // Every column class must carry PAJobColumnAttributes, because display name, display
            // type, width and default flag come from it and not from the column instance.
            var attributes = (Models.PAJobColumnAttributes)Attribute.GetCustomAttribute(c.GetType(), typeof(Models.PAJobColumnAttributes));
            var key = c.Key;
            // ColumnID is null when the column's ID does not parse as a ushort, for example a
            // non-numeric ID or one above 65535. List item texts are resource lookups by item key.
            // A custom column is a report field only for drop-down or text fields, and a physical
            // one only for the listed types. CustomFieldId stays 0 for physical columns.
            return new JobColumn(key, attributes.DisplayNameHelper.Get(key), attributes.DisplayType, c.Operators, c.DefaultValue(), c.Unit)
            {
                ColumnID = ushort.TryParse(c.ID, out var id) ? id : (ushort?)null,
                IsCustom = c is CustomFieldColumn,
                List = c.List == null
                           ? null
                           : c.List.Select(i => new JobColumnListItem(i.Value, rm.GetString(i.Key, CultureInfo.CurrentCulture)))
                               .ToList(),
                AverageWidth = attributes.AverageWidth,
                IsDefault = attributes.IsDefault,
                IsReportField = c is CustomFieldColumn
                                ? ((CustomFieldColumn)c).DisplayType == PAColumnType.DropDownList
                                  || ((CustomFieldColumn)c).DisplayType == PAColumnType.Text
                                : c is RealCost
                                  || c is Duplex
                                  || c is Color
                                  || c is DateField
                                  || c is TimeField
                                  || c is Pages
                                  || c is Copies
                                  || c is RealTotalCost
                                  || c is InputTray
                                  || c is OutputTray
                                  || c is MediaSize,
                CustomFieldId = c is CustomFieldColumn ? ((CustomFieldColumn)c).CustomFieldId : 0
            };
        }

        private string LocalizeDisplayName(int customFieldId)
        {
            // Returns the name stored in tbCustomField as it is; no resource or culture lookup is
            // made for custom fields.
            var field = GetCustomField(customFieldId);
            if (field == null) throw new ArgumentException("Specified custom field doesn't exist", "customFieldId");

            return field.Name;
        }
    }
}
