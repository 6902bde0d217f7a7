using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Dependency;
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

        /// <summary>
        /// The page's class and title; the navigation header the form was opened under (its id) and
        /// the id of the view created with the row version the create answers with (0 and none until
        /// one is created).
        /// </summary>
        public string PageClass { get; set; }
        public string PageName { get; set; }
        public int NavigationId { get; set; }
        public byte[] NavigationRowVersion { get; set; }
        public int NewId { get; set; }
        public byte[] NewRowVersion { get; set; }

        public CreateViewModel()
        {
            // Uses the enum member name as the page class.
            this.PageClass = NavigationHeaders.AdhocReport.ToString();
            // Shares its title with the report index page.
            this.PageName = HeaderTitle.JobDataView_Index;
        }
    }
}
