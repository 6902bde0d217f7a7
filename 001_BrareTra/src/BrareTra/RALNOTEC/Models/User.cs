using System;
using System.Linq;
namespace BrareTra.RALNOTEC.Models
{   
    /// <summary>
    /// Page balances are split into a periodic allowance and an additional pool; only the allowance
    /// is checked and deducted here.
    /// </summary>
    public class User: NetworkUser, IBalanceChecker     
    {
        public User()
        {
        }

        /// <summary>
        /// Only the user name is copied from the source; a null source leaves every field at its
        /// default.
        /// </summary>
        public User(NetworkUser fromUser)
        {
            if (fromUser != null)
                UserName = fromUser.UserName;
        }

        public int UserId { get; set; }
        /// <summary>The user's id (UserId) as the pending job repository reads it.</summary>
        public int Id { get { return UserId; } }
        public int CompanyId { get; set; }        
        public bool IsActive { get; set; }
        public string PIN { get; set; }
        public string CardData { get; set; }
        /// <summary>
        /// Either a PIN or card data counts; whitespace-only values count as absent.
        /// </summary>
        public bool HasPINOrCard { get { return !string.IsNullOrWhiteSpace(CardData) || !string.IsNullOrWhiteSpace(PIN); } }
        public bool MustResetPINPassword { get; set; }
        /// <summary>The PIN password, stored encoded (DataLayer.PasswordEncoder).</summary>
        public string Password { get; set; }
        public decimal BWAllowanceBalance { get; set; }
        public decimal ColorAllowanceBalance { get; set; }
        public decimal BWAdditionalBalance { get; set; }
        public decimal ColorAdditionalBalance { get; set; }        
        public string AccountNo { get; set; }
        public string GoogleEmailAddresses { get; set; }
        public DateTime? DateLastPrint { get; set; }
        public DateTime? DateLastActivity { get; set; }
        public DateTime DateModified { get; set; }
        public string UserModified { get; set; }

