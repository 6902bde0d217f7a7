using System.ComponentModel;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The forms a directory account name is written in (the user screen's account name format
    /// list).
    /// </summary>
    public class NetworkTypeSettings
    {
        public enum NetworkValueType
        {
            [Description("Domain\\User name")]
            NTUserName,
            [Description("Domain\\User name (by id)")]
            NTUserNameById,
            [Description("Account name (sAMAccountName)")]
            sAMAccountName,
            [Description("Account name (sAMAccountName, by id)")]
            sAMAccountNameById,
            [Description("User principal name (user@domain)")]
            UserPrincipalName
        }
    }
}
