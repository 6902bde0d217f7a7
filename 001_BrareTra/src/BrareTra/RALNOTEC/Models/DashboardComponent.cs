using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Stores the definition of a dashboard component.
    /// </summary>
    public class DashboardComponent
        : IModelValidate
    {
        #region Private Data Members

        /// <summary>
        /// Parameters and ParametersBlob are two copies of the same data and only the two methods
        /// below keep them in step.
        /// </summary>
        private int _DashboardComponent_id;
        private string _ParametersBlob;
        private string _Title;
        private List<ReportParameter> _Parameters;
        private string _DashboardTemplateResourceName;
        private int _UserId;
        private string _UserModified;
        private DateTime _DateModified;

        /// <summary>
        /// Static default component shared across instances and reachable from anywhere in the
        /// assembly.
        /// </summary>
        internal static DashboardComponent _DefaultComponent = null;

        #endregion Private Data Members

        #region Public Methods

        /// <summary>
        /// Validates the current instance of the DashboardComponent for various required feids.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Checking for null or empty first lets the length test below run safely.
            if (String.IsNullOrEmpty(this._Title))
                return new ValidateResult(ValidateResultType.insufficientData, "Title");
            // Titles over 128 characters are reported as insufficient data instead of bad data, so
            // callers cannot tell this case from a missing title.
            if (this._Title.Length > 128)
                return new ValidateResult(ValidateResultType.insufficientData, "Title");
            if (String.IsNullOrEmpty(this._DashboardTemplateResourceName))
                return new ValidateResult(ValidateResultType.insufficientData, "DashboardTemplateResourceName");

            return new ValidateResult(ValidateResultType.valid);
        }

        /// <summary>
        /// Converts the parameter list of the dashboard component into a serialized string.
        /// </summary>
        public void SerializeParameters()
        {
            // Call this before saving, since changes to Parameters do not reach the blob until
            // then.
            this._ParametersBlob = Newtonsoft.Json.JsonConvert.SerializeObject(this._Parameters);
        }

        /// <summary>
        /// Converts the serialized parameter blob into an actual List of parameters and stores it.
        /// </summary>
        public void DeserializeParameters()
        {
            // A null or empty blob gives a null list, not an empty one, so callers reading
            // Parameters must handle null.
            if (!String.IsNullOrEmpty(this._ParametersBlob))
                this._Parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ReportParameter>>(this._ParametersBlob);
            else
                this._Parameters = null;
        }

        #endregion Public Methods

        #region Public Attributes

        /// <summary>
        /// Gets or sets an integer representing a reference unique to all components of a dashboard defintion for a user.
        /// </summary>
        public int DashboardComponentId
        {
            get { return this._DashboardComponent_id; }
            set { this._DashboardComponent_id = value; }
        }

        /// <summary>
        /// Gets or sets a serialized string of all Parameters.
        /// </summary>
        internal string ParametersBlob
        {
            // Internal so that only this assembly works with the stored text and outside code uses
            // Parameters.
            get { return this._ParametersBlob; }
            set { this._ParametersBlob = value; }
        }

        /// <summary>
        /// Gets or sets caption text for this dashboard component.
        /// </summary>
        public string Title
        {
            get { return this._Title; }
            set { this._Title = value; }
        }

        /// <summary>
        /// Gets or sets a list of all parameters associated with the current dashboard component.
        /// </summary>
        public List<ReportParameter> Parameters
        {
            get { return this._Parameters; }
            set { this._Parameters = value; }
        }

        /// <summary>
        /// Gets or sets name of the component defintion.
        /// </summary>
        public string DashboardTemplateResourceName
        {
            get { return this._DashboardTemplateResourceName; }
            set { this._DashboardTemplateResourceName = value; }
        }

        /// <summary>
        /// Gets or sets an integer representing the user who owns this dashboard component.
        /// </summary>
        public int UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        /// <summary>
        /// Gets or sets the user id of the user who last modified this dashboard component.
        /// </summary>
        public string UserModified
        {
            get { return this._UserModified; }
            set { this._UserModified = value; }
        }
        
        /// <summary>
        /// Gets or sets the date when this dashboard component was last modified.
        /// </summary>
        public DateTime DateModified
        {
            get { return this._DateModified; }
            set { this._DateModified = value; }
        }

        /// <summary>
        /// The component's row in the Dashboard table (DashboardService's name of DashboardComponentId).
        /// </summary>
        public int Id
        {
            get { return this._DashboardComponent_id; }
            set { this._DashboardComponent_id = value; }
        }

        /// <summary>
        /// The Dashboard table's name of DashboardTemplateResourceName.
        /// </summary>
        public string TemplateSchema
        {
            get { return this._DashboardTemplateResourceName; }
            set { this._DashboardTemplateResourceName = value; }
        }

        /// <summary>
        /// The Dashboard table's name of ParametersBlob: the component's settings as JSON.
        /// </summary>
        public string Settings
        {
            get { return this._ParametersBlob; }
            set { this._ParametersBlob = value; }
        }

        /// <summary>
        /// The component's place on its user's dashboard.
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// Returns the maximum number of components that is allowed for a particular dashboard.
        /// </summary>
        public static int MaximumComponents
        {
            // Fixed limit of 10 components per dashboard; this class does not enforce it, so
            // callers must check it when adding components.
            get { return 10; }
        }

        #endregion Public Attributes
    }
}
