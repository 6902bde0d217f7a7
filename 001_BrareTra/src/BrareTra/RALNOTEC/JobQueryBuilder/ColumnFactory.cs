using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
#pragma warning disable 1591
    /// <summary>
    /// Supplies the column sets for the report designer, for reporting and for custom fields. Each
    /// set is built once per instance on first request and then reused, so a new instance is needed
    /// to pick up different criteria or custom field ids.
    /// </summary>
    internal partial class ColumnFactory
    {
        internal const string CustomFieldTableName = "CustomField";

        /// <summary>
        /// Columns offered when no layout has been chosen yet. They are shared static instances, so
        /// callers must not modify the list.
        /// </summary>
        internal static readonly List<Column> DefaultColumnsList = new List<Column>
            {
                ColumnDefinitions.Job.DatePrinted, ColumnDefinitions.User.DisplayName,
                ColumnDefinitions.Job.DocumentName, ColumnDefinitions.Job.LogicalPages,
                ColumnDefinitions.Job.Copies, ColumnDefinitions.Job.TotalCost
            };

        /// <summary>
        /// Read once, when the user columns are first built, to choose between the forward and
        /// reverse sortable created-date column. Changing it afterwards has no effect.
        /// </summary>
        private readonly BrareTra.RALNOTEC.Models.JobSearchCriteria _criteria;
        /// <summary>
        /// Left null by the constructor that takes only criteria.
        /// </summary>
        private readonly List<int> _customFieldIds;
        /// <summary>
        /// The four fields below start null and are filled on first use by their Get or Create
        /// method.
        /// </summary>
        private List<CustomFieldColumn> _customFieldColumns;
        private List<Column> _deprecatedColumns;
        private List<Column> _reportingColumns;
        private List<Column> _userColumns;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnFactory"/> class.
        /// </summary>
        /// <param name="customFieldIds">
        /// A collection of custom field ids that are valid, meaning the custom fields are "active" 
        /// and not hidden or deleted, and of the correct type (job).
        /// </param>
        /// <param name="criteria">
        /// The search criteria to determine if we're currently using a reversed date range. This matters here as we'll reversed the 
        /// DateTime sortable column in that case.
        /// </param>
        public ColumnFactory(IEnumerable<int> customFieldIds, BrareTra.RALNOTEC.Models.JobSearchCriteria criteria = null)
        {
            // A null criteria is allowed. The user columns then use the reverse sortable date
            // column.
            _criteria = criteria;
            // The ids are copied into a list, so later changes to the caller's sequence are not
            // seen.
            _customFieldIds = customFieldIds.ToList();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnFactory"/> class.
        /// </summary>
        /// <param name="criteria">
        /// The search criteria to determine if we're currently using a reversed date range. This matters here as we'll reversed the 
        /// DateTime sortable column in that case.
        /// </param>
        public ColumnFactory(BrareTra.RALNOTEC.Models.JobSearchCriteria criteria = null)
        {
            _criteria = criteria;
        }


        /// <summary>
        /// Finds the "Id" column of the Custom Field.
        /// </summary>
        public CustomFieldColumn FindIdColumn(int customFieldId)
        {
            return FindCustomFieldColumn(customFieldId, PAJobColumnAttributes.CustomFieldId);
        }


        /// <summary>
        /// Finds the "Code" column of the Custom Field.
        /// </summary>
        public CustomFieldColumn FindCodeColumn(int customFieldId)
        {
            return FindCustomFieldColumn(customFieldId, PAJobColumnAttributes.CustomFieldCode);
        }


        /// <summary>
        /// Finds the "Description" column of the Custom Field.
        /// </summary>
        public CustomFieldColumn FindDescriptionColumn(int customFieldId)
        {
            return FindCustomFieldColumn(customFieldId, PAJobColumnAttributes.CustomFieldDescription);
        }


        /// <summary>
        /// Finds the "CodeWithDescription" column of the Custom Field.
        /// </summary>
        public CustomFieldColumn FindCodeWithDescriptionColumn(int customFieldId)
        {
            return FindCustomFieldColumn(customFieldId, PAJobColumnAttributes.CustomFieldCodeWithDescription);
        }


        /// <summary>
        /// Finds the named column. Matching by the column's definition name.
        /// i.g for Client Department's Name column, you would pass in "Name".
        /// For the Department Code column (note Client Department also has a Code column) you
        /// would pass in "CustomField1.Code"
        /// </summary>
        /// <param name="columnName">Name of the column to find.</param>
        /// <param name="userOnly">
        /// If set to <c>true</c> the search will only looke for user columns, not reporting or deprecated.
        /// That means you'll find Client and Client Department columns, but not Job Type, Custom Field columns
        /// or deprecated columns like Device Function, Color Job, Duplex Job or Non-printing Pages.
        /// </param>
        public Column FindColumn(string columnName, bool userOnly = true)
        {
            Column foundColumn;
            if (userOnly)
            {
                // Uses the first match only. The concatenated user columns can list the same
                // definition more than once, for example User.DisplayName.
                foundColumn = (from x in GetAllColumns() where x.DefinitionName == columnName select x).FirstOrDefault();
            }
            else
            {
                // We have to check the reporting columns separately while retaining the extensible nature
                // of checking against the results of GetAllColumns(),
                // which should encompass custom fields, which may not have been established as of yet here.
                foundColumn = (from x in GetReportingColumns() where x.DefinitionName == columnName select x).FirstOrDefault();
                // Reporting columns take priority over user and custom field columns with the same
                // definition name.
                if (foundColumn == null)
                {
                    foundColumn = (from x in GetAllColumns(false) where x.DefinitionName == columnName select x).FirstOrDefault();
                }
            }
            return foundColumn;
        }


        /// <summary>
        /// Finds the named columnS. Matching by the column's definition name.
        /// i.g for Client Department's Name column, you would pass in "Name".
        /// For the Department Code column (note Client Department also has a Code column) you
        /// would pass in "CustomField1.Code"
        /// </summary>
        /// <param name="columnNames">Name of the columns to find.</param>
        public List<Column> FindColumns(List<string> columnNames)
        {
            // The result follows the order of GetAllColumns, not the order of columnNames. Unknown
            // names are skipped without error, and a name matching several columns returns all of
            // them.
            return (from def in GetAllColumns() where columnNames.Contains(def.DefinitionName) select def).ToList();
        }


        /// <summary>
        /// Gets all the valid job columns.
        /// </summary>
        /// <param name="userOnly">if set to <c>true</c> only columns applicable to user's 
        /// report designer, not necessarily reporting. No deprecated fields, doesn't include reporting 
        /// man table references that a user couldn't access.</param>
        public IEnumerable<Column> GetAllColumns(bool userOnly = true)
        {
            // Built lazily and cached, so the date column choice is fixed by the criteria at first
            // access.
            if (_userColumns == null)
            {
                _userColumns = CreateUserColumns();
            }
            if (userOnly)
            {
                // Filters out null entries and returns a new list, so the cache cannot be altered
                // through the result.
                return _userColumns.Where(p => p != null).ToList();
            }
            // Custom field columns are appended after the user columns, so FindColumn prefers a
            // user column when names clash.
            var custCols = GetCustomFieldColumns();
            var final = new List<Column>(_userColumns);
            final.AddRange(custCols);

            return final;
        }


        /// <summary>
        /// Gets the reporting columns. This list includes more tables that the reporting framework
        /// requires to load the reports. They do not valid for general purpose sorting or filering and
        /// should NOT be used in the report designer.
        /// </summary>
        public IEnumerable<Column> GetReportingColumns()
        {
            // Cached on first call. Callers receive the cached list itself, not a copy.
            if (_reportingColumns == null)
            {
                _reportingColumns = CreateReportingColumns();
            }
            return _reportingColumns;
        }


        /// <summary>
        /// Gets the custom field columns.
        /// </summary>
        public List<CustomFieldColumn> GetCustomFieldColumns()
        {
            if (_customFieldColumns == null)
            {
                _customFieldColumns = CreateCustomFieldColumns().Cast<CustomFieldColumn>().ToList();
            }
            return _customFieldColumns;
        }


        /// <summary>
        /// Gets any columns that is in a user's report layout that are now deprecated.
        /// From v7.1 onwards, we no longer gather device function, job type etc from CSV files.
        /// </summary>
        /// <returns></returns>
        public static List<Column> GetDeprecatedColumns()
        {
            // A new list is built on every call, but the entries are the shared definition
            // instances.
            return new List<Column>
                {
                    ColumnDefinitions.Job.ColorJob, 
                    ColumnDefinitions.Job.DuplexJob, 
                    ColumnDefinitions.Job.NonPrintingPages,
                    ColumnDefinitions.DeviceFunction.FunctionType,
                };
        }
        /// <summary>
        /// Expands each custom field id into its Id, Code, Description and CodeWithDescription
        /// columns. The definition groups are then checked, and the method throws
        /// ApplicationException if any of them holds an attribute a custom field cannot carry.
        /// </summary>
        private List<Column> CreateCustomFieldColumns()
        {
            var customFieldColumns = (_customFieldIds ?? new List<int>()).SelectMany(i => new List<CustomFieldColumn>
            {
                new CustomFieldColumn(i, PAJobColumnAttributes.CustomFieldId),
                new CustomFieldColumn(i, PAJobColumnAttributes.CustomFieldCode),
                new CustomFieldColumn(i, PAJobColumnAttributes.CustomFieldDescription),
                new CustomFieldColumn(i, PAJobColumnAttributes.CustomFieldCodeWithDescription)
            }).ToList<Column>();

            // Before proceeding, also verify these columns are valid on a custom field.
            var cols1 = ColumnDefinitions.CustomField.ResultKeys;
            var cols2 = ColumnDefinitions.CustomFieldWithDescription.ResultKeys;
            var cols3 = ColumnDefinitions.CustomFieldWithLookup.ResultKeys;
            var cols4 = ColumnDefinitions.CustomId.ResultKeys;

            ValidateCustomFieldColumns(cols1);
            ValidateCustomFieldColumns(cols2);
            ValidateCustomFieldColumns(cols3);
            ValidateCustomFieldColumns(cols4);
            return customFieldColumns;
        }


        private List<Column> CreateUserColumns()
        {
            // Each group adds its display column after its result keys, so ordering within a group
            // follows that rule.
            var clientUserColumns = new List<Column>(ColumnDefinitions.ClientUser.ResultKeys) {ColumnDefinitions.User.DisplayName};

            var userColumns = new List<Column>(ColumnDefinitions.User.ResultKeys) {ColumnDefinitions.User.DisplayName};

            var clientColumns = ColumnDefinitions.Client.ResultKeys;

            var deviceColumns = new List<Column>(ColumnDefinitions.DeviceModel.ResultKeys) {ColumnDefinitions.Device.Name};

            var departmentColumns = new List<Column>(ColumnDefinitions.ClientDepartment.ResultKeys) {ColumnDefinitions.Department.Name};

            // The forward column is used only when criteria is given and OrderByReverse is false.
            // A null criteria or a reversed range selects CreatedDateTimeReverse.
            var dt = _criteria != null && !_criteria.OrderByReverse
                    ? ColumnDefinitions.Job.CreatedDateTime
                    : ColumnDefinitions.Job.CreatedDateTimeReverse;

            var jobColumns = new List<Column>
                {
                    dt, //special "sortable" version!
                    ColumnDefinitions.Job.DatePrinted, ColumnDefinitions.Job.DocumentName,
                    ColumnDefinitions.Job.PageCost, ColumnDefinitions.Job.PageCount, ColumnDefinitions.Job.PageCountMono,
                    ColumnDefinitions.Job.PageCountColor, ColumnDefinitions.Job.MediaSize,
                    ColumnDefinitions.Job.MediaWeight, ColumnDefinitions.Job.TotalCost, ColumnDefinitions.Job.PaperCost,
                    ColumnDefinitions.Job.MediaSubtotal, ColumnDefinitions.Job.CostCenter, ColumnDefinitions.Job.Lookup,
                    ColumnDefinitions.Job.SheetsPrinted, ColumnDefinitions.Job.LogicalPages, ColumnDefinitions.Job.Copies,
                    ColumnDefinitions.Job.GrandTotalCost, ColumnDefinitions.Job.Signature, ColumnDefinitions.Job.ClientDepartmentId,
                    ColumnDefinitions.Job.BillableFlag, ColumnDefinitions.Job.BillableCode
                };

            var mediaSizeColumns = new List<Column>(ColumnDefinitions.MediaSize.ResultKeys) {ColumnDefinitions.MediaSize.Name};

            var mediaTypeColumns = new List<Column>(ColumnDefinitions.MediaType.ResultKeys)
                {
                    ColumnDefinitions.MediaType.Name, ColumnDefinitions.MediaType.Description
                };

            var jobTypeColumns = new List<Column>(ColumnDefinitions.JobType.ResultKeys) {ColumnDefinitions.JobType.DisplayNameFallback};

            var functionTypeColumns = new List<Column>(ColumnDefinitions.DeviceFunction.ResultKeys)
                {
                    //Special function type display column which doesn't show for V5
                    ColumnDefinitions.DeviceFunction.FunctionTypeDisplay
                };

            var customFieldColumns = new List<Column>(ColumnDefinitions.CustomField.ResultKeys);

            var custFieldLookupColumns = new List<Column>(ColumnDefinitions.CustomFieldWithLookup.ResultKeys);

            var custFieldDescriptionColumns =
                new List<Column>(ColumnDefinitions.CustomFieldWithDescription.ResultKeys);

            var customFieldIdColumns = new List<Column>(ColumnDefinitions.CustomId.ResultKeys);

            var sqFeet = new List<Column> {ColumnDefinitions.Job.TotalSqFeet};

            var sqMeters = new List<Column> {ColumnDefinitions.Job.TotalSqMeters};

            var pages = new List<Column> {ColumnDefinitions.Job.TotalPages};

            var overrideColumns = new List<Column>(ColumnDefinitions.JobOverride.ResultKeys.ToList());

            // The concatenation order sets the column order in the designer and decides which
            // duplicate FindColumn returns first.
            return new List<Column>().Concat(jobColumns)
                                     .Concat(mediaSizeColumns)
                                     .Concat(mediaTypeColumns)
                                     .Concat(jobTypeColumns)
                                     .Concat(deviceColumns)
                                     .Concat(userColumns)
                                     .Concat(clientUserColumns)
                                     .Concat(clientColumns)
                                     .Concat(departmentColumns)
                                     .Concat(customFieldColumns)
                                     .Concat(custFieldLookupColumns)
                                     .Concat(custFieldDescriptionColumns)
                                     .Concat(customFieldIdColumns)
                                     .Concat(sqFeet)
                                     .Concat(sqMeters)
                                     .Concat(pages)
                                     .Concat(functionTypeColumns)
                                     .Concat(overrideColumns).ToList();
        }


        /// <summary>
        /// Built from each group's ValueToCollectionItems rather than its ResultKeys. These columns
        /// are for loading reports, not for the designer.
        /// </summary>
        private List<Column> CreateReportingColumns()
        {
            var clientUserColumns = new List<Column>(ColumnDefinitions.ClientUser.ValueToCollectionItems);

            var userColumns = new List<Column>(ColumnDefinitions.User.ValueToCollectionItems);

            var jobColumns = new List<Column>(ColumnDefinitions.Job.ValueToCollectionItems);

            var mediaSizeColumns = new List<Column>(ColumnDefinitions.MediaSize.ValueToCollectionItems);

            var mediaTypeColumns = new List<Column>(ColumnDefinitions.MediaType.ValueToCollectionItems);

            var jobTypeColumns = new List<Column>(ColumnDefinitions.JobType.ValueToCollectionItems);

            var deviceColumns = new List<Column>(ColumnDefinitions.DeviceModel.ValueToCollectionItems);

            var custColumns = new List<Column>(ColumnDefinitions.Client.ValueToCollectionItems);

            var departmentColumns = new List<Column>(ColumnDefinitions.ClientDepartment.ValueToCollectionItems);

            var functionTypeColumns = new List<Column>(ColumnDefinitions.DeviceFunction.ValueToCollectionItems);

            var customFieldColumns = new List<Column>(ColumnDefinitions.CustomField.ValueToCollectionItems);

            var custFieldLookupColumns = new List<Column>(ColumnDefinitions.CustomFieldWithLookup.ValueToCollectionItems);

            var custFieldDescriptionColumns =
                new List<Column>(ColumnDefinitions.CustomFieldWithDescription.ValueToCollectionItems);

            var customFieldIdColumns = new List<Column>(ColumnDefinitions.CustomId.ValueToCollectionItems);

            var sqFeet = new List<Column> {ColumnDefinitions.Job.TotalSqFeet};

            var sqMeters = new List<Column> {ColumnDefinitions.Job.TotalSqMeters};

            var pages = new List<Column> {ColumnDefinitions.Job.TotalPages};


            // Unlike the user columns, this list holds no job override columns, and the client
            // group comes before the user groups.
            return new List<Column>().Concat(jobColumns)
                                     .Concat(mediaSizeColumns)
                                     .Concat(mediaTypeColumns)
                                     .Concat(jobTypeColumns)
                                     .Concat(deviceColumns)
                                     .Concat(custColumns)
                                     .Concat(userColumns)
                                     .Concat(clientUserColumns)
                                     .Concat(departmentColumns)
                                     .Concat(customFieldColumns)
                                     .Concat(custFieldLookupColumns)
                                     .Concat(custFieldDescriptionColumns)
                                     .Concat(customFieldIdColumns)
                                     .Concat(sqFeet)
                                     .Concat(sqMeters)
                                     .Concat(pages)
                                     .Concat(functionTypeColumns).ToList();
        }
        /// <summary>
        /// Returns null when no custom field column matches both the attribute and the field id.
        /// </summary>
        private CustomFieldColumn FindCustomFieldColumn(int customFieldId, PAJobColumnAttributes attribute)
        {
            var fieldColumn =
                (from x in GetCustomFieldColumns()
                 where x.AttributeID == attribute && x.FieldId == customFieldId
                 select x).FirstOrDefault();

            return fieldColumn;
        }

        /// <summary>
        /// A null list is ignored. Otherwise every column's attribute must be one of those allowed
        /// below, or an ApplicationException stops creation of the custom field columns.
        /// </summary>
        private void ValidateCustomFieldColumns(List<Column> cols)
        {
            if (cols != null)
            {
                var validOnCustomField = new List<PAJobColumnAttributes>
                {
                    PAJobColumnAttributes.Lookup,
                    PAJobColumnAttributes.CustomFieldCode, //Column not supported and won't be used, but useful to keep just in case
                    PAJobColumnAttributes.CustomFieldDescription,  //Column not supported and won't be used, but useful to keep just in case
                    PAJobColumnAttributes.CustomFieldCodeWithDescription, //Not supported, but might be useful in the future.
                    PAJobColumnAttributes.CustomFieldId
                };

                foreach (var col in cols)
                {
                    // The check runs on the attribute mapped by PAJobColumn.Lookup, not on the raw
                    // AttributeID.
                    var attr = col.AttributeID;
                    if (!validOnCustomField.Contains(attr))
                    {
                        throw new ApplicationException(
                            $"The column '{col.DefinitionName}' cannot be used with a Custom Field, plus that column doesn't even exist yet. (PAJobColumnAttribute value of '{attr}' invalid here).");
                    }
                }
            }
        }
    }
}
