using BrareTra.RALNOTEC.Common.Compatible;
using BrareTra.RALNOTEC.Dependency;
using BrareTra.RALNOTEC.Dependency.Compatible;
using BrareTra.RALNOTEC.Helpers.Compatible;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Security.Compatible;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.WebDataCompatibility;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// Grid page for one saved ad hoc report, identified by JobDataViewId.
    /// </summary>
    public class JobDataViewWebGridPage : PA7WebGridPage
    {
        private int _JobDataViewId;
        private NavigationHeaders _NavigationArea;

        /// <summary>
        /// Defaults to 0 until set, since it is a plain int.
        /// </summary>
        public int JobDataViewId
        {
            get
            {
                return this._JobDataViewId;
            }
            set
            {
                this._JobDataViewId = value;
            }
        }

        public NavigationHeaders NavigationArea
        {
            get
            {
                return this._NavigationArea;
            }
            set
            {
                this._NavigationArea = value;
            }
        }

        /// <summary>Whether the page answers a post (the grid alone is written); the list is a get.</summary>
        public bool IsPostBack { get; set; }

        private PA7WebGridRows grid;

        /// <summary>The page's rows (Items) with the columns the list view sets on them.</summary>
        public new PA7WebGridRows Grid
        {
            get { return grid ?? (grid = new PA7WebGridRows(Items ?? new object[0])); }
        }

        public JobDataViewWebGridPage()
        {
            // Set here so the grid page is grouped under the reporting navigation area (where the
            // ad hoc reports are) unless a caller changes it.
            this.NavigationArea = NavigationHeaders.Reporting;
        }
    }
}
