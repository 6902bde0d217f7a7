using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Connection credentials for a domain.
    /// </summary>
    public class DomainInformation
    {
        /// <summary>
        /// All three values default to empty strings, so an unconfigured domain entry has blank
        /// credentials rather than nulls.
        /// </summary>
        string _domainControllerAddressOrName = String.Empty;
        string _domainUsername = String.Empty;
        string _domainPassword = String.Empty;

        /// <summary>
        /// Address or name of the domain controller
        /// </summary>
        public string DomainControllerAddressOrName
        {
            get { return _domainControllerAddressOrName; }
            set { _domainControllerAddressOrName = value; }
        }

        /// <summary>
        /// The username to use for this domain connection
        /// </summary>
        public string DomainUsername
        {
            get { return _domainUsername; }
            set { _domainUsername = value; }
        }

        /// <summary>
        /// The password to use for this domain connection
        /// </summary>
        public string DomainPassword
        {
            // Stored and returned as a plain string; nothing here encodes or hides it.
            get { return _domainPassword; }
            set { _domainPassword = value; }
        }
    }
}
