/*
 * View model for a report parameter that picks a company by nullable id and name. The only
 * behaviour it adds to its base class is reporting its kind as Company, so code holding the base
 * type can tell it apart.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using Telerik.Reporting;


namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterCompanyViewModel : BaseReportParameterViewModel
    {
        #region Public Properties
        public int? CompanyId
        {
            get; set;
        }

        public string CompanyName
        {
            get; set;
        }

        #endregion

        #region Constructors

        public ParameterCompanyViewModel()
            : base()
        {
        }

        #endregion

        #region Public Methods

        #endregion

        #region Public Overrides

        public override ReportParameterKind ParameterType
        {
            get
            {
                // This is a fixed value and does not depend on CompanyId or CompanyName being set.
                return ReportParameterKind.Company;
            }
        }

        #endregion

        #region Protected Methods

        #endregion
    }
}
