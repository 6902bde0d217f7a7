using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.Rule;
using BrareTra.Web.Infrastructure;
using CommonModels = BrareTra.RALNOTEC.Web.ViewModels.CommonModels;
using NLog;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin, RequireFeature = PALicenseFeatures.Suite)]
    public class RuleController : InlineUpdateController
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IRuleService _ruleService;
        private readonly IPaperSizeService _paperSizeService;
        private readonly ICustomFieldService _customFieldService;
        private readonly IUserProfileService _userProfileService;
        private readonly IPrintProfileService _printProfileService;
        private readonly IPrinterService _printerService;
        private readonly IGroupService _groupService;
        private readonly IUserService _userService;

        public RuleController(IRuleService ruleService, ICustomFieldService customFieldService,
            IPaperSizeService paperSizeService, IUserProfileService userProfileService,
            IPrintProfileService printProfileService, IUserService userService, IPrinterService printerService,
            IGroupService groupService)
        {
            _ruleService = ruleService;
            _paperSizeService = paperSizeService;
            _customFieldService = customFieldService;
            _userProfileService = userProfileService;
            _printProfileService = printProfileService;
            _printerService = printerService;
            _groupService = groupService;
            _userService = userService;
        }

        #region Partial Views

        /// <summary>
        /// Chooses the input partial for a condition type. List-backed types are given their lookup
        /// data, and the other types fall back to the form of every condition field.
        /// </summary>
        [AjaxOrChildActionOnly]
        public ActionResult GetPartialViewForConditionType(RuleConditionViewModel viewModel)
        {
            switch (viewModel.Type)
            {
                case RuleConditionType.UserProfile:
                    viewModel.DropDownList = _userProfileService.GetAll().Select(p => new SelectListItem { Text = p.Name, Value = p.UserProfileId.ToString() }).ToList();
                    break;
                case RuleConditionType.PrinterProfile:
                    viewModel.DropDownList = _printProfileService.GetAll().Select(p => new SelectListItem { Text = p.Name, Value = p.PrintProfileId.ToString() }).ToList();
                    break;
                case RuleConditionType.UserGroup:
                case RuleConditionType.PrinterGroup:
                    var type = viewModel.ConditionType == RuleConditionType.UserGroup ? PAGroupMembershipType.User : PAGroupMembershipType.Printer;
                    viewModel.DropDownList = _groupService.List(type).Select(g => new SelectListItem { Text = g.Name, Value = g.GroupId.ToString() }).ToList();
                    break;
                case RuleConditionType.OtherRule:
                    viewModel.DropDownList = _ruleService.GetRules().Where(r => r.CustomRuleId != viewModel.CustomRuleId)
                        .Select(r => new SelectListItem { Text = r.Name, Value = r.CustomRuleId.ToString() }).ToList();
                    break;
                // the types with their own editor in ~/Views/Rule/Conditions
                case RuleConditionType.DayOfWeek:
                case RuleConditionType.DriverColorMode:
                case RuleConditionType.JobFrom:
                    return PartialView("~/Views/Rule/Conditions/" + viewModel.ConditionType + ".cshtml", viewModel);
            }
            return PartialView("~/Views/Rule/Condition/_ConditionFields.cshtml", viewModel);
        }

        [AjaxOrChildActionOnly]
        public ActionResult GetPartialViewForActionType(RuleActionViewModel viewModel)
        {
            return GetViewForActionType(viewModel);
        }

        #endregion

        #region Parent controller

        [HttpGet]
        public ActionResult Index()
        {
            return View("Index", new CommonModels.ParentViewModel("~/Views/Rule/List.cshtml", "Rule"));
        }

        [AjaxOrChildActionOnly]
        public ActionResult RuleList(PagingInfo pageInfo)
        {
            return PartialView("_List", GetRuleListItems());
        }

        /// <summary>
        /// Toggles IsActive and saves only if the whole rule still validates. Either way the
        /// refreshed list is returned, so a failed validation just shows the old state.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public ActionResult UpdateEnabledStatus(int ruleId, bool active)
        {
            var currentRule = _ruleService.GetRule(ruleId);
            if (currentRule != null)
            {
                currentRule.IsActive = active;

                // make sure the object is still valid, and save it
                TryValidateModel(currentRule);
                if (ModelState.IsValid)
                    _ruleService.UpdateRule(currentRule);
            }

            // return the rule list
            var ruleItems = GetRuleListItems();
            

            return PartialView("_List", ruleItems);
        }

        /// <summary>
        /// Sets one named field on a rule and saves it. The client gets 404 for an unknown id and
        /// 409 with the model-state errors when the value cannot be applied or the save throws.
        /// </summary>
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // validate the request
            var targetRule = _ruleService.GetRule(id);
            if (targetRule == null)
            {
                return HttpNotFound();
            }

            // set the value
            if (!UpdateApplicationModel(targetRule, name, value))
            {
                Response.StatusCode = 409;
                ModelState.AddModelError("Update Error", "The field was unable to be updated. Check the input.");
                return Json(this.CreateModelStateErrors());
            }

            // try to update the value
            try
            {
                // a rule that no longer validates (Rule.Validate) is not saved
                var result = _ruleService.Update(targetRule);
                if (!result.Success)
                {
                    Response.StatusCode = 409;
                    AddModelErrors(result);
                    return Json(this.CreateModelStateErrors());
                }
                Response.StatusCode = 200;
                return Json(new { Message = "Success" });
            }
            catch (Exception ex)
            {
                Response.StatusCode = 409;
                // The exception message is added to the error text, so the client sees server-side
                // failure details.
                ModelState.AddModelError("Update Error", "There was an error on the server attempting to submit this change. " + ex.Message);
                return Json(this.CreateModelStateErrors());
            }

        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            var ruleViewModel = GetAddInitializedRuleViewModel();
            return View("~/Views/Rule/_Create.cshtml", ruleViewModel);
        }

        /// <summary>
        /// Inserts the rule and redirects the window to its edit page. The id is read after
        /// InsertRule, which is expected to fill in the generated ID.
        /// </summary>
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult Create(RuleViewModel toCreate)
        {
            const string editUrl = "Rule/Edit/";
            int itemId = 0;
            CommonModels.WindowResponseViewModel response;

            // The posted model is prepared before ModelState is checked, so the checks see the
            // normalised values.
            AssignDefaults(toCreate);

            //validate rule and show response
            if (ModelState.IsValid)
            { // Insert the item into the database 
                var domainRule = RuleConversion.RuleFrom(toCreate, Service);
                var result = _ruleService.Create(domainRule);
                itemId = domainRule.ID;

                // return the confirmation response
                response = new CommonModels.WindowResponseViewModel
                {
                    RedirectTo = editUrl + itemId
                };
                if (result.Success)
                    return PartialView("~/Areas/Library/Views/Common/_WindowResponseForm.cshtml", response);
                // a rule needs a name, a condition and an action (Rule.Validate)
                foreach (var error in result.Errors)
                    ModelState.AddModelError(error.Field ?? "", error.Message);
            }

            // return the input form
            SetAddFormValues(toCreate);
            return View("~/Views/Rule/_Create.cshtml", toCreate);
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            _ruleService.DeleteRule(id);

            // return the rule list
            var ruleItems = GetRuleListItems();
            return PartialView("_List", ruleItems);
        }

        #endregion

        #region Main Editing Controller Actions

        /// <summary>
        /// Loads a rule for editing only if its id appears in the current rule list. Otherwise it
        /// returns 404.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            // make sure the input for ruleId is not out of range
            if (!ListContains(GetRuleListItems(), id))
            {
                return HttpNotFound();
            }

            // load up the rule by its id
            var toEdit = _ruleService.GetRule(id);
            if (toEdit == null)
            {
                return HttpNotFound();
            }
            var viewModel = RuleConversion.ViewModelFrom(toEdit, Service);

            // initialize any dropdowns/controls and return the final view
            SetEditFormValues(viewModel);
            return View("~/Views/Rule/_Edit.cshtml", viewModel);
        }

        /// <summary>
        /// Moves a rule using an order-change name matched case-insensitively against
        /// RuleOrderChangeType. A name that does not parse is ignored and no error is reported.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public void ChangeOrder(int ruleId, string orderAction)
        {
            RuleOrderChangeType action;
            if (!Enum.TryParse(orderAction, true, out action)) return;

            _ruleService.UpdateRuleOrder(ruleId, action);
        }

        /// <summary>
        /// Rebuilds the order dropdown for one rule. The option matching the rule's current order
        /// is located, and its neighbours are relabelled as order - 1 and order + 1.
        /// </summary>
        [AjaxOnly]
        [HttpGet]
        public ActionResult RefreshOrderDropDown(int ruleId)
        {
            var ruleViewModel = GetAddInitializedRuleViewModel();
            // The rule is dereferenced below without a null check, so ruleId must name an existing
            // rule.
            var rule = _ruleService.GetRule(ruleId);
            // Stays -1 if no option matches the rule's order. In that case the first check below
            // fails, and the second rewrites index 0.
            var ruleIndex = -1;
            for (int i = 0; i < ruleViewModel.OrderOptions.Count; i++)
            {
                if (ruleViewModel.OrderOptions[i].Value != rule.RuleOrder.ToString()) continue;
                ruleIndex = i;
                break;
            }
            // For example, a rule at order 3 sits at index 2 among options 1..5. Index 1 becomes
            // "2" and index 3 becomes "4". The bounds checks stop the first and last positions
            // from reaching outside the list.
            if (ruleIndex - 1 >= 0)
                ruleViewModel.OrderOptions[ruleIndex - 1] = new SelectListItem { Value = (rule.RuleOrder - 1).ToString(), Text = (rule.RuleOrder - 1).ToString() };
            if (ruleIndex + 1 < ruleViewModel.OrderOptions.Count)
                ruleViewModel.OrderOptions[ruleIndex + 1] = new SelectListItem { Value = (rule.RuleOrder + 1).ToString(), Text = (rule.RuleOrder + 1).ToString() };

            return PartialView("~/Views/Rule/RuleOrderDropdown.cshtml", ruleViewModel);
        }
        #endregion

        #region Condition Editing Controller

        [HttpGet]
        public ActionResult AddCondition(int ruleId)
        {
            var conditionViewModel = new RuleConditionViewModel
            {
                RuleId = ruleId
            };
            ViewData["FormAction"] = "AddCondition";
            return View("~/Views/Rule/Condition/Create.cshtml", conditionViewModel);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public ActionResult AddCondition(RuleConditionViewModel toCreate)
        {
            AssignDefaults(toCreate);

            // Remove the imerpsonation error, because we don't know it at this point
            if (ModelState.ContainsKey("ImpersonatedUser"))
                ModelState["ImpersonatedUser"].Errors.Clear();

            //validate rule and show response
            if (ModelState.IsValid)
            { // Insert the item into the database 
                var domCondition = ConditionConversion.RuleConditionFrom(toCreate, Service);
                var result = _ruleService.InsertRuleCondition(domCondition);
                // return the confirmation response
                if (result.Success)
                    return ConditionList(toCreate.CustomRuleId);
                AddModelErrors(result);
            }

            // return the input form
            ViewData["FormAction"] = "AddCondition";
            SetConditionFormValues(toCreate);
            return View("~/Views/Rule/Condition/Create.cshtml", toCreate);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOnly]
        public ActionResult DeleteCondition(int ruleId, int conditionId)
        {
            _ruleService.DeleteRuleCondition(conditionId);
            return ConditionList(ruleId);
        }

        /// <summary>
        /// Deletes conditions one at a time through the service. A failure partway leaves the
        /// earlier deletions in place.
        /// </summary>
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult DeleteAllConditions(int ruleId)
        {
            var conditions = _ruleService.GetRuleConditions(ruleId);
            foreach (var condition in conditions)
            {
                // each save gives the rule's conditions new ids (RuleRepository.Update): the first one is read afresh
                _ruleService.DeleteRuleCondition(_ruleService.GetRuleConditions(ruleId).First().CustomRuleConditionId);
            }
            return ConditionList(ruleId);
        }

        [HttpGet]
        public ActionResult EditCondition(int ruleId, int conditionId)
        {
            var condition = _ruleService.GetRuleCondition(conditionId);
            if (condition == null) return HttpNotFound();

            var viewModel = ConditionConversion.ViewModelFrom(condition, Service);
            ViewData["FormAction"] = "UpdateCondition";
            return View("~/Views/Rule/Condition/Edit.cshtml", viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateCondition(RuleConditionViewModel toUpdate)
        {
            toUpdate = FromGridRow(toUpdate, i => ConditionConversion.ViewModelFrom(_ruleService.GetRuleConditions(toUpdate.CustomRuleId).ElementAt(i), Service), c => c.ConditionType);
            AssignDefaults(toUpdate);

            // Remove the imerpsonation error, because we don't know it at this point
            if (ModelState.ContainsKey("ImpersonatedUser"))
                ModelState["ImpersonatedUser"].Errors.Clear();

            if (!ModelState.IsValid)
            {
                ViewData["FormAction"] = "UpdateCondition";
                return View("~/Views/Rule/Condition/Edit.cshtml", toUpdate);
            }
            var domCondition = ConditionConversion.RuleConditionFrom(toUpdate, Service);
            var result = _ruleService.UpdateRuleCondition(domCondition);
            if (result.Success)
                return ConditionList(toUpdate.CustomRuleId);
            AddModelErrors(result);
            ViewData["FormAction"] = "UpdateCondition";
            SetConditionFormValues(toUpdate);
            return View("~/Views/Rule/Condition/Edit.cshtml", toUpdate);
        }

        [HttpGet]
        public ActionResult ConditionList(int ruleId)
        {
            var ruleConditions = _ruleService.GetRuleConditions(ruleId);
            var viewModelList = new List<RuleConditionViewModel>();
            foreach (var item in ruleConditions)
            {
                var condition = ConditionConversion.ViewModelFrom(item, Service);
                condition.Index = viewModelList.Count;
                SetConditionFormValues(condition);
                viewModelList.Add(condition);
            }

            // The list view gets a Pass flag that is true when the parent rule's action type is
            // Pass. This assumes the rule exists and has an Action.
            var parentRuleNotSelected = _ruleService.GetRule(ruleId).Action.Type == RuleActionType.Pass;

            ViewData["Pass"] = parentRuleNotSelected;
            return PartialView("~/Views/Rule/RuleConditionList.cshtml", new PA7WebGridPage { List = viewModelList, RowCount = viewModelList.Count });
        }

        /// <summary>
        /// Renders a blank condition form for the chosen type. The group options and the parent
        /// rule's Pass flag are filled in, the same way ConditionList does.
        /// </summary>
        [HttpGet]
        public ActionResult GetConditionFieldsForType(RuleConditionType conditionType, int ruleId)
        {
            var condition = new RuleConditionViewModel
            {
                Type = conditionType,
                RuleId = ruleId,
                GroupOptions = GetGroupTypeOptions()
            };
            SetConditionFormValues(condition);

            var rule = _ruleService.GetRule(ruleId);
            ViewData["Pass"] = rule.Action.Type == RuleActionType.Pass;


            return PartialView("~/Views/Rule/Condition/_ConditionFields.cshtml", condition);
        }

        #endregion

        #region Action Editing Controller

        [HttpGet]
        public ActionResult AddAction(int ruleId)
        {
            var actionViewModel = new RuleActionViewModel {RuleID = ruleId};
            ViewData["FormAction"] = "AddAction";
            return View("~/Views/Rule/RuleActionModal.cshtml", actionViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult AddAction(RuleActionViewModel toCreate)
        {
            AssignDefaults(toCreate);

            // Remove the imerpsonation error, because we don't know it at this point
            if (ModelState.ContainsKey("ImpersonatedUser"))
                ModelState["ImpersonatedUser"].Errors.Clear();

            //validate rule and show response
            if (ModelState.IsValid)
            { // Insert the item into the database 
                var domAction = ActionConversion.RuleActionFrom(toCreate);
                var result = _ruleService.InsertRuleAction(domAction);
                // return the confirmation response
                if (result.Success)
                    return RuleActionList(toCreate.CustomRuleId);
                AddModelErrors(result);
            }

            // return the input form
            ViewData["FormAction"] = "AddAction";
            SetActionFormValues(toCreate);
            return View("~/Views/Rule/RuleActionModal.cshtml", toCreate);
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult DeleteAction(int ruleId, int actionId)
        {
            _ruleService.DeleteRuleAction(actionId);
            return RuleActionList(ruleId);
        }

        /// <summary>
        /// Same one-by-one deletion as DeleteAllConditions, but for actions.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult DeleteAllActions(int ruleId)
        {
            var actions = _ruleService.GetRuleActions(ruleId);
            foreach (var action in actions)
            {
                _ruleService.DeleteRuleAction(_ruleService.GetRuleActions(ruleId).First().CustomRuleActionId);
            }
            return RuleActionList(ruleId);
        }

        [HttpGet]
        public ActionResult EditAction(int ruleId, int actionId)
        {
            var action = _ruleService.GetRuleAction(actionId);
            if (action == null) return HttpNotFound();

            var viewModel = ActionConversion.ViewModelFrom(action);
            ViewData["FormAction"] = "UpdateAction";
            return View("~/Views/Rule/RuleActionModal.cshtml", viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAction(RuleActionViewModel toUpdate)
        {
            toUpdate = FromGridRow(toUpdate, i => ActionConversion.ViewModelFrom(_ruleService.GetRuleActions(toUpdate.CustomRuleId).ElementAt(i)), a => a.ActionType);
            AssignDefaults(toUpdate);

            // Remove the imerpsonation error, because we don't know it at this point
            if (ModelState.ContainsKey("ImpersonatedUser"))
                ModelState["ImpersonatedUser"].Errors.Clear();

            if (!ModelState.IsValid)
            {
                ViewData["FormAction"] = "UpdateAction";
                return View("~/Views/Rule/RuleActionModal.cshtml", toUpdate);
            }
            var domAction = ActionConversion.RuleActionFrom(toUpdate);
            var result = _ruleService.UpdateRuleAction(domAction);
            if (result.Success)
                return RuleActionList(toUpdate.CustomRuleId);
            AddModelErrors(result);
            ViewData["FormAction"] = "UpdateAction";
            SetActionFormValues(toUpdate);
            return View("~/Views/Rule/RuleActionModal.cshtml", toUpdate);
        }

        [HttpGet]
        public ActionResult RuleActionList(int ruleId)
        {
            var ruleActions = _ruleService.GetRuleActions(ruleId);
            var viewModelList = new List<RuleActionViewModel>();
            foreach (var item in ruleActions)
            {
                var action = ActionConversion.ViewModelFrom(item);
                action.Index = viewModelList.Count;
                SetActionFormValues(action);
                viewModelList.Add(action);
            }
            return PartialView("~/Views/Rule/RuleActionList.cshtml", new PA7WebGridPage { List = viewModelList, RowCount = viewModelList.Count });
        }

        [HttpGet]
        public ActionResult GetActionFieldsForType(RuleActionType actionType)
        {
            var viewModel = new RuleActionViewModel() {Type = actionType};
            SetActionFormValues(viewModel);
            return GetViewForActionType(viewModel);
        }

        /// <summary>
        /// Shows the rule's price override: the price profile its SetPriceProfile action sets, among
        /// the price profiles to pick (none set: 0). The actionId argument is not consulted.
        /// </summary>
        [AjaxOrChildActionOnly]
        public ActionResult PriceOverrideList(int ruleId, int actionId)
        {
            var rule = _ruleService.GetRule(ruleId);
            if (rule == null) return HttpNotFound();

            var priceOverride = rule.Actions.OfType<RuleActionSetPriceProfile>().FirstOrDefault();
            var model = new PriceProfileViewModel
            {
                PriceProfileId = priceOverride == null ? 0 : priceOverride.PriceProfileId,
                List = PriceProfileList()
            };
            ViewData["Editable"] = priceOverride != null;
            return PartialView("~/Views/Rule/Actions/SetPriceProfileOverrideList.cshtml", model);
        }

        /// <summary>
        /// The price profiles there are: each printer profile's (BasicRules.PriceProfile), named after
        /// the profile, which price profiles store no name of their own.
        /// </summary>
        private List<BasicRulesViewModel> PriceProfileList()
        {
            return _printProfileService.GetAll(true).Where(p => p.BasicRules != null && p.BasicRules.PriceProfile != null)
                .Select(p => new BasicRulesViewModel
                {
                    BasicRuleId = p.BasicRules.BasicRuleId,
                    PriceProfile = new PriceProfileViewModel
                    {
                        OwnerId = p.PrintProfileId, Name = p.Name, PriceProfileId = p.BasicRules.PriceProfile.PriceProfileId,
                        BWUnitCost = p.BasicRules.PriceProfile.BWUnitCost, ColorUnitCost = p.BasicRules.PriceProfile.ColorUnitCost
                    }
                }).ToList();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns null message fields into empty strings and folds each custom-field count into its
        /// text before the action is converted and saved.
        /// </summary>
        void AssignDefaults(RuleActionViewModel a)
        {
#if RULE_EDITORS // another version's four-line messages and custom user texts, in no part (README)
            if (a.FourLineMsg1 == null)
                a.FourLineMsg1 = "";
            if (a.FourLineMsg2 == null)
                a.FourLineMsg2 = "";
            if (a.FourLineMsg3 == null)
                a.FourLineMsg3 = "";
            if (a.FourLineMsg4 == null)
                a.FourLineMsg4 = "";
            if (a.SendToMsg == null)
                a.SendToMsg = "";
            if (a.SendToRedirPrinter == null)
                a.SendToRedirPrinter = "";
            // As with conditions, counts are merged only when CustomUserFieldCount bound cleanly.
            if (ModelState.IsValidField("CustomUserFieldCount"))
            {
                a.CustomUserText1 = ConditionConversion.MergeUserDefCount(a.CustomUserText1, a.CustomUserFieldCount1);
                a.CustomUserText2 = ConditionConversion.MergeUserDefCount(a.CustomUserText2, a.CustomUserFieldCount2);
                a.CustomUserText3 = ConditionConversion.MergeUserDefCount(a.CustomUserText3, a.CustomUserFieldCount3);
                a.CustomUserText4 = ConditionConversion.MergeUserDefCount(a.CustomUserText4, a.CustomUserFieldCount4);
            }
#endif
        }

        /// <summary>
        /// Builds the rule list sorted by Order and attaches the post-action dropdowns each row
        /// needs.
        /// </summary>
        private List<RuleListItem> GetRuleListItems()
        {
            var rules = _ruleService.GetRuleList();
            var items = rules.Select(RuleConversion.ListItemFrom).OrderBy(o => o.Order).ToList();

            // Max stays 0 for an empty list because Max would throw on an empty sequence.
            var max = 0;
            if (items.Any()) max = items.Max(o => o.Order);

            foreach (var item in items)
            {
                item.PostActionDropDown = RuleOptions(max, item.Order);
            }

            // Each row's second dropdown reuses the first dropdown of the row below it. For
            // example, with rows A, B and C, A gets B's list and B gets C's list. The loop stops
            // one short because the last row has no successor.
            for (int i = 0; i < items.Count - 1; i++)
            {
                items[i].SecondPostActionDropDown =  items[i + 1].PostActionDropDown;
            }
            
            // The last row has no row below it, so it gets the post-action list with Accept
            // selected instead. The guard skips this on an empty list, where Last would throw.
            if (items.Any()) items.Last().SecondPostActionDropDown = PostActionList();

            return items;
        }

        /// <summary>
        /// Builds a blank rule form with every dropdown filled. Order options cover existing
        /// positions plus one more, and new rules start active.
        /// </summary>
        private RuleViewModel GetAddInitializedRuleViewModel()
        {
            var ruleViewModel = new RuleViewModel
            {
                OrderOptions = OrderList(_ruleService.CountRules()),
                ColorModeOptions = ColorModeList(),
                DuplexModeOptions = DuplexModeList(),
                OrientationOptions = OrientationList(),
                PresetOptions = PresetsList(),
                PaperTypeOptions = PaperTypeList(),
                PersonalMessageOptions = PersonalMessageList(),
                Use4LineMessagesOptions = Use4LineMessageList(),
                HoldJobOptions = HoldJobList(),
                HoldSendJobOptions = HoldSendJobList(),
                IsActive = true
            };
            return ruleViewModel;
        }

        /// <summary>
        /// Fills the form's lists again for a posted rule that is shown once more.
        /// </summary>
        private void SetAddFormValues(RuleViewModel toCreate)
        {
            toCreate.RuleOrderOptions = OrderList(_ruleService.GetRules().Count);
        }


        /// <summary>
        /// Produces order positions 1..count+1 so a new rule can go after every existing one. For
        /// example, 3 rules give options 1, 2, 3, 4, and no rules give only 1.
        /// </summary>
        private List<SelectListItem> OrderList(int count)
        {
            var orders = new List<SelectListItem>();
            
            // With zero rules, count + 1 is already 1, so both branches yield the same end.
            var end = (count == 0) ? 1 : count + 1;

            for (var i = 1; i <= end; i++)
                orders.Add(new SelectListItem {Text = i.ToString(), Value = i.ToString()});
            return orders;
        }

        /// <summary>
        /// Lists every colour mode except Jobsetting, with the numeric enum value as the option
        /// value. The duplex, orientation and paper type lists below follow the same pattern.
        /// </summary>
        private List<SelectListItem> ColorModeList()
        {
            var foundModes = from QUASATOSettingsManager.PAColorMode mode in Enum.GetValues(typeof (QUASATOSettingsManager.PAColorMode))
                where mode != QUASATOSettingsManager.PAColorMode.Jobsetting select new SelectListItem
                { Text = mode.ToString(), Value = ((int)mode).ToString()};
            return foundModes.ToList();
        }

        private List<SelectListItem> DuplexModeList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.PADuplexMode))
               .Cast<QUASATOSettingsManager.PADuplexMode>()
               .Where(duplexMode => duplexMode != QUASATOSettingsManager.PADuplexMode.Jobsetting)
               .Select(duplexMode => new SelectListItem { Text = duplexMode.ToString(), Value = ((int)duplexMode).ToString() }));
            return modes;
        }

        private List<SelectListItem> OrientationList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.PAOrientationMode))
               .Cast<QUASATOSettingsManager.PAOrientationMode>()
               .Where(orientationMode => orientationMode != QUASATOSettingsManager.PAOrientationMode.Jobsetting)
               .Select(orientationMode => new SelectListItem { Text = orientationMode.ToString(), Value = ((int)orientationMode).ToString() }));
            return modes;
        }

        /// <summary>
        /// Puts "None" with value 0 first, followed by each print profile keyed by PrintProfileId.
        /// This assumes 0 is never a real profile id.
        /// </summary>
        private List<SelectListItem> PresetsList()
        {
            var printPresets = _printProfileService.GetAll();
            var options = new List<SelectListItem> {new SelectListItem { Text = "None", Value = 0.ToString()}};
            options.AddRange(printPresets.Select(p => new SelectListItem { Text = p.Name, Value = p.PrintProfileId.ToString() }));

            return options;
        }



        private List<SelectListItem> PaperTypeList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.PAPaperTypeMode))
               .Cast<QUASATOSettingsManager.PAPaperTypeMode>()
               .Where(paperTypeMode => paperTypeMode != QUASATOSettingsManager.PAPaperTypeMode.Jobsetting)
               .Select(paperTypeMode => new SelectListItem { Text = paperTypeMode.ToString(), Value = ((int)paperTypeMode).ToString() }));
            return modes;
        }

        private List<SelectListItem> PersonalMessageList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.PersonalMessageMode))
               .Cast<QUASATOSettingsManager.PersonalMessageMode>()
               .Select(personalMessageMode => new SelectListItem { Text = personalMessageMode.ToString(),
                   Value = ((int)personalMessageMode).ToString() }));
            return modes;
        }

        private List<SelectListItem> Use4LineMessageList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.UseUserMessageMode))
               .Cast<QUASATOSettingsManager.UseUserMessageMode>()
               .Select(useUserMessageMode => new SelectListItem { Text = useUserMessageMode.ToString(),
                   Value = ((int)useUserMessageMode).ToString() }));
            return modes;
        }

        private List<SelectListItem> HoldJobList()
        {
            var modes = new List<SelectListItem>(Enum.GetValues(typeof(QUASATOSettingsManager.PAHoldMode))
               .Cast<QUASATOSettingsManager.PAHoldMode>()
               .Select(holdMode => new SelectListItem { Text = holdMode.ToString(), Value = ((int)holdMode).ToString() }));
            return modes;
        }

        /// <summary>
        /// Offers only three redirect modes, listed explicitly rather than taken from the whole
        /// enum.
        /// </summary>
        private List<SelectListItem> HoldSendJobList()
        {
            return new List<SelectListItem>
            {
                new SelectListItem { Text = BrareTra.QUASATOSettingsManager.PARedirectMode.NoChange.ToString(), Value = ((int)BrareTra.QUASATOSettingsManager.PARedirectMode.NoChange).ToString() },
                new SelectListItem { Text = BrareTra.QUASATOSettingsManager.PARedirectMode.Dialog.ToString(), Value = ((int)BrareTra.QUASATOSettingsManager.PARedirectMode.Dialog).ToString() },
                new SelectListItem { Text = BrareTra.QUASATOSettingsManager.PARedirectMode.Notification.ToString(), Value = ((int)BrareTra.QUASATOSettingsManager.PARedirectMode.Notification).ToString() }
            };
        }

