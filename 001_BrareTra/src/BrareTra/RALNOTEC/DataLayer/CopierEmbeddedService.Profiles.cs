using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The embedded profiles on the BrareTra context (table CopierProfile: a profile's type, name and
    /// serialized configuration, as EmbeddedProfile.ToProfile gives them), written from the admin
    /// site's embedded profiles screen. A profile's name is its own: another profile's name is
    /// refused; a profile that copiers use can't be deleted.
    /// </summary>
    public partial class EmbeddedService
    {
        public ValidateResult CreateProfile(EmbeddedProfile toCreate, int assignToDeviceId = 0)
        {
            var result = ValidateProfile(toCreate);
            if (!result.Success)
                return result;

            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var profile = toCreate.ToProfile();
                unitOfWork.DataContext.CopierProfiles.Add(profile);
                unitOfWork.Commit();
                toCreate.CopierProfileId = profile.CopierProfileId;

                var copier = assignToDeviceId > 0 ? unitOfWork.DataContext.Copiers.Find(assignToDeviceId) : null;
                if (copier != null)
                {
                    copier.CopierProfileId = profile.CopierProfileId;
                    unitOfWork.Commit();
                }
            }
            result.SavedId = toCreate.CopierProfileId;
            return result;
        }

        public ValidateResult UpdateProfile(EmbeddedProfile toUpdate)
        {
            var result = ValidateProfile(toUpdate, toUpdate.CopierProfileId);
            if (!result.Success)
                return result;

            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var profile = unitOfWork.DataContext.CopierProfiles.Find(toUpdate.CopierProfileId);
                if (profile == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                var updated = toUpdate.ToProfile();
                profile.Name = updated.Name;
                profile.Config = updated.Config;
                unitOfWork.Commit();
            }
            return result;
        }

        public ValidateResult DeleteProfile(int profileId)
        {
            var result = new ValidateResult();
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var profile = unitOfWork.DataContext.CopierProfiles.Find(profileId);
                if (profile == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                if (unitOfWork.DataContext.Copiers.Any(c => c.CopierProfileId == profileId))
                {
                    result.AddError("Copier Profile cannot be deleted as there are active copiers assigned to it.", "Profile");
                    return result;
                }
                unitOfWork.DataContext.CopierProfiles.Remove(profile);
                unitOfWork.Commit();
            }
            return result;
        }

        public List<CopierProfileListItem> GetProfileListItems()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return ListItems(unitOfWork.DataContext.CopierProfiles);
            }
        }

        public List<CopierProfileListItem> GetProfileListItems(PACopierType type)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return ListItems(unitOfWork.DataContext.CopierProfiles.Where(p => p.CopierType == type));
            }
        }

        /// <summary>
        /// The profile with this id, read back as its type's profile; null when there is none.
        /// </summary>
        public EmbeddedProfile GetProfile(int profileId)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var profile = unitOfWork.DataContext.CopierProfiles.Find(profileId);
                return profile == null ? null : EmbeddedProfile.Create(profile);
            }
        }

        private static List<CopierProfileListItem> ListItems(IQueryable<CopierProfile> profiles)
        {
            return profiles.OrderBy(p => p.Name).Select(p => new CopierProfileListItem
            {
                CopierProfileId = p.CopierProfileId,
                CopierType = p.CopierType,
                Name = p.Name
            }).ToList();
        }

        /// <summary>
        /// The profile's own checks, then its name against the other profiles' (any case).
        /// </summary>
        private ValidateResult ValidateProfile(EmbeddedProfile profile, int ownId = 0)
        {
            var result = profile.Validate();
            result.Merge(profile.Configuration.Validate());
            if (!result.Success)
                return result;

            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var name = profile.Name.ToLower();
                if (unitOfWork.DataContext.CopierProfiles.Any(p => p.CopierProfileId != ownId && p.Name.ToLower() == name))
                    result.AddError("A profile with this name already exists.", "Name");
            }
            return result;
        }
    }
}
