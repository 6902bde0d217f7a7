using System.ComponentModel.DataAnnotations;
using System.Web;
#if JOB_DATA_VIEW_OTHER_VERSION
using BrareTra.RALNOTEC.Dependency;
#endif
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.WebResources.JobDataView;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    public class CreateViewModel : NavigationHeaderViewModel
    {
        private string _Name;
        private int _CopyFromId;

        /// <summary>
        /// The error text comes from the NameRequiredError resource on the Create resources class,
        /// so it follows the resource culture.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Create), ErrorMessageResourceName = "NameRequiredError")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        /// <summary>
        /// Stays 0 when the form does not post it, since int has no null value.
        /// </summary>
        public int CopyFromId
        {
            get
            {
                return this._CopyFromId;
            }
            set
            {
                this._CopyFromId = value;
            }
        }

        /// <summary>
        /// The view a copy starts from (JobDataViewController.CopyJobDataView): its name is the form's.
        /// </summary>
        public Models.JobDataView JobDataView { get; set; }

        public CreateViewModel()
        {
#if JOB_DATA_VIEW_OTHER_VERSION
            // Uses the enum member name as the page class.
            this.PageClass = NavigationHeaders.AdhocReport.ToString();
            // Shares its title with the report index page.
            this.PageName = HeaderTitle.JobDataView_Index;
#endif
        }
    }
}
