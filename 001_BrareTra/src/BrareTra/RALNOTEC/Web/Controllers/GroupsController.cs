/*
 * Serves the group management screens. It builds the group forms and tree views, creates, edits,
 * deletes and moves groups, lists and changes the users or printers in a group, feeds a searchable
 * group dropdown, and fetches directory group structures for import. Most actions read groups
 * through the group service, sort them by depth and then by id, and map them through a
 * GroupListItemMapper into view models, with GetTreeListStructure and GetSimpleGroupStructure as
 * the shared builders. Changes that succeed set a user notification and call ClearAppDataCache.
 * Directory import takes two requests: the GET stores its view model in session, and the POST
 * takes it back out and clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.Helpers;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Utilities;
using NLog;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Web.ViewModels.Group;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.DirectoryServices;
using System.Text;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The policy and license requirements sit on the class, so MVC applies them to every action
    /// below.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers | PAPolicies.CanManagePrinters,
        RequireFeature = PALicenseFeatures.Analyze)]
    public class GroupsController : InlineUpdateController
    {
        /// <summary>
        /// One static logger for the class; only the two directory import actions write to it.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These services are held for the life of the controller instance, and the group service
        /// does every group read and write here.
        /// </summary>
        private readonly IGroupService _groupService;
        private readonly IPrinterService _printerService;
        private readonly IDirectoryService _adService;
        private readonly ICompanyService _companyService;

        public GroupsController(IGroupService groupService, IUserService userService, IPrinterService printerService, IDirectoryService adService, ICompanyService companyService)
        {
            // None of the injected services is checked for null, so a missing one only fails when
            // an action first uses it.
            _groupService = groupService;
            _printerService = printerService;
            _adService = adService;
            _companyService = companyService;
        }

        #region CreateEditAddRemove
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult AddMember(int objectId, int groupId)
        {
            // The service's boolean result only picks the notification text, and the response is
            // 200 either way, so the client learns the outcome from the notification.
            if (_groupService.AddPrinterToGroup(objectId, groupId))
                SetNotification("Printer added to group successfully.", NotificationType.Success);
            else
                SetNotification("An error occurred trying to add the printer to the group, please try again.", NotificationType.Error);
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ChildList(int groupId)
        {
            // The children come from the group service and render through the shared _GroupList
            // partial.
            List<Group> model = _groupService.ListChildrenForGroup(groupId, true);
            return PartialView("_GroupList", model);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create(int parentGroupId, bool redirect = true)
        {
            var model = new GroupViewModel();
            // All groups in depth-then-id order; the requested parent is looked up among them and
            // mapped to prefill the new group form.
            var allGroups = _groupService.GetAllGroups()
                .OrderBy(g => g.Depth).ThenBy(g => g.GroupId).ToList();

            var mapper = new GroupListItemMapper();
            var currentGroup = allGroups.FirstOrDefault(g => g.GroupId == parentGroupId);

            var listItemViewModel = mapper.MapItem(currentGroup);

            // redirect picks where Cancel leads: the Index overview when true, the Manage page
            // when false; ReturnToParent is its inverse, so a form opened from Manage goes back
            // there.
            if (redirect)
                model.CancelAction = "Index";
            else
                model.CancelAction = "Manage";

            model.ReturnToParent = !redirect;
            model.Group = listItemViewModel;
            model.SubGroups = new List<GroupListItemViewModel>();
            // With redirect true the type dropdown also offers the all-types entry; see
            // GetAllGroupTypes.
            GetAllGroupTypes(redirect, model);
            model.TreeNodes = GetSimpleGroupStructure();
            // Stored directory settings for the group, if any, are copied into
            // model.DirectoryGroupSettings in place, so that object must already exist when
            // settings are found.
            AssociateDirectoryGroupSettingsToGroup(model.DirectoryGroupSettings, model.Group);
            ClearAppDataCache();

            return PartialView("_GroupForm", model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult Create(GroupViewModel model)
        {
            if (ModelState.IsValid)
            {
                // Only parent id, name and type are copied from the posted form into the new
                // entity.
                var newGroup = new Group
                {
                    ParentGroupId = model.Group.ParentGroupId,
                    Name = model.Group.Name,
                    Type = model.Group.Type
                };

                // Any exception from the service becomes a 500 with an error notification; the
                // exception is not logged here.
                try
                {
                    _groupService.Create(newGroup);
                    SetNotification("New group created successfully.", NotificationType.Success);
                    ClearAppDataCache();
                }
                catch (Exception)
                {
                    SetNotification("An error occurred trying to create the new group, please try again.", NotificationType.Error);
                    return new HttpStatusCodeResult(System.Net.HttpStatusCode.InternalServerError);
                }

                return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
            }
            // On invalid input the same form partial comes back with the posted values, so the
            // client can show the validation messages in place.
            AddErrorsToModel(model);

            return PartialView("_GroupForm", model);
        }

        [AjaxOnly]
        [HttpPost]
        public ActionResult Delete(int groupId)
        {
            // The group is read before deletion so its name is still at hand for the success
            // message.
            var group = _groupService.GetGroup(groupId);
            try
            {
                _groupService.Delete(groupId);
                SetNotification(string.Format("Group '{0}' deleted successfully.", group.Name), NotificationType.Success);
                ClearAppDataCache();
            }
            catch (Exception e)
            {
                // Every failure is reported to the user as the group or a descendant being in use,
                // whatever exception was thrown.
                SetNotification("An error occurred trying to get delete the group. This is because the group or one of its children is in use.", NotificationType.Error);
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.InternalServerError);
            }
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
        }

        [HttpGet]
        public ActionResult Edit(int groupId)
        {
            // Unlike Create, CancelAction and ReturnToParent stay at their defaults, and a full
            // view rather than a partial is returned, so the form can open as a page.
            var group = _groupService.GetGroup(groupId);

            var mapper = new GroupListItemMapper();
            var listItemViewModel = mapper.MapItem(group);
            var model = new GroupViewModel();

            model.Group = listItemViewModel;
            model.SubGroups = new List<GroupListItemViewModel>();
            GetAllGroupTypes(true, model);
            model.TreeNodes = GetSimpleGroupStructure();
            AssociateDirectoryGroupSettingsToGroup(model.DirectoryGroupSettings, model.Group);
            ClearAppDataCache();

            return View("_GroupForm", model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult Edit(GroupViewModel model)
        {
            if (ModelState.IsValid)
            {
                // The stored group is reloaded and only parent, name and type are overwritten, so
                // fields the form does not carry keep their stored values.
                var group = _groupService.GetGroup(model.Group.GroupId);
                group.ParentGroupId = model.Group.ParentGroupId;
                group.Name = model.Group.Name;
                group.Type = model.Group.Type;

                try
                {
                    _groupService.Update(group);
                    SetNotification("Group changes saved successfully.", NotificationType.Success);
                    ClearAppDataCache();
                }
                catch (Exception e)
                {
                    SetNotification("An error occurred trying to update changes to the group, please try again.", NotificationType.Error);
                    return new HttpStatusCodeResult(System.Net.HttpStatusCode.InternalServerError);
                }

                return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
            }
            AddErrorsToModel(model);

            return PartialView("_GroupForm", model);
        }

        [HttpGet]
        public ActionResult Index(PAGroupMembershipType type)
        {
            // The overview starts from the tree for id 0, which GetTreeListStructure turns into
            // the single expanded global root node.
            return View("GroupOverview", GetTreeListStructure(0));
        }

        [HttpGet]
        public ActionResult Manage(int groupId)
        {
            var model = new ManageGroupsViewModel();

            // The tree is built around the requested group. The loop then climbs ParentId links
            // until a group has no parent, so ParentGroupId ends up as the top-level ancestor.
            // Example: for a chain 7 → 3 → 1 where 1 has no parent, groupId 7 yields 1, and a
            // top-level group yields itself.
            model.Group = GetTreeListStructure(groupId);
            var parentId = groupId;
            var parent = _groupService.GetGroup(parentId);
            while (parent.ParentId != null)
            {
                parentId = parent.ParentId.Value;
                parent = _groupService.GetGroup(parentId);
            }
            model.Group.ParentGroupId = parentId;

            return View("GroupManage", model);
        }
        
        #endregion

        #region MemberListActions
        [HttpGet]
        public ActionResult ChangeMembers(PagingInfo pagingInfo, MemberSearchCriteria searchCriteria, int groupId)
        {
            var group = _groupService.GetGroup(groupId);
            // Asked for as a page (not the manage page's child list): every user or printer, the
            // group's members checked, to change them at once.
            if (!ControllerContext.IsChildAction && !Request.IsAjaxRequest())
            {
                // The search text goes back to the page so its form can post it again and the POST
                // rebuilds the same rows.
                ViewData["SearchText"] = searchCriteria.SearchText;
                return View(new GroupWebGridPage { GroupId = groupId, GroupType = group.Type, Items = MemberRows(group, searchCriteria.SearchText) });
            }
            // As a child or Ajax request it instead pages through the users or printers not yet in
            // the group, as candidates to add.
            var model = new MemberListViewModel();
            var noItems = false;
            var totalMembers = 0;
            
            //Get the group members
            List<IBrareTraModelBase> members;
            // Printer groups page through printers outside the group; every other type pages
            // through users outside it, with the ImmediateGroupOnly flag passed along.
            switch (group.Type)
            {
                case PAGroupMembershipType.Printer:
                    members = _groupService.GetPrintersNotInGroup(groupId, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage);
                    totalMembers = _groupService.GetCountPrintersNotInGroup(groupId, searchCriteria.Query);
                    noItems = members.Count <= 0;
                    model.ColumnMap = new MemberListMapper().PrinterMap;
                    break;
                default:
                    members = _groupService.GetUsersNotInGroup(groupId, searchCriteria.ImmediateGroupOnly, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage);
                    totalMembers = _groupService.GetCountUsersNotInGroup(groupId, searchCriteria.ImmediateGroupOnly, searchCriteria.SearchText);
                    noItems = members.Count <= 0;
                    model.ColumnMap = new MemberListMapper().UserMap;
                    break;
            }

            // If mapping the items throws, the raw member list is used so the partial still
            // renders; paging info and the total are set the same way on both paths.
            try
            {
                model.MembershipItems = members.AutoMap<BrareTra.RALNOTEC.Models.Printer>();
                model.PagingInfo = pagingInfo;
                pagingInfo.TotalItems = totalMembers;
            }
            catch (Exception e)
            {
                model.MembershipItems = members;
                model.PagingInfo = pagingInfo;
                pagingInfo.TotalItems = totalMembers;
            }

            model.SearchCriteria = searchCriteria;

            return PartialView("_ChangeMemberList", model);
        }
        
        /// <summary>
        /// The change members page's form: of the users or printers it listed (those the search
        /// text finds), the checked ones become members of the group and the others leave it.
        /// </summary>
        [HttpPost]
        public ActionResult ChangeMembers(int groupId, string searchText, List<int> memberIds)
        {
            // An unknown id returns 404 before any membership changes.
            var group = _groupService.Get(groupId);
            if (group == null)
                return HttpNotFound();
            // The rows are rebuilt with the same search text the page used, so only rows the form
            // listed can change, and a posted id outside them is ignored. Example: rows A (member)
            // and B (not member) with posted ids [B] remove A and add B.
            foreach (GroupMemberRow row in MemberRows(group, searchText))
            {
                // A null memberIds, which is what arrives when nothing is checked, counts as
                // unchecking every listed row.
                bool member = memberIds != null && memberIds.Contains(row.ObjectId);
                if (member && !row.Checked)
                    _groupService.AddPrinterToGroup(row.ObjectId, groupId);
                else if (!member && row.Checked)
                    _groupService.RemovePrinterFromGroup(row.ObjectId, groupId);
            }
            // Redirecting back to the GET with the same search text shows the updated state, and
            // refreshing the page does not resubmit the form.
            return RedirectToAction("ChangeMembers", new { groupId, searchText });
        }

        /// <summary>The group's members (checked) and the other users or printers, by name.</summary>
        private List<GroupMemberRow> MemberRows(Group group, string searchText)
        {
            // Both lists are fetched as page 1 with int.MaxValue items, so one call returns every
            // match; the user queries pass true for the flag that the GET list takes from
            // ImmediateGroupOnly.
            bool printers = group.Type == PAGroupMembershipType.Printer;
            var members = printers ? _groupService.GetPrintersInGroup(group.GroupId, searchText, 1, int.MaxValue) : _groupService.GetUsersInGroup(group.GroupId, true, searchText, 1, int.MaxValue);
            var others = printers ? _groupService.GetPrintersNotInGroup(group.GroupId, searchText, 1, int.MaxValue) : _groupService.GetUsersNotInGroup(group.GroupId, true, searchText, 1, int.MaxValue);
            // Members and non-members are merged and sorted by display name, so checked rows are
            // interleaved with unchecked ones rather than listed first.
            return members.Select(m => Row(m, true)).Concat(others.Select(m => Row(m, false))).OrderBy(r => r.Username).ToList();
        }

        private static GroupMemberRow Row(IBrareTraModelBase member, bool isMember)
        {
            // Anything that is not a User is treated as a Printer; user rows carry the domain, and
            // printer rows leave it unset and use the printer name as the display name.
            var user = member as User;
            var printer = member as Printer;
            return user != null
                ? new GroupMemberRow { ObjectId = user.UserId, Checked = isMember, Username = user.UserName, Domain = user.Domain }
                : new GroupMemberRow { ObjectId = printer.DeviceId, Checked = isMember, Username = printer.Name };
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Members(PagingInfo pagingInfo, MemberSearchCriteria searchCriteria, int groupId)
        {
            // Lists the group's current members, unlike the GET ChangeMembers child list, which
            // lists candidates.
            var group = _groupService.GetGroup(groupId);
            var model = new MemberListViewModel();
            var noItems = false;
            var totalMembers = 0;
            
            //Get the group members
            List<IBrareTraModelBase> members;
            switch (group.Type)
            {
                case PAGroupMembershipType.User:
                    // ImmediateGroupOnly false takes members of descendant groups too, and true
                    // limits the list to the group itself; the page query and the count make the
                    // same choice, so the pager total matches the list.
                    members = !searchCriteria.ImmediateGroupOnly ?
                        _groupService.GetUsersWithPrintersInGroupAndSubGroups(groupId, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage)
                        :
                        _groupService.GetUsersWithPrintersInGroup(groupId, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage);
                    totalMembers = !searchCriteria.ImmediateGroupOnly ?
                        _groupService.GetCountUsersWithPrintersInGroupAndSubGroups(groupId, searchCriteria.Query)
                        :
                        _groupService.GetCountUsersWithPrintersInGroup(groupId, searchCriteria.Query);
                    // The emptiness check is separate from the page: it asks for the first page of
                    // the group's users, at the pager's page size, and is true when that page is
                    // empty.
                    noItems = !_groupService.GetUsersInGroup(groupId, searchCriteria.ImmediateGroupOnly, searchCriteria.SearchText,
                        1, pagingInfo.ItemsPerPage).Any();
                    model.ColumnMap = new MemberListMapper().UserMap;
                    break;
                default:
                    members = !searchCriteria.ImmediateGroupOnly ?
                        _groupService.GetPrintersInGroupAndSubGroups(groupId, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage)
                        :
                        _groupService.GetPrintersInGroup(groupId, searchCriteria.Query, pagingInfo.PageNumber, pagingInfo.ItemsPerPage);
                    totalMembers = !searchCriteria.ImmediateGroupOnly ?
                        _groupService.GetCountPrintersInGroupAndSubGroups(groupId, searchCriteria.Query)
                        :
                        _groupService.GetCountPrintersInGroup(groupId, searchCriteria.Query);
                    // For printer groups the check always looks at the group's own printers,
                    // whatever ImmediateGroupOnly says.
                    noItems = !_groupService.GetPrintersInGroup(groupId, searchCriteria.Query, 1, pagingInfo.ItemsPerPage).Any();
                    model.ColumnMap = new MemberListMapper().PrinterMap;
                    break;
            }

            try
            {
                model.MembershipItems = members.AutoMap<BrareTra.RALNOTEC.Models.Printer>();
                model.PagingInfo = pagingInfo;
                pagingInfo.TotalItems = totalMembers;
            }
            catch (Exception e)
            {
                model.MembershipItems = members;
                model.PagingInfo = pagingInfo;
                pagingInfo.TotalItems = totalMembers;
            }

            model.SearchCriteria = searchCriteria;

            // An empty group gets the _NoMemberForm partial instead of an empty table, even though
            // the model has been built.
            if (noItems)
                return PartialView("_NoMemberForm");
            
            return PartialView("_MemberList", model);
        }

        [AjaxOnly]
        [HttpPost]
        public ActionResult Move(int sourceGroupId, int destinationGroupId)
        {
            try
            {
                // Every printer of the source group goes to the destination in one service call; a
                // failure gives a 500 and an error notification.
                _groupService.MovePrintersToGroup(sourceGroupId, destinationGroupId);
                SetNotification("Printers moved successfully.", NotificationType.Success);
                ClearAppDataCache();
            }
            catch (Exception e)
            {
                SetNotification("An error occurred trying to move these printers, please try again.", NotificationType.Error);
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.InternalServerError);
            } 
            
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
        }
        
        [HttpGet]
        public ActionResult Printers()
        {
            // Printers and Users both answer with an empty result and no content.
            return new EmptyResult();
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult RefreshTree(int id)
        {
            // Rebuilds the tree around the given group for an Ajax refresh; id 0, an unknown id or
            // a top-level group yields the global root node.
            var rootGroup = GetTreeListStructure(id);
            return PartialView("_GroupStructure", rootGroup);
        }

        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult RemoveMember(int objectId, int groupId)
        {
            if (_groupService.RemovePrinterFromGroup(objectId, groupId))
                SetNotification("Printer removed from group.", NotificationType.Success);
            else
                SetNotification("An error occurred trying to remove the printer from the group, please try again.", NotificationType.Error);
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.OK);
        }
        
        [HttpGet]
        public ActionResult Users()
        {
            return new EmptyResult();
        }

        #endregion

        #region DropDowns

        [AjaxOnly]
        public ActionResult Select2Search(PAGroupMembershipType groupType, bool allowAll = false, string searchTerm = null)
        {
            // Groups of the requested type in depth-then-id order, so a parent is mapped before
            // its children.
            var groups = _groupService.List(groupType)
                .OrderBy(g => g.Depth)
                .ThenBy(g => g.GroupId)
                .ToList();

            var mapper = new GroupListItemMapper();

            // allowAll puts a synthetic id 0 group first, labelled for all printers or all users
            // by type, so the dropdown can pick the global scope.
            if (allowAll)
            {
                switch (groupType)
                {
                    case PAGroupMembershipType.Printer:
                        groups.Insert(0, new Group
                        {
                            GroupId = 0,
                            Name = PAResources.Printer_Global_Description,
                            SubGroups = new List<Group>()
                        });
                        break;
                    default:
                        groups.Insert(0, new Group
                        {
                            GroupId = 0,
                            Name = PAResources.User_Global_Description,
                            SubGroups = new List<Group>()
                        });
                        break;
                }
            }
            
            foreach (var f in groups)
            {
                // MapItem is called for its effect of filling mapper.SearchResults; its return
                // value is not used.
                mapper.MapItem(f);
            }
            var model = mapper.SearchResults;

            // The filter is a case-insensitive substring match on the name, so "lab" matches both
            // "Lab 2" and "Collaboration"; an empty or whitespace term keeps every result,
            // including the id 0 entry.
            if (!string.IsNullOrWhiteSpace(searchTerm))
                model = mapper.SearchResults.Where(g =>
                    g.Name.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0).ToList();

            // totalRecords counts the filtered list, not all groups; JsonRequestBehavior.AllowGet
            // is needed because MVC otherwise refuses to return JSON to a GET request.
            return Json(new { items = model.Select(i => new
            {
                id = i.GroupId,
                itemName = i.Name,
                groupType = i.Type
            }).ToList(), totalRecords = model.Count }, JsonRequestBehavior.AllowGet);
        }

        #endregion
        
        #region ImportExport
        private void AssociateDirectoryGroupSettingsToGroup(DirectoryGroupSettingsViewModel settingsModel, GroupListItemViewModel group)
        {
            // With no stored settings nothing is copied and the view model keeps what it had;
            // RoleMappings is replaced only when the stored list exists.
            var dgs = _groupService.GetDirectoryGroupSetting(group.GroupId);
            if(dgs != null)
            {
                settingsModel.DomainName = dgs.DomainName;
                settingsModel.LDAPPath = dgs.LDAPPath;
                settingsModel.Enabled = dgs.Enabled;
                settingsModel.ImportUsers = dgs.ImportUsers;
                settingsModel.SingleImportServerManaged = dgs.SingleImportServerManaged;
                settingsModel.SingleImportOnlyUsingMap = dgs.SingleImportOnlyUsingMap;
                settingsModel.Username = dgs.Username;
                settingsModel.Password = dgs.Password;
                settingsModel.UpdateJobInterval = dgs.UpdateJobInterval;
                if (dgs.RoleMappings != null)
                {
                    settingsModel.RoleMappings = dgs.RoleMappings.Select(rm => new DirectoryGroupRoleMappingViewModel
                    {
                        DomainName = rm.DomainName,
                        User = rm.User,
                        Role = rm.Role
                    }).ToList();
                }
            }
        }

        [HttpGet]
        public ActionResult ImportDirectoryStructure()
        {
            // The cache is cleared first, and ModelState below is emptied so the fresh form shows
            // no validation errors.
            ClearAppDataCache();
            var model = new GroupImportViewModel
            {
                Groups = new List<SelectListItem>(),
                AvailableDomains = new List<SelectListItem>(),
                DomainGroups = new List<TreeNode>()
            };
            ModelState.Clear();
            // Any failure while reading domains keeps the partly filled model, logs the error and
            // shows a warning instead of failing the page.
            try
            {
                model.Groups = GetSimpleGroupStructure();
                var adDomains = _adService.GetAllLocalComputerDomains().ToList();
                model.AvailableDomains = GetFindDomainComputers(adDomains);
                // the POST reads the offered domains back from here
                Session[Global.PAGROUPIMPORTEXPORTSESSION] = model;
                // With exactly one local domain, its group structure is loaded at once for
                // model.DefaultDomain, so the user does not have to pick a domain.
                if(adDomains.Count() == 1)
                {
                    model.Groups = GetSimpleGroupStructure();
                    var domStructure = _adService.GetDomainGroupStructure(model.DefaultDomain);
                    model.DomainGroups = GetSimpleDomainGroupStructure(domStructure);
                }

            }
            catch (Exception e)
            {
                SetNotification("An error occurred trying to retrieve the domain structures, please try again.", NotificationType.Warning);
                Log.Error(e, "ImportDirectoryStructure(Get)");
            }
            return View("GroupsDirectoryImport", model);
        }
        
        [HttpPost]
        public ActionResult ImportDirectoryStructure(GroupImportViewModel importDetails)
        {
            // The model stored by the GET supplies the domain list to check against. Without it
            // (an expired session or a POST with no GET before it) a fallback with no domains is
            // built, so a changed domain is then rejected.
            var model = Session[Global.PAGROUPIMPORTEXPORTSESSION] as GroupImportViewModel ?? new GroupImportViewModel
            {
                Groups = GetSimpleGroupStructure(),
                AvailableDomains = new List<SelectListItem>(),
                DomainGroups = new List<TreeNode>()
            };
            // The entry is cleared at once, so a second POST without a new GET works from the
            // fallback model.
            Session[Global.PAGROUPIMPORTEXPORTSESSION] = null;

            if (ModelState.IsValid)
                try
                {
                    // MyDomain keeps SelectedDomain as posted. ChangeDomain accepts the typed name
                    // only if it equals, case-sensitively, the text of an offered domain, and then
                    // copies it into SelectedDomain. Any other value throws and is caught below as
                    // a model error.
                    switch (importDetails.SelectedDomainFilterType)
                    {
                        case PAImportExportADSourceFilterType.MyDomain:
                            break;
                        case PAImportExportADSourceFilterType.ChangeDomain:
                            var domains = model.AvailableDomains.Select(ad => ad.Text).ToList();
                            if (domains.Contains(importDetails.ChangedDomainName) == false)
                            {
                                ModelState.AddModelError("ChangedDomainName", PAResources.Validation_GroupExport_InvalidDomainFilter);
                                // This path returns the posted details, not the session model, to
                                // the view.
                                return View("GroupsDirectoryImport", importDetails);
                            }
                            importDetails.SelectedDomain = importDetails.ChangedDomainName;
                            break;
                        default: throw new ArgumentOutOfRangeException();
                    }
                    // A successful lookup, made with the posted credentials, answers with JSON
                    // tree nodes rather than a view.
                    var dgStructure = _adService.GetDomainGroupStructure(importDetails.SelectedDomain, importDetails.Username, importDetails.Password);
                    return Json(GetSimpleDomainGroupStructure(dgStructure), JsonRequestBehavior.AllowGet);
                }
                catch (Exception e)
                {
                    // A failure is attached to SelectedDomain as a warning, and the import view is
                    // shown again with the stored domain lists; invalid model state reaches the
                    // same view.
                    ModelState.AddModelError(e, ValidationErrorType.Warning, "SelectedDomain");
                    Log.Error("ImportDirectoryStructure(Post)", e);
                }

            return View("GroupsDirectoryImport", model);
        }
		#endregion
        
        #region Utilities

        private void GetAllGroupTypes(bool redirect, GroupViewModel model)
        {
            // Values are the strings posted back as the group type; the all-types entry "2" is
            // offered only when redirect is true, so a form opened from Manage must pick printers
            // or users.
            if(redirect)
                model.GroupTypes = new List<SelectListItem>
                {
                    new SelectListItem
                    {
                        Text = PAResources.Global_AllTypes,
                        Value = "2"
                    },
                    new SelectListItem
                    {
                        Text = PAResources.Global_PrintersOnly,
                        Value = "1"
                    },
                    new SelectListItem
                    {
                        Text = PAResources.Global_UsersOnly,
                        Value = "0"
                    }
                };
            else
                model.GroupTypes = new List<SelectListItem>
                {
                    new SelectListItem
                    {
                        Text = PAResources.Global_PrintersOnly,
                        Value = "1"
                    },
                    new SelectListItem
                    {
                        Text = PAResources.Global_UsersOnly,
                        Value = "0"
                    }
                };
        }

        protected GroupListItemViewModel GetTreeListStructure(int groupId)
        {

            // The same depth-then-id order as elsewhere, so ancestors come before descendants.
            var groups = _groupService.GetAllGroups()
                .OrderBy(g => g.Depth).ThenBy(g => g.GroupId).ToList();

            //Index will be overridden if groupId > 0
            int index = 0;

            var mapper = new GroupListItemMapper();
            var currentGroup = groups.FirstOrDefault(g => g.GroupId == groupId);
            // For a group with a parent, mapping starts at that parent, expanded. The loop then
            // climbs level by level, adding each level's subgroups and stepping the mapper back to
            // its parent item, and the returned ActiveItem is wherever the mapper ends after the
            // climb. A top-level group, id 0 or an unknown id instead gives one expanded global
            // node with id 0.
            if (currentGroup != null && currentGroup.ParentGroup != null)
            {
                //Add nodes to parent hierarchy
                var parent = currentGroup.ParentGroup;
                mapper.MapItem(parent);
                mapper.ActiveItem.IsCollapsed = false;
                index++;

                while (parent != null)
                {
                    // index grows by the subgroups added plus one per level climbed: starting at
                    // 1, a parent with 3 subgroups takes it to 4, then to 5 before the next
                    // ancestor.
                    index = index + AddSubGroupItems(groups, mapper, index, parent, mapper.ActiveItem);
                    mapper.BackToParent(mapper.ActiveItem);
                    parent = parent.ParentGroup;
                    index++;
                }
            }
            else
            {
                mapper.MapItem(new Group() { GroupId = 0, Name = PAResources.Groups_GlobalGroups, SubGroups = new List<Group>() });
                mapper.ActiveItem.IsCollapsed = false;
                index++;
            }

            return mapper.ActiveItem;
        }

        private List<SelectListItem> GetSimpleGroupStructure()
        {
            var groups = _groupService.GetAllGroups()
                .OrderBy(g => g.Depth).ThenBy(g => g.GroupId).ToList();

            // Each name is indented by three spaces per depth level so the flat dropdown shows the
            // hierarchy; a depth-2 group named Sales becomes six spaces then Sales, and depth 0
            // gets no indent.
            var groupSL = groups.Select(g => new SelectListItem
            {
                Text = new StringBuilder(new string(' ', g.Depth*3)).Append(g.Name).ToString(),
                Value = g.GroupId.ToString()
            }).ToList();

            // The global entry with value 0 goes first, ahead of all real groups.
            groupSL.Insert(0, new SelectListItem
            {
                Text = PAResources.Groups_GlobalGroups,
                Value = "0"
            });
            return groupSL;
        }

        private int AddSubGroupItems(List<Group> allGroups, GroupListItemMapper mapper, int index, Group parentGroup,
            GroupListItemViewModel activeItem)
        {
            int subGroupCount = 0;

            // SubGroups only decides whether to look. The children actually mapped are found in
            // allGroups by ParentId and mapped in ascending id order, and the count mapped is
            // returned, 0 when there are none.
            if (parentGroup.SubGroups != null && parentGroup.SubGroups.Count() > 0)
            {
                var subGroups = allGroups.Where(g => g.ParentId == parentGroup.GroupId).ToList();
                subGroups.Sort((g1, g2) => g1.GroupId.CompareTo(g2.GroupId));
                foreach (var group in subGroups)
                {
                    mapper.MapItem(group);
                    subGroupCount = subGroupCount + 1;
                }
            }

            return subGroupCount;
        }

        private void AddErrorsToModel(GroupViewModel model)
        {
            // The type list (with the all-types entry) and the parent dropdown are rebuilt after a
            // failed post, because the form does not post them back.
            GetAllGroupTypes(true, model);
            model.TreeNodes = GetSimpleGroupStructure();
        }

        private void AddErrorsToModel(GroupImportViewModel model)
        {
            // The domain list is rebuilt from the texts already in it, and ModelState is then
            // emptied.
            model.AvailableDomains = GetFindDomainComputers(model.AvailableDomains.Select(ad => ad.Text).ToList());
            ModelState.Clear();
        }

        private List<SelectListItem> GetFindDomainComputers(List<string> domains)
        {
            // One domain gives a one-entry list with no prompt, so that domain is the only choice.
            // Otherwise a prompt entry with no value comes first, followed by each domain as both
            // text and value; an empty input gives just the prompt.
            if(domains.Count() == 1)
            {
                return new List<SelectListItem>
                {
                    new SelectListItem { Text = domains.FirstOrDefault(), Value = domains.FirstOrDefault() }
                };
            }
            var domainSelectList = domains.Select(domain => new SelectListItem
            {
                Text = domain,
                Value = domain
            }).ToList();
            domainSelectList.Insert(0, new SelectListItem
            {
                Text = PAResources.Validation_GroupExport_EnterHostDomain
            });
            return domainSelectList;
        }

        /// <summary>
        /// The domain's groups as tree nodes (by name), each with its members under it.
        /// </summary>
        private List<TreeNode> GetSimpleDomainGroupStructure(Dictionary<DirectoryObject, List<DirectoryObject>> structure)
        {
            // Only two levels are built: each key becomes a node, its listed members become leaves
            // with empty child lists, and directory GUIDs serve as node ids.
            return structure.Select(g => new TreeNode
            {
                Id = g.Key.Guid,
                Text = g.Key.Name,
                Children = g.Value.Select(m => new TreeNode { Id = m.Guid, Text = m.Name, Children = new List<TreeNode>() }).ToList()
            }).ToList();
        }

        #endregion
    }
}