#if RULE_EDITORS // another version's per-action-type chooser (action types and partials in no part): README
        /// <summary>
        /// Maps an action type to its editor partial. Allow, Deny and PriceOverride share the
        /// disposition field, and unknown types also fall back to it.
        /// </summary>
        private ActionResult GetViewForActionType(RuleActionViewModel a)
        {
            switch (a.Type)
            {
                case RuleActionType.PriceOverride:
                case RuleActionType.Allow:
                case RuleActionType.Deny:
                    return PartialView("~/Views/Rule/Action/_JobDispositionField.cshtml", a);
                case RuleActionType.Set_ChangeCount:
                    return PartialView("~/Views/Rule/Action/_SetChangeCountField.cshtml", a);
                case RuleActionType.Set_ChangeCost:
                    return PartialView("~/Views/Rule/Action/_SetChangeCostField.cshtml", a);
                case RuleActionType.Set_ChangeCostPct:
                    return PartialView("~/Views/Rule/Action/_SetChangeCostPctField.cshtml", a);
                case RuleActionType.Set_Color:
                    return PartialView("~/Views/Rule/Action/_SetColorField.cshtml", a);
                case RuleActionType.Set_Copies:
                    return PartialView("~/Views/Rule/Action/_SetCopiesField.cshtml", a);
                case RuleActionType.Set_CustomUserField1:
                case RuleActionType.Set_CustomUserField2:
                case RuleActionType.Set_CustomUserField3:
                case RuleActionType.Set_CustomUserField4:
                    return PartialView("~/Views/Rule/Action/_SetTextField.cshtml", a);
                case RuleActionType.Set_Duplex:
                    return PartialView("~/Views/Rule/Action/_SetDuplexField.cshtml", a);
                case RuleActionType.Set_FourLine:
                    return PartialView("~/Views/Rule/Action/_SetFourLineField.cshtml", a);
                case RuleActionType.Set_GrayScale:
                    return PartialView("~/Views/Rule/Action/_SetGrayScaleField.cshtml", a);
                case RuleActionType.Set_HoldProcessing:
                    return PartialView("~/Views/Rule/Action/_SetHoldProcessingField.cshtml", a);
                case RuleActionType.Set_Orientation:
                    return PartialView("~/Views/Rule/Action/_SetOrientationField.cshtml", a);
                case RuleActionType.Set_PaperType:
                    return PartialView("~/Views/Rule/Action/_SetPaperTypeField.cshtml", a);
                case RuleActionType.Set_Preset:
                    // The preset editor is given the print profile list as its model, not the
                    // action.
                    return PartialView("~/Views/Rule/Action/_SetPresetField.cshtml",
                        _printProfileService.GetPrintProfileList());
                case RuleActionType.Set_PrintSettings:
                    // The print settings editor receives a domain action built from the view model
                    // rather than the view model itself.
                    return PartialView("~/Views/Rule/Action/_ManageActionablePrintJobSettings.cshtml",
                        RuleActionImpl.FromViewModel(a));
                case RuleActionType.Set_SendGroup:
                    return PartialView("~/Views/Rule/Action/_SetSendGroupField.cshtml", a);
                case RuleActionType.Set_SendTo:
                    return PartialView("~/Views/Rule/Action/_SentToMsgField.cshtml", a);
                case RuleActionType.Set_PersonalMessage:
                    return PartialView("~/Views/Rule/Action/_SetPersonalMessageField.cshtml", a);
                case RuleActionType.Set_Use4LineMessages:
                    return PartialView("~/Views/Rule/Action/_SetUse4LineMessagesField.cshtml", a);

                default:
                    return PartialView("~/Views/Rule/Action/_JobDispositionField.cshtml", a);
            }
        }

