namespace BrareTra.RALNOTEC.Managers.NetworkAudit
{
    /// <summary>
    /// Who is signing in: the name and password given, and from where.
    /// </summary>
    public class UserInfo
    {
        public UserInfo(string userName, string password)
        {
            Username = userName;
            Password = password;
        }

        public UserInfo(string ipAddress, string userName, string password) : this(userName, password)
        {
            IPAddress = ipAddress;
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public string IPAddress { get; set; }

        /// <summary>
        /// The request comes from where configuration changes are allowed.
        /// </summary>
        public bool FullAdminWriteAccess { get; set; }

        public bool FullLoginAttempt { get; set; }

        public string NetworkRoamingToken { get; set; }

        public bool? HasNetworkRoamingToken { get; set; }
    }
}
