/*
 * Queries Active Directory for users, groups, organizational units, computers and forest domains,
 * checks group and OU membership, and validates credentials. A static constructor reads domain
 * controller, domain and service account names once from the first PaClient.xml found walking up
 * from the application folder. Most public methods first call TryGetServiceLogonUser and, when it
 * succeeds, use its domain instead of the caller's before opening a context through
 * GetPrincipalContext. OU membership checks build on GetOrganizationalUnitHierarchyForChild, which
 * finds a user's distinguished name and then walks upward through parent OUs. Several search
 * methods are iterators, so their directory objects stay open until enumeration finishes or the
 * enumerator is disposed.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    public partial class DirectoryService : IDirectoryService
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance in the AppDomain.
        /// </summary>
        private static readonly object CacheLock = new object();

        private static List<string> cachedEntries = null;

        private static DateTime cacheTimestamp = DateTime.MinValue;

        /// <summary>
        /// Assigned only by the static constructor, from the DomainController element; null
        /// whenever the file or that element is absent or self-closing.
        /// </summary>
        private static readonly string DomainControllerName;

        /// <summary>
        /// Comes from an optional element, so it can be null even when DomainControllerName is set.
        /// </summary>
        private static readonly string FullyQualifiedDomainName;

        /// <summary>
        /// Optional like FullyQualifiedDomainName; a missing ServiceAccount element leaves it null.
        /// </summary>
        private static readonly string ServiceAccountName;

        /// <summary>
        /// One logger named after this class, shared by all instances.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the second constructor assigns this, so instances built with the parameterless
        /// constructor hold null here.
        /// </summary>
        private readonly IDirectoryCredentialsSource credentialsSource;

        /// <summary>
        /// Runs once per AppDomain. If LorriRel.xml is missing, has no LorriRel element, or that
        /// element has no DomainController, the method returns early and all three static settings
        /// stay null for the process lifetime.
        /// </summary>
        static DirectoryService()
        {
            // Load client configuration info, looking upwards from the search folder
            DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory);
            string configPath = null;
            bool configFound = false;

            // Walks from the search folder up through each parent until LorriRel.xml is found. A
            // file nearer the application wins over one higher up, and the loop ends when the
            // drive root has no parent.
            while (!configFound && di != null)
            {
                // Each level checks a PaClient.xml beside it, for example C:\App\bin\PaClient.xml,
                // then C:\App\PaClient.xml.
                configPath = di.FullName + @"\PaClient.xml";
                configFound = File.Exists(configPath);
                if (!configFound)
                    di = di.Parent;
            }

            // No file at any level up to the root leaves all three settings null.
            if (!configFound)
                return;

            // Only the first LorriRel element anywhere in the document is used; any later ones are
            // ignored.
            XElement configFile = XDocument.Load(configPath).Descendants(@"LorriRel").FirstOrDefault();

            // HasElements is false for an element that holds only text, so such an element also
            // ends loading.
            if (configFile == null || !configFile.HasElements)
                return;

            // Element looks only at direct children of the chosen element, not deeper descendants.
            XElement xEl = configFile.Element("DomainController");
            XElement xElFQDomain = configFile.Element("FullyQualifiedDomainName");
            XElement xElServiceAccount = configFile.Element("ServiceAccount");

            // IsEmpty is true only for a self-closing element, so an element written with open and
            // close tags and no text passes and yields an empty string.
            if (xEl == null || xEl.IsEmpty)
                return;

            DomainControllerName = xEl.Value;
            // The two optional values are read only after DomainController is known to be present,
            // so they are never set without it.
            FullyQualifiedDomainName = xElFQDomain?.Value;
            ServiceAccountName = xElServiceAccount?.Value;
        }

        /// <summary>
        /// Leaves credentialsSource null.
        /// </summary>
        public DirectoryService() { }

        public DirectoryService(IDirectoryCredentialsSource credentialSource)
        {
            credentialsSource = credentialSource;
        }

        /// <summary>
        /// Lazily yields each user in the domain; the context, searcher and result set are disposed
        /// only when enumeration completes or the enumerator is disposed. With includeGroups false,
        /// any user for whom GetGroups returns at least one group is skipped, which keeps only
        /// users with no group memberships and costs one extra directory query per user.
        /// </summary>
        public IEnumerable<UserPrincipal> GetAllUsers(string domain, bool includeGroups = true, int pageSize = 300)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            using (
                var context = GetPrincipalContext(domain))
            {
                using (var searcher = new PrincipalSearcher(new UserPrincipal(context)))
                {
                    var directorySearcher = (DirectorySearcher)searcher.GetUnderlyingSearcher();
                    // Paging lets FindAll return more entries than one server response holds; with
                    // the default of 300, results arrive in pages of 300.
                    directorySearcher.PageSize = pageSize;

                    using (var results = (PrincipalSearchResult<Principal>)searcher.FindAll())
                    {
                        // The query example is a UserPrincipal, so the cast of each result to
                        // UserPrincipal matches what the searcher returns.
                        foreach (UserPrincipal user in results)
                        {
                            if (!includeGroups)
                            {
                                if (user.GetGroups().Any())
                                    continue;
                            }
                            yield return user;
                        }
                    }
                }
            }
        }

        public string GetDomainName(bool userDomain = false)
        {
            // Both branches read Environment.UserDomainName, so the flag does not change the
            // result.
            return userDomain ? Environment.UserDomainName : Environment.UserDomainName;
        }

        /// <summary>
        /// Collects the distinct dnsroot values found under the connected server and returns them
        /// ordered by their first DNS label.
        /// </summary>
        public List<string> GetDomainsInForest()
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                // Keeps only the first label, for example emea.example.com becomes emea.
                cleanDomain = cleanDomain.Split('.').FirstOrDefault();
            }
            else if (cleanDomain == null && oUName == null)
            {
                // Runs only when TryGetServiceLogonUser failed and left both outputs null; the
                // current Windows user's domain is then used.
                cleanDomain = Environment.UserDomainName;
            }
            using (PrincipalContext domainContext = GetPrincipalContext(cleanDomain))
            {
                // ConnectedServer names the server the context bound to, and it is used directly
                // as the entry path.
                using (DirectoryEntry entry = new DirectoryEntry(domainContext.ConnectedServer))
                {
                    using (DirectorySearcher searcher = new DirectorySearcher(entry))
                    {
                        // We will be performing a simple query for all "DnsRoot" properties
                        searcher.PropertiesToLoad.Add("dnsroot");
                        // distinguishedName is loaded, but only dnsroot is read from each result
                        // below.
                        searcher.PropertiesToLoad.Add("distinguishedName");

                        // Subtree scope searches the entry and everything beneath it.
                        searcher.SearchScope = SearchScope.Subtree;

                        // Creates a query of 'dnsroot=*'
                        searcher.Filter = "(dnsroot=*)";

                        var trustedDomainsNames = new List<string>();

                        using (SearchResultCollection results = searcher.FindAll())
                        foreach (SearchResult each in results)
                        {
                            // The duplicate check is a linear scan with case-sensitive comparison,
                            // so names that differ only in case are both kept.
                            if (trustedDomainsNames.Contains(GetSearchResultPropertyValue(each, "dnsroot"))) continue;
                            trustedDomainsNames.Add(GetSearchResultPropertyValue(each, "dnsroot"));
                        }
                        // Split always returns at least one element, so the ?? fallback is never
                        // reached; e.g. b.example.com and a.example.org order as a.example.org,
                        // b.example.com by their first labels.
                        return
                            trustedDomainsNames
                            .OrderBy(x => x.Split('.').FirstOrDefault() ?? x)
                            .ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the GUID of the first OU in the hierarchy walk, or the value of
        /// GetDefaultOrganizationalUnitGuid when the walk finds none or the user does not exist.
        /// </summary>
        public string GetOrganizationalUnitGUIDForUser(string userGuid, string domain)
        {
            var ou = GetOrganizationalUnitHierarchyForChild(userGuid, domain);
            return ou.Count > 0 ? ou[0].Guid : GetDefaultOrganizationalUnitGuid();
        }

        /// <summary>
        /// Finds the user whose GUID matches childGuid, takes its distinguished name, and then
        /// repeatedly searches for OUs, each next search starting at the parent of the previous
        /// OU's name. Entries are appended in walk order, so index 0 is the first OU reached. An
        /// unknown user or a name with fewer than two components yields an empty list.
        /// </summary>
        public List<DirectoryObject> GetOrganizationalUnitHierarchyForChild(string childGuid, string domain)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            string adsPath;
            using (PrincipalContext context = GetPrincipalContext(domain))
            {
                // Every user in the domain is fetched and compared on the client, not filtered by
                // the server.
                using (PrincipalSearcher searcher = new PrincipalSearcher(new UserPrincipal(context)))
                {
                    using (PrincipalSearchResult<Principal> results = (PrincipalSearchResult<Principal>)searcher.FindAll())
                    {
                        // Guid.ToString gives the lowercase hyphenated form, so childGuid matches
                        // in any letter case but must use that 36-character layout without braces;
                        // a null childGuid throws once a user with a GUID is compared.
                        var hasUser = results.Where(x => (x.Guid != null) && (x.Guid.ToString().ToLower() == childGuid.ToLower()));

                        if ((!hasUser.Any()))
                            return new List<DirectoryObject>();

                        Principal org = hasUser.FirstOrDefault();
                        // The distinguished name is copied out before the context is disposed,
                        // because the second phase opens its own context.
                        adsPath = org.DistinguishedName;
                    }
                }
            }

            // A user found without a distinguished name produces an empty hierarchy.
            if (adsPath == null)
                return new List<DirectoryObject>();

            List<DirectoryObject> directoryObjects = new List<DirectoryObject>();

            using (
                var context = GetPrincipalContext(domain))
            {
                // RemoveEmptyEntries drops empty pieces; a comma escaped inside a name is split as
                // well.
                string[] centralParts = adsPath.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int centralPartsCount = centralParts.Count();


                // At least two components are needed to build the starting point; otherwise the
                // list stays empty.
                if (centralPartsCount >= 2)
                {
                    // Joins the last two components in reverse order: for
                    // CN=Ann,OU=Sales,DC=example,DC=com this gives DC=com.DC=example.
                    string domainEndPoint = centralParts[centralPartsCount - 1] + "." + centralParts[centralPartsCount - 2];
                    // The walk ends when domainEndPoint becomes null or when the domain-root test
                    // below breaks out.
                    while (domainEndPoint != null)
                    {
                        using (PrincipalSearcher searcher = new PrincipalSearcher(new OrganizationalUnit(context, domainEndPoint)))
                        {
                            using (
                                PrincipalSearchResult<Principal> results = (PrincipalSearchResult<Principal>)searcher.FindAll())
                            {
                                var resultAsOU = results.FirstOrDefault() as OrganizationalUnit;

                                // When the first result is not an OrganizationalUnit it is cast to
                                // User, and the text after the first comma of its distinguished
                                // name becomes the next search point, or the walk ends if that
                                // name is null.
                                if (resultAsOU == null)
                                {
                                    PropertyValueCollection propVals = ((User)results.FirstOrDefault()).UserPrincipal.DistinguishedName;

                                    if (propVals == null || propVals.Value == null)
                                        domainEndPoint = null;
                                    else
                                        domainEndPoint = ((string)propVals.Value).Substring(((string)propVals.Value).IndexOf(",", StringComparison.CurrentCulture) + 1);

                                    // Skips adding anything, since only OUs enter the list.
                                    continue;
                                }

                                // OUs without a GUID are passed through without being recorded.
                                if (resultAsOU.Guid != null)
                                    directoryObjects.Add(new DirectoryObject { Guid = resultAsOU.Guid.ToString(), Path = resultAsOU.DistinguishedName });

                                // Stops when the OU's distinguished name equals the domain plus a
                                // backslash, for example example\.
                                if (resultAsOU.DistinguishedName == (domain + @"\"))
                                    break;

                                // Keeps the previous search point if the OU has no distinguished
                                // name.
                                domainEndPoint = resultAsOU.DistinguishedName ?? domainEndPoint;
                                // Moves to the parent: OU=Sales,OU=EMEA,DC=example,DC=com becomes
                                // OU=EMEA,DC=example,DC=com; with no comma left IndexOf returns -1
                                // and Substring(0) leaves the value unchanged.
                                if (domainEndPoint != null) { domainEndPoint = domainEndPoint.Substring(domainEndPoint.IndexOf(",", StringComparison.CurrentCulture) + 1); }
                            }
                        }
                    }
                }
            }

            return directoryObjects;
        }

        /// <summary>
        /// Resolves the OU by GUID through a fresh parameterless DirectoryService, builds an LDAP
        /// path from it and returns the first entry a subtree search finds there; returns null when
        /// the lookup fails.
        /// </summary>
        public DirectoryEntry GetOrganizationalUnitWithChildren(string rootOUGuid, string domain)
        {
            DirectoryService directoryService = new DirectoryService();
            // The OU's Path has the LDAP prefix for the domain removed, is split on slashes, and
            // the first non-blank segment is kept.
            var ouDN = directoryService.LookupOrganizationalUnitByGuid(rootOUGuid, domain)
                ?.Path.Replace("LDAP://" + domain, string.Empty).Split('/')
                .Where(x => !string.IsNullOrWhiteSpace(x)).FirstOrDefault();

            if (ouDN == null)
                return null;

            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            // The bound server name supplies the host part of the LDAP path.
            var domainPath = GetPrincipalContext(domain).ConnectedServer;

            // A segment containing dc= in any case is treated as a distinguished name with the
            // server appended after a comma; otherwise it is appended after the server as a path,
            // e.g. server/segment.
            string searcherPath = (ouDN.ToLower().Contains("dc=")) ? (ouDN + ",") + domainPath
                 : domainPath + @"/" + ouDN;

            using (var deSalesFolder = new DirectoryEntry(@"LDAP://" + searcherPath))
            {
                DirectorySearcher deSalesFolderSearcher = new DirectorySearcher(deSalesFolder)
                {
                    SearchScope = SearchScope.Subtree,
                    ReferralChasing = ReferralChasingOption.All,

                    PropertiesToLoad = { "canonicalName", "member", "distinguishedName" }

                };
                // FindOne returns null when nothing matches, and GetDirectoryEntry on that null
                // then throws.
                var sourceOu = deSalesFolderSearcher.FindOne();

                // GetDirectoryEntry creates a new entry, so it stays usable after deSalesFolder is
                // disposed and the caller owns it.
                return sourceOu.GetDirectoryEntry();
            }
        }

        /// <summary>
        /// Maps each OU GUID in guidList to the first value of propertyToLoad; GUIDs that are
        /// blank, not found, lack the property, or fail in any way are left out.
        /// </summary>
        public Dictionary<string, string> GetPropertiesForOUByGuid(List<string> guidList, string propertyToLoad, string domain)
        {
            var returnList = new Dictionary<string, string>();
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            var domainPath = GetPrincipalContext(domain).ConnectedServer;

            using (var deSource = new DirectoryEntry(@"LDAP://" + domainPath))
            {
                // Each GUID gets its own searcher inside its own try block, so one failing lookup
                // does not stop the rest.
                guidList.ForEach(guid =>
                   {
                       if (string.IsNullOrWhiteSpace(guid)) return;
                       try
                       {
                           DirectorySearcher deSalesFolderSearcher = new DirectorySearcher(deSource)
                           {
                               SearchScope = SearchScope.Subtree,
                               ReferralChasing = ReferralChasingOption.All,
                               PropertiesToLoad = { propertyToLoad }
                           };
                           // objectGUID is binary, so the filter carries the GUID in the form
                           // ConvertGuidToOctetString returns.
                           deSalesFolderSearcher.Filter =
                               string.Format("(&(objectClass=organizationalUnit)(objectGUID={0}))",
                                   ConvertGuidToOctetString(guid));

                           var folder = deSalesFolderSearcher.FindOne();

                           // A missing or empty property skips the GUID instead of adding a null
                           // value.
                           if (folder.Properties[propertyToLoad] == null || folder.Properties[propertyToLoad].Count == 0 || folder.Properties[propertyToLoad][0] == null)
                               return;

                           // A GUID listed twice makes Add throw, which the catch swallows, so
                           // only its first entry is kept; a value that is not a string also
                           // throws here and is dropped.
                           returnList.Add(guid, (string)folder.Properties[propertyToLoad][0]);
                       }
                       catch
                       {
                           //Guid is not valid OU --> Ignore
                       }
                   });
            }
            return returnList;
        }

        /// <summary>
        /// Reads a single attribute of the user with the given GUID, returning null when no such
        /// user exists.
        /// </summary>
        public string GetPropertyValueForGuid(string guid, string attributeName, string domain)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            using (PrincipalContext context = GetPrincipalContext(domain))
            {
                UserPrincipal up = UserPrincipal.FindByIdentity(context, IdentityType.Guid, guid);

                if (up == null)
                    return null;

                // Both branches evaluate the same expression; when the attribute is unset, Value
                // is null and ToString throws NullReferenceException.
                if (attributeName.ToLower() == "cn")
                    return ((DirectoryEntry)up.GetUnderlyingObject()).Properties[attributeName].Value.ToString();

                return ((DirectoryEntry)up.GetUnderlyingObject()).Properties[attributeName].Value.ToString();
            }
        }

        /// <summary>
        /// With a service logon user, the domain comes from that stored user's context name, or
        /// from the service domain when none is stored, and the lookup goes through
        /// FindUserInDomain; otherwise FindUserByNetworkName decides.
        /// </summary>
        public UserPrincipal GetUserByNetworkName(string networkName)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                string domain = null;
                var storedUser = FindServiceLogonUser(oUName);

                var storedDomain = storedUser == null ? null : storedUser.Context;
                if (storedDomain != null)
                    domain = storedDomain.Name;
                if (domain == null)
                {
                    Log.Warn("DirectoryService: Service logon user '" + oUName + "' domain not found in config database, taking default domain.");
                    domain = cleanDomain;
                }

                return FindUserInDomain(networkName, domain);
            }
            return FindUserByNetworkName(networkName);
        }

        /// <summary>
        /// Returns a unique list of all values set for a user under a specified directory service attribute.
        /// </summary>
        /// <param name="attributeName">Name of the attribute to look up all the values for</param>
        /// <param name="domain">Optional parameter, for targeting a specific domain, default is Domain the System is on.</param>
        /// <returns>List of user values for a given attribute</returns>
        public List<string> GetUsersPropertyValuesForAttribute(string attributeName, string domain)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            List<string> valueList;

            using (PrincipalContext context = GetPrincipalContext(domain))
            {
                using (PrincipalSearcher searcher = new PrincipalSearcher(new UserPrincipal(context)))
                {
                    // A wildcard Description limits results to users whose description is set at
                    // all.
                    searcher.QueryFilter.Description = "*";

                    using (var results = (PrincipalSearchResult<Principal>)searcher.FindAll())
                    {
                        // Each user contributes the attribute's Value; for a multi-valued
                        // attribute Value is an array and the string cast throws.
                        valueList = results.Select(user =>
                                       {
                                           DirectoryEntry de =
                                               ((DirectoryEntry)((UserPrincipal)user).GetUnderlyingObject());
                                           if (de.Properties[attributeName] == null ||
                                               de.Properties[attributeName].Value == null)
                                               return null;

                                           // Distinct after this uses case-sensitive string
                                           // equality, so values differing only in case are both
                                           // kept.
                                           return (string)de.Properties[attributeName].Value;
                                       })
                            .Where(val1 => val1 != null).Distinct().ToList();
                    }
                }
            }
            return valueList;
        }

        /// <summary>
        /// Returns false for blank GUIDs or when either the user or the group is not found, without
        /// throwing.
        /// </summary>
        public bool IsUserMemberOfGroup(string userGuid, string groupGuid, string domain)
        {
            if (string.IsNullOrWhiteSpace(userGuid) || string.IsNullOrWhiteSpace(groupGuid))
                return false;

            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            using (PrincipalContext context = GetPrincipalContext(domain))
            {
                UserPrincipal user = UserPrincipal.FindByIdentity(context, IdentityType.Guid, userGuid);
                if (user == null)
                    return false;

                GroupPrincipal group = GroupPrincipal.FindByIdentity(context, IdentityType.Guid, groupGuid);
                return group != null && user.IsMemberOf(group);
            }
        }

        #region Membership by UserPrincipal Object

        /// <summary>
        /// Groups are looked up in the user's own context; blank entries count as no match, and Any
        /// stops at the first group the user belongs to, so an empty list gives false.
        /// </summary>
        public bool IsUserMemberOfGroup(UserPrincipal user, List<string> securityGroupGuidsToSearch)
        {
            if (user == null || securityGroupGuidsToSearch == null)
                return false;

            return securityGroupGuidsToSearch.Any(groupGuid =>
            {
                if (string.IsNullOrWhiteSpace(groupGuid))
                    return false;
                GroupPrincipal group = GroupPrincipal.FindByIdentity(user.Context, IdentityType.Guid, groupGuid);
                return group != null && user.IsMemberOf(group);
            });
        }

        /// <exception cref="InvalidOperationException"></exception>
        public bool IsUserMemberOfOrganizationalUnit(UserPrincipal userPrincipal, Dictionary<string, string> ouGuidsToSearch, bool excludeChildOU)
        {
            // The empty check runs before the user check, so an empty dictionary throws even for a
            // null user.
            if (ouGuidsToSearch.Count <= 0)
                throw new InvalidOperationException("Cannot check for users membership of Organizational Unit, search list is empty.");
            if (userPrincipal == null || userPrincipal.Guid == null)
                return false;

            // A user with no context passes a null domain to the hierarchy lookup.
            var hierarchy = GetOrganizationalUnitHierarchyForChild(userPrincipal.Guid.ToString(), userPrincipal.Context?.Name);
            // With excludeChildOU only the first OU of the walk is considered.
            var candidates = excludeChildOU ? hierarchy.Take(1) : hierarchy;
            // Only dictionary keys are compared, ignoring case; the values are not used.
            return candidates.Any(ou => ouGuidsToSearch.Keys.Any(key => string.Equals(key, ou.Guid, StringComparison.OrdinalIgnoreCase)));
        }
        #endregion
        #region Membership by DN

        /// <summary>
        /// True when the OU appears at any level of the user's hierarchy walk, matched ignoring
        /// case.
        /// </summary>
        public bool IsUserMemberOfOrganizationalUnit(string userGuid, string ouGuid, string domain)
        {
            if (string.IsNullOrWhiteSpace(userGuid) || string.IsNullOrWhiteSpace(ouGuid))
                return false;

            var hierarchy = GetOrganizationalUnitHierarchyForChild(userGuid, domain);
            return hierarchy.Any(ou => string.Equals(ou.Guid, ouGuid, StringComparison.OrdinalIgnoreCase));
        }
        #endregion
        /// <summary>
        /// Returns the specific domain group DirectoryObject with its GUID
        /// and distinguishedName
        /// via a search directly retrieving the DirectoryObject with a searcher.FindOne();
        /// so that the Guid is not modified with additional translations, as would otherwise occur.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="domain"></param>
        /// <returns>The specific DirectoryObject from Active Directory, as a DirectoryObject containing the
        /// resultant guid and distingusedName</returns>
        public DirectoryObject LookupDomainGroupByGuid(string guid, string domain)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            // Unlike LookupOrganizationalUnitByGuid, a failure to obtain the context is not caught
            // here and propagates to the caller.
            var domainPath = GetPrincipalContext(domain).ConnectedServer;

            using (var deSource = new DirectoryEntry(@"LDAP://" + domainPath))
            {
                var deSalesFolderSearcher = new DirectorySearcher(deSource)
                {
                    SearchScope = SearchScope.Subtree,
                    ReferralChasing = ReferralChasingOption.All,
                    PropertiesToLoad = { "distinguishedName" }
                };

                deSalesFolderSearcher.Filter =
                    $"(&(objectClass=group)(objectGUID={ConvertGuidToOctetString(guid)}))";

                SearchResult folder;

                try
                {
                    // Any search failure, including a badly formed GUID in the filter, turns into
                    // a null result.
                    folder = deSalesFolderSearcher.FindOne();
                }
                catch (Exception)
                {
                    return null;
                }

                if (folder == null)
                    return null;

                if (folder.Properties["distinguishedName"] == null || folder.Properties["distinguishedName"].Count == 0 || folder.Properties["distinguishedName"][0] == null)
                    return null;

                string name = folder.Properties["distinguishedName"][0].ToString();

                // Takes the text between the first DC= and the next comma:
                // CN=Admins,OU=Groups,DC=example,DC=com gives example; with no match, or lowercase
                // dc=, the group value is an empty string.
                name = Regex.Match(name, "DC=(.+?),").Groups[1].Value;

                return new DirectoryObject
                {
                    DisplayName = name,
                    Guid = guid,
                    Path = folder.Properties["distinguishedName"][0].ToString()
                };
            }
        }
        /// <summary>
        /// Returns the specific OU (Organizational Unit) DirectoryObject with its GUID
        /// and distinguishedName
        /// via a search directly retrieving the DirectoryObject with a searcher.FindOne();
        /// so that the Guid is not modified with additional translations, as would otherwise occur.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="domain"></param>
        /// <returns>The specific DirectoryObject from Active Directory, as a DirectoryObject containing the
        /// resultant guid and distingusedName</returns>
        public DirectoryObject LookupOrganizationalUnitByGuid(string guid, string domain)
        {
            // Blank input returns null before any directory access.
            if (String.IsNullOrWhiteSpace(guid))
                return null;

            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            var domainPath = "";
            try
            {
                // A domain that cannot be reached is logged and treated as having no OU.
                domainPath = GetPrincipalContext(domain).ConnectedServer;
            }
            catch
            {
                Log.Error("Directory Service: Organizational Unit: Could not be reached or found in domain, failed at searching domain for Organizational Unit, will treat user as if there is No OU assigned.");
                return null;
            }

            try
            {
            using (var deSource = new DirectoryEntry(@"LDAP://" + domainPath))
            {
                var deSalesFolderSearcher = new DirectorySearcher(deSource)
                {
                    SearchScope = SearchScope.Subtree,
                    ReferralChasing = ReferralChasingOption.All,
                    PropertiesToLoad = { "canonicalName" }
                };

                deSalesFolderSearcher.Filter =
                    $"(&(objectClass=organizationalUnit)(objectGUID={ConvertGuidToOctetString(guid)}))";

                SearchResult folder;

                    // A failing search returns null without logging; the outer catch logs only
                    // failures outside this block.
                    try
                    {
                        folder = deSalesFolderSearcher.FindOne();
                    }
                    catch (Exception)
                    {
                        return null;
                    }

                    if (folder == null)
                        return null;

                    if (folder.Properties["canonicalName"] == null || folder.Properties["canonicalName"].Count == 0 || folder.Properties["canonicalName"][0] == null)
                        return null;

                    string name = folder.Properties["canonicalName"][0].ToString();

                    // Drops the domain part of the canonical name: example.com/Sales/EMEA gives
                    // Sales/EMEA; with no slash IndexOf returns -1 and the whole name is kept.
                    name = name.Substring(name.IndexOf("/", StringComparison.CurrentCulture) + 1);

                // Path keeps the full canonical name while DisplayName holds the shortened form.
                return new DirectoryObject
                {
                    DisplayName = name,
                    Guid = guid,
                    Path = folder.Properties["canonicalName"][0].ToString()
                };
            }
            }
            catch
            {
                Log.Error("Directory Service: Organizational Unit: Could not be reached or found in domain, failed at searching domain for Organizational Unit, will treat user as if there is No OU assigned.");
                return null;
            }
        }

        /// <summary>
        /// Searches either a specific or the machines current Domain for computers
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="limitToOU"></param>
        /// <param name="nameContains"></param>
        public IEnumerable<DirectoryObject> SearchComputers(string domain = "",
            string limitToOU = "", string nameContains = "")
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            // oUName is null here when no service logon user was found.
            DirectoryEntry de = GetDirectoryEntry(oUName, domain);
            // DirectorySearcher defaults to subtree scope, so computers anywhere below the entry
            // are returned.
            var computerSearcher = new DirectorySearcher(de) { Filter = @"(objectClass=computer)" };
            computerSearcher.PropertiesToLoad.Add("canonicalName");
            computerSearcher.PropertiesToLoad.Add("objectGUID");

            using (SearchResultCollection results = computerSearcher.FindAll())
            foreach (SearchResult result in results)
            {
                // handle the result
                DirectoryEntry directoryEntry = result.GetDirectoryEntry();
                string calonName = directoryEntry.Properties["canonicalName"].Value as string;
                if (String.IsNullOrWhiteSpace(calonName))
                    continue;

                // DisplayName is the last segment of the canonical name: example.com/Servers/SRV01
                // gives SRV01.
                yield return new DirectoryObject { Guid = directoryEntry.Guid.ToString(),
                    Path = calonName, DisplayName = calonName.Substring(calonName.LastIndexOf("/", StringComparison.CurrentCulture) + 1) };
            }
        }

        /// <summary>
        /// Searches either a specific or the machines current Domain for Domain Groups
        /// </summary>
        /// <param name="domain">Name of the domain to search (fully qualified) e.g."contoso.company.com"</param>
        /// <param name="searchTerm">Term to search for e.g. "Sales*" or "Accounting*" or with contains e.g. "*Sales*"</param>
        public IEnumerable<DirectoryObject> SearchDomainGroups(string domain, string searchTerm = "")
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            using (
                var context = GetPrincipalContext(domain))
            {
                bool invalidObject;
                // Name acts as a query-by-example pattern, so wildcards such as Sales* narrow the
                // search.
                using (PrincipalSearcher searcher = new PrincipalSearcher(new GroupPrincipal(context) { Name = searchTerm }))
                {
                    using (
                        PrincipalSearchResult<Principal> srcResults =
                            (PrincipalSearchResult<Principal>)searcher.FindAll())
                    {
                        using (IEnumerator<Principal> resEntr = srcResults.GetEnumerator())
                        {
                            // C# does not allow yield return inside a try block with a catch, so
                            // MoveNext is wrapped on its own. If MoveNext throws, the flag stays
                            // false, continue falls to the while test, and enumeration ends after
                            // logging.
                            do
                            {
                                invalidObject = false;
                                try
                                {
                                    invalidObject = resEntr.MoveNext();
                                }
                                catch
                                {
                                    Log.Info("Directory Service: Domain Groups: Group has errors that are preventing using and could be invalid, skipped.");
                                }
                                Principal curRes = invalidObject ? resEntr.Current : null;

                                if (curRes == null) continue;
                                // A principal with no GUID yields an empty Guid string, since a
                                // nullable Guid without a value prints as empty.
                                yield return new DirectoryObject { Guid = curRes.Guid.ToString(), Path = curRes.DistinguishedName, DisplayName = curRes.DisplayName };
                            } while (invalidObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches either a specific or the machines current Domain for Organizational Units (OU's)
        /// </summary>
        /// <param name="domain">Name of the domain to search (fully qualified) e.g."contoso.company.com"</param>
        /// <param name="searchTerm">Term to search for e.g. "Sales*" or "Accounting*" or with contains e.g. "*Sales*"</param>
        public IEnumerable<DirectoryObject> SearchOrganizationalUnits(string domain = "", string searchTerm = "")
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                domain = cleanDomain;
            }

            DirectoryEntry de = GetDirectoryEntry(oUName, domain);
            var ouSearcher = new DirectorySearcher(de) { Filter = @"(objectClass=organizationalUnit)" };
            ouSearcher.PropertiesToLoad.Add("canonicalName");
            ouSearcher.PropertiesToLoad.Add("objectGUID");

            using (var res = ouSearcher.FindAll())

            foreach (SearchResult curRes in res)
            {
                // Skips any result whose path contains /program data, in any letter case.
                if (curRes.Path.ToLower().Contains("/program data"))
                        continue;
                string calonName = curRes.GetDirectoryEntry()?.Properties["canonicalName"]?.Value as string;
                if (String.IsNullOrWhiteSpace(calonName))
                    continue;

                // A trailing slash is removed so the last-segment display name is not empty:
                // example.com/Sales/ becomes example.com/Sales with DisplayName Sales.
                if (calonName.EndsWith(@"/"))
                    calonName = calonName.Substring(0, calonName.Length - 1);

                // objectGUID holds the 16 GUID bytes, which the Guid constructor turns back into
                // the usual string form.
                yield return new DirectoryObject { Guid = new Guid((byte[])curRes.GetDirectoryEntry().Properties["objectGUID"].Value).ToString(),
                    Path = calonName, DisplayName = calonName.Substring(calonName.LastIndexOf("/", StringComparison.CurrentCulture) + 1) };
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="username">
        /// </param>
        /// <param name="password">
        /// The network password  (Important: in the domain environment, this is not a local password,
        /// it is the domain password. )
        /// </param>
        /// <param name="domain">
        /// The domain by which to validate the user.
        /// </param>
        /// <returns>
        /// The boolean result. True for correct user name and password.
        /// </returns>
        public bool ValidateUserCredentials(string username, string password, string domain = null)
        {
            string oUName;
            string cleanDomain;
            if (TryGetServiceLogonUser(out oUName, out cleanDomain))
            {
                // An explicit domain from the caller wins; the service domain is used only when
                // none was given.
                domain = domain ?? cleanDomain;
            }
            else if (cleanDomain == null && oUName == null)
            {
                cleanDomain = Environment.UserDomainName;
            }
            using (PrincipalContext context = GetPrincipalContext(domain))
            {
                // Returns false for wrong credentials; the check is made against the domain the
                // context was opened for.
                return context.ValidateCredentials(username, password);
            }
        }

        /// <summary>
        /// Platform invoke declarations for netapi32 functions that report whether the machine is
        /// joined to a domain.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree")]
            public static extern int NetApiBufferFree(IntPtr buffer);

            /// <summary>
            /// The domainName buffer this returns is allocated by the system and has to be released
            /// with NetApiBufferFree.
            /// </summary>
            [DllImport("Netapi32.dll", EntryPoint = "NetGetJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int NetGetJoinInformation([In] [MarshalAs(UnmanagedType.LPWStr)] string server, out IntPtr domainName, out NetJoinStatus status);

            /// <summary>
            /// Values run 0 to 3 in declaration order; NetSetupDomainName means the machine is
            /// joined to a domain.
            /// </summary>
            public enum NetJoinStatus
            {
                NetSetupUnknownStatus = 0,
                NetSetupUnjoined,
                NetSetupWorkgroupName,
                NetSetupDomainName
            }
        }
    }
}
