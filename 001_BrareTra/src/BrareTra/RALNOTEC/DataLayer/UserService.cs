/*
 * Keeps user records through a repository that is reached only through a unit-of-work factory.
 * Most methods wrap one repository call in Read or Write, and a few open a unit of work themselves
 * to reach the data context or another repository. Methods that change a user first run guard
 * reads, such as existence, a card or PIN already held, or a duplicate network name in
 * ValidateUser, and report refusals as ValidateResult errors keyed by field name. Lookups fall
 * back in a fixed order: network name, then e-mail, then remote-print e-mail. GetOrCreate builds
 * on that order and creates an active user when nothing matches, and company id 0 is treated as
 * company 1 throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Users: look-ups, creation, updates, activation, PINs, cards and group membership, each
    /// through the user repository. A user name or network name that another user already holds
    /// is refused.
    /// </summary>
    public class UserService : IUserService
    {
        /// <summary>
        /// Reads no data: the answer is Constants.AnonymousUserId as it stands.
        /// </summary>
        public int? GetAnonymousUserId()
        {
            return Constants.AnonymousUserId;
        }

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// The parameterless constructor builds the default factories; the second constructor
        /// accepts any implementations of both.
        /// </summary>
        public UserService() : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public UserService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Runs one read against a user repository through the unit-of-work factory and returns the
        /// lambda's result as is. Write does the same for changes and returns nothing, so callers
        /// that report an outcome build their own ValidateResult.
        /// </summary>
        private T Read<T>(Func<IUserRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        private void Write(Action<IUserRepository> write)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
        }

        #region Special Retrieval
        public ValidateResult GetOrCreate(string networkName, PANetworkType networkType, out User toUser)
        {
            // Wraps a bare network name and type in a NetworkUser so both overloads share one
            // lookup and creation path.
            return GetOrCreate(new NetworkUser { NetworkName = networkName, NetworkType = networkType }, out toUser);
        }

        public ValidateResult GetOrCreate(NetworkUser fromUser, out User toUser)
        {
            ValidateResult result = GetByNetworkUser(fromUser, out toUser);
            // A found user, or a failed lookup because there was no network name and no e-mail,
            // returns at once; only a clean miss goes on to creation.
            if (toUser != null || !result.Success)
                return result;

            // DisplayName falls back to the network name, so a NetworkUser with NetworkName
            // "scan01" and no display name yields DisplayName "scan01"; the new user starts
            // active.
            toUser = new User(fromUser)
            {
                NetworkName = fromUser.NetworkName,
                NetworkType = fromUser.NetworkType,
                DisplayName = fromUser.DisplayName ?? fromUser.NetworkName,
                Domain = fromUser.Domain,
                UniqueKey = fromUser.UniqueKey,
                SamCompatibleName = fromUser.SamCompatibleName,
                PrimaryEmailAddress = fromUser.PrimaryEmailAddress,
                IsActive = true
            };
            // CreateUser validates first, so a name already held by another user is reported on
            // the returned result and nothing is written, while toUser still holds the unsaved
            // object.
            return CreateUser(toUser);
        }

        public ValidateResult GetByNetworkUser(NetworkUser fromUser, out User toUser)
        {
            ValidateResult result = new ValidateResult();
            toUser = null;
            // && binds tighter than ||, so the error is raised for a null user or when both the
            // network name and the e-mail are blank; either one on its own is enough to search.
            if (fromUser == null || string.IsNullOrWhiteSpace(fromUser.NetworkName) && string.IsNullOrWhiteSpace(fromUser.PrimaryEmailAddress))
            {
                result.AddError("A network name or e-mail address is needed to find the user.", "NetworkName");
                return result;
            }

            // The network name is tried first, and e-mail only when that finds nothing; GetByEmail
            // also searches remote-print addresses. A miss on both returns a successful result
            // with toUser null.
            if (!string.IsNullOrWhiteSpace(fromUser.NetworkName))
                toUser = Read(r => r.GetByNetworkName(fromUser.NetworkName, true));
            if (toUser == null && !string.IsNullOrWhiteSpace(fromUser.PrimaryEmailAddress))
                toUser = GetByEmail(fromUser.PrimaryEmailAddress, true, true);
            return result;
        }

        public Guid GetUserGuidViaAzureADIdOrEmailEncoded(string emailAddress)
        {
            Guid directoryId;
            var user = string.IsNullOrEmpty(emailAddress) ? null : GetByEmail(emailAddress, true, false);
            // A stored UniqueKey that parses as a Guid wins; otherwise the Guid is built from the
            // MD5 hash of the address, whose 16 bytes fill a Guid exactly.
            if (user != null && Guid.TryParse(user.UniqueKey, out directoryId))
                return directoryId;
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes((emailAddress ?? string.Empty).ToLowerInvariant())));
        }

        public User GetById(int userId, bool includeProfiles)
        {
            return Read(r => r.Get(userId, includeProfiles));
        }

        public User GetByPINOrCard(string pinCodeOrCard, bool includeProfiles)
        {
            return Read(r => r.GetByPINOrCard(pinCodeOrCard, includeProfiles));
        }

        public User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool includeProfiles)
        {
            // The password is encoded with PasswordEncoder before the call, so the repository
            // receives only the encoded form.
            return Read(r => r.GetByPINOrCardAndPassword(pinCodeOrCard, PasswordEncoder.Encode(password), includeProfiles));
        }

        public User GetByEmail(string emailAddress, bool searchRemotePrintAddresses, bool includeProfiles)
        {
            // The primary address is searched first; remote-print addresses are searched only when
            // asked for and only when the primary lookup finds nothing.
            User user = Read(r => r.GetByEmail(emailAddress, includeProfiles));
            if (user == null && searchRemotePrintAddresses)
                user = Read(r => r.GetByRemotePrintEmail(emailAddress, includeProfiles));
            return user;
        }

        public User GetByRemotePrintEmail(string emailAddress, bool includeProfiles)
        {
            return Read(r => r.GetByRemotePrintEmail(emailAddress, includeProfiles));
        }

        public User GetByUniqueKey(string uniqueKey, bool includeProfiles, int companyId = 1)
        {
            // companyId defaults to 1, the same company that CreateUser and BulkInsertUser assign
            // when a user has none.
            return Read(r => r.Get(uniqueKey, includeProfiles, companyId));
        }

        public User GetByPIN(string pinCode, bool includeProfiles = false)
        {
            return Read(r => r.GetByPIN(pinCode, includeProfiles));
        }

        public IEnumerable<User> GetUserByPIN(string pinCode, string exceptUsername)
        {
            // Returns the users holding the PIN, leaving out the user named by exceptUsername.
            return Read(r => r.GetUserByPIN(pinCode, exceptUsername));
        }

        public User GetByNetworkName(string networkName, bool includeProfiles = false, int companyId = 1)
        {
            return Read(r => r.GetByNetworkName(networkName, includeProfiles, companyId));
        }
        #endregion

        public List<User> GetAll(bool includeProfiles)
        {
            return Read(r => r.ListAll(includeProfiles));
        }

        public List<User> RetrieveAll()
        {
            return GetAll(false);
        }

        public List<User> GetUsersByGroup(int groupId)
        {
            return Read(r => r.GetUsersByGroup(groupId));
        }

        public List<UserListItem> Search(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Opens its own unit of work instead of using Read because the out parameter cannot be
            // assigned inside a lambda; the unit of work is disposed once the list is returned.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IUserRepository>(unitOfWork).ListItemsForSearch(criteria, pageInfo, out totalCount);
        }

        public List<UserListItem> ListUsersForTypeahead(int companyId, PagingInfo pager, string searchTerm)
        {
            int total;
            // A null search term becomes an empty string so the criteria always carry one, and the
            // total count is copied onto the pager.
            List<UserListItem> users = Search(new UserSearchCriteria(searchTerm ?? "") { CompanyId = companyId }, pager, out total);
            pager.TotalItems = total;
            return users;
        }

        public List<UserListItem> SearchForRemotePrintService(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IUserRepository>(unitOfWork).ListUsersForRemotePrintSearch(criteria, queueId, pageInfo, out totalCount);
        }

        /// <summary>
        /// Casts the unit of work to BrareTraUnitOfWork to run raw SQL on its context, so any other
        /// implementation from the factory throws InvalidCastException. COUNT(*) always yields
        /// exactly one row, which is why Single holds.
        /// </summary>
        public int GetJobCountForUser(int userId)
        {
            // The jobs the system imported for the user (table Job).
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM Job WHERE UserId = @userId", new System.Data.SQLite.SQLiteParameter("@userId", userId)).Single();
        }

        public ValidateResult CheckUserIsActive(int userId)
        {
            // A missing id reaches the User overload as null and is reported as a user that does
            // not exist.
            return CheckUserIsActive(Read(r => r.Get(userId)));
        }

        public ValidateResult CheckUserIsActive(User user)
        {
            ValidateResult result = new ValidateResult();
            if (user == null)
                result.AddError("The user does not exist.", "UserId");
            else if (!user.IsActive)
                result.AddError(string.Format("The user {0} is not active.", user.NetworkName), "IsActive");
            return result;
        }

        public ValidateResult ActivateUser(int userId, bool takeLicense = true)
        {
            return ActivateUser(Read(r => r.Get(userId)), takeLicense);
        }

        public ValidateResult ActivateUser(User user, bool takeLicense = true)
        {
            ValidateResult result = new ValidateResult();
            if (user == null)
            {
                result.AddError("The user does not exist.", "UserId");
                return result;
            }

            // With takeLicense, a license record stamped with the local time is passed to
            // Activate; without it, null is passed.
            Write(r => r.Activate(user.UserId, takeLicense ? new UserLicense { UserId = user.UserId, LicensedOn = DateTime.Now } : null));
            // Mirrors the change on the caller's object so it matches what was written.
            user.IsActive = true;
            return result;
        }

        public ValidateResult DeactivateUser(int userId, string userModified = "SYSTEM")
        {
            ValidateResult result = new ValidateResult();
            // The existence check runs first, so a missing user yields an error instead of a
            // write; userModified defaults to "SYSTEM".
            if (!Read(r => r.Exists(userId)))
                result.AddError("The user does not exist.", "UserId");
            else
                Write(r => r.Deactivate(userId, userModified));
            return result;
        }

        public ValidateResult BulkInsertUser(User toInsert, string pinPassword = null, bool passwordAlreadyEncoded = false)
        {
            ValidateResult result = toInsert.Validate();
            if (!result.Success)
                return result;

            // Company 0 becomes 1 before the lookup, so the duplicate search runs in the company
            // the user will be saved under.
            if (toInsert.CompanyId == 0)
                toInsert.CompanyId = 1;
            // Only the user's own Validate runs here, not ValidateUser: an existing network name
            // is not refused but selects the record to update.
            User existing = Read(r => r.GetByNetworkName(toInsert.NetworkName, false, toInsert.CompanyId));
            if (existing == null)
            {
                Write(r => r.Create(toInsert));
            }
            else
            {
                // Taking the stored id makes Update overwrite the existing row instead of creating
                // a second user with the same network name.
                toInsert.UserId = existing.UserId;
                // What the imported user does not carry (a file without those columns) stays as stored.
                toInsert.PIN = toInsert.PIN ?? existing.PIN;
                toInsert.CardData = toInsert.CardData ?? existing.CardData;
                toInsert.GoogleEmailAddresses = toInsert.GoogleEmailAddresses ?? existing.GoogleEmailAddresses;
                toInsert.DateLastPrint = toInsert.DateLastPrint ?? existing.DateLastPrint;
                Write(r => r.Update(toInsert));
            }

            // Runs after the create or update so the user row exists; passwordAlreadyEncoded is
            // passed through for values that arrive already encoded.
            if (pinPassword != null)
                Write(r => r.SetPINPassword(toInsert.UserId, pinPassword, false, passwordAlreadyEncoded));
            return result;
        }

        public ValidateResult CreateUser(User toCreate, bool ignoreProfileBalances = false)
        {
            ValidateResult result = ValidateUser(toCreate);
            if (!result.Success)
                return result;

            // Unless ignoreProfileBalances is set, a new user's BW and Color allowance balances
            // start at the profile's defaults; with no profile, the balances stay as given.
            if (!ignoreProfileBalances && toCreate.UserProfile != null)
            {
                toCreate.BWAllowanceBalance = toCreate.UserProfile.BWAllowanceDefault;
                toCreate.ColorAllowanceBalance = toCreate.UserProfile.ColorAllowanceDefault;
            }
            // Set after validation; ValidateUser already treats 0 as 1, so the duplicate check and
            // the stored company agree.
            if (toCreate.CompanyId == 0)
                toCreate.CompanyId = 1;
            toCreate.DateModified = DateTime.Now;

            Write(r => r.Create(toCreate));
            return result;
        }

        public ValidateResult UpdateUser(User toUpdate)
        {
            ValidateResult result = ValidateUser(toUpdate);
            if (!result.Success)
                return result;

            toUpdate.DateModified = DateTime.Now;
            Write(r => r.Update(toUpdate));
            return result;
        }

        public ValidateResult UpdateImportedUser(User toUpdate)
        {
            // Imported users go through the same validation and update as any other user.
            return UpdateUser(toUpdate);
        }

        public ValidateResult DeleteUser(int id)
        {
            ValidateResult result = new ValidateResult();
            if (!Read(r => r.Exists(id)))
                result.AddError("The user does not exist.", "UserId");
            else if (Read(r => r.ExistsAsAdmin(id)) && Read(r => r.CountAdminUsers(id)) == 0)
                result.AddError("The last administrator cannot be deleted.", "UserId");
            else
                Write(r => r.Delete(id));
            return result;
        }

        public ValidateResult SetUserToAdmin(int id)
        {
            ValidateResult result = new ValidateResult();
            if (!Read(r => r.Exists(id)))
                result.AddError("The user does not exist.", "UserId");
            else
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                {
                    // First throws InvalidOperationException when no security profile carries the
                    // BrareTraAdmin policy. The profile lookup and the update share this unit of
                    // work and take effect together on Commit.
                    SecurityProfile admin = ((BrareTraUnitOfWork)unitOfWork).DataContext.SecurityProfiles.First(p => p.Policies == PAPolicies.BrareTraAdmin);
                    _repositoryFactory.Create<IUserRepository>(unitOfWork).UpdateSecurityProfile(id, admin.SecurityProfileId);
                    unitOfWork.Commit();
                }
            return result;
        }

        #region Preferences
        public List<CustomFieldValue> GetLastUsedValues(int userId)
        {
            UserPreference preferences = Read(r => r.GetPreferences(userId));
            // No preferences, or no last-used values, gives an empty list rather than null.
            if (preferences == null || preferences.LastUsedValues == null)
                return new List<CustomFieldValue>();
            // The stored values are resolved through the custom-field repository in a unit of work
            // of their own.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<ICustomFieldRepository>(unitOfWork).ListFieldValuesLastUsed(preferences.LastUsedValues);
        }

        public ValidateResult UpdateLastUsedValues(UserPreference toUpdate)
        {
            UserPreference preferences = Read(r => r.GetPreferences(toUpdate.UserId));
            // With no stored preferences, the given object is saved whole; otherwise only
            // LastUsedValues is copied onto the stored record, so its other settings survive.
            if (preferences == null)
                return UpdatePreferences(toUpdate);
            preferences.LastUsedValues = toUpdate.LastUsedValues;
            return UpdatePreferences(preferences);
        }

        public UserPreference GetPreferences(int userId)
        {
            return Read(r => r.GetPreferences(userId));
        }

        public ValidateResult UpdatePreferences(UserPreference toUpdate)
        {
            // Create or update is chosen by whether preferences already exist for the user, so
            // callers need not know which applies.
            if (Read(r => r.GetPreferences(toUpdate.UserId)) == null)
                Write(r => r.CreatePreferences(toUpdate));
            else
                Write(r => r.UpdatePreferences(toUpdate));
            return new ValidateResult();
        }

        public ValidateResult UpdateLastActivity(int userId)
        {
            Write(r => r.UpdateLastActivity(userId, DateTime.Now));
            return new ValidateResult();
        }

        public void UpdateFavorites(int userId, UserFavorites favorites)
        {
            // A user without preferences gets a new record that holds only the favorites.
            UserPreference preferences = Read(r => r.GetPreferences(userId)) ?? new UserPreference { UserId = userId };
            preferences.Favorites = favorites;
            UpdatePreferences(preferences);
        }

        public DateTimePreference GetDateTimePreference(int userId)
        {
            UserPreference preferences = Read(r => r.GetPreferences(userId));
            // Missing preferences or a missing setting give a default DateTimePreference, never
            // null.
            return preferences == null || preferences.DateTimePreference == null ? new DateTimePreference() : preferences.DateTimePreference;
        }
        #endregion

        #region Additional Methods
        public ValidateResult AddEmailAccountToUser(int userId, string emailAddress, out User addedTo, out bool wasNewAddress)
        {
            ValidateResult result = new ValidateResult();
            wasNewAddress = false;
            // If the address already belongs to any user, by primary or remote-print address, that
            // user is returned with no error and wasNewAddress false, and nothing is written;
            // userId is not compared.
            addedTo = GetByEmail(emailAddress, true, false);
            if (addedTo != null)
                return result;

            addedTo = Read(r => r.Get(userId));
            if (addedTo == null)
            {
                result.AddError("The user does not exist.", "UserId");
                return result;
            }

            User user = addedTo;
            // Addresses are kept as one string separated by ";": "a@x" plus "b@y" gives "a@x;b@y",
            // and an empty field takes the address alone.
            user.GoogleEmailAddresses = string.IsNullOrWhiteSpace(user.GoogleEmailAddresses) ? emailAddress : user.GoogleEmailAddresses + ";" + emailAddress;
            Write(r => r.Update(user));
            wasNewAddress = true;
            return result;
        }

        public ValidateResult ResetPINPassword(int userId, string newPassword, string confirmPassword)
        {
            ValidateResult result = new ValidateResult();
            // A mismatch stops before any lookup; a reset from here always sets requireReset,
            // unlike SetUserPassword.
            if (newPassword != confirmPassword)
                result.AddError("The passwords do not match.", "ConfirmPassword");
            else
                result = SetPINPassword(userId, newPassword, true);
            return result;
        }

        public ValidateResult SetPINPassword(int userId, string password, bool requireReset)
        {
            ValidateResult result = new ValidateResult();
            if (!Read(r => r.Exists(userId)))
                result.AddError("The user does not exist.", "UserId");
            else
                Write(r => r.SetPINPassword(userId, password, requireReset));
            return result;
        }

        public ValidateResult RegisterCard(int userId, string cardData, string cardPassword = null)
        {
            ValidateResult result = new ValidateResult();
            // The card check runs before the existence check, so a card held by another user is
            // refused even for an unknown id; registering a user's own card again passes.
            User holder = Read(r => r.GetByCard(cardData));
            if (holder != null && holder.UserId != userId)
            {
                result.AddError("The card is registered to another user.", "CardData");
                return result;
            }
            if (!Read(r => r.Exists(userId)))
            {
                result.AddError("The user does not exist.", "UserId");
                return result;
            }

            Write(r => r.SetCard(userId, cardData));
            // A card password is stored as the PIN password without forcing a reset.
            if (cardPassword != null)
                Write(r => r.SetPINPassword(userId, cardPassword, false));
            return result;
        }

        public bool RegisterCard(string cardData, string cardPassword, out string username)
        {
            int userId;
            // The user id comes from the NameIdentifier claim of the current principal. With no
            // principal, no claim or a value that is not a number, TryParse leaves 0, which is
            // then looked up like any other id.
            int.TryParse(System.Security.Claims.ClaimsPrincipal.Current?.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier)?.Value, out userId);
            User user = GetById(userId, false);
            username = user?.NetworkName;
            // Returns false when no user was found or the registration was refused; username is
            // set either way and is null when there is no user.
            return user != null && RegisterCard(userId, cardData, cardPassword).Success;
        }

        public UserCard AddCardIfNeeded(User user, string cardNumber)
        {
            // && short-circuits, so a card equal to the stored one is not registered again and
            // counts as not new; only a successful registration updates the in-memory CardData.
            bool isNew = user.CardData != cardNumber && RegisterCard(user.UserId, cardNumber).Success;
            if (isNew)
                user.CardData = cardNumber;
            return new UserCard { CardNumber = cardNumber, IsNew = isNew };
        }

        /// <summary>
        /// A user holds one card, whose PIN is the user's PIN; a PIN signs its user in, so it is set
        /// only where the user has none and no other user holds it.
        /// </summary>
        public void SetUserCardPIN(User user, string cardNumber, string pin)
        {
            // Because of the check order, GetByPIN runs only for a user whose card matches and who
            // has no PIN yet, so any holder it finds is another user.
            if (user.CardData != cardNumber || !string.IsNullOrEmpty(user.PIN) || GetByPIN(pin) != null)
                return;
            user.PIN = pin;
            UpdateUser(user);
        }

        public bool SetUserPassword(User user, string password)
        {
            return SetPINPassword(user.UserId, password, false).Success;
        }

        public ValidateResult SaveUser(User user)
        {
            return UpdateUser(user);
        }

        public void UpdateLastClientVersion(User user, string version)
        {
            // Writes only on an actual change and ignores a null user or an empty version; the
            // in-memory LastClientVersion is not updated here.
            if (user != null && !string.IsNullOrEmpty(version) && user.LastClientVersion != version)
                Write(r => r.UpdateLastClientVersion(user.UserId, version));
        }

        /// <summary>
        /// ACCMGMT_REF, the account-management reference, is the key outside systems and imports
        /// know the user by (UniqueKey); no other type is kept.
        /// </summary>
        public string GetUserAliasByType(int userId, string aliasType)
        {
            return aliasType == "ACCMGMT_REF" ? GetById(userId, false)?.UniqueKey : null;
        }
        #endregion

        #region Groups
        public ValidateResult AddToGroup(int userId, int groupId)
        {
            // Group changes report no errors; the returned result is always empty.
            Write(r => r.AddToGroup(userId, groupId));
            return new ValidateResult();
        }

        public ValidateResult RemoveFromGroup(int userId, int groupId)
        {
            Write(r => r.RemoveFromGroup(userId, groupId));
            return new ValidateResult();
        }

        public bool IsMemberOfGroup(int userId, int groupId)
        {
            return Read(r => r.IsMemberOfGroup(userId, groupId));
        }
        #endregion

        public bool IsAdminUser(int userId)
        {
            return Read(r => r.ExistsAsAdmin(userId));
        }

        public string GenerateUniquePin(int length, bool isAlphaNumeric)
        {
            const string digits = "0123456789";
            const string alphaNumeric = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            string characters = isAlphaNumeric ? alphaNumeric : digits;
            Random random = new Random();

            while (true)
            {
                // Each candidate is checked against both PINs and card data; one held as either is
                // discarded and a new one is drawn.
                string pin = new string(Enumerable.Range(0, length).Select(i => characters[random.Next(characters.Length)]).ToArray());
                if (Read(r => r.GetByPINOrCard(pin)) == null)
                    return pin;
            }
        }

        /// <summary>
        /// The user's own rules, then a network name (or, failing that, a user name) held by no
        /// other user of the company.
        /// </summary>
        private ValidateResult ValidateUser(User toSave)
        {
            ValidateResult result = toSave.Validate();
            if (!result.Success)
                return result;

            // Company 0 counts as 1, matching the default that CreateUser and BulkInsertUser
            // assign.
            int companyId = toSave.CompanyId == 0 ? 1 : toSave.CompanyId;
            User holder = Read(r => r.GetByNetworkName(toSave.NetworkName, false, companyId));
            // A holder with the same id is the user being saved: user 7 keeping the name "scan01"
            // passes, while user 9 taking it is refused.
            if (holder != null && holder.UserId != toSave.UserId)
                result.AddError(string.Format("The user name {0} is already in use.", toSave.NetworkName), "NetworkName");
            return result;
        }
    }
}
