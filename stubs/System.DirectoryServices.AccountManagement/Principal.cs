// Replacement for System.DirectoryServices.AccountManagement (see PrincipalContext.cs): users and groups
// read from the LDAP server of a PrincipalContext, looked up by identity or by a query-by-example search.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.DirectoryServices.AccountManagement
{
    public abstract class Principal : IDisposable
    {
        static readonly string[] Attributes = { "cn", "name", "displayName", "uid", "sAMAccountName", "userPrincipalName", "mail",
            "distinguishedName", "objectGUID", "entryUUID", "objectClass", "member", "uniqueMember" };

        string _name;
        readonly SearchResult _result;

        protected Principal(PrincipalContext context, SearchResult result = null)
        {
            Context = context;
            _result = result;
        }

        public PrincipalContext Context { get; private set; }

        /// <summary>For a query-by-example principal, a value to match (* as a wildcard); null matches all.</summary>
        public string Name
        {
            get { return _result != null ? Value("cn") ?? Value("name") : _name; }
            // On a principal read from the server, the value set here is never read back, because
            // the getter goes to the entry's cn or name. The real class returns the new value and
            // can save it.
            set { _name = value; }
        }

        public string DisplayName { get { return Value("displayName"); } }
        public string SamAccountName { get { return Value("sAMAccountName") ?? Value("uid"); } }
        public string UserPrincipalName { get { return Value("userPrincipalName") ?? Value("mail"); } }
        public string EmailAddress { get { return Value("mail"); } }
        public string DistinguishedName { get { return _result != null ? Value("distinguishedName") ?? DnOf(_result.Path) : null; } }

        public Guid? Guid
        {
            get
            {
                var objectGuid = _result != null && _result.Properties.Contains("objectGUID") ? _result.Properties["objectGUID"][0] as byte[] : null;
                if (objectGuid != null)
                    return new Guid(objectGuid);
                var entryUuid = Value("entryUUID");
                return entryUuid != null ? new Guid(entryUuid) : (Guid?)null;
            }
        }

        public object GetUnderlyingObject()
        {
            // A principal that did not come from a search gives null in this stub; the real class
            // throws InvalidOperationException for a principal not yet saved.
            return _result != null ? Context.Entry(DistinguishedName) : null;
        }

        public bool IsMemberOf(GroupPrincipal group)
        {
            return group != null && DistinguishedName != null
                && group.MemberDns().Any(dn => string.Equals(dn, DistinguishedName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// This does nothing here, while the real Principal releases its underlying directory
        /// objects.
        /// </summary>
        public void Dispose()
        {
        }

        internal abstract string ClassFilter { get; }

        /// <summary>The filter a query-by-example search of this principal sends.</summary>
        internal string QueryFilter()
        {
            // Only Name takes part in the search, whereas the real query-by-example also matches
            // other properties set on the filter principal.
            return string.IsNullOrEmpty(_name) ? ClassFilter : "(&" + ClassFilter + "(cn=" + Escape(_name, true) + "))";
        }

        internal IEnumerable<string> Values(string attribute)
        {
            return _result != null && _result.Properties.Contains(attribute)
                ? _result.Properties[attribute].Cast<object>().Select(v => v as string ?? Convert.ToString(v))
                : Enumerable.Empty<string>();
        }

        internal string Value(string attribute)
        {
            return Values(attribute).FirstOrDefault();
        }

        internal static void LoadProperties(DirectorySearcher searcher)
        {
            foreach (var attribute in Attributes.Where(a => !searcher.PropertiesToLoad.Contains(a)))
                searcher.PropertiesToLoad.Add(attribute);
        }

        /// <summary>The distinguished name in an ldap://host:port/dn path.</summary>
        internal static string DnOf(string path)
        {
            var hostEnd = path.IndexOf('/', path.IndexOf("//", StringComparison.Ordinal) + 2);
            return hostEnd < 0 ? path : path.Substring(hostEnd + 1);
        }

        internal static string IdentityFilter(IdentityType identityType, string identityValue)
        {
            var value = Escape(identityValue, false);
            switch (identityType)
            {
                case IdentityType.Guid:
                    System.Guid guid;
                    return System.Guid.TryParse(identityValue, out guid)
                        ? "(|(entryUUID=" + guid.ToString("D") + ")(objectGUID=" + string.Concat(guid.ToByteArray().Select(b => "\\" + b.ToString("x2"))) + "))"
                        : "(entryUUID=" + value + ")";
                case IdentityType.UserPrincipalName:
                    return "(|(userPrincipalName=" + value + ")(mail=" + value + "))";
                case IdentityType.DistinguishedName:
                    return "(|(distinguishedName=" + value + ")(entryDN=" + value + "))";
                case IdentityType.Name:
                    return "(cn=" + value + ")";
                case IdentityType.SamAccountName:
                    return "(|(sAMAccountName=" + value + ")(uid=" + value + "))";
                default:
                    // Sid and every other type not listed throw here; the real class can also look
                    // a principal up by Sid.
                    throw new NotSupportedException("A " + identityType + " identity can't be looked up over LDAP here");
            }
        }

        /// <summary>RFC 4515 escaping of a filter value (keeping * when it is a wildcard).</summary>
        internal static string Escape(string value, bool keepWildcards)
        {
            var escaped = new StringBuilder();
            foreach (var c in value)
                if (c == '\\' || c == '(' || c == ')' || c == '\0' || (c == '*' && !keepWildcards))
                    escaped.Append('\\').Append(((int)c).ToString("x2"));
                else
                    escaped.Append(c);
            return escaped.ToString();
        }

        internal static T FindOne<T>(PrincipalContext context, string classFilter, IdentityType identityType, string identityValue,
            Func<SearchResult, T> make) where T : Principal
        {
            using (var searcher = context.Searcher("(&" + classFilter + IdentityFilter(identityType, identityValue) + ")"))
            {
                var result = searcher.FindOne();
                return result != null ? make(result) : null;
            }
        }

        /// <summary>A user or a group, by the entry's object classes; other entries give null.</summary>
        internal static Principal FromResult(PrincipalContext context, SearchResult result)
        {
            var classes = result.Properties.Contains("objectClass")
                ? result.Properties["objectClass"].Cast<object>().Select(c => c.ToString().ToLowerInvariant()).ToList()
                : new List<string>();
            if (classes.Contains("group") || classes.Contains("groupofnames") || classes.Contains("groupofuniquenames"))
                return new GroupPrincipal(context, result);
            if (classes.Contains("inetorgperson") || (classes.Contains("user") && !classes.Contains("computer")))
                return new UserPrincipal(context, result);
            return null;
        }
    }

    public class UserPrincipal : Principal
    {
        internal const string Filter = "(|(objectClass=inetOrgPerson)(&(objectClass=user)(!(objectClass=computer))))";

        public UserPrincipal(PrincipalContext context) : base(context) { }

        internal UserPrincipal(PrincipalContext context, SearchResult result) : base(context, result) { }

        internal override string ClassFilter { get { return Filter; } }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindOne(context, Filter, identityType, identityValue, r => new UserPrincipal(context, r));
        }

        /// <summary>The user whose account name (sAMAccountName/uid) is the value.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            // The real overload matches the value against any identity type, such as account name,
            // user principal name, distinguished name or GUID; this one tries the account name
            // only.
            return FindByIdentity(context, IdentityType.SamAccountName, identityValue);
        }

        public string Surname { get { return Value("sn"); } }
        public string GivenName { get { return Value("givenName"); } }
    }

    public class GroupPrincipal : Principal
    {
        internal const string Filter = "(|(objectClass=group)(objectClass=groupOfNames)(objectClass=groupOfUniqueNames))";

        public GroupPrincipal(PrincipalContext context) : base(context) { }

        internal GroupPrincipal(PrincipalContext context, SearchResult result) : base(context, result) { }

        internal override string ClassFilter { get { return Filter; } }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindOne(context, Filter, identityType, identityValue, r => new GroupPrincipal(context, r));
        }

        /// <summary>The group's direct members that are users or groups (entries gone from the server are left out).</summary>
        public PrincipalSearchResult<Principal> GetMembers()
        {
            var members = new List<Principal>();
            foreach (var dn in MemberDns())
                using (var entry = Context.Entry(dn))
                using (var searcher = new PrincipalContext.ClosingSearcher(entry, "(objectClass=*)") { SearchScope = SearchScope.Base })
                {
                    LoadProperties(searcher);
                    SearchResult result;
                    try
                    {
                        result = searcher.FindOne();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    var member = result != null ? FromResult(Context, result) : null;
                    // Entries that are neither users nor groups, computers included, are dropped
                    // here; the real GetMembers also returns them, for example as
                    // ComputerPrincipal.
                    if (member != null)
                        members.Add(member);
                }
            return new PrincipalSearchResult<Principal>(members);
        }

        internal IEnumerable<string> MemberDns()
        {
            return Values("member").Concat(Values("uniqueMember"));
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        readonly IEnumerable<T> _items;

        internal PrincipalSearchResult(IEnumerable<T> items)
        {
            _items = items;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Finds the principals of the query filter's kind (user or group) that match its Name.
    /// </summary>
    public class PrincipalSearcher : IDisposable
    {
        readonly Principal _queryFilter;
        readonly DirectorySearcher _searcher;

        public PrincipalSearcher(Principal queryFilter)
        {
            _queryFilter = queryFilter;
            _searcher = queryFilter.Context.Searcher(queryFilter.QueryFilter());
        }

        public object GetUnderlyingSearcher()
        {
            return _searcher;
        }

        public PrincipalSearchResult<Principal> FindAll()
        {
            // the caller may have cut the attributes down on the underlying searcher
            Principal.LoadProperties(_searcher);
            var found = new List<Principal>();
            foreach (SearchResult result in _searcher.FindAll())
                found.Add(_queryFilter is GroupPrincipal
                    ? new GroupPrincipal(_queryFilter.Context, result)
                    : (Principal)new UserPrincipal(_queryFilter.Context, result));
            return new PrincipalSearchResult<Principal>(found);
        }

        public void Dispose()
        {
            _searcher.Dispose();
        }
    }
}