#endif
        /// <summary>
        /// Lists every RulePostActions value by name, with Accept preselected. Value holds the
        /// enum name, not its number, so a parser on the receiving side must read names.
        /// </summary>
        private IEnumerable<SelectListItem> PostActionList()
        {
            var modes = 
                Enum.GetValues(typeof(RulePostActions))
                .Cast<RulePostActions>()
                .Select(action => new SelectListItem { Text = action.ToString(), Value = action.ToString() });
            return new SelectList(modes, "Value", "Text", RulePostActions.Accept);
        }

        /// <summary>
        /// Always returns the same two choices, Next and StopProcessing; the max and ruleOrder
        /// arguments do not change the result.
        /// </summary>
        private List<SelectListItem> RuleOptions(int max, int ruleOrder)
        {
            var options = new List<SelectListItem>();
            options.Add(new SelectListItem {Text = "Next Rule", Value = "Next"});
            options.Add(new SelectListItem { Text = "No Further Processing", Value = "StopProcessing"});

            return options;
        }

        /// <summary>
        /// The kinds of group a group condition names (its members users or printers), by name.
        /// </summary>
        private List<SelectListItem> GetGroupTypeOptions()
        {
            return new[] { PAGroupMembershipType.User, PAGroupMembershipType.Printer }
                .Select(type => new SelectListItem { Text = type.ToString(), Value = type.ToString() }).ToList();
        }

        /// <summary>
        /// Makes sure the rule id passed by the client is in range
        /// </summary>
        private bool ListContains(IEnumerable<RuleListItem> ruleList, int ruleId)
        {
            return ruleList.Any(r => r.Id == ruleId);
        }
