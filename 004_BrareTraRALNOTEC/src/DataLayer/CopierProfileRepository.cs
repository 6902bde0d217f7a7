/*
 * Persists copier profiles through Entity Framework. Every method opens a fresh context from
 * GetDBContext and disposes it before returning, so no tracked state carries between calls and
 * each write is saved at once. Reads use AsNoTracking, so returned profiles are detached, and
 * editing one changes nothing in the database until it is passed to Update or UpdateConfiguration.
 * Profiles can be listed as light list items, optionally filtered by copier type, or as full
 * entities.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CopierProfileRepository : BaseRepository<CopierProfile>, ICopierProfileRepository
    {
        public CopierProfileRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(CopierProfile newProfile)
        {
            using (var dbContext = GetDBContext())
            {
                dbContext.CopierProfiles.Add(newProfile);
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Find returns null for an unknown id and nothing checks for it here, so the caller must
        /// pass an existing CopierProfileId, unlike UpdateConfiguration and Delete, which do
        /// nothing for a missing id.
        /// </summary>
        public void Update(CopierProfile toUpdate)
        {
            using (var dbContext = GetDBContext())
            {
                var existing = dbContext.CopierProfiles.Find(toUpdate.CopierProfileId);
                // Only Name and CopierType are copied; Config is left as stored and changes only
                // through UpdateConfiguration.
                existing.Name = toUpdate.Name;
                existing.CopierType = toUpdate.CopierType;
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// A missing profileId is ignored and nothing is saved.
        /// </summary>
        public void UpdateConfiguration(int profileId, byte[] config)
        {
            using (var dbContext = GetDBContext())
            {
                var profile = dbContext.CopierProfiles.Find(profileId);
                if (profile != null)
                {
                    profile.Config = config;
                    dbContext.SaveChanges();
                }
            }
        }

        public void Delete(int profileId)
        {
            using (var dbContext = GetDBContext())
            {
                var profile = dbContext.CopierProfiles.Find(profileId);
                if (profile != null)
                {
                    dbContext.CopierProfiles.Remove(profile);
                    dbContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Returns null when no profile has the id, since SingleOrDefault throws only if more than
        /// one row matches.
        /// </summary>
        public CopierProfile GetById(int profileId)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .SingleOrDefault(x => x.CopierProfileId == profileId);
            }
        }

        public List<CopierProfileListItem> ListItemsForEmbedded()
        {
            using (var dbContext = GetDBContext())
            {
                // Every profile here is an embedded copier's (the copier types are all embedded
                // ones); this must match ListForEmbedded.
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .OrderBy(x => x.Name)
                    .Select(x => new CopierProfileListItem {CopierProfileId = x.CopierProfileId, CopierType = x.CopierType, Name = x.Name})
                    .ToList();
            }
        }

        /// <summary>
        /// Returns full entities, Config included, in no set order, whereas ListItemsForEmbedded
        /// sorts by Name and projects only three columns.
        /// </summary>
        public List<CopierProfile> ListForEmbedded()
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .ToList();
            }
        }

        /// <summary>
        /// Uses the same projection and Name ordering as ListItemsForEmbedded, restricted to one
        /// PACopierType, and returns an empty list when none match.
        /// </summary>
        public List<CopierProfileListItem> ListItemsForType(PACopierType type)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .Where(x => x.CopierType == type)
                    .OrderBy(x => x.Name)
                    .Select(x => new CopierProfileListItem {CopierProfileId = x.CopierProfileId, CopierType = x.CopierType, Name = x.Name})
                    .ToList();
            }
        }
    }
}
