/*
 * Holds the Active Directory import form's state: option lists for domains, organizational units,
 * security groups and groups, the user's picks from each, their display strings, and the source
 * filter. Each pick list has a RequiredIf attribute keyed on ADSourceFilter, which ties that list
 * to the filter values that use it. The importer kind is fixed to ActiveDirectory, and
 * CustomService is the only valid source type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.WebResources.UserImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class ActiveDirectoryImporterViewModel : BaseUserImporterViewModel
    {
        public List<SelectListItem> SystemDomains { get; set; }
        public string SelectedDomain { get; set; }

        public List<SelectListItem> OrganizationalUnits { get; set; }
        /// <summary>
        /// The RequiredIf check is keyed on ADSourceFilter being OrganizationalUnitOnly or
        /// OrgUnitAndSecurityGroups. Its error text is the SelectedOrganizationalUnitError entry of
        /// the EditImport resource.
        /// </summary>
        [RequiredIf("ADSourceFilter", new object[] { PAImportExportADSourceFilterType.OrganizationalUnitOnly, PAImportExportADSourceFilterType.OrgUnitAndSecurityGroups}, 
           ErrorMessageResourceName = "SelectedOrganizationalUnitError", 
           ErrorMessageResourceType = typeof(EditImport))]
        public List<string> SelectedOrganizationalUnit { get; set; }
        public string SelectedOrganizationalUnitsForDisplay { get; set; }
        public bool ExcludeSubOUs { get; set; }

        public List<SelectListItem> SecurityGroups { get; set; }
        /// <summary>
        /// OrgUnitAndSecurityGroups appears here and on SelectedOrganizationalUnit, so that one
        /// filter value is keyed to both lists.
        /// </summary>
        [RequiredIf("ADSourceFilter", new object[] { PAImportExportADSourceFilterType.SecurityGroupsOnly, PAImportExportADSourceFilterType.OrgUnitAndSecurityGroups}, 
           ErrorMessageResourceName = "SelectedSecurityGroupError", 
           ErrorMessageResourceType = typeof(EditImport))]
        public List<string> SelectedSecurityGroups { get; set; }
        public string SelectedSecurityGroupsForDisplay { get; set; }

        public List<SelectListItem> Groups { get; set; }
        /// <summary>
        /// This attribute is keyed on the single value DirectoryGroup rather than on an array of
        /// filter values.
        /// </summary>
        [RequiredIf("ADSourceFilter", PAImportExportADSourceFilterType.DirectoryGroup, ErrorMessageResourceName = "SelectedGroupsFilterError", ErrorMessageResourceType = typeof(EditImport))]
        public List<string> SelectedGroups { get; set; }
        public string SelectedGroupsForDisplay { get; set; }
         
        public PAImportExportADSourceFilterType ADSourceFilter { get; set; }

        public string DirectoryAttributeName { get; set; }
        public string DirectoryAttributeValues { get; set; }
        
        public override PAUserImporterTypes ImportType => PAUserImporterTypes.ActiveDirectory;
        /// <summary>
        /// A new one-element list is built on every read, so changes a caller makes to it are not
        /// kept.
        /// </summary>
        public override List<PAImportSourceType> ValidSourceTypes => new List<PAImportSourceType> { PAImportSourceType.CustomService };
    }
}
