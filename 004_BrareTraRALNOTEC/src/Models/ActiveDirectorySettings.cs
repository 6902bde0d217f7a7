using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Settings for BrareTra to connect to and use Active Directory
    /// </summary>
    public class ActiveDirectorySettings : IModelValidate
    {
        /// <summary>
        /// Credentials default to empty strings rather than null, so readers need no null check
        /// until a caller assigns null.
        /// </summary>
        string _domainUsername = String.Empty;
        string _domainPassword = String.Empty;
        bool _autoCleanupActiveDirectory = false;
        /// <summary>
        /// Unlike the string settings this starts as null, so callers must handle a missing list as
        /// well as an empty one.
        /// </summary>
        List<DomainInformation> _externalDomains = null;
        /// <summary>
        /// An empty name is the default; what empty means for balance tracking is left to the code
        /// that reads it.
        /// </summary>
        string _balanceAttributeName = String.Empty;
        string _pinAttributeName = String.Empty;
        /// <summary>
        /// Defaults to true, so PIN checks go to Active Directory unless turned off.
        /// </summary>
        bool _directAuthenticatePINWithActiveDirectory = true;

        /// <summary>
        /// the Username to use to access the domain
        /// </summary>
        public string DomainUsername
        {
            get { return _domainUsername; }
            set { _domainUsername = value; }
        }

        /// <summary>
        /// the Password to use to access the domain
        /// </summary>
        public string DomainPassword
        {
            get { return _domainPassword; }
            set { _domainPassword = value; }
        }

        /// <summary>
        /// whether the application should cleanup the active directory at startup
        /// </summary>
        public bool AutoCleanupActiveDirectory
        {
            get { return _autoCleanupActiveDirectory; }
            set { _autoCleanupActiveDirectory = value; }
        }

        /// <summary>
        /// configuration for accessing additional domains
        /// </summary>
        public List<DomainInformation> ExternalDomains
        {
            get { return _externalDomains; }
            set { _externalDomains = value; }
        }

        /// <summary>
        /// The User attribute to be used as the tracked balance
        /// </summary>
        public string BalanceAttributeName
        {
            get { return _balanceAttributeName; }
            set { _balanceAttributeName = value; }
        }

        /// <summary>
        /// The User attribute to be used as the user pin for BrareTra login
        /// </summary>
        public string PINAttributeName
        {
            get { return _pinAttributeName; }
            set { _pinAttributeName = value; }
        }

        /// <summary>
        /// Whether to check that the pin is valid in Active Directory as well as in BrareTra. 
        /// </summary>
        /// <remarks>
        /// It may be necessary to turn this off in an instance where the active directory is being updated independently, as we cannot guarantee that there will be no collisions/null entries during the time that the admin program or AFE is running.
        /// </remarks>
        public bool DirectAuthenticatePINWithActiveDirectory
        {
            get { return _directAuthenticatePINWithActiveDirectory; }
            set { _directAuthenticatePINWithActiveDirectory = value; }
        }

        /// <summary>
        /// Used internally. Validates this object's properties.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // No rules are checked yet, so every settings object passes, including empty
            // credentials and a null domain list.
            var result = new ValidateResult();

            return result;
        }
    }
}
