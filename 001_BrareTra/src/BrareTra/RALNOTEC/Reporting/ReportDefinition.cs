/*
 * Holds one report's definition (resource name, name, localization flag, query type, parameters,
 * queries and layout) and can deep-copy and validate it. Clone builds an independent copy whose
 * parameter and query lists are rebuilt from each element's own Clone, so editing the copy's lists
 * leaves the source lists untouched. Validate checks only the resource name, so a definition made
 * with the parameterless constructor must have ResourceName set before it passes.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportDefinition : IModelValidate
    {
        private string _resourceName;
        private bool _isLocalized;
        private QueryType _Type;
        private List<ReportParameter> _Parameters;
        private List<Query> _Queries;
        private string _Layout;

        /// <summary>
        /// Chains to the string constructor with an empty resource name, so a definition built this
        /// way gets a NameRequired error from Validate until ResourceName is assigned.
        /// </summary>
        public ReportDefinition()
            : this(string.Empty)
        { }

        public ReportDefinition(string resourceName)
        {
            _resourceName = resourceName;
            // Every new definition starts localized; only an explicit IsLocalized = false turns
            // this off.
            _isLocalized = true;
        }

        public ReportDefinition Clone()
        {
            var clone = new ReportDefinition
            {
                ResourceName = _resourceName,
                Name = Name,
                _isLocalized = _isLocalized,
                _Type = _Type,
                _Layout = _Layout,
            };
            // A null list stays null in the clone rather than becoming empty, so callers can still
            // tell an unset list from an empty one.
            if (_Parameters != null)
            {
                clone._Parameters = new List<ReportParameter>();
                // ReportParameter.Clone is overridden per subclass (ReportParameterDouble
                // overrides it, for example), so each copied element keeps its concrete parameter
                // type.
                foreach (ReportParameter param in _Parameters)
                    clone._Parameters.Add(param.Clone());
            }

            if (_Queries != null)
            {
                clone._Queries = new List<Query>();
                foreach (Query query in _Queries)
                    clone._Queries.Add(query.Clone());
            }

            return clone;
        }

        /// <summary>
        /// The prefix used to find the resource, generally the report category, query category.
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }

        /// <summary>
        /// The name of the Query, used for finding localized versions of the query.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the query is customizable by the customer.
        /// </summary>
        public bool IsLocalized
        {
            get { return _isLocalized; }
            set { _isLocalized = value; }
        }

        /// <summary>
        /// The type of the query, used to determine the logic for fetching data.
        /// </summary>
        public QueryType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// A list of ReportParameters that the Query can use.
        /// </summary>
        public List<ReportParameter> Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        /// <summary>
        /// A list of Queries that have data associatéd with them to be used in the Query
        /// </summary>
        public List<Query> Queries
        {
            get { return _Queries; }
            set { _Queries = value; }
        }

        /// <summary>
        /// The entire layout, including segments, of the query.
        /// </summary>
        public string Layout
        {
            get { return _Layout; }
            set { _Layout = value; }
        }

        /// <summary>
        /// Returns an empty result when ResourceName has text. A null or empty name adds a single
        /// NameRequired error at Error level. Parameters, queries and layout are not checked here.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            if (string.IsNullOrEmpty(ResourceName))
                result.ValidationErrors.Add(new ValidationResult { ErrorMessage = ResourceKeys.ReportServiceErrors.MissingResourceName.GetBracketedLocalizedString(), ValidationIdentifier = ValidationIdentifier.NameRequired, Level = ValidationErrorType.Error });

            return result;
        }
    }
}
