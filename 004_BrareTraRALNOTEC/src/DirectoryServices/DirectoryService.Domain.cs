using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;

namespace BrareTra.RALNOTEC.DirectoryServices
{
  /// <summary>
  /// The members DirectoryService.cs and the groups screen's directory import call that no part holds:
  /// user lookups by name, the domains this computer uses, and a domain's groups with their members.
  /// </summary>
  public partial class DirectoryService
  {
    /// <summary>
    /// The domains this computer uses: the configured AppDomain (server.settings.xml), else the
    /// domain of the connected directory server or of the user.
    /// </summary>
    public List<string> GetAllLocalComputerDomains()
    {
      var domain = GetDomainName();
      return string.IsNullOrEmpty(domain) ? new List<string>() : new List<string> { domain };
    }

    /// <summary>
    /// Each group of the domain with its direct members (users and groups). A user name binds with
    /// that account; without one the credential source's account (or none) is used.
    /// </summary>
    public Dictionary<DirectoryObject, List<DirectoryObject>> GetDomainGroupStructure(string domain, string username = null, string password = null)
    {
      var structure = new Dictionary<DirectoryObject, List<DirectoryObject>>();
      using (var context = string.IsNullOrEmpty(username) ? GetContext(domain) : new PrincipalContext(ContextType.Domain, domain, username, password))
      using (var searcher = new PrincipalSearcher(new GroupPrincipal(context)))
      using (var groups = searcher.FindAll())
      {
        foreach (GroupPrincipal group in groups.OrderBy(g => g.Name))
          using (var members = group.GetMembers())
            structure.Add(new DirectoryObject(group), members.Select(m => new DirectoryObject(m)).OrderBy(m => m.Name).ToList());
      }
      return structure;
    }

    private UserPrincipal FindUserByUPN(string userPrincipalName)
    {
      return UserPrincipal.FindByIdentity(GetContext(GetDomainName()), IdentityType.UserPrincipalName, userPrincipalName);
    }

    /// <summary>"DOMAIN name" (the backslash already turned into a space).</summary>
    private UserPrincipal FindUserByDomainAndName(string domainAndName)
    {
      var parts = domainAndName.Split(' ');
      return UserPrincipal.FindByIdentity(GetContext(parts[0]), IdentityType.SamAccountName, parts[parts.Length - 1]);
    }

    private UserPrincipal FindUserByIdentity(string networkName)
    {
      return UserPrincipal.FindByIdentity(GetContext(GetDomainName()), IdentityType.SamAccountName, networkName);
    }

    /// <summary>The forest domain whose first label is the short (NetBIOS) name, else the name itself.</summary>
    private string GetLongDomainName(string domain)
    {
      var domains = GetDomainsInForest();
      return (domains != null ? domains.FirstOrDefault(d => d.Split('.')[0] == domain.ToLowerInvariant()) : null) ?? domain;
    }

    /// <summary>A guid (binary in the directory) as text; any other value as its string.</summary>
    private static string GetStringValueForObject(object value)
    {
      var bytes = value as byte[];
      return bytes != null && bytes.Length == 16 ? new Guid(bytes).ToString() : Convert.ToString(value);
    }
  }

  public partial class DirectoryObject
  {
    private readonly DirectoryEntry _entry;

    /// <summary>
    /// The guid of the organizational unit the object stands in, when its parent entry is one.
    /// </summary>
    public string ParentOrganizationalUnitGUID { get; set; }

    public DirectoryObject()
    {
    }

    public DirectoryObject(Principal principal)
    {
      Name = principal.Name;
      Path = principal.DistinguishedName;
      Guid = principal.Guid.HasValue ? principal.Guid.Value.ToString() : null;
      HierarchyDescription = principal is GroupPrincipal ? "Group" : "User";
      _entry = principal.GetUnderlyingObject() as DirectoryEntry;
    }

    public DirectoryObject(SearchResult result)
    {
      Name = FirstValue(result, "name") ?? FirstValue(result, "ou") ?? FirstValue(result, "cn") ?? FirstValue(result, "dnsHostName");
      Path = FirstValue(result, "distinguishedName") ?? result.Path;
      var guid = result.Properties.Contains("objectGUID") ? result.Properties["objectGUID"][0] as byte[] : null;
      Guid = guid != null ? new Guid(guid).ToString() : FirstValue(result, "entryUUID");
      _entry = result.GetDirectoryEntry();
      using (var parent = _entry.Parent)
        ParentOrganizationalUnitGUID = parent != null && parent.SchemaClassName == "organizationalUnit" ? parent.Guid.ToString() : null;
    }

    /// <summary>The values an ADSI GetEx call returns: guid, distinguished name, name (then ou).</summary>
    public DirectoryObject(object values)
    {
      var list = values as object[] ?? new object[0];
      var guid = list.Length > 0 ? list[0] as byte[] : null;
      Guid = guid != null ? new Guid(guid).ToString() : (list.Length > 0 ? Convert.ToString(list[0]) : null);
      Path = list.Length > 1 ? Convert.ToString(list[1]) : null;
      Name = list.Length > 2 ? Convert.ToString(list[2]) : null;
    }

    public DirectoryEntry GetDirectoryEntry()
    {
      return _entry;
    }

    private static string FirstValue(SearchResult result, string property)
    {
      return result.Properties.Contains(property) ? Convert.ToString(result.Properties[property][0]) : null;
    }
  }

  public static class DirectoryStringExtensions
  {
    /// <summary>The value escaped for an LDAP search filter (as DirectoryFilterBuilder does).</summary>
    public static string ToLDAPEscaped(this string value)
    {
      return DirectoryFilterBuilder.EscapeFilterValue(value);
    }

    public static string GetUsername(this IDirectoryCredentialsSource source)
    {
      return source.GetDirectoryCredentials(out var userName, out var password) ? userName : null;
    }

    public static string GetPassword(this IDirectoryCredentialsSource source)
    {
      return source.GetDirectoryCredentials(out var userName, out var password) ? password : null;
    }
  }
}
