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
        Printer,
        // a group of servers, as the group select list names one (TypeaheadExtensions)
        Server
    }

    /// <summary>
    /// A user's network account: its name, domain and type, whether it is disabled and whether the
    /// PIN password must be reset at the next sign-in. Read from a user (User.Network) it reads and
    /// writes that user's own fields; a new one holds its values until it is set on a user.
    /// </summary>
    public class PANetwork
    {
        private readonly User _user;

        public PANetwork() { _user = new User { IsActive = true }; }

        internal PANetwork(User user) { _user = user; }

        public string NetworkName { get { return _user.NetworkName; } set { _user.NetworkName = value; } }

        public string DomainName { get { return _user.Domain; } set { _user.Domain = value; } }

        public PANetworkType NetworkType { get { return _user.NetworkType; } set { _user.NetworkType = value; } }

        public bool IsDisabled { get { return !_user.IsActive; } set { _user.IsActive = !value; } }

        public bool RequirePasswordResetAtNextLogin { get { return _user.MustResetPINPassword; } set { _user.MustResetPINPassword = value; } }

        /// <summary>DOMAIN\name, or the name alone when no domain is set.</summary>
        public string NetworkNameWithDomainPrefix => string.IsNullOrEmpty(DomainName) ? NetworkName : DomainName + @"\" + NetworkName;
    }
}
