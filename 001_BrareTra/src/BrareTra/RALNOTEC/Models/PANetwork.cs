using System.ComponentModel.DataAnnotations;


namespace BrareTra.RALNOTEC.Models
{
    public enum PAImportExportADSourceFilterType
    {
        All = 0,
        DirectoryGroup,
        OrganizationalUnitOnly,
        SecurityGroupsOnly,
        OrgUnitAndSecurityGroups,
        DirectoryAttribute,
        MyDomain,
        ChangeDomain
    }

    public enum PAImportGroupingOptions
    {
        None = 0,
        AssignToGroup,
        AssignFromDirectoryAttribute,
        AssignFromOrganizationalUnit

    }

    public enum PAGroupMembershipType
    {
        User = 0,
        Printer
    }
}
