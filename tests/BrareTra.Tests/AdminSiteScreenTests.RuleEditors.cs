/*
 * Exercises the rule controller's screens against the real rule service. Each test builds a rule
 * through the same create and editor actions the admin site posts to, then checks what the screen
 * lists or renders and what the rule engine decides for a job. RuleForComputer makes the baseline
 * rule, one ComputerName-is condition plus a DoNotHold action, and returns its id. NotHeld runs a
 * job from a given computer through the initialization-to-save stages and reports whether secure
 * hold was skipped. Because every condition of a rule must match, adding or changing one can turn
 * an unheld job back into a held one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.Rule;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The rules screen's enable toggle and order change; its condition and action editors.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>A rule made on the screen: jobs from the computer are not held.</summary>
        private int RuleForComputer(string name, string computer, int order = 1)
        {
            // The rule is created in a single post carrying both its condition and its action, as
            // the create form sends them.
            Controller<RuleController>().Create(new RuleViewModel
            {
                Name = name, RuleOrder = order, Enabled = true,
                Conditions = new List<RuleConditionViewModel> { new RuleConditionViewModel { ConditionType = RuleConditionType.ComputerName, Operator = RuleOperatorType.Is, StringToMatch = computer } },
                Actions = new List<RuleActionViewModel> { new RuleActionViewModel { ActionType = RuleActionType.DoNotHold } }
            });
            // The rule is found again by name, so two rules in one test must have different names;
            // Single throws otherwise.
            return _kernel.Get<IRuleService>().GetRules().Single(r => r.Name == name).CustomRuleId;
        }

        private bool NotHeld(string computer)
        {
            // Only IgnoreSecureHold is read. The tests expect it to be true exactly when an
            // enabled rule with a DoNotHold action has all its conditions matched by the job.
            return _kernel.Get<IRuleService>().ProcessRulesForJob(new JobSubmission { ComputerName = computer },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold;
        }

        [Fact]
        public void RuleDisabledOnTheRulesScreenNoLongerApplies()
        {
            int id = RuleForComputer("Lab", "LAB-PC");

            // UpdateEnabledStatus answers with the refreshed rule list as a partial view. With one
            // rule in the test it is the only row.
            var listed = (List<RuleListItem>)((PartialViewResult)Controller<RuleController>().UpdateEnabledStatus(id, false)).Model;
            Assert.False(listed.Single().Enabled);
            // A disabled rule is skipped, so the LAB-PC job is held again. Enabling the rule
            // restores the bypass.
            Assert.False(NotHeld("LAB-PC"));

            Controller<RuleController>().UpdateEnabledStatus(id, true);
            Assert.True(NotHeld("LAB-PC"));
        }

        [Fact]
        public void RuleIsMovedUpOnTheRulesScreen()
        {
            // The first rule takes the default order 1 and the second takes 2, so moving the
            // second up swaps their places.
            RuleForComputer("Lab", "LAB-PC");
            int office = RuleForComputer("Office", "DESK-1", 2);

            Controller<RuleController>().ChangeOrder(office, "up");

            // A default PagingInfo asks for the first page, which with two rules holds both of
            // them in their new order.
            var listed = (List<RuleListItem>)((PartialViewResult)Controller<RuleController>().RuleList(new PagingInfo())).Model;
            Assert.Equal(new[] { "Office", "Lab" }, listed.Select(r => r.Name));
            // each row's post actions: the next rule or none; after the last, the job is accepted
            Assert.Equal(new[] { "Next", "StopProcessing" }, listed[0].SecondPostActionDropDown.Select(o => o.Value));
            // The last row offers Accept as its selected choice, unlike the first row's Next and
            // StopProcessing options.
            Assert.Equal("Accept", listed[1].SecondPostActionDropDown.Single(o => o.Selected).Value);
            // the create form places a third rule at 1 to 3 and offers the print settings an action sets
            var form = (RuleViewModel)((ViewResult)Controller<RuleController>().Create()).Model;
            // With two rules already saved, the order drop-down offers three slots, one for each
            // position a new rule could take.
            Assert.Equal(new[] { "1", "2", "3" }, form.RuleOrderOptions.Select(o => o.Value));
            Assert.Equal(new[] { "Color", "Monochrome" }, form.ColorModeOptions.Select(o => o.Text));
        }

        /// <summary>The site's precompiled view at the path, rendered with the model.</summary>
        private static string Render(Controller controller, string path, object model)
        {
            // The engine reads views compiled into the assembly that holds RuleController, so no
            // view files on disk are needed.
            var engine = new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(RuleController).Assembly);
            // The lookup runs with caching off, and the path is an app-relative view path, such as
            // the template a condition row names.
            var view = engine.FindPartialView(controller.ControllerContext, path, false).View;
            var writer = new System.IO.StringWriter();
            // A model that is already a ViewDataDictionary is used as the view data itself, and
            // anything else is wrapped as the model. The same writer goes to both the context and
            // Render, so all output lands in one string.
            view.Render(new ViewContext(controller.ControllerContext, view, model as ViewDataDictionary ?? new ViewDataDictionary(model), new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        private static JobSubmission Job(string computer, string document)
        {
            // Only the computer and document names are set, which is enough for the ComputerName
            // and DocumentTitle conditions these tests match on.
            return new JobSubmission { ComputerName = computer, DocumentName = document };
        }

        [Fact]
        public void ConditionAddedAndChangedInTheConditionEditorDecidesWhichJobsTheRuleMatches()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = WithForm(Controller<RuleController>());

            // AddCondition with a rule id returns the blank editor form for that rule. Its model
            // is filled in and posted back through the overload that takes a view model.
            var added = (RuleConditionViewModel)((ViewResult)rules.AddCondition(id)).Model;
            added.ConditionType = RuleConditionType.DocumentTitle;
            added.Operator = RuleOperatorType.Contains;
            added.StringToMatch = "invoice";
            rules.AddCondition(added);
            // The baseline computer condition is found by its type so its own id can open the edit
            // form.
            int computerCondition = _kernel.Get<IRuleService>().GetRuleConditions(id).Single(c => c.ConditionType == (int)RuleConditionType.ComputerName).CustomRuleConditionId;
            var changed = (RuleConditionViewModel)((ViewResult)rules.EditCondition(id, computerCondition)).Model;
            changed.StringToMatch = "DESK-1";
            // UpdateCondition answers with the rule's condition grid. Two rows show the edit
            // replaced the computer condition instead of adding a third.
            var listed = (PA7WebGridPage)((PartialViewResult)rules.UpdateCondition(changed)).Model;

            Assert.Equal(2, listed.RowCount);
            var engine = _kernel.Get<IRuleService>();
            // Both conditions must match. DESK-1 with an invoice title is passed, while a
            // different title or the old computer name leaves the job held.
            Assert.True(engine.ProcessRulesForJob(Job("DESK-1", "invoice 7.pdf"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
            Assert.False(engine.ProcessRulesForJob(Job("DESK-1", "photo.jpg"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
            Assert.False(engine.ProcessRulesForJob(Job("LAB-PC", "invoice 7.pdf"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
        }

        [Fact]
        public void ActionAddedAndChangedInTheActionEditorIsWhatTheRuleDoes()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = WithForm(Controller<RuleController>());

            // Called with only a rule id, AddAction returns the modal form, naming its view path
            // explicitly.
            var form = (ViewResult)rules.AddAction(id);
            Assert.Equal("~/Views/Rule/RuleActionModal.cshtml", form.ViewName);
            var added = (RuleActionViewModel)form.Model;
            added.ActionType = RuleActionType.DisplayMessageAndContinue;
            added.Title = "Lab";
            added.Message = "Collect it at the lab desk";
            rules.AddAction(added);
            // The message action is looked up by type to get the id the edit form needs.
            int message = _kernel.Get<IRuleService>().GetRuleActions(id).Single(a => a.ActionType == (int)RuleActionType.DisplayMessageAndContinue).CustomRuleActionId;
            var changed = (RuleActionViewModel)((ViewResult)rules.EditAction(id, message)).Model;
            changed.Message = "Collect it at room 12";
            // Saving the edited model overwrites the message text, so the job below must see only
            // the new text.
            rules.UpdateAction(changed);

            var results = _kernel.Get<IRuleService>().ProcessRulesForJob(Job("LAB-PC", "a.pdf"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // The baseline DoNotHold action still applies alongside the message action, and
            // exactly one message comes back from the run.
            Assert.True(results.IgnoreSecureHold);
            Assert.Equal("Collect it at room 12", results.Messages.Single().Message);
        }

        [Fact]
        public void EmailActionGivenItsReceiversInTheActionEditorMailsTheirAddresses()
        {
            // Port 0 lets the system pick a free loopback port, which is read back from
            // LocalEndpoint to point the mail server settings at this listener.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // Receiving is started before the rule runs, so the listener is already waiting when
            // the mail is sent.
            var receiving = NotificationTests.ReceiveOneMail(listener);
            // A SettingsService created directly, not through the kernel, writes the mail server
            // settings.
            new SettingsService().UpdateEmailSettings(new EmailServerSettings { EmailServer = "127.0.0.1", EmailServerPort = (ushort)((System.Net.IPEndPoint)listener.LocalEndpoint).Port, EmailAddressSystem = "braretra@localhost" });
            var users = _kernel.Get<IUserService>();
            var ann = new User { UserName = "ann", NetworkName = "ann", PrimaryEmailAddress = "ann@localhost" };
            var bob = new User { UserName = "bob", NetworkName = "bob", PrimaryEmailAddress = "bob@localhost" };
            users.CreateUser(ann);
            users.CreateUser(bob);
            // Only the second user joins the group, so that user's address can only arrive through
            // the group receiver added by the edit.
            var sales = new Group { Name = "Sales", Type = PAGroupMembershipType.User };
            _kernel.Get<IGroupService>().Create(sales);
            users.AddToGroup(bob.UserId, sales.GroupId);
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = WithForm(Controller<RuleController>());

            // The action is created with one user receiver, two To addresses joined by a
            // semicolon, and one CC address. Its subject and body carry markup, including an event
            // attribute and a script element.
            rules.AddAction(new RuleActionViewModel { CustomRuleId = id, ActionType = RuleActionType.SendEmail, From = "rules@localhost", To = "desk@localhost;front@localhost", CC = "lead@localhost",
                Subject = "Lab <i>job</i>", Content = "Printed <b onclick=\"x()\">in the lab</b><script>x()</script>", ReceiverUsers = new[] { ann.UserId } });
            int email = _kernel.Get<IRuleService>().GetRuleActions(id).Single(a => a.ActionType == (int)RuleActionType.SendEmail).CustomRuleActionId;
            var changed = (RuleActionViewModel)((ViewResult)rules.EditAction(id, email)).Model;
            // The edit sets only the receiver groups. The user receivers chosen at creation must
            // survive it.
            changed.ReceiverGroups = new[] { new RuleSendEmailViewModel { GroupValue = sales.GroupId } };
            rules.UpdateAction(changed);

            // The action grid's page list is cast back to view models to read what was stored for
            // the email action.
            var listed = ((PA7WebGridPage)((PartialViewResult)rules.RuleActionList(id)).Model).List.Cast<RuleActionViewModel>().Single(a => a.ActionType == RuleActionType.SendEmail);
            Assert.Equal(new[] { ann.UserId }, listed.ReceiverUsers);
            // The group's listed text is built from its id, not from its name.
            Assert.Equal("Members of group " + sales.GroupId, listed.ReceiverGroups.Single().GroupText);
            // The To field is split on the semicolon into two separate addresses.
            Assert.Equal(new[] { "desk@localhost", "front@localhost" }, listed.ReceiverAddresses.Select(a => a.Address));
            // The stored content keeps the bold tag but drops its onclick attribute and the whole
            // script element.
            Assert.Equal("Printed <b>in the lab</b>", listed.Content);
            _kernel.Get<IRuleService>().ProcessRulesForJob(Job("LAB-PC", "a.pdf"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // The run waits up to 30 seconds for the mail, and the listener is stopped only after
            // that wait.
            Assert.True(receiving.Wait(System.TimeSpan.FromSeconds(30)));
            listener.Stop();
            // Each To, CC, user and group-member address must appear as its own SMTP recipient.
            Assert.Contains("RCPT TO:<desk@localhost>", receiving.Result);
            Assert.Contains("RCPT TO:<front@localhost>", receiving.Result);
            Assert.Contains("RCPT TO:<ann@localhost>", receiving.Result);
            Assert.Contains("RCPT TO:<bob@localhost>", receiving.Result);
            Assert.Contains("RCPT TO:<lead@localhost>", receiving.Result);
            // The subject arrives with its markup tags removed but their text kept.
            Assert.Contains("Subject: Lab job", receiving.Result);
        }

        [Fact]
        public void MessageActionAddedInTheActionEditorShowsItsMessageAsPlainText()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            Controller<RuleController>().AddAction(new RuleActionViewModel
                { CustomRuleId = id, ActionType = RuleActionType.DisplayMessageAndContinue, Title = "Lab", Message = "Collect it at <b>the lab desk</b>" });

            var results = _kernel.Get<IRuleService>().ProcessRulesForJob(Job("LAB-PC", "a.pdf"), PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // The engine returns the message with its bold tags stripped and their inner text
            // kept.
            Assert.Equal("Collect it at the lab desk", results.Messages.Single().Message);
        }

        [Fact]
        public void ConditionEditorRefusesASecondConditionOfOneTypeAndKeepsTheRule()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();

            // The rule already has a ComputerName condition, so posting a second one returns the
            // form with an invalid model state.
            var form = (ViewResult)rules.AddCondition(new RuleConditionViewModel
                { CustomRuleId = id, ConditionType = RuleConditionType.ComputerName, Operator = RuleOperatorType.Is, StringToMatch = "DESK-1" });

            Assert.False(form.ViewData.ModelState.IsValid);
            Assert.Single(_kernel.Get<IRuleService>().GetRuleConditions(id));
            // The refused post leaves the rule unchanged: one condition, and the LAB-PC job still
            // unheld.
            Assert.True(NotHeld("LAB-PC"));
        }

        [Fact]
        public void RuleCreatedWithAGroupNamedByItsNameKeepsTheGroupsId()
        {
            var sales = new Group { Name = "Sales", Type = PAGroupMembershipType.User };
            _kernel.Get<IGroupService>().Create(sales);

            // The group condition names the group by its text, through ReferencedObjectString,
            // rather than by id.
            Controller<RuleController>().Create(new RuleViewModel
            {
                Name = "Sales", RuleOrder = 1, Enabled = true,
                Conditions = new List<RuleConditionViewModel> { new RuleConditionViewModel { ConditionType = RuleConditionType.UserGroup, Operator = RuleOperatorType.Is, ReferencedObjectString = "Sales" } },
                Actions = new List<RuleActionViewModel> { new RuleActionViewModel { ActionType = RuleActionType.DoNotHold } }
            });

            // On save, the stored condition's ForeignId is the id of the group with that name.
            Assert.Equal(sales.GroupId, _kernel.Get<IRuleService>().GetRules().Single().Conditions.Single().ForeignId);
        }

        [Fact]
        public void ConditionListShowsEachConditionWithItsTypesOwnEditor()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            // For the Is operator, DayOne is the single weekday to match.
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.DayOfWeek, Operator = RuleOperatorType.Is, DayOne = System.DayOfWeek.Friday });

            // The route data gets a controller value before the list is built and its template
            // rendered.
            rules.RouteData.Values["controller"] = "Rule";
            var list = (PartialViewResult)rules.ConditionList(id);
            Assert.Equal("~/Views/Rule/RuleConditionList.cshtml", list.ViewName);
            var day = ((PA7WebGridPage)list.Model).List.Cast<RuleConditionViewModel>().Single(c => c.ConditionType == RuleConditionType.DayOfWeek);
            // The added condition follows the baseline one, so it sits at index 1.
            Assert.Equal(1, day.Index);
            // Rendering the row's own template produces a weekday select with Friday selected.
            Assert.Contains("<option selected=\"selected\" value=\"Friday\">", Render(rules, day.ConditionTemplate, day));
        }

        [Fact]
        public void DayRangeChosenInTheConditionEditorRunsRoundTheWeek()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            // DayOne is two days after today and DayTwo is today, so the range wraps past the end
            // of the week. For example, Monday (1) gives DayOne (1+2)%7 = 3, Wednesday, and
            // Wednesday-to-Monday still contains Monday.
            var today = System.DateTime.Now.DayOfWeek;
            Controller<RuleController>().AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.DayOfWeek, Operator = RuleOperatorType.IsInRange,
                DayOne = (System.DayOfWeek)(((int)today + 2) % 7), DayTwo = today });

            // The job is not held, because today lies inside the wrapped range.
            Assert.True(NotHeld("LAB-PC"));
        }

        [Fact]
        public void UserGroupConditionChosenInTheConditionEditorIsListedUnderItsParentGroup()
        {
            var groups = _kernel.Get<IGroupService>();
            var staff = new Group { Name = "Staff", Type = PAGroupMembershipType.User };
            groups.Create(staff);
            // Sales is created as a child of Staff, which the condition list must reflect.
            var sales = new Group { Name = "Sales", Type = PAGroupMembershipType.User, ParentGroupId = staff.GroupId };
            groups.Create(sales);
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.UserGroup, Operator = RuleOperatorType.Is, ReferencedObjectId = sales.GroupId });

            var group = ((PA7WebGridPage)((PartialViewResult)rules.ConditionList(id)).Model).List.Cast<RuleConditionViewModel>().Single(c => c.ConditionType == RuleConditionType.UserGroup);
            // ReportGroup carries the parent group's name as Group and the chosen group's own name
            // as Text.
            Assert.Equal(new[] { "Staff", "Sales" }, new[] { group.ReportGroup.Group, group.ReportGroup.Text });
        }

        [Fact]
        public void RuleThatPassesJobsFlagsItsConditionListAndServesAsAnotherRulesCondition()
        {
            // The first rule's Pass action marks the jobs it matches. The second rule then uses
            // that rule as its condition through OtherRule.
            Controller<RuleController>().Create(new RuleViewModel
            {
                Name = "Lab jobs", RuleOrder = 1, Enabled = true,
                Conditions = new List<RuleConditionViewModel> { new RuleConditionViewModel { ConditionType = RuleConditionType.ComputerName, Operator = RuleOperatorType.Is, StringToMatch = "LAB-PC" } },
                Actions = new List<RuleActionViewModel> { new RuleActionViewModel { ActionType = RuleActionType.Pass } }
            });
            // Single works here because only one rule exists at this point.
            int lab = _kernel.Get<IRuleService>().GetRules().Single().CustomRuleId;
            Controller<RuleController>().Create(new RuleViewModel
            {
                Name = "Not held", RuleOrder = 2, Enabled = true,
                Conditions = new List<RuleConditionViewModel> { new RuleConditionViewModel { ConditionType = RuleConditionType.OtherRule, Operator = RuleOperatorType.Is, ReferencedObjectId = lab } },
                Actions = new List<RuleActionViewModel> { new RuleActionViewModel { ActionType = RuleActionType.DoNotHold } }
            });

            // A rule whose action passes jobs sets a Pass flag in its condition list's ViewData.
            Assert.Equal(true, ((PartialViewResult)Controller<RuleController>().ConditionList(lab)).ViewData["Pass"]);
            // LAB-PC jobs are passed by the first rule, so the second rule's condition holds and
            // the job is not held. DESK-1 matches neither rule.
            Assert.True(NotHeld("LAB-PC"));
            Assert.False(NotHeld("DESK-1"));
        }

        [Fact]
        public void TimeConditionHoldsOnlyBetweenTheDatesGivenInTheConditionEditor()
        {
            // The static factory is given the kernel's user service before the time condition is
            // saved and evaluated.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = WithForm(Controller<RuleController>());
            var tomorrow = System.DateTime.Today.AddDays(1);
            // The time window spans all of today, from midnight to one tick before the next
            // midnight, so only DateFrom decides. Starting tomorrow, today's job is still held.
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.Time, Operator = RuleOperatorType.IsInRange,
                TimeOne = System.DateTime.Today, TimeTwo = System.DateTime.Today.AddDays(1).AddTicks(-1), DateFrom = tomorrow.ToString("yyyy-MM-dd") });
            Assert.False(NotHeld("LAB-PC"));

            // The listed condition parses its DateFrom string back to tomorrow's date.
            var time = ((PA7WebGridPage)((PartialViewResult)rules.ConditionList(id)).Model).List.Cast<RuleConditionViewModel>().Single(c => c.ConditionType == RuleConditionType.Time);
            Assert.Equal(tomorrow, time.DateFromDateTime);
            // Moving DateFrom to yesterday and saving puts today inside the window, so the job is
            // no longer held.
            time.DateFrom = System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            rules.UpdateCondition(time);
            Assert.True(NotHeld("LAB-PC"));
        }

        [Fact]
        public void CountConditionAddedInTheConditionEditorIsListedWithItsTypesDescription()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.Copies, Operator = RuleOperatorType.IsGreaterThan, IntegerValueOne = 5 });

            var copies = ((PA7WebGridPage)((PartialViewResult)rules.ConditionList(id)).Model).List.Cast<RuleConditionViewModel>().Single(c => c.ConditionType == RuleConditionType.Copies);
            // The display text joins a phrase for the type, the operator's raw enum name and the
            // value. The integer is also kept in IntegerValueOne.
            Assert.Equal("the copies are IsGreaterThan 5", copies.ConditionDisplayText);
            Assert.Equal(5, copies.IntegerValueOne);
        }

        [Fact]
        public void PrintedToFileConditionChosenInTheConditionEditorMatchesJobsPrintedToAFile()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            // The condition carries no value; the Is operator alone tests the job's ToFile mode
            // flag.
            Controller<RuleController>().AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.PrintedToFile, Operator = RuleOperatorType.Is });

            var engine = _kernel.Get<IRuleService>();
            // A LAB-PC job flagged ToFile is passed, while the plain job from the same computer
            // stays held.
            Assert.True(engine.ProcessRulesForJob(new JobSubmission { ComputerName = "LAB-PC", ModeFlags = PAJobModeFlags.ToFile }, PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
            Assert.False(NotHeld("LAB-PC"));
        }

        [Fact]
        public void ConditionSavedFromItsRowOfTheRulesGridIsWhatTheRuleMatches()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.JobFrom, Operator = RuleOperatorType.Is, TransactionFrom = PATransactionFrom.Windows });
            rules.RouteData.Values["controller"] = "Rule";
            var from = ((PA7WebGridPage)((PartialViewResult)rules.ConditionList(id)).Model).List.Cast<RuleConditionViewModel>().Single(c => c.Index == 1);
            // The rendered template names its input Parameters[JobFrom].Parameters[0], the same
            // key the form post below sets.
            Assert.Contains("name=\"Parameters[JobFrom].Parameters[0]\"", Render(rules, from.ConditionTemplate, from));

            // The update is driven by the form values. The Record[1] key gives the row's condition
            // type and the parameter key gives the new source, while the bound model carries only
            // the rule id.
            WithForm(Controller<RuleController>(), "CustomRuleId", id.ToString(), "Record[1].ConditionType", "JobFrom", "Parameters[JobFrom].Parameters[0]", "Macintosh")
                .UpdateCondition(new RuleConditionViewModel { CustomRuleId = id });

            var engine = _kernel.Get<IRuleService>();
            // The condition now matches Macintosh jobs, so the default job from LAB-PC, which
            // names no source, is held.
            Assert.True(engine.ProcessRulesForJob(new JobSubmission { ComputerName = "LAB-PC", TransactionFrom = PATransactionFrom.Macintosh }, PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold);
            Assert.False(NotHeld("LAB-PC"));
        }

        [Fact]
        public void RuleRenamedInlineIsSavedAndAFieldItLacksRefused()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();

            // UpdateInline sets one named field of the rule from a string value.
            rules.UpdateInline(id, "Name", "Lab desk");
            Assert.Equal("Lab desk", _kernel.Get<IRuleService>().Get(id).Name);

            // A field name the rule lacks is refused with HTTP status 409, Conflict.
            rules.UpdateInline(id, "Colour", "red");
            Assert.Equal(409, rules.Response.StatusCode);
        }

        [Fact]
        public void PriceOverrideListShowsThePriceProfileTheRulesActionSets()
        {
            int profile = AddProfileWithPaperSizes();
            var profiles = Controller<PrinterProfileController>();
            // Saving the print profile's price form creates the price profile, whose id is then
            // read back from the profile's basic rules.
            profiles.UpdatePriceProfile(PriceForm(profiles, profile));
            int priceProfile = _kernel.Get<IPrintProfileService>().Get(profile).BasicRules.PriceProfile.PriceProfileId;
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            // The action sets that price profile by id only.
            rules.AddAction(new RuleActionViewModel { CustomRuleId = id, ActionType = RuleActionType.SetPriceProfile, PriceProfile = new PriceProfileViewModel { PriceProfileId = priceProfile } });

            rules.RouteData.Values["controller"] = "Rule";
            var list = (PartialViewResult)rules.PriceOverrideList(id, 0);

            // The override list's model is the price profile the rule's action sets.
            Assert.Equal(priceProfile, ((PriceProfileViewModel)list.Model).PriceProfileId);
            // The rendered list offers an option carrying the profile's name as both value and
            // text, and its id as recid.
            Assert.Contains("<option value=\"Colour at cost\" recid=\"" + priceProfile + "\">Colour at cost</option>", Render(rules, list.ViewName, list.Model));
        }

        [Fact]
        public void DeleteAllLeavesTheRuleOnlyTheConditionAndActionItMustKeep()
        {
            int id = RuleForComputer("Lab", "LAB-PC");
            var rules = Controller<RuleController>();
            // The rule is given two more conditions and two more actions before delete-all runs on
            // both lists.
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.DocumentTitle, Operator = RuleOperatorType.Contains, StringToMatch = "invoice" });
            rules.AddCondition(new RuleConditionViewModel { CustomRuleId = id, ConditionType = RuleConditionType.DayOfWeek, Operator = RuleOperatorType.Is, DayOne = System.DayOfWeek.Friday });
            rules.AddAction(new RuleActionViewModel { CustomRuleId = id, ActionType = RuleActionType.DisplayMessageAndContinue, Title = "Lab", Message = "At the lab desk" });
            rules.AddAction(new RuleActionViewModel { CustomRuleId = id, ActionType = RuleActionType.StopRuleProcessing });

            rules.DeleteAllConditions(id);
            rules.DeleteAllActions(id);

            // Each delete-all leaves exactly one entry in its list.
            Assert.Single(_kernel.Get<IRuleService>().GetRuleConditions(id));
            Assert.Single(_kernel.Get<IRuleService>().GetRuleActions(id));
        }
    }
}
