namespace BrareTra.RALNOTEC.Reporting
{
    using Models;
    using System.Collections.Generic;
    
    /// <summary>
    /// Encapsulates a parameter for a <see cref="Reports.ReportQueryTask">report execution</see> operation that serves as a company identifier.
    /// </summary>
    public class ParameterCompany : ReportParameter
    {
        #region Class members
        /// <summary>
        /// Identifies the shared key for the report parameter.
        /// </summary>
        /// <remarks>
        /// This value is generated for cases where a shared value between reports is identified by a string.
        /// </remarks>
        public const string SharedKey = "CompanyId";
        #endregion

        /// <summary>
        /// Nullable so that no selected company stays distinct from every real id, including 0.
        /// </summary>
        private int? companyId;

        #region Properties
        /// <summary>
        /// Identifies the selected company.
        /// </summary>
        public int? CompanyId
        {
            // Returns null when no company has been chosen, so readers must handle the empty case.
            get { return this.companyId; }
            set { this.companyId = value; }
        }
        #endregion

        #region Method overrides
        /// <summary>
        /// Clones the <see cref="ParameterCompany" /> object.
        /// </summary>
        /// <returns></returns>
        public override ReportParameter Clone() { return null; }

        /// <summary>
        /// Generates a list of report parameters that refelcts the current state of the implementing <see cref="ReportParameter"/> object.
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair<string, object>> GenerateParameterList() { return null; }
        #endregion
    }
}
