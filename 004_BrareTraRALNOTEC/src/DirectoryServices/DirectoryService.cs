using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using NLog;

namespace BrareTra.RALNOTEC.DirectoryServices
{
  /// <summary>
  /// Provides a consistent API for dealing with AD queries during reporting and other needs
  /// </summary>
  public partial class DirectoryService : IDirectoryService
  {
    #region Private Variables

    private static readonly object _thisLock = new object();
    private static List<string> _domainList;
    private static DateTime _domainLastChecked;
    private static readonly string _machineDomain;
    private static readonly string _logonServer;
    private static readonly string _machineOU;
    private static readonly NLog.ILogger _logger = LogManager.GetCurrentClassLogger();
    private readonly IDirectoryCredentialsSource _credentialSource;

    #endregion

    #region Static C'tor

    /// <summary>
    /// Static C'tor - determines the machine's domain name and loads server configuration information
    /// </summary>
    static DirectoryService()
    {
      bool configFileFound = false;
      string configFileName = null;
      // The settings file is looked for in the probing path (or the base directory), then in each
      // parent folder up to the drive root. If it is never found, all three static fields stay
      // null.
      var startPath = new DirectoryInfo(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory);

      while (!configFileFound && startPath != null)
      {
        configFileName = Path.Combine(startPath.FullName, "server.settings.xml");
        // The assignment inside the condition records whether the file exists, and that result
        // also ends the loop.
        if (!(configFileFound = File.Exists(configFileName)))
          startPath = startPath.Parent;
      }

      if (configFileFound && !string.IsNullOrEmpty(configFileName))
      {
        // Only the first "pa.jobs" element anywhere in the document is read.
        var config = XDocument.Load(configFileName).Descendants("pa.jobs").FirstOrDefault();

        if (config != null && config.HasElements)
        {
          var domainElement = config.Element("AppDomain");
          var logonServer = config.Element("LogonServer");
          var machineOU = config.Element("MachineOU");

          // The logon server and machine OU are taken only when a non-empty AppDomain element
          // exists, so they are never set without a domain.
          if (domainElement != null && !domainElement.IsEmpty)
          {
            _machineDomain = domainElement.Value;
            _logonServer = logonServer != null ? logonServer.Value : null;
            _machineOU = machineOU != null ? machineOU.Value : null;
          }
        }
      }
    }

    #endregion

    #region Public Constructors

    /// <summary>
    /// Creates a new instance of the Directory Service object
    /// </summary>
    public DirectoryService()
    {
      // With no credential source, GetContext never supplies explicit credentials.
      this._credentialSource = null;
    }

