/*
 * Serves the print queues a user can release jobs from, under printapi/queues: a server lookup by
 * name, the user's active queues with their groups, a single queue, a reader refresh and a bare
 * id/name list. Queue entities from IQueueService become ReleaseQueue objects in
 * ConvertToReleaseQueue. That method copies the entity's health fields and then awaits
 * GetQueueHealthAsync. GetQueueHealthAsync checks each printer through SpoolStatusService, one at
 * a time, and builds a FenvoVoQueueHealth snapshot. Lookups that return null answer with 404.
 */
#region

using BrareTra.RALNOTEC.ClientServices.Filters;

#endregion

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using AutoMapper;
using BrareTra.RALNOTEC.Common.Auth;
using BrareTra.RALNOTEC.Common.Config;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Helpers;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Spooling;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    using Mapper = BrareTra.RALNOTEC.Common.SafeMapper;
    using Queue = BrareTra.RALNOTEC.DataLayer.Queue;
    using QueueGroup = BrareTra.RALNOTEC.DataLayer.QueueGroup;
    using QueueServer = BrareTra.RALNOTEC.Models.ApiServer;
    using FenvoVoQueueHealth = BrareTra.RALNOTEC.Spooling.FenvoVoQueueHealth;

    [RoutePrefix("printapi/queues")]
    public class QueuesController : BaseController
    {
        private readonly IQueueService _queueService;
        private readonly INotifySecureService _secureNotify;
        private List<QueueGroup> _cachedGroups;
        /// <summary>
        /// Handed to every FenvoVoQueueHealth that GetQueueHealthAsync creates.
        /// </summary>
        private readonly IWebApiServiceFactory _webApiFactory;

        public QueuesController(IQueueService queueService, INotifySecureService secureNotify, IWebApiServiceFactory webApiFactory)
        {
            _queueService = queueService;
            _secureNotify = secureNotify;
            _webApiFactory = webApiFactory;
        }

      [Route("server/{serverName}")]
      [HttpGet]
      public IHttpActionResult GetQueueServer(string serverName)
      {
        // A null result means no such server and gives 404. Otherwise the entity is turned into a
        // ReleaseQueueServer through SafeMapper.
        var result = _queueService.GetQueueServer(serverName);
        if (result != null)
          return Ok(Mapper.Map<QueueServer, ReleaseQueueServer>(result));

        return NotFound();

      }

        [Authorize]
        [Route("release")]
        [HttpGet]
        public async Task<IHttpActionResult> GetReleaseQueuesForUser()
        {
            
            var dbQueues = _queueService.GetUserQueues();
            var serverGroups = await _queueService.GetQueueGroups();
            var giveBackForGroup = false;

            // Adds a group with id 0 if the service returned none, so queues with no group have a
            // group to be shown under.
            if (!serverGroups.Any(g => g.QueueGroupId == 0))
            {
              serverGroups.Add(new QueueGroup() { Name = "Ungrouped", Renamed = "Ungrouped", QueueGroupId = 0 });
            }
            var retQueues = new List<ReleaseQueue>();
            foreach (var q in dbQueues)
            {
              // The flag is set when no group with a non-zero id matches the queue's group id.
              // That includes queues whose group id is 0, and it runs before the active check, so
              // inactive queues can set it too.
              if (!serverGroups.Any(g => g.QueueGroupId != 0 && g.QueueGroupId == q.QueueGroupId)) giveBackForGroup = true;
              if (q.IsActive())
                retQueues.Add(await ConvertToReleaseQueue(q));
            }
          // Only one placeholder queue is added, with QueueId 0, however many queues had no
          // matching group.
          if (giveBackForGroup)
          {
            retQueues.Add(
              new ReleaseQueue()
              {
                Description = "Ungrouped",
                Name = "Ungrouped",
                ServerUri = "Ungrouped",
                QueueId = 0

              });
          }
          // Groups come back sorted by OrderWeight. Queues stay in the order the service returned
          // them.
          return Ok(new { queues = retQueues, groups = serverGroups.OrderBy(g=>g.OrderWeight) });

        }

        [Route("release/{queueid}")]
        [HttpGet]
        [Authorize]
        public async Task<IHttpActionResult> GetReleaseQueue(int queueId)
        {
            // A null result gives 404, so a queue id the user can't release from looks the same as
            // one that doesn't exist.
            var dbQueues = _queueService.GetUserReleaseQueue(queueId);
            if (dbQueues != null)
                return Ok(new
                {
                    queue = await ConvertToReleaseQueue(dbQueues)
                });
            return NotFound();
        }

        /// <summary>
        /// Refresh the Readers on a Release Queue - in case the service got out of sync
        /// </summary>
        [Route("readers")]
        [HttpPut]
        [Authorize]
        public IHttpActionResult RefreshReaders()
        {
          // A user id of 0 is taken to mean no resolved user and gives 404 before any refresh is
          // tried.
          if (PaAuth.UserId == 0) return NotFound();
          var userid =  PaAuth.UserId;
          var nc = new ReleaseQueue.NexudusClass(userid);
          
          // The readers are returned only when Refresh reports success. A failed refresh also
          // answers with 404.
          if (nc.Refresh(true))
          {
            return Ok(new { readers = nc.Readers });
          }
          return NotFound();
        }

        [Authorize]
        [HttpGet, Route("status")]
        public IHttpActionResult GetStatusForQueues()
        {
            // Unlike the release list, this list is not filtered by IsActive, so inactive queues
            // are included.
            var releaseQueues = _queueService.GetUserQueues();
            var retval = releaseQueues.Select(rele => new
            {
                Id = rele.QueueId,
                rele.Name
            }).ToList();
            return Ok(retval);
        }

        private async Task<ReleaseQueue> ConvertToReleaseQueue(Queue dbQueue)
        {
            // ServerUri is null when the queue has no QueueServer. The health fields set here are
            // repeated inside the snapshot built by GetQueueHealthAsync.
            var ret = new ReleaseQueue
            {
                Description = dbQueue.Description,
                QueueId = dbQueue.QueueId,
                Name = dbQueue.Name,
                ServerUri = dbQueue.QueueServer?.ServicesUrl,
                QueueGroupId = dbQueue.QueueGroupId,
                GroupingOrderWeight = dbQueue.GroupingOrderWeight,
                HealthScore = dbQueue.GetQueueHealthScoreString(),
                HealthCondition = dbQueue.GetHealthCondition(true),
                HealthIcons = dbQueue.GetQueueStatusIcons()
            };
            ret.QueueHealth = await GetQueueHealthAsync(dbQueue);
            return ret;
        }

        /// <summary>
        ///     This should return a QueueHealth object that contains a snapshot of each printer queue health
        /// </summary>
        private async Task<FenvoVoQueueHealth> GetQueueHealthAsync(Queue toCheck)
        {

          // These values start from the entity's own health methods. When the queue has no
          // printers they are replaced below with "n/a" and empty collections.
          var queueHealthData = new FenvoVoQueueHealth(_webApiFactory) {
            HealthIcons = toCheck.GetQueueStatusIcons(),
            HealthScore = toCheck.GetQueueHealthScoreString(),
            HealthCondition = toCheck.GetHealthCondition(true),
            IsApp = true,
            QueueId = toCheck.QueueId.ToString(),
            QueueName = toCheck.Name,
            SendMimePdfs = toCheck.SendMimePdfs,
            SubHealth = new Dictionary<string, string>(),
            Printers = new List<SpoolPrinter>(),
            IncludeFaultPrinters = toCheck.IncludeFaultPrinters
            
            
          };
            var spoolStatus = new SpoolStatusService();
            if (toCheck.Printers == null || !toCheck.Printers.Any())
            {
              queueHealthData.HealthCondition = "n/a";
              queueHealthData.HealthScore = "n/a";
              queueHealthData.HealthIcons = new List<string>();
              queueHealthData.Printers = new List<SpoolPrinter>();
              queueHealthData.SubHealth = new Dictionary<string, string>();
              return queueHealthData;
            }

            var anyPrinters = false;
            // ToList takes a copy first, so the loop runs over a fixed set of printers.
            foreach (var p in toCheck.Printers.ToList())
            {

                // Each check is awaited before the next printer is looked at. Reading Result after
                // the await does not block.
                var printBackground = spoolStatus.CheckPrinterHealth(p);
                await printBackground;
                var pr = printBackground.Result;
                var health = printBackground.Result.healthCondition;
                var score = printBackground.Result.healthScore;
                var toAdd = new SpoolPrinter
                {
                    Id = p.PrinterId,
                    Port = pr.printerPort,
                    Name = p.Name,
                    HealthScore = score,
                    Condition = health,
                    Enabled = p.Available,
                    NexudusId = p.NexudusId
                };
                toAdd.SettingsId = p.SettingsId;
                toAdd.SoundSettings = p.Settings?.Sound?.ToOtherDto<SoundSetting, SpoolSound>();

                // SubHealth holds at most five entries. An online printer is keyed by the count
                // plus one, and an offline one always by "0", so offline printers overwrite each
                // other. For example, online, offline, online gives the keys "1", "0", then "3".
                if (queueHealthData.SubHealth.Count < 5)
                    queueHealthData.SubHealth["" + (spoolStatus.IsOnline(p) ? queueHealthData.SubHealth.Count + 1 : 0)] =
                        health;
                queueHealthData.Printers.Add(toAdd);
                // A printer counts toward anyPrinters if its condition equals "online" in any
                // letter case, or for any printer at all when IncludeFaultPrinters is set.
                if (queueHealthData.IncludeFaultPrinters || toAdd.Condition.EqualsCaseInsensitive("online"))
                anyPrinters = true;
            }

          // The "No Printers online" entry is added after the real printers, which stay in the
          // list, so callers see both.
          if (!anyPrinters)
          {
            queueHealthData.Printers.Add(new SpoolPrinter()
            {
              Condition = "No Printers online",
              Name = "No Printers online",
              Enabled = false,
              HealthScore = "0"
            });
          }
          return queueHealthData;

        }

    }
}
