/*
 * Holds one directory user's identity: the empty constructor leaves every field for the caller to
 * set, and the other constructor copies the fields from an Active Directory UserPrincipal and
 * records the network type the user came from.
 */
namespace BrareTra.RALNOTEC.Models
{
    using System.DirectoryServices.AccountManagement;

    public class NetworkUser : IModelValidate, IBrareTraModelBase
    {
        public NetworkUser()
        {
        }

        /// <summary>
        /// UserName is not set here. UniqueKey stays null when the principal has no Guid, and
        /// Domain is taken from the principal's context name.
        /// </summary>
        public NetworkUser(UserPrincipal principal, PANetworkType networkType)
        {
            DisplayName = principal.DisplayName;
            NetworkName = principal.SamAccountName;
            Domain = principal.Context.Name;
            SamCompatibleName = principal.Name;
            PrimaryEmailAddress = principal.EmailAddress;
            UniqueKey = principal.Guid?.ToString();
            NetworkType = networkType;
        }

        public string UniqueKey { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string NetworkName { get; set; }
        public string Domain { get; set; }
        public string SamCompatibleName { get; set; }
        public PANetworkType NetworkType { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public string LoginName => this.BuildLoginName();

        public virtual ValidateResult Validate()
        {
            return null;
        }

        private string BuildLoginName()
        {
            return null;
        }
    }
}
