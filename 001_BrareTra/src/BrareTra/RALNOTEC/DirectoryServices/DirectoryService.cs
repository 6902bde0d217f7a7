/*
 * Queries Active Directory and the local principal store for users, groups, organizational units
 * and computers, and turns the results into UserPrincipal or DirectoryObject values. Most lookups
 * go through GetDirectoryEntry, which builds an LDAP path and binds with credentials from an
 * injected IDirectoryCredentialsSource or, failing that, from a config file the static constructor
 * finds once per process. Every user-supplied value placed in an LDAP filter passes through
 * EscapeLdapFilterValue, and attribute names are checked by IsValidLdapAttributeName instead. The
 * forest's domain names are cached in static state under a lock and refreshed after five hours.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Xml.Linq;
using NLog;
using BrareTra.RALNOTEC.CoreConfigurationManagement;
using BrareTra.RALNOTEC.Logger;
using BrareTra.RALNOTEC.Logger.Extensions;

namespace BrareTra.RALNOTEC.DirectoryServices
{
	public partial class DirectoryService : IDirectoryService
	{

		/// <summary>
		/// Guards the two static cache fields below, which every instance shares.
		/// </summary>
		private static readonly object _instanceLock = new object();
		/// <summary>
		/// Null until the first GetDomainsInForest call; after that it holds the last list fetched
		/// from the forest.
		/// </summary>
		private static List<string> _domainNamesInForest;
		/// <summary>
		/// Time of the last forest fetch; DateTime.MinValue forces a refresh on the next call.
		/// </summary>
		private static DateTime _domainNamesCacheTime;


		private static readonly string _directoryConfigSourceFilePath;
		/// <summary>
		/// Username and password from the config file; ExtractADAuthenticationContextCredentials
		/// uses them only when the injected source gives no complete pair.
		/// </summary>
		private static readonly string _directoryConfigSourceUserName;
		private static readonly string _directoryConfigSourcePassword;

		private static readonly NLog.ILogger _logger;

		#region Private vars

		/// <summary>
		/// Null when built with the parameterless constructor, in which case only the config-file
		/// credentials can apply.
		/// </summary>
		private readonly IDirectoryCredentialsSource _credentialSource;

		#endregion

		/// <summary>
		/// Runs once per process before first use; if the file or any required element is missing,
		/// it returns early and the credential statics stay null, so directory binds fall back to
		/// the process identity.
		/// </summary>
		static DirectoryService()
		{
			_domainNamesInForest = null;
			_domainNamesCacheTime = DateTime.MinValue;

			_logger = NLog.LogManager.GetCurrentClassLogger();

			bool fileFound = false;
			string fileName = null;
			// Starts from the private bin path when one is set (as under ASP.NET), otherwise from
			// the base directory.
			var dir = new DirectoryInfo(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory);

			//continue to look up the structure until the file is found.
			while (!fileFound && dir != null)
			{
				// Walks from the start folder up through each parent until the account-directory
				// property file is found or the file-system root is passed (dir becomes null).
				fileName = Path.Combine(dir.FullName, AppConstants.ACCOUNT_DIRECTORY_PROPERTY_FILE);
				fileFound = File.Exists(fileName);
				if (!fileFound)
				{
					dir = dir.Parent;
				}
			}

			if (!fileFound || string.IsNullOrEmpty(fileName))
			{
				return;
			}

			// Expects a "Directories" element with child elements; only the first one in the
			// document is read.
			XElement directoryXml = XDocument.Load(fileName).Descendants("Directories").FirstOrDefault();
			if (directoryXml == null || !directoryXml.HasElements)
			{
				return;
			}

			XElement filePathXml = directoryXml.Element("Path");
			XElement userNameXml = directoryXml.Element("Username");
			XElement passwordXml = directoryXml.Element("Password");

			// Path is required; Username and Password are optional and stay null when absent.
			if (filePathXml == null || filePathXml.IsEmpty)
			{
				return;
			}

			_directoryConfigSourceFilePath = filePathXml.Value;
			_directoryConfigSourceUserName = userNameXml?.Value;
			_directoryConfigSourcePassword = passwordXml?.Value;
		}

		#region Constructors

		public DirectoryService()
		{
		}

		public DirectoryService(IDirectoryCredentialsSource credentialSource)
		{
			_credentialSource = credentialSource;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Lazy iterator: nothing is queried until the caller enumerates. Each user found is looked
		/// up again through GetUserByNetworkName so the yielded principal carries the extra
		/// attributes that method copies in. Results are de-duplicated by GUID, across both the
		/// user phase and the group phase.
		/// </summary>
		public IEnumerable<UserPrincipal> GetAllUsers(string domain, bool includeGroups = true, int pageSize = 300)
		{
			PrincipalContext pc = GetDomainPrincipalContext(domain);
			var ps = new PrincipalSearcher(new UserPrincipal(pc));
			// A "*" SAM account name matches every principal that has one.
			ps.QueryFilter.SamAccountName = "*";

			var lookupHashSet = new HashSet<string>();

			foreach (Principal principal in ps.FindAll())
			{
				if (principal is UserPrincipal != true)
				{
					continue;
				}

				UserPrincipal result = (UserPrincipal)GetUserByNetworkName(principal.SamAccountName);


				if (result == null || !result.Guid.HasValue)
				{
					continue;
				}

				// HashSet.Add returns false for a GUID already yielded, so each user appears at
				// most once.
				if (lookupHashSet.Add(result.Guid.Value.ToString()))
				{
					yield return result;
				}
			}

			if (!includeGroups)
			{
				yield break;
			}

			// This second phase shares lookupHashSet with the first, so anything already yielded
			// is skipped.
			var filter = new GroupPrincipal(pc);
			var searcher = new PrincipalSearcher(filter);
			foreach (var principalSr in searcher.FindAll() as PrincipalSearchResult<Principal>)
			{
				if (principalSr is UserPrincipal != true)
				{
					continue;
				}
				var result = (UserPrincipal)GetUserByNetworkName(principalSr.SamAccountName);

				if (!result.Guid.HasValue) continue;
				if (lookupHashSet.Add(result.Guid.Value.ToString()))
				{
					yield return result;
				}
			}
		}

		/// <summary>
		/// With userDomain false, returns the machine's domain; if GetComputerDomain throws (for
		/// example on a machine not joined to a domain), it falls back to the domain of the current
		/// user.
		/// </summary>
		public string GetDomainName(bool userDomain = false)
		{
			if (userDomain == false)
			{
				try
				{
					return Domain.GetComputerDomain().Name;
				}
				catch
				{
					return Environment.UserDomainName;
				}
			}

			return Environment.UserDomainName;
		}

		/// <summary>
		/// Returns the cached list while it is under five hours old and non-empty; an empty list is
		/// always refetched, so a failed or empty fetch is retried on the next call.
		/// </summary>
		public List<string> GetDomainsInForest()
		{
			lock (_instanceLock)
			{
				// First call: create an empty list and a MinValue timestamp so the refresh
				// condition below is true.
				if (_domainNamesInForest == null)
				{
					_domainNamesInForest = new List<string>();
					_domainNamesCacheTime = DateTime.MinValue;
				}

				if (_domainNamesCacheTime.AddHours(5) < DateTime.Now || !_domainNamesInForest.Any())
				{
					_domainNamesInForest = GetAllDomainsInForest();
					_domainNamesCacheTime = DateTime.Now;
				}

				return _domainNamesInForest;
			}
		}

		/// <summary>
		/// Tries a direct LDAP search first; any exception there falls through to the
		/// principal-store lookup below. If the search runs but finds nothing, it returns null
		/// without trying the fallback.
		/// </summary>
		public string GetOrganizationalUnitGUIDForUser(string userGuid, string domain)
		{
			PrincipalContext pc = GetDomainPrincipalContext(domain);
			try
			{
				DirectoryEntry searchRoot = GetDirectoryEntry(domain);
				var searcher = new DirectorySearcher(searchRoot,
					"(objectClass=user)(objectGUID={" + EscapeLdapFilterValue(userGuid) + "})",
					new string[]
					{
						"objectGUID",
						"objectSID",
						"MAIL",
						"FirstName",
						"LastName",
						"description",
						"cn"
					});
				SearchResult searchResult = searcher.FindAll().Cast<SearchResult>().FirstOrDefault();
				if (searchResult != null)
				{
					//get the LDAP path
					return GetOUGUIDFromDistinguishedName(GetPropertyValueFromResult(searchResult, "dn"));
				}
				return null;
			}
			catch
			{

            }

			// Fallback: resolve the user by GUID in the principal context and read its
			// distinguished name from the underlying DirectoryEntry.
			var up = UserPrincipal.FindByIdentity(pc, IdentityType.Guid, userGuid);

			if (up == null)
			{
				return null;
			}

			var principal = up.GetUnderlyingObject() as DirectoryEntry;

			string ldapPath = GetPropertyValueFromResult(principal, "distinguishedname");
			return GetOUGUIDFromDistinguishedName(ldapPath);
		}

		/// <summary>
		/// Resolves the child user's parent OU GUID and delegates to
		/// GetOrganizationalUnitHierarchyForGuid; returns null when no parent OU is found.
		/// </summary>
		public List<DirectoryObject> GetOrganizationalUnitHierarchyForChild(string childGuid, string domain)
		{
			// Find the distinguished name and organizational unit of the child guid.
			PrincipalContext pc = GetDomainPrincipalContext(domain);
			var up = UserPrincipal.FindByIdentity(pc, IdentityType.Guid, childGuid);
			var principal = up.GetUnderlyingObject() as DirectoryEntry;

			string ldapPath = GetPropertyValueFromResult(principal, "distinguishedname");
			string ouName = GetOUGUIDFromDistinguishedName(ldapPath);

			// If the organization unit can't be found, we're done.
			if (string.IsNullOrWhiteSpace(ouName))
			{
				return null;
			}

			return GetOrganizationalUnitHierarchyForGuid(ouName, domain);
		}

		/// <summary>
		/// Returns null when no OU has that GUID; otherwise a new DirectoryEntry bound to the OU's
		/// path with no explicit credentials.
		/// </summary>
		public DirectoryEntry GetOrganizationalUnitWithChildren(string rootOUGuid, string domain)
		{
			var searchedEntry = LookupOrganizationalUnitByGuid(rootOUGuid, domain);

			return searchedEntry == null ? null : new DirectoryEntry(searchedEntry.ItemPath);
		}

		/// <summary>
		/// Maps each OU GUID to its display name. A GUID repeated in guidList makes Dictionary.Add
		/// throw ArgumentException.
		/// </summary>
		public Dictionary<string, string> GetPropertiesForOUByGuid(List<string> guidList, string propertyToLoad, string domain)
		{
			var returnValue = new Dictionary<string, string>();

			foreach (string guid in guidList)
			{
				var searchResult = LookupOrganizationalUnitByGuid(guid, domain);
				string displayName = searchResult.Name;
				// Replace removes every "CN=" or "DC=" in the name, not only the leading one.
				if (displayName.StartsWith("CN="))
				{
					displayName = displayName.Replace("CN=", "");
				}
				if (displayName.StartsWith("DC="))
				{
					displayName = displayName.Replace("DC=", "");
				}
				returnValue.Add(guid, displayName);
			}

			return returnValue;
		}

		/// <summary>
		/// Resolves the object through GetUserByNetworkName and reads one attribute from its
		/// underlying DirectoryEntry.
		/// </summary>
		public string GetPropertyValueForGuid(string guid, string attributeName, string domain)
		{
			// Look up the object
			var userPrincipal = GetUserByNetworkName("\\", guid);
			var principal = userPrincipal.GetUnderlyingObject() as DirectoryEntry;

			return GetPropertyValueFromResult(principal, attributeName);
		}

		/// <summary>
		/// Accepts "DOMAIN\name" or a bare name; in the bare case the domain comes from
		/// GetDomainName. Tries the principal context first, then a SystemAccounts directory entry,
		/// and for users with a GUID refreshes six profile fields from the underlying entry.
		/// </summary>
		public UserPrincipal GetUserByNetworkName(string networkName)
		{
			string domain = GetDomainName();

			if (networkName.Contains(@"\"))
			{
				string[] splitNetworkName = networkName.Split('\\');

				// first string will be domain name
				domain = splitNetworkName[0];
				networkName = splitNetworkName[1];
			}

            PrincipalContext pc = GetDomainPrincipalContext(domain);
            UserPrincipal user = UserPrincipal.FindByIdentity(pc, networkName);

			//Method #2
			if (user == null)
			{
				//GetUserIgnoreDomainName
				DirectoryEntry deSystemAccounts = GetDirectoryEntry("SystemAccounts");
				if (deSystemAccounts != null)
				{
					// An exact name match is preferred; a case-insensitive match is used only if
					// no exact match exists.
					DirectoryEntry deAccount = deSystemAccounts.Children.OfType<DirectoryEntry>().FirstOrDefault(device => device.Name == networkName) ??
											   deSystemAccounts.Children.OfType<DirectoryEntry>().FirstOrDefault(device => string.Equals(device.Name, networkName, StringComparison.OrdinalIgnoreCase));

					// Only children whose schema class is "user" are resolved to a principal;
					// other object classes are ignored.
					if (deAccount != null && deAccount.SchemaClassName == "user")
					{
						user = UserPrincipal.FindByIdentity(pc, IdentityType.SamAccountName, deAccount.Name);
					}
				}
			}

			if (user == null)
			{
				return null;
			}

			// Principals without a GUID are returned without the attribute refresh below.
			if (user.Guid == null)
			{
				return user;
			}
			var principal = user.GetUnderlyingObject() as DirectoryEntry;

			// These assignments change only the in-memory principal; nothing in this method calls
			// Save.
			user.EmailAddress = GetPropertyValueFromResult(principal, "mail");
			user.GivenName = GetPropertyValueFromResult(principal, "givenname");
			user.Surname = GetPropertyValueFromResult(principal, "sn");
			user.Description = GetPropertyValueFromResult(principal, "description");
			user.DisplayName = GetPropertyValueFromResult(principal, "displayname");
			user.EmployeeId = GetPropertyValueFromResult(principal, "EmployeeID");
			return user;
		}

		/// <summary>
		/// Returns the distinct, trimmed values of one attribute across all person/user objects in
		/// the domain, or an empty list when none have it.
		/// </summary>
		public List<string> GetUsersPropertyValuesForAttribute(string attributeName, string domain)
		{
			// The attribute name goes unescaped into both PropertiesToLoad and the filter, so only
			// ASCII letters, digits, '-', '.' and ';' are allowed.
			if (!IsValidLdapAttributeName(attributeName))
			{
				throw new ArgumentException("Invalid attribute name.", nameof(attributeName));
			}

			DirectorySearcher ds = SearchUsers(domain);
			ds.PropertiesToLoad.Add(attributeName);
			ds.Filter = "(&((&(objectCategory=person)(objectClass=user)))(" + attributeName + "=*))";

			SearchResultCollection results = ds.FindAll();
			if (results == null || 0 == results.Count)
			{
				return new List<string>();
			}

			var returnValue = new List<string>();

			foreach (SearchResult sr in results)
			{
				string username = GetPropertyValueFromResult(sr, attributeName);
				if (username == null)
				{
                    continue;
                }
				// A value like "Name <value>" is cut from the '<', and the brackets are removed,
				// leaving "value"; any text after '>' is kept and then trimmed.
				if (username.Contains("<"))
				{
					username = username.Substring(username.IndexOf("<"));
					username = username.Replace("<", "");
					username = username.Replace(">", "");
				}
				string val = username.Trim();
				returnValue.Add(val);
			}

			// Make sure we don't have any duplicates (freaking OU names)
			return returnValue.Distinct().ToList();
		}

		/// <summary>
		/// Compares the group GUID against the user's authorization groups, case-insensitively on
		/// the string form. Returns false when the user can't be found or when a PrincipalException
		/// is logged.
		/// </summary>
		public bool IsUserMemberOfGroup(string userGuid, string groupGuid, string domain)
		{
			var match = false;
			PrincipalContext pc = GetDomainPrincipalContext(domain);

			try
			{
				UserPrincipal up = UserPrincipal.FindByIdentity(pc, IdentityType.Guid, userGuid);
				if (up == null)
				{
					// Maybe it's an imported user?
					up = UserPrincipal.FindByIdentity(pc, userGuid);
					if (up == null)
					{
						return false;
					}
				}

				// Grab the OUs for the user
				PrincipalSearchResult<Principal> ouResults = up.GetAuthorizationGroups();

				// ReSharper disable once LoopCanBePartlyConvertedToQuery
				foreach (Principal p in ouResults)
				{
					// Guid.ToString gives the lowercase hyphenated form without braces, so
					// groupGuid must use that form, in either case, to match.
					if (!string.Equals(p.Guid?.ToString(), groupGuid, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					match = true;
					break;
				}
			}
			catch (PrincipalException ex)
			{
				//log exception
				ExceptionLogExtensions.LogAggregatedExceptions(_logger, "IsUserMemberOfGroup", ex);
			}

			return match;
		}

		/// <summary>
		/// Here the comparison is ordinal and case-sensitive, so the caller's GUID strings must be
		/// lowercase, hyphenated and without braces. GetGroups is queried again for each GUID in
		/// the list.
		/// </summary>
		public bool IsUserMemberOfGroup(UserPrincipal user, List<string> securityGroupGuidsToSearch)
		{
			bool match = false;

			try
			{
				foreach (string securityGroupGuid in securityGroupGuidsToSearch)
				{
					foreach (Principal userSecurityGroup in user.GetGroups())
					{
                        // Break leaves only the inner loop; the outer loop keeps going, but match
                        // stays true once set.
                        if (securityGroupGuid == userSecurityGroup.Guid?.ToString())
                        {
                            match = true;
                            break;
                        }
                    }
				}
			}
			catch (PrincipalException ex)
			{
                ExceptionLogExtensions.LogAggregatedExceptions(_logger, "IsUserMemberOfGroup", ex);
			}
			return match;
		}

		/// <summary>
		/// Resolves the OU by GUID and compares its name, case-insensitively, with the names of the
		/// user's groups. Any exception is logged and gives false.
		/// </summary>
		public bool IsUserMemberOfOrganizationalUnit(string userGuid, string ouGuid, string domain)
		{
			bool bExists = false;
			PrincipalContext pc = GetDomainPrincipalContext(domain);

			try
			{
				// Look up the object
				var searchResult = LookupOrganizationalUnitByGuid(ouGuid, domain);
				if (searchResult == null)
				{
					return false;
				}

				var principal = searchResult.GetUnderlyingObject() as DirectoryEntry;
				string groupName = GetPropertyValueFromResult(principal, "name");

				UserPrincipal up = UserPrincipal.FindByIdentity(pc, IdentityType.Guid, userGuid);
				if (up == null)
				{
					// Maybe it's an imported user?
					up = UserPrincipal.FindByIdentity(pc, userGuid);
					if (up == null)
					{
                        return false;
                    }

					var notYetImportedADuser = LookupOrganizationalUnitByGuid(userGuid, domain);

					if (notYetImportedADuser == null)
					{
                        return false;
                    }
					string notYetImportedGroupName =
						GetPropertyValueFromResult(principal, "name");

					bExists = notYetImportedGroupName == groupName;

					return bExists;
				}

				// Grab the OUs for the user
                PrincipalSearchResult<Principal> ouResults = up.GetGroups();

				foreach (Principal p in ouResults)
				{
					// ToUpper on both sides gives a case-insensitive name comparison.
					if (p.Name.ToUpper() != groupName.ToUpper())
					{
                        continue;
                    }
					bExists = true;
					break;
				}
			}
			catch (Exception ex)
			{
				//log exception
				ExceptionLogExtensions.LogAggregatedExceptions(_logger, "IsUserMemberOfOrganizationalUnit", ex);
			}
			return bExists;
		}

		/// <summary>
		/// Membership is decided from distinguished-name text, not group lookups; only the
		/// dictionary's keys (OU GUIDs) are used. Returns true on the first OU that matches.
		/// </summary>
		public bool IsUserMemberOfOrganizationalUnit(UserPrincipal userPrincipal, Dictionary<string, string> ouGuidsToSearch, bool excludeChildOU)
		{
			bool returnValue = false;
			if (userPrincipal == null || userPrincipal.DistinguishedName == null)
			{
                return false;
            }
			if (ouGuidsToSearch == null)
			{
				return false;
			}

			try
			{
				foreach (var projectGroup in ouGuidsToSearch)
				{
					string distinguishedNameForSearchOU = LookupOrganizationalUnitByGuid(projectGroup.Key, userPrincipal.ExtractDomainFromUserPrincipal())?.ItemPath?.Replace("LDAP://", string.Empty);

					if (String.IsNullOrEmpty(distinguishedNameForSearchOU)) continue;

					// With excludeChildOU, the user DN must contain ",OU=S,DC=a", as
					// "CN=U,OU=S,DC=a" does.
					if (excludeChildOU && userPrincipal.DistinguishedName.Contains("," + distinguishedNameForSearchOU) == false)
					{
                        continue;
                    }

					// Without excludeChildOU, a bare substring match is also accepted.
					if (excludeChildOU == false && userPrincipal.DistinguishedName.Contains("," + distinguishedNameForSearchOU) == false
					                            && userPrincipal.DistinguishedName.Contains(distinguishedNameForSearchOU) == false)
					{
                        continue;
                    }

					returnValue = true;
					break;
				}
			}
			catch (PrincipalException ex)
			{
				ExceptionLogExtensions.LogAggregatedExceptions(_logger, "Accounts failed to sync:", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Returns null when no group has the GUID; otherwise only the first result is used. The
		/// GUID is escaped but not wrapped in braces here.
		/// </summary>
		public DirectoryObject LookupDomainGroupByGuid(string guid, string domain)
		{
			// Perform an LDAP lookup

			var ds = new DirectorySearcher(GetDirectoryEntry(domain),
				$"(&(objectGUID={EscapeLdapFilterValue(guid)})(|(objectClass=group)))",
				new string[] { "objectGUID", "objectSID" });

			SearchResultCollection results = ds.FindAll();
			if (results.Count == 0)
			{
				return null;
			}

			var o = new DirectoryObject();

			foreach (SearchResult sr in results)
			{
				// Pull out the bytes we need to convert to a guid (SID & GUID)
				byte[] pGUID = sr.Properties["objectGUID"][0] as byte[];
				var objectGuid = new Guid(pGUID);
				byte[] pSID = sr.Properties["objectSid"][0] as byte[];


				o.Properties["path"] = new DirectoryObjectProperty(sr.Path, sr.Path.GetType());
				string path = sr.Path.Substring(sr.Path.IndexOf(@"//", StringComparison.OrdinalIgnoreCase) + 2);
				path = path.Substring(0, Math.Max(0, path.IndexOf(@"/", StringComparison.OrdinalIgnoreCase)));
				o.Properties["domain"] = new DirectoryObjectProperty(path, path.GetType());
				o.Properties["sid"] = new DirectoryObjectProperty(pSID, pSID.GetType());
				o.Properties["guid"] = new DirectoryObjectProperty(objectGuid, objectGuid.GetType());

				break;
			}

			return o;
		}

		/// <summary>
		/// Returns null when no OU matches; ItemSID is null because OUs usually have no objectSid.
		/// </summary>
		public DirectoryObject LookupOrganizationalUnitByGuid(string guid, string domain)
		{
			var returnValue = new DirectoryObject();

			var searchRoot = GetDirectoryEntry(domain);
			var searcher = new DirectorySearcher(searchRoot,
				$"(&(objectClass=organizationalUnit)(objectGUID={{{EscapeLdapFilterValue(guid)}}}))");
			searcher.PropertiesToLoad.Add("objectGUID");
			searcher.PropertiesToLoad.Add("objectSID");
			searcher.PropertiesToLoad.Add("name");

			var result = searcher.FindOne();

			if (result == null)
				return null;

			// Pull out the bytes we need to convert to a guid (SID & GUID)
			var pGUID = result.Properties["objectGUID"][0] as byte[];
			var ouGUID = new Guid(pGUID);
			var pSID = result.Properties["objectSid"].Count > 0 ? result.Properties["objectSid"][0] as byte[] : null;
			var ouSID = pSID != null ? new SecurityIdentifier(pSID, 0) : null;

			returnValue.ItemPath = result.Path;
			returnValue.ItemGUID = ouGUID.ToString();
			returnValue.ItemSID = ouSID?.ToString();
			returnValue.ItemName = GetPropertyValueFromResult(result, "name");

			return returnValue;
		}

		/// <summary>
		/// Lazy iterator. Searches from the default LDAP root, optionally narrowed to an OU; the
		/// domain parameter only labels the results and is replaced by GetDomainName when no OU is
		/// given.
		/// </summary>
		public IEnumerable<DirectoryObject> SearchComputers(string domain = "", string limitToOU = "", string nameContains = "")
		{
			var searchRoot = GetDirectoryEntry();

			if (!string.IsNullOrWhiteSpace(limitToOU))
			{
				string ouLdapPath;
				/*   the limitToOU can be of the format : OU=Parent,OU=Child,DC=domain,DC=com
				traverse the components in the list till we find an OU that matches the child OU*/
				string[] components = limitToOU.Split(',');

				// For "OU=Parent,OU=Child,DC=d,DC=com" the suffixes tried are "DC=com", then
				// "DC=d,DC=com", and so on; the first that matches a canonicalName becomes the
				// search root.
				for (int i = components.Length - 1; i >= 0; i--)
				{
					string ouPath = string.Join(",", components, i, components.Length - i);
					try
					{
						var organizationalUnit = new DirectorySearcher(searchRoot, $"(canonicalName={EscapeLdapFilterValue(ouPath)})");
						// On a miss FindOne returns null, so .Path throws and the catch below
						// moves on to the next, longer suffix.
						ouLdapPath = organizationalUnit.FindOne().Path;
						searchRoot = new DirectoryEntry(ouLdapPath);
						break;
					}
					catch
					{
						//Couldn't find the canonical name
					}
				}
			}

			// The name term is escaped so '*', '(' and ')' in it are matched literally; an empty
			// term leaves only the surrounding wildcards.
			string escapedNameContains = EscapeLdapFilterValue(nameContains);
			var ds = new DirectorySearcher(searchRoot)
			{
				Filter =
					$"(&(objectCategory=computer)(objectClass=computer)(cn=*{escapedNameContains}*)(name=*{escapedNameContains}*))"
			};

			ds.PropertiesToLoad.Add("objectSid");
			ds.PropertiesToLoad.Add("objectGUID");
			ds.PropertiesToLoad.Add("hostname");
			ds.PropertiesToLoad.Add("dnsHostName");
			ds.PropertiesToLoad.Add("name");

			if (string.IsNullOrWhiteSpace(limitToOU))
			{
				domain = GetDomainName();
			}

			foreach (SearchResult result in ds.FindAll())
			{
				var directoryObject = new DirectoryObject();

				// Pull out the bytes we need to convert to a guid (SID & GUID)
				var pSID = result.Properties["objectSid"][0] as byte[];
				var windowsSid = new SecurityIdentifier(pSID, 0);
				var pGUID = result.Properties["objectGUID"][0] as byte[];
				var objectGuid = new Guid(pGUID);
				directoryObject.Properties["path"] = new DirectoryObjectProperty(result.Path, result.Path.GetType());
				// Properties are copied in name order, using each property's first value.
				foreach (string propertyName in result.Properties.PropertyNames.OfType<string>().OrderBy(n => n))
				{
					var val = result.Properties[propertyName];
					var objectProperty = new DirectoryObjectProperty(val[0], val[0]?.GetType());
					// Change the type of the directory object property if it's a string[]
					if (objectProperty.TypeOfValue == typeof(object[]))
					{
						objectProperty.TypeOfValue = typeof(string[]);
						objectProperty.Value = val.OfType<string>().ToArray();
					}
					directoryObject.Properties[propertyName] = objectProperty;
				}

				directoryObject.Properties["domain"] = new DirectoryObjectProperty(domain, domain.GetType());
				// netbiosName is given the same value as domain here.
				directoryObject.Properties["netbiosName"] = new DirectoryObjectProperty(domain, domain.GetType());
				directoryObject.Properties["sid"] = new DirectoryObjectProperty(pSID, pSID.GetType(), windowsSid.ToString());
				directoryObject.Properties["guid"] = new DirectoryObjectProperty(pGUID, pGUID.GetType(), objectGuid.ToString());

				yield return directoryObject;
			}
		}

		/// <summary>
		/// Lazy iterator over groups whose name contains searchTerm, from the principal context;
		/// each group is mapped to its directory entry so raw properties, SID and GUID can be
		/// copied into a DirectoryObject.
		/// </summary>
		public IEnumerable<DirectoryObject> SearchDomainGroups(string domain, string searchTerm = "")
		{
			var context = GetDomainPrincipalContext(domain);
			var filter = new GroupPrincipal(context) { Name = $"*{searchTerm}*" };

			var searcher = new PrincipalSearcher(filter);
			foreach (var principal in searcher.FindAll() as PrincipalSearchResult<Principal>)
			{
				if (principal is GroupPrincipal == false)
				{
					continue;
				}

				var groupItem = GetDirectoryEntryByAccountName(GetDirectoryEntry(), principal.GetUnderlyingObject() as DirectoryEntry, principal.SamAccountName);

				// Get the SID for the object we've found
				var pSID = groupItem.Properties["objectSid"].Value as byte[];
				var sid = new SecurityIdentifier(pSID, 0);
				var pGUID = groupItem.Properties["objectGUID"].Value as byte[];
				var objectGuid = new Guid(pGUID);
				var obj = new DirectoryObject();

				obj.Properties["path"] = new DirectoryObjectProperty(groupItem.Path, groupItem.Path.GetType());

				foreach (string prop in groupItem.Properties.PropertyNames.OfType<string>().OrderBy(n => n))
				{
					var val = groupItem.Properties[prop];
					DirectoryObjectProperty newProp = new DirectoryObjectProperty(val[0], val[0].GetType());
					// Change the type of the directory object property if it's a string[]
					if (newProp.TypeOfValue == typeof(object[]))
					{
						newProp.TypeOfValue = typeof(string[]);
						newProp.Value = val.Value as string[];
					}
					obj.Properties[prop] = newProp;
				}
				obj.Properties["domain"] = new DirectoryObjectProperty(domain, domain.GetType());
				obj.Properties["sid"] = new DirectoryObjectProperty(pSID, pSID.GetType(), sid.ToString());
				obj.Properties["guid"] = new DirectoryObjectProperty(pGUID, pGUID.GetType(), objectGuid.ToString());

				// GetNetBiosDomainNameFromDomainName returns the host's DNS domain and uses the
				// domain argument only if that lookup throws.
				obj.Properties["netbiosName"] = new DirectoryObjectProperty(GetNetBiosDomainNameFromDomainName(domain), domain.GetType());

				yield return obj;
			}
        }

		/// <summary>
		/// Lazy iterator over OUs whose name contains the escaped searchTerm; a blank domain
		/// searches the default root and labels results with GetDomainName.
		/// </summary>
		public IEnumerable<DirectoryObject> SearchOrganizationalUnits(string domain = "", string searchTerm = "")
		{
			var searchRoot = GetDirectoryEntry(domain);

			var ds = new DirectorySearcher(searchRoot)
			{
				Filter = $"(&(objectCategory=organizationalUnit)(objectClass=organizationalUnit)(name=*{EscapeLdapFilterValue(searchTerm)}*))"
			};

			ds.PropertiesToLoad.Add("objectSid");
			ds.PropertiesToLoad.Add("objectGUID");

			if (string.IsNullOrWhiteSpace(domain))
			{
				domain = GetDomainName();
			}

			foreach (SearchResult result in ds.FindAll())
			{
				var dirObject = new DirectoryObject();

				// Pull out the bytes we need to convert to a guid (SID & GUID)
				var pSID = result.Properties["objectSid"].Count > 0 ? result.Properties["objectSid"][0] as byte[] : null;
				var windowsSid = pSID != null ? new SecurityIdentifier(pSID, 0) : null;
				var pGUID = result.Properties["objectGUID"][0] as byte[];
				var objectGuid = new Guid(pGUID);
				dirObject.Properties["path"] = new DirectoryObjectProperty(result.Path, result.Path.GetType());
				foreach (string propertyName in result.Properties.PropertyNames.OfType<string>().OrderBy(n => n))
				{
					var val = result.Properties[propertyName];
					var objectProperty = new DirectoryObjectProperty(val[0], val[0]?.GetType());
					// Change the type of the directory object property if it's a string[]
					if (objectProperty.TypeOfValue == typeof(object[]))
					{
						objectProperty.TypeOfValue = typeof(string[]);
						objectProperty.Value = val.OfType<string>().ToArray();
					}
					dirObject.Properties[propertyName] = objectProperty;
				}

				dirObject.Properties["domain"] = new DirectoryObjectProperty(domain, domain.GetType());
				dirObject.Properties["sid"] = new DirectoryObjectProperty(pSID, typeof(byte[]), windowsSid?.ToString());
				dirObject.Properties["guid"] = new DirectoryObjectProperty(pGUID, pGUID.GetType(), objectGuid.ToString());

				yield return dirObject;
			}
        }

		/// <summary>
		/// The user must exist in the context before the password is checked; an unknown username
		/// returns false without attempting validation.
		/// </summary>
		public bool ValidateUserCredentials(string username, string password, string domain = null)
		{
			PrincipalContext pc = GetDomainPrincipalContext(domain);

			// Validate our credentials themselves using the context and UserPrincipal object.
			UserPrincipal user = UserPrincipal.FindByIdentity(pc, IdentityType.SamAccountName, username);

			return user != null && pc.ValidateCredentials(username, password);
		}

		/// <summary>
		/// Returns the first value as a string, or null when the attribute is absent or its first
		/// value is not a string.
		/// </summary>
		private string GetPropertyValueFromResult(SearchResult sr, string attributeName)
		{
		    if (sr.Properties[attributeName].Count == 0)
		        return null;

		    return sr.Properties[attributeName][0] as string;
		}

		/// <summary>
		/// Expects a DN containing "CN=": "CN=U,OU=S,DC=a,DC=b" becomes parent "OU=S,DC=a,DC=b" and
		/// domain "a.b". Returns the parent OU's GUID, or null for a blank DN or when no OU has
		/// that DN.
		/// </summary>
		private string GetOUGUIDFromDistinguishedName(string distinguishedName)
		{
			if (string.IsNullOrWhiteSpace(distinguishedName))
			{
                return null;
            }
			// Get the OU GUID
			string ouName = distinguishedName.Substring(distinguishedName.IndexOf("CN=", StringComparison.OrdinalIgnoreCase));
			ouName = ouName.Substring(ouName.IndexOf(",", StringComparison.Ordinal) + 1);

			// Joins the DC components with dots to get the domain name used as the search root.
			string ouDomain = string.Join(".", ouName.Split(',').Where(c => c.Trim().StartsWith("DC=", StringComparison.OrdinalIgnoreCase)).Select(c => c.Trim().Substring(3)));
			var ouSearcher = new DirectorySearcher(GetDirectoryEntry(ouDomain),
				$"(&(objectClass=organizationalUnit)(distinguishedName={EscapeLdapFilterValue(ouName)}))");
			ouSearcher.PropertiesToLoad.Add("objectGUID");
			var ouSearchResult = ouSearcher.FindOne();

			if (ouSearchResult == null)
			{
                return null;
            }
			string convertedGroup = new Guid(ouSearchResult.Properties["objectGUID"][0] as byte[]).ToString();

			return convertedGroup;
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Credentials from the injected source win; the config-file pair is used only if the
        /// source yields none. A pair counts only when both username and password are non-blank.
        /// </summary>
        private bool ExtractADAuthenticationContextCredentials(out string username, out string password)
        {
            var directoryCredentialUsername = _credentialSource?.ReturnCredentials();
            if (directoryCredentialUsername != null && !string.IsNullOrWhiteSpace(directoryCredentialUsername.Item1) && !string.IsNullOrWhiteSpace(directoryCredentialUsername.Item2))
            {
                username = directoryCredentialUsername.Item1;
                password = directoryCredentialUsername.Item2;
                return true;
            }

            if (!string.IsNullOrWhiteSpace(_directoryConfigSourceUserName) &&
                !string.IsNullOrWhiteSpace(_directoryConfigSourcePassword))
            {
                username = _directoryConfigSourceUserName;
                password = _directoryConfigSourcePassword;

                return true;
            }

            username = null;
            password = null;
            return false;
        }

        private string GetAdUser()
        {
            // Yields "<machine name>\<AD_USER_NAME constant>".
            return Environment.MachineName + @"\" + AppConstants.AD_USER_NAME;
        }

        /// <summary>
        /// Creates a context for the local machine's account store on each call.
        /// </summary>
        private PrincipalContext GetDomainPrincipalContext(string domain)
        {

            return new PrincipalContext(ContextType.Machine);
        }

        private DirectoryEntry GetDirectoryEntry(string domainName = null, string ouBranch = null)
        {
            string ldapPath = "LDAP://";

            if (!string.IsNullOrWhiteSpace(domainName))
            {
                string[] components = domainName.Split('.');
                foreach (string component in components)
                {
                    ldapPath += $",DC={component}";
                }
            }

            if (!string.IsNullOrWhiteSpace(ouBranch))
            {

                string[] components = ouBranch.Split(',');
                foreach (string component in components)
                {
                    if (!component.Contains("DC="))
                    {
                        ldapPath += $",{component}";
                    }
                }

            }

            ldapPath = ldapPath.Replace("LDAP://,", "LDAP://");

            DirectoryEntry searchRoot;

            // Binds with Secure authentication when a credential pair exists; otherwise the entry
            // uses the process identity.
            if (ExtractADAuthenticationContextCredentials(out string username, out string password))
            {
                searchRoot = new DirectoryEntry(ldapPath, username, password, AuthenticationTypes.Secure);
            }
            else
            {
                searchRoot = new DirectoryEntry(ldapPath);

            }

            return searchRoot;
        }

		/// <summary>
		/// Returns the host's DNS domain from IPGlobalProperties; domainName is returned only if
		/// that call throws.
		/// </summary>
		private string GetNetBiosDomainNameFromDomainName(string domainName)
		{
			try
			{

				IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
				var domain = properties.DomainName;

				return domain;
			}
			catch
			{
				//do nothing
			}

			return domainName;


		}

		/// <summary>
		/// Escapes backslash, '*', '(', ')' and NUL as backslash plus two hex digits, so "a*(b)"
		/// becomes "a\2a\28b\29". Null or empty input is returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append(@"\5c"); break;
					case '*': sb.Append(@"\2a"); break;
					case '(': sb.Append(@"\28"); break;
					case ')': sb.Append(@"\29"); break;
					case '\0': sb.Append(@"\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Allows only ASCII letters and digits plus '-', '.' and ';': "mail" passes, "mail)(x"
		/// fails. Null or empty names fail.
		/// </summary>
		private static bool IsValidLdapAttributeName(string name)
		{
			return !string.IsNullOrEmpty(name) &&
			       name.All(c => (c < 128 && char.IsLetterOrDigit(c)) || c == '-' || c == '.' || c == ';');
		}

		#endregion

		/// <summary>
		/// P/Invoke declarations for the Netapi32 join-information call; a buffer it returns must
		/// be released with NetApiBufferFree.
		/// </summary>
		private static class NativeMethods
		{
			[DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree")]
			public static extern int NetApiBufferFree(IntPtr buffer);

			[DllImport("Netapi32.dll", EntryPoint = "NetGetJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int NetGetJoinInformation([In, MarshalAs(UnmanagedType.LPWStr)] string server, out IntPtr domainName, out NetJoinStatus status);

			/// <summary>
			/// Join states reported by NetGetJoinInformation: unknown, not joined, in a workgroup,
			/// or in a domain.
			/// </summary>
			public enum NetJoinStatus
			{
				NetSetupUnknownStatus = 0,
				NetSetupUnjoined = 1,
				NetSetupWorkgroupName = 2,
				NetSetupDomainName = 3
			}
		}
	}

}