#if RULE_EDITORS // another version's flat rule model (the static condition/action conversions of its per-type editors): README

        
        /// <summary>
        /// Converts a condition view model to the domain form. Group conditions encode membership
        /// in the two int fields, and every other type copies its fields directly.
        /// </summary>
        static RuleCondition ConditionFrom(dynamic viewModelCondition, dynamic groupService)
        {
            RuleCondition domCondition = new RuleConditionImpl
                                             {
                                                 RuleOperator = viewModelCondition.RuleOperator,
                                                 TypeValue = viewModelCondition.Type,
                                                 ConditionText1 = viewModelCondition.ConditionText1,
                                                 ConditionText2 = viewModelCondition.ConditionText2,
                                             };
            if (viewModelCondition.Type == RuleConditionType.Group)
            {
                var temp = groupService.GetGroupWithName(viewModelCondition.ConditionText1);
                // When no group has that name, the int and bool fields are left at their defaults.
                if (temp != null)
                {
                    // "Either" is stored by putting the same group id in both ints.
                    // ConditionViewModelFrom treats Int1 == Int2 as Either, so both methods must
                    // keep this encoding in step.
                    if (viewModelCondition.GroupMembershipType ==
                        PAGroupMembershipType.Either)
                    {
                        domCondition.ConditionInt1 = temp.GroupId;
                        domCondition.ConditionInt2 = temp.GroupId;
                    }
                    else
                    {
                        // For Sender or Recipient only Int1 is set, and ConditionBool1 tells the
                        // two apart: true means Sender.
                        domCondition.ConditionInt1 = temp.GroupId;
                    }
                    domCondition.ConditionBool1 = viewModelCondition.GroupMembershipType ==
                                                  PAGroupMembershipType.Sender;
                }
            }
            else
            {
                domCondition.ConditionBool1 = viewModelCondition.ConditionBool1;
                domCondition.ConditionInt1 = viewModelCondition.ConditionInt1;
                domCondition.ConditionInt2 = viewModelCondition.ConditionInt2;
                domCondition.ConditionInt3 = viewModelCondition.ConditionInt3;

                if (viewModelCondition.Type == RuleConditionType.CustomUserField ||
                    viewModelCondition.Type == RuleConditionType.CustomJobField)
                {
                    // A text search stores the typed text. A list search stores the selected id
                    // instead: a Guid for most list kinds, or the integer id when the list comes
                    // from print profiles.
                    if (viewModelCondition.SearchType == SearchType.TextField)
                    {
                        domCondition.UserDefData1 = viewModelCondition.UserDefData1;
                    }
                    else
                    {
                        domCondition.UserDefData1 = viewModelCondition.ListItemType != CustomFieldSelectListItemAssociationType.PrintProfile ? viewModelCondition.DbCustomGuidSearch.ToString() : viewModelCondition.DbCustomSearch.ToString();
                    }
                }
            }
            return domCondition;
        }

        /// <summary>
        /// Reverses ConditionFrom. Equal group ints read back as Either; otherwise Bool1 picks
        /// Sender (true) or Recipient (false).
        /// </summary>
        static RuleConditionViewModel ConditionViewModelFrom(dynamic domainCondition, dynamic rule)
        {
            var vmodelCondition = new RuleConditionViewModel
            {
                Id = domainCondition.ID,
                RuleOperator = domainCondition.RuleOperator,
                Type = domainCondition.Type,
                ConditionText1 = domainCondition.ConditionText1,
                ConditionText2 = domainCondition.ConditionText2,
            };
            if (domainCondition.Type == RuleConditionType.Group)
            {
                // Relies on Sender and Recipient conditions never having Int2 equal to Int1.
                // Otherwise they would reload as Either.
                if (domainCondition.ConditionInt1 == domainCondition.ConditionInt2)
                    vmodelCondition.GroupMembershipType = PAGroupMembershipType.Either;
                else
                    vmodelCondition.GroupMembershipType = (domainCondition.ConditionBool1)
                        ? PAGroupMembershipType.Sender
                        : PAGroupMembershipType.Recipient;
            }
            else
            {
                vmodelCondition.ConditionBool1 = domainCondition.ConditionBool1;
                vmodelCondition.ConditionInt1 = domainCondition.ConditionInt1;
                vmodelCondition.ConditionInt2 = domainCondition.ConditionInt2;
                vmodelCondition.ConditionInt3 = domainCondition.ConditionInt3;

                if (domainCondition.Type == RuleConditionType.CustomUserField ||
                    domainCondition.Type == RuleConditionType.CustomJobField)
                {
                    vmodelCondition.UserDefData1 = domainCondition.UserDefData1;
                }
            }
            return vmodelCondition;
        }

        /// <summary>
        /// Also merges the custom counts into the texts. Passing a model that already went through
        /// AssignDefaults would merge the count a second time.
        /// </summary>
        static BrareTra.RALNOTEC.Models.RuleAction ActionFrom(dynamic a)
        {
            return new RuleActionImpl
            {
                FourLineMsg1 = a.FourLineMsg1,
                FourLineMsg2 = a.FourLineMsg2,
                FourLineMsg3 = a.FourLineMsg3,
                FourLineMsg4 = a.FourLineMsg4,
                SendToMsg = a.SendToMsg,
                SendToRedirPrinter = a.SendToRedirPrinter,

                TypeValue = a.Type,
                ChToBlack = a.ChToBlack,
                ChDuplex = a.ChDuplex,
                ChOrientation = a.ChOrientation,
                ChCheckboxes = a.ChCheckboxes,
                ChCopies = a.ChCopies,
                ChCost = a.ChCost,
                ChPagesPerSheet = a.ChPagesPerSheet,
                ChChangeCount = a.ChChangeCount,

                BoolValue1 = a.BoolValue1,
                BoolValue2 = a.BoolValue2,
                BoolValue3 = a.BoolValue3,

                IntValue1 = a.IntValue1,
                IntValue2 = a.IntValue2,
                IntValue3 = a.IntValue3,
                IntValue4 = a.IntValue4,
                IntValue5 = a.IntValue5,
                IntValue6 = a.IntValue6,

                Value = a.Value,
                CustomUserText1 = ConditionConversion.MergeUserDefCount(a.CustomUserText1, a.CustomUserFieldCount1),
                CustomUserText2 = ConditionConversion.MergeUserDefCount(a.CustomUserText2, a.CustomUserFieldCount2),
                CustomUserText3 = ConditionConversion.MergeUserDefCount(a.CustomUserText3, a.CustomUserFieldCount3),
                CustomUserText4 = ConditionConversion.MergeUserDefCount(a.CustomUserText4, a.CustomUserFieldCount4),
            };
        }

        /// <summary>
        /// Copies a domain action into the view model. The stored custom texts are then split so
        /// the form shows the text apart from its merged count.
        /// </summary>
        static RuleActionViewModel ActionViewModelFrom(dynamic domainAction)
        {
            var action = new RuleActionViewModel
            {
                Id = domainAction.ID,
                FourLineMsg1 = domainAction.FourLineMsg1,
                FourLineMsg2 = domainAction.FourLineMsg2,
                FourLineMsg3 = domainAction.FourLineMsg3,
                FourLineMsg4 = domainAction.FourLineMsg4,
                SendToMsg = domainAction.SendToMsg,
                SendToRedirPrinter = domainAction.SendToRedirPrinter,

                Type = domainAction.Type,
                ChToBlack = domainAction.ChToBlack,
                ChDuplex = domainAction.ChDuplex,
                ChOrientation = domainAction.ChOrientation,
                ChCheckboxes = domainAction.ChCheckboxes,
                ChCopies = domainAction.ChCopies,
                ChCost = domainAction.ChCost,
                ChPagesPerSheet = domainAction.ChPagesPerSheet,
                ChChangeCount = domainAction.ChChangeCount,
                ChPaperSource = domainAction.ChPaperSource,
                ChLandscape = domainAction.ChLandscape,
                ChReversePages = domainAction.ChReversePages,
                ChTextScaling = domainAction.ChTextScaling,
                ChKeepPrintableAlive = domainAction.ChKeepPrintableAlive,
                ChPreserveDocumentMargins = domainAction.ChPreserveDocumentMargins,
                ChLeftMargin = domainAction.ChLeftMargin,
                ChTopMargin = domainAction.ChTopMargin,

                BoolValue1 = domainAction.BoolValue1,
                BoolValue2 = domainAction.BoolValue2,
                BoolValue3 = domainAction.BoolValue3,

                IntValue1 = domainAction.IntValue1,
                IntValue2 = domainAction.IntValue2,
                IntValue3 = domainAction.IntValue3,
                IntValue4 = domainAction.IntValue4,
                IntValue5 = domainAction.IntValue5,
                IntValue6 = domainAction.IntValue6,

                Value = domainAction.Value,
                CustomUserText1 = domainAction.CustomUserText1,
                CustomUserText2 = domainAction.CustomUserText2,
                CustomUserText3 = domainAction.CustomUserText3,
                CustomUserText4 = domainAction.CustomUserText4,
            };


            // Reverses the merge done on save. It runs after the initializer because it reads the
            // values just copied in.
            action.CustomUserText1 = ConditionConversion.ExtractCountFromUserDefCount(action.CustomUserText1);
            action.CustomUserText2 = ConditionConversion.ExtractCountFromUserDefCount(action.CustomUserText2);
            action.CustomUserText3 = ConditionConversion.ExtractCountFromUserDefCount(action.CustomUserText3);
            action.CustomUserText4 = ConditionConversion.ExtractCountFromUserDefCount(action.CustomUserText4);

            return action;
        }

