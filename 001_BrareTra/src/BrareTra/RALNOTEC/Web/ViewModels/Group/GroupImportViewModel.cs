/*
 * Holds the fields of the directory group import form: the filter type, the choice lists with
 * their picks, the attribute name, the flag for deleting existing directory groups, the
 * credentials and the domain choice. DefaultDomain is the only computed member; it reads
 * AvailableDomains, so it stays null until that list is set.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class GroupImportViewModel
    {
        public PAImportExportADSourceFilterType FilterType { get; set; }
        public List<SelectListItem> OrganizationalUnits { get; set; }
        public List<SelectListItem> SecurityGroups { get; set; }
        public List<string> SelectedOrganizationalUnits { get; set; }
        public List<string> SelectedSecurityGroups { get; set; }
        public string AttributeName { get; set; }
        public bool DeleteExistingDirectoryGroups { get; set; }
        public string Domain { get; set; }
        public List<SelectListItem> DomainList { get; set; }

        // the directory import of the groups screen: the site's groups, this computer's domains and
        // the chosen domain's groups (with their members) as a tree
        public List<SelectListItem> Groups { get; set; }
        public List<SelectListItem> AvailableDomains { get; set; }
        public List<TreeNode> DomainGroups { get; set; }
        /// <summary>The first domain offered.</summary>
        public string DefaultDomain
        {
            // Returns the first Value that is neither null nor empty, so for the values "", "corp"
            // and "lab" it gives "corp". A null list, an empty list or a list of only empty values
            // gives null.
            get { return AvailableDomains == null ? null : AvailableDomains.Select(d => d.Value).FirstOrDefault(v => !string.IsNullOrEmpty(v)); }
        }
        public PAImportExportADSourceFilterType SelectedDomainFilterType { get; set; }
        public string SelectedDomain { get; set; }
        public string ChangedDomainName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
