using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Describes one report template. Instances that share a ResourceName stand for the same
    /// template, so that value works as its key.
    /// </summary>
    public partial class ReportTemplate : IModelValidate
    {
        /// <summary>
        /// Leaves ResourceName null and Parameters and Queries as empty lists, so loops over them
        /// do nothing until items are added.
        /// </summary>
        public ReportTemplate() {}

        /// <summary>
        /// Constructor that only allows the caller to set the resource name. The Resource Name functions as the primary key 
        /// of the template so that dis-joined template instances know of the existence of each other.
        /// </summary>
        /// <param name="resourceName"></param>
        public ReportTemplate(string resourceName)
        {
            ResourceName = resourceName;
        }

        #region Properties

        private string _resourceName;

        /// <summary>
        /// The resource name of this template.
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }

        private string _name;

        /// <summary>
        /// The name of this template.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Defaults to true, so a template built in code counts as localized unless a caller turns
        /// this off.
        /// </summary>
        private bool _isLocalized = true;

        /// <summary>
        /// A value indicating whether the resource name is localized.
        /// </summary>
        public bool IsLocalized
        {
            get { return _isLocalized; }
            set { _isLocalized = value; }
        }

        private ReportTemplateType _type;

        /// <summary>
        /// Get or set the Report Template Type.
        /// </summary>
        public ReportTemplateType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Starts as an empty list. The setter can still put null here, and Clone and Validate
        /// would then throw when they loop over it.
        /// </summary>
        private List<ReportParameter> _parameters = new List<ReportParameter>();

        /// <summary>
        /// The list of report template parameters.
        /// </summary>
        public List<ReportParameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        private List<ReportQuery> _queries = new List<ReportQuery>();

        /// <summary>
        /// The list of report template queries.
        /// </summary>
        public List<ReportQuery> Queries
        {
            get { return _queries; }
            set { _queries = value; }
        }

        private string _layout;

        /// <summary>
        /// The report template layout.
        /// </summary>
        public string Layout
        {
            get { return _layout; }
            set { _layout = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a copy of this template.
        /// </summary>
        public ReportTemplate Clone()
        {
            // Copies fields one by one into a new instance. A field added to this class later has
            // to be added here too, or copies will lose it.
            var newTemplate = new ReportTemplate();
            newTemplate.ResourceName = this.ResourceName;
            newTemplate.Type = this.Type;
            newTemplate.IsLocalized = this.IsLocalized;
            newTemplate.Name = this.Name;

            // Copy Parameters
            foreach (ReportParameter parameter in this.Parameters)
            {
                // Each parameter is cloned, so changing a parameter on the copy leaves the
                // original's parameter unchanged.
                newTemplate.Parameters.Add(parameter.Clone());
            }

            // Copy Queries
            foreach (ReportQuery jch in this.Queries)
            {
                newTemplate.Queries.Add(jch.Clone());
            }
            // Layout is a string, and strings never change once built, so sharing it is the same
            // as copying it.
            newTemplate.Layout = Layout;

            // Return the new template
            return newTemplate;
        }

        /// <summary>
        /// Validates the template parameters and queries.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Declare the validation result
            var result = new ValidateResult();

            // Validate the parameters
            foreach (ReportParameter item in this.Parameters)
            {
                result.Merge(item.Validate());
            }

            // Validate the queries
            foreach (ReportQuery query in this.Queries)
            {
                // Query-level errors are added with their own message, while column errors are
                // merged in through AddResultList.
                var validatedQuery = query.ValidateQuery();

                // If invalid, add error
                if (!validatedQuery.Success)
                {
                    result.AddError("query '" + query.Name + "' is invalid: " + validatedQuery.Error, query.Name, ValidationErrorType.Template);
                }

                // Validate each query column
                foreach (ReportQueryColumn column in query.Columns)
                {
                    result.Merge(column.Validate("query " + query.Name + " has invalid column"));
                }

                // Validate each query filter
                foreach (ReportQueryFilter filter in query.Filters)
                {
                    // A filter is valid only if some column in the same query has exactly its
                    // name. The match is ordinal and case-sensitive.
                    bool includesType = false;

                    foreach (ReportQueryColumn column in query.Columns)
                    {
                        if(column.Name == filter.Name)
                        {
                            includesType = true;
                            break;
                        }
                    }

                    if (!includesType)
                    {
                        // Adds one error for each unmatched filter. Two filters that match nothing
                        // give two errors with the same text.
                        result.AddError("query '" + query.Name + "' is invalid: filter includes column not in dataset", query.Name, ValidationErrorType.Template);
                    }
                }                        
            }

            // Errors from every parameter and query are collected. Nothing stops at the first
            // failure.
            return result;
        }
      
        #endregion
    }
}
