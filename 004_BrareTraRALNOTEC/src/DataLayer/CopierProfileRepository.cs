using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Each method opens and disposes its own context, so results come back detached and every
    /// write is saved at once.
    /// </summary>
    internal class CopierProfileRepository : BaseRepository<CopierProfile>, ICopierProfileRepository
    {
        public void Create(CopierProfile newProfile)
        {
            using (var dbContext = GetDBContext())
            {
                dbContext.CopierProfiles.Add(newProfile);
                dbContext.SaveChanges();
            }
        }

        public void Update(CopierProfile toUpdate)
        {
            using (var dbContext = GetDBContext())
            {
                // Find returns null when no profile has this id, so the next line throws; unlike
                // Delete and UpdateConfiguration, a missing id is not ignored.
                var existing = dbContext.CopierProfiles.Find(toUpdate.Id);
                // Only Name, FriendlyName and Type are copied; DefaultConfiguration is left as
                // stored and changes only through UpdateConfiguration.
                existing.Name = toUpdate.Name;
                existing.FriendlyName = toUpdate.FriendlyName;
                existing.Type = toUpdate.Type;
                dbContext.SaveChanges();
            }
        }

        public void UpdateConfiguration(int profileId, byte[] config)
        {
            using (var dbContext = GetDBContext())
            {
                var profile = dbContext.CopierProfiles.Find(profileId);
                // An unknown profileId is ignored and nothing is saved.
                if (profile != null)
                {
                    profile.DefaultConfiguration = config;
                    dbContext.SaveChanges();
                }
            }
        }

        public void Delete(int profileId)
        {
            using (var dbContext = GetDBContext())
            {
                var profile = dbContext.CopierProfiles.Find(profileId);
                // Deleting an id that does not exist does nothing.
                if (profile != null)
                {
                    dbContext.CopierProfiles.Remove(profile);
                    dbContext.SaveChanges();
                }
            }
        }

        public CopierProfile GetById(int profileId)
        {
            using (var dbContext = GetDBContext())
            {
                // SingleOrDefault gives null when no row matches and throws if more than one row
                // has this id.
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .SingleOrDefault(x => x.Id == profileId);
            }
        }

        public List<CopierProfileListItem> ListItemsForEmbedded()
        {
            using (var dbContext = GetDBContext())
            {
                // EmbeddedWeb and WCF profiles both count as embedded; this filter must match the
                // one in ListForEmbedded.
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .Where(x => x.Type == PACopierType.EmbeddedWeb || x.Type == PACopierType.WCF)
                    .Select(x => new CopierProfileListItem {Id = x.Id, Name = x.Name})
                    .ToList();
            }
        }

        public List<CopierProfile> ListForEmbedded()
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .Where(x => x.Type == PACopierType.EmbeddedWeb || x.Type == PACopierType.WCF)
                    .ToList();
            }
        }

        public List<CopierProfileListItem> ListItemsForType(PACopierType type)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.CopierProfiles
                    .AsNoTracking()
                    .Where(x => x.Type == type)
                    .Select(x => new CopierProfileListItem {Id = x.Id, Name = x.Name})
                    .ToList();
            }
        }
    }
}
