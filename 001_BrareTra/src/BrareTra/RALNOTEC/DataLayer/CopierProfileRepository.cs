/*
 * Persists copier profiles and their copier size overrides and lists profiles by copier type.
 * Update works on DB.Db: it copies scalar values, merges the override collection by id and then
 * calls SaveChanges once. UpdateConfiguration and Delete use a context from DB.NewDb and save
 * inside it. Delete removes a profile only when no profile names it as parent. The list methods
 * return either full profiles with their overrides loaded or lightweight id and name items.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CopierProfileRepository : BaseRepository<CopierProfile>, ICopierProfileRepository
    {
        #region Public methods

        public void Create(CopierProfile newProfile)
        {
            AddCopierProfile(newProfile);
        }

        /// <summary>
        /// Unknown ids are ignored. Merge example: stored overrides {1, 2} and incoming {2, 7}
        /// remove 1, copy incoming 2's values onto stored 2 and add 7. A null incoming list removes
        /// every stored override.
        /// </summary>
        public void Update(CopierProfile toUpdate)
        {
            var profile = DB.Db.CopierProfiles.SingleOrDefault(m => m.Id == toUpdate.Id);
            if (profile != null)
            {
                DB.Db.Entry(profile).CurrentValues.SetValues(toUpdate);
                if (profile.CopierSizeOverrides.Any())
                {
                    // remove overrides who are no more existing
                    var overridesToRemove = profile.CopierSizeOverrides.Where(o => toUpdate.CopierSizeOverrides == null || toUpdate.CopierSizeOverrides.All(m => m.Id != o.Id)).ToList();
                    overridesToRemove.ForEach(o => { DB.Db.CopierSizeOverrides.Remove(o); });
                    if (toUpdate.CopierSizeOverrides != null)
                        foreach (var mo in toUpdate.CopierSizeOverrides)
                        {
                            var o = profile.CopierSizeOverrides.FirstOrDefault(m => m.Id == mo.Id);
                            if (o != null)
                                DB.Db.Entry(o).CurrentValues.SetValues(mo);
                            else
                                profile.CopierSizeOverrides.Add(mo);
                        }
                }
                else
                {
                    // The stored list is empty on this branch, so every incoming override is added
                    // as it is.
                    profile.CopierSizeOverrides.Clear();
                    if(toUpdate.CopierSizeOverrides != null)
                        foreach (var s in toUpdate.CopierSizeOverrides)
                        {
                            profile.CopierSizeOverrides.Add(s);
                        }
                }
                DB.Db.SaveChanges();
            }
        }

        /// <summary>
        /// Replaces only the stored configuration bytes; an unknown id does nothing, and
        /// SingleOrDefault throws if two profiles share the id.
        /// </summary>
        public void UpdateConfiguration(int profileId, byte[] config)
        {
            using (var db = DB.NewDb())
            {
                var profile = (from p in db.CopierProfiles
                               where p.Id == profileId
                               select p).SingleOrDefault();
                if (profile != null)
                {
                    profile.Configuration = config;
                    db.SaveChanges();
                }
            }
        }

        public void Delete(int profileId)
        {
            using (var db = DB.NewDb())
            {
                var profile = (from p in db.CopierProfiles
                               where p.Id == profileId
                               select p).SingleOrDefault();
                if (profile != null)
                {
                    // A profile that is still the ParentId of another stays in place, and the call
                    // returns without any error.
                    var count = (from cp in db.CopierProfiles
                                 where cp.ParentId == profile.Id
                                 select cp).Count();
                    if (count == 0)
                    {
                        db.CopierProfiles.Remove(profile);
                        db.SaveChanges();
                    }
                }
            }
        }

        public CopierProfile GetById(int profileId)
        {
            // The string Include loads CopierSizeOverrides together with the profile; returns null
            // when no profile matches.
            return DB.Db.CopierProfiles.Include("CopierSizeOverrides").FirstOrDefault(e => e.Id == profileId);
        }

        public List<CopierProfileListItem> ListItemsForEmbedded()
        {
            // Only id and name are projected in the query, so full profiles and their overrides
            // are not loaded.
            return (from c in DB.Db.CopierProfiles
                    where c.Type == PACopierType.HP_EMBEDDED
                    select new CopierProfileListItem
                    {
                        CopierProfileId = c.Id,
                        CopierProfileName = c.Name
                    }).ToList();
        }

        public List<CopierProfile> ListForEmbedded()
        {
            return (from c in DB.Db.CopierProfiles.Include("CopierSizeOverrides")
                    where c.Type == PACopierType.HP_EMBEDDED
                    select c).ToList();
        }

        /// <summary>
        /// Same projection as ListItemsForEmbedded, with the copier type supplied by the caller.
        /// </summary>
        public List<CopierProfileListItem> ListItemsForType(PACopierType type)
        {
            return (from c in DB.Db.CopierProfiles
                    where c.Type == type
                    select new CopierProfileListItem
                    {
                        CopierProfileId = c.Id,
                        CopierProfileName = c.Name
                    }).ToList();
        }

        #endregion
    }
}
