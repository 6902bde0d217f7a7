/*
 * Holds one user's row for user lists: identity and names, profiles, membership flags, dates, and
 * black-and-white and color balances. Most members are plain get/set pairs, while UserID, UserName
 * and IsDepartment are read-only views. GetFormattedName hands the three name fields to
 * AuditUserInfo.FormatFriendlyName. The two total-balance properties combine each color's
 * allowance and additional balance according to AllowanceType and UseAdditionalBalances, and they
 * clamp the additional part at zero through GetBalanceOrZero.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class UserListItem
    {
        /// <summary>
        /// Balances come in pairs, an allowance and an additional balance for black-and-white and
        /// another pair for color, and the totals below combine each pair.
        /// </summary>
        private decimal bwAdditionalBalance;
        private decimal bwAllowanceBalance;
        private string companyName;
        private decimal colorAdditionalBalance;
        private decimal colorAllowanceBalance;
        /// <summary>
        /// DateTime fields left unset hold DateTime.MinValue.
        /// </summary>
        private DateTime dateModified;
        private string displayName;
        private bool isActive;
        /// <summary>
        /// There are two separate membership flags, and nothing here relates them, so both may be
        /// true or both false.
        /// </summary>
        private bool isExplicitMember;
        private bool isImplicitMember;
        private DateTime licensedOn;
        private string networkName;
        private string primaryEmailAddress;
        private string googleEmailAddresses;
        private int userId;
        /// <summary>
        /// Decides whether the additional balances count toward TotalBWBalance and
        /// TotalColorBalance at all.
        /// </summary>
        private bool useAdditionalBalances;
        private string userProfileName;
        private int userProfileId;
        private string securityProfileName;
        private int securityProfileId;
        /// <summary>
        /// Chooses how the total-balance properties combine the balances, and PAAllowanceType.None
        /// is the only value they test for.
        /// </summary>
        private PAAllowanceType allowanceType;

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>The id and the login (network) name as the job screen's typeahead names them.</summary>
        public int UserID => UserId;
        /// <summary>
        /// Is read-only and recomputed on each access, so it always follows NetworkName and cannot
        /// be set directly.
        /// </summary>
        public string UserName => NetworkName;

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public DateTime LicensedOn
        {
            get { return licensedOn; }
            set { licensedOn = value; }
        }

        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        public string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public decimal BWAllowanceBalance
        {
            get { return bwAllowanceBalance; }
            set { bwAllowanceBalance = value; }
        }

        public decimal BWAdditionalBalance
        {
            get { return bwAdditionalBalance; }
            set { bwAdditionalBalance = value; }
        }

        public decimal ColorAllowanceBalance
        {
            get { return colorAllowanceBalance; }
            set { colorAllowanceBalance = value; }
        }

        public decimal ColorAdditionalBalance
        {
            get { return colorAdditionalBalance; }
            set { colorAdditionalBalance = value; }
        }

        public int UserProfileId
        {
            get { return userProfileId; }
            set { userProfileId = value; }
        }

        public int SecurityProfileId
        {
            get { return securityProfileId; }
            set { securityProfileId = value; }
        }

        public string UserProfileName
        {
            get { return userProfileName; }
            set { userProfileName = value; }
        }

        public string SecurityProfileName
        {
            get { return securityProfileName; }
            set { securityProfileName = value; }
        }

        public PAAllowanceType AllowanceType
        {
            get { return allowanceType; }
            set { allowanceType = value; }
        }

        public bool UseAdditionalBalances
        {
            get { return useAdditionalBalances; }
            set { useAdditionalBalances = value; }
        }

        public string PrimaryEmailAddress
        {
            get { return primaryEmailAddress; }
            set { primaryEmailAddress = value; }
        }

        public string GoogleEmailAddresses
        {
            get { return googleEmailAddresses; }
            set { googleEmailAddresses = value; }
        }

        public bool IsExplicitMember
        {
            get { return isExplicitMember; }
            set { isExplicitMember = value; }
        }

        public bool IsImplicitMember
        {
            get { return isImplicitMember; }
            set { isImplicitMember = value; }
        }

        public DateTime DateModified
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        /// <summary>No user is a department in this program (the job typeaheads' flag).</summary>
        public bool IsDepartment => false;


        /// <summary>
        /// Passes the company, network and display names in that order, together with the flag, and
        /// leaves the formatting itself to AuditUserInfo.
        /// </summary>
        public string GetFormattedName(bool includeCompanyName = false)
        {
            return AuditUserInfo.FormatFriendlyName(
              CompanyName,
              NetworkName,
              DisplayName,
              includeCompanyName);
        }

        /// <summary>
        /// Depends on AllowanceType. Any allowance gives the allowance plus a non-negative
        /// additional balance, and the allowance may itself be negative. No allowance gives zero.
        /// </summary>
        public decimal TotalBWBalance
        {
            get
            {
                // With an allowance, the additional balance is added only when
                // UseAdditionalBalances is set. For example, allowance 10 with additional -4 gives
                // 10 because of the clamp, allowance -5 with additional 3 gives -2, and with the
                // flag off allowance 10 gives 10.
                if (AllowanceType != PAAllowanceType.None)
                {
                    return
                      BWAllowanceBalance +
                      (UseAdditionalBalances
                        ? GetBalanceOrZero(BWAdditionalBalance)
                        : 0m);
                }
                if (AllowanceType == PAAllowanceType.None ||
                    BWAllowanceBalance <= 0 ||
                    !UseAdditionalBalances)
                {
                    return decimal.Zero;
                }
                return GetBalanceOrZero(BWAdditionalBalance);
            }
        }

        public decimal TotalColorBalance
        {
            get
            {
                // Follows the same rule as TotalBWBalance but on the color pair: allowance 20 and
                // additional 5 with UseAdditionalBalances true give 25, and with the flag false
                // they give 20.
                if (AllowanceType != PAAllowanceType.None)
                {
                    return
                      ColorAllowanceBalance +
                      (UseAdditionalBalances
                        ? GetBalanceOrZero(ColorAdditionalBalance)
                        : 0m);
                }
                if (AllowanceType == PAAllowanceType.None ||
                    ColorAllowanceBalance <= 0 ||
                    !UseAdditionalBalances)
                {
                    return decimal.Zero;
                }
                return GetBalanceOrZero(ColorAdditionalBalance);
            }
        }

        /// <summary>
        /// Clamps at zero so a negative additional balance never lowers a total: -4 gives 0, 0
        /// gives 0 and 2.5 gives 2.5.
        /// </summary>
        private static decimal GetBalanceOrZero(decimal balance)
        {
            return balance > 0
              ? balance
              : 0;
        }
    }
}
