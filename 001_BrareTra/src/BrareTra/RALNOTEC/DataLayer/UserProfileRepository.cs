/*
 * Loads and saves user profiles. Reads go through the context's UserProfiles set and eagerly load
 * the same seven permission and price-profile paths. Writes run named SQL from BuiltInQueries
 * through Context.ExecuteQuery, driven by dictionaries of named parameters. Create and Update
 * first write the profile row, then one global-permission row per Permission in the context, then
 * pass the price profile's overrides back through its Add and Remove methods. Delete moves users
 * and groups to profile 1 before removing the row, and SetDefault clears the default before
 * setting a new one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using System.Web.Helpers;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Implemetation of the <see cref="IUserProfileRepository"/> interface used to get information about braretra userProfile settings.
    /// </summary>
    internal class UserProfileRepository : BasicRulesRepository<UserProfile>, IUserProfileRepository
    {
        /// <summary>
        /// proivde a static instance of the repository
        /// </summary>
        internal static UserProfileRepository instance;

        /// <inheritdoc />
        public UserProfile Get(int profileId, bool deepLoad = false)
        {
            // An id of 0 returns null without touching the database.
            if (profileId == 0)
            {
                return null;
            }
            // The Include paths load the permissions and the price profile with its label,
            // quota-group overrides, size and color overrides, and discount routes in the same
            // query, so callers can walk them without further loads. SingleOrDefault gives null
            // when no row has this id and throws if more than one matches.
            return Context.UserProfiles
                .Include("GlobalPermissions.GlobalOverride")
                .Include("GlobalPermissions.Permission")
                .Include("PriceProfile.PriceProfileLabel")
                .Include("PriceProfile.PriceProfileQuotaGroup.Overrides")
                .Include("PriceProfile.PriceProfileSizeOverrides")
                .Include("PriceProfile.PriceProfileColorOverrides")
                .Include("PriceProfile.PriceProfileDiscountRoute.DiscountRoute.Discount")
                .SingleOrDefault(f => f.Id == profileId);
        }

        /// <inheritdoc />
        public UserProfile GetDefault(bool deepLoad = false)
        {
            // Matches on the IsDefault flag rather than an id. No flagged profile gives null, and
            // two or more flagged rows make SingleOrDefault throw. SetDefault runs its reset query
            // before flagging a new profile.
            return Context.UserProfiles
                .Include("GlobalPermissions.GlobalOverride")
                .Include("GlobalPermissions.Permission")
                .Include("PriceProfile.PriceProfileLabel")
                .Include("PriceProfile.PriceProfileQuotaGroup.Overrides")
                .Include("PriceProfile.PriceProfileSizeOverrides")
                .Include("PriceProfile.PriceProfileColorOverrides")
                .Include("PriceProfile.PriceProfileDiscountRoute.DiscountRoute.Discount")
                .SingleOrDefault(f => f.IsDefault);
        }

        /// <inheritdoc />
        public UserProfile GetForUser(int userId, bool deepLoad = false)
        {
            // Reads only the user's profile foreign key with raw parameterised SQL. It is typed
            // int? so that a missing user (no row, so FirstOrDefault gives null) and a user whose
            // UserProfile_Id is NULL both take the null branch below.
            var casting = Context.Database.SqlQuery<int?>("SELECT UserProfile_Id FROM [User] where Id = @id", new SqlParameter("@id", userId)).FirstOrDefault();
            if (casting == null)
            {
                return null;
            }
            // Copied into a plain int so the lambda below compares against a simple value.
            var value = (int) casting;
            return Context.UserProfiles
                .Include("GlobalPermissions.GlobalOverride")
                .Include("GlobalPermissions.Permission")
                .Include("PriceProfile.PriceProfileLabel")
                .Include("PriceProfile.PriceProfileQuotaGroup.Overrides")
                .Include("PriceProfile.PriceProfileSizeOverrides")
                .Include("PriceProfile.PriceProfileColorOverrides")
                .Include("PriceProfile.PriceProfileDiscountRoute.DiscountRoute.Discount")
                .SingleOrDefault(f => f.Id == value);
        }

        /// <inheritdoc />
        public List<UserProfile> ListAll()
        {
            // Loads every profile with all seven include paths into memory in one list.
            return Context.UserProfiles
                .Include("GlobalPermissions.GlobalOverride")
                .Include("GlobalPermissions.Permission")
                .Include("PriceProfile.PriceProfileLabel")
                .Include("PriceProfile.PriceProfileQuotaGroup.Overrides")
                .Include("PriceProfile.PriceProfileSizeOverrides")
                .Include("PriceProfile.PriceProfileColorOverrides")
                .Include("PriceProfile.PriceProfileDiscountRoute.DiscountRoute.Discount")
                .ToList();
        }

        /// <inheritdoc />
        public List<UserProfile> ListRequiringReset()
        {
            // Keeps profiles whose reset date may be customised, or the default profile when its
            // date is overridable, and only when that date is already past. Example: IsDefault
            // true, AllowanceDateCustomizable false, AllowanceDateOverridable true and
            // AllowanceReset yesterday is listed, but the same profile with a reset date tomorrow
            // is not. DateTime.Now is the server's local time.
            return Context.UserProfiles
                .Include("GlobalPermissions.GlobalOverride")
                .Include("GlobalPermissions.Permission")
                .Include("PriceProfile.PriceProfileLabel")
                .Include("PriceProfile.PriceProfileQuotaGroup.Overrides")
                .Include("PriceProfile.PriceProfileSizeOverrides")
                .Include("PriceProfile.PriceProfileColorOverrides")
                .Include("PriceProfile.PriceProfileDiscountRoute.DiscountRoute.Discount")
                .Where(userProfile =>
                    (userProfile.AllowanceDateCustomizable || (userProfile.IsDefault && userProfile.AllowanceDateOverridable)) && userProfile.AllowanceDateReset < DateTime.Now
                    ).ToList();
        }

        /// <inheritdoc />
        public void Create(UserProfile toCreate)
        {
            // The keys are the parameter names used by INSERT_USERPROFILE, so renaming one here
            // breaks the binding. Create sends no Id because the query produces it.
            var dict = new Dictionary<string, object>
            {
                {"name", toCreate.Name},
                {"description", toCreate.Description},
                {"fk_trackOptionIsDefault", toCreate.IsDefault},
                {"fk_trackOption", toCreate.TrackOption},
                {"fk_trackOptionCustomizable", toCreate.TrackOptionCustomizable},
                {"fk_trackOptionOverridable", toCreate.TrackOptionOverridable},
                {"fk_trackOptionParent", toCreate.ParentProfileId },
                {"fk_ParentAllowed", toCreate.ParentProfileAllowed},
                {"fk_allowanceIsDefault", toCreate.AllowanceIsDefault},
                {"fk_allowance", toCreate.Allowance},
                {"fk_allowanceCustomizable", toCreate.AllowanceCustomizable},
                {"fk_allowanceOverridable", toCreate.AllowanceOverridable},
                {"fk_allowanceResetDate", toCreate.AllowanceReset},
                {"fk_allowanceResetDateIsDefault", toCreate.AllowanceDateIsDefault},
                {"fk_allowanceResetDateCustomizable", toCreate.AllowanceDateCustomizable},
                {"fk_allowanceResetDateOverridable", toCreate.AllowanceDateOverridable},
                {"fk_pagePriceProfileId", toCreate.PriceProfileId },
                {"fk_pagePriceProfileIsDefault", toCreate.PriceProfileIsDefault},
                {"fk_pagePriceProfileCustomizable", toCreate.PriceProfileCustomizable},
                {"fk_pagePriceProfileOverridable", toCreate.PriceProfileOverridable},
                {"fk_pagePriceProfileCentsToCredits", toCreate.PriceProfileCtoC},
                {"fk_pagePriceProfileCentsToCreditsIsDefault", toCreate.PriceProfileCtoCIsDefault},
                {"fk_pagePriceProfileCentsToCreditsCustomizable", toCreate.PriceProfileCtoCCustomizable },
                {"fk_pagePriceProfileCentsToCreditsOverridable", toCreate.PriceProfileCtoCOverridable},
                {"fk_pagePriceProfileDefaultColor", toCreate.PriceProfileDefaultColorMode},
                {"fk_pagePriceProfileDefaultSize", toCreate.PriceProfileDefaultSize},
                {"resetCredit", toCreate.ResetAllowanceOnChange},
                {"resetLogin", toCreate.ResetAllowanceOnLogin},
                {"fk_resetOverride", toCreate.ResetOverridable},
                { "isDefault", toCreate.IsDefault}
            };

            // Null properties become DBNull.Value, because a SqlParameter whose Value is null is
            // not sent at all and the query would fail for a missing parameter. Single() requires
            // the insert to return exactly one int, the new id.
            var query = Context.Database.SqlQuery<int>(BuiltInQueries.INSERT_USERPROFILE, dict.Select(p => new SqlParameter(p.Key, p.Value ?? DBNull.Value)).ToArray<object>()).Single();
            var id = int.Parse(query.ToString());
            // The new id is written back onto the object so the caller sees it and the permission
            // rows below can reference it.
            toCreate.Id = id;

            var webSecurity = new WebSecurity();
            // Writes one row per Permission in the context, pairing this profile's id with that
            // permission's id. Looking up GlobalPermissions by perm.Id means the object must hold
            // an entry for every permission known to the database.
            foreach (var perm in Context.Permissions)
            {
                var parameters = new Dictionary<string, object>();

                parameters.Add("userProfileId", id);
                parameters.Add("fk_globalPermissionId", perm.Id);
                // The display value is computed by WebSecurity from the profile and permission,
                // not copied from the object.
                parameters.Add("display", webSecurity.HasUserProfilePermission(toCreate, perm));
                parameters.Add("fk_globalPermissionIsDefault", toCreate.GlobalPermissions[perm.Id].IsDefault);
                parameters.Add("fk_globalPermissionOverridable", toCreate.GlobalPermissions[perm.Id].Overridable);

                Context.ExecuteQuery(BuiltInQueries.INSERT_USERPROFILE_GLOBALPERMISSION, parameters);
            }

            // Each size, color and discount route already on the object's price profile is passed
            // through the price profile's Add method once the profile row exists. Quota groups are
            // handled only in Update.
            foreach (var priceProfileSizeOverride in toCreate.PriceProfile.PriceProfileSizeOverrides.Select(o => o.PaperSize))
            {
                toCreate.PriceProfile.AddSizeOverride(priceProfileSizeOverride);
            }
            foreach (var priceProfileColorOverride in toCreate.PriceProfile.PriceProfileColorOverrides.Select(o => o.ColorMode))
            {
                toCreate.PriceProfile.AddColorOverride(priceProfileColorOverride);
            }
            foreach (var priceProfileDiscountRoute in toCreate.PriceProfile.PriceProfileDiscountRoute)
            {
                toCreate.PriceProfile.AddDiscountRouteOverride(priceProfileDiscountRoute.DiscountRoute);
            }
        }

        /// <inheritdoc />
        public void Update(UserProfile toUpdate)
        {
            // Uses the same parameter names as Create, plus Id for the row being changed.
            var dict = new Dictionary<string, object>
            {
                {"name", toUpdate.Name},
                {"description", toUpdate.Description},
                {"fk_trackOptionIsDefault", toUpdate.IsDefault},
                {"fk_trackOption", toUpdate.TrackOption},
                {"fk_trackOptionCustomizable", toUpdate.TrackOptionCustomizable},
                {"fk_trackOptionOverridable", toUpdate.TrackOptionOverridable},
                {"fk_trackOptionParent", toUpdate.ParentProfileId },
                {"fk_ParentAllowed", toUpdate.ParentProfileAllowed},
                {"fk_allowanceIsDefault", toUpdate.AllowanceIsDefault},
                {"fk_allowance", toUpdate.Allowance},
                {"fk_allowanceCustomizable", toUpdate.AllowanceCustomizable},
                {"fk_allowanceOverridable", toUpdate.AllowanceOverridable},
                {"fk_allowanceResetDate", toUpdate.AllowanceReset},
                {"fk_allowanceResetDateIsDefault", toUpdate.AllowanceDateIsDefault},
                {"fk_allowanceResetDateCustomizable", toUpdate.AllowanceDateCustomizable},
                {"fk_allowanceResetDateOverridable", toUpdate.AllowanceDateOverridable},
                {"fk_pagePriceProfileId", toUpdate.PriceProfileId },
                {"fk_pagePriceProfileIsDefault", toUpdate.PriceProfileIsDefault},
                {"fk_pagePriceProfileCustomizable", toUpdate.PriceProfileCustomizable},
                {"fk_pagePriceProfileOverridable", toUpdate.PriceProfileOverridable},
                {"fk_pagePriceProfileCentsToCredits", toUpdate.PriceProfileCtoC},
                {"fk_pagePriceProfileCentsToCreditsIsDefault", toUpdate.PriceProfileCtoCIsDefault},
                {"fk_pagePriceProfileCentsToCreditsCustomizable", toUpdate.PriceProfileCtoCCustomizable},
                {"fk_pagePriceProfileCentsToCreditsOverridable", toUpdate.PriceProfileCtoCOverridable},
                {"fk_pagePriceProfileDefaultColor", toUpdate.PriceProfileDefaultColorMode},
                {"fk_pagePriceProfileDefaultSize", toUpdate.PriceProfileDefaultSize},
                {"resetCredit", toUpdate.ResetAllowanceOnChange},
                {"resetLogin", toUpdate.ResetAllowanceOnLogin},
                {"fk_resetOverride", toUpdate.ResetOverridable},
                {"isDefault", toUpdate.IsDefault}, 
                {"Id", toUpdate.Id}
            };


            // The update does not return an id, so nothing is written back to the object.
            Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE, dict);

            var webSecurity = new WebSecurity();
            // Runs one permission update per Permission in the context, with values built the same
            // way as in Create.
            foreach (var perm in Context.Permissions)
            {
                var parameters = new Dictionary<string, object>();

                parameters.Add("userProfileId", toUpdate.Id);
                parameters.Add("fk_globalPermissionId", perm.Id);
                parameters.Add("display", webSecurity.HasUserProfilePermission(toUpdate, perm));
                parameters.Add("fk_globalPermissionIsDefault", toUpdate.GlobalPermissions[perm.Id].IsDefault);
                parameters.Add("fk_globalPermissionOverridable", toUpdate.GlobalPermissions[perm.Id].Overridable);

                Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE_GLOBALPERMISSION, parameters);

            }

            // Reads the color, quota-group, size and discount-route entries stored for this price
            // profile and removes each one. ToList materialises each set before the loop, so the
            // query is finished before any removal runs.
            foreach (var colorOverride in Context.PriceProfileColorOverrides.Where(po => po.PriceProfileId == toUpdate.PriceProfileId).Select(p => p.ColorMode).ToList())
            {
                toUpdate.PriceProfile.RemoveColorOverride(colorOverride);
            }
            foreach (var quotaGroup in Context.PriceProfileQuotaGroups.Where(po => po.PriceProfileId == toUpdate.PriceProfileId).Select(p => p.QuotaGroup).ToList())
            {
                toUpdate.PriceProfile.RemoveQuotaGroup(quotaGroup);
            }
            foreach (var sizeOverride in Context.PriceProfileSizeOverrides.Where(po => po.PriceProfileId == toUpdate.PriceProfileId).Select(p => p.PaperSize).ToList())
            {
                toUpdate.PriceProfile.RemoveSizeOverride(sizeOverride);
            }

            foreach (var discountRoute in Context.PriceProfileDiscountRoutes.Where(po => po.PriceProfileId == toUpdate.PriceProfileId).Select(p => p.DiscountRoute).ToList())
            {
                toUpdate.PriceProfile.RemoveDiscountRouteOverride(discountRoute);
            }


            // The re-adds from the object run after all removals. The net effect is that the
            // stored overrides are replaced by the object's set; reversing the order would let the
            // removals wipe out what was just added.
            foreach (var priceProfileColorOverride in toUpdate.PriceProfile.PriceProfileColorOverrides.Select(o => o.ColorMode))
            {
                toUpdate.PriceProfile.AddColorOverride(priceProfileColorOverride);
            }
            foreach (var priceProfileQuotaGroup in toUpdate.PriceProfile.PriceProfileQuotaGroup)
            {
                toUpdate.PriceProfile.AddQuotaGroup(priceProfileQuotaGroup.QuotaGroup);
            }
            foreach (var priceProfileSizeOverride in toUpdate.PriceProfile.PriceProfileSizeOverrides.Select(o => o.PaperSize))
            {
                toUpdate.PriceProfile.AddSizeOverride(priceProfileSizeOverride);
            }
            foreach (var priceProfileDiscountRoute in toUpdate.PriceProfile.PriceProfileDiscountRoute)
            {
                toUpdate.PriceProfile.AddDiscountRouteOverride(priceProfileDiscountRoute.DiscountRoute);
            }
        }

        /// <inheritdoc />
        public void UpdateAllTrackOption(PATrackOption from, PATrackOption to)
        {
            // Each matching profile is changed in memory and gets its own UPDATE. Three profiles
            // on the old option mean three queries.
            foreach (var profile in Context.UserProfiles.Where(prof => prof.TrackOption == from))
            {
                profile.TrackOption = to;
                var dict = new Dictionary<string, object>
                {
                    {"fk_trackOption", to},
                    {"Id", profile.Id}
                };

                Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE_TRACKOPTION, dict);
            }
        }

        /// <inheritdoc />
        public void UpdateAllowanceResetDate(int profileId, DateTime? resetWhen)
        {
            // Find returns null for an unknown id, and the next line then throws
            // NullReferenceException before any SQL runs.
            var profile = Context.UserProfiles.Find(profileId);

            profile.AllowanceReset = resetWhen;
            // The in-memory entity and the database row are both given the new date. A null
            // resetWhen clears the date, and such a profile is then never returned by
            // ListRequiringReset.
            Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE_ALLOWANCERESETDATE, new Dictionary<string, object>() { { "@reset", resetWhen }, { "@Id", profileId } });
        }

        
        /// <inheritdoc />
        public void Delete(int profileId)
        {
            // Users and groups still on the deleted profile are first pointed at profile 1, so
            // none of them refers to the row when DELETE_USERPROFILE runs. The delete therefore
            // has to stay last.
            const int DEFAULT_PROFILE = 1;
            Context.ExecuteQuery(BuiltInQueries.UPDATE_USER_SET_USERPROFILE_TO, new Dictionary<string, object>() { { "@userProfileId", DEFAULT_PROFILE }, { "@deletedId", profileId } });
            Context.ExecuteQuery(BuiltInQueries.UPDATE_GROUP_SET_USERPROFILE_TO, new Dictionary<string, object>() { { "@userProfileId", DEFAULT_PROFILE }, { "@deletedId", profileId } });
            Context.ExecuteQuery(BuiltInQueries.DELETE_USERPROFILE, new Dictionary<string, object>() { { "@id", profileId } });
        }

        /// <inheritdoc />
        public void SetDefault(int userProfileId)
        {
            // The reset query runs before the id check, so passing 0 leaves the default cleared
            // with nothing set in its place, and GetDefault then returns null.
            Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE_RESETDEFAULT);

            if (userProfileId == 0)
            {
                return;
            }

            // A failure while setting the new default is logged as a warning and not rethrown. The
            // reset has already run by then, so the caller is left with no default profile and no
            // exception.
            try
            {
                Context.ExecuteQuery(BuiltInQueries.UPDATE_USERPROFILE_SETDEFAULT, new Dictionary<string, object>() { { "@profileId", userProfileId } });
            }
            catch (Exception ex)
            {
                NlogLogger.LogWarn(ex, "User Profile Not Setting to Default When it should");
            }
        }

        /// <summary>
        /// attempt to count the times a user profile name is bieing used.
        /// </summary>
        /// <param name="name">name to search for</param>
        /// <param name="id">id to filter out, or 0 for none</param>
        /// <returns></returns>
        public int CountNameOccurances(string name, int id)
        { 
            // Counts profiles with this exact name, leaving out the row whose Id equals id.
            // Example: "Staff" on profiles 4 and 7 with id 4 gives 1, and with id 0 gives 2.
            var select = $"select count(Name) FROM UserProfile where Name = @name and Id != @id";
            // A null name is sent as DBNull.Value so the parameter is still supplied to the query.
            var parameters = new object[] { new SqlParameter("@name", (object)name ?? DBNull.Value), new SqlParameter("@id", id) };
            return Context.Database.SqlQuery<int>(select, parameters).Single();
        }

    }
}