    /// <summary>
    /// Creates a directory service instance that will obtain credentials using the passed in source
    /// </summary>
    /// <param name="credentialSource"></param>
    public DirectoryService(IDirectoryCredentialsSource credentialSource)
    {
      this._credentialSource = credentialSource;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets an enumerator of all users in the specified domain
    /// </summary>
    /// <param name="domain">The domain to get user from</param>
    /// <param name="includeGroups">Specifies whether or not groups should be included</param>
    /// <param name="pageSize">The pagesize for the returned data (get out the way of larger domains that will time out or spend too much time processing)</param>
    /// <returns>An enumerable containing all users in the current domain</returns>
    public IEnumerable<UserPrincipal> GetAllUsers(string domain, bool includeGroups = true, int pageSize = 300)
    {
      // This returns the lowercase forest name matching the input, the input itself when it names
      // no domain in the forest, and an empty string when the input is empty.
      domain = GetActualPageableDomain(domain);

      using (var context = GetContext(domain))
      using (var searcher = new PrincipalSearcher(new UserPrincipal(context)))
      using (var dirSearch = (DirectorySearcher)searcher.GetUnderlyingSearcher())
      {
        dirSearch.PropertiesToLoad.Clear();
        dirSearch.PropertiesToLoad.Add("displayName");
        // A zero or negative page size falls back to 100 rows per page.
        dirSearch.PageSize = pageSize <= 0 ? 100 : pageSize;
        // A SizeLimit of 0 removes the result cap, so paging alone bounds each round trip.
        dirSearch.SizeLimit = 0;
        dirSearch.ServerTimeLimit = TimeSpan.FromSeconds(30);

        // This is an iterator, so nothing is searched until the caller enumerates, and the context
        // and searchers are disposed only when enumeration ends or is abandoned.
        using (var searchResults = searcher.FindAll())
        {
          foreach (var item in searchResults)
            yield return (UserPrincipal)item;
        }
      }
    }

    /// <summary>
    /// Returns the Domain name
    /// </summary>
    /// <param name="userDomain">Whether to return the domain the current logged in user belongs to</param>
    public string GetDomainName(bool userDomain = false)
    {
      // A configured AppDomain wins unless the caller explicitly asks for the logged-on user's
      // domain.
      if (!userDomain && !string.IsNullOrEmpty(_machineDomain))
      {
        return _machineDomain;
      }

      try
      {
        using (var context = GetContext(null))
          return context.ConnectedServer;
      }
      catch (PrincipalServerDownException)
      {
        // When no domain controller answers, the user's domain name from the environment is used
        // instead.
        return Environment.UserDomainName;
      }
      catch (Exception)
      {
        // Any other failure is reported as null rather than thrown.
        return null;
      }
    }

    /// <summary>
    /// Gets a list of domains in the current forest
    /// </summary>
    public List<string> GetDomainsInForest()
    {
      try
      {
        // With no resolvable domain name there is no forest to list, so null is returned and
        // callers must handle it.
        if (string.IsNullOrEmpty(GetDomainName()))
          return null;
      }
      catch (PrincipalServerDownException)
      {

      }

      //Refresh the domain list every 15 minutes to catch changes during longer running jobs
      if (_domainList != null && _domainLastChecked >= DateTime.Now.AddMinutes(-15))
        return _domainList;

      lock (_thisLock)
      {
        // The condition is checked again under the lock so that only one thread rebuilds an
        // expired list. An empty list is always rebuilt.
        if (_domainList == null || _domainList.Count == 0 || _domainLastChecked < DateTime.Now.AddMinutes(-15))
        {
          using (var context = GetContext(null))
          using (var currentDomain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain())
          {
            // Names are lowercased so that GetActualPageableDomain can compare them against
            // domain.ToLower().
            _domainList = currentDomain.Forest.Domains.Cast<System.DirectoryServices.ActiveDirectory.Domain>().Select(domain => domain.Name.ToLowerInvariant()).ToList();

            _domainLastChecked = DateTime.Now;
          }
        }
      }
      return _domainList;
    }

    /// <summary>
    /// Gets the OU GUID a user is in, domain is optional
    /// </summary>
    /// <param name="userGuid"></param>
    /// <param name="domain"></param>
    public string GetOrganizationalUnitGUIDForUser(string userGuid, string domain)
    {
      if (string.IsNullOrEmpty(userGuid))
        return null;

      // If the domain is not in the forest this becomes null, and the lookup then uses the default
      // domain context.
      domain = GetActualPageableDomain(domain);

      using (var context = GetContext(domain))
      using (var principal = UserPrincipal.FindByIdentity(context, IdentityType.Guid, userGuid))
      {
        return principal != null
          ? GetOrganizationalUnitGUIDForUser(principal, domain)
          : null;
      }
    }

    /// <summary>
    /// Gets the Organizational Unit hierarchy for a child a user is in
    /// </summary>
    /// <param name="childGuid">The OU to start at</param>
    /// <param name="domain">Domain the OU belongs to, leave blank to search user's domain</param>
    /// <returns>A List of OUs starting with the child and moving up the hierarchy to the root OU</returns>
    public List<DirectoryObject> GetOrganizationalUnitHierarchyForChild(string childGuid, string domain)
    {
      // The list runs from the child first up to the topmost OU. It is empty when the child GUID
      // is not found.
      var parents = new List<DirectoryObject>();

      //Get ALL OUs in the domain since this is a global search
      var ouList = SearchOrganizationalUnits(domain).ToList();

      //Search for the child
      var child = ouList.FirstOrDefault(p => p.Guid == childGuid);

      //Traverse the hierarchy for the child's parent until we reach the topmost OU
      while (child != null)
      {
        //Add the child to the list
        parents.Add(child);

        // An OU without a parent GUID is treated as the root.
        if (string.IsNullOrEmpty(child.ParentOrganizationalUnitGUID))
          break;

        //Search for the child's parent
        child = ouList.FirstOrDefault(p => p.Guid == child.ParentOrganizationalUnitGUID);
      }

      return parents;
    }

    /// <summary>
    /// Batch Retrieves the OUs specified by GUID and their children for security and veracity checks.
    /// </summary>
    /// <param name="rootOUGuid"></param>
    /// <param name="domain"></param>
    public DirectoryEntry GetOrganizationalUnitWithChildren(string rootOUGuid, string domain)
    {
      using (var entry = GetDomainEntry(domain))
      {
        using (var searcher = new DirectorySearcher(entry))
        {
          searcher.SearchScope = SearchScope.Subtree;
          // An empty GUID matches any OU, and FindOne then returns whichever OU the server lists
          // first.
          searcher.Filter = string.Format("(&(objectCategory=organizationalUnit)(objectClass=top){0})", string.IsNullOrEmpty(rootOUGuid)
                          ? "(ou=*)"
                          : string.Format("(objectGUID={0})", rootOUGuid.ToLDAPEscaped()));

          searcher.PropertiesToLoad.Clear();
          searcher.PropertiesToLoad.Add("ou");

          var result = searcher.FindOne();
          // The caller owns the returned entry and must dispose it.
          return result != null ? result.GetDirectoryEntry() : null;
        }
      }
    }

    /// <summary>
    /// Fetches particular AD properties for a given set of OU guids
    /// </summary>
    /// <param name="guidList"></param>
    /// <param name="propertyToLoad"></param>
    /// <param name="domain"></param>
    public Dictionary<string, string> GetPropertiesForOUByGuid(List<string> guidList, string propertyToLoad, string domain)
    {
      var ouResults = new Dictionary<string, string>();

      if (!string.IsNullOrEmpty(propertyToLoad) && guidList != null)
      {

        // The caller's list is escaped in place, so its items are changed after this call.
        for (var i = 0; i < guidList.Count; i++)
          guidList[i] = guidList[i].ToLDAPEscaped();

        using (var ouEntry = GetDomainEntry(domain))
        using (var dirSearch = new DirectorySearcher(ouEntry, string.Format("(|(objectGuid={0}))", string.Join(")(objectGuid=", guidList), ")")))
        {
          dirSearch.PropertiesToLoad.Add(propertyToLoad);
          dirSearch.SizeLimit = 0; //No artificial limits

          using (var searchResults = dirSearch.FindAll())
          {
            foreach (SearchResult sr in searchResults)
            {
              // Results that do not carry the property are skipped, so the dictionary can hold
              // fewer keys than GUIDs were passed in.
              if (sr.GetDirectoryEntry().Properties.Contains(propertyToLoad))
              {
                // Dictionary.Add throws if two results give the same GUID string.
                ouResults.Add(GetGuidForSearchResult(sr, "objectGUID"), GetStringValueForObject(sr.Properties[propertyToLoad][0]));
              }
            }
          }
        }
      }

      return ouResults;
    }

    /// <summary>
    /// Fetches a user's property value by their guid
    /// </summary>
    /// <param name="guid">The users GUID</param>
    /// <param name="attributeName">The user's attribute, case sensitive (for .net purposes)</param>
    /// <param name="domain">Optional domain, if not given the user's domain will be used</param>
    public string GetPropertyValueForGuid(string guid, string attributeName, string domain)
    {
      if (!string.IsNullOrEmpty(guid) && !string.IsNullOrEmpty(attributeName))
      {
        domain = GetActualPageableDomain(domain);

        using (var context = GetContext(domain))
        using (var principal = UserPrincipal.FindByIdentity(context, IdentityType.Guid, guid))
        using (var entry = (DirectoryEntry)principal.GetUnderlyingObject())
        {
          // The attribute is tried in lowercase first and then in uppercase, and the first form
          // found wins.
          if (entry.Properties.Contains(attributeName.ToLowerInvariant()))
          {
            var value = entry.Properties[attributeName.ToLowerInvariant()];
            return GetStringValueForObject(value[0]);
          }

          if (entry.Properties.Contains(attributeName.ToUpperInvariant()))
          {
            var value = entry.Properties[attributeName.ToUpperInvariant()];
            return GetStringValueForObject(value[0]);
          }
        }
      }
      // Null covers empty inputs and an attribute present in neither case form.
      return null;
    }

    /// <summary>
    /// Finds a UserPrincipal by their network username
    /// </summary>
    /// <param name="networkName">Username or UPN</param>
    public UserPrincipal GetUserByNetworkName(string networkName)
    {
      UserPrincipal user;

      if (string.IsNullOrEmpty(networkName))
        return null;

      networkName = networkName.Replace(@"\", " ");

      //is this a UPN or an email address?
      if (networkName.Contains("@"))
      {
        user = FindUserByUPN(networkName);
        if (user != null)
          return user;
      }
      else if (networkName.Split(' ').Length > 1)
      {
        user = FindUserByDomainAndName(networkName);
        if (user != null)
          return user;
      }
      else
      {
        user = FindUserByIdentity(networkName);
        if (user != null)
          return user;
      }

      return null;
    }

    /// <summary>
    /// Gets the values for the specified user attribute for all users in the domain.
    /// </summary>
    /// <param name="attributeName"></param>
    /// <param name="domain"></param>
    public List<string> GetUsersPropertyValuesForAttribute(string attributeName, string domain)
    {
      if (string.IsNullOrEmpty(attributeName))
        return null;

      var results = new List<string>();

      domain = GetActualPageableDomain(domain);

      using (var context = GetContext(domain))
      using (var searcher = new PrincipalSearcher(new UserPrincipal(context)))
      using (var entry = GetDomainEntry(domain, null))
      using (var dirSearch = new DirectorySearcher(entry, "(&(objectCategory=person)(objectClass=user))"))
      {
        dirSearch.PropertiesToLoad.Clear();
        dirSearch.PropertiesToLoad.Add(attributeName);
        // Results come back 1000 rows per page, and SizeLimit 0 leaves the total uncapped.
        dirSearch.PageSize = 1000;
        dirSearch.SizeLimit = 0;
        dirSearch.ServerTimeLimit = TimeSpan.FromSeconds(30);

        using (var searchResults = dirSearch.FindAll())
        {
          foreach (SearchResult item in searchResults)
          {
            // Only the first value of the attribute is used, and values that are not strings
            // become null and are dropped.
            var currentValue = item.Properties.Contains(attributeName) ? item.Properties[attributeName][0] as string : null;

            // Values are kept unique and in first-seen order. List.Contains makes this quadratic
            // in the number of distinct values.
            if (!string.IsNullOrEmpty(currentValue) && !results.Contains(currentValue))
              results.Add(currentValue);
          }
          return results;
        }
      }
    }

    /// <summary>
    /// Checks if user is a member of a certain group
    /// </summary>
    /// <param name="userGuid"></param>
    /// <param name="groupGuid"></param>
    /// <param name="domain"></param>
    public bool IsUserMemberOfGroup(string userGuid, string groupGuid, string domain)
    {
      // Empty GUIDs are treated as "not a member" rather than as an error.
      if (!string.IsNullOrEmpty(userGuid) && !string.IsNullOrEmpty(groupGuid))
      {
        domain = GetActualPageableDomain(domain);

        using (var context = GetContext(domain))
        using (var user = UserPrincipal.FindByIdentity(context, IdentityType.Guid, userGuid))
        using (var group = GroupPrincipal.FindByIdentity(context, IdentityType.Guid, groupGuid))
        {
          return user.IsMemberOf(group);
        }
      }
      return false;
    }

    /// <summary>
    /// Checks if a user is a member of any of the groups listed
    /// </summary>
    /// <param name="user"></param>
    /// <param name="securityGroupGuidsToSearch"></param>
    public bool IsUserMemberOfGroup(UserPrincipal user, List<string> securityGroupGuidsToSearch)
    {
      if (user != null && securityGroupGuidsToSearch != null && securityGroupGuidsToSearch.Count > 0)
      {
        // the groups are looked up in the domain (or server) the user was found in
        using (var context = GetContext(user.Context.Name))
        {
          var isMember = false;

          // Every group is looked up, even after a match has been found.
          foreach (var guid in securityGroupGuidsToSearch)
          {
            using (var group = GroupPrincipal.FindByIdentity(context, IdentityType.Guid, guid))
            {
              if (user.IsMemberOf(group))
                isMember = true;
            }
          }
          if (isMember)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Checks if a user's guid is a member of a specified OU
    /// </summary>
    /// <param name="userGuid"></param>
    /// <param name="ouGuid"></param>
    /// <param name="domain"></param>
    public bool IsUserMemberOfOrganizationalUnit(string userGuid, string ouGuid, string domain)
    {
      //Get the user from AD using guid
      if (!string.IsNullOrEmpty(userGuid))
        using (var userPrincipal = UserPrincipal.FindByIdentity(GetContext(domain), IdentityType.Guid, userGuid))
          return IsUserMemberOfOrganizationalUnit(userPrincipal, !string.IsNullOrEmpty(ouGuid) ? new Dictionary<string, string> { { ouGuid, null } } : null, true);
      return false;
    }

    /// <summary>
    /// Checks to see if a user is a member of a list of OU guids
    /// </summary>
    /// <remarks>
    /// More efficient version of IsUserMemberOfOU if you already have the UserPrincipal object/need to check multiple OUs
    /// </remarks>
    /// <param name="userPrincipal">UserPrincipal object</param>
    /// <param name="ouGuidsToSearch">List of OU guids tosearch</param>
    /// <param name="excludeChildOU">Indicates whether child OUs should be excluded</param>
    public bool IsUserMemberOfOrganizationalUnit(UserPrincipal userPrincipal, Dictionary<string, string> ouGuidsToSearch, bool excludeChildOU)
    {
      if (userPrincipal != null && ouGuidsToSearch != null && ouGuidsToSearch.Count > 0)
      {
        //Check the guid versus the DN of the OU since it's faster than retrieving the user's DE Parent
        //Use distinctedname since it is unique regardless of domain
        var userDn = userPrincipal.DistinguishedName.ToLowerInvariant();
        // Matching is a case-insensitive substring test on the user's DN. A key or value therefore
        // matches any DN that contains it, including DNs of users in child OUs; excludeChildOU
        // does not change the test.
        if (ouGuidsToSearch.Keys.Any(guid =>
                                     userDn.Contains(guid.ToLowerInvariant()) ||
                                     (ouGuidsToSearch[guid] != null && userDn.Contains(ouGuidsToSearch[guid].ToLowerInvariant()))))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Finds the GroupPrincipal for a particular GUID
    /// </summary>
    /// <param name="guid">The GUID to search for</param>
    /// <param name="domain">The domain to search in</param>
    public DirectoryObject LookupDomainGroupByGuid(string guid, string domain)
    {
      if (!string.IsNullOrEmpty(guid))
      {
        domain = GetActualPageableDomain(domain);

        using (var context = GetContext(domain))
        using (var group = GroupPrincipal.FindByIdentity(context, IdentityType.Guid, guid))
        {
          // The group is wrapped before the using block disposes the principal.
          return group != null ? new DirectoryObject(group) : null;
        }
      }
      return null;
    }

    /// <summary>
    /// Locates an Organizational Unit from a guid
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="domain"></param>
    public DirectoryObject LookupOrganizationalUnitByGuid(string guid, string domain)
    {
      domain = GetActualPageableDomain(domain);

      using (var entry = GetDomainEntry(domain, string.Format("(&(objectCategory=organizationalUnit)(objectClass=top){0})", string.IsNullOrEmpty(guid)
                                                       ? "(ou=*)"
                                                       : string.Format("(objectGUID={0})", guid.ToLDAPEscaped()))))
      {
        try
        {
          // Any failure here, including the entry not being found, is logged as a warning and
          // turned into a null result.
          var result = entry.Invoke("GetEx", "objectGUID", "distinguishedName", "name", "ou");

          return new DirectoryObject(result);
        }
        catch (Exception ex) { _logger.Warn(ex, "Unable to find OU for Directory service."); }
      }

      return null;
    }

    /// <summary>
    /// Returns a paged enumerable of computer accounts
    /// </summary>
    /// <param name="domain">Domain to search, blank is the current domain</param>
    /// <param name="limitToOU">Limit the search to a particular OU, default is all OU's</param>
    /// <param name="nameContains">A filter to limit the domain searcher's output</param>
    public IEnumerable<DirectoryObject> SearchComputers(string domain = "", string limitToOU = "", string nameContains = "")
    {
      // Because this is an iterator, the OU lookup and the "not found" exception happen only when
      // enumeration starts.
      domain = GetActualPageableDomain(domain);

      DirectoryEntry searchRoot = null;

      //Attempt limit to OU
      if (!string.IsNullOrEmpty(limitToOU))
      {
        DirectoryObject ou = LookupOrganizationalUnitByGuid(limitToOU, domain);
        if (ou == null)
          throw new Exception(string.Format("Specified OU {0} not found", limitToOU));

        searchRoot = ou.GetDirectoryEntry();
      }

      using (var entry = searchRoot ?? GetDomainEntry(domain, null))
      using (var dirSearch = new DirectorySearcher(entry, string.IsNullOrEmpty(nameContains)
        ? "(objectCategory=computer)"
        : string.Format("(&(objectCategory=computer)(name=*{0}*))", nameContains.ToLDAPEscaped())))
      {
        dirSearch.PropertiesToLoad.Clear();
        dirSearch.PropertiesToLoad.Add("dnsHostName");
        // Results come back 100 per page with no cap on the total, and each server request is
        // limited to 30 seconds.
        dirSearch.PageSize = 100;
        dirSearch.SizeLimit = 0;
        dirSearch.ServerTimeLimit = TimeSpan.FromSeconds(30);
        dirSearch.SearchScope = SearchScope.Subtree;

        using (var searchResults = dirSearch.FindAll())
        {
          foreach (SearchResult item in searchResults)
          {
            yield return new DirectoryObject(item);
          }
        }
      }
    }

    public IEnumerable<DirectoryObject> SearchDomainGroups(string domain, string searchTerm = "")
    {
      domain = GetActualPageableDomain(domain);

      using (var context = GetContext(domain))
      using (var group = new GroupPrincipal(context)
      {
        Name = !string.IsNullOrEmpty(searchTerm) ? string.Format("*{0}*", searchTerm) : null
      })
      using (var principal = new PrincipalSearcher(group))
      {
        using (var searchResults = principal.FindAll())
        {
          foreach (GroupPrincipal groupPrincipal in searchResults)
          {
            var dirObj = new DirectoryObject(groupPrincipal);
            yield return dirObj;
          }
        }
      }
    }

    /// <summary>
    /// Searches the specified domain for organizational units that match the specified search criteria
    /// <remarks>
    /// Domain and SearchTerm are both optional, ex: 0-2 parameters
    /// </remarks>
    /// </summary>
    /// <param name="domain">Domain to search for OUs</param>
    /// <param name="searchTerm">The search term to limit the results returned by the search</param>
    public IEnumerable<DirectoryObject> SearchOrganizationalUnits(string domain = "", string searchTerm = "")
    {
      domain = GetActualPageableDomain(domain);

      // The search term is matched as a name prefix, so "Sales" becomes "(name=Sales*)".
      using (var entry = GetDomainEntry(domain, string.Format("(&(objectCategory=organizationalUnit)(objectClass=top){0})", string.IsNullOrEmpty(searchTerm) ? "(ou=*)" : ("(name=" + (searchTerm.ToLDAPEscaped().Trim() + "*)")))))
      using (var dirSearch = new DirectorySearcher(entry) { PropertiesToLoad = { "objectGUID", "distinguishedName", "name", "objectClass", "ou" } })
      {
        using (var matchedOrganizationalUnits = dirSearch.FindAll())
        {
          foreach (SearchResult matchedOU in matchedOrganizationalUnits)
          {
            yield return new DirectoryObject(matchedOU);
          }
        }
      }
      yield break;
    }

    /// <summary>
    /// Validates the passed in credentials
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="domain"></param>
    public bool ValidateUserCredentials(string username, string password, string domain = null)
    {
      bool valid;
      try
      {
        // Any exception, including an unreachable server, is reported as invalid credentials.
        using (var context = GetContext(domain))
          valid = context.ValidateCredentials(username, password);
      }
      catch (Exception)
      {
        valid = false;
      }
      return valid;
    }

    #endregion

    #region Private Methods

    private DirectoryEntry GetDomainEntry(string domain = null, string ldapFilter = null)
    {
      // Without a filter, this finds the configured machine OU by GUID, or any OU when none is
      // configured.
      ldapFilter = !string.IsNullOrEmpty(ldapFilter) ? ldapFilter : string.Format("(&(objectCategory=organizationalUnit)(objectClass=top){0})", string.IsNullOrEmpty(_machineOU)
                                                       ? "(ou=*)"
                                                       : string.Format("(objectGUID={0})", _machineOU.ToLDAPEscaped()));

      using (var context = GetContext(null))
      using (var parent = !string.IsNullOrEmpty(context.ConnectedServer) ? new DirectoryEntry(string.Format("GC://{0}", context.ConnectedServer)) : null)
      using (var searcher = parent != null
                              ? new DirectorySearcher(parent, ldapFilter)
                              : null)
      using (var searchResults = (searcher != null) ? searcher.FindAll() : null)
      {
        var loggedInOUResult = (searchResults != null && searchResults.Count > 0) ? searchResults[0].GetDirectoryEntry() : null;

        // With no domain, the first matching entry itself is returned, and the caller owns it.
        if (string.IsNullOrEmpty(domain))
          return loggedInOUResult;

        var longDomainName = domain;
        // A name containing a backslash is used as it is. Other names are expanded by
        // GetLongDomainName.
        if (!domain.Contains(@"\"))
          longDomainName = GetLongDomainName(domain);

        // The found entry is disposed after it has served as the binding point for GetObject on
        // the "OU=users" path built from its DC components.
        if (!string.IsNullOrEmpty(longDomainName) && loggedInOUResult != null)
          using (loggedInOUResult)
            //as long as the loggedInOU has connection info match it with the results from the target domain
            return loggedInOUResult.Invoke(
              "GetObject",
              "OU=users," + loggedInOUResult.Path.Substring(loggedInOUResult.Path.IndexOf(",DC=")
              + 1).Replace(loggedInOUResult.Path.Substring(
                loggedInOUResult.Path.IndexOf(
                  @"//") + 2, loggedInOUResult.Path.IndexOf(
                    ".")), longDomainName)) as DirectoryEntry;

      }
      return null;
    }

    private string GetOrganizationalUnitGUIDForUser(UserPrincipal user, string domain)
    {
      if (user == null)
        return null;

      var dirUser = (DirectoryEntry)user.GetUnderlyingObject();

      using (var context = GetContext(domain))
      using (var entry = GetDomainEntry(domain))
      using (var searcher = new DirectorySearcher(entry))
      {
        searcher.SearchScope = SearchScope.Subtree;
        searcher.Filter = "(objectCategory=organizationalUnit)";

        searcher.PropertiesToLoad.Clear();

        //So we only pull back the guid, nothign else
        searcher.PropertiesToLoad.Add("objectGUID");

        using (var result = searcher.FindAll())
        {
          //Iterate the results until we find one that matches the root directory of the user's configuration 
          if (result != null && result.Count > 0)
          {
            var currentDN = (string)dirUser.Properties["distinguishedName"][0];
            var resultGUID = string.Empty;

            //Sort by shortest distinguished name length so we just end up with the parent path (Active Directory has a bug where it doesn't return it in DN order for some reason)
            var currentResult = result.Cast<SearchResult>().Select(searchResult => Tuple.Create(((string)searchResult.GetDirectoryEntry().Properties["distinguishedName"].Value).Length, searchResult.GetDirectoryEntry().Guid));
            currentResult = currentResult.OrderBy(y => y.Item1);

            // An OU matches when its GUID, in "D" format, appears inside the user's DN text.
            foreach (var tuple in currentResult.Where(tuple => currentDN.Contains(tuple.Item2.ToString("D"))))
            {
              resultGUID = tuple.Item2.ToString("D");
              break;
            }
            // An empty string means that no OU GUID appeared in the DN. Null is returned only for
            // a null user.
            return resultGUID;
          }
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Private GetContext implementation for use with other methods in the class where domain may be known but the property hasn't been derived yet
    /// </summary>
    /// <param name="domain"></param>
    private PrincipalContext GetContext(string domain)
    {
      // "LOCAL" or this computer's name, in any case, selects the local machine's account store
      // instead of a domain.
      if (!string.IsNullOrEmpty(domain) && (domain.ToUpper() == "LOCAL" || domain.ToUpper() == Environment.MachineName.ToUpper()))
        return new PrincipalContext(ContextType.Machine);

      var username = _credentialSource != null ? _credentialSource.GetUsername() : null;
      var password = _credentialSource != null ? _credentialSource.GetPassword() : null;
      // A null domain always uses the current domain with the process identity, even when a
      // credential source exists.
      if (domain == null)
        return new PrincipalContext(ContextType.Domain);
      // A username with an empty password falls back to the process identity for the named domain.
      if (username != null && string.IsNullOrEmpty(password))
        return new PrincipalContext(ContextType.Domain, domain);
      // This is also reached with a null username, so the credentials passed may be null.
      return new PrincipalContext(ContextType.Domain, domain, username, password);
    }

    /// <summary>
    /// Returns the guid attribute for a searchresult
    /// </summary>
    /// <param name="result"></param>
    /// <param name="propertyName"></param>
    private string GetGuidForSearchResult(SearchResult result, string propertyName)
    {
      //If the propertyname is objectguid we just call guidstring
      var guid = (!string.IsNullOrEmpty(propertyName))
        ? (result.Properties.Contains(propertyName))
          ? new Guid((byte[])result.Properties[propertyName][0]).ToString()
          : string.Empty
        : result.GetDirectoryEntry().Guid.ToString();

      return guid;
    }

    /// <summary>
    /// Gets the latest domain to page using ldap queries (it's silly but % unsupported in .NET)
    /// </summary>
    /// <param name="domain"></param>
    private string GetActualPageableDomain(string domain)
    {
      // Input is lowercased to match the cached forest list. A name the forest doesn't hold (or
      // a host joined to no domain) names the directory server itself, e.g. "ldap.example:389".
      if (string.IsNullOrEmpty(domain))
        return string.Empty;
      List<string> forest;
      try { forest = GetDomainsInForest(); } catch (PrincipalServerDownException) { forest = null; }
      return (forest != null ? forest.FirstOrDefault(d => d == domain.ToLower()) : null) ?? domain;
    }

    private bool ValidateMachineCredentials(out string machineName, out string machineUpn)
    {
      machineName = Environment.UserDomainName;
      machineUpn = GetDomainNetbiosName();
      return false;
    }

    private static class NetApi32
    {
      #region Helper Properties

      public enum NetJoinStatus
      {
        NetSetupUnknownStatus = 0,
        NetSetupUnjoined,
        NetSetupWorkgroupName,
        NetSetupDomainName
      }

      [DllImport("Netapi32.dll")]
      public static extern int NetApiBufferFree(IntPtr lpNetComputerName);

      [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
      public static extern int NetGetJoinInformation([In, MarshalAs(UnmanagedType.LPWStr)] String lpNetComputerName, out IntPtr lpNameBuffer, out NetJoinStatus lpStatus);

      #endregion
    }

    #region Domain/Name Resolution

    /// <summary>
    /// Gets the netbios name (NT4 type) of the AD Domain
    /// </summary>
    private string GetDomainNetbiosName()
    {
      return this.GetJoinStatus().Item2;
    }

    /// <summary>
    /// Fetches the domain calling the method for DETs, etc
    /// </summary>
    private Tuple<NetApi32.NetJoinStatus, string> GetJoinStatus()
    {
      var domainName = string.Empty;
      NetApi32.NetJoinStatus status;

      // A null computer name asks about the local machine.
      var result = NetApi32.NetGetJoinInformation(null,
                                            out var bufPtr,
                                            out status);

      if (result == 0)
      {
        // A domain name is read only when the machine is domain-joined. Workgroup or unjoined
        // states return an empty string.
        if (status == NetApi32.NetJoinStatus.NetSetupDomainName)
        {
          domainName = Marshal.PtrToStringUni(bufPtr);
        }
      }

      // The buffer is freed whatever the result, because NetGetJoinInformation allocates it.
      NetApi32.NetApiBufferFree(bufPtr); 
      return Tuple.Create(status, domainName);
    }

    #endregion

    #endregion
  }
}
