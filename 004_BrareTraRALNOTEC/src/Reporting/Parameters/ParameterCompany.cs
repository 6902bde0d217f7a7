using System.Collections.Generic;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting.Parameters
{
    /// <summary>
    /// Holds an optional company filter. When no company is set, the filter is left out entirely
    /// rather than sent as null.
    /// </summary>
    public class ParameterCompany : ReportParameter
    {
        private int? _companyId;

        #region Implementation of ReportParameter

        /// <summary>
        /// The key to share any parameters of this type with later reports
        /// </summary>
        public const string SharedKey = "CompanyId";

        /// <summary>
        /// Id of the company associated with the report
        /// </summary>
        public int? CompanyId { get => _companyId; set => _companyId = value; }

        /// <summary>
        /// Generates the report parameter list
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var retVal = new List<KeyValuePair < string, object>>();
            if (CompanyId != null)
            {
                // The key carries the "@" prefix, while SharedKey does not. Code that matches one
                // against the other has to allow for that difference.
                retVal.Add(new KeyValuePair<string, object>("@CompanyId", CompanyId));
            }
            return retVal;
        }

        /// <summary>
        /// Makes a copy of this parameter
        /// </summary>
        /// <returns></returns>
        public override ReportParameter Clone()
        {
            // A nullable int is a value type, so the copy shares no state with this instance.
            var retVal = new ParameterCompany
            {
                CompanyId = CompanyId,
            };
            return retVal;
        }

        #endregion


    }
}
