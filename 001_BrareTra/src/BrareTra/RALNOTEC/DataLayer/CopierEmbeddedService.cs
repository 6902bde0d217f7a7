using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The embedded copiers on the BrareTra context (table Copier, one row per copier as the Copier
    /// model holds it), written from the admin site's embedded device screen, which registers, lists
    /// and deletes them; 001's, 004's and 007's EmbeddedService are other designs (see README). A
    /// copier is known by its type and serial number (its copier key). The members nothing in the
    /// build calls answer NotSupportedException.
    /// </summary>
    public partial class EmbeddedService : BaseService, IEmbeddedService
    {
        public EmbeddedService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public ValidateResult DisableSingleFactorAuth()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A copier without a name, or of a type and serial number already registered, is refused.
        /// </summary>
        public ValidateResult CreateEmbedded(EmbeddedCopier toCreate)
        {
            var result = Validate(toCreate);
            if (!result.Success)
                return result;

            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // the default company (a copier is known by its type and key within its company)
                var copier = new Copier
                {
                    CompanyId = 1,
                    Name = toCreate.Name,
                    CopierType = toCreate.Type,
                    CopierKey = toCreate.SerialNumber,
                    CopierProfileId = toCreate.ProfileId > 0 ? toCreate.ProfileId : (int?)null
                };
                unitOfWork.DataContext.Copiers.Add(copier);
                unitOfWork.Commit();
                toCreate.DeviceId = copier.DeviceId;
            }
            result.SavedId = toCreate.DeviceId;
            return result;
        }

        /// <summary>
        /// A copier without a name, or with the type and serial number of another copier, is refused.
        /// </summary>
        public ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate)
        {
            var result = Validate(toUpdate);
            if (!result.Success)
                return result;

            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var copier = unitOfWork.DataContext.Copiers.Find(toUpdate.DeviceId);
                if (copier == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                copier.Name = toUpdate.Name;
                copier.CopierType = toUpdate.Type;
                copier.CopierKey = toUpdate.SerialNumber;
                copier.CopierProfileId = toUpdate.ProfileId > 0 ? toUpdate.ProfileId : (int?)null;
                unitOfWork.Commit();
            }
            result.SavedId = toUpdate.DeviceId;
            return result;
        }

        public ValidateResult DeleteEmbedded(int deviceId)
        {
            var result = new ValidateResult();
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var copier = unitOfWork.DataContext.Copiers.Find(deviceId);
                if (copier == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                unitOfWork.DataContext.Copiers.Remove(copier);
                unitOfWork.Commit();
            }
            return result;
        }

        public List<CopierListItem> GetEmbeddedListItems()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return unitOfWork.DataContext.Copiers.OrderBy(c => c.Name).ToList().Select(c => new CopierListItem
                {
                    DeviceId = c.DeviceId,
                    ProfileId = c.CopierProfileId,
                    Name = c.Name,
                    ReleaseToQueueId = c.ReleaseToQueueId,
                    CopierType = c.CopierType,
                    CopierKey = c.CopierKey,
                    ParentKey = c.ParentKey,
                    Description = c.Description
                }).ToList();
            }
        }

        public EmbeddedCopier GetEmbedded(int deviceId)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return AsEmbedded(unitOfWork.DataContext.Copiers.Find(deviceId));
            }
        }

        /// <summary>
        /// The copier of this type with this key (its serial number), any case; null when there is none.
        /// </summary>
        public EmbeddedCopier GetEmbedded(PACopierType type, string copierKey)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var key = (copierKey ?? "").ToLower();
                return AsEmbedded(unitOfWork.DataContext.Copiers.FirstOrDefault(c => c.CopierType == type && (c.CopierKey ?? "").ToLower() == key));
            }
        }

        public EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId)
        {
            throw new NotSupportedException();
        }

        public List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId)
        {
            throw new NotSupportedException();
        }

        private ValidateResult Validate(EmbeddedCopier copier)
        {
            var result = copier.Validate();
            var sameKey = string.IsNullOrWhiteSpace(copier.SerialNumber) ? null : GetEmbedded(copier.Type, copier.SerialNumber);
            if (sameKey != null && sameKey.DeviceId != copier.DeviceId)
                result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
            return result;
        }

        private static EmbeddedCopier AsEmbedded(Copier copier)
        {
            if (copier == null)
                return null;
            return new EmbeddedCopier(copier.CopierType)
            {
                DeviceId = copier.DeviceId,
                Name = copier.Name,
                SerialNumber = copier.CopierKey,
                ProfileId = copier.CopierProfileId ?? 0
            };
        }
    }
}
