/*
 * Carries one group's directory link to and from a form: the domain and LDAP path, how sources are
 * filtered by organizational units, security groups or an attribute, the credentials, the import
 * flags, the job interval and the role mappings. Each list of SelectListItem options comes with a
 * field that holds what was picked: a string list for organizational units and security groups, a
 * single string for the domain.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Web.Controllers;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class DirectoryGroupSettingsViewModel
    {
        public int GroupId { get; set; }
        public PAImportExportADSourceFilterType FilterType { get; set; }
        public bool ExcludeChildOUs { get; set; }
        public List<SelectListItem> OrganizationalUnits { get; set; }
        public List<SelectListItem> SecurityGroups { get; set; }
        public List<string> SelectedOrganizationalUnits { get; set; }
        public List<string> SelectedSecurityGroups { get; set; }
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
        public string Domain { get; set; }
        public List<SelectListItem> DomainList { get; set; }
        /// <summary>
        /// The stored link of the group (Models.DirectoryGroupSettings), as the group form shows it.
        /// </summary>
        public string DomainName { get; set; }
        public string LDAPPath { get; set; }
        public bool Enabled { get; set; }
        public bool ImportUsers { get; set; }
        public bool SingleImportServerManaged { get; set; }
        public bool SingleImportOnlyUsingMap { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int UpdateJobInterval { get; set; }
        public List<DirectoryGroupRoleMappingViewModel> RoleMappings { get; set; }
    }

    /// <summary>
    /// One row of RoleMappings: a user, the role it gets and its domain, all plain strings that
    /// nothing here checks.
    /// </summary>
    public class DirectoryGroupRoleMappingViewModel
    {
        public string DomainName { get; set; }
        public string User { get; set; }
        public string Role { get; set; }
    }
}
