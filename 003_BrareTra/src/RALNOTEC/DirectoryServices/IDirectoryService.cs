using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    /// <summary>
    /// Domain, user, group, computer and organizational unit lookups against the directory, with
    /// all lookup keys passed as strings.
    /// </summary>
    public interface IDirectoryService
    {
        #region Security Search
        /// <summary>
        /// Get all users under a domain
        /// </summary>
        IEnumerable<UserPrincipal> GetAllUsers(string domain, bool includeGroups = true, int pageSize = 300);

        /// <summary>
        /// Get the results of the LDAP query searching for the user by principle name
        /// </summary>
        UserPrincipal GetUserByNetworkName(string networkName);
        /// <summary>
        /// Search for all domain groups
        /// </summary>
        IEnumerable<DirectoryObject> SearchDomainGroups(string domain, string searchTerm = "");
        /// <summary>
        /// Retrieve a domain group by GUID
        /// </summary>
        DirectoryObject LookupDomainGroupByGuid(string guid, string domain);
        #endregion

        #region Computer Search
        /// <summary>
        /// Search for computers in a domain or directory ou
        /// </summary>
        IEnumerable<DirectoryObject> SearchComputers(string domain = "", string limitToOU = "", string nameContains = "");
        #endregion

        #region Organizational Unit Search
        /// <summary>
        /// Retrieves the parent OU hierarchy for a child guid
        /// </summary>
        List<DirectoryObject> GetOrganizationalUnitHierarchyForChild(string childGuid, string domain);

        /// <summary>
        /// Get the properties for a specified set of OU Guids
        /// </summary>
        Dictionary<string, string> GetPropertiesForOUByGuid(List<string> guidList, string propertyToLoad, string domain);

        /// <summary>
        /// Searches a domain for organizational units
        /// </summary>
        IEnumerable<DirectoryObject> SearchOrganizationalUnits(string domain = "", string searchTerm = "");
        #endregion

        #region DirectoryEntry Lookups
        /// <summary>
        /// Gets the parent organizational unit for a user based on GUID
        /// </summary>
        string GetOrganizationalUnitGUIDForUser(string userGuid, string domain);

        /// <summary>
        /// Locate the organizational unit with GUID
        /// </summary>
        DirectoryObject LookupOrganizationalUnitByGuid(string guid, string domain);
        /// <summary>
        /// Gets the list of domains in the forest
        /// </summary>
        List<string> GetDomainsInForest();
        /// <summary>
        /// Gets a directory object with attributes and child groupings for a given OU GUID
        /// </summary>
        DirectoryEntry GetOrganizationalUnitWithChildren(string rootOUGuid, string domain);

        /// <summary>
        /// Gets an active directory object's attribute
        /// </summary>
        string GetPropertyValueForGuid(string guid, string attributeName, string domain);

        /// <summary>
        /// Get a list of property values for all users
        /// </summary>
        List<string> GetUsersPropertyValuesForAttribute(string attributeName, string domain);
        #endregion

        #region Helpers
        /// <summary>
        /// Gets the localized domain name (DC=contoso,DC=com format)
        /// </summary>
        string GetDomainName(bool userDomain = false);
        /// <summary>
        /// Validate credentials supplied against the domain
        /// </summary>
        bool ValidateUserCredentials(string username, string password, string domain);
        /// <summary>
        /// Check a user's membership of a security group
        /// </summary>
        bool IsUserMemberOfGroup(string userGuid, string groupGuid, string domain);
        /// <summary>
        /// Check a user's membership of a list of security groups
        /// </summary>
        bool IsUserMemberOfGroup(UserPrincipal user, List<string> securityGroupGuidsToSearch);
        /// <summary>
        /// Check that a user is a member of a given organizational unit
        /// </summary>
        bool IsUserMemberOfOrganizationalUnit(string userGuid, string ouGuid, string domain);

        /// <summary>
        /// Check that a user is a member of a given set of organizational units
        /// </summary>
        bool IsUserMemberOfOrganizationalUnit(UserPrincipal userPrincipal, Dictionary<string,string> ouGuidsToSearch, bool excludeChildOu);
        #endregion
    }
}
