using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// Source for importing groups from the directory, limited to the OUs, security groups or
    /// attribute picked under FilterType.
    /// </summary>
    public class GroupImportViewModel
    {
        public PAImportExportADSourceFilterType FilterType { get; set; }
        public List<SelectListItem> OrganizationalUnits { get; set; }
        public List<SelectListItem> SecurityGroups { get; set; }
        public List<string> SelectedOrganizationalUnits { get; set; }
        public List<string> SelectedSecurityGroups { get; set; }
        public string AttributeName { get; set; }
        /// <summary>
        /// When set, directory groups already stored are removed before the import runs.
        /// </summary>
        public bool DeleteExistingDirectoryGroups { get; set; }
        public string Domain { get; set; }
        public List<SelectListItem> DomainList { get; set; }
    }
}
