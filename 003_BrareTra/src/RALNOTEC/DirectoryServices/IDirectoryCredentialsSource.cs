namespace BrareTra.RALNOTEC.DirectoryServices
{
    /// <summary>
    /// Returns false when no credentials are available; the out values then should not be used.
    /// </summary>
    public interface IDirectoryCredentialsSource
    {
        /// <summary>
        /// Get NetBiosUserName and password for the ldap service
        /// </summary>
        bool GetDirectoryCredentials(out string userName, out string password);
    }
}
