using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CopierRepository : BaseRepository<BrareTra.RALNOTEC.Models.Copier>, ICopierRepository
    {
        public CopierRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The unit of work's context, whose copier and job sets the repository reads as Copier and
        /// Job.
        /// </summary>
        private CopierContext Context
        {
            get { return new CopierContext(DbContext); }
        }

        private class CopierContext
        {
            private readonly BrareTraEntities _db;

            public CopierContext(BrareTraEntities db)
            {
                _db = db;
            }

            public DbSet<BrareTra.RALNOTEC.Models.Copier> Copier => _db.Copiers;

            public DbSet<Job> Job => _db.Jobs;
        }

        /// <summary>
        /// A new device starts with no configuration, whatever the caller set. The entity is only
        /// added to the context here.
        /// </summary>
        public void Create(BrareTra.RALNOTEC.Models.Copier newCopier)
        {
            newCopier.Config = null;
            newCopier.ConfigFormatVersion = 0;
            Context.Copier.Add(newCopier);
        }

        /// <summary>
        /// Copies only port, name, host, description and key. Configuration, profile and type on the
        /// stored row stay as they are.
        /// </summary>
        public void Update(BrareTra.RALNOTEC.Models.Copier toUpdate)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(toUpdate.DeviceId);
            existing.Port = toUpdate.Port;
            existing.Description = toUpdate.Description;
            existing.CopierKey = toUpdate.CopierKey;
            existing.Name = toUpdate.Name;
            existing.Host = toUpdate.Host;
        }

        public void UpdateConfiguration(int deviceId, byte[] config)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(deviceId);
            existing.Config = config;
        }

        /// <summary>
        /// An unknown device id is ignored without error.
        /// </summary>
        public void ChangeProfile(int deviceId, int profileId)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(deviceId);
            if (existing != null)
            {
                existing.CopierProfileId = profileId;
            }
        }

        public void Delete(int deviceId)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(deviceId);
            Context.Copier.Remove(existing);
        }

        public BrareTra.RALNOTEC.Models.Copier Get(int deviceId)
        {
            return Context.Copier.Find(deviceId);
        }

        /// <summary>
        /// CompanyId defaults to 1. The type is compared as int on both sides.
        /// </summary>
        public BrareTra.RALNOTEC.Models.Copier Get(PACopierType type, string copierKey, int companyId = 1)
        {
            // The key is compared in any case, as the database's collation did.
            var key = (copierKey ?? "").ToLower();
            return Context.Copier.FirstOrDefault(x => x.CompanyId == companyId && (x.CopierKey ?? "").ToLower() == key && (int)x.CopierType == (int)type);
        }

        public BrareTra.RALNOTEC.Models.Copier GetByReleaseQueueId(int releaseQueueId)
        {
            // Only embedded copiers are matched to a release queue (every copier here is one,
            // Copier.IsEmbedded).
            return Context.Copier.FirstOrDefault(x => x.ReleaseToQueueId == releaseQueueId);
        }

        /// <summary>
        /// The device itself is excluded, so saving a device with its current queue is not reported
        /// as a conflict.
        /// </summary>
        public bool ReleaseQueueInUse(int deviceId, int releaseToQueueId)
        {
            return Context.Copier.Any(x => x.ReleaseToQueueId == releaseToQueueId && x.DeviceId != deviceId);
        }

        /// <summary>
        /// True when any one of port, host or name matches a device of the given type.
        /// </summary>
        public bool Exists(PACopierType type, string name = "", string port = "", string host = "")
        {
            return Context.Copier.Any(x => x.CopierType == type && (x.Port == port || x.Host == host || x.Name == name));
        }

        public List<BrareTra.RALNOTEC.Models.Copier> ListForType(PACopierType type)
        {
            return Context.Copier.Where(x => x.CopierType == type).ToList();
        }

        public List<CopierListItem> ListItemsForParent(PACopierType type, string parentKey)
        {
            return ToListItems(Context.Copier.Where(c => c.CopierType == type && c.ParentKey == parentKey)).ToList();
        }

        public List<CopierListItem> ListItemsForType(PACopierType type)
        {
            return ToListItems(Context.Copier.Where(c => c.CopierType == type)).ToList();
        }

        /// <summary>
        /// Like ListItemsForType for the embedded copiers (every copier here is one).
        /// </summary>
        public List<CopierListItem> ListEmbeddedItems()
        {
            return ToListItems(Context.Copier).ToList();
        }

        /// <summary>
        /// Paged search. totalCount is the number of matches before paging, so callers can size the
        /// pager; only the requested page is loaded.
        /// </summary>
        public List<CopierListItem> ListItemsForSearch(CopierSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            var all = GetCopiersForSearch(criteria);

            // Counted on the unpaged query. Moving this after Skip/Take would report only the page
            // size.
            totalCount = all.Count();

            // Skip must come before Take. The ordering set in GetCopiersForSearch lets Entity
            // Framework translate Skip.
            return all.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
        }

        public List<Copier> ListEmbeddedForProfile(int profileId)
        {
            return Context.Copier.Where(x => x.CopierProfileId == profileId).ToList();
        }

        /// <summary>
        /// Embedded copiers whose profile id is null.
        /// </summary>
        public List<Copier> ListEmbeddedWithNoProfile()
        {
            return Context.Copier.Where(x => x.CopierProfileId == null).ToList();
        }

        /// <summary>
        /// One row per copier type among the embedded copiers, with how many there are.
        /// </summary>
        public List<CopierCount> ListEmbeddedCounts()
        {
            var results = (from cc in Context.Copier
                           group cc by cc.CopierType into SelectedGroup
                           select new CopierCount()
                           {
                               CopierType = SelectedGroup.Key,
                               Count = SelectedGroup.Count()
                           }).ToList();

            return results;
        }

        /// <summary>
        /// Totals for all copiers of one type.
        /// </summary>
        public CopierCount GetCountsForType(PACopierType type)
        {
            var counts = (from cc in Context.Copier
                          where cc.CopierType == type
                          group cc by cc.CopierType into SelectedGroup
                          select new CopierCount()
                          {
                              CopierType = SelectedGroup.Key,
                              Count = SelectedGroup.Count()
                          }).FirstOrDefault();

            // With no copiers of the type, the query yields null, and an empty CopierCount is
            // returned instead.
            return counts ?? new CopierCount { CopierType = type };
        }

        public List<BrareTra.RALNOTEC.Models.Copier> ListForParent(PACopierType type, string parentKey)
        {
            return Context.Copier.Where(x => x.CopierType == type && x.ParentKey == parentKey).ToList();
        }

        /// <summary>
        /// Distinct non-null copier keys of the given type.
        /// </summary>
        public List<string> ListParents(PACopierType type)
        {
            return Context.Copier.Where(x => x.CopierType == type && x.CopierKey != null)
                                 .Select(x => x.CopierKey)
                                 .Distinct()
                                 .ToList();
        }

        /// <summary>
        /// Copiers of the company with at least one job (not a print job) of the same company
        /// printed at or after hasJobsSince. The bound is inclusive.
        /// </summary>
        public List<Copier> ListHasJobs(DateTime hasJobsSince, int companyId = 1)
        {
            return (from c in Context.Copier
                    where c.CompanyId == companyId
                    let jobs = (from j in Context.Job
                                where j.DeviceId == c.DeviceId
                                   && j.JobType != PAJobType.Print
                                   && j.DatePrinted >= hasJobsSince
                                   && j.CompanyId == companyId
                                select j)
                    where jobs.Any()
                    select c).ToList();
        }

        /// <summary>
        /// A job counts only when its device id matches the copier and it is a copier's job (not a
        /// print job). An unknown device id returns false.
        /// </summary>
        public bool HasJobs(int deviceId)
        {
            var result = Context.Copier.Where(x => x.DeviceId == deviceId).Select(x => new
            {
                Id = x.DeviceId,
                CopierType = x.CopierType,
                HasJobs = Context.Job.Any(j => j.DeviceId == deviceId && j.JobType != PAJobType.Print)
            }).FirstOrDefault();

            return result != null && result.HasJobs;
        }

        /// <summary>
        /// Builds a filtered, ordered query without running it. Each filter below is added only
        /// when its criterion is present, and filters combine with AND.
        /// </summary>
        private IQueryable<CopierListItem> GetCopiersForSearch(CopierSearchCriteria criteria)
        {
            // Ordered by copier name.
            var query = ToListItems(from c in Context.Copier
                        orderby c.Name
                        where (c.CompanyId == criteria.CompanyId)
                        select c);

            if (!string.IsNullOrWhiteSpace(criteria.IPAddress))
            {
                query = query.Where(x => Context.Copier.Any(c => c.DeviceId == x.DeviceId && c.Host.Contains(criteria.IPAddress)));
            }

            if (!string.IsNullOrWhiteSpace(criteria.Location))
            {
                query = query.Where(x => x.Description.Contains(criteria.Location));
            }

            if (!string.IsNullOrWhiteSpace(criteria.CopierName))
            {
                query = query.Where(x => x.Name.Contains(criteria.CopierName));
            }

            if (criteria.CopierTypes != null && criteria.CopierTypes.Any())
            {
                // OrderBy here replaces the name ordering, so type-filtered results are sorted by
                // type alone.
                query = query.Where(x => (criteria.CopierTypes ?? new List<PACopierType>()).Contains(x.CopierType)).OrderBy(x => x.CopierType);
            }

            // PCServerName and the groups: no copier here runs on a print server (there is no PC
            // copier type) or belongs to a group (groups hold users and printers).
            return query;
        }

        /// <summary>
        /// The copiers as list items.
        /// </summary>
        private IQueryable<CopierListItem> ToListItems(IQueryable<BrareTra.RALNOTEC.Models.Copier> copiers)
        {
            return from c in copiers
                   select new CopierListItem()
                   {
                       DeviceId = c.DeviceId,
                       ProfileId = c.CopierProfileId,
                       Name = c.Name,
                       ReleaseToQueueId = c.ReleaseToQueueId,
                       CopierType = c.CopierType,
                       CopierKey = c.CopierKey,
                       ParentKey = c.ParentKey,
                       Description = c.Description
                   };
        }
    }
}
