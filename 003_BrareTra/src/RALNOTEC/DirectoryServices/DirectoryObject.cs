using System;
using System.IO;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    /// <summary>
    /// Represents a user or group within the server
    /// </summary>
    public class DirectoryObject
    {
        string nameValue;
        string pathValue;
        string hierarchyDescriptionValue;
        string guidValue;
        
        /// <summary>
        /// Username or Group name
        /// </summary>
        public string Name
        {
            get { return this.nameValue; }
            set { this.nameValue = value; }
        }

        /// <summary>
        /// Distinguised name (DN) for LDAP, W:computername[\.] for Workgroup or FormsAuthenticationUser,
        /// G:groupname for FAU groups
        /// </summary>
        public string Path
        {
            get { return this.pathValue; }
            set { this.pathValue = value; }
        }

        /// <summary>
        /// Description of where the server is getting its authentication for this group
        /// (Microsoft Source Active Directory, UNIX, Windows Spool, etc.)
        /// </summary>
        public string HierarchyDescription
        {
            get { return this.hierarchyDescriptionValue; }
            set { this.hierarchyDescriptionValue = value; }
        }


        /// <summary>
        /// A unique identifier representing this object
        /// </summary>
        public string Guid
        {
            get { return this.guidValue; }
            set { this.guidValue = value; }
        }

    }
}
