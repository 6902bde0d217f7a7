/*
 * Declares lookups against a directory such as Active Directory: users, groups, organizational
 * units and computers, found by GUID, name or search term within a named domain, plus membership
 * checks and credential validation. Results come back as UserPrincipal, DirectoryEntry or
 * DirectoryObject values, or as plain strings, lists and dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    /// <summary>
    /// Interface for retrieving objects from a Directory Source (ex. Active Directory)
    /// </summary>
    public interface IDirectoryService
    {
        /// <summary>
        /// When a caller omits them, includeGroups defaults to true and pageSize to 300.
        /// </summary>
        IEnumerable<UserPrincipal> GetAllUsers(string domain, bool includeGroups = true, int pageSize = 300);
        string GetDomainName(bool userDomain = false);
        List<string> GetDomainsInForest();
        string GetOrganizationalUnitGUIDForUser(string userGuid, string domain);
        List<DirectoryObject> GetOrganizationalUnitHierarchyForChild(string childGuid, string domain);
        DirectoryEntry GetOrganizationalUnitWithChildren(string rootOUGuid, string domain);
        /// <summary>
        /// Takes many OU GUIDs and one property name, and answers with a string-to-string
        /// dictionary.
        /// </summary>
        Dictionary<string, string> GetPropertiesForOUByGuid(List<string> guidList, string propertyToLoad, string domain);
        string GetPropertyValueForGuid(string guid, string attributeName, string domain);
        UserPrincipal GetUserByNetworkName(string networkName);
        List<string> GetUsersPropertyValuesForAttribute(string attributeName, string domain);
        bool IsUserMemberOfGroup(string userGuid, string groupGuid, string domain);
        /// <summary>
        /// This overload works from an already loaded UserPrincipal and a list of group GUIDs, and
        /// takes no domain argument.
        /// </summary>
        bool IsUserMemberOfGroup(UserPrincipal user, List<string> securityGroupGuidsToSearch);
        bool IsUserMemberOfOrganizationalUnit(string userGuid, string ouGuid, string domain);
        /// <summary>
        /// Takes a dictionary of OU GUIDs instead of a single GUID, and takes no domain;
        /// excludeChildOu has no default, so every caller must pass it.
        /// </summary>
        bool IsUserMemberOfOrganizationalUnit(UserPrincipal userPrincipal, Dictionary<string, string> ouGuidsToSearch, bool excludeChildOu);
        DirectoryObject LookupDomainGroupByGuid(string guid, string domain);
        DirectoryObject LookupOrganizationalUnitByGuid(string guid, string domain);
        /// <summary>
        /// Every parameter is optional, so a call with no arguments compiles.
        /// </summary>
        IEnumerable<DirectoryObject> SearchComputers(string domain = "", string limitToOU = "", string nameContains = "");
        IEnumerable<DirectoryObject> SearchDomainGroups(string domain, string searchTerm = "");
        IEnumerable<DirectoryObject> SearchOrganizationalUnits(string domain = "", string searchTerm = "");
        bool ValidateUserCredentials(string username, string password, string domain);
        /// <summary>
        /// The domains this computer uses (the groups screen's directory import offers them).
        /// </summary>
        List<string> GetAllLocalComputerDomains();
        /// <summary>
        /// Each group of the domain with its direct members; a user name and password bind as that account.
        /// </summary>
        Dictionary<DirectoryObject, List<DirectoryObject>> GetDomainGroupStructure(string domain, string username = null, string password = null);
    }
}
