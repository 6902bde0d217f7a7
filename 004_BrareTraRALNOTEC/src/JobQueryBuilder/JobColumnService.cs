using System.Linq;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.ComponentModel;
using Telerik.Reporting.Expressions;
using BrareTra.RALNOTEC.Extension;
using BrareTra.Common.DataLayer;
using BrareTra.Common.DataLayer.ObjProvider;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class JobColumnService : BaseService, IJobColumnService
    {
        public JobColumnService() { }

        public JobColumnService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) { }

        /// <summary>
        /// Computed from JobColumn and CustomField
        /// </summary>
        public JobColumn GetColumn(string columnKey)
        {
            var obj = ListColumns();
            // Rebuilds the full column list on every call; returns null when no column has this
            // key, and the first match when keys repeat.
            var jobColumn = obj.Where(x => x.ColumnKey == columnKey).FirstOrDefault();

            return jobColumn;
        }

        /// <summary>
        /// Computed from JobColumn and CustomField
        /// </summary>
        public List<JobColumn> ListColumns()
        {
            var cols = new List<JobColumn>();
            ResourceManager resMan = new ResourceManager("BrareTra.Resources.LanguageResources.LanguageResources", typeof(ResMgr).Assembly);
            JobQueryBuilderSettings jobQueryBuilderSettings = new JobQueryBuilderSettings();

            Func<Column, JobColumn> getJobColumnFromColumn = col =>
            {
                var jobColumn = new JobColumn();
                jobColumn.Key = col.Key;
                jobColumn.DisplayOrder = col.DisplayOrder;
                jobColumn.Deprecated = col.Deprecated;
                jobColumn.Width = col.Width;
                jobColumn.ColumnKey = col.Key;
                jobColumn.DataSortExpression = col.Path;
                jobColumn.EntityFieldName = col.Path;
                // GetString returns null for a missing resource name; the check below then falls
                // back to the raw configured name.
                jobColumn.DisplayName = resMan.GetString(col.Name);

                if (String.IsNullOrEmpty(jobColumn.DisplayName))
                {
                    jobColumn.DisplayName = col.Name;
                }

                return jobColumn;
            };

            // Only settings columns of type "Job" marked DisplayInGrid are listed; job columns
            // come first in the result, then custom-field columns, each in settings order.
            foreach (var col in jobQueryBuilderSettings.Columns.Where(o => o.Type == "Job" && o.DisplayInGrid && !(o is CustomFieldColumn)).Select(getJobColumnFromColumn))
            {
                var jobColumn = col;

                jobColumn.DataType = new ColumnDataInformation(jobColumn.DataSortExpression, typeof(Job));
                jobColumn.EntityType = typeof(Job);
                
                cols.Add(jobColumn);
            }

            Func<CustomFieldColumn, JobColumn> getJobColumnFromCustomFieldColumn = col =>
            {
                // Throws a NullReferenceException below if no custom field has this id.
                var customField = GetCustomField(col.CustomFieldId);

                var jobColumn = new JobColumn();

                // A custom field without a header or column name cannot be shown or sorted, so it
                // yields a bare placeholder with Display false that the loop below drops; the
                // other fields stay unset.
                if (String.IsNullOrEmpty(customField.ColumnHeader) || String.IsNullOrEmpty(customField.ColumnName))
                {
                    jobColumn.Display = false;

                    return jobColumn;
                }

                jobColumn.Display = true;
                jobColumn.Key = col.Key;
                jobColumn.DisplayOrder = col.DisplayOrder;
                jobColumn.Deprecated = col.Deprecated;
                jobColumn.Width = col.Width;
                jobColumn.ColumnKey = col.Key;
                // The sort path is the configured path joined to the field's column name, e.g.
                // path "Fields" and column name "Color" give "Fields.Color".
                jobColumn.DataSortExpression = String.Format("{0}.{1}", col.Path, customField.ColumnName);
                jobColumn.DataType = new ColumnDataInformation(jobColumn.DataSortExpression, typeof(Job));
                jobColumn.EntityType = typeof(Job);
                // Unlike job columns, EntityFieldName is the field's join column rather than the
                // sort path.
                jobColumn.EntityFieldName = customField.JobJoinOn;
                jobColumn.DisplayName = customField.ColumnHeader;
                
                return jobColumn;
            };

            // GetCustomFieldIds is called inside the predicate, so it runs two custom-field
            // lookups for every job column in the settings; only columns whose CustomFieldId is
            // the comment key or one of those two field ids pass.
            foreach (var col in jobQueryBuilderSettings.Columns.OfType<CustomFieldColumn>().Where(o => o.Type == "Job" && o.DisplayInGrid && GetCustomFieldIds().Contains(o.CustomFieldId)).Select(getJobColumnFromCustomFieldColumn))
            {
                if (!col.Display)
                {
                    continue;
                }

                cols.Add(col);
            }

            return cols;
        }

        public List<JobColumn> ListDefaultColumns()
        {
            // A null Deprecated flag counts as not deprecated, so every column lands in exactly
            // one of this list or ListDeprecatedColumns.
            return ListColumns().Where(jc => jc.Deprecated == null || jc.Deprecated == false).ToList();
        }

        public List<JobColumn> ListDeprecatedColumns()
        {
            return ListColumns().Where(jc => jc.Deprecated.HasValue && jc.Deprecated == true).ToList();
        }

        public List<JobColumn> ListReportingColumns()
        {
            // Every public static field of Col is a candidate; fields without the Attributes
            // property are skipped by the null filter below.
            Array columns = typeof(Col).GetFields((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static));

            ResourceManager resMan = new ResourceManager("BrareTra.Resources.LanguageResources.LanguageResources", typeof(ResMgr).Assembly);
            
            Func<System.Reflection.FieldInfo, JobColumn> getJobColumn = col =>
            {
                var jobColumn = new JobColumn();

                jobColumn.Key = col.Name;

                var jobColumnsAttrs = jobColumn.Key.GetProperty<Col, PAJobColumnAttributes>("Attributes");

                if (jobColumnsAttrs == null)
                {
                    return null;
                }

                jobColumn.ColumnKey = jobColumn.Key;
                jobColumn.DataSortExpression = jobColumnsAttrs.PropertyName;
                // Unlike ListColumns, there is no fallback here, so DisplayName is null when the
                // resource name is missing.
                jobColumn.DisplayName = resMan.GetString(jobColumnsAttrs.DisplayName);
                jobColumn.EntityFieldName = jobColumnsAttrs.PropertyName;
                jobColumn.Width = jobColumnsAttrs.Width;
                jobColumn.Deprecated = jobColumnsAttrs.Deprecated;
                jobColumn.DisplayOrder = jobColumnsAttrs.DisplayOrder;

                jobColumn.DataType = new ColumnDataInformation(jobColumn.DataSortExpression, typeof(Job));

                jobColumn.EntityType = typeof(Job);

                return jobColumn;
            };

            return
                columns
                  .OfType<System.Reflection.FieldInfo>()
                  .Select(getJobColumn)
                  .Where(jobColumn => jobColumn != null)
                  .ToList();
        }

        public void LocalizeDisplayName(JobColumn toUpdate)
        {
            var rm = new ResourceManager("BrareTra.Resources.LanguageResources.LanguageResources", typeof(ResMgr).Assembly);

            // Overwrites DisplayName with its own lookup result, so an unmatched name becomes
            // null, and a second call looks up the already localized text.
            toUpdate.DisplayName = rm.GetString(toUpdate.DisplayName);
        }

        public List<JobColumn> LocalizeDisplayNames(List<JobColumn> toUpdate)
        {
            ResourceManager resMan = new ResourceManager("BrareTra.Resources.LanguageResources.LanguageResources", typeof(ResMgr).Assembly);

            // The columns are changed in place, so the returned list holds the same instances as
            // the input.
            return toUpdate.Select(GetLocalizingFunc(resMan)).ToList();
        }

        protected CustomField GetCustomField(int fieldId)
        {
            // Returns null when no custom field has this id.
            return _repositoryFactory.CreateRepository<CustomFieldRepository, CustomField>().Table.FirstOrDefault(x => x.Id == fieldId);
        }

        protected List<int> GetCustomFieldIds()
        {
            // Both lookups throw on .Id below if the matching custom field row is missing.
            var jobFields = GetCustomField(CustomField.JobJoinOnColumnKey);

            var jobTable = GetCustomField(CustomField.JobTableColumnKey);

            var custIds = new List<int>() 
            {
                CustomField.CommentColumnKey,
                jobFields.Id,
                jobTable.Id
            };

            return custIds;
        }

        #region Lamdas

        /// <summary>
        /// Lambda function used in localizing displayname attribute for column
        /// </summary>
        private Func<JobColumn, JobColumn> GetLocalizingFunc(ResourceManager resMan)
        {
            return column =>
            {
                // Looks up by Name rather than DisplayName; a missing or empty resource leaves the
                // existing DisplayName unchanged.
                object nameObj = resMan.GetString(column.Name);

                if (nameObj != null)
                {
                    if (!String.IsNullOrEmpty((string)nameObj))
                    {
                        column.DisplayName = (string)nameObj;
                    }
                }

                return column;
            };
        }

        #endregion
    }

    #region --- CLASS TABLE ---

    /// <summary>
    /// Provides information about a database table used when building custom reporting queries.
    /// </summary>
    public class Table
    {
        #region --- CONSTRUCTOR ---

        /// <summary>
        /// Initializes a new instance of the Table class, associating it with a database table name and alias.
        /// </summary>
        /// <param name="name">The database table name.</param>
        /// <param name="alias">The alias to use when building a FROM clause.</param>
        /// <param name="joinOn">The column from this table to use when building the FROM clause's JOIN ON clause.</param>
        /// <param name="joinTo">The column from the table this table is being joined to.</param>
        public Table(string name, string alias, string joinOn, string joinTo = null)
        {
            Name = name;
            Alias = alias;
            JoinOnColumn = joinOn;
            JoinToColumn = joinTo;
        }

        #endregion

        #region --- OVERRIDES ---

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // The "as" cast turns any non-Table argument into null, which the typed overload
            // reports as not equal.
            return Equals(obj as Table);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Table"/> is equal to the current <see cref="Table"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="Table"/> is equal to the current <see cref="Table"/>; otherwise, false.
        /// </returns>
        /// <param name="other">The <see cref="Table"/> to compare with the current <see cref="Table"/>. </param>
        /// <filterpriority>2</filterpriority>
        public bool Equals(Table other)
        {
            // Casting to object forces a reference null check, so this stays correct if an ==
            // operator is later added to Table.
            if ((object)other == null)
            {
                return false;
            }

            // Name, Alias and JoinOnColumn are lowered directly and throw if null on either side;
            // only JoinToColumn goes through String.Compare, which treats two nulls as equal,
            // since it is the one optional constructor argument.
            return
                Name.ToLower() == other.Name.ToLower()
                && Alias.ToLower() == other.Alias.ToLower()
                && JoinOnColumn.ToLower() == other.JoinOnColumn.ToLower()
                && String.Compare(JoinToColumn, other.JoinToColumn, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
        
        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashes the raw strings while Equals ignores case, so two tables equal under Equals
            // but differing in case can get different hash codes; keep both in step before relying
            // on Table in a HashSet or as a dictionary key.
            return String.Format("{0}-{1}-{2}-{3}", Name, Alias, JoinOnColumn, JoinToColumn).GetHashCode();
        }

        #endregion --- OVERRIDES ---

        #region --- FIELDS ---

        string _joinToColumn;
        string _joinOnColumn;
        string _alias;
        string _name;
        /// <summary>
        /// The database table name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The alias to use when building a FROM clause.
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        /// The column from this table to use when building the FROM clause's JOIN ON clause.
        /// </summary>
        public string JoinOnColumn
        {
            get { return _joinOnColumn; }
            set { _joinOnColumn = value; }
        }

        /// <summary>
        /// The column from the table this table is being joined to.
        /// </summary>
        public string JoinToColumn
        {
            get { return _joinToColumn; }
            set { _joinToColumn = value; }
        }

        #endregion --- FIELDS ---
    }

    #endregion --- CLASS TABLE ---
}
