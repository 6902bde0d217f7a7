using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.QueueGroup;
using BrareTra.Web.Infrastructure;
using QueueGroup = BrareTra.RALNOTEC.DataLayer.QueueGroup;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin, RequireFeature = PALicenseFeatures.Analyze | PALicenseFeatures.Secure)]
    public class QueueGroupController : InlineUpdateController
    {
        private readonly IQueueService _queueService;

        public QueueGroupController(IQueueService queueService)
        {
            _queueService = queueService;
        }

        public ActionResult Index()
        {
            return View(_queueService.GetGroups().Select(g => new GroupListItemViewModel { QueueGroupId = g.QueueGroupId, Name = g.Name }).ToList());
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            return PartialView(new CreateViewModel());
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate)
        {
            if (!ModelState.IsValid)
                return PartialView(toCreate);
            var group = new QueueGroup { Name = toCreate.Name };
            return Result(_queueService.CreateGroup(group), group.QueueGroupId);
        }

        /// <summary>
        /// The group with its queues, and the other queues with their groups (to move one in).
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            var group = _queueService.GetGroup(id);
            if (group == null)
                return HttpNotFound();
            ViewData["Queues"] = Members(0);
            return View(new EditViewModel { QueueGroupId = group.QueueGroupId, Name = group.Name });
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // A group that still holds queues is kept (the service says why).
            return Result(_queueService.DeleteGroup(id), id);
        }

        [ValidateAntiForgeryToken, AjaxOnly, HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // The name argument is not applied here. The new value always goes to the group's
            // Name.
            var group = _queueService.GetGroup(id);
            group.Name = value;
            return Result(_queueService.UpdateGroup(group), id);
        }

        /// <summary>
        /// Moves the queue into the group; a queue that keeps users can't change group (the
        /// service's error comes back).
        /// </summary>
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult ChangeMembership(int queueId, PAQueueGroupType groupType, int groupId)
        {
            return Result(_queueService.AddQueueToGroup(queueId, groupId), groupId);
        }

        [AjaxOrChildActionOnly]
        public ActionResult MemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            return PartialView(Page(Members(serverFilterId).Where(m => m.CurrentGroupId == groupId), groupId, pagingInfo));
        }

        [AjaxOrChildActionOnly]
        public ActionResult ChangeMemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            return PartialView(Page(Members(serverFilterId).Where(m => m.CurrentGroupId != groupId), groupId, pagingInfo));
        }

        [AjaxOrChildActionOnly]
        public ActionResult QueueGroupList(PagingInfo pagingInfo)
        {
            return PartialView(_queueService.GetGroups().Select(g => new GroupListItemViewModel { QueueGroupId = g.QueueGroupId, Name = g.Name }).ToList());
        }

        /// <summary>
        /// Every queue (of the server given; 0 for all) with its group.
        /// </summary>
        private List<MemberListItemViewModel> Members(int serverFilterId)
        {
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

        private static MemberListViewModel Page(IEnumerable<MemberListItemViewModel> items, int groupId, PagingInfo pagingInfo)
        {
            var all = items.ToList();
            var paged = pagingInfo == null || pagingInfo.PageSize <= 0 ? all : all.Skip(pagingInfo.PageSize * pagingInfo.PageIndex).Take(pagingInfo.PageSize).ToList();
            return new MemberListViewModel { GroupId = groupId, Info = pagingInfo, Items = paged, TotalItemCount = all.Count };
        }

        private ActionResult Result(ValidateResult result, int id)
        {
            return Json(new { result.Success, Id = id, Errors = result.Errors.Select(e => e.Message) });
        }
    }
}