#endif
        /// <summary>
        /// Normalises a posted rule's conditions as the condition form does.
        /// </summary>
        void AssignDefaults(RuleViewModel rule)
        {
            foreach (var condition in rule.Conditions ?? new List<RuleConditionViewModel>())
                if (condition != null)
                    AssignDefaults(condition);
        }

        /// <summary>
        /// Normalises a posted condition before conversion. A group given by name is replaced by its
        /// id, and the custom-field value is merged with its count.
        /// </summary>
        void AssignDefaults(RuleConditionViewModel a)
        {
            if ((a.ConditionType == RuleConditionType.UserGroup || a.ConditionType == RuleConditionType.PrinterGroup)
                && !string.IsNullOrEmpty(a.ReferencedObjectString))
            {
                // ReferencedObjectString may arrive as a group name. It is swapped for the group id,
                // by which the condition looks the group up. When no group matches, the id is kept
                // as posted.
                var group = _groupService.FindGroupsWithName(a.ReferencedObjectString).FirstOrDefault();
                if (group != null)
                {
                    a.ReferencedObjectId = group.GroupId;
                }
            }
#if RULE_EDITORS // another version's custom user/job field conditions, in no part (README)
            // The merge runs only when the count field bound without errors, so a bad count never
            // gets folded into UserDefData1.
            if (ModelState.IsValidField("CustomUserFieldCount"))
            {
                // Job fields and text searches keep the posted UserDefData1 text. Other list
                // searches replace it with the selected search id (Guid, or int for print
                // profiles) before merging in the count.
                a.UserDefData1 = a.ListItemType != CustomFieldSelectListItemAssociationType.Job && a.SearchType != SearchType.TextField
                    ? ConditionConversion.MergeUserDefCount(
                        a.ListItemType != CustomFieldSelectListItemAssociationType.PrintProfile
                            ? a.DbCustomGuidSearch.ToString()
                            : a.DbCustomSearch.ToString(), a.CustomUserFieldCount)
                    : ConditionConversion.MergeUserDefCount(
                        a.UserDefData1,
                        a.CustomUserFieldCount);
                
            }
#endif
        }

        /// <summary>
        /// Fills the edit form's lists: the order positions and the rule's conditions and actions.
        /// </summary>
        private void SetEditFormValues(RuleViewModel toEdit)
        {
            toEdit.RuleOrderOptions = OrderList(_ruleService.GetRules().Count - 1);
            toEdit.Conditions.ForEach(SetConditionFormValues);
            toEdit.Actions.ForEach(SetActionFormValues);
        }

        /// <summary>
        /// Fills a condition form's lists: the operators its type takes and, for a type that names
        /// a stored object, the objects to choose from.
        /// </summary>
        private void SetConditionFormValues(RuleConditionViewModel condition)
        {
            var domain = new RuleCondition { ConditionType = (int)condition.ConditionType }.ToDerived() as RuleConditionImpl;
            if (domain == null)
                return;
            condition.ConditionName = domain.ConditionName;
            condition.EarliestRuleStage = domain.EarliestRuleStage;
            condition.ConditionTypes = (RuleConditionType[])Enum.GetValues(typeof(RuleConditionType));
            condition.OriginalConditionType = condition.ConditionType;
            condition.ValidOperators = (domain.ValidOperators ?? new List<RuleOperatorType>()).Select(o => new SelectListItem
                { Text = o.ToString(), Value = o.ToString(), Selected = o == condition.Operator }).ToList();
            // the partial with the type's fields, and for a type that names a stored object the objects to choose from
            condition.ConditionTemplate = ((PartialViewResult)GetPartialViewForConditionType(condition)).ViewName;
        }

        /// <summary>
        /// Names the action form's type and fills its row in the action list: the types to choose and
        /// the partial with the type's fields.
        /// </summary>
        private void SetActionFormValues(RuleActionViewModel action)
        {
            action.ActionTypes = (RuleActionType[])Enum.GetValues(typeof(RuleActionType));
            action.OriginalActionType = action.ActionType;
            action.ActionTemplate = ((PartialViewResult)GetPartialViewForActionType(action)).ViewName;
            var domain = new RuleAction { ActionType = (int)action.ActionType }.ToDerived() as RuleActionImpl;
            if (domain != null)
                action.ActionName = domain.ActionName;
        }

        /// <summary>
        /// The fields of an action type: one form, which shows the fields the type reads.
        /// </summary>
        private ActionResult GetViewForActionType(RuleActionViewModel a)
        {
            return PartialView("~/Views/Rule/Action/_ActionFields.cshtml", a);
        }

        /// <summary>
        /// A condition or action saved from its row of the rule's grid (RuleConditionList, RuleActionList): the row
        /// posts its type as Record[i].… (i its place among the rule's) and its type's editor the fields as
        /// Parameters[type].…; the stored one of that place with the fields posted. A form of one is taken as posted.
        /// </summary>
        private TModel FromGridRow<TModel>(TModel posted, Func<int, TModel> stored, Func<TModel, object> type) where TModel : class
        {
            var row = ((IEnumerableValueProvider)ValueProvider).GetKeysFromPrefix("Record").FirstOrDefault();
            if (row.Value == null)
                return posted;
            var model = stored(int.Parse(row.Key));
            TryUpdateModel(model);
            TryUpdateModel(model, row.Value);
            TryUpdateModel(model, "Parameters[" + type(model) + "]");
            return model;
        }

        /// <summary>
        /// The controller's service of a type, for the condition mappers that read one (ConditionConversion.MapperFor),
        /// and the signed-in user's date and time preference.
        /// </summary>
        private object Service(Type type)
        {
            if (type == typeof(DateTimePreference))
                return _userService.GetDateTimePreference(User.IntId());
            return new object[] { _ruleService, _userService, _groupService, _userProfileService, _printerService }.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Why the rule refused a change (Rule.Validate), for the form shown again.
        /// </summary>
        private void AddModelErrors(ValidateResult result)
        {
            foreach (var error in result.Errors)
                ModelState.AddModelError(error.Field ?? "", error.Message);
        }

        #endregion
    }
}
