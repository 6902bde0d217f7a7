/*
 * Manages copier devices and the embedded configuration profiles attached to them, reading and
 * writing both through repositories that share one unit of work per call. Each public method
 * creates its own unit of work, gets the repositories it needs bound to that unit, and commits
 * with SaveChanges before returning. Copier data passes through a PA6CommonParser chosen by the
 * copier's type, whose Load and Save produce the EmbeddedCopier that SaveEmbeddedProfile persists.
 * SaveEmbeddedProfile stores a profile, copies its generated id onto the copier's
 * DefaultProfileId, and is shared by the create and update paths for both copiers and profiles.
 * After some updates, the embedded copier repository's cache is cleared for the affected device or
 * profile.
 */
using BrareTra.Common.DataLayer;
using BrareTra.Common.Infrastructure;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.DataLayer.Infrastructure.Repositories;
using BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class EmbeddedService : IEmbeddedService
    {
        private static EmbeddedService _Instance = null;

        /// <summary>
        /// Creates a fresh unit of work for every public call; no unit of work is kept between
        /// calls.
        /// </summary>
        private IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Hands out repositories bound to a given unit of work, so changes made through them in
        /// one call are committed together by that unit's SaveChanges.
        /// </summary>
        private IRepositoryFactory _repositoryFactory;

        public EmbeddedService()
        { }

        public EmbeddedService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Creates the copier if its DeviceId is unknown, otherwise reuses and overwrites the
        /// stored one, then runs the input through the type's parser and persists the resulting
        /// profile.
        /// </summary>
        public ValidateResult CreateEmbedded(EmbeddedCopier toCreate)
        {
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                // Type and id come from CopierForAddEdit, so that part must be set;
                // GetOrCreateCopier adds a copier when none with this DeviceId exists.
                Copier newCopier = GetOrCreateCopier(_repositoryFactory.GetCopierRepository(work), toCreate.CopierForAddEdit.TypeId, toCreate.CopierForAddEdit.DeviceId);
                newCopier.Name = toCreate.CopierForAddEdit.Name;
                newCopier.DefaultProfileId = toCreate.CopierForAddEdit.DefaultProfileId;
                // The parser is picked from the stored copier's TypeId, which for an existing
                // copier is the stored type rather than the one passed in.
                PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(newCopier));
                // Arguments are evaluated before the assignment, so both Load and the
                // CommonProfile argument see the caller's original object; that CommonProfile,
                // when not null, is the profile that gets stored.
                toCreate = SaveEmbeddedProfile(work, copierParser.Load(toCreate), toCreate.CommonProfile);
                // Commits the name and default-profile changes; SaveEmbeddedProfile has already
                // committed twice inside the same unit of work.
                work.SaveChanges();
                                
                return new ValidateResult(true);
            }
        }

        /// <summary>
        /// Returns false when the input or its CopierForAddEdit is null, when no copier has that
        /// DeviceId, or when the loaded data names a profile id that is not stored; otherwise saves
        /// copier and profile and clears the device's cache.
        /// </summary>
        public ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate)
        {
            if (toUpdate == null)
                return new ValidateResult(false);
           
            if (toUpdate.CopierForAddEdit != null)
            {
                using (IUnitOfWork work = _unitOfWorkFactory.Create())
                {
                    ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                    Copier copier = copierRepo.GetById(toUpdate.CopierForAddEdit.DeviceId);
                    if (copier == null)
                        return new ValidateResult(false);

                    copier.Name = toUpdate.CopierForAddEdit.Name;
                    copier.DefaultProfileId = toUpdate.CopierForAddEdit.DefaultProfileId;
                    PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(copier));
                    // The loaded result, not toUpdate, decides which branch runs and is what gets
                    // saved.
                    EmbeddedCopier embedded = copierParser.Load(toUpdate);
                    EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);

                    // Without a profile in the loaded data, SaveEmbeddedProfile builds a new one,
                    // so this path adds a profile and points the copier's DefaultProfileId at it.
                    if (embedded.CommonProfile == null)
                        toUpdate = SaveEmbeddedProfile(work, copierParser.Save(embedded));
                    else
                    {
                        // This branch only updates a profile already stored under the id; an
                        // unknown id returns false instead of creating one.
                        EmbeddedProfile existingProfile = profileRepo.GetById(embedded.CommonProfile.ProfileId);
                        if (existingProfile != null)
                        {
                            toUpdate = SaveEmbeddedProfile(work, copierParser.Save(embedded), embedded.CommonProfile);
                        }
                        else
                            return new ValidateResult(false);
                    }
                    work.SaveChanges();
                    // Cleared after the commit, using the DeviceId of the object
                    // SaveEmbeddedProfile returned.
                    _repositoryFactory.GetEmbeddedCopierRepository().ClearEmbeddedCache(toUpdate.CopierForAddEdit.DeviceId);
                    return new ValidateResult(true);
                }
                                
            }

            // Reached only when CopierForAddEdit is null.
            return new ValidateResult(false);
        }

        // Copiers

        public EmbeddedCopier GetEmbedded(int deviceId)
        {
            // Returns null when no copier has this id; otherwise the copier's type selects the
            // parser that fills the result.
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                Copier copier = copierRepo.GetById(deviceId);
                if (copier != null)
                {
                    var copierParser = GetCopierParser(ToEmbeddedCopier(copier));
                    // Load gets an empty EmbeddedCopier, so the result's content comes from the
                    // parser built for this copier's type.
                    return copierParser.Load(new EmbeddedCopier());
                }
            }
            return null;
        }

        public EmbeddedCopier GetEmbedded(PACopierType type, string copierKey)
        {
            
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                if (copierKey != null && copierKey != "")
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the queue record and, when it carries a release copier key, delegates to
        /// GetEmbedded with the stored type and key; a missing record or a null or empty key gives
        /// null.
        /// </summary>
        public EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId)
        {
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                IDeviceQueueDataRepository queueDataRepo = _repositoryFactory.GetDeviceQueueDataRepository(work);
                DeviceQueueData queueData = queueDataRepo.GetById(queueId);
                if (queueData != null)
                {
                    if (queueData.ReleaseCopierKey == null || queueData.ReleaseCopierKey == "")
                    {
                        return null;
                    }
                    else
                    {
                        // GetEmbedded opens its own unit of work while this one is still open.
                        return GetEmbedded(queueData.ReleaseCopierType, queueData.ReleaseCopierKey);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Collects every copier whose DefaultProfileId equals profileId, ordered by DeviceId, and
        /// loads each one; an unmatched id gives an empty list.
        /// </summary>
        public List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId)
        {
            List<EmbeddedCopier> copierList = new List<EmbeddedCopier>();
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                List<Copier> copiers = copierRepo.GetAll(Copier => (Copier.DefaultProfileId == profileId)).OrderBy(Copier => Copier.DeviceId).ToList();
                if (copiers != null)
                {
                    foreach (Copier copier in copiers)
                    {
                        // A parser is built per copier from that copier's own TypeId.
                        var copierParser = GetCopierParser(ToEmbeddedCopier(copier));
                        copierList.Add(copierParser.Load(new EmbeddedCopier()));
                    }
                }
            }
            return copierList;
        }

        /// <summary>
        /// Lists copiers with a non-null TypeId, ordered by DeviceId, as CopierListItem values;
        /// copiers without a type are left out.
        /// </summary>
        public List<CopierListItem> GetEmbeddedListItems()
        {
            List<CopierListItem> items = new List<CopierListItem>();
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                var copiers = copierRepo.GetAll(Copier => Copier.TypeId != null).OrderBy(Copier => Copier.DeviceId).ToList();
                foreach (var copier in copiers)
                {
                    items.Add(new CopierListItem(copier));                
                }                
            }
            return items;
        }

        /// <summary>
        /// Deletes the copier with this id and also its default profile when one is assigned and
        /// stored; an unknown device id gives false.
        /// </summary>
        public ValidateResult DeleteEmbedded(int deviceId)
        {
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                Copier copier = copierRepo.GetById(deviceId);
                if (copier != null)
                {
                    // Zero is treated as no profile assigned, so no profile lookup is made.
                    if (copier.DefaultProfileId != 0)
                    {
                        EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                        EmbeddedProfile profile = profileRepo.GetById(copier.DefaultProfileId.ToString());
                        if (profile != null)
                            profileRepo.Delete(profile);
                    }

                    // Both deletes are committed by the single SaveChanges that follows.
                    copierRepo.Delete(copier);
                    work.SaveChanges();
                    return new ValidateResult();
                }                
            }
            return new ValidateResult(false);
        }

        

        // Profiles

        public ValidateResult CreateProfile(EmbeddedProfile toCreate, int assignToDeviceId = 0)
        {
            // Adds an empty profile holding only TypeId and commits it first, so the repository
            // assigns the ProfileId the rest of the method copies onto toCreate; null input
            // returns false.
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                if (toCreate != null)
                {
                    EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                    ICopierRepository deviceRepo = _repositoryFactory.GetCopierRepository(work);
                    EmbeddedProfile newProfile = new EmbeddedProfile();
                    newProfile.TypeId = toCreate.TypeId;
                    newProfile = profileRepo.Add(newProfile);
                    work.SaveChanges();
                                        
                    // From here toCreate carries the generated id, so SaveEmbeddedProfile and the
                    // later Update work on that new record.
                    toCreate.ProfileId = newProfile.ProfileId;
                    // HP builds its parser from a copier constructed with the HP type; other types
                    // use toCreate.TypeId directly, and the remaining steps of both branches are
                    // the same.
                    if (toCreate.TypeId == PACopierType.HP)
                    {
                        PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(new Copier((int)PACopierType.HP)));
                        // Save receives the profile with no copier; SaveEmbeddedProfile reads
                        // CopierForAddEdit.DeviceId from Save's result and returns null when no
                        // stored copier matches it.
                        EmbeddedCopier copierAndProfile = SaveEmbeddedProfile(work, copierParser.Save(new EmbeddedCopier(null, toCreate)));
                        if (copierAndProfile != null)
                        {
                            // toCreate becomes the stored profile, taking the ConfigJson produced
                            // by the save.
                            newProfile = toCreate;
                            newProfile.ConfigJson = copierAndProfile.CommonProfile.ConfigJson;
                            profileRepo.Update(newProfile);
                            // The default of 0 leaves the profile unattached; a device id that is
                            // not found is ignored.
                            if (assignToDeviceId != 0)
                            {
                                Copier device = deviceRepo.GetById(assignToDeviceId);
                                if (device != null)
                                {
                                    device.DefaultProfileId = newProfile.ProfileId;
                                }
                            }
                            work.SaveChanges();
                        }
                        // True is returned even when SaveEmbeddedProfile gave null, in which case
                        // only the empty profile from the first commit exists.
                        return new ValidateResult(true);
                    }
                    else
                    {
                        PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(new Copier((int)toCreate.TypeId)));
                        EmbeddedCopier copierAndProfile = SaveEmbeddedProfile(work, copierParser.Save(new EmbeddedCopier(null, toCreate)));
                        if (copierAndProfile != null)
                        {
                            newProfile = toCreate;
                            newProfile.ConfigJson = copierAndProfile.CommonProfile.ConfigJson;
                            profileRepo.Update(newProfile);
                            if (assignToDeviceId != 0)
                            {
                                Copier device = deviceRepo.GetById(assignToDeviceId);
                                if (device != null)
                                {
                                    device.DefaultProfileId = newProfile.ProfileId;
                                }
                            }
                            work.SaveChanges();
                        }
                        return new ValidateResult(true);
                    }
                }
            }
            // Reached only when toCreate is null.
            return new ValidateResult(false);
        }

        /// <summary>
        /// Requires a stored profile with toUpdate.ProfileId, then rebuilds ConfigJson through the
        /// type's parser and writes toUpdate in its place; false only for null input or an unknown
        /// id.
        /// </summary>
        public ValidateResult UpdateProfile(EmbeddedProfile toUpdate)
        {
            if (toUpdate == null)
                return new ValidateResult(false);

            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                EmbeddedProfile profile = profileRepo.GetById(toUpdate.ProfileId);
                if (profile == null)
                    return new ValidateResult(false);
                
                // The HP branch differs from the other only by building its parser from the HP
                // constant and by not clearing copier caches.
                if (toUpdate.TypeId == PACopierType.HP)
                {
                    PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(new Copier((int)PACopierType.HP)));
                    EmbeddedCopier copierAndProfile = SaveEmbeddedProfile(work, copierParser.Save(new EmbeddedCopier(null, toUpdate)));
                    if (copierAndProfile != null)
                    {
                        // The caller's object, not the one read, is what Update receives, with
                        // ConfigJson taken from the save result.
                        profile = toUpdate;
                        profile.ConfigJson = copierAndProfile.CommonProfile.ConfigJson;
                        profileRepo.Update(profile);
                    }
                }
                else
                {
                    PA6CommonParser copierParser = GetCopierParser(ToEmbeddedCopier(new Copier((int)toUpdate.TypeId)));
                    EmbeddedCopier copierAndProfile = SaveEmbeddedProfile(work, copierParser.Save(new EmbeddedCopier(null, toUpdate)));
                    if (copierAndProfile != null)
                    {
                        profile = toUpdate;
                        profile.ConfigJson = copierAndProfile.CommonProfile.ConfigJson;
                        profileRepo.Update(profile);
                    }
                    // Clear copier cache for copiers using this profile
                    IEmbeddedCopierRepository copierRepo = _repositoryFactory.GetEmbeddedCopierRepository();
                    // ToList enumerates the returned sequence so any deferred clearing runs now;
                    // the list itself is discarded.
                    copierRepo.ClearEmbeddedCopierCacheForProfile(toUpdate.ProfileId).ToList();
                }
                work.SaveChanges();
            }
            // Returns true whenever the profile exists, whether or not SaveEmbeddedProfile
            // produced a result.
            return new ValidateResult(true);
        }

        /// <summary>
        /// Deletes only the profile; copiers whose DefaultProfileId points to it keep that id.
        /// </summary>
        public ValidateResult DeleteProfile(int profileId)
        {
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                EmbeddedProfile profile = profileRepo.GetById(profileId.ToString());
                if (profile != null)
                {
                    profileRepo.Delete(profile);
                    work.SaveChanges();
                    return new ValidateResult();
                }                
            }
            return new ValidateResult(false);
        }

        /// <summary>
        /// Returns the repository's result directly, null included, looking it up by the id's
        /// string form.
        /// </summary>
        public EmbeddedProfile GetProfile(int profileId)
        {
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                return profileRepo.GetById(profileId.ToString());
            }            
        }

        /// <summary>
        /// Lists profiles with a non-null TypeId ordered by ProfileId, keeping only id and type in
        /// each item.
        /// </summary>
        public List<CopierProfileListItem> GetProfileListItems()
        {
            List<CopierProfileListItem> items = new List<CopierProfileListItem>();
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                var profiles = profileRepo.GetAll(x => x.TypeId != null).OrderBy(Profile => Profile.ProfileId).ToList();                
                foreach (var profile in profiles)
                {
                    CopierProfileListItem item = new CopierProfileListItem
                    {
                        ProfileId = profile.ProfileId,
                        TypeId = profile.TypeId
                    };
                    items.Add(item);
                }
                return items;
            }
        }

        /// <summary>
        /// Same as the parameterless overload but filtered to one copier type.
        /// </summary>
        public List<CopierProfileListItem> GetProfileListItems(PACopierType type)
        {
            List<CopierProfileListItem> items = new List<CopierProfileListItem>();
            using (IUnitOfWork work = _unitOfWorkFactory.Create())
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                var profiles = profileRepo.GetAll(x => x.TypeId == type).OrderBy(Profile => Profile.ProfileId).ToList();
                foreach (var profile in profiles)
                {
                    CopierProfileListItem item = new CopierProfileListItem
                    {
                        ProfileId = profile.ProfileId,
                        TypeId = profile.TypeId
                    };
                    items.Add(item);
                }
                return items;
            }
        }

        

        // Helper functions

        private Copier GetOrCreateCopier(ICopierRepository copierRepo, int type, int copierId)
        {
            // If the id is not found, a new copier is built with the given type and id and added
            // to the repository.
            Copier copier = copierRepo.GetById(copierId);
            if (copier == null)
            {
                copier = new Copier(type);
                copier.DeviceId = copierId;                
                // The instance returned by Add is what the caller receives and later edits.
                copier = copierRepo.Add(copier);
            }
            return copier;
        }

        /// <summary>
        /// Wraps a copier with no profile so that GetCopierParser can read its TypeId.
        /// </summary>
        private EmbeddedCopier ToEmbeddedCopier(Copier copier)
        {
            return new EmbeddedCopier(copier, null);
        }

        private PA6CommonParser GetCopierParser(EmbeddedCopier embeddedCopier)
        {
            // TypeId is cast straight to PACopierType, so the parser depends only on the copier's
            // stored type number.
            return new PA6CommonParser((PACopierType)embeddedCopier.CopierForAddEdit.TypeId);
        }

        /// <summary>
        /// Persists a profile for the copier named by toCreate.CopierForAddEdit.DeviceId and links
        /// it as that copier's default; returns null when toCreate is null or no such copier
        /// exists, otherwise the same toCreate object.
        /// </summary>
        private EmbeddedCopier SaveEmbeddedProfile(IUnitOfWork work, EmbeddedCopier toCreate, EmbeddedProfile assignProfile = null)
        {
            if (toCreate != null)            
            {
                EmbeddedProfileRepository profileRepo = _repositoryFactory.GetEmbeddedProfileRepository(work);
                EmbeddedProfile profile;
                ICopierRepository copierRepo = _repositoryFactory.GetCopierRepository(work);
                Copier copier = copierRepo.GetById(toCreate.CopierForAddEdit.DeviceId);
                if (copier != null)
                {
                    // Profile choice order is assignProfile if given, else toCreate.CommonProfile,
                    // else a new empty profile; with both null, a blank profile is stored with its
                    // own ConfigJson.
                    if (toCreate.CommonProfile == null)
                        profile = new EmbeddedProfile();
                    else
                        profile = toCreate.CommonProfile;

                    if (assignProfile != null)
                        profile = assignProfile;

                    // The profile's type is always overwritten with the copier's type, whatever
                    // the source object held.
                    profile.TypeId = (PACopierType)copier.TypeId;

                    // The JSON is taken before Add, from CommonProfile when present even if
                    // assignProfile was chosen, and is then set on whatever instance Add returns.
                    string configJson = toCreate.CommonProfile != null ? toCreate.CommonProfile.ConfigJson : profile.ConfigJson;
                    // Add is called for existing and new profiles alike.
                    profile = profileRepo.Add(profile);
                    profile.ConfigJson = configJson;
                    // This commit gives the profile its ProfileId, which the copier needs before
                    // it can point at it; the second commit stores that link.
                    work.SaveChanges();
                    copier.DefaultProfileId = profile.ProfileId;
                    work.SaveChanges();
                    // Writes the id back into the caller's profile object so callers such as
                    // CreateEmbedded see it.
                    if (toCreate.CommonProfile != null)
                        toCreate.CommonProfile.ProfileId = profile.ProfileId;
                    
                    return toCreate;
                }
            }
            return null;
        }
    }
}