        public bool HasEmailAddress(string toCheck)
        {
            if (string.IsNullOrWhiteSpace(toCheck) || string.IsNullOrWhiteSpace(GoogleEmailAddresses))
                return false;
            return GoogleEmailAddresses.Replace(',', ';').Split(';')
                .Any(e => string.Equals(e.Trim(), toCheck.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The name the user is shown by: DisplayName, else the user name.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(DisplayName) ? UserName : DisplayName;

        /// <summary>
        /// The user's default job data view (the one of theirs marked IsDefault; 0 for none), as the
        /// job data view service fills it; no column.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int DefaultJobView { get; set; }

        /// <summary>
        /// When the user was deleted: a user is deleted with its row here (DeleteUser), so a user read has none.
        /// </summary>
        public DateTime? DeleteUTCDateTime => null;

        /// <summary>The user as the account it is shown by (PaAccountUtils.GetDisplayValue).</summary>
        public User Account => this;

        public UserProfile UserProfile { get; set; }
        public SecurityProfile SecurityProfile { get; set; }    

        /// <summary>The user's identity attributes (PaIdEntities): the network id the user signs in with.</summary>
        public System.Collections.Generic.IEnumerable<Util.PaIdAttribute> Attributes
        {
            get { yield return new Util.PaIdAttribute(Util.PaIdEntities.UserNetworkID, UserName); }
        }

        public decimal TotalBWBalance(bool useAdditional)
        {
            if (useAdditional) return BWAllowanceBalance + BWAdditionalBalance;
            else return BWAllowanceBalance;
        }
        
        /// <summary>What the user may still spend: both allowances and both additional balances.</summary>
        public decimal BalanceAvailable => TotalBWBalance(true) + TotalColorBalance(true);
        public decimal TotalBalance => BalanceAvailable;

        /// <summary>What the user's balances count: the allowance type of the user's profile (None without one).</summary>
        public PAAllowanceType AllowanceType => UserProfile == null ? PAAllowanceType.None : UserProfile.AllowanceType;

        public decimal TotalColorBalance(bool useAdditional)
        {
            if (useAdditional) return ColorAllowanceBalance + ColorAdditionalBalance;
            else return ColorAllowanceBalance;
        }

        public override ValidateResult Validate()
        {
            // A whitespace-only user name passes this check.
            if(null==UserName || "" == UserName)
                return new ValidateResult().Merge(new[] { new ValidationError("Username must be provided.", "UserName") });
            return new ValidateResult();
        }
        /// <summary>
        /// No floor is applied, so a deduction larger than the allowance leaves a negative balance;
        /// the additional pools are never touched.
        /// </summary>
        public void DeductFromBalance(decimal bwToDeduct, decimal colorToDeduct)
        {
            BWAllowanceBalance -= bwToDeduct;
            ColorAllowanceBalance -= colorToDeduct;                   
        }

        /// <summary>
        /// The additional pools are ignored here: with an allowance of 5 and 10 additional pages, a
        /// 6-page black-and-white job exceeds.
        /// </summary>
        public bool BalanceExceeded(JobCalculations jobCalcs)
        {
            return (jobCalcs.PhysicalBWPages > BWAllowanceBalance || jobCalcs.PhysicalColorPages > ColorAllowanceBalance);
        }

        /// <summary>
        /// The names the client web API (UsersController) reads the user by: its id, user name, account
        /// number, balance and reset flag; the desktop client version it last signed in with (column).
        /// </summary>
        public int ID => UserId;
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, Newtonsoft.Json.JsonIgnore]
        public int UserID { get => UserId; set => UserId = value; }
        public string Username => UserName;
        public string TrackingNumber => AccountNo;
        public decimal AccountBalance => BalanceAvailable;
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool MustSetPassword { get { return MustResetPINPassword; } set { MustResetPINPassword = value; } }
        public string LastClientVersion { get; set; }

        /// <summary>
        /// The names the ZalnoBex user export writes the user by: its key, PIN, card and account
        /// number, and its four balances (black and white, color, then their additional amounts).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public string UserNumber => UniqueKey;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public string Pin => PIN;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public string CardNumber => CardData;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public string AccessIdNumber => AccountNo;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public decimal CurrencyBalance1 => BWAllowanceBalance;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public decimal CurrencyBalance2 => ColorAllowanceBalance;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public decimal CurrencyBalance3 => BWAdditionalBalance;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore] public decimal CurrencyBalance4 => ColorAdditionalBalance;

        /// <summary>The anonymous user, a domain (Windows NT or Active Directory) user, else one of this program's.</summary>
        public AuthenticationTypes AuthenticationType =>
            UserId == Constants.AnonymousUserId ? AuthenticationTypes.Anonymous
            : NetworkType == PANetworkType.ActiveDirectory || NetworkType == PANetworkType.WindowsNT ? AuthenticationTypes.DomainUser
            : AuthenticationTypes.Internal;

        protected internal int UserProfileId { get; set; }
        protected internal int SecurityProfileId { get; set; }

        /// <summary>
        /// The user's network account over the user's own fields (PANetwork); setting one copies its
        /// values onto the user.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public PANetwork Network
        {
            get { return new PANetwork(this); }
            set { NetworkName = value.NetworkName; Domain = value.DomainName; NetworkType = value.NetworkType; IsActive = !value.IsDisabled; MustResetPINPassword = value.RequirePasswordResetAtNextLogin; }
        }

        /// <summary>The names the user importers read and write: the unique key as a guid, the
        /// e-mail address, the usage profile and the black-and-white and colour balances.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Guid Guid { get { return Guid.TryParse(UniqueKey, out var key) ? key : Guid.Empty; } set { UniqueKey = value.ToString(); } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Email { get { return PrimaryEmailAddress; } set { PrimaryEmailAddress = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public UserProfile Profile { get { return UserProfile; } set { UserProfile = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal Balance { get { return BWAllowanceBalance; } set { BWAllowanceBalance = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal Additional { get { return BWAdditionalBalance; } set { BWAdditionalBalance = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal ColorBalance { get { return ColorAllowanceBalance; } set { ColorAllowanceBalance = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal AdditionalColor { get { return ColorAdditionalBalance; } set { ColorAdditionalBalance = value; } }

        private string _firstName, _lastName;

        /// <summary>
        /// The first and last names a user import reads; the user keeps them as its display name
        /// ("first last"), which setting either one makes (while neither is set, the display name
        /// stays as it is).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string FirstName { get { return _firstName; } set { _firstName = value; ComposeDisplayName(); } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string LastName { get { return _lastName; } set { _lastName = value; ComposeDisplayName(); } }

        private void ComposeDisplayName()
        {
            if (_firstName != null || _lastName != null)
                DisplayName = (_firstName + " " + _lastName).Trim();
        }

        /// <summary>
        /// A user import's merge, not stored: the balances before it (the importers reset them to the
        /// new ones), whether the user is being merged, and which of its properties the merge has
        /// still to restrict and has restricted.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal PreviousBalance { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal PreviousAdditional { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal PreviousColorBalance { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public decimal PreviousAdditionalColor { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsMerging { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Collections.Generic.List<string> ApplicableRestrictions { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Collections.Generic.List<string> EnactedRestrictions { get; set; }
    }

    /// <summary>
    /// Limits of the user's fields, by the name the user importers read them by (a class: this
    /// language version holds no constants in an interface): a last name takes at most half of the
    /// display name's column (NVARCHAR(256)), so that the first name fits beside it.
    /// </summary>
    public static class IUserProperties
    {
        public const int LAST_NAME_MAX_LENGTH = 128;
    }

    public enum AuthenticationTypes
    {
        Internal,
        DomainUser,
        Anonymous
    }

    /// <summary>A card as AddCardIfNeeded leaves it: IsNew when this call registered it to the user.</summary>
    public class UserCard
    {
        public string CardNumber { get; set; }
        public bool IsNew { get; set; }
    }

}
