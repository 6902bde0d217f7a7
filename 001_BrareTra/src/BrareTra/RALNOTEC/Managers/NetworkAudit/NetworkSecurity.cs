using System;

namespace BrareTra.RALNOTEC.Managers.NetworkAudit
{
    /// <summary>
    /// Who decides a web sign-in: the site's own users (role providers), the directory, or all in turn.
    /// </summary>
    public enum PAAuthenticationAuthorityType
    {
        Default = 0,
        RoleProviders,
        ActiveDirectory,
        All
    }

    public enum ProjectOperationModes
    {
        Standard = 0,
        /// <summary>
        /// A display front end that passes password changes to the main server.
        /// </summary>
        DisplayFrontEnd
    }

    /// <summary>
    /// How the web site authenticates users on the network (part of the network settings).
    /// </summary>
    public class NetworkSecurity
    {
        public ActiveDirectoryInfo ActiveDirectoryInfo { get; set; } = new ActiveDirectoryInfo();

        public bool? NetworkSegmentEnabled { get; set; }

        /// <summary>
        /// The privileged network: address and mask (e.g. 127.0.0.0 / 255.0.0.0).
        /// </summary>
        public string NetworkAddress { get; set; }

        public string SubnetMask { get; set; }

        public string WindowsUserName { get; set; }

        public string GetWindowsUserName()
        {
            return WindowsUserName ?? Environment.UserName;
        }
    }

    public class ActiveDirectoryInfo
    {
        public PAAuthenticationAuthorityType AuthenticationAuthorityType { get; set; }

        public string Domain { get; set; }

        public string UserName { get; set; }

        public string GetUserName()
        {
            return string.IsNullOrEmpty(Domain) ? UserName : Domain + "\\" + UserName;
        }
    }
}
