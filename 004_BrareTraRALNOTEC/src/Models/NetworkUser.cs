using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Reflection;
using System.Security.Principal;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Defines a network user that is both API independent but reflects a user from directory services
    /// </summary>
    public class NetworkUser : IModelValidate
    {
        #region Fields
        /// <summary>
        /// The unique GUID associated with the account, 
        /// this should be available for both local accounts and 
        /// directory accounts for quick identification and password resetting if required
        /// </summary>
        private string _UniqueKey = string.Empty;
        /// <summary>
        /// The unique GUID for the display name, this allows for quick identification
        /// when working with resolving users (don't get each user from directory services), 
        /// just compare the GUID generated and re-construct
        /// </summary>
        private string _DisplayName = string.Empty;
        /// <summary>
        /// The extracted 'short account name' for the user this is the unique name that is used 
        /// for their NETWORK - not LDAP user
        /// </summary>
        private string _NetworkName = string.Empty;
        /// <summary>
        /// The domain component (if any applicable) this will help identify the user name
        /// but is not vital information
        /// </summary>
        private string _Domain = string.Empty;
        /// <summary>
        /// The windows account name only for the user, checked with .Contains() to match that of
        /// an existing string (do not assume ticket.UserName is the short_account_name)
        /// </summary>
        private string _SamCompatibleName = string.Empty;
        /// <summary>
        /// The type of connection this user is associated with, we can determine this if the user is
        /// pulled from directory services, otherwise the base networktype may be supplied
        /// </summary>
        private PANetworkType _NetworkType = APITools.InternalNetworks.Any();
        /// <summary>
        /// The users email address, allows us to enable printing and notifications in the future
        /// </summary>
        private string _PrimaryEmailAddress = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public NetworkUser() : base() { }
        /// <summary>
        /// Gets a network user from directory services
        /// </summary>
        /// <param name="principal">The user principal</param>
        public NetworkUser(UserPrincipal principal, PANetworkType networkType)
        {
            //Get the user 
            DisplayName = principal.DisplayName;
            // These values are copied straight from the principal without null checks. If the
            // principal has no display name, DisplayName ends up null and Validate reports it as
            // missing.
            NetworkName = principal.SamAccountName;
            // Domain is taken from the principal's context name. LoginName depends on it: when it
            // is not empty, the upper-case value followed by a backslash is removed from
            // SamCompatibleName.
            Domain = principal.Context.Name;
            // LoginName is built from SamCompatibleName, which comes from principal.Name and not
            // from SamAccountName.
            SamCompatibleName = principal.Name;
            PrimaryEmailAddress = principal.EmailAddress;
            // UniqueKey is never set in this constructor and stays empty, so the caller has to
            // assign it.
            NetworkType = networkType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the unique key associated with the user
        /// </summary>
        /// <remarks>
        /// The platform and implementors need to ensure this key is unique, and is consistent in the overall implementation
        /// for quick reference
        /// </remarks>
        public string UniqueKey { get => _UniqueKey; set => _UniqueKey = value; }
        /// <summary>
        /// Get the users display name from Active Directory/unit4
        /// </summary>
        public string DisplayName { get => _DisplayName; set => _DisplayName = value; }
        /// <summary>
        /// Get the users network name (sAMAccountName in AD), this is the unique account identifier across the active directory
        /// </summary>
        public string NetworkName { get => _NetworkName; set => _NetworkName = value; }
        /// <summary>
        /// Gets the domain the user is a member of
        /// </summary>
        public string Domain { get => _Domain; set => _Domain = value; }
        /// <summary>
        /// Gets the Windows sAMAccountName, across the AD domain
        /// </summary>
        public string SamCompatibleName { get => _SamCompatibleName; set => _SamCompatibleName = value; }
        /// <summary>
        /// The type of user we have here, local, AD, unit4?
        /// </summary>
        public PANetworkType NetworkType { get => _NetworkType; set => _NetworkType = value; }
        /// <summary>
        /// Get the users primary email address
        /// </summary>
        public string PrimaryEmailAddress { get => _PrimaryEmailAddress; set => _PrimaryEmailAddress = value; }
        /// <summary>
        /// Get the LIMITED login name, LDAP login name
        /// e.g john.smith
        /// </summary>
        public string LoginName => $"{SamCompatibleName.Replace((string.IsNullOrEmpty(Domain) ? "_" : $@"{Domain.ToUpper()}\"), string.Empty)}";
        #endregion

        #region Methods
        /// <summary>
        /// Validation routine
        /// </summary>
        public virtual ValidateResult Validate()
        {
            // Every check below runs and adds to this one result, so a caller sees all the
            // problems together. None of the checks stops early.
            ValidateResult result = new ValidateResult();
            //Display name
            if (string.IsNullOrEmpty(DisplayName))
            {
                result.Errors.Add(ModelLogger.LogMessage(this, "Display Name is required for a network user", ValidationErrorType.DetailMissing, true));
            }
            //Network name
            if (string.IsNullOrEmpty(NetworkName))
            {
                result.Errors.Add(ModelLogger.LogMessage(this, "Network Name is required for a network user", ValidationErrorType.DetailMissing, true));
            }
            else
            {
                // The allowed characters are read from the InvalidCharactersAttribute on
                // NetworkName, but they are tested against LoginName, which has the domain prefix
                // removed. If that attribute is missing from the property, the check is skipped.
                PropertyInfo info = GetType().GetProperty(nameof(NetworkName));
                string loginName = LoginName;
                InvalidCharactersAttribute invalidAttribute = info.Attribute<InvalidCharactersAttribute>();
                if (invalidAttribute != null)
                foreach (char c in invalidAttribute.InvalidCharacters)
                {
                    if (loginName.IndexOf(c) > -1)
                    {
                        result.Errors.Add(ModelLogger.LogMessage(this, $"Directory Name '{loginName}' contains invalid character '{c}'", ValidationErrorType.InvalidRange, true));
                        // This stops after the first bad character, so a name with several bad
                        // characters gets one error and not one per character.
                        break;
                    }
                }
            }
            //Network type - nothing to define this, it will be defaulted to 'local'
            if (NetworkType == APITools.InternalNetworks.Any())
            {
                result.Errors.Add(ModelLogger.LogMessage(this, "Network Type should be set for logging", ValidationErrorType.ParameterMissing, true));
            }
            // A missing email is added to Messages instead of Errors, so a user without an address
            // still passes as long as everything else is valid.
            if (string.IsNullOrEmpty(PrimaryEmailAddress))
            {
                result.Messages.Add(ModelLogger.LogMessage(this, "Network User should have an email address for notifications, printing and other role-based security features", ValidationErrorType.ParameterMissing));
            }
            return result;
        }
        #endregion
    }
}
