using System;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;

namespace BrareTra.RALNOTEC.DirectoryServices
{
  /// <summary>
  /// The user and domain lookups GetUserByNetworkName and GetDomainEntry call.
  /// </summary>
  public partial class DirectoryService
  {
    /// <summary>
    /// user@domain: looked up by user principal name in that domain.
    /// </summary>
    private UserPrincipal FindUserByUPN(string upn)
    {
      var domain = upn.Substring(upn.IndexOf('@') + 1);
      return UserPrincipal.FindByIdentity(GetContext(domain), IdentityType.UserPrincipalName, upn);
    }

    /// <summary>
    /// "DOMAIN name" (the backslash already turned into a space): the account name in that domain.
    /// </summary>
    private UserPrincipal FindUserByDomainAndName(string domainAndName)
    {
      var parts = domainAndName.Split(' ');
      return UserPrincipal.FindByIdentity(GetContext(parts[0]), IdentityType.SamAccountName, parts[1]);
    }

    /// <summary>
    /// A bare name: any identity form, in the current domain.
    /// </summary>
    private UserPrincipal FindUserByIdentity(string name)
    {
      return UserPrincipal.FindByIdentity(GetContext(null), name);
    }

    /// <summary>
    /// The DNS name of a domain given by its short (NetBIOS) or DNS name.
    /// </summary>
    private string GetLongDomainName(string domain)
    {
      try
      {
        using (var found = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domain)))
        {
          return found.Name;
        }
      }
      catch (ActiveDirectoryObjectNotFoundException)
      {
        return null;
      }
    }

    /// <summary>
    /// A directory attribute value as text; binary values (GUIDs, SIDs) as their usual strings.
    /// </summary>
    private static string GetStringValueForObject(object value)
    {
      var bytes = value as byte[];
      if (bytes == null)
        return Convert.ToString(value);
      if (bytes.Length == 16)
        return new Guid(bytes).ToString();
      return new System.Security.Principal.SecurityIdentifier(bytes, 0).ToString();
    }
  }
}
