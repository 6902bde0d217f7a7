/*
 * Carries the data for a user edit form between controller and view as plain properties over
 * private backing fields. Validation and display attributes on the PIN, balance and email
 * properties drive model-binding checks and editor formatting. Username has no backing field of
 * its own and reads the network name. Balances starts as an empty list, while the select lists and
 * date fields keep their defaults until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.User;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// Edit view model
    /// </summary>
    public class EditViewModel
    {
        /// <summary>
        /// Stays 0 until assigned, so a form that never sets it carries 0 on postback.
        /// </summary>
        private int userId;
        private string displayName;
        /// <summary>
        /// Also the backing field for the read-only Username property.
        /// </summary>
        private string networkName;
        private string domainName;
        private PANetworkType networkType;
        private string uniqueKey;
        private string accountNo;
        private bool isActive;
        /// <summary>
        /// A DateTime left unset holds DateTime.MinValue, as do dateLastPrinted and dateModified.
        /// </summary>
        private DateTime licensedOn;
        /// <summary>
        /// Validated through PINCode: 3 to 15 characters and lowercase letters or digits only, so
        /// "abc123" passes while "ABC123" and "ab-1" fail the pattern.
        /// </summary>
        private string pinCode;
        private string cardData;
        private string pinPasswordLabel;

        /// <summary>
        /// Plain flag with no attributes; nothing in this class ties the additional balance fields
        /// to it.
        /// </summary>
        private bool useAdditionalBalances;
        private PAAllowanceType balanceType;
        /// <summary>
        /// The allowance and additional fields come in B&amp;W, color and cost pairs; the cost pair
        /// is rendered differently from the other two.
        /// </summary>
        private decimal bwAllowanceBalance;
        private decimal bwAdditionalBalance;
        private decimal colorAllowanceBalance;
        private decimal colorAdditionalBalance;
        private decimal costAllowanceBalance;
        private decimal costAdditionalBalance;

        private string primaryEmailAddress;
        private string googleEmailAddresses;
        private DateTime dateLastPrinted;
        private string userModified;
        private DateTime dateModified;

        /// <summary>
        /// User ID
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Display name
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        /// Network name
        /// </summary>
        public string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }

        /// <summary>
        /// The name the edit page is headed by (the network name)
        /// </summary>
        public string Username
        {
            // Has no setter, so model binding never fills it; it always reflects whatever
            // NetworkName currently holds.
            get { return networkName; }
        }

        /// <summary>
        /// Domain name
        /// </summary>
        public string DomainName
        {
            get { return domainName; }
            set { domainName = value; }
        }

        /// <summary>
        /// Network type
        /// </summary>
        public PANetworkType NetworkType
        {
            get { return networkType; }
            set { networkType = value; }
        }

        /// <summary>
        /// Unique key
        /// </summary>
        public string UniqueKey
        {
            get { return uniqueKey; }
            set { uniqueKey = value; }
        }

        /// <summary>
        /// Account number
        /// </summary>
        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; }
        }

        /// <summary>
        /// ISActive
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// Licensed on
        /// </summary>
        public DateTime LicensedOn
        {
            get { return licensedOn; }
            set { licensedOn = value; }
        }

        /// <summary>
        /// PIN code
        /// </summary>
        [StringLengthOrEmpty(3, 15, ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "PINLengthError")]
        [RegularExpression(@"^[a-z0-9]+$", ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "AlphanumericPINError")]
        public string PINCode
        {
            // The regular expression check passes empty input, so any rule on an empty PIN comes
            // from StringLengthOrEmpty.
            get { return pinCode; }
            set { pinCode = value; }
        }

        /// <summary>
        /// Card data
        /// </summary>
        public string CardData
        {
            get { return cardData; }
            set { cardData = value; }
        }

        /// <summary>
        /// PIN/password label
        /// </summary>
        public string PINPasswordLabel
        {
            get { return pinPasswordLabel; }
            set { pinPasswordLabel = value; }
        }

        /// <summary>
        /// Use additional balances
        /// </summary>
        public bool UseAdditionalBalances
        {
            get { return useAdditionalBalances; }
            set { useAdditionalBalances = value; }
        }

        /// <summary>
        /// Balance type
        /// </summary>
        public PAAllowanceType BalanceType
        {
            get { return balanceType; }
            set { balanceType = value; }
        }

        /// <summary>
        /// B&W allowance balance
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        [DisplayFormat(DataFormatString = "{0:n0}", ApplyFormatInEditMode = true)]
        public decimal BWAllowanceBalance
        {
            // Because decimal cannot be null, Required only fails when the form posts an empty
            // value. The n0 format shows 1234.6 as "1,235" in an en-US culture, in edit boxes as
            // well.
            get { return bwAllowanceBalance; }
            set { bwAllowanceBalance = value; }
        }

        /// <summary>
        /// B&W additional balance
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:n0}", ApplyFormatInEditMode = true)]
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        public decimal BWAdditionalBalance
        {
            // Same Required and n0 rules as BWAllowanceBalance; only the attribute order differs.
            get { return bwAdditionalBalance; }
            set { bwAdditionalBalance = value; }
        }

        /// <summary>
        /// Color allowance balance
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        [DisplayFormat(DataFormatString = "{0:n0}", ApplyFormatInEditMode = true)]
        public decimal ColorAllowanceBalance
        {
            // Same formatting and Required rule as the B&W pair.
            get { return colorAllowanceBalance; }
            set { colorAllowanceBalance = value; }
        }

        /// <summary>
        /// Color additional balance
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        [DisplayFormat(DataFormatString = "{0:n0}", ApplyFormatInEditMode = true)]
        public decimal ColorAdditionalBalance
        {
            get { return colorAdditionalBalance; }
            set { colorAdditionalBalance = value; }
        }

        /// <summary>
        /// Cost additional balance
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        [UIHint("Cost")]
        public decimal CostAdditionalBalance
        {
            // Uses the "Cost" editor and display template rather than the n0 format, so its shown
            // precision depends on that template.
            get { return costAdditionalBalance; }
            set { costAdditionalBalance = value; }
        }

        /// <summary>
        /// Cost allowance balance
        /// </summary>
        [UIHint("Cost")]
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmptyNumericFieldError")]
        public decimal CostAllowanceBalance
        {
            // Paired with CostAdditionalBalance; both share the "Cost" template and the
            // empty-numeric error message.
            get { return costAllowanceBalance; }
            set { costAllowanceBalance = value; }
        }

        /// <summary>
        /// Email address
        /// </summary>
        [EmailAddressPA(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmailAddressError")]
        public string PrimaryEmailAddress
        {
            // Checked by EmailAddressPA, with the EmailAddressError resource as the message.
            get { return primaryEmailAddress; }
            set { primaryEmailAddress = value; }
        }

        /// <summary>
        /// Google email addresses
        /// </summary>
        [EmailAddressList(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "EmailAddressListError")]
        public string GoogleEmailAddresses
        {
            // One string holding a list of addresses, validated as a whole by EmailAddressList,
            // not as separate items.
            get { return googleEmailAddresses; }
            set { googleEmailAddresses = value; }
        }

        /// <summary>
        /// Last printed
        /// </summary>
        public DateTime DateLastPrinted
        {
            // DateTime.MinValue when the user has no recorded print, unless the caller sets
            // another value.
            get { return dateLastPrinted; }
            set { dateLastPrinted = value; }
        }

        /// <summary>
        /// Modified by
        /// </summary>
        public string UserModified
        {
            get { return userModified; }
            set { userModified = value; }
        }

        /// <summary>
        /// Date modified
        /// </summary>
        public DateTime DateModified
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        /// <summary>
        /// Source items for the security profile drop-down; a form post sends back only the chosen
        /// value, so this stays null after binding until the controller refills it.
        /// </summary>
        private IEnumerable<SelectListItem> securityProfileList;

        /// <summary>
        /// Security profiles for display
        /// </summary>
        public IEnumerable<SelectListItem> SecurityProfileList
        {
            get { return securityProfileList; }
            set { securityProfileList = value; }
        }

        /// <summary>
        /// Receives the posted drop-down value; 0 when nothing is bound.
        /// </summary>
        private int selectedSecurityProfile;

        /// <summary>
        /// Selected security profile for display
        /// </summary>
        public int SelectedSecurityProfile
        {
            get { return selectedSecurityProfile; }
            set { selectedSecurityProfile = value; }
        }

        /// <summary>
        /// Same pattern as securityProfileList: used for rendering and not filled by model binding.
        /// </summary>
        private IEnumerable<SelectListItem> userProfileList;

        /// <summary>
        /// User profiles for display
        /// </summary>
        public IEnumerable<SelectListItem> UserProfileList
        {
            get { return userProfileList; }
            set { userProfileList = value; }
        }

        /// <summary>
        /// Bound from the user profile drop-down; defaults to 0.
        /// </summary>
        private int selectedUserProfile;

        /// <summary>
        /// Selected user profile
        /// </summary>
        public int SelectedUserProfile
        {
            get { return selectedUserProfile; }
            set { selectedUserProfile = value; }
        }

        /// <summary>
        /// Starts as an empty list so a view can loop over the balance rows without a null check.
        /// </summary>
        private List<UserBalanceViewModel> balances = new List<UserBalanceViewModel>();

        /// <summary>
        /// The user's balances (the Balances tab's rows)
        /// </summary>
        public List<UserBalanceViewModel> Balances
        {
            get { return balances; }
            // Accepts null, which removes the empty-list guarantee that the initializer gives.
            set { balances = value; }
        }
    }
}
