/*
 * Reads and writes embedded copier configurations and copier profiles. Each public method opens
 * its own unit of work from the factory and loads entity rows through repositories. It turns each
 * row's XML CustomSettings into typed settings objects with XmlPropertyParser, and write methods
 * serialize them back before committing. Every read of a copier row goes through
 * GetCopierFromDbCopier, which merges the copier's own settings with its profile's settings. The
 * factories set by the second constructor are the only state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A service for working with embedded copiers
    /// </summary>
    public partial class EmbeddedService : IEmbeddedService
    {
        #region Fields

        /// <summary>
        /// Every public method creates a fresh unit of work from this factory and disposes it at
        /// the end of its using block, so no entity or context outlives a single call.
        /// </summary>
        private BrareTra.Common.DataLayer.IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Used only by GetEmbeddedForReleaseQueue; the other methods get repositories straight
        /// from the unit of work.
        /// </summary>
        private BrareTra.Common.DataLayer.IRepositoryFactory _repositoryFactory;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both factories null, and every public method here dereferences
        /// _unitOfWorkFactory.
        /// </summary>
        public EmbeddedService()
        {
        }

        public EmbeddedService(Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, BrareTra.Common.DataLayer.IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        #endregion

        #region IEmbeddedService Members

        /// <summary>
        /// Create an embedded panel for a standalone or PRO device and save it to the database
        /// </summary>
        public ValidateResult CreateEmbedded(EmbeddedCopier toCreate)
        {
            // The overload receives the unit of work so that validation and saving share one
            // context; that context is disposed as soon as the overload returns.
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return CreateEmbedded(uow, toCreate);
            }
        }

        /// <summary>
        /// Update the settings for a specific embedded controller and its optional profile
        /// </summary>
        public ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // Validation runs before any entity is loaded, so an invalid update returns
                // without reading or changing the database.
                var validate = EmbeddedHelpers.ValidateEmbedded(uow, toUpdate);
                if (!validate.IsValid)
                    return validate;

                // Loads the stored copier row whose CustomSettings XML is rewritten below.
                var toSave = uow.GetNewRepository<ICopierRepository>().GetById(toUpdate.DeviceId);
                // Only LIA2 and SapphireEnt rewrite the settings XML; for any other type the
                // stored XML is kept, but the profile, queue and user changes below still apply.
                switch (toUpdate.Type)
                {
                    case PACopierType.LIA2:
                        {
                            // LIA2 settings use PA6Embedded under the root PA6EmbeddedData; the
                            // update's values are overlaid, and when the profile is enabled its
                            // serialized settings are stored as a nested string inside this XML.
                            var customSettings = XmlPropertyParser.Parse<PA6Embedded>(toSave.CustomSettings, "PA6EmbeddedData");
                            customSettings.SetNewProperties(toUpdate);
                            if (toUpdate.IsProfileEnabled)
                                customSettings.ProfileSettings = XmlPropertyParser.Serialize(toUpdate.AsLABCWorkingProfile().CustomSettings);
                            toSave.CustomSettings = XmlPropertyParser.Serialize(customSettings);
                            break;
                        }
                    case PACopierType.SapphireEnt:
                        {
                            // SapphireEnt uses PAEmbedded under PAEmbeddedData and stores no
                            // nested profile.
                            var customSettings = XmlPropertyParser.Parse<PAEmbedded>(toSave.CustomSettings, "PAEmbeddedData");
                            customSettings.SetNewProperties(toUpdate);
                            toSave.CustomSettings = XmlPropertyParser.Serialize(customSettings);
                            break;
                        }
                }

                // A copier's profile is replaced when it already has one or when the update names
                // one.
                if ((toSave.CopierProfileId != null && toSave.CopierProfileId.Value > 0) || (toUpdate.CopierProfileId != null && toUpdate.CopierProfileId.Value > 0))
                    toSave.CopierProfileId = toUpdate.CopierProfileId;

                // By the condition above, a copier stored with profile 5 and an update carrying
                // null ends with null, which detaches it; a copier with no profile and an update
                // carrying 0 stays unchanged.
                uow.GetNewRepository<ICopierRepository>().MarkModifiedOnSubmit(toSave);
                // Release queue id and name are copied from the queue whose Id equals the update's
                // ReleaseToDeviceId, and the device type is translated from the embedded type.
                uow.GetNewRepository<IReleaseToQueueRepository>().ActionItem(q => q.Id == toUpdate.ReleaseToDeviceId, q =>
                {
                    toSave.ReleaseToQueueId = q.Id;
                    toSave.ReleaseToQueueName = q.Name;
                    toSave.ReleaseToDeviceType = Helper.CopierHelper.TranslateEmbeddedTypeToDeviceType(toUpdate.Type);
                });

                // ToArray snapshots the users first, so marking them deleted does not alter the
                // collection being enumerated; every user assigned to the copier is removed on
                // each update.
                foreach (var user in toSave.CopierUser.ToArray())
                    uow.GetNewRepository<ICopierUserRepository>().MarkDeletedOnSubmit(user);

                // validate has not changed since the early return, so this check passes and Commit
                // saves the copier change and the user deletions together.
                if (validate.IsValid)
                    uow.Commit();
                return validate;
            }
        }

        /// <summary>
        /// Retrieve an embedded panel and its configuration, ignoring its server groups
        /// </summary>
        public EmbeddedCopier GetEmbedded(int deviceId)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // The helper reads the copier and converts it inside this unit of work, which is
                // disposed before the caller uses the result.
                return EmbeddedHelpers.GetCopier(uow, deviceId);
            }
        }

        /// <summary>
        /// Retrieve an embedded panel and its configuration using a copier type and friendly-name key
        /// </summary>
        /// <remarks>Use PACopierType = PA6Marshaller as a wildcard</remarks>
        public EmbeddedCopier GetEmbedded(PACopierType type, string copierKey)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // The wildcard type searches by copier name alone; any other type passes its
                // numeric value and the next value up, so a type with value n matches n or n+1.
                var typeAsInt = (int)type;
                var copier = type == PACopierType.PA6Marshaller ? uow.GetNewRepository<ICopierRepository>().GetByCopierName(copierKey) : uow.GetNewRepository<ICopierRepository>().GetByName(copierKey, typeAsInt, typeAsInt + 1);
                if (copier != null)
                {

                    // The conversion can still return null when the row has neither settings nor a
                    // profile, or when its XML does not parse.
                    return GetCopierFromDbCopier(uow, copier);
                }
                return null;
            }
        }

        /// <summary>
        /// Retrieve an embedded panel and its configuration for the device behind a release queue
        /// </summary>
        public EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var dbQueue = _repositoryFactory.GetNewRepository<IReleaseToQueueRepository>(uow).GetById(queueId);
                if (dbQueue == null)
                    return null;

                // The device is the queue's own CopierId when set, otherwise the device found for
                // the queue's CopierProfileId, otherwise 0; for example, a queue with no CopierId
                // and CopierProfileId 7 resolves through GetDeviceId(7).
                var deviceId = dbQueue.CopierId.HasValue ? dbQueue.CopierId.Value : (dbQueue.CopierProfileId.HasValue ? _repositoryFactory.GetNewRepository<ICopierRepository>(uow).GetDeviceId(dbQueue.CopierProfileId.Value) : 0);                                
                // Loaded without tracking because it is only read; a deleted copier is treated the
                // same as a missing one.
                var copier = _repositoryFactory.GetNewRepository<ICopierRepository>(uow).GetWithoutTracking(deviceId);
                if (copier != null && copier.Deleted == false)
                {
                    var retVal = GetCopierFromDbCopier(uow, copier);
                    if (retVal != null)
                    {
                        // The queue's id and name replace whatever release target the conversion
                        // copied from the copier row.
                        retVal.ReleaseToDeviceId = dbQueue.Id;
                        retVal.ReleaseToDeviceName = dbQueue.Name;
                    }

                    return retVal;
                }
            }
            return null;
        }

        /// <summary>
        /// Get all embeddeds related to a profile
        /// </summary>
        public List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId)
        {
            // The empty list is replaced by the ConvertAll result, whose entries can be null
            // wherever GetCopierFromDbCopier returns null.
            var retVal = new List<EmbeddedCopier>();
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                retVal = uow.GetNewRepository<ICopierRepository>().GetByCopierProfileId(profileId).ConvertAll(mn => GetCopierFromDbCopier(uow, mn));
            }
            return retVal;
        }

        public List<CopierListItem> GetEmbeddedListItems()
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // Lists copier-feature items between the LIA2 and SapphireEnt type values and
                // projects each one to a list item; the queue fields are filled in below.
                var allCopiers = uow.GetNewRepository<ICopierRepository>().ListItems(true, FeatureType.Copier, (int)PACopierType.LIA2, (int)PACopierType.SapphireEnt).ToList().ConvertAll(mn => new CopierListItem { Id = mn.Id, Name = mn.Name, Pro_Serial_Number = mn.Pro_Serial_Number });
                foreach (var item in allCopiers)
                {
                    // Each item runs two Single queries against the context, which throw unless
                    // exactly one copier has that id.
                    item.ReleaseToQueueId = uow.Context.Copiers.Single(cp => cp.Id == item.Id).ReleaseToQueueId;
                    item.ReleaseToQueueName = uow.Context.Copiers.Single(cp => cp.Id == item.Id).ReleaseToQueueName;
                }
                return allCopiers;
            }
        }

        /// <summary>
        /// Create an embedded panel for a standalone or PRO device and save it to the database
        /// </summary>
        public ValidateResult CreateProfile(EmbeddedProfile toCreate, int assignToDeviceId = 0)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // The shared overload gets a null copier, so only the profile path of creation
                // applies.
                return CreateEmbedded(uow, null, toCreate);
            }
        }

        /// <summary>
        /// Update the settings and name of an embedded profile
        /// </summary>
        public ValidateResult UpdateProfile(EmbeddedProfile toUpdate)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var copierProfiles = uow.GetNewRepository<ICopierProfileRepository>();
                // The profile XML is always read as PAEmbedded under PAEmbeddedData; the update's
                // values are overlaid, the name is replaced and the result is committed with no
                // validation step, so this method always reports success.
                var copierProfile = copierProfiles.GetById(toUpdate.ProfileId);
                var copierCustomSettings = XmlPropertyParser.Parse<PAEmbedded>(copierProfile.CustomSettings, "PAEmbeddedData");
                copierCustomSettings.SetNewProperties(toUpdate);
                copierProfile.CustomSettings = XmlPropertyParser.Serialize(copierCustomSettings);
                copierProfile.Name = toUpdate.Name;

                copierProfiles.MarkModifiedOnSubmit(copierProfile);
                uow.Commit();

                return new ValidateResult(true);
            }
        }

        /// <summary>
        /// Get a single profile
        /// </summary>
        public EmbeddedProfile GetProfile(int profileId)
        {
            // The lambda below loads the profile and, when it has at least one copier, sets copier
            // to the first one and mainChassis to its main chassis, or to the copier itself when
            // MainChassisId is null.
            EmbeddedProfile retVal = null;
            var copier = new Copier();
            Copier mainChassis = null;
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Func<ICopierProfileRepository, ICopierRepository, CopierProfile> loadCopierProfile = (copParRepo, copierRepo) => {
                    
                    var coppPro = copParRepo.GetById(profileId);

                    if (coppPro != null && coppPro.Copiers != null && coppPro.Copiers.FirstOrDefault() != null)
                    {
                        copier = coppPro.Copiers.FirstOrDefault();
                        mainChassis = copierRepo.GetById(copier.MainChassisId ?? copier.Id);
                    }
                    return coppPro;
                };
                var copierProfile = loadCopierProfile(uow.GetNewRepository<ICopierProfileRepository>(), uow.GetNewRepository<ICopierRepository>());
                if (copierProfile != null)
                {
                    var newSettings = XmlPropertyParser.Parse<RALNOTEC.Embedded.PAEmbedded>(copierProfile.CustomSettings, "PAEmbeddedData");

                    // The type stored on the profile row overrides any type held in the XML, so
                    // the returned profile reflects the row.
                    if (newSettings != null)
                        newSettings.CopierType = (Int32)copierProfile.CopierType.Value;

                    // Null when the profile XML does not parse into settings.
                    retVal = newSettings == null ? null : newSettings.AsPA7EmbeddedProfile(copierProfile.Id, copierProfile.Name);
                }
            }
            
            return retVal;
        }

        public List<CopierProfileListItem> GetProfileListItems()
        {
            // With no type given, the Marshaller family is listed.
            return GetProfileListItems(PACopierType.Marshaller);
        }

        public List<CopierProfileListItem> GetProfileListItems(PACopierType type)
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // CopierCount counts only non-deleted copiers while TotalCopierCount counts all of
                // them; the ordering by name happens in the query.
                var retVal = uow.Context.CopierProfiles.Select(mn => new CopierProfileListItem { ProfileId = mn.Id, Name = mn.Name, CopierCount = mn.Copiers.Where(z => z.Deleted == false).Count(), TotalCopierCount = mn.Copiers.Count(), CopierType = (PACopierType)mn.CopierType }).OrderBy(mn => mn.Name).ToList();
                // Filtering happens in memory after the query and keeps the given type and the
                // next enum value; a type with value n keeps rows typed n or n+1.
                retVal = retVal.FindAll(mn => mn.CopierType >= type && mn.CopierType <= type + 1);

                return retVal;
            }
        }

        #endregion

        #region Private Members

        #region SaveAll Helpers

        /// <summary>
        /// Returns an empty settings object of the subclass that matches the copier type, or a
        /// plain PA6CommonParser for any other type.
        /// </summary>
        private PA6CommonParser GetInitialPA6ParserSettings(EmbeddedCopier toUpdate)
        {
            var newSettings = new PA6CommonParser();
            switch (toUpdate.Type)
            {
                case PACopierType.LIA2:
                    {
                        newSettings = new PA6Embedded();
                        break;
                    }
                case PACopierType.SapphireEnt:
                    {
                        newSettings = new PAEmbedded();
                        break;
                    }
                default:
                    {
                        //do nothing and leave the settings unchanged
                        break;
                    }
            }

            return newSettings;
        }

        /// <summary>
        /// Converts a copier row into an EmbeddedCopier, merging profile settings when a profile
        /// applies. A copierProfile argument overrides the row's profile id, but only when the row
        /// already has one. The result is null when the row has neither settings nor a profile, or
        /// when its settings do not parse.
        /// </summary>
        private EmbeddedCopier GetCopierFromDbCopier(BrareTra.Common.DataLayer.IUnitOfWork uow, Copier copier, RALNOTEC.Embedded.EmbeddedProfile copierProfile = null)
        {
            if (copier.CustomSettings == null && copier.CopierProfileId == null)
            {
                return null;
            }
            EmbeddedCopier retVal = null;

            CopierProfile tempProfile = null;
            if (copier.CopierProfileId != null)
                tempProfile = copierProfile == null ? uow.GetNewRepository<ICopierProfileRepository>().GetById(copier.CopierProfileId.Value) : uow.GetNewRepository<ICopierProfileRepository>().GetById(copierProfile.ProfileId);

            uow.GetNewRepository<IServerRepository>().GetAll();

            // Without a profile, the copier's own XML is parsed according to its type, and any
            // other type leaves the result null.
            if (tempProfile == null)
            {
                switch ((PACopierType)copier.CopierType)
                {
                    case PACopierType.LIA2:
                        {
                            var embedded = XmlPropertyParser.Parse<PA6Embedded>(copier.CustomSettings, "PA6EmbeddedData");
                            retVal = embedded == null ? null : embedded.AsPA7EmbeddedProfile(copier);
                            break;
                        }
                    case PACopierType.SapphireEnt:
                        {
                            var embedded = XmlPropertyParser.Parse<PAEmbedded>(copier.CustomSettings, "PAEmbeddedData");
                            retVal = embedded == null ? null : embedded.AsPA7EmbeddedProfile(copier);
                            break;
                        }
                }
            }
            else
            {
                // With a profile, any other copier type keeps this empty PA6Embedded, so the
                // result is built from default settings plus the profile.
                var newSettings = new PA6Embedded();
                switch ((PACopierType)copier.CopierType)
                {
                    case PACopierType.LIA2:
                        {
                            newSettings = XmlPropertyParser.Parse<PA6Embedded>(copier.CustomSettings, "PA6EmbeddedData");
                            break;
                        }
                    case PACopierType.SapphireEnt:
                        {
                            newSettings = XmlPropertyParser.Parse<PAEmbedded>(copier.CustomSettings, "PAEmbeddedData");
                            break;
                        }
                }

                // Profile XML is always read as PAEmbedded; if it does not parse, the
                // copierProfile argument, which may be null, is used in its place.
                var profileSettings = XmlPropertyParser.Parse<RALNOTEC.Embedded.PAEmbedded>(tempProfile.CustomSettings, "PAEmbeddedData");
                if (profileSettings != null)
                    profileSettings.CopierType = (Int32)tempProfile.CopierType.Value;
                var loadedProfile = profileSettings == null ? copierProfile : profileSettings.AsPA7EmbeddedProfile(tempProfile.Id, tempProfile.Name);

                retVal = newSettings == null ? null : newSettings.AsPA7EmbeddedProfile(copier, loadedProfile);
            }
            if (retVal != null)
            {
                // These plain columns are copied straight from the row onto the result, so they
                // override any values the conversion set.
                retVal.ReleaseToDeviceType = copier.ReleaseToDeviceType;
                retVal.Department = copier.Department;
                retVal.Serial = copier.Serial;
                retVal.ShowPinPad = copier.ShowPinPad;
            }
            return retVal;
        }

        #endregion

        #endregion
    }
}
