/*
 * Translates ids from an earlier data set into their migrated ids using PropertyMigration rows,
 * which pair a property kind with old and new values stored as strings. Each public method turns
 * the int into a string and looks it up under its PropertyKey, so an entity must have been
 * migrated before anything that refers to it. Companies take a separate string path with an
 * optional fallback. The public company method always disables that fallback.
 */
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class MigrateRepository : IMigrateRepository
    {
        /// <summary>
        /// The unit of work is injected rather than inherited from BaseRepository.
        /// </summary>
        private readonly BrareTraUnitOfWork DataContext;

        public MigrateRepository(BrareTraUnitOfWork unitOfWork)
        {
            DataContext = unitOfWork;
        }

        public int GetMappedCompanyId(int oldId)
        {
            // Passing false means a missing company mapping throws instead of echoing the old id.
            return Int32.Parse(GetMappedCompanyId(oldId.ToString(), false));
        }
        public int GetMappedCustomFieldId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.CustomFieldId);
        }
        public int GetMappedCustomFieldValueId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.CustomFieldValueId);
        }
        public int GetMappedDeviceId(int oldId)
        {
            // Example: a row with DeviceId kind, OldValue "42" and NewValue "1017" makes
            // GetMappedDeviceId(42) return 1017.
            return GetMappedId(oldId.ToString(), (int)PropertyKey.DeviceId);
        }
        public int GetMappedGroupId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.GroupId);
        }
        public int GetMappedPaperSizeId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.PaperSizeId);
        }
        public int GetMappedPrintProfileId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.PrintProfileId);
        }
        public int GetMappedRuleId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.RulesId);
        }
        public int GetMappedSecurityProfileId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.SecurityProfileId);
        }
        public int GetMappedUserId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.UserId);
        }
        public int GetMappedUserProfileId(int oldId)
        {
            return GetMappedId(oldId.ToString(), (int)PropertyKey.UserProfileId);
        }

        private string GetMappedCompanyId(string oldId, bool returnDefaultIfNull = false)
        {
            var getVal = DataContext.PropertyMigration.FirstOrDefault(p => p.PropertyNameId == (int)PropertyKey.CompanyId && p.OldValue == oldId);

            if (getVal == null)
            {
                // With the fallback on, an unmapped company keeps its old id unchanged.
                if (returnDefaultIfNull == true)
                    return oldId;
                else
                    throw new MigrationMappingException($"Look up entity with oldId {oldId} is null. This entity must be migrated before proceeding.", typeof(Company), oldId);
            }

            return getVal.NewValue;
        }

        private int GetMappedId(string oldId, int propertyNameId)
        {
            var getVal = DataContext.PropertyMigration.FirstOrDefault(p => p.PropertyNameId == propertyNameId && p.OldValue == oldId);

            if (getVal == null)
                throw new MigrationMappingException($"Look up entity with oldId {oldId} is null. This entity must be migrated before proceeding.", (Type)null, oldId);

            // Int32.Parse throws FormatException if NewValue is not numeric.
            return Int32.Parse(getVal.NewValue);
        }

    }
}
