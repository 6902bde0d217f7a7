/*
 * View model for a report parameter that picks a group by nullable id and name and carries a
 * PAGroupMembershipType in Type, which ParameterGroupMapper copies to and from the domain
 * GroupType.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterGroupViewModel : BaseReportParameterViewModel
    {
        #region Public Properties
        public int? GroupId
        {
            get; set;
        }

        public string GroupName
        {
            get; set;
        }

        public PAGroupMembershipType Type 
        {
            get; set;
        }

        #endregion

        #region Constructors

        public ParameterGroupViewModel()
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
                // This is a constant and is the same whatever the property values are.
                return ReportParameterKind.Group;
            }
        }

        #endregion

        #region Protected Methods

        #endregion
    }
}
