// Replacement for System.DirectoryServices.AccountManagement, which Mono lacks (the NuGet package works on
// Windows only): the members BrareTra's DirectoryService calls, written over Mono's System.DirectoryServices
// and Novell LDAP. A domain context names its LDAP server as "host[:port]" (as the real one accepts a
// server name); its container is the server's first naming context. Users are user/inetOrgPerson
// entries, groups group/groupOfNames/groupOfUniqueNames; a principal's Guid is objectGUID or entryUUID.
// There is no machine account store on this host.
using System.Linq;
using System.Security.Authentication;
using Novell.Directory.Ldap;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1,
        UserPrincipalName = 2,
        DistinguishedName = 3,
        Sid = 4,
        Guid = 5
    }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    /// <summary>
    /// The directory server a search or a lookup goes to, with the account it binds as (none: anonymous).
    /// </summary>
    public class PrincipalContext : IDisposable
    {
        readonly string _bindDn;
        readonly string _password;

        public ContextType ContextType { get; private set; }
        public string Name { get; private set; }
        public string Container { get; private set; }
        public string ConnectedServer { get { return Name; } }

        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null, null) { }

        public PrincipalContext(ContextType contextType, string name, string userName, string password)
        {
            ContextType = contextType;
            Name = name;
            if (contextType == ContextType.Machine)
                throw new PrincipalServerDownException("This host has no local account store");
            if (string.IsNullOrEmpty(name))
                throw new PrincipalServerDownException("This host is joined to no domain: name the directory server");
            _password = password;
            var connection = Connect(null, null);
            try
            {
                var contexts = connection.Read("", new[] { "namingContexts" }).getAttribute("namingContexts");
                Container = contexts != null ? contexts.StringValue : "";
            }
            finally
            {
                connection.Disconnect();
            }
            _bindDn = string.IsNullOrEmpty(userName) ? null : FindDn(userName);
            if (_bindDn != null)
                CloseConnection(Connect(_bindDn, password).Disconnect);
        }

        /// <summary>
        /// True when the server accepts the user's password (an empty one is refused, as LDAP would
        /// take it as an anonymous bind).
        /// </summary>
        public bool ValidateCredentials(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                return false;
            var dn = FindDn(userName);
            try
            {
                CloseConnection(Connect(dn, password).Disconnect);
                return true;
            }
            catch (AuthenticationException)
            {
                return false;
            }
        }

        public void Dispose()
        {
        }

        internal DirectoryEntry Entry(string dn)
        {
            var path = "LDAP://" + Name + "/" + dn;
            return _bindDn != null ? new DirectoryEntry(path, _bindDn, _password) : new DirectoryEntry(path);
        }

        internal DirectorySearcher Searcher(string filter)
        {
            var searcher = new ClosingSearcher(Entry(Container), filter) { SearchScope = SearchScope.Subtree };
            Principal.LoadProperties(searcher);
            return searcher;
        }

        /// <summary>A user name that is no distinguished name is looked up as an account name.</summary>
        private string FindDn(string userName)
        {
            if (userName.Contains("="))
                return userName;
            using (var searcher = Searcher(Principal.IdentityFilter(IdentityType.SamAccountName, userName)))
            {
                var result = searcher.FindOne();
                if (result == null)
                    throw new AuthenticationException("The user name or password is incorrect.");
                return Principal.DnOf(result.Path);
            }
        }

        /// <summary>
        /// A searcher whose dispose, which disconnects its connection, goes through CloseConnection:
        /// every searcher made here, the one a PrincipalSearcher hands its caller too.
        /// </summary>
        internal class ClosingSearcher : DirectorySearcher
        {
            public ClosingSearcher(DirectoryEntry searchRoot, string filter) : base(searchRoot, filter) { }

            protected override void Dispose(bool disposing)
            {
                CloseConnection(() => base.Dispose(disposing));
            }
        }

        /// <summary>
        /// Runs a disconnect, or a searcher's dispose that makes one. Mono's Novell LDAP client, on
        /// closing a bound connection, sends an unbind; when its reader thread ends meanwhile, it
        /// throws a NullReferenceException, with the connection closed all the same.
        /// </summary>
        private static void CloseConnection(Action close)
        {
            try
            {
                close();
            }
            catch (NullReferenceException)
            {
            }
        }

        private LdapConnection Connect(string bindDn, string password)
        {
            var hostAndPort = Name.Split(':');
            var connection = new LdapConnection();
            try
            {
                connection.Connect(hostAndPort[0], hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : LdapConnection.DEFAULT_PORT);
                if (bindDn != null)
                    connection.Bind(LdapConnection.Ldap_V3, bindDn, password);
                return connection;
            }
            catch (LdapException e)
            {
                connection.Disconnect();
                if (e.ResultCode == LdapException.INVALID_CREDENTIALS)
                    throw new AuthenticationException("The user name or password is incorrect.", e);
                if (e.ResultCode == LdapException.CONNECT_ERROR || e.ResultCode == LdapException.SERVER_DOWN)
                    throw new PrincipalServerDownException("The server could not be contacted.", e);
                throw;
            }
        }
    }
}
