using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The embedded profiles (table CopierProfile, through the copier profile repository: a
    /// profile's type, name and serialized configuration, as EmbeddedProfile.ToProfile gives them),
    /// written from the admin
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

            var profile = toCreate.ToProfile();
            Profiles(repo => { repo.Create(profile); return profile; });
            toCreate.CopierProfileId = profile.CopierProfileId;
            if (assignToDeviceId > 0)
                Copiers(repo => { repo.ChangeProfile(assignToDeviceId, profile.CopierProfileId); return true; });
            result.SavedId = toCreate.CopierProfileId;
            return result;
        }

        public ValidateResult UpdateProfile(EmbeddedProfile toUpdate)
        {
            var result = ValidateProfile(toUpdate, toUpdate.CopierProfileId);
            if (!result.Success)
                return result;

            if (Profiles(repo => repo.GetById(toUpdate.CopierProfileId)) == null)
            {
                result.AddError("Not found");
                return result;
            }
            var updated = toUpdate.ToProfile();
            updated.CopierProfileId = toUpdate.CopierProfileId;
            Profiles(repo =>
            {
                repo.Update(updated);
                repo.UpdateConfiguration(updated.CopierProfileId, updated.Config);
                return true;
            });
            return result;
        }

        public ValidateResult DeleteProfile(int profileId)
        {
            var result = new ValidateResult();
            if (Profiles(repo => repo.GetById(profileId)) == null)
            {
                result.AddError("Not found");
                return result;
            }
            if (Copiers(repo => repo.ListEmbeddedForProfile(profileId)).Any())
            {
                result.AddError("Copier Profile cannot be deleted as there are active copiers assigned to it.", "Profile");
                return result;
            }
            Profiles(repo => { repo.Delete(profileId); return true; });
            return result;
        }

        public List<CopierProfileListItem> GetProfileListItems()
        {
            return Profiles(repo => repo.ListItemsForEmbedded());
        }

        public List<CopierProfileListItem> GetProfileListItems(PACopierType type)
        {
            return Profiles(repo => repo.ListItemsForType(type));
        }

        /// <summary>
        /// The profile with this id, read back as its type's profile; null when there is none.
        /// </summary>
        public EmbeddedProfile GetProfile(int profileId)
        {
            var profile = Profiles(repo => repo.GetById(profileId));
            return profile == null ? null : EmbeddedProfile.Create(profile);
        }

        /// <summary>
        /// Reads (or changes and saves) the profiles through their repository in one unit of work.
        /// </summary>
        private T Profiles<T>(System.Func<ICopierProfileRepository, T> use)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, use);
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

            var name = profile.Name.ToLower();
            if (Profiles(repo => repo.ListForEmbedded()).Any(p => p.CopierProfileId != ownId && (p.Name ?? "").ToLower() == name))
                result.AddError("A profile with this name already exists.", "Name");
            return result;
        }
    }
}
