/*
 * Serves the admin screens for queue groups: listing groups, creating, renaming and deleting them,
 * and moving print queues between groups. Each action calls the injected queue service, turns its
 * entities into view models or JSON, and returns a view, a partial view or a JSON result. The list
 * and membership partials page their data through AsPagedResultsViewModel. Writes go through the
 * service and come back either as ModelState errors or as a ValidateResult shaped by Result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Infrastructure.Utilities;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.QueueGroup;
using BrareTra.Web.Infrastructure;
using QueueGroup = BrareTra.RALNOTEC.DataLayer.QueueGroup;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The feature requirement is the bitwise OR of the Analyze and Secure license flags. The
    /// attribute sits on the class, so it covers every action.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin, RequireFeature = PALicenseFeatures.Analyze | PALicenseFeatures.Secure)]
    public class QueueGroupController : InlineUpdateController
    {
        /// <summary>
        /// This is the only dependency. Every read and write in the controller goes through it.
        /// </summary>
        private readonly IQueueService _queueService;

        public QueueGroupController(IQueueService queueService)
        {
            _queueService = queueService;
        }

        public ActionResult Index()
        {
            var servers = _queueService.FetchServers().OrderBy(o => o.DisplayName).Select(s => new SelectListItem
            {
                Value = s.Id.ToString(),
                Text = s.DisplayName
            }).ToList();
            // The "0" value matches the convention in Members, where a server id of 0 means no
            // server filter. The entry is inserted at index 0, so it stays first ahead of the
            // name-sorted servers.
            servers.Insert(0, new SelectListItem { Value = "0", Text = "All Servers", Selected = true });
            ViewData["Servers"] = servers;
            // Null is passed as the paging info here, unlike QueueGroupList, which passes the
            // caller's PagingInfo.
            return View(_queueService.FetchQueueGroups(null).Select(g => new GroupListItemViewModel(g)).ToList());
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            return PartialView(new CreateViewModel());
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                var group = new QueueGroup
                {
                    Name = toCreate.Name,
                };
                // QueueGroupId is read after CreateGroup returns, so the response carries whatever
                // key the entity holds at that point.
                return Result(_queueService.CreateGroup(group), group.QueueGroupId);
            }

            // This line is only reached when the model is invalid, so success is always false
            // here.
            return Json(new {success = ModelState.IsValid});
        }

        /// <summary>
        /// The group with its queues, and the other queues with their groups (to move one in).
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            var group = _queueService.FindQueueGroup(id);
            if (group == null)
                return HttpNotFound();
            // Server id 0 takes every queue on every server.
            ViewData["Queues"] = Members(0);
            return View(new EditViewModel { QueueGroupId = group.QueueGroupId, Name = group.Name });
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            if (ModelState.IsValid)
            {
                // Only the Id is set on this entity, so the service is given nothing to identify
                // the group except its key.
                // A group that still holds queues is kept (the service says why).
                ModelState.AddModelError("QueueGroupId", _queueService.DeleteQueueGroup(new QueueGroup {Id = id}));
            }

            // ModelState.IsValid is read after the service's message has been added, so success
            // reports whether that message left the state invalid.
            return Json(new { success = ModelState.IsValid, message = ModelState.FirstValidationError("The group was not deleted.") });
        }

        [ValidateAntiForgeryToken, AjaxOnly, HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            if (ModelState.IsValid)
            {
                // The name argument is not applied here. The new value always goes to the group's
                // Name and is looked up as a Compatibility group.
                ModelState.AddModelError(name, _queueService.UpdateQueueGroup(PAQueueGroupType.Compatibility, id, q => q.Name = value));
            }

            // With value "Q1" and name "Name", the fallback message reads "Q1 is not a valid
            // Name".
            return Json(new
            {
                success = ModelState.IsValid,
                message = ModelState.FirstValidationError(string.Format("{0} is not a valid {1}", value, name))
            });
        }

        /// <summary>
        /// Moves the queue into the group; a queue that keeps users can't change group (the
        /// service's error comes back).
        /// </summary>
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult ChangeMembership(int queueId, PAQueueGroupType groupType, int groupId)
        {
            // The response echoes the target groupId, not the queue id.
            return Result(_queueService.AddQueueToGroup(queueId, groupId), groupId);
        }

        [AjaxOrChildActionOnly]
        public ActionResult MemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            // Filtering and paging run in memory on the full list that Members builds.
            var items = Members(serverFilterId).Where(m => m.CurrentGroupId == groupId);
            return PartialView(items.AsPagedResultsViewModel(pagingInfo));
        }

        [AjaxOrChildActionOnly]
        public ActionResult ChangeMemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            // Only queues outside the group are listed, as candidates to move in. GroupId goes
            // into the page model so each row knows which group it is being moved to.
            return PartialView(Members(serverFilterId).Where(m => m.CurrentGroupId != groupId).AsPagedResultsViewModel(pagingInfo, new MemberListViewModel { GroupId = groupId }));
        }

        [AjaxOrChildActionOnly]
        public ActionResult QueueGroupList(PagingInfo pagingInfo)
        {
            var groups = _queueService
                .FetchQueueGroups(pagingInfo)
                .Select(g => new GroupListItemViewModel(g));
            return PartialView(groups.AsPagedResultsViewModel(pagingInfo));
        }

        /// <summary>
        /// Every queue (of the server given; 0 for all) with its group.
        /// </summary>
        private List<MemberListItemViewModel> Members(int serverFilterId)
        {
            // Maps each group id to its name. ToDictionary throws if two groups share an id.
            var groups = _queueService.GetGroups().ToDictionary(g => g.QueueGroupId, g => g.Name);
            return _queueService.GetQueues()
                .Where(q => serverFilterId == 0 || q.QueueServerId == serverFilterId)
                .Select(q => new MemberListItemViewModel
                {
                    QueueId = q.QueueId,
                    PrinterSpoolName = q.PrintSpoolName,
                    CurrentGroupId = q.QueueGroupId,
                    CurrentGroupName = groups.TryGetValue(q.QueueGroupId, out var name) ? name : null
                }).ToList();
        }

        private ActionResult Result(ValidateResult result, int id)
        {
            // The JSON carries Success, the given Id, and only the Message text of each error.
            return Json(new { result.Success, Id = id, Errors = result.Errors.Select(e => e.Message) });
        }
    }
}
