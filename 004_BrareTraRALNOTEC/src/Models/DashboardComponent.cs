using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    ///   Details of a dashboard component
    /// </summary>
    public class DashboardComponent : IModelValidate
    {
        #region member variables

        /// <summary>
        /// The primary key; Validate passes this id to ModelValidation under the name
        /// "DashboardComponentId".
        /// </summary>
        private int _dashboardComponentId;
        /// <summary>
        /// The stored JSON form of Parameters, written by SerializeParameters and read back by
        /// DeserializeParameters.
        /// </summary>
        private string _parametersBlob;
        private string _title;
        private List<ReportParameter> _parameters;
        private string _dashboardTemplateResourceName;
        private int _userId;
        private string _userModified;
        private DateTime _dateModified;

        #endregion

        #region instance properties

        /// <summary>
        /// DashboardComponentId
        /// </summary>
        public int DashboardComponentId
        {
            get { return this._dashboardComponentId; }
            set { this._dashboardComponentId = value; }
        }

        /// <summary>
        /// The JSON string representing the parameters
        /// </summary>
        internal string ParametersBlob
        {
            get { return this._parametersBlob; }
            set { this._parametersBlob = value; }
        }

        /// <summary>
        /// Title of this component
        /// </summary>
        public string Title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        /// <summary>
        /// Report parameters passed to the report component
        /// </summary>
        public List<ReportParameter> Parameters
        {
            get { return this._parameters; }
            set { this._parameters = value; }
        }

        /// <summary>
        /// Name of the dashboard html resource (.html) that defines what this 
        /// component on the dashboard looks like.
        /// </summary>
        public string DashboardTemplateResourceName
        {
            get { return this._dashboardTemplateResourceName; }
            set { this._dashboardTemplateResourceName = value; }
        }

        /// <summary>
        ///  CurrentUser.UserId
        /// </summary>
        public int UserId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }

        /// <summary>
        ///  CurrentUser.Login
        /// </summary>
        public string UserModified
        {
            get { return this._userModified; }
            set { this._userModified = value; }
        }

        /// <summary>
        ///  DateTime.Now
        /// </summary>
        public DateTime DateModified
        {
            get { return this._dateModified; }
            set { this._dateModified = value; }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Maximum number of components per dashboard
        /// </summary>
        public static int MaximumComponents
        {
            get
            {
                // A fixed limit, returned fresh on each read, so callers cannot raise it at run
                // time.
                return 8;
            }
        }

        #endregion

        #region instance methods

        /// <summary>
        /// Validate that this object's properties are populated with the necessary
        /// data
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // The three name arrays are kept in step with the properties named; renaming Title,
            // DashboardTemplateResourceName or UserModified means updating these strings too.
            ValidateResult vr = ModelValidation.ValidateCtorArgs("DashboardComponent"
                , new string[] { "DashboardComponentId" }
                , new string[] { "Title", "DashboardTemplateResourceName", "UserModified" }
                , new string[] { }
                , this.DashboardComponentId
                );

            return vr;
        }

        /// <summary>
        /// Serializes the parameters into a JSON string
        /// </summary>
        public void SerializeParameters()
        {
            // Overwrites the blob with the current list; call this before saving so the blob does
            // not lag behind changes made to Parameters.
            this.ParametersBlob = Newtonsoft.Json.JsonConvert.SerializeObject(this.Parameters);
        }

        /// <summary>
        /// Deserializes the parameters from a JSON string
        /// </summary>
        public void DeserializeParameters()
        {
            // A null, empty or whitespace-only blob yields an empty list rather than null, so
            // callers can enumerate Parameters straight after loading.
            if (string.IsNullOrWhiteSpace(this.ParametersBlob))
            {
                this.Parameters = new List<ReportParameter>();
            }
            else
            {
                // Replaces the whole list with a fresh one built from the blob; any unsaved edits
                // made to the previous list are lost.
                this.Parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ReportParameter>>(this.ParametersBlob);
            }
        }

        #endregion
    }
}
