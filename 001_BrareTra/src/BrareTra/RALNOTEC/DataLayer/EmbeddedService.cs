/*
 * Provides create, read, update and delete operations for embedded copier devices and copier
 * profiles, plus bulk disabling of single factor authentication. Each public method opens its own
 * unit of work from the factory, gets a copier repository bound to it, and disposes the unit of
 * work when the using block ends, including on early returns. Model objects are converted to and
 * from repository copier records through PA6CommonParser before writing or after reading. Write
 * operations run a validation step first and return its ValidateResult unchanged when it fails;
 * otherwise they set Success to true after the write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Compilation;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Infrastructure;
using BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public partial class EmbeddedService : IEmbeddedService
    {
        /// <summary>
        /// Every public method uses these two factories together: one to open a unit of work, the
        /// other to build an ICopierRepository scoped to that unit of work.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        private static EmbeddedService _instance;

        /// <summary>
        /// This constructor leaves both factories unset, so only instances built with the other
        /// constructor can run the methods that open a unit of work.
        /// </summary>
        public EmbeddedService()
        {
        }

        public EmbeddedService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        #region Embedded

        /// <summary>
        /// Walks every embedded copier for AccountId and writes back only those that currently have
        /// single factor enabled, after converting each changed device to a copier record.
        /// </summary>
        public ValidateResult DisableSingleFactorAuth()
        {
            // This function should remove single factor auth from all configured devices
            var validateResult = new ValidateResult();
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);
                var devices = copierRepository.GetEmbeddedCopiersForAccount(AccountId); // Get all devices for an account
                if (devices != null)
                {
                    foreach (var device in devices)
                    {
                        if (!device.EnableSingleFactor) continue; // Skip the update if not configured for single factor

                        device.EnableSingleFactor = false;
                        var commonParser = new PA6CommonParser();
                        var embedded = commonParser.EmbeddedToPA6CopierType(device);
                        copierRepository.Update(embedded);
                    }
                }
            }
            // The result reports success whether the device list was null, empty or fully
            // processed, and it never carries validation items.
            validateResult.Success = true;
            return validateResult;
        }

        /// <summary>
        /// Create a new EmbeddedCopier
        /// </summary>
        public ValidateResult CreateEmbedded(EmbeddedCopier toCreate)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // The validator's result replaces the fresh one, so any failure items it added are
                // what the caller receives.
                validateResult = ValidateEmbedded(copierRepository, toCreate);

                // Returning here disposes the unit of work before anything has been written.
                if (!validateResult.Success)
                    return validateResult;

                var commonParser = new PA6CommonParser();
                var embedded = commonParser.EmbeddedToPA6CopierType(toCreate);

                // The id returned by the repository is written back onto the caller's object, so
                // the caller can read the new DeviceId after a successful call.
                toCreate.DeviceId = copierRepository.Create(embedded);
            }

            validateResult.Success = true;

            return validateResult;
        }

        /// <summary>
        /// Update an EmbeddedCopier
        /// </summary>
        public ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // Passing the existing DeviceId gives the validator the id of the record being
                // updated.
                validateResult = ValidateEmbedded(copierRepository, toUpdate, toUpdate.DeviceId);
                if (!validateResult.Success)
                    return validateResult;

                var commonParser = new PA6CommonParser();
                var embedded = commonParser.EmbeddedToPA6CopierType(toUpdate);

                copierRepository.Update(embedded);
            }
            validateResult.Success = true;

            return validateResult;
        }

        /// <summary>
        /// Get an EmbeddedCopier by DeviceId
        /// </summary>
        public EmbeddedCopier GetEmbedded(int deviceId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);
                var copier = copierRepository.GetEmbeddedCopierById(deviceId);

                // The raw copier record is converted to the embedded model through the shared
                // parser helper.
                return EmbeddedCopierHelper(copier);
            }
        }

        /// <summary>
        /// Get an EmbeddedCopier by DeviceType and DeviceKey
        /// </summary>
        public EmbeddedCopier GetEmbedded(PACopierType type, string copierKey)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                var copier = copierRepository.GetEmbeddedCopierByKey(type, copierKey);

                return EmbeddedCopierHelper(copier);
            }
        }

        /// <summary>
        /// Get an EmbeddedCopier by ReleaseQueue ID
        /// </summary>
        public EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                var copier = copierRepository.GetEmbeddedCopierForReleaseQueue(queueId);

                return EmbeddedCopierHelper(copier);
            }
        }

        /// <summary>
        /// Gets a list of EmbeddedCopier objects that are associated with the profile ID
        /// </summary>
        public List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);
                var copiers = copierRepository.GetEmbeddedCopiersForCopierProfile(profileId);

                var parser = new PA6CommonParser();
                // Each record is converted separately; no conversion is needed when the repository
                // returns no copiers, and an empty list comes back.
                return copiers.Select(copier => parser.PA6CopierTypeToEmbedded(copier)).ToList();
            }
        }

        public List<CopierListItem> GetEmbeddedListItems()
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                return copierRepository.GetEmbeddedListItems().ToList();
            }
        }

        public ValidateResult DeleteEmbedded(int deviceId)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // The device must exist before deletion, and a failed check returns without
                // calling Delete.
                validateResult = ValidateIsNull(copierRepository, deviceId);
                if (!validateResult.Success)
                    return validateResult;

                copierRepository.Delete(deviceId);
            }

            validateResult.Success = true;
            return validateResult;
        }

        #endregion

        #region Profiles

        /// <summary>
        /// An assignToDeviceId of 0 (the default) creates the profile only, while a positive value
        /// also links that device to the new profile.
        /// </summary>
        public ValidateResult CreateProfile(EmbeddedProfile toCreate, int assignToDeviceId = 0)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                validateResult = ValidateProfile(copierRepository, toCreate);
                if (!validateResult.Success)
                    return validateResult;

                var commonParser = new PA6CommonParser();
                // The profile is stored as a Copier record whose only populated part is
                // CopierProfile.
                var copier = new Copier { CopierProfile = commonParser.EmbeddedProfileToCopierProfile(toCreate) };

                var id = copierRepository.Create(copier);

                // Both ids must be positive; for example, assignToDeviceId 5 with a returned id of
                // 12 sets device 5's CopierProfileId to 12, while a returned id of 0 skips the
                // link.
                if (assignToDeviceId > 0 && id > 0)
                {
                    // The ValidateResult returned here is discarded, so the create reports success
                    // regardless of what it holds.
                    AssignProfileToDevice(copierRepository, assignToDeviceId, id);
                }
            }

            validateResult.Success = true;

            return validateResult;
        }

        public ValidateResult UpdateProfile(EmbeddedProfile toUpdate)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // The profile's own ProfileId is passed so the validator knows which record is
                // being updated.
                validateResult = ValidateProfile(copierRepository, toUpdate, toUpdate.ProfileId);
                if (!validateResult.Success)
                    return validateResult;

                var commonParser = new PA6CommonParser();
                var copier = new Copier { CopierProfile = commonParser.EmbeddedProfileToCopierProfile(toUpdate) };

                copierRepository.Update(copier);
            }

            validateResult.Success = true;
            return validateResult;

        }

        public ValidateResult DeleteProfile(int profileId)
        {
            var validateResult = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // The profile must exist first; only then is the business rule about assigned
                // copiers checked.
                validateResult = ValidateProfileIsNull(copierRepository, profileId);
                if (!validateResult.Success)
                    return validateResult;

                // When the repository reports active copiers on the profile, a FailedBusinessRule
                // item is added and Success stays unset, so nothing is deleted.
                if (!copierRepository.CheckProfileCanBeDeleted(profileId))
                {
                    validateResult.AddItem(new ValidationCommonItem()
                    {
                        Name = "Profile",
                        Type = ValidationErrorType.FailedBusinessRule,
                        Description = "Copier Profile cannot be deleted as there are active copiers assigned to it."
                    });

                    return validateResult;
                }

                copierRepository.Delete(profileId);
            }

            validateResult.Success = true;
            return validateResult;
        }

        public EmbeddedProfile GetProfile(int profileId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                // The repository already returns the EmbeddedProfile model, so no parser step is
                // needed here.
                return copierRepository.GetCopierProfileById(profileId);
            }
        }

        public List<CopierProfileListItem> GetProfileListItems()
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                return copierRepository.GetCopierProfileListItems().ToList();
            }
        }

        /// <summary>
        /// Gets a filtered list of profile list items, specified via "type"
        /// </summary>
        public List<CopierProfileListItem> GetProfileListItems(PACopierType type)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var copierRepository = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(unitOfWork);

                return copierRepository.GetCopierProfileListItems(type).ToList();
            }
        }

        #endregion



        # region Private functions

        /// <summary>
        /// Loads the copier record, sets its profile id and saves it within the caller's repository
        /// and unit of work; the returned ValidateResult is always a new, empty one.
        /// </summary>
        private ValidateResult AssignProfileToDevice(ICopierRepository repo, int deviceId, int copierProfileId)
        {
            var copier = repo.GetCopierById(deviceId);
            copier.CopierProfileId = copierProfileId;
            repo.Update(copier);

            return new ValidateResult();
        }

        /// <summary>
        /// Parses a Copier into an EmbeddedCopier object
        /// </summary>
        private EmbeddedCopier EmbeddedCopierHelper(Copier copier)
        {
            var parser = new PA6CommonParser();
            var embedded = parser.PA6CopierTypeToEmbedded(copier);

            return embedded;
        }

        private PA6CommonParser GetParser(EmbeddedCopier toParse)
        {
            var parser = new PA6CommonParser();

            return parser;
        }

        /// <summary>
        /// Syncs the profile fields of an embedded copier. A ProfileId of 0 can clear a stored
        /// link, while a non-zero id fills ProfileId and ProfileName from a profile.
        /// </summary>
        private EmbeddedCopier SetProfile(IUnitOfWork uow, EmbeddedCopier embeddedCopier, EmbeddedProfile profile = null)
        {
            var repo = _repositoryFactory.CreateRepositoryOfType<ICopierRepository>(uow);

            // When ProfileId is 0 and a profile object is also passed, nothing is read or changed.
            if (embeddedCopier.ProfileId == 0)
            {
                // Need to determine if a profile has been removed or did not exist to start with
                if (profile == null)
                {
                    var copier = repo.GetEmbeddedCopierById(embeddedCopier.DeviceId);

                    // Only a stored positive link is cleared; for example, a stored
                    // CopierProfileId of 7 becomes null and is saved, while null or 0 leaves the
                    // record untouched.
                    if (copier.CopierProfileId != null && copier.CopierProfileId > 0)
                    {
                        copier.CopierProfileId = null;
                        repo.Update(copier);
                    }
                }
            }
            else
            {
                // Assign profile to embedded
                if (profile == null)
                    profile = GetProfile(embeddedCopier.ProfileId);

                // Values are copied from the profile, so a supplied profile with a different id
                // overwrites the copier's ProfileId.
                embeddedCopier.ProfileId = profile.ProfileId;
                embeddedCopier.ProfileName = profile.ProfileName;
            }

            return embeddedCopier;
        }

        #endregion
    }
}
