using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public class ActiveDirectorySettings : IModelValidate
    {
        /// <summary>
        /// Credentials start as empty strings rather than null, so reading them never yields null
        /// unless a caller sets null.
        /// </summary>
        private string _DomainUsername = "";
        private string _DomainPassword = "";
        private bool _AutoCleanupActiveDirectory = true;

        /// <summary>
        /// Starts as an empty list so callers can add domains without a null check; the setter
        /// accepts null.
        /// </summary>
        private List<DomainInformation> _ExternalDomains = new List<DomainInformation>();

        /// <summary>
        /// Custom attribute name.. for instance, the user object would not have custom attribute information in the User Account Properties
        /// until the directory is re-synced with AD Connect/Universal Sync
        /// </summary>
        private string _BalanceAttributeName = "PARemainingBalance";

        /// <summary>
        /// Custom attribute name. For instance, the user object would not have custom attribute information in the User Account Properties
        /// until the directory is re-synced with AD Connect/Universal Sync.
        /// If its not set.. then you use ad for PIN authenticate.
        /// </summary>
        private string _PINAttributeName = "";

        /// <summary>
        /// Defaults to true, so PINs are checked directly against the directory unless turned off.
        /// </summary>
        private bool _DirectAuthenticatePINWithActiveDirectory = true;

        public string DomainUsername { get { return _DomainUsername; } set { _DomainUsername = value; } }

        public string DomainPassword { get { return _DomainPassword; } set { _DomainPassword = value; } }

        public bool AutoCleanupActiveDirectory { get { return _AutoCleanupActiveDirectory; } set { _AutoCleanupActiveDirectory = value; } }

        public System.Collections.Generic.List<DomainInformation> ExternalDomains { get { return _ExternalDomains; } set { _ExternalDomains = value; } }

        /// <summary>
        /// Custom attribute name.. for instance, the user object would not have custom attribute information in the User Account Properties
        /// until the directory is re-synced with AD Connect/Universal Sync.
        /// </summary>
        public string BalanceAttributeName { get { return _BalanceAttributeName; } set { _BalanceAttributeName = value; } }

        /// <summary>
        /// Custom attribute name. For instance, the user object would not have custom attribute information in the User Account Properties
        /// until the directory is re-synced with AD Connect/Universal Sync.
        /// If its not set.. then you use ad for PIN authenticate.
        /// </summary>
        public string PINAttributeName { get { return _PINAttributeName; } set { _PINAttributeName = value; } }

        public bool DirectAuthenticatePINWithActiveDirectory { get { return _DirectAuthenticatePINWithActiveDirectory; } set { _DirectAuthenticatePINWithActiveDirectory = value; } }

        /// <summary>
        /// No rules are checked yet, so this always returns a fresh result with nothing added.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();
            return result;
        }
    }

    /// <summary>
    /// Connection settings for one extra domain listed in ActiveDirectorySettings.ExternalDomains.
    /// </summary>
    public class DomainInformation
    {
        /// <summary>
        /// An empty value here means the current domain is used.
        /// </summary>
        private string _DomainControllerAddressOrName = "";
        private string _DomainUsername = "";
        private string _DomainPassword = "";

        /// <summary>
        /// IP address or the name of the Domain Controller.. typically just the domain name.
        /// Empty or null string means to use the current domain. Short domain name is fine.
        /// </summary>
        public string DomainControllerAddressOrName { get { return _DomainControllerAddressOrName; } set { _DomainControllerAddressOrName = value; } }

        public string DomainUsername { get { return _DomainUsername; } set { _DomainUsername = value; } }

        public string DomainPassword { get { return _DomainPassword; } set { _DomainPassword = value; } }
    }
}
