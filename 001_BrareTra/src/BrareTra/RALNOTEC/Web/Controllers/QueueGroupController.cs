using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Infrastructure.Utilities;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.QueueGroup;
using BrareTra.Web.Infrastructure;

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
            var servers = _queueService.FetchServers().OrderBy(o => o.DisplayName).Select(s => new SelectListItem
            {
                Value = s.Id.ToString(),
                Text = s.DisplayName
            }).ToList();
            // Value "0" is the "All Servers" sentinel. MemberList treats serverFilterId 0 as no
            // filter, so real server ids must never be 0.
            servers.Insert(0, new SelectListItem { Value = "0", Text = "All Servers", Selected = true });
            ViewData["Servers"] = servers;
            return View();
        }

        [HttpGet, AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            // Every queue is listed, tagged with its current Private group (if any), so the form
            // can show which queues are already grouped.
            var members = _queueService.FetchQueues().Select(q => new GroupMembershipViewModel
            {
                MemberId = q.Id,
                ParentGroupId = GetParentGroupId(PAQueueGroupType.Private, q),
                ParentGroupType = GetParentGroupType(PAQueueGroupType.Private, q)
            }).ToArray();
            var model = new CreateViewModel
            {
                Members = members,
                Shares = AccessControlHelper.GetCurrentSubjectFullControlShares()
            };

            return PartialView(model);
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                // Only rows the form marks with the Private type string become members. Each is
                // saved as a Derived membership with no parent id, so any ParentGroupId posted
                // back is ignored.
                _queueService.CreateQueueGroup(new QueueGroup
                {
                    Name = toCreate.Name,
                    ApiServer = _queueService.GetApiServer(toCreate.ApiServerId),
                    Members = toCreate.Members
                        .Where(q => q.ParentGroupType == PAQueueGroupType.Private.ToString())
                        .Select(q => new QueueGroupMembership
                        {
                            MemberId = q.MemberId,
                            ParentGroupId = null,
                            ParentGroupType = PAQueueGroupType.Derived
                        })
                        .ToArray()
                });
            }

            // Callers get only a success flag, with no error details when validation fails.
            return Json(new {success = ModelState.IsValid});
        }

        [HttpGet]
        public ActionResult Edit(int id)
        {
            var group = _queueService.FindQueueGroup(id);
            var members = _queueService.FetchQueues().Select(q => new GroupMembershipViewModel
            {
                MemberId = q.Id,
                ParentGroupId = GetParentGroupId(PAQueueGroupType.Private, q),
                ParentGroupType = GetParentGroupType(PAQueueGroupType.Private, q)
            }).ToArray();

            // The form is sent back as rendered HTML inside JSON. AllowGet is required because
            // this action answers GET requests.
            return Json(new
            {
                success = true,
                html = RenderPartialViewToString("_EditGroup", new EditViewModel
                {
                    Name = group.Name,
                    Members = members,
                    Shares = AccessControlHelper.GetCurrentSubjectFullControlShares()
                })
            }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            if (ModelState.IsValid)
            {
                // Only the Id is set on this entity, so the service is given nothing to identify
                // the group except its key.
                _queueService.DeleteQueueGroup(new QueueGroup {Id = id});
            }

            return Json(new { success = ModelState.IsValid });
        }

        [ValidateAntiForgeryToken, AjaxOnly, HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            if (ModelState.IsValid)
            {
                // The name argument is not applied here. The new value always goes to the group's
                // Name and is looked up as a Private group.
                _queueService.UpdateQueueGroup(PAQueueGroupType.Private, id, q => q.Name = value);
            }

            return Json(new
            {
                success = ModelState.IsValid,
                message = ModelState.FirstValidationError(string.Format("{0} is not a valid {1}", value, name))
            });
        }

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult ChangeMembership(int queueId, PAQueueGroupType groupType, int groupId)
        {
            _queueService.ChangeGroupMembership(queueId, groupId, groupType);

            // Returns an empty body whatever the outcome, so the client gets no confirmation
            // payload.
            return new EmptyResult();
        }

        [AjaxOrChildActionOnly]
        public ActionResult MemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            var group = _queueService.FetchQueueGroup(groupId);
            var items = _queueService
                .FetchQueues()
                .Where(m => ((serverFilterId == 0) || (m.ApiServer.Id == serverFilterId)))
                .Select(m => new MemberListItemViewModel(m, GetParentGroupId(group.Type, m),
                                                         GetParentGroupType(group.Type, m)));
            return PartialView(items.AsPagedResultsViewModel(pagingInfo));
        }

        [AjaxOrChildActionOnly]
        public ActionResult ChangeMemberList(int groupId, int serverFilterId, PagingInfo pagingInfo)
        {
            return PartialView(new MemberListViewModel(_queueService.FetchApiServers(), pagingInfo));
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
        /// Returns the parent id of the first membership of the given type. A queue with no such
        /// membership and a membership with a null parent id both give 0, so callers cannot tell
        /// these cases apart.
        /// </summary>
        private int GetParentGroupId(PAQueueGroupType groupType, Queue member)
        {
            return (from m in member.Groups
                    where m.ParentGroupType == groupType
                    select m.ParentGroupId.GetValueOrDefault()).FirstOrDefault();
        }

        /// <summary>
        /// Returns the type's enum name, such as "Private", or null when the queue has no
        /// membership of that type. Create compares against this string.
        /// </summary>
        private string GetParentGroupType(PAQueueGroupType groupType, Queue member)
        {
            return (from m in member.Groups
                    where m.ParentGroupType == groupType
                    select m.ParentGroupType.ToString()).FirstOrDefault();
        }

    }
}
