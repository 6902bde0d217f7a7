/*
 * Reads and maintains user profiles and the member allowance data tied to them. Each public method
 * opens its own unit of work from the factory, read-only for queries, and creates repositories
 * over it. The writing methods commit once, with SaveChanges at the end, so an early return leaves
 * the staged changes unsaved. A profile's MemberLimitRuleProfile decides where its members come
 * from: the memberships of its UserGroupId when that is set, otherwise the MemberLimitRuleMember
 * rows carrying the profile's id. Counting, deleting, resetting and moving all follow that split.
 * Create and Update call CheckDuplicateName, which opens a second, read-only unit of work of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using BrareTra.RALNOTEC.Lang;
using BrareTra.Common.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Holds no state between calls beyond the two factories, so every method works on fresh
    /// repositories bound to the unit of work it creates.
    /// </summary>
    public class UserProfileService : IUserProfileService
    {
        /// <summary>
        /// Source of the units of work that scope each method; the read-only kind is used for
        /// queries and the normal kind for anything that saves.
        /// </summary>
        private Common.DataLayer.IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Builds a repository for a given entity type, bound to the unit of work passed in, so all
        /// repositories in one method share that unit's SaveChanges.
        /// </summary>
        private Common.DataLayer.IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserProfileService()
        {
            // Both dependencies come from the service locator here, so ServiceContext must have
            // them registered before this constructor runs.
            _unitOfWorkFactory = ServiceContext.ResolveService<Common.DataLayer.IUnitOfWorkFactory>();
            _repositoryFactory = ServiceContext.ResolveService<Common.DataLayer.IRepositoryFactory>();
        }

        /// <summary>
        /// Constructor that supports dependency injection.
        /// </summary>
        public UserProfileService(Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, Common.DataLayer.IRepositoryFactory repositoryFactory)
        {
            // The factories are stored as given with no null check; a null here only surfaces when
            // a method first uses it.
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Returns all user profiles
        /// </summary>
        public List<Models.UserProfile> GetAll()
        {
            // The read-only unit of work is disposed when the using block ends, so results must be
            // fully loaded before returning.
            using (var unitOfWork = _unitOfWorkFactory.CreateReadonlyUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);
                // ToList loads every profile inside the using block, while the unit of work is
                // still open, and hands back a detached list.
                return userProfileRepo.GetQuery().ToList();
            }
        }

        /// <summary>
        /// Returns a user profile based on id
        /// </summary>
        public Models.UserProfile GetById(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateReadonlyUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);
                // Whatever the repository returns for an id it cannot find is passed straight
                // through to the caller.
                return userProfileRepo.GetById(id);
            }
        }

        /// <summary>
        /// Gets the default user profile
        /// </summary>
        public Models.UserProfile GetDefault()
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateReadonlyUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                // Ordering by Id and taking one makes the choice stable when several profiles are
                // flagged default: with profiles 7 and 2 both flagged, profile 2 is returned.
                Models.UserProfile[] query =
                    userProfileRepo.GetQuery(x => x.IsDefault).OrderBy(x => x.Id).Take(1).ToArray();

                // No flagged profile yields null, not an exception, so callers must check for it.
                if (query.Length == 0)
                    return null;

                //return default profile
                return query[0];
            }
        }

        /// <summary>
        /// Counts the number of users in specified user profiile
        /// </summary>
        public int GetNumberOfUsersInProfile(int profileId)
        {
            // Counts the profile's members by the same source rule used by Delete and the reset
            // methods, without changing anything.
            using (var unitOfWork = _unitOfWorkFactory.CreateReadonlyUnitOfWork())
            {
                // Loads every rule profile for the id, but only the first one found decides the
                // count below.
                Models.MemberLimitRuleProfile[] memberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.ProfileId == profileId).ToArray();

                // A profile with no MemberLimitRuleProfile has no member source, so it counts as
                // zero users.
                if (memberLimitRuleProfileQuery.Length == 0)
                    return 0;

                Models.MemberLimitRuleProfile memberLimitRuleProfile = memberLimitRuleProfileQuery[0];

                // The source of the count depends on UserGroupId: for example, a rule profile with
                // group 3 whose group has 4 membership rows returns 4, whatever
                // MemberLimitRuleMember rows exist.
                if (memberLimitRuleProfile.UserGroupId.HasValue)
                {
                    // Each membership row in the group counts once, so a user listed twice in the
                    // group is counted twice.
                    Models.UserGroupMembership[] uGQuery = _repositoryFactory.CreateRepository<Models.UserGroupMembership>(unitOfWork).GetQuery(ug => ug.GroupId == memberLimitRuleProfile.UserGroupId).ToArray();
                    return uGQuery.Length;
                }
                else
                {
                    // Without a group, Count is applied to the query itself rather than to a
                    // loaded array, and it counts the member rows carrying this profile id.
                    var usersQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork).GetQuery(m => m.ProfileId == profileId).Count();
                    return usersQuery;
                }
            }
        }

        /// <summary>
        /// Set a user profile as the default
        /// </summary>
        public void SetDefault(int id)
        {
            // A writable unit of work, because flags are changed and saved at the end.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                //update the previous default user profile
                Models.UserProfile[] userProfileQuery = userProfileRepo.GetQuery(u => u.IsDefault).ToArray();
                // Every profile currently flagged is cleared first, so at most the one chosen
                // below is left flagged after saving.
                foreach (Models.UserProfile userProfile in userProfileQuery)
                {
                    userProfile.IsDefault = false;
                    userProfileRepo.AddOrUpdate(userProfile);
                }

                //update new default user profile
                Models.UserProfile[] newDefaultUserProfileQuery = userProfileRepo.GetQuery(u => u.Id == id).ToArray();
                // An id that matches no profile is not an error: all default flags are still
                // cleared and saved, leaving no default, so GetDefault then returns null.
                if(newDefaultUserProfileQuery.Length > 0)
                {
                    Models.UserProfile newDefaultUserProfile = newDefaultUserProfileQuery[0];

                    newDefaultUserProfile.IsDefault = true;
                    userProfileRepo.AddOrUpdate(newDefaultUserProfile);
                }

                // Clearing the old flags and setting the new one are saved together in this single
                // call.
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Creates a user profile
        /// </summary>
        public Models.ValidateResult Create(Models.UserProfile toCreate)
        {
            // The result collects validation items; on success its RespModel carries the saved
            // profile.
            Models.ValidateResult validateResult = new Models.ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                // DateModified is set on the caller's object before validation, so it keeps the
                // new time even when validation fails and nothing is saved.
                toCreate.DateModified = System.DateTime.Now;

                // Records a Missing error for Name when the lambda finds it null, empty or
                // whitespace.
                validateResult.Validate("Name", toCreate.Name, (a) => { return a.IsNullOrWhiteSpace(); }, Models.ValidationErrorType.Missing);

                // An id of 0 makes CheckDuplicateName match any profile with the same name, since
                // a new profile has no row to exclude. The check runs in its own read-only unit of
                // work.
                if (CheckDuplicateName(toCreate.Name, 0))
                {
                    validateResult.Add(new Models.ValidateResultItem()
                    {
                        RespCode = Models.ValidateResult.RESULT_FAILED,
                        RespMsg = string.Format("'{0}' {1}",
                            toCreate.Name,
                            Resources.Strings.DuplicateNameFound),
                        Tag = "Name",
                        Data = toCreate.Name
                    });
                }

                // Any failure recorded above stops the method before AddOrUpdate, so an invalid
                // profile is never staged or saved.
                if (validateResult.RespCode != BrareTra.RALNOTEC.Models.ValidateResult.RESULT_SUCCESS)
                    return validateResult;

                // AddOrUpdate followed by SaveChanges commits the new profile; RespModel is set
                // afterwards, so the caller gets the same object it passed in.
                userProfileRepo.AddOrUpdate(toCreate);
                unitOfWork.SaveChanges();
                validateResult.RespModel = toCreate;
            }

            return validateResult;
        }

        /// <summary>
        /// Updates a user profile
        /// </summary>
        public Models.ValidateResult Update(Models.UserProfile toUpdate)
        {
            // Same flow as Create, except that the duplicate check excludes this profile's own id.
            Models.ValidateResult validateResult = new Models.ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                // As in Create, the timestamp lands on the caller's object whether or not the
                // update is saved.
                toUpdate.DateModified = System.DateTime.Now;

                validateResult.Validate("Name", toUpdate.Name, (a) => { return a.IsNullOrWhiteSpace(); }, Models.ValidationErrorType.Missing);

                // Passing toUpdate.Id lets a profile keep its own name: profile 4 named "Staff"
                // saved again as "Staff" is not a duplicate, because the query skips Id 4.
                if (CheckDuplicateName(toUpdate.Name, toUpdate.Id))
                {
                    validateResult.Add(new Models.ValidateResultItem()
                    {
                        RespCode = Models.ValidateResult.RESULT_FAILED,
                        RespMsg = string.Format("'{0}' {1}",
                            toUpdate.Name,
                            Resources.Strings.DuplicateNameFound),
                        Tag = "Name",
                        Data = toUpdate.Name
                    });
                }

                // Failure returns before AddOrUpdate and SaveChanges, so the stored profile is
                // left as it was.
                if (validateResult.RespCode != BrareTra.RALNOTEC.Models.ValidateResult.RESULT_SUCCESS)
                    return validateResult;
                
                // Saved with AddOrUpdate, the same call Create uses.
                userProfileRepo.AddOrUpdate(toUpdate);
                unitOfWork.SaveChanges();
                validateResult.RespModel = toUpdate;
            }

            return validateResult;
        }

        /// <summary>
        /// Deletes a user profile
        /// </summary>
        public Models.ValidateResult Delete(int id)
        {
            // On a successful delete this result is returned with no items added and its RespCode
            // left at whatever the constructor set.
            Models.ValidateResult validateResult = new Models.ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                //check if this is the default profile
                Models.UserProfile[] userProfileQuery = userProfileRepo.GetQuery(u => u.IsDefault).ToArray();
                // The default profile cannot be deleted; the scan goes through all profiles
                // flagged as default, not just the one GetDefault would return.
                foreach(Models.UserProfile userProfile in userProfileQuery)
                {
                    if(userProfile.Id == id)
                    {
                        validateResult.RespCode = Models.ValidateResult.RESULT_FAILED;
                        validateResult.Add(new Models.ValidateResultItem()
                        {
                            RespCode = Models.ValidateResult.RESULT_FAILED,
                            RespMsg = Resources.Strings.CannotDeleteDefaultUserProfile
                        });

                        // Returning here skips SaveChanges, so none of the deletions below are
                        // carried out for the default profile.
                        return validateResult;
                    }
                }

                //remove as child on members
                Models.MemberLimitRule[] memberLimitRuleQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRule>(unitOfWork).GetQuery(m => m.ProfileId == id).ToArray();
                // Every MemberLimitRule pointing at the profile is staged for deletion, each
                // through a newly created repository on the same unit of work.
                foreach(Models.MemberLimitRule memberLimitRule in memberLimitRuleQuery)
                {
                    _repositoryFactory.CreateRepository<Models.MemberLimitRule>(unitOfWork).Delete(memberLimitRule);
                }

                //remove as child on PrintQuota's
                Models.PrintQuotaRule[] printQuotaRuleQuery = _repositoryFactory.CreateRepository<Models.PrintQuotaRule>(unitOfWork).GetQuery(p => p.ProfileId == id).ToArray();
                // PrintQuotaRule rows referencing the profile are removed the same way, before the
                // profile itself.
                foreach (Models.PrintQuotaRule printQuotaRule in printQuotaRuleQuery)
                {
                    _repositoryFactory.CreateRepository<Models.PrintQuotaRule>(unitOfWork).Delete(printQuotaRule);
                }

                //remove member limit users in profile
                Models.MemberLimitRuleProfile[] memberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.ProfileId == id).ToArray();
                // The members removed depend on the profile's source. For a group profile, the
                // member rows of the group's users in this profile are deleted. Otherwise, the
                // member rows for this profile are deleted.
                if(memberLimitRuleProfileQuery.Length > 0)
                {
                    // Only the first rule profile found for the id is used to pick the member
                    // source and is then deleted.
                    Models.MemberLimitRuleProfile memberLimitRuleProfile = memberLimitRuleProfileQuery[0];

                    if(memberLimitRuleProfile.UserGroupId.HasValue)
                    {
                        //get user iD's from all user groups
                        Models.UserGroupMembership[] uGQuery = _repositoryFactory.CreateRepository<Models.UserGroupMembership>(unitOfWork).GetQuery(ug => ug.GroupId == memberLimitRuleProfile.UserGroupId).ToArray();
                        // Each group membership is looked up separately, one query per user; a
                        // group with no memberships removes no member rows.
                        for (int i = 0; i < uGQuery.Length; i++)
                        {
                            var groupUserId = uGQuery[i].UserId;
                            // The user id is copied into a local first, so the query is built from
                            // a plain value taken from this membership.
                            var groupMemberRows = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork).GetQuery(m => m.UserId == groupUserId && m.ProfileId == id).ToArray();
                            foreach (Models.MemberLimitRuleMember groupMemberRow in groupMemberRows)
                                _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork).Delete(groupMemberRow);
                        }
                    }
                    else
                    {
                        // The member rows are loaded into an array before any are deleted.
                        var usersQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork).GetQuery(m => m.ProfileId == id).ToArray();
                        for (int i = 0; i < usersQuery.Length; i++)
                        {
                            _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork).Delete(usersQuery[i]);
                        }
                    }

                    // The balance reset schedule is deleted only if one is attached; a rule
                    // profile without one skips straight to its own deletion.
                    if (memberLimitRuleProfile.BrareTraBalanceResetSchedule != null)
                    {
                        _repositoryFactory.CreateRepository<Models.BrareTraBalanceResetSchedule>(unitOfWork).Delete(memberLimitRuleProfile.BrareTraBalanceResetSchedule);
                    }

                    // The rule profile is removed after its member rows and schedule have been
                    // staged for deletion.
                    _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).Delete(memberLimitRuleProfile);
                }

                //delete user profile
                Models.UserProfile[] toDeleteQuery = userProfileRepo.GetQuery(u => u.Id == id).ToArray();
                // A missing profile is skipped without error, so deleting an unknown id still
                // returns a result with no items.
                if (toDeleteQuery.Length > 0)
                {
                    Models.UserProfile toDelete = toDeleteQuery[0];
                    userProfileRepo.Delete(toDelete);
                }

                // All the deletions staged above are committed together in this one SaveChanges.
                unitOfWork.SaveChanges();
            }

            return validateResult;
        }

        /// <summary>
        /// Resets all balances for all users in a user profile
        /// </summary>
        public void ResetMemberBalances(int profileId, Models.PABalanceResetOption option, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            // Applies the chosen reset to every member of the profile, then, for financial resets,
            // re-arms the profile's schedule, all in one save.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.MemberLimitRuleMember> memberLimitRuleMemberRepo = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork);

                //found out if this user profile is using a user group
                Models.MemberLimitRuleProfile[] memberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.ProfileId == profileId).ToArray();
                // A profile without a MemberLimitRuleProfile has nothing to reset, and the method
                // returns before saving.
                if (memberLimitRuleProfileQuery.Length == 0)
                    return;

                Models.MemberLimitRuleProfile memberLimitRuleProfile = memberLimitRuleProfileQuery[0];

                // A group profile resets one member row per group membership, creating the row
                // when the user has none yet.
                if(memberLimitRuleProfile.UserGroupId.HasValue)
                {
                    //get user iD's from all user groups
                    Models.UserGroupMembership[] uGQuery = _repositoryFactory.CreateRepository<Models.UserGroupMembership>(unitOfWork).GetQuery(ug => ug.GroupId == memberLimitRuleProfile.UserGroupId).ToArray();
                    for (int i=0; i<uGQuery.Length; i++)
                    {
                        Models.UserGroupMembership ugMember = uGQuery[i];
                        // The lookup matches on UserId only; when rows exist, the first one is the
                        // row updated below.
                        Models.MemberLimitRuleMember[] memberLimitRuleMemberQuery = memberLimitRuleMemberRepo.GetQuery(m => m.UserId == ugMember.UserId).ToArray();

                        // A user with no member row gets one tied to this profile with zeroed
                        // counters, and it is then reset like any other.
                        if(memberLimitRuleMemberQuery.Length == 0)
                        {
                            Models.MemberLimitRuleMember newMemberLimitRuleMember = new Models.MemberLimitRuleMember();
                            newMemberLimitRuleMember.UserId = ugMember.UserId;
                            newMemberLimitRuleMember.ProfileId = profileId;
                            newMemberLimitRuleMember.CurrentBW = 0;
                            newMemberLimitRuleMember.CurrentColor = 0;
                            newMemberLimitRuleMember.CurrentPageCount = 0;
                            memberLimitRuleMemberRepo.AddOrUpdate(newMemberLimitRuleMember);

                            memberLimitRuleMemberQuery = new Models.MemberLimitRuleMember[] { newMemberLimitRuleMember };
                        }

                        //financial and balance reset
                        if(option == Models.PABalanceResetOption.All || option == Models.PABalanceResetOption.FinancialOnly)
                        {
                            // A financial reset also runs for option All; PhysicalPageCount alone
                            // skips this block.
                            Models.MemberLimitRuleMember memberLimitRuleMember = memberLimitRuleMemberQuery[0];

                            if (resetAdditional)
                            {
                                memberLimitRuleMember.InitialAdditionalBW = newBWBalance;
                                memberLimitRuleMember.InitialAdditionalColor = newColorBalance;
                            }
                            else
                            {
                                // With resetAdditional false, the additional allowance takes the
                                // old initial values before they are overwritten: InitialBW 10 and
                                // newBWBalance 25 give InitialAdditionalBW 10 and then InitialBW
                                // 25. If the two steps were swapped, both fields would end up 25.
                                memberLimitRuleMember.InitialAdditionalBW = memberLimitRuleMember.InitialBW;
                                memberLimitRuleMember.InitialAdditionalColor = memberLimitRuleMember.InitialColor;
                            }

                            // Either way, the new balances become the initial allowance.
                            memberLimitRuleMember.InitialBW = newBWBalance;
                            memberLimitRuleMember.InitialColor = newColorBalance;
                        }

                        //physical page count only
                        if(option == Models.PABalanceResetOption.All || option == Models.PABalanceResetOption.PhysicalPageCount)
                        {
                            Models.MemberLimitRuleMember memberLimitRuleMember = memberLimitRuleMemberQuery[0];

                            // A page count reset (All or PhysicalPageCount) zeroes every usage
                            // counter, including the additional ones, and stamps the reset time.
                            memberLimitRuleMember.CurrentBW = 0;
                            memberLimitRuleMember.CurrentColor = 0;
                            memberLimitRuleMember.CurrentPageCount = 0;
                            memberLimitRuleMember.CurrentAdditionalBW = 0;
                            memberLimitRuleMember.CurrentAdditionalColor = 0;
                            memberLimitRuleMember.LastBalanceReset = System.DateTime.Now;
                        }

                        //update
                        memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMemberQuery[0]);
                    }
                }
                else
                {
                    // A profile without a group resets only the existing member rows carrying this
                    // profile id; no rows are created here.
                    var usersQuery = memberLimitRuleMemberRepo.GetQuery(m => m.ProfileId == profileId).ToArray();
                    for(int i=0; i<usersQuery.Length; i++)
                    {
                        var memberLimitRuleMember = usersQuery[i];

                        //financial and balance reset
                        if (option == Models.PABalanceResetOption.All || option == Models.PABalanceResetOption.FinancialOnly)
                        {
                            // Same financial rule as the group branch: the old InitialBW and
                            // InitialColor move into the additional fields unless resetAdditional
                            // supplies new values.
                            if (resetAdditional)
                            {
                                memberLimitRuleMember.InitialAdditionalBW = newBWBalance;
                                memberLimitRuleMember.InitialAdditionalColor = newColorBalance;
                            }
                            else
                            {
                                memberLimitRuleMember.InitialAdditionalBW = memberLimitRuleMember.InitialBW;
                                memberLimitRuleMember.InitialAdditionalColor = memberLimitRuleMember.InitialColor;
                            }

                            memberLimitRuleMember.InitialBW = newBWBalance;
                            memberLimitRuleMember.InitialColor = newColorBalance;
                        }

                        //physical page count only
                        if (option == Models.PABalanceResetOption.All || option == Models.PABalanceResetOption.PhysicalPageCount)
                        {
                            // Same counter reset as the group branch; FinancialOnly leaves these
                            // counters and LastBalanceReset untouched.
                            memberLimitRuleMember.CurrentBW = 0;
                            memberLimitRuleMember.CurrentColor = 0;
                            memberLimitRuleMember.CurrentPageCount = 0;
                            memberLimitRuleMember.CurrentAdditionalBW = 0;
                            memberLimitRuleMember.CurrentAdditionalColor = 0;
                            memberLimitRuleMember.LastBalanceReset = System.DateTime.Now;
                        }

                        //update
                        memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMember);
                    }
                }

                //update reset schedule
                bool updateResetSchedule = false;
                // Only a financial reset touches the schedule, and only when BwResetInterval is
                // positive; a null interval fails the comparison.
                if(option == Models.PABalanceResetOption.All || option == Models.PABalanceResetOption.FinancialOnly)
                {
                    if (memberLimitRuleProfile.BwResetType == (int)Models.PABalanceResetType.Days && memberLimitRuleProfile.BwResetInterval > 0)
                    {
                        // This dereferences BrareTraBalanceResetSchedule and its Schedule without
                        // a null check, unlike Delete and AutoResetMemberBalances, so the profile
                        // is expected to have a schedule whenever BwResetType is Days or Months
                        // with a positive interval.
                        memberLimitRuleProfile.BrareTraBalanceResetSchedule.Schedule.ResetIntervalInDays = memberLimitRuleProfile.BwResetInterval.Value;
                        updateResetSchedule = true;
                    }
                    else if (memberLimitRuleProfile.BwResetType == (int)Models.PABalanceResetType.Months && memberLimitRuleProfile.BwResetInterval > 0)
                    {
                        // A months-based reset stores the interval as months, where the branch
                        // above stores it as days; any other reset type leaves the schedule alone.
                        memberLimitRuleProfile.BrareTraBalanceResetSchedule.Schedule.ResetIntervalInMonths = memberLimitRuleProfile.BwResetInterval.Value;
                        updateResetSchedule = true;
                    }
                }

                // The schedule is set back to Pending with today's current time of day as its run
                // time, and saved through its own repository.
                if(updateResetSchedule)
                {
                    memberLimitRuleProfile.BrareTraBalanceResetSchedule.Schedule.Status = (int)Models.PAScheduleStatus.Pending;
                    memberLimitRuleProfile.BrareTraBalanceResetSchedule.Schedule.TimeOfDay = System.DateTime.Now.TimeOfDay;

                    _repositoryFactory.CreateRepository<Models.BrareTraBalanceResetSchedule>(unitOfWork).AddOrUpdate(memberLimitRuleProfile.BrareTraBalanceResetSchedule);
                }

                // Member changes and the schedule update are committed together.
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Auto resets member balances in user profiles based on reset schedule
        /// </summary>
        public void AutoResetMemberBalances()
        {
            // Resets every profile whose schedule is due, in one unit of work and one final save.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.MemberLimitRuleMember> memberLimitRuleMemberRepo = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork);

                //found out if this user profile is using a user group
                Models.MemberLimitRuleProfile[] memberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.BwResetInterval > 0).ToArray();
                // Only rule profiles with a positive BwResetInterval are loaded; a null interval
                // fails the comparison in the query.
                foreach(Models.MemberLimitRuleProfile memberLimitRuleProfile in memberLimitRuleProfileQuery)
                {
                    // A profile with no schedule is skipped, since there is no NextRunDate to
                    // test.
                    if (memberLimitRuleProfile.BrareTraBalanceResetSchedule == null)
                        continue;

                    // The check skips a profile whose NextRunDate is later than now, so only
                    // schedules whose next run is due get reset here. Any change to this
                    // comparison changes which profiles are reset on each call.
                    if (memberLimitRuleProfile.BrareTraBalanceResetSchedule.Schedule.NextRunDate > System.DateTime.Now)
                        continue;

                    // Group profiles follow the same find-or-create pattern per membership as
                    // ResetMemberBalances.
                    if(memberLimitRuleProfile.UserGroupId.HasValue)
                    {
                        //get user iD's from all user groups
                        Models.UserGroupMembership[] uGQuery = _repositoryFactory.CreateRepository<Models.UserGroupMembership>(unitOfWork).GetQuery(ug => ug.GroupId == memberLimitRuleProfile.UserGroupId).ToArray();
                        for (int i = 0; i < uGQuery.Length; i++)
                        {
                            Models.UserGroupMembership ugMember = uGQuery[i];
                            // As in ResetMemberBalances, the member row is found by UserId alone,
                            // and the first match is updated.
                            Models.MemberLimitRuleMember[] memberLimitRuleMemberQuery = memberLimitRuleMemberRepo.GetQuery(m => m.UserId == ugMember.UserId).ToArray();

                            if (memberLimitRuleMemberQuery.Length == 0)
                            {
                                Models.MemberLimitRuleMember newMemberLimitRuleMember = new Models.MemberLimitRuleMember();
                                newMemberLimitRuleMember.UserId = ugMember.UserId;
                                // A created row takes the profile's ProfileId and zeroed counters
                                // before the full reset below.
                                newMemberLimitRuleMember.ProfileId = memberLimitRuleProfile.ProfileId;
                                newMemberLimitRuleMember.CurrentBW = 0;
                                newMemberLimitRuleMember.CurrentColor = 0;
                                newMemberLimitRuleMember.CurrentPageCount = 0;
                                memberLimitRuleMemberRepo.AddOrUpdate(newMemberLimitRuleMember);

                                memberLimitRuleMemberQuery = new Models.MemberLimitRuleMember[] { newMemberLimitRuleMember };
                            }

                            //update username
                            memberLimitRuleMemberQuery[0].Username = ugMember.Username;

                            //financial and balance reset
                            Models.MemberLimitRuleMember memberLimitRuleMember = memberLimitRuleMemberQuery[0];
                            // An automatic reset always does both the financial and the counter
                            // reset: the initial allowance comes from the profile, with a null
                            // value becoming 0, and the additional allowance fields are not set.
                            memberLimitRuleMember.InitialBW = memberLimitRuleProfile.InitialBW ?? 0;
                            memberLimitRuleMember.InitialColor = memberLimitRuleProfile.InitialColor ?? 0;

                            //physical page count only
                            memberLimitRuleMember.CurrentBW = 0;
                            // The counters are zeroed just as the All option does in
                            // ResetMemberBalances.
                            memberLimitRuleMember.CurrentColor = 0;
                            memberLimitRuleMember.CurrentPageCount = 0;
                            memberLimitRuleMember.CurrentAdditionalBW = 0;
                            memberLimitRuleMember.CurrentAdditionalColor = 0;
                            memberLimitRuleMember.LastBalanceReset = System.DateTime.Now;

                            //update
                            memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMember);
                        }
                    }
                    else
                    {
                        // A profile without a group resets only existing member rows with its
                        // ProfileId, and refreshes no usernames.
                        var usersQuery = memberLimitRuleMemberRepo.GetQuery(m => m.ProfileId == memberLimitRuleProfile.ProfileId).ToArray();
                        for (int i = 0; i < usersQuery.Length; i++)
                        {
                            var memberLimitRuleMember = usersQuery[i];

                            //financial and balance reset
                            memberLimitRuleMember.InitialBW = memberLimitRuleProfile.InitialBW ?? 0;
                            memberLimitRuleMember.InitialColor = memberLimitRuleProfile.InitialColor ?? 0;

                            //physical page count only
                            memberLimitRuleMember.CurrentBW = 0;
                            memberLimitRuleMember.CurrentColor = 0;
                            memberLimitRuleMember.CurrentPageCount = 0;
                            memberLimitRuleMember.CurrentAdditionalBW = 0;
                            memberLimitRuleMember.CurrentAdditionalColor = 0;
                            memberLimitRuleMember.LastBalanceReset = System.DateTime.Now;

                            //update
                            memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMember);
                        }
                    }
                }

                // All due profiles are saved together; an exception before this point leaves every
                // profile unsaved.
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Moves all users from one profile to another
        /// </summary>
        public void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModifid)
        {
            // Moves the members of one profile to another, re-basing the group members' allowances
            // and keeping other members' balances.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IRepository<Models.MemberLimitRuleMember> memberLimitRuleMemberRepo = _repositoryFactory.CreateRepository<Models.MemberLimitRuleMember>(unitOfWork);

                //found out if this user profile is using a user group
                Models.MemberLimitRuleProfile[] memberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.ProfileId == currentProfileId).ToArray();
                // A source profile without a MemberLimitRuleProfile has no members to move, and
                // the method returns without saving.
                if (memberLimitRuleProfileQuery.Length == 0)
                    return;

                Models.MemberLimitRuleProfile memberLimitRuleProfile = memberLimitRuleProfileQuery[0];

                //get new profile's balance reset days if applicable
                decimal? initialBw = null;
                decimal? initialColor = null;
                // The source profile's BwResetType is read as a PAMemberLimitResetType to decide
                // where the new allowances come from.
                Models.PAMemberLimitResetType balanceResetType = (Models.PAMemberLimitResetType)memberLimitRuleProfile.BwResetType;
                // With BasedOnUserProfile, the allowances come from the target profile. If the
                // target has no MemberLimitRuleProfile or no allowance, they stay null and the
                // moved group members get zero, as null is read in the other branch.
                if (balanceResetType == Models.PAMemberLimitResetType.BasedOnUserProfile)
                {
                    // With BasedOnUserProfile, the target's allowance is used. For example, a
                    // target InitialBW of 50 gives moved group members InitialBW 50.
                    Models.MemberLimitRuleProfile[] newMemberLimitRuleProfileQuery = _repositoryFactory.CreateRepository<Models.MemberLimitRuleProfile>(unitOfWork).GetQuery(p => p.ProfileId == newProfileId).ToArray();
                    if (newMemberLimitRuleProfileQuery.Length > 0)
                    {
                        Models.MemberLimitRuleProfile newMemberLimitModel = newMemberLimitRuleProfileQuery[0];
                        initialBw = newMemberLimitModel.InitialBW;
                        initialColor = newMemberLimitModel.InitialColor;
                    }
                }
                else
                {
                    // Otherwise the source profile's own allowance is kept, with null becoming 0.
                    initialBw = memberLimitRuleProfile.InitialBW ?? 0;
                    initialColor = memberLimitRuleProfile.InitialColor ?? 0;
                }

                // Only the group branch applies the computed allowances; the other branch changes
                // only ProfileId and LastModifiedBy.
                if (memberLimitRuleProfile.UserGroupId.HasValue)
                {
                    //get user iD's from all user groups
                    Models.UserGroupMembership[] uGQuery = _repositoryFactory.CreateRepository<Models.UserGroupMembership>(unitOfWork).GetQuery(ug => ug.GroupId == memberLimitRuleProfile.UserGroupId).ToArray();
                    for (int i = 0; i < uGQuery.Length; i++)
                    {
                        Models.UserGroupMembership ugMember = uGQuery[i];
                        // The membership username is upper-cased before it is copied onto the
                        // member row below.
                        ugMember.Username = ugMember.Username.ToUpper(); //force caps

                        // The member row is found by UserId alone, as in the reset methods.
                        Models.MemberLimitRuleMember[] memberLimitRuleMemberQuery = memberLimitRuleMemberRepo.GetQuery(m => m.UserId == ugMember.UserId).ToArray();
                        
                        if (memberLimitRuleMemberQuery.Length == 0)
                        {
                            //create new
                            Models.MemberLimitRuleMember newMemberLimitRuleMember = new Models.MemberLimitRuleMember();
                            newMemberLimitRuleMember.UserId = ugMember.UserId;
                            // A row created here first takes the source profile's id, which is
                            // replaced with newProfileId just below.
                            newMemberLimitRuleMember.ProfileId = memberLimitRuleProfile.ProfileId;
                            newMemberLimitRuleMember.CurrentBW = 0;
                            newMemberLimitRuleMember.CurrentColor = 0;
                            newMemberLimitRuleMember.CurrentPageCount = 0;
                            newMemberLimitRuleMember.InitialBW = 0;
                            newMemberLimitRuleMember.InitialColor = 0;
                            memberLimitRuleMemberRepo.AddOrUpdate(newMemberLimitRuleMember);

                            memberLimitRuleMemberQuery = new Models.MemberLimitRuleMember[] { newMemberLimitRuleMember };
                        }

                        //update
                        Models.MemberLimitRuleMember memberLimitRuleMember = memberLimitRuleMemberQuery[0];
                        // Each group member's row is re-pointed to the new profile and given fresh
                        // allowances. The additional allowances are cleared.
                        memberLimitRuleMember.ProfileId = newProfileId;
                        // The null checks here cover the BasedOnUserProfile case where the target
                        // has no rule profile or no allowance.
                        memberLimitRuleMember.InitialBW = initialBw ?? 0;
                        memberLimitRuleMember.InitialColor = initialColor ?? 0;
                        memberLimitRuleMember.InitialAdditionalBW = 0;
                        memberLimitRuleMember.InitialAdditionalColor = 0;
                        memberLimitRuleMember.Username = ugMember.Username;
                        memberLimitRuleMember.LastModifiedBy = userModifid;

                        //reset bw
                        memberLimitRuleMember.CurrentBW = 0;
                        // Usage counters are zeroed and LastBalanceReset is stamped, so moved
                        // group members start over in the new profile.
                        memberLimitRuleMember.CurrentColor = 0;
                        memberLimitRuleMember.CurrentPageCount = 0;
                        memberLimitRuleMember.CurrentAdditionalBW = 0;
                        memberLimitRuleMember.CurrentAdditionalColor = 0;
                        memberLimitRuleMember.LastBalanceReset = System.DateTime.Now;

                        memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMember);
                    }
                }
                else
                {
                    // Rows are loaded by the source profile id, so only members directly tied to
                    // it move, with their balances and counters unchanged.
                    var members = memberLimitRuleMemberRepo.GetQuery(m => m.ProfileId == currentProfileId).ToArray();
                    for (int i = 0; i < members.Length; i++)
                    {
                        Models.MemberLimitRuleMember memberLimitRuleMember = members[i];
                        // Only the profile link and the modifier change for these rows.
                        memberLimitRuleMember.ProfileId = newProfileId;
                        memberLimitRuleMember.LastModifiedBy = userModifid;
                        memberLimitRuleMemberRepo.AddOrUpdate(memberLimitRuleMember);
                    }
                }

                // All moved rows are committed in one save.
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Checks for user profile duplicates
        /// </summary>
        public bool CheckDuplicateName(string name, int id)
        {
            // Runs in its own read-only unit of work, separate from any unit a caller has open.
            using (var unitOfWork = _unitOfWorkFactory.CreateReadonlyUnitOfWork())
            {
                IRepository<Models.UserProfile> userProfileRepo = _repositoryFactory.CreateRepository<Models.UserProfile>(unitOfWork);

                // A null name is compared as an empty string.
                string compareName = name ?? "";
                // An id of 0 checks against all profiles; any other id excludes that profile, so a
                // record is never a duplicate of itself.
                if (id == 0)
                    return userProfileRepo.GetQuery(u => u.Name == compareName).Any();
                else
                    return userProfileRepo.GetQuery(u => u.Name == compareName && u.Id != id).Any();
            }
        }
    }
}
