using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.WebResources.Dashboard;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class AddEditViewModel
    {
        #region Properties
        public int DashboardComponentId { get; set; }

        public List<BaseReportParameterViewModel> Parameters { get; set; }

        public string SelectedTemplateResourceName { get; set; }

        public List<TemplateListItemViewModel> Templates { get; set; }

        public int Position { get; set; }

        /// <summary>
        /// MaxLength counts the untrimmed text, including leading and trailing spaces.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Create.DashboardTitleRequired), ErrorMessageResourceType = typeof(Create))]
        [MaxLength(50, ErrorMessageResourceName = nameof(Create.DashboardTitleTooLong), ErrorMessageResourceType = typeof(Create))]
        public string Title { get; set; }

        /// <summary>
        /// The template's parameter values by name, as the parameter form posts them.
        /// </summary>
        public Dictionary<string, string> ParameterGroup { get; set; }

        /// <summary>
        /// The rows of the component's template data shown beside the form.
        /// </summary>
        public System.Data.DataTable DataTable { get; set; }
        #endregion
    }
}
