using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CopierRepository : BaseRepository<BrareTra.RALNOTEC.Models.Copier>, ICopierRepository
    {
        /// <summary>
        /// A new device always starts with zeroed counters and empty address, key and version
        /// strings, whatever the caller set. The entity is only added to the context here.
        /// </summary>
        public void Create(BrareTra.RALNOTEC.Models.Copier newCopier)
        {
            newCopier.HardwareAddress = "";
            newCopier.CopyCounter = 0;
            newCopier.PrintCounter = 0;
            newCopier.ScanCounter = 0;
            newCopier.PageCount = 0;
            newCopier.FaxCounter = 0;
            newCopier.WatermarkCounter = 0;
            newCopier.JobCount = 0;
            newCopier.AddressBookKey = "";
            newCopier.EmbeddedSoftwareVersion = "";

            Context.Copier.Add(newCopier);
        }

        /// <summary>
        /// Copies only meter, port, location, model, name, host and serial number. Counters,
        /// configuration, profile and type on the stored row stay as they are.
        /// </summary>
        public void Update(BrareTra.RALNOTEC.Models.Copier toUpdate)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(toUpdate.Id);
            existing.Meter = toUpdate.Meter;
            existing.Port = toUpdate.Port;
            existing.Location = toUpdate.Location;
            existing.ModelId = toUpdate.ModelId;
            existing.Name = toUpdate.Name;
            existing.Host = toUpdate.Host;
            existing.SerialNumber = toUpdate.SerialNumber;
        }

        public void UpdateConfiguration(int deviceId, byte[] config)
        {
            BrareTra.RALNOTEC.Models.Copier existing = Context.Copier.Find(deviceId);
            existing.Configuration = config;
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
            return Context.Copier.FirstOrDefault(x => x.CompanyId == companyId && x.CopierKey == copierKey && (int)x.CopierType == (int)type);
        }

        public BrareTra.RALNOTEC.Models.Copier GetByReleaseQueueId(int releaseQueueId)
        {
            // Only embedded copiers are matched to a release queue.
            return Context.Copier.FirstOrDefault(x => x.PAQueueId == releaseQueueId && x.CopierType == PACopierType.Embedded);
        }

        /// <summary>
        /// The device itself is excluded, so saving a device with its current queue is not reported
        /// as a conflict.
        /// </summary>
        public bool ReleaseQueueInUse(int deviceId, int releaseToQueueId)
        {
            return Context.Copier.Any(x => x.PAQueueId == releaseToQueueId && x.Id != deviceId);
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

        /// <summary>
        /// Inner join on model: copiers without a model row are omitted. A null location comes back
        /// as an empty string.
        /// </summary>
        public List<CopierListItem> ListItemsForParent(PACopierType type, string parentKey)
        {
            return (from c in Context.Copier
                    join cm in Context.CopierModel on c.ModelId equals cm.Id
                    where c.CopierType == type
                        && c.ParentCopierKey == parentKey
                    select new CopierListItem()
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Model = cm.Name,
                        Meter = c.Meter,
                        Location = c.Location ?? string.Empty,
                        CopierType = c.CopierType,
                        CopierKey = c.CopierKey
                    }).ToList();
        }

        public List<CopierListItem> ListItemsForType(PACopierType type)
        {
            return (from c in Context.Copier
                    join cm in Context.CopierModel on c.ModelId equals cm.Id
                    where c.CopierType == type
                    select new CopierListItem()
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Model = cm.Name,
                        Meter = c.Meter,
                        Location = c.Location ?? string.Empty,
                        CopierType = c.CopierType,
                        CopierKey = c.CopierKey
                    }).ToList();
        }

        /// <summary>
        /// Like ListItemsForType for embedded copiers, but also carries host, port and SDK
        /// connection type.
        /// </summary>
        public List<CopierListItem> ListEmbeddedItems()
        {
            return (from c in Context.Copier
                    join cm in Context.CopierModel on c.ModelId equals cm.Id
                    where c.CopierType == PACopierType.Embedded
                    select new CopierListItem()
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Model = cm.Name,
                        Meter = c.Meter,
                        Location = c.Location ?? string.Empty,
                        CopierType = c.CopierType,
                        CopierKey = c.CopierKey,
                        Host = c.Host,
                        Port = c.Port,
                        SDKConnectionType = c.SDKConnectionType
                    }).ToList();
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
            return all.Skip((pageInfo.Skip)).Take(pageInfo.Take).ToList();
        }

        public List<Copier> ListEmbeddedForProfile(int profileId)
        {
            return Context.Copier.Where(x => x.CopierType == PACopierType.Embedded
                                       && x.CopierProfileId == profileId).ToList();
        }

        /// <summary>
        /// Embedded copiers whose profile id is null.
        /// </summary>
        public List<Copier> ListEmbeddedWithNoProfile()
        {
            return Context.Copier.Where(x => x.CopierType == PACopierType.Embedded
                                       && x.CopierProfileId == null).ToList();
        }

        /// <summary>
        /// One row per parent key among embedded copiers. Monitored counts only when true. A null
        /// print counter adds 0, so a group with one counter of 5 and one null sums to 5.
        /// </summary>
        public List<CopierCount> ListEmbeddedCounts()
        {
            var results = (from cc in Context.Copier
                           where cc.CopierType == PACopierType.Embedded
                           group cc by new { CopierKey = cc.ParentCopierKey, Type = cc.CopierType } into SelectedGroup
                           select new CopierCount()
                           {
                               CopierKey = SelectedGroup.Key.CopierKey,
                               Meter = SelectedGroup.Sum(x => x.Meter),
                               MonitoredCopiers = SelectedGroup.Sum(x => x.Monitored == true ? 1 : 0),
                               RecordedPrintCounter = SelectedGroup.Sum(x => x.PrintCounter ?? 0),
                               Type = SelectedGroup.Key.Type,
                               TotalCopiers = SelectedGroup.Count()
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
                              CopierKey = string.Empty,
                              Meter = SelectedGroup.Sum(x => x.Meter),
                              MonitoredCopiers = SelectedGroup.Sum(x => x.Monitored == true ? 1 : 0),
                              RecordedPrintCounter = SelectedGroup.Sum(x => x.PrintCounter ?? 0),
                              Type = SelectedGroup.Key,
                              TotalCopiers = SelectedGroup.Count()
                          }).FirstOrDefault();

            // With no copiers of the type, the query yields null, and an empty CopierCount is
            // returned instead.
            return counts ?? new CopierCount();
        }

        public List<BrareTra.RALNOTEC.Models.Copier> ListForParent(PACopierType type, string parentKey)
        {
            return Context.Copier.Where(x => x.CopierType == type && x.ParentCopierKey == parentKey).ToList();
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
        /// Copiers of the company with at least one job of the same company created at or after
        /// hasJobsSince. The bound is inclusive.
        /// </summary>
        public List<Copier> ListHasJobs(DateTime hasJobsSince, int companyId = 1)
        {
            return (from c in Context.Copier
                    where c.CompanyId == companyId
                    let jobs = (from j in Context.Job
                                where j.DeviceId == c.Id
                                   && j.Created >= hasJobsSince
                                   && j.CompanyId == companyId
                                select j)
                    where jobs.Any()
                    select c).ToList();
        }

        /// <summary>
        /// A job counts only when both its device id and its device type match the copier. An
        /// unknown device id returns false.
        /// </summary>
        public bool HasJobs(int deviceId)
        {
            var result = Context.Copier.Where(x => x.Id == deviceId).Select(x => new
            {
                Id = x.Id,
                CopierType = x.CopierType,
                JobCount = x.JobCount,
                HasJobs = Context.Job.Any(j => j.DeviceId == deviceId && j.DeviceType == (int)x.CopierType)
            }).FirstOrDefault();

            return result != null && result.HasJobs;
        }

        /// <summary>
        /// Builds a filtered, ordered query without running it. Each filter below is added only
        /// when its criterion is present, and filters combine with AND.
        /// </summary>
        private IQueryable<CopierListItem> GetCopiersForSearch(CopierSearchCriteria criteria)
        {
            // Inner join: a copier whose ModelId has no matching model is left out of search
            // results. It is ordered by copier name, then model name.
            var query = from c in Context.Copier
                        join cm in Context.CopierModel on c.ModelId equals cm.Id
                        orderby c.Name, cm.Name
                        where (c.CompanyId == criteria.CompanyId)
                        select new CopierListItem()
                        {
                            Id = c.Id,
                            Name = c.Name,
                            Model = cm.Name,
                            Meter = c.Meter,
                            Location = c.Location ?? string.Empty,
                            CopierType = c.CopierType,
                            CopierKey = c.CopierKey,
                            Host = c.Host,
                        };

            if (!string.IsNullOrWhiteSpace(criteria.IPAddress))
            {
                query = query.Where(x => x.Host.Contains(criteria.IPAddress));
            }

            if (!string.IsNullOrWhiteSpace(criteria.Location))
            {
                query = query.Where(x => x.Location.Contains(criteria.Location));
            }

            if (!string.IsNullOrWhiteSpace(criteria.CopierName))
            {
                query = query.Where(x => x.Name.Contains(criteria.CopierName) || x.Model.Contains(criteria.CopierName));
            }

            if (criteria.CopierTypes != null && criteria.CopierTypes.Any())
            {
                // OrderBy here replaces the name ordering, so type-filtered results are sorted by
                // type alone.
                query = query.Where(x => (criteria.CopierTypes ?? new List<PACopierType>()).Contains(x.CopierType)).OrderBy(x => x.CopierType);
            }

            if (!string.IsNullOrWhiteSpace(criteria.PCServerName))
            {
                // Compared in upper case so the server name matches regardless of case. The
                // copier's key must appear within the fully qualified name of a queue on that
                // server, and only PC copiers qualify.
                query = query.Where(x => Context.Server.Any(s => s.MachineName.ToUpper() == criteria.PCServerName.ToUpper())
                                    && Context.Queue.Any(q => q.ServerId == Context.Server.FirstOrDefault(s => s.MachineName.ToUpper() == criteria.PCServerName.ToUpper()).Id && q.Fqn.ToUpper().Contains(x.CopierKey.ToUpper()))
                                    && x.CopierType == PACopierType.PC);
            }

            if (criteria.IncludeGroups.HasValue)
            {
                // "GUID0" stands for no group. With IncludeGroups set, it keeps only devices that
                // belong to no group, matched by type and key.
                if (criteria.GroupGUID == "GUID0")
                {
                    query = query.Where(x => !(Context.GroupMember.Any(m => m.DeviceType == x.CopierType && m.DeviceKey == x.CopierKey)));
                }
            }

            // Any other GroupGUID keeps copiers whose type appears among that group's members. The
            // match is on device type only, not on the individual device.
            if (criteria.GroupGUID != "GUID0")
            {
                //if a group is passed in, filter the list based upon that group
                query = query.Where(x => Context.GroupMember.Where(m => m.Group.Guid == criteria.GroupGUID).Select(m => (int)m.DeviceType).Contains((int)x.CopierType));
            }


            return query;
        }

        /// <summary>
        /// Returns the ids of PC devices that are group members in the company. It excludes any
        /// whose key also belongs to an embedded member.
        /// </summary>
        private IQueryable<int> GetMemberDeviceIdsForSearch(GroupMemberSearchCriteria criteria)
        {
            var query = from gm in Context.GroupMember
                        join g in Context.Group on gm.GroupId equals g.Id
                        join s in Context.GroupMemberSearchCriteria on gm.GroupMemberSearchCriteriaId equals s.Id
                        join c in Context.Copier on gm.DeviceId equals c.Id
                        join cm in Context.CopierModel on c.ModelId equals cm.Id
                        where (gm.DeviceType == PACopierType.PC)
                            && (g.CompanyId == criteria.CompanyId)
                            && gm.DeviceType != PACopierType.Embedded
                            && !Context.GroupMember.Any(x => x.DeviceType == PACopierType.Embedded && x.DeviceKey == gm.DeviceKey)
                        orderby c.Name, cm.Name
                        select c.Id;


            if (!string.IsNullOrWhiteSpace(criteria.IPAddressSearch))
            {
                query = query.Where(x => Context.Copier.Any(c => c.Id == x && c.Host.Contains(criteria.IPAddressSearch)));
            }

            if (!string.IsNullOrWhiteSpace(criteria.LocationSearch))
            {
                query = query.Where(x => Context.Copier.Any(c => c.Id == x && c.Location.Contains(criteria.LocationSearch)));
            }

            if (!string.IsNullOrWhiteSpace(criteria.DeviceNameSearch))
            {
                // Model ids are loaded first, so the name test below can match either the copier
                // name or its model's name.
                var modelList = Context.CopierModel.Where(x => x.Name.Contains(criteria.DeviceNameSearch)).Select(x => x.Id).ToList();

                query = query.Where(x => Context.Copier.Any(c => c.Id == x && (c.Name.Contains(criteria.DeviceNameSearch) || modelList.Contains(c.ModelId))));
            }

            // "GUID0" means no group filter, so the query is returned with only the text filters.
            if (criteria.GroupGuid == "GUID0")
            {
                return query;
            }

            //if a group is passed in, filter the list based upon that group
            query = query.Where(x => Context.GroupMember.Any(gm =>
                 ((Context.Group.FirstOrDefault(g => g.Guid == criteria.GroupGuid) ?? new Group()).Id == (gm.GroupId ?? 0))
                  && x == gm.DeviceId
                  && (gm.Group.ExclusionGroup ?? false) == false
                  && gm.Group.CompanyId == criteria.CompanyId));

            return query;
        }
    }
}
